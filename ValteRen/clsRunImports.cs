using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;

using System.Runtime.CompilerServices;

using System.Data.OleDb;
namespace ValteRen
{
    /// <summary>
    /// Runs one import on a worker thread while the calling thread polls it, pumping the UI and
    /// enforcing the timeout and stop request.
    /// </summary>
    public class clsRunImports
    {
        
        // Arraylist Handler because I let OracleExceptions get passed (thrown) to methods
	// that aren't guaranteed to end up in import-specific sections (which return
	// more detailed information as a arraylist).  Rather than write individual methods
	// for up the stack, I just create (one) arraylist to fake them out.
        public delegate void StatusArrayHandler(ArrayList list);
        /// <summary>
        /// Raised on every poll with the import's Display list, roughly every 10 ms while it runs,
        /// plus once at the end.
        /// </summary>
        public event StatusArrayHandler StatusArray;
        protected void OnStatusArray(ArrayList list)
        {
            if (StatusArray != null)
                StatusArray(list);
        }

        public delegate void StatusHandler(string message);
        public event StatusHandler Status;
        protected void OnStatus(string message)
        {
            if (Status != null)
                Status(message);
        }

        bool _stopImport = false;
        bool _replaceTables = false;
        public bool ReplaceTables
        {
            get { return _replaceTables; }
            set { _replaceTables = value; }
        }
        DateTime threadAbortTime = DateTime.Now;
        TimeSpan abortWaitTimeSpan = TimeSpan.FromSeconds(3);
        /// <summary>
        /// Resets the stop flag, replace flag and abort timing so the instance can be reused for
        /// another run.
        /// </summary>
        public void reInitialize()
        {
            _stopImport = false;
            _replaceTables = false;
            threadAbortTime = DateTime.Now;
            abortWaitTimeSpan = TimeSpan.FromSeconds(3);
        }
        /// <summary>
        /// Blocks until the import completes, times out or is stopped, then copies status and
        /// timings back onto the import.
        /// </summary>
        public void RunImports(clsImport import, clsElementStatus status)
        {
            DateTime startstamp = System.DateTime.Now;
            double dTimeout = 0;
            status.StartTime = string.Format("{0:G}", startstamp);
            status.Status = "";
            status.Error = "";
            Application.DoEvents();
            try 
            {
                OnStatus("Running: " + import.Name);
                Application.DoEvents();

                _stopImport = false;
                clsRunImport ci = new clsRunImport(import, status);
                ci.ReplaceTables = _replaceTables;
                try
                {
                    // Timeout is in minutes; a value that will not convert falls back to 10, so
                    // "2.5" gives 150 seconds.
                    dTimeout = Convert.ToDouble(import.Timeout);
                }
                catch
                {
                    dTimeout = 10; // default to 10 minutes?
                }
                TimeSpan timeout = TimeSpan.FromMinutes(dTimeout);
                
                TimeSpan partialBreakWaitTime = DateTime.Now - threadAbortTime;
                
                System.Threading.Thread thrImportData = new System.Threading.Thread(new System.Threading.ThreadStart(ci.ImportData));
                thrImportData.Start();
                // Spins until the worker has actually started, so the timeout clock below starts
                // with the import itself.
                while ((thrImportData.ThreadState & System.Threading.ThreadState.Unstarted) != 0)
                    ;

                DateTime threadStart = DateTime.Now;
                while (!ci.Complete)
                {
                    OnStatusArray(ci.Display);
                    // Checked each poll, so a stop or timeout takes effect within about one 10 ms
                    // cycle of the flag or deadline.
                    if (_stopImport || (DateTime.Now - threadStart) > timeout)
                    {
                        // Abort only requests the stop; the loop after this one still waits
                        // for the worker to unwind.
                        thrImportData.Abort();
                        status.Status = "Error";
                        if (_stopImport) // note that just because we asked it stop doesn't mean it will stop - can take unknown amt of time.
                        {
                            status.Error += "Stopped (forced)";
                        }
                        else
                        {
                            status.Error += string.Format("Timeout ({0:G} minutes)", dTimeout);
                        }
                        // Setting Complete ends the polling loop even though the worker may still
                        // be running.
                        ci.Complete = true;                        
                    }
                    if (!ci.Complete)
                    {
                        System.Threading.Thread.Sleep(10);
                        Application.DoEvents();
                    }

                }
                OnStatusArray(ci.Display);

                // Cleared before the wait so a Stop issued for this run does not carry over to the
                // next.
                _stopImport = false;
                // The worker is waited for with the UI pumped, so an aborted import has ended
                // before the next one can start.
                while (thrImportData.IsAlive)
                {
                    System.Threading.Thread.Sleep(10);
                    Application.DoEvents();
                }
            }
            catch (Exception e)
            {
                // Appended, so an error after a stop or timeout message is concatenated onto it.
                status.Error += e.Message;
                status.Status = "Error";
                OnStatus("Error (run): " + e.Message);
                OnStatus("Stacktrace: " + e.StackTrace);
            }
            DateTime endstamp = System.DateTime.Now;
            status.EndTime = string.Format("{0:G}", endstamp);
            status.ElapsedTime = string.Format("{0:G}", endstamp - startstamp);

            import.Status = status.Status;
            import.Error = status.Error;
            import.StartTime = status.StartTime;
            import.EndTime = status.EndTime;
            import.ElapsedTime = status.ElapsedTime;

            // "Ran" is reported only when no error or forced stop occurred.
            if (status.Status != "Error")
                OnStatus("Ran");
            
            Application.DoEvents();
        }
        /// <summary>
        /// Only sets a flag; the polling loop in RunImports does the abort.
        /// </summary>
        public void Stop()
        {
            _stopImport = true;
        }
    }
}
