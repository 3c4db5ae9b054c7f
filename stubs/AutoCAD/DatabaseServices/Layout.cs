// Stand-in for the AutoCAD API, written from the plug-ins' calls: the layouts and the named-object
// dictionary's ACAD_LAYOUT entry, made on first use with "Model" (model space) and "Layout1" (paper
// space) and each block table record's LayoutId pointing back.
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Layout : DBObject
    {
        internal string layoutName = "";
        internal ObjectId blockTableRecordId;
        internal int tabOrder;
        public Layout() { }
        public string LayoutName { get { return layoutName; } set { AssertWriteEnabled(); layoutName = value; } }
        public ObjectId BlockTableRecordId { get { return blockTableRecordId; } }
        public int TabOrder { get { return tabOrder; } set { AssertWriteEnabled(); tabOrder = value; } }
        public bool ModelType { get { return (blockTableRecordId.Target as BlockTableRecord)?.name == BlockTableRecord.ModelSpace; } }
    }

    public partial class Database
    {
        ObjectId layoutDictionaryId;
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
                    int order = 0;
                    foreach (var kv in new[] { new KeyValuePair<string, string>("Model", BlockTableRecord.ModelSpace), new KeyValuePair<string, string>("Layout1", BlockTableRecord.PaperSpace) })
                    {
                        var btr = (BlockTableRecord)RecordId(BlockTableId, kv.Value).Target;
                        if (btr == null) continue;
                        var layout = new Layout { layoutName = kv.Key, blockTableRecordId = btr.ObjectId, tabOrder = order++ };
                        btr.LayoutId = AddObject(layout, layoutDictionaryId);
                        d.entries.Add(new KeyValuePair<string, ObjectId>(kv.Key, btr.LayoutId));
                    }
                }
                return layoutDictionaryId;
            }
        }
    }
}
