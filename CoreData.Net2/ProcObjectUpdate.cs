/*
 * Writes an ObjectUser's scalar fields to its table through a per-type update stored procedure
 * and, on request, persists its dirty list and item children. execute binds every ObjectData child
 * as a parameter but runs the procedure only when one is dirty or the procedure was just rebuilt,
 * then marks them clean. On the first SqlException it calls createTable and updateTable, drops and
 * recreates the procedure from the object's current fields, and retries once. create and drop
 * produce that procedure's DDL for createDatabaseObject.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Reflection;

namespace CoreData.Net2
{
    /// <summary>
    /// Represents commands to update objects in the database
    /// </summary>
    public class ProcObjectUpdate : StoredProcObject
    {
        public ProcObjectUpdate() // must have no parameter constructor
        {
        }

        public override void execute( ObjectUser obj, DatabaseState state, bool isRecursive )
        {
            SqlCommand cmd = null;
	
            SqlConnection conn = obj.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;

            // Cleared first and set true only after the whole update path finishes without an
            // exception.
            obj.IsSuccessfulRead = false;
            try
            {
                // The owner, then 'u' followed by the runtime type name; create and drop build the
                // same name.
                cmd = new SqlCommand("[" + DatabaseOwner + "].[" + 'u' + obj.GetType().Name + "]", conn);
                cmd.CommandType  = CommandType.StoredProcedure;

                SqlParameter parameter_pk = cmd.Parameters.Add("@pk", SqlDbType.Int);
                parameter_pk.Value = obj.pk;

                ArrayList list = obj.list;
                // Starts true and is set false at the first dirty data child; false is the case
                // that runs the update.
                bool changePerformed = true;
                int listCount = list.Count;
                for (int i=0; i<listCount; i++)
                {
                    CDObject child = (CDObject) obj[(CDObjectKey)(list[i])];
                    Type childType = child.GetType();

                    // ObjectUser related			
                    if (childType == typeof(ObjectList) 
                        || childType == typeof(ObjectItem)
                        || childType == typeof(ObjectDynamicList)
                        )
                    {					
                        // Dirty relation children are written only when isRecursive; otherwise
                        // they stay dirty.
                        if (child.objectState != ObjectState.StateClean)
                        {
                            if (isRecursive)
                            {
                                // To contain the Pk value of the child object
                                ArrayList pkArray = persistList( (ObjectList) child);
                                // The pk list from persistList goes straight to persistRelation,
                                // and the child is marked clean only after both return.
                                persistRelation(obj, (ObjectList) child, pkArray);							
                                child.objectState = ObjectState.StateClean;
                            }
                        }
                    }
                    else if (childType.BaseType == typeof(ObjectData))
                    {
                        ObjectData objectData = (ObjectData) child;				

                        // Every scalar field is bound, clean or not, because the generated
                        // procedure sets every column. Parameter names are @p plus objectName.
                        SqlParameter parameter = cmd.Parameters.Add("@p" + child.objectName, objectData.getDbType(), objectData.getDbSize());
						
                        MethodInfo mi = CacheMethod(childType, "get_value");
                        parameter.Value = mi.Invoke(child, null);					
				
                        // The update is only executed when at least one field has changed
                        if (child.objectState != ObjectState.StateClean)
                        {
                            changePerformed = false;
                        }
				
                        // Marked clean only after the update has run, below.
                    }
                }
		
                // After a rebuild the update always runs.
                if (!changePerformed || state.createdProcedure)
                {
                    // Example: three clean fields and no rebuild mean no database call, yet the
                    // loop below still marks them clean and IsSuccessfulRead becomes true.
                    cmd.ExecuteNonQuery();
                }
                // Runs only after the update, so a failed update leaves the fields dirty for the
                // next call.
                for (int i=0; i<listCount; i++)
                {
                    CDObject child = (CDObject) obj[(CDObjectKey)(list[i])];
                    if (child.GetType().BaseType == typeof(ObjectData))
                    {
                        child.objectState = ObjectState.StateClean;
                    }
                }

                obj.IsSuccessfulRead = true;
            }
            catch( SqlException se)
            {
                CDObject.Post(GetType().FullName + " database error: " + se.Message + StoredProc.CommandData(cmd));	
                if (!state.createdProcedure)
                {				
                    // Setting the flag before the rebuild stops the recursive execute from
                    // rebuilding again.
                    state.createdProcedure = true;
                    // The table is brought in line before the procedure is recreated, because the
                    // new procedure names the table's columns.
                    createTable(obj);
                    updateTable(obj);
                    drop(obj);
                    create(obj);
                    execute( obj, state, isRecursive );
                }
            }
            catch( Exception e )
            {
                CDObject.Post(GetType().FullName + " database error: " + e.Message + StoredProc.CommandData(cmd));				
            }
            finally
            {		
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        public override void create( ObjectUser obj )
        {
            // The first parameter line already ends with a comma, so the first field gets no
            // separator and each later field is prefixed with ", ".
            string sSQL = "create procedure [" + DatabaseOwner + "].[" + 'u' + obj.GetType().Name + "] \n" +  
                "@pk int, \n"		
                ;
            bool firstField = true;
            ArrayList list = obj.list;
            int listCount = list.Count;
            for (int i=0; i<listCount; i++)
            {
                CDObject child = (CDObject) obj[(CDObjectKey)(list[i])];
                Type childType = child.GetType();

                // As in execute, only children whose direct base type is ObjectData go into the
                // procedure.
                if (childType.BaseType != typeof(ObjectData)) continue;
                if (childType != typeof(ObjectList) 
                    && childType != typeof(ObjectItem)
                    && childType != typeof(ObjectDynamicList)
                    )
                {			
                    if (firstField)
                    {
                        firstField = false;
                    }
                    else 
                    {
                        sSQL += ", ";
                    }
					
                    // Example: fields name and age give "@pname <type>, @page <type>" here and
                    // "set [name] = @pname, [age] = @page" below, both in obj.list order, matching
                    // what execute binds.
                    sSQL +=	
                        "@p" + child.objectName + " " + 
                        ((ObjectData) child).getSqlType() +
                        " \n";
                }
            }

            sSQL += "as \n"	+
                "begin \n" +
                "update [" + DatabaseOwner + "].[" + obj.GetType().Name + "] \n" 
                ;

            // Walks obj.list again with the same filters, so the set list stays aligned with the
            // parameter list.
            firstField = true;
            for (int i=0; i<listCount; i++)
            {
                CDObject child = (CDObject) obj[(CDObjectKey)(list[i])];
                Type childType = child.GetType();
                if (childType.BaseType != typeof(ObjectData)) continue;
				
                // ObjectUser related			
                if (childType != typeof(ObjectList) 
                    && childType != typeof(ObjectItem)
                    && childType != typeof(ObjectDynamicList)
                    )
                {					
                    if (firstField)
                    {
                        firstField = false;
                        sSQL +=	"set ";
                    }
                    else
                    {
                        sSQL +=	", ";
                    }
					
                    sSQL += "[" + child.objectName + "] = @p" + child.objectName + " \n" ;
                }
            }

            sSQL += 	"where pk = @pk \n" +
                "end";

            createDatabaseObject( obj.ObjectContext, sSQL);
        }

        public override void drop( ObjectUser obj )
        {
            string sSQL = "drop procedure [" + DatabaseOwner + "].[" + 'u' + obj.GetType().Name + "] \n" + ""; 
	
            createDatabaseObject( obj.ObjectContext, sSQL);			
        }
    }
}
