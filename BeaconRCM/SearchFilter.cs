/*
 * Builds Oracle SQL text for searches against two databases, RCM and MELRADEX, and counts their
 * results. Subclasses supply the four query generators and ClassName. The protected helpers here
 * turn a field and a filter value into WHERE fragments, where an empty string means "no condition"
 * so callers can drop it. maxCount is shared state: LimitMaxCountSqlString reads it to cap rows,
 * and the Count methods set it to zero while their query is generated, then restore it.
 * SearchString and SQLString both write the same value into both backing fields.
 */
using System;

namespace BeaconRCM
{
    #region SearchFilter
    /// <summary>
    /// Contains methods that take a SearchFilter object, construct the query, and then run that query.
    /// </summary>
    public abstract class SearchFilter
    {
        #region Public Enums
        /// <summary>
        /// Tri-state filter flag whose integer values are passed to GenearateBooleanSQLString. Null
        /// (-1) produces no condition at all.
        /// </summary>
        public enum BooleanValue
        {
            Null = -1, // the default value.
            False = 0,
            True = 1
        }
        #endregion // Public Enums

        #region SQL String Constants
        /// <summary>
        /// Oracle LIKE wildcards. GetOperator switches from equality to LIKE when either of them
        /// appears in a value.
        /// </summary>
        protected const string WIDECARD_PERCENT = "%";
        protected const string WIDECARD_UNDERSCORE = "_";
        protected const string EQUAL = " = ";
        protected const string LIKE = " LIKE ";
        protected const string ISNULL = " is null";

        protected const string DATETIMEFORMAT = "yyyyMMdd"; // unfortunately this is the format for oracle.
        #endregion // SQL String Constants

        // The default number of records that can be retrieved.
        protected int maxCount = 1000;

        /// <summary>
        /// searchString and sqlString always hold the same text, because the setters of both
        /// SearchString and SQLString assign both fields.
        /// </summary>
        protected string searchString;
        protected string sqlString;

        protected bool onlyLatestRevision;

        protected int filteredRecordCount = 0;
        protected int totalRecordCount = 0;

        // For include all records.
        protected bool includeAllRecords = false;

        #region Class Properties

        public int MaxCount
        {
            get { return maxCount; }
            set { maxCount = value; }
        }

        public string SearchString
        {
            get { return searchString; }
            set { sqlString = value; searchString = value; }
        }

        public bool OnlyLatestRevision
        {
            get { return onlyLatestRevision; }
            set { onlyLatestRevision = value; }
        }

        public string SQLString
        {
            get { return sqlString; }
            set { searchString= value; sqlString = value;  }
        }
        private Unit unit;
        public Unit Unit
        {
            set { unit = value; }
            get { return unit; }
        }

        public int FilteredRecordCount
        {
            set { filteredRecordCount = value; }
            get { return filteredRecordCount; }
        }

        public int TotalRecordCount
        {
            set { totalRecordCount = value; }
            get { return totalRecordCount; }
        }

        // only results from RCM DB are counted.
        public int CountRCM()
        {
            // The current cap is saved because GenerateBeaconSQL reads maxCount through
            // LimitMaxCountSqlString. With zero it returns the query without the ROWNUM wrapper,
            // so the count covers every matching row.
            int tempMaxCount = maxCount;
            // Set to 0 to count all records.
            maxCount = 0;

            int count = -1;
            // The generated query becomes an inline view. For example, "SELECT * FROM PANEL WHERE
            // ..." becomes "select count(*) from (SELECT * FROM PANEL WHERE ...)".
            string sq = "select count(*) from (" + GenerateBeaconSQL() + ")";

            object ret = DatabaseUtility.ExecuteScalar(sq, DatabaseUtility.ConnectToRCM());
            if (ret != null)
            {
                // The scalar is unboxed as decimal and then converted to int. If nothing comes
                // back, count stays -1.
                count = (int)(decimal)ret;
            }

            // Restores the caller's cap so that later calls to GenerateBeaconSQL are limited
            // again.
            maxCount = tempMaxCount;

            return count;
        }
        // only results from MELRADEX DB is getting counted.
        public int CountMELRADEX()
        {
            int tempMaxCount = maxCount;
            // Set to 0 to count all records.
            maxCount = 0;

            int count = -1;
            // Same sequence as CountRCM, but it uses the MELRADEX query and connection.
            string sq = "select count(*) from (" + GenerateSPISQL() + ")";

            object ret = DatabaseUtility.ExecuteScalar(sq, DatabaseUtility.ConnectToMELRADEX());
            if (ret != null)
            {
                count = (int)(decimal)ret;
            }

            maxCount = tempMaxCount;

            return count;
        }
        public bool IncludeAllRecords
        {
            set { includeAllRecords = value; }
            get { return includeAllRecords; }
        }

        #endregion // Class Properties

        protected SearchFilter()
        {
        }
        /// <summary>
        /// The TotalRecordCount variants return a count query. The plain variants return a row
        /// query that may be capped by maxCount.
        /// </summary>
        public abstract string GenerateBeaconSQL();
        public abstract string GenerateBeaconSQLTotalRecordCount();
        public abstract string GenerateSPISQL();
        public abstract string GenerateSPISQLTotalRecordCount();

        /// <summary>
        /// Returns the classification (TAG, LOOP, PANEL, or NAME) of the current search.
        /// </summary>
        /// <returns>string</returns>
        public abstract string ClassName();

        /// <summary>
        /// Returns a WHERE fragment that matches the upper-cased column against value, or an empty
        /// string when no condition applies.
        /// </summary>
        protected string GenerateSQLCondition(string field, string value)
        {
            // Project-id columns get special handling. The value is an id whose project name is
            // looked up, so that it can be mapped to a MELRADEX project id.
            if (field.Equals(DatabaseUtilityConstant.LoopTableColumnNameRCM.Eng_Proj_ID.ToString()) || field.Equals(DatabaseUtilityConstant.TagRevisionTableColumnNameRCM.ENG_PROJ_ID.ToString()) || field.Equals(DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.ENG_PROJ_ID.ToString()))
            {
                string sql = string.Empty;
                int spiid = -1;
                try
                {
                    // Converts the id to a project name, then the name to a MELRADEX id. If either
                    // lookup throws, spiid becomes 0.
                    spiid = MELRADEXDatabaseInterface.GetProjectIDFromName(DatabaseUtility.GetProjectNameByID(value));
                }
                catch
                {
                    spiid = 0;
                }

                // Projects 0 and 1 also match rows with no project. For example, value "0" gives
                // "(UPPER(field) LIKE '0' OR ENG_PROJ_ID is NULL)".
                if (value.Equals("0") || value.Equals("1") || spiid == 0 || spiid == 1)
                {
                    sql = sql + "(UPPER(" + field + ")" + UseOperator(value);
                    // The null check always names the ENG_PROJ_ID column from
                    // LoopRevisonTableColumnNameRCM, whichever of the three project fields was
                    // passed in.
                    sql = sql + " OR " + DatabaseUtilityConstant.LoopRevisonTableColumnNameRCM.ENG_PROJ_ID + " is NULL)";
                }
                else
                {
                    sql = "UPPER(" + field + ")" + UseOperator(value);
                }

                return sql;
            }
            else if (string.Compare(field, DatabaseUtilityConstant.LoopTableColumnNameRCM.Loop_Function.ToString()) == 0)
            {
                // Short-circuit optimization for the widecard.
                if (string.Compare(value, WIDECARD_PERCENT) == 0)
                {
                    // A bare "%" would match every loop function, so no condition is emitted. A
                    // blank value here still reaches UseOperator and yields " is null".
                    return string.Empty;
                }

                return "UPPER(" + field + ")" + UseOperator(value);
            }
            else if (value != null && !string.IsNullOrEmpty(value.Trim()))
            {
                // For any other field, a null or whitespace-only value produces no condition
                // instead of an "is null" test.
                return "UPPER(" + field + ")" + UseOperator(value);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Integer overload. A negative value adds no equality term. For Eng_Proj_ID with 0 or 1,
        /// it expands into an OR group that covers both special ids and their Beacon equivalents.
        /// </summary>
        protected string GenerateSQLCondition(string field, int value)
        {
            string sql = string.Empty;
            if (value >= 0)
            {
                // For example, field "X" and value 7 give "X = 7".
                sql = field + EQUAL + value.ToString();
            }

            bool partOfSqlCondition = false;
            
            // The 0 and 1 branches each add the other id, so both inputs end up matching ids 0 and
            // 1.
            if (field.Equals(DatabaseUtilityConstant.LoopTableColumnNameRCM.Eng_Proj_ID.ToString()) && value == 0)
            {
                sql = sql + " or " + field + EQUAL + 1;
                partOfSqlCondition = true;
            }
            
            if (field.Equals(DatabaseUtilityConstant.LoopTableColumnNameRCM.Eng_Proj_ID.ToString()) && value == 1)
            {
                sql = sql + " or " + field + EQUAL + 0;
                partOfSqlCondition = true;
            }

            // Get the beacon projIDs associated with this:
            if (partOfSqlCondition)
            {
                // Looks up the Beacon project ids recorded for MELRADEX ids 0 and 1. Only results
                // greater than 1 are added, so 0 and 1 are not repeated.
                int beaconProjID = DatabaseUtility.GetProjectIDBySPIIDUnmodified(0);
                int beaconProjID2 = DatabaseUtility.GetProjectIDBySPIIDUnmodified(1);

                if (beaconProjID > 1)
                {
                    sql = sql + " or " + field + EQUAL + beaconProjID;
                }

                if (beaconProjID2 > 1)
                {
                    sql = sql + " or " + field + EQUAL + beaconProjID2;
                }
            }

            if (partOfSqlCondition)
            {
                // The parentheses keep the OR group intact when it is joined with AND. For
                // example, value 0 with lookups of 5 and -1 gives " ( Eng_Proj_ID = 0 or
                // Eng_Proj_ID = 1 or Eng_Proj_ID = 5 ) ".
                sql = " ( " + sql + " ) "; 
            }
            
            return sql;
        }

        /// <summary>
        /// Might be:
        /// prefix + value.
        ///  or
        /// prefix + widecard
        ///   depending on value.
        /// </summary>
        /// <param name="component">NameComponent</param>
        /// <param name="value">string</param>
        /// <returns></returns>
        protected string GenerateSQLNameComponent(NameComponent component, string value)
        {
            // A non-blank value is appended to the component's prefix as given.
            if (value != null && !string.IsNullOrEmpty(value.Trim()))
            {
                string text = component.Prefix + value;
                return text;
            }
            else
            {
                // A blank supplier code contributes nothing at all.
                if (string.Compare(component.Attribute.ToString(), NameComponent.NameOrder.MELRADEX_SUPPLIER_CODE.ToString()) == 0)
                {
                    return string.Empty;
                }
                else
                {
                    // Any other blank component becomes prefix + "%", so that position matches
                    // anything.
                    return component.Prefix + WIDECARD_PERCENT;
                }
            }
        }

        /// <summary>
        /// Chooses " LIKE " when the value contains % or _, otherwise " = ". For example, "AB%"
        /// gives LIKE and "AB" gives equality.
        /// </summary>
        protected string GetOperator(string value)
        {
            string oper = EQUAL;
            if (value.Contains(WIDECARD_PERCENT)
                ||
                value.Contains(WIDECARD_UNDERSCORE))
            {
                oper = LIKE;
            }

            return oper;
        }

        /// <summary>
        /// Wraps the value in single quotes as a SQL string literal. The value is inserted as
        /// given.
        /// </summary>
        protected string GetStringValue(string value)
        {
            string valstring = "'" + value + "'";
            return valstring;
        }

        /// <summary>
        /// True matches 'Y' or 'y' and False matches 'N' or 'n'. Null, or any other integer,
        /// returns an empty string, so no condition is added.
        /// </summary>
        protected string GenearateBooleanSQLString(int value, string columnName)
        {
            string boolvalstr = string.Empty;
            if (value == (int)BooleanValue.True)
            {
                boolvalstr = columnName + EQUAL + GetStringValue("Y".ToUpper()) + " OR " + columnName + EQUAL + GetStringValue("Y".ToLower());
            }
            else if (value == (int)BooleanValue.False)
            {
                boolvalstr = columnName + EQUAL + GetStringValue("N".ToUpper()) + " OR " + columnName + EQUAL + GetStringValue("N".ToLower());
            }

            return boolvalstr;
        }

        /// <summary>
        /// Dates before 1970 count as "no bound". For such a date the matching ref string is left
        /// untouched, so callers must initialise both strings.
        /// </summary>
        public static void GenerateDateTimeSQLString(
            DateTime startDate, DateTime endDate, string columnName, ref string startDateString, ref string endDateString)
        {
            // For example, 2007-01-02 gives "col >= TO_DATE (20070102, 'yyyymmdd')".
            if (startDate >= new DateTime(1970, 1, 1))
            {
                startDateString = columnName + " >= TO_DATE (" + startDate.ToString(DATETIMEFORMAT) + ", 'yyyymmdd')";
            }

            if (endDate >= new DateTime(1970, 1, 1))
            {
                // Only the calendar date of the end bound is used. If it is today or earlier, the bound moves
                // to the next day's midnight so that records from the end date are included.
                DateTime endDateTemp = endDate.Date;
                DateTime Now = DateTime.Now.Date;
                // yyyyMMdd strings compare in date order, so this checks whether today is on or
                // after the end date. An end date in the future gets no extra day.
                if (Now.ToString(DATETIMEFORMAT).CompareTo(endDateTemp.ToString(DATETIMEFORMAT)) >= 0)
                {
                    // Add 1 day, because this comparison is actually doing "less seconds" or smaller date contained in this date.
                    // i.e. (end date: 2007//01/02) should be converted to (2007/01/02 23:59:59)
                    // Otherwise all records on that date will be excluded (all records between 00:00:00 and 23:59:59).
                    endDateTemp = endDateTemp.AddDays(1);
                }
                // For example, end date 2007-01-02 with today later gives "col <= TO_DATE
                // (20070103, 'yyyymmdd')".
                endDateString = columnName + " <= TO_DATE (" + endDateTemp.ToString(DATETIMEFORMAT) + ", 'yyyymmdd')";
            }
        }

        /// <summary>
        /// Caps the result at maxCount rows. A maxCount of zero or less returns the query
        /// unchanged.
        /// </summary>
        protected string LimitMaxCountSqlString(string queryString)
        {
            if (maxCount > 0)
            {
                // The ORDER BY stays inside the subquery, so ROWNUM takes the first maxCount rows
                // after sorting. For example, with 1000 the query becomes "select * from (...)
                // WHERE ROWNUM <= 1000".
                return "select * from (" + queryString + ") WHERE ROWNUM <= " + maxCount.ToString();
            }
            else
            {
                return queryString;
            }
        }
        public static string UseOperator(string value)
        {
            // Null, empty and whitespace-only values are all treated as empty and produce " is
            // null".
            if (string.IsNullOrEmpty(value)) value = "";
            value = value.Trim();

            if (value.Length == 0)
            {
                return ISNULL;
            }
            else
            {
                // Always uses LIKE, so % and _ in the value act as patterns. Single quotes are
                // doubled, so "AB'C" gives " LIKE  'AB''C'".
                return LIKE +  " '" + value.Replace("'", "''") + "'";
            }
        }
        public static string UseOperatorWild(string value)
        {
            // Builds a prefix match. Existing % and _ are escaped with a backslash, quotes are
            // doubled, and % is appended. For example, "A_1" gives " LIKE  'A\_1%' escape '\'".
            return LIKE + " '" + value.Replace("%", "\\%").Replace("_", "\\_").Replace("'", "''") + WIDECARD_PERCENT + "' escape '\\'";
        }

    }
    #endregion // SearchFilter
}
