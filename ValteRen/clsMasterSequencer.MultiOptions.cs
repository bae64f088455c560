/*
 * Decides whether a master element belongs to a grouping selected in a multi-run's "Selected
 * Reports" value, and adds a two-argument form of MasterSequencer. For each selected group it
 * compares one name from the element, chosen by the element's kind, against the group's members
 * and returns true on the first hit. For "query status" elements a match also trims the element's
 * query status lists in place to the matching entries, so a true result leaves the caller's
 * element changed.
 */
using System;
using System.Collections;

namespace ValteRen
{
    public partial class clsMasterSequencer
    {
        #region "MultiOptions"

        /// <summary>
        /// Returns false when any argument, the sequence or its groupings is null, or when no
        /// reports are selected.
        /// </summary>
        private bool InGroupFilter(clsMasterElement element, ValteRen.clsMultiRun multirun)
        {
            if (element == null || multirun == null || clsmastersequence == null || clsmastersequence.GroupingElement == null)
                return false;

            var reportsSelected = multirun.getLexicalValue("Selected Reports");
            if (string.IsNullOrEmpty(reportsSelected))
                return false;

            foreach (var grp in clsmastersequence.GroupingElement)
            {
                if (!clsGroupSelector.GroupIsSelected(grp, reportsSelected)) continue;

                if (grp.MasterElements == null) continue;
                // Copies the group's members into an ArrayList so Contains can test membership by
                // equality.
                var groupSelect = new System.Collections.ArrayList((ICollection)grp.MasterElements);

                // A query named "compact" is matched by its title, not its name; every other
                // element falls through to the Type checks.
                if (element.Query != null && !string.IsNullOrEmpty(element.Query.Name) &&
                    element.Query.Name == "compact")
                {
                    if (groupSelect.Contains(element.Query.Title))
                        return true;
                }
                else if (element.Type.Equals("query status"))
                {
                    if (element.QueryStatus != null && element.QueryStatus.arrayofQueryStatusList != null)
                    {
                        // m refers to element itself, so the assignment below rewrites the
                        // caller's own QueryStatus arrays.
                        var m = element;
                        var ix = 0;
                        foreach (var querystatuslist in element.QueryStatus.arrayofQueryStatusList)
                        {
                            var newlist = new System.Collections.ArrayList();
                            foreach (var querystatus in querystatuslist.QueryStatus)
                            {
                                if (groupSelect.Contains(querystatus.Name))
                                {
                                    newlist.Add(querystatus);
                                }
                            }
                            // A list whose only match is "compact" is skipped and the next list is
                            // tried; for example, matches {compact} are skipped, while {compact,
                            // A} replace that list with both entries and return true.
                            if (newlist.Count == 1 && "compact".Equals(((clsQueryStatus)newlist[0]).Name))
                            { }
                            else if (newlist.Count > 0)
                            {
                                m.QueryStatus.arrayofQueryStatusList[ix].QueryStatus =
                                    (clsQueryStatus[])newlist.ToArray(typeof(clsQueryStatus));
                                return true;
                            }
                            // ix keeps the position of the current list so the trimmed array goes
                            // back into the same slot.
                            ix++;
                        }
                    }
                }
                else if (element.Type.Equals("output"))
                {
                    if (groupSelect.Contains(element.Output.Name))
                        return true;
                }
                else if (element.Type.Equals("report"))
                {
                    if (groupSelect.Contains(element.Report.Name))
                        return true;
                }
                else if (element.Type.Equals("for each"))
                {
                    if (groupSelect.Contains(element.ForEach.Name))
                        return true;
                }
                else if (element.Query != null)
                {
                    // Any other element type that has a query matches by the query's name.
                    if (groupSelect.Contains(element.Query.Name)) return true;
                }
            }

            return false;
        }

        public void MasterSequencer(bool reportonly, string category)
        {
            // Calls the three-argument overload with false as its last argument.
            MasterSequencer(reportonly, category, false);
        }
        #endregion
    }
}
