// A small working replacement for the outside Persian shaping library the game used:
// it shapes Persian/Arabic letters into their Unicode presentation forms and puts each line
// into left-to-right display order, which is all the game's scripts ask of it.

using System.Collections.Generic;
using System.Text;

namespace PersianSupportForSilverlight
{
	public class PersianMaker
	{
		// letter -> its forms: isolated, final, initial, medial (the isolated form where a form does not exist)
		static readonly Dictionary<char, string> forms = new Dictionary<char, string>
		{
			{ '\u0621', none(0xFE80) },  // hamza
			{ '\u0622', right(0xFE81) }, // alef with madda
			{ '\u0623', right(0xFE83) }, // alef with hamza above
			{ '\u0624', right(0xFE85) }, // waw with hamza
			{ '\u0625', right(0xFE87) }, // alef with hamza below
			{ '\u0626', dual(0xFE89) },  // yeh with hamza
			{ '\u0627', right(0xFE8D) }, // alef
			{ '\u0628', dual(0xFE8F) },  // beh
			{ '\u0629', right(0xFE93) }, // teh marbuta
			{ '\u062A', dual(0xFE95) },  // teh
			{ '\u062B', dual(0xFE99) },  // theh
			{ '\u062C', dual(0xFE9D) },  // jeem
			{ '\u062D', dual(0xFEA1) },  // hah
			{ '\u062E', dual(0xFEA5) },  // khah
			{ '\u062F', right(0xFEA9) }, // dal
			{ '\u0630', right(0xFEAB) }, // thal
			{ '\u0631', right(0xFEAD) }, // reh
			{ '\u0632', right(0xFEAF) }, // zain
			{ '\u0633', dual(0xFEB1) },  // seen
			{ '\u0634', dual(0xFEB5) },  // sheen
			{ '\u0635', dual(0xFEB9) },  // sad
			{ '\u0636', dual(0xFEBD) },  // dad
			{ '\u0637', dual(0xFEC1) },  // tah
			{ '\u0638', dual(0xFEC5) },  // zah
			{ '\u0639', dual(0xFEC9) },  // ain
			{ '\u063A', dual(0xFECD) },  // ghain
			{ '\u0641', dual(0xFED1) },  // feh
			{ '\u0642', dual(0xFED5) },  // qaf
			{ '\u0643', dual(0xFED9) },  // arabic kaf
			{ '\u0644', dual(0xFEDD) },  // lam
			{ '\u0645', dual(0xFEE1) },  // meem
			{ '\u0646', dual(0xFEE5) },  // noon
			{ '\u0647', dual(0xFEE9) },  // heh
			{ '\u0648', right(0xFEED) }, // waw
			{ '\u0649', right(0xFEEF) }, // alef maksura
			{ '\u064A', dual(0xFEF1) },  // arabic yeh
			{ '\u067E', dual(0xFB56) },  // peh
			{ '\u0686', dual(0xFB7A) },  // tcheh
			{ '\u0698', right(0xFB8A) }, // jeh
			{ '\u06A9', dual(0xFB8E) },  // keheh (persian kaf)
			{ '\u06AF', dual(0xFB92) },  // gaf
			{ '\u06CC', dual(0xFBFC) },  // farsi yeh
		};

		// the four forms sit one after another from the isolated one
		static string dual(int iso)
		{
			return new string(new char[] { (char)iso, (char)(iso + 1), (char)(iso + 2), (char)(iso + 3) });
		}

		// joins only to the letter before it: isolated and final
		static string right(int iso)
		{
			return new string(new char[] { (char)iso, (char)(iso + 1), (char)iso, (char)iso });
		}

		// joins neither way
		static string none(int iso)
		{
			return new string((char)iso, 4);
		}

		static bool joinsforward(char c)
		{
			string f;
			return forms.TryGetValue(c, out f) && f[2] != f[0];
		}

		static bool joinsback(char c)
		{
			string f;
			return forms.TryGetValue(c, out f) && f[1] != f[0];
		}

		// harakat and the superscript alef sit on a letter and do not break joining
		static bool ismark(char c)
		{
			return (c >= '\u064B' && c <= '\u065F') || c == '\u0670';
		}

		static bool isdigit(char c)
		{
			return (c >= '0' && c <= '9') || (c >= '\u0660' && c <= '\u0669') || (c >= '\u06F0' && c <= '\u06F9');
		}

		static bool isltr(char c)
		{
			return isdigit(c) || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
		}

		public string ToPersian(string s)
		{
			if (s == null)
			{
				return "";
			}
			string[] lines = s.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				string cr = line.EndsWith("\r") ? "\r" : "";
				line = line.Substring(0, line.Length - cr.Length);
				foreach (char c in line)
				{
					if (forms.ContainsKey(c))
					{
						lines[i] = reorder(shape(line)) + cr;
						break;
					}
				}
			}
			return string.Join("\n", lines);
		}

		// each letter takes its form from whether its neighbours (marks skipped) join to it
		static string shape(string s)
		{
			StringBuilder b = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				string f;
				if (!forms.TryGetValue(c, out f))
				{
					b.Append(c);
					continue;
				}
				int p = i - 1;
				while (p >= 0 && ismark(s[p]))
				{
					p--;
				}
				int n = i + 1;
				while (n < s.Length && ismark(s[n]))
				{
					n++;
				}
				bool before = p >= 0 && joinsforward(s[p]) && joinsback(c);
				char next = n < s.Length ? s[n] : '\0';
				int alef = "\u0622\u0623\u0625\u0627".IndexOf(next);
				if (c == '\u0644' && alef >= 0)
				{
					// lam-alef ligature: isolated FEF5/FEF7/FEF9/FEFB, final one after
					b.Append((char)(0xFEF5 + 2 * alef + (before ? 1 : 0)));
					b.Append(s, i + 1, n - i - 1);
					i = n;
					continue;
				}
				bool after = joinsforward(c) && joinsback(next);
				b.Append(f[before ? (after ? 3 : 1) : (after ? 2 : 0)]);
			}
			return b.ToString();
		}

		// a sign that stands before or after a number and goes with it
		static bool numbersign(string s, int j)
		{
			return "#$%+-".IndexOf(s[j]) >= 0 && ((j + 1 < s.Length && isdigit(s[j + 1])) || (j > 0 && isdigit(s[j - 1])));
		}

		// reverses the line, keeping runs of Latin letters and digits (with their signs) in their own order
		static string reorder(string s)
		{
			List<string> parts = new List<string>();
			int i = 0;
			while (i < s.Length)
			{
				int j = i;
				while (j < s.Length && (isltr(s[j]) || numbersign(s, j) || (j > i && ".,:/-".IndexOf(s[j]) >= 0 && isdigit(s[j - 1]) && j + 1 < s.Length && isdigit(s[j + 1]))))
				{
					j++;
				}
				if (j == i)
				{
					// one character with the marks on it, brackets mirrored
					j++;
					while (j < s.Length && ismark(s[j]))
					{
						j++;
					}
					int k = "()[]{}<>".IndexOf(s[i]);
					parts.Add(k < 0 ? s.Substring(i, j - i) : ")(][}{><"[k] + s.Substring(i + 1, j - i - 1));
				}
				else
				{
					parts.Add(s.Substring(i, j - i));
				}
				i = j;
			}
			parts.Reverse();
			return string.Concat(parts);
		}
	}
}
