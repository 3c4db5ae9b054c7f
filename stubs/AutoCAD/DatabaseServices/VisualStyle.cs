// Stand-in for the AutoCAD API, written from the plug-ins' calls: the named-object dictionary's
// ACAD_VISUALSTYLE entry, made on first use with the standard visual styles' names.
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class DBVisualStyle : DBObject
    {
        internal string name = "";
        public string Name { get { return name; } }
    }

    public partial class Database
    {
        ObjectId visualStyleDictionaryId;
        public ObjectId VisualStyleDictionaryId
        {
            get
            {
                // An AutoCAD drawing holds this dictionary from the start, but this stub makes it
                // on first read, and its styles carry nothing but their names.
                if (visualStyleDictionaryId.IsNull)
                {
                    var nod = (DBDictionary)NamedObjectsDictionaryId.Target;
                    var d = new DBDictionary();
                    visualStyleDictionaryId = AddObject(d, NamedObjectsDictionaryId);
                    nod.entries.Add(new KeyValuePair<string, ObjectId>("ACAD_VISUALSTYLE", visualStyleDictionaryId));
                    foreach (var n in new[] { "2dWireframe", "Wireframe", "Hidden", "Realistic", "Conceptual", "Shaded", "Shaded with edges", "Shades of Gray", "Sketchy", "X-Ray" })
                        d.entries.Add(new KeyValuePair<string, ObjectId>(n, AddObject(new DBVisualStyle { name = n }, visualStyleDictionaryId)));
                }
                return visualStyleDictionaryId;
            }
        }
    }
}
