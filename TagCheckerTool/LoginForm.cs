using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BeaconRCM;

namespace TagCheckerTool
{
    /// <summary>
    /// The program's main form. Users no longer log in: the person running the program is looked
    /// up in RCM by the Windows user name (and added there when new) and kept in CurrentUser.
    /// Then frmMain is created and shown; this form stays hidden while it is open, and closing
    /// frmMain ends the program.
    /// </summary>
    public class LoginForm : Form
    {
        private static User currentUser = null;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set once the main form has been started, so the form is never shown again.
        /// </summary>
        private bool started = false;

        public LoginForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The RCM user running the program; null until the user has been identified.
        /// </summary>
        public static User CurrentUser
        {
            get { return currentUser; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 80);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LoginForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Beacon";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Application.Run makes this form visible once; instead of showing it, the user is
        /// identified and frmMain is started, and this form stays hidden.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (value && !started)
            {
                started = true;
                // Mono's message loop only runs Windows Forms timers once the main form's window
                // has been shown, so it is shown and hidden again at once.
                base.SetVisibleCore(true);
                base.SetVisibleCore(false);
                StartMain();
                return;
            }
            base.SetVisibleCore(false);
        }

        private void StartMain()
        {
            try
            {
                currentUser = IdentifyUser(Environment.UserName);
                BeaconLogger.post("LoginForm::StartMain - user " + currentUser.Username + " (ID " + currentUser.ID + ")");
            }
            catch (Exception e)
            {
                BeaconLogger.post("LoginForm::StartMain - " + e.Message);
                MessageBox.Show("Beacon could not identify you in the RCM database.\n" + e.Message, "Beacon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }

            // The Specsheet Archive path is read here, as the help text says.
            try
            {
                frmMain.strSpecsheetArchiveFilePath = ConfigurationUtility.GetArchiveFilePath();
            }
            catch (Exception e)
            {
                BeaconLogger.post("LoginForm::StartMain - no archive file path: " + e.Message);
            }

            Program.main = new frmMain();
            if (Program.main.IsDisposed)
                Application.Exit();
            else
                Program.main.Show();
        }

        /// <summary>
        /// Returns the RCM user with this user name, adding it first when RCM does not have it.
        /// </summary>
        public static User IdentifyUser(string userName)
        {
            User user = null;
            try
            {
                user = DatabaseUtility.GetUser(userName);
            }
            catch (Exception)
            {
                // Not found: the user is new to RCM.
                user = null;
            }

            if (user == null)
            {
                User newUser = new User();
                newUser.Username = userName;
                newUser.Password = string.Empty;
                newUser.FirstName = string.Empty;
                newUser.LastName = string.Empty;
                newUser.Email = string.Empty;
                DatabaseUtility.AddUser(ref newUser);
                user = DatabaseUtility.GetUser(newUser.Username);
            }
            return user;
        }
    }
}
