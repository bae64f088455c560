/*
 * XML-mapped ForEach element naming a database, table, field, specialization and nested master
 * sequence, plus run-time loop counters that XmlIgnore keeps out of the serialized form.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace ValteRen
{
    // XML serializable representation of a query ForEach element from a Master Sequence XML parameter file.
    [XmlRoot("ForEach")]
    public class clsForEach
    {
        public string Name;
        public string Database;
        public string Table;
        public string Field;
        public string Specialization;
        public clsMasterSequence MasterSequence;

        [XmlIgnore()]
        public Int32 foreachLoopCount = 1;
        [XmlIgnore()]
        public Int32 foreachLoopPasses = 1;        
        [XmlIgnore()]
        public Int32 foreachLoopElementCount = 0;
        [XmlIgnore()]
        public Int32 foreachLoopElementTotal = 1;
        [XmlIgnore()]
        public System.Collections.ArrayList multiRunValues = new System.Collections.ArrayList();
        
        /// <summary>
        /// The nested MasterSequence is copied through its own Clone() when present; the copy's
        /// loop counters and multiRunValues take their initial values (counts of 1, element count
        /// 0, an empty list) instead of this instance's.
        /// </summary>
        public clsForEach Clone()
        {
            clsForEach newForEach = new clsForEach();

            if (MasterSequence != null)
            {
                newForEach.MasterSequence = MasterSequence.Clone();
            }
            newForEach.Database = Database;
            newForEach.Field = Field;
            newForEach.Specialization = Specialization;
            newForEach.Table = Table;

            return newForEach;
        }

    }
}
