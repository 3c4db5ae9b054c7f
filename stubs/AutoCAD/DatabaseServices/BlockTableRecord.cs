// Stand-in for the AutoCAD API, written from the plug-ins' calls: a block definition taking over
// entities from their owner, and its preview icon (a blank 32 by 32 image when the definition
// holds anything: nothing is drawn).
using System.Drawing;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class BlockTableRecord
    {
        /// <summary>Moves the entities from the block table records that own them into this one.</summary>
        public void AssumeOwnershipOf(ObjectIdCollection entitiesToMove)
        {
            AssertWriteEnabled();
            foreach (ObjectId id in entitiesToMove)
            {
                var e = id.Target as Entity;
                if (e == null) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eNotAnEntity");
                if (e.ownerId == ObjectId) continue;
                if (e.ownerId.Target is BlockTableRecord old) old.entities.Remove(id);
                e.ownerId = ObjectId;
                entities.Add(id);
            }
        }

        public bool HasPreviewIcon { get { return entities.Count > 0; } }
        public Bitmap PreviewIcon { get { return HasPreviewIcon ? new Bitmap(32, 32) : null; } set { } }
    }
}
