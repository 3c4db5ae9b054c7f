// Stand-in for the AutoCAD API, written from the plug-ins' calls: a region, the flat area inside
// a closed curve, kept as its outline (arcs as short chords) and its plane's normal.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Region : Entity
    {
        internal List<Point3d> outline = new List<Point3d>();
        internal Vector3d normal = Vector3d.ZAxis;

        public Region() { }

        public Vector3d Normal { get { return normal; } }
        public double Area
        {
            get
            {
                // The outline's area in its own plane (Newell's method).
                var n = new Vector3d(0, 0, 0);
                for (int i = 0; i < outline.Count; i++)
                {
                    var p = outline[i]; var q = outline[(i + 1) % outline.Count];
                    n += new Vector3d((p.Y - q.Y) * (p.Z + q.Z), (p.Z - q.Z) * (p.X + q.X), (p.X - q.X) * (p.Y + q.Y));
                }
                return n.Length / 2;
            }
        }

        /// <summary>One region for each closed curve of the set; an open curve makes none.</summary>
        public static DBObjectCollection CreateFromCurves(DBObjectCollection curveSegments)
        {
            var regions = new DBObjectCollection();
            foreach (DBObject o in curveSegments)
            {
                var c = o as Curve;
                if (c == null || !(c.Closed || c.StartPoint.IsEqualTo(c.EndPoint))) continue;
                var r = new Region { normal = c.Normal };
                int steps = Math.Max(1, (int)Math.Round(c.EndParam - c.StartParam));
                bool straight = c is Polyline3d || (c is Polyline pl && !pl.HasBulges) || (c is Polyline2d p2 && p2.bulges.All(b => b == 0));
                int perStep = straight ? 1 : 16;
                double span = c.EndParam - c.StartParam;
                int count = (c is Circle) ? 64 : steps * perStep;
                for (int k = 0; k < count; k++)
                {
                    var p = c.GetPointAtParameter(c.StartParam + span * k / count);
                    if (r.outline.Count == 0 || !r.outline[r.outline.Count - 1].IsEqualTo(p)) r.outline.Add(p);
                }
                if (r.outline.Count < 3) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
                regions.Add(r);
            }
            return regions;
        }

        internal override IEnumerable<Point3d> ExtentPoints() { return outline; }
        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            for (int i = 0; i < outline.Count; i++) outline[i] = outline[i].TransformBy(transform);
            normal = normal.TransformBy(transform).GetNormal();
        }
    }
}
