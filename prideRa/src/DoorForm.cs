/*
 * Dialog that collects the settings for drawing a door or a plain opening and hands them to the
 * drawing code through static fields of OpeningDraw. The constructor fills the controls from
 * values kept under the per-user registry key regFolder, falling back to built-in defaults. Radio
 * and checkbox change events enable or disable the dependent controls. Draw validates the typed
 * sizes, copies each choice to OpeningDraw and writes it back to the registry, then closes;
 * closing any other way sets OpeningDraw.doorHeight and doorWidth to 0. The readers for door mode,
 * swing angle and double doors parse exactly the strings their writers store.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using System.Data;
using System.Drawing;
using System.ComponentModel;

namespace prideRa
{
    /// <summary>
    /// Modal-style settings form; its results live in OpeningDraw's static fields, not in form
    /// properties, so they stay readable after the form is closed and disposed.
    /// </summary>
    public class DoorForm : System.Windows.Forms.Form
    {

        #region Private Variables 
        private System.Windows.Forms.PictureBox picbx045;
        private System.Windows.Forms.RadioButton optbtnDrawOpening;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cmbbxHeight;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.RadioButton optbtnDrawDoor;
        private System.Windows.Forms.GroupBox frmDoorProperties;
        private System.Windows.Forms.GroupBox frmDoorSwing;
        private System.Windows.Forms.PictureBox picbx090;
        private System.Windows.Forms.RadioButton optbtn170;
        private System.Windows.Forms.RadioButton optbtn90;
        private System.Windows.Forms.RadioButton optbtn45;
        private System.Windows.Forms.PictureBox picbx170;
        private System.Windows.Forms.CheckBox chkbxDrawDoubleDoors;
        private System.Windows.Forms.GroupBox frmJambDimensions;
        private System.Windows.Forms.ComboBox cmbbxJambDepth;
        private System.Windows.Forms.Label lblJambDepth;
        private System.Windows.Forms.ComboBox cmbbxJambWidth;
        private System.Windows.Forms.Label lblJambWidth;
        private System.Windows.Forms.CheckBox chkbxDrawJambs;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.ComboBox cmbbxWidth;
        #endregion


        /// <summary>
        /// Set only after validation passes in btnApply_Click; DoorForm_FormClosed reads it to tell
        /// a successful Draw from Cancel or the window's close box.
        /// </summary>
        private bool apply = false;
        public DoorForm()
        {

            // Must run before the loaders below, because they write into controls that
            // InitializeComponent creates.
            InitializeComponent();

            #region Load Form Values 
            loadDoorHeigths();
            loadDoorWidths();
            loadJambWidths();
            loadJambDepths();
            // Setting the radio buttons here fires their CheckedChanged handlers, which run
            // manageWhatToDrawStatus, so group enablement and swing icons match the restored mode.
            setOpeningOrDoor();
            setDoorOpeningAngle();
            setDrawDoubleDoors();
            Methods.setDrawJambs(regFolder, chkbxDrawJambs, this.cmbbxJambWidth, this.cmbbxJambDepth);
            #endregion 
            // Replaces the designer caption "Place Door" with the command's title.
            this.Text = Commands.psDrawDoorsTitle;

        }

        #region UI Functionality
        private void optbtnDrawOpening_CheckedChanged(object sender, System.EventArgs e)
        {
            manageWhatToDrawStatus();
        }
        private void optbtnDrawDoor_CheckedChanged(object sender, System.EventArgs e)
        {
            manageWhatToDrawStatus();
        }
        private void chkbxDrawJambs_CheckedChanged(object sender, System.EventArgs e)
        {
            manageDrawJambsStatus();
        }

        #endregion


        private void btnApply_Click(object sender, System.EventArgs e)
        {
            // The && chain stops at the first invalid field, so only one complaint is raised per
            // click; door height is not checked here.
            if (Methods.validateValue(this.cmbbxWidth.Text, "door width") &&
                Methods.validateValue(this.cmbbxJambWidth.Text, "jamb width") &&
                Methods.validateValue (this.cmbbxJambDepth.Text, "jamb depth"))
            {
                // Set before saving and closing, so the FormClosed handler does not zero the
                // values just stored.
                apply = true;
                #region Gravar parâmetros no Registro 

                saveDoorHeights();             
                saveDoorWidths();              
                saveOpeningOrDoor();
                saveDoorOpeningAngle();
                saveDrawDoubleDoors();
                // Must come before saveJambWidths and saveJambDepths, which read
                // OpeningDraw.drawJambs to decide whether to keep the jamb sizes or set them to 0.
                OpeningDraw.drawJambs = Methods.saveDrawJambs(this.chkbxDrawJambs, OpeningDraw.drawJambs, regFolder);
                saveJambWidths();
                saveJambDepths();

                #endregion

                Close();
            }

        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs for every close, including the one after Draw; only when apply is still false are
        /// the shared door height and width set to 0.
        /// </summary>
        private void DoorForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (!apply)
            {
                Close();
                OpeningDraw.doorHeight = 0;
                OpeningDraw.doorWidth = 0;
            }
        }

        #region Métodos de Registro
        private void loadDoorHeigths()
        {
            Methods.loadLastFive(regFolder, this.cmbbxHeight, OpeningDraw.defaultDoorHeigths);
        }
        private void loadDoorWidths()
        {
            Methods.loadLastFive(regFolder, this.cmbbxWidth, OpeningDraw.defaultDoorWidths);
        }
        /// <summary>
        /// Restores the Draw Door / Draw Opening choice. A missing value makes GetValue return null
        /// and ToString throw, and a non-boolean string makes Convert.ToBoolean throw; both are
        /// caught and fall through to the default, Draw Door. Example: stored "false" checks Draw
        /// Opening and returns.
        /// </summary>
        private void setOpeningOrDoor()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder);
            if (regKey != null)
            {
                try
                {
                    bool b = Convert.ToBoolean( regKey.GetValue("optbtnDrawDoor").ToString());
                    if (b)
                    {
                        this.optbtnDrawOpening.Checked = false;
                        this.optbtnDrawDoor.Checked = true;
                    }
                    else
                    {
                        this.optbtnDrawOpening.Checked = true;
                        this.optbtnDrawDoor.Checked = false;
                    }
                    // Returning here skips the default below, which would otherwise overwrite the
                    // restored choice.
                    return;

                }
                catch
                {

                }
            }
            this.optbtnDrawOpening.Checked = false;
            this.optbtnDrawDoor.Checked = true;
        }
        /// <summary>
        /// Only the exact strings "090" and "170" select a non-default swing; "045", any other text
        /// or a missing value ends at the 45-degree default below.
        /// </summary>
        private void setDoorOpeningAngle()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder);
            if (regKey != null)
            {
                try
                {
                    string s = regKey.GetValue("optbtnDoorOpeningAngle").ToString();
                    if (s == "090")
                    {
                        this.optbtn45.Checked = false;
                        this.optbtn90.Checked = true;
                        this.optbtn170.Checked = false;
                        return;
                    }
                    else if (s == "170")
                    {
                        this.optbtn45.Checked = false;
                        this.optbtn90.Checked = false;
                        this.optbtn170.Checked = true;
                        return;
                    }
                }
                catch
                {

                }
            }
            this.optbtn45.Checked = true;
            this.optbtn90.Checked = false;
            this.optbtn170.Checked = false;
        }
        /// <summary>
        /// Only a stored value that parses to true checks the box; false, missing or unparsable
        /// values all leave it unchecked.
        /// </summary>
        private void setDrawDoubleDoors()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder);
            if (regKey != null)
            {
                try
                {
                    bool b = Convert.ToBoolean(regKey.GetValue("chkbxDrawDoubleDoors").ToString());
                    if (b)
                    {
                        this.chkbxDrawDoubleDoors.Checked = true;
                        return;
                    }
                }
                catch
                {

                }
            }
            this.chkbxDrawDoubleDoors.Checked = false;
        }
        /// <summary>
        /// Reads the jamb checkbox state from the value named "chkbxDrawJambs", defaulting to
        /// unchecked the same way setDrawDoubleDoors does.
        /// </summary>
        private void setDrawJambs()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder);
            if (regKey != null)
            {
                try
                {
                    bool b = Convert.ToBoolean(regKey.GetValue("chkbxDrawJambs").ToString());
                    if (b)
                    {
                        this.chkbxDrawJambs.Checked = true;
                        return;
                    }
                }
                catch
                {

                }
            }
            this.chkbxDrawJambs.Checked = false;
        }
        private void loadJambWidths()
        {
            Methods.loadLastFive(regFolder, this.cmbbxJambWidth, JambClass.defaultJambWidths);
        }
        private void loadJambDepths()
        {
            Methods.loadLastFiveWithWallWidth(regFolder, this.cmbbxJambDepth, JambClass.defaultJambDepths);
        }
        private void saveDoorHeights()
        {
            OpeningDraw.doorHeight = Methods.saveLastFive(this.cmbbxHeight, OpeningDraw.defaultDoorHeigths, regFolder);
        }
        private void saveDoorWidths()
        {
            OpeningDraw.doorWidth = Methods.saveLastFive(this.cmbbxWidth, OpeningDraw.defaultDoorWidths, regFolder);
        }
        /// <summary>
        /// With jambs off, the combo text is neither parsed nor added to the stored history, and
        /// the width passed on is 0.
        /// </summary>
        private void saveJambWidths()
        {
            if (OpeningDraw.drawJambs)
                OpeningDraw.jambWidth = Methods.saveLastFive(this.cmbbxJambWidth, JambClass.defaultJambWidths, regFolder);
            else
                OpeningDraw.jambWidth = 0;
        }
        /// <summary>
        /// Same rule as saveJambWidths, but for depth, using the wall-width variant of the history
        /// helper.
        /// </summary>
        private void saveJambDepths()
        {
            if (OpeningDraw.drawJambs)
                OpeningDraw.jambDepth = Methods.saveLastFiveWithWallWidth(this.cmbbxJambDepth, JambClass.defaultJambDepths, regFolder);
            else
                OpeningDraw.jambDepth = 0;
        }

        /// <summary>
        /// Copies the mode to OpeningDraw.drawDoor and stores it as "true" or "false", which
        /// Convert.ToBoolean in setOpeningOrDoor reads back.
        /// </summary>
        private void saveOpeningOrDoor()
        {
            if (this.optbtnDrawDoor.Checked)
                OpeningDraw.drawDoor = true;
            else
                OpeningDraw.drawDoor = false;

            // Opened writable; CreateSubKey covers the first run, when the key does not exist yet.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder,true);
            if (regKey == null)
                regKey = Registry.CurrentUser.CreateSubKey(regFolder);
            if (regKey != null)
            {
                Common.Methods.deleteRegistrySubKeys(regKey, "optbtnDrawDoor");
                regKey.SetValue("optbtnDrawDoor", OpeningDraw.drawDoor == true ? "true" : "false");
            }
        }
        /// <summary>
        /// Encodes the swing as a three-character string, e.g. 90 degrees becomes "090", the same
        /// form setDoorOpeningAngle compares against. Whenever neither 45 nor 90 is checked the
        /// result is "170".
        /// </summary>
        private void saveDoorOpeningAngle()
        {
            string s;
            if (this.optbtn45.Checked)
                s = "045";
            else if (this.optbtn90.Checked)
                s = "090";
            else
                s = "170";
            OpeningDraw.doorOpenAngle = s;
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (regKey == null)
                regKey = Registry.CurrentUser.CreateSubKey(regFolder);
            if (regKey != null)
            {
                regKey.SetValue("optbtnDoorOpeningAngle", s);
            }
        }
        /// <summary>
        /// Copies the double-door choice to OpeningDraw.drawDoubleDoors and stores it as "true" or
        /// "false" for setDrawDoubleDoors.
        /// </summary>
        private void saveDrawDoubleDoors()
        {
            if (this.chkbxDrawDoubleDoors.Checked)
                OpeningDraw.drawDoubleDoors = true;
            else
                OpeningDraw.drawDoubleDoors = false;
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (regKey == null)
                regKey = Registry.CurrentUser.CreateSubKey(regFolder);
            if (regKey != null)
            {
                Common.Methods.deleteRegistrySubKeys(regKey, "chkbxDrawDoubleDoors");
                regKey.SetValue("chkbxDrawDoubleDoors", OpeningDraw.drawDoubleDoors == true ? "true" : "false");
            }
        }
        /// <summary>
        /// Copies the jamb checkbox to OpeningDraw.drawJambs and stores it under the value name
        /// "doorDrawJambs".
        /// </summary>
        private void saveDrawJambs()
        {
            if (this.chkbxDrawJambs.Checked)
                OpeningDraw.drawJambs = true;
            else
                OpeningDraw.drawJambs = false;
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (regKey == null)
                regKey = Registry.CurrentUser.CreateSubKey(regFolder);
            if (regKey != null)
            {
                Common.Methods.deleteRegistrySubKeys(regKey, "doorDrawJambs");
                regKey.SetValue("doorDrawJambs", OpeningDraw.drawJambs == true ? "true" : "false");
            }
        }
        #endregion

        /// <summary>
        /// Draw Opening disables both the door-properties and jamb groups, and every call replaces
        /// all three swing pictures with fresh bitmaps converted from the icon resources: the dr0xx
        /// set for a door, the dr0xxg set otherwise.
        /// </summary>
        private void manageWhatToDrawStatus()
        {
            if (this.optbtnDrawDoor.Checked)
            {
                this.frmDoorProperties.Enabled = true;
                this.frmJambDimensions.Enabled = true;
                this.picbx045.Image = prideRa.Properties.Resources.dr045.ToBitmap();
                this.picbx090.Image = prideRa.Properties.Resources.dr090.ToBitmap();
                this.picbx170.Image = prideRa.Properties.Resources.dr170.ToBitmap();
            }
            else
            {
                this.frmDoorProperties.Enabled = false;
                this.frmJambDimensions.Enabled = false;
                this.picbx045.Image = prideRa.Properties.Resources.dr045g.ToBitmap();
                this.picbx090.Image = prideRa.Properties.Resources.dr090g.ToBitmap();
                this.picbx170.Image = prideRa.Properties.Resources.dr170g.ToBitmap();
            }
        }
        /// <summary>
        /// Toggles only the jamb size labels and combos; the checkbox itself stays usable. While
        /// frmJambDimensions is disabled by Draw Opening, its children stay disabled whatever this
        /// sets.
        /// </summary>
        private void manageDrawJambsStatus()
        {
            if (this.chkbxDrawJambs.Checked)
            {
                this.lblJambWidth.Enabled = true;
                this.cmbbxJambWidth.Enabled = true;
                this.lblJambDepth.Enabled = true;
                this.cmbbxJambDepth.Enabled = true;
            }
            else
            {
                this.lblJambWidth.Enabled = false;
                this.cmbbxJambWidth.Enabled = false;
                this.lblJambDepth.Enabled = false;
                this.cmbbxJambDepth.Enabled = false;
            }
        }
        #region Registry

        /// <summary>
        /// Static, so it is built once from the company and command names before any form exists;
        /// e.g. it yields Software\&lt;companyName&gt;\&lt;softwareName&gt; under
        /// HKEY_CURRENT_USER, shared by every load and save here.
        /// </summary>
        public static string regFolder = string.Format(@"Software\{0}\{1}", psCommon.Methods.companyName, Commands.psDrawDoorsSoftwareName);

        #endregion

        #region Private Code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases designer-created components only on an explicit dispose, then lets the base
        /// form free its controls.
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
        /// Builds and lays out the controls and wires the handlers: CheckedChanged for both mode
        /// radios and the jamb checkbox, Click for Draw and Cancel, and FormClosed. The three swing
        /// radios share frmDoorSwing, so only one can be checked; the two mode radios sit directly
        /// on the form and exclude each other. Equal minimum and maximum sizes fix the window at
        /// 219 by 437.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoorForm));
            this.picbx045 = new System.Windows.Forms.PictureBox();
            this.optbtnDrawOpening = new System.Windows.Forms.RadioButton();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cmbbxHeight = new System.Windows.Forms.ComboBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.optbtnDrawDoor = new System.Windows.Forms.RadioButton();
            this.frmDoorProperties = new System.Windows.Forms.GroupBox();
            this.chkbxDrawDoubleDoors = new System.Windows.Forms.CheckBox();
            this.frmDoorSwing = new System.Windows.Forms.GroupBox();
            this.optbtn170 = new System.Windows.Forms.RadioButton();
            this.optbtn90 = new System.Windows.Forms.RadioButton();
            this.optbtn45 = new System.Windows.Forms.RadioButton();
            this.picbx170 = new System.Windows.Forms.PictureBox();
            this.picbx090 = new System.Windows.Forms.PictureBox();
            this.frmJambDimensions = new System.Windows.Forms.GroupBox();
            this.cmbbxJambDepth = new System.Windows.Forms.ComboBox();
            this.lblJambDepth = new System.Windows.Forms.Label();
            this.cmbbxJambWidth = new System.Windows.Forms.ComboBox();
            this.lblJambWidth = new System.Windows.Forms.Label();
            this.chkbxDrawJambs = new System.Windows.Forms.CheckBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.cmbbxWidth = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.picbx045)).BeginInit();
            this.frmDoorProperties.SuspendLayout();
            this.frmDoorSwing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbx170)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx090)).BeginInit();
            this.frmJambDimensions.SuspendLayout();
            this.SuspendLayout();
            // 
            // picbx045
            // 
            this.picbx045.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picbx045.Image = ((System.Drawing.Image)(resources.GetObject("picbx045.Image")));
            this.picbx045.Location = new System.Drawing.Point(6, 19);
            this.picbx045.Name = "picbx045";
            this.picbx045.Size = new System.Drawing.Size(37, 24);
            this.picbx045.TabIndex = 85;
            this.picbx045.TabStop = false;
            // 
            // optbtnDrawOpening
            // 
            this.optbtnDrawOpening.AutoSize = true;
            this.optbtnDrawOpening.Location = new System.Drawing.Point(12, 62);
            this.optbtnDrawOpening.Name = "optbtnDrawOpening";
            this.optbtnDrawOpening.Size = new System.Drawing.Size(93, 17);
            this.optbtnDrawOpening.TabIndex = 2;
            this.optbtnDrawOpening.TabStop = true;
            this.optbtnDrawOpening.Text = "Draw Opening";
            this.optbtnDrawOpening.UseVisualStyleBackColor = true;
            this.optbtnDrawOpening.CheckedChanged += new System.EventHandler(this.optbtnDrawOpening_CheckedChanged);
            // 
            // btnApply
            // 
            this.btnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApply.Location = new System.Drawing.Point(101, 345);
            this.btnApply.Margin = new System.Windows.Forms.Padding(0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 40);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "Draw";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(12, 345);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 40);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cmbbxHeight
            // 
            this.cmbbxHeight.FormattingEnabled = true;
            this.cmbbxHeight.Location = new System.Drawing.Point(79, 9);
            this.cmbbxHeight.Name = "cmbbxHeight";
            this.cmbbxHeight.Size = new System.Drawing.Size(116, 21);
            this.cmbbxHeight.TabIndex = 0;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(12, 12);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(64, 13);
            this.lblHeight.TabIndex = 78;
            this.lblHeight.Text = "Door Height";
            // 
            // optbtnDrawDoor
            // 
            this.optbtnDrawDoor.AutoSize = true;
            this.optbtnDrawDoor.Location = new System.Drawing.Point(12, 85);
            this.optbtnDrawDoor.Name = "optbtnDrawDoor";
            this.optbtnDrawDoor.Size = new System.Drawing.Size(136, 17);
            this.optbtnDrawDoor.TabIndex = 3;
            this.optbtnDrawDoor.TabStop = true;
            this.optbtnDrawDoor.Text = "Draw Door (and Jambs)";
            this.optbtnDrawDoor.UseVisualStyleBackColor = true;
            this.optbtnDrawDoor.CheckedChanged += new System.EventHandler(this.optbtnDrawDoor_CheckedChanged);
            // 
            // frmDoorProperties
            // 
            this.frmDoorProperties.Controls.Add(this.chkbxDrawDoubleDoors);
            this.frmDoorProperties.Controls.Add(this.frmDoorSwing);
            this.frmDoorProperties.Location = new System.Drawing.Point(12, 108);
            this.frmDoorProperties.Name = "frmDoorProperties";
            this.frmDoorProperties.Size = new System.Drawing.Size(175, 158);
            this.frmDoorProperties.TabIndex = 95;
            this.frmDoorProperties.TabStop = false;
            this.frmDoorProperties.Text = "Door Properties";
            // 
            // chkbxDrawDoubleDoors
            // 
            this.chkbxDrawDoubleDoors.AutoSize = true;
            this.chkbxDrawDoubleDoors.Location = new System.Drawing.Point(6, 135);
            this.chkbxDrawDoubleDoors.Name = "chkbxDrawDoubleDoors";
            this.chkbxDrawDoubleDoors.Size = new System.Drawing.Size(157, 17);
            this.chkbxDrawDoubleDoors.TabIndex = 0;
            this.chkbxDrawDoubleDoors.Text = "Draw Double Doors (on/off)";
            this.chkbxDrawDoubleDoors.UseVisualStyleBackColor = true;
            // 
            // frmDoorSwing
            // 
            this.frmDoorSwing.Controls.Add(this.optbtn170);
            this.frmDoorSwing.Controls.Add(this.optbtn90);
            this.frmDoorSwing.Controls.Add(this.optbtn45);
            this.frmDoorSwing.Controls.Add(this.picbx170);
            this.frmDoorSwing.Controls.Add(this.picbx090);
            this.frmDoorSwing.Controls.Add(this.picbx045);
            this.frmDoorSwing.Location = new System.Drawing.Point(6, 19);
            this.frmDoorSwing.Name = "frmDoorSwing";
            this.frmDoorSwing.Size = new System.Drawing.Size(163, 110);
            this.frmDoorSwing.TabIndex = 96;
            this.frmDoorSwing.TabStop = false;
            this.frmDoorSwing.Text = "Door Swing";
            // 
            // optbtn170
            // 
            this.optbtn170.AutoSize = true;
            this.optbtn170.Location = new System.Drawing.Point(48, 84);
            this.optbtn170.Name = "optbtn170";
            this.optbtn170.Size = new System.Drawing.Size(84, 17);
            this.optbtn170.TabIndex = 2;
            this.optbtn170.TabStop = true;
            this.optbtn170.Text = "Open to 170";
            this.optbtn170.UseVisualStyleBackColor = true;
            // 
            // optbtn90
            // 
            this.optbtn90.AutoSize = true;
            this.optbtn90.Location = new System.Drawing.Point(48, 54);
            this.optbtn90.Name = "optbtn90";
            this.optbtn90.Size = new System.Drawing.Size(78, 17);
            this.optbtn90.TabIndex = 1;
            this.optbtn90.TabStop = true;
            this.optbtn90.Text = "Open to 90";
            this.optbtn90.UseVisualStyleBackColor = true;
            // 
            // optbtn45
            // 
            this.optbtn45.AutoSize = true;
            this.optbtn45.Location = new System.Drawing.Point(49, 24);
            this.optbtn45.Name = "optbtn45";
            this.optbtn45.Size = new System.Drawing.Size(78, 17);
            this.optbtn45.TabIndex = 0;
            this.optbtn45.TabStop = true;
            this.optbtn45.Text = "Open to 45";
            this.optbtn45.UseVisualStyleBackColor = true;
            // 
            // picbx170
            // 
            this.picbx170.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picbx170.Image = ((System.Drawing.Image)(resources.GetObject("picbx170.Image")));
            this.picbx170.Location = new System.Drawing.Point(6, 79);
            this.picbx170.Name = "picbx170";
            this.picbx170.Size = new System.Drawing.Size(37, 24);
            this.picbx170.TabIndex = 87;
            this.picbx170.TabStop = false;
            // 
            // picbx090
            // 
            this.picbx090.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picbx090.Image = ((System.Drawing.Image)(resources.GetObject("picbx090.Image")));
            this.picbx090.Location = new System.Drawing.Point(6, 49);
            this.picbx090.Name = "picbx090";
            this.picbx090.Size = new System.Drawing.Size(37, 24);
            this.picbx090.TabIndex = 86;
            this.picbx090.TabStop = false;
            // 
            // frmJambDimensions
            // 
            this.frmJambDimensions.Controls.Add(this.cmbbxJambDepth);
            this.frmJambDimensions.Controls.Add(this.lblJambDepth);
            this.frmJambDimensions.Controls.Add(this.cmbbxJambWidth);
            this.frmJambDimensions.Controls.Add(this.lblJambWidth);
            this.frmJambDimensions.Controls.Add(this.chkbxDrawJambs);
            this.frmJambDimensions.Location = new System.Drawing.Point(12, 272);
            this.frmJambDimensions.Name = "frmJambDimensions";
            this.frmJambDimensions.Size = new System.Drawing.Size(175, 67);
            this.frmJambDimensions.TabIndex = 96;
            this.frmJambDimensions.TabStop = false;
            // 
            // cmbbxJambDepth
            // 
            this.cmbbxJambDepth.FormattingEnabled = true;
            this.cmbbxJambDepth.Location = new System.Drawing.Point(79, 36);
            this.cmbbxJambDepth.Name = "cmbbxJambDepth";
            this.cmbbxJambDepth.Size = new System.Drawing.Size(90, 21);
            this.cmbbxJambDepth.TabIndex = 1;
            // 
            // lblJambDepth
            // 
            this.lblJambDepth.AutoSize = true;
            this.lblJambDepth.Location = new System.Drawing.Point(76, 20);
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
            this.cmbbxJambWidth.Size = new System.Drawing.Size(64, 21);
            this.cmbbxJambWidth.TabIndex = 0;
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
            // chkbxDrawJambs
            // 
            this.chkbxDrawJambs.AutoSize = true;
            this.chkbxDrawJambs.Location = new System.Drawing.Point(6, 0);
            this.chkbxDrawJambs.Name = "chkbxDrawJambs";
            this.chkbxDrawJambs.Size = new System.Drawing.Size(122, 17);
            this.chkbxDrawJambs.TabIndex = 97;
            this.chkbxDrawJambs.Text = "Draw Jambs (on/off)";
            this.chkbxDrawJambs.UseVisualStyleBackColor = true;
            this.chkbxDrawJambs.CheckedChanged += new System.EventHandler(this.chkbxDrawJambs_CheckedChanged);
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(12, 38);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(61, 13);
            this.lblWidth.TabIndex = 97;
            this.lblWidth.Text = "Door Width";
            // 
            // cmbbxWidth
            // 
            this.cmbbxWidth.FormattingEnabled = true;
            this.cmbbxWidth.Location = new System.Drawing.Point(79, 35);
            this.cmbbxWidth.Name = "cmbbxWidth";
            this.cmbbxWidth.Size = new System.Drawing.Size(116, 21);
            this.cmbbxWidth.TabIndex = 1;
            // 
            // DoorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(203, 401);
            this.Controls.Add(this.cmbbxWidth);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.frmJambDimensions);
            this.Controls.Add(this.frmDoorProperties);
            this.Controls.Add(this.optbtnDrawDoor);
            this.Controls.Add(this.optbtnDrawOpening);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cmbbxHeight);
            this.Controls.Add(this.lblHeight);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(219, 437);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(219, 437);
            this.Name = "DoorForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Place Door";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DoorForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.picbx045)).EndInit();
            this.frmDoorProperties.ResumeLayout(false);
            this.frmDoorProperties.PerformLayout();
            this.frmDoorSwing.ResumeLayout(false);
            this.frmDoorSwing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbx170)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbx090)).EndInit();
            this.frmJambDimensions.ResumeLayout(false);
            this.frmJambDimensions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion 


    }
}
