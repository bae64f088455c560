/*
 * XML-mapped postcondition pairing a success element with a fail element.
 */
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("Postcondition")]
    public class clsPostcondition
    {
        public clsPostconditionSuccess Success;
        public clsPostconditionFail Fail;
    }
}
