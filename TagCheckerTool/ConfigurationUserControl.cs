using System.Collections;
using System.Windows.Forms;

namespace TagCheckerTool
{
    /// <summary>
    /// Form for presenting the configuration settings
    /// </summary>
    public partial class ConfigurationUserControl : BaseUserControl
    {
        /// <summary>
        /// Holds each tab's control so that restore and save reach every tab, in the order the tabs
        /// were added.
        /// </summary>
        private ArrayList allTabs = new ArrayList();

        /// <summary>
        /// Default constructor
        /// </summary>
        public ConfigurationUserControl() : base()
        {
            InitializeComponent();

            this.Dock = DockStyle.Fill;

            BaseUserControl temp = null;

            ConfigurationTabControl.Dock = DockStyle.Fill;

            TabPage tabPageDatabase = new TabPage();
            temp = new ConfigurationDatabaseSettingsUserControl();
            // A tab page not added to allTabs is skipped by restoreSettings and saveSettings.
            this.allTabs.Add(temp);
            tabPageDatabase.Controls.Add(temp);
            tabPageDatabase.Text = "Database Settings";
            this.ConfigurationTabControl.TabPages.Add(tabPageDatabase);

            TabPage tabPageAuditMessages = new TabPage();
            temp = new ConfigurationAuditMessagesUserControl();
            this.allTabs.Add(temp);
            tabPageAuditMessages.Controls.Add(temp);
            tabPageAuditMessages.Text = "Audit Messages";
            this.ConfigurationTabControl.TabPages.Add(tabPageAuditMessages);
        }

        /// <summary>
        /// Restore the settings from the database
        /// </summary>
        public override void restoreSettings()
        {
            // Each item is cast to BaseUserControl, so adding any other type to allTabs
            // throws InvalidCastException here.
            foreach (BaseUserControl temp in allTabs)
            {
                temp.restoreSettings();
            }
        }

        /// <summary>
        /// Save the settings from the form to the database
        /// </summary>
        public override void saveSettings()
        {
            // Tabs save in turn, so an exception from one tab leaves the tabs after it unsaved.
            foreach (BaseUserControl temp in allTabs)
            {
                temp.saveSettings();

            }
        }
    }
}
