/*
 * XML-mapped list whose AggregateFields array element holds clsTrigger entries.
 */
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("AggregateFieldList")]
    public class clsAggregateFieldList
    {
        [XmlArray("AggregateFields")]
        public clsTrigger[] Trigger;

    }
}
