/*
 * Records the result of one timed operation as ready-to-display strings: start, end and elapsed
 * time, the filter used, a status and an error message. The full constructor formats its DateTime
 * inputs once, so callers only ever see text. Clone and CloneArray copy every field into new
 * instances.
 */
using System;
using System.Windows.Forms;

namespace ValteRen
{
    public class clsElementStatus
    {
        public string Status;
        public string Error;

        public string StartTime;
        public string EndTime;
        public string ElapsedTime;

        public string Filter; // Filter used to generate the query results

        public clsElementStatus()
        {
        }

        public clsElementStatus(DateTime startTime, DateTime endTime, string filter,
            string status, string error)
        {
            StartTime = string.Format("{0:G}", startTime);
            EndTime = string.Format("{0:G}", endTime);
            // The TimeSpan "G" format always shows days and seven fraction digits, so 65 seconds
            // becomes 0:00:01:05.0000000.
            ElapsedTime = string.Format("{0:G}", endTime - startTime);

            Filter = filter;

            Status = status;
            Error = error;
        }

        public clsElementStatus Clone()
        {
            return new clsElementStatus
            {
                Status = Status,
                Error = Error,
                StartTime = StartTime,
                EndTime = EndTime,
                ElapsedTime = ElapsedTime,
                Filter = Filter
            };
        }

        public static clsElementStatus[] CloneArray(clsElementStatus[] querystatuses)
        {
            // Null or empty input gives null, not an empty array.
            if (querystatuses == null || querystatuses.Length == 0)
            {
                return null;
            }

            clsElementStatus[] querystatus = new clsElementStatus[querystatuses.Length];

            for (int i = 0; i < querystatuses.Length; i++)
            {
                // Null entries stay null at the same index in the copy.
                if (querystatuses[i] != null)
                {
                    querystatus[i] = querystatuses[i].Clone();
                }
            }

            return querystatus;
        }
    }
}
