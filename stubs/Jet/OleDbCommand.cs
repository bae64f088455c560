// Stand-in for System.Data.OleDb.OleDbCommand (Windows OLE DB, Jet provider). On an Access source
// the text runs on the SQLite file through Mono.Data.Sqlite (SQLite takes Access's [brackets] and
// column type names as they are; Access's "SELECT ... INTO t FROM ..." becomes
// "CREATE TABLE t AS SELECT ... FROM ..." and "SELECT TOP n ..." becomes "SELECT ... LIMIT n"). On an Excel source "SELECT * FROM [Sheet$]" reads a sheet.
// On an MSDAORA source the text runs through the Oracle client stand-in. Parameters bind by position.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Jet
{
    public sealed class OleDbCommand : DbCommand
    {
        private static readonly Regex SelectInto = new Regex(
            @"^\s*select\s+(?<columns>.+?)\s+into\s+(?<table>\[[^\]]+\]|[^\s\[]+)\s+from\s+(?<rest>.+)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex SelectTop = new Regex(
            @"^\s*select\s+top\s+(?<count>\d+)\s+(?<rest>.+?)\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex SelectAllFrom = new Regex(
            @"^\s*select\s+\*\s+from\s+(\[(?<table>(?:[^\]]|\]\])+)\]|(?<table>[^\s;]+))\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private string _commandText = string.Empty;
        private OleDbConnection _connection;
        private OleDbTransaction _transaction;
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            _connection = connection;
        }

        public OleDbCommand(string commandText, OleDbConnection connection, OleDbTransaction transaction)
        {
            CommandText = commandText;
            _connection = connection;
            _transaction = transaction;
        }

        public override string CommandText
        {
            get { return _commandText; }
            set { _commandText = value ?? string.Empty; }
        }

        public override int CommandTimeout { get; set; } = 30;

        /// <summary>
        /// CommandType is stored but never read, so StoredProcedure and TableDirect run as plain
        /// text here, unlike the real OleDbCommand.
        /// </summary>
        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OleDbConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (OleDbConnection)value; }
        }

        public new OleDbTransaction Transaction
        {
            get { return _transaction; }
            set { _transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set { _transaction = (OleDbTransaction)value; }
        }

        public new OleDbParameterCollection Parameters
        {
            get { return _parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        public new OleDbParameter CreateParameter()
        {
            return new OleDbParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        /// <summary>
        /// Does nothing in this stub; the real Cancel tries to cancel a running command.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// Does nothing in this stub; the real Prepare creates a prepared version of the command on
        /// the data source.
        /// </summary>
        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            RequireConnection();
            // Every non-query on a sheet fails here, while Jet's Excel driver accepts INSERT and
            // UPDATE on a sheet and refuses only DELETE.
            if (_connection.IsExcel)
            {
                throw new OleDbException("Operation must use an updateable query.");
            }
            using (DbCommand command = CreateInnerCommand())
            {
                return Run(() => command.ExecuteNonQuery());
            }
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        public new OleDbDataReader ExecuteReader()
        {
            return (OleDbDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return (OleDbDataReader)ExecuteDbDataReader(behavior);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            RequireConnection();
            OleDbConnection closeWith = (behavior & CommandBehavior.CloseConnection) != 0 ? _connection : null;
            if (_connection.IsExcel)
            {
                Match match = SelectAllFrom.Match(_commandText);
                if (!match.Success)
                {
                    throw new OleDbException("The Excel source reads whole sheets only (SELECT * FROM [Sheet$]): " + _commandText);
                }
                string table = match.Groups["table"].Value.Replace("]]", "]");
                DataTable sheet = _connection.Workbook.GetTable(table);
                if (sheet == null)
                {
                    throw new OleDbException("The Microsoft Jet database engine could not find the object '" + table +
                        "'. Make sure the object exists and that you spell its name and the path name correctly.");
                }
                return new OleDbDataReader(new DataTableReader(sheet.Copy()), null, closeWith);
            }
            DbCommand command = CreateInnerCommand();
            DbDataReader reader = Run(() => command.ExecuteReader(behavior & ~CommandBehavior.CloseConnection));
            return new OleDbDataReader(reader, command, closeWith);
        }

        private void RequireConnection()
        {
            if (_connection == null)
            {
                // The message names ExecuteReader even when ExecuteNonQuery was called; the real
                // class names the method that was called.
                throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            }
            _connection.RequireOpen();
        }

        private DbCommand CreateInnerCommand()
        {
            DbCommand command = _connection.Inner.CreateCommand();
            command.CommandText = _connection.Inner is SqliteConnection ? Translate(_commandText) : _commandText;
            command.CommandTimeout = CommandTimeout;
            if (_transaction != null)
            {
                command.Transaction = _transaction.Inner;
            }
            foreach (OleDbParameter parameter in _parameters)
            {
                DbParameter innerParameter = command.CreateParameter();
                innerParameter.Value = BindValue(parameter);
                command.Parameters.Add(innerParameter);
            }
            return command;
        }

        /// <summary>
        /// Only the value reaches the inner parameter, converted for DateTime and Double and passed
        /// unchanged for other types; the real class also sends the parameter's type, size and
        /// direction.
        /// </summary>
        private static object BindValue(OleDbParameter parameter)
        {
            object value = parameter.Value;
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            switch (parameter.DbType)
            {
                case DbType.DateTime:
                    return Convert.ToDateTime(value);
                case DbType.Double:
                    return Convert.ToDouble(value);
                default:
                    return value;
            }
        }

        private static string Translate(string sql)
        {
            Match match = SelectInto.Match(sql);
            if (match.Success)
            {
                return "CREATE TABLE " + match.Groups["table"].Value + " AS SELECT " + match.Groups["columns"].Value +
                    " FROM " + match.Groups["rest"].Value;
            }
            match = SelectTop.Match(sql);
            if (match.Success)
            {
                return "SELECT " + match.Groups["rest"].Value + " LIMIT " + match.Groups["count"].Value;
            }
            return sql;
        }

        private static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (DbException e) when (!(e is OleDbException))
            {
                throw new OleDbException(e.Message, e);
            }
        }
    }
}
