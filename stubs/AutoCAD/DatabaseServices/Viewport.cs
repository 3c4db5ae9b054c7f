// Stand-in for the AutoCAD API, written from the plug-ins' calls: the paper-space Viewport entity, the
// viewport table with its "*Active" tiled viewport record, and Database.UpdateExt.
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>A paper-space viewport: a rectangle on the sheet that shows a view of model space.</summary>
    public partial class Viewport : Entity
    {
        internal Point3d centerPoint;
        internal double width = 1, height = 1, viewHeight = 1, twistAngle;
        internal Point2d viewCenter;
        internal Vector3d viewDirection = Vector3d.ZAxis;
        internal Point3d viewTarget;

        public Point3d CenterPoint { get { return centerPoint; } set { AssertWriteEnabled(); centerPoint = value; } }
        public double Width { get { return width; } set { AssertWriteEnabled(); width = value; } }
        public double Height { get { return height; } set { AssertWriteEnabled(); height = value; } }
        public double ViewHeight { get { return viewHeight; } set { AssertWriteEnabled(); viewHeight = value; } }
        public Point2d ViewCenter { get { return viewCenter; } set { AssertWriteEnabled(); viewCenter = value; } }
        public Vector3d ViewDirection { get { return viewDirection; } set { AssertWriteEnabled(); viewDirection = value; } }
        public Point3d ViewTarget { get { return viewTarget; } set { AssertWriteEnabled(); viewTarget = value; } }
        public double TwistAngle { get { return twistAngle; } set { AssertWriteEnabled(); twistAngle = value; } }

        internal override IEnumerable<Point3d> ExtentPoints()
        {
            yield return centerPoint - new Vector3d(width / 2, height / 2, 0);
            yield return centerPoint + new Vector3d(width / 2, height / 2, 0);
        }
        public override void TransformBy(Matrix3d m)
        {
            AssertWriteEnabled();
            var corner = (centerPoint + new Vector3d(width / 2, height / 2, 0)).TransformBy(m);
            centerPoint = centerPoint.TransformBy(m);
            width = 2 * System.Math.Abs(corner.X - centerPoint.X); height = 2 * System.Math.Abs(corner.Y - centerPoint.Y);
        }
    }

    public partial class ViewportTable : SymbolTable { }

    /// <summary>A tiled (model-space) viewport's view: centre and size in the view plane, direction, target, twist.</summary>
    public partial class ViewportTableRecord : SymbolTableRecord
    {
        internal Point2d centerPoint;
        internal double height = 9, width = 16, viewTwist;
        internal Vector3d viewDirection = Vector3d.ZAxis;
        internal Point3d target;

        public Point2d CenterPoint { get { return centerPoint; } set { AssertWriteEnabled(); centerPoint = value; } }
        public double Height { get { return height; } set { AssertWriteEnabled(); height = value; } }
        public double Width { get { return width; } set { AssertWriteEnabled(); width = value; } }
        public Vector3d ViewDirection { get { return viewDirection; } set { AssertWriteEnabled(); viewDirection = value; } }
        public Point3d Target { get { return target; } set { AssertWriteEnabled(); target = value; } }
        public double ViewTwist { get { return viewTwist; } set { AssertWriteEnabled(); viewTwist = value; } }
    }

    public partial class Database
    {
        ObjectId viewportTableId;
        /// <summary>The viewport table, made with its "*Active" record on first use.</summary>
        public ObjectId ViewportTableId
        {
            get
            {
                if (viewportTableId.IsNull)
                {
                    viewportTableId = AddObject(new ViewportTable(), ObjectId.Null);
                    AddRecord(viewportTableId, new ViewportTableRecord { name = "*Active" });
                }
                return viewportTableId;
            }
        }

        /// <summary>Extmin and Extmax are worked out from the entities whenever they are read, so there is nothing to bring up to date.</summary>
        public void UpdateExt(bool bestEffort) { }
    }
}
