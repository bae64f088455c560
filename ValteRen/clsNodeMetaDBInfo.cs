/*
 * Holds a table name, its primary key column name, a type, a seq string and a copy status; the
 * constructors set the table and key column, and optionally seq.
 */
using System.Data.Common;
using System.Xml.Serialization;
using System.Windows.Forms;


namespace ValteRen
{
    public  class clsNodeMetaDBInfo
    {
        public string table;
        public string primaryKeyColumnName;
        public string type;
        /// <summary>
        /// Starts empty rather than null, so the two-argument constructor leaves it empty.
        /// </summary>
        public string seq=string.Empty;

        public enum CopyStatus{NotACopy, Copy,DuplicateCopy, Inserted,NotInserted,UnInserted};
        /// <summary>
        /// Every new instance starts as NotACopy, whichever constructor runs.
        /// </summary>
        public CopyStatus copyStatus= CopyStatus.NotACopy;     
    
        public clsNodeMetaDBInfo()
        {
        }

        public clsNodeMetaDBInfo(string table, string primaryKeyColumnName)
        {
            this.table = table;
            this.primaryKeyColumnName = primaryKeyColumnName;
        }

        public clsNodeMetaDBInfo(string table, string primaryKeyColumnName, string seq)
        {
            this.table = table;
            this.primaryKeyColumnName = primaryKeyColumnName;
            this.seq = seq;
        }

    }
}
