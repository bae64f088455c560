namespace ValteRen
{
    /// It is used to serialize and Deserialize xml objects to and from an xml file<br />
    /// ex. <code>
    /// <?SpecificationField table="DUI_APPIDENT" field="APPN_RID"?>
    /// </code>
    [System.Xml.Serialization.XmlRoot("SpecificationField")]
    public class clsSpecificationField
    {
        /// the table for the field to operate with
        public string Table;
        /// the field that is related to the table where the data will come from
        public string Field;
        /// output field name in the new query/table
        public string OutputField;
        /// function to run
        public clsAggregateFunction AggregateFunction;

        /// <summary>Create a new <see cref="clsSpecificationField">SpecificationField</see> object</summary>
        /// <returns>
        /// a new <see cref="clsSpecificationField">SpecificationField</see> object filled with the data from this object
        /// </returns>
        public clsSpecificationField Clone()
        {
            // A member-by-member copy. Only AggregateFunction is cloned deeply, and it must not be
            // null or the copy throws.
            clsSpecificationField Result = new clsSpecificationField();
            Result.Table = this.Table;
            Result.Field = this.Field;
            Result.OutputField = this.OutputField;
            Result.AggregateFunction = this.AggregateFunction.Clone();
            return Result;
        }
    }
}
