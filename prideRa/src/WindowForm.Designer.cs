namespace prideRa
{
    partial class WindowForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowForm));
            this.grphbtnPickHeader = new System.Windows.Forms.Button();
            this.cmbbxHeader = new System.Windows.Forms.ComboBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.grphbtnPickHeight = new System.Windows.Forms.Button();
            this.cmbbxHeight = new System.Windows.Forms.ComboBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.grphbtnPickSize = new System.Windows.Forms.Button();
            this.cmbbxWidth = new System.Windows.Forms.ComboBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.optbtnDrawMultPanes = new System.Windows.Forms.RadioButton();
            this.optbtnDrawOnePane = new System.Windows.Forms.RadioButton();
            this.cmbbxNumberOfPanes = new System.Windows.Forms.ComboBox();
            this.btnSize = new System.Windows.Forms.Button();
            this.frmJambDimensions = new System.Windows.Forms.GroupBox();
            this.chkbxDrawJambs = new System.Windows.Forms.CheckBox();
            this.cmbbxJambDepth = new System.Windows.Forms.ComboBox();
            this.lblJambDepth = new System.Windows.Forms.Label();
            this.cmbbxJambWidth = new System.Windows.Forms.ComboBox();
            this.lblJambWidth = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.frmJambDimensions.SuspendLayout();
            this.SuspendLayout();
            // 
            // grphbtnPickHeader
            // 
            this.grphbtnPickHeader.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.grphbtnPickHeader.Image = global::prideRa.Properties.Resources.getDistance;
            this.grphbtnPickHeader.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnPickHeader.Location = new System.Drawing.Point(193, 7);
            this.grphbtnPickHeader.Name = "grphbtnPickHeader";
            this.grphbtnPickHeader.Size = new System.Drawing.Size(24, 24);
            this.grphbtnPickHeader.TabIndex = 1;
            this.grphbtnPickHeader.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnPickHeader.UseVisualStyleBackColor = true;
            this.grphbtnPickHeader.Visible = false;
            // 
            // cmbbxHeader
            // 
            this.cmbbxHeader.FormattingEnabled = true;
            this.cmbbxHeader.Location = new System.Drawing.Point(96, 10);
            this.cmbbxHeader.Name = "cmbbxHeader";
            this.cmbbxHeader.Size = new System.Drawing.Size(121, 21);
            this.cmbbxHeader.TabIndex = 0;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Location = new System.Drawing.Point(12, 13);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(84, 13);
            this.lblHeader.TabIndex = 100;
            this.lblHeader.Text = "Window Header";
            // 
            // grphbtnPickHeight
            // 
            this.grphbtnPickHeight.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.grphbtnPickHeight.Image = global::prideRa.Properties.Resources.getDistance;
            this.grphbtnPickHeight.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnPickHeight.Location = new System.Drawing.Point(193, 61);
            this.grphbtnPickHeight.Name = "grphbtnPickHeight";
            this.grphbtnPickHeight.Size = new System.Drawing.Size(24, 24);
            this.grphbtnPickHeight.TabIndex = 3;
            this.grphbtnPickHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnPickHeight.UseVisualStyleBackColor = true;
            this.grphbtnPickHeight.Visible = false;
            // 
            // cmbbxHeight
            // 
            this.cmbbxHeight.FormattingEnabled = true;
            this.cmbbxHeight.Location = new System.Drawing.Point(96, 64);
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new System.Drawing.Size(121, 21);
            this.cmbbxHeight.TabIndex = 2;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(12, 67);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(80, 13);
            this.lblHeight.TabIndex = 103;
            this.lblHeight.Text = "Window Height";
            // 
            // grphbtnPickSize
            // 
            this.grphbtnPickSize.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.grphbtnPickSize.Image = global::prideRa.Properties.Resources.getDistance;
            this.grphbtnPickSize.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnPickSize.Location = new System.Drawing.Point(193, 34);
            this.grphbtnPickSize.Name = "grphbtnPickSize";
            this.grphbtnPickSize.Size = new System.Drawing.Size(24, 24);
            this.grphbtnPickSize.TabIndex = 5;
            this.grphbtnPickSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnPickSize.UseVisualStyleBackColor = true;
            this.grphbtnPickSize.Visible = false;
            // 
            // cmbbxWidth
            // 
            this.cmbbxWidth.FormattingEnabled = true;
            this.cmbbxWidth.Location = new System.Drawing.Point(96, 37);
            this.cmbbxWidth.Name = "cmbbxWidth";
            this.cmbbxWidth.Size = new System.Drawing.Size(121, 21);
            this.cmbbxWidth.TabIndex = 4;
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(12, 40);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(77, 13);
            this.lblWidth.TabIndex = 106;
            this.lblWidth.Text = "Window Width";
            // 
            // optbtnDrawMultPanes
            // 
            this.optbtnDrawMultPanes.AutoSize = true;
            this.optbtnDrawMultPanes.Location = new System.Drawing.Point(15, 114);
            this.optbtnDrawMultPanes.Name = "optbtnDrawMultPanes";
            this.optbtnDrawMultPanes.Size = new System.Drawing.Size(122, 17);
            this.optbtnDrawMultPanes.TabIndex = 7;
            this.optbtnDrawMultPanes.TabStop = true;
            this.optbtnDrawMultPanes.Text = "Draw Multiple Panes";
            this.optbtnDrawMultPanes.UseVisualStyleBackColor = true;
            this.optbtnDrawMultPanes.CheckedChanged += new System.EventHandler(this.optbtnDrawMultPanes_CheckedChanged);
            // 
            // optbtnDrawOnePane
            // 
            this.optbtnDrawOnePane.AutoSize = true;
            this.optbtnDrawOnePane.Location = new System.Drawing.Point(15, 91);
            this.optbtnDrawOnePane.Name = "optbtnDrawOnePane";
            this.optbtnDrawOnePane.Size = new System.Drawing.Size(101, 17);
            this.optbtnDrawOnePane.TabIndex = 6;
            this.optbtnDrawOnePane.TabStop = true;
            this.optbtnDrawOnePane.Text = "Draw One Pane";
            this.optbtnDrawOnePane.UseVisualStyleBackColor = true;
            this.optbtnDrawOnePane.CheckedChanged += new System.EventHandler(this.optbtnDrawOnePane_CheckedChanged);
            // 
            // cmbbxNumberOfPanes
            // 
            this.cmbbxNumberOfPanes.FormattingEnabled = true;
            this.cmbbxNumberOfPanes.Location = new System.Drawing.Point(143, 114);
            this.cmbbxNumberOfPanes.Name = "cmbbxNumberOfPanes";
            this.cmbbxNumberOfPanes.Size = new System.Drawing.Size(44, 21);
            this.cmbbxNumberOfPanes.TabIndex = 8;
            this.cmbbxNumberOfPanes.SelectedIndexChanged += new System.EventHandler(this.cmbbxNumberOfPanes_SelectedIndexChanged);
            this.cmbbxNumberOfPanes.TextChanged += new System.EventHandler(this.cmbbxNumberOfPanes_TextChanged);
            // 
            // btnSize
            // 
            this.btnSize.Location = new System.Drawing.Point(193, 114);
            this.btnSize.Name = "btnSize";
            this.btnSize.Size = new System.Drawing.Size(24, 21);
            this.btnSize.TabIndex = 9;
            this.btnSize.Text = "?";
            this.btnSize.UseVisualStyleBackColor = true;
            this.btnSize.Click += new System.EventHandler(this.btnSize_Click);
            // 
            // frmJambDimensions
            // 
            this.frmJambDimensions.Controls.Add(this.chkbxDrawJambs);
            this.frmJambDimensions.Controls.Add(this.cmbbxJambDepth);
            this.frmJambDimensions.Controls.Add(this.lblJambDepth);
            this.frmJambDimensions.Controls.Add(this.cmbbxJambWidth);
            this.frmJambDimensions.Controls.Add(this.lblJambWidth);
            this.frmJambDimensions.Location = new System.Drawing.Point(15, 141);
            this.frmJambDimensions.Name = "frmJambDimensions";
            this.frmJambDimensions.Size = new System.Drawing.Size(202, 67);
            this.frmJambDimensions.TabIndex = 117;
            this.frmJambDimensions.TabStop = false;
            // 
            // chkbxDrawJambs
            // 
            this.chkbxDrawJambs.AutoSize = true;
            this.chkbxDrawJambs.Location = new System.Drawing.Point(6, 0);
            this.chkbxDrawJambs.Name = "chkbxDrawJambs";
            this.chkbxDrawJambs.Size = new System.Drawing.Size(122, 17);
            this.chkbxDrawJambs.TabIndex = 0;
            this.chkbxDrawJambs.Text = "Draw Jambs (on/off)";
            this.chkbxDrawJambs.UseVisualStyleBackColor = true;
            this.chkbxDrawJambs.CheckedChanged += new System.EventHandler(this.chkbxDrawJambs_CheckedChanged);
            // 
            // cmbbxJambDepth
            // 
            this.cmbbxJambDepth.FormattingEnabled = true;
            this.cmbbxJambDepth.Location = new System.Drawing.Point(106, 36);
            this.cmbbxJambDepth.Name = "cmbbxJambDepth";
            this.cmbbxJambDepth.Size = new System.Drawing.Size(90, 21);
            this.cmbbxJambDepth.TabIndex = 2;
            // 
            // lblJambDepth
            // 
            this.lblJambDepth.AutoSize = true;
            this.lblJambDepth.Location = new System.Drawing.Point(103, 20);
            this.lblJambDepth.Name = "lblJambDepth";
            this.lblJambDepth.Size = new System.Drawing.Size(36, 13);
            this.lblJambDepth.TabIndex = 98;
            this.lblJambDepth.Text = "Depth";
            // 
            // cmbbxJambWidth
            // 
            this.cmbbxJambWidth.FormattingEnabled = true;
            this.cmbbxJambWidth.Location = new System.Drawing.Point(9, 36);
            this.cmbbxJambWidth.Name = "cmbbxJambWidth";
            this.cmbbxJambWidth.Size = new System.Drawing.Size(90, 21);
            this.cmbbxJambWidth.TabIndex = 1;
            // 
            // lblJambWidth
            // 
            this.lblJambWidth.AutoSize = true;
            this.lblJambWidth.Location = new System.Drawing.Point(6, 20);
            this.lblJambWidth.Name = "lblJambWidth";
            this.lblJambWidth.Size = new System.Drawing.Size(35, 13);
            this.lblJambWidth.TabIndex = 97;
            this.lblJambWidth.Text = "Width";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(15, 214);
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
            this.btnApply.Location = new System.Drawing.Point(131, 214);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 11;
            this.btnApply.Text = "Draw";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // WindowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(231, 268);
            this.Controls.Add(this.frmJambDimensions);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnSize);
            this.Controls.Add(this.cmbbxNumberOfPanes);
            this.Controls.Add(this.optbtnDrawMultPanes);
            this.Controls.Add(this.optbtnDrawOnePane);
            this.Controls.Add(this.grphbtnPickSize);
            this.Controls.Add(this.cmbbxWidth);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.grphbtnPickHeight);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.grphbtnPickHeader);
            this.Controls.Add(this.cmbbxHeader);
            this.Controls.Add(this.lblHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(247, 304);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(247, 304);
            this.Name = "WindowForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Place Window";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WindowForm_FormClosed);
            this.frmJambDimensions.ResumeLayout(false);
            this.frmJambDimensions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button grphbtnPickHeader;
        private System.Windows.Forms.ComboBox cmbbxHeader;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Button grphbtnPickHeight;
        private System.Windows.Forms.ComboBox cmbbxHeight;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Button grphbtnPickSize;
        private System.Windows.Forms.ComboBox cmbbxWidth;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.RadioButton optbtnDrawMultPanes;
        private System.Windows.Forms.RadioButton optbtnDrawOnePane;
        private System.Windows.Forms.ComboBox cmbbxNumberOfPanes;
        private System.Windows.Forms.Button btnSize;
        private System.Windows.Forms.GroupBox frmJambDimensions;
        private System.Windows.Forms.ComboBox cmbbxJambDepth;
        private System.Windows.Forms.Label lblJambDepth;
        private System.Windows.Forms.ComboBox cmbbxJambWidth;
        private System.Windows.Forms.Label lblJambWidth;
        private System.Windows.Forms.CheckBox chkbxDrawJambs;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
    }
}
