/*
 * Copies database tables between Access, SQL Server, Oracle and CSV sources. It loads each table
 * into an in-memory DataTable together with a schema table, then regenerates CREATE TABLE and
 * INSERT statements as text for the target. The read methods fill two parallel ArrayLists, tables
 * and tableSchemas, where entry i of the second describes entry i of the first. The write methods
 * walk both lists in step and take each column's size from the third column of the schema rows.
 * TableMapping arrays rename tables and columns on the way out. Progress goes to an optional
 * ProgressBar and to static events, and most failures end in a MessageBox rather than an exception
 * reaching the caller.
 */
using System;
using System.Collections.Generic;
using ADOX;

using System.Linq;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BeaconRCM;

namespace ValteRen
{
    /// <summary>
    /// Almost entirely static helpers. The databaseInitializer overloads are instance methods but
    /// read no instance state.
    /// </summary>
    public class DatabaseConstructor
    {
        public delegate void ProgressMessageHandler(string message);
        public delegate void ProgressPrecentHandler(int at, int max);

        /// <summary>
        /// Caches primary key lists keyed by the connection object itself, shared by
        /// readTablesFromOracle and readTablesFromMSSQL for the life of the process. A second read
        /// over the same connection instance reuses the list fetched the first time. A new
        /// connection object with the same connection string fetches again.
        /// </summary>
        private static Hashtable primaryKeyCollection = new Hashtable();

        public enum DatabaseType { MS_Access, MS_SQL, Oracle, CSV };

        /// <summary>
        /// Joined with a counter to name the extra tables a wide source table is split into, so a
        /// 600-column table T becomes T, T___1 and T___2.
        /// </summary>
        public const string MULTI_TABLE_MARKER = "___";

        /// <summary>
        /// Static, so every subscriber hears every copy running in the process.
        /// readTablesFromAccess raises it once per table and with an empty string when it finishes.
        /// </summary>
        public static event ProgressMessageHandler statusMessage;

        /// <summary>
        /// The null check matters because invoking an event with no subscribers would throw.
        /// </summary>
        public static void sendMessage(string message)
        {
            if (statusMessage != null)
            {
                statusMessage(message);
            }
        }

        /// <summary>
        /// Reports a position and a maximum rather than a percentage, leaving the scaling to the
        /// subscriber.
        /// </summary>
        public static event ProgressPrecentHandler ProgressAllPercentage;

        public static void OnProgressAllPercentage(int at, int max)
        {
            if (ProgressAllPercentage != null)
            {
                ProgressAllPercentage(at, max);
            }
        }

        /// <summary>
        /// Builds a TableMapping whose column translations pair the two lists purely by position.
        /// Old [A, B] with new [X, Y] renames A to X and B to Y. A null newTableName keeps the
        /// source table name, so a mapping can rename only columns.
        /// </summary>
        public static TableMapping createTableMapping(string tableName, string newTableName, ArrayList oldColumnNames, ArrayList newColumnNames)
        {
            if (tableName == null)
            {
                throw new Exception("createTableMapping:tableName == null");
            }
            if (oldColumnNames.Count != newColumnNames.Count)
            {
                throw new Exception("createTableMapping: invalid column name lists provided" +
                    "oldColumnNames.Count != newColumnNames.Count");
            }
            TableMapping map = new TableMapping();
            map.SourceName = tableName;
            if (newTableName != null)
            {
                map.DestinationName = newTableName;
            }
            else
            {
                map.DestinationName = tableName;
            }
            int i = 0;
            ColumnMapping[] c = new ColumnMapping[oldColumnNames.Count];
            foreach (string name in oldColumnNames)
            {
                ColumnMapping column = new ColumnMapping();
                column.SourceName = name;
                column.DestinationName = (string)newColumnNames[i];
                c[i] = column;
                i++;
            }
            map.ColumnNameTranslations = c;
            return map;
        }

        /// <summary>
        /// Maps a column's .NET type name (DataColumn.DataType.Name, e.g. "String" or "Int32") to
        /// an Access column type for a source that was itself Access, or CSV data routed through
        /// the same overload. Unknown type names give an empty string, so the column is declared
        /// with no type at all.
        /// </summary>
        private static string columnTypeMappingFromAccessToAccess(string columnType, int length)
        {
            Console.WriteLine("access to access mapping:" + columnType);
            Hashtable typeConversions = new Hashtable();
            typeConversions.Add("String", "TEXT");
            typeConversions.Add("Int32", "NUMBER");
            typeConversions.Add("Boolean", "BIT");
            typeConversions.Add("DateTime", "DATETIME");
            typeConversions.Add("Double", "DOUBLE");


            if (typeConversions.Contains(columnType))
            {
                // Access TEXT holds at most 255 characters, so a size of 256 or more becomes MEMO.
                // writeTablesToAccess appends "(n)" only for sizes 1 to 255, giving e.g. TEXT(50).
                // A size of -1 or 0 leaves plain TEXT.
                if ("String".Equals(columnType) && length >= 256)
                {
                    return "MEMO";
                }
                return (string)typeConversions[columnType];
            }
            return "";
        }

        /// <summary>
        /// Same lookup for Oracle sources, with Decimal and Byte[] added. Unlike the Access
        /// version, an unknown type throws; writeTablesToAccess rethrows it, and that ends the copy
        /// of every remaining table.
        /// </summary>
        private static string columnTypeMappingFromOracleToAccess(string columnType, int length)
        {
            Console.WriteLine("oracle to access mapping:" + columnType);
            Hashtable typeConversions = new Hashtable();
            typeConversions.Add("Decimal", "NUMBER");
            typeConversions.Add("Byte[]", "MEMO");
            typeConversions.Add("String", "TEXT");
            typeConversions.Add("Int32", "NUMBER");
            typeConversions.Add("Boolean", "BIT");
            typeConversions.Add("DateTime", "DATETIME");


            if (typeConversions.Contains(columnType))
            {
                if ("String".Equals(columnType) && length >= 256)
                {
                    return "MEMO";
                }
                return (string)typeConversions[columnType];
            }
            else
            {
                throw new Exception("OracleToAccess Was not able to handle datatype of " + columnType);
            }
        }

        /// <summary>
        /// The SQL Server source table differs from the Oracle one only in also accepting Double,
        /// again as NUMBER. Unknown types throw the same way.
        /// </summary>
        private static string columnTypeMappingFromMSSQLToAccess(string columnType, int length)
        {
            Console.WriteLine("MS SQL to access mapping:" + columnType);
            Hashtable typeConversions = new Hashtable();
            typeConversions.Add("Decimal", "NUMBER");
            typeConversions.Add("Byte[]", "MEMO");
            typeConversions.Add("String", "TEXT");
            typeConversions.Add("Int32", "NUMBER");
            typeConversions.Add("Boolean", "BIT");
            typeConversions.Add("DateTime", "DATETIME");
            typeConversions.Add("Double", "NUMBER");


            if (typeConversions.Contains(columnType))
            {
                if ("String".Equals(columnType) && length >= 256)
                {
                    return "MEMO";
                }
                return (string)typeConversions[columnType];
            }
            else
            {
                throw new Exception("MSSQLToAccess Was not able to handle datatype of " + columnType);
            }
        }

        /// <summary>
        /// Gives SqlDbType names for writeTablesToMSSQL: Double becomes "Float", Int32 "Int",
        /// String "VarChar". Unknown types give an empty string.
        /// </summary>
        private static string columnTypeMappingFromAccessToMSSQL(string columnType, int length)
        {
            Hashtable typeConversions = new Hashtable();
            typeConversions.Add("String", SqlDbType.VarChar.ToString());
            typeConversions.Add("Int32", SqlDbType.Int.ToString());
            typeConversions.Add("Boolean", SqlDbType.Bit.ToString());
            typeConversions.Add("DateTime", SqlDbType.DateTime.ToString());
            typeConversions.Add("Double", SqlDbType.Float.ToString());


            if (typeConversions.Contains(columnType))
            {
                // Sizes of 8000 and up become NText. Smaller positive sizes later get a "(n)"
                // suffix, producing e.g. VarChar(40).
                if ("String".Equals(columnType) && length >= 8000)
                {
                    return SqlDbType.NText.ToString();
                }
                return (string)typeConversions[columnType];
            }
            return "";
        }

        /// <summary>
        /// Turns one value into the text of an SQL literal. Strings and dates are wrapped in single
        /// quotes, booleans become 1 or 0, and anything else is its ToString text unquoted: "True"
        /// gives "1" and 3.5 gives "3.5". Embedded quotes are not doubled here; the callers do
        /// that, before or after this call.
        /// </summary>
        private static object translateDataValue(string dataType, object dataValue)
        {
            object value = null;
            if ("String".Equals(dataType) || "DateTime".Equals(dataType))
            {
                value = "'" + dataValue + "'";
            }
            else if ("Byte[]".Equals(dataType))
            {
                value = dataValue;
            }
            else if ("Boolean".Equals(dataType))
            {
                // Compared case-insensitively with "true"; any other text, such as "yes" or "1",
                // becomes 0.
                if ("true".Equals(dataValue.ToString().ToLower()))
                {
                    value = "1";
                }
                else
                {
                    value = "0";
                }
            }
            else
            {
                value = dataValue.ToString();
            }

            return value;
        }

        /// <summary>
        /// Returns the DestinationName of the first mapping whose SourceName equals tableName
        /// exactly, case included. With no match, or no mappings at all, the name comes back
        /// unchanged.
        /// </summary>
        private static string getNewTableName(string tableName, TableMapping[] tableMappings)
        {
            if (tableName == null)
            {
                throw new NullReferenceException("getNewTableName: tableName cannot be null");
            }
            if (tableMappings == null || tableMappings.Length == 0)
            {
                return tableName;
            }
            foreach (TableMapping mapping in tableMappings)
            {
                if (tableName.Equals(mapping.SourceName))
                {
                    return mapping.DestinationName;
                }
            }
            return tableName;
        }

        /// <summary>
        /// Only the first mapping whose SourceName matches the table is consulted. A column absent
        /// from its translations, or a table with no mapping, keeps its own name.
        /// </summary>
        private static string getNewColumnName(string tableName, string columnName, TableMapping[] tableMappings)
        {
            if (tableName == null)
            {
                throw new NullReferenceException("getNewTableName: tableName cannot be null");
            }
            if (columnName == null)
            {
                throw new NullReferenceException("getNewTableName: columnName cannot be null");
            }
            if (tableMappings == null || tableMappings.Length == 0)
            {
                return columnName;
            }
            foreach (TableMapping mapping in tableMappings)
            {
                if (tableName.Equals(mapping.SourceName))
                {
                    if (mapping.ColumnNameTranslations == null || mapping.ColumnNameTranslations.Length == 0)
                    {
                        return columnName;
                    }
                    foreach (ColumnMapping columnMapping in mapping.ColumnNameTranslations)
                    {
                        if (columnName.Equals(columnMapping.SourceName))
                        {
                            return columnMapping.DestinationName;
                        }
                    }
                    return columnName;
                }
            }
            return columnName;
        }

        //tables are the tables from the database, tableSchemas are for the extra column information
        public static void writeTablesToAccess(ArrayList tables, ArrayList tableSchemas, OleDbConnection outputConnection, TableMapping[] tableMappings)
        {
            // This public overload passes an input type of MS_Access and doOverwrite true. CSV
            // data sent here by databaseInitializer therefore also goes through the Access type
            // mapping, and existing target tables are dropped first.
            ProgressBar bar = new ProgressBar();
            writeTablesToAccess(tables, tableSchemas, outputConnection, tableMappings, DatabaseType.MS_Access, ref bar, true);
        }

        //tables are the tables from the database, tableSchemas are for the extra column information
        public static void writeTablesToAccess(ArrayList tables, ArrayList tableSchemas, OleDbConnection outputConnection, TableMapping[] tableMappings, DatabaseType inputDatabaseType, ref ProgressBar progressBar, bool doOverwrite)
        {
            // Passing no primary-key table means the created tables get no PRIMARY KEY clause.
            writeTablesToAccess(tables, tableSchemas, outputConnection, tableMappings, inputDatabaseType, ref progressBar, doOverwrite, null);
        }

        //tables are the tables from the database, tableSchemas are for the extra column information
        public static void writeTablesToAccess(ArrayList tables, ArrayList tableSchemas, OleDbConnection outputConnection, TableMapping[] tableMappings, DatabaseType inputDatabaseType, ref ProgressBar progressBar, bool doOverwrite, Hashtable primaryKeysByTable)
        {
            // Declared outside the try so the outer catch can name the table that was being
            // written when the copy failed.
            string tableName = string.Empty;
            ArrayList allInputTableNames = new ArrayList();
            ArrayList emptyResultTableNames = new ArrayList();
            try
            {
                // The finally block closes outputConnection on every path, so the connection is
                // closed when this returns even if the caller had it open.
                clsAccess.OpenWithLog(outputConnection, "DatabaseConstructor::writeTablesToAccess", false);

                int tableIndex = 0;
                // For each table get the table name and construct a new table
                // where we must include the primary keys in the new table
                foreach (DataTable current in tables)
                {
                    allInputTableNames.Add(current.TableName);


                    if (progressBar != null)
                    {
                        // Shows the share of tables already finished: the third of four tables
                        // shows 50, and the bar never reaches 100 inside this loop.
                        double percentage = (double)tableIndex / (double)tables.Count * 100;
                        progressBar.Value = (int)percentage;
                        progressBar.Refresh();
                    }


                    // tableIndex advances only after the last column chunk of a table, so every
                    // chunk of one wide table reads the same schema table.
                    DataTable schemaTable = (DataTable)tableSchemas[tableIndex];
                    ArrayList columnSizes = new ArrayList();

                    foreach (DataRow mySchemaRow in schemaTable.Rows)
                    {
                        // Column 2 of a GetSchemaTable result is ColumnSize, and readTablesFromCSV
                        // puts each column's longest value length in the same position. Either
                        // way, columnSizes ends with one size per source column in column order.
                        DataColumn columnSchemaNameColumn = schemaTable.Columns[2];
                        columnSizes.Add(mySchemaRow[columnSchemaNameColumn].ToString());
                    }

                    tableName = getNewTableName(current.TableName, tableMappings);
                    // Access allows at most 255 fields per table, so the columns are cut into
                    // chunks of 255 and each chunk becomes its own table. breakListToSize returns
                    // at least one chunk even for a table with no columns.
                    ArrayList broken = breakListToSize(current.Columns, 255);
                    int tBreakCounter = 0;
                    int columnCounter = 0;
                    foreach (ArrayList subList in broken)
                    {
                        // Dropping first makes the copy replace an existing table. A failed drop,
                        // as when the table does not exist yet, is ignored.
                        if (doOverwrite)
                        {
                            try
                            {
                                string dropQuery = "DROP TABLE " + tableName;
                                if (tBreakCounter > 0)
                                {
                                    dropQuery += MULTI_TABLE_MARKER + tBreakCounter;
                                }
                                OleDbCommand dropCommand = new OleDbCommand(dropQuery, outputConnection);
                                dropCommand.ExecuteNonQuery();
                                dropCommand.Dispose();
                            }
                            catch (Exception)
                            {

                            }
                        }


                        string createQuery = "CREATE TABLE " + tableName;
                        if (tBreakCounter > 0)
                        {
                            createQuery += MULTI_TABLE_MARKER + tBreakCounter;
                        }
                        foreach (DataColumn column in subList)
                        {
                            try
                            {
                                int columnSize = -1;
                                // A schema with no rows leaves columnSize at -1, which the type
                                // mapping treats as short and which skips the "(n)" suffix.
                                if (columnSizes.Count > 0)
                                {
                                    columnSize = Convert.ToInt32(columnSizes[columnCounter]);
                                }
                                string newType = string.Empty;

                                // Only Access, Oracle and MS_SQL input types choose a mapping; any
                                // other value leaves newType empty.
                                if (DatabaseType.MS_Access.Equals(inputDatabaseType))
                                {
                                    newType = columnTypeMappingFromAccessToAccess(column.DataType.Name, columnSize);
                                }
                                else if (DatabaseType.Oracle.Equals(inputDatabaseType))
                                {
                                    newType = columnTypeMappingFromOracleToAccess(column.DataType.Name, columnSize);
                                }
                                else if (DatabaseType.MS_SQL.Equals(inputDatabaseType))
                                {
                                    newType = columnTypeMappingFromMSSQLToAccess(column.DataType.Name, columnSize);
                                }

                                // A position that is a multiple of 255 opens the column list with
                                // "("; any other position adds ", " before the next column.
                                if (columnCounter % 255 == 0)
                                {
                                    createQuery = createQuery + "(" + quoteIdentifier(getNewColumnName(current.TableName, column.ColumnName, tableMappings)) + " " + newType;
                                }
                                else
                                {
                                    createQuery = createQuery + ", " + quoteIdentifier(getNewColumnName(current.TableName, column.ColumnName, tableMappings)) + " " + newType;
                                }

                                // Only String columns with a known size from 1 to 255 get an
                                // explicit length, such as TEXT(50). Larger ones are already MEMO
                                // and take no length.
                                if ("String".Equals(column.DataType.Name) && columnSize < 256 && columnSize > 0)
                                {
                                    createQuery = createQuery + "(" + columnSizes[columnCounter] + ")";
                                }
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                            columnCounter++;

                        }
                        if (columnCounter > 0)
                        {
                            // add the keys here
                            if (primaryKeysByTable != null)
                            {
                                // add the primary key
                                if (primaryKeysByTable.ContainsKey(current.TableName))
                                {
                                    // The keys are looked up by the source table name, and each
                                    // key column goes through the same column mapping. Keys A and
                                    // B give " ,PRIMARY KEY ([A], [B] )" inside the column list.
                                    ArrayList primaryKeyList = (ArrayList)primaryKeysByTable[current.TableName];
                                    createQuery += " ,PRIMARY KEY (";

                                    int i = 0;
                                    foreach (string colname in primaryKeyList)
                                    {
                                        createQuery += quoteIdentifier(getNewColumnName(current.TableName, colname, tableMappings));
                                        if ((i + 1) != primaryKeyList.Count)
                                        {
                                            createQuery += ", ";
                                        }
                                        i++;
                                    }

                                    createQuery += " )";

                                }
                            }

                            createQuery = createQuery + ")";

                        }

                        try
                        {
                            OleDbCommand createCommand = new OleDbCommand(createQuery, outputConnection);
                            createCommand.ExecuteNonQuery();
                            createCommand.Dispose();
                        }
                        catch (Exception ex2)
                        {
                            // Errors containing "already exists." are tolerated, so a run with
                            // doOverwrite false adds rows to the existing table. Any other failure
                            // shows the query and rethrows to the outer catch, which stops the
                            // remaining tables.
                            if (!ex2.Message.Contains("already exists."))
                            {
                                MessageBox.Show("For query:" + createQuery + " Failure:" + ex2.Message);
                                throw;
                            }
                        }
                        if ((tBreakCounter + 1) == broken.Count)
                        {
                            tableIndex++;
                        }


                        // now insert the data into it
                        DataRowCollection rows = current.Rows;
                        // A table with no rows still gets its CREATE TABLE; only the inserts are
                        // skipped.
                        if (rows.Count == 0)
                        {
                            emptyResultTableNames.Add(current.TableName);
                        }
                        foreach (DataRow row in rows)
                        {
                            string insertQuery = string.Empty;
                            try
                            {
                                ArrayList columnNames = new ArrayList();
                                ArrayList values = new ArrayList();
                                insertQuery = "INSERT INTO " + tableName;
                                if (tBreakCounter > 0)
                                {
                                    insertQuery += MULTI_TABLE_MARKER + tBreakCounter;
                                }

                                columnCounter = 0;
                                foreach (DataColumn column in subList)
                                {
                                    // Maps a chunk position back to the source column: position 9
                                    // in the second chunk (tBreakCounter 1) reads source column 9
                                    // + 255 = 264.
                                    int dataIndex = columnCounter + (tBreakCounter * 255);
                                    // Empty values, and byte arrays whose ToString text is
                                    // "System.Byte[]", are left out of the INSERT, so those
                                    // columns get the table default. A row with nothing left is
                                    // not inserted.
                                    if (row[dataIndex].ToString().Length == 0 || row[dataIndex].ToString().Equals(typeof(byte[]).ToString()))
                                    {
                                        columnCounter++;
                                        continue;
                                    }

                                    columnNames.Add(getNewColumnName(current.TableName, column.ColumnName, tableMappings));
                                    // translateDataValue receives the ToString text of the value,
                                    // so a boolean is judged by its text, "True" or "False".
                                    values.Add(translateDataValue(column.DataType.Name, row[dataIndex].ToString()));
                                    columnCounter++;
                                }
                                if (columnNames.Count == 0)
                                {
                                    continue;
                                }

                                bool first = true;
                                insertQuery = insertQuery + "(";
                                foreach (string colname in columnNames)
                                {
                                    if (first)
                                    {
                                        insertQuery = insertQuery + quoteIdentifier(colname);
                                        first = false;
                                        continue;
                                    }
                                    insertQuery = insertQuery + ", " + quoteIdentifier(colname);
                                }
                                insertQuery = insertQuery + ") VALUES (";
                                first = true;
                                foreach (string val in values)
                                {
                                    string current2 = val;
                                    bool wasValueQuoted = false;
                                    // Values that translateDataValue wrapped in quotes have only
                                    // their inner quotes doubled, so O'Brien becomes 'O''Brien'.
                                    // Unquoted values have every quote doubled.
                                    if (current2.StartsWith("'") && current2.EndsWith("'"))
                                    {
                                        wasValueQuoted = true;
                                    }
                                    string innerText = string.Empty;
                                    if (wasValueQuoted)
                                    {
                                        innerText = current2.Substring(1, (current2.Length - 2));
                                        innerText = innerText.Replace("'", "''");
                                        innerText = "'" + innerText + "'";
                                    }
                                    else
                                    {
                                        innerText = current2.Replace("'", "''");
                                    }
                                    if (first)
                                    {
                                        insertQuery = insertQuery + innerText;
                                        first = false;
                                        continue;
                                    }
                                    insertQuery = insertQuery + ", " + innerText;
                                }
                                insertQuery = insertQuery + ")";
                                OleDbCommand command = new OleDbCommand(insertQuery, outputConnection);
                                command.ExecuteNonQuery();
                                command.Dispose();
                            }
                            catch (Exception ex)
                            {
                                // Rows rejected with a "duplicate values" message, as when a
                                // primary key repeats, are skipped silently. Any other failure
                                // shows the query and ends the copy.
                                if (!ex.Message.Contains("duplicate values"))
                                {
                                    MessageBox.Show("For query:" + insertQuery + " Failure:" + ex.Message);
                                    throw;
                                }
                            }

                        }
                        // Moves the next chunk to the next suffixed table name, ___1 after the
                        // base name, then ___2.
                        tBreakCounter++;
                    }
                }
            }
            catch (Exception exception2)
            {
                // Every error that reaches here is only shown. The method returns normally, and
                // the tables written before the failure stay in the target.
                MessageBox.Show("For table:" + tableName + " Failure:" + exception2.Message);

            }
            finally
            {

                outputConnection.Close();

            }
        }

        /// <summary>
        /// Writes the tables to SQL Server without column splitting or key clauses. Each table is
        /// dropped if present, recreated through the Access-to-SQL Server type mapping, and filled
        /// row by row. Any error, including one failed insert, ends the whole copy with a message
        /// box and leaves earlier tables in place.
        /// </summary>
        private static void writeTablesToMSSQL(ArrayList tables, ArrayList tableSchemas, SqlConnection outputConnection, TableMapping[] tableMappings)
        {
            try
            {
                outputConnection.Open();
                int tableIndex = 0;
                foreach (DataTable current in tables)
                {
                    DataTable schemaTable = (DataTable)tableSchemas[tableIndex];
                    ArrayList columnSizes = new ArrayList();
                    foreach (DataRow mySchemaRow in schemaTable.Rows)
                    {
                        DataColumn columnSchemaNameColumn = schemaTable.Columns[2];
                        columnSizes.Add(mySchemaRow[columnSchemaNameColumn].ToString());
                    }

                    // Table names go through the same mapping as in writeTablesToAccess; here the
                    // create and drop statements use the mapped name unquoted.
                    string nextTableName = getNewTableName(current.TableName, tableMappings);
                    try
                    {
                        string dropQuery = "DROP TABLE " + nextTableName;
                        SqlCommand dropSqlCommand = new SqlCommand(dropQuery, outputConnection);
                        dropSqlCommand.ExecuteNonQuery();
                    }
                    catch
                    {

                    }
                    string createQuery = "CREATE TABLE " + nextTableName;
                    int columnCounter = 0;
                    foreach (DataColumn column in current.Columns)
                    {
                        int columnSize = -1;
                        if (columnSizes.Count > 0)
                        {
                            // columnCounter starts at 0 per table, so sizes are read by column
                            // position within this table.
                            columnSize = Convert.ToInt32(columnSizes[columnCounter]);
                        }
                        string columnType = columnTypeMappingFromAccessToMSSQL(column.DataType.Name, columnSize);
                        if (columnCounter == 0)
                        {
                            createQuery = createQuery + "(" + quoteIdentifier(getNewColumnName(current.TableName, column.ColumnName, tableMappings)) + " " + columnType;
                        }
                        else
                        {
                            createQuery = createQuery + ", " + quoteIdentifier(getNewColumnName(current.TableName, column.ColumnName, tableMappings)) + " " + columnType;
                        }
                        // Only String columns sized 1 to 7999 get a length, e.g. VarChar(40);
                        // larger ones are NText without one.
                        if ("String".Equals(column.DataType.Name) && columnSize < 8000 && columnSize > 0)
                        {
                            createQuery = createQuery + "(" + columnSizes[columnCounter] + ")";
                        }
                        columnCounter++;
                    }
                    if (columnCounter > 0)
                    {
                        createQuery += ")";
                    }
                    Console.WriteLine("query create:" + createQuery);
                    SqlCommand createCommand = new SqlCommand(createQuery, outputConnection);
                    createCommand.ExecuteNonQuery();
                    tableIndex++;
                    DataRowCollection rows = current.Rows;
                    foreach (DataRow row in rows)
                    {
                        ArrayList columnNames = new ArrayList();
                        ArrayList values = new ArrayList();
                        string insertQuery = "INSERT INTO " + nextTableName;
                        columnCounter = 0;
                        foreach (DataColumn column in current.Columns)
                        {
                            // Empty values are left out of the INSERT and the column takes its
                            // default. A row whose values are all empty is not inserted.
                            if (row[columnCounter].ToString().Length == 0)
                            {
                                columnCounter++;
                                continue;
                            }
                            columnNames.Add(getNewColumnName(current.TableName, column.ColumnName, tableMappings));
                            // DateTime values are written as a CONVERT expression around the
                            // quoted text instead of a plain literal.
                            if ("DateTime".Equals(column.DataType.Name))
                            {
                                string workValue = "CONVERT(varchar,'" + row[columnCounter].ToString().Replace("'", "''") + "',109)";
                                values.Add(workValue);
                            }
                            else
                            {
                                // Quotes are doubled before translateDataValue adds the enclosing
                                // ones, so O'Brien becomes 'O''Brien'.
                                values.Add(translateDataValue(column.DataType.Name, row[columnCounter].ToString().Replace("'", "''")));
                            }
                            columnCounter++;
                        }
                        if (columnNames.Count == 0)
                        {
                            continue;
                        }
                        bool first = true;

                        insertQuery = insertQuery + "(";
                        foreach (string columnName in columnNames)
                        {
                            if (first)
                            {
                                insertQuery = insertQuery + quoteIdentifier(columnName);
                                first = false;
                            }
                            else
                            {
                                insertQuery = insertQuery + ", " + quoteIdentifier(columnName);
                            }
                        }
                        insertQuery = insertQuery + ") VALUES (";
                        first = true;
                        foreach (string value in values)
                        {
                            if (first)
                            {
                                insertQuery = insertQuery + value;
                                first = false;
                            }
                            else
                            {
                                insertQuery = insertQuery + ", " + value;
                            }
                        }
                        insertQuery = insertQuery + ")";
                        Console.WriteLine("query insert:" + insertQuery);
                        SqlCommand command = new SqlCommand(insertQuery, outputConnection);
                        command.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception exception)
            {
                MessageBox.Show("Failed to connect to data source:" + exception.Message);
            }
            finally
            {
                // The connection is closed whether or not the copy finished.
                outputConnection.Close();
            }
        }

        /// <summary>
        /// Loads one CSV file as a single table whose first line gives the column names. Every
        /// column stays a string column, and the matching schema table records each column's
        /// longest raw value, adding one entry to each list.
        /// </summary>
        private static void readTablesFromCSV(ref ArrayList allTables, ref ArrayList allTableSchemas, string filepath)
        {
            if (filepath == null)
            {
                throw new Exception("readTablesFromCSV: Filepath is null");
            }

            string[] lineParts;
            string line;


            DataSet dataSet = new DataSet();
            // The table name is the file name without extension, in brackets: data.csv gives
            // "[data]". The brackets stay part of the TableName the writers use.
            DataTable dataTable = new DataTable("[" + Path.GetFileNameWithoutExtension(filepath) + "]");
            DataTable schemaTable = new DataTable();
            ArrayList schemaInformation = new ArrayList();
            try
            {

                bool first = true;

                using (StreamReader file = new StreamReader(filepath))
                {
                    while ((line = file.ReadLine()) != null)
                    {
                        if (first)
                        {
                            // assume this is the header
                            lineParts = line.Split(',');
                            foreach (string header in lineParts)
                            {
                                DataColumn dataColumn = new DataColumn();
                                dataColumn.ColumnName = header;
                                dataTable.Columns.Add(dataColumn);
                                // Each column's longest length starts at 0. A file with only a
                                // header therefore reports size 0, which gives a type with no
                                // "(n)" suffix.
                                schemaInformation.Add(0);
                            }
                        }
                        else
                        {
                            // A line containing a quote-comma-quote sequence is split on that
                            // three-character separator; any other line is split on plain commas.
                            // "a,b","cd" splits into "a,b and cd", which become a,b and cd once
                            // the quotes are removed.
                            if (line.Contains("\",\""))
                            {
                                lineParts = Regex.Split(line, "\",\"");
                            }
                            else
                            {
                                lineParts = line.Split(',');
                            }

                            DataRow row = dataTable.NewRow();
                            int partsCounter = 0;
                            foreach (string item in lineParts)
                            {
                                string lineItem = item.Replace("\"", "");
                                // A line with more fields than the header makes this index throw;
                                // the catch below rethrows, and no table is added.
                                row[partsCounter] = lineItem;

                                // update the max size of this item if it greater than the existing 
                                // else keep that value
                                if ((int)schemaInformation[partsCounter] < item.Length)
                                {
                                    schemaInformation[partsCounter] = item.Length;
                                }
                                partsCounter++;
                            }

                            dataTable.Rows.Add(row);
                        }
                        first = false;
                    }
                }

                // Three columns are created only so a value can sit at index 2, the position
                // writeTablesToAccess reads as the column size from a GetSchemaTable result.
                // Columns 0 and 1 stay empty.
                for (int i = 0; i < 3; i++)
                {
                    DataColumn dataColumn = new DataColumn(i.ToString());
                    schemaTable.Columns.Add(dataColumn);
                }


                foreach (int value in schemaInformation)
                {
                    DataRow dataRow = schemaTable.NewRow();
                    dataRow[2] = value;
                    schemaTable.Rows.Add(dataRow);
                }

                allTables.Add(dataTable);
                allTableSchemas.Add(schemaTable);

            }
            catch
            {

                throw;
            }
        }

        /// <summary>
        /// Lists the tables owned by the connecting Oracle user. A null connection gives an empty
        /// list; a closed connection is opened here and left open.
        /// </summary>
        public static ArrayList getTableNamesFromOracle(OracleConnection inputConnection)
        {
            ArrayList tableNames = new ArrayList();
            if (inputConnection == null)
            {
                return tableNames;
            }

            if (ConnectionState.Closed.Equals(inputConnection.State))
            {
                inputConnection.Open();
            }
            string query = "select table_name from user_tables";

            OracleDataReader oracleDataReader = DatabaseUtility.ExecuteQuery(query, inputConnection);

            while (oracleDataReader.Read())
            {
                string tableName = DatabaseUtility.DbString(oracleDataReader, "TABLE_NAME");
                // Empty names and repeats are skipped, so each name appears once.
                if (tableName.Length > 0 && !tableNames.Contains(tableName))
                {
                    tableNames.Add(tableName);
                }
            }

            oracleDataReader.Close();
            return tableNames;
        }

        /// <summary>
        /// Takes distinct table names from INFORMATION_SCHEMA.COLUMNS, which lists views as well as
        /// tables. A null connection gives an empty list; a closed one is opened and left open.
        /// </summary>
        public static ArrayList getTableNamesFromMSSQL(SqlConnection inputConnection)
        {
            ArrayList tableNames = new ArrayList();
            if (inputConnection == null)
            {
                return tableNames;
            }

            if (ConnectionState.Closed.Equals(inputConnection.State))
            {
                inputConnection.Open();
            }
            string query = "SELECT distinct table_name FROM INFORMATION_SCHEMA.COLUMNS ";

            SqlDataReader sqlDataReader = DatabaseUtility.ExecuteQuery_SqlServer(query, inputConnection);

            while (sqlDataReader.Read())
            {
                string tableName = DatabaseUtility.DbString_SqlServer(sqlDataReader, "TABLE_NAME");
                if (tableName.Length > 0 && !tableNames.Contains(tableName))
                {
                    tableNames.Add(tableName);
                }
            }
            sqlDataReader.Close();
            return tableNames;
        }

        /// <summary>
        /// Builds a WHERE clause that sets every primary-key column of the table equal to one
        /// value, without the NOT form.
        /// </summary>
        public static string generatePrimaryKeyRestriction(
            List<clsTableSchema> list,
            string table, string value)
        {
            return generatePrimaryKeyRestriction(list, table, value, false);
        }

        /// <summary>
        /// The table is matched case-insensitively in the clsTableSchema list. With keys ID and SEQ
        /// and value 0 the result is " where ID = '0' and SEQ = '0'". With negativeVersion it is "
        /// where NOT (ID = '0' and SEQ = '0' )". A table missing from the list gives " where 0=1",
        /// which selects no rows.
        /// </summary>
        public static string generatePrimaryKeyRestriction(
            List<clsTableSchema> list,
            string table, string value, bool negativeVersion)
        {
            string wherequery = string.Empty;
            // Single quotes are doubled so the value can sit inside the quoted literals below.
            string safeValue = value == null ? null : value.Replace("'", "''");


            clsTableSchema currentTableSchema = null;

            foreach (var tableSchema in list)
            {
                if (tableSchema.sTable.ToLower().Equals(table.ToLower()))
                {
                    // match
                    currentTableSchema = tableSchema;
                    break;
                }
            }

            if (currentTableSchema != null)
            {
                wherequery += " where ";
                if (negativeVersion)
                {
                    wherequery += "NOT (";
                }
                bool first = true;

                foreach (string key in currentTableSchema.arraylistFields)
                {
                    if (first)
                    {
                        wherequery += key + " = '" + safeValue + "'";
                    }
                    else
                    {
                        wherequery += " and " + key + " = '" + safeValue + "'";
                    }
                    first = false;
                }
                if (negativeVersion)
                {
                    wherequery += " )";
                }
            }
            else
            {
                wherequery += " where 0=1";
            }

            return wherequery;
        }

        /// <summary>
        /// Like the single-value form, but pairs key fields with values by position: keys ID, SEQ
        /// and values 7, 2 give " where ID = '7' and SEQ = '2'". values needs at least as many
        /// items as the table has key fields, or the index throws.
        /// </summary>
        public static string generatePrimaryKeyRestriction(
            List<clsTableSchema> list,
            string table, ArrayList values)
        {
            string wherequery = string.Empty;

            clsTableSchema currentTableSchema = null;

            foreach (var tableSchema in list)
            {
                if (tableSchema.sTable.ToLower().Equals(table.ToLower()))
                {
                    // match
                    currentTableSchema = tableSchema;
                    break;
                }
            }

            if (currentTableSchema != null)
            {
                wherequery += " where ";
                bool first = true;
                int counter = 0;
                foreach (string key in currentTableSchema.arraylistFields)
                {
                    string value = values[counter].ToString().Replace("'", "''");
                    counter++;
                    if (first)
                    {
                        wherequery += key + " = '" + value + "'";
                    }
                    else
                    {
                        wherequery += " and " + key + " = '" + value + "'";
                    }
                    first = false;
                }
            }
            else
            {
                wherequery += " where 0=1";
            }

            return wherequery;
        }

        public static void readTablesFromOracle(ref ArrayList allTables, ref ArrayList allTableSchemas, OracleConnection inputConnection)
        {
            ProgressBar bar = new ProgressBar();
            // Every readTablesFromOracle overload ends in the ten-argument version. This one
            // passes a fresh ProgressBar and a null sequencer, so no conditions are probed.
            readTablesFromOracle(ref allTables, ref allTableSchemas, inputConnection, ref bar, null, new ArrayList(), string.Empty, new ArrayList(), new ArrayList(), false);
        }

        public static void readTablesFromOracle(ref ArrayList allTables, ref ArrayList allTableSchemas, OracleConnection inputConnection, ref ProgressBar progressBar, clsMasterSequencer masterSequencer, ArrayList whereClauseConditions)
        {
            readTablesFromOracle(ref allTables, ref allTableSchemas, inputConnection, ref progressBar, masterSequencer, whereClauseConditions, string.Empty, new ArrayList(), new ArrayList(), false);
        }

        public static void readTablesFromOracle(ref ArrayList allTables, ref ArrayList allTableSchemas,
            OracleConnection inputConnection, ref ProgressBar progressBar,
            clsMasterSequencer masterSequencer, ArrayList whereClauseConditions, ArrayList tablesSubset)
        {
            readTablesFromOracle(ref allTables, ref allTableSchemas, inputConnection, ref progressBar, masterSequencer, whereClauseConditions, string.Empty, tablesSubset, new ArrayList(), false);
        }

        public static void readTablesFromOracle(ref ArrayList allTables, ref ArrayList allTableSchemas, OracleConnection inputConnection, ref ProgressBar progressBar, clsMasterSequencer masterSequencer, ArrayList whereClauseConditions, string passedWhereClause)
        {
            readTablesFromOracle(ref allTables, ref allTableSchemas, inputConnection, ref progressBar, masterSequencer, whereClauseConditions, passedWhereClause, new ArrayList(), new ArrayList(), false);
        }

        public static void readTablesFromOracle(ref ArrayList allTables, ref ArrayList allTableSchemas,
            OracleConnection inputConnection, ref ProgressBar progressBar,
            clsMasterSequencer masterSequencer, ArrayList whereClauseConditions, string passedWhereClause, ArrayList tablesSubset)
        {

            readTablesFromOracle(ref allTables, ref allTableSchemas, inputConnection, ref progressBar, masterSequencer, whereClauseConditions, passedWhereClause, tablesSubset, new ArrayList(), false);
        }

        public static void readTablesFromOracle(ref ArrayList allTables, ref ArrayList allTableSchemas,
            OracleConnection inputConnection, ref ProgressBar progressBar,
            clsMasterSequencer masterSequencer, ArrayList whereClauseConditions,
            string passedWhereClause, ArrayList tablesSubset, bool seperatePasses)
        {

            readTablesFromOracle(ref allTables, ref allTableSchemas, inputConnection, ref progressBar, masterSequencer, whereClauseConditions, passedWhereClause, tablesSubset, new ArrayList(), seperatePasses);
        }

        public static void readTablesFromOracle(ref ArrayList allTables, ref ArrayList allTableSchemas,
            OracleConnection inputConnection,
            clsMasterSequencer masterSequencer, ArrayList whereClauseConditions,
            string passedWhereClause, ArrayList tablesSubset, ArrayList defFLGTables)
        {
            // The only overload that passes a caller's defFLGTables list; the others pass an empty
            // list, so they never add the DEF_FLG filter.
            ProgressBar bar = new ProgressBar();
            readTablesFromOracle(ref allTables, ref allTableSchemas, inputConnection, ref bar, masterSequencer, whereClauseConditions, passedWhereClause, tablesSubset, defFLGTables, false);
        }

        /// <summary>
        /// Reads each table named in tablesSubset, or every table of the user when the subset is
        /// empty, and appends a DataTable and its GetSchemaTable result to allTables and
        /// allTableSchemas. Rows are chosen by passedWhereClause or, without one, by a primary-key
        /// restriction on "0". With a masterSequencer, the conditions in whereClauseConditions are
        /// tried in turn and the first that yields rows is added to that clause.
        /// </summary>
        public static void readTablesFromOracle(ref ArrayList allTables, ref ArrayList allTableSchemas,
            OracleConnection inputConnection, ref ProgressBar progressBar,
            clsMasterSequencer masterSequencer, ArrayList whereClauseConditions,
            string passedWhereClause, ArrayList tablesSubset, ArrayList defFLGTables, bool seperatePasses)
        {
            int passCount = 1;
            if (seperatePasses)
            {
                // With seperatePasses, each condition becomes its own pass and every pass after
                // the first merges its rows into the table the first pass added.
                // whereClauseConditions must then be non-null.
                passCount = whereClauseConditions.Count;
            }

            try
            {

                if (ConnectionState.Closed.Equals(inputConnection.State))
                {
                    inputConnection.Open();
                }

                List<clsTableSchema> tableSchemaList = new List<clsTableSchema>();
                // Primary keys are fetched once per connection object and cached in
                // primaryKeyCollection.
                if (primaryKeyCollection.ContainsKey(inputConnection))
                {
                    tableSchemaList = (List<clsTableSchema>)primaryKeyCollection[inputConnection];
                }
                else
                {
                    tableSchemaList = clsTableSchema.GetPrimaryKeys(inputConnection, inputConnection.Database.ToUpper());
                    primaryKeyCollection.Add(inputConnection, tableSchemaList);

                }


                ArrayList tableNames = new ArrayList();
                if (tablesSubset != null && tablesSubset.Count > 0)
                {
                    tableNames = tablesSubset;
                }
                else
                {
                    tableNames = getTableNamesFromOracle(inputConnection);

                }
                int tableNameIterator = 0;
                foreach (string current in tableNames)
                {
                    tableNameIterator++;
                    if (progressBar != null)
                    {
                        double percentage = (double)tableNameIterator / (double)tableNames.Count * 100;
                        progressBar.Value = (int)percentage;
                        progressBar.Refresh();
                    }

                    for (int passesIterator = 0; passesIterator < passCount; passesIterator++)
                    {

                        DataSet dataSet = new DataSet();

                        string wherequery = string.Empty;
                        if (passedWhereClause != null && passedWhereClause.Length > 0)
                        {
                            wherequery = passedWhereClause;
                        }
                        else
                        {
                            // Without a passed clause, only rows whose every primary key equals
                            // '0' are read. A table missing from the key list gets " where 0=1",
                            // so only its columns come back.
                            wherequery = generatePrimaryKeyRestriction(tableSchemaList, current, "0");
                        }

                        // The DEF_FLG filter starts with "and", so it is added only when a where
                        // clause already exists. A listed table without that column makes both
                        // fills below fail, and the table is skipped.
                        if (defFLGTables.Contains(current) && wherequery.Length > 0)
                        {
                            wherequery += " and " + "DEF_FLG != 'Y'";
                        }

                        string selectQuery = "SELECT * FROM " + current + wherequery;

                        if (masterSequencer != null)
                        {
                            bool nonEmptyResultFound = false;
                            OracleDataReader oracleDataReader = null;
                            OracleCommand selectCommand = null;
                            foreach (string condition in whereClauseConditions)
                            {
                                string usedCodition = string.Empty;
                                // In a multi-pass run each pass uses only its own condition, and
                                // the loop stops after that one try. In a single pass each
                                // condition is tried in order until one returns rows.
                                if (passCount > 1)
                                {
                                    usedCodition = whereClauseConditions[passesIterator].ToString();
                                }
                                else
                                {
                                    usedCodition = condition;
                                }
                                if (ConnectionState.Closed.Equals(inputConnection.State))
                                {
                                    inputConnection.Open();
                                }
                                selectQuery = "SELECT * FROM " + current + wherequery + " " + usedCodition;
                                if (selectQuery.Contains("#"))
                                {
                                    // Queries containing "#" are passed through
                                    // masterSequencer.DoLexicalSubstitution before they run.
                                    selectQuery = masterSequencer.DoLexicalSubstitution(selectQuery);
                                }

                                selectCommand = new OracleCommand(selectQuery, inputConnection);
                                try
                                {
                                    oracleDataReader = selectCommand.ExecuteReader();
                                    if (oracleDataReader.HasRows)
                                    {
                                        nonEmptyResultFound |= true;
                                        clsGlobal.CleanUpCursor(selectCommand, oracleDataReader);
                                        break;
                                    }
                                    else
                                    {
                                        clsGlobal.CleanUpCursor(selectCommand, oracleDataReader);
                                        // An empty result is thrown into the catch below only to
                                        // fall through to the next condition. A query that fails
                                        // to run is treated the same way.
                                        throw new Exception("Select query is not acceptable due to no rows in result");
                                    }
                                }
                                catch (Exception)
                                {

                                }

                                if (oracleDataReader != null)
                                {
                                    oracleDataReader.Close();
                                }

                                if (passCount > 1)
                                {
                                    break;
                                }
                            }

                            if (!nonEmptyResultFound)
                            {
                                // No condition produced rows, so the table is read with " where
                                // 0=1": its columns and schema are kept, with no rows.
                                selectQuery = "SELECT * FROM " + current + " where 0=1";
                            }
                        }

                        // don't forget to get the table schemas
                        string tableSchemaQuery = "select * from " + current;


                        OracleCommand dataCommand = new OracleCommand(selectQuery, inputConnection);
                        // The schema command reads the whole table unrestricted; it is used only
                        // for GetSchemaTable, so the schema does not depend on which rows were
                        // chosen.
                        OracleCommand schemaCommand = new OracleCommand(tableSchemaQuery, inputConnection);

                        OracleDataAdapter dataAdapter = new OracleDataAdapter(dataCommand);

                        bool workWitGetSchema = false;
                        // A failed Fill is caught here so the table can be retried below with its
                        // Decimal columns read as text.
                        try
                        {
                            int result = dataAdapter.Fill(dataSet, current);
                            workWitGetSchema = true;
                        }
                        catch (Exception)
                        {

                        }

                        if (workWitGetSchema)
                        {
                            DataTable dataTable = dataSet.Tables[current];
                            dataTable.TableName = current;

                            OracleDataReader oracleDataReader = schemaCommand.ExecuteReader();
                            DataTable tableSchema = oracleDataReader.GetSchemaTable();

                            // Later passes import their rows and schema rows into the last entries
                            // of both lists instead of adding new ones, so the two lists stay the
                            // same length.
                            if (seperatePasses && passesIterator != 0)
                            {
                                // merge with the last table added
                                foreach (DataRow dataRow in dataTable.Rows)
                                {
                                    ((DataTable)allTables[allTables.Count - 1]).ImportRow(dataRow);
                                }
                                foreach (DataRow dataRow in tableSchema.Rows)
                                {
                                    ((DataTable)allTableSchemas[allTables.Count - 1]).ImportRow(dataRow);
                                }
                            }
                            else
                            {
                                allTables.Add(dataTable);
                                allTableSchemas.Add(tableSchema);
                            }

                            if (oracleDataReader != null)
                            {
                                oracleDataReader.Close();
                                oracleDataReader.Dispose();
                            }
                        }
                        else
                        {
                            // A failure anywhere in this retry skips the table, and nothing is
                            // added to either list.
                            try
                            {
                                OracleDataReader oracleDataReader = schemaCommand.ExecuteReader();
                                DataTable tableSchema = oracleDataReader.GetSchemaTable();

                                string newSelectPartofquery = "SELECT ";

                                int colPositionCounter = 1;

                                foreach (DataRow myField in tableSchema.Rows)
                                {
                                    // In a GetSchemaTable row, column 0 is ColumnName and column 5
                                    // is DataType. Decimal columns are selected as cast(AMT as
                                    // char(80)) as AMT, so their values arrive as text.
                                    string myColumnName = myField[0].ToString();
                                    Type myColumnType = (System.Type)myField[5];
                                    if (myColumnType.Equals(typeof(System.Decimal)))
                                    {
                                        newSelectPartofquery += "cast(" + myColumnName + " as char(80)) as " + myColumnName;
                                    }
                                    else
                                    {
                                        newSelectPartofquery += myColumnName;
                                    }

                                    if (colPositionCounter < tableSchema.Rows.Count)
                                    {
                                        newSelectPartofquery += ", ";
                                    }

                                    colPositionCounter++;
                                }

                                // The Replace works only because every query built above begins
                                // with "SELECT *" in capitals.
                                selectQuery = selectQuery.Replace("SELECT *", newSelectPartofquery);

                                dataCommand = new OracleCommand(selectQuery, inputConnection);
                                dataAdapter = new OracleDataAdapter(dataCommand);
                                int result = dataAdapter.Fill(dataSet, current);
                                DataTable dataTable = dataSet.Tables[current];
                                dataTable.TableName = current;

                                if (seperatePasses && passesIterator != 0)
                                {
                                    // merge with the last table added
                                    foreach (DataRow dataRow in dataTable.Rows)
                                    {
                                        ((DataTable)allTables[allTables.Count - 1]).ImportRow(dataRow);
                                    }
                                    foreach (DataRow dataRow in tableSchema.Rows)
                                    {
                                        ((DataTable)allTableSchemas[allTables.Count - 1]).ImportRow(dataRow);
                                    }
                                }
                                else
                                {
                                    allTables.Add(dataTable);
                                    allTableSchemas.Add(tableSchema);
                                }

                                if (oracleDataReader != null)
                                {
                                    oracleDataReader.Close();
                                    oracleDataReader.Dispose();
                                }

                            }
                            catch
                            {
                                // this table is ignored
                                continue;
                            }

                        }

                        if (schemaCommand != null)
                        {
                            schemaCommand.Dispose();
                        }

                    }

                }
            }
            catch (Exception exception)
            {
                // An error outside the per-table fallbacks ends the whole read with a message.
                // Tables already read stay in the lists.
                MessageBox.Show("Failed to connect to data source:" + exception.Message);
            }
            finally
            {
                inputConnection.Close();
            }
        }

        public static void readTablesFromMSSQL(ref ArrayList allTables, ref ArrayList allTableSchemas, SqlConnection inputConnection, ref ProgressBar progressBar, clsMasterSequencer masterSequencer, ArrayList whereClauseConditions, string passedWhereClause, ArrayList tablesSubset)
        {
            // Passes an empty defFLGTables list, so this overload never adds the DEF_FLG filter.
            readTablesFromMSSQL(ref allTables, ref allTableSchemas, inputConnection, ref progressBar, masterSequencer, whereClauseConditions, passedWhereClause, tablesSubset, new ArrayList());
        }

        /// <summary>
        /// The SQL Server counterpart of the Oracle reader, without separate passes. Conditions are
        /// tried in order and the first with rows is appended to the where clause. Each table that
        /// reads successfully adds exactly one entry to each list.
        /// </summary>
        public static void readTablesFromMSSQL(ref ArrayList allTables, ref ArrayList allTableSchemas, SqlConnection inputConnection, ref ProgressBar progressBar, clsMasterSequencer masterSequencer, ArrayList whereClauseConditions, string passedWhereClause, ArrayList tablesSubset, ArrayList defFLGTables)
        {


            try
            {


                if (ConnectionState.Closed.Equals(inputConnection.State))
                {
                    inputConnection.Open();
                }

                List<clsTableSchema> tableSchemaList = new List<clsTableSchema>();
                if (primaryKeyCollection.ContainsKey(inputConnection))
                {
                    tableSchemaList = (List<clsTableSchema>)primaryKeyCollection[inputConnection];
                }
                else
                {
                    tableSchemaList = clsTableSchema.GetPrimaryKeys(inputConnection, inputConnection.Database.ToUpper());
                    primaryKeyCollection.Add(inputConnection, tableSchemaList);
                }


                ArrayList tableNames = new ArrayList();
                if (tablesSubset != null && tablesSubset.Count > 0)
                {
                    tableNames = tablesSubset;
                }
                else
                {
                    tableNames = getTableNamesFromMSSQL(inputConnection);
                }
                int tableNameIterator = 0;
                foreach (string current in tableNames)
                {

                    tableNameIterator++;
                    if (progressBar != null)
                    {
                        double percentage = (double)tableNameIterator / (double)tableNames.Count * 100;
                        progressBar.Value = (int)percentage;
                        progressBar.Refresh();
                    }

                    DataSet dataSet = new DataSet();
                    string wherequery = string.Empty;
                    if (passedWhereClause != null && passedWhereClause.Length > 0)
                    {
                        wherequery = passedWhereClause;
                    }
                    else
                    {
                        wherequery = generatePrimaryKeyRestriction(tableSchemaList, current, "0");
                    }

                    if (defFLGTables.Contains(current) && wherequery.Length > 0)
                    {
                        wherequery += " and " + "DEF_FLG != 'Y'";
                    }

                    string selectQuery = "SELECT * FROM " + current + wherequery;

                    if (masterSequencer != null)
                    {
                        bool nonEmptyResultFound = false;
                        SqlDataReader oracleDataReader = null;
                        SqlCommand selectCommand = null;
                        foreach (string condition in whereClauseConditions)
                        {
                            // Each condition is appended to the same base clause rather than to
                            // the previous attempt, so only one condition is ever in effect.
                            selectQuery = "SELECT * FROM " + current + wherequery + " " + condition;
                            if (selectQuery.Contains("#"))
                            {
                                selectQuery = masterSequencer.DoLexicalSubstitution(selectQuery);
                            }

                            selectCommand = new SqlCommand(selectQuery, inputConnection);
                            try
                            {
                                oracleDataReader = selectCommand.ExecuteReader();
                                if (oracleDataReader.HasRows)
                                {
                                    nonEmptyResultFound |= true;
                                    clsGlobal.CleanUpCursor(selectCommand, oracleDataReader);
                                    break;
                                }
                                else
                                {
                                    clsGlobal.CleanUpCursor(selectCommand, oracleDataReader);
                                    // An empty result is thrown into the empty catch only to move
                                    // on to the next condition.
                                    throw new Exception("Select query is not acceptable due to no rows in result");
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }

                        if (!nonEmptyResultFound)
                        {
                            // When no condition produced rows, the table keeps its columns but
                            // contributes no rows.
                            selectQuery = "SELECT * FROM " + current + " where 0=1";
                        }

                    }
                    // don't forget to get the table schemas
                    string tableSchemaQuery = "select * from " + current;


                    SqlCommand dataCommand = new SqlCommand(selectQuery, inputConnection);
                    SqlCommand schemaCommand = new SqlCommand(tableSchemaQuery, inputConnection);

                    SqlDataAdapter dataAdapter = new SqlDataAdapter(dataCommand);

                    bool workWitGetSchema = false;
                    try
                    {
                        // A failed Fill falls back to the Decimal-as-text query built in the else
                        // branch below.
                        int result = dataAdapter.Fill(dataSet, current);
                        workWitGetSchema = true;
                    }
                    catch (Exception)
                    {

                    }

                    if (workWitGetSchema)
                    {
                        DataTable dataTable = dataSet.Tables[current];
                        dataTable.TableName = current;
                        SqlDataReader tableReader = schemaCommand.ExecuteReader();
                        DataTable tableSchema = tableReader.GetSchemaTable();
                        allTables.Add(dataTable);
                        allTableSchemas.Add(tableSchema);
                        if (tableReader != null)
                        {
                            tableReader.Close();
                            tableReader.Dispose();
                        }
                    }
                    else
                    {
                        try
                        {


                            SqlDataReader tableReader = schemaCommand.ExecuteReader();
                            DataTable tableSchema = tableReader.GetSchemaTable();

                            string newSelectPartofquery = "SELECT ";

                            int colPositionCounter = 1;

                            foreach (DataRow myField in tableSchema.Rows)
                            {
                                // Column 0 of a GetSchemaTable row is ColumnName and column 5 is
                                // DataType; Decimal columns become cast(... as char(80)) text.
                                string myColumnName = myField[0].ToString();
                                Type myColumnType = (System.Type)myField[5];
                                if (myColumnType.Equals(typeof(System.Decimal)))
                                {
                                    newSelectPartofquery += "cast(" + myColumnName + " as char(80)) as " + myColumnName;
                                }
                                else
                                {
                                    newSelectPartofquery += myColumnName;
                                }

                                if (colPositionCounter < tableSchema.Rows.Count)
                                {
                                    newSelectPartofquery += ", ";
                                }

                                colPositionCounter++;
                            }

                            selectQuery = selectQuery.Replace("SELECT *", newSelectPartofquery);

                            dataCommand = new SqlCommand(selectQuery, inputConnection);
                            dataAdapter = new SqlDataAdapter(dataCommand);
                            int result = dataAdapter.Fill(dataSet, current);
                            DataTable dataTable = dataSet.Tables[current];
                            dataTable.TableName = current;
                            allTables.Add(dataTable);
                            allTableSchemas.Add(tableSchema);
                            if (tableReader != null)
                            {
                                tableReader.Close();
                                tableReader.Dispose();
                            }


                        }
                        catch
                        {
                            // this table is ignored
                            continue;
                        }
                    }
                    if (schemaCommand != null)
                    {
                        schemaCommand.Dispose();
                    }
                }
            }
            catch (Exception exception)
            {
                // Any error outside the per-table fallback ends the read with a message. Tables
                // read so far stay in the lists.
                MessageBox.Show("Failed to connect to data source:" + exception.Message);
            }
            finally
            {
                inputConnection.Close();
            }
        }

        public static bool readTablesFromAccess(ref ArrayList allTables, ref ArrayList allTableSchemas, OleDbConnection inputConnection)
        {
            ProgressBar barContainer = new ProgressBar();
            // Passes an empty condition list, so every table is read whole.
            return readTablesFromAccess(ref allTables, ref allTableSchemas, inputConnection, ref barContainer, new ArrayList(), new ArrayList(), false);
        }

        public static bool readTablesFromAccess(ref ArrayList allTables, ref ArrayList allTableSchemas, OleDbConnection inputConnection, ref ProgressBar externalProgressBar, ArrayList whereClauseConditions, ArrayList tableList)
        {
            return readTablesFromAccess(ref allTables, ref allTableSchemas, inputConnection, ref externalProgressBar, whereClauseConditions, tableList, false);
        }

        /// <summary>
        /// Reads Access tables found through GetSchema, limited to tableList when it is non-empty,
        /// and returns false only if an error ended the read. Unlike the Oracle and SQL Server
        /// readers, in a single pass all conditions are appended together after " where 1=1 "
        /// rather than tried one at a time.
        /// </summary>
        public static bool readTablesFromAccess(ref ArrayList allTables, ref ArrayList allTableSchemas, OleDbConnection inputConnection, ref ProgressBar externalProgressBar, ArrayList whereClauseConditions, ArrayList tableList, bool seperatePasses)
        {
            bool success = true;
            int passCount = 1;
            if (seperatePasses)
            {
                passCount = whereClauseConditions.Count;
            }
            try
            {
                if (ConnectionState.Closed.Equals(inputConnection.State))
                {
                    clsAccess.OpenWithLog(inputConnection, "DatabaseConstructor::readTablesFromAccess", false);
                }


                ArrayList tableNames = new ArrayList();
                string[] restrictions = new string[4];
                // Restrictions for the OLE DB "Tables" collection are catalog, schema, name and
                // type. Index 3 set to "Table" keeps user tables and leaves out views and system
                // tables, and column 2 of each row is the table name.
                restrictions[3] = "Table";
                DataTable tableSchema = null;
                tableSchema = inputConnection.GetSchema("Tables", restrictions);
                for (int i = 0; i < tableSchema.Rows.Count; i++)
                {
                    tableNames.Add(tableSchema.Rows[i][2].ToString());
                }

                int tableIterationCounter = 0;

                foreach (string current in tableNames)
                {
                    tableIterationCounter++;

                    if (externalProgressBar != null)
                    {
                        double percentage = (double)tableIterationCounter / (double)tableNames.Count * 100;
                        // Clamped so a rounding overshoot can never push the bar past its maximum
                        // of 100.
                        if (percentage > 100)
                        {
                            percentage = 100;
                        }
                        externalProgressBar.Value = (int)percentage;
                        externalProgressBar.Refresh();
                    }

                    for (int passesIterator = 0; passesIterator < passCount; passesIterator++)
                    {
                        // Tables outside tableList are skipped, but the progress bar has already
                        // advanced for them.
                        if (tableList != null && tableList.Count > 0 && !tableList.Contains(current)) { continue; }
                        sendMessage("Reading Tables From Access " + current);
                        DataSet dataSet = new DataSet();
                        string selectQuery = string.Empty;
                        // Names containing a space are bracketed so the FROM clause parses.
                        if (current.Contains(" "))
                        {
                            selectQuery = "select * from [" + current + "]";
                        }
                        else
                        {
                            selectQuery = "select * from " + current;
                        }

                        if (whereClauseConditions.Count > 0)
                        {
                            selectQuery += " where 1=1 ";
                            bool nonEmptyResultFound = false;
                            OleDbDataReader oracleDataReader = null;
                            OleDbCommand selectCommand = null;
                            foreach (string condition in whereClauseConditions)
                            {
                                string usedCondition = string.Empty;
                                if (passCount > 1)
                                {
                                    // Each condition is turned into plain Access text: '' becomes
                                    // -1 and every other single quote is dropped. "and ID = ''"
                                    // becomes "and ID = -1" and "and NAME = 'X'" becomes "and NAME
                                    // = X". Conditions must begin with a joiner such as "and",
                                    // since they follow " where 1=1 ".
                                    usedCondition = whereClauseConditions[passesIterator].ToString().Replace("''", "-1");

                                    usedCondition = usedCondition.Replace("'", "");
                                    selectQuery = selectQuery + " " + usedCondition;
                                    break;
                                }
                                else
                                {
                                    usedCondition = condition.Replace("''", "-1");
                                    usedCondition = usedCondition.Replace("'", "");
                                    selectQuery = selectQuery + " " + usedCondition;
                                }
                            }

                            // The combined query is test-run once. If it returns no rows or fails,
                            // it is replaced with a " where 0=1" query, so the table keeps its
                            // columns with no rows.
                            selectCommand = new OleDbCommand(selectQuery, inputConnection);
                            try
                            {
                                oracleDataReader = selectCommand.ExecuteReader();
                                if (oracleDataReader.HasRows)
                                {
                                    nonEmptyResultFound |= true;
                                    clsGlobal.CleanUpCursor(selectCommand, oracleDataReader);
                                }
                                else
                                {
                                    clsGlobal.CleanUpCursor(selectCommand, oracleDataReader);
                                    throw new Exception("Select query is not acceptable due to no rows in result");
                                }
                            }
                            catch (Exception)
                            {
                            }

                            if (!nonEmptyResultFound)
                            {
                                selectQuery = "SELECT * FROM " + quoteIdentifier(current) + " where 0=1";
                            }

                        }

                        OleDbCommand dataCommand = new OleDbCommand(selectQuery, inputConnection);
                        // The schema command runs the same restricted query as the data command,
                        // not the whole table as in the other readers.
                        OleDbCommand schemaCommand = new OleDbCommand(selectQuery, inputConnection);

                        OleDbDataAdapter dataAdapter = new OleDbDataAdapter(dataCommand);

                        // A failing Fill here is not caught per table, so one bad table ends the
                        // read, and the method returns false after the outer catch.
                        int result = dataAdapter.Fill(dataSet, current);
                        DataTable dataTable = dataSet.Tables[current];
                        OleDbDataReader tableReader = schemaCommand.ExecuteReader();
                        tableSchema = tableReader.GetSchemaTable();

                        // Later passes merge their rows and schema rows into the last entries of
                        // both lists, keeping them the same length.
                        if (seperatePasses && passesIterator != 0)
                        {
                            // merge with the last table added
                            foreach (DataRow dataRow in dataTable.Rows)
                            {
                                ((DataTable)allTables[allTables.Count - 1]).ImportRow(dataRow);
                            }
                            foreach (DataRow dataRow in tableSchema.Rows)
                            {
                                ((DataTable)allTableSchemas[allTables.Count - 1]).ImportRow(dataRow);
                            }
                        }
                        else
                        {
                            allTables.Add(dataTable);
                            allTableSchemas.Add(tableSchema);
                        }

                        clsGlobal.CloseTable(ref tableReader, ref schemaCommand);

                    }

                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("Failed to connect to data source:" + exception.Message);
                success = false;
            }
            finally
            {
                inputConnection.Close();
            }
            // Clears the status line after both success and failure.
            sendMessage("");
            return success;
        }

        /// <summary>
        /// Replaces the folder of the Data Source entry with path and keeps the file name.
        /// "Provider=P;Data Source=C:\old\db.mdb" with path D:\new gives "Provider=P;Data
        /// Source=D:\new\db.mdb". Other entries are copied unchanged and in order; a null path
        /// returns the string as given.
        /// </summary>
        public static string UpdateConnectionStringWithPath(string connectionInfo, string path)
        {
            string retString = "";
            if (path != null)
            {
                int i = 1;
                string[] conval = connectionInfo.Split(';');
                try
                {
                    foreach (string eachconVal in conval)
                    {
                        // The entry must begin exactly with "Data Source", so one written with a
                        // space after the preceding ';' is copied unchanged.
                        if (eachconVal.StartsWith("Data Source"))
                        {
                            // Removes every space in the entry, including any inside the file
                            // name, before taking the file name.
                            string filename = eachconVal.Replace(" ", "");
                            filename = filename.Replace("Data Source=", "");
                            filename = filename.Replace("\n", "");
                            filename = filename.Replace("\t", "");
                            filename = Path.GetFileName(filename);
                            filename = Path.Combine(path, filename);
                            retString += "Data Source=" + filename;
                        }
                        else
                        {
                            retString += eachconVal;
                        }
                        if (i < conval.Length) { retString += ";"; }
                        i++;
                    }
                }
                catch (Exception)
                {
                    // On failure the original string is returned, so the caller continues with the
                    // default file location.
                    MessageBox.Show("Unable to insert path, attempting to continue using default path");
                    return connectionInfo;
                }
            }
            else
            {
                retString = connectionInfo;
            }
            return retString;
        }

        public static DbConnection databaseConnectionCreator(String databaseTypeValue, string databaseInfoPotential)
        {
            return databaseConnectionCreator(databaseTypeValue, databaseInfoPotential, null);
        }

        /// <summary>
        /// Turns a DatabaseType name such as "MS_SQL" into an unopened connection. Names that are
        /// not DatabaseType members, the CSV type, and constructor failures all return null.
        /// </summary>
        public static DbConnection databaseConnectionCreator(String databaseTypeValue, string databaseInfoPotential, string databasePath)
        {

            String updatedconnectionString;
            if (databasePath != null)
            {
                updatedconnectionString = UpdateConnectionStringWithPath(databaseInfoPotential, databasePath);
            }
            else
            {
                updatedconnectionString = databaseInfoPotential;
            }
            DbConnection connection = null;

            try
            {
                DatabaseType dataBaseToGenerate = (DatabaseType)Enum.Parse(typeof(DatabaseType), databaseTypeValue);

                if (DatabaseType.MS_Access.Equals(dataBaseToGenerate))
                {
                    connection = new OleDbConnection(updatedconnectionString);
                }
                else if (DatabaseType.MS_SQL.Equals(dataBaseToGenerate))
                {
                    // SQL Server connection strings are first passed through
                    // DatabaseUtility.AugmentSqlServerConnectionStringForMultipleResultsets.
                    String fixedForMultiple = DatabaseUtility.AugmentSqlServerConnectionStringForMultipleResultsets(
                        updatedconnectionString);
                    connection = new SqlConnection(fixedForMultiple);
                }
                else if (DatabaseType.Oracle.Equals(dataBaseToGenerate))
                {
                    connection = new OracleConnection(updatedconnectionString);
                }

            }
            catch
            { }
            return connection;
        }

        public void databaseInitializer(DatabaseType inputDatabaseType, DatabaseType outputDatabaseType,
            DbConnection inputConnection, DbConnection outputConnection)
        {
            this.databaseInitializer(inputDatabaseType, outputDatabaseType, inputConnection, outputConnection, new TableMapping[0], null);
        }

        public void databaseInitializer(DatabaseType inputDatabaseType, DatabaseType outputDatabaseType,
            DbConnection inputConnection, DbConnection outputConnection, TableMapping[] map)
        {
            this.databaseInitializer(inputDatabaseType, outputDatabaseType, inputConnection, outputConnection, map, null);
        }

        /// <summary>
        /// Reads every table from an Access file or one CSV file and writes them to an Access or
        /// SQL Server target. Other input types show a message and write nothing, because no tables
        /// were read.
        /// </summary>
        public void databaseInitializer(DatabaseType inputDatabaseType, DatabaseType outputDatabaseType,
            DbConnection inputConnection, DbConnection outputConnection, TableMapping[] tableMappings, DataTransfer dataTransfer)
        {
            ArrayList tables = new ArrayList();
            ArrayList tableSchemas = new ArrayList();

            Console.WriteLine("Starting access database test:");

            if (inputDatabaseType == DatabaseType.MS_Access)
            {
                if (!(inputConnection is OleDbConnection))
                {
                    MessageBox.Show("Input connection type does not match input database type.");
                }
                readTablesFromAccess(ref tables, ref tableSchemas, (OleDbConnection)inputConnection);

            }
            else if (inputDatabaseType == DatabaseType.CSV)
            {
                if (dataTransfer == null)
                {
                    throw new Exception("databaseInitializer must be called with a dataTransfer for csv's");
                }
                // For CSV input, dataTransfer.InputConnectionInformation is used as the file path.
                readTablesFromCSV(ref tables, ref tableSchemas, dataTransfer.InputConnectionInformation);
            }
            else
            {
                MessageBox.Show("Input database type not yet implemented.");
            }

            if (tables.Count > 0)
            {
                if (outputDatabaseType == DatabaseType.MS_Access)
                {
                    if (outputConnection is OleDbConnection)
                    {
                        // A missing Access target file is created first. The tables are then
                        // written with doOverwrite, so existing tables of the same names are
                        // replaced.
                        verifyAccessDatabase((OleDbConnection)outputConnection);
                        writeTablesToAccess(tables, tableSchemas,
                            (OleDbConnection)outputConnection, tableMappings);
                    }
                    else
                    {
                        MessageBox.Show("Output connection type does not match output database type.");
                    }


                }
                else if (outputDatabaseType == DatabaseType.MS_SQL)
                {
                    if (outputConnection is SqlConnection)
                    {
                        writeTablesToMSSQL(tables, tableSchemas,
                            (SqlConnection)outputConnection, tableMappings);
                    }
                    else
                    {
                        MessageBox.Show("Output connection type does not match output database type.");
                    }



                }
            }
        }

        /// <summary>
        /// Creates an empty Access file through ADOX when the connection's DataSource names a file
        /// that does not exist; an existing file is left as it is.
        /// </summary>
        public static void verifyAccessDatabase(OleDbConnection connection)
        {
            if (!File.Exists(connection.DataSource))
            {
                Catalog cat = new Catalog();
                cat.Create(clsAuditQueries.sConnectionStringAccess + connection.DataSource);
                cat = null;

            }
        }

        private static string quoteIdentifier(string name)
        {
            // Brackets an identifier and doubles any closing bracket inside it, so a]b becomes
            // [a]]b].
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Splits the columns into consecutive chunks of count: 600 columns with count 255 give
        /// chunks of 255, 255 and 90. The do-while makes a table with no columns give one empty
        /// chunk.
        /// </summary>
        private static ArrayList breakListToSize(DataColumnCollection list, int count)
        {
            ArrayList brokenLists = new ArrayList();

            ArrayList current = new ArrayList();

            int size = list.Count;
            int current2 = 0;
            do
            {
                for (int j = 0; j < count && current2 < size; j++, current2++)
                {
                    current.Add(list[current2]);
                }
                brokenLists.Add(current);
                current = new ArrayList();
            }
            while (current2 < size);
            return brokenLists;
        }

        /// <summary>
        /// Guesses a type name for text by trying Int32, Double, Boolean and DateTime conversions
        /// in that order, each in the current culture. "42" gives Integer, 4.5 in a culture using a
        /// decimal point gives Double, "true" gives Boolean, and "abc" gives String. An empty
        /// string is String without any attempt.
        /// </summary>
        public static string dataTypeGivenString(string value)
        {
            string output;

            if (value.Length == 0)
            {
                output = "String";
            }
            else
            {
                try
                {
                    int conversionValueInt = Convert.ToInt32(value);
                    // The result is "Integer", not the "Int32" DataType name that the type-mapping
                    // methods look up.
                    output = "Integer";
                }
                catch
                {
                    try
                    {
                        Double conversionValueDouble = Convert.ToDouble(value);
                        output = "Double";
                    }
                    catch
                    {
                        try
                        {
                            Boolean conversionValueBoolean = Convert.ToBoolean(value);
                            output = "Boolean";
                        }
                        catch
                        {
                            try
                            {
                                DateTime conversionValueDateTime = Convert.ToDateTime(value);
                                output = "DateTime";
                            }
                            catch
                            {
                                output = "String";
                            }
                        }
                    }

                }
            }
            return output;
        }
    }
}
