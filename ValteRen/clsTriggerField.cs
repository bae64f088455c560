/*
 * Holds a named field's type label together with its current and previous values, kept as strings,
 * decimals and integers.
 */
namespace ValteRen
{
    public class clsTriggerField
    {
        public const string sFirstRecord = "";
        public string sName;
        public decimal nDPreviousValue;
        public decimal nDValue;
        public int nIPreviousValue;
        public int nIValue;
        public string sValue;
        public string sType;
        public string sPreviousValue = "";
    }
}
