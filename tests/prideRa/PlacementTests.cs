/*
 * Runs prideRa's placement commands end to end in the AutoCAD host and checks what ends up in
 * model space. Each test opens a DXF drawing built from text, or a new one, types the command's
 * input line by line, answers any WinForms dialogs the command shows, and then reads the block
 * references back as plain Ref values. The three-symbol fixture comes from Drawing, which joins
 * the LINE, BLOCK and attribute helpers into BLOCKS and ENTITIES sections. Refs and Contents read
 * the database inside open-close transactions and copy what they need before the transaction ends.
 * Tests that switch PRODUCT or the view put it back in finally blocks, so the tests after them
 * start from the default host state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using prideRa;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.PrideRaPlacement
{
    // 013's symbol placement commands on the data that data/setup.sh put in place (enterprise ACM active).
    public class PlacementTests
    {
        /// <summary>
        /// A single DXF LINE entity on layer 0 from (0,0) to (1,0), written as group-code and value
        /// pairs separated by newlines; it gives every block some geometry.
        /// </summary>
        const string Line = "0\nLINE\n8\n0\n10\n0\n20\n0\n11\n1\n21\n0";

        /// <summary>
        /// Wraps the entity texts in a DXF BLOCK/ENDBLK pair with base point 0,0, joining all the
        /// pieces with newlines so the result can be spliced straight into a BLOCKS section.
        /// </summary>
        static string Block(string name, params string[] content)
        {
            return string.Join("\n", new[] { "0\nBLOCK\n2\n" + name + "\n10\n0\n20\n0" }.Concat(content).Concat(new[] { "0\nENDBLK" }));
        }

        /// <summary>
        /// Attribute values for one inserted symbol as TAG=value strings, in the order the
        /// definitions declare them; ENTERPRISE is always ACM and OPTIONS always empty, e.g.
        /// Atts("CHR-18", "A02", "C-1") gives PARTNUM=CHR-18, ENTERPRISE=ACM, MFG=A02, TAG1=C-1,
        /// OPTIONS=.
        /// </summary>
        static string[] Atts(string pn, string catalog, string tag)
        {
            return new[] { "PARTNUM=" + pn, "ENTERPRISE=ACM", "MFG=" + catalog, "TAG1=" + tag, "OPTIONS=" };
        }

        /// <summary>300 desk DSK-2430 at 0,0 (tag T-1), 310 chair CHR-18 at 50,0 (C-1), 320 desk at 100,0 (T-2), all 2D/3D
        /// containers; the desk's holds the 2D block DSK2430 and the 3D block DSK2430-3 (also wsppn's pair).</summary>
        static string Drawing(string name = "symbols.dxf")
        {
            // The 2D desk block's content, led by Line; the container reuses it with Skip(1), so
            // the container holds the two nested inserts plus the same attribute definitions but
            // no line of its own.
            string[] defs = { Line, Acad.Def("PARTNUM", "DSK-2430"), Acad.Def("ENTERPRISE", "ACM"), Acad.Def("MFG", "A01"), Acad.Def("TAG1", ""), Acad.Def("OPTIONS", "") };
            // The leading ENDSEC closes the section the drawing text is in before BLOCKS opens;
            // container names join enterprise, catalog and part number, as in ACM_A01_DSK-2430,
            // the name the placement tests expect back.
            return Acad.Drawing(name,
                "0\nENDSEC\n0\nSECTION\n2\nBLOCKS",
                Block("DSK2430", defs), Block("DSK2430-3", Line), Block("ACM_A01_DSK-2430", new[] { "0\nINSERT\n8\n0\n2\nDSK2430\n10\n0\n20\n0", "0\nINSERT\n8\n0\n2\nDSK2430-3\n10\n0\n20\n0" }.Concat(defs.Skip(1)).ToArray()),
                Block("ACM_A02_CHR-18", Line, Acad.Def("PARTNUM", "CHR-18"), Acad.Def("ENTERPRISE", "ACM"), Acad.Def("MFG", "A02"), Acad.Def("TAG1", ""), Acad.Def("OPTIONS", "")),
                "0\nENDSEC\n0\nSECTION\n2\nENTITIES",
                Acad.Insert(0x300, "ACM_A01_DSK-2430", 0, Atts("DSK-2430", "A01", "T-1")),
                Acad.Insert(0x310, "ACM_A02_CHR-18", 50, Atts("CHR-18", "A02", "C-1")),
                Acad.Insert(0x320, "ACM_A01_DSK-2430", 100, Atts("DSK-2430", "A01", "T-2")));
        }

        /// <summary>
        /// Fetched on every use rather than cached, because each Acad.Run can make a different
        /// drawing the active document.
        /// </summary>
        static Database Db { get { return Acap.DocumentManager.MdiActiveDocument.Database; } }

        /// <summary>
        /// A detached snapshot of one block reference, so assertions can run after the reading
        /// transaction has closed.
        /// </summary>
        class Ref
        {
            /// <summary>
            /// Degrees is rounded to six places so a rotation typed as 30 compares equal to 30.0
            /// despite radian round-off; Att maps each attribute tag to its text.
            /// </summary>
            public string Name, Layer; public double X, Y, Degrees; public Dictionary<string, string> Att;
        }

        /// <summary>The block references of model space.</summary>
        static List<Ref> Refs()
        {
            // Read-only access only; nothing opened here is kept once the using block ends, which
            // is why the values are copied out.
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                var ms = (BlockTableRecord)t.GetObject(((BlockTable)t.GetObject(Db.BlockTableId, OpenMode.ForRead))[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                // ToList runs the query while the transaction is still open; ToDictionary would
                // throw if one reference carried two attributes with the same tag.
                return ms.Cast<ObjectId>().Select(id => t.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>().Select(b => new Ref
                {
                    Name = b.Name, Layer = b.Layer, X = b.Position.X, Y = b.Position.Y, Degrees = Math.Round(b.Rotation * 180 / Math.PI, 6),
                    Att = b.AttributeCollection.Cast<ObjectId>().Select(a => (AttributeReference)t.GetObject(a, OpenMode.ForRead))
                        .ToDictionary(a => a.Tag, a => a.TextString)
                }).ToList();
            }
        }

        /// <summary>The names of the block references in the block definition.</summary>
        static List<string> Contents(string block)
        {
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                // Only block references nested in the named definition are listed, in the
                // definition's order; lines and attribute definitions are skipped.
                var btr = (BlockTableRecord)t.GetObject(((BlockTable)t.GetObject(Db.BlockTableId, OpenMode.ForRead))[block], OpenMode.ForRead);
                return btr.Cast<ObjectId>().Select(id => t.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>().Select(b => b.Name).ToList();
            }
        }

        /// <summary>Opens the drawing (null: a new one), then runs the call with the typed input, answering its forms.</summary>
        static string Call(string drawing, string input, Action call, params Action<Form>[] answers)
        {
            // Empty input only opens the drawing; the command's own typed input goes in through
            // StandIn afterwards.
            Acad.Run(drawing, "");
            var output = new StringWriter();
            StandIn.Output = output;
            // Each line answers one prompt in turn, e.g. "5,5\n30\n" gives the insertion point and
            // then the rotation.
            StandIn.Input = new StringReader(input);
            // The answers are taken in the order the command shows its forms; the unknown-part
            // test relies on this to reach the message box through the second answer.
            Acad.Answer(call, answers);
            return output.ToString();
        }

        static Action<Form> PartNumber(string pn)
        {
            // The answer for the part-number dialog: it types the part into the combo box and
            // presses OK.
            return f => { Acad.Find<ComboBox>(f, "cmboxPartNumber").Text = pn; Acad.Find<Button>(f, "btnOK").PerformClick(); };
        }

        /// <summary>
        /// Both commands are refused by the licence check under this setup: the message box text is
        /// kept, the box is closed, and model space stays empty.
        /// </summary>
        [Theory]
        [InlineData("catalogReader")]
        [InlineData("oemPn")]
        public void LicenceCheckRefuses(string command)
        {
            string message = null;
            Acad.Run(null, command + "\n", f => { message = Acad.MessageText(f); f.Close(); });
            Assert.Contains("please enter a new code", message);
            Assert.Empty(Refs());
        }

        [Fact]
        public void OemPnPlacesThePartTyped()
        {
            // A new drawing: the container is made from the .psm packages; placed at 5,5 turned 30 degrees, then Esc.
            object autosnap = StandIn.GetVar("AUTOSNAP");
            // Typed input gives the point 5,5 and a rotation of 30; the part-number dialog is
            // answered with DSK-2430.
            Call(null, "5,5\n30\n", OemPn.oemPnMethod, PartNumber("DSK-2430"));
            Assert.Equal(autosnap, StandIn.GetVar("AUTOSNAP")); // the jigs' snap setting is put back
            // Single also proves that exactly one symbol was placed.
            var placed = Refs().Single();
            Assert.Equal("ACM_A01_DSK-2430", placed.Name);
            Assert.Equal(new[] { 5.0, 5.0, 30.0 }, new[] { placed.X, placed.Y, placed.Degrees });
            // The container holds the 2D and the 3D symbol out of the .psm packages; the 2D symbol's attributes are filled.
            Assert.Equal(new[] { "DSK-2430", "ACM", "A01", "" }, new[] { "PARTNUM", "ENTERPRISE", "MFG", "TAG1" }.Select(tag => placed.Att[tag]));
            // Nested names are cut to at most ten characters, so only the DSK2430_3D prefix of the
            // 3D block is compared and anything after it is ignored.
            Assert.Equal(new[] { "DSK2430", "DSK2430_3D" }, Contents("ACM_A01_DSK-2430").Select(n => n.Substring(0, Math.Min(n.Length, 10))));
        }

        [Fact]
        public void OemPnUnknownPartIsReportedAndPlacesNothing()
        {
            Form pn = null;
            string message = null;
            Call(null, "5,5\n0\n", OemPn.oemPnMethod,
                f =>
                {
                    pn = f;
                    Acad.Find<ComboBox>(f, "cmboxPartNumber").Text = "NOPE-1";
                    // OK is posted with BeginInvoke so this answer returns first; the not-found
                    // message box then appears as the next form while this dialog stays open.
                    f.BeginInvoke((Action)(() => Acad.Find<Button>(f, "btnOK").PerformClick()));
                },
                m =>
                {
                    message = Acad.MessageText(m);
                    m.Close();
                    // Once the message is read and closed, Cancel is posted to the still-open
                    // part-number dialog so the command ends without placing anything.
                    pn.BeginInvoke((Action)(() => Acad.Find<Button>(pn, "btnCancel").PerformClick()));
                });
            Assert.StartsWith("Part Number NOPE-1 was not found in", message);
            Assert.Empty(Refs());
        }

        [Fact]
        public void CatalogReaderPlacesThePartChosenInTheBrowser()
        {
            // The catalog stand-in's browser lists the active enterprise's parts and reads the one typed; a part it
            // doesn't hold places nothing, then the chair is placed at 5,5 and the repeated placement ended by Esc.
            string output = Call(null, "NOPE-1\n", CatalogReader.catalogReaderMethod);
            // The browser's listing line: part number, two spaces, description, then the catalog
            // in parentheses.
            Assert.Contains("CHR-18  Task chair (catalog A02)", output);
            Assert.Contains("oemPn command", output);
            Assert.Empty(Refs());
            // A second run with the chair's part number, the point 5,5 and a rotation of 0.
            Call(null, "CHR-18\n5,5\n0\n", CatalogReader.catalogReaderMethod);
            var placed = Refs().Single();
            Assert.Equal("ACM_A02_CHR-18", placed.Name);
            Assert.Equal(new[] { 5.0, 5.0 }, new[] { placed.X, placed.Y });
        }

        [Fact]
        public void PsCopyRotatePlacesACopyWithTheSourcesAttributes()
        {
            // Picks 310, the chair, and places the copy at 20,30 turned 90 degrees.
            Acad.Run(Drawing(), "psCopyRotate\n310\n20,30\n90\n");
            // Only the copy can have Y 30, because all three fixture symbols lie at Y 0.
            var copy = Refs().Single(r => r.Y == 30);
            Assert.Equal("ACM_A02_CHR-18", copy.Name);
            Assert.Equal(new[] { 20.0, 90.0 }, new[] { copy.X, copy.Degrees });
            Assert.Equal("C-1", copy.Att["TAG1"]);
            Assert.Equal("A02", copy.Att["MFG"]);
            // The three fixture symbols plus the copy, so the source chair stays in place.
            Assert.Equal(4, Refs().Count);
        }

        [Fact]
        public void PsCopyRotateLooksUpEachPickedPart()
        {
            // The chair is copied first; the desk copied next is a desk, not the chair's cross-reference again.
            Acad.Run(Drawing(), "psCopyRotate\n310\n20,30\n0\n*cancel*\npsCopyRotate\n300\n20,60\n0\n");
            Assert.Equal("ACM_A01_DSK-2430", Refs().Single(r => r.Y == 60).Name);
        }

        [Fact]
        public void EscAtTheRotationTakesTheJigsKeyFilterOff()
        {
            // Esc at the rotation prompt still leaves the symbol placed at 5,5.
            Call(null, "5,5\n*cancel*\n", OemPn.oemPnMethod, PartNumber("DSK-2430"));
            Assert.Single(Refs());
            // Reads the private static list of message filters from the WinForms Application by
            // reflection; after Esc, none of them may be a prideRa.RotateJig type, so no key
            // filter is left behind.
            var filters = (System.Collections.IEnumerable)typeof(Application).GetField("message_filters", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.DoesNotContain(filters.Cast<object>(), f => f.GetType().FullName.StartsWith("prideRa.RotateJig"));
        }

        [Fact]
        public void PsMoveRotateMovesAndTurnsTheSymbol()
        {
            // Moves the chair to 20,30 and turns it 90 degrees; the count stays at 3, which shows
            // the symbol was moved and not copied.
            Acad.Run(Drawing(), "psMoveRotate\n310\n20,30\n90\n");
            var moved = Refs().Single(r => r.Name == "ACM_A02_CHR-18");
            Assert.Equal(new[] { 20.0, 30.0, 90.0 }, new[] { moved.X, moved.Y, moved.Degrees });
            Assert.Equal(3, Refs().Count);
        }

        [Fact]
        public void PsMoveRotateEscAtTheMoveLeavesTheSymbol()
        {
            // Esc at the move prompt, so the chair keeps its fixture place 50,0 and a rotation of
            // 0.
            Acad.Run(Drawing(), "psMoveRotate\n310\n*cancel*\n");
            var kept = Refs().Single(r => r.Name == "ACM_A02_CHR-18");
            Assert.Equal(new[] { 50.0, 0.0, 0.0 }, new[] { kept.X, kept.Y, kept.Degrees });
        }

        [Fact]
        public void WsppnPlacesThe2D3DBlockOfASymbolPair()
        {
            try
            {
                // wsppn runs only with PRODUCT set to ProjectWorkspace; the input names the 2D
                // block DSK2430, answers No, then gives the point and the rotation.
                Acad.Run(Drawing(), "PRODUCT\nProjectWorkspace\nwsppn\nDSK2430\nNo\n5,5\n0\n");
                // The placed block is named pb_ followed by the 2D block name, and it nests both
                // halves of the pair.
                var placed = Refs().Single(r => r.Name == "pb_DSK2430");
                Assert.Equal(new[] { 5.0, 5.0 }, new[] { placed.X, placed.Y });
                Assert.Equal(new[] { "DSK2430", "DSK2430-3" }, Contents("pb_DSK2430"));
                // The catalog code goes to the catalog attribute, not the enterprise code.
                Assert.Equal("A01", placed.Att["MFG"]);
                Assert.Equal("ACM", placed.Att["ENTERPRISE"]);
            }
            finally { StandIn.SetVar("PRODUCT", "AutoCAD"); }
        }

        [Fact]
        public void WsppnExplodesThePlacedBlock()
        {
            try
            {
                // An empty answer where the other test types No: pb_DSK2430 no longer exists, and
                // the 3D reference it held now sits in model space at 5,5.
                Acad.Run(Drawing(), "PRODUCT\nProjectWorkspace\nwsppn\nDSK2430\n\n5,5\n0\n");
                Assert.DoesNotContain(Refs(), r => r.Name == "pb_DSK2430");
                Assert.Contains(Refs(), r => r.Name == "DSK2430-3" && r.X == 5 && r.Y == 5);
            }
            finally { StandIn.SetVar("PRODUCT", "AutoCAD"); }
        }

        [Fact]
        public void WsppnOutsideTheWorkspaceEditionDoesNothing()
        {
            // PRODUCT is left at its default here, so wsppn adds nothing to the three fixture
            // symbols.
            Acad.Run(Drawing(), "wsppn\nDSK2430\nNo\n5,5\n0\n");
            Assert.Equal(3, Refs().Count);
        }

        [Fact]
        public void PsUpgradeDwgTurnsOldSymbolsIntoContainers()
        {
            // An old-style symbol: the bare 2D block with empty attribute defaults and no OPTIONS,
            // inserted as 400 with the tag U-1.
            string[] defs = { Line, Acad.Def("PARTNUM", ""), Acad.Def("ENTERPRISE", ""), Acad.Def("MFG", ""), Acad.Def("TAG1", "") };
            string old = Acad.Drawing("old.dxf", "0\nENDSEC\n0\nSECTION\n2\nBLOCKS", Block("DSK2430", defs), "0\nENDSEC\n0\nSECTION\n2\nENTITIES",
                Acad.Insert(0x400, "DSK2430", 30, Atts("DSK-2430", "A01", "U-1")));
            // It zooms to the drawing (ZOOM All); the view is put back for the tests that follow.
            object center = StandIn.GetVar("VIEWCTR"), size = StandIn.GetVar("VIEWSIZE");
            // Picks 400 and ends the selection with an empty line; the saved view is restored even
            // if the command fails.
            try { Acad.Run(old, "psUpgradeDwg\n400\n\n"); }
            finally { StandIn.SetVar("VIEWCTR", center); StandIn.SetVar("VIEWSIZE", size); }
            var upgraded = Refs().Single();
            // The container name is built from the insert's own attribute values (enterprise ACM,
            // catalog A01, part DSK-2430), and the upgrade keeps the position and the U-1 tag.
            Assert.Equal("ACM_A01_DSK-2430", upgraded.Name);
            Assert.Equal(new[] { 30.0, 0.0 }, new[] { upgraded.X, upgraded.Y });
            Assert.Equal("U-1", upgraded.Att["TAG1"]);
        }

        [Fact]
        public void UpgradedTagsAreNotCarriedIntoLaterPlacements()
        {
            // Runs the upgrade first, so U-1 has already been handled in this process; the desk
            // placed afterwards must still get an empty TAG1.
            PsUpgradeDwgTurnsOldSymbolsIntoContainers();
            try { Acad.Run(Drawing(), "PRODUCT\nProjectWorkspace\nwsppn\nDSK2430\nNo\n5,5\n0\n"); }
            finally { StandIn.SetVar("PRODUCT", "AutoCAD"); }
            Assert.Equal("", Refs().Single(r => r.Name == "pb_DSK2430").Att["TAG1"]);
        }

        [Fact]
        public void PsDowngradeDwgKeepsTheAttributes()
        {
            // The two desk containers at X 0 and 100 must become bare DSK2430 references on layer
            // ps2D that keep their own tags.
            Acad.Run(Drawing(), "psDowngradeDwg\n");
            var desks = Refs().Where(r => r.Name == "DSK2430").OrderBy(r => r.X).ToList();
            Assert.Equal(new[] { 0.0, 100.0 }, desks.Select(r => r.X));
            Assert.Equal(new[] { "T-1", "T-2" }, desks.Select(r => r.Att["TAG1"]));
            Assert.All(desks, r => Assert.Equal("ps2D", r.Layer));
            Assert.DoesNotContain(Refs(), r => r.Name == "ACM_A01_DSK-2430");
        }

        [Fact]
        public void ReplaceBlockReplacesWithASymbolOfThisDrawing()
        {
            // Picks desk 300, then in the dialog chooses select, the second tab, this drawing's
            // block list, CHR-18, and Apply All.
            Acad.Run(Drawing(), "replaceBlock\n300\n", f =>
            {
                Acad.Find<Button>(f, "btnSelect").PerformClick();
                Acad.Find<TabControl>(f, "tbCntrl").SelectedIndex = 1;
                Acad.Find<RadioButton>(f, "rdBtnThisBlockList").Checked = true;
                var list = Acad.Find<ListBox>(f, "lstbxThis");
                list.SelectedIndex = list.Items.IndexOf("CHR-18");
                Acad.Find<Button>(f, "btnApplyAll").PerformClick();
            });
            var refs = Refs();
            Assert.Equal(3, refs.Count);
            // Apply All replaces both desks, so all three references end up as the chair
            // container, at X 0, 50 and 100.
            Assert.Equal(new[] { 0.0, 50.0, 100.0 }, refs.Where(r => r.Name == "ACM_A02_CHR-18").Select(r => r.X).OrderBy(x => x));
            // The replacement at X 100 carries the chair's part number, so the attributes come
            // from the new symbol.
            Assert.Equal("CHR-18", refs.Single(r => r.X == 100).Att["PARTNUM"]);
        }

        [Fact]
        public void ReplaceBlockReplacesWithASymbolOfAnotherDrawing()
        {
            // A second drawing that holds one bench symbol of another enterprise, BLB, with
            // catalog B01.
            string other = Acad.Drawing("other.dwg", "0\nENDSEC\n0\nSECTION\n2\nBLOCKS",
                Block("BLB_B01_BEN-60", Line, Acad.Def("PARTNUM", "BEN-60"), Acad.Def("ENTERPRISE", "BLB"), Acad.Def("MFG", "B01"), Acad.Def("TAG1", ""), Acad.Def("OPTIONS", "")),
                "0\nENDSEC\n0\nSECTION\n2\nENTITIES",
                Acad.Insert(0x500, "BLB_B01_BEN-60", 0, "PARTNUM=BEN-60", "ENTERPRISE=BLB", "MFG=B01", "TAG1=B-1", "OPTIONS="));
            Acad.Run(Drawing(), "replaceBlock\n300\n", f =>
            {
                Acad.Find<Button>(f, "btnSelect").PerformClick();
                Acad.Find<TabControl>(f, "tbCntrl").SelectedIndex = 2;
                // The file dialog returns, the other drawing's symbols listed, before Apply.
                f.BeginInvoke((Action)(() => { Acad.Find<Button>(f, "btnDifferent").PerformClick(); Acad.Find<Button>(f, "btnApplyAll").PerformClick(); }));
            }, open =>
            {
                // Types the other drawing's path into the editable file-name box of the open
                // dialog, then presses Open.
                open.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = other;
                open.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
            var benches = Refs().Where(r => r.Name == "BLB_B01_BEN-60").ToList();
            // Both desks become benches with the bench's part number, while the chair is kept.
            Assert.Equal(new[] { 0.0, 100.0 }, benches.Select(r => r.X).OrderBy(x => x));
            Assert.All(benches, r => Assert.Equal("BEN-60", r.Att["PARTNUM"]));
            Assert.Contains(Refs(), r => r.Name == "ACM_A02_CHR-18");
        }

        [Fact]
        public void PsmDxfExtractsASymbol()
        {
            // The file psmDxf is expected to write, under the temp folder and named after the
            // symbol; finally deletes it whatever the outcome.
            string dxf = Path.Combine(Path.GetTempPath(), "DSK2430_3D.dxf");
            try
            {
                // Package DACM3, symbol DSK2430_3D; the extracted file must be a DXF with an
                // ENTITIES section.
                string output = Acad.Run(null, "psmDxf\nDACM3\nDSK2430_3D\n");
                Assert.Contains("Extracted: " + dxf, output);
                Assert.Contains("ENTITIES", File.ReadAllText(dxf));
                // An unknown symbol name is reported in the output, not raised as an error.
                Assert.Contains("could not be extracted", Acad.Run(null, "psmDxf\nDACM3\nNOPE\n"));
            }
            finally { File.Delete(dxf); }
        }

        [Fact]
        public void DeleteDxfsEmptiesTheTempFolder()
        {
            // Run in a host of its own, whose temp folder is a folder of this test (other runs share /tmp).
            string temp = Path.Combine(Acad.Work, "temp");
            Directory.CreateDirectory(temp);
            // One DXF and one other file: only a.dxf may be removed.
            File.WriteAllText(Path.Combine(temp, "a.dxf"), "0\nEOF\n");
            File.WriteAllText(Path.Combine(temp, "b.txt"), "");
            var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + Path.Combine(Acad.Bin, "AcadHost.exe") + "\"")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            // Under Mono, TMPDIR sets the child's temp path, so deleteDxfs works on this test's
            // folder and not on the shared one.
            start.EnvironmentVariables["TMPDIR"] = temp;
            using (var host = System.Diagnostics.Process.Start(start))
            {
                host.StandardInput.Write("deleteDxfs\n");
                // Closing the input leaves the host with no more commands, so ReadToEnd returns
                // once it has finished.
                host.StandardInput.Close();
                string output = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                Assert.Contains("Complete", output);
            }
            Assert.Equal(new[] { "b.txt" }, Directory.GetFiles(temp).Select(Path.GetFileName));
        }

        [Fact]
        public void TestTGinsertInsertsATypicalDrawing()
        {
            string typical = Acad.Drawing("typical.dxf", Line);
            // The input gives the typical drawing's path and then the insertion point 3,4; the
            // block reference is named after the file without its extension.
            string output = Acad.Run(null, "testTGinsert\n" + typical + "\n3,4\n");
            var placed = Refs().Single();
            Assert.Equal(new object[] { "typical", 3.0, 4.0 }, new object[] { placed.Name, placed.X, placed.Y });
            Assert.Contains("Typical typical inserted", output);
        }
    }
}
