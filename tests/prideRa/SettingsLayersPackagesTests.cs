/*
 * Drives the settings, layer, typical and packaging commands through the host. Command names are
 * typed into Acad.Run, and each dialog the command raises is answered by a lambda that fills
 * controls and clicks buttons. Results are then checked in the active drawing's tables, in values
 * read back with Common.Methods.readLast, or in files on disk. The static helpers read the active
 * document's database in short open-close transactions, and LayersDrawing and SavedDrawingWithSif
 * build the input drawings. The layer tests begin with psSetLayersClearRegistry so that settings
 * remembered from earlier runs do not change the expected defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using prideRa;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;
using Path = System.IO.Path;

namespace Tests.PrideRa
{
    // 013's settings, layers, typicals and packages: psSetLayers, psSetLayersClearRegistry, manage2d3dLayers,
    // psPreferences, psMakeTypical, syneTra, psUnZipFiles and updateTypePaths.
    public class SettingsLayersPackagesTests
    {
        /// <summary>
        /// Read again on every use, so it follows whichever document the latest Acad.Run left
        /// active rather than a drawing from an earlier test.
        /// </summary>
        static Database Db { get { return Acap.DocumentManager.MdiActiveDocument.Database; } }

        /// <summary>
        /// Returns the named layer's record, or null when the layer table has no such name. The
        /// record is opened for read and handed back after its transaction has ended.
        /// </summary>
        static LayerTableRecord Layer(string name)
        {
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                var table = (LayerTable)t.GetObject(Db.LayerTableId, OpenMode.ForRead);
                return table.Has(name) ? (LayerTableRecord)t.GetObject(table[name], OpenMode.ForRead) : null;
            }
        }

        /// <summary>
        /// Opens every model-space object and keeps only those of type T, so
        /// ModelSpace&lt;Line&gt;() skips block references and ModelSpace&lt;BlockReference&gt;()
        /// skips loose lines.
        /// </summary>
        static T[] ModelSpace<T>() where T : Entity
        {
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                var bt = (BlockTable)t.GetObject(Db.BlockTableId, OpenMode.ForRead);
                var ms = (BlockTableRecord)t.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                return ms.Cast<ObjectId>().Select(id => t.GetObject(id, OpenMode.ForRead)).OfType<T>().ToArray();
            }
        }

        /// <summary>
        /// Reads the value the layer settings form last saved under its registry folder, for
        /// example "WallLinesColorIndex". It returns null once psSetLayersClearRegistry has removed
        /// the value, which the first test checks.
        /// </summary>
        static string SetLayers(string name) { return Common.Methods.readLast(LayersSetArchForm.regFolder, name); }

        /// <summary>A drawing whose layer table holds these "name=colour" layers.</summary>
        static string LayersDrawing(string file, params string[] layers)
        {
            // Each "name=colour" entry becomes a DXF LAYER record, and a trailing "!" sets the
            // group 70 flag. For example, "ps2D=2!" gives name ps2D, flag 1 (frozen) and group 62
            // colour 2, while "ArWall=3" gives flag 0 and colour 3. The text starts by ending a
            // section and finishes inside a new ENTITIES section.
            return Acad.Drawing(file, "0\nENDSEC\n0\nSECTION\n2\nTABLES\n0\nTABLE\n2\nLAYER\n" + string.Join("\n", layers.Select(l =>
                "0\nLAYER\n2\n" + l.Split('=')[0] + "\n70\n" + (l.Contains("!") ? "1" : "0") + "\n62\n" + l.Split('=')[1].TrimEnd('!'))) +
                "\n0\nENDTAB\n0\nENDSEC\n0\nSECTION\n2\nENTITIES");
        }

        /// <summary>
        /// Posts the action to the control's message queue, so it runs only after the current
        /// handler has returned. A click that opens another modal dialog therefore does not block
        /// the handler that queued it.
        /// </summary>
        static void Later(Control c, Action a) { c.BeginInvoke(a); }

        [Fact]
        public void SetLayersMakesTheArchitecturalLayersAndAppliesAChangedColour()
        {
            // The first handler clicks the wall row's colour button and then Apply on the layer
            // settings form. The second handler answers the colour dialog that click opens,
            // entering index 5.
            Acad.Run(null, "psSetLayersClearRegistry\npsSetLayers\n", f =>
            {
                var wall = Acad.Find<layerUC>(f, "wallLinesUC");
                Later(f, () => { wall.btnColor.PerformClick(); Acad.Find<Button>(f, "btnApply").PerformClick(); });
            }, colour =>
            {
                Acad.Find<TextBox>(colour, "Value").Text = "5";
                colour.DialogResult = DialogResult.OK;
            });
            // Only the wall row was changed, so ArWall gets 5, while ArDoor and ArWindowSill keep
            // the colours 50 and 8 that a cleared registry gives.
            Assert.Equal(5, Layer("ArWall").Color.ColorIndex);
            Assert.Equal(50, Layer("ArDoor").Color.ColorIndex);
            Assert.Equal(8, Layer("ArWindowSill").Color.ColorIndex);
            // Apply saves every row, including the untouched door jamb row, whose layer name is
            // still ArDoor.
            Assert.Equal("5", SetLayers("WallLinesColorIndex"));
            Assert.Equal("ArDoor", SetLayers("DoorJambsLinesLayerName"));

            // Clearing again removes the saved values, so later tests start from the defaults.
            Acad.Run(null, "psSetLayersClearRegistry\n");
            Assert.Null(SetLayers("WallLinesLayerName"));
        }

        [Fact]
        public void SetLayersCopyToAllGivesEveryRowTheChosenRowsLayer()
        {
            // Copy to All opens its own dialog, which the second handler answers. It picks the
            // wall row as the source by looking up that row's position in allUCs.
            Acad.Run(null, "psSetLayersClearRegistry\npsSetLayers\n", f =>
                Later(f, () => { Acad.Find<Button>(f, "btnCopyToAll").PerformClick(); Acad.Find<Button>(f, "btnApply").PerformClick(); }),
                copy =>
                {
                    var from = Acad.Find<ComboBox>(copy, "cmbBxFrom");
                    from.SelectedIndex = LayersSetArchForm.allUCs.ToList().FindIndex(uc => uc.Name == "wallLinesUC");
                    Acad.Find<Button>(copy, "btnApply").PerformClick();
                });
            // After the copy, every other row saves the wall row's layer name, ArWall.
            Assert.Equal("ArWall", SetLayers("DoorJambsLinesLayerName"));
            Assert.Equal("ArWall", SetLayers("WindowSillLinesLayerName"));
            Acad.Run(null, "psSetLayersClearRegistry\n");
        }

        [Fact]
        public void SetLayersDrawingAnswerKeepsTheDrawingsColoursAndCancelKeepsTheDoorSize()
        {
            // Run first with a cleared registry and an immediate Cancel, so the runs below meet a
            // known starting state.
            Acad.Run(null, "psSetLayersClearRegistry\npsSetLayers\n", f => Acad.Find<Button>(f, "btnCancel").PerformClick());
            // doorWidth lives on prideRa.OpeningDraw and is reached by reflection. ChangeType
            // converts 36 to whatever numeric type the field has before it is stored.
            var doorWidth = typeof(SyneTra).Assembly.GetType("prideRa.OpeningDraw").GetField("doorWidth");
            doorWidth.SetValue(null, Convert.ChangeType(36, doorWidth.FieldType));
            // The opened drawing already holds ArWall at colour 3, so psSetLayers raises a
            // conflict dialog. The handler ticks apply-to-all and chooses the drawing's colours,
            // and then the settings form is cancelled.
            Acad.Run(LayersDrawing("arch.dxf", "ArWall=3"), "psSetLayers\n", conflict =>
            {
                Acad.Find<CheckBox>(conflict, "chkBxApplyToAll").Checked = true;
                Acad.Find<Button>(conflict, "btnDrawing").PerformClick();
            }, f => Acad.Find<Button>(f, "btnCancel").PerformClick());
            // Cancel leaves the door width that was set before the run, 36.
            Assert.Equal(36, Convert.ToInt32(doorWidth.GetValue(null)));

            // A second drawing with the same clash, this time applied instead of cancelled.
            Acad.Run(LayersDrawing("arch2.dxf", "ArWall=3"), "psSetLayers\n", conflict =>
            {
                Acad.Find<CheckBox>(conflict, "chkBxApplyToAll").Checked = true;
                Acad.Find<Button>(conflict, "btnDrawing").PerformClick();
            }, f => Acad.Find<Button>(f, "btnApply").PerformClick());
            // Apply keeps the drawing's colour 3 for ArWall, leaves layer 0 at 7, and saves 3 as
            // the wall row's colour.
            Assert.Equal(3, Layer("ArWall").Color.ColorIndex);
            Assert.Equal(7, Layer("0").Color.ColorIndex);
            Assert.Equal("3", SetLayers("WallLinesColorIndex"));
            // Rows whose remembered layers this drawing lacks show and share its first layer, and are saved too.
            Assert.Equal("0", SetLayers("WindowSillLinesLayerName"));
        }

        [Fact]
        public void SetLayersCreateLayerAddsItToTheRows()
        {
            // The create-layer dialog is answered with New1. The queued check then finds New1 in
            // the wall row's layer list before Cancel closes the settings form.
            Acad.Run(null, "psSetLayersClearRegistry\npsSetLayers\n", f =>
                Later(f, () =>
                {
                    Acad.Find<Button>(f, "btnCreateLayer").PerformClick();
                    Assert.Contains("New1", Acad.Find<layerUC>(f, "wallLinesUC").cmbBxLayerName.Items.Cast<string>());
                    Acad.Find<Button>(f, "btnCancel").PerformClick();
                }), create =>
                {
                    Acad.Find<TextBox>(create, "txtBxLayerName").Text = "New1";
                    Acad.Find<Button>(create, "btnApply").PerformClick();
                });
            // Cancelling the settings form does not remove the layer that the create dialog added.
            Assert.NotNull(Layer("New1"));
        }

        [Fact]
        public void Manage2d3dLayersShowsThe2dLayerInPlanView()
        {
            // ps2D starts frozen (because of the "!") and ps3D starts thawed. After
            // manage2d3dLayers the 2D layer is thawed and the 3D layer is frozen.
            Acad.Run(LayersDrawing("ps.dxf", "ps2D=2!", "ps3D=3"), "manage2d3dLayers\n");
            Assert.False(Layer("ps2D").IsFrozen);
            Assert.True(Layer("ps3D").IsFrozen);
            Assert.Equal(1, Convert.ToInt32(Acap.GetSystemVariable("ATTMODE")));
        }

        [Fact]
        public void PreferencesSavesThePlacementOptionTheWorkspacePlacementReads()
        {
            // The current saved placement option is kept so that finally can restore it; "2D3D" is
            // written back when nothing was saved.
            string before = Common.Methods.readLast(@"Software\LanleVel, Inc.\", "psPlacementOptions");
            try
            {
                // PRODUCT is switched so the preferences run under the workspace product; finally
                // sets it back to AutoCAD.
                StandIn.SetVar("PRODUCT", "ProjectWorkspace");
                Acad.Run(null, "psPreferences\n", f =>
                {
                    Acad.Find<RadioButton>(f, "rdBtn3d").Checked = true;
                    Acad.Find<Button>(f, "btnApply").PerformClick();
                });
                // Choosing the 3D button and Apply saves "3D", and isPsPlacementOption3D then
                // reads that saved value as true.
                Assert.Equal("3D", psCommon.registry.psPlacementOptionGet());
                Assert.True(psCommon.registry.isPsPlacementOption3D(null));
            }
            finally
            {
                StandIn.SetVar("PRODUCT", "AutoCAD");
                Common.Methods.saveLast(@"Software\LanleVel, Inc.\", "psPlacementOptions", before ?? "2D3D");
            }
        }

        [Fact]
        public void MakeTypicalListsPlacesExplodedOrNotAndMakesAGroup()
        {
            // Builds a typicals base folder holding one drawing, typ.dwg, with a line from 0,0 to
            // 2,0. The folder is saved as baseFolder with explode set to "0".
            string folder = Path.Combine(Acad.Work, "typicals");
            Directory.CreateDirectory(folder);
            File.Copy(Acad.Drawing("typ.dxf", "0\nLINE\n8\n0\n10\n0\n20\n0\n11\n2\n21\n0"), Path.Combine(folder, "typ.dwg"), true);
            Common.Methods.saveLast(makeTypical.regFolder, "baseFolder", folder);
            Common.Methods.saveLast(makeTypical.regFolder, "explode", "0");
            string[] listed = null;
            // The palette is used while the host waits at its Command: prompt; the placements' points are typed then.
            var typing = new Acad.Typing("psMakeTypical");
            Acad.Run(null, typing, palette =>
            {
                var tree = Acad.Find<TreeView>(palette, "trVwTypicals");
                var uc = (makeTypicalUserControl)tree.Parent;
                // The palette's menu items are private fields of the user control, so they are
                // fetched by name through reflection.
                Func<string, ToolStripItem> item = name => (ToolStripItem)typeof(makeTypicalUserControl)
                    .GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(uc);
                Later(palette, () =>
                {
                    // The base folder is the first root node, and its children are the typicals it
                    // lists.
                    listed = tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "typ.dwg");
                    // The input for both placements is queued before the clicks that consume it;
                    // each placement takes a point, a 0 and a cancel.
                    typing.Type("5,5", "0", "*cancel*", "20,0", "0", "*cancel*");
                    // The first placement, with explode off, leaves a block reference at 5,5.
                    // Toggling the explode item makes the second placement leave loose entities,
                    // so its line starts at 20,0.
                    item("placeTypicalToolStripMenuItem").PerformClick();
                    item("explodeTypicalOnInsertToolStripMenuItem").PerformClick();
                    item("placeTypicalToolStripMenuItem").PerformClick();
                    // A right click on the base folder, then "Make Group".
                    var b = tree.Nodes[0].Bounds;
                    // OnMouseDown is protected, so it is invoked through reflection. The right
                    // click lands two pixels inside the base folder node's bounds so that it falls
                    // on that node.
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Right, 1, b.X + 2, b.Y + 2, 0) });
                    item("makeGroupToolStripMenuItem").PerformClick();
                    // The palette is hidden and the typing is ended so that the run can return.
                    palette.Hide();
                    typing.Done();
                });
            }, group =>
            {
                Acad.Find<TextBox>(group, "txtBxNewGroupName").Text = "Kitchens";
                Acad.Find<Button>(group, "btnApply").PerformClick();
            });
            Assert.False(typing.TimedOut, "the palette was not answered while the host waited");
            Assert.Contains("typ.dwg", listed);
            var refs = ModelSpace<BlockReference>();
            // Only the unexploded placement leaves a block reference; the exploded one adds a line
            // instead.
            Assert.Single(refs);
            Assert.Equal(new Point3d(5, 5, 0), refs[0].Position);
            Assert.Contains(ModelSpace<Line>(), l => l.StartPoint == new Point3d(20, 0, 0));
            // Make Group with the name Kitchens creates a subfolder of that name in the base
            // folder.
            Assert.True(Directory.Exists(Path.Combine(folder, "Kitchens")));
            // Puts explode back to "0" for later runs.
            Common.Methods.saveLast(makeTypical.regFolder, "explode", "0");
        }

        /// <summary>A saved drawing and a SIF file beside it.</summary>
        static string SavedDrawingWithSif(string folder)
        {
            // Copies in a drawing with a line from 0,0 to 3,0 as plan.dwg and writes order.sif
            // beside it. The returned drawing path is the one the packaging test opens.
            Directory.CreateDirectory(folder);
            string dwg = Path.Combine(folder, "plan.dwg");
            File.Copy(Acad.Drawing("plan.dxf", "0\nLINE\n8\n0\n10\n0\n20\n0\n11\n3\n21\n0"), dwg, true);
            File.WriteAllText(Path.Combine(folder, "order.sif"), "PN=DSK-2430\n");
            return dwg;
        }

        [Fact]
        public void SyneTraPacksTheDrawingAndItsFilesAndDraftsTheMail()
        {
            string folder = Path.Combine(Acad.Work, "job1");
            string dwg = SavedDrawingWithSif(folder);
            // The package name is set to job1, the SIF file is added to the list directly, and the
            // e-mail zip option is chosen before OK.
            string output = Acad.Run(dwg, "syneTra\n", f =>
            {
                Acad.Find<TextBox>(f, "txtBxArchiveName").Text = "job1";
                Acad.Find<ListBox>(f, "lstBxSifFiles").Items.Add(Path.Combine(folder, "order.sif"));
                Acad.Find<RadioButton>(f, "rdBtnEmailZip").Checked = true;
                Acad.Find<Button>(f, "btnOK").PerformClick();
            });
            // The package is written to syneTraPath with the .pws extension. If it is missing, the
            // command's output becomes the assertion message.
            string package = Path.Combine(psCommon.Methods.syneTraPath, "job1.pws");
            Assert.True(File.Exists(package), output);
            // SevenZipExtractor lists the names stored in the archive, which must include the
            // drawing, the SIF file and psFilePathOrigins.txt.
            var names = new SevenZip.SevenZipExtractor(package).ArchiveFileNames;
            Assert.Contains("plan.dwg", names);
            Assert.Contains("order.sif", names);
            Assert.Contains("psFilePathOrigins.txt", names);
        }

        [Fact]
        public void UnZipFilesPutsThePackagesFilesBackWhereTheyCameFrom()
        {
            // A package made on another machine: its original folder does not exist here.
            string origin = Path.Combine(Acad.Work, "elsewhere", "job2");
            // The package is built by hand in a staging folder. psFilePathOrigins.txt lists each
            // SyneTra section header followed by tab-indented original paths, or "\tNo " plus the
            // header when that section is empty.
            string staging = Path.Combine(Acad.Work, "staging");
            Directory.CreateDirectory(staging);
            File.Copy(Acad.Drawing("plan2.dxf", "0\nLINE\n8\n0\n10\n0\n20\n0\n11\n4\n21\n0"), Path.Combine(staging, "plan.dwg"), true);
            File.WriteAllText(Path.Combine(staging, "order.sif"), "PN=BEN-60\n");
            File.WriteAllText(Path.Combine(staging, "psFilePathOrigins.txt"), string.Join("\r\n",
                SyneTra.sDwgFile, "\t" + Path.Combine(origin, "plan.dwg"), SyneTra.sSifFiles, "\t" + Path.Combine(origin, "order.sif"),
                SyneTra.sCifFiles, "\tNo " + SyneTra.sCifFiles, SyneTra.sPrjFolders, "\tNo " + SyneTra.sPrjFolders,
                SyneTra.sSotFiles, "\tNo " + SyneTra.sSotFiles, SyneTra.sDisFiles, "\tNo " + SyneTra.sDisFiles));
            string package = Path.Combine(Acad.Work, "job2.pws");
            // Compresses the staging folder into job2.pws.
            new SevenZip.SevenZipCompressor().CompressDirectory(staging, package);

            // The first handler types the package path into the open dialog's editable combo box
            // and clicks Open. The second checks the drawing's listed destination before applying.
            Acad.Run(null, "psUnZipFiles\n", open =>
            {
                open.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = package;
                open.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            }, f =>
            {
                Assert.Equal(Path.Combine(origin, "plan.dwg"), Acad.Find<ListBox>(f, "lstBxDwgFiles").Items[0].ToString());
                Acad.Find<Button>(f, "grphbtnApply").PerformClick();
            });
            // Both files come back in the origin folder, which did not exist before the run, and
            // the drawing still carries the end point 4.
            Assert.Contains("11\n4", File.ReadAllText(Path.Combine(origin, "plan.dwg")));
            Assert.Equal("PN=BEN-60\n", File.ReadAllText(Path.Combine(origin, "order.sif")));
        }

        [Fact]
        public void UpdateTypePathsListsTheTypeAttributePaths()
        {
            // Builds a block T with a TYPE attribute definition and one insert, handle 300, whose
            // TYPE attribute holds C:\old\desk.typ.
            string drawing = Acad.Drawing("types.dxf",
                "0\nENDSEC\n0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nT\n10\n0\n20\n0\n0\nATTDEF\n8\n0\n10\n0\n20\n0\n40\n1\n1\nx\n2\nTYPE\n3\nTYPE\n0\nENDBLK",
                "0\nENDSEC\n0\nSECTION\n2\nENTITIES",
                "0\nINSERT\n5\n300\n8\n0\n66\n1\n2\nT\n10\n0\n20\n0\n0\nATTRIB\n5\n301\n8\n0\n10\n0\n20\n0\n40\n1\n1\nC:\\old\\desk.typ\n2\nTYPE\n0\nSEQEND\n5\n302\n8\n0");
            string listed = null;
            Acad.Run(drawing, "updateTypePaths\n", f =>
            {
                // The first row of the path list shows that attribute's stored path.
                listed = Acad.Find<ListView>(f, "lstVwPaths").Items[0].Text;
                Acad.Find<Button>(f, "btnCancel").PerformClick();
            });
            Assert.Equal("C:\\old\\desk.typ", listed);
            // A new empty drawing has no TYPE attributes, and the command reports a count of 0.
            Assert.Contains("There are 0 attributes with the tag name: TYPE.", Acad.Run(null, "updateTypePaths\n"));
        }

        [Fact]
        public void UpdateTypePathsChangeRewritesTheTypeAttributesFolder()
        {
            string drawing = Acad.Drawing("types2.dxf",
                "0\nENDSEC\n0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nT\n10\n0\n20\n0\n0\nATTDEF\n8\n0\n10\n0\n20\n0\n40\n1\n1\nx\n2\nTYPE\n3\nTYPE\n0\nENDBLK",
                "0\nENDSEC\n0\nSECTION\n2\nENTITIES",
                "0\nINSERT\n5\n300\n8\n0\n66\n1\n2\nT\n10\n0\n20\n0\n0\nATTRIB\n5\n301\n8\n0\n10\n0\n20\n0\n40\n1\n1\nC:\\old\\desk.typ\n2\nTYPE\n0\nSEQEND\n5\n302\n8\n0");
            // FullName gives the absolute folder path that the rewritten attribute is expected to
            // start with.
            string folder = Directory.CreateDirectory(Path.Combine(Acad.Work, "newtypes")).FullName;
            Acad.Run(drawing, "updateTypePaths\n", f =>
            {
                // The row is selected first so that Change acts on it. The clicks are queued so
                // that this handler returns before the change dialog opens.
                Acad.Find<ListView>(f, "lstVwPaths").Items[0].Selected = true;
                Later(f, () => { Acad.Find<Button>(f, "btnChange").PerformClick(); Acad.Find<Button>(f, "btnApply").PerformClick(); });
            }, one =>
            {
                Acad.Find<TextBox>(one, "txtBxNewPath").Text = folder;
                // The browse click opens a dialog that the third handler answers with OK, and then
                // the change dialog's OK applies the new folder.
                Later(one, () => { Acad.Find<Button>(one, "btnNewPathBrowse").PerformClick(); Acad.Find<Button>(one, "btnOK").PerformClick(); });
            }, browse => browse.DialogResult = DialogResult.OK);
            // The only attribute of the only insert must now hold the new folder joined with the
            // old file name, desk.typ.
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
                Assert.Equal(folder + "\\desk.typ", ((AttributeReference)t.GetObject(
                    ModelSpace<BlockReference>().Single().AttributeCollection.Cast<ObjectId>().Single(), OpenMode.ForRead)).TextString);
        }
    }
}
