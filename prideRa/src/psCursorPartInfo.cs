/*
 * Adds a cursor tooltip that names the kind of part under the cursor and lists its catalog data.
 * pointMonitor_PartInfo handles the editor's PointMonitor event. psCursorInfoOn attaches it to the
 * active document's editor when a registry flag is set, and psCursorInfoOff detaches it.
 */
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using Common;
using Common.PreSelect;

namespace prideRa {
	public class psCursorPartInfo {
		public static string softwareName = "psCursorPartInfo";
		public static string regFolder = @"Software\" + psCommon.Methods.companyName + @"\" + softwareName;
		
		public static void pointMonitor_PartInfo(object sender, PointMonitorEventArgs e) {
			FullSubentityPath[] entityPaths = e.Context.GetPickedEntities();

			// Only the first picked entity is described, and only the first object id of its path
			// is classified.
			if (entityPaths.Length > 0) {
				FullSubentityPath fullSubEntity = entityPaths[0];
				//
				Document doc = acApp.DocumentManager.MdiActiveDocument;
				//
				using (Transaction trans = doc.TransactionManager.StartTransaction()) {
					ObjectId id = fullSubEntity.GetObjectIds()[0];

					string tip = "";

					// The checks run in order and the first match sets the label, so an id that
					// passes both door and wall tests is labelled as a door. A door that matches
					// none of the four corner tests gets no label.
					if (Methods.isDoor(id)) {
						if (Methods.isDoorLL(id) || Methods.isDoorUL(id)) {
							tip = string.Format(
								"{0}Left Door"
								, tip
							);
						} else if (Methods.isDoorLR(id) || Methods.isDoorUR(id)) {
							tip = string.Format(
								"{0}Right Door"
								, tip
							);
						}
					} else if (Methods.isWall(id)) {
						tip = "Wall ";
						if (Methods.isWallEndCap(id)) {
							tip = string.Format(
								"{0}End Cap"
								, tip
							);
						} else if (Methods.isWallOpeningJamb(id)) {
							tip = string.Format(
								"{0}Opening Jamb"
								, tip
							);
						} else if (Methods.isWallWindowJamb(id)) {
							tip = string.Format("{0}Window Wall Jamb", tip);
						} else {
							tip = string.Format(
								"{0}Segment"
								, tip
							);
						}
					} else if (Methods.isWindow(id)) {
						tip = "Window ";
						if (Methods.isWindowGlass(id)) {
							tip = string.Format("{0}Glass", tip);
						} else if (Methods.isWindowJamb(id)) {
							tip = string.Format("{0}Jamb", tip);
						} else if (Methods.isWindowLine(id)) {
							tip = string.Format("{0}Line", tip);
						} else if (Methods.isWindowSill(id)) {
							tip = string.Format("{0}Sill", tip);
						}
					} else if (DemountableWall.isDemountablePanel(id)) {
						tip = "Demountable Wall";
					}

					// The cast throws for anything that is not a block reference. The catch keeps
					// the label already built, and that label is still shown.
					try {
						BlockReference br = (BlockReference)trans.GetObject(id, OpenMode.ForRead);
						if (psAcCommon.Methods.isThisAProjectSymbol(br.Id)) {
							psAcCommon.psSymbol ps = psAcCommon.getPsSymbolMethods.getPsSymbol(br.Id, doc.Database);

							// Each field that passes valid.str is appended in this order, each
							// followed by a newline, with the list price prefixed by a dollar
							// sign.
							if (valid.str(ps.enterpriseName)) tip = string.Format("{0}{1}\n", tip, ps.enterpriseName);
							if (valid.str(ps.catalogName)) tip = string.Format("{0}{1}\n", tip, ps.catalogName);
							if (valid.str(ps.description)) tip = string.Format("{0}{1}\n", tip, ps.description);
							if (valid.str(ps.partNumber)) tip = string.Format("{0}{1}\n", tip, ps.partNumber);
							if (valid.str(ps.listPrice)) tip = string.Format("{0}${1}\n", tip, ps.listPrice);
						}
					} catch { }
					// Nothing is appended when neither a label nor a field was found.
					if (tip.Length > 0) e.AppendToolTipText(tip);

					trans.Commit();
				}
			}
		}
		//
		public static void psCursorInfoOff() {
			// This detaches only from the active document's editor; other open documents keep any
			// handler they had.
			Editor ed = acApp.DocumentManager.MdiActiveDocument.Editor;
			ed.PointMonitor -= new PointMonitorEventHandler(pointMonitor_PartInfo);

			ed.TurnForcedPickOn();
		}
		//
		public static void psCursorInfoOn() {
			// The handler is attached only when the registry value "isItOn" is exactly "1", and
			// only once however often this is called.
			if (Common.Methods.readLast(
				regFolder
				, "isItOn") == "1"
			) {
				Editor ed = acApp.DocumentManager.MdiActiveDocument.Editor;
				ed.PointMonitor -= new PointMonitorEventHandler(pointMonitor_PartInfo);
				ed.PointMonitor += new PointMonitorEventHandler(pointMonitor_PartInfo);
			}
		}
	}
}
