using System;
using System.Collections;
using System.Windows.Forms;
using BeaconRCM;
using System.Data.Common;
using System.Data.OracleClient;

namespace TagCheckerTool
{
  /// <summary>
  /// Dialog that lists a project's units as a plant, area, unit tree and hands the chosen unit to
  /// the search filter.
  /// </summary>
  public class UnitLookupForm : Form
  {
    private GroupBox UnitGroupBox;
    private Button OKButton;
    private Button CancelButton;
    private TreeView SelectTreeView;

    /// <summary>
    /// Stays -1 unless the caller sets it before showing the form.
    /// </summary>
    public int projectid = -1;

    private SearchFilterUserControl _parentControl = null;
    DbConnection connection = null;
    private System.ComponentModel.IContainer components = null;

    #region Class Constructors
    public UnitLookupForm()
    {
      this.InitializeComponent();
    }

    public UnitLookupForm(DbConnection connection)
    {
      this.InitializeComponent();
      this.connection = connection;
    }
    #endregion

    /// <summary>
    /// On the form load event, populate the treeview
    /// </summary>
    private void UnitLookupForm_Load(object sender, EventArgs e)
    {
      PopulateTreeView();
    }

    /// <summary>
    /// On the cancel button click event, close the form
    /// </summary>
    private void CancelButton_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// On the ok button click event, populate the parent form information
    /// </summary>
    private void OKButton_Click(object sender, EventArgs e)
    {
      // OK is only enabled when a unit node is selected, so GetID sees a "U-" key here. SetParent
      // must have been called first, or _parentControl is null.
      if(connection is OracleConnection)
      {
        int iID = GetID(SelectTreeView.SelectedNode);
        // get dpUnitName
        Unit unit = MELRADEXDatabaseInterface.GetUnit(iID, connection as OracleConnection);
        // update the parent form
        _parentControl.UpdateFilterUnit(unit);
      }
      else
      {
        int iID = GetID(SelectTreeView.SelectedNode);
        // get dpUnitName
        Unit unit = MELRADEXDatabaseInterface.GetUnit(iID);
        // update the parent form
        _parentControl.UpdateFilterUnit(unit);
      }

      this.Close();
    }

    /// <summary>
    /// On the treeview after select event, if a unit is selected, 
    /// enable the ok button
    /// </summary>
    private void SelectTreeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
      OKButton.Enabled = IsUnit(SelectTreeView.SelectedNode);
    }

    /// <summary>
    /// Gets the key out of the nodes key atributes
    /// </summary>
    private int GetID(TreeNode node)
    {
      int iID = 0;
      if(node != null)
      {
        // Node keys have the form "P-<id>", "A-<id>" or "U-<id>", so the number is the part after
        // the first dash; "U-42" gives 42. A name with no dash or a non-numeric part yields 0.
        string[] unitname = node.Name.Split('-');
        if(unitname.Length > 1)
        {
          int.TryParse(unitname[1], out iID);
        }
      }
      return iID;
    }

    /// <summary>
    /// creates the nodes in the treview
    /// duplicate nodes are not created
    /// </summary>
    private TreeNode GetNode(TreeNodeCollection nodes, string key, string caption)
    {
      // Looking up by key first means a plant or area shared by many units gets one node, and
      // later units attach under it.
      TreeNode node = nodes[key];
      if(node == null)
      {
        node = nodes.Add(key, caption);
      }

      return node;
    }

    /// <summary>
    /// Determines if the selected node is a unit
    /// </summary>
    private bool IsUnit(TreeNode node)
    {
      if(node != null)
      {
        // Only third-level nodes get the "U-" prefix, so this separates units from plant and area
        // nodes; the check ignores case.
        return (node.Name.ToUpper().StartsWith("U-"));
      }
      return false;
    }

    /// <summary>
    /// Reads the unit table and puts the values in the view
    /// </summary>
    private void PopulateTreeView()
    {      
      ArrayList units = new ArrayList();
      // An Oracle connection passed to the constructor is used; otherwise the overload without a
      // connection is called. projectid should be set before the form loads, since loading reads
      // it.
      if(connection != null && connection is OracleConnection)
        units = MELRADEXDatabaseInterface.GetUnits(connection, projectid);
      else
        units = MELRADEXDatabaseInterface.GetUnits(projectid);      

      // Each unit row carries its plant and area, so the three levels are built from one flat
      // list; rows need not be grouped or sorted.
      foreach(Unit unit in units)
      {
        // top level
        TreeNode nodePlant = GetNode(SelectTreeView.Nodes, "P-" + unit.PlantID, unit.PlantName);

        // second level
        TreeNode nodeArea = GetNode(nodePlant.Nodes, "A-" + unit.AreaID, unit.AreaName);

        // third level
        GetNode(nodeArea.Nodes, "U-" + unit.UnitID, unit.UnitName);
      }

      // if we are in unit then expand the treeview and ensure that the top is being viewed
      if(SelectTreeView.Nodes.Count > 0)
      {
        // Only top-level plant nodes are expanded, so areas show but units stay folded until
        // opened.
        foreach(TreeNode node in SelectTreeView.Nodes)
        {
          node.Expand();
        }
        SelectTreeView.Nodes[0].EnsureVisible();
      } 
    }

    /// <summary>
    /// Sets the parent control where we can populate the filter unit
    /// </summary>
    /// <param name="parentControl">SearchFilterUserControl</param>
    public void SetParent(SearchFilterUserControl parentControl)
    {
      this._parentControl = parentControl;
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UnitLookupForm));
      this.UnitGroupBox = new System.Windows.Forms.GroupBox();
      this.OKButton = new System.Windows.Forms.Button();
      this.CancelButton = new System.Windows.Forms.Button();
      this.SelectTreeView = new System.Windows.Forms.TreeView();
      this.UnitGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // UnitGroupBox
      // 
      this.UnitGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.UnitGroupBox.Controls.Add(this.SelectTreeView);
      this.UnitGroupBox.Location = new System.Drawing.Point(12, 12);
      this.UnitGroupBox.Name = "UnitGroupBox";
      this.UnitGroupBox.Size = new System.Drawing.Size(368, 313);
      this.UnitGroupBox.TabIndex = 0;
      this.UnitGroupBox.TabStop = false;
      this.UnitGroupBox.Text = "Select Unit";
      // 
      // OKButton
      // 
      this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.OKButton.Enabled = false;
      this.OKButton.Location = new System.Drawing.Point(12, 331);
      this.OKButton.Name = "OKButton";
      this.OKButton.Size = new System.Drawing.Size(75, 23);
      this.OKButton.TabIndex = 1;
      this.OKButton.Text = "OK";
      this.OKButton.UseVisualStyleBackColor = true;
      this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
      // 
      // CancelButton
      // 
      this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelButton.Location = new System.Drawing.Point(305, 331);
      this.CancelButton.Name = "CancelButton";
      this.CancelButton.Size = new System.Drawing.Size(75, 23);
      this.CancelButton.TabIndex = 2;
      this.CancelButton.Text = "Cancel";
      this.CancelButton.UseVisualStyleBackColor = true;
      this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
      // 
      // SelectTreeView
      // 
      this.SelectTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.SelectTreeView.Location = new System.Drawing.Point(6, 19);
      this.SelectTreeView.Name = "SelectTreeView";
      this.SelectTreeView.Size = new System.Drawing.Size(356, 288);
      this.SelectTreeView.TabIndex = 0;
      this.SelectTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SelectTreeView_AfterSelect);
      // 
      // UnitLookupForm
      // 
      this.AcceptButton = this.OKButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.CancelButton;
      this.ClientSize = new System.Drawing.Size(392, 366);
      this.Controls.Add(this.CancelButton);
      this.Controls.Add(this.OKButton);
      this.Controls.Add(this.UnitGroupBox);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "UnitLookupForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Lookup Unit";
      this.Load += new System.EventHandler(this.UnitLookupForm_Load);
      this.UnitGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #region Component Designer declarations
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion
  }
}
