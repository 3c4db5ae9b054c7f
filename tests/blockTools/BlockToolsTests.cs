/*
 * Runs the blockTools commands and methods against small DXF drawings and checks what they leave
 * behind. Each test opens a drawing and types its input through Acad.Run, then reads the active
 * database, or a drawing file the command wrote, in a read-only open-close transaction. The host
 * is shared and its tests never run in parallel, so a test that changes a host variable or the
 * current directory restores it in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;
using Path = System.IO.Path;

namespace Tests.blockTools
{
    public class BlockToolsTests
    {
        /// <summary>Blocks DOOR (a line and a TYPE attribute), WIN (a circle) and ARROW (a closed polyline and its
        /// solid hatch). Model space: line 1F0, insert 200 of DOOR (TYPE C:\old\a.typ), insert 210 of WIN and insert
        /// 220 of ARROW on the locked layer PLAN.</summary>
        static string Drawing(string name)
        {
            // Layer PLAN has flag 4 (locked) and colour 3. The DOOR definition puts its TYPE
            // attribute at 0,1, so the insert at 20,50 carries it at 20,51.
            return Acad.Drawing(name,
                "0\nSECTION\n2\nTABLES\n0\nLAYER\n2\nPLAN\n70\n4\n62\n3\n0\nENDSEC",
                "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nDOOR\n10\n0\n20\n0", "0\nLINE\n8\n0\n10\n0\n20\n0\n11\n3\n21\n0",
                "0\nATTDEF\n8\n0\n10\n0\n20\n1\n40\n0.5\n1\nC:\\old\\a.typ\n2\nTYPE\n3\nType\n0\nENDBLK",
                "0\nBLOCK\n2\nWIN\n10\n0\n20\n0\n0\nCIRCLE\n8\n0\n10\n0\n20\n0\n40\n1\n0\nENDBLK",
                "0\nBLOCK\n2\nARROW\n10\n0\n20\n0\n0\nLWPOLYLINE\n8\n0\n90\n3\n70\n1\n10\n0\n20\n0\n10\n1\n20\n0\n10\n0\n20\n1",
                "0\nHATCH\n8\n0\n10\n0\n20\n0\n30\n0\n2\nSOLID\n70\n1\n71\n0\n91\n1\n92\n3\n72\n0\n73\n1\n93\n3\n10\n0\n20\n0\n10\n1\n20\n0\n10\n0\n20\n1\n97\n0\n75\n0\n76\n1",
                "0\nENDBLK\n0\nENDSEC",
                "0\nSECTION\n2\nENTITIES\n0\nLINE\n5\n1F0\n8\n0\n10\n0\n20\n0\n11\n10\n21\n0",
                "0\nINSERT\n5\n200\n8\n0\n66\n1\n2\nDOOR\n10\n20\n20\n50", "0\nATTRIB\n5\n201\n8\n0\n10\n20\n20\n51\n40\n0.5\n1\nC:\\old\\a.typ\n2\nTYPE",
                "0\nSEQEND\n5\n202\n8\n0", "0\nINSERT\n5\n210\n8\n0\n2\nWIN\n10\n5\n20\n5", "0\nINSERT\n5\n220\n8\nPLAN\n2\nARROW\n10\n4\n20\n4",
                "0\nENDSEC");
        }

        /// <summary>
        /// This is the database of whatever drawing the last Acad.Run opened, so it is read only
        /// after Run returns.
        /// </summary>
        static Database Db { get { return Acap.DocumentManager.MdiActiveDocument.Database; } }

        /// <summary>
        /// Opens the block table and then the record of that name, both for read only.
        /// </summary>
        static BlockTableRecord Block(Transaction t, Database db, string name)
        {
            return (BlockTableRecord)t.GetObject(((BlockTable)t.GetObject(db.BlockTableId, OpenMode.ForRead))[name], OpenMode.ForRead);
        }

        /// <summary>
        /// Opens each entity of the record in record order and keeps only those of type T, so
        /// Entities&lt;Polyline&gt; on ARROW skips its hatch.
        /// </summary>
        static T[] Entities<T>(Transaction t, BlockTableRecord btr) where T : Entity
        {
            return btr.Cast<ObjectId>().Select(id => t.GetObject(id, OpenMode.ForRead)).OfType<T>().ToArray();
        }

        [Fact]
        public void StartupListsTheBlockCommands()
        {
            // Each command is printed on its own tab-indented line in load order, and the whole
            // run must appear unbroken.
            Assert.Contains("\n\ttestAllBlocks\n\tmakeDetailCut\n\ttestGetLayout\n\ttestGetLayoutNames\n\ttestSelectAllInserts\n\ttestMakeCallout\n\twblockAllBlocks\n",
                Acad.StartupOutput);
        }

        [Fact]
        public void ListAllBlockNamesListsEveryBlockSorted()
        {
            var output = Acad.Run(Drawing("list.dxf"), "listAllBlockNames\n");
            // The asterisk names sort before the letters, so the two layout blocks come first.
            Assert.Contains("\n*Model_Space\n*Paper_Space\nARROW\nDOOR\nWIN\n", output);
        }

        [Fact]
        public void TestGetLayoutFindsModelSpace()
        {
            Assert.Contains("*Model_Space ObjectId is found.", Acad.Run(Drawing("layout.dxf"), "testGetLayout\n"));
        }

        [Fact]
        public void TestGetLayoutNamesListsTheLayouts()
        {
            var output = Acad.Run(Drawing("layouts.dxf"), "testGetLayoutNames\n");
            // Each layout is printed as its index, a tab and its name.
            Assert.Contains("0\tModel", output);
            Assert.Contains("1\tLayout1", output);
        }

        [Fact]
        public void TestSelectAllInsertsCollectsTheTypePaths()
        {
            var output = Acad.Run(Drawing("types.dxf"), "testSelectAllInserts\n");
            // The only insert with a TYPE attribute is 200 of DOOR, so its path is listed at index
            // 0.
            Assert.Contains("\n0\tC:\\old\\a.typ\n", output);
        }

        [Fact]
        public void MakeDetailCutPlacesCalloutsUntilEscAndPutsAutosnapBack()
        {
            // AUTOSNAP is set to a known value so the test can see that the command puts it back
            // after *cancel* ends the picks at 5,5 and 8,2; the finally block restores 63 even
            // when the assert fails.
            StandIn.SetVar("AUTOSNAP", 7);
            try { Acad.Run(Drawing("detail.dxf"), "makeDetailCut\n5,5\n8,2\n*cancel*\n"); Assert.Equal((short)7, StandIn.GetVar("AUTOSNAP")); }
            finally { StandIn.SetVar("AUTOSNAP", 63); }
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                // Model space also holds the line and the DOOR, WIN and ARROW inserts, so only
                // references named callout are kept.
                var callouts = Entities<BlockReference>(t, Block(t, Db, BlockTableRecord.ModelSpace)).Where(b => b.Name == "callout").ToArray();
                // The callouts are stored in pick order.
                Assert.Equal(new[] { new Point3d(5, 5, 0), new Point3d(8, 2, 0) }, callouts.Select(b => b.Position));
                var atts = callouts[1].AttributeCollection.Cast<ObjectId>().Select(id => (AttributeReference)t.GetObject(id, OpenMode.ForRead)).ToArray();
                Assert.Equal(new[] { "number", "drawing" }, atts.Select(a => a.Tag));
                // The jig moves the attributes with the reference: each stays at the middle of its half of the circle.
                Assert.True(atts[0].AlignmentPoint.IsEqualTo(new Point3d(8, 2.09375, 0)));
                // The callout circle has radius 0.1875, so the middle of each half lies 0.1875 / 2
                // = 0.09375 from the centre: 2 + 0.09375 = 2.09375 above and 2 − 0.09375 = 1.90625
                // below the pick at 8,2.
                Assert.True(atts[1].AlignmentPoint.IsEqualTo(new Point3d(8, 1.90625, 0)));
            }
        }

        [Fact]
        public void TestMakeSymbolsBlocksMakesTheCalloutAndArrowBlocks()
        {
            Acad.Run(Drawing("symbols.dxf"), "testMakeSymbolsBlocks\n");
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                var callout = Block(t, Db, "callout");
                // This radius fixes the attribute offsets checked in the detail-cut test.
                Assert.Equal(0.1875, Entities<Circle>(t, callout).Single().Radius);
                Assert.Single(Entities<Line>(t, callout));
                var atts = Entities<AttributeDefinition>(t, callout);
                Assert.Equal(new[] { "number", "drawing" }, atts.Select(a => a.Tag));
                // The attribute text uses the Simplex text style.
                Assert.Equal("Simplex", ((TextStyleTableRecord)t.GetObject(atts[0].TextStyleId, OpenMode.ForRead)).Name);

                // The arrow's tip lies where the tangent at 315 degrees meets the axes: radius * sqrt(2) out.
                var arrow = Entities<Polyline>(t, Block(t, Db, "calloutArrow")).Single();
                Assert.Equal(5, arrow.NumberOfVertices);
                // With radius 0.1875 the tip is at 0.1875 × √2 ≈ 0.265 on the x axis.
                Assert.True(arrow.GetPoint2dAt(2).IsEqualTo(new Point2d(0.1875 * Math.Sqrt(2), 0)));
                // A bulge of 1 makes the segment that follows vertex 4 a half circle.
                Assert.Equal(1.0, arrow.GetBulgeAt(4));
                var cut = Entities<Polyline>(t, Block(t, Db, "detailCutArrow")).Single();
                Assert.True(cut.GetPoint2dAt(1).IsEqualTo(new Point2d(0.15625, 0)));
                foreach (var name in new[] { "calloutArrow", "detailCutArrow" })
                {
                    // Both arrow blocks must hold exactly one hatch, solid, with a single boundary
                    // loop.
                    var hatch = Entities<Hatch>(t, Block(t, Db, name)).Single();
                    Assert.Equal("Solid", hatch.PatternName);
                    Assert.Equal(1, hatch.NumberOfLoops);
                }
            }
        }

        [Fact]
        public void WblockAllBlocksWritesOneReadableDrawingPerInsertedBlock()
        {
            // Under Mono the hard-coded C:\Users\... path is relative to the working folder ("C:" is a folder name).
            var work = Path.Combine(Acad.Work, "wblockAll");
            var folder = Path.Combine(work, "C:", "Users", "user", "Documents", "My Dwgs");
            Directory.CreateDirectory(folder);
            // The current directory is put back in finally so that later tests do not resolve
            // paths inside this work folder.
            var old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = work;
            try { Acad.Run(Drawing("wblockAll.dxf"), "wblockAllBlocks\n"); }
            finally { Environment.CurrentDirectory = old; }
            Assert.Equal(new[] { "ARROW.dwg", "DOOR.dwg", "WIN.dwg" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            // No default objects are built and no document is attached, so ReadDwgFile fills the
            // database from the file alone.
            var arrow = new Database(false, true);
            arrow.ReadDwgFile(Path.Combine(folder, "ARROW.dwg"), FileOpenMode.OpenForReadAndAllShare, true, null);
            using (var t = arrow.TransactionManager.StartOpenCloseTransaction())
            {
                // The written drawing holds a single reference to the block, and it is still on
                // PLAN although that layer is locked in the source.
                var insert = Entities<BlockReference>(t, Block(t, arrow, BlockTableRecord.ModelSpace)).Single();
                Assert.Equal("ARROW", insert.Name);
                Assert.Equal("PLAN", insert.Layer);
                var def = Block(t, arrow, "ARROW");
                // The definition keeps its polyline and its one-loop hatch.
                Assert.Single(Entities<Polyline>(t, def));
                Assert.Equal(1, Entities<Hatch>(t, def).Single().NumberOfLoops);
            }
        }

        [Fact]
        public void BlockReferenceNamesKeepToTheNameAsked()
        {
            // Empty input only opens the drawing, so the methods called next see it as the active
            // one.
            Acad.Run(Drawing("names.dxf"), "");
            // Names follow the insert handles 200, 210 and 220. Given "WIN", only that name is
            // returned.
            Assert.Equal(new[] { "DOOR", "WIN", "ARROW" }, global::blockTools.Methods.getAllBlockReferenceNames(null, true, false, null));
            Assert.Equal(new[] { "WIN" }, global::blockTools.Methods.getAllBlockReferenceNames(null, true, false, "WIN"));
            // This version reads a drawing file that is never opened and yields the same order.
            Assert.Equal(new[] { "DOOR", "WIN", "ARROW" }, global::blockTools.readDwg.getBlockReferenceNames(Drawing("names2.dxf")));
        }

        [Fact]
        public void InsertBlockTableReadsTheFileIntoTheGivenDatabaseOnlyAndInsertBlockPlacesIt()
        {
            Acad.Run(Drawing("active.dxf"), "");
            var folder = Path.Combine(Acad.Work, "parts") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            // The part is the same DXF text saved under the .dwg name that the first call builds
            // from the folder and "PART".
            File.Copy(Drawing("part.dxf"), folder + "PART.dwg", true);
            // This side database is built with default objects, so it has a model space for
            // insertBlock.
            var side = new Database(true, true);
            var id = global::blockTools.Methods.insertBlockTable(side, folder, "PART");
            Assert.False(id.IsNull);
            // The active drawing gains no PART block, so the first call wrote only into the side
            // database.
            Assert.False(global::blockTools.Methods.existBlock("PART"));
            // No NOPE drawing is found for these arguments, and the result is a null id.
            Assert.True(global::blockTools.Methods.insertBlockTable(side, folder + "PART.dwg", "NOPE").IsNull);
            // DOOR came into the side database with the PART drawing.
            var refId = global::blockTools.Methods.insertBlock(side, "model", "DOOR", new Point3d(1, 2, 0), 0);
            using (var t = side.TransactionManager.StartOpenCloseTransaction())
            {
                var br = (BlockReference)t.GetObject(refId, OpenMode.ForRead);
                Assert.Equal(new Point3d(1, 2, 0), br.Position);
                var att = (AttributeReference)t.GetObject(br.AttributeCollection[0], OpenMode.ForRead);
                Assert.Equal("C:\\old\\a.typ", att.TextString);
                // The insertion point 1,2 plus the definition's offset 0,1 gives 1,3.
                Assert.Equal(new Point3d(1, 3, 0), att.Position);
            }
        }
    }
}
