/*
 * Writes loop revision rows and tag rows to the RCM Oracle database by building the SQL text by
 * hand. Each write first runs its checks: revision number or tag name validity, and whether the
 * number or name is still free. Only after those pass does it open a connection with ConnectToRCM,
 * build the statement and run it through ExecuteNonQuery. Text values go inside single quotes
 * after EscapeSql, dates come from DateValue and comments from DbBlob, both for RCM_Make.
 * SetLoopRevisionDeletedState loads a revision with GetLoopRevision and changes its deleted flag.
 * It then writes the whole row back through UpdateLoopRevision, so the update's checks apply to it
 * too.
 */
using System;
using System.Text;
using System.Data.Odbc;
using System.Data.OracleClient;


namespace BeaconRCM
{
    public partial class DatabaseUtility
    {
        #region LoopRevision methods

        /// <summary>
        /// ignoreInvalid skips only the RevisionIsValid format check. The availability check for
        /// the number within the loop always runs, so a duplicate number is refused whichever flag
        /// is passed.
        /// </summary>
        public static void AddLoopRevision(LoopRevision newLoopRevision, bool ignoreInvalid)
        {
            // Both checks run before the try, so their exceptions reach the caller unwrapped,
            // without the "could not add" prefix. When either check fails, no connection has been
            // opened yet.
            if (!ignoreInvalid && !RevisionIsValid(newLoopRevision.RevisionNumber))
                throw new Exception("DatabaseUtility::AddLoopRevision - the loop revision cannot be added due to an invalid loop revision number of " + newLoopRevision.RevisionNumber + ".");
            // Availability is judged per LoopID, so the same revision number can exist on
            // different loops.
            if (!(LoopRevisionIsAvailable(newLoopRevision.RevisionNumber, newLoopRevision.LoopID)))
                throw new Exception("DatabaseUtility::AddLoopRevision - the loop revision cannot be added due to an unavailable loop revision number of " + newLoopRevision.RevisionNumber + ".");

            OracleConnection conn = ConnectToRCM();
            // query is declared outside the try so that the catch can put the statement text,
            // complete or partly built, into its error message.
            StringBuilder query = new StringBuilder();
            try
            {
                // The table name is a quoted identifier, which Oracle matches case-sensitively, so
                // it must stay in upper case as written.
                query.Append("insert into \"LOOP_REVISION\" (");
                // Column names come from the enum's ToString, so each member name must spell the
                // column exactly. The column list and the values list below hold 18 entries each
                // and must stay in the same order; adding a column means adding its value at the
                // same position.
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Revision_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Loop_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.MELRADEX_Rev_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_No.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_Desc.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_Date.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Approved_Date.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Forecast_Date.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Construction_Date.ToString() + ",");
                // Comment is the only column written as a quoted identifier, so its enum member's
                // case must match the stored column name exactly.
                query.Append("\"" + DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Comment.ToString() + "\",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.MELRADEX_User_Name.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.User_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Last_Edit.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Last_Edit_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Deleted.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Ignore_Audit.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Job_Number.ToString() + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.ENG_PROJ_ID.ToString());
                query.Append(") values (");
                // Each value is wrapped in single quotes after EscapeSql, ids included. A null
                // value ends up as '' because EscapeSql returns null and C# concatenation treats
                // null as empty.
                query.Append("'" + EscapeSql(newLoopRevision.RevisionID) + "',");
                query.Append("'" + EscapeSql(newLoopRevision.LoopID) + "',");
                query.Append("'" + EscapeSql(newLoopRevision.MELRADEXRevisionID) + "',");
                query.Append("'" + EscapeSql(newLoopRevision.RevisionNumber) + "',");
                query.Append("'" + EscapeSql(newLoopRevision.RevisionDescription) + "',");
                // DateValue's output for RCM_Make is put into the statement without added quotes,
                // so it must already be a complete SQL date expression.
                query.Append(DateValue(newLoopRevision.RevisionDate, RCM_Make) + ",");
                query.Append(DateValue(newLoopRevision.ApprovedDate, RCM_Make) + ",");
                query.Append(DateValue(newLoopRevision.ForecastDate, RCM_Make) + ",");
                query.Append(DateValue(newLoopRevision.ConstructionDate, RCM_Make) + ",");
                // DbBlob's result also goes in without added quotes.
                query.Append(DbBlob(newLoopRevision.Comment, RCM_Make) + ",");
                // The MELRADEX_User_Name column receives MELRADEXUserID converted to text.
                query.Append("'" + EscapeSql(newLoopRevision.MELRADEXUserID.ToString()) + "',");
                query.Append("'" + EscapeSql(newLoopRevision.UserID.ToString()) + "',");
                // Last_Edit on insert takes the client machine's clock through DateTime.Now, while
                // UpdateLoopRevision uses the database's SYSDATE.
                query.Append(DateValue(System.DateTime.Now, RCM_Make) + ",");
                query.Append("'" + EscapeSql(newLoopRevision.LastEditUserID.ToString()) + "',");
                // Deleted is fixed at 'N' and Ignore_Audit at '0' here, whatever the revision
                // object holds for IsDeleted and IgnoreAudit.
                query.Append("'N',");
                query.Append("'0',");
                query.Append("'" + EscapeSql(newLoopRevision.JobNumber.ToString()) + "',");
                query.Append("'" + EscapeSql(newLoopRevision.ProjectID.ToString()) + "'");
                query.Append(")");

                ExecuteNonQuery(query.ToString(), conn);
            }
            catch (Exception e)
            {
                // Only the caught exception's message is kept, together with the statement text.
                // The text shows which SQL was sent, but the original exception type is not passed
                // on.
                throw new Exception("DatabaseUtility::AddLoopRevision - could not add loop revision to RCM database. " + e.Message + " \n\r" + query);
            }
            return;
        }//close AddLoopRevision()

        /// <summary>
        /// Unlike AddLoopRevision, there is no flag to skip RevisionIsValid. Every update therefore
        /// needs a number that passes it, even one that only changes the deleted state.
        /// </summary>
        public static void UpdateLoopRevision(LoopRevision loopRevision)
        {
            if (!RevisionIsValid(loopRevision.RevisionNumber))
                throw new Exception("The loop revision cannot be updated due to an invalid loop revision number of " + loopRevision.RevisionNumber + ".");
            // The stored row is read so that the availability check runs only when the number
            // actually changes; otherwise a revision would collide with its own stored number.
            // Example: stored "B" updated with "B" skips the check. Changing it to "C" needs "C"
            // to be free within the loop.
            LoopRevision loopRev = GetLoopRevision(loopRevision.RevisionID);
            if (loopRev.RevisionNumber != loopRevision.RevisionNumber)
                if (!(LoopRevisionIsAvailable(loopRevision.RevisionNumber, loopRevision.LoopID)))
                    throw new Exception("The loop revision cannot be added due to an unavailable loop revision number of " + loopRevision.RevisionNumber + ".");

            OracleConnection conn = ConnectToRCM();
            StringBuilder query = new StringBuilder();
            try
            {

                // Every column except Revision_ID is rewritten from the object, so any field the
                // caller left unset replaces the stored value.
                query.Append("update \"LOOP_REVISION\" set ");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Loop_ID.ToString() + "=");
                query.Append("'" + EscapeSql(loopRevision.LoopID) + "',");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.MELRADEX_Rev_ID.ToString() + "=");
                query.Append("'" + EscapeSql(loopRevision.MELRADEXRevisionID) + "',");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_No.ToString() + "=");
                query.Append("'" + EscapeSql(loopRevision.RevisionNumber) + "',");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_Desc.ToString() + "=");
                query.Append("'" + EscapeSql(loopRevision.RevisionDescription) + "',");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_Date.ToString() + "=");
                query.Append(DateValue(loopRevision.RevisionDate, RCM_Make) + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Approved_Date.ToString() + "=");
                query.Append(DateValue(loopRevision.ApprovedDate, RCM_Make) + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Forecast_Date.ToString() + "=");
                query.Append(DateValue(loopRevision.ForecastDate, RCM_Make) + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Construction_Date.ToString() + "=");
                query.Append(DateValue(loopRevision.ConstructionDate, RCM_Make) + ",");
                // Comment is again a quoted, case-sensitive identifier.
                query.Append("\"" + DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Comment.ToString() + "\"=");
                query.Append(DbBlob(loopRevision.Comment, RCM_Make) + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.MELRADEX_User_Name.ToString() + "=");
                query.Append("'" + EscapeSql(loopRevision.MELRADEXUserID.ToString()) + "',");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.User_ID.ToString() + "=");
                query.Append("'" + EscapeSql(loopRevision.UserID.ToString()) + "',");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Last_Edit.ToString() + "=");
                // SYSDATE goes in as SQL text, so Last_Edit takes the database server's time
                // rather than the client's.
                query.Append("SYSDATE,");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Last_Edit_ID.ToString() + "=");
                query.Append("'" + EscapeSql(loopRevision.LastEditUserID.ToString()) + "',");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Ignore_Audit.ToString() + "=");
                // IgnoreAudit goes in unquoted as its ToString text. Deleted, by contrast, is
                // converted by BooleanValue for RCM_Make, so on update the object's own values are
                // stored, unlike on insert.
                query.Append("" + loopRevision.IgnoreAudit + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Deleted.ToString() + "=");
                query.Append("" + BooleanValue(loopRevision.IsDeleted, RCM_Make) + ",");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Job_Number.ToString() + "=");
                query.Append("'" + EscapeSql(loopRevision.JobNumber.ToString()) + "',");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.ENG_PROJ_ID.ToString() + "=");
                query.Append("'" + EscapeSql(loopRevision.ProjectID.ToString()) + "' ");
                // The row is matched on Revision_ID, the one column left out of the set list.
                query.Append(" where " + DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Revision_ID.ToString());
                query.Append(" = '" + EscapeSql(loopRevision.RevisionID) + "'");
                // The statement is stored in AuditUtility.DebugMessage before it runs, so it is
                // still there if execution throws. The catch below does not add the query text,
                // unlike the one in AddLoopRevision.
                AuditUtility.DebugMessage = query.ToString();
                ExecuteNonQuery(query.ToString(), conn);
            }
            catch (Exception e)
            {
                throw new Exception("DatabaseUtility::UpdateLoopRevision - could not update loop revision to RCM database. " + e.Message + " \n\r");
            }
            return;
        }//close UpdateLoopRevision()

        /// <summary>
        /// Loads the full revision, changes IsDeleted, then writes every column back through
        /// UpdateLoopRevision. A stored revision whose number now fails RevisionIsValid cannot
        /// change its deleted state this way. The number is unchanged, so the availability check is
        /// skipped.
        /// </summary>
        public static void SetLoopRevisionDeletedState(int loopRevID, string state)
        {
            LoopRevision rev = DatabaseUtility.GetLoopRevision(loopRevID);
            // The incoming state string is turned into the IsDeleted value by BooleanValue with
            // RCMmake.
            rev.IsDeleted = BooleanValue(state, DatabaseUtility.RCMmake);
            rev.LastEdit = DateTime.Now;
            DatabaseUtility.UpdateLoopRevision(rev);
        }//close SetLoopRevisionDeletedState()

        #endregion LoopRevision methods

        #region tag methods

        /// <summary>
        /// The one-argument form always runs the name format check, because it passes false for
        /// ignoreInvalid.
        /// </summary>
        public static void AddTag(Tag newTag)
        {
            AddTag(newTag, false);
        }//close AddTag()

        /// <summary>
        /// ignoreInvalid skips only TagUtility.NameIsValid. TagNameIsAvailable always runs, so a
        /// duplicate name is refused either way.
        /// </summary>
        public static void AddTag(Tag newTag, bool ignoreInvalid)
        {
            // The name is built once, up front, and used only in the two error messages.
            string tmpTagName = TagUtility.GetName(newTag);
            // These checks run before the try, so their exceptions are not wrapped with the "could
            // not add tag" prefix, and no connection has been opened when they throw.
            if (!ignoreInvalid && !TagUtility.NameIsValid(newTag))
                throw new Exception("DatabaseUtility::AddTag - the tag cannot be added due to an invalid tag name of " + tmpTagName + ".");
            if (!TagNameIsAvailable(newTag))
                throw new Exception("DatabaseUtility::AddTag - the tag cannot be added due to an unavailable tag name of " + tmpTagName + ".");
            string tmpProject;
            // A nonzero MELRADEXProjectID is written as a quoted id; for example, 42 becomes '42'
            // in the MELRADEX_Project_ID column. With 0, the MELRADEXProject text goes through
            // DbStringModify, and its result is placed without added quotes.
            if (newTag.MELRADEXProjectID != 0)
                tmpProject = "'" + EscapeSql(newTag.MELRADEXProjectID) + "'";
            else
                tmpProject = DbStringModify(newTag.MELRADEXProject);
            OracleConnection conn = ConnectToRCM();
            string query;
            try
            {
                // The numeric ids MELRADEXTagID, LoopID, UserID and LastEditUserID, and
                // IgnoreAudit, are written unquoted. Text fields are quoted after EscapeSql, and
                // Last_Edit comes from DateTime.Now. Deleted is always '0', whatever the tag
                // holds. The 31 columns and 31 values must stay in the same order.
                query = 
                "insert into Tag (" +
                DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_Cmpnt_ID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_ID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Area.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Num.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Component_Prefix.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Suff.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Equipment.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Free_Segment.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Inst_Type_Name.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Line.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Function.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Measured_Var.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Number.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Parameter_Area.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Suffix.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.PID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Plant_Name.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_Number.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Unit_Name.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Unit.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Approved_Date.ToString() + ",\"" +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Comment.ToString() + "\"," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.User_ID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Edit.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Edit_ID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Ignore_Audit.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Audit.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_Project_ID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Job_Number.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_User_Name.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Deleted +
                ") values (" +
                newTag.MELRADEXTagID.ToString() + "," +
                newTag.LoopID.ToString() + ",'" +
                EscapeSql(newTag.AreaName) + "','" +
                EscapeSql(newTag.ComponentNumber) + "','" +
                EscapeSql(newTag.ComponentPrefix) + "','" +
                EscapeSql(newTag.ComponentSuffix) + "','" +
                EscapeSql(newTag.Equipment) + "','" +
                EscapeSql(newTag.FreeSegment) + "','" +
                EscapeSql(newTag.InstrumentType) + "','" +
                EscapeSql(newTag.Line) + "','" +
                EscapeSql(newTag.LoopFunction) + "','" +
                EscapeSql(newTag.LoopMeasuredVar) + "','" +
                EscapeSql(newTag.LoopNumber) + "','" +
                EscapeSql(newTag.LoopParameterArea) + "','" +
                EscapeSql(newTag.LoopSuffix) + "','" +
                EscapeSql(newTag.PID) + "','" +
                EscapeSql(newTag.PlantName) + "','" +
                EscapeSql(newTag.TagNumber) + "','" +
                EscapeSql(newTag.UnitName) + "','" +
                EscapeSql(newTag.UnitNumber) + "'," +
                DateValue(newTag.ApprovedDate, RCM_Make) + "," +
                DbBlob(newTag.Comment, RCM_Make) + "," +
                newTag.UserID.ToString() + "," +
                 DateValue(System.DateTime.Now, RCM_Make) + "," +
                newTag.LastEditUserID.ToString() + "," +
                 newTag.IgnoreAudit + "," +
                DateValue(newTag.LastAudit, RCM_Make) + "," +
                tmpProject + ",'" +
                EscapeSql(newTag.JobNumber) + "','" +
                EscapeSql(newTag.MELRADEXUserID.ToString()) + "','" +
                0 +
                "')";
                ExecuteNonQuery(query, conn);
            }
            catch (Exception e)
            {
                // Only the inner message survives; unlike AddLoopRevision, the SQL text is not
                // included.
                throw new Exception("DatabaseUtility::AddTag - could not add tag to RCM database. " + e.Message);
            }
            return;
        }//close AddTag()

        /// <summary>
        /// Writes the same row as AddTag, but never runs TagUtility.NameIsValid; only name
        /// availability is enforced. Its error messages still carry the AddTag prefix.
        /// </summary>
        public static void IMPORTONLY_AddTag(Tag newTag)
        {
            // This is the only check before the insert, and its exception reaches the caller
            // unwrapped.
            if (!TagNameIsAvailable(newTag))
                throw new Exception("DatabaseUtility::AddTag - the tag cannot be added due to an unavailable tag name of " + TagUtility.GetName(newTag) + ".");
            string tmpProject;
            // The project value is chosen the same way as in AddTag: a quoted id when nonzero,
            // otherwise DbStringModify of the project text.
            if (newTag.MELRADEXProjectID != 0)
                tmpProject = "'" + EscapeSql(newTag.MELRADEXProjectID) + "'";
            else
                tmpProject = DbStringModify(newTag.MELRADEXProject);
            OracleConnection conn = ConnectToRCM();
            string query;
            try
            {
                // This statement matches AddTag's column for column, so a column added to one
                // insert has to be added to the other for both paths to write the same row shape.
                query =
                "insert into Tag (" +
                DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_Cmpnt_ID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_ID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Area.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Num.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Component_Prefix.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Suff.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Equipment.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Free_Segment.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Inst_Type_Name.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Line.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Function.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Measured_Var.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Number.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Parameter_Area.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Suffix.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.PID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Plant_Name.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_Number.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Unit_Name.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Unit.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Approved_Date.ToString() + ",\"" +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Comment.ToString() + "\"," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.User_ID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Edit.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Edit_ID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Ignore_Audit.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Audit.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_Project_ID.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Job_Number.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_User_Name.ToString() + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Deleted +
                ") values (" +
                newTag.MELRADEXTagID.ToString() + "," +
                newTag.LoopID.ToString() + ",'" +
                EscapeSql(newTag.AreaName) + "','" +
                EscapeSql(newTag.ComponentNumber) + "','" +
                EscapeSql(newTag.ComponentPrefix) + "','" +
                EscapeSql(newTag.ComponentSuffix) + "','" +
                EscapeSql(newTag.Equipment) + "','" +
                EscapeSql(newTag.FreeSegment) + "','" +
                EscapeSql(newTag.InstrumentType) + "','" +
                EscapeSql(newTag.Line) + "','" +
                EscapeSql(newTag.LoopFunction) + "','" +
                EscapeSql(newTag.LoopMeasuredVar) + "','" +
                EscapeSql(newTag.LoopNumber) + "','" +
                EscapeSql(newTag.LoopParameterArea) + "','" +
                EscapeSql(newTag.LoopSuffix) + "','" +
                EscapeSql(newTag.PID) + "','" +
                EscapeSql(newTag.PlantName) + "','" +
                EscapeSql(newTag.TagNumber) + "','" +
                EscapeSql(newTag.UnitName) + "','" +
                EscapeSql(newTag.UnitNumber) + "'," +
                DateValue(newTag.ApprovedDate, RCM_Make) + "," +
                DbBlob(newTag.Comment, RCM_Make) + "," +
                newTag.UserID.ToString() + "," +
                 DateValue(System.DateTime.Now, RCM_Make) + "," +
                newTag.LastEditUserID.ToString() + "," +
                 newTag.IgnoreAudit + "," +
                DateValue(newTag.LastAudit, RCM_Make) + "," +
                tmpProject + ",'" +
                EscapeSql(newTag.JobNumber) + "','" +
                EscapeSql(newTag.MELRADEXUserID.ToString()) + "','" +
                0 +
                "')";
                ExecuteNonQuery(query, conn);
            }
            catch (Exception e)
            {
                // The message says AddTag, so a failure here cannot be told apart from one in
                // AddTag by its text alone.
                throw new Exception("DatabaseUtility::AddTag - could not add tag to RCM database. " + e.Message);
            }
            return;
        }
            #endregion tag methods

        //doubles single quotes so a value can sit inside a quoted SQL literal
        private static string EscapeSql(object value)
        {
            // Null gives null, which string concatenation turns into nothing, so a null field is
            // stored as '' rather than as SQL NULL.
            if (value == null)
                return null;
            // ToString runs first, so numbers and enums become text before escaping. Example: it's
            // becomes it''s, which the database reads back as it's.
            return value.ToString().Replace("'", "''");
        }
    }
}//close namespace BeaconRCM
