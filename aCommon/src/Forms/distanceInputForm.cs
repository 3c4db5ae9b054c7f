using System.Windows.Forms;

namespace aCommon.Forms
{
    /// <summary>
    /// Asks for a distance and an angle, offering the saved values (newest first): the distance
    /// dialog (inputForm) with an angle row. OK with a valid distance and an angle sets
    /// passBackString to "@distance<angle", e.g. "@10'-6\"<45": the relative polar point a LISP
    /// caller hands to a point prompt, (command "_.line" pt (c:DistanceInput) ""), to go that far
    /// from the last point in that direction. The distance and angle are kept as typed, so they are
    /// read in the drawing's units. Both are saved at the front of their lists. An empty or
    /// unreadable entry keeps the dialog open with a message.
    /// </summary>
    public class distanceInputForm : inputForm
    {
        private string[] savedAngles;

        private Label lblAngle;
        private ComboBox cmbAngle;

        public distanceInputForm(string[] distances, string[] angles) : base(distances)
        {
            savedAngles = savedInputs.clean(angles);
            cmbAngle.Items.AddRange(savedAngles);
            // The last angle used is offered as it is, so OK alone repeats it.
            if (savedAngles.Length > 0) cmbAngle.Text = savedAngles[0];
        }

        protected override string passBack(string distance)
        {
            string angle = cmbAngle.Text.Trim();
            // The angle is read by the command line in the drawing's angle units, so only the
            // characters that would break the point text or the saved list are refused.
            if (angle.Length == 0 || angle.IndexOfAny(new[] { ';', '<', '@' }) >= 0)
            {
                showMessage(angle.Length == 0 ? "Enter an angle." : string.Format("\"{0}\" is not an angle.", angle), cmbAngle);
                return null;
            }

            savedInputs.saveFirst(DistanceInput.angleRegistryName, angle, savedAngles);

            return string.Format("@{0}<{1}", distance, angle);
        }

        /// <summary>
        /// The angle row under the distance row; the message and the buttons move down below it.
        /// </summary>
        protected override void addRows()
        {
            this.lblAngle = new System.Windows.Forms.Label();
            this.cmbAngle = new System.Windows.Forms.ComboBox();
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
            // distanceInputForm
            // 
            foreach (Control control in new Control[] { this.lblMessage, this.btnOK, this.btnCancel })
            {
                control.Top += 27;
                control.TabIndex += 2;
            }
            this.ClientSize = new System.Drawing.Size(267, 125);
            this.Controls.Add(this.lblAngle);
            this.Controls.Add(this.cmbAngle);
            this.Name = "distanceInputForm";
        }
    }
}
