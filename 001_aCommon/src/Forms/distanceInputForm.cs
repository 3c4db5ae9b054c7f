using System;
using System.Windows.Forms;

namespace aCommon.Forms
{
    /// <summary>
    /// Asks for a distance and an angle, offering the saved values (newest first). OK with a
    /// valid distance and an angle sets passBackString to "@distance<angle", e.g. "@10'-6\"<45":
    /// the relative polar point a LISP caller hands to a point prompt, (command "_.line" pt
    /// (c:DistanceInput) ""), to go that far from the last point in that direction. The distance
    /// and angle are kept as typed, so they are read in the drawing's units. Both are saved at the
    /// front of their lists. An empty or unreadable entry keeps the dialog open with a message.
    /// </summary>
    public class distanceInputForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The text to return to the caller; set only when the dialog ends with OK.
        /// </summary>
        public string passBackString = null;

        private string[] savedDistances;
        private string[] savedAngles;

        private Label lblDistance;
        private ComboBox cmbDistance;
        private Label lblAngle;
        private ComboBox cmbAngle;
        private Label lblMessage;
        private Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public distanceInputForm(string[] distances, string[] angles)
        {
            InitializeComponent();
            this.Text = Properties.Settings.Default.sDistanceInputName;

            savedDistances = savedInputs.clean(distances);
            savedAngles = savedInputs.clean(angles);
            cmbDistance.Items.AddRange(savedDistances);
            cmbAngle.Items.AddRange(savedAngles);
            // The last values used are offered as they are, so OK alone repeats them.
            if (savedDistances.Length > 0) cmbDistance.Text = savedDistances[0];
            if (savedAngles.Length > 0) cmbAngle.Text = savedAngles[0];
        }

        private void distanceInputForm_Shown(object sender, EventArgs e)
        {
            cmbDistance.Focus();
            cmbDistance.SelectAll();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string distance = cmbDistance.Text.Trim();
            string angle = cmbAngle.Text.Trim();
            string error = savedInputs.distanceError(distance);

            if (error != null)
            {
                showMessage(error, cmbDistance);
                return;
            }
            // The angle is read by the command line in the drawing's angle units, so only the
            // characters that would break the point text or the saved list are refused.
            if (angle.Length == 0 || angle.IndexOfAny(new[] { ';', '<', '@' }) >= 0)
            {
                showMessage(angle.Length == 0 ? "Enter an angle." : string.Format("\"{0}\" is not an angle.", angle), cmbAngle);
                return;
            }

            savedInputs.saveFirst(DistanceInput.distanceRegistryName, distance, savedDistances);
            savedInputs.saveFirst(DistanceInput.angleRegistryName, angle, savedAngles);

            passBackString = string.Format("@{0}<{1}", distance, angle);
            this.DialogResult = DialogResult.OK;
        }

        private void showMessage(string message, ComboBox control)
        {
            lblMessage.Text = message;
            control.Focus();
            control.SelectAll();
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
            this.lblDistance = new System.Windows.Forms.Label();
            this.cmbDistance = new System.Windows.Forms.ComboBox();
            this.lblAngle = new System.Windows.Forms.Label();
            this.cmbAngle = new System.Windows.Forms.ComboBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDistance
            // 
            this.lblDistance.AutoSize = true;
            this.lblDistance.Location = new System.Drawing.Point(12, 15);
            this.lblDistance.Name = "lblDistance";
            this.lblDistance.Size = new System.Drawing.Size(52, 13);
            this.lblDistance.TabIndex = 0;
            this.lblDistance.Text = "Distance:";
            // 
            // cmbDistance
            // 
            this.cmbDistance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cmbDistance.Location = new System.Drawing.Point(75, 12);
            this.cmbDistance.Name = "cmbDistance";
            this.cmbDistance.Size = new System.Drawing.Size(180, 21);
            this.cmbDistance.TabIndex = 1;
            // 
            // lblAngle
            // 
            this.lblAngle.AutoSize = true;
            this.lblAngle.Location = new System.Drawing.Point(12, 42);
            this.lblAngle.Name = "lblAngle";
            this.lblAngle.Size = new System.Drawing.Size(37, 13);
            this.lblAngle.TabIndex = 2;
            this.lblAngle.Text = "Angle:";
            // 
            // cmbAngle
            // 
            this.cmbAngle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cmbAngle.Location = new System.Drawing.Point(75, 39);
            this.cmbAngle.Name = "cmbAngle";
            this.cmbAngle.Size = new System.Drawing.Size(180, 21);
            this.cmbAngle.TabIndex = 3;
            // 
            // lblMessage
            // 
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(12, 66);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(243, 18);
            this.lblMessage.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(99, 90);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(180, 90);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // distanceInputForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(267, 125);
            this.Controls.Add(this.lblDistance);
            this.Controls.Add(this.cmbDistance);
            this.Controls.Add(this.lblAngle);
            this.Controls.Add(this.cmbAngle);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "distanceInputForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Distance Input";
            this.Shown += new System.EventHandler(this.distanceInputForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
