// Stand-in for the AutoCAD API, written from the plug-ins' calls: the subentity overrule. The
// stand-in keeps it registered; its base implementations do what the entity itself does.
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class SubentityOverrule : Overrule
    {
        public virtual void AddSubentPaths(Entity entity, FullSubentityPath[] paths) { }
        public virtual void DeleteSubentPaths(Entity entity, FullSubentityPath[] paths) { }
        public virtual void GetGripPointsAtSubentPath(Entity entity, FullSubentityPath subPath, GripDataCollection grips, double curViewUnitSize, int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags)
        {
            entity.OwnGripPoints(grips);
        }
        public virtual void MoveGripPointsAtSubentPaths(Entity entity, FullSubentityPath[] paths, GripDataCollection grips, Vector3d offset, MoveGripPointsFlags bitFlags)
        {
            entity.TransformBy(Matrix3d.Displacement(offset));
        }
        public virtual void OnSubentGripStatusChanged(Entity entity, GripStatus status, FullSubentityPath subentity) { }
        public virtual void TransformSubentPathsBy(Entity entity, FullSubentityPath[] paths, Matrix3d xform) { entity.TransformBy(xform); }
    }
}
