namespace prideRa
{
    partial class LayerCreate
    {
        public System.Windows.Forms.Button btnLinetype;
        public System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.TextBox txtBxLayerName;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;

        private System.ComponentModel.IContainer components = null;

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
            this.btnLinetype = new System.Windows.Forms.Button();
            this.btnColor = new System.Windows.Forms.Button();
            this.txtBxLayerName = new System.Windows.Forms.TextBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnLinetype
            // 
            this.btnLinetype.Location = new System.Drawing.Point(12, 69);
            this.btnLinetype.Name = "btnLinetype";
            this.btnLinetype.Size = new System.Drawing.Size(178, 24);
            this.btnLinetype.TabIndex = 96;
            this.btnLinetype.Text = "linetype";
            this.btnLinetype.UseVisualStyleBackColor = true;
            this.btnLinetype.Click += new System.EventHandler(this.btnLinetype_Click);
            // 
            // btnColor
            // 
            this.btnColor.Location = new System.Drawing.Point(12, 39);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(178, 24);
            this.btnColor.TabIndex = 95;
            this.btnColor.Text = "color";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // txtBxLayerName
            // 
            this.txtBxLayerName.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.txtBxLayerName.Location = new System.Drawing.Point(12, 12);
            this.txtBxLayerName.MaximumSize = new System.Drawing.Size(178, 20);
            this.txtBxLayerName.MinimumSize = new System.Drawing.Size(178, 20);
            this.txtBxLayerName.Name = "txtBxLayerName";
            this.txtBxLayerName.Size = new System.Drawing.Size(178, 20);
            this.txtBxLayerName.TabIndex = 99;
            this.txtBxLayerName.Text = "Enter new layer name";
            this.txtBxLayerName.TextChanged += new System.EventHandler(this.txtBxLayerName_TextChanged);
            this.txtBxLayerName.Click += new System.EventHandler(this.txtBxLayerName_Click);
            this.txtBxLayerName.Leave += new System.EventHandler(this.txtBxLayerName_Leave);
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(104, 102);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 101;
            this.btnApply.Text = "OK";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(15, 102);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 100;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // LayerCreate
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(204, 158);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtBxLayerName);
            this.Controls.Add(this.btnLinetype);
            this.Controls.Add(this.btnColor);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(220, 194);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(220, 194);
            this.Name = "LayerCreate";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Create New Layer";
            this.Load += new System.EventHandler(this.LayerCreate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
