namespace prideRa
{
    partial class makeTypicalUserControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trVwTypicals = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.contextMenuFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.makeTypicalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.selectNewBaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.openFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItemFldr = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuDwg = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.placeTypicalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editTypicalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateTypicalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.explodeTypicalOnInsertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteTypicalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItemDwg = new System.Windows.Forms.ToolStripMenuItem();
            this.splitter = new System.Windows.Forms.Splitter();
            this.btnMakeTypical = new System.Windows.Forms.Button();
            this.btnPlaceTypical = new System.Windows.Forms.Button();
            this.pnlButtonsAndData = new System.Windows.Forms.Panel();
            this.grpBxData = new System.Windows.Forms.GroupBox();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.lblEnterpriseValue = new System.Windows.Forms.Label();
            this.lblDescriptionValue = new System.Windows.Forms.Label();
            this.lblEnterprise = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtbxcatalogNames = new System.Windows.Forms.TextBox();
            this.lblcatalogNames = new System.Windows.Forms.Label();
            this.lblQuantities = new System.Windows.Forms.Label();
            this.txtbxQuantities = new System.Windows.Forms.TextBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.contextMenuFolder.SuspendLayout();
            this.contextMenuDwg.SuspendLayout();
            this.pnlButtonsAndData.SuspendLayout();
            this.grpBxData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // trVwTypicals
            // 
            this.trVwTypicals.Dock = System.Windows.Forms.DockStyle.Top;
            this.trVwTypicals.ImageIndex = 0;
            this.trVwTypicals.ImageList = this.imageList;
            this.trVwTypicals.Location = new System.Drawing.Point(0, 0);
            this.trVwTypicals.Name = "trVwTypicals";
            this.trVwTypicals.SelectedImageIndex = 0;
            this.trVwTypicals.Size = new System.Drawing.Size(250, 125);
            this.trVwTypicals.TabIndex = 0;
            this.trVwTypicals.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trVwTypicals_NodeMouseDoubleClick);
            this.trVwTypicals.MouseClick += new System.Windows.Forms.MouseEventHandler(this.trVwTypicals_MouseClick);
            this.trVwTypicals.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.trVwTypicals_BeforeExpand);
            this.trVwTypicals.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.trVwTypicals_BeforeCollapse);
            this.trVwTypicals.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trVwTypicals_AfterSelect);
            this.trVwTypicals.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trVwTypicals_MouseDown);
            this.trVwTypicals.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trVwTypicals_NodeMouseClick);
            this.trVwTypicals.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.trVwTypicals_ItemDrag);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenuFolder
            // 
            this.contextMenuFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.makeTypicalToolStripMenuItem,
            this.makeGroupToolStripMenuItem,
            this.toolStripSeparator1,
            this.selectNewBaseToolStripMenuItem,
            this.toolStripSeparator3,
            this.openFolderToolStripMenuItem,
            this.toolStripSeparator4,
            this.refreshToolStripMenuItemFldr});
            this.contextMenuFolder.Name = "contextMenuFolder";
            this.contextMenuFolder.Size = new System.Drawing.Size(196, 132);
            // 
            // makeTypicalToolStripMenuItem
            // 
            this.makeTypicalToolStripMenuItem.Name = "makeTypicalToolStripMenuItem";
            this.makeTypicalToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.makeTypicalToolStripMenuItem.Text = "Make Typical";
            this.makeTypicalToolStripMenuItem.Click += new System.EventHandler(this.makeTypicalToolStripMenuItem_Click);
            // 
            // makeGroupToolStripMenuItem
            // 
            this.makeGroupToolStripMenuItem.Name = "makeGroupToolStripMenuItem";
            this.makeGroupToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.makeGroupToolStripMenuItem.Text = "Make Group";
            this.makeGroupToolStripMenuItem.Click += new System.EventHandler(this.makeGroupToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(192, 6);
            // 
            // selectNewBaseToolStripMenuItem
            // 
            this.selectNewBaseToolStripMenuItem.Name = "selectNewBaseToolStripMenuItem";
            this.selectNewBaseToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.selectNewBaseToolStripMenuItem.Text = "Select New Base Folder";
            this.selectNewBaseToolStripMenuItem.Click += new System.EventHandler(this.selectNewBaseToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(192, 6);
            // 
            // openFolderToolStripMenuItem
            // 
            this.openFolderToolStripMenuItem.Name = "openFolderToolStripMenuItem";
            this.openFolderToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.openFolderToolStripMenuItem.Text = "Open Folder";
            this.openFolderToolStripMenuItem.Click += new System.EventHandler(this.openFolderToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(192, 6);
            // 
            // refreshToolStripMenuItemFldr
            // 
            this.refreshToolStripMenuItemFldr.Name = "refreshToolStripMenuItemFldr";
            this.refreshToolStripMenuItemFldr.Size = new System.Drawing.Size(195, 22);
            this.refreshToolStripMenuItemFldr.Text = "Refresh Typicals List";
            this.refreshToolStripMenuItemFldr.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // contextMenuDwg
            // 
            this.contextMenuDwg.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.placeTypicalToolStripMenuItem,
            this.editTypicalToolStripMenuItem,
            this.updateTypicalToolStripMenuItem,
            this.explodeTypicalOnInsertToolStripMenuItem,
            this.toolStripSeparator2,
            this.deleteTypicalToolStripMenuItem,
            this.toolStripSeparator5,
            this.refreshToolStripMenuItemDwg});
            this.contextMenuDwg.Name = "contextMenuDwg";
            this.contextMenuDwg.Size = new System.Drawing.Size(206, 148);
            // 
            // placeTypicalToolStripMenuItem
            // 
            this.placeTypicalToolStripMenuItem.Name = "placeTypicalToolStripMenuItem";
            this.placeTypicalToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.placeTypicalToolStripMenuItem.Text = "Place Typical";
            this.placeTypicalToolStripMenuItem.Click += new System.EventHandler(this.placeTypicalToolStripMenuItem_Click);
            // 
            // editTypicalToolStripMenuItem
            // 
            this.editTypicalToolStripMenuItem.Name = "editTypicalToolStripMenuItem";
            this.editTypicalToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.editTypicalToolStripMenuItem.Text = "Edit Typical";
            this.editTypicalToolStripMenuItem.Click += new System.EventHandler(this.editTypicalToolStripMenuItem_Click);
            // 
            // updateTypicalToolStripMenuItem
            // 
            this.updateTypicalToolStripMenuItem.Name = "updateTypicalToolStripMenuItem";
            this.updateTypicalToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.updateTypicalToolStripMenuItem.Text = "Update Typical";
            this.updateTypicalToolStripMenuItem.Click += new System.EventHandler(this.updateTypicalToolStripMenuItem_Click);
            // 
            // explodeTypicalOnInsertToolStripMenuItem
            // 
            this.explodeTypicalOnInsertToolStripMenuItem.Checked = true;
            this.explodeTypicalOnInsertToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.explodeTypicalOnInsertToolStripMenuItem.Name = "explodeTypicalOnInsertToolStripMenuItem";
            this.explodeTypicalOnInsertToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.explodeTypicalOnInsertToolStripMenuItem.Text = "Explode Typical on Insert";
            this.explodeTypicalOnInsertToolStripMenuItem.Click += new System.EventHandler(this.explodeTypicalOnInsertToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(202, 6);
            // 
            // deleteTypicalToolStripMenuItem
            // 
            this.deleteTypicalToolStripMenuItem.Name = "deleteTypicalToolStripMenuItem";
            this.deleteTypicalToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.deleteTypicalToolStripMenuItem.Text = "Delete Typical";
            this.deleteTypicalToolStripMenuItem.Click += new System.EventHandler(this.deleteTypicalToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(202, 6);
            // 
            // refreshToolStripMenuItemDwg
            // 
            this.refreshToolStripMenuItemDwg.Name = "refreshToolStripMenuItemDwg";
            this.refreshToolStripMenuItemDwg.Size = new System.Drawing.Size(205, 22);
            this.refreshToolStripMenuItemDwg.Text = "Refresh Typicals List";
            this.refreshToolStripMenuItemDwg.Click += new System.EventHandler(this.refreshToolStripMenuItemDwg_Click);
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter.Location = new System.Drawing.Point(0, 125);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(250, 3);
            this.splitter.TabIndex = 23;
            this.splitter.TabStop = false;
            this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter_SplitterMoved);
            // 
            // btnMakeTypical
            // 
            this.btnMakeTypical.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnMakeTypical.Location = new System.Drawing.Point(0, 0);
            this.btnMakeTypical.Name = "btnMakeTypical";
            this.btnMakeTypical.Size = new System.Drawing.Size(124, 24);
            this.btnMakeTypical.TabIndex = 33;
            this.btnMakeTypical.Text = "Make Typical";
            this.btnMakeTypical.UseVisualStyleBackColor = true;
            this.btnMakeTypical.Click += new System.EventHandler(this.btnMakeTypical_Click);
            // 
            // btnPlaceTypical
            // 
            this.btnPlaceTypical.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnPlaceTypical.Location = new System.Drawing.Point(126, 0);
            this.btnPlaceTypical.Name = "btnPlaceTypical";
            this.btnPlaceTypical.Size = new System.Drawing.Size(124, 24);
            this.btnPlaceTypical.TabIndex = 34;
            this.btnPlaceTypical.Text = "Place Typical";
            this.btnPlaceTypical.UseVisualStyleBackColor = true;
            this.btnPlaceTypical.Click += new System.EventHandler(this.btnPlaceTypical_Click);
            // 
            // pnlButtonsAndData
            // 
            this.pnlButtonsAndData.Controls.Add(this.grpBxData);
            this.pnlButtonsAndData.Controls.Add(this.pnlButtons);
            this.pnlButtonsAndData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlButtonsAndData.Location = new System.Drawing.Point(0, 128);
            this.pnlButtonsAndData.Name = "pnlButtonsAndData";
            this.pnlButtonsAndData.Size = new System.Drawing.Size(250, 401);
            this.pnlButtonsAndData.TabIndex = 35;
            // 
            // grpBxData
            // 
            this.grpBxData.Controls.Add(this.pictureBox);
            this.grpBxData.Controls.Add(this.lblEnterpriseValue);
            this.grpBxData.Controls.Add(this.lblDescriptionValue);
            this.grpBxData.Controls.Add(this.lblEnterprise);
            this.grpBxData.Controls.Add(this.lblDescription);
            this.grpBxData.Controls.Add(this.txtbxcatalogNames);
            this.grpBxData.Controls.Add(this.lblcatalogNames);
            this.grpBxData.Controls.Add(this.lblQuantities);
            this.grpBxData.Controls.Add(this.txtbxQuantities);
            this.grpBxData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBxData.Location = new System.Drawing.Point(0, 24);
            this.grpBxData.Name = "grpBxData";
            this.grpBxData.Size = new System.Drawing.Size(250, 377);
            this.grpBxData.TabIndex = 36;
            this.grpBxData.TabStop = false;
            this.grpBxData.Text = "Data about typical selected";
            // 
            // pictureBox
            // 
            this.pictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox.Location = new System.Drawing.Point(3, 198);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(238, 170);
            this.pictureBox.TabIndex = 40;
            this.pictureBox.TabStop = false;
            this.pictureBox.Visible = false;
            // 
            // lblEnterpriseValue
            // 
            this.lblEnterpriseValue.AutoSize = true;
            this.lblEnterpriseValue.Location = new System.Drawing.Point(85, 16);
            this.lblEnterpriseValue.Name = "lblEnterpriseValue";
            this.lblEnterpriseValue.Size = new System.Drawing.Size(33, 13);
            this.lblEnterpriseValue.TabIndex = 36;
            this.lblEnterpriseValue.Text = "value";
            // 
            // lblDescriptionValue
            // 
            this.lblDescriptionValue.AutoSize = true;
            this.lblDescriptionValue.Location = new System.Drawing.Point(85, 34);
            this.lblDescriptionValue.Name = "lblDescriptionValue";
            this.lblDescriptionValue.Size = new System.Drawing.Size(33, 13);
            this.lblDescriptionValue.TabIndex = 37;
            this.lblDescriptionValue.Text = "value";
            // 
            // lblEnterprise
            // 
            this.lblEnterprise.AutoSize = true;
            this.lblEnterprise.Location = new System.Drawing.Point(6, 16);
            this.lblEnterprise.Name = "lblEnterprise";
            this.lblEnterprise.Size = new System.Drawing.Size(57, 13);
            this.lblEnterprise.TabIndex = 32;
            this.lblEnterprise.Text = "Enterprise:";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(6, 34);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(63, 13);
            this.lblDescription.TabIndex = 34;
            this.lblDescription.Text = "Description:";
            // 
            // txtbxcatalogNames
            // 
            this.txtbxcatalogNames.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtbxcatalogNames.Location = new System.Drawing.Point(87, 52);
            this.txtbxcatalogNames.Multiline = true;
            this.txtbxcatalogNames.Name = "txtbxcatalogNames";
            this.txtbxcatalogNames.Size = new System.Drawing.Size(160, 66);
            this.txtbxcatalogNames.TabIndex = 39;
            // 
            // lblcatalogNames
            // 
            this.lblcatalogNames.AutoSize = true;
            this.lblcatalogNames.Location = new System.Drawing.Point(6, 52);
            this.lblcatalogNames.Name = "lblcatalogNames";
            this.lblcatalogNames.Size = new System.Drawing.Size(82, 13);
            this.lblcatalogNames.TabIndex = 33;
            this.lblcatalogNames.Text = "Catalog Names:";
            // 
            // lblQuantities
            // 
            this.lblQuantities.AutoSize = true;
            this.lblQuantities.Location = new System.Drawing.Point(6, 126);
            this.lblQuantities.Name = "lblQuantities";
            this.lblQuantities.Size = new System.Drawing.Size(57, 13);
            this.lblQuantities.TabIndex = 38;
            this.lblQuantities.Text = "Quantities:";
            // 
            // txtbxQuantities
            // 
            this.txtbxQuantities.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtbxQuantities.Location = new System.Drawing.Point(87, 126);
            this.txtbxQuantities.Multiline = true;
            this.txtbxQuantities.Name = "txtbxQuantities";
            this.txtbxQuantities.Size = new System.Drawing.Size(160, 66);
            this.txtbxQuantities.TabIndex = 35;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnMakeTypical);
            this.pnlButtons.Controls.Add(this.btnPlaceTypical);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlButtons.Location = new System.Drawing.Point(0, 0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(250, 24);
            this.pnlButtons.TabIndex = 35;
            // 
            // makeTypicalUserControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlButtonsAndData);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.trVwTypicals);
            this.Name = "makeTypicalUserControl";
            this.Size = new System.Drawing.Size(250, 529);
            this.Load += new System.EventHandler(this.makeTypicalUserControl_Load);
            this.contextMenuFolder.ResumeLayout(false);
            this.contextMenuDwg.ResumeLayout(false);
            this.pnlButtonsAndData.ResumeLayout(false);
            this.grpBxData.ResumeLayout(false);
            this.grpBxData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView trVwTypicals;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.ContextMenuStrip contextMenuFolder;
        private System.Windows.Forms.ToolStripMenuItem makeGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectNewBaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ContextMenuStrip contextMenuDwg;
        private System.Windows.Forms.ToolStripMenuItem makeTypicalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem placeTypicalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editTypicalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateTypicalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem explodeTypicalOnInsertToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem deleteTypicalToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem openFolderToolStripMenuItem;
        private System.Windows.Forms.Splitter splitter;
        private System.Windows.Forms.Button btnMakeTypical;
        private System.Windows.Forms.Button btnPlaceTypical;
        private System.Windows.Forms.Panel pnlButtonsAndData;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.GroupBox grpBxData;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label lblEnterpriseValue;
        private System.Windows.Forms.Label lblDescriptionValue;
        private System.Windows.Forms.Label lblEnterprise;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtbxcatalogNames;
        private System.Windows.Forms.Label lblcatalogNames;
        private System.Windows.Forms.Label lblQuantities;
        private System.Windows.Forms.TextBox txtbxQuantities;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItemFldr;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItemDwg;
    }
}
