/*
 * Builds the panel search queries for both databases. The RCM query filters PANEL on approved
 * date, the audit flag, the panel name and the project name, and it always excludes deleted states
 * 1, 2 and 3. The MELRADEX query filters on name, change date and project id, and it always
 * excludes panel sub-categories 400 to 499. Each query has a row form, sorted by panel name
 * descending and capped through LimitMaxCountSqlString, and a count form that is neither sorted
 * nor capped. The public overrides only choose between the two forms.
 */
using System;
using System.Collections;

namespace BeaconRCM
{
    #region SearchFilterPanel
    /// <summary>
    /// Extends SearchFilter to generate both the Beacon and MELRADEX queries and return them.
    /// </summary>
    public class SearchFilterPanel : SearchFilter
    {
        #region Class Methods
        private string nameFilter = string.Empty;
        /// <summary>
        /// -1 in the id fields and in ignoreAudit, and DateTime.MinValue in the dates, mean "no
        /// filter". GenerateDateTimeSQLString ignores any date before 1970.
        /// </summary>
        private int engProjectID = -1;
        private int melradexEngProjectID = -1;
        private DateTime startDate = DateTime.MinValue;
        private DateTime endDate = DateTime.MinValue;
        private int ignoreAudit = -1;

        public int EngProjectID
        {
            set { engProjectID = value; }
            get { return engProjectID; }
        }

        public int MELRADEXEngProjectID
        {
            set { melradexEngProjectID = value; }
            get { return melradexEngProjectID; }
        }
        public DateTime StartDate
        {
            set { startDate = value; }
            get { return startDate; }
        }

        public DateTime EndDate
        {
            set { endDate = value; }
            get { return endDate; }
        }

        public string NameFilter
        {
            set { nameFilter = value; }
            get { return nameFilter; }
        }
        public int IgnoreAudit
        {
            set { ignoreAudit = value; }
            get { return ignoreAudit; }
        }

        #endregion // Class Methods

        public override string ClassName()
        {
            return "PANEL";
        }

        public override string GenerateBeaconSQLTotalRecordCount()
        {
            return GenerateBeaconSQL(true);
        }

        public override string GenerateBeaconSQL()
        {
            return GenerateBeaconSQL(false);
        }

        /// <summary>
        /// recordCountAll selects the single-row "RecordCount" form, which skips the ORDER BY and
        /// the row cap.
        /// </summary>
        private string GenerateBeaconSQL(bool recordCountAll)
        {
            string query = string.Empty;
            string selectClauseSQLString = string.Empty;
            if (!recordCountAll)
            {
                selectClauseSQLString = "SELECT * ";
            }
            else
            {
                selectClauseSQLString = "SELECT Count(*) RecordCount ";
            }

            // ClassName returns "PANEL", so the FROM clause is "FROM PANEL".
            string fromClauseSQLString = "FROM " + ClassName();
            string whereClauseSQLString = string.Empty;

            // Every fragment is added, even empty ones. The join loop below drops the empty
            // strings.
            ArrayList whereConditions = new ArrayList();

            // approved date : startDate and endDate: DateTime.MinValue if not needed.
            string startDateString = string.Empty;
            string endDateString = string.Empty;
            // Both strings start empty and stay empty when their date is before 1970.
            SearchFilter.GenerateDateTimeSQLString(this.startDate, this.endDate, DatabaseUtilityConstant.PanelTableRCM.Approved_Date.ToString(), ref startDateString, ref endDateString);
            whereConditions.Add(startDateString);
            whereConditions.Add(endDateString);

            // With ignoreAudit at -1 this yields an empty string, so no audit condition is added.
            string ignoreAuditString = GenearateBooleanSQLString(ignoreAudit, DatabaseUtilityConstant.PanelTableRCM.Ignore_Audit.ToString());
            whereConditions.Add(ignoreAuditString);

            if (nameFilter.Length > 0)
            {
                string nameFilterSQLText = DatabaseUtilityConstant.PanelTableRCM.Panel_Name.ToString() + SearchFilter.UseOperator(nameFilter);
                whereConditions.Add(nameFilterSQLText);
            }

            string temp = string.Empty;
            // Joins the non-empty fragments with AND. For example, ["", "", "A", "B"] gives "A AND
            // B".
            foreach (string text in whereConditions)
            {
                if (text.Length > 0)
                {
                    if (temp.Length > 0)
                    {
                        temp = temp + " AND " + text;
                    }
                    else
                    {
                        temp += text;
                    }
                }
            }
            // Excludes deleted states '1', '2' and '3' from every RCM result, so the WHERE clause
            // is never empty.
            string addDelState = " ( NOT (" + DatabaseUtilityConstant.PanelTableRCM.Deleted_State + "= '2')";
            addDelState = addDelState + " AND NOT (" + DatabaseUtilityConstant.PanelTableRCM.Deleted_State + "= '3') ";
            addDelState = addDelState + " AND NOT (" + DatabaseUtilityConstant.PanelTableRCM.Deleted_State + "= '1') )";

            // -1 means no project filter. The RCM table is matched by the MELRADEX project's name in
            // PROJECT, not by an id.
            if (!(melradexEngProjectID == -1))
            {
                if (temp.Length != 0)
                {
                    temp = temp + " AND ";
                }
                // A failed or null name lookup becomes an empty string, which then matches only
                // PROJECT = ''. Quotes in the name are doubled.
                string projectName = MELRADEXDatabaseInterface.GetProjectNameByID(melradexEngProjectID.ToString()) ?? string.Empty;
                temp = temp + "PROJECT = '" + projectName.Replace("'", "''") + "'";
            }

            // The deleted-state group is always ANDed last, after whatever filters exist.
            if (temp.Length > 0)
            {
                whereClauseSQLString = " WHERE " + temp + " AND " + addDelState;
            }
            else
            {
                whereClauseSQLString = " WHERE " + addDelState;
            }

            query = selectClauseSQLString + fromClauseSQLString + whereClauseSQLString;
            // The count form returns right after logging, without ORDER BY or ROWNUM.
            if (!recordCountAll)
            {
                query = query + " ORDER BY " + DatabaseUtilityConstant.PanelTableRCM.Panel_Name + " DESC";
                // Sorting comes first so that the ROWNUM cap keeps the first maxCount panels by
                // name, descending.
                query = LimitMaxCountSqlString(query);
            }

            // Logs every generated RCM query, both the row form and the count form, before
            // returning it.
            TagCheckerTool.BeaconLogger.post("Beacon search query (Panel):" + query);
            return query;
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
        /// The MELRADEX query filters on CHG_DATE where the RCM query uses the approved date, and it
        /// uses ENG_PROJ_ID directly rather than the project name.
        /// </summary>
        private string GenerateSPISQL(bool recordCountAll)
        {
            string query = string.Empty;
            if (!recordCountAll)
            {
                // "where" is always followed by a condition, because the sub-category group below
                // is unconditional.
                query = "SELECT * FROM PANEL where ";
            }
            else
            {
                query = "SELECT Count(*) RecordCount FROM PANEL where ";
            }


            // name filter : nameFilter is empty string "" if not needed.
            string allCondition = "";
            if (nameFilter.Length > 0)
            {
                allCondition = allCondition + "PANEL_NAME" + SearchFilter.UseOperator(nameFilter);
            }

            // approved date : startDate and endDate: DateTime.MinValue if not needed.
            string startDateString = null, endDateString = null;
            // Starts from null rather than empty. Out-of-range dates leave the strings null, and
            // the checks below handle both null and empty.
            SearchFilter.GenerateDateTimeSQLString(this.startDate, this.endDate, "CHG_DATE", ref startDateString, ref endDateString);
            if (startDateString != null && startDateString.Length > 0)
            {
                if (allCondition.Length != 0)
                {
                    allCondition = allCondition + " and ";
                }
                allCondition = allCondition + startDateString;
            }
            if (endDateString != null && endDateString.Length > 0)
            {
                if (allCondition.Length != 0)
                {
                    allCondition = allCondition + " and ";
                }
                allCondition = allCondition + endDateString;
            }
            if (!(melradexEngProjectID == -1))
            {
                if (allCondition.Length != 0)
                {
                    allCondition = allCondition + " and ";
                }
                // The MELRADEX id goes in as a number. Unlike the RCM query, no name lookup is
                // done.
                allCondition = allCondition + "ENG_PROJ_ID = " + melradexEngProjectID.ToString();
            }

            // Adds a connector only when earlier conditions exist. With no filters the clause is
            // just the sub-category group.
            if (allCondition.Length != 0)
            {
                allCondition = allCondition + " and ";
            }
            allCondition = allCondition + "( ";
            // Panels with sub-category 400 to 499 are always excluded from MELRADEX results.
            allCondition = allCondition + DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.PANEL_SUB_CATEGORY.ToString() + " < 400  OR ";
            allCondition = allCondition + DatabaseUtilityConstant.PanelTableColumnNameMELRADEX.PANEL_SUB_CATEGORY.ToString() + " > 499 ) ";

            query = query + allCondition;

            // As in the RCM query, only the row form is sorted and then capped through
            // LimitMaxCountSqlString.
            if (!recordCountAll)
            {
                query = query + " ORDER BY PANEL_NAME DESC";
                query = LimitMaxCountSqlString(query);
            }

            return query;
        }
    }
    #endregion // SearchFilterPanel
}
