/*
 * Checks a loaded sequence for structural errors and reports the first one found as a message.
 * verifyMasterSequencer calls verifyMasterSequence, which runs the grouping, master element,
 * configuration, multi-run and parameter checks in that order and stops at the first non-empty
 * message. An empty string means every check passed.
 */
using System;
using System.Collections;

namespace ValteRen
{
    public static class clsMasterSequencerValidator
    {
        /// <summary>
        /// Returns true only when the message comes back empty; errorMessage is always overwritten
        /// with that message, and masterSequencer.clsmastersequence must be non-null.
        /// </summary>
        public static bool verifyMasterSequencer(clsMasterSequencer masterSequencer, ref string errorMessage)
        {
            errorMessage = string.Empty;
            errorMessage = verifyMasterSequence(masterSequencer.clsmastersequence);
            if (errorMessage.Length == 0)
            {
                return true;
            }
            else
                return false;
        }

        private static string verifyMasterSequence(clsMasterSequence masterSequence) 
        {
            string errors = string.Empty;

            // errors starts empty, so the grouping check always runs; each later check runs only
            // while errors is still empty, so one call reports at most one problem.
            if (errors.Length == 0) // if none of the above have faild
            {
                errors = verifyGroupingElements(masterSequence.GroupingElement);
            }

            if (errors.Length == 0) // if none of the above have faild
            {
                errors = verifyMasterElements(masterSequence.MasterElement);
            }
       
            if (errors.Length == 0) // if none of the above have faild
            {
                errors = verifyConfigurationElements(masterSequence.ConfigurationElement);
            }

            if (errors.Length == 0) // if none of the above have faild
            {
                errors = verifyMultiRunElements(masterSequence.MultiRunElements);
            }

            if (errors.Length == 0) // if none of the above have faild
            {
                errors = verifyParameters(masterSequence.arrayParameter);
            }
            return errors;

        }

        /// <summary>
        /// A null collection fails. Names are then checked for duplicates with ArrayList.Contains,
        /// which compares by Equals and so is case-sensitive, and a second pass requires each group
        /// to have an access control tag. Because the passes are separate, a duplicate name is
        /// reported before a missing tag even when the tag problem comes earlier in the array.
        /// </summary>
        private static string verifyGroupingElements(clsGrouping[] groupCollection)
        {
            if(groupCollection==null)
                return "Group collection is null";
            ArrayList namesList = new ArrayList(); //go checking a duplicate name
            foreach (clsGrouping group in groupCollection)
            {
                if (!namesList.Contains(group.Name))
                    namesList.Add(group.Name);
                else
                    return "Group collection has a duplicate group called " + group.Name;
            }
            foreach (clsGrouping group in groupCollection)
            {
                if (group.AccessControlTag == null)
                    return "Group " + group.Name + " has no access control tag, so it is unknown which tabs it belongs to.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Fails on a null collection or when no element has Type "join condition list"; the first
        /// scan stops at the first such element.
        /// </summary>
        private static string verifyMasterElements(clsMasterElement[] masterElementCollection)
        {
            if(masterElementCollection==null)
                return "Master element collection is null";

            bool joinConditionListFound=false;
            int count = 0;

            foreach (clsMasterElement meElem in masterElementCollection)
            {
                count++;
                if (meElem.Type != null && meElem.Type.Equals("join condition list"))
                {
                    joinConditionListFound = true;
                    break;
                }
            }

            if(!joinConditionListFound)
                return "Key cascade elements are missing.(join condition list)";
            
            // Only elements of Type "query" are checked for a unique Query.Name. "disabled query"
            // and every other type pass, so a disabled query may share a name with an active one.
            // Null entries are passed over in this loop, and two queries both named A give
            // "Duplicate master element query detected::A".
            ArrayList nameList = new ArrayList();
            foreach (clsMasterElement meElem in masterElementCollection)
            {
                //catch for malformed queries
                if (meElem != null)
                {
                    switch (meElem.Type)
                    {
                        case "disabled query":
                            break;
                        case "query":
                            if (!nameList.Contains(meElem.Query.Name))
                            {
                                nameList.Add(meElem.Query.Name);
                                break;
                            }
                            else
                            {
                                return "Duplicate master element query detected::" +
                                    meElem.Query.Name;
                            }
                        case "report":
                            break;
                        case "import":
                            break;
                        case "output":
                            break;
                        case "datatransfer":
                            break;
                        case "unit blend":
                            break;
                        default:
                            break;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Only a null array fails; an empty one passes.
        /// </summary>
        private static string verifyConfigurationElements(clsConfigurationElement[] configurationCollection)
        {
            if (configurationCollection == null)
                return "Configuration element collection is null";

            return string.Empty;    
        }

        /// <summary>
        /// Same rule as the configuration check: null fails, empty passes.
        /// </summary>
        private static string verifyMultiRunElements(clsMultiRunCollection[] multiRunCollection)
        {
            if (multiRunCollection == null)
                return "Multi run collection is null";
            return string.Empty;    
        }

        /// <summary>
        /// Always passes, so a null parameter array is accepted.
        /// </summary>
        private static string verifyParameters(clsParameter[] parameterCollection)
        {
            return string.Empty;    
        }

    }

}
