/*
 * Drives the plugin's attribute and option commands inside AutoCAD against a small DXF drawing of
 * three placed inserts, then reads attribute values, heights, scales, positions and registry
 * entries back to check the outcome. Each test builds the drawing with Drawing() and hands
 * Acad.Run the command-line input plus callbacks that fill and press the dialogs that open.
 * Afterwards it inspects the active document's database through Read, Atts and Values. Click joins
 * a fill step and a button press so that one callback can set controls and then close the form.
 * The option-copy tests share the current-user registry subkey named by OptionCopyKey.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Microsoft.Win32;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.PrideRa
{
    // 013's attribute and option commands on placed symbols: uText, tagBySelection, SetBlkAttributes,
    // optionCopy, optionCopyClearRegistry, optionView and psAttributeModifier.
    public class AttributeOptionTests
    {

        /// <summary>
        /// The three user-text attributes, all empty, are appended to every insert's list, so each
        /// symbol starts with PSUT1 to PSUT3 blank.
        /// </summary>
        static readonly string[] UserText = { "PSUT1=", "PSUT2=", "PSUT3=" };

        /// <summary>Placed symbols of enterprise ACM: desks 300 (option WAL, tags -/R1/R9) and 320 (tags -/R2/-),
        /// and chair 340, whose block has no tag attributes.</summary>
        static string Drawing()
        {
            // A plain LINE from (0,0) to (1,0) on layer 0, using DXF group codes 10/20 for the
            // start and 11/21 for the end, gives each block definition some geometry besides its
            // attribute definitions.
            const string line = "0\nLINE\n8\n0\n10\n0\n20\n0\n11\n1\n21\n0";
            // The first fragment ends the current section and opens BLOCKS, so both block
            // definitions come before the ENTITIES section that holds the inserts. DSK2430 defines
            // TAG1 to TAG3 and CHR18 does not, which is why later tests never ask 0x340 for a tag.
            return Acad.Drawing("placed.dxf",
                "0\nENDSEC\n0\nSECTION\n2\nBLOCKS",
                "0\nBLOCK\n2\nDSK2430\n10\n0\n20\n0", line, string.Join("\n", "PARTNUM ENTERPRISE MFG OPTIONS TAG1 TAG2 TAG3 PSUT1 PSUT2 PSUT3".Split(' ').Select(t => Acad.Def(t))), "0\nENDBLK",
                "0\nBLOCK\n2\nCHR18\n10\n0\n20\n0", line, string.Join("\n", "PARTNUM ENTERPRISE MFG OPTIONS PSUT1 PSUT2 PSUT3".Split(' ').Select(t => Acad.Def(t))), "0\nENDBLK",
                "0\nENDSEC\n0\nSECTION\n2\nENTITIES",
                Acad.Insert(0x300, "DSK2430", 0, new[] { "PARTNUM=DSK-2430", "ENTERPRISE=ACM", "MFG=A01", "OPTIONS=\\,\\WAL\\", "TAG1=", "TAG2=R1", "TAG3=R9" }.Concat(UserText).ToArray()),
                Acad.Insert(0x320, "DSK2430", 10, new[] { "PARTNUM=DSK-2430", "ENTERPRISE=ACM", "MFG=A01", "OPTIONS=", "TAG1=", "TAG2=R2", "TAG3=" }.Concat(UserText).ToArray()),
                Acad.Insert(0x340, "CHR18", 20, new[] { "PARTNUM=CHR-18", "ENTERPRISE=ACM", "MFG=A02", "OPTIONS=" }.Concat(UserText).ToArray()));
        }

        /// <summary>
        /// The active document is looked up on every access, so reads after Acad.Run reach the
        /// drawing that run opened rather than one captured earlier.
        /// </summary>
        static Database Db { get { return Acap.DocumentManager.MdiActiveDocument.Database; } }

        /// <summary>
        /// Finds the insert by its numeric handle without creating a missing id and opens it
        /// read-only inside an open-close transaction. The reader gets both the transaction and the
        /// insert, and nothing is committed.
        /// </summary>
        static T Read<T>(long handle, Func<Transaction, BlockReference, T> read)
        {
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
                return read(t, (BlockReference)t.GetObject(Db.GetObjectId(false, new Handle(handle), 0), OpenMode.ForRead));
        }

        static AttributeReference[] Atts(Transaction t, BlockReference b)
        {
            // Attributes come back in AttributeCollection order. Tests that index [0] read the
            // first attribute in that order.
            return b.AttributeCollection.Cast<ObjectId>().Select(i => (AttributeReference)t.GetObject(i, OpenMode.ForRead)).ToArray();
        }

        /// <summary>"TAG=value" of the insert's attributes with the given tags, in that order.</summary>
        static string Values(long handle, string tags)
        {
            // Atts is fetched again for each tag, and First throws if a tag is missing. With the
            // starting drawing, Values(0x300, "TAG2 TAG3") gives "TAG2=R1 TAG3=R9".
            return Read(handle, (t, b) => string.Join(" ", tags.Split(' ').Select(tag => tag + "=" + Atts(t, b).First(a => a.Tag == tag).TextString)));
        }

        static Action<Form> Click(string button, Action<Form> fill = null)
        {
            // The fill step runs before the named button is clicked. With no fill, the callback
            // just presses the button.
            return f => { fill?.Invoke(f); Acad.Find<Button>(f, button).PerformClick(); };
        }

        [Fact]
        public void UTextFillsTheUserTextOfThePickedSymbols()
        {
            // 1 part number, 2 Tag 3, 3 blank.
            Acad.Run(Drawing(), "uText\n300 320\n\n", Click("grphbtnApply", f =>
            {
                Acad.Find<ComboBox>(f, "cmbbxUText1").SelectedIndex = 0;
                Acad.Find<ComboBox>(f, "cmbbxUText2").SelectedIndex = 6;
                Acad.Find<ComboBox>(f, "cmbbxUText3").SelectedIndex = 9;
            }));
            // 320 has an empty TAG3, so its PSUT2 stays blank. 340 was not picked and keeps PSUT1
            // empty.
            Assert.Equal("PSUT1=DSK-2430 PSUT2=R9 PSUT3=", Values(0x300, "PSUT1 PSUT2 PSUT3"));
            Assert.Equal("PSUT1=DSK-2430 PSUT2= PSUT3=", Values(0x320, "PSUT1 PSUT2 PSUT3"));
            Assert.Equal("PSUT1=", Values(0x340, "PSUT1"));

            // Closed with X (or Help) after that run: the earlier choices are not used again.
            var output = Acad.Run(Drawing(), "uText\n320\n\n", f => f.Close());
            // No selection prompt appears, so closing the form ends the command before any symbol
            // is asked for, and 320 keeps its blank user text.
            Assert.DoesNotContain("Select ProjectSymbols to apply", output);
            Assert.Equal("PSUT1=", Values(0x320, "PSUT1"));
        }

        [Fact]
        public void TagBySelectionWritesTheCheckedTags()
        {
            var output = Acad.Run(Drawing(), "tagBySelection\n320\n\n", Click("grphbtnApply", f =>
            {
                // Only Tag 1 and Tag 2 are checked, so TAG3 must come through unchanged.
                for (int i = 1; i <= 5; i++) Acad.Find<CheckBox>(f, "chkbxTag" + i).Checked = i == 1 || i == 2;
                // The Tag 2 list holds both inserts' TAG2 values: R1 from 300 and R2 from 320.
                Assert.Equal(new object[] { "R1", "R2" }, Acad.Find<ComboBox>(f, "cmbbxTag2").Items.Cast<object>());
                Acad.Find<ComboBox>(f, "cmbbxTag1").Text = "T-9";
                Acad.Find<ComboBox>(f, "cmbbxTag2").Text = "R1";
            }));
            Assert.Contains("Select ProjectSymbols to apply the new Tag values to: ", output);
            Assert.Equal("TAG1=T-9 TAG2=R1 TAG3=", Values(0x320, "TAG1 TAG2 TAG3"));
            // 300 was not picked, so it keeps its starting tags.
            Assert.Equal("TAG1= TAG2=R1 TAG3=R9", Values(0x300, "TAG1 TAG2 TAG3"));
        }

        [Fact]
        public void TagBySelectionWithAnEmptySelectionOrNoSymbolsChangesNothing()
        {
            // The empty line answers the selection prompt with nothing, and Apply must then run
            // without an exception or any change.
            var output = Acad.Run(Drawing(), "tagBySelection\n\n", Click("grphbtnApply"));
            Assert.DoesNotContain("Exception", output);
            Assert.Equal("TAG1= TAG2=R1 TAG3=R9", Values(0x300, "TAG1 TAG2 TAG3"));
            // Without symbols its own title is on the message.
            string caption = null;
            // With no drawing passed, the form that appears is a message, and its Text is recorded
            // as the caption before it is closed.
            Acad.Run(null, "tagBySelection\n", f => { caption = f.Text; f.Close(); });
            Assert.Equal("ProjectSymbols Tag by Selection", caption);
        }

        [Fact]
        public void SetBlkAttributesDoublesTheHeightsInTheActiveDrawing()
        {
            // Another drawing than the one open at load is active: that is the one edited.
            var output = Acad.Run(Drawing(), "SetBlkAttributes\n340\n");
            Assert.Contains("Instance of block: CHR18 on Layer: 0", output);
            // Distinct collapses the heights to one value, so every attribute of CHR18 must now be
            // 2.0. Insert 300 was not picked and keeps 1.0.
            Assert.Equal(new[] { 2.0 }, Read(0x340, (t, b) => Atts(t, b).Select(a => a.Height).Distinct().ToArray()));
            Assert.Equal(1.0, Read(0x300, (t, b) => Atts(t, b)[0].Height));
        }

        /// <summary>
        /// Current-user registry subkey where optionCopy keeps its control states and which
        /// optionCopyClearRegistry empties.
        /// </summary>
        const string OptionCopyKey = "Software\\LanleVel, Inc.\\OptionCopy";

        [Fact]
        public void OptionCopyCopiesTheOptionsToTheSymbolsThatPassTheWildcardFilters()
        {
            string from = null;
            Acad.Run(Drawing(), "optionCopy\n300\n\n", Click("btnApply", f =>
            {
                // The source box is read before any change, and it shows the picked symbol's MFG
                // value together with a catalog name.
                from = Acad.Find<TextBox>(f, "txtBxCatalogCodeFrom").Text;
                // Only the PartNumber filter is checked, with "*2430" as its pattern. DSK-2430
                // matches it and CHR-18 does not, so 320 receives the options of 300 and 340 stays
                // blank.
                foreach (var c in "PartNumber CatalogCode Tag1 Tag2 Tag3 Tag4 Tag5".Split(' '))
                    Acad.Find<CheckBox>(f, "chkBx" + c + "To").Checked = c == "PartNumber";
                Acad.Find<TextBox>(f, "txtbxPartNumberTo").Text = "*2430";
                Acad.Find<RadioButton>(f, "rdBtnEntireDrawing").Checked = true;
            }));
            Assert.Equal("A01 (Desks)", from);
            Assert.Equal("OPTIONS=\\,\\WAL\\", Values(0x320, "OPTIONS"));
            Assert.Equal("OPTIONS=", Values(0x340, "OPTIONS"));
            // Checkbox states are stored as 1 or 0 under the control's name.
            using (var k = Registry.CurrentUser.OpenSubKey(OptionCopyKey))
                Assert.Equal(new object[] { 1, 0 }, new[] { k.GetValue("chkBxPartNumberTo"), k.GetValue("chkBxTag1To") });

            // A whole-value match: "2430" alone passes no part number.
            Acad.Run(Drawing(), "optionCopy\n300\n\n", Click("btnApply", f => Acad.Find<TextBox>(f, "txtbxPartNumberTo").Text = "2430"));
            Assert.Equal("OPTIONS=", Values(0x320, "OPTIONS"));
        }

        [Fact]
        public void OptionCopyClearRegistryRemovesTheSavedFilters()
        {
            // Two values are seeded so the clear command has something to remove.
            using (var k = Registry.CurrentUser.CreateSubKey(OptionCopyKey))
            {
                k.SetValue("chkBxPartNumberTo", 0);
                k.SetValue("rdBtnEntireDrawing", 0);
            }
            Acad.Run(null, "optionCopyClearRegistry\n");
            using (var k = Registry.CurrentUser.OpenSubKey(OptionCopyKey))
                Assert.Equal(new object[] { null, null }, new[] { k?.GetValue("chkBxPartNumberTo"), k?.GetValue("rdBtnEntireDrawing") });
        }

        static Action<Form> OptionViewApply(int row, string value)
        {
            // Cell 0 of the given row in the tags grid is edited before Apply. Row 2 is TAG3, as
            // the shown values below confirm.
            return Click("grphbtnApply", f => Acad.Find<DataGridView>(f, "dataGridTags").Rows[row].Cells[0].Value = value);
        }

        [Fact]
        public void OptionViewShowsTheSymbolAndAppliesTheEditedTags()
        {
            string[] shown = null;
            Acad.Run(Drawing(), "optionView\n300\n", f =>
            {
                // The four text boxes come first, then every tag row's value, then the first
                // option cell.
                shown = new[] { "txtbxEnterprise", "txtbxPartNumber", "txtbxcatalogName", "txtbxListPrice" }.Select(n => Acad.Find<TextBox>(f, n).Text)
                    .Concat(Acad.Find<DataGridView>(f, "dataGridTags").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value))
                    .Concat(new[] { (string)Acad.Find<DataGridView>(f, "dataGridOptions").Rows[0].Cells[0].Value }).ToArray();
                OptionViewApply(2, "R7")(f);
            });
            // Rows 0 to 4 are Tag 1 to Tag 5. DSK2430 defines only three tags, so the last two
            // rows are null.
            Assert.Equal(new[] { "Acme Office", "DSK-2430", "Desks", "$450.00", "", "R1", "R9", null, null, "WAL" }, shown);
            Assert.Equal("TAG1= TAG2=R1 TAG3=R7", Values(0x300, "TAG1 TAG2 TAG3"));
            // A scale that is no number is refused, and the dialog stays open to correct it.
            string text = null;
            bool open = false;
            Acad.Run(Drawing(), "optionView\n320\n", f =>
            {
                var scale = Acad.Find<TextBox>(f, "txtbxScale");
                var apply = Acad.Find<Button>(f, "grphbtnApply");
                scale.Text = "abc";
                // BeginInvoke queues the clicks until the dialog is shown. The first Apply with
                // "abc" raises the message box that the second callback reads and closes. Visible
                // is then checked before "2" is typed and applied.
                f.BeginInvoke(new Action(() => { apply.PerformClick(); open = f.Visible; scale.Text = "2"; apply.PerformClick(); }));
            }, box => { text = Acad.MessageText(box); box.Close(); });
            Assert.True(open);
            Assert.Equal("Enter a number for the rotation and the scale.", text);
            // The accepted scale of 2 becomes the insert's X scale factor.
            Assert.Equal(2.0, Read(0x320, (t, b) => b.ScaleFactors.X));
        }

        [Fact]
        public void OptionViewCarriesNoEditToTheNextSymbol()
        {
            Acad.Run(Drawing(), "optionView\n300\n", OptionViewApply(2, "R7"));
            Acad.Run(Drawing(), "optionView\n320\n", OptionViewApply(1, "R3"));
            // 320 gets R3 in row 1 (TAG2), and its TAG3 stays blank even though the run before
            // wrote R7 into row 2 for 300.
            Assert.Equal("TAG1= TAG2=R3 TAG3=", Values(0x320, "TAG1 TAG2 TAG3"));
        }

        [Fact]
        public void OptionViewMovesTheSymbolAndACancelledMoveLeavesIt()
        {
            // The first callback presses Move and the second presses Cancel. The point 50,5 typed
            // between them becomes the insert's new position.
            Acad.Run(Drawing(), "optionView\n300\n50,5\n", Click("grphbtnMove"), Click("grphbtnCancel"));
            Assert.Equal("(50,5,0)", Read(0x300, (t, b) => b.Position.ToString()));
            // Cancelling at the point prompt leaves the insert at the origin where the drawing
            // placed it.
            Acad.Run(Drawing(), "optionView\n300\n*cancel*\n", Click("grphbtnMove"), Click("grphbtnCancel"));
            Assert.Equal("(0,0,0)", Read(0x300, (t, b) => b.Position.ToString()));
        }

        static void Scroll(Form f, string handler)
        {
            // Setting TrackBar.Value from code does not raise its Scroll event, so the form's
            // private handler is called directly with a null sender and empty arguments.
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void PsAttributeModifierSizesTheSelectedKindOnEverySymbolOfThePart()
        {
            int widthShown = 0;
            // Only 320 is picked, yet both DSK2430 inserts must change. CHR18 at 340 must not
            // change.
            Acad.Run(Drawing(), "psAttributeModifier\n320\n\n", Click("btnApply", f =>
            {
                var tree = Acad.Find<TreeView>(f, "trVwPsAttributes");
                tree.SelectedNode = tree.Nodes["Tag 2"];
                // Observed pairs: height slider 6 gives height 1.5. The width slider first shows
                // 40 for factor 1, and setting it to 30 gives 0.75.
                Acad.Find<TrackBar>(f, "trckBrTextHeight").Value = 6;
                Scroll(f, "trckBrSizer_Scroll");
                var width = Acad.Find<TrackBar>(f, "trckBrTextWidthFactor");
                widthShown = width.Value;
                width.Value = 30;
                Scroll(f, "trackBar1_Scroll");
            }));
            Assert.Equal(40, widthShown);
            foreach (var h in new[] { 0x300, 0x320 })
                Assert.Equal("TAG2 1.5 0.75, TAG3 1 1", Read(h, (t, b) => string.Join(", ", Atts(t, b).Where(a => a.Tag.StartsWith("TAG2") || a.Tag == "TAG3")
                    .Select(a => a.Tag + " " + a.Height + " " + a.WidthFactor))));
            Assert.Equal(1.0, Read(0x340, (t, b) => Atts(t, b)[0].Height));
        }

        [Fact]
        public void PsAttributeModifierResetUndoesTheSliderChanges()
        {
            var output = Acad.Run(Drawing(), "psAttributeModifier\n300\n", Click("btnCancel", f =>
            {
                var tree = Acad.Find<TreeView>(f, "trVwPsAttributes");
                tree.SelectedNode = tree.Nodes["Part Number"];
                Acad.Find<TrackBar>(f, "trckBrTextHeight").Value = 8;
                Scroll(f, "trckBrSizer_Scroll");
            }));
            // Cancel undoes the slider change, which shows as "UNDO Back" in the output. 320
            // shares the part and would otherwise have been resized, yet it keeps height 1.0.
            Assert.Contains("UNDO Back", output);
            Assert.Equal(1.0, Read(0x320, (t, b) => Atts(t, b)[0].Height));
        }

        [Fact]
        public void PsAttributeModifierEndsQuietlyOnEsc()
        {
            // Escape at the selection prompt must end the command without an exception being
            // printed.
            var output = Acad.Run(Drawing(), "psAttributeModifier\n*cancel*\n");
            Assert.Contains("Select ProjectSymbol to modify", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
