using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ProjectSymbolsSplash.SplashScreenTest
{
    [DesignerGenerated()]
    public partial class frmUpdate : System.Windows.Forms.Form
    {
        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        internal Label Label1;
        internal Label lblMyVersion;
        internal Label lblWebVersion;
        internal Button btnRemindMe;
        internal Button btnOK;

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.Label1 = new System.Windows.Forms.Label();
            this.lblMyVersion = new System.Windows.Forms.Label();
            this.lblWebVersion = new System.Windows.Forms.Label();
            this.btnRemindMe = new System.Windows.Forms.Button();
            this.btnRemindMe.Click += new EventHandler(this.btnRemindMe_Click);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new Point(12, 12);
            this.Label1.Name = "Label1";
            this.Label1.Text = "A newer version of ProjectSymbols for AutoCAD is available.";
            // 
            // lblMyVersion
            // 
            this.lblMyVersion.AutoSize = true;
            this.lblMyVersion.Location = new Point(12, 40);
            this.lblMyVersion.Name = "lblMyVersion";
            // 
            // lblWebVersion
            // 
            this.lblWebVersion.AutoSize = true;
            this.lblWebVersion.Location = new Point(12, 60);
            this.lblWebVersion.Name = "lblWebVersion";
            // 
            // btnRemindMe
            // 
            this.btnRemindMe.Location = new Point(155, 90);
            this.btnRemindMe.Name = "btnRemindMe";
            this.btnRemindMe.Size = new Size(120, 23);
            this.btnRemindMe.Text = "Remind me tomorrow";
            this.btnRemindMe.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(281, 90);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(69, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmUpdate
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 125);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.lblMyVersion);
            this.Controls.Add(this.lblWebVersion);
            this.Controls.Add(this.btnRemindMe);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProjectSymbols for AutoCAD";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
