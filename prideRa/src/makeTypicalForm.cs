/*
 * Collects what is needed to save selected drawing entities as a new typical DWG file: a name, an
 * optional description, an insertion point picked in the editor, and a selection of entities. Each
 * pick hides the form while the AutoCAD editor prompts, then shows it again and recomputes which
 * controls are enabled. Selecting also summarises the symbol data of each entity into enterprise
 * names, catalog names and part-number counts, which are shown in the data panel. Apply clones the
 * selection into a new database, stores the panel text as custom summary properties, and saves the
 * file under pathOfTypical, which the caller must set first.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using aCommon;
using blockTools;
using Common;
using psCommon;

namespace prideRa
{
    public partial class makeTypicalForm : Form
    {
        /// <summary>
        /// Native preview-thumbnail reader imported from the AutoCAD database library;
        /// GetPreviewBitmapFromDwg wraps it and receives the handles through the two ref
        /// parameters.
        /// </summary>
        [DllImport("acdb19.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "?acdbGetPreviewBitmapFromDwg@@YA_NPB_WPAPAUHBITMAP__@@PAPAUHPALETTE__@@@Z")]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool acdbGetPreviewBitmapFromDwg([MarshalAs(UnmanagedType.LPWStr), In] string pszDwgfilename, ref IntPtr pPreviewBmp, ref IntPtr pRetPal);

        /// <summary>
        /// Entities chosen by the last successful selection; null before any selection or after a
        /// cancelled one, which keeps the data panel and Apply disabled.
        /// </summary>
        private ObjectId[] newMakeObjectIds = null;
        /// <summary>
        /// Base point for the new typical; during Apply it is also written into the current
        /// drawing's Insbase for a while.
        /// </summary>
        private Point3d newMakeInsertionPoint = new Point3d();
        /// <summary>
        /// A default Point3d is the origin, so the point alone cannot tell a real pick from no
        /// pick; Apply stays disabled until this is true.
        /// </summary>
        private Boolean userSelectedInsertionPoint = false;

        /// <summary>
        /// Placeholder text for the description box; comparing against it decides whether the box
        /// shows the hint or user text, and Apply stores an empty description when they match.
        /// </summary>
        private String sMakeDescription = Properties.Settings.Default.sMakeDescription;

        /// <summary>
        /// Folder the DWG is saved into, set by the caller before Apply; the file path is this
        /// value, a backslash, the typed name and ".dwg".
        /// </summary>
        public String pathOfTypical = null;

        public makeTypicalForm()
        {
            InitializeComponent();
        }

        // This event occurs before the form is loaded.
        private void makeTypicalForm_Load(object sender, EventArgs e)
        {
            // The count starts at "0" to match the null selection.
            txtbxInsertionPoint.Text = "(Not Selected)";
            txtbxSelectObjects.Text = "0";
        }

        // This event occurs when the typical name is changed.
        private void txtbxNewTypicalName_TextChanged(object sender, EventArgs e)
        {
            // Apply also needs the name to pass valid.str, so both enable states are recomputed on
            // each change to the name.
            updatePanelButton();
            updateApplyButton();
        }

        // This event occurs when the textbox is focused.
        private void txtbxNewTypicalDescription_Enter(object sender, EventArgs e)
        {
            // Placeholder toggle: entering a box that shows the hint clears it for typing in
            // black, and entering an empty box puts the gray hint back.
            if (txtbxNewTypicalDescription.Text == sMakeDescription)
            {
                txtbxNewTypicalDescription.Text = "";
                txtbxNewTypicalDescription.ForeColor = Color.Black;
            }
            else if (txtbxNewTypicalDescription.Text == "")
            {
                txtbxNewTypicalDescription.Text = sMakeDescription;
                txtbxNewTypicalDescription.ForeColor = Color.Gray;
            }
        }

        // This event occurs when the textbox is clicked.
        private void txtbxNewTypicalDescription_Click(object sender, EventArgs e)
        {
            // Same toggle on click, except that the hint comes back only when the box is not
            // focused, so clicking into a box the user has just emptied leaves it empty.
            if (txtbxNewTypicalDescription.Text == sMakeDescription)
            {
                txtbxNewTypicalDescription.Text = "";
                txtbxNewTypicalDescription.ForeColor = Color.Black;
            }
            else if (txtbxNewTypicalDescription.Text == "" && !txtbxNewTypicalDescription.Focused)
            {
                txtbxNewTypicalDescription.Text = sMakeDescription;
                txtbxNewTypicalDescription.ForeColor = Color.Gray;
            }
        }

        // This event occurs when the Select Insertion Point button is clicked.
        private void btnInsertionPoint_Click(object sender, EventArgs e)
        {
            // The form is hidden so the user can pick in the drawing window, and it is shown again
            // whatever the prompt returns.
            this.Hide();
            Editor editor = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptPointOptions newPoint = new PromptPointOptions("Enter insertion point of new typical: ");
            PromptPointResult getNewPoint = editor.GetPoint(newPoint);
            if (getNewPoint.Status == PromptStatus.OK)
            {
                // Example: a pick at (10, 20, 0) is stored and shown as its three coordinates,
                // each formatted by aCommon.Methods.ToDistance, separated by commas.
                newMakeInsertionPoint = getNewPoint.Value;
                txtbxInsertionPoint.Text = string.Format("{0}, {1}, {2}", 
                                                          aCommon.Methods.ToDistance(newMakeInsertionPoint.X), 
                                                          aCommon.Methods.ToDistance(newMakeInsertionPoint.Y),
                                                          aCommon.Methods.ToDistance(newMakeInsertionPoint.Z));
                // Set only when the prompt returns OK; nothing in this handler sets it back to
                // false.
                userSelectedInsertionPoint = true;
            }
            else
            {
                newMakeObjectIds = null;
                txtbxSelectObjects.Text = "0";
            }
            this.Show();
            // Enable states are recomputed after the form is visible again, using the updated
            // fields.
            updatePanelButton();
            updateApplyButton();
        }

        // This event occurs when the Select Objects button is clicked.
        private void btnSelect_Click(object sender, EventArgs e)
        {
            Document curDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor editor = curDoc.Editor;
            this.Hide();
            PromptSelectionResult objectSelectionRes = selectionSetTools.Methods.ssGetPSR("Select entities for new typical: ");
            if (objectSelectionRes.Status == PromptStatus.OK)
            {
                // Accumulators for this selection: distinct enterprise names, distinct catalog
                // names, and a table whose rows pair a part number with its count stored as text.
                String[] newMakeEnterprise = new String[0];
                String[] newMakeCatalogNames = new String[0];
                String[,] newMakeQuantities = new String[0, 1];
                newMakeObjectIds = objectSelectionRes.Value.GetObjectIds();
                txtbxSelectObjects.Text = newMakeObjectIds.Count().ToString();
                // The panel boxes are cleared so a new selection replaces earlier results instead
                // of adding to them.
                txtbxEnterprise.Text = "";
                txtbxcatalogName.Text = "";
                txtbxQuantities.Text = "";

                psAcCommon.psSymbol retSymInfo = new psAcCommon.psSymbol();
                foreach (ObjectId tmpid in newMakeObjectIds)
                {
                    // Symbol data is read for each entity from the current database; each of the
                    // three values is skipped on its own when it fails valid.str.
                    retSymInfo = psAcCommon.getPsSymbolMethods.getPsSymbol(tmpid, curDoc.Database);
                    // The Contains checks keep names distinct, in the order they were first seen.
                    if (valid.str(retSymInfo.enterpriseName) && !newMakeEnterprise.Contains(retSymInfo.enterpriseName))
                    {
                        newMakeEnterprise = (String[])Common.Methods.ResizeArray(newMakeEnterprise, newMakeEnterprise.Length + 1);
                        newMakeEnterprise[newMakeEnterprise.Length - 1] = retSymInfo.enterpriseName;
                    }
                    if (valid.str(retSymInfo.catalogName) && !newMakeCatalogNames.Contains(retSymInfo.catalogName))
                    {
                        newMakeCatalogNames = (String[])Common.Methods.ResizeArray(newMakeCatalogNames, newMakeCatalogNames.Length + 1);
                        newMakeCatalogNames[newMakeCatalogNames.Length - 1] = retSymInfo.catalogName;
                    }
                    if (valid.str(retSymInfo.partNumber))
                    {
                        // Column 0 of the table is searched for the part number; a non-negative
                        // result is the row of the existing entry, whose count is parsed,
                        // incremented and written back.
                        int iResult = ArrayObject.doesContain(newMakeQuantities, 0, retSymInfo.partNumber);
                        if (iResult >= 0)
                        {
                            int iCount = Convert.ToInt16(newMakeQuantities[iResult, 1]);
                            iCount++;
                            newMakeQuantities[iResult, 1] = iCount.ToString();
                        }
                        else
                        {
                            // A part number not seen before gets a new last row with count "1".
                            // Example: parts A, B, A give the rows (A, 2) and (B, 1).
                            newMakeQuantities = Common.Methods.ResizeArray(ref newMakeQuantities, 2, (newMakeQuantities.GetLength(0) + 1));
                            newMakeQuantities[newMakeQuantities.GetLength(0) - 1, 0] = retSymInfo.partNumber;
                            newMakeQuantities[newMakeQuantities.GetLength(0) - 1, 1] = "1";
                        }
                    }
                }
                // Enterprise names are joined with ", "; a single name is shown as it is.
                if (newMakeEnterprise.Length > 0)
                {
                    string newMakeEnterpriseOutput = newMakeEnterprise[0];
                    if (newMakeEnterprise.Length > 1)
                    {
                        for (int i1 = 1; i1 < newMakeEnterprise.Length; i1++)
                            newMakeEnterpriseOutput = newMakeEnterpriseOutput + ", " + newMakeEnterprise[i1];
                    }
                    else
                        newMakeEnterpriseOutput = newMakeEnterprise[0];
                    txtbxEnterprise.Text = newMakeEnterpriseOutput;
                }
                // Catalog names are shown one per line.
                if (newMakeCatalogNames.Length > 0)
                {
                    string newMakeCatalogNamesOutput = newMakeCatalogNames[0];
                    for (int i2 = 1; i2 < newMakeCatalogNames.Length; i2++)
                        newMakeCatalogNamesOutput = newMakeCatalogNamesOutput + "\r\n" + newMakeCatalogNames[i2];
                    txtbxcatalogName.Text = newMakeCatalogNamesOutput;
                }
                if (newMakeQuantities.GetLength(0) > 0)
                {
                    string newMakeQuantitiesOutput = "";
                    // Rows are written from last to first, each as "number (count)" followed by a
                    // line break, so the A, B, A example prints "B (1)" and then "A (2)".
                    for (int i3 = newMakeQuantities.GetLength(0); i3 != 0; i3--)
                        newMakeQuantitiesOutput = newMakeQuantitiesOutput + newMakeQuantities[i3 - 1, 0] + " (" + newMakeQuantities[i3 - 1, 1] + ")\r\n";
                    txtbxQuantities.Text = newMakeQuantitiesOutput;
                }
            }
            else
            {
                // When the selection is not OK, the previous objects are dropped, which disables
                // the panel and Apply below.
                newMakeObjectIds = null;
                txtbxSelectObjects.Text = "0";
            }
            this.Show();
            updatePanelButton();
            updateApplyButton();
        }

        // This event occurs when the Cancel button is clicked.
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            this.DialogResult = DialogResult.Cancel;
        }

        // This event occurs when the Apply button is clicked.
        private void btnApply_Click(object sender, EventArgs e)
        {
            Boolean overwriteTypical = false;
            // Target file path; if the file exists, a Yes/No prompt appears, and answering No
            // leaves the form open with nothing written.
            FileInfo typicalPath = new FileInfo(pathOfTypical + "\\" + txtbxNewTypicalName.Text + ".dwg");
            if (typicalPath.Exists)
            {
                DialogResult overrideTyp = MessageBox.Show("Do you want to overwrite it?", "Typical " + txtbxNewTypicalName.Text + " already exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (overrideTyp == DialogResult.Yes)
                    overwriteTypical = true;
            }
            else
                overwriteTypical = true;
            if (overwriteTypical)
            {
                // Runs before any writing, with the full target path.
                aCommon.dwgFiles.makeDwgBak(typicalPath.FullName, false);
                Database currentDatabase = HostApplicationServices.WorkingDatabase;
                using (Transaction trans = currentDatabase.TransactionManager.StartTransaction())
                {
                    // The drawing's own base point is kept here because Insbase is set to the
                    // picked point during the export and restored after the outer transaction
                    // commits.
                    Point3d OriginalBasePt = currentDatabase.Insbase;
                    Database newDatabase = new Database(true, true);
                    // The active document is locked while its Insbase and entity visibility are
                    // changed from this form event handler.
                    using (DocumentLock docLock = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.LockDocument())
                    {
                        currentDatabase.Insbase = newMakeInsertionPoint;
                        using (Transaction newdwg = newDatabase.TransactionManager.StartTransaction())
                        {
                            Document curDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                            // Every entity in view is hidden and then only the selected ones are
                            // shown, so only the selection is visible while cloning and saving;
                            // the in-view set is turned back on after the save.
                            ObjectId[] visibleentities = selectionSetTools.Methods.ssGetAllInView();
                            aCommon.Visibility.turnOffVisiblity(visibleentities);
                            aCommon.Visibility.turnOnVisiblity(newMakeObjectIds);
                           
                            newDatabase.Insbase = newMakeInsertionPoint;

                            // The new database was created with default contents, so its block
                            // table already holds a model space to receive the clones.
                            BlockTable blockTable = (BlockTable)newdwg.GetObject(newDatabase.BlockTableId, OpenMode.ForRead);
                            BlockTableRecord modelSpace = (BlockTableRecord)newdwg.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                            IdMapping idMap = new IdMapping();
                            ObjectIdCollection entitiesToClone = new ObjectIdCollection();
                            for (int i = 0; i < newMakeObjectIds.Length; i++)
                                entitiesToClone.Add(newMakeObjectIds[i]);

                            // Clones the selected entities into that model space; with
                            // DuplicateRecordCloning.Replace, records that already exist in the
                            // new database take the source definitions.
                            currentDatabase.WblockCloneObjects(entitiesToClone, modelSpace.ObjectId, idMap, DuplicateRecordCloning.Replace, false);

                            DatabaseSummaryInfoBuilder infoBuilder = new DatabaseSummaryInfoBuilder();
                            // Property names come from settings; the description is stored empty
                            // when the box still shows the placeholder.
                            infoBuilder.CustomProperties.Add(Properties.Settings.Default.sDescription, (txtbxNewTypicalDescription.Text == sMakeDescription) ? "" : txtbxNewTypicalDescription.Text);
                            infoBuilder.CustomProperties.Add(Properties.Settings.Default.sEnterprise, txtbxEnterprise.Text);
                            infoBuilder.CustomProperties.Add(Properties.Settings.Default.sCatalogName, txtbxcatalogName.Text);
                            infoBuilder.CustomProperties.Add(Properties.Settings.Default.sQuantities, txtbxQuantities.Text);

                            newDatabase.SummaryInfo = infoBuilder.ToDatabaseSummaryInfo();
                            // The commit comes before SaveAs, so the cloned entities and the
                            // summary info are in the database that gets written.
                            newdwg.Commit();

                            newDatabase.SaveAs(pathOfTypical + "\\" + txtbxNewTypicalName.Text + ".dwg", DwgVersion.AC1024);
                            entitiesToClone.Dispose();
                            aCommon.Visibility.turnOnVisiblity(visibleentities);
                        }
                        trans.Commit();
                        currentDatabase.Insbase = OriginalBasePt;
                    }
                }
                // The form closes with OK only on the save path; declining to overwrite skips
                // this.
                this.Close();
                this.DialogResult = DialogResult.OK;
            }
        }

        // This method retrieves the bitmap image for the designated DWG.
        private Bitmap GetPreviewBitmapFromDwg(string fileName)
        {
            // Both handles start at zero; if the bitmap handle is still zero after the call, the
            // method returns null instead of an image.
            var pPreviewBmp = new IntPtr();
            var pRetPal = new IntPtr();
            acdbGetPreviewBitmapFromDwg(fileName, ref pPreviewBmp, ref pRetPal);

            if (pPreviewBmp.Equals(IntPtr.Zero))
                return null;
            else
                return Image.FromHbitmap(pPreviewBmp);
        }

        // This method decides if the apply button should be enabled.
        private Boolean shouldApplyBeEnabled()
        {
            // All conditions are required: a name passing valid.str, a non-null and non-empty
            // selection, and a picked insertion point.
            if (valid.str(txtbxNewTypicalName.Text) && (newMakeObjectIds != null) && (newMakeObjectIds.Count() > 0) && userSelectedInsertionPoint)
                return true;
            else
                return false;
        }

        // This method decides if the panel should be enabled.
        private Boolean shouldPanelBeEnabled()
        {
            // The panel depends only on having selected objects, not on the name or the point.
            if ((newMakeObjectIds != null) && (newMakeObjectIds.Count() > 0))
                return true;
            else
                return false;
        }

        // This method determines if the apply button should be enabled.
        private void updateApplyButton()
        {
            if (shouldApplyBeEnabled())
                btnApply.Enabled = true;
            else
                btnApply.Enabled = false;
        }

        // This method determines if the panel should be enabled.
        private void updatePanelButton()
        {
            // The panel and every label and box inside it are switched together, so the data stays
            // greyed out until a selection exists.
            if (shouldPanelBeEnabled())
            {
                pnlData.Enabled = true;
                lblEnterprise.Enabled = true;
                lblcatalogNames.Enabled = true;
                lblQuantities.Enabled = true;
                txtbxEnterprise.Enabled = true;
                txtbxcatalogName.Enabled = true;
                txtbxQuantities.Enabled = true;
            }
            else
            {
                pnlData.Enabled = false;
                lblEnterprise.Enabled = false;
                lblcatalogNames.Enabled = false;
                lblQuantities.Enabled = false;
                txtbxEnterprise.Enabled = false;
                txtbxcatalogName.Enabled = false;
                txtbxQuantities.Enabled = false;
            }
        }
    }
}
