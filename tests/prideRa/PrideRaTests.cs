/*
 * Checks prideRa's start-up effects and its stand-alone commands. Most tests call Acad.Run in the
 * shared host and then inspect the drawing database, system variables, overrule registrations or
 * the registry. A few start a child host through Host, writing all of its input at once and
 * collecting its output on another thread, or drive outside tools through X: xdotool to press a
 * message box's OK, and bash with 7z to build a symbol package. ViewHandlers counts prideRa's
 * handler on the system-variable event by reflection, so the tests can check it is attached
 * exactly once. Tests that change shared state (view direction, registry value, current directory,
 * the event handler) restore it in finally blocks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Path = System.IO.Path;
using Autodesk.AutoCAD.Runtime;
using Microsoft.Win32;
using prideRa;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.PrideRa
{
    /// <summary>
    /// prideRa's start (prideRaPrintCommands.Initialize, run when the host loaded the plug-ins) and its
    /// stand-alone commands. Runs that need a fresh host process (the settings read once per process)
    /// start bin/AcadHost.exe as a child.
    /// </summary>
    public class PrideRaTests
    {
        /// <summary>
        /// Fetched on every use, since each Acad.Run can change which drawing is active.
        /// </summary>
        static Database Db { get { return Acap.DocumentManager.MdiActiveDocument.Database; } }

        /// <summary>The copies of prideRa's system-variable handler attached to the application event.</summary>
        static int ViewHandlers()
        {
            // Reads the private static delegate behind the SystemVariableChanged event; null means
            // nothing is attached and counts as 0, and a handler added twice counts as 2.
            var d = (Delegate)typeof(Acap).GetField("SystemVariableChanged", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return d == null ? 0 : d.GetInvocationList().Count(h => h.Method.DeclaringType == typeof(Methods) && h.Method.Name == "appSysVarChanged");
        }

        /// <summary>Starts the host program in a child process with the given environment settings and input.</summary>
        static Process Host(string input, StringBuilder output, params string[] environment)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Acad.Bin, "AcadHost.exe") + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Acad.Work,
            };
            // environment holds name and value pairs in turn, so its length must be even, e.g.
            // ("XDG_CONFIG_HOME", config) sets one variable.
            for (int i = 0; i < environment.Length; i += 2) info.EnvironmentVariables[environment[i]] = environment[i + 1];
            var host = Process.Start(info);
            // The handler runs on another thread, hence the lock; callers should wait for the exit
            // before reading the builder.
            host.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            // Reading starts before the input is written, so the child never stalls on a full
            // output pipe.
            host.BeginOutputReadLine();
            host.StandardInput.Write(input);
            // Closing standard input leaves the host no further commands once it has run what was
            // written.
            host.StandardInput.Close();
            return host;
        }

        [Fact]
        public void StartUpReadsTheSettingsListsTheCommandsAndSwitchesTheSymbolLayersWithTheView()
        {
            // Start-up prints the command list with each name on its own tab-indented line, and
            // the list must not contain the DUPLICATE! marker.
            Assert.Contains("\n\taddSysVarAppEvent", Acad.StartupOutput);
            Assert.DoesNotContain("DUPLICATE!", Acad.StartupOutput);
            Assert.Equal("ACM", psCommon.Methods.psActiveEnterpriseCode);
            Assert.Equal(1, ViewHandlers());

            // A drawing with layer ps2D thawed and ps3D frozen (layer flag 70 = 1).
            Acad.Run(Acad.Drawing("layers.dxf", "0\nSECTION\n2\nTABLES\n0\nLAYER\n2\nps2D\n70\n0\n62\n7\n0\nLAYER\n2\nps3D\n70\n1\n62\n7\n0\nENDSEC"), "");
            // Describes both layers plus ATTMODE, e.g. "ps2D frozen ps3D ATTMODE 0" in a 3D view.
            Func<string> states = () =>
            {
                using (var t = Db.TransactionManager.StartOpenCloseTransaction())
                {
                    var lt = (LayerTable)t.GetObject(Db.LayerTableId, OpenMode.ForRead);
                    return string.Join(" ", new[] { "ps2D", "ps3D" }.Select(n => n + (((LayerTableRecord)t.GetObject(lt[n], OpenMode.ForRead)).IsFrozen ? " frozen" : "")))
                        + " ATTMODE " + Acap.GetSystemVariable("ATTMODE");
                }
            };
            try
            {
                // A non-plan view direction (1,-1,1) freezes ps2D, thaws ps3D and hides
                // attributes; setting plan view (0,0,1) in finally reverses all three, which the
                // last assertion checks.
                Acap.SetSystemVariable("VIEWDIR", new Point3d(1, -1, 1));
                Assert.Equal("ps2D frozen ps3D ATTMODE 0", states());
            }
            finally { Acap.SetSystemVariable("VIEWDIR", new Point3d(0, 0, 1)); }
            Assert.Equal("ps2D ps3D frozen ATTMODE 1", states());
        }

        static string X(string tool, string args)
        {
            // Runs the tool with the arguments, waits for it to end, and returns its trimmed
            // standard output.
            using (var p = Process.Start(new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                var text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text.Trim();
            }
        }

        [Fact]
        public void StartUpWithAnIniFileMissingShowsItsMessageThenEnds()
        {
            // No PSSymbolsActive.ini in the user's settings folder: the code shows its message box, and
            // once OK is pressed (xdotool, as a person would) it ends the program with Environment.Exit(0).
            var config = Path.Combine(Acad.Work, "emptyconfig");
            // An empty folder used as XDG_CONFIG_HOME, so the child finds no settings file.
            Directory.CreateDirectory(config);
            var output = new StringBuilder();
            string window = "";
            using (var host = Host("", output, "XDG_CONFIG_HOME", config))
            {
                // Polls every 500 ms for up to 40 s for the message window by its title, and stops
                // early if the host has exited.
                for (var end = DateTime.Now.AddSeconds(40); DateTime.Now < end && !host.HasExited && window.Length == 0; System.Threading.Thread.Sleep(500))
                    window = X("xdotool", "search --name \"File does not exists\"").Split('\n')[0];
                Assert.NotEqual("", window);
                // The message comes before the command listing, so the listing must not have
                // appeared yet.
                Assert.DoesNotContain("\taddSysVarAppEvent", output.ToString());
                System.Threading.Thread.Sleep(1000);
                // After a short wait, the window is focused and Return presses its OK button.
                X("xdotool", "windowfocus " + window);
                System.Threading.Thread.Sleep(500);
                X("xdotool", "key Return");
                bool ended = host.WaitForExit(20000);
                // A host still running after 20 s is killed, so the test fails without leaving it
                // behind.
                if (!ended) host.Kill();
                Assert.True(ended);
                Assert.Equal(0, host.ExitCode);
            }
            // No command prompt was printed, so the host ended before reading any command.
            Assert.DoesNotContain("Command:", output.ToString());
        }

        [Fact]
        public void DevCommentsSetTheRegistryFlagThatAFreshHostReadsForItsExtraOutput()
        {
            const string key = @"HKEY_CURRENT_USER\Software\LanleVel, Inc.";
            // The previous value is kept and put back afterwards; when it was absent (null), the
            // value the commands wrote stays.
            var kept = Registry.GetValue(key, "pmShowErrorMessages", null);
            try
            {
                Acad.Run(null, "turnOnDevComments\n");
                Assert.Equal("1", Registry.GetValue(key, "pmShowErrorMessages", null));
                // The flag is read once per process, so a new host shows the extraction's trace.
                var output = new StringBuilder();
                // A fresh child host reads the flag at start and has up to 60 s to finish
                // testGetDxf; its output must then hold the trace line.
                using (var host = Host("testGetDxf\n", output)) Assert.True(host.WaitForExit(60000));
                Assert.Contains("start of dxf file extracation from psm file - 01", output.ToString());
                Acad.Run(null, "turnOffDevComments\n");
                Assert.Equal("0", Registry.GetValue(key, "pmShowErrorMessages", null));
            }
            finally { if (kept != null) Registry.SetValue(key, "pmShowErrorMessages", kept); }
        }

        [Fact]
        public void SysVarEventIsAddedOnceAndRemoved()
        {
            try
            {
                // Removing first gives a known count of 0; adding twice must still leave exactly
                // one handler, and finally re-adds it for later tests.
                Acad.Run(null, "removeSysVarAppEvent\n");
                Assert.Equal(0, ViewHandlers());
                Acad.Run(null, "addSysVarAppEvent\naddSysVarAppEvent\n");
                Assert.Equal(1, ViewHandlers());
            }
            finally { Methods.addSysVarAppEvent(); }
        }
            /// <summary>
            /// GOO, OOO and SOO each toggle one overrule on Line; the first run turns all three on
            /// and the second turns grip and object off, while Overrule.Overruling stays true until
            /// SOO also turns subentity overruling off.
            /// </summary>
            [Fact]
        public void OverrulesAreSwitchedOnAndOffAndOverrulingLastsWhileOneIsOn()
        {
            var output = Acad.Run(null, "GOO\nOOO\nSOO\n");
            Assert.Contains("Grip overruling turned on.", output);
            Assert.Contains("Object overruling turned on.", output);
            Assert.Contains("Subentity overruling turned on.", output);
            // Each registration must be the one shared instance of its overrule type, and the only
            // one for Line.
            Assert.Same(GripVectorOverrule.theOverrule, Overrule.For<GripOverrule>(typeof(Line)).Single());
            Assert.Same(TestObjectOverrule.theOverrule, Overrule.For<ObjectOverrule>(typeof(Line)).Single());
            Assert.Same(TestSubentityOverrule.theOverrule, Overrule.For<SubentityOverrule>(typeof(Line)).Single());

            output = Acad.Run(null, "GOO\nOOO\n");
            Assert.Contains("Grip overruling turned off.", output);
            Assert.Contains("Object overruling turned off.", output);
            Assert.True(Overrule.Overruling);
            Assert.Empty(Overrule.For<GripOverrule>(typeof(Line)));
            Assert.Contains("Subentity overruling turned off.", Acad.Run(null, "SOO\n"));
            Assert.False(Overrule.Overruling);
        }
            [Fact]
        public void ThruViewHidesTheSymbolUnderASeeThroughCopyAndRestorePutsItBack()
        {
            // CHR holds a line, a point, an attribute definition and a nested SUB insert;
            // reference 200 sits at 50,50 turned 30 degrees.
            var dwg = Acad.Drawing("thruview.dxf", "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nCHR\n10\n0\n20\n0\n0\nLINE\n8\n0\n10\n0\n20\n0\n11\n10\n21\n0\n"
                + "0\nPOINT\n8\n0\n10\n5\n20\n5\n0\nATTDEF\n8\n0\n10\n0\n20\n1\n40\n0.5\n1\nX\n2\nTAG\n3\nTag\n0\nINSERT\n8\n0\n2\nSUB\n10\n1\n20\n1\n0\nENDBLK\n"
                + "0\nBLOCK\n2\nSUB\n10\n0\n20\n0\n0\nCIRCLE\n8\n0\n10\n0\n20\n0\n40\n1\n0\nENDBLK\n0\nENDSEC\n"
                + "0\nSECTION\n2\nENTITIES\n0\nINSERT\n5\n200\n8\n0\n2\nCHR\n10\n50\n20\n50\n50\n30\n0\nENDSEC");
            // Picks 200 and ends with Esc; the visual style must then be Realistic, compared
            // without regard to case.
            Acad.Run(dwg, "thruView\n200\n*cancel*\n");
            Assert.Equal("Realistic", Acap.GetSystemVariable("VSCURRENT").ToString(), true);
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                // Lists a block's entities as text: inserts with name, hidden flag, position and
                // rotation in whole degrees, and any other entity as its DXF name and material.
                Func<ObjectId, string> list = btr => string.Join(" ", ((BlockTableRecord)t.GetObject(btr, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => (Entity)t.GetObject(id, OpenMode.ForRead))
                    .Select(e => e is BlockReference r ? "INSERT " + r.Name + (r.Visible ? "" : " hidden") + " " + r.Position + " " + Math.Round(r.Rotation * 180 / Math.PI)
                        : e.GetRXClass().DxfName + " " + e.Material));
                var bt = (BlockTable)t.GetObject(Db.BlockTableId, OpenMode.ForRead);
                // The original is hidden, and a copy using the clone block sits at the same place
                // and rotation; the clone drops the point and the attribute definition, and its
                // nested block is cloned the same way.
                Assert.Equal("INSERT CHR hidden (50,50,0) 30 INSERT CHR-PsWoAttsAndPnts (50,50,0) 30", list(bt[BlockTableRecord.ModelSpace]));
                Assert.Equal("LINE psClear INSERT SUB-PsWoAttsAndPnts (1,1,0) 0", list(bt["CHR-PsWoAttsAndPnts"]));
                Assert.Equal("CIRCLE psClear", list(bt["SUB-PsWoAttsAndPnts"]));
                var material = (Material)t.GetObject(((DBDictionary)t.GetObject(Db.MaterialDictionaryId, OpenMode.ForRead)).GetAt("psClear"), OpenMode.ForRead);
                // The psClear material given to the cloned geometry has an opacity percentage of
                // 0.1.
                Assert.Equal(0.1, material.Opacity.Percentage);
            }
            // thruView-Restore leaves one reference in the current space, the original CHR,
            // visible again.
            Acad.Run(dwg, "thruView\n200\n*cancel*\nthruView-Restore\n");
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                var ms = (BlockTableRecord)t.GetObject(Db.CurrentSpaceId, OpenMode.ForRead);
                var only = (BlockReference)t.GetObject(ms.Cast<ObjectId>().Single(), OpenMode.ForRead);
                Assert.True(only.Visible);
                Assert.Equal("CHR", only.Name);
            }
        }
            [Fact]
        public void ThruViewCopyKeepsTheSymbolsScaleAndBasePointAndRestorePassesLockedLayers()
        {
            // CHR (base point 1,0) holds SUB at scale 3; 200 is at scale 2; a circle lies on the locked layer NOTES.
            var dwg = Acad.Drawing("thruviewscaled.dxf", "0\nSECTION\n2\nTABLES\n0\nLAYER\n2\nNOTES\n70\n4\n62\n2\n0\nENDSEC\n"
                + "0\nSECTION\n2\nBLOCKS\n0\nBLOCK\n2\nCHR\n10\n1\n20\n0\n0\nLINE\n8\n0\n10\n0\n20\n0\n11\n10\n21\n0\n"
                + "0\nINSERT\n8\n0\n2\nSUB\n10\n1\n20\n1\n41\n3\n42\n3\n43\n3\n0\nENDBLK\n"
                + "0\nBLOCK\n2\nSUB\n10\n0\n20\n0\n0\nCIRCLE\n8\n0\n10\n0\n20\n0\n40\n1\n0\nENDBLK\n0\nENDSEC\n"
                + "0\nSECTION\n2\nENTITIES\n0\nINSERT\n5\n200\n8\n0\n2\nCHR\n10\n50\n20\n50\n41\n2\n42\n2\n43\n2\n"
                + "0\nCIRCLE\n5\n201\n8\nNOTES\n10\n0\n20\n0\n40\n1\n0\nENDSEC");
            // Picks 200, whose block has base point 1,0 and a nested SUB at scale 3, and ends with
            // Esc.
            Acad.Run(dwg, "thruView\n200\n*cancel*\n");
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                var bt = (BlockTable)t.GetObject(Db.BlockTableId, OpenMode.ForRead);
                var clone = (BlockTableRecord)t.GetObject(bt["CHR-PsWoAttsAndPnts"], OpenMode.ForRead);
                // The clone keeps CHR's base point, so the copy lines up with the hidden original.
                Assert.Equal("(1,0,0)", clone.Origin.ToString());
                var copy = ((BlockTableRecord)t.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => t.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>().Single(r => r.Name == "CHR-PsWoAttsAndPnts");
                // The copy takes the reference's scale of 2, and the nested clone keeps SUB's
                // scale of 3.
                Assert.Equal("(2,2,2)", copy.ScaleFactors.ToString());
                var sub = clone.Cast<ObjectId>().Select(id => t.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>().Single();
                Assert.Equal("SUB-PsWoAttsAndPnts (3,3,3)", sub.Name + " " + sub.ScaleFactors);
            }
            // Restore must get past the circle on the locked layer NOTES (layer flag 70 = 4)
            // without an exception in the output.
            var output = Acad.Run(dwg, "thruView\n200\n*cancel*\nthruView-Restore\n");
            Assert.DoesNotContain("Exception", output);
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                var ms = (BlockTableRecord)t.GetObject(Db.CurrentSpaceId, OpenMode.ForRead);
                // The circle is skipped by the BlockReference filter; the one reference left must
                // be CHR, visible.
                var only = (BlockReference)ms.Cast<ObjectId>().Select(id => t.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>().Single();
                Assert.Equal("CHR True", only.Name + " " + only.Visible);
            }
        }
            [Fact]
        public void TestLinesWithinTakesContainedLinesAndOverlapsOfAtLeast36()
        {
            // Three walls, each a pair of lines 6 apart naming each other in their wall xdata: the second
            // line lies within the first; overlaps along the wall of 40 and of 30.
            Func<string, string, double, double, double, string> line = (handle, partner, y, x0, x1) =>
                "0\nLINE\n5\n" + handle + "\n8\n0\n10\n" + x0 + "\n20\n" + y + "\n11\n" + x1 + "\n21\n" + y + "\n1001\npsDrawWall\n1005\n" + partner;
            // Each wall's lines carry each other's handles in group 1005 of their psDrawWall
            // xdata, 6 apart in Y.
            var dwg = Acad.Drawing("walls.dxf", line("1A0", "1A1", 0, 0, 100), line("1A1", "1A0", 6, 20, 80),
                line("1B0", "1B1", 20, 0, 100), line("1B1", "1B0", 26, 60, 200), line("1C0", "1C1", 40, 0, 100), line("1C1", "1C0", 46, 70, 200));
            // Each run picks the first line of one wall; the printed True or False results are
            // read back in order.
            var output = Acad.Run(dwg, "testLinesWithin\n1A0\ntestLinesWithin\n1B0\ntestLinesWithin\n1C0\n");
            // Wall A: 20..80 lies within 0..100, True. Wall B: 60..200 overlaps 0..100 by 40,
            // True. Wall C: 70..200 overlaps it by 30, under 36, False.
            Assert.Equal("True True False", string.Join(" ", Regex.Matches(output, "True|False").Cast<Match>().Select(m => m.Value)));
        }

        [Fact]
        public void TestGetDxfExtractsTheSymbolFromItsPackage()
        {
            // The code's fixed paths (C:\\Program Files\\...\\KTKSMT3.psm, C:\Temp\) are relative under Mono:
            // they are looked up by those names in the working folder, and opened through MONO_IOMAP with /
            // for \. The shell makes both forms (managed code here would have its names mapped too).
            var work = Path.Combine(Acad.Work, "getdxf");
            Directory.CreateDirectory(work);
            var dxf = Path.Combine(work, "KWRR24243648L_3D.dxf");
            File.WriteAllText(dxf, "0\nSECTION\n2\nENTITIES\n0\nENDSEC\n0\nEOF\n");
            // The script packs the DXF into KTKSMT3.psm with 7z and copies the package both into
            // the slash-separated folder and to a file whose name holds the literal backslashes.
            File.WriteAllText(Path.Combine(work, "setup.sh"), @"set -e
7z a -t7z -bso0 -bsp0 KTKSMT3.psm KWRR24243648L_3D.dxf
d='C:/Program Files/LanleVel/ProjectSymbols/Symbols'
mkdir -p ""$d"" C:/Temp 'C:\Temp\'
cp KTKSMT3.psm ""$d/""
cp KTKSMT3.psm 'C:\\Program Files\\LanleVel\\ProjectSymbols\\Symbols\\KTKSMT3.psm'
");
            using (var shell = Process.Start(new ProcessStartInfo("bash", "setup.sh") { UseShellExecute = false, WorkingDirectory = work }))
                shell.WaitForExit();
            // The current directory is process-wide, so it is switched only for this run, letting
            // the relative names resolve inside work, and restored in finally.
            var old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = work;
            string output;
            try { output = Acad.Run(null, "testGetDxf\n"); }
            finally { Environment.CurrentDirectory = old; }
            Assert.Contains("seconds:", output);
            // The extracted file lands under work/C:/Temp and must have the same text as the
            // packed DXF.
            Assert.Equal(File.ReadAllText(dxf), File.ReadAllText(Path.Combine(work, "C:", "Temp", "KWRR24243648L_3D.dxf")));
        }

        [Fact]
        public void SelptDragsTheTextJigToThePickedPoint()
        {
            // SELPT prints the picked point, while Esc at the prompt prints no point at all.
            Assert.Contains("Point selected: (3,4,0)", Acad.Run(null, "SELPT\n3,4\n"));
            Assert.DoesNotContain("Point selected", Acad.Run(null, "SELPT\n*cancel*\n"));
        }
    }
}
