/*
 * Asks for a panel width and depth, which are remembered in the registry between uses, then picks
 * wall points with DemountableWallJig until the drag ends. Each new pick draws a run of lines from
 * the previous point through drawRun. The jig's bUndo and bClose flags steer the loop either to
 * erase the last run or to close back to the first point. Inside the loop, points always holds one
 * entry more than runs, so an undo removes one of each. Every drawn line gets xdata, which
 * isDemountablePanel tests for.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using Common;
using aCommon;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    /// <summary>
    /// Draws a demountable wall: runs of panels of panelWidth, panelDepth deep, picked point by
    /// point with DemountableWallJig (Undo takes back the last run, Close runs back to the first
    /// point). Each run is drawn as the jig shows it: the two outside lines, the end lines and the
    /// panel dividers, as lines carrying the psDemountableWall xdata.
    /// </summary>
    public class DemountableWall
    {
        /// <summary>
        /// The registry key under which readLast and saveLast keep the last width and depth.
        /// </summary>
        public static string regFolder = string.Format(@"Software\{0}\{1}", psCommon.Methods.companyName, Commands.psDemountableWallSoftwareName);
        /// <summary>
        /// Static, so drawRun reads the current sizes directly, and they serve as the defaults when
        /// the registry holds nothing usable.
        /// </summary>
        public static double panelWidth = 30.0;
        public static double panelDepth = 3.0;
        public static string xDataPanel = "panel";

        public static void DemountableWallMethod()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = acDoc.Editor;

            // The last width and depth are offered as the defaults.
            double d;
            // A missing, unparsable or non-positive stored value leaves the current static value
            // as the default.
            if (double.TryParse(Common.Methods.readLast(regFolder, "panelWidth"), out d) && d > 0) panelWidth = d;
            if (double.TryParse(Common.Methods.readLast(regFolder, "panelDepth"), out d) && d > 0) panelDepth = d;

            PromptDistanceOptions pdo = new PromptDistanceOptions("\nEnter panel width: ");
            pdo.DefaultValue = panelWidth;
            pdo.AllowNegative = false;
            pdo.AllowZero = false;
            PromptDoubleResult pdr = ed.GetDistance(pdo);
            // None means Enter was pressed, which keeps the default; any other status other than
            // OK, such as Cancel, ends the command.
            if (pdr.Status != PromptStatus.OK && pdr.Status != PromptStatus.None) return;
            if (pdr.Status == PromptStatus.OK) panelWidth = pdr.Value;

            pdo = new PromptDistanceOptions("\nEnter panel depth: ");
            pdo.DefaultValue = panelDepth;
            pdo.AllowNegative = false;
            pdo.AllowZero = false;
            pdr = ed.GetDistance(pdo);
            if (pdr.Status != PromptStatus.OK && pdr.Status != PromptStatus.None) return;
            if (pdr.Status == PromptStatus.OK) panelDepth = pdr.Value;

            // The sizes are saved before the first point is picked, so cancelling the pick still
            // keeps the new sizes.
            Common.Methods.saveLast(regFolder, "panelWidth", panelWidth.ToString());
            Common.Methods.saveLast(regFolder, "panelDepth", panelDepth.ToString());

            PromptPointResult ppr = ed.GetPoint("\nSelect a wall point: ");
            if (ppr.Status != PromptStatus.OK) return;

            List<Point3d> points = new List<Point3d> { ppr.Value };
            List<ObjectId[]> runs = new List<ObjectId[]>();
            DemountableWallJig jig = new DemountableWallJig();
            jig.basePoint = ppr.Value;
            jig.cursorPoint = ppr.Value;
            // cPoints is kept equal to points.Count throughout the loop.
            jig.cPoints = 1;

            while (true)
            {
                PromptResult pr = ed.Drag(jig);
                // A keyword result also continues the loop; the jig's flags then decide whether it
                // was an undo or a close.
                if (pr.Status != PromptStatus.OK && pr.Status != PromptStatus.Keyword) break;

                if (jig.bUndo)
                {
                    jig.bUndo = false;
                    // An undo with no runs only clears the flag, so the first point is never
                    // removed.
                    if (runs.Count == 0) continue;
                    eraseRun(runs[runs.Count - 1]);
                    runs.RemoveAt(runs.Count - 1);
                    points.RemoveAt(points.Count - 1);
                    // The base goes back to the end of the remaining last run; for example, with
                    // points A, B, C an undo leaves A, B and dragging resumes from B.
                    jig.basePoint = points[points.Count - 1];
                    jig.cPoints = points.Count;
                }
                else if (jig.bClose)
                {
                    runs.Add(drawRun(jig.basePoint, points[0]));
                    break;
                }
                else if (!jig.cursorPoint.IsEqualTo(jig.basePoint))
                {
                    runs.Add(drawRun(jig.basePoint, jig.cursorPoint));
                    points.Add(jig.cursorPoint);
                    jig.basePoint = jig.cursorPoint;
                    jig.cPoints = points.Count;
                }
            }
        }

        /// <summary>
        /// True when the entity carries the psDemountableWall xdata.
        /// </summary>
        public static bool isDemountablePanel(ObjectId id)
        {
            if (id.IsNull) return false;
            return dictionaryTools.Methods.GetXData(id, Commands.psDemountableWallSoftwareName) != null;
        }

        /// <summary>
        /// Adds one run of panels from start to end to the current space, as the jig draws it.
        /// </summary>
        private static ObjectId[] drawRun(Point3d start, Point3d end)
        {
            // angLt and angRt are the directions perpendicular to the run, to its left and right;
            // the two outside lines sit half the depth away on each side.
            double ang = Math.Atan2(end.Y - start.Y, end.X - start.X);
            double angLt = ang + Angles.radians090;
            double angRt = ang + Angles.radians270;
            double length = start.DistanceTo(end);
            // For example, a length of 100 with a width of 30 gives panelCt 3, using 90, so
            // halfOffsetLength is 5 and the panels are centred with a 5-unit filler at each end.
            double panelCt = Math.Truncate(length / panelWidth);
            double halfOffsetLength = (length - panelCt * panelWidth) / 2;

            List<Line> lines = new List<Line>();
            Line baseLine = new Line(GeomExt.Polar(start, angLt, panelDepth / 2), GeomExt.Polar(end, angLt, panelDepth / 2));
            Line xLine = new Line(GeomExt.Polar(start, angRt, panelDepth / 2), GeomExt.Polar(end, angRt, panelDepth / 2));
            lines.Add(baseLine);
            lines.Add(xLine);
            lines.Add(new Line(baseLine.StartPoint, xLine.StartPoint));

            // The first divider sits halfOffsetLength along the run, and each pass of the loop
            // steps one panel width further. With the numbers above, the dividers fall at 5, 35,
            // 65 and 95, each going angRt by panelDepth from baseLine to xLine.
            Point3d xPoint = GeomExt.Polar(baseLine.StartPoint, ang, halfOffsetLength);
            lines.Add(new Line(xPoint, GeomExt.Polar(xLine.StartPoint, ang, halfOffsetLength)));
            for (int i = 0; i < panelCt; i++)
            {
                xPoint = GeomExt.Polar(xPoint, ang, panelWidth);
                lines.Add(new Line(xPoint, GeomExt.Polar(xPoint, angRt, panelDepth)));
            }
            // A run therefore has panelCt + 5 lines: two outside lines, two end lines, the first
            // divider and one divider per panel.
            lines.Add(new Line(baseLine.EndPoint, xLine.EndPoint));

            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            ObjectId[] ids = new ObjectId[lines.Count];
            // All of the run's lines are added to the current space in one transaction. The xdata
            // is attached afterwards, id by id, once the lines are committed to the database.
            using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
            {
                BlockTableRecord acSpace = (BlockTableRecord)acTrans.GetObject(acDoc.Database.CurrentSpaceId, OpenMode.ForWrite);
                for (int i = 0; i < lines.Count; i++)
                {
                    lines[i].SetDatabaseDefaults();
                    ids[i] = acSpace.AppendEntity(lines[i]);
                    acTrans.AddNewlyCreatedDBObject(lines[i], true);
                }
                acTrans.Commit();
            }

            foreach (ObjectId id in ids)
            {
                ResultBuffer rb = new ResultBuffer();
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDemountableWallSoftwareName));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataPanel));
                dictionaryTools.Methods.AddXData(id, rb);
            }

            return ids;
        }

        /// <summary>
        /// Ids that are already erased are skipped.
        /// </summary>
        private static void eraseRun(ObjectId[] ids)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in ids)
                    if (!id.IsErased) acTrans.GetObject(id, OpenMode.ForWrite).Erase();
                acTrans.Commit();
            }
        }
    }
}
