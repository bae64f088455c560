using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BeaconRCM;
using NUnit.Framework;
using TagCheckerTool;

namespace TagCheckerTool.Tests
{
    /// <summary>
    /// The program's start: Program.initializeBeacon, LoginForm identifying the user in RCM, and
    /// frmMain checking the RCM tables, triggers and sequences before building its pages. Needs the
    /// stand-in databases (stubs/setup-databases.sh); the form test needs a display (xvfb-run).
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class StartChainTests
    {
        [OneTimeSetUp]
        public void UseProgramFolder()
        {
            Pages.UseProgramFolder();
            Program.initializeBeacon();
        }

        [TearDown]
        public void NewSplashFormForTheNextStart()
        {
            // The program starts once a process, and shows its splash form once.
            typeof(SplashForm).GetField("sf", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        [Test]
        [Timeout(120000)] // a failed start-up check would wait on a message box
        public void Start_ReachesMainFormWithEveryPage()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                Assert.Ignore("needs a display: run under xvfb-run");
            }

            Program.loginForm = new LoginForm();
            try
            {
                // Application.Run makes the main form visible; that starts the program.
                Program.loginForm.Show();

                Assert.IsNotNull(LoginForm.CurrentUser);
                Assert.Greater(LoginForm.CurrentUser.ID, 0);
                Assert.AreEqual(Environment.UserName.ToUpper(), LoginForm.CurrentUser.Username.ToUpper());
                Assert.IsFalse(Program.loginForm.Visible, "the login form stays hidden");
                Assert.IsNotNull(Program.main);
                Assert.IsTrue(Program.main.Visible);
                // One page per module, each holding its control (LoopReservation first).
                Assert.AreEqual(14, Program.main.BeaconModuleTabControl.TabPages.Count);
                foreach (TabPage page in Program.main.BeaconModuleTabControl.TabPages)
                {
                    Assert.AreEqual(1, page.Controls.Count);
                }
                Assert.IsInstanceOf<LoopReservationUserControl>(Program.main.BeaconModuleTabControl.TabPages[0].Controls[0]);
            }
            finally
            {
                if (Program.main != null)
                {
                    Program.main.Dispose();
                    Program.main = null;
                }
                Program.loginForm.Dispose();
            }
        }

        [Test]
        [Timeout(120000)]
        public void Start_WithAFailedStartupCheck_EndsAfterItsMessage()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                Assert.Ignore("needs a display: run under xvfb-run");
            }

            // frmMain closes itself on a failed check (here the company profile is missing), as on a missing RCM table.
            File.Move("CompanyProfile.xml", "CompanyProfile.xml.hidden");
            Program.loginForm = new LoginForm();
            try
            {
                using (Pages.Dialogs dialogs = new Pages.Dialogs())
                {
                    // A quit that an earlier start's splash thread posted on ending would end the message box at once.
                    Application.DoEvents();
                    Program.loginForm.Show();
                    CollectionAssert.AreEqual(new[] { "Company profile file CompanyProfile.xml missing from directory, closing program" }, dialogs.Shown);
                }
                Assert.IsTrue(Program.main.IsDisposed, "frmMain is closed, not shown");
                Assert.AreEqual(0, Program.main.BeaconModuleTabControl.TabPages.Count, "no pages are built on the closed form");
            }
            finally
            {
                File.Move("CompanyProfile.xml.hidden", "CompanyProfile.xml");
                Program.main = null;
                Program.loginForm.Dispose();
            }
        }

        [Test]
        [Timeout(120000)]
        public void Start_WithAPageThatFailsToLoad_EndsAfterItsMessage()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                Assert.Ignore("needs a display: run under xvfb-run");
            }

            // MELRADEX does not answer (nothing listens on port 1): the checks pass, the Revision page fails to load.
            ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo().Port = 1;
            DatabaseUtility.CloseMELRADEXConnection();
            Program.loginForm = new LoginForm();
            try
            {
                using (Pages.Dialogs dialogs = new Pages.Dialogs())
                {
                    Application.DoEvents();
                    Program.loginForm.Show();
                    CollectionAssert.AreEqual(new[] { "Beacon has encountered an error.\nPlease contact Administrator." }, dialogs.Shown);
                }
                Assert.IsTrue(Program.main.IsDisposed, "frmMain is closed, not shown without its pages");
            }
            finally
            {
                ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo(true);
                DatabaseUtility.CloseMELRADEXConnection();
                Program.main = null;
                Program.loginForm.Dispose();
            }
        }

        [Test]
        public void StartupValidation_FindsEveryProgramObjectAndReportsAMissingOne()
        {
            ArrayList tables = new ArrayList(Enum.GetNames(typeof(Program.TableNames)));
            tables.Add("NO_SUCH_TABLE");
            ArrayList triggers = new ArrayList(Enum.GetNames(typeof(Program.TriggerNames)));
            ArrayList sequences = new ArrayList(Enum.GetNames(typeof(Program.SequenceNames)));

            System.Data.Common.DbConnection connection = DatabaseUtility.ConnectToRCM();

            CollectionAssert.AreEqual(new[] { "NO_SUCH_TABLE" }, ValteRen.clsStartupValidation.ValidateTables(tables, connection));
            CollectionAssert.IsEmpty(ValteRen.clsStartupValidation.ValidateTriggers(triggers, connection));
            CollectionAssert.IsEmpty(ValteRen.clsStartupValidation.ValidateSequences(sequences, connection));
        }

        [Test]
        public void IdentifyUser_AddsANewUserOnceThenFindsIt()
        {
            string name = "tct" + Guid.NewGuid().ToString("N").Substring(0, 10);
            try
            {
                User added = LoginForm.IdentifyUser(name);
                User found = LoginForm.IdentifyUser(name);

                Assert.Greater(added.ID, 0);
                Assert.AreEqual(added.ID, found.ID);
                Assert.AreEqual(name, found.Username);
            }
            finally
            {
                DatabaseUtility.DeleteUser(name);
                // Adding the user added its MELRADEX user name too.
                MadeUpRows.Run(DatabaseUtility.ConnectToRCM(), "DELETE FROM melradex_user WHERE in_user_name = :p0", name);
            }
        }
    }
}
