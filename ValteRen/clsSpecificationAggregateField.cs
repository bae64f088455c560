/*
 * Serializes as SpecificationAggregateFields, listing clsTrigger items inside an AggregateFields
 * array element.
 */
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("SpecificationAggregateFields")]
    public class clsSpecificationAggregateField
    {
        [XmlArray("AggregateFields")]
        public clsTrigger[] Trigger;
    }
}
