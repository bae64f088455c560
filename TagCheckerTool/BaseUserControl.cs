/*
 * Base control for screens that keep a per-user layout for the grids they register. Subclasses
 * register controls by name with addSettingsControl. restoreSettings and saveSettings then walk
 * that registry and pass each grid to SettingsUtility, keyed by the screen's runtime type name,
 * the logged-in user's name and the registered name. Both methods do nothing while
 * LoginForm.CurrentUser is null.
 */
namespace TagCheckerTool
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class BaseUserControl : UserControl
    {
        private IContainer components = null;
        private string screenName = null;
        private Hashtable settingsControls = new Hashtable();

        public BaseUserControl()
        {
            // Uses the runtime type, so each subclass stores its settings under its own full class
            // name rather than under this base class's name.
            this.screenName = base.GetType().FullName;
        }

        protected void addSettingsControl(string name, Control cont)
        {
            // The name becomes the table key passed to SettingsUtility, and Hashtable.Add throws
            // ArgumentException if the same name is registered twice.
            this.settingsControls.Add(name, cont);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        public virtual void restoreSettings()
        {
            if (LoginForm.CurrentUser != null)
            {
                // Hashtable enumeration order is unspecified, so grids are restored in no
                // particular order.
                IEnumerator enumerator = this.settingsControls.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    DictionaryEntry entry = (DictionaryEntry) enumerator.Current;
                    Control control = (Control) entry.Value;
                    string tableName = (string) entry.Key;
                    // This is an exact type match, so a control of a DataGridView subclass, or of
                    // any other type, is skipped.
                    if (control.GetType().Equals(typeof(DataGridView)))
                    {
                        DataGridView tableControl = (DataGridView) control;
                        SettingsUtility.setDataGridViewSettings(this.screenName, LoginForm.CurrentUser.Username, tableName, tableControl);
                    }
                }
            }
        }

        public virtual void saveSettings()
        {
            if (LoginForm.CurrentUser != null)
            {
                IEnumerator enumerator = this.settingsControls.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    DictionaryEntry entry = (DictionaryEntry) enumerator.Current;
                    Control control = (Control) entry.Value;
                    string tableName = (string) entry.Key;
                    // Uses the same exact-type test as restoreSettings, so the grids saved here
                    // are the same ones restored there.
                    if (control.GetType().Equals(typeof(DataGridView)))
                    {
                        DataGridView tableControl = (DataGridView) control;
                        SettingsUtility.saveDataGridViewSettings(this.screenName, LoginForm.CurrentUser.Username, tableName, tableControl);
                    }
                }
            }
        }
    }
}
