/*
 * Reads, adds and updates panel, strip and strip-revision rows in the RCM Oracle database, with a
 * few helpers for tags, names, dates and byte strings. Each public Add or Update method first
 * checks ids and runs a SELECT to see whether the row already exists, then hands off to a matching
 * ...Query method that builds and runs the INSERT or UPDATE. Queries are built as SQL text: most
 * string values go through EscapeSqlLiteral, and dates and comments go through DateValue and
 * DbBlob. The methods that query RCM each get their own connection from ConnectToRCM instead of
 * sharing one, and validation and not-found failures are thrown as plain Exceptions whose message
 * names a method.
 */
using System;
using System.Text;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Collections;
using System.Runtime.Remoting;

namespace BeaconRCM
{
	public partial class DatabaseUtility
	{
		/// <summary>
		/// Returns one Tag for each row in Tag whose loop_id equals loopID, in the order the reader
		/// yields them. If no rows match, the list comes back empty.
		/// </summary>
		public static System.Collections.ArrayList GetAssociatedTags(
			int loopID
			)
		{
			ArrayList tags = new ArrayList();
			
			string FindLoopIDTags;
			FindLoopIDTags = "SELECT * FROM Tag WHERE loop_id = " + loopID;
			
			OracleConnection openConn = ConnectToRCM();
			OracleDataReader rslt = ExecuteQuery(FindLoopIDTags, openConn);
			if (rslt.HasRows)
			{
				while (rslt.Read())
				{
					// ParseRCMTag can return null for a row; such rows are skipped, so the list
					// can be shorter than the row count.
					Tag tempTag = ParseRCMTag(rslt);
					if (tempTag != null)
					{
						tags.Add(tempTag);
					}
				}
			}		
			rslt.Close();
			return tags;			
		}

		/// <summary>
		/// Pushes dates with a year below 1753 forward by whole years and returns every other date
		/// unchanged.
		/// </summary>
		public static DateTime adjustYearIfNeeded(DateTime original)
		{
			DateTime adjusted = new DateTime(original.Ticks);
			 
			if (adjusted.Year < 1753) 
			{
				// The shift always lands on year 1754, not 1753: for year 1700 it adds 1753 - 1700
				// + 1 = 54 years, and for year 1 it adds 1753 years. Month, day and time are kept,
				// except that AddYears turns Feb 29 into Feb 28 when the target year is not a leap
				// year.
				int year = 1753 - adjusted.Year + 1;
				adjusted = adjusted.AddYears(year);
			}
			return adjusted;
		}
		
		/// <summary>
		/// Turns each byte into the char with the same code, so bytes 0–255 map one-to-one to
		/// U+0000–U+00FF and no multi-byte decoding is done. An empty array gives an empty string;
		/// a null array throws when foreach runs.
		/// </summary>
		public static string hexDecode(
		                               byte[] value
		                               )
		{
			StringBuilder result = new StringBuilder();
			
			foreach (byte item in value)
			{
				result.Append((char)item);
			}
			
			return result.ToString();
		}
		
		/// <summary>
		/// Removes one strip_revision row by its revision id, and does nothing if the row cannot be
		/// loaded first.
		/// </summary>
		public static void DeleteStripRevision( int revisionID)
		{
			StripRevision stripRev = null;
			try
			{
				// GetStripRevision throws when no row has this id, so the catch below turns a
				// missing row into a quiet return. Any other error from the lookup is swallowed
				// the same way.
				stripRev = DatabaseUtility.GetStripRevision(revisionID);
			}
			catch 
			{
				return;
			} // the strip revision was not found so it has already been deleted
			if (stripRev != null)
			{
				// Deletes by the RevisionID read back from the database, not by the argument
				// itself.
				string sqlQuery = "delete from strip_revision where revision_id = " +stripRev.RevisionID;
				OracleConnection newConnection = DatabaseUtility.ConnectToRCM();
				DatabaseUtility.ExecuteNonQuery(sqlQuery, newConnection);
			}
		}
		
		/// <summary>
		/// Checks run in a fixed order: MELRADEX id range, MELRADEX id not yet used, name format, then name
		/// free. Only the first failing check is reported.
		/// </summary>
		public static void AddPanel(WiringPanel newPanel)
		{
			// make sure the panel has a valid MELRADEX Panel ID
			if (newPanel.MELRADEXPanelID < 1)
			{
				// Ids of 0 or below are refused before any database call is made.
				throw new Exception("DatabaseUtility::AddPanel - the panel cannot be added due to an invalid MELRADEX Panel ID.");
			}
			// check to see if the panel exists already
			string sqlQuery = "SELECT * FROM panel WHERE melradex_panel_id = " +newPanel.MELRADEXPanelID;
 			// This lookup is on melradex_panel_id only; the name checks further down run their own
 			// queries on separate connections.
 			OracleConnection newConnection = ConnectToRCM();
			OracleDataReader rslts = ExecuteQuery(sqlQuery, newConnection);
			// A match on melradex_panel_id alone blocks the add; names are checked afterwards.
			if (rslts.HasRows)
			{
				rslts.Close();
				newConnection.Close();
				throw new Exception("DatabaseUtility::AddPanel - panel with MELRADEX Panel ID = " +newPanel.MELRADEXPanelID + " already exists in RCM database.");
			}
			// The reader must be closed here because control falls through to the name checks and
			// the insert.
			rslts.Close();
	
			// now it does not exist, so add it
			// first check its validity
			if (!PanelNameIsValid(newPanel.PanelName))
			{
				// The name is validated against unit numbers and equipment codes before it is
				// checked against the database, so an invalid name is reported even if it is also
				// taken.
				throw new Exception("DatabaseUtility::AddPanel - the panel cannot be added due to an invalid panel name of " + newPanel.PanelName + ".");
			}
			if (!PanelNameIsAvailable(newPanel.PanelName))
			{
				throw new Exception("DatabaseUtility::AddPanel - the panel cannot be added due to an unavailable panel name of " + newPanel.PanelName + ".");
			}

			AddPanelQuery(newPanel);		
		}
	    
		/// <summary>
		/// Inserts one panel row. The column list and the values list must stay in the same order:
		/// MELRADEX id, name, category, project, approved date, construction date, comment,
		/// ignore-audit, deleted state, last audit.
		/// </summary>
		public static void AddPanelQuery(WiringPanel newPanel)
		{
			OracleConnection newConnection = ConnectToRCM();
			
			try
			{
				// The COMMENT column name is wrapped in double quotes so the database reads it as
				// a quoted identifier. The column names come from the PanelTableRCM constants via
				// ToString.
				string sqlQuery = "insert into Panel (" + 
					DatabaseUtilityConstant.PanelTableRCM.MELRADEX_Panel_ID.ToString() + "," +
					DatabaseUtilityConstant.PanelTableRCM.Panel_Name.ToString() + "," +
					DatabaseUtilityConstant.PanelTableRCM.CATEGORY.ToString() + "," +
					DatabaseUtilityConstant.PanelTableRCM.Project.ToString() + "," +
					DatabaseUtilityConstant.PanelTableRCM.Approved_Date.ToString() + "," +
					DatabaseUtilityConstant.PanelTableRCM.Construction_Date.ToString() + ",\"" +
					DatabaseUtilityConstant.PanelTableRCM.COMMENT.ToString() + "\"," +
					DatabaseUtilityConstant.PanelTableRCM.Ignore_Audit.ToString() + "," +
					DatabaseUtilityConstant.PanelTableRCM.Deleted_State.ToString() + "," +
					DatabaseUtilityConstant.PanelTableRCM.Last_Audit.ToString() + ") values (" + 
					newPanel.MELRADEXPanelID +
					",'" + EscapeSqlLiteral(newPanel.PanelName) + 
					"','" + EscapeSqlLiteral(newPanel.Category) + 
					"','" + EscapeSqlLiteral(newPanel.Project) +
					"'," + DateValue(newPanel.ApprovedDate, RCM_Make) +
					"," + DateValue(newPanel.ForecastedImplementation, RCM_Make) +
					"," + DbBlob(newPanel.Comment, RCM_Make); // bad database
				// Deleted_State is always inserted as the string '0'; IgnoreAudit is written with
				// its own ToString form, unquoted.
				sqlQuery += "," + newPanel.IgnoreAudit +
					",'" + 0 + "'" +
					"," + DateValue(newPanel.LastAudit, RCM_Make) + ")";
				ExecuteNonQuery(sqlQuery, newConnection);
			}
			catch (Exception e)
			{
				// The SQL text is built inside the try, so errors from DateValue or DbBlob are
				// wrapped too. Only the inner message is kept, not the original exception.
				throw new Exception("DatabaseUtility::AddPanelQuery - could not add panel to RCM database. " + e.Message);
			}
		}

        /// <summary>
        /// A strip needs a parent PanelID and an MELRADEXStripID of 1 or more; the strip name is not
        /// checked here.
        /// </summary>
        public static void AddStrip(Strip strip)
        {
            // make sure the panel has a valid MELRADEX Strip ID
            if (strip.PanelID < 1)
            {
                // PanelID is checked first, so a strip with both ids invalid reports the panel id.
                throw new Exception("DatabaseUtility::AddStrip - the strip cannot be added due to an invalid Panel ID.");
            }
            if (strip.MELRADEXStripID < 1)
            {
                throw new Exception("DatabaseUtility::AddStrip - the strip cannot be added due to an invalid MELRADEX Strip ID.");
            }
            // check to see if the strip exists already
            string sqlQuery = "SELECT * FROM strip WHERE melradex_strip_id = " + strip.MELRADEXStripID;
            // Existence is judged only by melradex_strip_id; PanelID is not checked against the
            // panel table here.
            OracleConnection newConnection = ConnectToRCM();
            OracleDataReader rslts = ExecuteQuery(sqlQuery, newConnection);
            // A strip whose MELRADEX id is already stored is refused even if every other field differs.
            if (rslts.HasRows)
            {
                rslts.Close();
                newConnection.Close();
                throw new Exception("DatabaseUtility::AddStrip - strip with MELRADEX Strip ID = " + strip.MELRADEXStripID + " already exists in RCM database.");
            }
            rslts.Close();
            // now it does not exist, so add it
            AddStripQuery(strip);
        }

		/// <summary>
		/// Inserts one strip row, with the same column layout as AddPanelQuery plus Panel_ID and
		/// MELRADEX_Strip_ID at the front. The values must stay in the same order as the column
		/// names.
		/// </summary>
		public static void AddStripQuery(Strip strip)
		{
			OracleConnection newConnection = ConnectToRCM();
			
			try
			{
				string sqlQuery = "insert into Strip (" + 
					DatabaseUtilityConstant.StripTableRCM.Panel_ID.ToString() + "," +
					DatabaseUtilityConstant.StripTableRCM.MELRADEX_Strip_ID.ToString() + "," +
					DatabaseUtilityConstant.StripTableRCM.Strip_Name.ToString() + "," +
					DatabaseUtilityConstant.StripTableRCM.CATEGORY.ToString() + "," +
					DatabaseUtilityConstant.StripTableRCM.Project.ToString() + "," +
					DatabaseUtilityConstant.StripTableRCM.Approved_Date.ToString() + "," +
					DatabaseUtilityConstant.StripTableRCM.Construction_Date.ToString() + ",\"" +
					DatabaseUtilityConstant.StripTableRCM.COMMENT.ToString() + "\"," +
					DatabaseUtilityConstant.StripTableRCM.Ignore_Audit.ToString() + "," +
					DatabaseUtilityConstant.StripTableRCM.Deleted_State.ToString() + "," +
					DatabaseUtilityConstant.StripTableRCM.Last_Audit.ToString() + ") values (" + 
					strip.PanelID + "," +
					strip.MELRADEXStripID + 
					",'" + EscapeSqlLiteral(strip.StripName) + 
					"','" + EscapeSqlLiteral(strip.Category) + 
					"','" + EscapeSqlLiteral(strip.Project) +
					"'," + DateValue(strip.ApprovedDate, RCM_Make) +
					"," + DateValue(strip.ForecastedImplementation, RCM_Make) +
					"," + DbBlob(strip.Comment, RCM_Make); // bad database
				// Deleted_State is always '0' for a new strip.
				sqlQuery += "," + strip.IgnoreAudit +
					",'" + 0 + "'" +
					"," + DateValue(strip.LastAudit, RCM_Make) + ")";
				ExecuteNonQuery(sqlQuery, newConnection);
			}
			catch (Exception e)
			{
				// Rethrows with the inner message appended; the original exception object is not
				// attached.
				throw new Exception("DatabaseUtility::AddStripQuery - could not add strip to RCM database. " + e.Message);
			}
		}

		/// <summary>
		/// A revision counts as a duplicate when the same strip already has a row with the same
		/// REV_NUMBER. For example, revision "B" can exist once on strip 7 and once on strip 8, but
		/// not twice on strip 7.
		/// </summary>
		public static void AddStripRevision(StripRevision stripRev)
		{
			// make sure the strip revision has a valid Strip ID
			if (stripRev.StripID < 1)
			{
				throw new Exception("DatabaseUtility::AddStripRevision - the strip revision cannot be added due to an invalid Strip ID.");
			}
			// check to see if the strip revision exists already
			string sqlQuery = "SELECT * FROM strip_revision WHERE strip_id = " + stripRev.StripID + " and REV_NUMBER = '" + EscapeSqlLiteral(stripRev.RevisionNumber) +"'";
			OracleConnection newConnection = ConnectToRCM();
			OracleDataReader rslts = ExecuteQuery(sqlQuery, newConnection);
			// The reader is closed before the insert, which opens its own connection.
			if (!rslts.HasRows)
			{				
				rslts.Close();
				AddStripRevisionQuery(stripRev);
			}	
			else
			{
				rslts.Close();
				newConnection.Close();
				throw new Exception("DatabaseUtility::AddStripRevision - the strip revision " + stripRev.RevisionNumber +" already exists in the database.");
			}
		}

		/// <summary>
		/// Inserts one strip_revision row. The fifteen column names and the fifteen values are
		/// paired by position, so any added column must go into both lists at the same spot.
		/// </summary>
		public static void AddStripRevisionQuery(StripRevision stripRev)
		{
			OracleConnection newConnection = ConnectToRCM();
			
			try
			{
				string sqlQuery = "insert into strip_revision (" + 
					DatabaseUtilityConstant.StripRevisionTableRCM.Approved_Date.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.AsBuilt_Date.ToString() + ",\"" +
					DatabaseUtilityConstant.StripRevisionTableRCM.COMMENT.ToString() + "\"," +
					DatabaseUtilityConstant.StripRevisionTableRCM.Construction_Date.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.IFC_Date.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.Deleted.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.Job_Number.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.Rev_Description.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.Rev_Number.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.Strip_ID.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.MELRADEX_User_ID.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.User_ID.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.CATEGORY.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.Last_Edit.ToString() + "," +
					DatabaseUtilityConstant.StripRevisionTableRCM.ENG_PROJ_ID.ToString() +
					") values (" + 
					DateValue(stripRev.ApprovedDate, RCM_Make) + 
					"," + DateValue(stripRev.AsBuiltDate, RCM_Make) +
					"," + DbBlob(stripRev.Comment, RCM_Make) + // bad database
					"," + DateValue(stripRev.ConstructionDate, RCM_Make) +
					"," + DateValue(stripRev.IFCDate, RCM_Make) +
					",'" + 0 + "'"+
					",'" + EscapeSqlLiteral(stripRev.JobNumber) + "'" +
					",'" + EscapeSqlLiteral(stripRev.RevisionDescription) + "'" +
					",'" + EscapeSqlLiteral(stripRev.RevisionNumber) + "'" +
					"," + stripRev.StripID +
					"," + stripRev.MELRADEXUserID +
					"," + stripRev.UserID +
					",'" + EscapeSqlLiteral(stripRev.Category) + "'" +
					"," + DateValue(DateTime.Now.Date, RCM_Make) +
					",'" + EscapeSqlLiteral(stripRev.ProjectID) + "'" + ")";
				ExecuteNonQuery(sqlQuery, newConnection);
			}
			catch (Exception e)
			{
				// Wraps any failure from building or running the insert, keeping only its message.
				throw new Exception("DatabaseUtility::AddStripQuery - could not add strip revision to RCM database. " + e.Message);
			}
		}

		/// <summary>
		/// The existing row is found by PanelID, while the range check is on MELRADEXPanelID; both must
		/// be set.
		/// </summary>
		public static void UpdatePanel(WiringPanel panel)
		{
			// make sure the panel has a valid MELRADEX Panel ID
			if (panel.MELRADEXPanelID < 1)
			{
				// The range check uses MELRADEXPanelID, but the row to update is found by PanelID
				// in the next query.
				throw new Exception("DatabaseUtility::AddPanel - the panel cannot be updated due to an invalid MELRADEX Panel ID.");
			}
			// check to see if the panel exists already
			string sqlQuery = "SELECT * FROM panel WHERE panel_id = " +panel.PanelID;
			OracleConnection newConnection = ConnectToRCM();
			OracleDataReader rslts = ExecuteQuery(sqlQuery, newConnection);
			WiringPanel rcmPanel;
			if (rslts.HasRows)
			{
				rslts.Read();
				rcmPanel = DatabaseUtility.ParseRCMPanel(rslts);
				// Name checks run only when the name differs from the stored one. The string
				// comparison is case-sensitive, so changing only the case still counts as a rename
				// and still needs PanelNameIsAvailable to pass.
				if ( rcmPanel.PanelName != panel.PanelName)
				{
					if (!PanelNameIsValid(panel.PanelName))
					{
						throw new Exception("DatabaseUtility::AddPanel - the panel cannot be updated due to an invalid panel name of " + panel.PanelName + ".");
					}
					// The panel row is still stored under its old name at this point, so a rename
					// to a name another panel holds is refused.
					if (!PanelNameIsAvailable(panel.PanelName))
					{
						throw new Exception("DatabaseUtility::AddPanel - the panel cannot be added due to an unavailable panel name of " + panel.PanelName + ".");
					}
				}
				// The update runs on its own connection while this reader is still open; the
				// reader is closed only after the update returns.
				UpdatePanelQuery(panel);
			}
			else
			{
				// if they do not exist, stop
				rslts.Close();
				newConnection.Close();
				throw new Exception("DatabaseUtility::UpdatePanel - panel with Panel ID = " +panel.PanelID + " does not exist in RCM database.");		
			}
			rslts.Close();
		}

		/// <summary>
		/// Rewrites every panel column except Construction_Date, which keeps its stored value; the
		/// row is matched by Panel_ID.
		/// </summary>
		private static void UpdatePanelQuery(WiringPanel panel)
		{
			OracleConnection newConnection = ConnectToRCM();
			
			try
			{
				string sqlQuery = "update panel set " + 
					DatabaseUtilityConstant.PanelTableRCM.MELRADEX_Panel_ID.ToString() + "=" + panel.MELRADEXPanelID + "," +
					DatabaseUtilityConstant.PanelTableRCM.Panel_Name.ToString() + "='" + EscapeSqlLiteral(panel.PanelName) + "'," +
					DatabaseUtilityConstant.PanelTableRCM.CATEGORY.ToString() + "='" + EscapeSqlLiteral(panel.Category) + "'," +
					DatabaseUtilityConstant.PanelTableRCM.Project.ToString() + "='" + EscapeSqlLiteral(panel.Project) + "'," +
					DatabaseUtilityConstant.PanelTableRCM.Approved_Date.ToString() + "=" + DateValue(panel.ApprovedDate, RCM_Make) + ",\"" +
					DatabaseUtilityConstant.PanelTableRCM.COMMENT.ToString() + "\"=" + DbBlob(panel.Comment, RCM_Make) + "," +
					DatabaseUtilityConstant.PanelTableRCM.Ignore_Audit.ToString() + "=" + panel.IgnoreAudit+ "," +
					DatabaseUtilityConstant.PanelTableRCM.Deleted_State.ToString() + "='" + panel.DeletedState + "'," +
					DatabaseUtilityConstant.PanelTableRCM.Last_Audit.ToString() + "=" + DateValue(panel.LastAudit, RCM_Make) +
					" where " + DatabaseUtilityConstant.PanelTableRCM.Panel_ID.ToString() + "=" + panel.PanelID;
				ExecuteNonQuery(sqlQuery, newConnection);
			}
			catch (Exception e)
			{
				// Any failure is rethrown with the inner message appended.
				throw new Exception("DatabaseUtility::UpdatePanelQuery - could not update panel in RCM database. " + e.Message);
			}
		}

        /// <summary>
        /// The row is looked up by StripID, while the range checks cover PanelID and MELRADEXStripID.
        /// </summary>
        public static void UpdateStrip(Strip strip)
        {
            // make sure the panel has a valid MELRADEX Strip ID
            if (strip.PanelID < 1)
            {
                // Both id checks run before the lookup, which is by StripID; unlike UpdatePanel,
                // the strip name is not validated or checked for availability.
                throw new Exception("DatabaseUtility::AddStrip - the strip cannot be updated due to an invalid Panel ID.");
            }
            if (strip.MELRADEXStripID < 1)
            {
                throw new Exception("DatabaseUtility::AddStrip - the strip cannot be updated due to an invalid MELRADEX Strip ID.");
            }
            // check to see if the strip exists already
            string sqlQuery = "SELECT * FROM strip WHERE strip_id = " + strip.StripID;
            OracleConnection newConnection = ConnectToRCM();
            OracleDataReader rslts = ExecuteQuery(sqlQuery, newConnection);
            if (rslts.HasRows)
            {
                // The update runs on its own connection; this reader is closed only after it
                // returns.
                UpdateStripQuery(strip);
            }
            else
            {
                // if they do not exist, stop
                rslts.Close();
                newConnection.Close();
                throw new Exception("DatabaseUtility::UpdateStrip - strip with Strip ID = " + strip.StripID + " does not exist in RCM database.");
            }
            rslts.Close();
        }

		/// <summary>
		/// Rewrites every strip column except Construction_Date, matched by Strip_ID.
		/// </summary>
		private static void UpdateStripQuery(Strip strip)
		{
			OracleConnection newConnection = ConnectToRCM();
			
			try
			{
				string sqlQuery = "update strip set " + 
					DatabaseUtilityConstant.StripTableRCM.Panel_ID.ToString() + "=" + strip.PanelID + "," +
					DatabaseUtilityConstant.StripTableRCM.MELRADEX_Strip_ID + "=" + strip.MELRADEXStripID + "," +
					DatabaseUtilityConstant.StripTableRCM.Strip_Name.ToString() + "='" + EscapeSqlLiteral(strip.StripName) + "'," +
					DatabaseUtilityConstant.StripTableRCM.CATEGORY.ToString() + "='" + EscapeSqlLiteral(strip.Category) + "'," +
					DatabaseUtilityConstant.StripTableRCM.Project.ToString() + "='" + EscapeSqlLiteral(strip.Project) + "'," +
					DatabaseUtilityConstant.StripTableRCM.Approved_Date.ToString() + "=" + DateValue(strip.ApprovedDate, RCM_Make) + ",\"" +
					DatabaseUtilityConstant.StripTableRCM.COMMENT.ToString() + "\"=" + DbBlob(strip.Comment, RCM_Make) + "," +
					DatabaseUtilityConstant.StripTableRCM.Ignore_Audit.ToString() + "=" + strip.IgnoreAudit+ "," +
					DatabaseUtilityConstant.StripTableRCM.Deleted_State.ToString() + "='" + EscapeSqlLiteral(strip.DeletedState) + "'," +
					DatabaseUtilityConstant.StripTableRCM.Last_Audit.ToString() + "=" + DateValue(strip.LastAudit, RCM_Make) +
					" where " + DatabaseUtilityConstant.StripTableRCM.Strip_ID.ToString() + "=" + strip.StripID;
				
				ExecuteNonQuery(sqlQuery, newConnection);
			}
			catch (Exception e)
			{
				// Rethrows with the inner message appended.
				throw new Exception("DatabaseUtility::UpdateStripQuery - could not update strip in RCM database. " + e.Message);
			}
		}

		/// <summary>
		/// Confirms a strip_revision row with this RevisionID exists, then updates its dates; no
		/// field on stripRevision is range-checked first.
		/// </summary>
		public static void UpdateStripRevision(StripRevision stripRevision)
		{
			string sqlQuery = "SELECT * FROM strip_revision WHERE revision_id = " + stripRevision.RevisionID;
            OracleConnection newConnection = ConnectToRCM();
            OracleDataReader rslts = ExecuteQuery(sqlQuery, newConnection);
            if (rslts.HasRows)
            {
                UpdateStripRevisionQuery(stripRevision);
            }
            else
            {
                // if they do not exist, stop
                rslts.Close();
                newConnection.Close();
                throw new Exception("DatabaseUtility::UpdateStrip - strip with Strip ID = " + stripRevision.StripID + " does not exist in RCM database.");
            }
            rslts.Close();
		}

        /// <summary>
        /// Writes only AsBuilt_Date, Construction_Date and IFC_Date; Approved_Date, the revision
        /// text, the numbers and Last_Edit keep their stored values.
        /// </summary>
        private static void UpdateStripRevisionQuery(StripRevision stripRevision)
		{
			OracleConnection newConnection = ConnectToRCM();
			
			try
			{
				// there should be no need to update all 4 dates... maybe we'll need it but we cant tell yet...
                string sqlQuery = "update strip_revision set " +
                    DatabaseUtilityConstant.StripRevisionTableRCM.AsBuilt_Date.ToString() + "=" + DateValue(stripRevision.AsBuiltDate, RCM_Make) + "," +
                    DatabaseUtilityConstant.StripRevisionTableRCM.Construction_Date.ToString() + "=" + DateValue(stripRevision.ConstructionDate, RCM_Make) + "," +
                    DatabaseUtilityConstant.StripRevisionTableRCM.IFC_Date.ToString() + "=" + DateValue(stripRevision.IFCDate, RCM_Make) +
                    " where " + DatabaseUtilityConstant.StripRevisionTableRCM.Revision_ID.ToString() + "=" + stripRevision.RevisionID;
				
				ExecuteNonQuery(sqlQuery, newConnection);
			}
			catch (Exception e)
			{
				// Rethrows with the inner message appended.
				throw new Exception("DatabaseUtility::UpdateStripQuery - could not update strip in RCM database. " + e.Message);
			}
		}

		/// <summary>
		/// True when at least one panel row has this MELRADEX id; the row itself is not read.
		/// </summary>
		public static bool ContainsPanel(int melradexPanelID)
		{
			string FindLoopIDTags;
			// The query selects whole rows, but only HasRows is used to get the answer.
			FindLoopIDTags = "SELECT * FROM Panel where MELRADEX_PANEL_ID = " + melradexPanelID.ToString();
			ArrayList tagCodes = new ArrayList();
			OracleConnection openConn = ConnectToRCM();
			OracleDataReader rslt = ExecuteQuery(FindLoopIDTags, openConn);
			if (rslt.HasRows)
			{
				rslt.Close();
				return true;
			}
			rslt.Close();
			return false;
		}

		/// <summary>
		/// Returns the first row read for this Panel_ID and throws when there is none, so callers
		/// never get null back.
		/// </summary>
		public static WiringPanel GetPanel(int panelID)
		{
			WiringPanel panel = null;
			string FindLoopIDTags;
			FindLoopIDTags = "SELECT * FROM Panel where Panel_ID = " + panelID.ToString();
			ArrayList panels = new ArrayList();
			OracleConnection openConn = ConnectToRCM();
			OracleDataReader rslt = ExecuteQuery(FindLoopIDTags, openConn);
			if (rslt.HasRows)
			{
				rslt.Read();
				panel = DatabaseUtility.ParseRCMPanel(rslt);
			}
			else
			{
				openConn.Close();
				// The connection is closed before throwing; on success only the reader is closed.
				throw new Exception("DatabaseUtility::GetPanel(int panelID) - unable to locate panel with panel id = " + panelID.ToString() + " in RCM database.");				
			}
			rslt.Close();
			return panel;
		}

		/// <summary>
		/// True when at least one strip row has this MELRADEX id.
		/// </summary>
		public static bool ContainsStrip(int melradexStripID)
		{
			string FindLoopIDTags;
			// Same pattern as ContainsPanel: any matching row makes the answer true.
			FindLoopIDTags = "SELECT * FROM Strip where MELRADEX_STRIP_ID = " + melradexStripID.ToString();
			ArrayList tagCodes = new ArrayList();
			OracleConnection openConn = ConnectToRCM();
			OracleDataReader rslt = ExecuteQuery(FindLoopIDTags, openConn);
			if (rslt.HasRows)
			{
				rslt.Close();
				return true;
			}
			rslt.Close();
			return false;
		}

		/// <summary>
		/// Returns the strip for this Strip_ID, or throws when no row matches.
		/// </summary>
		public static Strip GetStrip(int stripID)
		{
			Strip strip = null;
			string FindLoopIDTags;
			FindLoopIDTags = "SELECT * FROM Strip where Strip_ID = " + stripID.ToString();
			OracleConnection openConn = ConnectToRCM();
			OracleDataReader rslt = ExecuteQuery(FindLoopIDTags, openConn);
			if (rslt.HasRows)
			{
				rslt.Read();
				strip = DatabaseUtility.ParseRCMStrip(rslt);
			}
			else
			{
				openConn.Close();
				throw new Exception("DatabaseUtility::GetPanel(int stripID) - unable to locate panel with strip id = " + stripID.ToString() + " in RCM database.");				
			}
			rslt.Close();
			return strip;
		}

		/// <summary>
		/// If more than one row shares the MELRADEX id, only the first one read is returned.
		/// </summary>
		public static Strip GetStripByMELRADEXStripID(int melradexStripID)
		{
			Strip strip = null;
			// Looks up by MELRADEX_STRIP_ID instead of by the table's own Strip_ID.
			string FindLoopIDTags = "SELECT * FROM Strip where MELRADEX_STRIP_ID = " + melradexStripID.ToString();
			OracleConnection openConn = ConnectToRCM();
			OracleDataReader rslt = ExecuteQuery(FindLoopIDTags, openConn);
			if (rslt.HasRows)
			{
				rslt.Read();
				strip = DatabaseUtility.ParseRCMStrip(rslt);
			}
			else
			{
				openConn.Close();
				throw new Exception("DatabaseUtility::GetStripByMELRADEXStripID(int melradexStripID) - unable to locate strip with MELRADEX Strip ID = " + melradexStripID.ToString() + " in RCM database.");				
			}
			rslt.Close();

			return strip;
		}

		/// <summary>
		/// Matches on MELRADEX_REV_ID, not on Revision_ID.
		/// </summary>
		public static bool ContainsStripRevision(int melradexRevID)
		{
			string FindLoopIDTags = "SELECT * FROM Strip_Revision where MELRADEX_REV_ID = " + melradexRevID.ToString();
			ArrayList tagCodes = new ArrayList();
			OracleConnection openConn = ConnectToRCM();
			OracleDataReader rslt = ExecuteQuery(FindLoopIDTags, openConn);
			if (rslt.HasRows)
			{
				rslt.Close();
				return true;
			}
			rslt.Close();
			return false;
		}

		/// <summary>
		/// Returns every revision row for the strip. An empty list means either no rows, or no row
		/// that ParseRCMStripRevision could read.
		/// </summary>
		public static ArrayList GetStripRevisions(int stripID)
		{
			ArrayList revs = new ArrayList();
            string sqlQuery = "SELECT * FROM Strip_Revision where STRIP_ID = " + stripID;
			OracleConnection newConnection = ConnectToRCM();
			OracleDataReader rslts = ExecuteQuery(sqlQuery, newConnection);
			while (rslts.Read())
			{
				// A row that fails to parse is skipped silently, so the list can be shorter than
				// the row count.
				try 
				{
					StripRevision rev = ParseRCMStripRevision(rslts);
					revs.Add(rev);
				}
				catch {}
			}
			rslts.Close();
			return revs;
		}

		/// <summary>
		/// Throws when no row has this Revision_ID; DeleteStripRevision relies on that throw to
		/// treat a missing row as already gone.
		/// </summary>
		public static StripRevision GetStripRevision(int revisionID)
		{
			StripRevision rev = null;
			string sqlQuery = "SELECT * FROM Strip_Revision where Revision_ID = " + revisionID;

			OracleConnection newConnection = ConnectToRCM();
			OracleDataReader rslts = ExecuteQuery(sqlQuery, newConnection);
			if (rslts.HasRows)
			{
				rslts.Read();
				rev = ParseRCMStripRevision(rslts);
			}
			else
			{
				newConnection.Close();
				throw new Exception("DatabaseUtility::GetSripRevision(int revisionID) - unable to locate strip revision with revision id = " + revisionID.ToString() + " in RCM database.");
			}
			rslts.Close();
			return rev;
		}

        /// <summary>
        /// Returns true when, after removing all spaces, the name has the form unit number,
        /// optional '-', equipment code, optional '-', then text starting with a digit. Example
        /// with unit "12" and code "JB": "12-JB 05" becomes "12-JB05", then "JB05", then "05", and
        /// '0' is a digit, so the result is true. "12-JBX" leaves "X" and gives false.
        /// </summary>
        public static bool PanelNameIsValid(string panelName)
        {
            bool hasWiringTag = false;
            // Only spaces are removed; tabs and other whitespace stay. A null name throws here.
            string input = panelName.Replace(" ", "");
            string tempName = "";

            // get all instrument unit numbers
            ArrayList units = MELRADEXDatabaseInterface.GetUnits();
            foreach (Unit unit in units)
            {
				tempName = input; // because we modify this later, need to remember that it is the original
                hasWiringTag = false;
                // check to see if the panel name begins with the unit number
				string unitNumber = unit.UnitNumber;
                // The match is a plain prefix test, so unit "1" also matches a name starting "12".
                if (tempName.StartsWith(unitNumber))
                {
                    tempName = tempName.Substring(unitNumber.Length, tempName.Length - unitNumber.Length);
                    hasWiringTag = true;
                }
                if (tempName.StartsWith("-"))
                {
                    tempName = tempName.Substring(1, tempName.Length - 1);
                }
                // hasWiringTag is reset so that the loop over equipment codes sets it again only
                // on a code match.
                if (hasWiringTag == true)
                {
                    hasWiringTag = false;
                }
                else
                {
                    // When no unit number is a prefix of the name, every pass ends here and the
                    // method returns false.
                    continue;// no need to keep scanning this tag type is all false
                }
                // get all equipment codes
                ArrayList instCodes = ConfigurationUtility.GetEquipmentCodes();
                if (instCodes == null)
                {
                    instCodes = new ArrayList();
                }
				// The text after the unit; input keeps the whole name for the next unit.
				string afterUnit = tempName; 
                foreach (EquipmentCode ic in instCodes)
                {
                    tempName = afterUnit;
                    if (tempName.StartsWith(ic.Code))
                    {
                        tempName = tempName.Substring(ic.Code.Length, tempName.Length - ic.Code.Length);
                        hasWiringTag = true;
                    }
                    if (tempName.StartsWith("-"))
                    {
                        tempName = tempName.Substring(1, tempName.Length - 1);
                    }
                    if (hasWiringTag == false)
                    {
                        continue;// no need to keep scanning this tag type is all false
                    }
                    // check the rest of the string and be sure its not pure garbage
					if (tempName.Length > 0)
					{
						if (!char.IsNumber(tempName[0]))
						{
							hasWiringTag = false;
						}
						if (hasWiringTag == true)
						{
							return true;
						}
					}
                }
            }
			return false;
		}

		/// <summary>
		/// True when no panel row has exactly this name. The name is compared as given, without the
		/// space-stripping done in PanelNameIsValid.
		/// </summary>
		public static bool PanelNameIsAvailable(string panelName)
		{
			bool returnval = false;
			string sqlQuery = "SELECT * FROM panel where panel_name = '" + EscapeSqlLiteral(panelName) + "'";
			OracleConnection newConnection = ConnectToRCM();
			OracleDataReader rslts = ExecuteQuery(sqlQuery, newConnection);
			if (!rslts.HasRows)
			{
				returnval = true;
			}
			rslts.Close();
			return returnval;
		}

		/// <summary>
		/// True when the upper-cased name holds at least one ASCII letter or digit anywhere: "--"
		/// gives false, "a-" gives true. An empty name gives false, and a null name throws on
		/// Length.
		/// </summary>
		public static bool StripNameIsValid(string stripName)
		{
			bool returnval = false;
			if (stripName.Length != 0 )
			{
				char[] chars = stripName.ToUpper().ToCharArray();
				foreach (char c in chars)
				{
					if ((c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))
					{
						returnval = true;
						break;
					}
				}
			}
			return returnval;
		}

		/// <summary>
		/// True when no strip row has exactly this name; AddStrip and UpdateStrip do not call it.
		/// </summary>
		public static bool StripNameIsAvailable(string stripName)
		{
			bool returnval = false;
			string sqlQuery = "SELECT * FROM strip where strip_name = '" + EscapeSqlLiteral(stripName) + "'";
			OracleConnection newConnection = ConnectToRCM();
			OracleDataReader rslts = ExecuteQuery(sqlQuery, newConnection);
			if (!rslts.HasRows)
			{
				returnval = true;
			}
			rslts.Close();
			return returnval;
		}

		/// <summary>
		/// Throws rather than returning null when the MELRADEX id is not found.
		/// </summary>
		public static WiringPanel GetPanelByMELRADEXPanelID(int melradexPanelID)
		{
			WiringPanel panel = null;
			// If several panels share this MELRADEX id, only the first row read is returned.
			string FindLoopIDTags = 
				"SELECT * FROM panel where MELRADEX_PANEL_ID = " + melradexPanelID.ToString();
			System.Collections.ArrayList panels = new ArrayList();
			OracleConnection openConn = ConnectToRCM();
			OracleDataReader rslt = ExecuteQuery(FindLoopIDTags, openConn);
			if (rslt.HasRows)
			{
				rslt.Read();
				panel = DatabaseUtility.ParseRCMPanel(rslt);
			}
			else
			{
				openConn.Close();
				throw new Exception("DatabaseUtility::GetPanelByMELRADEXPanelID(melradexPanelID)) - unable to locate panel with MELRADEX panel id = " + melradexPanelID.ToString() + " in RCM database.");				
			}
			rslt.Close();
			return panel;
		}

		// doubles single quotes so a value can sit inside a quoted SQL literal
		private static string EscapeSqlLiteral(object value)
		{
			if (value == null)
			{
				return "";
			}
			return value.ToString().Replace("'", "''");
		}
	}
}
