/*
 * Tests ScriptLocalization.Get against a small CSV term table. The table covers the
 * current-language lookup, falling back to the term name, and right-to-left display handling for
 * Arabic.
 */
using I2.Loc;
using Xunit;

public class LocalizationTests {
	public LocalizationTests () {
		Scene.Build();
		// In this table, WAIT has no English text, its Spanish text is quoted because it contains
		// a comma, and MALICE is empty in every language.
		LocalizationManager.ImportCSV("Term,en,es,ar\r\nWAIT,,\"ESPERA, 12\",WAIT FOR 12 SECONDS\r\nMALICE,,,\r\n");
	}

	[Fact]
	public void GetGivesTheTextInTheCurrentLanguageOrTheTermItself () {
		LocalizationManager.CurrentLanguage = "es";
		Assert.Equal("ESPERA, 12", ScriptLocalization.Get("WAIT"));
		Assert.Equal("ESPERA, 12", ScriptLocalization.Get("WAIT", true));
		// An empty translation and an unknown term both return the term string itself.
		Assert.Equal("MALICE", ScriptLocalization.Get("MALICE"));
		Assert.Equal("THE SWARM", ScriptLocalization.Get("THE SWARM"));
	}

	[Fact]
	public void RightToLeftTextIsTurnedForDisplayWhenAsked () {
		LocalizationManager.CurrentLanguage = "ar";
		// By default the Arabic text is reversed for display, but the digits "12" keep their
		// order.
		Assert.Equal("SDNOCES 12 ROF TIAW", ScriptLocalization.Get("WAIT"));
		Assert.Equal("WAIT FOR 12 SECONDS", ScriptLocalization.Get("WAIT", false));
		// A width of 11 breaks the text into lines first, and each line is reversed on its own.
		// The fourth argument also reverses the digits, giving "21".
		Assert.Equal("12 ROF TIAW\nSDNOCES", ScriptLocalization.Get("WAIT", true, 11));
		Assert.Equal("SDNOCES 21 ROF TIAW", ScriptLocalization.Get("WAIT", true, 0, true));
		Assert.Equal("MALICE", ScriptLocalization.Get("MALICE"));
	}
}
