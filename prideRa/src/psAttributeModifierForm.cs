/*
 * Lets the user pick one attribute kind of the symbols in PsAttributeModifier.pss and resize the
 * matching attribute text in the active AutoCAD drawing with two sliders. On load, the tree gets
 * one node for each kind that is visible and whose size strings are not "0". Selecting a node
 * copies that kind's stored strings into the text boxes and passes its height and width factor
 * arrays to setGroupBoxes, which turns them into integer slider ranges. Each user slider move then
 * locks the document and, in one transaction, rewrites every attribute whose tag kindTags lists
 * under the selected node's Name, then commits and redraws. The node Name strings tie Load,
 * trVwPsAttributes_AfterSelect and kindTags together, and PsAttributeModifier.pss must be filled
 * before the form loads because every handler reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;

namespace prideRa
{
    /// <summary>
    /// Dialog that lists the visible attribute kinds of the symbols in PsAttributeModifier.pss. It
    /// writes height and width factor changes to the active drawing on every slider move.
    /// </summary>
    public class psAttributeModifierForm : Form
    {
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer;
        /// <summary>
        /// Both Scroll handlers look up the selected node's Name in kindTags on every write, so a
        /// node must be selected before any slider moves.
        /// </summary>
        private TreeView trVwPsAttributes;
        /// <summary>
        /// Works in quarter drawing units: setGroupBoxes multiplies heights by 4 and
        /// trckBrSizer_Scroll divides by 4.0.
        /// </summary>
        private TrackBar trckBrTextHeight;
        private Button btnCancel;
        /// <summary>
        /// Filled from the stored height string on selection, then rewritten with each height that
        /// trckBrSizer_Scroll applies.
        /// </summary>
        private TextBox txtBxTextHeight;
        /// <summary>
        /// Disabled in Load and enabled on the first selection, like the height group.
        /// </summary>
        private GroupBox grpBxTextWidthFactor;
        /// <summary>
        /// Filled from the stored width factor string on selection, then rewritten with each width
        /// factor that trackBar1_Scroll applies.
        /// </summary>
        private TextBox txtBxTextWidthFactor;
        /// <summary>
        /// Works in fortieths: setGroupBoxes multiplies width factors by 40 and trackBar1_Scroll
        /// divides by 40.0.
        /// </summary>
        private TrackBar trckBrTextWidthFactor;
        /// <summary>
        /// Disabled in Load and enabled on the first selection, so the height slider cannot raise
        /// Scroll before a node exists in SelectedNode.
        /// </summary>
        private GroupBox grpBxTextHeight;
        private Button btnApply;

        /// <summary>
        /// The att.ini tags of each kind in the tree, by node Name: the sliders change only the
        /// attributes of the selected kind.
        /// </summary>
        static readonly Dictionary<string, string[]> kindTags = new Dictionary<string, string[]> {
            { "Part Number", psAcCommon.Methods.attDefsPartNum }, { "Part Description", psAcCommon.Methods.attDefsDescrip },
            { "Enterprise Code", psAcCommon.Methods.attDefsEnterpriseCode }, { "Catalog Code", psAcCommon.Methods.attDefsCatalogCode },
            { "Quantity", psAcCommon.Methods.attDefsQty }, { "Options", psAcCommon.Methods.attDefsOptions }, { "Description", psAcCommon.Methods.attDefsDescrip },
            { "Tag 1", psAcCommon.Methods.attDefsTag1 }, { "Tag 2", psAcCommon.Methods.attDefsTag2 }, { "Tag 3", psAcCommon.Methods.attDefsTag3 },
            { "Tag 4", psAcCommon.Methods.attDefsTag4 }, { "Tag 5", psAcCommon.Methods.attDefsTag5 },
            { "iText 1", psAcCommon.Methods.attDefsIText }, { "iText 2", psAcCommon.Methods.attDefsIText2 }, { "iText 3", psAcCommon.Methods.attDefsIText3 },
            { "iText 4", psAcCommon.Methods.attDefsIText4 }, { "iText 5", psAcCommon.Methods.attDefsIText5 }, { "iText 6", psAcCommon.Methods.attDefsIText6 },
            { "Conn 1", psAcCommon.Methods.attDefsConn1 }, { "Conn 2", psAcCommon.Methods.attDefsConn2 },
            { "Conn 3", psAcCommon.Methods.attDefsConn3 }, { "Conn 4", psAcCommon.Methods.attDefsConn4 } };

        /// <summary>
        /// Only builds the controls. The tree is filled later by the Load handler, which reads
        /// PsAttributeModifier.pss when the form loads, not when it is constructed.
        /// </summary>
        public psAttributeModifierForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Standard designer dispose; components holds any designer-created components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. HideSelection is off so the chosen kind stays highlighted while the
        /// sliders have focus. The size limits allow resizing only in width, from 365 to 442, with
        /// the height fixed at 300.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(psAttributeModifierForm));
            splitContainer = new SplitContainer();
            trVwPsAttributes = new TreeView();
            grpBxTextWidthFactor = new GroupBox();
            txtBxTextWidthFactor = new TextBox();
            trckBrTextWidthFactor = new TrackBar();
            grpBxTextHeight = new GroupBox();
            txtBxTextHeight = new TextBox();
            trckBrTextHeight = new TrackBar();
            btnCancel = new Button();
            btnApply = new Button();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            grpBxTextWidthFactor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) trckBrTextWidthFactor).BeginInit();
            grpBxTextHeight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) trckBrTextHeight).BeginInit();
            SuspendLayout();
            // 
            // splitContainer
            // 
            splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainer.Location = new System.Drawing.Point(0, 0);
            splitContainer.Name = "splitContainer";
            splitContainer.Panel1.Controls.Add(trVwPsAttributes);
            splitContainer.Panel1MinSize = 75;
            splitContainer.Panel2.Controls.Add(grpBxTextWidthFactor);
            splitContainer.Panel2.Controls.Add(grpBxTextHeight);
            splitContainer.Panel2MinSize = 75;
            splitContainer.Size = new System.Drawing.Size(426, 212);
            splitContainer.SplitterDistance = 131;
            splitContainer.TabIndex = 35;
            // 
            // trVwPsAttributes
            // 
            trVwPsAttributes.Dock = DockStyle.Fill;
            trVwPsAttributes.HideSelection = false;
            trVwPsAttributes.Location = new System.Drawing.Point(0, 0);
            trVwPsAttributes.Name = "trVwPsAttributes";
            trVwPsAttributes.Size = new System.Drawing.Size(131, 212);
            trVwPsAttributes.TabIndex = 0;
            trVwPsAttributes.AfterSelect += new TreeViewEventHandler(trVwPsAttributes_AfterSelect);
            // 
            // grpBxTextWidthFactor
            // 
            grpBxTextWidthFactor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpBxTextWidthFactor.Controls.Add(txtBxTextWidthFactor);
            grpBxTextWidthFactor.Controls.Add(trckBrTextWidthFactor);
            grpBxTextWidthFactor.Location = new System.Drawing.Point(5, 108);
            grpBxTextWidthFactor.Name = "grpBxTextWidthFactor";
            grpBxTextWidthFactor.Size = new System.Drawing.Size(283, 99);
            grpBxTextWidthFactor.TabIndex = 4;
            grpBxTextWidthFactor.TabStop = false;
            grpBxTextWidthFactor.Text = "Text Width Factor";
            // 
            // txtBxTextWidthFactor
            // 
            txtBxTextWidthFactor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtBxTextWidthFactor.Location = new System.Drawing.Point(10, 19);
            txtBxTextWidthFactor.Name = "txtBxTextWidthFactor";
            txtBxTextWidthFactor.Size = new System.Drawing.Size(264, 20);
            txtBxTextWidthFactor.TabIndex = 1;
            txtBxTextWidthFactor.TextChanged += new EventHandler(txtBxTextWidthFactor_TextChanged);
            // 
            // trckBrTextWidthFactor
            // 
            trckBrTextWidthFactor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            trckBrTextWidthFactor.LargeChange = 1;
            trckBrTextWidthFactor.Location = new System.Drawing.Point(10, 45);
            trckBrTextWidthFactor.Name = "trckBrTextWidthFactor";
            trckBrTextWidthFactor.Size = new System.Drawing.Size(264, 45);
            trckBrTextWidthFactor.TabIndex = 0;
            trckBrTextWidthFactor.Scroll += new EventHandler(trackBar1_Scroll);
            // 
            // grpBxTextHeight
            // 
            grpBxTextHeight.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpBxTextHeight.Controls.Add(txtBxTextHeight);
            grpBxTextHeight.Controls.Add(trckBrTextHeight);
            grpBxTextHeight.Location = new System.Drawing.Point(5, 3);
            grpBxTextHeight.Name = "grpBxTextHeight";
            grpBxTextHeight.Size = new System.Drawing.Size(283, 99);
            grpBxTextHeight.TabIndex = 3;
            grpBxTextHeight.TabStop = false;
            grpBxTextHeight.Text = "Text Height";
            // 
            // txtBxTextHeight
            // 
            txtBxTextHeight.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtBxTextHeight.Location = new System.Drawing.Point(10, 19);
            txtBxTextHeight.Name = "txtBxTextHeight";
            txtBxTextHeight.Size = new System.Drawing.Size(264, 20);
            txtBxTextHeight.TabIndex = 1;
            txtBxTextHeight.TextChanged += new EventHandler(txtBxTextHeight_TextChanged);
            // 
            // trckBrTextHeight
            // 
            trckBrTextHeight.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            trckBrTextHeight.Location = new System.Drawing.Point(10, 45);
            trckBrTextHeight.Name = "trckBrTextHeight";
            trckBrTextHeight.Size = new System.Drawing.Size(264, 45);
            trckBrTextHeight.TabIndex = 0;
            trckBrTextHeight.Scroll += new EventHandler(trckBrSizer_Scroll);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Image = prideRa.Properties.Resources.Cancel;
            btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnCancel.Location = new System.Drawing.Point(12, 218);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(86, 40);
            btnCancel.TabIndex = 37;
            btnCancel.Text = "Reset";
            btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnApply
            // 
            btnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnApply.DialogResult = DialogResult.OK;
            btnApply.Image = prideRa.Properties.Resources.Apply;
            btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnApply.Location = new System.Drawing.Point(328, 218);
            btnApply.Name = "btnApply";
            btnApply.Size = new System.Drawing.Size(86, 40);
            btnApply.TabIndex = 38;
            btnApply.Text = "OK";
            btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += new EventHandler(btnApply_Click);
            // 
            // psAttributeModifierForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(426, 264);
            Controls.Add(btnApply);
            Controls.Add(btnCancel);
            Controls.Add(splitContainer);
            Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(442, 300);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(365, 300);
            Name = "psAttributeModifierForm";
            Text = "Visual Attribute Modifier";
            Load += new EventHandler(psAttributeModifierForm_Load);
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            splitContainer.ResumeLayout(false);
            grpBxTextWidthFactor.ResumeLayout(false);
            grpBxTextWidthFactor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) trckBrTextWidthFactor).EndInit();
            grpBxTextHeight.ResumeLayout(false);
            grpBxTextHeight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) trckBrTextHeight).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Adds one tree node per attribute kind that is visible and whose height and width factor
        /// strings are not "0". A node displays its Text but is matched by its Name in
        /// trVwPsAttributes_AfterSelect, so both methods must use identical Name strings.
        /// </summary>
        private void psAttributeModifierForm_Load(object sender, EventArgs e)
        {
            // The three tests short-circuit, so the height and width strings are read only for
            // visible kinds. They are compared as strings, so only the exact text "0" hides a
            // kind; a value written as "0.0" still gets a node.
            if (!PsAttributeModifier.pss.arePartNumbersInvisible()
                && PsAttributeModifier.pss.getPartNumbersHeightStringValue() != "0"
                && PsAttributeModifier.pss.getPartNumbersWidthFactorStringValue() != "0")
            {
                // The constructor argument is the Text shown in the tree. The Name set next is
                // what AfterSelect and kindTags match on, and a Name that is not a kindTags key
                // makes the dictionary lookup throw KeyNotFoundException as soon as a slider
                // moves.
                var aTreeNode = new TreeNode("partNumber");
                aTreeNode.Name = "Part Number";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            // Part Description uses the same description getters as the Description node further
            // down, so the two nodes appear together or not at all. kindTags maps both to
            // attDefsDescrip, so either node resizes the same attributes.
            if (!PsAttributeModifier.pss.areDescriptionsInvisible()
                && PsAttributeModifier.pss.getDescriptionsHeightStringValue() != "0"
                && PsAttributeModifier.pss.getDescriptionsWidthFactorStringValue() != "0")
            {
                var aTreeNode = new TreeNode("partDescription");
                aTreeNode.Name = "Part Description";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areEnterpriseCodesInvisible()
                && PsAttributeModifier.pss.getEnterpriseCodesHeightStringValue() != "0"
                && PsAttributeModifier.pss.getEnterpriseCodesWidthFactorStringValue() != "0")
            {
                var aTreeNode = new TreeNode("enterpriseCode");
                aTreeNode.Name = "Enterprise Code";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areCatalogCodesInvisible()
                && PsAttributeModifier.pss.getCatalogCodesHeightStringValue() != "0"
                && PsAttributeModifier.pss.getCatalogCodesWidthFactorStringValue() != "0")
            {
                var aTreeNode = new TreeNode("catalogCode");
                aTreeNode.Name = "Catalog Code";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areQuantitiesInvisible()
                && PsAttributeModifier.pss.getQuantitiesHeightStringValue() != "0"
                && PsAttributeModifier.pss.getQuantitiesWidthFactorStringValue() != "0")
            {
                var aTreeNode = new TreeNode("quantity");
                aTreeNode.Name = "Quantity";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areOptionsInvisible()
                && PsAttributeModifier.pss.getOptionsHeightStringValue() != "0"
                && PsAttributeModifier.pss.getOptionsWidthFactorStringValue() != "0")
            {
                var aTreeNode = new TreeNode("options");
                aTreeNode.Name = "Options";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            // Repeats the Part Description test exactly, so a drawing that shows one of these two
            // nodes shows both.
            if (!PsAttributeModifier.pss.areDescriptionsInvisible()
                && PsAttributeModifier.pss.getDescriptionsHeightStringValue() != "0"
                && PsAttributeModifier.pss.getDescriptionsWidthFactorStringValue() != "0")
            {
                var aTreeNode = new TreeNode("description");
                aTreeNode.Name = "Description";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            // Tags 1 to 5, iText 1 to 6 and Conn 1 to 4 follow the same pattern, each with its own
            // getters. Nodes are added in this fixed order, which is the order the tree lists them
            // in.
            if (!PsAttributeModifier.pss.areTag1sInvisible()
                && PsAttributeModifier.pss.getTag1sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getTag1sWidthFactorStringValue() != "0")
            {
                var aTreeNode = new TreeNode("tag1");
                aTreeNode.Name = "Tag 1";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areTag2sInvisible()
                && PsAttributeModifier.pss.getTag2sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getTag2sWidthFactorStringValue() != "0")
            {
                var aTreeNode = new TreeNode("tag2");
                aTreeNode.Name = "Tag 2";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areTag3sInvisible()
                && PsAttributeModifier.pss.getTag3sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getTag3sWidthFactorStringValue() != "0")
            {
                var aTreeNode = new TreeNode("tag3");
                aTreeNode.Name = "Tag 3";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areTag4sInvisible()
                && PsAttributeModifier.pss.getTag4sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getTag4sWidthFactorStringValue() != "0")
            {
                var aTreeNode = new TreeNode("tag4");
                aTreeNode.Name = "Tag 4";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areTag5sInvisible()
                && PsAttributeModifier.pss.getTag5sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getTag5sWidthFactorStringValue() != "0")
            {
                TreeNode aTreeNode = new TreeNode("tag5");
                aTreeNode.Name = "Tag 5";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }


            // The Name "iText 1" maps to attDefsIText in kindTags, while iText 2 to 6 map to the
            // numbered arrays.
            if (!PsAttributeModifier.pss.areIText1sInvisible()
                && PsAttributeModifier.pss.getIText1sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getIText1sWidthFactorStringValue() != "0")
            {
                TreeNode aTreeNode = new TreeNode("iText1");
                aTreeNode.Name = "iText 1";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areIText2sInvisible()
                && PsAttributeModifier.pss.getIText2sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getIText2sWidthFactorStringValue() != "0")
            {
                TreeNode aTreeNode = new TreeNode("iText2");
                aTreeNode.Name = "iText 2";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areIText3sInvisible()
                && PsAttributeModifier.pss.getIText3sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getIText3sWidthFactorStringValue() != "0")
            {
                TreeNode aTreeNode = new TreeNode("iText3");
                aTreeNode.Name = "iText 3";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areIText4sInvisible()
                && PsAttributeModifier.pss.getIText4sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getIText4sWidthFactorStringValue() != "0")
            {
                TreeNode aTreeNode = new TreeNode("iText4");
                aTreeNode.Name = "iText 4";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areIText5sInvisible()
                && PsAttributeModifier.pss.getIText5sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getIText5sWidthFactorStringValue() != "0")
            {
                TreeNode aTreeNode = new TreeNode("iText5");
                aTreeNode.Name = "iText 5";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areIText6sInvisible()
                && PsAttributeModifier.pss.getIText6sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getIText6sWidthFactorStringValue() != "0")
            {
                TreeNode aTreeNode = new TreeNode("iText6");
                aTreeNode.Name = "iText 6";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }


            // The Conn nodes are added last. A new kind needs a block here, a branch in
            // AfterSelect and a kindTags entry, all using the same Name string.
            if (!PsAttributeModifier.pss.areConn1sInvisible()
                && PsAttributeModifier.pss.getConn1sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getConn1sWidthFactorStringValue() != "0")
            {
                TreeNode aTreeNode = new TreeNode("conn1");
                aTreeNode.Name = "Conn 1";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areConn2sInvisible()
                && PsAttributeModifier.pss.getConn2sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getConn2sWidthFactorStringValue() != "0")
            {
                TreeNode aTreeNode = new TreeNode("conn2");
                aTreeNode.Name = "Conn 2";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areConn3sInvisible()
                && PsAttributeModifier.pss.getConn3sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getConn3sWidthFactorStringValue() != "0")
            {
                TreeNode aTreeNode = new TreeNode("conn3");
                aTreeNode.Name = "Conn 3";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            if (!PsAttributeModifier.pss.areConn4sInvisible()
                && PsAttributeModifier.pss.getConn4sHeightStringValue() != "0"
                && PsAttributeModifier.pss.getConn4sWidthFactorStringValue() != "0")
            {
                TreeNode aTreeNode = new TreeNode("conn4");
                aTreeNode.Name = "Conn 4";
                trVwPsAttributes.Nodes.Add(aTreeNode);
            }

            // These stay disabled until a kind is selected, because only AfterSelect sets the
            // slider ranges.
            grpBxTextHeight.Enabled = false;
            grpBxTextWidthFactor.Enabled = false;
        }

        /// <summary>
        /// Every slider move has already been committed to the drawing, so closing here reverts
        /// nothing, whatever the button's label; it only reports Cancel. Esc also lands here, since
        /// the form's CancelButton is this button.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel.DialogResult is already Cancel, which gives this result on a modal form
            // anyway. Close also shuts a form shown modelessly, where setting DialogResult alone
            // does not close it.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Reports OK to the caller; the changes were already written while the sliders moved.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Same pattern as btnCancel_Click: the designer's DialogResult.OK on btnApply already
            // gives this result modally, and Close covers the modeless case.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Fills the text boxes and slider ranges from PsAttributeModifier.pss for the chosen kind,
        /// matched by node Name. A Name with no branch still enables the group boxes but leaves the
        /// previous values in place.
        /// </summary>
        private void trVwPsAttributes_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nothing disables the groups again after this, so they stay enabled for the rest of
            // the form's life.
            grpBxTextHeight.Enabled = true;
            grpBxTextWidthFactor.Enabled = true;

            // Text boxes are filled before setGroupBoxes, so they show the stored strings even if
            // the slider setup rounds the value.
            if (e.Node.Name == "Part Number")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getPartNumbersHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getPartNumbersWidthFactorStringValue();
                // setGroupBoxes sets Minimum, Maximum and Value in code. TrackBar raises Scroll
                // only for user mouse or keyboard moves, so selecting a node updates the sliders
                // without writing anything to the drawing.
                setGroupBoxes(PsAttributeModifier.pss.getPartNumbersHeights(),
                              PsAttributeModifier.pss.getPartNumbersWidthFactors());
            }
            else if (e.Node.Name == "Part Description")
            {
                // Reads the description getters, the same ones the Description branch uses, so
                // both nodes load identical strings and ranges.
                txtBxTextHeight.Text = PsAttributeModifier.pss.getDescriptionsHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getDescriptionsWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getDescriptionsHeights(),
                              PsAttributeModifier.pss.getDescriptionsWidthFactors());
            }
            else if (e.Node.Name == "Enterprise Code")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getEnterpriseCodesHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getEnterpriseCodesWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getEnterpriseCodesHeights(),
                              PsAttributeModifier.pss.getEnterpriseCodesWidthFactors());
            }
            else if (e.Node.Name == "Catalog Code")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getCatalogCodesHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getCatalogCodesWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getCatalogCodesHeights(),
                              PsAttributeModifier.pss.getCatalogCodesWidthFactors());
            }
            else if (e.Node.Name == "Quantity")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getQuantitiesHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getQuantitiesWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getQuantitiesHeights(),
                              PsAttributeModifier.pss.getQuantitiesWidthFactors());
            }
            else if (e.Node.Name == "Options")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getOptionsHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getOptionsWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getOptionsHeights(),
                              PsAttributeModifier.pss.getOptionsWidthFactors());
            }
            else if (e.Node.Name == "Description")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getDescriptionsHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getDescriptionsWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getDescriptionsHeights(),
                              PsAttributeModifier.pss.getDescriptionsWidthFactors());
            }
            else if (e.Node.Name == "Tag 1")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getTag1sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getTag1sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getTag1sHeights(),
                              PsAttributeModifier.pss.getTag1sWidthFactors());
            }
            else if (e.Node.Name == "Tag 2")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getTag2sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getTag2sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getTag2sHeights(),
                              PsAttributeModifier.pss.getTag2sWidthFactors());
            }
            else if (e.Node.Name == "Tag 3")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getTag3sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getTag3sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getTag3sHeights(),
                              PsAttributeModifier.pss.getTag3sWidthFactors());
            }
            else if (e.Node.Name == "Tag 4")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getTag4sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getTag4sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getTag4sHeights(),
                              PsAttributeModifier.pss.getTag4sWidthFactors());
            }
            else if (e.Node.Name == "Tag 5")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getTag5sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getTag5sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getTag5sHeights(),
                              PsAttributeModifier.pss.getTag5sWidthFactors());
            }
            else if (e.Node.Name == "iText 1")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getIText1sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getIText1sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getIText1sHeights(),
                              PsAttributeModifier.pss.getIText1sWidthFactors());
            }
            else if (e.Node.Name == "iText 2")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getIText2sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getIText2sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getIText2sHeights(),
                              PsAttributeModifier.pss.getIText2sWidthFactors());
            }
            else if (e.Node.Name == "iText 3")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getIText3sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getIText3sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getIText3sHeights(),
                              PsAttributeModifier.pss.getIText3sWidthFactors());
            }
            else if (e.Node.Name == "iText 4")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getIText4sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getIText4sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getIText4sHeights(),
                              PsAttributeModifier.pss.getIText4sWidthFactors());
            }
            else if (e.Node.Name == "iText 5")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getIText5sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getIText5sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getIText5sHeights(),
                              PsAttributeModifier.pss.getIText5sWidthFactors());
            }
            else if (e.Node.Name == "iText 6")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getIText6sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getIText6sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getIText6sHeights(),
                              PsAttributeModifier.pss.getIText6sWidthFactors());
            }
            else if (e.Node.Name == "Conn 1")
            {
                // Each branch must read the same getters that Load tested for that Name. Otherwise
                // the sliders would start from another kind's sizes while writing to this kind's
                // tags.
                txtBxTextHeight.Text = PsAttributeModifier.pss.getConn1sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getConn1sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getConn1sHeights(),
                              PsAttributeModifier.pss.getConn1sWidthFactors());
            }
            else if (e.Node.Name == "Conn 2")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getConn2sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getConn2sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getConn2sHeights(),
                              PsAttributeModifier.pss.getConn2sWidthFactors());
            }
            else if (e.Node.Name == "Conn 3")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getConn3sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getConn3sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getConn3sHeights(),
                              PsAttributeModifier.pss.getConn3sWidthFactors());
            }
            else if (e.Node.Name == "Conn 4")
            {
                txtBxTextHeight.Text = PsAttributeModifier.pss.getConn4sHeightStringValue();
                txtBxTextWidthFactor.Text = PsAttributeModifier.pss.getConn4sWidthFactorStringValue();
                setGroupBoxes(PsAttributeModifier.pss.getConn4sHeights(),
                              PsAttributeModifier.pss.getConn4sWidthFactors());
            }
        }

        /// <summary>
        /// Each array needs at least three entries. The first and third bound the range and the
        /// second sets the slider position. When all three are equal, the height slider works in
        /// quarter units from zero to double the value.
        /// </summary>
        private void setGroupBoxes(double[] textHeights, double[] textWidthFactors)
        {
            // Scratch value for the two non-equal branches only; the equal branches never read it.
            double maxDelta;

            // Example: heights {2.5, 2.5, 2.5} give Maximum 20 and Value 10. trckBrSizer_Scroll
            // divides by 4, so a slider at 7 writes height 1.75.
            if (textHeights[0] == textHeights[1] && textHeights[0] == textHeights[2])
            {
                // In the equal case the range starts at zero. Convert.ToInt16 throws
                // OverflowException above 32767, which the Maximum line reaches from a height of
                // 4096 upward (4096 × 8 = 32768).
                trckBrTextHeight.Minimum = 0;
                // Convert.ToInt16 rounds to the nearest integer, with halves going to even. A
                // height of 2.6 becomes 10.4, then 10, and reads back as 2.5.
                trckBrTextHeight.Maximum = Convert.ToInt16(textHeights[1] * 4 * 2);
                // Keyboard steps: PageUp and PageDown move 2 quarter units (0.5 in height), arrow
                // keys move 1 (0.25).
                trckBrTextHeight.LargeChange = 2;
                trckBrTextHeight.SmallChange = 1;
                // Minimum and Maximum are set before Value, so Value is checked against the new
                // range and not against the previous kind's range.
                trckBrTextHeight.Value = Convert.ToInt16(textHeights[1] * 4);
            }
            else
            {
                // Here too the slider works in quarter units. The range is widened on both sides
                // by the gap between the first and second entries. Example: {2, 3, 5} gives
                // Minimum 4, Maximum 24 and Value 12.
                maxDelta = (textHeights[1] - textHeights[0]);
                // This branch leaves LargeChange and SmallChange alone, so they keep the last
                // equal-case settings or the designer's. If the second entry is below the first,
                // maxDelta is negative and the range narrows instead of widening.
                trckBrTextHeight.Minimum = Convert.ToInt16((textHeights[0] - maxDelta) * 4);
                trckBrTextHeight.Maximum = Convert.ToInt16((textHeights[2] + maxDelta) * 4);
                trckBrTextHeight.Value = Convert.ToInt16(textHeights[1] * 4);
            }

            // Decided separately from the height branch, so one kind can use the fixed width range
            // while its heights use the widened range, or the reverse.
            if (textWidthFactors[0] == textWidthFactors[1] && textWidthFactors[0] == textWidthFactors[2])
            {
                // With the divisor of 40 in trackBar1_Scroll, the range 4 to 44 covers width
                // factors 0.1 to 1.1 in steps of 0.025.
                trckBrTextWidthFactor.Minimum = 4;
                trckBrTextWidthFactor.Maximum = 44;
                // In width factor terms, PageUp and PageDown step by 0.05 (2/40) and the arrow
                // keys by 0.025 (1/40).
                trckBrTextWidthFactor.LargeChange = 2;
                trckBrTextWidthFactor.SmallChange = 1;
                // In fortieths, as trackBar1_Scroll reads it back: 1.0 becomes 40. TrackBar.Value
                // must lie between Minimum and Maximum or the setter throws.
                trckBrTextWidthFactor.Value = Convert.ToInt16(textWidthFactors[1] * 40);
            }
            else
            {
                // Same widening as for heights, in fortieths.
                maxDelta = textWidthFactors[1] - textWidthFactors[0];
                // Example: {0.8, 1.0, 1.2} gives maxDelta 0.2, Minimum 24, Maximum 56 and Value
                // 40, which covers factors 0.6 to 1.4.
                trckBrTextWidthFactor.Minimum = Convert.ToInt16((textWidthFactors[0] - maxDelta) * 40);
                trckBrTextWidthFactor.Maximum = Convert.ToInt16((textWidthFactors[2] + maxDelta) * 40);
                trckBrTextWidthFactor.Value = Convert.ToInt16(textWidthFactors[1] * 40);
            }
        }

        /// <summary>
        /// Applies the height slider to the visible attributes of the kind selected in the tree, on
        /// every symbol in PsAttributeModifier.pss, and commits at once. Each Scroll event is its own transaction,
        /// so every step while dragging is written to the drawing.
        /// </summary>
        private void trckBrSizer_Scroll(object sender, EventArgs e)
        {
            // The ids in pss are opened through this document's transaction manager, so they must
            // belong to the drawing that is active when the slider moves.
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

            // Writing to the database from a form event needs the document lock. The using blocks
            // dispose in reverse order, so the transaction ends before the lock is released.
            using (Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = doc.LockDocument())
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                // Each item's id must refer to a block reference, or the cast throws an
                // InvalidCastException.
                for (int i = 0; i < PsAttributeModifier.pss.Count; i++)
                {
                    // pss is read by index from 0 to Count - 1. Each item supplies the object id
                    // of one symbol's block reference.
                    psAcCommon.psSymbolHIW e1 = PsAttributeModifier.pss.Item(i);
                    // Opened for read so that only the attributes actually changed get upgraded to
                    // write; the reference itself is upgraded to flag its redraw.
                    var er = (BlockReference) tr.GetObject(e1.id, OpenMode.ForRead);
                    if (er != null)
                    {
                        for (int j = 0; j < er.AttributeCollection.Count; j++)
                        {
                            // The tag test below looks up kindTags with
                            // trVwPsAttributes.SelectedNode.Name, so it needs a selected node
                            // whose Name is a key. The tag match uses string equality through LINQ
                            // Contains, so it is case-sensitive.
                            var attRef =
                                (AttributeReference) tr.GetObject(er.AttributeCollection[j], OpenMode.ForRead);
                            // A slider value of zero is never written, so a height of 0 cannot be
                            // set here. Invisible attributes are left untouched.
                            if (attRef != null && !attRef.Invisible && trckBrTextHeight.Value > 0 && kindTags[trVwPsAttributes.SelectedNode.Name].Contains(attRef.Tag))
                            {
                                // Only attributes that pass the filter are upgraded. The others
                                // stay open for read and are not marked as changed.
                                attRef.UpgradeOpen();
                                // Converts quarter units back to drawing units, e.g. 9 gives 2.25.
                                attRef.Height = trckBrTextHeight.Value/4.0;
                                // Runs once per changed attribute, so the box ends up showing the
                                // last height written.
                                txtBxTextHeight.Text = attRef.Height.ToString();
                                // Together with UpdateScreen after the commit, this makes the
                                // drawing redraw while the slider is still being dragged.
                                attRef.RecordGraphicsModified(true);
                            }
                        }
                    }
                    // Every reference in pss is upgraded and flagged, even one with no matching
                    // attribute, so each symbol is redrawn on each Scroll event.
                    er.UpgradeOpen();
                    er.RecordGraphicsModified(true);
                }

                // Without the commit, disposing the transaction aborts every change made in the
                // loop.
                tr.Commit();
                // Runs after the commit while the document lock is still held, so the screen shows
                // the heights just written.
                doc.Editor.UpdateScreen();
            }
        }

        /// <summary>
        /// Width factor counterpart of trckBrSizer_Scroll. It uses the same locking and per-event
        /// commit, and likewise skips invisible attributes and a zero slider value.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            // Same sequence as trckBrSizer_Scroll: active document, document lock, then one
            // transaction for all symbols.
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

            using (Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = doc.LockDocument())
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                for (int i = 0; i < PsAttributeModifier.pss.Count; i++)
                {
                    psAcCommon.psSymbolHIW e1 = PsAttributeModifier.pss.Item(i);
                    // Same cast rule as in the height handler: every id in pss must refer to a
                    // block reference.
                    var er = (BlockReference) tr.GetObject(e1.id, OpenMode.ForRead);
                    if (er != null)
                    {
                        for (int j = 0; j < er.AttributeCollection.Count; j++)
                        {
                            var attRef =
                                (AttributeReference) tr.GetObject(er.AttributeCollection[j], OpenMode.ForRead);
                            // Same filter as for heights, tested against the width slider. A zero
                            // value can arise only from the widened branch of setGroupBoxes,
                            // because the fixed range starts at 4.
                            if (attRef != null && !attRef.Invisible && trckBrTextWidthFactor.Value > 0 && kindTags[trVwPsAttributes.SelectedNode.Name].Contains(attRef.Tag))
                            {
                                attRef.UpgradeOpen();
                                // Slider units are fortieths, e.g. 30 gives a width factor of
                                // 0.75.
                                attRef.WidthFactor = trckBrTextWidthFactor.Value/40.0;
                                // Runs once per changed attribute, so the box shows the last width
                                // factor written.
                                txtBxTextWidthFactor.Text = attRef.WidthFactor.ToString();
                                // Flags the attribute so that the UpdateScreen call after the
                                // commit redraws it.
                                attRef.RecordGraphicsModified(true);
                            }
                        }
                    }
                    // As in the height handler, each reference is opened for write and flagged
                    // whether or not any of its attributes matched.
                    er.UpgradeOpen();
                    er.RecordGraphicsModified(true);
                }

                // Commits the width changes for all symbols together. Disposing the transaction
                // without this commit would discard them.
                tr.Commit();
                // Redraws while the using block still holds the document lock.
                doc.Editor.UpdateScreen();
            }
        }

        private void txtBxTextHeight_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtBxTextWidthFactor_TextChanged(object sender, EventArgs e)
        {
        }
    }
}
