// Stand-in for the AutoCAD .NET API: members that layerTools (003), textTools (007) and
// selectionSetTools (015) call, written from their calls. Entity.List prints the entity's header
// lines as AutoCAD's LIST does; Database.Purge keeps only the objects nothing refers to.
using System;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Runtime
{
    public partial class RXObject
    {
        public RXClass GetRXClass() { return RXClass.GetClass(GetType()); }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class DBObject
    {
        public ObjectId Id { get { return ObjectId; } }
    }

    public abstract partial class Entity
    {
        /// <summary>Writes the entity's type, layer, space and handle to the command line.</summary>
        public void List()
        {
            var owner = ownerId.Target as BlockTableRecord;
            string space = owner == null ? "" : owner.name.Equals(BlockTableRecord.ModelSpace, StringComparison.OrdinalIgnoreCase) ? "Model space"
                : owner.IsLayout ? "Paper space" : "Block " + owner.name;
            StandIn.Write("\n" + DxfNames.Of(GetType()).PadLeft(22) + "      Layer: \"" + Layer + "\"");
            StandIn.Write("\n" + new string(' ', 28) + "Space: " + space);
            StandIn.Write("\n" + new string(' ', 19) + "Handle = " + Handle.ToString().ToLower(CultureInfo.InvariantCulture));
        }
    }

    public partial class TextStyleTableRecord
    {
        internal bool isVertical;
        public bool IsVertical { get { return isVertical; } set { AssertWriteEnabled(); isVertical = value; } }
    }

    public partial class Database
    {
        /// <summary>Removes from the collection every layer, block, linetype, text style or registered
        /// application that is still in use (referred to, current, or one every drawing keeps); what is
        /// left can be erased.</summary>
        public void Purge(ObjectIdCollection ids)
        {
            var live = AllObjects.Where(o => !o.erased && !(o.ownerId.Target?.erased ?? false)).ToList();
            foreach (var id in ids.ToList())
            {
                bool used;
                switch (id.Target)
                {
                    case LayerTableRecord l:
                        used = l.name == "0" || l.name.Equals("Defpoints", StringComparison.OrdinalIgnoreCase) || Clayer == id
                            || live.OfType<Entity>().Any(e => e.layerId == id);
                        break;
                    case BlockTableRecord b:
                        used = b.IsLayout || live.OfType<BlockReference>().Any(r => r.blockTableRecord == id);
                        break;
                    case LinetypeTableRecord t:
                        used = new[] { "ByLayer", "ByBlock", "Continuous" }.Any(n => n.Equals(t.name, StringComparison.OrdinalIgnoreCase)) || Celtype == id
                            || live.OfType<Entity>().Any(e => e.linetypeId == id) || live.OfType<LayerTableRecord>().Any(r => r.linetypeId == id);
                        break;
                    case TextStyleTableRecord s:
                        used = s.name.Equals("Standard", StringComparison.OrdinalIgnoreCase) || Textstyle == id
                            || live.OfType<DBText>().Any(e => e.textStyleId == id) || live.OfType<MText>().Any(e => e.textStyleId == id);
                        break;
                    case RegAppTableRecord a:
                        used = a.name.Equals("ACAD", StringComparison.OrdinalIgnoreCase)
                            || live.Any(o => o.xdata != null && o.xdata.AsArray().Any(v => v.TypeCode == 1001 && a.name.Equals(v.Value as string, StringComparison.OrdinalIgnoreCase)));
                        break;
                    default: used = true; break;
                }
                if (used) ids.Remove(id);
            }
        }
    }
}
