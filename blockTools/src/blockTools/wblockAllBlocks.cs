/*
 * Exports the inserts of each block in the active drawing to a separate drawing file. It first
 * makes three layer calls, then gets a list of block names. For each name it selects every entity
 * with that block name, clones them into the model space of a new database, and saves that
 * database under the block name. An error for one block is written to the command line and the
 * loop goes on to the next name.
 */
using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace blockTools {
	public class wblockAllBlocks {
		public static void wblockAllBlocksMethod() {
			Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
			Editor aCedt = acDoc.Editor;
			Database acCurDb = acDoc.Database;

			layerTools.Methods.layersAllDoIt(5, false, false);
			layerTools.Methods.layersAllDoIt(2, true, true);
			layerTools.Methods.layersAllDoIt(0, true, true);

			String[] ss = Methods.allBlocks(true);

			// If zero or one name comes back, nothing is exported.
			if (ss.Length > 1) {
				foreach (String aa in ss) {
					try {
						TypedValue[] tvs =
							new TypedValue[1] {
							new TypedValue((int)DxfCode.BlockName, aa)
						};
						SelectionFilter sf = new SelectionFilter(tvs);
						// SelectAll with a block-name filter searches the whole drawing, not just
						// the view; any status other than OK, such as no matching inserts, skips
						// this name.
						PromptSelectionResult psr = aCedt.SelectAll(sf);

						if (psr.Status == PromptStatus.OK) {
							ObjectId[] eIds = psr.Value.GetObjectIds();
							ObjectIdCollection acObjIdColl =
								 new ObjectIdCollection();

							using (Transaction lockTrans =
							   acCurDb.TransactionManager.StartTransaction()) {
								try {
									foreach (ObjectId id in eIds) {
										acObjIdColl.Add(id);
										Entity ent2 = (Entity)
											lockTrans.GetObject(id, OpenMode.ForWrite);

									}

									lockTrans.Commit();
								} catch (System.Exception ex) {
									aCedt.WriteMessage(ex.Message);
								}
							}


							Database db = HostApplicationServices.WorkingDatabase;

							using (Transaction tx = db.TransactionManager.StartTransaction()) {
								string outFile = @"C:\Users\user\Documents\My Dwgs\" + aa + ".dwg";

								// Builds a standalone database with default contents that is not
								// opened as a document.
								Database targetDb = new Database(true, true);

								using (Transaction tr2 = targetDb.TransactionManager.StartTransaction()) {
									BlockTable bt =
										(BlockTable)tr2.GetObject(targetDb.BlockTableId, OpenMode.ForRead);
									BlockTableRecord ms =
										(BlockTableRecord)tr2.GetObject(
											bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite
										);

									IdMapping mapping = new IdMapping();

									// Copies the selected entities across databases; Replace
									// overwrites target symbol records with the same name, such as
									// the block definition.
									targetDb.WblockCloneObjects(acObjIdColl, ms.ObjectId, mapping,
										DuplicateRecordCloning.Replace, false);

									tr2.Commit();

									// The file is named after the block and written in the AC1015
									// DWG format.
									targetDb.SaveAs(outFile, DwgVersion.AC1015);

									targetDb.Dispose();
								}

								tx.Commit();
							}

						}
					} catch (System.Exception ex) {
						aCedt.WriteMessage(ex.Message);
					}
				}
			}
		}
	}
}
