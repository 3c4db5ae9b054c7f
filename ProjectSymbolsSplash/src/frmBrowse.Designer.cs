using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ProjectSymbolsSplash
{
    [DesignerGenerated()]
    public partial class frmBrowse : System.Windows.Forms.Form
    {

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        [AccessedThroughProperty("Button9")]
        private Button _Button9;
        [AccessedThroughProperty("btnBrowseSymbols")]
        private Button _btnBrowseSymbols;
        [AccessedThroughProperty("btnBrowseCat")]
        private Button _btnBrowseCat;
        [AccessedThroughProperty("txtSymbols")]
        private TextBox _txtSymbols;
        [AccessedThroughProperty("txtSymMFG")]
        private TextBox _txtSymMFG;
        [AccessedThroughProperty("txtSymCat")]
        private TextBox _txtSymCat;
        [AccessedThroughProperty("txtCat")]
        private TextBox _txtCat;
        [AccessedThroughProperty("Label6")]
        private Label _Label6;
        [AccessedThroughProperty("Label5")]
        private Label _Label5;
        [AccessedThroughProperty("Label4")]
        private Label _Label4;
        [AccessedThroughProperty("Label3")]
        private Label _Label3;
        [AccessedThroughProperty("Button1")]
        private Button _Button1;
        [AccessedThroughProperty("Button2")]
        private Button _Button2;
        [AccessedThroughProperty("FolderBrowserDialog1")]
        private FolderBrowserDialog _FolderBrowserDialog1;
        [AccessedThroughProperty("btnBrowseSymMFG")]
        private Button _btnBrowseSymMFG;
        [AccessedThroughProperty("btnBrowseSymCat")]
        private Button _btnBrowseSymCat;
        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this._Button9 = new System.Windows.Forms.Button();
            this._btnBrowseSymbols = new System.Windows.Forms.Button();
            this._btnBrowseSymbols.Click += new EventHandler(this.Button4_Click_1);
            this._btnBrowseCat = new System.Windows.Forms.Button();
            this._btnBrowseCat.Click += new EventHandler(this.Button3_Click_1);
            this._txtSymbols = new System.Windows.Forms.TextBox();
            this._txtSymMFG = new System.Windows.Forms.TextBox();
            this._txtSymCat = new System.Windows.Forms.TextBox();
            this._txtCat = new System.Windows.Forms.TextBox();
            this._Label6 = new System.Windows.Forms.Label();
            this._Label5 = new System.Windows.Forms.Label();
            this._Label4 = new System.Windows.Forms.Label();
            this._Label3 = new System.Windows.Forms.Label();
            this._Button1 = new System.Windows.Forms.Button();
            this._Button1.Click += new EventHandler(this.Button1_Click);
            this._Button2 = new System.Windows.Forms.Button();
            this._FolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this._btnBrowseSymMFG = new System.Windows.Forms.Button();
            this._btnBrowseSymMFG.Click += new EventHandler(this.btnBrowseSymMFG_Click);
            this._btnBrowseSymCat = new System.Windows.Forms.Button();
            this._btnBrowseSymCat.Click += new EventHandler(this.btnBrowseSymCat_Click);
            this._GroupBox1 = new System.Windows.Forms.GroupBox();
            this._GroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Button9
            // 
            this._Button9.Location = new Point(339, 168);
            this._Button9.Name = "Button9";
            this._Button9.Size = new Size(69, 23);
            this._Button9.TabIndex = 23;
            this._Button9.Text = "Set Default";
            this._Button9.UseVisualStyleBackColor = true;
            this._Button9.Click += new System.EventHandler(this.Button9_Click);

            // 
            // btnBrowseSymbols
            // 
            this._btnBrowseSymbols.Location = new Point(471, 78);
            this._btnBrowseSymbols.Name = "btnBrowseSymbols";
            this._btnBrowseSymbols.Size = new Size(51, 23);
            this._btnBrowseSymbols.TabIndex = 21;
            this._btnBrowseSymbols.Text = "Browse";
            this._btnBrowseSymbols.UseVisualStyleBackColor = true;
            // 
            // btnBrowseCat
            // 
            this._btnBrowseCat.Location = new Point(471, 28);
            this._btnBrowseCat.Name = "btnBrowseCat";
            this._btnBrowseCat.Size = new Size(51, 23);
            this._btnBrowseCat.TabIndex = 20;
            this._btnBrowseCat.Text = "Browse";
            this._btnBrowseCat.UseVisualStyleBackColor = true;
            // 
            // txtSymbols
            // 
            this._txtSymbols.BackColor = System.Drawing.Color.White;
            this._txtSymbols.Cursor = System.Windows.Forms.Cursors.Default;
            this._txtSymbols.Location = new Point(117, 80);
            this._txtSymbols.Name = "txtSymbols";
            this._txtSymbols.Size = new Size(348, 20);
            this._txtSymbols.TabIndex = 19;
            // 
            // txtSymMFG
            // 
            this._txtSymMFG.BackColor = System.Drawing.Color.White;
            this._txtSymMFG.Cursor = System.Windows.Forms.Cursors.Default;
            this._txtSymMFG.Location = new Point(117, 106);
            this._txtSymMFG.Name = "txtSymMFG";
            this._txtSymMFG.Size = new Size(348, 20);
            this._txtSymMFG.TabIndex = 18;
            // 
            // txtSymCat
            // 
            this._txtSymCat.BackColor = System.Drawing.Color.White;
            this._txtSymCat.Cursor = System.Windows.Forms.Cursors.Default;
            this._txtSymCat.Location = new Point(117, 56);
            this._txtSymCat.Name = "txtSymCat";
            this._txtSymCat.Size = new Size(348, 20);
            this._txtSymCat.TabIndex = 17;
            // 
            // txtCat
            // 
            this._txtCat.BackColor = System.Drawing.Color.White;
            this._txtCat.Cursor = System.Windows.Forms.Cursors.Default;
            this._txtCat.Location = new Point(117, 30);
            this._txtCat.Name = "txtCat";
            this._txtCat.Size = new Size(348, 20);
            this._txtCat.TabIndex = 16;
            // 
            // Label6
            // 
            this._Label6.AutoSize = true;
            this._Label6.Location = new Point(62, 83);
            this._Label6.Name = "Label6";
            this._Label6.Size = new Size(49, 13);
            this._Label6.TabIndex = 15;
            this._Label6.Text = "Symbols:";
            // 
            // Label5
            // 
            this._Label5.AutoSize = true;
            this._Label5.Location = new Point(25, 109);
            this._Label5.Name = "Label5";
            this._Label5.Size = new Size(86, 13);
            this._Label5.TabIndex = 14;
            this._Label5.Text = "MfgSupportFiles:";
            // 
            // Label4
            // 
            this._Label4.AutoSize = true;
            this._Label4.Location = new Point(18, 59);
            this._Label4.Name = "Label4";
            this._Label4.Size = new Size(93, 13);
            this._Label4.TabIndex = 13;
            this._Label4.Text = "Symbols Catalogs:";
            // 
            // Label3
            // 
            this._Label3.AutoSize = true;
            this._Label3.Location = new Point(60, 33);
            this._Label3.Name = "Label3";
            this._Label3.Size = new Size(51, 13);
            this._Label3.TabIndex = 12;
            this._Label3.Text = "Catalogs:";
            // 
            // Button1
            // 
            this._Button1.Location = new Point(489, 168);
            this._Button1.Name = "Button1";
            this._Button1.Size = new Size(69, 23);
            this._Button1.TabIndex = 25;
            this._Button1.Text = "Save";
            this._Button1.UseVisualStyleBackColor = true;
            // 
            // Button2
            // 
            this._Button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Button2.Location = new Point(414, 168);
            this._Button2.Name = "Button2";
            this._Button2.Size = new Size(69, 23);
            this._Button2.TabIndex = 26;
            this._Button2.Text = "Cancel";
            this._Button2.UseVisualStyleBackColor = true;
            // 
            // btnBrowseSymMFG
            // 
            this._btnBrowseSymMFG.Location = new Point(471, 104);
            this._btnBrowseSymMFG.Name = "btnBrowseSymMFG";
            this._btnBrowseSymMFG.Size = new Size(51, 23);
            this._btnBrowseSymMFG.TabIndex = 27;
            this._btnBrowseSymMFG.Text = "Browse";
            this._btnBrowseSymMFG.UseVisualStyleBackColor = true;
            // 
            // btnBrowseSymCat
            // 
            this._btnBrowseSymCat.Location = new Point(471, 54);
            this._btnBrowseSymCat.Name = "btnBrowseSymCat";
            this._btnBrowseSymCat.Size = new Size(51, 23);
            this._btnBrowseSymCat.TabIndex = 28;
            this._btnBrowseSymCat.Text = "Browse";
            this._btnBrowseSymCat.UseVisualStyleBackColor = true;
            // 
            // GroupBox1
            // 
            this._GroupBox1.Controls.Add(this._btnBrowseSymMFG);
            this._GroupBox1.Controls.Add(this._btnBrowseSymCat);
            this._GroupBox1.Controls.Add(this._txtCat);
            this._GroupBox1.Controls.Add(this._btnBrowseCat);
            this._GroupBox1.Controls.Add(this._Label3);
            this._GroupBox1.Controls.Add(this._txtSymbols);
            this._GroupBox1.Controls.Add(this._Label6);
            this._GroupBox1.Controls.Add(this._txtSymCat);
            this._GroupBox1.Controls.Add(this._Label4);
            this._GroupBox1.Controls.Add(this._btnBrowseSymbols);
            this._GroupBox1.Controls.Add(this._txtSymMFG);
            this._GroupBox1.Controls.Add(this._Label5);
            this._GroupBox1.Location = new Point(13, 13);
            this._GroupBox1.Name = "GroupBox1";
            this._GroupBox1.Size = new Size(545, 149);
            this._GroupBox1.TabIndex = 29;
            this._GroupBox1.TabStop = false;
            this._GroupBox1.Text = "Select your folder paths";
            // 
            // frmBrowse
            // 
            this.AcceptButton = this._Button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._Button2;
            this.ClientSize = new System.Drawing.Size(571, 202);
            this.Controls.Add(this._GroupBox1);
            this.Controls.Add(this._Button9);
            this.Controls.Add(this._Button2);
            this.Controls.Add(this._Button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBrowse";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProjectSymbols for AutoCAD";
            this.TopMost = true;
            this._GroupBox1.ResumeLayout(false);
            this._GroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        internal virtual Button Button9
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Button9;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                EventHandler obj = Button9_Click;
                if (_Button9 != null)
                {
                    _Button9.Click -= obj;
                }

                _Button9 = value;
                if (_Button9 != null)
                {
                    _Button9.Click += obj;
                }
            }
        }

        internal virtual Button btnBrowseSymbols
        {
            [DebuggerNonUserCode()]
            get
            {
                return _btnBrowseSymbols;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                EventHandler obj = Button4_Click_1;
                if (_btnBrowseSymbols != null)
                {
                    _btnBrowseSymbols.Click -= obj;
                }

                _btnBrowseSymbols = value;
                if (_btnBrowseSymbols != null)
                {
                    _btnBrowseSymbols.Click += obj;
                }
            }
        }

        internal virtual Button btnBrowseCat
        {
            [DebuggerNonUserCode()]
            get
            {
                return _btnBrowseCat;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                EventHandler obj = Button3_Click_1;
                if (_btnBrowseCat != null)
                {
                    _btnBrowseCat.Click -= obj;
                }

                _btnBrowseCat = value;
                if (_btnBrowseCat != null)
                {
                    _btnBrowseCat.Click += obj;
                }
            }
        }

        internal virtual TextBox txtSymbols
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtSymbols;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _txtSymbols = value;
            }
        }

        internal virtual TextBox txtSymMFG
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtSymMFG;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _txtSymMFG = value;
            }
        }

        internal virtual TextBox txtSymCat
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtSymCat;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _txtSymCat = value;
            }
        }

        internal virtual TextBox txtCat
        {
            [DebuggerNonUserCode()]
            get
            {
                return _txtCat;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _txtCat = value;
            }
        }

        internal virtual Label Label6
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Label6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _Label6 = value;
            }
        }

        internal virtual Label Label5
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Label5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _Label5 = value;
            }
        }

        internal virtual Label Label4
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _Label4 = value;
            }
        }

        internal virtual Label Label3
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _Label3 = value;
            }
        }

        internal virtual Button Button1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Button1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                EventHandler obj = Button1_Click;
                if (_Button1 != null)
                {
                    _Button1.Click -= obj;
                }

                _Button1 = value;
                if (_Button1 != null)
                {
                    _Button1.Click += obj;
                }
            }
        }

        internal virtual Button Button2
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Button2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _Button2 = value;
            }
        }

        internal virtual FolderBrowserDialog FolderBrowserDialog1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _FolderBrowserDialog1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _FolderBrowserDialog1 = value;
            }
        }

        internal virtual Button btnBrowseSymMFG
        {
            [DebuggerNonUserCode()]
            get
            {
                return _btnBrowseSymMFG;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                EventHandler obj = btnBrowseSymMFG_Click;
                if (_btnBrowseSymMFG != null)
                {
                    _btnBrowseSymMFG.Click -= obj;
                }

                _btnBrowseSymMFG = value;
                if (_btnBrowseSymMFG != null)
                {
                    _btnBrowseSymMFG.Click += obj;
                }
            }
        }

        internal virtual Button btnBrowseSymCat
        {
            [DebuggerNonUserCode()]
            get
            {
                return _btnBrowseSymCat;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                EventHandler obj = btnBrowseSymCat_Click;
                if (_btnBrowseSymCat != null)
                {
                    _btnBrowseSymCat.Click -= obj;
                }

                _btnBrowseSymCat = value;
                if (_btnBrowseSymCat != null)
                {
                    _btnBrowseSymCat.Click += obj;
                }
            }
        }

        internal virtual GroupBox GroupBox1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _GroupBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            [DebuggerNonUserCode()]
            set
            {
                _GroupBox1 = value;
            }
        }
    }
}
