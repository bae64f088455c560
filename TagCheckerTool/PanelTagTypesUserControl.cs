/*
 * Loads, shows and edits four sets of tag codes, each in its own checkable list view: instrument
 * letters, loop function identifiers, loop measured variables and panel equipment codes. The first
 * three lists merge Beacon codes from ConfigurationUtility with codes from
 * MELRADEXDatabaseInterface through CombineSPIRCMTagTypes, build rows with CreateItem, and let the
 * user approve checked codes that are not in Beacon (PersistTagType) or delete checked Beacon
 * codes (DeleteTagTypes), then reload the list. Panel equipment codes come from Beacon alone and
 * can be added, imported from an .xls file or removed. Every row keeps its TagType in
 * ListViewItem.Tag, which the Validate, Remove and Approve methods cast back. Long operations set
 * the shared Program.isProcessRunning flag and clear it in a finally block, and bulk changes
 * detach a list's ItemChecked handler first and re-attach it afterwards so the button-enabling
 * Validate method runs once instead of once per row.
 */
namespace TagCheckerTool
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using BeaconRCM;

    public partial class PanelTagTypesUserControl : BaseUserControl
    {
        #region Constructor
        /// <summary>
        /// InitializeComponent must run first, because PopulateControl reads the list views and
        /// checkboxes it creates; the data sources are therefore queried as soon as the control is
        /// constructed.
        /// </summary>
        public PanelTagTypesUserControl()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            // The designer never sets Checked on the three "Show codes from MELRADEX" boxes, so
            // this first load lists only the codes that are in Beacon.
            this.PopulateControl();
        }
        #endregion

        #region PopulateControl
        /// <summary>
        /// Reloads all four lists and can be called again from outside to refresh. Each ItemChecked
        /// handler is removed before loading and added back afterwards; removing a delegate that is
        /// not attached does nothing in C#, so a list that had at most one subscription before ends
        /// with exactly one.
        /// </summary>
        public void PopulateControl()
        {
            // The finally block re-attaches the handlers even if a populate method throws, so the
            // buttons keep tracking the checkboxes afterwards.
            try
            {
                // Disable all events that will cause a flood of re-rendering.
                listPanelEquipmentCodes.ItemChecked -= new System.Windows.Forms.ItemCheckedEventHandler(listPanelEquipmentCodes_ItemChecked);
                listTagCodes.ItemChecked -= new ItemCheckedEventHandler(listTagCodes_ItemChecked);
                listLoopFunctionID.ItemChecked -= new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
                listLoopMeasureVariable.ItemChecked -= new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
                // Populate all code lists.
                this.PopulateTagInstrumentCodes();
                this.PopulateLoopFunctionIDCodes();
                this.PopulateLoopMeasureVariableCodes();
                // The four loads are independent of each other and can run in any order. Each one
                // sets Program.isProcessRunning and clears it again, so the flag is false between
                // them.
                this.PopulatePanelEquipmentCodes();
            }
            finally
            {
                // Re-enable events.
                listPanelEquipmentCodes.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(listPanelEquipmentCodes_ItemChecked);
                listTagCodes.ItemChecked += new ItemCheckedEventHandler(listTagCodes_ItemChecked);
                listLoopFunctionID.ItemChecked += new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
                listLoopMeasureVariable.ItemChecked += new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
            }
        }
        #endregion

        #region PopulateTagInstrumentCodes
        /// <summary>
        /// Clears listTagCodes, reads the Beacon instrument-letter codes and the MELRADEX
        /// instrument codes, merges them by upper-cased code, and adds one row per merged code that
        /// passes the checkbox filter. For example, with Beacon holding "TI" and MELRADEX holding
        /// "TI" and "PT" (not in Beacon), an unchecked box lists only TI, while a checked box lists
        /// TI with the tinted background and PT with the list's own background.
        /// </summary>
        private void PopulateTagInstrumentCodes()
        {
            IList<TagType> rcmTagTypes = null;
            IList<TagType> melradexTagTypes = null;
            IDictionary<string, TagType> allTagTypes = null;

            // Disable application operations.
            Program.isProcessRunning = true;
            // Cursor.Current shows the wait cursor only while this method works; the finally block
            // puts the default cursor back whether or not loading failed.
            Cursor.Current = Cursors.WaitCursor;

            // Retrieve and populate list view with instrument codes from Beacon and MELRADEX.
            try
            {
                // BeginUpdate stops the list from repainting until the matching EndUpdate in the
                // finally block, so the Clear and the many Adds are drawn once.
                listTagCodes.BeginUpdate();
                // Clearing drops every row together with its check state, so after any reload no
                // row is checked and the next Validate call sees a count of zero.
                listTagCodes.Items.Clear();
                // Each list pairs one Beacon CodeType with one MELRADEX query; mixing a CodeType
                // with the wrong query would merge two unrelated code sets into one list.
                rcmTagTypes = ConfigurationUtility.GetTagTypes(CodeType.TagInstrumentLetter);
                melradexTagTypes = MELRADEXDatabaseInterface.GetInstrumentCodes();
                // The merged map is keyed by the upper-cased code, so a code present in both
                // sources becomes one row whose flags say where it was found.
                allTagTypes = this.CombineSPIRCMTagTypes(rcmTagTypes, melradexTagTypes);
                ListViewItem item;
                // The dictionary's enumeration order does not decide the display order; the
                // designer sets Sorting to Ascending, so rows are ordered by their code text as
                // they are added.
                foreach (KeyValuePair<string, TagType> entry in allTagTypes)
                {
                    // When the MELRADEX box is unchecked, only codes known to Beacon are listed. When
                    // it is checked, MELRADEX-only codes are listed as well.
                    if ((!entry.Value.InBeacon && checkShowMELRADEXTagCodes.Checked) || entry.Value.InBeacon)
                    {
                        // CreateItem puts the TagType into the row's Tag, which the Validate,
                        // Remove and Approve methods rely on when they cast it back.
                        item = CreateItem(entry.Value);
                        listTagCodes.Items.Add(item);
                        // Highlight codes located in Beacon only.
                        if (checkShowMELRADEXTagCodes.Checked)
                        {
                            // Colouring happens only while the box is checked; with it unchecked
                            // every listed row is in Beacon anyway and keeps the default
                            // background of a new row.
                            if (entry.Value.InBeacon)
                                item.BackColor = Color.FromArgb(212, 255, 255);
                            else
                                item.BackColor = listTagCodes.BackColor;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures are only logged, not shown; the list keeps whatever rows were added
                // before the exception, which may be none.
                BeaconLogger.post("PanelTagTypesUserControl::PopulateTagInstrumentCodes() - Error retrieving data.  Exception: "
                    + exception.Message);
            }
            finally
            {
                // Column widths are fitted to the header text in the finally block, so they are
                // reset even when loading failed part way.
                listTagCodes.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                listTagCodes.EndUpdate();

                // Reset system state.
                Cursor.Current = Cursors.Default;
                // Because this runs in finally, the flag is cleared even on failure; when a click
                // handler calls Remove or Approve and then this method, the flag goes true and
                // false once for each call.
                Program.isProcessRunning = false;
            }
        }
        #endregion
        #region PopulateLoopFunctionIDCodes
        /// <summary>
        /// Reloads listLoopFunctionID; it is called on construction through PopulateControl and
        /// again after its checkbox changes and after an approve or remove on this list.
        /// </summary>
        private void PopulateLoopFunctionIDCodes()
        {
            // This works like PopulateTagInstrumentCodes but uses the loop function codes and
            // their own MELRADEX checkbox.
            IList<TagType> rcmTagTypes = null;
            IList<TagType> melradexTagTypes = null;
            IDictionary<string, TagType> allTagTypes = null;

            // Disable application operations.
            Program.isProcessRunning = true;
            Cursor.Current = Cursors.WaitCursor;

            // Retrieve and populate list view with loop function ID codes from Beacon and MELRADEX.
            try
            {
                listLoopFunctionID.BeginUpdate();
                listLoopFunctionID.Items.Clear();
                // The Beacon LoopFunctionIdentifier codes are matched with GetLoopFunctionIDCodes
                // from MELRADEX; these two must stay paired for the merge to mean anything.
                rcmTagTypes = ConfigurationUtility.GetTagTypes(CodeType.LoopFunctionIdentifier);
                melradexTagTypes = MELRADEXDatabaseInterface.GetLoopFunctionIDCodes();
                allTagTypes = this.CombineSPIRCMTagTypes(rcmTagTypes, melradexTagTypes);
                ListViewItem item;
                foreach (KeyValuePair<string, TagType> entry in allTagTypes)
                {
                    // When the MELRADEX box is unchecked, only codes known to Beacon are listed.
                    if ((!entry.Value.InBeacon && checkShowMELRADEXLoopFunctionIDCodes.Checked) || entry.Value.InBeacon)
                    {
                        // Every listed row carries its TagType in Tag through CreateItem, so
                        // ValidateLoopFunctionIDControls can read InBeacon and InMELRADEX from it.
                        item = CreateItem(entry.Value);
                        listLoopFunctionID.Items.Add(item);
                        // Highlight codes located in Beacon only.
                        if (checkShowMELRADEXLoopFunctionIDCodes.Checked)
                        {
                            // Only codes in Beacon get the tint, and only while the checkbox is
                            // checked.
                            if (entry.Value.InBeacon)
                                item.BackColor = Color.FromArgb(212, 255, 255);
                            else
                                item.BackColor = listLoopFunctionID.BackColor;
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                // Errors are logged without a dialog and leave the list with the rows added so
                // far.
                BeaconLogger.post("PanelTagTypesUserControl::PopulateLoopFunctionIDCodes() - Error retrieving data.  Exception: "
                    + exception.Message);
            }
            finally
            {
                // Runs in finally so the columns are refitted and repainting resumes even after an
                // error.
                listLoopFunctionID.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                listLoopFunctionID.EndUpdate();

                // Reset system state.
                Cursor.Current = Cursors.Default;
                Program.isProcessRunning = false;
            }
        }
        #endregion
        #region PopulateLoopMeasureVariableCodes
        /// <summary>
        /// Reloads listLoopMeasureVariable; its filter and tint follow
        /// checkShowSPILLoopMeasureVariableCodes, whose caption is the same "Show codes from
        /// MELRADEX" text as the other two boxes.
        /// </summary>
        private void PopulateLoopMeasureVariableCodes()
        {
            // This works like PopulateTagInstrumentCodes but uses the loop measured variable codes
            // and their own MELRADEX checkbox.
            IList<TagType> rcmTagTypes = null;
            IList<TagType> melradexTagTypes = null;
            IDictionary<string, TagType> allTagTypes = null;

            // Disable application operations.
            Program.isProcessRunning = true;
            Cursor.Current = Cursors.WaitCursor;

            // Retrieve and populate list view with loop measured variable codes from Beacon and MELRADEX.
            try
            {
                listLoopMeasureVariable.BeginUpdate();
                listLoopMeasureVariable.Items.Clear();
                // Beacon LoopMeasureVariable codes are merged with GetLoopMeasuredVariableCodes
                // from MELRADEX.
                rcmTagTypes = ConfigurationUtility.GetTagTypes(CodeType.LoopMeasureVariable);
                melradexTagTypes = MELRADEXDatabaseInterface.GetLoopMeasuredVariableCodes();
                allTagTypes = this.CombineSPIRCMTagTypes(rcmTagTypes, melradexTagTypes);
                ListViewItem item;
                foreach (KeyValuePair<string, TagType> entry in allTagTypes)
                {
                    // When the MELRADEX box is unchecked, only codes known to Beacon are listed.
                    if ((!entry.Value.InBeacon && checkShowSPILLoopMeasureVariableCodes.Checked) || entry.Value.InBeacon)
                    {
                        // The new row holds its TagType in Tag for the validate, approve and
                        // remove steps.
                        item = CreateItem(entry.Value);
                        listLoopMeasureVariable.Items.Add(item);
                        // Highlight codes located in Beacon only.
                        if (checkShowSPILLoopMeasureVariableCodes.Checked)
                        {
                            if (entry.Value.InBeacon)
                                item.BackColor = Color.FromArgb(212, 255, 255);
                            else
                                item.BackColor = listLoopMeasureVariable.BackColor;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Log entries from this method carry the prefix PopulateLoopCodes(), which is the
                // text to search for in the log.
                BeaconLogger.post("PanelTagTypesUserControl::PopulateLoopCodes() - Error retrieving data.  Exception: "
                    + exception.Message);
            }
            finally
            {
                // Refitting and EndUpdate sit in finally so the list is usable again after a
                // failed load.
                listLoopMeasureVariable.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                listLoopMeasureVariable.EndUpdate();

                // Reset system state.
                Cursor.Current = Cursors.Default;
                Program.isProcessRunning = false;
            }
        }
        #endregion
        #region PopulatePanelEquipmentCodes
        /// <summary>
        /// Rows here are built straight from the Beacon list with no merge, so a code repeated in
        /// that list appears more than once and no row is tinted.
        /// </summary>
        private void PopulatePanelEquipmentCodes()
        {
            // Panel equipment codes come from Beacon only. They are not merged with MELRADEX and are
            // not highlighted.
            IList<TagType> tagTypes = null;

            // Disable application operations.
            Program.isProcessRunning = true;
            // The cursor is reset in finally together with the process flag, in the reverse order
            // of the other populate methods, which makes no difference here.
            Cursor.Current = Cursors.WaitCursor;

            // Retrieve and populate list view with panel equipment codes from Beacon.
            try
            {
                listPanelEquipmentCodes.BeginUpdate();
                listPanelEquipmentCodes.Items.Clear();
                // Only Beacon is read; the MELRADEX flags on these TagTypes come from whatever
                // ConfigurationUtility returns.
                tagTypes = ConfigurationUtility.GetTagTypes(CodeType.PanelEquipment);
                foreach (TagType tagType in tagTypes)
                {
                    // The row still keeps the TagType in Tag, which
                    // buttonRemoveEquipmentCodes_Click collects for DeleteTagTypes.
                    listPanelEquipmentCodes.Items.Add(this.CreateItem(tagType));
                }
            }
            catch (Exception exception)
            {
                // Log entries from this method carry the prefix PopulateEquipmentCodes().
                BeaconLogger.post("PanelTagTypesUserControl::PopulateEquipmentCodes() - Error retrieving data.  Exception: "
                    + exception.Message);
            }
            finally
            {
                listPanelEquipmentCodes.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                // EndUpdate in finally restores repainting after any failure.
                listPanelEquipmentCodes.EndUpdate();

                // Reset system state.
                Program.isProcessRunning = false;
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region ValidateLoopFunctionIDControls
        /// <summary>
        /// Sets the three dependent buttons of the function ID list from its checked rows. For
        /// example, with A (in Beacon) and B (MELRADEX-only) checked, the first count is 1 &lt; 2
        /// so Approve is on, and the second count is 1 &lt; 2 so Remove is on; with only B checked,
        /// Approve is on (0 &lt; 1) but Remove is off (1 &lt; 1 is false); with nothing checked all
        /// three are off because 0 &lt; 0 is false.
        /// </summary>
        private void ValidateLoopFunctionIDControls()
        {
            // The same counter is reused for both passes and reset to zero between them.
            int additionalRecordsSelectedCount = 0;
            // Set Deselect All button to enabled (at least one selection).
            buttonLoopFunctionIDDeselectAll.Enabled = (listLoopFunctionID.CheckedItems.Count > 0);
            // Set Approve Selected button to enabled (at least one record needs approval).
            foreach (ListViewItem item in listLoopFunctionID.CheckedItems)
            {
                // The cast assumes every row was built by CreateItem, which is how all three
                // populate methods fill this list.
                TagType tagType = (TagType)item.Tag;
                if (tagType.InBeacon)
                    additionalRecordsSelectedCount++;
            }
            // Approve is on when at least one checked row is not in Beacon, which matches
            // Approve(), as it persists only those rows.
            buttonLoopFunctionIDApprove.Enabled = additionalRecordsSelectedCount < listLoopFunctionID.CheckedItems.Count;
            // Set Remove Selected button to enabled (at least one record not approved selected).
            additionalRecordsSelectedCount = 0;
            foreach (ListViewItem item in listLoopFunctionID.CheckedItems)
            {
                TagType tagType = (TagType)item.Tag;
                // A row counts here only when MELRADEX has it and Beacon does not.
                if (!tagType.InBeacon && tagType.InMELRADEX)
                    additionalRecordsSelectedCount++;
            }
            // Remove is enabled when at least one checked item is not an MELRADEX-only code, meaning it
            // is in Beacon or in neither source. With every checked item MELRADEX-only, the counts are
            // equal and the button is disabled.
            buttonLoopFunctionIDRemove.Enabled = additionalRecordsSelectedCount < listLoopFunctionID.CheckedItems.Count;
        }
        #endregion
        #region ValidateLoopMeasuredVariableControls
        /// <summary>
        /// Same rules as ValidateLoopFunctionIDControls for the measured variable list. For
        /// example, with three rows checked, all in Beacon, the first count is 3 and Approve is off
        /// (3 &lt; 3 is false), while the second count is 0 and Remove is on.
        /// </summary>
        private void ValidateLoopMeasuredVariableControls()
        {
            // The counter is reset to zero between the Approve and Remove passes.
            int additionalRecordsSelectedCount = 0;
            // Set Deselect All button to enabled (at least one selection).
            buttonLoopMeasureVariableDeselectAll.Enabled = (listLoopMeasureVariable.CheckedItems.Count > 0);
            // Set Approve Selected button to enabled (at least one record needs approval).
            foreach (ListViewItem item in listLoopMeasureVariable.CheckedItems)
            {
                // Relies on Tag holding the TagType set by CreateItem.
                TagType tagType = (TagType)item.Tag;
                if (tagType.InBeacon)
                    additionalRecordsSelectedCount++;
            }
            // Approve is on only if some checked row is not yet in Beacon.
            buttonLoopMeasureVariableApprove.Enabled = additionalRecordsSelectedCount < listLoopMeasureVariable.CheckedItems.Count;
            // Set Remove Selected button to enabled (at least one record not approved selected).
            additionalRecordsSelectedCount = 0;
            foreach (ListViewItem item in listLoopMeasureVariable.CheckedItems)
            {
                TagType tagType = (TagType)item.Tag;
                // Counts checked rows that exist in MELRADEX but not in Beacon.
                if (!tagType.InBeacon && tagType.InMELRADEX)
                    additionalRecordsSelectedCount++;
            }
            // Remove needs at least one checked item that is not MELRADEX-only. This matches Remove(),
            // which deletes only the items that are in Beacon.
            buttonLoopMeasureVariableRemove.Enabled = additionalRecordsSelectedCount < listLoopMeasureVariable.CheckedItems.Count;
        }
        #endregion
        #region ValidateTagCodeControls
        /// <summary>
        /// Same rules for the instrument list. For example, one checked MELRADEX-only row turns on
        /// Deselect All and Approve and leaves Remove off.
        /// </summary>
        private void ValidateTagCodeControls()
        {
            // Shared by both passes and reset before the second.
            int additionalRecordsSelectedCount = 0;
            // Set Deselect All button to enabled (at least one selection).
            buttonTagCodesDeselectAll.Enabled = (listTagCodes.CheckedItems.Count > 0);
            // Set Approve Selected button to enabled (at least one record needs approval).
            foreach (ListViewItem item in listTagCodes.CheckedItems)
            {
                // Each row's Tag is the TagType that CreateItem stored.
                TagType tagType = (TagType)item.Tag;
                if (tagType.InBeacon)
                    additionalRecordsSelectedCount++;
            }
            // Enabled when fewer checked rows are in Beacon than are checked, meaning at least one
            // is waiting for approval.
            buttonTagCodesApprove.Enabled = additionalRecordsSelectedCount < listTagCodes.CheckedItems.Count;
            // Set Remove Selected button to enabled (at least one record not approved selected).
            additionalRecordsSelectedCount = 0;
            foreach (ListViewItem item in listTagCodes.CheckedItems)
            {
                TagType tagType = (TagType)item.Tag;
                // Only MELRADEX-only rows are counted; everything else checked makes Remove
                // possible.
                if (!tagType.InBeacon && tagType.InMELRADEX)
                    additionalRecordsSelectedCount++;
            }
            // Remove needs at least one checked item that is not MELRADEX-only.
            buttonTagCodesRemove.Enabled = additionalRecordsSelectedCount < listTagCodes.CheckedItems.Count;
        }
        #endregion
        #region ValidateEquipmentCodeControls
        /// <summary>
        /// The panel list has no approval step, so only Add and Remove are governed. Add needs a
        /// non-empty code and ignores the description, so a code with an empty description can be
        /// added; a code of only spaces also counts as non-empty.
        /// </summary>
        private void ValidateEquipmentCodeControls()
        {
            // Set Add Code button to enabled (new code was entered).
            buttonAddEquipmentCode.Enabled = (textNewCode.Text.Length > 0);
            // Set Remove Selected button to enabled (at least one selection).
            buttonRemoveEquipmentCodes.Enabled = (listPanelEquipmentCodes.CheckedItems.Count > 0);
        }
        #endregion

        #region textNewCode _TextChanged
        /// <summary>
        /// Runs on every edit, including the programmatic clearing after an add, which turns the
        /// Add button off again.
        /// </summary>
        private void textNewCode_TextChanged(object sender, EventArgs e)
        {
            this.ValidateEquipmentCodeControls();
        }
        #endregion
        #region listPanelEquipmentCodes_ItemChecked
        /// <summary>
        /// Fires once per row whose check changes; the bulk handlers detach it to avoid one call
        /// per row.
        /// </summary>
        private void listPanelEquipmentCodes_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.ValidateEquipmentCodeControls();
        }
        #endregion
        #region buttonRemoveEquipmentCodes _Click
        /// <summary>
        /// Deletes the checked panel codes after a Yes/No confirmation. Checked rows are first
        /// copied into two lists, because removing rows changes CheckedItems and the loop must not
        /// walk it while it shrinks. Rows leave the view before the database call; if
        /// DeleteTagTypes throws, the rows stay gone from the list while the error dialog is shown.
        /// </summary>
        private void buttonRemoveEquipmentCodes_Click(object sender, EventArgs e)
        {
            try
            {
                // tagTypes goes to the database call and removalList drives the view update; both
                // are filled from the same index so they stay in step.
                IList<TagType> tagTypes = new List<TagType>();
                IList<ListViewItem> removalList = new List<ListViewItem>();
                // Detached so that removing checked rows does not re-run validation per row; the
                // early return on No still passes through finally, which validates once and
                // re-attaches the handler.
                listPanelEquipmentCodes.ItemChecked -= new System.Windows.Forms.ItemCheckedEventHandler(this.listPanelEquipmentCodes_ItemChecked);
                // Confirm
                DialogResult result = MessageBox.Show("Are you sure you wish to delete the selected panel equipment codes?",
                    "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // A YesNo box returns only Yes or No, so every answer other than No goes on to
                // delete.
                if (result == DialogResult.No)
                    return;
                // Build list of tag types to remove.
                for (int index = 0; index < listPanelEquipmentCodes.CheckedItems.Count; index++)
                {
                    // The TagType is read from Tag before the row is removed, since the row is the
                    // only holder shown here.
                    tagTypes.Add((TagType)listPanelEquipmentCodes.CheckedItems[index].Tag);
                    removalList.Add(listPanelEquipmentCodes.CheckedItems[index]);
                }
                // Remove the items from the list.
                foreach (ListViewItem item in removalList)
                {
                    // Removing by reference works because removalList holds the same ListViewItem
                    // objects that are in Items.
                    listPanelEquipmentCodes.Items.Remove(item);
                }
                // Remove the items from the database.
                ConfigurationUtility.DeleteTagTypes(tagTypes);
            }
            catch (Exception exception)
            {
                MessageBox.Show("There was an error reading the panel equipment codes from the database.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BeaconLogger.post("PanelTagTypesUserControl::buttonRemoveEquipmentCodes() - Error deleting data.  Exception: "
                    + exception.Message);
            }
            finally
            {
                ValidateEquipmentCodeControls();
                listPanelEquipmentCodes.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listPanelEquipmentCodes_ItemChecked);
            }
        }
        #endregion

        #region buttonAddEquipmentCode _Click
        /// <summary>
        /// Builds a panel TagType from the two text boxes and saves it. When PersistTagType returns
        /// true a new row is added, selected and scrolled into view. When it returns false the
        /// existing row with the same code, compared case-insensitively, is replaced in place; if
        /// no row matches, the view is left unchanged. The text boxes are cleared only when no
        /// exception occurs, so a failed save keeps the user's input.
        /// </summary>
        private void buttonAddEquipmentCode_Click(object sender, EventArgs e)
        {
            try
            {
                // The code and description are taken as typed, without trimming or case change.
                TagType tagType = new TagType(textNewCode.Text, textDescription.Text, CodeType.PanelEquipment);
                listPanelEquipmentCodes.ItemChecked -= new System.Windows.Forms.ItemCheckedEventHandler(this.listPanelEquipmentCodes_ItemChecked);
                // Add to database with UPSERT.
                if (ConfigurationUtility.PersistTagType(tagType))
                {
                    ListViewItem item = this.CreateItem(tagType);
                    listPanelEquipmentCodes.Items.Add(item);
                    // HideSelection is false in the designer, so the new row stays highlighted
                    // even after focus moves back to the text boxes.
                    item.Selected = true;
                    item.EnsureVisible();
                }
                else    // Item is present in the database.  Assume the user had the intention of updating the item in the list.
                {
                    // Null means "no matching row"; a plain int could not tell that apart from
                    // index 0.
                    int? itemIndex = null;
                    foreach (ListViewItem listItem in listPanelEquipmentCodes.Items)
                    {
                        // Find out if the code already exists in the list.
                        if (String.Compare(listItem.Text, tagType.Code, true) == 0)
                        {
                            // The index is kept so the replacement goes into the same slot; break
                            // stops at the first case-insensitive match.
                            itemIndex = listItem.Index;    // Saves current position of item.
                            break;
                        }
                    }
                    // If the item was found, change the properties of the item and refresh the list box.
                    if (itemIndex != null)
                    {
                        // Assigning through the indexer puts a fresh ListViewItem in that slot, so
                        // its Tag holds the new TagType and its checkbox starts unchecked.
                        listPanelEquipmentCodes.Items[(int)itemIndex] = this.CreateItem(tagType);
                        listPanelEquipmentCodes.Items[(int)itemIndex].Selected = true;
                        listPanelEquipmentCodes.Items[(int)itemIndex].EnsureVisible();
                    }
                }
                // Reset the New Code and Description fields.
                textNewCode.Text = String.Empty;
                // Clearing both fields fires textNewCode_TextChanged, which turns Add off until a
                // new code is typed.
                textDescription.Text = String.Empty;
            }
            catch (Exception exception)
            {
                MessageBox.Show("There was an error reading the panel equipment codes from the database.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BeaconLogger.post("PanelTagTypesUserControl::buttonAddEquipmentCode_Click() - Error writing data.  Exception: "
                    + exception.Message);
            }
            finally
            {
                // Reset the system state.
                listPanelEquipmentCodes.Sort();
                // Sort in finally puts added or replaced rows back into ascending order, and the
                // column refit runs even after an error.
                listPanelEquipmentCodes.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                // Runs after the re-sort so the Remove button reflects the rows that are checked
                // now.
                ValidateEquipmentCodeControls();
                listPanelEquipmentCodes.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listPanelEquipmentCodes_ItemChecked);
            }
        }
        #endregion

        #region GetItemByCode
        // Helper method to search the list view for a given code.
        private ListViewItem GetItemByCode(string code)
        {
            // Linear, case-insensitive scan of the panel list; the first match wins.
            for (int index = 0; index < listPanelEquipmentCodes.Items.Count; index++)
            {
                if (String.Compare(code, listPanelEquipmentCodes.Items[index].Text, true) == 0)
                {
                    return listPanelEquipmentCodes.Items[index];
                }
            }
            // Null tells the import loop to add a new row instead of replacing one.
            return null;
        }
        #endregion

        #region buttonImportEquipmentCodes _Click
        /// <summary>
        /// Imports panel codes from a chosen .xls file: each TagType returned by ImportTagTypes
        /// either replaces the row with the same code or is appended, and every touched row is
        /// selected. Cancelling the dialog changes nothing, and the finally block still clears the
        /// process flag, re-validates and re-attaches the handler.
        /// </summary>
        private void buttonImportEquipmentCodes_Click(object sender, EventArgs e)
        {
            // Disable application operations.
            Program.isProcessRunning = true;
            try
            {
                // Detached for the whole import so that many row replacements do not each trigger
                // validation.
                listPanelEquipmentCodes.ItemChecked -= new System.Windows.Forms.ItemCheckedEventHandler(this.listPanelEquipmentCodes_ItemChecked);
                // Import
                if (dialogImportEquipmentCodes.ShowDialog() == DialogResult.OK)
                {
                    // The file path and the PanelEquipment code type go to ImportTagTypes; what it
                    // stores is decided there, and this method only updates the view from its
                    // result.
                    IList<TagType> tagTypes = ConfigurationUtility.ImportTagTypes(dialogImportEquipmentCodes.FileName, CodeType.PanelEquipment);
                    foreach (TagType tagType in tagTypes)
                    {
                        // The lookup runs against the list as it is at that moment, so a code that
                        // appears twice in the file first adds a row and then replaces it, and the
                        // later entry wins.
                        ListViewItem item = this.GetItemByCode(tagType.Code);
                        if (item != null)  // Item is present in list view.
                        {
                            // The index is read before the item variable is reassigned, since the
                            // new item has no index until it is placed.
                            int itemIndex = item.Index;
                            item = this.CreateItem(tagType);
                            listPanelEquipmentCodes.Items[itemIndex] = item;
                            // Earlier selections are not cleared, so rows selected before the
                            // import stay selected alongside the imported ones.
                            item.Selected = true;
                        }
                        else    // Item is not present in list view
                        {
                            item = this.CreateItem(tagType);
                            listPanelEquipmentCodes.Items.Add(item);
                            item.Selected = true;
                        }
                    }
                    // Sorting after the loop puts appended and replaced rows into code order
                    // before the list is scrolled.
                    listPanelEquipmentCodes.Sort();
                    listPanelEquipmentCodes.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                    // Show results of import.
                    if (tagTypes.Count > 0)
                    {
                        // SelectedItems is ordered by position, so the last entry is the lowest
                        // selected row; the Count > 0 check guarantees at least one row was
                        // selected, so the index is valid.
                        listPanelEquipmentCodes.SelectedItems[listPanelEquipmentCodes.SelectedItems.Count - 1].EnsureVisible();
                        // The count is the number of entries read from the file, replaced rows
                        // included, not only new codes.
                        MessageBox.Show(tagTypes.Count.ToString() + " panel equipment codes imported successfully.", "Success",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("No panel equipment codes were found to import.", "No data.",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("There was an error during the import process.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                BeaconLogger.post("PanelTagTypesUserControl::buttonImportEquipmentCodes_Click - Error importing data.  Exception - "
                    + exception.Message);
            }
            finally
            {
                // Reset system state.
                Program.isProcessRunning = false;
                this.ValidateEquipmentCodeControls();
                listPanelEquipmentCodes.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listPanelEquipmentCodes_ItemChecked);
            }
        }
        #endregion

        #region SelectAll
        /// <summary>
        /// Sets every row's checkbox to !deselect, so false checks all rows and true clears them.
        /// Each change raises ItemChecked, which is why every caller detaches its handler first and
        /// validates once afterwards. The cursor reset is not in a finally block, so an exception
        /// here would leave the wait cursor showing.
        /// </summary>
        private void SelectAll(ListView grid, bool deselect)
        {
            grid.BeginUpdate();
            Cursor.Current = Cursors.WaitCursor;
            // Select (or deselect).
            foreach (ListViewItem item in grid.Items)
            {
                item.Checked = !deselect;
            }
            grid.EndUpdate();
            Cursor.Current = Cursors.Default;
        }
        #endregion
        #region Remove
        /// <summary>
        /// Deletes the checked rows that are in Beacon and leaves the list view untouched; callers
        /// reload it afterwards. There is no catch here, so a failure propagates to the click
        /// handler, which shows the error, while this finally still clears the process flag and
        /// cursor. With no Beacon rows checked, DeleteTagTypes is still called with an empty list.
        /// </summary>
        private void Remove(ListView grid)
        {
            // Build array.
            IList<TagType> tagTypes = new List<TagType>();
            Cursor.Current = Cursors.WaitCursor;
            // Disable application operations.
            Program.isProcessRunning = true;
            try
            {
                // Only entries already in Beacon are passed for deletion. Checked MELRADEX-only entries
                // are skipped, because there is no Beacon record to delete.
                foreach (ListViewItem item in grid.CheckedItems)
                {
                    TagType tagType = (TagType)item.Tag;
                    // Rows without InBeacon are skipped, matching the Remove button rule in the
                    // Validate methods.
                    if (tagType.InBeacon)
                        tagTypes.Add(tagType);
                }
                // Remove
                ConfigurationUtility.DeleteTagTypes(tagTypes);
            }
            finally
            {
                // Reset system state.
                Program.isProcessRunning = false;
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
        #region Approve
        /// <summary>
        /// Persists each checked row that is not in Beacon, one call at a time, ignoring
        /// PersistTagType's return value. If one call throws, the loop stops there: the rows
        /// already saved stay saved and the rest are not attempted. Errors go to the calling
        /// handler, and this finally restores the flag and cursor.
        /// </summary>
        private void Approve(ListView grid)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Disable application operations.
            Program.isProcessRunning = true;
            try
            {
                foreach (ListViewItem item in grid.CheckedItems)
                {
                    TagType tagType = (TagType)item.Tag;
                    // Rows already in Beacon are passed over, so checking a mix of Beacon and
                    // MELRADEX-only rows approves only the latter.
                    if (!tagType.InBeacon)
                        ConfigurationUtility.PersistTagType(tagType);
                }
            }
            finally
            {
                // Reset system state.
                Program.isProcessRunning = false;
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region Tag Code Button Handlers
        /// <summary>
        /// After a Yes, deletes the checked instrument codes and reloads the list. Reloading clears
        /// all checks, so the ValidateTagCodeControls call in finally turns Deselect All, Approve
        /// and Remove off again.
        /// </summary>
        private void buttonTagCodesRemove_Click(object sender, EventArgs e)
        {
            try
            {
                listTagCodes.ItemChecked -= new ItemCheckedEventHandler(listTagCodes_ItemChecked);
                // Confirm
                DialogResult result = MessageBox.Show("Are you sure you wish to remove the selected tag instrument letter codes?",
                    "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Returning here still runs finally, so the handler is re-attached and the buttons
                // are re-validated.
                if (result == DialogResult.No)
                    return;
                // Remove
                Remove(listTagCodes);
                // Repopulate list
                this.PopulateTagInstrumentCodes();
            }
            catch (Exception exception)
            {
                MessageBox.Show("There was an error during the removal process.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                BeaconLogger.post("PanelTagTypesUserControl::buttonTagCodesRemove_Click - Error removing tag codes.  Exception - "
                    + exception.Message);
            }
            finally
            {
                ValidateTagCodeControls();
                listTagCodes.ItemChecked += new ItemCheckedEventHandler(listTagCodes_ItemChecked);
            }
        }
        /// <summary>
        /// Approves checked MELRADEX-only instrument codes, then reloads so the approved codes show
        /// as in Beacon; if Approve throws part way, the reload is skipped and the list still shows
        /// the old state.
        /// </summary>
        private void buttonTagCodesApprove_Click(object sender, EventArgs e)
        {
            try
            {
                listTagCodes.ItemChecked -= new ItemCheckedEventHandler(listTagCodes_ItemChecked);
                // Approve changes only the database; the rows' flags in the view are updated by
                // the reload that follows.
                Approve(listTagCodes);
                // Repopulate list
                this.PopulateTagInstrumentCodes();
            }
            catch (Exception exception)
            {
                MessageBox.Show("There was an error during the approval process.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                BeaconLogger.post("PanelTagTypesUserControl::buttonTagCodesApprove_Click - Error approving tag codes.  Exception - "
                    + exception.Message);
            }
            finally
            {
                ValidateTagCodeControls();
                listTagCodes.ItemChecked += new ItemCheckedEventHandler(listTagCodes_ItemChecked);
            }
        }
        /// <summary>
        /// Checks every instrument row with validation off, then validates once in finally.
        /// </summary>
        private void buttonTagCodesSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                listTagCodes.ItemChecked -= new ItemCheckedEventHandler(listTagCodes_ItemChecked);
                // false means select, not deselect.
                SelectAll(listTagCodes, false);
            }
            finally
            {
                ValidateTagCodeControls();
                listTagCodes.ItemChecked += new ItemCheckedEventHandler(listTagCodes_ItemChecked);
            }
        }
        /// <summary>
        /// Clears every instrument check; afterwards all three dependent buttons are off because
        /// the checked count is zero.
        /// </summary>
        private void buttonTagCodesDeselectAll_Click(object sender, EventArgs e)
        {
            try
            {
                listTagCodes.ItemChecked -= new ItemCheckedEventHandler(listTagCodes_ItemChecked);
                SelectAll(listTagCodes, true);
            }
            finally
            {
                ValidateTagCodeControls();
                listTagCodes.ItemChecked += new ItemCheckedEventHandler(listTagCodes_ItemChecked);
            }
        }
        /// <summary>
        /// Toggling the box reloads the list with the new filter and tint, which also clears every
        /// check. The populate method catches its own errors, so this has only try/finally.
        /// </summary>
        private void checkShowMELRADEXTagCodes_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                listTagCodes.ItemChecked -= new ItemCheckedEventHandler(listTagCodes_ItemChecked);
                PopulateTagInstrumentCodes();
                ValidateTagCodeControls();
            }
            finally
            {
                listTagCodes.ItemChecked += new ItemCheckedEventHandler(listTagCodes_ItemChecked);
            }
        }
        #endregion
        #region Loop Function ID Button Handlers
        /// <summary>
        /// Reloads the function ID list when its MELRADEX box changes; the reload clears checks, so
        /// the validation after it disables the dependent buttons.
        /// </summary>
        private void checkShowMELRADEXLoopFunctionIDCodes_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                listLoopFunctionID.ItemChecked -= new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
                PopulateLoopFunctionIDCodes();
                ValidateLoopFunctionIDControls();
            }
            finally
            {
                listLoopFunctionID.ItemChecked += new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
            }
        }
        /// <summary>
        /// Reloads the measured variable list for the new filter, then re-validates once with the
        /// handler still detached.
        /// </summary>
        private void checkShowSPILLoopMeasureVariableCodes_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                listLoopMeasureVariable.ItemChecked -= new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
                PopulateLoopMeasureVariableCodes();
                ValidateLoopMeasuredVariableControls();
            }
            finally
            {
                listLoopMeasureVariable.ItemChecked += new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
            }
        }
        /// <summary>
        /// Validation runs inside try here rather than in finally, which gives the same result
        /// unless SelectAll throws.
        /// </summary>
        private void buttonLoopFunctionIDSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                listLoopFunctionID.ItemChecked -= new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
                SelectAll(listLoopFunctionID, false);
                ValidateLoopFunctionIDControls();
            }
            finally
            {
                listLoopFunctionID.ItemChecked += new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
            }
        }
        /// <summary>
        /// true clears all checks on the function ID list, leaving Deselect All, Approve and Remove
        /// off.
        /// </summary>
        private void buttonLoopFunctionIDDeselectAll_Click(object sender, EventArgs e)
        {
            try
            {
                listLoopFunctionID.ItemChecked -= new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
                SelectAll(listLoopFunctionID, true);
                ValidateLoopFunctionIDControls();
            }
            finally
            {
                listLoopFunctionID.ItemChecked += new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
            }
        }
        /// <summary>
        /// Approves checked function ID codes that are not in Beacon, then reloads; on failure the
        /// dialog is shown and the list is not reloaded.
        /// </summary>
        private void buttonLoopFunctionIDApprove_Click(object sender, EventArgs e)
        {
            try
            {
                listLoopFunctionID.ItemChecked -= new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
                Approve(listLoopFunctionID);
                // Repopulate list
                this.PopulateLoopFunctionIDCodes();
            }
            catch (Exception exception)
            {
                MessageBox.Show("There was an error during the approval process.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                BeaconLogger.post("PanelTagTypesUserControl::buttonLoopFunctionIDApprove_Click - Error approving loop function ID codes.  Exception - "
                    + exception.Message);
            }
            finally
            {
                ValidateLoopFunctionIDControls();
                listLoopFunctionID.ItemChecked += new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
            }
        }
        /// <summary>
        /// A confirmed removal deletes only the checked rows that are in Beacon and reloads the
        /// list.
        /// </summary>
        private void buttonLoopFunctionIDRemove_Click(object sender, EventArgs e)
        {
            try
            {
                listLoopFunctionID.ItemChecked -= new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
                // Confirm
                DialogResult result = MessageBox.Show("Are you sure you wish to remove the selected loop function ID codes?",
                    "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                    return;
                // Remove and repopulate.
                Remove(listLoopFunctionID);
                // Reloading clears all checks, so the validation in finally turns the dependent
                // buttons off.
                this.PopulateLoopFunctionIDCodes();
            }
            catch (Exception exception)
            {
                MessageBox.Show("There was an error during the removal process.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                BeaconLogger.post("PanelTagTypesUserControl::buttonLoopFunctionIDRemove_Click - Error removing loop function ID codes.  Exception - "
                    + exception.Message);
            }
            finally
            {
                ValidateLoopFunctionIDControls();
                listLoopFunctionID.ItemChecked += new ItemCheckedEventHandler(listLoopFunctionID_ItemChecked);
            }
        }
        #endregion
        #region Loop Measured Variable Button Handlers
        /// <summary>
        /// Checks every measured variable row, then validates once.
        /// </summary>
        private void buttonLoopMeasureVariableSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                listLoopMeasureVariable.ItemChecked -= new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
                SelectAll(listLoopMeasureVariable, false);
                ValidateLoopMeasuredVariableControls();
            }
            finally
            {
                listLoopMeasureVariable.ItemChecked += new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
            }
        }
        /// <summary>
        /// Clears every check in the measured variable list.
        /// </summary>
        private void buttonLoopMeasureVariableDeselectAll_Click(object sender, EventArgs e)
        {
            try
            {
                listLoopMeasureVariable.ItemChecked -= new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
                SelectAll(listLoopMeasureVariable, true);
                ValidateLoopMeasuredVariableControls();
            }
            finally
            {
                listLoopMeasureVariable.ItemChecked += new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
            }
        }
        /// <summary>
        /// Approves, reloads and re-validates the measured variable list, and reports an error with
        /// a dialog and a log entry.
        /// </summary>
        private void buttonLoopMeasureVariableApprove_Click(object sender, EventArgs e)
        {
            try
            {
                listLoopMeasureVariable.ItemChecked -= new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
                Approve(listLoopMeasureVariable);
                // Repopulate list
                this.PopulateLoopMeasureVariableCodes();
            }
            catch (Exception exception)
            {
                MessageBox.Show("There was an error during the approval process.", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                BeaconLogger.post("PanelTagTypesUserControl::buttonLoopMeasureVariableApprove_Click - Error approving loop measured variable codes.  Exception - "
                    + exception.Message);
            }
            finally
            {
                ValidateLoopMeasuredVariableControls();
                listLoopMeasureVariable.ItemChecked += new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
            }
        }
        /// <summary>
        /// A confirmed removal deletes the checked Beacon rows of the measured variable list;
        /// answering No returns through finally.
        /// </summary>
        private void buttonLoopMeasureVariableRemove_Click(object sender, EventArgs e)
        {
            try
            {
                listLoopMeasureVariable.ItemChecked -= new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
                // Confirm
                DialogResult result = MessageBox.Show("Are you sure you wish to remove the selected loop measured variable codes?",
                    "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                    return;
                // Remove and repopulate.
                Remove(listLoopMeasureVariable);
                // The reload drops the deleted codes from view, unless MELRADEX still has them and
                // the box is checked, in which case they come back as MELRADEX-only rows.
                this.PopulateLoopMeasureVariableCodes();
            }
            catch (Exception exception)
            {
                MessageBox.Show("There was an error during the removal process.", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                BeaconLogger.post("PanelTagTypesUserControl::buttonLoopMeasureVariableRemove_Click - Error removing the loop measured variable codes.  Exception - "
                    + exception.Message);
            }
            finally
            {
                ValidateLoopMeasuredVariableControls();
                listLoopMeasureVariable.ItemChecked += new ItemCheckedEventHandler(listLoopMeasureVariable_ItemChecked);
            }
        }
        #endregion

        #region List Handlers
        /// <summary>
        /// Runs for each single check change made by the user; bulk paths detach it.
        /// </summary>
        private void listTagCodes_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.ValidateTagCodeControls();
        }

        /// <summary>
        /// Keeps the function ID buttons in step with individual check changes.
        /// </summary>
        private void listLoopFunctionID_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.ValidateLoopFunctionIDControls();
        }

        /// <summary>
        /// Keeps the measured variable buttons in step with individual check changes.
        /// </summary>
        private void listLoopMeasureVariable_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.ValidateLoopMeasuredVariableControls();
        }
        #endregion

        #region Support Routines
        /// <summary>
        /// Builds a row whose sub-items follow the designer column order: Code, Description, Code
        /// State, MELRADEX User, MELRADEX Change Date. For example, a TagType with ProcID set and
        /// both InMELRADEX and InBeacon true shows "Matched", one with ProcID set and only
        /// InMELRADEX shows "MELRADEX Only", and any TagType without a ProcID shows "Beacon Only"
        /// whatever its flags.
        /// </summary>
        private ListViewItem CreateItem(TagType tagType)
        {
            ListViewItem item = new ListViewItem();
            // Tag holds the TagType itself, not a copy, so any later change to that object is what
            // Validate, Remove and Approve see.
            item.Tag = tagType;
            item.Text = tagType.Code;
            item.SubItems.Add(tagType.Description);
            // Determine the correct text for the State column.
            if (!tagType.ProcID.HasValue)
            {
                // A missing ProcID alone decides this state; the flags are not consulted.
                item.SubItems.Add("Beacon Only");
            }
            else
            {
                // Both flags set means the code was merged from both sources in
                // CombineSPIRCMTagTypes.
                if (tagType.InMELRADEX && tagType.InBeacon)
                    item.SubItems.Add("Matched");
                else
                {
                    // The MELRADEX flag is checked before the Beacon one; both true has already
                    // been handled above.
                    if (tagType.InMELRADEX)
                        item.SubItems.Add("MELRADEX Only");
                    else if (tagType.InBeacon)
                        item.SubItems.Add("Beacon Only");
                }
            }
            // Populate MELRADEX info columns.
            if (!String.IsNullOrEmpty(tagType.MELRADEXUser))
                item.SubItems.Add(tagType.MELRADEXUser);
            else
                item.SubItems.Add("N/A");
            // The date is written as month/day/year with a 12-hour clock and AM/PM designator,
            // using the current culture's designator text.
            if (tagType.MELRADEXChangeDate.HasValue)
                item.SubItems.Add(tagType.MELRADEXChangeDate.Value.ToString("MM/dd/yyyy h:mm:ss tt"));
            else
                item.SubItems.Add("N/A");

            return item;
        }
        /// <summary>
        /// Merges the local and MELRADEX lists into one map keyed by the upper-cased code, so "ti" and
        /// "TI" count as the same code. Local entries go in first, and for a repeated local code
        /// only the first one is kept. The capacity is the sum of both counts, the most entries the
        /// map can hold.
        /// </summary>
        private IDictionary<string, TagType> CombineSPIRCMTagTypes(IList<TagType> rcmTagTypes, IList<TagType> melradexTagTypes)
        {
            // Codes are upper-cased with the current culture through ToUpper, and a TagType whose
            // Code is null throws here, which the populate methods catch and log.
            IDictionary<string, TagType> allTagTypes = new Dictionary<string, TagType>(rcmTagTypes.Count + melradexTagTypes.Count);
            foreach (TagType tagType in rcmTagTypes)
            {
                // A local code already present, in any letter case, is skipped, so the first one
                // in the Beacon list is the one kept.
                if (!allTagTypes.ContainsKey(tagType.Code.ToUpper()))
                {
                    allTagTypes.Add(tagType.Code.ToUpper(), tagType);
                }
            }
            foreach (TagType tagType in melradexTagTypes)
            {
                // When an MELRADEX code matches a local one, the local TagType object itself is changed
                // to set InMELRADEX and take the MELRADEX ProcID, rather than a new entry being added. For
                // example, local "ti" with MELRADEX "TI" gives one entry under "TI": the local object,
                // now with InMELRADEX true and the MELRADEX ProcID.
                if (allTagTypes.ContainsKey(tagType.Code.ToUpper()))
                {
                    // The stored object is the same one held in the Beacon list, so this changes
                    // that list's entry as well.
                    allTagTypes[tagType.Code.ToUpper()].InMELRADEX = true;
                    allTagTypes[tagType.Code.ToUpper()].ProcID = tagType.ProcID;
                }
                else
                {
                    // MELRADEX-only codes go in as the MELRADEX objects themselves, so InBeacon stays as MELRADEX
                    // gave it. The populate methods rely on that flag to hide these entries when
                    // the "Show codes from MELRADEX" box is unchecked.
                    allTagTypes.Add(tagType.Code.ToUpper(), tagType);
                }
            }
            // The map holds at most one entry per upper-cased code; its enumeration order does not
            // matter because the list views sort their rows.
            return allTagTypes;
        }
        #endregion
    }
}
