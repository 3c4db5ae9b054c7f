/*
 * Sets up a dialog for copying option codes from one part to others that match a set of filters.
 * On load it shows the source part from OptionCopy.psToCopy and restores the filter checkboxes and
 * the apply-scope radio button from per-user registry values under OptionCopy.regFolder. It fills
 * the filter combo boxes from the OptionCopy attribute value lists. While the form is open, each
 * checkbox handler mirrors its state into an OptionCopy integer flag (1 or 0) and enables or
 * disables the matching input. Apply, Select Parts and the part-number button each write those
 * flags to the registry through setToOnOff, close the form and set OptionCopy.optionCopyCaseSwitch
 * to 3, 2 or 1 so the values can be read once the form has closed. Cancel only closes the form and
 * clears OptionCopy.keepGoing.
 */
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using psAcCommon;
using Common;

namespace prideRa
{
    public partial class optionCopyForm : Form
    {
        public optionCopyForm()
        {
            InitializeComponent();
        }

        private void optionCopyForm_Load(object sender, EventArgs e)
        {
            // The window title comes from OptionCopy rather than from the designer.
            this.Text = OptionCopy.title;

            if (OptionCopy.psToCopy != null && valid.str(OptionCopy.psToCopy.partNumber)) { txtbxPartNumberFrom.Text = OptionCopy.psToCopy.partNumber; }
            // With a valid catalog code the box shows the code followed by the catalog name in
            // parentheses, for example "ABC (Doors)". A code that fails valid.str but is not null
            // is shown alone.
            if (OptionCopy.psToCopy != null && valid.str(OptionCopy.psToCopy.catalogCode)) { txtBxCatalogCodeFrom.Text = OptionCopy.psToCopy.catalogCode + " (" + OptionCopy.psToCopy.catalogName + ")"; }
            else if (OptionCopy.psToCopy.catalogCode != null) { txtBxCatalogCodeFrom.Text = OptionCopy.psToCopy.catalogCode; }
            if (OptionCopy.psToCopy.options != null) { txtBxOptionCodesFrom.Text = OptionCopy.psToCopy.options; }

            // All tooltips use the same timing in milliseconds: shown after 1 second, hidden after
            // 5 seconds, and reshown 0.5 seconds after moving between controls.
            ToolTip tt = new ToolTip();
            tt.AutoPopDelay = 5000;
            tt.InitialDelay = 1000;
            tt.ReshowDelay = 500;
            tt.ShowAlways = true;

            // The "View All Part Details" button has no click handler, so this tab-aligned,
            // multi-line summary of every psToCopy field is only shown as its tooltip.
            string allPartDetails = "Part Number:\t" + OptionCopy.psToCopy.partNumber + "\nPart Description:\t" + OptionCopy.psToCopy.partDescription + "\nEnterprise:\t" + OptionCopy.psToCopy.enterpriseName + "\nCatalog Code:\t" + OptionCopy.psToCopy.catalogCode + "\nOptions:\t\t" + OptionCopy.psToCopy.options + "\nTag 1:\t\t" + OptionCopy.psToCopy.tag1 + "\nTag 2:\t\t" + OptionCopy.psToCopy.tag2 + "\nTag 3:\t\t" + OptionCopy.psToCopy.tag3 + "\nTag 4:\t\t" + OptionCopy.psToCopy.tag4 + "\nTag 5:\t\t" + OptionCopy.psToCopy.tag5 + "\niText 1:\t\t" + OptionCopy.psToCopy.iText1 + "\niText 2:\t\t" + OptionCopy.psToCopy.iText2 + "\niText 3:\t\t" + OptionCopy.psToCopy.iText3 + "\niText 4:\t\t" + OptionCopy.psToCopy.iText4 + "\niText 5:\t\t" + OptionCopy.psToCopy.iText5 + "\niText 6:\t\t" + OptionCopy.psToCopy.iText6 + "\nQuantity:\t" + OptionCopy.psToCopy.quantity;
            tt.SetToolTip(this.btnViewAllPartDetails, allPartDetails);
            // The option details tooltip is built only when the options string is longer than
            // three characters. Otherwise the View Option Details button is disabled.
            if (OptionCopy.psToCopy != null && OptionCopy.psToCopy.options != null && OptionCopy.psToCopy.options.Length > 3)
            {
                ToolTip tt2 = new ToolTip();
                tt2.AutoPopDelay = 5000;
                tt2.InitialDelay = 1000;
                tt2.ReshowDelay = 500;
                tt2.ShowAlways = true;
                string allOptionDetails = "";
                int num = 0;
                int num2 = 0;
                // detailedOptions is read as consecutive groups of four entries, one tooltip line
                // per group. For a length of 8, num 0 gives entries 0 to 3, num 1 gives 4 to 7,
                // and num 2 gives num2 = 8, which skips the append and ends the loop.
                while (num2 < OptionCopy.psToCopy.detailedOptions.Length)
                {
                    num2 = num * 4;
                    if (num2 < OptionCopy.psToCopy.detailedOptions.Length) { allOptionDetails = allOptionDetails + OptionCopy.psToCopy.detailedOptions[num2] + "\t" + OptionCopy.psToCopy.detailedOptions[num2 + 1] + "\t" + OptionCopy.psToCopy.detailedOptions[num2 + 2] + "\t" + OptionCopy.psToCopy.detailedOptions[num2 + 3] + "\n"; }
                    num++;
                }
                tt2.SetToolTip(this.btnViewOptionDetails, allOptionDetails);
            }
            else { btnViewOptionDetails.Enabled = false; }

            // The key is opened read-only. When it does not exist, the OptionCopy flags keep
            // whatever values they already had.
            RegistryKey subKey = Registry.CurrentUser.OpenSubKey(OptionCopy.regFolder, false);
            if (subKey != null)
            {
                // Each value that is missing from an existing key defaults to 1, so that filter
                // starts checked and the scope starts as Entire Drawing.
                OptionCopy.chkBxPartNumberToValue = (int)subKey.GetValue("chkBxPartNumberTo", 1);
                OptionCopy.chkBxCatalogCodeToValue = (int)subKey.GetValue("chkBxCatalogCodeTo", 1);
                OptionCopy.chkBxTag1ToValue = (int)subKey.GetValue("chkBxTag1To", 1);
                OptionCopy.chkBxTag2ToValue = (int)subKey.GetValue("chkBxTag2To", 1);
                OptionCopy.chkBxTag3ToValue = (int)subKey.GetValue("chkBxTag3To", 1);
                OptionCopy.chkBxTag4ToValue = (int)subKey.GetValue("chkBxTag4To", 1);
                OptionCopy.chkBxTag5ToValue = (int)subKey.GetValue("chkBxTag5To", 1);
                OptionCopy.rdBtnEntireDrawingValue = (int)subKey.GetValue("rdBtnEntireDrawing", 1);
            }

            // The setter is called as well as Checked because setting Checked raises
            // CheckedChanged only when the value changes. The explicit call makes sure the enabled
            // state of the input and the flag are applied in every case.
            if (OptionCopy.chkBxPartNumberToValue == 1) { chkBxPartNumberTo.Checked = true; setChkBxPartNumberTo(true); }
            else { chkBxPartNumberTo.Checked = false; setChkBxPartNumberTo(false); }

            if (OptionCopy.chkBxCatalogCodeToValue == 1) { chkBxCatalogCodeTo.Checked = true; setChkBxCatalogCodeTo(true); }
            else { chkBxCatalogCodeTo.Checked = false; setChkBxCatalogCodeTo(false); }
            if (OptionCopy.chkBxTag1ToValue == 1) { chkBxTag1To.Checked = true; setChkBxTag1To(true); }
            else { chkBxTag1To.Checked = false; setChkBxTag1To(false); }
            if (OptionCopy.chkBxTag2ToValue == 1) { chkBxTag2To.Checked = true; setChkBxTag2To(true); }
            else { chkBxTag2To.Checked = false; setChkBxTag2To(false); }
            if (OptionCopy.chkBxTag3ToValue == 1) { chkBxTag3To.Checked = true; setChkBxTag3To(true); }
            else { chkBxTag3To.Checked = false; setChkBxTag3To(false); }
            if (OptionCopy.chkBxTag4ToValue == 1) { chkBxTag4To.Checked = true; setChkBxTag4To(true); }
            else { chkBxTag4To.Checked = false; setChkBxTag4To(false); }
            if (OptionCopy.chkBxTag5ToValue == 1) { chkBxTag5To.Checked = true; setChkBxTag5To(true); }
            else { chkBxTag5To.Checked = false; setChkBxTag5To(false); }



            // The target part number is the one last picked through btnPartNumber, if any.
            // Otherwise it falls back to the source part's own number.
            if (valid.str(OptionCopy.selectedPartPn)) { txtbxPartNumberTo.Text = OptionCopy.selectedPartPn; }
            else { txtbxPartNumberTo.Text = OptionCopy.psToCopy.partNumber; }


            
            cmbBxCatalogCodeTo.Items.AddRange(OptionCopy.attCatalogCodeValues);
            // The source value is shown only if it is one of the listed choices. Otherwise the box
            // text is not set here.
            if (cmbBxCatalogCodeTo.Items.Contains(OptionCopy.psToCopy.catalogCode)) { cmbBxCatalogCodeTo.Text = OptionCopy.psToCopy.catalogCode; }
            else { cmbBxCatalogCodeTo.TabIndex = 0; }

            cmbBxTag1To.Items.AddRange(OptionCopy.attTag1Values);
            if (valid.str(OptionCopy.psToCopy.tag1) && cmbBxTag1To.Items.Contains(OptionCopy.psToCopy.tag1)) { cmbBxTag1To.Text = OptionCopy.psToCopy.tag1; }
            else { cmbBxTag1To.TabIndex = 0; }

            cmbBxTag2To.Items.AddRange(OptionCopy.attTag2Values);
            if (valid.str(OptionCopy.psToCopy.tag2) && cmbBxTag2To.Items.Contains(OptionCopy.psToCopy.tag2)) { cmbBxTag2To.Text = OptionCopy.psToCopy.tag2; }
            else { cmbBxTag2To.TabIndex = 0; }

            cmbBxTag3To.Items.AddRange(OptionCopy.attTag3Values);
            if (valid.str(OptionCopy.psToCopy.tag3) && cmbBxTag3To.Items.Contains(OptionCopy.psToCopy.tag3)) { cmbBxTag3To.Text = OptionCopy.psToCopy.tag3; }
            else { cmbBxTag3To.TabIndex = 0; }

            cmbBxTag4To.Items.AddRange(OptionCopy.attTag4Values);
            if (valid.str(OptionCopy.psToCopy.tag4) && cmbBxTag4To.Items.Contains(OptionCopy.psToCopy.tag4)) { cmbBxTag4To.Text = OptionCopy.psToCopy.tag4; }
            else { cmbBxTag4To.TabIndex = 0; }

            cmbBxTag5To.Items.AddRange(OptionCopy.attTag5Values);
            if (valid.str(OptionCopy.psToCopy.tag5) && cmbBxTag5To.Items.Contains(OptionCopy.psToCopy.tag5)) { cmbBxTag5To.Text = OptionCopy.psToCopy.tag5; }
            else { cmbBxTag5To.TabIndex = 0; }

                    // In the designer neither radio button starts checked. Checking
                    // rdBtnSelectedParts therefore does not raise
                    // rdBtnEntireDrawing_CheckedChanged, which is why the block below sets the
                    // control states itself.
                    if (OptionCopy.rdBtnEntireDrawingValue == 1) { rdBtnEntireDrawing.Checked = true; }
                    else { rdBtnSelectedParts.Checked = true; }

                    if (OptionCopy.rdBtnEntireDrawingValue == 1)
                    {
                        rdBtnEntireDrawing.Checked = true;
                        btnSelectPart.Enabled = false;
                        txtbxSelectedParts.Enabled = false;
                        btnApply.Enabled = true;
                    }
                    else
                    {
                        btnSelectPart.Enabled = true;
                        txtbxSelectedParts.Enabled = true;
                        // The part count is shown only when earlier selections exist. Otherwise
                        // the designer text "0 of Parts Selected" remains.
                        if (OptionCopy.applyToSelectedParts != null && OptionCopy.applyToSelectedParts.Count() > 0) { txtbxSelectedParts.Text = OptionCopy.applyToSelectedParts.Count().ToString() + " of Parts Selected"; }
                        updateApplyButton();
                    }
        }

        public static bool bPn;
        private void chkBxPartNumberTo_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxPartNumberTo.Checked) { setChkBxPartNumberTo(true); }
            else { setChkBxPartNumberTo(false); }
        }

        /// <summary>
        /// Called both from the CheckedChanged handler and at load time. It stores the flag as 1 or
        /// 0 and enables the part number text box together with the button that picks a part.
        /// </summary>
        private void setChkBxPartNumberTo(bool v)
        {
            OptionCopy.chkBxPartNumberToValue = v ? 1 : 0;

            txtbxPartNumberTo.Enabled = v;
            btnPartNumber.Enabled = v;
        }

        /// <summary>
        /// Saves the filter settings and closes the form with case switch 1 and keepGoing set. The
        /// part number later shown in txtbxPartNumberTo is taken from OptionCopy.selectedPartPn
        /// when the form loads again.
        /// </summary>
        private void btnPartNumber_Click(object sender, EventArgs e)
        {
            setToOnOff();
            this.Close();
            OptionCopy.optionCopyCaseSwitch = 1;
            OptionCopy.keepGoing = true;
        }

        public static bool bCatCode;
        private void chkBxCatalogCodeTo_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxCatalogCodeTo.Checked) { setChkBxCatalogCodeTo(true); }
            else { setChkBxCatalogCodeTo(false); }
        }

        /// <summary>
        /// Same pattern as setChkBxPartNumberTo, for the catalog code combo box alone. The Tag 1 to
        /// Tag 5 setters below repeat it for their own combo boxes.
        /// </summary>
        private void setChkBxCatalogCodeTo(bool v)
        {
            OptionCopy.chkBxCatalogCodeToValue = v ? 1 : 0;
            
            cmbBxCatalogCodeTo.Enabled = v;
        }


        public static bool bTag1;
        private void chkBxTag1To_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxTag1To.Checked) { setChkBxTag1To(true); }
            else { setChkBxTag1To(false); }
        }

        private void setChkBxTag1To(bool v)
        {
            OptionCopy.chkBxTag1ToValue = v ? 1 : 0;
            
            cmbBxTag1To.Enabled = v;
        }

        public static bool bTag2;
        private void chkBxTag2To_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxTag2To.Checked) { setChkBxTag2To(true); }
            else { setChkBxTag2To(false); }
        }

        private void setChkBxTag2To(bool v)
        {
            OptionCopy.chkBxTag2ToValue = v ? 1 : 0;
            cmbBxTag2To.Enabled = v;
        }

        public static bool bTag3;
        private void chkBxTag3To_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxTag3To.Checked) { setChkBxTag3To(true); }
            else { setChkBxTag3To(false); }
        }

        private void setChkBxTag3To(bool v)
        {
            OptionCopy.chkBxTag3ToValue = v ? 1 : 0;
            
            cmbBxTag3To.Enabled = v;
        }

        public static bool bTag4;
        private void chkBxTag4To_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxTag4To.Checked) { setChkBxTag4To(true); }
            else { setChkBxTag4To(false); }
        }

        private void setChkBxTag4To(bool v)
        {
            OptionCopy.chkBxTag4ToValue = v ? 1 : 0;
            
            cmbBxTag4To.Enabled = v;
        }

        public static bool bTag5;
        private void chkBxTag5To_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBxTag5To.Checked) { setChkBxTag5To(true); }
            else { setChkBxTag5To(false); }
        }

        private void setChkBxTag5To(bool v)
        {
            OptionCopy.chkBxTag5ToValue = v ? 1 : 0;
            
            cmbBxTag5To.Enabled = v;
        }




        /// <summary>
        /// Fires when either radio button changes, because checking Selected Parts unchecks Entire
        /// Drawing. Entire Drawing always allows Apply. Selected Parts leaves Apply to
        /// updateApplyButton.
        /// </summary>
        private void rdBtnEntireDrawing_CheckedChanged(object sender, EventArgs e)
        {
            if (rdBtnEntireDrawing.Checked)
            {
                OptionCopy.rdBtnEntireDrawingValue = 1;
                btnSelectPart.Enabled = false;
                txtbxSelectedParts.Enabled = false;
                btnApply.Enabled = true;
            }
            else
            {
                OptionCopy.rdBtnEntireDrawingValue = 0;
                btnSelectPart.Enabled = true;
                txtbxSelectedParts.Enabled = true;
                updateApplyButton();
            }
        }

        /// <summary>
        /// Apply is enabled only when applyToSelectedParts holds at least one entry. A null or
        /// empty collection disables it.
        /// </summary>
        private void updateApplyButton()
        {
                if (OptionCopy.applyToSelectedParts != null && OptionCopy.applyToSelectedParts.Count() > 0) { btnApply.Enabled = true; }
                else { btnApply.Enabled = false; }
        }

        /// <summary>
        /// Saves the settings and closes the form with case switch 2 and keepGoing set. After a
        /// selection, the count shown in txtbxSelectedParts is read from
        /// OptionCopy.applyToSelectedParts on the next load.
        /// </summary>
        private void btnSelectPart_Click(object sender, EventArgs e)
        {
            setToOnOff();
            Close();
            OptionCopy.optionCopyCaseSwitch = 2;
            OptionCopy.keepGoing = true;
        }


        /// <summary>
        /// Cancel does not call setToOnOff, so checkbox changes made in this session are not
        /// written to the registry. If the key exists, the next load overwrites the in-memory flags
        /// with the stored ones.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
            OptionCopy.keepGoing = false;
        }

        /// <summary>
        /// The flags are read again straight from the controls, so the saved state matches what is
        /// on screen even if a handler did not run.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            OptionCopy.chkBxPartNumberToValue = chkBxPartNumberTo.Checked ? 1 : 0;
            OptionCopy.chkBxCatalogCodeToValue = chkBxCatalogCodeTo.Checked ? 1 : 0;
            OptionCopy.chkBxTag1ToValue = chkBxTag1To.Checked ? 1 : 0;
            OptionCopy.chkBxTag2ToValue = chkBxTag2To.Checked ? 1 : 0;
            OptionCopy.chkBxTag3ToValue = chkBxTag3To.Checked ? 1 : 0;
            OptionCopy.chkBxTag4ToValue = chkBxTag4To.Checked ? 1 : 0;
            OptionCopy.chkBxTag5ToValue = chkBxTag5To.Checked ? 1 : 0;
            OptionCopy.rdBtnEntireDrawingValue = rdBtnEntireDrawing.Checked ? 1 : 0;


            // Every filter text is copied whether or not its checkbox is ticked. The matching
            // *Value flags record which of these values are switched on.
            OptionCopy.applyPn = txtbxPartNumberTo.Text;
            OptionCopy.applyCatalogCode = cmbBxCatalogCodeTo.Text;
            OptionCopy.applyTag1 = cmbBxTag1To.Text;
            OptionCopy.applyTag2 = cmbBxTag2To.Text;
            OptionCopy.applyTag3 = cmbBxTag3To.Text;
            OptionCopy.applyTag4 = cmbBxTag4To.Text;
            OptionCopy.applyTag5 = cmbBxTag5To.Text;

            setToOnOff();
            Close();
            // bApply and case switch 3 are set only on this path. keepGoing is not changed here.
            OptionCopy.bApply = true;
            OptionCopy.optionCopyCaseSwitch = 3;
        }

        /// <summary>
        /// Opens the key for writing and creates it if it is missing, then writes each flag as an
        /// Int32. RegistryKey.SetValue stores an Int32 as a DWORD, which matches the (int) casts
        /// used when the values are read at load time.
        /// </summary>
        private void setToOnOff()
        {
            RegistryKey subKey = Registry.CurrentUser.OpenSubKey(OptionCopy.regFolder, true);
            if (subKey == null)
                subKey = Registry.CurrentUser.CreateSubKey(OptionCopy.regFolder);
            if (subKey != null)
            {
                Common.Methods.deleteRegistrySubKeys(subKey, "chkBxPartNumberTo");
                subKey.SetValue("chkBxPartNumberTo", OptionCopy.chkBxPartNumberToValue);
                subKey.SetValue("chkBxCatalogCodeTo", OptionCopy.chkBxCatalogCodeToValue);
                subKey.SetValue("chkBxTag1To", OptionCopy.chkBxTag1ToValue);
                subKey.SetValue("chkBxTag2To", OptionCopy.chkBxTag2ToValue);
                subKey.SetValue("chkBxTag3To", OptionCopy.chkBxTag3ToValue);
                subKey.SetValue("chkBxTag4To", OptionCopy.chkBxTag4ToValue);
                subKey.SetValue("chkBxTag5To", OptionCopy.chkBxTag5ToValue);
                subKey.SetValue("rdBtnEntireDrawing", OptionCopy.rdBtnEntireDrawingValue);

            }
        }
        /// <summary>
        /// No work is done on closing. Settings are persisted only by the buttons that call
        /// setToOnOff before Close.
        /// </summary>
        private void optionCopyForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }
    }
}
