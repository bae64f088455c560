using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Windows.Forms;
using BeaconRCM;

namespace ValteRen
{
    /// <summary>
    /// Contains reusable methods for handling database information
    /// </summary>
    public static class clsBQSDatabaseUtility
    {
        /// <summary>
        /// A list of columns for use by the MELRADEX_VERSION table
        /// </summary>
        public enum LicenseColumnNameMELRADEX
        {
            /// <summary>
            /// Contains the version of MELRADEX software software.
            /// </summary>
            REV_SOFTWARE
        }
        private const string MELRADEX_VERSION_TABLE = "MELRADEX_VERSION";
        private const string PROJECT_TABLE = "project";
        private const string MELRADEX_VERSION_COLUMN = "MELRADEX_VERSION_VALUE";
        private const string REMOVE_TRIGGER_NAME_ADDITION = "_DISABLE_TRIGGERS";
        private const string ENABLE_TRIGGER_NAME_ADDITION = "_ENABLE_TRIGGERS";

        /// <summary>
        /// Returns an arraylist of string that represent column names for the table requested
        /// </summary>
        /// <param name="connection">The DbConnection that should be used</param>
        /// <param name="owner">The name of the owner object</param>
        /// <param name="table">The name of the table</param>
        /// <returns>An ArrayList of string column names</returns>
        public static System.Collections.ArrayList getColumnNames(DbConnection connection, string owner, string table)
        {
            // An empty list is returned for connection types other than Oracle and SQL Server, and
            // for tables that have no columns.
            System.Collections.ArrayList a = new System.Collections.ArrayList();

            if (connection is OracleConnection)
            {
                if (connection.State.Equals(ConnectionState.Closed)) { connection.Open(); }
                // Names are upper-cased before the lookup, because Oracle's dictionary holds
                // unquoted identifiers in upper case. Quoted mixed-case tables return no columns.
                string query = "select column_name from all_tab_columns where  table_name = '" + clsGlobal.Quote(table.ToUpper()) + "'";
                // A null owner searches every schema visible to the user. Duplicate names are then
                // merged by the Contains check at 63.
                if (owner != null) { query += " and owner = '" + clsGlobal.Quote(owner.ToUpper()) + "'"; }

                System.Data.OracleClient.OracleDataReader reader2 = BeaconRCM.DatabaseUtility.ExecuteQuery(query, (OracleConnection)connection);

                string c = string.Empty;
                if (reader2.HasRows)
                {
                    while (reader2.Read())
                    {
                        c = BeaconRCM.DatabaseUtility.DbString(reader2, "column_name");
                        if (!a.Contains(c))
                        {
                            a.Add(c);
                        }
                    }
                }
                reader2.Close();
                return a;
            }
            else if (connection is SqlConnection)
            {
                if (connection.State.Equals(ConnectionState.Closed)) { connection.Open(); }
                string query = "SELECT column_name FROM INFORMATION_SCHEMA.COLUMNS where  table_name = '" + clsGlobal.Quote(table.ToUpper()) + "'";
                if (owner != null) { query += " and table_schema = '" + clsGlobal.Quote(owner.ToUpper()) + "'"; }

                System.Data.SqlClient.SqlDataReader reader2 = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(query, (SqlConnection)connection);

                string c = string.Empty;
                if (reader2.HasRows)
                {
                    while (reader2.Read())
                    {
                        c = BeaconRCM.DatabaseUtility.DbString_SqlServer(reader2, "column_name");
                        if (!a.Contains(c))
                        {
                            a.Add(c);
                        }
                    }
                }
                reader2.Close();
                return a;
            }
            return a;
        }

        /// <summary>
        /// Returns the data type of the requested column
        /// </summary>
        /// <param name="connection">The DbConnection that should be used</param>
        /// <param name="owner">The name of the owner object</param>
        /// <param name="table">The name of the table</param>
        /// <param name="field">The column name of interest</param>
        /// <returns>string of what data the column requested has</returns>
        public static string getColumnDataType(DbConnection connection, string owner, string table, string field)
        {
            if (connection is OracleConnection)
            {
                if (connection.State.Equals(ConnectionState.Closed)) { connection.Open(); }

                // Unlike getColumnNames, owner is used here without a null check, so a null owner
                // throws.
                string query = "select data_type from all_tab_columns where  table_name = '" + clsGlobal.Quote(table.ToUpper()) +
                    "' and column_name = '" + clsGlobal.Quote(field.ToUpper()) +
                    "' and owner = '" + clsGlobal.Quote(owner.ToUpper()) + "'";

                System.Data.OracleClient.OracleDataReader reader2 = BeaconRCM.DatabaseUtility.ExecuteQuery(query, (OracleConnection)connection);

                string c = string.Empty;
                if (reader2.HasRows)
                {
                    // When several rows match, only the first data_type is returned. An empty
                    // string means the column was not found.
                    reader2.Read();
                    c = BeaconRCM.DatabaseUtility.DbString(reader2, "data_type");
                }
                reader2.Close();
                return c;
            }
            else if (connection is SqlConnection)
            {
                if (connection.State.Equals(ConnectionState.Closed)) { connection.Open(); }

                string query = "SELECT data_type FROM INFORMATION_SCHEMA.COLUMNS where  table_name = '" + 
                    clsGlobal.Quote(table.ToUpper()) + "' and column_name = '" +
                    clsGlobal.Quote(field.ToUpper()) +
                    "' and table_schema = '" + clsGlobal.Quote(owner.ToUpper()) + "'";

                System.Data.SqlClient.SqlDataReader reader2 = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(query, 
                    (SqlConnection)connection);

                string c = string.Empty;
                if (reader2.HasRows)
                {
                    reader2.Read();
                    c = BeaconRCM.DatabaseUtility.DbString_SqlServer(reader2, "data_type");
                }
                reader2.Close();
                return c;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Determines if the apparatus ID already exists
        /// </summary>
        /// <param name="apparatusID">Apparatus ID to check the existence of</param>
        /// <param name="connection">An active connection to use for the query</param>
        /// <returns>True if the apparatus exists, false otherwise</returns>
        public static bool apparatusExists(string apparatusID, OracleConnection connection)
        {
            if (connection.State.Equals(ConnectionState.Closed)) { connection.Open(); }

            // A null ID is searched as an empty string. Single quotes are doubled here directly
            // rather than passed through clsGlobal.Quote.
            string query = "SELECT * FROM apparatus where appar_id = '" + (apparatusID ?? string.Empty).Replace("'", "''") + "'";

            System.Data.OracleClient.OracleDataReader reader2 = BeaconRCM.DatabaseUtility.ExecuteQuery(query, connection);
            if (reader2.HasRows)
            {
                reader2.Close();
                return true;
            }
            else
            {
                reader2.Close();
                return false;
            }
        }

        /// <summary>
        /// If the source of the data and data structure is MELRADEX, this code will look for the MELRADEX version
        /// </summary>
        /// <param name="passedConnection">A connection to the data base to query</param>
        /// <returns>A string of the MELRADEX version</returns>
        public static string getMELRADEXVersion(DbConnection passedConnection)
        {
            // "0.0" is returned when there is no connection, when the license or version table has
            // no rows, and when any exception is swallowed by the catch below.
            string version = "0.0";
            if (passedConnection == null) { return version; }
            try
            {
                if (passedConnection is OracleConnection)
                {
                    OracleConnection o = (OracleConnection)passedConnection;

                    if (o.State.Equals(ConnectionState.Closed)) { o.Open(); }

                    string query = "SELECT * FROM license";

                    System.Data.OracleClient.OracleDataReader reader2 = BeaconRCM.DatabaseUtility.ExecuteQuery(query, o);

                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        // The column name comes from the enum member's name, "REV_SOFTWARE".
                        // Renaming that member changes the column this method reads.
                        version = BeaconRCM.DatabaseUtility.DbString(reader2, LicenseColumnNameMELRADEX.REV_SOFTWARE.ToString());
                    }
                    reader2.Close();

                }
                else if (passedConnection is SqlConnection)
                {
                    SqlConnection o = (SqlConnection)passedConnection;

                    if (o.State.Equals(ConnectionState.Closed)) { o.Open(); }

                    string query = "SELECT * FROM license";

                    System.Data.SqlClient.SqlDataReader reader2 = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(query, o);

                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        version = BeaconRCM.DatabaseUtility.DbString_SqlServer(reader2, LicenseColumnNameMELRADEX.REV_SOFTWARE.ToString());
                    }
                    reader2.Close();

                }
                else if (passedConnection is OleDbConnection)
                {
                    if (passedConnection.State.Equals(ConnectionState.Closed)) { passedConnection.Open(); }

                    // Access databases store the version in the MELRADEX_VERSION table that
                    // createMELRADEX_VersionTable builds, not in a license table.
                    string query = "SELECT MELRADEX_VERSION_VALUE FROM MELRADEX_VERSION";
                    OleDbCommand accessCommand = new OleDbCommand(query, (OleDbConnection)passedConnection);

                    OleDbDataReader dataReader = accessCommand.ExecuteReader();

                    if (dataReader.Read())
                    {
                        version = dataReader.GetValue(0).ToString();
                    }
                    // If ExecuteReader or Read throws, neither the command nor the reader is
                    // disposed.
                    accessCommand.Dispose();
                    dataReader.Close();
                }
            }
            catch (Exception)
            {
                //the version could not be retrieved. Return a generic version
            }
            return version;
        }

        /// <summary>
        /// This method generates the update master sequencer based on the data that is to be updated
        /// </summary>
        /// <param name="connection">A database connection to use</param>
        /// <param name="tablesToUpdate">An ArrayList of string with the table names that will have data retrieved</param>
        /// <param name="forDisplayDataTables">A hashtable that represents the data retrieved in table name, data table format</param>
        /// <returns>a clsMasterSequencer that represents set data cycles</returns>
        public static clsMasterSequencer generateUpdateMasterSequencer(DbConnection connection, System.Collections.ArrayList tablesToUpdate,
            System.Collections.Hashtable forDisplayDataTables)
        {
            if (connection == null) { MessageBox.Show("Cannot create script to update database, no connection detected"); return null; }
            clsMasterSequencer masterSequence = new clsMasterSequencer(connection);
            try
            {
                System.Collections.ArrayList elemsample = new System.Collections.ArrayList();

                if (masterSequence.Con.State.Equals(ConnectionState.Closed)) { masterSequence.Con.Open(); }//open the connection
                System.Collections.Generic.List<clsTableSchema> dtSchemaInformation = clsTableSchema.GetPrimaryKeys(masterSequence.Con, null);


                foreach (string table in tablesToUpdate)
                {
                    // The version and project tables are skipped with a case-insensitive match, so
                    // no trigger or insert elements are built for them.
                    if (table.ToLower().Equals(MELRADEX_VERSION_TABLE.ToLower()) || table.ToLower().Equals(PROJECT_TABLE.ToLower()))
                    {
                        continue;
                    }
                    // If the hashtable has no entry for this table, theDT is null and reading Rows
                    // throws. The outer catch then shows a message, and the sequencer is returned
                    // with no element array assigned.
                    System.Data.DataTable theDT = (System.Data.DataTable)forDisplayDataTables[table];
                    System.Collections.ArrayList primaryKeys = clsTableSchema.GetPrimaryKeysForTable(connection, null, table);

                    /*
                     * Add sql to remove triggers for this table
                     */
                    clsMasterElement removeTrigElem = new clsMasterElement();
                    removeTrigElem.Type = "query";
                    removeTrigElem.Checked = bool.TrueString;
                    removeTrigElem.Query = new clsQuery();
                    removeTrigElem.Query.Name = table + REMOVE_TRIGGER_NAME_ADDITION;
                    removeTrigElem.Query.Title = table + REMOVE_TRIGGER_NAME_ADDITION;
                    if (connection is OracleConnection)
                    {
                        // The table name is joined into the SQL without any quoting, so it must
                        // already be a valid identifier for the target database.
                        removeTrigElem.Query.Sql = "alter table " + table + " disable all triggers";
                    }
                    else if (connection is SqlConnection)
                    {
                        removeTrigElem.Query.Sql = "disable trigger all on " + table;
                    }
                    else
                    {
                        throw new Exception("Unhandled database type in generateUpdateMasterSequencer");
                    }

                    // For each table the order is always: disable triggers, then every row
                    // statement, then enable triggers. If a run stops part way through, the
                    // table's triggers stay disabled.
                    elemsample.Add(removeTrigElem);


                    /*
                     * Generate insert statements
                     */
                    int rowCount = 0;
                    foreach (DataRow row in theDT.Rows)
                    {
                        clsMasterElement elem = new clsMasterElement();
                        elem.Type = "query";
                        elem.Checked = bool.TrueString;
                        elem.Query = new clsQuery();
                        // rowCount is read here before it is incremented at 322, so element names
                        // start at _INSERT0 and remain unique within a table.
                        elem.Query.Name = table + "_INSERT" + rowCount;
                        elem.Query.Title = table + "_INSERT" + rowCount;

                        string insertIntoSQL = "INSERT INTO " + table;
                        insertIntoSQL += "(";
                        bool firstElem = true;
                        // This check can never fire inside the row loop, because the loop body
                        // only runs when Rows.Count is at least 1.
                        if (theDT.Rows.Count == 0) { throw new Exception("updateScriptButton_Click::Cannot add template values when there are no rows."); }

                        rowCount++;
                        System.Collections.ArrayList dateTimePositions = new System.Collections.ArrayList();
                        int posCounter = 0;
                        foreach (DataColumn column in theDT.Columns)
                        {
                            string columnName = column.ColumnName;
                            // Any column whose name contains "DATE" or one of the UDF_D01 to
                            // UDF_D05 markers is written as a date expression rather than a quoted
                            // string. The match is case sensitive, so a lower case "date" column
                            // is inserted as plain text.
                            if (columnName.Contains("DATE") || columnName.Contains("UDF_D01")
                                || columnName.Contains("UDF_D02") || columnName.Contains("UDF_D03") || columnName.Contains("UDF_D04") || columnName.Contains("UDF_D05"))
                            {
                                dateTimePositions.Add(posCounter);
                            }
                            if (firstElem)
                            {
                                insertIntoSQL += columnName;
                                firstElem = false;
                            }
                            else
                            {
                                insertIntoSQL += ", " + columnName;
                            }
                            posCounter++;
                        }
                        insertIntoSQL += ") VALUES (";
                        firstElem = true;
                        posCounter = 0;
                        foreach (object o in row.ItemArray)
                        {
                            // Every value, numbers included, is written as a quoted literal with
                            // single quotes doubled. A DBNull cell in a non-date column becomes
                            // the empty string '' rather than NULL.
                            string column = o.ToString();
                            if (column.Contains("'"))
                            {
                                column = column.Replace("'", "''");
                            }
                            if (dateTimePositions.Count > 0)
                            {
                                // Only the first remaining entry of dateTimePositions is compared,
                                // so date columns are matched in column order and each match is
                                // removed at 390. This works because positions were added in
                                // ascending order at 331, and posCounter must advance once per
                                // value for the match to line up.
                                if (posCounter == (int)dateTimePositions[0])
                                {
                                    DateTime dtConvert;
                                    try
                                    {
                                        dtConvert = DateTime.Parse(column);
                                        if (connection is OracleConnection)
                                        {
                                            // The format string yields digits with no separators,
                                            // for example 03052021 073015PM for a time of 7:30:15
                                            // PM on 5 March 2021, while the Oracle mask expects
                                            // slashes, colons and spaces. The value reaches the
                                            // database only through this expression.
                                            column = "to_date('" + dtConvert.ToString("MMddyyyyhhmmsstt") + "','MM/DD/YYYY HH:MI:SS AM')";
                                        }
                                        else if (connection is SqlConnection)
                                        {
                                            // For a time of 7:30:15 PM on 5 March 2021 this writes
                                            // '03-05-2021 07:30:15PM', a month-first text that SQL
                                            // Server converts to DATETIME.
                                            column = "convert(DATETIME, '" + dtConvert.ToString("MM-dd-yyyy hh:mm:sstt") + "')";
                                        }
                                        else
                                        {
                                            throw new Exception("Unhandled database type in generateUpdateMasterSequencer");
                                        }
                                    }
                                    catch
                                    {
                                        if (connection is OracleConnection)
                                        {
                                            column = column.Length == 0 ? "NULL" : "'" + column + "'";
                                        }
                                        else if (connection is SqlConnection)
                                        {
                                            column = column.Length == 0 ? "NULL" : "'" + column + "'";
                                        }
                                        else
                                        {
                                            // An exception thrown from inside this catch is not
                                            // caught by the inner try. It leaves through the outer
                                            // handler, which shows a message and ends the whole
                                            // script.
                                            throw new Exception("Unhandled database type in generateUpdateMasterSequencer");
                                        }
                                    }
                                    dateTimePositions.RemoveAt(0);
                                    if (firstElem)
                                    {
                                        insertIntoSQL += column;
                                        firstElem = false;
                                    }
                                    else
                                    {
                                        insertIntoSQL += ", " + column;
                                    }
                                    posCounter++;
                                    continue;
                                }

                            }
                            // Non-date values advance the counter here, and date values advance it
                            // at 400 before the continue, so every value moves the position by
                            // exactly one.
                            posCounter++;//counter must be incremented per the columns, whether a date or not. It is easy to miss this!!
                            if (firstElem)
                            {
                                insertIntoSQL += "'" + column + "'";
                                firstElem = false;
                            }
                            else
                            {
                                insertIntoSQL += ", '" + column + "'";
                            }
                        }
                        insertIntoSQL += ")";
                        elem.Query.Sql = insertIntoSQL;

                        elemsample.Add(elem);
                    }

                    /**
                    * Add sql to enable triggers for this table
                    */
                    clsMasterElement enableTrigElem = new clsMasterElement();
                    enableTrigElem.Type = "query";
                    enableTrigElem.Checked = bool.TrueString;
                    enableTrigElem.Query = new clsQuery();
                    enableTrigElem.Query.Name = table + ENABLE_TRIGGER_NAME_ADDITION;
                    enableTrigElem.Query.Title = table + ENABLE_TRIGGER_NAME_ADDITION;
                    if (connection is OracleConnection)
                    {
                        enableTrigElem.Query.Sql = "alter table " + table + " enable all triggers";
                    }
                    else if (connection is SqlConnection)
                    {
                        enableTrigElem.Query.Sql = "enable trigger all on " + table;
                    }
                    else
                    {
                        throw new Exception("Unhandled database type in generateUpdateMasterSequencer");
                    }
                    elemsample.Add(enableTrigElem);
                }

                // The elements are copied into the array only after every table has succeeded. If
                // any table fails, none of the elements reach the sequencer.
                masterSequence.clsmastersequence.MasterElement = new clsMasterElement[elemsample.Count];

                int x = 0;
                foreach (clsMasterElement temp in elemsample)
                {
                    masterSequence.clsmastersequence.MasterElement[x] = temp;
                    x++;
                }
            }
            catch (Exception er)
            {
                MessageBox.Show("Script creation failed due to " + er.Message);
            }

            // These flags are set even after a failure is caught, so the caller always receives a
            // sequencer and never null, except when no connection is given.
            masterSequence.quickRun = true;
            masterSequence.validateOutputPathOnRun = false;
            masterSequence.validateTemplatePathOnRun = false;

            //must set these two variables after the the query sequence is set, otherwise the variables
            //will be declared initially.
            masterSequence.resetInitialQueries();
            return masterSequence;
        }

        /// <summary>
        /// This method generates the delete master sequencer based on the data that is to be deleted
        /// </summary>
        /// <param name="connection">A database connection to use</param>
        /// <param name="tablesToUpdate">An ArrayList of string with the table names that will have data retrieved</param>
        /// <param name="forDisplayDataTables">A hashtable that represents the data retrieved in table name, data table format</param>
        /// <returns>a clsMasterSequencer that represents set data cycles</returns>
        public static clsMasterSequencer generateDeleteMasterSequencer(System.Data.Common.DbConnection connection, System.Collections.ArrayList tablesToUpdate,
            System.Collections.Hashtable forDisplayDataTables)
        {
            if (connection == null) { MessageBox.Show("Cannot create script to update database, no connection detected"); return null; }
            clsMasterSequencer masterSequence = new clsMasterSequencer(connection);
            try
            {
                System.Collections.ArrayList elemsample = new System.Collections.ArrayList();

                if (masterSequence.Con.State.Equals(ConnectionState.Closed)) { masterSequence.Con.Open(); }//open the connection
                System.Collections.Generic.List<clsTableSchema> dtSchemaInformation = clsTableSchema.GetPrimaryKeys(masterSequence.Con, null);

                foreach (string table in tablesToUpdate)
                {
                    if (table.ToLower().Equals(MELRADEX_VERSION_TABLE.ToLower()) || table.ToLower().Equals(PROJECT_TABLE.ToLower()))
                    {
                        continue;
                    }
                    System.Data.DataTable theDT = (System.Data.DataTable)forDisplayDataTables[table];
                    System.Collections.ArrayList primaryKeys = clsTableSchema.GetPrimaryKeysForTable(connection, null, table);

                    /*
                     * Add sql to remove triggers for this table
                     */
                    clsMasterElement removeTrigElem = new clsMasterElement();
                    removeTrigElem.Type = "query";
                    removeTrigElem.Checked = bool.TrueString;
                    removeTrigElem.Query = new clsQuery();
                    removeTrigElem.Query.Name = table + REMOVE_TRIGGER_NAME_ADDITION;
                    removeTrigElem.Query.Title = table + REMOVE_TRIGGER_NAME_ADDITION;
                    if (connection is OracleConnection)
                    {
                        removeTrigElem.Query.Sql = "alter table " + table + " disable all triggers";
                    }
                    else if (connection is SqlConnection)
                    {
                        removeTrigElem.Query.Sql = "disable trigger all on " + table;
                    }
                    else
                    {
                        throw new Exception("Unhandled database type in generateDeleteMasterSequencer");
                    }
                    elemsample.Add(removeTrigElem);

                    // This lookup repeats the one at 496 on masterSequence.Con, and only this
                    // result is used to pick the key columns.
                    System.Collections.ArrayList columnNames = clsTableSchema.GetPrimaryKeysForTable(masterSequence.Con, null, table);//get the column names so that we can look for keys

                    /*
                     * Generate delete statements
                     */
                    int rowCount = 0;
                    foreach (DataRow row in theDT.Rows)
                    {
                        clsMasterElement elem = new clsMasterElement();
                        elem.Type = "query";
                        elem.Checked = bool.TrueString;
                        elem.Query = new clsQuery();
                        elem.Query.Name = table + "_DELETE" + rowCount;
                        elem.Query.Title = table + "_DELETE" + rowCount;

                        string delete = "DELETE FROM " + table + " WHERE ";

                        // This check cannot trigger, because the row loop only runs when at least
                        // one row exists.
                        if (theDT.Rows.Count == 0) { throw new Exception("updateScriptButton_Click::Cannot add template values when there are no rows."); }

                        rowCount++;
                        int posCounter = 0;
                        foreach (DataColumn column in theDT.Columns)
                        {
                            string columnName = column.ColumnName;
                            // A column joins the WHERE clause only if the primary key list holds
                            // its name in all lower case or all upper case. A mixed-case key name
                            // never matches.
                            if (!columnNames.Contains(columnName.ToLower()) && !columnNames.Contains(columnName.ToUpper()))
                            {
                                posCounter++; //counter must be incremented per the columns, whether a date or not. It is easy to miss this!!
                            }
                            else
                            {
                                string value = string.Empty;
                                // posCounter rises once per column in both branches, so it always
                                // indexes the ItemArray value that belongs to this column.
                                object holder = row.ItemArray[posCounter];
                                value = holder.ToString();
                                if (value.Contains("'"))
                                {
                                    value = value.Replace("'", "''");
                                }

                                delete += columnName + " = '" + value + "' AND ";
                                posCounter++; //counter must be incremented per the columns, whether a date or not. It is easy to miss this!!
                            }

                            
                        }
                        // The trailing " AND " is five characters long, which is why five are
                        // removed. If no key column matched, the clause ends in "WHERE " and the
                        // row is skipped.
                        if (delete.EndsWith(" AND "))
                        {
                            delete = delete.Substring(0, delete.Length - 5);
                        }
                        if (delete.EndsWith(" WHERE "))
                        {
                            continue;
                        }
                        elem.Query.Sql = delete;

                        elemsample.Add(elem);
                    }//end the row loop

                    /**
                    * Add sql to enable triggers for this table
                    */
                    clsMasterElement enableTrigElem = new clsMasterElement();
                    enableTrigElem.Type = "query";
                    enableTrigElem.Checked = bool.TrueString;
                    enableTrigElem.Query = new clsQuery();
                    enableTrigElem.Query.Name = table + ENABLE_TRIGGER_NAME_ADDITION;
                    enableTrigElem.Query.Title = table + ENABLE_TRIGGER_NAME_ADDITION;
                    if (connection is OracleConnection)
                    {
                        enableTrigElem.Query.Sql = "alter table " + table + " enable all triggers";
                    }
                    else if (connection is SqlConnection)
                    {
                        enableTrigElem.Query.Sql = "enable trigger all on " + table;
                    }
                    else
                    {
                        throw new Exception("Unhandled database type in generateDeleteMasterSequencer");
                    }
                    elemsample.Add(enableTrigElem);
                }//end the table loop

                masterSequence.clsmastersequence.MasterElement = new clsMasterElement[elemsample.Count];

                int x = 0;//an index for the master element array
                foreach (clsMasterElement temp in elemsample)
                {
                    masterSequence.clsmastersequence.MasterElement[x] = temp;
                    x++;
                }
            }
            catch (Exception er)
            {
                MessageBox.Show("Script creation failed due to " + er.Message);
            }

            masterSequence.quickRun = true;
            masterSequence.validateOutputPathOnRun = false;
            masterSequence.validateTemplatePathOnRun = false;

            //must set these two variables after the the query sequence is set, otherwise the variables
            //will be declared initially.
            masterSequence.resetInitialQueries();
            return masterSequence;
        }

        /// <summary>
        /// This method generates an MELRADEX_VERSION table in the database that is passed to it.
        /// </summary>
        /// <param name="accessConnection"> an active OleDBConnection to a Microsoft Access database</param>
        /// <param name="version">a string that represents the version</param>
        public static void createMELRADEX_VersionTable(OleDbConnection accessConnection, string version)
        {
            /*
             * Open Connection
             */
            if (accessConnection.State.Equals(ConnectionState.Closed))
            {
                accessConnection.Open();
            }
            /*
             * Try to drop the table, don't need to worry if this 
             * fails since the table may not have existed before
             */
            try
            {
                // Dropping first makes the method repeatable. The error from a table that does not
                // exist yet is ignored on purpose.
                string query = "DROP TABLE MELRADEX_VERSION";//create the drop MELRADEX_VERSION
                OleDbCommand accessCommand1 = new OleDbCommand(query, accessConnection);
                accessCommand1.ExecuteNonQuery();
                accessCommand1.Dispose();
            }
            catch (Exception)
            {
                //do nothing, just skip this step
            }

            /*
             * Create the table
             * */
            try
            {
                string query = "CREATE TABLE MELRADEX_VERSION(MELRADEX_VERSION_VALUE TEXT(50))";//create the create MELRADEX_VERSION
                OleDbCommand accessCommand = new OleDbCommand(query, accessConnection);
                accessCommand.ExecuteNonQuery();
                accessCommand.Dispose();
            }
            catch (Exception er)
            {
                MessageBox.Show("Unable to save MELRADEX version due to " + er.Message);
                // On an early return the connection is left open. Only a full success closes it at
                // 682.
                return;
            }
            /*
             * populate the table
             */
            try
            {
                // Only one row is inserted, and getMELRADEXVersion reads the first row it finds.
                string query = "INSERT INTO MELRADEX_VERSION(MELRADEX_VERSION_VALUE) VALUES ('" + (version ?? string.Empty).Replace("'", "''") + "')";//create insertValues
                OleDbCommand accessCommand2 = new OleDbCommand(query, accessConnection);
                accessCommand2.ExecuteNonQuery();
                accessCommand2.Dispose();
            }
            catch (Exception er)
            {
                MessageBox.Show("Unable to save MELRADEX version due to " + er.Message);
                return;
            }
            accessConnection.Close();
        }

        /// <summary>
        /// Attempts to open a connection as the system user type.
        /// </summary>
        /// <param name="connection">The oracle connection to be opened.</param>
        /// <returns>A string error message if unsucessful, or null if successful.</returns>
        public static string MELRADEXConnectAsSystem(ref OracleConnection connection)
        {
            if (clsGlobal.bDebugBootExtraSession)
            {
                clsGlobal.LogPostDateLine(clsGlobal.LogCommonName(), "MELRADEXConnectAsSystem starting");
                clsGlobal.OnDebugBootExtraSessionCandidate();
            }
            clsDatabaseConnectionInformation dbInformation = clsUtility.GetDatabaseConnectionInfo(clsUtility.currentDatabaseName);
            if (dbInformation == null)
            {
                return "MELRADEXConnectAsSystem could not obtain the name of the current database.";
            }
            // A null or empty result covers both a database that is not Oracle, which gives "",
            // and missing System credentials, which give null.
            string connectionstring = dbInformation.OracleConnectionString(clsGlobal.CredentialSources.System.ToString());
            if (string.IsNullOrEmpty(connectionstring))
            {
                return "MELRADEXConnectAsSystem error: A connection string for the database " + clsGlobal.EmptyNull(dbInformation.Name) + " could not be constructed.";
            }
            try
            {
                // The ref parameter is replaced before Open is called. If Open then fails, the
                // caller is left holding the new, unopened connection.
                connection = new OracleConnection(connectionstring);
                if (clsGlobal.bDebugBootExtraSession)
                {
                    clsGlobal.LogPostDateLine(clsGlobal.LogCommonName(), "MELRADEXConnectAsSytem - about to open system connection to database " + clsGlobal.EmptyNull(dbInformation.Name));
                    clsGlobal.OnDebugBootExtraSessionCandidate();
                }
                connection.Open();
            }
            catch (Exception e)
            {
                return "MELRADEXConnectAsSystem error: " + e.Message;
            }

            // A null return means success. Any non-null string is an error message.
            return null;
        }
    }
}
