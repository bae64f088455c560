/*
 * Runs a master sequence by taking its master elements one at a time from a working queue and
 * dispatching each on its type. The types cover query execution with transaction statements,
 * reports, imports, outputs, data transfers, unit-blend script generation or execution, edits to
 * generated sequences, collecting field-update queries, control flags, building find/replace
 * scripts and building queries. Element creators and "master element list" loops insert elements
 * at the front of the queue, and the foreachlist stack replays them once per pass. Table and field
 * loops instead start child sequencers that share the connection, owner, truncated-name registry
 * and the global variable store, through which the current table and field reach the children.
 * After the queue empties, a leftover transaction is rolled back, requested scripts are saved,
 * statuses are copied back and progress is finished.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Data.Common;
using System.Data.Odbc;
using System.Xml.XPath;
using TagCheckerTool;
using System.IO.Compression;
using System.Text.RegularExpressions;

namespace ValteRen
{
    public partial class clsMasterSequencer
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="reportonly"></param>
        /// <param name="category"></param>
        /// <param name="quickRun"></param>
        public void MasterSequencer(bool reportonly, string category, bool quickRun)
        {
            // Starts false on each call. The find/replace table filter in the table loop sets it
            // after showing its alert, so that message box appears once per call and not once for
            // each table that passes the filter.
            bool bModeReplaceMainDebug = false;    // only set to true if debugging code

            // clean-up flags and status of things to run
            bUnitBlend = false;
            // Reset before anything runs so that a stop requested during an earlier run does not
            // end this one. The flag is tested once for each dequeued element, and again after the
            // loop to choose between the final message and "Stopped".
            bStop = false;
            // Only a top-level sequencer, one with no parent, empties the truncated-name registry.
            // Child sequencers are handed the parent's registry through SetUniqueTruncatedNames,
            // so generated names stay unique across every table or field a loop visits.
            if (parentmastersequencer == null)
            {
                ClearUniqueTruncatedNames();
            }

            // With no master elements the method returns before the connection is opened, before
            // any validation runs and before any progress event fires.
            if (clsmastersequence.MasterElement == null)
            {
                return;
            }

            // The connection is opened only when it is closed. Child sequencers created later in
            // this method are built on this same connection object, so they find it already open.
            if (con.State.Equals(ConnectionState.Closed))
            {
                con.Open();
            }

            // Collects every failed setting check as one line of text, so all problems are
            // reported together in one message. The same variable is later reused as the
            // per-element error and is cleared before each element's switch.
            String sError = "";
            // validate settings before running
            if (validateOutputPathOnRun)
            {
                // validate output path exists
                if (!Directory.Exists(clsUtility.getFileOutputLocation()))
                {
                    // The line break is added only when text is already present. Two failures give
                    // "first message\r\nsecond message", with no leading break before the first
                    // line.
                    sError += (!String.IsNullOrEmpty(sError) ? "\r\n" : "") + "File output location does not exist: " + clsUtility.getFileOutputLocation();
                }
            }
            // validate template file and folder exists
            if (validateTemplatePathOnRun)
            {
                // validate template path exists
                if (!Directory.Exists(clsUtility.getTemplateLocation()))
                {
                    sError += (!String.IsNullOrEmpty(sError) ? "\r\n" : "") + "Template location does not exist: " + clsUtility.getTemplateLocation();
                }
                // validate template files exists
                foreach (clsMasterElement me in clsmastersequence.MasterElement)
                {
                    String sTemplate = "";
                    if (me.Output != null)
                    {
                        // The full template path is built only for elements that have an Output.
                        // For every other element sTemplate stays empty, and the test below stops
                        // before File.Exists is reached.
                        sTemplate = clsGlobal.PrependFolder(clsUtility.getTemplateLocation(), me.Output.TemplateSpreadsheet);
                    }
                    // A template file is reported only for "output" elements that name a template,
                    // and only when the template folder itself exists. A missing folder was
                    // already reported above, so its files are not also listed one by one.
                    if (String.Compare(me.Type, "output") == 0
                            && me.Output != null
                            && !String.IsNullOrEmpty(me.Output.TemplateSpreadsheet)
                            && Directory.Exists(clsUtility.getTemplateLocation())
                            && !File.Exists(sTemplate))
                    {
                        sError += (!String.IsNullOrEmpty(sError) ? "\r\n" : "") + "Template file does not exist: " + sTemplate;
                    }
                }
            }
            // Any validation failure ends the run before a single element executes. Progress is
            // stopped and all collected messages are shown in one box. No status, transaction or
            // generated script is touched.
            if (!string.IsNullOrEmpty(sError))
            {
                OnStopProgress();
                MessageBox.Show(sError);
                return;
            }

            // Restores each query's SQL text from originalQueries by array index, so that
            // collection must stay in step with the MasterElement array. Entries at the positions
            // of elements without a Query are passed over.
            if (originalQueries != null)
            {
                for (int i = 0; i < clsmastersequence.MasterElement.Length; i++)
                {
                    clsMasterElement me = clsmastersequence.MasterElement[i];
                    if (me.Query != null)
                    {
                        me.Query.Sql = (String)originalQueries[i];
                    }
                }
            }
            // The analysis list view is refreshed only for real runs. A report-only run leaves the
            // query statuses shown there unchanged.
            if (!reportonly)
            {
                OnUpdateAllAnalysisListViewStatuses();
            }
            // Overall and element progress are both reset before the first element, so each call
            // starts its bars from zero.
            OnInitializeProgressAll();
            InitializeProgress();
            // Counts the elements that get past every skip test and reach the end of the loop
            // body. It drives only the overall progress bar for elements that run outside a
            // "master element list" loop.
            int nRunIndex = 0; // only used for progress bar

            // Keeps the "no database connection" notice to a single status message per call, even
            // when many query elements are skipped for that reason.
            bool noDatabaseMessageDisplayed = false;
            clsGrouping[] arr_groupelement = clsmastersequence.GroupingElement;

            // keep a count of how many elements are in each group
            if (arr_groupelement != null)
            {
                // Counts how many element names each group lists. A group that names three
                // elements ends with groupElementCount 3 and groupElementProgress 0, so per-group
                // progress can be set against that count.
                foreach (clsGrouping ge in arr_groupelement)
                {
                    foreach (string group_element in ge.MasterElements)
                    {
                        // The first element seen for a group creates both entries. Progress is
                        // seeded only at that moment and is not reset for later elements of the
                        // same group.
                        if (!groupElementCount.ContainsKey(ge.Name))
                        {
                            groupElementCount.Add(ge.Name, 1);
                            groupElementProgress.Add(ge.Name, 0); // this is so the progress bar always begins from 0(%) w/ respect to each group
                        }
                        else
                        {
                            // The count is read, removed and re-added with the incremented value.
                            // The (int) cast shows that the table stores boxed objects and not
                            // typed integers.
                            int element_count = (int)groupElementCount[ge.Name];
                            element_count++;
                            groupElementCount.Remove(ge.Name);
                            groupElementCount.Add(ge.Name, element_count);
                        }
                    }
                }
            }

            // triggers for a table are only added once
            bool doneTrigger = false;

            // iterates through all of the master element arrays
            string previousGroupName = string.Empty;
            int count = 0;
            // Stack of active "master element list" loops, with the innermost loop at index 0.
            // Only that first entry steers element selection and pass counting at the top of the
            // loop.
            ArrayList foreachlist = new ArrayList();
            // Working queue of the elements still to run. It is copied from the sequence's array,
            // so inserting generated or looped elements and removing finished ones never changes
            // clsmastersequence.MasterElement itself.
            ArrayList masterelementlist = new ArrayList(clsmastersequence.MasterElement);
            // Both flags are recomputed for every element. Inside a loop they come from the
            // current pass's multi-run entry and from the group filter; outside a loop both are
            // simply set true.
            bool masterelementrun = true;
            bool groupfilterpass = true;
            // Runs until the queue is empty. A stop request leaves through the break further down,
            // which still reaches the rollback and the cleanup after the loop.
            while (masterelementlist.Count > 0)
            {
                clsMasterElement me = null;
                // Inside a loop, elements are not removed until the last pass, so the loop's
                // elements sit at the front of the queue and are picked by index on the earlier
                // passes. With 2 elements and 3 passes, the picks are [0] and [1] on pass 1 and
                // again on pass 2. On pass 3 the front element is taken and removed twice. That
                // makes six runs, after which the loop is popped.
                if (foreachlist.Count > 0)
                {
                    clsForEach fe = (clsForEach)foreachlist[0];
                    // foreachLoopCount is used as a 1-based pass number, so pass 1 reads
                    // multiRunValues[0]. That entry's enabled state and lexical override values
                    // apply to every element run during the pass.
                    clsMultiRun mr = (clsMultiRun)fe.multiRunValues[fe.foreachLoopCount - 1];
                    masterelementrun = mr.IsEnabled();
                    setOverrideLexicalValues(mr);
                    // On the final pass each element is removed from the front as it is picked.
                    // Once all of the loop's elements have been taken, the loop entry is popped so
                    // the next element in the queue runs normally.
                    if (fe.foreachLoopCount == fe.foreachLoopPasses)
                    {
                        me = (clsMasterElement)masterelementlist[0];
                        masterelementlist.RemoveAt(0);
                        // The element position still counts up on the final pass, even though
                        // picking is now from the front, because it is what tells when the loop is
                        // finished.
                        fe.foreachLoopElementCount += 1;

                        if (fe.foreachLoopElementCount == fe.foreachLoopElementTotal)
                        {
                            foreachlist.RemoveAt(0);
                        }
                    }
                    else
                    {
                        // On earlier passes the element at the current position is read without
                        // being removed. When the position reaches the loop's element total, the
                        // pass number advances and the position wraps back to 0.
                        me = (clsMasterElement)masterelementlist[fe.foreachLoopElementCount];
                        fe.foreachLoopElementCount += 1;
                        if (fe.foreachLoopElementCount == fe.foreachLoopElementTotal)
                        {
                            fe.foreachLoopCount += 1;
                            fe.foreachLoopElementCount = 0;
                        }
                    }
                    // The group filter is checked for each element on each pass, using that pass's
                    // multi-run values.
                    groupfilterpass = InGroupFilter(me, mr);
                }
                else
                {
                    // Outside any loop, the front element is dequeued and both run flags are
                    // forced true.
                    me = (clsMasterElement)masterelementlist[0];
                    masterelementlist.RemoveAt(0);
                    masterelementrun = true;
                    groupfilterpass = true;
                }

                // The skip happens after the counters above have advanced. A disabled pass or a
                // filtered element therefore still uses up its slot in the loop, and the loop
                // still comes to an end.
                if (!masterelementrun || !groupfilterpass)
                    continue;

                // Checked counts as set for "True" in any letter case, or for "1". Unchecked
                // elements are logged, but only those whose query name contains "reverse cascade"
                // are dropped here. The others carry on, and the query and import branches apply
                // their own Checked tests before executing anything.
                if ((!me.Checked.Equals("True", StringComparison.OrdinalIgnoreCase)) && (!me.Checked.Equals("1", StringComparison.OrdinalIgnoreCase)))
                {
                    clsGlobal.LogPostDateLine(clsGlobal.LogCommonName(),
                                              "clsMasterSequencer::MasterSequencer - master element is not checked (i.e., not marked for running).\r\n"
                                                  + "Type = " + (!String.IsNullOrEmpty(me.Type) ? me.Type : "**not specified**")
                                                  + (me.Query != null && !string.IsNullOrEmpty(me.Query.Name) ? "\r\nQuery name = " + me.Query.Name : ""));
                    if (me.Query != null && !string.IsNullOrEmpty(me.Query.Name) && me.Query.Name.ToLower().Contains("reverse cascade"))
                        continue;
                }

                // Capture timestamps for start and stop
                DateTime timestampStart = new DateTime();
                // statusString stays empty unless a branch marks the element "Ran". After the
                // switch it is recorded, with the start and stop times, in the element's status
                // history.
                DateTime timestampStop = new DateTime();
                string statusString = String.Empty;

                count++;

                // Don't run loop if the stop button has been clicked; skip an element of another category if a specific category is required
                if (bStop)
                {
                    break;
                }
                // An empty category runs every element. Otherwise only elements whose Category
                // matches exactly, with case counted, are run. Skipped elements do not advance
                // nRunIndex or the progress bar.
                if (!String.IsNullOrEmpty(category) && category != me.Category)
                {
                    continue;
                }
                // The start time is taken only after the stop and category checks, so skipped
                // elements never record a status.
                timestampStart = DateTime.Now;

                // be sure a different report template file is being used when this master sequence is run again later
                try
                {
                    // Keeps only the file name of the destination database and passes it to
                    // PrependFolder with the current output location; a destination of
                    // C:\old\res.mdb, for example, contributes just res.mdb. Elements without a
                    // Query throw on me.Query here, and the empty catch lets them continue
                    // unchanged.
                    String s1 = System.IO.Path.GetFileName(me.Query.DestinationDatabase);
                    me.Query.DestinationDatabase = clsGlobal.PrependFolder(clsUtility.getFileOutputLocation(), s1);
                }
                catch
                {
                }

                #region lexical substitution
                // perform pre-run lexical substitution into sql if query
                String originalQuery = "";
                if ((me != null) && (me.Query != null))
                {
                    // The SQL as it was before substitution is kept so it can be written back
                    // after the element runs. Without that, the values substituted on one pass
                    // would stay in the query, and the next pass or run would start from text that
                    // was already substituted.
                    originalQuery = me.Query.Sql;
                    DoLexicalSubstitution(ref me.Query);
                }
                #endregion

                if (foreachlist.Count > 0)
                {
                    clsForEach fe = (clsForEach)foreachlist[0];
                    // Loop progress counts finished element runs across all passes. With 2
                    // elements and 3 passes, after the second element of pass 2 the counters read
                    // position 0 and pass 3. That gives 0 + (3 - 1) * 2 = 4 of 2 * 3 = 6. Once the
                    // final element has popped the loop, this branch is not taken and overall
                    // progress is reported instead.
                    int currentcount = fe.foreachLoopElementCount + ((fe.foreachLoopCount - 1) * fe.foreachLoopElementTotal);
                    int totalcount = fe.foreachLoopElementTotal * fe.foreachLoopPasses;
                    OnProgressAllPercentage(currentcount, totalcount);
                }
                else
                {
                    // main progress bar of all master elements
                    OnProgressAllPercentage(nRunIndex, clsmastersequence.MasterElement.Length);
                    IncrementProgress();
                }

                // A failed precondition skips the element entirely. No postcondition is added, no
                // status is recorded and nRunIndex does not advance, although progress has already
                // been reported above.
                if (!EvaluatePrecondition(me))
                    continue;

                string groupName = "";
                // Set by the query, import, data transfer and unit blend branches when the run is
                // report-only. It stops the postcondition step after the switch for an element
                // that was never executed.
                bool bReportOnly = false;
                // Cleared for each element, so an error from the previous element or from the
                // validation step does not mark this one as failed.
                sError = "";
                switch (me.Type)
                {
                    // this case is so each iteration of group elements only run once; there is no progress count for this
                    case sElementTypeDisabledQuery:
                        {
                            // A disabled query executes nothing, but it still counts toward its
                            // group's progress and is marked "Ran".
                            groupName = findGroupForMasterElement(arr_groupelement, me.Query.Name);
                            incrementGroupProgress(groupName, false); // progress count

                            statusString = "Ran";
                            break;
                        }
                    case sElementTypeElementCreator:
                        {
                            ArrayList createdMasterElements = new ArrayList();
                            // Elements are generated from the parent's sequence when this is a
                            // child sequencer, and from this sequencer's own sequence otherwise.
                            if (ParentMasterSequencer != null)
                            {
                                createdMasterElements = me.ElementCreator.getAllMasterElements(ParentMasterSequencer.clsmastersequence);
                            }
                            else
                            {
                                createdMasterElements = me.ElementCreator.getAllMasterElements(clsmastersequence);
                            }
                            // Insert the new MasterElements
                            masterelementlist.InsertRange(0, createdMasterElements);
                            // The generated elements were inserted at the front of the queue in
                            // the order they were returned. They therefore run next, before
                            // anything that was already waiting.
                            break;
                        }
                    case "for each":
                        {
                            // Lets the message loop handle pending window events before a possibly
                            // long loop over tables or fields begins.
                            clsGlobal.DoEvents();
                            // The loop variable is a parameter of the loop's nested sequence. It
                            // selects how the nested elements are repeated: once per field, once
                            // per table, or as queued passes over a list. Any other value does
                            // nothing.
                            String sElementTypeForeachName = me.ForEach.MasterSequence.GetParameter(sParameterLoopVariable, null);
                            switch (sElementTypeForeachName)
                            {
                                case ("field"):
                                    {
                                        // Fields are taken from the table named in the this-table
                                        // variable. The table loop sets that variable before
                                        // running each child, so a field loop reads the table of
                                        // whichever table loop ran it.
                                        String sTable = clsGlobal.variables.GetStringValue(sParameterThisTable);
                                        // The schema buffers are refilled only when the connection
                                        // or the owner differs from the ones buffered last.
                                        // Repeated field loops over tables of the same owner
                                        // therefore reuse the fields, primary keys and foreign
                                        // keys that were read once.
                                        if (con != null && sOwner != null &&
                                            (!con.Equals(clsTableSchema.bufferConnectionForFields) || !sOwner.Equals(clsTableSchema.bufferOwnerForFields)))
                                        {
                                            clsTableSchema.BufferFields(con, sOwner);
                                            clsTableSchema.BufferPrimaryKeys(con, sOwner);
                                            clsTableSchema.BufferForeignKeys(con, sOwner);
                                        }
                                        // The fields, primary keys and foreign keys of the current
                                        // table are fetched for the tests below.
                                        List<clsField> fields = clsTableSchema.GetFields(con, sOwner, sTable);
                                        List<clsTableSchema> tablePrimaryKeys = clsTableSchema.GetPrimaryKeysForTable2(con, sOwner, sTable);
                                        List<clsTableSchema> tableForeignKeys = clsTableSchema.GetForeignKeysForTable(con, sOwner, sTable);
                                        List<clsParameter> fieldExceptions = me.ForEach.MasterSequence.GetParameterList(sParameterFieldException);
                                        // A true value means key fields are skipped. It is true
                                        // whenever the "search key fields" variable is anything
                                        // other than "1".
                                        bool fieldSearchKeyFields = clsGlobal.variables.GetStringValue("search key fields") != "1"; // skip key fields unless search key fields is set
                                        List<clsParameter> fieldRequirements = me.ForEach.MasterSequence.GetParameterList(sParameterFieldRequirement);
                                        foreach (clsField onef in fields)
                                        {
                                            // 'except' condition
                                            bool bFieldException = false;
                                            // Excepted field names are compared with the whole
                                            // field name, ignoring case. One match is enough to
                                            // exclude the field.
                                            foreach (clsParameter fieldExceptionParameter in fieldExceptions)
                                            {
                                                if (fieldExceptionParameter.Value.Equals(onef.sName, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    bFieldException = true;
                                                    break;
                                                }
                                            }
                                            if (bFieldException)
                                                continue;

                                            // note: if the field is part of the primary key for the table, or if the field is a foreign key, don't consider it for searching

                                            // 'except' default condition
                                            if ((fieldSearchKeyFields) && ((onef.sName.ToUpper().EndsWith("_ID") ||
                                                                           clsTableSchema.HasField(tablePrimaryKeys, sTable, onef.sName) ||
                                                                           clsTableSchema.HasField(tableForeignKeys, sTable, onef.sName))))
                                            {
                                                continue;
                                            }

                                            // 'requirement' condition
                                            bool bRequiredField = (fieldRequirements == null || fieldRequirements.Count == 0); // always true when there are no requirements
                                            // A field passes if any requirement names it exactly,
                                            // ignoring case. For requirements marked as search
                                            // patterns, a regular-expression match anywhere in the
                                            // name is also enough: the pattern NAME accepts
                                            // TAG_NAME, because IsMatch is not anchored to the
                                            // whole name.
                                            foreach (clsParameter fieldRequirementsParameter in fieldRequirements)
                                            {
                                                if (fieldRequirementsParameter.Value.Equals(onef.sName, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    bRequiredField = true;
                                                    break;
                                                }

                                                if (fieldRequirementsParameter.Marker == sParameterMarkerSearch)
                                                {
                                                    Regex r = new Regex(fieldRequirementsParameter.Value);
                                                    if (r.IsMatch(onef.sName))
                                                    {
                                                        bRequiredField = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            if (!bRequiredField)
                                                continue;

                                            // The current field is published in the shared
                                            // variable store before the child runs. The
                                            // SearchField find action reads it back to choose
                                            // which field to add.
                                            clsGlobal.variables.SetValue("field", onef.sName);
                                            // Each child shares this sequencer's connection, owner
                                            // and preview setting, and runs without GUI updates.
                                            // It gets the next unique sequence number and the
                                            // shared truncated-name registry, and runs the loop's
                                            // nested sequence with the same report-only and
                                            // category arguments.
                                            clsMasterSequencer childSequencer = new clsMasterSequencer(con);
                                            childSequencer.parentmastersequencer = this;
                                            childSequencer.sequencernumber = uniquesequencernumber++;
                                            childSequencer.bStop = false;
                                            childSequencer.sOwner = sOwner;
                                            childSequencer.bGeneratePreviews = bGeneratePreviews;
                                            childSequencer.bGUI = false;
                                            childSequencer.finalmessage = "processed fields";
                                            childSequencer.clsmastersequence = me.ForEach.MasterSequence;
                                            childSequencer.SetUniqueTruncatedNames(uniquetruncatednames);
                                            childSequencer.MasterSequencer(reportonly, category);
                                        }

                                        break;
                                    }
                                case (sParameterThisTable):
                                    {
                                        // Every table of the owner is visited, and the owner's
                                        // primary keys are read once for the not-primary-key
                                        // requirement. tableunconditional is stored on this
                                        // sequencer, and a clone of it goes to each field-updater
                                        // child.
                                        List<clsTableSchema> tables = clsTableSchema.GetTableSchemas(con, sOwner);
                                        List<clsTableSchema> tablePrimaryKeys = clsTableSchema.GetPrimaryKeys(con, sOwner);
                                        List<clsParameter> tableExceptions = me.ForEach.MasterSequence.GetParameterList(sParameterTableException);
                                        tableunconditional = me.ForEach.MasterSequence.GetParameterList(sParameterTableUnconditional);
                                        List<clsParameter> tableRequirements = me.ForEach.MasterSequence.GetParameterList(sParameterTableRequirement);
                                        foreach (clsTableSchema onet in tables)
                                        {
                                            // debug filter for area blend
                                            if (clsGlobal.bDebugAreaBlend)
                                            {
                                                // Only four named tables pass this filter, and the
                                                // alert box is shown for each of them that is
                                                // reached.
                                                if (onet.sTable != "EF_PROJECT_REGISTRY" && onet.sTable != "PLANT" && onet.sTable != "PLANT_AREA" && onet.sTable != "PLANT_AREA_UNIT")
                                                    continue;
                                                else
                                                    MessageBox.Show("ALERT - debug version of MasterSequencer is running (area blend)");
                                            }
                                            // This filter keeps six named tables. Its alert is
                                            // shown only for the first kept table of this call,
                                            // and bModeReplaceMainDebug records that it has been
                                            // shown.
                                            if (clsGlobal.bDebugFindReplace)
                                            {
                                                if (onet.sTable != "COMPONENT" && onet.sTable != "DRAWING" && onet.sTable != "DRAWING_EXTERNAL_BLOCK" && onet.sTable != "LINK" && onet.sTable != "LOOP" && onet.sTable != "UDF_COMPONENT")
                                                    continue;
                                                else if (!bModeReplaceMainDebug)
                                                {
                                                    MessageBox.Show("ALERT - debug version of MasterSequencer is running (search and replace)");
                                                    bModeReplaceMainDebug = true;
                                                }
                                            }

                                            // 'except' condition
                                            bool bTableException = false;
                                            // Exceptions are combined with OR. A table is excluded
                                            // if any exception names it, ignoring case, or if a
                                            // has-field or does-not-have-field condition holds for
                                            // the field named in Value2. A has-field exception
                                            // with Value2 AREA_ID, for example, excludes every
                                            // table that has an AREA_ID field.
                                            if (tableExceptions != null)
                                            {
                                                foreach (clsParameter tableExceptionParameter in tableExceptions)
                                                {
                                                    if (tableExceptionParameter.Value.Equals(onet.sTable, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        bTableException = true;
                                                    }
                                                    else if (tableExceptionParameter.Value.Equals(sTableConditionDoesNotHaveField, StringComparison.OrdinalIgnoreCase)
                                                             || tableExceptionParameter.Value.Equals(sTableConditionHasField, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        // A has-field or does-not-have-field condition
                                                        // without a field name throws. That aborts the whole
                                                        // run, not just this table.
                                                        string sExceptionField = tableExceptionParameter.Value2;
                                                        if (String.IsNullOrEmpty(sExceptionField))
                                                        {
                                                            throw new Exception("Missing field name in table exception. Error occurred in clsMasterSequencer::MasterSequencer - ElementTypeForEach");
                                                        }
                                                        if (tableExceptionParameter.Value.Equals(sTableConditionHasField, StringComparison.OrdinalIgnoreCase))
                                                        {
                                                            if (onet.HasField(sExceptionField))
                                                            {
                                                                bTableException = true;
                                                                // This continue moves on to the next exception
                                                                // parameter. The table is already marked as
                                                                // excluded, so it is still skipped below.
                                                                continue;
                                                            }
                                                        }
                                                        if (tableExceptionParameter.Value.Equals(sTableConditionDoesNotHaveField, StringComparison.OrdinalIgnoreCase))
                                                        {
                                                            if (!onet.HasField(sExceptionField))
                                                            {
                                                                bTableException = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if (bTableException)
                                                continue;

                                            // 'requirement' condition
                                            bool bTableRequirement = true;
                                            if (tableRequirements != null)
                                            {
                                                foreach (clsParameter tableRequirementParameter in tableRequirements)
                                                {
                                                    if (tableRequirementParameter.Value.Equals(sTableConditionDoesNotHaveField, StringComparison.OrdinalIgnoreCase)
                                                        || tableRequirementParameter.Value.Equals(sTableConditionHasField, StringComparison.OrdinalIgnoreCase)
                                                        || tableRequirementParameter.Value.Equals(sTableConditionNotPrimaryKey, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        string sRequirementField = tableRequirementParameter.Value2;
                                                        if (String.IsNullOrEmpty(sRequirementField))
                                                        {
                                                            throw new Exception("Missing field name in table requirement. Error occurred in clsMasterSequencer::MasterSequencer - ElementTypeForEach");
                                                        }
                                                        if (tableRequirementParameter.Value.Equals(sTableConditionHasField, StringComparison.OrdinalIgnoreCase))
                                                        {
                                                            if (!onet.HasField(sRequirementField))
                                                            {
                                                                bTableRequirement = false;
                                                                continue;
                                                            }
                                                        }
                                                        if (tableRequirementParameter.Value.Equals(sTableConditionDoesNotHaveField, StringComparison.OrdinalIgnoreCase))
                                                        {
                                                            if (onet.HasField(sRequirementField))
                                                            {
                                                                bTableRequirement = false;
                                                                continue;
                                                            }
                                                        }
                                                        if (tableRequirementParameter.Value.Equals(sTableConditionNotPrimaryKey, StringComparison.OrdinalIgnoreCase))
                                                        {
                                                            // The not-primary-key condition fails when the named
                                                            // field is part of this table's primary key, as read
                                                            // from the owner's key list fetched before the loop.
                                                            if (clsTableSchema.IsPrimaryKeyField(onet.sTable, sRequirementField, tablePrimaryKeys))
                                                            {
                                                                bTableRequirement = false;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            if (!bTableRequirement)
                                                continue;
                                            // The field updater runs its child only for tables
                                            // with an AREA_ID field. It hands the table name to
                                            // the child through the nested sequence's table
                                            // parameter, which the update action reads. That
                                            // parameter is overwritten for each table.
                                            if (me.ForEach.Specialization == "field updater")
                                            {
                                                // update specified field in this table
                                                // table must have area_id field in order to update
                                                if (onet.HasField("AREA_ID"))
                                                {
                                                    // update this one field in this table (but not field_main or field_linked, etc.)
                                                    clsMasterSequencer childSequencer = new clsMasterSequencer(con);
                                                    childSequencer.parentmastersequencer = this;
                                                    childSequencer.sequencernumber = uniquesequencernumber++;
                                                    childSequencer.bStop = false;
                                                    childSequencer.sOwner = sOwner;
                                                    childSequencer.bGeneratePreviews = bGeneratePreviews;
                                                    childSequencer.bGUI = false;
                                                    childSequencer.finalmessage = "processed tables";
                                                    childSequencer.clsmastersequence = me.ForEach.MasterSequence;
                                                    childSequencer.clsmastersequence.SetParameter(sParameterTable, null, onet.sTable);
                                                    childSequencer.SetUniqueTruncatedNames(uniquetruncatednames);
                                                    childSequencer.tableunconditional = clsParameter.CloneList(tableunconditional); // need all parameters from child but don't pollute parameters in parent
                                                    childSequencer.MasterSequencer(reportonly, category);
                                                    // get result to limit the size of repeatedly concatenating MasterSequence objects
                                                    uniquetruncatednames = childSequencer.GetUniqueTruncatedNames();
                                                }
                                            }
                                            else
                                            {
                                                // Other loops publish the table name in the shared
                                                // variables, where field loops, table searches and
                                                // query builders read it. Progress is reported on
                                                // the status line before the child runs.
                                                clsGlobal.variables.SetValue(sParameterThisTable, onet.sTable);
                                                PropagateStatus("master sequencer at table " + onet.sTable);
                                                clsMasterSequencer childSequencer = new clsMasterSequencer(con);
                                                childSequencer.parentmastersequencer = this;
                                                childSequencer.sequencernumber = uniquesequencernumber++;
                                                childSequencer.bStop = false;
                                                childSequencer.sOwner = sOwner;
                                                childSequencer.bGeneratePreviews = bGeneratePreviews;
                                                childSequencer.bGUI = false;
                                                childSequencer.finalmessage = "processed tables";
                                                childSequencer.clsmastersequence = me.ForEach.MasterSequence;
                                                childSequencer.SetUniqueTruncatedNames(uniquetruncatednames);
                                                // Unlike the field-updater branch, this branch does
                                                // not read the registry back from the child
                                                // afterwards.
                                                childSequencer.MasterSequencer(reportonly, category);
                                            }
                                        }
                                        break;
                                    }
                                case ("master element list"):
                                    {
                                        // Queues the nested elements at the front of the queue and
                                        // records their count and the number of passes, which is
                                        // one per multi-run entry. The loop is then pushed onto
                                        // foreachlist, so the selection code at the top of the
                                        // loop takes over.
                                        me.ForEach.foreachLoopElementTotal = me.ForEach.MasterSequence.MasterElement.GetLength(0);
                                        me.ForEach.foreachLoopPasses = me.ForEach.multiRunValues.Count;
                                        masterelementlist.InsertRange(0, me.ForEach.MasterSequence.MasterElement);
                                        foreachlist.Insert(0, me.ForEach);
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }

                            break;
                        }
                    case sElementTypeQuery:
                        {
                            // Report-only runs skip query execution and mark the element so that
                            // no postcondition is added. statusString stays empty, so the recorded
                            // status is not "Ran".
                            if (reportonly)
                            {
                                bReportOnly = true;
                                break;
                            }

                            // An element whose query name is exactly "compact" is looked up among
                            // the groups by its title and not by its name.
                            groupName = findGroupForMasterElement(arr_groupelement, (me.Query.Name.Equals("compact") ? me.Query.Title : me.Query.Name));
                            incrementGroupProgress(groupName, false);

                            // Without a current database name the query is skipped. The break
                            // leaves the switch with statusString still empty, and the notice is
                            // shown only once per call.
                            if (clsUtility.currentDatabaseName.Length == 0)
                            {
                                if (!noDatabaseMessageDisplayed)
                                {
                                    OnStatusRefresh("Not running queries as no database connection has been established.");
                                    noDatabaseMessageDisplayed = true;
                                }
                                break;
                            }
                            // The element's latest status record is passed to RunQueries, and
                            // afterwards it is tagged with the current database name.
                            clsElementStatus result = getMostRecentStatus(me);
                            // Only elements whose Checked value is a true string execute.
                            // Unchecked ones fall through and are still recorded as "Ran".
                            if (clsGlobal.IsTrueString(me.Checked))
                            {
                                // Queries with no callback run here through _runQueries. Queries
                                // with a callback are handed to the OnQuery subscribers, which
                                // receive the open transaction only when the query's Transaction
                                // is "1".
                                if (String.IsNullOrEmpty(me.Query.Callback))
                                {
                                    OnShowQueryRunning(me.Query.Name);
                                    OnAnalysisLights("", true);

                                    // _runQueries is reused for every query, so before each run it
                                    // is reinitialised and given this sequencer's replace-tables
                                    // flag and current transaction.
                                    _runQueries.reInitialize();
                                    _runQueries.bReplaceTables = bReplaceTables;
                                    _runQueries.transaction = transaction;
                                    _runQueries.reducedfetch = (me.Query.ReducedFetch == "1");
                                    clsGlobal.resultsdatabase = me.Query.DestinationDatabase;
                                    // A query named "compact", or starting with "compact " in any
                                    // case, takes the retry path further down. "Compact Results",
                                    // for example, lowercases to "compact results" and is treated
                                    // as a compact.
                                    if ((me.Query.Name.ToLower() != "compact") && (clsGlobal.Left(me.Query.Name.ToLower(), "compact ".Length) != "compact "))
                                    {
                                        // transaction statements are handled here instead of being run as queries
                                        if ((me.Query.Sql.ToLower() == "begin transaction") || (me.Query.Sql.ToLower() == "commit") || (me.Query.Sql.ToLower() == "rollback"))
                                        {
                                            if (me.Query.Sql.ToLower() == "begin transaction")
                                            {
                                                try
                                                {
                                                    // The new transaction is stored on the sequencer, so
                                                    // later queries receive it through
                                                    // _runQueries.transaction. Failing to start one
                                                    // throws and ends the run.
                                                    transaction = con.BeginTransaction();
                                                    clsGlobal.LogPostTransaction("clsMasterSequencer::MasterSequencer", "begin transaction", transaction);
                                                }
                                                catch (Exception e)
                                                {
                                                    sError = "clsMasterSequencer::MasterSequencer error - unable to start transaction - " + e.Message;
                                                    throw new Exception(sError);
                                                }
                                            }
                                            else
                                            {
                                                // Commit and rollback need a live transaction. A
                                                // missing transaction, or one that has lost its
                                                // connection, throws with the name of the query.
                                                if (transaction == null)
                                                {
                                                    sError = "clsMasterSequencer::MasterSequencer error - Transaction required but no transaction exists, while executing " + me.Query.Name;
                                                    throw new Exception(sError);
                                                }
                                                else if (transaction.Connection == null)
                                                {
                                                    sError = "clsMasterSequencer::MasterSequencer error - Transaction has lost connection to database, while executing " + me.Query.Name;
                                                    throw new Exception(sError);
                                                }
                                                try
                                                {
                                                    if (me.Query.Sql.ToLower() == "commit")
                                                    {
                                                        transaction.Commit();
                                                        clsGlobal.LogPostTransaction("clsMasterSequencer::MasterSequencer", "commit", transaction);
                                                    }
                                                    else if (me.Query.Sql.ToLower() == "rollback")
                                                    {
                                                        transaction.Rollback();
                                                        clsGlobal.LogPostTransaction("clsMasterSequencer::MasterSequencer", "rollback", transaction);
                                                    }
                                                    // After commit or rollback the transaction is
                                                    // disposed and cleared. Following queries then run
                                                    // without one until the next "begin transaction".
                                                    transaction.Dispose();
                                                    transaction = null;
                                                }
                                                catch (Exception e)
                                                {
                                                    sError = "clsMasterSequencer::MasterSequencer error - could not execute " + me.Query.Name + " - " + e.Message;

                                                    // If commit or rollback fails, a transaction that is
                                                    // still connected is rolled back and cleared before
                                                    // the error is thrown again.
                                                    if ((transaction != null) && (transaction.Connection != null))
                                                    {
                                                        transaction.Rollback();
                                                        clsGlobal.LogPostTransaction("clsMasterSequencer::MasterSequencer", "rollback on error - " + sError, transaction);
                                                        transaction.Dispose();
                                                        transaction = null;
                                                    }
                                                    throw new Exception(sError);
                                                }
                                            }
                                        }
                                        else if (clsGlobal.XmlTrim(me.Query.Sql.ToLower()) == "oracle schema")
                                        {
                                            // A query whose trimmed SQL is "oracle schema" reads
                                            // table schemas instead of executing anything.
                                            clsGlobal.TableSchemas(con, sOwner);
                                        }
                                        else
                                        {
                                            // regular queries
                                            sError = _runQueries.RunQueries(me.Query, result, quickRun);
                                            // When _runQueries has finished without a transaction
                                            // while the sequencer still holds one, the sequencer's
                                            // copy is disposed, ignoring any error, and cleared so
                                            // that both agree.
                                            if ((_runQueries.transaction == null) && (transaction != null))
                                            {
                                                try
                                                {
                                                    transaction.Dispose();
                                                }
                                                catch (Exception)
                                                {
                                                }
                                                transaction = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Compact queries are retried while RunQueries reports an
                                        // error, up to six attempts. After each attempt the
                                        // query's table is dropped from its destination database,
                                        // and any failure there is ignored. If all six attempts
                                        // fail, the loop stops after the sixth.
                                        int countLockoutIssueForRunQueries = 0;
                                        do
                                        {
                                            sError = _runQueries.RunQueries(me.Query, result, quickRun);
                                            try
                                            {
                                                clsRun imp = new clsRun(con);
                                                imp.DropTable(clsGlobal.PrependFolder(clsUtility.getFileOutputLocation(), me.Query.DestinationDatabase), me.Query.Name);
                                            }
                                            catch
                                            {
                                            }
                                            countLockoutIssueForRunQueries++;
                                        }
                                        while ((countLockoutIssueForRunQueries < 6) && (!String.IsNullOrEmpty(sError)));
                                        // The error is cleared, so a compact never marks the
                                        // element as failed or shows an error.
                                        sError = "";
                                    }
                                    result.Filter = clsUtility.currentDatabaseName;
                                    if (!String.IsNullOrEmpty(sError))
                                    {
                                        OnStatus(sError);
                                    }
                                    // Lights and the list-view row are updated only in full runs.
                                    // The row also needs bUpdateListview, which a control
                                    // parameter element can switch off.
                                    if (!quickRun)
                                    {
                                        OnAnalysisLights(sError, false);
                                        if (bUpdateListview)
                                        {
                                            OnUpdateAnalysisListViewRow(me);
                                        }
                                    }
                                } // query with callback in current thread
                                else
                                {
                                    if (OnQuery != null)
                                    {
                                        // The query's own Transaction flag decides whether the
                                        // callback shares the open transaction; any other value
                                        // passes null.
                                        if (me.Query.Transaction == "1")
                                        {
                                            OnQuery(me.Query, transaction);
                                        }
                                        else
                                        {
                                            OnQuery(me.Query, null);
                                        }
                                    }
                                }
                            }

                            // note: no matter what currentDatabase might be, Status is set to "Ran"
                            statusString = "Ran";
                            break;
                        }
                    case "report":
                        {
                            // Reports run even in report-only mode. The error left in
                            // clsrunreports.sError becomes this element's error and decides its
                            // postcondition.
                            groupName = findGroupForMasterElement(arr_groupelement, me.Report.Name);
                            incrementGroupProgress(groupName, false);

                            OnShowReportRunning(me.Report.Name);
                            OnReportLights("", true);
                            clsrunreports.ReportGenerate(me.Report);
                            if (!String.IsNullOrEmpty(clsrunreports.sError))
                            {
                                OnStatus(clsrunreports.sError);
                            }
                            OnReportLights(clsrunreports.sError, false);
                            sError = clsrunreports.sError;
                            statusString = "Ran";
                            break;
                        }
                    case sElementTypeImport:
                        {
                            if (reportonly)
                            {
                                bReportOnly = true;
                                break;
                            }

                            clsElementStatus result = getMostRecentStatus(me);
                            // Imports run only when Checked equals true.ToString(), which is
                            // "True". The values "1" and "true" pass the Checked test near the top
                            // of the loop but do not start an import here.
                            if (!String.IsNullOrEmpty(me.Checked) && me.Checked == true.ToString())
                            {
                                OnShowQueryRunning(me.Import.Name);
                                OnAnalysisLights("", true);

                                _runImports.reInitialize();
                                _runImports.ReplaceTables = bReplaceTables;
                                _runImports.RunImports(me.Import, result);
                                // Import errors come back in result.Error and are shown on the
                                // status line and the lights. This branch does not set sError.
                                if (!String.IsNullOrEmpty(result.Error))
                                {
                                    OnStatus(result.Error);
                                }
                                OnAnalysisLights(result.Error, false);
                                OnUpdateAnalysisListViewRow(me);
                            }

                            statusString = "Ran";
                            break;
                        }
                    case "output":
                        {
                            // A missing template folder shows a message and returns from the whole
                            // method at once, so neither the rest of the loop nor the end-of-run
                            // steps below are reached.
                            if (!Directory.Exists(clsUtility.getTemplateLocation()))
                            {
                                MessageBox.Show("File template location does not exist: " + clsUtility.getTemplateLocation());
                                return;
                            }
                            try
                            {
                                groupName = findGroupForMasterElement(arr_groupelement, me.Output.Name);

                                output.outputelement = me.Output;
                                output.FileOutputLocation = clsUtility.getFileOutputLocation();
                                // Only the summary output type is produced; any other type sets an
                                // error that names the type. Exceptions are shown on the status
                                // line and the lights, and do not stop the run.
                                if (me.Output.Type == sOutputTypeSummary)
                                {
                                    output.SummaryReport(true, false, true, clsmastersequence);
                                    sError = output.sError;
                                }
                                else
                                {
                                    sError = "Error: unknown output type - ";
                                    if (!String.IsNullOrEmpty(me.Output.Type))
                                    {
                                        sError += me.Output.Type;
                                    }
                                }
                                OnReportLights(sError, false);
                            }
                            catch (Exception ex)
                            {
                                OnStatus("Output Module error - " + ex.Message);
                                OnReportLights(ex.Message, false);
                            }

                            statusString = "Ran";

                            // Progress for output elements is counted after the work is done,
                            // passing true as the second argument, unlike the other branches.
                            incrementGroupProgress(groupName, true); // progress count
                            break;
                        }
                    case sElementTypeDataTransfer:
                        {
                            if (reportonly)
                            {
                                bReportOnly = true;
                                break;
                            }

                            // Both connections are created from their type names and connection
                            // strings, and the type names are parsed into DatabaseType values. A
                            // name that is not a member of that enum makes Enum.Parse throw.
                            DbConnection inputConn = DatabaseConstructor.databaseConnectionCreator(me.DataTransfer.InputConnectionType, me.DataTransfer.InputConnectionInformation);
                            DbConnection outputConn = DatabaseConstructor.databaseConnectionCreator(me.DataTransfer.OutputConnectionType, me.DataTransfer.OutputConnectionInformation);
                            DatabaseConstructor.DatabaseType typeInputConn = (DatabaseConstructor.DatabaseType)Enum.Parse(typeof(DatabaseConstructor.DatabaseType), me.DataTransfer.InputConnectionType);
                            DatabaseConstructor.DatabaseType typeOutputConn = (DatabaseConstructor.DatabaseType)Enum.Parse(typeof(DatabaseConstructor.DatabaseType), me.DataTransfer.OutputConnectionType);
                            DatabaseConstructor dc = new DatabaseConstructor();
                            dc.databaseInitializer(typeInputConn, typeOutputConn, inputConn, outputConn, me.DataTransfer.TableTranslations, me.DataTransfer);
                            // Both connections are closed and disposed once the transfer has
                            // finished, and a forced garbage collection follows.
                            if (inputConn != null)
                            {
                                inputConn.Close();
                                inputConn.Dispose();
                            }
                            if (outputConn != null)
                            {
                                outputConn.Close();
                                outputConn.Dispose();
                            }
                            GC.Collect();
                            statusString = "Ran";

                            break;
                        }
                    case sElementTypeUnitBlend:
                        {
                            if (reportonly)
                            {
                                bReportOnly = true;
                                break;
                            }

                            clsUnitBlendElement ube = me.UnitBlend;
                            // Unit blend needs a connection and an owner, and a destination
                            // database is required unless Run is "1". Each missing piece throws
                            // and ends the run.
                            if (con == null)
                                throw new Exception("MasterSequencer: connection required for unit blend.");
                            if (String.IsNullOrEmpty(ube.DestinationDatabase) && string.Compare(ube.Run, "1") != 0)
                                throw new Exception("MasterSequencer: Unit blend destination database needs to be specified.");
                            if (String.IsNullOrEmpty(sOwner))
                                throw new Exception("MasterSequencer: Owner of database required for unit blend.");
                            // When Run is empty or "0", this element only generates a script. It
                            // builds a new sequence of unit-blend steps and saves it as XML
                            // without running it. Run "1" is the mode used by the unit-blend
                            // element inside that generated script.
                            if (String.IsNullOrEmpty(ube.Run) || string.Compare(ube.Run, "0") == 0)
                            {
                                // Generate xml script for Unit Blend
                                if (PAUFixOnly == false && (clsUnitBlender.clsunitblends == null || clsUnitBlender.clsunitblends.Count == 0))
                                    throw new Exception("MasterSequencer: No unit masters selected (see File menu). No blending will occur.");
                                bUnitBlend = true;
                                // The shared blender is reinitialised and given the connection,
                                // destination and owner before it generates any lists or queries.
                                clsUnitBlender.Initialize();
                                clsUnitBlender.con = con;
                                clsUnitBlender.destinationdatabase = ube.DestinationDatabase;
                                clsUnitBlender.owner = sOwner;
                                clsMasterSequencer msGenerateUnitBlend = new clsMasterSequencer(con);
                                DateTime dateNow = DateTime.Now;
                                // The script file name is "unit blend " followed by the current
                                // date and time to the minute, in yyyyMMdd HHmm form. It is kept
                                // in sUnitBlendXML and as the blender's last generated script.
                                msGenerateUnitBlend.sMasterSequenceXML = "unit blend " + dateNow.ToString("yyyyMMdd HHmm") + ".xml";
                                sUnitBlendXML = msGenerateUnitBlend.sMasterSequenceXML;

                                msGenerateUnitBlend.bUpdateListview = bUpdateListview;
                                clsUnitBlender.lastgeneratedxml = msGenerateUnitBlend.sMasterSequenceXML;
                                // The schema, primary-key and unit-table lists are built first.
                                // The trigger, bad-parent, slave-unit and commit/rollback queries
                                // are generated after them.
                                clsUnitBlender.TableSchemas();
                                clsUnitBlender.ListPrimaryKeys();
                                clsUnitBlender.GenerateListTablesWithUnit();
                                // generate queries
                                clsUnitBlender.GenerateTriggerQueries();
                                List<clsQuery> listBadPAUParents = clsUnitBlender.GenerateListBadPAUParents();
                                List<clsQuery> listUnitSlaveUpdates = null;
                                // In PAU-fix-only mode no slave units are inspected, and
                                // listUnitSlaveUpdates stays null; it is only added to the script
                                // inside the matching check further down.
                                if (PAUFixOnly == false)
                                {
                                    clsUnitBlender.GenerateInSlaveUnits(); // generate list of slave units to inspect
                                    listUnitSlaveUpdates = clsUnitBlender.GenerateUpdateSlaveUnits(); // generate list of slave units
                                }
                                List<clsQuery> listCommitRollback = clsUnitBlender.GenerateRollbackCommit(); // generate get commit/rollback
                                List<clsMasterElement> listMasterElementsToAdd = new List<clsMasterElement>(); // build master elements to add to masterelements list

                                // add elements
                                clsMasterElement meUnitBlend = new clsMasterElement();
                                // The generated script opens with a unit-blend element whose Run
                                // is "1". When that script runs, this element begins a transaction
                                // before any of the script's queries execute.
                                meUnitBlend.Type = sElementTypeUnitBlend;
                                meUnitBlend.UnitBlend = new clsUnitBlendElement();
                                meUnitBlend.UnitBlend.DestinationDatabase = ube.DestinationDatabase;
                                meUnitBlend.UnitBlend.Run = "1";
                                listMasterElementsToAdd.Add(meUnitBlend);

                                // List-view updates are switched off for the generated script's
                                // run. The queries then follow in this order: disable triggers,
                                // bad PAU parents, bad plant, then the bad area and plant-area
                                // updates. Slave-unit updates follow unless only PAU fixes are
                                // wanted, then commit/rollback and enable triggers. Preview
                                // queries are placed between these only when bGeneratePreviews is
                                // on.
                                clsMasterElement meControlUpdateQueriesListview = CreateControlParameterElement(sControlParameterUpdateQueriesListview, "0");
                                listMasterElementsToAdd.Add(meControlUpdateQueriesListview);
                                // queries to execute during unit blend
                                AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryDisableTriggers);
                                AddQueryElements(listMasterElementsToAdd, listBadPAUParents);
                                AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryBadPlant);
                                if (bGeneratePreviews)
                                    AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryBadAreaPre);
                                if (bGeneratePreviews)
                                    AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryBadUnitPre);
                                AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryUpdateBadArea);
                                AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryUpdateBadPlantArea);
                                if (bGeneratePreviews)
                                    AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryBadAreaPost);
                                if (bGeneratePreviews)
                                    AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryBadUnitPost);

                                // generate all queries or only fix incorrectly completed previous queries with PAUs
                                if (PAUFixOnly == false)
                                {
                                    if (bGeneratePreviews)
                                        AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryForUpdatingPre);
                                    AddQueryElements(listMasterElementsToAdd, listUnitSlaveUpdates);
                                    if (bGeneratePreviews)
                                        AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryForUpdatingPost);
                                }

                                AddQueryElements(listMasterElementsToAdd, listCommitRollback);
                                AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryEnableTriggers);
                                if (bGeneratePreviews)
                                    AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryBadAreaRollback);
                                if (bGeneratePreviews)
                                    AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryBadUnitRollback);
                                if (bGeneratePreviews)
                                    AddQueryElements(listMasterElementsToAdd, clsUnitBlender.clsqueryForUpdatingRollback);

                                // add commit query status
                                clsMasterElement meQueryStatusListsAddOn = new clsMasterElement();
                                // A final element carries a single checked query status named
                                // "Commit", stored as one status list inside the element.
                                meQueryStatusListsAddOn.QueryStatus = new clsQueryStatusElement();
                                List<clsQueryStatusList> listQueryStatusListsAddOn = new List<clsQueryStatusList>();
                                List<clsQueryStatus> listQueryStatusAddOn = new List<clsQueryStatus>();

                                clsQueryStatus queryStatusAddOn = new clsQueryStatus();
                                queryStatusAddOn.Name = "Commit";
                                queryStatusAddOn.Type = sElementTypeQuery;
                                queryStatusAddOn.Checked = true.ToString();
                                listQueryStatusAddOn.Add(queryStatusAddOn);

                                clsQueryStatusList queryStatusListAddOn = new clsQueryStatusList();
                                queryStatusListAddOn.QueryStatus = listQueryStatusAddOn.ToArray();
                                listQueryStatusListsAddOn.Add(queryStatusListAddOn);

                                meQueryStatusListsAddOn.QueryStatus.arrayofQueryStatusList = listQueryStatusListsAddOn.ToArray();

                                listMasterElementsToAdd.Add(meQueryStatusListsAddOn);

                                OnStatus("Ready to save xml");
                                clsGlobal.DoEvents();
                                // The generated sequence's elements are replaced with the built
                                // list, and the sequence is saved. It is never run by this call.
                                msGenerateUnitBlend.clsmastersequence.MasterElement = listMasterElementsToAdd.ToArray();

                                // Save XML file
                                msGenerateUnitBlend.SaveXML();
                            }
                            else
                            {
                                // perform Unit Blend when run
                                if (String.Compare(ube.Commit, "1") != 0 && String.Compare(ube.Rollback, "1") != 0)
                                {
                                    // With neither Commit nor Rollback set to "1", this element
                                    // begins the transaction that later unit-blend elements with
                                    // Commit or Rollback close.
                                    transaction = con.BeginTransaction(); // note that SQL*Loader cannot see records in transaction
                                }
                                else if (String.Compare(ube.Commit, "1") == 0)
                                {
                                    // Commit "1" is tested before Rollback "1", so if both are set
                                    // the transaction is committed. A failed commit rolls back and
                                    // throws. With no open transaction, neither commit nor
                                    // rollback does anything.
                                    if (transaction != null)
                                    {
                                        try
                                        {
                                            transaction.Commit();
                                        }
                                        catch (Exception ex)
                                        {
                                            transaction.Rollback();
                                            throw new Exception("Unit Blender could not commit. Error: " + ex.Message);
                                        }
                                        transaction.Dispose();
                                        transaction = null;
                                    }
                                }
                                else if (String.Compare(ube.Rollback, "1") == 0)
                                {
                                    if (transaction != null)
                                    {
                                        transaction.Rollback();
                                        transaction.Dispose();
                                        transaction = null;
                                    }
                                }
                            }
                            break;
                        }
                    case sElementTypeGenerateMasterSequence:
                        {
                            clsMasterSequence msGenerate = null;
                            // Generate actions edit the generated sequences kept in
                            // clsGlobal.generatedmastersequences, found by their XML file name, or
                            // they read schema data. The save action only sets a flag; the saving
                            // itself happens after the loop.
                            switch (me.GenerateMasterSequence.Action)
                            {
                                case sGenerateActionOpen:
                                    {
                                        // Open loads the named XML file into the list of generated
                                        // sequences, so later actions in the script can find it by
                                        // that file name.
                                        LoadGeneratedMasterSequence(me.GenerateMasterSequence.XmlFile);
                                        break;
                                    }
                                case sGenerateActionAppend:
                                    {
                                        msGenerate = clsGeneratedMasterSequence.FindGeneratedMasterSequence(clsGlobal.generatedmastersequences, me.GenerateMasterSequence.XmlFile);
                                        // The element carried by this action is appended to the
                                        // element array of the matching generated sequence.
                                        clsMasterElement.AppendElement(ref msGenerate.MasterElement, me.GenerateMasterSequence.MasterElement);
                                        break;
                                    }
                                case sGenerateActionAppendQuery:
                                    {
                                        msGenerate = clsGeneratedMasterSequence.FindGeneratedMasterSequence(clsGlobal.generatedmastersequences, me.GenerateMasterSequence.XmlFile);
                                        clsQuery q = new clsQuery();
                                        string sql = "";
                                        // The SQL comes from the element, or else from the query
                                        // variable that a query-builder element publishes. The
                                        // name likewise falls back to the name variable. The
                                        // destination is set only when the destination-database
                                        // variable is not empty. Empty SQL throws.
                                        if (!String.IsNullOrEmpty(me.GenerateMasterSequence.Query))
                                        {
                                            sql = me.GenerateMasterSequence.Query;
                                        }
                                        else
                                        {
                                            sql = clsGlobal.variables.GetStringValue(sElementTypeQuery);
                                        }
                                        if (String.IsNullOrEmpty(sql))
                                        {
                                            throw new Exception("clsMasterSequencer::MasterSequencer - GenerateMasterSequence - AppendQuery - query is null");
                                        }
                                        q.Sql = sql;
                                        if (!String.IsNullOrEmpty(me.GenerateMasterSequence.QueryName))
                                        {
                                            q.Name = me.GenerateMasterSequence.QueryName;
                                        }
                                        else
                                        {
                                            q.Name = clsGlobal.variables.GetStringValue(sParameterName);
                                        }
                                        String sDestinationDatabase = clsGlobal.variables.GetStringValue("destination database");
                                        if (!String.IsNullOrEmpty(sDestinationDatabase))
                                        {
                                            q.DestinationDatabase = sDestinationDatabase;
                                        }

                                        // The built query is added to the found generated sequence
                                        // under the element's category.
                                        AddQueryToMasterSequence(msGenerate, q, false, me.GenerateMasterSequence.Category);

                                        break;
                                    }
                                case sGenerateActionInhibitUpdateListview:
                                    {
                                        msGenerate = clsGeneratedMasterSequence.FindGeneratedMasterSequence(clsGlobal.generatedmastersequences, me.GenerateMasterSequence.XmlFile);
                                        AddInhibitListview(msGenerate, false);
                                        break;
                                    }
                                case sGenerateActionListPrimaryKeys:
                                    {
                                        clsGlobal.ListPrimaryKeys(con, sOwner);
                                        break;
                                    }
                                case "region":
                                    {
                                        msGenerate = clsGeneratedMasterSequence.FindGeneratedMasterSequence(clsGlobal.generatedmastersequences, me.GenerateMasterSequence.XmlFile);
                                        AddRegionToMasterSequence(msGenerate, me.GenerateMasterSequence.Parameter);
                                        break;
                                    }
                                case sGenerateActionSave:
                                    {
                                        // Only the flag is set here; every generated sequence is
                                        // written after the loop, provided the run was not
                                        // stopped.
                                        savegeneratedmastersequence = true;
                                        break;
                                    }
                                case sGenerateActionSchema:
                                    {
                                        clsGlobal.TableSchemas(con, sOwner);
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                            break;
                        }
                    case sElementTypeUpdateField:
                        {
                            // "initialize" loads schemas and primary keys, "update" adds queries
                            // to global lists, and "copy lists to xml" writes whatever those lists
                            // hold into a generated script. Any other action does nothing.
                            switch (me.UpdateField.Action)
                            {
                                case "initialize":
                                    {
                                        clsGlobal.TableSchemas(con, sOwner);
                                        clsGlobal.ListPrimaryKeys(con, sOwner);
                                        break;
                                    }
                                case "copy lists to xml":
                                    {
                                        // The registry is emptied, and the target script is
                                        // loaded, remembered as the last field-update script, and
                                        // cleared before it is rebuilt.
                                        this.ClearUniqueTruncatedNames();
                                        LoadGeneratedMasterSequence(me.UpdateField.XmlFile);
                                        clsGlobal.lastgeneratedfieldupdatescript = me.UpdateField.XmlFile;
                                        int i = clsGeneratedMasterSequence.FindIndexGeneratedMasterSequence(clsGlobal.generatedmastersequences, me.UpdateField.XmlFile);
                                        clsGeneratedMasterSequence generatedSequence = clsGlobal.generatedmastersequences[i];
                                        generatedSequence.ClearMasterSequence();

                                        clsControlParameterElement cpe = new clsControlParameterElement();
                                        cpe.Parameter = sControlParameterUpdateQueriesListview;
                                        cpe.Value = "0";
                                        // The rebuilt script starts by switching off list-view
                                        // updates for its own run.
                                        AddControlParameterToMasterSequence(generatedSequence.mastersequence, cpe, true);

                                        // Update Field Queries - all transaction statements must be added so they save into the XML
                                        AddQueriesToMasterSequence(generatedSequence.mastersequence, clsGlobal.updatefielddisabletriggers, true, String.Empty);
                                        // Each update is wrapped in its own begin-transaction and
                                        // commit queries named after it. When the script runs, the
                                        // transaction branch of the query case commits each update
                                        // separately. The script reads: list view off, disable
                                        // triggers, begin/update/commit for each update, enable
                                        // triggers, and rollback previews when previews are on.
                                        // The pre and post selects are not written here.
                                        if (clsGlobal.updatefieldupdates != null)
                                        {
                                            foreach (clsQuery q in clsGlobal.updatefieldupdates)
                                            {
                                                clsQuery queryBeginStatement = new clsQuery();
                                                queryBeginStatement.Name = q.Name + " transaction";
                                                queryBeginStatement.Sql = "begin transaction";
                                                AddQueryToMasterSequence(generatedSequence.mastersequence, queryBeginStatement, true, String.Empty);

                                                // create master element that has the actual SQL update query in it
                                                AddQueryToMasterSequence(generatedSequence.mastersequence, q, true, String.Empty);

                                                clsQuery queryEndStatement = new clsQuery();
                                                queryEndStatement.Name = q.Name + " commit";
                                                queryEndStatement.Sql = "commit";
                                                AddQueryToMasterSequence(generatedSequence.mastersequence, queryEndStatement, true, String.Empty);
                                            }
                                        }
                                        AddQueriesToMasterSequence(generatedSequence.mastersequence, clsGlobal.updatefieldenabletriggers, true, String.Empty);

                                        if (bGeneratePreviews)
                                        {
                                            AddQueriesToMasterSequence(generatedSequence.mastersequence, clsGlobal.updatefieldselects_rollback, true, String.Empty);
                                        }
                                        // The generated script is saved after the loop, together
                                        // with every other loaded generated sequence.
                                        savegeneratedmastersequence = true;
                                        break;
                                    }
                                case ("update"):
                                    {
                                        // The table comes from this sequence's table parameter,
                                        // which the field-updater loop sets on the child's
                                        // sequence before running it. A primary-key field is
                                        // skipped unless the table is in the unconditional list.
                                        string thisTable = clsmastersequence.GetParameter(sParameterTable, null);
                                        if (!TableIsUnconditional(thisTable) && clsTableSchema.IsPrimaryKeyField(thisTable, me.UpdateField.Field, clsGlobal.clstableschemaPrimaryKeys))
                                        {
                                            // skip primary key field of this table
                                        }
                                        else
                                        {
                                            // generate master element that when ran only updates field in this table
                                            string primaryKeyFields = clsGlobal.PrimaryKeys(thisTable, con, false);
                                            // Builds a select of the primary-key columns plus the
                                            // field, unless the field is itself a key, over rows
                                            // holding either value. For table T, field F, original
                                            // 5 and target 7 this gives: select <keys>,"T"."F"
                                            // from "T" where ("F" = 5 or "F" = 7). Values are
                                            // inserted as written, so text values must carry their
                                            // own quotes.
                                            String create = "select " + primaryKeyFields;

                                            if (!clsGlobal.IsPrimaryKeyField(thisTable, me.UpdateField.Field, con))
                                            {
                                                // The comma is added only when there are key columns
                                                // before the field, so a table without keys gives
                                                // "select "T"."F"".
                                                if (!String.IsNullOrEmpty(primaryKeyFields))
                                                {
                                                    create += ",";
                                                }
                                                create += "\"" + thisTable + "\".\"" + me.UpdateField.Field + "\"";
                                            }

                                            create += " from \"" + thisTable + "\" where (\""
                                                      + me.UpdateField.Field + "\" = " + me.UpdateField.OriginalValue + " or \""
                                                      + me.UpdateField.Field + "\" = " + me.UpdateField.TargetValue + ")";

                                            // note - assume name is constructed as TableName + "-" + FieldName, both at once will not be too long (for clsRun:allowable names(...))
                                            if (clsGlobal.updatefieldselects_pre == null)
                                                clsGlobal.updatefieldselects_pre = new System.Collections.Generic.List<clsQuery>();
                                            // The six global lists are created on first use and
                                            // are shared by every update element of the run,
                                            // across all children.
                                            if (clsGlobal.updatefieldselects_post == null)
                                                clsGlobal.updatefieldselects_post = new System.Collections.Generic.List<clsQuery>();
                                            if (clsGlobal.updatefieldselects_rollback == null)
                                                clsGlobal.updatefieldselects_rollback = new System.Collections.Generic.List<clsQuery>();
                                            if (clsGlobal.updatefieldupdates == null)
                                                clsGlobal.updatefieldupdates = new System.Collections.Generic.List<clsQuery>();
                                            if (clsGlobal.updatefielddisabletriggers == null)
                                                clsGlobal.updatefielddisabletriggers = new System.Collections.Generic.List<clsQuery>();
                                            if (clsGlobal.updatefieldenabletriggers == null)
                                                clsGlobal.updatefieldenabletriggers = new System.Collections.Generic.List<clsQuery>();

                                            // keep all names within 30 characters
                                            // note that a maximum of 20 characters of the table name will lead to a maximum name of 12 characters for the "original value", especially for truncated columns only (see clsUpdateField::UpdateVariables)
                                            String subdivisestring = CreateUniqueTruncatedName(thisTable, 20) + "-" + me.UpdateField.Field + " " + me.UpdateField.OriginalValue.Replace(".", "_");

                                            // The name suffix is at most 20 characters of the
                                            // table name, kept unique by the registry, then the
                                            // field, then the original value with dots turned into
                                            // underscores: an original of 1.5 contributes 1_5. The
                                            // same suffix labels the pre, post and rollback
                                            // selects, which all share one select statement.
                                            clsQuery q1 = new clsQuery();
                                            q1.Name = me.UpdateField.Name + " (pre) " + subdivisestring;
                                            q1.Sql = create;
                                            q1.DestinationDatabase = me.UpdateField.DestinationDatabase;
                                            clsGlobal.updatefieldselects_pre.Add(q1);

                                            clsQuery q2 = new clsQuery();
                                            q2.Name = me.UpdateField.Name + " (post) " + subdivisestring;
                                            q2.Sql = create;
                                            q2.DestinationDatabase = me.UpdateField.DestinationDatabase;
                                            clsGlobal.updatefieldselects_post.Add(q2);

                                            clsQuery q3 = new clsQuery();
                                            q3.Name = me.UpdateField.Name + " rollbk " + subdivisestring;
                                            q3.Sql = create;
                                            q3.DestinationDatabase = me.UpdateField.DestinationDatabase;
                                            clsGlobal.updatefieldselects_rollback.Add(q3);

                                            // CREATE placeholder name for UPDATE query
                                            string update = "update \"" + thisTable + "\" set \"" + me.UpdateField.Field + "\" = " + me.UpdateField.TargetValue + " where \"" + me.UpdateField.Field + "\" = " + me.UpdateField.OriginalValue;
                                            // The update sets the field to the target value
                                            // wherever it holds the original: update "T" set "F" =
                                            // 7 where "F" = 5. Its name uses the full table name
                                            // and not the truncated one.
                                            clsQuery q = new clsQuery();
                                            q.Name = me.UpdateField.Name + " (update) " + thisTable + "-" + me.UpdateField.Field + " " + me.UpdateField.OriginalValue.Replace(".", "_");
                                            q.Sql = update;
                                            clsGlobal.updatefieldupdates.Add(q);

                                            // only add triggers for this table once
                                            if (!doneTrigger)
                                            {
                                                // doneTrigger is local to this call, so the
                                                // disable/enable trigger pair is added once per
                                                // sequencer run. With one field-updater child per
                                                // table, that gives one pair per table.
                                                string dt = @"alter table """ + thisTable + @""" disable all triggers";
                                                clsQuery dq = new clsQuery();
                                                dq.Name = me.UpdateField.Name + " (disable trigger) " + thisTable;
                                                dq.Sql = dt;
                                                clsGlobal.updatefielddisabletriggers.Add(dq);

                                                string et = @"alter table """ + thisTable + @""" enable all triggers";
                                                clsQuery eq = new clsQuery();
                                                eq.Name = me.UpdateField.Name + " (enable trigger) " + thisTable;
                                                eq.Sql = et;
                                                clsGlobal.updatefieldenabletriggers.Add(eq);

                                                doneTrigger = true;
                                            }
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                            break;
                        }
                    case sElementTypeControlParameter:
                        {
                            if (me.ControlParameter != null)
                            {
                                switch (me.ControlParameter.Parameter)
                                {
                                    // Control parameters change settings for the rest of this run.
                                    // Empty-table creation is a global flag, while previews, the
                                    // final message and list-view updates belong to this
                                    // sequencer. The preview option can only switch previews off.
                                    // Children copy bGeneratePreviews when they are created.
                                    case sControlParameterDoNotCreateEmptyTable:
                                        {
                                            clsGlobal.bDoNotCreateEmptyTable = (me.ControlParameter.Value == "1");
                                            break;
                                        }
                                    case sControlParameterDoNotGeneratePreview:
                                        {
                                            if (me.ControlParameter.Value == "1")
                                                bGeneratePreviews = false;
                                            break;
                                        }
                                    case sControlParameterFinalMessage:
                                        {
                                            finalmessage = me.ControlParameter.Value;
                                            break;
                                        }
                                    case sControlParameterUpdateQueriesListview:
                                        {
                                            bUpdateListview = (me.ControlParameter.Value == "1");
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                    case sElementTypeFind:
                        {
                            if (me.Find != null)
                            {
                                // A child sequencer picks up the parent's current search each time
                                // a Find element runs. A search built in a parent is therefore
                                // extended by its table and field loops.
                                if ((parentmastersequencer != null) && (parentmastersequencer.search != null))
                                {
                                    search = parentmastersequencer.search;
                                }
                                // Exactly one action runs per Find element: the first of these
                                // flags, in this order, that equals "1". If none is set, the
                                // element throws.
                                if (me.Find.NewSearch == "1")
                                {
                                    if (String.IsNullOrEmpty(me.Find.SearchXml))
                                    {
                                        throw new Exception("Error in script - missing SearchXml filename. Error occurred at clsMasterSequencer::MasterSequencer - ElementTypeFind - NewSearch.");
                                    }
                                    if (search != null)
                                    {
                                        search = null;
                                    }
                                    // ResetKeys clears every registered search first and later
                                    // deletes the named generated script. Otherwise the new key
                                    // must differ from the key of every search already registered.
                                    if (me.Find.ResetKeys == "1")
                                    {
                                        clsGlobal.searches.Clear();
                                    }
                                    if (String.IsNullOrEmpty(me.Find.Key))
                                    {
                                        throw new Exception("Error in script - the Key of a new search is missing. Error occurred at clsMasterSequencer::MasterSequencer - ElementTypeFind - NewSearch.");
                                    }
                                    if (clsSearch.FindSearchInList(clsGlobal.searches, me.Find.Key) != null)
                                    {
                                        throw new Exception("Error in script - the Key of a new search conflicts with an existing search. Error occurred at clsMasterSequencer::MasterSequencer - ElementTypeFind - NewSearch.");
                                    }
                                    search = new clsSearch();
                                    search.key = me.Find.Key;
                                    clsGlobal.variables.SetValue("search key", search.key); // needed for first script, so SearchField happens before NewTableSearch below
                                    // deleteallcounts decides later, in the script writer, whether
                                    // one delete covers all count rows of the search or each table
                                    // gets its own delete.
                                    search.deleteallcounts = me.Find.DeleteAllCounts == "1";
                                    if (me.Find.ResetKeys == "1")
                                    {
                                        // overwrite, dump master sequence into search.xml
                                        DeleteGeneratedMasterSequence(me.Find.SearchXml);
                                    }
                                    search.name = me.Find.Name;
                                    clsGlobal.variables.SetValue("search name", search.name); // the next script element NewSearchField requires search name, so set here
                                    search.destinationdatabase = me.Find.ResultsDatabase;
                                    // The results database path is built from the output folder
                                    // and published in the variables. When DeleteResultsDatabase
                                    // is true, an existing file is removed, ignoring errors,
                                    // before the database is created.
                                    String sDatabaseLocation = clsGlobal.PrependOutputFolder(search.destinationdatabase);
                                    clsGlobal.variables.SetValue("search results database", sDatabaseLocation);
                                    if (clsGlobal.IsTrueString(me.Find.DeleteResultsDatabase))
                                    {
                                        // overwrite database
                                        try
                                        {
                                            File.Delete(sDatabaseLocation);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                    clsAccess.CreateDatabase(sDatabaseLocation);
                                    // When InitializeCounts is "1", the counts table and field are
                                    // prepared in the results database. They are then recorded
                                    // both in the shared variables and as the global search-count
                                    // settings. The WriteScript action later requires the
                                    // counts-table variable.
                                    if (me.Find.InitializeCounts == "1")
                                    {
                                        InitializeFindCounts(sDatabaseLocation, me.Find.CountsTable, me.Find.CountField);
                                        clsGlobal.variables.SetValue("counts table", me.Find.CountsTable);
                                        clsGlobal.variables.SetValue("count field", me.Find.CountField);
                                        clsGlobal.SetSearchCountsTable(me.Find.CountsTable);
                                        clsGlobal.SetSearchCountField(me.Find.CountField);
                                    }
                                    // The search script is loaded and its sequence attached to the
                                    // search. The search, replace and filter texts are then read
                                    // from variables that earlier script elements must have set,
                                    // and the filter is trimmed.
                                    LoadGeneratedMasterSequence(me.Find.SearchXml);
                                    search.generatedmastersequence = (clsGlobal.generatedmastersequences[clsGeneratedMasterSequence.FindIndexGeneratedMasterSequence(clsGlobal.generatedmastersequences, me.Find.SearchXml)]).mastersequence;
                                    search.searchregex = clsGlobal.variables.GetStringValue("search regex");
                                    search.replaceregex = clsGlobal.variables.GetStringValue("replace regex");
                                    search.filter = clsGlobal.variables.GetStringValue("search filter");
                                    if (!string.IsNullOrEmpty(search.filter))
                                        search.filter = search.filter.Trim();
                                    // Table schemas and primary keys are cached on the search for
                                    // the table-select and construct-update actions. The search is
                                    // then registered globally, and the registry is emptied.
                                    search.SetTableSchemas(con, sOwner);
                                    search.SetPrimaryKeys(con, sOwner);
                                    clsGlobal.searches.Add(search);
                                    ClearUniqueTruncatedNames();
                                }
                                else if (me.Find.NewTableSearch == "1")
                                {
                                    // A table search always uses the current this-table variable.
                                    // The join definition is cloned, and counting uses the count
                                    // field recorded by the new search.
                                    if (search == null)
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - NewTableSearch - search object has not been initialized in parent of loop");
                                    }
                                    if (search.tablesearches == null)
                                    {
                                        search.tablesearches = new List<clsSearch>();
                                    }
                                    clsSearch tablesearch = new clsSearch();
                                    tablesearch.table = clsGlobal.variables.GetStringValue(sParameterThisTable);
                                    if (me.Find.JoinSource != null)
                                    {
                                        tablesearch.join = me.Find.JoinSource.Clone();
                                    }
                                    tablesearch.fields = new System.Collections.Generic.List<clsField>();
                                    if (me.Find.CountResults == "1")
                                    {
                                        tablesearch.countresults = true;
                                        tablesearch.countfield = clsGlobal.variables.GetStringValue("count field");
                                    }
                                    search.tablesearches.Add(tablesearch);
                                }
                                else if (me.Find.SearchField == "1")
                                {
                                    if ((search == null) || (search.tablesearches == null) || (search.tablesearches.Count == 0))
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - SearchField - list of searches in search object has not been initialized");
                                    }
                                    // Fields are always added to the most recently created table
                                    // search. The field is looked up by the current field variable
                                    // in the full schema list.
                                    clsSearch tablesearch = search.tablesearches[search.tablesearches.Count - 1];
                                    if (tablesearch == null)
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - SearchField - search object of current table has not been initialized");
                                    }
                                    clsField onef = clsTableSchema.GetTableField(clsGlobal.clstableschemaFull, con, sOwner, tablesearch.table, clsGlobal.variables.GetStringValue("field"));
                                    if (tablesearch.fields == null)
                                    {
                                        tablesearch.fields = new System.Collections.Generic.List<clsField>();
                                    }
                                    tablesearch.fields.Add(onef);
                                }
                                else if (me.Find.TableSearchSelect == "1")
                                {
                                    /* note: *unsafe!* vulnerability to changing the db to something unable to fit in memory */
                                    // use in FindReplace checks for db types
                                    bool bModeFindReplaceCheckTypeDates = (clsGlobal.bModeReplaceGenerateScript || clsGlobal.bModeFixPlantIDAreaIDGenerateScript);

                                    // Update statements are built only when a replace-script or
                                    // plant/area-fix script mode is set globally. Otherwise only
                                    // the select and count queries are built.
                                    if ((search == null) || (search.tablesearches == null) || (search.tablesearches.Count == 0))
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - TableSearchSelects - list of searches in search object has not been initialized");
                                    }
                                    clsSearch tablesearch = search.tablesearches[search.tablesearches.Count - 1];
                                    if (tablesearch == null)
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - TableSearchSelects - search object of current table has not been initialized");
                                    }
                                    if (tablesearch.fields == null)
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - TableSearchSelects - fields list of current table is missing");
                                    }
                                    // The select and all four count queries share the same
                                    // from/where text. The three labelled counts add four literal
                                    // columns: the table name, the count under the count-field
                                    // alias, the search name, and a pre, post or final sub-name.
                                    bool first = true;
                                    String query = "select ";
                                    tablesearch.sqlcount = @"select count(*) as cnt ";
                                    tablesearch.sqlcountpre = @"select '" + clsGlobal.Quote(tablesearch.table) + @"' as ""TableName"", count(*) as """ + clsGlobal.variables.GetStringValue("count field") + @""", '" + clsGlobal.Quote(clsGlobal.variables.GetStringValue("search name")) + @"' as ""Name"", '" + clsGlobal.Quote(sGeneratedQueryTypePreviewPre) + @"' as ""SubName"" ";
                                    tablesearch.sqlcountpost = @"select '" + clsGlobal.Quote(tablesearch.table) + @"' as ""TableName"", count(*) as """ + clsGlobal.variables.GetStringValue("count field") + @""", '" + clsGlobal.Quote(clsGlobal.variables.GetStringValue("search name")) + @"' as ""Name"", '" + clsGlobal.Quote(sGeneratedQueryTypePreviewPost) + @"' as ""SubName"" ";
                                    tablesearch.sqlcountfinal = @"select '" + clsGlobal.Quote(tablesearch.table) + @"' as ""TableName"", count(*) as """ + clsGlobal.variables.GetStringValue("count field") + @""", '" + clsGlobal.Quote(clsGlobal.variables.GetStringValue("search name")) + @"' as ""Name"", '" + clsGlobal.Quote(sGeneratedQueryTypePreviewFinal) + @"' as ""SubName"" ";
                                    String command = "update \"" + tablesearch.table + "\" set \"";
                                    String subclause = "";
                                    String whereclause = "";

                                    // generate ordered list of fields to replace on
                                    clsTableSchema t = clsTableSchema.GetTableSchema(search.tableschemas, tablesearch.table);
                                    // ht collects every alias handed out across the table and any
                                    // joined table. A column name that appears in both gets a
                                    // distinct alias the second time, and the condition builders
                                    // refer to columns through the aliases list.
                                    Hashtable ht = new Hashtable();
                                    System.Collections.Generic.List<clsField> aliases = new System.Collections.Generic.List<clsField>();
                                    foreach (clsField onef in t.fields)
                                    {
                                        // LONG and LONG RAW columns are left out of the select
                                        // list.
                                        if (onef.data_type == "LONG" || onef.data_type == "LONG RAW")
                                            continue; // skip fields LONG and LONG RAW w/ respect to this table

                                        if (!first)
                                            query += ",";
                                        first = false;

                                        clsField f = new clsField();
                                        f.sName = onef.sName;
                                        f.sTable = t.sTable;
                                        f.sAlias = clsGlobal.GetUniqueString(ref ht, onef.sName, f); // if real name is already in use, create an alias for the field that is unique
                                        aliases.Add(f);
                                        query += "\"" + t.sTable + "\".\"" + onef.sName + "\" \"" + f.sAlias + "\"";
                                    }
                                    // don't use join fields in subclause, but get components out of component_id by joining with component table
                                    if (tablesearch.join != null)
                                    {
                                        // The joined table's columns are appended after the main
                                        // table's, qualified by the join table's name.
                                        clsTableSchema joinSchema = clsTableSchema.GetTableSchema(search.tableschemas, tablesearch.join.JoinTo);
                                        foreach (clsField onef in joinSchema.fields)
                                        {
                                            if (onef.data_type == "LONG" || onef.data_type == "LONG RAW")
                                                continue; // skip fields LONG and LONG RAW w/ respect to this table

                                            if (!first)
                                                query += ",";
                                            first = false;

                                            clsField f = new clsField();
                                            f.sName = onef.sName;
                                            f.sTable = tablesearch.join.JoinTo;
                                            f.sAlias = clsGlobal.GetUniqueString(ref ht, onef.sName, f); // if real name is already in use, create an alias for the field that is unique
                                            aliases.Add(f);
                                            query += "\"" + tablesearch.join.JoinTo + "\".\"" + onef.sName + "\" \"" + f.sAlias + "\"";
                                        }
                                    }

                                    // finish building join condition (if defined), or don't
                                    String joinclause = "";
                                    String wheretext = "";
                                    // Without a join, the select reads only the table. With a
                                    // join, both tables are listed and the join condition goes
                                    // into the where clause, which is supported only on an Oracle
                                    // connection. Left and right joins on Oracle also pass the
                                    // oracle and join parameters to the condition builder.
                                    if (tablesearch.join == null)
                                    {
                                        wheretext = @" from """ + tablesearch.table + @""" where ";
                                    }
                                    else
                                    {
                                        if (String.IsNullOrEmpty(tablesearch.join.JoinTo))
                                        {
                                            throw new Exception("Error clsMasterSequencer::MasterSequencer while processing TableSearchSelect - construction of join condition - missing name of table to join to");
                                        }
                                        if (tablesearch.join.Condition == null)
                                        {
                                            throw new Exception("Error clsMasterSequencer::MasterSequencer while processing TableSearchSelect - construction of join condition - missing condition for joining to table " + tablesearch.join.JoinTo);
                                        }
                                        System.Collections.Generic.List<clsParameter> jparameters = new System.Collections.Generic.List<clsParameter>();
                                        clsParameter.AddParameter(ref jparameters, sParameterThisTable, tablesearch.table, null);
                                        if ((con is OracleConnection) && (tablesearch.join.JoinType.Equals(sJoinLeft, StringComparison.OrdinalIgnoreCase) || tablesearch.join.JoinType.Equals(sJoinRight, StringComparison.OrdinalIgnoreCase)))
                                        {
                                            clsParameter.AddParameter(ref jparameters, sParameterOracle, "1", null);
                                            clsParameter.AddParameter(ref jparameters, sParameterJoin, tablesearch.join.JoinType, null);
                                        }
                                        joinclause = tablesearch.join.Condition.Expression(jparameters, aliases);
                                        if (con is OracleConnection)
                                        {
                                            wheretext = @" from """ + tablesearch.table + @""", """ + tablesearch.join.JoinTo + @""" where ";
                                        }
                                        else
                                        {
                                            throw new Exception("Error clsMasterSequencer::MasterSequencer while processing TableSearchSelect - construction of join condition - database type not supported.");
                                        }
                                    }
                                    query += wheretext;
                                    tablesearch.sqlcount += wheretext;
                                    tablesearch.sqlcountpre += wheretext;
                                    tablesearch.sqlcountpost += wheretext;
                                    tablesearch.sqlcountfinal += wheretext;

                                    // finish building where clause
                                    String everything = "";
                                    // With a search condition, the where text is "(join) and
                                    // (condition)", plus the filter when one exists. Only Oracle
                                    // connections are accepted.
                                    if (me.Find.SearchCondition != null)
                                    {
                                        System.Collections.Generic.List<clsParameter> parameters = new System.Collections.Generic.List<clsParameter>();
                                        clsParameter p1 = new clsParameter();
                                        p1.Name = sParameterThisTable;
                                        p1.Value = tablesearch.table;
                                        parameters.Add(p1);
                                        whereclause = me.Find.SearchCondition.Expression(parameters, aliases);
                                        if (con is OracleConnection)
                                        {
                                            everything = "(" + joinclause + ") and (" + whereclause + ")";
                                            if (!String.IsNullOrEmpty(search.filter))
                                                everything += " and (" + search.filter + ")";
                                        }
                                        else
                                        {
                                            throw new Exception("Error clsMasterSequencer::MasterSequencer while processing TableSearchSelect - construction of Where clause - database type not supported.");
                                        }
                                    }
                                    else
                                    {
                                        // Without a condition, each searched field adds one test
                                        // and the tests are joined with " or ". first records
                                        // whether a separator is needed, and a field that adds no
                                        // test adds no separator.
                                        first = true;
                                        foreach (clsField onef in tablesearch.fields)
                                        {
                                            String creator = String.Empty;
                                            String regexprefix = String.Empty;
                                            whereclause = String.Empty;

                                            // given field and desired replacement text, get data type and process accordingly
                                            switch (onef.data_type.ToUpper())
                                            {
                                                case "CHAR":
                                                case "NCHAR":
                                                case "VARCHAR2":
                                                case "NVARCHAR2":
                                                case "NVARCHAR":
                                                case "VARCHAR":
                                                    {
                                                        if (!first)
                                                            everything += " or ";
                                                        first = false;

                                                        // For text columns the leading operator of the
                                                        // search text chooses the test, checked in this
                                                        // order. The text after the operator and one more
                                                        // character is inserted as written: when the ">"
                                                        // branch is taken, "> 5" gives Right(s, 3 - 1 - 1) =
                                                        // "5" and so "F" > 5. Text with no operator becomes
                                                        // an equality with the quoted search text.
                                                        if (clsGlobal.Left(search.searchregex, sRegularExpressionLike.Length).ToUpper() == sRegularExpressionLike.ToUpper())
                                                        {
                                                            whereclause = "REGEXP_LIKE(\"" + onef.sName + "\", " + clsGlobal.Right(search.searchregex, search.searchregex.Length - 1 - sRegularExpressionLike.Length) + ")";
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionBasicLike.Length).ToUpper() == sRegularExpressionBasicLike.ToUpper())
                                                        {
                                                            whereclause = "\"" + onef.sName + "\" LIKE " + clsGlobal.Right(search.searchregex, search.searchregex.Length - 1 - sRegularExpressionBasicLike.Length);
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionNotLike.Length).ToUpper() == sRegularExpressionNotLike.ToUpper())
                                                        {
                                                            whereclause = "\"" + onef.sName + "\" NOT LIKE " +
                                                                          clsGlobal.Right(search.searchregex, search.searchregex.Length - 1 - sRegularExpressionNotLike.Length);
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionNotEquals.Length).ToUpper() == sRegularExpressionNotEquals.ToUpper())
                                                        {
                                                            whereclause = "\"" + onef.sName + "\" != " + clsGlobal.Right(search.searchregex, search.searchregex.Length - 1 - sRegularExpressionNotEquals.Length);
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionGreaterThanOrEqualsTo.Length).ToUpper() == sRegularExpressionGreaterThanOrEqualsTo.ToUpper())
                                                        {
                                                            whereclause = "\"" + onef.sName + "\" >= " + clsGlobal.Right(search.searchregex, search.searchregex.Length - 1 - sRegularExpressionGreaterThanOrEqualsTo.Length);
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, ">".Length).ToUpper() == ">".ToUpper())
                                                        {
                                                            whereclause = "\"" + onef.sName + "\" > " + clsGlobal.Right(search.searchregex, search.searchregex.Length - 1 - ">".Length);
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionLessThanOrEqualsTo.Length).ToUpper() == sRegularExpressionLessThanOrEqualsTo.ToUpper())
                                                        {
                                                            whereclause = "\"" + onef.sName + "\" <= " + clsGlobal.Right(search.searchregex, search.searchregex.Length - 1 - sRegularExpressionLessThanOrEqualsTo.Length);
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, "<".Length).ToUpper() == "<".ToUpper())
                                                        {
                                                            whereclause = "\"" + onef.sName + "\" < " + clsGlobal.Right(search.searchregex, search.searchregex.Length - 1 - "<".Length);
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionISNULL.Length).ToUpper() == sRegularExpressionISNULL.ToUpper())
                                                        {
                                                            whereclause = "\"" + onef.sName + "\" IS NULL";
                                                        }
                                                        else
                                                        {
                                                            whereclause = "\"" + onef.sName + "\" = '" + clsGlobal.Quote(search.searchregex) + "'";
                                                        }
                                                        everything += whereclause;
                                                        // In replace mode each matching text field gets its
                                                        // own update. By default it sets the field to the
                                                        // replacement text. When "replace substring" is "1"
                                                        // and the search is not a regex-like, it instead
                                                        // uses replace() to swap the old text inside the
                                                        // value.
                                                        if (bModeFindReplaceCheckTypeDates && !string.IsNullOrEmpty(whereclause))
                                                        {
                                                            if ((clsGlobal.variables.GetStringValue("replace substring") != "1")
                                                                || (clsGlobal.Left(search.searchregex, sRegularExpressionLike.Length).ToUpper() == sRegularExpressionLike.ToUpper()))
                                                            {
                                                                subclause = command + onef.sName + "\" = '" + clsGlobal.Quote(search.replaceregex) + "' where ";
                                                            }
                                                            else
                                                            {
                                                                string oldText = "";
                                                                // For a basic-like search, the old text is the
                                                                // pattern with the operator removed and the
                                                                // surrounding blanks, quotes and percent signs
                                                                // trimmed. '%ABC%' becomes ABC, so replace() swaps
                                                                // just that substring.
                                                                if (clsGlobal.Left(search.searchregex, sRegularExpressionBasicLike.Length).ToUpper() == sRegularExpressionBasicLike.ToUpper())
                                                                {
                                                                    oldText = clsGlobal.Mid(search.searchregex, sRegularExpressionBasicLike.Length + 1).Trim().Trim(new[] { '\'' }).Trim(new[] { '%' });
                                                                }
                                                                else
                                                                {
                                                                    oldText = search.searchregex;
                                                                }
                                                                subclause = command + onef.sName + "\" = replace(" + onef.sName + ",'" + clsGlobal.Quote(oldText) + "','" + clsGlobal.Quote(search.replaceregex) + "') where ";
                                                            }
                                                        }
                                                        break;
                                                    }
                                                case "DATE":
                                                case "DATETIME":
                                                    {
                                                        // get value portion of search string right of operator, and operator prefix too
                                                        if (clsGlobal.Left(search.searchregex, sRegularExpressionGreaterThanOrEqualsTo.Length).ToUpper() == sRegularExpressionGreaterThanOrEqualsTo.ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring(sRegularExpressionGreaterThanOrEqualsTo.Length);
                                                            creator = sRegularExpressionGreaterThanOrEqualsTo;
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionLessThanOrEqualsTo.Length).ToUpper() == sRegularExpressionLessThanOrEqualsTo.ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring(sRegularExpressionLessThanOrEqualsTo.Length);
                                                            creator = sRegularExpressionLessThanOrEqualsTo;
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, "<".Length).ToUpper() == "<".ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring("<".Length);
                                                            creator = "<";
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, ">".Length).ToUpper() == ">".ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring(">".Length);
                                                            creator = ">";
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, "=".Length).ToUpper() == "=".ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring("=".Length);
                                                            creator = "=";
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionNotEquals.Length).ToUpper() == sRegularExpressionNotEquals.ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring(sRegularExpressionNotEquals.Length);
                                                            creator = sRegularExpressionNotEquals;
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionISNULL.Length).ToUpper() == sRegularExpressionISNULL.ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring(sRegularExpressionISNULL.Length);
                                                            creator = sRegularExpressionISNULL;
                                                        }
                                                        else
                                                        {
                                                            regexprefix = search.searchregex;
                                                            creator = "=";
                                                        }

                                                        DateTime dt = new DateTime();
                                                        if (DateTime.TryParse(regexprefix, out dt))
                                                        {
                                                            if (!first)
                                                                everything += " or ";
                                                            first = false;

                                                            // The parsed date is written in the fixed form
                                                            // yyyy/MM/dd HH:mm:ss, with a TO_DATE mask that
                                                            // describes the same layout.
                                                            whereclause = "\"" + onef.sName + "\" " + creator + " TO_DATE('" + dt.ToString("yyyy/MM/dd HH:mm:ss") + "','yyyy/mm/dd hh24:mi:ss')";
                                                            everything += whereclause;

                                                            if (bModeFindReplaceCheckTypeDates && !string.IsNullOrEmpty(whereclause))
                                                            {
                                                                DateTime dtreplace = new DateTime();
                                                                // The replacement is used only if it also parses as
                                                                // a date.
                                                                if (DateTime.TryParse(search.replaceregex, out dtreplace))
                                                                {
                                                                    subclause = command + onef.sName + "\" = TO_DATE('" + dtreplace.ToString("yyyy/MM/dd HH:mm:ss") + "','yyyy/mm/dd hh24:mi:ss') where ";
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    }
                                                case "FLOAT":
                                                case "NUMBER":
                                                case "INT":
                                                case "LONG":
                                                case "LONG RAW":
                                                    {
                                                        // get value portion of search string right of operator, and operator prefix too
                                                        if (clsGlobal.Left(search.searchregex, sRegularExpressionGreaterThanOrEqualsTo.Length).ToUpper() == sRegularExpressionGreaterThanOrEqualsTo.ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring(sRegularExpressionGreaterThanOrEqualsTo.Length);
                                                            creator = sRegularExpressionGreaterThanOrEqualsTo;
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionLessThanOrEqualsTo.Length).ToUpper() == sRegularExpressionLessThanOrEqualsTo.ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring(sRegularExpressionLessThanOrEqualsTo.Length);
                                                            creator = sRegularExpressionLessThanOrEqualsTo;
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, "<".Length).ToUpper() == "<".ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring("<".Length);
                                                            creator = "<";
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, ">".Length).ToUpper() == ">".ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring(">".Length);
                                                            creator = ">";
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, "=".Length).ToUpper() == "=".ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring("=".Length);
                                                            creator = "=";
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionNotEquals.Length).ToUpper() == sRegularExpressionNotEquals.ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring(sRegularExpressionNotEquals.Length);
                                                            creator = sRegularExpressionNotEquals;
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionISNULL.Length).ToUpper() == sRegularExpressionISNULL.ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring(sRegularExpressionISNULL.Length);
                                                            creator = sRegularExpressionISNULL;
                                                        }
                                                        else if (clsGlobal.Left(search.searchregex, sRegularExpressionBasicLike.Length).ToUpper() == sRegularExpressionBasicLike.ToUpper())
                                                        {
                                                            regexprefix = search.searchregex.Substring(sRegularExpressionBasicLike.Length);
                                                            creator = sRegularExpressionBasicLike;
                                                        }
                                                        else
                                                        {
                                                            regexprefix = search.searchregex;
                                                            creator = "=";
                                                        }

                                                        double doub = 0;
                                                        if (double.TryParse(regexprefix, out doub) || creator.Equals(sRegularExpressionBasicLike))
                                                        {
                                                            if (!first)
                                                                everything += " or ";
                                                            first = false;
                                                            whereclause = "\"" + onef.sName + "\" " + creator + " " + regexprefix;
                                                            everything += whereclause;
                                                            if (bModeFindReplaceCheckTypeDates && !string.IsNullOrEmpty(whereclause))
                                                            {
                                                                // The replacement value for a numeric column is
                                                                // written in single quotes.
                                                                subclause = command + onef.sName + "\" = '" + clsGlobal.Quote(search.replaceregex) + "' where ";
                                                            }
                                                        }
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        // A column of any other type adds no test. Its type,
                                                        // table and field are logged and shown on the status
                                                        // line.
                                                        TagCheckerTool.BeaconLogger.post("Missing Data Type: " + onef.data_type + "\nFrom Table: " + tablesearch.table + "\nIn Field: " + onef.sName + "\nPlease e-mail support@helpdesk.example with this error message");
                                                        OnStatus("Missing Data Type: " + onef.data_type + "\nFrom Table: " + tablesearch.table + "\nIn Field: " + onef.sName + "\nPlease e-mail support@helpdesk.example with this error message");
                                                        break;
                                                    }
                                            }
                                            // The update prefix built for this field is completed
                                            // with the field's own test, combined with the filter
                                            // by AND when a filter exists. Each result is stored
                                            // as one raw update per field.
                                            if (bModeFindReplaceCheckTypeDates && !string.IsNullOrEmpty(whereclause))
                                            {
                                                if (!string.IsNullOrEmpty(search.filter))
                                                {
                                                    subclause += "(" + whereclause + ") and (" + search.filter + ")";
                                                }
                                                else
                                                {
                                                    subclause += whereclause;
                                                }
                                                clsGlobal.ListString_Add(ref tablesearch.sqlupdatesraw, subclause);
                                            }
                                        }
                                        // The filter wraps the whole OR-ed set of field tests: "(a
                                        // or b) and (filter)".
                                        if (!String.IsNullOrEmpty(everything) && !String.IsNullOrEmpty(search.filter))
                                        {
                                            everything = "(" + everything + ") and (" + search.filter + ")";
                                        }
                                    }
                                    // With at least one test, the select and the counts are
                                    // completed. When a counts table is set, a delete is also
                                    // prepared that removes this table's rows for the current
                                    // search name. With no test, the queries are emptied so the
                                    // script writer skips the table.
                                    if (!String.IsNullOrEmpty(everything))
                                    {
                                        tablesearch.sqlselect = query + everything;
                                        tablesearch.sqlcount += everything;
                                        tablesearch.sqlcountpre += everything;
                                        tablesearch.sqlcountpost += everything;
                                        tablesearch.sqlcountfinal += everything;
                                        String sDestinationTable = clsGlobal.variables.GetStringValue("counts table");
                                        if (!String.IsNullOrEmpty(sDestinationTable))
                                        {
                                            tablesearch.sqldeletecount = @"delete from [" + sDestinationTable + @"] where [TableName] = '" + tablesearch.table + @"'";
                                            String sSearchName = clsGlobal.variables.GetStringValue("search name");
                                            tablesearch.sqldeletecount += @" and [Name] = '" + clsGlobal.Quote(sSearchName) + @"'";
                                        }
                                    }
                                    else
                                    {
                                        tablesearch.sqlselect = "";
                                        tablesearch.sqlcount = "";
                                        tablesearch.sqlcountpre = "";
                                        tablesearch.sqlcountpost = "";
                                        tablesearch.sqlcountfinal = "";
                                    }
                                }
                                else if (me.Find.WriteScript == "1")
                                {
                                    // Writing the script needs the counts table. It is done for
                                    // every registered search, which leaves this sequencer's
                                    // search set to the last one.
                                    String sCountTable = clsGlobal.variables.GetStringValue("counts table");
                                    if (String.IsNullOrEmpty(sCountTable))
                                    {
                                        throw new Exception("Counts table specification missing (clsMasterSequencer::MasterSequencer)");
                                    }

                                    foreach (clsSearch onesearch in clsGlobal.searches)
                                    {
                                        search = onesearch;
                                        if ((search != null) && (search.tablesearches != null) && (search.tablesearches.Count > 0))
                                        {
                                            // Replace mode is kept for a search only if at least
                                            // one of its table searches has an update, either
                                            // constructed or raw.
                                            bool bModeFindReplaceCheckTypeDates = (clsGlobal.bModeReplaceGenerateScript || clsGlobal.bModeFixPlantIDAreaIDGenerateScript);
                                            if (bModeFindReplaceCheckTypeDates)
                                            {
                                                bModeFindReplaceCheckTypeDates = false;
                                                foreach (clsSearch tablesearch in search.tablesearches)
                                                {
                                                    if ((tablesearch.sqlupdatesraw != null && tablesearch.sqlupdatesraw.Count > 0) || !String.IsNullOrEmpty(tablesearch.sqlupdate))
                                                    {
                                                        bModeFindReplaceCheckTypeDates = true;
                                                        break;
                                                    }
                                                }
                                            }

                                            // With deleteallcounts, one delete of every count row
                                            // under the current search name replaces the per-table
                                            // deletes below.
                                            if (search.deleteallcounts)
                                            {
                                                String s1 = clsGlobal.variables.GetStringValue("search name");
                                                clsQuery deleteall = new clsQuery();
                                                const String possibleerror = "dc (pre) all";
                                                deleteall.Name = CreateUniqueTruncatedName(possibleerror, possibleerror.Length + 2);
                                                deleteall.Sql = @"delete from [" + sCountTable + @"] where [Name] = '" + clsGlobal.Quote(s1) + @"'";
                                                deleteall.SourceDatabase = search.destinationdatabase;
                                                deleteall.DestinationDatabase = search.destinationdatabase;
                                                if (search.sqldeletecountspre == null)
                                                {
                                                    search.sqldeletecountspre = new System.Collections.Generic.List<clsQuery>();
                                                }
                                                search.sqldeletecountspre.Add(deleteall);
                                            }

                                            foreach (clsSearch tablesearch in search.tablesearches)
                                            {
                                                // Each table gets a unique truncated sub-name. Its
                                                // select is written as "(pre)" in replace mode and
                                                // as "(final)" otherwise, followed by its count
                                                // delete and a count appended to the counts table.
                                                String subname = CreateUniqueTruncatedName(tablesearch.table, FindReplaceTruncatedNameLength);
                                                if (!String.IsNullOrEmpty(tablesearch.sqlselect))
                                                {
                                                    clsQuery q = new clsQuery();
                                                    q.Name = (bModeFindReplaceCheckTypeDates ? subname + " (pre)" : subname + " (final)");
                                                    q.Sql = tablesearch.sqlselect;
                                                    q.DestinationDatabase = search.destinationdatabase;
                                                    if (search.sqlselectspre == null)
                                                    {
                                                        search.sqlselectspre = new System.Collections.Generic.List<clsQuery>();
                                                    }
                                                    search.sqlselectspre.Add(q);
                                                    // finalize the count query: note that no attention is paid the destination database when the count is determined,
                                                    // subsequently we are counting results here in this database
                                                    if (!string.IsNullOrEmpty(tablesearch.sqlcountpre))
                                                    {
                                                        if (!search.deleteallcounts)
                                                        {
                                                            clsQuery d = new clsQuery();
                                                            d.Name = "dc (pre) " + subname;
                                                            d.Sql = tablesearch.sqldeletecount;
                                                            d.SourceDatabase = search.destinationdatabase;
                                                            d.DestinationDatabase = search.destinationdatabase;
                                                            if (search.sqldeletecountspre == null)
                                                            {
                                                                search.sqldeletecountspre = new System.Collections.Generic.List<clsQuery>();
                                                            }
                                                            search.sqldeletecountspre.Add(d);
                                                        }

                                                        clsQuery c = new clsQuery();
                                                        c.Name = "count (pre) " + subname;
                                                        c.Sql = tablesearch.sqlcountpre;
                                                        c.DestinationDatabase = search.destinationdatabase;
                                                        c.Table = sCountTable;
                                                        c.Append = "1"; // the first time the results may not exist yet, but all others after that are appends, the output query always creates the table
                                                        if (search.sqlcountspre == null)
                                                        {
                                                            search.sqlcountspre = new System.Collections.Generic.List<clsQuery>();
                                                        }
                                                        search.sqlcountspre.Add(c);
                                                    }
                                                }
                                                // In replace mode each table also gets disable and
                                                // enable trigger queries, and its updates: the
                                                // constructed update if there is one, otherwise one
                                                // per raw field update. A post select, a post count
                                                // and a final select follow.
                                                if (bModeFindReplaceCheckTypeDates)
                                                {
                                                    clsQuery queryDisableTrigger = new clsQuery();
                                                    queryDisableTrigger.Name = ("dt " + subname);
                                                    queryDisableTrigger.Sql = ("alter table \"" + tablesearch.table + "\" disable all triggers");
                                                    if (search.disabletriggers == null)
                                                    {
                                                        search.disabletriggers = new List<clsQuery>();
                                                    }
                                                    search.disabletriggers.Add(queryDisableTrigger);

                                                    clsQuery queryEnableTrigger = new clsQuery();
                                                    queryEnableTrigger.Name = ("et " + subname);
                                                    queryEnableTrigger.Sql = ("alter table \"" + tablesearch.table + "\" enable all triggers");
                                                    if (search.enabletriggers == null)
                                                    {
                                                        search.enabletriggers = new List<clsQuery>();
                                                    }
                                                    search.enabletriggers.Add(queryEnableTrigger);

                                                    if (!String.IsNullOrEmpty(tablesearch.sqlupdate))
                                                    {
                                                        clsQuery u = new clsQuery();
                                                        u.Name = CreateUniqueTruncatedName("update " + tablesearch.table, FindReplaceTruncatedNameLength);
                                                        u.Sql = tablesearch.sqlupdate;
                                                        if (search.sqlupdates == null)
                                                        {
                                                            search.sqlupdates = new System.Collections.Generic.List<clsQuery>();
                                                        }
                                                        search.sqlupdates.Add(u);
                                                    }
                                                    else
                                                    {
                                                        if (tablesearch.sqlupdatesraw != null)
                                                        {
                                                            foreach (String update in tablesearch.sqlupdatesraw)
                                                            {
                                                                clsQuery u = new clsQuery();
                                                                u.Name = CreateUniqueTruncatedName("update " + tablesearch.table, FindReplaceTruncatedNameLength);
                                                                u.Sql = update;
                                                                if (search.sqlupdates == null)
                                                                {
                                                                    search.sqlupdates = new System.Collections.Generic.List<clsQuery>();
                                                                }
                                                                search.sqlupdates.Add(u);
                                                            }
                                                        }
                                                    }
                                                    if (!String.IsNullOrEmpty(tablesearch.sqlselect))
                                                    {
                                                        clsQuery q = new clsQuery();
                                                        q.Name = subname + " (post)";
                                                        q.Sql = tablesearch.sqlselect;
                                                        q.DestinationDatabase = search.destinationdatabase;
                                                        if (search.sqlselectspost == null)
                                                        {
                                                            search.sqlselectspost = new System.Collections.Generic.List<clsQuery>();
                                                        }
                                                        search.sqlselectspost.Add(q);
                                                        if (!String.IsNullOrEmpty(tablesearch.sqlcountpost))
                                                        {
                                                            clsQuery c = new clsQuery();
                                                            c.Name = "count (post) " + subname;
                                                            c.Sql = tablesearch.sqlcountpost;
                                                            c.DestinationDatabase = search.destinationdatabase;
                                                            c.Table = sCountTable;
                                                            c.Append = "1"; // the first time the results may not exist yet, but all others after that are appends, the output query always creates the table
                                                            if (search.sqlcountspost == null)
                                                            {
                                                                search.sqlcountspost = new System.Collections.Generic.List<clsQuery>();
                                                            }
                                                            search.sqlcountspost.Add(c);
                                                        }
                                                        clsQuery f = new clsQuery();
                                                        f.Name = subname + " (final)";
                                                        f.Sql = tablesearch.sqlselect;
                                                        f.DestinationDatabase = search.destinationdatabase;
                                                        if (search.sqlselectsfinal == null)
                                                        {
                                                            search.sqlselectsfinal = new System.Collections.Generic.List<clsQuery>();
                                                        }
                                                        search.sqlselectsfinal.Add(f);
                                                    }
                                                }
                                            }

                                            // Every generated search script switches off list-view
                                            // updates first.
                                            clsControlParameterElement cpe = new clsControlParameterElement();
                                            cpe.Parameter = sControlParameterUpdateQueriesListview;
                                            cpe.Value = "0";
                                            search.generatedmastersequence.AddControlParameterToMasterSequence(cpe, true, search.name);

                                            // create commit/rollback and insert/update; executing null queries is simply skipped
                                            if (bModeFindReplaceCheckTypeDates)
                                            {
                                                // In replace mode the script order is: begin
                                                // transaction, disable triggers, pre selects, count
                                                // deletes, pre counts, updates, post selects, post
                                                // count deletes, post counts, commit or rollback,
                                                // enable triggers, final selects. Otherwise only the
                                                // pre selects, deletes and counts are written. The
                                                // begin and commit/rollback queries are later
                                                // handled by the transaction branch of the query
                                                // case.
                                                clsQuery bt = new clsQuery();
                                                bt.Name = "begin transaction";
                                                bt.Sql = "begin transaction";
                                                AddQueryToMasterSequence(search.generatedmastersequence, bt, true, search.name);

                                                // dt stmts
                                                AddQueriesToMasterSequence(search.generatedmastersequence, search.disabletriggers, true, search.name);
                                            }
                                            AddQueriesToMasterSequence(search.generatedmastersequence, search.sqlselectspre, true, search.name);
                                            AddQueriesToMasterSequence(search.generatedmastersequence, search.sqldeletecountspre, true, search.name);
                                            AddQueriesToMasterSequence(search.generatedmastersequence, search.sqlcountspre, true, search.name);

                                            if (bModeFindReplaceCheckTypeDates)
                                            {
                                                AddQueriesToMasterSequence(search.generatedmastersequence, search.sqlupdates, true, search.name);
                                                AddQueriesToMasterSequence(search.generatedmastersequence, search.sqlselectspost, true, search.name);
                                                AddQueriesToMasterSequence(search.generatedmastersequence, search.sqldeletecountspost, true, search.name);
                                                AddQueriesToMasterSequence(search.generatedmastersequence, search.sqlcountspost, true, search.name);

                                                clsQuery r = new clsQuery();
                                                // overridden by option in Unit Test dialog
                                                if (clsGlobal.bFindReplaceReleaseBuild)
                                                {
                                                    // A release build commits. Any other build shows an
                                                    // alert and ends the script with a rollback, so its
                                                    // updates are only previewed.
                                                    r.Name = "commit";
                                                    r.Sql = "commit";
                                                }
                                                else
                                                {
                                                    MessageBox.Show("ALERT - not release build of MasterSequencer is running (search and replace)");
                                                    r.Name = "rollback";
                                                    r.Sql = "rollback";
                                                }
                                                AddQueryToMasterSequence(search.generatedmastersequence, r, true, search.name);

                                                // et stmts
                                                AddQueriesToMasterSequence(search.generatedmastersequence, search.enabletriggers, true, search.name);

                                                AddQueriesToMasterSequence(search.generatedmastersequence, search.sqlselectsfinal, true, search.name);
                                            }
                                            savegeneratedmastersequence = true;
                                        }
                                    }
                                }
                                else if (me.Find.SetFlag == "1")
                                {
                                    // Adds the do-not-create-empty-table flag, with the element's
                                    // value, to the current search's script.
                                    AddFlagToMasterSequence(search.generatedmastersequence, sControlParameterDoNotCreateEmptyTable, me.Find.SetFlagDoNotCreateEmptyTable, true);
                                }
                                else if (me.Find.NewReplaceUpdate == "1")
                                {
                                    // A replace update reuses the latest table search when its
                                    // table matches the target, ignoring case. The target is the
                                    // this-table variable or the element's Table. Otherwise a new
                                    // table search is added. Either way, its update-field list is
                                    // reset.
                                    if (search == null)
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - NewReplaceUpdate - search object has not been initialized in parent of loop");
                                    }
                                    bool bNewReplaceUpdate = false;
                                    clsSearch newsearch = null;
                                    String thisTable = clsGlobal.variables.GetStringValue(sParameterThisTable);
                                    if (search.tablesearches == null)
                                    {
                                        search.tablesearches = new List<clsSearch>();
                                        newsearch = new clsSearch();
                                        newsearch.table = (me.Find.ThisTable == "1" ? thisTable : me.Find.Table);
                                        bNewReplaceUpdate = true;
                                    }
                                    else
                                    {
                                        clsSearch existing = search.tablesearches[search.tablesearches.Count - 1];
                                        if ((me.Find.ThisTable == "1" && existing.table.ToUpper() == thisTable.ToUpper()) || (me.Find.ThisTable != "1" && existing.table.ToUpper() == me.Find.Table.ToUpper()))
                                        {
                                            newsearch = existing;
                                        }
                                        else
                                        {
                                            newsearch = new clsSearch();
                                            newsearch.table = (me.Find.ThisTable == "1" ? thisTable : me.Find.Table);
                                            bNewReplaceUpdate = true;
                                        }
                                    }
                                    newsearch.updatefields = new List<clsUpdateField>();
                                    if (bNewReplaceUpdate)
                                    {
                                        search.tablesearches.Add(newsearch);
                                    }
                                }
                                else if (me.Find.ReplaceField == "1")
                                {
                                    if ((search == null) || (search.tablesearches == null) || (search.tablesearches.Count == 0))
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - ReplaceField - list of searches in search object has not been initialized");
                                    }
                                    clsSearch existing = search.tablesearches[search.tablesearches.Count - 1];
                                    if (existing == null)
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - ReplaceField - search object of current table has not been initialized");
                                    }
                                    // Adds one field to replace, with a clone of the element's
                                    // replacement value, to the latest table search.
                                    clsUpdateField onef = new clsUpdateField();
                                    onef.Field = me.Find.Field;
                                    onef.Value = me.Find.ReplaceValue.Clone();
                                    if (existing.updatefields == null)
                                    {
                                        existing.updatefields = new List<clsUpdateField>();
                                    }
                                    existing.updatefields.Add(onef);
                                }
                                else if (me.Find.ReplaceConstructUpdate == "1")
                                {
                                    if ((search == null) || (search.tablesearches == null) || (search.tablesearches.Count == 0))
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - ReplaceConstructUpdate - list of searches in search object has not been initialized");
                                    }
                                    clsSearch existing = search.tablesearches[search.tablesearches.Count - 1];
                                    if (existing == null)
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - ReplaceConstructUpdate - search object of current table has not been initialized");
                                    }
                                    if (existing.updatefields == null)
                                    {
                                        throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - ReplaceConstructUpdate - update fields list of current table is missing");
                                    }

                                    // skip primary key fields
                                    bool skipPrimaryKeyField = false;

                                    System.Collections.Generic.List<clsParameter> parameters = new System.Collections.Generic.List<clsParameter>();
                                    clsParameter p1 = new clsParameter();
                                    p1.Name = sParameterThisTable;
                                    p1.Value = existing.table;
                                    parameters.Add(p1);
                                    // The where text comes from the element's Where expression for
                                    // this table, combined with the filter by AND. If it is empty,
                                    // the update gets no where clause and covers every row.
                                    String wh = me.Find.Where.Expression(parameters, null);
                                    if (!string.IsNullOrEmpty(wh) && !string.IsNullOrEmpty(search.filter))
                                        wh = "(" + wh + ") and (" + search.filter + ")";
                                    existing.sqlupdate = "update " + existing.table + " set ";
                                    bool first = true;
                                    foreach (clsUpdateField onef in existing.updatefields)
                                    {
                                        // Setting a primary-key field is refused unless
                                        // UpdatePrimaryKeyField is "1". The update is dropped and
                                        // the table's select and count are cleared, so the script
                                        // writer emits neither for this table.
                                        if (clsTableSchema.IsPrimaryKeyField(existing.table, onef.Field, search.primarykeys) && me.Find.UpdatePrimaryKeyField != "1")
                                        {
                                            skipPrimaryKeyField = true;
                                            existing.sqlselect = "";
                                            existing.sqlcount = "";
                                            break;
                                        }
                                        if (!first)
                                        {
                                            existing.sqlupdate += ",";
                                        }
                                        first = false;
                                        String what = "\"" + onef.Field + "\" = ";
                                        existing.sqlupdate += what;
                                        // don't quote a number value
                                        if (onef.Value == null)
                                        {
                                            throw new Exception("clsMasterSequencer::MasterSequencer - ElementTypeFind - ReplaceConstructUpdate - Value for setting field " + onef.Field + " is null.");
                                        }
                                        // A constant is written unquoted for number values and in
                                        // single quotes otherwise, e.g. "STATUS" = 'OPEN'. Without
                                        // a constant, the value's query is built and inserted in
                                        // parentheses as a subquery.
                                        if ((onef.Value.Constant != null) && (onef.Value.Constant.Length > 0))
                                        {
                                            if (onef.Value.Type == "number")
                                            {
                                                existing.sqlupdate += clsGlobal.Quote(onef.Value.Constant);
                                            }
                                            else
                                            {
                                                existing.sqlupdate += "'" + clsGlobal.Quote(onef.Value.Constant) + "'";
                                            }
                                        }
                                        else
                                        {
                                            if (onef.Value.Query == null)
                                            {
                                                throw new Exception("clsMasterSequencer::MasterSequencer - ElementTypeFind - ReplaceConstructUpdate - Missing constant or query for updating Value of field " + onef.Field);
                                            }
                                            String massaged = onef.Value.Query.SimpleBuild(parameters);
                                            existing.sqlupdate += "(" + massaged + ")";
                                        }
                                    }

                                    if (skipPrimaryKeyField)
                                    {
                                        existing.sqlupdate = null;
                                    }
                                    else if (!string.IsNullOrEmpty(wh))
                                    {
                                        existing.sqlupdate += " where " + wh;
                                    }
                                }
                                else
                                {
                                    throw new Exception("Error in clsMasterSequencer::MasterSequencer - sElementTypeFind - could not determine action");
                                }
                            }
                            else
                            {
                                throw new Exception("Error in clsMasterSequencer::MasterSequencer - Find master element is null");
                            }
                            break;
                        }
                    case sElementTypeQueryBuilder:
                        {
                            if (me.QueryBuilder != null)
                            {
                                // A new query is named and built with the current table as its
                                // only parameter, or with none when no table is set. If building
                                // leaves no status, its name, SQL and destination are published
                                // for a later append-query action.
                                if (me.QueryBuilder.NewQuery == "1")
                                {
                                    System.Collections.Generic.List<clsParameter> parameters = null;
                                    if (!String.IsNullOrEmpty(clsGlobal.variables.GetStringValue(sParameterThisTable)))
                                    {
                                        parameters = new System.Collections.Generic.List<clsParameter>();
                                        clsParameter p = new clsParameter();
                                        p.Name = sParameterThisTable;
                                        p.Value = clsGlobal.variables.GetStringValue(sParameterThisTable);
                                        parameters.Add(p);
                                    }
                                    me.QueryBuilder.SetName(parameters, null);
                                    me.QueryBuilder.SimpleBuild(parameters);
                                    if (String.IsNullOrEmpty(me.QueryBuilder.Status))
                                    {
                                        clsGlobal.variables.SetValue(sParameterName, me.QueryBuilder.Name);
                                        clsGlobal.variables.SetValue(sElementTypeQuery, me.QueryBuilder.Query);
                                        clsGlobal.variables.SetValue("destination database", me.QueryBuilder.DestinationDatabase);
                                    }
                                }
                            }
                            else
                            {
                                throw new Exception("Error in clsMasterSequencer::MasterSequencer - Query Builder master element is null");
                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                // A postcondition is added for every element not skipped as report-only: success
                // when sError is empty, failure otherwise.
                if (!bReportOnly)
                {
                    if (String.IsNullOrEmpty(sError))
                    {
                        AddSuccessPostcondition(me);
                    }
                    else
                    {
                        AddFailPostcondition(me);
                    }
                }

                #region lexical substitution
                // restore original sql after run
                if ((me != null) && (me.Query != null))
                {
                    // Writes back the SQL saved before substitution.
                    me.Query.Sql = originalQuery;
                }
                #endregion

                // Counted only for elements that got this far; precondition, category and filter
                // skips never reach it.
                nRunIndex++;

                // Update master element query status style - but NOT for Find/Replace !
                if (String.Compare(me.Type, sElementTypeFind) != 0)
                {
                    timestampStop = DateTime.Now;
                    var elementStatusInstance = new clsElementStatus(timestampStart, timestampStop, clsUtility.currentDatabaseName, statusString, sError);

                    if (me.ElementStatusList == null)
                    {
                        me.ElementStatusList = new clsElementStatusList();
                    }
                    ArrayList elementStatusList = new ArrayList();
                    if (me.ElementStatusList.ElementStatus != null)
                    {
                        elementStatusList.AddRange(me.ElementStatusList.ElementStatus);
                    }
                    elementStatusList.Add(elementStatusInstance);
                    me.ElementStatusList.ElementStatus = new clsElementStatus[elementStatusList.Count];
                    for (int i = 0; i < elementStatusList.Count; ++i)
                    {
                        me.ElementStatusList.ElementStatus[i] = (clsElementStatus)elementStatusList[i];
                    }
                }

                try
                {
                    // Errors from the status display are ignored, so a UI failure does not end the
                    // run.
                    if (!quickRun)
                    {
                        OnUpdateStatusDisplay();
                    }
                }
                catch (Exception ex)
                {
                }

                // save xml when moving on to a different group
                if (previousGroupName != null && groupName != null)
                {
                    bool save_xml = false;
                    if (previousGroupName.Length == 0)
                    {
                        previousGroupName = groupName;
                    }
                    else if (!previousGroupName.Equals(groupName))
                    {
                        previousGroupName = groupName;
                        save_xml = true;
                    }
                    if (save_xml)
                        SaveDuringRunXML();
                }

            } // no more master elements

            // rollback last item in the sequence - if transaction is still around
            if ((transaction != null) && (transaction.Connection != null))
            {
                transaction.Rollback();
                clsGlobal.LogPostTransaction("clsMasterSequencer::MasterSequencer", "rollback for any transaction not committed", transaction);
                transaction.Dispose();
                transaction = null;
            }

            // save the generated master sequence scripts
            if ((!bStop) && (clsGlobal.generatedmastersequences != null) && savegeneratedmastersequence)
            {
                foreach (clsGeneratedMasterSequence generatedSequence in clsGlobal.generatedmastersequences)
                {
                    generatedSequence.SaveXML();
                }
            }

            // non-quick run means save this run to the xml file
            if ((!reportonly) && (!quickRun))
            {
                // Statuses are copied back to the master sequence only for full runs, neither
                // report-only nor quick.
                CopyQueryStatusToMasterSequence(); // copy final query status to master file, except when quick run
            }

            clearAllMasterInProgress();
            GC.Collect();

            // A finished run sets progress to 1 of 1 and shows the final message, which control
            // parameters may have changed. A stopped run shows "Stopped" instead.
            if (!bStop)
            {
                OnProgressAllPercentage(1, 1);
                IncrementProgress();
                if (!String.IsNullOrEmpty(finalmessage))
                {
                    OnStatus(finalmessage);
                }
            }
            else
            {
                OnStatus("Stopped");
            }
        }
        // end function MasterSequencer
    } // end class clsMasterSequencer
} // end namespace
