/*
 * Holds search criteria for plant tags and turns them into SQL text for two databases. The Beacon
 * builder walks Unit.TagComponents in order, adding one column condition and one sort column per
 * listed name segment. It then adds project, date-range and audit conditions, and joins them after
 * a fixed deletion-flag clause. The SPI builder walks the same component list but concatenates
 * pattern pieces into LIKE patterns on cmpnt_name. CountRCM and CountMELRADEX wrap the row queries
 * in select count(*) and run them with maxCount temporarily zeroed. Equals and CopyNameFields
 * compare or copy the name segments against a Tag.
 */
using System;
using System.Collections;
using static BeaconRCM.DatabaseUtilityConstant;

namespace BeaconRCM
{
    /// <summary>
    /// Every criterion is read at the moment a Generate method runs, so properties and Unit must be
    /// set before the SQL is built. String segments start empty, the project ids start at -1 and
    /// the dates start at DateTime.MinValue.
    /// </summary>
    public class SearchFilterTag : SearchFilter
    {
        #region member fields
        #region Data Length Constants
        private const int UNIT_LENGTH = 5;
        private const int AREA_LENGTH = 5;
        private const int CMPNT_NUMBER_LENGTH = 5;
        private const int CMPNT_SUFF_LENGTH = 5;
        private const int INST_TYPE_NAME_LENGTH = 5;
        /// <summary>
        /// Instance copies of the segment lengths, each starting at the matching constant of 5.
        /// </summary>
        private int areaLength = AREA_LENGTH;
        private int unitLength = UNIT_LENGTH;
        private int cmpntNumberLength = CMPNT_NUMBER_LENGTH;
        private int cmpntSuffLength = CMPNT_SUFF_LENGTH;
        private int instrTypeNameLength = INST_TYPE_NAME_LENGTH;
        #endregion
        #region Tag Name Fields
        /// <summary>
        /// Name segment values. Both SQL builders read only the segments whose NameOrder appears in
        /// Unit.TagComponents, so setting a segment the unit does not list leaves both queries
        /// unchanged.
        /// </summary>
        private string areaName = string.Empty;
        private string componentNumber = string.Empty;
        private string componentPrefix = string.Empty;
        private string componentSuffix = string.Empty;
        private string equipment = string.Empty;
        private string freeSegment = string.Empty;
        private string instrumentType = string.Empty;
        private string line = string.Empty;
        private string loopFunction = string.Empty;
        private string loopMeasuredVar = string.Empty;
        private string loopNumber = string.Empty;
        private string loopParameterArea = string.Empty;
        private string loopSuffix = string.Empty;
        private string pid = string.Empty;
        private string plantName = string.Empty;
        private string tagNumber = string.Empty;
        private string unitName = string.Empty;
        private string unitNumber = string.Empty;
        #endregion
        #region Project Fields
        /// <summary>
        /// The Beacon query gets a MELRADEX_Project_ID condition only when this is zero or more;
        /// the default of -1 leaves it out.
        /// </summary>
        private int melradexProjectID          = -1;
        private int engProjectID = -1;
        #endregion
        #region date range fields
        /// <summary>
        /// These start/end pairs are passed together to GenerateDateTimeSQLString. The Beacon query
        /// uses all four pairs, the SPI query only the last-edit pair.
        /// </summary>
        private DateTime approveStartDate = DateTime.MinValue;
        private DateTime approveEndDate = DateTime.MinValue;
        private DateTime constructionStartDate = DateTime.MinValue;
        private DateTime constructionEndDate = DateTime.MinValue;
        private DateTime lastEditStartDate = DateTime.MinValue;
        private DateTime lastEditEndDate = DateTime.MinValue;
        private DateTime lastAuditStartDate = DateTime.MinValue;
        private DateTime lastAuditEndDate = DateTime.MinValue;
        #endregion
        #region auditIgnoreFlag
        private int ignoreAudit = -1; //-1 don't care, 1 yes, 0 no.
        #endregion
        /// <summary>
        /// When false, the ReuseableDeleted flag joins the excluded deletion flags in the Beacon
        /// query; when true, such rows can be returned.
        /// </summary>
        public bool includeReuseableDeleted = false; // for GUI option
        #endregion
        #region constructors and overriders
        

        #region properties
        /// <summary>
        /// Plain get/set pairs over the fields above; nothing is trimmed, upper-cased or checked on
        /// assignment.
        /// </summary>
        public string AreaName
        {
            get { return areaName; }
            set { areaName = value; }
        }
        public string ComponentNumber
        {
            get { return componentNumber; }
            set { componentNumber = value; }
        }
        public string ComponentPrefix
        {
            get { return componentPrefix; }
            set { componentPrefix = value; }
        }
        public string ComponentSuffix
        {
            get { return componentSuffix; }
            set { componentSuffix = value; }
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
        public string InstrumentType
        {
            get { return instrumentType; }
            set { instrumentType = value; }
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
        public string LoopNumber
        {
            get { return loopNumber; }
            set { loopNumber = value; }
        }
        public string LoopParameterArea
        {
            get { return loopParameterArea; }
            set { loopParameterArea = value; }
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
        public string TagNumber
        {
            get { return tagNumber; }
            set { tagNumber = value; }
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
        public int MelradexProjectID
        {
            get { return melradexProjectID; }
            set { melradexProjectID = value; }
        }
        public int EngProjectID
        {
            get { return engProjectID; }
            set { engProjectID = value; }
        }
        public DateTime ApproveStartDate
        {
            get { return approveStartDate; }
            set { approveStartDate = value; }
        }
        public DateTime ApproveEndDate
        {
            get { return approveEndDate; }
            set { approveEndDate = value; }
        }
        public DateTime ConstructionStartDate
        {
            get { return constructionStartDate; }
            set { constructionStartDate = value; }
        }
        public DateTime ConstructionEndDate
        {
            get { return constructionEndDate; }
            set { constructionEndDate = value; }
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

        /// <summary>
        /// Set ignore to a value of -1 to not include this clause in searches.
        /// </summary>
        public int IgnoreAudit
        {
            get { return ignoreAudit; }
            set { ignoreAudit = value; }
        }

        #endregion

        /// <summary>
        /// Used as the table name in both Beacon SELECT forms, so changing the returned text
        /// changes which table is queried.
        /// </summary>
        public override string ClassName()
        {
            return "Tag";
        }

        /// <summary>
        /// Copies the 18 name segments plus the Unit from a Tag. Project ids, date ranges, the
        /// audit flag and includeReuseableDeleted keep their current values. A null source leaves
        /// everything unchanged.
        /// </summary>
        public void CopyNameFields(Tag source)
        {
            if (source != null)
            {
                AreaName = source.AreaName;
                ComponentNumber = source.ComponentNumber;
                ComponentPrefix = source.ComponentPrefix;
                ComponentSuffix = source.ComponentSuffix;
                Equipment = source.Equipment;
                FreeSegment = source.FreeSegment;
                InstrumentType = source.InstrumentType;
                Line = source.Line;
                LoopFunction = source.LoopFunction;
                LoopMeasuredVar = source.LoopMeasuredVar;
                LoopNumber = source.LoopNumber;
                LoopParameterArea = source.LoopParameterArea;
                LoopSuffix = source.LoopSuffix;
                PID = source.PID;
                PlantName = source.PlantName;
                TagNumber = source.TagNumber;
                UnitName = source.UnitName;
                UnitNumber = source.UnitNumber;
                Unit = source.Unit;
            }
        }

        /// <summary>
        /// Compares segment by segment with case-sensitive string equality; tag must be non-null.
        /// PlantName and UnitName act as wildcards: an empty value on either side counts as a
        /// match. For example, "" against "P1" passes, while "P1" against "P2" fails. Unit, project
        /// ids and dates are not compared.
        /// </summary>
        public bool Equals(Tag tag)
        {
            return
                AreaName.Equals(tag.AreaName)
                && ComponentNumber.Equals(tag.ComponentNumber)
                && ComponentPrefix.Equals(tag.ComponentPrefix)
                && ComponentSuffix.Equals(tag.ComponentSuffix)
                && Equipment.Equals(tag.Equipment)
                && FreeSegment.Equals(tag.FreeSegment)
                && InstrumentType.Equals(tag.InstrumentType)
                && Line.Equals(tag.Line)
                && LoopFunction.Equals(tag.LoopFunction)
                && LoopMeasuredVar.Equals(tag.LoopMeasuredVar)
                && LoopNumber.Equals(tag.LoopNumber)
                && LoopParameterArea.Equals(tag.LoopParameterArea)
                && LoopSuffix.Equals(tag.LoopSuffix)
                && PID.Equals(tag.PID)
                && TagNumber.Equals(tag.TagNumber)
                && (PlantName.Equals(tag.PlantName) || PlantName.Length == 0 || tag.PlantName.Length == 0)
                && (UnitName.Equals(tag.UnitName) || UnitName.Length == 0 || tag.UnitName.Length == 0)
                && UnitNumber.Equals(tag.UnitNumber)
                ;
        }
        #endregion

        /// <summary>
        /// generates a SQL string that only counts the total number of tags found
        /// </summary>
        /// <returns></returns>
        public override string GenerateBeaconSQLTotalRecordCount()
        {
            // Uses the same builder with recordCountAll true, which yields a Count(*) query with
            // no ORDER BY and no row limit.
            return GenerateBeaconSQL(true);
        }

        /// <summary>
        /// This generates the SQL string which will be sent to the beacon database
        /// for tag searches
        /// </summary>
        /// <returns></returns>
        public override string GenerateBeaconSQL()
        {
            // The row form: sorted by the unit's name components and, unless IncludeAllRecords is
            // set, passed through LimitMaxCountSqlString.
            return GenerateBeaconSQL(false);
        }

        /// <summary>
        /// this generates the SQL string for the GenerateBeaconSQL() and the 
        /// GenerateBeaconSQLTotalRecordCount()
        /// </summary>
        /// <param name="recordCountAll"></param>
        /// <returns></returns>
        private string GenerateBeaconSQL(bool recordCountAll)
        {
            string sql = string.Empty;
            string conditionSQL = string.Empty;
            // condition collects optional WHERE pieces, and empty entries are dropped when joined.
            // sortBy gets the column of each visited segment, in the unit's component order.
            ArrayList condition = new ArrayList();
            ArrayList sortBy = new ArrayList();
            // Without a Unit, no name-segment or unit condition is added and no ORDER BY is
            // produced.
            if (Unit != null)
            {
                // Records whether the unit's component list includes UnitNumber, which decides
                // where the Unit column value comes from.
                bool UnitComponentDefined = false;
                // Generates the passed in tag SQL and NameComponents
                foreach (NameComponent nc in Unit.TagComponents)
                {
                    // Each listed NameOrder maps one segment property to its column. Its condition
                    // is added, and its column goes into sortBy, so the ORDER BY follows the order
                    // of Unit.TagComponents. NameOrder values not handled by the switch add
                    // nothing.
                    switch (nc.Attribute)
                    {
                        case NameComponent.NameOrder.AreaName:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Area.ToString(), AreaName));
                            sortBy.Add(TagTableColumnNameRCM.Area.ToString());
                            break;

                        case NameComponent.NameOrder.ComponentNumber:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Cmpnt_Num.ToString(), ComponentNumber));
                            sortBy.Add(TagTableColumnNameRCM.Cmpnt_Num.ToString());
                            break;

                        case NameComponent.NameOrder.ComponentPrefix:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Component_Prefix.ToString(), ComponentPrefix));
                            sortBy.Add(TagTableColumnNameRCM.Component_Prefix.ToString());
                            break;

                        case NameComponent.NameOrder.ComponentSuffix:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Cmpnt_Suff.ToString(), ComponentSuffix));
                            sortBy.Add(TagTableColumnNameRCM.Cmpnt_Suff.ToString());
                            break;

                        case NameComponent.NameOrder.Equipment:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Equipment.ToString(), Equipment));
                            sortBy.Add(TagTableColumnNameRCM.Equipment.ToString());
                            break;

                        case NameComponent.NameOrder.FreeSegment:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Free_Segment.ToString(), FreeSegment));
                            sortBy.Add(TagTableColumnNameRCM.Free_Segment.ToString());
                            break;

                        case NameComponent.NameOrder.InstrumentType:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Inst_Type_Name.ToString(), InstrumentType));
                            sortBy.Add(TagTableColumnNameRCM.Inst_Type_Name.ToString());
                            break;

                        case NameComponent.NameOrder.Line:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Line.ToString(), Line));
                            sortBy.Add(TagTableColumnNameRCM.Line.ToString());
                            break;

                        case NameComponent.NameOrder.LoopFunction:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Loop_Function.ToString(), LoopFunction));
                            sortBy.Add(TagTableColumnNameRCM.Loop_Function.ToString());
                            break;

                        case NameComponent.NameOrder.LoopMeasuredVar:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Loop_Measured_Var.ToString(), LoopMeasuredVar));
                            sortBy.Add(TagTableColumnNameRCM.Loop_Measured_Var.ToString());
                            break;

                        case NameComponent.NameOrder.LoopNumber:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Loop_Number.ToString(), LoopNumber));
                            sortBy.Add(TagTableColumnNameRCM.Loop_Number.ToString());
                            break;

                        case NameComponent.NameOrder.LoopParameterArea:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Loop_Parameter_Area.ToString(), LoopParameterArea));
                            sortBy.Add(TagTableColumnNameRCM.Loop_Parameter_Area.ToString());
                            break;

                        case NameComponent.NameOrder.LoopSuffix:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Loop_Suffix.ToString(), LoopSuffix));
                            sortBy.Add(TagTableColumnNameRCM.Loop_Suffix.ToString());
                            break;

                        case NameComponent.NameOrder.PID:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.PID.ToString(), PID));
                            sortBy.Add(TagTableColumnNameRCM.PID.ToString());
                            break;

                        case NameComponent.NameOrder.PlantName:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Plant_Name.ToString(), PlantName));
                            sortBy.Add(TagTableColumnNameRCM.Plant_Name.ToString());
                            break;

                        case NameComponent.NameOrder.TagNumber:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Tag_Number.ToString(), TagNumber));
                            sortBy.Add(TagTableColumnNameRCM.Tag_Number.ToString());
                            break;

                        case NameComponent.NameOrder.UnitName:
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Unit_Name.ToString(), UnitName));
                            sortBy.Add(TagTableColumnNameRCM.Unit_Name.ToString());
                            break;

                        case NameComponent.NameOrder.UnitNumber:
                            UnitComponentDefined = true;
                            condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Unit.ToString(), UnitNumber));
                            sortBy.Add(TagTableColumnNameRCM.Unit.ToString());
                            break;
                    }
                }
                // When UnitNumber is not one of the unit's components, the Unit column is still
                // given a condition, built from Unit.UnitNumber rather than the UnitNumber
                // property; no sort column is added in this case.
                if (!UnitComponentDefined)
                {
                    condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.Unit.ToString(), Unit.UnitNumber));
                }
            }
            #region add project id
            if (melradexProjectID >= 0)
            {
                condition.Add(GenerateSQLCondition(TagTableColumnNameRCM.MELRADEX_Project_ID.ToString(), melradexProjectID.ToString()));
            }
            #endregion
            #region date range processing
            // Each pair can yield a start piece and an end piece through ref. The temporaries are
            // reset before every call, so a piece from the previous pair cannot be added again if
            // a call leaves one unassigned.
            string tempStartSQL = string.Empty;
            string tempEndSQL = string.Empty;
            GenerateDateTimeSQLString(approveStartDate, approveEndDate, TagTableColumnNameRCM.Approved_Date.ToString(), ref tempStartSQL, ref tempEndSQL);
            condition.Add(tempStartSQL);
            condition.Add(tempEndSQL);

            tempStartSQL = string.Empty;
            tempEndSQL = string.Empty;
            GenerateDateTimeSQLString(constructionStartDate, constructionEndDate, TagTableColumnNameRCM.Construction_Date.ToString(), ref tempStartSQL, ref tempEndSQL);
            condition.Add(tempStartSQL);
            condition.Add(tempEndSQL);

            tempStartSQL = string.Empty;
            tempEndSQL = string.Empty;
            GenerateDateTimeSQLString(lastEditStartDate, lastEditEndDate, TagTableColumnNameRCM.Last_Edit.ToString(), ref tempStartSQL, ref tempEndSQL);
            condition.Add(tempStartSQL);
            condition.Add(tempEndSQL);

            tempStartSQL = string.Empty;
            tempEndSQL = string.Empty;
            GenerateDateTimeSQLString(lastAuditStartDate, lastAuditEndDate, TagTableColumnNameRCM.Last_Audit.ToString(), ref tempStartSQL, ref tempEndSQL);
            condition.Add(tempStartSQL);
            condition.Add(tempEndSQL);
            #endregion

            #region audit ignore flag
            // The summary on IgnoreAudit says -1 omits the clause. Whatever string comes back is
            // added here and dropped at the join if it is empty.
            string ignoreAuditSQL = GenearateBooleanSQLString(ignoreAudit, TagTableColumnNameRCM.Ignore_Audit.ToString());
            condition.Add(ignoreAuditSQL);
            #endregion

            // Each non-empty piece gets an AND prefix: pieces "A", "", "B" give " AND A AND B".
            // This works because the WHERE clause always opens with the deletion filter below.
            foreach (string condString in condition)
            {
                if (!string.IsNullOrEmpty(condString))
                    conditionSQL += " AND " + condString;
            }

            // Chooses the row query or the count aliased RecordCount; both read from the table
            // named by ClassName().
            if (!recordCountAll)
                sql = "SELECT * FROM " + ClassName() + " WHERE ";
            else
                sql = "SELECT Count(*) RecordCount FROM " + ClassName() + " WHERE ";


            // The deletion filter always comes first. It excludes rows flagged NotApplicable or
            // TemporarilyDeleted, with each flag written as its integer value inside quotes.
            sql +=
                TagRevisionTableColumnNameRCM.Deleted
                + " NOT IN ('"
                + (int)(DeleteFlag.NotApplicable)
                + "', '"
                + (int)(DeleteFlag.TemporarilyDeleted)
                + "'";

            if (includeReuseableDeleted == false)
                sql +=
                    ", '"
                    + (int)(DeleteFlag.ReuseableDeleted)
                    + "'";

            // Closes the NOT IN list, then appends the AND-joined conditions.
            sql += ")" + conditionSQL;
            // Sorting is added only to row queries, and only when the unit contributed sort
            // columns. For example, components listed as unit then area sort by the Unit column,
            // then the Area column.
            if (sortBy.Count > 0 && !recordCountAll)
                sql += " ORDER BY " + string.Join(", ", (string[])(sortBy.ToArray(typeof(string))));
            if (!recordCountAll && !IncludeAllRecords)
                sql = LimitMaxCountSqlString(sql);
            // The finished query is posted to BeaconLogger on every call, for both count and row
            // forms.
            TagCheckerTool.BeaconLogger.post("Beacon search query:" + sql);
            return sql;

        }

        /// <summary>
        /// This generates the SQL string which will be sent to the MELRADEX database
        /// for tag searches
        /// </summary>
        /// <returns></returns>
        public override string GenerateSPISQL()
        {
            // Row form of the SPI query: sorted by name descending and limited unless
            // IncludeAllRecords is set.
            return GenerateSPISQL(false);
        }

        /// <summary>
        /// This generates the SQL string which will be sent to the MELRADEX database
        /// for tag total record count. Used for character based matching.
        /// </summary>
        /// <returns></returns>
        public override string GenerateSPISQLTotalRecordCount()
        {
            // Count form of the SPI query, with no ORDER BY and no row limit.
            return GenerateSPISQL(true);
        }

        /// <summary>
        /// Private version of the Generate MELRADEX SQL that keep two instances of the
        /// similar code in sync. Since there is an over load for C# we can
        /// not just refer to this method for the base class.
        /// </summary>
        /// <param name="recordCountAll"></param>
        /// <returns></returns>
        private string GenerateSPISQL(bool recordCountAll)
        {
            //---------------------------------------------------------------------
            // Create first pass with wildcards and all name components
            string SqlStringOne = string.Empty;
            // SqlStringTwo stays empty unless the last component's piece ends in its prefix
            // followed by %.
            string SqlStringTwo = string.Empty;
            if (Unit != null)
            {
                // Counts visited components so the loop can recognise the last one.
                int componentIteratorCount = 0;
                // Generates the passed in tag SQL and NameComponents
                foreach (NameComponent nc in Unit.TagComponents)
                {
                    // Each segment's piece from GenerateSQLNameComponent is appended in the unit's
                    // component order, so SqlStringOne becomes one LIKE pattern for the whole
                    // name.
                    switch (nc.Attribute)
                    {
                        case NameComponent.NameOrder.AreaName:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, AreaName); ;
                            break;

                        case NameComponent.NameOrder.ComponentNumber:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, ComponentNumber); ;
                            break;

                        case NameComponent.NameOrder.ComponentPrefix:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, ComponentPrefix); ;
                            break;

                        case NameComponent.NameOrder.ComponentSuffix:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, ComponentSuffix); ;
                            break;

                        case NameComponent.NameOrder.Equipment:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, Equipment); ;
                            break;

                        case NameComponent.NameOrder.FreeSegment:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, FreeSegment); ;
                            break;

                        case NameComponent.NameOrder.InstrumentType:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, InstrumentType); ;
                            break;

                        case NameComponent.NameOrder.Line:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, Line); ;
                            break;

                        case NameComponent.NameOrder.LoopFunction:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, LoopFunction); ;
                            break;

                        case NameComponent.NameOrder.LoopMeasuredVar:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, LoopMeasuredVar); ;
                            break;

                        case NameComponent.NameOrder.LoopNumber:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, LoopNumber); ;
                            break;

                        case NameComponent.NameOrder.LoopParameterArea:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, LoopParameterArea); ;
                            break;

                        case NameComponent.NameOrder.LoopSuffix:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, LoopSuffix); ;
                            break;

                        case NameComponent.NameOrder.PID:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, PID); ;
                            break;

                        case NameComponent.NameOrder.PlantName:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, PlantName); ;
                            break;

                        case NameComponent.NameOrder.TagNumber:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, TagNumber); ;
                            break;

                        case NameComponent.NameOrder.UnitName:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, UnitName); ;
                            break;

                        case NameComponent.NameOrder.UnitNumber:
                            SqlStringOne = SqlStringOne + GenerateSQLNameComponent(nc, UnitNumber); ;
                            break;
                    }
                    componentIteratorCount++;
                    // On the last component only: if the pattern ends in that component's prefix
                    // plus %, a second pattern is made without them. With prefix "-" and pattern
                    // "10-ABC-%", TrimEnd('%') gives "10-ABC-", and trimming the prefix characters
                    // gives "10-ABC". TrimEnd removes the whole trailing run, so "10-ABC--%" also
                    // ends as "10-ABC".
                    if (componentIteratorCount == Unit.TagComponents.Count)
                        if (SqlStringOne.EndsWith(nc.Prefix + "%"))
                        {
                            SqlStringTwo = SqlStringOne.TrimEnd('%');
                            SqlStringTwo = SqlStringTwo.TrimEnd(nc.Prefix.ToCharArray());
                        }
                }
            }
            //---------------------------------------------------------------------
            // Generate query statement
            string SQLString = string.Empty;
            // Doubling single quotes keeps each pattern inside its quoted SQL literal.
            string literalOne = SqlStringOne.Replace("'", "''");
            string literalTwo = SqlStringTwo.Replace("'", "''");
            // cmpnt_name is upper-cased and stripped of spaces, then matched against either
            // pattern. When SqlStringTwo is empty, the second LIKE receives an empty pattern.
            if (!recordCountAll)
                SQLString = "SELECT * FROM component WHERE (REPLACE(UPPER(cmpnt_name),' ','') LIKE '" + literalOne + "' or REPLACE(UPPER(cmpnt_name),' ','') LIKE '" + literalTwo + "')";
            else
                SQLString = "SELECT Count(*) RecordCount FROM component WHERE (REPLACE(UPPER(cmpnt_name),' ','') LIKE '" + literalOne + "' or REPLACE(UPPER(cmpnt_name),' ','') LIKE '" + literalTwo + "')";


            #region date range processing
            // Only the last-edit range applies here, against CHG_DATE. The temporaries start null,
            // and null or empty pieces are skipped.
            string tempStartSQL = null;
            string tempEndSQL = null;
            GenerateDateTimeSQLString(lastEditStartDate, lastEditEndDate, "CHG_DATE", ref tempStartSQL, ref tempEndSQL);
            if (!string.IsNullOrEmpty(tempStartSQL))
                SQLString += " AND " + tempStartSQL;
            if (!string.IsNullOrEmpty(tempEndSQL))
                SQLString += " AND " + tempEndSQL;

            #endregion
            // Restricts the query to the unit's id. With no Unit, both name patterns are empty as
            // well.
            if (Unit != null)
                SQLString += " AND unit_id = " + Unit.UnitID;
            // Count queries skip both the ordering and the row limit applied below.
            if (!recordCountAll)
                SQLString += " ORDER BY cmpnt_name DESC";
            if (!recordCountAll && !IncludeAllRecords)
                SQLString = LimitMaxCountSqlString(SQLString);
            return SQLString;
        }

        /// <summary>
        /// Using the SQL from the Generate SQL methods the total number of deleted
        /// and undeleted tags are counted here.
        /// Can be used to see the number of affected tags when a substitution is done.
        /// </summary>
        /// <returns></returns>
        public int CountRCM()
        {
            // save the original maximum number of tags and
            // force count function to include all records
            int saveMaxCount = maxCount;
            // maxCount is zeroed while the query is built and run, then restored, so the
            // instance's setting is the same after the count returns.
            maxCount = 0;

            int count = -1;
            // Wraps the full row query, ORDER BY included, as a subquery and runs it on the RCM
            // connection.
            string sql = "select count(*) from (" + GenerateBeaconSQL() + ")";
            object objectCount = DatabaseUtility.ExecuteScalar(sql, DatabaseUtility.ConnectToRCM());
            // A null scalar leaves the result at -1. Otherwise the value must be boxed as decimal
            // for the unboxing cast to succeed, and it is then narrowed to int.
            if (objectCount != null)
            {
                count = (int)((decimal)objectCount);
            }
            // restore the original maximum count.
            maxCount = saveMaxCount;
            return count;
        }


        /// <summary>
        /// For finding the number of tags that will are affected by the modification
        /// </summary>
        /// <returns></returns>
        public int CountMELRADEX()
        {
            // save the original maximum number of tags and
            // force count function to include all records
            int saveMaxCount = maxCount;
            // Same save-zero-restore pattern as CountRCM, so maxCount is unchanged after the call.
            maxCount = 0;

            int count = -1;
            // Wraps the SPI row query, including its descending ORDER BY, and runs it on the
            // ConnectToMELRADEX connection.
            string sql = "select count(*) from (" + GenerateSPISQL() + ")";
            object objectCount = DatabaseUtility.ExecuteScalar(sql, DatabaseUtility.ConnectToMELRADEX());
            // As in CountRCM: -1 when the scalar is null; otherwise a boxed decimal is cast to
            // int.
            if (objectCount != null)
            {
                count = (int)((decimal)objectCount);
            }
            // restore the original maximum count.
            maxCount = saveMaxCount;
            return count;

        }
    }
}
