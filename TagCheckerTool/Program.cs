/*
 * Starts the application: it sets the database makes and location on DatabaseUtility, then runs
 * the login form as the main message loop. Program also holds static state that any part of the
 * application can read and change, such as the connection string, the main and login forms and two
 * flags.
 */
using System;
using System.Windows.Forms;
using BeaconRCM;

namespace TagCheckerTool
{
  public static class Program
  {

    /// <summary>
    /// Starts empty, and nothing in this file sets it.
    /// </summary>
    public static string sConnectionString = "";
    public static frmMain main = null;
    public static LoginForm loginForm = null;
    public static bool isProcessRunning = false;
    public static bool forZaldavio = false;

    public enum SequenceNames
    {
      SEQBEACONUSER,
      SEQCONFIGURATION,
      SEQLOOP,
      SEQLOOPREVISION,
      SEQSPIUSER,
      SEQTAG,
      SEQTAGREVISION,
      SEQUSERGROUP,
      SEQCONTACT,
      SEQEQUIPMENT_CODE,
      SEQPANEL,
      SEQPROJECT_INFORMATION,
      SEQSTRIP,
      SEQSTRIPREVISION
    }
    public enum TableNames
    {
      BEACON_RCM_USER,
      CONFIGURATION,
      LOOP,
      LOOP_REVISION,
      MELRADEX_USER,
      TAG,
      TAG_REVISION,
      USER_GROUP,
      CONTACT,
      EQUIPMENT_CODE,
      PANEL,
      PROJECT_INFO_CONTACT_RELATION,
      PROJECT_INFORMATION,
      STRIP,
      STRIP_REVISION
    }
    public enum TriggerNames
    {
      LOOPINSERT,
      TAGINSERT,
      LOOPREVISIONINSERT,
      TAGREVISIONINSERT,
      SPIUSERINSERT,
      BEACONUSERINSERT,
      USERGROUPINSERT,
      CONFIGURATIONINSERT,
      CONTACTINSERT,
      EQUIPMENT_CODEINSERT,
      PANELINSERT,
      PROJECT_INFORMATIONINSERT,
      STRIPINSERT,
      STRIPREVISIONINSERT
    }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
      // SetCompatibleTextRenderingDefault must run before any window is created, or WinForms
      // throws, so both calls come first.
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      //Database utility initialization
      initializeBeacon();
      //Show the login screen first
      loginForm = new LoginForm();
      // Application.Run returns when this form closes, so closing the login form ends the program.
      Application.Run(loginForm);
    }

    /// <summary>
    /// Initialization for the BeaconRCM and BeaconRCM.Database namespace.
    /// </summary>
    public static void initializeBeacon()
    {
      // Both the RCM and MELRADEX connections are set to Oracle, but only the MELRADEX one gets a
      // location here.
      DatabaseUtility.RCM_Make = DatabaseUtilityConstant.DatabaseMake.Oracle;
      DatabaseUtility.MELRADEXDatabaseLocation = "zaldavioTraining"; //Training only
      DatabaseUtility.MELRADEX_Make = DatabaseUtilityConstant.DatabaseMake.Oracle;
    }
  }
}
