/*
 * Builds and manages a scrolling XPPanelGroup of collapsible XPPanels, each holding a
 * collapsed-title grid, a title grid and a data grid for one table. Callers construct the factory,
 * which creates the group, then call addNewPanelToGroup once per table. Each panel starts
 * collapsed and is wired to panelCollapsed and panelExpanded. Those handlers show or hide grids
 * named HEADER and maintain expandedPanels, a most-recent-first list that caps open panels at five
 * by toggling the oldest. fixPanelLocations walks the control tree afterwards to nudge grids
 * tagged Count.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using UIComponents;

namespace ValteRen
{
	public class clsXpPanelFactory
	{
		/// <summary>
		/// Caption strip height, added to the grids' heights when sizing each panel and returned by
		/// getHeaderHeight.
		/// </summary>
		public const int COLLAPSABLE_HEADER_HEIGHT = 32;
		public Font XPANEL_FONT_STYLE = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
		/// <summary>
		/// Maximum number of panels kept expanded at once; see addExpandedPanel.
		/// </summary>
		private const int EXPANDED_PANEL_LIMIT = 5;

		public int    collapsedTableTitleStartPoint;
		public string HEADER_TABLE_NAME = "HEADER";
		public XPPanelGroup xpPanelGroup;

		public XPPanel lastExpandedPanel = null;
		/// <summary>
		/// Expanded panels, most recently expanded first; panelExpanded adds entries and
		/// panelCollapsed removes them.
		/// </summary>
		private ArrayList expandedPanels = new ArrayList();

		public clsXpPanelFactory(int collapsedTableTitleStartPoint)
		{
			this.collapsedTableTitleStartPoint = collapsedTableTitleStartPoint;
			createPanelGroup();
		}

		public clsXpPanelFactory(ArrayList allTables)
		{
			setCollapsedTableTitleStartPoint(allTables);
			createPanelGroup();
		}
		/// <summary>
		/// Shares the given factory's panel group by reference instead of creating one;
		/// expandedPanels and lastExpandedPanel start empty here, so the expanded cap is tracked
		/// separately per factory.
		/// </summary>
		public clsXpPanelFactory(clsXpPanelFactory panelFactory)
		{
			collapsedTableTitleStartPoint = panelFactory.collapsedTableTitleStartPoint;
			xpPanelGroup = panelFactory.xpPanelGroup;
		}

		public clsXpPanelFactory()
		{
			createPanelGroup();
		}

		/// <summary>
		/// The start point is the value clsUtility returns for these tables in XPANEL_FONT_STYLE,
		/// plus 10.
		/// </summary>
		public void setCollapsedTableTitleStartPoint(ArrayList allTables)
		{
			//---------------   Sets the start point of the collapsed table titles ---------
			collapsedTableTitleStartPoint = clsUtility.getCollapsedTableMaxStartPoint(
					allTables, XPANEL_FONT_STYLE) + 10;
		}
		/// <summary>
		/// Replaces any existing group, disposing it first, with a transparent, auto-scrolling
		/// group docked to fill its parent.
		/// </summary>
		private void createPanelGroup()
		{
			if(xpPanelGroup != null)
			{
				xpPanelGroup.Dispose();
			}
			xpPanelGroup = new XPPanelGroup();
			//
			// xpPanelGroup
			//
			this.xpPanelGroup.AutoScroll = true;
			this.xpPanelGroup.BackColor = System.Drawing.Color.Transparent;
			this.xpPanelGroup.Location = new System.Drawing.Point(0, 0);
			this.xpPanelGroup.Name = "xpPanelGroup";
			this.xpPanelGroup.PanelGradient = new UIComponents.GradientColor(
                System.Drawing.Color.Empty);
			this.xpPanelGroup.TabIndex = 4;
			this.xpPanelGroup.Dock = System.Windows.Forms.DockStyle.Fill;
		}

		public void addNewPanelToGroup(DataGridView tableTitleDGV, DataGridView dataGridViewToAdd, 
            DataGridView tableTitleDGVCollapsed, string tableName)
		{
			try
			{
				// The height fits the caption plus both grids, e.g. a title of 20 and data of 100
				// give 32 + 20 + 100 = 152.
				XPPanel panel = new XPPanel(COLLAPSABLE_HEADER_HEIGHT+tableTitleDGV.Height+dataGridViewToAdd.Height);
                panel.AnimationRate = 0;
				panel.Anchor = 
				((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
				panel.BackColor = System.Drawing.Color.Transparent;
				panel.CaptionCornerType = UIComponents.CornerType.Top;
				panel.CaptionGradient.End = System.Drawing.Color.White;
                panel.CaptionGradient.Start = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(213)), ((System.Byte)(247)));
				panel.CaptionGradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
				panel.CaptionUnderline = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
				panel.Caption.PadRight(collapsedTableTitleStartPoint+30, ' ');
                panel.CollapsedGlyphs.ImageSet = null;
				panel.Font = this.XPANEL_FONT_STYLE;
				panel.ForeColor = System.Drawing.SystemColors.WindowText;
				panel.HorzAlignment = System.Drawing.StringAlignment.Near;
                panel.ImageItems.Highlight = 0;
                panel.ImageItems.Normal = 0;
                panel.ImageItems.Pressed = 0;
                panel.Location = new System.Drawing.Point(8, 416);
                // removePanelFromGroup finds the panel by this name, so callers must pass the data
                // grid's name to remove it.
                panel.Name = dataGridViewToAdd.Name;
				panel.PanelGradient.End = System.Drawing.Color.FromArgb(((System.Byte)(214)), ((System.Byte)(223)), ((System.Byte)(247)));
				panel.PanelGradient.Start = System.Drawing.Color.FromArgb(((System.Byte)(214)), ((System.Byte)(223)), ((System.Byte)(247)));
				panel.PanelGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
				panel.TabIndex = 2;
                panel.TextColors.Foreground = System.Drawing.Color.FromArgb(33, 93, 198);
                panel.TextHighlightColors.Foreground = System.Drawing.Color.FromArgb(66, 142, 255);
				panel.VertAlignment = System.Drawing.StringAlignment.Center;
				panel.XPPanelStyle = UIComponents.XPPanelStyle.Custom;
				panel.PanelState = XPPanelState.Collapsed;
				panel.Caption = tableName;
				panel.BorderStyle = BorderStyle.FixedSingle;
				//Control title
				panel.Controls.Add(tableTitleDGVCollapsed);
				panel.Controls.Add(tableTitleDGV);
				panel.Controls.Add(dataGridViewToAdd);
                xpPanelGroup.Controls.Add(panel);

                panel.Collapsed += new System.EventHandler(panelCollapsed);
				panel.Expanded += new System.EventHandler(panelExpanded);
				
			}
			catch(Exception exp)
			{
				// A failure while building the panel is reported in a message box and not
				// rethrown, so the caller sees no exception.
				MessageBox.Show(exp.Message + "\n" + exp.StackTrace);
			}
		}
		public void removePanelFromGroup(string name)
		{
			xpPanelGroup.Controls.RemoveByKey(name);
		}

		public int getHeaderHeight()
		{
			return COLLAPSABLE_HEADER_HEIGHT;
		}

		/// <summary>
		/// Adds an invisible 40 by 40 plain Panel to the group after the panels already added.
		/// </summary>
		public void putInPanelPadding()
		{
			Panel panel = new Panel();
			panel.Height = 40;
			panel.Width = 40;
			panel.Visible = false;
			xpPanelGroup.Controls.Add(panel);
		}

		/// <summary>
		/// When a panel collapses, its grids named HEADER are shown again, it leaves the expanded
		/// list, and the group scrolls to it.
		/// </summary>
		private void panelCollapsed(Object sender, EventArgs e)
        {
			if (sender is XPPanel)
			{
				XPPanel panel = (XPPanel) sender;
                
                // Control headers visibility
				foreach (Control control in panel.Controls)
				{
					if (control is DataGridView)
					{
						DataGridView dataGridView = (DataGridView) control;
						if (dataGridView.Name.Equals(HEADER_TABLE_NAME))
						{
							dataGridView.Visible = true;
						}
					}
				}
                removeExpandedPanel(panel);
				xpPanelGroup.ScrollControlIntoView(panel);
			}
		}

		private void panelExpanded(Object sender, EventArgs e)
        {
			if (sender is XPPanel)
			{
				XPPanel panel = (XPPanel) sender;
				// Kept as the latest expanded panel; collapsing does not clear it.
				lastExpandedPanel = panel; 
                 
				// Control headers visibility
				foreach (Control control in panel.Controls)
				{
					if (control is DataGridView)
					{
						DataGridView dataGridView = (DataGridView) control;
						if (dataGridView.Name.Equals(HEADER_TABLE_NAME))
						{
							dataGridView.Visible = false;
						}
					}
				}

				addExpandedPanel(panel);
				
				// Force scroll so that the end of the expanded panel
				// is not hidden from view
				xpPanelGroup.ScrollControlIntoView(panel);
			}
		}

		/// <summary>
		/// The newest panel goes to index 0. When a sixth arrives, index 5 holds the earliest of
		/// the six and its state is toggled; e.g. expanding A through F toggles A. The list is not
		/// trimmed here, and entries leave only through removeExpandedPanel.
		/// </summary>
		private void addExpandedPanel(XPPanel panel)
		{
			expandedPanels.Insert(0, panel);
			if (expandedPanels.Count > EXPANDED_PANEL_LIMIT)
			{
				XPPanel expandedPanel = (XPPanel) (expandedPanels[EXPANDED_PANEL_LIMIT]);
				expandedPanel.TogglePanelState();
			}
		}

		private void removeExpandedPanel(XPPanel panel)
		{
			expandedPanels.Remove(panel);
		}


		public void startFixPanelLocations()
		{
			fixPanelLocations(xpPanelGroup);
		}

		/// <summary>
		/// Recurses into every non-grid child that has children of its own, but never searches a
		/// grid's children. Grids tagged Count move 4 pixels left on each call, so a second call
		/// shifts them 8.
		/// </summary>
		public void fixPanelLocations(Control control)
		{
			// Must find the "Count" DataGridView and shift it 4 pixels to fix location
			Point point;

			foreach (Control control1 in control.Controls)
			{
				if (control1 is DataGridView)
				{
					if ((string)((DataGridView) control1).Tag == "Count")
					{
						point = control1.Location;
						point.X = point.X- 4;
						control1.Location = point;
					}
				}
				else
				{
					if (control1.Controls.Count > 0)
					{
						fixPanelLocations(control1);
					}
				}
			}
		}
	}
}
