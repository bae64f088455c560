using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections;
using System.Threading;

namespace ValteRen
{
	// **************************************************************************************
	// Source: clsRunQueries
	// Description: Run the queries in the order given
	// **************************************************************************************
	public class clsRunQueries
	{
        /// <summary>
        /// Runs one query at a time on a worker thread and polls it for completion, timeout or
        /// stop, while pumping UI events.
        /// </summary>
        public ArrayList arraylistQueries = new ArrayList();
        public bool bReplaceTables = false;
		public DbConnection  con;
		public DbTransaction transaction = null;
		public bool reducedfetch = false;

		private clsQueryList clsquerylist = new clsQueryList();
		/// <summary>
		/// Set by Stop from the UI thread and reset at the start and end of each run.
		/// </summary>
		private bool bStopQuery = false; //USE THIS TO DEAL WITH STOP SIGNAL
		
		// Used to stop the query as required
		private DateTime datetimeThreadAbort = DateTime.Now;
		/// <summary>
		/// Stop compares elapsed time since datetimeThreadAbort with this 3-second window.
		/// </summary>
		private TimeSpan timespanAbortWait = TimeSpan.FromSeconds(3);

		public clsRunQueries(DbConnection connection)
		{
			con = connection;
		}
		/// <summary>
		/// Restores every field to its constructor default except con, transaction and
		/// reducedfetch.
		/// </summary>
		public void reInitialize()
		{
			arraylistQueries = new ArrayList();
			bReplaceTables = false;

			clsquerylist = new clsQueryList();
			bStopQuery = false;

			datetimeThreadAbort = DateTime.Now;
			timespanAbortWait = TimeSpan.FromSeconds(3);
		}

		public delegate void StatusHandler(string message);
		public event StatusHandler Status;

		protected void OnStatus(string message)
		{
			// If there are no subscribers, it's null!
			if (Status != null)
			{
				Status(message);
			}
		}
		public delegate void StatusArrayHandler(ArrayList list);
		public event StatusArrayHandler StatusArray;

		protected void OnStatusArray(ArrayList list)
		{
			// If there are no subscribers, it's null!
			if (StatusArray != null)
			{
				StatusArray(list);
			}
		}
		public string RunQueries(clsQuery q, clsElementStatus querystatus)
		{
			return RunQueries(q, querystatus, false);
		}

		/// <summary>
		/// Returns the error text, empty on success. Timeout is in minutes. Empty or unparseable
		/// text defaults to 10, so "1.5" gives 90 seconds.
		/// </summary>
		public string RunQueries(clsQuery q, clsElementStatus querystatus, bool quickRun)
		{
			DateTime dateTimePosted = DateTime.Now;
			double rTimeOut = 0;
			querystatus.StartTime = String.Format("{0:G}", dateTimePosted);

			// Set these to ""...we'll log any errors.
			querystatus.Status = "";
			querystatus.Error = "";

			// This allows the user to keep working...
			clsGlobal.DoEvents();

			try
			{
				OnStatus("Running: " + q.Name);

				clsGlobal.DoEvents();
				// Clears any stop request left over from an earlier run, so it cannot abort this
				// one.
				bStopQuery = false; // initialize before entering to sub-module

				clsRun clsrun = new clsRun(con);
				clsrun.quickRun = quickRun;
				// Get timeout value (in minutes)
				String slTimeOut = q.Timeout;
				if (string.IsNullOrEmpty(slTimeOut))
				{
					slTimeOut = "10";
				}

				try { rTimeOut = Convert.ToDouble(slTimeOut); }
				catch { rTimeOut = 10; }

				TimeSpan TimeOut = TimeSpan.FromMinutes(rTimeOut);

				// Build the query definition
				clsrun.q = q;
				clsrun.sAccess = q.DestinationDatabase;
				clsrun.reducedfetch = reducedfetch;
				clsrun.transaction = transaction;
                // Global flag set before each run for the worker's Access handling.
                clsGlobal.ConnectOnceToAccess = true;
				TimeSpan timespanDuration = DateTime.Now - datetimeThreadAbort;

				// Replace the table if the user wants to.
				if (bReplaceTables && !string.IsNullOrEmpty(q.DestinationDatabase))
				{
					try
					{
						clsRun temp = new clsRun(con);
						temp.quickRun = quickRun;
						temp.DropTable(clsrun.sAccess, q.Name);
					}
					catch
					{
						// No biggie if it fails.
					}
				}
				// Runs on its own thread so it can be aborted on timeout or stop while this thread
				// keeps the UI responsive.
				Thread ThreadQueryRun = new Thread(new ThreadStart(clsrun.RunQuery));
                ThreadQueryRun.Start();

				while (!(ThreadQueryRun.IsAlive || clsrun.sStatus == "Ran" || !string.IsNullOrEmpty(clsrun.sError))) { };
				// See if the command has timed out.
				while (  !(clsrun.sStatus == "Ran" || !string.IsNullOrEmpty(clsrun.sError))  )
				{
					OnStatusArray(clsrun.statusDisplay);
					clsGlobal.DoEvents();
					TimeSpan span = DateTime.Now - dateTimePosted;

					// Stop the query as required.
					if (bStopQuery)
					{
						timespanDuration = DateTime.Now - datetimeThreadAbort;
					}
					// Aborts when a stop was requested and there is no error yet or the wait has
					// passed, or when the timeout has elapsed and the worker has set no status.
					if ( (bStopQuery && (string.IsNullOrEmpty(clsrun.sError) || timespanDuration > timespanAbortWait))
						|| (span >= TimeOut && string.IsNullOrEmpty(clsrun.sStatus)))
					{			// stop signal is detected
						ThreadQueryRun.Abort();
						querystatus.Status = "Error";
						if (bStopQuery)
						{
							querystatus.Error = "Stopped (forced)";
						}
						else
						{
							querystatus.Error = string.Format("Timeout ({0:G} minutes)", rTimeOut);
						}
						// Writes the error into clsrun so the loop condition ends the polling.
						clsrun.sError = querystatus.Error;
						clsrun.sStatus = "Error";

						OnStatus("Stop Signal");
						OnStatus("Run All will be available in a few minutes.");
						OnStatus("You can resume working with other aspects of the system.");
						// Waits for the abort to finish before the state is read, so the worker
						// cannot overwrite it afterwards.
						while (ThreadQueryRun.IsAlive)  //this is to wait for aborting finished
						{
							Thread.Sleep(10);
							clsGlobal.DoEvents();
						}
					}
							
					if (!(clsrun.sStatus == "Ran" || !string.IsNullOrEmpty(clsrun.sError)))
					{
						Thread.Sleep(10);
						clsGlobal.DoEvents();
					}
				}

				// Separate transaction for each query
				if(clsrun.transaction == null || clsrun.transaction.Connection == null)
				{
			        if (transaction != null)
						transaction.Dispose();
				    transaction = null;
				}
				
				OnStatusArray(clsrun.statusDisplay);
				querystatus.Status = clsrun.sStatus;
				querystatus.Error = clsrun.sError;
				
				// initialize, having to re-run
				bStopQuery = false;

				//commit/rollback statment handling
				if (string.Compare(q.Sql.ToLower(), "commit") == 0 || string.Compare(q.Sql.ToLower(), "rollback") == 0)
				{
					if (clsrun.transaction == null)
					{
						if (transaction != null)
						{
							try
							{
								transaction.Dispose();
							}
							catch (Exception)
							{ }
							transaction = null;
						}
					}
				}

				ThreadQueryRun.Join();
			}
			catch (Exception ex)
			{
				querystatus.Error = ex.Message;
				querystatus.Status += "Error";
				OnStatus("Error (run): " + querystatus.Error);
				OnStatus("Stacktrace: " + ex.StackTrace);
			}
			DateTime dateTimeCompleted = DateTime.Now;
			querystatus.EndTime = String.Format("{0:G}", dateTimeCompleted);
			querystatus.ElapsedTime = String.Format("{0:G}", dateTimeCompleted - dateTimePosted);

			// So that the user can run simultaneous 
			// queries from the Run Query / Query Library tab.
			if (q.Error == null || q.Error == "")
			{
				OnStatus("Ran");
			}

			clsGlobal.DoEvents();

			return querystatus.Error;
		}

		public void Stop()
		{
			bStopQuery = true;
		}


	}
}
