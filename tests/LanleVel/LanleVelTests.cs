/*
 * Tests thruViewGlass end to end. It writes a drawing from DXF text and runs the command once for
 * each of the two SYM inserts, picking each by its handle. It then reads the active database in
 * one transaction. The assertions cover the psClear material's settings, the suffixed copies of
 * SYM and CHILD, and the four block references left in model space.
 */
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.LanleVel
{
    public class LanleVelTests
    {
        const string Suffix = "-PsWoAttributesAndPoints";

        [Fact]
        public void ThruViewGlassHidesThePickedSymbolsAndInsertsGlassCopies()
        {
            // SYM (base point 1,0) holds a line, a point, an attribute definition and a nested CHILD at scale 3;
            // 2A0 is at scale 2. The second command finds the copies made by the first and sets the material on them again.
            var path = Acad.Drawing("thruviewglass.dxf", "0\nSECTION\n2\nBLOCKS\n"
                + "0\nBLOCK\n8\n0\n2\nCHILD\n10\n0\n20\n0\n30\n0\n0\nLINE\n8\n0\n10\n0\n20\n0\n11\n1\n21\n0\n0\nENDBLK\n8\n0\n"
                + "0\nBLOCK\n8\n0\n2\nSYM\n10\n1\n20\n0\n30\n0\n0\nLINE\n8\n0\n10\n0\n20\n0\n11\n2\n21\n0\n0\nPOINT\n8\n0\n10\n1\n20\n1\n"
                + "0\nATTDEF\n8\n0\n10\n0\n20\n1\n40\n0.2\n1\nx\n2\nTAG\n3\nTag\n70\n0\n0\nINSERT\n8\n0\n2\nCHILD\n10\n1\n20\n1\n30\n0\n41\n3\n42\n3\n43\n3\n0\nENDBLK\n8\n0\n"
                + "0\nENDSEC\n0\nSECTION\n2\nENTITIES\n"
                + "0\nINSERT\n5\n2A0\n8\n0\n2\nSYM\n10\n5\n20\n5\n30\n0\n41\n2\n42\n2\n43\n2\n50\n30\n0\nINSERT\n5\n2A1\n8\n0\n2\nSYM\n10\n15\n20\n5\n30\n0\n"
                + "0\nENDSEC");
            // Each run types the command, an insert's handle and an empty line. 2A0 and 2A1 are
            // the handles set by group code 5 in the ENTITIES section above.
            var output = Acad.Run(path, "thruViewGlass\n2A0\n\nthruViewGlass\n2A1\n\n");
            Assert.DoesNotContain("Exception", output);
            var db = Acap.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var mats = (DBDictionary)tr.GetObject(db.MaterialDictionaryId, OpenMode.ForRead);
                var mat = (Material)tr.GetObject(mats.GetAt("psClear"), OpenMode.ForRead);
                // psClear must be fully transparent, with 0 percent opacity, and have a refraction
                // index of 1.5.
                Assert.Equal(0.0, mat.Opacity.Percentage);
                Assert.Equal(1.5, mat.Refraction.Index);
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                // Opens the named block record and reads each of its entities for read, in the
                // order the record enumerates them.
                System.Func<string, Entity[]> content = n => ((BlockTableRecord)tr.GetObject(bt[n], OpenMode.ForRead)).Cast<ObjectId>().Select(i => (Entity)tr.GetObject(i, OpenMode.ForRead)).ToArray();
                var sym = content("SYM" + Suffix);
                // The copy keeps only SYM's line and nested insert; the point and the attribute
                // definition are absent.
                Assert.Equal(new[] { "LINE", "INSERT" }, sym.Select(e => e.GetRXClass().DxfName));
                Assert.Equal("psClear", sym[0].Material);
                Assert.Equal("CHILD" + Suffix, ((BlockReference)sym[1]).Name);
                // The nested insert keeps the place and scale it had in SYM but refers to the
                // suffixed copy of CHILD.
                Assert.Equal("(1,1,0)|(3,3,3)", ((BlockReference)sym[1]).Position + "|" + ((BlockReference)sym[1]).ScaleFactors);
                Assert.Equal("(1,0,0)", ((BlockTableRecord)tr.GetObject(bt["SYM" + Suffix], OpenMode.ForRead)).Origin.ToString());
                var child = content("CHILD" + Suffix);
                Assert.Equal("LINE", child.Single().GetRXClass().DxfName);
                Assert.Equal("psClear", child[0].Material);
                var model = content(BlockTableRecord.ModelSpace).OfType<BlockReference>().ToArray();
                // Each original stays in place but hidden, and a visible copy sits on it with the
                // same rotation and scale. Rotation is turned from radians into whole degrees. 2A1
                // has no 41 or 50 code, so it reads 0 degrees and scale 1.
                Assert.Equal(new[] { "SYM|False|(5,5,0)|30|2", "SYM|False|(15,5,0)|0|1", "SYM" + Suffix + "|True|(5,5,0)|30|2", "SYM" + Suffix + "|True|(15,5,0)|0|1" },
                    model.Select(b => b.Name + "|" + b.Visible + "|" + b.Position + "|" + System.Math.Round(b.Rotation * 180 / System.Math.PI) + "|" + b.ScaleFactors.X));
                // Four entities in all means nothing else was added to model space, even after the
                // second run.
                Assert.Equal(4, content(BlockTableRecord.ModelSpace).Length);
            }
        }
    }
}
