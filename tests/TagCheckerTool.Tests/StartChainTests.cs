using System;
using System.Collections;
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
