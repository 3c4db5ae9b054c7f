/*
 * A WinForms progress window showing the start time, running time and estimated time remaining.
 * Start stores the step count and start moment, Increment advances one step and recomputes the
 * figures, and End hides the controls and restores their designer text. Each of these sleeps
 * briefly and calls Application.DoEvents so the form repaints while the caller keeps the UI thread
 * busy.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace psCommon
{
    public class progressBar : Form
    {
        private System.Windows.Forms.TextBox txtBxEndTime;
        private System.Windows.Forms.TextBox txtBxStartTime;
        private System.Windows.Forms.TextBox txtBxRunningTime;
        private System.Windows.Forms.ProgressBar prgrssBr;

        /// <summary>
        /// now and max are static, so every instance shares them; starting a second bar resets the
        /// timing and the count used by the first.
        /// </summary>
        static DateTime now;
        static int max;
        /// <summary>
        /// Trimming zeros and colons from both ends shortens a TimeSpan string, e.g.
        /// "00:00:05.1234567" becomes "5.1234567".
        /// </summary>
        static char[] charsToTrim = { '0', ':' };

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
            this.txtBxEndTime = new System.Windows.Forms.TextBox();
            this.txtBxStartTime = new System.Windows.Forms.TextBox();
            this.txtBxRunningTime = new System.Windows.Forms.TextBox();
            this.prgrssBr = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // txtBxEndTime
            // 
            this.txtBxEndTime.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.txtBxEndTime.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxEndTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxEndTime.Location = new System.Drawing.Point(305, 4);
            this.txtBxEndTime.Name = "txtBxEndTime";
            this.txtBxEndTime.Size = new System.Drawing.Size(133, 13);
            this.txtBxEndTime.TabIndex = 41;
            this.txtBxEndTime.Text = "End Time";
            this.txtBxEndTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtBxStartTime
            // 
            this.txtBxStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtBxStartTime.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxStartTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxStartTime.Location = new System.Drawing.Point(3, 4);
            this.txtBxStartTime.Name = "txtBxStartTime";
            this.txtBxStartTime.Size = new System.Drawing.Size(111, 13);
            this.txtBxStartTime.TabIndex = 42;
            this.txtBxStartTime.Text = "Start Time";
            // 
            // txtBxRunningTime
            // 
            this.txtBxRunningTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxRunningTime.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxRunningTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxRunningTime.Location = new System.Drawing.Point(120, 4);
            this.txtBxRunningTime.Name = "txtBxRunningTime";
            this.txtBxRunningTime.Size = new System.Drawing.Size(179, 13);
            this.txtBxRunningTime.TabIndex = 43;
            this.txtBxRunningTime.Text = "Running Time";
            this.txtBxRunningTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // prgrssBr
            // 
            this.prgrssBr.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.prgrssBr.Location = new System.Drawing.Point(0, 23);
            this.prgrssBr.Name = "prgrssBr";
            this.prgrssBr.Size = new System.Drawing.Size(441, 23);
            this.prgrssBr.TabIndex = 40;
            // 
            // progressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtBxEndTime);
            this.Controls.Add(this.txtBxStartTime);
            this.Controls.Add(this.txtBxRunningTime);
            this.Controls.Add(this.prgrssBr);
            this.Name = "progressBar";
            this.Size = new System.Drawing.Size(441, 46);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public progressBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens as its own window, titled text and started for max steps; the caller shows it,
        /// calls Increment once a step and closes it.
        /// </summary>
        public progressBar(string text, int max) : this()
        {
            Text = text;
            ClientSize = new System.Drawing.Size(441, 46);
            Start(max);
        }

        public void Increment()
        {
            DateTime current = DateTime.Now;

            TimeSpan elapsedTime = DateTime.Now.TimeOfDay - now.TimeOfDay;
            string elapsedString = elapsedTime.ToString().
                TrimEnd(charsToTrim).TrimStart(charsToTrim);
            // Past one second the fraction is cut to one digit, e.g. "5.1234567" becomes "5.1".
            if (elapsedTime > new TimeSpan(0, 0, 1) && elapsedString.Contains('.'))
                elapsedString = elapsedString.Substring(0, elapsedString.IndexOf('.') + 2);

            if (elapsedString.Length == 0)
                elapsedString = "0.0";

            // A value under one second trims to a bare fraction, e.g. "00:00:00.5000000" becomes
            // ".5", so a leading zero gives "0.5".
            if (elapsedString.Substring(0, 1) == ".")
                elapsedString = "0" + elapsedString;

            // The count shown is the value before this step is added.
            txtBxRunningTime.Text = string.Format("{0} of {1} Running time: {2}",
                prgrssBr.Value.ToString(), max.ToString(), elapsedString);

            // The bar stops at Maximum, so extra calls leave it full while the times keep
            // updating.
            if (prgrssBr.Value < prgrssBr.Maximum)
                prgrssBr.Value += 1;

            TimeSpan TimePerTick;
            // Average time per completed step; Start must be given at least 1, since a bar value
            // of 0 here divides by zero.
            TimePerTick = new TimeSpan(elapsedTime.Ticks / prgrssBr.Value);
            // Steps left times the average, e.g. 10 s after 4 of 10 steps gives 2.5 s a step and
            // 15 s remaining.
            TimeSpan TimeRemaining =
                new TimeSpan((max - prgrssBr.Value) * TimePerTick.Ticks);

            string temp = TimeRemaining.ToString().
                TrimEnd(charsToTrim).TrimStart(charsToTrim);
            if (temp.Contains('.'))
                temp = temp.Substring(0, temp.IndexOf('.') + 2);

            if (temp.Length == 0)
                temp = "0.0";

            if (temp.Substring(0, 1) == ".")
                temp = "0" + temp;

            txtBxEndTime.Text = string.Format("Time remaining: {0}", temp);
            System.Threading.Thread.Sleep(5);
            Application.DoEvents();
        }

        public void Start(int _max)
        {
            txtBxStartTime.Visible = true;
            txtBxRunningTime.Visible = true;
            txtBxEndTime.Visible = true;
            prgrssBr.Visible = true;

            max = _max;
            now = DateTime.Now;

            // The start time is shown to whole seconds, e.g. "14:05:09.1230000" trims to
            // "14:05:09.123" and is cut at the point to "14:05:09".
            string temp = now.TimeOfDay.ToString().TrimEnd(charsToTrim);
            if (temp.Contains('.'))
                temp = temp.Substring(0, temp.IndexOf('.'));

            txtBxStartTime.Text = string.Format("Start time: {0}", temp);
            prgrssBr.Maximum = max;
            // Resetting Value to 0 restarts the count that Increment divides by and displays.
            prgrssBr.Value = 0;
            System.Threading.Thread.Sleep(5);
            Application.DoEvents();
        }

        public void End()
        {
            // Only the controls are hidden; the window stays open, and a later Start makes them
            // visible again.
            prgrssBr.Hide();
            txtBxStartTime.Text = "Start Time"; txtBxStartTime.Hide();
            txtBxRunningTime.Text = "Running Time"; txtBxRunningTime.Hide();
            txtBxEndTime.Text = "End Time"; txtBxEndTime.Hide();
            System.Threading.Thread.Sleep(5);
            Application.DoEvents();
        }
    }
}
