// Stand-in for System.Data.SqlClient.SqlCommand (SQL Server's client). It runs the T-SQL that
// CoreData.Net2 generates on SQLite: "create procedure" keeps the procedure (parameters and body) in the
// table sqlclient_procedure; a StoredProcedure command runs that body statement by statement (set/select
// assignments to variables, if, declare, and insert/update/delete/select); other text runs as one
// statement. T-SQL is turned into SQLite's dialect where they differ: [names], owner prefixes,
// identity columns, @@identity, IDENT_CURRENT/IDENT_SEED, a table constraint without its comma.
// Errors come back as SqlException, as from SQL Server.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlClient
{
    public class SqlCommand : IDisposable
    {
        private readonly SqlParameterCollection _parameters = new SqlParameterCollection();

        public SqlCommand(string commandText, SqlConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public CommandType CommandType { get; set; }
        public SqlConnection Connection { get; set; }

        public SqlParameterCollection Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Counts only the rows changed by statements run through SQLite's ExecuteNonQuery. A batch
        /// of selects, assignments or create/drop procedure gives 0 here, where SqlClient gives -1.
        /// </summary>
        public int ExecuteNonQuery()
        {
            return Run().RowsAffected;
        }

        public object ExecuteScalar()
        {
            Result result = Run();
            if (result.Rows == null || result.Rows.Count == 0 || result.Rows[0].Length == 0)
                return null;
            return result.Rows[0][0];
        }

        /// <summary>
        /// All rows are read into memory before the reader is returned, and selects after the first
        /// run but are dropped; SqlClient streams rows and offers later result sets through
        /// NextResult.
        /// </summary>
        public SqlDataReader ExecuteReader()
        {
            Result result = Run();
            return new SqlDataReader(result.Names ?? new List<string>(), result.Rows ?? new List<object[]>());
        }

        public void Dispose()
        {
        }

        // ---- engine ----

        private class Result
        {
            public int RowsAffected;
            public List<string> Names;
            public List<object[]> Rows;
        }

        static readonly Regex CreateProcedure = new Regex(@"^\s*create\s+proc(?:edure)?\s+(?<name>(?:\[[^\]]*\]|[^\s\[@]+)(?:\s*\.\s*(?:\[[^\]]*\]|[^\s\[@]+))*)(?<parameters>.*?)\bas\b(?<body>.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex DropProcedure = new Regex(@"^\s*drop\s+proc(?:edure)?\s+(?<name>.+?)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private Result Run()
        {
            if (Connection == null)
                throw new InvalidOperationException("ExecuteNonQuery: Connection property has not been initialized.");
            SqliteConnection sqlite = Connection.Sqlite;
            string text = CommandText ?? string.Empty;

            if (CommandType == CommandType.StoredProcedure)
                return RunProcedure(sqlite, ProcedureName(text));

            Match match = CreateProcedure.Match(text);
            if (match.Success)
            {
                string name = ProcedureName(match.Groups["name"].Value);
                if (LoadProcedure(sqlite, name) != null)
                    throw new SqlException("There is already an object named '" + name + "' in the database.", 2714);
                string body = Regex.Replace(match.Groups["body"].Value.Trim(), @"^begin\b|\bend$", string.Empty, RegexOptions.IgnoreCase).Trim();
                using (SqliteCommand command = sqlite.CreateCommand())
                {
                    command.CommandText = "insert into sqlclient_procedure (name, parameters, body) values (@name, @parameters, @body)";
                    command.Parameters.Add(new SqliteParameter("@name", name));
                    command.Parameters.Add(new SqliteParameter("@parameters", match.Groups["parameters"].Value.Trim()));
                    command.Parameters.Add(new SqliteParameter("@body", body));
                    command.ExecuteNonQuery();
                }
                return new Result();
            }
            match = DropProcedure.Match(text);
            if (match.Success)
            {
                string name = ProcedureName(match.Groups["name"].Value);
                using (SqliteCommand command = sqlite.CreateCommand())
                {
                    command.CommandText = "delete from sqlclient_procedure where name = @name";
                    command.Parameters.Add(new SqliteParameter("@name", name));
                    if (command.ExecuteNonQuery() == 0)
                        throw new SqlException("Cannot drop the procedure '" + name + "', because it does not exist or you do not have permission.", 3701);
                }
                return new Result();
            }

            Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (SqlParameter parameter in _parameters)
                variables["@" + parameter.ParameterName.TrimStart('@')] = parameter.Value ?? DBNull.Value;
            Result result = new Result();
            RunBody(sqlite, text, variables, result);
            return result;
        }

        /// <summary>
        /// "[dbo].[rThing]" or "dbo.rThing" gives "rThing".
        /// </summary>
        private static string ProcedureName(string text)
        {
            // Only the last dotted part is kept, so dbo.p and sales.p name one procedure here; SQL
            // Server keeps them apart by schema.
            string name = text.Trim();
            Match last = Regex.Match(name, @"(?:\[(?<n>(?:[^\]]|\]\])*)\]|(?<n>[^.\[\]\s]+))\s*$");
            if (last.Success)
                name = last.Groups["n"].Value.Replace("]]", "]");
            return name;
        }

        private static string[] LoadProcedure(SqliteConnection sqlite, string name)
        {
            using (SqliteCommand command = sqlite.CreateCommand())
            {
                command.CommandText = "select parameters, body from sqlclient_procedure where name = @name";
                command.Parameters.Add(new SqliteParameter("@name", name));
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    return new string[] { reader.GetString(0), reader.GetString(1) };
                }
            }
        }

        private Result RunProcedure(SqliteConnection sqlite, string name)
        {
            string[] procedure = LoadProcedure(sqlite, name);
            if (procedure == null)
                throw new SqlException("Could not find stored procedure '" + name + "'.", 2812);

            // Declared parameters: "@name type [= default] [output]", separated by commas.
            Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            List<string> outputs = new List<string>();
            foreach (string declaration in SplitTopLevel(procedure[0], ','))
            {
                Match match = Regex.Match(declaration.Trim(), @"^(?<name>@\w+)\s+(?<type>.*?)(?:\s*=\s*(?<default>[^\s]+))?(?<output>\s+out(?:put)?)?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (!match.Success)
                    continue;
                string variable = match.Groups["name"].Value;
                SqlParameter given = _parameters.Find(variable);
                object value = DBNull.Value;
                // A supplied parameter whose Value is null gives DBNull here, even where a default
                // is declared. SqlClient does not send such a parameter, so SQL Server would take
                // the default instead.
                if (given != null && given.Direction != ParameterDirection.Output && given.Value != null)
                    value = given.Value;
                else if (given == null && match.Groups["default"].Success)
                    value = Scalar(sqlite, "select " + Translate(match.Groups["default"].Value), variables);
                else if (given == null && !match.Groups["output"].Success)
                    throw new SqlException("Procedure or function '" + name + "' expects parameter '" + variable + "', which was not supplied.", 201);
                variables[variable] = value;
                if (match.Groups["output"].Success)
                    outputs.Add(variable);
            }
            foreach (SqlParameter parameter in _parameters)
                if (!variables.ContainsKey("@" + parameter.ParameterName.TrimStart('@')))
                    throw new SqlException(parameter.ParameterName + " is not a parameter for procedure " + name + ".", 8145);

            Result result = new Result();
            RunBody(sqlite, procedure[1], variables, result);

            foreach (string output in outputs)
            {
                SqlParameter given = _parameters.Find(output);
                if (given != null && given.Direction != ParameterDirection.Input)
                    given.Value = variables[output];
            }
            return result;
        }

        static readonly string[] StatementWords = { "insert", "update", "delete", "select", "set", "if", "declare", "return", "create", "drop", "alter" };

        /// <summary>
        /// Splits a T-SQL batch into statements at the words that begin one (outside parentheses,
        /// strings and [names]); "set" of an update and "select" of an insert stay in their statement.
        /// </summary>
        private static List<string> SplitStatements(string body)
        {
            List<string> statements = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < body.Length; i++)
            {
                char c = body[i];
                if (c == '\'')
                {
                    i = body.IndexOf('\'', i + 1);
                    while (i >= 0 && i + 1 < body.Length && body[i + 1] == '\'')
                        i = body.IndexOf('\'', i + 2);
                    if (i < 0) break;
                }
                else if (c == '[')
                {
                    i = body.IndexOf(']', i + 1);
                    if (i < 0) break;
                }
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == ';' && depth == 0)
                {
                    Add(statements, body.Substring(start, i - start));
                    start = i + 1;
                }
                else if (depth == 0 && char.IsLetter(c) && (i == 0 || !(char.IsLetterOrDigit(body[i - 1]) || body[i - 1] == '_' || body[i - 1] == '@')))
                {
                    int end = i;
                    while (end < body.Length && (char.IsLetterOrDigit(body[end]) || body[end] == '_'))
                        end++;
                    string word = body.Substring(i, end - i).ToLowerInvariant();
                    if (i > start && Array.IndexOf(StatementWords, word) >= 0 && StartsStatement(body.Substring(start, i - start), word, body.Substring(end)))
                    {
                        Add(statements, body.Substring(start, i - start));
                        start = i;
                    }
                    i = end - 1;
                }
            }
            Add(statements, body.Substring(start));
            return statements;
        }

        private static bool StartsStatement(string current, string word, string rest)
        {
            string head = current.TrimStart().ToLowerInvariant();
            if (head.Length == 0)
                return false;
            if (word == "set" && !Regex.IsMatch(rest, @"^\s*@"))
                return false;
            if (word == "select" && head.StartsWith("insert") && !Regex.IsMatch(head, @"\bvalues\b"))
                return false;
            // "if (condition) statement": the statement after the condition belongs to the if.
            if (head.StartsWith("if") && Regex.IsMatch(head, @"^if\s*(\(.*\)|[^()]*)\s*$", RegexOptions.Singleline))
                return false;
            return true;
        }

        private static void Add(List<string> statements, string statement)
        {
            if (statement.Trim().Length > 0)
                statements.Add(statement.Trim());
        }

        private void RunBody(SqliteConnection sqlite, string body, Dictionary<string, object> variables, Result result)
        {
            foreach (string statement in SplitStatements(body))
            {
                if (!RunStatement(sqlite, statement, variables, result))
                    break;
            }
        }

        /// <summary>
        /// Returns false for "return".
        /// </summary>
        private bool RunStatement(SqliteConnection sqlite, string statement, Dictionary<string, object> variables, Result result)
        {
            Match match;
            // return ends the body and drops any value after it; SQL Server hands that value to a
            // ReturnValue parameter.
            if (Regex.IsMatch(statement, @"^return\b", RegexOptions.IgnoreCase))
                return false;
            if ((match = Regex.Match(statement, @"^declare\s+(?<name>@\w+)", RegexOptions.IgnoreCase)).Success)
            {
                variables[match.Groups["name"].Value] = DBNull.Value;
                return true;
            }
            if ((match = Regex.Match(statement, @"^set\s+(?<name>@\w+)\s*=\s*(?<value>.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline)).Success)
            {
                variables[match.Groups["name"].Value] = Scalar(sqlite, "select " + Translate(match.Groups["value"].Value), variables);
                return true;
            }
            if ((match = Regex.Match(statement, @"^select\s+(?<name>@\w+)\s*=\s*(?<value>.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline)).Success)
            {
                // Scalar reads the first row, and no row gives DBNull. SQL Server's select
                // assignment takes the last row and leaves the variable unchanged when there is
                // none.
                variables[match.Groups["name"].Value] = Scalar(sqlite, "select " + Translate(match.Groups["value"].Value), variables);
                return true;
            }
            if ((match = Regex.Match(statement, @"^if\s*(?<condition>\(.*?\))\s*(?<then>(?:set|select|insert|update|delete|return|declare)\b.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline)).Success)
            {
                object holds = Scalar(sqlite, "select case when " + Translate(match.Groups["condition"].Value) + " then 1 else 0 end", variables);
                if (Convert.ToInt32(holds) == 1)
                    return RunStatement(sqlite, match.Groups["then"].Value.Trim(), variables, result);
                return true;
            }

            using (SqliteCommand command = Prepare(sqlite, Translate(statement), variables))
            {
                try
                {
                    if (Regex.IsMatch(statement, @"^select\b", RegexOptions.IgnoreCase))
                    {
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            List<string> names = new List<string>();
                            for (int i = 0; i < reader.FieldCount; i++)
                                names.Add(reader.GetName(i));
                            List<object[]> rows = new List<object[]>();
                            while (reader.Read())
                            {
                                object[] row = new object[reader.FieldCount];
                                for (int i = 0; i < row.Length; i++)
                                    row[i] = Value(reader, i);
                                rows.Add(row);
                            }
                            // The first result set is the one a reader sees.
                            if (result.Names == null)
                            {
                                result.Names = names;
                                result.Rows = rows;
                            }
                        }
                    }
                    else
                    {
                        result.RowsAffected += command.ExecuteNonQuery();
                    }
                }
                catch (SqliteException e)
                {
                    // The message is SQLite's wording, not SQL Server's, for the same failure.
                    throw new SqlException(e.Message, e);
                }
            }
            return true;
        }

        /// <summary>
        /// An expression column (no declared type) holding a whole number comes back as int, as
        /// SQL Server's count(*) and arithmetic on int do.
        /// </summary>
        private static object Value(SqliteDataReader reader, int i)
        {
            object value = reader.GetValue(i);
            if (value is long && string.IsNullOrEmpty(reader.GetDataTypeName(i)) && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                value = (int)(long)value;
            if (value == null)
                value = DBNull.Value;
            return value;
        }

        private static object Scalar(SqliteConnection sqlite, string sql, Dictionary<string, object> variables)
        {
            using (SqliteCommand command = Prepare(sqlite, sql, variables))
            {
                try
                {
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                            return DBNull.Value;
                        return Value(reader, 0);
                    }
                }
                catch (SqliteException e)
                {
                    throw new SqlException(e.Message, e);
                }
            }
        }

        private static SqliteCommand Prepare(SqliteConnection sqlite, string sql, Dictionary<string, object> variables)
        {
            SqliteCommand command = sqlite.CreateCommand();
            command.CommandText = sql;
            foreach (Match used in Regex.Matches(sql, @"(?<![@\w])@\w+"))
            {
                if (command.Parameters.Contains(used.Value))
                    continue;
                object value;
                if (!variables.TryGetValue(used.Value, out value))
                    throw new SqlException("Must declare the scalar variable \"" + used.Value + "\".", 137);
                command.Parameters.Add(new SqliteParameter(used.Value, value ?? DBNull.Value));
            }
            return command;
        }

        /// <summary>
        /// T-SQL to SQLite, outside string literals.
        /// </summary>
        private static string Translate(string sql)
        {
            // IDENT_CURRENT/IDENT_SEED name their table inside a string.
            sql = Regex.Replace(sql, @"IDENT_CURRENT\s*\(\s*'(?<table>[^']*)'\s*\)", m => "(select seq from sqlite_sequence where name = '" + ProcedureName(m.Groups["table"].Value).Replace("'", "''") + "')", RegexOptions.IgnoreCase);
            // IDENT_SEED gives 1 here whatever seed the table declares. IDENT_CURRENT gives null
            // for a table with no row inserted yet, because sqlite_sequence has no entry for it;
            // SQL Server gives the seed.
            sql = Regex.Replace(sql, @"IDENT_SEED\s*\(\s*'[^']*'\s*\)", "1", RegexOptions.IgnoreCase);

            StringBuilder translated = new StringBuilder();
            foreach (Match part in Regex.Matches(sql, @"'(?:[^']|'')*'|[^']+"))
            {
                string text = part.Value;
                if (!text.StartsWith("'"))
                {
                    text = Regex.Replace(text, @"\[(?<n>(?:[^\]]|\]\])*)\]", m => "\"" + m.Groups["n"].Value.Replace("]]", "]").Replace("\"", "\"\"") + "\"");
                    text = Regex.Replace(text, @"(?:""dbo""|\bdbo)\s*\.\s*", string.Empty, RegexOptions.IgnoreCase);
                    // The seed and increment are dropped, since AUTOINCREMENT numbers from 1 by 1:
                    // identity(100, 10) gives 1, 2, 3 here, not 100, 110, 120.
                    text = Regex.Replace(text, @"\bint\s+primary\s+key\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)", "integer primary key autoincrement", RegexOptions.IgnoreCase);
                    // Other identity columns lose identity(seed, increment) and get no numbering
                    // from it.
                    text = Regex.Replace(text, @"\bidentity\s*\(\s*\d+\s*,\s*\d+\s*\)", string.Empty, RegexOptions.IgnoreCase);
                    // last_insert_rowid() gives 0 before any insert on the connection, where
                    // @@identity gives NULL.
                    text = Regex.Replace(text, @"@@identity\b", "last_insert_rowid()", RegexOptions.IgnoreCase);
                    // SQLite returns text in local time with whole seconds, not a datetime value
                    // with milliseconds as SQL Server does.
                    text = Regex.Replace(text, @"\bgetdate\s*\(\s*\)", "datetime('now', 'localtime')", RegexOptions.IgnoreCase);
                    text = Regex.Replace(text, @"\bisnull\s*\(", "ifnull(", RegexOptions.IgnoreCase);
                    // length counts trailing spaces, which SQL Server's len leaves out: len('a  ')
                    // is 1 there and 3 here.
                    text = Regex.Replace(text, @"\blen\s*\(", "length(", RegexOptions.IgnoreCase);
                    // A table constraint written without its separating comma.
                    text = Regex.Replace(text, @"(?<=[^,(\s])(\s*)\bconstraint\b(?=\s+""[^""]*""\s+primary\s+key\s*\()", ",$1constraint", RegexOptions.IgnoreCase);
                }
                translated.Append(text);
            }
            return translated.ToString();
        }

        private static List<string> SplitTopLevel(string text, char separator)
        {
            List<string> parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')') depth--;
                else if (text[i] == separator && depth == 0)
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start));
            return parts;
        }
    }
}
