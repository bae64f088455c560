// Stand-in for System.Data.OracleClient.OracleException (Oracle's client is not on this machine):
// a MariaDB error given the ORA- number and text that Oracle gives for the same fault, since the
// project's code matches on them (e.g. "ORA-00904" for a column that does not exist).
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OracleClient
{
    [Serializable]
    public sealed class OracleException : DbException
    {
        private readonly int code;

        internal OracleException(int code, string message, Exception inner)
            : base(message, inner)
        {
            this.code = code;
            HResult = unchecked((int)0x80131938);
        }

        /// <summary>The Oracle error number (the nnnnn of ORA-nnnnn).</summary>
        public int Code { get { return code; } }

        internal static OracleException Make(int code, string text, Exception inner)
        {
            return new OracleException(code, "ORA-" + code.ToString("00000") + ": " + text + "\n", inner);
        }

        internal static OracleException From(MySqlException e)
        {
            int ora;
            string text;
            switch (e.Number)
            {
                case 1054: ora = 904; text = "invalid identifier"; break;
                case 1146: ora = 942; text = "table or view does not exist"; break;
                case 1062: ora = 1; text = "unique constraint violated"; break;
                case 1048: ora = 1400; text = "cannot insert NULL"; break;
                case 1364: ora = 1400; text = "cannot insert NULL"; break;
                case 1406: ora = 12899; text = "value too large for column"; break;
                case 1451: ora = 2292; text = "integrity constraint violated - child record found"; break;
                case 1452: ora = 2291; text = "integrity constraint violated - parent key not found"; break;
                case 1050: ora = 955; text = "name is already used by an existing object"; break;
                case 1060: ora = 1430; text = "column being added already exists in table"; break;
                case 1064: ora = 900; text = "invalid SQL statement"; break;
                case 1045: ora = 1017; text = "invalid username/password; logon denied"; break;
                case 1044: ora = 1017; text = "invalid username/password; logon denied"; break;
                case 1142: ora = 1031; text = "insufficient privileges"; break;
                case 1205: ora = 30006; text = "resource busy; acquire with WAIT timeout expired"; break;
                case 2002:
                case 2003:
                case 1042: ora = 12541; text = "TNS:no listener"; break;
                // A MariaDB error not listed above gets a made-up number, for example 1366 gives
                // ORA-20366 with the text "error", unlike Oracle's own number for that fault;
                // every message here also carries MariaDB's text in parentheses.
                default: ora = 20000 + (e.Number % 1000); text = "error"; break;
            }
            return Make(ora, text + " (" + e.Message + ")", e);
        }
    }
}
