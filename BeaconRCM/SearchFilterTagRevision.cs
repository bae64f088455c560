/*
 * Holds search criteria for tag revisions and builds a Beacon SQL query over the Tag_Revision
 * table, as either a row query or a Count(*) query. Tag ID, revision number and engineering
 * project are added only when set, and five date ranges go through the base date helper. The
 * non-empty clauses are joined with AND and then followed by a condition that excludes rows whose
 * Deleted column is 'Y'. Row queries pass through the base row limit.
 */
using System;
using System.Collections;

namespace BeaconRCM
{
    public class SearchFilterTagRevision : SearchFilter
    {
        /// <summary>
        /// Defaults to 0, which adds no tag condition because the builder filters only on positive
        /// IDs.
        /// </summary>
        private int tagID;

        public int TagID
        {
            get { return tagID; }
            set { tagID = value; }
        }

        public string RevisionNumber
        {
            get { return revisionNumber; }
            set { revisionNumber = value; }
        }

        public DateTime RevisionDateStartDate
        {
            get { return revisionDateStartDate; }
            set { revisionDateStartDate = value; }
        }

        public DateTime RevisionDateEndDate
        {
            get { return revisionDateEndDate; }
            set { revisionDateEndDate = value; }
        }

        public DateTime ApprovedStartDate
        {
            get { return approvedStartDate; }
            set { approvedStartDate = value; }
        }

        public DateTime ApprovedEndDate
        {
            get { return approvedEndDate; }
            set { approvedEndDate = value; }
        }

        public DateTime ForecastStartDate
        {
            get { return forecastStartDate; }
            set { forecastStartDate = value; }
        }

        public DateTime ForecastEndDate
        {
            get { return forecastEndDate; }
            set { forecastEndDate = value; }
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

        /// <summary>
        /// Supplies the table name used in the FROM clause.
        /// </summary>
        public override string ClassName()
        {
            return "Tag_Revision";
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
        /// Collects the conditions in order, joins the non-empty ones, appends the deleted
        /// exclusion, and wraps the result with either SELECT * or SELECT Count(*) RecordCount.
        /// </summary>
        private string GenerateBeaconSQL(bool recordCountAll)
        {
            string sql = string.Empty;
            string preFix = string.Empty;
            string suffix = string.Empty;

            if (!recordCountAll)
            {
                preFix = "SELECT * ";
            }
            else
            {
                preFix = "SELECT Count(*) RecordCount ";
            }

            string fromClause = "FROM " + ClassName();
            string whereClause = string.Empty;

            // Fill the clauses string array.
            ArrayList clauses = new ArrayList();

            // TagID
            if (tagID > 0)
            {
                // Only positive IDs are filtered. For example, tagID 42 yields the Tag_ID column
                // name followed by EQUAL and "42".
                string clause = DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Tag_ID + EQUAL + tagID;
                clauses.Add(clause);
            }

            //RevisionNumber
            if (revisionNumber.Length != 0)
            {
                // The empty default skips this condition. Otherwise UseOperator builds the
                // comparison text from the entered value.
                string clause = DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_No + UseOperator(revisionNumber);
                clauses.Add(clause);
            }

            // Engineering project
            if (engProjectID >= 0)
            {
                // With the default of -1 the project is not filtered. Any value of 0 or more adds
                // a condition on ENG_PROJ_ID.
                clauses.Add(GenerateSQLCondition(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.ENG_PROJ_ID.ToString(), engProjectID.ToString()));
            }

            string revisionDateStartStr = string.Empty;
            string revisionDateEndStr = string.Empty;
            // Revision Date Filter
            GenerateDateTimeSQLString(RevisionDateStartDate, revisionDateEndDate, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Rev_Date.ToString(), ref revisionDateStartStr, ref revisionDateEndStr);
            // Each date helper call may return empty bound strings. The join loop below skips
            // them.
            clauses.Add(revisionDateStartStr);
            clauses.Add(revisionDateEndStr);

            string approvedDateStartStr = string.Empty;
            string approvedDateEndStr = string.Empty;
            // Approved Date Filter
            GenerateDateTimeSQLString(ApprovedStartDate, ApprovedEndDate, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Approved_Date.ToString(), ref approvedDateStartStr, ref approvedDateEndStr);
            clauses.Add(approvedDateStartStr);
            clauses.Add(approvedDateEndStr);

            string forecastDateStartStr = string.Empty;
            string forecastDateEndStr = string.Empty;
            // Forecast Date Filter
            GenerateDateTimeSQLString(ForecastStartDate, ForecastEndDate, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Forecast_Date.ToString(), ref forecastDateStartStr, ref forecastDateEndStr);
            clauses.Add(forecastDateStartStr);
            clauses.Add(forecastDateEndStr);

            string constructionDateStartStr = string.Empty;
            string constructionDateEndStr = string.Empty;
            // Construction Date Filter
            GenerateDateTimeSQLString(ConstructionStartDate, ConstructionEndDate, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Construction_Date.ToString(), ref constructionDateStartStr, ref constructionDateEndStr);
            clauses.Add(constructionDateStartStr);
            clauses.Add(constructionDateEndStr);

            string lastEditDateStartStr = string.Empty;
            string lastEditDateEndStr = string.Empty;
            // LastEdit Filter
            GenerateDateTimeSQLString(lastEditStartDate, lastEditEndDate, DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Last_Edit.ToString(), ref lastEditDateStartStr, ref lastEditDateEndStr);
            clauses.Add(lastEditDateStartStr);
            clauses.Add(lastEditDateEndStr);

            string whereStr = string.Empty;

            // The first non-empty clause gets no prefix, and each later one gets " AND ". For
            // example, the clauses "Tag_ID=42", "" and "X" give "Tag_ID=42 AND X".
            foreach (string cl in clauses)
            {
                if (cl.Length > 0)
                {
                    if (whereStr.Length > 0)
                        whereStr = whereStr + " AND " + cl;
                    else
                        whereStr += cl;
                }
            }

            string deletedStr = DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.Deleted + "= 'Y'";
            // The deleted exclusion is added in both branches, so the query always has a WHERE
            // clause even when no other filter is set.
            if (whereStr.Length > 0)
            {
                whereClause = " WHERE " + whereStr + " AND " + " ( NOT ("+deletedStr+"))";
            }
            else
            {
                whereClause = " WHERE " + " ( NOT (" + deletedStr + "))";
            }

            sql = preFix + fromClause + whereClause;

            // Row queries are always limited here. This filter does not check IncludeAllRecords.
            // Count queries are left unlimited.
            if (!recordCountAll)
            {
                sql = LimitMaxCountSqlString(sql);
            }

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

        private string GenerateSPISQL(bool recordCountAll)
        {
            throw new Exception("Not implemented yet!");
        }
        private int revisionNumberLength = 5;

        /// <summary>
        /// An empty revision number means the revision filter is off.
        /// </summary>
        private string revisionNumber = string.Empty;

        /// <summary>
        /// DateTime.MinValue marks each date bound as unset and is passed to the base date helper
        /// unchanged.
        /// </summary>
        private DateTime revisionDateStartDate = DateTime.MinValue;
        private DateTime revisionDateEndDate = DateTime.MinValue;

        private DateTime approvedStartDate = DateTime.MinValue;
        private DateTime approvedEndDate = DateTime.MinValue;

        private DateTime forecastStartDate = DateTime.MinValue;
        private DateTime forecastEndDate = DateTime.MinValue;

        private DateTime constructionStartDate = DateTime.MinValue;
        private DateTime constructionEndDate = DateTime.MinValue;

        private DateTime lastEditStartDate = DateTime.MinValue;
        private DateTime lastEditEndDate = DateTime.MinValue;

        /// <summary>
        /// -1 marks the project as unset. The builder filters only on values of 0 or more.
        /// </summary>
        private int engProjectID = -1;
        private int melradexEngProjectID = -1;
    }
}
