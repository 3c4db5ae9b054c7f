namespace prideRa
{
    partial class uTextForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uTextForm));
            this.lblUTextValue1 = new System.Windows.Forms.Label();
            this.lblUTextValue2 = new System.Windows.Forms.Label();
            this.lblUTextValue3 = new System.Windows.Forms.Label();
            this.grphbtnHelp = new System.Windows.Forms.Button();
            this.grphbtnCancel = new System.Windows.Forms.Button();
            this.grphbtnApply = new System.Windows.Forms.Button();
            this.chkbxAllowTooltips = new System.Windows.Forms.CheckBox();
            this.txtBxVersion = new System.Windows.Forms.TextBox();
            this.cmbbxUText3 = new System.Windows.Forms.ComboBox();
            this.cmbbxUText2 = new System.Windows.Forms.ComboBox();
            this.cmbbxUText1 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblUTextValue1
            // 
            this.lblUTextValue1.AutoSize = true;
            this.lblUTextValue1.Location = new System.Drawing.Point(3, 15);
            this.lblUTextValue1.Name = "lblUTextValue1";
            this.lblUTextValue1.Size = new System.Drawing.Size(75, 13);
            this.lblUTextValue1.TabIndex = 0;
            this.lblUTextValue1.Text = "UText Value 1";
            // 
            // lblUTextValue2
            // 
            this.lblUTextValue2.AutoSize = true;
            this.lblUTextValue2.Location = new System.Drawing.Point(3, 51);
            this.lblUTextValue2.Name = "lblUTextValue2";
            this.lblUTextValue2.Size = new System.Drawing.Size(75, 13);
            this.lblUTextValue2.TabIndex = 1;
            this.lblUTextValue2.Text = "UText Value 2";
            // 
            // lblUTextValue3
            // 
            this.lblUTextValue3.AutoSize = true;
            this.lblUTextValue3.Location = new System.Drawing.Point(3, 87);
            this.lblUTextValue3.Name = "lblUTextValue3";
            this.lblUTextValue3.Size = new System.Drawing.Size(75, 13);
            this.lblUTextValue3.TabIndex = 2;
            this.lblUTextValue3.Text = "UText Value 3";
            // 
            // grphbtnHelp
            // 
            this.grphbtnHelp.Image = ((System.Drawing.Image)(resources.GetObject("grphbtnHelp.Image")));
            this.grphbtnHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnHelp.Location = new System.Drawing.Point(6, 121);
            this.grphbtnHelp.Name = "grphbtnHelp";
            this.grphbtnHelp.Size = new System.Drawing.Size(76, 36);
            this.grphbtnHelp.TabIndex = 6;
            this.grphbtnHelp.Text = "Help";
            this.grphbtnHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnHelp.UseVisualStyleBackColor = true;
            this.grphbtnHelp.Visible = false;
            this.grphbtnHelp.Click += new System.EventHandler(this.grphbtnHelp_Click);
            // 
            // grphbtnCancel
            // 
            this.grphbtnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.grphbtnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnCancel.Location = new System.Drawing.Point(94, 121);
            this.grphbtnCancel.Name = "grphbtnCancel";
            this.grphbtnCancel.Size = new System.Drawing.Size(76, 36);
            this.grphbtnCancel.TabIndex = 7;
            this.grphbtnCancel.Text = "Cancel";
            this.grphbtnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnCancel.UseVisualStyleBackColor = true;
            this.grphbtnCancel.Click += new System.EventHandler(this.grphbtnCancel_Click);
            // 
            // grphbtnApply
            // 
            this.grphbtnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.grphbtnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnApply.Location = new System.Drawing.Point(179, 121);
            this.grphbtnApply.Margin = new System.Windows.Forms.Padding(0);
            this.grphbtnApply.Name = "grphbtnApply";
            this.grphbtnApply.Size = new System.Drawing.Size(76, 36);
            this.grphbtnApply.TabIndex = 8;
            this.grphbtnApply.Text = "Select";
            this.grphbtnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnApply.UseVisualStyleBackColor = true;
            this.grphbtnApply.Click += new System.EventHandler(this.grphbtnApply_Click);
            // 
            // chkbxAllowTooltips
            // 
            this.chkbxAllowTooltips.AutoSize = true;
            this.chkbxAllowTooltips.Location = new System.Drawing.Point(6, 163);
            this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
            this.chkbxAllowTooltips.Size = new System.Drawing.Size(91, 17);
            this.chkbxAllowTooltips.TabIndex = 9;
            this.chkbxAllowTooltips.Text = "Allow Tooltips";
            this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
            this.chkbxAllowTooltips.Visible = false;
            this.chkbxAllowTooltips.CheckedChanged += new System.EventHandler(this.chkbxAllowTooltips_CheckedChanged);
            // 
            // txtBxVersion
            // 
            this.txtBxVersion.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxVersion.Location = new System.Drawing.Point(155, 163);
            this.txtBxVersion.Name = "txtBxVersion";
            this.txtBxVersion.Size = new System.Drawing.Size(100, 13);
            this.txtBxVersion.TabIndex = 11;
            this.txtBxVersion.Text = "Version 0.00";
            this.txtBxVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBxVersion.TextChanged += new System.EventHandler(this.txtBxVersion_TextChanged);
            // 
            // cmbbxUText3
            // 
            this.cmbbxUText3.FormattingEnabled = true;
            this.cmbbxUText3.Location = new System.Drawing.Point(84, 84);
            this.cmbbxUText3.Name = "cmbbxUText3";
            this.cmbbxUText3.Size = new System.Drawing.Size(171, 21);
            this.cmbbxUText3.TabIndex = 14;
            // 
            // cmbbxUText2
            // 
            this.cmbbxUText2.FormattingEnabled = true;
            this.cmbbxUText2.Location = new System.Drawing.Point(84, 48);
            this.cmbbxUText2.Name = "cmbbxUText2";
            this.cmbbxUText2.Size = new System.Drawing.Size(171, 21);
            this.cmbbxUText2.TabIndex = 13;
            // 
            // cmbbxUText1
            // 
            this.cmbbxUText1.FormattingEnabled = true;
            this.cmbbxUText1.Location = new System.Drawing.Point(84, 12);
            this.cmbbxUText1.Name = "cmbbxUText1";
            this.cmbbxUText1.Size = new System.Drawing.Size(171, 21);
            this.cmbbxUText1.TabIndex = 12;
            // 
            // uTextForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 184);
            this.Controls.Add(this.cmbbxUText3);
            this.Controls.Add(this.cmbbxUText2);
            this.Controls.Add(this.cmbbxUText1);
            this.Controls.Add(this.txtBxVersion);
            this.Controls.Add(this.chkbxAllowTooltips);
            this.Controls.Add(this.grphbtnApply);
            this.Controls.Add(this.grphbtnCancel);
            this.Controls.Add(this.grphbtnHelp);
            this.Controls.Add(this.lblUTextValue3);
            this.Controls.Add(this.lblUTextValue2);
            this.Controls.Add(this.lblUTextValue1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(280, 220);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(280, 220);
            this.Name = "uTextForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "LanleVel Ps User Text";
            this.Load += new System.EventHandler(this.uTextForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblUTextValue1;
        private System.Windows.Forms.Label lblUTextValue2;
        private System.Windows.Forms.Label lblUTextValue3;
        private System.Windows.Forms.Button grphbtnHelp;
        private System.Windows.Forms.Button grphbtnCancel;
        private System.Windows.Forms.Button grphbtnApply;
        private System.Windows.Forms.CheckBox chkbxAllowTooltips;
        private System.Windows.Forms.TextBox txtBxVersion;
        private System.Windows.Forms.ComboBox cmbbxUText3;
        private System.Windows.Forms.ComboBox cmbbxUText2;
        private System.Windows.Forms.ComboBox cmbbxUText1;
    }
}
