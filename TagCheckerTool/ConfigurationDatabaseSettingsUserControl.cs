/*
 * Lets the operator view and edit the connection settings of two databases, RCM and MELRADEX, each
 * as host, port, session ID, username and password. The constructor builds the controls, docks the
 * control to fill its parent and calls PopulateControl, which copies the values from
 * ConfigurationUtility into the text boxes. SaveButton_Click runs the reverse path after a
 * confirmation: it reads the boxes, turns each port into an int and writes both sets through
 * ConfigurationUtility. It then asks DatabaseUtility to close and reopen each connection,
 * reporting each failure on its own.
 */
using System; 
using System.ComponentModel; 
using System.Drawing; 
using System.Windows.Forms;

using BeaconRCM;


namespace TagCheckerTool
{ 
	/// <summary>
	/// Settings screen for the RCM and MELRADEX database connections. The fields are loaded from
	/// ConfigurationUtility, and the Save button writes both sets back and then tests both
	/// connections.
	/// </summary>
	public class ConfigurationDatabaseSettingsUserControl : BaseUserControl 
	{ 
		#region Component Designer generated code 
		//Required by the Windows Form Designer 
        private System.ComponentModel.IContainer components = null; 
         
        //NOTE: The following procedure is required by the Windows Form Designer 
        //It can be modified using the Windows Form Designer.   
        //Do not modify it using the code editor. 
        private System.Windows.Forms.Panel RCMDatabaseSettingsPanel; 
		private System.Windows.Forms.GroupBox RCMDatabaseSettingsGroupBox; 
		private System.Windows.Forms.Label RCMPasswordLabel; 
		private System.Windows.Forms.Label RCMUsernameLabel; 
		private System.Windows.Forms.Label RCMSessionIDLabel; 
		private System.Windows.Forms.Label RCMHostLabel; 
		/// <summary>
		/// PopulateControl fills these text boxes and SaveButton_Click reads them back; the labels
		/// only caption them.
		/// </summary>
		private System.Windows.Forms.TextBox RCMHostTextBox; 
		private System.Windows.Forms.TextBox RCMSessionIDTextBox; 
		private System.Windows.Forms.TextBox RCMPasswordTextBox; 
		private System.Windows.Forms.TextBox RCMUserNameTextBox; 
		/// <summary>
		/// The MELRADEX controls mirror the RCM ones field for field, at matching positions in
		/// their group box.
		/// </summary>
		private System.Windows.Forms.Panel MELRADEXDatabaseSettingsPanel; 
		private System.Windows.Forms.GroupBox MELRADEXDatabaseSettingsGroupBox; 
		private System.Windows.Forms.TextBox MELRADEXPasswordTextBox; 
		private System.Windows.Forms.TextBox MELRADEXUserNameTextBox; 
		private System.Windows.Forms.TextBox MELRADEXHostTextBox; 
		private System.Windows.Forms.TextBox MELRADEXSessionIDTextBox; 
		private System.Windows.Forms.Label MELRADEXPasswordLabel; 
		private System.Windows.Forms.Label MELRADEXUsernameLabel; 
		private System.Windows.Forms.Label MELRADEXSessionIDLabel; 
		private System.Windows.Forms.Label MELRADEXHostLabel; 
        private System.Windows.Forms.TextBox RCMPortTextBox;
        private System.Windows.Forms.Label RCMPortLabel; 
        private System.Windows.Forms.TextBox MELRADEXPortTextBox; 
        private System.Windows.Forms.Label MELRADEXPortLabel; 
        private System.Windows.Forms.Button SaveButton; 
        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this method instead of into it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()] 
        protected override void Dispose(bool disposing) 
        { 
            // Only the designer container is released here, and only on an explicit Dispose, not
            // from a finalizer.
            if (disposing) 
            { 
                // Nothing in this class assigns components, so it stays null and this check keeps
                // Dispose from calling through a null reference.
                if (!(components == null)) 
                { 
                    components.Dispose(); 
                } 
            } 
            base.Dispose(disposing); 
        } 
        /// <summary>
        /// Lays out both group boxes alike: bold right-aligned labels ending at x=81, and 298-pixel
        /// text boxes at x=79 in rows near y=18, 40, 65, 91 and 114 for host, session ID, port,
        /// username and password. Tab order differs from drawing order: Session ID (4), Host (5),
        /// Username (6), Password (7), then Port (9 or 10). The RCM group box docks to fill its
        /// panel, while the MELRADEX one keeps a fixed 715 by 143 size.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()] 
        private void InitializeComponent() 
        { 
			this.RCMDatabaseSettingsPanel = new System.Windows.Forms.Panel(); 
			this.RCMDatabaseSettingsGroupBox = new System.Windows.Forms.GroupBox(); 
            this.RCMPortTextBox = new System.Windows.Forms.TextBox();
            this.RCMPortLabel = new System.Windows.Forms.Label();
			this.RCMPasswordTextBox = new System.Windows.Forms.TextBox(); 
			this.RCMUserNameTextBox = new System.Windows.Forms.TextBox(); 
			this.RCMHostTextBox = new System.Windows.Forms.TextBox(); 
			this.RCMSessionIDTextBox = new System.Windows.Forms.TextBox(); 
			this.RCMPasswordLabel = new System.Windows.Forms.Label(); 
			this.RCMUsernameLabel = new System.Windows.Forms.Label(); 
			this.RCMSessionIDLabel = new System.Windows.Forms.Label(); 
			this.RCMHostLabel = new System.Windows.Forms.Label(); 
			this.MELRADEXDatabaseSettingsPanel = new System.Windows.Forms.Panel(); 
			this.MELRADEXDatabaseSettingsGroupBox = new System.Windows.Forms.GroupBox(); 
            this.MELRADEXPortTextBox = new System.Windows.Forms.TextBox();
            this.MELRADEXPortLabel = new System.Windows.Forms.Label(); 
			this.MELRADEXPasswordTextBox = new System.Windows.Forms.TextBox(); 
			this.MELRADEXUserNameTextBox = new System.Windows.Forms.TextBox(); 
			this.MELRADEXHostTextBox = new System.Windows.Forms.TextBox(); 
			this.MELRADEXSessionIDTextBox = new System.Windows.Forms.TextBox(); 
			this.MELRADEXPasswordLabel = new System.Windows.Forms.Label(); 
			this.MELRADEXUsernameLabel = new System.Windows.Forms.Label(); 
			this.MELRADEXSessionIDLabel = new System.Windows.Forms.Label(); 
			this.MELRADEXHostLabel = new System.Windows.Forms.Label(); 
            this.SaveButton = new System.Windows.Forms.Button();
			this.RCMDatabaseSettingsPanel.SuspendLayout(); 
			this.RCMDatabaseSettingsGroupBox.SuspendLayout(); 
			this.MELRADEXDatabaseSettingsPanel.SuspendLayout(); 
			this.MELRADEXDatabaseSettingsGroupBox.SuspendLayout(); 
			this.SuspendLayout(); 
			//RCMDatabaseSettingsPanel 
			this.RCMDatabaseSettingsPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)); 
			this.RCMDatabaseSettingsPanel.Controls.Add(this.RCMDatabaseSettingsGroupBox); 
			this.RCMDatabaseSettingsPanel.Location = new System.Drawing.Point(0, 0); 
			this.RCMDatabaseSettingsPanel.Name = "RCMDatabaseSettingsPanel"; 
			this.RCMDatabaseSettingsPanel.Size = new System.Drawing.Size(715, 143); 
			this.RCMDatabaseSettingsPanel.TabIndex = 0; 
			//RCMDatabaseSettingsGroupBox 
			this.RCMDatabaseSettingsGroupBox.Controls.Add(this.RCMPortTextBox);
            this.RCMDatabaseSettingsGroupBox.Controls.Add(this.RCMPortLabel);
            this.RCMDatabaseSettingsGroupBox.Controls.Add(this.RCMPasswordTextBox); 
			this.RCMDatabaseSettingsGroupBox.Controls.Add(this.RCMUserNameTextBox); 
			this.RCMDatabaseSettingsGroupBox.Controls.Add(this.RCMHostTextBox); 
			this.RCMDatabaseSettingsGroupBox.Controls.Add(this.RCMSessionIDTextBox); 
			this.RCMDatabaseSettingsGroupBox.Controls.Add(this.RCMPasswordLabel); 
			this.RCMDatabaseSettingsGroupBox.Controls.Add(this.RCMUsernameLabel); 
			this.RCMDatabaseSettingsGroupBox.Controls.Add(this.RCMSessionIDLabel); 
			this.RCMDatabaseSettingsGroupBox.Controls.Add(this.RCMHostLabel); 
			this.RCMDatabaseSettingsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill; 
			this.RCMDatabaseSettingsGroupBox.Location = new System.Drawing.Point(0, 0); 
			this.RCMDatabaseSettingsGroupBox.Name = "RCMDatabaseSettingsGroupBox"; 
			this.RCMDatabaseSettingsGroupBox.Size = new System.Drawing.Size(715, 143); 
			this.RCMDatabaseSettingsGroupBox.TabIndex = 0; 
			this.RCMDatabaseSettingsGroupBox.TabStop = false; 
            this.RCMDatabaseSettingsGroupBox.Text = "REM Database Settings";
            //Host
			this.RCMHostTextBox.Location = new System.Drawing.Point(79, 18); 
			this.RCMHostTextBox.Name = "RCMHostTextBox"; 
			this.RCMHostTextBox.Size = new System.Drawing.Size(298, 20); 
			this.RCMHostTextBox.TabIndex = 5; 
            //SessionID 
			this.RCMSessionIDTextBox.Location = new System.Drawing.Point(79, 40); 
			this.RCMSessionIDTextBox.Name = "RCMSessionIDTextBox"; 
			this.RCMSessionIDTextBox.Size = new System.Drawing.Size(298, 20); 
			this.RCMSessionIDTextBox.TabIndex = 4; 
            //Username 
			this.RCMUserNameTextBox.Location = new System.Drawing.Point(79, 91); 
			this.RCMUserNameTextBox.Name = "RCMUserNameTextBox"; 
			this.RCMUserNameTextBox.Size = new System.Drawing.Size(298, 20); 
			this.RCMUserNameTextBox.TabIndex = 6; 
            //Password 
			this.RCMPasswordTextBox.Location = new System.Drawing.Point(79, 114); 
			this.RCMPasswordTextBox.Name = "RCMPasswordTextBox"; 
			this.RCMPasswordTextBox.Size = new System.Drawing.Size(298, 20); 
			this.RCMPasswordTextBox.TabIndex = 7; 
            this.RCMPasswordTextBox.UseSystemPasswordChar = true; 

			//RCMPasswordLabel 
			this.RCMPasswordLabel.AutoSize = true; 
			this.RCMPasswordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
			this.RCMPasswordLabel.Location = new System.Drawing.Point(16, 117); 
			this.RCMPasswordLabel.Name = "RCMPasswordLabel"; 
			this.RCMPasswordLabel.Size = new System.Drawing.Size(65, 13); 
			this.RCMPasswordLabel.TabIndex = 3; 
			this.RCMPasswordLabel.Text = "Password:"; 
			this.RCMPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight; 
			//RCMUsernameLabel 
			this.RCMUsernameLabel.AutoSize = true; 
			this.RCMUsernameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
			this.RCMUsernameLabel.Location = new System.Drawing.Point(14, 95); 
			this.RCMUsernameLabel.Name = "RCMUsernameLabel"; 
			this.RCMUsernameLabel.Size = new System.Drawing.Size(67, 13); 
			this.RCMUsernameLabel.TabIndex = 2; 
			this.RCMUsernameLabel.Text = "Username:"; 
			this.RCMUsernameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight; 
			//RCMSessionIDLabel 
			this.RCMSessionIDLabel.AutoSize = true; 
			this.RCMSessionIDLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
			this.RCMSessionIDLabel.Location = new System.Drawing.Point(9, 43); 
			this.RCMSessionIDLabel.Name = "RCMSessionIDLabel"; 
			this.RCMSessionIDLabel.Size = new System.Drawing.Size(72, 13); 
			this.RCMSessionIDLabel.TabIndex = 1; 
			this.RCMSessionIDLabel.Text = "Session ID:"; 
			this.RCMSessionIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight; 
			//RCMHostLabel 
			this.RCMHostLabel.AutoSize = true; 
			this.RCMHostLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
			this.RCMHostLabel.Location = new System.Drawing.Point(44, 21); 
			this.RCMHostLabel.Name = "RCMHostLabel"; 
			this.RCMHostLabel.Size = new System.Drawing.Size(37, 13); 
			this.RCMHostLabel.TabIndex = 0; 
            this.RCMHostLabel.Text = "Host:"; 
            this.RCMHostLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            //RCM Port
            this.RCMPortTextBox.Location = new System.Drawing.Point(79, 65);
            this.RCMPortTextBox.Name = "RCMPortTextBox";
            this.RCMPortTextBox.Size = new System.Drawing.Size(298, 20);
            this.RCMPortTextBox.TabIndex = 9;
            //RCMPortLabel
            this.RCMPortLabel.AutoSize = true;
            this.RCMPortLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RCMPortLabel.Location = new System.Drawing.Point(47, 68);
            this.RCMPortLabel.Name = "RCMPortLabel";
            this.RCMPortLabel.Size = new System.Drawing.Size(34, 13);
            this.RCMPortLabel.TabIndex = 8;
            this.RCMPortLabel.Text = "Port:";
            this.RCMPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight; 

            //MELRADEXDatabaseSettingsPanel 
			this.MELRADEXDatabaseSettingsPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)); 
			this.MELRADEXDatabaseSettingsPanel.Controls.Add(this.MELRADEXDatabaseSettingsGroupBox); 
			this.MELRADEXDatabaseSettingsPanel.Location = new System.Drawing.Point(3, 161); 
			this.MELRADEXDatabaseSettingsPanel.Name = "MELRADEXDatabaseSettingsPanel"; 
			this.MELRADEXDatabaseSettingsPanel.Size = new System.Drawing.Size(715, 143); 
			this.MELRADEXDatabaseSettingsPanel.TabIndex = 1; 
			//MELRADEXDatabaseSettingsGroupBox 
            this.MELRADEXDatabaseSettingsGroupBox.Controls.Add(this.MELRADEXPortTextBox);
            this.MELRADEXDatabaseSettingsGroupBox.Controls.Add(this.MELRADEXPortLabel);
            this.MELRADEXDatabaseSettingsGroupBox.Controls.Add(this.MELRADEXPasswordTextBox);
			this.MELRADEXDatabaseSettingsGroupBox.Controls.Add(this.MELRADEXUserNameTextBox); 
			this.MELRADEXDatabaseSettingsGroupBox.Controls.Add(this.MELRADEXHostTextBox); 
			this.MELRADEXDatabaseSettingsGroupBox.Controls.Add(this.MELRADEXSessionIDTextBox); 
			this.MELRADEXDatabaseSettingsGroupBox.Controls.Add(this.MELRADEXPasswordLabel); 
			this.MELRADEXDatabaseSettingsGroupBox.Controls.Add(this.MELRADEXUsernameLabel); 
			this.MELRADEXDatabaseSettingsGroupBox.Controls.Add(this.MELRADEXSessionIDLabel); 
			this.MELRADEXDatabaseSettingsGroupBox.Controls.Add(this.MELRADEXHostLabel); 
			this.MELRADEXDatabaseSettingsGroupBox.Location = new System.Drawing.Point(0, 0); 
			this.MELRADEXDatabaseSettingsGroupBox.Name = "MELRADEXDatabaseSettingsGroupBox"; 
			this.MELRADEXDatabaseSettingsGroupBox.Size = new System.Drawing.Size(715, 143); 
			this.MELRADEXDatabaseSettingsGroupBox.TabIndex = 0; 
			this.MELRADEXDatabaseSettingsGroupBox.TabStop = false; 
            this.MELRADEXDatabaseSettingsGroupBox.Text = "MELRADEX Database Settings";
            //MELRADEX Host 
			this.MELRADEXHostTextBox.Location = new System.Drawing.Point(79, 18); 
			this.MELRADEXHostTextBox.Name = "MELRADEXHostTextBox"; 
			this.MELRADEXHostTextBox.Size = new System.Drawing.Size(298, 20); 
			this.MELRADEXHostTextBox.TabIndex = 5; 
            //MELRADEX Session ID 
			this.MELRADEXSessionIDTextBox.Location = new System.Drawing.Point(79, 41); 
			this.MELRADEXSessionIDTextBox.Name = "MELRADEXSessionIDTextBox"; 
			this.MELRADEXSessionIDTextBox.Size = new System.Drawing.Size(298, 20); 
			this.MELRADEXSessionIDTextBox.TabIndex = 4; 
            //MELRADEX Username 
			this.MELRADEXUserNameTextBox.Location = new System.Drawing.Point(79, 92); 
			this.MELRADEXUserNameTextBox.Name = "MELRADEXUserNameTextBox"; 
			this.MELRADEXUserNameTextBox.Size = new System.Drawing.Size(298, 20); 
			this.MELRADEXUserNameTextBox.TabIndex = 6; 
            //MELRADEX Password 
            this.MELRADEXPasswordTextBox.Location = new System.Drawing.Point(79, 114);
            this.MELRADEXPasswordTextBox.Name = "MELRADEXPasswordTextBox";
            this.MELRADEXPasswordTextBox.Size = new System.Drawing.Size(298, 20); 
			this.MELRADEXPasswordTextBox.TabIndex = 7; 
			this.MELRADEXPasswordTextBox.UseSystemPasswordChar = true; 

			//MELRADEXPasswordLabel 
			this.MELRADEXPasswordLabel.AutoSize = true; 
			this.MELRADEXPasswordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
			this.MELRADEXPasswordLabel.Location = new System.Drawing.Point(16, 117); 
			this.MELRADEXPasswordLabel.Name = "MELRADEXPasswordLabel"; 
			this.MELRADEXPasswordLabel.Size = new System.Drawing.Size(65, 13); 
			this.MELRADEXPasswordLabel.TabIndex = 3; 
			this.MELRADEXPasswordLabel.Text = "Password:"; 
			this.MELRADEXPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight; 
			//MELRADEXUsernameLabel 
			this.MELRADEXUsernameLabel.AutoSize = true; 
			this.MELRADEXUsernameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
			this.MELRADEXUsernameLabel.Location = new System.Drawing.Point(14, 95); 
			this.MELRADEXUsernameLabel.Name = "MELRADEXUsernameLabel"; 
			this.MELRADEXUsernameLabel.Size = new System.Drawing.Size(67, 13); 
			this.MELRADEXUsernameLabel.TabIndex = 2; 
			this.MELRADEXUsernameLabel.Text = "Username:"; 
			this.MELRADEXUsernameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight; 
			//MELRADEXSessionIDLabel 
			this.MELRADEXSessionIDLabel.AutoSize = true; 
			this.MELRADEXSessionIDLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
			this.MELRADEXSessionIDLabel.Location = new System.Drawing.Point(9, 44); 
			this.MELRADEXSessionIDLabel.Name = "MELRADEXSessionIDLabel"; 
			this.MELRADEXSessionIDLabel.Size = new System.Drawing.Size(72, 13); 
			this.MELRADEXSessionIDLabel.TabIndex = 1; 
			this.MELRADEXSessionIDLabel.Text = "Session ID:"; 
			this.MELRADEXSessionIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight; 
			//MELRADEXHostLabel 
			this.MELRADEXHostLabel.AutoSize = true; 
			this.MELRADEXHostLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
			this.MELRADEXHostLabel.Location = new System.Drawing.Point(44, 21); 
			this.MELRADEXHostLabel.Name = "MELRADEXHostLabel"; 
			this.MELRADEXHostLabel.Size = new System.Drawing.Size(37, 13); 
			this.MELRADEXHostLabel.TabIndex = 0; 
            this.MELRADEXHostLabel.Text = "Host:"; 
            this.MELRADEXHostLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            //MELRADEX Port
            this.MELRADEXPortTextBox.Location = new System.Drawing.Point(79, 67);
            this.MELRADEXPortTextBox.Name = "MELRADEXPortTextBox";
            this.MELRADEXPortTextBox.Size = new System.Drawing.Size(298, 20);
            this.MELRADEXPortTextBox.TabIndex = 10;
            //MELRADEXPortLabel
            this.MELRADEXPortLabel.AutoSize = true;
            this.MELRADEXPortLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MELRADEXPortLabel.Location = new System.Drawing.Point(47, 70);
            this.MELRADEXPortLabel.Name = "MELRADEXPortLabel";
            this.MELRADEXPortLabel.Size = new System.Drawing.Size(34, 13);
            this.MELRADEXPortLabel.TabIndex = 9;
            this.MELRADEXPortLabel.Text = "Port:";
            this.MELRADEXPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
             
            //Save Button 
			this.SaveButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right); 
			this.SaveButton.Location = new System.Drawing.Point(606, 475); 
			this.SaveButton.Name = "SaveButton"; 
			this.SaveButton.Size = new System.Drawing.Size(109, 23); 
			this.SaveButton.TabIndex = 2; 
            this.SaveButton.Text = "Save Settings"; 
            this.SaveButton.UseVisualStyleBackColor = true; 
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click); 
            //ConfigurationDatabaseSettingsUserControl 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F); 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; 
            this.Controls.Add(this.SaveButton); 
            this.Controls.Add(this.MELRADEXDatabaseSettingsPanel); 
            this.Controls.Add(this.RCMDatabaseSettingsPanel); 
            this.Name = "ConfigurationDatabaseSettingsUserControl"; 
            this.Size = new System.Drawing.Size(718, 501); 
            this.RCMDatabaseSettingsPanel.ResumeLayout(false); 
            this.RCMDatabaseSettingsGroupBox.ResumeLayout(false); 
            this.RCMDatabaseSettingsGroupBox.PerformLayout(); 
            this.MELRADEXDatabaseSettingsPanel.ResumeLayout(false); 
            this.MELRADEXDatabaseSettingsGroupBox.ResumeLayout(false); 
            this.MELRADEXDatabaseSettingsGroupBox.PerformLayout(); 
            this.ResumeLayout(false); 
        } 
  #endregion

        #region Constructors
		public ConfigurationDatabaseSettingsUserControl() 
		{ 
			//This call is required by the Windows Form Designer. 
            InitializeComponent(); 
            // Set after InitializeComponent so filling the parent overrides the designer size of
            // 718 by 501.
            this.Dock = System.Windows.Forms.DockStyle.Fill; 
             
            // The fields show the stored settings as of construction. Call PopulateControl again
            // to discard edits and reload.
            this.PopulateControl(); 
		}
		#endregion

        #region User Interface
		/// <summary>
		/// Reads each database's settings once and copies all five values into the matching boxes,
		/// replacing any unsaved edits.
		/// </summary>
		public void PopulateControl() 
		{ 
			// One variable serves both databases; the second call replaces the reference, so the
			// MELRADEX boxes get only MELRADEX values.
			DatabaseConnectionInformation info;
			info = ConfigurationUtility.GetRCMDatabaseConnectionInfo();
			// Host, session ID, username and password are shown as stored; a null string leaves
			// the box empty.
			this.RCMHostTextBox.Text = info.Host;
			// A port that was stored as 0 after bad input shows here as "0".
			this.RCMPortTextBox.Text = info.Port.ToString();
			this.RCMSessionIDTextBox.Text = info.SID;
			this.RCMUserNameTextBox.Text = info.Username;
			this.RCMPasswordTextBox.Text = info.Password;

			info = ConfigurationUtility.GetMELRADEXDatabaseConnectionInfo();
			this.MELRADEXHostTextBox.Text = info.Host; 
			this.MELRADEXPortTextBox.Text = info.Port.ToString();
			this.MELRADEXSessionIDTextBox.Text = info.SID; 
			this.MELRADEXUserNameTextBox.Text = info.Username; 
			this.MELRADEXPasswordTextBox.Text = info.Password; 
		}
		#endregion

        #region Event Handlers
        /// <summary>
        /// The steps run in a fixed order: write RCM settings, write MELRADEX settings, test RCM,
        /// test MELRADEX, then show the saved notice.
        /// </summary>
        private void SaveButton_Click(System.Object sender, System.EventArgs e) 
        { 
            // Cancel returns without writing anything, so the stored settings stay as they were.
            if (MessageBox.Show("You are about to overwrite your database settings.\r\nClick okay to continue.", "Save Database Settings", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) 
            { 
				// Write out Database Settings
                DatabaseConnectionInformation info = new DatabaseConnectionInformation();
                // Text is copied as typed, with no trimming and no check for empty values.
                info.Host = this.RCMHostTextBox.Text;
                try 
                { 
                    // An empty, non-numeric or out-of-range port is stored as 0 rather than
                    // cancelling the save.
                    info.Port = int.Parse(this.RCMPortTextBox.Text); 
                } 
                catch 
                { 
                    // For example, "1521" stores 1521, and so does " 1521 " because int.Parse
                    // accepts surrounding whitespace; "15a1" or "99999999999" throws and stores 0.
                    info.Port = 0; 
                } 
                info.SID = this.RCMSessionIDTextBox.Text;
                info.Username = this.RCMUserNameTextBox.Text;
                info.Password = this.RCMPasswordTextBox.Text;
                // The RCM set is written before the MELRADEX boxes are read, so if this call
                // throws, neither the MELRADEX write nor the connection tests run.
                ConfigurationUtility.SetRCMDatabaseConnectionInfo(info);

                // The same info object is reused for MELRADEX. Every field is reassigned below so no
                // RCM value carries over; a new field on DatabaseConnectionInformation must be set
                // in both blocks.
                info.Host = this.MELRADEXHostTextBox.Text;
                try 
                { 
                    // Same rule as the RCM port: any text that int.Parse rejects is stored as 0.
                    info.Port = int.Parse(this.MELRADEXPortTextBox.Text); 
                } 
                catch 
                { 
                    info.Port = 0; 
                } 
                info.SID = this.MELRADEXSessionIDTextBox.Text;
                info.Username = this.MELRADEXUserNameTextBox.Text;
                info.Password = this.MELRADEXPasswordTextBox.Text;
                ConfigurationUtility.SetMELRADEXDatabaseConnectionInfo(info);

                // Test DB connections based on values entered
                try 
                {
                    // The tests run only after both sets are stored, so settings that fail to
                    // connect are still kept. An open connection is closed first, so the
                    // entered values are the ones tested.
                    DatabaseUtility.CloseRCMConnection();
                    DatabaseUtility.ConnectToRCM(true); 
                } 
                catch (Exception ex) 
                { 
                    // The operator sees only this fixed text, not the exception's message.
                    MessageBox.Show("Cannot connect to the RCM database."); 
                } 
				// Runs even when the RCM test failed, so the operator sees each failing database
				// separately.
				try 
				{
					DatabaseUtility.CloseMELRADEXConnection();
					DatabaseUtility.ConnectToMELRADEX(true); 
				} 
                catch (Exception ex) 
                { 
                    MessageBox.Show("Cannot connect to the MELRADEX database."); 
                } 

				// Shown whether or not a connection test failed, because the settings were written
				// either way.
				MessageBox.Show("Database Settings Saved.", "Save Database Settings", MessageBoxButtons.OK, MessageBoxIcon.Information); 
			} 
        }
        #endregion
    } 
}
