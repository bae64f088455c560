using System.Xml.Serialization;

namespace ValteRen
{
    /// <summary>
    /// To copy table from Oracle database to a ms access file. 
    /// </summary>
    [XmlRoot( "TableMapping" )]
    public class TableMapping
    {
        public string SourceName;

        public string DestinationName;

        /// <summary>
        /// Serialized as a TableColumns element wrapping one entry per column pairing of source and
        /// destination.
        /// </summary>
        [XmlArray( "TableColumns" )]
        public ColumnMapping[] ColumnNameTranslations;
    }
}
