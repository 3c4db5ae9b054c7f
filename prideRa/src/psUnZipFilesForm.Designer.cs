namespace prideRa
{
    partial class psUnZipFilesForm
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCifDestinationFolder = new System.Windows.Forms.Button();
            this.lblZip = new System.Windows.Forms.Label();
            this.fldrBrwsrDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.lblDrawing = new System.Windows.Forms.Label();
            this.grpBxItemsToUnZip = new System.Windows.Forms.GroupBox();
            this.pnlDis = new System.Windows.Forms.Panel();
            this.lstBxDisFiles = new System.Windows.Forms.ListBox();
            this.lblDisFiles = new System.Windows.Forms.Label();
            this.btnDisDestinationFolder = new System.Windows.Forms.Button();
            this.pnlDwg = new System.Windows.Forms.Panel();
            this.lstBxDwgFiles = new System.Windows.Forms.ListBox();
            this.btnDwgDestinationFolder = new System.Windows.Forms.Button();
            this.pnlSot = new System.Windows.Forms.Panel();
            this.lstBxSotFiles = new System.Windows.Forms.ListBox();
            this.lblSotFiles = new System.Windows.Forms.Label();
            this.btnSotDestinationFolder = new System.Windows.Forms.Button();
            this.pnlCif = new System.Windows.Forms.Panel();
            this.lstBxCifFiles = new System.Windows.Forms.ListBox();
            this.lblCifFiles = new System.Windows.Forms.Label();
            this.pnlPrj = new System.Windows.Forms.Panel();
            this.lstBxPrjFolders = new System.Windows.Forms.ListBox();
            this.lblPrjFolders = new System.Windows.Forms.Label();
            this.btnPrjDestinationFolder = new System.Windows.Forms.Button();
            this.pnlSif = new System.Windows.Forms.Panel();
            this.lstBxSifFiles = new System.Windows.Forms.ListBox();
            this.lblSifFiles = new System.Windows.Forms.Label();
            this.btnSifDestinationFolder = new System.Windows.Forms.Button();
            this.lblZipFileName = new System.Windows.Forms.Label();
            this.grphbtnApply = new System.Windows.Forms.Button();
            this.grpBxItemsToUnZip.SuspendLayout();
            this.pnlDis.SuspendLayout();
            this.pnlDwg.SuspendLayout();
            this.pnlSot.SuspendLayout();
            this.pnlCif.SuspendLayout();
            this.pnlPrj.SuspendLayout();
            this.pnlSif.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(15, 673);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnCifDestinationFolder
            // 
            this.btnCifDestinationFolder.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCifDestinationFolder.Location = new System.Drawing.Point(312, 2);
            this.btnCifDestinationFolder.Margin = new System.Windows.Forms.Padding(0);
            this.btnCifDestinationFolder.Name = "btnCifDestinationFolder";
            this.btnCifDestinationFolder.Size = new System.Drawing.Size(150, 21);
            this.btnCifDestinationFolder.TabIndex = 2;
            this.btnCifDestinationFolder.Text = "Change Destination Folder";
            this.btnCifDestinationFolder.UseVisualStyleBackColor = true;
            this.btnCifDestinationFolder.Click += new System.EventHandler(this.btnCifDestinationFolder_Click);
            // 
            // lblZip
            // 
            this.lblZip.AutoSize = true;
            this.lblZip.Location = new System.Drawing.Point(12, 4);
            this.lblZip.Name = "lblZip";
            this.lblZip.Size = new System.Drawing.Size(67, 13);
            this.lblZip.TabIndex = 43;
            this.lblZip.Text = "Zip file name";
            // 
            // lblDrawing
            // 
            this.lblDrawing.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDrawing.AutoSize = true;
            this.lblDrawing.Location = new System.Drawing.Point(3, 6);
            this.lblDrawing.Name = "lblDrawing";
            this.lblDrawing.Size = new System.Drawing.Size(46, 13);
            this.lblDrawing.TabIndex = 44;
            this.lblDrawing.Text = "Drawing";
            // 
            // grpBxItemsToUnZip
            // 
            this.grpBxItemsToUnZip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxItemsToUnZip.Controls.Add(this.pnlDis);
            this.grpBxItemsToUnZip.Controls.Add(this.pnlDwg);
            this.grpBxItemsToUnZip.Controls.Add(this.pnlSot);
            this.grpBxItemsToUnZip.Controls.Add(this.pnlCif);
            this.grpBxItemsToUnZip.Controls.Add(this.pnlPrj);
            this.grpBxItemsToUnZip.Controls.Add(this.pnlSif);
            this.grpBxItemsToUnZip.Location = new System.Drawing.Point(15, 40);
            this.grpBxItemsToUnZip.Name = "grpBxItemsToUnZip";
            this.grpBxItemsToUnZip.Size = new System.Drawing.Size(474, 632);
            this.grpBxItemsToUnZip.TabIndex = 45;
            this.grpBxItemsToUnZip.TabStop = false;
            this.grpBxItemsToUnZip.Text = "Items in package to UnZip";
            // 
            // pnlDis
            // 
            this.pnlDis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDis.Controls.Add(this.lstBxDisFiles);
            this.pnlDis.Controls.Add(this.lblDisFiles);
            this.pnlDis.Controls.Add(this.btnDisDestinationFolder);
            this.pnlDis.Enabled = false;
            this.pnlDis.Location = new System.Drawing.Point(6, 519);
            this.pnlDis.Name = "pnlDis";
            this.pnlDis.Size = new System.Drawing.Size(465, 107);
            this.pnlDis.TabIndex = 68;
            // 
            // lstBxDisFiles
            // 
            this.lstBxDisFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxDisFiles.FormattingEnabled = true;
            this.lstBxDisFiles.Location = new System.Drawing.Point(3, 22);
            this.lstBxDisFiles.Name = "lstBxDisFiles";
            this.lstBxDisFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxDisFiles.Size = new System.Drawing.Size(459, 82);
            this.lstBxDisFiles.Sorted = true;
            this.lstBxDisFiles.TabIndex = 62;
            // 
            // lblDisFiles
            // 
            this.lblDisFiles.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDisFiles.AutoSize = true;
            this.lblDisFiles.Location = new System.Drawing.Point(0, 6);
            this.lblDisFiles.Name = "lblDisFiles";
            this.lblDisFiles.Size = new System.Drawing.Size(100, 13);
            this.lblDisFiles.TabIndex = 67;
            this.lblDisFiles.Text = "Discount Table files";
            this.lblDisFiles.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnDisDestinationFolder
            // 
            this.btnDisDestinationFolder.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnDisDestinationFolder.Location = new System.Drawing.Point(312, 2);
            this.btnDisDestinationFolder.Margin = new System.Windows.Forms.Padding(0);
            this.btnDisDestinationFolder.Name = "btnDisDestinationFolder";
            this.btnDisDestinationFolder.Size = new System.Drawing.Size(150, 21);
            this.btnDisDestinationFolder.TabIndex = 56;
            this.btnDisDestinationFolder.Text = "Change Destination Folder";
            this.btnDisDestinationFolder.UseVisualStyleBackColor = true;
            this.btnDisDestinationFolder.Click += new System.EventHandler(this.btnDisDestinationFolder_Click);
            // 
            // pnlDwg
            // 
            this.pnlDwg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDwg.Controls.Add(this.lstBxDwgFiles);
            this.pnlDwg.Controls.Add(this.btnDwgDestinationFolder);
            this.pnlDwg.Controls.Add(this.lblDrawing);
            this.pnlDwg.Location = new System.Drawing.Point(6, 15);
            this.pnlDwg.Name = "pnlDwg";
            this.pnlDwg.Size = new System.Drawing.Size(465, 46);
            this.pnlDwg.TabIndex = 77;
            // 
            // lstBxDwgFiles
            // 
            this.lstBxDwgFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxDwgFiles.FormattingEnabled = true;
            this.lstBxDwgFiles.Location = new System.Drawing.Point(3, 22);
            this.lstBxDwgFiles.Name = "lstBxDwgFiles";
            this.lstBxDwgFiles.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstBxDwgFiles.Size = new System.Drawing.Size(459, 17);
            this.lstBxDwgFiles.Sorted = true;
            this.lstBxDwgFiles.TabIndex = 60;
            // 
            // btnDwgDestinationFolder
            // 
            this.btnDwgDestinationFolder.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnDwgDestinationFolder.Location = new System.Drawing.Point(312, 2);
            this.btnDwgDestinationFolder.Margin = new System.Windows.Forms.Padding(0);
            this.btnDwgDestinationFolder.Name = "btnDwgDestinationFolder";
            this.btnDwgDestinationFolder.Size = new System.Drawing.Size(150, 21);
            this.btnDwgDestinationFolder.TabIndex = 59;
            this.btnDwgDestinationFolder.Text = "Change Destination Folder";
            this.btnDwgDestinationFolder.UseVisualStyleBackColor = true;
            this.btnDwgDestinationFolder.Click += new System.EventHandler(this.btnDwgDestinationFolder_Click);
            // 
            // pnlSot
            // 
            this.pnlSot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSot.Controls.Add(this.lstBxSotFiles);
            this.pnlSot.Controls.Add(this.lblSotFiles);
            this.pnlSot.Controls.Add(this.btnSotDestinationFolder);
            this.pnlSot.Enabled = false;
            this.pnlSot.Location = new System.Drawing.Point(6, 406);
            this.pnlSot.Name = "pnlSot";
            this.pnlSot.Size = new System.Drawing.Size(465, 107);
            this.pnlSot.TabIndex = 70;
            // 
            // lstBxSotFiles
            // 
            this.lstBxSotFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxSotFiles.FormattingEnabled = true;
            this.lstBxSotFiles.Location = new System.Drawing.Point(3, 22);
            this.lstBxSotFiles.Name = "lstBxSotFiles";
            this.lstBxSotFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxSotFiles.Size = new System.Drawing.Size(459, 82);
            this.lstBxSotFiles.Sorted = true;
            this.lstBxSotFiles.TabIndex = 61;
            // 
            // lblSotFiles
            // 
            this.lblSotFiles.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSotFiles.AutoSize = true;
            this.lblSotFiles.Location = new System.Drawing.Point(0, 6);
            this.lblSotFiles.Name = "lblSotFiles";
            this.lblSotFiles.Size = new System.Drawing.Size(105, 13);
            this.lblSotFiles.TabIndex = 66;
            this.lblSotFiles.Text = "Standard Option files";
            this.lblSotFiles.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnSotDestinationFolder
            // 
            this.btnSotDestinationFolder.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnSotDestinationFolder.Location = new System.Drawing.Point(312, 2);
            this.btnSotDestinationFolder.Margin = new System.Windows.Forms.Padding(0);
            this.btnSotDestinationFolder.Name = "btnSotDestinationFolder";
            this.btnSotDestinationFolder.Size = new System.Drawing.Size(150, 21);
            this.btnSotDestinationFolder.TabIndex = 53;
            this.btnSotDestinationFolder.Text = "Change Destination Folder";
            this.btnSotDestinationFolder.UseVisualStyleBackColor = true;
            this.btnSotDestinationFolder.Click += new System.EventHandler(this.btnSotDestinationFolder_Click);
            // 
            // pnlCif
            // 
            this.pnlCif.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCif.Controls.Add(this.lstBxCifFiles);
            this.pnlCif.Controls.Add(this.lblCifFiles);
            this.pnlCif.Controls.Add(this.btnCifDestinationFolder);
            this.pnlCif.Enabled = false;
            this.pnlCif.Location = new System.Drawing.Point(6, 180);
            this.pnlCif.Name = "pnlCif";
            this.pnlCif.Size = new System.Drawing.Size(465, 107);
            this.pnlCif.TabIndex = 74;
            // 
            // lstBxCifFiles
            // 
            this.lstBxCifFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxCifFiles.FormattingEnabled = true;
            this.lstBxCifFiles.Location = new System.Drawing.Point(3, 22);
            this.lstBxCifFiles.Name = "lstBxCifFiles";
            this.lstBxCifFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxCifFiles.Size = new System.Drawing.Size(459, 82);
            this.lstBxCifFiles.Sorted = true;
            this.lstBxCifFiles.TabIndex = 59;
            // 
            // lblCifFiles
            // 
            this.lblCifFiles.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCifFiles.AutoSize = true;
            this.lblCifFiles.Location = new System.Drawing.Point(0, 6);
            this.lblCifFiles.Name = "lblCifFiles";
            this.lblCifFiles.Size = new System.Drawing.Size(140, 13);
            this.lblCifFiles.TabIndex = 64;
            this.lblCifFiles.Text = "ProjectSpec ProjectInfo files";
            this.lblCifFiles.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlPrj
            // 
            this.pnlPrj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPrj.Controls.Add(this.lstBxPrjFolders);
            this.pnlPrj.Controls.Add(this.lblPrjFolders);
            this.pnlPrj.Controls.Add(this.btnPrjDestinationFolder);
            this.pnlPrj.Enabled = false;
            this.pnlPrj.Location = new System.Drawing.Point(6, 293);
            this.pnlPrj.Name = "pnlPrj";
            this.pnlPrj.Size = new System.Drawing.Size(465, 107);
            this.pnlPrj.TabIndex = 72;
            // 
            // lstBxPrjFolders
            // 
            this.lstBxPrjFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxPrjFolders.FormattingEnabled = true;
            this.lstBxPrjFolders.Location = new System.Drawing.Point(3, 22);
            this.lstBxPrjFolders.Name = "lstBxPrjFolders";
            this.lstBxPrjFolders.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxPrjFolders.Size = new System.Drawing.Size(459, 82);
            this.lstBxPrjFolders.Sorted = true;
            this.lstBxPrjFolders.TabIndex = 60;
            // 
            // lblPrjFolders
            // 
            this.lblPrjFolders.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPrjFolders.AutoSize = true;
            this.lblPrjFolders.Location = new System.Drawing.Point(0, 6);
            this.lblPrjFolders.Name = "lblPrjFolders";
            this.lblPrjFolders.Size = new System.Drawing.Size(135, 13);
            this.lblPrjFolders.TabIndex = 65;
            this.lblPrjFolders.Text = "ProjectTools project folders";
            this.lblPrjFolders.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnPrjDestinationFolder
            // 
            this.btnPrjDestinationFolder.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnPrjDestinationFolder.Location = new System.Drawing.Point(312, 2);
            this.btnPrjDestinationFolder.Margin = new System.Windows.Forms.Padding(0);
            this.btnPrjDestinationFolder.Name = "btnPrjDestinationFolder";
            this.btnPrjDestinationFolder.Size = new System.Drawing.Size(150, 21);
            this.btnPrjDestinationFolder.TabIndex = 47;
            this.btnPrjDestinationFolder.Text = "Change Destination Folder";
            this.btnPrjDestinationFolder.UseVisualStyleBackColor = true;
            this.btnPrjDestinationFolder.Click += new System.EventHandler(this.btnPrjDestinationFolder_Click);
            // 
            // pnlSif
            // 
            this.pnlSif.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSif.Controls.Add(this.lstBxSifFiles);
            this.pnlSif.Controls.Add(this.lblSifFiles);
            this.pnlSif.Controls.Add(this.btnSifDestinationFolder);
            this.pnlSif.Enabled = false;
            this.pnlSif.Location = new System.Drawing.Point(6, 67);
            this.pnlSif.Name = "pnlSif";
            this.pnlSif.Size = new System.Drawing.Size(465, 107);
            this.pnlSif.TabIndex = 76;
            // 
            // lstBxSifFiles
            // 
            this.lstBxSifFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxSifFiles.FormattingEnabled = true;
            this.lstBxSifFiles.Location = new System.Drawing.Point(3, 21);
            this.lstBxSifFiles.Name = "lstBxSifFiles";
            this.lstBxSifFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxSifFiles.Size = new System.Drawing.Size(459, 82);
            this.lstBxSifFiles.Sorted = true;
            this.lstBxSifFiles.TabIndex = 58;
            // 
            // lblSifFiles
            // 
            this.lblSifFiles.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSifFiles.AutoSize = true;
            this.lblSifFiles.Location = new System.Drawing.Point(0, 4);
            this.lblSifFiles.Name = "lblSifFiles";
            this.lblSifFiles.Size = new System.Drawing.Size(127, 13);
            this.lblSifFiles.TabIndex = 46;
            this.lblSifFiles.Text = "ProjectSpec line item files";
            this.lblSifFiles.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnSifDestinationFolder
            // 
            this.btnSifDestinationFolder.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnSifDestinationFolder.Location = new System.Drawing.Point(312, 1);
            this.btnSifDestinationFolder.Margin = new System.Windows.Forms.Padding(0);
            this.btnSifDestinationFolder.Name = "btnSifDestinationFolder";
            this.btnSifDestinationFolder.Size = new System.Drawing.Size(150, 21);
            this.btnSifDestinationFolder.TabIndex = 50;
            this.btnSifDestinationFolder.Text = "Change Destination Folder";
            this.btnSifDestinationFolder.UseVisualStyleBackColor = true;
            this.btnSifDestinationFolder.Click += new System.EventHandler(this.btnSifDestinationFolder_Click);
            // 
            // lblZipFileName
            // 
            this.lblZipFileName.AutoSize = true;
            this.lblZipFileName.Location = new System.Drawing.Point(12, 20);
            this.lblZipFileName.Name = "lblZipFileName";
            this.lblZipFileName.Size = new System.Drawing.Size(112, 13);
            this.lblZipFileName.TabIndex = 47;
            this.lblZipFileName.Text = "Zip path and file name";
            // 
            // grphbtnApply
            // 
            this.grphbtnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grphbtnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.grphbtnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnApply.Location = new System.Drawing.Point(413, 673);
            this.grphbtnApply.Margin = new System.Windows.Forms.Padding(0);
            this.grphbtnApply.Name = "grphbtnApply";
            this.grphbtnApply.Size = new System.Drawing.Size(76, 40);
            this.grphbtnApply.TabIndex = 48;
            this.grphbtnApply.Text = "Apply";
            this.grphbtnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnApply.UseVisualStyleBackColor = true;
            this.grphbtnApply.Click += new System.EventHandler(this.grphbtnApply_Click);
            // 
            // psUnZipFilesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(504, 724);
            this.Controls.Add(this.grphbtnApply);
            this.Controls.Add(this.lblZipFileName);
            this.Controls.Add(this.grpBxItemsToUnZip);
            this.Controls.Add(this.lblZip);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(8000, 760);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(520, 760);
            this.Name = "psUnZipFilesForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "ProjectSymbols UnZip Files";
            this.Load += new System.EventHandler(this.syneTraForm_Load);
            this.grpBxItemsToUnZip.ResumeLayout(false);
            this.pnlDis.ResumeLayout(false);
            this.pnlDis.PerformLayout();
            this.pnlDwg.ResumeLayout(false);
            this.pnlDwg.PerformLayout();
            this.pnlSot.ResumeLayout(false);
            this.pnlSot.PerformLayout();
            this.pnlCif.ResumeLayout(false);
            this.pnlCif.PerformLayout();
            this.pnlPrj.ResumeLayout(false);
            this.pnlPrj.PerformLayout();
            this.pnlSif.ResumeLayout(false);
            this.pnlSif.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnCifDestinationFolder;
        private System.Windows.Forms.Label lblZip;
        private System.Windows.Forms.FolderBrowserDialog fldrBrwsrDlg;
        private System.Windows.Forms.Label lblDrawing;
        private System.Windows.Forms.GroupBox grpBxItemsToUnZip;
        private System.Windows.Forms.Button btnSifDestinationFolder;
        private System.Windows.Forms.Button btnPrjDestinationFolder;
        private System.Windows.Forms.ListBox lstBxPrjFolders;
        private System.Windows.Forms.ListBox lstBxCifFiles;
        private System.Windows.Forms.ListBox lstBxSifFiles;
        private System.Windows.Forms.Panel pnlSif;
        private System.Windows.Forms.Panel pnlCif;
        private System.Windows.Forms.Panel pnlPrj;
        private System.Windows.Forms.Panel pnlDwg;
        private System.Windows.Forms.Panel pnlSot;
        private System.Windows.Forms.ListBox lstBxSotFiles;
        private System.Windows.Forms.Button btnSotDestinationFolder;
        private System.Windows.Forms.Panel pnlDis;
        private System.Windows.Forms.ListBox lstBxDisFiles;
        private System.Windows.Forms.Button btnDisDestinationFolder;
        private System.Windows.Forms.Label lblSifFiles;
        private System.Windows.Forms.Label lblDisFiles;
        private System.Windows.Forms.Label lblSotFiles;
        private System.Windows.Forms.Label lblCifFiles;
        private System.Windows.Forms.Label lblPrjFolders;
        private System.Windows.Forms.Label lblZipFileName;
        private System.Windows.Forms.Button grphbtnApply;
        private System.Windows.Forms.ListBox lstBxDwgFiles;
        private System.Windows.Forms.Button btnDwgDestinationFolder;
    }
}
