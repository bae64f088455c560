/*
 * Collects the string constants for file names and setting, database, test, engine, graph and
 * export keys in one place so callers share one spelling. Because they are const, their values are
 * compiled into each referencing assembly, and changing one needs those callers rebuilt.
 */
namespace CoreData.Net2
{
	/*============================
	 * Constant used by all
	 *============================*/
	public class XmlConstant
	{
		// XML file Names


		public const string XML_CONFIG_FILE       = "config.xml";
		public const string XML_CONFIG_FILEINTERNAL = "configInternal.xml";
		public const string XML_SAMPLE_FILE       = "sample.xml";
		
		// SIL_CORE
		public const string SIL_CORE                 = "SILcore";
		public const string SETTING		             = "setting";
		/// <summary>
		/// Holds the same value as UTILITY_TESTCONFIG, so code comparing against these strings
		/// cannot tell the two apart.
		/// </summary>
		public const string SETTING_CONFIG           = "Configuration";
		public const string SETTING_CONFIG_NAME		 = "name";

		public const string SETTING_SIL              = "Sil";		
		public const string SETTING_SIL_ATTRSAFE      = "safeguard";
		public const string SETTING_SIL_NUMBER        = "number";
		public const string SETTING_SIL_LEVEL         = "level";
		public const string SETTING_SIL_RATING        = "rating";
		public const string SETTING_SIL_DELTA         = "delta";

		
		
		public const string SETTING_INSTALL_PATH		= "installPath";
		public const string SETTING_BACKUP_PATH		= "backupPath";
		public const string SETTING_LOG_PATH		= "logPath";
		public const string SILCORE_HELP_PATH		= "SilCoreHelpPath";
		public const string CUSTOM_HELP_PATH		= "CustomHelpPath";
		public const string TAG_DATA_PATH			= "TagDataPath";

		public const string SETTING_LICENSE_CODE		= "licenseCode";
		public const string SETTING_M_LIMIT			= "mLimit";
		public const string SETTING_N_LIMIT			= "nLimit";

		public const string ADMIN_USERNAME            = "adminUsername";
		public const string ADMIN_PASSWORD			= "adminPassword";
		public const string SETTING_RUNONCE			= "runOnce";

		public const string DATABASE                  = "database";
		public const string DATABASE_CONNECTION		= "connection";
		public const string DATABASE_CONNECTION_USERNAME = "userName";
		public const string DATABASE_CONNECTION_PASSWORD	= "password";
		public const string DATABASE_CONNECTION_SERVER = "server";
		public const string DATABASE_CONNECTION_DBNAME	= "databaseName"; 
		

		public const string STORE_PROC				= "storedProc";


		public const string TEST                      = "test";
		public const string UTILITY					= "Utility";
		/// <summary>
		/// Differs from CONFIGURATION only by the capital letter, so an ordinal, case-sensitive
		/// comparison treats them as different names.
		/// </summary>
		public const string UTILITY_TESTCONFIG		= "Configuration";
		public const string UTILITY_INPUT			= "input";
		public const string UTILITY_LIMIT				= "limit";
		public const string UTILITY_VOTING			= "voting";
		public const string FORMULA_ENGINE			= "FormulaEngine";
		public const string FORMULA_ENGINE_TESTCONFIG = "configurationTest";
		public const string FORMULA_ENGINE_TESTCOMMON	= "commonCauseTest";
		public const string FORMULA_ENGINE_TESTBLOCK	= "blockTest";
		public const string FORMULA_ENGINE_TESTSPURIOUS = "spuriousTest";
		public const string ELEMENT_DIAGRAM			= "ElementDiagram";
		public const string BLOCK_DIAGRAM				= "BlockDiagram";
		public const string CONFIGURATION				= "configuration";
		public const string EXPECTED_RESULT			= "expectedResult";
		public const string RISK_GRAPH                = "RiskGraph";
		public const string CATEGORY                  = "category";
		public const string LEVEL1                    = "level1";
		public const string LEVEL2                    = "level2";
		public const string LEVEL3                    = "level3";
		public const string LIKELIHOOD                 = "likelihood";
		public const string LOPA_ENGINE				= "LopaEngine";
		public const string LOPA_CAUSE				    = "LopaCause";
		public const string PROT_LAYER				    = "protectionLayer";

		//export/import SILcore databases
		public const string SILCORE_DATABASE			= "SILcore_database";
		public const string SILCORE_DATE				= "exportDate";
		public const string SILCORE_DATA_VERSION		= "databaseVersion";
		public const string SILCORE_APP_VERSION		= "applicationVersion";
		public const string SILCORE_PROJECT_DATA	    = "projectData";

        // Risk Graph
        public const string RISKGRAPH_SCOPE            = "scope";
        /// <summary>
        /// RISKGRAPH_SCOPEGLOBAL and RISKGRAPH_SCOPELOCAL are the two values paired with the
        /// RISKGRAPH_SCOPE name.
        /// </summary>
        public const string RISKGRAPH_SCOPEGLOBAL      = "global";
        public const string RISKGRAPH_SCOPELOCAL       = "local";
        public const string RISKGRAPH_GLOBALLETTER     = "letter";
        public const string RISKGRAPH_GLOBALCOUNT      = "count";

        // Lopa graph
        public const string LOPA_GRAPH                 = "LopaGraph";
        public const string LOPA_CONSEQUENCE           = "LopaConsequence";






		/// <summary>
		/// Every member is a const reached through the class name, so an instance carries no state.
		/// </summary>
		public XmlConstant()
		{
		}
	}
}
