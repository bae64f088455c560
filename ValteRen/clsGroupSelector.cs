/*
 * Stores the set of selected group names as one string of joined markers, each "<selected report "
 * + name + ">", and tests membership by substring search. SelectAllGroups builds such a string
 * from a master sequence, and GroupIsSelected looks a group up in it.
 */
using System;

namespace ValteRen
{
    public class clsGroupSelector
    {
        public const string selectionmarker1 = "<selected report ";
        public const string selectionmarker2 = ">";

        public static bool GroupIsSelected(string group, string selectedgroups)
        {
            if (String.IsNullOrEmpty(group) || String.IsNullOrEmpty(selectedgroups))
            {
                return false;
            }

            // The closing ">" is part of the search text, so a group named "A" is not found inside
            // "<selected report AB>". The match is case-sensitive.
            return selectedgroups.Contains(selectionmarker1 + group + selectionmarker2);
        }

        public static bool GroupIsSelected(clsGrouping group, string selectedgroups)
        {
            if (group == null)
            {
                return false;
            }

            return GroupIsSelected(group.Name, selectedgroups);
        }

        public static string SelectAllGroups(clsMasterSequence mastersequence)
        {
            if (mastersequence == null || mastersequence.GroupingElement == null)
            {
                return "";
            }

            string groups = "";
            foreach (clsGrouping group in mastersequence.GroupingElement)
            {
                if (String.IsNullOrEmpty(group.Name))
                {
                    continue;
                }

                // Groups with a null or empty name are skipped, so they can never test as
                // selected. Two groups with the same name give a repeated marker, which leaves the
                // substring test unchanged.
                groups = groups + selectionmarker1 + group.Name + selectionmarker2;
            }
            return groups;
        }


        
    }
}
