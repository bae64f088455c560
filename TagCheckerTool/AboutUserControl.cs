/*
 * Builds the About page's labels and fills in the version from configuration. When a company
 * profile file can be read and names a company, it also adds a licensed-to line. The profile is
 * read once, in the constructor, so later edits to the file appear only in a new instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using BeaconRCM;

namespace TagCheckerTool
{
    /// <summary>
    /// The About page: program name, version and the company named in CompanyProfile.xml.
    /// </summary>
    public class AboutUserControl : BaseUserControl
    {
        private const string COMPANY_PROFILE = "CompanyProfile.xml";

        private Label TitleLabel;
        private Label VersionLabel;
        private Label CompanyLabel;
        private System.ComponentModel.IContainer components = null;

        public AboutUserControl()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;

            this.VersionLabel.Text = ConfigurationUtility.BeaconVersionInfo;
            CompanyProfile profile = GetCompanyProfile();
            // A missing, unreadable or nameless profile leaves the company label blank.
            if (profile != null && !string.IsNullOrEmpty(profile.name))
            {
                this.CompanyLabel.Text = "Licensed to " + profile.name;
            }
        }

        /// <summary>
        /// Reads CompanyProfile.xml from the working folder; null when it is missing or unreadable.
        /// </summary>
        private static CompanyProfile GetCompanyProfile()
        {
            try
            {
                // The relative file name resolves against the process's current working folder,
                // not against the program's folder.
                if (File.Exists(COMPANY_PROFILE))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(CompanyProfile));
                    using (StreamReader reader = new StreamReader(COMPANY_PROFILE))
                    {
                        return (CompanyProfile)serializer.Deserialize(reader);
                    }
                }
            }
            catch (Exception e)
            {
                // Any read or XML error is logged and swallowed, and the method then falls through
                // to return null.
                BeaconLogger.post("AboutUserControl::GetCompanyProfile " + e.Message);
            }
            return null;
        }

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
            this.TitleLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.CompanyLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            this.TitleLabel.AutoSize = true;
            this.TitleLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLabel.Location = new System.Drawing.Point(16, 16);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.TabIndex = 0;
            this.TitleLabel.Text = "Beacon";
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Location = new System.Drawing.Point(18, 52);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.TabIndex = 1;
            // 
            // CompanyLabel
            // 
            this.CompanyLabel.AutoSize = true;
            this.CompanyLabel.Location = new System.Drawing.Point(18, 74);
            this.CompanyLabel.Name = "CompanyLabel";
            this.CompanyLabel.TabIndex = 2;
            // 
            // AboutUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.CompanyLabel);
            this.Name = "AboutUserControl";
            this.Size = new System.Drawing.Size(400, 120);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
