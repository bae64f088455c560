/*
 * Wraps one Field string serialized under a ReportField root; Clone returns a separate instance
 * carrying the same string.
 */
using System.Data.Common;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ValteRen
{
    [XmlRoot("ReportField")]
    public class clsReportField
    {
        public string Field;

        public clsReportField Clone()
        {
            clsReportField newelement = new clsReportField();
            newelement.Field = this.Field;
            return newelement;
        }
    }
}
