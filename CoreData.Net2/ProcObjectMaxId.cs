using System;
using System.Data;
using System.Data.SqlClient;
using static CoreData.Net2.Logger;

namespace CoreData.Net2
{
   /// <summary>
   /// For objects that have not been persited, GetMaxId retrieves the next identity value for the object.
   /// </summary>
   public class ProcObjectMaxId : StoredProcObject
   {
      private int _pk = 0;
      private bool _isSuccessful = false;

      public ProcObjectMaxId () : base ()
      {
      }

      /// <summary>
      /// Reads the table's current identity through the "m" procedure; IsSuccessful is false
      /// whenever the value could not be read.
      /// </summary>
      public override void execute (ObjectUser obj, DatabaseState state, bool isRecursive)
      {
         _pk = 0;
         _isSuccessful = false;
         SqlCommand cmd = null;
         SqlConnection sqlConnection = obj.ObjectContext.ContextTypeLibrary.TypeLibraryDatabaseConnection;

         //	Do this to signal a failed read.
         obj.IsSuccessfulRead = false;

         try
         {
            cmd = new SqlCommand ("[" + DatabaseOwner + "].[" + "m" + obj.GetType().Name + "]", sqlConnection);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter param = cmd.Parameters.Add ("@pk", SqlDbType.Int);
            param.Direction = ParameterDirection.Output;
            cmd.ExecuteNonQuery ();

            _pk = (int)cmd.Parameters["@pk"].Value;

				//	Do this to signal a successful read.
				_isSuccessful = true;
         }
         catch (SqlException e)
         {
            
            CDObject.Post(GetType ().FullName + " database error: " + e.Message + StoredProc.CommandData(cmd));

            // Creates and updates the table, then drops and recreates the procedure so a stale
            // definition is replaced before the single retry.
            if (state.createdProcedure == false)
            {
               state.createdProcedure = true;
               createTable (obj);
               updateTable (obj);
               // The drop fails when the procedure does not exist yet; createDatabaseObject is
               // relied on to absorb that.
               drop (obj);
               create (obj);
               this.execute (obj, state, isRecursive);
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
               sqlConnection.Close ();
            }
         }
      }

      public override void create (ObjectUser obj)
      {
         string strProc;

         strProc = "create procedure [" + DatabaseOwner + "].[" 
            + "m" 
            + obj.GetType().Name + "] \n"
            + "@pk int output \n";

         strProc = strProc + "as " + "\n" + "begin" + " \n";

         // IDENT_CURRENT is null for a table that is missing or not visible, so the seed is used
         // instead.
         strProc = strProc + "select @pk = IDENT_CURRENT('[" 
            + DatabaseOwner
            + "].[" 
            + obj.GetType().Name + "]') \n";

         strProc = strProc + "if (@pk is null) set @pk = IDENT_SEED('[" 
            + DatabaseOwner
            + "].[" 
            + obj.GetType().Name + "]') \n";

         // A table that has never held a row reports the seed itself, which is the next id.
         strProc = strProc + "if exists (select * from sys.identity_columns where object_id = OBJECT_ID('[" 
            + DatabaseOwner
            + "].[" 
            + obj.GetType().Name + "]') and last_value is null) set @pk = @pk - 1 \n";

         strProc = strProc + "end";

         createDatabaseObject (obj.ObjectContext, strProc);
      }

      public override void drop( ObjectUser obj )
      {
         string strCmd;

         strCmd = "drop procedure [" + DatabaseOwner + "].[" 
            + "m" 
            + obj.GetType().Name + "] \n";

         createDatabaseObject(obj.ObjectContext, strCmd);
      }

      /// <summary>
      /// One past the current identity, e.g. current 41 gives 42. For a table that has never
      /// held a row, the procedure returns one less than the seed, so a seed of 1 gives 1.
      /// </summary>
      public int MaxId
      {
         get { return _pk + 1; }
      }

      public bool IsSuccessful
      {
         get { return _isSuccessful; }
      }
   }
}
