/*
 * Reads and writes Beacon settings, and loads and saves configuration rows, projects, contacts and
 * tag (equipment) types in the RCM database. Local settings such as output paths and the RCM and
 * MELRADEX connection details come from a lazily created AppConfig. Passwords are stored there as
 * DES-encrypted Base64 and decrypted on read, and the connection details are cached in static
 * fields until a refresh or a set replaces them. Most database methods get a connection from
 * DatabaseUtility.ConnectToRCM and run Oracle commands on it. Project reads and writes call
 * DatabaseUtility.CheckProjectDateColumns first, and saving a project rebuilds all of its contact
 * links. Tag types can be imported row by row from an Excel workbook, and each row is inserted or
 * updated by a case-insensitive code match within its code type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.Data.OracleClient;

namespace BeaconRCM
{
	/// <summary>
	/// Summary description for ConfigurationUtility.
	/// </summary>
	public class ConfigurationUtility
	{
		#region Class Members

		public static string BeaconVersionInfo = "Version 2.0.0003";
		/// <summary>
		/// Backing field for ConfigFile; it stays null until that property is first read, and every
		/// getter and setter below then shares the one instance.
		/// </summary>
		private static AppConfig configFile = null;
		/// <summary>
		/// Cache for the RCM connection details. It is null until the first
		/// GetRCMDatabaseConnectionInfo call, replaced by a refresh, and changed in place by
		/// SetRCMDatabaseConnectionInfo so that callers holding the object see the new values.
		/// </summary>
		private static DatabaseConnectionInformation rcmDatabaseConnectionInfo = null;
		/// <summary>
		/// Cache for the MELRADEX connection details, handled the same way as the RCM cache by the
		/// MELRADEX get and set methods.
		/// </summary>
		private static DatabaseConnectionInformation melradexDatabaseConnectionInfo = null;
		/// <summary>
		/// Used as both the DES key and the IV by Encrypt and Decrypt, so it must be exactly eight
		/// bytes. Changing it makes every password already stored through Encrypt fail to decrypt.
		/// </summary>
		private static byte[] bytes = Encoding.ASCII.GetBytes("CHANGEME");
		public enum ConfigAttributes
		{
			Database_Conifg,
			Audit_Message,
			Company_Profile
		}

		public enum ConfigKeys
		{
			RCMHost,
			RCMPort,
			RCMUsername,
			RCMPassword,
			RCMsid,
			MELRADEXHost,
			MELRADEXPort,
			MELRADEXUsername,
			MELRADEXPassword,
			SPIsid
		}

		public enum CompanyProfileDataKeys
		{
			As_Built_Date_Addition
		}

		#region Enums for the audit error messages
		/// <summary>
		/// Each member has an explicit number, so its integer value stays the same when members are
		/// added or reordered. The numbering starts at 1, so zero matches no member of this enum or
		/// of the audit enums below.
		/// </summary>
		public enum LoopAuditErrorMessageKeys
		{
			Loop_name_has_changed_in_MELRADEX = 1,
			Loop_created_in_MELRADEX_without_a_reservation = 2,
			Loop_Issued_for_construction_date_has_passed = 3,
			Loop_AsBuilt_date_has_passed = 4,
			Loop_has_been_merged_and_a_dummy_has_been_left_behind = 5,
			Loop_has_no_tags_associated_with_it = 6,
			Duplicate_loop_name_in_MELRADEX = 7,
			Reserved_loop_in_RCM_is_not_found_in_corresponding_project_in_MELRADEX = 8,
			Loop_has_no_tags_in_MELRADEX = 9,
			Claimed_Loop_Deleted_From_MELRADEX = 10,
			Loop_has_tags_awaiting_approval = 11,
			Loop_has_no_revisions = 12,
			Loop_has_been_deleted_from_MELRADEX = 13,
			Loop_has_been_merged_in_MELRADEX = 14
		}

		public enum TagAuditErrorMessageKeys
		{
			Tag_name_has_changed_in_MELRADEX = 1,
			Tag_Issued_for_construction_date_has_passed = 2,
			Tag_has_been_merged_and_dummy_left_behind = 3,
			Tag_does_not_have_a_loop_associated_with_it = 4,
			Claimed_tag_deleted_from_MELRADEX = 5,
			Duplicate_tag_name_in_MELRADEX = 6,
			Loop_found_for_the_tag_in_MELRADEX_does_not_match_the_loop_found_in_RCM = 7,
			Tag_has_no_revisions_in_RCM = 8
		}

		public enum LoopRevisionAuditErrorMessageKeys
		{
			Loop_claimed_to_a_project_without_a_reserved_revision = 1,
			Loop_revision_is_reserved_but_the_loop_is_not_claimed_to_a_project = 2,
			Loop_revision_IFC_date_has_passed = 3,
			Loop_revision_AsBuilt_date_has_passed = 4,
			Loop_revision_not_found_in_MELRADEX = 5,
			Loop_revision_found_in_MELRADEX_but_not_in_RCM = 6,
			Loop_revision_does_not_match_the_loop_revision_in_MELRADEX = 7,
			MELRADEX_loop_revision_history_does_not_follow_the_proper_schema = 8,
			Loop_Revision_Number_not_Valid_in_MELRADEX = 9,
			Loop_revision_number_changed_in_MELRADEX = 10
		}

		public enum TagRevisionAuditErrorMessageKeys
		{
			Tag_revision_is_reserved_but_the_tag_is_not_claimed_to_a_project = 1,
			Tag_revision_IFC_date_has_passed = 2,
			Tag_revision_AsBuilt_date_has_passed = 3,
			Tag_revision_verify_when_hard_revision_is_to_be_merged = 4,
			Tag_revision_found_in_MELRADEX_but_tag_is_not_approved_in_RCM = 5,
			Tag_revision_found_in_MELRADEX_but_not_in_RCM = 6,
			Tag_revision_name_changed_in_MELRADEX = 7,
			Tag_revision_has_an_invalid_number = 8,
			Tag_Revision_has_been_deleted_from_MELRADEX = 9,
			MELRADEX_tag_revision_history_does_not_follow_the_proper_schema = 10
		}

		/// <summary>
		/// Panel_AsBuilt_date_has_passed (3) and Panel_asbuilt_date_has_passed (9) differ only in
		/// letter case but are separate members with separate values. Likewise
		/// Panel_Issued_for_construction_date_has_passed (2) and Panel_construction_date_has_passed
		/// (8) are separate.
		/// </summary>
		public enum PanelAuditErrorMessageKeys
		{
			Panel_name_has_changed_in_MELRADEX = 1,
			Panel_Issued_for_construction_date_has_passed = 2,
			Panel_AsBuilt_date_has_passed = 3,
			Panel_deleted_from_MELRADEX = 4,
			Claimed_panel_deleted_from_MELRADEX = 5,
			Duplicate_panel_name_in_MELRADEX = 6,
			New_panel_has_been_created_in_MELRADEX = 7,
			Panel_construction_date_has_passed = 8,
			Panel_asbuilt_date_has_passed = 9
		}

		public enum StripAuditErrorMessageKeys
		{
			Strip_name_has_changed_in_MELRADEX = 1,
			Strip_Issued_for_construction_date_has_passed = 2,
			Strip_AsBuilt_date_has_passed = 3,
			Strip_deleted_from_MELRADEX = 4,
			Claimed_strip_deleted_from_MELRADEX = 5,
			Duplicate_strip_name_in_MELRADEX = 6,
			New_strip_has_been_created_in_MELRADEX = 7,
			Strip_construction_date_has_passed = 8,
			Strip_asbuilt_date_has_passed = 9
		}
		/// <summary>
		/// Same numbering scheme as the other audit enums, with values 1 to 6.
		/// </summary>
		public enum StripRevisionAuditErrorMessageKeys
		{
			Strip_revision_IFC_date_has_passed_and_revision_not_in_MELRADEX = 1,
			Strip_revision_AsBuilt_date_has_passed_and_revision_not_in_MELRADEX = 2,
			Strip_revision_has_been_deleted_from_MELRADEX = 3,
			Strip_revision_found_in_MELRADEX_but_not_in_RCM = 4,
			Strip_revision_has_an_invalid_number = 5,
			MELRADEX_strip_revision_history_does_not_follow_the_proper_schema = 6
		}
		#endregion

		#endregion

		#region ::public static BeaconRCM.AppConfig ConfigFile
		/// <summary>
		/// Gets the App.config file settings
		/// </summary>
		public static AppConfig ConfigFile
		{
			get
			{
				// Created on the first read only. ConfigType is set to Local before the instance
				// is handed out, so every later caller gets the same locally configured AppConfig.
				if (configFile == null)
				{
					configFile = new AppConfig();
					configFile.ConfigType = AppConfig.LocalOrRemote.Local;
				}

				return configFile;
			}
		}
		#endregion

		#region ::private static OracleParameter CreateStringParameter(string name, string value)
		/// <summary>
		/// Builds a VarChar bind parameter. A null value is sent as DBNull so the column is set to
		/// SQL NULL; for example, a null contact email is stored as NULL rather than as an empty
		/// string.
		/// </summary>
		private static OracleParameter CreateStringParameter(string name, string value)
		{
			OracleParameter param = new OracleParameter(name, OracleType.VarChar);
			param.Value = value == null ? (object)DBNull.Value : value;
			return param;
		}
		#endregion

		#region ::public static void SetConfigValue(string attribute, string key, string value)
		/// <summary>
		/// Performs an upsert on CONFIGURATION keyed by ATTRIBUTE and KEY. It first looks for an
		/// existing row, then updates it by CONFIG_ID or inserts a new one. GetConfigValue reads
		/// the VALUE column back as raw bytes decoded as ASCII.
		/// </summary>
		public static void SetConfigValue(string attribute, string key, string value)
		{
			// The text returned by DbBlob is built straight into both the update and the insert
			// SQL as the VALUE expression; it is not bound as a parameter.
			string updatesql = DatabaseUtility.DbBlob(value, DatabaseUtility.RCM_Make);
			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();

			string sql = @"select * from CONFIGURATION where ATTRIBUTE = :CONFIGATTRIBUTE and KEY = :CONFIGKEY";
			OracleCommand selectCommand = new OracleCommand(sql, myConnection);
			selectCommand.Parameters.Add(CreateStringParameter(":CONFIGATTRIBUTE", attribute));
			selectCommand.Parameters.Add(CreateStringParameter(":CONFIGKEY", key));
			// The reader is used only to decide between update and insert and to fetch the row ID.
			OracleDataReader myReader = selectCommand.ExecuteReader();
			OracleCommand writeCommand = new OracleCommand();
			writeCommand.Connection = myConnection;
			if (myReader.HasRows)
			{
				myReader.Read();
				// Oracle NUMBER columns arrive as boxed decimal. The value must be unboxed as
				// decimal before the conversion to int, because a direct (int) cast of the boxed
				// value throws InvalidCastException.
				int id = (int)(decimal)myReader["CONFIG_ID"];
				// Updates only the first matching row by its CONFIG_ID. If duplicate ATTRIBUTE/KEY
				// rows exist, the others keep their old values, and GetConfigValue may read either
				// one.
				sql = @"update CONFIGURATION set VALUE = " + updatesql + @" where CONFIG_ID = " + id;
			}
			else
			{
				// Insert path. The attribute and key are bound again on the write command because
				// the select command's parameters belong to that command alone.
				sql = @"insert into CONFIGURATION (ATTRIBUTE, KEY, VALUE) values (:CONFIGATTRIBUTE, :CONFIGKEY, " + updatesql + ")";
				writeCommand.Parameters.Add(CreateStringParameter(":CONFIGATTRIBUTE", attribute));
				writeCommand.Parameters.Add(CreateStringParameter(":CONFIGKEY", key));
			}
			// The reader is closed before the write command runs on the same connection.
			myReader.Close();

			writeCommand.CommandText = sql;
			writeCommand.ExecuteNonQuery();
		}
		#endregion

		#region ::public static string GetConfigValueCheck(string attribute, string key)
		/// <summary>
		/// Returns the stored value, or creates a default the first time. When no value exists, the
		/// key with underscores turned into spaces is saved and returned. For example, key
		/// "Loop_has_no_revisions" yields and stores "Loop has no revisions". An empty stored value
		/// is not null, so it is returned as is.
		/// </summary>
		public static string GetConfigValueCheck(string attribute, string key)
		{
			string value = GetConfigValue(attribute, key);
			if (value == null)
			{
				value = key.Replace('_', ' ');
				SetConfigValue(attribute, key, value);
			}
			return value;
		}
		#endregion

		#region ::public static string GetConfigValue(string attribute, string key)
		/// <summary>
		/// Returns null when no row matches. It also returns null when the VALUE column cannot be
		/// read as a byte array, for example when it is DBNull, because that cast failure is
		/// swallowed.
		/// </summary>
		public static string GetConfigValue(string attribute, string key)
		{
			string value = null;

			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();

			string sql = @"select * from CONFIGURATION where ATTRIBUTE = :CONFIGATTRIBUTE and KEY = :CONFIGKEY";
			OracleCommand selectCommand = new OracleCommand(sql, myConnection);
			selectCommand.Parameters.Add(CreateStringParameter(":CONFIGATTRIBUTE", attribute));
			selectCommand.Parameters.Add(CreateStringParameter(":CONFIGKEY", key));
			OracleDataReader myReader = selectCommand.ExecuteReader();
			if (myReader.HasRows)
			{
				myReader.Read();
				try
				{
					// hexDecode turns the raw bytes into a string with ASCII decoding. Any
					// exception in the cast or the decode leaves value null.
					value = hexDecode((byte[])myReader["VALUE"]);
				}
				catch {}
			}
			myReader.Close();
			return value;
		}
		#endregion

		#region ::public static void DeleteConfigValue(string attribute, string key)
		/// <summary>
		/// Deletes every row matching the attribute and key. When nothing matches, the command
		/// affects no rows and no error is raised.
		/// </summary>
		public static void DeleteConfigValue(string attribute, string key)
		{
			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();

			string sql = @"delete from CONFIGURATION where ATTRIBUTE = :CONFIGATTRIBUTE and KEY = :CONFIGKEY";
			OracleCommand myCommand = new OracleCommand(sql, myConnection);
			myCommand.Parameters.Add(CreateStringParameter(":CONFIGATTRIBUTE", attribute));
			myCommand.Parameters.Add(CreateStringParameter(":CONFIGKEY", key));
			myCommand.ExecuteNonQuery();
		}
		#endregion

		#region ::public static string GetArchiveFilePath()
		/// <summary>
		/// Gets ArchiveFilePath from configFile.
		/// </summary>
		/// <returns>The found archive file path.</returns>
		public static string GetArchiveFilePath()
		{
			// Any failure, including a missing key, is replaced by a plain Exception with a fixed
			// message, so the original exception type and message are lost to the caller.
			try
			{
				return ConfigFile.GetValue("ArchiveFilePath").ToString();
			}
			catch
			{
				throw new Exception("Beacon.exe.config file doesn't contain a ArchiveFilePath");
			}
		}
		#endregion

		#region ::public static void SetArchiveFilePath(string value)
		/// <summary>
		/// Sets ArchiveFilePath into configFile.
		/// </summary>
		public static void SetArchiveFilePath(string value)
		{
			try
			{
				// Any exception from SetValue is rethrown as a plain Exception with the same fixed
				// message used by the getter, whatever its actual cause.
				ConfigFile.SetValue("ArchiveFilePath", value);
			}
			catch
			{
				throw new Exception("Beacon.exe.config file doesn't contain a ArchiveFilePath");
			}
		}
		#endregion

		#region ::public static string GetMCAOutputFilePath()
		/// <summary>
		/// Gets MCAOutputFilePath from configFile.
		/// </summary>
		/// <returns>The found MCAOutput file path.</returns>
		public static string GetMCAOutputFilePath()
		{
			try
			{
				// Same pattern as GetArchiveFilePath: read the key as text, and turn any failure
				// into a fixed-message Exception.
				return ConfigFile.GetValue("MCAOutputFilePath").ToString();
			}
			catch
			{
				throw new Exception("Beacon.exe.config file doesn't contain a MCAOutputFilePath");
			}
		}
		#endregion

		#region ::public static void SetMCAOutputFilePath(string value)
		/// <summary>
		/// Sets MCAOutputFilePath into configFile.
		/// </summary>
		public static void SetMCAOutputFilePath(string value)
		{
			try
			{
				// Same wrapping as the other setters; the original exception is not kept as an
				// inner exception.
				ConfigFile.SetValue("MCAOutputFilePath", value);
			}
			catch
			{
				throw new Exception("Beacon.exe.config file doesn't contain a MCAOutputFilePath");
			}
		}
		#endregion

		#region ::public static string GetTemplateFilePath()
		public static string GetTemplateFilePath()
		{
			try
			{
				//Changed TemplateFilePath as TemplateOutputFilePath
				return ConfigFile.GetValue("TemplateOutputFilePath").ToString();
			}
			catch
			{
				// Thrown for any failure reading the TemplateOutputFilePath key; the message text
				// names TemplateFilePath.
				throw new Exception("Beacon.exe.config file doesn't contain a TemplateFilePath");
			}
		}
		#endregion

		#region ::public static void SetTemplateFilePath(string value)
		public static void SetTemplateFilePath(string value)
		{
			try
			{
				//Changed TemplateFilePath as TemplateOutputFilePath
				ConfigFile.SetValue("TemplateOutputFilePath", value);
			}
			catch
			{
				throw new Exception("Beacon.exe.config file doesn't contain a TemplateFilePath");
			}
		}
		#endregion

        #region ::public static string GetArchiveOutputFilePath()
        /// <summary>
		/// Gets ArchiveOutputFilePath from configFile.
        /// </summary>
        /// <returns>The found archive output file path.</returns>
        public static string GetArchiveOutputFilePath()
        {
            try
            {
                // Same pattern as the other path getters, reading the ArchiveOutputFilePath key.
                return ConfigFile.GetValue("ArchiveOutputFilePath").ToString();
            }
            catch
            {
                throw new Exception("Beacon.exe.config file doesn't contain a ArchiveOutputFilePath");
            }
        }
        #endregion

        #region ::public static void SetArchiveOutputFilePath(string value)
        /// <summary>
		/// Sets ArchiveOutputFilePath into configFile.
        /// </summary>
        public static void SetArchiveOutputFilePath(string value)
        {
            try
            {
                // Same wrapping as the other path setters, writing the ArchiveOutputFilePath key.
                ConfigFile.SetValue("ArchiveOutputFilePath", value);
            }
            catch
            {
                throw new Exception("Beacon.exe.config file doesn't contain a ArchiveOutputFilePath");
            }
        }
        #endregion

        #region ::public static DatabaseConnectionInformation GetRCMDatabaseConnectionInfo(bool refresh)
        /// <summary>
        /// Updated to use the config file instead of the encrypted settings in Beacon_Convert2XML.exe.config
        /// </summary>
        public static DatabaseConnectionInformation GetRCMDatabaseConnectionInfo(bool refresh)
		{
			// With refresh set, the details are always rebuilt from the config file and replace
			// the cached object. Callers holding the old object no longer see later changes made
			// through SetRCMDatabaseConnectionInfo.
			if (refresh)
			{
				rcmDatabaseConnectionInfo = new DatabaseConnectionInformation();
				rcmDatabaseConnectionInfo.Host = ConfigFile.GetValue("RCM_Host");

				// Port is parsed only when the stored text is non-empty; otherwise it keeps
				// whatever value a new DatabaseConnectionInformation starts with. Non-numeric
				// text, for example "15x1", makes int.Parse throw FormatException.
				if (ConfigFile.GetValue("RCM_Port").ToString().Length > 0)
				{
					rcmDatabaseConnectionInfo.Port = int.Parse(ConfigFile.GetValue("RCM_Port"));
				}

				rcmDatabaseConnectionInfo.Username = ConfigFile.GetValue("RCM_UserName");
				// The stored password must be Base64 DES ciphertext made by Encrypt. An empty
				// stored value decrypts to an empty password, and a null one makes Decrypt throw
				// ArgumentNullException.
				rcmDatabaseConnectionInfo.Password = Decrypt(ConfigFile.GetValue("RCM_Password"));
				rcmDatabaseConnectionInfo.SID = ConfigFile.GetValue("RCM_SID");

				return rcmDatabaseConnectionInfo;
			}
			else
			{
				// Without refresh, the call falls through to the caching overload, which reads the
				// config file only when nothing is cached yet.
				return GetRCMDatabaseConnectionInfo();
			}
		}
		#endregion

		#region ::public static DatabaseConnectionInformation GetRCMDatabaseConnectionInfo()
		/// <summary>
		/// Updated to use the config file instead of the encrypted settings in Beacon_Convert2XML.exe.config
		/// </summary>
		public static DatabaseConnectionInformation GetRCMDatabaseConnectionInfo()
		{
			// Built once on first use and then returned unchanged; config file edits made outside
			// SetRCMDatabaseConnectionInfo are picked up only through the refresh overload.
			if (rcmDatabaseConnectionInfo == null)
			{
				rcmDatabaseConnectionInfo = new DatabaseConnectionInformation();
				rcmDatabaseConnectionInfo.Host = ConfigFile.GetValue("RCM_Host");

				if (ConfigFile.GetValue("RCM_Port").ToString().Length > 0)
				{
					rcmDatabaseConnectionInfo.Port = int.Parse(ConfigFile.GetValue("RCM_Port"));
				}

				rcmDatabaseConnectionInfo.Username = ConfigFile.GetValue("RCM_UserName");
				rcmDatabaseConnectionInfo.Password = Decrypt(ConfigFile.GetValue("RCM_Password"));
				rcmDatabaseConnectionInfo.SID = ConfigFile.GetValue("RCM_SID");
			}

			return rcmDatabaseConnectionInfo;
		}
		#endregion

		#region ::public static void SetRCMDatabaseConnectionInfo(DatabaseConnectionInformation info)
		/// <summary>
		/// Updated to use the config file instead of the encrypted settings in Beacon_Convert2XML.exe.config
		/// </summary>
		public static void SetRCMDatabaseConnectionInfo(DatabaseConnectionInformation info)
		{
			// Writes the fields in order. Encrypt throws for a null or empty password, and by then
			// Host, Port and UserName have already been passed to SetValue while the cache is left
			// untouched.
			ConfigFile.SetValue("RCM_Host", info.Host);
			ConfigFile.SetValue("RCM_Port", info.Port.ToString());
			ConfigFile.SetValue("RCM_UserName", info.Username);
			ConfigFile.SetValue("RCM_Password", Encrypt(info.Password));
			ConfigFile.SetValue("RCM_SID", info.SID);

			// Updates the cached object in place rather than replacing it, so existing references
			// stay current. The cache holds the plain password, while the file holds the encrypted
			// one.
			if (rcmDatabaseConnectionInfo != null)
			{
				rcmDatabaseConnectionInfo.Host = info.Host;
				rcmDatabaseConnectionInfo.Password = info.Password;
				rcmDatabaseConnectionInfo.Port = info.Port;
				rcmDatabaseConnectionInfo.SID = info.SID;
				rcmDatabaseConnectionInfo.Username = info.Username;
			}
		}
		#endregion

		#region ::public static DatabaseConnectionInformation GetMELRADEXDatabaseConnectionInfo(bool refresh)
		/// <summary>
		/// Updated to use the config file instead of the encrypted settings in Beacon_Convert2XML.exe.config
		/// </summary>
		public static DatabaseConnectionInformation GetMELRADEXDatabaseConnectionInfo(bool refresh)
		{
			if (refresh)
			{
				melradexDatabaseConnectionInfo = new DatabaseConnectionInformation();
				melradexDatabaseConnectionInfo.Host = ConfigFile.GetValue("MELRADEX_Host");

				if (ConfigFile.GetValue("MELRADEX_Port").ToString().Length > 0)
				{
					melradexDatabaseConnectionInfo.Port = int.Parse(ConfigFile.GetValue("MELRADEX_Port"));
				}

				melradexDatabaseConnectionInfo.Username = ConfigFile.GetValue("MELRADEX_UserName");
				melradexDatabaseConnectionInfo.Password = Decrypt(ConfigFile.GetValue("MELRADEX_Password"));
				melradexDatabaseConnectionInfo.SID = ConfigFile.GetValue("MELRADEX_SID");

				// Any failure reading the project prefix leaves an empty prefix instead of failing
				// the refresh.
				try
				{
					melradexDatabaseConnectionInfo.ProjectPrefix = ConfigFile.GetValue("MELRADEX_Project_Prefix");
				}
				catch
				{
					melradexDatabaseConnectionInfo.ProjectPrefix = "";
				}

				return melradexDatabaseConnectionInfo;
			}
			else
			{
				return GetMELRADEXDatabaseConnectionInfo();
			}
		}
		#endregion

		#region ::public static DatabaseConnectionInformation GetMELRADEXDatabaseConnectionInfo()
		/// <summary>
		/// Updated to use the config file instead of the encrypted settings in Beacon_Convert2XML.exe.config
		/// </summary>
		public static DatabaseConnectionInformation GetMELRADEXDatabaseConnectionInfo()
		{
			if (melradexDatabaseConnectionInfo == null)
			{
				melradexDatabaseConnectionInfo = new DatabaseConnectionInformation();
				melradexDatabaseConnectionInfo.Host = ConfigFile.GetValue("MELRADEX_Host");

				if (ConfigFile.GetValue("MELRADEX_Port").ToString().Length > 0)
				{
					melradexDatabaseConnectionInfo.Port = int.Parse(ConfigFile.GetValue("MELRADEX_Port"));
				}

				melradexDatabaseConnectionInfo.Username = ConfigFile.GetValue("MELRADEX_UserName");
				melradexDatabaseConnectionInfo.Password = Decrypt(ConfigFile.GetValue("MELRADEX_Password"));
				melradexDatabaseConnectionInfo.SID = ConfigFile.GetValue("MELRADEX_SID");
				// This path has no fallback, so a failure reading the prefix propagates and leaves
				// the cache holding a partly filled object.
				melradexDatabaseConnectionInfo.ProjectPrefix = ConfigFile.GetValue("MELRADEX_Project_Prefix");
			}

			return melradexDatabaseConnectionInfo;
		}
		#endregion

		#region ::public static void SetMELRADEXDatabaseConnectionInfo(DatabaseConnectionInformation info)
		/// <summary>
		/// Updated to use the config file instead of the encrypted settings in Beacon_Convert2XML.exe.config
		/// </summary>
		public static void SetMELRADEXDatabaseConnectionInfo(DatabaseConnectionInformation info)
		{
			ConfigFile.SetValue("MELRADEX_Host", info.Host);
			ConfigFile.SetValue("MELRADEX_Port", info.Port.ToString());
			ConfigFile.SetValue("MELRADEX_UserName", info.Username);
			ConfigFile.SetValue("MELRADEX_Password", Encrypt(info.Password));
			ConfigFile.SetValue("MELRADEX_SID", info.SID);

			// Only the five connection fields are copied into the cache; ProjectPrefix is neither
			// written to the config file nor changed in the cached object.
			if (melradexDatabaseConnectionInfo != null)
			{
				melradexDatabaseConnectionInfo.Host = info.Host;
				melradexDatabaseConnectionInfo.Password = info.Password;
				melradexDatabaseConnectionInfo.Port = info.Port;
				melradexDatabaseConnectionInfo.SID = info.SID;
				melradexDatabaseConnectionInfo.Username = info.Username;
			}
		}
		#endregion

		#region ::private static string hexDecode(byte[] value)
		/// <summary>
		/// Decodes the bytes as ASCII text, one character per byte. Bytes above 127 are replaced
		/// with '?' by Encoding.ASCII.
		/// </summary>
		private static string hexDecode(byte[] value)
		{
			return Encoding.ASCII.GetString(value);
		}
		#endregion

		#region ::public static string Encrypt(string originalString)
		/// <summary>
		/// DES-encrypts the text with the shared key and IV and returns Base64. Null or empty input
		/// throws ArgumentNullException, so an empty password cannot be saved through the set
		/// methods above.
		/// </summary>
		public static string Encrypt(string originalString)
		{
			if (string.IsNullOrEmpty(originalString))
			{
				throw new ArgumentNullException("The string which needs to be encrypted can not be null.");
			}
			DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(bytes, bytes), CryptoStreamMode.Write);
			// The StreamWriter writes UTF-8 into the crypto stream; Decrypt reads it back with a
			// StreamReader over the same cipher.
			StreamWriter writer = new StreamWriter(cryptoStream);
			writer.Write(originalString);
			writer.Flush();
			// Flushing the final block adds the padding and writes the last cipher block. Without
			// it the output would be cut short and Decrypt would fail. For example, a 5-byte
			// password becomes 8 cipher bytes and 12 Base64 characters, and a 13-byte one becomes
			// 16 bytes and 24 characters.
			cryptoStream.FlushFinalBlock();
			writer.Flush();
			// GetBuffer returns the whole internal array, which can be longer than the data
			// written. Only the first Length bytes are encoded.
			return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
		}
		#endregion

		#region ::public static string Decrypt(string cryptedString)
		/// <summary>
		/// Reverses Encrypt. Null throws ArgumentNullException, and empty returns an empty string,
		/// so unset passwords in the config file read back as empty.
		/// </summary>
		public static string Decrypt(string cryptedString)
		{
			if (cryptedString == null)
			{
				throw new ArgumentNullException("The string which needs to be decrypted can not be null.");
			}
			if (cryptedString.Length == 0)
			{
				return "";
			}
			DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
			// Text that is not valid Base64 makes Convert.FromBase64String throw FormatException
			// before any decryption starts.
			MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(cryptedString));
			CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(bytes, bytes), CryptoStreamMode.Read);
			StreamReader reader = new StreamReader(cryptoStream);
			return reader.ReadToEnd();
		}
		#endregion

		#region ::private static ArrayList GetProjectInformationContactList(int projectInfoID)
		/// <summary>
		/// Collects the Contact objects linked to one project through
		/// Project_Info_Contact_Relation. Each linked contact is loaded by its own query.
		/// </summary>
		private static ArrayList GetProjectInformationContactList(int projectInfoID)
		{
			ArrayList retVal = new ArrayList();
			string sql = "SELECT * FROM Project_Info_Contact_Relation where project_information_id = " + projectInfoID;

			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			try
			{
				OracleDataReader contactList = DatabaseUtility.ExecuteQuery(sql, myConnection);
				if (contactList.HasRows)
				{
					while (contactList.Read())
					{
						// Each relation row yields a contact ID, which is resolved by
						// GetContactInformation; a missing contact there throws and ends the loop.
						int contactID = DatabaseUtility.DbInt(contactList, DatabaseUtilityConstant.ProjectInfoContactRelationTableRCM.CONTACT_ID.ToString());
						Contact info = GetContactInformation(contactID);
						retVal.Add(info);
					}
				}
				contactList.Close();
			}
			catch (Exception e)
			{
				// Any failure, including a missing contact, is rethrown with the message and the
				// SQL text appended, so callers see the query that was running.
				throw new Exception("ConfigurationUtility::GetProjectInformationContactList(int projectInfoID) - could not get list of contacts from database. "+e.Message + "\r\n" + sql);
			}
			return retVal;
		}
		#endregion

		#region ::public static ProjectInformation GetProjectInformation(int melradexProjectID)
		/// <summary>
		/// Loads the project whose MELRADEX project ID matches and fills in its contacts. Unlike
		/// the GetProjectBy methods, it throws when no row exists instead of returning null.
		/// </summary>
		public static ProjectInformation GetProjectInformation(int melradexProjectID)
		{
			ProjectInformation info = null;

			// Called before every project read and write in this class, ahead of the query.
			DatabaseUtility.CheckProjectDateColumns();

			string sql = "SELECT * FROM PROJECT_INFORMATION where MELRADEX_Project_ID = " + melradexProjectID;

			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			OracleDataReader projectInfo = DatabaseUtility.ExecuteQuery(sql, myConnection);
			if (projectInfo.HasRows)
			{
				projectInfo.Read();
				// Only the first row is used if several projects share the MELRADEX ID.
				info = DatabaseUtility.ParseRCMProjectInformation(projectInfo);
				info.ContactList = GetProjectInformationContactList(info.ID);
			}
			else
			{
				// The connection is closed before throwing so that the not-found case does not
				// leave it open.
				myConnection.Close();
				throw new Exception("ConfigurationUtility::GetProjectInformation(int melradexProjectID) - unable to locate project information with melradex project id = " + melradexProjectID + " in RCM database.");
			}
			projectInfo.Close();
			return info;
		}
		#endregion

		#region ::public static void SetProjectInformation(ProjectInformation info)
		/// <summary>
		/// Saves a project as an update or an insert, depending on whether a row with the same
		/// MELRADEX project ID exists, then replaces its contact links. All failures come back as
		/// one wrapped Exception.
		/// </summary>
		public static void SetProjectInformation(ProjectInformation info)
		{
			DatabaseUtility.CheckProjectDateColumns();
			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			string sql = "SELECT * FROM project_information WHERE MELRADEX_PROJECT_ID = " + info.MELRADEXProjectID;
			OracleDataReader projectInfo = null;
			try
			{
				projectInfo = DatabaseUtility.ExecuteQuery(sql, myConnection);

				if (projectInfo.HasRows)
				{
					// The existence check is by MELRADEX ID, but the update targets info.ID. The
					// caller's ID must therefore be that row's Project_Information_ID, otherwise
					// no row, or a different row, is changed. COMMENT is quoted because it is an
					// Oracle keyword.
					sql = @"update project_information set " +
							@"""" + DatabaseUtilityConstant.ProjectInformationTableRCM.COMMENT + @"""=" + DatabaseUtility.DbBlob(info.Comment, DatabaseUtility.RCM_Make) +
							@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.Creation_Date + "=" + DatabaseUtility.DateValue(info.CreationDate, DatabaseUtility.RCM_Make) +
							@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.Construction_Date + "=" + DatabaseUtility.DateValue(info.ConstructionDate, DatabaseUtility.RCM_Make) +
							@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.AsBuilt_Date + "=" + DatabaseUtility.DateValue(info.AsBuiltDate, DatabaseUtility.RCM_Make) +
							@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.Engineering_End_Date + "=" + DatabaseUtility.DateValue(info.EngineeringEndDate, DatabaseUtility.RCM_Make) +
							@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.Closure_Date + "=" + DatabaseUtility.DateValue(info.ClosureDate, DatabaseUtility.RCM_Make) +
							@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.Long_Project_Name + "=" + DatabaseUtility.DbBlob(info.LongName, DatabaseUtility.RCM_Make) +
							@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Name + @"=:PROJECTNAME" +
							@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.MELRADEX_Project_ID + "=" + info.MELRADEXProjectID +
							@" where " + DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Information_ID + "=" + info.ID;
				}
				else
				{
					// Insert path. RETURNING puts the generated Project_Information_ID into the
					// :PROJECTNEWID output parameter so the caller's object receives its new ID.
					sql = @"insert into project_information (" +
						@"" + DatabaseUtilityConstant.ProjectInformationTableRCM.Creation_Date +
						@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.AsBuilt_Date +
						@",""" + DatabaseUtilityConstant.ProjectInformationTableRCM.COMMENT + @"""" +
						@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.Construction_Date +
						@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.Engineering_End_Date +
						@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.Closure_Date +
						@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.Long_Project_Name +
						@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Name +
						@"," + DatabaseUtilityConstant.ProjectInformationTableRCM.MELRADEX_Project_ID +
						@") values (" +
						DatabaseUtility.DateValue(info.CreationDate, DatabaseUtility.RCM_Make) +
						@"," + DatabaseUtility.DateValue(info.AsBuiltDate, DatabaseUtility.RCM_Make) +
						@"," + DatabaseUtility.DbBlob(info.Comment, DatabaseUtility.RCM_Make) +
						@"," + DatabaseUtility.DateValue(info.ConstructionDate, DatabaseUtility.RCM_Make) +
						@"," + DatabaseUtility.DateValue(info.EngineeringEndDate, DatabaseUtility.RCM_Make) +
						@"," + DatabaseUtility.DateValue(info.ClosureDate, DatabaseUtility.RCM_Make) +
						@"," + DatabaseUtility.DbBlob(info.LongName, DatabaseUtility.RCM_Make) + @",:PROJECTNAME," +
						info.MELRADEXProjectID +
						@") RETURNING " + DatabaseUtilityConstant.ProjectInformationTableRCM.Project_Information_ID + @" INTO :PROJECTNEWID";
				}
				OracleCommand newRecord = new OracleCommand(sql, myConnection);
				newRecord.Parameters.Add(CreateStringParameter(":PROJECTNAME", info.ProjectName));
				// The output parameter is created on both paths but added only for the insert,
				// because the update SQL has no :PROJECTNEWID placeholder.
				OracleParameter newID = new OracleParameter(":PROJECTNEWID", OracleType.Int32, 0);
				newID.Direction = ParameterDirection.Output;
				// HasRows is checked again on the still-open reader, so both checks see the same
				// answer as the earlier branch.
				if (!projectInfo.HasRows)
				{
					newRecord.Parameters.Add(newID);
				}
				newRecord.ExecuteNonQuery();
				if (!projectInfo.HasRows)
				{
					// The new ID is stored before UpdateContactList runs, so the contact links are
					// written under the new project's ID.
					info.ID = (int)newID.Value;
				}

				// Runs only after the project row is saved. It deletes and reinserts every link,
				// so contacts removed from info.ContactList are unlinked.
				UpdateContactList(info);
				projectInfo.Close();
			}
			catch (Exception e)
			{
				// The reader may still be open when a later step fails, so it is closed here
				// before the wrapped exception is thrown.
				if (projectInfo != null)
				{
					projectInfo.Close();
				}
				throw new Exception("ConfigurationUtility::SetProjectInformation(ProjectInformation info) - could not set project information. " + e.Message);
			}
		}
		#endregion

		#region ::public static ProjectInformation GetProjectByProjectID(int projectID)
		/// <summary>
		/// Looks a project up by its RCM primary key. It returns null when none exists; otherwise
		/// it returns the project with its contacts.
		/// </summary>
		public static ProjectInformation GetProjectByProjectID(int projectID)
		{
			ProjectInformation info = null;

			DatabaseUtility.CheckProjectDateColumns();

			string sql = "SELECT * FROM PROJECT_INFORMATION WHERE PROJECT_INFORMATION_ID = " + projectID;
			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			OracleDataReader projectInfo = DatabaseUtility.ExecuteQuery(sql, myConnection);
			if (projectInfo.HasRows)
			{
				projectInfo.Read();
				info = DatabaseUtility.ParseRCMProjectInformation(projectInfo);
				info.ContactList = GetProjectInformationContactList(info.ID);
			}
			myConnection.Close();
			projectInfo.Close();
			return info;
		}
		#endregion

		#region ::public static ProjectInformation GetProjectByLoopID(int loopID)
		public static ProjectInformation GetProjectByLoopID(int loopID)
		{
			ProjectInformation info = null;

			DatabaseUtility.CheckProjectDateColumns();

			// LOOP.ENG_PROJ_ID holds the project's Project_Information_ID. A loop with no project,
			// or an unknown loop ID, returns null.
			string sql = @"SELECT pi.* FROM PROJECT_INFORMATION pi INNER JOIN LOOP l ON pi.PROJECT_INFORMATION_ID = l.ENG_PROJ_ID WHERE l.LOOP_ID = " + loopID;
			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			OracleDataReader projectInfo = DatabaseUtility.ExecuteQuery(sql, myConnection);
			if (projectInfo.HasRows)
			{
				projectInfo.Read();
				info = DatabaseUtility.ParseRCMProjectInformation(projectInfo);
				info.ContactList = GetProjectInformationContactList(info.ID);
			}
			myConnection.Close();
			projectInfo.Close();
			return info;
		}
		#endregion

		#region ::public static ProjectInformation GetProjectByMELRADEXLoopID(int melradexLoopID)

		public static ProjectInformation GetProjectByMELRADEXLoopID(int melradexLoopID)
		{
			ProjectInformation info = null;

			DatabaseUtility.CheckProjectDateColumns();

			// Same join, matched on the loop's MELRADEX_LOOP_ID rather than its RCM LOOP_ID; only
			// the first matching row is used.
			string sql = @"SELECT pi.* FROM PROJECT_INFORMATION pi INNER JOIN LOOP l ON pi.PROJECT_INFORMATION_ID = l.ENG_PROJ_ID WHERE l.MELRADEX_LOOP_ID = " + melradexLoopID;
			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			OracleDataReader projectInfo = DatabaseUtility.ExecuteQuery(sql, myConnection);
			if (projectInfo.HasRows)
			{
				projectInfo.Read();
				info = DatabaseUtility.ParseRCMProjectInformation(projectInfo);
				info.ContactList = GetProjectInformationContactList(info.ID);
			}
			myConnection.Close();
			projectInfo.Close();
			return info;
		}
		#endregion

		#region ::private static void UpdateTagType(TagType tagType, OracleConnection conn)
		/// <summary>
		/// Updates description, MELRADEX user, change date and PROC_ID for the row with tagType.ID.
		/// The code and code type columns are left unchanged, so a case-insensitive match from
		/// PersistTagType keeps the stored spelling of the code.
		/// </summary>
		private static void UpdateTagType(TagType tagType, OracleConnection conn)
		{
			using (OracleCommand command = new OracleCommand())
			{
				command.CommandText = @"UPDATE EQUIPMENT_CODE SET "
									+ TagType.ColumnNames.DESCRIPTION.ToString() + @" = :TAGDESCRIPTION, "
									+ TagType.ColumnNames.MELRADEX_USER.ToString() + @" = :TAGSPIUSER, "
									+ TagType.ColumnNames.MELRADEX_CHG_DATE.ToString() + @" = :TAGSPIDATE, "
									+ TagType.ColumnNames.PROC_ID.ToString() + @" = :TAGPROCID "
										+ @"WHERE EQUIPMENT_CODE_ID = :TAGTYPEID";
				OracleParameter param;
				command.Connection = conn;
				
				param = new OracleParameter(":TAGTYPEID", tagType.ID);
				command.Parameters.Add(param);

				param = new OracleParameter(":TAGDESCRIPTION", tagType.Description);
				param.OracleType = OracleType.VarChar;
				command.Parameters.Add(param);

				param = new OracleParameter(":TAGSPIUSER", tagType.MELRADEXUser);
				param.OracleType = OracleType.VarChar;
				command.Parameters.Add(param);

				// Nullable values are sent as DBNull, so an unset change date or PROC_ID clears
				// the column instead of keeping its old value.
				param = new OracleParameter(":TAGSPIDATE", OracleType.DateTime);
				if (tagType.MELRADEXChangeDate.HasValue )
				{
					param.Value = tagType.MELRADEXChangeDate.Value;
				}
				else
				{
					param.Value = System.DBNull.Value;
				}				
				command.Parameters.Add(param);

				param = new OracleParameter(":TAGPROCID", OracleType.Int32);
				if (tagType.ProcID.HasValue)
				{
					param.Value = tagType.ProcID.Value;
				}
				else
				{
					param.Value = System.DBNull.Value;
				}
				command.Parameters.Add(param);

				command.ExecuteNonQuery();
			}
		}
		#endregion

		#region ::private static void InsertTagType(TagType tagType, OracleConnection conn)
		/// <summary>
		/// Inserts a tag type and writes the generated EQUIPMENT_CODE_ID back into tagType.ID.
		/// </summary>
		private static void InsertTagType(TagType tagType, OracleConnection conn)
		{
			// Enum.GetNames returns the names ordered by their numeric values. With
			// EQUIPMENT_CODE_ID removed, they must line up one-to-one with the six fixed VALUES
			// placeholders below: code, description, user, date, PROC_ID, code type. Adding or
			// renumbering a member breaks that match.
			string[] cols = Enum.GetNames(typeof(TagType.ColumnNames));
			string colsSQL = string.Empty;
			foreach (string col in cols)
			{
				if (string.Compare(col, TagType.ColumnNames.EQUIPMENT_CODE_ID.ToString(), true) != 0)
				{
					if (colsSQL.Length > 0)
					{
						colsSQL += ", ";
					}
					colsSQL += col;
				}
			}
			using (OracleCommand command = new OracleCommand(@"INSERT INTO EQUIPMENT_CODE ("
											+ colsSQL
											+ @") VALUES (:TAGTYPECODE, :TAGDESCRIPTION, :TAGSPIUSER, :TAGSPIDATE, :TAGPROCID, :TAGCODETYPE)"
											+ @" RETURNING " + TagType.ColumnNames.EQUIPMENT_CODE_ID.ToString() + @" INTO :TAGNEWID", conn))
			{
				OracleParameter param;

				param = new OracleParameter(":TAGNEWID", OracleType.Int32, 0);
				param.Direction = ParameterDirection.Output;
				command.Parameters.Add(param);

				param = new OracleParameter(":TAGTYPECODE", tagType.Code);
				param.OracleType = OracleType.VarChar;
				command.Parameters.Add(param);
				
				param = new OracleParameter(":TAGDESCRIPTION", tagType.Description);
				param.OracleType = OracleType.VarChar;
				command.Parameters.Add(param);

				param = new OracleParameter(":TAGSPIUSER", tagType.MELRADEXUser);
				param.OracleType = OracleType.VarChar;
				command.Parameters.Add(param);

				param = new OracleParameter(":TAGSPIDATE", OracleType.DateTime);
				if (tagType.MELRADEXChangeDate.HasValue)
				{
					param.Value = tagType.MELRADEXChangeDate.Value;
				}
				else
				{
					param.Value = System.DBNull.Value;
				}
				command.Parameters.Add(param);

				param = new OracleParameter(":TAGPROCID", OracleType.Int32);
				if (tagType.ProcID.HasValue)
				{
					param.Value = tagType.ProcID.Value;
				}
				else
				{
					param.Value = System.DBNull.Value;
				}
				command.Parameters.Add(param);

				param = new OracleParameter(":TAGCODETYPE", OracleType.Int32);
				// CodeType must be set; reading Value of an empty nullable throws
				// InvalidOperationException before the insert runs.
				param.Value = (int)tagType.CodeType.Value;
				command.Parameters.Add(param);

				command.ExecuteNonQuery();
				// The output parameter holds the ID returned by the RETURNING clause once
				// ExecuteNonQuery completes.
				tagType.ID = (int)command.Parameters[":TAGNEWID"].Value;
			}
		}
		#endregion

		#region ::public static IList<TagType> ImportTagTypes(string filePath, CodeType tagCodeType)
		/// <summary>
		/// Api to import given tag types from Excel and insert/update in database.
		/// </summary>
		public static IList<TagType> ImportTagTypes(string filePath, CodeType tagCodeType)
		{
			// Each imported row is saved at once, so this list holds only rows that were already
			// written. If a later row throws, earlier rows stay in the database.
			IList<TagType> tagList = new List<TagType>();
			if (string.IsNullOrEmpty(filePath))
			{
				throw new ArgumentException("The parameter must not be empty or NULL.", "filePath");
			}

			// Opens the workbook as a legacy Excel 8.0 file through the Jet provider. HDR=NO makes
			// the first row data, so a text header in column A would be imported as a tag. IMEX=1
			// reads mixed-type columns as text.
			string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" +
										"Data Source=\"" + filePath + "\";" +
										"Extended Properties=\"Excel 8.0;" +
										"HDR=NO;" +
										"IMEX=1;\"";

			// Based on the first sheet(table) name in the Excel workbook , query it to fill an OLEDB dataset
			// The Excel workbook spreadsheet format shall start from data cell A1
			using (OleDbConnection excelConn = new OleDbConnection(connectionString))
			{
				excelConn.Open();
				using (DataTable schemaTable = excelConn.GetSchema("Tables"))
				{
					// An empty schema, or a first entry with no name, gives back the empty list
					// instead of an error.
					if (schemaTable.Rows.Count == 0 || !schemaTable.Columns.Contains("Table_Name") || schemaTable.Rows[0]["Table_Name"] == DBNull.Value)
					{
						// Empty list will be returned to tell that the Excel workbook is not in our expected format
						return tagList;
					}
					// Only the first table that the provider lists is read; other sheets are
					// ignored.
					string tableName = schemaTable.Rows[0]["Table_Name"].ToString();
					using (OleDbDataAdapter excelOledbAdap = new OleDbDataAdapter("SELECT * FROM [" + tableName + "]", excelConn))
					{
						using (DataTable workBook = new DataTable(tableName)) 
						{
							excelOledbAdap.Fill(workBook);
							// there should be at least one column : EquipmentCode
							if (workBook.Columns.Count < 1)
							{
								// Empty list will be returned to tell that the Excel workbook is not in our expected format
								return tagList;
							}
							foreach (DataRow dataRow in workBook.Rows)
							{
								TagType tag = null;
								// Rows are skipped when column A is not a text column, or when its
								// cell is empty. If column A is typed non-text, every row is
								// skipped and an empty list is returned.
								if (workBook.Columns[0].DataType != typeof(String)
									|| dataRow[0] == DBNull.Value
									|| string.IsNullOrEmpty(dataRow[0].ToString()))
								{
									// the first column must be EquipmentCode whose data is of type string
									// don't try to import the current row
									continue;
								}
								// Column A becomes the code, and the code type passed in applies
								// to every row. The remaining columns fill optional fields in
								// order: B description, C MELRADEX user, D change date, E PROC_ID.
								tag = new TagType(dataRow[0].ToString(), String.Empty, tagCodeType);
								if (workBook.Columns.Count > 1
									&& dataRow[1] != DBNull.Value
									&& workBook.Columns[1].DataType == typeof(String))
								{
									tag.Description = dataRow[1].ToString();
								}
								if (workBook.Columns.Count > 2
									&& dataRow[2] != DBNull.Value
									&& workBook.Columns[2].DataType == typeof(String))
								{
									tag.MELRADEXUser = dataRow[2].ToString();
									// Any of columns C, D or E that holds a usable value marks the
									// tag as present in MELRADEX.
									tag.InMELRADEX = true;
								}
								if (workBook.Columns.Count > 3
									&& dataRow[3] != DBNull.Value)
								{
									// DateTime.MinValue means no date was found. Text that fails
									// to parse also leaves MinValue, because TryParse sets the
									// output to MinValue on failure.
									DateTime date = DateTime.MinValue;
									if (workBook.Columns[3].DataType == typeof(String)
										&& !string.IsNullOrEmpty(dataRow[3].ToString()))
									{
										DateTime.TryParse(dataRow[3].ToString(), out date);
									}
									if (workBook.Columns[3].DataType == typeof(Double))
									{
										// A numeric cell is taken as an OLE Automation serial
										// date, a day count with fractional time, and converted
										// with FromOADate.
										date = DateTime.FromOADate(Convert.ToDouble(dataRow[3]));
									}
									if (workBook.Columns[3].DataType == typeof(DateTime))
									{
										date = (DateTime)(dataRow[3]);
									}
									// Only a real date sets MELRADEXChangeDate. An unparsable or
									// blank cell leaves the field unset and does not mark the tag
									// as in MELRADEX.
									if (date != DateTime.MinValue)
									{
										tag.MELRADEXChangeDate = date;
										tag.InMELRADEX = true;
									}
								}
								if (workBook.Columns.Count > 4
									&& dataRow[4] != DBNull.Value
									&& !string.IsNullOrEmpty(dataRow[4].ToString()))
								{
									int code_type = 0;
									// Column E is used only when its text parses as an integer;
									// for example, "12" sets ProcID to 12 and "12a" is ignored.
									if (int.TryParse(dataRow[4].ToString(), out code_type))
									{
										tag.ProcID = code_type;
										tag.InMELRADEX = true;
									}
								}
								// with write to RCM datbase without any validation and also context check
								PersistTagType(tag);
								// Set again after PersistTagType, which sets it too, before the
								// tag is added to the returned list.
								tag.InBeacon = true;
								tagList.Add(tag);
							}
							
						}
					}
				}
				excelConn.Close();
			}
			return tagList;
		}
		#endregion

		/// <summary>
		/// Deletes each tag type by its ID with one reused command. A null or empty list returns
		/// without opening a connection.
		/// </summary>
		public static void DeleteTagTypes(IList<TagType> tagTypes)
		{
			if (tagTypes == null || tagTypes.Count == 0)
			{
				return;
			}

			OracleConnection conn = DatabaseUtility.ConnectToRCM();
			try
			{
				using (OracleCommand command = new OracleCommand(@"DELETE FROM EQUIPMENT_CODE WHERE " + TagType.ColumnNames.EQUIPMENT_CODE_ID.ToString() + @" = :TAGCODEID", conn))
				{
					// One parameter object is reused; only its value changes for each tag before
					// the command runs again.
					OracleParameter paramTagType = new OracleParameter(":TAGCODEID", OracleType.Int32);
					command.Parameters.Add(paramTagType);
					foreach (TagType tag in tagTypes)
					{
						paramTagType.Value = tag.ID;
						// Execute the query now
						command.ExecuteNonQuery();
						// Cleared right after that tag's delete. If a later delete throws, the
						// tags already handled show InBeacon false and the rest keep their old
						// flag.
						tag.InBeacon = false;
					}
				}
			}
			finally
			{
				// The connection is closed on both success and failure, but only when its state
				// includes Open.
				if (conn != null && (conn.State & ConnectionState.Open) == ConnectionState.Open)
				{
					conn.Close();
				}
			}
		}

		/// <summary>
		/// Inserts the tag type or updates an existing one. It returns true when a new row was
		/// inserted and false when an existing row with the same code (ignoring case) and code type
		/// was updated.
		/// </summary>
		public static bool PersistTagType(TagType tagType)
		{
			bool bTagNotExists = true;

			if(tagType == null)
			{
				throw new ArgumentNullException("tagType");
			}

			// Loads every tag type of the same code type through a separate connection, which
			// GetTagTypes closes before this method opens its own.
			IList<TagType> codeTypeTags = GetTagTypes(tagType.CodeType.Value);

			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();

			try
			{
				foreach (TagType codeType in codeTypeTags)
				{
					// Codes match ignoring case; for example, an incoming "pt" matches a stored
					// "PT". The stored ID is then copied over, so the update hits that row.
					if (codeType.CodeType.HasValue
						&& codeType.CodeType.Value == tagType.CodeType
						&& string.Compare(codeType.Code, tagType.Code, true) == 0)
					{
						tagType.ID = codeType.ID;
						bTagNotExists = false;
						break;
					}
				}

				// blindly persist data to RCM database
				if (bTagNotExists)
				{
					InsertTagType(tagType, myConnection);
				}
				else
				{
					UpdateTagType(tagType, myConnection);
				}

				tagType.InBeacon = true;

				// A tag with no match is inserted, and InsertTagType fills in its new ID before
				// this returns true.
				return bTagNotExists;
			}
			finally
			{
				if (myConnection != null && (myConnection.State & ConnectionState.Open) == ConnectionState.Open)
				{
					myConnection.Close();
				}
			}
		}

		/// <summary>
		/// Returns the first tag type matching the code and code type, or null when none exists.
		/// Null or empty codes throw ArgumentException.
		/// </summary>
		public static TagType GetTagTypeByCode(string code, CodeType codeType)
		{
			TagType retVal = null;
			if (string.IsNullOrEmpty(code))
			{
				throw new ArgumentException("The parameter must not be NULL or an empty string.", "code");
			}
			OracleConnection conn = DatabaseUtility.ConnectToRCM();

			try
			{
				// Matching is done by the database's own string equality. PersistTagType, by
				// contrast, matches codes ignoring case in memory.
				using (OracleCommand command = new OracleCommand(@"SELECT * FROM EQUIPMENT_CODE WHERE "
																	+ TagType.ColumnNames.CODE_TYPE.ToString()
																	+ @" = :TAGTYPEID "
																	+ @" AND "
																	+ TagType.ColumnNames.EQUIPMENT_CODE.ToString()
																	+ @" = :TAGCODE ORDER BY EQUIPMENT_CODE", conn))
				{
					OracleParameter param;
					param = new OracleParameter(":TAGTYPEID", OracleType.Int32);
					param.Value = (int)codeType;
					command.Parameters.Add(param);

					param = new OracleParameter(":TAGCODE", OracleType.VarChar);
					param.Value = code;
					command.Parameters.Add(param);

					using (OracleDataReader tags = command.ExecuteReader())
					{
						if (tags.HasRows)
						{
							// Only the first row in EQUIPMENT_CODE order is returned if several
							// match.
							tags.Read();
							retVal = new TagType(tags);
							retVal.InBeacon = true;
						}
					}
				}
				return retVal;
			}
			finally
			{
				if (conn != null && (conn.State & ConnectionState.Open) == ConnectionState.Open)
				{
					conn.Close();
				}
			}
		}

		/// <summary>
		/// Returns every tag type with the given code type, ordered by code and flagged InBeacon.
		/// It gives an empty list, not null, when none exist.
		/// </summary>
		public static IList<TagType> GetTagTypes(CodeType codeType)
		{
			IList<TagType> tagTypes = new List<TagType>();

			OracleConnection conn = DatabaseUtility.ConnectToRCM();
			try
			{
				using (OracleCommand command = new OracleCommand(@"SELECT * FROM EQUIPMENT_CODE WHERE "
																	+ TagType.ColumnNames.CODE_TYPE.ToString()
																	+ @" = :TAGTYPEID ORDER BY EQUIPMENT_CODE", conn))
				{
					command.Parameters.Add(new OracleParameter(":TAGTYPEID", (int)codeType));
					using (OracleDataReader tags = command.ExecuteReader())
					{
						if (tags.HasRows)
						{
							while (tags.Read())
							{
								TagType tag = new TagType(tags);
								tag.InBeacon = true;
								tagTypes.Add(tag);
							}
						}
					}
				}
				return tagTypes;
			}
			finally
			{
				if (conn != null && (conn.State & ConnectionState.Open) == ConnectionState.Open)
				{
					conn.Close();
				}
			}
		}

		#region Equipment
		// This method has been obsoleted by GetTagTypes()
		[Obsolete("Obsoleted by GetTagTypes() - JD 11/26/2012")]
		public static ArrayList GetEquipmentCodes()
		{
			ArrayList retVal = new ArrayList();

			// Reads only the PanelEquipment code type and keeps just the ID and code of each
			// entry.
			IList<TagType> equips = GetTagTypes(CodeType.PanelEquipment);
			EquipmentCode code;

			foreach (TagType equip in equips)
			{
				code = new EquipmentCode();
				code.ID = equip.ID;
				code.Code = equip.Code;

				retVal.Add(code);
			}
			return retVal;
		}

		/// <summary>
		/// Adds the code only when no PanelEquipment entry has exactly the same text. The check is
		/// case-sensitive, unlike PersistTagType.
		/// </summary>
		public static void AddEquipmentCode(EquipmentCode newCode)
		{
			ArrayList equipmentCodes = null;
			bool foundCode = false;

			try
			{
				// A failed lookup leaves the list null, and the code is then inserted without any
				// duplicate check.
				equipmentCodes = GetEquipmentCodes();
			}
			catch (Exception)
			{
				//OK - if it fails to find tag numbers, go ahead and add this one
			}

			if(equipmentCodes != null)
			{
				foreach (object o in equipmentCodes)
				{
					if (newCode.Code == ((EquipmentCode)o).Code)
					{
						foundCode = true;
						break;
					}
				}
			}
			
			if (!foundCode)
				AddEquipmentCodeQuery(newCode);
		}
		#endregion

		#region ::private static void AddEquipmentCodeQuery(EquipmentCode newCode)
		/// <summary>
		/// Inserts a bare code with its code type fixed to PanelEquipment; description and the
		/// other columns are not set.
		/// </summary>
		private static void AddEquipmentCodeQuery(EquipmentCode newCode)
		{
			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			try
			{		
				string sql = @"insert into Equipment_Code (" + DatabaseUtilityConstant.EquipmentCodeTableRCM.Equipment_Code +
					@", " + TagType.ColumnNames.CODE_TYPE + @") values (:EQUIPMENTCODE, :CODETYPE)";
				OracleCommand newRecord = new OracleCommand(sql,myConnection);
				newRecord.Parameters.Add(CreateStringParameter(":EQUIPMENTCODE", newCode.Code));
				OracleParameter codeType = new OracleParameter(":CODETYPE", OracleType.Int32);
				// The code type is stored as the enum's integer value, matching how GetTagTypes
				// filters CODE_TYPE.
				codeType.Value = (int)CodeType.PanelEquipment;
				newRecord.Parameters.Add(codeType);
				newRecord.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw new Exception("ConfigurationUtility::AddEquipmentCodeQuery - could not add equipment code to RCM database. "+e.Message);
			}
		}
		#endregion

		#region ::public static void DeleteEquipmentCode(int codeID)
		/// <summary>
		/// Deletes the code by ID whatever its code type. When no row has that ID, nothing is
		/// deleted and no error is raised.
		/// </summary>
		public static void DeleteEquipmentCode(int codeID)
		{
			try
			{
				string sql = "SELECT * FROM equipment_code WHERE equipment_code_id = " + codeID;			
				OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
				OracleDataReader loopListRow = DatabaseUtility.ExecuteQuery(sql, myConnection);
				// The existence check and the delete run on the same connection while the reader
				// is still open.
				if(loopListRow.HasRows)
				{
					// Delete it
					sql = @"DELETE FROM Equipment_Code WHERE Equipment_Code_ID = " + codeID.ToString().Trim();
					OracleCommand newRecord = new OracleCommand(sql, myConnection);
					newRecord.ExecuteNonQuery();
				}
				loopListRow.Close();
			}
			catch(Exception e)
			{
				throw new Exception("ConfigurationUtility::DeleteEquipmentCode - could not delete equipment code in RCM database. "+e.Message);
			}
		}
		#endregion

		#region ::public static void SetContactInformation(Contact contact)
		/// <summary>
		/// Updates the contact when ID is positive and inserts it when ID is zero. The insert does
		/// not read back a new ID, so contact.ID stays 0. A negative ID matches neither branch, so
		/// the command runs with empty SQL and fails through the wrapped exception.
		/// </summary>
		public static void SetContactInformation(Contact contact)
		{
			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			try
			{
				string sql = "";
				// The update also rewrites Comment through DbBlob, spliced into the SQL, and
				// quotes COMMENT as an identifier because it is an Oracle keyword.
				if (contact.ID>0)
				{
					sql = @"update contact set "
						+ DatabaseUtilityConstant.ContactTableRCM.NAME + @"=:CONTACTNAME," + DatabaseUtilityConstant.ContactTableRCM.PHONE_NUMBER + @"=:CONTACTPHONE," + DatabaseUtilityConstant.ContactTableRCM.EMAIL + @"=:CONTACTEMAIL,"
						+ DatabaseUtilityConstant.ContactTableRCM.POSITION + @"=:CONTACTPOSITION," + @"""" + DatabaseUtilityConstant.ContactTableRCM.COMMENT + @"""=" + DatabaseUtility.DbBlob(contact.Comment, DatabaseUtility.RCM_Make)
						+ @" where " + DatabaseUtilityConstant.ContactTableRCM.CONTACT_ID + "=" + contact.ID;
				}
				else if(contact.ID==0)
				{
					sql = @"insert into contact("
						+ DatabaseUtilityConstant.ContactTableRCM.NAME + "," + DatabaseUtilityConstant.ContactTableRCM.PHONE_NUMBER + "," + DatabaseUtilityConstant.ContactTableRCM.EMAIL + ","
						+ DatabaseUtilityConstant.ContactTableRCM.POSITION + @",""" + DatabaseUtilityConstant.ContactTableRCM.COMMENT + @""") values (:CONTACTNAME,:CONTACTPHONE,:CONTACTEMAIL,:CONTACTPOSITION," + DatabaseUtility.DbBlob(contact.Comment, DatabaseUtility.RCM_Make) + ")";
				}
				OracleCommand command = new OracleCommand(sql, myConnection);
				command.Parameters.Add(CreateStringParameter(":CONTACTNAME", contact.Name));
				command.Parameters.Add(CreateStringParameter(":CONTACTPHONE", contact.PhoneNumber));
				command.Parameters.Add(CreateStringParameter(":CONTACTEMAIL", contact.Email));
				command.Parameters.Add(CreateStringParameter(":CONTACTPOSITION", contact.Position));
				command.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw new Exception("ConfigurationUtility::SetContactInformation - could not set contact information in RCM database. " + e.Message);
			}
		}
		#endregion

		#region ::public static ArrayList GetAllContacts()
		/// <summary>
		/// Returns every contact row in database order, or an empty list when the table is empty.
		/// </summary>
		public static ArrayList GetAllContacts()
		{
			ArrayList retVal = new ArrayList();
			string sql = "SELECT * FROM contact";
			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			OracleDataReader list = DatabaseUtility.ExecuteQuery(sql, myConnection);
			while(list.Read())
			{
				Contact info = ParseRCMContactInformation(list);
				retVal.Add(info);
			}
			list.Close();
			return retVal;
		}
		#endregion

		#region ::public static Contact GetContactInformation(int contactID)
		/// <summary>
		/// Loads one contact by ID and throws after closing the connection when it does not exist;
		/// GetProjectInformationContactList relies on that throw.
		/// </summary>
		public static Contact GetContactInformation(int contactID)
		{
			Contact contactInfo = null;

			string sql = "SELECT * FROM contact WHERE contact_id = " + contactID;

			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			OracleDataReader contactRow = DatabaseUtility.ExecuteQuery(sql, myConnection);
			if(contactRow.HasRows)
			{
				contactRow.Read();
				contactInfo = ParseRCMContactInformation(contactRow);
			}
			else
			{
				myConnection.Close();			
				throw new Exception("ConfigurationUtility::GetContactInformation(int contactID) - unable to locate contact with contact id = "+contactID +" in RCM database.");			
			}
			contactRow.Close();
			return contactInfo;
		}
		#endregion

		#region ::public static Contact GetContactInformation(string Name)
		/// <summary>
		/// Looks a contact up by exact name. It returns the first matching row, or null when none
		/// exists.
		/// </summary>
		public static Contact GetContactInformation(string Name)
		{
			Contact info=null;
			string sql = @"SELECT * FROM contact WHERE " + DatabaseUtilityConstant.ContactTableRCM.NAME + " = :CONTACTNAME";
			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			OracleCommand command = new OracleCommand(sql, myConnection);
			command.Parameters.Add(CreateStringParameter(":CONTACTNAME", Name));
			OracleDataReader contact = command.ExecuteReader();
			if (contact.HasRows)
			{
				contact.Read();
				info = ParseRCMContactInformation(contact);
			}
			else
			{
				myConnection.Close();
			}
			contact.Close();
			return info;
		}
		#endregion

		#region ::public static Contact ParseRCMContactInformation(OracleDataReader dataRow)
		/// <summary>
		/// The reader must already be positioned on a row; the column names come from
		/// DatabaseUtilityConstant.ContactTableRCM.
		/// </summary>
		public static Contact ParseRCMContactInformation(OracleDataReader dataRow)
		{
			Contact contactInfo = new Contact();

			contactInfo.ID=DatabaseUtility.DbInt(dataRow, DatabaseUtilityConstant.ContactTableRCM.CONTACT_ID.ToString());
			contactInfo.Name=DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.ContactTableRCM.NAME.ToString());
			contactInfo.PhoneNumber=DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.ContactTableRCM.PHONE_NUMBER.ToString());
			contactInfo.Email=DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.ContactTableRCM.EMAIL.ToString());
			contactInfo.Position=DatabaseUtility.DbString(dataRow, DatabaseUtilityConstant.ContactTableRCM.POSITION.ToString());
			contactInfo.Comment=DatabaseUtility.DbBlob(dataRow, DatabaseUtilityConstant.ContactTableRCM.COMMENT.ToString());
			return contactInfo;
		}
		#endregion

		#region ::public static void UpdateContactList(ProjectInformation projectInfo)
		/// <summary>
		/// Replaces all contact links for a project: first every existing link is deleted, then one
		/// row is inserted for each contact. For example, project 12 with contacts 3 and 7 ends
		/// with exactly the links (12,3) and (12,7).
		/// </summary>
		public static void UpdateContactList(ProjectInformation projectInfo)
		{
			string sql = "delete from Project_Info_Contact_Relation where project_information_id = " +projectInfo.ID;
			OracleConnection myConnection = DatabaseUtility.ConnectToRCM();
			try
			{
				OracleCommand command = new OracleCommand(sql, myConnection);
				command.ExecuteNonQuery();
				// Each contact must already have its RCM ID. A contact listed twice is inserted
				// twice. If an insert fails, the earlier deletes and inserts stay in effect.
				foreach (object o in projectInfo.ContactList)
				{
					sql = @"insert into Project_Info_Contact_Relation ("
						+ DatabaseUtilityConstant.ProjectInfoContactRelationTableRCM.PROJECT_INFORMATION_ID
						+ @"," + DatabaseUtilityConstant.ProjectInfoContactRelationTableRCM.CONTACT_ID
						+ @") values (" + projectInfo.ID + @","+((Contact)o).ID+@")";
					command = new OracleCommand(sql, myConnection);
					command.ExecuteNonQuery();
				}
			}
			catch (Exception e)
			{
				throw new Exception("ConfigurationUtility::UpdateContactList - could not update contact list. " + e.Message + "\r\n"+sql);
			}
		}
		#endregion
	}
}
