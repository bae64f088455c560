/*
 * Static helpers in the style of Visual Basic string functions, plus shell command runners. Left,
 * Right and Mid clip their counts with Min, so a count past the end returns what is there. Mid
 * takes a 1-based start and returns an empty string when the start is past the end. RemoveMidnight
 * builds on Left and Mid, and RunCommandAsynchronous runs RunCommandSynchronous on a background
 * thread.
 */
using System;

namespace TagCheckerTool
{
    internal class clsGlobal
    {
        public static string Left(string s, int nLeft) {
            return s.Substring(0, Min(nLeft, s.Length));
        }
        public static string Right(string s, int nRight) {
            return s.Substring(s.Length - Min(nRight, s.Length));
        }
        /// <summary>
        /// nStart is 1-based and must be at least 1; for example Mid("abcdef", 2) gives "bcdef".
        /// </summary>
        public static string Mid(string s, int nStart) {
            if (nStart <= s.Length)
                return s.Substring(nStart - 1);
            else
                return "";
        }
        /// <summary>
        /// Length is clipped to the characters left: Mid("abcdef", 5, 10) takes Substring(4,
        /// Min(10, 2)), giving "ef".
        /// </summary>
        public static string Mid(string s, int nStart, int nLength) {
            if (nStart <= s.Length)
                return s.Substring(nStart - 1, Min(nLength, s.Length - nStart + 1));
            else
                return "";
        }

        public static int Max(int n1, int n2) {
            if (n1 > n2)
                return n1;
            else
                return n2;
        }

        public static int Min(int n1, int n2) {
            if (n1 < n2)
                return n1;
            else
                return n2;
        }

        public static string VBNumberSpacing(string s) {
            // This returns a string containing at 
            // least one space on each side of the number.

            if (Microsoft.VisualBasic.Information.IsNumeric(s))
                return " " + s + " ";
            else
                return s;
        }

        public const string sMidnight = "12:00:00 AM";

        public static string RemoveMidnight(string sDate) {
            // Remove Midnight if it exists in a date/time string:

            int MidnightStart;
            MidnightStart = sDate.IndexOf(sMidnight);

            // For "On 12:00:00 AM!" the match is at 3, Left keeps "On ", and Mid starts at 1-based
            // 3 + 11 + 1 = 15, giving "!", so the result is "On !".
            if (MidnightStart >= 0)
                return Left(sDate, MidnightStart) +
                       Mid(sDate, MidnightStart + sMidnight.Length + 1);
            else
                return sDate;
        }


        //----------------------------------------------------------------------
        //
        // This shell procedure executes a command and waits until its output is read.
        //
        public static void RunCommandSynchronous(object command){
            // cmd /c runs the command and then exits; output is redirected so it can be read
            // below, which needs UseShellExecute false.
            System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo("cmd", "/c " + command);
            procStartInfo.RedirectStandardInput = true;
            procStartInfo.RedirectStandardOutput = true;
            procStartInfo.UseShellExecute = false;
            procStartInfo.CreateNoWindow = true;

            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo = procStartInfo;
            proc.Start();
            try
            {
                // Reading to the end blocks until the process closes its output, which is what
                // makes this call wait.
                string result = proc.StandardOutput.ReadToEnd();
            }
            catch (Exception) { }
       }
       public static void RunCommandAsynchronous(string command){
          // A background thread does not keep the application running once the foreground threads
          // end.
          System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(clsGlobal.RunCommandSynchronous));
          t.IsBackground = true;
          t.Start(command);
       }
    }
}
