/*
 * Base for procedure classes. It holds the database owner (schema), which defaults to dbo, and
 * runs a command text on the type library's connection, posting any error instead of throwing it.
 * CommandData formats a command and its parameters for log messages.
 */
using System;

using System.Data;
using System.Data.SqlClient;
namespace CoreData.Net2
{
	/// <summary>
	/// Summary description for StoredProc.
	/// </summary>
	public class StoredProc
	{

		/// <summary>
		/// CD .net procedure type
		/// </summary>
		public enum CDProcedureType : int
			{
			/// <summary>
			/// Each value is the character code of one letter; ProcedureInsert, for example, is 105
			/// ('i').
			/// </summary>
			ProcedureInsert = (int) 'i',
			ProcedureUpdate = (int) 'u', 
			ProcedureDelete = (int) 'd',
			ProcedureRead = (int) 'r',
			ProcedureWeak = (int) 'w',
			ProcedureVerifyWeak = (int) 'v',
			ProcedureCountWeak = (int) 'c',
			ProcedureRelation = (int) 'x',
			ProcedureDynamicColumn = (int) 'y',
			ProcedureCustom = (int) 'z',
			ProcedureMaxId = (int) 'm',
			}

		/// <summary>
		/// Prefix of the search procedures (ObjectDynamicList's match procedure).
		/// </summary>
		public const int SEARCH = (int) 's';

		private string _databaseOwner;
		public StoredProc()
		{
			DatabaseOwner = "dbo";
		}
		public StoredProc (string dbo)
		{
			DatabaseOwner = dbo;
		}
		public void createDatabaseObject (Context context, string strCommand)
		{
			SqlCommand command = null;	
			// The connection is used as given, so it must already be open. Any error, including
			// one caused by a closed connection, is only posted, and only while logging is on. The
			// connection is closed afterwards in every case, so a caller must reopen it before the
			// next use.
			SqlConnection connection = context.ContextTypeLibrary.TypeLibraryDatabaseConnection;
			try 
				{
				command = new SqlCommand (strCommand, connection);   
				command.ExecuteNonQuery ();

				} 
				catch   (Exception e)
					{
					CDObject.Post (  GetType().FullName + " database error: " + e.Message + "\n command: "+ strCommand );
					}
				finally
					{
					if (connection != null)
						connection.Close ();
					}
			}
		static public string CommandData (SqlCommand command)
			{
			// Parameters with a null value print as empty, and output parameters are tagged.
			string str = "command is NULL\n";

			if (command != null)
				{
				str = "\nprocedure name: " + command.CommandText + "\n";
				foreach	(SqlParameter item in command.Parameters)
					{
					string val = "";
					if (item.Value != null)
						val = item.Value.ToString ();
					if (item.Direction == ParameterDirection.Output)
						val += " (output)";
					str += " parameter " + item.ParameterName + ": " + val + "\n";
					}
				}
			return str;
			}
		public string  DatabaseOwner
		{
			get 
			{
				return _databaseOwner;
			}
			set 
			{
				_databaseOwner = value;
			}
		}
	}

	/// <summary>
	/// Kinds of search procedure; follows StoredProc.SEARCH in a procedure name.
	/// </summary>
	public enum StoredProcSearch : int
	{
		MATCH = (int) 'm',
	}
}
