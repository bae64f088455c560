using System;
using System.Data.Common;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Xml.Serialization;
using ADOX;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;

namespace ValteRen
{
    /// <summary>
    /// class used in JoinQueries hash object
    /// </summary>
    public class clsJoinQuery
    {
        /// <summary>
        /// Holds one entry of the JoinQueries hash: the database, the join SQL and the status.
        /// </summary>
        public String sDatabase;
        public String sSqlJoin;
        //performance December 8
        public String sStatus;

        public clsJoinQuery() { }

    }//end of clsJoinQuery

}
