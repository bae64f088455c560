// Stand-in for System.Data.OracleClient.OracleParameter (Oracle's client is not on this machine):
// a bind variable (":NAME" in the SQL text); the command hands its value on to MariaDB.
using System.Data.Common;

namespace System.Data.OracleClient
{
    public sealed class OracleParameter : DbParameter
    {
        private string name = string.Empty;
        private OracleType oracleType = OracleType.VarChar;
        private bool typeSet;

        public OracleParameter() { }

        /// <summary>
        /// Value is kept as given, while OracleType stays VarChar and TypeSet stays false; the
        /// public class infers OracleType from the value's .NET type.
        /// </summary>
        public OracleParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public OracleParameter(string name, OracleType oracleType)
        {
            ParameterName = name;
            OracleType = oracleType;
        }

        public OracleParameter(string name, OracleType oracleType, int size)
            : this(name, oracleType)
        {
            Size = size;
        }

        /// <summary>The name without the leading ':' (Oracle accepts both forms).</summary>
        internal string BindName { get { return name.TrimStart(':').ToUpperInvariant(); } }

        internal bool TypeSet { get { return typeSet; } }

        public OracleType OracleType
        {
            get { return oracleType; }
            set { oracleType = value; typeSet = true; }
        }

        public override DbType DbType
        {
            get
            {
                switch (oracleType)
                {
                    case OracleType.Int32: return DbType.Int32;
                    case OracleType.Number: return DbType.VarNumeric;
                    case OracleType.DateTime: return DbType.DateTime;
                    case OracleType.Raw: case OracleType.Blob: return DbType.Binary;
                    default: return DbType.AnsiString;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Int32: OracleType = OracleType.Int32; break;
                    case DbType.Decimal: case DbType.VarNumeric: case DbType.Int64: OracleType = OracleType.Number; break;
                    case DbType.Date: case DbType.DateTime: OracleType = OracleType.DateTime; break;
                    case DbType.Binary: OracleType = OracleType.Raw; break;
                    default: OracleType = OracleType.VarChar; break;
                }
            }
        }

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get { return name; } set { name = value ?? string.Empty; } }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = string.Empty;
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }

        /// <summary>
        /// Goes back to VarChar and clears TypeSet, whatever Value holds; the public class infers
        /// the type from Value again.
        /// </summary>
        public override void ResetDbType()
        {
            oracleType = OracleType.VarChar;
            typeSet = false;
        }

        /// <summary>Shapes a value read back from MariaDB to the parameter's Oracle type.</summary>
        internal object Shape(object value)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            switch (oracleType)
            {
                case OracleType.Int32: return Convert.ToInt32(value);
                case OracleType.Number: return Convert.ToDecimal(value);
                case OracleType.DateTime: return Convert.ToDateTime(value);
                case OracleType.Raw: case OracleType.Blob: return value;
                default: return value is byte[] ? value : Convert.ToString(value);
            }
        }
    }
}
