/*
 * Holds a region's Name with its Begin and End strings for XML serialization under a Region root;
 * Clone returns a new instance with all three copied.
 */
using System.Data.Common;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ValteRen
{
    [XmlRoot("Region")]
    public class clsRegionElement
    {
        public string Begin;
        public string End;
        public string Name;

        public clsRegionElement Clone()
        {
            clsRegionElement newelement = new clsRegionElement();
            newelement.Begin = this.Begin;
            newelement.End = this.End;
            newelement.Name = this.Name;
            return newelement;
        }
    }
}
