namespace ValteRen
{
    /// It is used to serialize and Deserialize xml objects to and from an xml file<br />
    /// ex. <code>
    /// <?DatabaseCompare testOrigin="RESULTS" checkType="connectionOnly"?>
    /// </code>
    [System.Xml.Serialization.XmlRoot("DatabaseCompare")]
    public class clsDatabaseCompareData
    {
        /// holds a list of sql for querying the destination database 
        [System.Xml.Serialization.XmlArray("DatabaseRowCountList")]
        public clsDatabaseRowCount[] DatabaseRowCountList;

        /// <summary>holds the connection information for the database to test against</summary>
        /// <value> It holds the database connection objects</value>
        public clsDatabaseConnectionInformation DatabaseConnectionInformation;
    }
}
