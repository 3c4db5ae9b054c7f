/*
 * Lets the user pick three attribute tags from UText.attTags and hands the chosen indices to UText
 * through static fields. The choices are stored as strings in a key under HKEY_CURRENT_USER named
 * after the company and "uText". They are read back on load and written when Select is pressed.
 * Select passes the three indices, Cancel passes -1 for each, and Help closes without changing
 * them.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace prideRa
{
    public partial class uTextForm : Form
    {
        private static string softwareName = "uText";
        /// <summary>
        /// Key path under HKEY_CURRENT_USER, shared by loading and saving; the values inside are
        /// cmbbxUTextValue1 to cmbbxUTextValue3.
        /// </summary>
        private static string regFolder = @"Software\" + psCommon.Methods.companyName + @"\" + softwareName;

        public uTextForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tags are loaded into each box before any SelectedIndex is set, so that saved indices
        /// fall inside the item list.
        /// </summary>
        private void uTextForm_Load(object sender, EventArgs e)
        {
            cmbbxUText1.Items.AddRange(UText.attTags);
            cmbbxUText2.Items.AddRange(UText.attTags);
            cmbbxUText3.Items.AddRange(UText.attTags);

            Microsoft.Win32.RegistryKey rk_Value = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regFolder);
            // When the key exists, each saved value sets its box in turn. The first failure, such
            // as a missing value or an index the box cannot take, stops the loop and leaves that
            // box and the later ones unselected. With no key, the boxes default to the first three
            // tags, which requires attTags to hold at least three entries.
            if (rk_Value != null)
            {
                int i = 1;
                while (i < 4)
                {
                    try
                    {
                        string sKey = "cmbbxUTextValue" + i.ToString();
                        string sValue = rk_Value.GetValue(sKey).ToString();
                        if (valid.str(sValue))
                        {
                            // A stored -1 clears the selection. Text that is not a number in the
                            // Int16 range makes Convert.ToInt16 throw, which ends the loop.
                            int iValue = Convert.ToInt16(sValue);
                            switch (i)
                            {
                                case 1: cmbbxUText1.SelectedIndex = iValue; break;
                                case 2: cmbbxUText2.SelectedIndex = iValue; break;
                                default: cmbbxUText3.SelectedIndex = iValue; break;
                            }
                        }
                    }
                    catch
                    {
                        break;
                    }
                    i++;
                }
            }
            else
            {
                cmbbxUText1.SelectedIndex = 0;
                cmbbxUText2.SelectedIndex = 1;
                cmbbxUText3.SelectedIndex = 2;
            }

            txtBxVersion.Text = UText.version;
        }

        /// <summary>
        /// Opens the key for writing, creating it when absent, and saves each SelectedIndex as text
        /// (-1 when a box has no selection). It then publishes the indices to UText even if saving
        /// failed part way.
        /// </summary>
        private void grphbtnApply_Click(object sender, EventArgs e)
        {
            //Add Reg
            Microsoft.Win32.RegistryKey rk_Value = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (rk_Value == null)
                rk_Value = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regFolder);
            if (rk_Value != null)
            {
                int i = 1;
                while (i < 4)
                {
                    try
                    {
                        string sKey = "cmbbxUTextValue" + i.ToString();
                        switch (i)
                        {
                            case 1: rk_Value.SetValue(sKey, cmbbxUText1.SelectedIndex.ToString()); break;
                            case 2: rk_Value.SetValue(sKey, cmbbxUText2.SelectedIndex.ToString()); break;
                            default: rk_Value.SetValue(sKey, cmbbxUText3.SelectedIndex.ToString()); break;
                        }
                    }
                    catch
                    {
                        break;
                    }
                    i++;
                }
            }
            UText.uTextAttTag1 = cmbbxUText1.SelectedIndex;
            UText.uTextAttTag2 = cmbbxUText2.SelectedIndex;
            UText.uTextAttTag3 = cmbbxUText3.SelectedIndex;
            Close();
        }

        /// <summary>
        /// Sets all three fields to -1, the same value a box with no selection would give.
        /// </summary>
        private void grphbtnCancel_Click(object sender, EventArgs e)
        {
            UText.uTextAttTag1 = -1;
            UText.uTextAttTag2 = -1;
            UText.uTextAttTag3 = -1;
            Close();
        }

        /// <summary>
        /// Closes without touching UText's fields, which keep whatever values they held.
        /// </summary>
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
    }
}
