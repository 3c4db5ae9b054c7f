/*
 * Tests the prideRa wall, door and window commands by typing them at the host prompt. A wall is
 * drawn first through its form, openings are cut into it through theirs, and the new entities are
 * found by the title in their XData and checked for position, linked handles and heights. Then
 * keeps typing into the drawing that the last Run left open, so the order of Run and Then calls
 * decides what a test acts on. The query, 3D, mesh and cursor-info commands all run on such a
 * drawing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcadHost;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.PrideRa
{
    // 013's doors, windows, their queries, 3D and cursor info, on a wall drawn by psDrawWalls:
    // lines (0,0)-(200,0) and (0,6)-(200,6), 96 high, an end cap at x=200.
    public class OpeningsTests
    {
        /// <summary>
        /// Two points and End end the wall command; WallForm answers its form.
        /// </summary>
        const string Walls = "psDrawWalls\n0,0\n200,0\nEnd\n";
        const string Wall = "F";   // the wall line at y=0 (the first entity of a new drawing)
        static readonly Action<Form> WallForm = f =>
        {
            // A width of 6 gives the second wall line at y=6, and a height of 96 is the height
            // that the XData checks below expect.
            Acad.Find<ComboBox>(f, "cmbbxWidth").Text = "6"; Acad.Find<ComboBox>(f, "cmbbxHeight").Text = "96";
            Acad.Find<RadioButton>(f, "rdBtnJustifyRight").Checked = true; Acad.Find<RadioButton>(f, "rdBtnEndCapEnd").Checked = true;
            Acad.Find<CheckBox>(f, "chkbxBreak").Checked = false;
            Acad.Find<Button>(f, "btnApply").PerformClick();
        };
        // A single 36 door, 80 high, 90-degree swing, jambs 1 wide.
        static readonly Action<Form> DoorForm = f =>
        {
            // A 36 opening between two jambs 1 wide gives 100 + 1 + 36 + 1 = 138, the far jamb in
            // the tests.
            Acad.Find<ComboBox>(f, "cmbbxWidth").Text = "36"; Acad.Find<ComboBox>(f, "cmbbxHeight").Text = "80";
            Acad.Find<RadioButton>(f, "optbtnDrawDoor").Checked = true; Acad.Find<RadioButton>(f, "optbtn90").Checked = true;
            Acad.Find<CheckBox>(f, "chkbxDrawDoubleDoors").Checked = false; Acad.Find<CheckBox>(f, "chkbxDrawJambs").Checked = true;
            Acad.Find<ComboBox>(f, "cmbbxJambWidth").Text = "1"; Acad.Find<ComboBox>(f, "cmbbxJambDepth").Text = "6";
            Acad.Find<Button>(f, "btnApply").PerformClick();
        };
        // A one-pane window 48 wide, head 80, 68 high (sill 12), jambs 1 wide and 4 deep (sills drawn beside them).
        static readonly Action<Form> WindowForm = f =>
        {
            // A head of 80 less a height of 68 leaves the sill at 12, and a width of 48 from x=20
            // ends the opening at 68.
            Acad.Find<ComboBox>(f, "cmbbxHeader").Text = "80"; Acad.Find<ComboBox>(f, "cmbbxHeight").Text = "68";
            Acad.Find<ComboBox>(f, "cmbbxWidth").Text = "48"; Acad.Find<RadioButton>(f, "optbtnDrawOnePane").Checked = true;
            Acad.Find<CheckBox>(f, "chkbxDrawJambs").Checked = true;
            Acad.Find<ComboBox>(f, "cmbbxJambWidth").Text = "1"; Acad.Find<ComboBox>(f, "cmbbxJambDepth").Text = "4";
            Acad.Find<Button>(f, "btnApply").PerformClick();
        };
        static readonly Action<Form> Cancel = f => Acad.Find<Button>(f, "btnCancel").PerformClick();

        /// <summary>The wall with a door at x=100..138 (after the given number of Swing keywords) and a window at x=20..68.</summary>
        static string WallWithDoorAndWindow(int swings = 0)
        {
            // The forms are answered in the order they open: wall, door, window.
            return Acad.Run(null, Walls + "psDrawDoors\n" + Wall + "\n" + string.Concat(Enumerable.Repeat("Swing\n", swings))
                + "100,0\npsDrawWindows\n" + Wall + "\n20,0\n", WallForm, DoorForm, WindowForm);
        }

        /// <summary>Types more lines at the host's Command: prompt in the drawing that is open.</summary>
        static string Then(string input, params Action<Form>[] answers)
        {
            // Then does not open a drawing, so it continues in the active one; a fresh writer
            // keeps only this input's output.
            var output = new StringWriter();
            StandIn.Output = output;
            StandIn.Input = new StringReader(input);
            Acad.Answer(Host.Run, answers);
            return output.ToString();
        }

        static Database Db { get { return Acap.DocumentManager.MdiActiveDocument.Database; } }

        static List<Entity> All()
        {
            // Reads every entity in the current space.
            using (var t = Db.TransactionManager.StartOpenCloseTransaction())
            {
                var space = (BlockTableRecord)t.GetObject(Db.CurrentSpaceId, OpenMode.ForRead);
                return space.Cast<ObjectId>().Select(id => (Entity)t.GetObject(id, OpenMode.ForRead)).ToList();
            }
        }
        /// <summary>
        /// The XData values for app as plain objects: [0] is the application name, [1] the title
        /// and the later values depend on the part; null when the entity has none for app.
        /// </summary>
        static object[] X(Entity e, string app) { var rb = e.GetXDataForApplication(app); return rb == null ? null : rb.AsArray().Select(v => v.Value).ToArray(); }
        /// <summary>The current-space entities whose XData of app has this title.</summary>
        static List<Entity> Parts(string app, string title) { return All().Where(e => X(e, app) != null && (string)X(e, app)[1] == title).ToList(); }
        /// <summary>
        /// The first part's handle as hex text, ready to type at a pick prompt.
        /// </summary>
        static string H(string app, string title) { return Parts(app, title)[0].Handle.ToString(); }
        static Line L(Entity e) { return (Line)e; }

        [Fact]
        public void PsDrawDoorsCutsTheWallAndDrawsJambsAndSwing()
        {
            // The Swing keyword first: the point that follows places the door, swung the next way.
            Acad.Run(null, Walls + "psDrawDoors\n" + Wall + "\nSwing\n100,0\n", WallForm, DoorForm);

            // Ordered by X, so index 0 is the near jamb at 100.
            var jambs = Parts("psDrawWall", "wallOpeningJamb").Select(L).OrderBy(l => l.StartPoint.X).ToList();
            // Rounding to six places absorbs floating-point error in the computed points.
            Assert.Equal(new[] { 100.0, 138.0 }, jambs.Select(l => Math.Round(l.StartPoint.X, 6)));
            // Jamb XData: application, title, handle of the partner jamb, wall height 96 and door
            // head 80.
            Assert.Equal(new object[] { "psDrawWall", "wallOpeningJamb", jambs[1].Handle.ToString(), 96.0, 80.0 }, X(jambs[0], "psDrawWall"));
            var segments = Parts("psDrawWall", "wallSegment").Select(L).ToList();
            // Each of the two wall lines is split around the opening, which gives four segments.
            Assert.Equal(4, segments.Count);
            Assert.Equal(2, segments.Count(l => Math.Round(l.EndPoint.X, 6) == 100));
            var after = segments.Where(l => l.StartPoint.X == 138).ToList();
            Assert.Equal(2, after.Count);
            // The first segment after the opening holds the handle of the second one, which links
            // the pair.
            Assert.Equal(after[1].Handle.ToString(), X(after[0], "psDrawWall")[2]);
            Assert.Equal(2, Parts("psDrawDoor", "DoorJamb").OfType<Polyline>().Count());
            Assert.Single(All().OfType<Polyline2d>());
            // One Swing keyword gives the lower-right leaf, matching the psIsDoorLR row with one
            // swing.
            Assert.Single(Parts("psDrawDoor", "DoorLR"));
            Assert.Empty(All().OfType<BlockReference>());
        }

        [Fact]
        public void PsDrawDoorsGoesIntoAWallDrawnStraightUp()
        {
            // For a wall from 0,0 to 0,200, "10" is the handle of the second entity, and the door
            // is placed at 0,100.
            var output = Acad.Run(null, "psDrawWalls\n0,0\n0,200\nEnd\npsDrawDoors\n10\n0,100\n", WallForm, DoorForm);

            Assert.DoesNotContain("outside of the wall", output);
            // Along the vertical wall the jambs are found by Y, 100 and 138.
            Assert.Equal(new[] { 100.0, 138.0 }, Parts("psDrawWall", "wallOpeningJamb").Select(e => Math.Round(L(e).StartPoint.Y, 6)).OrderBy(y => y));
        }

        [Fact]
        public void PsDrawDoorsAsksForTheHeightWhenTheWallLinesDiffer()
        {
            Acad.Run(null, Walls, WallForm);
            using (var t = Db.TransactionManager.StartTransaction())
            {
                // Handle 10 is the second wall line; every real (1040) XData value on it becomes
                // 120, so the two lines' heights differ.
                var other = (Line)t.GetObject(Db.GetObjectId(false, new Handle(0x10), 0), OpenMode.ForWrite);
                other.XData = new ResultBuffer(other.XData.AsArray().Select(v => v.TypeCode == 1040 ? new TypedValue(1040, 120.0) : v).ToArray());
                t.Commit();
            }

            // The second answer fills the height form that the differing heights bring up.
            var output = Then("psDrawDoors\n" + Wall + "\n100,0\n", DoorForm,
                f => { Acad.Find<ComboBox>(f, "cmbbxHeight").Text = "120"; Acad.Find<Button>(f, "btnApply").PerformClick(); });

            Assert.Contains("Second selected wall height: 120", output);
            // The chosen 120 goes to both jambs and to the segments after the door.
            Assert.Equal(new[] { 120.0, 120.0 }, Parts("psDrawWall", "wallOpeningJamb").Select(e => (double)X(e, "psDrawWall")[3]));
            Assert.Equal(new[] { 120.0, 120.0 }, Parts("psDrawWall", "wallSegment").Where(e => L(e).StartPoint.X == 138).Select(e => (double)X(e, "psDrawWall")[3]));
        }

        [Fact]
        public void PsDrawWindowsDrawsJambsSillsAndGlass()
        {
            Acad.Run(null, Walls + "psDrawWindows\n" + Wall + "\n20,0\n", WallForm, WindowForm);

            var jambs = Parts("psDrawWall", "wallWindowJamb").Select(L).OrderBy(l => l.StartPoint.X).ToList();
            Assert.Equal(new[] { 20.0, 68.0 }, jambs.Select(l => Math.Round(l.StartPoint.X, 6)));
            // Window jamb XData adds the sill height 12 after the head 80.
            Assert.Equal(new object[] { "psDrawWall", "wallWindowJamb", jambs[1].Handle.ToString(), 96.0, 80.0, 12.0 }, X(jambs[0], "psDrawWall"));
            Assert.Equal(2, Parts("psDrawWindow", "WindowJamb").OfType<Polyline>().Count());
            // The sills lie on both faces of the wall, y=0 and y=6.
            Assert.Equal(new[] { 0.0, 6.0 }, Parts("psDrawWindow", "WindowSill").Select(e => L(e).StartPoint.Y).OrderBy(y => y));
            // The glass sits on the wall's center line, halfway through the 6 thickness.
            Assert.Equal(3.0, L(Parts("psDrawWindow", "WindowGlass").Single()).StartPoint.Y);
            Assert.Equal(2, Parts("psDrawWindow", "WindowLine").Count);
            // Both wall lines start again at the window's far jamb, 68.
            Assert.Equal(2, Parts("psDrawWall", "wallSegment").Count(e => L(e).StartPoint.X == 68));
        }

        // Each query: Yes on its part, No on another part (a pick the query refuses is asked again; Esc then answers No).
        [Theory]
        [InlineData("psIsDoor", 0, "psDrawDoor/DoorLL", "psDrawWindow/WindowJamb", "a Door.")]
        [InlineData("psIsDoorLL", 0, "psDrawDoor/DoorLL", "psDrawDoor/DoorJamb", "a LowerLeft Door.")]
        [InlineData("psIsDoorLR", 1, "psDrawDoor/DoorLR", "psDrawDoor/DoorJamb", "a LowerRight Door.")]
        [InlineData("psIsDoorUR", 2, "psDrawDoor/DoorUR", "psDrawDoor/DoorJamb", "an UpperRight Door.")]
        [InlineData("psIsDoorUL", 3, "psDrawDoor/DoorUL", "psDrawDoor/DoorJamb", "an UpperLeft Door.")]
        [InlineData("psIsWindow", 0, "psDrawWindow/WindowSill", "psDrawWall/wallSegment", "a part of a Window.")]
        [InlineData("psIsWindowGlass", 0, "psDrawWindow/WindowGlass", "psDrawWindow/WindowSill", "a Window Glass.")]
        [InlineData("psIsWindowJamb", 0, "psDrawWindow/WindowJamb", "psDrawDoor/DoorJamb", "a Window Jamb.")]
        [InlineData("psIsWindowLine", 0, "psDrawWindow/WindowLine", "psDrawWindow/WindowGlass", "a Window Line.")]
        [InlineData("psIsWindowSill", 0, "psDrawWindow/WindowSill", "psDrawWindow/WindowLine", "a Window Sill.")]
        public void PsIsQueriesAnswerForTheirPart(string command, int swings, string yes, string no, string what)
        {
            // The swings count picks the door leaf whose title the row asks about.
            WallWithDoorAndWindow(swings);
            string y = H(yes.Split('/')[0], yes.Split('/')[1]), n = H(no.Split('/')[0], no.Split('/')[1]);

            // A refused pick is asked again, and *cancel* ends that prompt, which gives the No
            // answer.
            var output = Then(command + "\n" + y + "\n" + command + "\n" + n + "\n*cancel*\n");

            Assert.Contains("Yes, the line selected is " + what, output);
            Assert.Contains("No, the line selected is not " + what, output);
        }

        [Fact]
        public void Ps2dTo3dMakesOneSolidOfWallsDoorAndWindow()
        {
            WallWithDoorAndWindow();

            Then("ps2dTo3d\n");

            var solid = All().OfType<Solid3d>().Single();
            var ext = solid.GeometricExtents;
            // The single solid's extents span the whole wall, 200 by 6 by 96.
            Assert.Equal("(0,0,0)-(200,6,96)", Round(ext.MinPoint) + "-" + Round(ext.MaxPoint));
        }

        [Fact]
        public void ASavedDrawingKeepsTheDoorLeafTheSolidAndTheMesh()
        {
            WallWithDoorAndWindow();
            string saved = System.IO.Path.Combine(Acad.Work, "saved.dwg"), meshed = System.IO.Path.Combine(Acad.Work, "meshed.dwg");
            Then("ps2dTo3d\nSAVEAS\n" + saved + "\n");

            // In the saved drawing the door leaf is still recognised, then the solid is meshed and
            // the result is saved again.
            var output = Acad.Run(saved, "psIsDoorLL\n" + H("psDrawDoor", "DoorLL") + "\n*cancel*\npsSolidToMesh\nall\n\nSAVEAS\n" + meshed + "\n");
            Assert.Contains("Yes, the line selected is a LowerLeft Door.", output);
            Assert.Contains("1 solid(s) converted to meshes.", output);

            // Empty input only opens the meshed drawing, so All reads from it.
            Acad.Run(meshed, "");
            // Six pieces of eight corners each, as the comment in the next test lists.
            Assert.Equal(6 * 8, All().OfType<SubDMesh>().Single().NumberOfVertices);
        }

        [Fact]
        public void PsSolidToMeshTurnsTheWallSolidIntoAMesh()
        {
            WallWithDoorAndWindow();
            Then("ps2dTo3d\n");

            var output = Then("psSolidToMesh\nall\n\n");

            Assert.Contains("1 solid(s) converted to meshes.", output);
            Assert.Empty(All().OfType<Solid3d>());
            var mesh = All().OfType<SubDMesh>().Single();
            // Three wall pieces to 96, the lintel from the door head (80), the sill to 12 and the window head from 80.
            Assert.Equal(6 * 8, mesh.NumberOfVertices);
            // Distinct Z levels: floor, sill, door and window heads, and wall top.
            Assert.Equal(new[] { 0.0, 12.0, 80.0, 96.0 }, mesh.Vertices.Cast<Point3d>().Select(p => Math.Round(p.Z, 6)).Distinct().OrderBy(z => z));
        }

        [Fact]
        public void PsCursorInfoOnShowsThePartUnderTheCursorOnceAndOffHidesIt()
        {
            WallWithDoorAndWindow();

            // The cursor moved over the window's glass, then over the wall.
            Assert.EndsWith("Command: \nWindow Glass\n\nWall Segment\n\n", Then("psCursorInfoOn\npsCursorInfoOn\n>40,3\n>150,0\n"));

            // After psCursorInfoOff, moving over the glass prints nothing about it.
            var output = Then("psCursorInfoOff\n>40,3\n");
            Assert.Contains("will not be displayed", output);
            Assert.DoesNotContain("Window Glass", output);
        }

        [Fact]
        public void CancelledWindowDialogEndsTheCommandEvenAfterADoor()
        {
            // The third answer cancels the window's form.
            var output = Acad.Run(null, Walls + "psDrawDoors\n" + Wall + "\n100,0\npsDrawWindows\n" + Wall + "\n20,0\n", WallForm, DoorForm, Cancel);

            // Only the door asked for a wall line, so the window command ended before its prompt.
            Assert.Single(Regex(output, "Select wall line"));
            Assert.Empty(Parts("psDrawWindow", "WindowSill"));
            // Cancelling leaves the wall width from WallForm unchanged.
            Assert.Equal(6.0, prideRa.Wall.wallWidth);
        }

        [Fact]
        public void WindowWiderThanTheWallIsRefused()
        {
            // A wall 40 long is shorter than the 48 window, so no point is ever asked for.
            var output = Acad.Run(null, "psDrawWalls\n0,0\n40,0\nEnd\npsDrawWindows\n" + Wall + "\n", WallForm, WindowForm);

            Assert.Contains("not long enough to fit the window size selected.", output);
            Assert.Empty(Parts("psDrawWindow", "WindowSill"));
        }

        /// <summary>
        /// Rounds each coordinate to six places, so tiny floating-point errors do not break the
        /// text comparison.
        /// </summary>
        static string Round(Point3d p) { return "(" + Math.Round(p.X, 6) + "," + Math.Round(p.Y, 6) + "," + Math.Round(p.Z, 6) + ")"; }
        /// <summary>
        /// Returns the text of each match, so a test can count how often a prompt appears.
        /// </summary>
        static string[] Regex(string s, string what) { return System.Text.RegularExpressions.Regex.Matches(s, what).Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).ToArray(); }
    }
}
