// Stand-in for the AutoCAD API, written from the plug-ins' calls: the members that replaceDE
// and LanleVel call besides the materials: a block definition taking
// over entities from their owner, and a dynamic property's units.
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class BlockTableRecord
    {
        /// <summary>Moves the entities from the block they belong to into this one.</summary>
        public void AssumeOwnershipOf(ObjectIdCollection entitiesToMove)
        {
            AssertWriteEnabled();
            var tr = db.TransactionManager.TopTransaction;
            foreach (ObjectId id in entitiesToMove)
            {
                var e = id.Target as Entity;
                if (e == null || e.db != db) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
                if (e.ownerId == ObjectId) continue;
                if (e.ownerId.Target is BlockTableRecord old)
                {
                    // Through the transaction, so that its Abort puts the entity back.
                    if (tr != null) tr.OpenForWrite(old);
                    old.entities.Remove(id);
                }
                if (tr != null) tr.OpenForWrite(e);
                e.ownerId = ObjectId;
                entities.Add(id);
            }
        }
    }

    public enum DynamicBlockReferencePropertyUnitsType { NoUnits = 0, Angular = 1, Distance = 2, Area = 3 }

    public partial class DynamicBlockReferenceProperty
    {
        public DynamicBlockReferencePropertyUnitsType UnitsType { get; set; }
    }
}
