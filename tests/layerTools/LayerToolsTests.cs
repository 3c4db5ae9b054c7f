/*
 * Runs the layerTools commands on a drawing whose layers start in chosen states. It answers their
 * forms by control name and reads back layer flags, entity visibility, erasure and highlighting,
 * printed output and saved registry settings. Drawing writes the layer table from a list of state
 * words, and States turns the result back into one comparable line. The listEntitiesOnLayer tests
 * first rewrite the command's registry key with SetReg, so values saved by an earlier run cannot
 * change the form's starting choices.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Microsoft.Win32;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.layerTools
{
    public class LayerToolsTests
    {
        /// <summary>
        /// The listEntitiesOnLayer form keeps its choices under this key in the current user's
        /// hive. Reg reads them and SetReg rewrites them.
        /// </summary>
        const string RegFolder = "Software\\LayerTools\\ListEntitiesOnLayer";

        /// <summary>Layers 0 (current), BASE|GRID (xref), DOORS, FRAME, NOTES, WALLS; the block DOOR holds a line
        /// on FRAME and a TAG attribute. Model space: lines 1F0/1F1 on WALLS, circle 1F2 on NOTES, line 1F3 on
        /// BASE|GRID, hidden line 1F4 on 0, insert 200 of DOOR on DOORS at 20,50. States: e.g. "WALLS off".</summary>
        static string Drawing(string name, params string[] states)
        {
            // Group 70 takes 1 for frozen OR 4 for locked, and a negative group 62 colour marks
            // the layer off. With "WALLS off" WALLS gets 62 = −1; with "FRAME locked" FRAME gets
            // 70 = 4.
            Func<string, int, string> layer = (n, color) =>
                "0\nLAYER\n2\n" + n + "\n70\n" + ((states.Contains(n + " frozen") ? 1 : 0) | (states.Contains(n + " locked") ? 4 : 0))
                + "\n62\n" + (states.Contains(n + " off") ? -color : color);
            // The rest starts with the layer name that follows group 8. For 1F4 it also carries
            // group 60 = 1, which makes that line invisible.
            Func<string, string, string> line = (handle, rest) => "0\nLINE\n5\n" + handle + "\n8\n" + rest;
            return Acad.Drawing(name,
                "0\nSECTION\n2\nTABLES", layer("BASE|GRID", 8), layer("DOORS", 3), layer("FRAME", 4), layer("NOTES", 2), layer("WALLS", 1), "0\nENDSEC",
                "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nDOOR\n10\n0\n20\n0", "0\nLINE\n8\nFRAME\n10\n0\n20\n0\n11\n3\n21\n0",
                "0\nATTDEF\n8\n0\n10\n0\n20\n1\n40\n0.5\n1\nD1\n2\nTAG\n3\nDoor tag\n0\nENDBLK\n0\nENDSEC",
                "0\nSECTION\n2\nENTITIES", line("1F0", "WALLS\n10\n0\n20\n0\n11\n100\n21\n0"), line("1F1", "WALLS\n10\n0\n20\n30\n11\n100\n21\n30"),
                "0\nCIRCLE\n5\n1F2\n8\nNOTES\n10\n50\n20\n15\n40\n2", line("1F3", "BASE|GRID\n10\n0\n20\n10\n11\n10\n21\n10"),
                line("1F4", "0\n60\n1\n10\n0\n20\n20\n11\n10\n21\n20"),
                "0\nINSERT\n5\n200\n8\nDOORS\n66\n1\n2\nDOOR\n10\n20\n20\n50", "0\nATTRIB\n5\n201\n8\nDOORS\n10\n20\n20\n51\n40\n0.5\n1\nD7\n2\nTAG",
                "0\nSEQEND\n5\n202\n8\nDOORS", "0\nENDSEC");
        }

        /// <summary>
        /// This is the database of whatever drawing the last Acad.Run opened.
        /// </summary>
        static Database Db { get { return Acap.DocumentManager.MdiActiveDocument.Database; } }

        /// <summary>
        /// The object is opened even when erased, so tests can check IsErased on an entity a
        /// command removed.
        /// </summary>
        static T Get<T>(long handle) where T : DBObject
        {
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
                return (T)t.GetObject(Db.GetObjectId(false, new Handle(handle), 0), OpenMode.ForRead, true);
        }

        /// <summary>
        /// Ordinal order puts "0" before the letter names, which is the order States and several
        /// asserts expect.
        /// </summary>
        static LayerTableRecord[] Layers()
        {
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
                return ((LayerTable)t.GetObject(Db.LayerTableId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => (LayerTableRecord)t.GetObject(id, OpenMode.ForRead)).OrderBy(l => l.Name, StringComparer.Ordinal).ToArray();
        }

        /// <summary>"0, BASE|GRID, DOORS frozen, ..." and whether the hidden line is still hidden.</summary>
        static string States()
        {
            // Each layer's state words appear in a fixed order (off, frozen, locked), and " | 1F4
            // hidden" is added only while that line stays invisible.
            return string.Join(", ", Layers().Select(l => l.Name + (l.IsOff ? " off" : "") + (l.IsFrozen ? " frozen" : "") + (l.IsLocked ? " locked" : "")))
                + (Get<Entity>(0x1F4).Visible ? "" : " | 1F4 hidden");
        }

        static string Reg(string name)
        {
            // A missing key or value gives null.
            using (var k = Registry.CurrentUser.OpenSubKey(RegFolder)) return k?.GetValue(name) as string;
        }

        static void SetReg(params string[] nameValues)
        {
            // With false, deleting a key that is not there throws nothing. The arguments are then
            // saved in name/value pairs: SetReg("chkBxPurge", "1") stores one value.
            Registry.CurrentUser.DeleteSubKeyTree(RegFolder, false);
            for (int i = 0; i < nameValues.Length; i += 2) Common.Methods.saveLast(RegFolder, nameValues[i], nameValues[i + 1]);
        }

        [Fact]
        public void StartupListsTheLayerCommands()
        {
            // The layer commands are printed in the start-up list, tab-indented, the way
            // BlockToolsTests reads the block commands.
            Assert.Contains("\n\tlayersAllOn\n\tlayersAllOff", Acad.StartupOutput);
            Assert.Contains("\n\ttestCreateLayer", Acad.StartupOutput);
        }

        [Theory]
        [InlineData("layersAllOn", "0, BASE|GRID, DOORS frozen, FRAME locked, NOTES locked, WALLS")]
        [InlineData("layersAllOff", "0, BASE|GRID off, DOORS off frozen, FRAME off locked, NOTES off locked, WALLS off | 1F4 hidden")]
        [InlineData("layersAllThaw", "0, BASE|GRID, DOORS, FRAME locked, NOTES locked, WALLS off")]
        [InlineData("layersAllFreeze", "0, BASE|GRID frozen, DOORS frozen, FRAME frozen locked, NOTES frozen locked, WALLS off frozen | 1F4 hidden")]
        [InlineData("layersAllFreezeXref", "0, BASE|GRID frozen, DOORS frozen, FRAME locked, NOTES locked, WALLS off | 1F4 hidden")]
        [InlineData("layersAllUnlock", "0, BASE|GRID, DOORS frozen, FRAME, NOTES, WALLS off | 1F4 hidden")]
        public void LayersAllCommandsSetEveryLayerButTheCurrentOne(string command, string expected)
        {
            // The circle on the locked NOTES layer does not stop the hidden line from being shown.
            Acad.Run(Drawing("states.dxf", "WALLS off", "DOORS frozen", "FRAME locked", "NOTES locked"), command + "\n");
            Assert.Equal(expected, States());
        }

        /// <summary>
        /// The insert sits at 20,50 and its block line runs from 0,0 to 3,0, so a pick of insert
        /// 200 at 21,50 lands on the FRAME line inside DOOR. btn1 answers with that nested layer,
        /// FRAME; btn2 answers with the insert's own layer, DOORS. The freeze row first picks 1F4,
        /// on current layer 0, which is refused.
        /// </summary>
        [Theory]
        [InlineData("layersOffSelected", "", "btn1", "turned off", "FRAME off")]
        [InlineData("layersFreezeSelected", "1F4\n", "btn2", "frozen", "DOORS frozen")]
        [InlineData("layersLockSelected", "", "btn1", "locked", "FRAME locked")]
        public void SelectedCommandsAskWhichLayerOfABlockToUse(string command, string firstPick, string button, string asked, string expected)
        {
            string message = null;
            var output = Acad.Run(Drawing("selected.dxf"), command + "\n" + firstPick + "200 21,50\n", f =>
            {
                message = Acad.Find<Label>(f, "lblMessage").Text;
                Acad.Find<Button>(f, button).PerformClick();
            });
            Assert.Contains("Which layer would you like " + asked + "?", message);
            Assert.Contains("FRAME = the layer that the entity in the xref/block is on.", message);
            // Only layers with a state word are joined, so exactly one layer must have changed.
            Assert.Equal(expected, string.Join(", ", Layers().Select(l => l.Name + (l.IsOff ? " off" : "") + (l.IsFrozen ? " frozen" : "") + (l.IsLocked ? " locked" : "")).Where(s => s.Contains(" "))));
            if (firstPick != "") Assert.Contains("The layer selected (0) is the Current layer and cannot be frozen.", output);
        }

        [Fact]
        public void ListAllLayersRunsTheLayerListing()
        {
            var output = Acad.Run(Drawing("list.dxf", "WALLS off"), "listAllLayers\n");
            // The listing uses fixed-width columns. NOTES shows colour 2 and the Continuous
            // linetype.
            Assert.Contains("\"NOTES\"                          On Thawed Unlocked         2  \"Continuous\"", output);
            // WALLS is listed as Off with colour 1, although its file stores −1.
            Assert.Contains("\"WALLS\"                          Off Thawed Unlocked        1", output);
        }

        [Fact]
        public void TestCurrentLayerShowsTheCurrentLayer()
        {
            string text = null;
            Acad.Run(Drawing("current.dxf"), "testCurrentLayer\n", f =>
            {
                // The answer reads the message box's text before closing it.
                text = Acad.MessageText(f);
                f.Close();
            });
            Assert.Equal("0", text);
        }

        [Fact]
        public void TestAllLayersListsTheSortedLayerNames()
        {
            // The names are printed in sorted order, one per line.
            Assert.Contains("\n0\nBASE|GRID\nDOORS\nFRAME\nNOTES\nWALLS\n", Acad.Run(Drawing("all.dxf"), "testAllLayers\n"));
        }

        [Fact]
        public void TestAllBlocksWithLayerListsTheBlocksUsingLayer0()
        {
            // Model space holds 1F4 on layer 0 and DOOR holds its ATTDEF on layer 0, so those two
            // blocks are listed.
            Assert.Contains("\n*Model_Space\nDOOR\n", Acad.Run(Drawing("blocks.dxf"), "testAllBlocksWithLayer\n"));
        }

        [Fact]
        public void TestBlockAllLayersWritesOneDrawingPerLayer()
        {
            // Under Mono the hard-coded C:\Users\... path is relative to the working folder ("C:" is a folder name).
            var work = Path.Combine(Acad.Work, "wblock");
            var folder = Path.Combine(work, "C:", "Users", "lorderio", "Documents", "My Dwgs");
            Directory.CreateDirectory(folder);
            var old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = work;
            // The drawing starts with WALLS off, DOORS frozen and FRAME locked.
            try { Acad.Run(Drawing("wblock.dxf", "WALLS off", "DOORS frozen", "FRAME locked"), "testBlockAllLayers\n"); }
            finally { Environment.CurrentDirectory = old; }
            // The command leaves every layer on, thawed and unlocked.
            Assert.Equal("0, BASE|GRID, DOORS, FRAME, NOTES, WALLS", States());
            // FRAME's only entity is inside the DOOR block, not in model space, and it gets no
            // file.
            Assert.Equal(new[] { "0.dwg", "BASE|GRID.dwg", "DOORS.dwg", "NOTES.dwg", "WALLS.dwg" },
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            var walls = new Database(false, true);
            walls.ReadDwgFile(Path.Combine(folder, "WALLS.dwg"), FileOpenMode.OpenForReadAndAllShare, true, null);
            using (var t = walls.TransactionManager.StartOpenCloseTransaction())
            {
                var ms = (BlockTableRecord)t.GetObject(((BlockTable)t.GetObject(walls.BlockTableId, OpenMode.ForRead))[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                Assert.Equal(new[] { "WALLS", "WALLS" }, ms.Cast<ObjectId>().Select(id => ((Entity)t.GetObject(id, OpenMode.ForRead)).Layer));
            }
        }

        [Fact]
        public void TestCreateLayerAsksAgainForAnEmptyOrExistingName()
        {
            string text = null;
            // The first empty name and the existing WALLS are refused, and only NEW LAYER is
            // accepted. That gives three prompts and one message box, for WALLS.
            var output = Acad.Run(Drawing("create.dxf"), "testCreateLayer\n\nWALLS\nNEW LAYER\n", f =>
            {
                text = Acad.MessageText(f);
                f.Close();
            });
            Assert.Equal(3, output.Split(new[] { "Enter name of new layer to be created:" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("already exists", text);
            var created = Layers().Single(l => l.Name == "NEW LAYER");
            // The new layer gets colour 7 and the Continuous linetype.
            Assert.Equal(7, created.Color.ColorIndex);
            // The linetype is looked up by its handle value in the active database.
            Assert.Equal("Continuous", Get<LinetypeTableRecord>(created.LinetypeObjectId.Handle.Value).Name);
        }

        [Fact]
        public void TestCreateLayerEndsOnEscape()
        {
            // *cancel* ends the command, so X1 is read at the Command: prompt and creates no
            // layer.
            var output = Acad.Run(Drawing("escape.dxf"), "testCreateLayer\n*cancel*\nX1\n");
            Assert.Contains("Unknown command \"X1\"", output);
            Assert.DoesNotContain(Layers(), l => l.Name == "X1");
        }

        [Fact]
        public void ListEntitiesOnLayerListsAndHighlightsTheSelectedLayersEntities()
        {
            // Clearing the key gives the form its default choices, which here preselect only layer
            // 0.
            SetReg();
            var output = Acad.Run(Drawing("listents.dxf"), "listEntitiesOnLayer\n", f =>
            {
                var list = Acad.Find<ListBox>(f, "lstBxLayers");
                Assert.Equal(new[] { "0" }, list.SelectedItems.Cast<string>());
                list.ClearSelected();
                list.SetSelected(list.Items.IndexOf("WALLS"), true);
                Acad.Find<RadioButton>(f, "rdBtnList").Checked = true;
                Acad.Find<RadioButton>(f, "rdBtnHighlight").Checked = true;
                Acad.Find<Button>(f, "btnOK").PerformClick();
            });
            // The listing prints handles in lower case.
            Assert.Contains("LINE      Layer: \"WALLS\"", output);
            Assert.Contains("Handle = 1f0", output);
            Assert.Contains("Handle = 1f1", output);
            // Only the two WALLS lines are highlighted; the circle on NOTES is not.
            Assert.True(Get<Entity>(0x1F0).IsHighlighted && Get<Entity>(0x1F1).IsHighlighted && !Get<Entity>(0x1F2).IsHighlighted);
        }

        [Fact]
        public void ListEntitiesOnLayerDoesNothingMoreUnlessAskedTo()
        {
            SetReg();
            // Pressing OK with the defaults saves them: rdBtnNothing is "1" and rdBtnErase is "0".
            // Nothing is erased.
            Acad.Run(Drawing("default.dxf"), "listEntitiesOnLayer\n", f => Acad.Find<Button>(f, "btnOK").PerformClick());
            Assert.Equal(new[] { "1", "0" }, new[] { Reg("rdBtnNothing"), Reg("rdBtnErase") });
            Assert.False(Get<Entity>(0x1F4).IsErased);
            // A purge asked for last time is offered again.
            SetReg("chkBxPurge", "1");
            // The lines typed after the command are read by the purge that follows the form.
            var output = Acad.Run(Drawing("purge.dxf"), "listEntitiesOnLayer\nLA\n*\nN\n", f => Acad.Find<Button>(f, "btnOK").PerformClick());
            Assert.Contains("unused objects to purge", output);
        }

        [Fact]
        public void ListEntitiesOnLayerSummarisesErasesPurgesAndKeepsTheSettings()
        {
            SetReg();
            var output = Acad.Run(Drawing("erase.dxf"), "listEntitiesOnLayer\nLA\n*\nN\n", f =>
            {
                var list = Acad.Find<ListBox>(f, "lstBxLayers");
                list.ClearSelected();
                list.SetSelected(list.Items.IndexOf("NOTES"), true);
                Acad.Find<RadioButton>(f, "rdBtnSummary").Checked = true;
                Acad.Find<RadioButton>(f, "rdBtnErase").Checked = true;
                Acad.Find<CheckBox>(f, "chkBxPurge").Checked = true;
                Acad.Find<Button>(f, "btnOK").PerformClick();
            });
            // The summary counts the single circle on NOTES.
            Assert.Contains("\nCIRCLE: 1", output);
            Assert.True(Get<Entity>(0x1F2).IsErased);
            Assert.Contains("Deleting layer \"NOTES\".", output);
            Assert.DoesNotContain(Layers(), l => l.Name == "NOTES");
            // The choices are saved for the next run. The selected layer is stored with a trailing
            // comma, as in "NOTES,".
            Assert.Equal(new[] { "rdBtnSummary", "1", "0", "1", "NOTES," },
                new[] { Reg("listType"), Reg("rdBtnErase"), Reg("rdBtnHighlight"), Reg("chkBxPurge"), Reg("previousSelected") });
            // A dot in a layer name is no wildcard: A.1 is listed and erased, A-1 is left.
            SetReg("rdBtnErase", "1", "listType", "rdBtnSummary", "previousSelected", "A.1,");
            // previousSelected "A.1," preselects A.1 in this drawing. The line there is erased,
            // while the circle on A-1 is neither counted nor erased.
            output = Acad.Run(Acad.Drawing("dot.dxf", "0\nSECTION\n2\nTABLES\n0\nLAYER\n2\nA.1\n70\n0\n62\n1\n0\nLAYER\n2\nA-1\n70\n0\n62\n2\n0\nENDSEC",
                "0\nSECTION\n2\nENTITIES\n0\nLINE\n5\n1F0\n8\nA.1\n10\n0\n20\n0\n11\n1\n21\n0\n0\nCIRCLE\n5\n1F2\n8\nA-1\n10\n5\n20\n5\n40\n1\n0\nENDSEC"),
                "listEntitiesOnLayer\n", f => Acad.Find<Button>(f, "btnOK").PerformClick());
            Assert.DoesNotContain("CIRCLE", output);
            Assert.True(Get<Entity>(0x1F0).IsErased);
            Assert.False(Get<Entity>(0x1F2).IsErased);
        }

        [Fact]
        public void ListEntitiesOnLayerIsolatesAndMergesABlockOnlyLayer()
        {
            // Counts shown, xref layers left out: the list is shorter than the layer names, and FRAME
            // (no entities, one block) is preselected from the registry.
            SetReg("chkBxEntityCount", "1", "chkBxLayerOn", "1", "rdBtnNothing", "1", "previousSelected", "FRAME,");
            string selected = null, isolated = null, mergeTargets = null, listed = null;
            bool mergeEnabled = false;
            Acad.Run(Drawing("merge.dxf", "NOTES locked"), "listEntitiesOnLayer\n",
                f =>
                {
                    var list = Acad.Find<ListBox>(f, "lstBxLayers");
                    selected = string.Join("|", list.SelectedItems.Cast<string>());
                    isolated = string.Join(", ", Layers().Where(l => !l.IsOff).Select(l => l.Name));
                    var merge = Acad.Find<Button>(f, "btnMerge");
                    mergeEnabled = merge.Enabled;
                    // Clicked after this answer returns, so that the timer can answer the merge dialog.
                    f.BeginInvoke(new Action(() => { merge.PerformClick(); listed = string.Join("|", list.Items.Cast<string>()); Acad.Find<Button>(f, "btnOK").PerformClick(); }));
                },
                f =>
                {
                    var targets = Acad.Find<ListBox>(f, "lstBxLayers");
                    mergeTargets = string.Join("|", targets.Items.Cast<string>());
                    targets.SelectedIndex = targets.FindString("WALLS");
                    Acad.Find<Button>(f, "btnOK").PerformClick();
                });
            // FRAME has no model-space entity and appears in one block, DOOR.
            Assert.Equal("FRAME  (Entities: 0, Blocks: 1)", selected);
            // With chkBxLayerOn set, every layer but the selected one is off while the form is
            // open.
            Assert.Equal("FRAME", isolated);
            Assert.True(mergeEnabled);
            // The targets leave out FRAME and the xref layer BASE|GRID. Model space counts as a
            // block: layer 0 has 1F4 in model space and the ATTDEF in DOOR (Blocks: 2), and WALLS
            // has two lines in model space only (Blocks: 1).
            Assert.Equal("0  (Entities: 1, Blocks: 2)|DOORS  (Entities: 1, Blocks: 1)|NOTES  (Entities: 1, Blocks: 1)|WALLS  (Entities: 2, Blocks: 1)", mergeTargets);
            // After the merge FRAME is gone from the drawing and from the form's list, and closing
            // the form turns every layer back on.
            Assert.DoesNotContain(Layers(), l => l.Name == "FRAME");
            Assert.DoesNotContain("FRAME", listed);
            Assert.DoesNotContain(Layers(), l => l.IsOff);
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                var door = (BlockTableRecord)t.GetObject(((BlockTable)t.GetObject(Db.BlockTableId, OpenMode.ForRead))["DOOR"], OpenMode.ForRead);
                // The DOOR block's line was moved from FRAME to WALLS.
                Assert.Equal("WALLS", ((Entity)t.GetObject(door.Cast<ObjectId>().First(), OpenMode.ForRead)).Layer);
            }
        }
    }
}
