/*
 * Tests the dictionaryTools commands. Each one stores Xrecords, XData, extension dictionaries or
 * file bytes in a small drawing, saves it with SAVEAS, opens the saved file and runs the matching
 * read command. Results are read from the host output or, for commands that write with
 * Debug/Trace, from text that Debugged captures. File and folder dialogs are answered by filling
 * Mono's dialog forms directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;
using Path = System.IO.Path;

namespace Tests.dictionaryTools
{
    /// <summary>Each store command runs, the drawing is saved and opened again, and its partner reads back.</summary>
    public class DictionaryToolsTests
    {
        /// <summary>Lines 1F0 (0,0 to 10,0) and 1F1 (0,5 to 10,5); the record of block DOOR has an extension
        /// dictionary with the Xrecord NOTE; with testDictionary the named-object dictionary's "test" is a
        /// dictionary rather than an Xrecord.</summary>
        static string Drawing(string name, bool testDictionary = false)
        {
            // DXF sections: block record 30 (DOOR) points to extension dictionary 40 through group
            // 360, and 40 holds NOTE, Xrecord 41 with "door note"; C is the named-object
            // dictionary, and with testDictionary its "test" entry points to dictionary 50.
            return Acad.Drawing(name,
                "0\nSECTION\n2\nTABLES\n0\nTABLE\n2\nBLOCK_RECORD\n0\nBLOCK_RECORD\n5\n30\n102\n{ACAD_XDICTIONARY\n360\n40\n102\n}\n2\nDOOR\n0\nENDTAB\n0\nENDSEC",
                "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nDOOR\n10\n0\n20\n0\n0\nLINE\n8\n0\n10\n0\n20\n0\n11\n3\n21\n0\n0\nENDBLK\n0\nENDSEC",
                "0\nSECTION\n2\nENTITIES\n0\nLINE\n5\n1F0\n8\n0\n10\n0\n20\n0\n11\n10\n21\n0\n0\nLINE\n5\n1F1\n8\n0\n10\n0\n20\n5\n11\n10\n21\n5\n0\nENDSEC",
                "0\nSECTION\n2\nOBJECTS\n0\nDICTIONARY\n5\nC" + (testDictionary ? "\n3\ntest\n350\n50" : ""),
                (testDictionary ? "0\nDICTIONARY\n5\n50\n330\nC\n" : "") + "0\nDICTIONARY\n5\n40\n330\n30\n3\nNOTE\n350\n41",
                "0\nXRECORD\n5\n41\n330\n40\n100\nAcDbXrecord\n280\n1\n1\ndoor note\n0\nENDSEC");
        }

        /// <summary>Runs the store lines on a new drawing, saves it, opens the saved drawing and runs the read lines.</summary>
        static string StoreSaveRead(string name, string store, string read, Action<Form>[] storeAnswers = null, Action<Form>[] readAnswers = null)
        {
            // The saved copy goes into the work folder under the test's name, so tests never share
            // a file.
            var saved = Path.Combine(Acad.Work, name + "-saved.dxf");
            // SAVEAS and the path are typed after the store lines; an empty answer array is passed
            // when none is given.
            var output = Acad.Run(Drawing(name + ".dxf"), store + "SAVEAS\n" + saved + "\n", storeAnswers ?? new Action<Form>[0]);
            // Checks the save itself, so a failed save does not surface later as a confusing read
            // failure.
            Assert.Contains("Saved " + saved, output);
            return Acad.Run(saved, read, readAnswers ?? new Action<Form>[0]);
        }

        /// <summary>What the code wrote to the debug output while the action ran.</summary>
        static string Debugged(Action run)
        {
            // Debug and Trace writes both reach Trace.Listeners, so one listener collects them.
            var text = new StringWriter();
            var listener = new TextWriterTraceListener(text);
            Trace.Listeners.Add(listener);
            // Flush before reading the text; the listener is removed in finally, so later tests
            // are not captured.
            try { run(); listener.Flush(); return text.ToString(); }
            finally { Trace.Listeners.Remove(listener); }
        }

        /// <summary>
        /// Looks up a handle in the active drawing; false means a missing handle is not created.
        /// </summary>
        static ObjectId Id(long handle) { return Acap.DocumentManager.MdiActiveDocument.Database.GetObjectId(false, new Handle(handle), 0); }

        /// <summary>Types the path into the file dialog's name box and clicks Open.</summary>
        static Action<Form> OpenFile(string path)
        {
            return f =>
            {
                // In Mono's file dialog the editable drop-down combo is the file name box.
                f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            };
        }

        /// <summary>Gives the folder dialog its folder and closes it with OK.</summary>
        static Action<Form> PickFolder(string folder)
        {
            return f =>
            {
                // Mono's folder dialog form keeps its FolderBrowserDialog in the private field
                // owner; setting SelectedPath there and then DialogResult OK closes the modal form
                // with that folder.
                var dialog = (FolderBrowserDialog)f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                dialog.SelectedPath = folder;
                f.DialogResult = DialogResult.OK;
            };
        }

        static string SampleFile(string name, int length)
        {
            var path = Path.Combine(Acad.Work, name);
            // Each byte is i*7 cut to 8 bits, so the values vary along the file; for example, i=37
            // gives 259, which is stored as 3.
            File.WriteAllBytes(path, Enumerable.Range(0, length).Select(i => (byte)(i * 7)).ToArray());
            return path;
        }

        [Fact]
        public void XrecordStringIsReadBackAndListed()
        {
            // The second store overwrites "first", so only "hello world" is read back;
            // listDictionaries lists the test entry.
            var output = StoreSaveRead("xstring", "setXrecordStringTest\nfirst\nsetXrecordStringTest\nhello world\n", "getXrecordStringTest\nlistDictionaries\n");
            Assert.Contains("Command: hello world", output);
            Assert.Contains("Command: test\n", output);
        }

        [Fact]
        public void XrecordIntegerIsReadBack()
        {
            Assert.Contains("Command: 42", StoreSaveRead("xinteger", "setXrecordIntegerTest\n42\n", "getXrecordIntegerTest\n"));
        }

        [Fact]
        public void GetXrecordTestsLeaveATestEntryThatIsNoXrecordAlone()
        {
            // Here "test" is a dictionary and not an Xrecord, and the get commands must pass over
            // it without an exception.
            var output = Acad.Run(Drawing("testdict.dxf", true), "getXrecordStringTest\ngetXrecordIntegerTest\nlistDictionaries\n");
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("Command: test\n", output);
        }

        [Fact]
        public void XDataIsAddedAppendedAndReadBack()
        {
            string output = null;
            // XData is added and then appended on 1F0; 1F0 is read by app and in full, and 1F1,
            // which has none, is read last.
            var debug = Debugged(() => output = StoreSaveRead("xdata", "AddSelXData\n1F0\nAppendSelXData\n1F0\n", "GetSelXData\n1F0\nGetSelAllXData\n1F0\nGetSelXData\n1F1\n"));
            Assert.DoesNotContain("Exception", output);
            // Each typed value line appears exactly twice in the debug text, once from each read
            // of 1F0; the limits -32768 and 2147483647 check that the 16- and 32-bit integers
            // survive the save.
            foreach (var line in new[] { "1001\tAppName", "1003\tRoads", "1013\t(-3,-3,0)", "1041\t2", "1070\t-32768", "1071\t2147483647", "1000\tText2" })
                Assert.Equal(2, Regex.Matches(debug, Regex.Escape(line + "\n")).Count);
            // Comes from the read of 1F1.
            Assert.Contains("NO XData under that AppName.", debug);
        }

        [Fact]
        public void LinkedChildIsZoomedToFromItsParent()
        {
            // The zoom changes both view variables, so they are restored in finally for later
            // tests.
            var center = StandIn.GetVar("VIEWCTR"); var size = StandIn.GetVar("VIEWSIZE");
            try
            {
                // 1F0 is linked as parent of 1F1, and ShowChildOfSelected on 1F0 zooms to the
                // child.
                StoreSaveRead("link", "LinkParentChild\n1F0\n1F1\n", "ShowChildOfSelected\n1F0\n");
                // The child line runs from 0,5 to 10,5, so its midpoint gives the view center
                // 5,5,0.
                Assert.Equal(new Point3d(5, 5, 0), StandIn.GetVar("VIEWCTR"));
            }
            finally { StandIn.SetVar("VIEWCTR", center); StandIn.SetVar("VIEWSIZE", size); }
        }

        [Fact]
        public void FileStoredInXDataIsSavedBackOut()
        {
            var sample = SampleFile("sample.bin", 300);
            var folder = Path.Combine(Acad.Work, "fromXData");
            Directory.CreateDirectory(folder);
            // The file dialog answers AddFileToSelected; the folder dialog answers
            // SaveFileFromSelected after the reopen.
            StoreSaveRead("xfile", "AddFileToSelected\n1F0\n", "SaveFileFromSelected\n1F0\n", new[] { OpenFile(sample) }, new[] { PickFolder(folder) });
            // The file comes out under its original name, with the same bytes.
            Assert.Equal(File.ReadAllBytes(sample), File.ReadAllBytes(Path.Combine(folder, "sample.bin")));
            // ShowFileFromSelected writes the same file to the cache folder (the temporary folder under Mono) to open it.
            File.Delete(Path.Combine(Path.GetTempPath(), "sample.bin"));
            Acad.Run(Acad.Work + "/xfile-saved.dxf", "ShowFileFromSelected\n1F0\n");
            Assert.Equal(File.ReadAllBytes(sample), File.ReadAllBytes(Path.Combine(Path.GetTempPath(), "sample.bin")));
        }

        [Fact]
        public void FileTooLargeForXDataIsRefused()
        {
            // 16001 bytes is larger than the command accepts for XData.
            var large = SampleFile("large.bin", 16001);
            // The second answer closes the form that opens after the file is picked.
            Acad.Run(Drawing("large.dxf"), "AddFileToSelected\n", OpenFile(large), f => f.Close());
            // Nothing is stored under the file application on 1F0.
            Assert.Null(global::dictionaryTools.Methods.GetXData(Id(0x1F0), "file"));
        }

        [Fact]
        public void ExtensionDictionariesAreReadBack()
        {
            // An extension dictionary goes on 1F1, two dictionary stores go on 1F0 and one goes on
            // the named-object dictionary; the reads then dump each of them.
            string debug = Debugged(() => StoreSaveRead("xdict", "AddExtDictionaryToSel\n1F1\nAddDictionaryToSel\n1F0\nAddDictionaryToSel\n1F0\nAddExtDictionaryToNOD\n",
                "GetExtDictionarySel\n1F1\nGetExtDictionarySel\n1F0\nGetExtDictionaryNOD\nSeeExtDictionary\n"));
            // Entries print after "->" and nest by five spaces; the dump ends with DOOR's own
            // dictionary and its NOTE from Drawing.
            Assert.Contains("->AU2009_Store\n     Autodesk.AutoCAD.DatabaseServices.ResultBuffer\ttesting\n"
                + "->AU2009_Store\n     ->AU2009_XRecord\n          Autodesk.AutoCAD.DatabaseServices.ResultBuffer\tcool\n"
                + "->AU2009_Store\n     Autodesk.AutoCAD.DatabaseServices.ResultBuffer\ttesting5\n"
                + "DOOR\t has 1\n\tNOTE\t", debug);
        }

        [Fact]
        public void FileStoredInTheExtensionDictionaryIsReadBack()
        {
            var sample = SampleFile("extsample.bin", 400);
            // The file dialog answers the store; the read lists the stored entry named file.
            string debug = Debugged(() => StoreSaveRead("xdictfile", "AddExtDictionaryBinaryToSel\n1F1\n", "GetExtDictionarySel\n1F1\n", new[] { OpenFile(sample) }));
            Assert.Contains("->file\n     Autodesk.AutoCAD.DatabaseServices.ResultBuffer\tfile\n", debug);
            // ShowExtDictionaryFileSel writes the file to the cache folder (the temporary folder under Mono) to open it.
            File.Delete(Path.Combine(Path.GetTempPath(), "extsample.bin"));
            Acad.Run(Acad.Work + "/xdictfile-saved.dxf", "ShowExtDictionaryFileSel\n1F1\n");
            Assert.Equal(File.ReadAllBytes(sample), File.ReadAllBytes(Path.Combine(Path.GetTempPath(), "extsample.bin")));
        }
    }
}
