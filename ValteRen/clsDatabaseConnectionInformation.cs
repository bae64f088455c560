using System;
using System.Xml.Serialization;

namespace ValteRen
{
    /// <summary>
    /// This class is meant to wrap various methods of getting conneciton string information
    /// to a database. The goal is to provide consistency between the code and not
    /// refactor a lot of code at one time.
    /// </summary>
    [XmlRootAttribute("DatabaseConnectionInformation")]
    public class clsDatabaseConnectionInformation
    {
        /// <summary>
        /// Information on what database this data came from.
        /// </summary>
        public bool isLastLoadedDB;
        /// <summary>
        /// Connection information on how to connect to the database.
        /// </summary>
        public string CredentialSource;
        /// <summary>
        /// Connection information on how to connect to the database.
        /// </summary>
        public string DataSource;
        /// <summary>
        /// Connection information on how to connect to the database.
        /// </summary>
        public string Db_Name;
        /// <summary>
        /// Information on what database this data came from.
        /// </summary>
        public string MasterSequenceFile;
        /// <summary>
        /// Connection information on how to connect to the database.
        /// </summary>
        public string Name;
        /// <summary>
        /// Information on what database this data came from.
        /// </summary>
        public string OutputDirectory;
        /// <summary>
        /// Connection information on how to connect to the database.
        /// </summary>
        public string Provider;
        /// <summary>
        /// Information on what database this data came from.
        /// </summary>
        public string TemplateDirectory;
        /// <summary>
        /// Connection information on how to connect to the database.
        /// </summary>
        public string Type;
        /// <summary>
        /// Contains username and passwords for the different services
        /// </summary>
        [XmlArray("DataBaseProviderInformationList")]
        public clsDataBaseProviderInformation[] DataBaseProviderInformationList;

        /// <summary>
        /// Returns a clone of the DatabaseInformation class.
        /// </summary>
        /// <returns>A copy of this connection information.</returns>
        public clsDatabaseConnectionInformation Clone()
        {
            // The scalar fields are copied directly, and the credential list is built through
            // CloneList, so edits to the clone's list array do not reach this instance.
            clsDatabaseConnectionInformation result = new clsDatabaseConnectionInformation();
            result.isLastLoadedDB = this.isLastLoadedDB;
            result.CredentialSource = this.CredentialSource;
            result.DataSource = this.DataSource;
            result.Db_Name = this.Db_Name;
            result.MasterSequenceFile = this.MasterSequenceFile;
            result.Name = this.Name;
            result.OutputDirectory = this.OutputDirectory;
            result.Provider = this.Provider;
            result.TemplateDirectory = this.TemplateDirectory;
            result.Type = this.Type;
            result.DataBaseProviderInformationList = clsDataBaseProviderInformation.CloneList(this.DataBaseProviderInformationList);
            return result;
        }

        /// <summary>
        /// pulls back the user type from the dataBaseProviderInformationList
        /// </summary>
        public clsDataBaseProviderInformation GetCredentials(string usertype) {
            if (DataBaseProviderInformationList == null) { return null; }
            foreach (clsDataBaseProviderInformation di in DataBaseProviderInformationList)
            {
                // Null entries that may come from XML deserialization are skipped rather than
                // throwing.
                if(di==null){continue;}
                // The match is an exact, case-sensitive string comparison, and the first matching
                // entry wins when there are duplicates.
                if (di.CredentialSource == usertype)
                {
                    return di;
                }
            }
            return null;
        }

        /// <summary>
        /// A wrapper to obtain a connection string to an Oracle database
        /// </summary>
        /// <returns>An oracle connection string</returns>
        public string OracleConnectionString(string usertype)
        {
            // A type other than Oracle returns an empty string, while missing credentials return
            // null. Callers that use IsNullOrEmpty treat both as failure.
            if (Type != DatabaseConstructor.DatabaseType.Oracle.ToString())
            {
                return "";
            }
            clsDataBaseProviderInformation credentials = GetCredentials(usertype);
            if (credentials == null) { return null; }
            // Null parts become empty strings through EmptyNull. Values are not escaped, so a
            // password containing ';' would split the connection string.
            string connection = "User ID=" + clsGlobal.EmptyNull(credentials.Username) + ";Password=" + clsGlobal.EmptyNull(credentials.Password) + ";Data Source=" + clsGlobal.EmptyNull(this.DataSource);
            return connection;
        }

        /// <summary>
        /// Provides wrapper code for obtaining the database username for the passed in user type
        /// </summary>
        public string GetUsername(string usertype)
        {
            clsDataBaseProviderInformation credentials = GetCredentials(usertype);
            // Null means no credential entry matched. An entry with no username also returns null.
            if (credentials == null) { return null; }
            return credentials.Username;
        }
    }
}
