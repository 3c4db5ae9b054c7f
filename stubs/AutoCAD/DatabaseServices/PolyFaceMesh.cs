// Stand-in for the AutoCAD API, written from the plug-ins' calls: the polyface mesh (a POLYLINE
// of vertices and face records). The code only tells it apart from other entities.
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class PolyFaceMesh : Entity
    {
        internal List<Point3d> vertices = new List<Point3d>();

        public PolyFaceMesh() { }

        internal override IEnumerable<Point3d> ExtentPoints() { return vertices; }
        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            for (int i = 0; i < vertices.Count; i++) vertices[i] = vertices[i].TransformBy(transform);
        }
    }
}
