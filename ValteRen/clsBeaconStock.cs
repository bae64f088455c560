/*
 * Static data-access helpers that read panels, strips, terminals, cables, apparatus, connectors
 * and their properties from an Oracle, SQL Server or OLE DB connection. Each query method opens
 * the connection only when its state is Closed, builds one SQL string, then picks a branch from
 * the connection's runtime type and reads named columns as strings through
 * BeaconRCM.DatabaseUtility. Errors inside the query are posted to BeaconLogger and swallowed, so
 * callers get an empty or default value instead of an exception. Caller values pass through
 * sqlValue or escapeSqlLiteral, while table and column names are concatenated as given. The only
 * state shared between calls is the set of static terminal caches, which a buffered
 * getPropertyForTerm fills on first use and clearAllBuffers empties; generateWhereClauseConditions
 * and verifyRevision touch no connection at all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

using BeaconRCM;

namespace ValteRen
{
	/// <summary>
	/// Static data-access helpers that read panels, strips, terminals, cables, apparatus and
	/// connectors from an Oracle, SQL Server or Access connection. Every lookup opens the
	/// connection if it is closed, leaves it open, and picks the reader type from the runtime
	/// connection class.
	/// </summary>
	public static class clsBeaconStock
	{
		/// <summary>
		/// Selects which static terminal cache getPropertyForTerm consults before it queries; None
		/// always goes to the database.
		/// </summary>
		public enum BufferTypes {TerminalToManufacturer,TerminalToModel,TerminalToType,None};

		/// <summary>
		/// Column names handed to the DbString helpers: PANEL_NAME in getPanelNamesForCategory,
		/// STRIP_NAME in getStripNamesForPanel, STRIP_CONFIG_NAME in the two configuration lists
		/// and TERMINAL_NAME in getTerminalNamesForStrip. Each must name a column that is in the
		/// matching select list. These are assignable static fields, not constants, so an
		/// assignment anywhere in the process changes which column every later lookup reads.
		/// </summary>
		public static string PANEL_NAME			= "panel_name";
		public static string STRIP_NAME			= "strip_name";
		public static string STRIP_CONFIG_NAME	= "strip_config_name";
		/// <summary>
		/// The terminal's display value is the term_num column, so getTerminalNamesForStrip maps
		/// each term_id to its number as text rather than to a separate name column.
		/// </summary>
		public static string TERMINAL_NAME		= "term_num";

		/// <summary>
		/// Returned as strings rather than bools so callers can show them directly; every domain
		/// check returns one of these two and nothing else.
		/// </summary>
		private static string IN_DOMAIN_YES = "Y";
		private static string IN_DOMAIN_NO = "N";

		/// <summary>
		/// Display labels used as prefixes when property values are shown; the empty ones below
		/// produce no prefix.
		/// </summary>
		public const string MANUFACTURER_NAME = "Manufacturer: ";
		public const string MODEL_NAME = "Model: ";
		public const string TYPE_NAME = "Type: ";
		public const string RATED_VOLTAGE_NAME = "Rated Voltage: ";
		public const string AREA_CLASS_NAME = "Area Class: ";
		public const string FREQUENCY_NAME = "Frequency: ";
		public const string NUMBER_OF_PHASES_NAME = "Number of Phases: ";
		public const string OPERATING_MODE_NAME = "Operating Mode: ";
		public const string CMPNT_CRITICALITY_NAME = "Criticality: ";

		public const string CABINET_RACK_NAME = "";
		public const string RACK_POSITION_NAME = "";
		public const string APPARATUS_NAME = "";
		public const string PANEL_STRIP_NAME = "";
		public const string PANEL_STRIP_TERM_NAME = "";
		public const string CHANNEL_NAME = "";

		/// <summary>
		/// Because these labels are const, the compiler copies their text into any code that uses
		/// them; a change here reaches other assemblies only after those assemblies are rebuilt.
		/// </summary>
		public const string COLOR_NAME = "Color: ";
		public const string HARNESS_NAME = "Harness: ";
		public const string SIZE_NAME = "Size: ";
		public const string GLAND_SIDE1_NAME = "Gland Side 1: ";
		public const string GLAND_SIDE2_NAME = "Gland Side 2: ";
		public const string CONNECTOR_SIDE1_NAME = "Connector Side 1: ";
		public const string CONNECTOR_SIDE2_NAME = "Connector Side 2: ";
		public const string PIN_NAME = "Pin: ";

		public const string CONTROLLER_NAME = "Controller: ";

		public const string SET_TYPE_NAME = "Set Type: ";
		public const string SET_TYPE_WIRE_NAME = "Set Type Wire: ";

		/// <summary>
		/// Returned by verifyRevision for anything that does not match the two-character revision
		/// form, so callers compare against this value.
		/// </summary>
		private static string INVALID_REVISION = "";

		/// <summary>
		/// Overload that uses each key's own column name instead of an alternate column.
		/// </summary>
		public static System.Collections.Hashtable generateWhereClauseConditions(string tableName, clsDatabasePrimaryKeyData[] PrimaryKeyDataList, System.Collections.Hashtable whereClauseConditionsByTable, DatabaseConstructor.DatabaseType databaseType)
		{
			// Passing string.Empty picks the branch that writes each key's own primaryKeyName; the
			// full overload treats null and empty the same way, so either would give the same
			// fragments.
			return generateWhereClauseConditions(tableName,PrimaryKeyDataList,whereClauseConditionsByTable,databaseType,string.Empty);
		}

		/// <summary>
		/// Upper bound on OR-ed key clauses per group for each database type; a group is closed
		/// when the running index reaches a multiple of the limit minus one. With Access and 120
		/// keys this gives groups of 50, 50 and 20.
		/// </summary>
		private static int ACCESS_MAX_ROWS_PER_QUERY = 50;
		/// <summary>
		/// Oracle and SQL Server share one group size. With 1200 distinct Oracle keys, groups close
		/// at i = 499 and i = 999, giving fragments of 500, 500 and 200 clauses.
		/// </summary>
		private static int ORACLE_MAX_ROWS_PER_QUERY = 500;
		private static int MSSQL_MAX_ROWS_PER_QUERY = 500;

		/// <summary>
		/// Builds batched WHERE fragments for tableName from parallel key lists and stores them in
		/// whereClauseConditionsByTable as an ArrayList of strings, replacing any earlier entry for
		/// that table. Each string starts with " and " and holds its OR-ed clauses in one pair of
		/// parentheses, so it can be appended to an existing WHERE clause and every key stays under
		/// the conditions before it. For key panel_id with values 1 and 2 the result is
		/// " and ((panel_id = '1') or (panel_id = '2'))". PrimaryKeyDataList[0] must be non-null,
		/// because its value count drives the loop.
		/// </summary>
		public static System.Collections.Hashtable generateWhereClauseConditions(string tableName, clsDatabasePrimaryKeyData[] PrimaryKeyDataList, System.Collections.Hashtable whereClauseConditionsByTable, DatabaseConstructor.DatabaseType databaseType,string alternateColumnName)
		{
			// Holds the text of every distinct row clause seen so far, across all groups, and is
			// used only for the duplicate test. ArrayList.Contains scans the whole list, so each
			// test costs time proportional to the rows already kept.
			System.Collections.ArrayList whereClauseConditions = new System.Collections.ArrayList();
			// The finished fragments in row order; this list is what gets stored under tableName,
			// and each element is a complete " and (...)" string on its own.
			System.Collections.ArrayList whereClauseConditionGroup = new System.Collections.ArrayList();

			// Working variable for the most recently closed fragment; it is assigned before it is
			// first read, so its starting text never reaches the output.
			string whereClauseCondition = " and ";
			// Every fragment opens with its outer parenthesis already written; the matching ")" is
			// appended only when the fragment is closed, either at a batch boundary or after the
			// loop.
			System.Text.StringBuilder whereClauseConditionSB = new System.Text.StringBuilder(" and (");

			// Rebuilt for each row; holds that row's column comparisons joined by " and ", without
			// the parentheses that are added when the clause is copied into the fragment.
			System.Text.StringBuilder primaryKeyClause = new System.Text.StringBuilder();

			// Row i is taken from either the typed values or the string values. The loop runs to
			// the longer of the two arrays on the first key.
			for(int i=0;i<PrimaryKeyDataList[0].primaryKeyValues.Length || i<PrimaryKeyDataList[0].primaryKeyValuesStrings.Length;i++)
			{
				primaryKeyClause = new System.Text.StringBuilder();

				// Key columns are walked in list order, so the order of PrimaryKeyDataList fixes
				// the order of comparisons inside each row clause. Every non-null entry must have
				// a non-null primaryKeyValues array, because its Length is read before anything
				// else.
				for(int j=0;j<PrimaryKeyDataList.Length;j++)
				{
					// A null entry in the key list is skipped for this row; when it is the last
					// entry, the " and " the key before it left is taken off the clause.
					if(PrimaryKeyDataList[j] == null)
					{
						if(j + 1 == PrimaryKeyDataList.Length)
							primaryKeyClause.Remove(primaryKeyClause.Length-5,5);
						continue;
					}

					// Typed values take precedence over string values when both exist for the same
					// row index.
					if(PrimaryKeyDataList[j].primaryKeyValues.Length > i)
					{
						// An alternate column name replaces every key's own column name, which
						// lets the same values filter a foreign-key column in another table.
						if(alternateColumnName == null || alternateColumnName.Length == 0)
						{
							primaryKeyClause.Append(PrimaryKeyDataList[j].primaryKeyName);
						}
						else
						{
							primaryKeyClause.Append(alternateColumnName);
						}

						// Values are always quoted and escaped, even numeric ones, so the column
						// is compared against a string literal.
						primaryKeyClause.Append(" = '");
						// ToString runs on the stored value, so numbers follow the current
						// culture's default formatting; an integer 4 becomes '4', and the escaped
						// text is what the database compares against.
						primaryKeyClause.Append(escapeSqlLiteral(PrimaryKeyDataList[j].primaryKeyValues[i].ToString()));
						primaryKeyClause.Append("'");
					}
					else if(PrimaryKeyDataList[j].primaryKeyValuesStrings.Length > i)
					{
						if(alternateColumnName == null || alternateColumnName.Length == 0)
						{
							primaryKeyClause.Append(PrimaryKeyDataList[j].primaryKeyName);
						}
						else
						{
							primaryKeyClause.Append(alternateColumnName);
						}

						primaryKeyClause.Append(" = '");
						// String values are escaped the same way, so a value O'Neil is written as
						// = 'O''Neil' inside the clause.
						primaryKeyClause.Append(escapeSqlLiteral(PrimaryKeyDataList[j].primaryKeyValuesStrings[i].ToString()));
						primaryKeyClause.Append("'");
					}

					// Multi-column keys are joined with AND inside a single parenthesised clause,
					// for example (strip_id = '4' and term_id = '9').
					if(j + 1 != PrimaryKeyDataList.Length)
					{
						primaryKeyClause.Append(" and ");
					}
				}

				// Identical clauses are added once. A skipped duplicate still advances i, so batch
				// boundaries follow the row index, not the number of clauses written.
				if(!whereClauseConditions.Contains(primaryKeyClause.ToString()))
				{
					whereClauseConditions.Add(primaryKeyClause.ToString());

					// Each row clause gets its own parentheses inside the fragment's outer ones,
					// so a two-column row appears as " and ((strip_id = '4' and term_id = '9')"
					// before any further rows.
					whereClauseConditionSB.Append("(");
					whereClauseConditionSB.Append(primaryKeyClause.ToString());
					whereClauseConditionSB.Append(")");

					// Closing a group closes its parentheses and starts a fresh builder with
					// " and (", so no trailing " or " is left on the finished group.
					if(databaseType.Equals(DatabaseConstructor.DatabaseType.MS_Access) && i % ACCESS_MAX_ROWS_PER_QUERY == ACCESS_MAX_ROWS_PER_QUERY - 1)
					{
						// For Access the test i % 50 == 49 closes fragments after rows 49, 99, 149
						// and so on. The closing ")" is written first, the fragment is stored, and
						// a new builder starts the next one.
						whereClauseCondition = whereClauseConditionSB.Append(")").ToString();
						whereClauseConditionGroup.Add(whereClauseCondition);
						whereClauseConditionSB = new System.Text.StringBuilder(" and (");
					}
					else if(databaseType.Equals(DatabaseConstructor.DatabaseType.Oracle) && i % ORACLE_MAX_ROWS_PER_QUERY == ORACLE_MAX_ROWS_PER_QUERY - 1)
					{
						// Same closing step for Oracle at rows 499, 999 and so on. If databaseType
						// is none of the three checked values, no boundary ever matches and every
						// row ends up in one fragment.
						whereClauseCondition = whereClauseConditionSB.Append(")").ToString();
						whereClauseConditionGroup.Add(whereClauseCondition);
						whereClauseConditionSB = new System.Text.StringBuilder(" and (");
					}
					else if(databaseType.Equals(DatabaseConstructor.DatabaseType.MS_SQL) && i % MSSQL_MAX_ROWS_PER_QUERY == MSSQL_MAX_ROWS_PER_QUERY - 1)
					{
						whereClauseCondition = whereClauseConditionSB.Append(")").ToString();
						whereClauseConditionGroup.Add(whereClauseCondition);
						whereClauseConditionSB = new System.Text.StringBuilder(" and (");
					}
					else if(i + 1 != PrimaryKeyDataList[0].primaryKeyValues.Length && i + 1 != PrimaryKeyDataList[0].primaryKeyValuesStrings.Length)
					{
						// " or " follows a clause unless its row is the last index of either value
						// array. If the next row turns out to be a skipped duplicate, this
						// separator waits for the following clause or is stripped at the end.
						whereClauseConditionSB.Append(" or ");
					}
				}

				// On the last row, a dangling " or " left by a skipped duplicate is stripped so
				// the fragment stays valid SQL.
				if(i + 1 == PrimaryKeyDataList[0].primaryKeyValues.Length || i + 1 == PrimaryKeyDataList[0].primaryKeyValuesStrings.Length)
				{
					if(whereClauseConditionSB.ToString().EndsWith(" or "))
					{
						whereClauseConditionSB.Remove(whereClauseConditionSB.ToString().Length-4,4);
					}
				}
			}

			// Closes whatever is still open: the last partial fragment, or the bare " and (" left
			// right after a boundary, which becomes " and ()".
			whereClauseCondition = whereClauseConditionSB.Append(")").ToString();

			// Any earlier conditions for this table are replaced, not merged.
			if(whereClauseConditionsByTable.ContainsKey(tableName))
				whereClauseConditionsByTable.Remove(tableName);

			// The unfinished last group is added only when it holds a clause; a builder reset
			// right after a group boundary gives " and ()", which is left out.
			if(whereClauseCondition.Length != 0 && !whereClauseCondition.Equals(" and ()"))
				whereClauseConditionGroup.Add(whereClauseCondition);

			// Add would throw on an existing key, which is why the old entry is removed first.
			// With no key values at all the loop never runs, the only fragment is " and ()", and
			// an empty list is stored.
			whereClauseConditionsByTable.Add(tableName,whereClauseConditionGroup);

			// The same Hashtable instance that was passed in is returned, already updated, so
			// callers may keep using their own reference.
			return whereClauseConditionsByTable;
		}

		/// <summary>
		/// Accepts exactly two characters: an R in either case followed by one digit. "R3" and "r3"
		/// are returned unchanged; "RA", "R10" and null give INVALID_REVISION.
		/// </summary>
		public static string verifyRevision(string revision)
		{
			// Null and every length other than two are rejected before any character is looked at,
			// so the checks below always see exactly two characters.
			if(revision == null || revision.Length != 2)
			{
				return INVALID_REVISION;
			}
			else
			{
				// Only the first character is tested; with the length fixed at two,
				// StartsWith("R") on the upper-cased text is the same as checking index 0 for R or
				// r.
				if(!revision.ToUpper().StartsWith("R"))
				{
					return INVALID_REVISION;
				}
				else
				{
					double tempRevisionVersions;
					// The second character is parsed with double.TryParse, so only a digit passes
					// at that length.
					if(!double.TryParse(revision.Substring(revision.Length-1,1),out tempRevisionVersions))
					{
						return INVALID_REVISION;
					}
					else
					{
						return revision;
					}
				}
			}
		}

		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal; "O'Neil" becomes "O''Neil".
		/// Null is passed through unchanged.
		/// </summary>
		private static string escapeSqlLiteral(string value)
		{
			if(value == null)
				return value;
			return value.Replace("'","''");
		}

		/// <summary>
		/// Renders a value as a SQL literal. Plain decimal text such as "42" or "-1.5" is left bare
		/// so numeric columns compare as numbers; anything else is quoted and escaped. Null becomes
		/// '' because concatenating null yields an empty string.
		/// </summary>
		private static string sqlValue(string value)
		{
			decimal number;
			// Invariant culture keeps "1.5" numeric regardless of the machine's locale. Thousands
			// separators and exponents are not allowed, so "1,000" is quoted.
			if(value != null && decimal.TryParse(value,System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint,System.Globalization.CultureInfo.InvariantCulture,out number))
				return value;
			// Anything that is not plain decimal text takes this path: A7 becomes 'A7', null and
			// the empty string become '', and " 42" with a leading space is quoted because leading
			// white space is not among the allowed styles.
			return "'"+escapeSqlLiteral(value)+"'";
		}

		/// <summary>
		/// Maps panel_id to panel_name for default-flagged panels in one sub-category. On any
		/// exception the error is logged and whatever was collected so far is returned, so an empty
		/// table can mean either no rows or a failure.
		/// </summary>
		public static System.Collections.Hashtable getPanelNamesForCategory(System.Data.Common.DbConnection connection,string panelSubCategory)
		{
			// A new table is created per call, so callers may change it freely; it is returned
			// even when the try block stops partway.
			System.Collections.Hashtable outputResults = new System.Collections.Hashtable();

			try
			{
				// An open connection is reused as it is and nothing in this method closes it, so
				// the caller owns its lifetime. Only Closed triggers Open; a Broken connection is
				// used as it stands and the resulting failure lands in the catch.
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// The Oracle and SQL Server branches use this quoted form; Access rebuilds the
				// query below with sqlValue, so a numeric category is compared unquoted there.
				string queryString = "select panel_name,panel_id from panel where def_flg = 'Y' and panel_sub_category = '"+escapeSqlLiteral(panelSubCategory)+"' order by panel_name";

				// The branch follows the connection's runtime type. A connection of any other type
				// runs no query, posts nothing to the log and yields an empty table.
				if (connection is System.Data.OracleClient.OracleConnection)
				{
					// ExecuteQuery and DbString, with their _SqlServer and _Access variants, come
					// from BeaconRCM.DatabaseUtility; this method only builds the SQL and copies
					// named columns out of the reader.
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					string panelName = string.Empty;
					string panelID = string.Empty;

					// HasRows only skips the loop for an empty result; Read alone would also end
					// at once in that case.
					if(OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							// Columns are read by name, so the order in the select list does not
							// matter, but both names must appear in it.
							panelName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,PANEL_NAME);
							panelID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"panel_id");

							// When an id repeats, the first row read wins; Hashtable.Add would
							// throw on a duplicate key.
							if(!outputResults.ContainsKey(panelID))
								outputResults.Add(panelID,panelName);
						}
					}
					// Only the reader is closed; the connection stays open for the caller's next
					// lookup.
					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					// SQL Server gets the quoted form, so a category of 3 is compared as
					// panel_sub_category = '3'.
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

					string panelName = string.Empty;
					string panelID = string.Empty;

					if(SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							panelName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,PANEL_NAME);
							panelID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"panel_id");

							if(!outputResults.ContainsKey(panelID))
								outputResults.Add(panelID,panelName);
						}
					}
					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					queryString = "select panel_name,panel_id from panel where def_flg = 'Y' and panel_sub_category = " + sqlValue(panelSubCategory) + " order by panel_name";

					// The branch is chosen by OleDbConnection, so it runs for any OLE DB provider,
					// not only Access files.
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					string panelName = string.Empty;
					string panelID = string.Empty;

					if(OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							panelName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,PANEL_NAME);						
							panelID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"panel_id");
							
							if(!outputResults.ContainsKey(panelID))
								outputResults.Add(panelID,panelName);
						}
					}
					OleDbDataReader.Close();
				}
			}
			catch(Exception ex)
			{
				// Only ex.Message is posted; the exception type and stack trace are dropped, and
				// nothing is rethrown.
				TagCheckerTool.BeaconLogger.post("getPanelNamesForCategory failed to return results due to "+ex.Message);
			}

			return outputResults;
		}

		/// <summary>
		/// Maps strip_id to strip_name for the default-flagged strips of one panel. Failure behaves
		/// as in getPanelNamesForCategory.
		/// </summary>
		public static System.Collections.Hashtable getStripNamesForPanel(System.Data.Common.DbConnection connection,string panelId)
		{
			System.Collections.Hashtable outputResults = new System.Collections.Hashtable();

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// panelId is always quoted and escaped here, so 7 becomes panel.panel_id = '7'.
				// The join on panel means a strip whose panel row is missing is not returned.
				string queryString = "select panel_strip.strip_name,panel_strip.strip_id from panel,panel_strip where panel_strip.def_flg = 'Y' and panel.panel_id = panel_strip.panel_id and panel.panel_id = '"+escapeSqlLiteral(panelId)+"' order by panel_strip.strip_name";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					string stripName = string.Empty;
					string stripID = string.Empty;

					if(OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							stripName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,STRIP_NAME);						
							stripID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"strip_id");
						
							// Rows arrive sorted by strip_name, so when a strip_id repeats, the
							// alphabetically first name is the one kept.
							if(!outputResults.ContainsKey(stripID))
								outputResults.Add(stripID,stripName);
						}
					}
					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

					string stripName = string.Empty;
					string stripID = string.Empty;

					if(SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							stripName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,STRIP_NAME);						
							stripID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"strip_id");

							if(!outputResults.ContainsKey(stripID))
								outputResults.Add(stripID,stripName);
						}
					}
					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					queryString = "select panel_strip.strip_name,panel_strip.strip_id from panel,panel_strip where panel_strip.def_flg = 'Y' and panel.panel_id = panel_strip.panel_id and panel.panel_id = "+sqlValue(panelId)+" order by panel_strip.strip_name";

					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					string stripName = string.Empty;
					string stripID = string.Empty;

					if(OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							stripName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,STRIP_NAME);						
							stripID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"strip_id");

							if(!outputResults.ContainsKey(stripID))
								outputResults.Add(stripID,stripName);
						}
					}
					OleDbDataReader.Close();
				}
			}
			catch(Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getStripNamesForPanel failed to return results due to "+ex.Message);
			}

			return outputResults;
		}

		/// <summary>
		/// Maps term_id to term_num for one strip and fills seqHashtable with term_id to term_seq.
		/// seqHashtable is cleared first, so it only ever holds this strip's terminals, and it must
		/// not be null.
		/// </summary>
		public static System.Collections.Hashtable getTerminalNamesForStrip(System.Data.Common.DbConnection connection,string stripId, ref System.Collections.Hashtable seqHashtable)
		{
			System.Collections.Hashtable outputResults = new System.Collections.Hashtable();
			// Clearing runs before the try block, so a null table throws to the caller instead of
			// being logged, and after a failed query the caller's table is left empty rather than
			// holding another strip's entries.
			seqHashtable.Clear();

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Rows are ordered by term_num as text; callers that need the physical order use
				// the sequence table instead.
				string queryString = "select panel_strip_term.term_num,panel_strip_term.term_id,panel_strip_term.term_seq from panel_strip,panel_strip_term where panel_strip_term.def_flg = 'Y' and panel_strip.strip_id = panel_strip_term.strip_id and panel_strip.strip_id = '"+escapeSqlLiteral(stripId)+"' order by panel_strip_term.term_num";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;
					string dataSeq = string.Empty;

					if(OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							// TERMINAL_NAME reads term_num, which becomes the value; term_seq is
							// copied as text into the sequence table under the same term_id.
							dataName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,TERMINAL_NAME);						
							dataID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_id");
							dataSeq = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_seq");
						
							if(!outputResults.ContainsKey(dataID))
							{
								outputResults.Add(dataID,dataName);
								// Both tables are written together under the same id, so their key
								// sets stay equal.
								seqHashtable.Add(dataID,dataSeq);
							}
						}
					}
					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;
					string dataSeq = string.Empty;

					if(SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,TERMINAL_NAME);						
							dataID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_id");
							dataSeq = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_seq");

							if(!outputResults.ContainsKey(dataID))
							{
								outputResults.Add(dataID,dataName);
								seqHashtable.Add(dataID,dataSeq);
							}
						}
					}
					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					// With sqlValue a numeric strip id such as 15 is compared bare as strip_id =
					// 15, while any other text is quoted as in the other branches.
					queryString = "select panel_strip_term.term_num,panel_strip_term.term_id,panel_strip_term.term_seq from panel_strip,panel_strip_term where panel_strip_term.def_flg = 'Y' and panel_strip.strip_id = panel_strip_term.strip_id and panel_strip.strip_id = "+sqlValue(stripId)+" order by panel_strip_term.term_num";

					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;
					string dataSeq = string.Empty;

					if(OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,TERMINAL_NAME);						
							dataID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_id");
							dataSeq = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_seq");

							if(!outputResults.ContainsKey(dataID))
							{
								outputResults.Add(dataID,dataName);
								seqHashtable.Add(dataID,dataSeq);
							}
						}
					}
					OleDbDataReader.Close();
				}
			}
			catch(Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getStripNamesForPanel failed to return results due to "+ex.Message);
			}

			return outputResults;
		}

		/// <summary>
		/// Strip configurations of config_type 'H', excluding the DEFAULT row, mapped id to name.
		/// </summary>
		public static System.Collections.Hashtable getApparatusConfigurations(System.Data.Common.DbConnection connection)
		{
			System.Collections.Hashtable outputResults = new System.Collections.Hashtable();

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Both filter values are fixed literals, so the same SQL runs on all three
				// providers and the OLE DB branch does not rebuild it.
				string queryString = "select strip_config_name,strip_config_id from strip_config where config_type = 'H' and strip_config_name <> 'DEFAULT' order by strip_config_name";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,STRIP_CONFIG_NAME);						
							dataID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"strip_config_id");
						
							// Rows come sorted by name, so a repeated strip_config_id keeps its
							// alphabetically first name.
							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,STRIP_CONFIG_NAME);						
							dataID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"strip_config_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,STRIP_CONFIG_NAME);						
							dataID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"strip_config_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OleDbDataReader.Close();
				}
			}
			catch(Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getApparatusConfigurations failed to return results due to "+ex.Message);
			}

			return outputResults;
		}

		/// <summary>
		/// Same as getApparatusConfigurations but for config_type 'R'.
		/// </summary>
		public static System.Collections.Hashtable getTerminalStripConfigurations(System.Data.Common.DbConnection connection)
		{
			System.Collections.Hashtable outputResults = new System.Collections.Hashtable();

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Differs from getApparatusConfigurations only in the config_type literal; the OLE
				// DB branch again runs the shared text unchanged.
				string queryString = "select strip_config_name,strip_config_id from strip_config where config_type = 'R' and strip_config_name <> 'DEFAULT' order by strip_config_name";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,STRIP_CONFIG_NAME);						
							dataID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"strip_config_id");
						
							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,STRIP_CONFIG_NAME);						
							dataID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"strip_config_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,STRIP_CONFIG_NAME);						
							dataID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"strip_config_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OleDbDataReader.Close();
				}
			}
			catch(Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getApparatusConfigurations failed to return results due to "+ex.Message);
			}

			return outputResults;
		}

		/// <summary>
		/// Maps cable_id to cable_num for default-flagged cables.
		/// </summary>
		public static System.Collections.Hashtable getCableNames(System.Data.Common.DbConnection connection)
		{
			System.Collections.Hashtable outputResults = new System.Collections.Hashtable();

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// No caller value is involved, so the query text is identical for every provider.
				// Rows are ordered by cable_num, so a repeated cable_id keeps the lowest number in
				// that order.
				string queryString = "select cable_id,cable_num from cable where def_flg = 'Y' order by cable_num";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							// The value is cable_num and the key cable_id, the reverse of their
							// order in the select list; reading by name makes that order
							// irrelevant.
							dataName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"cable_num");						
							dataID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"cable_id");
						
							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"cable_num");						
							dataID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"cable_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"cable_num");						
							dataID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"cable_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OleDbDataReader.Close();
				}
			}
			catch(Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getCableNames failed to return results due to "+ex.Message);
			}

			return outputResults;
		}

		/// <summary>
		/// Maps every cable_config_id to its name, with no def_flg filter.
		/// </summary>
		public static System.Collections.Hashtable getCableConfigNames(System.Data.Common.DbConnection connection)
		{
			System.Collections.Hashtable outputResults = new System.Collections.Hashtable();

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string queryString = "select cable_config_id,cable_config_name from cable_config order by cable_config_name";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"cable_config_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"cable_config_id");
						
							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"cable_config_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"cable_config_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					// As with the other parameterless queries, the OLE DB branch runs the shared
					// query string as it is.
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"cable_config_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"cable_config_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OleDbDataReader.Close();
				}
			}
			catch(Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getCableConfigNames failed to return results due to "+ex.Message);
			}

			return outputResults;
		}

		/// <summary>
		/// Maps cable_set_id to name for one cable and fills seqHashtable with cable_set_seq.
		/// seqHashtable is cleared first and must not be null.
		/// </summary>
		public static System.Collections.Hashtable getCableSetNamesForCable(System.Data.Common.DbConnection connection,string cableID, ref System.Collections.Hashtable seqHashtable)
		{
			System.Collections.Hashtable outputResults = new System.Collections.Hashtable();
			// Cleared even when the query later fails, so after an error the caller's sequence
			// table is empty rather than stale.
			seqHashtable.Clear();

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// cableID is quoted and escaped on Oracle and SQL Server, so 12 gives cable_ID =
				// '12'.
				string queryString = "select cable_set_id,cable_set_name,cable_set_seq from cable_set where def_flg = 'Y' and cable_ID = '"+escapeSqlLiteral(cableID)+"' order by cable_set_name";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;
					string dataSeq = string.Empty;

					if(OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"cable_set_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"cable_set_id");
							// cable_set_seq is stored as text, so callers that sort by it must
							// parse it first; compared as strings, "10" sorts before "9".
							dataSeq = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"cable_set_seq");
						
							if(!outputResults.ContainsKey(dataID))
							{
								outputResults.Add(dataID,dataName);
								seqHashtable.Add(dataID,dataSeq);
							}
						}
					}
					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;
					string dataSeq = string.Empty;

					if(SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"cable_set_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"cable_set_id");
							dataSeq = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"cable_set_seq");

							if(!outputResults.ContainsKey(dataID))
							{
								outputResults.Add(dataID,dataName);
								seqHashtable.Add(dataID,dataSeq);
							}
						}
					}
					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					queryString = "select cable_set_id,cable_set_name,cable_set_seq from cable_set where def_flg = 'Y' and cable_ID = "+sqlValue(cableID)+" order by cable_set_name";

					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;
					string dataSeq = string.Empty;

					if(OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"cable_set_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"cable_set_id");
							dataSeq = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"cable_set_seq");

							if(!outputResults.ContainsKey(dataID))
							{
								outputResults.Add(dataID,dataName);
								seqHashtable.Add(dataID,dataSeq);
							}
						}
					}
					OleDbDataReader.Close();
				}
			}
			catch(Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getCableSetNamesForCable failed to return results due to "+ex.Message);
			}

			return outputResults;
		}

		/// <summary>
		/// Maps wire_id to wire_tag for one cable set and fills seqHashtable with set_level for
		/// each wire. Both ids are needed because the filter is on cable and set together.
		/// </summary>
		public static System.Collections.Hashtable getCableWiresForCableSet(System.Data.Common.DbConnection connection,string cableSetID,string cableID, ref System.Collections.Hashtable seqHashtable)
		{
			System.Collections.Hashtable outputResults = new System.Collections.Hashtable();
			seqHashtable.Clear();

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Both ids must match on the same wire row, so a set id that belongs to a
				// different cable returns nothing; wires come sorted by wire_tag.
				string queryString = "select set_level,wire_id,wire_tag from wire where def_flg = 'Y' and cable_id = '"+escapeSqlLiteral(cableID)+"' and cable_set_id = '"+escapeSqlLiteral(cableSetID)+"' order by wire_tag";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;
					string dataSeq = string.Empty;

					if(OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"wire_tag");						
							dataID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"wire_id");
							// set_level, not a sequence column, is what fills the sequence table
							// here, under the same wire_id key as the tag.
							dataSeq = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"set_level");
						
							if(!outputResults.ContainsKey(dataID))
							{
								outputResults.Add(dataID,dataName);
								seqHashtable.Add(dataID,dataSeq);
							}
						}
					}
					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;
					string dataSeq = string.Empty;

					if(SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"wire_tag");						
							dataID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"wire_id");
							dataSeq = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"set_level");

							if(!outputResults.ContainsKey(dataID))
							{
								outputResults.Add(dataID,dataName);
								seqHashtable.Add(dataID,dataSeq);
							}
						}
					}
					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					// Each id gets its own sqlValue call, so one can go bare and the other quoted,
					// for example cable_id = 4 and cable_set_id = 'A1'.
					queryString = "select set_level,wire_id,wire_tag from wire where def_flg = 'Y' and cable_id = "+sqlValue(cableID)+" and cable_set_id = "+sqlValue(cableSetID)+" order by wire_tag";

					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;
					string dataSeq = string.Empty;

					if(OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"wire_tag");						
							dataID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"wire_id");
							dataSeq = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"set_level");

							if(!outputResults.ContainsKey(dataID))
							{
								outputResults.Add(dataID,dataName);
								seqHashtable.Add(dataID,dataSeq);
							}
						}
					}
					OleDbDataReader.Close();
				}
			}
			catch(Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getCableWiresForCableSet failed to return results due to "+ex.Message);
			}

			return outputResults;
		}

		/// <summary>
		/// Apparatus with category 1 and panel_id 0 in the query, mapped id to name.
		/// </summary>
		public static System.Collections.Hashtable getIOCardApparatus(System.Data.Common.DbConnection connection)
		{
			System.Collections.Hashtable outputResults = new System.Collections.Hashtable();

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Category and panel are numeric literals compared without quotes. There is no
				// ORDER BY, so row order, and with it which row wins for a repeated appar_id, is
				// left to the database.
				string queryString = "select appar_id,appar_name from apparatus where def_flg = 'Y' and appar_cat_id = 1 and panel_id = 0";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"appar_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"appar_id");
						
							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"appar_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"appar_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"appar_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"appar_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OleDbDataReader.Close();
				}
			}
			catch(Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPanelNamesForCategory failed to return results due to "+ex.Message);
			}

			return outputResults;
		}

		/// <summary>
		/// As getIOCardApparatus but for category 2.
		/// </summary>
		public static System.Collections.Hashtable getIOTerminalApparatus(System.Data.Common.DbConnection connection)
		{
			System.Collections.Hashtable outputResults = new System.Collections.Hashtable();

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Only the appar_cat_id literal differs from getIOCardApparatus; rows are likewise
				// unordered.
				string queryString = "select appar_id,appar_name from apparatus where def_flg = 'Y' and appar_cat_id = 2 and panel_id = 0";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"appar_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"appar_id");
						
							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"appar_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"appar_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					string dataName = string.Empty;
					string dataID = string.Empty;

					if(OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							dataName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"appar_name");						
							dataID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"appar_id");

							if(!outputResults.ContainsKey(dataID))
								outputResults.Add(dataID,dataName);
						}
					}
					OleDbDataReader.Close();
				}
			}
			catch(Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPanelNamesForCategory failed to return results due to "+ex.Message);
			}

			return outputResults;
		}

		/// <summary>
		/// Returns "Y" when the strip configuration belongs to the project and site of the first
		/// project row for userName, otherwise "N". Errors also give "N".
		/// </summary>
		public static string getInDomainForStripConfig(System.Data.Common.DbConnection connection,string userName,string strip_config_id)
		{
			// sqlValue runs once up front, so every branch splices the same literal: an id of 42
			// goes in bare, X-1 goes in as 'X-1'.
			strip_config_id = sqlValue(strip_config_id);
			// Starts false, so every path that does not find the row ends in "N": an unknown
			// connection type, a missing project, a failed query or an id outside the project.
			bool inDomain = false;
			string proj_ID = string.Empty;
			string site_ID = string.Empty;
			string mfrId = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Only the first matching project row is read. proj_id and site_id are then
				// inserted bare into the next query, so they must be numeric; an empty value makes
				// the second query fail, and that failure is logged and reported as "N".
				string queryString = "SELECT proj_name, proj_id, site_id FROM project WHERE  proj_log_name = '"+escapeSqlLiteral(userName)+"' ";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						// Read is called once without checking its result; HasRows has already
						// shown that a row is there.
						OracleDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"site_id");					
					}

					// With proj_id 5, site_id 2 and id 42 the check reads strip_config.proj_id = 5
					// and strip_config.site_id = 2 and strip_config.strip_config_id = 42.
					queryString = "SELECT strip_config_id "
						+ "FROM strip_config WHERE strip_config.proj_id = "+proj_ID+" and strip_config.site_id = "+site_ID+" and strip_config.strip_config_id = "+strip_config_id;

					OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						// Existence alone decides the answer; the selected column is never read.
						inDomain = true;
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"site_id");					
					}

					// SQL Server allows one open reader per connection, so the first one is closed
					// before the second query runs.
					SqlServerDataReader.Close();

					queryString = "SELECT strip_config_id "
						+ "FROM strip_config WHERE strip_config.proj_id = "+proj_ID+" and strip_config.site_id = "+site_ID+" and strip_config.strip_config_id = "+strip_config_id;

					SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						inDomain = true;
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"site_id");					
					}

					queryString = "SELECT strip_config_id "
						+ "FROM strip_config WHERE strip_config.proj_id = "+proj_ID+" and strip_config.site_id = "+site_ID+" and strip_config.strip_config_id = "+strip_config_id;

					OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						inDomain = true;
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getManufacturerForStripConfig failed to return results due to "+ex.Message);
			}

			if(inDomain)
				return IN_DOMAIN_YES;
			else
				return IN_DOMAIN_NO;
		}

		/// <summary>
		/// Returns the terminal manufacturer name for a strip configuration, or an empty string
		/// when nothing matches or the query fails.
		/// </summary>
		public static string getManufacturerForStripConfig(System.Data.Common.DbConnection connection,string strip_config_id)
		{
			string mfrName = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// The join goes through strip_config.term_mfr_id, so a configuration with no
				// matching manufacturer row gives an empty string, the same as an unknown id.
				string queryString = "select term_mfr_name from strip_config,term_mfr where strip_config.strip_config_id = "+sqlValue(strip_config_id)+" and strip_config.term_mfr_id = term_mfr.term_mfr_id";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						// Only the first row is read; any further rows from the join are ignored.
						OracleDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_mfr_name");						
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_mfr_name");						
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_mfr_name");						
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getManufacturerForStripConfig failed to return results due to "+ex.Message);
			}

			return mfrName;
		}

		/// <summary>
		/// Returns the terminal model name for a strip configuration, or an empty string.
		/// </summary>
		public static string getModelForStripConfig(System.Data.Common.DbConnection connection,string strip_config_id)
		{
			string modelName = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Same shape as the manufacturer lookup, joining strip_config.term_mod_id into
				// term_mfr_mod.
				string queryString = "select term_mod_name from strip_config,term_mfr_mod where strip_config.strip_config_id = "+sqlValue(strip_config_id)+" and strip_config.term_mod_id = term_mfr_mod.term_mod_id";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_mod_name");						
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_mod_name");						
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if(OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_mod_name");						
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getModelForStripConfig failed to return results due to "+ex.Message);
			}

			return modelName;
		}

		/// <summary>
		/// Derives the revision from the last two characters of strip_config_desc and validates it.
		/// A description ending "Rev R3" gives "R3"; one ending in anything else gives
		/// INVALID_REVISION.
		/// </summary>
		public static string getRevForStripConfig(System.Data.Common.DbConnection connection,string strip_config_id)
		{
			// Stays empty when nothing is found or the query fails. An empty string fails
			// verifyRevision's length check, so both cases return INVALID_REVISION.
			string revName = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string queryString = "select strip_config_desc from strip_config where strip_config.strip_config_id = "+sqlValue(strip_config_id);

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						revName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"strip_config_desc");						
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						revName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"strip_config_desc");						
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						revName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"strip_config_desc");						
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getModelForStripConfig failed to return results due to "+ex.Message);
			}

			// Descriptions of two characters or fewer are validated as they are.
			if (revName.Length > 2)
			{
				// Takes the last two characters: "Panel A R3" gives "R3", while "Panel A R12"
				// gives "12", which then fails the R test.
				revName = revName.Substring(revName.Length-2,2);
			}

			return verifyRevision(revName);
		}

		/// <summary>
		/// Returns "Y" when the strip belongs to the project and site of the first project row for
		/// userName, otherwise "N".
		/// </summary>
		public static string getInDomainForPanelStrip(System.Data.Common.DbConnection connection,string userName,string strip_id)
		{
			// The id is formatted once here so every database branch reuses the same literal.
			strip_id = sqlValue(strip_id);
			bool inDomain = false;
			string proj_ID = string.Empty;
			string site_ID = string.Empty;
			string mfrId = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string queryString = "SELECT proj_name, proj_id, site_id FROM project WHERE  proj_log_name = '"+escapeSqlLiteral(userName)+"' ";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"site_id");					
					}

					// Same membership test as for strip configurations, against panel_strip; with
					// proj_id 5, site_id 2 and strip 7A the end of the query reads
					// panel_strip.strip_id = '7A'.
					queryString = "SELECT strip_id "
						+ "FROM panel_strip WHERE panel_strip.proj_id = "+proj_ID+" and panel_strip.site_id = "+site_ID+" and panel_strip.strip_id = "+strip_id;

					OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						inDomain = true;
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"site_id");					
					}

					// SQL Server allows one open reader per connection, so the first one is closed
					// before the second query runs.
					SqlServerDataReader.Close();

					queryString = "SELECT strip_id "
						+ "FROM panel_strip WHERE panel_strip.proj_id = "+proj_ID+" and panel_strip.site_id = "+site_ID+" and panel_strip.strip_id = "+strip_id;

					SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						inDomain = true;
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"site_id");					
					}

					queryString = "SELECT strip_id "
						+ "FROM panel_strip WHERE panel_strip.proj_id = "+proj_ID+" and panel_strip.site_id = "+site_ID+" and panel_strip.strip_id = "+strip_id;

					OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						inDomain = true;
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getInDomainForPanelStrip failed to return results due to "+ex.Message);
			}

			if(inDomain)
				return IN_DOMAIN_YES;
			else
				return IN_DOMAIN_NO;
		}

		/// <summary>
		/// Strip manufacturer name for a strip id, or an empty string.
		/// </summary>
		public static string getManufacturerForPanelStrip(System.Data.Common.DbConnection connection,string strip_id)
		{
			string mfrName = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// panel_strip.strip_mfr_id links the strip to strip_mfr; the id is formatted by
				// sqlValue as in the other single-value lookups.
				string queryString = "select strip_mfr_name from panel_strip,strip_mfr where panel_strip.strip_id = "+sqlValue(strip_id)+" and panel_strip.strip_mfr_id = strip_mfr.strip_mfr_id";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"strip_mfr_name");						
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"strip_mfr_name");						
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"strip_mfr_name");						
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getManufacturerForPanelStrip failed to return results due to "+ex.Message);
			}

			return mfrName;
		}

		/// <summary>
		/// Strip model name for a strip id, or an empty string.
		/// </summary>
		public static string getModelForPanelStrip(System.Data.Common.DbConnection connection,string strip_id)
		{
			string modelName = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Same shape as getManufacturerForPanelStrip, joining panel_strip.strip_mod_id
				// into strip_mfr_mod.
				string queryString = "select strip_mod_name from panel_strip,strip_mfr_mod where panel_strip.strip_id = "+sqlValue(strip_id)+" and panel_strip.strip_mod_id = strip_mfr_mod.strip_mod_id";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"strip_mod_name");						
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"strip_mod_name");						
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if(OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"strip_mod_name");						
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getModelForPanelStrip failed to return results due to "+ex.Message);
			}

			return modelName;
		}

		/// <summary>
		/// Always returns INVALID_REVISION; no query is made.
		/// </summary>
		public static string getRevForPanelStrip(System.Data.Common.DbConnection connection,string strip_id)
		{
			// Neither the connection nor strip_id is used, so the connection is not opened either.
			return verifyRevision(string.Empty);
		}

		/// <summary>
		/// Returns "Y" when the cable belongs to the project and site of the first project row for
		/// userName, otherwise "N".
		/// </summary>
		public static string getInDomainForCable(System.Data.Common.DbConnection connection,string userName,string cable_id)
		{
			cable_id = sqlValue(cable_id);
			bool inDomain = false;
			string proj_ID = string.Empty;
			string site_ID = string.Empty;
			string mfrId = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string queryString = "SELECT proj_name, proj_id, site_id FROM project WHERE  proj_log_name = '"+escapeSqlLiteral(userName)+"' ";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"site_id");					
					}

					// The last condition names cable_id without a table prefix, which resolves to
					// the cable table because it is the only table in this query.
					queryString = "SELECT cable_id "
						+ "FROM cable WHERE cable.proj_id = "+proj_ID+" and cable.site_id = "+site_ID+" and cable_id = "+cable_id;

					OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						inDomain = true;
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"site_id");					
					}

					// SQL Server allows one open reader per connection, so the first one is closed
					// before the second query runs.
					SqlServerDataReader.Close();

					queryString = "SELECT cable_id "
						+ "FROM cable WHERE cable.proj_id = "+proj_ID+" and cable.site_id = "+site_ID+" and cable_id = "+cable_id;

					SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						inDomain = true;
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"site_id");					
					}

					queryString = "SELECT cable_id "
						+ "FROM cable WHERE cable.proj_id = "+proj_ID+" and cable.site_id = "+site_ID+" and cable_id = "+cable_id;

					OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						inDomain = true;
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getInDomainForCable failed to return results due to "+ex.Message);
			}

			if(inDomain)
				return IN_DOMAIN_YES;
			else
				return IN_DOMAIN_NO;
		}

		/// <summary>
		/// Cable manufacturer name for a cable id, or an empty string.
		/// </summary>
		public static string getManufacturerForCable(System.Data.Common.DbConnection connection,string cable_id)
		{
			string mfrName = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// cable.cable_mfr_id joins the cable to cable_mfr; an id of 12 gives
				// cable.cable_id = 12, a non-numeric id is quoted.
				string queryString = "select cable_mfr_name from cable,cable_mfr where cable.cable_id = "+sqlValue(cable_id)+" and cable.cable_mfr_id = cable_mfr.cable_mfr_id";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"cable_mfr_name");						
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"cable_mfr_name");						
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"cable_mfr_name");						
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getManufacturerForCable failed to return results due to "+ex.Message);
			}

			return mfrName;
		}

		/// <summary>
		/// Cable model name for a cable id, or an empty string.
		/// </summary>
		public static string getModelForCable(System.Data.Common.DbConnection connection,string cable_id)
		{
			string modelName = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Same shape as getManufacturerForCable, joining cable.cable_mod_id into
				// cable_mfr_mod.
				string queryString = "select cable_mod_name from cable,cable_mfr_mod where cable.cable_id = "+sqlValue(cable_id)+" and cable.cable_mod_id = cable_mfr_mod.cable_mod_id";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"cable_mod_name");						
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"cable_mod_name");						
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if(OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"cable_mod_name");						
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getModelForCable failed to return results due to "+ex.Message);
			}

			return modelName;
		}

		/// <summary>
		/// Always returns INVALID_REVISION; no query is made.
		/// </summary>
		public static string getRevForCable(System.Data.Common.DbConnection connection,string wire_id)
		{
			return verifyRevision(string.Empty);
		}

		/// <summary>
		/// Returns "Y" when the apparatus belongs to the project and site of the first project row
		/// for userName, otherwise "N".
		/// </summary>
		public static string getInDomainForApparatus(System.Data.Common.DbConnection connection,string userName,string appar_id)
		{
			appar_id = sqlValue(appar_id);
			bool inDomain = false;
			string proj_ID = string.Empty;
			string site_ID = string.Empty;
			string mfrId = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string queryString = "SELECT proj_name, proj_id, site_id FROM project WHERE  proj_log_name = '"+escapeSqlLiteral(userName)+"' ";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"site_id");					
					}

					// The apparatus must match proj_id, site_id and appar_id together, so an
					// apparatus from another project at the same site gives "N".
					queryString = "SELECT appar_id "
						+ "FROM apparatus WHERE apparatus.proj_id = "+proj_ID+" and apparatus.site_id = "+site_ID+" and apparatus.appar_id = "+appar_id;

					OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						inDomain = true;
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"site_id");					
					}

					// SQL Server allows one open reader per connection, so the first one is closed
					// before the second query runs.
					SqlServerDataReader.Close();

					queryString = "SELECT appar_id "
						+ "FROM apparatus WHERE apparatus.proj_id = "+proj_ID+" and apparatus.site_id = "+site_ID+" and apparatus.appar_id = "+appar_id;

					SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						inDomain = true;
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						proj_ID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"proj_id");
						site_ID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"site_id");					
					}

					queryString = "SELECT appar_id "
						+ "FROM apparatus WHERE apparatus.proj_id = "+proj_ID+" and apparatus.site_id = "+site_ID+" and apparatus.appar_id = "+appar_id;

					OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						inDomain = true;
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getInDomainForApparatus failed to return results due to "+ex.Message);
			}

			if(inDomain)
				return IN_DOMAIN_YES;
			else
				return IN_DOMAIN_NO;
		}

		/// <summary>
		/// Apparatus manufacturer name, or an empty string.
		/// </summary>
		public static string getManufacturerForApparatus(System.Data.Common.DbConnection connection,string appar_id)
		{
			string mfrName = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// apparatus.appar_mfr_id links the apparatus to apparatus_mfr; only the first
				// joined row is read.
				string queryString = "select appar_mfr_name from apparatus,apparatus_mfr where apparatus.appar_id = "+sqlValue(appar_id)+" and apparatus.appar_mfr_id = apparatus_mfr.appar_mfr_id";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"appar_mfr_name");						
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"appar_mfr_name");						
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						mfrName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"appar_mfr_name");						
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getManufacturerForApparatus failed to return results due to "+ex.Message);
			}

			return mfrName;
		}

		/// <summary>
		/// Apparatus model name, or an empty string.
		/// </summary>
		public static string getModelForApparatus(System.Data.Common.DbConnection connection,string appar_id)
		{
			string modelName = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Same shape as getManufacturerForApparatus, joining apparatus.appar_mod_id into
				// apparatus_mfr_mod.
				string queryString = "select appar_mod_name from apparatus,apparatus_mfr_mod where apparatus.appar_id = "+sqlValue(appar_id)+" and apparatus.appar_mod_id = apparatus_mfr_mod.appar_mod_id";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"appar_mod_name");						
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"appar_mod_name");						
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if(OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						modelName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"appar_mod_name");						
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getModelForApparatus failed to return results due to "+ex.Message);
			}

			return modelName;
		}

		/// <summary>
		/// Always returns INVALID_REVISION; no query is made.
		/// </summary>
		public static string getRevForApparatus(System.Data.Common.DbConnection connection,string appar_id)
		{
			return verifyRevision(string.Empty);
		}

		public static System.Collections.Hashtable getPropertyForGeneric(System.Data.Common.DbConnection connection,string generic_id,string propertyTableName,string propertyID,string propertyName,string genericTableName,string genericIDName)
		{
			// Null for alternateJoin selects the join on propertyID in the full overload.
			return getPropertyForGeneric(connection,generic_id,propertyTableName,propertyID,propertyName,null,genericTableName,genericIDName);
		}

		/// <summary>
		/// Joins genericTableName to propertyTableName and returns property id to property value
		/// for every matching row. Table and column names are concatenated into the SQL as given,
		/// so they must be plain identifiers. Without alternateJoin the two tables are joined on
		/// propertyID; with it they are joined on that column instead.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForGeneric(System.Data.Common.DbConnection connection,string generic_id,string propertyTableName,string propertyID,string propertyName,string alternateJoin,string genericTableName,string genericIDName)
		{
			// Only generic_id is formatted, by sqlValue; the other name arguments go into the SQL
			// untouched.
			generic_id = sqlValue(generic_id);
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string usagePropertyId = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string sbQueryStr = string.Empty;

				if(alternateJoin == null || alternateJoin.Length == 0)
				{
					// For generic table G with id column GID, property table T, id column X and
					// name column N, generic id 12 gives: select N,T.X from G,T where G.GID = 12
					// and G.X = T.X.
					sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from "+genericTableName+","+propertyTableName+" where "+genericTableName+"."+genericIDName+" = "+generic_id+" and "+genericTableName+"."+propertyID+" = "+propertyTableName+"."+propertyID;
				}
				else
				{
					// With alternateJoin J the join becomes G.J = T.J, but the key read back is
					// still T.X, so the result stays keyed by propertyID.
					sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from "+genericTableName+","+propertyTableName+" where "+genericTableName+"."+genericIDName+" = "+generic_id+" and "+genericTableName+"."+alternateJoin+" = "+propertyTableName+"."+alternateJoin;
				}

				// Only terminal property tables get the default-flag filter, so rows without the
				// flag still match for other tables.
				if (propertyTableName.Equals("panel_strip_term")) 
				{
					// The table test uses string.Equals, which is case-sensitive, so a
					// propertyTableName of PANEL_STRIP_TERM would not get this filter.
					sbQueryStr = sbQueryStr + " and panel_strip_term.def_flg = 'Y'";
				}

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						while (OracleDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
							usagePropertyId = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

							// A property id that appears on several joined rows keeps the value
							// from the first row read.
							if (!results.ContainsKey(usagePropertyId))
								results.Add(usagePropertyId,propertyInfo);
						}
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						while (SqlServerDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
							usagePropertyId = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

							if (!results.ContainsKey(usagePropertyId))
								results.Add(usagePropertyId,propertyInfo);
						}
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						while (OleDbDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
							usagePropertyId = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

							if (!results.ContainsKey(usagePropertyId))
								results.Add(usagePropertyId,propertyInfo);
						}
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForGeneric failed to return results due to "+ex.Message);
			}

			return results;
		}

		public static System.Collections.Hashtable getPropertyForGenericWithSeq(System.Data.Common.DbConnection connection,string generic_id,string propertyTableName,string propertyID,string propertyName,string genericTableName,string genericIDName,ref System.Collections.Hashtable seqHashTable,string seqColName)
		{
			return getPropertyForGenericWithSeq(connection,generic_id,propertyTableName,propertyID,propertyName,null,genericTableName,genericIDName,ref seqHashTable,seqColName);
		}

		/// <summary>
		/// Like getPropertyForGeneric but also adds id to seqColName value into seqHashTable. The
		/// table is not cleared and must not be null; a key already present from an earlier call
		/// makes Add throw, which is logged and ends the read.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForGenericWithSeq(System.Data.Common.DbConnection connection,string generic_id,string propertyTableName,string propertyID,string propertyName,string alternateJoin,string genericTableName,string genericIDName,ref System.Collections.Hashtable seqHashTable,string seqColName)
		{
			generic_id = sqlValue(generic_id);
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string propertyId = string.Empty;
			string seqId = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string sbQueryStr = string.Empty;

				if(alternateJoin == null || alternateJoin.Length == 0)
				{
					// seqColName is put into the select list and then read back by the same
					// string, so it must name a column of one of the two tables. Unlike
					// getPropertyForGeneric, no def_flg filter is added for panel_strip_term.
					sbQueryStr =  "select "+seqColName+", "+propertyName+","+propertyTableName+"."+propertyID+" from "+genericTableName+","+propertyTableName+" where "+genericTableName+"."+genericIDName+" = "+generic_id+" and "+genericTableName+"."+propertyID+" = "+propertyTableName+"."+propertyID;
				}
				else
				{
					sbQueryStr =  "select "+seqColName+", "+propertyName+","+propertyTableName+"."+propertyID+" from "+genericTableName+","+propertyTableName+" where "+genericTableName+"."+genericIDName+" = "+generic_id+" and "+genericTableName+"."+alternateJoin+" = "+propertyTableName+"."+alternateJoin;
				}

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						while (OracleDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
							propertyId = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);
							seqId = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,seqColName);

							if (!results.ContainsKey(propertyId))
							{
								results.Add(propertyId,propertyInfo);
								// The sequence entry is written only for ids new to results;
								// because results starts empty each call, a repeated id within one
								// call never reaches this Add.
								seqHashTable.Add(propertyId,seqId);
							}
						}
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						while (SqlServerDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
							propertyId = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);
							seqId = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,seqColName);

							if (!results.ContainsKey(propertyId))
							{
								results.Add(propertyId,propertyInfo);
								seqHashTable.Add(propertyId,seqId);
							}
						}
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						while (OleDbDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
							propertyId = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);
							seqId = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,seqColName);

							if (!results.ContainsKey(propertyId))
							{
								results.Add(propertyId,propertyInfo);
								seqHashTable.Add(propertyId,seqId);
							}
						}
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForGeneric failed to return results due to "+ex.Message);
			}

			return results;
		}

		public static System.Collections.Hashtable getPropertyForPanel(System.Data.Common.DbConnection connection,string panel_id,string propertyTableName,string propertyID,string propertyName)
		{
			// string.Empty selects the join on propertyID in the full overload.
			return getPropertyForPanel(connection,panel_id,propertyTableName,propertyID,propertyName,string.Empty);
		}

		/// <summary>
		/// Property lookup anchored on one panel. The first row per property id wins.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForPanel(System.Data.Common.DbConnection connection,string panel_id,string propertyTableName,string propertyID,string propertyName,string alternateJoin)
		{
			panel_id = sqlValue(panel_id);
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string triggerTypeID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string sbQueryStr = string.Empty;

				if(alternateJoin == null || alternateJoin.Length == 0)
				{
					// For property table T, id column X and name N on panel 3 the SQL is select
					// N,T.X from panel,T where panel.panel_id = 3 and panel.X = T.X; every joined
					// row is read.
					sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from panel,"+propertyTableName+" where panel.panel_id = "+panel_id+" and panel."+propertyID+" = "+propertyTableName+"."+propertyID;
				}
				else
				{
					sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from panel,"+propertyTableName+" where panel.panel_id = "+panel_id+" and panel."+alternateJoin+" = "+propertyTableName+"."+alternateJoin;
				}

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						while (OracleDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
							triggerTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

							if (!results.ContainsKey(triggerTypeID))
								results.Add(triggerTypeID,propertyInfo);
						}
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						while (SqlServerDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
							triggerTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

							if (!results.ContainsKey(triggerTypeID))
								results.Add(triggerTypeID,propertyInfo);
						}
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						while (OleDbDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
							triggerTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

							if (!results.ContainsKey(triggerTypeID))
								results.Add(triggerTypeID,propertyInfo);
						}
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForPanel failed to return results due to "+ex.Message);
			}

			return results;
		}

		/// <summary>
		/// Property lookup anchored on one strip. Only the first row is read, so the result holds
		/// at most one entry.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForStrip(System.Data.Common.DbConnection connection,string strip_id,string propertyTableName,string propertyID,string propertyName)
		{
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string triggerTypeID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// There is no alternate join here, so panel_strip must have a column named exactly
				// propertyID.
				string sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from panel_strip,"+propertyTableName+" where panel_strip.strip_id = "+sqlValue(strip_id)+" and panel_strip."+propertyID+" = "+propertyTableName+"."+propertyID;

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						// Only one Read and no ORDER BY, so when the join matches several rows the
						// database decides which one becomes the single entry.
						OracleDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
						triggerTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

						if (!results.ContainsKey(triggerTypeID))
							results.Add(triggerTypeID,propertyInfo);
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
						triggerTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

						if (!results.ContainsKey(triggerTypeID))
							results.Add(triggerTypeID,propertyInfo);
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
						triggerTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

						if (!results.ContainsKey(triggerTypeID))
							results.Add(triggerTypeID,propertyInfo);
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForStrip failed to return results due to "+ex.Message);
			}

			return results;
		}

		/// <summary>
		/// Empties all six terminal caches so that the next buffered getPropertyForTerm reloads
		/// them from the database.
		/// </summary>
		public static void clearAllBuffers()
		{
			// Name and id tables are cleared as pairs. getPropertyForTerm decides whether to
			// reload by looking only at the name table, so clearing one table of a pair without
			// the other would leave them out of step.
			terminalToManufacturerNameBuffer.Clear();
			terminalToModelNameBuffer.Clear();
			terminalToTypeNameBuffer.Clear();
			terminalToManufacturerIDBuffer.Clear();
			terminalToModelIDBuffer.Clear();
			terminalToTypeIDBuffer.Clear();
		}

		/// <summary>
		/// Process-wide caches keyed by term_id. The name and id tables for one kind are filled
		/// together, and each kind is loaded at most once until clearAllBuffers runs.
		/// </summary>
		private static System.Collections.Hashtable terminalToManufacturerNameBuffer = new System.Collections.Hashtable();
		private static System.Collections.Hashtable terminalToModelNameBuffer = new System.Collections.Hashtable();
		private static System.Collections.Hashtable terminalToTypeNameBuffer = new System.Collections.Hashtable();

		/// <summary>
		/// The id tables supply the key of getPropertyForTerm's one-entry result and the name
		/// tables supply its value; both are keyed by term_id as read from the database.
		/// </summary>
		private static System.Collections.Hashtable terminalToManufacturerIDBuffer = new System.Collections.Hashtable();
		private static System.Collections.Hashtable terminalToModelIDBuffer = new System.Collections.Hashtable();
		private static System.Collections.Hashtable terminalToTypeIDBuffer = new System.Collections.Hashtable();

		/// <summary>
		/// Loads manufacturer name and id for every default-flagged terminal in a single query, so
		/// later lookups need no round trip.
		/// </summary>
		private static void initializeTerminalToManufacturerBuffer(System.Data.Common.DbConnection connection)
		{
			string mfrName = string.Empty;
			string mfrId = string.Empty;
			string termID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// One query covers every default-flagged terminal that has a manufacturer, joined
				// through term_mfr_id; terminals without a match are not cached and later fall
				// back to the per-term query.
				string queryString = "select term_id,term_mfr.term_mfr_id,term_mfr_name from panel_strip_term, term_mfr where panel_strip_term.term_mfr_id = term_mfr.term_mfr_id and panel_strip_term.def_flg = 'Y'";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							mfrName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_mfr_name");						
							mfrId = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_mfr_id");						
							termID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_id");	
      
							// Each term_id keeps the first manufacturer read for it; later rows
							// for the same terminal are dropped from both tables.
							if(!terminalToManufacturerNameBuffer.ContainsKey(termID))
								terminalToManufacturerNameBuffer.Add(termID,mfrName);						
							if(!terminalToManufacturerIDBuffer.ContainsKey(termID))
								terminalToManufacturerIDBuffer.Add(termID,mfrId);						
						}
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							mfrName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_mfr_name");						
							mfrId = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_mfr_id");						
							termID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_id");	
      
							if(!terminalToManufacturerNameBuffer.ContainsKey(termID))
								terminalToManufacturerNameBuffer.Add(termID,mfrName);						
							if(!terminalToManufacturerIDBuffer.ContainsKey(termID))
								terminalToManufacturerIDBuffer.Add(termID,mfrId);						
						}
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							mfrName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_mfr_name");						
							mfrId = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_mfr_id");						
							termID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_id");	
      
							if(!terminalToManufacturerNameBuffer.ContainsKey(termID))
								terminalToManufacturerNameBuffer.Add(termID,mfrName);						
							if(!terminalToManufacturerIDBuffer.ContainsKey(termID))
								terminalToManufacturerIDBuffer.Add(termID,mfrId);						
						}
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				// A failure keeps whatever rows were added before it. If none were, the name table
				// stays empty and the next buffered call tries the load again.
				TagCheckerTool.BeaconLogger.post("initializeTerminalToManufacturerBuffer failed to initialize due to "+ex.Message);
			}
		}

		/// <summary>
		/// Loads model name and id for every default-flagged terminal.
		/// </summary>
		private static void initializeTerminalToModelBuffer(System.Data.Common.DbConnection connection)
		{
			string modelName = string.Empty;
			string modelId = string.Empty;
			string termID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Same pattern for models, joined through term_mod_id into term_mfr_mod and
				// limited to default-flagged terminals.
				string queryString = "select term_id,term_mfr_mod.term_mod_id,term_mod_name from panel_strip_term, term_mfr_mod where panel_strip_term.term_mod_id = term_mfr_mod.term_mod_id and panel_strip_term.def_flg = 'Y'";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							modelName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_mod_name");						
							modelId = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_mod_id");						
							termID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_id");	
        
							if(!terminalToModelNameBuffer.ContainsKey(termID))
								terminalToModelNameBuffer.Add(termID,modelName);						
							if(!terminalToModelIDBuffer.ContainsKey(termID))
								terminalToModelIDBuffer.Add(termID,modelId);											
						}
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							modelName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_mod_name");						
							modelId = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_mod_id");						
							termID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_id");	
        
							if(!terminalToModelNameBuffer.ContainsKey(termID))
								terminalToModelNameBuffer.Add(termID,modelName);						
							if(!terminalToModelIDBuffer.ContainsKey(termID))
								terminalToModelIDBuffer.Add(termID,modelId);											
						}
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							modelName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_mod_name");						
							modelId = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_mod_id");						
							termID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_id");	
        
							if(!terminalToModelNameBuffer.ContainsKey(termID))
								terminalToModelNameBuffer.Add(termID,modelName);						
							if(!terminalToModelIDBuffer.ContainsKey(termID))
								terminalToModelIDBuffer.Add(termID,modelId);											
						}
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("initializeTerminalToModelBuffer failed to initialize due to "+ex.Message);
			}
		}

		/// <summary>
		/// Loads type name and id for every default-flagged terminal.
		/// </summary>
		private static void initializeTerminalToTypeBuffer(System.Data.Common.DbConnection connection)
		{
			string typeName = string.Empty;
			string typeID = string.Empty;
			string termID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// Same pattern for terminal types, joined through term_type_id into term_type.
				string queryString = "select term_id,term_type.term_type_id,term_type_name from panel_strip_term, term_type where panel_strip_term.term_type_id = term_type.term_type_id and panel_strip_term.def_flg = 'Y'";

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							typeName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_type_name");						
							typeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_type_id");						
							termID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_id");	
        
							if(!terminalToTypeNameBuffer.ContainsKey(termID))
								terminalToTypeNameBuffer.Add(termID,typeName);						
							if(!terminalToTypeIDBuffer.ContainsKey(termID))
								terminalToTypeIDBuffer.Add(termID,typeID);											
						}
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							typeName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_type_name");						
							typeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_type_id");						
							termID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_id");	
        
							if(!terminalToTypeNameBuffer.ContainsKey(termID))
								terminalToTypeNameBuffer.Add(termID,typeName);						
							if(!terminalToTypeIDBuffer.ContainsKey(termID))
								terminalToTypeIDBuffer.Add(termID,typeID);											
						}
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							typeName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_type_name");						
							typeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_type_id");						
							termID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_id");	
        
							if(!terminalToTypeNameBuffer.ContainsKey(termID))
								terminalToTypeNameBuffer.Add(termID,typeName);						
							if(!terminalToTypeIDBuffer.ContainsKey(termID))
								terminalToTypeIDBuffer.Add(termID,typeID);											
						}
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("initializeTerminalToTypeBuffer failed to initialize due to "+ex.Message);
			}
		}

		public static System.Collections.Hashtable getPropertyForTerm(System.Data.Common.DbConnection connection,string term_id,string propertyTableName,string propertyID,string propertyName)
		{
			// BufferTypes.None skips all three cache blocks, so every call of this overload
			// queries the database.
			return getPropertyForTerm(connection,term_id,propertyTableName,propertyID,propertyName,BufferTypes.None);
		}

		/// <summary>
		/// Returns a single property id to name entry for a terminal. With a buffer type the cache
		/// is loaded when empty and answers directly when it holds the term. Otherwise, or when the
		/// term is missing from the cache, a single-row query runs. If the load finds no rows, the
		/// cache stays empty and reloads on every call.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForTerm(System.Data.Common.DbConnection connection,string term_id,string propertyTableName,string propertyID,string propertyName,BufferTypes bufferType)
		{
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			// The three cache blocks are separate if statements; only the one matching bufferType
			// runs, and BufferTypes.None matches none of them.
			if(bufferType.Equals(BufferTypes.TerminalToManufacturer))
			{
				// Emptiness of the name table decides loading; the id table is filled alongside
				// it.
				if(terminalToManufacturerNameBuffer.Keys.Count == 0)
				{
					initializeTerminalToManufacturerBuffer(connection);
				}

				// Both tables must contain the term. The cached id becomes the key and the cached
				// name the value, so term 88 cached with id 4 and name X gives the single entry 4
				// to X. On a hit, propertyTableName, propertyID and propertyName are not looked
				// at, so bufferType must match the property asked for.
				if(terminalToManufacturerIDBuffer.ContainsKey(term_id) && terminalToManufacturerNameBuffer.ContainsKey(term_id))
				{
					// The early return skips the database entirely, so values changed after
					// loading are not seen until the buffers are cleared.
					results.Add(terminalToManufacturerIDBuffer[term_id].ToString(),terminalToManufacturerNameBuffer[term_id].ToString());
					return results;
				}
			}

			if(bufferType.Equals(BufferTypes.TerminalToModel))
			{
				if(terminalToModelNameBuffer.Keys.Count == 0)
				{
					initializeTerminalToModelBuffer(connection);
				}

				if(terminalToModelIDBuffer.ContainsKey(term_id) && terminalToModelNameBuffer.ContainsKey(term_id))
				{
					results.Add(terminalToModelIDBuffer[term_id].ToString(),terminalToModelNameBuffer[term_id].ToString());
					return results;
				}
			}

			if(bufferType.Equals(BufferTypes.TerminalToType))
			{
				if(terminalToTypeNameBuffer.Keys.Count == 0)
				{
					initializeTerminalToTypeBuffer(connection);
				}

				if(terminalToTypeIDBuffer.ContainsKey(term_id) && terminalToTypeNameBuffer.ContainsKey(term_id))
				{
					results.Add(terminalToTypeIDBuffer[term_id].ToString(),terminalToTypeNameBuffer[term_id].ToString());
					return results;
				}
			}

			// Reached for BufferTypes.None, or when the cache lacks the term, such as a terminal
			// added after the cache was loaded or one whose def_flg is not 'Y'.
			string propertyInfo = string.Empty;
			string triggerTypeID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// propertyName, propertyTableName and propertyID are inserted as raw identifiers;
				// only term_id goes through sqlValue.
				string sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from panel_strip_term,"+propertyTableName+" where panel_strip_term.term_id = "+sqlValue(term_id)+" and panel_strip_term."+propertyID+" = "+propertyTableName+"."+propertyID;

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
						triggerTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

						if (!results.ContainsKey(triggerTypeID))
							results.Add(triggerTypeID,propertyInfo);
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
						triggerTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

						if (!results.ContainsKey(triggerTypeID))
							results.Add(triggerTypeID,propertyInfo);
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
						triggerTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

						if (!results.ContainsKey(triggerTypeID))
							results.Add(triggerTypeID,propertyInfo);
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForTerm failed to return results due to "+ex.Message);
			}

			return results;
		}

		public static System.Collections.Hashtable getPropertyForCable(System.Data.Common.DbConnection connection,string cable_id,string propertyTableName,string propertyID,string propertyName)
		{
			// string.Empty makes the full overload join cable on propertyID itself.
			return getPropertyForCable(connection,cable_id,propertyTableName,propertyID,propertyName,string.Empty);
		}

		/// <summary>
		/// Property lookup anchored on one cable. alternatePropertyID names the cable column to
		/// join when it differs from the property table's id column, for example two columns on
		/// cable that both point at the same property table. Only the first row is read.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForCable(System.Data.Common.DbConnection connection,string cable_id,string propertyTableName,string propertyID,string propertyName,string alternatePropertyID)
		{
			// cable_id is formatted once so both query forms below use the same literal.
			cable_id = sqlValue(cable_id);
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string propertyTypeID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string sbQueryStr = string.Empty;

				if(alternatePropertyID == null || alternatePropertyID.Length == 0)
				{
					sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from cable,"+propertyTableName+" where cable.cable_id = "+cable_id+" and cable."+propertyID+" = "+propertyTableName+"."+propertyID;
				}
				else
				{
					// With alternatePropertyID X2, property table T and id column X, the join
					// becomes cable.X2 = T.X, while the key is still read from T.X.
					sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from cable,"+propertyTableName+" where cable.cable_id = "+cable_id+" and cable."+alternatePropertyID+" = "+propertyTableName+"."+propertyID;
				}

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForCable failed to return results due to "+ex.Message);
			}

			return results;
		}

		/// <summary>
		/// Property lookup anchored on one cable type; only the first row is read.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForCableType(System.Data.Common.DbConnection connection,string cable_type_id,string propertyTableName,string propertyID,string propertyName)
		{
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string propertyTypeID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// cable_type_id is formatted inline by sqlValue; the join always uses propertyID
				// on cable_type, with no alternate.
				string sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from cable_type,"+propertyTableName+" where cable_type.cable_type_id = "+sqlValue(cable_type_id)+" and cable_type."+propertyID+" = "+propertyTableName+"."+propertyID;

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForCableType failed to return results due to "+ex.Message);
			}

			return results;
		}

		public static System.Collections.Hashtable getPropertyForConnector(System.Data.Common.DbConnection connection,string connector_id,string propertyTableName,string propertyID,string propertyName)
		{
			// string.Empty and null select the plain join and leave pin_seq out of the query.
			return getPropertyForConnector(connection,connector_id,propertyTableName,propertyID,propertyName,string.Empty,null);
		}

		public static System.Collections.Hashtable getPropertyForConnector(System.Data.Common.DbConnection connection,string connector_id,string propertyTableName,string propertyID,string propertyName,string alternateJoin)
		{
			// null for the sequence table leaves pin_seq out; only the join choice is passed on.
			return getPropertyForConnector(connection,connector_id,propertyTableName,propertyID,propertyName,alternateJoin,null);
		}

		/// <summary>
		/// Property lookup anchored on one connector, reading every row. When seqHashtable is
		/// given, pin_seq is also selected and recorded per property id; passing null leaves that
		/// column out of the query.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForConnector(System.Data.Common.DbConnection connection,string connector_id,string propertyTableName,string propertyID,string propertyName,string alternateJoin,System.Collections.Hashtable seqHashtable)
		{
			connector_id = sqlValue(connector_id);
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string propertyTypeID = string.Empty;
			string pinSeq = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string sbQueryStr = "select ";

				// pin_seq is selected without a table prefix, so it must exist in only one of the
				// two joined tables or the database rejects the column as ambiguous.
				if(seqHashtable != null)
				{
					sbQueryStr = sbQueryStr + "pin_seq, ";
				}

				if(alternateJoin == null || alternateJoin.Length == 0)
				{
					sbQueryStr = sbQueryStr + propertyName+","+propertyTableName+"."+propertyID+" from connector,"+propertyTableName+" where connector.connector_id = "+connector_id+" and connector."+propertyID+" = "+propertyTableName+"."+propertyID;
				}
				else
				{
					sbQueryStr = sbQueryStr + propertyName+","+propertyTableName+"."+propertyID+" from connector,"+propertyTableName+" where connector.connector_id = "+connector_id+" and connector."+alternateJoin+" = "+propertyTableName+"."+alternateJoin;
				}

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
							propertyTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

							if (!results.ContainsKey(propertyTypeID))
							{
								results.Add(propertyTypeID,propertyInfo);
							}

							// results and seqHashtable are tested separately, so a table that
							// already holds an id from an earlier call keeps its old pin_seq while
							// results still gets the new value. The table is passed by reference
							// value, so additions are visible to the caller.
							if(seqHashtable != null)
							{
								pinSeq = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"pin_seq");												
								if (!seqHashtable.ContainsKey(propertyTypeID))
								{
									seqHashtable.Add(propertyTypeID,pinSeq);
								}
							}
						}
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
							propertyTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

							if (!results.ContainsKey(propertyTypeID))
							{
								results.Add(propertyTypeID,propertyInfo);
							}

							if(seqHashtable != null)
							{
								pinSeq = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"pin_seq");												
								if (!seqHashtable.ContainsKey(propertyTypeID))
								{
									seqHashtable.Add(propertyTypeID,pinSeq);
								}
							}
						}
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
							propertyTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

							if (!results.ContainsKey(propertyTypeID))
							{
								results.Add(propertyTypeID,propertyInfo);
							}

							if(seqHashtable != null)
							{
								pinSeq = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"pin_seq");												
								if (!seqHashtable.ContainsKey(propertyTypeID))
								{
									seqHashtable.Add(propertyTypeID,pinSeq);
								}
							}
						}
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForConnector failed to return results due to "+ex.Message);
			}

			return results;
		}

		/// <summary>
		/// Property lookup anchored on one connector type; only the first row is read.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForConnectorType(System.Data.Common.DbConnection connection,string connector_type_id,string propertyTableName,string propertyID,string propertyName,string alternateJoin)
		{
			connector_type_id = sqlValue(connector_type_id);
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string propertyTypeID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string sbQueryStr = string.Empty;

				if(alternateJoin == null || alternateJoin.Length == 0)
				{
					// Same two join forms as the connector lookup, anchored on connector_type;
					// only the first joined row is read.
					sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from connector_type,"+propertyTableName+" where connector_type.connector_type_id = "+connector_type_id+" and connector_type."+propertyID+" = "+propertyTableName+"."+propertyID;
				}
				else
				{
					sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from connector_type,"+propertyTableName+" where connector_type.connector_type_id = "+connector_type_id+" and connector_type."+alternateJoin+" = "+propertyTableName+"."+alternateJoin;
				}

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForConnectorType failed to return results due to "+ex.Message);
			}

			return results;
		}

		/// <summary>
		/// Property lookup anchored on one apparatus; only the first row is read.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForApparatus(System.Data.Common.DbConnection connection,string appar_id,string propertyTableName,string propertyID,string propertyName)
		{
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string propertyTypeID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// apparatus must have a column named propertyID; appar_id is formatted by sqlValue
				// inline.
				string sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from apparatus,"+propertyTableName+" where apparatus.appar_id = "+sqlValue(appar_id)+" and apparatus."+propertyID+" = "+propertyTableName+"."+propertyID;

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForApparatus failed to return results due to "+ex.Message);
			}

			return results;
		}

		/// <summary>
		/// Property lookup anchored on one controller; only the first row is read.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForController(System.Data.Common.DbConnection connection,string controller_id,string propertyTableName,string propertyID,string propertyName)
		{
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string propertyTypeID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// controller must have a column named propertyID; only the first joined row is
				// read.
				string sbQueryStr = "select "+propertyName+","+propertyTableName+"."+propertyID+" from controller,"+propertyTableName+" where controller.controller_id = "+sqlValue(controller_id)+" and controller."+propertyID+" = "+propertyTableName+"."+propertyID;

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
						propertyTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

						if (!results.ContainsKey(propertyTypeID))
							results.Add(propertyTypeID,propertyInfo);
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForController failed to return results due to "+ex.Message);
			}

			return results;
		}

		public static System.Collections.Hashtable getPropertyForCableConfig(System.Data.Common.DbConnection connection,string cable_config_id,string propertyTableName,string propertyID,string propertyName)
		{
			// string.Empty and null give the plain join and leave cable_set_seq out of the select.
			return getPropertyForCableConfig(connection,cable_config_id,propertyTableName,propertyID,propertyName,string.Empty,null);
		}

		/// <summary>
		/// Property lookup anchored on one cable configuration, reading every row. A non-null table
		/// also selects cable_set_seq and records it per property id.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForCableConfig(System.Data.Common.DbConnection connection,string cable_config_id,string propertyTableName,string propertyID,string propertyName,string alternateJoin,System.Collections.Hashtable cableConfigSetSeqHashtable)
		{
			cable_config_id = sqlValue(cable_config_id);
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string propertyTypeID = string.Empty;
			string cableSetSeq = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string sbQueryStr = "select ";

				// cable_set_seq is added to the select only when a table is supplied, so the
				// column is never read when the argument is null.
				if(cableConfigSetSeqHashtable != null)
				{
					sbQueryStr = sbQueryStr + "cable_set_seq, ";
				}

				if(alternateJoin == null || alternateJoin.Length == 0)
				{
					sbQueryStr = sbQueryStr + propertyName+","+propertyTableName+"."+propertyID+" from cable_config,"+propertyTableName+" where cable_config.cable_config_id = "+cable_config_id+" and cable_config."+propertyID+" = "+propertyTableName+"."+propertyID;
				}
				else
				{
					sbQueryStr = sbQueryStr + propertyName+","+propertyTableName+"."+propertyID+" from cable_config,"+propertyTableName+" where cable_config.cable_config_id = "+cable_config_id+" and cable_config."+alternateJoin+" = "+propertyTableName+"."+alternateJoin;
				}

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
							propertyTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

							if (!results.ContainsKey(propertyTypeID))
							{
								results.Add(propertyTypeID,propertyInfo);
							}

							// As in getPropertyForConnector, an id already in the supplied table
							// from an earlier call keeps its old sequence value.
							if(cableConfigSetSeqHashtable != null)
							{
								cableSetSeq = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"cable_set_seq");												
								if (!cableConfigSetSeqHashtable.ContainsKey(propertyTypeID))
								{
									cableConfigSetSeqHashtable.Add(propertyTypeID,cableSetSeq);
								}
							}
						}
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
							propertyTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

							if (!results.ContainsKey(propertyTypeID))
							{
								results.Add(propertyTypeID,propertyInfo);
							}

							if(cableConfigSetSeqHashtable != null)
							{
								cableSetSeq = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"cable_set_seq");												
								if (!cableConfigSetSeqHashtable.ContainsKey(propertyTypeID))
								{
									cableConfigSetSeqHashtable.Add(propertyTypeID,cableSetSeq);
								}
							}
						}
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
							propertyTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

							if (!results.ContainsKey(propertyTypeID))
							{
								results.Add(propertyTypeID,propertyInfo);
							}

							if(cableConfigSetSeqHashtable != null)
							{
								cableSetSeq = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"cable_set_seq");												
								if (!cableConfigSetSeqHashtable.ContainsKey(propertyTypeID))
								{
									cableConfigSetSeqHashtable.Add(propertyTypeID,cableSetSeq);
								}
							}
						}
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForCableConfig failed to return results due to "+ex.Message);
			}

			return results;
		}

		/// <summary>
		/// Overload that collects set_level into a throwaway table the caller never sees.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForCableConfigType(System.Data.Common.DbConnection connection,string cable_config_type_id,string propertyTableName,string propertyID,string propertyName,string additionalCondition)
		{
			// string.Empty selects the join on propertyID; the local table is discarded after the
			// call.
			System.Collections.Hashtable emptyparentIdList = new System.Collections.Hashtable();
			return getPropertyForCableConfigType(connection,cable_config_type_id,propertyTableName,propertyID,propertyName,string.Empty,ref emptyparentIdList,additionalCondition);
		}

		/// <summary>
		/// Property lookup anchored on cable_config_set_type that always selects set_level and
		/// stores it per property id. additionalCondition is appended verbatim after the join, so
		/// it must begin with " and " or be empty.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForCableConfigType(System.Data.Common.DbConnection connection,string cable_config_type_id,string propertyTableName,string propertyID,string propertyName,string alternateJoin,ref System.Collections.Hashtable seqHashTable,string additionalCondition)
		{
			cable_config_type_id = sqlValue(cable_config_type_id);
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string propertyTypeID = string.Empty;
			string seqInfo = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string sbQueryStr = string.Empty;

				if(alternateJoin == null || alternateJoin.Length == 0)
				{
					// additionalCondition is appended with no separator, so " and T.active = 'Y'"
					// becomes part of the WHERE clause as written, while "active = 'Y'" without
					// the leading " and " would run straight into the join text.
					sbQueryStr = "select set_level,"+propertyName+","+propertyTableName+"."+propertyID+" from cable_config_set_type,"+propertyTableName+" where cable_config_set_type.cable_config_set_type_id = "+cable_config_type_id+" and cable_config_set_type."+propertyID+" = "+propertyTableName+"."+propertyID+additionalCondition;
				}
				else
				{
					sbQueryStr = "select set_level,"+propertyName+","+propertyTableName+"."+propertyID+" from cable_config_set_type,"+propertyTableName+" where cable_config_set_type.cable_config_set_type_id = "+cable_config_type_id+" and cable_config_set_type."+alternateJoin+" = "+propertyTableName+"."+alternateJoin+additionalCondition;
				}

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						while(OracleDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
							propertyTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);
							seqInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"set_level");
						
							if (!results.ContainsKey(propertyTypeID))
							{
								results.Add(propertyTypeID,propertyInfo);
								// seqHashTable is not cleared first, so an id present from an
								// earlier call makes Add throw; that is caught, logged and ends
								// the read with the rows gathered so far.
								seqHashTable.Add(propertyTypeID,seqInfo);
							}
						}
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						while(SqlServerDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
							propertyTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);
							seqInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"set_level");

							if (!results.ContainsKey(propertyTypeID))
							{
								results.Add(propertyTypeID,propertyInfo);
								seqHashTable.Add(propertyTypeID,seqInfo);
							}
						}
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						while(OleDbDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
							propertyTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);
							seqInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"set_level");

							if (!results.ContainsKey(propertyTypeID))
							{
								results.Add(propertyTypeID,propertyInfo);
								seqHashTable.Add(propertyTypeID,seqInfo);
							}
						}
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForCableConfigType failed to return results due to "+ex.Message);
			}

			return results;
		}

		/// <summary>
		/// Like getPropertyForGeneric, for strip configuration terminals. An empty property value
		/// falls back to prefix, space, suffix, so prefix "TB" and suffix "12" give "TB 12". When
		/// seqHashTable is given, each id is mapped to itself.
		/// </summary>
		public static System.Collections.Hashtable getPropertyForStripConfigTerm(System.Data.Common.DbConnection connection,string generic_id,string propertyTableName,string propertyID,string propertyName,string alternateJoin,string genericTableName,string genericIDName,System.Collections.Hashtable seqHashTable)
		{
			// Only generic_id is formatted; table and column names are concatenated as given, as
			// in getPropertyForGeneric.
			generic_id = sqlValue(generic_id);
			System.Collections.Hashtable results = new System.Collections.Hashtable();

			string propertyInfo = string.Empty;
			string propertyTypeID = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string sbQueryStr = string.Empty;

				if(alternateJoin == null || alternateJoin.Length == 0)
				{
					// term_cfg_prefix and term_cfg_suffix are always selected without a table
					// prefix, so one of the two joined tables must supply them.
					sbQueryStr = "select term_cfg_prefix,term_cfg_suffix, "+propertyName+","+propertyTableName+"."+propertyID+" from "+genericTableName+","+propertyTableName+" where "+genericTableName+"."+genericIDName+" = "+generic_id+" and "+genericTableName+"."+propertyID+" = "+propertyTableName+"."+propertyID;
				}
				else
				{
					sbQueryStr = "select term_cfg_prefix,term_cfg_suffix,"+propertyName+","+propertyTableName+"."+propertyID+" from "+genericTableName+","+propertyTableName+" where "+genericTableName+"."+genericIDName+" = "+generic_id+" and "+genericTableName+"."+alternateJoin+" = "+propertyTableName+"."+alternateJoin;
				}

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(sbQueryStr,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						while (OracleDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyName);
							if(propertyInfo == null || propertyInfo.Length == 0)
							{
								// When both prefix and suffix read as empty strings, the fallback
								// is a single space, which is no longer empty.
								propertyInfo = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_cfg_prefix")+" "+BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"term_cfg_suffix");
							}
							propertyTypeID = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,propertyID);

							if (!results.ContainsKey(propertyTypeID))
								results.Add(propertyTypeID,propertyInfo);

							if(seqHashTable != null)
							{
								if(!seqHashTable.ContainsKey(propertyTypeID))
								{
									// The id is stored as its own sequence value, so callers that
									// order by this table order by property id.
									seqHashTable.Add(propertyTypeID,propertyTypeID);
								}
							}
						}
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(sbQueryStr,(System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						while (SqlServerDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyName);
							if(propertyInfo == null || propertyInfo.Length == 0)
							{
								propertyInfo = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_cfg_prefix")+" "+BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"term_cfg_suffix");
							}

							propertyTypeID = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,propertyID);

							if (!results.ContainsKey(propertyTypeID))
								results.Add(propertyTypeID,propertyInfo);

							if(seqHashTable != null)
							{

								if(!seqHashTable.ContainsKey(propertyTypeID))
								{
									seqHashTable.Add(propertyTypeID,propertyTypeID);
								}
							}
						}
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(sbQueryStr,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						while (OleDbDataReader.Read())
						{
							propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyName);
							if(propertyInfo == null || propertyInfo.Length == 0)
							{
								propertyInfo = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_cfg_prefix")+" "+BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"term_cfg_suffix");
							}
							propertyTypeID = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,propertyID);

							if (!results.ContainsKey(propertyTypeID))
								results.Add(propertyTypeID,propertyInfo);

							if(seqHashTable != null)
							{
								if(!seqHashTable.ContainsKey(propertyTypeID))
								{
									seqHashTable.Add(propertyTypeID,propertyTypeID);
								}
							}
						}
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPropertyForGeneric failed to return results due to "+ex.Message);
			}

			return results;
		}

		/// <summary>
		/// Returns proj_id for userName, or an empty string. SQL Server reads the project_info
		/// table while Oracle and Access read project.
		/// </summary>
		public static string getProjectForDatabase(System.Data.Common.DbConnection connection,string userName)
		{
			string proj = string.Empty;
			string site = string.Empty;
			string mfrId = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string queryString = string.Empty;

				// Oracle and OLE DB read the project table; only the first row is used, and
				// site_id is read but not returned.
				if (connection is System.Data.OracleClient.OracleConnection)
				{
					queryString = "SELECT proj_name, proj_id, site_id FROM project WHERE  proj_log_name = '"+escapeSqlLiteral(userName)+"' ";

					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						proj = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"proj_id");
						site = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"site_id");					
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					// SQL Server reads project_info instead of project; the filter and columns are
					// the same.
					queryString = "SELECT proj_name, proj_id, site_id FROM project_info WHERE  proj_log_name = '"+escapeSqlLiteral(userName)+"' ";

					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						proj = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"proj_id");
						site = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"site_id");					
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					queryString = "SELECT proj_name, proj_id, site_id FROM project WHERE  proj_log_name = '"+escapeSqlLiteral(userName)+"' ";

					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						proj = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"proj_id");
						site = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"site_id");					
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getProjectForDatabase failed to return results due to "+ex.Message);
			}

			// Empty when no project row matches, when the query fails or when the connection type
			// is none of the three.
			return proj;
		}

		/// <summary>
		/// Returns site_id for userName, with the same per-database table choice as
		/// getProjectForDatabase.
		/// </summary>
		public static string getSiteForDatabase(System.Data.Common.DbConnection connection,string userName)
		{
			string proj = string.Empty;
			string site = string.Empty;
			string mfrId = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				string queryString = string.Empty;

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					queryString = "SELECT proj_name, proj_id, site_id FROM project WHERE  proj_log_name = '"+escapeSqlLiteral(userName)+"' ";

					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString, (System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						proj = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"proj_id");
						site = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"site_id");					
					}

					OracleDataReader.Close();
				}
				else if (connection is System.Data.SqlClient.SqlConnection)
				{
					queryString = "SELECT proj_name, proj_id, site_id FROM project_info WHERE  proj_log_name = '"+escapeSqlLiteral(userName)+"' ";

					System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString, (System.Data.SqlClient.SqlConnection)connection);

					if (SqlServerDataReader.HasRows)
					{
						SqlServerDataReader.Read();
						proj = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"proj_id");
						site = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"site_id");					
					}

					SqlServerDataReader.Close();
				}
				else if (connection is OleDbConnection)
				{
					queryString = "SELECT proj_name, proj_id, site_id FROM project WHERE  proj_log_name = '"+escapeSqlLiteral(userName)+"' ";

					OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

					if (OleDbDataReader.HasRows)
					{
						OleDbDataReader.Read();
						proj = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"proj_id");
						site = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"site_id");					
					}

					OleDbDataReader.Close();
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getSiteForDatabase failed to return results due to "+ex.Message);
			}

			// Same query and table choice as getProjectForDatabase; here proj_id is read but only
			// site_id is returned.
			return site;
		}

		/// <summary>
		/// Returns true when a row with the key exists. An empty key column counts as present
		/// without a query. A failed query is logged and returns false.
		/// </summary>
		public static bool verifyExistenceOfPrimaryKey(System.Data.Common.DbConnection connection,string table,string primaryKeyColumn,string primaryKeyValue)
		{
			// An empty or null column name returns true before the connection is touched, so the
			// connection stays in whatever state it had.
			if(primaryKeyColumn == null || primaryKeyColumn.Length == 0)
			{
				return true;
			}
			else
			{
				try
				{
					if(connection.State.Equals(System.Data.ConnectionState.Closed))
					{
						connection.Open();
					}

					// Selecting the constant 'a' means only the existence of a row matters; table
					// and primaryKeyColumn are concatenated as given, the value goes through
					// sqlValue, so 42 is compared bare and A7 as 'A7'.
					string queryString = "select 'a' from "+table+" where "+primaryKeyColumn+" = "+sqlValue(primaryKeyValue);

					if (connection is System.Data.OracleClient.OracleConnection)
					{
						System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

						if(OracleDataReader.HasRows)
						{
							// The reader is closed before the early return so the connection can
							// run further queries.
							OracleDataReader.Close();
							return true;
						}
						OracleDataReader.Close();
					}
					else if (connection is System.Data.SqlClient.SqlConnection)
					{
						System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

						if(SqlServerDataReader.HasRows)
						{
							SqlServerDataReader.Close();
							return true;
						}
						SqlServerDataReader.Close();
					}
					else if (connection is OleDbConnection)
					{
						OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

						if(OleDbDataReader.HasRows)
						{
							OleDbDataReader.Close();
							return true;
						}
						OleDbDataReader.Close();
					}
				}
				catch (Exception ex)
				{
					TagCheckerTool.BeaconLogger.post("verifyExistenceOfPrimaryKey failed to return results due to "+ex.Message);
				}

				// Reached when no row exists, when the query fails, or when the connection type is
				// none of the three.
				return false;
			}
		}
  
   /// <summary>
   /// Returns cable_category for a default-flagged cable, or an empty string.
   /// </summary>
   public static string getCableCategory(System.Data.Common.DbConnection connection,string cableID)
		{
			// The variable returned holds cable_category; it stays empty when the cable is
			// missing, not default-flagged, or the query fails.
			string udmProjectName = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// cableID is formatted by sqlValue, so the same text serves all three providers.
				string queryString = "select cable_category from cable where def_flg = 'Y' and cable_id = "+sqlValue(cableID);

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						udmProjectName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"cable_category");						
					}
					OracleDataReader.Close();
				}
				else
				{
					// SQL Server and OLE DB share the nested else block; any other connection type
					// reads nothing and returns the empty string.
					if (connection is System.Data.SqlClient.SqlConnection)
					{
						System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

						string projName = string.Empty;
						string siteId = string.Empty;

						if (SqlServerDataReader.HasRows)
						{
							SqlServerDataReader.Read();
							udmProjectName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"cable_category");						
						}

						SqlServerDataReader.Close();
					}
					else if (connection is OleDbConnection)
					{
						OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

						string projName = string.Empty;
						string siteId = string.Empty;

						if (OleDbDataReader.HasRows)
						{
							OleDbDataReader.Read();
							udmProjectName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"cable_category");						
						}

						OleDbDataReader.Close();
					}
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getCableCategory failed to return results due to "+ex.Message);
			}

			return udmProjectName;
		}

  /// <summary>
  /// Returns panel_sub_category for a default-flagged panel, or an empty string. The result can be
  /// passed back to getPanelNamesForCategory.
  /// </summary>
  public static string getPanelCategory(System.Data.Common.DbConnection connection,string panelID)
		{
			string udmProjectName = string.Empty;

			try
			{
				if(connection.State.Equals(System.Data.ConnectionState.Closed))
				{
					connection.Open();
				}

				// panelID is formatted by sqlValue and only default-flagged panels match, the same
				// filter getPanelNamesForCategory applies.
				string queryString = "select panel_sub_category from panel where def_flg = 'Y' and panel_id = "+sqlValue(panelID);

				if (connection is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleDataReader OracleDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery(queryString,(System.Data.OracleClient.OracleConnection)connection);

					if (OracleDataReader.HasRows)
					{
						OracleDataReader.Read();
						udmProjectName = BeaconRCM.DatabaseUtility.DbString(OracleDataReader,"panel_sub_category");						
					}
					OracleDataReader.Close();
				}
				else
				{
					if (connection is System.Data.SqlClient.SqlConnection)
					{
						System.Data.SqlClient.SqlDataReader SqlServerDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_SqlServer(queryString,(System.Data.SqlClient.SqlConnection)connection);

						string projName = string.Empty;
						string siteId = string.Empty;

						if (SqlServerDataReader.HasRows)
						{
							SqlServerDataReader.Read();
							udmProjectName = BeaconRCM.DatabaseUtility.DbString_SqlServer(SqlServerDataReader,"panel_sub_category");						
						}

						SqlServerDataReader.Close();
					}
					else if (connection is OleDbConnection)
					{
						OleDbDataReader OleDbDataReader = BeaconRCM.DatabaseUtility.ExecuteQuery_Access(queryString,(OleDbConnection)connection);

						string projName = string.Empty;
						string siteId = string.Empty;

						if (OleDbDataReader.HasRows)
						{
							OleDbDataReader.Read();
							udmProjectName = BeaconRCM.DatabaseUtility.DbString_Access(OleDbDataReader,"panel_sub_category");						
						}

						OleDbDataReader.Close();
					}
				}
			}
			catch (Exception ex)
			{
				TagCheckerTool.BeaconLogger.post("getPanelCategory failed to return results due to "+ex.Message);
			}

			// The value is panel_sub_category as text, or empty when the panel is missing, not
			// default-flagged, or the query fails.
			return udmProjectName;
		}
	}
}
