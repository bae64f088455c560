/*
 * Builds SQL text that searches the loop revision table. Callers set criteria through the
 * properties, then call GenerateBeaconSQL for rows or GenerateBeaconSQLTotalRecordCount for a
 * count. Both run one private builder. It collects one condition per set criterion in an
 * ArrayList, joins the non-empty ones with AND, and always appends a condition that excludes rows
 * marked deleted. Only the row query goes through LimitMaxCountSqlString, and the MELRADEX entry
 * points throw instead of returning SQL.
 */
using System;
using System.Collections;
using System.Data.OleDb;

namespace BeaconRCM
{
    /// <summary>
    /// Builds queries against the loop revision table; criteria left at their defaults are left out
    /// of the WHERE clause.
    /// </summary>
    public class SearchFilterLoopRevision : SearchFilter
    {
        /// <summary>
        /// At its default of 0 the loop ID adds no condition to the query; any positive value
        /// limits the results to that loop.
        /// </summary>
        int loopID;
        public int LoopID
        {
            get { return this.loopID; }
            set { loopID = value; }
        }

        /// <summary>
        /// This length is not read in the code shown.
        /// </summary>
        int revisionNumberLength = 5;

        /// <summary>
        /// This starts empty rather than null because the builder reads its Length, so it must not
        /// be set to null before a query is built.
        /// </summary>
        string revisionNumber = string.Empty;
        public string RevisionNumber
        {
            get { return this.revisionNumber; }
            set { this.revisionNumber = value; }
        }

        /// <summary>
        /// DateTime.MinValue is the default for each date bound, and GenerateDateTimeSQLString
        /// decides what SQL, if any, a bound produces.
        /// </summary>
        private DateTime revisionDateStartDate = DateTime.MinValue;
        public DateTime RevisionDateStartDate
        {
            get { return this.revisionDateStartDate; }
            set { this.revisionDateStartDate = value; }
        }

        private DateTime revisionDateEndDate = DateTime.MinValue;
        public DateTime RevisionDateEndDate
        {
            get { return this.revisionDateEndDate; }
            set { this.revisionDateEndDate = value; }
        }

        private DateTime approvedStartDate = DateTime.MinValue;
        public DateTime ApprovedStartDate
        {
            get { return this.approvedStartDate; }
            set { this.approvedStartDate = value; }
        }

        private DateTime approvedEndDate = DateTime.MinValue;
        public DateTime ApprovedEndDate
        {
            get { return this.approvedEndDate; }
            set { this.approvedEndDate = value; }
        }


        private DateTime forecastStartDate = DateTime.MinValue;
        public DateTime ForecastStartDate
        {
            get { return this.forecastStartDate; }
            set { this.forecastStartDate = value; }
        }

        private DateTime forecastEndDate = DateTime.MinValue;
        public DateTime ForecastEndDate
        {
            get { return this.forecastEndDate; }
            set { this.forecastEndDate = value; }
        }


        private DateTime constructionStartDate = DateTime.MinValue;
        public DateTime ConstructionStartDate
        {
            get { return this.constructionStartDate; }
            set { this.constructionStartDate = value; }
        }

        private DateTime constructionEndDate = DateTime.MinValue;
        public DateTime ConstructionEndDate
        {
            get { return this.constructionEndDate; }
            set { this.constructionEndDate = value; }
        }

        private DateTime lastEditStartDate = DateTime.MinValue;
        public DateTime LastEditStartDate
        {
            get { return this.lastEditStartDate; }
            set { this.lastEditStartDate = value; }
        }

        private DateTime lastEditEndDate = DateTime.MinValue;
        public DateTime LastEditEndDate
        {
            get { return this.lastEditEndDate; }
            set { this.lastEditEndDate = value; }
        }

        /// <summary>
        /// -1 for either project ID adds no condition in the query below.
        /// </summary>
        int engProjectID = -1;
        /// <summary>
        /// Zero counts as a real project ID here, because the builder adds a condition for any
        /// value of 0 or more; the loop ID, by contrast, needs to be above 0.
        /// </summary>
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
        /// <summary>
        /// The same text serves as the class name and, in quotes, as the table in FROM, so changing
        /// it changes the table that is queried.
        /// </summary>
        public override string ClassName()
        {
            return "Loop Revision";
        }


        /// <summary>
        /// The count uses the same criteria as the row query, so both describe the same set of
        /// rows; only the SELECT list and the row limit differ.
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
        /// For example, with LoopID 12, RevisionNumber "b" and everything else at its defaults, the
        /// WHERE clause holds the loop condition, then the uppercased revision condition, then the
        /// deleted exclusion, joined with AND, and the row query is then passed to
        /// LimitMaxCountSqlString.
        /// </summary>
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
                // The count query names its column RecordCount and is not limited by
                // LimitMaxCountSqlString.
                select = "SELECT Count(*) RecordCount ";
            }
            // The table name contains a space, so it is wrapped in double quotes to form a single
            // identifier.
            string from = "FROM \"" + this.ClassName() + "\"";
            string where = string.Empty;
            // Conditions are added in a fixed order (loop, revision, project, then the start and
            // end of each date pair), and that order is the order they appear in the WHERE clause.
            ArrayList criteria = new ArrayList();
            string theLoopID;
            // Zero or negative loop IDs add no loop condition.
            if (loopID > 0)
            {
                theLoopID = DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Loop_ID + EQUAL + loopID;
                criteria.Add(theLoopID);
            }

            string theRevisionNumber;

            // Only the empty string counts as unset; any other text, even a single space, adds a
            // condition, and it is uppercased to match the upper() on the column.
            if (revisionNumber.Length > 0)
            {
                // Both sides are uppercased so the revision match ignores case.
                theRevisionNumber = "upper(" + DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_No + ")" + UseOperator(this.revisionNumber.ToUpper());
                criteria.Add(theRevisionNumber);
            }

            if (engProjectID >= 0)
            {
                // GenerateSQLCondition receives the column and the value as strings, while the
                // loop and revision conditions above are built by hand in this method.
                criteria.Add(GenerateSQLCondition(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.ENG_PROJ_ID.ToString(), engProjectID.ToString()));
            }

            string rDateSt, rDateEd;
            rDateSt = string.Empty;
            rDateEd = string.Empty;
            // Both outputs start empty and are passed by ref, so whatever
            // GenerateDateTimeSQLString leaves in them becomes the start and end conditions on the
            // revision date.
            GenerateDateTimeSQLString(revisionDateStartDate, revisionDateEndDate, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Rev_Date.ToString(), ref rDateSt, ref rDateEd);
            // Empty strings are added too; the joining loop below skips them.
            criteria.Add(rDateSt);
            criteria.Add(rDateEd);
            string appDateSt, appDateEd;
            appDateSt = string.Empty;
            appDateEd = string.Empty;
            GenerateDateTimeSQLString(approvedStartDate, approvedEndDate, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Approved_Date.ToString(), ref appDateSt, ref appDateEd);
            criteria.Add(appDateSt);
            criteria.Add(appDateEd);

            string forcDateSt, forcDateEd;
            forcDateSt = string.Empty;
            forcDateEd = string.Empty;
            GenerateDateTimeSQLString(forecastStartDate, forecastEndDate, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Forecast_Date.ToString(), ref forcDateSt, ref forcDateEd);
            criteria.Add(forcDateSt);
            criteria.Add(forcDateEd);

            string consDateSt, consDateEd;
            consDateSt = string.Empty;
            consDateEd = string.Empty;
            GenerateDateTimeSQLString(constructionStartDate, constructionEndDate, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Construction_Date.ToString(), ref consDateSt, ref consDateEd);
            criteria.Add(consDateSt);
            criteria.Add(consDateEd);

            string edDateSt, edDateEd;
            edDateSt = string.Empty;
            edDateEd = string.Empty;
            GenerateDateTimeSQLString(lastEditStartDate, lastEditEndDate, DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Last_Edit.ToString(), ref edDateSt, ref edDateEd);
            criteria.Add(edDateSt);
            criteria.Add(edDateEd);

            string criteriaStatement = string.Empty;
            // The first non-empty segment starts the statement and each later one is prefixed with
            // " AND ", so the segments "A", "" and "B" give "A AND B".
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
            // Rows marked deleted with 'Y' are always excluded, whether or not other criteria are
            // set.
            String deletedNotEqual = " ( NOT ("
                 + DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.Deleted + "= 'Y'"
                 +"))";

            // The deleted condition always follows the user criteria, so the clause is never left
            // without a WHERE.
            if (criteriaStatement.Length > 0)
            {
                where = " WHERE " + criteriaStatement + " AND " + deletedNotEqual;
            }
            else
            {
                where = " WHERE " + deletedNotEqual;
            }

            // FROM has no trailing space, but the WHERE text begins with one, so the pieces join
            // into valid SQL.
            rv = select + from + where;
            if (!recordCountAll)
            {
                rv = LimitMaxCountSqlString(rv);
            }

            return rv;
        }

        /// <summary>
        /// Both MELRADEX entry points reach the same throwing builder, so callers of this filter
        /// must not ask for a MELRADEX query.
        /// </summary>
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
            // MELRADEX queries for loop revisions always throw.
            throw new System.Exception("Not implemented yet!!");
        }
    }
}
