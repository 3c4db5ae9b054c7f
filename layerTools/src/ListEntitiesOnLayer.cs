/*
 * Opens the listEntitiesOnLayerForm dialog modally, centred over the AutoCAD main window, when the
 * listEntitiesOnLayer command runs, and exposes a registry subkey path as a public static string.
 */
namespace layerTools
{
    using System.Windows.Forms;
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.EditorInput;
    using Autodesk.AutoCAD.Runtime;
    using Microsoft.Win32;
    using Autodesk.AutoCAD.GraphicsInterface;


    public class ListEntitiesOnLayer
    {
        public static string regFolder = "Software\\LayerTools\\ListEntitiesOnLayer";


        public static void listEntitiesOnLayerMethod()
        {
            listEntitiesOnLayerForm listEntitiesOnLayer = new listEntitiesOnLayerForm();
            listEntitiesOnLayer.StartPosition = FormStartPosition.CenterParent;
            // Passing true asks AutoCAD to remember the dialog's size and position between
            // showings.
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, listEntitiesOnLayer, true);
        }
    }
}
