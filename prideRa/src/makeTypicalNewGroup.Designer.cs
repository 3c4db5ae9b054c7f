namespace prideRa {
    partial class makeTypicalNewGroup {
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
        private void InitializeComponent() {
            this.lblGroupName = new System.Windows.Forms.Label();
            this.txtBxNewGroupName = new System.Windows.Forms.TextBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblGroupName
            // 
            this.lblGroupName.AutoSize = true;
            this.lblGroupName.Location = new System.Drawing.Point(12, 9);
            this.lblGroupName.Name = "lblGroupName";
            this.lblGroupName.Size = new System.Drawing.Size(92, 13);
            this.lblGroupName.TabIndex = 0;
            this.lblGroupName.Text = "New Group Name";
            // 
            // txtBxNewGroupName
            // 
            this.txtBxNewGroupName.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txtBxNewGroupName.Location = new System.Drawing.Point(15, 25);
            this.txtBxNewGroupName.Name = "txtBxNewGroupName";
            this.txtBxNewGroupName.Size = new System.Drawing.Size(257, 20);
            this.txtBxNewGroupName.TabIndex = 0;
            this.txtBxNewGroupName.Text = "Enter new group name here.";
            this.txtBxNewGroupName.TextChanged += new System.EventHandler(this.txtBxNewGroupName_TextChanged);
            this.txtBxNewGroupName.Click += new System.EventHandler(this.txtBxNewGroupName_Click);
            this.txtBxNewGroupName.Enter += new System.EventHandler(this.txtBxNewGroupName_Enter);
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(161, 48);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(111, 40);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Make Group";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // makeTypicalNewGroup
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 102);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.txtBxNewGroupName);
            this.Controls.Add(this.lblGroupName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "makeTypicalNewGroup";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Make Typical New Group";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblGroupName;
        private System.Windows.Forms.TextBox txtBxNewGroupName;
        private System.Windows.Forms.Button btnApply;
    }
}
