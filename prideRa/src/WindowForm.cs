/*
 * Dialog that collects a window's header, height, width, pane layout and jamb settings, seeding
 * each combo box from the current user's registry under regFolder and, on Draw, writing the
 * choices back there and into static fields of OpeningDraw. The constructor keeps loading true
 * while the combos fill, so the pane handlers skip the fit check and its alerts. After that, every
 * change to the pane option or the pane count runs isOpeningBigEnough and reverts the count when
 * the panes do not fit. The apply flag separates Draw from any other close: FormClosed zeroes the
 * OpeningDraw header, height and width unless apply was set.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using aCommon;

using acApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using acWindows = Autodesk.AutoCAD.Windows;
using aString = aCommon.Strings;
using aColor = aCommon.Colors;

namespace prideRa
{
    public partial class WindowForm : Form
    {
        // boolean flags
        private bool loading = false;
        /// <summary>
        /// Set only in btnApply_Click after validation passes; WindowForm_FormClosed reads it to
        /// decide whether to zero the OpeningDraw sizes.
        /// </summary>
        private bool apply = false;

        /// <summary>
        /// Last pane count that passed the fit check; the count handlers write it back into the
        /// combo when a new count is rejected. It stays 0 until one of them, or setWindowPanes,
        /// stores a value.
        /// </summary>
        private int previousNumberOfPanes = 0;

        // window form registry starter folder
        public static string regFolder = string.Format(@"Software\{0}\{1}", psCommon.Methods.companyName, Commands.psDrawWindowsSoftwareName);

        // form constructor
        public WindowForm()
        {
            // Set before InitializeComponent, which wires the handlers, so that text and item
            // changes made while loading take the handlers' else branch and raise no alert.
            loading = true;
            InitializeComponent();

            // load all the drop down menus
            loadWindowHeaders();
            loadWindowHeigths();
            loadWindowWidths();
            loadWindowPanes();
            loadJambWidths();
            loadJambDepths();
            // Must run after the combos are filled, because it calls isOpeningBigEnough, which
            // reads the pane count, jamb width and window width combos.
            setWindowPanes();

            // load jamb check box and related items
            Methods.setDrawJambs(regFolder, chkbxDrawJambs, cmbbxJambWidth, cmbbxJambDepth);

            loading = false;
            this.Text = Commands.psDrawWindowsTitle;
        }

        // one pane radio button
        private void optbtnDrawOnePane_CheckedChanged(object sender, EventArgs e)
        {
            cmbbxNumberOfPanes.Enabled = false;
            btnSize.Enabled = false;
        }

        // multiple pane radio button
        private void optbtnDrawMultPanes_CheckedChanged(object sender, EventArgs e)
        {
            if (!loading && !isOpeningBigEnough())
            {
                string message = "The number of panes is too many to fit in the window width.";
                acApp.ShowAlertDialog(message);
                // reset cmbbxNumberOfPanes to 2, since it changes anyway.
                cmbbxNumberOfPanes.SelectedIndex = cmbbxNumberOfPanes.Items.IndexOf("2");
            }
            else
            {
                // Passing the text through Int16 and back normalises it, e.g. "03" becomes "3";
                // the normalised value becomes the fallback for later rejections.
                cmbbxNumberOfPanes.Text = Convert.ToInt16(cmbbxNumberOfPanes.Text).ToString();
                previousNumberOfPanes = Convert.ToInt16(cmbbxNumberOfPanes.Text);
            }
            cmbbxNumberOfPanes.Enabled = true;
            btnSize.Enabled = true;
        }

        // give tool tip with size of window
        private void btnSize_Click(object sender, EventArgs e)
        {
            // Each value is parsed by Methods helpers; the tooltip appears only when all three and
            // the computed pane length are positive.
            double windowWidth = Methods.isValidDouble(cmbbxWidth.Text);
            double jambWidth = Methods.isValidDouble(cmbbxJambWidth.Text);
            int panes = Methods.isValidInteger(cmbbxNumberOfPanes.Text);

            if (windowWidth > 0 && jambWidth > 0 && panes > 0)
            {
                double paneLength = WindowClass.getPaneLength(windowWidth, jambWidth, panes);
                if(paneLength > 0)
                {
                    ToolTip myToolTip = new ToolTip();
                    // The fourth placeholder gets the combo's count and the fifth gets one less,
                    // e.g. 3 in the combo shows 3 jambs and 2 panes. Jamb depth shows "TBD" when
                    // the combo holds Methods.wallWidth.
                    string status = "Overall window size:\t{0}\nJamb width:\t\t{1}\nJamb depth\t\t{2}\nTotal number of jambs\t{3}\nNumber of window panes:\t{4}\nGlass width:\t\t{5}";
                    string newStatus = string.Format(status, 
                        windowWidth.ToDistance(),
                        jambWidth.ToDistance(),
                        cmbbxJambDepth.Text == Methods.wallWidth ? "TBD" : Methods.isValidDouble(cmbbxJambDepth.Text).ToString(),
                        panes.ToString(),
                        (panes - 1).ToString(),
                        paneLength.ToDistance());
                    myToolTip.Show(newStatus, btnSize, 5000);
                }
            }
        }

        // jamb check box
        private void chkbxDrawJambs_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxDrawJambs.Checked)
            {
                cmbbxJambWidth.Enabled = true;
                cmbbxJambDepth.Enabled = true;
            }
            else
            {
                cmbbxJambWidth.Enabled = false;
                cmbbxJambDepth.Enabled = false;
            }
        }

        // cmb box selected index changes
        private void cmbbxNumberOfPanes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same fit check as for typed text; a rejected selection puts back
            // previousNumberOfPanes rather than the rejected item.
            if (!loading && !isOpeningBigEnough())
            {
                string message = "The number of panes enter is too many to fit in the window width.";
                acApp.ShowAlertDialog(message);
                cmbbxNumberOfPanes.Text = previousNumberOfPanes.ToString();
            }
            else
            {
                cmbbxNumberOfPanes.Text = Convert.ToInt16(cmbbxNumberOfPanes.Text).ToString();
                previousNumberOfPanes = Convert.ToInt16(cmbbxNumberOfPanes.Text);
            }

        }
        // cmb box text changes
        private void cmbbxNumberOfPanes_TextChanged(object sender, EventArgs e)
        {
            // Example: with window width 36 and jamb width 4, typing 10 gives 40, which is not
            // less than 36, so an alert shows and the text reverts to the previous count.
            if (!loading && !isOpeningBigEnough())
            {
                string message = "The number of panes enter is too many to fit in the window width.";
                acApp.ShowAlertDialog(message);
                cmbbxNumberOfPanes.Text = previousNumberOfPanes.ToString();
            }
            else
            {
                cmbbxNumberOfPanes.Text = Convert.ToInt16(cmbbxNumberOfPanes.Text).ToString();
                previousNumberOfPanes = Convert.ToInt16(cmbbxNumberOfPanes.Text);
            }
        }

        // cancel button
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The Cancel button resets the window sizes; FormClosed does the same, since apply is
            // still false.
            Close();
            // Only width and height are zeroed here; the header is zeroed in
            // WindowForm_FormClosed.
            OpeningDraw.windowWidth = 0.0;
            OpeningDraw.windowHeight = 0.0;
        }

        // apply button
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Only the window width, jamb width and jamb depth are validated; the && stops at the
            // first failing value, and the form stays open.
            if (Methods.validateValue(cmbbxWidth.Text, "window width")
                && Methods.validateValue(cmbbxJambWidth.Text, "jamb width")
                && Methods.validateValue(cmbbxJambDepth.Text, "jamb depth"))
            {
                // Set before the saves and the Close call, so FormClosed keeps the values just
                // written to OpeningDraw.
                apply = true;

                saveWindowHeaders();
                saveWindowHeights();
                saveWindowWidths();
                saveWindowPanesNumber();
                saveWindowPanesOption();
                // The current flag is passed in and the returned value replaces it.
                OpeningDraw.drawJambs = Methods.saveDrawJambs(chkbxDrawJambs, OpeningDraw.drawJambs, regFolder);
                saveJambWidths();
                saveJambDepths();

                Close();
            }
        }

        // close form
        private void WindowForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // On any close other than Draw, the header, height and width are left at 0.0 in
            // OpeningDraw.
            if(!apply)
            {
                Close();
                OpeningDraw.windowHeader = 0.0;
                OpeningDraw.windowHeight = 0.0;
                OpeningDraw.windowWidth = 0.0;
            }
        }

        // loading combo boxes
        // load five window headers
        private void loadWindowHeaders()
        {
            // Each load call passes the matching defaults array from OpeningDraw or JambClass
            // along with the combo to fill.
            Methods.loadLastFive(regFolder, cmbbxHeader, OpeningDraw.defaultWindowHeaders);
        }

        // load five window heights
        private void loadWindowHeigths()
        {
            Methods.loadLastFive(regFolder, cmbbxHeight, OpeningDraw.defaultWindowHeigths);
        }

        // load five window widths
        private void loadWindowWidths()
        {
            Methods.loadLastFive(regFolder, cmbbxWidth, OpeningDraw.defaultWindowWidths);
        }

        // load five window panes
        private void loadWindowPanes()
        {
            Methods.loadLastFive(regFolder, cmbbxNumberOfPanes, OpeningDraw.defaultWindowPanes);
        }

        // load single/multiple panes
        private void setWindowPanes()
        {
            // Multiple panes are chosen only when the stored value parses as false and the current
            // values fit. A missing key, a missing value (ToString on null throws) or text that is
            // not a boolean falls through to one pane.
            RegistryKey curU = Registry.CurrentUser.OpenSubKey(regFolder);
            if (curU != null)
            { 
                try
                {
                    string s = curU.GetValue("optbtnDrawOnePane").ToString();
                    bool drawOne = Convert.ToBoolean(s);
                    if (!drawOne && isOpeningBigEnough())
                    {
                        optbtnDrawOnePane.Checked = false;
                        optbtnDrawMultPanes.Checked = true;
                        // Records the starting count so a later rejection reverts to it.
                        previousNumberOfPanes = Convert.ToInt16(cmbbxNumberOfPanes.Text);
                        return;
                    }
                }
                catch
                {
                }
            }
            // all else
            optbtnDrawOnePane.Checked = true;
            optbtnDrawMultPanes.Checked = false;
        }

        // load five jamb widths
        private void loadJambWidths()
        {
            Methods.loadLastFive(regFolder, cmbbxJambWidth, JambClass.defaultJambWidths);
        }

        // load five jamb depths
        private void loadJambDepths()
        {
            // Uses the wall-width variant, so the depth combo can hold Methods.wallWidth, which
            // btnSize_Click checks for.
            Methods.loadLastFiveWithWallWidth(regFolder, cmbbxJambDepth, JambClass.defaultJambDepths);
        }

        // check values in the combo boxes
        private bool isOpeningBigEnough()
        {
            // Each parse has its own try, so any unparsable field stays 0 and the method returns
            // false.
            int panes = 0;
            double jambWidth = 0;
            double windowWidth = 0;
            try
            {
                panes = Convert.ToInt16(cmbbxNumberOfPanes.Text);
            }
            catch
            {
            }
            try
            {
                jambWidth = cmbbxJambWidth.Text.DistanceStringTo();
            }
            catch
            {
            }
            try
            {
                windowWidth = cmbbxWidth.Text.DistanceStringTo();
            }
            catch
            {
            }
            // The test is strict: width 36 and jamb width 4 fit 8 panes (32 < 36) but not 9 (36 is
            // not less than 36).
            if (panes > 0 && jambWidth > 0 && windowWidth > 0)
                if (panes * jambWidth < windowWidth)
                    return true;
            return false;
        }

        // save five window headers
        private void saveWindowHeaders()
        {
            OpeningDraw.windowHeader = Methods.saveLastFive(cmbbxHeader, OpeningDraw.defaultWindowHeaders, regFolder);
        }

        // save five window heights
        private void saveWindowHeights()
        {
            OpeningDraw.windowHeight = Methods.saveLastFive(cmbbxHeight, OpeningDraw.defaultWindowHeigths, regFolder);
        }

        // save five window widths
        private void saveWindowWidths()
        {
            OpeningDraw.windowWidth = Methods.saveLastFive(cmbbxWidth, OpeningDraw.defaultWindowWidths, regFolder);
        }

        // save five window panes
        private void saveWindowPanesNumber()
        {
            OpeningDraw.windowPanes = Methods.saveLastFive(cmbbxNumberOfPanes, OpeningDraw.defaultWindowPanes, regFolder);
        }

        // save single/double pane settings
        private void saveWindowPanesOption()
        {
            // Mirrors the radio button into OpeningDraw before persisting it.
            if (optbtnDrawOnePane.Checked) OpeningDraw.windowOnePane = true;
            else OpeningDraw.windowOnePane = false;
            // Opens the key writable and creates it when missing, then writes "true" or "false",
            // the text setWindowPanes reads back with Convert.ToBoolean.
            RegistryKey curU = Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (curU == null) curU = Registry.CurrentUser.CreateSubKey(regFolder);
            if (curU != null)
            {
                Common.Methods.deleteRegistrySubKeys(curU, "optbtnDrawOnePane");
                curU.SetValue("optbtnDrawOnePane", OpeningDraw.windowOnePane ? "true" : "false");
            }
        }

        // save five jamb widths
        private void saveJambWidths()
        {
            OpeningDraw.jambWidth = Methods.saveLastFive(cmbbxJambWidth, JambClass.defaultJambWidths, regFolder);
        }

        // save five jamb depths
        private void saveJambDepths()
        {
            // Saved with the wall-width variant, matching how loadJambDepths fills this combo.
            OpeningDraw.jambDepth = Methods.saveLastFiveWithWallWidth(cmbbxJambDepth, JambClass.defaultJambDepths, regFolder);
        }
    }
}
