// Stand-in for the AutoCAD API, written from the plug-ins' calls: grips and the grip overrule.
// Entity.GetGripPoints lists an entity's grips; a grip overrule registered for its class (while
// overruling is on) is asked instead, and its base implementation gives the entity's own grips.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    [System.Flags]
    public enum GetGripPointsFlags { GripPointsOnly = 1, CyclableGripsOnly = 2, DynamicDimMode = 4 }
    [System.Flags]
    public enum MoveGripPointsFlags { Osnapped = 1, Polar = 2, Otrack = 4, Zdir = 8, Keyboard = 16, DragModeInput = 32 }
    public enum GripStatus { GripsDone = 0, GripsToBeDeleted = 1, DimFocusChanged = 2 }

    public partial class GripData : RXObject
    {
        public GripData() { }
        public Point3d GripPoint { get; set; }
    }

    public partial class GripDataCollection : Collection<GripData>
    {
        public const int MaxGrip = 2048;
    }

    public abstract partial class Entity
    {
        /// <summary>The entity's grips: its extent-defining points (a line's ends, an insert's
        /// position), or the registered grip overrule's answer.</summary>
        public void GetGripPoints(GripDataCollection grips, double curViewUnitSize, int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags)
        {
            var o = Overrule.For<GripOverrule>(GetType()).FirstOrDefault();
            if (o != null) o.GetGripPoints(this, grips, curViewUnitSize, gripSize, curViewDir, bitFlags);
            else OwnGripPoints(grips);
        }
        internal void OwnGripPoints(GripDataCollection grips)
        {
            IEnumerable<Point3d> points = this is BlockReference br ? new[] { br.Position } : ExtentPoints();
            foreach (var p in points.Distinct()) grips.Add(new GripData { GripPoint = p });
        }
    }

    public partial class GripOverrule : Overrule
    {
        public virtual void GetGripPoints(Entity entity, GripDataCollection grips, double curViewUnitSize, int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags)
        {
            entity.OwnGripPoints(grips);
        }
        public virtual void MoveGripPointsAt(Entity entity, GripDataCollection grips, Vector3d offset, MoveGripPointsFlags bitFlags)
        {
            entity.TransformBy(Matrix3d.Displacement(offset));
        }
    }
}
