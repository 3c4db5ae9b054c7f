/*
 * Lets the user pick one block insert in the active AutoCAD drawing and choose a symbol to replace
 * it with. The replacement can come from a catalog insert, from another insert or list entry in
 * the same drawing, or from a block in a different drawing file. On Load the form reads remembered
 * choices through Common.Methods.readLast under ReplaceBlock.regFolder and gathers the model-space
 * symbols. The "replace with" side stays disabled until btnSelect_Click stores psSelected. Each
 * tab keeps its own candidate, and updateSelection copies the candidate of the current tab into
 * psReplaceWith, which updateApplyButton checks. The Apply buttons pass both symbols and an
 * all-or-selected flag to static fields of ReplaceBlock and close with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using acApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

using blockTools;
using layerTools;
using scaleTools;
using selectionSetTools;
using dictionaryTools;
using textTools;
using Common;
using psAcCommon;


namespace prideRa
{
	/// <summary>
	/// State lives in fields rather than being passed between handlers, so handlers rely on earlier
	/// ones having run: btnThisSelect_Click and btnDifferent_Click read psSelected.partNumber and
	/// psSelected.blockName, which btnSelect_Click sets.
	/// </summary>
	public class replaceBlockForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the id returned by insertPn.insertPnMethod on the catalog tab; runCatalogTab reads
		/// the replacement symbol back from this id.
		/// </summary>
		private ObjectId replaceWithId = new ObjectId();
		/// <summary>
		/// Holds the part numbers shown in lstbxThis; it is rebuilt on each successful
		/// btnSelect_Click and stays null until then.
		/// </summary>
		private string[] thisAllBlockReferencesNames = null;
		/// <summary>
		/// Filled once on Load; the list and pick handlers look symbols up here by part number, and
		/// the first match wins.
		/// </summary>
		private psSymbol[] thisAllProjectSymbols = null;
		/// <summary>
		/// Holds the symbols read from the file chosen on the "different" tab; it is replaced each
		/// time a file is opened.
		/// </summary>
		private psSymbol[] differentAllProjectSymbols = null;
		private psSymbol psSelected = null;					// final psSymbol to be replaced
		private psSymbol psReplaceWith = null;				// final psSymbol to replace with
		private psSymbol psThisSelected = null;				// psSymbol from "this" picked
		private psSymbol psThisListbox = null;				// psSymbol from "this" listbox
		private psSymbol psDifferent = null;				// psSymbol from "different"
		private psSymbol psCatalogReader = null;			// psSymbol from catalogReader
		/// <summary>
		/// Both step texts come from application settings and are shown as a button tooltip and as
		/// the text of a step box.
		/// </summary>
		private string step1 = prideRa.Properties.Settings.Default.sReplacBlockStep1;
		private string step2 = prideRa.Properties.Settings.Default.sReplaceBockStep2;
		
		/// <summary>
		/// Holds the remembered choices: lastTabUsed is "catalogReader", "this" or "different"; the
		/// CR method is "reader" or "enter"; the this-method is "pick" or "list". Any of them may
		/// be null when nothing was stored.
		/// </summary>
		private string lastTabUsed = null;
		private string lastCRSelectionMethod = null;
		private string lastThisSelectionMethod = null;
		/// <summary>
		/// Kept as text because it is stored and read as a string; updateSelection parses it with
		/// Convert.ToInt16.
		/// </summary>
		private string lastThisListboxSelectionIndex = null;
		
		#region Constants
		/// <summary>
		/// The constructor only builds the controls; all data is loaded in the Load event.
		/// </summary>
		public replaceBlockForm()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Each array holds four labels in the order enterprise, description, catalog name, part
		/// number. updatePanels shows or hides selectLabels and selectLabelsValues as a group. The
		/// empty arrays created here are replaced on Load.
		/// </summary>
		private Label[] selectLabels = new Label[4];
		private Label[] selectLabelsValues = new Label[4];
		private Label[] withLabels = new Label[4];
		private Label[] withLabelsValues = new Label[4];
		#endregion
		
		#region Events
		/// <summary>
		/// The order matters here: the remembered values are read first, clearStartUp resets the
		/// selection, and the label arrays are filled before updatePanels loops over them.
		/// </summary>
		private void replaceBlockForm_Load(object sender, EventArgs e)
		{
			lastTabUsed = Common.Methods.readLast(ReplaceBlock.regFolder, "lastTabUsed");
			lastCRSelectionMethod = Common.Methods.readLast(ReplaceBlock.regFolder, "crSelectionMethod");
			lastThisSelectionMethod = Common.Methods.readLast(ReplaceBlock.regFolder, "thisSelectionMethod");
			lastThisListboxSelectionIndex = Common.Methods.readLast(ReplaceBlock.regFolder, "thisListboxSelectionIndex");
			
			
			// Collects one symbol per part in model space once at load; both the list and the pick
			// checks use this array.
			thisAllProjectSymbols = psAcCommon.getPsSymbolMethods.getOneOfEachPsInModelSpace();
			
			clearStartUp();
			setButtonTooltip(btnSelect, txtbxStep1, step1);
			// The second step text is broken at the 12th space so it fits the narrow multiline
			// box.
			setButtonTooltip(btnThisSelect, txtbxStep2, step2.replaceNth(' ', 12, '\n'));
			
			selectLabels = fillLabels(
				lblSelectedEnterprise,
				lblSelectedDescription,
				lblSelectedcatalogName,
				lblSelectedPartNumber
			);
			selectLabelsValues = fillLabels(
				lblSelectedEnterpriseValue,
				lblSelectedDescriptionValue,
				lblSelectedcatalogNameValue,
				lblSelectedPartNumberValue
			);
			withLabels = fillLabels(
				lblReplaceWithEnterprise,
				lblReplaceWithDescription,
				lblReplaceWithcatalogName,
				lblReplaceWithPartNumber
			);
			withLabelsValues = fillLabels(
				lblReplaceWithEnterpriseValue,
				lblReplaceWithDescriptionValue,
				lblReplaceWithCatalogNameValue,
				lblReplaceWithPartNumberValue
			);
			
			// psSelected is null after clearStartUp, so updatePanels takes its hide branch and the
			// "replace with" side stays disabled.
			Methods.loadPartNumbers(cmboxPartNumber);
			clearSelected();
			updatePanels();
		}
		
		/// <summary>
		/// saveLast closes the form, so the flag must be set before it is called.
		/// </summary>
		private void btnApplyAll_Click(object sender, EventArgs e)
		{
			// selectAll tells ReplaceBlock whether every matching insert is replaced or only
			// selected ones.
			ReplaceBlock.selectAll = true;
			saveLast();
			
		}
		private void btnApplySelected_Click(object sender, EventArgs e)
		{
			ReplaceBlock.selectAll = false;
			saveLast();
			
		}
		/// <summary>
		/// The code reads results[0] as the part number, results[1] as the catalog code and
		/// results[2] as the options. Only the first two are checked for content.
		/// </summary>
		private void btnCatalogReader_Click(object sender, EventArgs e)
		{
			string[] results = psAcCommon.CatalogReader.CatReader("");
			if (results != null && valid.str(results[0]) && valid.str(results[1]))
			{
				insertPn.fPartNum = results[0];
				insertPn.fCatalogCode = results[1];
				insertPn.fOptions = results[2];

				// The part is only inserted to obtain a block reference for preview and details,
				// so interactive placement and rotation are skipped and the angle is fixed at 0.
				insertPn.skipInserting = true;
				insertPn.skipRotating = true;
				insertPn.rotationAngle = 0;
				insertPn.repeat = false;
				insertPn.crossRefValues = null;

				// Keeps the temporary catalog insert hidden while insertPnMethod runs; every exit
				// from this handler sets hideBlock back to false so later inserts stay visible.
				insertPn.hideBlock = true;
				// A null id means nothing was inserted, and control falls through to the clearing
				// path below.
				replaceWithId = insertPn.insertPnMethod(false);
				if (!replaceWithId.IsNull)
				{
					runCatalogTab();
					
					insertPn.hideBlock = false;
					return;
				}
			}

			// Only the labels and the preview are cleared here; psCatalogReader and psReplaceWith
			// keep any earlier value, and updateApplyButton still checks that value.
			clearReplaceWith();
			pctBxReplaceWithPreview.Image = null;
			insertPn.hideBlock = false;
			updateApplyButton();
			return;
		}
		/// <summary>
		/// When no folder has been stored, the dialog opens in its default folder.
		/// </summary>
		private void btnDifferent_Click(object sender, EventArgs e)
		{
			string lastDir = Common.Methods.readLastFolder(ReplaceBlock.regFolder, "lastFolder");
			if(lastDir != null) openFileDialog.InitialDirectory = lastDir;
			openFileDialog.Filter = "AutoCAD files (*.dwg)|*.dwg";
			DialogResult result = openFileDialog.ShowDialog(this);
			if (result == DialogResult.OK)
			{
				FileInfo file = new FileInfo(openFileDialog.FileName);
				if (file.Exists)
				{
					lblDwg.Text = file.FullName;
					// The chosen file path is shared with ReplaceBlock, which enables Apply on the
					// "different" tab.
					ReplaceBlock.differentDwg = lblDwg.Text;
					lstbxDifferent.Items.Clear();
					// The folder is remembered so the next open dialog starts there.
					Common.Methods.saveLast(ReplaceBlock.regFolder, "lastFolder", file.Directory.ToString());
					// Entries whose blockName equals that of psSelected are left out of the list.
					// The tab control is enabled only once psSelected is set, so psSelected is not
					// null here.
					differentAllProjectSymbols = psAcCommon.getPsSymbolMethods.getBlockReferenceNames(file.FullName);
					if (differentAllProjectSymbols != null && differentAllProjectSymbols.Count() > 0)
					{
						for ( int i = 0; i < differentAllProjectSymbols.Count(); i++)
							if(psSelected.blockName != differentAllProjectSymbols[i].blockName)
								lstbxDifferent.Items.Add(differentAllProjectSymbols[i].partNumber);
						// Setting SelectedIndex raises lstbxDifferent_SelectedIndexChanged, which
						// reads the file and sets psDifferent before updateSelection runs.
						if (lstbxDifferent.Items.Count > 0) lstbxDifferent.SelectedIndex = 0;
						updateSelection();
						updateApplyButton();
						return;
					}
				}
			}
			clearReplaceWith();
			pctBxReplaceWithPreview.Image = null;
			updateApplyButton();
			return;
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			// The code uses entries 1, 4 and 5 of the returned array as the part number, catalog
			// code and options.
			string[] comboBoxValues = Methods.runPartNumber(this.cmboxPartNumber);
			if (comboBoxValues != null)
			{
				insertPn.fCatalogCode   = comboBoxValues[4];
				insertPn.fPartNum       = comboBoxValues[1];
				insertPn.fOptions       = comboBoxValues[5];
				// The search needs a part number, catalog code and options, no "*" in the part
				// number, and at least one of comboBoxValues[2] or [3]; any other input clears the
				// "replace with" side.
				if (valid.str(insertPn.fPartNum) && valid.str(insertPn.fCatalogCode) && valid.str(insertPn.fOptions)
				    && !(insertPn.fPartNum.Contains("*")) && (valid.str(comboBoxValues[2]) || valid.str(comboBoxValues[3])))
				{
					// hideBlock and rotationAngle are not set in this handler, so insertPnMethod
					// uses whatever values those insertPn fields hold at this point.
					insertPn.skipInserting = true;
					insertPn.skipRotating = true;
					insertPn.repeat = false;
					replaceWithId = insertPn.insertPnMethod(false);
					if (!replaceWithId.IsNull)
					{
						runCatalogTab();
						// The part number list is reloaded only after a successful insert, so the
						// combo box can show the part just searched.
						Methods.loadPartNumbers(this.cmboxPartNumber);
						return;
					}
				}
			}
			clearReplaceWith();
			pctBxReplaceWithPreview.Image = null;
			updateApplyButton();
			return;
		}

		/// <summary>
		/// The active document's database is captured before the form hides, so the same one is
		/// used for the preview.
		/// </summary>
		private void btnSelect_Click(object sender, EventArgs e)
		{
			Database db = acApp.DocumentManager.MdiActiveDocument.Database;
			// The form is hidden while the user picks in the drawing and shown again on every path
			// through this handler.
			this.Hide();

			psSymbol newPsSymbol = psAcCommon.getPsSymbolMethods.selectPsSymbol("Select block insert to replace: ");
			if (newPsSymbol != null && !newPsSymbol.id.IsNull && valid.str(newPsSymbol.blockName))
			{
				psSelected = newPsSymbol;
				// The list for the "this drawing" tab holds every part number in model space
				// except the one being replaced.
				thisAllBlockReferencesNames = new string[thisAllProjectSymbols.Count(ps => psSelected.partNumber != ps.partNumber)];
				int count = 0;
				for (int i = 0; i < thisAllProjectSymbols.Count(); i++)
					if (psSelected.partNumber != thisAllProjectSymbols[i].partNumber)
					{
						thisAllBlockReferencesNames[count] = thisAllProjectSymbols[i].partNumber;
						count ++;
					}
				// AddRange appends without clearing the list; updateSelection in pick mode later
				// clears and refills it from this array.
				lstbxThis.Items.AddRange(thisAllBlockReferencesNames);

				updatePictureBox(db, pctBxSelectedPreview, newPsSymbol);

				// The details are shown only when all four values are present; otherwise the
				// "selected" side is cleared, even though the pick itself is kept.
				if (valid.str(newPsSymbol.enterpriseName) && valid.str(newPsSymbol.partDescription)
				    && valid.str(newPsSymbol.catalogName) && valid.str(newPsSymbol.partNumber))
				{
					lblSelectedEnterpriseValue.Text = newPsSymbol.enterpriseName;
					lblSelectedDescriptionValue.Text = newPsSymbol.partDescription;
					lblSelectedcatalogNameValue.Text = newPsSymbol.catalogName;
					lblSelectedPartNumberValue.Text = newPsSymbol.partNumber;
					txtbxSelectedPartNumberValue.Text = newPsSymbol.partNumber;
					txtbxSelectedPartNumberValue.Show();
				}
				else
					clearSelected();
				
				// Opens the tab remembered from the last session; tab indexes follow the designer
				// order: catalog 0, this drawing 1, different 2.
				if(valid.str(lastTabUsed) && lastTabUsed == "catalogReader")
					tbCntrl.SelectedIndex = 0;
				else if(valid.str(lastTabUsed) && lastTabUsed == "this")
					tbCntrl.SelectedIndex = 1;
				else if(valid.str(lastTabUsed) && lastTabUsed == "different")
					tbCntrl.SelectedIndex = 2;
				// Setting the radio buttons can raise their CheckedChanged handlers.
				// updateSelection is then called directly so the current tab is refreshed even
				// when no handler ran it.
				loadPreviousSavedValues();
				
				updateSelection();
			}
			else
			{
				// On a failed pick the step-1 hint is shown again; psSelected keeps any earlier
				// value.
				txtbxStep1.Show();
			}
			// updatePanels runs after Show because the enabled state of the panels depends on
			// psSelected.
			this.Show();
			updatePanels();
			updateApplyButton();
			return;
		}
		
		private void btnSetEnterprise_Click(object sender, EventArgs e)
		{
			psAcCommon.CatalogReader.setEnterprise();
		}
		/// <summary>
		/// The method is recorded before the pick, so it is kept even when the pick fails.
		/// </summary>
		private void btnThisSelect_Click(object sender, EventArgs e)
		{
			if (rdBtnThisSelect.Checked) lastThisSelectionMethod = "pick";
			else lastThisSelectionMethod = "list";

			Database db = acApp.DocumentManager.MdiActiveDocument.Database;
			this.Hide();

			psSymbol newPsSymbol = psAcCommon.getPsSymbolMethods.selectPsSymbol("Select block insert to replace with: ");
			// A pick is rejected when it has the same part number as the block being replaced, so
			// a symbol cannot replace itself.
			if (newPsSymbol != null && !newPsSymbol.id.IsNull && valid.str(newPsSymbol.blockName)
			    && newPsSymbol.partNumber != psSelected.partNumber)
			{
				psThisSelected = newPsSymbol;
				psReplaceWith = psThisSelected;
				
				txtbxStep2.Hide();
				
				lblThisBlockName.Show();
				lblThisBlockName.Text = psThisSelected.partNumber;
				// Passing null makes updatePictureBox use the active document.
				updatePictureBox(null, pctBxReplaceWithPreview, psThisSelected);
				labelReplaceWith(psThisSelected);
			}
			else
			{
				lblThisBlockName.Hide();
				txtbxStep2.Show();
				clearReplaceWith();
				pctBxReplaceWithPreview.Image = null;
			}
			this.Show();
			updateApplyButton();
			return;
		}

		/// <summary>
		/// The symbol is found by the list text, i.e. its part number; the first match wins.
		/// </summary>
		private void lstbxDifferent_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListBox clickedListBox = (ListBox)sender;
			if(clickedListBox.SelectedItem != null)
			{
				// The other drawing is read into a side database only for the length of this
				// handler, so its preview icon can be read; the using block disposes it
				// afterwards.
				using (Database differentDb = new Database(false, true))
				{
					differentDb.ReadDwgFile(lblDwg.Text, FileShare.Read, true, null);
					if (differentAllProjectSymbols != null && differentAllProjectSymbols.Count() > 0)
					{
						psSymbol newPsSymbol = null;
						for (int i = 0; i < differentAllProjectSymbols.Count(); i++)
							if (differentAllProjectSymbols[i].partNumber == lstbxDifferent.Text)
							{
								newPsSymbol = differentAllProjectSymbols[i];
								break;
							}
						if (newPsSymbol != null && !newPsSymbol.id.IsNull && valid.str(newPsSymbol.blockName))
						{
							psDifferent = newPsSymbol;
							psReplaceWith = psDifferent;
							// The bitmap is stored on psDifferent.previewIcon. Later calls with a
							// null db, such as from updateSelection, reuse it without reopening
							// the other drawing.
							psDifferent.previewIcon = updatePictureBox(differentDb, pctBxReplaceWithPreview, psDifferent);
							labelReplaceWith(psDifferent);
						}
						else
						{
							clearReplaceWith();
							pctBxReplaceWithPreview.Image = null;
						}
					}
					else
					{
						clearReplaceWith();
						pctBxReplaceWithPreview.Image = null;
					}
					differentDb.Dispose();
				}
				updateApplyButton();
			}
		}
		/// <summary>
		/// An empty list or an unmatched text leaves newPsSymbol null, which clears the "replace
		/// with" side.
		/// </summary>
		private void lstbxThis_SelectedIndexChanged(object sender, EventArgs e)
		{
			psSymbol newPsSymbol = null;
			for (int i = 0; i < thisAllProjectSymbols.Count(); i++)
				if (thisAllProjectSymbols[i].partNumber == lstbxThis.Text)
				{
					newPsSymbol = thisAllProjectSymbols[i];
					break;
				}

			if (newPsSymbol != null && !newPsSymbol.id.IsNull && valid.str(newPsSymbol.blockName))
			{
				psThisListbox = newPsSymbol;
				psReplaceWith = psThisListbox;
				updatePictureBox(null, pctBxReplaceWithPreview, psThisListbox);
				labelReplaceWith(psThisListbox);
				// The index is kept as text so saveLast can store it.
				lastThisListboxSelectionIndex = lstbxThis.SelectedIndex.ToString();
			}
			else
			{
				clearReplaceWith();
				pctBxReplaceWithPreview.Image = null;
			}
			updateApplyButton();
		}

		/// <summary>
		/// WinForms raises CheckedChanged on both the button being unchecked and the one being
		/// checked. didAnythingChange therefore filters out the calls where the state already
		/// matches the remembered choice.
		/// </summary>
		private void rdBtnCR_CheckedChanged(object sender, EventArgs e)
		{
			if(didAnythingChange())
				updateSelection();
		}
		private void rdBtnCREnter_CheckedChanged(object sender, EventArgs e)
		{
			if(didAnythingChange())
				updateSelection();
		}
		
		private void rdBtnThisBlockList_CheckedChanged(object sender, EventArgs e)
		{
			if(didAnythingChange())
				updateSelection();
		}

		private void rdBtnThisSelect_CheckedChanged(object sender, EventArgs e)
		{
			if(didAnythingChange())
				updateSelection();
		}

		/// <summary>
		/// didAnythingChange compares against lastTabUsed before it is updated below. Swapping
		/// these steps would make every tab switch look unchanged.
		/// </summary>
		private void tbCntrl_Selected(object sender, TabControlEventArgs e)
		{
			if(didAnythingChange())
				updateSelection();
			// The tab is remembered by page name, and these strings must match the ones compared
			// in didAnythingChange and btnSelect_Click.
			if (e.TabPage.Name == "tabCatalogReader") lastTabUsed = "catalogReader";
			else if (e.TabPage.Name == "tabFromThisDwg") lastTabUsed = "this";
			else if (e.TabPage.Name == "tabDifferentDwg") lastTabUsed = "different";
			updateApplyButton();
		}
		#endregion
		
		#region Methods
		
		/// <summary>
		/// Called on every Load, before the panels are laid out.
		/// </summary>
		private void clearStartUp()
		{
			psSelected = null;
			psReplaceWith = null;

			psThisSelected = null;
			psThisListbox = null;
			psDifferent = null;
			psCatalogReader = null;

			// The selection state starts empty on each load, so nothing from an earlier session
			// can enable Apply.
			replaceWithId = ObjectId.Null;
			ReplaceBlock.differentDwg = null;
		}

		/// <summary>
		/// Only the value labels are reset; callers clear the preview picture themselves.
		/// </summary>
		private void clearReplaceWith()
		{
			lblReplaceWithEnterpriseValue.Text = "";
			lblReplaceWithDescriptionValue.Text = "";
			lblReplaceWithCatalogNameValue.Text = "";
			lblReplaceWithPartNumberValue.Text = "";
		}

		/// <summary>
		/// Clears the preview and values of the "selected" side and hides the editable part-number
		/// box.
		/// </summary>
		private void clearSelected()
		{
			pctBxSelectedPreview.Image = null;
			lblSelectedEnterpriseValue.Text = "";
			lblSelectedDescriptionValue.Text = "";
			lblSelectedcatalogNameValue.Text = "";
			lblSelectedPartNumberValue.Text = "";
			txtbxSelectedPartNumberValue.Text = "";
			txtbxSelectedPartNumberValue.Hide();
		}
		
		/// <summary>
		/// Returns false only when the current tab and radio button match the last remembered
		/// choice, which lets the change handlers skip updateSelection when nothing differs.
		/// </summary>
		private bool didAnythingChange()
		{
			// The "different" tab has no sub-mode, so matching the tab name alone counts as
			// unchanged.
			if(
				(lastTabUsed == "this" && tbCntrl.SelectedTab.Name == "tabFromThisDwg"
					&& ((lastThisSelectionMethod == "pick" && rdBtnThisSelect.Checked)
					|| (lastThisSelectionMethod == "list" && rdBtnThisBlockList.Checked)))
				|| (lastTabUsed == "different" && tbCntrl.SelectedTab.Name == "tabDifferentDwg")
				|| (lastTabUsed == "catalogReader" && tbCntrl.SelectedTab.Name == "tabCatalogReader"
				    && ((lastCRSelectionMethod == "reader" && rdBtnCR.Checked)
				        || (lastCRSelectionMethod == "enter" && rdBtnCREnter.Checked)))
			) return false;
			// Example: lastTabUsed is "this" and the this-drawing tab is open with
			// rdBtnThisBlockList checked, but the remembered method is "pick"; no case matches, so
			// the method returns true.
			return true;
		}
		
		/// <summary>
		/// Packs the four labels into an array in the order they are passed.
		/// </summary>
		private Label[] fillLabels(
			Label lbl1,
			Label lbl2,
			Label lbl3,
			Label lbl4
		)
		{
			Label[] result = new Label[4] {lbl1, lbl2, lbl3, lbl4};
			return result;
		}

		/// <summary>
		/// A value that is empty on ps leaves that label's current text in place, for example text
		/// from the previous symbol. A null ps clears all four labels.
		/// </summary>
		private void labelReplaceWith(psSymbol ps)
		{
			if (ps != null)
			{
				if (valid.str(ps.enterpriseName)) lblReplaceWithEnterpriseValue.Text = ps.enterpriseName;
				if (valid.str(ps.partDescription)) lblReplaceWithDescriptionValue.Text = ps.partDescription;
				if (valid.str(ps.catalogName)) lblReplaceWithCatalogNameValue.Text = ps.catalogName;
				if (valid.str(ps.partNumber)) lblReplaceWithPartNumberValue.Text = ps.partNumber;
			}
			else
				clearReplaceWith();
		}
		
		/// <summary>
		/// Re-reads the stored values, replacing any in-memory change made earlier in the session.
		/// List mode is chosen only when lastTabUsed also has a value.
		/// </summary>
		private void loadPreviousSavedValues()
		{
			lastThisSelectionMethod = Common.Methods.readLast(ReplaceBlock.regFolder, "thisSelectionMethod");
			// Any value other than "list" selects pick mode, and any value other than "enter"
			// selects the catalog reader.
			if (valid.str(lastTabUsed) && lastThisSelectionMethod == "list") rdBtnThisBlockList.Checked = true;
			else rdBtnThisSelect.Checked = true;

			lastCRSelectionMethod = Common.Methods.readLast(ReplaceBlock.regFolder, "crSelectionMethod");
			if (valid.str(lastCRSelectionMethod) && lastCRSelectionMethod == "enter") rdBtnCREnter.Checked = true;
			else rdBtnCR.Checked = true;
		}

		/// <summary>
		/// A new ToolTip is created on each call; the same text is also written into the step box.
		/// </summary>
		private void setButtonTooltip(Button btn, TextBox txtbx, string value)
		{
			ToolTip toolTip = new ToolTip();
			toolTip.SetToolTip ( btn, value );
			txtbx.Text = value;
		}

		/// <summary>
		/// Reads the replacement symbol back from the inserted block; when that read fails, nothing
		/// changes.
		/// </summary>
		private void runCatalogTab()
		{
			psSymbol newPsSymbol = psAcCommon.getPsSymbolMethods.getPsSymbol(replaceWithId, null);
			if (newPsSymbol != null && !newPsSymbol.id.IsNull && valid.str(newPsSymbol.blockName))
			{
				psCatalogReader = newPsSymbol;
				psReplaceWith = psCatalogReader;
				
				// Each catalog pick inserts a hidden block into the drawing, so its id is appended
				// to ReplaceBlock.idsToEraseWhenDone; the array grows by one per pick, e.g. two
				// picks in one session leave two ids to erase.
				ReplaceBlock.idsToEraseWhenDone = (ObjectId[])Common.Methods.ResizeArray (
					ReplaceBlock.idsToEraseWhenDone, ReplaceBlock.idsToEraseWhenDone.Length + 1
				);
				ReplaceBlock.idsToEraseWhenDone[ReplaceBlock.idsToEraseWhenDone.Length - 1] = psCatalogReader.id;

				updatePictureBox(null, pctBxReplaceWithPreview, psCatalogReader);
				labelReplaceWith(psCatalogReader);
				updateApplyButton();
			}
		}

		/// <summary>
		/// Hands the two chosen symbols to ReplaceBlock and stores only non-empty settings, so a
		/// session that never touched a tab keeps the earlier stored value.
		/// </summary>
		private void saveLast()
		{
			// ReplaceBlock reads these two symbols after the dialog returns OK.
			ReplaceBlock.psSelected = psSelected;
			ReplaceBlock.psReplaceWith = psReplaceWith;
			if(valid.str(lastTabUsed)) Common.Methods.saveLast(ReplaceBlock.regFolder, "lastTabUsed", lastTabUsed);
			if(valid.str(lastCRSelectionMethod)) Common.Methods.saveLast(ReplaceBlock.regFolder, "crSelectionMethod", lastCRSelectionMethod);
			if(valid.str(lastThisSelectionMethod)) Common.Methods.saveLast(ReplaceBlock.regFolder, "thisSelectionMethod", lastThisSelectionMethod);
			if(valid.str(lastThisListboxSelectionIndex)) Common.Methods.saveLast(ReplaceBlock.regFolder, "thisListboxSelectionIndex", lastThisListboxSelectionIndex);
			// Setting DialogResult to OK before closing is what tells the caller to go ahead with
			// the replacement.
			this.DialogResult = DialogResult.OK;
			this.Close();
			return;
		}

		private bool shouldApplyBeEnabled()
		{
			// Both Apply buttons need a block to replace and a block to replace with, each with a
			// non-null id; the "different" tab also needs a chosen drawing file.
			if (psSelected != null && psReplaceWith != null
			    && !psSelected.id.IsNull && !psReplaceWith.id.IsNull
			    && (
			    	tbCntrl.SelectedTab.Name == "tabFromThisDwg"
			    	|| (tbCntrl.SelectedTab.Name == "tabDifferentDwg" && ReplaceBlock.differentDwg != null)
			    	|| tbCntrl.SelectedTab.Name == "tabCatalogReader"
			    )
			   )
				return true;
			return false;
		}

		private bool shouldReplaceWithPanelBeEnabled()
		{
			// The "replace with" panel stays hidden and disabled until a block to replace has been
			// picked.
			if (psSelected != null && !psSelected.id.IsNull) return true;
			return false;
		}

		/// <summary>
		/// Both Apply buttons always share one enabled state.
		/// </summary>
		private void updateApplyButton()
		{
			if(shouldApplyBeEnabled())
			{
				btnApplyAll.Enabled = true;
				btnApplySelected.Enabled = true;
			}
			else
			{
				btnApplyAll.Enabled = false;
				btnApplySelected.Enabled = false;
			}
		}

		/// <summary>
		/// The show branch sets a radio button, which can raise CheckedChanged and so call
		/// updateSelection.
		/// </summary>
		private void updatePanels()
		{
			if (shouldReplaceWithPanelBeEnabled())
			{
				pctBxSelectedPreview.Show();
				for(int i = 0; i < selectLabels.Count(); i++) selectLabels[i].Show();
				for(int i = 0; i < selectLabelsValues.Count(); i++) selectLabelsValues[i].Show();
				txtbxStep1.Hide();
				
				grpBxReplaceWith.Show();
				if (psThisSelected == null || !valid.str(psThisSelected.blockName)) lblThisBlockName.Text = "";
				else lblThisBlockName.Text = psThisSelected.partNumber;
				// Restores the radio button remembered for the "this drawing" tab; any value other
				// than "list" falls back to pick mode.
				if(valid.str(lastThisSelectionMethod) && lastThisSelectionMethod == "list") rdBtnThisBlockList.Checked = true;
				else rdBtnThisSelect.Checked = true;
				
				grpBxReplaceWith.Enabled = true;
				tbCntrl.Enabled = true;
				pnlThis.Enabled = true;
			}
			else
			{
				pctBxSelectedPreview.Hide();
				for(int i = 0; i < selectLabels.Count(); i++) selectLabels[i].Hide();
				for(int i = 0; i < selectLabelsValues.Count(); i++) selectLabelsValues[i].Hide();
				
				grpBxReplaceWith.Hide();

				grpBxReplaceWith.Enabled = false;
				tbCntrl.Enabled = false;
				pnlThis.Enabled = false;
			}
		}

		/// <summary>
		/// Returns the bitmap it found, or null. When no icon is found in the database, pctbx keeps
		/// its previous image.
		/// </summary>
		private Bitmap updatePictureBox(Database db, PictureBox pctbx, psSymbol ps)
		{
			Database localDb;
			// A null db means the active document, which is how symbols from this drawing and from
			// the catalog are previewed.
			if (db == null)
				localDb = acApp.DocumentManager.MdiActiveDocument.Database;
			else
				localDb = db;

			// A cached preview on the symbol is used first; otherwise the block icon command is
			// run and the icon is read from the block table record of the given database.
			Bitmap result = ps.previewIcon;
			if(result == null && localDb != null && ps.blockName != null)
			{
				// The icon command runs before the transaction opens; HasPreviewIcon is checked
				// afterwards before the icon is read.
				aCommon.Methods.runBlockIconCommand(ps.blockName);
				using (Transaction tr = localDb.TransactionManager.StartTransaction())
				{
					// ps.id is opened only in its own database (a symbol of another drawing holds an id
					// of the side database it was listed from); the icon is read by block name.
					BlockReference br = ps.id.Database == localDb ? (BlockReference)tr.GetObject(ps.id, OpenMode.ForRead) : null;
					if (br != null || ps.id.Database != localDb)
					{
						ObjectId blockId = blockTools.Methods.getBlockTableRecordId(ps.blockName, localDb);
						if (blockId != ObjectId.Null)
						{
							BlockTableRecord btr = (BlockTableRecord)tr.GetObject(blockId, OpenMode.ForRead);
							if (btr != null && btr.HasPreviewIcon)
							{
								result = btr.PreviewIcon;
								pctbx.Image = result;
							}
						}
					}
					// Commit only ends the transaction, since nothing is opened for writing.
					tr.Commit();
				}
			}
			else pctbx.Image = result;
			return result;
		}

		/// <summary>
		/// Sets the enabled controls for the current tab and mode, records the mode, and makes that
		/// tab's candidate the current psReplaceWith.
		/// </summary>
		private void updateSelection()
		{
			if (tbCntrl.SelectedTab.Name == "tabCatalogReader")
			{
				if(rdBtnCR.Checked)
				{
					lastCRSelectionMethod = "reader";
					btnCatalogReader.Enabled = true;
					cmboxPartNumber.Enabled = false;
					btnSearch.Enabled = false;
				}
				else
				{
					lastCRSelectionMethod = "enter";
					btnCatalogReader.Enabled = false;
					cmboxPartNumber.Enabled = true;
					btnSearch.Enabled = true;
				}
				// Each tab keeps its own last choice (psCatalogReader, psThisSelected,
				// psThisListbox, psDifferent); switching tabs makes that choice psReplaceWith
				// again without asking the user to pick a second time.
				if(psCatalogReader != null)
				{
					psReplaceWith = psCatalogReader;
					updatePictureBox(null, pctBxReplaceWithPreview, psCatalogReader);
					labelReplaceWith(psCatalogReader);
				}
				else
				{
					clearReplaceWith();
					pctBxReplaceWithPreview.Image = null;
				}
			}
			else if (tbCntrl.SelectedTab.Name == "tabFromThisDwg")
			{
				if (rdBtnThisSelect.Checked)
				{
					lastThisSelectionMethod = "pick";
					lstbxThis.Enabled = false;
					btnThisSelect.Enabled = true;
					lblThisBlockName.Enabled = true;
					// The list is rebuilt from thisAllBlockReferencesNames each time pick mode is
					// chosen, so it stays in step with the block being replaced.
					lstbxThis.Items.Clear();
					lstbxThis.Items.AddRange(thisAllBlockReferencesNames);
					if(psThisSelected != null)
					{
						psReplaceWith = psThisSelected;
						updatePictureBox(null, pctBxReplaceWithPreview, psReplaceWith);
						labelReplaceWith(psReplaceWith);
					}
					else
					{
						clearReplaceWith();
						pctBxReplaceWithPreview.Image = null;
					}
				}
				else if (rdBtnThisBlockList.Checked)
				{
					lastThisSelectionMethod = "list";
					lstbxThis.Enabled = true;
					// The saved list index is a string from the stored settings and is used only
					// when it is below the item count; otherwise the first item is chosen, and an
					// empty list selects nothing.
					if (valid.str(lastThisListboxSelectionIndex) && Convert.ToInt16(lastThisListboxSelectionIndex) < lstbxThis.Items.Count)
						lstbxThis.SelectedIndex = Convert.ToInt16(lastThisListboxSelectionIndex);
					else if (lstbxThis.Items.Count != 0) lstbxThis.SelectedIndex = 0;
					lblThisBlockName.Enabled = false;
					btnThisSelect.Enabled = false;
					if(psThisListbox != null)
					{
						psReplaceWith = psThisListbox;
						updatePictureBox(null, pctBxReplaceWithPreview, psReplaceWith);
						labelReplaceWith(psReplaceWith);
					}
					else
					{
						clearReplaceWith();
						pctBxReplaceWithPreview.Image = null;
					}
				}
				else clearReplaceWith();
			}
			else if (tbCntrl.SelectedTab.Name == "tabDifferentDwg")
			{
				// A null db is passed, so the preview comes from psDifferent.previewIcon cached
				// when the list item was chosen.
				if(psDifferent != null)
				{
					psReplaceWith = psDifferent;
					updatePictureBox(null, pctBxReplaceWithPreview, psReplaceWith);
					labelReplaceWith(psReplaceWith);
				}
				else
				{
					clearReplaceWith();
					pctBxReplaceWithPreview.Image = null;
				}
			}
		}

		#endregion

		/// <summary>
		/// btnCancel has DialogResult.Cancel set in the designer, so the form closes after this
		/// handler returns.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Cancel erases the hidden catalog inserts collected in idsToEraseWhenDone, so
			// abandoned picks do not stay in the drawing.
			ReplaceBlock.removeCatalogInsertedIds();
		}

		/// <summary>
		/// Holds designer components disposed in Dispose; it stays null when none are added.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the designer components before the base form releases its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Tab pages are added in the order catalog, this drawing, different drawing, which fixes
		/// the indexes that btnSelect_Click uses. tbCntrl and both Apply buttons start disabled.
		/// AcceptButton is btnApplyAll and CancelButton is btnCancel, so Enter and Escape map to
		/// those buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblSelectedEnterpriseValue = new System.Windows.Forms.Label();
			this.lblSelectedDescriptionValue = new System.Windows.Forms.Label();
			this.lblSelectedEnterprise = new System.Windows.Forms.Label();
			this.lblSelectedDescription = new System.Windows.Forms.Label();
			this.lblSelectedcatalogName = new System.Windows.Forms.Label();
			this.lblSelectedcatalogNameValue = new System.Windows.Forms.Label();
			this.lblSelectedPartNumber = new System.Windows.Forms.Label();
			this.btnApplyAll = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSelect = new System.Windows.Forms.Button();
			this.pctBxSelectedPreview = new System.Windows.Forms.PictureBox();
			this.txtbxStep1 = new System.Windows.Forms.TextBox();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.grpBxToBeReplaced = new System.Windows.Forms.GroupBox();
			this.txtbxSelectedPartNumberValue = new System.Windows.Forms.TextBox();
			this.lblSelectedPartNumberValue = new System.Windows.Forms.Label();
			this.grpBxReplaceWith = new System.Windows.Forms.GroupBox();
			this.grpBxSelectedReplaceWith = new System.Windows.Forms.GroupBox();
			this.tbCntrl = new System.Windows.Forms.TabControl();
			this.tabCatalogReader = new System.Windows.Forms.TabPage();
			this.btnSetEnterprise = new System.Windows.Forms.Button();
			this.btnSearch = new System.Windows.Forms.Button();
			this.rdBtnCREnter = new System.Windows.Forms.RadioButton();
			this.rdBtnCR = new System.Windows.Forms.RadioButton();
			this.cmboxPartNumber = new System.Windows.Forms.ComboBox();
			this.btnCatalogReader = new System.Windows.Forms.Button();
			this.tabFromThisDwg = new System.Windows.Forms.TabPage();
			this.lblSelectionOptions = new System.Windows.Forms.Label();
			this.pnlThis = new System.Windows.Forms.Panel();
			this.lblThisBlockName = new System.Windows.Forms.Label();
			this.txtbxStep2 = new System.Windows.Forms.TextBox();
			this.rdBtnThisBlockList = new System.Windows.Forms.RadioButton();
			this.btnThisSelect = new System.Windows.Forms.Button();
			this.rdBtnThisSelect = new System.Windows.Forms.RadioButton();
			this.lstbxThis = new System.Windows.Forms.ListBox();
			this.tabDifferentDwg = new System.Windows.Forms.TabPage();
			this.lblDwg = new System.Windows.Forms.Label();
			this.btnDifferent = new System.Windows.Forms.Button();
			this.lstbxDifferent = new System.Windows.Forms.ListBox();
			this.pctBxReplaceWithPreview = new System.Windows.Forms.PictureBox();
			this.lblReplaceWithPartNumberValue = new System.Windows.Forms.Label();
			this.lblReplaceWithPartNumber = new System.Windows.Forms.Label();
			this.lblReplaceWithEnterprise = new System.Windows.Forms.Label();
			this.lblReplaceWithDescriptionValue = new System.Windows.Forms.Label();
			this.lblReplaceWithCatalogNameValue = new System.Windows.Forms.Label();
			this.lblReplaceWithDescription = new System.Windows.Forms.Label();
			this.lblReplaceWithcatalogName = new System.Windows.Forms.Label();
			this.lblReplaceWithEnterpriseValue = new System.Windows.Forms.Label();
			this.btnApplySelected = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pctBxSelectedPreview)).BeginInit();
			this.grpBxToBeReplaced.SuspendLayout();
			this.grpBxReplaceWith.SuspendLayout();
			this.grpBxSelectedReplaceWith.SuspendLayout();
			this.tbCntrl.SuspendLayout();
			this.tabCatalogReader.SuspendLayout();
			this.tabFromThisDwg.SuspendLayout();
			this.pnlThis.SuspendLayout();
			this.tabDifferentDwg.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctBxReplaceWithPreview)).BeginInit();
			this.SuspendLayout();
			// 
			// lblSelectedEnterpriseValue
			// 
			this.lblSelectedEnterpriseValue.AutoSize = true;
			this.lblSelectedEnterpriseValue.Location = new System.Drawing.Point(197, 19);
			this.lblSelectedEnterpriseValue.Name = "lblSelectedEnterpriseValue";
			this.lblSelectedEnterpriseValue.Size = new System.Drawing.Size(33, 13);
			this.lblSelectedEnterpriseValue.TabIndex = 22;
			this.lblSelectedEnterpriseValue.Text = "value";
			// 
			// lblSelectedDescriptionValue
			// 
			this.lblSelectedDescriptionValue.AutoSize = true;
			this.lblSelectedDescriptionValue.Location = new System.Drawing.Point(197, 35);
			this.lblSelectedDescriptionValue.Name = "lblSelectedDescriptionValue";
			this.lblSelectedDescriptionValue.Size = new System.Drawing.Size(33, 13);
			this.lblSelectedDescriptionValue.TabIndex = 23;
			this.lblSelectedDescriptionValue.Text = "value";
			// 
			// lblSelectedEnterprise
			// 
			this.lblSelectedEnterprise.AutoSize = true;
			this.lblSelectedEnterprise.Location = new System.Drawing.Point(118, 19);
			this.lblSelectedEnterprise.Name = "lblSelectedEnterprise";
			this.lblSelectedEnterprise.Size = new System.Drawing.Size(57, 13);
			this.lblSelectedEnterprise.TabIndex = 19;
			this.lblSelectedEnterprise.Text = "Enterprise:";
			// 
			// lblSelectedDescription
			// 
			this.lblSelectedDescription.AutoSize = true;
			this.lblSelectedDescription.Location = new System.Drawing.Point(118, 35);
			this.lblSelectedDescription.Name = "lblSelectedDescription";
			this.lblSelectedDescription.Size = new System.Drawing.Size(63, 13);
			this.lblSelectedDescription.TabIndex = 21;
			this.lblSelectedDescription.Text = "Description:";
			// 
			// lblSelectedcatalogName
			// 
			this.lblSelectedcatalogName.AutoSize = true;
			this.lblSelectedcatalogName.Location = new System.Drawing.Point(118, 51);
			this.lblSelectedcatalogName.Name = "lblSelectedcatalogName";
			this.lblSelectedcatalogName.Size = new System.Drawing.Size(70, 13);
			this.lblSelectedcatalogName.TabIndex = 20;
			this.lblSelectedcatalogName.Text = "Product Line:";
			// 
			// lblSelectedcatalogNameValue
			// 
			this.lblSelectedcatalogNameValue.AutoSize = true;
			this.lblSelectedcatalogNameValue.Location = new System.Drawing.Point(197, 51);
			this.lblSelectedcatalogNameValue.Name = "lblSelectedcatalogNameValue";
			this.lblSelectedcatalogNameValue.Size = new System.Drawing.Size(33, 13);
			this.lblSelectedcatalogNameValue.TabIndex = 24;
			this.lblSelectedcatalogNameValue.Text = "value";
			// 
			// lblSelectedPartNumber
			// 
			this.lblSelectedPartNumber.AutoSize = true;
			this.lblSelectedPartNumber.Location = new System.Drawing.Point(118, 67);
			this.lblSelectedPartNumber.Name = "lblSelectedPartNumber";
			this.lblSelectedPartNumber.Size = new System.Drawing.Size(69, 13);
			this.lblSelectedPartNumber.TabIndex = 25;
			this.lblSelectedPartNumber.Text = "Part Number:";
			// 
			// btnApplyAll
			// 
			this.btnApplyAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApplyAll.Enabled = false;
			this.btnApplyAll.Image = prideRa.Properties.Resources.Apply;
			this.btnApplyAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnApplyAll.Location = new System.Drawing.Point(245, 431);
			this.btnApplyAll.Margin = new System.Windows.Forms.Padding(0);
			this.btnApplyAll.Name = "btnApplyAll";
			this.btnApplyAll.Size = new System.Drawing.Size(96, 40);
			this.btnApplyAll.TabIndex = 37;
			this.btnApplyAll.Text = "Apply to All";
			this.btnApplyAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnApplyAll.UseVisualStyleBackColor = true;
			this.btnApplyAll.Click += new System.EventHandler(this.btnApplyAll_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Image = prideRa.Properties.Resources.Cancel;
			this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCancel.Location = new System.Drawing.Point(3, 431);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(86, 40);
			this.btnCancel.TabIndex = 36;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSelect
			// 
			this.btnSelect.Image = prideRa.Properties.Resources.selectEntities;
			this.btnSelect.Location = new System.Drawing.Point(6, 19);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(32, 32);
			this.btnSelect.TabIndex = 8;
			this.btnSelect.UseVisualStyleBackColor = true;
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// pctBxSelectedPreview
			// 
			this.pctBxSelectedPreview.Location = new System.Drawing.Point(44, 19);
			this.pctBxSelectedPreview.Name = "pctBxSelectedPreview";
			this.pctBxSelectedPreview.Size = new System.Drawing.Size(68, 59);
			this.pctBxSelectedPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pctBxSelectedPreview.TabIndex = 38;
			this.pctBxSelectedPreview.TabStop = false;
			// 
			// txtbxStep1
			// 
			this.txtbxStep1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtbxStep1.BackColor = System.Drawing.SystemColors.Control;
			this.txtbxStep1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtbxStep1.Location = new System.Drawing.Point(43, 22);
			this.txtbxStep1.Multiline = true;
			this.txtbxStep1.Name = "txtbxStep1";
			this.txtbxStep1.Size = new System.Drawing.Size(286, 29);
			this.txtbxStep1.TabIndex = 54;
			this.txtbxStep1.Text = "Step 1";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Title = "Select Dwg File";
			// 
			// grpBxToBeReplaced
			// 
			this.grpBxToBeReplaced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpBxToBeReplaced.Controls.Add(this.txtbxSelectedPartNumberValue);
			this.grpBxToBeReplaced.Controls.Add(this.txtbxStep1);
			this.grpBxToBeReplaced.Controls.Add(this.btnSelect);
			this.grpBxToBeReplaced.Controls.Add(this.lblSelectedPartNumberValue);
			this.grpBxToBeReplaced.Controls.Add(this.lblSelectedcatalogName);
			this.grpBxToBeReplaced.Controls.Add(this.lblSelectedPartNumber);
			this.grpBxToBeReplaced.Controls.Add(this.lblSelectedDescription);
			this.grpBxToBeReplaced.Controls.Add(this.lblSelectedcatalogNameValue);
			this.grpBxToBeReplaced.Controls.Add(this.pctBxSelectedPreview);
			this.grpBxToBeReplaced.Controls.Add(this.lblSelectedEnterpriseValue);
			this.grpBxToBeReplaced.Controls.Add(this.lblSelectedEnterprise);
			this.grpBxToBeReplaced.Controls.Add(this.lblSelectedDescriptionValue);
			this.grpBxToBeReplaced.Location = new System.Drawing.Point(3, 3);
			this.grpBxToBeReplaced.Name = "grpBxToBeReplaced";
			this.grpBxToBeReplaced.Size = new System.Drawing.Size(338, 92);
			this.grpBxToBeReplaced.TabIndex = 54;
			this.grpBxToBeReplaced.TabStop = false;
			this.grpBxToBeReplaced.Text = "Block to be replaced";
			// 
			// txtbxSelectedPartNumberValue
			// 
			this.txtbxSelectedPartNumberValue.Location = new System.Drawing.Point(200, 66);
			this.txtbxSelectedPartNumberValue.Name = "txtbxSelectedPartNumberValue";
			this.txtbxSelectedPartNumberValue.Size = new System.Drawing.Size(132, 20);
			this.txtbxSelectedPartNumberValue.TabIndex = 56;
			// 
			// lblSelectedPartNumberValue
			// 
			this.lblSelectedPartNumberValue.AutoSize = true;
			this.lblSelectedPartNumberValue.Location = new System.Drawing.Point(197, 67);
			this.lblSelectedPartNumberValue.Name = "lblSelectedPartNumberValue";
			this.lblSelectedPartNumberValue.Size = new System.Drawing.Size(33, 13);
			this.lblSelectedPartNumberValue.TabIndex = 26;
			this.lblSelectedPartNumberValue.Text = "value";
			this.lblSelectedPartNumberValue.Visible = false;
			// 
			// grpBxReplaceWith
			// 
			this.grpBxReplaceWith.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpBxReplaceWith.Controls.Add(this.grpBxSelectedReplaceWith);
			this.grpBxReplaceWith.Controls.Add(this.pctBxReplaceWithPreview);
			this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithPartNumberValue);
			this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithPartNumber);
			this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithEnterprise);
			this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithDescriptionValue);
			this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithCatalogNameValue);
			this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithDescription);
			this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithcatalogName);
			this.grpBxReplaceWith.Controls.Add(this.lblReplaceWithEnterpriseValue);
			this.grpBxReplaceWith.Location = new System.Drawing.Point(3, 101);
			this.grpBxReplaceWith.Name = "grpBxReplaceWith";
			this.grpBxReplaceWith.Size = new System.Drawing.Size(338, 324);
			this.grpBxReplaceWith.TabIndex = 55;
			this.grpBxReplaceWith.TabStop = false;
			this.grpBxReplaceWith.Text = "Block to replace with";
			// 
			// grpBxSelectedReplaceWith
			// 
			this.grpBxSelectedReplaceWith.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpBxSelectedReplaceWith.Controls.Add(this.tbCntrl);
			this.grpBxSelectedReplaceWith.Location = new System.Drawing.Point(9, 15);
			this.grpBxSelectedReplaceWith.Name = "grpBxSelectedReplaceWith";
			this.grpBxSelectedReplaceWith.Size = new System.Drawing.Size(320, 238);
			this.grpBxSelectedReplaceWith.TabIndex = 70;
			this.grpBxSelectedReplaceWith.TabStop = false;
			this.grpBxSelectedReplaceWith.Text = "Select From";
			// 
			// tbCntrl
			// 
			this.tbCntrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbCntrl.Controls.Add(this.tabCatalogReader);
			this.tbCntrl.Controls.Add(this.tabFromThisDwg);
			this.tbCntrl.Controls.Add(this.tabDifferentDwg);
			this.tbCntrl.Enabled = false;
			this.tbCntrl.Location = new System.Drawing.Point(6, 15);
			this.tbCntrl.Name = "tbCntrl";
			this.tbCntrl.SelectedIndex = 0;
			this.tbCntrl.Size = new System.Drawing.Size(308, 217);
			this.tbCntrl.TabIndex = 70;
			this.tbCntrl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tbCntrl_Selected);
			// 
			// tabCatalogReader
			// 
			this.tabCatalogReader.Controls.Add(this.btnSetEnterprise);
			this.tabCatalogReader.Controls.Add(this.btnSearch);
			this.tabCatalogReader.Controls.Add(this.rdBtnCREnter);
			this.tabCatalogReader.Controls.Add(this.rdBtnCR);
			this.tabCatalogReader.Controls.Add(this.cmboxPartNumber);
			this.tabCatalogReader.Controls.Add(this.btnCatalogReader);
			this.tabCatalogReader.Location = new System.Drawing.Point(4, 22);
			this.tabCatalogReader.Name = "tabCatalogReader";
			this.tabCatalogReader.Padding = new System.Windows.Forms.Padding(3);
			this.tabCatalogReader.Size = new System.Drawing.Size(300, 191);
			this.tabCatalogReader.TabIndex = 2;
			this.tabCatalogReader.Text = "Catalog Reader";
			this.tabCatalogReader.UseVisualStyleBackColor = true;
			// 
			// btnSetEnterprise
			// 
			this.btnSetEnterprise.BackColor = System.Drawing.SystemColors.HighlightText;
			this.btnSetEnterprise.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
			this.btnSetEnterprise.FlatAppearance.BorderSize = 0;
			this.btnSetEnterprise.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Menu;
			this.btnSetEnterprise.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Menu;
			this.btnSetEnterprise.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSetEnterprise.Location = new System.Drawing.Point(284, 37);
			this.btnSetEnterprise.Name = "btnSetEnterprise";
			this.btnSetEnterprise.Size = new System.Drawing.Size(10, 23);
			this.btnSetEnterprise.TabIndex = 57;
			this.btnSetEnterprise.TabStop = false;
			this.btnSetEnterprise.UseVisualStyleBackColor = false;
			this.btnSetEnterprise.Click += new System.EventHandler(this.btnSetEnterprise_Click);
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(225, 37);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(53, 24);
			this.btnSearch.TabIndex = 76;
			this.btnSearch.Text = "Search";
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// rdBtnCREnter
			// 
			this.rdBtnCREnter.AutoSize = true;
			this.rdBtnCREnter.Location = new System.Drawing.Point(6, 42);
			this.rdBtnCREnter.Name = "rdBtnCREnter";
			this.rdBtnCREnter.Size = new System.Drawing.Size(14, 13);
			this.rdBtnCREnter.TabIndex = 75;
			this.rdBtnCREnter.TabStop = true;
			this.rdBtnCREnter.UseVisualStyleBackColor = true;
			this.rdBtnCREnter.CheckedChanged += new System.EventHandler(this.rdBtnCREnter_CheckedChanged);
			// 
			// rdBtnCR
			// 
			this.rdBtnCR.AutoSize = true;
			this.rdBtnCR.Location = new System.Drawing.Point(6, 11);
			this.rdBtnCR.Name = "rdBtnCR";
			this.rdBtnCR.Size = new System.Drawing.Size(14, 13);
			this.rdBtnCR.TabIndex = 74;
			this.rdBtnCR.TabStop = true;
			this.rdBtnCR.UseVisualStyleBackColor = true;
			this.rdBtnCR.CheckedChanged += new System.EventHandler(this.rdBtnCR_CheckedChanged);
			// 
			// cmboxPartNumber
			// 
			this.cmboxPartNumber.FormattingEnabled = true;
			this.cmboxPartNumber.Location = new System.Drawing.Point(25, 39);
			this.cmboxPartNumber.Name = "cmboxPartNumber";
			this.cmboxPartNumber.Size = new System.Drawing.Size(194, 21);
			this.cmboxPartNumber.TabIndex = 73;
			// 
			// btnCatalogReader
			// 
			this.btnCatalogReader.Location = new System.Drawing.Point(25, 6);
			this.btnCatalogReader.Name = "btnCatalogReader";
			this.btnCatalogReader.Size = new System.Drawing.Size(253, 24);
			this.btnCatalogReader.TabIndex = 72;
			this.btnCatalogReader.Text = "Catalog Reader";
			this.btnCatalogReader.UseVisualStyleBackColor = true;
			this.btnCatalogReader.Click += new System.EventHandler(this.btnCatalogReader_Click);
			// 
			// tabFromThisDwg
			// 
			this.tabFromThisDwg.Controls.Add(this.lblSelectionOptions);
			this.tabFromThisDwg.Controls.Add(this.pnlThis);
			this.tabFromThisDwg.Location = new System.Drawing.Point(4, 22);
			this.tabFromThisDwg.Name = "tabFromThisDwg";
			this.tabFromThisDwg.Padding = new System.Windows.Forms.Padding(3);
			this.tabFromThisDwg.Size = new System.Drawing.Size(300, 191);
			this.tabFromThisDwg.TabIndex = 0;
			this.tabFromThisDwg.Text = "This Drawing";
			this.tabFromThisDwg.UseVisualStyleBackColor = true;
			// 
			// lblSelectionOptions
			// 
			this.lblSelectionOptions.AutoSize = true;
			this.lblSelectionOptions.BackColor = System.Drawing.Color.Transparent;
			this.lblSelectionOptions.Location = new System.Drawing.Point(10, 4);
			this.lblSelectionOptions.Name = "lblSelectionOptions";
			this.lblSelectionOptions.Size = new System.Drawing.Size(129, 13);
			this.lblSelectionOptions.TabIndex = 49;
			this.lblSelectionOptions.Text = "Select block from drawing";
			// 
			// pnlThis
			// 
			this.pnlThis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlThis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlThis.Controls.Add(this.lblThisBlockName);
			this.pnlThis.Controls.Add(this.txtbxStep2);
			this.pnlThis.Controls.Add(this.rdBtnThisBlockList);
			this.pnlThis.Controls.Add(this.btnThisSelect);
			this.pnlThis.Controls.Add(this.rdBtnThisSelect);
			this.pnlThis.Controls.Add(this.lstbxThis);
			this.pnlThis.Location = new System.Drawing.Point(6, 11);
			this.pnlThis.Name = "pnlThis";
			this.pnlThis.Size = new System.Drawing.Size(287, 174);
			this.pnlThis.TabIndex = 49;
			// 
			// lblThisBlockName
			// 
			this.lblThisBlockName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.lblThisBlockName.AutoSize = true;
			this.lblThisBlockName.Location = new System.Drawing.Point(59, 18);
			this.lblThisBlockName.Name = "lblThisBlockName";
			this.lblThisBlockName.Size = new System.Drawing.Size(68, 13);
			this.lblThisBlockName.TabIndex = 61;
			this.lblThisBlockName.Text = "Block Name:";
			// 
			// txtbxStep2
			// 
			this.txtbxStep2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtbxStep2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.txtbxStep2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtbxStep2.Location = new System.Drawing.Point(59, 10);
			this.txtbxStep2.Multiline = true;
			this.txtbxStep2.Name = "txtbxStep2";
			this.txtbxStep2.Size = new System.Drawing.Size(223, 44);
			this.txtbxStep2.TabIndex = 55;
			this.txtbxStep2.Text = "Step 2";
			// 
			// rdBtnThisBlockList
			// 
			this.rdBtnThisBlockList.AutoSize = true;
			this.rdBtnThisBlockList.Location = new System.Drawing.Point(3, 68);
			this.rdBtnThisBlockList.Name = "rdBtnThisBlockList";
			this.rdBtnThisBlockList.Size = new System.Drawing.Size(14, 13);
			this.rdBtnThisBlockList.TabIndex = 48;
			this.rdBtnThisBlockList.TabStop = true;
			this.rdBtnThisBlockList.UseVisualStyleBackColor = true;
			this.rdBtnThisBlockList.CheckedChanged += new System.EventHandler(this.rdBtnThisBlockList_CheckedChanged);
			// 
			// btnThisSelect
			// 
			this.btnThisSelect.Image = prideRa.Properties.Resources.selectEntities;
			this.btnThisSelect.Location = new System.Drawing.Point(21, 10);
			this.btnThisSelect.Name = "btnThisSelect";
			this.btnThisSelect.Size = new System.Drawing.Size(32, 32);
			this.btnThisSelect.TabIndex = 9;
			this.btnThisSelect.UseVisualStyleBackColor = true;
			this.btnThisSelect.Click += new System.EventHandler(this.btnThisSelect_Click);
			// 
			// rdBtnThisSelect
			// 
			this.rdBtnThisSelect.AutoSize = true;
			this.rdBtnThisSelect.Location = new System.Drawing.Point(3, 18);
			this.rdBtnThisSelect.Name = "rdBtnThisSelect";
			this.rdBtnThisSelect.Size = new System.Drawing.Size(14, 13);
			this.rdBtnThisSelect.TabIndex = 47;
			this.rdBtnThisSelect.TabStop = true;
			this.rdBtnThisSelect.UseVisualStyleBackColor = true;
			this.rdBtnThisSelect.CheckedChanged += new System.EventHandler(this.rdBtnThisSelect_CheckedChanged);
			// 
			// lstbxThis
			// 
			this.lstbxThis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lstbxThis.FormattingEnabled = true;
			this.lstbxThis.Location = new System.Drawing.Point(21, 60);
			this.lstbxThis.Name = "lstbxThis";
			this.lstbxThis.Size = new System.Drawing.Size(261, 108);
			this.lstbxThis.TabIndex = 46;
			this.lstbxThis.SelectedIndexChanged += new System.EventHandler(this.lstbxThis_SelectedIndexChanged);
			// 
			// tabDifferentDwg
			// 
			this.tabDifferentDwg.Controls.Add(this.lblDwg);
			this.tabDifferentDwg.Controls.Add(this.btnDifferent);
			this.tabDifferentDwg.Controls.Add(this.lstbxDifferent);
			this.tabDifferentDwg.Location = new System.Drawing.Point(4, 22);
			this.tabDifferentDwg.Name = "tabDifferentDwg";
			this.tabDifferentDwg.Padding = new System.Windows.Forms.Padding(3);
			this.tabDifferentDwg.Size = new System.Drawing.Size(300, 191);
			this.tabDifferentDwg.TabIndex = 1;
			this.tabDifferentDwg.Text = "Different Drawing File";
			this.tabDifferentDwg.UseVisualStyleBackColor = true;
			// 
			// lblDwg
			// 
			this.lblDwg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.lblDwg.AutoSize = true;
			this.lblDwg.Location = new System.Drawing.Point(44, 6);
			this.lblDwg.Name = "lblDwg";
			this.lblDwg.Size = new System.Drawing.Size(32, 13);
			this.lblDwg.TabIndex = 60;
			this.lblDwg.Text = "Dwg:";
			// 
			// btnDifferent
			// 
			this.btnDifferent.Image = prideRa.Properties.Resources.fileOpen;
			this.btnDifferent.Location = new System.Drawing.Point(6, 6);
			this.btnDifferent.Name = "btnDifferent";
			this.btnDifferent.Size = new System.Drawing.Size(32, 32);
			this.btnDifferent.TabIndex = 38;
			this.btnDifferent.UseVisualStyleBackColor = true;
			this.btnDifferent.Click += new System.EventHandler(this.btnDifferent_Click);
			// 
			// lstbxDifferent
			// 
			this.lstbxDifferent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lstbxDifferent.FormattingEnabled = true;
			this.lstbxDifferent.Location = new System.Drawing.Point(44, 24);
			this.lstbxDifferent.Name = "lstbxDifferent";
			this.lstbxDifferent.Size = new System.Drawing.Size(250, 160);
			this.lstbxDifferent.TabIndex = 55;
			this.lstbxDifferent.SelectedIndexChanged += new System.EventHandler(this.lstbxDifferent_SelectedIndexChanged);
			// 
			// pctBxReplaceWithPreview
			// 
			this.pctBxReplaceWithPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pctBxReplaceWithPreview.Location = new System.Drawing.Point(44, 259);
			this.pctBxReplaceWithPreview.Name = "pctBxReplaceWithPreview";
			this.pctBxReplaceWithPreview.Size = new System.Drawing.Size(68, 59);
			this.pctBxReplaceWithPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pctBxReplaceWithPreview.TabIndex = 68;
			this.pctBxReplaceWithPreview.TabStop = false;
			// 
			// lblReplaceWithPartNumberValue
			// 
			this.lblReplaceWithPartNumberValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblReplaceWithPartNumberValue.AutoSize = true;
			this.lblReplaceWithPartNumberValue.Location = new System.Drawing.Point(197, 305);
			this.lblReplaceWithPartNumberValue.Name = "lblReplaceWithPartNumberValue";
			this.lblReplaceWithPartNumberValue.Size = new System.Drawing.Size(33, 13);
			this.lblReplaceWithPartNumberValue.TabIndex = 67;
			this.lblReplaceWithPartNumberValue.Text = "value";
			// 
			// lblReplaceWithPartNumber
			// 
			this.lblReplaceWithPartNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblReplaceWithPartNumber.AutoSize = true;
			this.lblReplaceWithPartNumber.Location = new System.Drawing.Point(118, 305);
			this.lblReplaceWithPartNumber.Name = "lblReplaceWithPartNumber";
			this.lblReplaceWithPartNumber.Size = new System.Drawing.Size(69, 13);
			this.lblReplaceWithPartNumber.TabIndex = 66;
			this.lblReplaceWithPartNumber.Text = "Part Number:";
			// 
			// lblReplaceWithEnterprise
			// 
			this.lblReplaceWithEnterprise.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblReplaceWithEnterprise.AutoSize = true;
			this.lblReplaceWithEnterprise.Location = new System.Drawing.Point(118, 257);
			this.lblReplaceWithEnterprise.Name = "lblReplaceWithEnterprise";
			this.lblReplaceWithEnterprise.Size = new System.Drawing.Size(57, 13);
			this.lblReplaceWithEnterprise.TabIndex = 60;
			this.lblReplaceWithEnterprise.Text = "Enterprise:";
			// 
			// lblReplaceWithDescriptionValue
			// 
			this.lblReplaceWithDescriptionValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblReplaceWithDescriptionValue.AutoSize = true;
			this.lblReplaceWithDescriptionValue.Location = new System.Drawing.Point(197, 273);
			this.lblReplaceWithDescriptionValue.Name = "lblReplaceWithDescriptionValue";
			this.lblReplaceWithDescriptionValue.Size = new System.Drawing.Size(33, 13);
			this.lblReplaceWithDescriptionValue.TabIndex = 64;
			this.lblReplaceWithDescriptionValue.Text = "value";
			// 
			// lblReplaceWithCatalogNameValue
			// 
			this.lblReplaceWithCatalogNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblReplaceWithCatalogNameValue.AutoSize = true;
			this.lblReplaceWithCatalogNameValue.Location = new System.Drawing.Point(197, 289);
			this.lblReplaceWithCatalogNameValue.Name = "lblReplaceWithCatalogNameValue";
			this.lblReplaceWithCatalogNameValue.Size = new System.Drawing.Size(33, 13);
			this.lblReplaceWithCatalogNameValue.TabIndex = 65;
			this.lblReplaceWithCatalogNameValue.Text = "value";
			// 
			// lblReplaceWithDescription
			// 
			this.lblReplaceWithDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblReplaceWithDescription.AutoSize = true;
			this.lblReplaceWithDescription.Location = new System.Drawing.Point(118, 273);
			this.lblReplaceWithDescription.Name = "lblReplaceWithDescription";
			this.lblReplaceWithDescription.Size = new System.Drawing.Size(63, 13);
			this.lblReplaceWithDescription.TabIndex = 62;
			this.lblReplaceWithDescription.Text = "Description:";
			// 
			// lblReplaceWithcatalogName
			// 
			this.lblReplaceWithcatalogName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblReplaceWithcatalogName.AutoSize = true;
			this.lblReplaceWithcatalogName.Location = new System.Drawing.Point(118, 289);
			this.lblReplaceWithcatalogName.Name = "lblReplaceWithcatalogName";
			this.lblReplaceWithcatalogName.Size = new System.Drawing.Size(70, 13);
			this.lblReplaceWithcatalogName.TabIndex = 61;
			this.lblReplaceWithcatalogName.Text = "Product Line:";
			// 
			// lblReplaceWithEnterpriseValue
			// 
			this.lblReplaceWithEnterpriseValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblReplaceWithEnterpriseValue.AutoSize = true;
			this.lblReplaceWithEnterpriseValue.Location = new System.Drawing.Point(197, 257);
			this.lblReplaceWithEnterpriseValue.Name = "lblReplaceWithEnterpriseValue";
			this.lblReplaceWithEnterpriseValue.Size = new System.Drawing.Size(33, 13);
			this.lblReplaceWithEnterpriseValue.TabIndex = 63;
			this.lblReplaceWithEnterpriseValue.Text = "value";
			// 
			// btnApplySelected
			// 
			this.btnApplySelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApplySelected.Enabled = false;
			this.btnApplySelected.Image = prideRa.Properties.Resources.Apply;
			this.btnApplySelected.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnApplySelected.Location = new System.Drawing.Point(143, 431);
			this.btnApplySelected.Margin = new System.Windows.Forms.Padding(0);
			this.btnApplySelected.Name = "btnApplySelected";
			this.btnApplySelected.Size = new System.Drawing.Size(96, 40);
			this.btnApplySelected.TabIndex = 56;
			this.btnApplySelected.Text = "Apply to Selected";
			this.btnApplySelected.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnApplySelected.UseVisualStyleBackColor = true;
			this.btnApplySelected.Click += new System.EventHandler(this.btnApplySelected_Click);
			// 
			// replaceBlockForm
			// 
			this.AcceptButton = this.btnApplyAll;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(344, 474);
			this.Controls.Add(this.btnApplySelected);
			this.Controls.Add(this.grpBxReplaceWith);
			this.Controls.Add(this.grpBxToBeReplaced);
			this.Controls.Add(this.btnApplyAll);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(360, 510);
			this.Name = "replaceBlockForm";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Replace Block";
			this.Load += new System.EventHandler(this.replaceBlockForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pctBxSelectedPreview)).EndInit();
			this.grpBxToBeReplaced.ResumeLayout(false);
			this.grpBxToBeReplaced.PerformLayout();
			this.grpBxReplaceWith.ResumeLayout(false);
			this.grpBxReplaceWith.PerformLayout();
			this.grpBxSelectedReplaceWith.ResumeLayout(false);
			this.tbCntrl.ResumeLayout(false);
			this.tabCatalogReader.ResumeLayout(false);
			this.tabCatalogReader.PerformLayout();
			this.tabFromThisDwg.ResumeLayout(false);
			this.tabFromThisDwg.PerformLayout();
			this.pnlThis.ResumeLayout(false);
			this.pnlThis.PerformLayout();
			this.tabDifferentDwg.ResumeLayout(false);
			this.tabDifferentDwg.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctBxReplaceWithPreview)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Designer fields created in InitializeComponent; their Name values are the strings
		/// compared by the tab checks above.
		/// </summary>
		private System.Windows.Forms.Label lblSelectedEnterpriseValue;
		private System.Windows.Forms.Label lblSelectedDescriptionValue;
		private System.Windows.Forms.Label lblSelectedEnterprise;
		private System.Windows.Forms.Label lblSelectedDescription;
		private System.Windows.Forms.Label lblSelectedcatalogName;
		private System.Windows.Forms.Label lblSelectedcatalogNameValue;
		private System.Windows.Forms.Label lblSelectedPartNumber;
		private System.Windows.Forms.Button btnApplyAll;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.PictureBox pctBxSelectedPreview;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.TextBox txtbxStep1;
		private System.Windows.Forms.GroupBox grpBxToBeReplaced;
		private System.Windows.Forms.GroupBox grpBxReplaceWith;
		private System.Windows.Forms.PictureBox pctBxReplaceWithPreview;
		private System.Windows.Forms.Label lblReplaceWithPartNumberValue;
		private System.Windows.Forms.Label lblReplaceWithPartNumber;
		private System.Windows.Forms.Label lblReplaceWithEnterprise;
		private System.Windows.Forms.Label lblReplaceWithDescriptionValue;
		private System.Windows.Forms.Label lblReplaceWithCatalogNameValue;
		private System.Windows.Forms.Label lblReplaceWithDescription;
		private System.Windows.Forms.Label lblReplaceWithcatalogName;
		private System.Windows.Forms.Label lblReplaceWithEnterpriseValue;
		private System.Windows.Forms.Button btnApplySelected;
		private System.Windows.Forms.GroupBox grpBxSelectedReplaceWith;
		/// <summary>
		/// Public, so code outside the form can reach the tab control.
		/// </summary>
		public System.Windows.Forms.TabControl tbCntrl;
		private System.Windows.Forms.TabPage tabFromThisDwg;
		private System.Windows.Forms.Label lblSelectionOptions;
		private System.Windows.Forms.Panel pnlThis;
		private System.Windows.Forms.Label lblThisBlockName;
		private System.Windows.Forms.TextBox txtbxStep2;
		private System.Windows.Forms.RadioButton rdBtnThisBlockList;
		private System.Windows.Forms.Button btnThisSelect;
		private System.Windows.Forms.RadioButton rdBtnThisSelect;
		private System.Windows.Forms.ListBox lstbxThis;
		private System.Windows.Forms.TabPage tabDifferentDwg;
		private System.Windows.Forms.Label lblDwg;
		private System.Windows.Forms.Button btnDifferent;
		private System.Windows.Forms.ListBox lstbxDifferent;
		private System.Windows.Forms.Button btnCatalogReader;
		private System.Windows.Forms.TabPage tabCatalogReader;
		private System.Windows.Forms.ComboBox cmboxPartNumber;
		private System.Windows.Forms.RadioButton rdBtnCREnter;
		private System.Windows.Forms.RadioButton rdBtnCR;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnSetEnterprise;
		/// <summary>
		/// Public, and shown only while a selected symbol has all four details.
		/// </summary>
		public System.Windows.Forms.TextBox txtbxSelectedPartNumberValue;
		private System.Windows.Forms.Label lblSelectedPartNumberValue;
	}
}
