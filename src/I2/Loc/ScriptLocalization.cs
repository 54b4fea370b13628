using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// This is a static class that will localize strings in code
	/// Example: string translated = ScriptLocalization.Get("MainMenu/Translatedkey")
	/// </summary>
	public static class ScriptLocalization
	{
		/// <summary>
		/// This overload fixes right-to-left text only when the current language is right-to-left.
		/// All overloads pass 0 as maxLineLengthForRTL unless given, and do not ignore numbers.
		/// </summary>
		public static string Get (string Term){ return LocalizationManager.GetTermTranslation(Term, LocalizationManager.IsRight2Left, 0, false ); }
		public static string Get (string Term, bool FixForRTL ){ return LocalizationManager.GetTermTranslation(Term, FixForRTL, 0, false ); }
		public static string Get (string Term, bool FixForRTL, int maxLineLengthForRTL ){ return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, false ); }
		public static string Get (string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers ){ return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers  ); }
	}
}
