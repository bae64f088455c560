// Stand-in for System.Data.OracleClient.OracleDataReader (Oracle's client is not on this machine).
// It holds the rows MariaDB returned, read in full when the command runs: Oracle lets a connection keep
// several readers open at once, and the project relies on that, where MariaDB allows one at a time.
// Numbers come back as decimal, as Oracle's NUMBER does.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleDataReader : DbDataReader
    {
        private readonly string[] names;
        private readonly Type[] types;
        private readonly DataTable schema;
        private readonly List<object[]> rows = new List<object[]>();
        private readonly int recordsAffected;
        private readonly OracleConnection closeConnection;
        private int position = -1;
        private bool closed;

        /// <param name="quotedNames">Names the SQL text wrote in double quotes; other names are upper case,
        /// as Oracle gives unquoted names.</param>
        internal OracleDataReader(MySqlDataReader reader, CommandBehavior behavior, OracleConnection connection, ICollection<string> quotedNames)
        {
            int count = reader.FieldCount;
            names = new string[count];
            types = new Type[count];
            DataTable source = count > 0 ? reader.GetSchemaTable() : null;
            for (int i = 0; i < count; i++)
            {
                names[i] = reader.GetName(i);
                // Oracle names the column of "seq.NEXTVAL" NEXTVAL; MariaDB gives the whole expression.
                int dot = names[i].LastIndexOf('.');
                string last = dot > 0 ? names[i].Substring(dot + 1).ToUpperInvariant() : null;
                if (last == "NEXTVAL" || last == "CURRVAL") names[i] = last;
                types[i] = Shape(reader.GetFieldType(i));
                string baseName = source != null && source.Columns.Contains("BaseColumnName") ? source.Rows[i]["BaseColumnName"] as string : null;
                // A table's column created under a quoted mixed-case name ("Comment") keeps it, as in Oracle.
                bool quoted = quotedNames != null && quotedNames.Contains(names[i])
                    || names[i] == baseName && names[i] != names[i].ToLowerInvariant() && names[i] != names[i].ToUpperInvariant();
                if (quotedNames != null && !quoted) names[i] = names[i].ToUpperInvariant();
            }
            if (source != null) schema = OracleSchema(source);
            if ((behavior & CommandBehavior.SchemaOnly) == 0)
            {
                while (reader.Read())
                {
                    var values = new object[count];
                    for (int i = 0; i < count; i++) values[i] = Shape(reader.GetValue(i));
                    rows.Add(values);
                    if ((behavior & CommandBehavior.SingleRow) != 0) break;
                }
            }
            reader.Close();
            recordsAffected = reader.RecordsAffected;
            if ((behavior & CommandBehavior.CloseConnection) != 0) closeConnection = connection;
        }

        /// <summary>The schema table in the form and column order Oracle's reader gives it.</summary>
        private DataTable OracleSchema(DataTable source)
        {
            var table = new DataTable("SchemaTable");
            table.Columns.Add("ColumnName", typeof(string));
            table.Columns.Add("ColumnOrdinal", typeof(int));
            table.Columns.Add("ColumnSize", typeof(int));
            table.Columns.Add("NumericPrecision", typeof(short));
            table.Columns.Add("NumericScale", typeof(short));
            table.Columns.Add("DataType", typeof(Type));
            table.Columns.Add("ProviderType", typeof(int));
            table.Columns.Add("IsLong", typeof(bool));
            table.Columns.Add("AllowDBNull", typeof(bool));
            table.Columns.Add("IsAliased", typeof(bool));
            table.Columns.Add("IsExpression", typeof(bool));
            table.Columns.Add("IsKey", typeof(bool));
            table.Columns.Add("IsUnique", typeof(bool));
            table.Columns.Add("BaseSchemaName", typeof(string));
            table.Columns.Add("BaseTableName", typeof(string));
            table.Columns.Add("BaseColumnName", typeof(string));
            for (int i = 0; i < names.Length; i++)
            {
                DataRow from = source.Rows[i];
                Func<string, object> get = c => source.Columns.Contains(c) ? from[c] : DBNull.Value;
                int size = get("ColumnSize") is int ? (int)get("ColumnSize") : 0;
                bool isLong = types[i] == typeof(byte[]) && size > 2000 || types[i] == typeof(string) && size > 4000;
                OracleType type = types[i] == typeof(decimal) ? OracleType.Number
                    : types[i] == typeof(DateTime) ? OracleType.DateTime
                    : types[i] == typeof(byte[]) ? (isLong ? OracleType.Blob : OracleType.Raw)
                    : isLong ? OracleType.Clob : OracleType.VarChar;
                string baseColumn = get("BaseColumnName") as string;
                table.Rows.Add(names[i], i, size,
                    get("NumericPrecision") is DBNull ? (object)DBNull.Value : Convert.ToInt16(get("NumericPrecision")),
                    get("NumericScale") is DBNull ? (object)DBNull.Value : Convert.ToInt16(get("NumericScale")),
                    types[i], (int)type, isLong, get("AllowDBNull") is bool ? get("AllowDBNull") : true,
                    !string.IsNullOrEmpty(baseColumn) && !string.Equals(baseColumn, names[i], StringComparison.OrdinalIgnoreCase),
                    string.IsNullOrEmpty(baseColumn), get("IsKey") is bool ? get("IsKey") : false, get("IsUnique") is bool ? get("IsUnique") : false,
                    ToUpper(get("BaseSchemaName")), ToUpper(get("BaseTableName")), string.IsNullOrEmpty(baseColumn) ? (object)DBNull.Value : baseColumn.ToUpperInvariant());
            }
            return table;
        }

        private static object ToUpper(object value)
        {
            return value is string && ((string)value).Length > 0 ? ((string)value).ToUpperInvariant() : (object)DBNull.Value;
        }

        private static bool Numeric(Type t)
        {
            return t == typeof(sbyte) || t == typeof(byte) || t == typeof(short) || t == typeof(ushort) || t == typeof(int)
                || t == typeof(uint) || t == typeof(long) || t == typeof(ulong) || t == typeof(float) || t == typeof(double);
        }

        private static Type Shape(Type t)
        {
            return Numeric(t) ? typeof(decimal) : t;
        }

        internal static object Shape(object value)
        {
            if (value == null) return DBNull.Value;
            if (!Numeric(value.GetType())) return value;
            try { return Convert.ToDecimal(value, CultureInfo.InvariantCulture); }
            catch (OverflowException) { return value; }
        }

        private object[] Row
        {
            get
            {
                if (position < 0 || position >= rows.Count) throw new InvalidOperationException("No data exists for the row/column.");
                return rows[position];
            }
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return names.Length; } }
        public override bool HasRows { get { return rows.Count > 0; } }
        public override bool IsClosed { get { return closed; } }
        public override int RecordsAffected { get { return recordsAffected; } }

        public override bool Read()
        {
            if (closed) throw new InvalidOperationException("Invalid attempt to read when the reader is closed.");
            if (position < rows.Count) position++;
            return position < rows.Count;
        }

        /// <summary>
        /// This stub holds one result set only, so NextResult always gives false and ends reading,
        /// unlike the real OracleDataReader, which moves on to the next result set when a command
        /// returns several, such as REF CURSOR outputs.
        /// </summary>
        public override bool NextResult()
        {
            position = rows.Count;
            return false;
        }

        public override void Close()
        {
            if (closed) return;
            closed = true;
            if (closeConnection != null) closeConnection.Close();
        }

        public override DataTable GetSchemaTable() { return schema; }
        public override string GetName(int ordinal) { return names[ordinal]; }
        public override Type GetFieldType(int ordinal) { return types[ordinal]; }
        /// <summary>
        /// Gives the .NET type's name, for example "Decimal", unlike the real OracleDataReader,
        /// which gives the Oracle type name such as NUMBER or VARCHAR2.
        /// </summary>
        public override string GetDataTypeName(int ordinal) { return types[ordinal].Name; }

        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < names.Length; i++)
                if (string.Equals(names[i], name, StringComparison.Ordinal)) return i;
            for (int i = 0; i < names.Length; i++)
                if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }

        public override object GetValue(int ordinal) { return Row[ordinal]; }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, names.Length);
            Array.Copy(Row, values, n);
            return n;
        }

        public override bool IsDBNull(int ordinal) { return Row[ordinal] is DBNull; }
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override Guid GetGuid(int ordinal) { return new Guid(GetString(ordinal)); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }

        public override string GetString(int ordinal)
        {
            object v = GetValue(ordinal);
            if (v is string) return (string)v;
            throw new InvalidCastException("Unable to cast column " + names[ordinal] + " to string.");
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            var data = (byte[])GetValue(ordinal);
            if (buffer == null) return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string data = Convert.ToString(GetValue(ordinal));
            if (buffer == null) return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this, false); }
    }
}
