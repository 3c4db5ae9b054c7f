/*
 * Runs the convertde and listtypes commands on drawings built as DXF text, then checks the drawing
 * database and the text of each message box shown. Drawing wraps Block definitions and Insert
 * references into the BLOCKS and ENTITIES sections. Press builds handlers that record a box's text
 * and press one of its buttons; they are passed to Acad.Run in the order the boxes appear. Ref
 * reopens an insert by the handle written into its DXF, so results can be checked per insert.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.replaceDE
{
    public class ReplaceDETests
    {
        /// <summary>
        /// Name of the layer that convertde moves replaced inserts to. It is looked up in the layer
        /// table below.
        /// </summary>
        const string Frozen = "Converted from Design Express";

        /// <summary>A drawing with block definitions (BLOCKS) and model-space entities (ENTITIES).</summary>
        static string Drawing(string name, string blocks, string entities)
        {
            // Each section is closed with ENDSEC, so the blocks and entities strings passed in
            // must already end with a newline.
            return Acad.Drawing(name, "0\nSECTION\n2\nBLOCKS\n" + blocks + "0\nENDSEC\n0\nSECTION\n2\nENTITIES\n" + entities + "0\nENDSEC");
        }
        static string Block(string name, params string[] tags)
        {
            // Each definition holds one line from 0,0 to 0,4 and one ATTDEF per tag, stacked at y
            // equal to the tag's index. PANELTYPE defaults to "std", TYPE to "A" and any other tag
            // to empty. For example, Block("30A", "PANELTYPE", "TYPE") puts TYPE at y = 1 with
            // default "A".
            return "0\nBLOCK\n8\n0\n2\n" + name + "\n70\n0\n10\n0\n20\n0\n30\n0\n0\nLINE\n8\n0\n10\n0\n20\n0\n11\n0\n21\n4\n"
                + string.Concat(tags.Select((t, i) => "0\nATTDEF\n8\n0\n10\n0\n20\n" + i + "\n40\n0.2\n1\n" + (t == "PANELTYPE" ? "std" : t == "TYPE" ? "A" : "") + "\n2\n" + t + "\n3\n" + t + "\n70\n0\n"))
                + "0\nENDBLK\n8\n0\n";
        }
        static string Insert(string handle, string name, string xyRot, params string[] tagValues)
        {
            // xyRot is "x,y,rotation". For example, "10,0,90" places the insert at 10,0 rotated 90
            // degrees. X and Y scale are fixed at 2 and Z at 1.
            var p = xyRot.Split(',');
            // Attributes are written only when tagValues are given. Each "TAG=value" is split on
            // '=', flag 66 marks that attributes follow, and SEQEND closes them.
            return "0\nINSERT\n5\n" + handle + "\n8\n0\n2\n" + name + "\n10\n" + p[0] + "\n20\n" + p[1] + "\n30\n0\n41\n2\n42\n2\n43\n1\n50\n" + p[2] + "\n"
                + (tagValues.Length == 0 ? "" : "66\n1\n" + string.Concat(tagValues.Select(tv => "0\nATTRIB\n8\n0\n10\n0\n20\n0\n40\n0.2\n1\n" + tv.Split('=')[1] + "\n2\n" + tv.Split('=')[0] + "\n70\n0\n")) + "0\nSEQEND\n8\n0\n");
        }

        /// <summary>Notes the message box's text and presses its button (closes a box without one).</summary>
        static System.Action<Form> Press(string button, List<string> texts)
        {
            return f =>
            {
                texts.Add(Acad.MessageText(f));
                // Ampersands are removed before comparing, because "&" marks the accelerator key
                // in WinForms button text.
                var press = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
                // A box without the named button is closed, so the command does not wait on it.
                if (press != null) press.PerformClick(); else f.Close();
            };
        }

        static BlockReference Ref(Transaction tr, Database db, long handle)
        {
            // The handle is mapped back to its ObjectId. The checks rely on the DXF handles from
            // Insert surviving the load.
            return (BlockReference)tr.GetObject(db.GetObjectId(false, new Handle(handle), 0), OpenMode.ForRead);
        }

        [Fact]
        public void ConvertdeSwapsPanelBlocksAndMovesTheOriginalsToAFrozenLayer()
        {
            // DEOLD has TYPE but no M1: it must not take the width of the panel before it (30 + A
            // would name the existing 30A), and its error must not stop the command. DENEW's 24Q
            // does not exist. The second run finds nothing left to convert.
            var dwg = Drawing("convertde.dxf",
                Block("DEPANEL", "M1", "TYPE") + Block("DEOLD", "TYPE") + Block("DENEW", "M1", "TYPE") + Block("30A", "PANELTYPE", "TYPE"),
                Insert("1A0", "DEPANEL", "10,0,90", "M1=4830", "TYPE=A") + Insert("1A1", "DEOLD", "30,0,0", "TYPE=A") + Insert("1A2", "DENEW", "50,0,0", "M1=4824", "TYPE=Q"));
            var texts = new List<string>();
            // Four boxes are answered in order: Yes and OK for the first convertde, then Yes and
            // OK for the second. So texts[1] and texts[3] are the two summaries.
            var output = Acad.Run(dwg, "convertde\nconvertde\n", Press("Yes", texts), Press("OK", texts), Press("Yes", texts), Press("OK", texts));
            Assert.DoesNotContain("Exception", output);
            Assert.StartsWith("Convertion Complete. 1 panel types where converted.", texts[1]);
            Assert.StartsWith("Convertion Complete. 0 panel types where converted.", texts[3]);
            var db = Acap.DocumentManager.MdiActiveDocument.Database;
            // No transaction may be left open after the command, including on the DEOLD error
            // path.
            Assert.Equal(0, db.TransactionManager.NumberOfActiveTransactions);
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // The target layer must be frozen, not plotted, red (255,0,0) and at 0.50 mm
                // lineweight.
                var layers = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                var layer = (LayerTableRecord)tr.GetObject(layers[Frozen], OpenMode.ForRead);
                Assert.True(layer.IsFrozen);
                Assert.False(layer.IsPlottable);
                Assert.Equal("255,0,0", layer.Color.ToString());
                Assert.Equal(LineWeight.LineWeight050, layer.LineWeight);
                // Only 1A0 moves. DEOLD lacks M1, and DENEW would need a 24Q block that does not
                // exist, so both stay on layer 0.
                Assert.Equal(Frozen, Ref(tr, db, 0x1A0).Layer);
                Assert.Equal("0", Ref(tr, db, 0x1A1).Layer);
                Assert.Equal("0", Ref(tr, db, 0x1A2).Layer);
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                // GetBlockReferenceIds(true, false) lists direct references to 30A. Exactly one
                // means the second run made no new insert.
                var made = ((BlockTableRecord)tr.GetObject(bt["30A"], OpenMode.ForRead)).GetBlockReferenceIds(true, false);
                Assert.Equal(1, made.Count);
                var br = (BlockReference)tr.GetObject(made[0], OpenMode.ForRead);
                // The new insert takes the original's position 10,0, its 90-degree rotation and
                // its X scale of 2.
                Assert.Equal("(10,0,0)", br.Position.ToString());
                Assert.Equal(90.0, br.Rotation * 180 / System.Math.PI, 6);
                Assert.Equal(2.0, br.ScaleFactors.X, 6);
                var atts = br.AttributeCollection.Cast<ObjectId>().Select(i => (AttributeReference)tr.GetObject(i, OpenMode.ForRead)).Select(a => a.Tag + "=" + a.TextString);
                // Attribute references appear in 30A's definition order.
                Assert.Equal(new[] { "PANELTYPE=std", "TYPE=A" }, atts);
            }
        }

        [Fact]
        public void ListtypesListsEachTypeOnceAndSkipsBlocksWithoutOne()
        {
            // PLAIN has no attributes. PB is inserted three times, with TYPE values B, A and B.
            var dwg = Drawing("listtypes.dxf", Block("PLAIN") + Block("PB", "TYPE"),
                Insert("1B0", "PLAIN", "0,0,0") + Insert("1B1", "PB", "5,0,0", "TYPE=B") + Insert("1B2", "PB", "10,0,0", "TYPE=A") + Insert("1B3", "PB", "15,0,0", "TYPE=B"));
            var texts = new List<string>();
            // All four handles are picked, and the empty line ends the selection.
            Acad.Run(dwg, "listtypes\n1B0 1B1 1B2 1B3\n\n", Press("OK", texts));
            // Types are listed sorted and without the repeated B, and the PLAIN insert adds no
            // line.
            Assert.Equal("Panel Types Found\nA\nB\n", texts[0]);
        }
    }
}
