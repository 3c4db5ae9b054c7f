/*
 * Shared AutoCAD helpers and commands. WinForms buttons preview a picked color or linetype, colors
 * are built from ACI or RGB strings, and command-line and LISP entry points report drawing
 * settings, view extents and support paths. The button helpers open AutoCAD's color or linetype
 * dialog and pass the choice to a setter that writes the button's text, back color and fore color,
 * checking the background color settings when the color is pure black or white. When the assembly
 * loads, the nested extension class lists the command methods in debug builds, patches the current
 * menu's CUIX so a mouse button runs the distance input command, and queues commands to reload it.
 * A three-button form and its wrapper return the pressed button as a string, and other helpers
 * test whether a point lies on a curve and list drawing files or subfolders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Microsoft.Win32;

using Autodesk.AutoCAD.Colors;
using Acet = Autodesk.AutoCAD.Colors;
using Acap = Autodesk.AutoCAD.ApplicationServices.Core.Application;

using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;

using Cuit = System.Runtime.InteropServices.ComTypes;
using Cu = Autodesk.AutoCAD.Customization;
using Cui = Autodesk.AutoCAD.Customization;

[assembly: CommandClass(typeof(aCommon.Commands))]

namespace aCommon
{
    public class aFormControls
    {
        /// <summary>
        /// Opens AutoCAD's color dialog, preset to clr, and paints btn with the choice. Cancelling
        /// returns the incoming clr unchanged. setButtonColorText returns true on every path, so
        /// the loop ends after one dialog either way.
        /// </summary>
        public static Acet.Color colorButton(Button btn, Acet.Color clr)
        {
            bool valid = false;
            do
            {
                Autodesk.AutoCAD.Windows.ColorDialog colorPicker = new Autodesk.AutoCAD.Windows.ColorDialog();
                // ByBlock and ByLayer are hidden from the picker because setButtonColorText cannot
                // paint them.
                colorPicker.IncludeByBlockByLayer = false;
                colorPicker.Color = clr;
                if (colorPicker.ShowDialog() == DialogResult.OK)
                {
                    valid = setButtonColorText(btn, colorPicker.Color);
                    clr = colorPicker.Color;
                }
                else
                {
                    valid = true;
                }
            }
            while (!valid);

            return clr;
        }

        /// <summary>
        /// Paints btn for clr. ACI colors are turned into RGB through the ACI lookup table, true
        /// colors use their own components, and ByLayer or ByBlock only show a message. The pure
        /// black or white test below then may override text and colors so the button stays visible.
        /// </summary>
        public static bool setButtonColorText(Button btn, Acet.Color clr)
        {
            string colorCode = "Color: ";
            if (clr.IsByAci)
            {
                int colNum = clr.ColorIndex;
                byte colIdx = Convert.ToByte(colNum);
                // LookUpRgb packs the color as 0xRRGGBB, so 0x00FF8000 splits below into red 255,
                // green 128, blue 0.
                Int32 entityColor = EntityColor.LookUpRgb(colIdx);

                //Separate Argb components.

                long blue_temp = (entityColor & 0xff);
                long green_temp = (entityColor & 0xff00) >> 8;
                // The shift keeps every bit above bit 16, and Int32 shifts keep the sign, so a set
                // top bit gives a negative red that the checks below clamp to 0.
                long red_temp = entityColor >> 16;

                //Convert to Ints and assign to a Color
                //structure.
                int red = Convert.ToInt32(red_temp);
                int green = Convert.ToInt32(green_temp);
                int blue = Convert.ToInt32(blue_temp);

                if (red < 0) { red = 0; }
                if (green < 0) { green = 0; }
                if (blue < 0) { blue = 0; }

                btn.Text = string.Format("{0}{1}", colorCode, clr.ToString());
                btn.BackColor = System.Drawing.Color.FromArgb(red, green, blue);
            }
            else if (clr.IsByLayer)
            {
                badLayerColorMessage("By Layer");
            }
            else if (clr.IsByBlock)
            {
                badLayerColorMessage("By Block");
            }
            else
            {
                // For true colors the text first names the color and is then replaced, so the
                // button shows its RGB triple, e.g. 10---20---30.
                btn.Text = string.Format("{0}{1}", colorCode, clr.ToString());
                btn.BackColor = System.Drawing.Color.FromArgb(clr.Red, clr.Green, clr.Blue);
                btn.Text = String.Format("{0}---{1}---{2}", clr.Red.ToString(), clr.Green.ToString(), clr.Blue.ToString());
            }

            // Pure black (0,0,0) and pure white (255,255,255) get fixed labels chosen from the
            // background color setting instead of the color itself.
            if ((clr.ColorValue.R == 0 && clr.ColorValue.G == 0 && clr.ColorValue.B == 0) ||
                (clr.ColorValue.R == 255 && clr.ColorValue.G == 255 && clr.ColorValue.B == 255))
            {
                // Use the global background color setting for the foreground of clrBlack/White
                if (SysVarsGet.isModelSpace())
                {
                    // In model space a black background gives the white-looking button
                    // (setButtonBlack: white fill, black text, labelled White), otherwise the
                    // black-looking one.
                    if (Options.isBackgroundColorModelSpaceBlack())
                        setButtonBlack(btn, colorCode);
                    else
                        setButtonWhite(btn, colorCode);
                }
                else
                {
                    // Outside model space the model space white test decides: white gives the
                    // white-looking button, otherwise the black-looking one.
                    if (Options.isBackgroundColorModelSpaceWhite())
                        setButtonBlack(btn, colorCode);
                    else
                        setButtonWhite(btn, colorCode);
                }
            }
            else
            {
                // A color is treated as light only when all three channels exceed 190, e.g.
                // (200,200,200) gets white text and (200,100,200) black text.
                if (clr.ColorValue.R > 190 && clr.ColorValue.G > 190 && clr.ColorValue.B > 190)
                    btn.ForeColor = System.Drawing.Color.White;
                else
                    btn.ForeColor = System.Drawing.Color.Black;
            }

            return true;
        }

        /// <summary>
        /// Shows the button as white with black text and the label White, whatever color was
        /// chosen.
        /// </summary>
        private static void setButtonBlack(Button btn, string colorCode)
        {
            btn.Text = string.Format("{0}{1}", colorCode, "White");
            btn.BackColor = System.Drawing.Color.White;
            btn.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Shows the button as black with white text and the label Black.
        /// </summary>
        private static void setButtonWhite(Button btn, string colorCode)
        {
            btn.Text = string.Format("{0}{1}", colorCode, "Black");
            btn.BackColor = System.Drawing.Color.Black;
            btn.ForeColor = System.Drawing.Color.White;
        }

        private static void badLayerColorMessage(string type)
        {
            MessageBox.Show(string.Format("Unfortunately {0} is not an appropriate selection.\n\nPlease select a color other than By Layer or By Block.", type));
        }

        /// <summary>
        /// Like colorButton but for linetypes. The dialog is not preset, and on OK the returned
        /// record comes from Linetypes.getLinetype for the picked linetype. Cancel returns ltr
        /// unchanged.
        /// </summary>
        public static LinetypeTableRecord linetypeButton(Button btn, LinetypeTableRecord ltr)
        {
            bool valid = false;
            do
            {
                LinetypeDialog ltPicker = new LinetypeDialog();
                ltPicker.IncludeByBlockByLayer = false;
                if (ltPicker.ShowDialog() == DialogResult.OK)
                {
                    ltr = Linetypes.getLinetype(ltPicker.Linetype);
                    valid = setButtonLinetypeText(btn, ltr);
                }
                else
                {
                    valid = true;
                }
            }
            while (!valid);

            return ltr;
        }

        /// <summary>
        /// Always returns true, so linetypeButton's loop runs once per dialog.
        /// </summary>
        public static bool setButtonLinetypeText(Button btn, LinetypeTableRecord ltr)
        {
            string ltypeCode = "Linetype: ";
            btn.Text = String.Format("{0}{1}", ltypeCode, ltr.Name);
            return true;
        }
    }

    public class Colors
    {
        /// <summary>
        /// Builds a color from stored strings. If colorMethod equals the enum name "ByAci" and
        /// colorIndex is 1 to 255, ACI is used. Otherwise, when all three of R, G and B parse as
        /// bytes, an RGB color results. Any other case, a null colorMethod included, falls back to
        /// ACI 1.
        /// </summary>
        public static Acet.Color createColor(string colorMethod, string colorIndex, string colorR, string colorG, string colorB)
        {
            Acet.Color clr;
            if (colorMethod != null)
            {
                if (colorMethod == ColorMethod.ByAci.ToString() && isValidColorNumber(colorIndex))
                {
                    clr = Acet.Color.FromColorIndex(ColorMethod.ByAci, Convert.ToInt16(colorIndex));
                }
                else if (byte.TryParse(colorR, out byte red) && byte.TryParse(colorG, out byte green) && byte.TryParse(colorB, out byte blue))
                {
                    clr = Acet.Color.FromRgb(red, green, blue);
                }
                else
                {
                    clr = Acet.Color.FromColorIndex(ColorMethod.ByAci, 1);
                }
            }
            else
            {
                clr = Acet.Color.FromColorIndex(ColorMethod.ByAci, 1);
            }

            return clr;
        }

        /// <summary>
        /// Returns null, not a default color, when colorIndex is not a valid ACI number, so callers
        /// must check the result.
        /// </summary>
        public static Acet.Color createColor(string colorIndex)
        {
            Acet.Color clr = null;
            if (isValidColorNumber(colorIndex))
            {
                clr = Acet.Color.FromColorIndex(ColorMethod.ByAci, Convert.ToInt16(colorIndex));
            }
            return clr;
        }

        /// <summary>
        /// Same as the string overload for a short index. Out of range gives null.
        /// </summary>
        public static Acet.Color createColor(short colorIndex)
        {
            Acet.Color clr = null;
            if (isValidColorNumber(colorIndex))
            {
                clr = Acet.Color.FromColorIndex(ColorMethod.ByAci, Convert.ToInt16(colorIndex));
            }

            return clr;
        }

        public static bool isValidColorNumber(string colorNumber)
        {
            // Only strings accepted by Common.valid.str are parsed.
            if (Common.valid.str(colorNumber))
            {
                int x = Convert.ToInt16(colorNumber);
                return isValidColorNumber(x);
            }
            else
            {
                return false;
            }
        }

        public static bool isValidColorNumber(int colorNumber)
        {
            // Accepts 1 to 255 only, so 0 (ByBlock) and 256 (ByLayer) fail along with negatives.
            if (colorNumber > 0 && colorNumber < 256)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool isValidColorNumber(short colorNumber)
        {
            if (colorNumber > 0 && colorNumber < 256)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public class Commands
    {
        public static bool dev = false;


        [LispFunction("c:DistanceInput")]
        public ResultBuffer distanceInput(ResultBuffer args)
        {
            // Hands the response back to LISP as a text value. A null response returns no buffer,
            // which LISP sees as nil.
            string rsp = DistanceInput.distanceInputMethod();
            if (rsp != null)
            {
                ResultBuffer resultBuffer = new ResultBuffer();
                resultBuffer.Add(new TypedValue((int)LispDataType.Text, rsp));
                return resultBuffer;
            }
            else
            {
                return null;
            }
        }

        [CommandMethod("distanceInputClearRegistry")]
        public void distanceInputClearRegistry()
        {
            DistanceInput.clearRegistry();
        }

        [CommandMethod("entityType")]
        public void entityType()
        {
            EntityType.showEntityTypeMethod();
        }

        [CommandMethod("getBackgroundColorModelSpace")]
        public void getBackgroundColorModelSpace()
        {
            Acap.ShowAlertDialog(String.Format("Model Space Background Color: {0}", Options.getBackgroundColorModelSpace().ToString()));
        }

        [CommandMethod("getBackgroundColorLayoutSpace")]
        public void getBackgroundColorLayoutSpace()
        {
            Acap.ShowAlertDialog(String.Format("Layout Background Color: {0}", Options.getBackgroundColorLayoutSpace().ToString()));
        }

        [CommandMethod("getBackgroundColorPaperSpace")]
        public void getBackgroundColorPaperSpace()
        {
            Acap.ShowAlertDialog(String.Format("Layout (Paper Space) Background Color: {0}", Options.getBackgroundColorPaperSpace().ToString()));
        }

        [CommandMethod("getSupportPaths")]
        public void getSupportPaths()
        {
            string supportFiles = Options.getSupportPaths();
            // The support path setting is one semicolon-separated string, so each path is printed
            // on its own tabbed line.
            string[] addresses = supportFiles.Split(';');

            Acap.DocumentManager.MdiActiveDocument.Editor.WriteMessage("Support Paths:");
            for (int i = 0; i < addresses.Length; i++)
                Acap.DocumentManager.MdiActiveDocument.Editor.WriteMessage(String.Format("\n\t{0}", addresses[i]));
        }

        [CommandMethod("isBackgroundColorModelSpaceBlack")]
        public void isBackgroundColorModelSpaceBlack()
        {
            Acap.ShowAlertDialog(String.Format("Is Model Space Background Color Black? {0}", (Options.isBackgroundColorModelSpaceBlack() ? "Yes" : "No")));
        }

        [CommandMethod("isBackgroundColorModelSpaceWhite")]
        public void isBackgroundColorModelSpaceWhite()
        {
            Acap.ShowAlertDialog(String.Format("Is Model Space Background Color White? {0}", (Options.isBackgroundColorModelSpaceWhite() ? "Yes" : "No")));
        }

        [CommandMethod("getCurrentViewMax")]
        public void getCurrentViewMax()
        {
            Point3d viewMax = Methods.getCurrentViewMax(null);
            string strInfo = String.Format("\nThe current view's upper-right corner:\n\t{0},{1},{2} (X, Y, Z)", viewMax.X, viewMax.Y, viewMax.Z);
            Methods.pln(strInfo);

            // The raw doubles are printed first, then the same point formatted through ToDistance.
            // Only the formatted text goes to the alert.
            strInfo = String.Format("\nThe current view's upper-right corner:\n\t{0}, {1}, {2} (X, Y, Z)", viewMax.X.ToDistance(), viewMax.Y.ToDistance(), viewMax.Z.ToDistance());
            Methods.pln(strInfo);

            Acap.ShowAlertDialog(strInfo);
        }

        [CommandMethod("getCurrentViewMin")]
        public void getCurrentViewMin()
        {
            Point3d viewMin = Methods.getCurrentViewMin(null);
            string strInfo = String.Format("\nThe current view's lower-left corner:\n\t{0},{1},{2} (X, Y, Z)", viewMin.X, viewMin.Y, viewMin.Z);
            Methods.pln(strInfo);

            // Same two-step output as getCurrentViewMax, for the lower-left corner.
            strInfo = String.Format("\nThe current view's lower-left corner:\n\t{0}, {1}, {2} (X, Y, Z)", viewMin.X.ToDistance(), viewMin.Y.ToDistance(), viewMin.Z.ToDistance());
            Methods.pln(strInfo);

            Acap.ShowAlertDialog(strInfo);
        }

        [CommandMethod("getVsMax")]
        public void getVsMax()
        {
            Point3d vsMax = SysVarsGet.getVsMax();
            Acap.ShowAlertDialog(String.Format("The current viewport's virtual screen upper-right corner:\n\t{0}, {1}, {2} (X, Y, Z)", vsMax.X.ToDistance(), vsMax.Y.ToDistance(), vsMax.Z.ToDistance()));
        }

        [CommandMethod("getVsMin")]
        public void getVsMin()
        {
            Point3d vsMin = SysVarsGet.getVsMin();
            Acap.ShowAlertDialog(String.Format("The current viewport's virtual screen lower-left corner:\n\t{0}, {1}, {2} (X, Y, Z)", vsMin.X.ToDistance(), vsMin.Y.ToDistance(), vsMin.Z.ToDistance()));
        }

        [CommandMethod("aComm")]
        public void aComm()
        {
            MessageBox.Show("hello acommon");
        }

        /// <summary>
        /// Runs Initialize when AutoCAD loads the assembly.
        /// </summary>
        public class aCommonPrintCommands : IExtensionApplication
        {
            public void Initialize()
            {
                Assembly asmbly = Assembly.GetExecutingAssembly();
                object[] attributes = asmbly.GetCustomAttributes(typeof(DebuggableAttribute), false);
                if (attributes.Length > 0 &&
                attributes[0] is DebuggableAttribute)
                {
                    DebuggableAttribute attrib = attributes[0] as DebuggableAttribute;
                    // Only builds with the JIT optimizer disabled, usually debug builds, list the
                    // public instance methods declared on Commands.
                    if (attrib.IsJITOptimizerDisabled)
                    {
                        Type t = typeof(Commands);
                        var methodInfos =
                        t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                        string[] methodNames = new string[
                        methodInfos.Length];
                        for (int i = 0; i < methodInfos.Length; i++)
                        {
                            var methodInfo = methodInfos[i];
                            string methodName = methodInfo.Name;
                            methodNames[i] = methodName.ToUpper();
                            Acap.DocumentManager.MdiActiveDocument.Editor.WriteMessage(
                            "\n\t{0}", methodName);
                            // IndexOf finds the first slot holding the same upper-cased name. If
                            // that slot is earlier than i, two methods differ only in case:
                            // "getVsMax" at 3 and "GetVsMax" at 7 give 3 < 7, so the later one is
                            // flagged.
                            if (Array.IndexOf(methodNames, methodName.ToUpper()) < i)
                                Acap.DocumentManager.MdiActiveDocument.Editor.WriteMessage(
                                "\tDUPLICATE!");
                        }
                    }
                }

                // if RIBBONSTATE is 1 at the end, put back into Ribbon mode
                string menuName = (string)Acap.GetSystemVariable("MENUNAME");
                // The menu file is looked for as MENUNAME plus .cuix, and the patch is skipped
                // when no such file exists.
                string menuNameWithCUIX = menuName + ".cuix";

                FileInfo _fi = new FileInfo(menuNameWithCUIX);
                if (_fi.Exists)
                {
                    Cui.CustomizationSection csLoad = new Cui.CustomizationSection(menuNameWithCUIX);

                    // check if already loaded...
                    Cu.ButtonGroup btnGrp = csLoad.MenuGroup.MouseButtons[2];
                    // The third mouse button group's first item serves as the loaded marker. When
                    // its macro is already Distance Input, nothing is changed or reloaded, so
                    // repeated loads do not resave the file. The group and item must exist for
                    // this to run.
                    if (btnGrp.ButtonItems[0].MenuMacroReference.macro.Name != "Distance Input")
                    {
                        // RIBBONSTATE is read before any reload commands are queued, so it records
                        // the state the user had.
                        int ribbonRemap = Convert.ToInt16(Acap.GetSystemVariable("RIBBONSTATE"));

                        Cu.MenuGroup menuGroup = csLoad.MenuGroup;
                        Cu.MacroGroup macroGroup = menuGroup.MacroGroups[0];

                        // The leading apostrophe runs distanceInput transparently, so it can be
                        // used inside another command.
                        Cu.MenuMacro menuMacro = new Cu.MenuMacro(macroGroup, "Distance Input", "'distanceInput", "ID_INFO");                     // the 2nd param is the menu item label

                        Cu.ButtonItem bi = new Cu.ButtonItem(btnGrp, menuMacro);

                        btnGrp.ButtonItems[0].Replace(bi);

                        // ************ potential error ahead
                        csLoad.Save(true);

                        string cuiFilename = csLoad.CUIFileBaseName;

                        // FILEDIA 0 makes cuiunload and cuiload take the file name from the
                        // command line instead of a dialog. The queued cuiload string sets FILEDIA
                        // back to 1 afterwards.
                        Acap.SetSystemVariable("FILEDIA", 0);
                        // SendStringToExecute only queues these commands. They run after
                        // Initialize returns, in the order queued: unload, reload, then ribbon.
                        Acap.DocumentManager.MdiActiveDocument.SendStringToExecute("cuiunload " + cuiFilename + " ", false, false, false);
                        Acap.DocumentManager.MdiActiveDocument.SendStringToExecute("cuiload " + cuiFilename + " filedia 1 ", false, false, false);
                        if (ribbonRemap == 1)
                            Acap.DocumentManager.MdiActiveDocument.SendStringToExecute("ribbon ", false, false, false);
                    }
                }
            }

            public void Terminate()
            {
                // anything that needs clearing up not covered by another event
            }
        }
    }

    /// <summary>
    /// Three-button choice form. Button_id records the pressed button as "1", "2" or "0" and is
    /// read after the form closes.
    /// </summary>
    public class cuMessageBox : System.Windows.Forms.Form
    {
        public Button btn2;
        public Button btnCancel;
        public Button btn1;
        public Label lblMessage;
        /// <summary>
        /// Stays "0" if the form is closed without pressing 1 or 2.
        /// </summary>
        public string Button_id = "0";
        private System.ComponentModel.IContainer components = null;

        public cuMessageBox()
        {
            InitializeComponent();
        }

        private void btn2_Click(object sender, EventArgs e)
        {
            Button_id = "2";
            Close();
        }

        private void btn1_Click(object sender, EventArgs e)
        {
            Button_id = "1";
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Button_id = "0";
            Close();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form: message label at the top, two wide choice buttons and a narrow
        /// Neither button in one row.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn2 = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btn1 = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn2
            // 
            this.btn2.Location = new System.Drawing.Point(198, 81);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(180, 33);
            this.btn2.TabIndex = 7;
            this.btn2.Text = "2";
            this.btn2.UseVisualStyleBackColor = true;
            this.btn2.Click += new System.EventHandler(this.btn2_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(384, 81);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 33);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Neither";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btn1
            // 
            this.btn1.Location = new System.Drawing.Point(12, 81);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(180, 33);
            this.btn1.TabIndex = 5;
            this.btn1.Text = "1";
            this.btn1.UseVisualStyleBackColor = true;
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(9, 7);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(50, 13);
            this.lblMessage.TabIndex = 9;
            this.lblMessage.Text = "Message";
            // 
            // cuMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 126);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btn1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "cuMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "cuMessageBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    public class Curves
    {
        /// <summary>
        /// Uses GetDistAtPoint as the test and treats any exception it throws as the point being
        /// off the curve.
        /// </summary>
        public bool isPointOnCurveGDAP(Curve cv, Point3d pt)
        {
            bool r;
            try { double d = cv.GetDistAtPoint(pt); r = true; }
            catch { r = false; }

            return r;
        }

        public bool isPointOnCurveGCP(Curve cv, Point3d pt)
        {
            bool r = false;
            try
            {
                // Passing false keeps the curve from being extended, so points beyond an open end
                // measure to the endpoint.
                Point3d p = cv.GetClosestPointTo(pt, false);
                // The point counts as on the curve when its distance to the closest point is
                // within the global equal-point tolerance.
                r = ((p - pt).Length <= Tolerance.Global.EqualPoint);
            }
            catch { r = false; }

            return r;
        }
    }

    public class customMessageBox
    {
        /// <summary>
        /// Fills the form's texts, shows it modally over the AutoCAD main window, and returns
        /// Button_id rather than the dialog result: "1" or "2" for the choice buttons, "0" for
        /// Neither or closing.
        /// </summary>
        public static string customMessageBoxMethod(string txtMessage, string txtTitle, string btn1Title, string btn2Title)
        {
            cuMessageBox frm = new cuMessageBox();

            frm.lblMessage.Text = txtMessage;
            frm.Text = txtTitle;
            frm.btn1.Text = btn1Title;
            frm.btn2.Text = btn2Title;

            // This replaces the form's own CenterScreen setting, so the box centers on the AutoCAD
            // window.
            frm.StartPosition = FormStartPosition.CenterParent;
            DialogResult dlgResult = Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Acap.MainWindow.Handle, frm, false);
            return frm.Button_id;
        }
    }

    public class Directories
    {
        /// <summary>
        /// Gets information about every .dwg file in the folder specified by di
        /// </summary>
        /// <param name="di">A DirectoryInfo variable type</param>
        /// <returns>Returns a FileInfo[] array which contains information about each .dwg file (but not subdirectories) in the specified directory</returns>
        public static FileInfo[] getDwgFiles(DirectoryInfo di)
        {
            // Only the folder itself is searched, and the pattern matches on the .dwg extension.
            return di.GetFiles("*.dwg", SearchOption.TopDirectoryOnly);
        }

        /// <summary>
        /// The names of the folders directly inside di, in name order.
        /// </summary>
        public static string[] subFolderNames(DirectoryInfo di)
        {
            DirectoryInfo[] subFolders = di.GetDirectories("*", SearchOption.TopDirectoryOnly);
            string[] names = new string[subFolders.Length];
            for (int i = 0; i < subFolders.Length; i++) names[i] = subFolders[i].Name;
            // Ordinal, case-ignoring order puts "A" before "b" whatever the case, and does not
            // follow culture rules.
            Array.Sort(names, StringComparer.OrdinalIgnoreCase);
            return names;
        }

    }
}
