namespace layerTools
{
    partial class listEntitiesOnLayerForm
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
            this.lstBxLayers = new System.Windows.Forms.ListBox();
            this.chkBxXrefLayers = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.rdBtnSummary = new System.Windows.Forms.RadioButton();
            this.rdBtnList = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdBtnBoth = new System.Windows.Forms.RadioButton();
            this.btnMerge = new System.Windows.Forms.Button();
            this.chkBxLayerOn = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdBtnHighlight = new System.Windows.Forms.RadioButton();
            this.rdBtnErase = new System.Windows.Forms.RadioButton();
            this.chkBxEntityCount = new System.Windows.Forms.CheckBox();
            this.chkBxPurge = new System.Windows.Forms.CheckBox();
            this.rdBtnNothing = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstBxLayers
            // 
            this.lstBxLayers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxLayers.ColumnWidth = 20;
            this.lstBxLayers.FormattingEnabled = true;
            this.lstBxLayers.HorizontalScrollbar = true;
            this.lstBxLayers.Location = new System.Drawing.Point(12, 12);
            this.lstBxLayers.Name = "lstBxLayers";
            this.lstBxLayers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxLayers.Size = new System.Drawing.Size(216, 43);
            this.lstBxLayers.TabIndex = 0;
            this.lstBxLayers.SelectedIndexChanged += new System.EventHandler(this.lstBxLayers_SelectedIndexChanged);
            this.lstBxLayers.DoubleClick += new System.EventHandler(this.lstBxLayers_DoubleClick);
            // 
            // chkBxXrefLayers
            // 
            this.chkBxXrefLayers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkBxXrefLayers.AutoSize = true;
            this.chkBxXrefLayers.Location = new System.Drawing.Point(12, 125);
            this.chkBxXrefLayers.Name = "chkBxXrefLayers";
            this.chkBxXrefLayers.Size = new System.Drawing.Size(170, 17);
            this.chkBxXrefLayers.TabIndex = 2;
            this.chkBxXrefLayers.Text = "Include xref layers in list above";
            this.chkBxXrefLayers.UseVisualStyleBackColor = true;
            this.chkBxXrefLayers.CheckedChanged += new System.EventHandler(this.chkBxXrefLayers_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnOK.Location = new System.Drawing.Point(0, 330);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(240, 34);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rdBtnSummary
            // 
            this.rdBtnSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdBtnSummary.AutoSize = true;
            this.rdBtnSummary.Location = new System.Drawing.Point(0, 23);
            this.rdBtnSummary.Name = "rdBtnSummary";
            this.rdBtnSummary.Size = new System.Drawing.Size(94, 17);
            this.rdBtnSummary.TabIndex = 7;
            this.rdBtnSummary.TabStop = true;
            this.rdBtnSummary.Text = "List a summary";
            this.rdBtnSummary.UseVisualStyleBackColor = true;
            // 
            // rdBtnList
            // 
            this.rdBtnList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdBtnList.AutoSize = true;
            this.rdBtnList.Location = new System.Drawing.Point(0, 0);
            this.rdBtnList.Name = "rdBtnList";
            this.rdBtnList.Size = new System.Drawing.Size(106, 17);
            this.rdBtnList.TabIndex = 8;
            this.rdBtnList.TabStop = true;
            this.rdBtnList.Text = "List all entity data";
            this.rdBtnList.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.rdBtnBoth);
            this.panel1.Controls.Add(this.rdBtnSummary);
            this.panel1.Controls.Add(this.rdBtnList);
            this.panel1.Location = new System.Drawing.Point(12, 56);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(216, 63);
            this.panel1.TabIndex = 11;
            // 
            // rdBtnBoth
            // 
            this.rdBtnBoth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdBtnBoth.AutoSize = true;
            this.rdBtnBoth.Location = new System.Drawing.Point(0, 46);
            this.rdBtnBoth.Name = "rdBtnBoth";
            this.rdBtnBoth.Size = new System.Drawing.Size(65, 17);
            this.rdBtnBoth.TabIndex = 9;
            this.rdBtnBoth.TabStop = true;
            this.rdBtnBoth.Text = "List both";
            this.rdBtnBoth.UseVisualStyleBackColor = true;
            // 
            // btnMerge
            // 
            this.btnMerge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMerge.Enabled = false;
            this.btnMerge.Location = new System.Drawing.Point(12, 289);
            this.btnMerge.Name = "btnMerge";
            this.btnMerge.Size = new System.Drawing.Size(216, 35);
            this.btnMerge.TabIndex = 12;
            this.btnMerge.Text = "Change entities on selected layer to <<another layer>> and purge";
            this.btnMerge.UseVisualStyleBackColor = true;
            this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
            // 
            // chkBxLayerOn
            // 
            this.chkBxLayerOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkBxLayerOn.AutoSize = true;
            this.chkBxLayerOn.Location = new System.Drawing.Point(12, 171);
            this.chkBxLayerOn.Name = "chkBxLayerOn";
            this.chkBxLayerOn.Size = new System.Drawing.Size(160, 17);
            this.chkBxLayerOn.TabIndex = 13;
            this.chkBxLayerOn.Text = "Visibly isolate selected Layer";
            this.chkBxLayerOn.UseVisualStyleBackColor = true;
            this.chkBxLayerOn.CheckedChanged += new System.EventHandler(this.chkBxLayerOn_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.rdBtnNothing);
            this.panel2.Controls.Add(this.rdBtnHighlight);
            this.panel2.Controls.Add(this.rdBtnErase);
            this.panel2.Location = new System.Drawing.Point(12, 217);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(216, 66);
            this.panel2.TabIndex = 12;
            // 
            // rdBtnHighlight
            // 
            this.rdBtnHighlight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdBtnHighlight.AutoSize = true;
            this.rdBtnHighlight.Location = new System.Drawing.Point(0, 26);
            this.rdBtnHighlight.Name = "rdBtnHighlight";
            this.rdBtnHighlight.Size = new System.Drawing.Size(144, 17);
            this.rdBtnHighlight.TabIndex = 7;
            this.rdBtnHighlight.TabStop = true;
            this.rdBtnHighlight.Text = "Highlight entities after OK";
            this.rdBtnHighlight.UseVisualStyleBackColor = true;
            // 
            // rdBtnErase
            // 
            this.rdBtnErase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdBtnErase.AutoSize = true;
            this.rdBtnErase.Location = new System.Drawing.Point(0, 3);
            this.rdBtnErase.Name = "rdBtnErase";
            this.rdBtnErase.Size = new System.Drawing.Size(130, 17);
            this.rdBtnErase.TabIndex = 8;
            this.rdBtnErase.TabStop = true;
            this.rdBtnErase.Text = "Erase entities after OK";
            this.rdBtnErase.UseVisualStyleBackColor = true;
            // 
            // chkBxEntityCount
            // 
            this.chkBxEntityCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkBxEntityCount.AutoSize = true;
            this.chkBxEntityCount.Location = new System.Drawing.Point(12, 148);
            this.chkBxEntityCount.Name = "chkBxEntityCount";
            this.chkBxEntityCount.Size = new System.Drawing.Size(216, 17);
            this.chkBxEntityCount.TabIndex = 14;
            this.chkBxEntityCount.Text = "Include layer (Entity/Block) count above";
            this.chkBxEntityCount.UseVisualStyleBackColor = true;
            this.chkBxEntityCount.CheckedChanged += new System.EventHandler(this.chkBxEntityCount_CheckedChanged);
            // 
            // chkBxPurge
            // 
            this.chkBxPurge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkBxPurge.AutoSize = true;
            this.chkBxPurge.Location = new System.Drawing.Point(12, 194);
            this.chkBxPurge.Name = "chkBxPurge";
            this.chkBxPurge.Size = new System.Drawing.Size(174, 17);
            this.chkBxPurge.TabIndex = 15;
            this.chkBxPurge.Text = "Offer to Purge drawing after OK";
            this.chkBxPurge.UseVisualStyleBackColor = true;
            this.chkBxPurge.CheckedChanged += new System.EventHandler(this.chkBxPurge_CheckedChanged);
            // 
            // rdBtnNothing
            // 
            this.rdBtnNothing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rdBtnNothing.AutoSize = true;
            this.rdBtnNothing.Checked = true;
            this.rdBtnNothing.Location = new System.Drawing.Point(0, 49);
            this.rdBtnNothing.Name = "rdBtnNothing";
            this.rdBtnNothing.Size = new System.Drawing.Size(119, 17);
            this.rdBtnNothing.TabIndex = 9;
            this.rdBtnNothing.TabStop = true;
            this.rdBtnNothing.Text = "Do nothing after OK";
            this.rdBtnNothing.UseVisualStyleBackColor = true;
            // 
            // listEntitiesOnLayerForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 364);
            this.Controls.Add(this.chkBxPurge);
            this.Controls.Add(this.chkBxEntityCount);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lstBxLayers);
            this.Controls.Add(this.chkBxLayerOn);
            this.Controls.Add(this.btnMerge);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkBxXrefLayers);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 1000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(250, 400);
            this.Name = "listEntitiesOnLayerForm";
            this.ShowIcon = false;
            this.Text = "List Entities On Layer Selected";
            this.Load += new System.EventHandler(this.listEntitiesOnLayerForm_Load);
            this.Shown += new System.EventHandler(this.listEntitiesOnLayer_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.listEntitiesOnLayerForm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox lstBxLayers;
        private System.Windows.Forms.CheckBox chkBxXrefLayers;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.RadioButton rdBtnSummary;
        private System.Windows.Forms.RadioButton rdBtnList;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdBtnBoth;
        private System.Windows.Forms.Button btnMerge;
        private System.Windows.Forms.CheckBox chkBxLayerOn;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdBtnHighlight;
        private System.Windows.Forms.RadioButton rdBtnErase;
        private System.Windows.Forms.CheckBox chkBxEntityCount;
        private System.Windows.Forms.CheckBox chkBxPurge;
        private System.Windows.Forms.RadioButton rdBtnNothing;
    }
}
