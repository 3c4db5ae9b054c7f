using System;
using System.Windows.Forms;

namespace aCommon.Forms
{
    /// <summary>
    /// Asks for a distance only, offering the saved distances (newest first). OK with a valid
    /// distance sets passBackString to the distance as typed (e.g. "10'-6\"" or "126.5"), which a
    /// LISP caller hands to a distance prompt or as a direct distance; it is saved at the front of
    /// the list. An empty or unreadable entry keeps the dialog open with a message. distanceInputForm
    /// adds an angle row to this dialog.
    /// </summary>
    public class inputForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The text to return to the caller; set only when the dialog ends with OK.
        /// </summary>
        public string passBackString = null;

        private string[] savedDistances;

        private Label lblDistance;
        private ComboBox cmbDistance;
        protected Label lblMessage;
        protected Button btnOK;
        protected Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public inputForm(string[] distances)
        {
            InitializeComponent();
            this.Text = Properties.Settings.Default.sDistanceInputName;

            savedDistances = savedInputs.clean(distances);
            cmbDistance.Items.AddRange(savedDistances);
            // The last distance used is offered as it is, so OK alone repeats it.
            if (savedDistances.Length > 0) cmbDistance.Text = savedDistances[0];
        }

        private void inputForm_Shown(object sender, EventArgs e)
        {
            cmbDistance.Focus();
            cmbDistance.SelectAll();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string distance = cmbDistance.Text.Trim();
            string error = savedInputs.distanceError(distance);

            if (error != null)
            {
                showMessage(error, cmbDistance);
                return;
            }
            string back = passBack(distance);
            if (back == null) return;

            savedInputs.saveFirst(DistanceInput.distanceRegistryName, distance, savedDistances);

            passBackString = back;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The text that OK hands back for a valid distance, or null to keep the dialog open.
        /// </summary>
        protected virtual string passBack(string distance)
        {
            return distance;
        }

        /// <summary>
        /// The rows a derived dialog adds under the distance row, laid out in the designer's units
        /// before the form scales them with the rest.
        /// </summary>
        protected virtual void addRows()
        {
        }

        protected void showMessage(string message, ComboBox control)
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
            // lblMessage
            // 
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(12, 39);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(243, 18);
            this.lblMessage.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(99, 63);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(180, 63);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // inputForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(267, 98);
            this.Controls.Add(this.lblDistance);
            this.Controls.Add(this.cmbDistance);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "inputForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Distance Input";
            this.Shown += new System.EventHandler(this.inputForm_Shown);
            addRows();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
