/*
 * Keeps the relation table named after the object type and list name free of rows for obj.pk that
 * point at missing related objects. execute calls the "xc" procedure with obj.pk. On its first
 * SqlException it creates the relation table and the procedure, then retries once, with
 * state.createdProcedure shared across calls to stop further retries. create builds the
 * procedure's SQL text, and the connection is closed after every attempt.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using static CoreData.Net2.Logger;

namespace CoreData.Net2
{
   /// <summary>
   /// Removes the relations of the object whose related objects no longer exist.
   /// </summary>
   public class ProcRelationClean : StoredProcRelation
   {
      public ProcRelationClean() : base ()
      {
      }

      /// <summary>
      /// Runs the "xc" procedure for obj.pk; nothing is returned and errors are only posted.
      /// </summary>
      override public void execute( ObjectUser obj, ObjectList objList, DatabaseState state )
      {
         SqlCommand cmd = null;
         SqlConnection sqlConnection = obj.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;

         try
         {
            // The name must match the one built in create: "xc" + type name + list name, so a type
            // Order with a list Items calls [owner].[xcOrderItems].
            string strProc = "[" + DatabaseOwner + "].[" + "xc" 
                                  + obj.GetType().Name 
                                  + objList.objectName 
                                  + "]";

            cmd = new SqlCommand (strProc, sqlConnection);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter param = cmd.Parameters.Add ("@pk", SqlDbType.Int);
            // Only @pk is sent; the procedure itself decides which related rows count as gone by
            // looking at the related type's table.
            param.Value = obj.pk;
            cmd.ExecuteNonQuery ();
         }
         catch (SqlException e)
         {
            CDObject.Post(GetType ().FullName + " database error: " + e.Message + StoredProc.CommandData(cmd));

            // Retries once after creating the table and procedure; a second SqlException is only
            // posted.
            if (!state.createdProcedure)
            {
               state.createdProcedure = true;
               createRelationTable(obj, objList);
               create(obj, objList);
               this.execute(obj, objList, state);
            }
         }
         catch (Exception ex)
         {
            CDObject.Post(GetType ().FullName + " database error: " + ex.Message + StoredProc.CommandData(cmd));
         }
         finally
         {
            if (sqlConnection != null)
            {
               // This also runs after the nested retry has already closed the same connection;
               // closing an already closed SqlConnection does nothing.
               sqlConnection.Close ();
            }
         }

      }

      override public void create( ObjectUser obj, ObjectList objList )
      {
            string strProc;

            strProc = "create procedure [" 
                        + DatabaseOwner
                        + "].[" 
                        + "xc" 
                        + obj.GetType().Name 
                        + objList.objectName 
                        + "] \n"
                        + "@pk int \n";

            // A row is deleted only when no row in the table named by objList.type has a pk equal
            // to its fk. For example, pk 5 with fk rows 7 and 9, where only 7 exists in the
            // related table, loses just the 9 row.
            strProc = strProc 
                        + "as " 
                        + "\n" 
                        + "begin" 
                        + " \n" 
                        + "delete \n" 
                        + "from [" 
                        + DatabaseOwner
                        + "].[" 
                        + obj.GetType().Name 
                        + objList.objectName 
                        + "] \n" 
                        + "where pk = @pk" 
                        + " \n" 
                        + "and not exists (" 
                        + "\n" 
                        + "select * from [" 
                        + DatabaseOwner
                        + "].[" 
                        + objList.type.Name 
                        + "] \n" 
                        + "where [" 
                        + DatabaseOwner
                        + "].["
                        + objList.type.Name 
                        + "].pk = [" 
                        + DatabaseOwner
                        + "].[" 
                        + obj.GetType().Name 
                        + objList.objectName 
                        + "].fk \n" 
                        + ")" 
                        + " \n" 
                        + "end";

            // The text is only a create statement, with no drop before it.
            createDatabaseObject (obj.ObjectContext, strProc);
      }
   }
}
