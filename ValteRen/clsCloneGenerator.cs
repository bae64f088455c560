/*
 * Collects the DataTables needed to clone one unit from an Oracle database into the shared list
 * allLoadedTables. generateClone resets the per-run state and reads every unit-clone table
 * filtered on UNIT_ID equal to the source id. It then loads rows matched on PPAU_ID for the tables
 * in the unit-id check map. generateJoin loads rows of chosen tables by one column value and
 * merges them by table name into allLoadedTables. In hard-join mode it also follows CHANNEL_ID
 * values through addMissingJoinTables, which searches every table holding that column and calls
 * back into generateJoin. All state is static and shared by every call; some lists are built once
 * and kept across runs, while generateClone clears others.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Windows.Forms;
using System.Data.Common;
using System.Data;

using BeaconRCM;
namespace ValteRen
{
    /// <summary>
    /// Holds only static members. Callers use generateClone for a full unit read or generateJoin
    /// for targeted reads, then take the results from allLoadedTables and allLoadedTablesNames.
    /// </summary>
    public class clsCloneGenerator
    {
        #region --- Master Table and Columns ---

        /// <summary>
        /// Tables that belong to a unit clone. filterTablesOnRelevance keeps only database tables
        /// whose upper-cased name is a member here. generateJoin parses merged table names against
        /// this enum before looking up their master columns. Several members, such as PORT,
        /// ESL_SETTING and UDF_MACRO, also appear in TablesToIgnore. Those are read by the first
        /// UNIT_ID pass in generateClone but dropped whenever they arrive through generateJoin.
        /// </summary>
        public enum DatabaseTablesForUnitClone
        {
            ADD_SPEC1,
            ADD_SPEC2,
            ADD_SPEC3,
            ADD_SPEC4,
            ADD_SPEC5,
            ADD_SPEC6,
            ADD_SPEC7,
            ADD_SPEC8,
            ADD_SPEC9,
            ANALYZER,
            APPARATUS,
            APPARATUS_CATEGORY,
            APPLICATION_INTERFACE,
            APPLICATION_LIST,
            AUTO_WIRING_TASK,
            CABINET_RACK,
            CABLE,
            CABLE_PULL_AREA,
            CABLE_ROUTING_SECTION,
            CABLE_SET,
            CABLE_SIZE,
            CALC_PD_PROPERTY_PAU,
            CALIBRATION_SETTING,
            CHANNEL,
            CIRCUIT,
            CMPNT_CRITICALITY,
            CMPNT_FUNC_TYPE_DWG_EXT_BLK,
            COMPONENT,
            COMPONENT_CATEGORY,
            COMPONENT_CATEGORY_COMPONENT,
            COMPONENT_CERTIFICATION,
            COMPONENT_DIMENSIONAL,
            COMPONENT_DISCONNECT_ASSOCIATE,
            COMPONENT_DOCUMENT,
            COMPONENT_DWG_EXTERNAL_BLOCK,
            COMPONENT_FUNCTION_BLOCK,
            COMPONENT_FUNC_SUB_CATEGORY,
            COMPONENT_HANDLE,
            COMPONENT_LOCATION,
            CONNECTOR,
            CONNECTOR_PIN,
            CONNECTOR_TYPE_PIN,
            CONTRACT,
            CONTRACTOR,
            CONTROLLER,
            CONTROL_SYSTEM_TAG,
            CONTROL_VALVE,
            CONVENTION_STRUCTURE,
            DIMENSIONAL_STATUS,
            DIMENSIONAL_SUSPECT,
            DRAWING,
            DRAWING_EXTERNAL_BLOCK,
            DRUM,
            EF_PROJECT_REGISTRY,
            ELECTRICAL_EQUIPMENT,
            ENGINEERING_SCOPE_LEVEL,
            EQUIPMENT,
            ESL_CONNECTOR_POSITION,
            ESL_EXTERNAL_POSITION,
            ESL_ITEM_SYMBOL,
            ESL_SETTING,
            ESL_SETTING_ATTRIBUTE,
            ESL_SETTING_CONNECTOR_POSITION,
            ESL_SETTING_DATA,
            ESL_SETTING_ENTITY,
            ESL_SETTING_EXTERNAL_POSITION,
            ESL_SETTING_REDLINING,
            ESL_SETTING_SYMBOL_POSITION,
            ESL_SMARTTEXT,
            ESL_SYMBOL_POSITION,
            FIELDBUS_SPUR_LENGTH,
            FLOW,
            GENERAL_SIGNAL,
            GROUP_PRIVILEGY,
            HARDWARE_POSITION,
            HOOK_UP_COMPONENT,
            HOOK_UP_DRAWING_SETTINGS,
            INTERNAL_CONNECTION,
            LEVEL_INSTRUMENT,
            LINE,
            LINE_COMPONENT,
            LOOP,
            MFR_DIMENSIONAL,
            PANEL,
            PANEL_LOCATION,
            PANEL_STRIP,
            PANEL_STRIP_TERM,
            PD_GENERAL,
            PD_NOT_ASSIGN,
            PIPING_PORT,
            PLANT_AREA_UNIT,
            PORT,
            PRESSURE,
            PROCESS_CONDITION,
            RACK_POSITION,
            RELIEF_VALVE,
            SPEC_SHEET_DATA,
            SPEC_SHEET_DATA_FORM_DWG,
            TEMPERATURE,
            UDF_CABLE,
            UDF_COMPONENT,
            UDF_CS_TAG,
            UDF_DRAWING,
            UDF_EQUIPMENT,
            UDF_LINE,
            UDF_LOOP,
            UDF_MACRO,
            UDF_PANEL,
            UNIT_TAG_CONVENTION,
            WIDE_PARAMETERS,
            WIRE,
            WIRE_GROUP,
            WIRE_LABEL_CONVENTION,
            WIRE_LABEL_CONVENTION_DETAILS

        }
   
        /// <summary>
        /// Columns that make addMissingJoinTables run in hard-join mode even without the override
        /// flag. The match is on the upper-cased column name, so cmpnt_id counts as well.
        /// </summary>
        public enum DatabaseColumnsForUnitCloneHardJoin
        {
            CMPNT_ID,
            LOOP_ID
        }

        /// <summary>
        /// Identifier columns stored as values in masterTablesAndColumns. In generateJoin a table's
        /// own master columns are never followed; only a CHANNEL_ID column that is not the table's
        /// master column is, and Enum.IsDefined on this type gates that step.
        /// </summary>
        public enum DatabaseMasterColumns{
            APPAR_ID,
            APPAR_CAT_ID,
            APPLIC_INTER_ID,
            APPLIC_ID,
            AUTO_WIRING_TASK_ID,
            RACK_ID,
            CABLE_ID,
            PULL_AREA_ID,
            ROUTING_SECTION_ID,
            CABLE_SET_ID,
            CABLE_SIZE_ID,
            CALLIB_SETTING_ID,
            CHANNEL_ID,
            CIRCUIT_ID,
            CMPNT_CRITICAL_ID,
            CMPNT_ID,
            CMPNT_CAT_ID,
            CMPNT_CERTIF_ID,
            CMPNT_DOC_ID,
            LOOP_DWG_PAGE,
            BLOCK_ID,
            PROC_FUNC_CAT_ID,
            CMPNT_HANDLE_ID,
            CMPNT_LOC_ID,
            CONNECTOR_ID,
            PIN_ID,
            CONTRACT_ID,
            CONTRACTOR_ID,
            CONTROLLER_ID,
            CS_TAG_ID,
            DWG_ID,
            DWG_EXTERNAL_BLK_ID,
            DRUM_ID,
            ELECT_EQUIP_ID,
            EQUIP_ID,
            ESL_CONNECTOR_POS_ID,
            ESL_EXTERNAL_POS_ID,
            LOOP_SET_ID,
            NEXT_ID,
            ESL_SYMBOL_POS_ID,
            SPUR_DEV_SEG_ID,
            HW_POS_ID,
            LEFT_CHNL_ID,
            RIGHT_CHNL_ID,
            LINE_ID,
            LOOP_ID,
            PANEL_ID,
            PANEL_LOC_ID,
            STRIP_ID,
            TERM_ID,
            UNIT_ID,
            CASE_ID,
            RACK_POS_ID,
            SSD_FORM_DWG_ID,
            TAG_CONV_ID,
            WIDE_PARM_ID,
            WIRE_ID,
            WIRE_GROUP_ID,
            WIRE_LABEL_CONV_ID

        }

        /// <summary>
        /// Their ToString forms are the string keys of the extra-condition maps. Lookups use the
        /// table name string, so an entry only applies when a query's table name matches exactly,
        /// casing included.
        /// </summary>
        public enum DatabaseTablesForExtraConditions
        {
            RACK_POSITION,
            REVISION,
            WIRE,
            WIRE_TERMINAL
        }

        /// <summary>
        /// Columns listed in the always-check maps. addMissingGenerateCloneTables joins PPAU_ID to
        /// the source id for the table registered under it.
        /// </summary>
        public enum DatabaseSlaveColumns
        {
            ID_1,
            ID_2,
            ID_3,
            PPAU_ID
        }

        #region --- Skip Table List ---
        /// <summary>
        /// Tables that shouldIgnoreTable reports as skippable, matched against the upper-cased
        /// table name. generateJoin drops them after reading, and addMissingJoinTables removes them
        /// before any query is sent.
        /// </summary>
        public enum TablesToIgnore
        { 
            COMPONENT_PORT,
            COMPONENT_UPPER_DOWN_LINE,
            RANGE_EDIT_BROWSER,
            RANGE,
            REVISION_SPEC,
            MIN_CASE,
            MAX_CASE,
            NOR_CASE,
            INSTRUMENT_TYPE,
            CSTAG_CHANNEL_PANEL,

            //--- Fieldbus tables Obsolete ---
            FIELDBUS_SPEC,

            //--- Beacon Library Tables (non-unit specific) ---
            ACTIVITY_TRACKING,
            APPARATUS_MFR,
            APPARATUS_MFR_MOD,
            APPARATUS_TYPE,
            AREA_CLASS,
            CABLE_COLOR,
            CABLE_CONFIG_SET_TYPE_WIRE,
            CABLE_GLAND,
            CABLE_HARNESS,
            CABLE_MFR,
            CABLE_MFR_MOD,
            CABLE_PANEL_RELATION,
            CABLE_TYPE,
            CAD_MACRO_PARAMETERS,
            CAD_PARAM_DD_ITEM,
            CALIBRATION_ACTION_CODE,
            CALIBRATION_DAMAGE_CODE,
            CALIBRATION_DOCUMENT,
            CALIBRATION_EQUIPMENT,
            CALIBRATION_EQUIPMENT_RESULT,
            CALIBRATION_POINT,
            CALIBRATION_RESULT,
            CALIBRATION_RESULT_POINTS,
            CALIBRATION_TYPE,
            CHANGES_LOG,
            CHANNEL_TYPE,
            /// <summary>
            /// Also a member of DatabaseTablesForUnitClone. The same holds for
            /// CONVENTION_STRUCTURE, DIMENSIONAL_SUSPECT, ESL_ITEM_SYMBOL, ESL_SETTING,
            /// ESL_SETTING_DATA, MFR_DIMENSIONAL, PORT and UDF_MACRO in this list.
            /// </summary>
            CMPNT_FUNC_TYPE_DWG_EXT_BLK,
            COMPONENT_MFR,
            COMPONENT_MOD,
            COMPONENT_SYS_IO_TYPE,
            CONNECTOR_MFR,
            CONNECTOR_MFR_MOD,
            CONNECTOR_TYPE,
            CONTRACT_REPORT_LIST,
            CONTRACT_REVISION_CHG_STORE,
            CONTRACT_REVISION_STORE,
            CONTROLLER_TYPE,
            CONTROL_VALVE_BODY_TYPE,
            CONTROL_VALVE_CHARACTERISTIC,
            CONTROL_VALVE_CONFIG,
            CONTROL_VALVE_SWAGE,
            CONTROL_VALVE_TYPE,
            CONVENTION_STRUCTURE,
            CV_CONFIG_COMPONENT_MOD,
            DATAWINDOW_RESIZE_SETTINGS,
            DCS_FUNC_BLOCK_IO_TERM,
            DCS_FUNC_BLOCK_TYPE,
            DEVICE_INSTR_TYPE,
            DIMENSIONAL_FORM_LIST,
            DIMENSIONAL_GROUP,
            DIMENSIONAL_LIBRARY,
            DIMENSIONAL_SUSPECT,
            DW_COLUMN_RESIZE_SETTINGS,
            EF_DOCUMENT_REGISTRY,
            ELECTRICAL_EQUIPMENT_TYPE,
            EMPLOYEE_LIST,
            EQUIPMENT_TYPE,
            ESL_DRAWING_ATTRIBUTE,
            ESL_DRAWING_ENTITY,
            ESL_DRAWING_REDLINING,
            ESL_ITEM_SYMBOL,
            ESL_REPORTS,
            ESL_SETTING,
            ESL_SETTING_DATA,
            EXTERNAL_VIEW_LIST,
            FILTER_SORT_CONDITION,
            FLUID_PROPERTY,
            FREQUENCY,
            FUNCTION_BLOCK_MFR_FUNC_REV,
            FUNCTION_BLOCK_TYPE,
            GENERIC_TERMINOLOGY,
            HOOK_UP_ITEM_FILTER,
            INSTALLATION_CATEGORY,
            INSTALLATION_INDEX,
            INTERNAL_LOCATION,
            INTRINSIC_SAFE_CABLE_TYPE,
            INTRINSIC_SAFE_CALC_TYPICAL,
            INTRINSIC_SAFE_PANEL_MFR,
            INTRINSIC_SAFE_PANEL_MFR_MOD,
            INTRINSIC_SAFE_PANEL_TYPE,
            KKS_CODE_LIST,
            LINEAR_TYPE,
            LINE_TYPE,
            LOG_MAINTENANCE_CONDITION,
            LOOP_FUNCTION,
            LOOP_PROC,
            LOOP_TYPE,
            MACRO_ITEM_FILTER_LIST,
            MEASURING_COMPONENT,
            MFR_DIMENSIONAL,
            MOTOR_PROJECT,
            NUMBER_OF_PHASES,
            OBJECT_REGISTRY,
            OPERATING_MODE,
            PACKAGE,
            PACKAGE_DOCUMENTS,
            PACKAGE_DOCUMENT_NOTES,
            PACKAGE_DRAWING,
            PACKAGE_ITEM_LIST,
            PACKAGE_PROFILE,
            PACKAGE_PROFILE_ATTRIBUTE,
            PACKAGE_REVISION_FILE,
            PACKAGE_REVISION_STORE,
            PANEL_MFR,
            PANEL_MFR_MOD,
            PANEL_TYPE,
            PD_INSULATION,
            PIPE_MATERIAL,
            PIPE_STANDARD,
            PM_TASK,
            PORT,
            PREVENTIVE_MAINTENANCE,
            PREVENT_MAINTENANCE_ACTION,
            PREVENT_MAINTENANCE_CAUSE,
            PREVENT_MAINTENANCE_PERFORMER,
            PREVENT_MAINTENANCE_PROCEDURE,
            PREVENT_MAINTENANCE_REASON,
            PREVENT_MAINTENANCE_STATUS,
            PREVENT_MAINTENANCE_TASK,
            PREVENT_MAINTENANCE_TEST,
            PREVENT_MAINTENANCE_WHY,
            PREVENT_MAINT_TYPICAL_INST,
            PROCESS_CONNECTION_CLASS,
            PROCESS_CONNECTION_END_PREP,
            PROCESS_FUNCTION_LINK,
            RATED_VOLTAGE,
            RELIEF_VALVE_CONFIG,
            REPORT_COL_RESIZE,
            RESERVED_NEXT_ID,
            REVISION_STYLE,
            REVISION_STYLE_TYPE,
            ROUTING_CATEGORY,
            ROUTING_POSITION_WIDTH,
            ROUTING_SECTION,
            ROUTING_SECTION_POSITION,
            RULE_DETAIL,
            RULE_GENERAL,
            RULE_GROUP,
            SAVE_REVISION_STORE,
            SCOPE_CABLE,
            SCOPE_CABLE_RELATION,
            SCOPE_CABLE_SET,
            SCOPE_CABLE_SET_RELATION,
            SCOPE_CONNECTOR,
            SCOPE_CONNECTOR_PIN_RELATION,
            SCOPE_CONNECTOR_RELATION,
            SCOPE_CONTROLLER,
            SCOPE_CONTROLLER_RELATION,
            SCOPE_CS_TAG,
            SCOPE_CS_TAG_RELATION,
            SCOPE_DOCUMENT_RELATION,
            SCOPE_DRAWING_RELATION,
            SCOPE_EQUIP,
            SCOPE_EQUIP_RELATION,
            SCOPE_ITEM,
            SCOPE_ITEM_PROJECT,
            SCOPE_ITEM_RELATION,
            SCOPE_LINE,
            SCOPE_LINE_COMPONENT_RELATION,
            SCOPE_LINE_RELATION,
            SCOPE_LOOP,
            SCOPE_LOOP_RELATION,
            SCOPE_PACKAGE,
            SCOPE_PANEL,
            SCOPE_PANEL_RELATION,
            SCOPE_PANEL_STRIP,
            SCOPE_PANEL_STRIP_RELATION,
            SCOPE_RACK,
            SCOPE_RACK_RELATION,
            SCOPE_SEGMENT,
            SCOPE_SEGMENT_RELATION,
            SCOPE_TAG,
            SCOPE_TAG_RELATION,
            SCOPE_TERMINAL,
            SCOPE_TERMINAL_RELATION,
            SCOPE_WIRE,
            SCOPE_WIRE_GROUP_RELATION,
            SCOPE_WIRE_RELATION,
            SCOPE_WIRE_TERMINAL_RELATION,
            SIGNAL_TYPE,
            SPEC_BROWSE_ATTRIBUTE_LIST,
            SPEC_BROWSE_FORM_LIST,
            SPEC_BROWSE_LIST,
            SPEC_FORM_MAPPING,
            SPEC_FORM_NOTE,
            SPEC_PAGE_SECTION,
            SPEC_REVISION_STORE,
            SPEC_SECTION,
            STANDARD_ROUTING_POSITION,
            STANDARD_ROUTING_WIDTH,
            STRIP_MFR,
            STRIP_MFR_MOD,
            STRIP_TYPE,
            SUB_LIB_PIPE_CLASS,
            //=============================
            // Begin Telcon Tables ...
            TELECOM_ALARM_ZONE,
            TELECOM_APP_TYPE,
            TELECOM_FIELD_EQUIPMENT,
            TELECOM_INTERCOM_NUM,
            TELECOM_LINE_NUMBER,
            TELECOM_NETWORK_CLASS,
            TELECOM_PABX_CATEGORY,
            TELECOM_PA_ZONE,
            TELECOM_SHELF_HEIGHT,
            TELECOM_SIGNAL,
            TELECOM_SLOT_QUANTITY,
            TELECOM_SUB_SYSTEM,
            TELECOM_TELEPHONE,
            TELECOM_TELEPHONE_STATE,
            TELECOM_TELEPHONE_USAGE,
            // End Telcon  tables ...
            //===============================
            TERM_COLOR,
            TERM_MFR,
            TERM_MFR_MOD,
            TERM_TYPE,
            TITLE_BLOCK_STYLE,
            TITLE_BLOCK_STYLE_ATTRIBUTES,
            TITLE_BLOCK_STYLE_DWG_ATTRIB,
            UDF_MACRO,
            UDT_SUPPORT1,
            UDT_SUPPORT10,
            UDT_SUPPORT11,
            UDT_SUPPORT12,
            UDT_SUPPORT13,
            UDT_SUPPORT14,
            UDT_SUPPORT15,
            UDT_SUPPORT16,
            UDT_SUPPORT2,
            UDT_SUPPORT3,
            UDT_SUPPORT4,
            UDT_SUPPORT5,
            UDT_SUPPORT6,
            UDT_SUPPORT7,
            UDT_SUPPORT8,
            UDT_SUPPORT9,
            VIEW_BROWSE,
            WIRE_COLOR,
            WIRE_POLARITY,
            WIRE_TYPE,
            WORK_ACTIVITY,
            WORK_REQUEST_REASON
        }
        #endregion

        #endregion
        #region --- Master Tables and Columns ---
        /// <summary>
        /// Maps a DatabaseTablesForUnitClone value (the enum, not its name) to an ArrayList of
        /// DatabaseMasterColumns. generateJoin parses the table name to the enum before
        /// ContainsKey, since a string key would not match. Rebuilt on each generateClone run.
        /// </summary>
        public static Hashtable masterTablesAndColumns = new Hashtable();
        /// <summary>
        /// Maps ESL_ITEM_SYMBOL and ESL_SETTING_DATA to ID_1, ID_2 and ID_3. Rebuilt with the other
        /// maps on each generateClone run.
        /// </summary>
        private static Hashtable alwaysCheckTablesAndColumns = new Hashtable();
        /// <summary>
        /// Keyed by table name string rather than enum, because addMissingGenerateCloneTables
        /// enumerates its keys as strings and an enum key would fail that cast.
        /// </summary>
        private static Hashtable alwaysCheckTablesAndColumnsForUnitID = new Hashtable();
        /// <summary>
        /// Equality conditions per table name. Null until initializeExtraConditionsOnSelect builds
        /// it once; it is then kept for the life of the process.
        /// </summary>
        private static Hashtable tableExtraConditionsOnSelect;
        /// <summary>
        /// Inequality conditions per table name, filled in the same one-time step as the equality
        /// map. Both generateJoin and addMissingJoinTables apply it whether or not the caller
        /// supplies its own equality conditions.
        /// </summary>
        private static Hashtable tableExtraConditionsOnSelectExclude = new Hashtable();
        /// <summary>
        /// Name-to-DataTable cache used by getDataTableByName. It is keyed by name only, not by
        /// list, so it is cleared after each Oracle read before lookups against allLoadedTables.
        /// </summary>
        private static Hashtable dataTableQuickLookup = new Hashtable();

        /// <summary>
        /// Maps a master column name to other column names carrying the same kind of id;
        /// addMissingJoinTables follows each alternate with the same value. Empty until
        /// initializeListOfAlternateNames runs.
        /// </summary>
        private static Hashtable columnAlternateHeaders = new Hashtable();
        #endregion

        #region --- Internal Database Objects ---
        /// <summary>
        /// Distinct names of the tables merged by generateJoin. Each generateClone run replaces it
        /// with a new list.
        /// </summary>
        public static ArrayList allLoadedTablesNames = new ArrayList();
        #endregion

        #region --- Public Database Output ---
        /// <summary>
        /// generateJoin adds a table here only when none of that name is present; otherwise it
        /// merges the rows into the table already stored.
        /// </summary>
        public static ArrayList allLoadedTables = new ArrayList();// Final ArrayList of Clone Needed Tables
        #endregion


        #region --- Local Runtime State Collections ---
        // This is the Source ID Passed into the Routine
        // This may be a Unit or a Project
        public static string SourceId = string.Empty;
        /// <summary>
        /// Column name that scopes queries to a unit. generateClone filters on it, and
        /// addMissingJoinTables uses it both to classify tables and to exclude the source unit's
        /// rows.
        /// </summary>
        public static string MAIN_ID_UNIT_ID = "UNIT_ID";
        #endregion

        #region --- Private Scope Collections ---
        /// <summary>
        /// Id values already followed by the hard-join step in generateJoin. Only the value string
        /// is stored, so a given id triggers at most one addMissingJoinTables call per run. Cleared
        /// by generateClone.
        /// </summary>
        private static ArrayList hardAddedID = new ArrayList();
        /// <summary>
        /// Column names for which addMissingJoinTables returns at once; generateClone does not
        /// clear it.
        /// </summary>
        private static ArrayList processedJoinColumnNames = new ArrayList();
        /// <summary>
        /// Tables that addMissingJoinTables treats as already present. A listed table is skipped
        /// unless the join is hard, and is then only queried if it carries UNIT_ID. generateClone
        /// does not clear it.
        /// </summary>
        private static ArrayList existingTables = new ArrayList();
        /// <summary>
        /// Tables with a UNIT_ID column, fetched at the start of each generateClone.
        /// addMissingJoinTables uses it to choose between probing a table and loading other units'
        /// rows from it.
        /// </summary>
        private static ArrayList allTablesNamesContainingUnitID = new ArrayList();
        #endregion

        /// <summary>
        /// Sequencer passed to DatabaseConstructor by the generateJoin overloads that take none.
        /// generateClone gets its own through a parameter of the same name, and its reads use that
        /// parameter.
        /// </summary>
        public static clsMasterSequencer masterSequencer;
        /// <summary>
        /// Connection shared by every query. generateClone sets it through updateSourceConnection,
        /// and generateJoin and addMissingJoinTables open it when they find it closed. It is cast
        /// to OracleConnection for each read.
        /// </summary>
        public static DbConnection sourceConnection;
        /// <summary>
        /// Holds one marker string passed to every readTablesFromOracle call.
        /// populateWhereClauseConditions builds it once and it is kept across runs.
        /// </summary>
        public static ArrayList whereClauseConditions;
        /// <summary>
        /// Names of tables with a DEF_FLG column, fetched on the first connection used and kept for
        /// later runs. Passed to every readTablesFromOracle call.
        /// </summary>
        public static ArrayList tablesContainingDEF_FLG;

        #region --- Internal Tables And Columns Static Additon ---
        /// <summary>
        /// Only assigns the static field; it does not open or check the connection.
        /// </summary>
        private static void updateSourceConnection(DbConnection externalConnection)
        {
            sourceConnection = externalConnection;
        }

        /// <summary>
        /// Rebuilds the three table-to-column maps. Each block creates a fresh ArrayList because
        /// the map stores the list reference; reusing one list would make every entry share the
        /// same columns.
        /// </summary>
        private static void initializeMasterTablesAndColums()
        {


            // Cleared first because Hashtable.Add throws ArgumentException on an existing key, and
            // generateClone calls this on every run.
            masterTablesAndColumns.Clear();
            alwaysCheckTablesAndColumnsForUnitID.Clear();
            alwaysCheckTablesAndColumns.Clear();

            //==========================================
            ArrayList columns;
            
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.APPAR_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.APPARATUS, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.APPAR_CAT_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.APPARATUS_CATEGORY, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.APPLIC_INTER_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.APPLICATION_INTERFACE, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.APPLIC_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.APPLICATION_LIST, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.AUTO_WIRING_TASK_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.AUTO_WIRING_TASK, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.RACK_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CABINET_RACK, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CABLE_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CABLE, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.PULL_AREA_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CABLE_PULL_AREA, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.ROUTING_SECTION_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CABLE_ROUTING_SECTION, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CABLE_SET_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CABLE_SET, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CABLE_SIZE_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CABLE_SIZE, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CALLIB_SETTING_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CALIBRATION_SETTING, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CHANNEL_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CHANNEL, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CIRCUIT_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CIRCUIT, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CMPNT_CRITICAL_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CMPNT_CRITICALITY, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CMPNT_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.COMPONENT, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CMPNT_CAT_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.COMPONENT_CATEGORY, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CMPNT_CERTIF_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.COMPONENT_CERTIFICATION, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CMPNT_DOC_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.COMPONENT_DOCUMENT, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.LOOP_DWG_PAGE);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.COMPONENT_DWG_EXTERNAL_BLOCK, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.BLOCK_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.COMPONENT_FUNCTION_BLOCK, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.PROC_FUNC_CAT_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.COMPONENT_FUNC_SUB_CATEGORY,columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CMPNT_HANDLE_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.COMPONENT_HANDLE, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CMPNT_LOC_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.COMPONENT_LOCATION, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CONNECTOR_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CONNECTOR, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.PIN_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CONNECTOR_PIN, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CONTRACT_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CONTRACT, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CONTRACTOR_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CONTRACTOR, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CONTROLLER_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CONTROLLER, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CS_TAG_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.CONTROL_SYSTEM_TAG, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.DWG_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.DRAWING, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.DWG_EXTERNAL_BLK_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.DRAWING_EXTERNAL_BLOCK, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.DRUM_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.DRUM, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.ELECT_EQUIP_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.ELECTRICAL_EQUIPMENT, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.EQUIP_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.EQUIPMENT, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.ESL_CONNECTOR_POS_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.ESL_CONNECTOR_POSITION, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.ESL_EXTERNAL_POS_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.ESL_EXTERNAL_POSITION, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.LOOP_SET_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.ESL_SETTING, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.ESL_SYMBOL_POS_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.ESL_SYMBOL_POSITION, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.SPUR_DEV_SEG_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.FIELDBUS_SPUR_LENGTH, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.HW_POS_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.HARDWARE_POSITION, columns);
            }
            {
                // Two master columns here. The hard-join step in generateJoin follows only a
                // column literally named CHANNEL_ID, so channel ids held in these two are not
                // followed.
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.LEFT_CHNL_ID);
                columns.Add(DatabaseMasterColumns.RIGHT_CHNL_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.INTERNAL_CONNECTION, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.LINE_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.LINE, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.LOOP_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.LOOP, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.PANEL_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.PANEL, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.PANEL_LOC_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.PANEL_LOCATION, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.STRIP_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.PANEL_STRIP, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.TERM_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.PANEL_STRIP_TERM, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.CASE_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.PROCESS_CONDITION, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.RACK_POS_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.RACK_POSITION, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.SSD_FORM_DWG_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.SPEC_SHEET_DATA_FORM_DWG, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.TAG_CONV_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.UNIT_TAG_CONVENTION, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.WIDE_PARM_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.WIDE_PARAMETERS, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.WIRE_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.WIRE, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.WIRE_GROUP_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.WIRE_GROUP, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.WIRE_LABEL_CONV_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.WIRE_LABEL_CONVENTION, columns);
            }
            {
                // ESL_SETTING_ATTRIBUTE, ESL_SETTING_ENTITY, ESL_SETTING_REDLINING and
                // ESL_SMARTTEXT all register NEXT_ID as their master column.
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.NEXT_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.ESL_SETTING_ATTRIBUTE, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.NEXT_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.ESL_SETTING_ENTITY, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.NEXT_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.ESL_SETTING_REDLINING, columns);
            }
            {
                columns = new ArrayList();
                columns.Add(DatabaseMasterColumns.NEXT_ID);
                masterTablesAndColumns.Add(DatabaseTablesForUnitClone.ESL_SMARTTEXT, columns);
            }
            {
                //..Same for all Tables
                columns = new ArrayList();
                columns.Add(DatabaseSlaveColumns.ID_1);
                columns.Add(DatabaseSlaveColumns.ID_2);
                columns.Add(DatabaseSlaveColumns.ID_3);
                alwaysCheckTablesAndColumns.Add(DatabaseTablesForUnitClone.ESL_ITEM_SYMBOL, columns);
            }
            {
                //..Same for all Tables
                columns = new ArrayList();
                columns.Add(DatabaseSlaveColumns.ID_1);
                columns.Add(DatabaseSlaveColumns.ID_2);
                columns.Add(DatabaseSlaveColumns.ID_3);
                alwaysCheckTablesAndColumns.Add(DatabaseTablesForUnitClone.ESL_SETTING_DATA, columns);
            }
            {
                //..Same for all Tables
                columns = new ArrayList();
                columns.Add(DatabaseSlaveColumns.PPAU_ID);
                // Stored under the table name string. This is the map's only entry, so
                // addMissingGenerateCloneTables makes one generateJoin call: GROUP_PRIVILEGY
                // matched on PPAU_ID.
                alwaysCheckTablesAndColumnsForUnitID.Add(DatabaseTablesForUnitClone.GROUP_PRIVILEGY.ToString(), columns);
            }
        }

        /// <summary>
        /// Runs a full clone read for one unit and returns allLoadedTables. The order matters: the
        /// connection and maps are set before any query, and the UNIT_ID and DEF_FLG table lists
        /// are fetched before the main read. The PPAU_ID pass runs last so its rows merge into
        /// tables already loaded. An empty sourceId returns a new empty list after the setup
        /// queries have run.
        /// </summary>
        public static ArrayList generateClone(string sourceId, clsMasterSequencer masterSequencer, DbConnection externalConnection)
        {
        

            updateSourceConnection(externalConnection);
            initializeMasterTablesAndColums();
            // Reset per run so that ids followed in an earlier run are followed again.
            hardAddedID.Clear();


            // Kept for addMissingJoinTables, which uses it to tell unit-scoped tables from shared
            // ones.
            allTablesNamesContainingUnitID = MELRADEXDatabaseInterface.getTableNamesContainingColumn(((OracleConnection)sourceConnection), MAIN_ID_UNIT_ID);
            populateWhereClauseConditions();
            initializeTablesContainingDEFFLG();

            ArrayList extraData = new ArrayList();

            // This is the resultant tables from the clone generation
            allLoadedTables = new ArrayList();
            // New lists replace the previous run's results; a caller still holding the old list
            // keeps it unchanged.
            allLoadedTablesNames = new ArrayList();

            if (sourceConnection is OracleConnection)
            {

                SourceId = sourceId;

                // An empty id would leave nothing after the equals sign in the where clause, so
                // the run stops here.
                if (SourceId.Length == 0)
                {
                    return allLoadedTables;
                }

                // SourceId is appended unquoted, so it must be a literal Oracle accepts as it
                // stands; 15, for example, gives " where UNIT_ID = 15".
                string uniqueWhereClauseForRevision = " where " + MAIN_ID_UNIT_ID + " = " + SourceId;

                ArrayList filteredTablesForThisInstance = MELRADEXDatabaseInterface.getTableNamesContainingColumn(sourceConnection, MAIN_ID_UNIT_ID);

                // Keeps only DatabaseTablesForUnitClone tables, so shared tables that happen to
                // carry UNIT_ID are not read in this pass.
                filteredTablesForThisInstance = filterTablesOnRelevance(filteredTablesForThisInstance);

                // Fills allLoadedTables by reference with each filtered table's rows for this
                // unit.
                DatabaseConstructor.readTablesFromOracle(ref allLoadedTables,
                                                            ref extraData,
                                                            (System.Data.OracleClient.OracleConnection)sourceConnection,
                                                            masterSequencer,
                                                            whereClauseConditions,
                                                            uniqueWhereClauseForRevision,
                                                            filteredTablesForThisInstance,
                                                            tablesContainingDEF_FLG);
                // Clears the cache so getDataTableByName returns no earlier entries in place of
                // the tables just loaded.
                dataTableQuickLookup.Clear();
                
                // Runs after the main read so the PPAU_ID rows merge by name into tables already
                // in allLoadedTables.
                addMissingGenerateCloneTables(SourceId, masterSequencer);

            }

            return allLoadedTables;
        }

        /// <summary>
        /// Drops duplicates and any name not in DatabaseTablesForUnitClone, comparing upper-cased,
        /// while keeping each name's casing and first-seen order. The duplicate check is
        /// case-sensitive: CABLE, CABLE, REVISION gives CABLE, but cable, CABLE gives both.
        /// </summary>
        private static ArrayList filterTablesOnRelevance(ArrayList tableNameList)
        {
            ArrayList tableNamesToReturn = new ArrayList();

            foreach (string tableName in tableNameList)
            {
                if (!tableNamesToReturn.Contains(tableName))
                {
                    if (Enum.IsDefined(typeof(DatabaseTablesForUnitClone), tableName.ToUpper()))
                    {
                        tableNamesToReturn.Add(tableName);
                    }
                }
            }

            return tableNamesToReturn;
        }
        #endregion
        #region --- WHERE CLAUSE CONDITIONS ---
        /// <summary>
        /// Creates the list on the first call only; the same list is reused for every read in this
        /// run and later ones. Its single entry is a marker that DatabaseConstructor receives with
        /// each read.
        /// </summary>
        public static void populateWhereClauseConditions()
        {
            if (whereClauseConditions == null)
            {
                whereClauseConditions = new ArrayList();
                whereClauseConditions.Add("#unit_clone_restriction#");
            }
        }
        #endregion
        #region --- extraConditions ---
        /// <summary>
        /// Fetches the DEF_FLG tables once, using whatever connection is current on the first call;
        /// later runs keep that result.
        /// </summary>
        private static void initializeTablesContainingDEFFLG()
        {
            if (tablesContainingDEF_FLG == null)
            {
                tablesContainingDEF_FLG = new ArrayList();
                tablesContainingDEF_FLG = MELRADEXDatabaseInterface.getTableNamesContainingColumn((System.Data.OracleClient.OracleConnection)sourceConnection, "DEF_FLG");
            }
        }
        #endregion
        #region --- Single Post Generate Clone Table Additions ---
        /// <summary>
        /// Loads extra rows for each table registered in alwaysCheckTablesAndColumnsForUnitID,
        /// matching each of its listed columns to value, the source id. The map passed to
        /// generateJoin is not empty, so the default extra conditions are not swapped in for this
        /// call.
        /// </summary>
        private static void addMissingGenerateCloneTables(string value, clsMasterSequencer masterSequencer)
        {
            foreach (string tableName in alwaysCheckTablesAndColumnsForUnitID.Keys)
            {
                // A one-table subset, so generateJoin may apply per-table conditions to it.
                ArrayList tablesToInvestigate = new ArrayList();
                tablesToInvestigate.Add(tableName);

                Hashtable wireCondition = new Hashtable();
                // This WIRE entry only applies to a lone WIRE query, so it adds nothing for the
                // GROUP_PRIVILEGY entry registered now. Because the map is non-empty, the default
                // REVISION and WIRE conditions are skipped, though the exclude map still applies.
                wireCondition.Add("CABLE_ID", "0");
                wireCondition.Add("CABLE_SET_ID", "0");

                Hashtable localExtraConditions = new Hashtable();
                localExtraConditions.Add(DatabaseTablesForExtraConditions.WIRE.ToString(), wireCondition);

                foreach (DatabaseSlaveColumns slaveColumns in (ArrayList)alwaysCheckTablesAndColumnsForUnitID[tableName])
                {                   

                    // Soft join (false): rows are merged, but no CHANNEL_ID values are followed.
                    generateJoin(tablesToInvestigate, ((DatabaseSlaveColumns)slaveColumns).ToString(), value, null, localExtraConditions,false, masterSequencer);
                }

            }
        }

        #endregion
        #region --- Multi (Join) Table Functions ---
        /// <summary>
        /// Convenience overloads. An empty condition map makes generateJoin use the default
        /// per-table conditions, hardJoin defaults to false, and the static masterSequencer field
        /// is passed on.
        /// </summary>
        public static void generateJoin(ArrayList tableSubset, string column, string value, string values)
        {
            generateJoin(tableSubset, column, value, values, new Hashtable(),false, masterSequencer);
        }

        public static void generateJoin(ArrayList tableSubset, string column, string value, string values, bool hardJoin)
        {
            generateJoin(tableSubset, column, value, values, new Hashtable(),hardJoin, masterSequencer);
        }
        public static void generateJoin(ArrayList tableSubset, string column, string value, string values, Hashtable localTableExtraConditionsOnSelect, bool hardJoin)
        {
            generateJoin(tableSubset, column, value, values, localTableExtraConditionsOnSelect, hardJoin, masterSequencer);
        }

        /// <summary>
        /// Reads the given tables filtered by column, merges the rows into allLoadedTables by table
        /// name and, on hard joins, follows CHANNEL_ID values found in merged rows. The filter is "
        /// where column = value", or, when value is null, " where column" followed by values as
        /// given, so values must start with its own operator. Extra conditions are added only when
        /// exactly one table is queried, because the same where clause is sent for every table in
        /// the subset.
        /// </summary>
        public static void generateJoin(ArrayList tableSubset, string column, string value, string values, Hashtable localTableExtraConditionsOnSelect, bool hardJoin, clsMasterSequencer masterSequencer)
        {
            try
            {
                ArrayList extraData = new ArrayList();
                ArrayList dataBaseTables = new ArrayList();

                // An empty map means use the defaults, so a caller cannot ask for no equality
                // conditions by passing one.
                if (localTableExtraConditionsOnSelect.Count == 0)
                {
                    initializeExtraConditionsOnSelect();
                    localTableExtraConditionsOnSelect = tableExtraConditionsOnSelect;
                }

                // Everything below runs only for an Oracle connection; otherwise the call reads
                // nothing.
                if (sourceConnection is OracleConnection)
                {
                    // Opened here if closed; this method does not close it again.
                    if (sourceConnection.State.Equals(System.Data.ConnectionState.Closed))
                    {
                        sourceConnection.Open();
                    }
                    // Example: column CMPNT_ID with value 42 gives " where CMPNT_ID = 42".
                    string uniqueWhereClauseToUse = " where " + column;
                    if (value == null)
                    {
                        uniqueWhereClauseToUse = uniqueWhereClauseToUse + values;
                    }
                    else
                    {
                        uniqueWhereClauseToUse = uniqueWhereClauseToUse + " = " + value;
                    }

                    // Appends quoted equality terms in Hashtable order, which is not fixed. For a
                    // lone REVISION query the default adds " and rev_id = '0'".
                    if (tableSubset.Count == 1 && localTableExtraConditionsOnSelect.ContainsKey(tableSubset[0]))
                    {
                        Hashtable extraCondition = (Hashtable)localTableExtraConditionsOnSelect[tableSubset[0]];
                        foreach (object conditionKeys in extraCondition.Keys)
                        {
                            String columnNameKey = (String)conditionKeys;
                            uniqueWhereClauseToUse = uniqueWhereClauseToUse + " and " + columnNameKey + " = '" + extraCondition[columnNameKey] + "'";
                        }

                    }

                    // Example: a lone RACK_POSITION query on RACK_ID 7 ends as " where RACK_ID = 7
                    // and RACK_POS_NAME != '0'".
                    if (tableSubset.Count == 1 && tableExtraConditionsOnSelectExclude.ContainsKey(tableSubset[0]))
                    {
                        Hashtable extraCondition = (Hashtable)tableExtraConditionsOnSelectExclude[tableSubset[0]];
                        foreach (object conditionKeys in extraCondition.Keys)
                        {
                            String columnNameKey = (String)conditionKeys;
                            uniqueWhereClauseToUse = uniqueWhereClauseToUse + " and " + columnNameKey + " != '" + extraCondition[columnNameKey] + "'";
                        }

                    }

				    // Reads into a local list; nothing reaches allLoadedTables until the merge
				    // loop below.
				    DatabaseConstructor.readTablesFromOracle(ref dataBaseTables ,
                                                            ref extraData,
                                                            (System.Data.OracleClient.OracleConnection)sourceConnection,
                                                            masterSequencer,
                                                            whereClauseConditions,
                                                            uniqueWhereClauseToUse,
                                                            tableSubset,
                                                            tablesContainingDEF_FLG);
                    // The cache is keyed by name alone, so it is cleared here and the lookups
                    // below rebuild it against allLoadedTables.
                    dataTableQuickLookup.Clear();
                    foreach (DataTable tableToAdd in dataBaseTables) 
                    {
                        // Substring match: any name containing VIEW is dropped, including names
                        // such as VIEW_BROWSE or EXTERNAL_VIEW_LIST.
                        if (tableToAdd.TableName.Contains("VIEW"))
                        {
                            DoctorLogger.post("Removing table from consideration:" + tableToAdd.TableName);
                            continue;
                        }

                        // These are substring matches too, so longer names containing them are
                        // dropped as well.
                        if (tableToAdd.TableName.Contains("FIELDBUS_SPEC") || tableToAdd.TableName.Contains("V_INSTRUMENT_FUNCTION_BLOCK") || tableToAdd.TableName.Contains("V_PROJINFO") )
                        {
                            DoctorLogger.post("Removing table from consideration:" + tableToAdd.TableName);
                            continue;
                        }
                        
                        // The same exact-name check that addMissingJoinTables applies before
                        // querying.
                        if (shouldIgnoreTable(tableToAdd.TableName))
                        {
                            DoctorLogger.post("Marked IGNORE:Removing table from consideration:" + tableToAdd.TableName);
                            continue;
                        }

                        if (!allLoadedTablesNames.Contains(tableToAdd.TableName))
                        {
                            allLoadedTablesNames.Add(tableToAdd.TableName);
                        }                   
                                                
                        // On a name's first appearance the read table itself is added, and its
                        // rows are not scanned for hard-join ids. On later appearances each row is
                        // imported into the stored table.
                        if (getDataTableByName(allLoadedTables, tableToAdd.TableName) == null)
                        {
                            allLoadedTables.Add(tableToAdd);
                        }
                        else
                        {
                            DataTable temporaryTable = getDataTableByName(allLoadedTables, tableToAdd.TableName);

                            if (temporaryTable == null)
                            {
                                throw new Exception("Error in clone generation " + tableToAdd.TableName + " not found in memory. If you continue it will be excluded.");
                            }

                            foreach (DataRow row in tableToAdd.Rows) 
                            {
                               
                                // Each row is imported before the hard-join checks, so it is kept
                                // even when it is not scanned.
                                temporaryTable.ImportRow(row);

                                // For soft joins, processing of every row stops here.
                                if (!hardJoin)
                                {
                                    continue;
                                }

                                // Tables outside DatabaseTablesForUnitClone, or without a
                                // master-column entry, are merged but not scanned.
                                if (!Enum.IsDefined(typeof(DatabaseTablesForUnitClone), tableToAdd.TableName.ToUpper()))
                                {
                                    continue;
                                }
                                // Case-insensitive parse. The key must be the enum value, matching
                                // how masterTablesAndColumns was filled.
                                DatabaseTablesForUnitClone dbtbl = (DatabaseTablesForUnitClone)Enum.Parse(typeof(DatabaseTablesForUnitClone), tableToAdd.TableName, true);

                                if (!masterTablesAndColumns.ContainsKey(dbtbl))
                                {
                                    continue;
                                }
                                // Master column names as strings, for comparison with DataColumn
                                // names.
                                ArrayList masterColumns = (ArrayList)masterTablesAndColumns[dbtbl];                                
                                ArrayList columnNamesForTable = new ArrayList();

                                foreach (DatabaseMasterColumns masterCol in masterColumns)
                                {
                                    columnNamesForTable.Add(((DatabaseMasterColumns)masterCol).ToString());
                                }

                                // Scans the stored table's columns but reads the value by that
                                // column's position in tableToAdd, so the two tables may order
                                // their columns differently.
                                foreach (DataColumn dbtblCol in temporaryTable.Columns)
                                {
                                                        
                                    // Net effect: only a column named CHANNEL_ID that is not this
                                    // table's own master column is followed. A CONTROL_SYSTEM_TAG
                                    // row with CHANNEL_ID 88 follows 88; the CHANNEL table skips
                                    // it because CHANNEL_ID is its master column.
                                    if (!columnNamesForTable.Contains(dbtblCol.ToString()))
                                    {
                                        if (!dbtblCol.ToString().Equals(DatabaseMasterColumns.CHANNEL_ID.ToString()))
                                        {
                                            continue;
                                        }
                                        if (Enum.IsDefined(typeof(DatabaseMasterColumns), dbtblCol.ColumnName))
                                        {
                                            string sValue = row.ItemArray[tableToAdd.Columns.IndexOf(dbtblCol.ToString())].ToString();
                                            // A database null converts to an empty string and is
                                            // not followed.
                                            if (!string.IsNullOrEmpty(sValue))
                                            {
                                                // The value is recorded before the call, so a
                                                // recursive path that meets the same value does not
                                                // follow it again.
                                                if (!hardAddedID.Contains(sValue))
                                                {
                                                    hardAddedID.Add(sValue);
                                                    // The hard override is set, so the search continues
                                                    // in hard-join mode and can recurse back into this
                                                    // method.
                                                    addMissingJoinTables(dbtblCol.ToString(), sValue, null, true, masterSequencer);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }                       
                    }                   
                }                
            }
            catch (Exception x) 
            {
                // Any failure here, including one in a nested call, is shown in a message box and
                // swallowed. Rows merged before the failure stay in allLoadedTables and the caller
                // carries on.
                MessageBox.Show("generateJoin::" + x.Message + "-----" + x.StackTrace);            
            }
        }

        /// <summary>
        /// Registers alternate column names: TERM_ID also appears as FIRST_TERM_ID, and CMPNT_ID as
        /// VFD_CMPNT_ID and MASTER_CMPNT_ID. It uses Hashtable.Add, so a second call would throw
        /// for the existing keys.
        /// </summary>
        private static void initializeListOfAlternateNames()
        {
            ArrayList alternateColumnList = new ArrayList();
            alternateColumnList.Add("FIRST_TERM_ID");
            columnAlternateHeaders.Add(DatabaseMasterColumns.TERM_ID.ToString(), alternateColumnList);

            alternateColumnList = new ArrayList();
            alternateColumnList.Add("VFD_CMPNT_ID");
            alternateColumnList.Add("MASTER_CMPNT_ID");
            columnAlternateHeaders.Add(DatabaseMasterColumns.CMPNT_ID.ToString(), alternateColumnList);
        }

        /// <summary>
        /// Finds every table having columnName and pulls in rows matching value or the values
        /// fragment. Shared tables, those without UNIT_ID, are probed and then loaded together in
        /// one soft join at the end. Unit tables are checked for rows of other units and loaded one
        /// at a time through generateJoin, carrying the hard-join flag. Expects
        /// initializeExtraConditionsOnSelect to have run, since the lookups below read
        /// tableExtraConditionsOnSelect directly.
        /// </summary>
        private static void addMissingJoinTables(string columnName, string value, string values, bool hardJoinOverride, clsMasterSequencer masterSequencer)
        {           
            // Returns at once when neither a value nor a values fragment is given, or when the
            // column is in processedJoinColumnNames.
            if ((value == null && values == null) || processedJoinColumnNames.Contains(columnName)) {
                return;
            }            

            // Alternates are followed first, with the same value: once registered, CMPNT_ID 42
            // also searches VFD_CMPNT_ID = 42 and MASTER_CMPNT_ID = 42.
            if (columnAlternateHeaders.ContainsKey(columnName.ToUpper()))
            {
                foreach (String tblName in (ArrayList)columnAlternateHeaders[columnName.ToUpper()])
                {
                    addMissingJoinTables(tblName, value, values, hardJoinOverride, masterSequencer);
                }
            }

            // Shared tables that returned rows, loaded together after the loop.
            ArrayList postCloneTable = new ArrayList();

            // All tables that carry the column, narrowed by the two removals below.
            ArrayList masterRowContainingColumns = MELRADEXDatabaseInterface.getTableNamesContainingColumn((System.Data.OracleClient.OracleConnection)sourceConnection, columnName);
            ArrayList tablesWithConcatenatedNames = new ArrayList();
            ArrayList ignorableTables = new ArrayList();

            bool hardJoin = false;

            // CMPNT_ID and LOOP_ID are hard on their own; any other column is hard only with the
            // override, as CHANNEL_ID is when it comes from generateJoin.
            if (Enum.IsDefined(typeof(DatabaseColumnsForUnitCloneHardJoin), columnName.ToUpper()) || hardJoinOverride)
            {
                hardJoin = true;
            }

            foreach (object checkTable in masterRowContainingColumns)
            {

                string tableBeingChecked = (string)checkTable;
                // Names containing '$' and ignored tables are collected here and removed after the
                // loop, because removing from a list while a foreach enumerates it throws
                // InvalidOperationException.
                if (tableBeingChecked.Contains("$"))
                {
                    tablesWithConcatenatedNames.Add(tableBeingChecked);
                }

                if (shouldIgnoreTable(tableBeingChecked))
                {
                    ignorableTables.Add(tableBeingChecked);
                }

            }

            foreach (object concatTable in tablesWithConcatenatedNames)
            {
                string tableToDequeue = (string)concatTable;
                if (masterRowContainingColumns.Contains(tableToDequeue))
                {
                    masterRowContainingColumns.Remove(tableToDequeue);
                    DoctorLogger.post("Removing table from consideration:" + tableToDequeue);
                }
            }            

            foreach (object ignorable in ignorableTables)
            {
                string tableToDequeue = (string)ignorable;
                if (masterRowContainingColumns.Contains(tableToDequeue))
                {
                    masterRowContainingColumns.Remove(tableToDequeue);
                    DoctorLogger.post("Marked IGNORE:Removing table from consideration:" + tableToDequeue);
                }
            }

            foreach (object tableToCheck in masterRowContainingColumns)
            {
                string tableBeingChecked = (string)tableToCheck;

                // Checked before each table's query.
                if (sourceConnection.State.Equals(System.Data.ConnectionState.Closed))
                {
                    sourceConnection.Open();
                }


                // A shared table not yet known is only probed. A hit adds it to postCloneTable for
                // the batch load at the end, and the loop moves on.
                if (!existingTables.Contains(tableBeingChecked) && !allTablesNamesContainingUnitID.Contains(tableBeingChecked))
                {
                    string query = "SELECT * FROM " + tableBeingChecked + " WHERE " + columnName;

                    if (value == null)
                    {
                        query = query + values;
                    }
                    else
                    {
                        query = query + " = " + value;
                    }

                    // In this branch the extra values are appended without quotes, unlike the
                    // quoted forms in generateJoin and in the unit-table branch below.
                    if (tableExtraConditionsOnSelect.ContainsKey(tableBeingChecked))
                    {
                        Hashtable extraCondition = (Hashtable)tableExtraConditionsOnSelect[tableBeingChecked];
                        foreach (object conditionKeys in extraCondition.Keys)
                        {
                            String columnNameKey = (String)conditionKeys;
                            query = query + " and " + columnNameKey + " = " + extraCondition[columnNameKey];
                        }

                    }
                    if (tableExtraConditionsOnSelectExclude.ContainsKey(tableBeingChecked))
                    {
                        Hashtable extraCondition = (Hashtable)tableExtraConditionsOnSelectExclude[tableBeingChecked];
                        foreach (object conditionKeys in extraCondition.Keys)
                        {
                            String columnNameKey = (String)conditionKeys;
                            query = query + " and " + columnNameKey + " != " + extraCondition[columnNameKey];
                        }

                    }
                    // Only HasRows is read; generateJoin loads the rows later.
                    DbDataReader cursor = DatabaseUtility.ExecuteQuery(query, (System.Data.OracleClient.OracleConnection)sourceConnection);

                    if (cursor.HasRows)
                    {
                        postCloneTable.Add(tableBeingChecked);
                     }
                    // The cursor is released right after the HasRows check, before the next
                    // table's query.
                    clsGlobal.CleanUpCursor(null, cursor, 10);                    
                    continue;
                }
                

                // Known tables are revisited only on a hard join.
                if (existingTables.Contains(tableBeingChecked) && !hardJoin)
                {
                    continue;
                }

                // Shared tables that reach this point were already known, so they are not queried
                // again.
                if (!allTablesNamesContainingUnitID.Contains(tableBeingChecked))
                {
                    continue;
                }

                {
                    // Looks only for rows of other units. With SourceId 15, CHANNEL_ID and value
                    // 88 the filter reads "WHERE UNIT_ID !=15 and CHANNEL_ID = 88".
                    string query = "SELECT * FROM " + tableBeingChecked + " WHERE " + MAIN_ID_UNIT_ID + " !=" + SourceId + " and " + columnName;

                    if (value == null)
                    {
                        query = query + values;
                    }
                    else
                    {
                        query = query + " = " + value;
                    }

                    if (tableExtraConditionsOnSelect.ContainsKey(tableBeingChecked))
                    {
                        Hashtable extraCondition = (Hashtable)tableExtraConditionsOnSelect[tableBeingChecked];
                        foreach (object conditionKeys in extraCondition.Keys)
                        {
                            String columnNameKey = (String)conditionKeys;
                            query = query + " and " + columnNameKey + " = '" + extraCondition[columnNameKey] + "'";
                        }
                    }

                    if (tableExtraConditionsOnSelectExclude.ContainsKey(tableBeingChecked))
                    {
                        Hashtable extraCondition = (Hashtable)tableExtraConditionsOnSelectExclude[tableBeingChecked];
                        foreach (object conditionKeys in extraCondition.Keys)
                        {
                            String columnNameKey = (String)conditionKeys;
                            query = query + " and " + columnNameKey + " != '" + extraCondition[columnNameKey] + "'";
                        }

                    }   
                    DbDataReader cursor = DatabaseUtility.ExecuteQuery(query, (System.Data.OracleClient.OracleConnection)sourceConnection);

                    if (cursor.HasRows)
                    {
                        ArrayList tablesToInvestigate = new ArrayList();
                        tablesToInvestigate.Add(tableBeingChecked);
                        // The load filters on the column alone, so it brings in matching rows from
                        // every unit, the source unit included. The empty map selects the default
                        // conditions.
                        generateJoin(tablesToInvestigate, columnName, value, values, new Hashtable(),hardJoin, masterSequencer);
                    }
                    clsGlobal.CleanUpCursor(null, cursor, 10);                    
                }
               
            }

            // Shared tables with hits are loaded in one soft join. When the subset holds more than
            // one table, generateJoin adds no per-table conditions to this batch.
            if (postCloneTable.Count > 0)
            {
                generateJoin(postCloneTable, columnName, value, values, new Hashtable(), false, masterSequencer);
            }
        }

        /// <summary>
        /// Exact match of the upper-cased name against TablesToIgnore: port is ignored, PORT_X is
        /// not.
        /// </summary>
        private static bool shouldIgnoreTable(string tableName)
        {
            return Enum.IsDefined(typeof(TablesToIgnore), tableName.ToUpper());
        }

        /// <summary>
        /// Builds the default condition maps once; later calls do nothing. REVISION rows must have
        /// rev_id '0', WIRE rows must have the fixed CABLE_ID and CABLE_SET_ID values, and
        /// RACK_POSITION rows must not have RACK_POS_NAME '0'. The exclude map is only added to
        /// inside this guard, so its Add never meets an existing key.
        /// </summary>
        private static void initializeExtraConditionsOnSelect()
        {
            if (tableExtraConditionsOnSelect == null)
            {
                tableExtraConditionsOnSelect = new Hashtable();

                Hashtable extraCondition = new Hashtable();
                extraCondition.Add("rev_id", "0");

                tableExtraConditionsOnSelect.Add(DatabaseTablesForExtraConditions.REVISION.ToString(), extraCondition);

                extraCondition = new Hashtable();
                extraCondition.Add("CABLE_ID", "1999");
                extraCondition.Add("CABLE_SET_ID", "1");

                tableExtraConditionsOnSelect.Add(DatabaseTablesForExtraConditions.WIRE.ToString(), extraCondition);

                extraCondition = new Hashtable();
                extraCondition.Add("RACK_POS_NAME", "0");

                tableExtraConditionsOnSelectExclude.Add(DatabaseTablesForExtraConditions.RACK_POSITION.ToString(), extraCondition);
            }
        }
        #endregion
        #region --- Abstract (Beacon) Helper Routines ---

        /// <summary>
        /// Uses the name cache by default.
        /// </summary>
        public static DataTable getDataTableByName(ArrayList dataTables, string name)
        {
            return getDataTableByName(dataTables, name, true);
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name; the first match is cached when
        /// useQuickLookup is set. The cache is checked inside the loop, so an empty list returns
        /// null even for a cached name, while a cached entry is returned whatever list is passed.
        /// Example: for tables A and B, looking up B scans to B and caches it, and the next lookup
        /// of B returns on the first iteration.
        /// </summary>
        public static DataTable getDataTableByName(ArrayList dataTables, string name, bool useQuickLookup)
        {
            foreach (DataTable tbl in dataTables)
            {
                if (useQuickLookup && dataTableQuickLookup.ContainsKey(name))
                {
                    return (DataTable)dataTableQuickLookup[name];
                }
                if (tbl.TableName.Equals(name))
                {
                    if (useQuickLookup)
                    {
                        // ContainsKey was false earlier in this iteration, so Add meets no
                        // existing key.
                        dataTableQuickLookup.Add(name, tbl);
                    }
                    return tbl;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces every entry whose name matches with table, keeping its position; the passed
        /// list itself is changed and the return value is always null. It enumerates a copy because
        /// assigning through the ArrayList indexer during a foreach over the same list would make
        /// the enumerator throw.
        /// </summary>
        public static DataTable setDataTableRowsByName(ArrayList dataTables, string name, DataTable table)
        {
            ArrayList tables = new ArrayList(dataTables);
            int counter = 0;
            foreach (DataTable tbl in tables)
            {
                if (tbl.TableName.Equals(name))
                {
                    dataTables[counter] = table;
                }
                counter++;
            }
            return null;
        }
        #endregion
    }
}
