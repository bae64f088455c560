using System;
using System.Collections;

namespace ValteRen
{
    /// <summary>
    /// Rules that add key values to a having-set so those values are excluded from orphan results.
    /// Each value is added both as an int and as a string, since keys may come back in either form.
    /// </summary>
    public class clsOrphanFinderMELRADEXRules
    {
        /// <summary>
        /// Both constants hold the same text, so rule 2 tests a single name.
        /// </summary>
        private const String ENGINEERING_REFERENCE_ID = "eng_proj_id";
        private const String ENGINEERING_PROJECT_ID = "eng_proj_id";

        private Hashtable ruleStatus = new Hashtable();
        private Hashtable rulesWithLongName = new Hashtable();

        public Hashtable RuleStatus
        {
            get { return ruleStatus; }
            set { ruleStatus = value; }
        }

        public Hashtable RulesWithLongName
        {
            get { return rulesWithLongName; }
            set { rulesWithLongName = value; }
        }

        /**
         * Constructor for the class that will initialize the rules in the program.  Each rule
         * has a status (true or false) which signifies if the rule should be executed.
         */
        public clsOrphanFinderMELRADEXRules()
        {
            // Statuses are keyed 0 to 4, and the rule methods index them 1 to 4. A missing key
            // would make the Boolean cast throw.
            InitializeRuleList();
            InitializeRuleStatus();
        }
    
        /**
         * If a new rule is added to the program, this method will need
         * to be updated to reflect the new amount of rules.
         */
        public void InitializeRuleStatus()
        {
            ruleStatus.Clear();
            ruleStatus.Add(0, false);
            ruleStatus.Add(1, true);
            ruleStatus.Add(2, true);
            ruleStatus.Add(3, true);
            ruleStatus.Add(4, true);
        }
    
        /**
         * If a rule changes it's name then it will require a change
         * in this method.
         * 
         * @return - The rule names by rule number
         */
        public Hashtable InitializeRuleList()
        {
            rulesWithLongName.Add(1, "Rule 1");
            rulesWithLongName.Add(2, "Rule 2");
            rulesWithLongName.Add(3, "Rule 3");
            rulesWithLongName.Add(4, "Rule 4");
            return rulesWithLongName;
        }

        /**
         * The method will add all the primary keys (subtract) with a value of 0 to the set that was provided.
         * 
         * @param havingColumnValues - Reference to the HashSet
         * @return - Nothing
         */
        
        public void rule1_AddExceptionColumnValues_ZeroValue(ref Hashtable havingColumnValues, Hashtable primaryKeysByTable, Hashtable tableByPrimaryKeysOverride, String primaryKeyName, ArrayList allEmptyTables)
        {
            if (!((Boolean)ruleStatus[1]))
            {
                return;
            }
            else
            {
                foreach (string tableName in allEmptyTables)
                {
                    if (primaryKeysByTable.ContainsKey(tableName))
                    {
                        ArrayList primaryKeys = (ArrayList)primaryKeysByTable[tableName];
                        foreach (String primaryKey in primaryKeys)
                        {
                            if (tableByPrimaryKeysOverride.ContainsKey(primaryKey))
                            {
                                ArrayList tables = (ArrayList)tableByPrimaryKeysOverride[primaryKey];
                                if (!tables.Contains(tableName))
                                {
                                    continue;
                                }
                            }
                            if (primaryKeyName.Equals(primaryKey))
                            {
                                if (!havingColumnValues.ContainsKey(0))
                                    havingColumnValues.Add(0, 1);
                                if (!havingColumnValues.ContainsKey("0"))
                                    havingColumnValues.Add("0", 1);
                            }
                        }
                    }
                }
            }
        }

        /**
         * The method will add all the primary keys (subtract) with the name of Engineering Project ID to the set that was provided.
         * 
         * @param havingColumnValues - Reference to the HashSet
         * @return - Nothing
         */
        
        public void rule2_AddExceptionColumnValues_ZeroValue(ref Hashtable havingColumnValues, String primaryKeyName)
        {
            if (!((Boolean)ruleStatus[2]))
                return;
            if (primaryKeyName.ToLower().Equals(ENGINEERING_PROJECT_ID) ||
                primaryKeyName.ToLower().Equals(ENGINEERING_REFERENCE_ID))
            {
                if (!havingColumnValues.ContainsKey(10))
                    havingColumnValues.Add(10, 1);
                if (!havingColumnValues.ContainsKey("10"))
                    havingColumnValues.Add("10", 1);
            }
        }

        /**
         * The method will add all the primary keys (subtract) with the name of Fieldbus Revision ID to the set that was provided.
         * 
         * @param havingColumnValues - Reference to the HashSet
         * @return - Nothing
         */
        
        public void rule3_AddExceptionColumnValues_ZeroValue(ref Hashtable havingColumnValues, String primaryKeyName)
        {
            if (!((Boolean)ruleStatus[3]))
                return;
            if (primaryKeyName.ToLower().Equals("fieldbus_device_rev"))
            {
                // The database may store the value as a string or as an integer,
                // so both representations are added.
                if(!havingColumnValues.ContainsKey(23))
                    havingColumnValues.Add(23, 1);
                if(!havingColumnValues.ContainsKey("23"))
                    havingColumnValues.Add("23", 1);
            }
        }
    
        /**
         * The method will add all the primary keys (subtract) with the name of Component Category to the set that was provided.
         * 
         * @param havingColumnValues - Reference to the HashSet
         * @return - Nothing
         */
        
        public void rule4_AddExceptionColumnValues_ZeroValue(ref Hashtable havingColumnValues, String primaryKeyName)
        {
            if (!((Boolean)ruleStatus[4]))
                return;
            if (primaryKeyName.ToLower().Equals("cmpnt_cat_id"))
            {
                // Look for 2, 3, and 9
                if(!havingColumnValues.ContainsKey(2))
                    havingColumnValues.Add(2, 1);
                if(!havingColumnValues.ContainsKey("2"))
                    havingColumnValues.Add("2", 1);
                if (!havingColumnValues.ContainsKey(3))
                    havingColumnValues.Add(3, 1);
                if (!havingColumnValues.ContainsKey("3"))
                    havingColumnValues.Add("3", 1);
                if (!havingColumnValues.ContainsKey(9))
                    havingColumnValues.Add(9, 1);
                if (!havingColumnValues.ContainsKey("9"))
                    havingColumnValues.Add("9", 1);
            }
        }
    }
}
