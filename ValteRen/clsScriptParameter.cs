using System.Xml.Serialization;

namespace ValteRen
{
    /* -------------------------------------------------------------
    * Script Parameter
    * ------------------------------------------------------------- 
    * Class to hold Name/Value pairs to send to script engine
    * when running a channel	
    */

    [XmlRoot("Parameter")]
    public class clsScriptParameter
    {
        public string Name;
        public string Value;

        #region Constructors
        public clsScriptParameter()
        { }

        #endregion
    }
}
