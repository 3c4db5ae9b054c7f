using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace prideRa
{
    /// <summary>
    /// The grip overrule that GOO switches on and off. Its overrides call the base class, so an
    /// entity's grips stay its own while it is registered.
    /// </summary>
    public class GripVectorOverrule : GripOverrule
    {
        /// <summary>
        /// Gets the grip points of the entity.
        /// </summary>
        public override void GetGripPoints(Entity entity, GripDataCollection grips, double curViewUnitSize, int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags)
        {
            base.GetGripPoints(entity, grips, curViewUnitSize, gripSize, curViewDir, bitFlags);
        }

        /// <summary>
        /// Moves the selected grip points of the entity by the offset.
        /// </summary>
        public override void MoveGripPointsAt(Entity entity, GripDataCollection grips, Vector3d offset, MoveGripPointsFlags bitFlags)
        {
            base.MoveGripPointsAt(entity, grips, offset, bitFlags);
        }

        /// The overrule instance
        public static GripVectorOverrule theOverrule = new GripVectorOverrule();

        /// Overruling state
        public static bool overruling = false;
    }
}
