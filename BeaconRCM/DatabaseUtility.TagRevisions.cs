/*
 * Builds SQL text for the RCM Oracle database and runs it to update tags, add and update tag
 * revisions, manage MELRADEX users, and run search and record-count queries. Each write method
 * first runs its checks (name or revision-number validity and availability), then opens a
 * connection with ConnectToRCM. It then joins column names from DatabaseUtilityConstant with
 * values quoted through EscapeSqlText, DateValue, DbBlob or DbStringModify, and passes the text to
 * ExecuteNonQuery. The two Set...DeletedState methods load a row, change fields on the object and
 * save it through the matching Update method, so that update's checks run again. Read methods open
 * a reader with ExecuteQuery, parse it row by row and close it. SearchRCM leaves its sorted
 * results in the shared searchResult field rather than returning them.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Data;
using System.Data.OracleClient;
using System.Text;

namespace BeaconRCM
{
    /// <summary>
    /// Represents an object that encapsulates and centralizes database operations.  This object contains 
    /// simple do-it-all methods for database lookups and also a set of rich structures for doing search-related
    /// database lookups.  Additionally, this object supports a set of static parsing routines, parsing query
    /// results and converting them into beacon objects.
    /// </summary>
    public partial class DatabaseUtility
    {
        #region Tags
        /// <summary>
        /// This function will update an existing tage in the Beacon database with new information.
        /// </summary>
        /// <param name="updatedTag"></param>
        public static void UpdateTag(Tag updatedTag)
        {
            // The name is taken once here and reused in both error messages and in the comparison
            // with the stored tag below.
            string updatedName = TagUtility.GetName(updatedTag);

            // make sure the tag name is valid.
            if (!TagUtility.NameIsValid(updatedTag))
            {
                // Validation happens before any connection is opened, so a rejected name leaves
                // the database untouched.
                throw new Exception("DatabaseUtility::UpdateTag - the tag could not be updated because the tag name " + updatedName + " is invalid.");
            }

            // if the tag name has not changed, don't check that it is unique (it won't be)
            Tag storedTag = DatabaseUtility.GetTag(updatedTag.TagID);
            // The stored row is read back to compare names. For example, a stored name A saved
            // again as A skips the availability check, but renaming A to B goes on only if B is
            // available.
            if (TagUtility.GetName(storedTag) != updatedName)
            {
                // make sure the tag name is unique.
                if (!TagNameIsAvailable(updatedTag))
                {
                    // Throwing here also happens before a connection is made, so a name clash
                    // costs only the lookups above.
                    throw new Exception("DatabaseUtility::UpdateTag - the tag could not be updated because the tag name " + updatedName + " is unavailable.");
                }
            }

            // get a connection
            OracleConnection connection = ConnectToRCM();
            // The query is declared outside the try block so the catch can put the full statement
            // text into its message.
            string query = "";

            // execute the update query
            try
            {
                string MELRADEXProjectID;
                // A nonzero numeric project ID is written as a quoted number, e.g. 42 becomes
                // '42'. A zero ID falls back to the project name run through DbStringModify. That
                // output goes into the statement with no quotes added here, so it must already be
                // a complete SQL value.
                if (updatedTag.MELRADEXProjectID != 0)
                {
                    MELRADEXProjectID = "'" + updatedTag.MELRADEXProjectID.ToString() + "'";
                }
                else
                {
                    MELRADEXProjectID = DatabaseUtility.DbStringModify(updatedTag.MELRADEXProject);
                }

                // The SET list writes every column of the row, so any field left at its default on
                // updatedTag overwrites the stored value; load the tag with GetTag and change
                // fields on it, as SetTagDeletedState does. Text values are quoted after
                // EscapeSqlText doubles their quotes. Dates use DateValue and the comment uses
                // DbBlob, both with RCM_Make. Last_Edit gets DateTime.Now rather than the tag's
                // own LastEdit. Ignore_Audit is written unquoted, and only Tag_ID selects the row.
                query = "update Tag set " +
                DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_Cmpnt_ID +
                " = '" + EscapeSqlText(updatedTag.MELRADEXTagID.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_ID +
                " = '" + EscapeSqlText(updatedTag.LoopID.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Area +
                " = '" + EscapeSqlText(updatedTag.AreaName.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Num +
                " = '" + EscapeSqlText(updatedTag.ComponentNumber.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Component_Prefix +
                " = '" + EscapeSqlText(updatedTag.ComponentPrefix.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Suff +
                " = '" + EscapeSqlText(updatedTag.ComponentSuffix.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Equipment +
                " = '" + EscapeSqlText(updatedTag.Equipment.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Free_Segment +
                " = '" + EscapeSqlText(updatedTag.FreeSegment.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Inst_Type_Name +
                " = '" + EscapeSqlText(updatedTag.InstrumentType.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Line +
                " = '" + EscapeSqlText(updatedTag.Line.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Function +
                " = '" + EscapeSqlText(updatedTag.LoopFunction.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Measured_Var +
                " = '" + EscapeSqlText(updatedTag.LoopMeasuredVar.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Number +
                " = '" + EscapeSqlText(updatedTag.LoopNumber.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Parameter_Area +
                " = '" + EscapeSqlText(updatedTag.LoopParameterArea.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Suffix +
                " = '" + EscapeSqlText(updatedTag.LoopSuffix.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.PID +
                " = '" + EscapeSqlText(updatedTag.PID.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Plant_Name +
                " = '" + EscapeSqlText(updatedTag.PlantName.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_Number +
                " = '" + EscapeSqlText(updatedTag.TagNumber.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Unit_Name +
                " = '" + EscapeSqlText(updatedTag.UnitName.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Unit +
                " = '" + EscapeSqlText(updatedTag.UnitNumber.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Approved_Date +
                " = " + DateValue(updatedTag.ApprovedDate, RCM_Make) + "," +
                "\"" + DatabaseUtilityConstant.TagTableColumnNameRCM.Comment +
                "\" = " + DbBlob(updatedTag.Comment, RCM_Make) + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.User_ID +
                " = '" + EscapeSqlText(updatedTag.UserID.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Edit +
                " = " + DateValue(DateTime.Now, RCM_Make) + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Edit_ID +
                " = '" + EscapeSqlText(updatedTag.LastEditUserID.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Ignore_Audit +
                " = " + updatedTag.IgnoreAudit + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Deleted +
                " = '" + EscapeSqlText(updatedTag.DeletedState.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Audit +
                " = " + DateValue(updatedTag.LastAudit, RCM_Make) + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_Project_ID +
                " = " + MELRADEXProjectID + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_User_Name +
                " = '" + EscapeSqlText(updatedTag.MELRADEXUserID.ToString()) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Job_Number +
                " = '" + EscapeSqlText(Convert.ToString(updatedTag.JobNumber)) + "'," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.IFC_Date +
                " = " + DateValue(updatedTag.IFCDate, RCM_Make) + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.Construction_Date +
                " = " + DateValue(updatedTag.ConstructionDate, RCM_Make) + "," +
                DatabaseUtilityConstant.TagTableColumnNameRCM.As_Built_Date +
                " = " + DateValue(updatedTag.AsBuiltDate, RCM_Make) +
                // where
                " where " + DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_ID +
                " = " + "'" + EscapeSqlText(updatedTag.TagID.ToString()) + "'"
                ;

                // Any exception from running the statement is caught below and wrapped.
                ExecuteNonQuery(query, connection);
            }
            catch (Exception ex)
            {
                // The wrapped exception carries the statement text followed by the driver message;
                // the original exception is not attached as an inner exception, so only its
                // message survives.
                throw new Exception("DatabaseUtility::UpdateLoop - failed to update tag in RCM database.  " + query + "\n\r" + ex.Message);
            }
        }

        /// <summary>
        /// This function updates the deleted state of the tag's row
        /// </summary>
        /// <param name="tagID"></param>
        /// <param name="state"></param>
        public static void SetTagDeletedState(int tagID, DatabaseUtilityConstant.DeletedState state)
        {
            // update the deleted state of the tag
            Tag tag = DatabaseUtility.GetTag(tagID);
            // Tag stores DeletedState as a short, so the enum is cast. UpdateTag later writes it
            // with ToString, so the column receives the enum's numeric value as quoted digits.
            tag.DeletedState = (short)state;
            // This sets LastEdit only on the object; the Last_Edit column is stamped separately
            // inside UpdateTag with its own DateTime.Now.
            tag.LastEdit = DateTime.Now;
            // Saving through UpdateTag reruns the name validation, so a tag whose stored name
            // fails NameIsValid cannot have its deleted state changed this way.
            DatabaseUtility.UpdateTag(tag);
        }
        #endregion

        #region Tag Revisions
        /// <summary>
        /// This function should only be used to import data into the RCM database.  It will not check for
        /// valid/contiguous tag revision numbers so it can violate the rules of tag revisions if not used 
        /// correctly.  ONLY USED FOR DATABASE IMPORTS.
        /// </summary>
        /// <param name="newTagRevision"></param>
        public static void IMPORTONLY_AddTagRevision(TagRevision newTagRevision)
        {
            // The connection is opened before the try block, so a connection failure escapes
            // unwrapped rather than through the message below.
            OracleConnection connection = ConnectToRCM();
            // The builder sits outside the try block so the catch can append whatever part of the
            // statement had been built when the failure happened.
            StringBuilder query = new StringBuilder();
            try
            {
                // The column list and the values list must keep the same order and count, eighteen
                // each; adding a column means appending to both lists at matching positions.
                query.Append("insert into \"TAG_REVISION\" (");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Revision_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Tag_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.MELRADEX_Rev_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_No.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_Desc.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_Date.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Approved_Date.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Forecast_Date.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Construction_Date.ToString() + ",");
                query.Append("\"" + DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Comment.ToString() + "\",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.MELRADEX_User_Name.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.User_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Last_Edit.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Last_Edit_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Deleted.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Ignore_Audit.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Job_Number.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.ENG_PROJ_ID.ToString());
                query.Append(") values (");
                // The revision ID comes from the caller rather than being generated here, so
                // imported rows keep the IDs from their source.
                query.Append("'" + EscapeSqlText(newTagRevision.RevisionID.ToString()) + "',");
                query.Append("'" + EscapeSqlText(newTagRevision.TagID.ToString()) + "',");
                query.Append("'" + EscapeSqlText(newTagRevision.MELRADEXRevisionID.ToString()) + "',");
                query.Append("'" + EscapeSqlText(newTagRevision.RevisionNumber.ToString()) + "',");
                // RevisionDescription is used without ToString. If it is null, EscapeSqlText
                // returns null, and C# concatenation turns null into nothing, so the column gets
                // an empty quoted literal.
                query.Append("'" + EscapeSqlText(newTagRevision.RevisionDescription) + "',");
                query.Append(DateValue(newTagRevision.RevisionDate, RCM_Make) + ",");
                query.Append(DateValue(newTagRevision.ApprovedDate, RCM_Make) + ",");
                query.Append(DateValue(newTagRevision.ForecastDate, RCM_Make) + ",");
                query.Append(DateValue(newTagRevision.ConstructionDate, RCM_Make) + ",");
                query.Append(DbBlob(newTagRevision.Comment, RCM_Make) + ",");
                query.Append("'" + EscapeSqlText(newTagRevision.MELRADEXUserID.ToString()) + "',");
                query.Append("'" + EscapeSqlText(newTagRevision.UserID.ToString()) + "',");
                // Last_Edit is stamped with this process's clock at insert time, not with any date
                // carried on the revision object.
                query.Append(DateValue(DateTime.Now, RCM_Make) + ",");
                query.Append("'" + EscapeSqlText(newTagRevision.LastEditUserID.ToString()) + "',");
                query.Append("'N',"); // default is not deleted
                query.Append("'0',"); // don't ignore it
                query.Append("'" + EscapeSqlText(newTagRevision.JobNumber.ToString()) + "',");
                query.Append("'" + EscapeSqlText(newTagRevision.ProjectID.ToString()) + "'");
                query.Append(")");
                ExecuteNonQuery(query.ToString(), connection);
            }
            catch (Exception ex)
            {
                // The query is appended after the driver message, and the StringBuilder turns into
                // its text through string concatenation.
                throw new Exception("DatabaseUtility::AddTagRevision - could not add tag revision to RCM database. " + ex.Message + " \n\r" + query);
            }
        }


        /// <summary>
        /// Adds a tag revision to the RCM beacon database.
        /// </summary>
        /// <param name="newTagRevision"></param>
        public static void AddTagRevision(TagRevision newTagRevision)
        {
            // This overload passes false, so the revision-number format check is always enforced
            // for callers that use it.
            AddTagRevision(newTagRevision, false);
        }

        /// <summary>
        /// Adds a tag revision to the RCM beacon database.
        /// </summary>
        /// <param name="newTagRevision"></param>
        public static void AddTagRevision(TagRevision newTagRevision, bool ignoreInvalid)
        {
            // check to make sure this tag revision number is valid
            if (!ignoreInvalid && !BeaconRCM.DatabaseUtility.RevisionIsValid(newTagRevision.RevisionNumber))
            {
                // ignoreInvalid skips only this format check. With ignoreInvalid true, a number
                // that fails RevisionIsValid is still inserted, provided the availability check
                // below passes.
                throw new Exception("DatabaseUtility::AddTagRevision - the tag revision cannot be added due to an invalid tag revision number of " + newTagRevision.RevisionNumber + ".");
            }

            // check to make sure this tag revision number is unique
            if (!TagRevisionIsAvailable(newTagRevision.RevisionNumber, newTagRevision.TagID))
            {
                // Availability is asked for the pair of revision number and tag ID, and it is
                // checked even when ignoreInvalid is true.
                throw new Exception("DatabaseUtility::AddTagRevision - the tag revision cannot be added due to an unavailable tag revision number of " + newTagRevision.RevisionNumber + ".");
            }

            // get a connection
            OracleConnection connection = ConnectToRCM();

            // execute the insert query
            StringBuilder query = new StringBuilder();
            // The statement built below matches IMPORTONLY_AddTagRevision column for column; the
            // two methods differ only in the checks above, so a schema change must be made in
            // both.
            try
            {
                query.Append("insert into \"TAG_REVISION\" (");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Revision_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Tag_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.MELRADEX_Rev_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_No.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_Desc.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_Date.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Approved_Date.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Forecast_Date.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Construction_Date.ToString() + ",");
                query.Append("\"" + DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Comment.ToString() + "\",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.MELRADEX_User_Name.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.User_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Last_Edit.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Last_Edit_ID.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Deleted.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Ignore_Audit.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Job_Number.ToString() + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.ENG_PROJ_ID.ToString());
                query.Append(") values (");
                query.Append("'" + EscapeSqlText(newTagRevision.RevisionID.ToString()) + "',");
                query.Append("'" + EscapeSqlText(newTagRevision.TagID.ToString()) + "',");
                query.Append("'" + EscapeSqlText(newTagRevision.MELRADEXRevisionID.ToString()) + "',");
                query.Append("'" + EscapeSqlText(newTagRevision.RevisionNumber.ToString()) + "',");
                query.Append("'" + EscapeSqlText(newTagRevision.RevisionDescription) + "',");
                query.Append(DateValue(newTagRevision.RevisionDate, RCM_Make) + ",");
                query.Append(DateValue(newTagRevision.ApprovedDate, RCM_Make) + ",");
                query.Append(DateValue(newTagRevision.ForecastDate, RCM_Make) + ",");
                query.Append(DateValue(newTagRevision.ConstructionDate, RCM_Make) + ",");
                query.Append(DbBlob(newTagRevision.Comment, RCM_Make) + ",");
                query.Append("'" + EscapeSqlText(newTagRevision.MELRADEXUserID.ToString()) + "',");
                query.Append("'" + EscapeSqlText(newTagRevision.UserID.ToString()) + "',");
                query.Append(DateValue(DateTime.Now, RCM_Make) + ",");
                query.Append("'" + EscapeSqlText(newTagRevision.LastEditUserID.ToString()) + "',");
                query.Append("'N',"); // default is not deleted
                query.Append("'0',"); // don't ignore it
                query.Append("'" + EscapeSqlText(newTagRevision.JobNumber.ToString()) + "',");
                query.Append("'" + EscapeSqlText(newTagRevision.ProjectID.ToString()) + "'");
                query.Append(")");
                ExecuteNonQuery(query.ToString(), connection);
            }
            catch (Exception ex)
            {
                throw new Exception("DatabaseUtility::AddTagRevision - could not add tag revision to RCM database. " + ex.Message + " \n\r" + query);
            }
        }

        /// <summary>
        /// This function will update an existing tag revision row in the database with new information.  It does not
        /// create duplicates.
        /// </summary>
        /// <param name="tagRevision"></param>
        public static void UpdateTagRevision(TagRevision tagRevision)
        {
            // make sure this tag revision number is valid
            if (!BeaconRCM.DatabaseUtility.RevisionIsValid(tagRevision.RevisionNumber))
            {
                // Unlike the name check in UpdateTag, the validity check runs even when the number
                // is unchanged, and there is no option to skip it.
                throw new Exception("The tag revision cannot be updated due to an invalid tag revision number of " + tagRevision.RevisionNumber + ".");
            }

            // make sure the tag revision number is unique (stored one doesn't matter)
            TagRevision storedRevision = GetTagRevision(tagRevision.RevisionID);
            // Comparing with the stored row lets a revision keep its own number. Only a change
            // from one number to another requires the new number to be available on the revision's
            // tag.
            if (storedRevision.RevisionNumber != tagRevision.RevisionNumber)
            {
                // check to make sure this tag revision number is unique
                if (!TagRevisionIsAvailable(tagRevision.RevisionNumber, tagRevision.TagID))
                {
                    throw new Exception("The tag revision cannot be added due to an unavailable tag revision number of " + tagRevision.RevisionNumber + ".");
                }
            }

            // get a connection
            OracleConnection connection = ConnectToRCM();

            // execute the update query
            StringBuilder query = new StringBuilder();
            try
            {
                // Every column except Revision_ID is rewritten, and Revision_ID is the key in the
                // where clause. Unlike the insert, Deleted comes from BooleanValue on IsDeleted,
                // and Ignore_Audit is written unquoted from the object. Last_Edit uses Oracle's
                // SYSDATE, so the timestamp comes from the database server's clock rather than
                // this process.
                query.Append("update \"TAG_REVISION\" set ");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Tag_ID.ToString() + "=");
                query.Append("'" + EscapeSqlText(tagRevision.TagID.ToString()) + "',");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.MELRADEX_Rev_ID.ToString() + "=");
                query.Append("'" + EscapeSqlText(tagRevision.MELRADEXRevisionID.ToString()) + "',");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_No.ToString() + "=");
                query.Append("'" + EscapeSqlText(tagRevision.RevisionNumber.ToString()) + "',");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_Desc.ToString() + "=");
                query.Append("'" + EscapeSqlText(tagRevision.RevisionDescription) + "',");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_Date.ToString() + "=");
                query.Append(DateValue(tagRevision.RevisionDate, RCM_Make) + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Approved_Date.ToString() + "=");
                query.Append(DateValue(tagRevision.ApprovedDate, RCM_Make) + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Forecast_Date.ToString() + "=");
                query.Append(DateValue(tagRevision.ForecastDate, RCM_Make) + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Construction_Date.ToString() + "=");
                query.Append(DateValue(tagRevision.ConstructionDate, RCM_Make) + ",");
                query.Append("\"" + DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Comment.ToString() + "\"=");
                query.Append(DbBlob(tagRevision.Comment, RCM_Make) + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.MELRADEX_User_Name.ToString() + "=");
                query.Append("'" + EscapeSqlText(tagRevision.MELRADEXUserID.ToString()) + "',");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Deleted.ToString() + "=");
                query.Append("" + BooleanValue(tagRevision.IsDeleted, RCM_Make) + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.User_ID.ToString() + "=");
                query.Append("'" + EscapeSqlText(tagRevision.UserID.ToString()) + "',");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Last_Edit.ToString() + "=");
                query.Append("SYSDATE,");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Last_Edit_ID.ToString() + "=");
                query.Append("'" + EscapeSqlText(tagRevision.LastEditUserID.ToString()) + "',");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Ignore_Audit + "=");
                query.Append("" + tagRevision.IgnoreAudit + ",");
                query.Append(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Job_Number.ToString() + "=");
                query.Append("'" + EscapeSqlText(tagRevision.JobNumber.ToString()) + "',");
                query.Append(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.ENG_PROJ_ID.ToString() + "=");
                query.Append("'" + EscapeSqlText(tagRevision.ProjectID.ToString()) + "'");
                query.Append(" where " + DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Revision_ID.ToString());
                query.Append(" = '" + EscapeSqlText(tagRevision.RevisionID.ToString()) + "'");
                ExecuteNonQuery(query.ToString(), connection);
            }
            catch (Exception ex)
            {
                // This message carries only the driver message, without the statement text that
                // the other wrappers in this file include.
                throw new Exception("DatabaseUtility::UpdateTagRevision - could not update tag revision to RCM database. " + ex.Message + " \n\r");
            }
        }

        /// <summary>
        /// Loads the revision, turns the state string into the IsDeleted flag, and saves through
        /// UpdateTagRevision. That save reruns the revision-number validity check and rewrites
        /// every column of the row.
        /// </summary>
        public static void SetTagRevisionDeletedState(int tagRevID, string state)
        {
            // update the deleted state of the tag revision
            TagRevision tagRev = DatabaseUtility.GetTagRevision(tagRevID);
            // The same helper name appears in UpdateTagRevision, where it turns IsDeleted back
            // into the SQL value written to the Deleted column.
            tagRev.IsDeleted = BooleanValue(state, RCMmake);
            tagRev.LastEdit = DateTime.Now;
            DatabaseUtility.UpdateTagRevision(tagRev);
        }
        #endregion

        #region User Functions
        /// <summary>
        /// Builds a User with MELRADEXId 0 and the given name, inserts a row from it, and returns
        /// that same object. Nothing is read back after the insert, so any ID the database assigns
        /// is not on the returned user.
        /// </summary>
        public static User AddMELRADEXUser(string newUserName)
        {
            User result = new User();
            result.MELRADEXId = 0;
            result.InUserName = newUserName;

            if (result != null)
            {
                // add the row to the MELRADEX_USER table
                string query = "insert into \"MELRADEX_USER\" (" +
                DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.MELRADEX_ID.ToString() + "," +
                DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.In_User_Name.ToString() + "," +
                DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.In_User_Note.ToString() + ") values (" +
                result.MELRADEXId.ToString() + "," +
                DatabaseUtility.DbStringModify(result.InUserName) + "," +
                DatabaseUtility.DbBlob(result.InUserNote, RCM_Make) + ")";

                // The statement is complete before the connection opens; the catch wraps only
                // failures from running it, adding the user name to the message.
                OracleConnection connection = ConnectToRCM();
                try
                {
                    ExecuteNonQuery(query, connection);
                }
                catch (Exception ex)
                {
                    throw new Exception("DatabaseUtility::AddMELRADEXUser - could not create the user " + newUserName + " in the RCM database.   " + ex.Message);
                }
            }
            else
            {
                throw new Exception("DatbaseUtility::AddMELRADEXUser - user object is null. This should never happen.");
            }

            return result;
        }

        /// <summary>
        /// Writes the ID, name and note for the row whose MELRADEX_User_ID equals
        /// user.MELRADEXUserName. ParseMELRADEXUser fills that property from the same column, so a
        /// user loaded by either GetMELRADEXUser call can be passed here. The value is placed
        /// unquoted, as a number.
        /// </summary>
        public static void UpdateMELRADEXUser(User user)
        {
            string query = "update \"MELRADEX_USER\" set " +
                DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.MELRADEX_ID.ToString() + " = " + user.MELRADEXId.ToString() + "," +
                DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.In_User_Name.ToString() + " = " + DatabaseUtility.DbStringModify(user.InUserName) + "," +
                DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.In_User_Note.ToString() + " = " + DatabaseUtility.DbBlob(user.InUserNote, RCM_Make) + " where " +
                DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.MELRADEX_User_ID + " = " + user.MELRADEXUserName.ToString();

            OracleConnection connection = ConnectToRCM();
            try
            {
                ExecuteNonQuery(query, connection);
            }
            catch (Exception ex)
            {
                throw new Exception("DatabaseUtility::UpdateMELRADEXUser - could not update the user with id " + user.MELRADEXUserName.ToString() + " in the RCM database - " + ex.Message);
            }
        }

        // the caller must close the datareader!!
        private static User ParseMELRADEXUser(OracleDataReader dataRow)
        {
            // Reads the current row of an already opened reader, so Read must have returned true
            // first. MELRADEX_User_ID feeds both MELRADEXUserName and ID, so the two hold the same
            // number. Username is left unset here for each GetMELRADEXUser overload to fill.
            User result = new User();

            result.MELRADEXUserName = DbInt(dataRow, DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.MELRADEX_User_ID.ToString());
            result.MELRADEXId = DbInt(dataRow, DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.MELRADEX_ID.ToString());
            result.ID = DbInt(dataRow, DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.MELRADEX_User_ID.ToString());
            result.InUserName = DbString(dataRow, DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.In_User_Name.ToString());
            result.InUserNote = DbBlob(dataRow, DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.In_User_Note.ToString());

            return result;
        }

        /// <summary>
        /// This function looks up the contents of a row in the RCM database by the user's name
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public static User GetMELRADEXUser(string username)
        {
            // construct the query
            string query = "select * from MELRADEX_USER where upper(" +
            DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.In_User_Name.ToString() + ") = upper(" +
            "'" + EscapeSqlText(username) + "')";

            // Both sides go through upper, so the match ignores case, e.g. "jsmith" finds a row
            // stored as "JSMITH". Only the first matching row is read.
            OracleConnection connection = ConnectToRCM();
            OracleDataReader user = ExecuteQuery(query, connection);

            // parse the data reader
            User result = null;
            // A missing name throws here, unlike the numeric overload, which logs and returns
            // null.
            if (user.Read())
            {
                // Data is accessible through the DataReader object here.
                result = ParseMELRADEXUser(user);
                // Username keeps the spelling the caller passed, not the stored InUserName.
                result.Username = username;
            }
            else
            {
                throw new Exception("DatabaseUtility::GetMELRADEXUser - could not find a user with the name " + username + " in the RCM database.");
            }
            user.Close();

            // return the result
            return result;
        }

        /// <summary>
        /// This function looks up the contents of a row in the RCM database by the user's ID
        /// </summary>
        /// <param name="MELRADEXUserID"></param>
        /// <returns></returns>
        public static User GetMELRADEXUser(int MELRADEXUserID)
        {
            // construct the query
            string query = "select * from \"MELRADEX_USER\" where " +
            DatabaseUtilityConstant.MELRADEXUserTableColumnNameRCM.MELRADEX_User_ID + " = " +
            MELRADEXUserID.ToString();

            // parse the data reader
            User result = null;
            // Any failure, including a connection or query error, is logged through BeaconLogger
            // and swallowed, so a null result can mean either no such user or a database error.
            try
            {
                OracleConnection connection = ConnectToRCM();
                OracleDataReader user = ExecuteQuery(query, connection);
                if (user.Read())
                {
                    // Data is accessible through the DataReader object here.
                    result = ParseMELRADEXUser(user);
                    // Here Username is filled from the stored InUserName, since no name was passed
                    // in.
                    result.Username = result.InUserName;
                }
                user.Close();
            }
            catch (Exception ex)
            {
                TagCheckerTool.BeaconLogger.post("DatabaseUtility::GetMELRADEXUser - could not find a user with the MELRADEX User ID " + MELRADEXUserID.ToString() + " in the RCM database. Exception: " + ex.Message);
            }

            // return the result
            return result;
        }

        /// <summary>
        /// Doubles single quotes so that the text can be placed inside a quoted SQL literal.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlText(string value)
        {
            // Null stays null, which string concatenation in the callers turns into nothing.
            // Otherwise each single quote is doubled so the value stays inside its quoted literal,
            // e.g. it's becomes it''s.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region Search Functions

        /// <summary>
        /// This function searches the RCM database given a search query (done by a SearchFilter object).  The NDK holds these queries
        /// </summary>
        /// <param name="filter"></param>
        public static void SearchRCM(SearchFilter filter)
        {
            // generate the SQL
            if (filter.SQLString == null || filter.SQLString.Length == 0)
            {
                // SQL already set on the filter is reused as is; new SQL is generated only when
                // SQLString is null or empty, and the generated text is kept on the filter.
                filter.SQLString = filter.GenerateBeaconSQL();
            }

            ArrayList resultObjects = new ArrayList();
            ArrayList nameObjects = new ArrayList();
            OracleConnection connection = ConnectToRCM();
            // The reader runs the filter's SQL directly, so the row shape must match what
            // ParseRCMObject expects for the filter's class name.
            OracleDataReader resultRows = ExecuteQuery(filter.SQLString, connection);

            // parse the results
            string className = filter.ClassName();
            int i = 0;
            // Rows for which ParseRCMObject returns null are skipped, so the result list can be
            // shorter than the number of rows read.
            while (resultRows.Read())
            {
                Object result = ParseRCMObject(resultRows, className, filter.Unit);
                if (result != null)
                {
                    resultObjects.Add(result);
                }
                i++;
            }

            // store these in the array.
            searchResult = resultObjects;
            // The shared searchResult field is replaced on each search, not appended to.
            // ArrayList.Sort with no comparer needs the parsed objects to be comparable with each
            // other, or it throws.
            searchResult.Sort();
            resultRows.Close();
        }

        /// <summary>
        /// This function returns the total number of records in a beacon database given a search query filter.
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static int GetTotalRecordCount(SearchFilter filter, bool UseRCM)
        {
            //Need to fetch the total rows here so we know what the max number of records is
            int total_row_count = 0;

            // generate the SQL
            if (filter.SQLString == null || filter.SQLString.Length == 0)
            {
                // Count SQL is generated only when the filter holds none. A filter whose SQLString
                // was already set, for example by an earlier SearchRCM call, runs that text
                // unchanged, so clear it first or set it to a count query.
                if(UseRCM)
                    filter.SQLString = filter.GenerateBeaconSQLTotalRecordCount();
                else
                    filter.SQLString = filter.GenerateSPISQLTotalRecordCount();
            }

            try
            {
                // The new connection object is replaced by the RCM or the MELRADEX connection
                // depending on UseRCM; the reader below runs on whichever one was chosen.
                OracleConnection connection = new OracleConnection();
                if (UseRCM)
                {
                    connection = ConnectToRCM();
                }
                else
                {
                    connection = ConnectToMELRADEX();
                }
                OracleDataReader resultRows = ExecuteQuery(filter.SQLString, connection);

                // parse the results
                string className = filter.ClassName();
                while (resultRows.Read())
                {
                    // Each row overwrites the total with its first column, so the last row wins; a
                    // count query returns a single row, e.g. 250 gives 250. If no rows come back,
                    // the total stays 0.
                    total_row_count = Convert.ToInt32(resultRows.GetValue(0));
                }
                resultRows.Close();
            }
            catch (Exception ex)
            {
                // The wrapped message includes the original stack trace as text, because the
                // original exception is not kept as an inner exception.
                throw new Exception("DatabaseUtility::GetRCMTotalRecordCount - Error:  " + ex.Message + " trace: " + ex.StackTrace);
            }
            return total_row_count;
        }
        #endregion
    }
}
