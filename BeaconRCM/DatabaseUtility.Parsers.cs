/*
 * Turns rows from an OracleDataReader into RCM objects: loops, tags, loop, tag and strip
 * revisions, wiring panels, strips, project information and equipment codes. Each parser creates a
 * fresh object and copies columns into it through the DbInt, DbString, DbDate, DbBlob and
 * DbBoolean helpers, naming each column by an enum member's string form. Several parsers then look
 * up further data for each row: project names, the MELRADEX user, and the unit, which is found
 * first by MELRADEX ID and then by plant, area and unit number. ParseMELRADEXObject picks a
 * MELRADEX-side parser from a class name string. The Compare methods then decide whether a tracked
 * RCM object and a MELRADEX object are the same item. The two BooleanValue overloads convert
 * between bool and the Oracle Y/N form.
 */
using System;

using System.Data.OracleClient;

namespace BeaconRCM
{
    public partial class DatabaseUtility
    {
        /// <summary>
        /// Builds a Loop from the reader's current row and fills Project, MELRADEXUserName and Unit
        /// through further lookups. Unlike ParseRCMTag, it returns the loop even when no unit
        /// resolves; Unit is then null and the miss is only logged.
        /// </summary>
        public static Loop ParseRCMLoop(OracleDataReader dataRow)
        {
            Loop loop = new Loop();

            // Each column name is the enum member's name exactly as written, so Loop_ID reads a
            // column named "Loop_ID". Renaming a member of LoopTableColumnNameRCM changes which
            // column every parser using it reads.
            loop.LoopID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_ID.ToString());
            // MELRADEXLoopID must be set here before the first unit lookup further down, which
            // resolves the unit from this ID.
            loop.MELRADEXLoopID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.MELRADEX_Loop_ID.ToString());
            loop.AreaName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Area.ToString());
            loop.Equipment = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Equipment.ToString());
            loop.FreeSegment = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Free_Segment.ToString());
            loop.Line = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Line.ToString());
            loop.LoopFunction = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Function.ToString());
            loop.LoopMeasuredVar = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Measured_Variable.ToString());
            loop.LoopName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Name.ToString());
            loop.LoopNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Num.ToString());
            loop.LoopPrefix = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Prefix.ToString());
            loop.LoopSuffix = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Suff.ToString());
            loop.PID = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.PID.ToString());
            loop.PlantName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Plant_Name.ToString());
            loop.UnitName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit_Name.ToString());
            // UnitNumber comes from the Unit column. Together with PlantName and AreaName it keys
            // the fallback unit lookup, so all three must be read before that lookup runs.
            loop.UnitNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit.ToString());
            loop.ProjectID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Eng_Proj_ID.ToString());
            // Runs after ProjectID is assigned and passes its decimal string, so Eng_Proj_ID 42 is
            // looked up as "42". A missing or zero ID goes in as "0".
            loop.Project = GetProjectNameByID(loop.ProjectID.ToString());
            
            // BooleanValue(string) gives true only for "Y" in either case, so "N", "" or "YES" all
            // give false. It throws for any make other than Oracle, so RCM_Make must be the Oracle
            // make for this parse to succeed.
            loop.IsWired = DatabaseUtility.BooleanValue(DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Wired.ToString()), RCM_Make);
            loop.ApprovedDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Approved_Date.ToString());
            
            loop.ForecastedImplementation = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Forecasted_Impl.ToString());
            loop.Comment = DatabaseUtility.DbBlob(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Comment.ToString());
            // The integer user ID is read through DbInt from the MELRADEX_User_Name column. The
            // user lookup below depends on this value, so this line must stay ahead of it.
            loop.MELRADEXUserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.MELRADEX_User_Name.ToString());
            loop.ConstructionDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Construction_Date.ToString());
            loop.AsBuiltDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.As_Built_Date.ToString());
            // IsApproved is derived from Deleted_State, not from ApprovedDate: a Deleted_State of
            // 0 gives true, and 1 or any other nonzero value leaves it false.
            loop.IsApproved = false;
            if (DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Deleted_State.ToString()) == 0)
            {
                loop.IsApproved = true;
            } // if (DatabaseUtility.DbInt(dataRow,DatabaseUtilityConstant.LoopTableColumnNameRCM.Deleted_State.ToString()) == 0) {
            // If the user lookup throws for any reason, the exception is swallowed and MELRADEXUserName
            // keeps its default, so the parse still returns a loop.
            try
            {
                loop.MELRADEXUserName = DatabaseUtility.GetMELRADEXUser(loop.MELRADEXUserID).Username;
            }
            catch
            {
            }
            // CreatorUserID and LastEditUserID stay plain integer IDs; unlike MELRADEXUserID, they
            // are not resolved to names here.
            loop.CreatorUserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.User_ID.ToString());
            loop.LastEdit = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Last_Edit.ToString());
            loop.LastEditUserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Last_Edit_ID.ToString());

            // IgnoreAudit is kept as the raw integer. The two flags below go through the Y/N
            // conversion instead, so those columns hold text while this one holds a number.
            loop.IgnoreAudit = DbInt(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Audit.ToString());
            loop.IgnoreRevisions = BooleanValue(DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Revision.ToString()), RCM_Make);
            loop.IgnoreNonMerged = BooleanValue(DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Non_Merged.ToString()), RCM_Make);
            // The same Deleted_State column already read for IsApproved is read again and narrowed
            // to short, so DeletedState keeps the raw code while IsApproved keeps the derived
            // flag.
            loop.DeletedState = (short)DbInt(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Deleted_State.ToString());

            loop.LastAudit = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Last_Audit.ToString());
            loop.JobNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameRCM.Job_Number.ToString());

            // The unit is resolved first through the loop's MELRADEX ID. If that fails, it is looked up
            // by plant, area and unit number, and the second lookup is what finds subunits.
            loop.Unit = MELRADEXDatabaseInterface.GetUnitFromLoop(loop.MELRADEXLoopID);
            // The fallback runs only when the ID-based lookup returns null. A non-null result from
            // the first lookup is never checked against the plant, area and unit fields.
            if (loop.Unit == null)
            {
                // This is for the subunits.
                loop.Unit = MELRADEXDatabaseInterface.GetUnit(loop.PlantName, loop.AreaName, loop.UnitNumber);
            } // if (loop.Unit == null ) {
            // Reaching this point means both lookups returned null. Each logger call sits inside
            // the try, so a failure while logging is swallowed and the loop is still returned.
            if (loop.Unit == null)
            {
                try
                {
                    TagCheckerTool.BeaconLogger.post("DatabaseUtility.ParseRCMLoop(): No valid Unit found for Loop '" + loop.LoopID + "'");
                    TagCheckerTool.BeaconLogger.post(" For plant:" + loop.PlantName);
                    TagCheckerTool.BeaconLogger.post(" For area:" + loop.AreaName);
                    TagCheckerTool.BeaconLogger.post(" For unit:" + loop.UnitNumber);
                }
                catch
                {
                } // try
            } // if (loop.Unit == null) {
            // The loop is returned with Unit possibly null. Callers that need a unit must check
            // for it themselves.
            return loop;
        } // ParseRCMLoop(OracleDataReader dataRow) 

        /// <summary>
        /// Delegates to the one-argument parser, so every rule there applies here, including its
        /// null return when no unit resolves. The null check below keeps that case from throwing.
        /// </summary>
        public static Tag ParseRCMTag(OracleDataReader dataRow, Unit unit)
        {
            Tag tag = ParseRCMTag(dataRow);

            // ParseRCMTag returns null for a tag with no unit; SearchRCM skips such a result.
            if (tag != null && tag.Unit == null)
            {
                tag.Unit = unit;
            }
            return tag;
        } // ParseRCMTag(OracleDataReader dataRow, Unit unit)

        /// <summary>
        /// Builds a Tag from the reader's current row. It returns null instead of a tag whenever
        /// neither unit lookup finds a unit, so callers must handle null.
        /// </summary>
        public static Tag ParseRCMTag(OracleDataReader dataRow)
        {
            Tag tag = new Tag();

            tag.TagID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_ID.ToString());
            // MELRADEXTagID drives the first unit lookup below. CompareTag also uses it as the
            // tracked side's key, where 0 means the tag is not linked.
            tag.MELRADEXTagID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_Cmpnt_ID.ToString());
            tag.LoopID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_ID.ToString());
            tag.AreaName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Area.ToString());
            tag.ComponentNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Num.ToString());
            tag.ComponentPrefix = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Component_Prefix.ToString());
            tag.ComponentSuffix = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Cmpnt_Suff.ToString());
            tag.Equipment = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Equipment.ToString());
            tag.FreeSegment = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Free_Segment.ToString());
            tag.InstrumentType = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Inst_Type_Name.ToString());
            tag.Line = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Line.ToString());
            tag.LoopFunction = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Function.ToString());
            tag.LoopMeasuredVar = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Measured_Var.ToString());
            tag.LoopNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Number.ToString());
            tag.LoopParameterArea = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Parameter_Area.ToString());
            tag.LoopSuffix = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Loop_Suffix.ToString());
            tag.PID = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.PID.ToString());
            tag.PlantName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Plant_Name.ToString());
            tag.TagNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Tag_Number.ToString());
            tag.UnitName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Unit_Name.ToString());
            tag.UnitNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Unit.ToString());
            tag.ApprovedDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Approved_Date.ToString());
            tag.Comment = DatabaseUtility.DbBlob(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Comment.ToString());

            tag.UserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.User_ID.ToString());
            tag.LastEdit = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Edit.ToString());
            tag.LastEditUserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Edit_ID.ToString());

            tag.IgnoreAudit = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Ignore_Audit.ToString());
            // The Deleted column is kept as a short code. IsApproved for tags does not depend on
            // it and is set unconditionally at the end.
            tag.DeletedState = (short)DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Deleted.ToString());

            tag.LastAudit = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Last_Audit.ToString());
            tag.MELRADEXProjectID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_Project_ID.ToString());
            // The integer read of MELRADEX_Project_ID picks the path. When it gives 0, the same
            // column is read again as text and used as the project name. Any other value, for
            // example 17, is resolved through GetProjectName(17).
            if (tag.MELRADEXProjectID == 0)
            {
                tag.MELRADEXProject = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_Project_ID.ToString());
            }
            else
            {
                tag.MELRADEXProject = MELRADEXDatabaseInterface.GetProjectName(tag.MELRADEXProjectID);
            }

            tag.JobNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Job_Number.ToString());
            
            // The MELRADEX user ID is read from the MELRADEX_User_Name column as an integer.
            // Unlike ParseRCMLoop, no user name lookup follows for tags.
            tag.MELRADEXUserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.MELRADEX_User_Name.ToString());

            // Lookup order matches ParseRCMLoop: first by MELRADEX component ID, then by plant, area
            // and unit number.
            tag.Unit = MELRADEXDatabaseInterface.GetUnitFromTag(tag.MELRADEXTagID);
            // The fallback by plant, area and unit number uses fields read above. It runs only
            // when the component ID lookup returned null.
            if (tag.Unit == null)
            {
                tag.Unit = MELRADEXDatabaseInterface.GetUnit(tag.PlantName, tag.AreaName, tag.UnitNumber);
            } // if (tag.Unit == null ) {
            // Both lookups missed. Logging errors are swallowed, and the whole tag is then
            // discarded.
            if (tag.Unit == null)
            {
                try
                {
                    TagCheckerTool.BeaconLogger.post("DatabaseUtility.ParseRCMTag(): No valid Unit found for Tag '" + tag.TagID + "'");
                    TagCheckerTool.BeaconLogger.post(" For plant:" + tag.PlantName);
                    TagCheckerTool.BeaconLogger.post(" For area:" + tag.AreaName);
                    TagCheckerTool.BeaconLogger.post(" For unit:" + tag.UnitNumber);
                }
                catch
                {
                } // try
                // Everything parsed so far is dropped. The date fields below are only read for
                // tags whose unit resolved.
                return null;
            } // if (tag.Unit == null) {

            tag.IFCDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.As_Built_Date.ToString());
            tag.ConstructionDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.Construction_Date.ToString());
            tag.AsBuiltDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.TagTableColumnNameRCM.As_Built_Date.ToString());
            // Every tag that reaches this line is marked approved, whatever its Deleted code or
            // ApprovedDate holds.
            tag.IsApproved = true;
            return tag;
        } // public static Tag ParseRCMTag(OracleDataReader dataRow) {

        /// <summary>
        /// Maps a loop revision row column by column. It does no unit or user lookups; only the
        /// project name is fetched.
        /// </summary>
        public static LoopRevision ParseRCMLoopRevision(OracleDataReader dataRow)
        {
            LoopRevision loopRevision = new LoopRevision();
            loopRevision.RevisionID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Revision_ID.ToString());
            loopRevision.LoopID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Loop_ID.ToString());
            // MELRADEXRevisionID is the tracked side's key in CompareLoopRevision, where 0 means
            // the revision is not linked.
            loopRevision.MELRADEXRevisionID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.MELRADEX_Rev_ID.ToString());
            loopRevision.RevisionNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_No.ToString());
            loopRevision.RevisionDescription = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_Desc.ToString());
            loopRevision.RevisionDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_Date.ToString());
            loopRevision.ApprovedDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Approved_Date.ToString());
            loopRevision.ForecastDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Forecast_Date.ToString());
            loopRevision.ConstructionDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Construction_Date.ToString());
            loopRevision.Comment = DatabaseUtility.DbBlob(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Comment.ToString());
            loopRevision.MELRADEXUserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.MELRADEX_User_Name.ToString());
            loopRevision.UserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.User_ID.ToString());
            loopRevision.LastEdit = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Last_Edit.ToString());
            loopRevision.LastEditUserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Last_Edit_ID.ToString());
            // Revisions carry deletion as a bool through DbBoolean, while loops, tags, panels and
            // strips keep a numeric DeletedState.
            loopRevision.IsDeleted = DatabaseUtility.DbBoolean(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Deleted.ToString());
            loopRevision.ProjectID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.ENG_PROJ_ID.ToString());
            loopRevision.IgnoreAudit = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Ignore_Audit.ToString());

            loopRevision.JobNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Job_Number.ToString());
            // Must follow the ProjectID assignment, because the name is looked up from that ID's
            // decimal string.
            loopRevision.Project = GetProjectNameByID(loopRevision.ProjectID.ToString());
            return loopRevision;
        } // public static LoopRevision ParseRCMLoopRevision(OracleDataReader dataRow) {

        /// <summary>
        /// Mirrors ParseRCMLoopRevision for tag revisions, using the tag revision column enum and
        /// the same project name lookup from ENG_PROJ_ID.
        /// </summary>
        public static TagRevision ParseRCMTagRevision(OracleDataReader dataRow)
        {
            TagRevision tagRevision = new TagRevision();
            tagRevision.RevisionID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Revision_ID.ToString());
            tagRevision.TagID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Tag_ID.ToString());
            // MELRADEXRevisionID is the key that CompareTagRevision matches against a MELRADEX
            // revision's RevisionID.
            tagRevision.MELRADEXRevisionID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.MELRADEX_Rev_ID.ToString());
            tagRevision.RevisionNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_No.ToString());
            tagRevision.RevisionDescription = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_Desc.ToString());
            tagRevision.RevisionDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_Date.ToString());
            tagRevision.ApprovedDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Approved_Date.ToString());
            tagRevision.ForecastDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Forecast_Date.ToString());
            tagRevision.ConstructionDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Construction_Date.ToString());
            tagRevision.Comment = DatabaseUtility.DbBlob(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Comment.ToString());
            tagRevision.MELRADEXUserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.MELRADEX_User_Name.ToString());
            tagRevision.UserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.User_ID.ToString());
            tagRevision.LastEdit = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Last_Edit.ToString());
            tagRevision.LastEditUserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Last_Edit_ID.ToString());
            tagRevision.IsDeleted = DatabaseUtility.DbBoolean(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Deleted.ToString());
            tagRevision.ProjectID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.ENG_PROJ_ID.ToString());
            tagRevision.IgnoreAudit = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Ignore_Audit.ToString());
            tagRevision.JobNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Job_Number.ToString());
            // Looked up from the ProjectID assigned just above, so those two lines must stay in
            // this order.
            tagRevision.Project = GetProjectNameByID(tagRevision.ProjectID.ToString());

            return tagRevision;
        } // public static TagRevision ParseRCMTagRevision(OracleDataReader dataRow) {

        /// <summary>
        /// Maps a panel row. Project is read straight from the Project column as text, not resolved
        /// from an ID, and no lookups run.
        /// </summary>
        public static WiringPanel ParseRCMPanel(OracleDataReader dataRow)
        {
            WiringPanel panel = new WiringPanel();
            
            // PanelID is the RCM key, while MELRADEXPanelID holds the linked MELRADEX panel's ID.
            panel.PanelID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.PanelTableRCM.Panel_ID.ToString());
            panel.MELRADEXPanelID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.PanelTableRCM.MELRADEX_Panel_ID.ToString());
            panel.PanelName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.PanelTableRCM.Panel_Name.ToString());
            panel.Category = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.PanelTableRCM.CATEGORY.ToString());
            panel.Project = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.PanelTableRCM.Project.ToString());
            panel.ApprovedDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.PanelTableRCM.Approved_Date.ToString());
            panel.Comment = DatabaseUtility.DbBlob(dataRow, DatabaseUtilityConstant.PanelTableRCM.COMMENT.ToString());

            panel.IgnoreAudit = DbInt(dataRow, DatabaseUtilityConstant.PanelTableRCM.Ignore_Audit.ToString());
            panel.DeletedState = (short)DbInt(dataRow, DatabaseUtilityConstant.PanelTableRCM.Deleted_State.ToString());
            panel.LastAudit = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.PanelTableRCM.Last_Audit.ToString());

            return panel;
        } // public static WiringPanel ParseRCMPanel(OracleDataReader dataRow) {

        /// <summary>
        /// Maps a strip row without further lookups. Like panels, Project is taken as stored text.
        /// </summary>
        public static Strip ParseRCMStrip(OracleDataReader dataRow)
        {
            Strip strip = new Strip();

            strip.StripID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.StripTableRCM.Strip_ID.ToString());
            strip.MELRADEXStripID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.StripTableRCM.MELRADEX_Strip_ID.ToString());
            strip.StripName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.StripTableRCM.Strip_Name.ToString());
            strip.Category = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.StripTableRCM.CATEGORY.ToString());
            // PanelID is copied as an integer exactly as stored in the strip row.
            strip.PanelID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.StripTableRCM.Panel_ID.ToString());
            strip.Project = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.StripTableRCM.Project.ToString());
            strip.ApprovedDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.StripTableRCM.Approved_Date.ToString());
            strip.Comment = DatabaseUtility.DbBlob(dataRow, DatabaseUtilityConstant.StripTableRCM.COMMENT.ToString());

            strip.LastEdit = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.StripTableRCM.Last_Audit.ToString());
            strip.IgnoreAudit = DbInt(dataRow, DatabaseUtilityConstant.StripTableRCM.Ignore_Audit.ToString());
            strip.DeletedState = (short)DbInt(dataRow, DatabaseUtilityConstant.StripTableRCM.Deleted_State.ToString());
            strip.LastAudit = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.StripTableRCM.Last_Audit.ToString());

            return strip;
        } // public static Strip ParseRCMStrip(OracleDataReader dataRow) {

        /// <summary>
        /// Maps a strip revision row. The project name is resolved from ENG_PROJ_ID, and ProjectID
        /// may then be replaced, as the existing comment below explains.
        /// </summary>
        public static StripRevision ParseRCMStripRevision(OracleDataReader dataRow)
        {
            StripRevision stripRevision = new StripRevision();
            
            stripRevision.RevisionID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.Revision_ID.ToString());
            stripRevision.StripID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.Strip_ID.ToString());
            stripRevision.RevisionNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.Rev_Number.ToString());
            stripRevision.RevisionDescription = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.Rev_Description.ToString());
            stripRevision.RevisionDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.Rev_Date.ToString());
            stripRevision.ApprovedDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.Approved_Date.ToString());
            stripRevision.AsBuiltDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.AsBuilt_Date.ToString());
            stripRevision.ConstructionDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.Construction_Date.ToString());
            // IFCDate, AsBuiltDate and ConstructionDate each come from their own column here.
            stripRevision.IFCDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.IFC_Date.ToString());
            stripRevision.JobNumber = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.Job_Number.ToString());
            stripRevision.Comment = DatabaseUtility.DbBlob(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.COMMENT.ToString());
            stripRevision.MELRADEXUserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.MELRADEX_User_ID.ToString());
            stripRevision.UserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.User_ID.ToString());
            stripRevision.Category = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.CATEGORY.ToString());

            stripRevision.LastEdit = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.Last_Edit.ToString());
            stripRevision.LastEditUserID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.Last_Edit_ID.ToString());
            stripRevision.ProjectID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.ENG_PROJ_ID.ToString());
            // Project must be filled before the check below, since that check resolves the
            // MELRADEX project ID from this name.
            stripRevision.Project = GetProjectNameByID(stripRevision.ProjectID.ToString());
            // Deleted comes through DbBoolean, as for the other revision types.
            stripRevision.Deleted = DatabaseUtility.DbBoolean(dataRow, DatabaseUtilityConstant.StripRevisionTableRCM.Deleted.ToString());
            // When the project name maps to MELRADEX project 0 or 1, ProjectID is replaced with the
            // tracking ID of MELRADEX project 0, so both cases end up under a single project. The name
            // lookup runs twice, once for each comparison.
            if (MELRADEXDatabaseInterface.GetProjectIDFromName(stripRevision.Project) == 1 || MELRADEXDatabaseInterface.GetProjectIDFromName(stripRevision.Project) == 0)
            {
                // GetProjectIDBySPIID(0) supplies the replacement ID, so stripRevision.ProjectID
                // no longer need match the ENG_PROJ_ID column.
                stripRevision.ProjectID = GetProjectIDBySPIID(0);
            }

            return stripRevision;
        } // public static StripRevision ParseRCMStripRevision(OracleDataReader dataRow) {

        /// <summary>
        /// Maps a project information row with no lookups. LongName and Comment are read through
        /// DbBlob, and the five dates through DbDate.
        /// </summary>
        public static ProjectInformation ParseRCMProjectInformation(OracleDataReader dataRow)
        {
            ProjectInformation projectInformation = new ProjectInformation();

            projectInformation.ID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Information_ID.ToString());
            projectInformation.ProjectName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Name.ToString());
            projectInformation.LongName = DatabaseUtility.DbBlob(dataRow, DatabaseUtilityConstant.ProjectInformationTableRCM.Long_Project_Name.ToString());
            // MELRADEXProjectID links this project record to its MELRADEX project.
            projectInformation.MELRADEXProjectID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.ProjectInformationTableRCM.MELRADEX_Project_ID.ToString());
            projectInformation.CreationDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.ProjectInformationTableRCM.Creation_Date.ToString());
            projectInformation.EngineeringEndDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.ProjectInformationTableRCM.Engineering_End_Date.ToString());
            projectInformation.ConstructionDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.ProjectInformationTableRCM.Construction_Date.ToString());
            projectInformation.AsBuiltDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.ProjectInformationTableRCM.AsBuilt_Date.ToString());
            projectInformation.ClosureDate = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.ProjectInformationTableRCM.Closure_Date.ToString());
            projectInformation.Comment = DatabaseUtility.DbBlob(dataRow, DatabaseUtilityConstant.ProjectInformationTableRCM.COMMENT.ToString());

            return projectInformation;
        }

        /// <summary>
        /// Maps an equipment code row to its numeric ID and code text.
        /// </summary>
        public static EquipmentCode ParseRCMEquipmentCode(OracleDataReader dataRow)
        {
            EquipmentCode equipmentCode = new EquipmentCode();

            equipmentCode.ID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.EquipmentCodeTableRCM.Equipment_Code_ID.ToString());
            equipmentCode.Code = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.EquipmentCodeTableRCM.Equipment_Code.ToString());

            return equipmentCode;
        }

        /// <summary>
        /// Hands the row to the matching MELRADEXDatabaseInterface parser based on className and
        /// returns the result as object, so callers must cast it.
        /// </summary>
        public static object ParseMELRADEXObject(OracleDataReader datarow, string className)
        {
            object melradexObject = null;
            // A C# string switch is an exact, case-sensitive match. "PANEL" must be all upper case
            // while the other names use the listed casing, so "Panel" or "loop" matches no case.
            switch (className)
            {
                case "Loop":
                    melradexObject = MELRADEXDatabaseInterface.ParseMELRADEXLoop(datarow);
                    break;
                case "Tag":
                    melradexObject = MELRADEXDatabaseInterface.ParseMELRADEXTag(datarow);
                    break;
                case "LoopRevision":
                    melradexObject = MELRADEXDatabaseInterface.ParseMELRADEXLoopRevision(datarow);
                    break;
                case "TagRevision":
                    melradexObject = MELRADEXDatabaseInterface.ParseMELRADEXTagRevision(datarow);
                    break;
                case "PANEL":
                    melradexObject = MELRADEXDatabaseInterface.ParseMELRADEXPanel(datarow);
                    break;
                case "Strip":
                    melradexObject = MELRADEXDatabaseInterface.ParseMELRADEXStrip(datarow);
                    break;
                case "StripRevision":
                    melradexObject = MELRADEXDatabaseInterface.ParseMELRADEXStripRevision(datarow);
                    break;
            }
            // Null when className matched no case, or when the chosen parser itself returned null.
            return melradexObject;
        } // ParseMELRADEXObject(OracleDataReader datarow, string className)

        /// <summary>
        /// Only Loop, Tag, LoopRevision and TagRevision are compared. Any other type, such as a
        /// panel or strip, always reports no match. melradexObject must be of the same type as
        /// rcmObject, or the cast throws InvalidCastException.
        /// </summary>
        public static bool CompareObjectOfRcmAndMelradex(object rcmObject, object melradexObject)
        {
            bool bMatch = false;
            // Only rcmObject's type picks the branch. A null rcmObject fails every is test, so the
            // result is false without melradexObject being touched.
            if (rcmObject is Loop)
            {
                bMatch = CompareLoop((Loop)rcmObject, (Loop)melradexObject);
            }
            else if (rcmObject is Tag)
            {
                bMatch = CompareTag((Tag)rcmObject, (Tag)melradexObject);
            }
            else if (rcmObject is LoopRevision)
            {
                bMatch = CompareLoopRevision((LoopRevision)rcmObject, (LoopRevision)melradexObject);
            }
            else if (rcmObject is TagRevision)
            {
                bMatch = CompareTagRevision((TagRevision)rcmObject, (TagRevision)melradexObject);
            }
            return bMatch;
        } // CompareObjectOfRcmAndMelradex(object rcmObject, object melradexObject)

        /// <summary>
        /// Delegates entirely to Loop.CompareTo and treats 0 as a match. Unlike the tag and
        /// revision comparisons, no linked-ID check is made here.
        /// </summary>
        public static bool CompareLoop(Loop rcmLoop, Loop melradexLoop)
        {
            bool bmatch = false;
            // Any nonzero CompareTo result, whether negative or positive, counts as no match.
            if (rcmLoop.CompareTo(melradexLoop) == 0)
            {
                bmatch = true;
            } //  if (rcmLoop.CompareTo(melradexLoop) == 0) {
            return bmatch;
        } // CompareLoop(Loop rcmLoop, Loop melradexLoop)

        /// <summary>
        /// Tags match by identity, not by content. The tracked tag's stored MELRADEX component ID is
        /// compared with the source tag's own TagID. For example, tracked MELRADEXTagID 4711 and source
        /// TagID 4711 match. A tracked MELRADEXTagID of 0 means the tag was never linked, so it never
        /// matches, even against a source TagID of 0.
        /// </summary>
        public static bool CompareTag(Tag rcmTag, Tag melradexTag)
        {
            bool bMatch = false;
            // The two sides use different properties: the tracked tag's MELRADEXTagID against the
            // source tag's TagID.
            int rcmId, melradexId;
            rcmId = rcmTag.MELRADEXTagID;
            // melradexTag must be non-null, because its TagID is read directly.
            melradexId = melradexTag.TagID;
            // The 0 guard is on the tracked side only. Tracked 0 against source 0 gives false,
            // while tracked 9 against source 9 gives true.
            if (rcmId != 0)
            {
                if (rcmId == melradexId)
                {
                    bMatch = true;
                } // If component ids are the same, then they are the same.
            } // if (rcmId != 0) {
            return bMatch;
        } // CompareTag(Tag rcmTag, Tag melradexTag)

        /// <summary>
        /// Same identity rule as CompareTag. The tracked MELRADEXRevisionID is compared with the source
        /// RevisionID, and 0 on the tracked side never matches.
        /// </summary>
        public static bool CompareLoopRevision(LoopRevision rcmLoopRevision, LoopRevision melradexLoopRevision)
        {
            bool bMatch = false;
            int rcmRevisionId, melradexRevisionId;
            rcmRevisionId = rcmLoopRevision.MELRADEXRevisionID;
            melradexRevisionId = melradexLoopRevision.RevisionID;
            // Tracked MELRADEXRevisionID 0 short-circuits to false before any comparison.
            if (rcmRevisionId != 0)
            {
                if (rcmRevisionId == melradexRevisionId)
                {
                    bMatch = true;
                } // If component ids are the same, then they are the same.
            } // if (rcmRevisionId != 0) {
            return bMatch;
        } // CompareLoopRevision(LoopRevision rcmLoopRevision, LoopRevision melradexLoopRevision)

        /// <summary>
        /// Uses the same rule as CompareLoopRevision: the tracked MELRADEXRevisionID must be
        /// nonzero and equal to the source RevisionID. For example, 12 against 12 matches, and 0
        /// against 0 does not.
        /// </summary>
        public static bool CompareTagRevision(TagRevision rcmTagRevision, TagRevision melradexTagRevision)
        {
            bool bMatch = false;
            int rcmRevisionId, melradexRevisionId;
            rcmRevisionId = rcmTagRevision.MELRADEXRevisionID;
            melradexRevisionId = melradexTagRevision.RevisionID;
            // The tracked revision counts as unlinked when its MELRADEXRevisionID is 0, so no
            // match is possible.
            if (rcmRevisionId != 0)
            {
                if (rcmRevisionId == melradexRevisionId)
                {
                    bMatch = true;
                } // If component ids are the same, then they are the same.
            } // if (rcmRevisionId != 0) {
            return bMatch;
        } // CompareTagRevision(TagRevision rcmTagRevision, TagRevision melradexTagRevision)

        /// <summary>
        /// Produces a quoted literal ready to place in SQL text: true gives 'Y' with the single
        /// quotes, and false gives 'N'. Any make other than Oracle throws.
        /// </summary>
        public static string BooleanValue(bool bValue, DatabaseUtilityConstant.DatabaseMake database)
        {
            switch (database)
            {
                case DatabaseUtilityConstant.DatabaseMake.Oracle:
                    {
                        if (bValue == true)
                        {
                            // The quotes are part of the returned string. Passing it back into the
                            // string overload gives false, because "'Y'" is not "Y".
                            return "'Y'";
                        }
                        else
                        {
                            return "'N'";
                        } // else
                    }
                default:
                    {
                        // The message names the unsupported case. Adding another database make
                        // means adding a case to both overloads.
                        throw new Exception("DatabaseUtility::BooleanValue has not been implemented for non-Oracle databases.");
                    }
            } // switch (database)
        }// BooleanValue(bool bValue, Database database)

        /// <summary>
        /// Reads a stored Y/N flag: "Y" and "y" give true, and every other value gives false.
        /// sValue must be non-null because ToUpper is called on it. Makes other than Oracle throw.
        /// </summary>
        public static bool BooleanValue(string sValue, DatabaseUtilityConstant.DatabaseMake database)
        {
            switch (database)
            {
                case DatabaseUtilityConstant.DatabaseMake.Oracle:
                    {
                        // ToUpper then Equals compares the whole string, so "Y " with a trailing
                        // space or "YES" gives false.
                        if (sValue.ToUpper().Equals("Y"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        } // else
                    }
                default:
                    {
                        throw new Exception("DatabaseUtility::BooleanValue has not been implemented for non-Oracle databases.");
                    }
            } // switch (database)
        }// BooleanValue(string sValue, Database database)

    } // public class DatabaseUtility
} // namespace BeaconRCM
