/*
 * Lists engineering projects from the MELRADEX database and edits one at a time. Selecting a
 * project in the sorted list clears the detail fields and loads its names, comment, five dates and
 * contacts. Save Changes writes these back through ConfigurationUtility and reloads them. The
 * as-built date is derived from the completion date plus a day offset typed in a text box; that
 * box is read from the company-profile configuration and written back on each numeric edit.
 * Contact changes from the manage dialog stay in the list box until saved, and every date passes
 * through adjustYearIfNeeded when it is loaded or saved.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;

using BeaconRCM;

namespace TagCheckerTool
{
	public class EngProjectInformationUserControl : BaseUserControl
	{
		/// <summary>
		/// Upper limit used only by UpdateAsBuiltDate; the label and the configuration write accept
		/// larger values.
		/// </summary>
		private const int MAX_DAYS = 36500;
		/// <summary>
		/// Divisor for the label's year display, which ignores leap days: 10950 days shows 30
		/// Years.
		/// </summary>
		private const int DAYS_IN_YEAR = 365;
		private System.Windows.Forms.GroupBox ProjectSettingsGroupBox;
		private System.Windows.Forms.GroupBox ProjectInformationGroupBox;
		private System.Windows.Forms.Label EnProjLabel;
		private System.Windows.Forms.ListBox ProjectListBox;
		private System.Windows.Forms.Label ConstructionCompletionDateLabel;
		private System.Windows.Forms.Label AsBuiltDateLabel;
		private System.Windows.Forms.Label IFCDateLabel;
		private System.Windows.Forms.TextBox LongProjectNameTextBox;
		private System.Windows.Forms.Label LongProjectNamelabel;
		private System.Windows.Forms.Label EnjProjectNameLabel;
		private System.Windows.Forms.Button SaveChangesButton;
		private System.Windows.Forms.TextBox CommentsTextBox;
		private System.Windows.Forms.Label CommentLabel;
		private System.Windows.Forms.DateTimePicker ConstructionCompletionDateTimePicker;
		private System.Windows.Forms.DateTimePicker AsBuiltDateTimePicker;
		private System.Windows.Forms.DateTimePicker IFCDateTimePicker;
		private System.Windows.Forms.ListBox ContactsListBox;
		private System.Windows.Forms.Label ContactsLabel;
		private System.Windows.Forms.GroupBox ContactGroupBox;
		private System.Windows.Forms.Button AddContactButton;
		private System.Windows.Forms.TextBox ContactInformationTextBox;
		private System.Windows.Forms.Button RefreshListButton;
		private System.Windows.Forms.Label AsBuildDateInfoLable;
		private System.Windows.Forms.TextBox AdditionalDaysTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker CreationDateTimePicker;
		private System.Windows.Forms.DateTimePicker ClosureDateTimePicker;

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent()
		{
			this.ProjectSettingsGroupBox = new System.Windows.Forms.GroupBox();
			this.RefreshListButton = new System.Windows.Forms.Button();
			this.ProjectInformationGroupBox = new System.Windows.Forms.GroupBox();
			this.AdditionalDaysTextBox = new System.Windows.Forms.TextBox();
			this.AsBuildDateInfoLable = new System.Windows.Forms.Label();
			this.AddContactButton = new System.Windows.Forms.Button();
			this.ContactGroupBox = new System.Windows.Forms.GroupBox();
			this.ContactInformationTextBox = new System.Windows.Forms.TextBox();
			this.ContactsListBox = new System.Windows.Forms.ListBox();
			this.ContactsLabel = new System.Windows.Forms.Label();
			this.ConstructionCompletionDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.AsBuiltDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.IFCDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.SaveChangesButton = new System.Windows.Forms.Button();
			this.CommentsTextBox = new System.Windows.Forms.TextBox();
			this.CommentLabel = new System.Windows.Forms.Label();
			this.ConstructionCompletionDateLabel = new System.Windows.Forms.Label();
			this.AsBuiltDateLabel = new System.Windows.Forms.Label();
			this.IFCDateLabel = new System.Windows.Forms.Label();
			this.LongProjectNameTextBox = new System.Windows.Forms.TextBox();
			this.LongProjectNamelabel = new System.Windows.Forms.Label();
			this.EnjProjectNameLabel = new System.Windows.Forms.Label();
			this.EnProjLabel = new System.Windows.Forms.Label();
			this.ProjectListBox = new System.Windows.Forms.ListBox();
			this.CreationDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.ClosureDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.ProjectSettingsGroupBox.SuspendLayout();
			this.ProjectInformationGroupBox.SuspendLayout();
			this.ContactGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ProjectSettingsGroupBox
			// 
			this.ProjectSettingsGroupBox.Controls.Add(this.RefreshListButton);
			this.ProjectSettingsGroupBox.Controls.Add(this.ProjectInformationGroupBox);
			this.ProjectSettingsGroupBox.Controls.Add(this.ProjectListBox);
			this.ProjectSettingsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ProjectSettingsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.ProjectSettingsGroupBox.Name = "ProjectSettingsGroupBox";
			this.ProjectSettingsGroupBox.Size = new System.Drawing.Size(718, 501);
			this.ProjectSettingsGroupBox.TabIndex = 0;
			this.ProjectSettingsGroupBox.TabStop = false;
			this.ProjectSettingsGroupBox.Text = "Project Settings/Information";
			// 
			// RefreshListButton
			// 
			this.RefreshListButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.RefreshListButton.Location = new System.Drawing.Point(6, 470);
			this.RefreshListButton.Name = "RefreshListButton";
			this.RefreshListButton.Size = new System.Drawing.Size(232, 23);
			this.RefreshListButton.TabIndex = 2;
			this.RefreshListButton.Text = "Refresh Projects List";
			this.RefreshListButton.UseVisualStyleBackColor = true;
			this.RefreshListButton.Click += new System.EventHandler(this.RefreshListButton_Click);
			// 
			// ProjectInformationGroupBox
			// 
			this.ProjectInformationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.ProjectInformationGroupBox.Controls.Add(this.label2);
			this.ProjectInformationGroupBox.Controls.Add(this.label1);
			this.ProjectInformationGroupBox.Controls.Add(this.AdditionalDaysTextBox);
			this.ProjectInformationGroupBox.Controls.Add(this.AsBuildDateInfoLable);
			this.ProjectInformationGroupBox.Controls.Add(this.AddContactButton);
			this.ProjectInformationGroupBox.Controls.Add(this.ContactGroupBox);
			this.ProjectInformationGroupBox.Controls.Add(this.ContactsListBox);
			this.ProjectInformationGroupBox.Controls.Add(this.ContactsLabel);
			this.ProjectInformationGroupBox.Controls.Add(this.SaveChangesButton);
			this.ProjectInformationGroupBox.Controls.Add(this.CommentsTextBox);
			this.ProjectInformationGroupBox.Controls.Add(this.CommentLabel);
			this.ProjectInformationGroupBox.Controls.Add(this.ConstructionCompletionDateLabel);
			this.ProjectInformationGroupBox.Controls.Add(this.AsBuiltDateLabel);
			this.ProjectInformationGroupBox.Controls.Add(this.IFCDateLabel);
			this.ProjectInformationGroupBox.Controls.Add(this.LongProjectNameTextBox);
			this.ProjectInformationGroupBox.Controls.Add(this.LongProjectNamelabel);
			this.ProjectInformationGroupBox.Controls.Add(this.EnjProjectNameLabel);
			this.ProjectInformationGroupBox.Controls.Add(this.EnProjLabel);
			this.ProjectInformationGroupBox.Controls.Add(this.CreationDateTimePicker);
			this.ProjectInformationGroupBox.Controls.Add(this.ConstructionCompletionDateTimePicker);
			this.ProjectInformationGroupBox.Controls.Add(this.AsBuiltDateTimePicker);
			this.ProjectInformationGroupBox.Controls.Add(this.IFCDateTimePicker);
			this.ProjectInformationGroupBox.Controls.Add(this.ClosureDateTimePicker);
			this.ProjectInformationGroupBox.Location = new System.Drawing.Point(243, 20);
			this.ProjectInformationGroupBox.Name = "ProjectInformationGroupBox";
			this.ProjectInformationGroupBox.Size = new System.Drawing.Size(469, 474);
			this.ProjectInformationGroupBox.TabIndex = 1;
			this.ProjectInformationGroupBox.TabStop = false;
			this.ProjectInformationGroupBox.Text = "Project Information";
			// 
			// AdditionalDaysTextBox
			// 
			this.AdditionalDaysTextBox.Location = new System.Drawing.Point(327, 196);
			this.AdditionalDaysTextBox.Name = "AdditionalDaysTextBox";
			this.AdditionalDaysTextBox.Size = new System.Drawing.Size(51, 20);
			this.AdditionalDaysTextBox.TabIndex = 9;
			this.AdditionalDaysTextBox.TextChanged += new System.EventHandler(this.AdditionalDaysTextBox_TextChanged);
			// 
			// AsBuildDateInfoLable
			// 
			this.AsBuildDateInfoLable.AutoSize = true;
			this.AsBuildDateInfoLable.Location = new System.Drawing.Point(63, 199);
			this.AsBuildDateInfoLable.Name = "AsBuildDateInfoLable";
			this.AsBuildDateInfoLable.Size = new System.Drawing.Size(258, 13);
			this.AsBuildDateInfoLable.TabIndex = 38;
			this.AsBuildDateInfoLable.Text = "Defaults to Construction Completion Date + 142 Days";
			// 
			// AddContactButton
			// 
			this.AddContactButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.AddContactButton.Location = new System.Drawing.Point(181, 445);
			this.AddContactButton.Name = "AddContactButton";
			this.AddContactButton.Size = new System.Drawing.Size(135, 23);
			this.AddContactButton.TabIndex = 36;
			this.AddContactButton.Text = "Add/Remove Contacts";
			this.AddContactButton.UseVisualStyleBackColor = true;
			this.AddContactButton.Click += new System.EventHandler(this.AddContactButton_Click);
			// 
			// ContactGroupBox
			// 
			this.ContactGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.ContactGroupBox.Controls.Add(this.ContactInformationTextBox);
			this.ContactGroupBox.Location = new System.Drawing.Point(237, 294);
			this.ContactGroupBox.Name = "ContactGroupBox";
			this.ContactGroupBox.Size = new System.Drawing.Size(220, 141);
			this.ContactGroupBox.TabIndex = 35;
			this.ContactGroupBox.TabStop = false;
			this.ContactGroupBox.Text = "Contact Information";
			// 
			// ContactInformationTextBox
			// 
			this.ContactInformationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.ContactInformationTextBox.Location = new System.Drawing.Point(3, 16);
			this.ContactInformationTextBox.Multiline = true;
			this.ContactInformationTextBox.Name = "ContactInformationTextBox";
			this.ContactInformationTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.ContactInformationTextBox.Size = new System.Drawing.Size(214, 121);
			this.ContactInformationTextBox.TabIndex = 12;
			// 
			// ContactsListBox
			// 
			this.ContactsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ContactsListBox.FormattingEnabled = true;
			this.ContactsListBox.HorizontalScrollbar = true;
			this.ContactsListBox.Location = new System.Drawing.Point(66, 310);
			this.ContactsListBox.Name = "ContactsListBox";
			this.ContactsListBox.Size = new System.Drawing.Size(165, 121);
			this.ContactsListBox.Sorted = true;
			this.ContactsListBox.TabIndex = 11;
			this.ContactsListBox.SelectedIndexChanged += new System.EventHandler(this.ContactsListBox_SelectedIndexChanged);
			// 
			// ContactsLabel
			// 
			this.ContactsLabel.AutoSize = true;
			this.ContactsLabel.Location = new System.Drawing.Point(6, 310);
			this.ContactsLabel.Name = "ContactsLabel";
			this.ContactsLabel.Size = new System.Drawing.Size(52, 13);
			this.ContactsLabel.TabIndex = 33;
			this.ContactsLabel.Text = "Contacts:";
			// 
			// ConstructionCompletionDateTimePicker
			// 
			this.ConstructionCompletionDateTimePicker.CustomFormat = "MMM dd, yyyy";
			this.ConstructionCompletionDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.ConstructionCompletionDateTimePicker.Location = new System.Drawing.Point(162, 117);
			this.ConstructionCompletionDateTimePicker.Name = "ConstructionCompletionDateTimePicker";
			this.ConstructionCompletionDateTimePicker.Size = new System.Drawing.Size(125, 20);
			this.ConstructionCompletionDateTimePicker.TabIndex = 6;
			this.ConstructionCompletionDateTimePicker.ValueChanged += new System.EventHandler(this.ConstructionCompletionDateTimePicker_ValueChanged);
			// 
			// AsBuiltDateTimePicker
			// 
			this.AsBuiltDateTimePicker.CustomFormat = "MMM dd, yyyy";
			this.AsBuiltDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.AsBuiltDateTimePicker.Location = new System.Drawing.Point(162, 143);
			this.AsBuiltDateTimePicker.Name = "AsBuiltDateTimePicker";
			this.AsBuiltDateTimePicker.Size = new System.Drawing.Size(125, 20);
			this.AsBuiltDateTimePicker.TabIndex = 7;
            // 
            // IFCDateTimePicker
            // 
            this.IFCDateTimePicker.CustomFormat = "MMM dd, yyyy";
            this.IFCDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.IFCDateTimePicker.Location = new System.Drawing.Point(162, 91);
			this.IFCDateTimePicker.Name = "IFCDateTimePicker";
			this.IFCDateTimePicker.Size = new System.Drawing.Size(125, 20);
			this.IFCDateTimePicker.TabIndex = 5;
			// 
			// SaveChangesButton
			// 
			this.SaveChangesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.SaveChangesButton.Location = new System.Drawing.Point(322, 445);
			this.SaveChangesButton.Name = "SaveChangesButton";
			this.SaveChangesButton.Size = new System.Drawing.Size(135, 23);
			this.SaveChangesButton.TabIndex = 20;
			this.SaveChangesButton.Text = "Save Changes";
			this.SaveChangesButton.UseVisualStyleBackColor = true;
			this.SaveChangesButton.Click += new System.EventHandler(this.SaveChangesButton_Click);
			// 
			// CommentsTextBox
			// 
			this.CommentsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.CommentsTextBox.Location = new System.Drawing.Point(66, 226);
			this.CommentsTextBox.Multiline = true;
			this.CommentsTextBox.Name = "CommentsTextBox";
			this.CommentsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.CommentsTextBox.Size = new System.Drawing.Size(388, 64);
			this.CommentsTextBox.TabIndex = 10;
			// 
			// CommentLabel
			// 
			this.CommentLabel.AutoSize = true;
			this.CommentLabel.Location = new System.Drawing.Point(8, 226);
			this.CommentLabel.Name = "CommentLabel";
			this.CommentLabel.Size = new System.Drawing.Size(59, 13);
			this.CommentLabel.TabIndex = 18;
			this.CommentLabel.Text = "Comments:";
			// 
			// ConstructionCompletionDateLabel
			// 
			this.ConstructionCompletionDateLabel.AutoSize = true;
			this.ConstructionCompletionDateLabel.Location = new System.Drawing.Point(6, 120);
			this.ConstructionCompletionDateLabel.Name = "ConstructionCompletionDateLabel";
			this.ConstructionCompletionDateLabel.Size = new System.Drawing.Size(150, 13);
			this.ConstructionCompletionDateLabel.TabIndex = 8;
			this.ConstructionCompletionDateLabel.Text = "Construction Completion Date:";
			// 
			// AsBuiltDateLabel
			// 
			this.AsBuiltDateLabel.AutoSize = true;
			this.AsBuiltDateLabel.Location = new System.Drawing.Point(85, 146);
			this.AsBuiltDateLabel.Name = "AsBuiltDateLabel";
			this.AsBuiltDateLabel.Size = new System.Drawing.Size(71, 13);
			this.AsBuiltDateLabel.TabIndex = 6;
			this.AsBuiltDateLabel.Text = "As Built Date:";
			// 
			// IFCDateLabel
			// 
			this.IFCDateLabel.AutoSize = true;
			this.IFCDateLabel.Location = new System.Drawing.Point(104, 94);
			this.IFCDateLabel.Name = "IFCDateLabel";
			this.IFCDateLabel.Size = new System.Drawing.Size(52, 13);
			this.IFCDateLabel.TabIndex = 4;
			this.IFCDateLabel.Text = "IFC Date:";
			// 
			// LongProjectNameTextBox
			// 
			this.LongProjectNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.LongProjectNameTextBox.Location = new System.Drawing.Point(162, 39);
			this.LongProjectNameTextBox.Name = "LongProjectNameTextBox";
			this.LongProjectNameTextBox.Size = new System.Drawing.Size(296, 20);
			this.LongProjectNameTextBox.TabIndex = 3;
			// 
			// LongProjectNamelabel
			// 
			this.LongProjectNamelabel.AutoSize = true;
			this.LongProjectNamelabel.Location = new System.Drawing.Point(55, 41);
			this.LongProjectNamelabel.Name = "LongProjectNamelabel";
			this.LongProjectNamelabel.Size = new System.Drawing.Size(101, 13);
			this.LongProjectNamelabel.TabIndex = 2;
			this.LongProjectNamelabel.Text = "Long Project Name:";
			// 
			// EnjProjectNameLabel
			// 
			this.EnjProjectNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.EnjProjectNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EnjProjectNameLabel.Location = new System.Drawing.Point(231, 36);
			this.EnjProjectNameLabel.Name = "EnjProjectNameLabel";
			this.EnjProjectNameLabel.Size = new System.Drawing.Size(232, 20);
			this.EnjProjectNameLabel.TabIndex = 1;
			// 
			// EnProjLabel
			// 
			this.EnProjLabel.AutoSize = true;
			this.EnProjLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EnProjLabel.Location = new System.Drawing.Point(4, 16);
			this.EnProjLabel.Name = "EnProjLabel";
			this.EnProjLabel.Size = new System.Drawing.Size(227, 20);
			this.EnProjLabel.TabIndex = 0;
			this.EnProjLabel.Text = "Engineering Project Name: ";
			// 
			// ProjectListBox
			// 
			this.ProjectListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.ProjectListBox.FormattingEnabled = true;
			this.ProjectListBox.Location = new System.Drawing.Point(7, 20);
			this.ProjectListBox.Name = "ProjectListBox";
			this.ProjectListBox.Size = new System.Drawing.Size(230, 446);
			this.ProjectListBox.Sorted = true;
			this.ProjectListBox.TabIndex = 0;
			this.ProjectListBox.SelectedIndexChanged += new System.EventHandler(this.ProjectListBox_SelectedIndexChanged);
			// 
			// CreationDateTimePicker
			// 
			this.CreationDateTimePicker.CustomFormat = "MMM dd, yyyy";
			this.CreationDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.CreationDateTimePicker.Location = new System.Drawing.Point(162, 65);
			this.CreationDateTimePicker.Name = "CreationDateTimePicker";
			this.CreationDateTimePicker.Size = new System.Drawing.Size(125, 20);
			this.CreationDateTimePicker.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(45, 68);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(111, 13);
			this.label1.TabIndex = 40;
			this.label1.Text = "Project Creation Date:";
			// 
			// ClosureDateTimePicker
			// 
			this.ClosureDateTimePicker.CustomFormat = "MMM dd, yyyy";
			this.ClosureDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.ClosureDateTimePicker.Location = new System.Drawing.Point(162, 169);
			this.ClosureDateTimePicker.Name = "ClosureDateTimePicker";
			this.ClosureDateTimePicker.Size = new System.Drawing.Size(125, 20);
			this.ClosureDateTimePicker.TabIndex = 8;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(49, 172);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(107, 13);
			this.label2.TabIndex = 42;
			this.label2.Text = "Project Closure Date:";
			// 
			// EngProjectInformationUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ProjectSettingsGroupBox);
			this.Name = "EngProjectInformationUserControl";
			this.Size = new System.Drawing.Size(718, 501);
			this.ProjectSettingsGroupBox.ResumeLayout(false);
			this.ProjectInformationGroupBox.ResumeLayout(false);
			this.ProjectInformationGroupBox.PerformLayout();
			this.ContactGroupBox.ResumeLayout(false);
			this.ContactGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;

		public EngProjectInformationUserControl()
		{
			InitializeComponent();
			
			// Assigning Text raises TextChanged inside this try. A failure in that handler,
			// including its configuration write, is therefore also reported as the not-found
			// exception.
			try
			{
				// The as-built offset in days comes from configuration. An empty value becomes
				// "0", so the label and the as-built date never start from an empty box.
				AdditionalDaysTextBox.Text = BeaconRCM.ConfigurationUtility.GetConfigValue(BeaconRCM.ConfigurationUtility.ConfigAttributes.Company_Profile.ToString(), BeaconRCM.ConfigurationUtility.CompanyProfileDataKeys.As_Built_Date_Addition.ToString());
				if (AdditionalDaysTextBox.Text.Length == 0)
				{
					AdditionalDaysTextBox.Text = "0";
				}
			}
			catch(Exception)
			{
				// Any failure while reading the offset ends construction of the control with this
				// message.
				throw new Exception("Configuration value " + BeaconRCM.ConfigurationUtility.ConfigAttributes.Company_Profile.ToString() + " not found.");
			}

			// The offset is assigned before PopulateControl, so the TextChanged handler has
			// already updated the label and written the value back by the time a project's dates
			// are loaded.
			setUpToolTips();
			
			this.Dock = DockStyle.Fill;
			// PopulateControl only refills the project list, so the caller selects the first item
			// to load its details.
			PopulateControl();
			// Selecting the first project triggers SelectedIndexChanged, which fills the detail
			// fields.
			if (ProjectListBox.Items.Count > 0)
			{
				ProjectListBox.SelectedIndex = 0;
			}
		}

		private void setUpToolTips()
		{
			// Delays are in milliseconds: the tip appears after one second and stays for five.
			ToolTip toolTip1 = new ToolTip();

			// Set up the delays for the ToolTip.
			toolTip1.AutoPopDelay = 5000;
			toolTip1.InitialDelay = 1000;
			toolTip1.ReshowDelay = 1000;
			// Force the ToolTip text to be displayed whether or not the form is active.
			toolTip1.ShowAlways = true;

			// Set up the ToolTip text for the buttons.
			toolTip1.SetToolTip(this.SaveChangesButton, "Save any changes made to the project information");
			toolTip1.SetToolTip(this.AddContactButton, "Add contacts to the project, must save chages to apply the add"); 
		}

		#region Populate Methods
		/// <summary>
		/// Responsible for populating the controls with their 
		/// initial values from the database on loading.
		/// </summary>
		public void PopulateControl()
		{
			PopulateProjectsList();

		}

		/// <summary>
		/// Selecting index 0 raises SelectedIndexChanged, which fills the contact text box. Because
		/// the list is sorted, index 0 is the alphabetically first name.
		/// </summary>
		public void PopulateContactsList(BeaconRCM.ProjectInformation prjInfo)
		{
			ContactsListBox.Items.Clear();
			foreach(BeaconRCM.Contact contact in prjInfo.ContactList)
			{
				// Each item keeps the contact's ID as Pk; the save and detail lookups use that
				// value rather than the name.
				ContactsListBox.Items.Add(new ContactListBoxItem(contact.Name, contact.ID));
			}
			if (ContactsListBox.Items.Count > 0)
			{
				ContactsListBox.SelectedIndex = 0;
			}
		}

		public void PopulateProjectsList()
		{
			ProjectListBox.Items.Clear();
			// Any exception, from the fetch or from one entry such as a null ProjectName, ends the
			// loop silently. The list then keeps the items added so far, and none if the fetch
			// itself failed.
			try
			{
				System.Collections.ArrayList projInfoArray =  MELRADEXDatabaseInterface.GetMELRADEXProjects();
				foreach(BeaconRCM.ProjectInformation prjInfo in projInfoArray)
				{
					ProjectListBoxItem item = new ProjectListBoxItem(prjInfo.ProjectName, prjInfo.MELRADEXProjectID);
					// Projects with an empty name are not listed.
					if (item.Name.Length == 0)
					{
						continue;
					}
					ProjectListBox.Items.Add(item);
				}
			}
			catch(Exception) 
			{
			}
		}
		#endregion

		#region Events
		private void SaveChangesButton_Click(object sender, System.EventArgs e)
		{
			// The save reads the project by Pk through ConfigurationUtility, while
			// setProjectInformation loads through InformationUtility by name and Pk. Fields not
			// assigned below keep the values of this fetched object.
			int prjPk = getCurrentlySelectedProjectPk();
			// The project is fetched before the -1 check, so GetProjectInformation also receives
			// -1 when nothing is selected.
			BeaconRCM.ProjectInformation savePrj = BeaconRCM.ConfigurationUtility.GetProjectInformation(prjPk);
			if (prjPk < 0)
			{
				return;
			}
			
			string projName = LongProjectNameTextBox.Text.Trim();
			string comment = CommentsTextBox.Text.Trim();

			// Picker values carry a time of day as well as the date, and are saved with it.
			DateTime creationDate = CreationDateTimePicker.Value;
			DateTime ifcDate = IFCDateTimePicker.Value;
			DateTime asBuiltDate = AsBuiltDateTimePicker.Value;
			DateTime constructionCompletionDate = ConstructionCompletionDateTimePicker.Value;
			DateTime closureDate = ClosureDateTimePicker.Value;
			// The contact list is rebuilt from the list box, keeping only IDs, before both the
			// project and its contacts are written.
			savePrj.ContactList.Clear();

			savePrj.LongName = projName;
			savePrj.Comment = comment;
			
			savePrj.CreationDate = adjustYearIfNeeded(creationDate);
			savePrj.EngineeringEndDate = adjustYearIfNeeded(ifcDate);
			savePrj.ConstructionDate = adjustYearIfNeeded(constructionCompletionDate);
			savePrj.AsBuiltDate = adjustYearIfNeeded(asBuiltDate);
			savePrj.ClosureDate = adjustYearIfNeeded(closureDate);

			foreach (ContactListBoxItem item in ContactsListBox.Items)
			{
				BeaconRCM.Contact contact = new BeaconRCM.Contact();
				// Only the Pk is copied; every other contact field keeps the Contact defaults.
				contact.ID = item.Pk;
				savePrj.ContactList.Add(contact);
			}

			BeaconRCM.ConfigurationUtility.SetProjectInformation(savePrj);
			BeaconRCM.ConfigurationUtility.UpdateContactList(savePrj);
			// Reloads from storage after saving, so the fields show what was stored, with years
			// adjusted.
			setProjectInformation(prjPk);
		}

		private void ClearFields()
		{
			EnjProjectNameLabel.Text = "";
			LongProjectNameTextBox.Text = "";
			CommentsTextBox.Text = "";
			CreationDateTimePicker.Value = DateTime.Now;
			IFCDateTimePicker.Value = DateTime.Now;
			// Completion is set after as-built, so when its value changes its handler replaces
			// this as-built value with now plus the offset days.
			AsBuiltDateTimePicker.Value = DateTime.Now;
			ConstructionCompletionDateTimePicker.Value = DateTime.Now;
			ClosureDateTimePicker.Value = DateTime.Now;
			ContactsListBox.Items.Clear();
			ContactInformationTextBox.Clear();
		}

		/// <summary>
		/// Returns -1 when no project is selected; callers treat -1 as no selection.
		/// </summary>
		private int getCurrentlySelectedProjectPk()
		{
			ProjectListBoxItem prjItem = (ProjectListBoxItem) ProjectListBox.SelectedItem;
			if (prjItem != null)
			{
				return prjItem.Pk;
			}
			return -1;
		}

		/// <summary>
		/// Same -1 rule as the project lookup; the contact handler skips -1.
		/// </summary>
		private int getCurrentlySelectedContactPk()
		{
			ContactListBoxItem ctcItem = (ContactListBoxItem) ContactsListBox.SelectedItem;
			if (ctcItem != null)
			{
				return ctcItem.Pk;
			}
			return -1;
		}
		
		#endregion

		private void ProjectListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int prjPk = getCurrentlySelectedProjectPk();
			if (prjPk != -1)
			{
				setProjectInformation(prjPk);
			}
		}

		private void setProjectInformation(int projectPk)
		{
			// ClearFields sets every picker to now, so a project with no stored information shows
			// today's dates.
			ClearFields();
			BeaconRCM.ProjectInformation prjInfo = null;
			// The item's ToString is the project name, so the lookup gets both the name and the Pk
			// of the selected entry.
			string strSelectedItem = ProjectListBox.SelectedItem.ToString();
            prjInfo = InformationUtility.GetProjectInformation(strSelectedItem, projectPk);
			if (prjInfo != null)
			{

				EnjProjectNameLabel.Text = prjInfo.ProjectName;
				LongProjectNameTextBox.Text = prjInfo.LongName;

				CommentsTextBox.Text = prjInfo.Comment;

				// Loaded dates pass the 1753 floor before assignment because a DateTimePicker
				// rejects values below its default MinDate of Jan 1, 1753 with
				// ArgumentOutOfRangeException.
				CreationDateTimePicker.Value = adjustYearIfNeeded(prjInfo.CreationDate);

				IFCDateTimePicker.Value = adjustYearIfNeeded(prjInfo.EngineeringEndDate);
				// The completion date is set before the stored as-built date: setting completion
				// fires ValueChanged, which sets as-built to completion plus the offset, and the
				// stored as-built value then replaces that.
				ConstructionCompletionDateTimePicker.Value = adjustYearIfNeeded(prjInfo.ConstructionDate);
				AsBuiltDateTimePicker.Value = adjustYearIfNeeded(prjInfo.AsBuiltDate);
				ClosureDateTimePicker.Value = adjustYearIfNeeded(prjInfo.ClosureDate);

				PopulateContactsList(prjInfo);
			}
		}

		private void ContactsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int ctcPk = getCurrentlySelectedContactPk();
			if (ctcPk != -1)
			{
				// Each selection fetches the full contact by Pk and rebuilds the text box from
				// scratch, one field per CRLF-ended line.
				BeaconRCM.Contact contactInfo = BeaconRCM.ConfigurationUtility.GetContactInformation(ctcPk);
				string info = "Name: " + contactInfo.Name + "\r\n";
				info = info + "Position: " + contactInfo.Position + "\r\n";
				info = info + "Email: " + contactInfo.Email + "\r\n";
				info = info + "Phone: " + contactInfo.PhoneNumber + "\r\n";
				info = info + "Comment: " + contactInfo.Comment + "\r\n";
				ContactInformationTextBox.Text = info;
			}
		}

		/// <summary>
		/// Equality uses Name only, so two projects with the same name and different Pk compare
		/// equal.
		/// </summary>
		public class ProjectListBoxItem
		{
			/// <summary>
			/// Also the display text, so the list box sorts and shows projects by this name.
			/// </summary>
			public string Name;
			public int Pk;
			public ProjectListBoxItem(string name, int pk)
			{
				Name = name;
				Pk = pk;
			}
			public override string ToString()
			{
				return Name;
			}

			public override bool Equals(object obj)
			{
				// ListBox lookups such as Items.Contains and IndexOf use Equals, so they match
				// projects by name.
				if (obj is ProjectListBoxItem)
				{
					ProjectListBoxItem compare = (ProjectListBoxItem) obj;
					return Name.Equals(compare.Name);
				}
				return false;
			}
		}

		public class ContactListBoxItem
		{
			public string Name;
			public int Pk;
			public ContactListBoxItem(string name, int pk)
			{
				Name = name;
				Pk = pk;
			}
			public override string ToString()
			{
				return Name;
			}
			/// <summary>
			/// Equality uses Name only. DBNull compares unequal.
			/// </summary>
			public override bool Equals(object obj)
			{
				// Anything other than DBNull goes to the cast, which throws InvalidCastException
				// for a type other than ContactListBoxItem.
				if (obj is System.DBNull)
				{
					return false;
				}
				else
				{
					ContactListBoxItem compare = (ContactListBoxItem) obj;
					return Name.Equals(compare.Name);
				}
			}
		}

		private void AddContactButton_Click(object sender, System.EventArgs e)
		{
			int prjPk = getCurrentlySelectedProjectPk();
			if (prjPk != -1)
			{
				ManageContactsForm mgdcForm = new ManageContactsForm();
				// The dialog gets the list box's current contacts. Afterwards the list box is
				// replaced with the dialog's CurrentContacts, and nothing is stored until Save
				// Changes.
				mgdcForm.Populate(prjPk, ContactsListBox.Items);
				mgdcForm.ShowDialog();
				// ShowDialog's result is not checked, so the list box is replaced however the
				// dialog is closed.
				ContactsListBox.Items.Clear();
				ContactsListBox.Items.AddRange(mgdcForm.CurrentContacts);
			}
		}

		/// <summary>
		/// Runs on every date read from a project and on every date before it is saved, so both
		/// directions share the same 1753 floor.
		/// </summary>
		private DateTime adjustYearIfNeeded(DateTime original)
		{
			// Building from Ticks gives a value of DateTimeKind.Unspecified whatever the
			// original's Kind was.
			DateTime newDate = new DateTime(original.Ticks);

			// Years before 1753 are shifted forward past it, so a date loaded or saved is never
			// earlier than 1754. Example: year 1 gets 1753 - 1 + 1 = 1753 years added and becomes
			// year 1754. Years of 1753 and later come back unchanged.
			if (newDate.Year < 1753)
			{
				int yearsToAdd = 1753 - newDate.Year + 1;
				// AddYears keeps month and day where it can: Feb 29 of year 4 gets 1750 years, and
				// because 1754 is not a leap year it becomes Feb 28, 1754.
				newDate = newDate.AddYears(yearsToAdd);
			}

			return newDate;
		}

		private void RefreshListButton_Click(object sender, System.EventArgs e)
		{
			// When the reload finds no projects, nothing is selected and the detail fields keep
			// the previous project's values.
			PopulateControl();
			if (ProjectListBox.Items.Count > 0)
			{
				ProjectListBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Compares the fields on screen with a fresh load of the selected project. It returns
		/// false when that load gives null, and it compares dates exactly, time of day included.
		/// </summary>
		private bool dataHasChanged()
		{
			bool hasChanged = false;
			BeaconRCM.ProjectInformation oirginalInfo = null;
			int prjPk = getCurrentlySelectedProjectPk();
			string strSelectedItem = ProjectListBox.SelectedItem.ToString();

			string projName = LongProjectNameTextBox.Text.Trim();
			string comment = CommentsTextBox.Text.Trim();
			DateTime ifcDate = IFCDateTimePicker.Value;
			DateTime asBuiltDate = AsBuiltDateTimePicker.Value;
			DateTime constructionCompletionDate = ConstructionCompletionDateTimePicker.Value;

			oirginalInfo = InformationUtility.GetProjectInformation(strSelectedItem, prjPk);
			if (oirginalInfo != null)
			{
				// Any difference in name, comment, completion, IFC or as-built date, or contact
				// count counts as changed. Creation and closure dates are not compared.
				if (!(oirginalInfo.LongName.CompareTo(projName) == 0 &&
					oirginalInfo.Comment.CompareTo(comment) == 0 &&
					oirginalInfo.ConstructionDate.CompareTo(constructionCompletionDate) == 0 &&
					oirginalInfo.EngineeringEndDate.CompareTo(ifcDate) == 0 &&
					oirginalInfo.AsBuiltDate.CompareTo(asBuiltDate) == 0 &&
					oirginalInfo.ContactList.Count == ContactsListBox.Items.Count))
				{
					hasChanged = true;
				}
			}
			return hasChanged;
		}

		/// <summary>
		/// Changing the completion date, including when the fields are cleared, overwrites the
		/// as-built picker with the derived default; loading a project then sets its stored one.
		/// </summary>
		private void ConstructionCompletionDateTimePicker_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateAsBuiltDate();
		}

		/// <summary>
		/// Sets as-built to construction completion plus the offset box's days. Text that does not
		/// parse counts as 0. Example: completion Mar 01 with 30 days gives Mar 31.
		/// </summary>
		private void UpdateAsBuiltDate()
		{
			int days = 0;

			try
			{
				// Convert.ToInt32 accepts surrounding spaces and negative numbers, so -10 puts
				// as-built ten days before completion. Empty, non-numeric or overflowing text
				// falls back to 0.
				days = Convert.ToInt32(AdditionalDaysTextBox.Text);
			}
			catch
			{
				days = 0;
			}

			// MAX_DAYS is 36500 days, which is 100 years of 365 days. A larger value warns and
			// falls back to 0 days, but the box text is left as typed.
			if (days > MAX_DAYS)
			{
				// The warning appears on every keystroke or completion change while the box holds
				// a number above MAX_DAYS.
				MessageBox.Show("Cannot add more then 100 years to as built.", null, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				days = 0;
			}

			TimeSpan additionDays = new TimeSpan(days, 0, 0, 0);
			DateTime cedate = ConstructionCompletionDateTimePicker.Value;
			// With 0 days the as-built date equals completion, including its time of day.
			AsBuiltDateTimePicker.Value = cedate.Add(additionDays);
		}

		/// <summary>
		/// Every keystroke that yields a whole number re-derives the as-built date and writes the
		/// box text to configuration. Text that does not parse only changes the label and writes
		/// nothing.
		/// </summary>
		private void AdditionalDaysTextBox_TextChanged(object sender, System.EventArgs e)
		{
			int days = 0;
			try
			{
				// Empty text, text that is not a number and values beyond Int32 all land here.
				// They leave the as-built date and the configuration unchanged.
				days = Convert.ToInt32(AdditionalDaysTextBox.Text);
			}
			catch
			{
				AsBuildDateInfoLable.Text = "Defaults to Construction Completion Date + ??? Days";
				return;
			}

			// Below 9999 the label shows days; from 9999 it shows whole years of 365 days.
			// Example: 10000 days shows 27 Years.
			int years = days / DAYS_IN_YEAR;
			// The first branch shows the text as typed, such as -5. Example: 40000 days gives 109
			// Years (40000 / 365). From 3649635 days (9999 * 365), years reaches 9999 and the
			// label shows ???.
			if (days < 9999)
			{
				AsBuildDateInfoLable.Text = "Defaults to Construction Completion Date + " + AdditionalDaysTextBox.Text + " Days";
			}
			else if (years < 9999)
			{
				AsBuildDateInfoLable.Text = "Defaults to Construction Completion Date + " + years.ToString() + " Years";
			}
			else
			{
				AsBuildDateInfoLable.Text = "Defaults to Construction Completion Date + ??? Days";
			}

			UpdateAsBuiltDate();

			// The text is stored as typed, even when UpdateAsBuiltDate rejected it. For example,
			// 40000 shows 109 Years, warns, sets as-built equal to completion and still stores
			// 40000.
			BeaconRCM.ConfigurationUtility.SetConfigValue(BeaconRCM.ConfigurationUtility.ConfigAttributes.Company_Profile.ToString(), BeaconRCM.ConfigurationUtility.CompanyProfileDataKeys.As_Built_Date_Addition.ToString(), AdditionalDaysTextBox.Text);
		}
	}
}
