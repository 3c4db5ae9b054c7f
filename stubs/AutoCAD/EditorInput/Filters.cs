// Stand-in only: the selection filter rules (DXF group codes with AutoCAD wildcards and -4 operators)
// and the crossing test that the Editor's selection methods use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    internal static class Filters
    {
        /// <summary>AutoCAD wildcard match: comma-separated patterns, *, ?, #, @, ., ~, [..] and ` escapes.</summary>
        internal static bool WcMatch(string value, string pattern)
        {
            foreach (var raw in SplitPatterns(pattern))
            {
                var p = raw; bool negate = false;
                if (p.StartsWith("~")) { negate = true; p = p.Substring(1); }
                var rx = new System.Text.StringBuilder("^");
                for (int i = 0; i < p.Length; i++)
                {
                    char c = p[i];
                    switch (c)
                    {
                        case '*': rx.Append(".*"); break;
                        case '?': rx.Append('.'); break;
                        case '#': rx.Append("[0-9]"); break;
                        case '@': rx.Append("[A-Za-z]"); break;
                        case '.': rx.Append("[^A-Za-z0-9]"); break;
                        case '`': if (i + 1 < p.Length) rx.Append(Regex.Escape(p[++i].ToString())); break;
                        case '[':
                            int j = p.IndexOf(']', i + 1);
                            if (j < 0) { rx.Append("\\["); break; }
                            var set = p.Substring(i + 1, j - i - 1);
                            rx.Append(set.StartsWith("~") ? "[^" + set.Substring(1).Replace("\\", "\\\\") + "]" : "[" + set.Replace("\\", "\\\\") + "]");
                            i = j; break;
                        default: rx.Append(Regex.Escape(c.ToString())); break;
                    }
                }
                rx.Append('$');
                bool m = Regex.IsMatch(value ?? "", rx.ToString(), RegexOptions.IgnoreCase);
                if (m != negate) return true;
            }
            return false;
        }
        static IEnumerable<string> SplitPatterns(string pattern)
        {
            var cur = new System.Text.StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                if (pattern[i] == '`' && i + 1 < pattern.Length) { cur.Append(pattern[i]).Append(pattern[++i]); continue; }
                if (pattern[i] == ',') { yield return cur.ToString(); cur.Clear(); continue; }
                cur.Append(pattern[i]);
            }
            yield return cur.ToString();
        }

        /// <summary>The value an entity holds for a DXF group code, or null when it has none.</summary>
        internal static object Value(Entity e, int code)
        {
            switch (code)
            {
                case 0: return RXClassName(e);
                case 2: return e is BlockReference br ? br.Name : e is AttributeDefinition ad ? ad.Tag : e is AttributeReference ar ? ar.Tag : null;
                case 6: return e.Linetype;
                case 8: return e.Layer;
                case 62: return (int)e.ColorIndex;
                case 66: return e is BlockReference b ? (b.attributes.Any(i => !i.IsErased) ? 1 : 0) : 0;
                case 67: return e.OwnerId.Target is BlockTableRecord btr && btr.name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
                // Any paper-space owner gives the fixed layout name Layout1 here. AutoCAD instead
                // gives the name of the layout the entity lies on.
                case 410: return e.OwnerId.Target is BlockTableRecord o && o.name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase) ? "Layout1" : "Model";
                case 1: return e is DBText t ? t.TextString : e is MText mt ? mt.Contents : null;
                case 7: return e is DBText t7 ? t7.TextStyleName : null;
                case 40: return e is Circle c ? (object)c.Radius : e is DBText t40 ? (object)t40.Height : null;
                case 70: return e is Polyline pl ? (object)(pl.Closed ? 1 : 0) : null;
                case 1001:
                    return e.XData?.AsArray().Where(v => v.TypeCode == 1001).Select(v => (string)v.Value).ToArray();
            }
            // Group codes not handled above give null, so a filter on them fails here unless the *
            // relational operator comes first. AutoCAD filters on those codes too, for example
            // point codes such as 10.
            return null;
        }
        static string RXClassName(Entity e) { return DxfNames.Of(e.GetType()); }

        internal static bool Match(ObjectId id, SelectionFilter filter)
        {
            if (filter == null) return true;
            var e = id.Target as Entity;
            if (e == null) return false;
            int pos = 0;
            return EvalAnd(e, filter.Values, ref pos, null);
        }

        // Evaluates values from pos until the closing operator (or the end); the group is AND or OR.
        static bool EvalAnd(Entity e, TypedValue[] v, ref int pos, string close)
        {
            bool isOr = close == "OR>", isXor = close == "XOR>", isNot = close == "NOT>";
            var results = new List<bool>();
            while (pos < v.Length)
            {
                var tv = v[pos++];
                if (tv.TypeCode == -4)
                {
                    var op = ((string)tv.Value).Trim().ToUpperInvariant();
                    if (op.EndsWith(">") && op.Length > 1 && !IsRelational(op)) break;
                    if (op.StartsWith("<") && !IsRelational(op)) { results.Add(EvalAnd(e, v, ref pos, op.Substring(1) + ">")); continue; }
                    // A relational operator applies to the next value.
                    if (pos < v.Length) { var next = v[pos++]; results.Add(Compare(e, next, op)); }
                    continue;
                }
                results.Add(Test(e, tv));
            }
            if (isOr) return results.Any(r => r);
            if (isXor) return results.Count(r => r) == 1;
            if (isNot) return !results.All(r => r);
            return results.All(r => r);
        }
        static bool IsRelational(string op) { return op == "<" || op == ">" || op == "<=" || op == ">=" || op == "=" || op == "!=" || op == "/=" || op == "<>" || op == "*"; }

        static bool Test(Entity e, TypedValue tv)
        {
            var have = Value(e, tv.TypeCode);
            if (tv.TypeCode == 1001)
            {
                var apps = have as string[];
                return apps != null && apps.Any(a => WcMatch(a, Convert.ToString(tv.Value)));
            }
            if (have == null) return false;
            if (have is string s) return WcMatch(s, Convert.ToString(tv.Value, CultureInfo.InvariantCulture));
            try { return Convert.ToDouble(have) == Convert.ToDouble(tv.Value, CultureInfo.InvariantCulture); } catch { return false; }
        }

        static bool Compare(Entity e, TypedValue tv, string op)
        {
            var have = Value(e, tv.TypeCode);
            if (op == "*") return true;
            if (have == null) return false;
            if (have is string) return op == "=" ? Test(e, tv) : (op == "!=" || op == "/=" || op == "<>") && !Test(e, tv);
            double a = Convert.ToDouble(have), b = Convert.ToDouble(tv.Value, CultureInfo.InvariantCulture);
            switch (op)
            {
                case "<": return a < b;
                case ">": return a > b;
                case "<=": return a <= b;
                case ">=": return a >= b;
                case "=": return a == b;
                default: return a != b;
            }
        }

        /// <summary>True when any sampled point of the entity lies inside the polygon or any of its edges crosses the polygon's.</summary>
        internal static bool Crosses(Entity e, List<Point3d> polygon)
        {
            var pts = new List<Point3d>();
            if (e is Curve c)
            {
                // A curve is reduced to 33 points evenly spaced in parameter and joined by
                // straight segments. A crossing that falls between two samples can therefore go
                // unseen, whereas AutoCAD tests the curve itself.
                try { for (int i = 0; i <= 32; i++) pts.Add(c.GetPointAtParameter(c.StartParam + (c.EndParam - c.StartParam) * i / 32)); } catch (Runtime.Exception) { }
            }
            else
            {
                // Any other entity stands in as the rectangle of its geometric extents. A polygon
                // that only touches the empty corners of those extents still counts as crossing,
                // where AutoCAD tests the entity's own geometry.
                try { var x = e.GeometricExtents; pts.AddRange(new[] { x.MinPoint, new Point3d(x.MaxPoint.X, x.MinPoint.Y, 0), x.MaxPoint, new Point3d(x.MinPoint.X, x.MaxPoint.Y, 0), x.MinPoint }); }
                catch (Runtime.Exception) { }
            }
            if (pts.Any(p => Inside(p, polygon))) return true;
            for (int i = 0; i + 1 < pts.Count; i++)
                for (int j = 0; j < polygon.Count; j++)
                    if (SegmentsCross(pts[i], pts[i + 1], polygon[j], polygon[(j + 1) % polygon.Count])) return true;
            // An entity whose extents hold the whole polygon (e.g. a block around it) crosses it too.
            return polygon.Count > 0 && !(e is Curve) && pts.Count > 0 && Inside(polygon[0], pts);
        }
        static bool Inside(Point3d p, List<Point3d> poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
                if ((poly[i].Y > p.Y) != (poly[j].Y > p.Y) && p.X < (poly[j].X - poly[i].X) * (p.Y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X)
                    inside = !inside;
            return inside;
        }
        static bool SegmentsCross(Point3d a, Point3d b, Point3d c, Point3d d)
        {
            Func<Point3d, Point3d, Point3d, double> cross = (o, p, q) => (p.X - o.X) * (q.Y - o.Y) - (p.Y - o.Y) * (q.X - o.X);
            double d1 = cross(c, d, a), d2 = cross(c, d, b), d3 = cross(a, b, c), d4 = cross(a, b, d);
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }
    }
}
