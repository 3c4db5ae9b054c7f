/*
 * Builds a fixed-size Door Height dialog with a simple, always-open height combo box, Apply and
 * Cancel buttons, a hidden tooltip checkbox and a borderless read-only-looking text box. Only
 * Cancel carries a DialogResult, so it alone closes a modal showing by itself.
 */
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using dbg = Autodesk.AutoCAD.DatabaseServices.Group;
using prideRa.Properties;
using acad = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    public class DoorHeightForm : Form
    {
        public DoorHeightForm()
        {
           
            // Every control field is null until this runs.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and this branch is
            // skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoorHeightForm));
            this.cmbbxHeight = new System.Windows.Forms.ComboBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.txtBxVersion = new System.Windows.Forms.TextBox();
            this.chkbxAllowTooltips = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmbbxHeight
            // 
            this.cmbbxHeight.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbbxHeight.DropDownHeight = 600;
            this.cmbbxHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cmbbxHeight.FormattingEnabled = true;
            this.cmbbxHeight.IntegralHeight = false;
            this.cmbbxHeight.Location = new System.Drawing.Point(98, 9);
            this.cmbbxHeight.MaxDropDownItems = 10;
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new System.Drawing.Size(139, 210);
            this.cmbbxHeight.TabIndex = 0;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(12, 14);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(64, 13);
            this.lblHeight.TabIndex = 57;
            this.lblHeight.Text = "Door Height";
            // 
            // txtBxVersion
            // 
            this.txtBxVersion.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxVersion.Location = new System.Drawing.Point(137, 275);
            this.txtBxVersion.Name = "txtBxVersion";
            this.txtBxVersion.Size = new System.Drawing.Size(100, 13);
            this.txtBxVersion.TabIndex = 56;
            this.txtBxVersion.TabStop = false;
            // 
            // chkbxAllowTooltips
            // 
            this.chkbxAllowTooltips.AutoSize = true;
            this.chkbxAllowTooltips.Location = new System.Drawing.Point(12, 271);
            this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
            this.chkbxAllowTooltips.Size = new System.Drawing.Size(91, 17);
            this.chkbxAllowTooltips.TabIndex = 55;
            this.chkbxAllowTooltips.TabStop = false;
            this.chkbxAllowTooltips.Text = "Allow Tooltips";
            this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
            this.chkbxAllowTooltips.Visible = false;
            // 
            // btnApply
            // 
            this.btnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(151, 225);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(12, 225);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DoorHeightForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(252, 300);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.txtBxVersion);
            this.Controls.Add(this.chkbxAllowTooltips);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(268, 336);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(268, 336);
            this.Name = "DoorHeightForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Door Height";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cmbbxHeight;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.TextBox txtBxVersion;
        private System.Windows.Forms.CheckBox chkbxAllowTooltips;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.IContainer components = null;

    }
}
