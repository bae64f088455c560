// Stand-in for System.Data.OracleClient.OracleCommand (Oracle's client is not on this machine).
// It rewrites the Oracle SQL that MariaDB does not take (see OracleSql), binds the ":NAME" parameters,
// runs the statement through MySqlConnector, and gives MariaDB's errors their ORA- number. It also does
// ALTER TABLE .. ENABLE/DISABLE ALL TRIGGERS, which MariaDB lacks.
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleCommand : DbCommand
    {
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();
        private string commandText = string.Empty;
        private OracleConnection connection;
        private OracleTransaction transaction;

        public OracleCommand() { }

        public OracleCommand(string commandText)
        {
            CommandText = commandText;
        }

        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            this.connection = connection;
        }

        public OracleCommand(string commandText, OracleConnection connection, OracleTransaction transaction)
            : this(commandText, connection)
        {
            this.transaction = transaction;
        }

        public override string CommandText { get { return commandText; } set { commandText = value ?? string.Empty; } }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        public new OracleConnection Connection { get { return connection; } set { connection = value; } }
        public new OracleTransaction Transaction { get { return transaction; } set { transaction = value; } }
        public new OracleParameterCollection Parameters { get { return parameters; } }

        protected override DbConnection DbConnection { get { return connection; } set { connection = (OracleConnection)value; } }
        protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = (OracleTransaction)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        protected override DbParameter CreateDbParameter() { return new OracleParameter(); }
        public new OracleParameter CreateParameter() { return new OracleParameter(); }

        /// <summary>
        /// Cancel does nothing in this stub, so a statement that is running goes on to its end,
        /// unlike the real OracleCommand, which tries to stop the statement running on the server.
        /// </summary>
        public override void Cancel() { }
        /// <summary>
        /// Prepare does nothing in this stub, unlike the real OracleCommand, which makes a prepared
        /// version of the statement at the data source.
        /// </summary>
        public override void Prepare() { }

        /// <summary>The MariaDB command for this one; outBinds gets the parameters of RETURNING .. INTO.</summary>
        private MySqlCommand Build(List<OracleParameter> outBinds)
        {
            if (connection == null) throw new InvalidOperationException("Connection property has not been initialized.");
            if (connection.State != ConnectionState.Open) throw new InvalidOperationException("Invalid operation. The connection is closed.");
            var binds = new List<string>();
            var into = new List<string>();
            string sql = CommandType == CommandType.StoredProcedure
                ? "CALL " + commandText + "(" + string.Join(", ", ParameterMarks()) + ")"
                : commandText;
            sql = OracleSql.Translate(sql, binds, into);
            var command = new MySqlCommand(sql, connection.Inner, transaction != null ? transaction.Inner : null);
            command.CommandTimeout = CommandTimeout;
            foreach (string name in binds)
            {
                if (command.Parameters.Contains("@" + name)) continue;
                int i = parameters.IndexOf(name);
                if (i < 0) throw OracleException.Make(1008, "not all variables bound", null);
                object value = parameters[i].Value;
                command.Parameters.AddWithValue("@" + name, value ?? DBNull.Value);
            }
            foreach (string name in into)
            {
                int i = parameters.IndexOf(name);
                if (i < 0) throw OracleException.Make(1008, "not all variables bound", null);
                outBinds.Add(parameters[i]);
            }
            return command;
        }

        private IEnumerable<string> ParameterMarks()
        {
            foreach (OracleParameter p in parameters) yield return ":" + p.BindName;
        }

        private OracleDataReader Run(CommandBehavior behavior, List<OracleParameter> outBinds)
        {
            try
            {
                using (MySqlCommand command = Build(outBinds))
                using (MySqlDataReader reader = command.ExecuteReader(behavior & ~CommandBehavior.CloseConnection))
                    return new OracleDataReader(reader, behavior, connection, OracleSql.QuotedNames(commandText));
            }
            catch (MySqlException e)
            {
                throw OracleException.From(e);
            }
        }

        public new OracleDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new OracleDataReader ExecuteReader(CommandBehavior behavior)
        {
            return Run(behavior, new List<OracleParameter>());
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        private static readonly Regex TriggersStatement = new Regex(
            @"^\s*ALTER\s+TABLE\s+""?([\w$#]+)""?\s+(ENABLE|DISABLE)\s+ALL\s+TRIGGERS\s*;?\s*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// ALTER TABLE .. DISABLE/ENABLE ALL TRIGGERS, which MariaDB lacks: a disabled table's triggers are
        /// kept in ORA_DISABLED_TRIGGERS (see setup.sql) and dropped; enabling creates them again.
        /// </summary>
        private void SetTriggers(string table, bool enable)
        {
            var run = new Func<string, object[], OracleDataReader>((sql, values) =>
            {
                using (var c = new MySqlCommand(sql, connection.Inner, transaction != null ? transaction.Inner : null))
                {
                    for (int i = 0; i < values.Length; i++) c.Parameters.AddWithValue("@p" + i, values[i]);
                    using (MySqlDataReader r = c.ExecuteReader()) return new OracleDataReader(r, CommandBehavior.Default, null, null);
                }
            });
            try
            {
                if (enable)
                {
                    OracleDataReader saved = run("SELECT TRIGGER_NAME, SQL_MODE, STATEMENT FROM ORA_DISABLED_TRIGGERS WHERE TABLE_NAME = @p0", new object[] { table.ToUpperInvariant() });
                    while (saved.Read())
                    {
                        run("SET sql_mode = @p0", new object[] { saved.GetString(1) });
                        run(Regex.Replace(saved.GetString(2), @"\bDEFINER\s*=\s*\S+\s+", string.Empty, RegexOptions.IgnoreCase), new object[0]);
                        run("SET sql_mode = '" + OracleConnection.SessionMode + "'", new object[0]);
                        run("DELETE FROM ORA_DISABLED_TRIGGERS WHERE TRIGGER_NAME = @p0", new object[] { saved.GetString(0) });
                    }
                }
                else
                {
                    OracleDataReader triggers = run("SELECT TRIGGER_NAME FROM information_schema.TRIGGERS WHERE TRIGGER_SCHEMA = DATABASE() AND UPPER(EVENT_OBJECT_TABLE) = @p0", new object[] { table.ToUpperInvariant() });
                    while (triggers.Read())
                    {
                        string name = triggers.GetString(0);
                        OracleDataReader create = run("SHOW CREATE TRIGGER \"" + name + "\"", new object[0]);
                        create.Read();
                        run("INSERT INTO ORA_DISABLED_TRIGGERS (TABLE_NAME, TRIGGER_NAME, SQL_MODE, STATEMENT) VALUES (@p0, @p1, @p2, @p3)",
                            new object[] { table.ToUpperInvariant(), name, create["sql_mode"], create["SQL Original Statement"] });
                        run("DROP TRIGGER \"" + name + "\"", new object[0]);
                    }
                }
            }
            catch (MySqlException e)
            {
                throw OracleException.From(e);
            }
        }

        public override int ExecuteNonQuery()
        {
            Match triggers = TriggersStatement.Match(commandText);
            if (triggers.Success && CommandType == CommandType.Text && connection != null && connection.State == ConnectionState.Open)
            {
                SetTriggers(triggers.Groups[1].Value, triggers.Groups[2].Value.ToUpperInvariant() == "ENABLE");
                return 0;
            }
            var outBinds = new List<OracleParameter>();
            OracleDataReader reader = Run(CommandBehavior.Default, outBinds);
            if (outBinds.Count == 0) return reader.RecordsAffected;
            // RETURNING .. INTO: MariaDB returns the values as a row.
            int rows = 0;
            while (reader.Read())
            {
                rows++;
                for (int i = 0; i < outBinds.Count && i < reader.FieldCount; i++)
                    outBinds[i].Value = outBinds[i].TypeSet ? outBinds[i].Shape(reader.GetValue(i)) : reader.GetValue(i);
            }
            return rows;
        }

        public override object ExecuteScalar()
        {
            OracleDataReader reader = ExecuteReader(CommandBehavior.Default);
            return reader.Read() && reader.FieldCount > 0 ? reader.GetValue(0) : null;
        }
    }
}
