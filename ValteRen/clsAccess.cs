/*
 * Builds OLE DB connection strings for Access files, creates empty database files and tables, and
 * opens and closes OleDbConnection objects with optional log lines. ConnectionString either uses
 * the given provider or probes Jet 4.0 and then ACE 12.0 by opening a test connection;
 * InterfaceToConnectionString wraps it with a message box. Failures are returned as a string
 * beginning with ERROR rather than thrown.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using ADOX;

namespace ValteRen
{
    public class clsAccess
    {
        // ******************
        // Connection Strings
        // ******************
        public static string sConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=";

        /// <summary>
        /// Prefix on ConnectionString failure messages; callers detect failure with StartsWith on
        /// this value.
        /// </summary>
        public const string ERROR = "Error";

		// For database modification .ini file...
		public const string sTypeAccessDate = "date";
		public const string sTypeAccessInteger = "integer";
		public const string sTypeAccessNumber = "double";
		public const string sTypeAccessMemo = "memo";
		public const string sTypeAccessString = "text";

        /// <summary>
        /// Example: provider "X" and path C:\db.mdb, with no mode, user or password, give
        /// "Provider=X; Data Source=C:\db.mdb;".
        /// </summary>
        public static string ConnectionString(string provider, string path, string user, string password, string mode)
        {
            if (string.IsNullOrEmpty(path))
            {
                return clsAccess.ERROR+": path should not be empty.";
            }

            string connection = "";
            string Semi = ";";
            string PROVIDER = "";

            // The part after the provider is built once so the same tail can be reused for each
            // provider tried below.
            PROVIDER += " Data Source=" + path + Semi;
            if (!string.IsNullOrEmpty(mode))
                PROVIDER += " Mode=" + mode + Semi;

            if (!string.IsNullOrEmpty(user))
                PROVIDER += " User=" + user + Semi;

            if (!string.IsNullOrEmpty(password))
                PROVIDER += " Jet OLEDB:Database Password=" + password + Semi;

            string PWRD = "Provider=";
            string TEMP = "";

            // With no provider given, a candidate is accepted only if a connection using it
            // actually opens.
            if (string.IsNullOrEmpty(provider))
            {
                bool fail = false;

                // If the provider isn't given up-front, you have no choice 
                // but to test it out
                OleDbConnection conTEST = null;
                // Automatic...try one
                try
                {
                    TEMP += PWRD + "Microsoft.Jet.OLEDB.4.0" + Semi;
                    connection = TEMP + PROVIDER;
                    conTEST = new OleDbConnection(connection);
                    conTEST.Open();
                }
                catch (Exception e)
                {
                    fail = true;
                }

                if (fail)
                {
                    // TEMP is replaced, not appended to, so the Jet prefix does not stay in the
                    // string.
                    fail = false;
                    try
                    {
                        TEMP = PWRD + "Microsoft.ACE.OLEDB.12.0" + Semi;
                        connection = TEMP + PROVIDER;
                        conTEST = new OleDbConnection(connection);
                        conTEST.Open();
                    }
                    catch (Exception e)
                    {
                        fail = true;
                        // Only a failure of this second attempt turns the result into an ERROR
                        // message carrying the last string tried and the exception text.
                        connection = clsAccess.ERROR + ": connection string (" + connection + ") could not be used to connect to database.\r\n" + e.Message;
                    }
                }
                if (!fail)
                {
                    conTEST.Close();
                }
            }
            else
            {
                TEMP += PWRD + provider + Semi;
                connection += TEMP + PROVIDER;
            }

            return connection;
        }
        /// <summary>
        /// On success the string comes back through the ref parameter; an ERROR result shows a
        /// message box and returns false.
        /// </summary>
        public static bool InterfaceToConnectionString(string provider, string path, string user, string password, string mode, ref string connectionstring)
        {
            connectionstring = ConnectionString(provider, path, user, password, mode);
            if (connectionstring.StartsWith(clsAccess.ERROR))
            {
                MessageBox.Show("An error occurred during construction of connection string.\r\n" + connectionstring);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Does nothing if a file already exists at the path; otherwise ADOX creates an empty
        /// database from the Access prefix in clsAuditQueries followed by the path.
        /// </summary>
        public static void CreateDatabase(string database)
        {
            if (!File.Exists(database))
            {
                CatalogClass catalog = new CatalogClass();

                catalog.Create(@clsAuditQueries.sConnectionStringAccess + database);
                catalog = null;
            }
        }
        public static void CreateAccessTable(OleDbConnection con, OleDbTransaction transaction, string table, string create)
        {
            //This function creates a (Access) table and deletes the old one (if it exists)
            try
            {
                // Dropping first lets the create succeed when the table exists; the empty catch
                // ignores the error raised when it does not.
                string command = "DROP TABLE " + table;
                OleDbCommand comm = new OleDbCommand(command, con, transaction);
                comm.ExecuteNonQuery();
            }
            catch { }
            try
            {
                string command = create;
                OleDbCommand comm = new OleDbCommand(command, con, transaction);
                comm.ExecuteNonQuery();
            }
            catch (OleDbException e)
            {
                string message = "Error creating Access table: " + e.Message + " (Error Code: " + e.ErrorCode + ")";
                // The caller's transaction is rolled back before rethrowing, so the caller must
                // not commit it afterwards.
                transaction.Rollback();
                throw new Exception(message);
            }
        }
		/// <summary>
		/// When log is true, writes the message and stack trace to the common log before opening
		/// and a confirmation after; a failed Open throws and skips the confirmation.
		/// </summary>
		public static void OpenWithLog(OleDbConnection con, string message, bool log)
		{
			if(log)
			{
			    clsGlobal.LogPostDateLine(clsGlobal.LogCommonName(), "Open Access connection - " + message);
					clsGlobal.LogPostDateLine(clsGlobal.LogCommonName(), "Stack Trace - " + clsGlobal.VerboseStackTrace());
			}
					con.Open();
			if(log)
			    clsGlobal.LogPostDateLine(clsGlobal.LogCommonName(), "Successfully opened Access connection - " + message);
		}
		/// <summary>
		/// Same as OpenWithLog but writes to the thread log.
		/// </summary>
		public static void OpenWithLogThread(OleDbConnection con, string message, bool log)
		{
			if(log)
			{
		        clsGlobal.LogPostDateLine(clsGlobal.LogThreadName(), "Open Access connection (thread) - " + message);
					clsGlobal.LogPostDateLine(clsGlobal.LogThreadName(), "Stack Trace (thread) - " + clsGlobal.VerboseStackTrace());
			}
					con.Open();
			if(log)
		        clsGlobal.LogPostDateLine(clsGlobal.LogThreadName(), "Successfully opened Access connection (thread) - " + message);
		}
		/// <summary>
		/// Closes and disposes the connection, then nulls the caller's variable through ref, so
		/// later use of it sees null.
		/// </summary>
		public static void CloseWithLog(ref OleDbConnection con, string message, bool log)
		{
			if(log)
		    {
		        clsGlobal.LogPostDateLine(clsGlobal.LogCommonName(), "Close Access connection - " + message);
					clsGlobal.LogPostDateLine(clsGlobal.LogCommonName(), "Stack Trace - " + clsGlobal.VerboseStackTrace());
			}

					if(con.State == System.Data.ConnectionState.Open)
				con.Close();

					if(con != null)
				con.Dispose();

					con = null;
			if(log)
			    clsGlobal.LogPostDateLine(clsGlobal.LogCommonName(), "Successfully closed Access connection - " + message);
		}
		/// <summary>
		/// Thread-log counterpart of CloseWithLog.
		/// </summary>
		public static void CloseWithLogThread(ref OleDbConnection con, string message, bool log)
		{
			if(log)
		    {
		        clsGlobal.LogPostDateLine(clsGlobal.LogThreadName(), "Close Access connection (thread) - " + message);
					clsGlobal.LogPostDateLine(clsGlobal.LogThreadName(), "Stack Trace (thread) - " + clsGlobal.VerboseStackTrace());
			}

					if(con.State == System.Data.ConnectionState.Open)
				con.Close();

					if(con != null)
				con.Dispose();

					con = null;
			if(log)
		        clsGlobal.LogPostDateLine(clsGlobal.LogThreadName(), "Successfully closed Access connection (thread) - " + message);

			
		}
    }
}
