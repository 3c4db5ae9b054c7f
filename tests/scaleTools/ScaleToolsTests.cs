/*
 * Runs the scaleBlocks command on a drawing with three inserts of one block and a line, then reads
 * back each insert's X scale by its handle. The theory feeds the same picks with different scale
 * answers. The other facts cover a pickfirst selection made before the command and a mirrored
 * insert.
 */
using System.IO;
using AcadHost;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.scaleTools
{
    public class ScaleToolsTests
    {
        /// <summary>Inserts of block B: 300 at scale 2, 301 at 1.5, 302 mirrored (-1); line 1F0.</summary>
        static string Drawing()
        {
            // The first string closes the header section and opens BLOCKS; block B holds a single
            // unit line. Insert 302 sets only its X scale, to -1.
            return Acad.Drawing("scale.dxf", "0\nENDSEC\n0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nB\n10\n0\n20\n0\n0\nLINE\n8\n0\n10\n0\n20\n0\n11\n1\n21\n0\n0\nENDBLK\n0\nENDSEC\n0\nSECTION\n2\nENTITIES",
                "0\nINSERT\n5\n300\n8\n0\n2\nB\n10\n0\n20\n0\n41\n2\n42\n2\n43\n2", "0\nINSERT\n5\n301\n8\n0\n2\nB\n10\n10\n20\n0\n41\n1.5\n42\n1.5\n43\n1.5",
                "0\nINSERT\n5\n302\n8\n0\n2\nB\n10\n20\n20\n0\n41\n-1", "0\nLINE\n5\n1F0\n8\n0\n10\n0\n20\n5\n11\n1\n21\n5");
        }

        /// <summary>
        /// Opens the insert by its DXF handle in the active drawing and returns its X scale factor.
        /// </summary>
        static double ScaleOf(long handle)
        {
            var db = Acap.DocumentManager.MdiActiveDocument.Database;
            using (var t = db.TransactionManager.StartOpenCloseTransaction())
                return ((BlockReference)t.GetObject(db.GetObjectId(false, new Handle(handle), 0), OpenMode.ForRead)).ScaleFactors.X;
        }

        [Fact]
        public void StartupListsScaleBlocks()
        {
            // The startup output lists each command on its own tab-indented line.
            Assert.Contains("\n\tscaleBlocks", Acad.StartupOutput);
        }

        /// <summary>
        /// Half, Double and Quarter multiply the current scale: 2 becomes 1, 4 or 0.5, and 1.5
        /// becomes 0.75, 3 or 0.375. A number sets the scale outright, and an empty answer leaves
        /// both inserts unchanged.
        /// </summary>
        [Theory]
        [InlineData("Half", 1.0, 0.75)]
        [InlineData("Double", 4.0, 3.0)]
        [InlineData("Quarter", 0.5, 0.375)]
        [InlineData("3", 3.0, 3.0)]
        [InlineData("", 2.0, 2.0)]
        public void ScaleBlocksScalesThePickedInserts(string answer, double first, double second)
        {
            var output = Acad.Run(Drawing(), "scaleBlocks\n300 301 1F0\n\n" + answer + "\n");
            Assert.Contains("Select a block to scale: 2 found", output);
            Assert.Equal(first, ScaleOf(0x300), 9);
            Assert.Equal(second, ScaleOf(0x301), 9);
        }

        [Fact]
        public void ScaleBlocksTakesThePickfirstSelection()
        {
            Acad.Run(Drawing(), "");
            var doc = Acap.DocumentManager.MdiActiveDocument;
            // SetImpliedSelection makes 301 the pickfirst set, so scaleBlocks must use it without
            // prompting for a selection.
            doc.Editor.SetImpliedSelection(new[] { doc.Database.GetObjectId(false, new Handle(0x301), 0) });
            var output = new StringWriter();
            StandIn.Output = output;
            // Input and output are set directly because Host.Execute runs the command without
            // going through Acad.Run.
            StandIn.Input = new StringReader("Double\n");
            Host.Execute("scaleBlocks");
            Assert.DoesNotContain("Select a block", output.ToString());
            Assert.Equal(3.0, ScaleOf(0x301), 9);
            // Insert 300 was not in the implied selection and keeps its scale of 2.
            Assert.Equal(2.0, ScaleOf(0x300), 9);
        }

        [Fact]
        public void ScaleBlocksLeavesAMirroredInsertAlone()
        {
            Acad.Run(Drawing(), "scaleBlocks\n301 302\n\n3\n");
            Assert.Equal(3.0, ScaleOf(0x301), 9);
            // The answer 3 sets 301 to 3, but 302 keeps its -1 X scale.
            Assert.Equal(-1.0, ScaleOf(0x302), 9);
        }
    }
}
