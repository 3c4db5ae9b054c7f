// Stand-in for the AutoCAD API, written from the plug-ins' calls: the layout dictionary (ACAD_LAYOUT)
// with the layouts "Model" and "Layout1", each naming its space's block table record.
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Layout : DBObject
    {
        internal ObjectId blockTableRecordId;
        public ObjectId BlockTableRecordId { get { return blockTableRecordId; } }
    }

    public partial class Database
    {
        ObjectId layoutDictionaryId;
        /// <summary>The named-object dictionary's ACAD_LAYOUT entry, made with the two standard layouts on first use.</summary>
        public ObjectId LayoutDictionaryId
        {
            get
            {
                if (layoutDictionaryId.IsNull)
                {
                    var nod = (DBDictionary)NamedObjectsDictionaryId.Target;
                    var d = new DBDictionary();
                    layoutDictionaryId = AddObject(d, NamedObjectsDictionaryId);
                    nod.entries.Add(new KeyValuePair<string, ObjectId>("ACAD_LAYOUT", layoutDictionaryId));
                    var names = new[] { new[] { "Model", BlockTableRecord.ModelSpace }, new[] { "Layout1", BlockTableRecord.PaperSpace } };
                    foreach (var n in names)
                    {
                        var layout = new Layout { blockTableRecordId = RecordId(BlockTableId, n[1]) };
                        d.entries.Add(new KeyValuePair<string, ObjectId>(n[0], AddObject(layout, layoutDictionaryId)));
                    }
                }
                return layoutDictionaryId;
            }
        }
    }
}
