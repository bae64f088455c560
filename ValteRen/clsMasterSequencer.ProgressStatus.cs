/*
 * Tracks run progress and per-query run history for a master sequence. InitializeProgress walks
 * the sequence through IncrementProgressTotal to project a total, and IncrementProgress and
 * incrementGroupProgress then advance it, raising events only when a GUI bar is attached. Query
 * status history lives in the working list _listQueryStatuses and in a "query status" master
 * element holding snapshots. LoadQueryStatus pulls one snapshot into the list, AugmentQueryStatus
 * adds missing entries, CopyQueryStatusToMasterSequence appends the list as a new snapshot, and
 * the reduce methods trim history.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Common;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;

namespace ValteRen
{
    public partial class clsMasterSequencer
    {
        private static bool USE_ALL_MASTER_IN_PROGRESS = false;

        //added June 24
        public static ArrayList arraylistPostconditions = new ArrayList();

        /// <summary>
        /// Static, so one counter is shared by every sequencer instance in the process.
        /// </summary>
        public static int uniquesequencernumber = 0;

        //added 0913
        private static IFormatProvider culture = new System.Globalization.CultureInfo("en-US", false);
        private static String allMasterFileInProgress = "AllMasterInProgress.xml";

        /// <summary>
        /// Static, so errors recorded by different sequencer instances and runs all land in the
        /// same list.
        /// </summary>
        public static List<string> errors_openxml = new List<string>();

        /// <summary>
        /// Callback signature for code that consumes an open DbDataReader.
        /// </summary>
        public delegate void OnQueryDataHandler(DbDataReader datareader);

        /// <summary>
        /// Backing delegates for the two progress events; the custom add and remove accessors below
        /// change them under a lock.
        /// </summary>
        private ProgressAllPercentageHandler progressAllPercentage;
        private ProgressCurrentPercentageHandler progressCurrentPercentage;

        //add december 16
        public event ProgressAllPercentageHandler ProgressAllPercentage
        {
            // Synchronized locks on this instance, so handlers added or removed from different
            // threads cannot overwrite each other's change to progressAllPercentage.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                progressAllPercentage += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                progressAllPercentage -= value;
            }
        }

        /// <summary>
        /// Raises ProgressAllPercentage only when bGUI is set; with no GUI, or with no subscriber,
        /// the call does nothing.
        /// </summary>
        protected void OnProgressAllPercentage(int i, int j)
        {
            if (bGUI == false)
                return;
            if (progressAllPercentage != null)
            {
                progressAllPercentage(i, j);
            }
        }

        //add december 16
        public event ProgressCurrentPercentageHandler ProgressCurrentPercentage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                progressCurrentPercentage += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                progressCurrentPercentage -= value;
            }
        }

        /// <summary>
        /// Same gating as OnProgressAllPercentage, but passes the group name as well, so a handler
        /// can update a per-group display.
        /// </summary>
        protected void OnProgressCurrentPercentage(String group, int i, int j)
        {
            if (bGUI == false)
                return;
            if (progressCurrentPercentage != null)
            {
                progressCurrentPercentage(group, i, j);
            }
        }

        //november 29
        protected void IncrementProgress()
        {
            // Without a GUI, a nested sequencer pushes the step up to its parent so the top-level
            // sequencer counts it; a top-level sequencer without a GUI simply drops the step.
            if (bGUI == false)
            {
                if (parentmastersequencer != null)
                {
                    parentmastersequencer.IncrementProgress();
                }
                return;
            }

            // With a GUI, the sequencer's own clsProgress is used when present; a child that was
            // given no progress of its own (see InitializeProgress) forwards to its parent
            // instead.
            if (progress != null)
            {
                progress.Increment();
            }
            else
            {
                if (parentmastersequencer != null)
                {
                    parentmastersequencer.IncrementProgress();
                }
            }
        }

        /// <summary>
        /// ExternalProgressBar
        /// </summary>
        public System.Windows.Forms.ProgressBar ExternalProgressBar
        {
            get
            {
                return externalProgressBar;
            }
            set
            {
                // Assigning any bar, even null, turns bGUI on, which enables the progress events
                // and local progress counting.
                this.bGUI = true; //18January2010
                this.externalProgressBar = value;

            }
        }

        /// <summary>
        /// AttachProgressBar
        /// </summary>
        public void AttachProgressBar(System.Windows.Forms.ProgressBar progressbar)
        {
            // A null argument means keep the bar already set; with neither a new bar nor an
            // existing one there is nothing to attach.
            if (progressbar == null && this.ExternalProgressBar == null)
                return;
            if (progressbar != null)
            {
                this.ExternalProgressBar = progressbar;
            }
            // progress exists only after InitializeProgress; calling this earlier just stores the
            // bar, and InitializeProgress wires it to the clsProgress later by calling this with
            // null.
            if (this.progress != null)
            {
                this.progress.progressbar = this.ExternalProgressBar;
                this.progress.allowdoevents = true;
            }
        }

        /// <summary>
        /// incrementGroupProgress
        /// </summary>
        private void incrementGroupProgress(string group, bool complete)
        {
            // A null group is ignored. The stored count is replaced by remove-then-add; with
            // complete set it jumps straight to the group's total. Example: total 5 and progress 2
            // gives 3 and reports (group, 3, 5).
            if (group != null)
            {
                if (this.groupElementProgress.ContainsKey(group))
                {
                    int i = (int)groupElementProgress[group];
                    groupElementProgress.Remove(group);
                    i++;
                    if (!complete)
                    {
                        groupElementProgress.Add(group, i);
                    }
                    else
                    {
                        groupElementProgress.Add(group, (int)this.groupElementCount[group]);
                    }
                }
                // On completion both reported numbers are the group total, so the handler sees the
                // group as finished whatever count was reached.
                if (complete == true)
                {
                    OnProgressCurrentPercentage(group, (int)this.groupElementCount[group], (int)this.groupElementCount[group]);
                }
                else
                {
                    OnProgressCurrentPercentage(group, (int)this.groupElementProgress[group], (int)this.groupElementCount[group]);
                }
            }            
        }

        /// <summary>
        /// PopulateTableSchemas
        /// </summary>
        private void PopulateTableSchemas(ref List<clsTableSchema> tableschemas)
        {
            // Loads schemas only while the caller's variable is still null, so one fetch through
            // con and sOwner serves every later call that passes the same variable.
            if (tableschemas != null)
                return;
            tableschemas = clsTableSchema.GetTableSchemas(con, this.sOwner);
            return;
        }

        /// <summary>
        /// IncrementProgressTotal
        /// recurse through the master sequence being run, 
        /// following for each statements to arrive at a projection of the total progress to be made
        /// </summary>
        private void IncrementProgressTotal(clsMasterSequence mastersequence, List<clsTableSchema> tableschemas, String parentloopvariable, string parentloopvariablevalue)
        {
            String sLoopVariable = null;
            clsTableSchema tableschema;

            // Each element that is not a loop counts as one step. A table loop recurses into its
            // body once per table, passing that table's name down; a field loop adds the field
            // count of the enclosing table without recursing; any other loop adds one. Example:
            // [query, for each table {query, for each field}] over 3 tables of 4 fields projects 1
            // + 3 × (1 + 4) = 16.
            foreach (clsMasterElement me in mastersequence.MasterElement)
            {
                switch (me.Type)
                {
                    case "for each":
                        // A loop with no body adds nothing to the projected total.
                        if (me.ForEach == null || me.ForEach.MasterSequence == null)
                            continue;
                        sLoopVariable = me.ForEach.MasterSequence.GetParameter(clsMasterSequencer.sParameterLoopVariable, null);
                        switch (sLoopVariable)
                        {
                            case clsMasterSequencer.sParameterThisTable:
                                // If no schemas could be obtained, the table loop is skipped
                                // without being counted.
                                PopulateTableSchemas(ref tableschemas);
                                if (tableschemas == null)
                                    continue;
                                foreach (clsTableSchema ts in tableschemas)
                                {
                                    IncrementProgressTotal(me.ForEach.MasterSequence, tableschemas, sLoopVariable, ts.sTable);
                                }
                                break;
                            case "field":
                                PopulateTableSchemas(ref tableschemas);
                                if (tableschemas == null)
                                    continue;
                                // The current table name is only known inside a table loop, where
                                // it arrives as parentloopvariablevalue; anywhere else a field
                                // loop counts nothing.
                                if (parentloopvariable != clsMasterSequencer.sParameterThisTable)
                                    continue;
                                //find the table that corresponds to the parentloopvariablevalue
                                tableschema = clsTableSchema.GetTableSchema(tableschemas, parentloopvariablevalue);
                                // A table name that is not found, or a table without a field list,
                                // adds nothing.
                                if (tableschema != null)
                                {
                                    if (tableschema.fields != null)
                                    {
                                        this.progress.projectedtotal += tableschema.fields.Count;
                                    }
                                }
                                break;
                            default:
                                this.progress.projectedtotal++;
                                break;
                        }
                        break;
                    default:
                        {
                            this.progress.projectedtotal++;
                            break;
                        }
                }
            }
            return;
        }

        /// <summary>
        /// InitializeProgress
        /// </summary>
        private void InitializeProgress()
        {
            // With no sequence or no elements there is nothing to count. A child sequencer (one
            // with a parent) that has no clsProgress of its own gets none, so its increments flow
            // to the parent through IncrementProgress.
            if (clsmastersequence == null ||
                clsmastersequence.MasterElement == null ||
                (parentmastersequencer != null && progress == null))
                return;

            // A fresh clsProgress replaces any previous one, so the projected total is always
            // recomputed from zero.
            this.progress = new clsProgress();
            AttachProgressBar(null);
            progress.projectedtotal = 0;
            // Schemas start null so that IncrementProgressTotal fetches them only if the sequence
            // actually contains a table or field loop.
            List<clsTableSchema> tableschemas = null;
            IncrementProgressTotal(clsmastersequence, tableschemas, null, null);
        }

        /// <summary>
        /// LoadQueryStatuses
        /// </summary>
        public void LoadQueryStatuses(String statusxml)
        {
            // An empty path leaves the current list untouched; FileMode.Open throws if the file
            // does not exist.
            if (String.IsNullOrEmpty(statusxml))
                return;

            FileStream xmlstream = new FileStream(statusxml, FileMode.Open);
            XmlSerializer xmlserializer = new XmlSerializer(typeof(clsQueryStatusList));
            xmlserializer.UnknownNode += new XmlNodeEventHandler(XmlSerializer_UnknownNode);
            xmlserializer.UnknownAttribute += new XmlAttributeEventHandler(XmlSerializer_UnknownAttribute);
            // The deserialized object becomes clsquerystatuslist, which SaveQueryStatuses later
            // reuses as the container it writes back; the working list is then rebuilt from its
            // entries.
            this.clsquerystatuslist = new clsQueryStatusList();
            this.clsquerystatuslist = (clsQueryStatusList)xmlserializer.Deserialize(xmlstream);
            xmlstream.Close();
            this._listQueryStatuses.Clear();
            foreach (clsQueryStatus qs in this.clsquerystatuslist.QueryStatus)
            {
                this._listQueryStatuses.Add(qs);
            }
        }

        /// <summary>
        /// FindQueryStatusElement
        /// december 26
        /// </summary>
        public clsMasterElement FindQueryStatusElement()
        {
            if (this.clsmastersequence.MasterElement == null)
                return null;
            // Returns the first element whose Type is exactly "query status" (case-sensitive). A
            // null entry ends the search with null, even if a status element comes after it.
            foreach (clsMasterElement me in this.clsmastersequence.MasterElement)
            {
                if (me == null)
                    return null;//defensive
                if (String.Compare(me.Type, "query status") == 0)
                {
                    return me;
                }
            }
            return null;
        }

        /// <summary>
        /// QueryStatusNullOrEmpty
        /// </summary>
        public bool QueryStatusNullOrEmpty()
        {
            // True when there is no status element or it holds no saved snapshots, meaning
            // LoadQueryStatus would find nothing to load.
            clsMasterElement me = FindQueryStatusElement();
            if (me == null ||
                me.QueryStatus == null ||
                me.QueryStatus.arrayofQueryStatusList == null ||
                me.QueryStatus.arrayofQueryStatusList.Length == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// LoadQueryStatus
        /// parameters needed to load a specific group of query statuses
        /// </summary>
        public void LoadQueryStatus(String index, String groupName)
        {
            // groupName must be a name of clsGlobal.NavTabs (Enum.IsDefined checks
            // case-sensitively); anything else returns without changing the list.
            if (groupName == null)
            {
                return;
            }
            if (System.Enum.IsDefined(typeof(clsGlobal.NavTabs), groupName) == false)
            {
                return;
            }
            //gets the QueryStatusElement from within the query statuses
            clsMasterElement me = FindQueryStatusElement();
            if (me == null)
                return;
            clsQueryStatusElement qse = me.QueryStatus;
            if (qse == null ||
                qse.arrayofQueryStatusList == null ||
                qse.arrayofQueryStatusList.Length == 0)
                return;

            // index chooses the snapshot: current keeps querystatusindex, last jumps to the
            // newest, and next and previous move one step. Stepping past either end, or an unknown
            // index, returns before the list is touched. Example: with 3 snapshots and
            // querystatusindex 2, next returns at once, while previous sets the index to 1.
            switch (index)
            {
                case sQueryStatusCurrent:
                    //querystatusindex not changed
                    break;
                case sQueryStatusLast:
                    querystatusindex = qse.arrayofQueryStatusList.Length - 1;
                    break;
                case sQueryStatusNext:
                    if (querystatusindex < qse.arrayofQueryStatusList.Length - 1)
                    {
                        querystatusindex++;
                    }
                    else
                    {
                        return;
                    }
                    break;
                case sQueryStatusPrevious:
                    if (querystatusindex > 0)
                    {
                        querystatusindex--;
                    }
                    else
                    {
                        return;
                    }
                    break;
                default:
                    return;
            }
            //get all the groups according to the groupName
            ArrayList groups = new ArrayList();
            if (this.clsmastersequence.GroupingElement != null)
            {
                foreach (clsGrouping g in this.clsmastersequence.GroupingElement)
                {
                    clsGlobal.NavTabs navtab = (clsGlobal.NavTabs)System.Enum.Parse(typeof(clsGlobal.NavTabs), groupName, true);
                    // Unless groupName equals ALL_GROUPS, only groupings whose Name matches it
                    // exactly are kept; with ALL_GROUPS every grouping is kept.
                    if (groupName != null && groupName.Equals(ALL_GROUPS) == false && groupName.Length > 0)
                    {
                        if (g.Name.Equals(groupName))
                        {
                            groups.Add(g);
                        }
                    }
                    else
                    {
                        groups.Add(g);
                    }
                }
            }
            //get all of the queries within all of the valid groups
            ArrayList queriesingroups = new ArrayList();
            // The names listed in the chosen groupings' MasterElements decide which statuses of
            // the snapshot are shown.
            foreach (clsGrouping g in groups)
            {
                queriesingroups.AddRange(g.MasterElements);
            }
            // The working list is refilled with clones, so editing it does not change the stored
            // snapshot until CopyQueryStatusToMasterSequence saves a new one.
            this._listQueryStatuses.Clear();
            foreach (clsQueryStatus qs in qse.arrayofQueryStatusList[querystatusindex].QueryStatus)
            {

                if (queriesingroups.Contains(qs.Name))
                {
                    this._listQueryStatuses.Add(qs.Clone());
                }
            }
        }

        /// <summary>
        /// QueryStatusSummary
        /// </summary>
        public void QueryStatusSummary(ref int queries, ref int ran, ref int witherror, ref TimeSpan elapsed)
        {
            // Resets all four outputs, then totals over every master element rather than over one
            // group. Non-query elements and system queries are skipped. A query counts as ran when
            // its latest status equals "ran" in any case, and elapsed sums TimeSpan.Parse of each
            // recorded time, e.g. "00:01:30" plus "00:00:45" gives 00:02:15.
            queries = 0;
            ran = 0;
            witherror = 0;
            elapsed = new TimeSpan(0L);
            foreach (clsMasterElement me in this.clsmastersequence.MasterElement)
            {
                clsElementStatus es = getMostRecentStatus(me);
                clsQuery query = me.Query;
                if (query == null)
                    continue;
                if (query.IsSystem())
                    continue;
                queries++;
                if (String.IsNullOrEmpty(es.Status) == false)
                {
                    if (String.Compare(es.Status.ToLower(), "ran") == 0)
                    {
                        ran++;
                    }
                }
                if (String.IsNullOrEmpty(es.Error) == false)
                {
                    witherror++;
                }
                if (String.IsNullOrEmpty(es.ElapsedTime) == false)
                {
                    elapsed += TimeSpan.Parse(es.ElapsedTime);
                }
            }
        }

        /// <summary>
        /// AugmentQueryStatus
        /// </summary>
        public void AugmentQueryStatus()
        {
            // Adds a checked status for each query, import or data transfer element that has none
            // in the working list yet; entries that already exist are left as they are.
            if (this.clsmastersequence.MasterElement == null)
                return;

            foreach (clsMasterElement me in this.clsmastersequence.MasterElement)
            {
                clsQueryStatus qs = null;
                String sQueryName = String.Empty, sQueryTitle = String.Empty, sElementType = String.Empty, sSystem = String.Empty;

                // An element is tried as a query first, then as an import, then as a data
                // transfer; an element with none of these is skipped. Only queries supply a title
                // and a system flag.
                if (me.Query != null)
                {
                    sQueryName = me.Query.Name;
                    sQueryTitle = me.Query.Title;
                    sElementType = clsMasterSequencer.sElementTypeQuery;
                    sSystem = me.Query.System;
                    qs = QueryStatus(me.Query);
                }
                else if (me.Import != null)
                {
                    sQueryName = me.Import.Name;
                    sElementType = clsMasterSequencer.sElementTypeImport;
                    qs = QueryStatus(me.Import);
                }
                else if (me.DataTransfer != null)
                {
                    sQueryName = me.DataTransfer.Name;
                    sElementType = clsMasterSequencer.dataTransferDisplayName;
                    qs = QueryStatus(me.DataTransfer);
                }
                else continue;

                if (qs == null)
                {
                    qs = new clsQueryStatus();
                    qs.Name = sQueryName;
                    qs.Title = sQueryTitle;
                    qs.Type = sElementType;
                    qs.Checked = true.ToString();
                    qs.System = sSystem;
                    this._listQueryStatuses.Add(qs);
                }
            }
        }

        /// <summary>
        /// QueryStatus
        /// </summary>
        private clsQueryStatus QueryStatus(clsImport import)
        {
            // Imports are matched by name among statuses whose Type is the import type.
            return QueryStatus(import.Name, true);
        }

        /// <summary>
        /// QueryStatus
        /// </summary>
        private clsQueryStatus QueryStatus(DataTransfer dataTransfer)
        {
            // Data transfers are matched by name and by having the data-transfer display name as
            // their Type.
            foreach (clsQueryStatus qs in this._listQueryStatuses)
            {
                if (qs.Name == dataTransfer.Name &&
                    qs.Type.Equals(clsMasterSequencer.dataTransferDisplayName))
                    return qs;
            }
            return null;
        }

        /// <summary>
        /// QueryStatus
        /// </summary>
        private clsQueryStatus QueryStatus(clsQuery query)
        {
            // Queries are matched by name among statuses whose Type is not the import type, so a
            // data transfer status of the same name also matches.
            return QueryStatus(query.Name, false);
        }

        /// <summary>
        /// QueryStatus
        /// </summary>
        private clsQueryStatus QueryStatus(String query, bool isImport)
        {
            // isImport decides which result of the import-type test must hold, so a query and an
            // import with the same name are kept apart.
            foreach (clsQueryStatus qs in this._listQueryStatuses)
            {
                if (qs.Name == query &&
                    qs.Type.Equals(clsMasterSequencer.sElementTypeImport) == isImport)
                    return qs;
            }
            return null;
        }

        /// <summary>
        /// SaveQueryStatuses
        /// </summary>
        public void SaveQueryStatuses(String queryxml)
        {
            // Nothing is written when the working list is empty or no path is given, so an
            // existing file keeps its contents. clsquerystatuslist must already be set, for
            // example by LoadQueryStatuses, and the StreamWriter overwrites the file.
            if (this._listQueryStatuses == null || this._listQueryStatuses.Count == 0)
                return;
            if (String.IsNullOrEmpty(queryxml))
                return;

            this.clsquerystatuslist.QueryStatus = this._listQueryStatuses.ToArray();

            TextWriter tw = new System.IO.StreamWriter(queryxml);
            XmlSerializer xs = new XmlSerializer(typeof(clsQueryStatusList));
            xs.Serialize(tw, this.clsquerystatuslist);
            tw.Close();
        }

        /// <summary>
        /// CopyQueryStatusToMasterSequence
        /// </summary>
        private void CopyQueryStatusToMasterSequence()
        {
            // Stores the working list as a new snapshot at the end of the status element's
            // history, creating that element at the end of the master elements when it is absent,
            // and points querystatusindex at the new snapshot. The entries are cloned, so later
            // edits to the list do not change the snapshot.
            if (clsmastersequence == null)
                return;
            if (this._listQueryStatuses == null || this._listQueryStatuses.Count == 0)
                return;
            clsMasterElement me = FindQueryStatusElement();
            if (me == null)
            {
                if (this.clsmastersequence.MasterElement == null)
                {
                    // Array.Resize on a null array creates a new one of the given length; either
                    // branch leaves exactly one free slot at the end for the new element.
                    Array.Resize<clsMasterElement>(ref this.clsmastersequence.MasterElement, 1);
                }
                else
                {
                    Array.Resize<clsMasterElement>(ref this.clsmastersequence.MasterElement, this.clsmastersequence.MasterElement.Length + 1);
                }
                me = new clsMasterElement();
                me.Type = "query status";
                clsmastersequence.MasterElement[clsmastersequence.MasterElement.Length - 1] = me;
            }
            if (me.QueryStatus == null)
            {
                me.QueryStatus = new clsQueryStatusElement();
            }
            clsQueryStatusElement qse = me.QueryStatus;
            if (qse.arrayofQueryStatusList == null)
            {
                Array.Resize<clsQueryStatusList>(ref qse.arrayofQueryStatusList, 1);
            }
            else
            {
                Array.Resize<clsQueryStatusList>(ref qse.arrayofQueryStatusList, qse.arrayofQueryStatusList.Length + 1);
            }
            this.querystatusindex = qse.arrayofQueryStatusList.Length-1;
            qse.arrayofQueryStatusList[this.querystatusindex] = new clsQueryStatusList();
            qse.arrayofQueryStatusList[this.querystatusindex].QueryStatus = clsQueryStatus.CloneArray(this._listQueryStatuses.ToArray());
        }

        /// <summary>
        /// reduceQueryStatuses
        /// if reduceTo is 0, then grab only the most current query status (all are saved)
        /// </summary>
        public void reduceQueryStatuses(int reduceTo)
        {
            // A zero limit is treated as one, which keeps only the newest status per key. A
            // negative limit puts nothing into the map, so the surviving status element ends up
            // with one empty snapshot.
            if (reduceTo == 0)
                reduceTo = 1;
            Hashtable daymap = new Hashtable();
            ArrayList newmex = new ArrayList();
            clsMasterElement newme = null;
            try
            {
                // All "query status" elements are merged: the first one survives, the others are
                // dropped, and every other element keeps its order, with the survivor appended
                // last.
                foreach (clsMasterElement me in this.clsmastersequence.MasterElement)
                {
                    if (me.Type.Equals("query status"))
                    {
                        if (newme == null)
                        {
                            newme = me;
                        }
                        foreach (clsQueryStatusList qsl in me.QueryStatus.arrayofQueryStatusList)
                        {
                            foreach (clsQueryStatus qs in qsl.QueryStatus)
                            {
                                // Statuses are grouped by Name, except entries named "compact",
                                // which are grouped by Title instead.
                                String sKey = qs.Name;
                                if (qs.Name.Equals("compact"))
                                {
                                    sKey = qs.Title;
                                }

                                if (reduceTo > 0)
                                {
                                    if (daymap.ContainsKey(sKey) == false)
                                    {
                                        ArrayList ar = new ArrayList(); ar.Add(qs);
                                            daymap.Add(sKey, ar);
                                    }
                                    else
                                    {
                                        ArrayList ar = (ArrayList)daymap[sKey];
                                        if (ar.Count < reduceTo)
                                        {
                                            ar.Add(qs);
                                            daymap.Remove(sKey);
                                            daymap.Add(sKey, ar);
                                        }
                                        else
                                        {
                                            // Once a key holds reduceTo entries, the kept ones are
                                            // walked while carrying the earliest StartTime seen,
                                            // starting from the new status; the carried one is
                                            // left out, so the oldest of reduceTo + 1 is dropped.
                                            // Example: with reduceTo 2, kept 10:00 and 12:00, and
                                            // new 11:00, it adds 11:00 and carries 10:00, then
                                            // adds 12:00. StartTime text is parsed with the fixed
                                            // en-US culture.
                                            ArrayList ar2 = new ArrayList();
                                            clsQueryStatus qstemp = qs;
                                            foreach (clsQueryStatus qs2 in (ArrayList)daymap[sKey])
                                            {
                                                if (Convert.ToDateTime(qs2.StartTime, culture) < Convert.ToDateTime(qstemp.StartTime, culture))
                                                {
                                                    ar2.Add(qstemp);
                                                    qstemp = qs2;
                                                }
                                                else
                                                {
                                                    ar2.Add(qs2);
                                                }
                                            }
                                            daymap.Remove(sKey);
                                            daymap.Add(sKey, ar2);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        newmex.Add(me);
                    }
                }
                // All snapshots collapse into one list built from the map's values; Hashtable
                // iteration order is not defined, so entries can come out in a different order
                // than they went in.
                if (newme != null)
                {
                    clsQueryStatusList qsl = new clsQueryStatusList();
                    ArrayList ar2 = new ArrayList();
                    foreach (ArrayList ar3 in daymap.Values)
                    {
                        foreach (object o in ar3)
                        {
                            clsQueryStatus qs = (clsQueryStatus)o;
                            ar2.Add(qs);
                        }
                    }
                    qsl.QueryStatus = new clsQueryStatus[ar2.Count];
                    int i = 0;
                    foreach (object o in ar2)
                    {
                        clsQueryStatus qs = (clsQueryStatus)o;
                        qsl.QueryStatus[i] = qs; i++;
                    }
                    newme.QueryStatus.arrayofQueryStatusList = new clsQueryStatusList[1];
                    newme.QueryStatus.arrayofQueryStatusList[0] = qsl;
                    newmex.Add(newme);
                }
                // MasterElement is replaced only at the very end, so an exception shows a message
                // and leaves the sequence unchanged.
                this.clsmastersequence.MasterElement = (clsMasterElement[])newmex.ToArray(typeof(clsMasterElement));
            }
            catch (Exception f)
            {
                MessageBox.Show("Unable to reduce query status number during save. "+f.Message);
            }
        }

        /// <summary>
        /// reduceElementStatuses
        /// </summary>
        public void reduceElementStatuses(int reduceTo)
        {
            // Uses the same per-key trimming as reduceQueryStatuses, applied to each element's own
            // ElementStatus array and keyed by Filter.
            if (reduceTo == 0)
                reduceTo = 1;
            try
            {
                foreach (clsMasterElement me in this.clsmastersequence.MasterElement)
                {
                    try
                    {
                        // A fresh map for each element keeps the limits independent between
                        // elements. The nested try blocks let a failing element or status be
                        // reported and skipped while the rest are still processed.
                        Hashtable daymap = new Hashtable();
                        if (me != null)
                        {
                            if (me.ElementStatusList == null)
                                continue;
                            if (me.ElementStatusList.ElementStatus == null)
                                continue;
                            foreach (clsElementStatus es in me.ElementStatusList.ElementStatus)
                            {
                                try
                                {
                                    // Statuses with a null Filter never enter the map, so the
                                    // rebuilt array leaves them out.
                                    String sKey = es.Filter;
                                    if (sKey == null)
                                        continue;
                                    if (reduceTo > 0)
                                    {
                                        if (daymap.ContainsKey(sKey) == false)
                                        {
                                            ArrayList ar = new ArrayList();
                                            ar.Add(es);
                                            daymap.Add(sKey, ar);
                                        }
                                        else
                                        {
                                            ArrayList ar = (ArrayList)daymap[sKey];
                                            if (ar.Count < reduceTo)
                                            {
                                                ar.Add(es);
                                                daymap.Remove(sKey);
                                                daymap.Add(sKey, ar);
                                            }
                                            else
                                            {
                                                // Drops the status with the earliest StartTime among
                                                // the kept ones and the new one, walked exactly as
                                                // in reduceQueryStatuses.
                                                ArrayList ar2 = new ArrayList();
                                                clsElementStatus qstemp = es;
                                                foreach (clsElementStatus qs2 in (ArrayList)daymap[sKey])
                                                {
                                                    if (Convert.ToDateTime(qs2.StartTime, culture) < Convert.ToDateTime(qstemp.StartTime, culture))
                                                    {
                                                        ar2.Add(qstemp);
                                                        qstemp = qs2;
                                                    }
                                                    else
                                                    {
                                                        ar2.Add(qs2);
                                                    }
                                                }
                                                daymap.Remove(sKey);
                                                daymap.Add(sKey, ar2);
                                            }
                                        }
                                    }
                                }
                                catch (Exception f)
                                {
                                    MessageBox.Show("Unable to reduce element status number during save. " + f.Message+"\n"+f.StackTrace);
                                    continue;
                                }
                            }
                            ArrayList newexmls = new ArrayList();
                            foreach (ArrayList ar in daymap.Values)
                            {
                                try
                                {
                                    foreach (object o in ar)
                                    {
                                        newexmls.Add(o);
                                    }
                                }
                                catch (Exception f)
                                {
                                    MessageBox.Show("Unable to reduce element status number during save. " + f.Message + "\n" + f.StackTrace);
                                    continue;
                                }
                            }
                            // The array is rebuilt from the map, so the order of statuses follows
                            // Hashtable iteration.
                            me.ElementStatusList.ElementStatus = new clsElementStatus[newexmls.Count];
                            for (int i = 0; i < newexmls.Count; i++) 
                            {                        
                                try
                                {
                                    me.ElementStatusList.ElementStatus[i] = (clsElementStatus)newexmls[i];
                                }
                                catch (Exception f)
                                {
                                    MessageBox.Show("Unable to reduce element status number during save. " + f.Message + "\n" + f.StackTrace);
                                    continue;
                                } 
                            }
                        }
                    }
                    catch (Exception f)
                    {
                        MessageBox.Show("Unable to reduce element status number during save. " + f.Message + "\n" + f.StackTrace);
                        continue;
                    }
                }
            }
            catch (Exception f)
            {
                MessageBox.Show("Unable to reduce element status number during save. " + f.Message + "\n" + f.StackTrace);
            }
        }

        /// <summary>
        /// clearElementStatusesAndSave
        /// </summary>
        public void clearElementStatusesAndSave()
        {
            // Erases all run history on every element and then persists the sequence through
            // SaveXML.
            if (clsmastersequence == null || clsmastersequence.MasterElement == null)
                return;
            ArrayList ar = new ArrayList();
            foreach (clsMasterElement me in clsmastersequence.MasterElement)
            {
                if (me != null)
                {
                    me.ElementStatusList = null;
                    me.QueryStatus = null;
                }
            }
            // Each "query status" element is replaced by a new element carrying only its Type, so
            // FindQueryStatusElement still finds it in the same place while every other field it
            // held is reset.
            for(int k = clsmastersequence.MasterElement.GetLowerBound(0); k<=clsmastersequence.MasterElement.GetUpperBound(0); k++)
            {
                clsMasterElement me = clsmastersequence.MasterElement[k];
                if (me != null && me.Type == "query status")
                {
                    me = null;
                    clsmastersequence.MasterElement[k] = new clsMasterElement();
                    clsmastersequence.MasterElement[k].Type = "query status";
                }
            }
            SaveXML();
        }

        /// <summary>
        /// SetReplaceTables
        /// december 20
        /// </summary>
        public void SetReplaceTables(Boolean replacetables)
        {
            // Keeps the flag on this sequencer and on both runners in step; _runQueries and
            // _runImports must already exist.
            this.bReplaceTables = replacetables;

            this._runQueries.bReplaceTables = replacetables;
            this._runImports.ReplaceTables = replacetables;
        }

        /// <summary>
        /// StopQueries
        /// feb 15
        /// </summary>
        public void StopQueries()
        {
            // Sets bStop first, then asks both runners to stop.
            bStop = true;
            _runQueries.Stop();
            _runImports.Stop();
        }

        /// <summary>
        /// initializeBasedOnMasterSequencer
        /// december 27
        /// </summary>
        public void initializeBasedOnMasterSequencer(clsMasterSequencer clsmastersequencer)
        {
            // Copies references, not contents: the status list, runners, connection and
            // transaction are shared with the source sequencer. The new clsmastersequence wrapper
            // shares the source's arrays, so edits to elements show in both, but replacing an
            // array in one of them, for example with Array.Resize, does not affect the other.
            this._listQueryStatuses = clsmastersequencer._listQueryStatuses;
            this._runImports = clsmastersequencer._runImports;
            this._runQueries = clsmastersequencer._runQueries;
            this.bStop = clsmastersequencer.bStop;
            bUnitBlend = clsmastersequencer.bUnitBlend;
            this.clsmastersequence = new clsMasterSequence();
            this.clsmastersequence.ConfigurationElement = clsmastersequencer.clsmastersequence.ConfigurationElement;
            this.clsmastersequence.GroupingElement = clsmastersequencer.clsmastersequence.GroupingElement;
            this.clsmastersequence.MasterElement = clsmastersequencer.clsmastersequence.MasterElement;
            this.clsmastersequence.MultiRunElements = clsmastersequencer.clsmastersequence.MultiRunElements;
            this.clsquerystatuslist = clsmastersequencer.clsquerystatuslist;
            this.clsrunreports = clsmastersequencer.clsrunreports;
            this.con = clsmastersequencer.con;
            this.output = clsmastersequencer.output;
            this.querystatusindex = clsmastersequencer.querystatusindex;
            this.sMasterSequenceXML = clsmastersequencer.sMasterSequenceXML;
            this.sOwner = clsmastersequencer.sOwner;
            this.sUnitBlendXML = clsmastersequencer.sUnitBlendXML;
            this.transaction = clsmastersequencer.transaction;
        }

        /// <summary>
        /// getGroup
        /// </summary>
        public clsGrouping getGroup(String name)
        {
            // Returns the first grouping whose Name equals name exactly, or null for an empty
            // name, no sequence, no groupings or no match.
            clsGrouping grouping = null;
            if (String.IsNullOrEmpty(name))
                return grouping;
            if (clsmastersequence == null)
                return grouping;
            if (clsmastersequence.GroupingElement == null)
                return grouping;

            foreach (clsGrouping g in clsmastersequence.GroupingElement)
            {
                if (name.Equals(g.Name))
                {
                    grouping = g;
                    break;
                }                
            }
            return grouping;
        }

        /// <summary>
        /// ProgressBar.Value throws ArgumentOutOfRangeException when progress lies outside the
        /// bar's Minimum to Maximum range.
        /// </summary>
        private void updateProgressBar(int progress)
        {
            if (this.externalProgressBar != null)
            {
                this.externalProgressBar.Value = progress;
            }
        }

        /// <summary>
        /// Gives the appropriate the width given the font and font size
        /// </summary>
        public static double calculateCellWidth(String content, String font, double fontsize)
        {
            // Empty content returns 0 at once. fontsize is taken in points, the default unit of
            // Font, and the width comes from GDI+ MeasureString on a scratch 10×10 bitmap, in that
            // Graphics object's page units.
            if (content.Length == 0)
                return 0.0;
            System.Drawing.Font f = new System.Drawing.Font(font, (float)fontsize);
            // Create a Bitmap
            System.Drawing.Bitmap bmp = new Bitmap(10, 10);

            // Create a graphic object to measure the text's width and height.
            System.Drawing.Graphics graphicObj = System.Drawing.Graphics.FromImage(bmp);
            //it measured strings width
            return graphicObj.MeasureString(content, f).Width;
        }

        /// <summary>
        /// June 17
        /// </summary>
        public void Check(String condition, String conditionparameter, Boolean complement, Boolean check)
        {
            // Sets the check state of each element that matches the condition, and complement
            // inverts the match. By category, elements whose Category equals conditionparameter
            // match. By name, only query elements whose Query.Name contains it (case-sensitive)
            // match, so with complement every non-query element is affected. Other condition
            // values change nothing.
            if (clsmastersequence == null ||
                clsmastersequence.MasterElement == null)
                return;
            foreach (clsMasterElement me in clsmastersequence.MasterElement)
            {
                switch(condition)
                {
                    case clsMasterSequencer.sElementDescriptionCategory:
                        if ((complement == false && me.Category == conditionparameter) ||
                            (complement == true && me.Category != conditionparameter))
                        {
                            me.Check(check);
                        }
                        break;
                    case clsMasterSequencer.sElementDescriptionQueryNameContains:
                        bool nameContains = false;
                        if (me.Type == sElementTypeQuery)
                        {
                            if(me.Query != null)
                            {
                                nameContains = me.Query.Name.Contains(conditionparameter);
                            }
                        }
                        if ((complement == false && nameContains == true) ||
                            (complement == true && nameContains == false))
                        {
                            me.Check(check);
                        }
                        break;
                }
            }
        }

        //july 8
        private void setOverrideLexicalValues(clsMultiRun currentRunValues)
        {
            // Each configuration element gets this run's value for its Key as OverrideValue,
            // replacing any earlier override.
            foreach (clsConfigurationElement ce in this.clsmastersequence.ConfigurationElement)
            {
                ce.OverrideValue = currentRunValues.getLexicalValue(ce.Key);
            }
        }

        //july 8
        private String getConfigurationValue(String key)
        {
            // Returns, as text through getValue, the value of the first configuration element
            // whose Key matches case-sensitively; a null key or no match gives an empty string.
            if (key == null)
            {
                return String.Empty;
            }
            foreach (clsConfigurationElement ce in this.clsmastersequence.ConfigurationElement)
            {
                if (ce.Key.Equals(key))
                {
                    return ce.getValue().ToString();
                }
            }
            return String.Empty;
        }

        //july 22
        public void NextMasterElementByType(String type, int startindex, ref clsMasterElement masterelement, ref int index)
        {
            // The outputs start as null and -1, which is what the caller gets when nothing
            // matches. The search begins just after startindex, and any negative startindex starts
            // at 0, so passing back the last returned index finds the next match. Example: types
            // [query, import, query] with type "query" and startindex 0 return index 2.
            masterelement = null;
            index = -1;
            if (String.IsNullOrEmpty(type))
                return;
            if (this.clsmastersequence == null ||
                this.clsmastersequence.MasterElement == null)
                return;
            if (this.clsmastersequence.MasterElement.Length == 0)
                return;
            if (startindex < 0)
            {
                startindex = -1;
            }
            for (int i = startindex + 1; i < this.clsmastersequence.MasterElement.Length; i++)
            {
                if (this.clsmastersequence.MasterElement[i] != null &&
                    this.clsmastersequence.MasterElement[i].Type != null &&
                    this.clsmastersequence.MasterElement[i].Type == type)
                {
                    masterelement = this.clsmastersequence.MasterElement[i];
                    index = i;
                    break;
                }  
            }
            return;
        }
    }//end of clsMasterSequencer

}
