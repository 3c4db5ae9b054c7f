/*
 * Exercises psAcCommon's commands and library calls against a drawing of known symbols. Commands
 * are typed through Acad.Run, while library methods are called directly on the active database.
 * Results are read back from layers, highlighting, printed output, block tables, and catalog and
 * price lookups. Drawing builds the symbol drawing, Id turns its fixed handles into object ids,
 * and Get wraps each read in an open-close transaction. Typing opens a drawing and queues console
 * input for the next direct call, and KeepingActiveEnterprise restores PSPlaceA.ini after lookups
 * that change the active enterprise.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using psAcCommon;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.PsAcCommon
{
    // psAcCommon's commands, and the library calls 013 makes, on the data that data/setup.sh put in place.
    public class PsAcCommonTests
    {

        /// <summary>Symbols: 300 desk DSK-2430 of ACM (option WAL), 310 bench BEN-60 of BLB (no options), 330 the 2D/3D
        /// container ACM_A01_DSK-2430, 340 that container without enterprise; 320 an attributed insert that is no symbol.</summary>
        static string Drawing()
        {
            // A line from 0,0 to 1,0 that gives each plain symbol block something to draw.
            const string line = "0\nLINE\n8\n0\n10\n0\n20\n0\n11\n1\n21\n0";
            // The container block ACM_A01_DSK-2430 holds inserts of both the 2D block DSK2430 and
            // the 3D block DSK2430_3D-3. Block A carries an attribute but no part number.
            return Acad.Drawing("symbols.dxf",
                "0\nENDSEC\n0\nSECTION\n2\nBLOCKS",
                "0\nBLOCK\n2\nDSK2430\n10\n0\n20\n0", line, Acad.Def("PARTNUM", "DSK-2430"), Acad.Def("ENTERPRISE", "ACM"), Acad.Def("MFG", "A01"), "0\nENDBLK",
                "0\nBLOCK\n2\nDSK2430_3D-3\n10\n0\n20\n0", line, "0\nENDBLK",
                "0\nBLOCK\n2\nBEN60\n10\n0\n20\n0", line, "0\nENDBLK",
                "0\nBLOCK\n2\nA\n10\n0\n20\n0", Acad.Def("TAG", "x"), "0\nENDBLK",
                "0\nBLOCK\n2\nACM_A01_DSK-2430\n10\n0\n20\n0", "0\nINSERT\n8\n0\n2\nDSK2430\n10\n0\n20\n0",
                "0\nINSERT\n8\n0\n2\nDSK2430_3D-3\n10\n0\n20\n0", "0\nENDBLK",
                "0\nENDSEC\n0\nSECTION\n2\nENTITIES",
                Acad.Insert(0x300, "DSK2430", 0, "PARTNUM=DSK-2430", "ENTERPRISE=ACM", "MFG=A01", "OPTIONS=\\,\\WAL\\"),
                Acad.Insert(0x310, "BEN60", 0, "PN=BEN-60", "ENTERPRISE=BLB", "CATALOG=B01", "OPTIONS="),
                Acad.Insert(0x320, "A", 0, "TAG=x"),
                Acad.Insert(0x330, "ACM_A01_DSK-2430", 0, "PARTNUM=DSK-2430", "ENTERPRISE=ACM", "MFG=A01", "OPTIONS="),
                Acad.Insert(0x340, "ACM_A01_DSK-2430", 0, "PARTNUM=DSK-2430", "MFG=A01"));
        }

        static Database Db { get { return Acap.DocumentManager.MdiActiveDocument.Database; } }
        /// <summary>
        /// The handles are fixed in the DXF text, so 0x300 reaches the desk insert in whichever
        /// copy of the drawing is active.
        /// </summary>
        static ObjectId Id(long handle) { return Db.GetObjectId(false, new Handle(handle), 0); }

        /// <summary>
        /// Opens one open-close transaction, runs read inside it and returns read's result.
        /// </summary>
        static T Get<T>(Func<Transaction, T> read)
        {
            using (var t = Db.TransactionManager.StartOpenCloseTransaction()) return read(t);
        }

        static LayerTableRecord Layer(string name)
        {
            return Get(t =>
            {
                var table = (LayerTable)t.GetObject(Db.LayerTableId, OpenMode.ForRead);
                return table.Has(name) ? (LayerTableRecord)t.GetObject(table[name], OpenMode.ForRead) : null;
            });
        }

        /// <summary>Opens the drawing (null: a new one), then gives the typed input to what the call asks.</summary>
        static void Typing(string drawing, string input)
        {
            Acad.Run(drawing, "");
            // The input is set after the run, so the run itself leaves it for the call that
            // follows.
            StandIn.Input = new StringReader(input);
        }

        /// <summary>Runs the call, then puts PSPlaceA.ini (the active enterprise) back as it was.</summary>
        static void KeepingActiveEnterprise(Action call)
        {
            // The file's text is read before the call, so finally restores it even when an
            // assertion inside the call fails.
            string placeA = psCommon.Methods.psPlaceAPathFilename, text = File.ReadAllText(placeA);
            try { call(); }
            finally { File.WriteAllText(placeA, text); }
        }

        [Fact]
        public void PublicCommandsAreListedAtLoad()
        {
            // Each public command name must appear on its own tab-indented line in the load
            // output. The extra "\n" lets the last listed name match as well.
            foreach (var name in new[] { "cmd", "cleanmgr", "dfrgui", "mycomputer", "msinfo32", "makeTypicalsFolder", "testAttDefsPartNum", "testSsGetPsInserts" })
                Assert.Contains("\n\t" + name + "\n", Acad.StartupOutput + "\n");
            // No command may be reported as registered twice.
            Assert.DoesNotContain("DUPLICATE!", Acad.StartupOutput);
        }

        [Theory]
        [InlineData("2d", "ps2D", 2)]
        [InlineData("3d", "ps3D", 3)]
        public void CreatePsLayer(string kind, string name, short color)
        {
            // For example, "2d" builds createPs2dLayer, whose layer ps2D gets colour 2 and a
            // description that uses the upper-cased kind, "2D".
            Acad.Run(null, "createPs" + kind + "Layer\n");
            var layer = Layer(name);
            Assert.Equal(color, layer.Color.ColorIndex);
            Assert.Equal("ProjectSymbols " + kind.ToUpper() + " symbols", layer.Description);
            Assert.Equal("Continuous", Get(t => ((LinetypeTableRecord)t.GetObject(layer.LinetypeObjectId, OpenMode.ForRead)).Name));
        }

        [Theory]
        [InlineData("2d", "ps2D")]
        [InlineData("3d", "ps3D")]
        public void FreezePsLayer(string kind, string name)
        {
            Acad.Run(null, "createPs" + kind + "Layer\nfreezePs" + kind + "Layer\n");
            Assert.True(Layer(name).IsFrozen);
        }

        [Theory]
        [InlineData("2d", "ps2D")]
        [InlineData("3d", "ps3D")]
        public void ThawPsLayer(string kind, string name)
        {
            // Create, freeze and thaw run in one session, so the layer must end thawed.
            Acad.Run(null, "createPs" + kind + "Layer\nfreezePs" + kind + "Layer\nthawPs" + kind + "Layer\n");
            Assert.False(Layer(name).IsFrozen);
        }

        [Fact]
        public void LayersOnAndOffTurnThemOnAndOff()
        {
            Acad.Run(null, "createPs3dLayer\n");
            // Called directly rather than as commands, on the drawing the run left active.
            Layers.offPs3dLayer();
            Assert.True(Layer("ps3D").IsOff);
            Layers.onPs3dLayer();
            Assert.False(Layer("ps3D").IsOff);
        }

        [Fact]
        public void MakeTypicalsFolder()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "ProjectSymbols", "Typicals");
            // The folder is deleted only when it is empty, so existing typicals are kept while the
            // command still has a folder to create.
            if (Directory.Exists(folder) && !Directory.EnumerateFileSystemEntries(folder).Any()) Directory.Delete(folder);
            Acad.Run(null, "makeTypicalsFolder\n");
            Assert.True(Directory.Exists(folder));
        }

        [Fact]
        public void TestAttDefsPartNumPrintsThePartNumberTags()
        {
            // The part number tags are printed one per line, PARTNUM then PN.
            Assert.Contains("\nPARTNUM\nPN\n", Acad.Run(null, "testAttDefsPartNum\n"));
        }

        [Fact]
        public void TestSsGetPsInsertsHighlightsOnlyTheSymbols()
        {
            // Handles 300, 310 and 320 are typed as the selection, and an empty line ends it. 320
            // has attributes but is no symbol, so it is not highlighted.
            var output = Acad.Run(Drawing(), "testSsGetPsInserts\n300 310 320\n\n");
            Assert.Contains("Pick some f-ing inserts with attributes:", output);
            Assert.Equal(new[] { true, true, false }, Get(t => new[] { 0x300, 0x310, 0x320 }.Select(h => ((Entity)t.GetObject(Id(h), OpenMode.ForRead)).IsHighlighted).ToArray()));
        }

        [Theory]
        [InlineData("cmd")]
        [InlineData("cleanmgr")]
        [InlineData("dfrgui")]
        [InlineData("mycomputer")]
        [InlineData("msinfo32")]
        public void SystemProgramCommandsStartTheirProgram(string command)
        {
            // None of these Windows programs is here: the error Process.Start gives is shown and the host goes on.
            var output = Acad.Run(null, command + "\ntestAttDefsPartNum\n");
            // The error names its exception type and the command's method. The output of the
            // following testAttDefsPartNum is the evidence that later commands still run.
            Assert.Contains("Win32Exception", output);
            Assert.Contains("psAcCommon.Commands." + command, output);
            Assert.Contains("\nPARTNUM\n", output);
        }

        [Fact]
        public void PlacedSymbolsAreReadBackWithCatalogAndPrice()
        {
            Acad.Run(Drawing(), "");
            KeepingActiveEnterprise(() =>
            {
                // The desk's catalog fills the names, description and list price. Its option
                // string \,\WAL\ yields one option of four fields: code, text, group and price.
                var desk = getPsSymbolMethods.getPsSymbol(Id(0x300), null);
                Assert.Equal(new[] { "DSK-2430", "ACM", "A01", "Acme Office", "Desks", "Desk 24 x 30", "450.00" },
                    new[] { desk.partNumber, desk.enterpriseCode, desk.catalogCode, desk.enterpriseName, desk.catalogName, desk.partDescription, desk.listPrice });
                Assert.Equal(new[] { "WAL", "Walnut finish", "FINISH", "35.00" }, desk.detailedOptions);
                Assert.True(desk.isSymbol2d);
                Assert.Equal("DSK2430", desk.symbol2d);

                // A symbol of the other enterprise, without options: priced there, then the active one is back.
                var bench = getPsSymbolMethods.getPsSymbol(Id(0x310), null);
                Assert.Equal(new[] { "Beta Labs", "Lab bench 60", "980.00" }, new[] { bench.enterpriseName, bench.partDescription, bench.listPrice });
                Assert.True(bench.enterpriseCodeSet);
                Assert.Equal("ACM", psCommon.Methods.getPsActiveEnterpriseCode());
                Assert.Equal("BEN60", bench.symbol2d);
            });
        }

        [Fact]
        public void SymbolKindsAndDefaultsComeFromTheBlocks()
        {
            Acad.Run(Drawing(), "");
            // Insert 330 of the container block reads as 2D/3D, with DSK2430 as its 2D block.
            var container = getPsSymbolMethods.getPsSymbol(Id(0x330), null);
            Assert.True(container.isSymbol2d3d);
            Assert.Equal("DSK2430", container.symbol2d);
            // The defaults in the layout the cross-reference uses: 0 enterprise, 1 part number, 4 catalog.
            var defaults = Get(t => psAcCommon.Methods.getAllPsAttributeValues(t,
                (BlockTableRecord)t.GetObject(((BlockTable)t.GetObject(Db.BlockTableId, OpenMode.ForRead))["DSK2430"], OpenMode.ForRead)));
            Assert.Equal(new[] { "ACM", "DSK-2430", "A01" }, new[] { defaults[0], defaults[1], defaults[4] });
        }

        [Fact]
        public void SelectionOrAllKeepsOnlySymbolsAndShowsTheCallersPrompt()
        {
            // Typed in the order 300, 320, 310: 320 is dropped and the rest come back as 300 then
            // 310.
            Typing(Drawing(), "300 320 310\n\n");
            var picked = Selection.ssGetPsInsertsOrAll("Select ProjectSymbols to upgrade: ");
            Assert.Equal(new[] { 0x300L, 0x310L }, picked.Cast<ObjectId>().Select(i => i.Handle.Value));
            // Answering A takes every symbol insert, including both containers 330 and 340, but
            // still not 320.
            Typing(Drawing(), "A\n\n");
            var output = new StringWriter();
            // Output is captured so that the caller's prompt and its [All] option can be checked.
            StandIn.Output = output;
            Assert.Equal(new[] { 0x300L, 0x310L, 0x330L, 0x340L }, Selection.ssGetPsInsertsOrAll("Select ProjectSymbols to upgrade: ")
                .Cast<ObjectId>().Select(i => i.Handle.Value));
            Assert.Contains("Select ProjectSymbols to upgrade: [All]", output.ToString());
        }

        [Fact]
        public void SymbolDxfsAreImportedAsBlocks()
        {
            Acad.Run(null, "");
            string symbols = psCommon.Methods.getPsSyladsSymbols();
            // The 64-bit call asks for both the 2D block DSK2430 and the 3D block DSK2430_3D-3.
            dxfFiles64.getDxfFiles("2D3D", Db, "ACM", "ACM", symbols, "DSK2430", "DSK2430_3D", "DSK2430_3D-3", true);
            // Placing only 3D: no 2D symbol is asked for (the 32-bit copy of the call).
            dxfFiles.getDxfFiles("3D", Db, "ACM", "ACM", symbols, null, "CHR18_3D", "CHR18_3D-3", true);
            Get(t =>
            {
                var blocks = (BlockTable)t.GetObject(Db.BlockTableId, OpenMode.ForRead);
                foreach (var name in new[] { "DSK2430", "DSK2430_3D-3", "CHR18_3D-3" })
                {
                    var block = (BlockTableRecord)t.GetObject(blocks[name], OpenMode.ForRead);
                    // Each imported block must contain entities and carry a preview icon. CHR18
                    // must be absent because no 2D name was passed for the chair.
                    Assert.True(block.Cast<ObjectId>().Any(), name + " is empty");
                    Assert.True(block.HasPreviewIcon, name + " has no icon");
                }
                Assert.False(blocks.Has("CHR18"));
                return 0;
            });
        }

        [Fact]
        public void CatalogAndPriceLookups()
        {
            Acad.Run(null, "");
            // Under the active enterprise, CHR-18 gives its part number, catalog A02, and null as
            // the third entry.
            Assert.Equal(new[] { "CHR-18", "A02", null }, CatalogReader.CatReader("CHR-18"));
            // GetPL returns rows. Column 0 of the first five rows holds description, price and
            // three further values, and row 5 lists each option in \,\WAL\OAK\ as four fields one
            // after another.
            var price = PriceLine.GetPL("DSK-2430", "A01", "\\,\\WAL\\OAK\\");
            Assert.Equal(new[] { "Desk 24 x 30", "450.00", "80", "12", "DESK" }, price.Take(5).Select(p => p[0]));
            Assert.Equal(new[] { "WAL", "Walnut finish", "FINISH", "35.00", "OAK", "Oak finish", "FINISH", "20.00" }, price[5]);
            // An empty option string still yields the description row.
            Assert.Equal("Task chair", PriceLine.GetPL("CHR-18", "A02", "")[0][0]);
        }

        [Fact]
        public void CatalogAsksForAnEnterpriseThroughTheEnterpriseManager()
        {
            KeepingActiveEnterprise(() =>
            {
                // ActiveMfg is blanked so that no enterprise is active and CatReader has to ask
                // the enterprise manager.
                string placeA = psCommon.Methods.psPlaceAPathFilename, noneActive = File.ReadAllText(placeA).Replace("ActiveMfg=ACM", "ActiveMfg=");
                File.WriteAllText(placeA, noneActive);
                // The typed 2 makes BLB active, which the next two assertions show through the
                // lookup and the active code.
                Typing(null, "2\n");
                Assert.Equal(new[] { "BEN-60", "B01", null }, CatalogReader.CatReader("BEN-60"));
                Assert.Equal("BLB", psCommon.Methods.getPsActiveEnterpriseCode());
                // Esc at the enterprise manager ends the lookup.
                File.WriteAllText(placeA, noneActive);
                Typing(null, "*cancel*\n");
                // A cancelled enterprise choice makes CatReader return null.
                Assert.Null(CatalogReader.CatReader("BEN-60"));
            });
        }
    }
}
