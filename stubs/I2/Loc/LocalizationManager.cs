// A small replacement for I2's LocalizationManager (outside code that can't be had here): a current
// language and a table of terms filled from CSV text (the Term column, then one column per language,
// headed by its code). No translations ship with the game.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace I2.Loc {
	public static class LocalizationManager {
		static readonly string[] rightToLeftCodes = { "ar", "fa", "he", "ur" };
		static List<string> languages = new List<string>();
		static Dictionary<string, List<string>> terms = new Dictionary<string, List<string>>();

		public static string CurrentLanguage = "en";

		public static bool IsRight2Left { get { return System.Array.IndexOf(rightToLeftCodes, CurrentLanguage) >= 0; } }

		/// <summary>Adds the rows of the CSV text to the table; a later row of the same term wins.</summary>
		public static void ImportCSV (string csv) {
			List<List<string>> rows = ReadCSV(csv);
			languages = rows[0];
			for (int i = 1; i < rows.Count; i++)
				terms[rows[i][0]] = rows[i];
		}

		/// <summary>
		/// The term's text in the current language, or the term itself where it has none. Asked to fix
		/// it for a right-to-left language, the text is turned for display, line by line.
		/// </summary>
		public static string GetTermTranslation (string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers) {
			int column = languages.IndexOf(CurrentLanguage);
			List<string> row;
			if (column <= 0 || !terms.TryGetValue(Term, out row) || column >= row.Count || row[column] == "")
				return Term;
			if (FixForRTL && IsRight2Left)
				return FixRTL(row[column], maxLineLengthForRTL, ignoreNumbers);
			return row[column];
		}

		/// <summary>
		/// Breaks the text into lines of at most maxLineLength (when above 0) at spaces, and reverses
		/// each line. Digit runs are turned back to reading order unless ignoreNumbers.
		/// </summary>
		static string FixRTL (string text, int maxLineLength, bool ignoreNumbers) {
			List<string> lines = new List<string>();
			foreach (string paragraph in text.Split('\n')) {
				string line = "";
				foreach (string word in paragraph.Split(' ')) {
					if (maxLineLength > 0 && line != "" && line.Length + 1 + word.Length > maxLineLength) {
						lines.Add(line);
						line = word;
					}
					else
						line = line == "" ? word : line + " " + word;
				}
				lines.Add(line);
			}
			for (int i = 0; i < lines.Count; i++) {
				lines[i] = Reverse(lines[i]);
				if (!ignoreNumbers)
					lines[i] = Regex.Replace(lines[i], @"\d+", digits => Reverse(digits.Value));
			}
			return string.Join("\n", lines);
		}

		static string Reverse (string text) {
			char[] chars = text.ToCharArray();
			System.Array.Reverse(chars);
			return new string(chars);
		}

		/// <summary>Rows of fields: commas part them, quotes hold commas, line breaks and doubled quotes.</summary>
		static List<List<string>> ReadCSV (string csv) {
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < csv.Length; i++) {
				char c = csv[i];
				if (quoted && c == '"' && i + 1 < csv.Length && csv[i + 1] == '"')
					field.Append(csv[++i]);
				else if (c == '"')
					quoted = !quoted;
				else if (!quoted && (c == ',' || c == '\n')) {
					row.Add(field.ToString());
					field.Clear();
					if (c == '\n') {
						rows.Add(row);
						row = new List<string>();
					}
				}
				else if (quoted || c != '\r')
					field.Append(c);
			}
			if (field.Length > 0 || row.Count > 0) {
				row.Add(field.ToString());
				rows.Add(row);
			}
			return rows;
		}
	}
}
