/*
 * Builds literal SQL text and runs it against the RCM Oracle database to insert and update LOOP
 * rows, insert LOOP_REVISION rows, and add missing columns to tables. The public add and update
 * methods first check the loop name through LoopUtility and LoopNameIsAvailable, then hand off to
 * private builders that open a connection with ConnectToRCM and run the text through
 * ExecuteNonQuery or ExecuteQuery. Values are embedded directly in the SQL: strings go through
 * EscapeSqlLiteral or DbStringModify, and dates, booleans and comments go through DateValue,
 * BooleanValue and DbBlob keyed on RCM_Make. All state is static and shared by every caller, and
 * failures are rethrown as Exception with the method name put before the inner message.
 */
using System;
using System.Text;
using System.Collections;
using System.Data.OracleClient;

namespace BeaconRCM
{
	/// <summary>
	/// Retrieves value and instances of objects from Oracle database.
	/// </summary>
	public partial class DatabaseUtility
	{
		/// <summary>
		/// Connection to RCM database.
		/// </summary>
        public static OracleConnection RCMConnection
        {
            // Returns the shared static field as it is stored; the getter neither opens nor
            // creates a connection.
            get { return _RCMConnection; }
        }

        /// <summary>
        /// Connection to MELRADEX database.
        /// </summary>
        public static OracleConnection MELRADEXConnection
        {
            get { return _MELRADEXConnection; }
        }

        public const string SQLSERVER_MULTIPLERESULTSETS = "MultipleActiveResultSets";
        private const int MAX_CONNECTION_COUNT = 5000;

		/// <summary>
		/// The result of the last performed search.
		/// </summary>
		public static ArrayList SearchResult
		{
			// Returns the ArrayList object itself, not a copy, so every caller reads and can
			// change the same shared list.
			get { return searchResult; }
		}

        public static DatabaseUtilityConstant.DatabaseMake RCM_Make
        {
            // This value is passed to every DateValue, BooleanValue and DbBlob call in this file,
            // so changing it changes how dates, booleans and comments are written in all later
            // statements.
            get { return DatabaseUtility.RCMmake; }
            set { DatabaseUtility.RCMmake = value; }
        }

        public static DatabaseUtilityConstant.DatabaseMake MELRADEX_Make
        {
            // The MELRADEX make is stored in the field SPImake; there is no field named after
            // MELRADEX.
            get { return DatabaseUtility.SPImake; }
            set { DatabaseUtility.SPImake = value; }
        }

        public static string MELRADEXDatabaseLocation
        {
            get { return sMELRADEXDatabaseLocation; }
            set { sMELRADEXDatabaseLocation = value; }
        }

        public static int RCMConnectionHolderCount
        {
            get { return rcmConnectionHolderCount; }
            // Plain pass-through; the setter stores any int it is given.
            set { rcmConnectionHolderCount = value; }
        }

        public static int MELRADEXConnectionHolderCount
        {
            get { return melradexConnectionHolderCount; }
            set { melradexConnectionHolderCount = value; }
        }

        /// <summary>
        /// Doubles single quotes so the value can be placed inside a quoted SQL literal.
        /// </summary>
        /// <param name="value">Value to escape.</param>
        /// <returns>The escaped value, or null if the value is null.</returns>
        private static string EscapeSqlLiteral(string value)
        {
            // A null value passes through as null, and C# concatenation turns null into an empty
            // string, so "'" + null + "'" becomes '' in the SQL.
            if (value == null)
            {
                return null;
            }
            // Only single quotes are changed. For example, O'Brien becomes O''Brien, which SQL
            // reads inside '...' as O'Brien.
            return value.Replace("'", "''");
        }

        /// <summary>
		/// Adds the loop to the RCM database.  Assumes all information in the loop is 
		/// valid.
		/// </summary>
		/// <param name="newLoop">Loop to add.</param>
		public static void IMPORTONLY_AddLoop(Loop newLoop)
		{
			// Unlike AddLoop, this import path skips LoopUtility.NameIsValid and checks only that
			// the name is free.
			if (!LoopNameIsAvailable(newLoop))
			{
				throw new Exception("DatabaseUtility::AddLoop - the loop cannot be added due to an" +
					" unavailable loop name of " + LoopUtility.GetName(newLoop) +
					".");
			}
			// Always passes true, so a wired loop added through import also gets an automatic
			// revision "0".
			AddLoopQuery(newLoop, true);
		}

		/// <summary>
		/// Adds the loop to the RCM database after verifying the loop name is valid
		/// and available.  The loop is linked to a new revision in the revision table.
		/// </summary>
		/// <param name="newLoop">The Loop that is being entered.</param>
		public static void AddLoop(Loop newLoop)
		{
			// Defaults to validating the name (ignoreInvalid false) and creating the automatic
			// revision for wired loops (includeRevision true).
			AddLoop(newLoop, false, true);
		}

        /// <summary>
        /// Adds the loop to the RCM database after verifying the loop name is valid
        /// and available.  Revision may optionally be linked to a new revision in
        /// the revision table.
        /// </summary>
        /// <param name="newLoop">The Loop that is being entered.</param>
        public static void AddLoop(Loop newLoop, bool ignoreInvalid, bool includeRevision)
        {
            // The name is computed once and used only in the exception messages below.
            string loopName = LoopUtility.GetName(newLoop);

            // When ignoreInvalid is true the validity check is skipped, but the availability check
            // below still runs in both cases.
            if (!ignoreInvalid)
            {
                if (!LoopUtility.NameIsValid(newLoop))
                {
                    throw new Exception("DatabaseUtility::AddLoop - the loop cannot be added due to an" +
                        " invalid loop name of " + loopName +
                        ".");
                }
            }

            // A taken name stops the insert before any connection is opened.
            if (!LoopNameIsAvailable(newLoop))
            {
                throw new Exception("DatabaseUtility::AddLoop - the loop cannot be added due to an" +
                    " unavailable loop name of " + loopName +
                    ".");
            }

            // Both branches amount to AddLoopQuery(newLoop, includeRevision).
            if (includeRevision)
            {
                AddLoopQuery(newLoop, true);
            }
            else
            {
                AddLoopQuery(newLoop, false);
            }
        }
		
		/// <summary>
		/// Does the actual adding of the loop to the RCM database.  It also may
		/// add a new revision in the revision table, but it does not follow any other
		/// conditions.
		/// </summary>
		/// <param name="newLoop">Loop to enter into the RCM database.</param>
		private static void AddLoopQuery(Loop newLoop, bool includeRevision)
		{
            // The connection is obtained before the try, so a failure inside ConnectToRCM reaches
            // the caller without the AddLoopQuery message prefix.
            OracleConnection conn = ConnectToRCM();

            try
            {
                // The column list and the values list are matched by position, so adding or moving
                // a column means changing the value at the same index. Equipment, FreeSegment,
                // Line, PID, PlantName, UnitName, UnitNumber and ProjectID are quoted here with
                // EscapeSqlLiteral, while the other text fields rely on DbStringModify for their
                // form. IgnoreAudit is written unquoted as is, Last_Edit is stamped with
                // DateTime.Now, MELRADEX_User_Name receives MELRADEXUserID, and Deleted_State is
                // the fixed literal '0', so every new loop starts in state 0.
                string oracleInsertLoop =
                    "insert into Loop (" +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.MELRADEX_Loop_ID.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Area.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Equipment.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Free_Segment.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Line.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Function.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Measured_Variable.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Name.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Num.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Prefix.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Suff.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.PID.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Plant_Name.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit_Name.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Eng_Proj_ID.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Wired.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Approved_Date.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Forecasted_Impl.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Comment.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.MELRADEX_User_Name.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.User_ID.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Last_Edit.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Last_Edit_ID.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Audit.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Revision.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Non_Merged.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Last_Audit.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Deleted_State.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Job_Number.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.Construction_Date.ToString() + "," +
                    DatabaseUtilityConstant.LoopTableColumnNameRCM.As_Built_Date.ToString() +
                    ") values (" +
                    newLoop.MELRADEXLoopID.ToString() + "," +
                    DbStringModify(newLoop.AreaName, false) + ",'" +
                    EscapeSqlLiteral(newLoop.Equipment) + "','" +
                    EscapeSqlLiteral(newLoop.FreeSegment) + "','" +
                    EscapeSqlLiteral(newLoop.Line) + "'," +
                    DbStringModify(newLoop.LoopFunction, false) + "," +
                    DbStringModify(newLoop.LoopMeasuredVar, false) + "," +
                    DbStringModify(newLoop.LoopName, false) + "," +
                    DbStringModify(newLoop.LoopNumber, false) + "," +
                    DbStringModify(newLoop.LoopPrefix, false) + "," +
                    DbStringModify(newLoop.LoopSuffix, false) + ",'" +
                    EscapeSqlLiteral(newLoop.PID) + "','" +
                    EscapeSqlLiteral(newLoop.PlantName) + "','" +
                    EscapeSqlLiteral(newLoop.UnitName) + "','" +
                    EscapeSqlLiteral(newLoop.UnitNumber) + "','" +
                    EscapeSqlLiteral(Convert.ToString(newLoop.ProjectID)) + "'," +
                    BooleanValue(newLoop.IsWired, RCM_Make) + "," +
                    DateValue(newLoop.ApprovedDate, RCM_Make) + "," +
                    DateValue(newLoop.ForecastedImplementation, RCM_Make) + "," +
                    DbBlob(newLoop.Comment, RCM_Make) + "," +
                    newLoop.MELRADEXUserID.ToString() + "," +
                    newLoop.CreatorUserID.ToString() + "," +
                    DateValue(DateTime.Now, RCM_Make) + "," +
                    newLoop.LastEditUserID.ToString() + "," +
                    newLoop.IgnoreAudit + "," +
                    BooleanValue(newLoop.IgnoreRevisions, RCM_Make) + "," +
                    BooleanValue(newLoop.IgnoreNonMerged, RCM_Make) + "," +
                    DateValue(newLoop.LastAudit, RCM_Make) + ",'" +
                    0 + "'," +
                    DbStringModify(newLoop.JobNumber) + "," +
                    DateValue(newLoop.ConstructionDate, RCM_Make) + "," +
                    DateValue(newLoop.AsBuiltDate, RCM_Make) +
                    ")";

                // Add the loop.
                ExecuteNonQuery(oracleInsertLoop, conn);

                // Only wired loops are read back. The row is found by its Area, Unit,
                // Measured_Variable and Loop_Num values plus the suffix test below, because its
                // database Loop_ID is not known to this code.
                if (newLoop.IsWired)
                {
                    string queryName =
                        "SELECT * FROM loop WHERE " +
                        DatabaseUtilityConstant.LoopTableColumnNameRCM.Area.ToString() + " = '" +
                        EscapeSqlLiteral(newLoop.AreaName) + "' and " +
                        DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit.ToString() + " = '" +
                        EscapeSqlLiteral(newLoop.UnitNumber) + "' and " +
                        DatabaseUtilityConstant.LoopTableColumnNameRCM.Measured_Variable.ToString() + " = '" +
                        EscapeSqlLiteral(newLoop.LoopMeasuredVar) + "' and " +
                        DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Num.ToString() + " = '" +
                        EscapeSqlLiteral(newLoop.LoopNumber) + "'";
                    // A non-empty suffix is matched by equality. A null or empty suffix uses "is
                    // null" instead, because an SQL "=" comparison never matches NULL.
                    if (!string.IsNullOrEmpty(newLoop.LoopSuffix))
                    {
                        queryName +=
                            "and " +
                            DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Suff.ToString() + " = '" +
                            EscapeSqlLiteral(newLoop.LoopSuffix) + "' ";
                    }
                    else
                    {
                        queryName +=
                            " and " +
                            DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Suff.ToString() + " is null ";
                    }

                    // The read-back query runs on the same connection that performed the insert.
                    OracleDataReader sqlReader = ExecuteQuery(queryName, conn);

                    // A revision is added only when a matching row was found and includeRevision
                    // is true. If several rows match, only the first one read is used.
                    if (sqlReader.HasRows && includeRevision)
                    {
                        sqlReader.Read();

                        // The revision takes LoopID, Project and ProjectID from the stored row, so
                        // it points at the database's ID for the loop and not at the ID held in
                        // newLoop.
                        Loop savedLoop = ParseRCMLoop(sqlReader);

                        LoopRevision newRevision = new LoopRevision();
                        newRevision.ApprovedDate = DateTime.Now;
                        newRevision.LoopID = savedLoop.LoopID;
                        newRevision.LastEdit = DateTime.Now;
                        newRevision.Project = savedLoop.Project;
                        newRevision.ProjectID = savedLoop.ProjectID;
                        // Every automatic revision is numbered "0", and both its approval date and
                        // last-edit time are set to the current time.
                        newRevision.RevisionNumber = "0";
                        // The user and job values come from the caller's loop, not from the row
                        // that was read back.
                        newRevision.MELRADEXUserID = newLoop.MELRADEXUserID;
                        newRevision.JobNumber = newLoop.JobNumber;
                        newRevision.UserID = newLoop.CreatorUserID;
                        newRevision.RevisionDescription = "Automatically generated revision for wired loop.";
                        newRevision.Comment = "Automatically generated revision for wired loop.";
                        // Goes through the one-argument overload, which forwards to
                        // AddLoopRevision with false.
                        AddLoopRevision(newRevision);
                    }

                    // The reader is closed once the revision step is done, whether or not a
                    // revision was added.
                    sqlReader.Close();
                    sqlReader = null;

                }
            }
            catch (Exception ex)
            {
                // Only the inner message is kept; the original exception type is replaced by a
                // plain Exception with this prefix.
                throw new Exception("DatabaseUtility::AddLoopQuery - could not add loop to RCM database. " +
                    ex.Message);
			}
		}

		/// <summary>
		/// Updates the specified loop in the RCM database.  Make sure the LoopID is
		/// the correct ID and not 0.
		/// </summary>
		/// <param name="updatedLoop">Loop to update.</param>
		public static void UpdateLoop(Loop updatedLoop)
		{
			// The stored copy is loaded first so that the new name can be compared with the saved
			// one.
			string loopName = LoopUtility.GetName(updatedLoop);
			string savedLoopName;
			Loop originalLoop = GetLoop(updatedLoop.LoopID);

			// An invalid new name is rejected only if the stored name was valid. For example, a
			// loop already saved under an invalid name can be updated to another invalid name,
			// while a valid name cannot be changed into an invalid one.
			if (!LoopUtility.NameIsValid(updatedLoop)
				&& LoopUtility.NameIsValid(originalLoop))
			{
				throw new Exception("DatabaseUtility::UpdateLoop - the loop could not be updated" +
					" because the loop name " + loopName + " is invalid.");
			}

			// string.CompareTo is a culture-sensitive comparison; a result of 0 counts as the same
			// name.
			savedLoopName = LoopUtility.GetName(originalLoop);
			// Availability is checked only when the name differs from the stored one, so an
			// unchanged name is not checked again.
			if (savedLoopName.CompareTo(loopName) != 0)
			{
				if (!LoopNameIsAvailable(updatedLoop))
				{
					throw new Exception("DatabaseUtility::UpdateLoop - the loop could not be updated" +
						" because the loop name " + loopName + " is unavailable.");
				}
			}

			// As in AddLoopQuery, a failure to connect reaches the caller without the UpdateLoop
			// message prefix.
			OracleConnection conn = ConnectToRCM();
			try
			{
				// Area, Unit, Measured_Variable, Loop_Num, Loop_Suff and Job_Number go through
				// DbStringModify, while Equipment through Unit_Name are quoted here with
				// EscapeSqlLiteral. Deleted_State is written from the loop's own DeletedState,
				// whereas the insert always writes 0. Last_Edit is stamped with DateTime.Now, so
				// the loop's LastEdit property is not written. The row is chosen only by Loop_ID,
				// and the affected-row count is not checked here.
				string oracleUpdatedLoop = "update Loop set " +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.MELRADEX_Loop_ID.ToString() + " = " + updatedLoop.MELRADEXLoopID.ToString() + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Area.ToString() + " = " + DbStringModify(updatedLoop.AreaName, false) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit.ToString() + " = " + DbStringModify(updatedLoop.UnitNumber, false) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Measured_Variable.ToString() + " = " + DbStringModify(updatedLoop.LoopMeasuredVar, false) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Num.ToString() + " = " + DbStringModify(updatedLoop.LoopNumber, false) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Suff.ToString() + " = " + DbStringModify(updatedLoop.LoopSuffix, false) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Eng_Proj_ID.ToString() + " = '" + EscapeSqlLiteral(Convert.ToString(updatedLoop.ProjectID)) + "'," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Wired.ToString() + " = " + BooleanValue(updatedLoop.IsWired, RCM_Make) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Approved_Date.ToString() + " = " + DateValue(updatedLoop.ApprovedDate, RCM_Make) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Forecasted_Impl.ToString() + " = " + DateValue(updatedLoop.ForecastedImplementation, RCM_Make) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Comment.ToString() + " = " + DbBlob(updatedLoop.Comment, RCM_Make) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.MELRADEX_User_Name.ToString() + " = " + updatedLoop.MELRADEXUserID.ToString() + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.User_ID.ToString() + " = " + updatedLoop.CreatorUserID.ToString() + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Last_Edit.ToString() + " = " + DateValue(DateTime.Now, RCM_Make) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Last_Edit_ID.ToString() + " = " + updatedLoop.LastEditUserID.ToString() + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Audit.ToString() + " = " + updatedLoop.IgnoreAudit + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Revision.ToString() + " = " + BooleanValue(updatedLoop.IgnoreRevisions, RCM_Make) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Non_Merged.ToString() + " = " + BooleanValue(updatedLoop.IgnoreNonMerged, RCM_Make) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Deleted_State.ToString() + " = " + updatedLoop.DeletedState.ToString() + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Last_Audit.ToString() + " = " + DateValue(updatedLoop.LastAudit, RCM_Make) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Job_Number.ToString() + " = " + DbStringModify(updatedLoop.JobNumber) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Equipment.ToString() + " = '" + EscapeSqlLiteral(updatedLoop.Equipment) + "'," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Free_Segment.ToString() + " = '" + EscapeSqlLiteral(updatedLoop.FreeSegment) + "'," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Line.ToString() + " = '" + EscapeSqlLiteral(updatedLoop.Line) + "'," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Function.ToString() + " = '" + EscapeSqlLiteral(updatedLoop.LoopFunction) + "'," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Name.ToString() + " = '" + EscapeSqlLiteral(updatedLoop.LoopName) + "'," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Prefix.ToString() + " = '" + EscapeSqlLiteral(updatedLoop.LoopPrefix) + "'," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.PID.ToString() + " = '" + EscapeSqlLiteral(updatedLoop.PID) + "'," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Plant_Name.ToString() + " = '" + EscapeSqlLiteral(updatedLoop.PlantName) + "'," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit_Name.ToString() + " = '" + EscapeSqlLiteral(updatedLoop.UnitName) + "'," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.Construction_Date.ToString() + " = " + DateValue(updatedLoop.ConstructionDate, RCM_Make) + "," +
					DatabaseUtilityConstant.LoopTableColumnNameRCM.As_Built_Date.ToString() + " = " + DateValue(updatedLoop.AsBuiltDate, RCM_Make) +
					" where Loop_ID = " + updatedLoop.LoopID.ToString();

				// Every listed column is rewritten from updatedLoop, so any field the caller left
				// unset overwrites the stored value.
				ExecuteNonQuery(oracleUpdatedLoop, conn);
			}
            catch (Exception ex)
            {
                // Wraps the failure and keeps only the inner message text.
                throw new Exception("DatabaseUtility::UpdateLoop - failed to update loop in RCM " +
                    "database.  " + ex.Message);
            }
		}

        /// <summary>
		/// Checks to see if the field names exist in the loop and tag tables.  
		/// If not, then fields will be added.
		/// </summary>
		public static void CheckNameConventionColumns()
		{
			// The names of the columns to create.
			string[] loopColumns = { 
									   DatabaseUtilityConstant.LoopTableColumnNameRCM.Equipment.ToString(),
									   DatabaseUtilityConstant.LoopTableColumnNameRCM.Free_Segment.ToString(),
									   DatabaseUtilityConstant.LoopTableColumnNameRCM.Line.ToString(),
									   DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Function.ToString(),
									   DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Name.ToString(),
									   DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Prefix.ToString(),
									   DatabaseUtilityConstant.LoopTableColumnNameRCM.PID.ToString(),
									   DatabaseUtilityConstant.LoopTableColumnNameRCM.Plant_Name.ToString(),
									   DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit_Name.ToString()
								   };
			// The thirteen tag columns are checked as one group, just like the nine loop columns
			// above.
			string[] tagColumns = { 
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Component_Prefix.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Equipment.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Free_Segment.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Line.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Function.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Measured_Var.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Number.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Parameter_Area.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Suffix.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.PID.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Plant_Name.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_Number.ToString(),
									  DatabaseUtilityConstant.TagTableColumnNameRCM.Unit_Name.ToString()
								  };
			// The type of variable for the columns.
			string type = "VARCHAR2(50)";

			// Modify the columns.
			CheckColumns("loop", loopColumns, type);
			// Runs after the loop table check. If that check throws an error other than ORA-00904,
			// the tag table is never checked.
			CheckColumns("tag", tagColumns, type);
		}

		/// <summary>
		/// Makes sure project_information has Creation_Date and Closure_Date, adding them as DATE
		/// columns through CheckColumns when the probe reports a missing column.
		/// </summary>
		public static void CheckProjectDateColumns()
		{
			// The names of the columns to create.
			string[] projectDateColumns = { 
											  DatabaseUtilityConstant.ProjectInformationTableRCM.Creation_Date.ToString(),
											  DatabaseUtilityConstant.ProjectInformationTableRCM.Closure_Date.ToString()
										  };

			// Modify the columns.
			CheckColumns("project_information", projectDateColumns, "DATE");
		}

		/// <summary>
		/// Modifies a database table by adding the specified columns.
		/// </summary>
		/// <param name="table">Name of database table.</param>
		/// <param name="columns">Column names to add in array.</param>
		/// <param name="format">Data type to add the columns as.</param>
		private static void CheckColumns(string table, string[] columns, string format)
		{
			// Generate a quick command that just selects all of the columns.
			string tryCommand = "SELECT " + string.Join(", ", columns) + " FROM " + table + " WHERE 1=0";

			// Open a connection.
            OracleConnection conn = ConnectToRCM();
			
			// The probe's WHERE 1=0 returns no rows, but Oracle still resolves every named column.
			// A missing column therefore raises ORA-00904, the Oracle invalid-identifier error,
			// without reading any data.
			try
			{
				// Execute the command.
                OracleCommand cmd = new OracleCommand(tryCommand, conn);
                OracleDataReader reader = cmd.ExecuteReader();
            }
			catch (Exception ex)
			{
				// The test matches the start of the message, so the error code must be the first
				// text in ex.Message. The ALTER below lists every column in the array, not only
				// the missing ones.
				if (ex.Message.StartsWith("ORA-00904")) // The column does not exist.
				{
					// Generate the modify table command.
					string modifyTableCommand = "ALTER TABLE " + table + " ADD (";
					// The separator starts out empty, so only the second and later columns get a
					// leading comma. For example, {A, B} with DATE gives "ALTER TABLE t ADD (A
					// DATE, B DATE)".
					string comma = string.Empty;
					foreach (string column in columns)
					{
						modifyTableCommand += comma + column + " " + format;
						comma = ", ";
					}
					modifyTableCommand += ")";

					// Execute the command.
					ExecuteNonQuery(modifyTableCommand, conn);
				}
				else
				{
					// Any other failure, such as a missing table or a connection error, is passed
					// on without a table change.
					throw ex;
				}
			}
		}


        /// <summary>
		/// Sets the deleted state for the loop that matches the ID passed in.
		/// </summary>
		/// <param name="loopID">ID of loop to set.</param>
		public static void SetLoopDeletedState(int loopID, DatabaseUtilityConstant.DeletedState state)
		{
			// Loads the full stored loop, so UpdateLoop rewrites every column with the stored
			// values and changes only the deleted state.
			Loop currentLoop = GetLoop(loopID);

			// The enum is cast to short; UpdateLoop writes it into Deleted_State through ToString
			// as a bare number.
			currentLoop.DeletedState = (short) state;
			currentLoop.LastEdit = DateTime.Now;

			// Goes through the full UpdateLoop checks, so a stored invalid name still passes, but
			// any connection or SQL failure comes back with the UpdateLoop prefix.
			UpdateLoop(currentLoop);
		}

		/// <summary>
		/// Adds the revision for a loop to the LOOP_REVISION table.  Assumes all
		/// information in the revision is valid.
		/// </summary>
		/// <param name="newLoopRevision">Revision for loop to add.</param>
        public static void IMPORTONLY_AddLoopRevision(LoopRevision newLoopRevision)
        {
            // A StringBuilder is used so that whatever SQL was built before a failure can be added
            // to the exception message.
            OracleConnection conn = ConnectToRCM();
            StringBuilder sb = new StringBuilder();
            
            try
            {
                sb.Append(
                    "insert into \"LOOP_REVISION\" (");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Revision_ID.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Loop_ID.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.MELRADEX_Rev_ID.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_No.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_Desc.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_Date.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Approved_Date.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Forecast_Date.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Construction_Date.ToString() + ",");
                // The Comment column name is quoted because COMMENT is a reserved word in Oracle.
                sb.Append("\"" + DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Comment.ToString() + "\",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.MELRADEX_User_Name.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.User_ID.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Last_Edit.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Last_Edit_ID.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Deleted.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Ignore_Audit.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Job_Number.ToString() + ",");
                sb.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.ENG_PROJ_ID.ToString());
                sb.Append(") values (");
                // The values follow the column order above one for one. Numeric IDs are written as
                // quoted literals, and Revision_ID is supplied explicitly from the object.
                sb.Append("'" + newLoopRevision.RevisionID.ToString() + "',");
                sb.Append("'" + newLoopRevision.LoopID.ToString() + "',");
                sb.Append("'" + newLoopRevision.MELRADEXRevisionID.ToString() + "',");
                // A null RevisionNumber or JobNumber throws at its ToString call; the catch below
                // wraps it like any other failure.
                sb.Append("'" + EscapeSqlLiteral(newLoopRevision.RevisionNumber.ToString()) + "',");
                sb.Append("'" + EscapeSqlLiteral(newLoopRevision.RevisionDescription) + "',");
                sb.Append(DateValue(newLoopRevision.RevisionDate, RCM_Make) + ",");
                sb.Append(DateValue(newLoopRevision.ApprovedDate, RCM_Make) + ",");
                sb.Append(DateValue(newLoopRevision.ForecastDate, RCM_Make) + ",");
                sb.Append(DateValue(newLoopRevision.ConstructionDate, RCM_Make) + ",");
                sb.Append(DbBlob(newLoopRevision.Comment, RCM_Make) + ",");
                sb.Append("'" + newLoopRevision.MELRADEXUserID.ToString() + "',");
                sb.Append("'" + newLoopRevision.UserID.ToString() + "',");
                sb.Append(DateValue(DateTime.Now, RCM_Make) + ",");
                sb.Append("'" + newLoopRevision.LastEditUserID.ToString() + "',");
                // Every imported revision gets Deleted = 'N' and Ignore_Audit = '0', whatever the
                // object holds.
                sb.Append("'N',");
                sb.Append("'0',");
                sb.Append("'" + EscapeSqlLiteral(newLoopRevision.JobNumber.ToString()) + "',");
                sb.Append("'" + EscapeSqlLiteral(newLoopRevision.ProjectID.ToString()) + "'");
                sb.Append(")");

                ExecuteNonQuery(sb.ToString(), conn);
            }
            catch (Exception ex)
            {
                // The message prefix names AddLoopRevision even though this is the import method,
                // and the SQL text built so far is added after a line break.
                throw new Exception("DatabaseUtility::AddLoopRevision - could not add loop revision to RCM " +
                    "database. " + ex.Message +
                    " \n\r" + sb);
            }
        }

        /// <summary>
        /// Adds the revision for a loop to the LOOP_REVISION table.  Assumes all
        /// information in the revision is valid.
        /// </summary>
        /// <param name="newLoopRevision">Revision for loop to add.</param>
        public static void AddLoopRevision(LoopRevision newLoopRevision)
        {
            // Forwards with false as the second argument.
            AddLoopRevision(newLoopRevision, false);
        }
    }
}
