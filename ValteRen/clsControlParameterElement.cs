/*
 * Pairs a Parameter name with a Value; Clone makes the separate copy that
 * AddControlParameterToMasterSequence stores, so later edits to the caller's object do not reach
 * the sequence.
 */
using System.Data.Common;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ValteRen
{
    [XmlRoot("Control Parameter")]
    public class clsControlParameterElement
    {
        public string Parameter;
        public string Value;

        public clsControlParameterElement Clone()
        {
            clsControlParameterElement newelement = new clsControlParameterElement();
            newelement.Parameter = this.Parameter;
            newelement.Value = this.Value;
            return newelement;
        }
    }
}
