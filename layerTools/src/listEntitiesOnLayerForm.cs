/*
 * Lets the user pick layers of the active AutoCAD drawing and then list, highlight or erase the
 * entities on them, with optional isolation, merging and purging. Load restores the last choices
 * through gMethods.readLast and fills the list box from Methods.allLayerNames, optionally with
 * counts appended. The loaded flag becomes true only when the form is shown, which keeps the
 * CheckedChanged handlers from rebuilding the list while Load is setting the boxes. An item with
 * counts has its suffix start two spaces before "(", so each place that needs a bare layer name
 * cuts the text there. OK saves the choices, then lists, erases and purges in that order and
 * closes; double-click or the merge button opens mergeLayerDialog and refreshes the list
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using aCmgd = Autodesk.AutoCAD.ApplicationServices.Core;
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using acAppMgd = Autodesk.AutoCAD.ApplicationServices;
using acBlkTabRec = Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
using acBln = Autodesk.AutoCAD.DatabaseServices.BlockReference;
using acComm = aCommon.CommandLine;
using acData = Autodesk.AutoCAD.DatabaseServices;
using acEd = Autodesk.AutoCAD.EditorInput;
using acLyrTabRec = Autodesk.AutoCAD.DatabaseServices.LayerTableRecord;

using gMethods = Common.Methods;

namespace layerTools
{
    public partial class listEntitiesOnLayerForm : Form
    {
        /// <summary>
        /// The active document, its editor and database, read at each use.
        /// </summary>
        static acAppMgd.Document acActiveDoc { get { return aCmgd.Application.DocumentManager.MdiActiveDocument; } }
        static acEd.Editor acActiveDocEd { get { return acActiveDoc.Editor; } }
        static acData.Database acCurDb { get { return acActiveDoc.Database; } }
        /// <summary>
        /// xrefYesNo starts from the registry and is kept in step with the xref checkbox;
        /// entityYesNo is set only in Load, and later code reads chkBxEntityCount directly.
        /// </summary>
        bool xrefYesNo, entityYesNo;
        /// <summary>
        /// visibleLayers writes each selected item's raw text here, but saveSettingsToRegistry
        /// overwrites it with the comma-joined bare names that closeAndComplete passes to
        /// listEntsOnLyr.
        /// </summary>
        string layerSelected = null;
        /// <summary>
        /// Stays false through Load and becomes true in the Shown handler; the CheckedChanged
        /// handlers act only when it is true.
        /// </summary>
        bool loaded = false;
        /// <summary>
        /// Mirrors chkBxPurge; closeAndComplete reads this field rather than the checkbox.
        /// </summary>
        bool purgeYesNo = false;
        /// <summary>
        /// Set only by saveSettingsToRegistry, so it is null until OK is pressed.
        /// </summary>
        string listType = null;

        //get layer names into a string array
        string[] layerNames = Methods.allLayerNames(true, null);

        /// <summary>
        /// The layerNames field initializer has already run when this body starts, so the drawing's
        /// layer names are read before any control exists.
        /// </summary>
        public listEntitiesOnLayerForm()
        {
            InitializeComponent();
        }

        private void listEntitiesOnLayerForm_Load(object sender, EventArgs e)
        {
            //get type of listing from registry
            string lstTyp = gMethods.readLast(ListEntitiesOnLayer.regFolder, "listType");
            // A missing or unrecognised stored value falls through to "List both".
            if (lstTyp == "rdBtnList") rdBtnList.Checked = true;
            else if (lstTyp == "rdBtnSummary") rdBtnSummary.Checked = true;
            else rdBtnBoth.Checked = true;

            //check registry for xref layer option
            string tmpStr = gMethods.readLast(ListEntitiesOnLayer.regFolder, "chkBxXrefLayers");
            // Only the exact string "1" turns the option on; null or any other value leaves it
            // off.
            if ((tmpStr != null) && (tmpStr == "1")) xrefYesNo = true;
            else xrefYesNo = false;
            // Setting Checked raises chkBxXrefLayers_CheckedChanged, but loaded is still false, so
            // the list is not filled here; Load fills it further down.
            chkBxXrefLayers.Checked = xrefYesNo;

            //disable xref layer checkbox if there are none
            if (Methods.isXrefLayers(layerNames)) chkBxXrefLayers.Enabled = true;
            else chkBxXrefLayers.Enabled = false;

            //check registry for showing entity count
            tmpStr = gMethods.readLast(ListEntitiesOnLayer.regFolder, "chkBxEntityCount");
            if ((tmpStr != null) && (tmpStr == "1")) entityYesNo = true;
            else entityYesNo = false;
            chkBxEntityCount.Checked = entityYesNo;


            tmpStr = gMethods.readLast(ListEntitiesOnLayer.regFolder, "chkBxLayerOn");
            // The handler raised here also does nothing yet because loaded is false; the isolation
            // itself is done by Load after the list box has been filled.
            if ((tmpStr != null) && (tmpStr == "1")) chkBxLayerOn.Checked = true;

            tmpStr = gMethods.readLast(ListEntitiesOnLayer.regFolder, "chkBxPurge");
            // The chained assignment sets both the checkbox and purgeYesNo to true.
            if ((tmpStr != null) && (tmpStr == "1")) chkBxPurge.Checked = purgeYesNo = true;


            // The three action keys are read in the order Nothing, Highlight, Erase, so if more
            // than one was stored as "1" the later one wins. If none is "1", the designer default
            // of rdBtnNothing stays checked.
            tmpStr = gMethods.readLast(ListEntitiesOnLayer.regFolder, "rdBtnNothing");
            if ((tmpStr != null) && (tmpStr == "1"))
            {
                rdBtnErase.Checked = false;
                rdBtnHighlight.Checked = false;
                rdBtnNothing.Checked = true;
            }

            tmpStr = gMethods.readLast(ListEntitiesOnLayer.regFolder, "rdBtnHighlight");
            if ((tmpStr != null) && (tmpStr == "1"))
            {
                rdBtnErase.Checked = false;
                rdBtnHighlight.Checked = true;
                rdBtnNothing.Checked = false;
            }

            tmpStr = gMethods.readLast(ListEntitiesOnLayer.regFolder, "rdBtnErase");
            if ((tmpStr != null) && (tmpStr == "1"))
            {
                rdBtnErase.Checked = true;
                rdBtnHighlight.Checked = false;
                rdBtnNothing.Checked = false;
            }

            //load listbox
            if (entityYesNo)
            {
                // Counts use the stored xref choice, which matches the checkbox state that was
                // just set.
                string[] layerNamesWithEntities = Methods.namesPlusCounts(layerNames, xrefYesNo);

                foreach (string lyr in layerNamesWithEntities)
                {
                    lstBxLayers.Items.Add(lyr);
                }
            }
            else
            {
                foreach (string lyr in layerNames)
                {
                    lstBxLayers.Items.Add(lyr);
                }
            }

            //if layer is on, turn off all layers, but leave selected layer on
            if (chkBxLayerOn.Checked) Methods.layersAllDoIt(1, false, true);

            //get layers selected previously in registry
            string previouslySelected = gMethods.readLast(ListEntitiesOnLayer.regFolder, "previousSelected");
            // With no stored selection, "0" is used instead, so a layer named "0" is preselected
            // when the drawing has one.
            if (previouslySelected == null) previouslySelected = "0";

            string[] preSelectedLayers = Methods.commaStrToArray(previouslySelected);
            if (preSelectedLayers.Length > 0)
            {
                //select any layers previously selected that are found in the drawing
                foreach (string layer in preSelectedLayers)
                {
                    // Names that no longer exist in the drawing are skipped.
                    if (layerNames.Contains(layer))
                    {
                        //first, find index for layer name in listbox (alone or followed by its counts), the set selected to true
                        int index = lstBxLayers.FindStringExact(layer);
                        // When counts are shown, an item reads as the name, two spaces and "(", so
                        // a prefix search finds it; for example, layer "Walls" matches the item
                        // that starts with "Walls  (".
                        if (index < 0) index = lstBxLayers.FindString(layer + "  (");
                        // SetSelected raises SelectedIndexChanged, which may isolate the layer and
                        // set the tooltip; visibleLayers skips Regen because loaded is still
                        // false.
                        if (index >= 0) lstBxLayers.SetSelected(index, true);
                    }
                }
            }
        }

        /// <summary>
        /// Every selection change isolates the current selection again (when that option is on) and
        /// rebuilds the tooltip.
        /// </summary>
        private void lstBxLayers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (chkBxLayerOn.Checked) visibleLayers();
            setTooltip();
        }

        private void lstBxLayers_DoubleClick(object sender, EventArgs e)
        {
            mergeAction();
        }

        private void chkBxXrefLayers_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                if (chkBxXrefLayers.Checked) xrefYesNo = true;
                else xrefYesNo = false;

                // Rebuilding the items clears the current selection in the list box.
                lstBxLayers.Items.Clear();

                if (chkBxEntityCount.Checked)
                {
                    string[] allLayerNames = Methods.namesPlusCounts(layerNames, chkBxXrefLayers.Checked);

                    foreach (string lyr in allLayerNames)
                    {
                        lstBxLayers.Items.Add(lyr);
                    }
                }
                else
                {
                    foreach (string lyr in layerNames)
                    {
                        lstBxLayers.Items.Add(lyr);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list the same way as the xref handler, taking the xref choice from its
        /// checkbox and leaving xrefYesNo unchanged.
        /// </summary>
        private void chkBxEntityCount_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                lstBxLayers.Items.Clear();

                if (chkBxEntityCount.Checked)
                {
                    string[] allLayerNames = Methods.namesPlusCounts(layerNames, chkBxXrefLayers.Checked);

                    foreach (string lyr in allLayerNames)
                    {
                        lstBxLayers.Items.Add(lyr);
                    }
                }
                else
                {
                    foreach (string lyr in layerNames)
                    {
                        lstBxLayers.Items.Add(lyr);
                    }
                }
            }
        }

        private void chkBxLayerOn_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                if (chkBxLayerOn.Checked)
                {
                    visibleLayers();
                }
                else
                {
                    // Unchecking makes the same layer-restoring call that the FormClosing handler
                    // makes.
                    Methods.layersAllDoIt(0, true, true);
                }
            }
        }

        private void chkBxPurge_CheckedChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                if (chkBxPurge.Checked) purgeYesNo = true;
                else purgeYesNo = false;
            }
        }

        /// <summary>
        /// This also runs after OK, because closeAndComplete ends with Close.
        /// </summary>
        private void listEntitiesOnLayerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //layers isolated for viewing are turned back on, however the form is closed
            if (chkBxLayerOn.Checked) Methods.layersAllDoIt(0, true, true);
        }

        /// <summary>
        /// Shown fires after Load, so every change Load makes to the checkboxes happens while
        /// loaded is false.
        /// </summary>
        private void listEntitiesOnLayer_Shown(object sender, EventArgs e)
        {
            loaded = true;
        }

        private void btnMerge_Click(object sender, EventArgs e)
        {
            mergeAction();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            closeAndComplete();
        }

        /// <summary>
        /// This method runs only from OK. Closing the window any other way saves no settings; the
        /// FormClosing handler turns isolated layers back on.
        /// </summary>
        private void closeAndComplete()
        {
            // Has to run first, because it sets layerSelected and listType, which listEntsOnLyr
            // reads next.
            saveSettingsToRegistry();

            //if chkBxLayerOn is checked, restore layers to previous values while leaving current layer off
            if (chkBxLayerOn.Checked) Methods.layersAllDoIt(0, true, true);

            //list layers
            Methods.listEntsOnLyr(layerSelected, listType, rdBtnHighlight.Checked);

            //if erase is selected, erase entities on selected layer
            if (rdBtnErase.Checked)
            {
                // Erasing works from the list box's own selection and not from layerSelected, so
                // each item's text is cut back to a bare name here.
                foreach (string layerFullName in lstBxLayers.SelectedItems)
                {
                    string layerName;

                    if (layerFullName.Contains("("))
                    {
                        // For an item "Walls  (…", IndexOf("(") is 7 and the length taken is 5,
                        // which gives "Walls".
                        layerName = layerFullName.Substring(0, layerFullName.IndexOf("(") - 2);
                    }
                    else
                    {
                        layerName = layerFullName;
                    }
                    try
                    {
                        //select all entities on the layer
                        acData.TypedValue[] filterlist = new acData.TypedValue[1] { new acData.TypedValue((int)acData.DxfCode.LayerName, Methods.layerNameFilter(layerName)) };
                        acEd.SelectionFilter filter = new acEd.SelectionFilter(filterlist);
                        // Status is OK only when at least one entity matched the layer filter;
                        // otherwise the layer is skipped.
                        acEd.PromptSelectionResult selres = acActiveDocEd.SelectAll(filter);

                        //if any entities found, remove them
                        if (selres.Status == acEd.PromptStatus.OK)
                        {
                            acData.ObjectId[] entIds = selres.Value.GetObjectIds();
                            acData.ObjectIdCollection entsToErase = new acData.ObjectIdCollection();

                            using (acData.Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                            {
                                // If GetObject or Erase throws, Commit is skipped and disposing
                                // the transaction discards the erasures made so far on that layer;
                                // the message is printed and the loop goes on to the next layer.
                                try
                                {
                                    foreach (acData.ObjectId id in entIds)
                                    {
                                        //add entity to ObjectIdCollection
                                        entsToErase.Add(id);

                                        acData.Entity entToErase = (acData.Entity)acTrans.GetObject(id, acData.OpenMode.ForWrite);
                                        entToErase.Erase(true);
                                    }

                                    acTrans.Commit();
                                }
                                catch (System.Exception ex)
                                {
                                    acActiveDocEd.WriteMessage(ex.Message);
                                }
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // An error while building the filter or selecting is reported for that
                        // layer only, and the remaining layers are still processed.
                        acActiveDocEd.WriteMessage(ex.Message);
                    }
                }
            }

            // Purge comes after erasing, so layers that were just emptied are included.
            if (purgeYesNo) acComm.Purge();

            // Close raises FormClosing, which makes the layer-restoring call again if isolation is
            // checked.
            Close();
        }

        /// <summary>
        /// Flags are stored as the strings "1" and "0", which Load compares against "1".
        /// </summary>
        private void saveSettingsToRegistry()
        {
            if (rdBtnList.Checked) listType = "rdBtnList";
            else if (rdBtnSummary.Checked) listType = "rdBtnSummary";
            else listType = "rdBtnBoth";

            gMethods.saveLast(ListEntitiesOnLayer.regFolder, "listType", listType);
            gMethods.saveLast(ListEntitiesOnLayer.regFolder, "chkBxXrefLayers", chkBxXrefLayers.Checked ? "1" : "0");
            gMethods.saveLast(ListEntitiesOnLayer.regFolder, "chkBxLayerOn", chkBxLayerOn.Checked ? "1" : "0");
            gMethods.saveLast(ListEntitiesOnLayer.regFolder, "chkBxPurge", chkBxPurge.Checked ? "1" : "0");

            // Exactly one of the three action keys is written as "1", so Load's order of
            // precedence never has to decide between them.
            if (rdBtnNothing.Checked)
            {
                gMethods.saveLast(ListEntitiesOnLayer.regFolder, "rdBtnErase", "0");
                gMethods.saveLast(ListEntitiesOnLayer.regFolder, "rdBtnHighlight", "0");
                gMethods.saveLast(ListEntitiesOnLayer.regFolder, "rdBtnNothing", "1");
            }
            else if (rdBtnHighlight.Checked)
            {
                gMethods.saveLast(ListEntitiesOnLayer.regFolder, "rdBtnErase", "0");
                gMethods.saveLast(ListEntitiesOnLayer.regFolder, "rdBtnHighlight", "1");
                gMethods.saveLast(ListEntitiesOnLayer.regFolder, "rdBtnNothing", "0");
            }
            else
            {
                gMethods.saveLast(ListEntitiesOnLayer.regFolder, "rdBtnErase", "1");
                gMethods.saveLast(ListEntitiesOnLayer.regFolder, "rdBtnHighlight", "0");
                gMethods.saveLast(ListEntitiesOnLayer.regFolder, "rdBtnNothing", "0");
            }

            // Stored as previousSelected, and split again by commaStrToArray the next time the
            // form loads.
            layerSelected = getStringOfSelected();

            gMethods.saveLast(ListEntitiesOnLayer.regFolder, "previousSelected", layerSelected);
        }

        /// <summary>
        /// Joins the bare names of the selected items. i is compared with Count before it is
        /// incremented, so for two items (i = 0 and 1, both less than 2) every name is followed by
        /// a comma, giving "A,B,".
        /// </summary>
        private string getStringOfSelected()
        {
            string tmpLayer = "";
            int i = 0;

            foreach (string selected in lstBxLayers.SelectedItems)
            {
                string rawName;

                if (selected.Contains("("))
                {
                    rawName = selected.Substring(0, selected.IndexOf("(") - 2);
                }
                else
                {
                    rawName = selected;
                }

                tmpLayer += rawName;

                if (i < lstBxLayers.SelectedItems.Count) tmpLayer += ",";
                i++;
            }

            return tmpLayer;
        }

        private void mergeAction()
        {
            //get list of selected layers in listbox
            string layersSelected = getStringOfSelected();

            //save size and location for subsequent dialog while now off screen
            mergeLayerDialog mergeLayerDialog = new mergeLayerDialog(Size, Location, chkBxEntityCount.Checked, layersSelected, xrefYesNo);

            //get clean layer name for merge process later
            string itemWithCount = lstBxLayers.Text;
            // lstBxLayers.Text is the text of the selected item, so only this one item is used for
            // the refresh check after the dialog closes.
            string layerToRename = null;

            if (itemWithCount.Contains("("))
            {
                layerToRename = itemWithCount.Substring(0, itemWithCount.IndexOf("(") - 2);
            }
            else
            {
                layerToRename = itemWithCount;
            }

            mergeLayerDialog.StartPosition = FormStartPosition.CenterParent;
            // The dialog is shown modally with AutoCAD's ShowModalDialog; the false argument means
            // its size and position are not persisted.
            DialogResult dr = Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(this, mergeLayerDialog, false);

            if (dr == DialogResult.OK)
            {
                // The merge may have purged layers, so the names are read again.
                layerNames = Methods.allLayerNames(true, null);
                //see if the source layer was merged
                if (chkBxEntityCount.Checked) mergeActionUpdateLyrList(Methods.namesPlusCounts(layerNames, xrefYesNo), layerToRename, itemWithCount);
                else mergeActionUpdateLyrList(layerNames, layerToRename, itemWithCount);
            }
        }

        /// <summary>
        /// The layerNames parameter shadows the field. The list box is left as it is when the
        /// source layer's entry still has the same suffix; otherwise it is refilled from the names
        /// passed in.
        /// </summary>
        private void mergeActionUpdateLyrList(string[] layerNames, string layerName, string lyrSelected)
        {
            bool isNameMerged = false;

            foreach (string lyr in layerNames)
            {
                // The length check keeps Substring from throwing on names shorter than layerName;
                // for example, with layerName "Walls", the entry "Walls  (…" passes and "Wall" is
                // skipped.
                if (lyr.Length > layerName.Length)
                {
                    // The first longer name that starts with layerName is compared by its tail
                    // with the selected item's tail. The list is rebuilt only when these tails
                    // differ. If no name matches, the source layer is gone, isNameMerged stays
                    // false and the list is rebuilt too.
                    if (lyr.Substring(0, layerName.Length) == layerName)
                    {
                        if (lyr.Substring(layerName.Length) == lyrSelected.Substring(layerName.Length))
                        {
                            isNameMerged = true;
                        }
                        else
                        {
                            isNameMerged = false;
                        }

                        break;
                    }
                }
            }

            if (!isNameMerged)
            {
                lstBxLayers.Items.Clear();

                foreach (string lyr in layerNames)
                {
                    lstBxLayers.Items.Add(lyr);
                }
            }
        }

        /// <summary>
        /// Turns all layers off, then turns on only the selected ones, decides from block counts
        /// whether merging is allowed, and regenerates the drawing once the form is shown.
        /// </summary>
        private void visibleLayers()
        {
            acAppMgd.Document acDoc = aCmgd.Application.DocumentManager.MdiActiveDocument;

            //isolate selected layers
            int blockCount = 0;

            //turn all layers off so that subsequent aint's will be visible
            Methods.layersAllDoIt(1, false, false);

            //turn current layer off so not to pollute isolations
            Methods.turnCurrentLayerOff();

            foreach (string selected in lstBxLayers.SelectedItems)
            {
                // Holds each item's raw text, counts included, until saveSettingsToRegistry
                // replaces it.
                layerSelected = selected;

                string rawName;

                if (layerSelected.Contains("("))
                {
                    rawName = layerSelected.Substring(0, layerSelected.IndexOf("(") - 2);

                    //is there a count for blocks with this layer?
                    int strStart = layerSelected.LastIndexOf("Blocks: ") + 8;
                    // For an item ending in "Blocks: 3)", strStart points just past "Blocks: " and
                    // strEnd points at ")", so the substring is "3". Items without counts leave
                    // blockCount unchanged, so the last selected item that has counts decides
                    // whether the merge button is enabled.
                    int strEnd = layerSelected.LastIndexOf(")");

                    string strBlockCount = layerSelected.Substring(strStart, strEnd - strStart);
                    blockCount = Convert.ToInt32(strBlockCount);
                }
                else
                {
                    rawName = layerSelected;
                }

                Methods.layerOn(rawName);
            }

            //if item has count for blocks, enable Merge button
            if (blockCount > 0)
            {
                btnMerge.Enabled = true;
            }
            else
            {
                btnMerge.Enabled = false;
            }

            // Skipped while Load is still running, because loaded is false until Shown.
            if (loaded) acDoc.Editor.Regen();
        }

        /// <summary>
        /// Builds a tooltip for the list box naming the blocks that use the selected layer. A new
        /// ToolTip is created on each call and first given an empty text.
        /// </summary>
        private void setTooltip()
        {
            System.Windows.Forms.ToolTip tt = new System.Windows.Forms.ToolTip();
            tt.SetToolTip(lstBxLayers, "");
            string[] blocks = { };
            string rawName = null;

            if (lstBxLayers.Text.Contains("("))
            {
                string itm = lstBxLayers.Text;
                rawName = itm.Substring(0, itm.IndexOf("(") - 2);
                blocks = Methods.listBlocksWithThisLayer(rawName);
            }
            else
            {
                blocks = Methods.listBlocksWithThisLayer(lstBxLayers.Text);
            }

            // rawName is set only when the item carries counts, so the block tooltip appears only
            // while counts are shown.
            if ((rawName != null) && (blocks != null) && (blocks.Length > 0))
            {
                string newTip = String.Format("Blocks with layer {0}\n{1}", rawName, blocks.First<string>());
                if (blocks.Length > 1)
                {
                    int i = 0;
                    string[] otherBlocks = new string[blocks.Length - 1];
                    // Copies blocks[1..] into otherBlocks. With three blocks: i = 0 stores
                    // blocks[1] at index 0 and i becomes 1; 1 < 2 stores blocks[2] at index 1 and
                    // i becomes 2, which ends the loop.
                    do
                    {
                        otherBlocks[i] = blocks[++i];
                    } while (i < blocks.Length - 1);

                    foreach (string bl in otherBlocks)
                    {
                        newTip = newTip + "\n" + bl;
                    }
                }
                tt.SetToolTip(lstBxLayers, newTip);
            }
        }
    }
}
