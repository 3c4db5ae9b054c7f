using System.IO;
using System.Linq;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;
using ss = selectionSetTools.Methods;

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

        static Database Db { get { return Acap.DocumentManager.MdiActiveDocument.Database; } }
        static ObjectId Id(long handle) { return Db.GetObjectId(false, new Handle(handle), 0); }
        static string Handles(ObjectId[] ids) { return ids == null ? null : string.Join(" ", ids.Select(i => i.Handle.ToString())); }

        /// <summary>Opens the drawing, then gives the typed input to what the call asks.</summary>
        static void Typing(string input)
        {
            Acad.Run(Drawing(), "");
            StandIn.Input = new StringReader(input);
        }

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
                var marker = (Polyline)t.GetObject(ms.Cast<ObjectId>().Last(), OpenMode.ForRead);
                Assert.True(marker.Closed);
                Assert.Equal(4, marker.NumberOfVertices);
                Assert.Equal(0.125, marker.GetStartWidthAt(0), 9);
                Assert.True(marker.GeometricExtents.MinPoint.DistanceTo(new Point3d(5 - 0.25 / System.Math.Sqrt(2), 3 - 0.25 / System.Math.Sqrt(2), 0)) < 1e-9);
            }
        }

        [Fact]
        public void PromptedSelectionsKeepOnlyWhatTheFilterAllows()
        {
            Typing("1F0 1F2 300 310\n\n");
            Assert.Equal("300 310", Handles(ss.ssGetWithFilter(new[] { new TypedValue((int)DxfCode.Start, "INSERT") }, "Blocks").Value.GetObjectIds()));
            Typing("300 310\n\n");
            Assert.Equal("300", Handles(ss.ssGetInsertsWithAttributes("Blocks").Value.GetObjectIds()));
            Typing("300\n\n");
            Assert.Equal(PromptStatus.Error, ss.ssGetInsertsWithAttributes("Blocks", "B").Status);
            Typing("1F3\n1F0\n");
            Assert.Equal("1F0", Handles(ss.ssGetSingleLine("Line").GetObjectIds()));
            Typing("1F0 1F2\n");
            Assert.Equal("1F2", Handles(ss.ssGetSingleLwPolyline("Polyline").GetObjectIds()));
            Typing("310 300\n");
            Assert.Equal("300", Handles(ss.ssGetSingleInsert("Insert").GetObjectIds()));
            Typing("*cancel*\n");
            Assert.Null(ss.ssGetSingleLine("Line"));
            Typing("1F1 1F3\n\n");
            var psr = ss.ssGetPSR("Anything");
            Assert.Equal("1F1 1F3", Handles(psr.Value.GetObjectIds()));
            Assert.Equal("1F3", Handles(ss.ssRemoveEntityFromSS(psr.Value, Id(0x1F1))));
        }

        [Fact]
        public void WholeDrawingSelectionsSearchEveryLayout()
        {
            Acad.Run(Drawing(), "");
            Assert.Equal("1F0 1F1 320", Handles(ss.selectAllWithFilter(new[] { new TypedValue((int)DxfCode.Start, "LINE") }).Value.GetObjectIds()));
            Assert.Equal("1F0 1F1 1F3 320", Handles(ss.selectAllWithFilter("line,circle").Cast<ObjectId>().ToArray()));
            // The default view is 16 x 9 from the origin: the far line is out of it.
            Assert.Equal("1F0 1F2 1F3 300 310", Handles(ss.ssGetAllInView()));
        }
    }
}
