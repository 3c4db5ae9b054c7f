/*
 * Shows a small fixed-size dialog with three placement choices backed by a stored option. The
 * constructor reads the option through psCommon.registry and checks the matching radio button,
 * Apply writes the chosen option back and closes, and Cancel closes without writing.
 */
using System;
using Common;
using psCommon;
using System.Windows.Forms;



namespace prideRa
{
    public class psPreferencesForm : Form
    {
        private static string psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();

        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpBxPlacementOptions;
        private System.Windows.Forms.RadioButton rdBtn2d;
        private System.Windows.Forms.RadioButton rdBtn2d3d;
        private System.Windows.Forms.RadioButton rdBtn3d;

        private System.ComponentModel.IContainer components = null;

        public psPreferencesForm()
        {
            InitializeComponent();

            // Read again on each construction, so the dialog shows the option as stored when it
            // opens; any value that neither the 2D nor the 3D check accepts selects the Both
            // button.
            psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue)) rdBtn2d.Checked = true;
            else if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue)) rdBtn3d.Checked = true;
            else rdBtn2d3d.Checked = true;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
                  
            // Writes "2D", "3D" or "2D3D"; the first two must pass the constructor's checks for
            // the choice to be selected again on the next open.
            if (rdBtn2d.Checked) psCommon.registry.psPlacementOptionSet("2D");
            else if (rdBtn3d.Checked) psCommon.registry.psPlacementOptionSet("3D");
            else psCommon.registry.psPlacementOptionSet("2D3D");

            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpBxPlacementOptions = new System.Windows.Forms.GroupBox();
            this.rdBtn3d = new System.Windows.Forms.RadioButton();
            this.rdBtn2d = new System.Windows.Forms.RadioButton();
            this.rdBtn2d3d = new System.Windows.Forms.RadioButton();
            this.grpBxPlacementOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(124, 59);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 7;
            this.btnApply.Text = "Apply";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(35, 59);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpBxPlacementOptions
            // 
            this.grpBxPlacementOptions.Controls.Add(this.rdBtn3d);
            this.grpBxPlacementOptions.Controls.Add(this.rdBtn2d);
            this.grpBxPlacementOptions.Controls.Add(this.rdBtn2d3d);
            this.grpBxPlacementOptions.Location = new System.Drawing.Point(12, 12);
            this.grpBxPlacementOptions.Name = "grpBxPlacementOptions";
            this.grpBxPlacementOptions.Size = new System.Drawing.Size(199, 44);
            this.grpBxPlacementOptions.TabIndex = 8;
            this.grpBxPlacementOptions.TabStop = false;
            this.grpBxPlacementOptions.Text = "Placement Options";
            // 
            // rdBtn3d
            // 
            this.rdBtn3d.AutoSize = true;
            this.rdBtn3d.Location = new System.Drawing.Point(159, 19);
            this.rdBtn3d.Name = "rdBtn3d";
            this.rdBtn3d.Size = new System.Drawing.Size(39, 17);
            this.rdBtn3d.TabIndex = 2;
            this.rdBtn3d.TabStop = true;
            this.rdBtn3d.Text = "3D";
            this.rdBtn3d.UseVisualStyleBackColor = true;
            // 
            // rdBtn2d
            // 
            this.rdBtn2d.AutoSize = true;
            this.rdBtn2d.Location = new System.Drawing.Point(114, 19);
            this.rdBtn2d.Name = "rdBtn2d";
            this.rdBtn2d.Size = new System.Drawing.Size(39, 17);
            this.rdBtn2d.TabIndex = 1;
            this.rdBtn2d.TabStop = true;
            this.rdBtn2d.Text = "2D";
            this.rdBtn2d.UseVisualStyleBackColor = true;
            // 
            // rdBtn2d3d
            // 
            this.rdBtn2d3d.AutoSize = true;
            this.rdBtn2d3d.Location = new System.Drawing.Point(6, 19);
            this.rdBtn2d3d.Name = "rdBtn2d3d";
            this.rdBtn2d3d.Size = new System.Drawing.Size(102, 17);
            this.rdBtn2d3d.TabIndex = 0;
            this.rdBtn2d3d.TabStop = true;
            this.rdBtn2d3d.Text = "Both 2D and 3D";
            this.rdBtn2d3d.UseVisualStyleBackColor = true;
            // 
            // psPreferencesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(223, 110);
            this.Controls.Add(this.grpBxPlacementOptions);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(239, 146);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(239, 146);
            this.Name = "psPreferencesForm";
            this.Text = "psPreferences";
            this.grpBxPlacementOptions.ResumeLayout(false);
            this.grpBxPlacementOptions.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
