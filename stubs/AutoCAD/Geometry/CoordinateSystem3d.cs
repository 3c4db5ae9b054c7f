// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// CoordinateSystem3d: an origin and three axes (e.g. a UCS matrix's CoordinateSystem3d.Zaxis).
namespace Autodesk.AutoCAD.Geometry
{
    public partial struct CoordinateSystem3d
    {
        /// <summary>Zaxis is Xaxis x Yaxis, made unit length.</summary>
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis)
            : this(origin, xAxis, yAxis, xAxis.CrossProduct(yAxis).GetNormal()) { }

        internal CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis, Vector3d zAxis)
        {
            Origin = origin;
            Xaxis = xAxis;
            Yaxis = yAxis;
            Zaxis = zAxis;
        }

        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
        public Vector3d Zaxis { get; }

        public override string ToString() => "(" + Origin + "," + Xaxis + "," + Yaxis + "," + Zaxis + ")";
    }
}
