/*
 * XML-mapped sort field naming a table, field, output field and aggregate function, with optional
 * aggregate fields and a method that copies it.
 */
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
        /// The strings are copied by reference, and the AggregateField array is a shallow
        /// Array.Clone, so both copies share the same clsSpecificationField objects.
        /// </summary>
        public clsSpecificationSortField Clone()
        {
            clsSpecificationSortField newSortField = new clsSpecificationSortField();

            newSortField.Table = Table;
            newSortField.Enabled = Enabled;
            newSortField.Field = Field;
            newSortField.OutputField = OutputField;
            newSortField.AggregateFunction = AggregateFunction;
            // A null AggregateField, for example when the XML has no AggregateFields element,
            // stays null in the copy.
            newSortField.AggregateField = AggregateField == null ? null : (clsSpecificationField[])AggregateField.Clone();
            return newSortField;
        }
    }
}
