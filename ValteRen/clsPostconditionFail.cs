/*
 * Holds the statement list deserialized from a PostconditionFail XML element.
 */
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("PostconditionFail")]
    public class clsPostconditionFail
    {
        [XmlArray("StatementList")]
        public clsStatement[] Statement;


    }//end class

}
