/*
 * Replaces block references in the working drawing with another block chosen in a dialog.
 * replaceBlockMethod shows the form, then works inside one transaction. It finds the replacement
 * reference in this drawing or in another DWG, makes sure its block definition exists here, and
 * walks either every layout or a user selection. Each reference whose part number matches the
 * form's value goes to replaceBlockWork, which inserts the new block with the same position,
 * rotation, properties and attribute values; the old reference is then erased. psSelected,
 * psReplaceWith, differentDwg and selectAll are read here but not set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using acColor = Autodesk.AutoCAD.Colors;
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using bTools = blockTools;
using lTools = layerTools;
using Common;
using psAcCommon;
using System.IO;

namespace prideRa {
	public class ReplaceBlock {

		public static string softwareName = "psReplaceBlock";
		/// <summary>
		/// regFolder is built from softwareName during static initialization, and static fields
		/// initialize in textual order, so softwareName comes first.
		/// </summary>
		public static string regFolder = @"Software\" + psCommon.Methods.companyName + @"\" + softwareName;

		public static psSymbol psSelected = null;
		public static psSymbol psReplaceWith = null;
		public static string differentDwg = null;
		//
		public static BlockReference brReplaceWith = null;
		//
		public static ObjectId[] idsToEraseWhenDone = new ObjectId[0];

		public static bool selectAll = true;

		/// <summary>
		/// Erases each entry of idsToEraseWhenDone that is not yet erased, in its own transaction
		/// on the working database. Any exception is swallowed and the transaction is left
		/// uncommitted, and the result is true in every case. The array itself is not cleared.
		/// </summary>
		public static bool removeCatalogInsertedIds() {
			try {
				if (idsToEraseWhenDone != null && idsToEraseWhenDone.Length > 0) {
					Database acCurDb = HostApplicationServices.WorkingDatabase;
					using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction()) {
						if (idsToEraseWhenDone.Length > 0) {
							for (int i = 0; i < idsToEraseWhenDone.Length; i++) {
								if (!idsToEraseWhenDone[i].IsErased) {
									BlockReference br = (BlockReference)acTrans.GetObject(
										idsToEraseWhenDone[i]
										, OpenMode.ForRead
									);
									if (br != null) {
										br.UpgradeOpen();
										br.Erase();
									}
								}
							}
							//
							acTrans.Commit();
						}
					}
				}
			} catch { }
			//
			return true;
		}
		public static void replaceBlockMethod() {
			// This is reset so that references from an earlier run are not erased by the final
			// pass of this one.
			idsToEraseWhenDone = new ObjectId[0];
			//
			replaceBlockForm f = new replaceBlockForm();
			
			f.StartPosition = FormStartPosition.CenterParent;
			//
			acApp.ShowModalDialog(
				acApp.MainWindow.Handle
				, f
				, false
			);

			// Nothing happens unless the dialog closed with OK.
			if (f.DialogResult == DialogResult.OK) {

				string partNumber = f.txtbxSelectedPartNumberValue.Text;

				//
				Database acCurDb = HostApplicationServices.WorkingDatabase;
				using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction()) {
					// Open the Block table for read
					BlockTable acBlkTbl = (BlockTable)acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead);

					BlockReference br = (BlockReference)acTrans.GetObject(psSelected.id, OpenMode.ForRead);

					// For the catalog and this-drawing tabs, psReplaceWith already names an object
					// in this database. The other-drawing tab instead loads differentDwg into a
					// side database.
					if (f.tbCntrl.SelectedTab.Name == "tabCatalogReader" || f.tbCntrl.SelectedTab.Name == "tabFromThisDwg") {
						brReplaceWith = (BlockReference)acTrans.GetObject(psReplaceWith.id, OpenMode.ForRead);
					} else if (f.tbCntrl.SelectedTab.Name == "tabDifferentDwg") {
						try {
							using (Database acDwg = new Database(false, true)) {
								acDwg.ReadDwgFile(
									differentDwg
									, FileShare.Read
									, true     // Whether to allow other readers of the file
									, null     // Password, if encrypted
								);

								using (Transaction acTrans1 = acDwg.TransactionManager.StartTransaction()) {
									DBDictionary lays = (DBDictionary)acTrans1.GetObject(acDwg.LayoutDictionaryId, OpenMode.ForRead);
									// The break leaves only the current layout's loop, so a match
									// in a later layout overwrites one found earlier. Failures
									// reading the file are swallowed and leave brReplaceWith as it
									// was.
									foreach (DBDictionaryEntry item in lays) {
										Layout loXX = (Layout)acTrans1.GetObject(item.Value, OpenMode.ForRead);
										BlockTableRecord btrXX = (BlockTableRecord)acTrans1.GetObject(loXX.BlockTableRecordId, OpenMode.ForRead, false);
										foreach (ObjectId idXX in btrXX) {
											BlockReference brXX = acTrans1.GetObject(idXX, OpenMode.ForRead) as BlockReference;
											if (brXX != null && brXX.Name == psReplaceWith.blockName) {
												brReplaceWith = brXX;
												break;
											}
										}
									}

									acTrans1.Commit();
								}
							}
						} catch { }
					}

					// The replacement definition comes from this drawing's block table if present,
					// otherwise it is copied in from differentDwg. If neither gives an id, no
					// reference is replaced, though the final erase pass still runs.
					ObjectId idNew = bTools.Methods.getNonErasedTableRecordId(acBlkTbl.Id, psReplaceWith.blockName);
					if (idNew.IsNull) {
						idNew = bTools.Methods.insertBlockTable(acCurDb, differentDwg, psReplaceWith.blockName);
					}

					if (!idNew.IsNull) {

						if (selectAll) {
							// get all of the ids
							DBDictionary lays = (DBDictionary)acTrans.GetObject(acCurDb.LayoutDictionaryId, OpenMode.ForRead);
							foreach (DBDictionaryEntry item in lays) {
								Layout lo = (Layout)acTrans.GetObject(item.Value, OpenMode.ForRead);

								BlockTableRecord btr = (BlockTableRecord)acTrans.GetObject(lo.BlockTableRecordId, OpenMode.ForRead);

								// A snapshot: the replacements appended to btr are not visited (and replaced) again.
								foreach (ObjectId id in btr.Cast<ObjectId>().ToArray()) {
									psSymbol ps = psAcCommon.getPsSymbolMethods.getPsSymbol(id
                                        , acCurDb);

									if (ps != null && ps.id != ObjectId.Null
										&& valid.str(ps.blockName)
									) {
										BlockReference brXX = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);

										// The new reference is inserted before the old one is
										// upgraded and erased, because replaceBlockWork copies
										// position, rotation and properties from it.
										if (brXX != null && ps != null && isPartNumberMatched(partNumber, ps.partNumber)) {
											replaceBlockWork(
												acCurDb
												, acTrans
												, lo
												, psReplaceWith.blockName
												, brXX
												, ps
											);

											brXX.UpgradeOpen();
											brXX.Erase();
										}
									}
								}
							}
						}
						else {
							// In selection mode only the picked symbols are considered. Each one's
							// layout is found from BlockName, which for a reference is the name of
							// the block table record that owns it.
							psSymbol[] pss = psAcCommon.getPsSymbolMethods.selectPsSymbols(
								Properties.Settings.Default.pSelectToReplace
							);

							if (pss != null && pss.Length > 0) {
								for (int i = 0; i < pss.Length; i++) {
									BlockReference brXX = (BlockReference)acTrans.GetObject(
										pss[i].id
                                        , OpenMode.ForRead
									);

									if (brXX != null && isPartNumberMatched(partNumber, pss[i].partNumber)) {
										ObjectId idLayoutXX = bTools.Methods.getLayout(
											acCurDb
											, brXX.BlockName
										);
										Layout loXX = new Layout();

										if (!idLayoutXX.IsNull) {
											loXX = (Layout)acTrans.GetObject(idLayoutXX, OpenMode.ForRead);

											if (loXX != null) {

												replaceBlockWork(
													acCurDb
													, acTrans
													, loXX
													, psReplaceWith.blockName
													, brXX
													, pss[i]
												);

												brXX.UpgradeOpen();
												brXX.Erase();
											}
										}
									}
								}
							}
						}
					}

					// if any inserted refs are stored in idsToEraseWhenDone, erase them now.
                    if (idsToEraseWhenDone.Length > 0) {
                        for (int i = 0; i < idsToEraseWhenDone.Length; i++) {
                            if (!idsToEraseWhenDone[i].IsErased) {
                                BlockReference brErase = (BlockReference)acTrans.GetObject(
                                    idsToEraseWhenDone[i]
                                    , OpenMode.ForRead
                                );
                                if (brErase != null) {
                                    brErase.UpgradeOpen();
                                    brErase.Erase();
                                }
                            }
                        }
                    }

					// Insertions and erasures are committed together here, so an exception before
					// this point discards the whole replacement.
					acTrans.Commit();
				}
			}
		}

		
		/// <summary>
		/// Matching ignores case. With an asterisk, only the text before the first asterisk is
		/// compared, as a prefix: "AB*" matches "ab-100" but not "A", and "*X" matches nothing
		/// because its prefix is empty. Without an asterisk, the whole strings must be equal.
		/// selectedPartNumber must not be null.
		/// </summary>
		private static bool isPartNumberMatched(string selectedPartNumber, string partNumberBeingComparedTo) {
			//
			string asterisk = "*";
			if (selectedPartNumber.Contains(asterisk)) {
				string aBit = selectedPartNumber.Substring(
					0
					, selectedPartNumber.IndexOf(asterisk)
				);

				if (aBit.Length > 0 && partNumberBeingComparedTo != null && partNumberBeingComparedTo.Length >= aBit.Length) {
					if (string.Compare(
						partNumberBeingComparedTo.Substring(0, aBit.Length), aBit, true) == 0
					) {
						return true;
					}
				}
			} else {
				if (string.Compare(selectedPartNumber, partNumberBeingComparedTo, true) == 0) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Inserts blockNameToReplaceWith into the named layout at br's position and rotation. It
		/// then copies color, layer, linetype, linetype scale, lineweight, material, scale factors,
		/// transparency and visibility from br. It neither erases br nor records the new id in
		/// idsToEraseWhenDone.
		/// </summary>
		public static void replaceBlockWork(
			Database acCurDb
			, Transaction acTrans
			, Layout layout
			, string blockNameToReplaceWith
			, BlockReference br
			, psSymbol ps
		) {
			// insert it...
			ObjectId idBlockRef = bTools.Methods.insertBlock(
				acCurDb
				, layout.LayoutName
				, blockNameToReplaceWith
				, br.Position
				, br.Rotation
			);

			if (idBlockRef != ObjectId.Null) {
				BlockReference brNew = (BlockReference)acTrans.GetObject(idBlockRef, OpenMode.ForWrite);

				if (brNew != null) {

					brNew.Color = br.Color;
					brNew.Layer = br.Layer;
					brNew.Linetype = br.Linetype;
					brNew.LinetypeScale = br.LinetypeScale;
					brNew.LineWeight = br.LineWeight;
					brNew.Material = br.Material;

					brNew.ScaleFactors = br.ScaleFactors;

					brNew.Transparency = br.Transparency;
					brNew.Visible = br.Visible;

					// Attribute values come from the static psReplaceWith, looked up by each
					// attribute's tag; ps only has to be non-null. A tag with no value keeps its
					// current text. Any failure here is swallowed, and the inserted reference
					// stays in place.
					try {
						if (ps != null && brNew != null 
							&& brNew.AttributeCollection.Count > 0) {
							for (int i = 0; i < brNew.AttributeCollection.Count; i++) {
								ObjectId idXX = brNew.AttributeCollection[i];
								AttributeReference arXX = (AttributeReference)acTrans.GetObject(idXX, OpenMode.ForWrite);

								string newValue = psAcCommon.Methods.getAttributeValue(arXX.Tag, psReplaceWith);
								if (newValue != null) arXX.TextString = newValue; 
							}
						}
					} catch {

					}
				}
			}
		}
	}
}
