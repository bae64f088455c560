using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("SpecificationSortField")]
    public class clsSpecificationSortField
    {

        public string Table;
        public string Enabled;
        public string Field;
        public string OutputField;
        public string AggregateFunction;

        [XmlArray("AggregateFields")]
        public clsSpecificationField[] AggregateField;

        /// <summary>
        /// Shallow copy of the scalar fields; the AggregateField array is copied but its elements
        /// are shared with the original.
        /// </summary>
        public clsSpecificationSortField Clone()
        {
            clsSpecificationSortField newSortField = new clsSpecificationSortField();

            newSortField.Table = Table;
            newSortField.Enabled = Enabled;
            newSortField.Field = Field;
            newSortField.OutputField = OutputField;
            newSortField.AggregateFunction = AggregateFunction;
            // Throws NullReferenceException when AggregateField is null, for example when the XML
            // has no AggregateFields element.
            newSortField.AggregateField = (clsSpecificationField[])AggregateField.Clone();
            return newSortField;
        }
    }
}
