/*
 * Runs a database connection dialog. Clicking one of three presets fills the provider, user ID,
 * password, data source and archive path fields and enables Okay. Okay then works in stages.
 * Outside standalone it first proves write access to the archive folder. It then builds an Oracle
 * connection string from the user ID, password and data source, and stores it in
 * Program.sConnectionString and the static con. Finally it opens the connection and reports
 * progress and elapsed time through Program.main. A local stage number chooses which error message
 * a failure produces.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.OracleClient;


namespace TagCheckerTool
{
    /// <summary>
    /// Connection dialog. Selecting a radio option fills the fields and enables Okay; a successful
    /// Okay leaves the open connection in the static con and hides the form rather than closing it.
    /// </summary>
    public class frmConnect : Form
    {
        /// <summary>
        /// Set on every Okay from the data source text, or from the user ID when the data source is
        /// empty, so it is never left blank just because standalone has no data source.
        /// </summary>
        public static string strDatabaseName;                   // = "";
        /// <summary>
        /// Shared by the rest of the program; it is replaced on each Okay, and a failed Open still
        /// leaves the unopened connection object here.
        /// </summary>
        public static OracleConnection con = null;
        //
        public string strSpecsheetArchiveFilePath;

        /// <summary>
        /// These two times bracket the connect attempt, and their difference is the figure printed
        /// after "connected in".
        /// </summary>
        private DateTime dateStartTime;
        private DateTime dateEndTime;

        private RadioButton optDevelopment;
        private Button cmdCancel;
        private RadioButton optProduction;
        private RadioButton optStandAlone;
        private GroupBox Frame1;
        private TextBox txtSpecsheetArchiveFilePath;
        private Button cmdOkay;
        private TextBox txtProvider;
        private TextBox txtUserID;
        private TextBox txtPassword;
        private TextBox txtDataSource;
        private Label Label5;
        private Label lblOther;
        private Label Label4;
        private Label Label1;
        private Label Label2;
        private Label Label3;
        private Label lblDataSource;

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public frmConnect()
        {
            // The layout leaves cmdOkay disabled and lblOther hidden, so nothing can be submitted
            // until a preset's Click handler has run.
            InitializeComponent();
        }

        //
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three radio buttons are added to the form itself, not to Frame1, so they form one
        /// mutually exclusive group. Only their Click events are wired, so the fields change only
        /// when a click is raised.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConnect));
            this.Label5 = new System.Windows.Forms.Label();
            this.txtSpecsheetArchiveFilePath = new System.Windows.Forms.TextBox();
            this.optDevelopment = new System.Windows.Forms.RadioButton();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lblOther = new System.Windows.Forms.Label();
            this.optProduction = new System.Windows.Forms.RadioButton();
            this.optStandAlone = new System.Windows.Forms.RadioButton();
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this.cmdOkay = new System.Windows.Forms.Button();
            this.Label4 = new System.Windows.Forms.Label();
            this.txtProvider = new System.Windows.Forms.TextBox();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtDataSource = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.lblDataSource = new System.Windows.Forms.Label();
            this.Frame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // optDevelopment
            // 
            this.optDevelopment.BackColor = System.Drawing.SystemColors.Control;
            this.optDevelopment.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optDevelopment.Location = new System.Drawing.Point(65, 140);
            this.optDevelopment.Name = "optDevelopment";
            this.optDevelopment.Size = new System.Drawing.Size(106, 33);
            this.optDevelopment.TabIndex = 17;
            this.optDevelopment.Text = "Development";
            this.optDevelopment.UseVisualStyleBackColor = false;
            this.optDevelopment.Click += new System.EventHandler(this.optDevelopment_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancel.Location = new System.Drawing.Point(299, 324);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(98, 33);
            this.cmdCancel.TabIndex = 14;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = false;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // optProduction
            // 
            this.optProduction.BackColor = System.Drawing.SystemColors.Control;
            this.optProduction.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optProduction.Location = new System.Drawing.Point(65, 107);
            this.optProduction.Name = "optProduction";
            this.optProduction.Size = new System.Drawing.Size(82, 33);
            this.optProduction.TabIndex = 6;
            this.optProduction.Text = "Production";
            this.optProduction.UseVisualStyleBackColor = false;
            this.optProduction.Click += new System.EventHandler(this.optProduction_Click);
            // 
            // optStandAlone
            // 
            this.optStandAlone.BackColor = System.Drawing.SystemColors.Control;
            this.optStandAlone.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optStandAlone.Location = new System.Drawing.Point(65, 172);
            this.optStandAlone.Name = "optStandAlone";
            this.optStandAlone.Size = new System.Drawing.Size(82, 33);
            this.optStandAlone.TabIndex = 5;
            this.optStandAlone.Text = "Standalone";
            this.optStandAlone.UseVisualStyleBackColor = false;
            this.optStandAlone.Click += new System.EventHandler(this.optStandAlone_Click);
            // 
            // Frame1
            // 
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.txtSpecsheetArchiveFilePath);
            this.Frame1.Controls.Add(this.cmdOkay);
            this.Frame1.Controls.Add(this.txtProvider);
            this.Frame1.Controls.Add(this.txtUserID);
            this.Frame1.Controls.Add(this.txtPassword);
            this.Frame1.Controls.Add(this.txtDataSource);
            this.Frame1.Controls.Add(this.Label5);
            this.Frame1.Controls.Add(this.lblOther);
            this.Frame1.Controls.Add(this.Label4);
            this.Frame1.Controls.Add(this.Label1);
            this.Frame1.Controls.Add(this.Label2);
            this.Frame1.Controls.Add(this.Label3);
            this.Frame1.Controls.Add(this.lblDataSource);
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(32, 32);
            this.Frame1.Name = "Frame1";
            this.Frame1.Size = new System.Drawing.Size(1037, 381);
            this.Frame1.TabIndex = 7;
            this.Frame1.TabStop = false;
            this.Frame1.Text = "Database";
            // 
            // txtSpecsheetArchiveFilePath
            // 
            this.txtSpecsheetArchiveFilePath.BackColor = System.Drawing.SystemColors.Window;
            this.txtSpecsheetArchiveFilePath.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSpecsheetArchiveFilePath.Location = new System.Drawing.Point(162, 243);
            this.txtSpecsheetArchiveFilePath.Name = "txtSpecsheetArchiveFilePath";
            this.txtSpecsheetArchiveFilePath.Size = new System.Drawing.Size(284, 20);
            this.txtSpecsheetArchiveFilePath.TabIndex = 15;
            // 
            // cmdOkay
            // 
            this.cmdOkay.BackColor = System.Drawing.SystemColors.Control;
            this.cmdOkay.Enabled = false;
            this.cmdOkay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdOkay.Location = new System.Drawing.Point(146, 291);
            this.cmdOkay.Name = "cmdOkay";
            this.cmdOkay.Size = new System.Drawing.Size(98, 33);
            this.cmdOkay.TabIndex = 4;
            this.cmdOkay.Text = "Okay";
            this.cmdOkay.UseVisualStyleBackColor = false;
            this.cmdOkay.Click += new System.EventHandler(this.cmdOkay_Click);
            // 
            // txtProvider
            // 
            this.txtProvider.BackColor = System.Drawing.SystemColors.Window;
            this.txtProvider.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtProvider.Location = new System.Drawing.Point(235, 81);
            this.txtProvider.Name = "txtProvider";
            this.txtProvider.Size = new System.Drawing.Size(130, 20);
            this.txtProvider.TabIndex = 0;
            this.txtProvider.Click += new System.EventHandler(this.txtProvider_Click);
            // 
            // txtUserID
            // 
            this.txtUserID.BackColor = System.Drawing.SystemColors.Window;
            this.txtUserID.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtUserID.Location = new System.Drawing.Point(235, 146);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new System.Drawing.Size(130, 20);
            this.txtUserID.TabIndex = 2;
            // 
            // txtPassword
            // 
            this.txtPassword.BackColor = System.Drawing.SystemColors.Window;
            this.txtPassword.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPassword.Location = new System.Drawing.Point(235, 178);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(130, 20);
            this.txtPassword.TabIndex = 3;
            // 
            // txtDataSource
            // 
            this.txtDataSource.BackColor = System.Drawing.SystemColors.Window;
            this.txtDataSource.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDataSource.Location = new System.Drawing.Point(235, 113);
            this.txtDataSource.Name = "txtDataSource";
            this.txtDataSource.Size = new System.Drawing.Size(761, 20);
            this.txtDataSource.TabIndex = 1;
            // 
            // Label5
            // 
            this.Label5.BackColor = System.Drawing.SystemColors.Control;
            this.Label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label5.Location = new System.Drawing.Point(16, 248);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(139, 17);
            this.Label5.TabIndex = 16;
            this.Label5.Text = "Specsheet archive file path:";
            this.Label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOther
            // 
            this.lblOther.BackColor = System.Drawing.SystemColors.Control;
            this.lblOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblOther.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblOther.Location = new System.Drawing.Point(16, 340);
            this.lblOther.Name = "lblOther";
            this.lblOther.Size = new System.Drawing.Size(494, 17);
            this.lblOther.TabIndex = 13;
            this.lblOther.Text = "For Other databases you must fill in the four data fields above as required.";
            this.lblOther.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblOther.Visible = false;
            // 
            // Label4
            // 
            this.Label4.BackColor = System.Drawing.SystemColors.Control;
            this.Label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label4.Location = new System.Drawing.Point(16, 32);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(422, 25);
            this.Label4.TabIndex = 12;
            this.Label4.Text = "Choose the database to connect to:";
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Location = new System.Drawing.Point(146, 85);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(82, 17);
            this.Label1.TabIndex = 11;
            this.Label1.Text = "Provider:";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Label2
            // 
            this.Label2.BackColor = System.Drawing.SystemColors.Control;
            this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label2.Location = new System.Drawing.Point(146, 150);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(82, 17);
            this.Label2.TabIndex = 10;
            this.Label2.Text = "User ID:";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.SystemColors.Control;
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label3.Location = new System.Drawing.Point(146, 182);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(82, 17);
            this.Label3.TabIndex = 9;
            this.Label3.Text = "Password:";
            this.Label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDataSource
            // 
            this.lblDataSource.BackColor = System.Drawing.SystemColors.Control;
            this.lblDataSource.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDataSource.Location = new System.Drawing.Point(146, 117);
            this.lblDataSource.Name = "lblDataSource";
            this.lblDataSource.Size = new System.Drawing.Size(82, 17);
            this.lblDataSource.TabIndex = 8;
            this.lblDataSource.Text = "DataSource:";
            this.lblDataSource.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // frmConnect
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1107, 429);
            this.Controls.Add(this.optDevelopment);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.optProduction);
            this.Controls.Add(this.optStandAlone);
            this.Controls.Add(this.Frame1);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmConnect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Beacon - Connect to Database";
            this.Deactivate += new System.EventHandler(this.frmConnect_Deactivate);
            this.Frame1.ResumeLayout(false);
            this.Frame1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Cancel leaves con, strDatabaseName and the archive path untouched, so a connection made
        /// earlier stays in use.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// The nfileaccess value records which step was running when an exception fires, so the
        /// catch block can choose the message; each step resets it to 0 once it succeeds.
        /// </summary>
        private void cmdOkay_Click(object sender, EventArgs e)
        {
            ///  connect to the database, if stand alone then get the sample one 
            int nfileaccess = 0;
            string connect, sSpecPath, s1, f1, f2;
            try
            {

                // The connect string is also set further down, so this only gives it a value
                // before any step can throw.
                connect = "";

                // 7/23/2013 proper syntax for connection string
                // 10/4/2013 this is a temporary hack to replace the DT tool datasheet structure. Now i think it works because the path is good.

                if (!optStandAlone.Checked)
                {
                    // Stage 1: the archive-folder write test. A failure here exits the whole
                    // application.
                    nfileaccess = 1;
                    //
                    sSpecPath = txtSpecsheetArchiveFilePath.Text;
                    // Only one separator is added, so "J:\dir\" and "J:\dir" both give
                    // "J:\dir\abcdef123456.txt".
                    if (sSpecPath.EndsWith("\\")) s1 = sSpecPath + "abcdef123456.txt";         // don't allow double "\\\\" in path
                    else s1 = sSpecPath + "\\abcdef123456.txt";
                    // Creating, closing and deleting a probe file proves write access; any failure
                    // throws and is reported as an unmapped drive.
                    Microsoft.VisualBasic.FileSystem.FileOpen(1, s1, Microsoft.VisualBasic.OpenMode.Output, Microsoft.VisualBasic.OpenAccess.Default, Microsoft.VisualBasic.OpenShare.Default, -1);
                    Microsoft.VisualBasic.FileSystem.FileClose(1);
                    Microsoft.VisualBasic.FileSystem.Kill(s1);
                    nfileaccess = 0;
                }

                // The status is written before strDatabaseName is updated, so a throw here is
                // reported by the stage 0 branch.
                Program.main.Status("CONN:");

                if (txtDataSource.Text != "") strDatabaseName = txtDataSource.Text;
                else strDatabaseName = txtUserID.Text;

                //  had to ugly this to let frmTags reset
                con = null;
                // Because con was just cleared, a throw in stage 2 leaves it null.
                string fn = "frmTags";
                // FormIsLoaded always returns false, so this Reset never runs.
                if (FormIsLoaded(ref fn)) Program.main.dlgTags.Reset();
                // Stage 2: building the connection string and OracleConnection; bad syntax throws
                // here, before any network attempt.
                nfileaccess = 2;
                // Values are joined unquoted. For example, user "u", password "p" and data source
                // "NTLD" give "User ID=u;Password=p;Data Source=NTLD". A full descriptor in the
                // data source goes in exactly as typed.
                connect = "User ID=" + txtUserID.Text + ";Password=" + txtPassword.Text + ";Data Source=" + txtDataSource.Text;

                // This is set before the open is tried, so the program keeps the new string even
                // when stage 3 fails.
                Program.sConnectionString = connect;

                con = new OracleConnection(Program.sConnectionString);

                nfileaccess = 0;

                // The start time is taken before the status text is appended, so the reported time
                // includes that output as well as the open.
                dateStartTime = System.DateTime.Now;
                Program.main.Append("Opening a connection to ");
                // NTLV/NTLD are matched by substring, so the production descriptor, which holds
                // SID=NTLV, prints as the short name.
                if (strDatabaseName.IndexOf("NTLV") >= 0)
                {
                    Program.main.Append("NTLV...");
                }
                else if (strDatabaseName.IndexOf("NTLD") >= 0)
                {
                       Program.main.Append("NTLD....");
                }
                else
                {
                    // Any other name is shown in upper case; in standalone this is the user ID,
                    // because the data source is empty.
                    Program.main.Append(strDatabaseName.ToUpper() + "....");
                }

                // Stage 3: the actual network open. The cursor reset is repeated in the catch
                // because Open may throw before the next line.
                nfileaccess = 3;
                Cursor = Cursors.WaitCursor;
                con.Open();
                Cursor = Cursors.Default;

                nfileaccess = 0;
                dateEndTime = System.DateTime.Now;

                // The path is saved only after a successful open, so a failed attempt keeps the
                // earlier value. Standalone saves "C:\".
                strSpecsheetArchiveFilePath = txtSpecsheetArchiveFilePath.Text;
                // Elapsed wall-clock time with three decimals, e.g. a 1.2345 s open prints
                // "1.235".
                Program.main.Append("connected in " + (dateEndTime - dateStartTime).TotalSeconds.ToString("0.000") + " seconds.");
                this.Hide();
                // This return skips the catch, so a success adds no error text.
                return;

            }

            catch (Exception e1)
            {
                // The stage number is read as it stood when the throw happened, because each step
                // resets it to 0 only after the step completes.
                switch (nfileaccess)
                {
                    // Application.Exit ends the message loop only after this handler returns, so
                    // the return below still runs.
                    case 1:
                        {
                            MessageBox.Show("You don't have J: drive mapped as 'INtools' on \\\\FILESRV01, and you must to use the program.  Map this drive and try again.", "Drive Not Mapped", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Application.Exit();

                            break;
                        }
                    case 2:
                        {


                            string s = e1.ToString();
                            // This message does not include the exception text, so a bad field
                            // shows only this generic line.
                            Program.main.Append("failed to connect.  The connection information provided in the 'Connect to Database' form isn't valid.");
                            this.Hide();
                            break;

                        }
                    case 3:
                        {
                            Cursor = Cursors.Default;
                            // Reads the VB Err object, not e1; an empty description gives the
                            // shorter message.
                            string errorMsg = Microsoft.VisualBasic.Information.Err().Description;
                            string errString;
                            if (!String.IsNullOrEmpty(errorMsg))
                                errString = "failed to connect.  Oracle reports " + errorMsg;
                            else errString = "failed to connect.";
                            // Stages 2 and 3 both hide the form after reporting, just as a success
                            // does, so the user must reopen the dialog to try again.
                            Program.main.Append(errString);
                            this.Hide();
                            break;
                        }
                    case 0:
                    // Stage 0 means a failure outside a tracked step, such as the status calls.
                    default:
                        // Unlike stages 1 to 3, this branch neither hides the form nor exits, so
                        // the dialog stays open with its fields as entered.
                        Program.main.Append("Error: " + e1.Message);
                        break;

                }
                // Every branch ends here without rethrowing, so no exception leaves the click
                // handler.
                return;
            }

        }

        private bool FormIsLoaded(ref string strFormName)
        {
            //  is this form loaded
            bool frmisLoaded = false;
            Form f = new Form();
            frmisLoaded = false;
            return frmisLoaded;
        }

        /// <summary>
        /// Development uses a short alias as the data source. That alias makes the status line
        /// print the NTLD form.
        /// </summary>
        private void optDevelopment_Click(object sender, EventArgs e)
        {
            lblOther.Visible = false;
            txtDataSource.Text = "NTLD";
            txtProvider.Text = "msdaora";
            txtUserID.Text = "dbuser1";
            txtPassword.Text = "<password>";
            cmdOkay.Enabled = true;
            txtSpecsheetArchiveFilePath.Text = "J:\\Report_Archive\\datasheet\\";

        }

        /// <summary>
        /// Production puts a full descriptor in the data source. Because the descriptor contains
        /// NTLV, the status line prints NTLV instead of the whole descriptor.
        /// </summary>
        private void optProduction_Click(object sender, EventArgs e)
        {
            lblOther.Visible = false;
            txtDataSource.Text = "(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(Host=oradb01.example)(Port=1521)))(CONNECT_DATA=(SID=NTLV)))";
            txtProvider.Text = "msdaora";
            txtUserID.Text = "dbuser1";
            txtPassword.Text = "<password>";
            cmdOkay.Enabled = true;
            txtSpecsheetArchiveFilePath.Text = "J:\\Report_Archive\\datasheet\\";

        }
        /// <summary>
        /// Standalone leaves the data source empty. strDatabaseName therefore falls back to the
        /// user ID, and the connection string ends with "Data Source=". Because this option is
        /// checked, Okay also skips the archive write test.
        /// </summary>
        private void optStandAlone_Click(object sender, EventArgs e)
        {
            lblOther.Visible = false;
            txtDataSource.Text = "";
            txtProvider.Text = "msdaora";
            txtUserID.Text = "mergetest";
            txtPassword.Text = "<password>";
            cmdOkay.Enabled = true;
            txtSpecsheetArchiveFilePath.Text = "J:\\Report_Archive\\datasheet\\";
            // Overwrites the line above, so standalone always uses C:\ for the write test.
            txtSpecsheetArchiveFilePath.Text = "C:\\";
        }

        private void txtProvider_Click(object sender, EventArgs e)
        {

        }

        private void frmConnect_Deactivate(object sender, EventArgs e)
        {
            bool blnshutdown = true;
        }
    }
}
