namespace ValteRen
{
    /// It is used to serialize and Deserialize xml objects to and from an xml file<br />
    /// ex. <code>
    /// <?Report name="Empty" database="RESULTS" Filter="1=1"?>
    /// <SortFields />
    /// </code>
    [System.Xml.Serialization.XmlRoot("Report")]
    public class clsReport
    {
        /// name of the result set
        public string Name;
        /// database to search on to get the source table
        public string Database;
        /// table to be searched when creating the report
        public string SourceTable;
        /// where to put the data
        public string ReportTable;
        /// specify what to search the source table for
        public string Filter;
        /// specify if this is for an aggregation table
        public string AggregationTable;
        /// line number of aggregation table that has the grand total information
        public string GrandTotalLineNumber;
        /// determine if this is a detailed report
        public string DetailedReport;
        /// sort fields that the data will be sorted by
        [System.Xml.Serialization.XmlArray("SortFields")]
        public clsSpecificationSortField[] SortField;
        /// triggers to run after the report is created
        [System.Xml.Serialization.XmlArray("Triggers")]
        public clsTrigger[] Trigger;

        /// <summary>Create a new <see cref="clsReport">clsReport</see> object</summary>
        /// <returns>
        /// a new <see cref="clsReport">clsReport</see> object filled with the data from this object
        /// </returns>
        public clsReport Clone()
        {
            // Copies every field into a fresh object; string fields share references, which is
            // harmless because strings are immutable.
            clsReport Result = new clsReport();
            Result.AggregationTable = AggregationTable;
            Result.Database = Database;
            Result.DetailedReport = DetailedReport;
            Result.Filter = Filter;
            Result.GrandTotalLineNumber = GrandTotalLineNumber;
            Result.Name = Name;
            Result.ReportTable = ReportTable;
            // Array Clone is shallow: the new array holds the same sort field objects, so editing
            // one through the copy also changes the original. A null SortField stays null.
            Result.SortField = this.SortField == null ? null : (clsSpecificationSortField[])this.SortField.Clone();
            Result.SourceTable = SourceTable;
            // Same shallow copy as the sort fields; a null Trigger, as from a report read
            // from XML without a Triggers element, stays null.
            Result.Trigger = this.Trigger == null ? null : (clsTrigger[])this.Trigger.Clone();
            return Result;
        }
    }
}
