/*
 * XML-mapped list whose ScriptCommands array element holds clsScriptCommand entries.
 */
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("ScriptCommandList")]
    public class clsScriptCommandList
    {
        [XmlArray("ScriptCommands")]
        public clsScriptCommand[] clsscriptcommandC;

    }
}
