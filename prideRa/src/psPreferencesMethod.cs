/*
 * Shows the preferences form as a modal dialog centred over the AutoCAD main window. Its result is
 * not read here.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using acColor = Autodesk.AutoCAD.Colors;
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using bTools = blockTools;
using lTools = layerTools;
using sSetTools = selectionSetTools;
using Common;
using psAcCommon;
using psCommon;



namespace prideRa {
	public class psPreferencesMethod {
		public static void psPreferences() {
			psPreferencesForm f = new psPreferencesForm();



			f.StartPosition = FormStartPosition.CenterParent;
			//
			acApp.ShowModalDialog(
				acApp.MainWindow.Handle
				, f
				, false
			);
		}
	}
}
