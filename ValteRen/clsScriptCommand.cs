/*
 * Serializes as a ScriptCommand XML element holding a command name and its Parameters array.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("ScriptCommand")]
    public class clsScriptCommand
    {
        public string Command;
        [XmlArray("Parameters")]
        public clsScriptParameter[] Parameters;
    }
}
