/*
 * Holds the settings root that XmlSerializer reads and writes as a DatabaseCollection element: an
 * array of connection entries under DatabaseConnectionInformationList plus plain string settings
 * such as the default directories and the last seed database loaded.
 */
using System;
using System.Data.Common;
using System.Xml.Xsl;
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("DatabaseCollection")]
    public class clsDatabaseCollection
    {

        [XmlArray("DatabaseConnectionInformationList")]
        public clsDatabaseConnectionInformation[] DatabaseConnectionInformationList;

        //add June 24 2011
        public String CallHomeValue;
        public String CallHomeType;
        public String DefaultOutputDirectory;
        public String DefaultTemplateDirectory;
        public String LastSeedDatabaseLoaded;

        //constructor
        public clsDatabaseCollection() { }

    }//end of clsDatabaseCollection
}
