/*
 * Wraps an array of queries so that XML serialization writes them inside a Queries element.
 */
namespace ValteRen
{
    [System.Xml.Serialization.XmlRoot("QueryList")]
    public class clsQueryList
    {
        [System.Xml.Serialization.XmlArray("Queries")]
        public clsQuery[] clsqueryQ;
    }
}
