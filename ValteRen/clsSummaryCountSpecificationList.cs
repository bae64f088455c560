/*
 * XML-mapped list whose SummaryCountSpecifications array element holds
 * clsSummaryCountSpecification entries.
 */
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("SummaryCountSpecificationList")]
    public class clsSummaryCountSpecificationList
    {
        [XmlArray("SummaryCountSpecifications")]
        public clsSummaryCountSpecification[] SummaryCountSpecification;

    }

}
