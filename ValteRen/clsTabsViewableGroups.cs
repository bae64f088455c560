/*
 * Pairs a TabName with a group string array; marked Obsolete, so uses draw warnings.
 */
using System;
using System.Data.Common;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ValteRen
{
    [Obsolete,XmlRoot("Tab")]
    public class clsTabsViewableGroups
    {
        public string TabName;
        public string[] group;
    }
}
