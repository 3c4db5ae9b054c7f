// Stand-in for the AutoCAD editor (Autodesk.AutoCAD.EditorInput.Editor), written from the plug-ins'
// calls. Each prompt reads the next input line (see StandIn.ReadLine and the README's input rules);
// selection runs for real over the drawing with the selection filter's DXF codes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public delegate void PointMonitorEventHandler(object sender, PointMonitorEventArgs e);

    public sealed partial class Editor : MarshalByRefObject
    {
        readonly Document doc;
        ObjectId[] implied = new ObjectId[0];
        internal Editor(Document doc) { this.doc = doc; }

        public Document Document { get { return doc; } }
        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;
        public event PointMonitorEventHandler PointMonitor;

        /// <summary>Stand-in only: the host's point monitor path — raises PointMonitor for a point, returns the tooltip text.</summary>
        public string MonitorPoint(Point3d point)
        {
            var args = new PointMonitorEventArgs(new InputPointContext(point, EntitiesAt(point)));
            PointMonitor?.Invoke(this, args);
            return args.ToolTipText;
        }

        public void WriteMessage(string message) { StandIn.Write(message); }
        public void WriteMessage(string message, params object[] parameter) { StandIn.Write(string.Format(message, parameter)); }
        /// <summary>
        /// Regen, UpdateScreen, TurnForcedPickOn and PostCommandPrompt do nothing in this stub,
        /// whereas AutoCAD redraws the display, turns on forced picking or reissues the command
        /// prompt.
        /// </summary>
        public void Regen() { }
        public void UpdateScreen() { }
        public void TurnForcedPickOn() { }
        public void PostCommandPrompt() { }

        static string Ask(PromptOptions o) { StandIn.Write("\n" + o.FullMessage() + " "); return StandIn.ReadLine(); }
        static string Ask(string message) { StandIn.Write("\n" + message + " "); return StandIn.ReadLine(); }

        /// <summary>A point "x,y[,z]" or "distance&lt;angle"; a leading @ makes it relative to the last point (LASTPOINT).</summary>
        internal static bool TryPoint(string s, out Point3d p)
        {
            s = s.Trim();
            p = s.StartsWith("@") ? (Point3d)StandIn.GetVar("LASTPOINT") : new Point3d(0, 0, 0);
            var parts = s.TrimStart('@').Split(',');
            var polar = s.TrimStart('@').Split('<');
            var v = new double[3];
            // The polar angle is always read as degrees counterclockwise from the X axis, whereas
            // AutoCAD reads it in the current angle units, base and direction (AUNITS, ANGBASE,
            // ANGDIR).
            if (polar.Length == 2 && TryNumber(polar[0], out v[0]) && TryNumber(polar[1], out v[1]))
            {
                p = p + new Vector3d(v[0] * Math.Cos(v[1] * Math.PI / 180), v[0] * Math.Sin(v[1] * Math.PI / 180), 0);
                return true;
            }
            if (parts.Length < 2 || parts.Length > 3) return false;
            for (int i = 0; i < parts.Length; i++)
                if (!TryNumber(parts[i], out v[i])) return false;
            p = p + new Vector3d(v[0], v[1], v[2]);
            return true;
        }
        static bool TryNumber(string s, out double d) { return double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d); }

        public PromptResult GetString(string message) { return GetString(new PromptStringOptions(message)); }
        public PromptResult GetString(PromptStringOptions o)
        {
            var s = Ask(o);
            if (s == null) return new PromptResult(PromptStatus.Cancel, "");
            if (!o.AllowSpaces) { int sp = s.IndexOf(' '); if (sp >= 0) s = s.Substring(0, sp); }
            if (s.Length == 0 && o.UseDefaultValue) s = o.DefaultValue;
            return new PromptResult(PromptStatus.OK, s);
        }

        public PromptResult GetKeywords(string message, params string[] globalKeywords)
        {
            var o = new PromptKeywordOptions(message);
            foreach (var k in globalKeywords) o.Keywords.Add(k);
            return GetKeywords(o);
        }
        public PromptResult GetKeywords(PromptKeywordOptions o)
        {
            while (true)
            {
                var s = Ask(o);
                if (s == null) return new PromptResult(PromptStatus.Cancel, "");
                if (s.Trim().Length == 0)
                {
                    if (o.Keywords.Default != null) return new PromptResult(PromptStatus.OK, o.Keywords.Default);
                    if (o.AllowNone) return new PromptResult(PromptStatus.None, "");
                    continue;
                }
                var k = o.Keywords.Match(s);
                if (k != null) return new PromptResult(PromptStatus.OK, k.GlobalName);
                if (o.AllowArbitraryInput) return new PromptResult(PromptStatus.OK, s);
                StandIn.Write("\nInvalid option keyword.");
            }
        }

        public PromptPointResult GetPoint(string message) { return GetPoint(new PromptPointOptions(message)); }
        public PromptPointResult GetPoint(PromptPointOptions o)
        {
            while (true)
            {
                var s = Ask(o);
                if (s == null) return new PromptPointResult(PromptStatus.Cancel, "", new Point3d(0, 0, 0));
                if (s.Trim().Length == 0)
                {
                    if (o.AllowNone) return new PromptPointResult(PromptStatus.None, "", new Point3d(0, 0, 0));
                    continue;
                }
                Point3d p;
                if (TryPoint(s, out p)) { StandIn.SetVar("LASTPOINT", p); return new PromptPointResult(PromptStatus.OK, "", p); }
                var k = o.Keywords.Match(s);
                if (k != null) return new PromptPointResult(PromptStatus.Keyword, k.GlobalName, new Point3d(0, 0, 0));
                if (o.AllowArbitraryInput) return new PromptPointResult(PromptStatus.Keyword, s, new Point3d(0, 0, 0));
                StandIn.Write("\nPoint or option keyword required.");
            }
        }

        PromptDoubleResult GetNumber(PromptOptions o, bool allowNone, bool useDefault, double def, bool allowZero, bool allowNegative, bool fromPoint, Point3d basePoint, bool angle)
        {
            while (true)
            {
                var s = Ask(o);
                if (s == null) return new PromptDoubleResult(PromptStatus.Cancel, "", 0);
                if (s.Trim().Length == 0)
                {
                    if (useDefault) return new PromptDoubleResult(PromptStatus.OK, "", def);
                    if (allowNone) return new PromptDoubleResult(PromptStatus.None, "", 0);
                    continue;
                }
                double d; Point3d p;
                // A typed angle is always taken as degrees and turned into radians, whereas
                // AutoCAD reads it in the units AUNITS sets.
                if (TryNumber(s, out d)) { if (angle) d = d * Math.PI / 180.0; }
                else if (fromPoint && TryPoint(s, out p)) d = angle ? Math.Atan2(p.Y - basePoint.Y, p.X - basePoint.X) : p.DistanceTo(basePoint);
                else
                {
                    var k = o.Keywords.Match(s);
                    if (k != null) return new PromptDoubleResult(PromptStatus.Keyword, k.GlobalName, 0);
                    StandIn.Write("\nRequires numeric value.");
                    continue;
                }
                if (!allowZero && d == 0) { StandIn.Write("\nValue must be nonzero."); continue; }
                if (!allowNegative && d < 0) { StandIn.Write("\nValue must be positive."); continue; }
                return new PromptDoubleResult(PromptStatus.OK, "", d);
            }
        }
        public PromptDoubleResult GetDouble(string message) { return GetDouble(new PromptDoubleOptions(message)); }
        public PromptDoubleResult GetDouble(PromptDoubleOptions o)
        { return GetNumber(o, o.AllowNone, o.UseDefaultValue, o.DefaultValue, o.AllowZero, o.AllowNegative, false, new Point3d(0, 0, 0), false); }
        public PromptDoubleResult GetDistance(string message) { return GetDistance(new PromptDistanceOptions(message)); }
        public PromptDoubleResult GetDistance(PromptDistanceOptions o)
        { return GetNumber(o, o.AllowNone, o.UseDefaultValue, o.DefaultValue, o.AllowZero, o.AllowNegative, o.UseBasePoint, o.BasePoint, false); }
        public PromptDoubleResult GetAngle(string message) { return GetAngle(new PromptAngleOptions(message)); }
        public PromptDoubleResult GetAngle(PromptAngleOptions o)
        { return GetNumber(o, o.AllowNone, o.UseDefaultValue, o.DefaultValue, o.AllowZero, true, o.UseBasePoint, o.BasePoint, true); }
        public PromptIntegerResult GetInteger(string message) { return GetInteger(new PromptIntegerOptions(message)); }
        public PromptIntegerResult GetInteger(PromptIntegerOptions o)
        {
            while (true)
            {
                var r = GetNumber(o, o.AllowNone, o.UseDefaultValue, o.DefaultValue, o.AllowZero, o.AllowNegative, false, new Point3d(0, 0, 0), false);
                if (r.Status != PromptStatus.OK) return new PromptIntegerResult(r.Status, r.StringResult, 0);
                if (r.Value != Math.Floor(r.Value) || r.Value < o.LowerLimit || r.Value > o.UpperLimit) { StandIn.Write("\nRequires an integer value."); continue; }
                return new PromptIntegerResult(PromptStatus.OK, "", (int)r.Value);
            }
        }

        // ---- entities ----
        bool ParseEntity(string s, out ObjectId id, out Point3d pick)
        {
            id = ObjectId.Null; pick = new Point3d(0, 0, 0);
            var parts = s.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            long h;
            if (parts.Length == 0 || !long.TryParse(parts[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out h)) return false;
            id = doc.Database.GetObjectId(false, new Handle(h), 0);
            if (id.IsNull || id.IsErased || !(id.Target is Entity)) return false;
            if (parts.Length > 1) TryPoint(parts[1], out pick);
            else
            {
                // With only a handle typed there is no click, so a pick point is made up: the
                // middle of the extents, then for a curve the chord midpoint, and for a curve that
                // is not a Line the point at the middle parameter. AutoCAD returns where the user
                // actually clicked.
                try { var e = ((Entity)id.Target).GeometricExtents; pick = e.MinPoint + (e.MaxPoint - e.MinPoint) / 2; } catch (Runtime.Exception) { }
                if (id.Target is Curve c) pick = c.StartPoint + (c.EndPoint - c.StartPoint) / 2;
                if (id.Target is Curve c2 && !(c2 is Line)) pick = c2.GetPointAtParameter((c2.StartParam + c2.EndParam) / 2);
            }
            return true;
        }

        public PromptEntityResult GetEntity(string message) { return GetEntity(new PromptEntityOptions(message)); }
        public PromptEntityResult GetEntity(PromptEntityOptions o)
        {
            while (true)
            {
                var s = Ask(o);
                if (s == null) return new PromptEntityResult(PromptStatus.Cancel, "", ObjectId.Null, new Point3d(0, 0, 0));
                if (s.Trim().Length == 0)
                {
                    if (o.AllowNone) return new PromptEntityResult(PromptStatus.None, "", ObjectId.Null, new Point3d(0, 0, 0));
                    continue;
                }
                var k = o.Keywords.Match(s);
                if (k != null) return new PromptEntityResult(PromptStatus.Keyword, k.GlobalName, ObjectId.Null, new Point3d(0, 0, 0));
                ObjectId id; Point3d pick;
                if (!ParseEntity(s, out id, out pick)) { StandIn.Write("\nMissed, try again."); continue; }
                if (!o.Allows(id.Target.GetType())) { StandIn.Write(o.rejectMessage); continue; }
                if (!o.AllowObjectOnLockedLayer && ((Entity)id.Target).OnLockedLayer()) { StandIn.Write("\nObject is on a locked layer."); continue; }
                return new PromptEntityResult(PromptStatus.OK, "", id, pick);
            }
        }

        public PromptNestedEntityResult GetNestedEntity(string message) { return GetNestedEntity(new PromptNestedEntityOptions(message)); }
        /// <summary>A picked entity, or one inside a picked block reference: "handle" or "blockhandle/entityhandle".</summary>
        public PromptNestedEntityResult GetNestedEntity(PromptNestedEntityOptions o)
        {
            while (true)
            {
                var s = o.UseNonInteractivePickPoint ? null : Ask(o);
                if (o.UseNonInteractivePickPoint)
                {
                    var hit = EntitiesAt(o.NonInteractivePickPoint).FirstOrDefault();
                    if (hit.IsNull) return new PromptNestedEntityResult(PromptStatus.Error, "", ObjectId.Null, o.NonInteractivePickPoint, null, Matrix3d.Identity);
                    return NestedAt(hit, o.NonInteractivePickPoint);
                }
                if (s == null) return new PromptNestedEntityResult(PromptStatus.Cancel, "", ObjectId.Null, new Point3d(0, 0, 0), null, Matrix3d.Identity);
                if (s.Trim().Length == 0) { if (o.AllowNone) return new PromptNestedEntityResult(PromptStatus.None, "", ObjectId.Null, new Point3d(0, 0, 0), null, Matrix3d.Identity); continue; }
                var parts = s.Trim().Split(' ')[0].Split('/');
                ObjectId id; Point3d pick;
                if (!ParseEntity(parts[0], out id, out pick)) { StandIn.Write("\nMissed, try again."); continue; }
                if (parts.Length == 1) return new PromptNestedEntityResult(PromptStatus.OK, "", id, pick, null, Matrix3d.Identity);
                long h;
                if (!long.TryParse(parts[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out h)) continue;
                var inner = doc.Database.GetObjectId(false, new Handle(h), 0);
                var br = id.Target as BlockReference;
                if (inner.IsNull || br == null) { StandIn.Write("\nMissed, try again."); continue; }
                // Nesting goes only one block level deep here, and the containers hold just the
                // outer reference. Any handle is accepted as the inner entity without checking
                // that it lies in that block, whereas AutoCAD returns the whole chain of
                // references down to an entity inside them.
                return new PromptNestedEntityResult(PromptStatus.OK, "", inner, pick, new[] { id }, br.BlockTransform);
            }
        }

        // ---- selection ----
        IEnumerable<ObjectId> SpaceEntities()
        {
            var db = doc.Database;
            var bt = (BlockTable)db.BlockTableId.Target;
            foreach (var btrId in bt.records)
            {
                var btr = (BlockTableRecord)btrId.Target;
                if (btr.erased || !btr.IsLayout) continue;
                foreach (var id in btr.entities) if (!id.IsErased) yield return id;
            }
        }

        internal IEnumerable<ObjectId> EntitiesAt(Point3d p)
        {
            double tol = Math.Max(1e-6, Convert.ToDouble(StandIn.GetVar("VIEWSIZE")) / 720.0 * Convert.ToDouble(StandIn.GetVar("PICKBOX")));
            foreach (var id in SpaceEntities())
            {
                var e = (Entity)id.Target;
                bool hit;
                // A curve is hit by its closest point, and any other entity anywhere within its XY
                // extents widened by the tolerance, which is looser than AutoCAD's pick on the
                // drawn geometry.
                if (e is Curve c) { try { hit = c.GetClosestPointTo(p, false).DistanceTo(p) <= tol; } catch (Runtime.Exception) { hit = false; } }
                else { try { var x = e.GeometricExtents; hit = p.X >= x.MinPoint.X - tol && p.X <= x.MaxPoint.X + tol && p.Y >= x.MinPoint.Y - tol && p.Y <= x.MaxPoint.Y + tol; } catch (Runtime.Exception) { hit = false; } }
                if (hit) yield return id;
            }
        }

        static PromptSelectionResult Result(IEnumerable<ObjectId> ids)
        {
            var list = ids.ToList();
            return list.Count == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(list));
        }

        public PromptSelectionResult SelectAll() { return SelectAll(null); }
        public PromptSelectionResult SelectAll(SelectionFilter filter) { return Result(SpaceEntities().Where(i => Filters.Match(i, filter))); }

        public PromptSelectionResult SelectImplied() { return Result(implied.Where(i => !i.IsErased)); }
        public void SetImpliedSelection(ObjectId[] selectedObjects) { implied = selectedObjects ?? new ObjectId[0]; }
        public void SetImpliedSelection(SelectionSet selectionSet) { implied = selectionSet == null ? new ObjectId[0] : selectionSet.GetObjectIds(); }

        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2) { return SelectCrossingWindow(pt1, pt2, null); }
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter)
        {
            var poly = new Point3dCollection(new[] { pt1, new Point3d(pt2.X, pt1.Y, 0), pt2, new Point3d(pt1.X, pt2.Y, 0) });
            return SelectCrossingPolygon(poly, filter);
        }
        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2) { return SelectWindow(pt1, pt2, null); }
        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2, SelectionFilter filter)
        {
            double x0 = Math.Min(pt1.X, pt2.X), x1 = Math.Max(pt1.X, pt2.X), y0 = Math.Min(pt1.Y, pt2.Y), y1 = Math.Max(pt1.Y, pt2.Y);
            return Result(SpaceEntities().Where(id =>
            {
                try { var e = ((Entity)id.Target).GeometricExtents; return e.MinPoint.X >= x0 && e.MaxPoint.X <= x1 && e.MinPoint.Y >= y0 && e.MaxPoint.Y <= y1; }
                catch (Runtime.Exception) { return false; }
            }).Where(i => Filters.Match(i, filter)));
        }
        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon) { return SelectCrossingPolygon(polygon, null); }
        /// <summary>Entities whose sampled geometry lies inside the polygon or whose extents cross it.</summary>
        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon, SelectionFilter filter)
        {
            var pts = polygon.Cast<Point3d>().ToList();
            return Result(SpaceEntities().Where(id => Filters.Crosses((Entity)id.Target, pts)).Where(i => Filters.Match(i, filter)));
        }

        public PromptSelectionResult GetSelection() { return GetSelection(new PromptSelectionOptions(), null); }
        public PromptSelectionResult GetSelection(SelectionFilter filter) { return GetSelection(new PromptSelectionOptions(), filter); }
        public PromptSelectionResult GetSelection(PromptSelectionOptions o) { return GetSelection(o, null); }
        /// <summary>Reads one line: handles separated by spaces, "all", or a keyword; an empty line ends with what was picked.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions o, SelectionFilter filter)
        {
            var picked = new List<ObjectId>();
            while (true)
            {
                StandIn.Write("\n" + o.MessageForAdding + ": ");
                var s = StandIn.ReadLine();
                if (s == null) return new PromptSelectionResult(PromptStatus.Cancel, null);
                s = s.Trim();
                if (s.Length == 0) break;
                if (s.Equals("all", StringComparison.OrdinalIgnoreCase)) picked.AddRange(SpaceEntities());
                else
                {
                    var k = o.Keywords.Match(s);
                    if (k != null)
                    {
                        var args = new SelectionTextInputEventArgs(k.GlobalName);
                        if (!o.RaiseKeyword(k.GlobalName)) return new PromptSelectionResult(PromptStatus.Keyword, null);
                        continue;
                    }
                    foreach (var part in s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        ObjectId id; Point3d pick;
                        if (ParseEntity(part, out id, out pick)) picked.Add(id);
                    }
                }
                picked = picked.Where(i => Filters.Match(i, filter)).ToList();
                if (!o.AllowDuplicates) picked = picked.Distinct().ToList();
                StandIn.Write(picked.Count + " found");
                if (o.SingleOnly && picked.Count > 0) break;
            }
            return Result(picked);
        }

        // ---- jigs ----
        public PromptResult Drag(Jig jig)
        {
            var prompts = new JigPrompts();
            // The jig is sampled once, from one input line, whereas AutoCAD keeps sampling as the
            // cursor moves until a point or keyword is entered.
            var status = jig.Sample(prompts);
            if (prompts.Last == null) return new PromptResult(PromptStatus.Cancel, "");
            // A keyword's sample updates the jig too, so what it changed shows at once and the next point is sampled as such.
            if ((prompts.Last.Status == PromptStatus.OK || prompts.Last.Status == PromptStatus.Keyword) && status != SamplerStatus.Cancel) jig.Apply();
            if (status == SamplerStatus.Cancel && prompts.Last.Status == PromptStatus.OK) return new PromptResult(PromptStatus.Cancel, "");
            return prompts.Last;
        }
        /// <summary>
        /// The callback is never called and nothing is dragged, so only a point is asked for;
        /// AutoCAD calls the callback on each cursor move.
        /// </summary>
        public PromptResult Drag(SelectionSet selection, string message, DragCallback callback) { return GetPoint(message); }

        // ---- built-in commands sent by the code ----
        /// <summary>Runs a host built-in command with its arguments, as typed.</summary>
        public void Command(params object[] parameter)
        {
            foreach (var p in parameter)
            {
                string s;
                // A point goes as "x,y,z" text and an ObjectId as its handle text, so the commands
                // receive them as typed input, whereas AutoCAD passes an ObjectId as a selection
                // of that entity.
                if (p is Point3d pt) s = pt.X.ToString(CultureInfo.InvariantCulture) + "," + pt.Y.ToString(CultureInfo.InvariantCulture) + "," + pt.Z.ToString(CultureInfo.InvariantCulture);
                else if (p is ObjectId id) s = id.Handle.ToString();
                else s = Convert.ToString(p, CultureInfo.InvariantCulture);
                StandIn.Pending.AddLast(s);
            }
            RunPending();
        }
        internal static void RunPending()
        {
            while (StandIn.Pending.Count > 0)
            {
                var name = StandIn.ReadLine();
                if (name == null || name.Length == 0) continue;
                StandIn.RunCommand?.Invoke(name.TrimStart('_', '.', '-').Length == 0 ? name : name);
            }
        }
        /// <summary>
        /// Only centre, height and width are filled, from VIEWCTR, VIEWSIZE and SCREENSIZE;
        /// direction, target and twist keep their defaults, whereas AutoCAD's view carries the
        /// current ones.
        /// </summary>
        public ViewTableRecord GetCurrentView()
        {
            var v = new ViewTableRecord();
            var c = (Point3d)StandIn.GetVar("VIEWCTR"); var s = (Point2d)StandIn.GetVar("SCREENSIZE");
            double h = Convert.ToDouble(StandIn.GetVar("VIEWSIZE"));
            v.CenterPoint = new Point2d(c.X, c.Y); v.Height = h; v.Width = h * s.X / s.Y;
            return v;
        }
        /// <summary>
        /// ViewDirection, Target and ViewTwist are ignored. VIEWSIZE becomes the larger of the
        /// height and the height the width needs at the screen's aspect ratio: for example, height
        /// 10 and width 40 on a 16 by 9 screen give 40 × 9 / 16 = 22.5.
        /// </summary>
        public void SetCurrentView(ViewTableRecord value)
        {
            StandIn.SetVar("VIEWCTR", new Point3d(value.CenterPoint.X, value.CenterPoint.Y, 0));
            var s = (Point2d)StandIn.GetVar("SCREENSIZE");
            StandIn.SetVar("VIEWSIZE", Math.Max(value.Height, value.Width * s.Y / s.X));
        }
    }

    public delegate SamplerStatus DragCallback(Point3d current, ref Matrix3d transform);

}

namespace Autodesk.AutoCAD.DatabaseServices
{
    using Autodesk.AutoCAD.Geometry;
    public partial class ViewTableRecord : SymbolTableRecord
    {
        public Point2d CenterPoint { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
        public Point3d Target { get; set; }
        public double ViewTwist { get; set; }
    }
}
