/*
 * Appends timestamped lines to one log file through static state shared by every caller. post
 * lazily opens the file in append mode from LogPath and LogFile, prefixes any SourceName, writes a
 * year-month-day-hour:minute:second stamp and flushes. Setting LogPath or LogFile closes the open
 * stream so the next post reopens at the new location.
 */
using System;
using System.IO;

namespace CoreData.Net2
{
	public class Logger
	{
		///////////////////////////////////////////////////////////////////////////
		///	Constructors/Destructors
		/// /////////////////////////////////////////////////////////////////////////
		private Logger()
		{
		}

		/// <summary>
		/// Runs cleanup when the private instance held in _logger is finalized, closing the shared
		/// writer and stream.
		/// </summary>
		~Logger()
		{
			cleanup();
		}


		///////////////////////////////////////////////////////////////////////////
		///	Static Methods
		/// /////////////////////////////////////////////////////////////////////////
		private static void cleanup()
		{
			try
			{
				if (_writer != null)
				{
					try
					{
						_writer.Close();
					}
					catch {}

					// Cleared even if Close throws, so post reopens instead of reusing a closed
					// writer.
					_writer = null;
				}

				if (_stream != null)
				{
					try
					{
						_stream.Close();
					}
					catch {}

					_stream = null;
				}
			}
			catch
			{
			}
		}

		public static void post(string message)
		{
			if (_sourceName.Length > 0)
				message = _sourceName + " " + message;

			if (_stream == null)
			{
				// validPath supplies the separator between directory and name, so the defaults
				// give ".\CoreData.log"; Append creates the file if missing.
				_stream = new FileStream(validPath(LogPath)+LogFile, FileMode.Append);
				_writer = new StreamWriter(_stream);
			}

			DateTime now = new DateTime(DateTime.Now.Ticks);
			_writer.WriteLine("{0:d4}-{1:d2}-{2:d2}-{3:d2}:{4:d2}:{5:d2} {6}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, message);
			// Flushing each line keeps the file current if the process ends without cleanup.
			_writer.Flush();
		}

		public static string validPath(string path)
		{
			string realPath = path;
			// Appends the directory separator only when missing, so "C:\logs" becomes "C:\logs\"
			// (and "/var/log" "/var/log/"); an empty path throws here.
			if (realPath.Substring(realPath.Length-1) != Path.DirectorySeparatorChar.ToString())
				realPath = realPath + Path.DirectorySeparatorChar;

			return realPath;
		}

		///////////////////////////////////////////////////////////////////////////
		///	Accessors
		/// /////////////////////////////////////////////////////////////////////////
		public static string LogFile
		{
			get {return _logFile;}
			set
			{
				_logFile = value;
				// Closing here makes the next post open the newly named file.
				cleanup();
			}
		}

		public static string LogPath
		{
			get {return _logPath;}
			set
			{
				_logPath = value;
				cleanup();
			}
		}

		public static string SourceName
		{
			get {return _sourceName;}
			set {_sourceName = value;}
		}

		///////////////////////////////////////////////////////////////////////////
		///	Static Variables
		/// /////////////////////////////////////////////////////////////////////////
		static private Logger _logger = new Logger();
		static private FileStream _stream = null;
		static private StreamWriter _writer = null;

		static private string _logFile = "CoreData.log";
		/// <summary>
		/// Already ends with a backslash, so validPath leaves it unchanged on Windows.
		/// </summary>
		static private string _logPath = @".\";
		static private string _sourceName = string.Empty;
	}
}
