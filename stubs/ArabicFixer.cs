// A working replacement of ArabicSupport.ArabicFixer: shapes Arabic letters into their presentation forms and
// puts the line in left-to-right display order, as the engine's Text has no bidirectional layout.
using System.Linq;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		// For U+0621..U+063A and U+0641..U+064A: the isolated presentation form (the final, initial and medial
		// forms follow it), and whether the letter joins both sides (D), only the one before it (R) or neither (U).
		static readonly int[] isolated = {
			0xFE80, 0xFE81, 0xFE83, 0xFE85, 0xFE87, 0xFE89, 0xFE8D, 0xFE8F, 0xFE93, 0xFE95, 0xFE99, 0xFE9D, 0xFEA1,
			0xFEA5, 0xFEA9, 0xFEAB, 0xFEAD, 0xFEAF, 0xFEB1, 0xFEB5, 0xFEB9, 0xFEBD, 0xFEC1, 0xFEC5, 0xFEC9, 0xFECD,
			0xFED1, 0xFED5, 0xFED9, 0xFEDD, 0xFEE1, 0xFEE5, 0xFEE9, 0xFEED, 0xFEEF, 0xFEF1 };
		const string joining = "URRRRDRDRDDDDDRRRRDDDDDDDDDDDDDDDRRD";
		// Lam followed by alef with madda, hamza above, hamza below or plain alef: the isolated ligature.
		const string alefs = "\u0622\u0623\u0625\u0627";
		static readonly int[] lamAlef = { 0xFEF5, 0xFEF7, 0xFEF9, 0xFEFB };

		static int Index(char c)
		{
			if (c >= '\u0621' && c <= '\u063A') return c - 0x0621;
			if (c >= '\u0641' && c <= '\u064A') return c - 0x0641 + 26;
			return -1;
		}

		static char Joins(char c)
		{
			return c == '\u0640' ? 'D' : Index(c) < 0 ? 'U' : joining[Index(c)];
		}

		static bool IsTashkeel(char c)
		{
			return c >= '\u064B' && c <= '\u0652';
		}

		public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
		{
			if (!text.Any(c => Index(c) >= 0)) return text;
			return string.Join("\n", text.Split('\n').Select(line => Shape(line, showTashkeel, useHinduNumbers)));
		}

		static string Shape(string line, bool showTashkeel, bool useHinduNumbers)
		{
			// Tashkeel does not break joining, so neighbours are found among the letters without it.
			string letters = new string(line.Where(c => !IsTashkeel(c)).ToArray());
			StringBuilder shaped = new StringBuilder();
			int n = 0;
			bool skip = false;
			foreach (char c in line) {
				if (IsTashkeel(c)) {
					if (showTashkeel) shaped.Append(c);
					continue;
				}
				int i = n++;
				if (skip) {
					skip = false;
					continue;
				}
				if (Index(c) < 0) {
					shaped.Append(useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + 0x0660) : c);
					continue;
				}
				bool before = i > 0 && Joins(letters[i - 1]) == 'D';
				if (c == '\u0644' && i + 1 < letters.Length && alefs.IndexOf(letters[i + 1]) >= 0) {
					shaped.Append((char)(lamAlef[alefs.IndexOf(letters[i + 1])] + (before ? 1 : 0)));
					skip = true;
					continue;
				}
				bool after = Joins(c) == 'D' && i + 1 < letters.Length && Joins(letters[i + 1]) != 'U';
				int form = Joins(c) == 'U' ? 0 : before && after ? 3 : after ? 2 : before ? 1 : 0;
				shaped.Append((char)(isolated[Index(c)] + form));
			}
			return new string(shaped.ToString().Reverse().ToArray());
		}
	}
}
