/*
 * Gathers shared constants for auditing queries: Access column type names, lowercased .NET type
 * names, line-break characters, status labels for query runs, two schema numbers and connection
 * strings.
 */
namespace ValteRen
{
    public class clsAuditQueries
    {
        public const string sTypeAccessDate = "date";
        public const string sTypeAccessInteger = "integer";
        public const string sTypeAccessMemo = "memo";
        public const string sTypeAccessNumber = "double";
        public const string sTypeAccessString = "text";
        /// <summary>
        /// Several type constants share one value, so they cannot all be case labels in one switch
        /// statement.
        /// </summary>
        public const string sTypeBlob = "system.byte[]";
        public const string sTypeClob = "system.string";
        public const string sTypeDate = "system.datetime";
        public const string sTypeFloat = "system.decimal";
        public const string sTypeInt = "system.int32";
        public const string sTypeLong = "system.string";
        public const string sTypeLongRaw = "system.byte[]";
        public const string sTypeNumber = "system.decimal";
        public const string sTypeString = "system.string";

        public const string sCarriageReturn = "\r"; // this symbol is ^M
        public const string sLineFeed = "\n";

        public const string sQueryData = "Data being read";
        public const string sQueryError = "Error";
        public const string sQuerySuccess = "Ran";

        /// <summary>
        /// These are mutable statics, so a change made anywhere is seen by every user of the class.
        /// </summary>
        public static int nSchemaSize = 2;
        public static int nSchemaType = 5;

        /// <summary>
        /// Ends at Data Source=, so a database file path is appended to it.
        /// </summary>
        public static string sConnectionStringAccess = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=";
        public static string sConnectionString = "";
    }
}
