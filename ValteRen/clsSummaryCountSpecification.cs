using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Data.OleDb;

namespace ValteRen
{
    /// It is used to serialize and Deserialize xml objects to and from an xml file<br />
    /// ex. <code>
    /// <?SummaryCountSpecification database="RESULTS" sourceTable="OutTable" realTable="SummaryOut2"?>
    /// </code>
    [System.Xml.Serialization.XmlRoot("SummaryCountSpecification")]
    public class clsSummaryCountSpecification
    {
        /// database name
        public string Database;
        /// source table name
        public string SourceTable;
        /// table name to put the results in
        public string ReportTable;
        /// fields to group by
        [System.Xml.Serialization.XmlArray("Filters")]
        public clsSpecificationField[] Filter;
        /// specify if this is for an aggregation table
        public string AggregationTable;
        /// determine if this is a detailed report
        public string DetailedReport;
        /// sort fields that the data will be sorted by
        [System.Xml.Serialization.XmlArray("SortFields")]
        public clsSpecificationSortField[] SortField;
        /// triggers to run after the report is created
        [System.Xml.Serialization.XmlArray("Triggers")]
        public clsTrigger[] Trigger;
    }
}
