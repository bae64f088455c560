/*
 * Represents one database lock together with its session details and chosen action. It can copy a
 * lock or a whole list, and it can match locks that belong to the same session. CloneList builds
 * its list by calling Clone on each element. FindSession finds the first match in a list by
 * calling SameSession on each entry.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace BeaconRCM
{
    public class DatabaseLock
    {
        public const string ACTION_DISCONNECT = "Disconnect";
        public const string ACTION_EXEMPT = "Exempt";
        public const string ACTION_NO_ACTION = "No Action";

        public DbConnection connection = null;
        public bool readonlyuser = false;
        public bool showingrid = true;

        public DateTime logontime = DateTime.MinValue;

        public int auditingsessionid = -1;

        public int lockid1 = -1;
        public int lockid2 = -1;

        public string action = null;
        public string desiredaction = null;
        public string blocking = null;
        public string lockedobject = null;
        public string lockedobjecttype = null;
        public string lockmode = null;
        public string locktype = null;
        public string machine = null;
        public string process = null;
        public string program = null;
        public string requestedlockmode = null;
        public string sessionid = null;
        public string sessionstatus = null;
        public string user = null;
        public string windowsuser = null;

        public TimeSpan locktime = TimeSpan.MinValue;

        /// <summary>
        /// Field-by-field copy. The strings are immutable, so changing a field on the copy leaves
        /// the original unchanged. The connection, however, is the same object in both.
        /// </summary>
        public DatabaseLock Clone()
        {
            DatabaseLock clone = new DatabaseLock();

            clone.connection = this.connection;
            clone.readonlyuser = this.readonlyuser;
            clone.showingrid = this.showingrid;
            clone.logontime = this.logontime;
            clone.auditingsessionid = this.auditingsessionid;
            clone.lockid1 = this.lockid1;
            clone.lockid2 = this.lockid2;
            clone.action = this.action;
            clone.desiredaction = this.desiredaction;
            clone.blocking = this.blocking;
            clone.lockedobject = this.lockedobject;
            clone.lockedobjecttype = this.lockedobjecttype;
            clone.lockmode = this.lockmode;
            clone.locktype = this.locktype;
            clone.machine = this.machine;
            clone.process = this.process;
            clone.program = this.program;
            clone.requestedlockmode = this.requestedlockmode;
            clone.sessionid = this.sessionid;
            clone.sessionstatus = this.sessionstatus;
            clone.user = this.user;
            clone.windowsuser = this.windowsuser;
            clone.locktime = this.locktime;

            return clone;
        }

        public static List<DatabaseLock> CloneList(List<DatabaseLock> locks)
        {
            // A null list returns null rather than an empty list.
            if (locks == null)
            {
                return null;
            }

            List<DatabaseLock> clone = new List<DatabaseLock>();
            DatabaseLock l;

            // Each element is cloned in order, so the result has the same count and indexes as the
            // input. A null element would throw when Clone is called on it.
            foreach (DatabaseLock databaselock in locks)
            {
                l = databaselock.Clone();
                clone.Add(l);
            }

            return clone;
        }

        /// <summary>
        /// All five identity fields (machine, program, process, user, sessionid) must be non-empty
        /// on this instance and ordinally equal on the other. For example, two locks that agree
        /// everywhere but both have a null sessionid do not match. If this.machine is empty, the
        /// method returns false before the argument is read.
        /// </summary>
        public bool SameSession(DatabaseLock databaselock)
        {
            return (!String.IsNullOrEmpty(this.machine) && databaselock.machine == this.machine
                && !String.IsNullOrEmpty(this.program) && databaselock.program == this.program
                && !String.IsNullOrEmpty(this.process) && databaselock.process == this.process
                && !String.IsNullOrEmpty(this.user) && databaselock.user == this.user
                && !String.IsNullOrEmpty(this.sessionid) && databaselock.sessionid == this.sessionid);
        }

        /// <summary>
        /// Returns the index of the first entry whose SameSession(findme) is true. It returns -1
        /// for a null list, an empty list, or no match.
        /// </summary>
        public static int FindSession(List<DatabaseLock> sessions, DatabaseLock findme)
        {
            if (sessions == null)
            {
                return -1;
            }

            for (int i = 0; i < sessions.Count; i++)
            {
                if (sessions[i].SameSession(findme))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
