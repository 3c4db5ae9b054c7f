// Stand-in for the AutoCAD API, written from the plug-ins' calls: a mesh entity (vertices and
// faces) and the faceting of a solid into mesh data. A solid's prisms facet into their bottom, top
// and side faces.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class MeshFaceterData
    {
        public MeshFaceterData() { }
        /// <summary>
        /// Every argument is ignored in this stub, so GetObjectMesh gives the same faces whatever
        /// the settings, whereas in AutoCAD these values control how finely surfaces are faceted.
        /// </summary>
        public MeshFaceterData(double maxAspectRatio, double maxEdgeLength, double maxFaceAngle, int faceterDevSurface, int faceterDevNormal, int faceterGridRatio, int faceterMeshType, int faceterMinUGrid, int faceterMinVGrid, int faceterMaxGrid) { }
    }

    public partial class MeshDataCollection
    {
        public Point3dCollection VertexArray { get; } = new Point3dCollection();
        /// <summary>Each face as its vertex count followed by its vertex indices.</summary>
        public Int32Collection FaceArray { get; } = new Int32Collection();
    }

    public partial class SubDMesh : Entity
    {
        internal List<Point3d> vertices = new List<Point3d>();
        internal List<int> faces = new List<int>();
        internal int smoothLevel;

        public SubDMesh() { }

        public Point3dCollection Vertices { get { var c = new Point3dCollection(); foreach (var p in vertices) c.Add(p); return c; } }
        public int NumberOfVertices { get { return vertices.Count; } }

        public void SetSubDMesh(Point3dCollection vertexArray, Int32Collection indexArray, int smoothLevel)
        {
            AssertWriteEnabled();
            vertices = vertexArray.Cast<Point3d>().ToList();
            faces = indexArray.Cast<int>().ToList();
            this.smoothLevel = smoothLevel;
        }

        /// <summary>The mesh data of a solid or region.</summary>
        public static MeshDataCollection GetObjectMesh(Entity entity, MeshFaceterData faceter)
        {
            var data = new MeshDataCollection();
            var solid = entity as Solid3d;
            var region = entity as Region;
            if (solid == null && region == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "eNotApplicable");
            if (region != null) Face(data, region.outline, false);
            else
                foreach (var p in solid.prisms)
                {
                    int n = p.Outline.Count, b = data.VertexArray.Count;
                    foreach (var q in p.Outline) data.VertexArray.Add(q);
                    foreach (var q in p.Outline) data.VertexArray.Add(q + p.Extrusion);
                    data.FaceArray.Add(n); for (int i = n - 1; i >= 0; i--) data.FaceArray.Add(b + i);
                    data.FaceArray.Add(n); for (int i = 0; i < n; i++) data.FaceArray.Add(b + n + i);
                    for (int i = 0; i < n; i++)
                    {
                        int j = (i + 1) % n;
                        data.FaceArray.Add(4); data.FaceArray.Add(b + i); data.FaceArray.Add(b + j); data.FaceArray.Add(b + n + j); data.FaceArray.Add(b + n + i);
                    }
                }
            return data;
        }
        static void Face(MeshDataCollection data, List<Point3d> outline, bool reverse)
        {
            int b = data.VertexArray.Count;
            foreach (var q in outline) data.VertexArray.Add(q);
            data.FaceArray.Add(outline.Count);
            for (int i = 0; i < outline.Count; i++) data.FaceArray.Add(b + (reverse ? outline.Count - 1 - i : i));
        }

        internal override IEnumerable<Point3d> ExtentPoints() { return vertices; }
        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            for (int i = 0; i < vertices.Count; i++) vertices[i] = vertices[i].TransformBy(transform);
        }
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public partial class Int32Collection : System.Collections.ObjectModel.Collection<int>
    {
        public Int32Collection() { }
        public Int32Collection(int capacity) { }
    }
}
