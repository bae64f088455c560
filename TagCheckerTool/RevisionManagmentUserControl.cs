namespace TagCheckerTool
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class RevisionManagmentUserControl : BaseUserControl
    {
        /// <summary>
        /// Every sub-screen added here, in tab order, takes part in saving and restoring settings.
        /// A sub-screen placed on a page without being added here keeps no settings.
        /// </summary>
        private ArrayList allTabs = new ArrayList();

        public RevisionManagmentUserControl()
        {
            InitializeComponent();

            BaseUserControl userControl = null;

            this.Dock = DockStyle.Fill;
            this.RevisionManagmentTabControl.Dock = DockStyle.Fill;

            // Owner drawing is what makes the control raise DrawItem, and the fixed mode gives
            // every tab header the same size.
            this.RevisionManagmentTabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.RevisionManagmentTabControl.DrawItem += new DrawItemEventHandler(this.tabControl1_DrawItem);

            // Setting up the Tab Pages
            TabPage tabPage = new TabPage();
            userControl = new LoopReservationUserControl();
            this.allTabs.Add(userControl);
            // The page starts at the screen's own size, so its first layout does not squeeze the
            // anchored boxes below zero height (Mono then keeps the wrong distances and the
            // search filter box ends up over the Validate and Submit buttons).
            tabPage.Size = userControl.Size;
            tabPage.Controls.Add(userControl);
            tabPage.Text = "Loop Reservation Management";
            this.RevisionManagmentTabControl.TabPages.Add(tabPage);

            // Setting up the Tab Pages
            tabPage = new TabPage();
            userControl = new LoopRevisionManagmentUserControl();
            this.allTabs.Add(userControl);
            tabPage.Size = userControl.Size;
            tabPage.Controls.Add(userControl);
            tabPage.Text = "Loop Rev Management";
            this.RevisionManagmentTabControl.TabPages.Add(tabPage);

            // Setting up the Tab Pages
            tabPage = new TabPage();
            userControl = new TagRevisionManagmentUserControl();
            this.allTabs.Add(userControl);
            tabPage.Size = userControl.Size;
            tabPage.Controls.Add(userControl);
            tabPage.Text = "Specification Rev Management";
            this.RevisionManagmentTabControl.TabPages.Add(tabPage);

            // Setting up the Tab Pages
            tabPage = new TabPage();
            userControl = new PanelStripRevisionReservationUserControl();
            this.allTabs.Add(userControl);
            tabPage.Size = userControl.Size;
            tabPage.Controls.Add(userControl);
            tabPage.Text = "Panel Rev Management";
            this.RevisionManagmentTabControl.TabPages.Add(tabPage);

            // Setting up the Tab Pages
            tabPage = new TabPage();
            userControl = new LoopApprovalUserControl();
            this.allTabs.Add(userControl);
            tabPage.Size = userControl.Size;
            tabPage.Controls.Add(userControl);
            tabPage.Text = "Loop Approval";
            this.RevisionManagmentTabControl.TabPages.Add(tabPage);

            // Setting up the Tab Pages
            tabPage = new TabPage();
            userControl = new TagApprovalUserControl();
            this.allTabs.Add(userControl);
            tabPage.Size = userControl.Size;
            tabPage.Controls.Add(userControl);
            tabPage.Text = "Tag Approval";
            this.RevisionManagmentTabControl.TabPages.Add(tabPage);

            // Padding belongs to the whole control, so the 10-pixel horizontal space around the
            // header text applies to every tab, including those added before this line.
            this.RevisionManagmentTabControl.Padding = new System.Drawing.Point(10, 0);

            // Setting up the Tab Pages
            tabPage = new TabPage();
            userControl = new AuditReportsUserControl();
            this.allTabs.Add(userControl);
            tabPage.Size = userControl.Size;
            tabPage.Controls.Add(userControl);
            tabPage.Text = "Audit Reports";
            this.RevisionManagmentTabControl.TabPages.Add(tabPage);
        }

        /// <summary>
        /// This gives callers the inner tab control so they can change the selection or the pages
        /// directly.
        /// </summary>
        public TabControl getTabControl()
        {
            return this.RevisionManagmentTabControl;
        }

        public override void restoreSettings()
        {
            // The foreach casts each entry, so anything in allTabs that is not a
            // BaseUserControl throws InvalidCastException here.
            foreach (BaseUserControl userControl in this.allTabs)
            {
                userControl.restoreSettings();
            }
        }

        public override void saveSettings()
        {
            foreach (BaseUserControl userControl in this.allTabs)
            {
                userControl.saveSettings();
            }
        }

        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Brush textBrush;
            // Get the item from the collection.
            TabPage _tabPage = this.RevisionManagmentTabControl.TabPages[e.Index];

            // Get the real bounds for the tab rectangle.
            Rectangle _tabBounds = this.RevisionManagmentTabControl.GetTabRect(e.Index);

            // This is an equality test, so only a state of exactly Selected gets the gradient. A
            // state that also carries other flags is painted with the plain control colour.
            if (e.State == DrawItemState.Selected)
            {
                // Draw a different background color, and don't paint a focus
                // rectangle.
                textBrush = new SolidBrush(Color.Black);

                // The gradient runs diagonally from the top-left to the bottom-right of the header
                // bounds, using colours shared through frmMain.
                System.Drawing.Drawing2D.LinearGradientBrush backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(e.Bounds, frmMain.tabBrushFrom, frmMain.tabBrushTo, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);

                g.FillRectangle(backBrush, e.Bounds);
            }
            else
            {
                textBrush = new SolidBrush(Color.Black);
                g.FillRectangle(new SolidBrush(SystemColors.Control), e.Bounds);
            }

            // The size is in pixels, so header text stays 11 pixels high whatever the font
            // scaling.
            Font selectedFont = new Font(frmMain.systemFont, 11, FontStyle.Regular, GraphicsUnit.Pixel);

            // Draw string. Center the text.
            StringFormat _stringFlags = new StringFormat();
            _stringFlags.Alignment = StringAlignment.Center;
            _stringFlags.LineAlignment = StringAlignment.Center;
            // The text is centred in the GetTabRect bounds, while the fills above use e.Bounds.
            g.DrawString(_tabPage.Text, selectedFont, textBrush, _tabBounds, new StringFormat(_stringFlags));
        }
    }
}
