/*
 * Reads and searches records in two Oracle databases, RCM and MELRADEX, and turns rows into Loop,
 * Tag, revision, user and contact objects through the Parse helpers. The filter searches leave
 * their hits in the shared static searchResult. GetLoop(Loop) and GetTags(Tag) read those hits
 * through SearchResult straight after searching, so a later search replaces what they would see.
 * SearchAll runs the RCM search and then the MELRADEX search, copying each result out before the
 * next one. It can also mark MELRADEX loops or tags approved when a matching RCM record exists.
 * The lookups differ on a missing row: some return null, while GetTag, GetRcmTags,
 * GetLoopRevision, GetLoopRevisionByMELRADEXLoopRevisionID and GetTagRevision throw.
 */
namespace BeaconRCM {
    public partial class DatabaseUtility {
        /// <summary>
        /// Runs the filter's MELRADEX query and leaves the mapped, sorted objects in searchResult. Rows
        /// for which ParseMELRADEXObject returns null are skipped, so the result can be shorter than the
        /// row count.
        /// </summary>
        public static void SearchMELRADEX (SearchFilter filter) {
            // Overwrites any SQL already on the filter, such as the Beacon SQL that SearchAll sets
            // before the RCM search, so afterwards the filter holds the MELRADEX query that was
            // actually run.
            filter.SQLString = filter.GenerateSPISQL();
            System.Collections.ArrayList results = new System.Collections.ArrayList();
            System.Data.OracleClient.OracleConnection connection = ConnectToMELRADEX();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(filter.SQLString, connection);
            // The class name is looked up once, before the loop, and the same value is passed to
            // ParseMELRADEXObject for every row.
            string className = filter.ClassName();
            while (reader.Read()) {
                object mappedObject = ParseMELRADEXObject(reader, className);
                if (mappedObject != null) {
                    results.Add(mappedObject);
                }
            }
            // The reader is closed before the connection is released. The connection goes in by
            // ref, so NormallyCloseMELRADEXConnection may change this local variable.
            reader.Close();
            NormallyCloseMELRADEXConnection(ref connection);
            searchResult = results;
            // ArrayList.Sort compares the elements through their IComparable implementation, so
            // every mapped object must be comparable with the others or the sort throws
            // InvalidOperationException.
            searchResult.Sort();
        }

        /// <summary>
        /// The one-argument form never sets approval flags; it is the same as SearchAll(filter,
        /// false).
        /// </summary>
        public static void SearchAll (SearchFilter filter) {
            SearchAll(filter, false);
        }

        /// <summary>
        /// The MELRADEX and RCM results are both collected through the shared searchResult field, so
        /// each one is copied into its own list before the next search overwrites it. When
        /// tagApproval is true, only the MELRADEX items get approval flags, after both lists are
        /// complete.
        /// </summary>
        public static void SearchAll (SearchFilter filter, bool tagApproval) {
            // Clearing first means searchResult does not keep hits from an earlier search while
            // the RCM search starts.
            searchResult = null;
            // SearchRCM runs with the Beacon SQL set here. SearchMELRADEX later replaces SQLString
            // with its own query, so once this method returns the filter holds the MELRADEX SQL.
            filter.SQLString = filter.GenerateBeaconSQL();
            SearchRCM(filter);
            // The count SQL goes on a separate filter object, so the search filter's SQLString is
            // not overwritten by a count query.
            SearchFilterLoop RCMCountFilter = new SearchFilterLoop();
            RCMCountFilter.SQLString = filter.GenerateBeaconSQLTotalRecordCount();
            // The count query runs against RCM (true) and counts all records, not just those
            // matching the filter. It is added to the MELRADEX count at the end to give
            // TotalRecordCount.
            int RCMRecordCount = GetTotalRecordCount(RCMCountFilter, true);
            System.Collections.ArrayList RCMResult = new System.Collections.ArrayList();
            // Copies the RCM hits now, because SearchMELRADEX below replaces searchResult with the MELRADEX
            // hits.
            RCMResult.AddRange(searchResult);
            // Cleared again so the RCM hits, now safely copied, are not read as MELRADEX hits if
            // SearchMELRADEX fails before assigning its own list.
            searchResult = null;
            SearchMELRADEX(filter);
            SearchFilterLoop MELRADEXCountFilter = new SearchFilterLoop();
            MELRADEXCountFilter.SQLString = filter.GenerateSPISQLTotalRecordCount();
            // Passing false selects the MELRADEX database for the count query.
            int MELRADEXRecordCount = GetTotalRecordCount(MELRADEXCountFilter, false);
            System.Collections.ArrayList MELRADEXResult = new System.Collections.ArrayList();
            // Copied like the RCM hits, so the approval step and the merge below work on lists
            // that no later search can replace.
            MELRADEXResult.AddRange(searchResult);
            if (tagApproval) {
                // The flags are set on the MELRADEX objects themselves. Those same objects are
                // added to the merged list below, so the flags can be seen in searchResult.
                SetApprovalFlag(filter, ref RCMResult, ref MELRADEXResult);
            }
            // Builds a new list instead of appending to searchResult, which still holds the MELRADEX
            // hits; appending would add the MELRADEX items twice.
            searchResult = new System.Collections.ArrayList();
            searchResult.AddRange(RCMResult);
            SearchResult.AddRange(MELRADEXResult);
            // The merged list is sorted as a whole, so RCM items are not guaranteed to come first.
            // Items from both sources must be comparable with each other.
            searchResult.Sort();
            // FilteredRecordCount is the size of the merged list. For example, 3 RCM hits and 5
            // MELRADEX hits give 8, while TotalRecordCount is the sum of the two count queries.
            filter.FilteredRecordCount = SearchResult.Count;
            filter.TotalRecordCount = RCMRecordCount + MELRADEXRecordCount;
        }

        /// <summary>
        /// Picks the helper from the filter's class name. Any name other than "Loop" or "Tag"
        /// leaves every flag unchanged. The lists are passed by ref, but the helpers change only
        /// the items and never the list variables.
        /// </summary>
        public static void SetApprovalFlag (SearchFilter filter, ref System.Collections.ArrayList rcm, ref System.Collections.ArrayList melradex) {
            string className = filter.ClassName();
            switch (className) {
                case "Loop":
                    SetLoopApprovalFlag(ref rcm, ref melradex);
                    break;
                case "Tag":
                    SetTagApprovalFlag(ref rcm, ref melradex);
                    break;
            }
        }

        /// <summary>
        /// An MELRADEX loop is approved exactly when some RCM loop has the same MELRADEXLoopID. Every MELRADEX
        /// flag is reset to false first, so a flag left over from an earlier search cannot survive.
        /// If rcm is empty, every MELRADEX loop ends up unapproved. RCM items are never changed. The
        /// check is a nested scan, so its cost grows with the RCM count times the MELRADEX count.
        /// </summary>
        public static void SetLoopApprovalFlag (ref System.Collections.ArrayList rcm, ref System.Collections.ArrayList melradex) {
            // The foreach casts each item to Loop, so both lists must hold only Loop objects.
            // Otherwise an InvalidCastException is thrown partway through, after some flags have
            // already been set.
            foreach (Loop melradexLoop in melradex) {
                melradexLoop.IsApproved = false;
                foreach (Loop rcmLoop in rcm) {
                    if (melradexLoop.MELRADEXLoopID == rcmLoop.MELRADEXLoopID) {
                        melradexLoop.IsApproved = true;
                        // Stops at the first RCM match, since one is enough, and duplicate ids in
                        // rcm do not change the outcome. Example: MELRADEX ids 4 and 9 checked
                        // against RCM ids 9 and 9 leave 4 unapproved and 9 approved.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The same rule as for loops, matching on MELRADEXTagID. Every MELRADEX tag is reset to false before
        /// matching.
        /// </summary>
        public static void SetTagApprovalFlag (ref System.Collections.ArrayList rcm, ref System.Collections.ArrayList melradex) {
            // The same cast rule applies: every item in both lists must be a Tag.
            foreach (Tag melradexTag in melradex) {
                melradexTag.IsApproved = false;
                foreach (Tag rcmTag in rcm) {
                    if (melradexTag.MELRADEXTagID == rcmTag.MELRADEXTagID) {
                        melradexTag.IsApproved = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Searches RCM by the loop's name fields and returns the first hit whose DeletedState is
        /// 0, in SearchResult order. It returns null when there are no hits or every hit has
        /// another state. Example: hits with states 1, 0, 0 return the second hit.
        /// </summary>
        public static Loop GetLoop (Loop searchLoop) {
            Loop foundLoop = null;
            SearchFilterLoop loopFilter = new SearchFilterLoop();
            loopFilter.CopyNameFields(searchLoop);
            SearchRCM(loopFilter);
            if (SearchResult.Count > 0) {
                foreach (Loop loop in SearchResult) {
                    if (loop.DeletedState == 0) {
                        foundLoop = loop;
                        break;
                    }
                }
            }
            return foundLoop;
        }

        /// <summary>
        /// Only DeletedState values 1, 2 and 3 count as deleted; 0 and any other value count as not
        /// deleted. The other checks use different sets: GetLoop(Loop) accepts only state 0, and
        /// LoopNameIsAvailable treats 0, 2 and 3 as taken.
        /// </summary>
        public static bool LoopIsDeleted (Loop loop) {
            return loop.DeletedState == 1 || loop.DeletedState == 2 || loop.DeletedState == 3;
        }

        /// <summary>
        /// Applies the same 1, 2 or 3 rule as LoopIsDeleted, to a wiring panel's DeletedState.
        /// </summary>
        public static bool PanelIsDeleted (WiringPanel panel) {
            return panel.DeletedState == 1 || panel.DeletedState == 2 || panel.DeletedState == 3;
        }

        /// <summary>
        /// Applies the same 1, 2 or 3 rule to a strip's DeletedState.
        /// </summary>
        public static bool StripIsDeleted (Strip strip) {
            return strip.DeletedState == 1 || strip.DeletedState == 2 || strip.DeletedState == 3;
        }

        /// <summary>
        /// Reads MELRADEX users from the RCM connection. Only rows with a user name are returned, sorted
        /// by that name. The connection is closed in finally only if it is still open.
        /// </summary>
        public static System.Collections.Generic.IList<MELRADEXUser> GetMELRADEXUsers() {
            // Users are added in the order the query returns them, ordered by IN_USER_NAME. An
            // empty table gives an empty list, never null.
            System.Collections.Generic.IList<MELRADEXUser> users = new System.Collections.Generic.List<MELRADEXUser>();
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            try {
                using (System.Data.OracleClient.OracleCommand query = new System.Data.OracleClient.OracleCommand("SELECT * FROM MELRADEX_USER WHERE IN_USER_NAME IS NOT NULL ORDER BY IN_USER_NAME", connection)) {
                    using (System.Data.OracleClient.OracleDataReader reader = query.ExecuteReader()) {
                        if (reader.HasRows) {
                            while (reader.Read()) {
                                MELRADEXUser user = new MELRADEXUser();
                                user.ID = DatabaseUtility.DbInt(reader, "MELRADEX_USER_ID");
                                user.IntoolsUserName = DatabaseUtility.DbString(reader, "IN_USER_NAME");
                                user.IntoolsUserNote = DatabaseUtility.DbString(reader, "IN_USER_NOTE");
                                // The MELRADEX_ID column goes into SPIID, separate from the row's
                                // own MELRADEX_USER_ID, which goes into ID.
                                user.SPIID = DatabaseUtility.DbInt(reader, "MELRADEX_ID");
                                users.Add(user);
                            }
                        }
                    }
                }
                return users;
            } finally {
                if (connection != null && (connection.State & System.Data.ConnectionState.Open) == System.Data.ConnectionState.Open) {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Loads every CONTACT row with no filter and no ORDER BY, so the list order is whatever
        /// Oracle returns. The connection is closed in finally if it is open, even when reading
        /// throws. An empty table gives an empty list.
        /// </summary>
        public static System.Collections.Generic.IList<Contact> GetContacts() {
            System.Collections.Generic.IList<Contact> contacts = new System.Collections.Generic.List<Contact>();
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            try {
                using (System.Data.OracleClient.OracleCommand query = new System.Data.OracleClient.OracleCommand("SELECT * FROM CONTACT", connection)) {
                    using (System.Data.OracleClient.OracleDataReader reader = query.ExecuteReader()) {
                        if (reader.HasRows) {
                            while (reader.Read()) {
                                Contact contact = new Contact();
                                contact.Name = DatabaseUtility.DbString(reader, "NAME");
                                // COMMENT is read with DbBlob, whereas the other text columns use
                                // DbString.
                                contact.Comment = DatabaseUtility.DbBlob(reader, "COMMENT");
                                contact.Email = DatabaseUtility.DbString(reader, "EMAIL");
                                contact.ID = DatabaseUtility.DbInt(reader, "CONTACT_ID");
                                contact.PhoneNumber = DatabaseUtility.DbString(reader, "PHONE_NUMBER");
                                contact.Position = DatabaseUtility.DbString(reader, "POSITION");
                                contacts.Add(contact);
                            }
                        }
                    }
                }
                return contacts;
            } finally {
                if (connection != null && (connection.State & System.Data.ConnectionState.Open) == System.Data.ConnectionState.Open) {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Looks up a loop by RCM Loop_ID and parses only the first row, returning null when no row
        /// matches. If reading or parsing throws, the connection is closed and the error is logged,
        /// not rethrown, so callers get null in that case too.
        /// </summary>
        public static Loop GetLoop (int loopID) {
            Loop foundLoop = null;
            string query = "SELECT * FROM Loop where Loop_ID = " + loopID.ToString();
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            try {
                if (reader.HasRows) {
                    reader.Read();
                    foundLoop = ParseRCMLoop(reader);
                }
            } catch (System.Exception e) {
                connection.Close();
                TagCheckerTool.BeaconLogger.post("DatabaseUtility::GetLoop(int loopID) - unable to locate loop with loop id = " + loopID.ToString() + " in RCM database. Exception: " + e.Message);
            }
            reader.Close();
            return foundLoop;
        }

        public static Loop GetLoopMELRADEX_ID (int MELRADEXLoopID) {
            return GetLoopByMELRADEXLoopID(MELRADEXLoopID);
        }

        /// <summary>
        /// Finds the RCM Loop_ID for the MELRADEX id, then loads the loop through GetLoop(int) so
        /// parsing follows a single path. An Oracle NUMBER column comes back as decimal, which is
        /// why it is cast to decimal before int. Only the first matching row is used.
        /// </summary>
        public static Loop GetLoopByMELRADEXLoopID (int MELRADEXLoopID) {
            // Matches on the Loop table's MELRADEX loop id column, whose name comes from the enum
            // member's name through ToString.
            string query = "select * from Loop where " + DatabaseUtilityConstant.LoopTableColumnNameRCM.MELRADEX_Loop_ID.ToString() + " = " + MELRADEXLoopID.ToString();
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            Loop foundLoop = null;
            // A single Read takes only the first row; with no row, foundLoop stays null. GetLoop
            // then opens its own connection for a second query by Loop_ID.
            if (reader.Read()) {
                foundLoop = GetLoop((int)(decimal)reader[DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_ID.ToString()]);
            }
            reader.Close();
            return foundLoop;
        }

        /// <summary>
        /// Returns the approval flag of the RCM loop with this Loop_ID. It returns false when no
        /// row exists or GetLoop returns null. The first query only confirms the row; the loop
        /// itself is loaded again by GetLoop.
        /// </summary>
        public static bool GetLoopApprovalStatus (int loopID) {
            bool status = false;
            string query = "select * from Loop where " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_ID.ToString() + " = " + loopID.ToString();
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            Loop loop = null;
            if (reader.Read())
                loop = GetLoop((int)(decimal)reader[DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_ID.ToString()]);
            if (loop != null) {
                status = loop.IsApproved;
            }
            reader.Close();
            return status;
        }

        /// <summary>
        /// Returns every Loop row ordered by Loop_ID, with nothing filtered out. Loops in any
        /// DeletedState are included, and whatever ParseRCMLoop returns is added, null included. A
        /// parse exception is not caught here.
        /// </summary>
        public static System.Collections.ArrayList GetLoops() {
            System.Collections.ArrayList foundLoops = new System.Collections.ArrayList();
            string query = "SELECT * FROM Loop ORDER BY Loop_ID";
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            while (reader.Read()) {
                Loop foundLoop = ParseRCMLoop(reader);
                foundLoops.Add(foundLoop);
            }
            reader.Close();
            return foundLoops;
        }

        /// <summary>
        /// Filters Tag rows on the column named by LoopTableColumnNameRCM.Loop_ID, ordered by
        /// Tag_ID. Rows that parse to null are dropped. Rows whose parse throws are logged and
        /// dropped, so one bad row does not stop the rest.
        /// </summary>
        public static System.Collections.ArrayList GetTagsByLoopID (int loopID) {
            System.Collections.ArrayList foundTags = new System.Collections.ArrayList();
            string strSQL = "SELECT * FROM Tag WHERE " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_ID.ToString() + " = " + loopID.ToString() + " ORDER BY Tag_ID";
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(strSQL, connection);
            while (reader.Read()) {
                try {
                    Tag tag = ParseRCMTag(reader);
                    if (tag == null) {
                        continue;
                    }
                    foundTags.Add(tag);
                } catch (System.Exception e) {
                    TagCheckerTool.BeaconLogger.post("A tag was not retrieved due to " + e.Message);
                }
            }
            reader.Close();
            // This lookup disposes both the reader and the connection once reading is done.
            reader.Dispose();
            connection.Dispose();
            return foundTags;
        }

        /// <summary>
        /// Runs the same query twice on one connection: the first pass only counts rows for the log
        /// line, and the second parses them. Null parses are skipped and failing rows are logged
        /// and skipped, so the returned count can be lower than the logged total.
        /// </summary>
        public static System.Collections.ArrayList GetTags() {
            System.Collections.ArrayList foundTags = new System.Collections.ArrayList();
            string query = "SELECT * FROM Tag ORDER BY Tag_ID";
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            int totalNumberExpected = 0;
            if (reader.HasRows) {
                while (reader.Read()) {
                    totalNumberExpected++;
                }
            }
            TagCheckerTool.BeaconLogger.post("Retrieving this many tags:" + totalNumberExpected);
            reader = ExecuteQuery(query, connection);
            int numberReceived = 0;
            while (reader.Read()) {
                // numberReceived counts only tags that were added, so after a skipped row the next
                // log line repeats the same number. Example: if the first row parses to null, the
                // first two rows both log "Reading in RCM tag:0".
                TagCheckerTool.BeaconLogger.post("Reading in RCM tag:" + numberReceived);
                try {
                    Tag tag = ParseRCMTag(reader);
                    if (tag == null) {
                        continue;
                    }
                    foundTags.Add(tag);
                    numberReceived++;
                } catch (System.Exception e) {
                    TagCheckerTool.BeaconLogger.post("A tag was not retrieved due to " + e.Message);
                }
            }
            reader.Close();
            return foundTags;
        }

        /// <summary>
        /// Looks up an RCM tag by MELRADEX_Cmpnt_ID and returns the first row's tag, or null when
        /// no row matches. A parse failure closes the connection, is logged, and also gives null.
        /// </summary>
        public static Tag GetTagByMELRADEXTagID (int melradexTagID) {
            Tag foundTag = null;
            string query = "SELECT * FROM Tag where MELRADEX_Cmpnt_ID = " + melradexTagID.ToString();
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            try {
                if (reader.HasRows) {
                    reader.Read();
                    foundTag = ParseRCMTag(reader);
                }
            } catch (System.Exception e) {
                connection.Close();
                TagCheckerTool.BeaconLogger.post("DatabaseUtility::GetTagByMELRADEXTagID(int melradexTagID) - unable to locate tag with MELRADEX tag id = " + melradexTagID.ToString() + " in RCM database.Exception: " + e.Message);
            }
            reader.Close();
            return foundTag;
        }

        /// <summary>
        /// Wraps SearchRCM for tags, with includeReuseableDeleted set to true on the filter. The
        /// hits are copied into a new ArrayList, so the caller's list is separate from
        /// SearchResult.
        /// </summary>
        public static System.Collections.ArrayList GetTags (Tag searchTag) {
            System.Collections.ArrayList foundTags = new System.Collections.ArrayList();
            SearchFilterTag filter = new SearchFilterTag();
            filter.CopyNameFields(searchTag);
            filter.includeReuseableDeleted = true;
            SearchRCM(filter);
            foreach (Tag tag in SearchResult) {
                foundTags.Add(tag);
            }
            return foundTags;
        }

        /// <summary>
        /// Unlike GetTagByMELRADEXTagID, a missing tag throws.
        /// </summary>
        public static Tag GetTag (int tagID) {
            // Looks up a tag by RCM Tag_ID and parses only the first row.
            Tag foundTag = null;
            string query = "SELECT * FROM Tag where Tag_ID = " + tagID.ToString();
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            if (reader.HasRows) {
                reader.Read();
                foundTag = ParseRCMTag(reader);
            } else {
                // The connection is closed before the exception leaves the method.
                connection.Close();
                throw new System.Exception("DatabaseUtility::GetTag(int tagID) - unable to locate tag with tag id = " + tagID.ToString() + " in RCM database.");
            }
            reader.Close();
            return foundTag;
        }

        /// <summary>
        /// Builds an AND of exact matches, one for each non-empty name field of melradexTag. At least
        /// one field must be non-empty, or the statement ends in a bare WHERE. If no rows match,
        /// the method throws; it does not return an empty list.
        /// </summary>
        public static System.Collections.ArrayList GetRcmTags (Tag melradexTag) {
            System.Collections.ArrayList result = new System.Collections.ArrayList();
            System.Collections.ArrayList conditions = new System.Collections.ArrayList();
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Area.ToString(), melradexTag.AreaName);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Num.ToString(), melradexTag.ComponentNumber);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Component_Prefix.ToString(), melradexTag.ComponentPrefix);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Suff.ToString(), melradexTag.ComponentSuffix);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Equipment.ToString(), melradexTag.Equipment);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Free_Segment.ToString(), melradexTag.FreeSegment);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Inst_Type_Name.ToString(), melradexTag.InstrumentType);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Line.ToString(), melradexTag.Line);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Function.ToString(), melradexTag.LoopFunction);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Measured_Var.ToString(), melradexTag.LoopMeasuredVar);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Number.ToString(), melradexTag.LoopNumber);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Parameter_Area.ToString(), melradexTag.LoopParameterArea);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Suffix.ToString(), melradexTag.LoopSuffix);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.PID.ToString(), melradexTag.PID);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Plant_Name.ToString(), melradexTag.PlantName);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_Number.ToString(), melradexTag.TagNumber);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Unit_Name.ToString(), melradexTag.UnitName);
            AddSQLCondition(conditions, DatabaseUtilityConstant.TagTableColumnNameRCM.Unit.ToString(), melradexTag.UnitNumber);
            // ToArray(typeof(string)) yields the string[] that string.Join needs. Example:
            // AreaName "A1" and Line "L'2", with every other field empty, give SELECT * FROM Tag
            // WHERE Area = 'A1' AND Line = 'L''2'. UnitName matches Unit_Name, while UnitNumber
            // matches Unit.
            string sql = "SELECT * FROM Tag WHERE " + string.Join(" AND ", (string[])conditions.ToArray(typeof(string)));
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(sql, connection);
            // Every row is parsed and null parses are dropped. So rows that all parse to null give
            // an empty list, whereas no rows at all makes the method throw.
            if (reader.HasRows) {
                Tag tag = null;
                while (reader.Read()) {
                    tag = ParseRCMTag(reader);
                    if (tag != null) {
                        result.Add(tag);
                    }
                }
            } else {
                connection.Close();
                throw new System.Exception("DatabaseUtility::GetTags(Tag melradexTag) - unable to locate tag with tag name = " + TagUtility.GetName(melradexTag) + " in RCM database.");
            }
            reader.Close();
            return result;
        }

        /// <summary>
        /// Adds "field = 'value'" only for a non-null, non-empty value. Each single quote in value
        /// is doubled so it stays inside the literal; for example, A'B becomes field = 'A''B'.
        /// field is inserted as given.
        /// </summary>
        private static void AddSQLCondition (System.Collections.ArrayList conditionList, string field, string value) {
            if (!string.IsNullOrEmpty(value)) {
                conditionList.Add((field + " = '") + value.Replace("'", "''") + "'");
            }
        }

        /// <summary>
        /// Looks up one LOOP_REVISION row by Revision_ID, writing the id as a quoted literal; for
        /// example, 42 gives Revision_ID = '42'. It throws when no row matches and parses only the
        /// first matching row.
        /// </summary>
        public static LoopRevision GetLoopRevision (int loopRevisionID) {
            LoopRevision foundLoopRevision = null;
            string query = "select * from \"LOOP_REVISION\" where " + DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Revision_ID + " = '" + loopRevisionID + "'";
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            if (!reader.HasRows) {
                connection.Close();
                throw new System.Exception("DatabaseUtility::GetLoopRevision no such loop revison in the RCM database");
            }
            reader.Read();
            foundLoopRevision = ParseRCMLoopRevision(reader);
            reader.Close();
            return foundLoopRevision;
        }

        /// <summary>
        /// Same as GetLoopRevision, but matches on the MELRADEX revision id. The exception text is
        /// shared with GetLoopRevision.
        /// </summary>
        public static LoopRevision GetLoopRevisionByMELRADEXLoopRevisionID (int loopRevisionID) {
            LoopRevision foundLoopRevision = null;
            // Only the first matching row is parsed; any later rows with the same MELRADEX
            // revision id are ignored.
            string query = "select * from \"LOOP_REVISION\" where " + DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.MELRADEX_Rev_ID + " = '" + loopRevisionID + "'";
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            if (!reader.HasRows) {
                connection.Close();
                throw new System.Exception("DatabaseUtility::GetLoopRevision no such loop revison in the RCM database");
            }
            reader.Read();
            foundLoopRevision = ParseRCMLoopRevision(reader);
            reader.Close();
            return foundLoopRevision;
        }

        /// <summary>
        /// Returns the loop's revisions except those with Deleted = 'Y'. Rows with a null Deleted
        /// are left out too, because NOT (Deleted = 'Y') is unknown for them. There is no ORDER BY,
        /// and no match gives an empty list.
        /// </summary>
        public static System.Collections.ArrayList GetLoopRevisions (int loopID) {
            System.Collections.ArrayList foundLoopRevisions = new System.Collections.ArrayList();
            string query = string.Concat(new object[] { "select * from \"LOOP_REVISION\" where ", DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Loop_ID, " = '", loopID, "' AND ( NOT (", DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Deleted, " = 'Y'))" });
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            if (reader.HasRows) {
                while (reader.Read()) {
                    LoopRevision loopRevision = ParseRCMLoopRevision(reader);
                    foundLoopRevisions.Add(loopRevision);
                }
            }
            reader.Close();
            return foundLoopRevisions;
        }

        /// <summary>
        /// Finds revisions through the loop's MELRADEX_LOOP_ID using a bound parameter, with no filter
        /// on Deleted, unlike GetLoopRevisions. The connection is closed in finally whether the
        /// read succeeds or throws.
        /// </summary>
        public static System.Collections.Generic.IList<LoopRevision> GetLoopRevisionsBySPIID (int melradexID) {
            System.Collections.Generic.IList<LoopRevision> result = new System.Collections.Generic.List<LoopRevision>();
            System.Data.OracleClient.OracleCommand query = null;
            System.Data.OracleClient.OracleDataReader reader = null;
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            try {
                // The id is passed as the bound :SPILOOPID parameter. Revisions of every RCM loop
                // with this MELRADEX_LOOP_ID are returned, so two loops sharing that id both
                // contribute.
                using (query = new System.Data.OracleClient.OracleCommand("SELECT * FROM \"LOOP_REVISION\" LR  INNER JOIN LOOP L ON L.LOOP_ID = LR.LOOP_ID  WHERE L.MELRADEX_LOOP_ID=:SPILOOPID", connection)) {
                    query.Parameters.Add(new System.Data.OracleClient.OracleParameter(":SPILOOPID", melradexID));
                    using (reader = query.ExecuteReader()) {
                        if (reader.HasRows) {
                            while (reader.Read()) {
                                result.Add(ParseRCMLoopRevision(reader));
                            }
                        }
                    }
                }
                return result;
            } finally {
                if (connection != null && (connection.State & System.Data.ConnectionState.Open) == System.Data.ConnectionState.Open) {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Looks up a TAG_REVISION row by Revision_ID, the same way GetLoopRevision does for loops.
        /// It throws when no row matches and parses only the first matching row.
        /// </summary>
        public static TagRevision GetTagRevision (int tagRevisionID) {
            TagRevision foundTagRevision = null;
            string query = "select * from \"TAG_REVISION\" where " + DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Revision_ID + " = '" + tagRevisionID + "'";
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            if (!reader.HasRows) {
                connection.Close();
                throw new System.Exception("DatabaseUtility::GetTagRevision no such tag revison in the RCM database");
            }
            reader.Read();
            foundTagRevision = ParseRCMTagRevision(reader);
            reader.Close();
            return foundTagRevision;
        }

        /// <summary>
        /// The same pattern for tags, joining on TAG.MELRADEX_CMPNT_ID, with no filter on Deleted.
        /// </summary>
        public static System.Collections.Generic.IList<TagRevision> GetTagRevisionsBySPIID2 (int melradexID) {
            System.Collections.Generic.IList<TagRevision> result = new System.Collections.Generic.List<TagRevision>();
            System.Data.OracleClient.OracleCommand query = null;
            System.Data.OracleClient.OracleDataReader reader = null;
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            try {
                // Each TAG row with this MELRADEX_CMPNT_ID contributes all of its revisions. No
                // match gives an empty list.
                using (query = new System.Data.OracleClient.OracleCommand("SELECT * FROM \"TAG_REVISION\" TR  INNER JOIN TAG T ON T.TAG_ID = TR.TAG_ID  WHERE T.MELRADEX_CMPNT_ID=:SPITAGID", connection)) {
                    query.Parameters.Add(new System.Data.OracleClient.OracleParameter(":SPITAGID", melradexID));
                    using (reader = query.ExecuteReader()) {
                        if (reader.HasRows) {
                            while (reader.Read()) {
                                result.Add(ParseRCMTagRevision(reader));
                            }
                        }
                    }
                }
                return result;
            } finally {
                if (connection != null && (connection.State & System.Data.ConnectionState.Open) == System.Data.ConnectionState.Open) {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Uses the same Deleted rule as GetLoopRevisions: rows with Deleted 'Y' or null are left
        /// out. Each DebugMessage is set just before its step, so if a parse throws, the last value
        /// set is the parsing message.
        /// </summary>
        public static System.Collections.ArrayList GetTagRevisions (int tagID) {
            System.Collections.ArrayList foundTagRevisions = new System.Collections.ArrayList();
            string query = string.Concat(new object[] { "select * from \"TAG_REVISION\" where ", DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Tag_ID, " = '", tagID, "' AND ( NOT (", DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Deleted, " = 'Y' ))" });
            AuditUtility.DebugMessage = "DatabaseUtility::GetTagRevisions - query: " + query;
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            if (reader.HasRows) {
                while (reader.Read()) {
                    AuditUtility.DebugMessage = "DatabaseUtility::GetTagRevisions - parsing tag revision...";
                    TagRevision tagRevision = ParseRCMTagRevision(reader);
                    // RevisionNumber is read from the parsed object for this message, so
                    // ParseRCMTagRevision must return an object here, not null.
                    AuditUtility.DebugMessage = "DatabaseUtility::GetTagRevisions - got tag revision: " + tagRevision.RevisionNumber;
                    foundTagRevisions.Add(tagRevision);
                }
            }
            AuditUtility.DebugMessage = "DatabaseUtility::GetTagRevisions - Complete.";
            reader.Close();
            return foundTagRevisions;
        }

        /// <summary>
        /// Matches MELRADEX_CMPNT_ID on TAG_REVISION directly, whereas GetTagRevisionsBySPIID2 joins
        /// through TAG.
        /// </summary>
        public static System.Collections.ArrayList GetTagRevisionsBySPIID (int melradexTagID) {
            // Has no Deleted filter and compares the id as a quoted literal; for example, 7 gives
            // MELRADEX_CMPNT_ID = '7'. No match gives an empty list.
            System.Collections.ArrayList foundTagRevisions = new System.Collections.ArrayList();
            string query = "select * from \"TAG_REVISION\" where MELRADEX_CMPNT_ID = '" + melradexTagID + "'";
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = ExecuteQuery(query, connection);
            if (reader.HasRows) {
                while (reader.Read()) {
                    TagRevision tagRevision = ParseRCMTagRevision(reader);
                    foundTagRevisions.Add(tagRevision);
                }
            }
            reader.Close();
            return foundTagRevisions;
        }

        /// <summary>
        /// Returns true unless some Loop row that matches all the name fields has DeletedState 0, 2
        /// or 3. A match in state 1, or any other value, does not block the name. Example: matches
        /// in states 1 and 3 give false; a single match in state 1 gives true.
        /// </summary>
        public static bool LoopNameIsAvailable (Loop loop) {
            string SQLForLoopInDatabase = "SELECT * FROM loop WHERE ";
            // Area, Plant_Name and Unit_Name each match either the loop's value or a null column,
            // so an RCM loop with one of these left empty still clashes. The text from
            // DbStringSelect follows the column name with no operator between them.
            string SQLAndLoop = string.Concat(SQLForLoopInDatabase, "(", DatabaseUtilityConstant.LoopTableColumnNameRCM.Area, DatabaseUtility.DbStringSelect(loop.AreaName, RCM_Make), " or ", DatabaseUtilityConstant.LoopTableColumnNameRCM.Area, " is null) ");
            SQLAndLoop = SQLAndLoop + " AND (" + DatabaseUtilityConstant.LoopTableColumnNameRCM.Plant_Name + DatabaseUtility.DbStringSelect(loop.PlantName, RCM_Make) + " or " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Plant_Name + " is null) ";
            SQLAndLoop = SQLAndLoop + " AND (" + DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit_Name + DatabaseUtility.DbStringSelect(loop.UnitName, RCM_Make) + " or " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit_Name + " is null) ";
            // From here on, fields are joined with plain AND and have no null alternative, so each
            // must satisfy the condition from DbStringSelect alone.
            SQLAndLoop = SQLAndLoop + " AND " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Equipment + DatabaseUtility.DbStringSelect(loop.Equipment, RCM_Make);
            SQLAndLoop = SQLAndLoop + " AND " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Free_Segment + DatabaseUtility.DbStringSelect(loop.FreeSegment, RCM_Make);
            SQLAndLoop = SQLAndLoop + " AND " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Line + DatabaseUtility.DbStringSelect(loop.Line, RCM_Make);
            SQLAndLoop = SQLAndLoop + " AND " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Function + DatabaseUtility.DbStringSelect(loop.LoopFunction, RCM_Make);
            SQLAndLoop = SQLAndLoop + " AND " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Name + DatabaseUtility.DbStringSelect(loop.LoopName, RCM_Make);
            SQLAndLoop = SQLAndLoop + " AND " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Num + DatabaseUtility.DbStringSelect(loop.LoopNumber, RCM_Make);
            SQLAndLoop = SQLAndLoop + " AND " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Prefix + DatabaseUtility.DbStringSelect(loop.LoopPrefix, RCM_Make);
            SQLAndLoop = SQLAndLoop + " AND " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Suff + DatabaseUtility.DbStringSelect(loop.LoopSuffix, RCM_Make);
            SQLAndLoop = SQLAndLoop + " AND " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Measured_Variable + DatabaseUtility.DbStringSelect(loop.LoopMeasuredVar, RCM_Make);
            SQLAndLoop = SQLAndLoop + " AND " + DatabaseUtilityConstant.LoopTableColumnNameRCM.PID + DatabaseUtility.DbStringSelect(loop.PID, RCM_Make);
            SQLAndLoop = SQLAndLoop + " AND " + DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit + DatabaseUtility.DbStringSelect(loop.UnitNumber, RCM_Make);
            System.Data.OracleClient.OracleConnection connection = ConnectToRCM();
            System.Data.OracleClient.OracleDataReader reader = DatabaseUtility.ExecuteQuery(SQLAndLoop, connection);
            bool available = true;
            // Every matching row is checked, and the loop does not stop at the first blocking one.
            // The result is the same either way: one blocking row is enough to return false.
            if (reader.HasRows) {
                while (reader.Read()) {
                    Loop loopInDatabase = ParseRCMLoop(reader);
                    if (loopInDatabase.DeletedState == 2 || loopInDatabase.DeletedState == 3 || loopInDatabase.DeletedState == 0) {
                        available = false;
                    }
                }
            }
            reader.Close();
            return available;
        }
    }
}
