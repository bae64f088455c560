/*
 * Holds three filter lists for names, manufacturers and models, plus two operator strings;
 * hasFilter reports whether any list has entries.
 */
using System.Xml.Serialization;
using System.Collections;

namespace ValteRen
{
    public class clsBeaconStockFilter
    {
        public ArrayList nameList = new ArrayList();
        public ArrayList manufacturerList = new ArrayList();
        public ArrayList modelList = new ArrayList();
        public string firstOperator = string.Empty;
        public string secondOperator = string.Empty;

        /// <summary>
        /// The operator strings are not checked, so operators set with all three lists empty still
        /// count as no filter.
        /// </summary>
        public bool hasFilter()
        {
            if( nameList.Count == 0 && manufacturerList.Count == 0 && modelList.Count == 0 )
            {
                return false;
            }
            return true;
        }
    }
}
