/*
 * Exercises the wall commands on DXF drawings built from LINE entities that carry psDrawWall
 * XData: a type string, an optional 1005 partner handle and a 1040 height. Each test runs a
 * command with scripted command-line input and, where a dialog opens, callbacks that fill and
 * apply it. Lines() then snapshots every model-space line as rounded endpoints followed by its
 * XData values, keyed by handle, and the assertions compare those strings. LDrawing, TDrawing and
 * ClosedLDrawing lay out known corner geometry for the trim commands, and Walls mixes segments, an
 * end cap and a circle for the query commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.PrideRa
{
    /// <summary>The 013 wall commands: psDrawWalls, psDemountableWall, the psWallTrim* joins, heights, widths and finders.</summary>
    public class WallTests
    {
        /// <summary>
        /// The value is 3 × sin 45° = 3 × 0.70710678 ≈ 2.1213: the x and y offset of each face of
        /// the diagonal wall 104/105 from its centre line.
        /// </summary>
        const double R = 2.1213203435596424; // half of a 6-wide wall across a 45° run

        static string Line(string h, double x1, double y1, double x2, double y2, string title = null, string partner = null, double height = 96)
        {
            // Group code 5 sets the handle and 8 the layer. The R format with the invariant
            // culture writes each double exactly, with a point as the decimal separator.
            var s = string.Format(CultureInfo.InvariantCulture, "0\nLINE\n5\n{0}\n8\n0\n10\n{1:R}\n20\n{2:R}\n11\n{3:R}\n21\n{4:R}", h, x1, y1, x2, y2);
            if (title != null)
                s += "\n1001\npsDrawWall\n1000\n" + title + (partner != null ? "\n1005\n" + partner : "") + "\n1040\n" + height.ToString(CultureInfo.InvariantCulture);
            return s;
        }

        /// <summary>A wall: two wall-segment lines pointing at each other.</summary>
        static string[] Wall(string h1, string h2, double[] a, double[] b, double height = 96)
        {
            // Each line of the pair names the other as its partner, and both share the same
            // height.
            return new[] { Line(h1, a[0], a[1], a[2], a[3], "wallSegment", h2, height), Line(h2, b[0], b[1], b[2], b[3], "wallSegment", h1, height) };
        }

        static double[] P(params double[] v) { return v; }

        /// <summary>Walls 100/101 (faces y=0 and y=6, x 10..100) and 102/103 (faces x=0 and x=6, y 10..100): an open L corner.</summary>
        static string LDrawing(string name)
        {
            // The horizontal faces start at x=10 and the vertical faces at y=10, leaving the 0..6
            // corner square open for the trim to close.
            return Acad.Drawing(name, Wall("100", "101", P(10, 0, 100, 0), P(10, 6, 100, 6)).Concat(Wall("102", "103", P(0, 10, 0, 100), P(6, 10, 6, 100))).ToArray());
        }

        /// <summary>Through wall 100/101 (y=0 and y=6, x -50..50) and wall 102/103 (x=0 and x=6, y -50..-10) below it, 102 drawn towards it and 103 away.</summary>
        static string TDrawing(string name)
        {
            // The stem ends at y=-10, 10 units short of the through wall's face at y=0. 102 and
            // 103 run in opposite directions, so the trim must move the end of one and the start
            // of the other.
            return Acad.Drawing(name, Wall("100", "101", P(-50, 0, 50, 0), P(-50, 6, 50, 6)).Concat(Wall("102", "103", P(0, -50, 0, -10), P(6, -10, 6, -50))).ToArray());
        }

        /// <summary>Wall 100/101 (y 0 and 6, x 10..100), wall 102/103 below (x 0 and 6, y -100..-10) and 104/105 above (y 16..100).</summary>
        static string ClosedLDrawing(string name)
        {
            // 102/103 stop at y=-10 and 104/105 start at y=16, leaving gaps on both sides of the
            // horizontal wall's end.
            return Acad.Drawing(name, Wall("100", "101", P(10, 0, 100, 0), P(10, 6, 100, 6)).Concat(Wall("102", "103", P(0, -100, 0, -10), P(6, -100, 6, -10)))
                .Concat(Wall("104", "105", P(0, 16, 0, 100), P(6, 16, 6, 100))).ToArray());
        }

        /// <summary>The lines of model space by handle: "x1,y1 x2,y2" rounded, then the XData values after the app name.</summary>
        static Dictionary<string, string> Lines()
        {
            var result = new Dictionary<string, string>();
            var db = Acap.DocumentManager.MdiActiveDocument.Database;
            using (var t = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)t.GetObject(((BlockTable)t.GetObject(db.BlockTableId, OpenMode.ForRead))[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                foreach (ObjectId id in ms)
                {
                    // Points, circles and other non-line entities are skipped.
                    var l = t.GetObject(id, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Line;
                    if (l == null) continue;
                    var s = Pt(l.StartPoint) + " " + Pt(l.EndPoint);
                    // Skip(1) drops the registered application name. Values are printed
                    // invariantly, so a height of 96.0 appears as "96".
                    if (l.XData != null) s += " " + string.Join(" ", l.XData.AsArray().Skip(1).Select(v => Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
                    // Keys are the hexadecimal handle strings, for example "100".
                    result[l.Handle.ToString()] = s;
                }
                t.Commit();
            }
            return result;
        }

        static string Pt(Point3d p)
        {
            // Rounds to four decimals, so -1.242640… prints as -1.2426.
            return Math.Round(p.X, 4).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(p.Y, 4).ToString(CultureInfo.InvariantCulture);
        }

        static T Field<T>(Form f, string name)
        {
            // Reads a control from an instance field of the form by reflection, public or not.
            return (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(f);
        }

        /// <summary>Fills the WallForm: width 6, height 100, centre justification, both end caps, break as given; Apply.</summary>
        static Action<Form> WallForm(bool breakAtIntersections)
        {
            return f =>
            {
                Acad.Find<ComboBox>(f, "cmbbxWidth").Text = "6";
                Acad.Find<ComboBox>(f, "cmbbxHeight").Text = "100";
                Acad.Find<RadioButton>(f, "rdBtnJustifyCenter").Checked = true;
                Acad.Find<RadioButton>(f, "rdBtnEndCapBoth").Checked = true;
                Acad.Find<CheckBox>(f, "chkbxBreak").Checked = breakAtIntersections;
                Acad.Find<Button>(f, "btnApply").PerformClick();
            };
        }

        [Fact]
        public void DrawWallsDrawsTheTwoLinesAndTheEndCaps()
        {
            // With centre justification and width 6, the run from 0,0 to 100,0 gives faces at y=3
            // and y=-3. Those two faces plus the two end caps make four lines.
            Acad.Run(Acad.Drawing("draw.dxf"), "psDrawWalls\n0,0\n100,0\n\n", WallForm(false));
            var lines = Lines().Values.OrderBy(v => v).ToList();
            Assert.Equal(4, lines.Count);
            var walls = lines.Where(v => v.Contains("wallSegment")).ToList();
            Assert.Equal(2, walls.Count);
            Assert.Contains(walls, v => v.StartsWith("0,3 100,3 wallSegment") && v.EndsWith(" 100"));
            Assert.Contains(walls, v => v.StartsWith("0,-3 100,-3 wallSegment") && v.EndsWith(" 100"));
            var handles = Lines().Where(p => p.Value.Contains("wallSegment")).Select(p => p.Key).ToList();
            // Each face's XData names the other face's handle as partner.
            Assert.Contains(" wallSegment " + handles[1] + " ", Lines()[handles[0]]); // each points at the other
            Assert.Equal(2, lines.Count(v => v.Contains("endCap 100")));
            // A closed run whose first and last segments lie in line, and a run ended with RightEnd.
            var output = Acad.Run(Acad.Drawing("closed.dxf"), "psDrawWalls\n50,0\n100,0\n100,100\n0,100\n0,0\nCLose\n", WallForm(false));
            Assert.DoesNotContain("Exception", output);
            Assert.Contains(Lines().Values, v => v.StartsWith("-3,-3 50,-3 wallSegment"));
            output = Acad.Run(Acad.Drawing("rightend.dxf"), "psDrawWalls\n0,0\n100,0\n100,100\nRightEnd\n150,150\n150,200\n\n", WallForm(false));
            Assert.DoesNotContain("Exception", output);
            Assert.Contains(Lines().Values, v => v.StartsWith("103,147 150,147 wallSegment"));
        }

        [Fact]
        public void DrawWallsTakesThePointOfTheDistanceAndAngleFormTypedTransparently()
        {
            // The transparent 'distanceInput opens a second form. Distance 100 at 90° is passed
            // back as the relative polar point "@100<90", giving a vertical run from 0,0 to 0,100.
            var output = Acad.Run(Acad.Drawing("transparent.dxf"), "psDrawWalls\n0,0\n'distanceInput\n\n", WallForm(false), f =>
            {
                Acad.Find<ComboBox>(f, "cmbDistance").Text = "100";
                Acad.Find<ComboBox>(f, "cmbAngle").Text = "90";
                Acad.Find<Button>(f, "btnOK").PerformClick();
            });
            Assert.Contains("\"@100<90\"", output);
            // Ordinal ordering puts "-3,…" before "3,…", so the two faces at x=-3 and x=3 are
            // compared in a fixed order.
            var walls = Lines().Values.Where(v => v.Contains("wallSegment")).OrderBy(v => v, StringComparer.Ordinal).ToList();
            Assert.Equal(new[] { "-3,0 -3,100", "3,0 3,100" }, walls.Select(v => v.Substring(0, v.IndexOf(" wall"))));
        }

        [Fact]
        public void DrawWallsOffersTheLastSettingsAgain()
        {
            Acad.Run(Acad.Drawing("again1.dxf"), "psDrawWalls\n0,0\n100,0\n\n", WallForm(true));
            // With no justification saved (its default is 4, out of range), the end caps still come back.
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\LanleVel, Inc.\psDrawWall", true))
                key.DeleteValue("rdBtnJustify", false);
            bool breakBack = false, bothBack = false;
            // The form is only inspected and then cancelled, so this run draws nothing.
            Acad.Run(Acad.Drawing("again2.dxf"), "psDrawWalls\n", f =>
            {
                breakBack = Acad.Find<CheckBox>(f, "chkbxBreak").Checked;
                bothBack = Acad.Find<RadioButton>(f, "rdBtnEndCapBoth").Checked;
                Acad.Find<Button>(f, "btnCancel").PerformClick();
            });
            Assert.True(breakBack, "break at intersections");
            Assert.True(bothBack, "both end caps");
        }

        [Fact]
        public void DrawWallsFromAWallBreaksItAndKeepsItsHeight()
        {
            // A point lies on each wall where the new one starts and ends.
            Acad.Run(Acad.Drawing("break.dxf", Wall("100", "101", P(-50, 0, 50, 0), P(-50, 6, 50, 6), 120).Concat(Wall("102", "103", P(-50, -50, 50, -50), P(-50, -56, 50, -56)))
                .Concat(new[] { "0\nPOINT\n5\n1FE\n8\n0\n10\n0\n20\n0", "0\nPOINT\n5\n1FF\n8\n0\n10\n0\n20\n-50" }).ToArray()),
                "psDrawWalls\n0,0\n0,-50\n\n", WallForm(true));
            var lines = Lines();
            // The new wall is 6 wide and centred on x=0, so 100 is cut at x=-3. The piece beyond
            // x=3 is a new line that keeps partner 101 and height 120.
            Assert.Equal("-50,0 -3,0 wallSegment 101 120", lines["100"]);
            Assert.Contains("3,0 50,0 wallSegment 101 120", lines.Values);
            Assert.Equal("-50,-50 -3,-50 wallSegment 103 96", lines["102"]);
        }

        [Fact]
        public void DemountableWallDrawsPanelsCentredOnTheRun()
        {
            // The inputs 30 and 3 are followed by the run from 0,0 to 130,0. The faces sit at
            // ±1.5, half of 3.
            var output = Acad.Run(Acad.Drawing("demountable.dxf"), "psDemountableWall\n30\n3\n0,0\n130,0\n\n");
            Assert.Contains("Select a wall point:", output);
            var lines = Lines().Values.ToList();
            Assert.Equal(9, lines.Count);
            Assert.True(lines.All(v => v.EndsWith(" panel")));
            Assert.Contains("0,1.5 130,1.5 panel", lines);
            Assert.Contains("0,-1.5 130,-1.5 panel", lines);
            // Four 30-unit spans cover 120 of the 130-unit run, and the remaining 10 is split
            // evenly, so the cross lines fall at 5, 35, 65, 95 and 125.
            foreach (var x in new[] { "5", "35", "65", "95", "125" })
                Assert.Contains(lines, v => v.StartsWith(x + ",1.5 " + x + ","));
        }

        [Fact]
        public void WallTrimLJoinsTheCorner()
        {
            // The empty line ends the selection of the four lines, and 20,20 answers the point
            // prompt that follows.
            Acad.Run(LDrawing("trimL.dxf"), "psWallTrimL\n100 101 102 103\n\n20,20\n");
            var lines = Lines();
            // The outer faces 100 and 102 are extended to meet at 0,0, and the inner faces 101 and
            // 103 at 6,6. The first nine characters hold both endpoints.
            Assert.Equal("0,0 100,0", lines["100"].Substring(0, 9));
            Assert.Equal("6,6 100,6", lines["101"].Substring(0, 9));
            Assert.Equal("0,0 0,100", lines["102"].Substring(0, 9));
            Assert.Equal("6,6 6,100", lines["103"].Substring(0, 9));
        }

        [Fact]
        public void WallTrimXOpensTheCrossing()
        {
            Acad.Run(Acad.Drawing("trimX.dxf", Wall("100", "101", P(-50, 0, 50, 0), P(-50, 6, 50, 6)).Concat(Wall("102", "103", P(0, -50, 0, 50), P(6, -50, 6, 50))).ToArray()),
                "psWallTrimX\n100 101 102 103\n\n");
            var lines = Lines().Values.Select(v => v.Split(' ')[0] + " " + v.Split(' ')[1]).ToList();
            // Each face is cut at the crossing square 0..6, so the four lines become eight pieces.
            // For example, 100 becomes -50,0 0,0 and a new 6,0 50,0.
            Assert.Equal(new[] { "-50,0 0,0", "-50,6 0,6", "0,-50 0,0", "0,6 0,50", "6,-50 6,0", "6,0 50,0", "6,6 50,6", "6,6 6,50" }, lines.OrderBy(v => v, StringComparer.Ordinal));
        }

        [Theory]
        [InlineData("psWallTrimClosedT", "-50,0 50,0 ")]
        [InlineData("psWallTrimOpenT", "-50,0 0,0 ")]
        public void WallTrimTTakesTheWallToTheFaceAndTheOpenOneOpensIt(string command, string face)
        {
            Acad.Run(TDrawing(command + ".dxf"), command + "\n102 103 100\n\n");
            var lines = Lines();
            Assert.StartsWith(face, lines["100"]);
            Assert.Equal(command == "psWallTrimOpenT", lines.Values.Contains("6,0 50,0 wallSegment 101 96"));
            // The open T cuts 100 at the stem's width and adds the piece from 6,0 to 50,0, giving
            // five lines. The closed T leaves 100 whole, with four lines.
            Assert.Equal(command == "psWallTrimOpenT" ? 5 : 4, lines.Count);
            // Both stem lines reach y=0 while keeping their direction: 102's end moves and 103's
            // start moves.
            Assert.StartsWith("0,-50 0,0 ", lines["102"]);
            Assert.StartsWith("6,0 6,-50 ", lines["103"]);
        }

        [Fact]
        public void WallTrimYJoinsTheThirdWallToTheCorner()
        {
            Acad.Run(Acad.Drawing("trimY.dxf", Wall("100", "101", P(-100, -3, -10, -3), P(-100, 3, -10, 3)).Concat(Wall("102", "103", P(-3, -100, -3, -10), P(3, -100, 3, -10)))
                .Concat(Wall("104", "105", P(10 - R, 10 + R, 100 - R, 100 + R), P(10 + R, 10 - R, 100 + R, 100 - R))).ToArray()),
                "psWallTrimY\n100 101 102 103 104 105\n\n-20,-20\n");
            var lines = Lines();
            // The outer faces 100 and 102 meet at -3,-3.
            Assert.StartsWith("-100,-3 -3,-3 ", lines["100"]);
            // Face 104 runs along y = x + 2R, that is y = x + 4.2426. At y=3 this gives x = 3 −
            // 4.2426 = −1.2426, so 101 and 104 meet there. 103 and 105 meet by the mirrored
            // calculation at y=-1.2426.
            Assert.StartsWith("-100,3 -1.2426,3 ", lines["101"]);
            Assert.StartsWith("-3,-100 -3,-3 ", lines["102"]);
            Assert.StartsWith("3,-100 3,-1.2426 ", lines["103"]);
            Assert.StartsWith("-1.2426,3 ", lines["104"]);
            Assert.StartsWith("3,-1.2426 ", lines["105"]);
        }

        [Fact]
        public void WallTrimClosedLJoinsTheCornerAndClosesTheOtherWall()
        {
            Acad.Run(ClosedLDrawing("closedL.dxf"), "psWallTrimClosedL\n100 101 102 103 104 105\n\n20,-20\n");
            var lines = Lines();
            // The horizontal wall's faces are taken across to the vertical wall, with 100 stopping
            // at 6,0 and 101 running on to 0,6.
            Assert.StartsWith("6,0 100,0 ", lines["100"]);
            Assert.StartsWith("0,6 100,6 ", lines["101"]);
            // The gaps at y=-10 and y=16 are closed: 102 and 104 meet at 0,6, 103 ends at 6,0 and
            // 105 starts at 6,6.
            Assert.StartsWith("0,-100 0,6 ", lines["102"]);
            Assert.StartsWith("6,-100 6,0 ", lines["103"]);
            Assert.StartsWith("0,6 0,100 ", lines["104"]);
            Assert.StartsWith("6,6 6,100 ", lines["105"]);
        }

        [Fact]
        public void WallTrimClosedLCancelledAtThePointChangesNothing()
        {
            Acad.Run(ClosedLDrawing("closedL1.dxf"), "psWallTrimClosedL\n100 101 102 103 104 105\n\n20,-20\n");
            // Lines() reads the active drawing, which is closedL2 from the cancelled run. Its
            // lines must still be where ClosedLDrawing put them.
            Acad.Run(ClosedLDrawing("closedL2.dxf"), "psWallTrimClosedL\n100 101 102 103 104 105\n\n*cancel*\n");
            var lines = Lines();
            Assert.StartsWith("10,0 100,0 ", lines["100"]);
            Assert.StartsWith("0,16 0,100 ", lines["104"]);
        }

        [Fact]
        public void WallTrimAsksAgainUntilTheWallLinesAreThere()
        {
            var output = Acad.Run(LDrawing("trimWrong.dxf"), "psWallTrimL\n100 101 102\n\n*cancel*\n");
            // After three lines the command reports the shortfall and asks again, and *cancel* at
            // that prompt leaves the drawing unchanged.
            Assert.Contains("This command needs you to select 4 wall lines and you selected 3.", output);
            Assert.StartsWith("10,0 100,0 ", Lines()["100"]);
        }

        [Fact]
        public void ChangeWallHeightSetsBothLinesAndKeepsAJambsDoorHeight()
        {
            var drawing = Acad.Drawing("height.dxf",
                Line("100", 0, 0, 100, 0, "wallOpeningJamb", "101", 96) + "\n1040\n80",
                Line("101", 0, 6, 100, 6, "wallSegment", "100", 96));
            string offered = null;
            Acad.Run(drawing, "psChangeWallHeight\n100\n", f =>
            {
                var box = Acad.Find<ComboBox>(f, "cmbbxHeight");
                offered = box.Text;
                box.Text = "110";
                Field<Button>(f, "btnApply").PerformClick();
            });
            // The form offers the picked line's current height, formatted with four decimals.
            Assert.Equal("96.0000", offered);
            var lines = Lines();
            // Both partners take 110, and the jamb keeps 80 after its new height.
            Assert.Equal("0,0 100,0 wallOpeningJamb 101 110 80", lines["100"]);
            Assert.Equal("0,6 100,6 wallSegment 100 110", lines["101"]);
        }

        [Fact]
        public void MatchWallLinesMakesTwoLinesAWall()
        {
            // The two lines start with no XData. Matching gives both of them the wallSegment type,
            // the other line's handle and the height typed into the form.
            Acad.Run(Acad.Drawing("match.dxf", Line("100", 0, 0, 100, 0), Line("101", 0, 6, 100, 6)), "psMatchWallLines\n100\n101\n", f =>
            {
                Acad.Find<ComboBox>(f, "cmbbxHeight").Text = "108";
                Field<Button>(f, "btnApply").PerformClick();
            });
            var lines = Lines();
            Assert.Equal("0,0 100,0 wallSegment 101 108", lines["100"]);
            Assert.Equal("0,6 100,6 wallSegment 100 108", lines["101"]);
        }

        static string Walls(string name)
        {
            // 100/101 form a pair, 102 is an end cap with no partner, 103 is a segment with height
            // 120 whose partner handle names no line, and 110 is a circle.
            return Acad.Drawing(name, Wall("100", "101", P(0, 0, 100, 0), P(0, 6, 100, 6)).Concat(new[] {
                Line("102", 0, 0, 0, 6, "endCap", null, 96), Line("103", 200, 0, 300, 0, "wallSegment", "104", 120),
                "0\nCIRCLE\n5\n110\n8\n0\n10\n50\n20\n50\n40\n5" }).ToArray());
        }

        [Fact]
        public void GetWallHeightPrintsTheHeight()
        {
            // The first run prints 101's height. The second picks the circle, which has no height
            // to report.
            var output = Acad.Run(Walls("getHeight.dxf"), "psGetWallHeight\n101\npsGetWallHeight\n110\n");
            Assert.Contains("Select wall line: \t96.0000", output);
            Assert.Contains("Wall height not found.", output);
        }

        [Fact]
        public void GetWallWidthShowsTheWidth()
        {
            // The width 6 is the distance between faces y=0 and y=6.
            Assert.Contains("Wall width: 6.0000", Acad.Run(Walls("getWidth.dxf"), "psGetWallWidth\n100\n"));
        }

        [Fact]
        public void GetWallWidthOnEscStopsQuietly()
        {
            var output = Acad.Run(Walls("getWidth2.dxf"), "psGetWallWidth\n*cancel*\n");
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void ListWallHeightsListsEachHeightOnce()
        {
            var output = Acad.Run(Walls("list.dxf"), "psListWallHeights\n");
            Assert.Contains("Wall heights set in this drawing:", output);
            Assert.Equal(1, output.Split(new[] { "\t96.0000" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("\t120.0000", output);
        }

        [Fact]
        public void FindOtherWallLineHighlightsThePair()
        {
            // Picking either line of a pair highlights both.
            Assert.Contains("Wall lines 101 and 100 are highlighted.", Acad.Run(Walls("find.dxf"), "psFindOtherWallLine\n101\n"));
        }

        [Fact]
        public void FindOtherWallLineOnACircleAsksForTheOtherLine()
        {
            string title = null;
            // A circle has no partner, so an error form opens and nothing is highlighted.
            var output = Acad.Run(Walls("find2.dxf"), "psFindOtherWallLine\n110\n", f => { title = f.Text; f.Close(); });
            Assert.Equal("Error", title);
            Assert.DoesNotContain("highlighted", output);
        }

        [Fact]
        public void IsWallAnswersYesAndNo()
        {
            var output = Acad.Run(Walls("is.dxf"), "psIsWall\n100\npsIsWall\n110\n");
            Assert.Contains("Yes, the line selected is a Wall line.", output);
            Assert.Contains("No, the line selected is not a Wall line.", output);
        }

        [Fact]
        public void IsWallEndCapAnswersYesAndNo()
        {
            var output = Acad.Run(Walls("isCap.dxf"), "psIsWallEndCap\n102\npsIsWallEndCap\n100\n");
            Assert.Contains("Yes, the line selected is a Wall End Cap.", output);
            Assert.Contains("No, the line selected is not a Wall End Cap.", output);
        }

        [Fact]
        public void IsWallOpeningJambAnswersYesAndNo()
        {
            // 101 is a wallSegment, so it gives the negative answer for a jamb.
            var output = Acad.Run(Acad.Drawing("isJamb.dxf", Line("100", 0, 0, 10, 0, "wallOpeningJamb", "101", 96) + "\n1040\n80", Line("101", 0, 6, 10, 6, "wallSegment", "100")),
                "psIsWallOpeningJamb\n100\npsIsWallOpeningJamb\n101\n");
            Assert.Contains("Yes, the line selected is a Wall Opening Jamb.", output);
            Assert.Contains("No, the line selected is not a Wall Opening Jamb.", output);
        }

        [Fact]
        public void IsWallSegmentAnswersYesAndNo()
        {
            // 102 is an end cap rather than a segment, so it gives the negative answer.
            var output = Acad.Run(Walls("isSeg.dxf"), "psIsWallSegment\n100\npsIsWallSegment\n102\n");
            Assert.Contains("Yes, the line selected is a Wall Segment.", output);
            Assert.Contains("No, the line selected is not a Wall Segment.", output);
        }
    }
}
