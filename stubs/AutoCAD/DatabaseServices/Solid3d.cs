// Stand-in for the AutoCAD API, written from the plug-ins' calls: a 3D solid made of the prisms
// that extruding regions gives (outline plus extrusion vector). A union keeps both solids' prisms
// in the first and leaves the second empty, as AutoCAD does.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum BooleanOperationType { BoolUnite = 0, BoolIntersect = 1, BoolSubtract = 2 }

    public partial class Solid3d : Entity
    {
        internal sealed class Prism : ICloneableState
        {
            public List<Point3d> Outline = new List<Point3d>();
            public Vector3d Extrusion;
            public object CloneState() { return new Prism { Outline = Outline.ToList(), Extrusion = Extrusion }; }
        }
        internal List<Prism> prisms = new List<Prism>();

        public Solid3d() { }

        /// <summary>True when the solid holds no volume (new, or emptied by a union).</summary>
        public bool IsNull { get { return prisms.Count == 0; } }

        /// <summary>The region swept along its normal by height; a taper is not modelled.</summary>
        public void Extrude(Region region, double height, double taperAngle)
        {
            AssertWriteEnabled();
            if (region == null || region.outline.Count < 3) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
            prisms.Clear();
            prisms.Add(new Prism { Outline = region.outline.ToList(), Extrusion = region.normal.GetNormal() * height });
        }

        public void BooleanOperation(BooleanOperationType operation, Solid3d solid)
        {
            AssertWriteEnabled();
            if (operation != BooleanOperationType.BoolUnite) throw new Runtime.Exception(ErrorStatus.NotApplicable, "eNotApplicable");
            solid.AssertWriteEnabled();
            if (ReferenceEquals(solid, this)) return;
            foreach (var p in solid.prisms) prisms.Add((Prism)p.CloneState());
            solid.prisms.Clear();
        }

        internal override IEnumerable<Point3d> ExtentPoints()
        {
            foreach (var p in prisms)
                foreach (var q in p.Outline) { yield return q; yield return q + p.Extrusion; }
        }
        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            foreach (var p in prisms)
            {
                for (int i = 0; i < p.Outline.Count; i++) p.Outline[i] = p.Outline[i].TransformBy(transform);
                p.Extrusion = p.Extrusion.TransformBy(transform);
            }
        }
    }
}
