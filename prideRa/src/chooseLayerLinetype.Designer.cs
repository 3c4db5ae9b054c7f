namespace prideRa
{
    partial class chooseLayerLinetype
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
            this.lblStandardLayer = new System.Windows.Forms.Label();
            this.lblDrawingLayer = new System.Windows.Forms.Label();
            this.chkBxApplyToAll = new System.Windows.Forms.CheckBox();
            this.btnDrawing = new System.Windows.Forms.Button();
            this.btnStandard = new System.Windows.Forms.Button();
            this.txtBxMessage = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblStandardLayer
            // 
            this.lblStandardLayer.AutoSize = true;
            this.lblStandardLayer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStandardLayer.Location = new System.Drawing.Point(35, 50);
            this.lblStandardLayer.Name = "lblStandardLayer";
            this.lblStandardLayer.Size = new System.Drawing.Size(93, 13);
            this.lblStandardLayer.TabIndex = 33;
            this.lblStandardLayer.Text = "Standard Layer";
            this.lblStandardLayer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lblDrawingLayer
            // 
            this.lblDrawingLayer.AutoSize = true;
            this.lblDrawingLayer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDrawingLayer.Location = new System.Drawing.Point(180, 50);
            this.lblDrawingLayer.Name = "lblDrawingLayer";
            this.lblDrawingLayer.Size = new System.Drawing.Size(88, 13);
            this.lblDrawingLayer.TabIndex = 32;
            this.lblDrawingLayer.Text = "Drawing Layer";
            this.lblDrawingLayer.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // chkBxApplyToAll
            // 
            this.chkBxApplyToAll.AutoSize = true;
            this.chkBxApplyToAll.Location = new System.Drawing.Point(112, 113);
            this.chkBxApplyToAll.Name = "chkBxApplyToAll";
            this.chkBxApplyToAll.Size = new System.Drawing.Size(78, 17);
            this.chkBxApplyToAll.TabIndex = 31;
            this.chkBxApplyToAll.Text = "Apply to All";
            this.chkBxApplyToAll.UseVisualStyleBackColor = true;
            this.chkBxApplyToAll.CheckedChanged += new System.EventHandler(this.chkBxApplyToAll_CheckedChanged_1);
            // 
            // btnDrawing
            // 
            this.btnDrawing.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDrawing.Location = new System.Drawing.Point(155, 67);
            this.btnDrawing.Name = "btnDrawing";
            this.btnDrawing.Size = new System.Drawing.Size(137, 40);
            this.btnDrawing.TabIndex = 30;
            this.btnDrawing.Text = "Drawing";
            this.btnDrawing.UseVisualStyleBackColor = true;
            this.btnDrawing.Click += new System.EventHandler(this.btnDrawing_Click);
            // 
            // btnStandard
            // 
            this.btnStandard.Location = new System.Drawing.Point(12, 67);
            this.btnStandard.Name = "btnStandard";
            this.btnStandard.Size = new System.Drawing.Size(137, 40);
            this.btnStandard.TabIndex = 29;
            this.btnStandard.Text = "Standard";
            this.btnStandard.UseVisualStyleBackColor = true;
            this.btnStandard.Click += new System.EventHandler(this.btnStandard_Click);
            // 
            // txtBxMessage
            // 
            this.txtBxMessage.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxMessage.HideSelection = false;
            this.txtBxMessage.Location = new System.Drawing.Point(12, 12);
            this.txtBxMessage.Multiline = true;
            this.txtBxMessage.Name = "txtBxMessage";
            this.txtBxMessage.Size = new System.Drawing.Size(280, 35);
            this.txtBxMessage.TabIndex = 28;
            this.txtBxMessage.TabStop = false;
            this.txtBxMessage.Text = "The standard layer linetype does not match the current drawing's layer linetype.  Select which linetype to use.";
            this.txtBxMessage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chooseLayerLinetype
            // 
            this.AcceptButton = this.btnStandard;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnDrawing;
            this.ClientSize = new System.Drawing.Size(305, 142);
            this.Controls.Add(this.lblStandardLayer);
            this.Controls.Add(this.lblDrawingLayer);
            this.Controls.Add(this.chkBxApplyToAll);
            this.Controls.Add(this.btnDrawing);
            this.Controls.Add(this.btnStandard);
            this.Controls.Add(this.txtBxMessage);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(321, 178);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(321, 178);
            this.Name = "chooseLayerLinetype";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose Layer Linetype";
            this.Load += new System.EventHandler(this.chooseLayerLinetype_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblStandardLayer;
        private System.Windows.Forms.Label lblDrawingLayer;
        public System.Windows.Forms.CheckBox chkBxApplyToAll;
        private System.Windows.Forms.Button btnDrawing;
        private System.Windows.Forms.Button btnStandard;
        private System.Windows.Forms.TextBox txtBxMessage;
    }
}
