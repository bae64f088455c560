/*
 * Lets the user pick one day on a MonthCalendar in a small tool window that the caller places
 * itself, since StartPosition is Manual. Each of the three closing handlers sets dateSelected
 * before calling Close. Closing with the window's X leaves the flag unchanged, which is false on a
 * new form, so the caller reads that as no choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TagCheckerTool
{
    /// <summary>
    /// Small calendar shown under a grid cell. The caller sets the starting date, shows
    /// the form and, if hasDateBeenSelected() is true, reads getSelectedDate().
    /// </summary>
    public class DatePopupForm : Form
    {
        private MonthCalendar DateMonthCalendar;
        private Button OkButton;
        private Button CancelButton;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Starts false and only the three handlers below change it, so a reused instance reports
        /// the outcome of its last closing.
        /// </summary>
        private bool dateSelected = false;

        public DatePopupForm()
        {
            InitializeComponent();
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
            this.DateMonthCalendar = new System.Windows.Forms.MonthCalendar();
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // DateMonthCalendar
            // 
            this.DateMonthCalendar.Location = new System.Drawing.Point(0, 0);
            this.DateMonthCalendar.MaxSelectionCount = 1;
            this.DateMonthCalendar.Name = "DateMonthCalendar";
            this.DateMonthCalendar.TabIndex = 0;
            this.DateMonthCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.DateMonthCalendar_DateSelected);
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(8, 166);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new System.Drawing.Point(96, 166);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // DatePopupForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(180, 196);
            this.Controls.Add(this.DateMonthCalendar);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatePopupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Select Date";
            this.ResumeLayout(false);
        }

        #region public methods
        public void setSelectedDate(DateTime date)
        {
            // Grids show a date never set as Jan 01, 0001, below the calendar's range; the calendar
            // then stays on today.
            if (date >= DateMonthCalendar.MinDate && date <= DateMonthCalendar.MaxDate)
            {
                DateMonthCalendar.SetDate(date);
            }
        }

        public bool hasDateBeenSelected()
        {
            return dateSelected;
        }

        /// <summary>
        /// Returns only the date part of the first selected day, because MaxSelectionCount is 1. If
        /// nothing was picked, it returns whatever the calendar currently has selected, so callers
        /// check hasDateBeenSelected first.
        /// </summary>
        public DateTime getSelectedDate()
        {
            return DateMonthCalendar.SelectionStart.Date;
        }
        #endregion

        #region Event Handlers
        private void DateMonthCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            // Picking a day (a double click or Enter in the calendar) counts as OK.
            dateSelected = true;
            Close();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The OK button counts as a choice even when the user never clicked a day, and then
            // returns the calendar's current selection.
            dateSelected = true;
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            dateSelected = false;
            Close();
        }
        #endregion
    }
}
