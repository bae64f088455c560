/*
 * Holds one dynamic list column definition and reaches the DynamicColumn and DynamicData tables
 * only through stored procedures. Each procedure name is built at run time from a fixed prefix
 * plus parent and member or list names. Every finder, and every new instance, is scoped by the
 * static MasterPk and MasterName, so callers set those first. Each database call follows one
 * pattern: run the procedure, and on the first SqlException drop and recreate it, then call itself
 * again with the DatabaseState flag set, so that a second failure is only logged.
 * FindAllByParentMember results are cached per master, parent and member until InvalidateCache
 * clears the entry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Collections;

namespace CoreData.Net2
{
    /// <summary>
    /// Contains the data for a dynamic list column
    /// Inserts and gets the column from the DynamicColumn table
    /// Select, remove and gets the column values data from the DynamicData table
    /// Select and remove the stored procedures from the database
    /// </summary>
    public class DynamicColumn : ObjectUser
    {
        #region Enum
        /// <summary>
        /// Column type names. Used when storing an inserting new dynamic data
        /// </summary>
        public enum ColumnType
        {
            /// <summary>
            /// Unknown is also what ObjectDataToColumnType returns for any value it does not map to
            /// String or Int.
            /// </summary>
            Unknown = 0,
            Binary = 1,
            Bool = 2,
            DateTime = 3,
            Double = 4,
            Int = 5,
            String = 6
        }

        /// <summary>
        /// Display type names. Used by list forms
        /// </summary>
        public enum DisplayType
        {
            Unknown = 0,
            TextBox = 1,
            RichTextBox = 2,
            ComboBox	= 3
        }
        #endregion

        #region Instance Variables
        /// <summary>
        /// Name of the master object
        /// </summary>
        public ObjectString    master;
        /// <summary>
        /// ParentName and member, joined to a fixed prefix, name the procedure that Remove calls,
        /// so both must be set on an instance before Remove runs.
        /// </summary>
        public ObjectString    ParentName;	
        public ObjectString    member;
        public ObjectInt       columnType;
        public ObjectInt       displayType;
        public ObjectInt       masterPk;
        public ObjectInt       order;
        public ObjectString    name;
        public ObjectString    description;
        public ObjectBool      isInternal;
        public ObjectInt       userAttribute;
        public ObjectString    defaultValue;
        /// <summary>
        /// FindNewColumnPk's procedure matches this column exactly to map an originalPk to the pk
        /// of a column row under the current master, parent and member.
        /// </summary>
        public ObjectInt		  originalPk;

        /// <summary>
        /// Shared by every instance and every static finder: they scope all queries and form part
        /// of each cache key, so changing them moves all later calls to another master.
        /// </summary>
        private static string _masterName = String.Empty;
        private static int    _masterPk   = 0;		
		
        // Cache for found DynamicColumn	
        private static Hashtable _cacheColumn = new Hashtable(100);
        #endregion

        #region Public Methods
        /// <summary>
        /// Copies the current static MasterPk and MasterName into the new instance, so set those
        /// statics before constructing; later changes to the statics do not alter existing
        /// instances.
        /// </summary>
        public DynamicColumn(Context context) : base(context)
        {
            this.masterPk.value = _masterPk;
            this.master.value = _masterName;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Setting MasterName or MasterPk does not clear the column cache; entries for the previous
        /// master stay under their old keys.
        /// </summary>
        public static string MasterName
        {
            get { return _masterName; }
            set { _masterName = value; }
        }

        public static int MasterPk
        {
            get { return _masterPk; }
            set { _masterPk = value; }
        }	
        #endregion		
	
        #region Methods: Finders

        /// <summary>
        /// Finds all the column in the table matching the masterPk, master param and the parentName and memberName param
        /// </summary>
        /// <returns>An arraylist of pks</returns>
        public static ArrayList FindAllByParentMember( Context context, string parentName, string memberName )
        {
            ArrayList pkList = null;
		
            // Key for cache
            string key = _masterPk.ToString() + "-" + _masterName + "-" + parentName + "-" + memberName;
		
            // Example key: MasterPk 7, MasterName "Order", parent "Customer" and member "Notes"
            // give "7-Order-Customer-Notes". A missing or nulled entry reads back as null from the
            // Hashtable, which triggers the database lookup.
            pkList = (ArrayList) _cacheColumn[key];

            if (pkList == null)
            {
                // The list from the database is stored even when empty, including after a logged
                // failure. Callers all receive the same cached ArrayList instance, so changing it
                // changes the cache.
                pkList = FindAllByParentMember( context, parentName, memberName, new DatabaseState() );
                _cacheColumn[key] = pkList;
            }
		
            return pkList;
        }

        /// <summary>
        /// Invalidate the cache for FindAllByParentMember
        /// </summary>
        public static void InvalidateCache( string parentName, string memberName )
        {		
            // Key for cache
            string key = _masterPk.ToString() + "-" + _masterName + "-" + parentName + "-" + memberName;
		
            // Stores null rather than removing the key; FindAllByParentMember treats null as a
            // miss. The key uses the current statics, so call this while MasterPk and MasterName
            // still match the entry being cleared.
            _cacheColumn[key] = null;
        }

		
        /// <summary>
        /// Finds all the column in the table matching the masterPk, master param and the parentName and memberName param
        /// </summary>
        /// <returns>An arraylist of pks</returns>
        static ArrayList FindAllByParentMember( Context context, string parentName, string memberName, DatabaseState state )
        {
            // Starts empty, so a failure returns an empty list rather than null.
            ArrayList pkArrayList = new ArrayList();

            SqlCommand    cmd    = null; 
            SqlDataReader reader = null; 

            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;

            try
            {
                // The procedure name joins a fixed prefix with parentName and memberName.
                // CreateDynamicColumnProcedureFind and DropDynamicColumnProcedureFind build the
                // same name, so all three must stay in step.
                string sSQL = "[dbo].[" + 'y' + "r" + parentName + memberName + "]";
			
                cmd = new SqlCommand(sSQL, conn);
                cmd.CommandType  = CommandType.StoredProcedure;
			
                SqlParameter parameterMasterPk = cmd.Parameters.Add("@masterPk", SqlDbType.Int);
                parameterMasterPk.Value = _masterPk;

                // The procedure compares master, parent and member with LIKE using backslash as
                // its escape character; each value is passed through
                // StoredProcCustom.EscapeInputValue before it is bound.
                SqlParameter parameterMaster = cmd.Parameters.Add("@master", SqlDbType.NText);
                parameterMaster.Value = StoredProcCustom.EscapeInputValue(_masterName);

                SqlParameter parameterParent = cmd.Parameters.Add("@parent", SqlDbType.NText);
                parameterParent.Value = StoredProcCustom.EscapeInputValue(parentName);

                SqlParameter parameterMember = cmd.Parameters.Add("@member", SqlDbType.NText);
                parameterMember.Value = StoredProcCustom.EscapeInputValue(memberName);

                reader = cmd.ExecuteReader();

                while(reader.Read())
                {
                    // Column 0 is the pk. Rows arrive ordered by the [order] column, as the
                    // generated procedure specifies.
                    pkArrayList.Add( reader.GetInt32(0) ); 
                }
                reader.Close(); reader = null;
            }
            catch(SqlException se)
            {
                // Closing the reader here, before any retry, means no reader is still open on the
                // connection when the recursive call runs.
                if (reader != null) { reader.Close(); reader = null; }
			
                CDObject.Post("DynamicColumn.FindAllByParentMember database error: " + se.Message + StoredProc.CommandData(cmd));		
                // The retry happens once per DatabaseState. The flag is set before the drop and
                // create, so a failure inside the recursive call only logs and yields an empty
                // list. The public overload passes a fresh state on every call.
                if (!state.createdProcedure)
                {
                    state.createdProcedure = true;
                    // Dropping first lets the create succeed when an older procedure exists. If
                    // none exists, the drop fails, is logged, and creation still runs.
                    DropDynamicColumnProcedureFind(context, parentName, memberName);
                    CreateDynamicColumnProcedureFind(context, parentName, memberName);
                    pkArrayList = FindAllByParentMember(context, parentName, memberName, state);
                }
            }
            catch( Exception e )
            {
                // Failures other than SqlException are logged, and no rebuild or retry follows.
                CDObject.Post("DynamicColumn.FindAllByParentMember database error: " + e.Message + StoredProc.CommandData(cmd));		
            }
            finally
            {
                if (reader != null) { reader.Close(); reader = null; }
                // The connection is closed on every path, including after a recursive retry, which
                // read TypeLibraryDatabaseConnection again for itself.
                if (conn != null) { conn.Close(); }
            }

            return pkArrayList;		
        }

        /// <summary>
        /// Finds all the column in the table matching the masterPk and master param
        /// </summary>
        /// <returns>An arraylist of pks</returns>
        public static ArrayList FindAll( Context context, DatabaseState state )
        {
            ArrayList pkArrayList = new ArrayList();

            SqlCommand    cmd    = null; 
            SqlDataReader reader = null; 

            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;

            try
            {
                // Unlike the parent-member finders, this procedure name has no variable part, so
                // one procedure serves every master. Its select has no order by, so row order is
                // not fixed.
                string sSQL = "[dbo].[" + 'y' + 'r' + "]";
			
                cmd = new SqlCommand(sSQL, conn);
                cmd.CommandType  = CommandType.StoredProcedure;
			
                SqlParameter parameterMasterPk = cmd.Parameters.Add("@masterPk", SqlDbType.Int);
                parameterMasterPk.Value = _masterPk;

                SqlParameter parameterMaster = cmd.Parameters.Add("@master", SqlDbType.NText);
                parameterMaster.Value = StoredProcCustom.EscapeInputValue(_masterName);

                reader = cmd.ExecuteReader();

                while( reader.Read() )
                {
                    pkArrayList.Add( reader.GetInt32(0) ); 
                }
                reader.Close(); reader = null;
            }
            catch( SqlException se)
            {
                if (reader != null) { reader.Close(); reader = null; }
			
                CDObject.Post("DynamicColumn.FindAll database error: " + se.Message + StoredProc.CommandData(cmd));		
                // Uses the same single retry as FindAllByParentMember, but with the caller's
                // DatabaseState, so a state already flagged by an earlier failure skips the
                // rebuild.
                if (!state.createdProcedure)
                {
                    state.createdProcedure = true;
                    DropDynamicColumnProcedureFindAll(context);
                    CreateDynamicColumnProcedureFindAll(context);
                    pkArrayList = FindAll(context, state);
                }

            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.FindAll database error: " + e.Message + StoredProc.CommandData(cmd));		
            }
            finally
            {
                if (reader != null) { reader.Close(); reader = null; }
                if (conn != null) { conn.Close(); }
            }
		
            return pkArrayList;
        }

        /// <summary>
        /// Finds the pk matching masterPk, parentNam, memberName and the originalPk
        /// </summary>
        /// <returns> pk </returns>
        public static int FindNewColumnPk( Context context,  string parentName, string memberName, int originalPk, DatabaseState state )
        {
            // Stays 0 when no row matches or when the call fails.
            int pk = 0;

            SqlCommand    cmd    = null;
            SqlDataReader reader = null;			

            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;

            try
            {
                string sSQL = "[dbo].[" + 'y' + "o" + parentName + memberName + "]";
			
                cmd = new SqlCommand(sSQL, conn);
                cmd.CommandType  = CommandType.StoredProcedure;
			
                SqlParameter parameterMasterPk = cmd.Parameters.Add("@masterPk", SqlDbType.Int);
                parameterMasterPk.Value = _masterPk;

                SqlParameter parameterMaster = cmd.Parameters.Add("@master", SqlDbType.NText);
                parameterMaster.Value = StoredProcCustom.EscapeInputValue(_masterName);

                SqlParameter parameterParent = cmd.Parameters.Add("@parent", SqlDbType.NText);
                parameterParent.Value = StoredProcCustom.EscapeInputValue(parentName);

                SqlParameter parameterMember = cmd.Parameters.Add("@member", SqlDbType.NText);
                parameterMember.Value = StoredProcCustom.EscapeInputValue(memberName);

                SqlParameter parameterOriginalPk = cmd.Parameters.Add("@originalPk", SqlDbType.Int);
                parameterOriginalPk.Value = originalPk;

                reader = cmd.ExecuteReader();

                // Only the first row is read. If several columns share this originalPk under the
                // same master, parent and member, the first one returned is used.
                if(reader.Read())
                {
                    pk = reader.GetInt32(0); 
                }
			
                reader.Close(); reader = null;
            }
            catch( SqlException se)
            {
                if (reader != null) { reader.Close(); reader = null; }
			
                CDObject.Post("DynamicColumn.FindNewColumnPk database error: " + se.Message + StoredProc.CommandData(cmd));									
                if (!state.createdProcedure)
                {
                    state.createdProcedure = true;
                    DropDynamicColumnProcedureFindNewPk(context, parentName, memberName);
                    CreateDynamicColumnProcedureFindNewPk(context, parentName, memberName);
                    pk = FindNewColumnPk(context, parentName, memberName, originalPk, state );
                }

            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.FindNewColumnPk database error: " + e.Message + StoredProc.CommandData(cmd));				
            }
            finally
            {
                if (reader != null) { reader.Close(); reader = null; }
                if (conn != null) { conn.Close(); }
            }
		
            return pk;
        }

        /// <summary>
        /// Finds the pk matching the master pk, parentType, listName and the originalPk
        /// </summary>
        /// <returns> pk </returns>
        public static int FindNewComboPk( Context context,  string parentType, string listName, int originalPk, DatabaseState state )
        {
            int pk = 0; // the column pk
		
            SqlCommand    cmd    = null;
            SqlDataReader reader = null;			

            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;

            try
            {				
                // The name is built from a fixed prefix plus parentType and listName. It must
                // match the create and drop methods for the combo procedure.
                string sSQL = "[dbo].[" + 'y' + "p" + parentType + listName + "]";
			
                cmd = new SqlCommand(sSQL, conn);
                cmd.CommandType  = CommandType.StoredProcedure;
			
                // The parameter is named @parentPk but carries the static MasterPk. The procedure
                // uses it to select the link rows that belong to that parent.
                SqlParameter parameterMasterPk = cmd.Parameters.Add("@parentPk", SqlDbType.Int);
                parameterMasterPk.Value = MasterPk;

                SqlParameter parameterOriginalPk = cmd.Parameters.Add("@originalPk", SqlDbType.Int);
                parameterOriginalPk.Value = originalPk;

                reader = cmd.ExecuteReader();

                if (reader.Read())
                {
                    pk = reader.GetInt32(0); 
                }
			
                reader.Close(); reader = null;
            }
            catch( SqlException se)
            {
                if (reader != null) { reader.Close(); reader = null; }
			
                CDObject.Post("DynamicColumn.FindNewColumnPk database error: " + se.Message + StoredProc.CommandData(cmd));									
                if (!state.createdProcedure)
                {
                    state.createdProcedure = true;
                    // The create method resolves the type and field before its own try block. If
                    // that step throws, for example because listName names no field, the exception
                    // leaves this catch and propagates out of FindNewComboPk after the finally
                    // runs.
                    DropDynamicColumnProcedureFindNewComboPk(context, parentType, listName);
                    CreateDynamicColumnProcedureFindNewComboPk(context, parentType, listName);
                    pk = FindNewComboPk(context, parentType, listName, originalPk, state );
                }

            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.FindNewComboPk database error: " + e.Message + StoredProc.CommandData(cmd));				
            }
            finally
            {
                if (reader != null) { reader.Close(); reader = null; }
                if (conn != null) { conn.Close(); }
            }
		
            return pk;
        }		
        #endregion
		
        #region Methods: StoreProcedure Creation
        /// <summary>
        /// Creates the stored procedure to find all pk for specified parent and member from DynamicColumn
        /// </summary>
        static void CreateDynamicColumnProcedureFind(Context context, string parentName, string memberName)
        {
            // The parameter list must match the four parameters bound in FindAllByParentMember;
            // renaming either side breaks the call.
            string sSQL = "create procedure [dbo].[" + 'y' + 'r'  + parentName + memberName + "] \n" +  
                "@masterPk int, \n" +
                "@master ntext, \n" +
                "@parent ntext, \n" +
                "@member ntext \n" +
                "";

            // Each text filter uses LIKE with backslash as the escape character, so % and _ act as
            // wildcards unless escaped. Results are ordered by [order].
            sSQL += "as \n"	+
                "begin \n" +
                "select [pk] \n" +
                "from [dbo].[DynamicColumn] \n" +
                "where [masterPk] = @masterPk \n" +
                "and [master] like @master escape '\\' \n" +	
                "and [parent] like @parent escape '\\' \n" +							
                "and [member] like @member escape '\\' \n" +			
                "order by [order] \n" +
                "end";

            SqlCommand cmd = null;
		
            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            try
            {
                // The DDL runs as plain command text. Any error, including an already existing
                // procedure, is logged and swallowed.
                cmd = new SqlCommand(sSQL, conn);
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.CreateDynamicColumnProcedureFind database error: " + e.Message + "\n command: " + sSQL );		
            }
            finally
            {
                if (conn != null) { conn.Close(); }
            }
        }

        /// <summary>
        /// Creates the stored procedure to find all pk for the master from DynamicColumn
        /// </summary>
        static void CreateDynamicColumnProcedureFindAll(Context context)
        {
            // Selects every column pk under the master, with no parent or member filter and no
            // ordering; this is the procedure FindAll calls.
            string sSQL = "create procedure [dbo].[" + 'y' + 'r' + "] \n" +  
                "@masterPk int, \n" +
                "@master ntext \n" +
                "";

            sSQL += "as \n"	+
                "begin \n" +
                "select [pk] \n" +
                "from [dbo].[DynamicColumn] \n" +
                "where [masterPk] = @masterPk \n" +
                "and [master] like @master escape '\\' \n" +						
                "end";

            SqlCommand cmd = null;
		
            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            try
            {
                cmd = new SqlCommand(sSQL, conn);
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.CreateDynamicColumnProcedureFindAll database error: " + e.Message + "\n command: " + sSQL );		
            }
            finally
            {
                if (conn != null) { conn.Close(); }
            }
        }

        /// <summary>
        /// Creates the stored procedure to find originalPk for specified parent, member from DynamicColumn
        /// </summary>
        static void CreateDynamicColumnProcedureFindNewPk(Context context, string parentName, string memberName)
        {
            // Uses the same filters as the find procedure plus an exact originalPk match;
            // FindNewColumnPk reads only the first row it returns.
            string sSQL = "create procedure [dbo].[" + 'y' + 'o' + parentName + memberName + "] \n" +  
                "@masterPk int, \n" +
                "@master ntext, \n" +				
                "@parent ntext, \n" +
                "@member ntext, \n" +
                "@originalPk int \n" +
                "";

            sSQL += "as \n"	+
                "begin \n" +
                "select [pk] \n" +
                "from [dbo].[DynamicColumn] \n" +
                "where [masterPk] = @masterPk \n" +
                "and [master] like @master escape '\\' \n" +				
                "and [parent] like @parent escape '\\' \n" +							
                "and [member] like @member escape '\\' \n" +			
                "and [originalPk] = @originalPk \n" +
                "end";

            SqlCommand cmd = null;
		
            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            try
            {
                cmd = new SqlCommand(sSQL, conn);
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.CreateDynamicColumnProcedureFindNewPk database error: " + e.Message + "\n command: " + sSQL );		
            }
            finally
            {
                if (conn != null) { conn.Close(); }
            }
        }

        /// <summary>
        /// Creates the stored procedure to find originalPk for specified parent and member from the list db table
        /// </summary>
        static void CreateDynamicColumnProcedureFindNewComboPk(Context context, string parentType, string listName)
        {
            // Get the child type name
            TypeLibrary typeLibrary = CDObject.GetTypeLibrary(parentType); 
            // Resolves the parent type through its type library, restores the parent object whose
            // pk is MasterPk, and reads the field named listName. That field must hold an
            // ObjectList, whose item type names the table the procedure selects from.
            Type 		type 		= typeLibrary.GetTypeFromLibrary( parentType );		
            ObjectUser 	tempObject 	= (ObjectUser) ObjectUser.RestoreFromCache( context, type, MasterPk );
            FieldInfo 	fi 			= type.GetField(listName);	
            ObjectList 	list 		= (ObjectList) fi.GetValue( tempObject );

            // Example: parentType "Order", listName "Lines" and item type "Line" give a procedure
            // that selects pk from [dbo].[Line] where originalPk matches and pk appears as fk in
            // [OrderLines] rows whose pk equals @parentPk.
            string sSQL = "create procedure [dbo].[" + 'y' + 'p' + parentType + listName + "] \n" +  
                "@parentPk int, \n" +
                "@originalPk int \n";

            sSQL += "as \n"	+
                "begin \n" +
                "select [pk] \n" +
                "from [dbo].[" + list.type.Name + "] \n" +
                "where [originalPk] = @originalPk \n" +				
                "and [pk] in ( \n" +
                "select [fk] \n" +
                "from [" + parentType + listName + "] \n" +			
                "where [pk] = @parentPk \n" +			
                ") \n" +			
                "end";

            SqlCommand cmd = null;
		
            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            try
            {
                cmd = new SqlCommand(sSQL, conn);
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.CreateDynamicColumnProcedureFindNewComboPk database error: " + e.Message + "\n command: " + sSQL );		
            }
            finally
            {
                if (conn != null) { conn.Close(); }
            }
        }
        #endregion

        #region Methods: StoreProcedure Removal
        /// <summary>
        /// Drops the stored procedure for finding the pk from the DynamicColumn table
        /// </summary>
        static void DropDynamicColumnProcedureFind(Context context, string parentName, string memberName)
        {
            // Must build the same name as CreateDynamicColumnProcedureFind. A failure such as a
            // missing procedure is logged and ignored, so the create that follows still runs.
            string sSQL = "drop procedure [dbo].[" + 'y' + 'r' + parentName + memberName + "] \n";

            SqlCommand cmd = null;
		
            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            try
            {
                cmd = new SqlCommand(sSQL, conn);
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.DropDynamicColumnProcedureFind database error: " + e.Message + "\n command: " + sSQL );		
            }
            finally
            {
                if (conn != null) { conn.Close(); }
            }
        }

        /// <summary>
        /// Drops the stored procedure for finding the pk from the DynamicColumn table
        /// </summary>
        static void DropDynamicColumnProcedureFindAll(Context context)
        {
            // Drops the one procedure shared by all masters, so the recreated version serves every
            // later FindAll.
            string sSQL = "drop procedure [dbo].[" + 'y' + 'r' + "] \n";

            SqlCommand cmd = null;
		
            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            try
            {
                cmd = new SqlCommand(sSQL, conn);
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.DropDynamicColumnProcedureFindParent database error: " + e.Message + "\n command: " + sSQL );		
            }
            finally
            {
                if (conn != null) { conn.Close(); }
            }
        }		

        /// <summary>
        /// Drops the stored procedure for finding the newPk from the DynamicColumn table
        /// </summary>
        static void DropDynamicColumnProcedureFindNewPk(Context context, string parentName, string memberName)
        {
            // The name must match CreateDynamicColumnProcedureFindNewPk and FindNewColumnPk.
            string sSQL = "drop procedure [dbo].[" + 'y' + 'o' + parentName + memberName + "] \n";

            SqlCommand cmd = null;
		
            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            try
            {
                cmd = new SqlCommand(sSQL, conn);
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.DropDynamicColumnProcedureFindNewPk database error: " + e.Message + "\n command: " + sSQL );		
            }
            finally
            {
                if (conn != null) { conn.Close(); }
            }
        }

        /// <summary>
        /// Drops the stored procedure for finding the newPk from the list db table
        /// </summary>
        static void DropDynamicColumnProcedureFindNewComboPk(Context context, string parentType, string listName)
        {			
            // Needs only the names, unlike the matching create, which also loads the parent object
            // to find the list table.
            string sSQL = "drop procedure [dbo].[" + 'y' + 'p' + parentType + listName + "] \n";

            SqlCommand cmd = null;
		
            SqlConnection conn = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            try
            {
                cmd = new SqlCommand(sSQL, conn);
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.DropDynamicColumnProcedureFindNewComboPk database error: " + e.Message + "\n command: " + sSQL );		
            }
            finally
            {
                if (conn != null) { conn.Close(); }
            }
        }
        #endregion	

        #region Functions: DynamicData Removal
        /// <summary>
        /// Removes the column from the db as well the column data from the DynamicData table
        /// </summary>	
        public void Remove(DatabaseState state)
        {
            ArrayList pkArrayList = new ArrayList();
		
            SqlCommand cmd = null;
		
            SqlConnection conn = this.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            try
            {
                // The name depends on this instance's ParentName and member, so each parent-member
                // pair has its own remove procedure, and @pk selects the column.
                string sSQL = "[dbo].[" + 'y' + 'd' + this.ParentName.value + this.member.value + "]";
			
                cmd = new SqlCommand(sSQL, conn);
                cmd.CommandType  = CommandType.StoredProcedure;			

                SqlParameter parameter_pk = cmd.Parameters.Add("@pk", SqlDbType.Int);
                parameter_pk.Value = this.pk;					

                cmd.ExecuteNonQuery();
            }
            catch( SqlException se)
            {
                CDObject.Post("DynamicColumn.Remove database error: " + se.Message + StoredProc.CommandData(cmd));			
                // On the first SqlException the pair's procedure is dropped and recreated, and
                // Remove runs once more with the flag set; later failures are only logged.
                if (!state.createdProcedure)
                {
                    state.createdProcedure = true;
                    DropDynamicColumnProcedureRemove();
                    CreateDynamicColumnProcedureRemove();
                    Remove(state);
                }

            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.Remove database error: " + e.Message + StoredProc.CommandData(cmd));			
            }
            finally
            {
                if (conn != null) { conn.Close(); }
            }
        }


        /// <summary>
        /// Creates the stored procedure to remove a dynamic column from the DynamicData table
        /// </summary>	
        void CreateDynamicColumnProcedureRemove()
        {
            string sSQL = "create procedure [dbo].[" + 'y' + 'd' + this.ParentName.value + this.member.value + "] \n" +  
                "@pk int \n" +
                "";

            // Deletes the DynamicData rows for the column before the DynamicColumn row, both
            // within the same procedure call.
            sSQL += "as \n"	+
                "begin \n" +
                "delete from [dbo].[DynamicData] \n" +
                "where [columnPk] = @pk \n" +
                "delete from [dbo].[DynamicColumn] \n" +
                "where [pk] = @pk \n" +			
                "end";

            SqlCommand cmd = null;
		
            SqlConnection conn = this.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            try
            {
                cmd = new SqlCommand(sSQL, conn);
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.CreateDynamicColumnProcedureRemove database error: " + e.Message + "\n command: " + sSQL );		
            }
            finally
            {
                if (conn != null) { conn.Close(); }
            }
        }


        /// <summary>
        /// Drops the stored procedure for removing the a dynamic column from the DynamicData table
        /// </summary>
        void DropDynamicColumnProcedureRemove()
        {
            // Uses the same name as the create method and Remove. If the procedure is missing, the
            // drop fails and is logged, and the create still follows.
            string sSQL = "drop procedure [dbo].[" + 'y' + 'd' + this.ParentName.value + this.member.value + "] \n";
            SqlCommand cmd = null;
		
            SqlConnection conn = this.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;
            try
            {
                cmd = new SqlCommand(sSQL, conn);
                cmd.ExecuteNonQuery();
            }
            catch( Exception e )
            {
                CDObject.Post("DynamicColumn.DropDynamicColumnProcedureRemove database error: " + e.Message + "\n command: " + sSQL );		
            }
            finally
            {
                if (conn != null) { conn.Close(); }
            }
        }
        #endregion
	
        #region Functions: Casting
        /// <summary>
        /// Tests ObjectString first, then ObjectInt. Every other ObjectData subtype, and null,
        /// yields ColumnType.Unknown.
        /// </summary>
        public static ColumnType ObjectDataToColumnType( ObjectData tempObject )
        {
            ColumnType type = ColumnType.Unknown;

            if (tempObject is ObjectString)
            {
                type = ColumnType.String;
            }
            else if (tempObject is ObjectInt)
            {
                type = ColumnType.Int;
            }

            return type;
        }

        #endregion
    }

}
