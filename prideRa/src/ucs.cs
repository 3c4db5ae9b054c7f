/*
 * Lets the user pick new values for up to five tag attributes and write them onto chosen
 * ProjectSymbols blocks in the active drawing. tagBySelectionMethod collects the existing values
 * for tag numbers 1 to 5, shows tagBySelectionForm modally, and reads the static fields the form
 * filled in only after it closes. The form restores its checkbox states from the current user's
 * registry on load. On Apply it saves those states and the combo indices there and copies the
 * checked states and combo texts into TagBySelection. Closing any other way clears the five flags,
 * which stops the selection and update step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using psAcCommon;
using psCommon;

namespace prideRa
{
    /// <summary>
    /// Modal dialog that pairs each of five checkboxes with a combo box of that tag number's
    /// existing values; a checkbox decides whether its tag is changed and enables or disables its
    /// combo.
    /// </summary>
    public class tagBySelectionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Whether the "Apply" button was pressed or the form was closed some other way. If the form is closed using some other than the "Apply" button then this field will remain false.
        /// </summary>
        private bool apply = false;

        /// <summary>
        /// Category name to be used when storing data in the users registry. The value is a static string value
        /// </summary>
        private static string softwareName = /*Software name to be used by for the registry entries*/"tagBySelection";
        
        /// <summary>
        /// Full value to be used when reading and writing from and to the users registry. 
        /// </summary>
        private static string regFolder = /*Full registry location*/"Software\\" + psCommon.Methods.companyName + "\\" + softwareName;

        /// <summary>
        /// Value lists for tags 1 to 5 as passed in by the caller; any of them may be null or
        /// empty, in which case setCmbBx leaves the matching combo disabled.
        /// </summary>
        private string[] attTag1Values;
        private string[] attTag2Values;
        private string[] attTag3Values;
        private string[] attTag4Values;
        private string[] attTag5Values;

        private System.Windows.Forms.ComboBox cmbbxTag1;
        private System.Windows.Forms.ComboBox cmbbxTag2;
        private System.Windows.Forms.ComboBox cmbbxTag3;
        private System.Windows.Forms.ComboBox cmbbxTag4;
        private System.Windows.Forms.ComboBox cmbbxTag5;

        private System.Windows.Forms.CheckBox chkbxTag1;
        private System.Windows.Forms.CheckBox chkbxTag2;
        private System.Windows.Forms.CheckBox chkbxTag3;
        private System.Windows.Forms.CheckBox chkbxTag4;
        private System.Windows.Forms.CheckBox chkbxTag5;

        private System.Windows.Forms.Button grphbtnCancel;
        private System.Windows.Forms.Button grphbtnApply;

        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// tagBySelectionForm class constructor
        /// </summary>
        public tagBySelectionForm(string[] _attTagValues1, string[] _attTagValues2, string[] _attTagValues3, string[] _attTagValues4, string[] _attTagValues5)
        {
            attTag1Values = _attTagValues1;
            attTag2Values = _attTagValues2;
            attTag3Values = _attTagValues3;
            attTag4Values = _attTagValues4;
            attTag5Values = _attTagValues5;

            // The arrays are only stored here; the combos are filled in the Load handler, when the
            // form is first shown.
            InitializeComponent();
        }

        /// <summary>
        /// Runs before the form first shows: fills the combos, restores the checkbox states, then
        /// disables the combos of unchecked tags, in that order.
        /// </summary>
        private void tagBySelectionForm_Load(object sender, EventArgs e)
        {
            //Fill the combo boxes with the tag values:
            setCmbBx(attTag1Values, cmbbxTag1);
            setCmbBx(attTag2Values, cmbbxTag2);
            setCmbBx(attTag3Values, cmbbxTag3);
            setCmbBx(attTag4Values, cmbbxTag4);
            setCmbBx(attTag5Values, cmbbxTag5);

            //Open the Registry path
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regFolder);
            // When the key does not exist, because Apply has never created it, every tag starts
            // checked.
            if (!(regKey is null))
            {
                for (int i = 1; i < 6; i++)
                {
                    //Get the chkbx values
                    try
                    {
                        string regTagValue = "chkbxTagValue" + i.ToString();
                        // GetValue returns null for a missing value, so ToString throws and the
                        // catch ends the whole loop; that tag and all later ones keep the
                        // designer's unchecked state. Example: with values 1 and 2 saved and 3
                        // missing, tags 3 to 5 stay unchecked even if values 4 and 5 exist.
                        string chkbxString = regKey.GetValue(regTagValue).ToString();
                        if (Common.valid.str(chkbxString))
                        {
                            // Only the stored string "1" checks a box; "0" or any other integer
                            // unchecks it, and text that is not a 16-bit integer throws and ends
                            // the loop like a missing value.
                            int value = Convert.ToInt16(chkbxString);
                            switch (i)
                            {
                                case 1:
                                    chkbxTag1.Checked = (value == 1) ? true : false;
                                    break;
                                case 2:
                                    chkbxTag2.Checked = (value == 1) ? true : false;
                                    break;
                                case 3:
                                    chkbxTag3.Checked = (value == 1) ? true : false;
                                    break;
                                case 4:
                                    chkbxTag4.Checked = (value == 1) ? true : false;
                                    break;
                                case 5:
                                    chkbxTag5.Checked = (value == 1) ? true : false;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    catch
                    {
                        break;
                    }
                }
            }
            else
            {
                chkbxTag1.Checked = true;
                chkbxTag2.Checked = true;
                chkbxTag3.Checked = true;
                chkbxTag4.Checked = true;
                chkbxTag5.Checked = true;
            }

            // Only unchecked tags are changed here, so a checked tag keeps whatever Enabled state
            // setCmbBx and the CheckedChanged handlers left it in.
            if (!chkbxTag1.Checked) setDisabled(cmbbxTag1);
            if (!chkbxTag2.Checked) setDisabled(cmbbxTag2);
            if (!chkbxTag3.Checked) setDisabled(cmbbxTag3);
            if (!chkbxTag4.Checked) setDisabled(cmbbxTag4);
            if (!chkbxTag5.Checked) setDisabled(cmbbxTag5);
        }

        /// <summary>
        /// Loads a value list into a combo and preselects its first entry, so Apply reports that
        /// value unless the user picks another; a null or empty list leaves the combo without items
        /// and disabled.
        /// </summary>
        private void setCmbBx(string[] attTagValues, System.Windows.Forms.ComboBox cmbBx)
        {
            if (!(attTagValues is null) && attTagValues.Count() > 0)
            {
                cmbBx.Items.AddRange(attTagValues);
                cmbBx.Enabled = true;
                cmbBx.SelectedIndex = 0;
            }
            else
            {
                cmbBx.Enabled = false;
            }
        }

        /// <summary>
        /// Each of the five handlers enables its own combo when its box is checked and disables it
        /// when cleared, so the combo state follows whether that tag will be changed.
        /// </summary>
        private void chkbxTag1_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxTag1.Checked) setEnabled(cmbbxTag1);
            else setDisabled(cmbbxTag1);
        }
        private void chkbxTag2_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxTag2.Checked) setEnabled(cmbbxTag2);
            else setDisabled(cmbbxTag2);
        }
        private void chkbxTag3_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxTag3.Checked) setEnabled(cmbbxTag3);
            else setDisabled(cmbbxTag3);
        }
        private void chkbxTag4_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxTag4.Checked) setEnabled(cmbbxTag4);
            else setDisabled(cmbbxTag4);
        }
        private void chkbxTag5_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxTag5.Checked) setEnabled(cmbbxTag5);
            else setDisabled(cmbbxTag5);
        }

        private void setEnabled(System.Windows.Forms.ComboBox cmbbx)
        {
            cmbbx.Enabled = true;
        }
        private void setDisabled(System.Windows.Forms.ComboBox cmbbx)
        {
            cmbbx.Enabled = false;
        }


        /// <summary>
        /// Saves the form's state, hands it to TagBySelection and closes. apply is set first so
        /// that the FormClosed handler, which Close triggers, leaves the published flags in place.
        /// </summary>
        private void grphbtnApply_Click(object sender, EventArgs e)
        {
            apply = true;
            //Save the settings to the registry
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (regKey is null)
                regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regFolder);

            if (!(regKey is null))
            {
                for (int i = 1; i < 6; i++)
                {
                    //Get the Cmbbx values
                    try
                    {
                        // Stored as the SelectedIndex text, so a combo with no selection writes
                        // "-1". A failure in either try block breaks out of the loop, so no values
                        // are written for the later tags.
                        string regTagValue = "cmbbxTagValue" + i.ToString();
                        System.Windows.Forms.ComboBox cmbBx = new System.Windows.Forms.ComboBox();
                        switch (i)
                        {
                            case 1:
                                cmbBx = cmbbxTag1;
                                break;
                            case 2:
                                cmbBx = cmbbxTag2;
                                break;
                            case 3:
                                cmbBx = cmbbxTag3;
                                break;
                            case 4:
                                cmbBx = cmbbxTag4;
                                break;
                            case 5:
                                cmbBx = cmbbxTag5;
                                break;
                        }
                        regKey.SetValue(regTagValue, cmbBx.SelectedIndex.ToString());
                    }
                    catch
                    {
                        break;
                    }
                    //Get the chkbx values
                    try
                    {
                        string regTagValue = "chkbxTagValue" + i.ToString();
                        System.Windows.Forms.CheckBox chkBx = new System.Windows.Forms.CheckBox();
                        switch (i)
                        {
                            case 1:
                                chkBx = chkbxTag1;
                                break;
                            case 2:
                                chkBx = chkbxTag2;
                                break;
                            case 3:
                                chkBx = chkbxTag3;
                                break;
                            case 4:
                                chkBx = chkbxTag4;
                                break;
                            case 5:
                                chkBx = chkbxTag5;
                                break;
                        }
                        // Stored as "1" or "0", the same form the Load handler reads back as
                        // checked or unchecked.
                        int value = (chkBx.Checked) ? 1 : 0;
                        regKey.SetValue(regTagValue, value.ToString());
                    }
                    catch
                    {
                        break;
                    }
                }
            }

            //Then store the data in the TagBySelection static properties.
            TagBySelection.chkbxValue1 = chkbxTag1.Checked;
            TagBySelection.chkbxValue2 = chkbxTag2.Checked;
            TagBySelection.chkbxValue3 = chkbxTag3.Checked;
            TagBySelection.chkbxValue4 = chkbxTag4.Checked;
            TagBySelection.chkbxValue5 = chkbxTag5.Checked;

            // Text is published rather than SelectedIndex, so a value typed into an enabled combo
            // is passed on as well as one picked from the list.
            TagBySelection.cmbbxValue1 = cmbbxTag1.Text;
            TagBySelection.cmbbxValue2 = cmbbxTag2.Text;
            TagBySelection.cmbbxValue3 = cmbbxTag3.Text;
            TagBySelection.cmbbxValue4 = cmbbxTag4.Text;
            TagBySelection.cmbbxValue5 = cmbbxTag5.Text;

            Close();
        }

        /// <summary>
        /// Goes through closeThisForm while apply is still false, so the published flags are
        /// cleared.
        /// </summary>
        private void grphbtnCancel_Click(object sender, EventArgs e)
        {
            closeThisForm();
        }

        private void grphbtnHelp_Click(object sender, EventArgs e)
        {
            Close();
        }
   
        private void chkbxAllowTooltips_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void txtBxVersion_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Also reached after Apply's Close and when the window's close box is used; the apply flag
        /// decides whether anything is cleared.
        /// </summary>
        private void tagBySelectionForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            closeThisForm();
        }

        /// <summary>
        /// The static flags outlive the form, so a close without Apply sets them all to false and
        /// tagBySelectionMethod does not act on a previous run's choices. The combo texts are left
        /// as they were, because only the flags gate the update.
        /// </summary>
        private void closeThisForm()
        {
            if (!apply)
            {
                TagBySelection.chkbxValue1 = false;
                TagBySelection.chkbxValue2 = false;
                TagBySelection.chkbxValue3 = false;
                TagBySelection.chkbxValue4 = false;
                TagBySelection.chkbxValue5 = false;

                Close();
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tagBySelectionForm));
            this.cmbbxTag1 = new System.Windows.Forms.ComboBox();
            this.cmbbxTag2 = new System.Windows.Forms.ComboBox();
            this.cmbbxTag3 = new System.Windows.Forms.ComboBox();
            this.grphbtnCancel = new System.Windows.Forms.Button();
            this.grphbtnApply = new System.Windows.Forms.Button();
            this.chkbxTag1 = new System.Windows.Forms.CheckBox();
            this.chkbxTag2 = new System.Windows.Forms.CheckBox();
            this.chkbxTag3 = new System.Windows.Forms.CheckBox();
            this.chkbxTag4 = new System.Windows.Forms.CheckBox();
            this.cmbbxTag4 = new System.Windows.Forms.ComboBox();
            this.chkbxTag5 = new System.Windows.Forms.CheckBox();
            this.cmbbxTag5 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cmbbxTag1
            // 
            this.cmbbxTag1.FormattingEnabled = true;
            this.cmbbxTag1.Location = new System.Drawing.Point(84, 12);
            this.cmbbxTag1.Name = "cmbbxTag1";
            this.cmbbxTag1.Size = new System.Drawing.Size(171, 21);
            this.cmbbxTag1.TabIndex = 1;
            // 
            // cmbbxTag2
            // 
            this.cmbbxTag2.FormattingEnabled = true;
            this.cmbbxTag2.Location = new System.Drawing.Point(84, 48);
            this.cmbbxTag2.Name = "cmbbxTag2";
            this.cmbbxTag2.Size = new System.Drawing.Size(171, 21);
            this.cmbbxTag2.TabIndex = 3;
            // 
            // cmbbxTag3
            // 
            this.cmbbxTag3.FormattingEnabled = true;
            this.cmbbxTag3.Location = new System.Drawing.Point(84, 84);
            this.cmbbxTag3.Name = "cmbbxTag3";
            this.cmbbxTag3.Size = new System.Drawing.Size(171, 21);
            this.cmbbxTag3.TabIndex = 5;
            // 
            // grphbtnCancel
            // 
            this.grphbtnCancel.Image = global::prideRa.Properties.Resources.Cancel;
            this.grphbtnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnCancel.Location = new System.Drawing.Point(6, 195);
            this.grphbtnCancel.Name = "grphbtnCancel";
            this.grphbtnCancel.Size = new System.Drawing.Size(76, 36);
            this.grphbtnCancel.TabIndex = 11;
            this.grphbtnCancel.Text = "Cancel";
            this.grphbtnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnCancel.UseVisualStyleBackColor = true;
            this.grphbtnCancel.Click += new System.EventHandler(this.grphbtnCancel_Click);
            // 
            // grphbtnApply
            // 
            this.grphbtnApply.Image = global::prideRa.Properties.Resources.Apply;
            this.grphbtnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.grphbtnApply.Location = new System.Drawing.Point(179, 195);
            this.grphbtnApply.Margin = new System.Windows.Forms.Padding(0);
            this.grphbtnApply.Name = "grphbtnApply";
            this.grphbtnApply.Size = new System.Drawing.Size(76, 36);
            this.grphbtnApply.TabIndex = 10;
            this.grphbtnApply.Text = "Select";
            this.grphbtnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grphbtnApply.UseVisualStyleBackColor = true;
            this.grphbtnApply.Click += new System.EventHandler(this.grphbtnApply_Click);
            // 
            // chkbxTag1
            // 
            this.chkbxTag1.AutoSize = true;
            this.chkbxTag1.Location = new System.Drawing.Point(6, 14);
            this.chkbxTag1.Name = "chkbxTag1";
            this.chkbxTag1.Size = new System.Drawing.Size(54, 17);
            this.chkbxTag1.TabIndex = 0;
            this.chkbxTag1.Text = "Tag 1";
            this.chkbxTag1.UseVisualStyleBackColor = true;
            this.chkbxTag1.CheckedChanged += new System.EventHandler(this.chkbxTag1_CheckedChanged);
            // 
            // chkbxTag2
            // 
            this.chkbxTag2.AutoSize = true;
            this.chkbxTag2.Location = new System.Drawing.Point(6, 50);
            this.chkbxTag2.Name = "chkbxTag2";
            this.chkbxTag2.Size = new System.Drawing.Size(54, 17);
            this.chkbxTag2.TabIndex = 2;
            this.chkbxTag2.Text = "Tag 2";
            this.chkbxTag2.UseVisualStyleBackColor = true;
            this.chkbxTag2.CheckedChanged += new System.EventHandler(this.chkbxTag2_CheckedChanged);
            // 
            // chkbxTag3
            // 
            this.chkbxTag3.AutoSize = true;
            this.chkbxTag3.Location = new System.Drawing.Point(6, 86);
            this.chkbxTag3.Name = "chkbxTag3";
            this.chkbxTag3.Size = new System.Drawing.Size(54, 17);
            this.chkbxTag3.TabIndex = 4;
            this.chkbxTag3.Text = "Tag 3";
            this.chkbxTag3.UseVisualStyleBackColor = true;
            this.chkbxTag3.CheckedChanged += new System.EventHandler(this.chkbxTag3_CheckedChanged);
            // 
            // chkbxTag4
            // 
            this.chkbxTag4.AutoSize = true;
            this.chkbxTag4.Location = new System.Drawing.Point(6, 124);
            this.chkbxTag4.Name = "chkbxTag4";
            this.chkbxTag4.Size = new System.Drawing.Size(54, 17);
            this.chkbxTag4.TabIndex = 6;
            this.chkbxTag4.Text = "Tag 4";
            this.chkbxTag4.UseVisualStyleBackColor = true;
            this.chkbxTag4.CheckedChanged += new System.EventHandler(this.chkbxTag4_CheckedChanged);
            // 
            // cmbbxTag4
            // 
            this.cmbbxTag4.FormattingEnabled = true;
            this.cmbbxTag4.Location = new System.Drawing.Point(84, 122);
            this.cmbbxTag4.Name = "cmbbxTag4";
            this.cmbbxTag4.Size = new System.Drawing.Size(171, 21);
            this.cmbbxTag4.TabIndex = 7;
            // 
            // chkbxTag5
            // 
            this.chkbxTag5.AutoSize = true;
            this.chkbxTag5.Location = new System.Drawing.Point(6, 162);
            this.chkbxTag5.Name = "chkbxTag5";
            this.chkbxTag5.Size = new System.Drawing.Size(54, 17);
            this.chkbxTag5.TabIndex = 8;
            this.chkbxTag5.Text = "Tag 5";
            this.chkbxTag5.UseVisualStyleBackColor = true;
            this.chkbxTag5.CheckedChanged += new System.EventHandler(this.chkbxTag5_CheckedChanged);
            // 
            // cmbbxTag5
            // 
            this.cmbbxTag5.FormattingEnabled = true;
            this.cmbbxTag5.Location = new System.Drawing.Point(84, 160);
            this.cmbbxTag5.Name = "cmbbxTag5";
            this.cmbbxTag5.Size = new System.Drawing.Size(171, 21);
            this.cmbbxTag5.TabIndex = 9;
            // 
            // tagBySelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 240);
            this.Controls.Add(this.chkbxTag5);
            this.Controls.Add(this.cmbbxTag5);
            this.Controls.Add(this.chkbxTag4);
            this.Controls.Add(this.cmbbxTag4);
            this.Controls.Add(this.chkbxTag3);
            this.Controls.Add(this.chkbxTag2);
            this.Controls.Add(this.chkbxTag1);
            this.Controls.Add(this.grphbtnApply);
            this.Controls.Add(this.grphbtnCancel);
            this.Controls.Add(this.cmbbxTag3);
            this.Controls.Add(this.cmbbxTag2);
            this.Controls.Add(this.cmbbxTag1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(280, 276);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(280, 276);
            this.Name = "tagBySelectionForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "ProjectSymbols Tag by Selection";
            this.Load += new System.EventHandler(this.tagBySelectionForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.tagBySelectionForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Holds the command's entry point and the values the dialog hands back; its static fields
    /// carry the form's results to tagBySelectionMethod after the modal dialog returns.
    /// </summary>
    public class TagBySelection
    {
        //Prefferences:***************************************
        public static bool dev = registry.pmDebugMessagesValueGet();

        public static string title = "ProjectSymbols Tag by Selection";
        //****************************************************

        //Store values after the grphbtnApply button was pressed on the tagBySelectionForm
        public static bool chkbxValue1 = false;
        public static bool chkbxValue2 = false;
        public static bool chkbxValue3 = false;
        public static bool chkbxValue4 = false;
        public static bool chkbxValue5 = false;
        /// <summary>
        /// A combo text is used only for a tag whose flag is true. A flag becomes true only through
        /// Apply, which also writes all five texts, so these null defaults are not read by the
        /// update step.
        /// </summary>
        public static string cmbbxValue1 = null;
        public static string cmbbxValue2 = null;
        public static string cmbbxValue3 = null;
        public static string cmbbxValue4 = null;
        public static string cmbbxValue5 = null;

        /// <summary>
        /// Checks the drawing for ProjectSymbols inserts, gathers existing tag values, runs the
        /// dialog, then lets the user select inserts and applies the chosen values to them in one
        /// transaction.
        /// </summary>
        public static void tagBySelectionMethod()
        {
            //Find and check for ProjectSymbols:
            ObjectIdCollection psInsertIdCol = psAcCommon.Selection.ssGetAllPsInserts();

            // With no inserts found, or a null collection, no dialog is shown; a message box using
            // title is shown instead.
            if (!(psInsertIdCol is null) && psInsertIdCol.Count > 0)
            {
                //Get all Ps Attribute block names in the Model Space:
                psSymbol[] psSymbols = psAcCommon.getPsSymbolMethods.getAllPsBlockReferencesInModelSpace_Lite(false);

                //Get the Tag Attribute values:
                string[] attTag1Values = psAcCommon.Methods.getAllTagNumberValues(psSymbols, 1);
                // Each call gathers the values for one tag number, 1 to 5, from the symbols found
                // above; the array for tag k fills the combo for tag k.
                string[] attTag2Values = psAcCommon.Methods.getAllTagNumberValues(psSymbols, 2);
                string[] attTag3Values = psAcCommon.Methods.getAllTagNumberValues(psSymbols, 3);
                string[] attTag4Values = psAcCommon.Methods.getAllTagNumberValues(psSymbols, 4);
                string[] attTag5Values = psAcCommon.Methods.getAllTagNumberValues(psSymbols, 5);

                //Open the "tagBySelectionForm"
                tagBySelectionForm frmTagBySelection = new tagBySelectionForm(attTag1Values, attTag2Values, attTag3Values, attTag4Values, attTag5Values);
                frmTagBySelection.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                // ShowModalDialog blocks until the form closes, so at the next line the static
                // fields hold either the Apply results or five false flags.
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, frmTagBySelection, true);

                //If one or more tags are selected, prosess proceed to the next step
                if (chkbxValue1  || chkbxValue2 || chkbxValue3 || chkbxValue4 || chkbxValue5
                    )
                {
                    //Prompt the user to select the Ps Symbols to apply the new tag values:
                    ObjectIdCollection individualPsInsertIdCol = psAcCommon.Selection.ssGetPsInserts("Select ProjectSymbols to apply the new Tag values to: ");
                    // Nothing is changed unless the user selects at least one insert.
                    if (individualPsInsertIdCol.Count > 0)
                    {
                        Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                        Editor ed = acDoc.Editor;

                        Database acCurDb = acDoc.Database;

                        Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = acDoc.TransactionManager;

                        // All updates run in one transaction; an exception before Commit leaves
                        // the using block without committing, so none of the changes from this run
                        // are kept.
                        using (Transaction myT = tm.StartTransaction())
                        {
                            BlockTable acBlkTbl = (BlockTable)myT.GetObject(acCurDb.BlockTableId, OpenMode.ForRead);

                            // Parallel arrays: index 0 holds tag 1's flag and value and index 4
                            // holds tag 5's. Example: if only tag 2 is checked with "X" picked,
                            // the flags are {false, true, false, false, false} and "X" sits at
                            // index 1.
                            bool[] chkbxValues = { chkbxValue1, chkbxValue2, chkbxValue3, chkbxValue4, chkbxValue5 };

                            string[] cmbbxValues = { cmbbxValue1, cmbbxValue2, cmbbxValue3, cmbbxValue4, cmbbxValue5 };

                            foreach (ObjectId id in individualPsInsertIdCol)
                            {
                                BlockReference bRef = (BlockReference)myT.GetObject(id, OpenMode.ForRead);

                                // References without attributes are skipped because there is no
                                // tag attribute on them to set.
                                if (bRef is null || bRef.AttributeCollection.Count == 0) continue;

                                // The transaction is passed along with the block, so any work
                                // setTagAttributeValues does through it is kept only by the Commit
                                // below.
                                psAcCommon.Methods.setTagAttributeValues(myT, bRef, chkbxValues, cmbbxValues);
                            }
                            myT.Commit();
                        }
                    }
                }                
            }
            else psAcCommon.Methods.noPsExitMessageBox(title);
        }
    }
}
