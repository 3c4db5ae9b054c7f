/*
 * Runs the ssGetAtPoint commands on a drawing of mixed entities in model and paper space, then
 * checks how many entities are counted at a point. ssGetAtPoint needs no input and counts at the
 * origin. ssGetAtPoint2 reads the point from the command line and also draws a marker polyline
 * there. The fact finds that marker as the last entity of the current space.
 */
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.selectionSetTools
{
    public class SelectionSetToolsTests
    {
        /// <summary>Line 1F0 through the origin, line 1F1 far off, polyline 1F2, circle 1F3, insert 300 of A
        /// (with attribute 301), insert 310 of B (none), and line 320 in paper space (out of the default view).</summary>
        static string Drawing()
        {
            return Acad.Drawing("select.dxf",
                "0\nENDSEC\n0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nA\n10\n0\n20\n0\n0\nATTDEF\n8\n0\n10\n0\n20\n0\n40\n1\n1\nx\n2\nTAG\n3\nTag\n0\nENDBLK",
                "0\nBLOCK\n2\nB\n10\n0\n20\n0\n0\nLINE\n8\n0\n10\n0\n20\n0\n11\n1\n21\n0\n0\nENDBLK\n0\nENDSEC\n0\nSECTION\n2\nENTITIES",
                "0\nLINE\n5\n1F0\n8\n0\n10\n-5\n20\n-5\n11\n5\n21\n5", "0\nLINE\n5\n1F1\n8\n0\n10\n50\n20\n50\n11\n60\n21\n50",
                "0\nLWPOLYLINE\n5\n1F2\n8\n0\n90\n2\n70\n0\n10\n3\n20\n3\n10\n6\n20\n3", "0\nCIRCLE\n5\n1F3\n8\n0\n10\n12\n20\n3\n40\n1",
                "0\nINSERT\n5\n300\n8\n0\n66\n1\n2\nA\n10\n8\n20\n8", "0\nATTRIB\n5\n301\n8\n0\n10\n8\n20\n8\n40\n1\n1\nV\n2\nTAG", "0\nSEQEND\n5\n302\n8\n0",
                "0\nINSERT\n5\n310\n8\n0\n2\nB\n10\n4\n20\n8", "0\nLINE\n5\n320\n8\n0\n67\n1\n10\n40\n20\n40\n11\n41\n21\n41");
        }

        /// <summary>
        /// Read from the active document on each use.
        /// </summary>
        static Database Db { get { return Acap.DocumentManager.MdiActiveDocument.Database; } }

        [Fact]
        public void SsGetAtPointCountsWhatCrossesTheOrigin()
        {
            Assert.Contains("Entitys at point selected: 1", Acad.Run(Drawing(), "ssGetAtPoint\n"));
        }

        [Fact]
        public void SsGetAtPoint2CountsWhatIsThereAndLeavesAMarker()
        {
            var output = Acad.Run(Drawing(), "ssGetAtPoint2\n5,3\n");
            // The polyline passes through 5,3; the marker drawn there is not counted.
            Assert.Contains("Entitys at point selected: 1", output);
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                var ms = (BlockTableRecord)t.GetObject(Db.CurrentSpaceId, OpenMode.ForRead);
                // The marker is taken as the last entity appended to the current space.
                var marker = (Polyline)t.GetObject(ms.Cast<ObjectId>().Last(), OpenMode.ForRead);
                Assert.True(marker.Closed);
                Assert.Equal(4, marker.NumberOfVertices);
                Assert.Equal(0.125, marker.GetStartWidthAt(0), 9);
                // The lower-left corner of the extents lies 0.25/sqrt(2), about 0.177, below and
                // to the left of 5,3.
                Assert.True(marker.GeometricExtents.MinPoint.DistanceTo(new Point3d(5 - 0.25 / System.Math.Sqrt(2), 3 - 0.25 / System.Math.Sqrt(2), 0)) < 1e-9);
            }
        }
    }
}
