#region Using Statements

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;

using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Data.OleDb;

using BeaconRCM;

#endregion

namespace BeaconRCM
{
    /// <summary>
    /// MELRADEXDatabaseInterface contains all methods that will be available for MELRADEX Database Connectivity. This will interface with an
    /// interchangable database with the same schema as the main MELRADEX tables.
    /// </summary>
    public class MELRADEXDatabaseInterface
    {
        #region database connection helper utility
        /// <summary>
        /// Opens the connection in place. A null reference is replaced by a new MELRADEX connection.
        /// Failures are returned rather than thrown, and null means the connection is ready.
        /// </summary>
        private static Exception OpenConnectionParameter(ref OracleConnection connection)
        {
            // Only a Closed connection is opened; a connection in any other state, such as Open or
            // Broken, is left as it is, so the caller gets back the state it passed in.
            try
            {
                if (connection == null)
                    connection = DatabaseUtility.ConnectToMELRADEX();
                else
                    if (connection.State == ConnectionState.Closed)
                        connection.Open();
            }
            catch (Exception ex)
            {
                // The exception is returned instead of rethrown so that SetTriggers can hand it
                // back to its own caller as a value rather than as a throw.
                return ex;
            }
            return null;
        }

        /// <summary>
        /// Doubles single quotes so that a value can be placed inside a quoted SQL string literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Each single quote becomes two, so A'B becomes A''B and stays inside its quoted
            // literal; a null argument comes back as null, which string concatenation then inserts
            // as nothing.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region private methods

        #region MELRADEX .NET Objects Native Parsing

        /// <summary>
        /// Parses an MELRADEX Loop record.
        /// </summary>
        /// <param name="dataRow">The OracleDataReader at the appropriate record.</param>
        /// <returns>An instance of a Loop.</returns>
        public static Loop ParseMELRADEXLoop(OracleDataReader dataRow)
        {
            // The loop name is read first because LoopUtility.ParseName needs it together with the
            // resolved Unit to split it into its name parts.
            string loopName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameMELRADEX.LOOP_NAME.ToString(), 10);
            int unitID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.LoopTableColumnNameMELRADEX.UNIT_ID.ToString());
            // GetUnit checks the Unit cache first and only queries MELRADEX on a miss, so many
            // loops in one unit cost a single unit query plus its naming-convention queries.
            Unit unit = GetUnit(unitID);

            // ParseName may return null for a name it cannot split; then none of the fields below
            // are set and null is returned to the caller.
            Loop loop = LoopUtility.ParseName(loopName, unit);
            if (loop != null)
            {
                // LOOP_ID must come back from the reader boxed as a decimal; a DBNull or any other
                // boxed type makes this unboxing cast throw InvalidCastException out of the
                // method.
                loop.MELRADEXLoopID = (int)((decimal)dataRow[DatabaseUtilityConstant.LoopTableColumnNameMELRADEX.LOOP_ID.ToString()]);
                // GetLoopWired opens its own connection and runs a three-table join, so each
                // parsed loop costs one extra round trip.
                loop.IsWired = GetLoopWired(loop.MELRADEXLoopID);

                loop.MELRADEXUserName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.LoopTableColumnNameMELRADEX.USER_NAME.ToString(), 7);
                loop.ProjectID = (int)DatabaseUtility.DbFloat(dataRow, DatabaseUtilityConstant.LoopTableColumnNameMELRADEX.ENG_PROJ_ID.ToString(), 32);
                try
                {
                    // A failed project lookup leaves the loop with an empty project name instead
                    // of failing the whole parse.
                    loop.Project = MELRADEXDatabaseInterface.GetProjectName(loop.ProjectID);
                }
                catch
                {
                    loop.Project = "";
                }
                // CHG_DATE becomes LastEdit; it is the same column GetChangedLoops filters on.
                loop.LastEdit = DatabaseUtility.DbDate(dataRow, DatabaseUtilityConstant.LoopTableColumnNameMELRADEX.CHG_DATE.ToString());
                // Loops read from MELRADEX always start unapproved.
                loop.IsApproved = false;
            }

            return loop;
        }

        /// <summary>
        /// Parses an MELRADEX Tag record.
        /// </summary>
        /// <param name="dataRow">The OracleDataReader at the appropriate record.</param>
        /// <returns>An instance of a Tag.</returns>
        public static Tag ParseMELRADEXTag(OracleDataReader dataRow)
        {
            // A null connection makes every lookup open its own connection, and includeBeaconInfo
            // true maps the MELRADEX loop ID onto the tool's own loop where one exists.
            return ParseMELRADEXTag(dataRow, null, true);
        }

        /// <summary>
        /// Parses an MELRADEX Tag record.
        /// </summary>
        /// <param name="dataRow">The OracleDataReader at the appropriate record.</param>
        /// <returns>An instance of a Tag.</returns>
        public static Tag ParseMELRADEXTag(OracleDataReader dataRow, OracleConnection passedConnection, bool includeBeaconInfo)
        {
            string tagName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.ComponentTableColumnNameMELRADEX.CMPNT_NAME.ToString(), 10);
            int unitID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.ComponentTableColumnNameMELRADEX.UNIT_ID.ToString());
            // When a connection is passed, it is reused for the unit lookup and for the
            // naming-convention queries PopulateUnit runs on a cache miss.
            Unit unit = GetUnit(unitID, passedConnection);

            // A null from ParseName skips the block below; the unit check at the end then turns it
            // into a null result, as traced there.
            Tag tag = TagUtility.ParseName(tagName, unit);
            if (tag != null)
            {
                // CMPNT_ID must be boxed as a decimal for this cast; any other type throws out of
                // the method.
                tag.MELRADEXTagID = (int)((decimal)dataRow[DatabaseUtilityConstant.ComponentTableColumnNameMELRADEX.CMPNT_ID.ToString()]);

                // Set to empty first so that a failed read in the try below still leaves a
                // non-null user name.
                tag.MELRADEXUserName = string.Empty;
                try
                {
                    tag.MELRADEXUserName = DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.ComponentTableColumnNameMELRADEX.USER_NAME.ToString(), 8);
                }
                catch
                { }

                // The project ID is read as a floating value and truncated to int by the cast
                // before the name lookup uses it.
                tag.MELRADEXProjectID = (int)DatabaseUtility.DbFloat(dataRow, DatabaseUtilityConstant.ComponentTableColumnNameMELRADEX.ENG_PROJ_ID.ToString(), 76);
                try
                {
                    // Uses the passed connection when given; any failure in the lookup leaves the
                    // project name empty rather than aborting the parse.
                    tag.MELRADEXProject = MELRADEXDatabaseInterface.GetProjectName(tag.MELRADEXProjectID, passedConnection);
                }
                catch
                {
                    tag.MELRADEXProject = "";
                }

                Loop loop = null;
                // Only when includeBeaconInfo is set is the MELRADEX loop ID mapped to the tool's own
                // loop ID. Otherwise, or when there is no match, the raw MELRADEX LOOP_ID is stored.
                if (includeBeaconInfo)
                    loop = DatabaseUtility.GetLoopByMELRADEXLoopID((int)(DatabaseUtility.DbFloat(dataRow, DatabaseUtilityConstant.ComponentTableColumnNameMELRADEX.LOOP_ID.ToString())));

                if (loop != null)
                    tag.LoopID = loop.LoopID;
                else
                    tag.LoopID = (int)DatabaseUtility.DbFloat(dataRow, DatabaseUtilityConstant.ComponentTableColumnNameMELRADEX.LOOP_ID.ToString(), 33);
            }
            // The Unit returned here is discarded; the call only serves as a check that plant,
            // area and unit number can be looked up without an exception. An empty UnitNumber
            // makes GetUnit return null without querying, which still passes the check.
            try
            {
                GetUnit(tag.PlantName, tag.AreaName, tag.UnitNumber, passedConnection);
            }
            catch
            {
                // Any exception in the check makes the method return null instead of the tag; when
                // ParseName returned null, reading tag.PlantName throws NullReferenceException
                // inside the try, so that case also ends here with null.
                return null;
            }
            return tag;
        }

        /// <summary>
        /// Parses an MELRADEX Loop Revision record.
        /// </summary>
        /// <param name="dataRow">The OracleDataReader at the appropriate record.</param>
        /// <returns>An instance of a LoopRevision.</returns>
        public static LoopRevision ParseMELRADEXLoopRevision(OracleDataReader dataRow)
        {
            // Each column is read in its own try so that one missing, null or mistyped column only
            // defaults that one field; the record itself is always returned.
            LoopRevision loopRevision = new LoopRevision();
            try
            {
                loopRevision.TEMPORARY_DWG_ID = (int)((decimal)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.dwg_id.ToString()]);
            }
            catch { loopRevision.RevisionID = 0; }
            try
            {
                // MELRADEXRevisionID stays 0 when rev_id is missing or not boxed as a decimal;
                // GetLoopRevisions skips records with that value.
                loopRevision.MELRADEXRevisionID = (int)((decimal)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_id.ToString()]);
            }
            catch { loopRevision.MELRADEXRevisionID = 0; }
            try
            {
                // A DBNull value cannot be cast to string, so a null rev_no falls into the catch
                // and becomes an empty string.
                loopRevision.RevisionNumber = (string)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_no.ToString()];
            }
            catch { loopRevision.RevisionNumber = ""; }
            try
            {
                // The value is turned into text and parsed back with the current culture; a DBNull
                // gives an empty string, which fails to parse and yields DateTime.MinValue.
                loopRevision.RevisionDate = Convert.ToDateTime(dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_date.ToString()].ToString());
            }
            catch { loopRevision.RevisionDate = DateTime.MinValue; }
            try
            {
                loopRevision.RevisionDescription = (string)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_desc.ToString()];
            }
            catch { loopRevision.RevisionDescription = ""; }
            try
            {
                // The query in GetChangedLoopRevisions does not select user_name, and reading an
                // absent column by name throws, so for those rows this field ends up empty.
                loopRevision.MELRADEXUserName = (string)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.user_name.ToString()];
            }
            catch { loopRevision.MELRADEXUserName = ""; }
            // Never returns null; a row where every read fails still gives a record with zero IDs,
            // empty text and DateTime.MinValue.
            return loopRevision;
        }

        /// <summary>
        /// Parses an MELRADEX Tag Revision record.
        /// </summary>
        /// <param name="dataRow">The OracleDataReader at the appropriate record.</param>
        /// <returns>An instance of a TagRevision.</returns>
        public static TagRevision ParseMELRADEXTagRevision(OracleDataReader dataRow)
        {
            // Follows the same per-field fallback pattern as ParseMELRADEXLoopRevision, so one bad
            // column never aborts the record.
            TagRevision tagRevision = new TagRevision();
            try
            {
                // Callers treat MELRADEXRevisionID 0 (the fallback here) as "no revision" and skip the
                // row.
                tagRevision.MELRADEXRevisionID = (int)((decimal)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_id.ToString()]);
            }
            catch { tagRevision.MELRADEXRevisionID = 0; }
            try
            {
                // GetChangedTagRevisions selects only four revision columns without dwg_id, so for
                // its rows this read always fails and TEMPORARY_DWG_ID is 0.
                tagRevision.TEMPORARY_DWG_ID = (int)((decimal)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.dwg_id.ToString()]);
            }
            catch { tagRevision.TEMPORARY_DWG_ID = 0; }
            try
            {
                tagRevision.RevisionNumber = (string)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_no.ToString()];
            }
            catch { tagRevision.RevisionNumber = ""; }
            try
            {
                tagRevision.RevisionDate = Convert.ToDateTime(dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_date.ToString()].ToString());
            }
            catch { tagRevision.RevisionDate = DateTime.MinValue; }
            try
            {
                tagRevision.RevisionDescription = (string)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_desc.ToString()];
            }
            catch { tagRevision.RevisionDescription = ""; }
            try
            {
                tagRevision.MELRADEXUserName = (string)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.user_name.ToString()];
            }
            catch { tagRevision.MELRADEXUserName = ""; }
            // The method never returns null, so callers that need to drop bad rows test the
            // revision ID instead.
            return tagRevision;
        }

        #region Audit Use

        /// <summary>
        /// Gets all of the loops which have associated I/O shown on a wiring design. Preferebly you would be able to get this from
        /// a query that was returned from Database Relationship Report.  Then we wouldn't require a seperate database read. Then the
        /// cross reference sheet would also be optimized because the query for loopID is embedded.  It could then be held somewhere and
        /// then cross referenced against the existing loop name for optimization.
        /// </summary>
        /// <returns>An ArrayList of ints containing Loop IDs.</returns>
        public static ArrayList GetWiredLoopIDs()
        {
            // Keeps loops whose LOOP_ID is in the nested selection of loops having at least one
            // component with a WIRE_GROUP row, and excludes LOOP_ID 0 and below.
            // ENGINEERING_PROJECT is outer-joined with Oracle's (+) syntax, so loops without a
            // project row still appear. GROUP BY lists each loop once, ordered by project, plant,
            // area, unit name and unit number.
            string sqlQuery = "SELECT \"ENGINEERING_PROJECT\".\"ENGINEER_NAME\", \"PLANT\".\"PLANT_NAME\", \"PLANT_AREA\".\"AREA_NAME\", " +
                "\"PLANT_AREA_UNIT\".\"UNIT_NAME\", \"PLANT_AREA_UNIT\".\"UNIT_ID\", \"PLANT_AREA_UNIT\".\"UNIT_NUM\", \"LOOP\".\"LOOP_NAME\", " +
                "\"LOOP\".\"LOOP_ID\" FROM \"LOOP\", \"ENGINEERING_PROJECT\", \"PLANT\", \"PLANT_AREA\", \"PLANT_AREA_UNIT\" WHERE " +
                "( engineering_project.eng_proj_id (+) = loop.eng_proj_id) and ( \"PLANT_AREA_UNIT\".\"UNIT_ID\" = \"LOOP\".\"UNIT_ID\" ) and " +
                "( \"PLANT\".\"PLANT_ID\" = \"LOOP\".\"PLANT_ID\" ) and ( \"PLANT_AREA\".\"AREA_ID\" = \"LOOP\".\"AREA_ID\" ) and ( ( \"LOOP\".\"LOOP_ID\" in " +
                "( SELECT DISTINCT \"LOOP\".\"LOOP_ID\" FROM \"LOOP\", \"COMPONENT\" WHERE ( \"COMPONENT\".\"LOOP_ID\" = \"LOOP\".\"LOOP_ID\" ) and " +
                "( ( \"LOOP\".\"LOOP_ID\" in ( SELECT \"LOOP\".\"LOOP_ID\" FROM \"COMPONENT\", \"WIRE_GROUP\", \"LOOP\" WHERE ( \"COMPONENT\".\"CMPNT_ID\" = " +
                "\"WIRE_GROUP\".\"CMPNT_ID\" ) and ( \"LOOP\".\"LOOP_ID\" = \"COMPONENT\".\"LOOP_ID\" ) )) ) )) AND ( \"LOOP\".\"LOOP_ID\" > 0 ) ) " +
                "GROUP BY \"ENGINEERING_PROJECT\".\"ENGINEER_NAME\", \"PLANT\".\"PLANT_NAME\", \"PLANT_AREA\".\"AREA_NAME\", " +
                "\"PLANT_AREA_UNIT\".\"UNIT_NAME\", \"PLANT_AREA_UNIT\".\"UNIT_ID\", \"PLANT_AREA_UNIT\".\"UNIT_NUM\", \"LOOP\".\"LOOP_NAME\", " +
                "\"LOOP\".\"LOOP_ID\" ORDER BY \"ENGINEERING_PROJECT\".\"ENGINEER_NAME\" ASC, \"PLANT\".\"PLANT_NAME\" ASC, " +
                "\"PLANT_AREA\".\"AREA_NAME\" ASC, \"PLANT_AREA_UNIT\".\"UNIT_NAME\" ASC, \"PLANT_AREA_UNIT\".\"UNIT_NUM\" ASC";
            // Holds boxed int values; only LOOP_ID is read, although the query also returns the
            // project, plant, area and unit names.
            ArrayList loopIDList = new ArrayList();
            OracleConnection connection = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader result = DatabaseUtility.ExecuteQuery(sqlQuery, connection);
            // The reader and connection are closed once the IDs are collected; callers only receive the IDs.
            if (result.HasRows)
            {
                while (result.Read())
                {
                    int loopID = DatabaseUtility.DbInt(result, "LOOP_ID");
                    loopIDList.Add(loopID);
                }
            }
            result.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref connection);

            // No matching loops give an empty list, not an exception.
            return loopIDList;
        }

        /// <summary>
        /// Gets whether or not a Loop (by LoopID) has a wiring design with I/O.
        /// </summary>
        /// <param name="loop_id">The loop ID of the Loop you are interested in.</param>
        /// <returns>True - if the Loop has an associated wiring design.  False - otherwise.</returns>
        private static bool GetLoopWired(int loop_id)
        {
            // loop_id is an int, so it goes into the query unquoted; a row exists only when a
            // component of the loop has at least one WIRE_GROUP row.
            string query = "select loop.loop_id from loop,component,wire_group where loop.loop_id = " + loop_id + " and loop.loop_id = " +
                "component.loop_id and component.cmpnt_id = wire_group.cmpnt_id";
            // Opens and releases a separate connection per call; ParseMELRADEXLoop and the GetLoop
            // methods call this once for every loop they return.
            OracleConnection connection = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, connection);

            // HasRows alone decides the answer; no row is read before the reader is closed.
            bool hasMatch = result.HasRows;
            result.Close();

            DatabaseUtility.NormallyCloseMELRADEXConnection(ref connection);
            return hasMatch;
        }

        /// <summary>
        /// Gets a Loop object from the main MELRADEX Database for a give Loop Object
        /// </summary>
        /// <param name="loop">The loop to find the corresponding MELRADEX loop</param>
        /// <returns>A Loop object representing the MELRADEX loop.</returns>
        public static Loop GetLoop(Loop loop, string project)
        {
            // The loop's name is rebuilt from its parts by LoopUtility.GetName and then searched
            // for within the named project.
            return GetLoop(LoopUtility.GetName(loop), project);
        }

        /// <summary>
        /// Gets a Loop object from the main MELRADEX Database for a give Loop Name.
        /// </summary>
        /// <param name="loopName">The name of the loop.</param>
        /// <returns>A Loop object representing the MELRADEX loop.</returns>
        public static Loop GetLoop(string loopName, string project)
        {
            // first check to see if we can find the current project ID
            int projID;
            Loop loop;
            string query;
            OracleConnection conn;
            OracleDataReader records;

            // GetProjectID returns -1 for an unknown project instead of throwing, so only real
            // errors reach this catch; an unknown project instead runs the loop query with
            // eng_proj_id -1 and normally ends in the not-found exception below.
            try
            {
                projID = MELRADEXDatabaseInterface.GetProjectID(project);
            }
            catch (Exception ex)
            {
                TagCheckerTool.BeaconLogger.post("MELRADEXDatabaseInterface::GetLoop(loopName, project) - the ID of the project " + project + " could not be obtained.  " + ex.Message + ".");
                // The failure is logged and then rethrown as a new exception carrying the original
                // message text.
                throw new Exception("MELRADEXDatabaseInterface::GetLoop(loopName, project) - the ID of the project " + project + " could not be obtained.  " + ex.Message + ".");
            }

            loop = null;
            // The name is trimmed and escaped; projID is the translated ID, so an As-Built loop is
            // searched under project 0, not 1.
            query = "SELECT * FROM loop WHERE loop_name = '" + EscapeSqlLiteral(loopName.Trim()) + "' AND eng_proj_id = " + projID.ToString();
            AuditUtility.DebugMessage = "MELRADEXDatabaseInterface:: GetLoop() - query: " + query;
            conn = DatabaseUtility.ConnectToMELRADEX();
            records = DatabaseUtility.ExecuteQuery(query, conn);
            // Only the first matching row is parsed, even if the name occurs more than once in the
            // project.
            if (records.HasRows)
            {
                records.Read();
                loop = ParseMELRADEXLoop(records);
                // ParseMELRADEXLoop already sets IsWired, so this repeats the same query.
                if (loop != null)
                    loop.IsWired = GetLoopWired(loop.MELRADEXLoopID);
            }
            else
            {
                // Reader and connection are closed before throwing, so a missing loop does not
                // keep the connection.
                records.Close();
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetLoop(string loopName, string project): Unable to locate loop with loop_name = " + loopName +
                    " in project " + project);
            }

            records.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            // Can still be null when ParseName rejects the stored loop name.
            return loop;
        }

        /// <summary>
        /// Gets all of the loops in the main MELRADEX database.
        /// </summary>
        /// <returns>An ArrayList of Loops.</returns>
        public static ArrayList GetAllLoops()
        {
            ArrayList ls = new ArrayList();
            // Reads every loop in the database; each parsed loop also adds one wiring query, so
            // the cost grows with the table size.
            string query = "SELECT * FROM loop";

            AuditUtility.DebugMessage = "MELRADEXDatabaseInterface::GetAllLoops() - Query: " + query;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);

            // The first pass only counts rows for the progress messages; the same query is then
            // run a second time to parse them.
            int attempts = 0;
            if (records.HasRows)
            {
                while (records.Read())
                {
                    attempts++;
                }
            }

            TagCheckerTool.BeaconLogger.post("Retrieving this many loops:" + attempts);

            // The total in the progress log comes from the first run, while the loop below parses
            // the rows of this second run.
            records = DatabaseUtility.ExecuteQuery(query, conn);

            int loopCnt = 0;
            if (records.HasRows)
            {
                while (records.Read())
                {
                    TagCheckerTool.BeaconLogger.post("On Loop " + loopCnt + " of " + attempts);
                    loopCnt++;

                    //Somtimes it is necessary to not include ones that error out with the ParseMELRADEXLoop() method.
                    Loop lp;
                    // Any failure on a row, including a NullReferenceException when ParseName
                    // returns null, drops that loop and moves on to the next one.
                    try
                    {
                        lp = ParseMELRADEXLoop(records);
                        lp.IsWired = GetLoopWired(lp.MELRADEXLoopID);
                        ls.Add(lp);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // An empty loop table is treated as an error and thrown, unlike a table whose rows
                // all fail to parse, which returns an empty list.
                records.Close();
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetLoops(string loopName) - unable to find any loops in the MELRADEX database.");
            }

            records.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return ls;
        }

        /// <summary>
        /// Gets all of the loops from the main MELRADEX database that have a specific Loop Name.
        /// </summary>
        /// <param name="loopName">The name of the loops you are looking for.</param>
        /// <returns>An ArrayList of Loops.</returns>
        public static ArrayList GetLoops(string loopName)
        {
            var ls = new ArrayList();
            // The name is trimmed and matched exactly; loops of every project are returned, so one
            // name can yield several loops.
            string query = "SELECT * FROM loop where loop_name = '" + EscapeSqlLiteral(loopName.Trim()) + "'";

            AuditUtility.DebugMessage = "MELRADEXDatabaseInterface::GetLoops() - Query: " + query;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);
            // There is no per-row catch, so an exception while parsing any row, including a null
            // from ParseName, ends the call with that exception.
            if (records.HasRows)
            {
                while (records.Read())
                {
                    var lp = ParseMELRADEXLoop(records);
                    lp.IsWired = GetLoopWired(lp.MELRADEXLoopID);
                    ls.Add(lp);
                }
            }
            else
            {
                // No match throws rather than returning an empty list.
                records.Close();
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetLoops(string loopName) - unable to find loops with name " + loopName + " in the MELRADEX database.");
            }

            records.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return ls;
        }

        /// <summary>
        /// Given an RCM loop object, get the associated MELRADEX Loop Object.
        /// </summary>
        /// <param name="rcmLoop">The RCM Loop for which you want the corresponding MELRADEX Loop.</param>
        /// <returns>The main MELRADEX Loop corresponding to the RCM loop.</returns>
        public static Loop GetAssociatedLoop(Loop rcmLoop)
        {
            AuditUtility.DebugMessage = "MELRADEXDatabaseInterface::GetAssociatedLoop:";
            Loop loop = null;

            if (loop != null)
            {
                return loop;
            }


            try
            {
                // Looks the loop up by its rebuilt name within its own Project; GetLoop throws for
                // a missing project or loop, and that exception becomes a null result with two
                // debug messages.
                return GetLoop(rcmLoop, rcmLoop.Project);
            }
            catch (Exception ex)
            {
                AuditUtility.DebugMessage = "Loop not found in " + rcmLoop.Project;
                AuditUtility.DebugMessage = "  Exception: " + ex.Message;

                return null;
            }
        }

        /// <summary>
        /// Gets a specific Loop by LoopID.
        /// </summary>
        /// <param name="loopID">The Loop ID of the loop you are looking for.</param>
        /// <returns>A single Loop instance.</returns>
        public static Loop GetLoop(int loopID)
        {
            Loop loop = null;

            // Zero is treated as no loop and returns null without touching the database.
            if (loopID == 0)
                return loop;

            string query = "SELECT * FROM loop where loop_id=" + loopID;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);
            // Parse failures are logged and leave the result null; the reader and connection are
            // still closed afterwards.
            try
            {
                // A missing row also returns null, without a log message.
                if (records.HasRows)
                {
                    records.Read();
                    loop = ParseMELRADEXLoop(records);
                    // If ParseMELRADEXLoop returned null, this line throws NullReferenceException,
                    // which the catch logs, and null is returned.
                    loop.IsWired = GetLoopWired(loop.MELRADEXLoopID);
                }
            }
            catch (Exception ex)
            {
                TagCheckerTool.BeaconLogger.post("MELRADEXDatabaseInterface::GetLoop(int loopID) - Unable to locate the loop with id " + loopID + " in the MELRADEX database." +
                    "Exception: " + ex.Message);
            }

            records.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return loop;
        }

        /// <summary>
        /// Gets the LoopRevisions given the name of the loop and its project.
        /// </summary>
        /// <param name="loopName">The Loop Name of the loop for which you are getting revisions.</param>
        /// <param name="project">The project of the loop for which you are getting revisions.</param>
        /// <returns>An ArrayList of LoopRevisions</returns>
        public static ArrayList GetLoopRevisions(string loopName, string project)
        {
            // GetLoop throws when the project or the loop cannot be found, and that exception
            // reaches the caller unchanged.
            Loop loop = GetLoop(loopName, project);
            return GetLoopRevisions(loop.MELRADEXLoopID);
        }

        /// <summary>
        /// Gets the LoopRevision given a Loop's MELRADEXLoopID.
        /// </summary>
        /// <param name="loopID">The Loop ID of the loop for which you are retreiving revisions.</param>
        /// <returns>An ArrayList of LoopRevision instances.</returns>
        public static ArrayList GetLoopRevisions(int loopID)
        {
            ArrayList loopRevisionList = new ArrayList();

            // Zero means no loop and gives an empty list without a query.
            if (loopID == 0)
                return loopRevisionList;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            try
            {
                //First neeed project ID
                Loop loop = null;

                try
                {
                    // GetLoop(int) opens a connection of its own; the loop is needed for the
                    // project ID and name copied into every revision below.
                    loop = GetLoop(loopID);
                }
                catch
                {
                    return loopRevisionList;
                }

                if (loop == null)
                    return loopRevisionList;
                
                int dwgID = 0;
                // Only the first LOOP_DRAWING row is read, so a loop linked to several drawings
                // reports the revisions of one of them.
                string query = "SELECT * FROM LOOP_DRAWING where loop_id=" + loopID;
                OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);
                if (records.HasRows)
                {
                    records.Read();
                    // dwg_id must be boxed as a decimal for this cast; anything else throws into
                    // the catch below.
                    dwgID = (int)((decimal)records["dwg_id"]);
                }
                else
                {
                    records.Close();
                    DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                    return loopRevisionList;        
                }

                //It takes longer to join project to revision but faster to create the rev objects once we know
                // the join is returning the right answer
                query = "SELECT * FROM revision WHERE dwg_id = " + dwgID;
                records = DatabaseUtility.ExecuteQuery(query, conn);
                
                // Every revision row of that drawing is parsed; thanks to the per-field fallbacks
                // a row never throws here.
                while (records.Read())
                {
                    LoopRevision loopRev = ParseMELRADEXLoopRevision(records);

                    // Rows whose rev_id could not be read have ID 0 and are skipped.
                    if (loopRev.MELRADEXRevisionID == 0)
                        continue;

                    // The revision row carries no project, so the project ID and name are copied
                    // from the loop.
                    loopRev.ProjectID = loop.ProjectID;
                    loopRev.Project = loop.Project;
                    if (loopRev != null)
                        loopRevisionList.Add(loopRev);
                }
                records.Close();

            }
            catch (Exception ex)
            {
                // Any failure releases the connection and is rethrown as a new exception whose
                // message embeds the original message; the original exception object is not
                // attached.
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetLoopRevisions(int) - An Error Occured:\r\n" +
                                    "    " + ex.Message);
            }

            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return loopRevisionList;

        }


        #endregion


        #region Tag Helper Methods ***************************************

        /// <summary>
        /// Gets the tags associated with a loop.
        /// </summary>
        /// <param name="loopID">Gets the Loop ID from the Loop object returned by MELRADEXDatabaseInterface.CheckLoop().</param>
        /// <returns></returns>
        public static ArrayList GetAssociatedTags(int loopID)
        {
            ArrayList tagList = new ArrayList();

            // Matches on MELRADEX's loop_id column, so loopID must be a MELRADEX LOOP_ID, not the
            // tool's own loop ID.
            string query = "SELECT * FROM component WHERE loop_id = " + loopID;
            AuditUtility.DebugMessage = "MELRADEXDatabaseInterface::GetAssociatedTags() - Query: " + query;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);
            if (records.HasRows)
            {
                while (records.Read())
                {
                    // A null from ParseMELRADEXTag is added as it is, so the list can hold null
                    // entries; an exception while parsing ends the call.
                    tagList.Add(ParseMELRADEXTag(records));
                }
            }
            records.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return tagList;
        }

        /// <summary>
        /// Gets all tags within the MELRADEX Database.
        /// </summary>
        /// <returns>An ArrayList of all tags in the database.</returns>
        public static ArrayList GetAllTags()
        {
            ArrayList tagList = new ArrayList();

            string query = "SELECT * FROM component";
            AuditUtility.DebugMessage = "MELRADEXDatabaseInterface::GetAllTags() - Query: " + query;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);

            // As in GetAllLoops, the first pass only counts rows for the log message and the query
            // is run again to parse them.
            int count = 0;
            if (records.HasRows)
            {
                while (records.Read())
                {
                    count++;
                }
            }

            TagCheckerTool.BeaconLogger.post("Retrieving this many tags:" + count);

            records = DatabaseUtility.ExecuteQuery(query, conn);

            int tagCnt = 0;
            if (records.HasRows)
            {
                while (records.Read())
                {
                    // There is no per-row catch: an exception on one component ends the call, and
                    // null tags are kept in the list.
                    Tag tag = ParseMELRADEXTag(records);
                    tagList.Add(tag);

                    tagCnt++;
                }
            }
            records.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return tagList;
        }

        public static ArrayList GetAllStrips()
        {
            ArrayList tagList = new ArrayList();

            // Every PANEL_STRIP row is read; each parsed strip also makes GetProjectNameByID open
            // a connection of its own.
            string query = "SELECT * FROM PANEL_STRIP";

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);

            while (records.Read())
            {
                // A row that fails to parse, such as one with a null ID or name column read by a
                // typed getter, is skipped silently.
                try
                {
                    Strip AStrip = ParseMELRADEXStrip(records);
                    tagList.Add(AStrip);
                }
                catch
                {
                }
            }
            records.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return tagList;
        }

        /// <summary>
        /// Gets a Tag instance based on the component ID.
        /// </summary>
        /// <param name="componentID">The Component ID of the tag you want info about.</param>
        /// <returns>An instance of a Tag.</returns>
        public static Tag GetTag(int componentID)
        {
            Tag tag = null;

            // Zero means no component and returns null without a query.
            if (componentID == 0)
            {
                return tag;
            }

            string query = "SELECT * FROM component WHERE cmpnt_id = " + componentID;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);
            // Only the first row is parsed.
            if (records.HasRows)
            {
                records.Read();
                tag = ParseMELRADEXTag(records);
            }
            else
            {
                // A missing component throws after the connection is released.
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetTag(int componentID) - Unable to locate tag with component ID " + componentID +
                    " in the MELRADEX database.");
            }

            records.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            // Can still be null when ParseMELRADEXTag rejects the row.
            return tag;
        }

        /// <summary>
        /// Gets all of the tags from the main MELRADEX database that have a specific Tag Name.
        /// </summary>
        /// <param name="tagName">The name of the tags you are looking for.</param>
        /// <returns>An ArrayList of Tags.</returns>
        public static ArrayList GetTags(string tagName)
        {
            ArrayList tagList = new ArrayList();
            // The name is escaped but not trimmed, unlike the loop lookups, so surrounding spaces
            // must match the stored value exactly.
            string query = "SELECT * FROM component where cmpnt_name = '" + EscapeSqlLiteral(tagName) + "'";

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);
            while (records.Read())
            {
                Tag tag = null;
                // Rows that throw while parsing, or parse to null, are left out instead of ending
                // the call.
                try
                {
                    tag = ParseMELRADEXTag(records);
                }
                catch
                { }

                if (tag != null)
                    tagList.Add(tag);
            }
            records.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            return tagList;
        }


        /// <summary>
        /// Gets all tags associated with a specific LoopID.
        /// </summary>
        /// <param name="loopID">The Loop ID of the loop you want Tags for.</param>
        /// <returns></returns>
        public static ArrayList GetTagsByLoopID(int loopID)
        {
            ArrayList tagList = new ArrayList();
            // Filters like GetTags but by MELRADEX loop_id; compare GetAssociatedTags, which runs
            // the same query but keeps nulls and lets exceptions through.
            string query = "SELECT * FROM component where loop_id = " + loopID;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);
            while (records.Read())
            {
                Tag tag = null;
                try
                {
                    tag = ParseMELRADEXTag(records);
                }
                catch
                { }

                if (tag != null)
                    tagList.Add(tag);
            }
            records.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            return tagList;
        }

        /// <summary>
        /// Gets a specific Tag by name.
        /// </summary>
        /// <param name="tagName">The Component Name of the tag you are looking for.</param>
        /// <returns>An instance of a Tag.</returns>
        public static Tag GetTag(string tagName)
        {
            Tag tag = null;
            // Matches the name across all projects and parses only the first row; with no ORDER
            // BY, which project's tag comes back for a shared name is not fixed.
            string query = "SELECT * FROM component where cmpnt_name = '" + EscapeSqlLiteral(tagName) + "'";

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);
            if (records.HasRows)
            {
                records.Read();
                tag = ParseMELRADEXTag(records);
            }
            else
            {
                records.Close();
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetTag(string tagName) - Unable to locate tag " + tagName +
                    " in the MELRADEX database.");
            }

            records.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return tag;
        }

        /// <summary>
        /// Gets a specific Tag by name.
        /// </summary>
        /// <param name="tag">A Beacon Tag object</param>
        /// <param name="project">The project name.</param>
        /// <returns>An instance of a Tag.</returns>
        public static Tag GetTag(Tag tag, string project)
        {
            // Rebuilds the tag's name with TagUtility.GetName and searches for it within the given
            // project.
            return GetTag(TagUtility.GetName(tag), project);

        }

        /// <summary>
        /// Gets a specific Tag by name.
        /// </summary>
        /// <param name="tagName">A String of the component name</param>
        /// <param name="project">The project name.</param>
        /// <returns>An instance of a Tag.</returns>
        public static Tag GetTag(string tagName, string project)
        {
            // A null connection makes the project, unit and tag lookups each open and release
            // their own connection.
            return GetTag(tagName, project, null);
        }

        /// <summary>
        /// Gets a specific Tag by name.
        /// </summary>
        /// <param name="tagName">A String of the component name</param>
        /// <param name="project">The project name.</param>
        /// <returns>An instance of a Tag.</returns>
        public static Tag GetTag(string tagName, string project, OracleConnection passedConnection)
        {
            Tag tag = null;

            // Everything runs inside one try, so each failure is logged once more here before
            // being rethrown.
            try
            {
                // first check to see if we can find the current project ID
                int projID;
                string query;
                OracleConnection conn;
                OracleDataReader records;
                try
                {
                    // The project lookup reuses the passed connection when one is given.
                    projID = MELRADEXDatabaseInterface.GetProjectID(project, passedConnection);
                }
                catch (Exception ex)
                {
                    TagCheckerTool.BeaconLogger.post("MELRADEXDatabaseInterface::GetTag(tagName, project) - the ID of the project " + project + " could not be obtained.");
                    throw new Exception("MELRADEXDatabaseInterface::GetTag(tagName, project) - the ID of the project " + project + " could not be obtained.  " + ex.Message + ".");
                }

                // The project ID comes from GetProjectID, so As-Built is matched as 0 and an
                // unknown project as -1, which normally finds no tag.
                query = "SELECT * FROM component WHERE cmpnt_name = '" + EscapeSqlLiteral(tagName) + "' and eng_proj_id = " + projID.ToString();
                conn = null;

                // A caller's connection is reopened if closed and is not closed here; only a
                // connection created here is released at the end.
                if (passedConnection == null)
                {
                    conn = DatabaseUtility.ConnectToMELRADEX();
                }
                else
                {
                    conn = passedConnection;
                    if (conn.State.Equals(ConnectionState.Closed))
                    {
                        conn.Open();
                    }
                }
                records = DatabaseUtility.ExecuteQuery(query, conn);

                if (records.HasRows)
                {
                    records.Read();
                    // includeBeaconInfo is false here, so LoopID stays the raw MELRADEX loop ID.
                    tag = ParseMELRADEXTag(records, passedConnection, false);
                }
                else
                {
                    // A missing tag logs both the message and the query text before throwing.
                    records.Close();
                    TagCheckerTool.BeaconLogger.post("MELRADEXDatabaseInterface::GetTag(string tagName) - Unable to locate tag " + tagName +
                        " within project " + project + " in the MELRADEX database.");
                    TagCheckerTool.BeaconLogger.post("queryString:" + query);
                    throw new Exception("MELRADEXDatabaseInterface::GetTag(string tagName) - Unable to locate tag " + tagName +
                        " within project " + project + " in the MELRADEX database.");
                }

                records.Close();
                if (passedConnection == null)
                {
                    DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                }
            }
            catch (Exception e)
            {
                TagCheckerTool.BeaconLogger.post("MELRADEXDatabaseInterface::GetTag failed due to :" + e.Message);
                // throw; rethrows the same exception object, keeping its original stack trace.
                throw;
            }
            return tag;
        }

        /// <summary>
        /// Gets all tag revisions associated with a given Tag Name.
        /// </summary>
        /// <param name="tagName">The tag name of the tag for which you want revisions.</param>
        /// <returns>An ArrayList of TagRevision instances.</returns>
        public static ArrayList GetTagRevisions(string tagName)
        {
            // GetTags returns every component with this exact name in any project; the revisions
            // of all of them are combined into one list.
            ArrayList tagList = GetTags(tagName);
            ArrayList tagRevisionList = new ArrayList();

            foreach (Tag tag in tagList)
            {
                // GetTagRevisions(int) throws a wrapped exception if one of its lookups fails,
                // which ends this loop as well.
                ArrayList revs = GetTagRevisions(tag.MELRADEXTagID);
                if (revs != null && revs.Count > 0)
                    tagRevisionList.AddRange(revs);
            }

            return tagRevisionList;
        }

        /// <summary>
        /// Gets the information about the loop after prompting the revision and drawing
        /// IDs selected in the UI
        /// </summary>
        /// <param name="revisionID">the revision which should be tied to the specific spec sheet</param>
        /// <param name="drawingID"></param>
        /// <returns></returns>
        public static Loop GetLoopForRevision(int revisionID, int drawingID)
        {
            Loop lp = null;
            OracleConnection conn = null;
            try
            {
                // get the object from component id
                String query = "select * from loop where loop_id = (select loop_id from loop_drawing where dwg_id = (select dwg_id from revision where rev_id = " +
                revisionID + " and dwg_id = " + drawingID + "))";
                // The nested subqueries require a revision with both the given rev_id and dwg_id,
                // then follow LOOP_DRAWING to the loop; if an inner subquery returns more than one
                // row, Oracle raises an error, which the catch turns into a null result.
                AuditUtility.DebugMessage = "GetLoopForRevision Query: " + query;

                // The connection is released in the finally block below.
                conn = DatabaseUtility.ConnectToMELRADEX();
                OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
                // Only the first row is parsed; no row leaves the result null.
                if (result.HasRows)
                {
                    result.Read();
                    lp = ParseMELRADEXLoop(result);
                }
                result.Close();
            }
            catch
            {
                // Any failure returns whatever was parsed so far, which is null unless the failure
                // came after parsing; the finally block still runs and releases the connection.
                return lp;
            }
            finally
            {
                // conn is still null if anything up to and including ConnectToMELRADEX threw, and
                // then there is nothing to release.
                if (conn != null)
                    DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            }

            return lp;
        }

        /// <summary>
        /// Finds the component whose spec sheet belongs to the drawing of the given revision, using
        /// the same nested-subquery pattern as GetLoopForRevision. There is no catch here, so query
        /// and parse errors reach the caller after the finally block releases the connection; no
        /// row gives null.
        /// </summary>
        public static Tag GetTagForRevision(int revisionID, int drawingID)
        {
            Tag tag = null;
            String query = "select * from component where cmpnt_id = (select cmpnt_id from spec_sheet_data where dwg_id = (select dwg_id from revision where rev_id = " +
                                    revisionID + " and dwg_id = " + drawingID + "))";
            AuditUtility.DebugMessage = "GetTagForRevision Query: " + query;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            try
            {
                OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
                if (result.HasRows)
                {
                    result.Read();
                    tag = ParseMELRADEXTag(result);
                }
                result.Close();
            }
            finally
            {
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            }

            return tag;

        }

        /// <summary>
        /// Gets tag revisions based on the tag ID returned from MELRADEXDatabaseInterface.CheckTag().
        /// </summary>
        /// <param name="componentID">The Component ID returned from MELRADEXDatabaseInterface.CheckTag()</param>
        /// <returns>An ArrayList of TagRevisions.</returns>
        public static ArrayList GetTagRevisions(int componentID)
        {
            ArrayList tagRevisionList = new ArrayList();

            // Zero means no component and gives an empty list without a query.
            if (componentID == 0)
                return tagRevisionList;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            try
            {
                // GetTag(int) opens a connection of its own and throws when the component is
                // missing; that exception is wrapped by the catch below.
                Tag tag = MELRADEXDatabaseInterface.GetTag(componentID);
                int dwgID = 0;
                // Only the drawing of the first spec_sheet_data row for the component is used.
                string query = "SELECT dwg_id FROM spec_sheet_data where cmpnt_id = " + componentID;
                OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);
                if (records.HasRows)
                {
                    records.Read();
                    dwgID = (int)((decimal)records["dwg_id"]);
                }
                else
                {
                    records.Close();
                    DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                    return tagRevisionList;
                }

                //It takes longer to join project to revision but faster to create the rev objects once we know
                // the join is returning the right answer
                query = "SELECT * FROM revision WHERE dwg_id = " + dwgID;
                records = DatabaseUtility.ExecuteQuery(query, conn);

                while (records.Read())
                {
                    TagRevision tagRev = ParseMELRADEXTagRevision(records);

                    // Rows whose rev_id could not be read have ID 0 and are skipped.
                    if (tagRev.MELRADEXRevisionID == 0)
                        continue;

                    tagRev.Project = tag.MELRADEXProject;
                    tagRev.ProjectID = tag.MELRADEXProjectID;
                    if (tagRev != null)
                        tagRevisionList.Add(tagRev);
                }

                records.Close();
            }
            catch (Exception ex)
            {
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetTagRevisions(int) - An Error Occured:\r\n" +
                                    "    " + ex.Message);
            }

            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            return tagRevisionList;
        }
        #endregion


        #region Change Detection *****************************************

        /// <summary>
        /// This method gets all loops from the main MELRADEX database that have been entered after the passed Date.
        /// </summary>
        /// <param name="date">The date from which to get changed loops from the main MELRADEX Database.</param>
        /// <returns> An ArrayList of Loop instances.</returns>
        public static ArrayList GetChangedLoops(DateTime date)
        {
            ArrayList changedLoops = new ArrayList();

            // DateValue formats the cutoff for the MELRADEX database type; it has to return the
            // value with its own quotes, since none are added around dateString in the query.
            string dateString = DatabaseUtility.DateValue(date, DatabaseUtility.MELRADEX_Make);

            // For a local database a fixed cutoff written in the code replaces the caller's date,
            // so the date argument is ignored there.
            if ((DatabaseUtility.MELRADEXDatabaseLocation == "local"))
                dateString = DatabaseUtility.DateValue(new DateTime(2006, 6, 30), DatabaseUtility.MELRADEX_Make);

            // TO_DATE must receive the format produced by DateValue for MELRADEX_Make. The pattern here
            // is day-month-year with 24-hour time.
            string query = "SELECT * FROM \"LOOP\" WHERE \"CHG_DATE\" > TO_DATE(" + dateString + ",'DD-MM-YYYY HH24:MI:SS')";

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader results = DatabaseUtility.ExecuteQuery(query, conn);
            while (results.Read())
            {
                // Loops whose names ParseName rejects come back null and are left out; every kept
                // loop also costs a unit lookup, a wiring query and a project lookup.
                Loop l = ParseMELRADEXLoop(results);
                if (l != null)
                    changedLoops.Add(l);
            }

            results.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            return changedLoops;
        }

        /// <summary>
        /// Gets changed loops in the main MELRADEX Database since the last time RCM made a change.
        /// </summary>
        /// <param name="date">The date from which to get changed loop revisions from the main MELRADEX Database.</param>
        /// <returns>An ArrayList of LoopRevision instances.</returns>
        public static ArrayList GetChangedLoopRevisions(DateTime date)
        {
            ArrayList changedLoopRevisions = new ArrayList();

            // This formats the date with RCM_Make rather than MELRADEX_Make but parses it with the same
            // TO_DATE mask, so the two formats must agree.
            string dateString = DatabaseUtility.DateValue(date, DatabaseUtility.RCM_Make);

            // Joins LOOP to DRAWING to REVISION and keeps revisions whose own CHG_DATE is after
            // the cutoff; a revision is returned once for each loop on its drawing, since no
            // DISTINCT is used. Only four revision columns are selected, so the dwg_id and
            // user_name reads in ParseMELRADEXLoopRevision fail and those fields are not filled
            // from the row.
            string query = "SELECT \"REVISION\".\"REV_ID\", \"REVISION\".\"REV_NO\", \"REVISION\".\"REV_DATE\", \"REVISION\".\"REV_DESC\" FROM " +
                "\"LOOP\", \"DRAWING\", \"REVISION\" " +
                "WHERE ( \"DRAWING\".\"DWG_ID\" = \"REVISION\".\"DWG_ID\" ) and ( \"LOOP\".\"DWG_ID\" = \"DRAWING\".\"DWG_ID\" ) " +
                "and ( ( \"REVISION\".\"CHG_DATE\" > TO_DATE(" + dateString + ",'DD-MM-YYYY HH24:MI:SS') ))";

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader results = DatabaseUtility.ExecuteQuery(query, conn);
            while (results.Read())
            {
                LoopRevision changedLoopRevision = ParseMELRADEXLoopRevision(results);
                if (changedLoopRevision != null)
                    changedLoopRevisions.Add(changedLoopRevision);
            }

            results.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            return changedLoopRevisions;
        }

        /// <summary>
        /// Gets changed tags in the main MELRADEX Database since the last time RCM made a change.
        /// </summary>
        /// <param name="date">The date from which to get changed tags from the main MELRADEX Database.</param>
        /// <returns>An ArrayList of Tag instances.</returns>
        public static ArrayList GetChangedTags(DateTime date)
        {
            ArrayList changedTags = new ArrayList();

            // The date text here is built with RCM_Make, while GetChangedLoops uses MELRADEX_Make;
            // both are parsed by the same TO_DATE mask.
            string dateString = DatabaseUtility.DateValue(date, DatabaseUtility.RCM_Make);

            // Every column of COMPONENT is selected so that ParseMELRADEXTag can run its unit,
            // project and loop lookups for each changed row.
            string query = "SELECT * FROM \"COMPONENT\" WHERE \"CHG_DATE\" > TO_DATE(" + dateString + ",'DD-MM-YYYY HH24:MI:SS')";

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader results = DatabaseUtility.ExecuteQuery(query, conn);
            while (results.Read())
            {
                // ParseMELRADEXTag returns null for names it cannot resolve, and those are filtered
                // out.
                Tag t = ParseMELRADEXTag(results);
                if (t != null)
                    changedTags.Add(t);
            }

            results.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            return changedTags;
        }

        /// <summary>
        /// Gets changed tag revisions in the main MELRADEX Database since the last time RCM made a change.
        /// </summary>
        /// <param name="date">The date from which to get changed tag revisions from the main MELRADEX Database.</param>
        /// <returns>An ArrayList of TagRevision instances.</returns>
        public static ArrayList GetChangedTagRevisions(DateTime date)
        {
            ArrayList changedTagRevisions = new ArrayList();

            string dateString = DatabaseUtility.DateValue(date, DatabaseUtility.RCM_Make);

            // Same shape as GetChangedLoopRevisions with COMPONENT in place of LOOP, so a revision
            // is returned once per component on its drawing and dwg_id and user_name are not
            // available to the parser.
            string query = "SELECT \"REVISION\".\"REV_ID\", \"REVISION\".\"REV_NO\", \"REVISION\".\"REV_DATE\", \"REVISION\".\"REV_DESC\" FROM " +
                "\"COMPONENT\", \"DRAWING\", \"REVISION\" " +
                "WHERE ( \"DRAWING\".\"DWG_ID\" = \"REVISION\".\"DWG_ID\" ) and ( \"COMPONENT\".\"DWG_ID\" = \"DRAWING\".\"DWG_ID\" ) " +
                "and ( ( \"REVISION\".\"CHG_DATE\" > TO_DATE(" + dateString + ",'DD-MM-YYYY HH24:MI:SS') ))";

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader results = DatabaseUtility.ExecuteQuery(query, conn);
            while (results.Read())
            {
                TagRevision tr = ParseMELRADEXTagRevision(results);
                if (tr != null)
                    changedTagRevisions.Add(tr);
            }

            results.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            return changedTagRevisions;
        }

        #endregion

        #region project methods

        /// <summary>
        /// Get the MELRADEX Project ID from the Project Name passed in
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public static int GetProjectID(string project)
        {
            // Passes a null connection, so each name lookup opens its own.
            return GetProjectID(project, null);
        }

        /// <summary>
        /// Get the MELRADEX Project ID from the Project Name passed in
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public static int GetProjectID(string project, OracleConnection passedConnection)
        {
            // The first lookup adds the configured prefix when the name does not start with it,
            // using a case-sensitive check; -1 means no project matched.
            int projectID = GetProjectIDFromName(project, passedConnection);
            // if the current project doesn't exist check throught the project prefix names
            if (projectID == -1)
            {
                // The prefix is read from configuration again here, separately from the read
                // inside GetProjectIDFromName.
                DatabaseConnectionInformation dbci = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(false);
                string prefix = dbci.ProjectPrefix;
                // This check ignores case, unlike the one in GetProjectIDFromName, and the retries
                // below do not use passedConnection. Example with prefix PX: px123 is first looked
                // up as PXpx123; if that fails it is stripped to 123, and the retry adds the
                // prefix again and looks up PX123.
                if (project.StartsWith(prefix, StringComparison.InvariantCultureIgnoreCase))
                {
                    projectID = GetProjectIDFromName(project.Substring(prefix.Length)); // get the project name without the sequencial part
                }
                else
                {   // try the name as given, without adding the prefix
                    // Example with prefix PX: ABC was looked up as PXABC first, so this second try
                    // looks up ABC with no prefix added.
                    projectID = GetProjectIDFromName(project, null, false);
                }
            }

            // MELRADEX stores the As-Built project under ID 1, but the tool treats As-Built as project
            // 0. The remap runs after the prefix retries as well, because either lookup can return
            // 1.
            if (projectID == 1)//As-Built (the internal ID for "As-Built" is "1". It should be 0 instead.
                projectID = 0;
            return projectID;

        }

        /// <summary>
        /// Looks the name up with the configured prefix applied, on a fresh connection.
        /// </summary>
        public static int GetProjectIDFromName(string project)
        {
            return GetProjectIDFromName(project, null);
        }

        /// <summary>
        /// Same lookup with the prefix applied, using the caller's connection when given.
        /// </summary>
        public static int GetProjectIDFromName(string project, OracleConnection passedConnection)
        {
            return GetProjectIDFromName(project, passedConnection, true);

        }
        /// <summary>
        /// Returns the eng_proj_id whose trimmed engineer_name matches the name, with 1 translated
        /// to 0 and -1 when nothing matches. With usePrefix, a name not starting with the
        /// configured prefix is looked up with the prefix added, by a case-sensitive StartsWith;
        /// both candidate names are cut to their first 30 characters and trimmed, so a 35-character
        /// name is matched on its first 30. Errors are logged with the query text and rethrown.
        /// </summary>
        public static int GetProjectIDFromName(string project, OracleConnection passedConnection, bool usePrefix)
        {
            string sqlQuery = string.Empty;
            try
            {
                if (usePrefix)
                {
                    //Check if we are using a prefix.
                    string prefixedProject = string.Empty;
                    DatabaseConnectionInformation dbci = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(false);
                    string prefix = dbci.ProjectPrefix;

                    // A null, empty or blank prefix, or a name that already starts with it, leaves
                    // prefixedProject empty so the bare name is queried.
                    if (prefix != null && prefix.Trim().Length > 0 &&
                       !project.StartsWith(prefix))
                    {
                        prefixedProject = prefix + project;
                    }

                    if (project.Length > 30)
                    {
                        project = project.Substring(0, 30).Trim();
                    }

                    if (prefixedProject.Length > 30)
                    {
                        prefixedProject = prefixedProject.Substring(0, 30).Trim();
                    }
                    if (prefixedProject.Length == 0)
                    {
                        // DbStringSelect supplies the comparison and value text for the MELRADEX
                        // database type; it is compared against the trimmed engineer_name column.
                        sqlQuery = "SELECT eng_proj_id FROM engineering_project WHERE TRIM(engineer_name) " +
                        DatabaseUtility.DbStringSelect(project, DatabaseUtility.MELRADEX_Make);
                    }
                    else
                    {
                        sqlQuery = "SELECT eng_proj_id FROM engineering_project WHERE TRIM(engineer_name) " +
                        DatabaseUtility.DbStringSelect(prefixedProject, DatabaseUtility.MELRADEX_Make);
                    }
                }
                else
                {
                    // Without usePrefix the name is queried as given, with no 30-character cut.
                    sqlQuery = "SELECT eng_proj_id FROM engineering_project WHERE TRIM(engineer_name) " +
                    DatabaseUtility.DbStringSelect(project, DatabaseUtility.MELRADEX_Make);
                }



                // The connection created here is closed after the read. A passed connection is
                // also passed to NormallyCloseMELRADEXConnection below.
                OracleConnection conn = null;
                if (passedConnection == null)
                {
                    conn = DatabaseUtility.ConnectToMELRADEX();
                }
                else
                {
                    conn = passedConnection;
                    if (conn.State.Equals(ConnectionState.Closed))
                    {
                        conn.Open();
                    }
                }
                OracleDataReader projectRecord = DatabaseUtility.ExecuteQuery(sqlQuery, conn);


                //Return the appropriate Project ID depending on whether the project returned result rows.
                if (projectRecord.HasRows)
                {
                    // Only the first matching project is used.
                    projectRecord.Read();
                    // eng_proj_id must come back boxed as a decimal for this cast.
                    int projectID = (int)((decimal)projectRecord[DatabaseUtilityConstant.EngineeringProjectMELRADEX.eng_proj_id.ToString()]);
                    projectRecord.Close();
                    DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                    if (projectID == 1)//As-Built (the internal ID for "As-Built" is "1". It should be 0 instead.
                        projectID = 0;
                    return projectID;
                }
                else
                {
                    projectRecord.Close();
                    DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                    return -1;	//It does not exist
                }
            }
            catch (Exception ex)
            {
                TagCheckerTool.BeaconLogger.post("errGetProjectIDFromName:" + ex.Message + " for query: " + sqlQuery);
                throw ex;
            }
        }

        /// <summary>
        /// Gets the MELRADEX Project name for the corresponding Project ID.
        /// </summary>
        /// <param name="projectIDString">MELRADEX Project ID</param>
        /// <returns>The project name for the corresponding Project ID.</returns>
        public static string GetProjectName(int projectID)
        {
            // Looks the name up on a fresh connection.
            return GetProjectName(projectID, null);
        }

        /// <summary>
        /// Gets the MELRADEX Project name for the corresponding Project ID.
        /// </summary>
        /// <param name="projectIDString">MELRADEX Project ID</param>
        /// <returns>The project name for the corresponding Project ID.</returns>
        public static string GetProjectName(int projectID, OracleConnection passedConnection)
        {
            // A negative ID marks a dummy record: its absolute value is looked up and the name
            // gets a suffix. Example: -57 queries ID 57 and returns that project's name followed
            // by (Dummy Record).
            bool dummy = false;
            if (projectID == 1)//As-Built (the internal ID for "As-Built" is "1". It should be 0 instead.
                projectID = 0;
            else if (projectID < 0)
            {
                dummy = true;
                projectID = -projectID;
            }

            // ID 1 has been turned into 0 above, so As-Built is first looked up under 0.
            string sqlQuery = "SELECT * FROM engineering_project WHERE eng_proj_id = " + projectID;
            OracleConnection conn = null;
            // A caller's connection is reopened if closed and is not closed here.
            if (passedConnection == null)
            {
                conn = DatabaseUtility.ConnectToMELRADEX();
            }
            else
            {
                conn = passedConnection;
                if (conn.State.Equals(ConnectionState.Closed))
                {
                    conn.Open();
                }
            }
            OracleDataReader queryResult = DatabaseUtility.ExecuteQuery(sqlQuery, conn);

            if (queryResult.HasRows)
            {
                queryResult.Read();
                string projectName = DatabaseUtility.DbString(queryResult, DatabaseUtilityConstant.EngineeringProjectTableColumnNameMELRADEX.ENGINEER_NAME.ToString(),
                    7);
                queryResult.Close();

                //If the Engineering Project ID corresponds to "AS-Built", it will show that it exists, but have an engineer name length
                // of 0.  In this case, we want to look up the name corresponding to the ID = 1, which is "AS-Built".
                if (projectID == 0 && projectName.Length == 0)
                {
                    // The fallback runs on the same connection; if ID 1 has no row, the empty name
                    // found under ID 0 is kept.
                    sqlQuery = "SELECT * FROM engineering_project WHERE eng_proj_id = 1";
                    queryResult = DatabaseUtility.ExecuteQuery(sqlQuery, conn);
                    if (queryResult.HasRows)
                    {
                        queryResult.Read();
                        projectName = DatabaseUtility.DbString(queryResult, DatabaseUtilityConstant.EngineeringProjectTableColumnNameMELRADEX.ENGINEER_NAME.ToString(), 7);
                        queryResult.Close();
                    }
                }
                if (passedConnection == null)
                {
                    DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                }
                // The dummy suffix is only added to a non-empty name.
                if (dummy && !string.IsNullOrEmpty(projectName))
                {
                    projectName += " (Dummy Record)";
                }
                return projectName;
            }
            else
            {
                queryResult.Close();
                // An ID with no row gives this fixed text rather than null or an exception.
                return "Unknown Project";
            }
        }

        #endregion

        #region Unit Helper Methods **************************************
        /// <summary>
        /// Finds the Unit of a MELRADEX loop through a subquery on loop.unit_id; IDs of 0 or below
        /// give null without a query. The result comes from the Unit cache when present, otherwise
        /// PopulateUnit builds and caches it.
        /// </summary>
        public static Unit GetUnitFromLoop(int loopID)
        {
            Unit output = null;

            if (loopID > 0)
            {
                string sql = "u.unit_id = (SELECT unit_id FROM loop WHERE loop_id = " + loopID + ")";
                output = GetUnit(sql);
            }

            return output;
        }

        /// <summary>
        /// Same lookup through component.unit_id for a MELRADEX component ID; IDs of 0 or below
        /// give null.
        /// </summary>
        public static Unit GetUnitFromTag(int tagID)
        {
            Unit output = null;

            if (tagID > 0)
            {
                string sql = "u.unit_id = (SELECT unit_id FROM component WHERE cmpnt_id = " + tagID + ")";
                output = GetUnit(sql);
            }

            return output;
        }

        /// <summary>
        /// Cache-first unit lookup, using a fresh connection on a cache miss.
        /// </summary>
        public static Unit GetUnit(int unitID)
        {
            return GetUnit(unitID, null);
        }

        /// <summary>
        /// Returns the cached Unit for the ID if there is one, otherwise loads and caches it from
        /// MELRADEX; IDs below 0 give null, while ID 0 is still looked up.
        /// </summary>
        public static Unit GetUnit(int unitID, OracleConnection passedConnection)
        {
            Unit output = null;
            if (unitID > -1)
            {
                output = Unit.GetUnit(unitID);

                // if the unit doesn't exist must create new unit
                if (output == null)
                {
                    string sql = "u.unit_id = " + unitID;
                    output = GetUnit(sql, passedConnection);
                }
            }

            return output;
        }

        /// <summary>
        /// Looks a unit up by its number and optional plant and area names, on a fresh connection.
        /// </summary>
        public static Unit GetUnit(string plant, string area, string unitNum)
        {
            return GetUnit(plant, area, unitNum, null);

        }

        /// <summary>
        /// A null or empty unit number returns null without a query. The number is trimmed and
        /// matched exactly, while plant and area, when given, are matched as prefixes with LIKE:
        /// plant AB also matches ABC, and a percent sign or underscore inside them acts as a
        /// wildcard.
        /// </summary>
        public static Unit GetUnit(string plant, string area, string unitNum, OracleConnection passedConnection)
        {
            Unit output = null;

            if (!string.IsNullOrEmpty(unitNum))
            {
                string sql = "u.unit_num = '" + EscapeSqlLiteral(unitNum.Trim()) + "'";
                if (!string.IsNullOrEmpty(plant))
                    sql += " AND p.plant_name LIKE '" + EscapeSqlLiteral(plant) + "%'";
                if (!string.IsNullOrEmpty(area))
                    sql += " AND a.area_name LIKE '" + EscapeSqlLiteral(area) + "%'";

                output = GetUnit(sql, passedConnection);
            }

            return output;
        }

        /// <summary>
        /// Runs the unit query for the given WHERE fragment on a fresh connection.
        /// </summary>
        private static Unit GetUnit(string sql)
        {
            return GetUnit(sql, null);
        }

        /// <summary>
        /// Wraps a WHERE fragment written against the aliases u, p and a into the plant, area and
        /// unit join and returns the Unit of the first row. The inner joins mean a unit whose plant
        /// or area row is missing is not found. A cached Unit with the same ID is returned in
        /// preference to the row; otherwise PopulateUnit builds and caches one. A passed connection
        /// stays open, while one created here is released.
        /// </summary>
        private static Unit GetUnit(string sql, OracleConnection passedConnection)
        {
            sql = "SELECT u.plant_id, u.area_id, u.unit_id, u.unit_num, p.plant_name, a.area_name, u.unit_name FROM plant_area_unit u " +
                "INNER JOIN plant p ON u.plant_id = p.plant_id " +
                "INNER JOIN plant_area a ON u.area_id = a.area_id " +
                "WHERE " + sql;


            Unit output = null;
            AuditUtility.DebugMessage = "MELRADEXDatabaseInterface::GetUnit() - Query: " + sql;
            OracleConnection conn = null;
            if (passedConnection == null)
            {
                conn = DatabaseUtility.ConnectToMELRADEX();
            }
            else
            {
                conn = passedConnection;
                if (conn.State.Equals(ConnectionState.Closed))
                {
                    conn.Open();
                }
            }
            OracleDataReader result = DatabaseUtility.ExecuteQuery(sql, conn);
            // No row leaves the result null.
            if (result.HasRows)
            {
                result.Read();
                int id = DatabaseUtility.DbInt(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.UNIT_ID.ToString());
                output = Unit.GetUnit(id);
                if (output == null)
                {
                    // PopulateUnit runs two naming-convention queries on the same connection while
                    // this reader is still open.
                    output = PopulateUnit(result, passedConnection);
                }
            }

            result.Close();
            if (passedConnection == null)
            {
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            }
            return output;
        }

        #region UnitFilter
        /// <summary>
        /// Gets all units.
        /// </summary>
        /// <returns>An ArrayList of Unit instances.</returns>
        public static ArrayList GetUnits()
        {
            // Lists every unit with non-blank plant, area and unit number, on a fresh connection.
            return GetUnits((DbConnection)null);
        }
        /// <summary>
        /// Builds new Unit objects straight from the rows; they are not added to the Unit cache and
        /// get no naming conventions, unlike units loaded through PopulateUnit.
        /// </summary>
        public static ArrayList GetUnits(DbConnection passedConnection)
        {
            OracleConnection conn = null;
            // A non-Oracle connection yields an empty list. A null connection opens a fresh MELRADEX
            // connection.
            if (passedConnection != null && passedConnection is OracleConnection)
            {
                conn = (OracleConnection)passedConnection;
                if (conn.State.Equals(ConnectionState.Closed))
                {
                    conn.Open();
                }
            }
            else
            {
                if (passedConnection != null && !(passedConnection is OracleConnection))
                {
                    return new ArrayList();
                }
                else
                {
                    conn = DatabaseUtility.ConnectToMELRADEX();
                }
            }
            ArrayList ls = new ArrayList();

            // NOT LIKE(' ') has no wildcard, so it only excludes values equal to a single space;
            // NULLs are excluded separately. Rows come back ordered by plant, area and unit
            // number.
            string query = "SELECT u.plant_id, u.area_id, u.unit_id, u.unit_num, p.plant_name, a.area_name, u.unit_name FROM plant_area_unit u " +
                "INNER JOIN plant p ON u.plant_id = p.plant_id " +
                "INNER JOIN plant_area a ON u.area_id = a.area_id " +
                "WHERE p.plant_name IS NOT NULL AND p.plant_name NOT LIKE(' ') AND a.area_name IS NOT NULL AND a.area_name NOT LIKE(' ') AND " +
                "u.unit_num IS NOT NULL AND u.unit_num NOT LIKE(' ') ORDER BY p.plant_name, a.area_name, u.unit_num";


            AuditUtility.DebugMessage = "MELRADEXDatabaseInterface::GetUnits() - Query: " + query;

            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            while (result.Read())
            {
                Unit un = new Unit();
                un.UnitID = DatabaseUtility.DbInt(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.UNIT_ID.ToString());
                un.AreaID = DatabaseUtility.DbInt(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.AREA_ID.ToString());
                un.PlantID = DatabaseUtility.DbInt(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.PLANT_ID.ToString());
                un.UnitNumber = DatabaseUtility.DbString(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.UNIT_NUM.ToString());
                un.UnitName = DatabaseUtility.DbString(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.UNIT_NAME.ToString());
                un.AreaName = DatabaseUtility.DbString(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.AREA_NAME.ToString());
                un.PlantName = DatabaseUtility.DbString(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.PLANT_NAME.ToString());


                ls.Add(un);
            }

            result.Close();
            // The connection is handed to NormallyCloseMELRADEXConnection here even when it was
            // passed in by the caller.
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return ls;
        }
        #endregion

        #region UnitFilter
        /// <summary>
        /// Gets all units.
        /// </summary>
        /// <returns>An ArrayList of Unit instances.</returns>
        public static ArrayList GetUnits(int projectid)
        {
            // Lists the units in scope for a project, or all units for project IDs of 1 or below,
            // on a fresh connection.
            return GetUnits((DbConnection)null, projectid);
        }
        /// <summary>
        /// Same connection handling and Unit construction as GetUnits(DbConnection).
        /// </summary>
        public static ArrayList GetUnits(DbConnection passedConnection, int projectid)
        {
            OracleConnection conn = null;
            if (passedConnection != null && passedConnection is OracleConnection)
            {
                conn = (OracleConnection)passedConnection;
                if (conn.State.Equals(ConnectionState.Closed))
                {
                    conn.Open();
                }
            }
            else
            {
                // The connection is not an Oracle Connection
                if (passedConnection != null && !(passedConnection is OracleConnection))
                {
                    return new ArrayList();
                }
                else
                {
                    conn = DatabaseUtility.ConnectToMELRADEX();
                }
            }
            ArrayList ls = new ArrayList();

            // For projectid above 1, units are limited to those with an engineering_scope_level
            // row for that project at scope_level 2. Example: 57 adds the join and the filter,
            // while 0 or 1 list every unit with non-blank names, as GetUnits() does.
            string query = "select plant.plant_id, plant_area.area_id, plant_area_unit.unit_id, plant.plant_name, plant_area.area_name, plant_area_unit.unit_num, "
                + "plant_area_unit.unit_name from plant, plant_area, plant_area_unit" +
                (projectid > 1 ? ", engineering_scope_level" : "") +
                " where plant.plant_id = plant_area.plant_id and plant.plant_id = plant_area_unit.plant_id and plant_area.area_id = plant_area_unit.area_id and plant_name is not null and plant_name not like ' '" +
                " and area_name is not null and area_name not like ' ' and unit_num is not null and unit_num not like ' '" +
                (projectid > 1 ? " and engineering_scope_level.eng_proj_id = " + projectid + " and engineering_scope_level.unit_id = plant_area_unit.unit_id and engineering_scope_level.scope_level = 2" : "") +
                " order by plant_name, area_name, unit_num";

            AuditUtility.DebugMessage = "MELRADEXDatabaseInterface::GetUnits() - Query: " + query;

            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            while (result.Read())
            {
                Unit un = new Unit();
                un.UnitID = DatabaseUtility.DbInt(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.UNIT_ID.ToString());
                un.AreaID = DatabaseUtility.DbInt(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.AREA_ID.ToString());
                un.PlantID = DatabaseUtility.DbInt(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.PLANT_ID.ToString());
                un.UnitNumber = DatabaseUtility.DbString(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.UNIT_NUM.ToString());
                un.UnitName = DatabaseUtility.DbString(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.UNIT_NAME.ToString());
                un.AreaName = DatabaseUtility.DbString(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.AREA_NAME.ToString());
                un.PlantName = DatabaseUtility.DbString(result, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.PLANT_NAME.ToString());


                ls.Add(un);
            }

            result.Close();
            // A passed connection is handed to NormallyCloseMELRADEXConnection here as well.
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return ls;
        }
        #endregion

        /// <summary>
        /// Returns a Unit object populated from the supplied OracleDataReader, and adds it to the UnitCache collection
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        private static Unit PopulateUnit(OracleDataReader record)
        {
            // Builds and caches a Unit, with a fresh connection for its naming-convention queries.
            return PopulateUnit(record, null);

        }
        /// <summary>
        /// Copies the row into a new Unit, loads its loop and tag naming conventions and adds it to
        /// the Unit cache, so later GetUnit calls for the same ID skip the database.
        /// </summary>
        private static Unit PopulateUnit(OracleDataReader record, OracleConnection passedConnection)
        {
            Unit unit = new Unit();
            int id = DatabaseUtility.DbInt(record, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.UNIT_ID.ToString());

            unit.UnitID = id;
            unit.AreaID = DatabaseUtility.DbInt(record, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.AREA_ID.ToString());
            unit.PlantID = DatabaseUtility.DbInt(record, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.PLANT_ID.ToString());
            unit.UnitNumber = DatabaseUtility.DbString(record, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.UNIT_NUM.ToString());
            unit.UnitName = DatabaseUtility.DbString(record, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.UNIT_NAME.ToString());
            unit.AreaName = DatabaseUtility.DbString(record, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.AREA_NAME.ToString());
            unit.PlantName = DatabaseUtility.DbString(record, DatabaseUtilityConstant.PlantAreaUnitMELRADEX.PLANT_NAME.ToString());

            // Each new unit costs two convention queries; GetNamingConvention throws when no name
            // attribute can be translated, and that ends the parse that needed the unit.
            unit.LoopComponents = GetNamingConvention(NameComponent.AttributeType.Loop, id, passedConnection);
            unit.TagComponents = GetNamingConvention(NameComponent.AttributeType.Tag, id, passedConnection);

            Unit.AddUnit(unit);
            return unit;
        }


        #endregion
        #region user methods
        /// <summary>
        /// Reads the user's name, ID and note, the note through DbBlob as a large-object column.
        /// </summary>
        private static User ParseMELRADEXUser(OracleDataReader result)
        {
            User user = new User();
            user.InUserName = DatabaseUtility.DbString(result, DatabaseUtilityConstant.PROJECT_USERTableColumnNameMELRADEX.USER_NAME.ToString());
            user.MELRADEXId = DatabaseUtility.DbInt(result, DatabaseUtilityConstant.PROJECT_USERTableColumnNameMELRADEX.USER_ID.ToString());
            user.InUserNote = DatabaseUtility.DbBlob(result, DatabaseUtilityConstant.PROJECT_USERTableColumnNameMELRADEX.PROJECT_USER_NOTE.ToString());
            return user;
        }

        /// <summary>
        /// Matches the user name regardless of case by applying upper() to both the column and the
        /// value. No match is logged and gives null. Username is set to the text passed in, not to
        /// the spelling stored in the database.
        /// </summary>
        public static User GetUser(string username)
        {
            string query = "select * from project_user where upper(" + DatabaseUtilityConstant.PROJECT_USERTableColumnNameMELRADEX.USER_NAME + ") = upper('" + EscapeSqlLiteral(username) + "')";

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            User ans = null;
            // Only the first matching user is read.
            if (result.Read())
            {
                ans = ParseMELRADEXUser(result);
                ans.Username = username;
            }
            else
            {
                TagCheckerTool.BeaconLogger.post("MELRADEXDatabaseInterface::GetUser(username) - cannot find the user with the name " + username + ".");
            }
            result.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return ans;
        }

        /// <summary>
        /// Unlike the name lookup, Username is taken from the database and a missing user throws
        /// instead of returning null; the query text is logged before it runs.
        /// </summary>
        public static User GetUser(int userid)
        {
            string query = "select * from project_user where " + DatabaseUtilityConstant.PROJECT_USERTableColumnNameMELRADEX.USER_ID + " = "
                        + userid;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            TagCheckerTool.BeaconLogger.post("USER QUERY:" + query);
            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            User ans = null;
            if (result.Read())
            {
                ans = ParseMELRADEXUser(result);
                ans.Username = ans.InUserName;
            }
            else
            {
                throw new Exception("MELRADEXDatabaseInterface::GetUser(username) - cannot find the user with the User ID " + userid + ".");
            }
            result.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return ans;
        }
        #endregion


        /// <summary>
        /// Lists projects on a fresh connection, which also lets the list map to the tool's own
        /// project IDs.
        /// </summary>
        public static ArrayList GetMELRADEXProjects()
        {
            return GetMELRADEXProjects(null);

        }

        /// <summary>
        /// Returns a list of all project names in the MELRADEX database
        /// </summary>
        /// <returns>An ArrayList of ProjectInformation objects representing Project IDs and Names</returns>
        public static ArrayList GetMELRADEXProjects(OracleConnection passedConnection)
        {
            ArrayList projectList = new ArrayList();
            // Projects whose PROJ_DEL_FLG is not N are left out; names are sorted ascending.
            string query = "select ENG_PROJ_ID, ENGINEER_NAME from ENGINEERING_PROJECT where PROJ_DEL_FLG='N' ORDER BY ENGINEER_NAME ASC";//Must use the single quotes for the query to work at run time.
            OracleConnection conn = null;
            if (passedConnection == null)
            {
                conn = DatabaseUtility.ConnectToMELRADEX();
            }
            else
            {
                conn = passedConnection;
                if (conn.State.Equals(ConnectionState.Closed))
                {
                    conn.Open();
                }
            }
            try
            {
                OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
                // Holds the name of project ID 1, which is not listed itself but lends its name to
                // a blank ID 0 entry.
                string asbuilt = "";
                while (result.Read())
                {
                    ProjectInformation proj = new ProjectInformation();
                    proj.ProjectName = DatabaseUtility.DbString(result, "ENGINEER_NAME");
                    proj.MELRADEXProjectID = DatabaseUtility.DbInt(result, "ENG_PROJ_ID");
                    if (proj.MELRADEXProjectID == 1)//"As-Built" project ID in MELRADEX is 1.
                    {//There is no As-Built. only a dummy and proj_id of it is zero
                        asbuilt = proj.ProjectName;
                    }
                    else
                        projectList.Add(proj);
                }

                // This pass runs after all rows are read so the ID 1 name is known regardless of
                // sort order. Example: rows (0, blank), (1, its name) and (57, X) give a list of
                // (0, the ID 1 name) and (57, X).
                foreach (ProjectInformation proj in projectList)
                {//convert to ourIDs when needed
                    if (proj.MELRADEXProjectID == 0 && proj.ProjectName.Length == 0)//"As-Built" where the as-built name is blanked out
                    {
                        proj.ProjectName = asbuilt;
                    }
                    // Mapping to the tool's own IDs through GetProjectIDBySPIID only happens when
                    // no connection was passed; a result of -1 leaves ID unchanged.
                    if (passedConnection == null)
                    {
                        int beaconid = DatabaseUtility.GetProjectIDBySPIID(proj.MELRADEXProjectID);
                        if (beaconid != -1)
                            proj.ID = beaconid;

                    }

                }

                result.Close();
                return projectList;

            }
            catch
            {
                // Any failure returns the projects gathered so far instead of throwing.
                return projectList;
            }
            finally
            {
                if (passedConnection == null)
                    DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            }

        }

        /// <summary>
        /// SQL Server counterpart of GetMELRADEXProjects, on a fresh connection.
        /// </summary>
        public static ArrayList GetMELRADEXProjects_SqlServer()
        {
            return GetMELRADEXProjects_SqlServer(null);
        }

        /// <summary>
        /// Returns a list of all project names in the MELRADEX database
        /// </summary>
        /// <returns>An ArrayList of ProjectInformation objects representing Project IDs and Names</returns>
        public static ArrayList GetMELRADEXProjects_SqlServer(SqlConnection passedConnection)
        {
            // Applies the same deletion filter, ID 1 handling and ID mapping as the Oracle
            // version, through the SqlServer helpers of DatabaseUtility.
            ArrayList projectList = new ArrayList();
            string query = "select ENG_PROJ_ID, ENGINEER_NAME from ENGINEERING_PROJECT where PROJ_DEL_FLG='N' ORDER BY ENGINEER_NAME ASC";//Must use the single quotes for the query to work at run time.
            SqlConnection conn = null;
            if (passedConnection == null)
            {
                conn = DatabaseUtility.ConnectToMELRADEX_SqlServer();
            }
            else
            {
                conn = passedConnection;
                if (conn.State.Equals(ConnectionState.Closed))
                {
                    conn.Open();
                }
            }
            try
            {
                SqlDataReader result = DatabaseUtility.ExecuteQuery_SqlServer(query, conn);
                string asbuilt = "";
                while (result.Read())
                {
                    ProjectInformation proj = new ProjectInformation();
                    proj.ProjectName = DatabaseUtility.DbString_SqlServer(result, "ENGINEER_NAME");
                    proj.MELRADEXProjectID = DatabaseUtility.DbInt_SqlServer(result, "ENG_PROJ_ID");
                    if (proj.MELRADEXProjectID == 1)//"As-Built" project ID in MELRADEX is 1.
                    {//There is no As-Built. only a dummy and proj_id of it is zero
                        asbuilt = proj.ProjectName;
                    }
                    else
                        projectList.Add(proj);
                }

                foreach (ProjectInformation proj in projectList)
                {//convert to ourIDs when needed
                    if (proj.MELRADEXProjectID == 0 && proj.ProjectName.Length == 0)//"As-Built" where the as-built name is blanked out
                    {
                        proj.ProjectName = asbuilt;
                    }
                    if (passedConnection == null)
                    {
                        int beaconid = DatabaseUtility.GetProjectIDBySPIID_SqlServer(proj.MELRADEXProjectID);
                        if (beaconid != -1)
                            proj.ID = beaconid;

                    }

                }

                return projectList;

            }
            catch
            {
                // Failures return the partial list instead of throwing.
                return projectList;
            }
        }

        /// <summary>
        /// Gets the panel category based off panel sub category id
        /// </summary>
        /// <param name="melradexPanelID">Panel ID</param>
        /// <returns>Panel Type</returns>
        public static string GetPanelCategory(int melradexPanelID)
        {
            throw new Exception("MELRADEXDatabaseInterface::GetPanelCategory(int melradexPanelID): Not implemented yet!");
        }

        /// <summary>
        /// Builds a WiringPanel from a PANEL row; Category holds the raw PANEL_SUB_CATEGORY value,
        /// and the project name comes from GetProjectNameByID, which opens a connection of its own.
        /// </summary>
        public static WiringPanel ParseMELRADEXPanel(OracleDataReader dataRow)
        {
            WiringPanel panel = new WiringPanel();
            int iOrd = 0;
            panel.PanelName = DatabaseUtility.DbString(dataRow,
                DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.PANEL_NAME.ToString());
            iOrd = dataRow.GetOrdinal(DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.PANEL_ID.ToString());
            // GetInt32 is a typed getter, so a null PANEL_ID throws here.
            panel.MELRADEXPanelID = dataRow.GetInt32(iOrd);
            panel.MELRADEXProjectID = DatabaseUtility.DbInt(dataRow,
                DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.ENG_PROJ_ID.ToString());

            // get project name by id
            panel.Project = GetProjectNameByID(panel.MELRADEXProjectID.ToString());
            panel.Category = DatabaseUtility.DbString(dataRow,
                DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.PANEL_SUB_CATEGORY.ToString());


            panel.MELRADEXUserName = DatabaseUtility.DbString(dataRow,
                DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.USER_NAME.ToString());

            return panel;
        }

        /// <summary>
        /// Expects a row from the join of panel with PANEL_SUB_CATEGORY, as built by both GetPanel
        /// overloads, and also reads CHG_DATE into LastEdit.
        /// </summary>
        public static WiringPanel ParseMELRADEXPanelJoinedToCategoryName(OracleDataReader dataRow)
        {
            WiringPanel panel = new WiringPanel();
            int iOrd = 0;
            panel.PanelName = DatabaseUtility.DbString(dataRow,
                DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.PANEL_NAME.ToString());
            iOrd = dataRow.GetOrdinal(DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.PANEL_ID.ToString());
            panel.MELRADEXPanelID = dataRow.GetInt32(iOrd);
            panel.MELRADEXProjectID = DatabaseUtility.DbInt(dataRow,
                DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.ENG_PROJ_ID.ToString());
            // Category comes from the joined sub-category name rather than the raw sub-category ID
            // in ParseMELRADEXPanel.
            panel.Category = DatabaseUtility.DbString(dataRow,
                DatabaseUtilityConstant.PanelSubCategoryTableColumnNameMELRADEX.PANEL_SUB_CATEGORY_NAME.ToString());

            // get project name by id
            panel.Project = GetProjectNameByID(panel.MELRADEXProjectID.ToString());

            panel.MELRADEXUserName = DatabaseUtility.DbString(dataRow,
                DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.USER_NAME.ToString());
            try
            {
                // CHG_DATE is read as text and parsed with the current culture; an empty or
                // unparsable value leaves LastEdit as it was.
                panel.LastEdit = DateTime.Parse(DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.CHG_DATE.ToString()));
            }
            catch
            { }

            return panel;
        }

        /// <summary>
        /// Gets the panel's information based on the MELRADEX Panel ID.
        /// </summary>
        /// <param name="melradexPanelID">Panel ID to retrieve panel with name</param>
        /// <returns>WiringPanel object</returns>
        public static WiringPanel GetPanel(int melradexPanelID)
        {
            // Looks the panel up by MELRADEX panel ID on a fresh connection.
            return GetPanel(melradexPanelID, null);
        }

        /// <summary>
        /// Gets the panel's information based on the MELRADEX Panel ID.
        /// </summary>
        /// <param name="melradexPanelID">Panel ID to retrieve panel with name</param>
        /// <param name="passedConnection">Connection to use in the call, if null, will create new connection</param>
        /// <returns>WiringPanel object</returns>
        public static WiringPanel GetPanel(int melradexPanelID, OracleConnection passedConnection)
        {
            WiringPanel output = null;
            // The inner join on PANEL_SUB_CATEGORY means a panel without a matching sub-category
            // row is reported as not found.
            string query = @"SELECT * FROM panel,PANEL_SUB_CATEGORY WHERE Panel_ID = " + melradexPanelID + @"  " +
                @"and PANEL_SUB_CATEGORY.PANEL_SUB_CATEGORY_ID = panel.PANEL_SUB_CATEGORY";

            OracleConnection conn = null;
            if (passedConnection == null)
            {
                conn = DatabaseUtility.ConnectToMELRADEX();
            }
            else
            {
                conn = passedConnection;
                if (conn.State.Equals(ConnectionState.Closed))
                {
                    conn.Open();
                }
            }
            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            // Only the first row is parsed.
            if (result.HasRows)
            {
                result.Read();
                output = ParseMELRADEXPanelJoinedToCategoryName(result);
            }
            else
            {
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetPanel(int melradexPanelID) - Unable to locate panel with MELRADEX Panel ID " + melradexPanelID + " in the MELRADEX database.");
            }

            result.Close();
            // The connection is handed to NormallyCloseMELRADEXConnection even when the caller
            // passed it in.
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return output;
        }


        /// <summary>
        /// Returns every panel with this exact name across projects, each joined to its
        /// sub-category name; no match throws instead of returning an empty list.
        /// </summary>
        public static ArrayList GetPanel(string panelName)
        {
            ArrayList output = new ArrayList();
            string query = @"SELECT * FROM panel,PANEL_SUB_CATEGORY WHERE Panel_Name = '" + EscapeSqlLiteral(panelName) + @"' " +
                @"and PANEL_SUB_CATEGORY.PANEL_SUB_CATEGORY_ID = panel.PANEL_SUB_CATEGORY";

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            if (result.HasRows)
            {
                while (result.Read())
                {
                    WiringPanel output1 = null;
                    output1 = ParseMELRADEXPanelJoinedToCategoryName(result);
                    output.Add(output1);
                }
            }
            else
            {
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetPanel(string panelName) - Unable to locate panel with Panel Name " + panelName +
                    " in the MELRADEX database.");
            }
            result.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return output;
        }


        /// <summary>
        /// Builds a Strip from a PANEL_STRIP row. STRIP_ID, PANEL_ID and STRIP_NAME are read with
        /// typed getters, so a null in any of them throws; GetAllStrips and GetStrips catch that
        /// and skip the row. ENG_PROJ_ID is read as text and passed to GetProjectNameByID, which
        /// opens its own connection.
        /// </summary>
        public static Strip ParseMELRADEXStrip(OracleDataReader dataRow)
        {
            Strip strip = new Strip();
            int iOrd = 0;
            iOrd = dataRow.GetOrdinal(DatabaseUtilityConstant.StripTableColumnNameMELRADEX.STRIP_ID.ToString());
            strip.MELRADEXStripID = dataRow.GetInt32(iOrd);
            iOrd = dataRow.GetOrdinal(DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.PANEL_ID.ToString());
            strip.PanelID = dataRow.GetInt32(iOrd);
            iOrd = dataRow.GetOrdinal(DatabaseUtilityConstant.StripTableColumnNameMELRADEX.STRIP_NAME.ToString());
            strip.StripName = dataRow.GetString(iOrd);
            strip.Category = DatabaseUtility.DbString(dataRow,
                DatabaseUtilityConstant.StripTableColumnNameMELRADEX.STRIP_CATEGORY.ToString());
            strip.Project = MELRADEXDatabaseInterface.GetProjectNameByID(DatabaseUtility.DbString(dataRow,
                DatabaseUtilityConstant.StripTableColumnNameMELRADEX.ENG_PROJ_ID.ToString()));
            strip.MELRADEXUserName = DatabaseUtility.DbString(dataRow,
                DatabaseUtilityConstant.StripTableColumnNameMELRADEX.USER_NAME.ToString());
            try
            {
                // An empty or unparsable CHG_DATE leaves LastEdit unset.
                strip.LastEdit = DateTime.Parse(DatabaseUtility.DbString(dataRow,
                    DatabaseUtilityConstant.StripTableColumnNameMELRADEX.CHG_DATE.ToString()));
            }
            catch
            { }

            return strip;
        }


        /// <summary>
        /// Lists the strips of one panel; rows that fail to parse are skipped, and no match gives
        /// an empty list rather than an exception.
        /// </summary>
        public static ArrayList GetStrips(int melradexPanelID)
        {
            ArrayList output = new ArrayList();
            string query = @"SELECT * FROM PANEL_STRIP WHERE PANEL_ID = " + melradexPanelID;

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            while (result.Read())
            {
                try
                {
                    Strip output1 = ParseMELRADEXStrip(result);
                    output.Add(output1);
                }
                catch
                {
                }
            }
            result.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return output;
        }

        /// <summary>
        /// Looks the strip up by ID on a fresh connection.
        /// </summary>
        public static Strip GetStrip(int melradexStripID)
        {
            return GetStrip(melradexStripID, null);
        }

        /// <summary>
        /// Returns the first strip with that ID or throws when there is none; a parse failure is
        /// not caught. The connection, passed or created, is handed to
        /// NormallyCloseMELRADEXConnection at the end.
        /// </summary>
        public static Strip GetStrip(int melradexStripID, OracleConnection passedConnection)
        {
            Strip output = null;
            string query = @"SELECT * FROM PANEL_STRIP WHERE Strip_ID = " + melradexStripID;
            OracleConnection conn = null;
            if (passedConnection == null)
            {
                conn = DatabaseUtility.ConnectToMELRADEX();
            }
            else
            {
                conn = passedConnection;
                if (conn.State.Equals(ConnectionState.Closed))
                {
                    conn.Open();
                }
            }
            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            if (result.HasRows)
            {
                result.Read();
                output = ParseMELRADEXStrip(result);
            }
            else
            {
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetStrip(int melradexStripID) - Unable to locate strip with MELRADEX Strip ID " + melradexStripID + " in the MELRADEX database.");
            }
            result.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            return output;
        }


        /// <summary>
        /// Returns every strip with this exact name; no match throws.
        /// </summary>
        public static ArrayList GetStrip(string stripName)
        {
            ArrayList output = new ArrayList();
            string query = @"SELECT * FROM PANEL_STRIP WHERE Strip_Name = '" + EscapeSqlLiteral(stripName) + "'";
            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            if (result.HasRows)
            {
                while (result.Read())
                {
                    Strip output1 = null;
                    output1 = ParseMELRADEXStrip(result);
                    output.Add(output1);
                }
            }
            else
            {
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetStrip(int melradexStripID) - Unable to locate strip with Strip Name " + stripName + " in the MELRADEX database.");
            }
            result.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            return output;
        }

        /// <summary>
        /// Returns the engineer_name of a project given its ID as text, or null when the text is
        /// not an integer. The query uses the text as given, so 1 looks up ID 1 directly; the
        /// translated number only decides whether the As-Built fallback below runs. Each query
        /// opens its own connection.
        /// </summary>
        public static string GetProjectNameByID(string projectID)
        {
            string projectName = null;
            int projNameID = 0;
            if (int.TryParse(projectID, out projNameID))
            {
                bool dummy = false;
                if (projNameID == 1)//As-Built (the internal ID for "As-Built" is "1". It should be 0 instead.
                    projNameID = 0;
                else if (projNameID < 0)
                {
                    dummy = true;
                    projNameID = -projNameID;
                }

                string query2;
                // projectID here is the caller's original text, not the translated projNameID.
                query2 = @"SELECT * FROM engineering_project where eng_proj_id = " + projectID;

                OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
                OracleDataReader result = DatabaseUtility.ExecuteQuery(query2, conn);
                if (result.HasRows)
                {
                    result.Read();
                    projectName = DatabaseUtility.DbString(result,
                        DatabaseUtilityConstant.EngineeringProjectTableColumnNameMELRADEX.ENGINEER_NAME.ToString(),
                        7);
                }
                result.Close();
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

                //If the Engineering Project ID corresponds to "As-Built", it will show that it exists, but have an engineer name length
                // of 0.  In this case, we want to look up the name corresponding to the ID = 1, which is "As-Built".  However, they 
                // changed it to put a filler in there if the first (0) id returns nothing.
                if (projNameID == 0)
                {
                    // When projNameID is 0 and no row was found, projectName is still null here.
                    if (string.IsNullOrEmpty(projectName))
                    {
                        // When input 0 or 1 found no name, the name stored under ID 1 is tried
                        // next.
                        query2 = @"SELECT * FROM engineering_project where eng_proj_id = 1";//Hardcoded Value of "As-Built" in MELRADEX.

                        conn = DatabaseUtility.ConnectToMELRADEX();
                        result = DatabaseUtility.ExecuteQuery(query2, conn);
                        if (result.HasRows)
                        {
                            result.Read();
                            projectName = DatabaseUtility.DbString(result,
                            DatabaseUtilityConstant.EngineeringProjectTableColumnNameMELRADEX.ENGINEER_NAME.ToString(),
                            7);
                        }
                        result.Close();
                        DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                    }
                    // If both lookups come back empty the fixed name As-Built is used, so inputs 0
                    // and 1 never give null or an empty name.
                    if (string.IsNullOrEmpty(projectName))
                    {
                        projectName = "As-Built";
                    }
                    else if (dummy)
                    {
                        projectName += " (Dummy Record)";
                    }
                }
            }
            // For other IDs with no row, null is returned.
            return projectName;
        }

        /// <summary>
        /// Collects the revisions of every drawing whose dwg_key2_id holds the strip ID, with
        /// DISTINCT dropping repeated revision rows. Each record gets the strip ID in both StripID
        /// and MELRADEXStripID, and its project lookup in ParseMELRADEXStripRevision adds further
        /// queries. Records whose revision ID reads as 0 are skipped; errors are rethrown wrapped
        /// after the connection is released.
        /// </summary>
        public static ArrayList GetStripRevisions(int stripID)
        {
            ArrayList revisionList = new ArrayList();

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            try
            {
                string query = @"SELECT distinct revision.* from revision,drawing where drawing.dwg_key2_id = " + stripID +
                    " and drawing.dwg_id=revision.dwg_id";

                OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);
                while (records.Read())
                {
                    StripRevision stripRev = ParseMELRADEXStripRevision(records);
                    stripRev.MELRADEXStripID = stripID;
                    stripRev.StripID = stripID;

                    if (stripRev.RevisionID == 0)
                        continue;

                    if (stripRev != null)
                        revisionList.Add(stripRev);
                }
                records.Close();
            }
            catch (Exception ex)
            {
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetStripRevisions(int stripID) - An Error Occured:\r\n" +
                                    "    " + ex.Message);
            }

            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return revisionList;
        }

        /// <summary>
        /// Determines if the panel id exists in the database or not
        /// </summary>
        /// <param name="melradexPanelID">The panel id to consider</param>
        /// <returns>True if exists in the database, false if not. </returns>
        public static bool ContainsPanel(int melradexPanelID)
        {
            // Existence test only: HasRows decides the answer and no row is read.
            string query = "SELECT * FROM Panel where PANEL_ID = " + melradexPanelID;
            ArrayList output = new ArrayList();

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            // Only existence is tested. The connection opened here is closed on both return
            // paths.
            if (result.HasRows)
            {
                result.Close();
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                return true;
            }
            result.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return false;
        }

        /// <summary>
        /// Determines if the strip id exists in the database or not
        /// </summary>
        /// <param name="melradexStripID">The strip id to consider</param>
        /// <returns>True if exists in the database, false if not. </returns>
        public static bool ContainsStrip(int melradexStripID)
        {
            // Same existence test against PANEL_STRIP.
            string query = "SELECT * FROM Panel_Strip where STRIP_ID = " + melradexStripID;

            ArrayList output = new ArrayList();

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            if (result.HasRows)
            {
                result.Close();
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                return true;
            }
            result.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return false;
        }

        /// <summary>
        /// Looks up the revision save folder for a drawing: first the drawing's dwg_type_id, then
        /// drawing_type.rev_save_path for that type and project. Empty project or drawing text
        /// returns an empty string without a query, and no matching drawing_type row also gives an
        /// empty string.
        /// </summary>
        public static string getArchiveLocation(string projectID, string drawingID)
        {
            if (projectID.Length == 0 || drawingID.Length == 0)
            {
                return "";
            }

            // drawingID is quoted as a string literal, so Oracle converts it for the comparison
            // with dwg_id.
            string query = @"SELECT dwg_type_id FROM drawing where dwg_id = '" + EscapeSqlLiteral(drawingID) + "'";
            string drawingTypeID = "";
            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            if (result.HasRows)
            {
                result.Read();
                drawingTypeID = DatabaseUtility.DbString(result, DatabaseUtilityConstant.DrawingTableMELRADEX.DWG_TYPE_ID.ToString());

            }
            result.Close();

            string location = "";
            // drawingTypeID is inserted unquoted as a number, while the project ID is quoted.
            query = @"SELECT rev_save_path FROM drawing_type where dwg_type_id = " + drawingTypeID + @" and proj_id = '" + EscapeSqlLiteral(projectID) + "'";
            conn = DatabaseUtility.ConnectToMELRADEX();
            result = DatabaseUtility.ExecuteQuery(query, conn);
            if (result.HasRows)
            {
                result.Read();
                location = DatabaseUtility.DbString(result, DatabaseUtilityConstant.DrawingTypeColumnNameMELRADEX.REV_SAVE_PATH.ToString());
            }
            result.Close();

            return location;
        }

        /// <summary>
        /// Gets a single strip revision by its MELRADEX revision ID.
        /// </summary>
        /// <param name="stripRevisionID">The MELRADEX revision ID.</param>
        /// <returns>The StripRevision, or null if it has no revision ID.</returns>
        public static StripRevision GetStripRevision(int stripRevisionID)
        {
            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            StripRevision stripRev = null;
            try
            {
                // Selects the revision together with its drawing's eng_proj_id and dwg_id; only
                // the first row is parsed.
                string query = @"SELECT distinct revision.*,drawing.eng_proj_id,drawing.dwg_id from revision,drawing where revision.rev_id = " + stripRevisionID +
                    " and drawing.dwg_id=revision.dwg_id";

                OracleDataReader records = DatabaseUtility.ExecuteQuery(query, conn);
                if (records.HasRows)
                {
                    records.Read();
                    stripRev = ParseMELRADEXStripRevision(records);
                    // A revision ID of 0 gives null; no row at all also leaves the result null.
                    if (stripRev.RevisionID == 0)
                    {
                        records.Close();
                        DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                        return null;
                    }
                }
                records.Close();
            }
            catch (Exception ex)
            {
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                throw new Exception("MELRADEXDatabaseInterface::GetStripRevisions(int stripID) - An Error Occured:\r\n" +
                                    "    " + ex.Message);
            }

            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            return stripRev;
        }

        /// <summary>
        /// Parses an MELRADEX Strip Revision record.
        /// </summary>
        /// <param name="dataRow">The OracleDataReader at the appropriate record.</param>
        /// <returns>An instance of a StripRevision.</returns>
        public static StripRevision ParseMELRADEXStripRevision(OracleDataReader dataRow)
        {
            StripRevision stripRevision = new StripRevision();
            // RevisionID is read through DbInt. MELRADEXRevisionID is read separately below with a
            // decimal unbox, so the two can differ if one read fails.
            stripRevision.RevisionID = DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.RevisionTableMELRADEX.rev_id.ToString());
            string projectID = "";
            try
            {
                // The drawing ID is read as text and put unquoted into a query, which runs on a
                // new connection to find the drawing's project.
                string drawingID = DatabaseUtility.DbString(dataRow, "dwg_id");
                string query = "SELECT eng_proj_id,drawing.dwg_id from drawing where dwg_id = " + drawingID;
                OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
                OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
                if (result.HasRows)
                {
                    result.Read();
                    projectID = DatabaseUtility.DbString(result, DatabaseUtilityConstant.DrawingTableMELRADEX.eng_proj_id.ToString());
                    result.Close();
                    DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
                }
                // With no drawing row projectID stays empty; GetProjectNameByID then fails to
                // parse it and returns null.
                stripRevision.Project = GetProjectNameByID(projectID);
                // ProjectID is only set when the text parses as an integer.
                if (projectID.Length > 0)
                {
                    int id = -1;
                    if (int.TryParse(projectID, out id))
                        stripRevision.ProjectID = id;
                }
            }
            catch
            {
                // Any failure in the project lookup leaves Project and ProjectID as they were; the
                // revision fields below are still read.
                projectID = "";
            }
            try
            {
                stripRevision.MELRADEXRevisionID = (int)((decimal)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_id.ToString()]);
            }
            catch { stripRevision.MELRADEXRevisionID = 0; }
            try
            {
                stripRevision.RevisionNumber = (string)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_no.ToString()];
            }
            catch { stripRevision.RevisionNumber = ""; }
            try
            {
                stripRevision.RevisionDate = Convert.ToDateTime(dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_date.ToString()].ToString());
            }
            catch { stripRevision.RevisionDate = DateTime.MinValue; }
            try
            {
                stripRevision.RevisionDescription = (string)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.rev_desc.ToString()];
            }
            catch { stripRevision.RevisionDescription = ""; }
            try
            {
                stripRevision.MELRADEXUserName = (string)dataRow[DatabaseUtilityConstant.RevisionTableMELRADEX.user_name.ToString()];
            }
            catch { stripRevision.MELRADEXUserName = ""; }
            return stripRevision;
        }

        /// <summary>
        /// Loads the convention on a fresh connection.
        /// </summary>
        private static List<NameComponent> GetNamingConvention(NameComponent.AttributeType attributeType, int unitID)
        {
            return GetNamingConvention(attributeType, unitID, null);
        }

        /// <summary>
        /// Gets the naming convention components for loops or tags of a unit.
        /// </summary>
        /// <param name="attributeType">Loop or tag naming.</param>
        /// <param name="unitID">The MELRADEX unit ID.</param>
        /// <param name="passedConnection">Connection to use in the call, if null, will create new connection</param>
        /// <returns>The ordered list of name components.</returns>
        private static List<NameComponent> GetNamingConvention(NameComponent.AttributeType attributeType, int unitID, OracleConnection passedConnection)
        {
            List<NameComponent> components = new List<NameComponent>();
            ArrayList nameOrder = new ArrayList();
            ArrayList foundAttributes = new ArrayList();
            string typeName = NameComponent.GetAttributeType(attributeType);
            string attributeNames = string.Empty;

            // Loop and Tag each supply their own ordered list of name parts; any other type leaves
            // the list empty, which leads to the exception below.
            if (attributeType.Equals(NameComponent.AttributeType.Loop))
            {
                nameOrder = Loop.GetNameOrder();
            }
            else if (attributeType.Equals(NameComponent.AttributeType.Tag))
            {
                nameOrder = Tag.GetNameOrder();
            }

            string separator = string.Empty;
            // Only attributes with a known MELRADEX name are included in the IN list. If none are
            // known, the method throws below.
            foreach (NameComponent.NameOrder order in nameOrder)
            {
                string orderName = NameComponent.GetAttributeName(order);
                if (!string.IsNullOrEmpty(orderName))
                {
                    // Builds a quoted, comma-separated IN list, skipping attributes with no
                    // MELRADEX name. Example: names X and Y give 'X', 'Y'.
                    attributeNames = attributeNames + separator + "'" + orderName + "'";
                    separator = ", ";
                }
            }

            if (attributeNames.Length == 0)
            {
                throw new Exception("getNamingConvention(Object o)::Was not able to translate the attribute names");
            }

            OracleConnection conn = null;
            if (passedConnection == null)
            {
                conn = DatabaseUtility.ConnectToMELRADEX();
            }
            else
            {
                conn = passedConnection;
                if (conn.State.Equals(ConnectionState.Closed))
                {
                    conn.Open();
                }
            }

            // Selects the convention rows for this unit and type whose func_parm2 is above 0,
            // ordered by seq_num, so components come out in naming order.
            string query = "SELECT DISTINCT c.seq_num, a.tag_conv_attr_name, a.tag_conv_template, a.attr_len_min, c.func_parm2, c.unit_preffix " +
                "FROM unit_tag_convention c, tag_convention_type t, tag_convention_attributes a WHERE t.tag_conv_type_name = '" + typeName +
                "' AND c.tag_conv_type_id = t.tag_conv_type_id AND a.tag_conv_type_id = t.tag_conv_type_id AND c.tag_conv_attr_id = a.tag_conv_attr_id " +
                "AND c.unit_id = '" + unitID + "' AND a.tag_conv_attr_name IN (" + attributeNames + ") AND c.func_parm2 > 0 ORDER BY c.seq_num";

            OracleDataReader result = DatabaseUtility.ExecuteQuery(query, conn);
            if (result.HasRows)
            {
                while (result.Read())
                {
                    string attributeName = DatabaseUtility.DbString(result, "tag_conv_attr_name");
                    NameComponent.NameOrder attribute = NameComponent.GetAttribute(attributeName);
                    // Each attribute is kept once, at its first seq_num; names that GetAttribute
                    // maps to Unknown are dropped.
                    if (!foundAttributes.Contains(attribute) && attribute != NameComponent.NameOrder.Unknown)
                    {
                        foundAttributes.Add(attribute);
                        NameComponent component = new NameComponent(attribute);
                        component.Type = attributeType;
                        // Size comes from FUNC_PARM2, which the query already limits to values
                        // above 0.
                        component.Size = DatabaseUtility.DbInt(result, "FUNC_PARM2");
                        // A component is required when its minimum length is above 0.
                        component.Required = DatabaseUtility.DbInt(result, "ATTR_LEN_MIN") > 0;
                        component.Prefix = DatabaseUtility.DbString(result, "UNIT_PREFFIX");
                        string template = DatabaseUtility.DbString(result, "TAG_CONV_TEMPLATE");
                        int number = 0;
                        // A template that parses as an int marks a numeric part. Example: 0000
                        // parses, giving Numeric, while AA or an empty template do not, giving
                        // AlphaNumeric.
                        bool isNumeric = int.TryParse(template, out number);
                        if (isNumeric)
                        {
                            component.Format = NameComponent.NameType.Numeric;
                        }
                        else
                        {
                            component.Format = NameComponent.NameType.AlphaNumeric;
                        }
                        components.Add(component);
                    }
                }
            }

            // A caller's connection stays open.
            if (passedConnection == null)
            {
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);
            }
            return components;
        }

        /// <summary>
        /// Returns the full file path, not just the folder, on a fresh connection.
        /// </summary>
        public static string getSpecsheetArchiveFilePath(Object o, string revisionNumber)
        {
            return getSpecsheetArchiveFilePath(o, revisionNumber, false);
        }

        /// <summary>
        /// Uses a fresh connection.
        /// </summary>
        public static string getSpecsheetArchiveFilePath(Object o, string revisionNumber, bool directoryOnly)
        {
            return getSpecsheetArchiveFilePath(o, revisionNumber, directoryOnly, null);
        }

        /// <summary>
        /// Returns the full file path, using the caller's connection.
        /// </summary>
        public static string getSpecsheetArchiveFilePath(Object o, string revisionNumber, OracleConnection passedConnection)
        {
            return getSpecsheetArchiveFilePath(o, revisionNumber, false, passedConnection);
        }

        /// <summary>
        /// Returns an archive path for a Tag, Loop or Strip revision; any other object gives an
        /// empty string. A connection created here is released before returning, while a passed one
        /// stays open.
        /// </summary>
        public static string getSpecsheetArchiveFilePath(Object o, string revisionNumber, bool directoryOnly, OracleConnection passedConnection)
        {
            string value = string.Empty;
            OracleConnection goodConnection = null;
            if (passedConnection == null)
            {
                goodConnection = DatabaseUtility.ConnectToMELRADEX();
            }
            else
            {
                goodConnection = passedConnection;
                if (goodConnection.State.Equals(ConnectionState.Closed))
                {
                    goodConnection.Open();
                }
            }
            if (o is Tag)
            {
                Tag t = (Tag)o;
                // Tag: the folder is the rev_save_path of the drawing type of the tag's spec-sheet
                // drawing, limited to the tag's project; only the first row is used.
                string query = @"SELECT rev_save_path FROM drawing_type,drawing,spec_sheet_data where spec_sheet_data.cmpnt_id = " + t.MELRADEXTagID +
                @" and drawing.dwg_id = spec_sheet_data.dwg_id and drawing.dwg_type_id = drawing_type.dwg_type_id and drawing_type.eng_proj_id =" +
                    t.MELRADEXProjectID;
                OracleDataReader result = DatabaseUtility.ExecuteQuery(query, goodConnection);
                string path = string.Empty;
                if (result.HasRows)
                {
                    result.Read();
                    path = DatabaseUtility.DbString(result, "rev_save_path");
                }
                result.Close();

                // With directoryOnly the folder is returned even when no stored file exists for
                // that revision.
                if (directoryOnly)
                    value = path;
                else
                {
                    // Finds the stored main spec file for the tag's drawing and revision number.
                    query = @"SELECT spec_file_main,spec_file_multi FROM spec_revision_store,spec_sheet_data,drawing where spec_sheet_data.cmpnt_id = " +
                  t.MELRADEXTagID + @" and drawing.dwg_id = spec_sheet_data.dwg_id and spec_revision_store.cmpnt_id = spec_sheet_data.cmpnt_id and " +
                  @"spec_revision_store.dwg_id = drawing.dwg_id and spec_revision_store.rev_no = '" + EscapeSqlLiteral(revisionNumber) + @"'";

                    result = DatabaseUtility.ExecuteQuery(query, goodConnection);
                    if (result.HasRows)
                    {
                        result.Read();
                        // Folder and file name are joined by plain concatenation with no separator
                        // inserted; if no file row is found the result stays empty even though a
                        // folder was found.
                        value = path + DatabaseUtility.DbString(result, "spec_file_main");
                    }
                    result.Close();
                }
            }
            else if (o is Loop)
            {
                Loop l = (Loop)o;
                int dwgID = 0;
                // Loop: the first LOOP_DRAWING row gives the drawing; with none, dwgID stays 0 and
                // is still used in the next query.
                string query = "SELECT dwg_id FROM LOOP_DRAWING where loop_id=" + l.MELRADEXLoopID;
                OracleDataReader result = DatabaseUtility.ExecuteQuery(query, goodConnection);
                if (result.HasRows)
                {
                    result.Read();
                    dwgID = (int)((decimal)result["dwg_id"]);
                }
                result.Close();

                query = @"SELECT path_file_name FROM save_revision_store where dwg_id = " + dwgID + @" and save_revision_store.rev_no = '" + EscapeSqlLiteral(revisionNumber) + @"'";

                result = DatabaseUtility.ExecuteQuery(query, goodConnection);
                if (result.HasRows)
                {
                    result.Read();
                    // path_file_name holds the full file path, so directoryOnly reduces it to its
                    // folder with Path.GetDirectoryName, skipped for an empty value.
                    value = DatabaseUtility.DbString(result, "path_file_name");

                    if (directoryOnly && value.Length > 0)
                        value = Path.GetDirectoryName(value);
                }
                result.Close();
            }
            else if (o is Strip)
            {
                Strip s = (Strip)o;
                int dwgID = 0;
                // Strip: the drawing is the one whose dwg_key2_id equals the strip ID; only the
                // first row is used, and with none dwgID stays 0.
                string query = "SELECT drawing.dwg_id from drawing where drawing.dwg_key2_id = " + s.MELRADEXStripID;
                OracleDataReader result = DatabaseUtility.ExecuteQuery(query, goodConnection);
                if (result.HasRows)
                {
                    result.Read();
                    dwgID = (int)((decimal)result["dwg_id"]);
                }
                result.Close();

                query = @"SELECT path_file_name FROM save_revision_store where dwg_id = " + dwgID + @" and save_revision_store.rev_no = '" + EscapeSqlLiteral(revisionNumber) + @"'";

                result = DatabaseUtility.ExecuteQuery(query, goodConnection);
                if (result.HasRows)
                {
                    result.Read();
                    value = DatabaseUtility.DbString(result, "path_file_name");

                    if (directoryOnly)
                        value = Path.GetDirectoryName(value);
                }
                result.Close();
            }
            // A connection created here is released before returning.
            if (passedConnection == null)
            {
                DatabaseUtility.NormallyCloseMELRADEXConnection(ref goodConnection);
            }
            return value;
        }

        #region SQL Database common use methods
        /// <summary>
        /// Gets the open cursor count
        /// </summary>
        /// <returns>The highest number of currently open cursors</returns>
        public static int getOpenCurserAmount()
        {
            int value = 0;
            // Reads Oracle's v$sesstat, v$statname and v$parameter views, so the database user
            // needs access to them. highest_open_cur is the largest opened-cursors-current value
            // of any session; max_open_cur, the open_cursors setting, is selected but not
            // returned.
            string query = "select max(a.value) as highest_open_cur, p.value as max_open_cur from v$sesstat a, v$statname b, v$parameter p " +
                "where a.statistic# = b.statistic# and b.name = 'opened cursors current' " +
                "and p.name= 'open_cursors' group by p.value";

            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            OracleDataReader result = null;
            try
            {
                OracleCommand myCommand = new OracleCommand(query, conn);
                result = myCommand.ExecuteReader();
                myCommand.Dispose();
            }
            catch (Exception errorMsg)
            {
                throw new Exception("DatabaseUtility::getOpenCurserAmount(...): An error has occured executing this query:\r\n" + query + "\r\n" +
                    errorMsg.Message + "\r\n" + errorMsg.StackTrace);
            }

            // No row gives 0.
            if (result.Read())
            {
                value = DatabaseUtility.DbInt(result, "highest_open_cur");
            }

            result.Close();
            DatabaseUtility.NormallyCloseMELRADEXConnection(ref conn);

            return value;
        }
        #endregion
        #region misc methods used mostly for sql server
        /// <summary>
        /// Increment unique ID takes the existing value of the unique ID and increments the unique ID table. You will get the value back
        /// that was incremented so that you can use it
        /// </summary>
        /// <param name="connection">The connection to the database to make the modifications to</param>
        /// <returns>The value of the unique id that was incremented</returns>
        public static int getUniqueID(OracleConnection connection)
        {
            // -1 is returned if the sequence query gives no row.
            int value = -1;
            // The caller's connection is opened if closed and left open afterwards.
            if (connection.State.Equals(ConnectionState.Closed))
            {
                connection.Open();
            }
            // Reading nextval advances seq_next_id, so each call returns a new number and that
            // number is used up even if the caller discards it.
            string selectQuery = "SELECT seq_next_id.nextval FROM dual";

            try
            {
                OracleCommand myCommand = new OracleCommand(selectQuery, connection);
                OracleDataReader result = null;
                result = myCommand.ExecuteReader();
                if (result.Read())
                {
                    value = DatabaseUtility.DbInt(result, "NEXTVAL");
                }
                result.Close();
                myCommand.Dispose();
            }
            catch (Exception errorMsg)
            {
                throw new Exception("MELRADEXDatabaseInterface::getUniqueID: An error has occured executing this query:\r\n" + selectQuery + "\r\n" +
                    errorMsg.Message + "\r\n" + errorMsg.StackTrace);
            }

            return value;
        }
        /// <summary>
        /// Gets the current value of the unique ID table (SQL Server version)
        /// </summary>
        /// <param name="connection">The connection to the database to read from</param>
        /// <returns>The current value of the unique id</returns>
        public static int getUniqueID(SqlConnection connection)
        {
            int value = -1;
            if (connection.State.Equals(ConnectionState.Closed))
            {
                connection.Open();
            }
            // Only reads the current NEXT_ID without changing it, so two calls return the same
            // value; IncrementUniqueID_SqlServer is the variant that advances it.
            string selectQuery = "SELECT next_id from seq_next_id";
            try
            {
                SqlCommand myCommand = new SqlCommand(selectQuery, connection);
                SqlDataReader result = null;
                result = myCommand.ExecuteReader();
                if (result.Read())
                {
                    value = DatabaseUtility.DbInt_SqlServer(result, "NEXT_ID");
                }
                result.Close();
                myCommand.Dispose();
            }
            catch (Exception errorMsg)
            {
                throw new Exception("MELRADEXDatabaseInterface::getUniqueID: An error has occured executing this query:\r\n" + selectQuery + "\r\n" +
                    errorMsg.Message + "\r\n" + errorMsg.StackTrace);
            }
            return value;
        }

        /// <summary>
        /// Increment unique ID takes the existing value of the unique ID and increments the unique ID table. You will get the value back
        /// that was incremented so that you can use it
        /// </summary>
        /// <param name="connection">The connection to the database to make the modifications to</param>
        /// <returns>The value of the unique id that was incremented</returns>
        public static int IncrementUniqueID_SqlServer(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new Exception("MELRADEXDatabaseInterface::IncrementUniqueID_SqlServer - not connected");
            }
            if (connection.State.Equals(ConnectionState.Closed))
            {
                connection.Open();
            }
            bool isTransacting = false;
            int uniqueID = -1;
            SqlTransaction transaction = null;

            string selectQuery = "select NEXT_ID from SEQ_NEXT_ID";
            try
            {

                // The read and the update run in one transaction so that a failure in either is
                // rolled back.
                transaction = connection.BeginTransaction();
                isTransacting = true;
                // The reader is disposed before the update because a SqlConnection cannot run
                // another command while a reader is open unless multiple active result sets are
                // enabled.
                using (SqlDataReader result = DatabaseUtility.ExecuteQuery_SqlServer(selectQuery, connection, transaction))
                {
                    if (result.Read())
                    {
                        uniqueID = DatabaseUtility.DbInt_SqlServer(result, "NEXT_ID");
                    }
                } // result gets closed here.

                // Now that we no longer have a result set, execute the non query and increment next id.
                string query = "update SEQ_NEXT_ID set NEXT_ID = " + (uniqueID + 1);
                // Example: NEXT_ID 100 is returned and the table is set to 101. With no row,
                // uniqueID stays -1 and NEXT_ID is set to 0.
                DatabaseUtility.ExecuteNonQuery(query, connection, transaction);
                transaction.Commit();
                isTransacting = false;
            }
            catch (Exception errorMsg)
            {
                if (isTransacting)
                {
                    transaction.Rollback();
                }
                throw new Exception("MELRADEXDatabaseInterface::IncrementUniqueID_SqlServer: An error has occured executing this query:\r\n"
                    + selectQuery + "\r\n" + errorMsg.Message + "\r\n" + errorMsg.StackTrace);
            }
            return uniqueID;
        }



        #endregion


        /// <summary>
        /// Gets a list of all the tables in a database that have a column with a given name.
        /// </summary>
        /// <param name="inputConnection">The connection used for the query</param>
        /// <param name="columnName">The column name to look for</param>
        /// <returns>An ArrayList of the table names that have the columns</returns>
        public static ArrayList getTableNamesContainingColumn(DbConnection inputConnection, string columnName)
        {
            // Searches all owners.
            return getTableNamesContainingColumn(inputConnection, columnName, null);
        }

        /// <summary>
        /// An empty column name returns an empty list without touching the connection; a closed
        /// connection is opened and left open.
        /// </summary>
        public static ArrayList getTableNamesContainingColumn(DbConnection inputConnection, string columnName, string owner)
        {
            ArrayList tableNames = new ArrayList();
            if (columnName.Length == 0)
            {
                return tableNames;
            }

            if (inputConnection.State.Equals(ConnectionState.Closed))
            {
                inputConnection.Open();
            }

            string query = string.Empty;

            DbDataReader records;
            if (inputConnection is OracleConnection)
            {
                // column_name and owner are compared with LIKE, so percent signs and underscores
                // in them act as wildcards.
                if (owner == null)
                    query = @"select table_name from all_tab_columns where column_name LIKE '" + EscapeSqlLiteral(columnName) + "' order by table_name";
                else
                    query = @"select table_name from all_tab_columns where owner LIKE '" + EscapeSqlLiteral(owner) + "' and column_name LIKE '" + EscapeSqlLiteral(columnName) + "' order by table_name";
                records = DatabaseUtility.ExecuteQuery(query, (OracleConnection)inputConnection);
            }
            else if (inputConnection is SqlConnection)
            {
                if (owner == null)
                    query = @"select TABLE_NAME from INFORMATION_SCHEMA.COLUMNS where COLUMN_NAME like '" + EscapeSqlLiteral(columnName) + "' order by TABLE_NAME";
                else
                    query = @"select TABLE_NAME from INFORMATION_SCHEMA.COLUMNS where COLUMN_NAME like '" + EscapeSqlLiteral(columnName) + "' order by TABLE_NAME";
                records = DatabaseUtility.ExecuteSQLQuery(query, (SqlConnection)inputConnection, null);
            }
            else
            {
                // Connection types other than Oracle and SQL Server throw.
                throw new Exception("getTableNamesContainingColumn:: Database type not handled");
            }
            while (records.Read())
            {
                string tableName = string.Empty;
                if (inputConnection is OracleConnection)
                {
                    tableName = DatabaseUtility.DbString((OracleDataReader)records, "TABLE_NAME");
                }
                else if (inputConnection is SqlConnection)
                {
                    tableName = DatabaseUtility.DbString_SqlServer((SqlDataReader)records, "TABLE_NAME");
                }
                // Each name is added once, so a table found under several owners appears once.
                if (tableName.Length > 0 && !tableNames.Contains(tableName))
                {
                    tableNames.Add(tableName);
                }
            }
            records.Close();

            return tableNames;
        }

        /// <summary>
        /// Gets all the table names within the database
        /// </summary>
        /// <param name="inputConnection">The MELRADEX Connection that you will be using</param>
        /// <returns>An ArrayList of table names as strings</returns>
        public static ArrayList getAllTableNames(OracleConnection inputConnection)
        {
            ArrayList tableNames = new ArrayList();
            if (inputConnection.State.Equals(ConnectionState.Closed))
            {
                inputConnection.Open();
            }

            // all_tables lists every table the user can see, from all owners; a name shared by
            // several owners is kept once.
            string query = @"select table_name from all_tables order by table_name";
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, inputConnection);
            while (records.Read())
            {
                string tableName = DatabaseUtility.DbString(records, "TABLE_NAME");
                if (tableName.Length > 0 && !tableNames.Contains(tableName))
                {
                    tableNames.Add(tableName);
                }
            }
            records.Close();

            return tableNames;
        }

        /// <summary>
        /// Gets the unit table names. these have the column as the foreign key
        /// </summary>
        /// <param name="inputConnection">The MELRADEX Connection that you will be using</param>
        /// <returns>An ArrayList of table names as strings</returns>
        public static ArrayList getAllUnitTableNames(OracleConnection inputConnection)
        {
            ArrayList tableNames = new ArrayList();
            if (inputConnection.State.Equals(ConnectionState.Closed))
            {
                inputConnection.Open();
            }

            // The loop below collects COLUMN_NAME values of primary-key constraint columns,
            // matched through the outer join to tables that have a UNIT_ID column, and returns
            // those distinct column names in order of first appearance.
            string query = @"SELECT cols.column_name "
            + "from all_constraints cons, all_cons_columns cols,all_tab_columns "
            + "where all_tab_columns.column_name = 'UNIT_ID' and all_tab_columns.table_name = cols.table_name(+) "
            + "and cons.constraint_type = 'P' "
            + "and cons.constraint_name = cols.constraint_name "
            + "order by cols.table_name,cols.column_name";
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, inputConnection);
            while (records.Read())
            {
                string tableName = DatabaseUtility.DbString(records, "COLUMN_NAME");
                if (tableName.Length > 0 && !tableNames.Contains(tableName))
                {
                    tableNames.Add(tableName);
                }
            }
            records.Close();

            return tableNames;

        }
        /// <summary>
        /// Returns the row count of the named table, or -1 for an unsupported connection type or
        /// any error; the table name goes into the query as given and a closed connection is opened
        /// and left open.
        /// </summary>
        public static int getTableRowCount(string table, DbConnection passedConnection)
        {
            int value = 0;
            if (passedConnection.State.Equals(ConnectionState.Closed))
            {
                passedConnection.Open();
            }
            string query = @"select COUNT(*) as COUNT from " + table;
            try
            {
                DbDataReader records = null;
                if (passedConnection is OracleConnection)
                {
                    records = DatabaseUtility.ExecuteQuery(query, (OracleConnection)passedConnection);
                    while (records.Read())
                    {
                        value = DatabaseUtility.DbInt((OracleDataReader)records, "COUNT");
                    }
                }
                else if (passedConnection is SqlConnection)
                {
                    records = DatabaseUtility.ExecuteQuery_SqlServer(query, (SqlConnection)passedConnection);
                    while (records.Read())
                    {
                        value = DatabaseUtility.DbInt_SqlServer((SqlDataReader)records, "COUNT");
                    }
                }
                else
                {
                    return -1;
                }

                records.Close();
            }
            catch (Exception)
            {
                return -1;
            }

            return value;
        }

        /// <summary>
        /// Gets all the table names within the database
        /// </summary>
        /// <param name="inputConnection">The MELRADEX Connection that you will be using</param>
        /// <returns>An ArrayList of table names as strings</returns>
        public static ArrayList getAllTableNames(OracleConnection inputConnection, string owner)
        {
            ArrayList tableNames = new ArrayList();
            if (inputConnection.State.Equals(ConnectionState.Closed))
            {
                inputConnection.Open();
            }

            // owner is matched exactly against the dictionary's owner column.
            string query = @"select table_name from all_tables where owner = '" + EscapeSqlLiteral(owner) + @"' order by table_name";
            OracleDataReader records = DatabaseUtility.ExecuteQuery(query, inputConnection);
            while (records.Read())
            {
                string tableName = DatabaseUtility.DbString(records, "TABLE_NAME");
                if (tableName.Length > 0 && !tableNames.Contains(tableName))
                {
                    tableNames.Add(tableName);
                }
            }
            records.Close();

            return tableNames;
        }

        public static ArrayList getAllTableNamesWithGenericConnection(DbConnection inputConnection)
        {
            return getAllTableNamesWithGenericConnection(inputConnection, string.Empty);
        }

        public static ArrayList getAllTableNamesWithGenericConnection(DbConnection inputConnection, string owner)
        {
            return getAllTableNamesWithGenericConnection(inputConnection, owner, false);
        }

        /// <summary>
        /// Lists table names for SQL Server, Oracle or OLE DB connections; other types throw. The
        /// connection is opened if closed and left open.
        /// </summary>
        public static ArrayList getAllTableNamesWithGenericConnection(DbConnection inputConnection, string owner, bool useinformationschema)
        {
            if (inputConnection.State.Equals(ConnectionState.Closed))
            {
                inputConnection.Open();
            }
            string query;
            if (inputConnection is SqlConnection)
            {
                if (!useinformationschema)
                {
                    // The schema name is lowercased before it is compared with the owner text; an
                    // empty owner replaces this with a query over all tables.
                    query = @"select sys.Tables.* from sys.Tables inner join sys.schemas on sys.tables.schema_id = sys.schemas.schema_id " +
                        "where lower(sys.schemas.name) = '" + Global.Quote(Global.EmptyNull(owner)) + "' order by sys.tables.name";
                    if (string.IsNullOrEmpty(owner))
                    {
                        query = @"select * from sys.Tables order by name";
                    }
                    return generateTableNamesFromSQL(DatabaseUtility.ExecuteSQLQuery(query, (SqlConnection)inputConnection, null), "name");
                }
                else
                {
                    // information_schema.tables covers tables and views of every schema, read from
                    // table_name; owner plays no part in this variant.
                    query = @"select * from information_schema.tables order by table_name";
                    return generateTableNamesFromSQL(DatabaseUtility.ExecuteSQLQuery(query, (SqlConnection)inputConnection, null), "table_name");
                }
            }
            else if (inputConnection is OracleConnection)
            {
                // An empty owner replaces this with a query over all tables visible to the user.
                query = @"select table_name from all_tables where owner = '" + EscapeSqlLiteral(owner) + @"' order by table_name";
                if (owner == string.Empty)
                {
                    query = @"select table_name from all_tables order by table_name";
                }
                return generateTableNamesFromOracle(DatabaseUtility.ExecuteQuery(query, (OracleConnection)inputConnection));

            }
            else if (inputConnection is OleDbConnection)
            {
                query = @"SELECT Name FROM MSysObjects WHERE Type = 1";
                return generateTableNamesFromAccess(DatabaseUtility.ExecuteQuery_Access(query, (OleDbConnection)inputConnection));
            }
            else
                throw new Exception("The database is not supported");
        }

        /// <summary>
        /// Each of these helpers skips empty names, keeps each name once in first-seen order and
        /// closes the reader it is given.
        /// </summary>
        private static ArrayList generateTableNamesFromOracle(OracleDataReader result)
        {
            ArrayList tableNames = new ArrayList();
            while (result.Read())
            {
                string tableName = DatabaseUtility.DbString(result, "TABLE_NAME");
                if (tableName.Length > 0 && !tableNames.Contains(tableName))
                {
                    tableNames.Add(tableName);
                }
            }
            result.Close();
            return tableNames;
        }

        private static ArrayList generateTableNamesFromAccess(OleDbDataReader result)
        {
            ArrayList tableNames = new ArrayList();
            while (result.Read())
            {
                string tableName = DatabaseUtility.DbString_Access(result, "Name");
                if (tableName.Length > 0 && !tableNames.Contains(tableName))
                {
                    tableNames.Add(tableName);
                }
            }
            result.Close();
            return tableNames;
        }
        /// <summary>
        /// Reads the name column, as returned by sys.tables.
        /// </summary>
        private static ArrayList generateTableNamesFromSQL(SqlDataReader result)
        {
            return generateTableNamesFromSQL(result, "name");
        }
        private static ArrayList generateTableNamesFromSQL(SqlDataReader result, string tablefield)
        {
            ArrayList tableNames = new ArrayList();
            while (result.Read())
            {
                string tableName = DatabaseUtility.SqlDbString(result, tablefield);
                if (tableName.Length > 0 && !tableNames.Contains(tableName))
                {
                    tableNames.Add(tableName);
                }
            }
            result.Close();
            return tableNames;
        }

        /// <summary>
        /// Enables or disables the triggers on a given table
        /// </summary>
        /// <param name="table">The table that you will be enabling or Disabling triggers on</param>
        /// <param name="enable">True if you are enabling; False if you are disabling the triggers</param>
        /// <returns>An exception if something bad happens; otherwise null</returns>
        public static Exception SetTriggers(string table, bool enable, OracleConnection passedconnection)
        {
            OracleConnection targetconnection = passedconnection;
            // A null connection is replaced by a new one inside the helper; a failure to open is
            // returned without running anything.
            Exception parammissing = OpenConnectionParameter(ref targetconnection);
            if (parammissing != null)
                return parammissing;
            OracleTransaction transaction = targetconnection.BeginTransaction();
            try
            {
                // The table name is upper-cased and double-quoted, so it is matched exactly in
                // uppercase. Example: loop with enable false gives alter table "LOOP" disable all
                // triggers.
                string query = @"alter table """ + table.ToUpper() + @""" " + (enable ? "enable" : "disable") + @" all triggers";

                OracleCommand myCommand = new OracleCommand(query, targetconnection, transaction);
                myCommand.ExecuteNonQuery();
                transaction.Commit();
                return null;
            }
            catch (Exception errorMsg)
            {
                transaction.Rollback();
                // Failures are returned, not thrown; null means the statement ran and was
                // committed.
                return errorMsg;
            }

        }

        /// <summary>
        /// Loops through the given table to find the specified object.
        /// </summary>
        /// <param name="passedConnection"></param>
        /// <param name="columnName">The column data to return for the object</param>
        /// <param name="objectTable">The table that contains the object</param>
        /// <param name="objectID">The object's ID</param>
        /// <param name="objectIDColumnName">The object's ID column</param>
        /// <returns></returns>
        public static string getColumnForObject(DbConnection passedConnection, string columnName, string objectTable, string objectID, string objectIDColumnName)
        {
            // Only Oracle connections are queried; any other connection, any error or no row gives
            // an empty string.
            string value = string.Empty;
            if (passedConnection is OracleConnection)
            {
                try
                {
                    // Column, table and ID-column names go into the query as given; only objectID
                    // is escaped and quoted as a string literal.
                    string query = @"SELECT " + columnName + @" FROM " + objectTable + @" WHERE " + objectIDColumnName + @" = '" + EscapeSqlLiteral(objectID) + @"'";

                    ArrayList output = new ArrayList();
                    OracleDataReader result = DatabaseUtility.ExecuteQuery(query, (OracleConnection)passedConnection);
                    if (result.HasRows)
                    {
                        while (result.Read())
                        {
                            // Only the first row's value is read.
                            value = DatabaseUtility.DbString(result, columnName);
                            break;
                        }
                    }
                }
                catch { }
            }
            return value;
        }

        #region Get Type Info
        /// <summary>
        /// Gets all instrument codes in MELRADEX database
        /// </summary>
        /// <returns>
        /// An IList of TagType
        /// </returns>
        public static IList<TagType> GetInstrumentCodes()
        {
            // Reads every COMPONENT_FUNCTION_TYPE whose name is not a single space, sorted by
            // name, as instrument-letter TagType codes, and closes the connection in the finally
            // block.
            List<TagType> codes = new List<TagType>();
            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            try
            {
                using (OracleCommand cmd = new OracleCommand("SELECT * FROM COMPONENT_FUNCTION_TYPE " +
                    "WHERE CMPNT_FUNC_TYPE_NAME <> ' '" +
                        " ORDER BY CMPNT_FUNC_TYPE_NAME", conn))
                {
                    using (OracleDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TagType type_ = new TagType(reader["CMPNT_FUNC_TYPE_NAME"].ToString(), string.Empty, CodeType.TagInstrumentLetter);
                                type_.InMELRADEX = true;
                                // ID 0 marks a code with no record in the tool's own store yet.
                                // The MELRADEX key goes in ProcID.
                                type_.ID = 0;
                                // Convert.ToInt32 accepts a decimal or any other numeric type from
                                // the reader; a DBNull throws.
                                type_.ProcID = Convert.ToInt32((reader["CMPNT_FUNC_TYPE_ID"]));
                                // Description, user and change date are copied only when not null;
                                // otherwise the TagType keeps its defaults.
                                if (!(reader["CMPNT_FUNC_TYPE_DESC"] is DBNull))
                                {
                                    type_.Description = reader["CMPNT_FUNC_TYPE_DESC"].ToString();
                                }
                                if (!(reader["USER_NAME"] is DBNull))
                                {
                                    type_.MELRADEXUser = reader["USER_NAME"].ToString();
                                }
                                if (!(reader["CHG_DATE"] is DBNull))
                                {
                                    // CHG_DATE must come back as a DateTime for this cast.
                                    type_.MELRADEXChangeDate = (DateTime)reader["CHG_DATE"];
                                }
                                codes.Add(type_);
                            }
                        }
                    }
                }
            }
            finally
            {
                // The connection is closed directly rather than through
                // NormallyCloseMELRADEXConnection, and only when its state includes Open.
                if (conn != null && (conn.State & ConnectionState.Open) == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return codes;
        }

        /// <summary>
        /// Gets all loop function codes in MELRADEX database
        /// </summary>
        /// <returns>
        /// An IList of TagType
        /// </returns>
        public static IList<TagType> GetLoopFunctionIDCodes()
        {
            // Same pattern over LOOP_FUNCTION, producing loop function identifier codes sorted by
            // name.
            List<TagType> codes = new List<TagType>();
            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            try
            {
                using (OracleCommand cmd = new OracleCommand("SELECT * FROM LOOP_FUNCTION " +
                    "WHERE LOOP_FUNC_NAME <> ' '" +
                        " ORDER BY LOOP_FUNC_NAME", conn))
                {
                    using (OracleDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TagType type_ = new TagType(reader["LOOP_FUNC_NAME"].ToString(), string.Empty, CodeType.LoopFunctionIdentifier);
                                type_.InMELRADEX = true;
                                // ID 0 marks a code with no record in the tool's own store; the
                                // MELRADEX key LOOP_FUNC_ID goes into ProcID.
                                type_.ID = 0;
                                type_.ProcID = Convert.ToInt32((reader["LOOP_FUNC_ID"]));
                                if (!(reader["LOOP_FUNC_DESC"] is DBNull))
                                {
                                    type_.Description = reader["LOOP_FUNC_DESC"].ToString();
                                }
                                if (!(reader["USER_NAME"] is DBNull))
                                {
                                    type_.MELRADEXUser = reader["USER_NAME"].ToString();
                                }
                                if (!(reader["CHG_DATE"] is DBNull))
                                {
                                    type_.MELRADEXChangeDate = (DateTime)reader["CHG_DATE"];
                                }
                                codes.Add(type_);
                            }
                        }
                    }
                }
            }
            finally
            {
                if (conn != null && (conn.State & ConnectionState.Open) == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return codes;
        }

        /// <summary>
        /// Gets all measured variable codes in MELRADEX database
        /// </summary>
        /// <returns>
        /// An IList of TagType
        /// </returns>
        public static IList<TagType> GetLoopMeasuredVariableCodes()
        {
            // Same pattern over LOOP_PROC, producing measured-variable codes keyed by LOOP_PROC_ID
            // in ProcID, with ID 0.
            List<TagType> codes = new List<TagType>();
            OracleConnection conn = DatabaseUtility.ConnectToMELRADEX();
            try
            {
                using (OracleCommand cmd = new OracleCommand("SELECT * FROM LOOP_PROC " +
                    "WHERE LOOP_PROC_NAME <> ' '" +
                        " ORDER BY LOOP_PROC_NAME", conn))
                {
                    using (OracleDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                TagType type_ = new TagType(reader["LOOP_PROC_NAME"].ToString(), string.Empty, CodeType.LoopMeasureVariable);
                                type_.InMELRADEX = true;
                                type_.ID = 0;
                                type_.ProcID = Convert.ToInt32((reader["LOOP_PROC_ID"]));
                                if (!(reader["LOOP_PROC_DESC"] is DBNull))
                                {
                                    type_.Description = reader["LOOP_PROC_DESC"].ToString();
                                }
                                if (!(reader["USER_NAME"] is DBNull))
                                {
                                    type_.MELRADEXUser = reader["USER_NAME"].ToString();
                                }
                                if (!(reader["CHG_DATE"] is DBNull))
                                    type_.MELRADEXChangeDate = (DateTime)reader["CHG_DATE"];
                                codes.Add(type_);
                            }
                        }
                    }
                }
            }
            finally
            {
                if (conn != null && (conn.State & ConnectionState.Open) == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return codes;
        }
        #endregion
        #endregion
        #endregion
    }
}
