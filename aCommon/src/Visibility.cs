using System;

// AutoCAD usings
using Autodesk.AutoCAD.DatabaseServices;

namespace aCommon
{
    /// <summary>
    /// Hides and shows entities (Entity.Visible); ids that are null, erased or not entities are
    /// skipped.
    /// </summary>
    public class Visibility
    {
        public static void turnOffVisiblity(ObjectId[] ids)
        {
            setVisibility(ids, false);
        }

        public static void turnOnVisiblity(ObjectId[] ids)
        {
            setVisibility(ids, true);
        }

        private static void setVisibility(ObjectId[] ids, bool visible)
        {
            if (ids == null)
                return;
            foreach (ObjectId id in ids)
            {
                if (id.IsNull || id.IsErased)
                    continue;
                // A transaction of the entity's own database, so ids of several drawings work and
                // a caller's open transaction simply encloses this one.
                using (Transaction tr = id.Database.TransactionManager.StartTransaction())
                {
                    Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                    if (ent != null && ent.Visible != visible)
                    {
                        ent.UpgradeOpen();
                        ent.Visible = visible;
                    }
                    tr.Commit();
                }
            }
        }
    }
}
