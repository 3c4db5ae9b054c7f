namespace prideRa {
    partial class LayersSetArchForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayersSetArchForm));
            this.chkbxAllowTooltips = new System.Windows.Forms.CheckBox();
            this.txtBxVersion = new System.Windows.Forms.TextBox();
            this.btnImport = new System.Windows.Forms.Button();
            this.txtbtnExport = new System.Windows.Forms.Button();
            this.btnCopyToAll = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCreateLayer = new System.Windows.Forms.Button();
            this.windowSillUC = new prideRa.layerUC();
            this.windowGlassUC = new prideRa.layerUC();
            this.windowJambsUC = new prideRa.layerUC();
            this.windowLinesUC = new prideRa.layerUC();
            this.doorJambsUC = new prideRa.layerUC();
            this.doorLinesUC = new prideRa.layerUC();
            this.wallLinesUC = new prideRa.layerUC();
            this.SuspendLayout();
            // 
            // chkbxAllowTooltips
            // 
            this.chkbxAllowTooltips.AutoSize = true;
            this.chkbxAllowTooltips.Location = new System.Drawing.Point(4, 239);
            this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
            this.chkbxAllowTooltips.Size = new System.Drawing.Size(91, 17);
            this.chkbxAllowTooltips.TabIndex = 82;
            this.chkbxAllowTooltips.TabStop = false;
            this.chkbxAllowTooltips.Text = "Allow Tooltips";
            this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
            this.chkbxAllowTooltips.Visible = false;
            // 
            // txtBxVersion
            // 
            this.txtBxVersion.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxVersion.Location = new System.Drawing.Point(4, 266);
            this.txtBxVersion.Name = "txtBxVersion";
            this.txtBxVersion.Size = new System.Drawing.Size(100, 13);
            this.txtBxVersion.TabIndex = 83;
            this.txtBxVersion.TabStop = false;
            this.txtBxVersion.Text = "Version 2.0";
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(193, 239);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(50, 40);
            this.btnImport.TabIndex = 8;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // txtbtnExport
            // 
            this.txtbtnExport.Location = new System.Drawing.Point(249, 239);
            this.txtbtnExport.Name = "txtbtnExport";
            this.txtbtnExport.Size = new System.Drawing.Size(50, 40);
            this.txtbtnExport.TabIndex = 9;
            this.txtbtnExport.Text = "Export";
            this.txtbtnExport.UseVisualStyleBackColor = true;
            this.txtbtnExport.Click += new System.EventHandler(this.txtbtnExport_Click);
            // 
            // btnCopyToAll
            // 
            this.btnCopyToAll.BackColor = System.Drawing.SystemColors.Control;
            this.btnCopyToAll.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnCopyToAll.FlatAppearance.BorderSize = 0;
            this.btnCopyToAll.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.btnCopyToAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.btnCopyToAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopyToAll.Location = new System.Drawing.Point(171, 239);
            this.btnCopyToAll.Name = "btnCopyToAll";
            this.btnCopyToAll.Size = new System.Drawing.Size(16, 40);
            this.btnCopyToAll.TabIndex = 129;
            this.btnCopyToAll.TabStop = false;
            this.btnCopyToAll.UseVisualStyleBackColor = false;
            this.btnCopyToAll.Click += new System.EventHandler(this.btnCopyToAll_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(305, 239);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(394, 239);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 11;
            this.btnApply.Text = "OK";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCreateLayer
            // 
            this.btnCreateLayer.Location = new System.Drawing.Point(115, 239);
            this.btnCreateLayer.Name = "btnCreateLayer";
            this.btnCreateLayer.Size = new System.Drawing.Size(50, 40);
            this.btnCreateLayer.TabIndex = 7;
            this.btnCreateLayer.Text = "Create Layer";
            this.btnCreateLayer.UseVisualStyleBackColor = true;
            this.btnCreateLayer.Click += new System.EventHandler(this.btnCreateLayer_Click);
            // 
            // windowSillUC
            // 
            this.windowSillUC.Location = new System.Drawing.Point(4, 204);
            this.windowSillUC.Name = "windowSillUC";
            this.windowSillUC.Size = new System.Drawing.Size(476, 24);
            this.windowSillUC.TabIndex = 6;
            // 
            // windowGlassUC
            // 
            this.windowGlassUC.Location = new System.Drawing.Point(4, 174);
            this.windowGlassUC.Name = "windowGlassUC";
            this.windowGlassUC.Size = new System.Drawing.Size(476, 24);
            this.windowGlassUC.TabIndex = 5;
            // 
            // windowJambsUC
            // 
            this.windowJambsUC.Location = new System.Drawing.Point(4, 114);
            this.windowJambsUC.Name = "windowJambsUC";
            this.windowJambsUC.Size = new System.Drawing.Size(476, 24);
            this.windowJambsUC.TabIndex = 3;
            // 
            // windowLinesUC
            // 
            this.windowLinesUC.Location = new System.Drawing.Point(4, 144);
            this.windowLinesUC.Name = "windowLinesUC";
            this.windowLinesUC.Size = new System.Drawing.Size(476, 24);
            this.windowLinesUC.TabIndex = 4;
            // 
            // doorJambsUC
            // 
            this.doorJambsUC.Location = new System.Drawing.Point(4, 76);
            this.doorJambsUC.Name = "doorJambsUC";
            this.doorJambsUC.Size = new System.Drawing.Size(476, 24);
            this.doorJambsUC.TabIndex = 2;
            // 
            // doorLinesUC
            // 
            this.doorLinesUC.Location = new System.Drawing.Point(4, 46);
            this.doorLinesUC.Name = "doorLinesUC";
            this.doorLinesUC.Size = new System.Drawing.Size(476, 24);
            this.doorLinesUC.TabIndex = 1;
            // 
            // wallLinesUC
            // 
            this.wallLinesUC.Location = new System.Drawing.Point(4, 8);
            this.wallLinesUC.Name = "wallLinesUC";
            this.wallLinesUC.Size = new System.Drawing.Size(476, 24);
            this.wallLinesUC.TabIndex = 0;
            // 
            // LayersSetArchForm
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(482, 282);
            this.Controls.Add(this.btnCreateLayer);
            this.Controls.Add(this.windowSillUC);
            this.Controls.Add(this.windowGlassUC);
            this.Controls.Add(this.windowJambsUC);
            this.Controls.Add(this.windowLinesUC);
            this.Controls.Add(this.doorJambsUC);
            this.Controls.Add(this.doorLinesUC);
            this.Controls.Add(this.wallLinesUC);
            this.Controls.Add(this.txtbtnExport);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.chkbxAllowTooltips);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtBxVersion);
            this.Controls.Add(this.btnCopyToAll);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayersSetArchForm_not_Work";
            this.Text = "Set Architectural Layers - not work";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LayersSetArchForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private layerUC wallLinesUC;
        private layerUC doorLinesUC;
        private layerUC doorJambsUC;
        private layerUC windowLinesUC;
        private layerUC windowJambsUC;
        private layerUC windowGlassUC;
        private layerUC windowSillUC;
        private System.Windows.Forms.CheckBox chkbxAllowTooltips;
        private System.Windows.Forms.TextBox txtBxVersion;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button txtbtnExport;
        private System.Windows.Forms.Button btnCopyToAll;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCreateLayer;
    }
}
