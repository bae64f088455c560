/*
 * Carries the settings for one database connection (host, port, SID, user name, password and
 * project prefix) plus public fields for the database make, an open DbConnection, session and
 * serial numbers and a connection string. DataSourceString builds an Oracle connect descriptor
 * from host, port and SID only, so callers pass the credentials separately. Clone copies every
 * member into a new instance.
 */
using System;
using System.Data.OracleClient;
using BeaconRCM;
using System.Data.Common;
using static BeaconRCM.DatabaseUtilityConstant;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace BeaconRCM
{
    public class DatabaseConnectionInformation
    {
        /// <summary>
        /// Port stays 0 and the string fields stay null until their setters run; each property
        /// reads and writes its field directly.
        /// </summary>
        String host;
        Int32 port;
        String username;
        String password;
        String sid;
        String projectPrefix;

        public String Host
        {
            set { host = value; }
            get { return host; }
        }

        public Int32 Port
        {
            set { port = value; }
            get { return port; }
        }

        public String Username
        {
            set { username = value; }
            get { return username; }
        }

        public String Password
        {
            set { password = value; }
            get { return password; }
        }

        public String SID
        {
            set { sid = value; }
            get { return sid; }
        }

        public String ProjectPrefix
        {
            set { projectPrefix = value; }
            get { return projectPrefix; }
        }

        public String DataSourceString
        {
            get
            {
                // Example: Host "dbhost", Port 1521 and SID "ORCL" give
                // (DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(Host=dbhost)(Port=1521)))(CONNECT_DATA=(SID=ORCL))).
                // Reading the property also overwrites connectionstring, so any value assigned to
                // that field directly is lost.
                connectionstring = "(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(Host=" + host + ")(Port=" + port + ")))(CONNECT_DATA=(SID=" + SID + ")))";
                return connectionstring;
            }
        }
        /// <returns>Returns a copy of this DatabaseConnectionInformation</returns>
        public DatabaseConnectionInformation Clone()
        {
            DatabaseConnectionInformation LocalCopy = new DatabaseConnectionInformation();
            LocalCopy.make = this.make;
            // The DbConnection reference is shared, not reopened, so the original and the copy use
            // one connection object.
            LocalCopy.connection = this.connection;
            LocalCopy.sessionid = this.sessionid;
            LocalCopy.serialnumber = this.serialnumber;
            LocalCopy.Host = Host;
            LocalCopy.Port = Port;
            LocalCopy.Username = Username;
            LocalCopy.Password = Password;
            LocalCopy.SID = SID;
            LocalCopy.ProjectPrefix = ProjectPrefix;
            LocalCopy.connectionstring = this.connectionstring;
            return LocalCopy;
        }

        public DatabaseUtilityConstant.DatabaseMake make = DatabaseUtilityConstant.DatabaseMake.unspecified;
        public DbConnection connection = null;
        /// <summary>
        /// sessionid and serialnumber start at -1, and make starts at unspecified, until a caller
        /// assigns them.
        /// </summary>
        public Int32 sessionid = -1;
        public Int32 serialnumber = -1;
        public String connectionstring = null;
    }
}
