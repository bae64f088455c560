/*
 * Builds a loop or tag search filter from a chosen unit, one text box per name component of that
 * unit, an optional project, approval statuses and a date range. The unit button first loads the
 * project list, then opens UnitLookupForm modally with this control set as its parent. Whenever
 * the unit or AttributeType changes, PopulateNameComponents rebuilds the component boxes and the
 * componentTextBoxes map together. GetSearchFilter reads that map and copies each non-empty value
 * into the filter property of the same name by reflection. The project list is filled lazily, at
 * most once, on the first drop-down or unit lookup.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BeaconRCM;

namespace TagCheckerTool
{
    /// <summary>
    /// The search filter shared by the loop and tag screens: a MELRADEX unit (chosen in
    /// UnitLookupForm), one text box per name component of that unit (the loop or the tag
    /// components, by AttributeType), an optional project, the approval filters of the approval
    /// screens and a date range. GetSearchFilter turns it into a SearchFilterLoop or a
    /// SearchFilterTag.
    /// </summary>
    public class SearchFilterUserControl : UserControl
    {
        /// <summary>
        /// These strings are both the approval combo items and the values LoopApprovalStatus and
        /// TagApprovalStatus return, so callers can compare against these constants.
        /// </summary>
        public const string APPROVAL_ALL = "ALL";
        public const string APPROVAL_APPROVED = "APPROVED";
        public const string APPROVAL_NOT_APPROVED = "NOT APPROVED";

        private Label UnitLabel;
        private TextBox UnitTextBox;
        private Button UnitLookupButton;
        private Label ProjectLabel;
        private ComboBox ProjectComboBox;
        private FlowLayoutPanel NameComponentsPanel;
        private Label LoopApprovalLabel;
        private ComboBox LoopApprovalComboBox;
        private Label TagApprovalLabel;
        private ComboBox TagApprovalComboBox;
        private Label StartDateLabel;
        private DateTimePicker StartDateTimePicker;
        private Label EndDateLabel;
        private DateTimePicker EndDateTimePicker;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stays null until a unit is passed to UpdateFilterUnit; Reset sets it back to null, and
        /// while it is null the component panel stays empty.
        /// </summary>
        private Unit unit = null;
        private NameComponent.AttributeType attributeType = NameComponent.AttributeType.Loop;
        private bool fromLoopApproval = false;
        private bool fromTagApproval = false;
        /// <summary>
        /// Set before the database is queried, so a failed query is not retried and the list keeps
        /// only the all-projects entry.
        /// </summary>
        private bool projectsLoaded = false;

        /// <summary>
        /// The value text box of each name component, keyed by its NameOrder.
        /// </summary>
        private Hashtable componentTextBoxes = new Hashtable();

        public SearchFilterUserControl()
        {
            InitializeComponent();
            // APPROVAL_ALL must stay first in both lists, because Reset selects index 0 to mean
            // "all".
            LoopApprovalComboBox.Items.AddRange(new object[] { APPROVAL_ALL, APPROVAL_APPROVED, APPROVAL_NOT_APPROVED });
            TagApprovalComboBox.Items.AddRange(new object[] { APPROVAL_ALL, APPROVAL_APPROVED, APPROVAL_NOT_APPROVED });
            // Both flags are false here, so the approval and date controls start hidden.
            SetApprovalControlsVisible();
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
            this.UnitLabel = new System.Windows.Forms.Label();
            this.UnitTextBox = new System.Windows.Forms.TextBox();
            this.UnitLookupButton = new System.Windows.Forms.Button();
            this.ProjectLabel = new System.Windows.Forms.Label();
            this.ProjectComboBox = new System.Windows.Forms.ComboBox();
            this.NameComponentsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.LoopApprovalLabel = new System.Windows.Forms.Label();
            this.LoopApprovalComboBox = new System.Windows.Forms.ComboBox();
            this.TagApprovalLabel = new System.Windows.Forms.Label();
            this.TagApprovalComboBox = new System.Windows.Forms.ComboBox();
            this.StartDateLabel = new System.Windows.Forms.Label();
            this.StartDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.EndDateLabel = new System.Windows.Forms.Label();
            this.EndDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // UnitLabel
            // 
            this.UnitLabel.AutoSize = true;
            this.UnitLabel.Location = new System.Drawing.Point(3, 3);
            this.UnitLabel.Name = "UnitLabel";
            this.UnitLabel.Text = "Unit:";
            // 
            // UnitTextBox
            // 
            this.UnitTextBox.Location = new System.Drawing.Point(3, 18);
            this.UnitTextBox.Name = "UnitTextBox";
            this.UnitTextBox.ReadOnly = true;
            this.UnitTextBox.Size = new System.Drawing.Size(168, 20);
            this.UnitTextBox.TabIndex = 0;
            // 
            // UnitLookupButton
            // 
            this.UnitLookupButton.Location = new System.Drawing.Point(174, 17);
            this.UnitLookupButton.Name = "UnitLookupButton";
            this.UnitLookupButton.Size = new System.Drawing.Size(28, 22);
            this.UnitLookupButton.TabIndex = 1;
            this.UnitLookupButton.Text = "...";
            this.UnitLookupButton.UseVisualStyleBackColor = true;
            this.UnitLookupButton.Click += new System.EventHandler(this.UnitLookupButton_Click);
            // 
            // ProjectLabel
            // 
            this.ProjectLabel.AutoSize = true;
            this.ProjectLabel.Location = new System.Drawing.Point(3, 44);
            this.ProjectLabel.Name = "ProjectLabel";
            this.ProjectLabel.Text = "Project:";
            // 
            // ProjectComboBox
            // 
            this.ProjectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProjectComboBox.Location = new System.Drawing.Point(3, 59);
            this.ProjectComboBox.Name = "ProjectComboBox";
            this.ProjectComboBox.Size = new System.Drawing.Size(199, 21);
            this.ProjectComboBox.DropDownWidth = 300;
            this.ProjectComboBox.TabIndex = 2;
            this.ProjectComboBox.DropDown += new System.EventHandler(this.ProjectComboBox_DropDown);
            // 
            // NameComponentsPanel
            // 
            this.NameComponentsPanel.AutoScroll = true;
            this.NameComponentsPanel.Location = new System.Drawing.Point(0, 84);
            this.NameComponentsPanel.Name = "NameComponentsPanel";
            this.NameComponentsPanel.Size = new System.Drawing.Size(204, 120);
            this.NameComponentsPanel.TabIndex = 3;
            // 
            // LoopApprovalLabel
            // 
            this.LoopApprovalLabel.AutoSize = true;
            this.LoopApprovalLabel.Location = new System.Drawing.Point(3, 211);
            this.LoopApprovalLabel.Name = "LoopApprovalLabel";
            this.LoopApprovalLabel.Text = "Loop approval:";
            // 
            // LoopApprovalComboBox
            // 
            this.LoopApprovalComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LoopApprovalComboBox.Location = new System.Drawing.Point(92, 208);
            this.LoopApprovalComboBox.Name = "LoopApprovalComboBox";
            this.LoopApprovalComboBox.Size = new System.Drawing.Size(110, 21);
            this.LoopApprovalComboBox.TabIndex = 4;
            // 
            // TagApprovalLabel
            // 
            this.TagApprovalLabel.AutoSize = true;
            this.TagApprovalLabel.Location = new System.Drawing.Point(3, 235);
            this.TagApprovalLabel.Name = "TagApprovalLabel";
            this.TagApprovalLabel.Text = "Tag approval:";
            // 
            // TagApprovalComboBox
            // 
            this.TagApprovalComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TagApprovalComboBox.Location = new System.Drawing.Point(92, 232);
            this.TagApprovalComboBox.Name = "TagApprovalComboBox";
            this.TagApprovalComboBox.Size = new System.Drawing.Size(110, 21);
            this.TagApprovalComboBox.TabIndex = 5;
            // 
            // StartDateLabel
            // 
            this.StartDateLabel.AutoSize = true;
            this.StartDateLabel.Location = new System.Drawing.Point(3, 259);
            this.StartDateLabel.Name = "StartDateLabel";
            this.StartDateLabel.Text = "From:";
            // 
            // StartDateTimePicker
            // 
            this.StartDateTimePicker.Enabled = false;
            this.StartDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.StartDateTimePicker.Location = new System.Drawing.Point(92, 256);
            this.StartDateTimePicker.Name = "StartDateTimePicker";
            this.StartDateTimePicker.Size = new System.Drawing.Size(110, 20);
            this.StartDateTimePicker.TabIndex = 6;
            // 
            // EndDateLabel
            // 
            this.EndDateLabel.AutoSize = true;
            this.EndDateLabel.Location = new System.Drawing.Point(3, 283);
            this.EndDateLabel.Name = "EndDateLabel";
            this.EndDateLabel.Text = "To:";
            // 
            // EndDateTimePicker
            // 
            this.EndDateTimePicker.Enabled = false;
            this.EndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.EndDateTimePicker.Location = new System.Drawing.Point(92, 280);
            this.EndDateTimePicker.Name = "EndDateTimePicker";
            this.EndDateTimePicker.Size = new System.Drawing.Size(110, 20);
            this.EndDateTimePicker.TabIndex = 7;
            // 
            // SearchFilterUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UnitLabel);
            this.Controls.Add(this.UnitTextBox);
            this.Controls.Add(this.UnitLookupButton);
            this.Controls.Add(this.ProjectLabel);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.NameComponentsPanel);
            this.Controls.Add(this.LoopApprovalLabel);
            this.Controls.Add(this.LoopApprovalComboBox);
            this.Controls.Add(this.TagApprovalLabel);
            this.Controls.Add(this.TagApprovalComboBox);
            this.Controls.Add(this.StartDateLabel);
            this.Controls.Add(this.StartDateTimePicker);
            this.Controls.Add(this.EndDateLabel);
            this.Controls.Add(this.EndDateTimePicker);
            this.Name = "SearchFilterUserControl";
            this.Size = new System.Drawing.Size(204, 304);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Properties
        /// <summary>
        /// Which name components the filter shows: the unit's loop or tag components.
        /// </summary>
        public NameComponent.AttributeType AttributeType
        {
            get { return attributeType; }
            set
            {
                attributeType = value;
                // Rebuilding discards any values already typed into the component boxes.
                PopulateNameComponents();
            }
        }

        public bool FromLoopApproval
        {
            get { return fromLoopApproval; }
            set
            {
                fromLoopApproval = value;
                // Visibility is recomputed from both flags each time, so the order in which a
                // screen sets them does not matter.
                SetApprovalControlsVisible();
            }
        }

        public bool FromTagApproval
        {
            get { return fromTagApproval; }
            set
            {
                fromTagApproval = value;
                SetApprovalControlsVisible();
            }
        }

        /// <summary>
        /// The MELRADEX unit chosen; null until one is chosen.
        /// </summary>
        public Unit Unit
        {
            get { return unit; }
        }

        public string LoopApprovalStatus
        {
            // No item is selected until Reset or the user picks one, and that case is reported as
            // APPROVAL_ALL.
            get { return LoopApprovalComboBox.SelectedItem == null ? APPROVAL_ALL : (string)LoopApprovalComboBox.SelectedItem; }
        }

        public string TagApprovalStatus
        {
            get { return TagApprovalComboBox.SelectedItem == null ? APPROVAL_ALL : (string)TagApprovalComboBox.SelectedItem; }
        }

        public DateTime StartDate
        {
            // The picker value is returned even when the pickers are disabled or hidden, so
            // callers decide whether the date range applies.
            get { return StartDateTimePicker.Value; }
        }

        public DateTime EndDate
        {
            get { return EndDateTimePicker.Value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Clears the unit, the component values, the project, the approval filters and the dates.
        /// </summary>
        public void Reset()
        {
            unit = null;
            UnitTextBox.Text = string.Empty;
            // The project list is empty until LoadProjects has run; once filled, index 0 is the
            // all-projects entry.
            if (ProjectComboBox.Items.Count > 0)
            {
                ProjectComboBox.SelectedIndex = 0;
            }
            LoopApprovalComboBox.SelectedIndex = 0;
            TagApprovalComboBox.SelectedIndex = 0;
            StartDateTimePicker.Value = DateTime.Today;
            EndDateTimePicker.Value = DateTime.Today;
            // The unit is null at this point, so the component panel is emptied.
            PopulateNameComponents();
        }

        public void SetDateFilterEnabledStatus(bool enabled)
        {
            // The pickers start disabled in InitializeComponent, and only this method changes
            // that.
            StartDateTimePicker.Enabled = enabled;
            EndDateTimePicker.Enabled = enabled;
        }

        /// <summary>
        /// Called by UnitLookupForm with the unit chosen there.
        /// </summary>
        public void UpdateFilterUnit(Unit newUnit)
        {
            unit = newUnit;
            // Passing null clears the unit name, and the rebuild below then empties the component
            // panel.
            UnitTextBox.Text = newUnit == null ? string.Empty : newUnit.ToString();
            PopulateNameComponents();
        }

        /// <summary>
        /// The project chosen, or null for all projects.
        /// </summary>
        public ProjectInformation getProject()
        {
            ProjectInformation project = ProjectComboBox.SelectedItem as ProjectInformation;
            // The all-projects entry, or no selection, gives null, which GetSearchFilter and the
            // unit lookup treat as no project restriction.
            if (project == null || project.MELRADEXProjectID == ProjectInformation.ALL_PROJECTS_ID)
            {
                return null;
            }
            return project;
        }

        /// <summary>
        /// A SearchFilterLoop (loops) or SearchFilterTag (tags) with the unit, the component
        /// values typed and the chosen project.
        /// </summary>
        public SearchFilter GetSearchFilter()
        {
            SearchFilter filter;
            ProjectInformation project = getProject();
            // Any AttributeType other than Tag produces a loop filter.
            if (attributeType == NameComponent.AttributeType.Tag)
            {
                SearchFilterTag tagFilter = new SearchFilterTag();
                if (project != null)
                {
                    tagFilter.EngProjectID = project.ID;
                    tagFilter.MelradexProjectID = project.MELRADEXProjectID;
                }
                filter = tagFilter;
            }
            else
            {
                SearchFilterLoop loopFilter = new SearchFilterLoop();
                if (project != null)
                {
                    loopFilter.EngProjectID = project.ID;
                    // The two filter types name the MELRADEX project ID property differently:
                    // MelradexProjectID for tags and MELRADEXEngProjectID for loops.
                    loopFilter.MELRADEXEngProjectID = project.MELRADEXProjectID;
                }
                filter = loopFilter;
            }
            filter.Unit = unit;
            if (unit != null)
            {
                // The unit's own name parts are always part of the filter.
                SetFilterValue(filter, NameComponent.NameOrder.PlantName, unit.PlantName);
                // When the unit's components include PlantName or UnitNumber, the loop below
                // overwrites these values with the trimmed, upper-cased text of their read-only
                // boxes.
                SetFilterValue(filter, NameComponent.NameOrder.UnitNumber, unit.UnitNumber);
            }
            // Hashtable order is unspecified, but each key writes a different property, so the
            // order has no effect. Blank boxes are skipped and leave the filter's default value.
            // For example, "  fic " becomes "FIC".
            foreach (DictionaryEntry entry in componentTextBoxes)
            {
                TextBox valueTextBox = (TextBox)entry.Value;
                if (valueTextBox.Text.Trim().Length > 0)
                {
                    SetFilterValue(filter, (NameComponent.NameOrder)entry.Key, valueTextBox.Text.Trim().ToUpper());
                }
            }
            return filter;
        }

        /// <summary>
        /// The value typed for one name component; empty when the unit has no such component.
        /// </summary>
        public string GetComponentValue(NameComponent.NameOrder component)
        {
            // A missing key gives null from the Hashtable indexer rather than an exception, so
            // components the unit lacks return an empty string.
            TextBox valueTextBox = (TextBox)componentTextBoxes[component];
            return valueTextBox == null ? string.Empty : valueTextBox.Text.Trim().ToUpper();
        }
        #endregion

        #region private methods
        /// <summary>
        /// The search filters name their properties after the name components (AreaName,
        /// LoopNumber ...); a component the filter has no property for is skipped.
        /// </summary>
        private static void SetFilterValue(SearchFilter filter, NameComponent.NameOrder component, string value)
        {
            // The property is found by the enum member's name; for example, NameOrder.LoopNumber
            // looks up "LoopNumber". A value is written only when the property exists, is a string
            // and is writable.
            PropertyInfo property = filter.GetType().GetProperty(component.ToString());
            if (property != null && property.PropertyType == typeof(string) && property.CanWrite)
            {
                property.SetValue(filter, value, null);
            }
        }

        private void SetApprovalControlsVisible()
        {
            // The tag approval screen shows both approval combos, and the loop approval screen
            // shows only the loop one. The dates follow the loop approval visibility.
            bool showLoopApproval = fromLoopApproval || fromTagApproval;
            LoopApprovalLabel.Visible = showLoopApproval;
            LoopApprovalComboBox.Visible = showLoopApproval;
            TagApprovalLabel.Visible = fromTagApproval;
            TagApprovalComboBox.Visible = fromTagApproval;
            // Only the approval screens have a date filter.
            StartDateLabel.Visible = showLoopApproval;
            StartDateTimePicker.Visible = showLoopApproval;
            EndDateLabel.Visible = showLoopApproval;
            EndDateTimePicker.Visible = showLoopApproval;
        }

        /// <summary>
        /// One label and text box per name component of the unit, in the unit's order.
        /// </summary>
        private void PopulateNameComponents()
        {
            NameComponentsPanel.SuspendLayout();
            NameComponentsPanel.Controls.Clear();
            // Cleared together with the panel so the map holds exactly the boxes currently shown.
            componentTextBoxes.Clear();
            if (unit != null)
            {
                System.Collections.Generic.List<NameComponent> nameComponents =
                    attributeType == NameComponent.AttributeType.Tag ? unit.TagComponents : unit.LoopComponents;
                // A unit with no list for this attribute type leaves the panel empty.
                if (nameComponents != null)
                {
                    foreach (NameComponent component in nameComponents)
                    {
                        if (componentTextBoxes.ContainsKey(component.Attribute))
                        {
                            // When an attribute appears more than once in the list, only its first
                            // occurrence gets a box.
                            continue;
                        }
                        Label componentLabel = new Label();
                        componentLabel.AutoSize = false;
                        componentLabel.Size = new Size(92, 20);
                        componentLabel.Margin = new Padding(3, 3, 0, 0);
                        componentLabel.Text = NameComponent.GetAttributeName(component.Attribute) + ":";
                        TextBox valueTextBox = new TextBox();
                        valueTextBox.CharacterCasing = CharacterCasing.Upper;
                        // A component size of 0 or less falls back to 32767, the TextBox default
                        // limit. A size of 4 allows 4 characters.
                        valueTextBox.MaxLength = component.Size > 0 ? component.Size : 32767;
                        valueTextBox.Width = 100;
                        // Named after the enum member, for example "LoopNumberTextBox".
                        valueTextBox.Name = component.Attribute.ToString() + "TextBox";
                        // The unit's own parts are fixed by the unit chosen.
                        if (component.Attribute == NameComponent.NameOrder.UnitNumber)
                        {
                            valueTextBox.Text = unit.UnitNumber;
                            valueTextBox.ReadOnly = true;
                        }
                        else if (component.Attribute == NameComponent.NameOrder.PlantName)
                        {
                            valueTextBox.Text = unit.PlantName;
                            valueTextBox.ReadOnly = true;
                        }
                        NameComponentsPanel.Controls.Add(componentLabel);
                        NameComponentsPanel.Controls.Add(valueTextBox);
                        // One component (label and box) per line.
                        NameComponentsPanel.SetFlowBreak(valueTextBox, true);
                        componentTextBoxes[component.Attribute] = valueTextBox;
                    }
                }
            }
            NameComponentsPanel.ResumeLayout();
        }

        private void LoadProjects()
        {
            if (projectsLoaded)
            {
                return;
            }
            projectsLoaded = true;
            // A placeholder entry with ALL_PROJECTS_ID in both IDs; getProject recognises it by
            // MELRADEXProjectID and returns null for it.
            ProjectInformation allProjects = new ProjectInformation();
            allProjects.ProjectName = ProjectInformation.ALL_PROJECTS;
            allProjects.MELRADEXProjectID = ProjectInformation.ALL_PROJECTS_ID;
            allProjects.ID = ProjectInformation.ALL_PROJECTS_ID;
            ProjectComboBox.Items.Add(allProjects);
            try
            {
                foreach (ProjectInformation project in MELRADEXDatabaseInterface.GetMELRADEXProjects())
                {
                    ProjectComboBox.Items.Add(project);
                }
            }
            catch (Exception e)
            {
                // The failure is only logged, and the combo keeps just the all-projects entry.
                BeaconLogger.post("SearchFilterUserControl::LoadProjects " + e.Message);
            }
            // Runs only on the first load, so it selects all projects without overriding a later
            // choice.
            ProjectComboBox.SelectedIndex = 0;
        }
        #endregion

        #region Event Handlers
        private void ProjectComboBox_DropDown(object sender, EventArgs e)
        {
            // The database is queried only when the user first opens the list.
            LoadProjects();
        }

        private void UnitLookupButton_Click(object sender, EventArgs e)
        {
            // The list is loaded before getProject so that a project the user already chose can
            // narrow the lookup; with no project chosen, projectid is left unset.
            LoadProjects();
            UnitLookupForm lookupForm = new UnitLookupForm();
            ProjectInformation project = getProject();
            if (project != null)
            {
                lookupForm.projectid = project.MELRADEXProjectID;
            }
            lookupForm.SetParent(this);
            // The lookup form is modal, with this control as its owner.
            lookupForm.ShowDialog(this);
        }
        #endregion
    }
}
