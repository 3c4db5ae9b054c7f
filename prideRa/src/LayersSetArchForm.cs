/*
 * Shows a dialog of seven rows, one per architectural element (wall lines, door lines and jambs,
 * window jambs, lines, glass and sill). Each row is a layerUC that pairs a drawing layer with a
 * colour and a linetype. The constructor first seeds default layers and values when the drawing
 * has only one layer. It then fills each row from values saved under the regFolder key path,
 * asking through modal dialogs whenever a saved colour or linetype disagrees with the layer's own.
 * Static flags and the resolved-name arrays carry those answers from row to row, so rows that
 * share a layer are settled once. OK saves every row and writes its colour and linetype onto the
 * layer, while Import and Export move the same values through an ini file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Windows;

using Common;

using aCommon;
using aForms = aCommon.aFormControls;

using layerTools;
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using blockTools;

namespace prideRa {
    public partial class LayersSetArchForm : System.Windows.Forms.Form {
        /// <summary>
        /// Key path for saved values: each row stores seven values under it, each name starting
        /// with the row's regSubKey, as saveLayerUC shows.
        /// </summary>
        public static string regFolder = string.Format("Software\\{0}\\{1}\\", psCommon.Methods.companyName, Commands.psSetLayersSoftwareName);
        private static string sAr = Properties.Settings.Default.sDoor;
        private static string sWall = Properties.Settings.Default.sWall;
        private static string sDoor = Properties.Settings.Default.sDoor;
        private static string sJambs = Properties.Settings.Default.sJambs;
        private static string sWindow = Properties.Settings.Default.sWindow;
        private static string sLines = Properties.Settings.Default.sLines;
        private static string sGlass = Properties.Settings.Default.sGlass;
        private static string sSill = Properties.Settings.Default.sSill;
        private static string psLayerIO = Properties.Settings.Default.psLayerIO;
        /// <summary>
        /// Subkey names join two setting words with no space; the labels passed to setLayerUC in
        /// the constructor put a space between them instead.
        /// </summary>
        private static string doorJambs = string.Format("{0}{1}", sDoor, sJambs);
        private static string windowJambs = string.Format("{0}{1}", sWindow, sJambs);
        private static string windowGlass = string.Format("{0}{1}", sWindow, sGlass);
        private static string windowSill = string.Format("{0}{1}", sWindow, sSill);
        /// <summary>
        /// Default layer names put Ar in front of the setting words.
        /// </summary>
        private static string defaultWallLayer = string.Format("Ar{0}", sWall);
        private static string defaultDoorLayer = string.Format("Ar{0}", sDoor);
        private static string defaultWindowLayer = string.Format("Ar{0}", sWindow);
        private static string defaultWindowGlassLayer = string.Format("Ar{0}", windowGlass);
        private static string defaultWindowSillLayer = string.Format("Ar{0}", windowSill);

        /// <summary>
        /// Drawing layers, refreshed through getAllLayers. Lookups index this array with positions
        /// taken from allLayerNames(), so the two lists are expected to share one order.
        /// </summary>
        private Autodesk.AutoCAD.DatabaseServices.LayerTableRecord[] layers;
        /// <summary>
        /// Seven subkeys in the same order as allUCs; the constructor's switch maps each position
        /// to a default layer.
        /// </summary>
        public static string[] regSubKeys = {
            sWall,
            sDoor,
            string.Format("{0}{1}", sDoor, sJambs),
            string.Format("{0}{1}", sWindow, sJambs),
            sWindow,
            string.Format("{0}{1}", sWindow, sGlass),
            string.Format("{0}{1}", sWindow, sSill)};

        /// <summary>
        /// Static and replaced by each new form, so it always holds the rows of the form built
        /// last.
        /// </summary>
        public static layerUC[] allUCs;
        /// <summary>
        /// Set only by btnApply_Click and checked when the form closes.
        /// </summary>
        private bool apply = false;
        /// <summary>
        /// Three parallel arrays indexed alike: name, ACI colour and description of each default
        /// layer, e.g. index 1 is the door layer with colour 50.
        /// </summary>
        private string[] defaultLayers = { defaultWallLayer, defaultDoorLayer, defaultWindowLayer, defaultWindowGlassLayer, defaultWindowSillLayer };
        private short[] defaultLayerColors = { 7, 50, 3, 4, 8 };
        private string[] defaultLayerDescriptions = { "Wall lines", "Door lines", "Window lines", "Window glass lines", "Window sill lines" };

        /// <summary>
        /// Names of layers whose colour or linetype an earlier row has already settled. setLayerUC
        /// appends each row's layer, so later rows on the same layer copy the first row's values.
        /// </summary>
        private string[] layerColorsResolved = new string[] { };
        private string[] layerLinetypesResolved = new string[] { };
        private string[] layersPlottableResolved = new string[] { };
        /// <summary>
        /// Static answers from the resolution dialogs, shared by every row and every call; the
        /// constructor resets them so one form's choices do not carry into the next.
        /// </summary>
        private static bool applyColorResolutionToAll = false;
        private static bool applyLinetypeResolutionToAll = false;
        private static bool applyStandardColorToAll = false;

        public LayersSetArchForm() {
            applyColorResolutionToAll = false;
            applyLinetypeResolutionToAll = false;
            applyStandardColorToAll = false;
            layers = getAllLayers();

            // An empty drawing gets the default layers and matching saved values below. Colour
            // prompts are switched off because the saved values are taken from the layers just
            // created.
            if (layers.Length <= 1) { // only layer 0
                applyColorResolutionToAll = true;

                // Pads the colours to the number of default layers when shorter; with five entries
                // in each as declared, this does not run.
                if (defaultLayers.Count() > defaultLayerColors.Count()) {
                    for (int i = defaultLayerColors.Count() - 1; defaultLayerColors.Count() < defaultLayers.Count(); i++) {
                        defaultLayerColors = (short[])Common.Methods.ResizeArray(defaultLayerColors, defaultLayerColors.Length + 1);
                        defaultLayerColors[i] = 7;
                    }
                }
                if (defaultLayers.Count() > defaultLayerDescriptions.Count()) {
                    for (int i = defaultLayerDescriptions.Count() - 1; defaultLayerDescriptions.Count() < defaultLayerDescriptions.Count(); i++) {
                        defaultLayerDescriptions = (string[])Common.Methods.ResizeArray(defaultLayerDescriptions, defaultLayerDescriptions.Length + 1);
                        defaultLayerDescriptions[i] = "";
                    }
                }

                // Creates the five default layers, each with the Continuous linetype, before
                // anything reads them.
                for (int i = 0; i < defaultLayers.Length; i++)
                    layerTools.Methods.createLayer(defaultLayers[i], defaultLayerColors[i], "Continuous", defaultLayerDescriptions[i]);

                for (int i = 0; i < regSubKeys.Length; i++) {
                    LayerTableRecord ltr = null;

                    // Maps subkey positions to layers: door lines and door jambs (1, 2) share the
                    // door layer, and window jambs and window lines (3, 4) share the window layer.
                    switch (i) {
                        case 0:
                            ltr = layerTools.Methods.getLayer(defaultWallLayer);
                            break;
                        case 1:
                        case 2:
                            ltr = layerTools.Methods.getLayer(defaultDoorLayer);
                            break;
                        case 3:
                        case 4:
                            ltr = layerTools.Methods.getLayer(defaultWindowLayer);
                            break;
                        case 5:
                            ltr = layerTools.Methods.getLayer(defaultWindowGlassLayer);
                            break;
                        case 6:
                            ltr = layerTools.Methods.getLayer(defaultWindowSillLayer);
                            break;
                    }

                    // Saves the layer's name and colour and Continuous under this subkey, so
                    // setLayerUC later reads values that agree with the layer.
                    if (ltr != null)
                        saveLayerUC(regSubKeys[i], ltr.Name, ltr.Color.ColorMethod.ToString(), ltr.Color.ColorIndex.ToString(), ltr.Color.ColorValue.R.ToString(), ltr.Color.ColorValue.G.ToString(), ltr.Color.ColorValue.B.ToString(), "Continuous");
                    // Refreshes layers so later lookups see the newly created ones.
                    layers = getAllLayers();
                }
            }

            InitializeComponent();

            allUCs = new layerUC[] { wallLinesUC, doorLinesUC, doorJambsUC, windowJambsUC, windowLinesUC, windowGlassUC, windowSillUC }; // must be in this order!

            for (int i = 0; i < allUCs.Count(); i++)
                allUCs[i].parentForm = this;

            this.Text = Commands.psSetLayersTitle;

            // Rows are filled in this order, and the order matters. A row whose layer an earlier
            // row already resolved copies that row's colour and linetype, e.g. doorJambsUC on the
            // door layer after doorLinesUC.
            setLayerUC(wallLinesUC, sWall, sWall, defaultWallLayer);
            setLayerUC(doorLinesUC, sDoor, sDoor, defaultDoorLayer);
            setLayerUC(doorJambsUC, string.Format("{0} {1}", sDoor, sJambs), doorJambs, defaultDoorLayer);
            setLayerUC(windowJambsUC, string.Format("{0} {1}", sWindow, sJambs), windowJambs, defaultWindowLayer);
            setLayerUC(windowLinesUC, sWindow, sWindow, defaultWindowLayer);
            setLayerUC(windowGlassUC, string.Format("{0} {1}", sWindow, sGlass), windowGlass, defaultWindowGlassLayer);
            setLayerUC(windowSillUC, string.Format("{0} {1}", sWindow, sSill), windowSill, defaultWindowSillLayer);
        }

        /// <summary>
        /// Opens the layer-creation dialog. On OK it refreshes layers and rebuilds every row's
        /// list, keeping the current text selected when that name still exists.
        /// </summary>
        private void btnCreateLayer_Click(object sender, EventArgs e) {
            var form = new LayerCreate();

            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            DialogResult dr = acApp.ShowModalDialog(this, form, false);
            if (dr == DialogResult.OK) {
                layers = getAllLayers();

                for (int i = 0; i < allUCs.Count(); i++) {
                    string selectedItem = allUCs[i].cmbBxLayerName.Text;
                    loadSetLayerNames(allUCs[i].cmbBxLayerName, selectedItem);
                }
            }
        }

        /// <summary>
        /// The dialog is owned by the AutoCAD main window rather than by this form, and its result
        /// is not used here.
        /// </summary>
        private void btnCopyToAll_Click(object sender, EventArgs e) {
            var form = new copyToAllForm();

            form.StartPosition = FormStartPosition.CenterParent;
            acApp.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, form, false);
        }

        /// <summary>
        /// Reads one ini section per row, keyed by regSubKey, in the layout txtbtnExport_Click
        /// writes. A missing key falls back to the wall default layer, to ACI 1 with RGB 255,0,0,
        /// or to Continuous.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e) {
            string fileName = "dordeLinLayers.ini";
            var openFileDiaolg = new Autodesk.AutoCAD.Windows.OpenFileDialog(string.Format("Select {0} import file", fileName), fileName, "ini", "Export Architectural Layers", Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.NoUrls);

            if (openFileDiaolg.ShowDialog() == DialogResult.OK) {
                string fullFileName = openFileDiaolg.Filename;
                System.IO.FileInfo file = new System.IO.FileInfo(fullFileName);
                // A chosen path that does not exist ends the import without a message.
                if (file.Exists) {
                    // Import accepts only a file whose name equals dordeLinLayers.ini,
                    // ignoring case. Any other file cancels with a message.
                    if (file.Name.ToUpper() == fileName.ToUpper()) {
                        var f = new IniFile(file.FullName);

                        foreach (var uc in allUCs) {
                            // A layer name absent from the drawing selects the first name in the
                            // sorted list, and the colour check below then runs against that
                            // layer.
                            setLayerName(uc, f.GetString(uc.regSubKey, "layerName", defaultWallLayer));

                            LayerTableRecord ltr = layers[Array.IndexOf(allLayerNames(), uc.cmbBxLayerName.Text)];
                            // This setColor overload may ask the user when the imported colour
                            // differs from the layer's; the setLinetype overload after it never
                            // asks.
                            setColor(uc, ltr, f.GetString(uc.regSubKey, "colorMethod", ColorMethod.ByAci.ToString()), f.GetString(uc.regSubKey, "colorIndex", "1"), f.GetString(uc.regSubKey, "colorR", "255"), f.GetString(uc.regSubKey, "colorG", "0"), f.GetString(uc.regSubKey, "colorB", "0"));
                            setLinetype(uc, f.GetString(uc.regSubKey, "linetypeName", "Continuous"));
                        }

                    } else
                        MessageBox.Show(string.Format("The file selected was not {0} so the Import is being canceled.", fileName));
                }
            }
        }

        /// <summary>
        /// Lets the user pick a folder only, then writes the file named by the psLayerIO setting
        /// into it, deleting any earlier copy first.
        /// </summary>
        private void txtbtnExport_Click(object sender, EventArgs e) {
            var openFileDiaolg = new Autodesk.AutoCAD.Windows.OpenFileDialog(string.Format("Select folder to Export {0} file to", psLayerIO), psLayerIO, "ini", "Export Architectural Layers", Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.AllowFoldersOnly);

            if (openFileDiaolg.ShowDialog() == DialogResult.OK) {
                string fileName = string.Format("{0}\\{1}", openFileDiaolg.Filename, psLayerIO);
                System.IO.FileInfo file = new System.IO.FileInfo(fileName);

                if (file.Exists)
                    file.Delete();

                System.IO.StreamWriter wr = new System.IO.StreamWriter(fileName);

                // For each row, writes a section [regSubKey] with layerName, colorMethod,
                // colorIndex, colorR, colorG, colorB and linetypeName, the keys btnImport_Click
                // reads. Every row must hold a colour and a linetype by this point.
                foreach (var uc in allUCs) {
                    wr.WriteLine("[{0}]", uc.regSubKey);
                    wr.WriteLine("layerName={0}", uc.cmbBxLayerName.Text);
                    wr.WriteLine("colorMethod={0}", uc.clr.ColorMethod);
                    wr.WriteLine("colorIndex={0}", uc.clr.ColorIndex);
                    wr.WriteLine("colorR={0}", uc.clr.ColorValue.R);
                    wr.WriteLine("colorG={0}", uc.clr.ColorValue.G);
                    wr.WriteLine("colorB={0}", uc.clr.ColorValue.B);
                    wr.WriteLine("linetypeName={0}", uc.ltr.Name);
                }

                wr.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Each row is saved and then written onto its layer, one row at a time. Rows that share a
        /// layer write it more than once, so the later row wins, e.g. doorJambsUC over doorLinesUC
        /// on the same layer.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e) {
            apply = true;

            saveLayerUC(wallLinesUC, sWall); updateLayer(wallLinesUC);
            saveLayerUC(doorLinesUC, sDoor); updateLayer(doorLinesUC);
            saveLayerUC(doorJambsUC, string.Format("{0}{1}", sDoor, sJambs)); updateLayer(doorJambsUC);
            saveLayerUC(windowJambsUC, string.Format("{0}{1}", sWindow, sJambs)); updateLayer(windowJambsUC);
            saveLayerUC(windowLinesUC, sWindow); updateLayer(windowLinesUC);
            saveLayerUC(windowGlassUC, string.Format("{0}{1}", sWindow, sGlass)); updateLayer(windowGlassUC);
            saveLayerUC(windowSillUC, string.Format("{0}{1}", sWindow, sSill)); updateLayer(windowSillUC);

            Close();
        }

        private void LayersSetArchForm_FormClosed(object sender, FormClosedEventArgs e) {
            if (!apply) {
                Close();
            }
        }

        /// <summary>
        /// Fills one row: its label, its layer name from the saved value or the default, then its
        /// colour and linetype. It must run after allUCs is set, since findLayerNameUC searches it.
        /// </summary>
        private void setLayerUC(layerUC uc, string lbl, string regSubKey, string defaultLyrName) {
            uc.regSubKey = regSubKey;
            uc.lblContent.Text = string.Format("{0} Lines", lbl);

            string ln = Common.Methods.readLast(regFolder, string.Format("{0}LinesLayerName", regSubKey));
            // An empty or missing saved name falls back to the row's default layer.
            if ((ln == "") || (ln == null))
                ln = defaultLyrName;
            
            setLayerName(uc, ln);
            ln = uc.cmbBxLayerName.Text; // the layer the row shows: a name the drawing lacks falls back to its first layer
            // Looks the record up by position in the unsorted name list, not in the combo's sorted
            // one.
            LayerTableRecord ltr = layers[Array.IndexOf(allLayerNames(), uc.cmbBxLayerName.Text)];

            // When an earlier row has already settled this layer, the first such row's colour is
            // copied instead of this row's saved one. If no row qualifies, the row's colour is
            // left as it was.
            if (layerColorsResolved.Contains(ln)) {
                layerUC findUC = findLayerNameUC(allUCs, ln);
                if ((findUC != null) && findUC.clr != null) {
                    setColor(uc, ltr, findUC.clr.ColorMethod.ToString(), findUC.clr.ColorIndex.ToString(), findUC.clr.ColorValue.R.ToString(), findUC.clr.ColorValue.G.ToString(), findUC.clr.ColorValue.B.ToString());
                }
            } else {
                // Otherwise the five saved parts go to setColor; if any part was never saved,
                // setColor falls back as its summary describes.
                string cm = Common.Methods.readLast(regFolder, string.Format("{0}LinesColorMethod", regSubKey));
                string ci = Common.Methods.readLast(regFolder, string.Format("{0}LinesColorIndex", regSubKey));
                string cr = Common.Methods.readLast(regFolder, string.Format("{0}LinesLayerColorR", regSubKey));
                string cg = Common.Methods.readLast(regFolder, string.Format("{0}LinesLayerColorG", regSubKey));
                string cb = Common.Methods.readLast(regFolder, string.Format("{0}LinesLayerColorB", regSubKey));
                setColor(uc, ltr, cm, ci, cr, cg, cb);
            }
            // Records the layer so later rows on it skip their own saved colour.
            if (!layerColorsResolved.Contains(ln)) {
                layerColorsResolved = (string[])Common.Methods.ResizeArray(layerColorsResolved, layerColorsResolved.Length + 1);
                layerColorsResolved[layerColorsResolved.Length - 1] = ln;
            }

            // Linetype follows the same pattern: copy it from the first row already on this layer,
            // or else read the saved name.
            if (layerLinetypesResolved.Contains(ln)) {
                layerUC findUC = findLayerNameUC(allUCs, ln);
                if ((findUC != null) && findUC.ltr != null) {
                  setLinetype(uc, ltr, findUC.ltr.Name);
                }
            } else {
                string ln2 = Common.Methods.readLast(regFolder, string.Format("{0}LinesLinetypeName", regSubKey));
                setLinetype(uc, ltr, ln2);
            }
            if (!layerLinetypesResolved.Contains(ln)) {
                layerLinetypesResolved = (string[])Common.Methods.ResizeArray(layerLinetypesResolved, layerLinetypesResolved.Length + 1);
                layerLinetypesResolved[layerLinetypesResolved.Length - 1] = ln;
            }
        }

        private void setLayerName(layerUC uc, string layerName) {
            loadSetLayerNames(uc.cmbBxLayerName, layerName);
        }

        /// <summary>
        /// If any colour part is null, the colour already on the row is kept and then compared with
        /// the layer. The layer's own colour is used when the row has no colour at all.
        /// </summary>
        public static void setColor(layerUC uc, LayerTableRecord ltr, string colorMethod, string colorIndex, string colorR, string colorG, string colorB) {
            // Builds a colour only when all five parts are present.
            if ((colorMethod != null) && (colorIndex != null) && (colorR != null) && (colorG != null) && (colorB != null))
                uc.clr = aCommon.Colors.createColor(colorMethod, colorIndex, colorR, colorG, colorB);

            if (uc.clr != null) {
                // When the two colours differ and no earlier answer covers all rows, the user
                // chooses between the saved colour and the layer colour. Cancel keeps the layer's
                // colour. OK keeps the saved one, and makes later rows that are not prompted keep
                // theirs too.
                if ((ltr.Color != uc.clr) && !applyColorResolutionToAll) {
                    var form = new chooseLayerColor(uc.cmbBxLayerName.Text, uc.clr, ltr.Color);
                    form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

                    DialogResult dr = acApp.ShowModalDialog(uc.Parent, form, false);

                    if (dr != DialogResult.OK) {
                        applyStandardColorToAll = false;
                        uc.clr = ltr.Color;
                    } else
                        applyStandardColorToAll = true;
                    // A ticked box stops this dialog for every later row and call until a new form
                    // resets it.
                    applyColorResolutionToAll = form.chkBxApplyToAll.Checked;
                } else {
                    // Without a prompt, the layer colour wins unless an earlier OK chose the saved
                    // colours.
                    if (!applyStandardColorToAll)
                        uc.clr = ltr.Color;
                }

            } else
                uc.clr = ltr.Color; // no saved colour: the layer's own
            // Shows the result on the row's colour button.
            if (uc.clr != null)
                aForms.setButtonColorText(uc.btnColor, uc.clr);
        }

        /// <summary>
        /// Sets a row's colour without looking at any layer or asking the user; if any part is
        /// missing the row gets ACI 1.
        /// </summary>
        public static void setColor(layerUC uc, string colorMethod, string colorIndex, string colorR, string colorG, string colorB) {
            if ((colorMethod != null) && (colorIndex != null) && (colorR != null) && (colorG != null) && (colorB != null))
                uc.clr = aCommon.Colors.createColor(colorMethod, colorIndex, colorR, colorG, colorB);
            else
                uc.clr = Color.FromColorIndex(ColorMethod.ByAci, (short)1); // the default red
            if (uc.clr != null)
                aForms.setButtonColorText(uc.btnColor, uc.clr);
        }

        /// <summary>
        /// Sets the linetype for the given layer
        /// </summary>
        /// <param name="uc">The UC.</param>
        /// <param name="ltr">The LTR.</param>
        /// <param name="linetypeName">Name of the linetype.</param>
        public static void setLinetype(layerUC uc, LayerTableRecord ltr, string linetypeName) {
            if (linetypeName != null)
                uc.ltr = Linetypes.getLinetype(linetypeName, true);

            if ((uc.ltr != null) && (ltr != null)) {
                LinetypeTableRecord temp = Linetypes.getLinetype(ltr.LinetypeObjectId);
                // Compares the layer's current linetype name with the requested name, not with
                // uc.ltr, and the comparison is case-sensitive. A null name, or e.g. continuous
                // against Continuous, still prompts. Cancel keeps the layer's linetype and OK
                // keeps the requested one.
                if ((temp.Name != linetypeName) && !applyLinetypeResolutionToAll) {
                    
                    var form = new chooseLayerLinetype(ltr.Name, uc.ltr, temp);
                    form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

                    DialogResult dr = acApp.ShowModalDialog(uc.Parent, form, false);

                    if (dr != DialogResult.OK)
                        uc.ltr = temp;

                    // A ticked box stops this dialog for later rows and calls until the next form
                    // resets it.
                    applyLinetypeResolutionToAll = form.chkBxApplyToAll.Checked;
                }
            }

            if (uc.ltr != null)
                aForms.setButtonLinetypeText(uc.btnLinetype, uc.ltr);
        }

        /// <summary>
        /// Sets the linetype for the given layer
        /// </summary>
        /// <param name="uc">The UC.</param>
        /// <param name="linetypeName">Name of the linetype.</param>
        public static void setLinetype(layerUC uc, string linetypeName) {
            // Never shows a dialog; a null name gives Continuous.
            if (linetypeName != null)
                uc.ltr = Linetypes.getLinetype(linetypeName, true);
            else
                uc.ltr = Linetypes.getLinetype("Continuous");

            if (uc.ltr != null) {
                aForms.setButtonLinetypeText(uc.btnLinetype, uc.ltr);
            }
        }

        /// <summary>
        /// Turns a row into strings, so the row must already hold a colour and a linetype.
        /// </summary>
        private void saveLayerUC(layerUC uc, string regSubKey) {
            saveLayerUC(regSubKey, uc.cmbBxLayerName.Text, uc.clr.ColorMethod.ToString(), uc.clr.ColorIndex.ToString(), uc.clr.ColorValue.R.ToString(), uc.clr.ColorValue.G.ToString(), uc.clr.ColorValue.B.ToString(), uc.ltr.Name);
        }

        /// <summary>
        /// Writes seven values whose names are the subkey followed by Lines and a suffix, the same
        /// names setLayerUC reads. For example, the wall row's colour index is stored as sWall
        /// followed by LinesColorIndex.
        /// </summary>
        private void saveLayerUC(string regSubKey, string layerName, string colorMethod, string colorIndex, string colorR, string colorG, string colorB, string linetypeName) {
            Common.Methods.saveLast(regFolder, string.Format("{0}LinesLayerName", regSubKey), layerName);

            Common.Methods.saveLast(regFolder, string.Format("{0}LinesColorMethod", regSubKey), colorMethod);
            Common.Methods.saveLast(regFolder, string.Format("{0}LinesColorIndex", regSubKey), colorIndex);

            Common.Methods.saveLast(regFolder, string.Format("{0}LinesLayerColorR", regSubKey), colorR);
            Common.Methods.saveLast(regFolder, string.Format("{0}LinesLayerColorG", regSubKey), colorG);
            Common.Methods.saveLast(regFolder, string.Format("{0}LinesLayerColorB", regSubKey), colorB);

            Common.Methods.saveLast(regFolder, string.Format("{0}LinesLinetypeName", regSubKey), linetypeName);
        }

        /// <summary>
        /// Writes the row's colour and linetype onto the layer the row names; a name that is not
        /// found changes nothing.
        /// </summary>
        private void updateLayer(layerUC uc) {
            LayerTableRecord ltr = null;
            ltr = layerTools.Methods.getLayer(uc.cmbBxLayerName.Text);
            if (ltr != null) {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                // Locks the active document and opens the layer for write inside a transaction.
                // The changes are kept only if Commit runs, because disposing an uncommitted
                // transaction aborts it.
                using (DocumentLock docLock = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
                using (Transaction docTrans = doc.TransactionManager.StartTransaction()) {
                    LayerTableRecord ltr4 = (LayerTableRecord)docTrans.GetObject(ltr.ObjectId, OpenMode.ForWrite);
                    if (ltr4 != null) {
                        ltr4.Color = uc.clr;
                        ltr4.LinetypeObjectId = uc.ltr.ObjectId;
                        docTrans.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first row that shows layerName and already holds both a colour and a
        /// linetype, or null if no row does.
        /// </summary>
        private layerUC findLayerNameUC(layerUC[] allUCs, string layerName) {
            for (int i = 0; i < allUCs.Length; i++) {
                if ((allUCs[i] != null) && valid.str(allUCs[i].cmbBxLayerName.Text) && (allUCs[i].cmbBxLayerName.Text == layerName) && (allUCs[i].clr != null) && (allUCs[i].ltr != null))
                    return allUCs[i];
            }
            return null;
        }

        private LayerTableRecord[] getAllLayers() {
            return layerTools.Methods.getAllLayers(null);
        }

        private string[] allLayerNames() {
            return layerTools.Methods.allLayerNames(false, null);
        }

        /// <summary>
        /// Sorts the names for display only. A name that is empty, null or not in the drawing
        /// selects index 0, the first name alphabetically.
        /// </summary>
        private void loadSetLayerNames(ComboBox cb, string layerName) {
            string[] layersList = allLayerNames();
            Array.Sort<string>(layersList);

            int index = 0;
            if (valid.str(layerName) && layersList.Contains(layerName))
                index = Array.IndexOf(layersList, layerName);

            cb.Items.Clear();
            cb.Items.AddRange(layersList);
            cb.SelectedIndex = index;
        }
    }
}
