// Stand-in for the AutoCAD graphics interface (Autodesk.AutoCAD.GraphicsInterface): state only, nothing
// is drawn. Written from the plug-ins' calls.
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public partial class Geometry
    {
        public bool Draw(Drawable value) { return true; }
        public bool Draw(Entity value) { return true; }
        public bool Polyline(Point3dCollection points, Vector3d normal, IntPtr subEntityMarker) { return true; }
        public bool Circle(Point3d center, double radius, Vector3d normal) { return true; }
        public bool Text(Point3d position, Vector3d normal, Vector3d direction, double height, double width, double oblique, string message) { return true; }
        public bool Text(Point3d position, Vector3d normal, Vector3d direction, string message, bool raw, TextStyle textStyle) { return true; }
        public void PopModelTransform() { }
    }
    public partial class WorldGeometry : Geometry { }
    public partial class SubEntityTraits
    {
        public short Color { get; set; }
        public ObjectId LayerId { get; set; }
        public LineWeight LineWeight { get; set; }
    }
    public partial class WorldDraw
    {
        public WorldGeometry Geometry { get; } = new WorldGeometry();
        public SubEntityTraits SubEntityTraits { get; } = new SubEntityTraits();
    }
    public partial class Viewport
    {
        /// <summary>
        /// A fixed world Z direction, whatever the view; AutoCAD's Viewport.ViewDirection gives the
        /// viewport's actual viewing direction.
        /// </summary>
        public Vector3d ViewDirection { get { return Vector3d.ZAxis; } }
        /// <summary>
        /// The point is ignored and the answer is always 80 by 80 pixels, at any zoom; in AutoCAD
        /// the count follows the viewport's current zoom and size at that point.
        /// </summary>
        public void GetNumPixelsInUnitSquare(Point3d point, ref Point2d pixels) { pixels = new Point2d(80, 80); }
    }
    public partial class ViewportDraw
    {
        public Viewport Viewport { get; } = new Viewport();
        public Geometry Geometry { get; } = new Geometry();
        public SubEntityTraits SubEntityTraits { get; } = new SubEntityTraits();
    }
    public abstract partial class Drawable : Runtime.RXObject { }
    public partial class TextStyle
    {
        public double TextSize { get; set; }
        public FontDescriptor Font { get; set; }
    }
    public partial struct FontDescriptor
    {
        public FontDescriptor(string typeFace, bool bold, bool italic, int characterSet, int pitchAndFamily)
        { TypeFace = typeFace; Bold = bold; Italic = italic; CharacterSet = characterSet; PitchAndFamily = pitchAndFamily; }
        public string TypeFace { get; }
        public bool Bold { get; }
        public bool Italic { get; }
        public int CharacterSet { get; }
        public int PitchAndFamily { get; }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum SubentityType { Null = 0, Face = 1, Edge = 2, Vertex = 3, Mline = 4, Silhouette = 5, Max = 6 }
    public partial struct SubentityId
    {
        public SubentityId(SubentityType type, IntPtr index) { Type = type; IndexPtr = index; }
        public SubentityType Type { get; }
        public IntPtr IndexPtr { get; }
    }
    public partial struct FullSubentityPath
    {
        readonly ObjectId[] ids;
        public FullSubentityPath(ObjectId[] objectIds, SubentityId subentId) { ids = objectIds; SubentId = subentId; }
        public ObjectId[] GetObjectIds() { return ids ?? new ObjectId[0]; }
        public SubentityId SubentId { get; }
    }
}
