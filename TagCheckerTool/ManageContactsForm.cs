/*
 * Lets the user move contacts between a list of every known contact and a list for one project.
 * Populate looks up the project, logs the opening and fills both lists, leaving current contacts
 * out of the full list; the caller then reads the result back through CurrentContacts. Selecting
 * in the left list or clicking >> moves a contact right, and double-clicking the right list or
 * clicking << moves it back. Both directions go through shared helpers that do nothing when no
 * item is selected. Done logs and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TagCheckerTool
{
	public partial class ManageContactsForm : System.Windows.Forms.Form {
		/// <summary>
		/// Tooltips are attached after InitializeComponent because they need the buttons it
		/// creates.
		/// </summary>
		public ManageContactsForm() {
		    InitializeComponent();
			this.setUpToolTips();	
		}
        
        /// <summary>
        /// Returns the right list box's own item collection, so it reflects every move made in this
        /// window.
        /// </summary>
        public ListBox.ObjectCollection CurrentContacts
        {
            get 
            { 
                return this.CurrentContactsListBox.Items; 
            }
        }

        /// <summary>
        /// Call before showing the form; the project name looked up from projectID fills the header
        /// label next to "Contacts for ".
        /// </summary>
        public void Populate(int projectID, ListBox.ObjectCollection current_contacts)
        {
           BeaconRCM.ProjectInformation prjInfo = BeaconRCM.ConfigurationUtility.GetProjectInformation(projectID); 
           BeaconLogger.post("Manage Contacts window opened for Project: " + prjInfo.ProjectName);
           ProjectLabel.Text = prjInfo.ProjectName;
           
           PopulateContactLists(prjInfo, current_contacts);
        }

        public void PopulateContactLists(BeaconRCM.ProjectInformation prjInfo, ListBox.ObjectCollection current_contacts)
        {
           // Both lists are cleared first, so a repeat call does not duplicate entries.
           AllContactsListBox.Items.Clear();
           CurrentContactsListBox.Items.Clear();
           CurrentContactsListBox.Items.AddRange(current_contacts);
               
           EngProjectInformationUserControl.ContactListBoxItem tempItem;
           System.Collections.ArrayList contacts = BeaconRCM.ConfigurationUtility.GetAllContacts();

           // A new item is built for each contact, so the Contains test can match an existing
           // entry only through the item type's equality; a matched contact stays out of the left
           // list, so it appears on one side only.
           foreach (BeaconRCM.Contact contact in contacts)
           {
              tempItem = new EngProjectInformationUserControl.ContactListBoxItem(contact.Name, contact.ID);
              if (!current_contacts.Contains(tempItem))
                  AllContactsListBox.Items.Add(tempItem);
           }
        }

	    private void setUpToolTips() {
		// Set up the ToolTip. They should appear in about 1 second after dismissing the current tooltip.	
		ToolTip toolTip1 = new ToolTip();
		toolTip1.AutoPopDelay = 5000;
		toolTip1.InitialDelay = 1000;
		toolTip1.ReshowDelay = 1000;
		toolTip1.ShowAlways = true;
	
		// Set up the ToolTip text for the Buttons
		toolTip1.SetToolTip(this.AddContactButton, "Add a contact to the list for the current project");
		toolTip1.SetToolTip(this.RemoveContactButton, "Remove a contact from the current list for the project");
		toolTip1.SetToolTip(this.DoneButton, "Close the window and move new contacts to the Project information window");		
		}
	
        #region User Interface Event Handlers

        private void AddSelectedContact()
        {
            EngProjectInformationUserControl.ContactListBoxItem item;

           // SelectedItem is null when nothing is selected, and the null check then makes the call
           // do nothing.
           item = (EngProjectInformationUserControl.ContactListBoxItem) this.AllContactsListBox.SelectedItem;
           if (item != null) 
           {
                this.AllContactsListBox.Items.Remove(item);
                this.CurrentContactsListBox.Items.Add(item);
           } // END IF - item was null
        } // END OF - AddSelectedContact

        private void AddContactButton_Click(object sender, EventArgs e)
        {
            this.AddSelectedContact();
        }

        private void AllContactsListBox_SelectedIndexChanged(object sender, EventArgs e) {
            this.AddSelectedContact();
        }

        private void RemoveSelectedContact()
        {
            EngProjectInformationUserControl.ContactListBoxItem item;

            item = (EngProjectInformationUserControl.ContactListBoxItem) this.CurrentContactsListBox.SelectedItem;
            if (item != null) 
            {
                // Both list boxes are sorted, so the returned item lands in its sorted place in
                // the left list rather than at the end.
                this.AllContactsListBox.Items.Add(item);
                this.CurrentContactsListBox.Items.Remove(item);
            } // END IF 
        } // END OF - RemoveSelectedContact

        private void RemoveContactButton_Click(object sender, EventArgs e) {
            this.RemoveSelectedContact();
        }

        private void CurrentContactsListBox_DoubleClick(object sender, EventArgs e) {
            this.RemoveSelectedContact();
        }

		private void DoneButton_Click(object sender, System.EventArgs e) {
		    BeaconLogger.post("Manage Contacts window closed.");
			this.Close();		
		}

        #endregion
	}
}
