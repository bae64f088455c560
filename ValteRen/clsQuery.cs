/*
 * Holds one query definition as public string fields that XmlSerializer maps under a Query root,
 * plus helpers to copy it, test its System flag and store an MD5 digest of its SQL text. The copy
 * constructor and Clone each copy all 28 fields one by one, including RunSqlBuffer, which is left
 * out of XML. MD5_Sql reads Sql and writes SqlMD5, so it has to run again after Sql changes for
 * the two to agree.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("Query")]
    public class clsQuery
    {
        /// <summary>
        /// A const is static, so XmlSerializer never writes it and it is not part of a serialized
        /// query.
        /// </summary>
        public const string MASTER_ELEMENT_QUERY_COMPACT = "compact";
        public string Name;
        public string Title;
        public string Description;
        public string Changed;
        /// <summary>
        /// XmlIgnore keeps this out of the XML, so it is lost on a save and load round trip,
        /// although both copying paths carry it.
        /// </summary>
        [XmlIgnore]
        public string RunSqlBuffer;
        public string Sql;
        public string SqlMD5;
        public string Category;
        public string Type;
        public string Append;
        public string Modify;
        public string Database;
        public string Table;
        public string SourceDatabase;
        public string DestinationDatabase;
        public string Error;
        public string ReducedFetch;
        public string Result;
        public string Timeout;
        public string SelectInto;
        public string System;
        public string Callback;
        public string Transaction;
        public string CountField;
        public string CountKey;
        public string CountsTable;
        public string CountTable;
        public string ReadCount;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor because another constructor is
        /// declared.
        /// </summary>
        public clsQuery() { }

        /*
         * copy constructor
         */
        public clsQuery(clsQuery other)
        {
            // Every field is a string, and strings are immutable, so this field-by-field copy is
            // independent of other; a field added to the class has to be added here and in Clone.
            this.Name = other.Name;
            this.Title = other.Title;
            this.Description = other.Description;
            this.Changed = other.Changed;
            this.RunSqlBuffer = other.RunSqlBuffer;
            this.Sql = other.Sql;
            this.SqlMD5 = other.SqlMD5;
            this.Category = other.Category;
            this.Type = other.Type;
            this.Append = other.Append;
            this.Modify = other.Modify;
            this.Database = other.Database;
            this.Table = other.Table;
            this.SourceDatabase = other.SourceDatabase;
            this.DestinationDatabase = other.DestinationDatabase;
            this.Error = other.Error;
            this.ReducedFetch = other.ReducedFetch;
            this.Result = other.Result;
            this.Timeout = other.Timeout;
            this.SelectInto = other.SelectInto;
            this.System = other.System;
            this.Callback = other.Callback;
            this.Transaction = other.Transaction;
            this.CountField = other.CountField;
            this.CountKey = other.CountKey;
            this.CountsTable = other.CountsTable;
            this.CountTable = other.CountTable;
            this.ReadCount = other.ReadCount;
        }

        public clsQuery Clone()
        {
            // Copies the same field set as the copy constructor, so the two must be kept in step.
            return new clsQuery()
            {
                Name = this.Name,
                Title = this.Title,
                Description = this.Description,
                Changed = this.Changed,
                RunSqlBuffer = this.RunSqlBuffer,
                Sql = this.Sql,
                SqlMD5 = this.SqlMD5,
                Category = this.Category,
                Type = this.Type,
                Append = this.Append,
                Modify = this.Modify,
                Database = this.Database,
                Table = this.Table,
                SourceDatabase = this.SourceDatabase,
                DestinationDatabase = this.DestinationDatabase,
                Error = this.Error,
                ReducedFetch = this.ReducedFetch,
                Result = this.Result,
                Timeout = this.Timeout,
                SelectInto = this.SelectInto,
                System = this.System,
                Callback = this.Callback,
                Transaction = this.Transaction,
                CountField = this.CountField,
                CountKey = this.CountKey,
                CountsTable = this.CountsTable,
                CountTable = this.CountTable,
                ReadCount = this.ReadCount
            };
        }

        public bool IsSystem()
        {
            // True only when System is exactly "1"; string.Compare ranks null below any string, so
            // an unset flag gives false.
            return (string.Compare(this.System, "1") == 0) ? true : false;
        }

        public void MD5_Sql()
        {
            string input = this.Sql;

            if (string.IsNullOrEmpty(input))
            {
                // A null Sql is hashed as the empty string, so null and empty give the same
                // digest.
                input = "";
            }

            // The global:: prefix is required because the field named System hides the System
            // namespace inside this class.
            global::System.Security.Cryptography.MD5 md5Hash = global::System.Security.Cryptography.MD5.Create();

            // The bytes come from Encoding.Default, so the digest matches one computed elsewhere
            // only when that side encodes the text the same way.
            byte[] data = md5Hash.ComputeHash(global::System.Text.Encoding.Default.GetBytes(input));
            global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                // Each of the 16 hash bytes becomes two uppercase hex digits, giving a
                // 32-character string.
                sb.Append(data[i].ToString("X2"));
            }
            this.SqlMD5 = sb.ToString();
        }
    } // eof class clsQuery

}
