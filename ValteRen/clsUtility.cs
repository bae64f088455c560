/*
 * Static helpers for a desktop tool that keeps its list of database connections, default folders
 * and call-home settings in an XML settings file in the startup folder. loadDBInformation parses
 * that file once and caches the result in bufferedDatabaseCollection. The setter helpers load the
 * cached collection, change it in place and write it back with saveDBInformation, so the cache and
 * the file stay in step. currentDatabaseName picks which entry the folder, template and credential
 * lookups use. The connection helpers build Oracle or SQL Server connection strings from an entry
 * plus the username and password stored for a credential source. Other methods merge and translate
 * master-sequence XML, push output into report templates, and provide small WinForms, array and
 * schema utilities.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.OleDb;


using System.Drawing;
using Microsoft.Win32;


using BeaconRCM;
using ValteRen;





namespace ValteRen
{
    /// <summary>
    /// Every member is static except isAnyTableLocked, so most callers use the class without
    /// creating an instance.
    /// </summary>
    public class clsUtility
    {
        private const String default_OutputDirectory = "Default_OutputDirectory";
        private const String default_TemplateDirectory = "Default_TemplateDirectory";
        /// <summary>
        /// File name of the template master sequence that csvOutputToTemplate reads from the
        /// startup folder.
        /// </summary>
        private const String MCA_MASTER_TEMPLATE = "BeaconMCATemplate.xml";
        /// <summary>
        /// Name of the connection entry used by the folder, template and credential helpers. Null
        /// or empty means no database is selected, and those helpers then fall back to the
        /// defaults.
        /// </summary>
        public static string currentDatabaseName = "";
        /// <summary>
        /// Cache of the parsed settings file. loadDBInformation hands out this same object, so
        /// changes a caller makes to it are seen by later readers even before saveDBInformation
        /// writes them out.
        /// </summary>
        public static clsDatabaseCollection bufferedDatabaseCollection = null;
        private static AppConfig configFile = null;
        public static bool forClient = true;

        //=================================================
        public static AppConfig ConfigFile
        {
            // Creates the configuration on the first read and marks it as local; later reads
            // return the same instance.
            get
            {
                if (configFile == null)
                {
                    configFile = new AppConfig();
                    configFile.ConfigType = AppConfig.LocalOrRemote.Local;
                }
                return configFile;
            }
        }

        /// <summary>
        /// Attached to the deserializer in loadDBInformation. It shows one message per unknown
        /// element and lets reading carry on, so unexpected nodes are reported and then skipped.
        /// </summary>
        private static void XmlSerializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("BeaconBQS.db.exe.config contains unknown node.");
        }

        /// <summary>
        /// Same handling as for unknown nodes, but for attributes: one message per attribute, and
        /// deserialization continues.
        /// </summary>
        private static void XmlSerializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("BeaconBQS.db.exe.config contains unknown attribute.");

        }
        /// <summary>
        /// Query name that marks compact elements. UpdateMasterSequencer keys these by Query.Title
        /// instead of Query.Name, and TranslateMasterSequencerToMSSQL finds them by a lower-cased
        /// substring test.
        /// </summary>
        private const String MASTER_ELEMENT_QUERY_COMPACT = "compact";
        public static clsDatabaseCollection loadDBInformation()
        {
            // Returns the cached collection when one exists instead of rereading the file.
            return loadDBInformation(false);
        }
        /// <summary>
        /// Reads the file only when nothing is cached or refresh is true; otherwise it returns the
        /// cached object. On any failure it shows a message and returns a new empty collection
        /// without touching the cache, so the next call tries the file again.
        /// </summary>
        public static clsDatabaseCollection loadDBInformation(bool refresh)
        {
            clsDatabaseCollection clsdatabasecollection;
            try
            {
                clsdatabasecollection = new clsDatabaseCollection();

                if (bufferedDatabaseCollection == null||refresh)
                {
                    // The settings file must exist in the startup folder. FileMode.Open throws
                    // when it is missing, and the catch below handles that.
                    String databaseFile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "BeaconBQS.db.exe.config");
                    FileStream fs = new FileStream(databaseFile, FileMode.Open);

                    XmlSerializer readXml = new XmlSerializer(typeof(clsDatabaseCollection));
                    readXml.UnknownNode += new XmlNodeEventHandler(XmlSerializer_UnknownNode);
                    readXml.UnknownAttribute += new XmlAttributeEventHandler(XmlSerializer_UnknownAttribute);
                    clsdatabasecollection = (clsDatabaseCollection)readXml.Deserialize(fs);
                    // The cache is replaced only after deserialization succeeds, so a broken file
                    // never overwrites a good cached copy.
                    bufferedDatabaseCollection = clsdatabasecollection;
                    fs.Close();
                }
                else
                { clsdatabasecollection = bufferedDatabaseCollection; }

                

                return clsdatabasecollection;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Unable to load database information");
                clsdatabasecollection = new clsDatabaseCollection();
                return clsdatabasecollection;
            }
        }

        /// <summary>
        /// Overwrites the settings file with the given collection. A failure shows a message and is
        /// otherwise swallowed, so callers cannot tell whether the save took effect.
        /// </summary>
        public static void saveDBInformation(clsDatabaseCollection databaseCollection)
        {
            try
            {

                String databaseFile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "BeaconBQS.db.exe.config");
                TextWriter writer = new StreamWriter(databaseFile);
                XmlSerializer writeXML = new XmlSerializer(typeof(clsDatabaseCollection));
                writeXML.Serialize(writer, databaseCollection);
                writer.Close();

            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Unable to save database information");
            }
        }

        public static clsDatabaseConnectionInformation GetDatabaseConnectionInfo(string name)
        {
            return GetDatabaseConnectionInfo(name, false);
        }
        /// <summary>
        /// Compares names exactly and case-sensitively, returning the first match or null. With
        /// refresh true the file is reread first, which also replaces the cache.
        /// </summary>
        public static clsDatabaseConnectionInformation GetDatabaseConnectionInfo(string name, bool refresh)
        {
            clsDatabaseCollection dbcollection = loadDBInformation(refresh);
            foreach (clsDatabaseConnectionInformation dbConnInfo in dbcollection.DatabaseConnectionInformationList)
            {
                if (dbConnInfo.Name.Equals(name))
                {
                    return dbConnInfo;
                }
            }
            return null;
        }
        /// <summary>
        /// Delegate function for learning whether a directory (given by parameter sDirName) exists
        /// </summary>
        /// <param name="sDirName">Directory to see whether it exists.</param>
        /// <returns></returns>
        private static bool DirectoryExists(string sDirName)
        {
            // Directory.Exists already returns false for most bad or inaccessible paths. The catch
            // turns anything it does throw into false as well.
            try
            {
                return (System.IO.Directory.Exists(sDirName));
            }
            catch (Exception)
            {
                //most likely no permissons so directory wont exist
                return (false);
            }
        }
        /// <summary>
        /// Returns the current folder location of the output data based on the currently connected database.
        /// </summary>
        /// <returns></returns>
        public static string getFileOutputLocation()
        {
            // Uses only an entry whose name equals currentDatabaseName and whose OutputDirectory
            // is non-empty. In every other case it returns the default output directory, which can
            // be an empty string.
            if (currentDatabaseName != null && currentDatabaseName != "")
            {
                clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
                foreach (clsDatabaseConnectionInformation selectedDB in dbInformation.DatabaseConnectionInformationList)
                {
                    //Make sure the outputdirectory is not blank.
                    if ((selectedDB.OutputDirectory.Length > 0) && (selectedDB.Name.Equals(currentDatabaseName)))
                    {
                        // A missing folder is created on demand. A creation failure becomes an
                        // exception that carries the path, whereas GetDefaultOutputDirectory
                        // returns an empty string in the same case.
                        if (DirectoryExists(selectedDB.OutputDirectory) == false)
                        {
                            try
                            {
                                // Creates the directory if it doesn't exist, without copying any template files into it.
                                Directory.CreateDirectory(selectedDB.OutputDirectory);
                            }
                            catch
                            {
                                throw new Exception("Unable to create directory for output."+selectedDB.OutputDirectory);
                            }
                        }
                        return selectedDB.OutputDirectory;
                    }
                }
            }
            return GetDefaultOutputDirectory();
        }
        /// <summary>
        /// Sets the output folder for the given database
        /// </summary>
        /// <param name="value">The folder to set the value to</param>
        public static void setFileOutputLocation(string value)
        {
            // With no current database nothing is changed or saved. Otherwise every entry whose
            // name equals the current name is updated, with no break, and the whole collection is
            // written back.
            if (currentDatabaseName != null && currentDatabaseName != "")
            {
                clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
                foreach (clsDatabaseConnectionInformation selectedDB in dbInformation.DatabaseConnectionInformationList)
                {
                    if (selectedDB.Name.Equals(currentDatabaseName))
                    {
                        selectedDB.OutputDirectory = value;
                    }
                }
                clsUtility.saveDBInformation(dbInformation);
            }

        }
        /// <summary>
        /// Sets the Template folder location for the selected database
        /// </summary>
        /// <param name="value">String value of the folder location to save.</param>
        public static void setTemplateOutputLocation(string value)
        {
            // Same pattern as setFileOutputLocation, but it updates TemplateDirectory for each
            // entry named like the current database.
            if (currentDatabaseName != null && currentDatabaseName != "")
            {
                clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
                foreach (clsDatabaseConnectionInformation selectedDB in dbInformation.DatabaseConnectionInformationList)
                {
                    if (selectedDB.Name.Equals(currentDatabaseName))
                    {
                        selectedDB.TemplateDirectory = value;
                    }
                }
                clsUtility.saveDBInformation(dbInformation);
            }
        }
        /// <summary>
        /// If the seed database is set to ignore the .xltx file path, then
        /// we must update the report template location to the location indicated in the 
        /// seed database.
        /// 
        /// Gets the template location from the given path from seed database.
        /// </summary>
        /// <returns></returns>
        public static string getTemplateLocation()
        {
            // Without a master sequence the TemplateFilepath setting is skipped, and the lookup
            // starts at the current database entry.
            return getTemplateLocation(null);
        }
        /// <summary>
        /// Returns the location that the seeded database chooses indicating the location of the .xltx template files.
        /// </summary>
        /// <param name="clsmastersequence">the seeded database being tested</param>
        /// <returns></returns>
        public static string getTemplateLocation(clsMasterSequence clsmastersequence)
        {
            clsConfigurationElement configElement;
            // Lookup order: a non-empty TemplateFilepath configuration value first, then the
            // TemplateDirectory of the current database entry, then the collection's default
            // template directory.
            if (clsmastersequence != null)
            {
                configElement = clsmastersequence.getConfigurationElement("TemplateFilepath", string.Empty);
                if (configElement.getValue() != null && configElement.getValue().ToString().Length > 0)
                {
                    return configElement.getValue();
                }
            }
            // The matching entry's TemplateDirectory is returned exactly as stored, even when
            // empty or null. The default is used only when no database is current or no entry has
            // that name.
            if (currentDatabaseName != null && currentDatabaseName != "")
            {
                clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
                foreach (clsDatabaseConnectionInformation selectedDB in dbInformation.DatabaseConnectionInformationList)
                {
                    if (selectedDB.Name.Equals(currentDatabaseName))
                    {
                        return selectedDB.TemplateDirectory;
                    }
                }
            }
            return GetDefaultTemplateDirectory();
        }
       
        public static string getCurrentDatabaseName()
        {
            return getCurrentDatabaseName(false);
        }
        public static string getCurrentDatabaseName(bool usefirstifnocurrentdatabase)
        {
            // Falls back to the first listed entry only when the flag is set and no database is
            // current. The fallback does not change currentDatabaseName.
            if (usefirstifnocurrentdatabase && String.IsNullOrEmpty(currentDatabaseName))
            {
                clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
                // GetLength(0) shows the list is an array. An empty array skips the fallback, and
                // the empty current name is returned.
                if (dbInformation != null && dbInformation.DatabaseConnectionInformationList != null && dbInformation.DatabaseConnectionInformationList.GetLength(0) > 0)
                {
                    clsDatabaseConnectionInformation selectedDB = dbInformation.DatabaseConnectionInformationList[0];
                    if (selectedDB != null)
                    {
                        return selectedDB.Name;
                    }
                }
            }
            return currentDatabaseName;
        }

        public static string getCallHomeValue()
        {
            // Read directly from the cached collection, so the value reflects unsaved in-memory
            // changes too.
            clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
            return dbInformation.CallHomeValue;
        }

        public static void setCallHomeValue(string value)
        {
            // The cached collection is changed before saving, so the new value stays visible in
            // memory even if the save fails.
            clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
            dbInformation.CallHomeValue = value;
            clsUtility.saveDBInformation(dbInformation);
        }
        public static string getCredentialSource(String name)
        {
            // Matching ignores case and surrounding spaces, e.g. " Prod " matches "prod". No match
            // returns an empty string, which the Enum.Parse calls in the connection helpers reject
            // with an ArgumentException.
            clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();

            foreach (clsDatabaseConnectionInformation selectedDB in dbInformation.DatabaseConnectionInformationList)
            {
                if (selectedDB.Name.ToLower().Trim().Equals(name.ToLower().Trim()))
                {
                    return selectedDB.CredentialSource;
                }
            }
            return string.Empty;
        }
        public static void setCredentialSource(String name, String value)
        {
            // Uses the same case- and space-insensitive match as getCredentialSource. Every
            // matching entry gets the value, and the collection is saved even when nothing
            // matched.
            clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
           
            foreach (clsDatabaseConnectionInformation selectedDB in dbInformation.DatabaseConnectionInformationList)
            {
                if (selectedDB.Name.ToLower().Trim().Equals(name.ToLower().Trim()))
                {
                    selectedDB.CredentialSource = value;
                }
            }
            clsUtility.saveDBInformation(dbInformation);
        }
        public static string getCallHomeType()
        {
            // Read from the cached collection, like getCallHomeValue.
            clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
            return dbInformation.CallHomeType;
        }
        public static void setCallHomeType(string value)
        {
            // Updates the cached collection in place, then writes the file.
            clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
            dbInformation.CallHomeType = value;
            clsUtility.saveDBInformation(dbInformation);
        }
        public static string getLastSeedDatabase()
        {
            // Name of the seed database last loaded, read from the cached collection.
            clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
            return dbInformation.LastSeedDatabaseLoaded;
        }
        public static void setLastSeedDatabase(string value)
        {
            // Stores the name in the cached collection and saves it to the file immediately.
            clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
            dbInformation.LastSeedDatabaseLoaded = value;
            clsUtility.saveDBInformation(dbInformation);
        }
        public static string GetDefaultTemplateDirectory()
        {
            // Returns DefaultTemplateDirectory as stored, possibly null or empty. Unlike the
            // output variant, it neither checks nor creates the folder.
            string value = null;
            try
            {
                clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
                // get the default template directory
                value = dbInformation.DefaultTemplateDirectory;
            }
            catch
            {
                return "";
            }
            return value;
        }
        public static string GetDefaultOutputDirectory()
        {
            // Creates the default folder when it is missing. Any failure, including a null or
            // empty setting (Directory.CreateDirectory rejects both), ends in the outer catch and
            // gives an empty string, so callers must handle "".
            string value = null;
            try
            {
                clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
                // get the default output directory
                value = dbInformation.DefaultOutputDirectory;

                if (DirectoryExists(value) == false)
                {
                    try
                    {
                        // Creates the directory if it doesn't exist, without copying any template files into it.
                        Directory.CreateDirectory(value);

                    }
                    catch
                    {
                        throw new Exception("Unable to create directory for output."+value);
                    }
                }

            }
            catch (Exception)
            {
                return "";
            }
            return value;
        }
        /// <summary>
        /// Deletes the given table in the accessdatabase at the beginning of running the output file.
        /// Optimization dropping the old table instead of deleting the data.
        /// </summary>
        /// <param name="accessdatabase"></param>
        /// <param name="table"></param>
        public static void DropOutputTable(String accessdatabase, String table)
        {
            // With no database file name there is nothing to open, so the call does nothing.
            if (String.IsNullOrEmpty(accessdatabase))
            {
                return;
            }
            try
            {
                // The Access connection string is the provider prefix from clsAuditQueries
                // followed by the file name passed through clsGlobal.PrependOutputFolder.
                OleDbConnection accessoutputconnection = new OleDbConnection(clsAuditQueries.sConnectionStringAccess + clsGlobal.PrependOutputFolder(accessdatabase));
                clsAccess.OpenWithLog(accessoutputconnection,"clsUtility::DropOutputTable", false);
                // create a transaction and object
                OleDbTransaction transaction = accessoutputconnection.BeginTransaction();
                try
                {
                    // The table name is bracket-quoted with each ] doubled, e.g. a]b becomes drop
                    // table [a]]b]. A null name is treated as empty.
                    string sql = "drop table [" + (table ?? string.Empty).Replace("]", "]]") + "]";
                    OleDbCommand dataTransferCommand = new OleDbCommand(sql, accessoutputconnection, transaction);
                    dataTransferCommand.ExecuteNonQuery();

                    // finally commit our transaction
                    transaction.Commit();
                }
                catch 
                {
                    // A failed drop, such as a table that does not exist, is rolled back and
                    // ignored, so callers can drop the table unconditionally before writing new
                    // output.
                    transaction.Rollback();
                    //Do nothing if drop fails.
                }
                accessoutputconnection.Close();
            }
            catch (Exception error)
            {
                throw error;
            }

        }
        /// <summary>
        /// Obsfucates a string using ROT encoding method.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string ROT(String s, int key)
        {
            // XORs each UTF-16 code unit with key, so applying it twice with the same key gives
            // back the input. For example, 'A' (65) with key 1 gives '@' (64). Null input gives an
            // empty string. Only the low 16 bits of key matter, because each result is cast to
            // char.
            String output = "";
            if (s != null)
            {
                for (int i = 0; i < s.Length; i++)
                {
                    output += (char)((char)s[i] ^ key);
                }
            }
            return output;
        }
        /// <summary>
        /// Based on existing seed database files. This function returns  back a collection of master_elements to combine into one database file.
        /// </summary>
        /// <returns>Collection of master_element files</returns>
        public static ArrayList GetMasterElementFiles()
        {
            // Fixed list of fifteen file names, in the order CombineMasterElements should merge
            // them. Files earlier in the list win when duplicates are dropped.
            return new ArrayList
            {
                "bqs 3020 PID.xml", 
                "bqs 3040 Line.xml", 
                "bqs 3060 Equipment.xml", 
                "bqs 3080 Inst_Type.xml",
                "bqs 4100 Tag.xml",
                "bqs 4200 Datasheet.xml", 
                "bqs 9000 IO.xml", 
                "bqs 9041 Control System Tag.xml", 
                "bqs 9100 Loop.xml", 
                "bqs 9200 FF.xml", 
                "bqs 9300 Cable.xml",
                "bqs 9350 Wire.xml",
                "bqs 9400 Panel.xml",
                "bqs 9500 Panel_Strip.xml",
                "Groupings.xml"
            };
        }
        /// <summary>
        /// Read in each of the master element files at path location 
        /// and combine into one master element file of name outputFileName
        /// </summary>
        /// <param name="fileList"></param>
        /// <param name="path"></param>
        /// <param name="outputFileName"></param>
        public static void CombineMasterElements(ArrayList fileList, String path, String outputFileName)
        {
            // Loads each listed file from path and collects its master, configuration and grouping
            // elements into three lists, keeping file order. It then writes them as one master
            // sequence to path/outputFileName, overwriting any existing file. Duplicates are found
            // with ArrayList.Contains, which uses each element type's Equals, so the first
            // occurrence is kept.
            clsMasterSequencer newMasterElement = new clsMasterSequencer(null /*seeddatabaseconnection*/);
            newMasterElement.sMasterSequenceXML = System.IO.Path.Combine(path, outputFileName);

            ArrayList masterElements = new ArrayList();
            ArrayList configurationElements = new ArrayList();
            ArrayList groupingElements = new ArrayList();

            foreach (String file in fileList)
            {
                clsMasterSequencer masterSequencer = new clsMasterSequencer(null /*seeddatabaseconnection*/);
                masterSequencer.sMasterSequenceXML = System.IO.Path.Combine(path, file);
                //load to get client information
                masterSequencer.LoadXml();
              
                // Any of the three sections can be missing from a file. A null array is skipped
                // here rather than treated as an error.
                if (masterSequencer.clsmastersequence.MasterElement != null)
                {
                    foreach (clsMasterElement mastersequencemasterelement in masterSequencer.clsmastersequence.MasterElement)
                    {
                        if (!masterElements.Contains(mastersequencemasterelement))
                        {
                            masterElements.Add(mastersequencemasterelement);
                        }
                    }
                }

                if (masterSequencer.clsmastersequence.ConfigurationElement != null)
                {
                    foreach (clsConfigurationElement configurationelement in masterSequencer.clsmastersequence.ConfigurationElement)
                    {
                        if (!configurationElements.Contains(configurationelement))
                        {
                            configurationElements.Add(configurationelement);
                        }
                    }
                }

                if (masterSequencer.clsmastersequence.GroupingElement != null)
                {
                    foreach (clsGrouping clsgrouping in masterSequencer.clsmastersequence.GroupingElement)
                    {
                        if (!groupingElements.Contains(clsgrouping))
                        {
                            groupingElements.Add(clsgrouping);
                        }
                    }
                }

            }

            // ToArray with an element type yields typed arrays the serializer can write. A section
            // with nothing collected becomes an empty array, not null.
            newMasterElement.clsmastersequence.MasterElement = (clsMasterElement[])masterElements.ToArray(typeof(clsMasterElement));
            newMasterElement.clsmastersequence.ConfigurationElement = (clsConfigurationElement[])configurationElements.ToArray(typeof(clsConfigurationElement));
            newMasterElement.clsmastersequence.GroupingElement = (clsGrouping[])groupingElements.ToArray(typeof(clsGrouping));
            TextWriter writer = new StreamWriter(newMasterElement.sMasterSequenceXML);
            XmlSerializer write = new XmlSerializer(typeof(clsMasterSequence));
            write.Serialize(writer, newMasterElement.clsmastersequence);
            writer.Close();
        }
        /// <summary>
        /// Given a start color, and an end color, generate the next color.
        /// </summary>
        /// <param name="startColor">the start color</param>
        /// <param name="endColor">the end color</param>
        /// <returns>the next color closer to the endcolor</returns>
        public static Color fadeToColor(Color startColor, Color endColor)
        {
            // Moves each RGB channel one step toward the target. Repeated calls therefore reach
            // endColor after as many calls as the largest channel difference; e.g. (10,200,50)
            // toward (12,200,40) gives (11,200,49). Color.Equals also compares known-color
            // identity, so a named color and its FromArgb twin count as different. In that case
            // the channels are left unchanged and an opaque copy is returned.
            if (startColor.Equals(endColor))
            {
                    return startColor;
            }

            int r1 = startColor.R;
            int g1 = startColor.G;
            int b1 = startColor.B;
            int r2 = endColor.R;
            int g2 = endColor.G;
            int b2 = endColor.B;

            int rFinal = 1;
            int gFinal = 1;
            int bFinal = 1;

            if (r1 < r2)
                rFinal = r1 + 1;
            else if (r1 > r2)
                rFinal = r1 - 1;
            else
                rFinal = r1;

            if (g1 < g2)
                gFinal = g1 + 1;
            else if (g1 > g2)
                gFinal = g1 - 1;
            else
                gFinal = g1;

            if (b1 < b2)
                bFinal = b1 + 1;
            else if (b1 > b2)
                bFinal = b1 - 1;
            else
                bFinal = b1;

            // Each channel only moves toward a value that is already in 0..255, so the byte casts
            // never wrap. The result is built from RGB alone and is always fully opaque.
            Color final = Color.FromArgb(((byte)rFinal), ((byte)gFinal), ((byte)bFinal));
            return final;

        }
        /// <summary>
        /// This function interrogates the last run file output, reads in the data from the file output and 
        /// saves to the seed database.
        /// </summary>
        public static void csvOutputToTemplate(DatabaseUtilityConstant.MCA_Output_Type outputType, String outputPath, clsMasterSequencer mainMasterSequencer)
        {
            // Only the Excel output type is handled; any other type returns at once.
            if (!outputType.Equals(DatabaseUtilityConstant.MCA_Output_Type.EXCEL))
            {
                return;
            }
            // An explicit outputPath wins; otherwise the current database's output folder is used
            // and created if missing. Input connection strings below are built by plain
            // concatenation with this value.
            string sDB =  outputPath == null ? getFileOutputLocation() : outputPath;
            string templatedir = getTemplateLocation();

            clsMasterSequencer templateMasterSequencer = new clsMasterSequencer(null);
            // The template master sequence comes from a fixed file in the startup folder. If it is
            // missing, a message is shown and nothing else happens.
            templateMasterSequencer.sMasterSequenceXML = System.IO.Path.Combine(Application.StartupPath, MCA_MASTER_TEMPLATE);
            if (!File.Exists(templateMasterSequencer.sMasterSequenceXML))
            {
                MessageBox.Show("Output file to create a template for doesn't exist. " + templateMasterSequencer.sMasterSequenceXML);
                return;
            }
            clsMasterSequence clsmastersequence = templateMasterSequencer.LoadXml();
            // The template's own configuration is replaced by the main sequencer's, so the reports
            // below see the caller's settings.
            clsmastersequence.ConfigurationElement = mainMasterSequencer.clsmastersequence.ConfigurationElement;
                
            // Elements are dispatched on the exact, case-sensitive Type string. Only "output" and
            // "datatransfer" do anything; other types are skipped.
            foreach (clsMasterElement me in clsmastersequence.MasterElement)
            {
                switch (me.Type)
                {
                   
                    case "output":
                        try
                        {
                            clsOutput outputs = new clsOutput();
                            outputs.FileOutputLocation = sDB;
                            outputs.TemplateOutputLocation = templatedir;
                            outputs.outputelement = me.Output;
                            // Appending is chosen only when AddToExistingFile is exactly "yes" in
                            // lower case. Any other value, including null, produces a fresh file.
                            if (FILE_ADD_TO_EXISTING_FILE_OPTION_YES.Equals(me.Output.AddToExistingFile))
                            {
                               outputs.SummaryReport(false, true /* append to existing file */, false /* bypass template */, clsmastersequence);
                            }
                            else
                            {
                               outputs.SummaryReport(false,false /* don't append to existing file */, false /* bypass template */, clsmastersequence);
                            }
                        }
                        catch (Exception ufde)
                        {
                            // Failures are reported per element, and the loop goes on with the
                            // next one.
                            MessageBox.Show("Was not able to put output into a template. " + ufde.Message);
                        }
                        break;
                    case "datatransfer":

                        // Changes the loaded template element by prefixing its input connection
                        // information with the output folder. For example, C:\out\ and data.mdb
                        // become C:\out\data.mdb.
                        me.DataTransfer.InputConnectionInformation = sDB + me.DataTransfer.InputConnectionInformation;
                        DbConnection inputconnection = DatabaseConstructor.databaseConnectionCreator(me.DataTransfer.InputConnectionType, me.DataTransfer.InputConnectionInformation, sDB);
                        DbConnection outputconnection = DatabaseConstructor.databaseConnectionCreator(me.DataTransfer.OutputConnectionType, me.DataTransfer.OutputConnectionInformation,sDB);
                        
                        try
                        {
                            // Connection type strings must exactly name
                            // DatabaseConstructor.DatabaseType members. This Enum.Parse overload
                            // is case-sensitive and throws into the catch for anything else.
                            DatabaseConstructor.DatabaseType inputDBType = (DatabaseConstructor.DatabaseType)Enum.Parse(typeof(DatabaseConstructor.DatabaseType), me.DataTransfer.InputConnectionType);
                            DatabaseConstructor.DatabaseType outputDBType = (DatabaseConstructor.DatabaseType)Enum.Parse(typeof(DatabaseConstructor.DatabaseType), me.DataTransfer.OutputConnectionType);
                            DatabaseConstructor databaseFactory = new DatabaseConstructor();
                            databaseFactory.databaseInitializer(inputDBType, outputDBType, inputconnection, outputconnection, me.DataTransfer.TableTranslations, me.DataTransfer);
                            // Opening here leaves the output connection open for the ALTER and
                            // UPDATE commands that follow.
                            outputconnection.Open();
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show("Output failed due to " + err.Message);
                        }
                        // For the two named transfers, a text status column is added to the output
                        // table and filled from an existing column: SourceTarget for Detailed,
                        // MessageType for Summary. The output connection must be an
                        // OleDbConnection for the casts. If the column already exists, the ALTER
                        // fails, a message is shown, and the UPDATE in the same block is skipped.
                        if (me.DataTransfer.Name.Equals(DETALED_DATA_TRANSFER_NAME))
                        {
                            try
                            {
                                String sql = "ALTER TABLE Detailed ADD BeaconStatus TEXT";
                                OleDbCommand dataTransferCommand = new OleDbCommand(sql, (OleDbConnection)outputconnection);
                                dataTransferCommand.ExecuteNonQuery();

                                sql = "UPDATE Detailed SET [BeaconStatus] = [SourceTarget]";
                                dataTransferCommand = new OleDbCommand(sql, (OleDbConnection)outputconnection);
                                dataTransferCommand.ExecuteNonQuery();

                            }
                            catch (Exception error)
                            {
                                MessageBox.Show("Populate Detailed Table not completed successfully. " + error.Message);
                            }
                        }
                        // Same two-step add-and-copy for the Summary table, with the status taken
                        // from MessageType.
                        if (me.DataTransfer.Name.Equals(SUMMARY_DATA_TRANSFER_NAME))
                        {
                            try
                            {
                                String sql = "ALTER TABLE Summary ADD BeaconStatus TEXT";
                                OleDbCommand dataTransferCommand = new OleDbCommand(sql, (OleDbConnection)outputconnection);
                                dataTransferCommand.ExecuteNonQuery();

                                sql = "UPDATE Summary SET [BeaconStatus] = [MessageType]";
                                dataTransferCommand = new OleDbCommand(sql, (OleDbConnection)outputconnection);
                                dataTransferCommand.ExecuteNonQuery();

                            }
                            catch (Exception error)
                            {
                                MessageBox.Show("Populate Summary Table not completed successfully. " + error.Message);
                            }
                        }
                        // Both connections are closed and disposed after each datatransfer
                        // element, whether or not the guarded steps above succeeded.
                        if (inputconnection != null)
                        {
                            inputconnection.Close();
                            inputconnection.Dispose();
                        }
                        if (outputconnection != null)
                        {
                            outputconnection.Close();
                            outputconnection.Dispose();
                        }
                        GC.Collect();
                        break;
                }
            }
        }

        /// <summary>
        /// This helper function attempts to combine the the new from master sequencer with the buffered master sequencer to promote an upgrade based on order.
        /// </summary>
        /// <param name="bufferedclsmastersequencer">The current database</param>
        /// <param name="clsmastersequencer">The selected database new master element file to include into the current database</param>
        public static void UpdateMasterSequencer(ref clsMasterSequencer bufferedclsmastersequencer, ref clsMasterSequencer clsmastersequencer)
        {
            // Works in three passes. First it indexes the buffered elements by query key:
            // Query.Name, or Query.Title when the name is the compact marker. Then each keyed
            // entry is replaced with the same-keyed element from the new sequencer. Finally the
            // buffered array is rebuilt in its original order from that index, so the order is
            // kept while the contents come from the new file. Afterwards both ref arguments point
            // at the buffered sequencer.
            Hashtable existing = new Hashtable();
            int index = 0;
            foreach (clsMasterElement existingelement in bufferedclsmastersequencer.clsmastersequence.MasterElement)
            {
                clsMasterElement mElement = existingelement;
                try
                {
                    // Elements with no query name, or of type "disabled query", stay out of the
                    // index and are copied through unchanged in the last pass.
                    if (mElement.Query != null && mElement.Query.Name != null && mElement.Query.Name.Length > 0 && !mElement.Type.Equals("disabled query"))
                    {
                        if (mElement.Query.Name.Equals(MASTER_ELEMENT_QUERY_COMPACT))
                        {
                            try
                            {
                                // When compact elements share a Title, only the first one is
                                // indexed; later ones are ignored.
                                existing.Add(mElement.Query.Title, mElement);
                            }
                            catch (ArgumentException)
                            {
                                //The element is already part of the existing collection.
                                //Just ignore it.
                            }
                        }
                        else
                        {
                            // A repeated non-compact name makes Hashtable.Add throw. The catch
                            // below rewraps that, which aborts the update before anything has been
                            // changed.
                            existing.Add(mElement.Query.Name, mElement);
                        }
                    }
                    index++;
                }
                catch(Exception exe)
                {
                    throw new Exception("clsUtility::UpdateMasterSequencer - " + exe.Message);
                }
                
            }
            foreach (clsMasterElement newelement in clsmastersequencer.clsmastersequence.MasterElement)
            {
                clsMasterElement mElement = newelement;
                if (mElement.Query != null && mElement.Query.Name != null && mElement.Query.Name.Length > 0)
                {
                    string name = mElement.Query.Name;
                    
                    // Disabled queries in the new file are never merged.
                    if ("disabled query".Equals(mElement.Type))
                    {
                        continue;
                    }
                    else if (name.Equals(MASTER_ELEMENT_QUERY_COMPACT))
                    {
                        name = mElement.Query.Title;
                    }

                    // Each keyed element in the new file must already exist in the buffered one.
                    // An unknown key throws, and the buffered array stays untouched because
                    // nothing has been rewritten yet.
                    if (existing.ContainsKey(name))
                    {
                        existing.Remove(name);
                        existing.Add(name, mElement);
                    }
                    else
                    {
                        throw new Exception("Buffered master sequencer does not contain " + mElement.Query.Name);
                    }
                }
            }

            ArrayList list = new ArrayList();
            foreach (clsMasterElement existingelement in bufferedclsmastersequencer.clsmastersequence.MasterElement)
            {
                clsMasterElement mElement = existingelement;
                
                if (mElement.Query != null && mElement.Query.Name != null && mElement.Query.Name.Length > 0 && !"disabled query".Equals(mElement.Type))
                {
                    string name = mElement.Query.Name;
                    if (name.Equals(MASTER_ELEMENT_QUERY_COMPACT))
                    {
                        name = mElement.Query.Title;
                    }
                    // Uses the same key rules as the first pass. A key supplied by the new file
                    // yields the new element, otherwise the original stays, and compact elements
                    // sharing a Title all resolve to the one stored entry.
                    list.Add(existing[name]);
                }
                else
                {
                    list.Add(mElement);
                }
            }
            // The array is replaced with one slot per original element, so its length never
            // changes.
            bufferedclsmastersequencer.clsmastersequence.MasterElement = new clsMasterElement[list.Count];
            int arrayindex = 0;
            foreach (object item in list)
            {
                clsMasterElement mElement = (clsMasterElement)item;
                bufferedclsmastersequencer.clsmastersequence.MasterElement[arrayindex++] = mElement;
            }
            // Configuration always comes from the new sequencer, and the caller's second reference
            // is redirected to the merged buffered instance.
            bufferedclsmastersequencer.clsmastersequence.ConfigurationElement = clsmastersequencer.clsmastersequence.ConfigurationElement;
            clsmastersequencer = bufferedclsmastersequencer;
        }
        /// <summary>
        /// If useCurrentDataBase is true, then return the current database name, else the given database name.
        /// Only used when we want to use the current seed database value instead of an arbitrary database name.
        /// </summary>
        private static String ChooseDatabaseName(string databasename, bool usecurrentdatabase, bool usefirstifnocurrentdatabase)
        {
            // With usecurrentdatabase true the passed name is ignored; e.g. ("Test", true, false)
            // returns the current name, which may be empty.
            if (usecurrentdatabase)
            {
                return getCurrentDatabaseName(usefirstifnocurrentdatabase);
            }
            else
            {
                return databasename;
            }
        }
        public static string getUserForSelectedDatabase(String databaseName)
        {
            // By default the credential source is taken from the current database name rather than
            // the name passed in.
            return getUserForSelectedDatabase(databaseName, true, false);
        }
        public static string getUserForSelectedDatabase(String databaseName, bool usecurrentdatabase, bool usefirstifnocurrentdatabase)
        {
            // An empty name returns empty even when the current database would otherwise be used
            // instead.
            if (databaseName == null || databaseName.Length == 0)
            {
                return string.Empty;
            }
            string databaseNameLocal = ChooseDatabaseName(databaseName, usecurrentdatabase, usefirstifnocurrentdatabase);
            if (String.IsNullOrEmpty(databaseNameLocal))
            {
                return string.Empty;
            }
            // The credential source is read for the chosen name, while the username lookup that
            // follows uses databaseName as passed. An unknown or empty source makes Enum.Parse
            // throw.
            clsGlobal.CredentialSources credentials = (clsGlobal.CredentialSources)Enum.Parse(typeof(clsGlobal.CredentialSources), getCredentialSource(databaseNameLocal), true);

            return getUserForSelectedDatabase(databaseName, credentials);
        }
        public static string getUserForSelectedDatabase(String databaseName, clsGlobal.CredentialSources credential)
        {
            // Exact, case-sensitive name match. It returns the username stored for the given
            // credential source, or empty when the entry or the credential is missing.
            if (databaseName == null)
            {
                return string.Empty;
            }

            clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
            foreach (clsDatabaseConnectionInformation selectedDB in dbInformation.DatabaseConnectionInformationList)
            {
                if (databaseName.Equals(selectedDB.Name))
                {
                    return getDataBaseInformation(selectedDB, false, credential);
                }
            }
            return string.Empty;
        }
        public static DbConnection connectToSelectedDatabase(String databaseName)
        {
            // By default the credential source comes from the current database, and the connection
            // target is the name passed in.
            return connectToSelectedDatabase(databaseName, true, false);
        }
        public static DbConnection connectToSelectedDatabase(String databaseName, bool usecurrentdatabase, bool usefirstifnocurrentdatabase)
        {
            // An empty name, or an empty chosen name, returns null without touching the settings.
            if (String.IsNullOrEmpty(databaseName))
            {
                return null;
            }
            string databaseNameLocal = ChooseDatabaseName(databaseName, usecurrentdatabase, usefirstifnocurrentdatabase);
            if (String.IsNullOrEmpty(databaseNameLocal))
            {
                return null;
            }
            // Throws ArgumentException when the entry has no recognized credential source. That
            // includes the empty string returned for an unknown name.
            clsGlobal.CredentialSources credentials = (clsGlobal.CredentialSources)Enum.Parse(typeof(clsGlobal.CredentialSources), getCredentialSource(databaseNameLocal), true);

            return connectToSelectedDatabase(databaseName, credentials);
        }

        public static DbConnection connectToSelectedDatabase(String databaseName, clsGlobal.CredentialSources credential)
        {
            // Unlike the lookup helpers, an unknown name throws instead of returning null.
            // Connection failures and unsupported types show a message and return null. A
            // connection that is returned is already open, and the caller must close it.
            if (databaseName == null)
            {
                return null;
            }
            clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
            clsDatabaseConnectionInformation dbConnectionInformation = null;
            foreach (clsDatabaseConnectionInformation selectedDB in dbInformation.DatabaseConnectionInformationList)
            {
                if (databaseName.Equals(selectedDB.Name))
                {
                    dbConnectionInformation = selectedDB;
                    break;
                }
            }
            if (dbConnectionInformation != null)
            {
                // Type is compared with the enum member's name, so the stored string must be
                // exactly Oracle or MS_SQL.
                if (dbConnectionInformation.Type.Equals(DatabaseConstructor.DatabaseType.Oracle.ToString()))
                {
                    try
                    {
                        // Username and password come from the provider entry for the given
                        // credential source. When no entry matches, both appear empty in the
                        // string.
                        String constring = "User ID=" + getDataBaseInformation(dbConnectionInformation, false, credential) + ";Password=" + getDataBaseInformation(dbConnectionInformation, true, credential) + ";Data Source=" + dbConnectionInformation.DataSource;

                        System.Data.OracleClient.OracleConnection conn2 = new System.Data.OracleClient.OracleConnection(constring);
                        conn2.Open(); //open database connection
                        return conn2; //set variable connection to return value
                    }
                    catch (Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show("Error connecting to database:" + e.Message + System.Environment.NewLine + " Please try again or update connection information in the Connection screen (from File menu, select Connect to database).");
                        return null;
                    }
                }
                else if (dbConnectionInformation.Type.Equals(DatabaseConstructor.DatabaseType.MS_SQL.ToString()))
                {
                    try
                    {
                        // Data Source and Initial Catalog come from the entry; the credentials are
                        // looked up as in the Oracle branch.
                        String constring = "Data Source = " + dbConnectionInformation.DataSource + "; Initial Catalog = " + dbConnectionInformation.Db_Name + "; User Id = " + getDataBaseInformation(dbConnectionInformation, false, credential) + "; Password = " + getDataBaseInformation(dbConnectionInformation, true, credential) + ";";
                        constring = BeaconRCM.DatabaseUtility.AugmentSqlServerConnectionStringForMultipleResultsets(constring);
                        System.Data.SqlClient.SqlConnection conn2 = new System.Data.SqlClient.SqlConnection(constring);
                        conn2.Open(); //open database connection
                        return conn2; //set variable connection to return value
                    }
                    catch (Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show("Error connecting to database:" + e.Message + System.Environment.NewLine + " Please try again or update connection information in the Connection screen (from File menu, select Connect to database).");
                        return null;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Database type of " + dbConnectionInformation.Type + " is not supported");
                    return null;
                }
            }
            else
            {
                throw new Exception("Cannot connect to database, database from list not found. Please update connection information in the Connection screen (from File menu, select Connect to database).");
            }
        }

        public static DbConnection connectToSelectedDatabase(clsDatabaseConnectionInformation selectedDatabase)
        {
            try
            {
                // The credential source is found by the entry's Name. The catch only rethrows, so
                // parse errors and a null entry reach the caller.
                clsGlobal.CredentialSources credentials =  (clsGlobal.CredentialSources)Enum.Parse(typeof(clsGlobal.CredentialSources), getCredentialSource(selectedDatabase.Name), true);
                return connectToSelectedDatabase(selectedDatabase, credentials);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public static DbConnection connectToSelectedDatabase(clsDatabaseConnectionInformation selectedDatabase, clsGlobal.CredentialSources credential)
        {
            // Same branches as the name-based overload, but it starts from an entry already in
            // hand. A null entry throws, and the error messages leave out the hint about the
            // connection screen.
            if (selectedDatabase != null)
            {
                if (selectedDatabase.Type.Equals(DatabaseConstructor.DatabaseType.Oracle.ToString()))
                {
                    try
                    {
                        String constring = "User ID=" + getDataBaseInformation(selectedDatabase, false, credential) + ";Password=" + getDataBaseInformation(selectedDatabase, true, credential) + ";Data Source=" + selectedDatabase.DataSource;

                        System.Data.OracleClient.OracleConnection conn2 = new System.Data.OracleClient.OracleConnection(constring);
                        conn2.Open(); //open database connection
                        return conn2; //set variable connection to return value
                    }
                    catch (Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show("Error connecting to database:" + e.Message);
                        return null;
                    }
                }
                else if (selectedDatabase.Type.Equals(DatabaseConstructor.DatabaseType.MS_SQL.ToString()))
                {
                    try
                    {
                        String constring = "Data Source = " + selectedDatabase.DataSource + "; Initial Catalog = " + selectedDatabase.Db_Name + "; User Id = " + getDataBaseInformation(selectedDatabase, false, credential) + "; Password = " + getDataBaseInformation(selectedDatabase, true, credential) + ";";
                        constring = BeaconRCM.DatabaseUtility.AugmentSqlServerConnectionStringForMultipleResultsets(constring);
                        System.Data.SqlClient.SqlConnection conn2 = new System.Data.SqlClient.SqlConnection(constring);
                        conn2.Open(); //open database connection
                        return conn2; //set variable connection to return value
                    }
                    catch (Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show("Error connecting to database:" + e.Message);
                        return null;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Database type of " + selectedDatabase.Type + " is not supported");
                    return null;
                }
            }
            else
            {
                throw new Exception("Cannot connect to database, database from list not found.");
            }
        }
      
        public static void TranslateMasterSequencerToMSSQL(ref clsMasterSequencer clsmastersequencer)
        {
            // Rewrites, in place, the SQL of each element whose query has a name and SQL and is
            // either non-system (System null or "0") or compact. Each rewrite goes through
            // clsQueryParserNew.ParseQuery. A failure leaves that element's SQL as it was and is
            // listed by name in the summary shown at the end.
            int success = 0;
            int failed = 0;
            System.Collections.ArrayList failedqueries = new ArrayList();
            foreach (clsMasterElement masterelement in clsmastersequencer.clsmastersequence.MasterElement)
            {
                // The compact test lower-cases the name and looks for the marker as a substring,
                // so a name like Compact_Tags also counts.
                if (masterelement.Query != null && masterelement.Query.Name != null && (masterelement.Query.System == null || masterelement.Query.System.Equals("0") || masterelement.Query.Name.ToLower().Contains(MASTER_ELEMENT_QUERY_COMPACT)) && masterelement.Query.Name.Length > 0 && masterelement.Query.Sql.Length > 0)
                {
                    try
                    {
                        string answer = clsQueryParserNew.ParseQuery(masterelement.Query.Sql);
                        masterelement.Query.Sql = answer;
                        success++;
                    }
                    catch (Exception parseexp)
                    {
                        failed++;
                        failedqueries.Add(masterelement.Query.Name + " - " + parseexp.Message);
                    }
                }
            }
            string msg = "Translation Results: Successful:" + success + " Unsuccessful:" + failed;
            foreach (String item in failedqueries)
            {
                msg = msg + "\n" + item;
            }
            MessageBox.Show(msg);
        }

        /// <summary>
        /// Will return username|password value or the current values stored in the seeddatabase.
        /// This is used with the sinlge connection model where only one connection is allowed at any given moment.
        /// </summary>
        /// <param name="dbInfo"></param>
        /// <param name="isPassword"></param>
        /// <returns></returns>
        public static string getDataBaseInformation(clsDatabaseConnectionInformation dbInfo, bool isPassword, clsGlobal.CredentialSources type)
        {
            // Finds the first provider entry whose CredentialSource parses case-insensitively to
            // the requested source, and returns its Password or Username. Each entry is parsed
            // before the comparison, so an unparsable source on an earlier entry throws before
            // later ones are checked. No match, including an empty list, gives an empty string.
            int index = -1;
            for (int i = 0; i < dbInfo.DataBaseProviderInformationList.Length; i++)
            {
                clsGlobal.CredentialSources t = (clsGlobal.CredentialSources)Enum.Parse(typeof(clsGlobal.CredentialSources), dbInfo.DataBaseProviderInformationList[i].CredentialSource, true);
                if (t.ToString()==type.ToString())
                {
                    index = i;
                    break;
                }
            }
            if (index != -1)
            {
                if (isPassword)
                {
                    return dbInfo.DataBaseProviderInformationList[index].Password;
                }
                else
                { return dbInfo.DataBaseProviderInformationList[index].Username; }
            }
            else
            {
                return string.Empty;
                
            }
        }
        /// <summary>
        /// Checks to see if database credentials are saved or not.
        /// If saved, returns system type
        /// If not, return non system type
        /// </summary>
        /// <param name="dbInfo"></param>
        /// <returns></returns>
        public static int getDataBaseCrendentialSource(clsDatabaseConnectionInformation dbInfo)
        {
            // Looks only at the username stored for the System source: none stored gives 1, one
            // stored gives 0.
            String pass = getDataBaseInformation(dbInfo, false, clsGlobal.CredentialSources.System);
            if (pass == string.Empty)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// For Database page, the drop down database list is specified and then resized to fit the strings.
        /// This function will find the largest string and return the length of the drop down box that we should use
        /// plus a bit of room at the end of the text box.
        /// </summary>
        /// <param name="databaseInputComboBox">The combobox containing the list of databases</param>
        /// <returns></returns>
        public static int changeComboBoxDropDownWidth(ComboBox databaseInputComboBox)
        {
            // Picks the item with the most characters, taking the first on ties, measures it in
            // the box's font and adds 40 pixels of room. With no items, index stays -1, the
            // indexer throws, and the current DropDownWidth is returned unchanged.
            ComboBox.ObjectCollection comboItems = databaseInputComboBox.Items;
            int length = 0;
            int index = -1;
            for (int i = 0; i < comboItems.Count; i++)
            {
                if (comboItems[i].ToString().Length > length)
                {
                    length = comboItems[i].ToString().Length;
                    index = i;
                }
            }
            try
            {
                return getSizeInPixelsOfText(comboItems[index].ToString(), databaseInputComboBox.Font) + 40;
            }
            catch (Exception)
            {
                return databaseInputComboBox.DropDownWidth;
            }
        }
        /// <summary>
        /// For Seed database page, given a list of table names, identify the longest and return the pixel length.
        /// This pixel length will be used to resize 
        /// </summary>
        /// <param name="allTables"></param>
        /// <returns></returns>
        public static int getCollapsedTableMaxStartPoint(ArrayList allTables, Font fontStyle)
        {
            // Same longest-by-characters choice, applied to DataTable.TableName values. An empty
            // list returns 0, and any item that is not a DataTable makes the cast throw.
            int length = 0;
            int index = -1;
            for (int i = 0; i < allTables.Count; i++)
            {
                string value = ((DataTable)allTables[i]).TableName;
                if (value.Length > length)
                {
                    length = value.Length;
                    index = i;
                }
            }
            if (index > -1)
            {
                return getSizeInPixelsOfText(((DataTable)allTables[index]).TableName,fontStyle);
            }
            else
                return 0;
        }
        /// <summary>
        /// Given a string and the font size, specify how wide the string would appear assuming
        /// a non-anti-aliased horizontal width.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        public static int getSizeInPixelsOfText(string value, Font font)
        {
            // A 1x1 bitmap provides a Graphics to measure with. MeasureString's width is truncated
            // to whole pixels, e.g. 87.6 becomes 87.
            using (System.Drawing.Graphics asyncg = System.Drawing.Graphics.FromImage(new System.Drawing.Bitmap(1,1)))
            {
                SizeF size = asyncg.MeasureString(value, font);
                return (int)size.Width;
            }
        }
        /// <summary>
        /// Helper function which iterates through all controls and enforces every each datagridview to remove the color from the 
        /// rows in the control.
        /// </summary>
        /// <param name="control"></param>
        public static void removeSelectedIndexFromDataGridViews(Control control)
        {
            // Walks the whole control tree depth-first and clears the current cell of each
            // DataGridView it meets, including nested grids.
            if (control is System.Windows.Forms.DataGridView)
            {
                DataGridView dataview1 = (System.Windows.Forms.DataGridView)control;
                clsUtility.removeSelectedIndexFromDataGridView(dataview1);
            }
            foreach (Control innercontrol in control.Controls)
            {
                clsUtility.removeSelectedIndexFromDataGridViews(innercontrol);
            }
        }
        /// <summary>
        /// Helper function to remove color from a single datagrid view.
        /// Removes color by changing the current cell to Last row and column
        /// </summary>
        /// <param name="DGV"></param>
        public static void removeSelectedIndexFromDataGridView(DataGridView DGV)
        {
            try
            {
                // Moving the current cell to the last row's last cell and then deselecting it
                // leaves no highlighted cell near the top. An empty grid gives index -1, which
                // throws and is ignored.
                DGV.CurrentCell = DGV.Rows[DGV.Rows.Count - 1].Cells[DGV.Rows[DGV.Rows.Count - 1].Cells.Count - 1];
                DGV.CurrentCell.Selected = false;
            }
            catch (Exception)
            {
                //do nothing
            }
        }
        /// <summary>
        /// Scrolls every datagridview in the control tree to its first visible column and row.
        /// </summary>
        /// <param name="control"></param>
        public static void resetScrollBarLocationDataGridViews(Control control)
        {
            // Scrolls to the first visible column and the first visible row. A grid with no
            // visible columns or rows keeps its current position. The method then recurses so
            // nested grids are reset too.
            if (control is System.Windows.Forms.DataGridView)
            {
                DataGridView dataview1 = (System.Windows.Forms.DataGridView)control;
                if (dataview1.Columns.Count > 0)
                {
                    for (int i = 0; i < dataview1.Columns.Count; i++)
                    {
                        if (dataview1.Columns[i].Visible)
                        {
                            dataview1.FirstDisplayedScrollingColumnIndex = i;
                            break;
                        }
                    }
                }
                if (dataview1.Rows.Count > 0)
                {
                    for (int i = 0; i < dataview1.Rows.Count; i++)
                    {
                        if (dataview1.Rows[i].Visible)
                        {
                            dataview1.FirstDisplayedScrollingRowIndex = i;
                            break;
                        }
                    }
                }
            }
            foreach (Control innercontrol in control.Controls)
            {
                clsUtility.resetScrollBarLocationDataGridViews(innercontrol);
            }
        }
        /// <summary>
        /// if the given string is null, return empty string, else return the string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String getDataBaseValue(String value)
        {
            if (value != null)
            {
                return value;
            }
            else
                return string.Empty;
        }
        //dispose of controls
        public static void disposeOfControls(Control cntrl)
        {
            // Disposes the children of the given control; the control itself is not disposed here.
            foreach (Control con in cntrl.Controls)
            {
                con.Dispose();
            }
        }
        /// <summary>
        /// test function to determine if the new connection differs from the current one.
        /// </summary>
        /// <param name="newConnection"></param>
        /// <param name="currentConnection"></param>
        /// <returns></returns>
        public static bool isConnectionDifferent(DbConnection newConnection, DbConnection currentConnection)
        {
            // Connections count as the same only when the connection string, Database and
            // DataSource all match exactly and case-sensitively. A null connection or null
            // property ends in the NullReferenceException catch and is reported as different.
            try
            {
                if (newConnection.ConnectionString.Equals(currentConnection.ConnectionString))
                {
                    if (newConnection.Database.Equals(currentConnection.Database))
                    {
                        if (newConnection.DataSource.Equals(currentConnection.DataSource))
                        {
                            return false;
                        }
                    }
                }
            }
            catch (NullReferenceException)
            {
                return true;
            }
            return true;
        }
        public static String[] removeAtIndexFromArray(String[] array, int index)
        {
            // An index at or past the end returns the same array instance. Removing the only
            // element gives a one-element array holding "" rather than an empty array. Otherwise
            // later items shift down, e.g. {a,b,c} at index 1 gives {a,c}.
            if (index >= array.Length)
            {
                return array;
            }
            String[] newArray = new String[array.Length - 1];
            if (newArray.Length == 0)
            {
                String[] singleString = new String[1];
                singleString[0] = "";
                return singleString;
            }
            for (int i = 0; i < newArray.Length; i++)
            {
                if (i >= index)
                {
                    newArray[i] = array[i + 1];
                }
                else
                {
                    newArray[i] = array[i];
                }
            }
            return newArray;

        }
        /// <summary>
        /// to add value to an existing index in the array, create a new array of original array size +1
        /// loop through the old array one elemnt at a time
        /// if the current index in the for loop is less than index - 1
        /// then set the index to the old array element value
        /// else set the current index to the value in the parameter
        /// 
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String[] addToIndexInArray(String[] array, int index, String value)
        {
            String[] newArray;
            // A null array yields {value} whatever the index. For an index in 0..Length the value
            // is inserted and later items shift up, e.g. {a,b} at 1 with x gives {a,x,b}; an index
            // equal to Length appends.
            if (array != null)
            {
                newArray = new String[array.Length + 1];
            }
            else
            {
                newArray = new String[1];
                newArray[0] = value;
                return newArray;
            }
            // Past the end, slots before index-1 copy old items and the remaining slots take the
            // value. For index Length+1, e.g. {a,b} at 3, this gives {a,b,value}.
            if (index > array.Length)
            {
                for (int i = 0; i < newArray.Length; i++)
                {

                    if (i < index - 1)
                    {
                        newArray[i] = array[i];
                    }
                    else
                    {
                        newArray[i] = value;
                    }
                }
                return newArray;
            }
            else
            {
                for (int i = 0; i < newArray.Length; i++)
                {
                    if (i > index)
                    {
                        newArray[i] = array[i - 1];
                    }
                    else if (i == index)
                    {
                        newArray[i] = value;
                    }
                    else
                    {
                        newArray[i] = array[i];
                    }
                }
                return newArray;
            }
        }
        /// <summary>
        /// Parses a query to return a list of the columns in the select statement.
        /// 
        /// This function will strip out the database name, and owner name from the table name.
        /// </summary>
        /// <param name="masterElement"></param>
        /// <returns></returns>
        public static List<String> getFieldsFromMasterQuery(clsMasterElement masterElement)
        {
            List<String> columns = new List<String>();

            // Works on a lower-cased copy, so the returned names are lower case. After an optional
            // select or select distinct prefix is removed, the text up to the first "from" is
            // split on commas. Each piece drops everything up to its first dot, plus quotes and
            // newlines, and keeps its last space-separated word. For example, select t.tag_no,
            // a.name as label from t gives tag_no and label.
            String query = masterElement.Query.Sql;
            query = query.Trim();
            query = query.ToLower();
            if (query.StartsWith(clsGlobal._SELECT_DISTINCT_STATEMENT))
            {
                query = query.Substring(clsGlobal._SELECT_DISTINCT_STATEMENT.Length);
            }
            else if (query.StartsWith(clsGlobal._SELECT_STATEMENT))
            {
                query = query.Substring(clsGlobal._SELECT_STATEMENT.Length);
            }

            int indexOfFrom = query.IndexOf("from");
            // Text without "from" yields no columns, and the empty list is returned.
            if (indexOfFrom == -1)
                return columns;
            query = query.Substring(0, indexOfFrom);
            String[] columnDelimited = query.Split(',');
            for (int index = 0; index < columnDelimited.Length; index++)
            {
                if (columnDelimited[index].Contains("."))
                {
                    int firstCounter = columnDelimited[index].IndexOf('.');
                    columnDelimited[index] = columnDelimited[index].Substring(firstCounter + 1);
                }
                columnDelimited[index] = columnDelimited[index].Replace("\"", "");
                columnDelimited[index] = columnDelimited[index].Replace(",", "");
                columnDelimited[index] = columnDelimited[index].Replace("\n", "");
                columnDelimited[index] = columnDelimited[index].Trim();
                String[] tempCol = columnDelimited[index].Split(' ');
                columnDelimited[index] = tempCol[tempCol.Length - 1];
                columns.Add(columnDelimited[index]);
            }
            return columns;
        }
        /// <summary>
        /// Returns the list of groups that have insight view access
        /// </summary>
        /// <param name="mastersequence"></param>
        /// <returns></returns>
        public static List<clsGrouping> InsightGroups(clsMasterSequence mastersequence)
        {
            // A null sequence gives null rather than an empty list. Otherwise the groups
            // authorized for the fixed view name are returned.
            if (mastersequence == null)
            {
                return null;
            }
            return mastersequence.AuthorizedGroups("Insight");
        }
        /// <summary>
        /// Returns a list of groups that can view the tabl.
        /// </summary>
        /// <param name="tabList"></param>
        /// <param name="selectedTab"></param>
        /// <returns></returns>
        public static List<String> getViewableTabList(clsTabsViewableGroups[] tabList, clsGlobal.NavTabs selectedTab)
        {
            // Collects group ids from every entry whose TabName equals the enum member's name.
            // Several matching entries add all their ids, duplicates included, and a null list
            // gives an empty result.
            List<String> returnValue = new List<string>();
            if (tabList != null)
            {
                foreach (clsTabsViewableGroups group in tabList)
                {
                    if (group.TabName.Equals(selectedTab.ToString()))
                    {
                        foreach (String groupId in group.group)
                        {
                            returnValue.Add(groupId);
                        }
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// this helper function will resize a panel corresponding to a desired bottom offset.
        /// called when the user clicks a collapser.
        /// 
        /// Very dependent on the placement of the group box controls in the parent controls.
        /// Took awhile to determin correct values.
        /// </summary>
        public static void resizeUnAnchoredControls(ref Panel parent, ref Panel child, int bottomOffset, int widthOffset){
            // A 1x1 parent counts as not yet laid out and is left alone. Otherwise the child's
            // height becomes the parent's height minus the child's vertical offset from the
            // parent, plus bottomOffset. For example, parent Y 0 and height 300, child Y 50 and
            // offset -20 give 250 - 20 = 230.
            if (parent.Bounds.Width == 1 && parent.Bounds.Height == 1)
            {
                return;
            }
            Rectangle parentBounds = parent.Bounds;
            Rectangle childBounds = child.Bounds;
            int topToBottom = childBounds.Location.Y - parentBounds.Location.Y;
            int calculatedHeight = parentBounds.Height - topToBottom;
            // When the space is no more than |bottomOffset| it is raised to |bottomOffset|+1, so a
            // negative offset still leaves at least one pixel of height.
            if( calculatedHeight <= Math.Abs(bottomOffset) ){
                calculatedHeight = Math.Abs(bottomOffset)+1;
            }
            // A child at least as wide as the parent is narrowed to the parent's width minus
            // widthOffset. The child's location is kept as it is.
            if (childBounds.Width >= parent.Width)
            {
                childBounds.Width = parent.Width - widthOffset;
            }
            Rectangle finalbounds = new Rectangle(child.Location, new Size(childBounds.Width, calculatedHeight + bottomOffset));

            child.Bounds = finalbounds;


        }
        /// <summary>
        /// Upper limit in pixels applied by getLongestColumnValueForListBoxFromTableNameList.
        /// </summary>
        public static int MAX_CHECKED_LIST_BOX_WIDTH = 380;
        /// <summary>
        /// Find the longest table name (in pixels) and resize the tablebox to size necessary.
        /// Used for schema-seed database
        /// </summary>
        /// <param name="tableBox"></param>
        /// <returns></returns>
        public static int getLongestColumnValueForListBoxFromTableNameList(ArrayList tableList, CheckedListBox listBox)
        {
            // Returns the widest name in the list box's font plus 20 pixels, capped at
            // MAX_CHECKED_LIST_BOX_WIDTH. For example, a widest name of 400 px gives 420, capped
            // to 380. An empty list gives 20, and entries that are not strings make the foreach
            // cast throw.
            int length = 0;
            foreach (String tableName in tableList)
            {
                int currentLength = getSizeInPixelsOfText(tableName, listBox.Font);
                if ( length < currentLength )
                {
                    length = currentLength;
                }
            }
            length = length + 20;
            if (length > MAX_CHECKED_LIST_BOX_WIDTH)
            {
                length = MAX_CHECKED_LIST_BOX_WIDTH;
            }
            return length;
        }
        /// <summary>
        /// Doubles single quotes so the value can be placed inside a SQL string literal.
        /// </summary>
        private static String EscapeSqlLiteral(String value)
        {
            // For example, O'Brien becomes O''Brien. Null stays null, and it becomes an empty
            // string when concatenated in the callers.
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }
        /// <summary>
        /// Given a table name, return the columns for that column
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static ArrayList getColumnNamesForTable(DbConnection inputConnection, String tableName, String owner)
        {
            // An empty table name returns an empty list without touching the connection. A closed
            // connection is opened here and left open for the caller. Matching uses LIKE on
            // upper-cased names, so case is ignored and % or _ in the name act as wildcards.
            // Results come ordered by column name, with empty names and duplicates dropped.
            ArrayList names = new ArrayList();
            if (tableName.Length == 0)
            {
                return names;
            }
            if (inputConnection.State.Equals(ConnectionState.Closed))
            {
                inputConnection.Open();
            }
            String query = string.Empty;
            DbDataReader reader;
            if (inputConnection is System.Data.OracleClient.OracleConnection)
            {
                // The Oracle query reads all_tab_columns and adds an owner filter when an owner is
                // given.
                if (owner == null)
                    query = "select column_name from all_tab_columns where upper(table_name) LIKE upper('" + EscapeSqlLiteral(tableName) + "') order by column_name";
                else
                    query = "select column_name from all_tab_columns where upper(owner) LIKE upper('" + EscapeSqlLiteral(owner) + "') and upper(table_name) LIKE upper('" + EscapeSqlLiteral(tableName) + "') order by column_name";
                reader = BeaconRCM.DatabaseUtility.ExecuteQuery(query, (System.Data.OracleClient.OracleConnection)inputConnection);
            }
            else if (inputConnection is System.Data.SqlClient.SqlConnection)
            {
                // The SQL Server query reads INFORMATION_SCHEMA.COLUMNS and filters on table name
                // only, with or without an owner.
                if (owner == null)
                    query = "select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS where upper(TABLE_NAME) like upper('" + EscapeSqlLiteral(tableName) + "') order by COLUMN_NAME";
                else
                    query = "select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS where upper(TABLE_NAME) like upper('" + EscapeSqlLiteral(tableName) + "') order by COLUMN_NAME";

                reader = BeaconRCM.DatabaseUtility.ExecuteSQLQuery(query, (System.Data.SqlClient.SqlConnection)inputConnection, (System.Data.SqlClient.SqlTransaction)null);
            }
            else
            {
                // Any connection type other than Oracle or SQL Server throws.
                throw new Exception("getTableNamesContainingColumn:: Database type not handled");
            }

            while (reader.Read())
            {
                String tName = string.Empty;
                if (inputConnection is System.Data.OracleClient.OracleConnection)
                    tName = BeaconRCM.DatabaseUtility.DbString((System.Data.OracleClient.OracleDataReader)reader, "column_name");
                else if (inputConnection is System.Data.SqlClient.SqlConnection)
                    tName = BeaconRCM.DatabaseUtility.DbString_SqlServer((System.Data.SqlClient.SqlDataReader)reader, "COLUMN_NAME");

                if (tName.Length > 0&&!names.Contains(tName))
                {
                    names.Add(tName);
                }


            }
            reader.Close();
            return names;
        }
        /// <summary>
        /// This will print all columns in a visible state.
        /// </summary>
        /// <param name="datagridview"></param>
        public static void printDataGridViewToCSV(DataGridView datagridview)
        {
            // Asks for a target file, then writes the grid's Name as the first line and a header
            // of visible column titles. After that comes one line per grid row with the same
            // columns, each field double-quoted after the escape helper. Hidden column indexes
            // collected while writing the header are reused to skip the same cells in each row.
            // Success or failure is shown in a message box, and cancelling the dialog does
            // nothing.
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Title = "Save as csv file";
            dlgSave.Filter = "CSV Files (*.csv)|*.csv";
            ArrayList arrayIndexInvisible = new ArrayList();
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string filename = dlgSave.FileName;
                    using (System.IO.StreamWriter file = new System.IO.StreamWriter(filename))
                    {
                        string Title = datagridview.Name;
                        file.WriteLine(Title);
                        String csvTitleString = string.Empty;
                        for (int index = 0; index < datagridview.Columns.Count; index++)
                        {
                            DataGridViewColumn col = datagridview.Columns[index];
                            if (!col.Visible)
                            {
                                arrayIndexInvisible.Add(index);
                                continue;
                            }
                            csvTitleString += "\"" + BeaconRCM.DatabaseUtility.escapeDoubleQoutes(col.HeaderText) + "\"";
                            if (index + 1 != datagridview.Columns.Count)
                            {
                                csvTitleString += ",";
                            }
                        }
                        file.WriteLine(csvTitleString);
                        foreach (DataGridViewRow row in datagridview.Rows)
                        {
                            String csvRowString = string.Empty;
                            for (int index = 0; index < row.Cells.Count; index++)
                            {
                                if (arrayIndexInvisible.Contains(index))
                                {

                                    continue;
                                }
                                DataGridViewCell cell = row.Cells[index];
                                // A null cell Value is written as an empty field.
                                csvRowString += "\"" + BeaconRCM.DatabaseUtility.escapeDoubleQoutes(Convert.ToString(cell.Value)) + "\"";
                                if (index + 1 != row.Cells.Count)
                                {
                                    csvRowString += ",";
                                }
                            }
                            file.WriteLine(csvRowString);
                        }
                    }
                    MessageBox.Show("Print to file successful.");
                }
                catch (Exception error)
                {
                    MessageBox.Show("Print to file unsuccessful due to " + error.Message);
                }
            }
        }
        /// <summary>
        /// Converts a number in a BitArray into an Int32.
        /// Assumes that the BitArray value uses 32 bits or less.
        /// </summary>
        /// <param name="bitArray"></param>
        /// <returns></returns>
        public static int getIntFromBitArray(BitArray bitArray)
        {
            // Bit 0 of the BitArray becomes the least significant bit, e.g. {true,false,true}
            // gives 5. Shorter arrays leave the high bits zero, and a 32-bit array with its last
            // bit set gives a negative number.
            if (bitArray == null)
            {
                throw new ArgumentNullException("Argument cannot be null.");
            }
            if (bitArray.Length > 32)
                throw new ArgumentException("Argument length shall be at most 32 bits.");

            var array = new int[1];
            bitArray.CopyTo(array, 0);
            return array[0];
        }
        /// <summary>
        /// Registry subkey path that clearLicense removes from both the machine hive and the user
        /// hive.
        /// </summary>
        private static String IXVOTOR_KEY = "Software\\GaltaTec";
        /// <summary>
        /// Compared case-sensitively against AddToExistingFile in csvOutputToTemplate to decide
        /// whether output is appended.
        /// </summary>
        private const String FILE_ADD_TO_EXISTING_FILE_OPTION_YES = "yes";
        /// <summary>
        /// Data transfer names that trigger the extra status-column step in csvOutputToTemplate.
        /// </summary>
        private const string DETALED_DATA_TRANSFER_NAME = "Populate Detailed Table";
        private const string SUMMARY_DATA_TRANSFER_NAME = "Populate Summary Table";
        public static bool clearLicense()
        {
            // Deletes the subkey from HKLM and then HKCU, with missing keys allowed, then blanks
            // CallHomeValue and CallHomeType and saves. A failure in any step, such as no rights
            // to the machine hive or a subkey that has children, shows a message and returns
            // false, and the steps after it do not run.
            try
            {
                //clear the license key.
                Registry.LocalMachine.DeleteSubKey(IXVOTOR_KEY, false);
                Registry.CurrentUser.DeleteSubKey(IXVOTOR_KEY, false);

                //Also clear the database settings to sets seed database back to unset mode.
                clsDatabaseCollection dbInformation = clsUtility.loadDBInformation();
                dbInformation.CallHomeValue = string.Empty;
                dbInformation.CallHomeType = string.Empty;
                clsUtility.saveDBInformation(dbInformation);

                return true;
            }
            catch (Exception exep)
            {
                MessageBox.Show("Unable to reset license due to " + exep.Message);
                return false;
            }
        }
        private const String TABSPACES = "  ";
        public bool isAnyTableLocked(DbConnection connection, String owner, List<String> tableNameList)
        {
            // Stops at the first locked table; an empty list gives false.
            foreach (String tableName in tableNameList)
            {
                if (isTableLocked(connection, owner, tableName))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks whether the given table is locked. Only Oracle connections are checked;
        /// other connection types always report unlocked.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static bool isTableLocked(System.Data.Common.DbConnection connection, String owner, String tableName)
        {
            DbDataReader reader;
            String query = string.Empty;
            // For Oracle, joins v$locked_object with dba_objects on object_id and reports locked
            // when any row matches the owner and the upper-cased table name. The owner is compared
            // exactly as given, so it must already match the stored case. Other connection types
            // report unlocked without running a query.
            if (connection is System.Data.OracleClient.OracleConnection)
            {
                query = "select a.session_id,a.oracle_username, a.os_user_name, b.owner OBJECT_OWNER, b.object_name,b.object_type,a.locked_mode " +
                " from (select object_id, SESSION_ID, ORACLE_USERNAME, OS_USER_NAME, LOCKED_MODE from v$locked_object) a," +
                " (select object_id, owner, object_name,object_type from dba_objects) b" +
                " where a.object_id=b.object_id and b.owner = '" + EscapeSqlLiteral(owner) + "' and  b.object_name = '" + EscapeSqlLiteral(tableName.ToUpper()) + "'";
                reader = BeaconRCM.DatabaseUtility.ExecuteQuery(query, (System.Data.OracleClient.OracleConnection)connection);
            }
            else if (connection is System.Data.SqlClient.SqlConnection)
            {
                return false;
            }
            else
            {
                return false;
            }
            if (reader.HasRows)
            {
                reader.Close();
                return true;
            }
            else
            {
                reader.Close();
                return false;
            }
        }
    }
}
