using System;

namespace ValteRen
{
    /// It is used to serialize and Deserialize xml objects to and from an xml file<br />
    /// ex. <code>
    /// <?FileRecord occurrence="1" field="NORMAL_PATH" table="EXHIBITS"?>
    /// </code>
    [System.Xml.Serialization.XmlRoot("FileRecord")]
    public class clsFileRecord
    {
        /// holds the occurrence of the record
        /// <br /><b>type: </b> Integer
        public string Occurrence;
        /// which table is being defined 
        /// <br /><b>type: </b> String
        public string Table;
        /// which field is being defined on the table
        /// <br /><b>type: </b> String
        public string Field;
        /// holds what the file path used to be
        /// <br /><b>type: </b> String
        public string OldFieldValue;
        /// holds what the file path has changed to
        /// <br /><b>type: </b> String
        public string NewFieldValue;
        /// holds whether the file exists, blank for not started, Y if exists, N if not
        /// <br /><b>type: </b> String
        public string Exists;
        /// holds the files size as it is
        /// <br /><b>type: </b> String
        public string FileSize;
        /// holds the files folder
        /// <br /><b>type: </b> String
        public string Folder;
        /// holds whether the folder exists, blank for not started, Y if exists, N if not
        /// <br /><b>type: </b> String
        public string FolderExists;
        /// holds the folder children size
        /// <br /><b>type: </b> String
        public string FolderSize;

        
    }
}
