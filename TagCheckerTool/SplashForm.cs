/*
 * A borderless, screen-centred loading window with a fixed heading, an animated image and a status
 * label, handed out as one lazily created shared instance.
 */
using System.Windows.Forms;

namespace TagCheckerTool
{
    public class SplashForm : Form
    {
        private static SplashForm sf = null;

        private PictureBox spaclPictureBox;
        private Label label1;
        private Label LoadingStatusLabel;

        private int message_count = 1;

        private System.ComponentModel.IContainer components = null;

        private SplashForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the shared instance and creates it on the first call; the private constructor
        /// leaves this as the only way to get one.
        /// </summary>
        public static SplashForm getSplashForm()
        {
            if (sf == null)
            {
                sf = new SplashForm();
            }
            return sf;
        }

        public void addMessage(string message)
        {            
            message_count++;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this.label1 = new System.Windows.Forms.Label();
            this.spaclPictureBox = new System.Windows.Forms.PictureBox();
            this.LoadingStatusLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.spaclPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 79);
            this.label1.TabIndex = 1;
            this.label1.Text = "Loading \r\nPlease wait ...";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // spaclPictureBox
            // 
            this.spaclPictureBox.BackColor = System.Drawing.Color.White;
            this.spaclPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.spaclPictureBox.Image = global::TagCheckerTool.Properties.Resources.Loader2;
            this.spaclPictureBox.InitialImage = null;
            this.spaclPictureBox.Location = new System.Drawing.Point(203, 12);
            this.spaclPictureBox.Name = "spaclPictureBox";
            this.spaclPictureBox.Size = new System.Drawing.Size(63, 67);
            this.spaclPictureBox.TabIndex = 0;
            this.spaclPictureBox.TabStop = false;
            // 
            // LoadingStatusLabel
            // 
            this.LoadingStatusLabel.Location = new System.Drawing.Point(5, 83);
            this.LoadingStatusLabel.Name = "LoadingStatusLabel";
            this.LoadingStatusLabel.Size = new System.Drawing.Size(254, 174);
            this.LoadingStatusLabel.TabIndex = 2;
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.LoadingStatusLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.spaclPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SplashForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashForm";
            ((System.ComponentModel.ISupportInitialize)(this.spaclPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
