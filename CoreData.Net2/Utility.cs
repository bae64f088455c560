/*
 * Static helpers that turn strings into dates, doubles, ints and bools, returning a fixed default
 * instead of throwing. They also add a trailing backslash to paths and forward log messages to a
 * LoggerService client created on first use.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;

using CoreData.Net2.LoggerService;

namespace CoreData.Net2
{
	public class Utility
	{
		public Utility()
		{}

		public static DateTime StringToDateTime( string	data)
		{
			DateTime utcDate = DateTime.MinValue ;

			// Reads fixed positions: year at 0–3, month at 5–6, day at 8–9. The characters at 4
			// and 7 are never checked, so any separator works. A bad part makes intParse give 0,
			// the DateTime constructor then throws, and MinValue is returned.
			if (data.Length > 9)
			{
				try
				{		
					int year = intParse (data.Substring(0,4));
					int month = intParse( data.Substring(5,2));
					int day =  intParse( data.Substring(8,2));
					utcDate = new DateTime (year,month,day);
				}
				catch{}
			}

			return utcDate;
		}

		public static string validPath(	string	path)
		{
			string tmpPath = path;

			// Adds "\" only when it is missing, so "C:\data" and "C:\data\" both become
			// "C:\data\".
			if ( tmpPath.Substring(tmpPath.Length -1) != "\\")
			{
				tmpPath = tmpPath + "\\";
			}

			return tmpPath;
		}

		/*
		 * Test case :  
		 * .31
		 * 0.31 
		 * 31
		 * 3.1 
		 * 31.
		 * -0.31 
		 * -.31 
		 * -31 
		 * -1.175E-37 
		 * -1.79769313486232E308 
		 * 20000.E+10 
		 */
		public static double doubleParse(string number)
		{
			double doubleValue = 0;
			if (number != null && number.Length > 0 )
			{
				// Parses with the current culture's decimal separator and leaves 0 when parsing
				// fails.
				Double.TryParse(number,NumberStyles.Float,NumberFormatInfo.CurrentInfo,out doubleValue);	

			}
			return doubleValue;

		}

		public static int intParse(	string	number)
		{
			int intValue = 0;
			if (number != null && number.Length > 0)
			{
				try
				{
					// Overflow or non-digit text throws, and the catch leaves 0.
					intValue = int.Parse (number);
				}
				catch{}
			}

			return intValue;
		}

		public static bool boolParse(string	value)
		{
			bool      boolValue = false;
			if (value != null && value.Length > 0)
			{
				try
				{
					// Only "true" or "false", in any letter case, parse; anything else stays
					// false.
					boolValue = bool.Parse (value);
				}
				catch{}
			}

			return boolValue;
		}

		private	static LoggerService.LoggerService _loggerService = null;

		/// <summary>
		/// Post message on web service
		/// </summary>
		/// <param name="message"></param>
		public static void Post(string message)
		{
			try
			{
				// One client is built on first use and reused for later posts; a failure in
				// construction or sending is swallowed.
				if (_loggerService == null)
				{
					_loggerService = new LoggerService.LoggerService();
				}
				_loggerService.Post(message );
			}
			catch{}

		}
		
	}
	

}
