/*
 * Collects the constants shared by database code: name delimiters, character-code bounds, the Y
 * and N strings that stand for true and false, a few value sets, and many enums whose members name
 * table fields. Every enum here that lists table fields writes its values out from 0 with no gaps,
 * so each member's value equals its position in the list. Related enums sometimes use the same
 * member name at different positions, so a value taken from one enum can differ from the same name
 * in another. The class keeps no instance state. Const values are compiled into each assembly that
 * reads them, so changing one here means rebuilding those assemblies.
 */
using System;

namespace BeaconRCM
{
	/// <summary>
	/// Summary description for DatabaseUtilityConstant.
	/// </summary>
	public class DatabaseUtilityConstant
	{
		/// <summary>
		/// Both delimiters are "-" now, but they are separate constants, so changing one leaves the
		/// other as it is.
		/// </summary>
		public const string LoopNameDelimiter = "-";
		public const string TagNameDelimiter = "-";

		/// <summary>
		/// These are the inclusive bounds of printable ASCII: 32 is the space and 126 the tilde, so
		/// a code c is printable when SPACE_ACSII &lt;= c &lt;= TILDE_ACSII.
		/// </summary>
		public const int SPACE_ACSII    = 32;
		public const int TILDE_ACSII    = 126;
		/// <summary>
		/// This is the inclusive range for the digits 0 to 9. For example, '7' is 55, which falls
		/// between 48 and 57.
		/// </summary>
		public const int ZERO_ACSII     = 48;
		public const int NINE_ACSII     = 57;
		/// <summary>
		/// These are the inclusive ranges for uppercase and lowercase letters. Each lowercase code
		/// is its uppercase code plus 32, since 97 minus 65 is 32; for example, 'a' is 97 and 'A'
		/// is 65.
		/// </summary>
		public const int A_UPCASE_ACSII = 65;
		public const int Z_UPCASE_ACSII = 90;
		public const int A_LOWCASE_ACSII = 97;
		public const int Z_LOWCASE_ACSII = 122;

		/// <summary>
		/// The class holds only constants and nested types, so an instance has nothing to set up.
		/// </summary>
		public DatabaseUtilityConstant()
		{
		}

		// In database queries, true and false varialbes are represented
		// as Y or N - DO NOT CHANGE
		public const string ORACLE_TRUE   = "Y";
		public const string ORACLE_FALSE  = "N";
		/// <summary>
		/// Uses the same "Y" and "N" strings as ORACLE_TRUE and ORACLE_FALSE, under names for a
		/// revision's deleted flag.
		/// </summary>
		public class RevisionDeletedState
		{
			public const string TRUE = "Y";
			public const string FALSE = "N";
			public RevisionDeletedState(){}
		}

		/// <summary>
		/// Holds the approval status strings plus ALL. NOT_APPROVED contains a space, so a string
		/// that matches it must contain that space too.
		/// </summary>
		public class ApprovalStatus
		{
			public const string ALL = "ALL";
			public const string APPROVED = "APPROVED";
			public const string NOT_APPROVED = "NOT APPROVED";
			public ApprovalStatus(){}
		}

		/// <summary>
		/// Ends with a dot, so appending a simple type name such as GUIConstant gives the full name
		/// BeaconRCM.GUIConstant.
		/// </summary>
		public const string NAMESPACE = "BeaconRCM.";

		public const string databaseLocationLocal = "local";
		public const string databaseLocationZaldavioTraining = "zaldavioTraining";

		public enum BeaconRCMUserTableColumnNameRCM
		{
			User_ID		= 0,
			Username	= 1,
			Password	= 2,
			First_Name	= 3,
			Last_Name	= 4,
			Email		= 5,
			User_Group_ID	= 6
		}

		/// <summary>
		/// Lists 167 component fields numbered 0 through 166. Each value is written out, so
		/// inserting a member does not renumber the ones after it; the new member needs its own
		/// number.
		/// </summary>
		public enum ComponentTableColumnNameMELRADEX
		{
			CMPNT_ID				= 0,
			PROJ_ID					= 1,
			SITE_ID					= 2,
			CHG_NUM					= 3,
			PLANT_ID				= 4,
			AREA_ID					= 5,
			UNIT_ID					= 6,
			CHG_STATUS				= 7,
			USER_NAME				= 8,
			CHG_DATE				= 9,
			CMPNT_NAME				= 10,
			CMPNT_SERV				= 11,
			SPEC_ID					= 12,
			CMPNT_NUM				= 13,
			CMPNT_TYPE_ID			= 14,
			CMPNT_SUFF				= 15,
			CMPNT_FUNC_TYPE_ID		= 16,
			NAME_LOCK				= 17,
			CMPNT_NAME_PARM			= 18,
			OLD_CMPNT_NAME			= 19,
			CMPNT_LOC_ID			= 20,
			CMPNT_SYS_IO_TYPE_ID	= 21,
			CMPNT_HANDLE_ID			= 22,
			EQUIP_ID				= 23,
			ITEM_PRICE				= 24,
			CMPNT_NOTE				= 25,
			REMARK1					= 26,
			REMARK2					= 27,
			REMARK3					= 28,
			REMARK4					= 29,
			REMARK5					= 30,
			PREFIX					= 31,
			CMPNT_SEQ				= 32,
			LOOP_ID					= 33,
			CMPNT_DRAWING_SEQ		= 34,
			INST_TYPE_BLK_FLG		= 35,
			TAG_TRANS_NAME			= 36,
			CMPNT_MOD_ID			= 37,
			CMPNT_MFR_ID			= 38,
			PROC_FUNC_ID			= 39,
			SPEC_CMPNT_TYPE			= 40,
			SPEC_CMPNT_FUNC			= 41,
			SPEC_CMPNT_PRICE		= 42,
			SPEC_CMPNT_MOUNTING		= 43,
			SPEC_CMPNT_SN			= 44,
			SPEC_CMPNT_PO_NO		= 45,
			SPEC_CMPNT_PO_ITEM_NO	= 46,
			SPEC_CMPNT_POWER_SUPPLY	= 47,
			SPEC_ENCLOSURE_CLASS	= 48,
			ADD_LINE_ID				= 49,
			DWG_ID					= 50,
			LINE_ID					= 51,
			LOOP_PARAM				= 52,
			CMPNT_CRITICAL_ID		= 53,
			CMPNT_QUALITY_FLG		= 54,
			/// <summary>
			/// Range fields come in MIN and MAX pairs for the value, the unit of measure and the
			/// UFLG entry, first for INST_RANGE (55 to 60) and then for CALIB_RANGE (61 to 66).
			/// </summary>
			INST_RANGE_MIN			= 55,
			INST_RANGE_MAX			= 56,
			INST_RANGE_UOM_MIN		= 57,
			INST_RANGE_UOM_MAX		= 58,
			INST_RANGE_UFLG_MIN		= 59,
			INST_RANGE_UFLG_MAX		= 60,
			CALIB_RANGE_MIN			= 61,
			CALIB_RANGE_MAX			= 62,
			CALIB_RANGE_UOM_MIN		= 63,
			CALIB_RANGE_UOM_MAX		= 64,
			CALIB_RANGE_UFLG_MIN	= 65,
			CALIB_RANGE_UFLG_MAX	= 66,
			DCS_RANGE_MIN			= 67,
			DCS_RANGE_MAX			= 68,
			DCS_RANGE_UOM			= 69,
			DRY_WEIGHT				= 70,
			FULL_WEIGHT				= 71,
			UOM_ID					= 72,
			INSTR_PD_FLG			= 73,
			/// <summary>
			/// DCS_RANGE_UFLG sits at 74, apart from DCS_RANGE_MIN to DCS_RANGE_UOM at 67 to 69.
			/// </summary>
			DCS_RANGE_UFLG			= 74,
			REV_ID					= 75,
			ENG_PROJ_ID				= 76,
			ENG_REF_ID				= 77,
			CMPNT_CERTIF_ID			= 78,
			FB_TAG_NO				= 79,
			FB_DEV_ADDRESS			= 80,
			FB_DEV_ID				= 81,
			FB_MIN_VOLT				= 82,
			FB_MAX_VOLT				= 83,
			FB_DC_CUR				= 84,
			FB_MIN_TRANSMIT_LEVEL	= 85,
			FB_STANDARD				= 86,
			WIRE_GROUP_ID			= 87,
			MASTER_CMPNT_ID			= 88,
			CMPNT_FIND_REM			= 89,
			REQ_NO					= 90,
			TC_LINE_NUMBER_ID		= 91,
			TC_LOCATION_LAYOUT		= 92,
			TC_FIRE_AREA   			= 93,
			TC_FIELD_EQUIPMENT_ID	= 94,
			TC_SIGNAL_ID			= 95,

			UDT_SUPPORT_ID1			= 96,
			UDT_SUPPORT_ID2			= 97,
			UDT_SUPPORT_ID3			= 98,
			UDT_SUPPORT_ID4			= 99,
			PANEL_ID				= 100,
			STRIP_ID				= 101,
			LOAD_WATT				= 102,
			CAPACITANCE				= 103,
			CAPACITANCE_UOM			= 104,
			PIPE_CLASS				= 105,
			BACKUP_LINK_MASTER		= 106,
			FIELDBUS_DEVICE_REV		= 107,
			ELECT_EQUIP_ID			= 108,
			ELECT_LOAD_EQUIP_ID		= 109,
			DWG_SCHEMATIC_ID		= 110,
			TYPICAL_SCHEMATIC		= 111,
			CIRCUIT					= 112,
			/// <summary>
			/// UDT_SUPPORT_ID5 is 113, not 100, so no single offset maps the suffix number to the
			/// value: ID1 is 96 (offset 95) but ID5 is 113 (offset 108).
			/// </summary>
			UDT_SUPPORT_ID5			= 113,
			UDT_SUPPORT_ID6			= 114,
			UDT_SUPPORT_ID7			= 115,
			UDT_SUPPORT_ID8			= 116,
			UDT_SUPPORT_ID9			= 117,
			UDT_SUPPORT_ID10		= 118,
			UDT_SUPPORT_ID11		= 119,
			UDT_SUPPORT_ID12		= 120,
			UDT_SUPPORT_ID13		= 121,
			UDT_SUPPORT_ID14		= 122,
			UDT_SUPPORT_ID15		= 123,
			UDT_SUPPORT_ID16		= 124,
			REQUIRES_POWER_SUPPLY	= 125,
			RELATED_VOLTAGE_ID		= 126,
			FREQUENCY_ID			= 127,
			NUMBER_OF_PHASES_ID		= 128,
			OPERATING_MODE_ID		= 129,
			RATED_VOLTAGE_ID		= 130,
			FULL_LOAD_CURRENT		= 131,
			STARTING_CURRENT		= 132,
			RATED_ACTIVE_LOAD		= 133,
			RATED_APPARENT_LOAD		= 134,
			RATED_REACTIVE_LOAD		= 135,
			POWER_SUPPLY_TYPE_FLAG	= 136,
			POWER_DISTRIBUTION_BOARD = 137,
			CELL					= 138,
			ZZCOINCIDENCEFACTOR		= 139,
			ZCOINCIDENCEFACTOR		= 140,
			YCOINCIDENCEFACTOR		= 141,
			XCOINCIDENCEFACTOR		= 142,
			PHASE1					= 143,
			PHASE2					= 144,
			PHASE3					= 145,
			POWER_FACTOR_FULL_LOAD	= 146,
			PIPE_CLASS_ID			= 147,
			ANALYZER_FLG			= 148,
			CMPNT_IS_CIRCUITE_TYPE_ID = 149,
			LINE_CMPNT_ID			= 150,
			CIRCUIT_ID				= 151,
			SPEAKER_TAG_ID			= 152,
			CMPNT_CAT_ID			= 153,
			CMPNT_PROFIBUS_NODE		= 154,
			HART_SIGNAL_ID			= 155,
			SIGNAL_TYPE_ID			= 156,
			LINEAR_TYPE_ID			= 157,
			/// <summary>
			/// These nine KKS members, 158 to 166, come in the same order as the KKS members at 42
			/// to 50 in LoopTableColumnNameMELRADEX.
			/// </summary>
			KKS_TOTALPLANT			= 158,
			KKS_FUNCTION_KEY_PREFIX	= 159,
			KKS_FUNCTION_KEY		= 160,
			KKS_FUNCTION_KEY_SEQUENCE = 161,
			KKS_EQUIPMENT_UNIT_CODE	= 162,
			KKS_EQUIPMENT_UNIT_SEQUENCE = 163,
			KKS_EQUIPMENT_UNIT_ADD_CODE = 164,
			KKS_COMPONENT_KEY		= 165,
			KKS_COMPONENT_KEY_SEQUENCE = 166
		}

		public enum ConfigurationTableColumnNameRCM
		{
			Config_ID	= 0,
			Attribute	= 1,
			Key			= 2,
			Value		= 3
		}

		public enum ContactTableRCM
		{
			CONTACT_ID		= 0,
			NAME			= 1,
			PHONE_NUMBER	= 2,
			EMAIL			= 3,
			POSITION		= 4,
			COMMENT			= 5
		}
		/// <summary>
		/// No values are given, so Oracle is 0, SqlServer 1 and unspecified 2; reordering the
		/// members changes these numbers.
		/// </summary>
		public enum DatabaseMake
		{
			Oracle,
			SqlServer,
			unspecified
		}

		/// <summary>
		/// NotDeleted is 0 and the three deleted states are 1 to 3, so every deleted state is
		/// nonzero.
		/// </summary>
		public enum DeletedState
		{
			NotDeleted        = 0,
			DeletedFreeForUse = 1,
			DeletedNeverReuse = 2,
			DeletedMELRADEXRejected = 3
		}

		/// <summary>
		/// The member names here are lower case, as in EngineeringProjectMELRADEX and
		/// RevisionTableMELRADEX. C# treats eng_proj_id and ENG_PROJ_ID as different names.
		/// </summary>
		public enum DrawingTableMELRADEX
		{
			eng_proj_id	= 0,
			DWG_TYPE_ID	= 1
		}
		
		public enum DrawingTypeColumnNameMELRADEX
		{
			DWG_TYPE_ID		= 0,
			PROJ_ID			= 1,
			REV_SAVE_PATH	= 2
		}

		public enum EngineeringProjectMELRADEX
		{
			eng_proj_id	= 0,
			engineer_name	= 1
		}

		/// <summary>
		/// Has 23 members, 0 to 22. PROJ_ID, SITE_ID and CHG_NUM sit at 1 to 3 as in the component
		/// and loop enums, but CHG_STATUS is at 4 here.
		/// </summary>
		public enum EngineeringProjectTableColumnNameMELRADEX
		{
			ENG_PROJ_ID			= 0,
			PROJ_ID				= 1,
			SITE_ID				= 2,
			CHG_NUM				= 3,
			CHG_STATUS			= 4,
			USER_NAME			= 5,
			CHG_DATE			= 6,
			ENGINEER_NAME		= 7,
			ENGINEER_DESC		= 8,
			ENGINEER_NOTES		= 9,
			WF_INST_ELEC_FLG	= 10,
			WF_INST_PROC_FLG	= 11,
			SCHEMA_EXIST		= 12,
			USER_ID				= 13,
			PLANT_ID			= 14,
			ENG_LOG_NAME		= 15,
			ENG_LOG_PASS		= 16,
			ASBUILT_LOG_NAME	= 17,
			ASBUILT_LOG_PASS	= 18,
			ACCESS_FLG			= 19,
			PROJ_DEL_FLG		= 20,
			WIRE_TAG_FLG		= 21,
			PROJ_STATUS_FLG		= 22
		}

		public enum EquipmentCodeTableRCM
		{
			Equipment_Code_ID	= 0,
			Equipment_Code		= 1
		}

		public enum INTOOLS_USER_COPYTableColumnNameMELRADEX
		{
			INTOOLS_USER_NOTE	= 0,
			IN_USER_NAME		= 1,
			USER_NAME			= 2,
		}
		public enum LoopNumberRangeTableRCM
		{
			AREA				= 0,
			UNIT				= 1,
			MEASURED_VARIABLE	= 2,
			LAST_NUMBER_USED	= 3
		}

		/// <summary>
		/// Matches TagRevisionTableColumnNameRCM member for member, with values 0 to 17, except
		/// that position 1 is Loop_ID here and Tag_ID there.
		/// </summary>
		public enum LoopRevisonTableColumnNameRCM
		{
			Revision_ID		= 0,
			Loop_ID			= 1,
			MELRADEX_Rev_ID		= 2,
			Rev_No			= 3,
			Rev_Desc		= 4,
			Rev_Date		= 5,
			Approved_Date	= 6,
			Forecast_Date	= 7,
			Construction_Date = 8,
			Comment			= 9,
			MELRADEX_User_Name	= 10,
			User_ID			= 11,
			Last_Edit		= 12,
			Last_Edit_ID	= 13,
			Deleted			= 14,
			ENG_PROJ_ID		= 15,
			Ignore_Audit	= 16,
			Job_Number		= 17
		}
          
		/// <summary>
		/// Has 33 members, 0 to 32. Loop_ID at 0 and MELRADEX_Loop_ID at 1 are separate fields.
		/// </summary>
		public enum LoopTableColumnNameRCM
		{
			Loop_ID			= 0,
			MELRADEX_Loop_ID		= 1,
			Area				= 2,
			Unit				= 3,
			Measured_Variable	= 4,
			Loop_Num			= 5,
			Loop_Suff		= 6,
			Eng_Proj_ID		= 7,
			Wired			= 8,
			Approved_Date	= 9,
			Forecasted_Impl = 10,
			Loop_Comment	= 11,
			MELRADEX_User_Name	= 12,
			User_ID			= 13,
			Last_Edit		= 14,
			Last_Edit_ID	= 15,
			Ignore_Audit	= 16,
			Ignore_Revision	= 17,
			Ignore_Non_Merged = 18,
			Deleted_State   = 19,
			Last_Audit		= 20,
			Job_Number		= 21,
			Equipment		= 22,
			Free_Segment	= 23,
			Line			= 24,
			Loop_Function	= 25,
			Loop_Name		= 26,
			Loop_Prefix		= 27,
			PID				= 28,
			Plant_Name		= 29,
			Unit_Name		= 30,
			Construction_Date = 31,
			As_Built_Date	= 32
		}

		/// <summary>
		/// Has 51 members, 0 to 50. The trailing comma after the last member is allowed in C# and
		/// adds no member.
		/// </summary>
		public enum LoopTableColumnNameMELRADEX
		{
			LOOP_ID				= 0,
			PROJ_ID				= 1,
			SITE_ID				= 2,
			CHG_NUM				= 3,
			PLANT_ID			= 4,
			AREA_ID				= 5,
			UNIT_ID				= 6,
			/// <summary>
			/// USER_NAME comes before CHG_STATUS here, which reverses
			/// ComponentTableColumnNameMELRADEX. CHG_STATUS is 7 there and 8 here.
			/// </summary>
			USER_NAME			= 7,
			CHG_STATUS			= 8,
			CHG_DATE			= 9,
			LOOP_NAME			= 10,
			LOOP_NUM			= 11,
			LOOP_PROC_ID		= 12,
			LOOP_TYPE_ID		= 13,
			LOOP_FUNC_ID		= 14,
			LOOP_SUFF			= 15,
			NAME_LOCK_FLG		= 16,
			LOOP_SERV			= 17,
			LOOP_PREFIX			= 18,
			OLD_LOOP_NAME		= 19,
			LOOP_NOTE			= 20,
			SERV_CMPNT_FLG		= 21,
			LOOP_TRANS_NAME		= 22,
			LOOP_PARAM			= 23,
			LOOP_SHEET_TYPE_FLG	= 24,
			LOOP_SEQ_NO			= 25,
			DWG_ID				= 26,
			DWG_CMPNT_FLG		= 27,
			EXT_MACRO_SOURCE	= 28,
			TYPE_GEN			= 29,
			LOOP_SET_ID			= 30,
			LOOP_CALIB_ERROR	= 31,
			ENG_PROJ_ID			= 32,
			ENG_REF_ID			= 33,
			LOOP_EQUIP_ID		= 34,
			LOOP_EQUIP_FLG		= 35,
			LOOP_ERROR_CALC		= 36,
			ESL_LOOP_SET_ID		= 37,
			EXT_DRAWING_PATH	= 38,
			NOTE_CMPNT_FLG		= 39,
			LOOP_CRITICALITY_ID	= 40,
			GENERATED_FLG		= 41,
			KKS_TOTALPLANT		= 42,
			KKS_FUNCTION_KEY_PREFIX	= 43,
			KKS_FUNCTION_KEY	= 44,
			KKS_FUNCTION_KEY_SEQUENCE	= 45,
			KKS_EQUIPMENT_UNIT_CODE	= 46,
			KKS_EQUIPMENT_UNIT_SEQUENCE	= 47,
			KKS_EQUIPMENT_UNIT_ADD_CODE	= 48,
			KKS_COMPONENT_KEY	= 49,
			KKS_COMPONENT_KEY_SEQUENCE	= 50,
		}

		public enum MCA_Output_Type
		{
			CSV = 0,
			EXCEL = 1,
		}

		public enum PROJECT_USERTableColumnNameMELRADEX
		{
			USER_ID				= 0,
			PROJ_ID				= 1,
			SITE_ID				= 2,
			CHG_NUM				= 3,
			GROUP_ID			= 4,
			CHG_STATUS			= 5,
			CHG_DATE			= 6,
			USER_PASSWORD		= 7,
			USER_NAME			= 8,
			PROJECT_USER_NOTE	= 9,
			PROJECT_ADMIN_FLG	= 10
		}

		public enum PanelSubCategoryTableColumnNameMELRADEX
		{
			PANEL_SUB_CATEGORY_ID = 0,
			PANEL_SUB_CATEGORY_NAME	= 1
		}

		public enum PanelTableColumnNameMELRADEX
		{
			PANEL_ID		= 0,
			PANEL_NAME		= 1,
			ENG_PROJ_ID		= 2,
			PANEL_SUB_CATEGORY = 3,
			USER_NAME		= 4,
			CHG_DATE		= 5
		}

		/// <summary>
		/// Positions 0 to 11 match StripTableRCM name for name, with Panel in place of Strip in the
		/// first three names.
		/// </summary>
		public enum PanelTableRCM
		{
			Panel_ID			= 0,
			MELRADEX_Panel_ID		= 1,
			Panel_Name		= 2,
			CATEGORY			= 3,
			Project			= 4,
			Approved_Date		= 5,
			Engineering_End_Date = 6,
			Construction_Date	= 7,
			COMMENT			= 8,
			Ignore_Audit		= 9,
			/// <summary>
			/// The 1 and 2 in this comment equal DeletedState.DeletedFreeForUse and
			/// DeletedState.DeletedNeverReuse.
			/// </summary>
			Deleted_State	= 10,	// 1 - Deleted and ready for use
								    // 2 - Deleted and won't be used
			Last_Audit = 11
		}

		/// <summary>
		/// Only the first value is set, so the rest count up in declaration order:
		/// CheckComponentLength is 1, CheckSuffixName 6, Fail 7 and Pass 8. Inserting a member
		/// renumbers every member after it.
		/// </summary>
		public enum ParseLoopTagNameState
		{
			CheckNumberOfComponent = 0,
			CheckComponentLength,
			CheckArea,
			CheckUnit,
			CheckFunctionName,
			CheckLoopNumber,
			CheckSuffixName,
			Fail,
			Pass,
		}

		/// <summary>
		/// The three ids come first, from UNIT_ID at 0 to PLANT_ID at 2, and UNIT_NUM follows at 3.
		/// The names then run in the same unit, area, plant order from 4 to 6.
		/// </summary>
		public enum PlantAreaUnitMELRADEX
		{
			UNIT_ID	 = 0,
			AREA_ID	 = 1,
			PLANT_ID = 2,
			UNIT_NUM  = 3,
			UNIT_NAME  = 4,
			AREA_NAME  = 5,
			PLANT_NAME = 6
		}

		/// <summary>
		/// Holds only two id fields, named after ProjectInformationTableRCM and ContactTableRCM.
		/// </summary>
		public enum ProjectInfoContactRelationTableRCM
		{
			PROJECT_INFORMATION_ID = 0,
			CONTACT_ID = 1,
		}

		/// <summary>
		/// Has ten members, 0 to 9. The five date fields run from Creation_Date at 4 to
		/// Closure_Date at 8.
		/// </summary>
		public enum ProjectInformationTableRCM
		{
			Project_Information_ID	= 0,
			Project_Name			= 1,
			Long_Project_Name		= 2,
			MELRADEX_Project_ID			= 3,
			Creation_Date			= 4,
			Engineering_End_Date	= 5,
			Construction_Date		= 6,
			AsBuilt_Date			= 7,
			Closure_Date			= 8,
			COMMENT					= 9,
		}
		
		public enum RevisionTableMELRADEX
		{
			rev_id	= 0,
			rev_no	= 1,
			rev_desc = 2,
			rev_date = 3,
			dwg_id = 4,
			user_name = 5
		}

		public enum MELRADEXUserTableColumnNameRCM
		{
			MELRADEX_User_ID			= 0,
			MELRADEX_ID				= 1,
			In_User_Name		= 2,
			In_User_Note		= 3
		}

		public enum SaveRevisionStoreColumnNameMELRADEX
		{
			DWG__ID				= 0,
			PROJ_ID				= 1,
			PATH_FILE_NAME		= 2,
		}

		/// <summary>
		/// Unlike the loop and tag revision enums, this one has CATEGORY at 3 and the names
		/// Rev_Number and Rev_Description. From position 3 on, its values do not line up with
		/// theirs.
		/// </summary>
		public enum StripRevisionTableRCM
		{
				Revision_ID		= 0,
				Strip_ID		= 1,
				MELRADEX_Rev_ID		= 2,
				CATEGORY			= 3,
				Rev_Number		= 4,
				Rev_Description	= 5,
				Rev_Date			= 6,
				Approved_Date	= 7,
				AsBuilt_Date		= 8,
				Construction_Date	= 9,
				IFC_Date			= 10,
				Job_Number		= 11,
				COMMENT			= 12,
				MELRADEX_User_ID		= 13,
				User_ID			= 14,
				Last_Edit		= 15,
				Last_Edit_ID		= 16,
				ENG_PROJ_ID		= 17,
				Deleted			= 18
		}
          
		public enum StripTableColumnNameMELRADEX
		{
			STRIP_ID		= 0,
			PANEL_ID		= 1,
			PROJ_ID			= 2,
			CHG_DATE		= 3,
			STRIP_NAME		= 4,
			ENG_PROJ_ID		= 5,
			STRIP_CATEGORY	= 6,
			USER_NAME		= 7
		}

		public enum StripTableRCM
		{
			Strip_ID				= 0,
			MELRADEX_Strip_ID			= 1,
			Strip_Name			= 2,
			CATEGORY				= 3,
			Project				= 4,
			Approved_Date		= 5,
			Engineering_End_Date = 6,
			Construction_Date	= 7,
			COMMENT				= 8,
			Ignore_Audit			= 9,
			Deleted_State		= 10,	// 1 - Deleted and ready for use
										// 2 - Deleted and will not be used
			Last_Audit = 11,
			/// <summary>
			/// Panel_ID is the only member beyond the twelve shared with PanelTableRCM.
			/// </summary>
			Panel_ID = 12
		}

		public enum TagRevisionTableColumnNameRCM
		{
			Revision_ID		= 0,
			Tag_ID			= 1,
			MELRADEX_Rev_ID		= 2,
			Rev_No			= 3,
			Rev_Desc		= 4,
			Rev_Date		= 5,
			Approved_Date	= 6,
			Forecast_Date	= 7,
			Construction_Date = 8,
			Comment			= 9,
			MELRADEX_User_Name	= 10,
			User_ID			= 11,
			Last_Edit		= 12,
			Last_Edit_ID	= 13,
			Deleted			= 14,
			ENG_PROJ_ID		= 15,
			Ignore_Audit	= 16,
			Job_Number		= 17
		}
          
		/// <summary>
		/// Has 35 members, 0 to 34. Deleted is at 14 here, while LoopTableColumnNameRCM has
		/// Deleted_State at 19.
		/// </summary>
		public enum TagTableColumnNameRCM
		{
			Tag_ID		= 0,
			MELRADEX_Cmpnt_ID = 1,
			Loop_ID		= 2,
			Area			= 3,
			Unit			= 4,
			Inst_Type_Name = 5,
			Cmpnt_Num	= 6,
			Cmpnt_Suff	= 7,
			Approved_Date = 8,
			Comment		= 9,
			User_ID		= 10,
			Last_Edit	= 11,
			Last_Edit_ID = 12,
			Ignore_Audit = 13,
			Deleted = 14,
			Last_Audit = 15,
			MELRADEX_Project_ID = 16,
			Job_Number = 17,
			MELRADEX_User_Name = 18,
			Component_Prefix = 19,
			Equipment = 20,
			Free_Segment = 21,
			Line = 22,
			Loop_Function = 23,
			Loop_Measured_Var = 24,
			Loop_Number = 25,
			Loop_Parameter_Area = 26,
			Loop_Suffix = 27,
			PID = 28,
			Plant_Name = 29,
			Tag_Number = 30,
			Unit_Name = 31,
			IFC_Date = 32,
			Construction_Date = 33,
			As_Built_Date	= 34
		}

		public enum UserGroupTableColumnNameRCM
		{
			Group_ID				= 0,
			Name					= 1,
			Description				= 2,
			Access_Rights			= 3
		}

	}
}
