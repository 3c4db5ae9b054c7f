// Stand-in for the AutoCAD API, written from the plug-ins' calls: the active tiled viewport's record in
// the viewport table, kept in step with the stand-in's current view (VIEWCTR, VIEWSIZE, SCREENSIZE).
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public sealed partial class Editor
    {
        /// <summary>The "*Active" record of the viewport table.</summary>
        public ObjectId ActiveViewportId
        {
            get { return ((ViewportTable)doc.Database.ViewportTableId.Target).Find("*Active", false); }
        }

        /// <summary>Writes the current view into the active viewport's record.</summary>
        public void UpdateTiledViewportsInDatabase()
        {
            var r = (ViewportTableRecord)ActiveViewportId.Target;
            var c = (Point3d)StandIn.GetVar("VIEWCTR"); var s = (Point2d)StandIn.GetVar("SCREENSIZE");
            r.centerPoint = new Point2d(c.X, c.Y);
            r.height = Convert.ToDouble(StandIn.GetVar("VIEWSIZE"));
            r.width = r.height * s.X / s.Y;
        }

        /// <summary>Makes the active viewport's record the current view.</summary>
        public void UpdateTiledViewportsFromDatabase()
        {
            var r = (ViewportTableRecord)ActiveViewportId.Target;
            StandIn.SetVar("VIEWCTR", new Point3d(r.centerPoint.X, r.centerPoint.Y, 0));
            StandIn.SetVar("VIEWSIZE", r.height);
        }
    }
}
