/*
 * Holds search criteria for loops and turns them into SQL text for two databases: a Beacon query
 * against the Loop table and a MELRADEX query against the loop table. Both builders read the same
 * name fields and walk the selected Unit's LoopComponents in order, so the unit's naming scheme
 * decides which fields become conditions. Each public generator calls a private builder with a
 * flag that switches between a row query and a Count(*) query. The defaults are empty strings, -1
 * and DateTime.MinValue, and the builders or the base-class helpers compare against these values.
 */
using System;
using System.Collections;

namespace BeaconRCM
{
    public class SearchFilterLoop : SearchFilter
    {
        // Constructor
        public SearchFilterLoop()
        {

        }

        #region Properties

        public int PlantID
        {
            get { return plantID; }
            set { plantID = value; }
        }

        public string AreaName
        {
            get { return areaName; }
            set { areaName = value; }
        }

        public string Equipment
        {
            get { return equipment; }
            set { equipment = value; }
        }

        public string FreeSegment
        {
            get { return freeSegment; }
            set { freeSegment = value; }
        }

        public string Line
        {
            get { return line; }
            set { line = value; }
        }

        public string LoopFunction
        {
            get { return loopFunction; }
            set { loopFunction = value; }
        }

        public string LoopMeasuredVar
        {
            get { return loopMeasuredVar; }
            set { loopMeasuredVar = value; }
        }

        public string LoopName
        {
            get { return loopName; }
            set { loopName = value; }
        }

        public string LoopNumber
        {
            get { return loopNumber; }
            set { loopNumber = value; }
        }

        public string LoopPrefix
        {
            get { return loopPrefix; }
            set { loopPrefix = value; }
        }

        public string LoopSuffix
        {
            get { return loopSuffix; }
            set { loopSuffix = value; }
        }

        public string PID
        {
            get { return pid; }
            set { pid = value; }
        }

        public string PlantName
        {
            get { return plantName; }
            set { plantName = value; }
        }

        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        public string UnitNumber
        {
            get { return unitNumber; }
            set { unitNumber = value; }
        }

        public int EngProjectID
        {
            get { return engProjectID; }
            set { engProjectID = value; }
        }

        public int MELRADEXEngProjectID
        {
            get { return melradexEngProjectID; }
            set { melradexEngProjectID = value; }
        }

        public DateTime ForecastImpStartDate
        {
            get { return forecastImpStartDate; }
            set { forecastImpStartDate = value; }
        }

        public DateTime ForecastImpEndDate
        {
            get { return forecastImpEndDate; }
            set { forecastImpEndDate = value; }
        }

        public DateTime LastEditStartDate
        {
            get { return lastEditStartDate; }
            set { lastEditStartDate = value; }
        }

        public DateTime LastEditEndDate
        {
            get { return lastEditEndDate; }
            set { lastEditEndDate = value; }
        }

        public DateTime LastAuditStartDate
        {
            get { return lastAuditStartDate; }
            set { lastAuditStartDate = value; }
        }

        public DateTime LastAuditEndDate
        {
            get { return lastAuditEndDate; }
            set { lastAuditEndDate = value; }
        }

        public int IgnoreAudit
        {
            get { return ignoreAudit; }
            set { ignoreAudit = value; }
        }

        public int IgnoreNonMerged
        {
            get { return ignoreNonMerged; }
            set { ignoreNonMerged = value; }
        }

        public int IgnoreRevision
        {
            get { return ignoreRevision; }
            set { ignoreRevision = value; }
        }

        public bool IsApproved
        {
            get { return isApproved; }
            set { isApproved = value; }
        }
        #endregion

        /// <summary>
        /// Supplies the table name for the Beacon FROM clause. The MELRADEX builder writes its
        /// table name as a literal instead.
        /// </summary>
        public override string ClassName() { return "Loop"; }

        /// <summary>
        /// Copies every naming field and the Unit reference from a Loop. Dates, project IDs, ignore
        /// flags, PlantID and IsApproved keep their values. A null source leaves the filter
        /// unchanged.
        /// </summary>
        public void CopyNameFields(Loop source)
        {
            if (source != null)
            {
                this.AreaName = source.AreaName;
                this.Equipment = source.Equipment;
                this.FreeSegment = source.FreeSegment;
                this.Line = source.Line;
                this.LoopFunction = source.LoopFunction;
                this.LoopMeasuredVar = source.LoopMeasuredVar;
                this.LoopName = source.LoopName;
                this.LoopNumber = source.LoopNumber;
                this.LoopPrefix = source.LoopPrefix;
                this.LoopSuffix = source.LoopSuffix;
                this.PID = source.PID;
                this.PlantName = source.PlantName;
                this.UnitName = source.UnitName;
                this.UnitNumber = source.UnitNumber;
                this.Unit = source.Unit;
            }
        }

        /// <summary>
        /// Compares the name fields with case-sensitive string equality, but treats plant name and
        /// unit name as wildcards when either side is empty. For example, PlantName "" matches a
        /// loop with PlantName "P1", while UnitNumber must match exactly. The Unit reference is not
        /// compared. The loop and all its string fields must be non-null.
        /// </summary>
        public bool Equals(Loop loop)
        {
            return AreaName.Equals(loop.AreaName) &&
                Equipment.Equals(loop.Equipment) &&
                FreeSegment.Equals(loop.FreeSegment) &&
                Line.Equals(loop.Line) &&
                LoopFunction.Equals(loop.LoopFunction) &&
                LoopMeasuredVar.Equals(loop.LoopMeasuredVar) &&
                LoopName.Equals(loop.LoopName) &&
                LoopNumber.Equals(loop.LoopNumber) &&
                LoopPrefix.Equals(loop.LoopPrefix) &&
                LoopSuffix.Equals(loop.LoopSuffix) &&
                PID.Equals(loop.PID) &&
                (PlantName.Equals(loop.PlantName) || PlantName.Length == 0 || loop.PlantName.Length == 0) &&
                (UnitName.Equals(loop.UnitName) || UnitName.Length == 0 || loop.UnitName.Length == 0) &&
                UnitNumber.Equals(loop.UnitNumber);
        }

        /// <summary>
        /// Returns the same text as the row query, except for SELECT Count(*) RecordCount, no ORDER
        /// BY and no row limit.
        /// </summary>
        public override string GenerateBeaconSQLTotalRecordCount()
        {
            return GenerateBeaconSQL(true);
        }

        public override string GenerateBeaconSQL()
        {
            return GenerateBeaconSQL(false);
        }

        /// <summary>
        /// Collects conditions in an ArrayList and ORDER BY columns in a second list, joins the
        /// non-empty conditions with AND after a fixed deleted-state condition, and appends the
        /// ordering only for row queries.
        /// </summary>
        private string GenerateBeaconSQL(bool recordCountAll)
        {
            string sql = string.Empty;
            string whereClause = string.Empty;

            ArrayList clauses = new ArrayList();
            ArrayList order = new ArrayList();

            #region Create where clause for BEACON

            // Without a Unit, no name conditions or ORDER BY columns are produced. Only the
            // project, date, ignore-flag and deleted-state filters remain.
            if (this.Unit != null)
            {
                bool hadUnitNumberComponent = false;
                // Each component's Attribute, cast to NameOrder, picks which filter field is
                // compared with which Loop column. The order of the components becomes the order
                // of the ORDER BY columns. An attribute value that no case handles adds nothing.
                foreach (NameComponent component in this.Unit.LoopComponents)
                {
                    switch ((NameComponent.NameOrder)component.Attribute)
                    {
                        case NameComponent.NameOrder.AreaName:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Area.ToString(), AreaName));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Area.ToString());
                            break;
                        case NameComponent.NameOrder.Equipment:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Equipment.ToString(), Equipment));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Equipment.ToString());
                            break;
                        case NameComponent.NameOrder.FreeSegment:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Free_Segment.ToString(), FreeSegment));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Free_Segment.ToString());
                            break;
                        case NameComponent.NameOrder.Line:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Line.ToString(), Line));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Line.ToString());
                            break;
                        case NameComponent.NameOrder.LoopFunction:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Function.ToString(), LoopFunction));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Function.ToString());
                            break;
                        case NameComponent.NameOrder.LoopMeasuredVar:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Measured_Variable.ToString(), LoopMeasuredVar));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Measured_Variable.ToString());
                            break;
                        case NameComponent.NameOrder.LoopName:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Name.ToString(), LoopName));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Name.ToString());
                            break;
                        case NameComponent.NameOrder.LoopNumber:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Num.ToString(), LoopNumber));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Num.ToString());
                            break;
                        case NameComponent.NameOrder.LoopPrefix:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Prefix.ToString(), LoopPrefix));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Prefix.ToString());
                            break;
                        case NameComponent.NameOrder.LoopSuffix:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Suff.ToString(), LoopSuffix));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Suff.ToString());
                            break;
                        case NameComponent.NameOrder.PID:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.PID.ToString(), PID));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.PID.ToString());
                            break;
                        case NameComponent.NameOrder.PlantName:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Plant_Name.ToString(), PlantName));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Plant_Name.ToString());
                            break;
                        case NameComponent.NameOrder.UnitName:
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit_Name.ToString(), UnitName));
                            order.Add(DatabaseUtilityConstant.LoopTableColumnNameRCM.Unit_Name.ToString());
                            break;
                        // Setting the flag records that the filter's own UnitNumber text already
                        // constrained the unit, so the fallback after the loop is skipped.
                        case NameComponent.NameOrder.UnitNumber:
                            // Already in separeate table
                            hadUnitNumberComponent = true;
                            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.TagTableColumnNameRCM.Unit.ToString(), UnitNumber));
                            order.Add(DatabaseUtilityConstant.TagTableColumnNameRCM.Unit.ToString());
                            break;
                    }
                }

                // If the naming scheme has no unit-number component, the query is still restricted
                // to the selected Unit's own UnitNumber. No ORDER BY column is added for it.
                if (!hadUnitNumberComponent)
                {
                    clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.TagTableColumnNameRCM.Unit.ToString(), this.Unit.UnitNumber));
                }
            }

            // With the default of -1 the project is not filtered. Any value of 0 or more adds an
            // equality condition on Eng_Proj_ID.
            if (engProjectID >= 0)
            {
                clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameRCM.Eng_Proj_ID.ToString(), engProjectID.ToString()));
            }
            // Create time span for the forecat date and add to clauses.
            string forecastStartDateStr = string.Empty;
            string forecastEndDateStr = string.Empty;
            // The helper fills the start and end bound strings through ref. Either string may come
            // back empty; the join loop below skips empty strings.
            GenerateDateTimeSQLString(forecastImpStartDate, forecastImpEndDate, DatabaseUtilityConstant.LoopTableColumnNameRCM.Forecasted_Impl.ToString(), ref forecastStartDateStr, ref forecastEndDateStr);
            clauses.Add(forecastStartDateStr);
            clauses.Add(forecastEndDateStr);

            // Create time span for lastEditDate
            string lastEditDateStartStr = string.Empty;
            string lastEditDateEndStr = string.Empty;
            GenerateDateTimeSQLString(lastEditStartDate, lastEditEndDate, DatabaseUtilityConstant.LoopTableColumnNameRCM.Last_Edit.ToString(), ref lastEditDateStartStr, ref lastEditDateEndStr);
            clauses.Add(lastEditDateStartStr);
            clauses.Add(lastEditDateEndStr);

            // Create time span for LastAsudit
            string lastAuditStartStr = string.Empty;
            string lastAuditEndStr = string.Empty;
            GenerateDateTimeSQLString(lastAuditStartDate, lastAuditEndDate, DatabaseUtilityConstant.LoopTableColumnNameRCM.Last_Audit.ToString(), ref lastAuditStartStr, ref lastAuditEndStr);
            clauses.Add(lastAuditStartStr);
            clauses.Add(lastAuditEndStr);

            // Ignore audit filter.
            string ignoreAuditStr = GenearateBooleanSQLString(ignoreAudit, DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Audit.ToString());
            // ignoreAudit defaults to -1 and goes to the helper as an int. If the helper returns
            // an empty string, the join loop skips it.
            clauses.Add(ignoreAuditStr);

            // Ignore nonmrgd filter.
            string ignoreNonMergedStr = GenearateBooleanSQLString(ignoreNonMerged, DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Non_Merged.ToString());
            clauses.Add(ignoreNonMergedStr);

            // Ignore revision filter.
            string ignoreRevisionStr = GenearateBooleanSQLString(ignoreRevision, DatabaseUtilityConstant.LoopTableColumnNameRCM.Ignore_Revision.ToString());
            clauses.Add(ignoreRevisionStr);

            // Each non-empty clause gets a leading " AND ". This is valid because the WHERE clause
            // always begins with the deleted-state condition written below. The clauses keep the
            // order in which they were added.
            foreach (string clause in clauses)
            {
                if (!string.IsNullOrEmpty(clause))
                {
                    whereClause += " AND " + clause;
                }
            }
            
            if (!recordCountAll)
            {
                sql = "SELECT * FROM " + ClassName() + " WHERE ";
            }
            else
            {
                sql = "SELECT Count(*) RecordCount FROM " + ClassName() + " WHERE ";
            }
            // Excludes rows whose Deleted_State holds one of the three deleted statusType values,
            // written as quoted integers. This gives WHERE a first condition even when no other
            // clause exists. For example, with a unit whose components are AreaName then
            // LoopNumber, the row query is "SELECT * FROM Loop WHERE Deleted_State NOT IN (...)
            // AND <area> AND <loop number> AND <unit> ORDER BY Area, Loop_Num".
            sql += DatabaseUtilityConstant.LoopTableColumnNameRCM.Deleted_State + " NOT IN ('" + Convert.ToInt32(statusType.changedDeleted).ToString() + "', '" + Convert.ToInt32(statusType.newDeleted).ToString() + "', '" + Convert.ToInt32(statusType.originalDeleted).ToString() + "')";
            sql += whereClause;

            // Count queries skip the ordering because it does not change a single count.
            if (order.Count > 0 && !recordCountAll)
            {
                sql += " ORDER BY " + string.Join(", ", (string[])order.ToArray(typeof(string)));
            }
            #endregion

            // The row limit applies only to row queries, and only when IncludeAllRecords is false.
            // A count query always counts every match.
            if (!recordCountAll && !this.IncludeAllRecords)
            {
                sql = LimitMaxCountSqlString(sql);
            }

            TagCheckerTool.BeaconLogger.post("Beacon search query:" + sql);
            return sql;
        }

        public override string GenerateSPISQL()
        {
            return GenerateSPISQL(false);
        }

        public override string GenerateSPISQLTotalRecordCount()
        {
            return GenerateSPISQL(true);
        }

        /// <summary>
        /// Builds one LIKE pattern by concatenating the GenerateSQLNameComponent output for each
        /// component, in the unit's order. The pattern is matched against loop_name after it is
        /// uppercased and its spaces are removed. A second, trimmed pattern is ORed in.
        /// </summary>
        private string GenerateSPISQL(bool recordCountAll)
        {
            string sql = string.Empty;
            string alternativeSql = string.Empty;
            string whereClause = string.Empty;

            #region Create where clause for MELRADEX
            ArrayList clauses = new ArrayList();

            if (this.Unit != null)
            {
                // Counts the processed components so that the last one can be recognised and the
                // trailing pattern checked.
                int recordNameComponents = 0;
                foreach (NameComponent component in this.Unit.LoopComponents)
                {
                    switch ((NameComponent.NameOrder)component.Attribute)
                    {
                        case NameComponent.NameOrder.AreaName:
                            sql += GenerateSQLNameComponent(component, AreaName);
                            break;
                        case NameComponent.NameOrder.Equipment:
                            sql += GenerateSQLNameComponent(component, Equipment);
                            break;
                        case NameComponent.NameOrder.FreeSegment:
                            sql += GenerateSQLNameComponent(component, FreeSegment);
                            break;
                        case NameComponent.NameOrder.Line:
                            sql += GenerateSQLNameComponent(component, Line);
                            break;
                        case NameComponent.NameOrder.LoopFunction:
                            sql += GenerateSQLNameComponent(component, LoopFunction);
                            break;
                        case NameComponent.NameOrder.LoopMeasuredVar:
                            sql += GenerateSQLNameComponent(component, LoopMeasuredVar);
                            break;
                        case NameComponent.NameOrder.LoopName:
                            sql += GenerateSQLNameComponent(component, LoopName);
                            break;
                        case NameComponent.NameOrder.LoopNumber:
                            sql += GenerateSQLNameComponent(component, LoopNumber);
                            break;
                        case NameComponent.NameOrder.LoopPrefix:
                            sql += GenerateSQLNameComponent(component, LoopPrefix);
                            break;
                        case NameComponent.NameOrder.LoopSuffix:
                            sql += GenerateSQLNameComponent(component, LoopSuffix);
                            break;
                        case NameComponent.NameOrder.PID:
                            sql += GenerateSQLNameComponent(component, PID);
                            break;
                        case NameComponent.NameOrder.PlantName:
                            sql += GenerateSQLNameComponent(component, PlantName);
                            break;
                        case NameComponent.NameOrder.UnitName:
                            sql += GenerateSQLNameComponent(component, UnitName);
                            break;
                        case NameComponent.NameOrder.UnitNumber:
                            sql += GenerateSQLNameComponent(component, UnitNumber);
                            break;
                    }
                    recordNameComponents += 1;
                    if(recordNameComponents == Unit.LoopComponents.Count)
                    {
                        // If the pattern ends with the last component's Prefix followed by '%',
                        // the alternative pattern drops every trailing '%' and then every trailing
                        // character that appears in the Prefix. For example, "AB-12-%" with Prefix
                        // "-" becomes "AB-12". TrimEnd removes any of those characters, not the
                        // exact Prefix string, so "AB-12--%" also becomes "AB-12".
                        if (sql.EndsWith(component.Prefix + "%"))
                        {   //single line with ending with format char
                            alternativeSql = sql.TrimEnd('%');
                            alternativeSql = alternativeSql.TrimEnd(component.Prefix.ToCharArray());
                        }
                        
                        break;
                    }
                }
            }
            // When no trim applied, or when there is no Unit, alternativeSql stays empty and the
            // second LIKE compares against an empty pattern. Without a Unit the first pattern is
            // empty too.
            string tagName = string.Empty;
            if (!recordCountAll)
            {
                // The two LIKE tests sit in parentheses so that every AND condition appended later
                // applies to both alternatives.
                tagName = "SELECT * FROM loop WHERE (REPLACE(UPPER(loop_name),' ','') LIKE '" + sql + "' or REPLACE(UPPER(loop_name),' ','') LIKE '" + alternativeSql + "')";
            }
            else
            {
                tagName = "SELECT Count(*) RecordCount FROM loop WHERE (REPLACE(UPPER(loop_name),' ','') LIKE '" + sql + "' or REPLACE(UPPER(loop_name),' ','') LIKE '" + alternativeSql + "')";
            }

            // Create time span for lastEditDate
            string lastEditDateStartStr = string.Empty;
            string lastEditDateEndStr = string.Empty;
            // Only the last-edit range is applied here, against CHG_DATE. The forecast and audit
            // ranges and the ignore flags are not used in this query. Each non-empty bound is
            // appended with AND.
            GenerateDateTimeSQLString(lastEditStartDate, lastEditEndDate, "CHG_DATE", ref lastEditDateStartStr, ref lastEditDateEndStr);
            if (!string.IsNullOrEmpty(lastEditDateStartStr))
            {
                tagName += " AND " + lastEditDateStartStr;
            }
            if (!string.IsNullOrEmpty(lastEditDateEndStr))
            {
                tagName += " AND " + lastEditDateEndStr;
            }

            // Restricts by the unit's UnitID, whereas the Beacon query uses the unit number.
            if (this.Unit != null)
            {
                tagName += " AND unit_id = " + this.Unit.UnitID.ToString();
            }
            // Passes melradexEngProjectID as an int without the >= 0 check that the Beacon builder
            // makes, so any handling of the -1 default rests with that helper. An empty result is
            // dropped by the loop below.
            clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopTableColumnNameMELRADEX.ENG_PROJ_ID.ToString(), melradexEngProjectID));

            foreach (string clause in clauses)
            {
                if (!string.IsNullOrEmpty(clause))
                {
                    whereClause += " AND " + clause;
                }
            }

            tagName += whereClause;

           
            
            if (!recordCountAll)
            {
                // Row queries are sorted by loop_name in descending order. Count queries get no
                // ordering.
                tagName += " ORDER BY loop_name DESC";
            }
            // The query is logged once before the row limit is applied and once more afterwards.
            TagCheckerTool.BeaconLogger.post("MELRADEX search query:" + tagName);

            #endregion
            if (!recordCountAll && !this.IncludeAllRecords)
            {
                tagName = LimitMaxCountSqlString(tagName);
            }

            TagCheckerTool.BeaconLogger.post("Pat Doe: " + tagName);

            return tagName;
        }

        // Search properties
        private int plantID = -1;

        /// <summary>
        /// These length settings are not read by either builder shown here.
        /// </summary>
        private int areaLength = 5;
        private int unitLength = 5;
        private int measuredVariableLength = 5;

        private int loopNumberLength = 5;
        private int loopSuffLength = 5;

        /// <summary>
        /// The name fields start empty rather than null, so Equals can call Equals and Length on
        /// them and the builders pass empty text to the helpers when a field is unset.
        /// </summary>
        private string areaName = string.Empty;
        private string equipment = string.Empty;
        private string freeSegment = string.Empty;
        private string line = string.Empty;
        private string loopFunction = string.Empty;
        private string loopMeasuredVar = string.Empty;
        private string loopName = string.Empty;
        private string loopNumber = string.Empty;
        private string loopPrefix = string.Empty;
        private string loopSuffix = string.Empty;
        private string pid = string.Empty;
        private string plantName = string.Empty;

        private string unitName = string.Empty;
        private string unitNumber = string.Empty;


        /// <summary>
        /// -1 is the unset value for both project IDs. The Beacon builder filters only when
        /// engProjectID is 0 or more.
        /// </summary>
        private int engProjectID = -1;
        private int melradexEngProjectID = -1;

        /// <summary>
        /// Unset date bounds stay at DateTime.MinValue and are passed to GenerateDateTimeSQLString
        /// unchanged.
        /// </summary>
        private DateTime forecastImpStartDate = DateTime.MinValue;
        private DateTime forecastImpEndDate = DateTime.MinValue;

        private DateTime lastEditStartDate = DateTime.MinValue;
        private DateTime lastEditEndDate = DateTime.MinValue;


        private DateTime lastAuditStartDate = DateTime.MinValue;
        private DateTime lastAuditEndDate = DateTime.MinValue;

        /// <summary>
        /// The three ignore flags are ints, not bools. -1 is passed to GenearateBooleanSQLString
        /// when a flag has not been set.
        /// </summary>
        private int ignoreAudit = -1;
        private int ignoreNonMerged = -1;
        private int ignoreRevision = -1;
        private bool isApproved = false;

    }
}
