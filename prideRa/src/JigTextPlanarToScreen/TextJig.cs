using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;

namespace JigTextPlanarToScreen
{
    public class TextJig : DrawJig
    {
        // The point being selected
        Point3d _position;
        public Point3d Position { get { return _position; } }

        // Jig text styles
        TextStyle _normal, _highlight;

        public TextJig()
        {
            // Text styles for normal and highlighted text
            _normal = new TextStyle();
            // Normal is italic and not bold; the highlight style below is bold and not italic.
            _normal.Font = new FontDescriptor("Calibri", false, true, 0, 0);
            _normal.TextSize = 10.0;

            _highlight = new TextStyle();
            _highlight.Font = new FontDescriptor("Calibri", true, false, 0, 0);
            _highlight.TextSize = 14.0;
        }

        // Jig routine
        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptPointOptions opts = new JigPromptPointOptions(
                "\nSelect point: "
            );
            opts.UserInputControls =
                (
                UserInputControls.Accept3dCoordinates |
                UserInputControls.AcceptMouseUpAsPoint |
                UserInputControls.GovernedByUCSDetect);

            PromptPointResult res = prompts.AcquirePoint(opts);

            Document doc =
                Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            if (res.Status == PromptStatus.OK)
            {
                // Returning NoChange for an unchanged point skips a redraw, so only cursor
                // movement triggers WorldDraw.
                if (_position == res.Value)
                    return SamplerStatus.NoChange;
                else
                {
                    _position = res.Value;
                    return SamplerStatus.OK;
                }
            }
            // Any status other than OK, such as Escape, ends the drag as cancelled.
            return SamplerStatus.Cancel;
        }
        // This is required to be able to compile
        protected override bool WorldDraw(Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw)
        {
            WorldGeometry geo = draw.Geometry;
            if (geo != null)
            {
                // Push an orientation transform so that the text faces the
                // camera
                geo.PushOrientationTransform(OrientationBehavior.Screen);

                // Also push a position transform to locate the text a little
                // below the prompt line
                // The offsets should be adjusted as needed to suit your prompt
                // and cursors (large, small, crosshairs, etc.)
                // This also accounts for the second coordinate, in case the
                // window is relatively short
                geo.PushPositionTransform(PositionBehavior.Screen,
                    new Point2d(30, 30));

                // Check whether shift is held down
                var modKeys = System.Windows.Forms.Control.ModifierKeys;
                // Keys is a flag set, so masking tests only the Shift bit whatever other modifiers
                // are held.
                bool shiftIsDown = (modKeys & System.Windows.Forms.Keys.Shift) > 0;
                bool controlIsDown = (modKeys & System.Windows.Forms.Keys.Control) > 0;

                // The larger bold style is used only when Shift and Ctrl are both held; Ctrl alone
                // keeps the normal style.
                geo.Text(
                    new Point3d(0, 0, 0),
                    new Vector3d(0, 0, 1),
                    new Vector3d(1, 0, 0),
                    shiftIsDown ? "shift" : "no shift",
                    true,
                    (shiftIsDown && controlIsDown) ? _highlight : _normal
                );

                // Remove both transforms once we're done
                geo.PopModelTransform();
                // One pop per push above, so the orientation and position transforms do not carry
                // over to later geometry.
                geo.PopModelTransform();
            }
            // True marks the drawing as complete, so no per-viewport drawing is requested.
            return true;
        }

        // Run the text jig
        [CommandMethod("SELPT")]
        public static void SelectPointWithJig()
        {
            Document doc =
                Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            TextJig myJigger = new TextJig();
            // Drag calls Sampler and WorldDraw repeatedly until the point is accepted or the
            // prompt cancelled.
            PromptResult pr = ed.Drag(myJigger);

            if (pr.Status == PromptStatus.OK)
            {
                // Position holds the last point Sampler accepted.
                ed.WriteMessage("\nPoint selected: {0}", myJigger.Position);
            }
        }
    }
}
