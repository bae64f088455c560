/*
 * A plain data holder with no behaviour: a list of aggregate fields, current and previous trigger
 * values in decimal, int and string forms, and field name, status, function and type strings.
 */
using System.Collections;

namespace ValteRen
{
    public class clsTriggeredAggregate
    {
        public ArrayList arraylistAggregateFields;
        public decimal nDTrigger;
        public decimal nDPreviousTrigger;
        public int nITrigger;
        public int nIPreviousTrigger;
        public string sTrigger;
        public string sPreviousTrigger;
        public string sFieldName;
        public string sStatus;
        public string sFunction;
        public string sType;
    }
}
