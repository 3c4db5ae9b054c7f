// Host built-in ZOOM (stand-in for the AutoCAD command in its command-line form, as code sends it:
// "._zoom _all "): All and Extents fit the drawing's extents into the view; other options keep the view.
using System;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;

namespace AcadHost
{
    public static partial class Host
    {
        static readonly bool addedZoom = AddBuiltIn("ZOOM", Zoom);

        static void Zoom()
        {
            var option = Ask("Specify corner of window, enter a scale factor (nX or nXP), or\n[All/Center/Dynamic/Extents/Previous/Scale/Window/Object] <real time>: ");
            if (option == null) return;
            option = option.Trim().TrimStart('_').ToUpperInvariant();
            if (option.Length == 0 || !("ALL".StartsWith(option) || "EXTENTS".StartsWith(option))) return;
            var doc = Application.DocumentManager.MdiActiveDocument;
            Point3d min = doc.Database.Extmin, max = doc.Database.Extmax;
            if (min.X > max.X) return;
            var view = doc.Editor.GetCurrentView();
            view.CenterPoint = new Point2d((min.X + max.X) / 2, (min.Y + max.Y) / 2);
            view.Height = Math.Max(max.Y - min.Y, 1e-6);
            view.Width = Math.Max(max.X - min.X, 1e-6);
            doc.Editor.SetCurrentView(view);
        }
    }
}
