using System.Windows.Forms;

namespace TagCheckerTool
{
    public partial class ConfigurationUserControl : BaseUserControl
    {                   
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ConfigurationTabControl = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // ConfigurationTabControl
            // 
            this.ConfigurationTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConfigurationTabControl.Location = new System.Drawing.Point(0, 0);
            this.ConfigurationTabControl.Name = "ConfigurationTabControl";
            this.ConfigurationTabControl.SelectedIndex = 0;
            this.ConfigurationTabControl.Size = new System.Drawing.Size(690, 454);
            this.ConfigurationTabControl.TabIndex = 0;
            // 
            // ConfigurationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ConfigurationTabControl);
            this.Name = "ConfigurationUserControl";
            this.Size = new System.Drawing.Size(690, 454);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl ConfigurationTabControl;

    }
}
