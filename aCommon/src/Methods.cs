using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

// AutoCAD usings
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace aCommon
{
    /// <summary>
    /// Command line, system variable, handle and geometry helpers shared by the plug-ins. ToDistance
    /// and DistanceStringTo can also be called as extension methods (x.ToDistance(), s.DistanceStringTo()).
    /// </summary>
    public static class Methods
    {
        /// <summary>
        /// Two directions count as the same when they differ by no more than this many radians.
        /// </summary>
        const double angleTolerance = 1e-6;

        /// <summary>
        /// Two points count as the same when they are no further apart than this (drawing units).
        /// </summary>
        const double pointTolerance = 1e-8;

        #region command line
        /// <summary>
        /// Writes the value and a newline to the command line of the active drawing.
        /// </summary>
        public static void pln(object value)
        {
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            if (doc == null)
                return;
            doc.Editor.WriteMessage("{0}\n", Convert.ToString(value, CultureInfo.CurrentCulture));
        }

        public static void alert(string message)
        {
            AcadApp.ShowAlertDialog(message);
        }

        /// <summary>
        /// Runs the command held in a result buffer, as the native acedCmd does: the pointer is the
        /// UnmanagedObject of a ResultBuffer whose values are the command name and its answers, e.g.
        /// (5005 "._BLOCKICON") (5005 "blockName").
        /// </summary>
        public static void acedCmd(IntPtr resultBuffer)
        {
            ResultBuffer rb = ResultBuffer.Create(resultBuffer, false);
            if (rb == null)
                return;
            using (rb)
            {
                object[] parameters = rb.AsArray().Select(tv => tv.Value).ToArray();
                if (parameters.Length > 0)
                    AcadApp.DocumentManager.MdiActiveDocument.Editor.Command(parameters);
            }
        }

        /// <summary>
        /// Updates the preview icon of the named block with the BLOCKICON command.
        /// </summary>
        public static void runBlockIconCommand(string blockName)
        {
            AcadApp.DocumentManager.MdiActiveDocument.Editor.Command("._BLOCKICON", blockName);
        }
        #endregion

        #region units
        /// <summary>
        /// The value as a distance in the drawing's current units (LUNITS, LUPREC), e.g. 126.5 gives
        /// 10'-6 1/2" in architectural units and 126.5000 in decimal units.
        /// </summary>
        public static string ToDistance(this double value)
        {
            return Converter.DistanceToString(value);
        }

        /// <summary>
        /// Reads a distance as the command line accepts it and ToDistance writes it: a plain or
        /// scientific number (126.5, 1.2650E+02), feet and inches (10'-6 1/2", 10'6-1/2", 10'-6.5",
        /// 10', 6"), or inches with a fraction (126 1/2, 126-1/2, 1/2). Throws FormatException when
        /// the text is none of these, so callers can catch it as "not a distance".
        /// </summary>
        public static double DistanceStringTo(this string distance)
        {
            if (distance == null)
                throw new FormatException("No distance given.");

            string s = distance.Trim();
            double sign = 1.0;
            if (s.StartsWith("-") || s.StartsWith("+"))
            {
                if (s[0] == '-') sign = -1.0;
                s = s.Substring(1).TrimStart();
            }

            double value;
            if (s.Length > 0 && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return sign * value;

            // feet' [-] inches [- or space numerator/denominator] " ; or just the fraction.
            Match m = Regex.Match(s,
                @"^(?:(?<ft>\d+(?:\.\d*)?|\.\d+)\s*')?\s*-?\s*" +
                @"(?:(?<in>\d+(?:\.\d*)?|\.\d+)(?:(?:\s+|\s*-\s*)(?<num>\d+)\s*/\s*(?<den>\d+))?" +
                @"|(?<num>\d+)\s*/\s*(?<den>\d+))?\s*""?$");
            if (!m.Success || (!m.Groups["ft"].Success && !m.Groups["in"].Success && !m.Groups["num"].Success))
                throw new FormatException(string.Format("\"{0}\" is not a distance.", distance));

            double inches = 0.0;
            if (m.Groups["ft"].Success)
                inches += 12.0 * double.Parse(m.Groups["ft"].Value, CultureInfo.InvariantCulture);
            if (m.Groups["in"].Success)
                inches += double.Parse(m.Groups["in"].Value, CultureInfo.InvariantCulture);
            if (m.Groups["num"].Success)
            {
                double den = double.Parse(m.Groups["den"].Value, CultureInfo.InvariantCulture);
                if (den == 0.0)
                    throw new FormatException(string.Format("\"{0}\" is not a distance.", distance));
                inches += double.Parse(m.Groups["num"].Value, CultureInfo.InvariantCulture) / den;
            }
            return sign * inches;
        }
        #endregion

        #region application and system variables
        /// <summary>
        /// The major release as text, from ACADVER: "20.1s (LMS Tech)" gives "20" (AutoCAD
        /// 2015/2016), "19.1s" gives "19", "17.2s" gives "17".
        /// </summary>
        public static string acadVersionStr()
        {
            string acadVer = Convert.ToString(AcadApp.GetSystemVariable("ACADVER"), CultureInfo.InvariantCulture);
            Match m = Regex.Match(acadVer ?? "", @"^\s*(\d+)");
            return m.Success ? m.Groups[1].Value : "";
        }

        /// <summary>
        /// The major release as a number (17, 18, 19, 20, ...), or 0 when ACADVER cannot be read.
        /// </summary>
        public static int acadVersion()
        {
            int version;
            return int.TryParse(acadVersionStr(), NumberStyles.Integer, CultureInfo.InvariantCulture, out version) ? version : 0;
        }

        /// <summary>
        /// True when the host is the ProjectWorkspace edition (the OEM product the OEM att.ini and
        /// program folders belong to) rather than full AutoCAD: its product or program name, from
        /// the PRODUCT and PROGRAM system variables, names "Workspace".
        /// </summary>
        public static bool isWorkSpace()
        {
            foreach (string name in new[] { "PRODUCT", "PROGRAM" })
            {
                try
                {
                    string value = Convert.ToString(AcadApp.GetSystemVariable(name), CultureInfo.InvariantCulture);
                    if (value != null && value.IndexOf("workspace", StringComparison.OrdinalIgnoreCase) >= 0)
                        return true;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception)
                {
                    // A host without the variable is not the OEM edition.
                }
            }
            return false;
        }

        /// <summary>
        /// True when the current viewport looks straight down the Z axis of the current UCS
        /// (VIEWDIR 0,0,z with z positive), as after PLAN.
        /// </summary>
        public static bool isPlanView()
        {
            Vector3d viewDir = ((Point3d)AcadApp.GetSystemVariable("VIEWDIR")).GetAsVector();
            return viewDir.Z > 0 && Math.Sqrt(viewDir.X * viewDir.X + viewDir.Y * viewDir.Y) <= angleTolerance * viewDir.Length;
        }

        /// <summary>
        /// The upper-right corner of the current view, from VIEWCTR, VIEWSIZE (the view height) and
        /// the SCREENSIZE proportions. The editor is accepted for callers that hold one; the view
        /// is always the active drawing's.
        /// </summary>
        public static Point3d getCurrentViewMax(Editor ed)
        {
            Point3d center = (Point3d)AcadApp.GetSystemVariable("VIEWCTR");
            double height = Convert.ToDouble(AcadApp.GetSystemVariable("VIEWSIZE"));
            double width = height * screenWidthToHeight();
            return new Point3d(center.X + width / 2.0, center.Y + height / 2.0, center.Z);
        }

        /// <summary>
        /// The lower-left corner of the current view; see getCurrentViewMax.
        /// </summary>
        public static Point3d getCurrentViewMin(Editor ed)
        {
            Point3d center = (Point3d)AcadApp.GetSystemVariable("VIEWCTR");
            double height = Convert.ToDouble(AcadApp.GetSystemVariable("VIEWSIZE"));
            double width = height * screenWidthToHeight();
            return new Point3d(center.X - width / 2.0, center.Y - height / 2.0, center.Z);
        }

        private static double screenWidthToHeight()
        {
            Point2d screen = (Point2d)AcadApp.GetSystemVariable("SCREENSIZE");
            return screen.Y > 0 ? screen.X / screen.Y : 1.0;
        }

        /// <summary>
        /// The length in drawing units that the given number of screen pixels covers in the current
        /// view (VIEWSIZE over the SCREENSIZE height), so a size built from it looks the same
        /// whatever the zoom.
        /// </summary>
        private static double screenPixels(double pixels)
        {
            Point2d screen = (Point2d)AcadApp.GetSystemVariable("SCREENSIZE");
            double viewHeight = Convert.ToDouble(AcadApp.GetSystemVariable("VIEWSIZE"));
            return screen.Y > 0 ? viewHeight / screen.Y * pixels : viewHeight / 100.0 * pixels;
        }

        // The screenAspectRatio family gives ten on-screen sizes in drawing units, 2 pixels apart;
        // 015 uses them as pick-square sizes (0 = smallest, 04 the default) and a marker width (05),
        // and the wall jig as a text height (10).
        /// <summary>2 pixels in drawing units: the smallest pick size.</summary>
        public static double screenAspectRatio() { return screenPixels(2); }
        /// <summary>4 pixels in drawing units.</summary>
        public static double screenAspectRatio02() { return screenPixels(4); }
        /// <summary>6 pixels in drawing units.</summary>
        public static double screenAspectRatio03() { return screenPixels(6); }
        /// <summary>8 pixels in drawing units: the default pick size.</summary>
        public static double screenAspectRatio04() { return screenPixels(8); }
        /// <summary>10 pixels in drawing units: the selection marker's width.</summary>
        public static double screenAspectRatio05() { return screenPixels(10); }
        /// <summary>12 pixels in drawing units.</summary>
        public static double screenAspectRatio06() { return screenPixels(12); }
        /// <summary>14 pixels in drawing units.</summary>
        public static double screenAspectRatio07() { return screenPixels(14); }
        /// <summary>16 pixels in drawing units.</summary>
        public static double screenAspectRatio08() { return screenPixels(16); }
        /// <summary>18 pixels in drawing units.</summary>
        public static double screenAspectRatio09() { return screenPixels(18); }
        /// <summary>20 pixels in drawing units: a text height readable at any zoom.</summary>
        public static double screenAspectRatio10() { return screenPixels(20); }
        #endregion

        #region handles
        /// <summary>
        /// The id of the object with this hexadecimal handle (as listings print it, e.g. "2A3"), or
        /// ObjectId.Null when the text is empty, not a handle, or names no object of the database.
        /// </summary>
        public static ObjectId objectIDFromHandle(Database db, string handle)
        {
            if (db == null || !Common.valid.str(handle))
                return ObjectId.Null;
            try
            {
                return db.GetObjectId(false, new Handle(Convert.ToInt64(handle.Trim(), 16)), 0);
            }
            catch (FormatException) { }
            catch (OverflowException) { }
            catch (Autodesk.AutoCAD.Runtime.Exception) { }
            return ObjectId.Null;
        }

        /// <summary>
        /// The object's handle as hexadecimal text, the form objectIDFromHandle reads back; null for
        /// a null id.
        /// </summary>
        public static string HandleFromObjectID(Database db, ObjectId id)
        {
            if (id.IsNull)
                return null;
            return id.Handle.ToString();
        }
        #endregion

        #region geometry
        /// <summary>
        /// Like AutoLISP's (inters pt1 pt2 pt3 pt4 onseg): the point where the line through pt1 and
        /// pt2 meets the line through pt3 and pt4. With onSegment true the point must lie on both
        /// segments. The array holds that one point, or is empty when the lines are parallel, do
        /// not meet in 3D, or (onSegment) meet outside a segment; it is never null.
        /// </summary>
        public static Point3d[] inters(Point3d pt1, Point3d pt2, Point3d pt3, Point3d pt4, bool onSegment)
        {
            Vector3d u = pt2 - pt1;
            Vector3d v = pt4 - pt3;
            Vector3d w = pt1 - pt3;
            double uu = u.DotProduct(u), uv = u.DotProduct(v), vv = v.DotProduct(v);
            if (uu == 0.0 || vv == 0.0)
                return new Point3d[0];
            // Parallel (or collinear) lines have no single crossing.
            if (u.CrossProduct(v).Length <= angleTolerance * Math.Sqrt(uu) * Math.Sqrt(vv))
                return new Point3d[0];

            double uw = u.DotProduct(w), vw = v.DotProduct(w);
            double denominator = uu * vv - uv * uv;
            double t = (uv * vw - vv * uw) / denominator;
            double s = (uu * vw - uv * uw) / denominator;
            Point3d onFirst = pt1 + u * t;
            Point3d onSecond = pt3 + v * s;

            // Lines in different planes only pass each other.
            double tolerance = pointTolerance * Math.Max(1.0, Math.Max(Math.Sqrt(uu), Math.Sqrt(vv)));
            if (onFirst.DistanceTo(onSecond) > tolerance)
                return new Point3d[0];

            if (onSegment)
            {
                double tT = pointTolerance / Math.Sqrt(uu);
                double tS = pointTolerance / Math.Sqrt(vv);
                if (t < -tT || t > 1.0 + tT || s < -tS || s > 1.0 + tS)
                    return new Point3d[0];
            }
            return new Point3d[] { onFirst };
        }

        /// <summary>
        /// The crossing of the two lines extended (onSegment false): the callers build short
        /// direction lines (e.g. a 1-unit perpendicular) and need where they meet when extended.
        /// </summary>
        public static Point3d[] inters(Point3d pt1, Point3d pt2, Point3d pt3, Point3d pt4)
        {
            return inters(pt1, pt2, pt3, pt4, false);
        }

        /// <summary>
        /// The foot of the perpendicular from the point onto the line, extended past its ends: the
        /// callers test whether an end of one wall line falls on the other. Empty for a zero-length
        /// line.
        /// </summary>
        public static Point3d[] inters(Line line, Point3d point)
        {
            Point3d foot;
            if (!perpendicularFoot(line.StartPoint, line.EndPoint, point, out foot))
                return new Point3d[0];
            return new Point3d[] { foot };
        }

        private static bool perpendicularFoot(Point3d lineStart, Point3d lineEnd, Point3d point, out Point3d foot)
        {
            Vector3d dir = lineEnd - lineStart;
            double length2 = dir.DotProduct(dir);
            foot = lineStart;
            if (length2 == 0.0)
                return false;
            foot = lineStart + dir * ((point - lineStart).DotProduct(dir) / length2);
            return true;
        }

        public static bool arePointsEqual(Point3d point1, Point3d point2)
        {
            return point1.DistanceTo(point2) <= pointTolerance;
        }

        /// <summary>
        /// The angle in the XY plane from the first point to the second, 0 to 2π radians, as
        /// AutoLISP's (angle pt1 pt2).
        /// </summary>
        public static double getAngleBetween(Point3d fromPoint, Point3d toPoint)
        {
            double a = Math.Atan2(toPoint.Y - fromPoint.Y, toPoint.X - fromPoint.X);
            return a < 0 ? a + 2.0 * Math.PI : a;
        }

        /// <summary>
        /// True when both angles give the same line direction. A line drawn the other way round
        /// (π apart) counts as the same, so wall faces group by direction whichever end they were
        /// drawn from.
        /// </summary>
        public static bool areSameAngle(double angle1, double angle2)
        {
            double d = Math.Abs(angle1 - angle2) % Math.PI;
            return Math.Min(d, Math.PI - d) <= angleTolerance;
        }

        /// <summary>
        /// The distinct directions of the lines, each as an angle from 0 up to π, in the order they
        /// first appear; lines that areSameAngle share one entry.
        /// </summary>
        public static double[] getAngles(Line[] lines)
        {
            List<double> angles = new List<double>();
            foreach (Line line in lines)
            {
                if (line == null)
                    continue;
                double a = line.Angle % Math.PI;
                if (!angles.Any(x => areSameAngle(x, a)))
                    angles.Add(a);
            }
            return angles.ToArray();
        }

        /// <summary>
        /// True when the two lines (ids of Line entities) run in the same direction, either way
        /// round. False when either is not a line.
        /// </summary>
        public static bool isParallel(ObjectId line1, ObjectId line2)
        {
            Point3d[] starts, ends;
            if (!readLines(new[] { line1, line2 }, out starts, out ends))
                return false;
            return parallel(ends[0] - starts[0], ends[1] - starts[1]);
        }

        /// <summary>
        /// The direction, as an angle in the XY plane, square to the first line and pointing to
        /// the second (toward its midpoint), e.g. from one face of a wall across to its other face.
        /// 0 when either id is not a line.
        /// </summary>
        public static double angleBetweenLines(ObjectId line1, ObjectId line2)
        {
            Point3d[] starts, ends;
            if (!readLines(new[] { line1, line2 }, out starts, out ends))
                return 0.0;
            Point3d mid2 = starts[1] + (ends[1] - starts[1]) / 2.0;
            Point3d foot;
            if (!perpendicularFoot(starts[0], ends[0], mid2, out foot) || arePointsEqual(foot, mid2))
                return getAngleBetween(starts[0], ends[0]);
            return getAngleBetween(foot, mid2);
        }

        /// <summary>
        /// Of three lines, the two that are parallel, in pick order; the third must run another
        /// way. Both entries are ObjectId.Null when there is no such pair.
        /// </summary>
        public static ObjectId[] areParallel(ObjectId id0, ObjectId id1, ObjectId id2)
        {
            return pairParallel(new[] { id0, id1, id2 }, true);
        }

        /// <summary>
        /// The four lines ordered as two parallel pairs running different ways: entries 0-1 are
        /// one pair, 2-3 the other. All entries are ObjectId.Null when the lines do not form them.
        /// </summary>
        public static ObjectId[] areParallel(ObjectId id0, ObjectId id1, ObjectId id2, ObjectId id3)
        {
            return pairParallel(new[] { id0, id1, id2, id3 }, true);
        }

        /// <summary>
        /// As the four-line form; with differentDirections false the pairs may also run the same
        /// way (each line is paired with the nearest parallel one, e.g. two walls side by side).
        /// </summary>
        public static ObjectId[] areParallel(ObjectId id0, ObjectId id1, ObjectId id2, ObjectId id3, bool differentDirections)
        {
            return pairParallel(new[] { id0, id1, id2, id3 }, differentDirections);
        }

        /// <summary>
        /// The six lines ordered as three parallel pairs running different ways (entries 0-1, 2-3,
        /// 4-5). All entries are ObjectId.Null when the lines do not form them.
        /// </summary>
        public static ObjectId[] areParallel(ObjectId id0, ObjectId id1, ObjectId id2, ObjectId id3, ObjectId id4, ObjectId id5)
        {
            return pairParallel(new[] { id0, id1, id2, id3, id4, id5 }, true);
        }

        /// <summary>
        /// As the six-line form; with differentDirections false the pairs may also run the same
        /// way, e.g. a closed L: one pair one way and the two faces of two walls the other way.
        /// </summary>
        public static ObjectId[] areParallel(ObjectId id0, ObjectId id1, ObjectId id2, ObjectId id3, ObjectId id4, ObjectId id5, bool differentDirections)
        {
            return pairParallel(new[] { id0, id1, id2, id3, id4, id5 }, differentDirections);
        }

        /// <summary>
        /// True when the lines of the first pair are square to the lines of the second pair.
        /// </summary>
        public static bool arePerpendicular(ObjectId pair0Line0, ObjectId pair0Line1, ObjectId pair1Line0, ObjectId pair1Line1)
        {
            Point3d[] starts, ends;
            if (!readLines(new[] { pair0Line0, pair0Line1, pair1Line0, pair1Line1 }, out starts, out ends))
                return false;
            for (int i = 0; i < 2; i++)
                for (int j = 2; j < 4; j++)
                {
                    Vector3d a = (ends[i] - starts[i]).GetNormal();
                    Vector3d b = (ends[j] - starts[j]).GetNormal();
                    if (Math.Abs(a.DotProduct(b)) > angleTolerance)
                        return false;
                }
            return true;
        }

        /// <summary>
        /// Pairs each line, in pick order, with the nearest unpaired line parallel to it. The result
        /// has one entry per paired line (pairs in the order of their first line); a line left over
        /// from an odd count stays out. All entries are Null when a line cannot be paired, or when
        /// differentDirections is set and two groups (the left-over line included) run the same way.
        /// </summary>
        private static ObjectId[] pairParallel(ObjectId[] ids, bool differentDirections)
        {
            ObjectId[] result = new ObjectId[ids.Length - ids.Length % 2];
            Point3d[] starts, ends;
            if (!readLines(ids, out starts, out ends))
                return result;

            int n = ids.Length;
            bool[] used = new bool[n];
            List<int[]> groups = new List<int[]>();
            for (int i = 0; i < n; i++)
            {
                if (used[i])
                    continue;
                used[i] = true;
                int best = -1;
                double bestDistance = double.MaxValue;
                for (int j = 0; j < n; j++)
                {
                    if (used[j] || !parallel(ends[i] - starts[i], ends[j] - starts[j]))
                        continue;
                    Point3d foot;
                    perpendicularFoot(starts[i], ends[i], starts[j], out foot);
                    double distance = foot.DistanceTo(starts[j]);
                    if (distance < bestDistance)
                    {
                        bestDistance = distance;
                        best = j;
                    }
                }
                if (best >= 0)
                {
                    used[best] = true;
                    groups.Add(new[] { i, best });
                }
                else
                    groups.Add(new[] { i });
            }

            if (groups.Count(g => g.Length == 2) * 2 != result.Length)
                return result;

            if (differentDirections)
                for (int a = 0; a < groups.Count; a++)
                    for (int b = a + 1; b < groups.Count; b++)
                    {
                        int la = groups[a][0], lb = groups[b][0];
                        if (parallel(ends[la] - starts[la], ends[lb] - starts[lb]))
                            return result;
                    }

            int k = 0;
            foreach (int[] g in groups.Where(g => g.Length == 2))
            {
                result[k++] = ids[g[0]];
                result[k++] = ids[g[1]];
            }
            return result;
        }

        private static bool parallel(Vector3d a, Vector3d b)
        {
            double la = a.Length, lb = b.Length;
            if (la == 0.0 || lb == 0.0)
                return false;
            return a.CrossProduct(b).Length <= angleTolerance * la * lb;
        }

        /// <summary>
        /// Reads the start and end points of Line entities. False when any id is null, erased or
        /// not a line.
        /// </summary>
        private static bool readLines(ObjectId[] ids, out Point3d[] starts, out Point3d[] ends)
        {
            starts = new Point3d[ids.Length];
            ends = new Point3d[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                ObjectId id = ids[i];
                if (id.IsNull || id.IsErased)
                    return false;
                using (Transaction tr = id.Database.TransactionManager.StartOpenCloseTransaction())
                {
                    Line line = tr.GetObject(id, OpenMode.ForRead) as Line;
                    if (line == null)
                        return false;
                    starts[i] = line.StartPoint;
                    ends[i] = line.EndPoint;
                    tr.Commit();
                }
            }
            return true;
        }
        #endregion
    }
}
