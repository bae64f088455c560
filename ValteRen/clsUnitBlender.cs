/*
 * Produces the SQL for merging slave units into master units in an Oracle schema, as lists of
 * named clsQuery objects, and reads the data dictionary through con to decide which tables need
 * queries. The caller sets con, owner, destinationdatabase and clsunitblends. It then calls
 * TableSchemas, because the string overload of TableHasField and IfField throw until that cache is
 * filled, and GenerateListTablesWithUnit, because every other generator walks the two table lists
 * it fills. GenerateListBadPAUParents and the other generators then fill the static query lists,
 * and GenerateListBadPAUParents also runs count queries to pick tables. All state lives in public
 * static fields, so one run at a time shares them, and progress is reported through the Status
 * event.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Windows.Forms;

namespace ValteRen
{
	/// <summary>
	/// Has only static members; every generator reads and writes the shared fields below.
	/// </summary>
	public class clsUnitBlender
	{
		#region Status events ======================================================================
		public delegate void StatusRefreshHandler(string message);
		/// <summary>
		/// Static, so a subscriber stays attached across runs until it is removed through
		/// StatusRefresh.
		/// </summary>
		private static event StatusRefreshHandler statusRefreshHandler = null; // is used to notify others that the log has refreshed
		public static event StatusRefreshHandler StatusRefresh
		{
			add { statusRefreshHandler += value; }
			remove { statusRefreshHandler -= value; }
		}
		/// <summary>
		/// Checks for null first, because the event field is null while nothing is subscribed and
		/// invoking it then would throw NullReferenceException.
		/// </summary>
		protected static void OnStatusRefresh(string message)
		{
			if (statusRefreshHandler != null)
				statusRefreshHandler(message);
		}
		public delegate void StatusHandler(string message);
		/// <summary>
		/// Static like statusRefreshHandler; the generators raise it through OnStatus for each step
		/// and table.
		/// </summary>
		private static event StatusHandler statusHandler = null; // is used to notify others of the progress
		public static event StatusHandler Status
		{
			add { statusHandler += value; }
			remove { statusHandler -= value; }
		}
		/// <summary>
		/// Same null guard as OnStatusRefresh; with no subscriber the messages are dropped.
		/// </summary>
		protected static void OnStatus(string message)
		{
			if (statusHandler != null)
				statusHandler(message);
		}
		#endregion

		/// <summary>
		/// The methods that run SQL cast this to OracleConnection. TableSchemas and ListPrimaryKeys
		/// return quietly for any other type, and GenerateListTablesWithUnit throws.
		/// </summary>
		public static DbConnection con = null;
		/// <summary>
		/// Every table of the owner with all of its columns; IfField and TableHasField(string,
		/// string) search it and throw while it is null or empty.
		/// </summary>
		public static List<clsTableSchema> clstableschemaFull = null;
		/// <summary>
		/// Subset of clstableschemaWithAreaOrUnit holding the same schema objects, restricted to
		/// tables that have a UNIT_ID column.
		/// </summary>
		public static List<clsTableSchema> clstableschemaWithUnit = null;
		/// <summary>
		/// Filled by GenerateListTablesWithUnit; each entry lists only that table's PLANT_ID,
		/// AREA_ID and UNIT_ID columns, not all of its columns.
		/// </summary>
		public static List<clsTableSchema> clstableschemaWithAreaOrUnit = null;
		/// <summary>
		/// The Pre, Post and Rollback lists of each group hold copies of the same SQL that differ
		/// only in their Name.
		/// </summary>
		public static List<clsQuery> clsqueryBadAreaPost = null;
		public static List<clsQuery> clsqueryBadAreaPre = null;
		public static List<clsQuery> clsqueryBadAreaRollback = null;
		public static List<clsQuery> clsqueryBadPlant = null;
		public static List<clsQuery> clsqueryBadUnitPost = null;
		public static List<clsQuery> clsqueryBadUnitPre = null;
		public static List<clsQuery> clsqueryBadUnitRollback = null;
		public static List<clsQuery> clsqueryDisableTriggers = null;
		public static List<clsQuery> clsqueryEnableTriggers = null;
		public static List<clsQuery> clsqueryForUpdatingPost = null;
		public static List<clsQuery> clsqueryForUpdatingPre = null;
		public static List<clsQuery> clsqueryForUpdatingRollback = null;
		/// <summary>
		/// Update statements built from live data by GenerateListBadPAUParents; they carry Modify =
		/// "1" and no DestinationDatabase.
		/// </summary>
		public static List<clsQuery> clsqueryUpdateBadArea = null;
		public static List<clsQuery> clsqueryUpdateBadPlantArea = null;
		public static List<clsTableSchema> clstableschemaPrimaryKeys = null;
		/// <summary>
		/// Input: each blend names a master unit and its slave units, whose nID, nPlantID, nAreaID
		/// and sNumber end up in the generated SQL.
		/// </summary>
		public static List<clsUnitBlend> clsunitblends = null;
		/// <summary>
		/// Copied onto the select queries; the update, trigger and commit queries are built without
		/// it.
		/// </summary>
		public static string destinationdatabase = null;
		/// <summary>
		/// Zero leaves result sets uncapped; a positive n appends " and rownum &lt;= n" to some of
		/// the select queries.
		/// </summary>
		private static int rowlimit = 0; // testing
		/// <summary>
		/// Upper-cased before binding, since the data dictionary is matched on this value;
		/// GenerateListTablesWithUnit calls ToUpper without a null check.
		/// </summary>
		public static string owner = null;

		public static string lastgeneratedxml = "";

		/// <summary>
		/// Clears the connection, owner, target database and most generated lists, but leaves
		/// clstableschemaFull, clstableschemaPrimaryKeys, clsunitblends, the trigger lists and
		/// rowlimit as they were.
		/// </summary>
		public static void Initialize()
		{
			con = null;
			clstableschemaWithAreaOrUnit = null;
			clstableschemaWithUnit = null;
			clsqueryBadAreaPost = null;
			clsqueryBadAreaPre = null;
			clsqueryBadAreaRollback = null;
			clsqueryBadPlant = null;
			clsqueryBadUnitPost = null;
			clsqueryBadUnitPre = null;
			clsqueryBadUnitRollback = null;
			clsqueryForUpdatingPost = null;
			clsqueryForUpdatingPre = null;
			clsqueryForUpdatingRollback = null;
			clsqueryUpdateBadArea = null;
			clsqueryUpdateBadPlantArea = null;
			destinationdatabase = null;
			owner = null;
		}

		/// <summary>
		/// Fills clstableschemaFull with one clsTableSchema per table, whose arraylistFields holds
		/// its column names. It starts from a new empty list, so a failure or a non-Oracle
		/// connection leaves that list empty.
		/// </summary>
		public static void TableSchemas()
		{
			clstableschemaFull = new List<clsTableSchema>();

			try
			{
				DbCommand dbcommand = null;

				string s = "";
				if (con is System.Data.OracleClient.OracleConnection)
				{
					// The order by table_name is required: the loop below starts a new schema
					// whenever the name changes, so unsorted rows would split one table into
					// several entries.
					s = "SELECT table_name,column_name from all_tab_columns where owner = :owner order by table_name,column_name";
					System.Data.OracleClient.OracleCommand oraclecommand = new System.Data.OracleClient.OracleCommand(s, (System.Data.OracleClient.OracleConnection)con);
					// A null owner binds DBNull, so the query matches no rows and the list stays
					// empty.
					oraclecommand.Parameters.AddWithValue("owner", clsUnitBlender.owner == null ? (object)DBNull.Value : clsUnitBlender.owner.ToUpper());
					dbcommand = oraclecommand;
				}
				else
					return; // oops!

				clsTableSchema clstableschema = null;
				string s2 = "";
				DbDataReader dbdatareader = dbcommand.ExecuteReader();
				while (dbdatareader.Read())
				{
					// Example rows (A,X),(A,Y),(B,Z): row one starts A, row two adds Y to A, and
					// row three adds A to the list and starts B.
					if (String.Compare(s2, dbdatareader["table_name"].ToString()) != 0)
					{
						// s2 is empty only before the first row, when clstableschema is still
						// null, so nothing is added on the first change.
						if (!String.IsNullOrEmpty(s2))
							clstableschemaFull.Add(clstableschema);
						clstableschema = new clsTableSchema();
						s2 = dbdatareader["table_name"].ToString();
						clstableschema.sTable = s2;
					}
					clstableschema.arraylistFields.Add(dbdatareader["column_name"].ToString());
				}
				// The table whose rows ended the loop has not been added yet; the null check
				// covers an empty result.
				if (clstableschema != null)
					clstableschemaFull.Add(clstableschema);

				Application.DoEvents();
			}
			catch (Exception e)
			{
				string s = "Could not make schemas - error: " + e.Message;
				// Shows the error to the user and then rethrows it with the message text only, so
				// the caller still sees the failure.
				MessageBox.Show(s);
				throw new Exception(s);
			}
		}

		/// <summary>
		/// Returns a quoted column reference framed by pre_comma and post_comma when the table has
		/// the field, or "" when it does not, so optional columns can be spliced into a select
		/// list. Example: IfField(",", "LINE", "LINE_NUM", "num", "") gives ,"LINE"."LINE_NUM" as
		/// "num". The table is matched case-insensitively, but it is quoted as passed, and Oracle
		/// quoted names are case-sensitive.
		/// </summary>
		public static string IfField(string pre_comma, string table, string field, string alias, string post_comma)
		{
			if (clstableschemaFull == null || clstableschemaFull.Count == 0)
				throw new Exception("IfField - list of schemas needs to be built");
			foreach (clsTableSchema clstableschema in clstableschemaFull)
				if (String.Compare(clstableschema.sTable.ToUpper(), table.ToUpper()) == 0 &&
					clstableschema.HasField(field))
				{
					return
						pre_comma +
						"\"" + table + "\".\"" + field + "\"" +
						(String.IsNullOrEmpty(alias) ? "" : " as \"" + alias + "\"") +
						post_comma;
				}
			return "";
		}

		/// <summary>
		/// Builds clstableschemaPrimaryKeys in the same way as TableSchemas, except that each entry
		/// lists the columns of the table's primary-key constraint (type 'P'), sorted by column
		/// name.
		/// </summary>
		public static void ListPrimaryKeys()
		{
			clstableschemaPrimaryKeys = new List<clsTableSchema>();
			try
			{
				DbCommand dbcommand = null;

				string s = "";
				if (con is System.Data.OracleClient.OracleConnection)
				{
					// The owner filter applies to cols only; cons is tied to it by the equal-owner
					// join.
					s = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'P' and cons.constraint_name = cols.constraint_name and cons.owner = cols.owner and cols.owner = :owner order by cols.table_name,cols.column_name";
					System.Data.OracleClient.OracleCommand oraclecommand = new System.Data.OracleClient.OracleCommand(s, (System.Data.OracleClient.OracleConnection)con);
					oraclecommand.Parameters.AddWithValue("owner", clsUnitBlender.owner == null ? (object)DBNull.Value : clsUnitBlender.owner.ToUpper());
					dbcommand = oraclecommand;
				}
				else
					return; // oops!

				clsTableSchema clstableschema = null;
				string s2 = "";
				DbDataReader dbdatareader = dbcommand.ExecuteReader();
				while (dbdatareader.Read())
				{
					if (String.Compare(s2, dbdatareader["table_name"].ToString()) != 0)
					{
						if (!String.IsNullOrEmpty(s2))
							clstableschemaPrimaryKeys.Add(clstableschema);
						clstableschema = new clsTableSchema();
						s2 = dbdatareader["table_name"].ToString();
						clstableschema.sTable = s2;
					}
					clstableschema.arraylistFields.Add(dbdatareader["column_name"].ToString());
				}
				if (clstableschema != null)
					clstableschemaPrimaryKeys.Add(clstableschema);

				Application.DoEvents();
			}
			catch (Exception e)
			{
				string s = "Could not obtain list of primary keys - error: " + e.Message;
				MessageBox.Show(s);
				throw new Exception(s);
			}
		}

		/// <summary>
		/// Compares the upper-cased names, so "unit_id" matches "UNIT_ID"; it searches only the
		/// columns stored in this schema object.
		/// </summary>
		private static bool TableHasField(clsTableSchema schema, string search)
		{
			foreach (string s in schema.arraylistFields)
				if (String.Compare(s.ToUpper(), search.ToUpper()) == 0)
					return true;
			return false;
		}

		/// <summary>
		/// Same lookup as IfField against clstableschemaFull, but returns a flag; the error text it
		/// throws also names IfField.
		/// </summary>
		private static bool TableHasField(string table, string field)
		{
			if (clstableschemaFull == null || clstableschemaFull.Count == 0)
				throw new Exception("IfField - list of schemas needs to be built");
			foreach (clsTableSchema clstableschema in clstableschemaFull)
				if (String.Compare(clstableschema.sTable.ToUpper(), table.ToUpper()) == 0 &&
					clstableschema.HasField(field))
				{
					return true;
				}
			return false;
		}

		/// <summary>
		/// Reads every PLANT_ID, AREA_ID and UNIT_ID column of the owner's tables, leaving out the
		/// plant master tables, CHANGES_LOG and views, and groups the rows by table. Every table
		/// found goes into clstableschemaWithAreaOrUnit, so a table with only PLANT_ID is included
		/// too. Those that also have UNIT_ID are added to clstableschemaWithUnit as the same
		/// object.
		/// </summary>
		public static void GenerateListTablesWithUnit()
		{
			try
			{
				OnStatus("Begin find tables with Unit_id field");

				string s9 = "";
				// With the debug flag set, the scan is narrowed to a fixed set of table names.
				if (clsGlobal.bDebugUnitBlend)
					s9 = " and (table_name like 'CABLE%' or table_name = 'CALC_PD_PROPERTY_PAU' or table_name like 'COMPONENT%' or table_name like 'ENGINEER%' or table_name = 'PANEL_MFR')"; // for testing
				string owner_upper = owner.ToUpper();
				string s = "select table_name,column_name from all_tab_columns where owner = :owner and (column_name = 'PLANT_ID' or column_name = 'AREA_ID' or column_name = 'UNIT_ID') and table_name <> 'CHANGES_LOG' and table_name <> 'PLANT' and table_name <> 'PLANT_AREA' and table_name <> 'PLANT_AREA_UNIT' and table_name <> 'UNIT_TAG_CONVENTION'" + s9 + " and table_name not in (select view_name from all_views where owner = :owner) order by table_name,column_name";

				// don't list views that have plant_id,area_id, or unit_id fields, since those are plant views

				DbCommand dbcommand = null;
				if (con is System.Data.OracleClient.OracleConnection)
				{
					System.Data.OracleClient.OracleCommand oraclecommand = new System.Data.OracleClient.OracleCommand(s, (System.Data.OracleClient.OracleConnection)con);
					// This method, TableSchemas and ListPrimaryKeys upper-case the owner.
					oraclecommand.Parameters.AddWithValue("owner", owner_upper);
					dbcommand = oraclecommand;
				}
				// all our databases are Oracle, so this is the only choice
				else
					throw new Exception("GenerateListTablesWithUnit - database type not supported");

				// New lists are created before reading, so a failed query leaves them empty rather
				// than holding an earlier run's tables.
				clstableschemaWithAreaOrUnit = new List<clsTableSchema>();
				clstableschemaWithUnit = new List<clsTableSchema>();
				DbDataReader dbdatareader = dbcommand.ExecuteReader();
				clsTableSchema clstableschema = null;
				// Starts as null so that String.Compare differs on the first row; the null check
				// on clstableschema then skips the add.
				string s2 = null;
				while (dbdatareader.Read())
				{
					if (String.Compare(s2, dbdatareader["table_name"].ToString()) != 0)
					{
						if (clstableschema != null)
						{
							clstableschemaWithAreaOrUnit.Add(clstableschema);
							// arraylistFields here holds only the three id columns, so this test
							// works on the filtered list; TableSchemas is not needed for it.
							if (TableHasField(clstableschema, "UNIT_ID"))
								clstableschemaWithUnit.Add(clstableschema);
						}
						s2 = dbdatareader["table_name"].ToString();
						clstableschema = new clsTableSchema();
						clstableschema.sTable = s2;
					}
					clstableschema.arraylistFields.Add(dbdatareader["column_name"].ToString());
				}
				dbdatareader.Close();

				// add the last table
				if (clstableschema != null)
				{
					clstableschemaWithAreaOrUnit.Add(clstableschema);
					if (TableHasField(clstableschema, "UNIT_ID"))
						clstableschemaWithUnit.Add(clstableschema);
				}
			}
			catch (Exception e) { throw new Exception("GenerateListTablesWithUnit - error: " + e.Message); }
		}

		/// <summary>
		/// Runs three checks and returns only their summary queries; the per-table queries go into
		/// the static lists as a side effect. It needs GenerateListTablesWithUnit to have run.
		/// Phase one covers tables with PLANT_ID but no AREA_ID, and phase two tables with PLANT_ID
		/// and AREA_ID but no UNIT_ID. Phase three covers tables with all three columns. Each phase
		/// executes its summary query to choose tables.
		/// </summary>
		public static List<clsQuery> GenerateListBadPAUParents()
		{
			OnStatus("Begin generation of queries to find and update bad PAU fields.");

			// index and last number the update queries per table: for table T the updates are
			// named "... T 1", "... T 2", and so on, and the count restarts at 1 whenever the name
			// prefix changes.
			int index = 1;
			string last = "";

			try
			{
				bool first = true;
				bool first_one = false;
				DbCommand dbcommand = null;
				DbDataReader dbdatareader = null;
				List<clsQuery> querys = new List<clsQuery>();
				string s6 = "";
				string s5 = "";

				clsqueryBadPlant = new List<clsQuery>();
				clsqueryBadAreaPre = new List<clsQuery>();
				clsqueryBadAreaPost = new List<clsQuery>();
				clsqueryBadAreaRollback = new List<clsQuery>();
				clsqueryUpdateBadArea = new List<clsQuery>();
				clsqueryBadUnitPre = new List<clsQuery>();
				clsqueryBadUnitPost = new List<clsQuery>();
				clsqueryBadUnitRollback = new List<clsQuery>();
				clsqueryUpdateBadPlantArea = new List<clsQuery>();

				// counter stays true when no table qualifies, which skips the summary; counter_one
				// puts " union" before every branch after the first.
				bool counter = true;
				bool counter_one = false;
				// With qualifying tables A and B the text becomes: select * from (select * from
				// (select 'A' as t,count(*) as c ...) union (select 'B' ...)) where c > 0 ...
				string s = "select * from (select * from";
				foreach (clsTableSchema clstableschema in clstableschemaWithAreaOrUnit)
				{
					if (TableHasField(clstableschema, "PLANT_ID") && !TableHasField(clstableschema, "AREA_ID"))
					{
						counter = false;
						if (!counter_one)
							counter_one = true;
						else
							s += " union";
						s += " (select '" + clstableschema.sTable + "' as t,count(*) as c from " + clstableschema.sTable + " where plant_id not in (select plant_id from plant))";
					}
				}
				if (!counter)
				{
					// Keeps only tables that have at least one bad row, so the reader below visits
					// just those tables.
					s += ") where c > 0 and t <> 'PLANT' order by t";

					clsQuery querysummary = new clsQuery();
					querysummary.Name = "Summary Bad Plant_ID";
					querysummary.Sql = s;
					querysummary.DestinationDatabase = destinationdatabase;
					querys.Add(querysummary);

					dbcommand = new System.Data.OracleClient.OracleCommand(s, (System.Data.OracleClient.OracleConnection)con);
					dbdatareader = dbcommand.ExecuteReader();
					while (dbdatareader.Read())
					{
						//  create queries to find just the settings which have problems
						string s12 = "select ";
						//  get the primary keys of the table do this - it seems to work and doesn't have to be hardcoded
						first = true;
						// When no key columns come back, phase one creates no query for that
						// table.
						s6 = clsGlobal.PrimaryKeys(dbdatareader["t"].ToString(), con, false);
						if (!String.IsNullOrEmpty(s6))
						{
							s12 += s6;
							s12 += " from \"" + dbdatareader["t"].ToString() + "\"";

							clsQuery querytemp = new clsQuery();
							querytemp.Name = "bad plant_id " + dbdatareader["t"].ToString();
							querytemp.Sql = s12;
							querytemp.DestinationDatabase = destinationdatabase;
							clsqueryBadPlant.Add(querytemp);
							OnStatus("Generated query for orphans on plant_id: " + dbdatareader["t"].ToString());
						}
						Application.DoEvents();
					}
					dbdatareader.Close();
				}

				first = true;
				first_one = false;

				// for the terminations if unit_id exists, then plant_id=plant.plant_id and area_id = plant_area.area_id, by T-handling through the UI, but the settings can be bad
				counter = true;
				counter_one = false;
				s = "select * from (select * from";
				foreach (clsTableSchema clstableschema in clstableschemaWithAreaOrUnit)
				{
					if (TableHasField(clstableschema, "PLANT_ID") && TableHasField(clstableschema, "AREA_ID") && !TableHasField(clstableschema, "UNIT_ID"))
					{
						counter = false;
						if (!counter_one)
							counter_one = true;
						else
							s += " union";
						// The Oracle (+) outer join keeps rows whose area_id has no plant_area
						// row; those rows, and rows whose plant_id differs from their area's
						// plant, are counted.
						s += " (select '" + clstableschema.sTable + "' as t,count(*) as c from \"" + clstableschema.sTable + "\",plant_area where \"" + clstableschema.sTable + "\".area_id = plant_area.area_id (+) and (\"" + clstableschema.sTable + "\".plant_id != plant_area.plant_id or plant_area.area_id is null))";
					}
				}
				if (!counter)
				{
					s += ") where c > 0 and t <> 'PLANT_AREA' order by t";

					clsQuery querysummary = new clsQuery();
					querysummary.Name = "Summary Bad Area Parent";
					querysummary.Sql = s;
					querysummary.DestinationDatabase = destinationdatabase;
					querys.Add(querysummary);

					dbcommand = new System.Data.OracleClient.OracleCommand(s, (System.Data.OracleClient.OracleConnection)con);
					dbdatareader = dbcommand.ExecuteReader();
					while (dbdatareader.Read())
					{

						//  give a query to corect the plant_id in the violating settings
						string s1a = "\"" + dbdatareader["t"].ToString() + "\"";
						//  create queries to find just the settings which have problems
						string s12 = "select ";

						// get the primary keys of the table do this - it seems to work and doesn't have to be hardcoded
						first = true;
						// An empty key list only raises a warning here; the query is still built,
						// starting straight with the id columns.
						s6 = clsGlobal.PrimaryKeys(dbdatareader["t"].ToString(), con, true);
						if (!String.IsNullOrEmpty(s6))
						{
							s6 += ",";
							s12 += s6;
						}
						else
						{
							OnStatus("GenerateListBadPAUParents - Warning: no primary keys not for " + dbdatareader["t"].ToString());
						}

						// When this returns true for PLANT_ID, no rownum cap is added and no
						// update statements are made for the table.
						bool bfirstone = clsGlobal.IsPrimaryKeyField_Blender(dbdatareader["t"].ToString(), "PLANT_ID", con);
						s12 += s1a + ".plant_id as tbl_plant_id," + s1a + ".area_id as tbl_area_id,plant_area.plant_id,plant_area.area_id from " + s1a + ",plant_area where " + s1a + ".area_id = plant_area.area_id(+) and (" + s1a + ".plant_id <> plant_area.plant_id or plant_area.area_id is null)";
						if (rowlimit > 0 && !bfirstone) s12 += " and rownum <= " + rowlimit.ToString();

						clsQuery querytemp = new clsQuery();
						querytemp.Name = "bad area parent pre " + dbdatareader["t"].ToString();
						querytemp.Sql = s12;
						querytemp.DestinationDatabase = destinationdatabase;

						// Each list gets a Clone taken before the next rename, so the three
						// entries carry the names pre, post and final with the same SQL.
						clsqueryBadAreaPre.Add((clsQuery)querytemp.Clone());
						querytemp.Name = "bad area parent post " + dbdatareader["t"].ToString();
						clsqueryBadAreaPost.Add((clsQuery)querytemp.Clone());
						querytemp.Name = "bad area parent final " + dbdatareader["t"].ToString();
						clsqueryBadAreaRollback.Add((clsQuery)querytemp.Clone());

						if (!bfirstone)
						{
							// An inner join, unlike the count above, so rows whose area is missing
							// from plant_area get no update. Grouping gives one row per distinct
							// correct plant and area pair.
							string s15 = "select plant_area.plant_id,plant_area.area_id from " + s1a + ",plant_area where " + s1a + ".area_id = plant_area.area_id and " + s1a + ".plant_id <> plant_area.plant_id group by plant_area.plant_id,plant_area.area_id";
							DbCommand dbcommand2 = new System.Data.OracleClient.OracleCommand(s15, (System.Data.OracleClient.OracleConnection)con);
							DbDataReader dbdatareader2 = dbcommand2.ExecuteReader();
							while (dbdatareader2.Read())
							{
								if (!(dbdatareader2["area_id"] is System.DBNull))
								{
									// Example: area 7 belongs to plant 2 while rows of T say plant
									// 3, which gives: update "T" set plant_id = 2 where area_id =
									// 7 and plant_id <> 2.
									string s16 = "update " + s1a + " set plant_id = " + dbdatareader2["plant_id"].ToString() + " where area_id = " + dbdatareader2["area_id"].ToString() + " and plant_id <> " + dbdatareader2["plant_id"].ToString();
									clsQuery querytemp2 = new clsQuery();
									s5 = "Update bad area parent "+dbdatareader["t"].ToString();
									if (String.Compare(s5, last)==0)
										index++;
									else
									{
										last = s5;
										index = 1;
									}
									querytemp2.Name = s5+ " "+index.ToString();
									querytemp2.Sql = s16;
									// Set only on these generated updates; the select queries
									// leave Modify unset.
									querytemp2.Modify = "1";
									clsqueryUpdateBadArea.Add(querytemp2);
								}

								OnStatus("Generated query for correcting plant_id for area in " + dbdatareader["t"].ToString());
								Application.DoEvents();
							}
							dbdatareader2.Close();
						}
						Application.DoEvents();
					}
				}

				first = true;
				first_one = false;

				// for the units, if unit_id exists, then plant_id=plant.plant_id and area_id = plant_area.area_id, by T-handling through the UI, but the settings can be bad
				// updates can be killiers to the database and get the scripts hung up...
				// it might be more efficient to do this in  chunks so if there are a lot of violating  tables it won't  hang up the database...
				const int limit = 10;
				for (int z = 0; z < clstableschemaWithAreaOrUnit.Count; z += limit)
				{
					counter = true;
					counter_one = false;
					s = "select * from (select * from";
					for (int j = z; j < clstableschemaWithAreaOrUnit.Count && j < z + limit; j++)
					{
						clsTableSchema clstableschema = (clsTableSchema)clstableschemaWithAreaOrUnit[j];
						if (TableHasField(clstableschema, "PLANT_ID") && TableHasField(clstableschema, "AREA_ID") && TableHasField(clstableschema, "UNIT_ID"))
						{
							counter = false;
							if (!counter_one)
								counter_one = true;
							else
								s += " union";
							// Counts rows whose unit_id has no plant_area_unit row, or whose
							// plant_id or area_id differs from the unit's own.
							s += " (select '" + clstableschema.sTable + "' as t,count(*) as c from \"" + clstableschema.sTable + "\",plant_area_unit where \"" + clstableschema.sTable + "\".unit_id = plant_area_unit.unit_id (+) and (\"" + clstableschema.sTable + "\".plant_id <> plant_area_unit.plant_id or \"" + clstableschema.sTable + "\".area_id <> plant_area_unit.area_id or plant_area_unit.unit_id is null))";
						}
					}
					if (!counter)
					{
						s += ") where c > 0 and t <> 'PLANT_AREA_UNIT' order by t";

						clsQuery querytemp = new clsQuery();
						querytemp.Name = "Summary Bad Unit Parent " + (((z / limit) + 1)).ToString();
						querytemp.Sql = s;
						querytemp.DestinationDatabase = destinationdatabase;
						querys.Add(querytemp);

						dbcommand = new System.Data.OracleClient.OracleCommand(s, (System.Data.OracleClient.OracleConnection)con);
						dbdatareader = dbcommand.ExecuteReader();
						while (dbdatareader.Read())
						{

							//  give a query to corect the plant_id in the violating settings
							string s1a = "\"" + dbdatareader["t"].ToString() + "\"";


							//  create queries to find just the settings which have problems
							string s12 = "select ";
							// get the primary keys of the table do this - it seems to work and doesn't have to be hardcoded
							first = true;
							s6 = clsGlobal.PrimaryKeys(dbdatareader["t"].ToString(), con, true);
							if (!String.IsNullOrEmpty(s6))
							{
								s6 += ",";
								s12 += s6;
							}
							else
							{
								OnStatus("GenerateListBadPAUParents - Warning: no primary keys not for " + dbdatareader["t"].ToString());
							}


							// Here the updates and the rownum cap are skipped when either PLANT_ID
							// or AREA_ID gives true.
							bool bfirstone = clsGlobal.IsPrimaryKeyField_Blender(dbdatareader["t"].ToString(), "PLANT_ID", con) || clsGlobal.IsPrimaryKeyField_Blender(dbdatareader["t"].ToString(), "AREA_ID", con);
							s12 += s1a + ".plant_id as tbl_plant_id," + s1a + ".area_id as tbl_area_id," + s1a + ".unit_id as tbl_unit_id,plant_area_unit.plant_id,plant_area_unit.area_id,plant_area_unit.unit_id from " + s1a + ",plant_area_unit where " + s1a + ".unit_id = plant_area_unit.unit_id(+) and (" + s1a + ".plant_id <> plant_area_unit.plant_id or " + s1a + ".area_id <> plant_area_unit.area_id or plant_area_unit.unit_id is null)";
							if (rowlimit > 0 && !bfirstone) s12 += " and rownum <= " + rowlimit.ToString();

							clsQuery querytemp2 = new clsQuery();
							querytemp2.Name = "bad unit parent pre " + dbdatareader["t"].ToString();
							querytemp2.Sql = s12;
							querytemp2.DestinationDatabase = destinationdatabase;

							clsqueryBadUnitPre.Add((clsQuery)querytemp2.Clone());
							querytemp2.Name = "bad unit parent post " + dbdatareader["t"].ToString();
							clsqueryBadUnitPost.Add((clsQuery)querytemp2.Clone());
							querytemp2.Name = "bad unit parent final " + dbdatareader["t"].ToString();
							clsqueryBadUnitRollback.Add((clsQuery)querytemp2.Clone());

							if (!bfirstone)
							{
								string s15 = "select plant_area_unit.plant_id,plant_area_unit.area_id,plant_area_unit.unit_id from " + s1a + ",plant_area_unit where " + s1a + ".unit_id = plant_area_unit.unit_id and (" + s1a + ".plant_id <> plant_area_unit.plant_id or " + s1a + ".area_id <> plant_area_unit.area_id) group by plant_area_unit.plant_id,plant_area_unit.area_id,plant_area_unit.unit_id";
								DbCommand dbcommand2 = new System.Data.OracleClient.OracleCommand(s15, (System.Data.OracleClient.OracleConnection)con);
								DbDataReader dbdatareader2 = dbcommand2.ExecuteReader();
								while (dbdatareader2.Read())
								{
									if (!(dbdatareader2["unit_id"] is System.DBNull))
									{
										// Example: unit 40 sits in plant 2, area 7, which gives:
										// update "T" set plant_id = 2,area_id = 7 where unit_id =
										// 40 and (plant_id <> 2 or area_id <> 7).
										string s16 = "update " + s1a + " set plant_id = " + dbdatareader2["plant_id"].ToString() + ",area_id = " + dbdatareader2["area_id"].ToString() + " where unit_id = " + dbdatareader2["unit_id"].ToString() + " and (plant_id <> " + dbdatareader2["plant_id"].ToString() + " or area_id <> " + dbdatareader2["area_id"].ToString() + ")";
										clsQuery querytemp3 = new clsQuery();
										s5 = "Update bad unit parent " + dbdatareader["t"].ToString();
										if (String.Compare(s5, last) == 0)
											index++;
										else
										{
											last = s5;
											index = 1;
										}
										querytemp3.Name = s5 + " " + index.ToString();
										querytemp3.Sql = s16;
										querytemp3.Modify = "1";
										clsqueryUpdateBadPlantArea.Add(querytemp3);
									}

									OnStatus("Generated query for correcting plant_id and area_id for unit in " + dbdatareader["t"].ToString());
									Application.DoEvents();
								}
								dbdatareader2.Close();
							}
							Application.DoEvents();
						}
					}
					Application.DoEvents();
				}
				// Holds only the summary queries from the three phases, in phase order.
				return querys;
			}
			catch (Exception e) { throw new Exception("GenerateListBadPAUParents - error: " + e.Message); }
		}

		/// <summary>
		/// For each table with UNIT_ID, builds a select of the rows that belong to any master or
		/// slave unit of any blend and stores it three times under the pre, post and final names.
		/// Without blends it returns before creating the lists, so they keep their earlier
		/// contents.
		/// </summary>
		public static void GenerateInSlaveUnits()
		{
			OnStatus("Begin generation of queries to list master-slave records for blending.");

			try
			{
				if (clsunitblends == null || clsunitblends.Count == 0)
					return;

				bool first = true;

				clsqueryForUpdatingPre = new List<clsQuery>();
				clsqueryForUpdatingPost = new List<clsQuery>();
				clsqueryForUpdatingRollback = new List<clsQuery>();

				foreach (clsTableSchema table_schema in clstableschemaWithUnit)
				{
					string s1 = "\"" + table_schema.sTable + "\"";
					string s2 = "(";
					first = true;
					foreach (clsUnitBlend clsunitblend in clsunitblends)
					{
						if (first)
							first = false;
						else
							s2 += " or";

						// Blends {10; slaves 11, 12} and {20; slave 21} give ("T".unit_id = 10 or
						// "T".unit_id = 11 or "T".unit_id = 12 or "T".unit_id = 20 or "T".unit_id
						// = 21).
						s2 += " " + s1 + ".unit_id = " + clsunitblend.clsunitMaster.nID.ToString();
						foreach (clsUnit clsunitslave in clsunitblend.clsunitSlaves)
							s2 += " or " + s1 + ".unit_id = " + clsunitslave.nID.ToString();
					}
					s2 += ")";
					string gottos = clsGlobal.PrimaryKeys(table_schema.sTable, con, true);
					if (!String.IsNullOrEmpty(gottos))
					{
						// The trailing comma is needed because the id columns follow the key
						// columns in the select list.
						gottos += ",";
					}
					else
					{
						OnStatus("GenerateInSlaveUnits - Warning: no primary keys for " + table_schema.sTable);
					}

					string query_for_update = "";
					// Tables with plant and area columns are joined to plant_area_unit and
					// plant_area to show names; this is an inner join, so rows whose unit or area
					// has no master row are not listed.
					if (TableHasField(table_schema.sTable, "PLANT_ID") && TableHasField(table_schema.sTable, "AREA_ID"))
						query_for_update =
							"select " + gottos + s1 + ".plant_id as tbl_plant_id," + s1 + ".area_id as tbl_area_id," + s1 + ".unit_id as tbl_unit_id,plant_area_unit.plant_id,plant_area_unit.area_id,plant_area.area_name,plant_area_unit.unit_name,plant_area_unit.unit_num from " +
							s1 + ",plant_area,plant_area_unit where " + s1 + ".unit_id = plant_area_unit.unit_id and plant_area.area_id = plant_area_unit.area_id and " + s2;
					else
						query_for_update =
							"select " + gottos + s1 + ".unit_id as tbl_unit_id from " +
							s1 + " where " + s2;
					if (rowlimit > 0 && !clsGlobal.IsPrimaryKeyField_Blender(table_schema.sTable, "PLANT_ID", con) && !clsGlobal.IsPrimaryKeyField_Blender(table_schema.sTable, "AREA_ID", con) && !clsGlobal.IsPrimaryKeyField_Blender(table_schema.sTable, "UNITT_ID", con))
						query_for_update += " and rownum <= " + rowlimit.ToString();

					clsQuery querytemp = new clsQuery();
					querytemp.Name = "For update (pre) " + table_schema.sTable;
					querytemp.Sql = query_for_update;
					querytemp.DestinationDatabase = destinationdatabase;

					clsqueryForUpdatingPre.Add((clsQuery)querytemp.Clone());
					querytemp.Name = "For update (post) " + table_schema.sTable;
					clsqueryForUpdatingPost.Add((clsQuery)querytemp.Clone());
					querytemp.Name = "For update (final) " + table_schema.sTable;
					clsqueryForUpdatingRollback.Add((clsQuery)querytemp.Clone());
					
					OnStatus("Generated query for getting records to blend: " + table_schema.sTable);
					Application.DoEvents();
				}
			}
			catch (Exception e) { throw new Exception("GenerateInSlaveUnits - error: " + e.Message); }
		}

		/// <summary>
		/// Makes matching lists of disable and enable statements for each table in
		/// clstableschemaWithAreaOrUnit, in the same order; if that list is null, the trigger lists
		/// keep their earlier values.
		/// </summary>
		public static void GenerateTriggerQueries()
		{
			OnStatus("Begin GenerateTriggerQueries");
			if (clstableschemaWithAreaOrUnit == null)
				return;

			clsqueryDisableTriggers = new List<clsQuery>();
			clsqueryEnableTriggers = new List<clsQuery>();
			foreach (clsTableSchema table_schema in clstableschemaWithAreaOrUnit)
			{
				string s1 = "\"" + table_schema.sTable + "\"";
				string s_disable = "alter table " + s1 + " disable all triggers";
				clsQuery clsquery = new clsQuery();
				clsquery.Name = "disable trigger " + table_schema.sTable;
				clsquery.Sql = s_disable;
				clsqueryDisableTriggers.Add(clsquery);

				string s_enable = "alter table " + s1 + " enable all triggers";
				clsquery = new clsQuery();
				clsquery.Name = "enable trigger " + table_schema.sTable;
				clsquery.Sql = s_enable;
				clsqueryEnableTriggers.Add(clsquery);
			}
		}

		/// <summary>
		/// Returns one update per blend for each table with UNIT_ID, moving the slave units' rows
		/// onto the master. It skips tables for which IsPrimaryKeyField_Blender is true for any of
		/// the three id columns. It needs clsunitblends and clstableschemaFull to be set, or the
		/// loop and TableHasField throw, and the wrapper exception reports the failure.
		/// </summary>
		public static List<clsQuery> GenerateUpdateSlaveUnits()
		{
			OnStatus("Begin generation of queries for blending units");

			try
			{
				List<clsQuery> query_for_update = new List<clsQuery>();

				string s1;
				string s_update;
				foreach (clsTableSchema table_schema in clstableschemaWithUnit)
				{
					if (clsGlobal.IsPrimaryKeyField_Blender(table_schema.sTable, "PLANT_ID", con) ||
						clsGlobal.IsPrimaryKeyField_Blender(table_schema.sTable, "AREA_ID", con) ||
						clsGlobal.IsPrimaryKeyField_Blender(table_schema.sTable, "UNIT_ID", con))
						continue;

					s1 = "\"" + table_schema.sTable + "\"";
					bool first;
					foreach (clsUnitBlend clsunitblend in clsunitblends)
					{
						// first tracks whether a column has already been written to the set list,
						// so that commas go only between assignments.
						first = true;
						s_update = "update " + s1 + " set ";
						if (TableHasField(table_schema.sTable, "PLANT_ID"))
						{
							first = false;
							s_update += "plant_id = " + clsunitblend.clsunitMaster.nPlantID.ToString();
						}
						if (TableHasField(table_schema.sTable, "AREA_ID"))
						{
							if (first)
								first = false;
							else
								s_update += ",";
							s_update += "area_id = " + clsunitblend.clsunitMaster.nAreaID.ToString();
						}
						if (first)
						{
							first = false;
						}
						else
							s_update += ",";
						// Example: master 10 in plant 1, area 5, with slaves 11 and 12 gives:
						// update "T" set plant_id = 1,area_id = 5,unit_id = 10 where ( unit_id =
						// 11 or unit_id = 12), followed by and eng_proj_id = 0 when that column
						// exists.
						s_update += "unit_id = " + clsunitblend.clsunitMaster.nID.ToString() + " where (";
						first = true;
						foreach (clsUnit eunit in clsunitblend.clsunitSlaves)
						{
							if (first)
								first = false;
							else
								s_update += " or";
							s_update += " unit_id = " + eunit.nID.ToString();
						}
						s_update += ")";
						if (TableHasField(table_schema.sTable, "ENG_PROJ_ID"))
							s_update += " and eng_proj_id = 0";

						clsQuery ttupdate = new clsQuery();
						ttupdate.Name = "Blend " + table_schema.sTable + " unit_num " + clsunitblend.clsunitMaster.sNumber;
						ttupdate.Sql = s_update;
						query_for_update.Add(ttupdate);
					}
					OnStatus("Generated updates for blend within " + table_schema.sTable);
					Application.DoEvents();
				}
				return query_for_update;
			}
			catch (Exception e) { throw new Exception("GenerateUpdateSlaveUnits - error: " + e.Message); }
		}

		/// <summary>
		/// Returns four fixed checks, on equipment names, line numbers, loop names and component
		/// names; each lists the values that occur more than once within a single unit name. It
		/// reads none of the schema lists.
		/// </summary>
		public static List<clsQuery> GenerateDuplicates()
		{
			try
			{
				List<clsQuery> clsquerys = new List<clsQuery>();

				// check for equipment duplicated that were found in post-processing
				string s1 = "select * from (select equip_name,unit_name,count(*) as duplicated from equipment,plant_area_unit where equipment.unit_id = plant_area_unit.unit_id group by equip_name,unit_name) where duplicated > 1 order by unit_name,equip_name";
				clsQuery clstemp = new clsQuery();
				clstemp.Name = "Duplicates equipment";
				clstemp.Sql = s1;
				clstemp.DestinationDatabase = destinationdatabase;
				clsquerys.Add(clstemp);

				s1 = "select * from (select line_num,unit_name,count(*) as duplicated from line,plant_area_unit where line.unit_id = plant_area_unit.unit_id group by line_num,unit_name) where duplicated > 1 order by unit_name,line_num";
				clstemp = new clsQuery();
				clstemp.Name = "Duplicates line";
				clstemp.Sql = s1;
				clstemp.DestinationDatabase = destinationdatabase;
				clsquerys.Add(clstemp);

				s1 = "select * from (select loop_name,unit_name,count(*) as duplicated from loop,plant_area_unit where loop.unit_id = plant_area_unit.unit_id group by loop_name,unit_name) where duplicated > 1 order by unit_name,loop_name";
				clstemp = new clsQuery();
				clstemp.Name = "Duplicates loop";
				clstemp.Sql = s1;
				clstemp.DestinationDatabase = destinationdatabase;
				clsquerys.Add(clstemp);

				s1 = "select * from (select cmpnt_name,unit_name,count(*) as duplicated from component,plant_area_unit where component.unit_id = plant_area_unit.unit_id group by cmpnt_name,unit_name) where duplicated > 1 order by unit_name,cmpnt_name";
				clstemp = new clsQuery();
				clstemp.Name = "Duplicates tag";
				clstemp.Sql = s1;
				clstemp.DestinationDatabase = destinationdatabase;
				clsquerys.Add(clstemp);
				return clsquerys;
			}
			catch (Exception e) { throw new Exception("GenerateDuplicates - error: " + e.Message); }
		}

		/// <summary>
		/// Returns a single statement, commit when clsGlobal.bUnitBlendReleaseBuild is set and
		/// rollback otherwise, to close the run's transaction.
		/// </summary>
		public static List<clsQuery> GenerateRollbackCommit()
		{
			List<clsQuery> clsquerys = new List<clsQuery>();

			if (clsGlobal.bUnitBlendReleaseBuild)
			{
				clsQuery clsquery = new clsQuery();
				clsquery.Name = "Commit";
				clsquery.Sql = "commit";
				clsquerys.Add(clsquery);
			}
			else
			{
				clsQuery clsquery = new clsQuery();
				clsquery.Name = "Rollback";
				clsquery.Sql = "rollback";
				clsquerys.Add(clsquery);
			}
			return clsquerys;
		}
	}
}
