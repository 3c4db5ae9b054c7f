// Stand-in for the AutoCAD API, written from the plug-ins' calls (002 blockTools makeSymbols): a hatch
// with its pattern and boundary loops. AppendLoop copies the outline of the boundary polylines, so the
// hatch keeps its own geometry (extents, transforms, DXF) whether or not it is associative.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum HatchPatternType { UserDefined = 0, PreDefined = 1, CustomDefined = 2 }

    [System.Flags]
    public enum HatchLoopTypes
    {
        Default = 0, External = 1, Polyline = 2, Derived = 4, Textbox = 8, Outermost = 16, NotClosed = 32,
        SelfIntersecting = 64, TextIsland = 128, Duplicate = 256
    }

    public partial class Hatch : Entity
    {
        /// <summary>Stand-in only: one boundary loop, its vertices with bulges (never changed in place).</summary>
        internal sealed class Loop
        {
            public HatchLoopTypes Type;
            public Point2d[] Points;
            public double[] Bulges;
        }

        internal string patternName = "";
        internal HatchPatternType patternType = HatchPatternType.PreDefined;
        internal bool associative;
        internal double elevation;
        internal List<Loop> loops = new List<Loop>();

        public Hatch() { }
        public string PatternName { get { return patternName; } }
        public bool IsSolidFill { get { return string.Equals(patternName, "SOLID", System.StringComparison.OrdinalIgnoreCase); } }
        public bool Associative { get { return associative; } set { AssertWriteEnabled(); associative = value; } }
        public int NumberOfLoops { get { return loops.Count; } }
        public double Elevation { get { return elevation; } set { AssertWriteEnabled(); elevation = value; } }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;

        public void SetHatchPattern(HatchPatternType patType, string patName)
        {
            AssertWriteEnabled();
            patternType = patType;
            patternName = patName ?? "";
        }

        /// <summary>Adds a loop bounded by the given database-resident polylines, in turn.</summary>
        public void AppendLoop(HatchLoopTypes loopType, ObjectIdCollection dbObjIds)
        {
            AssertWriteEnabled();
            if (associative && db == null) throw new Runtime.Exception(ErrorStatus.NotInDatabase, "eNotInDatabase");
            var pts = new List<Point2d>(); var bulges = new List<double>();
            foreach (ObjectId id in dbObjIds)
            {
                var pl = id.Target as Polyline;
                if (pl == null || id.IsErased) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
                foreach (var v in pl.vertices) { pts.Add(v.Pt); bulges.Add(v.Bulge); }
                elevation = pl.elevation;
            }
            if (pts.Count < 2) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
            loops.Add(new Loop { Type = loopType, Points = pts.ToArray(), Bulges = bulges.ToArray() });
        }

        internal Polyline LoopOutline(Loop l)
        {
            var pl = new Polyline { closed = true, elevation = elevation };
            for (int i = 0; i < l.Points.Length; i++) pl.vertices.Add(new Polyline.Vertex { Pt = l.Points[i], Bulge = l.Bulges[i] });
            return pl;
        }

        internal override IEnumerable<Point3d> ExtentPoints()
        {
            return loops.SelectMany(l => LoopOutline(l).ExtentPoints());
        }

        public override void TransformBy(Matrix3d m)
        {
            AssertWriteEnabled();
            bool mirrored = m.CoordinateSystem3d.Xaxis.CrossProduct(m.CoordinateSystem3d.Yaxis).Z < 0;
            loops = loops.Select(l => new Loop
            {
                Type = l.Type,
                Points = l.Points.Select(p => { var q = new Point3d(p.X, p.Y, elevation).TransformBy(m); return new Point2d(q.X, q.Y); }).ToArray(),
                Bulges = l.Bulges.Select(b => mirrored ? -b : b).ToArray()
            }).ToList();
            elevation = new Point3d(0, 0, elevation).TransformBy(m).Z;
        }
    }
}
