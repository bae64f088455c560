/*
 * Builds strip search SQL for two sources. The local query filters the approved date, the
 * ignore-audit flag and the strip name, and always excludes deleted states 1, 2 and 3. The
 * MELRADEX query reads PANEL_STRIP and filters the name and the change date only. Each source has
 * a row method and a count method that share one private builder per source. Both row queries are
 * sorted by strip name descending before LimitMaxCountSqlString is applied, and the local query is
 * logged before it is returned.
 */
using System;
using System.Collections;
using System.Data.OleDb;

namespace BeaconRCM
{
    /// <summary>
    /// Builds strip search queries for both the local database and MELRADEX; unset criteria add no
    /// condition.
    /// </summary>
    public class SearchFilterStrip : SearchFilter
    {
        int engProjectID = -1;
        public int EngProjectID
        {
            get { return this.engProjectID; }
            set { this.engProjectID = value; }
        }

        int melradexEngProjectID = -1;
        public int MELRADEXEngProjectID
        {
            get { return this.melradexEngProjectID; }
            set { this.melradexEngProjectID = value; }
        }

        DateTime startDate = DateTime.MinValue;
        public DateTime StartDate
        {
            get { return this.startDate; }
            set { this.startDate = value; }
        }

        DateTime endDate = DateTime.MinValue;
        public DateTime EndDate
        {
            get { return this.endDate; }
            set { this.endDate = value; }
        }

        string nameFilter;
        public string NameFilter
        {
            get { return this.nameFilter; }
            set { this.nameFilter = value; }
        }

        /// <summary>
        /// -1 is the default passed to GenearateBooleanSQLString for the ignore-audit flag.
        /// </summary>
        int ignoreAudit = -1;
        public int IgnoreAudit
        {
            get { return this.ignoreAudit; }
            set { this.ignoreAudit = value; }
        }

        public override string ClassName()
        {
            return "Strip";
        }

        public override string GenerateBeaconSQLTotalRecordCount()
        {
            return GenerateBeaconSQL(true);
        }

        public override string GenerateBeaconSQL()
        {
            return GenerateBeaconSQL(false);
        }
        private string GenerateBeaconSQL(bool recordCountAll)
        {
            string rv = string.Empty;
            string select = string.Empty;
            if (!recordCountAll)
            {
                select = "SELECT * ";
            }
            else
            {
                select = "SELECT Count(*) RecordCount ";
            }
            // The table name has no space, so unlike a quoted name it goes into FROM as it is.
            string from = "FROM " + this.ClassName();
            string where = string.Empty;
            ArrayList criteria = new ArrayList();
            string startDateS, endDateS;
            startDateS = string.Empty;
            endDateS = string.Empty;
            // The same StartDate and EndDate pair filters Approved_Date here but CHG_DATE in the
            // MELRADEX query.
            GenerateDateTimeSQLString(startDate, endDate, DatabaseUtilityConstant.StripTableRCM.Approved_Date.ToString(), ref startDateS, ref endDateS);
            criteria.Add(startDateS);
            criteria.Add(endDateS);

            string ignoreAuditS;
            // Whatever string comes back for the flag, including for the default of -1, passes
            // through the same empty-skip join as the dates.
            ignoreAuditS = GenearateBooleanSQLString(this.ignoreAudit, DatabaseUtilityConstant.StripTableRCM.Ignore_Audit.ToString());
            criteria.Add(ignoreAuditS);

            string strip_name;
            // NameFilter has no default value; when it is unset it adds no condition.
            if (!string.IsNullOrEmpty(this.nameFilter))
            {
                // ToString on a string returns the same text, so the name goes to UseOperator
                // unchanged.
                strip_name = DatabaseUtilityConstant.StripTableRCM.Strip_Name.ToString() + UseOperator(this.nameFilter.ToString());
                criteria.Add(strip_name);
            }

            string criteriaStatement = string.Empty;
            foreach (string criteriaSegment in criteria)
            {
                if (criteriaSegment.Length > 0)
                {
                    if (criteriaStatement.Length > 0)
                    {
                        criteriaStatement = criteriaStatement + " AND " + criteriaSegment;
                    }
                    else
                    {
                        criteriaStatement += criteriaSegment;
                    }
                }
            }

            // Strips whose deleted state is 1, 2 or 3 are always excluded.
            string deleteNotEqual =
                       " ( NOT (" +
                       DatabaseUtilityConstant.StripTableRCM.Deleted_State + "= '" + 2 + "')"
                       + " AND NOT (" + DatabaseUtilityConstant.StripTableRCM.Deleted_State + "= '" + 3 + "') "
                       + " AND NOT (" + DatabaseUtilityConstant.StripTableRCM.Deleted_State + "= '" + 1 + "') )";
            
            
            // The deleted-state condition always follows the user criteria, so the local query
            // always has a WHERE clause.
            if (criteriaStatement.Length > 0)
            {
                where = " WHERE " + criteriaStatement + " AND " + deleteNotEqual;
            }
            else
            {
                where = " WHERE " + deleteNotEqual;
            }

            rv = select + from + where;

            // The ordering is added before LimitMaxCountSqlString, so the row limit applies to the
            // sorted result; the count query does not carry it.
            if (!recordCountAll)
            {
                rv = rv + " ORDER BY " + DatabaseUtilityConstant.StripTableRCM.Strip_Name + " DESC";
                rv = LimitMaxCountSqlString(rv);
            }

            // Logging happens after the branch, so both the row query and the count query are
            // posted.
            TagCheckerTool.BeaconLogger.post("Beacon search query (Strip):" + rv);


            return rv;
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
        /// Unlike the local builder, this one appends conditions straight onto a string, joined
        /// with lowercase "and", and adds no deleted-state condition.
        /// </summary>
        private string GenerateSPISQL(bool recordCountAll)
        {
            string rv = string.Empty;
            if (!recordCountAll)
            {
                // Both SELECT strings end in "where ", so some condition must always follow, which
                // is why the fallback below exists.
                rv = "SELECT * FROM PANEL_STRIP where ";
            }
            else
            {
                rv = "SELECT Count(*) RecordCount FROM PANEL_STRIP where ";
            }
            string where = "";
            // An unset NameFilter adds no condition, as in the local query.
            if (!string.IsNullOrEmpty(nameFilter))
            {
                where = DatabaseUtilityConstant.StripTableColumnNameMELRADEX.STRIP_NAME + UseOperator(this.nameFilter.ToString());
            }

            string date1, date2;
            // Starting from null, the checks below treat an unset or empty date string the same
            // way.
            date1 = null;
            date2 = null;
            // The date conditions are built against the CHG_DATE column of PANEL_STRIP rather than
            // a constant from DatabaseUtilityConstant.
            GenerateDateTimeSQLString(this.startDate, this.endDate, "CHG_DATE", ref date1,ref date2);
            if (date1 != null && date1.Length > 0)
            {
                if (where.Length > 0)
                    where += " and ";
                where += date1;
            }
            if (date2 != null && date2.Length > 0)
            {
                if (where.Length > 0)
                    where += " and ";
                where += date2;
            }
            // With no name and no dates, "1=1" keeps the trailing "where " valid, so the row query
            // reads "SELECT * FROM PANEL_STRIP where 1=1" before the ordering and the limit are
            // added.
            if (where.Length == 0)
                where = "1=1";
            rv = rv + where;
            if (!recordCountAll)
            {
                // As in the local query, sorting comes before the limit, so the limit takes the
                // rows in strip name order, highest first.
                rv = rv + " ORDER BY " + DatabaseUtilityConstant.StripTableColumnNameMELRADEX.STRIP_NAME + " DESC";
                rv = LimitMaxCountSqlString(rv);
            }
            return rv;
        }
    }
}
