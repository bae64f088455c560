using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Globalization;

namespace ValteRen
{
	/// <summary>
	/// Copies rows from a source table or SELECT into a destination table using field mappings, or
	/// runs one destination query instead. Results go into _import and _status.
	/// </summary>
	public class clsRunImport
	{
		private clsImport _import = null;
		private clsElementStatus _status = null;
		private OleDbConnection _conn;
		private OleDbTransaction _trans;

		private const string DATABASE_PROVIDER_ORACLE = "MSDAORA";
		private const string DATABASE_PROVIDER_SQLSERVER = "SQLOLEDB";

		// These are types for passing data into a database, they are not real ADO.NET client types.
		// The corresponding data transfer .xml file should specify all data to be passed in with a 
		// "DatabaseInsert" file, whether or not some database in a respective implementation requires
		// that data the satisfy the type or not.
		//
		// In Oracle, all variable length character types end with ")", and all fixed length character
		// types end with ")"+ORACLE_DBTYPE_NOTNULL. Those types which take no maximum size use this latter.
		//
		// They are only used to set Access " (double quotes), and to put NULL values into Oracle data tables.
		//
		// Example: char types can have CHAR(40)NOTNULL, CHAR, VARCHAR(15), or VARCHAR.
		//
		private const string ORACLE_DBTYPE_CHAR = "CHAR";
		private const string ORACLE_DBTYPE_VARCHAR = "VARCHAR";

		private const string ORACLE_DBTYPE_DATE = "DATE";

		private const string ORACLE_DBTYPE_FLOAT = "FLOAT";
		private const string ORACLE_DBTYPE_NUMBER = "NUMBER";

        private const string ORACLE_DBTYPE_NOTNULL = "NOTNULL"; //Always goes on right side

		private const string ORACLE_DATE_FORMAT = "dd-MMM-yyyy";

		private bool _replaceTables = false;
		private bool _complete = false;

		private int _totalRows = 0;
		private int _insertedRows = 0;
		private int _updatedRows = 0;
		/// <summary>
		/// Volatile, since it is polled by the row loop and can be set from another thread.
		/// </summary>
		private volatile bool _stop = false;

		private ArrayList _display = new ArrayList();

		public clsRunImport(clsImport import, clsElementStatus status)
		{
			_import = import;
			_status = status;
		}

		public bool ReplaceTables
		{
			set { _replaceTables = value; }
			get { return _replaceTables; }
		}

		public bool Complete
		{
			set { _complete = value; }
			get { return _complete; }
		}

		public ArrayList Display
		{
			get { return _display; }
		}

		// ***************************************************************************
		// Imports data from one datasource to another. The import element containing
		// the instructions for performing the operation must be passed to 
		// the constructor of the clsRunImport class before this function can be run. 
		//
		// The element is expected to contain a database connection string, the 
		// path for the import Data source, a query to run instead of
		// the import, and a series of field mappings from the source to the destination
		// databases.
		// ***************************************************************************
		public void ImportData()
		{
			// ****************************************************
			// Formulate a connection string for all the databases.
			// ****************************************************
			string dbConnectStr = GetConnectionString(_import.Database);
			// Connection fallbacks: source → Database → the audit default, and destination →
			// source.
			string sourceConnectStr = GetConnectionString(_import.SourceDatabase);
			string destinationConnectStr = GetConnectionString(_import.DestinationDatabase);
			_import.InsertedRows = string.Empty;
			_import.TotalRows = string.Empty;

			if( string.IsNullOrEmpty(sourceConnectStr) )
				sourceConnectStr = dbConnectStr;

            if (string.IsNullOrEmpty(sourceConnectStr))
                sourceConnectStr = clsAuditQueries.sConnectionString;

			if( string.IsNullOrEmpty(destinationConnectStr) )
				destinationConnectStr = sourceConnectStr;

			// *************************
			// Transfer the data
			// *************************
			if( !string.IsNullOrEmpty(sourceConnectStr) )
			{
				// A destination query replaces the row copy completely.
				if( !string.IsNullOrEmpty(_import.DestinationQuery) )
				{
					RunQuery(destinationConnectStr, _import.DestinationQuery);
				}
				else
				{
					DataTable data = GetTableData(sourceConnectStr, _import.SourceTable);
					if( data != null )
					{
						string destinationTable = _import.DestinationTable;
						// With no destination table, the data goes into a table with the source
						// table's name.
						if( string.IsNullOrEmpty(destinationTable) )
							destinationTable = _import.SourceTable;

						try
						{
							WriteData(data, destinationConnectStr, destinationTable);
						}
						catch(Exception ex)
						{
							WriteError("Could not write to destination database: " + ex.Message);
						}
					}
				}
			}
			else
			{
				WriteError("No source database specified for import.");
			}

			// Anything that did not reach "Ran" is reported as an error. Complete is set only
			// after this.
			if( _status.Status != "Ran" )
				_status.Status = "Error";
			_complete = true;
		}

		// ***************************************************************************
		// Runs a single sql query. This function is used to run arbitrary sql code
		// through the .ini files.
		// ***************************************************************************
		private void RunQuery(string destinationDB, string query)
		{			
			// *********************************
			// Run the query defined in the ini file.
			// *********************************
			_conn = new OleDbConnection(destinationDB);
			clsAccess.OpenWithLog(_conn, "clsRunImport::RunQuery", false);

			try
			{
				OleDbCommand cmd = new OleDbCommand(query, _conn);
				int rows = cmd.ExecuteNonQuery();
				_import.UpdatedRows = rows.ToString();
				_import.TotalRows = rows.ToString();
				_status.Status = "Ran";
				_display.Add("Ran query '" + query + "'. " + rows + " row(s) were affected.");
			}
			catch(Exception ex)
			{
				WriteError("Could run query '" + query + "': " + ex.Message);
			}

			_conn.Close();
		}

		// ***************************************************************************
		// Writes the sourceData to the the destination database.
		// ***************************************************************************
		private void WriteData(DataTable sourceData, string destinationDB, string destinationTable)
		{
			// *********************************
			// Write the sourceData to the destinationDB.
			// *********************************
			int i=0;
			// If any update keys are mapped, it UPDATEs by key instead of INSERTing.
			bool update = ( _import.UpdateMap != null && _import.UpdateMap.Length > 0 );

			_conn = new OleDbConnection(destinationDB);
			clsAccess.OpenWithLog(_conn, "clsRunImport::WriteData", false);
			_trans = _conn.BeginTransaction();

			// Empty the destination table if replacing data and not updating
			if( _replaceTables && !update )
			{
				try
				{
					string sqlClear = "DELETE FROM " + destinationTable;
					OleDbCommand deleteCmd = new OleDbCommand(sqlClear, _conn, _trans);
					int delRows = deleteCmd.ExecuteNonQuery();
					_display.Add("Deleted " + delRows.ToString() + " records from destination table.");
				}
				catch(Exception ex)
				{
					WriteError("Could not clear destination table: " + ex.Message);
					_stop = true;
				}
			}

			foreach( DataRow row in sourceData.Rows )
			{
				// Once stopped, the remaining rows are skipped but still enumerated.
				if( !_stop )
				{
					if( update )
					{
						UpdateRowData(row, destinationTable, i++);
					}
					else
					{
						WriteRowData(row, destinationTable, i++);
					}
				}
			}

			// Commit or rollback the transaction
			if(_stop)
			{
				try
				{
					_display.Add("Aborting Import...");
					_trans.Rollback();
				}
				catch(Exception ex)
				{
					WriteError("Could not rollback transaction: " + ex.Message);
				}
			}
			else
			{
				try
				{
					_display.Add("Completing Import...");
					_trans.Commit();
					_import.InsertedRows = _insertedRows.ToString();
					_import.UpdatedRows = _updatedRows.ToString();
					_import.TotalRows = _totalRows.ToString();

					// Counts as an error only when source rows existed and none were written. An
					// empty source counts as "Ran".
					if( _insertedRows == 0 && _updatedRows == 0 && _totalRows > 0 )
					{
						_status.Status = "Error";
					}
					else
					{
						_status.Status = "Ran";
					}
				}
				catch(Exception ex)
				{
					WriteError("Could not commit transaction: " + ex.Message);
				}
			}

			_conn.Close();
		}

		// ***************************************************************************
		// Write a row to the destination database, updating the specified records.
		// ***************************************************************************
		private void UpdateRowData(DataRow row, string destinationTable, int index)
		{
			string sqlUpdate = string.Empty;
			int rows = 0;

			_display.Add("Updating Row " + (index+1).ToString() + " of " + _totalRows.ToString() + "...");

			string setClause = GetUpdateClause(row);
			string whereClause = GetWhereClause(row);

			if( !string.IsNullOrEmpty(setClause) && !string.IsNullOrEmpty(whereClause) )
			{
				// Values are built into the SQL text. Quotes are doubled by FormatSource and
				// GetDataValue.
				sqlUpdate = "UPDATE " + destinationTable + " SET " + setClause + " WHERE " + whereClause;
				try
				{
					OleDbCommand cmd = new OleDbCommand(sqlUpdate, _conn, _trans);
					rows = cmd.ExecuteNonQuery();
					// Zero rows is reported but not thrown, so the import continues.
					if( rows == 0 )
					{
						WriteRowError(index, "Row not updated. Check that destination table and field names are correct. (" + sqlUpdate + ")");
					}			
					_updatedRows += rows;
				}
				catch(Exception ex)
				{
					WriteRowError(index, ex.Message);
				}
			}
			else
			{
				WriteRowError(index, "No valid fields were found for updating.");
			}
		}

		// ***************************************************************************
		// Write a row to the database with an insert statement.
		// ***************************************************************************
		private void WriteRowData(DataRow row, string destinationTable, int index)
		{
			string sqlInsert = string.Empty;
			int rows = 0;

			_display.Add("Writing Row " + (index+1).ToString() + " of " + _totalRows.ToString() + "...");

			clsFieldMap map = GetFieldLists(row);
			if( !string.IsNullOrEmpty(map.Destination) )
			{
				sqlInsert = "INSERT INTO " + destinationTable + " (" + map.Destination + ") VALUES (" + map.Source + ")";

				try
				{
					_display.Add("SQL: " + sqlInsert);

					OleDbCommand cmd = new OleDbCommand(sqlInsert, _conn, _trans);
					rows = cmd.ExecuteNonQuery();
					if( rows == 0 )
					{
						WriteRowError(index, "Row not inserted. Check that destination table and field names are correct. (" + sqlInsert + ")");
					}			
					_insertedRows += rows;
				}
				catch(Exception ex)
				{
					WriteRowError(index, ex.Message);
				}
			}
			else
			{
				WriteRowError(index, "No valid fields were found for importing.");
			}

		}
		// ***************************************************************************
		// Implement some notion of database names.
		// ***************************************************************************
		private string GetConnectionString(string connect)
		{
			if( string.IsNullOrEmpty(connect) )
				return string.Empty;

			if( !connect.ToLower().Contains(";") && connect.ToLower().EndsWith(".mdb") )
			{
				// Technically, this breaks when using MRS. You really need to load from MRS.
                return clsAuditQueries.sConnectionStringAccess + clsGlobal.PrependFolder(clsUtility.getFileOutputLocation(), connect);
			}
			else if( !connect.ToLower().Contains("provider=") && !connect.ToLower().Contains("provider =") )
			{
				return "Provider=" + DATABASE_PROVIDER_ORACLE + "; " + connect;
			}
			return connect;
		}

		// ***************************************************************************
		// Get a lists of field names (destination fields and source fields or values).
		// ***************************************************************************
		private clsFieldMap GetFieldLists(DataRow row)
		{
			string sep = string.Empty;
			clsFieldMap map = new clsFieldMap();

			foreach( clsFieldMap field in _import.FieldMap )
			{
				if( (!string.IsNullOrEmpty(field.Source)) || (!string.IsNullOrEmpty(field.SourceValue)) )
				{
					string dest = field.Destination;
					// Falls back to the source column name when no destination is given.
					if( string.IsNullOrEmpty(dest) )
						dest = field.Source;

					if( !string.IsNullOrEmpty(dest) )
					{
						try
						{
							string val = GetDataValue(field, row);
							map.Source += sep + val;
							map.Destination += sep + dest;
							sep = ", ";
						}
						catch
						{}
					}
				}
			}
			return map;
		}

		// ***************************************************************************
		// Get the SET clause for the UPDATE statement.
		// ***************************************************************************
		private string GetUpdateClause(DataRow row)
		{
			string sep = string.Empty;
			string clause = string.Empty;

			foreach( clsFieldMap field in _import.FieldMap )
			{
				if( (!string.IsNullOrEmpty(field.Source)) || (!string.IsNullOrEmpty(field.SourceValue)) )
				{
					string dest = field.Destination;
					if( string.IsNullOrEmpty(dest) )
						dest = field.Source;

					if( !string.IsNullOrEmpty(dest) )
					{
						try
						{
							string val = GetDataValue(field, row);
							clause += sep + " " + dest + " = " + val;
							sep = ", ";
						}
						catch
						{}
					}
				}
			}
			return clause;
		}

		// ***************************************************************************
		// Return WHERE clause for an update statement.
		// ***************************************************************************
		private string GetWhereClause(DataRow row)
		{
			string sep = string.Empty;
			string clause = string.Empty;

			foreach( clsUpdateMap key in _import.UpdateMap )
			{
				if( !string.IsNullOrEmpty(key.SourceKey) )
				{
					string dest = key.DestinationKey;
					if( string.IsNullOrEmpty(dest) )
						dest = key.SourceKey;

					if( !string.IsNullOrEmpty(dest) )
					{
						try
						{
							string val = FormatSource(key.SourceKey, row);
							clause += sep + " " + dest + " = " + val;
							sep = " AND ";
						}
						catch
						{
							return string.Empty;
						}
					}		
				}
			}
			return clause;
		}

		// ***************************************************************************
		// Returns a filled and formatted datatable.
		// ***************************************************************************
		public DataTable GetTableData(string connectionString, string tableName)
		{
			try
			{
				OleDbConnection conn= new OleDbConnection(connectionString);
				OleDbCommand selectCmd = conn.CreateCommand();
				DataSet dataSet = new DataSet();

				_display.Add("Fetching Import Data...");
				string size = GetSQL(tableName);
				clsAccess.OpenWithLog(conn, "clsRunImport::GetTableData", false);
				selectCmd.CommandText = size;
				OleDbDataAdapter adapter=new OleDbDataAdapter(selectCmd);
				adapter.Fill(dataSet);
				conn.Close();
				_totalRows = dataSet.Tables[0].Rows.Count;
				return dataSet.Tables[0];
			}
			catch(Exception e)
			{
				WriteError("Could not get source data: " + e.Message);
				return null;
			}
		}

		// ***************************************************************************
		// Make the sql for a select statement using the given table.
		// ***************************************************************************
		private string GetSQL(string tableName)
		{
			// A table name that starts with "select " is run as-is, for example "SELECT a FROM t
			// WHERE x=1".
			if( tableName.ToLower().StartsWith("select ") )
			{
				return tableName;
			}
			else
			{
				return "SELECT * FROM " + tableName;
			}
		}

		// ***************************************************************************
		// Returns one field value after formatting/converting.
		// ***************************************************************************
		private string FormatSource(clsFieldMap map, DataRow row)
		{
			if( !string.IsNullOrEmpty(map.DestinationType) )
			{
				string val = "'";
				string source = row[map.Source].ToString();
				string type = map.DestinationType;

				// A type ending in NOTNULL must never produce NULL.
				bool nullable = !type.EndsWith(ORACLE_DBTYPE_NOTNULL);						// See if type can be NULL
				int[] size = GetFieldSize(type);		

				if( type.StartsWith(ORACLE_DBTYPE_CHAR) || type.StartsWith(ORACLE_DBTYPE_VARCHAR) )
				{
					// Truncate string if needed.
					if( size[0] > 0  &&  size[0] < source.Length )
						source = source.Substring(0, size[0]);
				}
				else if( type.StartsWith(ORACLE_DBTYPE_DATE) )
				{
					DateTime d = DateTime.Now;

					// An unparseable date leaves d at DateTime.MinValue, because the out parameter
					// is overwritten, not kept as Now.
					if( DateTime.TryParse(source, out d) || !nullable )
						source = d.ToString(ORACLE_DATE_FORMAT);
					else
					{
						source = "NULL";
						val = string.Empty;
					}
				}
				else if( type.StartsWith(ORACLE_DBTYPE_FLOAT) )
				{
					float f = 0.0f;

					// Cannot be NULL if the type is NOTNULL.
					if( float.TryParse(source, out f) || !nullable )
						source = f.ToString(CultureInfo.InvariantCulture);
					else
						source = "NULL";
					val = string.Empty;
				}
				else if( type.StartsWith(ORACLE_DBTYPE_NUMBER) )
				{
					double d = 0;
        			
					// Cannot be NULL if the type is NOTNULL.
					if( double.TryParse(source, out d) || !nullable )
						source = d.ToString(CultureInfo.InvariantCulture);
					else
						source = "NULL";
					val = string.Empty;
				}
				return val + source.Replace("'", "''") + val;
			}
			else
			{
				return FormatSource(map.Source, row);
			}
		}

		// ***************************************************************************
		// Returns one field value after formatting (although no size exists in csv).
		// ***************************************************************************
		private string FormatSource(string field, DataRow row)
		{
			string val = "'";
			string source = row[field].ToString();
			Type type = row[field].GetType();

			if(	type.Equals(typeof(int))  ||  type.Equals(typeof(float))  
				||  type.Equals(typeof(long))  ||  type.Equals(typeof(double)))
			{
				val =  string.Empty;
				source = Convert.ToString(row[field], CultureInfo.InvariantCulture);
			}

			return val + source.Replace("'", "''") + val;
		}

		// ***************************************************************************
		// Expect that type should be: char or varchar. The number in parentheses
		// should follow ALL the time for CHAR AND VARCHAR. ALL DATABASES WILL BE LIKE
		// THIS. There is a difference in Oracle for nullable and non-nullable columns
		// having no defined size.
		// ***************************************************************************
		private int[] GetFieldSize(string type)
		{
			int[] fieldSize = new int[2];
			int start = type.IndexOf('(');
			int end = type.IndexOf(')');

			if( start >= 0  &&  end >= 0 )
			{
				string sizeString = type.Substring(start+1, end-start-1);
				if( !string.IsNullOrEmpty(sizeString) )
				{
					string[] dims = sizeString.Split(new char[]{','});
					int.TryParse(dims[0], out fieldSize[0]);
					if( dims.Length > 1 )
						int.TryParse(dims[1], out fieldSize[1]);
				}
			}
			return fieldSize;
		}

		// ***************************************************************************
		// Returns a value either book-ended with single quotes or as a literal.
		// Individual value size limits are enforced here.
		// This is largely custom based on the Oracle destination database,
		// although the DATE format can be changed freely.
		// ***************************************************************************
		private string GetDataValue(clsFieldMap map, DataRow row)
		{
			string val = string.Empty;

			if( !string.IsNullOrEmpty(map.SourceValue) )
			{
				if( map.SourceValue.ToUpper().CompareTo("SEQ_NEXT_ID.NEXTVAL") == 0 )
				{
					val = map.SourceValue;
				}
				else
				{
					val = "'" + map.SourceValue.Replace("'", "''") + "'";
				}
			}
			else
			{			
				val = FormatSource(map, row);
			}
			return val;
		}
		
		// ***************************************************************************
		// Write a status message preceeded by the current row.
		// ***************************************************************************
		private void WriteRowError(int row, string message)
		{
			WriteError("Row " + (row+1).ToString() + ": " + message);
		}

		// ***************************************************************************
		// Adds an error messgae to the status object.
		// ***************************************************************************
		private void WriteError(string message)
		{
			_status.Error += message + Environment.NewLine;
		}
	}
}
