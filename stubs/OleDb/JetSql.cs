// Stand-in for System.Data.OleDb (the Access/Jet engine) that hands the work on to SQLite.
// This part rewrites the Jet SQL the program writes into SQLite SQL, and owns the one date form.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        private enum Kind { Space, Text, Date, Name, Number, Marker, Symbol }

        private class Token
        {
            public Kind Kind;
            public string Text;
        }

        // Functions whose result is text, so a + chain holding one joins text.
        private static readonly HashSet<string> TextFunctions =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "jet_left", "space" };

        private static readonly string[] StoredForms = { "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss" };
        private static readonly string[] IsoForms = { "yyyy-M-d", "yyyy-M-d H:m", "yyyy-M-d H:m:s" };

        /// <summary>
        /// Rewrites Jet SQL for SQLite. The parameter markers (@name and ?) become @p1..@pN in order
        /// of appearance (a repeated @name is the same parameter, as in Jet); N is returned in count.
        /// </summary>
        public static string Translate(string sql, out int count)
        {
            List<Token> tokens = Tokenize(sql ?? "");
            Dictionary<string, int> names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            count = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                Token t = tokens[i];
                if (t.Kind == Kind.Date)
                {
                    t.Text = "'" + DateText(ParseLiteral(t.Text)) + "'";
                }
                else if (t.Kind == Kind.Marker)
                {
                    int n;
                    if (t.Text == "?" || !names.TryGetValue(t.Text, out n))
                    {
                        n = ++count;
                        if (t.Text != "?")
                        {
                            names.Add(t.Text, n);
                        }
                    }
                    t.Text = "@p" + n;
                }
                else if (t.Kind == Kind.Name && t.Text.Equals("left", StringComparison.OrdinalIgnoreCase) && IsCall(tokens, i))
                {
                    // LEFT is a keyword in SQLite; Jet's left() is registered as jet_left().
                    t.Text = "jet_left";
                }
            }
            JoinText(tokens, 0, tokens.Count);
            StringBuilder sb = new StringBuilder();
            foreach (Token t in tokens)
            {
                sb.Append(t.Text);
            }
            return sb.ToString();
        }

        /// <summary>The stored text of a date: yyyy-MM-dd at midnight, else yyyy-MM-dd HH:mm:ss.</summary>
        public static string DateText(DateTime d)
        {
            d = new DateTime(d.Ticks - d.Ticks % TimeSpan.TicksPerSecond);
            return d.ToString(d.TimeOfDay == TimeSpan.Zero ? StoredForms[0] : StoredForms[1], CultureInfo.InvariantCulture);
        }

        /// <summary>Reads a date written as yyyy-M-d [H:m:s], else in the current culture, else invariant.</summary>
        public static DateTime ParseDate(string s)
        {
            DateTime d;
            s = s.Trim();
            if (DateTime.TryParseExact(s, IsoForms, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
            {
                return d;
            }
            return DateTime.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>True when s is exactly one of the two stored date forms.</summary>
        public static bool IsStoredDate(string s)
        {
            DateTime d;
            return DateTime.TryParseExact(s, StoredForms, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }

        private static DateTime ParseLiteral(string literal)
        {
            try
            {
                return ParseDate(literal.Trim('#'));
            }
            catch (FormatException)
            {
                throw new InvalidOperationException("Syntax error in date in query expression '" + literal + "'.");
            }
        }

        private static List<Token> Tokenize(string s)
        {
            List<Token> list = new List<Token>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int j = i + 1;
                Kind k;
                if (char.IsWhiteSpace(c))
                {
                    while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
                    k = Kind.Space;
                }
                else if (c == '\'' || c == '"' || c == '[' || c == '#')
                {
                    j = Close(s, i, c == '[' ? ']' : c);
                    k = c == '\'' ? Kind.Text : c == '#' ? Kind.Date : Kind.Name;
                }
                else if (c == '?')
                {
                    k = Kind.Marker;
                }
                else if (c == '@' || IsWordChar(c))
                {
                    while (j < s.Length && (IsWordChar(s[j]) || (char.IsDigit(c) && s[j] == '.'))) j++;
                    k = c == '@' ? Kind.Marker : char.IsDigit(c) ? Kind.Number : Kind.Name;
                }
                else
                {
                    k = Kind.Symbol;
                }
                list.Add(new Token { Kind = k, Text = s.Substring(i, j - i) });
                i = j;
            }
            return list;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        // Index just past the closing quote; a doubled quote inside '...' or "..." is kept.
        private static int Close(string s, int i, char quote)
        {
            int j = i + 1;
            while (true)
            {
                int e = s.IndexOf(quote, j);
                if (e < 0)
                {
                    return s.Length;   // unterminated: SQLite reports it
                }
                if ((quote == '\'' || quote == '"') && e + 1 < s.Length && s[e + 1] == quote)
                {
                    j = e + 2;
                    continue;
                }
                return e + 1;
            }
        }

        // Turns into || the + of each chain (at one bracket level) that holds a text literal or a text
        // function call; a numeric chain such as 数量 + ? keeps its +.
        private static void JoinText(List<Token> t, int start, int end)
        {
            int i = start;
            while (i < end)
            {
                int opEnd = Operand(t, i, end);
                if (opEnd < 0)
                {
                    i++;
                    continue;
                }
                List<Token> plus = new List<Token>();
                bool text = false;
                while (true)
                {
                    text |= t[i].Kind == Kind.Text || (TextFunctions.Contains(t[i].Text) && t[opEnd - 1].Text == ")");
                    if (t[opEnd - 1].Text == ")")
                    {
                        int open = i;
                        while (t[open].Text != "(") open++;
                        JoinText(t, open + 1, opEnd - 1);
                    }
                    int k = Next(t, opEnd, end);
                    int next = k < end && t[k].Text == "+" ? Next(t, k + 1, end) : end;
                    int nextEnd = next < end ? Operand(t, next, end) : -1;
                    if (nextEnd < 0)
                    {
                        i = opEnd;
                        break;
                    }
                    plus.Add(t[k]);
                    i = next;
                    opEnd = nextEnd;
                }
                if (text)
                {
                    foreach (Token p in plus)
                    {
                        p.Text = "||";
                    }
                }
            }
        }

        // End (exclusive) of the operand starting at i: a literal, a marker, a (qualified) name,
        // a function call or a bracketed expression; -1 when none starts there.
        private static int Operand(List<Token> t, int i, int end)
        {
            Kind k = t[i].Kind;
            if (k == Kind.Text || k == Kind.Date || k == Kind.Number || k == Kind.Marker)
            {
                return i + 1;
            }
            if (t[i].Text == "(")
            {
                return Match(t, i, end);
            }
            if (k != Kind.Name)
            {
                return -1;
            }
            int j = i + 1;
            while (j + 1 < end && t[j].Text == "." && t[j + 1].Kind == Kind.Name) j += 2;
            int p = Next(t, j, end);
            return p < end && t[p].Text == "(" ? Match(t, p, end) : j;
        }

        // Index just past the bracket that closes the one at i.
        private static int Match(List<Token> t, int i, int end)
        {
            int depth = 0;
            for (int j = i; j < end; j++)
            {
                if (t[j].Text == "(") depth++;
                else if (t[j].Text == ")" && --depth == 0) return j + 1;
            }
            return end;
        }

        private static bool IsCall(List<Token> t, int i)
        {
            int p = Next(t, i + 1, t.Count);
            return p < t.Count && t[p].Text == "(";
        }

        private static int Next(List<Token> t, int i, int end)
        {
            while (i < end && t[i].Kind == Kind.Space) i++;
            return i;
        }
    }
}
