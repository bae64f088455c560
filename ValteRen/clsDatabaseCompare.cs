/*
 * Reads key-column values from a database table, or from a DataTable that is already loaded, and
 * groups them by column. Each key-reading method makes one clsDatabasePrimaryKeyData per key
 * column and walks every row, adding that column's value to an ArrayList stored under the column
 * name. At the end, each list is packed into the entry's int array or its string array; the type
 * of the first value decides which. Primary-key reads sort the rows by the sorted key columns, so
 * the arrays of all key columns line up row by row, and they can also return a hash string for
 * each row. Foreign-key reads keep only distinct values and skip null ones. The database readers
 * open a closed connection and leave it open; they handle only Oracle and SQL Server connections.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

#region Using Directives
using System.Data.OracleClient;

using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

#endregion

using BeaconRCM;

namespace ValteRen
{
    public class clsDatabaseCompare
    {

        public static clsDatabasePrimaryKeyData[] getPrimaryKeyData(DbConnection connection, string owner, string tableName)
        {
            // Calls the full overload with row hashing off and passes a throwaway array that
            // receives only the key strings.
            string[] ret = new string[0];
            return getPrimaryKeyData(connection, owner, tableName, false, ref ret);
        }

        public static clsDatabaseSchemaData[] getSchemaData(DbConnection connection, string owner, string tableName)
        {
            // Fetches the table's column names first, then hands them to the schema-data builder,
            // so the result has one element for each listed column.
            ArrayList colNames = clsBQSDatabaseUtility.getColumnNames(connection, owner, tableName);
            clsDatabaseSchemaData[] tableData = clsDatabaseSchemaData.populateAll(connection, owner, tableName, colNames);
            return tableData;
        }

        public static clsDatabasePrimaryKeyData[] getPrimaryKeyData(DbConnection connection, string owner, string tableName, bool includeHashForRow, ref string[] rowHashValues)
        {
            // colKeyTypes caches each key column's data type, so the schema is queried once per
            // column rather than once per row. colKeyVals gathers each column's values in row
            // order.
            Hashtable colKeyTypes = new Hashtable();
            Hashtable colKeyVals = new Hashtable();
            Hashtable valueMap = new Hashtable();
            
            ArrayList rowHashList = new ArrayList();
            ArrayList primaryKeys = clsTableSchema.GetPrimaryKeysForTable(connection, owner, tableName);
            // Sorting fixes the column order for the output entries, for the ORDER BY clause and
            // for the "::" key string. For example, keys [B, A] give entries A then B.
            primaryKeys.Sort();

            clsDatabasePrimaryKeyData[] keyData = new clsDatabasePrimaryKeyData[primaryKeys.Count];
            // Every entry starts with two empty arrays. Later, only one of them is replaced, and
            // only for columns that had rows; the other stays empty.
            for (int i = 0; i < primaryKeys.Count; i++)
            {
                string key = (string)primaryKeys[i];
                keyData[i] = new clsDatabasePrimaryKeyData();
                keyData[i].primaryKeyName = key;
                keyData[i].primaryKeyValues = new int[0];
                keyData[i].primaryKeyValuesStrings = new string[0];
            }

            if (primaryKeys.Count == 0)
            {
                return keyData; // Can't make a select without a clause
            }

            // Builds "select * from T order by A, B" for sorted keys A and B. The table name
            // carries no owner prefix. The ordering makes row i line up across every key column's
            // array and with rowHashValues[i].
            string sql = "select * ";
            sql = sql + "from " + tableName;
            sql = sql + " order by ";
            for (int i = 0; i < primaryKeys.Count; i++)
            {
                sql = sql + (string)primaryKeys[i];
                if (i + 1 != primaryKeys.Count)
                {
                    sql = sql + ", ";
                }
            }

            // The connection is opened only if it is closed, and this method never closes it. Only
            // the reader is closed, further down.
            if (connection.State.Equals(ConnectionState.Closed))
            {
                connection.Open();
            }
            DbDataReader reader = null;
            // The reader is created by provider-specific helpers. For any other connection type,
            // the method returns the named entries with empty value arrays and leaves
            // rowHashValues as the caller passed it.
            if (connection is OracleConnection)
            {
                reader = (OracleDataReader)BeaconRCM.DatabaseUtility.ExecuteQuery(sql, (OracleConnection)connection);
            }
            else if (connection is System.Data.SqlClient.SqlConnection)
            {                
                reader = (System.Data.SqlClient.SqlDataReader)BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sql, (System.Data.SqlClient.SqlConnection)connection);
            }
            else
            {
                return keyData;
            }
            int rowCount = 0;

            if (reader != null && reader.HasRows)
            {
                while (reader.Read())
                {
                    string rowHash = string.Empty;
                    if (includeHashForRow)
                    {
                        // Adds up the hash codes of all columns in a 64-bit total, so many 32-bit
                        // values do not overflow. For example, int columns 7 and 3 sum to 10; with
                        // key 7, the row string becomes "10::7".
                        long rowHashValue = 0;
                        for (int col = 0; col < reader.FieldCount; col++)
                        {
                            int val = 0;
                            // Any exception while reading or hashing a column is swallowed, so
                            // that column adds 0 to the row total.
                            try
                            {
                                object valObj = reader[col];

                                if (valObj is byte[])
                                {
                                    // binary...getting the hashcode gives us garbage
                                    Encoding encoding = System.Text.Encoding.ASCII;
                                    // The bytes are decoded as ASCII and the resulting string is
                                    // hashed, so arrays with the same content give the same value.
                                    string fieldStr = encoding.GetString((byte[])valObj);
                                    val = fieldStr.GetHashCode();  
                                }
                                else
                                {
                                    // other data types are consistent
                                    val = valObj.GetHashCode();
                                }                                                              
                            }
                            catch { }
                            rowHashValue += val;
                        }
                        rowHash = rowHashValue.ToString();
                    }

                    string keyCombStr = string.Empty;

                    // save the data type for each key
                    for (int i = 0; i < primaryKeys.Count; i++)
                    {
                        string colType = string.Empty;
                        // The first row of each key column triggers a schema lookup for its type;
                        // later rows read the type from the cache.
                        if (!colKeyTypes.ContainsKey(keyData[i].primaryKeyName))
                        {
                            colType = clsBQSDatabaseUtility.getColumnDataType(connection, owner, tableName,
                                                                    keyData[i].primaryKeyName);
                            colKeyTypes.Add(keyData[i].primaryKeyName, colType);
                        }
                        else
                        {
                            colType = (string)colKeyTypes[keyData[i].primaryKeyName];
                        }

                        // Value lists are created while the first row is read, so a table with no
                        // rows leaves colKeyVals empty and every entry keeps its empty arrays.
                        if (rowCount == 0)
                            colKeyVals.Add(keyData[i].primaryKeyName, new ArrayList());

                        ArrayList colVals = (ArrayList)colKeyVals[keyData[i].primaryKeyName];
                        object val = 0;
                        if (connection is OracleConnection)
                        {
                            // The reader helper is chosen by the exact type name: Oracle "NUMBER"
                            // or SQL Server "INT" columns go through the int reader, and every
                            // other type goes through the string reader.
                            if (colType.Equals("NUMBER"))
                            {
                                val = BeaconRCM.DatabaseUtility.DbInt((OracleDataReader)reader, (string)primaryKeys[i]);
                            }
                            else
                            {
                                val = BeaconRCM.DatabaseUtility.DbString((OracleDataReader)reader, (string)primaryKeys[i]);
                            }
                        }
                        else if (connection is System.Data.SqlClient.SqlConnection)
                        {
                            if (colType.Equals("INT"))
                            {
                                val = BeaconRCM.DatabaseUtility.DbInt_SqlServer((System.Data.SqlClient.SqlDataReader)reader, (string)primaryKeys[i]);
                            }
                            else
                            {
                                val = BeaconRCM.DatabaseUtility.DbString_SqlServer((System.Data.SqlClient.SqlDataReader)reader, (string)primaryKeys[i]);
                            }
                        }
                        else
                        {
                            throw new Exception("getPrimaryKeyData::Trying to obtain values in an unrecognized connection type.");
                        }
                        // Joins the key values with a leading "::" for each one. Keys 7 and "A"
                        // give "::7::A", and the row hash is then prefixed, as in "10::7::A".
                        keyCombStr = keyCombStr + "::" + val.ToString();
                        colVals.Add(val);
                    }
                    rowHash = rowHash + keyCombStr;
                    if (!valueMap.ContainsKey(keyCombStr))
                        valueMap.Add(keyCombStr, rowHash);
                    // One string is added for every row read, in query order, whether or not
                    // hashing is on.
                    rowHashList.Add(rowHash);
                    rowCount++;                    
                }
            }

            // Converts each column's ArrayList into a typed array. If the first value is a boxed
            // int, every value is cast to int and stored in primaryKeyValues; otherwise every
            // value is cast to string and stored in primaryKeyValuesStrings.
            foreach (string key in colKeyVals.Keys)
            {
                clsDatabasePrimaryKeyData dataKey = getDataForKey(keyData, key);
                if (dataKey != null)
                {
                    ArrayList colVals = (ArrayList)colKeyVals[key];
                    if (colVals.Count > 0 && colVals[0] is int)
                    {
                        int[] temp = new int[colVals.Count];
                        for (int j = 0; j < colVals.Count; j++)
                        {
                            temp[j] = (int)colVals[j];
                        }
                        dataKey.primaryKeyValues = temp;
                    }
                    else
                    {
                        string[] temp = new string[colVals.Count];
                        for (int j = 0; j < colVals.Count; j++)
                        {
                            temp[j] = (string)colVals[j];
                        }
                        dataKey.primaryKeyValuesStrings = temp;
                    }
                }
            }
            // The reader is closed only after all rows have been read; the connection stays open.
            reader.Close();
            
            // Replaces the caller's array with a new one holding one hash string per row. Its
            // length matches the length of each key column's value array.
            rowHashValues = new string[rowHashList.Count];
            int hash = 0;
            foreach (string rowHashVal in rowHashList)
            {
                rowHashValues[hash] = rowHashVal;
                hash++;
            }
            return keyData;
        }

        public static clsDatabasePrimaryKeyData[] getForeignKeyData(DbConnection connection, string owner, string tableName, ArrayList foreignColumnKeys)
        {
            Hashtable colKeyTypes = new Hashtable();
            Hashtable colKeyVals = new Hashtable();

            ArrayList rowHashList = new ArrayList();

            // foreignKeys refers to the caller's own list, so the sort below reorders
            // foreignColumnKeys for the caller as well.
            ArrayList foreignKeys = foreignColumnKeys;
            foreignKeys.Sort();

            clsDatabasePrimaryKeyData[] keyData = new clsDatabasePrimaryKeyData[foreignKeys.Count];
            for (int i = 0; i < foreignKeys.Count; i++)
            {
                string key = (string)foreignKeys[i];
                keyData[i] = new clsDatabasePrimaryKeyData();
                keyData[i].primaryKeyName = key;
                keyData[i].primaryKeyValues = new int[0];
                keyData[i].primaryKeyValuesStrings = new string[0];
            }

            if (foreignKeys.Count == 0)
            {
                return keyData;
            }

            // No ORDER BY is needed here, because each column keeps only a set of distinct values
            // rather than row-aligned ones.
            string sql = "select * ";
            sql = sql + "from " + tableName;

            if (connection.State.Equals(ConnectionState.Closed))
            {
                connection.Open();
            }
            DbDataReader reader = null;
            if (connection is OracleConnection)
            {
                reader = (OracleDataReader)BeaconRCM.DatabaseUtility.ExecuteQuery(sql, (OracleConnection)connection);
            }
            else if (connection is System.Data.SqlClient.SqlConnection)
            {
                reader = (System.Data.SqlClient.SqlDataReader)BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sql, (System.Data.SqlClient.SqlConnection)connection);
            }
            else
            {
                return keyData;
            }

            int rowCount = 0;

            if (reader != null && reader.HasRows)
            {
                while (reader.Read())
                {
                    string keyCombStr = string.Empty;

                    // save the data type for each key
                    for (int i = 0; i < foreignKeys.Count; i++)
                    {
                        string colType = string.Empty;
                        if (!colKeyTypes.ContainsKey(keyData[i].primaryKeyName))
                        {
                            colType = clsBQSDatabaseUtility.getColumnDataType(connection, owner, tableName,
                                                                    keyData[i].primaryKeyName);
                            colKeyTypes.Add(keyData[i].primaryKeyName, colType);
                        }
                        else
                        {
                            colType = (string)colKeyTypes[keyData[i].primaryKeyName];
                        }

                        if (rowCount == 0)
                            colKeyVals.Add(keyData[i].primaryKeyName, new ArrayList());

                        ArrayList colVals = (ArrayList)colKeyVals[keyData[i].primaryKeyName];
                        object val = 0;
                        if (connection is OracleConnection)
                        {
                            if (colType.Equals("NUMBER"))
                            {
                                try
                                {
                                    // If the int read throws, the value becomes null, and that
                                    // column is skipped for this row.
                                    val = BeaconRCM.DatabaseUtility.DbIntNoNULL((OracleDataReader)reader, 
                                        (string)foreignKeys[i]);
                                }
                                catch
                                {
                                    val = null;
                                }
                            }
                            else
                            {
                                val = BeaconRCM.DatabaseUtility.DbString((OracleDataReader)reader, (string)foreignKeys[i]);
                            }
                        }
                        else if (connection is System.Data.SqlClient.SqlConnection)                            
                        {
                            if (colType.Equals("INT"))
                            {
                                try
                                {
                                    val = BeaconRCM.DatabaseUtility.DbIntNoNULL_SqlServer((System.Data.SqlClient.SqlDataReader)reader, (string)foreignKeys[i]);
                                }
                                catch
                                {
                                    val = null;
                                }
                            }
                            else
                            {
                                val = BeaconRCM.DatabaseUtility.DbString_SqlServer((System.Data.SqlClient.SqlDataReader)reader, (string)foreignKeys[i]);
                            }
                        }
                        else
                        {
                            throw new Exception("getPrimaryKeyData::Trying to obtain values in an unrecognized connection type.");
                        }

                        // Null values and Int32.MinValue are treated as absent and are not
                        // recorded. The continue moves on to the next key column of the same row.
                        if (val == null || val.Equals(Int32.MinValue))
                        {
                            continue;
                        }
                        // Keeps only the first occurrence of each value, so each column's array
                        // holds distinct values in the order first seen, and arrays for different
                        // columns can differ in length.
                        if (!colVals.Contains(val))
                            colVals.Add(val);
                    }
                    rowCount++;
                }
            }

            // Packing follows the same rule as for primary keys: a boxed int first value fills
            // primaryKeyValues, and anything else fills primaryKeyValuesStrings.
            foreach (string key in colKeyVals.Keys)
            {
                clsDatabasePrimaryKeyData dataKey = getDataForKey(keyData, key);
                if (dataKey != null)
                {
                    ArrayList colVals = (ArrayList)colKeyVals[key];
                    if (colVals.Count > 0 && colVals[0] is int)
                    {
                        int[] temp = new int[colVals.Count];
                        for (int j = 0; j < colVals.Count; j++)
                        {
                            temp[j] = (int)colVals[j];
                        }
                        dataKey.primaryKeyValues = temp;
                    }
                    else
                    {
                        string[] temp = new string[colVals.Count];
                        for (int j = 0; j < colVals.Count; j++)
                        {
                            temp[j] = (string)colVals[j];
                        }
                        dataKey.primaryKeyValuesStrings = temp;
                    }
                }
            }
            reader.Close();
            return keyData;
        }

        public static clsDatabasePrimaryKeyData[] getPrimaryKeyData(DataTable table, DbConnection connection, string owner, string tableName)
        {
            // Empty override lists mean the key columns come from the table schema rather than
            // from the caller.
            return getPrimaryKeyData(table, connection, owner, tableName, new ArrayList(), new ArrayList());
        }

        public static clsDatabasePrimaryKeyData[] getPrimaryKeyData(DataTable table, DbConnection connection, string owner, string tableName, ArrayList primaryKeyListOverride)
        {
            // Passes an empty alternate list, so the override columns serve both as the names of
            // the result entries and as the DataTable columns that are read.
            return getPrimaryKeyData(table, connection, owner, tableName, primaryKeyListOverride, new ArrayList());
        }

        public static clsDatabasePrimaryKeyData[] getPrimaryKeyData(DataTable table, DbConnection connection, string owner, string tableName, ArrayList primaryKeyListOverride, ArrayList alternatePrimaryKeyListOverride)
        {
            Hashtable colKeyTypes = new Hashtable();
            Hashtable colKeyVals = new Hashtable();
            if (connection.State.Equals(ConnectionState.Closed))
            {
                connection.Open();
            }

            ArrayList primaryKeys = new ArrayList();
            // When an alternate list is also given, values are read from the alternate columns,
            // while the result entries keep the names in primaryKeyListOverride.
            if (primaryKeyListOverride.Count > 0)
            {
                primaryKeys = primaryKeyListOverride;
                if (alternatePrimaryKeyListOverride.Count > 0)
                {
                    primaryKeys = alternatePrimaryKeyListOverride;

                }

                // Returns null whenever any column of the chosen list is missing from the
                // DataTable. With an alternate list, pkCol and alternatePrimaryKeyListOverride[kk]
                // are the same name, so the second check cannot rescue a missing column.
                int kk = 0;
                foreach (string pkCol in primaryKeys)
                {
                    if (!table.Columns.Contains(pkCol))
                    {
                        if (alternatePrimaryKeyListOverride.Count == 0 ||
                            !table.Columns.Contains(alternatePrimaryKeyListOverride[kk].ToString()))
                        {
                            return null;
                        }

                    }
                    kk++;
                }
            }
            else
            {
                primaryKeys = clsTableSchema.GetPrimaryKeysForTable(connection, owner, tableName);
            }
            // The sort may reorder the caller's override list in place. With an alternate list the
            // order is kept, so the output names stay matched to the alternate columns by position.
            if (alternatePrimaryKeyListOverride.Count == 0)
                primaryKeys.Sort();

            // With an alternate list, the number of entries is set by the count of override names,
            // not by the count of alternate columns.
            int primaryKeysToDisplay = primaryKeys.Count;
            if (alternatePrimaryKeyListOverride.Count > 0)
            {
                primaryKeysToDisplay = primaryKeyListOverride.Count;
            }

            clsDatabasePrimaryKeyData[] keyData = new clsDatabasePrimaryKeyData[primaryKeysToDisplay];
            for (int i = 0; i < primaryKeysToDisplay; i++)
            {
                string key = (string)primaryKeys[i];
                // The entry at index i is named after override name i, and its values are read
                // from alternate column i. For example, override [ID] with alternate [OLD_ID]
                // gives an entry "ID" filled from column OLD_ID.
                if (alternatePrimaryKeyListOverride.Count > 0 && primaryKeyListOverride.Count > i)
                {
                    key = (string)primaryKeyListOverride[i];
                }
                keyData[i] = new clsDatabasePrimaryKeyData();
                keyData[i].primaryKeyName = key;
                keyData[i].primaryKeyValues = new int[0];
                keyData[i].primaryKeyValuesStrings = new string[0];
            }

            if (primaryKeys.Count == 0)
            {
                return keyData;
            }

            int rowCount = 0;
            foreach (DataRow row in table.Rows)
            {
                string keyCombStr = string.Empty;

                string primaryKeyName = string.Empty;
                // save the data type for each key
                for (int i = 0; i < primaryKeys.Count; i++)
                {
                    // Column i is recorded under the name of the entry at the same index, but the
                    // cell is still looked up by primaryKeys[i].
                    if (keyData.Length > i && keyData[i] != null)
                    {
                        primaryKeyName = keyData[i].primaryKeyName;
                    }
                    if (primaryKeyName.Length == 0)
                    {
                        continue;
                    }
                    string colType = string.Empty;
                    if (!colKeyTypes.ContainsKey(primaryKeyName))
                    {
                        colType = clsBQSDatabaseUtility.getColumnDataType(connection, owner, tableName,
                                                                primaryKeyName);
                        colKeyTypes.Add(primaryKeyName, colType);
                    }
                    else
                    {
                        colType = (string)colKeyTypes[primaryKeyName];
                    }

                    // Lists are created only while the first row is read. A DataTable with no rows
                    // therefore leaves every entry with empty arrays.
                    if (rowCount == 0)
                    {
                        if (!colKeyVals.ContainsKey(primaryKeyName))
                        {
                            colKeyVals.Add(primaryKeyName, new ArrayList());
                        }
                    }
                    ArrayList colVals = (ArrayList)colKeyVals[primaryKeyName];
                    object val = 0;
                    // Every cell is turned into a string with ToString, and a DBNull cell becomes
                    // an empty string. As a result, this overload always fills
                    // primaryKeyValuesStrings and never primaryKeyValues.
                    val = row.ItemArray[table.Columns.IndexOf((string)primaryKeys[i])].ToString();
                    keyCombStr = keyCombStr + "::" + val.ToString();
                    colVals.Add(val);
                }
                rowCount++;
            }
            foreach (string key in colKeyVals.Keys)
            {
                clsDatabasePrimaryKeyData dataKey = getDataForKey(keyData, key);
                if (dataKey != null)
                {
                    ArrayList colVals = (ArrayList)colKeyVals[key];
                    if (colVals.Count > 0 && colVals[0] is int)
                    {
                        int[] temp = new int[colVals.Count];
                        for (int j = 0; j < colVals.Count; j++)
                        {
                            temp[j] = (int)colVals[j];
                        }
                        dataKey.primaryKeyValues = temp;
                    }
                    else
                    {
                        string[] temp = new string[colVals.Count];
                        for (int j = 0; j < colVals.Count; j++)
                        {
                            temp[j] = (string)colVals[j];
                        }
                        dataKey.primaryKeyValuesStrings = temp;
                    }
                }
            }

            // Unlike the database readers, this overload reads no reader and leaves nothing to
            // close, but it may still have opened the connection for the schema lookups.
            return keyData;
        }

        public static clsDatabasePrimaryKeyData getDataForKey(clsDatabasePrimaryKeyData[] primaryKeyData, string key)
        {
            // Linear search by exact, case-sensitive name. Returns the first entry that matches,
            // or null if no entry has that name.
            foreach (clsDatabasePrimaryKeyData keyData in primaryKeyData)
                if (keyData.primaryKeyName.Equals(key))
                    return keyData;
            return null;
        }
    }
}
