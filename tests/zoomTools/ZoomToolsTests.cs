/*
 * Runs the zoom commands and ZoomToObject on a small drawing, then checks the resulting view.
 * Model-space results are read from the VIEWCTR and VIEWSIZE variables through KeepingTheView,
 * which restores both afterwards. The paper-space case reads the center and height stored on
 * viewport 210 instead.
 */
using System;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.zoomTools
{
    public class ZoomToolsTests
    {
        /// <summary>Lines from 0,0 to 100,30, a circle at 80,20 and a paper-space viewport 210 (10 x 5).</summary>
        static string Drawing()
        {
            // The model geometry spans 0,0 to 100,30, and the circle lies inside that span.
            return Acad.Drawing("zoom.dxf", "0\nLINE\n5\n1F0\n8\n0\n10\n0\n20\n0\n11\n100\n21\n0", "0\nLINE\n5\n1F1\n8\n0\n10\n0\n20\n30\n11\n100\n21\n30",
                "0\nCIRCLE\n5\n1F2\n8\n0\n10\n80\n20\n20\n40\n2", "0\nVIEWPORT\n5\n210\n67\n1\n8\n0\n10\n5\n20\n4\n40\n10\n41\n5\n12\n0\n22\n0\n45\n1");
        }

        /// <summary>Runs the action and puts the stand-in's current view back, so that other tests see the default view.</summary>
        static string KeepingTheView(Func<string> run, out Point3d center, out double size)
        {
            // Both values are saved before the run and restored in finally, even if the run
            // throws.
            var oldCenter = StandIn.GetVar("VIEWCTR"); var oldSize = StandIn.GetVar("VIEWSIZE");
            try
            {
                var output = run();
                center = (Point3d)StandIn.GetVar("VIEWCTR"); size = Convert.ToDouble(StandIn.GetVar("VIEWSIZE"));
                return output;
            }
            finally { StandIn.SetVar("VIEWCTR", oldCenter); StandIn.SetVar("VIEWSIZE", oldSize); }
        }

        [Fact]
        public void ModelZoomExtentsFitsTheDrawingInTheView()
        {
            Point3d center; double size;
            KeepingTheView(() => Acad.Run(Drawing(), "ModelZoomExtents\n"), out center, out size);
            // 100 x 30 in a 16:9 view: the width decides, 100 / (16/9) = 56.25.
            Assert.Equal(new Point3d(50, 15, 0), center);
            Assert.Equal(56.25, size, 6);
        }

        [Fact]
        public void PaperZoomExtentsFitsTheDrawingInThePickedViewport()
        {
            var output = Acad.Run(Drawing(), "PaperZoomExtents\n1F0\n210\n");
            Assert.Contains("Must be a viewport...", output);
            var db = Acap.DocumentManager.MdiActiveDocument.Database;
            using (var t = db.TransactionManager.StartOpenCloseTransaction())
            {
                var vp = (Viewport)t.GetObject(db.GetObjectId(false, new Handle(0x210), 0), OpenMode.ForRead);
                // The 10 x 5 viewport has a 2:1 ratio. A height of 30 would only allow a width of
                // 60, which is less than 100, so the width decides: 100 / 2 gives a height of 50,
                // centered on 50,15.
                Assert.Equal(new Point2d(50, 15), vp.ViewCenter);
                Assert.Equal(50, vp.ViewHeight, 6);
            }
        }

        [Fact]
        public void ZoomToObjectCentresTheViewOnTheObject()
        {
            Point3d center; double size;
            KeepingTheView(() =>
            {
                Acad.Run(Drawing(), "");
                var doc = Acap.DocumentManager.MdiActiveDocument;
                // The view moves to the circle's center, 80,20, and its size equals the 2 passed
                // in.
                global::zoomTools.Methods.ZoomToObject(doc.Database.GetObjectId(false, new Handle(0x1F2), 0), doc, 2);
                return "";
            }, out center, out size);
            Assert.Equal(new Point3d(80, 20, 0), center);
            Assert.Equal(2, size, 6);
        }
    }
}
