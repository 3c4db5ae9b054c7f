using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ProjectSymbolsSplash.SplashScreenTest
{
    [DesignerGenerated()]
    public partial class frmNoSyms : System.Windows.Forms.Form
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
        internal Button btnBrowse;
        internal Button btnOK;

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.Label1 = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.Location = new Point(12, 12);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(338, 45);
            this.Label1.Text = "The ProjectSymbols symbols were not found. Set the folders where they are installed.";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new Point(181, 64);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(94, 23);
            this.btnBrowse.Text = "Set Paths...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(281, 64);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(69, 23);
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmNoSyms
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 99);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNoSyms";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProjectSymbols for AutoCAD";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
