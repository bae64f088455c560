namespace ValteRen
{
    [System.Xml.Serialization.XmlRoot("Import")]
    public class clsImport
    {
        public string Name;
        public string Description;

        public string Database; // the Access database file name where the table resides in the file folder specified in the beacon registry
        // an example: "Beacon.mdb"
        public string SourceDatabase; // the Access database file name where the source table resides in the file folder specified in the beacon registry
        // an example: "Beacon.mdb"
        public string DestinationDatabase; // the Access database file name where the destination table resides in the file folder specified in the beacon registry
        // an example: "Beacon.mdb"
        public string SourceTable; // the Access table name where the source data appear, an example: "user_table_1"
        public string DestinationTable; // the Access table name where the destination data appear, an example: "user_table_1"
        public string DestinationQuery; // the Access table's query, must be identical to the createuserdefinedtable code (and could become a query name)
        // however because createuserdefinedtable does not natively support the key attribute, this string list is used, an example:
        //CREATE TABLE [user_table_1] ([Column 0] COUNTER NOT NULL PRIMARY KEY, [eng_proj_id] INT, [eng_name_last] TEXT (255), [eng_name_first] TEXT (255), [eng_name_middle_initial] TEXT (3), [Manager] TEXT (255), [EmailAddress] TEXT (255), [Link] TEXT (255))
        [System.Xml.Serialization.XmlArray("UpdateMaps")]
        public clsUpdateMap[] UpdateMap; // describes where data should be karyotyped in the destination database
        [System.Xml.Serialization.XmlArray("FieldMaps")]
        public clsFieldMap[] FieldMap; // describes where data should be karyotyped in the destination database
        public string Status; // may be NotDefined, NotConnected, Connected, Complete, Aborted
        public string Error; // may contain explanation of aborted status
        public string StartTime; // self-explanatory
        public string EndTime; // ditto
        public string ElapsedTime; // self-explanatory
        public string Timeout;

        public string InsertedRows; //number of data rows inserted
        public string UpdatedRows; //number of data rows updated
        public string TotalRows; //total number of data rows inserted and updated; not the number of rows in the table
    }
}
