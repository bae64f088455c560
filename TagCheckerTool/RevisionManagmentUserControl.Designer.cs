namespace TagCheckerTool
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class RevisionManagmentUserControl : BaseUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private TabControl RevisionManagmentTabControl;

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
            RevisionManagmentTabControl = new TabControl();
            SuspendLayout();

            // Setting up the TabControl
            RevisionManagmentTabControl.Dock = DockStyle.Fill;
            RevisionManagmentTabControl.Location = new Point(0, 0);
            RevisionManagmentTabControl.Name = "RevisionManagmentTabControl";
            RevisionManagmentTabControl.SelectedIndex = 0;
            RevisionManagmentTabControl.Size = new Size(690, 454);
            RevisionManagmentTabControl.TabIndex = 0;

            // Setting up the UserControl
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(RevisionManagmentTabControl);
            Name = "RevisionManagment";
            Size = new Size(690, 454);
            ResumeLayout(false);
        }
    }
}
