/*
 * Maps web users, error reports and licenses onto ObjectUser subclasses and loads them through
 * named stored procedures. Every procedure runs against the one Context held by
 * LicenseObjectUtility, which is created on first use. The single-record finders read a primary
 * key from an output parameter and restore that object from the cache. The list finders return the
 * procedure's Result list. If reading a procedure's output throws, the error is swallowed and the
 * caller gets null.
 */
using System.IO;
using System.Xml.Serialization;
using CoreData.Net2;
using CoreData;
using System;
using System.Collections;
using System.Data;

namespace GaltaTec
{
	public class WebUser : ObjectUser
	{
		/// <summary>
		/// These fields are marked output only, while every WebLicense field is marked both input
		/// and output.
		/// </summary>
		[TransactionType(IsOutput = true)]
		public ObjectString Username;
		[TransactionType(IsOutput = true)]
		public ObjectString Password;
		[TransactionType(IsOutput = true)]
		public ObjectString RealName;
		
		/// <summary>
		/// Returns null when the pk output cannot be unboxed as an int or the cache restore throws,
		/// because the catch leaves webUser unset. An exception thrown by Execute itself is outside
		/// the try and reaches the caller.
		/// </summary>
		public static WebUser FindByName(string username)
		{
            WebUser webUser = null;
			StoredProcCustom proc = new StoredProcCustom("WebUserFindByName");
			// The username is passed through EscapeInputValue before it is bound as an NText
			// input.
			proc.Parameters["Username"] = new Parameter(StoredProcCustom.EscapeInputValue(username), SqlDbType.NText, ParameterDirection.Input);
            proc.Parameters["pk"] = new Parameter(0, SqlDbType.Int, ParameterDirection.Output);
            proc.Execute(LicenseObjectUtility.StaticContext);
            try
            {
                int pk = (int)((Parameter)proc.Parameters["pk"]).objValue;
                webUser = (WebUser)RestoreFromCache(LicenseObjectUtility.StaticContext, typeof(WebUser), pk);
            }
            catch
            {
            }

			return webUser;
		}
	}

	public class LicenseObjectUtility
	{
		/// <summary>
		/// Shared by all finders in this file through StaticContext, so every procedure call uses
		/// the same Context instance.
		/// </summary>
		private static Context _context = null;
		
		public static Context StaticContext
		{
			// Intitialize the singleton instance when requested
			get
			{
				if(_context == null)
				{
					_context = new Context();
					// A WebLicense is built only to read its type name, so the string "WebLicense"
					// selects the type library.
					_context.ContextTypeLibrary = CDObject.GetTypeLibrary((new WebLicense()).GetType().Name);
				}
				
				return _context;
			}
		}

		public static Stream ConfigInternal
		{
			get
			{
				// GetManifestResourceStream returns null when no resource has this name. Each call
				// opens a new stream, which the caller must dispose.
				return (new LicenseObjectUtility()).GetType().Assembly.GetManifestResourceStream("GaltaTec.ConfigInternal.xml");
			}
		}

		/// <summary>
		/// Returns true only when DatabaseCheck reports a count above zero, for example 3 gives
		/// true and 0 gives false. Any exception, including one from Execute, is caught and gives
		/// false.
		/// </summary>
		public static bool IsDatabaseInitialized()
		{
			bool initialized = false;
			try
			{
				StoredProcCustom proc = new StoredProcCustom("DatabaseCheck");
				proc.Parameters["count"] = new Parameter(0, SqlDbType.Int, ParameterDirection.Output);
				proc.Execute(StaticContext);
				int count = 0;
				try
				{
					// Unboxing fails when the output is not an int, and the inner catch then keeps
					// initialized false.
					count = (int)((Parameter)proc.Parameters["count"]).objValue;
					if (count > 0)
					{
						initialized = true;
					}
				}
				catch
				{
				}
			}
			catch
			{
			}
			return initialized;
		}
	}

	public class WebErrorReport : ObjectUser
	{
		[TransactionType(IsOutput = true)]
		public ObjectDateTime CreateDate;
		[TransactionType(IsOutput = true)]
		public ObjectString Description;
		[TransactionType(IsOutput = true)]
		public ObjectString Message;
		[TransactionType(IsOutput = true)]
		public ObjectString StackTrace;

		/// <summary>
		/// Returns the procedure's Result list, or null if reading it throws. Errors from Execute
		/// are not caught.
		/// </summary>
		public static ArrayList FindAll()
		{
			ArrayList array = null;
            StoredProcCustom proc = new StoredProcCustom("WebErrorReportFindAll");
            proc.Execute(LicenseObjectUtility.StaticContext);
            try
            {
                array = proc.Result;
            }
            catch
            {
            }

			return array;
		}
	}

	public class WebLicense : ObjectUser
	{
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectBool IsLicensed;
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectString UserIdentifier;
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectString SoftwareIdentifier;
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectString OptionString;
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectInt NumberOfDay;
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectDateTime CreateDate;
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectDateTime RetrieveDate;
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectString MachineCode;
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectString ModuleCode;
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectString KeyCode;
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectBool IsDeleted;
		[TransactionType(IsInput = true, IsOutput = true)]
		public ObjectBool IsManual;

		/// <summary>
		/// Both identifiers are escaped and bound as NText inputs. As in WebUser.FindByName, a
		/// failed pk read or cache restore yields null.
		/// </summary>
		public static WebLicense FindBySoftwareAndUserIdentifier(string softwareIdentifier, string userIdentifier)
		{
			WebLicense webLicense = null;
			StoredProcCustom proc = new StoredProcCustom("WebLicenseFindBySoftwareAndUserIdentifier");
            proc.Parameters["SoftwareIdentifier"] = new Parameter(StoredProcCustom.EscapeInputValue(softwareIdentifier), SqlDbType.NText, ParameterDirection.Input);
            proc.Parameters["UserIdentifier"] = new Parameter(StoredProcCustom.EscapeInputValue(userIdentifier), SqlDbType.NText, ParameterDirection.Input);
            proc.Parameters["pk"] = new Parameter(0, SqlDbType.Int, ParameterDirection.Output);
            proc.Execute(LicenseObjectUtility.StaticContext);
            try
            {
                int pk = (int)((Parameter)proc.Parameters["pk"]).objValue;
                webLicense = (WebLicense)RestoreFromCache(LicenseObjectUtility.StaticContext, typeof(WebLicense), pk);
            }
            catch
            {
            }

            return webLicense;
		}

		/// <summary>
		/// Returns null instead of a list if reading Result throws.
		/// </summary>
		public static ArrayList FindAll()
		{
			ArrayList array = null;
            StoredProcCustom proc = new StoredProcCustom("WebLicenseFindAll");
            proc.Execute(LicenseObjectUtility.StaticContext);
            try
            {
                array = proc.Result;
            }
            catch
            {
            }

            return array;
		}
	}
	
	public class LicenseObjectTypeLibrary : TypeLibrary
	{
		public override Type GetTypeFromLibrary(string type)
		{
			// Type.GetType without an assembly name searches only the calling assembly and
			// mscorlib, so only types in the GaltaTec namespace of this assembly resolve here;
			// unknown names give null.
			return Type.GetType("GaltaTec." + type);
		}
	}
}
