using System.Windows.Forms;
using System.Xml.Serialization;
using BeaconQueryLib;
using BeaconLib;

namespace ValteRen
{
    /// <summary>
    /// Parameters serialize as a Parameters element wrapping each item.
    /// </summary>
    [XmlRoot("ScriptCommand")]
    public class clsScriptCommand
    {
        public string Command;
        [XmlArray("Parameters")]
        public clsScriptParameter[] Parameters;
    }
}
