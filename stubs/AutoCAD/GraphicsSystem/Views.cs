// Stand-in for the AutoCAD API, written from the plug-ins' calls: the graphics system's view of a
// viewport. GetGsView takes the stand-in's current view (VIEWCTR, VIEWSIZE, SCREENSIZE); the view can
// be zoomed; SetViewportFromView makes it the current view again.
using System;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsSystem
{
    public partial class Manager : Runtime.DisposableWrapper
    {
        public View GetGsView(int vportNum, bool createIfNone)
        {
            var c = (Point3d)StandIn.GetVar("VIEWCTR"); var s = (Point2d)StandIn.GetVar("SCREENSIZE");
            double h = Convert.ToDouble(StandIn.GetVar("VIEWSIZE"));
            return new View { center = new Point2d(c.X, c.Y), height = h, width = h * s.X / s.Y };
        }

        public void SetViewportFromView(int vportNum, View view, bool setViewport, bool setGrid, bool setUcs)
        {
            StandIn.SetVar("VIEWCTR", new Point3d(view.center.X, view.center.Y, 0));
            StandIn.SetVar("VIEWSIZE", view.height);
        }
    }

    public partial class View
    {
        internal Point2d center;
        internal double width, height;

        /// <summary>Centres the view on the box and fits it in, keeping the view's shape.</summary>
        public void ZoomExtents(Point3d minPoint, Point3d maxPoint)
        {
            double aspect = width / height;
            center = new Point2d((minPoint.X + maxPoint.X) / 2, (minPoint.Y + maxPoint.Y) / 2);
            height = Math.Max(maxPoint.Y - minPoint.Y, (maxPoint.X - minPoint.X) / aspect);
            width = height * aspect;
        }

        /// <summary>A factor above 1 zooms in, below 1 out.</summary>
        public void Zoom(double factor) { width /= factor; height /= factor; }
    }
}
