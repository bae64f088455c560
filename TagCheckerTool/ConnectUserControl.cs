/*
 * Lets the user pick a preset database (production, development or standalone) or type connection
 * details, then builds an Oracle connection from them and opens it into the static con field.
 * Choosing a radio button fills the text boxes and enables Connect. Clicking Connect reads the
 * user ID, password and data source boxes, stores the string in Program.sConnectionString, opens
 * the connection and reports progress and timing through Program.main. Exceptions are caught in
 * the click handler and turned into a log message chosen by the step that was running when it
 * failed.
 */
using System;
using System.Windows.Forms;
using System.Data.OracleClient;

namespace TagCheckerTool
{
  public class ConnectUserControl : BaseUserControl
  {

    #region Windows Form Designer generated code

    /// <summary>
    /// Releases the designer container only when called with disposing true, not from a finalizer,
    /// then lets the base class dispose the child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    //Required by the Windows Form Designer
    private System.ComponentModel.IContainer components = null;
    private RadioButton optDevelopment;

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
		
		#endregion
		#region Public Interface
		/// <summary>
		/// Set on each Connect click to the data source text, or to the user ID when that box is
		/// empty; public and static, so it can be read elsewhere as the name of the last database
		/// tried.
		/// </summary>
		public static string strDatabaseName;
    /// <summary>
    /// Static, so the last opened connection is shared by every instance and by other screens.
    /// </summary>
    public static OracleConnection con = null;
		public string strSpecsheetArchiveFilePath;
		public ConnectUserControl()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// Fill docking makes the control take the whole area of its parent.
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			PopulateControl();

		}
		
		
		public void PopulateControl()
		{
		}
		
		#endregion
		#region Control Events

    /// <summary>
    /// Taken before the log line starts and after Open returns; their difference is the connect
    /// time that gets reported.
    /// </summary>
    DateTime dateStartTime;
    DateTime dateEndTime;

		private void cmdOkay_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// nTemp marks the step in progress so the catch block can choose a message: 2 while
			// building the connection, 3 while opening it, 0 otherwise. Case 1 is never set in
			// this method.
			int nTemp = 0;
			try
			{
				string sNewConnect = "";
				Program.main.Status("CONN:");
				
				// With an empty data source, as in standalone mode, the user ID is used as the
				// name shown in the log.
				if(txtDataSource.Text != "") 
					strDatabaseName = txtDataSource.Text; 
				else
					strDatabaseName = txtUserID.Text; 
				
				// Clearing the shared connection first means a failed attempt leaves con null or
				// unopened, not the previous connection.
				con = null;
				
				nTemp = 2;
				// Values are joined as typed, with no quoting: user appuser and data source NTLD
				// give "User ID=appuser;Password=<typed text>;Data Source=NTLD".
				sNewConnect = "User ID=" + txtUserID.Text + ";Password=" + txtPassword.Text + ";Data Source=" + txtDataSource.Text;
				// Stored before the open, so the program-wide string holds the new values even
				// when Open later fails.
				Program.sConnectionString = sNewConnect;
				
				con = new OracleConnection(Program.sConnectionString);
				nTemp = 0;
				
				//'connect to the database...record how long it took.
				dateStartTime = DateTime.Now;
				Program.main.Append("Opening a connection to ");
				
				// IndexOf returns -1 when absent, so adding 1 makes the test true only when the
				// name contains the text.
				if(1 + strDatabaseName.IndexOf("NTLV") > 0) { Program.main.Append("NTLV...");}
				else if(1 + strDatabaseName.IndexOf("NTLD") > 0) {Program.main.Append("NTLD....");}
				else {Program.main.Append(strDatabaseName.ToUpper() + "....");}
				
				nTemp = 3;
				
				
				this.Cursor = Cursors.WaitCursor;
				// Open runs on the UI thread, so the screen stays unresponsive until it returns;
				// the wait cursor shows this.
				con.Open();
				this.Cursor = Cursors.Default;
				
				
				nTemp = 0;
				
				dateEndTime = DateTime.Now;
				// Elapsed time covers only the Open call plus logging, in seconds to three
				// decimals, e.g. 1.234.
				Program.main.Append("connected in " + (dateEndTime - dateStartTime).TotalSeconds.ToString("0.000") + " seconds.");
			}
			catch(Exception ex)
			{
				// Every branch ends in the return below, so a failure leaves con either null or
				// holding the unopened connection created above. Case 0 covers exceptions raised
				// outside the two marked steps, such as the status and log calls.
				switch(nTemp)
				{
					case 0:
						Program.main.Append("Error: " + ex.Message);
						break;
					case 1:
						MessageBox.Show("You don't have J: drive mapped as 'INtools' on \\\\fileserver.example, and you must to use the program.  Map this drive and try again.", "Drive Not Mapped", MessageBoxButtons.OK, MessageBoxIcon.Error);
						Application.Exit();
						break;
					case 2:
						string s = ex.ToString();
						Program.main.Append("failed to connect.  The connection information provided in the 'Connect to Database' form isn't valid.");
						break;
					case 3:
						// The cursor is set back here because an exception in Open skips the reset
						// after it.
						this.Cursor = Cursors.Default;
						if(!string.IsNullOrEmpty(Microsoft.VisualBasic.Information.Err().Description))
						{
							string sTemp = Microsoft.VisualBasic.Information.Err().Description;
							string sError = "failed to connect.  Oracle reports " + sTemp;
							Program.main.Append(sError);
						}
						else
						{
							Program.main.Append("failed to connect.");
						}
						break;
				}
				return;
			}
				
		}
		
		/// <summary>
		/// Each option fills all fields with preset values and enables Connect, which starts
		/// disabled until an option is chosen.
		/// </summary>
		private void optProduction_CheckedChanged(object sender, EventArgs e)
		{
			lblOther.Visible = false;
			// Production supplies a full connect descriptor as the data source. It matches neither
			// name test in the Connect handler, so the log shows the whole descriptor in upper
			// case.
			txtDataSource.Text = "(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(Host=dbhost.example)(Port=1521)))(CONNECT_DATA=(SID=NTLU)))";
			txtProvider.Text = "msdaora";
			txtUserID.Text = "appuser";
			txtPassword.Text = "<password>";
			cmdOkay.Enabled = true;
			// Only production and standalone set a path, and the path box starts hidden.
			txtSpecsheetArchiveFilePath.Text = @"J:\Report_Archive\datasheet\";
		}
		private void optDevelopment_CheckedChanged(object sender, EventArgs e)
		{
			lblOther.Visible = false;
			// With data source NTLD, the second IndexOf test in the Connect handler matches, so
			// the log reads "Opening a connection to NTLD....".
			txtDataSource.Text = "NTLD";
			txtProvider.Text = "msdaora";
			txtUserID.Text = "appuser";
			txtPassword.Text = "<password>";
			cmdOkay.Enabled = true;
			txtSpecsheetArchiveFilePath.Text = "N/A";
		}
		private void optStandAlone_CheckedChanged(object sender, EventArgs e)
		{
			lblOther.Visible = false;
			// An empty data source makes the Connect handler log the user ID, giving
			// "MERGETEST....".
			txtDataSource.Text = "";
			txtProvider.Text = "msdaora";
			txtUserID.Text = "mergetest";
			txtPassword.Text = "<password>";
			cmdOkay.Enabled = true;
			txtSpecsheetArchiveFilePath.Text = @"J:\Report_Archive\datasheet\";
			// This second assignment overrides the one above, so standalone always ends with C:\.
			txtSpecsheetArchiveFilePath.Text = @"C:\";
		}
		
		
		
		#endregion
		#region Component Designer generated code
		
		
		
		/// <summary>
		/// Builds the controls and wires the three option handlers and the Connect click before any
		/// layout runs. Connect starts disabled, and the archive path box and its label start
		/// hidden.
		/// </summary>
		private void InitializeComponent()
		{
			optDevelopment = new RadioButton();
			optDevelopment.CheckedChanged += new EventHandler(optDevelopment_CheckedChanged);
			optProduction = new RadioButton();
			optProduction.CheckedChanged += new EventHandler(optProduction_CheckedChanged);
			optStandAlone = new RadioButton();
			optStandAlone.CheckedChanged += new EventHandler(optStandAlone_CheckedChanged);
			Frame1 = new GroupBox();
			txtSpecsheetArchiveFilePath = new TextBox();
			cmdOkay = new Button();
			cmdOkay.Click += new EventHandler(cmdOkay_Click);
			txtProvider = new TextBox();
			txtUserID = new TextBox();
			txtPassword = new TextBox();
			txtDataSource = new TextBox();
			
			Label5 = new Label();
			lblOther = new Label();
			Label4 = new Label();
			Label1 = new Label();
			Label2 = new Label();
			Label3 = new Label();
			lblDataSource = new Label();
			Frame1.SuspendLayout();
			SuspendLayout();
			//
			//'optDevelopment
			//
			optDevelopment.BackColor = System.Drawing.SystemColors.Control;
			optDevelopment.ForeColor = System.Drawing.SystemColors.ControlText;
			optDevelopment.Location = new System.Drawing.Point(248, 48);
			optDevelopment.Name = "optDevelopment";
			optDevelopment.Size = new System.Drawing.Size(106, 33);
			optDevelopment.TabIndex = 22;
			optDevelopment.Text = "Development";
			optDevelopment.UseVisualStyleBackColor = false;
			//
			//'optProduction
			//
			optProduction.BackColor = System.Drawing.SystemColors.Control;
			optProduction.ForeColor = System.Drawing.SystemColors.ControlText;
			optProduction.Location = new System.Drawing.Point(160, 48);
			optProduction.Name = "optProduction";
			optProduction.Size = new System.Drawing.Size(82, 33);
			optProduction.TabIndex = 19;
			optProduction.Text = "Production";
			optProduction.UseVisualStyleBackColor = false;
			//
			//'optStandAlone
			//
			optStandAlone.BackColor = System.Drawing.SystemColors.Control;
			optStandAlone.ForeColor = System.Drawing.SystemColors.ControlText;
			optStandAlone.Location = new System.Drawing.Point(342, 48);
			optStandAlone.Name = "optStandAlone";
			optStandAlone.Size = new System.Drawing.Size(82, 33);
			optStandAlone.TabIndex = 18;
			optStandAlone.Text = "Standalone";
			optStandAlone.UseVisualStyleBackColor = false;
			//
			//'Frame1
			//
			Frame1.BackColor = System.Drawing.SystemColors.Control;
			Frame1.Controls.Add(optStandAlone);
			Frame1.Controls.Add(optDevelopment);
			Frame1.Controls.Add(txtSpecsheetArchiveFilePath);
			Frame1.Controls.Add(optProduction);
			Frame1.Controls.Add(cmdOkay);
			Frame1.Controls.Add(txtProvider);
			Frame1.Controls.Add(txtUserID);
			Frame1.Controls.Add(txtPassword);
			Frame1.Controls.Add(txtDataSource);
			Frame1.Controls.Add(Label5);
			Frame1.Controls.Add(lblOther);
			Frame1.Controls.Add(Label4);
			Frame1.Controls.Add(Label1);
			Frame1.Controls.Add(Label2);
			Frame1.Controls.Add(Label3);
			Frame1.Controls.Add(lblDataSource);
			Frame1.Dock = System.Windows.Forms.DockStyle.Fill;
			Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			Frame1.Location = new System.Drawing.Point(0, 0);
			Frame1.Name = "Frame1";
			Frame1.Size = new System.Drawing.Size(718, 501);
			Frame1.TabIndex = 20;
			Frame1.TabStop = false;
			Frame1.Text = "Database";
			//
			//'txtSpecsheetArchiveFilePath
			//
			txtSpecsheetArchiveFilePath.Anchor = (((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			txtSpecsheetArchiveFilePath.BackColor = System.Drawing.SystemColors.Window;
			txtSpecsheetArchiveFilePath.ForeColor = System.Drawing.SystemColors.WindowText;
			txtSpecsheetArchiveFilePath.Location = new System.Drawing.Point(162, 191);
			txtSpecsheetArchiveFilePath.Name = "txtSpecsheetArchiveFilePath";
			txtSpecsheetArchiveFilePath.Size = new System.Drawing.Size(550, 20);
			txtSpecsheetArchiveFilePath.TabIndex = 15;
			txtSpecsheetArchiveFilePath.Visible = false;
			//
			//'cmdOkay
			//
			cmdOkay.BackColor = System.Drawing.SystemColors.Control;
			cmdOkay.Enabled = false;
			cmdOkay.ForeColor = System.Drawing.SystemColors.ControlText;
			cmdOkay.Location = new System.Drawing.Point(162, 217);
			cmdOkay.Name = "cmdOkay";
			cmdOkay.Size = new System.Drawing.Size(98, 33);
			cmdOkay.TabIndex = 4;
			cmdOkay.Text = "Connect";
			cmdOkay.UseVisualStyleBackColor = false;
			//
			//'txtProvider
			//
			txtProvider.Anchor = (((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			txtProvider.BackColor = System.Drawing.SystemColors.Window;
			txtProvider.ForeColor = System.Drawing.SystemColors.WindowText;
			txtProvider.Location = new System.Drawing.Point(162, 87);
			txtProvider.Name = "txtProvider";
			txtProvider.Size = new System.Drawing.Size(550, 20);
			txtProvider.TabIndex = 0;
			//
			//'txtUserID
			//
			txtUserID.Anchor = (((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			txtUserID.BackColor = System.Drawing.SystemColors.Window;
			txtUserID.ForeColor = System.Drawing.SystemColors.WindowText;
			txtUserID.Location = new System.Drawing.Point(162, 139);
			txtUserID.Name = "txtUserID";
			txtUserID.Size = new System.Drawing.Size(284, 20);
			txtUserID.TabIndex = 2;
			//
			//'txtPassword
			//
			txtPassword.Anchor = (((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			txtPassword.BackColor = System.Drawing.SystemColors.Window;
			txtPassword.ForeColor = System.Drawing.SystemColors.WindowText;
			txtPassword.Location = new System.Drawing.Point(162, 165);
			txtPassword.Name = "txtPassword";
			txtPassword.Size = new System.Drawing.Size(284, 20);
			txtPassword.TabIndex = 3;
			//
			//'txtDataSource
			//
			txtDataSource.Anchor = (((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			txtDataSource.BackColor = System.Drawing.SystemColors.Window;
			txtDataSource.ForeColor = System.Drawing.SystemColors.WindowText;
			txtDataSource.Location = new System.Drawing.Point(162, 113);
			txtDataSource.Name = "txtDataSource";
			txtDataSource.Size = new System.Drawing.Size(550, 20);
			txtDataSource.TabIndex = 1;
			//
			//'Label5
			//
			Label5.BackColor = System.Drawing.SystemColors.Control;
			Label5.ForeColor = System.Drawing.SystemColors.ControlText;
			Label5.Location = new System.Drawing.Point(16, 194);
			Label5.Name = "Label5";
			Label5.Size = new System.Drawing.Size(139, 17);
			Label5.TabIndex = 16;
			Label5.Text = "Specsheet archive file path:";
			Label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			Label5.Visible = false;
			//
			//'lblOther
			//
			lblOther.BackColor = System.Drawing.SystemColors.Control;
			lblOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte) (204));
			lblOther.ForeColor = System.Drawing.SystemColors.ControlText;
			lblOther.Location = new System.Drawing.Point(133, 264);
			lblOther.Name = "lblOther";
			lblOther.Size = new System.Drawing.Size(494, 17);
			lblOther.TabIndex = 13;
			lblOther.Text = "For Other databases you must fill in the four data fields above as required.";
			lblOther.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			lblOther.Visible = false;
			//
			//'Label4
			//
			Label4.BackColor = System.Drawing.SystemColors.Control;
			Label4.ForeColor = System.Drawing.SystemColors.ControlText;
			Label4.Location = new System.Drawing.Point(16, 32);
			Label4.Name = "Label4";
			Label4.Size = new System.Drawing.Size(422, 25);
			Label4.TabIndex = 12;
			Label4.Text = "Choose the database to connect to:";
			//
			//'Label1
			//
			Label1.BackColor = System.Drawing.SystemColors.Control;

			Label1.ForeColor = System.Drawing.SystemColors.ControlText;
			Label1.Location = new System.Drawing.Point(74, 90);
			Label1.Name = "Label1";
			Label1.Size = new System.Drawing.Size(82, 17);
			Label1.TabIndex = 11;
			Label1.Text = "Provider:";
			Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//'Label2
			//
			Label2.BackColor = System.Drawing.SystemColors.Control;
			Label2.ForeColor = System.Drawing.SystemColors.ControlText;
			Label2.Location = new System.Drawing.Point(74, 142);
			Label2.Name = "Label2";
			Label2.Size = new System.Drawing.Size(82, 17);
			Label2.TabIndex = 10;
			Label2.Text = "User ID:";
			Label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//'Label3
			//
			Label3.BackColor = System.Drawing.SystemColors.Control;

			Label3.ForeColor = System.Drawing.SystemColors.ControlText;
			Label3.Location = new System.Drawing.Point(74, 168);
			Label3.Name = "Label3";
			Label3.Size = new System.Drawing.Size(82, 17);
			Label3.TabIndex = 9;
			Label3.Text = "Password:";
			Label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//'lblDataSource
			//

			lblDataSource.BackColor = System.Drawing.SystemColors.Control;
			lblDataSource.ForeColor = System.Drawing.SystemColors.ControlText;
			lblDataSource.Location = new System.Drawing.Point(74, 116);
			lblDataSource.Name = "lblDataSource";
			lblDataSource.Size = new System.Drawing.Size(82, 17);
			lblDataSource.TabIndex = 8;
			lblDataSource.Text = "DataSource:";
			lblDataSource.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//'ConnectUserControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(Frame1);
			this.Name = "ConnectUserControl";
			this.Size = new System.Drawing.Size(718, 501);
			Frame1.ResumeLayout(false);
			Frame1.PerformLayout();
			ResumeLayout(false);
		
		}
		#endregion
	}
}
