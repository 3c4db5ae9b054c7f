namespace prideRa
{
    partial class makeTypicalForm
    {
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
            this.lblTypicalName = new System.Windows.Forms.Label();
            this.txtbxNewTypicalName = new System.Windows.Forms.TextBox();
            this.txtbxNewTypicalDescription = new System.Windows.Forms.TextBox();
            this.lblTypicalDescription = new System.Windows.Forms.Label();
            this.lblInsertionPoint = new System.Windows.Forms.Label();
            this.lblSelectObjects = new System.Windows.Forms.Label();
            this.btnInsertionPoint = new System.Windows.Forms.Button();
            this.txtbxInsertionPoint = new System.Windows.Forms.TextBox();
            this.txtbxSelectObjects = new System.Windows.Forms.TextBox();
            this.pnlData = new System.Windows.Forms.Panel();
            this.txtbxQuantities = new System.Windows.Forms.TextBox();
            this.lblQuantities = new System.Windows.Forms.Label();
            this.txtbxEnterprise = new System.Windows.Forms.TextBox();
            this.lblEnterprise = new System.Windows.Forms.Label();
            this.txtbxcatalogName = new System.Windows.Forms.TextBox();
            this.lblcatalogNames = new System.Windows.Forms.Label();
            this.lblPanel = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.pnlData.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTypicalName
            // 
            this.lblTypicalName.AutoSize = true;
            this.lblTypicalName.Location = new System.Drawing.Point(3, 6);
            this.lblTypicalName.Name = "lblTypicalName";
            this.lblTypicalName.Size = new System.Drawing.Size(35, 13);
            this.lblTypicalName.TabIndex = 0;
            this.lblTypicalName.Text = "Name";
            // 
            // txtbxNewTypicalName
            // 
            this.txtbxNewTypicalName.Location = new System.Drawing.Point(117, 3);
            this.txtbxNewTypicalName.Name = "txtbxNewTypicalName";
            this.txtbxNewTypicalName.Size = new System.Drawing.Size(289, 20);
            this.txtbxNewTypicalName.TabIndex = 1;
            this.txtbxNewTypicalName.TextChanged += new System.EventHandler(this.txtbxNewTypicalName_TextChanged);
            // 
            // txtbxNewTypicalDescription
            // 
            this.txtbxNewTypicalDescription.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txtbxNewTypicalDescription.Location = new System.Drawing.Point(117, 29);
            this.txtbxNewTypicalDescription.Multiline = true;
            this.txtbxNewTypicalDescription.Name = "txtbxNewTypicalDescription";
            this.txtbxNewTypicalDescription.Size = new System.Drawing.Size(289, 20);
            this.txtbxNewTypicalDescription.TabIndex = 3;
            this.txtbxNewTypicalDescription.Text = "Enter a description for the new typical here (not Required)";
            this.txtbxNewTypicalDescription.Click += new System.EventHandler(this.txtbxNewTypicalDescription_Click);
            this.txtbxNewTypicalDescription.Enter += new System.EventHandler(this.txtbxNewTypicalDescription_Enter);
            // 
            // lblTypicalDescription
            // 
            this.lblTypicalDescription.AutoSize = true;
            this.lblTypicalDescription.Location = new System.Drawing.Point(3, 32);
            this.lblTypicalDescription.Name = "lblTypicalDescription";
            this.lblTypicalDescription.Size = new System.Drawing.Size(108, 13);
            this.lblTypicalDescription.TabIndex = 2;
            this.lblTypicalDescription.Text = "Description (Optional)";
            // 
            // lblInsertionPoint
            // 
            this.lblInsertionPoint.AutoSize = true;
            this.lblInsertionPoint.Location = new System.Drawing.Point(3, 65);
            this.lblInsertionPoint.Name = "lblInsertionPoint";
            this.lblInsertionPoint.Size = new System.Drawing.Size(73, 13);
            this.lblInsertionPoint.TabIndex = 4;
            this.lblInsertionPoint.Text = "Insertion point";
            // 
            // lblSelectObjects
            // 
            this.lblSelectObjects.AutoSize = true;
            this.lblSelectObjects.Location = new System.Drawing.Point(3, 103);
            this.lblSelectObjects.Name = "lblSelectObjects";
            this.lblSelectObjects.Size = new System.Drawing.Size(76, 13);
            this.lblSelectObjects.TabIndex = 5;
            this.lblSelectObjects.Text = "Select Objects";
            // 
            // btnInsertionPoint
            // 
            this.btnInsertionPoint.Image = global::prideRa.Properties.Resources.pickPoint;
            this.btnInsertionPoint.Location = new System.Drawing.Point(117, 55);
            this.btnInsertionPoint.Name = "btnInsertionPoint";
            this.btnInsertionPoint.Size = new System.Drawing.Size(32, 32);
            this.btnInsertionPoint.TabIndex = 6;
            this.btnInsertionPoint.UseVisualStyleBackColor = true;
            this.btnInsertionPoint.Click += new System.EventHandler(this.btnInsertionPoint_Click);
            // 
            // txtbxInsertionPoint
            // 
            this.txtbxInsertionPoint.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtbxInsertionPoint.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbxInsertionPoint.Location = new System.Drawing.Point(155, 65);
            this.txtbxInsertionPoint.Name = "txtbxInsertionPoint";
            this.txtbxInsertionPoint.Size = new System.Drawing.Size(251, 13);
            this.txtbxInsertionPoint.TabIndex = 8;
            // 
            // txtbxSelectObjects
            // 
            this.txtbxSelectObjects.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtbxSelectObjects.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbxSelectObjects.Location = new System.Drawing.Point(155, 103);
            this.txtbxSelectObjects.Name = "txtbxSelectObjects";
            this.txtbxSelectObjects.Size = new System.Drawing.Size(251, 13);
            this.txtbxSelectObjects.TabIndex = 9;
            // 
            // pnlData
            // 
            this.pnlData.AccessibleName = "";
            this.pnlData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlData.Controls.Add(this.txtbxQuantities);
            this.pnlData.Controls.Add(this.lblQuantities);
            this.pnlData.Controls.Add(this.txtbxEnterprise);
            this.pnlData.Controls.Add(this.lblEnterprise);
            this.pnlData.Controls.Add(this.txtbxcatalogName);
            this.pnlData.Controls.Add(this.lblcatalogNames);
            this.pnlData.Enabled = false;
            this.pnlData.Location = new System.Drawing.Point(6, 152);
            this.pnlData.Name = "pnlData";
            this.pnlData.Size = new System.Drawing.Size(400, 114);
            this.pnlData.TabIndex = 10;
            // 
            // txtbxQuantities
            // 
            this.txtbxQuantities.Enabled = false;
            this.txtbxQuantities.Location = new System.Drawing.Point(203, 42);
            this.txtbxQuantities.Multiline = true;
            this.txtbxQuantities.Name = "txtbxQuantities";
            this.txtbxQuantities.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtbxQuantities.Size = new System.Drawing.Size(192, 66);
            this.txtbxQuantities.TabIndex = 17;
            // 
            // lblQuantities
            // 
            this.lblQuantities.AutoSize = true;
            this.lblQuantities.Enabled = false;
            this.lblQuantities.Location = new System.Drawing.Point(200, 26);
            this.lblQuantities.Name = "lblQuantities";
            this.lblQuantities.Size = new System.Drawing.Size(57, 13);
            this.lblQuantities.TabIndex = 16;
            this.lblQuantities.Text = "Quantities:";
            // 
            // txtbxEnterprise
            // 
            this.txtbxEnterprise.Enabled = false;
            this.txtbxEnterprise.Location = new System.Drawing.Point(79, 3);
            this.txtbxEnterprise.Name = "txtbxEnterprise";
            this.txtbxEnterprise.Size = new System.Drawing.Size(316, 20);
            this.txtbxEnterprise.TabIndex = 15;
            // 
            // lblEnterprise
            // 
            this.lblEnterprise.AutoSize = true;
            this.lblEnterprise.Enabled = false;
            this.lblEnterprise.Location = new System.Drawing.Point(3, 6);
            this.lblEnterprise.Name = "lblEnterprise";
            this.lblEnterprise.Size = new System.Drawing.Size(57, 13);
            this.lblEnterprise.TabIndex = 14;
            this.lblEnterprise.Text = "Enterprise:";
            // 
            // txtbxcatalogName
            // 
            this.txtbxcatalogName.Enabled = false;
            this.txtbxcatalogName.Location = new System.Drawing.Point(5, 42);
            this.txtbxcatalogName.Multiline = true;
            this.txtbxcatalogName.Name = "txtbxcatalogName";
            this.txtbxcatalogName.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtbxcatalogName.Size = new System.Drawing.Size(192, 66);
            this.txtbxcatalogName.TabIndex = 13;
            // 
            // lblcatalogNames
            // 
            this.lblcatalogNames.AutoSize = true;
            this.lblcatalogNames.Enabled = false;
            this.lblcatalogNames.Location = new System.Drawing.Point(3, 26);
            this.lblcatalogNames.Name = "lblcatalogNames";
            this.lblcatalogNames.Size = new System.Drawing.Size(82, 13);
            this.lblcatalogNames.TabIndex = 12;
            this.lblcatalogNames.Text = "Catalog Names:";
            // 
            // lblPanel
            // 
            this.lblPanel.AutoSize = true;
            this.lblPanel.Enabled = false;
            this.lblPanel.Location = new System.Drawing.Point(3, 134);
            this.lblPanel.Name = "lblPanel";
            this.lblPanel.Size = new System.Drawing.Size(186, 13);
            this.lblPanel.TabIndex = 11;
            this.lblPanel.Text = "Data about the Typical being created:";
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(295, 269);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(111, 40);
            this.btnApply.TabIndex = 35;
            this.btnApply.Text = "Make Typcial";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(6, 269);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 34;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Image = global::prideRa.Properties.Resources.selectEntities;
            this.btnSelect.Location = new System.Drawing.Point(117, 93);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(32, 32);
            this.btnSelect.TabIndex = 7;
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // makeTypicalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(411, 313);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtbxSelectObjects);
            this.Controls.Add(this.txtbxInsertionPoint);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnInsertionPoint);
            this.Controls.Add(this.lblPanel);
            this.Controls.Add(this.lblSelectObjects);
            this.Controls.Add(this.lblInsertionPoint);
            this.Controls.Add(this.txtbxNewTypicalDescription);
            this.Controls.Add(this.lblTypicalDescription);
            this.Controls.Add(this.txtbxNewTypicalName);
            this.Controls.Add(this.lblTypicalName);
            this.Controls.Add(this.pnlData);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "makeTypicalForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Make New Typical";
            this.Load += new System.EventHandler(this.makeTypicalForm_Load);
            this.pnlData.ResumeLayout(false);
            this.pnlData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTypicalName;
        private System.Windows.Forms.TextBox txtbxNewTypicalName;
        private System.Windows.Forms.TextBox txtbxNewTypicalDescription;
        private System.Windows.Forms.Label lblTypicalDescription;
        private System.Windows.Forms.Label lblInsertionPoint;
        private System.Windows.Forms.Label lblSelectObjects;
        private System.Windows.Forms.Button btnInsertionPoint;
        private System.Windows.Forms.TextBox txtbxInsertionPoint;
        private System.Windows.Forms.TextBox txtbxSelectObjects;
        private System.Windows.Forms.Panel pnlData;
        private System.Windows.Forms.Label lblPanel;
        private System.Windows.Forms.Label lblcatalogNames;
        private System.Windows.Forms.TextBox txtbxQuantities;
        private System.Windows.Forms.Label lblQuantities;
        private System.Windows.Forms.TextBox txtbxEnterprise;
        private System.Windows.Forms.Label lblEnterprise;
        private System.Windows.Forms.TextBox txtbxcatalogName;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSelect;
    }
}
