// Stand-in for the outside package ArabicSupport: Arabic shaping for a text renderer that draws
// left to right. Written from the Unicode joining rules and the Arabic presentation forms.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Letter -> its isolated presentation form; the final, initial and medial forms follow it.
        // Letters that join only to the letter before them have isolated and final forms alone.
        static readonly Dictionary<char, (char form, bool dual)> Letters = new Dictionary<char, (char, bool)>
        {
            ['\u0621'] = ('\uFE80', false), ['\u0622'] = ('\uFE81', false), ['\u0623'] = ('\uFE83', false),
            ['\u0624'] = ('\uFE85', false), ['\u0625'] = ('\uFE87', false), ['\u0626'] = ('\uFE89', true),
            ['\u0627'] = ('\uFE8D', false), ['\u0628'] = ('\uFE8F', true), ['\u0629'] = ('\uFE93', false),
            ['\u062A'] = ('\uFE95', true), ['\u062B'] = ('\uFE99', true), ['\u062C'] = ('\uFE9D', true),
            ['\u062D'] = ('\uFEA1', true), ['\u062E'] = ('\uFEA5', true), ['\u062F'] = ('\uFEA9', false),
            ['\u0630'] = ('\uFEAB', false), ['\u0631'] = ('\uFEAD', false), ['\u0632'] = ('\uFEAF', false),
            ['\u0633'] = ('\uFEB1', true), ['\u0634'] = ('\uFEB5', true), ['\u0635'] = ('\uFEB9', true),
            ['\u0636'] = ('\uFEBD', true), ['\u0637'] = ('\uFEC1', true), ['\u0638'] = ('\uFEC5', true),
            ['\u0639'] = ('\uFEC9', true), ['\u063A'] = ('\uFECD', true), ['\u0641'] = ('\uFED1', true),
            ['\u0642'] = ('\uFED5', true), ['\u0643'] = ('\uFED9', true), ['\u0644'] = ('\uFEDD', true),
            ['\u0645'] = ('\uFEE1', true), ['\u0646'] = ('\uFEE5', true), ['\u0647'] = ('\uFEE9', true),
            ['\u0648'] = ('\uFEED', false), ['\u0649'] = ('\uFEEF', false), ['\u064A'] = ('\uFEF1', true),
        };

        // Alef after lam -> the lam-alef ligature's isolated form (its final form follows it).
        static readonly Dictionary<char, char> LamAlef = new Dictionary<char, char>
        {
            ['\u0622'] = '\uFEF5', ['\u0623'] = '\uFEF7', ['\u0625'] = '\uFEF9', ['\u0627'] = '\uFEFB',
        };

        const char Lam = '\u0644', Tatweel = '\u0640';

        static bool IsTashkeel(char c) => (c >= '\u064B' && c <= '\u0652') || c == '\u0670';
        static bool Joins(char c) => c == Tatweel || (Letters.ContainsKey(c) && c != '\u0621');
        static bool JoinsNext(char c) => c == Tatweel || (Letters.TryGetValue(c, out var l) && l.dual);
        static bool KeepsOrder(char c) => (c < 128 && char.IsLetterOrDigit(c)) || (c >= '\u0660' && c <= '\u0669');

        /// <summary>Shapes each Arabic letter by how its neighbours join, then reverses each line so that it
        /// reads right to left, keeping runs of Latin letters and digits in their own order and each letter's
        /// diacritics after it.</summary>
        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            if (string.IsNullOrEmpty(str)) return str;
            var lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++) lines[i] = Reverse(Shape(lines[i], showTashkeel, useHinduNumbers));
            return string.Join("\n", lines);
        }

        static string Shape(string s, bool showTashkeel, bool useHinduNumbers)
        {
            var text = new StringBuilder();
            foreach (char c in s)
            {
                if (IsTashkeel(c) && !showTashkeel) continue;
                text.Append(useHinduNumbers && c >= '0' && c <= '9' ? (char)('\u0660' + (c - '0')) : c);
            }
            var shaped = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (!Letters.ContainsKey(c)) { shaped.Append(c); continue; }
                int prev = Neighbour(text, i, -1), next = Neighbour(text, i, 1);
                bool joinPrev = prev >= 0 && JoinsNext(text[prev]) && Joins(c);
                if (c == Lam && next >= 0 && LamAlef.TryGetValue(text[next], out char ligature))
                {
                    shaped.Append(joinPrev ? (char)(ligature + 1) : ligature);
                    for (int k = i + 1; k < next; k++) shaped.Append(text[k]);
                    i = next;
                    continue;
                }
                var (form, dual) = Letters[c];
                bool joinNext = dual && next >= 0 && Joins(text[next]);
                if (joinPrev && joinNext) shaped.Append((char)(form + 3));
                else if (joinNext) shaped.Append((char)(form + 2));
                else if (joinPrev) shaped.Append((char)(form + 1));
                else shaped.Append(c);
            }
            return shaped.ToString();
        }

        /// <summary>The index of the nearest character before (-1) or after (1), passing over diacritics.</summary>
        static int Neighbour(StringBuilder text, int i, int step)
        {
            for (int k = i + step; k >= 0 && k < text.Length; k += step)
                if (!IsTashkeel(text[k])) return k;
            return -1;
        }

        static string Reverse(string s)
        {
            var result = new StringBuilder(s.Length);
            for (int end = s.Length; end > 0;)
            {
                int start = end - 1;
                while (start > 0 && IsTashkeel(s[start])) start--;
                if (KeepsOrder(s[start])) while (start > 0 && KeepsOrder(s[start - 1])) start--;
                result.Append(s, start, end - start);
                end = start;
            }
            return result.ToString();
        }
    }
}
