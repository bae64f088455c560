/*
 * Looks up a column's type and length in the database catalog, using all_tab_columns on Oracle
 * connections and INFORMATION_SCHEMA.COLUMNS on SQL Server connections; any other connection type
 * yields nothing. populateAll fills an array aligned with a requested column list, populate fills
 * one instance for a single column, and getDataLengthForColumn returns just the length as an int.
 * Each method opens the connection first if it is closed. populateAll and populate show failures
 * to the user in a message box instead of throwing them, while getDataLengthForColumn reports
 * query failures as -1.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;
using BeaconRCM;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ValteRen
{
/// <summary>
/// Fields for table and columns schema
/// </summary>
    [XmlRoot( "DatabaseSchemaData" )]
    public class clsDatabaseSchemaData
    {
        /// <summary>
        /// Column Name
        /// </summary>
        public string fieldName;
        /// <summary>
        /// Column Data Type
        /// </summary>
        public string dataType;
        /// <summary>
        /// Column Datalength
        /// </summary>
        public string dataLength;

        /// <summary>
        /// Does a linear, case-insensitive search of the requested names and returns the first
        /// matching index, or -1 when nothing matches, so a duplicated name only ever fills its
        /// first slot. Entries that are not strings become null through the as cast and never match
        /// a non-null name.
        /// </summary>
        private static int indexOfColumn( ArrayList columnNames, string name )
        {
            for( int k = 0; k < columnNames.Count; k++ )
            {
                if( string.Equals( columnNames[k] as string, name, StringComparison.OrdinalIgnoreCase ) )
                {
                    return k;
                }
            }
            return -1;
        }

        /// <summary>
        /// populate schema info for the given columns
        /// </summary>
        /// <param name="connection">DBConnection</param>
        /// <param name="owner">Schema in database</param>
        /// <param name="tableName">TableName</param>
        /// <param name="columnNames">ColumnNames</param>
        public static clsDatabaseSchemaData[] populateAll( DbConnection connection, string owner, string tableName, ArrayList columnNames )
        {

            // Any missing connection, table name or column list yields an empty array rather than
            // null, so callers can always read Length.
            if( connection == null || tableName == null || tableName.Length == 0 || columnNames == null || columnNames.Count == 0 )
            {
                return new clsDatabaseSchemaData[0];
            }

            // Sized by the requested column count, not by the catalog rows; each catalog row is
            // stored at the index of its requested column, other columns are skipped, and
            // requested columns not found leave null entries.
            clsDatabaseSchemaData[] schemaData = new clsDatabaseSchemaData[columnNames.Count];

            try
            {
                // Only a Closed connection is opened; a connection in any other state is used as
                // it is.
                if( connection.State.Equals( ConnectionState.Closed ) )
                {
                    connection.Open();
                }


                string query;

                OracleDataReader dataReader;
                SqlDataReader sqlDataReader;


                // The branch is chosen by the concrete connection class; any other DbConnection
                // falls to the final else and returns an empty array.
                if( connection is OracleConnection )
                {
                    // Table and owner are upper-cased because Oracle stores unquoted identifiers
                    // in upper case in its catalog. A null owner throws here, and the method then
                    // returns an array of nulls after the message box.
                    query = "select column_name,data_type,data_length from all_tab_columns where table_name = '" + clsGlobal.Quote( tableName.ToUpper() ) + "' and owner = '" + clsGlobal.Quote( owner.ToUpper() ) + "'";

                    dataReader = DatabaseUtility.ExecuteQuery( query, ( OracleConnection )connection );


                    if( dataReader.HasRows )
                    {
                        int i = 0;
                        while( dataReader.Read() )
                        {
                            // Catalog rows are matched back to the caller's names
                            // case-insensitively. Example: requested [id, Name] with catalog rows
                            // NAME, CREATED, ID gives slot 1 = NAME; CREATED is skipped; slot 0 =
                            // ID.
                            i = indexOfColumn( columnNames, DatabaseUtility.DbString( dataReader, "column_name" ) );
                            if( i < 0 )
                            {
                                continue;
                            }
                            schemaData[i] = new clsDatabaseSchemaData();
                            schemaData[i].dataType = DatabaseUtility.DbString( dataReader, "data_type" );
                            schemaData[i].dataLength = DatabaseUtility.DbString( dataReader, "data_length" );

                            // fieldName takes the catalog's spelling, not the caller's, so it can
                            // differ in case from the requested name.
                            schemaData[i].fieldName = DatabaseUtility.DbString( dataReader, "column_name" );

                            i++;
                        }
                    }
                }
                else if( connection is SqlConnection )
                {
                    // SQL Server reports the length as character_maximum_length, which
                    // INFORMATION_SCHEMA leaves null for non-character types. The table and schema
                    // names get the same upper-casing as on Oracle.
                    query = "SELECT column_name,data_type,character_maximum_length FROM INFORMATION_SCHEMA.COLUMNS  where table_name = '" + clsGlobal.Quote( tableName.ToUpper() ) + "' and table_schema = '" + clsGlobal.Quote( owner.ToUpper() ) + "'";

                    sqlDataReader = DatabaseUtility.ExecuteQuery_SqlServer( query, ( SqlConnection )connection );


                    if( sqlDataReader.HasRows )
                    {
                        int i = 0;
                        while( sqlDataReader.Read() )
                        {
                            i = indexOfColumn( columnNames, DatabaseUtility.DbString_SqlServer( sqlDataReader, "column_name" ) );
                            if( i < 0 )
                            {
                                continue;
                            }
                            schemaData[i] = new clsDatabaseSchemaData();
                            schemaData[i].dataType = DatabaseUtility.DbString_SqlServer( sqlDataReader, "data_type" );
                            schemaData[i].dataLength = DatabaseUtility.DbString_SqlServer( sqlDataReader, "character_maximum_length" );
                            schemaData[i].fieldName = DatabaseUtility.DbString_SqlServer( sqlDataReader, "column_name" );

                            i++;
                        }
                    }
                    sqlDataReader.Close();
                }
                else
                {
                    return new clsDatabaseSchemaData[0];
                }
            }
            catch( Exception e )
            {
                // Errors are reported here, not thrown. The method still returns the array,
                // holding whatever slots were filled before the failure.
                MessageBox.Show( "Not able to retrieve schema for " + tableName + " due to " + e.Message );
            }
            return schemaData;
        }
        /// <summary>
        /// return int value of the data length for a table and a column
        /// </summary>
        /// <param name="connection">DBConnection</param>
        /// <param name="tableName">TableName</param>
        /// <param name="columnName">ColumnName</param>
        /// <param name="owner">Schema in Database</param>
        /// <returns></returns>
        public static int getDataLengthForColumn( DbConnection connection, string tableName, string columnName, string owner )
        {
            // The connection is opened outside the try, so a failed Open reaches the caller
            // instead of becoming -1.
            if( connection.State.Equals( ConnectionState.Closed ) )
            {
                connection.Open();
            }

            // Kept as a string so that the case with no matching row parses to -1 at the end, the
            // same as a failure.
            string length = "-1";
            string columnToSelect = "char_length";
            // Reads the catalog view's own column list to decide whether char_length exists. If
            // neither casing is found, data_length is selected instead. This call sits outside the
            // try, so its exceptions reach the caller.
            ArrayList columnNames = clsBQSDatabaseUtility.getColumnNames( connection, null, "all_tab_columns" );
            if( !columnNames.Contains( "char_length" ) && !columnNames.Contains( "CHAR_LENGTH" ) )
            {
                columnToSelect = "data_length";
            }
            try
            {
                string query;
                OracleDataReader dataReader;
                SqlDataReader sqlDataReader;

                // On SQL Server the column chosen above is not used; character_maximum_length is
                // always read.
                if( connection is OracleConnection )
                {
                    // Both sides of each comparison are wrapped in upper(), so matching ignores
                    // case for table, column and owner. populate and populateAll only upper-case
                    // the supplied values.
                    query = "select data_type," + columnToSelect + " from all_tab_columns where upper(table_name) = upper('" + clsGlobal.Quote( tableName ) + "') and upper(column_name) = upper('" + clsGlobal.Quote( columnName ) + "') and upper(owner) = upper('" + clsGlobal.Quote( owner ) + "')";

                    dataReader = DatabaseUtility.ExecuteQuery( query, ( OracleConnection )connection );


                    if( dataReader.HasRows )
                    {
                        while( dataReader.Read() )
                        {
                            // If several rows match, each one overwrites length, and the last row
                            // read wins.
                            length = DatabaseUtility.DbString( dataReader, columnToSelect );
                        }
                    }
                    dataReader.Close();
                }
                else if( connection is SqlConnection )
                {
                    query = "SELECT data_type,character_maximum_length FROM INFORMATION_SCHEMA.COLUMNS  where upper(table_name) = upper('" + clsGlobal.Quote( tableName ) + "') and upper(column_name) = upper('" + clsGlobal.Quote( columnName ) + "') and upper(table_schema) = upper('" + clsGlobal.Quote( owner ) + "')";

                    sqlDataReader = DatabaseUtility.ExecuteQuery_SqlServer( query, ( SqlConnection )connection );


                    if( sqlDataReader.HasRows )
                    {
                        while( sqlDataReader.Read() )
                        {
                            length = DatabaseUtility.DbString_SqlServer( sqlDataReader, "character_maximum_length" );
                        }
                    }
                    sqlDataReader.Close();
                }
            }
            catch( Exception )
            {
                // Any query failure is reported as -1, the same value a missing column gives.
                return -1;
            }


            try
            {
                // Example: "255" gives 255, and the untouched "-1" gives -1. A value that does not
                // parse as an int, such as an empty string, falls through to the final return of
                // -1.
                int num = int.Parse( length );
                return num;
            }
            catch{}
            return -1;
        }
        
        /// <summary>
        /// populate schema info for the given column
        /// </summary>
        /// <param name="connection">DBConnection</param>
        /// <param name="owner">Schema in database</param>
        /// <param name="tableName">TableName</param>
        /// <param name="columnName">ColumnName</param>
        public void populate( DbConnection connection, string owner, string tableName, string columnName )
        {

            // Missing inputs return without touching any field, so fieldName, dataType and
            // dataLength keep their previous values.
            if( connection == null || tableName == null || tableName.Length == 0 || columnName == null || columnName.Length == 0 )
            {
                return;
            }


            try
            {
                // fieldName is set before the connection is opened, so it holds the requested name
                // even when the lookup fails later or the connection type is unsupported.
                fieldName = columnName;
                if( connection.State.Equals( ConnectionState.Closed ) )
                {
                    connection.Open();
                }


                string query;

                OracleDataReader dataReader;
                SqlDataReader sqlDataReader;

                if( connection is OracleConnection )
                {
                    // Matches exactly on the upper-cased table, column and owner. If no row
                    // matches, dataType and dataLength are left unchanged rather than cleared.
                    query = "select data_type,data_length from all_tab_columns where table_name = '" + clsGlobal.Quote( tableName.ToUpper() ) + "' and column_name = '" + clsGlobal.Quote( columnName.ToUpper() ) + "' and owner = '" + clsGlobal.Quote( owner.ToUpper() ) + "'";

                    dataReader = DatabaseUtility.ExecuteQuery( query, ( OracleConnection )connection );


                    if( dataReader.HasRows )
                    {
                        while( dataReader.Read() )
                        {
                            // With more than one matching row, the last one read wins.
                            dataType = DatabaseUtility.DbString( dataReader, "data_type" );
                            dataLength = DatabaseUtility.DbString( dataReader, "data_length" );
                        }
                    }
                }
                else if( connection is SqlConnection )
                {
                    query = "SELECT data_type,character_maximum_length FROM INFORMATION_SCHEMA.COLUMNS  where table_name = '" + clsGlobal.Quote( tableName.ToUpper() ) + "' and column_name = '" + clsGlobal.Quote( columnName.ToUpper() ) + "' and table_schema = '" + clsGlobal.Quote( owner.ToUpper() ) + "'";

                    sqlDataReader = DatabaseUtility.ExecuteQuery_SqlServer( query, ( SqlConnection )connection );


                    if( sqlDataReader.HasRows )
                    {
                        while( sqlDataReader.Read() )
                        {
                            dataType = DatabaseUtility.DbString_SqlServer( sqlDataReader, "data_type" );
                            dataLength = DatabaseUtility.DbString_SqlServer( sqlDataReader, "character_maximum_length" );
                        }
                    }
                    sqlDataReader.Close();
                }
                else
                {
                    // An unsupported connection type leaves dataType and dataLength as they were
                    // and shows no message.
                    return;
                }
            }
            catch( Exception e )
            {
                // Failures, including a null owner at ToUpper, are shown to the user and
                // swallowed, so the caller sees no error.
                MessageBox.Show( "Not able to retrieve schema for " + tableName + " due to " + e.Message );
            }
        }
    }
}
