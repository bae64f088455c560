/*
 * Reads table and column metadata from Oracle or SQL Server connections, caches some of it, and
 * answers lookups against it. Each clsTableSchema holds one table name and its columns as clsField
 * objects, and the loaders also keep a parallel list of column-name strings. Most static readers
 * run catalogue queries whose rows arrive ordered by table name, and they group consecutive rows
 * into one schema per table. Three static caches hold columns, primary keys and foreign keys, each
 * bound to a connection and owner. The Buffer methods fill these caches, and the matching getters
 * consult them before falling back to a query. The key lists from GetPrimaryKeys let
 * GetTableSchemas mark key fields, and the list-based helpers then search those marked schemas
 * without touching the database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Data.Common;   //DbConnection,DbCommand
using BeaconRCM;


namespace ValteRen
{
    /// <summary>
    /// Holds one table's metadata: sTable names the table and fields holds its columns in the order
    /// they were loaded or inserted. Instances built by the loaders in this class also carry the
    /// same names as strings in arraylistFields. Instances built by hand or by Clone leave that
    /// list empty, which is why the lookups fall back to fields.
    /// </summary>
    public class clsTableSchema
    {
        /// <summary>
        /// Column names as plain strings, appended row by row by GetTableSchemas, GetPrimaryKeys
        /// and the other grouping loaders, in step with fields. HasField searches it
        /// case-insensitively before fields, and GetPrimaryKeysForTable returns its contents as the
        /// key name list.
        /// </summary>
        public System.Collections.ArrayList arraylistFields = new System.Collections.ArrayList();
        public System.Collections.ArrayList arraylistAliases = new System.Collections.ArrayList();
        /// <summary>
        /// Table-level selection flag, written through SetSelected when no field name is given;
        /// Clone does not carry it over.
        /// </summary>
        public Boolean selected = false;

        /// <summary>
        /// Column metadata for this table. FieldIndex, GetTableField and InsertField match names
        /// exactly, while HasField2, SetSelected and the primary-key string builders compare names
        /// in upper case.
        /// </summary>
        public List<clsField> fields = new List<clsField>();
        /// <summary>
        /// Table name exactly as the catalogue returned it or as the caller set it.
        /// GetTableFromList, the static HasField and IsPrimaryKeyField match it case-sensitively,
        /// while GetTableSchema and SetSelected ignore case.
        /// </summary>
        public string sTable = "";


        /// <summary>
        /// Only fields and sTable are copied. The clone's arraylistFields, arraylistAliases and
        /// selected start empty or false, so HasField on a clone looks in fields via HasField2.
        /// </summary>
        public clsTableSchema Clone()
        {
            clsTableSchema ts = new clsTableSchema();
            ts.fields = clsField.CloneList(this.fields);
            ts.sTable = this.sTable;

            return ts;
        }

        /// <summary>
        /// A null input returns null rather than an empty list, so callers can tell "no list" from
        /// "a list with no tables". Each entry goes through Clone, so a null entry in the list
        /// would throw a NullReferenceException.
        /// </summary>
        public static List<clsTableSchema> CloneList(List<clsTableSchema> tableschemas)
        {
            if (tableschemas == null)
                return null;
            List<clsTableSchema> list = new List<clsTableSchema>();
            foreach (clsTableSchema ts in tableschemas)
            {
                list.Add(ts.Clone());
            }
            return list;
        }

        /// <summary>
        /// Inserts field in front of the first field named beforefield, found by the exact-case
        /// FieldIndex; when that name is absent the field is appended. Example: with fields A,B,C
        /// and beforefield "B" the result is A,new,B,C, while "b" finds no match and gives
        /// A,B,C,new.
        /// </summary>
        public void InsertField(clsField field, string beforefield)
        {
            int index = FieldIndex(beforefield);
            if (index < 0)
                fields.Add(field);
            else
                fields.Insert(index, field);
        }

        /// <summary>
        /// Returns the zero-based position of the first field whose sName equals fieldname exactly,
        /// or -1 when none does. The match is case-sensitive, unlike HasField2, so "EMP_ID" and
        /// "emp_id" are different names here. Example: fields X,Y,Y searched for "Y" gives 1.
        /// </summary>
        public int FieldIndex(string fieldname)
        {
            int rv = 0;
            foreach (clsField field in fields)
            {
                if (field.sName == fieldname)
                    return rv;
                rv++;
            }

            return -1;
        }

        /// <summary>
        /// True when the name is found in arraylistFields ignoring case, or otherwise in fields
        /// through HasField2, so both stores are consulted before answering false.
        /// </summary>
        public Boolean HasField(string field)
        {
            // An empty arraylistFields falls back to looking at fields. Clones and hand-built
            // schemas have an empty arraylist, so for them fields is searched instead.
            if (arraylistFields == null || arraylistFields.Count == 0)//This condition is added to handle built query dataset where there is no arraylist
            {
                return HasField2(field);
            }
            for (int i = 0; i < arraylistFields.Count; i++)
            {
                string s = (string)arraylistFields[i];
                // Both sides are upper-cased before comparing, so "Emp_Id" matches a stored
                // "EMP_ID".
                if (string.Compare(s.ToUpper(), field.ToUpper()) == 0)
                    return true;
            }
            // A miss in the string list is checked again against fields, so a field added through
            // InsertField after loading is still found.
            return HasField2(field);
        }

        /// <summary>
        /// Case-insensitive search of fields by sName, returning false for an empty list; a field
        /// whose sName is null would throw on ToUpper here.
        /// </summary>
        public Boolean HasField2(string fieldname)//This function is made because HasField was giving false result if arraylistfields is null
        {
            foreach (clsField field in fields)
            {
                if (field.sName.ToUpper() == fieldname.ToUpper())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when some schema in the list has exactly the name table (case-sensitive) and its
        /// HasField finds the field; null entries are skipped, and a null or empty list gives
        /// false. Several schemas may share a name, so the scan continues past a matching table
        /// that lacks the field.
        /// </summary>
        public static Boolean HasField(List<clsTableSchema> tableschemas, string table, string field)
        {
            if (tableschemas == null || tableschemas.Count == 0)
                return false;
            foreach (clsTableSchema ts in tableschemas)
            {
                if (ts != null && ts.sTable == table && ts.HasField(field))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the parameter through the command's own factory, so one helper serves both Oracle
        /// and SQL Server commands; a null value is sent as DBNull.Value. The name passes through
        /// unchanged, so Oracle callers give bare names that match their :name placeholders, and
        /// SQL Server callers include the @ prefix.
        /// </summary>
        private static void AddParameter(DbCommand cmd, string name, object value)
        {
            DbParameter parameter = cmd.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = (value == null) ? (object)DBNull.Value : value;
            cmd.Parameters.Add(parameter);
        }

        /// <summary>
        /// Convenience overload with no schema list, so it always goes to the database.
        /// </summary>
        public static clsField GetTableField(DbConnection con, string owner, string tablename, string fieldname)
        {
            return GetTableField(null, con, owner, tablename, fieldname);
        }

        /// <summary>
        /// Looks for the field first in the given schema list, by exact table name through
        /// GetTableFromList and exact field name through FieldIndex, and returns that stored
        /// instance when found. Otherwise it queries the catalogue for the single column. If the
        /// query returns no row, the result is a newly constructed clsField whose members were
        /// never set from a row, not null, so callers cannot use null to detect a missing column.
        /// </summary>
        public static clsField GetTableField(List<clsTableSchema> tableschemas, DbConnection con, string owner, string tablename, string fieldname)
        {
            clsField field;

            field = null;
            if (tableschemas != null)
            {
                //See if the tableschemas list has this table and field and if it does
                // use it instead of querying the db.
                clsTableSchema ts = GetTableFromList(tableschemas, tablename);
                if (ts != null)
                {
                    field = ts.GetTableField(fieldname);
                    if (field != null)
                        return field;
                }
            }
            // Created before the query so that a query returning no rows still produces an object
            // to return.
            field = new clsField();

            try
            {
                DbCommand cmd = null;
                string cmd_text;
                DbDataReader cursor;

                // On Oracle, owner, table and column are all upper-cased before binding, because
                // all_tab_columns stores unquoted identifiers in upper case.
                if (con is OracleConnection)
                {
                    cmd_text = "SELECT table_name,column_name,data_type,data_type_mod,data_length,data_precision,data_scale from all_tab_columns where owner = :owner and table_name = :tablename and column_name = :fieldname";

                    cmd = new OracleCommand(cmd_text, (OracleConnection)con);
                    AddParameter(cmd, "owner", owner.ToUpper());
                    AddParameter(cmd, "tablename", tablename.ToUpper());
                    AddParameter(cmd, "fieldname", fieldname.ToUpper());
                    cursor = cmd.ExecuteReader();
                    // One row is expected for a given owner, table and column; if more came back,
                    // each row would overwrite the previous values and the last one would win.
                    while (cursor.Read())
                    {
                        field.sName = cursor["column_name"].ToString();
                        field.data_type = cursor["data_type"].ToString();
                        field.data_type_mod = cursor["data_type_mod"].ToString();
                        // data_precision and data_scale can be null in all_tab_columns, which is
                        // why each catalogue number passes through clsGlobal.ZeroIfNull before the
                        // int cast.
                        field.data_length = (int)clsGlobal.ZeroIfNull(cursor["data_length"]);
                        field.data_precision = (int)clsGlobal.ZeroIfNull(cursor["data_precision"]);
                        field.data_scale = (int)clsGlobal.ZeroIfNull(cursor["data_scale"]);
                    }
                    clsGlobal.CleanUpCursor(cmd, cursor);
                }
                else if (con is SqlConnection)
                {
                    // The SQL Server query reads INFORMATION_SCHEMA.COLUMNS of the connection's
                    // current database, named through con.Database. It filters on table and column
                    // name only, and binds the names as given, without upper-casing.
                    cmd_text = "select table_name, column_name, data_type, character_octet_length,numeric_precision, numeric_scale from " + con.Database + ".INFORMATION_SCHEMA.COLUMNS where table_name=@tablename AND column_name=@fieldname order by table_name";

                    cmd = new SqlCommand(cmd_text, (SqlConnection)con);
                    AddParameter(cmd, "@tablename", tablename);
                    AddParameter(cmd, "@fieldname", fieldname);
                    cursor = cmd.ExecuteReader();
                    while (cursor.Read())
                    {
                        field.sName = cursor["column_name"].ToString();
                        field.data_type = cursor["data_type"].ToString();
                        // INFORMATION_SCHEMA.COLUMNS has no data_type_mod column, so on this path
                        // data_type is stored in both members.
                        field.data_type_mod = cursor["data_type"].ToString();
                        // character_octet_length fills data_length; it is null for non-character
                        // columns, as numeric_precision and numeric_scale are for non-numeric
                        // ones, hence the ZeroIfNullSql wrapping.
                        field.data_length = (int)clsGlobal.ZeroIfNullSql(cursor["character_octet_length"]);
                        field.data_precision = (int)clsGlobal.ZeroIfNullSql(cursor["numeric_precision"]);
                        field.data_scale = (int)clsGlobal.ZeroIfNullSql(cursor["numeric_scale"]);
                    }
                    clsGlobal.CleanUpCursor(cmd, cursor);
                }
                else
                {
                    throw new Exception("clsGlobal::GetTableField() - this type of database is not yet supported.");
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the unsupported-database exception thrown just above,
                // leaves as a plain Exception whose message is this prefix plus the inner message.
                // The original exception type and stack trace are not kept.
                string message = "Error in clsGlobal::GetTableField - " + ex.Message;
                throw new Exception(message);
            }
            return field;
        }

        /// <summary>
        /// Instance lookup by exact name through FieldIndex. It returns the stored clsField itself,
        /// or null when absent, and never touches the database, unlike the static overloads.
        /// </summary>
        public clsField GetTableField(string fieldname)
        {
            int index = FieldIndex(fieldname);
            if (index < 0)
                return null;
            return (fields[index]);
        }

        /// <summary>
        /// Connection the field cache was filled for. GetFields and GetFieldNames use the cache
        /// only when they are called with this same connection object, compared by reference.
        /// </summary>
        public static DbConnection bufferConnectionForFields = null;
        /// <summary>
        /// Owner the field cache was filled for, compared with the caller's owner by ordinal string
        /// equality, so its case must match exactly.
        /// </summary>
        public static string bufferOwnerForFields = null;
        /// <summary>
        /// Map from table name to List&lt;clsField&gt;, filled by BufferFields. Hashtable keys use
        /// the default case-sensitive string comparison, so a lookup needs the table name in the
        /// case the catalogue returned, which on Oracle is normally upper case.
        /// </summary>
        static Hashtable bufferFields = new Hashtable();

        /// <summary>
        /// Replaces the field cache for con and owner. The cache is cleared and rebound before the
        /// query runs, so a failing query can leave it empty or partly filled while already bound
        /// to the new connection. Rows arrive ordered by table name, and each change of table_name
        /// stores the list built so far under the previous table.
        /// </summary>
        public static void BufferFields(DbConnection con, string owner)
        {
            bufferFields.Clear();
            bufferConnectionForFields = con;
            bufferOwnerForFields = owner;

            List<clsField> listFields = new List<clsField>();
            // Stays null until the first row, which keeps the first pass from storing anything.
            string curTable = null;
            try
            {
                DbCommand cmd = null;
                string cmd_text;
                DbDataReader cursor;

                if (con is OracleConnection)
                {
                    cmd_text = "SELECT table_name,column_name,data_type,data_type_mod,data_length,data_precision,data_scale from all_tab_columns where owner = :owner order by table_name";

                    cmd = new OracleCommand(cmd_text, (OracleConnection)con);
                    AddParameter(cmd, "owner", owner.ToUpper());
                    cursor = cmd.ExecuteReader();
                    while (cursor.Read())
                    {
                        string nextTable = cursor["table_name"].ToString();
                        if (curTable == null)
                        {
                            //this is only needed the first time
                            curTable = nextTable;
                        }

                        clsField field = new clsField();
                        field.sName = cursor["column_name"].ToString();
                        field.data_type = cursor["data_type"].ToString();
                        field.data_type_mod = cursor["data_type_mod"].ToString();
                        field.data_length = (int)clsGlobal.ZeroIfNull(cursor["data_length"]);
                        field.data_precision = (int)clsGlobal.ZeroIfNull(cursor["data_precision"]);
                        field.data_scale = (int)clsGlobal.ZeroIfNull(cursor["data_scale"]);

                        // A change of table stores the finished list under the old name before a
                        // new list starts. Example: rows (A,x),(A,y),(B,z) store [x,y] under A
                        // when z arrives, and z begins the next list. Hashtable.Add throws on a
                        // repeated key, so this depends on the ORDER BY keeping each table's rows
                        // together.
                        if (!nextTable.Equals(curTable))
                        {
                            //add the current one to table
                            bufferFields.Add(curTable, listFields);
                            //startup new list
                            listFields = new List<clsField>();
                        }
                        //add current one to list
                        listFields.Add(field);
                        //row becomes the current row
                        curTable = nextTable;
                    }
                    clsGlobal.CleanUpCursor(cmd, cursor);
                }
                else if (con is SqlConnection)
                {
                    // The SQL Server variant reads every column of the current database with no
                    // owner condition; the owner stored above only takes part in later cache-hit
                    // tests.
                    cmd_text = "select table_name, column_name, data_type, character_octet_length,numeric_precision, numeric_scale from " + con.Database + ".INFORMATION_SCHEMA.COLUMNS " + " order by table_name";

                    cmd = new SqlCommand(cmd_text, (SqlConnection)con);
                    cursor = cmd.ExecuteReader();
                    while (cursor.Read())
                    {
                        string nextTable = cursor["table_name"].ToString();
                        if (curTable == null)
                        {
                            //this is only needed the first time
                            curTable = nextTable;
                        }

                        clsField field = new clsField();
                        field.sName = cursor["column_name"].ToString();
                        field.data_type = cursor["data_type"].ToString();
                        field.data_type_mod = cursor["data_type"].ToString();
                        field.data_length = (int)clsGlobal.ZeroIfNullSql(cursor["character_octet_length"]);
                        field.data_precision = (int)clsGlobal.ZeroIfNullSql(cursor["numeric_precision"]);
                        field.data_scale = (int)clsGlobal.ZeroIfNullSql(cursor["numeric_scale"]);

                        if (!nextTable.Equals(curTable))
                        {
                            //add the current one to table
                            bufferFields.Add(curTable, listFields);
                            //startup new list
                            listFields = new List<clsField>();
                        }
                        //add current one to list
                        listFields.Add(field);
                        //row becomes the current row
                        curTable = nextTable;
                    }
                    clsGlobal.CleanUpCursor(cmd, cursor);
                }
                else
                {
                    throw new Exception("clsGlobal::GetFields() - this type of database is not yet supported.");
                }
            }
            catch (Exception ex)
            {
                string message = "Error in clsGlobal::GetFields - " + ex.Message;
                throw new Exception(message);
            }
        }


        /// <summary>
        /// Returns a table's columns. On a cache hit (same connection object, equal owner, exact
        /// table name) the buffered list itself is returned, so changes the caller makes to it are
        /// seen by later hits. Otherwise a query fills a fresh list, which is empty when the table
        /// has no columns or does not exist.
        /// </summary>
        public static List<clsField> GetFields(DbConnection con, string owner, string table)
        {
            if (bufferConnectionForFields == con && bufferOwnerForFields == owner && bufferFields.ContainsKey(table))
            {
                return (List<clsField>)bufferFields[table];
            }
            else
            {
                List<clsField> fields = new List<clsField>();
                try
                {
                    DbCommand cmd = null;
                    string cmd_text;
                    DbDataReader cursor;

                    if (con is OracleConnection)
                    {
                        // On Oracle, views owned by the same owner are excluded, the table name is
                        // upper-cased before binding, and columns come back in alphabetical order
                        // of column_name.
                        cmd_text = "SELECT table_name,column_name,data_type,data_type_mod,data_length,data_precision,data_scale from all_tab_columns where owner = :owner and table_name not in (select view_name from all_views where owner = :owner) and table_name = :tablename order by column_name";

                        cmd = new OracleCommand(cmd_text, (OracleConnection)con);
                        AddParameter(cmd, "owner", owner.ToUpper());
                        AddParameter(cmd, "tablename", table.ToUpper());
                        cursor = cmd.ExecuteReader();
                        while (cursor.Read())
                        {
                            clsField field = new clsField();
                            field.sName = cursor["column_name"].ToString();
                            field.data_type = cursor["data_type"].ToString();
                            field.data_type_mod = cursor["data_type_mod"].ToString();
                            field.data_length = (int)clsGlobal.ZeroIfNull(cursor["data_length"]);
                            field.data_precision = (int)clsGlobal.ZeroIfNull(cursor["data_precision"]);
                            field.data_scale = (int)clsGlobal.ZeroIfNull(cursor["data_scale"]);

                            fields.Add(field);
                        }
                        clsGlobal.CleanUpCursor(cmd, cursor);
                    }
                    else if (con is SqlConnection)
                    {
                        // The SQL Server query does not exclude views and binds the table name
                        // unchanged. Its order by table_name is constant for one table, so column
                        // order is whatever the server returns.
                        cmd_text = "select table_name, column_name, data_type, character_octet_length,numeric_precision, numeric_scale from " + con.Database + ".INFORMATION_SCHEMA.COLUMNS where table_name=@tablename order by table_name";

                        cmd = new SqlCommand(cmd_text, (SqlConnection)con);
                        AddParameter(cmd, "@tablename", table);
                        cursor = cmd.ExecuteReader();
                        while (cursor.Read())
                        {
                            clsField field = new clsField();
                            field.sName = cursor["column_name"].ToString();
                            field.data_type = cursor["data_type"].ToString();
                            field.data_type_mod = cursor["data_type"].ToString();
                            field.data_length = (int)clsGlobal.ZeroIfNullSql(cursor["character_octet_length"]);
                            field.data_precision = (int)clsGlobal.ZeroIfNullSql(cursor["numeric_precision"]);
                            field.data_scale = (int)clsGlobal.ZeroIfNullSql(cursor["numeric_scale"]);

                            fields.Add(field);
                        }
                        clsGlobal.CleanUpCursor(cmd, cursor);
                    }
                    else
                    {
                        throw new Exception("clsGlobal::GetFields() - this type of database is not yet supported.");
                    }
                }
                catch (Exception ex)
                {
                    string message = "Error in clsGlobal::GetFields - " + ex.Message;
                    throw new Exception(message);
                }
                return fields;
            }
        }
        /// <summary>
        /// Does the same lookup as GetFields but returns only the column names as strings. A cache
        /// hit copies the names into a new ArrayList, so, unlike GetFields, the caller never holds
        /// a list shared with the cache.
        /// </summary>
        public static ArrayList GetFieldNames(DbConnection con, string owner, string table)
        {
            ArrayList fieldnames = new ArrayList();
            if (bufferConnectionForFields == con && bufferOwnerForFields == owner && bufferFields.ContainsKey(table))
            {
                foreach (clsField bufferedField in (List<clsField>)bufferFields[table])
                {
                    fieldnames.Add(bufferedField.sName);
                }
                return fieldnames;
            }
            else
            {
                List<clsField> fields = new List<clsField>();
                try
                {
                    DbCommand cmd = null;
                    string cmd_text;
                    DbDataReader cursor;

                    if (con is OracleConnection)
                    {
                        // Same Oracle filtering as GetFields: the owner's views are excluded,
                        // names are upper-cased, and columns come in alphabetical order.
                        cmd_text = "SELECT column_name from all_tab_columns where owner = :owner and table_name not in (select view_name from all_views where owner = :owner) and table_name = :tablename order by column_name";

                        cmd = new OracleCommand(cmd_text, (OracleConnection)con);
                        AddParameter(cmd, "owner", owner.ToUpper());
                        AddParameter(cmd, "tablename", table.ToUpper());
                        cursor = cmd.ExecuteReader();
                        while (cursor.Read())
                        {
                            fieldnames.Add(cursor["column_name"].ToString());
                        }
                        clsGlobal.CleanUpCursor(cmd, cursor);
                    }
                    else if (con is SqlConnection)
                    {
                        cmd_text = "select column_name from " + con.Database + ".INFORMATION_SCHEMA.COLUMNS where table_name=@tablename order by table_name";

                        cmd = new SqlCommand(cmd_text, (SqlConnection)con);
                        AddParameter(cmd, "@tablename", table);
                        cursor = cmd.ExecuteReader();
                        while (cursor.Read())
                        {
                            fieldnames.Add(cursor["column_name"].ToString());
                        }
                        clsGlobal.CleanUpCursor(cmd, cursor);
                    }
                    else
                    {
                        throw new Exception("clsGlobal::GetFieldNames() - this type of database is not yet supported.");
                    }
                }
                catch (Exception ex)
                {
                    string message = "Error in clsGlobal::GetFieldNames - " + ex.Message;
                    throw new Exception(message);
                }
                return fieldnames;
            }
        }

        /// <summary>
        /// Performs the same test as the static HasField, with its arguments in a different order:
        /// exact table name, case-insensitive field name, and null entries skipped.
        /// </summary>
        public static bool IsInFieldList(string table, string field, List<clsTableSchema> fields)
        {
            if (fields == null || fields.Count == 0)
                return false;
            foreach (clsTableSchema tableschema in fields)
            {
                if (tableschema != null && tableschema.sTable == table && tableschema.HasField(field))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the identifier at the start of a statement after stripping leading whitespace.
        /// It first tries a qualified table.field form and then a single word, with each part
        /// optionally wrapped in double quotes. It returns null for null or empty input, or when
        /// the text starts with anything else.
        /// </summary>
        public static string FieldNameAtStatementStart(string statement)
        {
            if (string.IsNullOrEmpty(statement))
                return null;

            string tempstatement = statement.TrimStart();

            // Example: "EMP"."ID" = 5 gives "EMP"."ID", and emp.id+1 gives emp.id. count(*) fails
            // this pattern and gives count from the second one, while (a) matches neither and
            // gives null. Opening and closing quotes are optional independently, so "EMP.ID also
            // matches.
            System.Text.RegularExpressions.Regex beginningregex = new System.Text.RegularExpressions.Regex(@"^""?\w+""?\.""?\w+""?");
            System.Text.RegularExpressions.Match beginningTableFieldName = beginningregex.Match(tempstatement);
            if (beginningTableFieldName.Success)
            {
                return beginningTableFieldName.Captures[0].ToString();
            }
            else
            {
                // Used only when no dotted name leads the text, so a bare column name at the start
                // is still found.
                System.Text.RegularExpressions.Regex beginningregex2 = new System.Text.RegularExpressions.Regex(@"^""?\w+""?");
                System.Text.RegularExpressions.Match beginningFieldName = beginningregex2.Match(tempstatement);
                if (beginningFieldName.Success)
                {
                    return beginningFieldName.Captures[0].ToString();
                }
            }

            return null;
        }


        /// <summary>
        /// Overload that loads every table of the owner without marking primary keys or filtering
        /// tables.
        /// </summary>
        public static List<clsTableSchema> GetTableSchemas(DbConnection con, string owner)
        {
            return GetTableSchemas(con, owner, false, null);
        }

        /// <summary>
        /// Always reloads into a new list, because reload is passed as true; the ref list exists
        /// only to satisfy the full overload.
        /// </summary>
        public static List<clsTableSchema> GetTableSchemas(DbConnection con, string owner, bool markprimarykeys, List<string> tablefilter)
        {
            List<clsTableSchema> schemas = new List<clsTableSchema>();
            return GetTableSchemas(ref schemas, con, owner, markprimarykeys, tablefilter, true);
        }

        /// <summary>
        /// Loads column metadata for the owner's tables into tableschemas, one clsTableSchema per
        /// table, with fields and arraylistFields filled in step. A null connection sets the ref
        /// argument to null and returns null, and a closed connection is opened first. With
        /// markprimarykeys, each field's primarykey flag is set from the key list of
        /// GetPrimaryKeys. tablefilter, when given, restricts the query to the named tables.
        /// </summary>
        public static List<clsTableSchema> GetTableSchemas(ref List<clsTableSchema> tableschemas, DbConnection con, string owner, bool markprimarykeys, List<string> tablefilter, Boolean reload)
        {
            if (con == null)
            {
                tableschemas = null;
                return tableschemas;
            }
            if (con.State.Equals(ConnectionState.Closed))
            {
                con.Open();
            }

            // The connection is opened before this test, so even a call that returns the existing
            // list can change the connection's state.
            if ((!reload) && (tableschemas != null) && (tableschemas.Count > 0))
            {
                return tableschemas;
            }

            // The caller's previous list is replaced here rather than cleared, so other references
            // to it keep their old contents.
            tableschemas = new List<clsTableSchema>();
            List<clsTableSchema> schemapks = null;
            if (markprimarykeys)
            {
                // Loaded before the column query so that each row can be marked as it is read;
                // this costs a separate round trip.
                schemapks = GetPrimaryKeys(con, owner);
            }
            string table_filter = "";
            List<string> filtervalues = new List<string>();
            if (tablefilter != null)
            {
                string tablecolumnstr = "";
                // Only the two supported providers get a column qualifier; any other connection
                // throws later, before the filter text is ever sent.
                string paramprefix = (con is SqlConnection) ? "@" : ":";
                if (con is OracleConnection)
                {
                    tablecolumnstr = "all_tab_columns";
                }
                else if (con is SqlConnection)
                {
                    tablecolumnstr = con.Database + ".INFORMATION_SCHEMA.COLUMNS";
                }
                Boolean first = true;
                // Builds an OR of equality tests with numbered placeholders. Example on Oracle
                // with tablefilter {"emp","Dept"}: table_filter becomes " and
                // (all_tab_columns.table_name = :table0 or all_tab_columns.table_name = :table1)"
                // and filtervalues holds EMP, DEPT. On SQL Server the placeholders are @table0 and
                // @table1. An empty filter list adds no clause, so all tables load.
                foreach (string t in tablefilter)
                {
                    string table = t;
                    if (!first)
                        table_filter += " or ";
                    table_filter += tablecolumnstr + ".table_name = " + paramprefix + "table" + filtervalues.Count;
                    // Values are upper-cased for both providers, which matches Oracle's upper-case
                    // dictionary names; on SQL Server whether "EMP" finds a table named emp
                    // depends on the database collation.
                    filtervalues.Add(table.ToUpper());
                    first = false;
                }
                if (!string.IsNullOrEmpty(table_filter))
                {
                    table_filter = " and (" + table_filter + ")";
                }
            }

            try
            {
                DbCommand cmd = null;
                string cmd_text = null;
                clsTableSchema ts = null;
                string table_name = "";
                DbDataReader cursor = null;

                if (con is OracleConnection)
                {
                    // On Oracle, the owner's views are excluded and rows are sorted by table and
                    // then column, so each table's rows arrive together for the grouping below and
                    // its fields come out in alphabetical order.
                    cmd_text = "SELECT table_name,column_name,data_type,data_type_mod,data_length,data_precision,data_scale from all_tab_columns where owner = :owner and table_name not in (select view_name from all_views where owner = :owner)" + table_filter + " order by table_name,column_name";

                    cmd = new OracleCommand(cmd_text, (OracleConnection)con);
                    AddParameter(cmd, "owner", owner.ToUpper());
                    for (int i = 0; i < filtervalues.Count; i++)
                    {
                        AddParameter(cmd, "table" + i, filtervalues[i]);
                    }
                    ts = null;
                    table_name = "";
                    cursor = cmd.ExecuteReader();
                    while (cursor.Read())
                    {
                        // Grouping: table_name starts as "", so the first row always opens a
                        // schema, and each later change of name appends the finished schema and
                        // opens a new one. Example: rows (DEPT,ID),(DEPT,NAME),(EMP,ID) give DEPT
                        // with ID and NAME, then EMP with ID.
                        if (string.Compare(table_name, cursor["table_name"].ToString()) != 0)
                        {
                            if (ts != null)
                            {
                                tableschemas.Add(ts);
                            }
                            ts = new clsTableSchema();
                            table_name = cursor["table_name"].ToString();
                            ts.sTable = table_name;
                        }
                        ts.arraylistFields.Add(cursor["column_name"].ToString());

                        clsField field = new clsField();
                        field.sName = cursor["column_name"].ToString();
                        if (markprimarykeys && schemapks != null && schemapks.Count > 0)
                        {
                            // IsPrimaryKeyField throws when schemapks is null or empty, so it is
                            // only called when keys were found. Otherwise primarykey stays false.
                            field.primarykey = IsPrimaryKeyField(table_name, field.sName, schemapks);
                        }
                        field.data_type = cursor["data_type"].ToString();
                        field.data_type_mod = cursor["data_type_mod"].ToString();
                        field.data_length = (int)clsGlobal.ZeroIfNull(cursor["data_length"]);
                        field.data_precision = (int)clsGlobal.ZeroIfNull(cursor["data_precision"]);
                        field.data_scale = (int)clsGlobal.ZeroIfNull(cursor["data_scale"]);
                        ts.fields.Add(field);
                    }
                    // The last schema never meets a change of name inside the loop, so it is added
                    // here; an empty result leaves ts null and the list empty.
                    if (ts != null)
                    {
                        tableschemas.Add(ts);
                    }
                    clsGlobal.CleanUpCursor(cmd, cursor);
                }
                else if (con is SqlConnection)
                {
                    // SQL Server sorts by table_name only, so the column order within a table is
                    // whatever the server returns, and no owner condition is applied.
                    cmd_text = "select table_name, column_name, data_type, character_octet_length,numeric_precision, numeric_scale from " + con.Database + ".INFORMATION_SCHEMA.COLUMNS" + table_filter + " order by table_name";

                    cmd = new SqlCommand(cmd_text, (SqlConnection)con);
                    for (int i = 0; i < filtervalues.Count; i++)
                    {
                        AddParameter(cmd, "@table" + i, filtervalues[i]);
                    }
                    ts = null;
                    table_name = "";

                    cursor = cmd.ExecuteReader();
                    try
                    {
                        while (cursor.Read())
                        {
                            if (string.Compare(table_name, cursor["table_name"].ToString()) != 0)
                            {
                                if (ts != null)
                                {
                                    tableschemas.Add(ts);
                                }
                                ts = new clsTableSchema();
                                table_name = cursor["table_name"].ToString();
                                ts.sTable = table_name;
                            }
                            ts.arraylistFields.Add(cursor["column_name"].ToString());

                            clsField field = new clsField();
                            field.sName = cursor["column_name"].ToString();
                            if (markprimarykeys && schemapks != null && schemapks.Count > 0)
                            {
                                field.primarykey = IsPrimaryKeyField(table_name, field.sName, schemapks);
                            }
                            field.data_type = cursor["data_type"].ToString();
                            field.data_type_mod = cursor["data_type"].ToString();
                            field.data_length = (int)clsGlobal.ZeroIfNullSql(cursor["character_octet_length"]);
                            field.data_precision = (int)clsGlobal.ZeroIfNullSql(cursor["numeric_precision"]);
                            field.data_scale = (int)clsGlobal.ZeroIfNullSql(cursor["numeric_scale"]);
                            ts.fields.Add(field);
                        }
                        if (ts != null)
                        {
                            tableschemas.Add(ts);
                        }
                        clsGlobal.CleanUpCursor(cmd, cursor);
                    }
                    catch (Exception _ex)
                    {
                        // A read failure on SQL Server closes the reader and is passed on to the
                        // catch below.
                        cursor.Close();
                        throw;
                    }
                }
                else
                {
                    throw new Exception("clsGlobal::GetTableSchemas() - this type of database is not yet supported.");
                }

            }
            catch (Exception ex)
            {
                string message = "Error - clsGlobal::GetTableSchemas could not get schemas list - " + ex.Message;
                // Every failure is rethrown with this message, as the other readers do. The ref
                // argument can still hold a partly filled list.
                throw new Exception(message);
            }
            return tableschemas;
        }

        /// <summary>
        /// Case-insensitive name lookup that returns the first matching schema, or null when there
        /// is none or the list is null.
        /// </summary>
        public static clsTableSchema GetTableSchema(List<clsTableSchema> tableschemas, string table)
        {
            if (tableschemas == null)
                return null;
            foreach (clsTableSchema ts in tableschemas)
            {
                if (ts.sTable.ToUpper() == table.ToUpper())
                    return ts;
            }

            return null;
        }

        /// <summary>
        /// Exact, case-sensitive counterpart of GetTableSchema. GetTableField relies on it, so for
        /// a list loaded from Oracle the table name must normally be given in upper case.
        /// </summary>
        public static clsTableSchema GetTableFromList(List<clsTableSchema> tableschemas, string table) 
        {
            if (tableschemas == null)
                return null;
            foreach (clsTableSchema ts in tableschemas)
            {
                if (ts.sTable == table)
                   return ts;
            }

            return null;
        }


        /// <summary>
        /// Loads the key list only when it is still null or reload is set, so repeated calls reuse
        /// the list the caller already holds. An empty list counts as loaded and is not refreshed
        /// unless reload is set.
        /// </summary>
        public static void LoadPrimaryKeys(ref List<clsTableSchema> primarykeys, Boolean reload, DbConnection connection, string owner)
        {
            if(primarykeys == null || reload)
                primarykeys = clsTableSchema.GetPrimaryKeys(connection, owner);
        }
          /// <summary>
          /// Same as the overload above, with the key query run inside the given transaction.
          /// </summary>
          public static void LoadPrimaryKeys(ref List<clsTableSchema> primarykeys, Boolean reload, DbConnection connection, string owner, DbTransaction transaction)
        {
            if(primarykeys == null || reload)
                primarykeys = clsTableSchema.GetPrimaryKeys(connection, owner, transaction);
        }

        /// <summary>
        /// Overload with no transaction.
        /// </summary>
        public static List<clsTableSchema> GetPrimaryKeys(DbConnection con, string owner)
        {
            return GetPrimaryKeys(con, owner, null);
        }

        /// <summary>
        /// Returns one clsTableSchema per table that has a primary key, holding one field per row
        /// of the column_name result, with primarykey set on each field. The same names go into
        /// arraylistFields so that IsPrimaryKeyField can match them through HasField. Rows are
        /// grouped by change of table name, as in GetTableSchemas. Any connection other than Oracle
        /// or SQL Server gets null instead of an exception.
        /// </summary>
        public static List<clsTableSchema> GetPrimaryKeys(DbConnection con, string owner, DbTransaction transaction)
        {
            List<clsTableSchema> tableschemas = new List<clsTableSchema>();
            try
            {
                DbCommand cmd = null;
                string cmd_text;
                if (con is OracleConnection)
                {
                    cmd_text = string.Empty;
                    // With an owner, constraints and columns are also joined on owner and limited
                    // to it. Without one, key constraints from every visible owner are read,
                    // joined on constraint name only.
                    if (owner != null && owner.Length > 0)
                    {
                        cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'P' and cons.constraint_name = cols.constraint_name and cons.owner = cols.owner and cols.owner = :owner order by cols.table_name,cols.column_name";
                    }
                    else
                    {
                        cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'P' and cons.constraint_name = cols.constraint_name order by cols.table_name,cols.column_name";
                    }
                    // When a transaction is given it is attached to the command, so the query runs
                    // inside the caller's transaction.
                    if (transaction == null) 
                        cmd = new OracleCommand(cmd_text, (OracleConnection)con);
                    else
                        cmd = new OracleCommand(cmd_text, (OracleConnection)con, (OracleTransaction)transaction);
                    if (owner != null && owner.Length > 0)
                        AddParameter(cmd, "owner", owner.ToUpper());
                }
                else if (con is SqlConnection)
                {
                    cmd_text = string.Empty;
                    // The SQL Server query reads table_constraints of the current database,
                    // filtering only on constraint_type, and returns constraint_name under the
                    // column_name alias that the shared loop below reads.
                    cmd_text = "select constraint_name as column_name, table_name from [" + con.Database + "].information_schema.table_constraints where constraint_type='PRIMARY KEY'";
                    if (transaction == null) 
                        cmd = new SqlCommand(cmd_text, (SqlConnection)con);
                    else
                        cmd = new SqlCommand(cmd_text, (SqlConnection)con, (SqlTransaction)transaction);
                }
                else
                {
                    return null;
                }
                clsTableSchema ts = null;
                string table_name = "";

                // Shared reading loop for both providers, using the same
                // group-by-change-of-table-name pattern as GetTableSchemas.
                DbDataReader cursor = cmd.ExecuteReader();
                while (cursor.Read())
                {
                    if (string.Compare(table_name, cursor["table_name"].ToString()) != 0)
                    {
                        if (ts != null)
                        {
                            tableschemas.Add(ts);
                        }
                        ts = new clsTableSchema();
                        table_name = cursor["table_name"].ToString();
                        ts.sTable = table_name;
                    }
                    ts.arraylistFields.Add(cursor["column_name"].ToString());
                    clsField field = new clsField();
                    field.sName = cursor["column_name"].ToString();
                    field.primarykey = true;
                    ts.fields.Add(field);
                }
                if (ts != null)
                {
                    tableschemas.Add(ts);
                }
                clsGlobal.CleanUpCursor(cmd, cursor);
            }
            catch (Exception ex)
            {
                string msg = "Error in clsGlobal::GetPrimaryKeys - " + ex.Message;
                throw new Exception(msg);

            }
            return tableschemas;
        }
        /// <summary>
        /// Overload with no transaction.
        /// </summary>
        public static ArrayList GetPrimaryKeysForTable(DbConnection con, string owner, string tableName)
        {
            return GetPrimaryKeysForTable(con, owner, tableName, null);
        }

        /// <summary>
        /// Returns the key column names of one table as strings. A few table names are answered
        /// from fixed lists before any cache or query, compared ignoring case. Next, the
        /// primary-key cache is used when it was filled for the same connection and owner and holds
        /// the exact table name. Otherwise the catalogue is queried with the table name
        /// upper-cased.
        /// </summary>
        public static ArrayList GetPrimaryKeysForTable(DbConnection con, string owner, string tableName, DbTransaction transaction)
        {
            //handling pd_general because it doesn't have a pk
            ArrayList primarykeys = new ArrayList();
          

            // Fixed answers with no database access: PD_GENERAL gives CMPNT_ID, CASE_ID, LINE_ID
            // and PD_NOT_ASSIGN gives CMPNT_ID, CASE_ID, in that order. Because of ToUpper,
            // "pd_general" matches too.
            if (tableName.ToUpper().Equals("PD_GENERAL") || tableName.ToUpper().Equals("PD_NOT_ASSIGN"))
            {
                primarykeys.Add("CMPNT_ID");
                primarykeys.Add("CASE_ID");
                if (tableName.ToUpper().Equals("PD_GENERAL"))
                {
                    primarykeys.Add("LINE_ID");
                }
                return primarykeys;
            }
                //handling crosstab because it doesn't exist in DB, it's a temp table created dynamically
            else if (tableName.ToUpper().Equals("CROSSTAB"))
            {
                return primarykeys;
            }

            // A cache hit needs the cached connection to equal con, the cached owner to equal
            // owner exactly, and the table key to match in case. The names are copied from the
            // cached schema's fields into a new ArrayList.
            if (//buffered
                bufferConnectionForPrimaryKeys != null &&
                bufferConnectionForPrimaryKeys.Equals(con) &&
                bufferOwnerForPrimaryKeys.Equals(owner) &&
                bufferPrimaryKeys.ContainsKey(tableName))
            {
                ArrayList fields = new ArrayList();
                foreach (clsField f in ((clsTableSchema)bufferPrimaryKeys[tableName]).fields)
                {
                    clsField field = (clsField)f;
                    fields.Add(field.sName);
                }
                return fields;
            }
            else
            {
                try
                {
                    DbCommand cmd = null;
                    string cmd_text;
                    if (con is OracleConnection)
                    {
                        cmd_text = string.Empty;
                        // Uses the same Oracle owner branches as GetPrimaryKeys, plus a condition
                        // on the upper-cased table name.
                        if (!string.IsNullOrEmpty(owner))
                        {
                            cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'P' and cons.constraint_name = cols.constraint_name and cons.owner = cols.owner and cols.owner = :owner and cols.table_name = :tablename order by cols.table_name,cols.column_name";
                        }
                        else
                        {
                            cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'P' and cons.constraint_name = cols.constraint_name and cols.table_name = :tablename order by cols.table_name,cols.column_name";
                        }
                        if (transaction == null) 
                            cmd = new OracleCommand(cmd_text, (OracleConnection)con);
                        else
                           cmd = new OracleCommand(cmd_text, (OracleConnection)con, (OracleTransaction)transaction);
                        if (!string.IsNullOrEmpty(owner))
                            AddParameter(cmd, "owner", owner.ToUpper());
                        AddParameter(cmd, "tablename", tableName.ToUpper());
                    }
                    else if (con is SqlConnection)
                    {
                        cmd_text = string.Empty;
						// On SQL Server, any non-null owner, even an empty one, selects the query
						// that also filters on A.CONSTRAINT_SCHEMA with the owner upper-cased. The
						// Oracle branch tests IsNullOrEmpty instead.
						if (owner != null)
                        {
                            cmd_text = "SELECT A.TABLE_NAME, B.COLUMN_NAME " +
				"FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS A, " +
				" INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE B " +
				"WHERE CONSTRAINT_TYPE = 'PRIMARY KEY' " +
				"AND " +
				" A.CONSTRAINT_NAME = B.CONSTRAINT_NAME " +
				"AND " +
				" A.CONSTRAINT_SCHEMA = @owner AND A.TABLE_NAME= @tablename ORDER BY A.TABLE_NAME";
                        }
                        else
                        {
                            cmd_text = "SELECT A.TABLE_NAME, B.COLUMN_NAME " +
				"FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS A, " +
				" INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE B " +
				"WHERE CONSTRAINT_TYPE = 'PRIMARY KEY' " +
				"AND " +
				" A.CONSTRAINT_NAME = B.CONSTRAINT_NAME " +
				"AND A.TABLE_NAME= @tablename ORDER BY A.TABLE_NAME";
                        }
                        if (transaction == null) 
                            cmd = new SqlCommand(cmd_text, (SqlConnection)con);
                        else
                            cmd = new SqlCommand(cmd_text, (SqlConnection)con, (SqlTransaction)transaction);
                        if (owner != null)
                            AddParameter(cmd, "@owner", owner.ToUpper());
                        AddParameter(cmd, "@tablename", tableName.ToUpper());
                    }
                    else
                    {
                        throw new Exception("clsGlobal::GetPrimaryKeys() - this type of database is not yet supported.");
                    }
                    clsTableSchema ts = null;
                    string table_name = "";

                    DbDataReader cursor = cmd.ExecuteReader();

                   

                    while (cursor.Read())
                    {
                        if (string.Compare(table_name, cursor["table_name"].ToString()) != 0)
                        {
                            if (ts != null)
                            {
                                primarykeys.Add(ts);
                            }
                            ts = new clsTableSchema();
                            table_name = cursor["table_name"].ToString();
                            ts.sTable = table_name;
                        }
                        // Repeated column names are skipped, so each name enters arraylistFields
                        // only once.
                        if (!ts.arraylistFields.Contains(cursor["column_name"].ToString()))
                        {
                            ts.arraylistFields.Add(cursor["column_name"].ToString());
                        }
                        clsField field = new clsField();
                        field.sName = cursor["column_name"].ToString();
                        if (!ts.fields.Contains(field))
                        {
                            ts.fields.Add(field);
                        }
                    }
                    if (ts != null)
                    {
                        // The returned names are those collected in the schema read last; the
                        // table condition in every query ties that schema to the requested table,
                        // and no rows give an empty list.
                        primarykeys.AddRange(ts.arraylistFields);
                    }
                    clsGlobal.CleanUpCursor(cmd, cursor);
                }
                catch (Exception ex)
                {
                    string msg = "Error in clsGlobal::GetPrimaryKeys - " + ex.Message;
                    throw new Exception(msg);
                }
                return primarykeys;
            }
        }

        /// <summary>
        /// Builds a comma-separated list of quoted, upper-cased table and column pairs for the
        /// fields marked primarykey in the schema named tableName (matched ignoring case). Example:
        /// table "emp" with ID and SEQ marked gives "EMP"."ID","EMP"."SEQ". Returns null for a null
        /// list or empty name, and "" both when no schema matches and when the match has no marked
        /// field.
        /// </summary>
        public static string GetPrimaryKeysForTable(List<clsTableSchema> tableschemawithmarkedprimarykeys, string tableName)
        {
            if (tableschemawithmarkedprimarykeys == null || (string.IsNullOrEmpty(tableName)))
                return null;
            foreach (clsTableSchema ts in tableschemawithmarkedprimarykeys)
            {
                if (ts.sTable.ToUpper() == tableName.ToUpper())
                {
                    string primarykeys = "";
                    Boolean first = true;
                    foreach (clsField field in ts.fields)
                    {
                        if (field.primarykey)
                        {
                            if (!first)
                                primarykeys += ",";
                            // The table prefix is taken from the tableName argument, upper-cased,
                            // not from the schema's stored sTable.
                            primarykeys += "\"" + tableName.ToUpper() + "\".\"" + field.sName.ToUpper() + "\"";
                            first = false;
                        }
                    }
                    return primarykeys;
                }
            }
            return "";
            
        }

        /// <summary>
        /// Selects the same fields as the string version but returns their upper-cased names as a
        /// list. Here a missing table gives null, while a table with no marked field gives an empty
        /// list.
        /// </summary>
        public static List<string> GetPrimaryKeysForTable2(List<clsTableSchema> tableschemawithmarkedprimarykeys, string tableName)
        {
            if (tableschemawithmarkedprimarykeys == null || (string.IsNullOrEmpty(tableName)))
                return null;
            foreach (clsTableSchema ts in tableschemawithmarkedprimarykeys)
            {
                if (ts.sTable.ToUpper() == tableName.ToUpper())
                {
                    List<string> primarykeys = new List<string>();
                    foreach (clsField field in ts.fields)
                    {
                        if (field.primarykey)
                        {
                            primarykeys.Add(field.sName.ToUpper());
                        }
                    }
                    return primarykeys;
                }
            }
            return null;
        }

        /// <summary>
        /// Connection the primary-key cache was filled for; BufferPrimaryKeys sets it, and the
        /// cached getters compare against it with Equals.
        /// </summary>
        private static DbConnection bufferConnectionForPrimaryKeys = null;
        private static string bufferOwnerForPrimaryKeys = null;
        /// <summary>
        /// Map from table name to a clsTableSchema of its key columns, filled only by
        /// BufferPrimaryKeys and only on Oracle connections.
        /// </summary>
        static Hashtable bufferPrimaryKeys = new Hashtable();

        /// <summary>
        /// Connection and owner binding for the foreign-key cache, set by BufferForeignKeys and
        /// tested by GetForeignKeysForTable.
        /// </summary>
        private static DbConnection bufferConnectionForForeignKeys = null;
        private static string bufferOwnerForForeignKeys = null;
        /// <summary>
        /// Map from table name to a clsTableSchema listing the columns of that table that take part
        /// in any foreign-key constraint.
        /// </summary>
        static Hashtable bufferForeignKeys = new Hashtable();

        /// <summary>
        /// Refills the primary-key cache for con and owner with one schema per table. Binding and
        /// clearing happen first, so a non-Oracle connection returns with an empty cache still
        /// bound to con, and every later lookup misses and queries. The fields stored here carry
        /// names only; primarykey is not set on them.
        /// </summary>
        public static void BufferPrimaryKeys(DbConnection con, string owner)
        {
            bufferConnectionForPrimaryKeys = con;
            bufferOwnerForPrimaryKeys = owner;
            bufferPrimaryKeys.Clear();

            List<clsTableSchema> tableschemas = new List<clsTableSchema>();
            try
            {
                DbCommand cmd = null;
                string cmd_text;
                if (con is OracleConnection)
                {
                    cmd_text = string.Empty;
                    // With an owner, only that owner's key constraints are read; without one,
                    // constraints from every visible owner go into the cache.
                    if (!string.IsNullOrEmpty(owner))
                    {
                        cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'P' and cons.constraint_name = cols.constraint_name and cons.owner = cols.owner and cols.owner = :owner order by cols.table_name,cols.column_name";
                    }
                    else
                    {
                        cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'P' and cons.constraint_name = cols.constraint_name order by cols.table_name,cols.column_name";
                    }
                    cmd = new OracleCommand(cmd_text, (OracleConnection)con);
                    if (!string.IsNullOrEmpty(owner))
                        AddParameter(cmd, "owner", owner.ToUpper());
                }
                else
                {
                    return;
                }
                clsTableSchema ts = null;
                string table_name = "";

                DbDataReader cursor = cmd.ExecuteReader();
                while (cursor.Read())
                {
                    // On each change of table name, the finished schema is stored under the
                    // previous table_name before that variable is overwritten with the new name.
                    if (string.Compare(table_name, cursor["table_name"].ToString()) != 0)
                    {
                        if (ts != null)
                        {
                            tableschemas.Add(ts);
                            bufferPrimaryKeys.Add(table_name, ts);
                        }
                        ts = new clsTableSchema();
                        table_name = cursor["table_name"].ToString();
                        ts.sTable = table_name;
                    }
                    ts.arraylistFields.Add(cursor["column_name"].ToString());
                    clsField field = new clsField();
                    field.sName = cursor["column_name"].ToString();
                    ts.fields.Add(field);
                }
                if (ts != null)
                {
                    tableschemas.Add(ts);
                    // Stores the last schema, which the loop never reaches; the ContainsKey test
                    // keeps Hashtable.Add from throwing on a name that is already present.
                    if (!bufferPrimaryKeys.ContainsKey(table_name))
                    {
                        bufferPrimaryKeys.Add(table_name, ts);
                    }
                }
                clsGlobal.CleanUpCursor(cmd, cursor);
            }
            catch (Exception ex)
            {
                string msg = "Error in clsGlobal::GetPrimaryKeys - " + ex.Message;
                throw new Exception(msg);

            }
        }

        /// <summary>
        /// Refills the foreign-key cache for con and owner in the same way as BufferPrimaryKeys.
        /// For each table it stores the columns that belong to any foreign-key constraint. A
        /// non-Oracle connection returns with the cache empty but bound.
        /// </summary>
        public static void BufferForeignKeys(DbConnection con, string owner)
        {
            bufferConnectionForForeignKeys = con;
            bufferOwnerForForeignKeys = owner;
            bufferForeignKeys.Clear();

            List<clsTableSchema> tableschemas = new List<clsTableSchema>();
            try
            {
                DbCommand cmd = null;
                string cmd_text;
                if (con is OracleConnection)
                {
                    cmd_text = string.Empty;
                    if (!string.IsNullOrEmpty(owner))
                    {
                        // Constraint type 'R' selects referential (foreign-key) constraints, and
                        // all_cons_columns then lists the referencing columns in the child table.
                        cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'R' and cons.constraint_name = cols.constraint_name and cons.owner = cols.owner and cols.owner = :owner order by cols.table_name,cols.column_name";
                    }
                    else
                    {
                        cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'R' and cons.constraint_name = cols.constraint_name order by cols.table_name,cols.column_name";
                    }
                    cmd = new OracleCommand(cmd_text, (OracleConnection)con);
                    if (!string.IsNullOrEmpty(owner))
                        AddParameter(cmd, "owner", owner.ToUpper());
                }
                else
                {
                    return;
                }
                clsTableSchema ts = null;
                string table_name = "";

                DbDataReader cursor = cmd.ExecuteReader();
                while (cursor.Read())
                {
                    if (string.Compare(table_name, cursor["table_name"].ToString()) != 0)
                    {
                        if (ts != null)
                        {
                            tableschemas.Add(ts);
                            bufferForeignKeys.Add(table_name, ts);
                        }
                        ts = new clsTableSchema();
                        table_name = cursor["table_name"].ToString();
                        ts.sTable = table_name;
                    }
                    ts.arraylistFields.Add(cursor["column_name"].ToString());
                    clsField field = new clsField();
                    field.sName = cursor["column_name"].ToString();
                    ts.fields.Add(field);
                }
                if (ts != null)
                {
                    tableschemas.Add(ts);
                    if (!bufferForeignKeys.ContainsKey(table_name))
                    {
                        bufferForeignKeys.Add(table_name, ts);
                    }
                }
                clsGlobal.CleanUpCursor(cmd, cursor);
            }
            catch (Exception ex)
            {
                string msg = "Error in clsGlobal::BufferForeignKeys - " + ex.Message;
                throw new Exception(msg);
            }
        }


        /// <summary>
        /// Returns the key columns of one table as a list of schemas, or null when tableName is
        /// empty or the connection is not Oracle. On a miss the query result is grouped per table,
        /// and no key rows give an empty list.
        /// </summary>
        public static List<clsTableSchema> GetPrimaryKeysForTable2(DbConnection con, string owner, string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
                return null;

            if (bufferConnectionForPrimaryKeys != null &&
                bufferConnectionForPrimaryKeys.Equals(con) &&
                bufferOwnerForPrimaryKeys.Equals(owner) &&
                bufferPrimaryKeys.ContainsKey(tableName))
            {
                // The cache hit wraps the cached schema instance itself, so changes the caller
                // makes to it alter the cache.
                List<clsTableSchema> schemas = new List<clsTableSchema>() { (clsTableSchema)bufferPrimaryKeys[tableName]};
                return schemas;
            }
            {
                // Reached only on a cache miss, because the cache-hit branch above returns.
                List<clsTableSchema> tableschemas = new List<clsTableSchema>();
                try
                {
                    DbCommand cmd = null;
                    string cmd_text;
                    if (con is OracleConnection)
                    {
                        cmd_text = string.Empty;
                        if (!string.IsNullOrEmpty(owner))
                        {
                            cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'P' and cons.constraint_name = cols.constraint_name and cons.owner = cols.owner and cols.owner = :owner and cols.table_name = :tablename order by cols.table_name,cols.column_name";
                        }
                        else
                        {
                            cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'P' and cons.constraint_name = cols.constraint_name and cols.table_name = :tablename order by cols.table_name,cols.column_name";
                        }
                        cmd = new OracleCommand(cmd_text, (OracleConnection)con);
                        if (!string.IsNullOrEmpty(owner))
                            AddParameter(cmd, "owner", owner.ToUpper());
                        AddParameter(cmd, "tablename", tableName.ToUpper());
                    }
                    else
                    {
                        return null;
                    }
                    clsTableSchema ts = null;
                    string table_name = "";

                    DbDataReader cursor = cmd.ExecuteReader();
                    while (cursor.Read())
                    {
                        if (string.Compare(table_name, cursor["table_name"].ToString()) != 0)
                        {
                            if (ts != null)
                            {
                                tableschemas.Add(ts);
                            }
                            ts = new clsTableSchema();
                            table_name = cursor["table_name"].ToString();
                            ts.sTable = table_name;
                        }
                        ts.arraylistFields.Add(cursor["column_name"].ToString());
                        clsField field = new clsField();
                        field.sName = cursor["column_name"].ToString();
                        ts.fields.Add(field);
                    }
                    if (ts != null)
                    {
                        tableschemas.Add(ts);
                    }
                    clsGlobal.CleanUpCursor(cmd, cursor);
                }
                catch (Exception ex)
                {
                    string msg = "Error in clsGlobal::GetPrimaryKeys - " + ex.Message;
                    throw new Exception(msg);
                }
                return tableschemas;
            }

        }

        /// <summary>
        /// Turns the names from GetPrimaryKeysForTable into a map from upper-case name to the name
        /// as returned, for case-insensitive membership tests. It returns null rather than an empty
        /// map when there are no keys, which includes CROSSTAB. Hashtable.Add throws if two names
        /// become equal after upper-casing.
        /// </summary>
        public static System.Collections.Hashtable GetPrimaryKeysHashtableForTable(DbConnection con, string owner, string tableName)
        {
            ArrayList primarykeys = GetPrimaryKeysForTable(con, owner, tableName);
            if (primarykeys == null || primarykeys.Count == 0)
                return null;
            Hashtable ht = new Hashtable();
            foreach (string pk in primarykeys)
            {
                ht.Add(pk.ToUpper(), pk);
            }
            return ht;
        }


        /// <summary>
        /// Returns the foreign-key columns of one table. When the foreign-key cache is bound to
        /// this connection and owner and holds any entries, a table missing from it gets an empty
        /// list without a query. Only when no usable cache exists does it query the database. An
        /// empty tableName or a non-Oracle connection gives null.
        /// </summary>
        public static List<clsTableSchema> GetForeignKeysForTable(DbConnection con, string owner, string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
                return null;

            if (bufferConnectionForForeignKeys != null &&
               bufferConnectionForForeignKeys.Equals(con) &&
               bufferOwnerForForeignKeys.Equals(owner) &&
               bufferForeignKeys.ContainsKey(tableName))
            {
                // Cache hit: the list wraps the cached schema instance itself.
                List<clsTableSchema> schemas = new List<clsTableSchema>();
                schemas.Add((clsTableSchema)bufferForeignKeys[tableName]);
                return schemas;
            }
            else if (bufferConnectionForForeignKeys != null &&
                bufferConnectionForForeignKeys.Equals(con) &&
                bufferOwnerForForeignKeys.Equals(owner) &&
                bufferForeignKeys.Keys.Count > 0)
            {
                // The cache is loaded for this connection and owner but has no entry for the
                // table, which is read as "no foreign-key columns".
                List<clsTableSchema> schemas = new List<clsTableSchema>();
                return schemas;
            }

            {

                List<clsTableSchema> tableschemas = new List<clsTableSchema>();
                try
                {
                    DbCommand cmd = null;
                    string cmd_text;
                    if (con is OracleConnection)
                    {
                        cmd_text = string.Empty;
                        string tablenamevalue;
                        // With an owner, the table name is upper-cased before binding. Without one
                        // it is bound exactly as given, so the caller's case must match the
                        // dictionary's.
                        if (!string.IsNullOrEmpty(owner))
                        {
                            cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'R' and cons.constraint_name = cols.constraint_name and cons.owner = cols.owner and cols.owner = :owner and cols.table_name = :tablename order by cols.table_name,cols.column_name";
                            tablenamevalue = tableName.ToUpper();
                        }
                        else
                        {
                            cmd_text = "SELECT cols.table_name,cols.column_name from all_constraints cons, all_cons_columns cols where cons.constraint_type = 'R' and cons.constraint_name = cols.constraint_name and cols.table_name = :tablename order by cols.table_name,cols.column_name";
                            tablenamevalue = tableName;
                        }
                        cmd = new OracleCommand(cmd_text, (OracleConnection)con);
                        if (!string.IsNullOrEmpty(owner))
                            AddParameter(cmd, "owner", owner.ToUpper());
                        AddParameter(cmd, "tablename", tablenamevalue);
                    }
                    else
                    {
                        return null;
                    }
                    clsTableSchema ts = null;
                    string table_name = "";

                    DbDataReader cursor = cmd.ExecuteReader();
                    while (cursor.Read())
                    {
                        if (string.Compare(table_name, cursor["table_name"].ToString()) != 0)
                        {
                            if (ts != null)
                            {
                                tableschemas.Add(ts);
                            }
                            ts = new clsTableSchema();
                            table_name = cursor["table_name"].ToString();
                            ts.sTable = table_name;
                        }
                        ts.arraylistFields.Add(cursor["column_name"].ToString());
                        clsField field = new clsField();
                        field.sName = cursor["column_name"].ToString();
                        ts.fields.Add(field);
                    }
                    if (ts != null)
                    {
                        tableschemas.Add(ts);
                    }
                    clsGlobal.CleanUpCursor(cmd, cursor);
                }
                catch (Exception ex)
                {
                    string msg = "Error in clsGlobal::GetForeignKeys - " + ex.Message;
                    throw new Exception(msg);
                }
                return tableschemas;
            }
        }
        /// <summary>
        /// Returns the names of the owner's tables that hold no rows. Names come from
        /// MELRADEXDatabaseInterface.getAllTableNamesWithGenericConnection, and each table is then
        /// counted with its own select count(*). Tables on connections other than Oracle and SQL
        /// Server are never counted, so for those the list is empty.
        /// </summary>
        public static System.Collections.ArrayList getAllEmptyTables(DbConnection connection, string owner)
        {
            // Create the list that we will return
            ArrayList emptyTables = new ArrayList();

            // The names are fetched before the closed-connection check below, so that helper
            // receives the connection in whatever state the caller passed it.
            ArrayList allTables = MELRADEXDatabaseInterface.getAllTableNamesWithGenericConnection(connection, owner);
            if (connection.State.Equals(ConnectionState.Closed))
            {
                connection.Open();
            }
            // Loop thru each table and see if we have records for it.
            foreach (string table in allTables)
            {
                // The alias count is the column name that DbInt and DbInt_SqlServer read back
                // below.
                string sql = "select count(*) as count from " + table;
                DbDataReader dr = null;
                int count = 0;
                if (connection is OracleConnection)
                {
                    dr = DatabaseUtility.ExecuteQuery(sql, (OracleConnection)connection);
                    // A count(*) without grouping returns exactly one row, so this branch runs for
                    // every count that succeeds.
                    if (dr.HasRows)
                    {
                        dr.Read();
                        count = DatabaseUtility.DbInt((OracleDataReader)dr, "count");

                        // If we found no records, lets add it to the return.
                        if (count == 0)
                        {
                            // The Contains test keeps a name that appears twice in the name list
                            // from being reported twice.
                            if (!emptyTables.Contains(table))
                            {
                                // Add the table to the empty list.
                                emptyTables.Add(table);
                            }
                        }
                    }
                }
                else if (connection is SqlConnection)
                {
                    dr = DatabaseUtility.ExecuteQuery_SqlServer(sql, (SqlConnection)connection);
                    if (dr.HasRows)
                    {
                        dr.Read();
                        count = DatabaseUtility.DbInt_SqlServer((SqlDataReader)dr, "count");

                        // If we found no records, lets add it to the return.
                        if (count == 0)
                        {
                            if (!emptyTables.Contains(table))
                            {
                                // Add the table to the empty list.
                                emptyTables.Add(table);
                            }
                        }
                    }
                }
            }
            return emptyTables;
        }

        /// <summary>
        /// Matches the table name case-sensitively and the field ignoring case through HasField,
        /// over a list such as GetPrimaryKeys returns. An empty list is treated as not loaded
        /// rather than as "no keys", which is why it throws instead of returning false.
        /// </summary>
        public static bool IsPrimaryKeyField(string table, string field, List<clsTableSchema> primarykeys)
        {
            if (primarykeys == null || primarykeys.Count == 0)
                throw new Exception("Error in clsTableSchema::IsPrimaryKeyField - primary key list not created yet");

            foreach (clsTableSchema ts in primarykeys)
            {
                if (string.Compare(ts.sTable, table) == 0 && ts.HasField(field))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the selected flag on a table when field is null or empty, or otherwise on one of
        /// its fields; both names are matched ignoring case, and the method stops at the first
        /// match. If a schema of that name lacks the field, the scan continues to later schemas of
        /// the same name. No match leaves everything unchanged.
        /// </summary>
        public static void SetSelected(List<clsTableSchema> tableschemas, string table, string field, Boolean selected)
        {
            if (tableschemas == null)
                return;
            foreach (clsTableSchema ts in tableschemas)
            {
                if (ts.sTable.ToUpper() == table.ToUpper())
                {
                    if (string.IsNullOrEmpty(field))
                    {
                        ts.selected = selected;
                        return;
                    }
                    foreach (clsField f in ts.fields)
                    {
                        if (f.sName.ToUpper() == field.ToUpper())
                        {
                            f.selected = selected;
                            return;
                        }
                    }
                }
            }
        }
    }
}
