/*
 * Audits compare records held in two Oracle databases, RCM and MELRADEX, for loops, tags, their
 * revisions, wiring panels and strips. Each discrepancy is collected as a Recommendation in the
 * shared static AuditResult, which the main entry points such as AuditLoops, AuditTags,
 * AuditTagRevisionsEN and AuditPanel replace with a fresh audit object of the right type before
 * their sub-audits run. The Add…Recommendation helpers cast AuditResult to the type they expect,
 * so the entry point must create that object first. Progress text and percentage sit in static
 * fields that callers poll, and DebugMessage works as a first-in, first-out queue. Ignore settings
 * are per-object bit masks, read by IsAuditIgnored and written by SetIgnoreAudit and
 * UnsetIgnoreAudit.
 */
using System;
using System.Collections;
using System.Data.OracleClient;


namespace BeaconRCM
{
    /// <summary>
    /// contains the methods to audit Loops and Tags between the RCM and MELRADEX databases.
    /// </summary>
    public class AuditUtility
    {
        public static int breakOnRCMLoopID = 0;
        public static int breakOnMELRADEXLoopID = 0;
        public static string breakOnLoopName = "";
        /// <summary>
        /// Upper bound given to SearchFilterTagRevision.MaxCount in the two tag revision date
        /// audits, so each of their RCM searches may return up to one million revisions in a single
        /// result list.
        /// </summary>
        private const int MAX_LARGE_AUDIT_COUNT = 1000000;

        #region message boxes
        // default path name
        public const string NUnitMessageBoxExe = @"C:\GaltaTec\src\NUnitMessageBox\bin\Debug\NUnitMessageBox.exe";
        public const string AuditCompleteMessage = "Audit Has Completed!";

        /// <summary>
        /// Launches NUnitMessageBoxExe as a separate process, with the message as its command-line
        /// argument string, and blocks the calling thread. With a positive timeout the argument
        /// gains a "/timeout N" prefix and the wait is capped at N seconds, converted through
        /// TimeSpan to milliseconds, so a timeout of 5 waits at most 5000 ms. With zero or a
        /// negative timeout the call waits until the process exits.
        /// </summary>
        public static void MessageBox(string message, int timeout)
        {
            if (timeout > 0)
            {
                // WaitForExit with a limit returns once the limit passes even if the process is
                // still running. Its bool result is discarded, so the caller cannot tell a closed
                // box from an expired wait.
                System.Diagnostics.Process.Start(NUnitMessageBoxExe, "/timeout " + timeout + " " + message).WaitForExit((int)TimeSpan.FromSeconds(timeout).TotalMilliseconds);
            }
            else
            {
                System.Diagnostics.Process.Start(NUnitMessageBoxExe, message).WaitForExit();
            }
        }
        #endregion

        #region Audit Progress
        /// <summary>
        /// get the the audit progress
        /// </summary>
        private static string auditProgressMessage = "";
        /// <summary>
        /// Percentage written by the audits and read through AuditProgress. Each audit scales it in
        /// its own way. LoopDeletedAddedAudit spreads 0 to 100 over the RCM loops plus the MELRADEX
        /// loops. AuditTagRevisionsEN maps its RCM phase onto 0 to 25 and its MELRADEX phase onto
        /// 25 to 100. The panel and strip audits restart from a row fraction at each step.
        /// </summary>
        private static double auditProgress = 0;
        /// <summary>
        /// Seven audit categories. Because no values are given, their underlying ints run from 0 to
        /// 6 in declaration order.
        /// </summary>
        public enum AuditTypes
        {
            Loop,
            LoopRevision,
            Tag,
            TagRevision,
            Panel,
            Strip,
            PanelStripRevision
        }

        public static double AuditProgress
        {
            get { return auditProgress; }
        }

        /// <summary>
        /// returns the name of the current audit being in progress
        /// </summary>
        public static string AuditProgressMessage
        {
            // Returns the step text the running audit last wrote. Every audit overwrites the same
            // static field, so only the most recent step is visible.
            get { return auditProgressMessage; }
        }
        #endregion

        #region properties
        /// <summary>
        /// Backing list for DebugMessage. Either accessor creates it on first use, so neither ever
        /// works on a null list.
        /// </summary>
        private static ArrayList debugMessageQ;
        // return the debug messages as a string
        public static string DebugMessage
        {
            // Reading DebugMessage dequeues: it removes and returns the oldest queued message, or
            // null when the queue is empty. Setting it appends to the end. For example, after
            // setting "a" and then "b", three reads return "a", "b" and null.
            get
            {
                if (debugMessageQ == null)
                {
                    debugMessageQ = new ArrayList();
                }

                if (debugMessageQ.Count > 0)
                {
                    string msg = (string)debugMessageQ[0];
                    // Removing index 0 shifts every later entry down one place, which keeps the
                    // oldest message at the front for the next read.
                    debugMessageQ.RemoveAt(0);
                    return msg;
                }
                else
                    return null;
            }
            set
            {
                if (debugMessageQ == null)
                {
                    debugMessageQ = new ArrayList();
                }
                debugMessageQ.Add(value);
            }
        }
        // the audit result object
        static private Audit auditResult;
        /// <summary>
        /// Holds the result of the current audit. The main entry points assign a new audit object
        /// here, and every helper that records a problem casts this value to the audit type it
        /// expects. A helper called while another audit type is stored therefore throws
        /// InvalidCastException.
        /// </summary>
        static public Audit AuditResult
        {
            get { return auditResult; }
            set { auditResult = value; }
        }

        // return an array of atrings containing audit related errors
        static private ArrayList auditErrors = new ArrayList();
        static public ArrayList AuditErrors
        {
            get { return auditErrors; }
        }
        #endregion

        #region Loop Audit

        #region Loop Audit Public

        /// <summary>
        /// Runs the loop audit over the widest possible range, DateTime.MinValue to
        /// DateTime.MaxValue.
        /// </summary>
        public static void AuditLoops()
        {
            AuditLoops(DateTime.MinValue, DateTime.MaxValue);
        }

        /**     
         *  CheckMELRADEXLoopTags
         *  
         *  Ensure that all database tags are in the proper loop.
         *  New tags may have been added to an existing loop or existing tags may have 
         *  been assigned to a new loop.
         */
        public static void CheckMELRADEXLoopTags(Loop loop)
        {
            // Flags the loop with "no tags in MELRADEX" when its linked MELRADEX loop has no
            // associated tags. Otherwise it looks up the RCM counterpart of each MELRADEX tag by
            // MELRADEX tag id and compares the names. The recommendation goes straight into the
            // LoopAudit, so the loop's ignore bits, deleted state and "@" suffix are not consulted
            // as they are in AddLoopRecommendation. The enum member name Audit_Message is the
            // section key passed to GetConfigValue.
            string msg = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();
            ArrayList tagList = MELRADEXDatabaseInterface.GetAssociatedTags(loop.MELRADEXLoopID);

            // Requires AuditResult to hold a LoopAudit, so a caller must create one before calling
            // this method.
            LoopAudit myResult = (LoopAudit)AuditResult;

            // A loop with no tags in MELRADEX is flagged. For loops with tags, the missing and misnamed
            // counts are tallied but not recorded.
            if (tagList.Count == 0)
            {
                Recommendation rec = new Recommendation();
                rec.Problem = ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_has_no_tags_in_MELRADEX.ToString();
                rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_has_no_tags_in_MELRADEX.ToString());
                // The key is the literal 9, not the enum value cast to int as in
                // AddLoopRecommendation.
                rec.ErrorMessageKey = 9;
                myResult.AddInvalidLoop(loop, rec);
            }
            else
            {
                Tag connectedTag;

                int missingLoopTagCount = 0;
                int misNamedTagCount = 0;
                // verify that the loops tags reside within the already established loop.
                // see if we can find tags that have been added to the loop or tags that 
                // were added to this loop after the fact
                foreach (Tag tag in tagList)
                {
                    connectedTag = null;
                    // A lookup that throws with the "unable to locate tag" text is treated as not
                    // found and leaves connectedTag null. Any other exception is rethrown as a new
                    // exception whose message carries this method's name in front of the original
                    // message.
                    try
                    {
                        connectedTag = DatabaseUtility.GetTagByMELRADEXTagID(tag.MELRADEXTagID);
                    }
                    catch (Exception e)
                    {
                        if (!(e.Message.Contains("DatabaseUtility::GetTagByMELRADEXTagID(int melradexTagID) - unable to locate tag with MELRADEX tag id")))
                            throw new Exception("AuditUtility::CheckMELRADEXLoopTags - " + e.Message);
                    }

                    string rcmTagName;
                    string melradexTagName;

                    if (connectedTag == null)
                    {
                        missingLoopTagCount++;
                    }
                    else
                    {
                        rcmTagName = TagUtility.GetName(connectedTag);
                        melradexTagName = TagUtility.GetName(tag);
                        // The third argument makes the comparison case-insensitive, so "FT-101"
                        // and "ft-101" count as the same tag name.
                        if (string.Compare(rcmTagName, melradexTagName, true) != 0)
                        {
                            misNamedTagCount++;
                        }
                    }
                }
            }
        }

        #region LoopNameChangedInMELRADEXAudit
        /// <summary>
        /// Reads every MELRADEX loop that appears as an as-built item in scope_item_relation,
        /// optionally limited by chg_date. Its name is compared exactly, without trimming, with the
        /// RCM loop linked to its MELRADEX id. Differences are added directly with key 1 instead of
        /// through AddLoopRecommendation, so ignore bits, deleted state and "@" suffixes are not
        /// checked here.
        /// </summary>
        private static void LoopNameChangedInMELRADEXAudit(
            DateTime startDate,
            DateTime endDate)
        {
            string msg = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            // get the loop table id!!
            string sql;
            sql = "select table_id from table_list where table_name = 'LOOP'";
            // ExecuteScalar returns the Oracle NUMBER boxed as a decimal, so the value is unboxed
            // to decimal before it is narrowed to int. This needs a matching table_list row,
            // because a null result makes the unboxing throw.
            int loopTableID = (int)(decimal)DatabaseUtility.ExecuteScalar(sql, DatabaseUtility.ConnectToMELRADEX());

            // The base query already has a WHERE clause from its subquery condition, so the date
            // bounds below are appended with " and ".
            sql = "select loop_name, loop_id from loop where loop_id in " +
                "(select asbuilt_item_id1 from scope_item_relation where table_id = " + loopTableID + ")";

            string startQuery = "";
            string endQuery = "";
            // GenerateDateTimeSQLString fills the two ref strings. An empty string means that
            // bound is left out, and the Length checks below use this to decide what to append.
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startQuery, ref endQuery);

            if (startQuery.Length > 0) sql += " and " + startQuery;
            if (endQuery.Length > 0) sql += " and " + endQuery;

            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                string loopName = DatabaseUtility.DbString(reader, "loop_name");
                int loopID = DatabaseUtility.DbInt(reader, "loop_id");
                // MELRADEX loops that no RCM loop links to are returned as null here and skipped
                // by the test below.
                Loop rcmLoop = DatabaseUtility.GetLoopByMELRADEXLoopID(loopID);

                // MELRADEX loops with no linked RCM loop are skipped.
                if (rcmLoop == null)
                    continue;  // There is no linked RCM loop record

                // Check if there is a difference in the loop name
                if (!LoopUtility.GetName(rcmLoop).Equals(loopName))
                {
                    // The loop name has been modified in MELRADEX!
                    Recommendation rec = new Recommendation();
                    rec.Problem = ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_name_has_changed_in_MELRADEX.ToString();
                    rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_name_has_changed_in_MELRADEX.ToString());
                    // Key 1 is set as a literal, matching the number used for renamed panels and
                    // strips later in this class.
                    rec.ErrorMessageKey = 1;
                    ((LoopAudit)AuditResult).AddInvalidLoop(rcmLoop, rec);
                }
            }
            reader.Close();
        }
        #endregion
        #endregion

        /// <summary>
        /// Records a loop problem unless the loop's suffix contains the "@" wildcard, the loop is
        /// not in the NotDeleted state, or the loop's IgnoreAudit mask has the bit numbered by the
        /// message key. For example, a key whose value is 3 is ignored when IgnoreAudit has bit 3
        /// set (value 8), and then only a debug message is queued. IsAuditIgnored throws for key
        /// values outside 0 to 31.
        /// </summary>
        private static void AddLoopRecommendation(Loop loop, ConfigurationUtility.LoopAuditErrorMessageKeys msg)
        {
            string auditMessage = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            // Loops whose suffix contains "@" are never recorded by this helper, whichever message
            // key is passed.
            if (loop.LoopSuffix.Contains("@")) return;
            // Loops parsed from MELRADEX pass through this helper too, so they are recorded only
            // if the parser left them in the NotDeleted state.
            if (loop.DeletedState != (int)DatabaseUtilityConstant.DeletedState.NotDeleted) return;

            if (!IsAuditIgnored(loop.IgnoreAudit, (int)msg))
            {
                Recommendation rec = new Recommendation();
                rec.Problem = msg.ToString();
                // The Action text is the configured value stored under the key's name in the
                // Audit_Message section, and the key's int value becomes ErrorMessageKey.
                rec.Action = ConfigurationUtility.GetConfigValue(auditMessage, msg.ToString());
                rec.ErrorMessageKey = (int)msg;
                LoopAudit rcmAudit = (LoopAudit)AuditResult;
                rcmAudit.AddInvalidLoop(loop, rec);
            }
            else
            {
                // An ignored audit leaves no recommendation, only this queued debug line.
                DebugMessage = "Loop " + LoopUtility.GetName(loop) + " has " + msg.ToString() + " audit ignored.";
            }
        }
        /// <summary>
        /// Same pattern for tags, but without any deleted-state or wildcard test. Callers that need
        /// those exclusions filter first, as AuditTags does for its RCM tags.
        /// </summary>
        private static void AddTagRecommendation(Tag tag, ConfigurationUtility.TagAuditErrorMessageKeys msg)
        {
            string auditMessage = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            if (!IsAuditIgnored(tag.IgnoreAudit, (int)msg))
            {
                Recommendation rec = new Recommendation();
                rec.Problem = msg.ToString();
                rec.Action = ConfigurationUtility.GetConfigValue(auditMessage, msg.ToString());
                rec.ErrorMessageKey = (int)msg;
                TagAudit rcmAudit = (TagAudit)AuditResult;
                rcmAudit.AddInvalidTag(tag, rec);
            }
            else
            {
                DebugMessage = "Tag " + TagUtility.GetName(tag) + " has " + msg.ToString() + " audit ignored.";
            }
        }
        /// <summary>
        /// Tag revision variant. Only the ignore bit is tested before the revision is added to the
        /// TagRevisionAudit held in AuditResult.
        /// </summary>
        private static void AddTagRevisionRecommendation(TagRevision tagRevision, ConfigurationUtility.TagRevisionAuditErrorMessageKeys msg)
        {
            string auditMessage = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            if (!IsAuditIgnored(tagRevision.IgnoreAudit, (int)msg))
            {
                Recommendation rec = new Recommendation();
                rec.Problem = msg.ToString();
                rec.Action = ConfigurationUtility.GetConfigValue(auditMessage, msg.ToString());
                rec.ErrorMessageKey = (int)msg;
                TagRevisionAudit rcmAudit = (TagRevisionAudit)AuditResult;
                rcmAudit.AddInvalidTagRevision(tagRevision, rec);
            }
            else
            {
                DebugMessage = "Tag Revision" + tagRevision.RevisionNumber + " has " + msg.ToString() + " audit ignored.";
            }
        }
        /// <summary>
        /// Loop revision variant, which records into a LoopRevisionAudit. Like the tag revision
        /// helper, it checks only the ignore bit.
        /// </summary>
        private static void AddLoopRevisionRecommendation(LoopRevision loopRevision, ConfigurationUtility.LoopRevisionAuditErrorMessageKeys msg)
        {
            string auditMessage = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            if (!IsAuditIgnored(loopRevision.IgnoreAudit, (int)msg))
            {
                Recommendation rec = new Recommendation();
                rec.Problem = msg.ToString();
                rec.Action = ConfigurationUtility.GetConfigValue(auditMessage, msg.ToString());
                rec.ErrorMessageKey = (int)msg;
                LoopRevisionAudit rcmAudit = (LoopRevisionAudit)AuditResult;
                rcmAudit.AddInvalidLoopRevision(loopRevision, rec);
            }
            else
            {
                DebugMessage = "Loop Revision" + loopRevision.RevisionNumber + " has " + msg.ToString() + " audit ignored.";
            }
        }
        /// <summary>
        /// Deleted panels are never recorded. The condition adds the panel when its ignore bit is
        /// clear or when skipIgnore is false, so skipIgnore=false overrides the ignore bits
        /// entirely. Only skipIgnore=true with the bit set leads to the debug message. The
        /// AuditPanel overload without a flag passes false.
        /// </summary>
        private static void AddPanelRecommendation(WiringPanel panel, ConfigurationUtility.PanelAuditErrorMessageKeys msg, bool skipIgnore)
        {
            string auditMessage = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            if (panel.DeletedState != (int)DatabaseUtilityConstant.DeletedState.NotDeleted)
                return;

            if (!IsAuditIgnored(panel.IgnoreAudit, (int)msg) || !skipIgnore)   
            {
                Recommendation rec = new Recommendation();
                rec.Problem = msg.ToString();
                rec.Action = ConfigurationUtility.GetConfigValue(auditMessage, msg.ToString());
                rec.ErrorMessageKey = (int)msg;
                WiringPanelAudit rcmAudit = (WiringPanelAudit)AuditResult;
                rcmAudit.AddInvalidPanel(panel, rec);
            }
            else
            {
                DebugMessage = "Panel " + panel.PanelName + " has " + msg.ToString() + " audit ignored.";
            }
        }
        /// <summary>
        /// Strip variant with the same rule. Strips not in the NotDeleted state return early, and
        /// the ignore bit is honoured only when skipIgnore is true.
        /// </summary>
        private static void AddStripRecommendation(Strip strip, ConfigurationUtility.StripAuditErrorMessageKeys msg, bool skipIgnore)
        {
            string auditMessage = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            if (strip.DeletedState != (int)DatabaseUtilityConstant.DeletedState.NotDeleted)
                return;

            if (!IsAuditIgnored(strip.IgnoreAudit, (int)msg) || !skipIgnore) 
            {
                Recommendation rec = new Recommendation();
                rec.Problem = msg.ToString();
                rec.Action = ConfigurationUtility.GetConfigValue(auditMessage, msg.ToString());
                rec.ErrorMessageKey = (int)msg;
                StripAudit rcmAudit = (StripAudit)AuditResult;
                rcmAudit.AddInvalidStrip(strip, rec);
            }
            else
            {
                DebugMessage = "Strip " + strip.StripName + " has " + msg.ToString() + " audit ignored.";
            }
        }

        #region LoopDeletedAddedAudit
        /// <summary>
        /// Compares loops in three passes. First, each RCM loop edited in the range is checked for
        /// revisions, for its link to a MELRADEX loop, for a renamed MELRADEX loop and for MELRADEX
        /// tags missing from RCM. Second, MELRADEX is scanned for claimed loops whose project item
        /// is gone and for changed MELRADEX loops without a live RCM loop of the same name. Last,
        /// MELRADEX loop names repeated within one project are flagged. Every finding passes
        /// through AddLoopRecommendation, so AuditResult must already hold a LoopAudit.
        /// </summary>
        private static void LoopDeletedAddedAudit(
            DateTime startDate,
            DateTime endDate)
        {
            // set the intitial audit progress values
            auditProgressMessage = "Fetching all modified rcm Loops.";
            auditProgress = 0;

            // This filter only supplies the MELRADEX count below. The RCM search uses a second
            // filter built with the same dates.
            SearchFilterLoop filter = new SearchFilterLoop();
            filter.LastEditStartDate = startDate;
            filter.LastEditEndDate = endDate;
            int rcmProgressMax = 0;
            // Counts the MELRADEX loops that match the edit-date filter. The count is the MELRADEX
            // share of the progress denominator and the "of N" shown during the second pass.
            int melradexProgressMax = filter.CountMELRADEX();

            // retrieve the loop table id
            string sql;
            sql = "select table_id from table_list where table_name = 'LOOP'";
            // The LOOP table id is kept for the claimed-loop query later on, which selects
            // scope_item_relation rows for this table.
            int loopTableID = (int)(decimal)DatabaseUtility.ExecuteScalar(sql, DatabaseUtility.ConnectToMELRADEX());
            DebugMessage = "Got Table ID for loop table: " + loopTableID;

            // retrieve the rcm loops
            SearchFilterLoop searchFilter = new SearchFilterLoop();
            searchFilter.LastEditStartDate = startDate;
            searchFilter.LastEditEndDate = endDate;
            // SearchRCM leaves its matches in DatabaseUtility.SearchResult, which the list below
            // refers to.
            DatabaseUtility.SearchRCM(searchFilter);

            ArrayList loopRevisions;
            ArrayList loops = DatabaseUtility.SearchResult;
            // Walking backwards lets RemoveAt drop a deleted loop without shifting the indices
            // that are still to be visited.
            for (int loopIndex = loops.Count - 1; loopIndex >= 0; loopIndex--)
            {
                Loop rcmLoop = (Loop)loops[loopIndex];
                if (DatabaseUtility.LoopIsDeleted(rcmLoop))
                {
                    loops.RemoveAt(loopIndex);
                }
                // check the the loop has revisions
                loopRevisions = DatabaseUtility.GetLoopRevisions(rcmLoop.LoopID);
                // A null revision list and an empty one are treated the same. Only a wired loop is
                // flagged when it has no revisions.
                if (loopRevisions == null || loopRevisions.Count == 0)
                {
                    // 0 loop revisions... a wired loop should at least be issued
                    if (rcmLoop.IsWired)
                    {
                        AddLoopRecommendation(rcmLoop, ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_has_no_revisions);
                    }
                }
            }
            // the rcm progress max is equal to the number of loops
            rcmProgressMax = loops.Count;
            int rcmProgressCurrent = 0;
            // the max progress value is the number of RCM loops plus the number of MELRADEX loops
            double progressMax = rcmProgressMax + melradexProgressMax;

            OracleDataReader reader = null;

            foreach (Loop rcmLoop in loops)
            {
                // Pre-increment, so the first loop is shown as "1 of N" and the last as "N of N".
                ++rcmProgressCurrent;
                auditProgressMessage = "Beacon RCM Loop Audits - loop " + rcmProgressCurrent + " of " + rcmProgressMax;
                auditProgress = (rcmProgressCurrent / progressMax) * 100;

                Loop melradexLoop = null;
                // get the name of the loop from the result row
                string rcmLoopName = LoopUtility.GetName(rcmLoop);

                auditProgressMessage = "Attempting to get associated loop for RCM loop " + rcmLoopName + ".";

                // A null result means no associated MELRADEX loop was found. In that case the
                // existing link is checked as it stands.
                melradexLoop = MELRADEXDatabaseInterface.GetAssociatedLoop(rcmLoop);
                if (melradexLoop != null)
                {
                    auditProgressMessage = "Found a matching loop for Beacon loop in MELRADEX: " + rcmLoopName + " MELRADEX_ID: " + melradexLoop.MELRADEXLoopID;
                    // then we have a match based on the MELRADEX project id and the loop name

                    if (melradexLoop.MELRADEXLoopID != rcmLoop.MELRADEXLoopID)
                    {
                        // A match under a different MELRADEX id is reported as a merge. The RCM
                        // loop is then relinked to the found id and saved, so the checks that
                        // follow use the new link.
                        AddLoopRecommendation(rcmLoop, ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_has_been_merged_in_MELRADEX);
                        rcmLoop.MELRADEXLoopID = melradexLoop.MELRADEXLoopID;
                        DatabaseUtility.UpdateLoop(rcmLoop);
                    }
                }

                // check the existing MELRADEXLoopID linkage
                if (rcmLoop.MELRADEXLoopID == 0)
                {
                    // An id of 0 means the RCM loop has no MELRADEX link. Because the relink above
                    // runs first, a loop relinked to a nonzero id does not take this branch.
                    auditProgressMessage = "Could not find a matching loop in MELRADEX. Flagging " + rcmLoopName + ".";
                    AddLoopRecommendation(
                          rcmLoop,
                          ConfigurationUtility.LoopAuditErrorMessageKeys.Reserved_loop_in_RCM_is_not_found_in_corresponding_project_in_MELRADEX);
                }
                else
                {
                    // First we include the loop name in our query to monitor for renamed loops
                    auditProgressMessage = "There is an existing link between the Beacon loop and MELRADEX... checking it.";
                    // The linked id is concatenated into the SQL text as an int, and the name
                    // comes back in the same row.
                    sql = "select loop_id, loop_name from loop where loop_id = " + rcmLoop.MELRADEXLoopID;

                    reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());

                    // Set when a rename is found. It stops the tag comparison below, which looks
                    // up MELRADEX tags by the RCM name.
                    bool foundChangedLoopNameAudit = false;

                    // No row for the linked id means the MELRADEX loop is gone.
                    if (!reader.HasRows)
                    {
                        // No row for the linked id is taken to mean the MELRADEX loop has been
                        // deleted.
                        AddLoopRecommendation(rcmLoop, ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_has_been_deleted_from_MELRADEX);
                    }
                    else
                    {
                        // Only the first row is read. HasRows above guarantees that this row
                        // exists.
                        reader.Read();
                        // Trims the Name
                        string currentMELRADEXLoopName = ((string)reader["loop_name"]).Trim();

                        // Check if the loop name has changed in MELRADEX
                        auditProgressMessage = "Checking for renamed loop...";
                        // Both names are trimmed and compared case-sensitively, so "LOOP-1"
                        // against "Loop-1" is reported as a rename.
                        if (!currentMELRADEXLoopName.Equals(rcmLoopName.Trim()))
                        {
                            // The MELRADEX loop name and the name for the linked RCM loop do not match - this means the loop was
                            // renamed in MELRADEX - flag error!
                            AddLoopRecommendation(rcmLoop, ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_name_has_changed_in_MELRADEX);
                            foundChangedLoopNameAudit = true;
                        }
                    }
                    reader.Close();

                    // The tag checks are skipped for renamed loops, since the MELRADEX tags are looked
                    // up by the RCM name.
                    if (!foundChangedLoopNameAudit)
                    {
                        // RCM tags are fetched by the RCM loop id, while MELRADEX tags are
                        // gathered by name across every MELRADEX loop with that name. Same-named
                        // loops in several projects therefore all contribute tags.
                        ArrayList connectedRcmTags = DatabaseUtility.GetAssociatedTags(rcmLoop.LoopID);
                        ArrayList connectedMelradexTags = GetAllTagsFromMELRADEX(rcmLoopName);

                        auditProgressMessage = "Searching for non-approved tags for " + rcmLoopName;
                        // An empty MELRADEX list raises the "no tags associated" flag. This
                        // includes the empty list GetAllTagsFromMELRADEX returns when its name
                        // lookup fails.
                        if (connectedMelradexTags.Count == 0)
                        {
                            AddLoopRecommendation(rcmLoop, ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_has_no_tags_associated_with_it);
                        }
                        else
                        {
                            // Every MELRADEX tag without an RCM tag of the same name adds one
                            // recommendation. A loop can therefore be flagged several times.
                            foreach (Tag melradexTag in connectedMelradexTags)
                            {
                                bool found = false;
                                foreach (Tag rcmTag in connectedRcmTags)
                                {
                                    // Tag names must match exactly. The inner search restarts for
                                    // each MELRADEX tag, so the work grows with the product of the
                                    // two list sizes.
                                    if (TagUtility.GetName(rcmTag).Equals(TagUtility.GetName(melradexTag)))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    AddLoopRecommendation(rcmLoop, ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_has_tags_awaiting_approval);
                                }
                            }
                        }
                    }
                }
            }

            // MELRADEXLoop Audit ..... part 2 ........

            // these are for displaying the busy icon
            char[] cursor = { '-', '|', '\\', '-', '/' };
            // Index into cursor, whose character is appended to the progress text as a spinner
            // while rows are read.
            int currentCursor = 0;

            auditProgressMessage = "Searching for claimed loops that have been deleted from MELRADEX " + cursor[currentCursor++];
            // set the new audit progress values
            auditProgressMessage = "Searching for claimed loops that have been deleted";
            // create the init loop sql
            sql = "select * from loop where loop_id in (select asbuilt_item_id1 from scope_item_relation where table_id = " + loopTableID +
                " and proj_item_id1 not in (select loop_id from loop))";

            // The query above picks MELRADEX loops recorded as as-built items of the LOOP table
            // whose project-side item id no longer exists in the loop table. It has no date
            // condition.
            string startDateFilter = "";
            string endDateFilter = "";
            // The date filters built here are used only by the later query that lists changed
            // MELRADEX loops, not by the claimed-loop query.
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateFilter, ref endDateFilter);

            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());

            while (reader.Read())
            {
                auditProgressMessage = "Searching for claimed loops that have been deleted from MELRADEX " + cursor[currentCursor++];
                // The index advances twice per row, once by the post-increment on the line above
                // and once here, and is wrapped with % 5. Starting at 1, the rows show cursor[1],
                // cursor[3], cursor[0], cursor[2], cursor[4] and then cursor[1] again, so the
                // index read always stays between 0 and 4.
                currentCursor = (currentCursor + 1) % 5;

                try
                {
                    // A parse failure is recorded in auditErrors, and the scan continues with the
                    // next row.
                    Loop melradexLoop = MELRADEXDatabaseInterface.ParseMELRADEXLoop(reader);
                    AddLoopRecommendation(melradexLoop, ConfigurationUtility.LoopAuditErrorMessageKeys.Claimed_Loop_Deleted_From_MELRADEX);
                }
                catch (Exception e)
                {
                    auditErrors.Add("An error occured while searching for claimed loops deleted from MELRADEX: " + e.Message);
                }
            }
            reader.Close();


            // create the init loop sql
            sql = "select * from loop where ";
            // Builds the WHERE clause from the filters. Both bounds give "start and end", and one
            // bound alone gives just that filter.
            if (startDateFilter.Length > 0)
            {
                sql += startDateFilter;
                if (endDateFilter.Length > 0)
                {
                    sql += " and " + endDateFilter;
                }
            }
            else if (endDateFilter.Length > 0)
            {
                sql += endDateFilter;
            }

            // loop through the loop manager entries
            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());

            // Counts the MELRADEX rows read. Together with rcmProgressCurrent it places the bar
            // after the RCM share.
            int melradexProgressCount = 0;
            while (reader.Read())
            {
                melradexProgressCount++;
                // set the new audit progress values
                auditProgressMessage = "MELRADEX Loop Audits - loop " + melradexProgressCount + " of " + melradexProgressMax;
                // Progress continues from where the RCM pass stopped. It reaches 100 when the
                // number of rows read equals the earlier CountMELRADEX result.
                auditProgress = ((rcmProgressCurrent + melradexProgressCount) / progressMax) * 100;
                try
                {
                    Loop melradexLoop = MELRADEXDatabaseInterface.ParseMELRADEXLoop(reader);

                    auditProgressMessage = "Checking if MELRADEX loop " + LoopUtility.GetName(melradexLoop) + " is in RCM.";

                    SearchFilterLoop melradexFilter = new SearchFilterLoop();
                    // The RCM search uses only the name fields copied from the MELRADEX loop.
                    melradexFilter.CopyNameFields(melradexLoop);

                    DatabaseUtility.SearchRCM(melradexFilter);

                    bool found = false;
                    // The loop counts as present only if at least one RCM match is in the
                    // NotDeleted state. Deleted RCM copies do not count.
                    foreach (object item in DatabaseUtility.SearchResult)
                    {
                        Loop rcmLoop = (Loop)item;
                        if (rcmLoop.DeletedState == (int)DatabaseUtilityConstant.DeletedState.NotDeleted)
                        {
                            found = true;
                        }
                    }

                    if (!found)
                    {
                        // MELRADEX loops with a negative project id are left unflagged.
                        if (melradexLoop.ProjectID >= 0)
                        {
                            AddLoopRecommendation(melradexLoop, ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_created_in_MELRADEX_without_a_reservation);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors for one MELRADEX loop are recorded and do not stop the scan.
                    auditErrors.Add("An error occured while auditing MELRADEX Loops: " + e.Message);
                }
            }

            auditProgressMessage = "Searching for duplicate loop names within the same project in MELRADEX";

            // Groups MELRADEX loops by name and project and returns each name that occurs more
            // than once in one project, with the count as NumOccur.
            string duplicateLoopSql = "select loop_name, eng_proj_id, count(loop_name) as NumOccur from loop group by loop_name, eng_proj_id having ( count(loop_name) > 1 )";

            OracleDataReader loopCount = DatabaseUtility.ExecuteQuery(duplicateLoopSql, DatabaseUtility.ConnectToMELRADEX());
            while (loopCount.Read())
            {
                Loop dupeLoop = null;
                // Convert.ToInt32 accepts whichever numeric type the reader returns for
                // eng_proj_id.
                string projName = MELRADEXDatabaseInterface.GetProjectName(Convert.ToInt32(loopCount["eng_proj_id"]));

                try
                {
                    // Fetches one loop by name and project and stamps it with the project id and
                    // name before flagging it. Any failure for a group is swallowed, so the
                    // remaining groups are still checked.
                    dupeLoop = MELRADEXDatabaseInterface.GetLoop((string)loopCount["loop_name"], projName);
                    dupeLoop.ProjectID = Convert.ToInt32(loopCount["eng_proj_id"]);
                    dupeLoop.Project = projName;
                    AddLoopRecommendation(dupeLoop, ConfigurationUtility.LoopAuditErrorMessageKeys.Duplicate_loop_name_in_MELRADEX);
                }
                catch
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Flags every RCM loop whose forecasted_impl date lies in the range and that is not
        /// deleted, then clears each flagged loop's whole IgnoreAudit mask. Because the flag is
        /// added first, a loop ignored now only queues a debug message. Its bits are then reset, so
        /// it is reported on the next run that covers its date. For example, a loop with
        /// IgnoreAudit 8 is skipped this time and saved with IgnoreAudit 0.
        /// </summary>
        public static void ExpiredLoopsAudit(DateTime startDate, DateTime endDate)
        {
            ArrayList expiredLoops = new ArrayList();

            // create the query
            string sql = "select * from loop";
            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "forecasted_impl", ref startDateFilter, ref endDateFilter);

            // The filters combine as follows. Both bounds give "WHERE start AND end", one bound
            // gives "WHERE" with that bound, and neither leaves the whole RCM loop table selected.
            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
                if (endDateFilter.Length > 0)
                {
                    sql += " AND " + endDateFilter;
                }
            }
            else if (endDateFilter.Length > 0)
            {
                sql += " WHERE " + endDateFilter;
            }

            // The RCM connection is used here, unlike most queries in this class, which read
            // MELRADEX.
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());

            Loop loop;
            while (reader.Read())
            {
                loop = DatabaseUtility.ParseRCMLoop(reader);

                // LoopIsDeleted decides which loops are listed for the reset below.
                // AddLoopRecommendation then applies its own DeletedState and "@" tests.
                if (!DatabaseUtility.LoopIsDeleted(loop))
                {
                    // Only the id is kept. The loop is reloaded by id after the reader closes.
                    expiredLoops.Add(loop.LoopID);
                    AddLoopRecommendation(loop, ConfigurationUtility.LoopAuditErrorMessageKeys.Loop_Issued_for_construction_date_has_passed);
                }
            }
            reader.Close();

            // This loop must be outside the while loop so we can modify records w/o interupting the sql connection
            foreach (int expiredLoopID in expiredLoops)
            {
                loop = DatabaseUtility.GetLoop(expiredLoopID);
                // Sets the entire mask to 0, which clears every ignored audit type on the loop and
                // not only the expired-date one.
                loop.IgnoreAudit = 0;
                DatabaseUtility.UpdateLoop(loop);
            }
        }

        /// <summary>
        /// Flags each RCM tag whose forecasted_impl date lies in the range. Unlike
        /// ExpiredLoopsAudit there is no deleted-state test, and the ignore bits are left as they
        /// are, so an ignored tag stays ignored.
        /// </summary>
        public static void ExpiredTagsAudit(DateTime startDate, DateTime endDate)
        {
            // create the query
            string sql = "select * from tag";
            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "forecasted_impl", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
                if (endDateFilter.Length > 0)
                {
                    sql += " AND " + endDateFilter;
                }
            }
            else if (endDateFilter.Length > 0)
            {
                sql += " WHERE " + endDateFilter;
            }

            // Same filter assembly as the loop version, applied to the RCM tag table.
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());

            Tag tag = null;
            while (reader.Read())
            {
                tag = DatabaseUtility.ParseRCMTag(reader);
                // ParseRCMTag may give null for a row, and such rows are skipped.
                if (tag != null)
                {
                    AddTagRecommendation(tag, ConfigurationUtility.TagAuditErrorMessageKeys.Tag_Issued_for_construction_date_has_passed);
                }
            }
        }

        /// <summary>
        /// Returns the union of the MELRADEX tags attached to every MELRADEX loop named loopName.
        /// If the loop lookup throws, the error goes to DebugMessage and an empty list comes back,
        /// which callers cannot tell apart from loops with no tags.
        /// </summary>
        public static ArrayList GetAllTagsFromMELRADEX(string loopName)
        {
            // this method is used for when a loop has been merged.... if we can locate the loop by name in MELRADEX, the relevant difference here may be the melradex_proj_id..
            ArrayList allTags = new ArrayList();
            ArrayList loops;
            try
            {
                // GetLoops matches by name alone, so loops in every MELRADEX project with that
                // name are returned.
                loops = MELRADEXDatabaseInterface.GetLoops(loopName);
            }
            catch (Exception e)
            {
                DebugMessage = "AuditUtility::GetAllTagsFromMELRADEX() - Exception: " + e.Message;
                return allTags;
            }
            foreach (Loop loop in loops)
            {
                DebugMessage = "AuditUtility.GetAllTagsFromMELRADEX() - Getting associated tags for " + LoopUtility.GetName(loop);

                ArrayList loopTags = MELRADEXDatabaseInterface.GetAssociatedTags(loop.MELRADEXLoopID);
                foreach (Tag tag in loopTags)
                {
                    // Contains compares with Tag's Equals. A tag shared by two same-named loops is
                    // therefore dropped as a duplicate only if that comparison treats the two
                    // objects as equal.
                    if (!allTags.Contains(tag))
                    {
                        allTags.Add(tag);
                    }
                }
            }
            return allTags;
        }

        /// <summary>
        /// Audits the RCM loops against the MELRADEX loops
        /// </summary>
        public static void AuditLoops(DateTime startDate, DateTime endDate)
        {
            // Starts a fresh LoopAudit, then runs the expired-loop check before the
            // deleted-and-added check, and both write into it. Any exception ends the sequence and
            // is queued as a debug message. A failure in the first check therefore skips the
            // second, while the recommendations already collected remain in AuditResult.
            AuditResult = new LoopAudit();
            try
            {
                auditProgressMessage = "Starting Expired Loops Audit...";
                // The expired check runs first, so its reset of IgnoreAudit is already saved when
                // the second check reads the same loops from RCM.
                ExpiredLoopsAudit(startDate, endDate);
                auditProgressMessage = "Expired Loops Audit complete. Starting Loop Deleted Added Audit...";
                LoopDeletedAddedAudit(startDate, endDate);
                auditProgressMessage = "Loop Deleted Added Audit Complete!";
            }
            catch (Exception e)
            {
                // Only the exception message is queued; its type and stack trace are not kept.
                DebugMessage = "An error has occured:\r\n" + e.Message;
            }
        }
        #endregion

        #region Loop Revision Audit

        /// <summary>
        /// Public - Loop Revision Audit
        /// Call's AuditLoopRevisions(DateTime startDate, DateTime endDate)
        /// with DateTime.MinValue and DateTime.MaxValue
        /// </summary>
        public static void AuditLoopRevisions()
        {
            AuditLoopRevisions(DateTime.MinValue, DateTime.MaxValue);
        }

        /// <summary>
        /// Public - Loop Revision Audit
        /// Parameters are startDate & endDate
        /// Does not return a value
        /// </summary>
        /// <param name="startDate">DateTime</param>
        /// <param name="endDate">DateTime</param>
        /// <returns>It is a void method... does not return anything</returns>
        public static void AuditLoopRevisions(DateTime startDate, DateTime endDate)
        {
        }

        /// <summary>
        /// Audits the MELRADEX tags for claimed tags that were deleted, tags without a loop, dummy tags and
        /// duplicate tag names, and the RCM tags that have no revisions
        /// </summary>
        /// <param name="startDate">DateTime</param>
        /// <param name="endDate">DateTime</param>
        public static void AuditTags(DateTime startDate, DateTime endDate)
        {
            // Collects MELRADEX tag problems and RCM tags without revisions into a fresh TagAudit
            // in five steps: claimed tags whose project item is gone, tags with no existing loop,
            // tags with negative ids, edited RCM tags that lack revisions, and tag names repeated
            // within one project. Only the "no loop" query uses the chg_date filters. The other
            // MELRADEX queries read whole tables.
            AuditResult = new TagAudit();

            string startDateFilter = "";
            string endDateFilter = "";
            // These filters are applied only to the query for tags that do not belong to a loop.
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateFilter, ref endDateFilter);

            OracleDataReader reader = null;

            // get the component table id
            string sql = "select table_id from table_list where table_name = 'COMPONENT'";
            // The COMPONENT table id is unboxed as a decimal, as for the LOOP table, and a
            // matching table_list row is required.
            int componentTableID = (int)(decimal)DatabaseUtility.ExecuteScalar(sql, DatabaseUtility.ConnectToMELRADEX());
            DebugMessage = "Got Table ID for component table: " + componentTableID;

            auditProgressMessage = "Searching for claimed tags that have been deleted.";
            sql = "select * from component where cmpnt_id in (select asbuilt_item_id1 from scope_item_relation where table_id = " + componentTableID +
                " and proj_item_id1 not in (select cmpnt_id from component))";

            // The query selects MELRADEX components recorded as as-built items of the COMPONENT
            // table whose project-side item id no longer exists.
            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());

            Tag melradexTag;
            while (reader.Read())
            {
                melradexTag = MELRADEXDatabaseInterface.ParseMELRADEXTag(reader);
                auditProgressMessage = "Found claimed loop that has been deleted in MELRADEX: " + TagUtility.GetName(melradexTag);
                AddTagRecommendation(melradexTag, ConfigurationUtility.TagAuditErrorMessageKeys.Claimed_tag_deleted_from_MELRADEX);
            }
            reader.Close();

            auditProgressMessage = "Searching for tags which dont belong in a loop";
            // A component counts as loopless when its loop_id is 0 or names no row in the loop
            // table.
            sql = "select * from component where (loop_id not in (select loop_id from loop) or loop_id = 0)";
            if (startDateFilter.Length > 0) sql += " and " + startDateFilter;
            if (endDateFilter.Length > 0) sql += " and " + endDateFilter;

            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                melradexTag = MELRADEXDatabaseInterface.ParseMELRADEXTag(reader);
                auditProgressMessage = "Found a tag which doesnt belong to a loop: " + TagUtility.GetName(melradexTag);
                AddTagRecommendation(melradexTag, ConfigurationUtility.TagAuditErrorMessageKeys.Tag_does_not_have_a_loop_associated_with_it);
            }

            auditProgressMessage = "Searching for dummy tags";
            // Components with negative ids are reported as dummies left behind by a merge.
            sql = "select * from component where cmpnt_id < 0";

            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                melradexTag = MELRADEXDatabaseInterface.ParseMELRADEXTag(reader);
                auditProgressMessage = "Found a dummy tag: " + TagUtility.GetName(melradexTag);
                AddTagRecommendation(melradexTag, ConfigurationUtility.TagAuditErrorMessageKeys.Tag_has_been_merged_and_dummy_left_behind);
            }

            // retrieve the modified rcm tags
            SearchFilterTag rcmFilter = new SearchFilterTag();
            rcmFilter.LastEditStartDate = startDate;
            rcmFilter.LastEditEndDate = endDate;
            // The RCM tags edited in the range come back in DatabaseUtility.SearchResult.
            DatabaseUtility.SearchRCM(rcmFilter);
            ArrayList rcmTags = DatabaseUtility.SearchResult;

            // ignore wild card tags and deleted tags
            ArrayList activeTags = new ArrayList();
            foreach (Tag rcmTag in rcmTags)
            {
                // Keeps only tags whose DeletedState is NotDeleted (0) and whose component number is not a
                // wildcard containing "@".
                if (rcmTag.DeletedState == (int)DatabaseUtilityConstant.DeletedState.NotDeleted && !rcmTag.ComponentNumber.Contains("@"))
                {
                    // Only tags in the NotDeleted state whose component number has no "@" are
                    // checked for revisions, because AddTagRecommendation itself does not filter
                    // them.
                    activeTags.Add(rcmTag);
                }
            }

            foreach (Tag activeTag in activeTags)
            {
                // An empty revision list from RCM raises the "no revisions in RCM" flag for the
                // tag.
                ArrayList tagRevisions = DatabaseUtility.GetTagRevisions(activeTag.TagID);
                if (tagRevisions.Count == 0)
                {
                    AddTagRecommendation(activeTag, ConfigurationUtility.TagAuditErrorMessageKeys.Tag_has_no_revisions_in_RCM);
                }
            }

            auditProgressMessage = "Searching for duplicate tag names within the same project in MELRADEX";
            sql = "select cmpnt_name, eng_proj_id, count(cmpnt_name) as NumOccur from component group by cmpnt_name, eng_proj_id having ( count(cmpnt_name) > 1 )";

            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                Tag dupeTag = null;
                // The project id is unboxed as a decimal before narrowing, so this cast requires
                // the reader to return a decimal for eng_proj_id.
                string projName = MELRADEXDatabaseInterface.GetProjectName((int)(decimal)reader["eng_proj_id"]);

                // A failure fetching one duplicate is swallowed, so the remaining groups are still
                // processed.
                try
                {
                    dupeTag = MELRADEXDatabaseInterface.GetTag((string)reader["cmpnt_name"], projName);
                    // The project name is written to the tag's Comment field, so the recorded
                    // duplicate carries the project it was found in.
                    dupeTag.Comment = projName;
                    AddTagRecommendation(dupeTag, ConfigurationUtility.TagAuditErrorMessageKeys.Duplicate_tag_name_in_MELRADEX);
                }
                catch
                {
                }
            }

            auditProgressMessage = "Tag audit complete!";
        }

        /// <summary>
        /// ENMethod - Loop Revision Audit
        /// Parameters startDate & endDate
        /// Does not return a value
        /// For each set of loop revisions associated with a definition, get the rev numbers
        /// If the rev number in MELRADEX is not in RCM, AddLoopRevisionRecommendation is called
        /// </summary>
        /// <param name="startDate">DateTime</param>
        /// <param name="endDate">DateTime</param>
        /// <returns>It is a void method... does not return anything</returns>
        public static void AuditLoopRevisionsEN(DateTime startDate, DateTime endDate)
        {
            // set the inital audit progress values
            auditProgressMessage = "Beginning Loop Revision Audit.";

            // Compares loop revisions in both directions over a fresh LoopRevisionAudit. Every
            // revision of each active, non-wildcard RCM loop edited in the range is checked for
            // passed IFC and as-built dates and for its presence in MELRADEX. Then the MELRADEX
            // loops whose drawings have revisions changed in the range are checked once per loop.
            // The check looks for revisions missing from RCM or out of step with the latest RCM
            // revision on the same project.
            AuditResult = new LoopRevisionAudit();
            //AuditResult returns a LoopRevisionAudit

            // get the loops modified between our date range
            SearchFilterLoop rcmSearchFilter = new SearchFilterLoop();
            rcmSearchFilter.LastEditStartDate = startDate;
            rcmSearchFilter.LastEditEndDate = endDate;
            DatabaseUtility.SearchRCM(rcmSearchFilter);

            ArrayList rcmLoops = new ArrayList();
            // Only loops in the NotDeleted state whose LoopNumber lacks the "@" wildcard are kept.
            foreach (Loop singleLoop in DatabaseUtility.SearchResult)
            {
                // ignore wild card loops and deleted loops
                if ((singleLoop.DeletedState == (int)DatabaseUtilityConstant.DeletedState.NotDeleted) &&
                    (!singleLoop.LoopNumber.Contains("@")))
                {
                    rcmLoops.Add(singleLoop);
                }
            }
            //All the RCM Loops have been gathered

            /**
             * For each RCM Loop, there may be multiple LoopRevisions, but we're only
             * interested in the most recent loop revision for the loop
             * Right now, latestLoopRevisions is not being used for much
             */     
            System.Collections.ArrayList latestLoopRevisions = new System.Collections.ArrayList();
            System.Collections.ArrayList loopRevisionsInDBForRCMLoops = new System.Collections.ArrayList();
            System.Collections.ArrayList loopRevisions;
            auditProgressMessage = "Fetching all modified rcm loop revisions.";
            foreach (Loop rcmLoop in rcmLoops)
            {
                // Every revision of each loop is queued for checking, not only the latest one.
                loopRevisions = DatabaseUtility.GetLoopRevisions(rcmLoop.LoopID);
                foreach (LoopRevision loopRev in loopRevisions)
                {
                    loopRevisionsInDBForRCMLoops.Add(loopRev);
                }
                // GetLatestLoopRevision returns null for a loop without hard or soft revisions,
                // and such loops add nothing to latestLoopRevisions.
                LoopRevision latestLoopRev = GetLatestLoopRevision(loopRevisions);
                if (latestLoopRev != null)
                {
                    latestLoopRevisions.Add(latestLoopRev);
                }
            }

            auditProgressMessage = "Got all modified rcm loop revisions. Now processing them...";
            
            foreach (LoopRevision rcmLoopRev in loopRevisionsInDBForRCMLoops)
            {
                // The forecast date must lie within the audit range, and the ignore bits are cleared
                // after each flag so it reappears on the next run.
                if (rcmLoopRev.ForecastDate < endDate && rcmLoopRev.ForecastDate > startDate)
                {
                    AddLoopRevisionRecommendation(
                        rcmLoopRev, ConfigurationUtility.LoopRevisionAuditErrorMessageKeys.Loop_revision_IFC_date_has_passed);

                    rcmLoopRev.IgnoreAudit = 0;
                    DatabaseUtility.UpdateLoopRevision(rcmLoopRev);
                    //The IgnoreAudit was to ensure we raise the IFC date flag every time and not make it so we aren't
                    //continuously flagging the same tag IgnoreAudit is set back to None after the error case has been raised
                }

                // As with the forecast date, both bounds are strict. A construction date equal to
                // startDate or endDate is not flagged.
                if (rcmLoopRev.ConstructionDate < endDate && rcmLoopRev.ConstructionDate > startDate)
                {
                    // The project name is upper-cased before the test, so "As Built", "as-built"
                    // and similar spellings are all skipped.
                    if (!rcmLoopRev.Project.ToUpper().Contains("AS BUILT") && !rcmLoopRev.Project.ToUpper().Contains("AS-BUILT"))
                    {
                        AddLoopRevisionRecommendation(
                            rcmLoopRev, ConfigurationUtility.LoopRevisionAuditErrorMessageKeys.Loop_revision_AsBuilt_date_has_passed);

                        // Each as-built flag also writes the loop id and project to the logger,
                        // between separator lines.
                        TagCheckerTool.BeaconLogger.post("------------------------------------------");
                        TagCheckerTool.BeaconLogger.post(ConfigurationUtility.LoopRevisionAuditErrorMessageKeys.Loop_revision_AsBuilt_date_has_passed.ToString());
                        TagCheckerTool.BeaconLogger.post("rcmLoopRev.LoopID:" + rcmLoopRev.LoopID);
                        TagCheckerTool.BeaconLogger.post("rcmLoopRev.Project:" + rcmLoopRev.Project);
                        TagCheckerTool.BeaconLogger.post("rcmLoopRev.ProjectID:" + rcmLoopRev.ProjectID);
                        TagCheckerTool.BeaconLogger.post("------------------------------------------");
                        rcmLoopRev.IgnoreAudit = 0;
                        DatabaseUtility.UpdateLoopRevision(rcmLoopRev);
                        //The IgnoreAudit was to ensure we raise the IFC date flag every time and not make it so we aren't
                        //continuously flagging the same tag IgnoreAudit is set back to None after the error case has been raised
                    }
                }

                // The RCM loop is reloaded by id for each revision. A null result skips the
                // MELRADEX comparison for that revision.
                Loop rcmLoop = DatabaseUtility.GetLoop(rcmLoopRev.LoopID);
                if (rcmLoop != null)
                {
                    auditProgressMessage = "Got matching RCM loop for loop rev (" + LoopUtility.GetName(rcmLoop) + "rev: " + rcmLoopRev.RevisionNumber + ")";

                    Loop melradexLoop = null;
                    try
                    {
                        // A lookup that throws is swallowed and leaves melradexLoop null. The
                        // revision is then reported as reserved while its loop is not claimed to a
                        // project.
                        melradexLoop = MELRADEXDatabaseInterface.GetLoop(rcmLoop, rcmLoopRev.Project);
                    }
                    catch
                    {
                    }

                    if (melradexLoop == null)
                    {
                        auditProgressMessage = "Could not find matching MELRADEX loop for loop rev.";
                        AddLoopRevisionRecommendation(
                            rcmLoopRev, ConfigurationUtility.LoopRevisionAuditErrorMessageKeys.Loop_revision_is_reserved_but_the_loop_is_not_claimed_to_a_project);
                    }
                    else
                    {
                        auditProgressMessage = "Got matching MELRADEX loop for loop rev (" + LoopUtility.GetName(melradexLoop) + ": " + melradexLoop.Project + ")";

                        /* Here we retrieve all of the loop revisions associated with the
                         * MELRADEX loop and check whether the RCM loop revision is among them */
                        System.Collections.ArrayList melradexLoopRevisions = MELRADEXDatabaseInterface.GetLoopRevisions(melradexLoop.MELRADEXLoopID);

                        bool found = false;
                        foreach (LoopRevision melradexLoopRev in melradexLoopRevisions)
                        {
                            // Revision numbers must match exactly, including case.
                            if (melradexLoopRev.RevisionNumber.Equals(rcmLoopRev.RevisionNumber))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            AddLoopRevisionRecommendation(
                                rcmLoopRev, ConfigurationUtility.LoopRevisionAuditErrorMessageKeys.Loop_revision_not_found_in_MELRADEX);
                        }
                    }
                }
            }


            auditProgressMessage = "Now searching for newly created revisions in MELRADEX.";
            // The subquery parentheses opened in this string are closed after the date filters, so
            // the filters apply to the revision table. With both bounds the tail reads "from
            // revision WHERE start AND end))", and with neither it reads "from revision))".
            string loopSearchSql = @"select * from loop where loop_id in (select loop_id from loop_drawing where dwg_id in (select dwg_id from revision";

            string startDateSql = "";
            string endDateSql = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateSql, ref endDateSql);

            if (startDateSql.Length > 0)
            {
                loopSearchSql += " WHERE " + startDateSql;
                if (endDateSql.Length > 0)
                {
                    loopSearchSql += " AND " + endDateSql;
                }
            }
            else if (endDateSql.Length > 0)
            {
                loopSearchSql += " WHERE " + endDateSql;
            }

            loopSearchSql += "))";
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(loopSearchSql, DatabaseUtility.ConnectToMELRADEX());

            System.Collections.ArrayList auditedLoops = new ArrayList();
            while (reader.Read())
            {
            // for each rev in the list of revisions (these are loops which have RCM Loop Revisions
            // associated with them, but they could have IFA or REV changes from within MELRADEX,
            // so we need to see if the rev_id is free)
                Loop melradexLoop = MELRADEXDatabaseInterface.ParseMELRADEXLoop(reader);

                // A row the parser turns into null is skipped before its id is recorded.
                if (melradexLoop == null)
                    continue;

                // do just once... if the latest revision has changed, only need to check once...
                if (auditedLoops.Contains(melradexLoop.MELRADEXLoopID))
                    continue;

                // auditedLoops holds boxed int ids, and ArrayList.Contains compares them by value.
                // Each MELRADEX loop id is therefore processed only once, even when the query
                // returns it again.
                auditedLoops.Add(melradexLoop.MELRADEXLoopID);

                auditProgressMessage = "Checking MELRADEX Loop (" + LoopUtility.GetName(melradexLoop) + ": " + melradexLoop.Project + ")";

                // get the loop revisions
                System.Collections.ArrayList melradexLoopRevisions = MELRADEXDatabaseInterface.GetLoopRevisions(melradexLoop.MELRADEXLoopID);

                auditProgressMessage = "Got revisions for MELRADEX loop. There are " + melradexLoopRevisions.Count + " of them.";

                // for each loop revision: 
                foreach (LoopRevision melradexLoopRev in melradexLoopRevisions)
                {
                    auditProgressMessage = "Searching for MELRADEX revision " + melradexLoopRev.RevisionNumber + " in RCM";

                    Loop rcmLoop = null;
                    // search the RCM database for a matching loop
                    try
                    {
                        // The same name search runs again for every revision of this MELRADEX
                        // loop, and only the first match is used, whatever its deleted state.
                        // Search failures are swallowed and leave rcmLoop null, in which case this
                        // revision is not compared at all.
                        SearchFilterLoop rcmSearch = new SearchFilterLoop();
                        rcmSearch.CopyNameFields(melradexLoop);
                        DatabaseUtility.SearchRCM(rcmSearch);
                        if (DatabaseUtility.SearchResult.Count != 0)
                        {
                            rcmLoop = (Loop)DatabaseUtility.SearchResult[0];
                        }
                    }
                    catch
                    {
                    }

                    if (rcmLoop != null)
                    {
                        // we're chasing a loop that exists in both RCM and MELRADEX
                        auditProgressMessage = "Found matching RCM loop.";
                        // All RCM revisions of the loop are fetched, then narrowed below to the
                        // MELRADEX loop's project.
                        ArrayList allLoopRevisions = DatabaseUtility.GetLoopRevisions(rcmLoop.LoopID);
                        ArrayList loopRevisionsForProject = new ArrayList();
                        foreach (LoopRevision revision in allLoopRevisions)
                        {
                            // Only RCM revisions on the MELRADEX loop's own project are compared. Names
                            // must match exactly, including case.
                            if (revision.Project.Equals(melradexLoop.Project))
                            {
                                loopRevisionsForProject.Add(revision);
                            }
                        }
                        auditProgressMessage = "Got reserved loop revisions from RCM. There are " + loopRevisionsForProject.Count + " of them.";

                        // GetLatestLoopRevision picks the latest RCM revision on this project. It
                        // returns null when the project has none, and null skips the schema check
                        // below.
                        LoopRevision latestLoopRevision = GetLatestLoopRevision(loopRevisionsForProject);

                        bool found = false;

                        // A MELRADEX revision in a valid format must appear among the project's
                        // RCM revisions. Any other revision is checked against the latest RCM
                        // revision instead.
                        if (DatabaseUtility.RevisionIsValid(melradexLoopRev.RevisionNumber))
                        {
                            foreach (LoopRevision rcmLoopRev in loopRevisionsForProject)
                            {
                                if (melradexLoopRev.RevisionNumber.Equals(rcmLoopRev.RevisionNumber))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                AddLoopRevisionRecommendation(
                                        melradexLoopRev, ConfigurationUtility.LoopRevisionAuditErrorMessageKeys.Loop_revision_found_in_MELRADEX_but_not_in_RCM);
                            }
                        }
                        else
                        {
                            auditProgressMessage = "Checking for valid interim revisions";

                            if (latestLoopRevision != null)
                            {
                                // When the MELRADEX revision is shorter than the latest RCM one,
                                // only the numbers GetHardRevision extracts from each are
                                // compared, and a larger MELRADEX value is flagged.
                                if (melradexLoopRev.RevisionNumber.Length < latestLoopRevision.RevisionNumber.Length)
                                {
                                    int spiloopLastDigit = TagRevision.GetHardRevision(melradexLoopRev.RevisionNumber);
                                    int latestloopLastDigit = TagRevision.GetHardRevision(latestLoopRevision.RevisionNumber);
                                    if (spiloopLastDigit > latestloopLastDigit)
                                    {
                                        AddLoopRevisionRecommendation(melradexLoopRev, ConfigurationUtility.LoopRevisionAuditErrorMessageKeys.MELRADEX_loop_revision_history_does_not_follow_the_proper_schema);
                                    }
                                }
                                else
                                {
                                    TagRevision tagRevision = new TagRevision();
                                    // Substring(0, Length) copies the whole revision number. A
                                    // TagRevision is built so that its CompareTo can be applied to
                                    // the latest LoopRevision, and a result above 0 is flagged.
                                    tagRevision.RevisionNumber = melradexLoopRev.RevisionNumber.Substring(0, melradexLoopRev.RevisionNumber.Length);
                                    if (tagRevision.CompareTo(latestLoopRevision) > 0)
                                    {
                                        AddLoopRevisionRecommendation(melradexLoopRev, ConfigurationUtility.LoopRevisionAuditErrorMessageKeys.MELRADEX_loop_revision_history_does_not_follow_the_proper_schema);
                                    }
                                }
                            }
                        }                        
                    }
                }
            }
            reader.Close();

            auditProgressMessage = "Loop Revision Audit Complete.";
        }
        #endregion

        #region Tag Revision Audit

        /// <summary>
        /// ENMethod - Tag Revision Audit
        /// Parameters startDate & endDate
        /// Does not return a value
        /// Runs the IFC and As Built date audits, checks the reserved RCM tag revisions of the modified RCM tags against MELRADEX,
        /// then goes through the MELRADEX tags with changed revisions and compares their revisions with the RCM tag revisions
        /// Messages the user when a new rev in MELRADEX that does not exist in RCM is found
        /// </summary>
        /// <param name="startDate">DateTime object</param>
        /// <param name="endDate">DateTime object</param>
        /// <returns>It is a void method... does not return anything</returns>
        public static void AuditTagRevisionsEN(DateTime startDate, DateTime endDate)
        {
            // Runs three checks into one TagRevisionAudit. The IFC and as-built date audits go
            // first. Next, each active RCM tag edited in the range has its unlinked revisions
            // looked up in MELRADEX. Last, the MELRADEX tags whose drawings have revisions changed
            // in the range are compared against RCM. Progress restarts at 0 after the date audits.
            // The RCM phase is scaled to 25 and the MELRADEX phase runs from 25 to 100.
            TagRevisionAudit theAudit = new TagRevisionAudit();
            AuditResult = theAudit;
            //Tags for TagRevisions which do not have changes in RCM but need to be audited for errors!
            AuditTagRevisionsIFCDateHasPassed(startDate, endDate);
            // Both date audits write into the TagRevisionAudit assigned just above. Their own
            // recommendations stay in it alongside the later findings.
            AuditTagRevisionsAsBuiltDateHasPassed(startDate, endDate);

            // set the initial audit progress values
            auditProgressMessage = "Beginning Tag Revision Audit.";
            // Progress is reset here, after the date audits, which update only the message text.
            auditProgress = 0;

            // retrieve the RCM tags that have changed
            auditProgressMessage = "Retrieving RCM Tags revisions...";
            SearchFilterTag rcmSearchFilter = new SearchFilterTag();
            rcmSearchFilter.LastEditStartDate = startDate;
            rcmSearchFilter.LastEditEndDate = endDate;
            DatabaseUtility.SearchRCM(rcmSearchFilter);
            ArrayList rcmTags = DatabaseUtility.SearchResult;

            // count the tags
            int tagProgressMax = rcmTags.Count;

            // loop through the tags and check their reserved revisions against MELRADEX
            foreach (Tag rcmTag in rcmTags)
            {
                auditProgressMessage = "Checking revisions for RCM Tag: " + TagUtility.GetName(rcmTag);
                // Only tags whose DeletedState is NotDeleted (0) are examined, and wildcard component numbers
                // containing "@" are skipped.
                if (rcmTag.DeletedState == (int)DatabaseUtilityConstant.DeletedState.NotDeleted)
                {
                    if (!rcmTag.ComponentNumber.Contains("@"))
                    {
                        // Each tag's revisions are fetched from RCM and processed in the order
                        // returned.
                        ArrayList tagRevisions = DatabaseUtility.GetTagRevisions(rcmTag.TagID);
                        //Returns all tagrevisions associated with a single tag

                        // process them
                        int tagCounter = 1;
                        foreach (TagRevision rcmTagRev in tagRevisions)
                        {
                            auditProgressMessage = "Processing RCM tag revision " + tagCounter + " of " + tagProgressMax;
                            // The denominator is the number of tags, while tagCounter counts the
                            // revisions of the current tag and restarts at 1 for each tag. With 4
                            // tags, the second revision of any tag shows 2 * 25 / 4 = 12.5.
                            auditProgress = tagCounter * 25d / tagProgressMax;
                            tagCounter++;

                            // Only revisions not yet linked to an MELRADEX revision id are looked up in
                            // MELRADEX.
                            if (rcmTagRev.MELRADEXRevisionID == 0)
                            {
                                Tag melradexTag = null;
                                // A lookup that throws leaves melradexTag null, which leads to the
                                // recommendation below.
                                try
                                {
                                    // find its associated MELRADEX tag
                                    melradexTag = MELRADEXDatabaseInterface.GetTag(rcmTag, rcmTagRev.Project);
                                }
                                catch
                                {
                                }
                                // The flag becomes true when a MELRADEX revision with the same
                                // number is found. The recommendation below is added when no
                                // MELRADEX tag was found or none of its revision numbers matched.
                                bool revisionIsNotInMELRADEX = false;
                                if (melradexTag != null)
                                {
                                    // retrieve the revisions
                                    ArrayList melradexTagRevisions = MELRADEXDatabaseInterface.GetTagRevisions(melradexTag.MELRADEXTagID);
                                    foreach (TagRevision melradexTagRev in melradexTagRevisions)
                                    {
                                        // String == compares values, so this is an exact,
                                        // case-sensitive match on the number.
                                        if (melradexTagRev.RevisionNumber == rcmTagRev.RevisionNumber)
                                        {
                                            revisionIsNotInMELRADEX = true;
                                            break;
                                        }
                                    }
                                }
                                if (!revisionIsNotInMELRADEX)
                                {
                                    AddTagRevisionRecommendation(rcmTagRev, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_is_reserved_but_the_tag_is_not_claimed_to_a_project);
                                }
                            }
                        }
                    }
                }
            }

            // perform the audit against MELRADEX looking for new changed tag revisions
            string melradexCountSql = @"select count(*) from component where cmpnt_id in (select cmpnt_id from spec_sheet_data where dwg_id in (select dwg_id from revision";

            // The count query and the row query below use the same filter text, so the count
            // serves as the progress denominator for the rows read.
            string startDateSql = "";
            string endDateSql = "";
            auditProgressMessage = "Counting MELRADEX Tags...";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateSql, ref endDateSql);

            if (startDateSql.Length > 0)
            {
                melradexCountSql += " WHERE " + startDateSql;
                if (endDateSql.Length > 0)
                {
                    melradexCountSql += " AND " + endDateSql;
                }
            }
            else if (endDateSql.Length > 0)
            {
                melradexCountSql += " WHERE " + endDateSql;
            }

            melradexCountSql += "))";
            // count(*) comes back as a boxed decimal, hence the unboxing before narrowing to int.
            int totalChangedMelradexCount = (int)(decimal)DatabaseUtility.ExecuteScalar(melradexCountSql, DatabaseUtility.ConnectToMELRADEX());

            // get the melradex tags whose revisions have changed
            string melradexTagSql = @"select * from component where cmpnt_id in (select cmpnt_id from spec_sheet_data where dwg_id in (select dwg_id from revision";

            auditProgressMessage = "Retrieving MELRADEX Tags.";

            if (startDateSql.Length > 0)
            {
                melradexTagSql += " WHERE " + startDateSql;
                if (endDateSql.Length > 0)
                {
                    melradexTagSql += " AND " + endDateSql;
                }
            }
            else if (endDateSql.Length > 0)
            {
                melradexTagSql += " WHERE " + endDateSql;
            }

            melradexTagSql += "))";
            // Each row is one changed component. A component with several changed revisions can
            // appear more than once, which the processed list below handles.
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(melradexTagSql, DatabaseUtility.ConnectToMELRADEX());
            
            ArrayList melradexTagsProcessed = new ArrayList();
            int processedTagCount = 1;

            while (reader.Read())
            {
                Tag melradexTag = MELRADEXDatabaseInterface.ParseMELRADEXTag(reader);
                // set the new audit progress values
                auditProgressMessage = "Processing revisions for tag " + processedTagCount + " of " + totalChangedMelradexCount;
                // The MELRADEX phase maps onto 25 to 100. For example, the 10th of 40 tags gives
                // 10 * 75 / 40 + 25 = 43.75. The counter advances before the null and repeat
                // checks, so skipped rows still move the bar.
                auditProgress = processedTagCount * 75d / totalChangedMelradexCount + 25;
                processedTagCount++;

                if (melradexTag == null)
                    continue;

                // do just once so ... if the tag is issued with multiple revisions, dont recommend over and over again
                if (melradexTagsProcessed.Contains(melradexTag.MELRADEXTagID))
                    continue;

                // melradexTagsProcessed holds boxed int ids compared by value, so a tag is audited
                // once however many changed rows name it.
                auditProgressMessage = "Have not audited this tag yet. Continuing.";
                
                ArrayList melradexTagRevisions = MELRADEXDatabaseInterface.GetTagRevisions(melradexTag.MELRADEXTagID);
                auditProgressMessage = "Got all MELRADEX tag revisions for the tag.";

                // A MELRADEX tag with no revisions is skipped before it is marked as processed. A
                // later row for the same tag therefore repeats the revision lookup.
                if (melradexTagRevisions.Count == 0)
                    continue;

                auditProgressMessage = "There are " + melradexTagRevisions.Count + " revisions associated with this tag.";

                melradexTagsProcessed.Add(melradexTag.MELRADEXTagID);
                ArrayList revisionTags = new ArrayList();

                try
                {
                    // When the RCM lookup throws, revisionTags stays the empty list created above,
                    // which leads to the "not approved in RCM" check.
                    revisionTags = DatabaseUtility.GetRcmTags(melradexTag);
                }
                catch
                {
                    //Nothing, revisions are already empty
                }
                Tag rcmTag = null;

                try
                {
                    // ensure the tag even exists in the rcm database - if not, this tag is
                    // not even being considered for approval in RCM
                    if (revisionTags.Count == 0)
                    {
                        // Only the first MELRADEX revision is checked when RCM has no matching tag
                        // rows. Interim revisions do not raise this flag.
                        if (!IsIntermRevision(((TagRevision)melradexTagRevisions[0]).RevisionNumber))
                        {
                            auditProgressMessage = "MELRADEX has a revision for a tag which is not approved yet - Audit Error. MELRADEX Tag Revision ID = " + ((TagRevision)melradexTagRevisions[0]).MELRADEXRevisionID + " and drawing id = " + ((TagRevision)melradexTagRevisions[0]).TEMPORARY_DWG_ID;
                            AddTagRevisionRecommendation(
                                 (TagRevision)melradexTagRevisions[0], ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_found_in_MELRADEX_but_tag_is_not_approved_in_RCM);
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    // Lookup by MELRADEX tag id. A throw leaves rcmTag null and ends processing
                    // for this tag.
                    rcmTag = DatabaseUtility.GetTagByMELRADEXTagID(melradexTag.MELRADEXTagID);
                }
                catch
                {
                }

                // The detailed revision comparison below needs a linked RCM tag. MELRADEX tags without
                // one stop after the approval check above.
                if (rcmTag == null)
                    continue;

                auditProgressMessage = "Found the corresponding RCM tag. RCM Tag ID = " + rcmTag.TagID;
                ArrayList rcmTagRevisions = DatabaseUtility.GetTagRevisions(rcmTag.TagID);
                auditProgressMessage = "Got the tag revisions for the RCM tag. There are " + rcmTagRevisions.Count;
                // The highest RCM revision is chosen by GetLatestTagRevision. It is null when the
                // RCM tag has no revisions, which takes the single-revision branch at the end.
                TagRevision latestRCMRevision = GetLatestTagRevision(rcmTagRevisions);

                if (latestRCMRevision != null)
                {
                    auditProgressMessage = "Latest revision for this tag: " + latestRCMRevision.RevisionNumber;

                    // for each melradex tag revisions - we will search for the revision in rcm only if it is of an acceptable
                    // issued revision format
                    foreach (TagRevision melradexTagRev in melradexTagRevisions)
                    {
                        // A valid-format MELRADEX revision must exist in RCM with exactly the same
                        // number. Other revisions go to the schema check instead.
                        bool atleastOneRevValid = DatabaseUtility.RevisionIsValid(melradexTagRev.RevisionNumber);
                        if (atleastOneRevValid)
                        {
                            // search for the melradex revision in the rcm tag revision list
                            bool found = false;
                            foreach (TagRevision rcmTagRev in rcmTagRevisions)
                            {
                                if (melradexTagRev.RevisionNumber.Equals(rcmTagRev.RevisionNumber))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                // Interim revisions missing from RCM are not reported. See
                                // IsIntermRevision for which strings count as interim.
                                if (!IsIntermRevision(melradexTagRev.RevisionNumber))
                                {
                                    AddTagRevisionRecommendation(melradexTagRev, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_found_in_MELRADEX_but_not_in_RCM);
                                }
                            }
                        }
                        else
                        {
                            // A shorter MELRADEX revision is compared by its hard number alone. A
                            // longer or equal one uses the full TagRevision ordering.
                            if (melradexTagRev.RevisionNumber.Length < latestRCMRevision.RevisionNumber.Length)
                            {
                                int melradexTaglastDigit = TagRevision.GetHardRevision(melradexTagRev.RevisionNumber);
                                int latestTaglastDigit = TagRevision.GetHardRevision(latestRCMRevision.RevisionNumber);
                                // A flag is raised when the MELRADEX hard number exceeds the
                                // latest RCM hard number, both as computed by
                                // TagRevision.GetHardRevision.
                                if (melradexTaglastDigit > latestTaglastDigit)
                                {
                                    AddTagRevisionRecommendation(melradexTagRev, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.MELRADEX_tag_revision_history_does_not_follow_the_proper_schema);
                                }
                            }
                            else
                            {
                                TagRevision tagRevision = new TagRevision();
                                // Substring from 0 to the full length copies the whole string, so
                                // CompareTo sees the complete MELRADEX revision.
                                tagRevision.RevisionNumber = melradexTagRev.RevisionNumber.Substring(0, melradexTagRev.RevisionNumber.Length);
                                if (tagRevision.CompareTo(latestRCMRevision) > 0)
                                {
                                    AddTagRevisionRecommendation(melradexTagRev, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.MELRADEX_tag_revision_history_does_not_follow_the_proper_schema);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no RCM revisions, only the first MELRADEX revision is checked, and only when
                    // it is not interim.
                    if (!IsIntermRevision(((TagRevision)melradexTagRevisions[0]).RevisionNumber))
                    {
                        AddTagRevisionRecommendation((TagRevision)melradexTagRevisions[0], ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_found_in_MELRADEX_but_not_in_RCM);
                    }
                }
            }

            reader.Close();
            auditProgressMessage = "Tag Revision Audit Complete";
            // Progress is pinned to 100 at the end, whatever value the last row produced.
            auditProgress = 100;
        }

        /// <summary>
        /// Takes the RCM tag revisions whose forecast date lies in the range and finds each one's
        /// MELRADEX tag under the configured project prefix plus the revision's project. A revision
        /// is flagged when that MELRADEX tag has no revision with the same number. Revisions whose
        /// lookups throw, or whose MELRADEX tag comes back null, are skipped without a flag.
        /// </summary>
        public static void AuditTagRevisionsIFCDateHasPassed(DateTime startDate, DateTime endDate)
        {
            auditProgressMessage = "Start AuditTagRevisionsIFCDateHasPassed";
            DatabaseConnectionInformation MELRADEXInfo = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(false);
            // The prefix comes from the MELRADEX connection settings and is put in front of the
            // RCM project name, so project "P1" with prefix "X-" is looked up as "X-P1".
            string prefix = MELRADEXInfo.ProjectPrefix;
            SearchFilterTagRevision filter = new SearchFilterTagRevision();
            // Searching for past IFC dates is a special case
            // We need to know when the tag issuance has passed the construction date regardless if its IssuedForConstruction
            filter.ForecastStartDate = startDate;
            // The forecast bounds select revisions by forecast date rather than by last edit, so
            // revisions that have not changed recently are still audited.
            filter.ForecastEndDate = endDate;
            //We have to set our filter to return all records possible!
            filter.MaxCount = MAX_LARGE_AUDIT_COUNT;
            DatabaseUtility.SearchRCM(filter);
            System.Collections.ArrayList rcmTagRevisions = DatabaseUtility.SearchResult;
            Tag rcmTag = null;
            Tag melradexTag = null;
            int i = 0;
            foreach (TagRevision rcmTagRev in rcmTagRevisions)
            {
                i++;
                auditProgressMessage = "On revision " + i + " of " + rcmTagRevisions.Count;
                if (rcmTagRev is null)
                    continue;
                try
                {
                    rcmTag = DatabaseUtility.GetTag(rcmTagRev.TagID);
                    // Both lookups share one try, so a failure in either one skips the revision.
                    melradexTag = MELRADEXDatabaseInterface.GetTag(rcmTag, prefix + rcmTagRev.Project);
                }
                catch
                {
                    //this "exception" is meant to weed out tags that have 
                    //been pulled from melradex, but still have a revision in
                    //the RCM table
                    continue;
                }


                // A null MELRADEX tag leaves the revision unflagged here.
                if (melradexTag != null)
                {
                    ArrayList melradexTagRevisions = MELRADEXDatabaseInterface.GetTagRevisions(melradexTag.MELRADEXTagID);
                    bool found = false;
                    //Actual comparison
                    foreach (TagRevision melradexTagRev in melradexTagRevisions)
                    {
                        // Numbers must be equal as strings, so "2a" and "2A" do not match.
                        if (melradexTagRev.RevisionNumber == rcmTagRev.RevisionNumber)
                        {
                            found = true;
                            break;
                        }
                    }
                    //exclude single letter revisions
                    char[] chars = rcmTagRev.RevisionNumber.ToCharArray();
                    // A single-letter revision such as "B" counts as found and is never flagged
                    // here, while "1" or "1A" can be.
                    if ((chars.Length == 1) && Char.IsLetter(chars[0]))
                    {
                        found = true;
                    }

                    if (!found)
                    {
                        AddTagRevisionRecommendation(rcmTagRev, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_IFC_date_has_passed);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the RCM tag revisions whose construction date lies in the range and whose project
        /// is not an as-built one. For each, the latest RCM revision of the tag is compared with
        /// the latest hard revision of each same-named MELRADEX tag. The result is a
        /// merge-verification flag or, when no MELRADEX tag settles the comparison, an
        /// as-built-date flag, and never both for one revision.
        /// </summary>
        public static void AuditTagRevisionsAsBuiltDateHasPassed(DateTime startDate, DateTime endDate)
        {
            auditProgressMessage = "Start AuditTagRevisionsAsBuiltDateHasPassed";
            DatabaseConnectionInformation MELRADEXInfo = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(false);
            string prefix = MELRADEXInfo.ProjectPrefix;
            SearchFilterTagRevision filter = new SearchFilterTagRevision();
            // Searching for past AsBuilt dates is a special case
            // We need to know when the tag issuance has passed the construction date regardless if its IssuedForConstruction
            filter.ConstructionStartDate = startDate;
            filter.ConstructionEndDate = endDate;
            //We have to set our filter to return all records possible!
            filter.MaxCount = MAX_LARGE_AUDIT_COUNT;
            DatabaseUtility.SearchRCM(filter);
            System.Collections.ArrayList rcmTagRevisions = DatabaseUtility.SearchResult;
            System.Collections.ArrayList searchRCMTags = new ArrayList();
            Tag rcmTag = null;
            int i = 0;
            foreach (TagRevision rcmTagRev in rcmTagRevisions)
            {
                i++;
                auditProgressMessage = "On revision " + i + " of " + rcmTagRevisions.Count;
                if (rcmTagRev is null)
                    continue;
                // The exact names "AS BUILT" and "AS-BUILT" are skipped in any case. A null
                // project is skipped as well.
                if (rcmTagRev.Project == null ||
                    rcmTagRev.Project.ToUpper().Equals("AS BUILT") || rcmTagRev.Project.ToUpper().Equals("AS-BUILT"))
                    continue;
                try
                {
                    rcmTag = DatabaseUtility.GetTag(rcmTagRev.TagID);
                    // MELRADEX tags are found by the RCM tag's name alone, across all projects. A
                    // lookup failure skips the revision.
                    searchRCMTags = MELRADEXDatabaseInterface.GetTags(TagUtility.GetName(rcmTag));
                }
                catch
                {
                    //this "exception" is meant to weed out tags that have 
                    //been pulled from melradex, but still have a revision in
                    //the RCM table
                    continue;
                }

                // Run only once per RCM Tag -- Do not Rerun Audit for every Melradex Tag
                bool found = false;
                int foundCounter = 0;
                foreach (Tag melradexTag in searchRCMTags)
                {
                    foundCounter = foundCounter + 1;
                    // Once found is set, the remaining MELRADEX tags with the same name are passed
                    // over. This is how the audit runs at most once per RCM tag.
                    if (melradexTag != null && !found)
                    {
                        ArrayList melradexTagRevisions = MELRADEXDatabaseInterface.GetTagRevisions(melradexTag.MELRADEXTagID);
                        // Both revision lists are fetched again for every same-named MELRADEX tag
                        // until one of them settles the result.
                        ArrayList rcmTagRevisionsTemp = DatabaseUtility.GetTagRevisions(rcmTag.TagID);
                        // Picks the latest single-character MELRADEX revision. See
                        // GetLatestHardRevision for the ordering.
                        TagRevision latestHardRevision = GetLatestHardRevision(melradexTagRevisions);
                        TagRevision latestRCMTagRev = GetLatestTagRevision(rcmTagRevisionsTemp);
                        if (latestRCMTagRev != null)
                        {
                            TagCheckerTool.BeaconLogger.post("latestRCMRevision.RevisionNumber:" + latestRCMTagRev.RevisionNumber);
                        }
                        if (latestHardRevision != null)
                        {
                            TagCheckerTool.BeaconLogger.post("latestMELRADEXRevision.RevisionNumber:" + latestHardRevision.RevisionNumber);
                        }
                        // Without a hard MELRADEX revision there is nothing to compare, so the next
                        // same-named MELRADEX tag is tried.
                        if (latestHardRevision is null)
                        {
                            continue;
                        }

                        // An as-built project on the latest RCM revision ends the search without
                        // any flag.
                        if (latestRCMTagRev.Project.ToUpper().Contains("AS BUILT") || latestRCMTagRev.Project.ToUpper().Contains("AS-BUILT"))
                        {
                            // We're going to ignore "AS BUILT" projects in Beacon
                            found = true; // Avoids future processing
                        }
                        else
                        {
                            try
                            {
                                // Only hard revisions that parse as an integer go on to the
                                // character comparison. Anything else tries the next MELRADEX tag.
                                int parsedMelradexHardRev = int.Parse(latestHardRevision.RevisionNumber);
                            }
                            catch
                            {
                                continue;
                            }
                            char[] chars = latestHardRevision.RevisionNumber.ToCharArray();
                            if ((latestHardRevision.RevisionNumber != null))
                            {
                                if ((chars.Length == 1) && Char.IsLetter(chars[0]))
                                {
                                    found = true;
                                }
                            }
                            // Only the first character is compared, because GetLatestHardRevision
                            // returns one-character revisions. With MELRADEX hard "3", an RCM
                            // latest of "2A" is lower and raises the merge-verification flag,
                            // while "3A" is equal and settles the revision without a flag. "4A" is
                            // higher, so the next same-named tag is tried, and if none settles it
                            // the as-built flag follows.
                            for (int j = 0; j < latestHardRevision.RevisionNumber.Length; j++)
                            {
                                if (!found && ((latestRCMTagRev.RevisionNumber.ToUpper()).ToCharArray()[j] < latestHardRevision.RevisionNumber.ToUpper().ToCharArray()[j]))
                                {
                                    found = true;
                                    // found is set before the flag is added, so the loop below
                                    // does not also raise the as-built flag for this revision.
                                    AddTagRevisionRecommendation(rcmTagRev, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_verify_when_hard_revision_is_to_be_merged);
                                    break;
                                }
                                if (!found && ((latestRCMTagRev.RevisionNumber.ToUpper()).ToCharArray()[j] == latestHardRevision.RevisionNumber.ToUpper().ToCharArray()[j]))
                                {
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Reached when no same-named MELRADEX tag settled the revision, including when the name
                // lookup returned no tags.
                if (!found)
                {
                    AddTagRevisionRecommendation(rcmTagRev, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_AsBuilt_date_has_passed);
                }
            }
        }

        #endregion

        #region Tag Revision

        /// <summary>
        /// Public - Tag Revision Audit
        /// Calls AuditTagRevisions(DateTime.MinValue, DateTime.MaxValue, true)
        /// </summary>
        public static void AuditTagRevisions()
        {
            // Audits the full date range and passes true for skipIgnore, which is handed on to the
            // hard and soft revision checks.
            AuditTagRevisions(DateTime.MinValue, DateTime.MaxValue, true);
        }

        /// <summary>
        /// Audits the latest tag revisions of the RCM tags changed between the given dates, then checks the
        /// changed MELRADEX tag revisions against RCM
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="skipIgnore"></param>
        /// </summary>
        public static void AuditTagRevisions(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // Checks the latest revision of each active, non-wildcard RCM tag edited in the range.
            // It then checks every changed MELRADEX tag revision from
            // GetChangedTagRevisions(DateTime.MinValue), so the MELRADEX half is not limited by
            // startDate or endDate. Recommendations are added straight to the audit with fixed
            // keys, so ignore bits are not consulted in this method.
            TagRevisionAudit theAudit = new TagRevisionAudit();
            AuditResult = theAudit;
            string msg = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            // get the changed tags in rcm within the given date constraints
            SearchFilterTag rcmFilter = new SearchFilterTag();
            rcmFilter.LastEditStartDate = startDate;
            rcmFilter.LastEditEndDate = endDate;
            DatabaseUtility.SearchRCM(rcmFilter);
            ArrayList rcmTags = DatabaseUtility.SearchResult;

            // this will store all of those tags we need to audit against MELRADEX
            ArrayList rcmTagRevisions = new ArrayList();

            // collect the latest revision of each active tag
            foreach (Tag tag in rcmTags)
            {
                if (tag.DeletedState == (int)DatabaseUtilityConstant.DeletedState.NotDeleted)
                {
                    if (!tag.ComponentNumber.Contains("@"))
                    {
                        ArrayList revisions = DatabaseUtility.GetTagRevisions(tag.TagID);
                        // Only the single latest revision per tag goes on to the checks below, and
                        // tags without revisions are dropped.
                        TagRevision latestRevision = GetLatestTagRevision(revisions);
                        if (latestRevision != null)
                        {
                            rcmTagRevisions.Add(latestRevision);
                        }
                    }
                }
            }

            // section 1 - verify that the hard and soft issued revisions are valid
            foreach (TagRevision tagRevision in rcmTagRevisions)
            {
                // A valid one-character revision is handed to AuditHardTagRevision, and a valid
                // two-character one to AuditSoftTagRevision. A valid revision of any other length
                // throws and ends the whole audit. An invalid one is recorded with key 8.
                bool isRevisionValid = DatabaseUtility.RevisionIsValid(tagRevision.RevisionNumber);
                if (isRevisionValid)
                {
                    if (tagRevision.RevisionNumber.Length == 1)
                    {
                        AuditHardTagRevision(tagRevision, skipIgnore, theAudit);
                    }
                    else if (tagRevision.RevisionNumber.Length == 2)
                    {
                        AuditSoftTagRevision(tagRevision, skipIgnore, theAudit);
                    }
                    else
                    {
                        // The throw leaves the recommendations gathered so far in AuditResult and
                        // skips the MELRADEX section below.
                        throw new Exception("AuditUtility::AuditTagRevisions: There is Error when auditing TagRevisions: the number of TagRevision is not right");
                    }
                }
                else
                {
                    Recommendation rec = new Recommendation();
                    rec = new Recommendation();
                    rec.Problem = ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_has_an_invalid_number.ToString();
                    rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_has_an_invalid_number.ToString());
                    rec.ErrorMessageKey = 8;
                    theAudit.AddInvalidTagRevision(tagRevision, rec);
                }
            }

            // section 2 - check the modified melradex tags for any of them that do not exist in rcm
            // this part is generic - no matter if its a hard or soft issued tag we are looking for
            ArrayList melradexTagRevisionsAll = MELRADEXDatabaseInterface.GetChangedTagRevisions(DateTime.MinValue);

            foreach (TagRevision melradexTagRev in melradexTagRevisionsAll)
            {
                // A MELRADEX revision in an invalid format is recorded with key 10 and not
                // compared further.
                bool melradexTagAtleastOneRevValid = DatabaseUtility.RevisionIsValid(melradexTagRev.RevisionNumber);

                if (!melradexTagAtleastOneRevValid)
                {
                    Recommendation rec = new Recommendation();
                    rec = new Recommendation();
                    rec.Problem = ConfigurationUtility.TagRevisionAuditErrorMessageKeys.MELRADEX_tag_revision_history_does_not_follow_the_proper_schema.ToString();
                    rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.MELRADEX_tag_revision_history_does_not_follow_the_proper_schema.ToString());
                    rec.ErrorMessageKey = 10;
                    theAudit.AddInvalidTagRevision(melradexTagRev, rec);
                    continue;
                }

                bool melradexTagRevFound = false;
                // Fetches the RCM revisions stored for the MELRADEX revision's TagID. The loops
                // below look among these for a link and for a number match.
                System.Collections.ArrayList melradexTagRevisions = DatabaseUtility.GetTagRevisionsBySPIID(melradexTagRev.TagID);

                foreach (TagRevision rcmTagRev in melradexTagRevisions)
                {
                    // Deleted RCM revisions are ignored when matching by linked id. The number
                    // check after this loop still includes them.
                    if (!rcmTagRev.IsDeleted)
                    {
                        // Revisions are matched by linked MELRADEX revision id. A matching id with a
                        // different number, compared case-insensitively, means the revision was
                        // renamed in MELRADEX.
                        if (rcmTagRev.MELRADEXRevisionID == melradexTagRev.RevisionID)
                        {
                            melradexTagRevFound = true;
                            // check to make sure the tag revision number is still the same
                            int match = string.Compare(rcmTagRev.RevisionNumber, melradexTagRev.RevisionNumber, true);
                            if (match != 0)
                            {
                                Recommendation rec = new Recommendation();
                                rec = new Recommendation();
                                rec.Problem = ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_name_changed_in_MELRADEX.ToString();
                                rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_name_changed_in_MELRADEX.ToString());
                                rec.ErrorMessageKey = 7;
                                theAudit.AddInvalidTagRevision(rcmTagRev, rec);
                            }
                        }
                    }
                }

                // check if the tag exists
                if (!melradexTagRevFound)
                {
                    // if the melradex tag was found by tag name but not tag revision id, it may have been deleted or merged and we will let another audit determine if the tag still exists
                    bool foundAltered = false;
                    // Reached only when no live RCM revision carries this MELRADEX revision's id.
                    // Any RCM revision with the same number, deleted or not and compared
                    // case-insensitively, makes the method throw and end the audit. Otherwise the
                    // MELRADEX revision is recorded as missing from RCM with key 6.
                    foreach (TagRevision rcmTagRev in melradexTagRevisions)
                    {
                        if (string.Compare(rcmTagRev.RevisionNumber, melradexTagRev.RevisionNumber, true) == 0)
                        {
                            foundAltered = true;
                        }
                    }

                    if (foundAltered)
                    {
                        throw new Exception("This shouldnt be happening... does it? AUDITUTILITY::AUDITTAGREVISIONS - if(found) ...");
                    }

                    Recommendation rec = new Recommendation();
                    rec = new Recommendation();
                    rec.Problem = ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_found_in_MELRADEX_but_not_in_RCM.ToString();
                    rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_found_in_MELRADEX_but_not_in_RCM.ToString());
                    rec.ErrorMessageKey = 6;
                    theAudit.AddInvalidTagRevision(melradexTagRev, rec);
                }
            }
        }

        /// <summary>
        /// Private - Checks the latest soft tag revision created in RCM against the latest hard and soft tag revisions in MELRADEX
        /// and flags revisions that were deleted from MELRADEX or reserved without the tag being claimed to a project
        /// </summary>
        /// <param name="tagRevision"></param>
        /// <param name="skipIgnore"></param>
        /// <param name="tagRevisionAudit"></param>
        private static void AuditSoftTagRevision(TagRevision tagRevision, bool skipIgnore, TagRevisionAudit tagRevisionAudit)
        {
            // Compares one RCM soft revision with the latest hard and soft revisions of its
            // MELRADEX tag, then checks its link. found starts true. It is cleared when the RCM
            // hard character is lower than the latest MELRADEX hard one, or when the RCM revision
            // sorts below the latest MELRADEX soft one. If it is still true the method throws. For
            // example, MELRADEX holding only hard "2" against RCM "2A" throws, and so does a
            // MELRADEX tag with no revisions.
            bool revisionIsValid = DatabaseUtility.RevisionIsValid(tagRevision.RevisionNumber);
            string msg = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            if (!revisionIsValid)
            {
                Recommendation rec = new Recommendation();
                rec = new Recommendation();
                rec.Problem = ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_has_an_invalid_number.ToString();
                rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_has_an_invalid_number.ToString());
                rec.ErrorMessageKey = 8;
                tagRevisionAudit.AddInvalidTagRevision(tagRevision, rec);
                return;
            }
            else
            {
                // get the melradex revisions and compare to the rcm tagRevision data
                bool found = true;
                // The RCM tag is reloaded by id to get its MELRADEX tag id. Both latest-revision
                // helpers below read the same list.
                ArrayList melradexTagRevisionList = MELRADEXDatabaseInterface.GetTagRevisions(DatabaseUtility.GetTag(tagRevision.TagID).MELRADEXTagID);
                TagRevision latestMELRADEXHardRevision = GetLatestHardRevision(melradexTagRevisionList);
                TagRevision latestMELRADEXSoftRevision = GetLatestSoftRevision(melradexTagRevisionList);

                // Only the leading character of each revision takes part in this test. RCM "1B"
                // against MELRADEX hard "2" clears found, because '1' < '2'.
                if (latestMELRADEXHardRevision != null)
                {
                    // Only the leading hard character of the RCM revision is compared with the
                    // latest hard revision in MELRADEX.
                    char hardRCMRev = tagRevision.RevisionNumber[0];
                    char hardMELRADEXRev = latestMELRADEXHardRevision.RevisionNumber[0];
                    if (hardRCMRev < hardMELRADEXRev)
                    {
                        found = false;
                    }
                }

                if (latestMELRADEXSoftRevision != null)
                {
                    char[] latestRCMRevision = tagRevision.RevisionNumber.ToUpper().ToCharArray();
                    char[] latestMELRADEXRevision = latestMELRADEXSoftRevision.RevisionNumber.ToUpper().ToCharArray();
                    // The comparison uses upper-cased characters. RCM "2A" against MELRADEX "2B"
                    // ties on '2', and 'A' < 'B' clears found, while "3A" against "2B" leaves it
                    // set.
                    if (latestRCMRevision[0] < latestMELRADEXRevision[0])
                    {
                        found = false;
                    }
                    else if (latestRCMRevision[0] == latestMELRADEXRevision[0])
                    {
                        if (latestRCMRevision[1] < latestMELRADEXRevision[1])
                        {
                            found = false;
                        }
                    }
                }

                // When MELRADEX has both a hard and a soft revision, found is always cleared, so the
                // throw below is skipped.
                if (latestMELRADEXHardRevision != null && latestMELRADEXSoftRevision != null)
                {
                    found = false;
                }

                if (found)
                {
                    throw new Exception("Audit Utility - hard and soft revision in melradex");
                }

                // A nonzero MELRADEXRevisionID means the revision is already linked, so the link
                // is checked for a deleted or renamed MELRADEX revision.
                if (tagRevision.MELRADEXRevisionID != 0)
                {
                    // now verify the tag still exists in melradex
                    TagRevision melradexTagRevisionWithID = null;
                    foreach (TagRevision melradexTagRev in melradexTagRevisionList)
                    {
                        // There is no break, so if two MELRADEX revisions share the id, the last
                        // one in the list is used.
                        if (melradexTagRev.MELRADEXRevisionID == tagRevision.MELRADEXRevisionID)
                        {
                            melradexTagRevisionWithID = melradexTagRev;
                        }
                    }
                    // No MELRADEX revision with the linked id means it was removed in MELRADEX,
                    // and the revision is recorded with key 9.
                    if (melradexTagRevisionWithID == null)
                    {
                        // the tag has been deleted from MELRADEX but its revision is in RCM - this should be a flag
                        Recommendation rec = new Recommendation();
                        rec = new Recommendation();
                        rec.Problem = ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_Revision_has_been_deleted_from_MELRADEX.ToString();
                        rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_Revision_has_been_deleted_from_MELRADEX.ToString());
                        rec.ErrorMessageKey = 9;
                        tagRevisionAudit.AddInvalidTagRevision(tagRevision, rec);
                    }
                    else
                    {
                        // The comparison ignores case, so "2a" and "2A" match, while "2A" and "2B"
                        // are reported as a rename with key 7.
                        if (string.Compare(tagRevision.RevisionNumber, melradexTagRevisionWithID.RevisionNumber, true) != 0)
                        {
                            // the tag revision name has been changed!
                            Recommendation rec = new Recommendation();
                            rec = new Recommendation();
                            rec.Problem = ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_name_changed_in_MELRADEX.ToString();
                            rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_name_changed_in_MELRADEX.ToString());
                            rec.ErrorMessageKey = 7;
                            tagRevisionAudit.AddInvalidTagRevision(tagRevision, rec);
                        }
                    }
                }
                else
                {
                    bool foundRev = false;
                    int securePatchCount = 0;
                    // For an unlinked revision, the MELRADEX tag is found from the RCM tag and its
                    // MELRADEXProject. The first MELRADEX revision whose TagID equals that tag's
                    // MELRADEX id then supplies the id to link.
                    Tag dbModTag = DatabaseUtility.GetTag(tagRevision.TagID);
                    ArrayList securePatchRevs = MELRADEXDatabaseInterface.GetTagRevisions(dbModTag.MELRADEXTagID);
                    Tag foundTag = MELRADEXDatabaseInterface.GetTag(dbModTag, dbModTag.MELRADEXProject);
                    if (foundTag != null)
                    {
                        foreach (TagRevision melradexTagRev in securePatchRevs)
                        {
                            if (melradexTagRev.TagID == foundTag.MELRADEXTagID)
                            {
                                // securePatchCount holds that MELRADEX revision id, which is
                                // stored on the RCM revision below.
                                securePatchCount = melradexTagRev.MELRADEXRevisionID;
                                foundRev = true;
                                break;
                            }
                        }
                    }

                    if (foundRev)
                    {
                        // Links the RCM revision to the MELRADEX revision id that was found and saves
                        // it. Later runs then take the linked-id branch.
                        tagRevision.MELRADEXRevisionID = securePatchCount;
                        DatabaseUtility.UpdateTagRevision(tagRevision);
                    }
                    else
                    {
                        Recommendation rec = new Recommendation();
                        rec = new Recommendation();
                        rec.Problem = ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_is_reserved_but_the_tag_is_not_claimed_to_a_project.ToString();
                        rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.TagRevisionAuditErrorMessageKeys.Tag_revision_is_reserved_but_the_tag_is_not_claimed_to_a_project.ToString());
                        rec.ErrorMessageKey = 1;
                        // No matching MELRADEX tag or revision leaves the revision recorded with
                        // key 1, as reserved while its tag is not claimed to a project.
                        tagRevisionAudit.AddInvalidTagRevision(tagRevision, rec);
                    }
                }
            }
        }
        /// <summary>
        /// Called inside AuditTagRevisions.
        /// Hard tag revisions are not audited against MELRADEX.
        /// </summary>
        /// <param name="tagRevision"></param>
        /// <param name="skipIgnore"></param>
        /// <param name="tagRevisionAudit"></param>
        private static void AuditHardTagRevision(TagRevision tagRevision, bool skipIgnore, TagRevisionAudit tagRevisionAudit)
        {
        }

        #endregion

        #region Panel

        public static void AuditPanel(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // Runs seven panel checks in a fixed order into one fresh WiringPanelAudit. Each step
            // overwrites the progress value, so the bar restarts with every step.
            AuditResult = new WiringPanelAudit();

            auditProgressMessage = "Searching for Panels with name changed in MELRADEX audit...";
            // The rename check adds directly to the audit, so skipIgnore is passed but has no
            // effect on its findings.
            PanelNameChangedInMELRADEXAudit(startDate, endDate, skipIgnore);            

            auditProgressMessage = "Searching for claimed Panels deleted in MELRADEX...";
            ClaimedPanelIsDeletedAudit(skipIgnore);

            auditProgressMessage = "Searching for panels deleted in MELRADEX...";
            PanelIsDeletedAudit(skipIgnore);

            auditProgressMessage = "Searching for new Panels in MELRADEX...";
            NewPanelAudit(startDate, endDate, skipIgnore);

            auditProgressMessage = "Searching for expired Panels...";
            ExpiredPanelsAudit(startDate, endDate, skipIgnore);

            auditProgressMessage = "Searching for panels whose construction date has passed...";
            PanelConstructionDateHasPassed(startDate, endDate, skipIgnore);

            auditProgressMessage = "Searching for panels whose asbuilt date has passed...";
            PanelAsBuiltDateHasPassed(startDate, endDate, skipIgnore);
        }
        public static void AuditPanel(DateTime startDate, DateTime endDate)
        {
            // Passes false, which makes AddPanelRecommendation record panels even when their
            // ignore bit is set.
            AuditPanel(startDate, endDate, false);
        }
        public static void AuditStrip(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // Runs seven strip checks into a fresh StripAudit, in an order that differs from the
            // panel audit: the expired check comes second here.
            AuditResult = new StripAudit();            

            auditProgressMessage = "Searching for Strips with name changed in MELRADEX audit...";
            StripNameChangedInMELRADEXAudit(startDate, endDate, skipIgnore);
            
            auditProgressMessage = "Searching for expired Strips...";
            ExpiredStripsAudit(startDate, endDate, skipIgnore);
            
            auditProgressMessage = "Searching for claimed strips deleted in MELRADEX...";
            ClaimedStripIsDeletedAudit(skipIgnore);
            
            auditProgressMessage = "Searching for strips deleted in MELRADEX...";
            StripIsDeletedAudit(skipIgnore);
            
            auditProgressMessage = "Searching for new strips in MELRADEX...";
            NewStripAudit(startDate, endDate, skipIgnore);
            
            auditProgressMessage = "Searching for strips whose construction date has passed...";
            StripConstructionDateHasPassed(startDate, endDate, skipIgnore);

            auditProgressMessage = "Searching for strips whose asbilt date has passed...";
            StripAsBuiltDateHasPassed(startDate, endDate, skipIgnore);
        }
        public static void AuditStrip(DateTime startDate, DateTime endDate)
        {
            // Passes false, so strip ignore bits are overridden as in the panel overload.
            AuditStrip(startDate, endDate, false);
           
        }
        public static void AuditPanelStripRevisions(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // Runs three strip revision checks into a fresh StripRevisionAudit, which
            // AddStripRevisionRecommendation casts AuditResult to.
            AuditResult = new StripRevisionAudit();            

            auditProgressMessage = "Searching for strip revisions whose IFC date has passed...";
            StripRevisionIFCDatePassedAudit(startDate, endDate, skipIgnore);
            
            auditProgressMessage = "Searching for strip revisions whose as built date has passed...";
            StripRevisionAsBuiltDatePassedAudit(startDate, endDate, skipIgnore);

            auditProgressMessage = "Searching for invalid strip revisions...";
            InvalidStripRevisionAudit(startDate, endDate, skipIgnore);
        }
        public static void AuditPanelStripRevisions(DateTime startDate, DateTime endDate)
        {
            // Passes false for skipIgnore, which AddStripRevisionRecommendation does not consult.
            AuditPanelStripRevisions(startDate, endDate, false);
        }

        /// <summary>
        /// Returns the lastest soft revision of the given tag
        /// </summary>
        /// <param name="tagRevisionList"></param>
        /// <returns></returns>
        private static TagRevision GetLatestSoftRevision(ArrayList tagRevisionList)
        {
            // Returns a two-character revision whose upper-cased characters reach the starting
            // threshold "1A", meaning a first character above '1', or '1' with a second character
            // of 'A' or higher. One-character revisions and revisions below the threshold, such as
            // "0C", are never returned, and null comes back when none qualify.
            TagRevision returnRev = null;
            char[] latestRev = new char[] { '1', 'A' };
            foreach (TagRevision revision in tagRevisionList)
            {
                if (revision.RevisionNumber.Length == 2)
                {
                    char[] testChar = revision.RevisionNumber.ToUpper().ToCharArray();
                    if (testChar[0] > latestRev[0])
                    {
                        latestRev = testChar;
                        returnRev = revision;
                        break;
                    }
                    else if (testChar[0] == latestRev[0])
                    {
                        if (testChar[1] >= latestRev[1])
                        {
                            latestRev = testChar;
                            returnRev = revision;
                            break;
                        }
                    }
                }
            }
            return returnRev;
        }

        private static TagRevision GetLatestHardRevision(ArrayList tagRevisionList)
        {
            // Scans every one-character revision and keeps the last one whose upper-cased
            // character is at or above the highest seen so far, starting from '1'. ["1", "3", "2"]
            // returns "3", while "0" alone returns null. Letters sort above digits in char order,
            // so "A" beats "9".
            TagRevision returnRev = null;
            char[] latestRev = new char[] { '1' };
            foreach (TagRevision revision in tagRevisionList)
            {
                if (revision.RevisionNumber.Length == 1)
                {
                    char[] testChar = revision.RevisionNumber.ToUpper().ToCharArray();
                    if (testChar[0] >= latestRev[0])
                    {
                        latestRev = testChar;
                        returnRev = revision;
                    }
                }
            }
            return returnRev;
        }

        /// <summary>
        /// Tracks the highest one-character (hard) revision and the highest two-character (soft)
        /// revision separately, with ties going to the later item. It prefers the hard one when
        /// there is no soft one or when its character is at or above the soft one's first
        /// character. Hard "2" with soft "2B" gives "2", hard "2" with "3A" gives "3A", and hard
        /// "3" with "2C" gives "3". Revisions of other lengths are ignored, and an empty list gives
        /// null.
        /// </summary>
        private static TagRevision GetLatestTagRevision(ArrayList tagRevisionList)
        {
            char[] compareHard;
            char[] compareBeacon;
            TagRevision returnRev = null;
            TagRevision tempBeaconCheck = null;
            TagRevision tempHardCheck = null;
            //Make a hard and soft comparison in same method for error checking later
            foreach (TagRevision revision in tagRevisionList)
            {
                if (revision.RevisionNumber.Length == 1)
                {
                    if (tempHardCheck is null)
                    {
                        tempHardCheck = revision;
                    }
                    else
                    {
                        compareHard = revision.RevisionNumber.ToUpper().ToCharArray();
                        if (compareHard[0] >= tempHardCheck.RevisionNumber[0])
                        {
                            tempHardCheck = revision;
                        }
                    }
                }
                if(revision.RevisionNumber.Length == 2)
                {
                    if (tempBeaconCheck is null)
                    {
                        tempBeaconCheck = revision;
                    }
                    else
                    {
                        compareBeacon = revision.RevisionNumber.ToUpper().ToCharArray();
                        if (compareBeacon[0] > tempBeaconCheck.RevisionNumber[0])
                        {
                            tempBeaconCheck = revision;
                        }
                        else if (compareBeacon[0] == tempBeaconCheck.RevisionNumber[0])
                        {
                            if (compareBeacon[1] >= tempBeaconCheck.RevisionNumber[1])
                            {
                                tempBeaconCheck = revision;
                            }
                        }
                    }
                }
                if (tempBeaconCheck != null)
                {
                    returnRev = tempBeaconCheck;
                }
            }

            char tagInMELRADEX;
            char tagInRCM;
            // With no soft candidate, returnRev is still null here and the hard candidate is
            // returned as it is.
            if (tempHardCheck != null)
            {
                if (returnRev is null)
                {
                    returnRev = tempHardCheck;
                }
                else
                {
                    tagInMELRADEX = tempHardCheck.RevisionNumber[0];
                    tagInRCM = returnRev.RevisionNumber[0];
                    if (tagInMELRADEX == tagInRCM)
                    {
                        //Look for difference
                        returnRev = tempHardCheck;
                    }
                    else if (tagInMELRADEX > tagInRCM)
                    {
                        //Soft revision took the number of the latest hard Revision
                        returnRev = tempHardCheck;
                    }
                }
            }
            return returnRev;
        }

        /// <summary>
        /// Loop revision counterpart of GetLatestTagRevision. It splits revisions into
        /// one-character hard and two-character soft candidates and returns the hard one when there
        /// is no soft one or when its character is at or above the soft one's first character.
        /// </summary>
        private static LoopRevision GetLatestLoopRevision(ArrayList loopRevisionList)
        {
            char[] compareHard;
            char[] compareBeacon;
            LoopRevision returnRev = null;
            LoopRevision tempBeaconCheck = null;
            LoopRevision tempHardCheck = null;
            //Make a hard and a soft comparison in same method for error checking later
            foreach (LoopRevision revision in loopRevisionList)
            {
                if (revision.RevisionNumber.Length == 1)
                {
                    if (tempHardCheck is null)
                    {
                        tempHardCheck = revision;
                    }
                    else
                    {
                        compareHard = revision.RevisionNumber.ToUpper().ToCharArray();
                        if (compareHard[0] >= tempHardCheck.RevisionNumber[0])
                        {
                            tempHardCheck = revision;
                            break;
                        }
                    }
                }
                if (revision.RevisionNumber.Length == 2)
                {
                    if (tempBeaconCheck is null)
                    {
                        tempBeaconCheck = revision;
                    }
                    else
                    {
                        compareBeacon = revision.RevisionNumber.ToUpper().ToCharArray();
                        if (compareBeacon[0] > tempBeaconCheck.RevisionNumber[0])
                        {
                            tempBeaconCheck = revision;
                            break;
                        }
                        else if (compareBeacon[0] == tempBeaconCheck.RevisionNumber[0])
                        {
                            if (compareBeacon[1] >= tempBeaconCheck.RevisionNumber[1])
                            {
                                tempBeaconCheck = revision;
                                break;
                            }
                        }
                    }
                }
                if (tempBeaconCheck != null)
                {
                    returnRev = tempBeaconCheck;
                }
            }

            char loopInMELRADEX;
            char loopInRCM;
            if (tempHardCheck != null)
            {
                if (returnRev is null)
                {
                    returnRev = tempHardCheck;
                }
                else
                {
                    loopInMELRADEX = tempHardCheck.RevisionNumber[0];
                    loopInRCM = returnRev.RevisionNumber[0];
                    if (loopInMELRADEX == loopInRCM)
                    {
                        //Look for difference
                        returnRev = tempHardCheck;
                    }
                    else if (loopInMELRADEX > loopInRCM)
                    {
                        //Soft revision took the number of the latest hard Revision
                        returnRev = tempHardCheck;
                    }
                }
            }
            return returnRev;
        }

        /// <summary>
        /// Writes value as the whole IgnoreAudit mask of each loop and saves it, replacing any
        /// earlier bits. For example, 5 sets bits 0 and 2 and clears the rest. IgnoreTags instead
        /// treats its number as a single bit index to add.
        /// </summary>
        public static void IgnoreLoops(ArrayList loops, int value)
        {
            foreach (Loop loop in loops)
            {
                if (loop is null)
                    continue;

                //use the audit types for this
                loop.IgnoreAudit = value;
                DatabaseUtility.UpdateLoop(loop);
            }
        }

        /// <summary>
        /// Adds one ignore bit per tag through SetIgnoreAudit. ignoreAudit is the bit index, so 3
        /// ORs in the value 8 and keeps any other bits already set.
        /// </summary>
        public static void IgnoreTags(ArrayList tags, int ignoreAudit)
        {
            foreach (Tag tag in tags)
            {
                if (tag is null)
                    continue;

                SetIgnoreAudit(tag, ignoreAudit);
            }
        }

        /// <summary>
        /// Sets each loop's IgnoreNonMerged flag and saves it. Null entries are skipped.
        /// </summary>
        public static void IgnoreNonMergedLoops(ArrayList loops)
        {
            foreach (Loop loop in loops)
            {
                if (loop is null)
                    continue;

                loop.IgnoreNonMerged = true;
                DatabaseUtility.UpdateLoop(loop);
            }
        }

        /// <summary>
        /// Sets each loop's IgnoreRevisions flag and saves it. Null entries are skipped.
        /// </summary>
        public static void IgnoreLoopRevisions(ArrayList loops)
        {
            foreach (Loop loop in loops)
            {
                if (loop is null)
                    continue;

                loop.IgnoreRevisions = true;
                DatabaseUtility.UpdateLoop(loop);
            }
        }

        /// <param name="container">this is the IgnoreAudit object... contains integers in the first 32 bits representing an audit type to ignore</param>
        /// <param name="setting">this is an audit type to ignore when checking the container object's IgnoreAudit property</param>
        /// <returns>To determine if we are to ignore the given audit type, we and the two and determine if the result isnt zero</returns>
        public static bool IsAuditIgnored(int container, int setting)
        {
            // Treats container as a 32-bit mask and setting as a bit index from 0 to 31. Other
            // indices throw, which is why message keys above 31 cannot be used with the
            // Add…Recommendation helpers. With container 10 (binary 1010), setting 3 tests mask 8
            // and returns true, while setting 2 tests mask 4 and returns false.
            bool ignore = false;

            if (setting >= 32 || setting < 0)
                throw new Exception("AuditUtility::IsAuditIgnored incorect value " + setting);
            // The range check above keeps the shift within 0 to 31, so the mask is always a single
            // bit of an int.
            setting = 1 << setting;
            if ((container & setting) != 0)
            {
                ignore = true;
            }

            return ignore;
        }

        /// <summary>
        /// Sets the bit of the given audit type in the object's IgnoreAudit value and saves the object
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="ignoreAudit"></param>
        public static void SetIgnoreAudit(object obj, int ignoreAudit)
        {
            // Adds the bit to the object's mask and saves it through the matching DatabaseUtility
            // update. There is no range check here, and C# uses only the low five bits of an int
            // shift count, so an index of 33 sets bit 1. StripRevision objects are accepted but
            // left unchanged, and any other type throws.
            int setting = 1 << ignoreAudit;

            if (obj is Loop)
            {
                Loop loop = (Loop)obj;
                loop.IgnoreAudit = loop.IgnoreAudit | setting;
                DatabaseUtility.UpdateLoop(loop);
            }
            else if (obj is LoopRevision)
            {
                LoopRevision loopRevision = (LoopRevision)obj;
                loopRevision.IgnoreAudit = loopRevision.IgnoreAudit | setting;
                DatabaseUtility.UpdateLoopRevision(loopRevision);
            }
            else if (obj is Tag)
            {
                Tag tag = (Tag)obj;
                tag.IgnoreAudit = tag.IgnoreAudit | setting;
                DatabaseUtility.UpdateTag(tag);
            }
            else if (obj is TagRevision)
            {
                TagRevision tagRevision = (TagRevision)obj;
                tagRevision.IgnoreAudit = tagRevision.IgnoreAudit | setting;
                DatabaseUtility.UpdateTagRevision(tagRevision);
            }
            else if (obj is WiringPanel)
            {
                WiringPanel panel = (WiringPanel)obj;
                panel.IgnoreAudit = panel.IgnoreAudit | setting;
                DatabaseUtility.UpdatePanel(panel);
            }
            else if (obj is Strip)
            {
                Strip strip = (Strip)obj;
                strip.IgnoreAudit = strip.IgnoreAudit | setting;
                DatabaseUtility.UpdateStrip(strip);
            }
            else if (obj is StripRevision)
            {
                return;
            }
            else
            {
                throw new Exception("AuditUtility::SetIgnoreAudit non loop or tag object passed to method");
            }

        }

        public static void UnsetIgnoreAudit(object obj, int ignoreAudit)
        {
            // Clears the bit with AND NOT and saves the object, so mask 10 with index 3 becomes 10
            // & ~8 = 2. Type handling is the same as in SetIgnoreAudit.
            int setting = 1 << ignoreAudit;

            if (obj is Loop)
            {
                Loop loop = (Loop)obj;
                loop.IgnoreAudit = loop.IgnoreAudit & ~setting;
                DatabaseUtility.UpdateLoop(loop);
            }
            else if (obj is LoopRevision)
            {
                LoopRevision loopRevision = (LoopRevision)obj;
                loopRevision.IgnoreAudit = loopRevision.IgnoreAudit & ~setting;
                DatabaseUtility.UpdateLoopRevision(loopRevision);
            }
            else if (obj is Tag)
            {
                Tag tag = (Tag)obj;
                tag.IgnoreAudit = tag.IgnoreAudit & ~setting;
                DatabaseUtility.UpdateTag(tag);
            }
            else if (obj is TagRevision)
            {
                TagRevision tagRevision = (TagRevision)obj;
                tagRevision.IgnoreAudit = tagRevision.IgnoreAudit & ~setting;
                DatabaseUtility.UpdateTagRevision(tagRevision);
            }
            else if (obj is WiringPanel)
            {
                WiringPanel panel = (WiringPanel)obj;
                panel.IgnoreAudit = panel.IgnoreAudit & ~setting;
                DatabaseUtility.UpdatePanel(panel);
            }
            else if (obj is Strip)
            {
                Strip strip = (Strip)obj;
                strip.IgnoreAudit = strip.IgnoreAudit & ~setting;
                DatabaseUtility.UpdateStrip(strip);
            }
            else if (obj is StripRevision)
            {
                return;
            }
            else
            {
                throw new Exception("AuditUtility::SetIgnoreAudit non loop or tag object poassed to method");
            }
        }

        /**
         * The melradex_panel_id in RCM does not match the Panel Id in MELRADEX, because when SpecPlus deletes a tag the relation is dropped in the
         * scope_item_relation table which would corrupt the RCM data
         */
        private static void PanelNameChangedInMELRADEXAudit(
            DateTime startDate,
            DateTime endDate,
            bool skipIgnore)
        {
            // Checks panel renames in two passes. First, each MELRADEX panel changed in the range
            // is compared exactly with the RCM panel linked to its id. Then each as-built panel
            // relation in scope_item_relation, limited by the relation's chg_date, has its panel
            // name compared, trimmed, with the panels on its project and as-built sides. Findings
            // go straight into the WiringPanelAudit with key 1, so skipIgnore, ignore bits and
            // deleted state play no part. Progress is set to 33 and 66 between the steps.
            string msg = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            // get the panel table id!!
            string sql;
            sql = "select table_id from table_list where table_name = 'PANEL'";
            int panelTableID = (int)(decimal)DatabaseUtility.ExecuteScalar(sql, DatabaseUtility.ConnectToMELRADEX());

            // The first pass reads every panel, narrowed only by the chg_date filters built next.
            sql = "select panel_name, panel_id from panel";

            string startQuery = "";
            string endQuery = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startQuery, ref endQuery);

            if (startQuery.Length > 0)
            {
                sql += " WHERE " + startQuery;
                if (endQuery.Length > 0)
                {
                    sql += " AND " + endQuery;
                }
            }
            else if (endQuery.Length > 0)
            {
                sql += " WHERE " + endQuery;
            }

            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                string panelName = DatabaseUtility.DbString(reader, "panel_name");
                int panelID = DatabaseUtility.DbInt(reader, "panel_id");
                WiringPanel rcmPanel = null;

                try
                {
                    // A lookup failure counts as no linked RCM panel, and the row is skipped.
                    rcmPanel = DatabaseUtility.GetPanelByMELRADEXPanelID(panelID);
                }
                catch
                {
                }

                if (rcmPanel != null)
                {

                    // Check if there is a difference in the panel name
                    if (!rcmPanel.PanelName.Equals(panelName))
                    {
                        // The panel name has been modified in MELRADEX!
                        Recommendation rec = new Recommendation();
                        rec.Problem = ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_name_has_changed_in_MELRADEX.ToString();
                        rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_name_has_changed_in_MELRADEX.ToString());
                        rec.ErrorMessageKey = 1;
                        ((WiringPanelAudit)AuditResult).AddInvalidPanel(rcmPanel, rec);
                    }
                }
            }
            // Fixed progress marker between the two passes.
            auditProgress = 33;

            sql = "select DISTINCT panel_name, panel_id, proj_item_id1, asbuilt_item_id1 from panel " +
                "INNER JOIN scope_item_relation ON panel.panel_id = scope_item_relation.asbuilt_item_id1 " +
                "where scope_item_relation.table_id = " + panelTableID;

            // Regenerates the filter strings into the same variables before they are reused for
            // the relation query.
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startQuery, ref endQuery);

            if (startQuery.Length > 0)
            {
                // Each filter is prefixed with the relation table name and joined with AND,
                // because the base query already has a WHERE clause.
                sql += " AND scope_item_relation." + startQuery;
                if (endQuery.Length > 0)
                {
                    sql += " AND scope_item_relation." + endQuery;
                }
            }
            else if (endQuery.Length > 0)
            {
                sql += " AND scope_item_relation." + endQuery;
            }

            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                string panelName = DatabaseUtility.DbString(reader, "panel_name");
                int panelID = DatabaseUtility.DbInt(reader, "panel_id");
                int proj_ID1 = DatabaseUtility.DbInt(reader, "proj_item_id1");
                int asbuilt_ID1 = DatabaseUtility.DbInt(reader, "asbuilt_item_id1");

                WiringPanel connectedPanel = null;
                try
                {
                    // Looks up the project-side panel by proj_item_id1. A throw means it no longer
                    // exists and the comparison is skipped.
                    connectedPanel = MELRADEXDatabaseInterface.GetPanel(proj_ID1);
                }
                catch (Exception ex)
                {
                    // do nothing - it means the panel no longer exists in melradex
                }

                if (connectedPanel != null)
                {
                    // Check if there is a difference in the panel name
                    if (!connectedPanel.PanelName.Trim().Equals(panelName.Trim()))
                    {
                        // The panel name has been modified in MELRADEX!
                        Recommendation rec = new Recommendation();
                        rec.Problem = ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_name_has_changed_in_MELRADEX.ToString();
                        rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_name_has_changed_in_MELRADEX.ToString());
                        rec.ErrorMessageKey = 1;
                        ((WiringPanelAudit)AuditResult).AddInvalidPanel(connectedPanel, rec);
                    }
                }

                auditProgress = 66;

                WiringPanel connectedPanel2 = null;
                try
                {
                    // Looks up the as-built-side panel by asbuilt_item_id1 and compares it the
                    // same way, so one relation row can add up to two recommendations.
                    connectedPanel2 = MELRADEXDatabaseInterface.GetPanel(asbuilt_ID1);
                }
                catch (Exception ex)
                {
                    // do nothing - it means the panel no longer exists in melradex
                }

                if (connectedPanel2 != null)
                {
                    // Check if there is a difference in the panel name
                    if (!connectedPanel2.PanelName.Trim().Equals(panelName.Trim()))
                    {
                        // The panel name has been modified in MELRADEX!
                        Recommendation rec = new Recommendation();
                        rec.Problem = ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_name_has_changed_in_MELRADEX.ToString();
                        rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_name_has_changed_in_MELRADEX.ToString());
                        rec.ErrorMessageKey = 1;
                        ((WiringPanelAudit)AuditResult).AddInvalidPanel(connectedPanel2, rec);
                    }
                }
            }
            reader.Close();
        }

        /**
         * The strip_id in RCM does not match the strip_id in MELRADEX, because when SpecPlus deletes a tag the relation is dropped in the
         * scope_item_relation table which would corrupt the RCM data
         */
        private static void StripNameChangedInMELRADEXAudit(
            DateTime startDate,
            DateTime endDate,
            bool skipIgnore)
        {
            // Strip counterpart of the panel rename check, run in the reverse order. The relation
            // pass over as-built strips, matched on both strip and panel ids, comes first. Then
            // each MELRADEX strip changed in the range is compared exactly with the RCM strip
            // linked to its id. Findings go straight into the StripAudit with key 1, without
            // ignore or deleted-state checks.
            string msg = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            // get the panel_strip table id!!
            string sql;
            sql = "select table_id from table_list where table_name = 'PANEL_STRIP'";
            int stripTableID = (int)(decimal)DatabaseUtility.ExecuteScalar(sql, DatabaseUtility.ConnectToMELRADEX());

            sql = "select DISTINCT strip_name, strip_id, proj_item_id2, asbuilt_item_id2 from panel_strip " +
                "INNER JOIN scope_item_relation ON panel_strip.strip_id = scope_item_relation.asbuilt_item_id2 " +
                "AND panel_strip.panel_id = scope_item_relation.asbuilt_item_id1 " +
                "where scope_item_relation.table_id = " + stripTableID;

            string startQuery = "";
            string endQuery = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startQuery, ref endQuery);

            if (startQuery.Length > 0)
            {
                sql += " AND scope_item_relation." + startQuery;
                if (endQuery.Length > 0)
                {
                    sql += " AND scope_item_relation." + endQuery;
                }
            }
            else if (endQuery.Length > 0)
            {
                sql += " AND scope_item_relation." + endQuery;
            }

            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                string stripName = DatabaseUtility.DbString(reader, "strip_name");
                int stripID = DatabaseUtility.DbInt(reader, "strip_id");
                int proj_ID2 = DatabaseUtility.DbInt(reader, "proj_item_id2");
                int asbuilt_ID2 = DatabaseUtility.DbInt(reader, "asbuilt_item_id2");

                Strip connectedStrip = null;
                try
                {
                    // Project-side strip lookup by proj_item_id2. A throw means the strip no
                    // longer exists and the comparison is skipped.
                    connectedStrip = MELRADEXDatabaseInterface.GetStrip(proj_ID2);
                }
                catch (Exception ex)
                {
                    // do nothing - it means the strip no longer exists in melradex
                }

                if (connectedStrip != null)
                {
                    // Check if there is a difference in the panel strip name
                    if (!connectedStrip.StripName.Trim().Equals(stripName.Trim()))
                    {
                        // The panel strip name has been modified in MELRADEX!
                        Recommendation rec = new Recommendation();
                        rec.Problem = ConfigurationUtility.StripAuditErrorMessageKeys.Strip_name_has_changed_in_MELRADEX.ToString();
                        rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.StripAuditErrorMessageKeys.Strip_name_has_changed_in_MELRADEX.ToString());
                        rec.ErrorMessageKey = 1;
                        ((StripAudit)AuditResult).AddInvalidStrip(connectedStrip, rec);
                    }
                }
                auditProgress = 33;

                Strip connectedStrip2 = null;
                try
                {
                    // As-built-side strip lookup by asbuilt_item_id2, compared in the same way.
                    connectedStrip2 = MELRADEXDatabaseInterface.GetStrip(asbuilt_ID2);
                }
                catch (Exception exe)
                {
                    // do nothing - it means the strip no longer exists in melradex
                }

                if (connectedStrip2 != null)
                {
                    // Check if there is a difference in the panel strip name
                    if (!connectedStrip2.StripName.Trim().Equals(stripName.Trim()))
                    {
                        // The panel strip name has been modified in MELRADEX!
                        Recommendation rec = new Recommendation();
                        rec.Problem = ConfigurationUtility.StripAuditErrorMessageKeys.Strip_name_has_changed_in_MELRADEX.ToString();
                        rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.StripAuditErrorMessageKeys.Strip_name_has_changed_in_MELRADEX.ToString());
                        rec.ErrorMessageKey = 1;
                        ((StripAudit)AuditResult).AddInvalidStrip(connectedStrip2, rec);
                    }
                }
            }

            auditProgress = 66;

            // The second pass reads every MELRADEX strip, narrowed only by the chg_date filters
            // regenerated below.
            sql = "select strip_name, strip_id from panel_strip";

            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startQuery, ref endQuery);

            if (startQuery.Length > 0)
            {
                sql += " WHERE " + startQuery;
                if (endQuery.Length > 0)
                {
                    sql += " AND " + endQuery;
                }
            }
            else if (endQuery.Length > 0)
            {
                sql += " WHERE " + endQuery;
            }

            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                string stripName = DatabaseUtility.DbString(reader, "strip_name");
                int stripID = DatabaseUtility.DbInt(reader, "strip_id");
                Strip rcmStrip = null;
                try
                {
                    // A lookup failure counts as no linked RCM strip.
                    rcmStrip = DatabaseUtility.GetStripByMELRADEXStripID(stripID);
                }
                catch
                {
                }

                if (rcmStrip != null)
                {

                    // Check if there is a difference in the strip name
                    if (!rcmStrip.StripName.Equals(stripName))
                    {
                        // The strip name has been modified in MELRADEX!
                        Recommendation rec = new Recommendation();
                        rec.Problem = ConfigurationUtility.StripAuditErrorMessageKeys.Strip_name_has_changed_in_MELRADEX.ToString();
                        rec.Action = ConfigurationUtility.GetConfigValue(msg, ConfigurationUtility.StripAuditErrorMessageKeys.Strip_name_has_changed_in_MELRADEX.ToString());
                        rec.ErrorMessageKey = 1;
                        ((StripAudit)AuditResult).AddInvalidStrip(rcmStrip, rec);
                    }
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Flags every RCM panel whose CONSTRUCTION_DATE lies in the range and that is not deleted,
        /// then resets each flagged panel's whole IgnoreAudit mask to 0. With skipIgnore false the
        /// ignore bits are overridden anyway. With true, an ignored panel is skipped this time but
        /// reported on the next run that covers its date.
        /// </summary>
        public static void ExpiredPanelsAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            ArrayList expiredPanels = new ArrayList();

            // create the query
            string sql = "select * from panel";

            string startDateFilter = "";
            string endDateFilter = "";
            // The filter uses CONSTRUCTION_DATE on the RCM panel table instead of a change date.
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "CONSTRUCTION_DATE", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
                if (endDateFilter.Length > 0)
                {
                    sql += " AND " + endDateFilter;
                }
            }
            else if (endDateFilter.Length > 0)
            {
                sql += " WHERE " + endDateFilter;
            }

            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());

            WiringPanel panel;
            while (reader.Read())
            {
                panel = DatabaseUtility.ParseRCMPanel(reader);

                if (!DatabaseUtility.PanelIsDeleted(panel))
                {
                    expiredPanels.Add(panel.PanelID);
                    AddPanelRecommendation(panel, ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_Issued_for_construction_date_has_passed, skipIgnore);
                }
            }
            reader.Close();

            // This loop must be outside the while loop so we can modify records w/o interupting the sql connection
            foreach (int expiredPanelID in expiredPanels)
            {
                panel = DatabaseUtility.GetPanel(expiredPanelID);
                // Clears every ignore bit on the panel, not only the one for this audit.
                panel.IgnoreAudit = 0;
                DatabaseUtility.UpdatePanel(panel);
            }
        }

        /// <summary>
        /// Strip version of the expired check against CONSTRUCTION_DATE, with the same reset of
        /// IgnoreAudit after the reader closes.
        /// </summary>
        public static void ExpiredStripsAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            ArrayList expiredStrip = new ArrayList();

            // create the query
            string sql = "select * from strip";

            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "CONSTRUCTION_DATE", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
                if (endDateFilter.Length > 0)
                {
                    sql += " AND " + endDateFilter;
                }
            }
            else if (endDateFilter.Length > 0)
            {
                sql += " WHERE " + endDateFilter;
            }

            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());

            Strip strip;
            while (reader.Read())
            {
                strip = DatabaseUtility.ParseRCMStrip(reader);

                if (!DatabaseUtility.StripIsDeleted(strip))
                {
                    expiredStrip.Add(strip.StripID);
                    AddStripRecommendation(strip, ConfigurationUtility.StripAuditErrorMessageKeys.Strip_Issued_for_construction_date_has_passed, skipIgnore);
                }
            }
            reader.Close();

            // This loop must be outside the while loop so we can modify records w/o interupting the sql connection
            foreach (int expiredStripID in expiredStrip)
            {
                strip = DatabaseUtility.GetStrip(expiredStripID);
                // Clears every ignore bit on the strip, not only the one for this audit.
                strip.IgnoreAudit = 0;
                DatabaseUtility.UpdateStrip(strip);
            }
        }

        /// <summary>
        /// Reads the RCM strip revisions whose ASBUILT_DATE lies in the range. For each revision
        /// whose last character is not a digit, it looks for the same number among the linked
        /// MELRADEX strip's revisions. A miss flags the strip rather than the revision, with the
        /// as-built key.
        /// </summary>
        public static void StripAsBuiltDateAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // create the query
            string sql = "select * from strip_revision ";

            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "ASBUILT_DATE", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
                if (endDateFilter.Length > 0)
                {
                    sql += " AND " + endDateFilter;
                }
            }
            else if (endDateFilter.Length > 0)
            {
                sql += " WHERE " + endDateFilter;
            }

            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());

            while (reader.Read())
            {
                StripRevision rcmStripRev = DatabaseUtility.ParseRCMStripRevision(reader);

                // we only care about revisions that do not end in a digit
                if (!Char.IsNumber(rcmStripRev.RevisionNumber[rcmStripRev.RevisionNumber.Length - 1]))
                {
                    // The strip is loaded to reach its MELRADEX id, which selects the MELRADEX
                    // revision list.
                    Strip rcmStrip = DatabaseUtility.GetStrip(rcmStripRev.StripID);

                    ArrayList melradexStripRevisionList = MELRADEXDatabaseInterface.GetStripRevisions(rcmStrip.MELRADEXStripID);

                    bool found = false;
                    foreach (StripRevision melradexStripRev in melradexStripRevisionList)
                    {
                        if (rcmStripRev.RevisionNumber.Equals(melradexStripRev.RevisionNumber))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        AddStripRecommendation(rcmStrip, ConfigurationUtility.StripAuditErrorMessageKeys.Strip_AsBuilt_date_has_passed, skipIgnore);
                    }
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Groups MELRADEX panels by name and project, keeps the smallest panel id per group, and
        /// flags the RCM panel linked to that id. The WHERE filter runs before grouping, so only
        /// rows changed in the range are counted. Three same-named panels, two of them changed in
        /// the range, form a group of two and are flagged.
        /// </summary>
        public static void DuplicatePanelAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            string sql = "select panel_name, eng_proj_id, min(panel_id) as panel_id, count(panel_name) as NumOccur from panel";

            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
                if (endDateFilter.Length > 0)
                {
                    sql += " AND " + endDateFilter;
                }
            }
            else if (endDateFilter.Length > 0)
            {
                sql += " WHERE " + endDateFilter;
            }

            // GROUP BY is appended after the filters, so only groups of two or more changed rows
            // are returned.
            sql += " group by panel_name, eng_proj_id having ( count(panel_name) > 1 )";

            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());

            while (reader.Read())
            {
                // panel_id here is min(panel_id), the lowest id in the duplicate group.
                int panelID = DatabaseUtility.DbInt(reader, "panel_id");

                WiringPanel rcmPanel = null;
                try
                {
                    rcmPanel = DatabaseUtility.GetPanelByMELRADEXPanelID(panelID);
                }
                catch
                {
                }
                if (rcmPanel != null)
                {

                    AddPanelRecommendation(rcmPanel, ConfigurationUtility.PanelAuditErrorMessageKeys.Duplicate_panel_name_in_MELRADEX, skipIgnore);
                }
            }
            reader.Close();
        }

        public static void DuplicateStripAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            string sql = "select distinct panel_id from panel_strip";

            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
                if (endDateFilter.Length > 0)
                {
                    sql += " AND " + endDateFilter;
                }
            }
            else if (endDateFilter.Length > 0)
            {
                sql += " WHERE " + endDateFilter;
            }

            // Counts the distinct panel ids first for the progress text, then runs the same query
            // again to read them.
            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToMELRADEX());
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());

            int rowInc = 1;
            while (reader.Read())
            {
                auditProgressMessage = "Searching for duplicate strips. Processing " + rowInc + " of " + numRows;
                auditProgress = ((double)rowInc / (double)numRows) * 100;
                ++rowInc;

                int panelId = DatabaseUtility.DbInt(reader, "panel_id");

                // Within one panel, finds strip names that occur more than once among strips
                // changed in the range. The smallest strip id of each group stands for it. The RCM
                // lookup below is not wrapped in a try, so its failure ends the audit.
                sql = "select strip_name, min(strip_id) as strip_id, count(strip_name) as NumOccur from panel_strip where panel_id = " + panelId.ToString();
                if (startDateFilter.Length > 0)
                {
                    sql += " AND " + startDateFilter;
                    if (endDateFilter.Length > 0)
                    {
                        sql += " AND " + endDateFilter;
                    }
                }
                else if (endDateFilter.Length > 0)
                {
                    sql += " AND " + endDateFilter;
                }

                sql += " group by strip_name having ( count(strip_name) > 1 )";

                OracleDataReader dupeCount = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
                while (dupeCount.Read())
                {
                    int stripID = DatabaseUtility.DbInt(dupeCount, "strip_id");

                    Strip rcmStrip = DatabaseUtility.GetStripByMELRADEXStripID(stripID);

                    if (rcmStrip != null)
                    {

                        AddStripRecommendation(rcmStrip, ConfigurationUtility.StripAuditErrorMessageKeys.Duplicate_strip_name_in_MELRADEX, skipIgnore);
                    }
                }
                dupeCount.Close();
            }
            reader.Close();
        }

        /// <summary>
        /// A panel has been Deleted from MELRADEX
        /// </summary>
        /// <param name="skipIgnore"></param>
        public static void PanelIsDeletedAudit(bool skipIgnore)
        {
            // Checks every RCM panel, without any date limit, and flags those whose MELRADEX panel
            // id is no longer present in MELRADEX. AddPanelRecommendation drops panels that are
            // deleted in RCM.
            string sql = "select * from panel";

            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());

            while (reader.Read())
            {
                WiringPanel panel = DatabaseUtility.ParseRCMPanel(reader);

                if (!MELRADEXDatabaseInterface.ContainsPanel(panel.MELRADEXPanelID))
                {
                    AddPanelRecommendation(panel, ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_deleted_from_MELRADEX, skipIgnore);
                }
            }
        }

        /// <summary>
        /// A strip has been Deleted from MELRADEX
        /// </summary>
        /// <param name="skipIgnore"></param>
        public static void StripIsDeletedAudit(bool skipIgnore)
        {
            // Checks every RCM strip, without any date limit, and flags those whose MELRADEX strip
            // id is no longer present in MELRADEX. Deleted RCM strips are dropped by
            // AddStripRecommendation.
            string sql = "select * from strip";

            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());

            while (reader.Read())
            {
                Strip strip = DatabaseUtility.ParseRCMStrip(reader);

                if (!MELRADEXDatabaseInterface.ContainsStrip(strip.MELRADEXStripID))
                {
                    AddStripRecommendation(strip, ConfigurationUtility.StripAuditErrorMessageKeys.Strip_deleted_from_MELRADEX, skipIgnore);
                }
            }
        }

        /// <summary>
        /// A claimed panel has been Deleted from MELRADEX
        /// </summary>
        /// <param name="skipIgnore"></param>
        public static void ClaimedPanelIsDeletedAudit(bool skipIgnore)
        {
            // get the panel table id!!
            string sql;
            // Flags MELRADEX panels recorded as as-built items of the PANEL table whose
            // project-side panel id no longer exists in the panel table.
            sql = "select table_id from table_list where table_name = 'PANEL'";
            int panelTableID = (int)(decimal)DatabaseUtility.ExecuteScalar(sql, DatabaseUtility.ConnectToMELRADEX());

            // get the claimed panels whose project item no longer exists
            sql =
                "select DISTINCT panel.*, proj_item_id1, asbuilt_item_id1 ,scope_item_relation.eng_proj_id AS sir_eng_proj_id from panel " +
                "INNER JOIN scope_item_relation ON panel.panel_id = scope_item_relation.asbuilt_item_id1 " +
                "where scope_item_relation.table_id = " + panelTableID + " and proj_item_id1 not in (select panel_id from panel)";
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());

            // The count is a second run of the same query and feeds only the progress text.
            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToMELRADEX());
            int rowInc = 1;
            while (reader.Read())
            {
                auditProgressMessage = "Searching for claimed panels that have been deleted. Processing " + rowInc + " of " + numRows;
                auditProgress = ((double)rowInc / (double)numRows) * 100;
                ++rowInc;

                WiringPanel panel = null;
                // get the name of the panel from the result row
                panel = MELRADEXDatabaseInterface.ParseMELRADEXPanel(reader);

                // panels fetched from MELRADEX do not carry the RCM ignore settings, so copy them
                // this is so the audit looks right... 
                if (DatabaseUtility.ContainsPanel(panel.MELRADEXPanelID))
                {
                    // The linked RCM panel's ignore mask is copied onto the MELRADEX panel so that
                    // AddPanelRecommendation can honour it. A panel without an RCM copy keeps the
                    // mask its parse gave it.
                    WiringPanel rcmPanel = DatabaseUtility.GetPanelByMELRADEXPanelID(panel.MELRADEXPanelID);
                    panel.IgnoreAudit = rcmPanel.IgnoreAudit;
                }

                // The project comes from the relation row's eng_proj_id, aliased as
                // sir_eng_proj_id, rather than from the panel row.
                string projectID = DatabaseUtility.DbString(reader, "sir_eng_proj_id");
                string projectName = DatabaseUtility.GetProjectNameByID(projectID);
                panel.Project = projectName;

                AddPanelRecommendation(panel, ConfigurationUtility.PanelAuditErrorMessageKeys.Claimed_panel_deleted_from_MELRADEX, skipIgnore);
            }
            reader.Close();
        }

        /// <summary>
        /// A claimed strip has been Deleted from MELRADEX
        /// </summary>
        /// <param name="skipIgnore"></param>
        public static void ClaimedStripIsDeletedAudit(bool skipIgnore)
        {
            // get the panel_strip table id!!
            string sql;
            // Strip version of the claimed-deleted check. The relation is matched on both panel
            // and strip ids, and the strip is flagged when its project-side strip id no longer
            // exists.
            sql = "select table_id from table_list where table_name = 'PANEL_STRIP'";
            int panelTableID = (int)(decimal)DatabaseUtility.ExecuteScalar(sql, DatabaseUtility.ConnectToMELRADEX());

            // get the claimed strips whose project item no longer exists
            sql = "select DISTINCT panel_strip.*,scope_item_relation.asbuilt_item_id1,scope_item_relation.asbuilt_item_id2,scope_item_relation.eng_proj_id AS sir_eng_proj_id from panel_strip " +
                "INNER JOIN scope_item_relation ON panel_strip.strip_id = scope_item_relation.asbuilt_item_id2 " +
                "AND panel_strip.panel_id = scope_item_relation.asbuilt_item_id1 where proj_item_id2 not in (select strip_id from panel_strip) and scope_item_relation.table_id = " + panelTableID;
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());

            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToMELRADEX());
            int rowInc = 1;
            while (reader.Read())
            {
                auditProgressMessage = "Searching for claimed strips that have been deleted. Processing " + rowInc + " of " + numRows;
                auditProgress = ((double)rowInc / (double)numRows) * 100;
                ++rowInc;

                Strip strip = null;
                // get the strip from the result row
                strip = MELRADEXDatabaseInterface.ParseMELRADEXStrip(reader);

                // strips fetched from MELRADEX do not carry the RCM ignore settings, so copy them
                // this is so the audit looks right... 
                if (DatabaseUtility.ContainsStrip(strip.MELRADEXStripID))
                {
                    // The RCM strip's ignore mask is copied onto the MELRADEX strip so that the
                    // skipIgnore check in AddStripRecommendation sees it.
                    Strip rcmStrip = DatabaseUtility.GetStripByMELRADEXStripID(strip.MELRADEXStripID);
                    strip.IgnoreAudit = rcmStrip.IgnoreAudit;
                }

                string projectID = DatabaseUtility.DbString(reader, "sir_eng_proj_id");
                string projectName = DatabaseUtility.GetProjectNameByID(projectID);
                strip.Project = projectName;

                AddStripRecommendation(strip, ConfigurationUtility.StripAuditErrorMessageKeys.Claimed_strip_deleted_from_MELRADEX, skipIgnore);
            }
            reader.Close();
        }

        /// <summary>
        /// Flags each MELRADEX panel changed in the range that has no RCM panel linked to its id.
        /// The recorded panel is the one reloaded from MELRADEX by id.
        /// </summary>
        public static void NewPanelAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // audits new panels added to melradex - keeping it simple - just querying by changed date
            // create the query
            string sql = "select panel_id, panel_name,eng_proj_id from panel";

            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
                if (endDateFilter.Length > 0)
                {
                    sql += " AND " + endDateFilter;
                }
            }
            else if (endDateFilter.Length > 0)
            {
                sql += " WHERE " + endDateFilter;
            }

            OracleDataReader projectReader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());

            // Counted with a separate run of the same query, and used only for the progress text.
            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToMELRADEX());
            int rowInc = 1;
            while (projectReader.Read())
            {
                // rowInc will be used to advance the progress bar...
                auditProgressMessage = "Searching for new panels - " + rowInc + " of " + numRows;
                auditProgress = ((double)rowInc / (double)numRows) * 100;
                ++rowInc;

                int panelID = DatabaseUtility.DbInt(projectReader, "panel_id");
                string panelName = DatabaseUtility.DbString(projectReader, "panel_name");
                int melradexProjectID = DatabaseUtility.DbInt(projectReader, "eng_proj_id");

                // search the rcm panels to see if the melradex panel already exists

                WiringPanel rcmPanel = null;
                try
                {
                    // A lookup that throws counts as not linked, as the comment below notes.
                    rcmPanel = DatabaseUtility.GetPanelByMELRADEXPanelID(panelID);
                }
                catch
                {
                }
                // An MELRADEX panel with no linked RCM panel is reported as new. A lookup that throws
                // counts as not linked.
                if (rcmPanel == null)
                {
                    WiringPanel newPanel = MELRADEXDatabaseInterface.GetPanel(panelID);
                    AddPanelRecommendation(newPanel, ConfigurationUtility.PanelAuditErrorMessageKeys.New_panel_has_been_created_in_MELRADEX, skipIgnore);
                }
            }
            projectReader.Close();
        }

        /// <summary>
        /// Flags each MELRADEX strip changed in the range that has no RCM strip linked to its id.
        /// The recorded strip is the one reloaded from MELRADEX.
        /// </summary>
        public static void NewStripAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // audits new strips added to melradex - keeping it simple - just querying by changed date
            // create the query
            string sql = "select strip_id, strip_name, eng_proj_id from panel_strip";

            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
                if (endDateFilter.Length > 0)
                {
                    sql += " AND " + endDateFilter;
                }
            }
            else if (endDateFilter.Length > 0)
            {
                sql += " WHERE " + endDateFilter;
            }

            // Counted before the reader opens, for the "of N" in the progress text.
            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToMELRADEX());

            int rowInc = 1;

            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());

            while (reader.Read())
            {
                // rowInc will be used to advance the progress bar...
                auditProgressMessage = "Searching for new strips - " + rowInc + " of " + numRows;
                auditProgress = ((double)rowInc / (double)numRows) * 100;
                ++rowInc;

                int stripID = DatabaseUtility.DbInt(reader, "strip_id");

                // search the rcm strips to see if the melradex strip already exists

                Strip rcmStrip = null;
                try
                {
                    rcmStrip = DatabaseUtility.GetStripByMELRADEXStripID(stripID);
                }
                catch
                {
                }
                if (rcmStrip == null)
                {
                    Strip newStrip = MELRADEXDatabaseInterface.GetStrip(stripID);
                    AddStripRecommendation(newStrip, ConfigurationUtility.StripAuditErrorMessageKeys.New_strip_has_been_created_in_MELRADEX, skipIgnore);
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Selects RCM strip revisions whose IFC_DATE is before startDate and whose LAST_EDIT is
        /// before endDate. Both dates are written inside TO_DATE as eight-digit yyyyMMdd numbers.
        /// Hard revisions are skipped, and a soft one is flagged when the linked MELRADEX strip has
        /// no revision with the same number.
        /// </summary>
        public static void StripRevisionIFCDatePassedAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // create the query
            string sql = "select * from STRIP_REVISION where IFC_DATE < TO_DATE (" + startDate.ToString("yyyyMMdd") + ", 'yyyymmdd') and LAST_EDIT < TO_DATE (" + endDate.ToString("yyyyMMdd") + ", 'yyyymmdd')";

            // create a reader for looping
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());

            // get the row count
            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToRCM());
            int rowInc = 1;

            while (reader.Read())
            {
                StripRevision rcmStripRev = DatabaseUtility.ParseRCMStripRevision(reader);

                // update the progress bar status
                auditProgressMessage = "Searching IFC panel/strip revision " + rowInc + " of " + numRows;
                // Progress is the fraction of counted rows read so far, for example 25 of 100 rows
                // gives 25.
                auditProgress = ((double)rowInc / (double)numRows) * 100;
                rowInc++;
                // skip the hard revisions
                if (StripRevision.IsHardRevision(rcmStripRev.RevisionNumber))
                    continue;

                Strip rcmStrip = DatabaseUtility.GetStrip(rcmStripRev.StripID);

                // The MELRADEX revisions are read for the strip linked by its MELRADEX id.
                ArrayList melradexStripRevisionList = MELRADEXDatabaseInterface.GetStripRevisions(rcmStrip.MELRADEXStripID);

                bool found = false;
                foreach (StripRevision melradexStripRev in melradexStripRevisionList)
                {
                    // Numbers must match exactly, including case.
                    if (rcmStripRev.RevisionNumber.Equals(melradexStripRev.RevisionNumber))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    AddStripRevisionRecommendation(rcmStripRev, ConfigurationUtility.StripRevisionAuditErrorMessageKeys.Strip_revision_IFC_date_has_passed_and_revision_not_in_MELRADEX, skipIgnore);
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Hard-revision counterpart that uses ASBUILT_DATE. A revision missing from the linked
        /// MELRADEX strip gets a second chance: the RCM panel and strip names are looked up in
        /// MELRADEX with eng_proj_id 0. It is flagged only if either lookup finds nothing or that
        /// strip also lacks the number.
        /// </summary>
        public static void StripRevisionAsBuiltDatePassedAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // create the query
            string sql = "select * from STRIP_REVISION where ASBUILT_DATE < TO_DATE (" + startDate.ToString("yyyyMMdd") + ", 'yyyymmdd') and LAST_EDIT < TO_DATE (" + endDate.ToString("yyyyMMdd") + ", 'yyyymmdd')";

            // create a reader for looping
            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToRCM());
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());

            int rowInc = 1;
            while (reader.Read())
            {
                StripRevision rcmStripRev = DatabaseUtility.ParseRCMStripRevision(reader);

                // update the progress bar status
                auditProgressMessage = "Searching As Built panel/strip revision " + rowInc + " of " + numRows;
                auditProgress = ((double)rowInc / (double)numRows) * 100;
                rowInc++;
                // we only care about hard approved revisions
                if (!StripRevision.IsHardRevision(rcmStripRev.RevisionNumber))
                    continue;

                // Only hard revisions reach this point. The linked strip is loaded for its
                // MELRADEX id and its panel.
                Strip rcmStrip = DatabaseUtility.GetStrip(rcmStripRev.StripID);

                ArrayList melradexStripRevisionList = MELRADEXDatabaseInterface.GetStripRevisions(rcmStrip.MELRADEXStripID);

                bool found = false;
                StripRevision tempRev = null;
                foreach (StripRevision melradexStripRev in melradexStripRevisionList)
                {
                    if (rcmStripRev.RevisionNumber.Equals(melradexStripRev.RevisionNumber))
                    {
                        found = true;
                        tempRev = melradexStripRev;
                        break;
                    }
                }

                if (!found)
                {
                    WiringPanel rcmPanel = DatabaseUtility.GetPanel(rcmStrip.PanelID);

                    // Single quotes in the name are doubled so the name stays one SQL string
                    // literal, for example AB'C becomes AB''C.
                    string secondarySql = "select * from panel where panel_name = '" + rcmPanel.PanelName.Replace("'", "''") + "' and eng_proj_id = 0";
                    OracleDataReader secondaryReader = DatabaseUtility.ExecuteQuery(secondarySql, DatabaseUtility.ConnectToMELRADEX());
                    // If no row comes back, ParseMELRADEXPanel throws and the revision is flagged as
                    // missing.
                    secondaryReader.Read();
                    WiringPanel melradexPanel = null;
                    try
                    {
                        melradexPanel = MELRADEXDatabaseInterface.ParseMELRADEXPanel(secondaryReader);
                    }
                    catch
                    {
                        AddStripRevisionRecommendation(rcmStripRev, ConfigurationUtility.StripRevisionAuditErrorMessageKeys.Strip_revision_AsBuilt_date_has_passed_and_revision_not_in_MELRADEX, skipIgnore);
                        continue;
                    }

                    // The strip is searched by name on the MELRADEX panel found above, again with
                    // eng_proj_id 0, and its name is quoted the same way.
                    secondarySql = "select * from panel_strip where strip_name = '" + rcmStrip.StripName.Replace("'", "''") + "' and panel_id = " + melradexPanel.MELRADEXPanelID + " and eng_proj_id = 0";
                    OracleDataReader stripReader = DatabaseUtility.ExecuteQuery(secondarySql, DatabaseUtility.ConnectToMELRADEX());
                    stripReader.Read();
                    Strip melradexStrip = null;
                    try
                    {
                        melradexStrip = MELRADEXDatabaseInterface.ParseMELRADEXStrip(stripReader);
                    }
                    catch
                    {
                        AddStripRevisionRecommendation(rcmStripRev, ConfigurationUtility.StripRevisionAuditErrorMessageKeys.Strip_revision_AsBuilt_date_has_passed_and_revision_not_in_MELRADEX, skipIgnore);
                        continue;
                    }

                    // The revisions of that MELRADEX strip are the last place the number is looked
                    // for before flagging.
                    ArrayList falseRevisionList = MELRADEXDatabaseInterface.GetStripRevisions(melradexStrip.MELRADEXStripID);

                    found = false;
                    foreach (StripRevision melradexStripRev in falseRevisionList)
                    {
                        if (rcmStripRev.RevisionNumber.Equals(melradexStripRev.RevisionNumber))
                        {
                            found = true;
                            TagCheckerTool.BeaconLogger.post("Revision found in MELRADEX (As Built)! No need to flag.");
                            break;
                        }
                    }
                    if (!found)
                    {
                        AddStripRevisionRecommendation(rcmStripRev, ConfigurationUtility.StripRevisionAuditErrorMessageKeys.Strip_revision_AsBuilt_date_has_passed_and_revision_not_in_MELRADEX, skipIgnore);
                    }
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Collects the RCM strip revisions whose REV_DATE lies strictly inside the range, together
        /// with their strips. It then flags each valid-format MELRADEX revision of those strips
        /// whose number matches none of the collected RCM revisions.
        /// </summary>
        public static void NotReservedStripRevisionAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // create the query
            string sql = "select * from STRIP_REVISION where REV_DATE > TO_DATE (" + startDate.ToString("yyyyMMdd") + ", 'yyyymmdd') and REV_DATE < TO_DATE (" + endDate.ToString("yyyyMMdd") + ", 'yyyymmdd')";
            OracleDataReader rcmReader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());

            ArrayList searchedRevs = new ArrayList();
            ArrayList searchedStrips = new ArrayList();

            while (rcmReader.Read())
            {
                StripRevision rcmStripRev = DatabaseUtility.ParseRCMStripRevision(rcmReader);
                if (rcmStripRev != null)
                {
                    Strip rcmStrip = DatabaseUtility.GetStrip(rcmStripRev.StripID);
                    if (rcmStrip != null)
                    {
                        // A strip is added once for each of its revisions read, so a strip with
                        // two revisions in the range is listed twice.
                        searchedStrips.Add(rcmStrip);
                    }
                    searchedRevs.Add(rcmStripRev);

                }
            }
            rcmReader.Close();

            foreach (Strip rcmStrip in searchedStrips)
            {
                ArrayList melradexStripRevisionList = MELRADEXDatabaseInterface.GetStripRevisions(rcmStrip.MELRADEXStripID);

                foreach (StripRevision melradexStripRev in melradexStripRevisionList)
                {
                    // Only MELRADEX revisions in a valid format are compared. Others pass without
                    // a flag.
                    if (DatabaseUtility.RevisionIsValid(melradexStripRev.RevisionNumber))
                    {
                        bool found = false;
                        foreach (StripRevision rcmStripRev in searchedRevs)
                        {
                            if (rcmStripRev.RevisionNumber.Equals(melradexStripRev.RevisionNumber))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            AddStripRevisionRecommendation(melradexStripRev, ConfigurationUtility.StripRevisionAuditErrorMessageKeys.Strip_revision_found_in_MELRADEX_but_not_in_RCM, skipIgnore);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the MELRADEX strips whose drawings have revisions changed in the range. Each
        /// MELRADEX revision not yet stored in RCM is compared with the latest live RCM revision of
        /// the linked strip, and revisions that break the numbering schema are flagged. Strips that
        /// fail to parse, have id 0, have no linked RCM strip or have no RCM revisions are skipped.
        /// </summary>
        public static void InvalidStripRevisionAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // create the query
            string sql = "select * from panel_strip where strip_id in (select dwg_key2_id from drawing where dwg_id in (select dwg_id from revision";

            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
                if (endDateFilter.Length > 0)
                {
                    sql += " AND " + endDateFilter;
                }
            }
            else if (endDateFilter.Length > 0)
            {
                sql += " WHERE " + endDateFilter;
            }

            // Closes the two subquery parentheses opened in the base string, after the filters
            // have been added.
            sql += "))";

            // The row count is a separate run of the same query, used for the progress text.
            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToMELRADEX());
            OracleDataReader melradexReader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());

            int rowInc = 1;
            while (melradexReader.Read())
            {
                ArrayList melradexStripRevisionList = new ArrayList();
                Strip melradexStrip = null;
                try
                {
                    melradexStrip = MELRADEXDatabaseInterface.ParseMELRADEXStrip(melradexReader);
                    auditProgressMessage = "Searching for invalid revisions in strip " + rowInc + " of " + numRows;
                    auditProgress = ((double)rowInc / (double)numRows) * 100;
                    rowInc++;
                    // A strip id of 0 skips the row; the progress counter has already advanced.
                    if (melradexStrip.MELRADEXStripID == 0) continue;
                    melradexStripRevisionList = MELRADEXDatabaseInterface.GetStripRevisions(melradexStrip.MELRADEXStripID);
                }
                catch
                {
                    continue;
                }
                Strip rcmStrip = null;

                try
                {
                    rcmStrip = DatabaseUtility.GetStripByMELRADEXStripID(melradexStrip.MELRADEXStripID);

                }
                catch
                {
                }

                if (rcmStrip != null)
                {
                    // Uses this class's GetStripRevisions, which leaves out deleted revisions.
                    ArrayList rcmStripRevisions = GetStripRevisions(rcmStrip.StripID);

                    if (rcmStripRevisions.Count == 0)
                        continue;

                    // Chosen by GetLatestStripRevision, which treats "0" as a soft candidate.
                    StripRevision latestRCMRevision = GetLatestStripRevision(rcmStripRevisions);
                    TagCheckerTool.BeaconLogger.post("latestRCMRevision:" + latestRCMRevision.RevisionNumber + " SID:" + latestRCMRevision.StripID);
                    if (latestRCMRevision != null)
                    {
                        // look for melradex revisions that fall outside the boundaries of the latest revision
                        foreach (StripRevision melradexRev in melradexStripRevisionList)
                        {
                            // Only MELRADEX revisions not already recorded in RCM are tested against
                            // the latest RCM revision.
                            if (!DatabaseUtility.ContainsStripRevision(melradexRev.MELRADEXRevisionID))
                            {
                                // When the latest RCM revision is "0", only "0" or a single letter
                                // is accepted. Any other MELRADEX revision breaks the schema.
                                if (latestRCMRevision.RevisionNumber.Equals("0"))
                                {
                                    if (melradexRev.RevisionNumber.Length == 1)
                                    {
                                        if (!Char.IsLetter(melradexRev.RevisionNumber.ToCharArray(0, 1)[0]) && !melradexRev.RevisionNumber.Equals("0"))
                                        {
                                            AddStripRevisionRecommendation(melradexRev, ConfigurationUtility.StripRevisionAuditErrorMessageKeys.MELRADEX_strip_revision_history_does_not_follow_the_proper_schema, skipIgnore);
                                        }
                                    }
                                    else
                                    {
                                        AddStripRevisionRecommendation(melradexRev, ConfigurationUtility.StripRevisionAuditErrorMessageKeys.MELRADEX_strip_revision_history_does_not_follow_the_proper_schema, skipIgnore);
                                    }
                                }
                                else if (melradexRev.RevisionNumber.Length >= latestRCMRevision.RevisionNumber.Length)
                                {
                                    // When the MELRADEX revision is at least as long as the latest
                                    // RCM one, StripRevision.CompareTo decides, and a result above
                                    // 0 is flagged. The Substring copies the full number into a
                                    // new StripRevision for that comparison.
                                    StripRevision stripRevision = new StripRevision();
                                    stripRevision.RevisionNumber = melradexRev.RevisionNumber.Substring(0, melradexRev.RevisionNumber.Length);
                                    if (stripRevision.CompareTo(latestRCMRevision) > 0)
                                    {
                                        AddStripRevisionRecommendation(melradexRev, ConfigurationUtility.StripRevisionAuditErrorMessageKeys.MELRADEX_strip_revision_history_does_not_follow_the_proper_schema, skipIgnore);
                                    }
                                }
                                else
                                {
                                    // For a shorter MELRADEX revision, only the numbers
                                    // StripRevision.GetHardRevision extracts are compared.
                                    int melradexStriplastDigit = StripRevision.GetHardRevision(melradexRev.RevisionNumber);
                                    int latestStriplastDigit = StripRevision.GetHardRevision(latestRCMRevision.RevisionNumber);
                                    // An MELRADEX hard number of 0 is never flagged on this path.
                                    if (melradexStriplastDigit > latestStriplastDigit && melradexStriplastDigit != 0)
                                    {
                                        AddStripRevisionRecommendation(melradexRev, ConfigurationUtility.StripRevisionAuditErrorMessageKeys.MELRADEX_strip_revision_history_does_not_follow_the_proper_schema, skipIgnore);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            melradexReader.Close();
        }

        /// <summary>
        /// Flags the RCM strip revisions approved strictly inside the range whose number is missing
        /// from the linked MELRADEX strip's revisions. A strip lookup that throws skips the
        /// revision.
        /// </summary>
        public static void DeletedStripRevisionAudit(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            // create the query
            string sql = "select * from STRIP_REVISION where APPROVED_DATE > TO_DATE (" + startDate.ToString("yyyyMMdd") + ", 'yyyymmdd') and APPROVED_DATE < TO_DATE (" + endDate.ToString("yyyyMMdd") + ", 'yyyymmdd')";
            OracleDataReader rcmReader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());

            while (rcmReader.Read())
            {
                StripRevision rcmStripRev = DatabaseUtility.ParseRCMStripRevision(rcmReader);

                Strip rcmStrip = null;
                try
                {
                    // A lookup that throws leaves rcmStrip null, and the revision is not checked.
                    rcmStrip = DatabaseUtility.GetStrip(rcmStripRev.StripID);
                }
                catch
                {
                }
                if (rcmStrip != null)
                {
                    ArrayList melradexStripRevisionList = MELRADEXDatabaseInterface.GetStripRevisions(rcmStrip.MELRADEXStripID);

                    bool found = false;
                    foreach (StripRevision melradexStripRev in melradexStripRevisionList)
                    {
                        if (rcmStripRev.RevisionNumber.Equals(melradexStripRev.RevisionNumber))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        AddStripRevisionRecommendation(rcmStripRev, ConfigurationUtility.StripRevisionAuditErrorMessageKeys.Strip_revision_has_been_deleted_from_MELRADEX, skipIgnore);
                    }
                }
            }
            rcmReader.Close();
        }

        #region audit revision add/get methods
        /// <summary>
        ///  Private - Wrapper to add a panel/strip revision to Audit
        /// </summary>
        /// <param name="stripRevision">StripRevision object</param>
        /// <param name="msg">the audit error message key</param>
        /// <param name="skipIgnore">whether ignore settings are honoured</param> 
        /// <returns>It is a void method... does not return anything</returns>
        private static void AddStripRevisionRecommendation(
            StripRevision stripRevision,
            ConfigurationUtility.StripRevisionAuditErrorMessageKeys msg,
            bool skipIgnore)
        {
            // Deleted revisions return at once, so every revision that reaches the condition below
            // is recorded. Neither skipIgnore nor an ignore mask is consulted for strip revisions,
            // in line with SetIgnoreAudit leaving StripRevision objects unchanged.
            string auditMessage = ConfigurationUtility.ConfigAttributes.Audit_Message.ToString();

            if (stripRevision.Deleted)
            {
                return;
            }

            if (!stripRevision.Deleted || !skipIgnore)
            {
                Recommendation rec = new Recommendation();
                rec.Problem = msg.ToString();
                rec.Action = ConfigurationUtility.GetConfigValue(auditMessage, msg.ToString());
                rec.ErrorMessageKey = (int)msg;
                StripRevisionAudit rcmAudit = (StripRevisionAudit)AuditResult;
                rcmAudit.AddInvalidStripRevision(stripRevision, rec);
            }
            else
            {
                DebugMessage = "StripRevision RevisionID = " + stripRevision.RevisionID + " has been deleted.";
            }
        }

        /// <summary>
        /// Sorts revisions into hard candidates, meaning one character other than "0", and soft
        /// ones, meaning two characters or starting with "0". A revision starting with "0" is taken
        /// only when no soft candidate exists yet. At the end, the hard one wins when there is no
        /// soft one or when its character is at or above the soft one's first character. ["0", "1"]
        /// gives "1", and ["0"] gives "0".
        /// </summary>
        private static StripRevision GetLatestStripRevision(ArrayList stripRevisionList)
        {
            StripRevision returnRev = null;
            StripRevision tempBeaconCheck = null;
            StripRevision tempHardCheck = null;

            //Make a hard and a soft comparison in same method for error checking later
            foreach (StripRevision revision in stripRevisionList)
            {
                // "0" is kept out of the hard candidates, so a lone "0" is treated like a soft
                // revision.
                if (revision.RevisionNumber.Length == 1 && revision.RevisionNumber[0] != '0')
                {
                    if (tempHardCheck is null)
                    {
                        tempHardCheck = revision;
                    }
                    else
                    {
                        char[] hardIso = revision.RevisionNumber.ToUpper().ToCharArray();
                        if (hardIso[0] >= tempHardCheck.RevisionNumber[0])
                        {
                            tempHardCheck = revision;
                            break;
                        }
                    }
                }
                // The OR lets a single "0" join the soft candidates even though it is one
                // character long.
                if (revision.RevisionNumber.Length == 2 || revision.RevisionNumber[0] == '0')
                {
                    if ((tempBeaconCheck is null))
                    {
                        tempBeaconCheck = revision;
                    }
                    else if (!(revision.RevisionNumber[0] == '0'))
                    {
                        char[] softIso = revision.RevisionNumber.ToUpper().ToCharArray();
                        if (softIso[0] > tempBeaconCheck.RevisionNumber[0])
                        {
                            tempBeaconCheck = revision;
                            break;
                        }
                        else if (softIso[0] == tempBeaconCheck.RevisionNumber[0])
                        {
                            if (softIso[1] >= tempBeaconCheck.RevisionNumber[1])
                            {
                                tempBeaconCheck = revision;
                                break;
                            }
                        }
                    }
                }
                if (tempBeaconCheck != null)
                {
                    returnRev = tempBeaconCheck;
                }
            }

            // The hard candidate replaces the soft result when their leading characters are equal
            // or the hard one is higher, for example hard "2" over soft "1B".
            if (tempHardCheck != null)
            {
                if (returnRev is null)
                {
                    returnRev = tempHardCheck;
                }
                else
                {
                    char hardInMELRADEX = (char)tempHardCheck.RevisionNumber[0];
                    char hardInRCM = (char)returnRev.RevisionNumber[0];
                    if (hardInMELRADEX == hardInRCM)
                    {
                        //Revision Number not specified, needs further checking
                        returnRev = tempHardCheck;
                    }
                    else if (hardInMELRADEX > hardInRCM)
                    {
                        //Soft revision takes value of latest hard Revision;
                        returnRev = tempHardCheck;
                    }
                }
            }
            return returnRev;
        }

        /// <summary>
        /// Returns the RCM revisions of a strip whose deleted column is NotDeleted, and logs the
        /// query and each parsed revision to the DebugMessage queue. No rows gives an empty list.
        /// The column names come from the enum member names.
        /// </summary>
        public static ArrayList GetStripRevisions(int stripID)
        {
            ArrayList rcmStripRevisionList = new ArrayList();
            // build the query
            string sql = "select * from strip_revision where " +
                DatabaseUtilityConstant.StripRevisionTableRCM.Strip_ID.ToString() + " = " + stripID.ToString() +
                " AND (" + DatabaseUtilityConstant.StripRevisionTableRCM.Deleted.ToString() +
                " = " + (int)DatabaseUtilityConstant.DeletedState.NotDeleted + " )";

            DebugMessage = "AuditUtility::GetStripRevisions - query: " + sql;
            OracleDataReader rcmStripRevReader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToRCM());
            // HasRows guards the read loop, so a strip without revisions returns the empty list
            // created above.
            if (rcmStripRevReader.HasRows)
            {
                while (rcmStripRevReader.Read())
                {
                    DebugMessage = "AuditUtility::GetStripRevisions - parsing strip revision...";
                    StripRevision rcmStripRevision = DatabaseUtility.ParseRCMStripRevision(rcmStripRevReader);
                    DebugMessage = "AuditUtility::GetStripRevisions - got strip revision: " + rcmStripRevision.RevisionNumber;

                    rcmStripRevisionList.Add(rcmStripRevision);
                }
            }
            DebugMessage = "AuditUtility::GetStripRevisions - Complete.";
            rcmStripRevReader.Close();
            return rcmStripRevisionList;
        }
        #endregion

        /**
         * Double check the database to see if the strip name has changed
         * Returns the new name of the strip
         */
        public static string StripNameVarianceInMELRADEX(Strip strip)
        {
            // Looks for a MELRADEX strip, related to this one through scope_item_relation, whose
            // trimmed name differs. It first treats the strip as the as-built side and checks its
            // project-side strips, then the reverse. It returns the first differing name as
            // stored, or an empty string when every related strip matches or none is found.
            string sql;
            System.Data.OracleClient.OracleDataReader reader;

            // Get the strip table id
            sql = "select table_id from table_list where table_name = 'PANEL_STRIP'";

            // The PANEL_STRIP table id selects the strip rows of scope_item_relation, and a
            // matching table_list row is required.
            int stripTableID = (int)(decimal)DatabaseUtility.ExecuteScalar(sql, DatabaseUtility.ConnectToMELRADEX());

            sql = "select DISTINCT proj_item_id2 from scope_item_relation where scope_item_relation.table_id = " +
                stripTableID + " AND asbuilt_item_id2 = " + strip.MELRADEXStripID;


            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                int projectID = DatabaseUtility.DbInt(reader, "proj_item_id2");
                Strip melradexStrip = null;
                try
                {
                    melradexStrip = MELRADEXDatabaseInterface.GetStrip(projectID);
                }
                catch (Exception exe)
                {
                }
                if (melradexStrip != null)
                {
                    // Names are trimmed before the case-sensitive comparison, so trailing spaces
                    // alone do not count as a change.
                    if (!melradexStrip.StripName.Trim().Equals(strip.StripName.Trim()))
                    {
                        // found a difference between the names - return the new
                        reader.Close();
                        return melradexStrip.StripName;
                    }
                }
            }

            sql = "select DISTINCT asbuilt_item_id2 from scope_item_relation where scope_item_relation.table_id = " +
                stripTableID + " AND proj_item_id2 = " + strip.MELRADEXStripID;

            // The second direction treats the strip's MELRADEX id as the project-side item and
            // checks the as-built strips it maps to.
            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                int asbuiltID = DatabaseUtility.DbInt(reader, "asbuilt_item_id2");
                Strip melradexStrip = null;
                try
                {
                    melradexStrip = MELRADEXDatabaseInterface.GetStrip(asbuiltID);
                }
                catch (Exception exe)
                {
                }
                if (melradexStrip != null)
                {

                    if (!melradexStrip.StripName.Trim().Equals(strip.StripName.Trim()))
                    {
                        // found a difference between the names - return the new
                        reader.Close();
                        return melradexStrip.StripName;
                    }
                }
            }
            reader.Close();

            // An empty string means no related strip had a different name.
            return "";
        }

        /**
         * Double check the database to see if the panel name has changed
         * Returns the new name of the panel
         */
        public static string PanelNameVarianceInMELRADEX(WiringPanel panel)
        {
            // Panel version of the name-variance check. It searches through the PANEL relation
            // rows in both directions and returns the first differing trimmed name, or an empty
            // string.
            string sql;
            System.Data.OracleClient.OracleDataReader reader;

            // Get the table id
            sql = "select table_id from table_list where table_name = 'PANEL'";

            int panelTableID = (int)(decimal)DatabaseUtility.ExecuteScalar(sql, DatabaseUtility.ConnectToMELRADEX());

            sql = "select DISTINCT proj_item_id1 from scope_item_relation where scope_item_relation.table_id = " +
                panelTableID + " AND asbuilt_item_id1 = " + panel.MELRADEXPanelID;

            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                int projectID = DatabaseUtility.DbInt(reader, "proj_item_id1");
                WiringPanel melradexPanel = null;
                try
                {
                    melradexPanel = MELRADEXDatabaseInterface.GetPanel(projectID);
                }
                catch (Exception exe)
                {
                }
                if (melradexPanel != null)
                {
                    if (!melradexPanel.PanelName.Trim().Equals(panel.PanelName.Trim()))
                    {
                        reader.Close();
                        // found a difference between the names - return the new
                        return melradexPanel.PanelName;
                    }
                }
            }

            sql = "select DISTINCT asbuilt_item_id1 from scope_item_relation where scope_item_relation.table_id = " +
                panelTableID + " AND proj_item_id1 = " + panel.MELRADEXPanelID;

            reader = DatabaseUtility.ExecuteQuery(sql, DatabaseUtility.ConnectToMELRADEX());
            while (reader.Read())
            {
                int asbuiltID = DatabaseUtility.DbInt(reader, "asbuilt_item_id1");
                WiringPanel melradexPanel = null;
                try
                {
                    melradexPanel = MELRADEXDatabaseInterface.GetPanel(asbuiltID);
                }
                catch (Exception exe)
                {
                }
                if (melradexPanel != null)
                {
                    if (!melradexPanel.PanelName.Trim().Equals(panel.PanelName.Trim()))
                    {
                        reader.Close();
                        // found a difference between the names - return the new
                        return melradexPanel.PanelName;
                    }
                }
            }
            reader.Close();
            // An empty string means no related panel had a different name.
            return "";
        }

        /// <summary>
        /// Builds the list of MELRADEX project ids whose project information has a ConstructionDate
        /// before endDate, skipping projects whose lookup throws. Each MELRADEX panel, limited only
        /// by the start filter, is then flagged when it has no RCM copy and its project is in that
        /// list.
        /// </summary>
        public static void PanelConstructionDateHasPassed(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            ArrayList projectList = MELRADEXDatabaseInterface.GetMELRADEXProjects();
            ArrayList projectsHavePassedConstructDate = new ArrayList();
            foreach (ProjectInformation projInfo in projectList)
            {
                ProjectInformation rcmProjectInformation = null;
                try
                {
                    rcmProjectInformation = ConfigurationUtility.GetProjectInformation(projInfo.MELRADEXProjectID);
                }
                catch
                {
                    continue;
                }

                // The project counts when its ConstructionDate falls strictly before endDate,
                // whatever startDate is.
                if (rcmProjectInformation.ConstructionDate < endDate)
                {
                    projectsHavePassedConstructDate.Add(rcmProjectInformation.MELRADEXProjectID);
                }
            }

            string sql = "select * from panel";

            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateFilter, ref endDateFilter);

            // Only the start filter is applied. The end bound enters through the project date test
            // above instead.
            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
            }

            // create a connection that will be used to establish the database connection
            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, conn);

            // The count is a separate run of the same query, used only for the progress text.
            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToMELRADEX());
            int rowInc = 1;
            while (reader.Read())
            {
                // get the message
                auditProgressMessage = "Searching for panels whose constuction date has passed " + rowInc + " of " + numRows;
                auditProgress = ((double)rowInc / (double)numRows) * 100;
                rowInc++;

                // Panels already present in RCM are passed over. A panel is flagged only when it
                // is missing from RCM and its project's date has passed.
                WiringPanel melradexPanel = MELRADEXDatabaseInterface.ParseMELRADEXPanel(reader);
                // if the panel already exists in RCM... everything is fine
                if (DatabaseUtility.ContainsPanel(melradexPanel.MELRADEXPanelID))
                    continue;
                else if (projectsHavePassedConstructDate.Contains(melradexPanel.MELRADEXProjectID))
                    AddPanelRecommendation(melradexPanel, ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_construction_date_has_passed, skipIgnore);
            }
            reader.Close();
        }

        /// <summary>
        /// Strip version of the construction-date check. The project comes from the strip's
        /// MELRADEX panel, and strips whose parse or panel lookup throws are skipped.
        /// </summary>
        public static void StripConstructionDateHasPassed(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            ArrayList projectList = MELRADEXDatabaseInterface.GetMELRADEXProjects();
            ArrayList projectsHavePassedConstructDate = new ArrayList();
            foreach (ProjectInformation projInfo in projectList)
            {
                ProjectInformation rcmProjectInformation = null;
                try
                {
                    rcmProjectInformation = ConfigurationUtility.GetProjectInformation(projInfo.MELRADEXProjectID);
                }
                catch
                {
                    continue;
                }

                if (rcmProjectInformation.ConstructionDate < endDate)
                {
                    projectsHavePassedConstructDate.Add(rcmProjectInformation.MELRADEXProjectID);
                }
            }

            string sql = "select * from panel_strip";

            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
            }

            // create a connection that will be used to establish the database connection
            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, conn);

            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToMELRADEX());
            int rowInc = 1;
            while (reader.Read())
            {
                // get the message
                auditProgressMessage = "Searching for strips whose construction date has passed " + rowInc + " of " + numRows;
                auditProgress = ((double)rowInc / (double)numRows) * 100;
                rowInc++;

                Strip melradexStrip = null;
                try
                {
                    melradexStrip = MELRADEXDatabaseInterface.ParseMELRADEXStrip(reader);
                }
                catch
                {
                    continue;
                }
                WiringPanel melradexPanel = null;
                try
                {
                    // The panel is loaded only to read its MELRADEX project id for the project
                    // date test.
                    melradexPanel = MELRADEXDatabaseInterface.GetPanel(melradexStrip.PanelID);
                }
                catch
                {
                    continue;
                }

                // if the strip already exists in RCM... everything is fine
                if (DatabaseUtility.ContainsStrip(melradexStrip.MELRADEXStripID))
                    continue;
                else if (projectsHavePassedConstructDate.Contains(melradexPanel.MELRADEXProjectID))
                    AddStripRecommendation(melradexStrip, ConfigurationUtility.StripAuditErrorMessageKeys.Strip_construction_date_has_passed, skipIgnore);
            }
            reader.Close();
        }

        /// <summary>
        /// Panel check like PanelConstructionDateHasPassed, but projects qualify by an AsBuiltDate
        /// before endDate.
        /// </summary>
        public static void PanelAsBuiltDateHasPassed(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            ArrayList projectList = MELRADEXDatabaseInterface.GetMELRADEXProjects();
            ArrayList projectsHavePassedConstructDate = new ArrayList();
            foreach (ProjectInformation projInfo in projectList)
            {
                ProjectInformation rcmProjectInformation = null;
                try
                {
                    rcmProjectInformation = ConfigurationUtility.GetProjectInformation(projInfo.MELRADEXProjectID);
                }
                catch
                {
                    continue;
                }

                if (rcmProjectInformation.AsBuiltDate < endDate)
                {
                    projectsHavePassedConstructDate.Add(rcmProjectInformation.MELRADEXProjectID);
                }
            }

            string sql = "select * from panel";

            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
            }

            // create a connection that will be used to establish the database connection
            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, conn);

            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToMELRADEX());
            int rowInc = 1;
            while (reader.Read())
            {
                // get the message
                auditProgressMessage = "Searching for panels whose as built date has passed " + rowInc + " of " + numRows;
                auditProgress = ((double)rowInc / (double)numRows) * 100;
                rowInc++;

                WiringPanel melradexPanel = MELRADEXDatabaseInterface.ParseMELRADEXPanel(reader);
                // if the panel already exists in RCM... everything is fine
                if (DatabaseUtility.ContainsPanel(melradexPanel.MELRADEXPanelID))
                    continue;
                else if (projectsHavePassedConstructDate.Contains(melradexPanel.MELRADEXProjectID))
                    AddPanelRecommendation(melradexPanel, ConfigurationUtility.PanelAuditErrorMessageKeys.Panel_AsBuilt_date_has_passed, skipIgnore);
            }
            reader.Close();
        }

        /// <summary>
        /// Strip check like StripConstructionDateHasPassed, but projects qualify by an AsBuiltDate
        /// before endDate.
        /// </summary>
        public static void StripAsBuiltDateHasPassed(DateTime startDate, DateTime endDate, bool skipIgnore)
        {
            ArrayList projectList = MELRADEXDatabaseInterface.GetMELRADEXProjects();
            ArrayList projectsHavePassedConstructDate = new ArrayList();
            foreach (ProjectInformation projInfo in projectList)
            {
                ProjectInformation rcmProjectInformation = null;
                try
                {
                    rcmProjectInformation = ConfigurationUtility.GetProjectInformation(projInfo.MELRADEXProjectID);
                }
                catch
                {
                    continue;
                }

                if (rcmProjectInformation.AsBuiltDate < endDate)
                {
                    projectsHavePassedConstructDate.Add(rcmProjectInformation.MELRADEXProjectID);
                }
            }

            string sql = "select * from panel_strip";

            string startDateFilter = "";
            string endDateFilter = "";
            SearchFilter.GenerateDateTimeSQLString(startDate, endDate, "chg_date", ref startDateFilter, ref endDateFilter);

            if (startDateFilter.Length > 0)
            {
                sql += " WHERE " + startDateFilter;
            }

            // create a connection that will be used to establish the database connection
            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader reader = DatabaseUtility.ExecuteQuery(sql, conn);

            int numRows = DatabaseUtility.GetQueryCount(sql, DatabaseUtility.ConnectToMELRADEX());
            int rowInc = 1;
            while (reader.Read())
            {
                // get the message
                auditProgressMessage = "Searching for strips whose as built date has passed " + rowInc + " of " + numRows;
                auditProgress = ((double)rowInc / (double)numRows) * 100;
                rowInc++;

                Strip melradexStrip = null;
                try
                {
                    melradexStrip = MELRADEXDatabaseInterface.ParseMELRADEXStrip(reader);
                }
                catch
                {
                    continue;
                }
                WiringPanel melradexPanel = null;
                try
                {
                    melradexPanel = MELRADEXDatabaseInterface.GetPanel(melradexStrip.PanelID);
                }
                catch
                {
                    continue;
                }

                // if the strip already exists in RCM... everything is fine
                if (DatabaseUtility.ContainsStrip(melradexStrip.MELRADEXStripID))
                    continue;
                else if (projectsHavePassedConstructDate.Contains(melradexPanel.MELRADEXProjectID))
                    AddStripRecommendation(melradexStrip, ConfigurationUtility.StripAuditErrorMessageKeys.Strip_AsBuilt_date_has_passed, skipIgnore);
            }
            reader.Close();
        }

        /// <summary>
        /// Returns true for "0", and for any string containing a letter in which either no digit
        /// comes before the first letter or some digit follows a letter. "A", "AB" and "A1" are
        /// true, while "1", "12" and "1A" are false. "1A2" is true because its trailing digit
        /// resets hasNumbers.
        /// </summary>
        public static bool IsIntermRevision(string revision)
        {
            bool isInteger = false;
            bool hasLetters = false;
            bool hasNumbers = false;

            if (revision.Equals("0"))
                return true;

            char[] charrev = revision.ToCharArray();
            foreach (char c in charrev)
            {
                if (Char.IsLetter(c))
                {
                    hasLetters = true;
                }
                else if (Char.IsNumber(c))
                {
                    // A digit before any letter sets hasNumbers, and a digit after a letter clears
                    // it. This is why "1A" ends with hasNumbers true and "1A2" ends with it false.
                    if (hasLetters == false)
                    {
                        hasNumbers = true;
                    }
                    else
                    {
                        hasNumbers = false;
                    }
                }
            }
            if (hasLetters == true && hasNumbers == false)
            {
                isInteger = true;
            }

            return isInteger;
        }
        #endregion
    }
}
