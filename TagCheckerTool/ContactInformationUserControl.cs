/*
 * Lets the user browse, edit and add contacts held by ConfigurationUtility. The list box holds
 * ContactListBoxItem entries pairing each contact's name with its key, and selecting one loads
 * that contact's fields into the text boxes. Save writes the edited fields back under the selected
 * key, while Add creates a contact only when no contact with the trimmed name exists. Both paths
 * rebuild the list afterwards, and Msglabel reports the outcome of each button press.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BeaconRCM;

namespace TagCheckerTool
{
    public partial class ContactInformationUserControl : BaseUserControl
    {

        public ContactInformationUserControl() {

            // The designer controls must exist before the tooltips are attached and the list is
            // filled.
            InitializeComponent();
            setUpToolTips();
            this.Dock = DockStyle.Fill;
            PopulateControl();
            
        }
        private void setUpToolTips() {
            // Delays are in milliseconds, and ShowAlways shows the tips even when the parent form
            // is not active.
            ToolTip ttControl = new ToolTip();
            ttControl.AutoPopDelay = 5000;
            ttControl.InitialDelay = 1000;
            ttControl.ReshowDelay = 1000;
            ttControl.ShowAlways = true;

            ttControl.SetToolTip(this.SaveChangesButton, "Save any changes made to the currently selected contact");
            ttControl.SetToolTip(this.AddContactButton, "Add the contact to the system");
        }
        
        
        /// <summary>
        /// Pairs the display name with the contact key so a selection can be mapped back to its
        /// record.
        /// </summary>
        public class ContactListBoxItem {

            public string Name;
            public int Pk;

            public ContactListBoxItem(string name, int pk) {
                Name = name;
                Pk = pk;
            }

            /// <summary>
            /// The list box shows and sorts entries by this text, so the list is ordered by contact
            /// name.
            /// </summary>
            public override string ToString() {
                return Name;
            }
        }     

        public void PopulateControl() {
            PopulateContactsList();
        }

        public void PopulateContactsList() {

            try {


                // Clearing first keeps repeated calls from adding the same contacts twice.
                ContactListBox.Items.Clear();
                foreach (Contact c in ConfigurationUtility.GetAllContacts()) {
                    ContactListBox.Items.Add(new ContactListBoxItem(c.Name, c.ID));
                }
             
            }
            catch (Exception) {
            }
        }

        private void SaveChangesButton_Click(object sender, EventArgs e) {

            try {


                Msglabel.Text = "";
                // A result of -1 means no entry is selected, which is checked before SelectedItem
                // is used below.
                int pk = getCurrentlySelectedContactPk();
                if (pk == -1) {
                    Msglabel.Text = "No contact is selected, unable to save changes.";
                    return;
                }
                // This is the stored name of the selected entry, taken from
                // ContactListBoxItem.ToString.
                string selectedname = ContactListBox.SelectedItem.ToString();
                bool dataIsCorrect = true;
                string name = NameTextBox.Text.Trim();
                string comment = CommentsTextBox.Text.Trim();
                string phone = PhoneTextBox.Text.Trim();
                string email = EmailTextBox.Text.Trim();
                string position = PositionTextBox.Text.Trim();

                if (name.Length <= 0) {
                    Msglabel.Text = "Name is blank, unable to save changes.";
                    return;
                }

                    // Any difference, case included, asks for confirmation; for example, changing
                    // "Ann" to "Anne" shows the dialog, and answering No skips the save.
                    if (name.CompareTo(selectedname) != 0) {
                        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Name of selected contact is different from the value you entered, Are you sure you want to save the changes?", "Warning", System.Windows.Forms.MessageBoxButtons.YesNo);
                        if (result == System.Windows.Forms.DialogResult.No) {
                            dataIsCorrect = false;
                        }
                    }
                 


                    if (dataIsCorrect) {

                        Contact c = new Contact();
                        // Setting ID to the selected key ties the edited fields to the existing
                        // contact, whereas Add leaves ID at its default.
                        c.ID = pk;
                        c.Name = name;
                        c.Comment = comment;
                        c.PhoneNumber = phone;
                        c.Email = email;
                        c.Position = position;

                        ConfigurationUtility.SetContactInformation(c);
                        Msglabel.Text = "The changes made to the contact has been saved to the system.";
                    
                    }
                    // The list is rebuilt even when the user declined the save, which drops the
                    // current selection.
                    PopulateControl();
                
            }
            catch (Exception ex) {
                // Errors are written to the log, not shown in Msglabel.
                BeaconLogger.post("ContactInformationUserControl::SaveChangesButton_Click::Error " + ex.Message); 
            }
           
        }

        /// <summary>
        /// Also blanks Msglabel, so any earlier status message is removed.
        /// </summary>
        private void ClearFields() {

            Msglabel.Text = "";
            NameTextBox.Text = "";
            CommentsTextBox.Text = "";
            PhoneTextBox.Text = "";
            EmailTextBox.Text = "";
            PositionTextBox.Text = "";
        }

        private int getCurrentlySelectedContactPk() {

            // Every item in the list is a ContactListBoxItem, so the cast only yields null when
            // nothing is selected.
            ContactListBoxItem ext = (ContactListBoxItem)ContactListBox.SelectedItem;

            if (ext != null) {
                return ext.Pk;
            }
            return -1;
        }

        private void ContactListBox_SelectedIndexChanged(object sender, EventArgs e) {

            int pk = getCurrentlySelectedContactPk();
            // When the selection is cleared, the handler loads nothing and leaves the text boxes
            // as they are.
            if (pk != -1) {
                setContactInformation(pk);
            }
        }

        private void setContactInformation(int contactPk) {

            // Clearing first also blanks the status message before the selected contact's fields
            // are shown.
            ClearFields();
            Contact c = ConfigurationUtility.GetContactInformation(contactPk);
            NameTextBox.Text = c.Name;
            CommentsTextBox.Text = c.Comment;
            PhoneTextBox.Text = c.PhoneNumber;
            EmailTextBox.Text = c.Email;
            PositionTextBox.Text = c.Position;
        }

        private void AddContactButton_Click(object sender, EventArgs e) {
            Msglabel.Text = "";
            string name = NameTextBox.Text.Trim();
            string comment = CommentsTextBox.Text.Trim();
            string phone = PhoneTextBox.Text.Trim();
            string email = EmailTextBox.Text.Trim();
            string position = PositionTextBox.Text.Trim();

            //first check and make sure they entered a name
            if (name.Length > 0) {

                // The lookup uses the trimmed name, so "Bob " and "Bob" count as the same contact.
                Contact c = ConfigurationUtility.GetContactInformation(name);

              
                //if null, no one with that name exists, add it.  
                if (c == null) {

                    c = new Contact();
                    c.Name = name;
                    c.Comment = comment;
                    c.PhoneNumber = phone;
                    c.Email = email;
                    c.Position = position;
                    ConfigurationUtility.SetContactInformation(c);
                    // The list is rebuilt so the new contact appears in sorted order before the
                    // confirmation message is shown.
                    PopulateControl();
                    Msglabel.Text = "The contacts information has been added to the system.";
                }
                else { //name exists already
                    Msglabel.Text = "A contact with the given name already exists in the system.";
                }
               
            }
            else {
                Msglabel.Text = "Name is blank, unable to add contact.";
            }
        }

        private void ClearFieldsButton_Click(object sender, EventArgs e) {
            // Only the text boxes and message are blanked; the list selection is left as it is.
            ClearFields();
        }
       
    }
}
