/*
 * User control that lists equipment codes from the configuration store in a sorted checked list
 * and lets the user add one typed code, delete the checked codes or import codes from a
 * spreadsheet. Each change goes to the store first and then the whole list is rebuilt with
 * PopulateEquipmentCodesList rather than edited in place. A failure while adding or deleting is
 * logged and closes the application, while a failure while loading is swallowed and leaves the
 * list empty or partly filled without a message.
 */
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

namespace TagCheckerTool
{
    public partial class PanelEquipmentsCodesUserControl : BaseUserControl
    {
        public PanelEquipmentsCodesUserControl()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            setUpToolTips();
            // The store is read as soon as the control is constructed.
            PopulateControl();
        }

        /// <summary>
        /// Defines the tool tips
        /// </summary>
        private void setUpToolTips()
        {
            // Delays are in milliseconds: a tip appears after 1 second and stays up for 5 seconds.
            System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 1000;
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(this.AddCodeButton, "Add the new Equipment Code in the new code text box to the system");
            toolTip.SetToolTip(this.RemoveSelectedCodesButton, "Remove the selected codes");
        }
        public void PopulateControl()
        {
            PopulateEquipmentCodesList();
        }

        public void PopulateEquipmentCodesList()
        {
            EquipmentCodesCheckedListBox.Items.Clear();

            try
            {
                foreach (BeaconRCM.EquipmentCode equipmentCode in BeaconRCM.ConfigurationUtility.GetEquipmentCodes())
                {
                    // Each entry keeps the code's ID so deletion can target it; its text is what
                    // the sorted list shows and sorts by.
                    EquipmentCodesCheckedListBox.Items.Add(new EquipmentCodesListBoxItem(equipmentCode.Code, equipmentCode.ID));
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void AddCodeButton_Click(object sender, System.EventArgs e)
        {
            string NewCode = NewCodeTextBox.Text.Trim();
            // Only a non-empty trimmed code is stored; otherwise the click does nothing.
            if (NewCode != string.Empty && NewCode.Length > 0)
            {
                BeaconRCM.EquipmentCode equipmentCode = new BeaconRCM.EquipmentCode();
                equipmentCode.Code = NewCode;

                try
                {
                    BeaconRCM.ConfigurationUtility.AddEquipmentCode(equipmentCode);
                    PopulateEquipmentCodesList();
                }
                catch (System.Exception exp)
                {
                    MessageBox.Show("An Error has occured, pleas contact the administrator.");
                    BeaconLogger.post("EquipmentsCodesUserControl::Error " + exp.Message);
                    System.Windows.Forms.Application.Exit();
                }
            }
        }

        private void RemoveSelectedCodesButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Deletes go to the store by ID while the list itself is untouched; it is rebuilt
                // only after all of them, and if one fails the earlier ones stay deleted.
                foreach (EquipmentCodesListBoxItem selectedEquipmentCodes in EquipmentCodesCheckedListBox.CheckedItems)
                {
                    BeaconRCM.ConfigurationUtility.DeleteEquipmentCode(selectedEquipmentCodes.ID);
                }

                PopulateEquipmentCodesList();
            }
            catch (System.Exception exp)
            {
                MessageBox.Show("An Error has occured, pleas contact the administrator.");
                BeaconLogger.post("RemoveSelectedCodesButton::Error " + exp.Message);
                System.Windows.Forms.Application.Exit();
            }
        }

        private void ImportCodesButton_Click(object sender, System.EventArgs e)
        {
            // Raised for the whole import and lowered again on each way out: a cancelled dialog,
            // success, the logged outer error, and the inner error before exiting.
            Program.isProcessRunning = true;
            OpenFileDialog ImportFileDialog = new OpenFileDialog();
            ImportFileDialog.Filter = "Excel Data Files (*.xls)|*.xls";
            if (ImportFileDialog.ShowDialog() == DialogResult.OK)
            {
                OleDbConnectionStringBuilder connectionBuilder = new OleDbConnectionStringBuilder();
                connectionBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
                connectionBuilder.DataSource = ImportFileDialog.FileName;
                // Jet with Excel 8.0 reads .xls workbooks, matching the dialog filter; by default
                // it treats the first sheet row as column names, so that row is not imported.
                connectionBuilder["Extended Properties"] = "Excel 8.0";
                OleDbConnection OLEDBConn = new OleDbConnection(connectionBuilder.ConnectionString);
                try
                {
                OLEDBConn.Open();
                DataTable Importtables = OLEDBConn.GetSchema("Tables");
                if (Importtables.Rows.Count > 0)
                {
                    // Only the first table the schema lists is imported, and only the first column
                    // of each of its rows.
                    string TableName = (string)Importtables.Rows[0]["Table_Name"];
                    DataTable myDataTable = new DataTable();
                    // Closing brackets in the name are doubled so it stays a valid bracketed
                    // identifier.
                    using (OleDbDataAdapter ImpOleDBAdapter = new OleDbDataAdapter("select * from [" + TableName.Replace("]", "]]") + "]", OLEDBConn))
                    {
                        ImpOleDBAdapter.Fill(myDataTable);
                    }
                    for (int i = 0; i < myDataTable.Rows.Count; i++)
                    {
                        // Cells that aren't text, including empty ones read as DBNull, are
                        // skipped, as are empty strings.
                        if (myDataTable.Rows[i][0] is string)
                        {
                            string NewCode = (string)myDataTable.Rows[i][0];
                            if (NewCode != string.Empty && NewCode.Length > 0)
                            {
                                BeaconRCM.EquipmentCode equipmentCode = new BeaconRCM.EquipmentCode();
                                equipmentCode.Code = NewCode;
                                try
                                {

                                    BeaconRCM.ConfigurationUtility.AddEquipmentCode(equipmentCode);
                                }
                                catch (System.Exception exp)
                                {

                                    MessageBox.Show("An Error has occured, pleas contact the administrator.");
                                    BeaconLogger.post("EquipmentsCodesUserControl::Error " + exp.Message);
                                    Program.isProcessRunning = false;
                                    System.Windows.Forms.Application.Exit();
                                    // Returning inside the try still runs the finally block, so
                                    // the connection is disposed before the application exits.
                                    return;
                                }
                            }
                        }
                    }
                    // The list is reloaded once after all rows rather than per code.
                    PopulateEquipmentCodesList();
                }
                }
                catch (System.Exception exp)
                {
                    MessageBox.Show("An Error has occured, pleas contact the administrator.");
                    BeaconLogger.post("EquipmentsCodesUserControl::Error " + exp.Message);
                }
                finally
                {
                    OLEDBConn.Dispose();
                }
            }
            Program.isProcessRunning = false;
        }
        /// <summary>
        /// List entry pairing a code's display text with its store ID; ToString supplies the text
        /// the CheckedListBox shows.
        /// </summary>
        public class EquipmentCodesListBoxItem
        {
            public string Name;
            public int ID;

            public EquipmentCodesListBoxItem(string name, int ID)
            {
                this.Name = name;
                this.ID = ID;
            }

            public override string ToString()
            {
                return this.Name;
            }
        }
    }
}
