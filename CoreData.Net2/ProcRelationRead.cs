/*
 * Reads the fk of every row whose pk matches the object's pk, from the relation table whose name
 * is the object's type name followed by the list's objectName, through an "xr"-prefixed stored
 * procedure. Each fk is added to result as an int. execute clears result first, so result reflects
 * only the latest call. On the first SqlException, execute creates the relation table and the
 * procedure and retries once, guarded by state.createdProcedure. Other exceptions are only posted
 * and leave result holding whatever rows were read before the failure.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data;
using static CoreData.Net2.Logger;

namespace CoreData.Net2
{
   /// <summary>
   /// ProcRelationRead determines which relationships exist for the object.  
   /// </summary>
   public class ProcRelationRead : StoredProcRelation
   {
      private ArrayList _result;

      public ProcRelationRead () : base ()
      {
         _result = new ArrayList ();
      }

      public override void execute( ObjectUser obj, ObjectList objList, DatabaseState state )
      {
         _result.Clear ();
         SqlCommand cmd = null;
         SqlDataReader sqlReader = null;
         SqlConnection sqlConnection = obj.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;

         try
         {
            string strProc = "[" + DatabaseOwner + "].[" + "xr" 
               + obj.GetType().Name
               + objList.objectName
               + "]";

            cmd = new SqlCommand(strProc, sqlConnection);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@pk",SqlDbType.Int);
            param.Value = obj.pk;

            sqlReader = cmd.ExecuteReader();
            while( sqlReader.Read() )
            {
               // GetInt32(0) reads the first column as an int; the procedure built by create
               // selects only fk.
               _result.Add( sqlReader.GetInt32(0) );
            }
            sqlReader.Close();
            sqlReader = null;
         }
         catch (SqlException e)
         {
            // The reader is closed first, so no open reader is left when the retry runs.
            if (sqlReader != null)
            {
               sqlReader.Close();
               sqlReader = null;
            }

            CDObject.Post(GetType ().FullName + " database error: " + e.Message + StoredProc.CommandData(cmd));

            if ( !state.createdProcedure )
            {
               state.createdProcedure = true;
               createRelationTable(obj, objList);
               create(obj,objList);
               this.execute(obj,objList,state);
            }

         }
         catch (Exception ex)
         {
            CDObject.Post (GetType ().FullName + " database error: " + ex.Message + StoredProc.CommandData(cmd));
         }
         finally
         {
            // Covers the non-SqlException path, where the reader may still be open.
            if (sqlReader != null)
            {
               sqlReader.Close();
               sqlReader = null;
            }

            if( sqlConnection != null )
            {
               sqlConnection.Close();
            }
         }

      }

      override public void create( ObjectUser obj, ObjectList objList )
      {
         string strProc;

         strProc = "create procedure [" 
            + DatabaseOwner 
            + "].[" 
            + "xr" 
            + obj.GetType().Name 
            + objList.objectName 
            + "] \n"
            + "@pk int \n";

         strProc = strProc 
            + "as " 
            + "\n" 
            + "begin" 
            + " \n" 
            + "select fk \n" 
            + "from [" 
            + DatabaseOwner 
            + "].[" 
            + obj.GetType().Name 
            + objList.objectName 
            + "] \n" 
            + "where pk = @pk" 
            + " \n" 
            + "end";

         createDatabaseObject (obj.ObjectContext, strProc);
      }

      /// <summary>
      /// This is the same list instance that the next execute clears, so callers must copy it to
      /// keep its contents.
      /// </summary>
      public ArrayList result
      {
         get { return _result; }
      }
   }
}
