/*
 * Loads the saved wall-drawing settings from static Wall fields into the dialog's controls, and on
 * Draw writes the user's choices back to those fields and stores them under Wall.regFolder.
 * Thickness is the involved part. loadWallWidths lists remembered widths ahead of standard sizes
 * and adds a suffix label to each standard size. saveWallWidths strips those labels, drops the
 * standard sizes and saves the chosen width first. Each save helper updates the Wall field before
 * calling saveLast, so the shared static state and the stored values match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Common;
using aCommon;
using psAcCommon;
using psCommon;
using prideRa.Properties;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.GraphicsInterface;

namespace prideRa
{
    /// <summary>
    /// The caller gets DialogResult.OK only from a validated Draw click. Cancel, the Escape key and
    /// closing the window leave the stored settings unchanged.
    /// </summary>
    public class WallForm : Form
    {
        //vars
        private Label lblWidth;
        private ComboBox cmbbxWidth;
        private Label lblHeight;
        private ComboBox cmbbxHeight;
        private RadioButton rdBtnJustifyLeft;
        private RadioButton rdBtnJustifyRight;
        private RadioButton rdBtnJustifyCenter;
        private GroupBox grpBxJustify;
        private RadioButton rdBtnEndCapNone;
        private RadioButton rdBtnEndCapStart;
        private RadioButton rdBtnEndCapEnd;
        private RadioButton rdBtnEndCapBoth;
        private RadioButton rdBtnEndCapAuto;
        private GroupBox grpBxEndCaps;
        private CheckBox chkbxBreak;
        private Button btnCancel;
        private Button btnApply;
        private GroupBox grpBxIntersections;
        private TrackBar trkBrPickSize;
        private Label lblAdjacentWallLocatorRadius;
        /// <summary>
        /// Hidden and without a Click handler; its DialogResult of Cancel would close a modal
        /// showing as cancelled if it were made visible.
        /// </summary>
        private Button grphbtnPickHeader;
        private Button button1;
        private System.ComponentModel.IContainer components = null;
        //variables
        private bool apply = false;
        //constructor(s)
        public WallForm()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not when called from
            // finalization.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WallForm));
            this.lblWidth = new Label();
            this.cmbbxWidth = new ComboBox();
            this.lblHeight = new Label();
            this.cmbbxHeight = new ComboBox();
            this.rdBtnJustifyLeft = new RadioButton();
            this.rdBtnJustifyRight = new RadioButton();
            this.rdBtnJustifyCenter = new RadioButton();
            this.grpBxJustify = new GroupBox();
            this.rdBtnEndCapNone = new RadioButton();
            this.rdBtnEndCapStart = new RadioButton();
            this.rdBtnEndCapEnd = new RadioButton();
            this.rdBtnEndCapBoth = new RadioButton();
            this.rdBtnEndCapAuto = new RadioButton();
            this.grpBxEndCaps = new GroupBox();
            this.chkbxBreak = new CheckBox();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.grpBxIntersections = new GroupBox();
            this.lblAdjacentWallLocatorRadius = new Label();
            this.trkBrPickSize = new TrackBar();
            this.grphbtnPickHeader = new Button();
            this.button1 = new Button();
            this.grpBxJustify.SuspendLayout();
            this.grpBxEndCaps.SuspendLayout();
            this.grpBxIntersections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrPickSize)).BeginInit();
            this.SuspendLayout();
            //lblWidth
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(7, 17);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(80, 13);
            this.lblWidth.TabIndex = 0;
            this.lblWidth.Text = "Wall Thickness";
            //cmbbxWidth
            this.cmbbxWidth.FormattingEnabled = true;
            this.cmbbxWidth.Location = new System.Drawing.Point(93, 12);
            this.cmbbxWidth.Name = "cmbbxWidth";
            this.cmbbxWidth.Size = new System.Drawing.Size(131, 21);
            this.cmbbxWidth.TabIndex = 0;
            //lblHeight
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(7, 44);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(62, 13);
            this.lblHeight.TabIndex = 2;
            this.lblHeight.Text = "Wall Height";
            //cmbbxHeight
            this.cmbbxHeight.FormattingEnabled = true;
            this.cmbbxHeight.Location = new System.Drawing.Point(93, 39);
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new System.Drawing.Size(131, 21);
            this.cmbbxHeight.TabIndex = 1;
            //rdBtnJustifyLeft
            this.rdBtnJustifyLeft.AutoSize = true;
            this.rdBtnJustifyLeft.Location = new System.Drawing.Point(6, 19);
            this.rdBtnJustifyLeft.Name = "rdBtnJustifyLeft";
            this.rdBtnJustifyLeft.Size = new System.Drawing.Size(43, 17);
            this.rdBtnJustifyLeft.TabIndex = 0;
            this.rdBtnJustifyLeft.TabStop = true;
            this.rdBtnJustifyLeft.Text = "Left";
            this.rdBtnJustifyLeft.UseVisualStyleBackColor = true;
            //rdBtnJustifyRight
            this.rdBtnJustifyRight.AutoSize = true;
            this.rdBtnJustifyRight.Location = new System.Drawing.Point(6, 65);
            this.rdBtnJustifyRight.Name = "rdBtnJustifyRight";
            this.rdBtnJustifyRight.Size = new System.Drawing.Size(50, 17);
            this.rdBtnJustifyRight.TabIndex = 1;
            this.rdBtnJustifyRight.TabStop = true;
            this.rdBtnJustifyRight.Text = "Right";
            this.rdBtnJustifyRight.UseVisualStyleBackColor = true;
            //rdBtnJustifyCenter
            this.rdBtnJustifyCenter.AutoSize = true;
            this.rdBtnJustifyCenter.Location = new System.Drawing.Point(6, 42);
            this.rdBtnJustifyCenter.Name = "rdBtnJustifyCenter";
            this.rdBtnJustifyCenter.Size = new System.Drawing.Size(56, 17);
            this.rdBtnJustifyCenter.TabIndex = 2;
            this.rdBtnJustifyCenter.TabStop = true;
            this.rdBtnJustifyCenter.Text = "Center";
            this.rdBtnJustifyCenter.UseVisualStyleBackColor = true;
            //grpBxJustify
            this.grpBxJustify.Controls.Add(this.rdBtnJustifyCenter);
            this.grpBxJustify.Controls.Add(this.rdBtnJustifyRight);
            this.grpBxJustify.Controls.Add(this.rdBtnJustifyLeft);
            this.grpBxJustify.Location = new System.Drawing.Point(10, 66);
            this.grpBxJustify.Name = "grpBxJustify";
            this.grpBxJustify.Size = new System.Drawing.Size(105, 136);
            this.grpBxJustify.TabIndex = 4;
            this.grpBxJustify.TabStop = false;
            this.grpBxJustify.Text = "Justify";
            //rdBtnEndCapNone
            this.rdBtnEndCapNone.AutoSize = true;
            this.rdBtnEndCapNone.Location = new System.Drawing.Point(6, 19);
            this.rdBtnEndCapNone.Name = "rdBtnEndCapNone";
            this.rdBtnEndCapNone.Size = new System.Drawing.Size(51, 17);
            this.rdBtnEndCapNone.TabIndex = 0;
            this.rdBtnEndCapNone.TabStop = true;
            this.rdBtnEndCapNone.Text = "None";
            this.rdBtnEndCapNone.UseVisualStyleBackColor = true;
            //rdBtnEndCapStart
            this.rdBtnEndCapStart.AutoSize = true;
            this.rdBtnEndCapStart.Location = new System.Drawing.Point(6, 42);
            this.rdBtnEndCapStart.Name = "rdBtnEndCapStart";
            this.rdBtnEndCapStart.Size = new System.Drawing.Size(47, 17);
            this.rdBtnEndCapStart.TabIndex = 1;
            this.rdBtnEndCapStart.TabStop = true;
            this.rdBtnEndCapStart.Text = "Start";
            this.rdBtnEndCapStart.UseVisualStyleBackColor = true;
            //rdBtnEndCapEnd
            this.rdBtnEndCapEnd.AutoSize = true;
            this.rdBtnEndCapEnd.Location = new System.Drawing.Point(6, 65);
            this.rdBtnEndCapEnd.Name = "rdBtnEndCapEnd";
            this.rdBtnEndCapEnd.Size = new System.Drawing.Size(44, 17);
            this.rdBtnEndCapEnd.TabIndex = 2;
            this.rdBtnEndCapEnd.TabStop = true;
            this.rdBtnEndCapEnd.Text = "End";
            this.rdBtnEndCapEnd.UseVisualStyleBackColor = true;
            //rdBtnEndCapBoth
            this.rdBtnEndCapBoth.AutoSize = true;
            this.rdBtnEndCapBoth.Location = new System.Drawing.Point(6, 88);
            this.rdBtnEndCapBoth.Name = "rdBtnEndCapBoth";
            this.rdBtnEndCapBoth.Size = new System.Drawing.Size(47, 17);
            this.rdBtnEndCapBoth.TabIndex = 3;
            this.rdBtnEndCapBoth.TabStop = true;
            this.rdBtnEndCapBoth.Text = "Both";
            this.rdBtnEndCapBoth.UseVisualStyleBackColor = true;
            //rdBtnEndCapAuto
            this.rdBtnEndCapAuto.AutoSize = true;
            this.rdBtnEndCapAuto.Location = new System.Drawing.Point(6, 111);
            this.rdBtnEndCapAuto.Name = "rdBtnEndCapAuto";
            this.rdBtnEndCapAuto.Size = new System.Drawing.Size(47, 17);
            this.rdBtnEndCapAuto.TabIndex = 4;
            this.rdBtnEndCapAuto.TabStop = true;
            this.rdBtnEndCapAuto.Text = "Auto";
            this.rdBtnEndCapAuto.UseVisualStyleBackColor = true;
            //grpBxEndCaps
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapAuto);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapBoth);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapEnd);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapStart);
            this.grpBxEndCaps.Controls.Add(this.rdBtnEndCapNone);
            this.grpBxEndCaps.Location = new System.Drawing.Point(119, 66);
            this.grpBxEndCaps.Name = "grpBxEndCaps";
            this.grpBxEndCaps.Size = new System.Drawing.Size(105, 136);
            this.grpBxEndCaps.TabIndex = 5;
            this.grpBxEndCaps.TabStop = false;
            this.grpBxEndCaps.Text = "End Caps";
            //chkbxBreak
            this.chkbxBreak.AutoSize = true;
            this.chkbxBreak.Location = new System.Drawing.Point(6, 0);
            this.chkbxBreak.Name = "chkbxBreak";
            this.chkbxBreak.Size = new System.Drawing.Size(158, 17);
            this.chkbxBreak.TabIndex = 3;
            this.chkbxBreak.Text = "Break Walls at Intersections";
            this.chkbxBreak.UseVisualStyleBackColor = true;
            this.chkbxBreak.CheckedChanged += new EventHandler(this.chkbxBreak_CheckedChanged);
            //btnApply
            this.btnApply.Image = Resources.Apply;
            this.btnApply.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(138, 303);
            this.btnApply.Margin = new Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "Draw";
            this.btnApply.TextAlign = ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            //btnCancel
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = Resources.Cancel;
            this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(10, 303);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //grpBxIntersections
            this.grpBxIntersections.Controls.Add(this.lblAdjacentWallLocatorRadius);
            this.grpBxIntersections.Controls.Add(this.trkBrPickSize);
            this.grpBxIntersections.Controls.Add(this.chkbxBreak);
            this.grpBxIntersections.Location = new System.Drawing.Point(10, 208);
            this.grpBxIntersections.Name = "grpBxIntersections";
            this.grpBxIntersections.Size = new System.Drawing.Size(214, 89);
            this.grpBxIntersections.TabIndex = 39;
            this.grpBxIntersections.TabStop = false;
            this.grpBxIntersections.Text = "groupBox1";
            //lblAdjacentWallLocatorRadius
            this.lblAdjacentWallLocatorRadius.AutoSize = true;
            this.lblAdjacentWallLocatorRadius.Location = new System.Drawing.Point(6, 22);
            this.lblAdjacentWallLocatorRadius.Name = "lblAdjacentWallLocatorRadius";
            this.lblAdjacentWallLocatorRadius.Size = new System.Drawing.Size(136, 13);
            this.lblAdjacentWallLocatorRadius.TabIndex = 40;
            this.lblAdjacentWallLocatorRadius.Text = "Adjacent wall locator radius";
            //trkBrPickSize
            this.trkBrPickSize.Location = new System.Drawing.Point(6, 38);
            this.trkBrPickSize.Name = "trkBrPickSize";
            this.trkBrPickSize.Size = new System.Drawing.Size(202, 45);
            this.trkBrPickSize.TabIndex = 4;
            //grphbtnPickHeader
            this.grphbtnPickHeader.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.grphbtnPickHeader.Image = Resources.getDistance;
            this.grphbtnPickHeader.ImageAlign = ContentAlignment.MiddleLeft;
            this.grphbtnPickHeader.Location = new System.Drawing.Point(198, 11);
            this.grphbtnPickHeader.Name = "grphbtnPickHeader";
            this.grphbtnPickHeader.Size = new System.Drawing.Size(24, 24);
            this.grphbtnPickHeader.TabIndex = 40;
            this.grphbtnPickHeader.TextAlign = ContentAlignment.MiddleRight;
            this.grphbtnPickHeader.UseVisualStyleBackColor = true;
            this.grphbtnPickHeader.Visible = false;
            //button1
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Image = Resources.getDistance;
            this.button1.ImageAlign = ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(198, 38);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 24);
            this.button1.TabIndex = 41;
            this.button1.TextAlign = ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            //WallForm
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(236, 354);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.grphbtnPickHeader);
            this.Controls.Add(this.grpBxIntersections);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpBxEndCaps);
            this.Controls.Add(this.grpBxJustify);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.cmbbxWidth);
            this.Controls.Add(this.lblWidth);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(252, 390);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(252, 390);
            this.Name = "WallForm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Draw Walls";
            this.Load += new EventHandler(this.WallForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.WallForm_FormClosed);
            this.grpBxJustify.ResumeLayout(false);
            this.grpBxJustify.PerformLayout();
            this.grpBxEndCaps.ResumeLayout(false);
            this.grpBxEndCaps.PerformLayout();
            this.grpBxIntersections.ResumeLayout(false);
            this.grpBxIntersections.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrPickSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        //load
        private void WallForm_Load(object sender, EventArgs e)
        {
            loadWallWidths();
            // Heights are filled by a shared helper that reads from the same folder the widths and
            // other settings are saved to.
            Methods.loadWallHeights(Wall.regFolder, cmbbxHeight, null);
            loadWallJusification();
            loadWallEndCaps();
            loadBreakAtIntersections();
            // Replaces the designer title with the shared command title.
            this.Text = Commands.psDrawWallsTitle;
        }
        //load settings
        private void loadWallWidths()
        {
            // Each remembered string is parsed with the current culture, matching how
            // saveWallWidths writes them; a non-numeric entry throws here and stops the load.
            double[] wallWidthsAsDoubles = new double[Wall.prevWallWidthValuesAsStrings.Length];
            for (int i = 0; i < Wall.prevWallWidthValuesAsStrings.Length; i++)
                wallWidthsAsDoubles[i] = Convert.ToDouble(Wall.prevWallWidthValuesAsStrings[i]);
            // Previously used widths go first, so the last applied width is item 0 and becomes the
            // default selection.
            double[] temp = new double[0];
            for (int i = 0; i < wallWidthsAsDoubles.Length; i++)
            {
                temp = (double[])Common.Methods.ResizeArray(temp, temp.Length + 1);
                temp[temp.Length - 1] = wallWidthsAsDoubles[i];
            }
            // Standard sizes are appended only when not already present, so a remembered width
            // that equals a standard size is listed once, in its remembered position.
            for (int i = 0; i < Wall.defaultWallWidths.Length; i++)
                if (!temp.Contains(Wall.defaultWallWidths[i]))
                {
                    // Example: remembered 5.5 and 3.5 with defaults 3.5 and 7.5 yield 5.5, 3.5,
                    // 7.5.
                    temp = (double[])Common.Methods.ResizeArray(temp, temp.Length + 1);
                    temp[temp.Length - 1] = Wall.defaultWallWidths[i];
                }
            string[] newWidths = new string[temp.Length];
            for (int i = 0; i < temp.Length; i++)
            {
                // The Contains checks below use exact double equality, so a width that differs
                // from a standard size by any fraction gets no label.
                string x = temp[i].ToDistance();
                // The label suffix marks a standard size; removeWallWidthSuffix strips these same
                // suffixes again, so the labels and the checks here must stay paired.
                if (Wall.halfInchDrywall.Contains(temp[i]))
                    x += Wall.halfInchDrywallLabel;
                else if (Wall.fiveEighthDrywall.Contains(temp[i]))
                    x += Wall.fiveEighthDrywallLabel;
                else if (Wall.fourInchBlock.Contains(temp[i]))
                    x += Wall.fourInchBlockLabel;
                else if (Wall.sixInchBlock.Contains(temp[i]))
                    x += Wall.sixInchBlockLabel;
                else if (Wall.eightInchBlock.Contains(temp[i]))
                    x += Wall.eightInchBlockLabel;
                newWidths[i] = x;
            }
            // Items are strings, so later code parses them back through removeWallWidthSuffix
            // rather than reading stored numbers.
            cmbbxWidth.Items.AddRange(newWidths);
            // Throws if the list is empty, so at least one saved or default width is expected.
            cmbbxWidth.SelectedIndex = 0;
        }
        private void loadWallJusification()
        {
            // Stored codes are 1 center, 2 left, anything else right; saveWallJusification writes
            // the same codes and the two must agree.
            switch (Wall.wallJustification)
            {
                case 1: rdBtnJustifyCenter.Checked = true; break;
                case 2: rdBtnJustifyLeft.Checked = true; break;
                // Code 0, which saveWallJusification writes for right, lands here through the
                // default case.
                default: rdBtnJustifyRight.Checked = true; break;
            }
        }
        private void loadWallEndCaps()
        {
            // Stored codes are 0 none, 1 start, 2 end, 3 both, 4 auto; any unknown value falls
            // back to none. saveWallEndCaps writes the same codes.
            switch (Wall.wallEndCap)
            {
                case 1: rdBtnEndCapStart.Checked = true; break;
                case 2: rdBtnEndCapEnd.Checked = true; break;
                case 3: rdBtnEndCapBoth.Checked = true; break;
                case 4: rdBtnEndCapAuto.Checked = true; break;
                default: rdBtnEndCapNone.Checked = true; break;
            }
        }
        private void loadBreakAtIntersections()
        {
            // Assigning Checked raises CheckedChanged when the value changes, which sets the
            // enabled state of the radius controls.
            chkbxBreak.Checked = Wall.wallIntersections;
            // TrackBar.Value throws when the saved pick size lies outside the bar's Minimum and
            // Maximum.
            trkBrPickSize.Value = Wall.wallPickSize;
        }
        //events
        private void chkbxBreak_CheckedChanged(object sender, EventArgs e)
        {
            // The radius slider is disabled without breaking, but its value is still saved on
            // Draw.
            if (chkbxBreak.Checked)
            {
                lblAdjacentWallLocatorRadius.Enabled = true;
                trkBrPickSize.Enabled = true;
            }
            else
            {
                lblAdjacentWallLocatorRadius.Enabled = false;
                trkBrPickSize.Enabled = false;
            }
        }
        /// <summary>
        /// This runs after the form has already closed, and apply is true only on the Draw path.
        /// </summary>
        private void WallForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Close is called again only when the dialog was not applied.
            if (!apply)
                this.Close();
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Reached through the button or the Enter key, because btnApply is the AcceptButton.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Nothing is saved and the form stays open when the typed thickness fails validation.
            if (Methods.validateValue(cmbbxWidth.Text, "wall thickness"))
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                // Set before Close so FormClosed sees the dialog as applied.
                apply = true;
                // The saves run before Close, so code that runs after the dialog returns sees the
                // updated Wall fields.
                saveWallWidths();
                Methods.saveWallHeights(Wall.regFolder, cmbbxHeight);
                saveWallJusification();
                saveWallEndCaps();
                saveBreakAtIntersections();
                this.Close();
            }
        }
        //methods
        private double getUserWallWidth(string y)
        {
            // Returns -1 for any standard size so that only custom widths are remembered. Example:
            // a labelled standard item strips to its size, matches a set and gives -1, while an
            // unlabelled custom width gives its own value.
            y = removeWallWidthSuffix(y);
            double doubleVal;
            doubleVal = y.DistanceStringTo();
            if (Wall.halfInchDrywall.Contains(doubleVal) ||
                Wall.fiveEighthDrywall.Contains(doubleVal) ||
                Wall.fourInchBlock.Contains(doubleVal) ||
                Wall.sixInchBlock.Contains(doubleVal) ||
                Wall.eightInchBlock.Contains(doubleVal)) return -1;
            else
                return doubleVal;
        }
        /// <summary>
        /// Strips one standard-size label so the remaining text parses as a distance; text without
        /// a label is returned unchanged.
        /// </summary>
        public static string removeWallWidthSuffix(string y)
        {
            // At most one label is removed, tested in this order, so a label that ends with
            // another label would need to come first.
            if (y.EndsWith(Wall.halfInchDrywallLabel)) y = y.Substring(0, y.Length - Wall.halfInchDrywallLabel.Length);
            else if (y.EndsWith(Wall.fiveEighthDrywallLabel)) y = y.Substring(0, y.Length - Wall.fiveEighthDrywallLabel.Length);
            else if (y.EndsWith(Wall.fourInchBlockLabel)) y = y.Substring(0, y.Length - Wall.fourInchBlockLabel.Length);
            else if (y.EndsWith(Wall.sixInchBlockLabel)) y = y.Substring(0, y.Length - Wall.sixInchBlockLabel.Length);
            else if (y.EndsWith(Wall.eightInchBlockLabel)) y = y.Substring(0, y.Length - Wall.eightInchBlockLabel.Length);
            return y;
        }
        //save settings
        private void saveBreakAtIntersections()
        {
            // The Wall fields are set first so the current session uses the new values even before
            // they are read back from storage.
            Wall.wallIntersections = chkbxBreak.Checked;
            Wall.wallPickSize = trkBrPickSize.Value;
            // The key is the control's Name, and the boolean is stored as the text 1 or 0.
            Common.Methods.saveLast(Wall.regFolder, chkbxBreak.Name, Wall.wallIntersections ? "1" : "0");
            Common.Methods.saveLast(Wall.regFolder, trkBrPickSize.Name, Wall.wallPickSize.ToString());
        }
        private void saveWallJusification()
        {
            // Right is stored as 0, and loadWallJusification reads it back through its default
            // case.
            if (rdBtnJustifyLeft.Checked)
                Wall.wallJustification = 2;
            else if (rdBtnJustifyCenter.Checked)
                Wall.wallJustification = 1;
            else
                Wall.wallJustification = 0;
            // A fixed key is used here rather than a control name because the choice spans several
            // radio buttons.
            Common.Methods.saveLast(Wall.regFolder, "rdBtnJustify", Wall.wallJustification.ToString());
        }
        private void saveWallEndCaps()
        {
            // Auto is the fallback when no other button is checked, so it is stored as 4.
            if (rdBtnEndCapNone.Checked)
                Wall.wallEndCap = 0;
            else if (rdBtnEndCapStart.Checked)
                Wall.wallEndCap = 1;
            else if (rdBtnEndCapEnd.Checked)
                Wall.wallEndCap = 2;
            else if (rdBtnEndCapBoth.Checked)
                Wall.wallEndCap = 3;
            else
                Wall.wallEndCap = 4;
            Common.Methods.saveLast(Wall.regFolder, "rdBtnEndCaps", Wall.wallEndCap.ToString());
        }
        private void saveWallWidths()
        {
            double widthD;
            string widthS;
            // The list being saved starts with the chosen width, then adds the custom widths from
            // the list, so the current choice comes first on the next load.
            double[] newWidths = new double[0];
            // Text picked from the list can carry a standard-size label, which must be removed
            // before it parses.
            widthS = cmbbxWidth.Text;
            widthS = removeWallWidthSuffix(widthS);
            widthD = widthS.DistanceStringTo();
            // A width of zero or less is neither applied nor remembered.
            if (widthD > 0)
            {
                // The applied width is changed only by a positive parse, so otherwise the earlier
                // width stays in effect.
                Wall.wallWidth = widthD;
                newWidths = (double[])Common.Methods.ResizeArray(newWidths, newWidths.Length + 1);
                newWidths[newWidths.Length - 1] = widthD;
            }
            // The chosen custom width is also one of the items, so it can be stored twice;
            // loadWallWidths keeps both copies.
            for (int i = 0; i < cmbbxWidth.Items.Count; i++)
            {
                // Example: choosing custom 5 with items 5, a labelled standard size and 3 saves 5,
                // 5, 3, with the standard size left out.
                widthS = cmbbxWidth.Items[i].ToString();
                widthD = getUserWallWidth(widthS);
                if (widthD > 0)
                {
                    newWidths = (double[])Common.Methods.ResizeArray(newWidths, newWidths.Length + 1);
                    newWidths[newWidths.Length - 1] = widthD;
                }
            }
            string[] widths = new string[newWidths.Length];
            for (int i = 0; i < newWidths.Length; i++)
                widths[i] = newWidths[i].ToString();
            // Nothing is written when no positive width was found, so the earlier saved list stays
            // as it was.
            if (widths != null && widths.Count() > 0)
                Common.Methods.saveLast05(Wall.regFolder, cmbbxWidth.Name, widths[0], widths);
        }
    }
}
