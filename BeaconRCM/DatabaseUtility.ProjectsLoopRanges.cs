/*
 * Builds SQL text for an Oracle RCM database, plus a second connection opened with
 * ConnectToMELRADEX, and reads the results through the shared helpers ConnectToRCM, ExecuteQuery,
 * DbString and DbInt. The CSV export picks a query by the runtime type of the object passed in. It
 * writes a header row, then one line per record, filling calculated columns with tag or loop names
 * looked up per row. The project lookups translate between PROJECT_INFORMATION ids, MELRADEX
 * project ids and names, falling back to ENGINEERING_PROJECT. The loop range methods read
 * LOOP_NUMBER_RANGE and LOOP to find used loop numbers, then insert or update the range row.
 */
using System;
using System.Collections;
using System.Text;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;

namespace BeaconRCM
{
	public partial class DatabaseUtility
	{
		/// <summary>
		/// Static connection slots that start as null; being static, they are shared by every
		/// caller of DatabaseUtility.
		/// </summary>
		private static OracleConnection _RCMConnection = null;
		private static OracleConnection _MELRADEXConnection = null;

		/// <summary>
		/// SQL Server counterparts of the Oracle connection slots above, also null until assigned.
		/// </summary>
		private static SqlConnection _RCMConnection_SqlServer = null;
		private static SqlConnection _MELRADEXConnection_SqlServer = null;

		/// <summary>
		/// Public and writable by any caller, with a default of 10; the counters below are static
		/// and start at zero.
		/// </summary>
		public static int gcCollectNumber = 10;
		static int RCMConnectionCount = 0;
		static int MELRADEXConnectionCount = 0;
		static int gcCollectCounter = 0;

        static int rcmConnectionHolderCount = 0;
        static int melradexConnectionHolderCount = 0;

        private static string sMELRADEXDatabaseLocation = "";

		/// <summary>
		/// Builds CSV text for records approved within the date range and belonging to the named
		/// project. fieldsWithCalculated sets the header and output column order, while fields
		/// lists the columns read from the query. Any header not in fields is filled from
		/// tagLoopNames instead. Example for a TagRevision with fieldsWithCalculated
		/// ["Name","Rev_No"] and fields ["Rev_No"]: the header is "Name,Rev_No" and each line is
		/// the tag name, a comma, then that row's Rev_No.
		/// </summary>
		public static string ConvertDatabaseQueryToCSVFormat(object queryObject, DateTime startDate, DateTime endDate, 
			string project, ArrayList fields, ArrayList fieldsWithCalculated)
		{
			string select = string.Empty;
			string approvedStartStr = "";
			string approvedEndStr = "";

			// Each fragment is appended right after a table alias such as "SR.", so it must start
			// with a column reference. The end fragment is followed directly by "AND" with no
			// space, so it must end in whitespace.
			SearchFilter.GenerateDateTimeSQLString(startDate, endDate, DatabaseUtilityConstant.StripTableRCM.Approved_Date.ToString(), 
				ref approvedStartStr, ref approvedEndStr);

			// Holds the tag or loop name for the current row and is cleared before each row.
			ArrayList tagLoopNames = new ArrayList();
			string query;

			// Doubles single quotes so the name stays inside the quoted SQL literal, e.g. Unit 'A'
			// becomes Unit ''A''; null is treated as an empty name.
			project = (project ?? string.Empty).Replace("'", "''");
			
			// The branches format dates with TO_CHAR as MM/DD/YYYY text, so DbString later
			// receives them as ready-made strings.
			if (queryObject is StripRevision)
			{
				query = "SELECT SR.Rev_Number,SR.ENG_PROJ_ID,SR.CATEGORY,TO_CHAR(SR.IFC_Date, 'MM/DD/YYYY') AS IFC_Date,TO_CHAR(SR.Construction_Date, 'MM/DD/YYYY') AS Construction_Date,TO_CHAR(SR.AsBuilt_Date, 'MM/DD/YYYY') AS AsBuilt_Date,TO_CHAR(SR.Approved_Date, 'MM/DD/YYYY') AS Approved_Date,SR.Last_Edit_ID,TO_CHAR(SR.Last_Edit, 'MM/DD/YYYY') AS Last_Edit,SR.Job_Number,SR.\"COMMENT\", S.STRIP_NAME, P.PANEL_NAME, SU.IN_USER_NAME, PI.PROJECT_NAME FROM STRIP_REVISION SR, STRIP S, PANEL P, MELRADEX_USER SU, PROJECT_INFORMATION PI WHERE SR.STRIP_ID = S.STRIP_ID AND P.PANEL_ID = S.PANEL_ID AND SR.MELRADEX_USER_ID = SU.MELRADEX_USER_ID AND SR.ENG_PROJ_ID = PI.PROJECT_INFORMATION_ID AND SR." 
					+ approvedStartStr + " AND SR." + approvedEndStr + "AND PI.PROJECT_NAME = '" + project + "'";
			}
			else if (queryObject is TagRevision)
			{
				// Users are joined by matching TR.MELRADEX_USER_NAME against SU.MELRADEX_USER_ID.
				query = "SELECT TR.Tag_ID,TR.Rev_No,TR.Rev_Desc,TO_CHAR(TR.Construction_Date, 'MM/DD/YYYY') AS Construction_Date,TO_CHAR(TR.Forecast_Date, 'MM/DD/YYYY') AS Forecast_Date,TO_CHAR(TR.Approved_Date, 'MM/DD/YYYY') AS Approved_Date,TR.Job_Number,TR.MELRADEX_User_Name,TR.\"Comment\", PI.PROJECT_NAME, SU.IN_USER_NAME FROM TAG_REVISION TR, PROJECT_INFORMATION PI, MELRADEX_USER SU WHERE TR.ENG_PROJ_ID = PI.PROJECT_INFORMATION_ID AND TR.MELRADEX_USER_NAME = SU.MELRADEX_USER_ID AND TR." 
					+ approvedStartStr + " AND TR." + approvedEndStr + "AND PI.PROJECT_NAME = '" + project + "'";
			}
			else if(queryObject is LoopRevision)
			{
				query = "SELECT LR.Loop_ID,LR.Rev_No,LR.Rev_Desc,TO_CHAR(LR.Construction_Date, 'MM/DD/YYYY') AS Construction_Date,LR.Job_Number,LR.MELRADEX_User_Name,LR.\"Comment\",TO_CHAR(LR.FORECAST_DATE, 'MM/DD/YYYY') AS FORECAST_DATE,TO_CHAR(LR.Approved_Date, 'MM/DD/YYYY') AS Approved_Date, PI.PROJECT_NAME, SU.IN_USER_NAME FROM LOOP_REVISION LR, PROJECT_INFORMATION PI, MELRADEX_USER SU WHERE LR.ENG_PROJ_ID = PI.PROJECT_INFORMATION_ID AND LR.MELRADEX_USER_NAME = SU.MELRADEX_USER_ID AND LR." 
					+ approvedStartStr + " AND LR." + approvedEndStr + "AND PI.PROJECT_NAME = '" + project + "'";
			}
			else if (queryObject is Tag)
			{
				// This branch caps the export at 99 rows with ROWNUM<100.
				query = "SELECT T.*, (SELECT MAX(TR.Rev_No) FROM TAG_REVISION TR WHERE TR.Tag_ID = T.Tag_ID) AS Rev_No, PI.PROJECT_NAME, SU.IN_USER_NAME FROM TAG T, PROJECT_INFORMATION PI, MELRADEX_USER SU WHERE T." + approvedStartStr + " AND T." + approvedEndStr + "AND T.MELRADEX_USER_NAME = SU.MELRADEX_USER_ID AND PI.PROJECT_NAME = '" + project + "'AND T.MELRADEX_PROJECT_ID = PI.MELRADEX_PROJECT_ID AND ROWNUM<100";
			}
			else if (queryObject is Loop)
			{
				// The correlated subquery attaches each loop's highest revision number from
				// LOOP_REVISION as Rev_No.
				query = "SELECT L.Loop_ID,L.MELRADEX_Loop_ID,L.Job_Number,L.MELRADEX_User_Name,L.Loop_Comment,TO_CHAR(L.Forecasted_Impl, 'MM/DD/YYYY') AS Forecasted_Impl, PI.PROJECT_NAME, SU.IN_USER_NAME, L.Loop_Name, (SELECT MAX(LR.Rev_No) FROM LOOP_REVISION LR WHERE LR.Loop_ID = L.Loop_ID) AS Rev_No, TO_CHAR(L.Approved_Date, 'MM/DD/YYYY') AS Approved_Date, TO_CHAR(L.Construction_Date, 'MM/DD/YYYY') AS Construction_Date " +
					"FROM LOOP L, PROJECT_INFORMATION PI, MELRADEX_USER SU WHERE L.ENG_PROJ_ID = PI.PROJECT_INFORMATION_ID AND L." + approvedStartStr + 
					" AND L." + approvedEndStr + "AND L.MELRADEX_USER_NAME = SU.MELRADEX_USER_ID AND PI.PROJECT_NAME = '" + project + "'";
			}
			else
			{
				// Any other type fails here before a connection is opened; a null queryObject
				// fails every type test and then throws NullReferenceException on GetType.
				throw new Exception("DatabaseUtility::ConvertDatabaseQueryToCSVFormat not for object type" + queryObject.GetType().ToString());
			}
			
			OracleConnection conn = ConnectToRCM();
			OracleDataReader reader = ExecuteQuery(query, conn);

			StringBuilder sb = new StringBuilder("");

			// create a leading column that is all null for the source device
			// this is because the Excel Macro looks for a # in the first column
			if(select.Length > 0)
			{
				sb.Append(select);
				sb.Append(",");
			}

			// had to check to see if it was the first column -- no leading comma for the first column
			bool firstCol = true;
			// Header cells are joined with commas; the firstCol flag keeps a comma from being
			// placed before the first cell.
			foreach(string col in fieldsWithCalculated) // Yes, this is with ALL of the columns for headers
			{
				if(firstCol)
				{sb.Append(col);}
				else
				{
					sb.Append(",");
					sb.Append(col);
				}
				firstCol = false;
			}
			// close headers line
			sb.Append(Environment.NewLine);

			// now, go through each line of the data
			while (reader.Read())
			{
				// Clearing per row keeps index 0 pointing at this row's name rather than an
				// earlier one.
				tagLoopNames.Clear();

				if(queryObject is StripRevision)
				{
				}
				else if (queryObject is TagRevision)
				{
					// Each data row triggers a separate GetTag lookup by the row's Tag_ID before
					// its name is formatted.
					int Id = DbInt(reader, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Tag_ID.ToString());
					Tag tag = GetTag(Id);
					tagLoopNames.Add(TagUtility.GetName(tag));
				}
				else if (queryObject is LoopRevision)
				{
					// Loop revisions take the loop name through GetLoop and LoopUtility.GetName,
					// one lookup per row.
					int Id = DbInt(reader, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Loop_ID.ToString());
					Loop loop = GetLoop(Id);
					tagLoopNames.Add(LoopUtility.GetName(loop));
				}
				else if (queryObject is Tag)
				{
					int Id = DbInt(reader, DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_ID.ToString());
					Tag tag = GetTag(Id);
					tagLoopNames.Add(TagUtility.GetName(tag));
				}
				else if (queryObject is Loop)
				{
					int Id = DbInt(reader, DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_ID.ToString());
					Loop loop = GetLoop(Id);
					tagLoopNames.Add(LoopUtility.GetName(loop));
				}
				else
				{
					throw new Exception("DatabaseUtility::ConvertDatabaseQueryToCSVFormat not for object type" + queryObject.GetType().ToString());
				}

				// Each header missing from fields takes the next name in order. Only one name is
				// added per row, so fieldsWithCalculated may hold at most one such column.
				int tagLoopCount = 0;

				firstCol = true;
				foreach(string col in fieldsWithCalculated)
				{
					// columns with empty string at the front of the field names
					if(!fields.Contains(col))
					{
						// for name in the column
						if(firstCol)
						{sb.Append(tagLoopNames[tagLoopCount]);}
						else
						{
							sb.Append(",");
							sb.Append(tagLoopNames[tagLoopCount]);
						}
						tagLoopCount++;
					}
					else
					{
						// fill in the columns
						if(firstCol)
						{sb.Append(DbString(reader,col));}
						else
						{
							sb.Append(",");
							sb.Append(DbString(reader,col));
						}
					}
					firstCol = false;
				}
				// close data line
				sb.Append(Environment.NewLine);
			}

			// release the oRaker!
			reader.Close();

			// The text always ends with a newline; with no matching records it holds only the
			// header line.
			return sb.ToString();
		}

		/// <summary>
		/// Returns every strip of the panel, parsed row by row. A row whose ParseRCMStrip call
		/// throws is skipped, so the list can be shorter than the row count; with no rows it is
		/// empty.
		/// </summary>
		public static ArrayList GetStrips(int panelID)
		{
			ArrayList strips = new ArrayList();

			string query = "SELECT * FROM STRIP WHERE PANEL_ID = " + panelID.ToString();

			OracleConnection conn = ConnectToRCM();
			OracleDataReader reader = ExecuteQuery(query, conn);

			while (reader.Read())
			{
				try
				{
					Strip strip = ParseRCMStrip(reader);
					strips.Add(strip);
				}
				catch
				{}
			}

			reader.Close();
			// Runs after the reader is closed, since the connection is passed by ref and is
			// released through NormallyCloseRCMConnection.
			NormallyCloseRCMConnection(ref conn);

			return strips;
		}

		#region GetEngineeringProject

		/// <summary>
		/// Text that is not an integer returns an empty string without querying. A negative id is
		/// looked up by its absolute value, and a found name gets " (Dummy Record)" appended. For
		/// example, "-5" finds 5 named Alpha and returns "Alpha (Dummy Record)". The lookup tries
		/// PROJECT_INFORMATION_ID first, then MELRADEX_PROJECT_ID, then ENGINEERING_PROJECT on the
		/// MELRADEX connection.
		/// </summary>
		public static string GetProjectNameByID(string projectID)
		{
			string projectName = string.Empty;

			int iProjectID = 0;
			if(Int32.TryParse(projectID, out iProjectID))
			{
                bool useDummy = false;
                if (iProjectID < 0)
                {
                    useDummy = true;
                    iProjectID = -iProjectID;
                }

                string query =
                                   "SELECT * FROM PROJECT_INFORMATION WHERE PROJECT_INFORMATION_ID = " + iProjectID.ToString();

                OracleConnection conn = ConnectToRCM();
                OracleDataReader reader = ExecuteQuery(query, conn);
                // Only the first matching row is read; further rows with the same id are ignored.
                if (reader.HasRows)
                {
                    reader.Read();
                    projectName = DbString(reader, DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Name.ToString());
                }
                else
                {
                    query =
                                    "SELECT * FROM PROJECT_INFORMATION WHERE MELRADEX_PROJECT_ID = " + iProjectID.ToString();
                    reader = ExecuteQuery(query, conn);
                    if (reader.HasRows)
                    {
                        reader.Read();
                        projectName = DbString(reader, DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Name.ToString());

                        // Project 0 with an empty name is retried as MELRADEX_PROJECT_ID 1,
                        // matching the 1-to-0 mapping used by GetProjectIDBySPIID.
                        if (projectName.Length == 0 && iProjectID == 0)
                        {
                            query =
                                    "SELECT * FROM PROJECT_INFORMATION WHERE MELRADEX_PROJECT_ID = 1";
                            reader = ExecuteQuery(query, conn);
                            if (reader.HasRows)
                            {
                                reader.Read();
                                projectName = DbString(reader, DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Name.ToString());
                            }
                        }
                    }
                    else
                    {
                        query =
                                "SELECT * FROM ENGINEERING_PROJECT where eng_proj_id = " + projectID;
                        // This reader and connection are closed within this branch before any
                        // retry opens a new pair.
                        OracleConnection SPIconn = ConnectToMELRADEX();
                        OracleDataReader SPIreader = ExecuteQuery(query, SPIconn);
                        if (SPIreader.HasRows)
                        {
                            SPIreader.Read();
                            projectName = DbString(SPIreader, DatabaseUtilityConstant.EngineeringProjectMELRADEX.engineer_name.ToString());
                        }

                        SPIreader.Close();
                        SPIconn.Close();

                        if (projectName.Length == 0 && iProjectID == 0)
                        {
                            query =
                                "SELECT * FROM ENGINEERING_PROJECT where eng_proj_id = 1";
                            SPIconn = ConnectToMELRADEX();
                            SPIreader = ExecuteQuery(query, SPIconn);
                            if (SPIreader.HasRows)
                            {
                                SPIreader.Read();
                                projectName = DbString(SPIreader, DatabaseUtilityConstant.EngineeringProjectMELRADEX.engineer_name.ToString());
                            }

                            SPIreader.Close();
                            SPIconn.Close();
                        }
                    }
                }

                // The suffix is added only when some lookup produced a non-empty name.
                if (useDummy && !string.IsNullOrEmpty(projectName))
                {
                    projectName += " (Dummy Record)";
                }

                // Closes the RCM reader most recently assigned, which may be one of the
                // re-executed queries.
                reader.Close();
			}

            return projectName;
		}

		/// <summary>
		/// Looks the name up in PROJECT_INFORMATION first, then as engineer_name in
		/// ENGINEERING_PROJECT. Returns 0 when neither source matches, and an id of 1 from either
		/// source is also returned as 0. For example, a name that only ENGINEERING_PROJECT holds,
		/// with eng_proj_id 1, returns 0.
		/// </summary>
		public static int GetProjectIDByName(string projectName)
		{
			int projectID = 0;
            projectName = (projectName ?? string.Empty).Replace("'", "''");

            string query =
                               "SELECT * FROM PROJECT_INFORMATION WHERE PROJECT_NAME = '" + projectName + "'";

            OracleConnection conn = ConnectToRCM();
            OracleDataReader reader = ExecuteQuery(query, conn);
            if (reader.HasRows)
            {
                reader.Read();
                projectID = DbInt(reader, DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Information_ID.ToString());
            }
            else
            {
                query =
                    "SELECT * FROM ENGINEERING_PROJECT WHERE engineer_name = '" + projectName + "'";
                OracleConnection SPIconn = ConnectToMELRADEX();
                OracleDataReader SPIreader = ExecuteQuery(query, SPIconn);
                if (SPIreader.HasRows)
                {
                    SPIreader.Read();
                    projectID = DbInt(SPIreader, DatabaseUtilityConstant.EngineeringProjectMELRADEX.eng_proj_id.ToString());
                }

                SPIreader.Close();
                SPIconn.Close();
            }
            reader.Close();

            if (projectID == 1)
            {
                projectID = 0;
            }
			return projectID;
		}

		public static int GetProjectIDBySPIID(int melradexProjectID)
		{
			// -1 is returned when no PROJECT_INFORMATION row has the searched MELRADEX_PROJECT_ID.
			int projectID = -1;

			// MELRADEX project 1 is stored in PROJECT_INFORMATION under MELRADEX_PROJECT_ID 0, so the lookup
			// is done with 0. Example: an input of 1 queries MELRADEX_PROJECT_ID = 0, and any other
			// value is queried as given.
			if(melradexProjectID == 1)
			{
				melradexProjectID = 0;
			}

			string query =
				$"SELECT * FROM PROJECT_INFORMATION WHERE MELRADEX_PROJECT_ID = {melradexProjectID}";

			OracleConnection conn = ConnectToRCM();
			OracleDataReader reader = ExecuteQuery(query, conn);
			if (reader.HasRows)
			{
				reader.Read();
				projectID = DbInt(reader, DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Information_ID.ToString());
			}

			reader.Close();

			return projectID;
		}

		/// <summary>
		/// Same lookup and 1-to-0 mapping as GetProjectIDBySPIID, but run through the SQL Server
		/// connection and helpers; it returns -1 when no row matches.
		/// </summary>
		public static int GetProjectIDBySPIID_SqlServer(int melradexProjectID)
		{
			int projectID = -1;

			if (melradexProjectID == 1)
			{
				melradexProjectID = 0;
			}

			string query =
				$"SELECT * FROM PROJECT_INFORMATION WHERE MELRADEX_PROJECT_ID = {melradexProjectID}";

			SqlConnection conn = ConnectToRCM_SqlServer();
			SqlDataReader reader = ExecuteQuery_SqlServer(query, conn);
			if (reader.HasRows)
			{
				reader.Read();
				projectID = DbInt_SqlServer(reader, DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Information_ID.ToString());
			}

			reader.Close();

			return projectID;
		}

		/// <summary>
		/// Unlike GetProjectIDBySPIID, the id is queried exactly as given, so 1 searches
		/// MELRADEX_PROJECT_ID = 1; it returns -1 when no row matches.
		/// </summary>
		public static int GetProjectIDBySPIIDUnmodified(int melradexProjectID)
        {
            int projectID = -1;

            string query =
               $"SELECT * FROM PROJECT_INFORMATION WHERE MELRADEX_PROJECT_ID = {melradexProjectID}";

            OracleConnection conn = ConnectToRCM();
            OracleDataReader reader = ExecuteQuery(query, conn);
            if (reader.HasRows)
            {
                reader.Read();
                projectID = DbInt(reader, DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Information_ID.ToString());
            }

            reader.Close();

            return projectID;
        }

		/// <summary>
		/// SQL Server form of the unmapped lookup, returning -1 when no row matches.
		/// </summary>
		public static int GetProjectIDBySPIIDUnmodified_SqlServer(int melradexProjectID)
		{
			int projectID = -1;

			string query =
				$"SELECT * FROM PROJECT_INFORMATION WHERE MELRADEX_PROJECT_ID = {melradexProjectID}";

			SqlConnection conn = ConnectToRCM_SqlServer();
			SqlDataReader reader = ExecuteQuery_SqlServer(query, conn);
			if (reader.HasRows)
			{
				reader.Read();
				projectID = DbInt_SqlServer(reader, DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Information_ID.ToString());
			}

			reader.Close();

			return projectID;
		}

		#endregion

		/// <summary>
		/// Passes fields as both lists, so every header is read from the query row and no tag or
		/// loop names are looked up.
		/// </summary>
		public static string ConvertDatabaseQueryToCSVFormat(object queryObject, DateTime startDate, DateTime endDate, string project, ArrayList fields)
		{
			return ConvertDatabaseQueryToCSVFormat(queryObject, startDate, endDate, project, fields, fields);
		}

		/// <summary>
		/// Example: "a,b" becomes "a\,b". A null value throws NullReferenceException at Contains.
		/// </summary>
		public static string escapeCommas(string value)
		{
			// replace all of the commas with single slash commas
			if (value.Contains(","))
			{
				value = value.Replace(",", "\\,");
			}
			return value;
		}

		public static string escapeDoubleQoutes(string value)
		{
			// replace each double quote with two double quotes
			if (value.Contains("\""))
			{
				// Example: He said "hi" becomes He said ""hi"". A null value throws
				// NullReferenceException at Contains.
				value = value.Replace("\"", "\"\"");
			}
			return value;
		}
		
		// for the view only user
		public static bool ViewOnlyUser(DbConnection connection, string user)
		{
			// Any connection type other than OracleConnection, including null, is rejected before
			// a query is built.
			if (!(connection is OracleConnection))
			{
				throw new Exception("DatabaseUtility::ViewOnlyUser error: only Oracle is supported.");
			}

			// Single quotes in the user name are doubled so it stays inside the quoted literal.
			string queryViewUser = "select grantee from all_tab_privs where grantee = '" + escapeDoubleQoutes(user).Replace("'", "''") + "'" + Environment.NewLine +
									" and grantee not in (select grantee from all_tab_privs where privilege = 'INSERT')" + Environment.NewLine +
									" and grantee not in (select grantee from all_tab_privs where privilege = 'UPDATE')" + Environment.NewLine +
									" and grantee not in (select grantee from all_tab_privs where privilege = 'DELETE')" + Environment.NewLine;
			OracleDataReader userReader = ExecuteQuery(queryViewUser, (OracleConnection) connection);
			// True when at least one row comes back, meaning the user appears in all_tab_privs but
			// not among grantees holding INSERT, UPDATE or DELETE on any object listed there.
			return userReader.Read();
		}

		#region static variables/constructor
		static private ArrayList searchResult = null;
		static DatabaseUtilityConstant.DatabaseMake RCMmake = DatabaseUtilityConstant.DatabaseMake.unspecified;
		static DatabaseUtilityConstant.DatabaseMake SPImake = DatabaseUtilityConstant.DatabaseMake.unspecified;
		#endregion

		#region Loop Range Table

		/// <summary>
		/// Finds the LOOP_NUMBER_RANGE row whose area, unit and measured variable match the given
		/// range; DbStringSelect supplies each comparison operator and value. It returns null when
		/// nothing matches, and only the first match is used. A null Area, Unit or MeasuredVar
		/// throws at ToString.
		/// </summary>
		public static LoopRange GetLoopRange(LoopRange range)
		{
			LoopRange loopRange = null;
			
			string query = "SELECT * FROM LOOP_NUMBER_RANGE WHERE " + DatabaseUtilityConstant.LoopNumberRangeTableRCM.AREA + DbStringSelect(range.Area.ToString(), RCM_Make) + " AND " +
				DatabaseUtilityConstant.LoopNumberRangeTableRCM.UNIT + DbStringSelect(range.Unit.ToString(), RCM_Make) + " AND " +
				DatabaseUtilityConstant.LoopNumberRangeTableRCM.MEASURED_VARIABLE + DbStringSelect(range.MeasuredVar.ToString(), RCM_Make);

			OracleConnection conn = ConnectToRCM();
			OracleDataReader reader = ExecuteQuery(query, conn);

			if (reader.HasRows)
			{
				reader.Read();
				loopRange = ParseRCMLoopNumberRange(reader);
				// The parsed row carries no gap value, so the caller's MinimumGapRange is copied
				// onto the result.
				loopRange.MinimumGapRange = range.MinimumGapRange;
			}

			reader.Close();

			return loopRange;
		}

		public static LoopRange ParseRCMLoopNumberRange(OracleDataReader dataRow)
		{
			LoopRange loopRange = new LoopRange();
			loopRange.Area = DbString(dataRow, DatabaseUtilityConstant.LoopNumberRangeTableRCM.AREA.ToString());
			loopRange.Unit = DbString(dataRow, DatabaseUtilityConstant.LoopNumberRangeTableRCM.UNIT.ToString());
			loopRange.MeasuredVar = DbString(dataRow, DatabaseUtilityConstant.LoopNumberRangeTableRCM.MEASURED_VARIABLE.ToString());
			// The stored value goes to LastNumberUsedDB, which is kept apart from
			// LastNumberUsedNew, the value the update and insert write back.
			loopRange.LastNumberUsedDB = DbInt(dataRow, DatabaseUtilityConstant.LoopNumberRangeTableRCM.LAST_NUMBER_USED.ToString());

			return loopRange;
		}


		/// <summary>
		/// Returns the highest numeric loop_num among loops carrying the latest APPROVED_DATE, with
		/// both the maximum and the date subquery limited by the same filter. An aggregate without
		/// GROUP BY always yields one row, so a LoopRange is returned even when no loop matches;
		/// its value then depends on how DbInt treats a null.
		/// </summary>
		public static LoopRange GetLastNumberUsedFromRCMLoop(LoopRange range)
		{
			LoopRange loopRange = null;

			string query = string.Empty;
			string maxLoopNumber = "SELECT MAX(CAST(loop_num AS NUMBER)) LastNumberUsed FROM loop WHERE ";
			string maxDate = "SELECT MAX(APPROVED_DATE) MaxDate FROM loop ";
			string whereClause = GetLoopRangeWhereClause(range);

			if (!string.IsNullOrEmpty(whereClause))
			{
				maxLoopNumber = maxLoopNumber + whereClause + " AND ";
				// With no filter, maxLoopNumber keeps its trailing "WHERE " and the date condition
				// alone follows it. The date subquery then spans the whole loop table.
				maxDate = maxDate + "WHERE " + whereClause;
			}

			// Example: filter AREA '10', latest approved date D, and loops on D numbered "005" and
			// "017" give LastNumberUsed 17.
			query = maxLoopNumber + " approved_date = (" + maxDate + ")";
			
			OracleConnection conn = ConnectToRCM();
			OracleDataReader reader = ExecuteQuery(query, conn);

			if (reader.HasRows)
			{
				reader.Read();
				loopRange = new LoopRange();
				loopRange.LastNumberUsedDB = DbInt(reader, "LastNumberUsed");
			}

			reader.Close();

			return loopRange;
		}

		public static string GetLoopRangeWhereClause(LoopRange range)
		{
			return GetLoopRangeWhereClause(range, false);
		}
		/// <summary>
		/// Joins conditions with AND for each non-empty Area, Unit and MeasuredVar, without a
		/// leading WHERE, which the callers add. A null range gives an empty string. Example: Area
		/// "10", Unit empty and MeasuredVar "F" give the AREA and MEASURED_VARIABLE conditions
		/// joined by a single AND.
		/// </summary>
		public static string GetLoopRangeWhereClause(LoopRange range, bool includeLastNumberUsedInFilter)
		{
			string whereString = string.Empty;

			if (range != null)
			{
				if (!String.IsNullOrEmpty(range.Area))
				{
					whereString += DatabaseUtilityConstant.LoopNumberRangeTableRCM.AREA + DbStringSelect(range.Area.ToString(), RCM_Make);
				}

				if (!String.IsNullOrEmpty(range.Unit))
				{
					if (!string.IsNullOrEmpty(whereString))
					{
						whereString += " AND ";
					}
					whereString += DatabaseUtilityConstant.LoopNumberRangeTableRCM.UNIT + DbStringSelect(range.Unit.ToString(), RCM_Make);
				}

				if (!String.IsNullOrEmpty(range.MeasuredVar))
				{
					if (!string.IsNullOrEmpty(whereString))
					{
						whereString += " AND ";
					}
					whereString += DatabaseUtilityConstant.LoopNumberRangeTableRCM.MEASURED_VARIABLE + DbStringSelect(range.MeasuredVar.ToString(), RCM_Make);
				}

				// When no other field is set, the numeric comparison alone becomes the clause.
				if (includeLastNumberUsedInFilter)
				{
					if (!string.IsNullOrEmpty(whereString))
					{
						whereString += " AND ";
					}
					// The filter keeps only loop numbers greater than LastNumberUsedDB.
					whereString += "CAST(loop_num AS NUMBER) > " + Convert.ToString(range.LastNumberUsedDB);
				}
			}

			return whereString;
		}

		public static ArrayList GetLoopRangeList(LoopRange range)
		{
			return GetLoopRangeList(range, false, false);
		}
		public static ArrayList GetLoopRangeList(LoopRange range, bool includeLastNumberUsedInFilter)
		{
			return GetLoopRangeList(range, includeLastNumberUsedInFilter, false);
		}
		/// <summary>
		/// Lists the distinct numeric loop numbers that pass the filter, in ascending order through
		/// GROUP BY and ORDER BY. With minLoopNumberOnly the list is wrapped in MIN, which yields
		/// one row. Example: loops 3, 3, 7 and 12 with LastNumberUsedDB 5 and the filter flag give
		/// 7 and 12; adding minLoopNumberOnly gives just 7.
		/// </summary>
		public static ArrayList GetLoopRangeList(LoopRange range, bool includeLastNumberUsedInFilter, bool minLoopNumberOnly)
		{
			ArrayList loopRanges = new ArrayList();
			string query = string.Empty;
			string subQuery = "SELECT CAST(loop_num AS NUMBER) LoopNumber FROM loop ";
			string subQueryGroupAndOrder = "GROUP BY CAST(loop_num AS NUMBER) ORDER BY CAST(loop_num AS NUMBER)";
			string whereClause = GetLoopRangeWhereClause(range, includeLastNumberUsedInFilter);

			if (!string.IsNullOrEmpty(whereClause))
			{
				subQuery = subQuery + "WHERE " + whereClause + " ";
			}

			subQuery += subQueryGroupAndOrder;

			if (minLoopNumberOnly)
			{
				query = "SELECT MIN(LoopNumber) LoopNumber FROM (" + subQuery + ")";
			}
			else
			{
				// query is still empty here, so this is the plain subquery without the MIN
				// wrapper.
				query += subQuery;
			}
			
			OracleConnection conn = ConnectToRCM();
			OracleDataReader reader = ExecuteQuery(query, conn);

			while (reader.Read())
			{
				LoopRangeNumber loopRange = ParseLoopRangeNumber(reader);
				if (loopRange != null) loopRanges.Add(loopRange);
			}

			reader.Close();
			// ArrayList.Sort orders by LoopRangeNumber's own comparison, which that type must
			// provide through IComparable, or Sort throws.
			loopRanges.Sort();

			return loopRanges;
		}

		public static LoopRangeNumber ParseLoopRangeNumber(OracleDataReader dataRow)
		{
			LoopRangeNumber loopRange = new LoopRangeNumber();

			// Reads the LoopNumber alias, which both query forms of GetLoopRangeList produce.
			loopRange.LoopNumber = DbInt(dataRow, "LoopNumber");

			return loopRange;
		}

		/// <summary>
		/// The choice rests on the caller's LoopRangeExistsInTable flag and is not checked against
		/// the table. An UPDATE that matches no row changes nothing, and what an INSERT of an
		/// existing key does depends on the table's constraints.
		/// </summary>
		public static void UpdateLoopNumberRangeTable(LoopRange range)
		{
			if (range.LoopRangeExistsInTable)
			{
				UpdateLoopNumberRange(range);
			}
			else
			{
				AddLoopNumberRange(range);
			}
		}
		/// <summary>
		/// Writes LastNumberUsedNew into the row matched by area, unit and measured variable,
		/// resetting those three key columns to their current values. A failure is rethrown as a
		/// new Exception holding the SQL text and the original message, without the original
		/// exception as InnerException.
		/// </summary>
		public static void UpdateLoopNumberRange(LoopRange range)
		{
			OracleConnection conn = ConnectToRCM();
			
			string query = string.Empty;
			
			try
			{

				// The SET values come from DbStringModify, while the WHERE conditions come from
				// DbStringSelect with RCM_Make, the same form GetLoopRange uses to find the row.
				query = "UPDATE LOOP_NUMBER_RANGE SET " + 
					DatabaseUtilityConstant.LoopNumberRangeTableRCM.AREA + " = " + DbStringModify(range.Area, false) + ", " +
					DatabaseUtilityConstant.LoopNumberRangeTableRCM.UNIT + " = " + DbStringModify(range.Unit, false) + ", " +
					DatabaseUtilityConstant.LoopNumberRangeTableRCM.MEASURED_VARIABLE + " = " + DbStringModify(range.MeasuredVar, false) + ", " +
					DatabaseUtilityConstant.LoopNumberRangeTableRCM.LAST_NUMBER_USED + " = " + range.LastNumberUsedNew +
					" WHERE " + DatabaseUtilityConstant.LoopNumberRangeTableRCM.AREA + DbStringSelect(range.Area.ToString(), RCM_Make) + " AND " +
					DatabaseUtilityConstant.LoopNumberRangeTableRCM.UNIT + DbStringSelect(range.Unit.ToString(), RCM_Make) + " AND " +
					DatabaseUtilityConstant.LoopNumberRangeTableRCM.MEASURED_VARIABLE + DbStringSelect(range.MeasuredVar.ToString(), RCM_Make);


				ExecuteNonQuery(query, conn);
			}
			catch (Exception ex)
			{
				throw new Exception("DatabaseUtility::UpdateLoopNumberRange - failed to update loop number range in RCM database.  " + query + "\n\r" + ex.Message);
			}
		}
		/// <summary>
		/// Inserts a new row holding the range's key fields and LastNumberUsedNew. On failure only
		/// the original message is kept, without the SQL text that UpdateLoopNumberRange includes.
		/// </summary>
		public static void AddLoopNumberRange(LoopRange range)
		{
			OracleConnection conn = ConnectToRCM();

			string query = string.Empty;

			try
			{

				query = "INSERT INTO LOOP_NUMBER_RANGE (" +
					DatabaseUtilityConstant.LoopNumberRangeTableRCM.AREA + "," +
					DatabaseUtilityConstant.LoopNumberRangeTableRCM.UNIT + "," +
					DatabaseUtilityConstant.LoopNumberRangeTableRCM.MEASURED_VARIABLE + "," +
					DatabaseUtilityConstant.LoopNumberRangeTableRCM.LAST_NUMBER_USED + ") values (" +
					DbStringModify(range.Area, false) + "," +
					DbStringModify(range.Unit, false) + "," +
					DbStringModify(range.MeasuredVar, false) + "," +
					range.LastNumberUsedNew + ")";

				ExecuteNonQuery(query, conn);
			}
			catch (Exception ex)
			{
				throw new Exception("DatabaseUtility::AddLoopNumberRange - could not add loop number range to RCM database. " + ex.Message);
			}
		}

		#endregion
		#region utility methods

		/// <summary>
		/// Valid exactly when ConfigurationUtility.GetTagTypeByCode returns a TagType for the code
		/// and code type; no database query is run here.
		/// </summary>
		public static bool IsComponentDataValid(string component, CodeType codeType)
		{
			bool componentIsOKWithInMELRADEX = true;

			TagType tagType = ConfigurationUtility.GetTagTypeByCode(component, codeType);
			if(tagType == null)
			{
				componentIsOKWithInMELRADEX = false;
			}

			return componentIsOKWithInMELRADEX;
		}
		#endregion
	}
}
