// Part of the stand-in for System.Data.OracleClient (Oracle's client is not on this machine): rewrites the
// Oracle SQL that MariaDB's sql_mode=ORACLE does not take: ":name" binds, Oracle's "(+)" outer joins, words
// MariaDB reserves but Oracle does not (LOOP, KEY) where they stand as names, names with '#',
// CAST(.. AS NUMBER), INSTR with more than two arguments, "RETURNING .. INTO :p" and DELETE without FROM.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace System.Data.OracleClient
{
    /// <summary>
    /// System.Data.OracleClient sends statement text to the Oracle server as written; here
    /// Translate rewrites it for MariaDB first. Lex keeps each token's leading whitespace in Lead,
    /// so Join of untouched tokens gives back the same text.
    /// </summary>
    internal static class OracleSql
    {
        internal enum Kind { Word, Quoted, Text, Number, Bind, Mark, Open, Close, Comma, Dot, Symbol, Comment }

        internal sealed class Token
        {
            public Kind Kind;
            public string Text;
            public string Lead = string.Empty;
            public string Upper { get { return Kind == Kind.Word ? Text.ToUpperInvariant() : Kind == Kind.Quoted ? Text.Trim('"').ToUpperInvariant() : Text; } }
            public bool Is(string word) { return Kind == Kind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
            public override string ToString() { return Lead + Text; }
        }

        // Words that MariaDB reserves and Oracle does not, used by the project as table or column names.
        private static readonly HashSet<string> ReservedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "LOOP", "KEY" };

        internal static List<Token> Lex(string sql)
        {
            var list = new List<Token>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                int start = i;
                while (i < n && char.IsWhiteSpace(sql[i])) i++;
                string lead = sql.Substring(start, i - start);
                if (i >= n)
                {
                    if (list.Count > 0 || lead.Length > 0) list.Add(new Token { Kind = Kind.Symbol, Text = string.Empty, Lead = lead });
                    break;
                }
                char c = sql[i];
                start = i;
                Kind kind;
                if (c == '\'')
                {
                    i++;
                    while (i < n && (sql[i] != '\'' || (i + 1 < n && sql[i + 1] == '\'' && ++i > 0))) i++;
                    i++;
                    kind = Kind.Text;
                }
                else if (c == '"')
                {
                    i = sql.IndexOf('"', i + 1);
                    i = i < 0 ? n : i + 1;
                    kind = Kind.Quoted;
                }
                else if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    i = sql.IndexOf('\n', i);
                    if (i < 0) i = n;
                    kind = Kind.Comment;
                }
                else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    i = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = i < 0 ? n : i + 2;
                    kind = Kind.Comment;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '#')) i++;
                    kind = Kind.Word;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    kind = Kind.Number;
                }
                else if (c == ':' && i + 1 < n && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_'))
                {
                    i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '#')) i++;
                    kind = Kind.Bind;
                }
                else if (c == '(')
                {
                    int j = i + 1;
                    while (j < n && char.IsWhiteSpace(sql[j])) j++;
                    if (j < n && sql[j] == '+')
                    {
                        j++;
                        while (j < n && char.IsWhiteSpace(sql[j])) j++;
                    }
                    if (j < n && sql[j] == ')' && sql[j - 1] != '(' && sql.Substring(i, j - i).Contains("+"))
                    {
                        i = j + 1;
                        kind = Kind.Mark;
                    }
                    else
                    {
                        i++;
                        kind = Kind.Open;
                    }
                }
                else if (c == ')') { i++; kind = Kind.Close; }
                else if (c == ',') { i++; kind = Kind.Comma; }
                else if (c == '.') { i++; kind = Kind.Dot; }
                else
                {
                    i++;
                    if (i < n && "<>!=|:".IndexOf(c) >= 0 && "=>|".IndexOf(sql[i]) >= 0) i++;
                    kind = Kind.Symbol;
                }
                list.Add(new Token { Kind = kind, Text = sql.Substring(start, i - start), Lead = lead });
            }
            return list;
        }

        /// <summary>The names written in double quotes in the SQL text.</summary>
        internal static ICollection<string> QuotedNames(string sql)
        {
            var names = new HashSet<string>(StringComparer.Ordinal);
            foreach (Token t in Lex(sql))
                if (t.Kind == Kind.Quoted) names.Add(t.Text.Trim('"'));
            return names;
        }

        private static string Join(IEnumerable<Token> tokens)
        {
            var sb = new StringBuilder();
            foreach (Token t in tokens) sb.Append(t.Lead).Append(t.Text);
            return sb.ToString();
        }

        /// <summary>
        /// Rewrites an Oracle statement for MariaDB. The bind names it uses (":X" becomes "@X") are returned in
        /// order in binds; the ones after "RETURNING .. INTO" go to outBinds (the statement then returns a row).
        /// </summary>
        internal static string Translate(string sql, List<string> binds, List<string> outBinds)
        {
            // Example: "UPDATE t SET v = :v WHERE id = :id RETURNING n INTO :n" gives "UPDATE t
            // SET v = @V WHERE id = @ID RETURNING n", with binds [V, ID] and outBinds [N]. The
            // RETURNING branch removes INTO and its binds before the loop reaches them, so ":n"
            // never lands in binds.
            if (sql.Contains("(")) sql = OuterJoins(sql);
            List<Token> t = Lex(sql);
            for (int i = 0; i < t.Count; i++)
            {
                Token k = t[i];
                Token prev = i > 0 ? t[i - 1] : null;
                Token next = i + 1 < t.Count ? t[i + 1] : null;
                if (k.Is("RETURNING") && outBinds != null)
                {
                    int into = t.FindIndex(i, x => x.Is("INTO"));
                    if (into > 0)
                    {
                        int j = into + 1;
                        while (j < t.Count && (t[j].Kind == Kind.Bind || t[j].Kind == Kind.Comma))
                        {
                            if (t[j].Kind == Kind.Bind) outBinds.Add(t[j].Text.Substring(1).ToUpperInvariant());
                            j++;
                        }
                        t.RemoveRange(into, j - into);
                    }
                }
                else if (k.Kind == Kind.Bind)
                {
                    string name = k.Text.Substring(1).ToUpperInvariant();
                    binds.Add(name);
                    k.Text = "@" + name;
                }
                else if (k.Kind == Kind.Word && k.Text.IndexOf('#') >= 0)
                {
                    // '#' starts a comment in MariaDB; Oracle takes it inside names (STATISTIC#).
                    k.Text = "\"" + k.Text + "\"";
                }
                else if (k.Kind == Kind.Word && ReservedNames.Contains(k.Text)
                         && !(prev != null && (prev.Is("PRIMARY") || prev.Is("FOREIGN") || prev.Is("UNIQUE") || prev.Is("END"))))
                {
                    k.Text = "\"" + k.Text + "\"";
                }
                else if (k.Is("INSTR") && next != null && next.Kind == Kind.Open)
                {
                    // Oracle's INSTR(text, sub, position[, occurrence]): setup.sql's ORA_INSTR.
                    int close = Match(t, i + 1);
                    // INSTR(s, 'x', 2) has 2 commas, so it becomes ORA_INSTR(s, 'x', 2, 1). With
                    // four arguments only the name changes, and a two-argument INSTR is left as it
                    // is.
                    int commas = Split(t.GetRange(i + 2, close - i - 2), (l, j) => l[j].Kind == Kind.Comma).Count - 1;
                    if (commas >= 2)
                    {
                        k.Text = "ORA_INSTR";
                        if (commas == 2) t.Insert(close, new Token { Kind = Kind.Symbol, Text = ", 1" });
                    }
                }
                else if (k.Is("DELETE") && prev == null && next != null && !next.Is("FROM"))
                {
                    // Oracle takes "DELETE table"; MariaDB needs "DELETE FROM table".
                    k.Text = "DELETE FROM";
                }
                else if (k.Is("NUMBER") && prev != null && prev.Is("AS") && next != null && (next.Kind == Kind.Close || next.Kind == Kind.Open))
                {
                    // CAST(x AS NUMBER(10,2)) becomes DECIMAL(10,2) and CAST(x AS NUMBER) becomes
                    // DOUBLE; NUMBER followed by anything else is left alone.
                    k.Text = next.Kind == Kind.Open ? "DECIMAL" : "DOUBLE";
                }
            }
            return Join(t);
        }

        private static int Match(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Kind == Kind.Open) depth++;
                else if (t[i].Kind == Kind.Close && --depth == 0) return i;
            }
            return t.Count - 1;
        }

        /// <summary>Splits at the top level on tokens the predicate picks (the tokens themselves are dropped).</summary>
        private static List<List<Token>> Split(List<Token> t, Func<List<Token>, int, bool> at)
        {
            var parts = new List<List<Token>> { new List<Token>() };
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind == Kind.Open)
                {
                    int close = Match(t, i);
                    parts[parts.Count - 1].AddRange(t.GetRange(i, close - i + 1));
                    i = close;
                }
                else if (at(t, i)) parts.Add(new List<Token>());
                else parts[parts.Count - 1].Add(t[i]);
            }
            return parts;
        }

        private static int TopLevel(List<Token> t, int from, Func<Token, bool> pick)
        {
            for (int i = from; i < t.Count; i++)
            {
                if (t[i].Kind == Kind.Open) i = Match(t, i);
                else if (pick(t[i])) return i;
            }
            return -1;
        }

        /// <summary>Rewrites Oracle's "(+)" joins of every query block into LEFT JOINs.</summary>
        internal static string OuterJoins(string sql)
        {
            List<Token> t = Lex(sql);
            if (!t.Any(x => x.Kind == Kind.Mark)) return sql;
            // Sub-queries in brackets are rewritten first, and each bracket's content becomes one
            // Symbol token. The result is lexed again, so the outer block sees only its own marks.
            t = Lex(Nest(t));
            var blocks = new List<Token>();
            int s = 0;
            while (s <= t.Count)
            {
                int e = TopLevel(t, s, x => x.Is("UNION") || x.Is("MINUS") || x.Is("INTERSECT") || x.Is("EXCEPT"));
                if (e < 0) e = t.Count;
                blocks.AddRange(Block(t.GetRange(s, e - s)));
                if (e < t.Count) blocks.Add(t[e]);
                s = e + 1;
            }
            return Join(blocks);
        }

        /// <summary>Rewrites the query blocks that stand in brackets (sub-queries), at any depth.</summary>
        private static string Nest(List<Token> t)
        {
            var level = new List<Token>();
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind == Kind.Open)
                {
                    int close = Match(t, i);
                    List<Token> inner = t.GetRange(i + 1, Math.Max(0, close - i - 1));
                    level.Add(t[i]);
                    string text = inner.Count > 0 && inner[0].Is("SELECT") ? OuterJoins(Join(inner)) : Nest(inner);
                    level.Add(new Token { Kind = Kind.Symbol, Text = text });
                    if (close > i) level.Add(t[close]);
                    i = close;
                }
                else level.Add(t[i]);
            }
            return Join(level);
        }

        private static string Qualifier(List<Token> t, int columnEnd)
        {
            // t[columnEnd] is the column; a "qualifier ." before it names the table.
            if (columnEnd >= 2 && t[columnEnd - 1].Kind == Kind.Dot && (t[columnEnd - 2].Kind == Kind.Word || t[columnEnd - 2].Kind == Kind.Quoted))
                return t[columnEnd - 2].Upper;
            return null;
        }

        private static List<Token> Block(List<Token> t)
        {
            // Example: "SELECT * FROM a, b x WHERE a.id = x.id(+) AND a.k = 1" becomes "SELECT *
            // FROM a LEFT JOIN b x ON (a.id = x.id) WHERE a.k = 1". The qualifier X before the
            // mark names item 1, so the condition moves to that item's ON and needs records item
            // 0, while "a.k = 1" stays in WHERE.
            if (!t.Any(x => x.Kind == Kind.Mark)) return t;
            int from = TopLevel(t, 0, x => x.Is("FROM"));
            int where = from < 0 ? -1 : TopLevel(t, from, x => x.Is("WHERE"));
            if (where < 0) return t.Where(x => x.Kind != Kind.Mark).ToList();
            int end = TopLevel(t, where, x => x.Is("GROUP") || x.Is("ORDER") || x.Is("HAVING") || x.Is("CONNECT") || x.Is("START") || x.Is("FOR"));
            if (end < 0) end = t.Count;

            // FROM items with the names they go by (alias, else the table's own name).
            var items = Split(t.GetRange(from + 1, where - from - 1), (l, i) => l[i].Kind == Kind.Comma);
            var names = new List<string>();
            foreach (List<Token> item in items)
            {
                List<Token> words = item.Where(x => x.Kind != Kind.Comment && x.Text.Length > 0).ToList();
                Token last = words.Count > 0 ? words[words.Count - 1] : null;
                names.Add(last != null && (last.Kind == Kind.Word || last.Kind == Kind.Quoted) ? last.Upper : string.Empty);
            }
            Func<string, int> itemOf = name =>
            {
                int k = names.IndexOf(name);
                if (k < 0)
                    for (int j = 0; j < items.Count && k < 0; j++)
                        if (items[j].Any(x => (x.Kind == Kind.Word || x.Kind == Kind.Quoted) && x.Upper == name)) k = j;
                return k;
            };

            // WHERE conditions; those with (+) become the ON of the table that carries the mark.
            bool between = false;
            // An AND right after BETWEEN belongs to it, so "x BETWEEN 1 AND 2 AND y = b.y(+)"
            // splits into two conditions, not three.
            var conditions = Split(t.GetRange(where + 1, end - where - 1), (l, i) =>
            {
                if (l[i].Is("BETWEEN")) between = true;
                if (!l[i].Is("AND")) return false;
                if (between) { between = false; return false; }
                return true;
            });
            var on = new Dictionary<int, List<string>>();
            var needs = new Dictionary<int, HashSet<int>>();
            var rest = new List<string>();
            foreach (List<Token> raw in conditions)
            {
                List<Token> c = raw;
                while (c.Count > 2 && c[0].Kind == Kind.Open && Match(c, 0) == c.Count - 1 && c.Any(x => x.Kind == Kind.Mark))
                    c = c.GetRange(1, c.Count - 2);
                int mark = c.FindIndex(x => x.Kind == Kind.Mark);
                int optional = mark > 0 ? itemOf(Qualifier(c, mark - 1) ?? string.Empty) : -1;
                if (optional < 0)
                {
                    rest.Add(Join(c.Where(x => x.Kind != Kind.Mark)).Trim());
                    continue;
                }
                if (!on.ContainsKey(optional)) { on[optional] = new List<string>(); needs[optional] = new HashSet<int>(); }
                on[optional].Add(Join(c.Where(x => x.Kind != Kind.Mark)).Trim());
                for (int i = 2; i < c.Count; i++)
                {
                    string q = Qualifier(c, i);
                    int other = q == null ? -1 : itemOf(q);
                    if (other >= 0 && other != optional) needs[optional].Add(other);
                }
            }

            // Inner tables first, then each outer table once the tables its ON names are placed.
            var placed = new List<int>();
            var sb = new StringBuilder();
            for (int i = 0; i < items.Count; i++)
            {
                if (on.ContainsKey(i)) continue;
                // Items with no marked condition are joined by CROSS JOIN, and their join
                // conditions stay in WHERE, so they remain inner joins.
                sb.Append(placed.Count == 0 ? " " : " CROSS JOIN ").Append(Join(items[i]).Trim());
                placed.Add(i);
            }
            while (placed.Count < items.Count)
            {
                int next = Enumerable.Range(0, items.Count).FirstOrDefault(i => !placed.Contains(i) && needs[i].All(placed.Contains));
                if (placed.Contains(next)) next = Enumerable.Range(0, items.Count).First(i => !placed.Contains(i));
                sb.Append(placed.Count == 0 ? " " : " LEFT JOIN ").Append(Join(items[next]).Trim());
                if (placed.Count > 0) sb.Append(" ON (").Append(string.Join(" AND ", on[next])).Append(")");
                placed.Add(next);
            }
            sb.Append(' ');
            if (rest.Count > 0) sb.Append("WHERE ").Append(string.Join(" AND ", rest)).Append(' ');

            var result = t.GetRange(0, from + 1);
            result.Add(new Token { Kind = Kind.Symbol, Text = sb.ToString() });
            result.AddRange(t.GetRange(end, t.Count - end));
            return result;
        }
    }
}
