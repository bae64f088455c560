using System.Collections;
using System.Collections.Generic;
namespace ValteRen
{
    /// <summary>
    /// A node in a tree of records matched by primary key values, carrying the target and original
    /// area, plant and unit ids.
    /// </summary>
    public class clsCascadeRecord
    {
        public Hashtable primarykeys = new Hashtable();
        
        public int target_area_id;
        public int target_plant_id;
        public int target_unit_id;

        /// <summary>
        /// The original ids default to -1 until a value is assigned.
        /// </summary>
        public int original_area_id = -1;
        public int original_plant_id = -1;
        public int original_unit_id = -1;

        public List<clsCascadeRecord> children;

        /// <summary>
        /// the field name to use to get the unit_num
        /// </summary>
        public string updateunit;
        /// <summary>
        /// the name of the area this record represents
        /// </summary>
        public string name;

        /// <summary>
        /// the table this record is supposed to come from
        /// </summary>
        public string table;

        /// <summary>
        /// the unit of the area as it is in the database.
        /// primarily used while still building the cascade record tree.
        /// </summary>
        public string unit_num;
        /// <summary>
        /// Returns the first record whose values for every listed key equal those of
        /// matchprimarykeys, comparing the sData strings exactly, so case and spacing must agree.
        /// Null or empty inputs, or no match, give null.
        /// </summary>
        public static clsCascadeRecord FindWithSamePrimaryKeysStringCompare(List<clsCascadeRecord> cascaderecords, clsCascadeRecord matchprimarykeys, List<string> primarykeys)
        {
            if (cascaderecords == null ||matchprimarykeys.primarykeys == null || matchprimarykeys.primarykeys.Count == 0 || primarykeys == null || primarykeys.Count == 0)
            {
                return null;
            }
            else
            {
                bool bMatches;
                foreach (clsCascadeRecord cr in cascaderecords)
                {

                    // Null records and records without keys are skipped rather than failing the
                    // whole search.
                    if (cr == null || cr.primarykeys == null)
                        continue;

                    bMatches = true;
 
                    foreach (string key in primarykeys)
                    {
                        // One blank key name aborts the search with null, even if an earlier
                        // record would have matched.
                        if (string.IsNullOrEmpty(key))
                        {
                            return null;
                        }

                        // Both tables must hold a clsField under every listed key; an absent key
                        // yields null here and the cast then fails on sData.
                        string myvalue = ((clsField)matchprimarykeys.primarykeys[key]).sData;
                        string searchvalue = ((clsField)cr.primarykeys[key]).sData;

                        if (myvalue != searchvalue)
                        {
                            bMatches = false;
                            break;
                        }
                    }
                    if (bMatches)
                        return cr;

                }
                return null;
            }
        }

    }
}
