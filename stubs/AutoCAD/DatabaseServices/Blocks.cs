// Stand-in for the AutoCAD text, point, block reference, attribute, dictionary, Xrecord and material
// objects, written from the plug-ins' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }
    public enum AttachmentPoint
    {
        TopLeft = 1, TopCenter = 2, TopRight = 3, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6, BottomLeft = 7, BottomCenter = 8, BottomRight = 9,
        BaseLeft = 10, BaseCenter = 11, BaseRight = 12, BaseAlign = 13, BottomAlign = 14, MiddleAlign = 15, TopAlign = 16, BaseFit = 17,
        BottomFit = 18, MiddleFit = 19, TopFit = 20, BaseMid = 21, BottomMid = 22, MiddleMid = 23, TopMid = 24
    }

    public partial class DBPoint : Entity
    {
        internal Point3d position;
        public DBPoint() { }
        public DBPoint(Point3d position) { this.position = position; }
        public Point3d Position { get { return position; } set { AssertWriteEnabled(); position = value; } }
        internal override IEnumerable<Point3d> ExtentPoints() { yield return position; }
        public override void TransformBy(Matrix3d m) { AssertWriteEnabled(); position = position.TransformBy(m); }
    }

    public partial class DBText : Entity
    {
        internal Point3d position, alignmentPoint;
        internal string textString = "";
        internal double height = 0.2, rotation, widthFactor = 1.0, oblique;
        internal ObjectId textStyleId;
        internal TextHorizontalMode hMode;
        internal TextVerticalMode vMode;

        public Point3d Position { get { return position; } set { AssertWriteEnabled(); position = value; } }
        public Point3d AlignmentPoint { get { return alignmentPoint; } set { AssertWriteEnabled(); alignmentPoint = value; } }
        public string TextString { get { return textString; } set { AssertWriteEnabled(); textString = value ?? ""; } }
        public double Height { get { return height; } set { AssertWriteEnabled(); height = value; } }
        public double Rotation { get { return rotation; } set { AssertWriteEnabled(); rotation = value; } }
        public double WidthFactor { get { return widthFactor; } set { AssertWriteEnabled(); widthFactor = value; } }
        public ObjectId TextStyleId { get { return textStyleId.IsValid ? textStyleId : (db?.Textstyle ?? ObjectId.Null); } set { AssertWriteEnabled(); textStyleId = value; } }
        public string TextStyleName { get { return (TextStyleId.Target as SymbolTableRecord)?.name ?? "Standard"; } }
        public AttachmentPoint Justify
        {
            get { return JustifyOf(hMode, vMode); }
            set { AssertWriteEnabled(); SplitJustify(value, out hMode, out vMode); }
        }
        /// <summary>
        /// Thickness and Normal set without the write-open check that the other setters here make,
        /// unlike AutoCAD, which throws when the object is not open for write.
        /// </summary>
        public double Thickness { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        /// <summary>
        /// Does nothing in this stub; AutoCAD recomputes the text's position from its alignment
        /// point and justification.
        /// </summary>
        public void AdjustAlignment(Database alignmentDb) { }

        static AttachmentPoint JustifyOf(TextHorizontalMode h, TextVerticalMode v)
        {
            if (h == TextHorizontalMode.TextAlign) return AttachmentPoint.BaseAlign;
            if (h == TextHorizontalMode.TextFit) return AttachmentPoint.BaseFit;
            if (h == TextHorizontalMode.TextMid) return AttachmentPoint.BaseMid;
            int col = h == TextHorizontalMode.TextCenter ? 1 : h == TextHorizontalMode.TextRight ? 2 : 0;
            switch (v)
            {
                case TextVerticalMode.TextTop: return (AttachmentPoint)(1 + col);
                case TextVerticalMode.TextVerticalMid: return (AttachmentPoint)(4 + col);
                case TextVerticalMode.TextBottom: return (AttachmentPoint)(7 + col);
                default: return (AttachmentPoint)(10 + col);
            }
        }
        static void SplitJustify(AttachmentPoint a, out TextHorizontalMode h, out TextVerticalMode v)
        {
            int n = (int)a;
            v = TextVerticalMode.TextBase; h = TextHorizontalMode.TextLeft;
            if (n >= 1 && n <= 12)
            {
                int row = (n - 1) / 3, col = (n - 1) % 3;
                v = row == 0 ? TextVerticalMode.TextTop : row == 1 ? TextVerticalMode.TextVerticalMid : row == 2 ? TextVerticalMode.TextBottom : TextVerticalMode.TextBase;
                h = col == 0 ? TextHorizontalMode.TextLeft : col == 1 ? TextHorizontalMode.TextCenter : TextHorizontalMode.TextRight;
            }
            else if (a == AttachmentPoint.BaseAlign) h = TextHorizontalMode.TextAlign;
            else if (a == AttachmentPoint.BaseFit) h = TextHorizontalMode.TextFit;
            else if (a == AttachmentPoint.BaseMid) h = TextHorizontalMode.TextMid;
        }

        internal override IEnumerable<Point3d> ExtentPoints()
        {
            // The width is estimated at 0.8 of the height per character, scaled by the width
            // factor, rather than taken from font glyphs as AutoCAD does; for example, "ABC" at
            // height 0.2 and width factor 1.0 gives 3 × 0.2 × 1.0 × 0.8 = 0.48.
            double w = Math.Max(1, textString.Length) * height * widthFactor * 0.8;
            var x = new Vector3d(Math.Cos(rotation), Math.Sin(rotation), 0); var y = new Vector3d(-Math.Sin(rotation), Math.Cos(rotation), 0);
            yield return position; yield return position + x * w; yield return position + y * height; yield return position + x * w + y * height;
        }
        public override void TransformBy(Matrix3d m)
        {
            AssertWriteEnabled();
            var dir = new Vector3d(Math.Cos(rotation), Math.Sin(rotation), 0).TransformBy(m);
            var up = new Vector3d(0, height, 0).RotateBy(rotation, Vector3d.ZAxis).TransformBy(m);
            position = position.TransformBy(m); alignmentPoint = alignmentPoint.TransformBy(m);
            rotation = Math.Atan2(dir.Y, dir.X); if (rotation < 0) rotation += 2 * Math.PI;
            height = up.Length;
        }
    }

    public partial class MText : Entity
    {
        internal Point3d location;
        internal string contents = "";
        internal double textHeight = 0.2, width, rotation;
        internal AttachmentPoint attachment = AttachmentPoint.TopLeft;
        internal ObjectId textStyleId;
        public Point3d Location { get { return location; } set { AssertWriteEnabled(); location = value; } }
        public string Contents { get { return contents; } set { AssertWriteEnabled(); contents = value ?? ""; } }
        /// <summary>
        /// Only \P paragraph breaks become newlines in this stub; AutoCAD's Text strips all MText
        /// format codes.
        /// </summary>
        public string Text { get { return System.Text.RegularExpressions.Regex.Replace(contents, @"\\P", "\n"); } }
        public double TextHeight { get { return textHeight; } set { AssertWriteEnabled(); textHeight = value; } }
        public double Height { get { return textHeight * Math.Max(1, Text.Split('\n').Length); } }
        public double Width { get { return width; } set { AssertWriteEnabled(); width = value; } }
        public double Rotation { get { return rotation; } set { AssertWriteEnabled(); rotation = value; } }
        public AttachmentPoint Attachment { get { return attachment; } set { AssertWriteEnabled(); attachment = value; } }
        public ObjectId TextStyleId { get { return textStyleId.IsValid ? textStyleId : (db?.Textstyle ?? ObjectId.Null); } set { AssertWriteEnabled(); textStyleId = value; } }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        internal override IEnumerable<Point3d> ExtentPoints()
        {
            double w = width > 0 ? width : Text.Split('\n').Max(l => l.Length) * textHeight * 0.8;
            yield return location; yield return location + new Vector3d(w, -Height, 0);
        }
        public override void TransformBy(Matrix3d m)
        {
            AssertWriteEnabled();
            var dir = new Vector3d(Math.Cos(rotation), Math.Sin(rotation), 0).TransformBy(m);
            var up = new Vector3d(0, textHeight, 0).TransformBy(m);
            location = location.TransformBy(m); rotation = Math.Atan2(dir.Y, dir.X); textHeight = up.Length;
        }
    }

    public partial class AttributeDefinition : DBText
    {
        internal string tag = "", prompt = "";
        internal bool constant, invisible, verifiable, preset, lockPosition;
        public AttributeDefinition() { }
        public AttributeDefinition(Point3d position, string text, string tag, string prompt, ObjectId style)
        {
            this.position = position; textString = text ?? ""; this.tag = tag; this.prompt = prompt; textStyleId = style;
        }
        public string Tag { get { return tag; } set { AssertWriteEnabled(); tag = value; } }
        public string Prompt { get { return prompt; } set { AssertWriteEnabled(); prompt = value; } }
        public bool Constant { get { return constant; } set { AssertWriteEnabled(); constant = value; } }
        public bool Invisible { get { return invisible; } set { AssertWriteEnabled(); invisible = value; } }
        public bool LockPositionInBlock { get { return lockPosition; } set { AssertWriteEnabled(); lockPosition = value; } }
    }

    public partial class AttributeReference : DBText
    {
        internal string tag = "";
        internal bool invisible, constant, lockPosition;
        public AttributeReference() { }
        public AttributeReference(Point3d position, string text, string tag, ObjectId style) { this.position = position; textString = text ?? ""; this.tag = tag; textStyleId = style; }
        public string Tag { get { return tag; } set { AssertWriteEnabled(); tag = value; } }
        public bool Invisible { get { return invisible; } set { AssertWriteEnabled(); invisible = value; } }
        /// <summary>
        /// This setter skips the write-open check that AutoCAD makes.
        /// </summary>
        public bool LockPositionInBlock { get { return lockPosition; } set { lockPosition = value; } }
        /// <summary>
        /// Always false in this stub, so multiline attributes are never reported, unlike AutoCAD.
        /// </summary>
        public bool IsMTextAttribute { get { return false; } }

        /// <summary>Takes the definition's text properties, placed by the block reference's transform.</summary>
        public void SetAttributeFromBlock(AttributeDefinition attDef, Matrix3d blockTransform)
        {
            AssertWriteEnabled();
            tag = attDef.tag; invisible = attDef.invisible; constant = attDef.constant; lockPosition = attDef.lockPosition;
            position = attDef.position; alignmentPoint = attDef.alignmentPoint; height = attDef.height; rotation = attDef.rotation;
            widthFactor = attDef.widthFactor; oblique = attDef.oblique; textStyleId = attDef.textStyleId; hMode = attDef.hMode; vMode = attDef.vMode;
            color = attDef.color; layerId = attDef.layerId; layerName = attDef.layerName; linetypeId = attDef.linetypeId;
            if (string.IsNullOrEmpty(textString)) textString = attDef.textString;
            TransformBy(blockTransform);
        }
        public void SetAttributeFromBlock(Matrix3d blockTransform) { TransformBy(blockTransform); }
    }

    public partial class AttributeCollection : RXObject, IEnumerable<ObjectId>
    {
        readonly BlockReference owner;
        internal AttributeCollection(BlockReference owner) { this.owner = owner; }
        public int Count { get { return owner.attributes.Count(i => !i.IsErased); } }
        public ObjectId this[int index] { get { return owner.attributes.Where(i => !i.IsErased).ElementAt(index); } }
        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            owner.AssertWriteEnabled();
            if (owner.db == null) throw new Runtime.Exception(ErrorStatus.NotInDatabase, "eNotInDatabase");
            var id = owner.db.AddObject(attribute, owner.ObjectId);
            attribute.OnAppended();
            owner.attributes.Add(id);
            return id;
        }
        public IEnumerator<ObjectId> GetEnumerator() { return owner.attributes.Where(i => !i.IsErased).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class BlockReference : Entity
    {
        internal Point3d position;
        internal ObjectId blockTableRecord;
        internal double rotation;
        internal Scale3d scale = new Scale3d(1, 1, 1);
        internal List<ObjectId> attributes = new List<ObjectId>();
        internal string blockName;

        public BlockReference(Point3d position, ObjectId blockTableRecord) { this.position = position; this.blockTableRecord = blockTableRecord; }
        public Point3d Position { get { return position; } set { AssertWriteEnabled(); position = value; } }
        public ObjectId BlockTableRecord { get { return blockTableRecord; } set { AssertWriteEnabled(); blockTableRecord = value; } }
        /// <summary>
        /// Always the block's own record in this stub; AutoCAD gives the dynamic block definition
        /// behind an anonymous block.
        /// </summary>
        public ObjectId DynamicBlockTableRecord { get { return blockTableRecord; } }
        public string Name { get { return (blockTableRecord.Target as SymbolTableRecord)?.name ?? blockName ?? ""; } }
        public double Rotation { get { return rotation; } set { AssertWriteEnabled(); rotation = value; } }
        public Scale3d ScaleFactors { get { return scale; } set { AssertWriteEnabled(); scale = value; } }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        /// <summary>
        /// Always false in this stub, unlike AutoCAD, which reports dynamic block references.
        /// </summary>
        public bool IsDynamicBlock { get { return false; } }
        public AttributeCollection AttributeCollection { get { return new AttributeCollection(this); } }
        /// <summary>
        /// Always an empty collection in this stub, whereas AutoCAD lists a dynamic block's
        /// parameters.
        /// </summary>
        public DynamicBlockReferencePropertyCollection DynamicBlockReferencePropertyCollection { get { return new DynamicBlockReferencePropertyCollection(); } }
        public Matrix3d BlockTransform
        {
            get
            {
                var def = blockTableRecord.Target as BlockTableRecord;
                var origin = def == null ? new Point3d(0, 0, 0) : def.origin;
                return Matrix3d.Displacement(position - new Point3d(0, 0, 0))
                    * Matrix3d.Rotation(rotation, Vector3d.ZAxis, new Point3d(0, 0, 0))
                    * ScaleMatrix(scale)
                    * Matrix3d.Displacement(new Point3d(0, 0, 0) - origin);
            }
        }
        static Matrix3d ScaleMatrix(Scale3d s)
        {
            return new Matrix3d(new double[] { s.X, 0, 0, 0, 0, s.Y, 0, 0, 0, 0, s.Z, 0, 0, 0, 0, 1 });
        }

        internal IEnumerable<Entity> DefinitionEntities()
        {
            var def = blockTableRecord.Target as BlockTableRecord;
            if (def == null) yield break;
            foreach (var id in def.entities) if (!id.IsErased && id.Target is Entity e && !(e is AttributeDefinition)) yield return e;
        }
        internal override IEnumerable<Point3d> ExtentPoints()
        {
            var m = BlockTransform;
            foreach (var e in DefinitionEntities())
            {
                Extents3d ext;
                try { ext = e.GeometricExtents; } catch (Runtime.Exception) { continue; }
                ext.TransformBy(m);
                yield return ext.MinPoint; yield return ext.MaxPoint;
            }
            foreach (var id in attributes)
                if (!id.IsErased && id.Target is AttributeReference a && !a.invisible && a.textString.Length > 0)
                    foreach (var p in a.ExtentPoints()) yield return p;
            yield return position;
        }
        public override void TransformBy(Matrix3d m)
        {
            AssertWriteEnabled();
            var x = new Vector3d(scale.X, 0, 0).RotateBy(rotation, Vector3d.ZAxis).TransformBy(m);
            var y = new Vector3d(0, scale.Y, 0).RotateBy(rotation, Vector3d.ZAxis).TransformBy(m);
            var z = new Vector3d(0, 0, scale.Z).TransformBy(m);
            position = position.TransformBy(m);
            rotation = Math.Atan2(x.Y, x.X); if (rotation < 0) rotation += 2 * Math.PI;
            bool mirrored = x.CrossProduct(y).Z < 0;
            scale = new Scale3d(mirrored ? -x.Length : x.Length, y.Length, z.Length);
            if (mirrored) rotation = Math.Atan2(-x.Y, -x.X);
            foreach (var id in attributes) if (id.Target is AttributeReference a) { a.writeOpen = true; a.TransformBy(m); }
        }
        /// <summary>Copies of the definition's entities placed by the block transform (attributes as their texts).</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            var m = BlockTransform;
            foreach (var e in DefinitionEntities())
            {
                var c = (Entity)e.Clone();
                c.TransformBy(m);
                entitySet.Add(c);
            }
        }
        public void ExplodeToOwnerSpace()
        {
            var originals = DefinitionEntities().ToList();
            var set = new DBObjectCollection();
            Explode(set);
            var owner = (BlockTableRecord)ownerId.Target;
            owner.writeOpen = true;
            foreach (Entity e in set) owner.AppendEntity(e);
            // XData handles (1005) naming entities of the definition are translated to their copies, as a deep clone does.
            var map = new Dictionary<string, string>();
            for (int i = 0; i < originals.Count && i < set.Count; i++) map[originals[i].Handle.ToString()] = ((Entity)set[i]).Handle.ToString();
            string to;
            foreach (Entity e in set)
                if (e.xdata != null)
                    e.xdata = new ResultBuffer(e.xdata.AsArray().Select(v => v.TypeCode == (short)DxfCode.ExtendedDataHandle && map.TryGetValue(Convert.ToString(v.Value), out to) ? new TypedValue(v.TypeCode, to) : v).ToArray());
        }
    }

    public partial class DynamicBlockReferenceProperty : RXObject
    {
        public string PropertyName { get; set; } = "";
        public object Value { get; set; }
        public bool ReadOnly { get; set; }
    }
    public partial class DynamicBlockReferencePropertyCollection : RXObject, IEnumerable<DynamicBlockReferenceProperty>
    {
        readonly List<DynamicBlockReferenceProperty> items = new List<DynamicBlockReferenceProperty>();
        public int Count { get { return items.Count; } }
        public DynamicBlockReferenceProperty this[int i] { get { return items[i]; } }
        public IEnumerator<DynamicBlockReferenceProperty> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    // ---------------- dictionaries ----------------

    public partial struct DBDictionaryEntry
    {
        public DBDictionaryEntry(string key, ObjectId value) { Key = key; Value = value; }
        public string Key { get; }
        public ObjectId Value { get; }
    }

    public sealed partial class DbDictionaryEnumerator : IEnumerator<DBDictionaryEntry>, IDictionaryEnumerator
    {
        readonly List<DBDictionaryEntry> entries; int i = -1;
        internal DbDictionaryEnumerator(List<DBDictionaryEntry> entries) { this.entries = entries; }
        public DBDictionaryEntry Current { get { return entries[i]; } }
        object IEnumerator.Current { get { return Current; } }
        public DictionaryEntry Entry { get { return new DictionaryEntry(Current.Key, Current.Value); } }
        public object Key { get { return Current.Key; } }
        public object Value { get { return Current.Value; } }
        public bool MoveNext() { return ++i < entries.Count; }
        public void Reset() { i = -1; }
        public void Dispose() { }
    }

    public partial class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        internal List<KeyValuePair<string, ObjectId>> entries = new List<KeyValuePair<string, ObjectId>>();
        int Index(string key) { return entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase) && !e.Value.IsErased); }
        public int Count { get { return entries.Count(e => !e.Value.IsErased); } }
        public bool Contains(string searchKey) { return Index(searchKey) >= 0; }
        public bool Contains(ObjectId id) { return entries.Any(e => e.Value == id && !id.IsErased); }
        public ObjectId GetAt(string entryName)
        {
            int i = Index(entryName);
            if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound, "eKeyNotFound");
            return entries[i].Value;
        }
        public string NameAt(ObjectId id) { return entries.First(e => e.Value == id).Key; }
        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            AssertWriteEnabled();
            if (newValue.db == null) db.AddObject(newValue, ObjectId);
            else newValue.ownerId = ObjectId;
            int i = Index(searchKey);
            var pair = new KeyValuePair<string, ObjectId>(searchKey, newValue.ObjectId);
            if (i >= 0) entries[i] = pair; else entries.Add(pair);
            return newValue.ObjectId;
        }
        public void Remove(string key)
        {
            AssertWriteEnabled();
            int i = Index(key);
            if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound, "eKeyNotFound");
            entries.RemoveAt(i);
        }
        public void Remove(ObjectId id) { AssertWriteEnabled(); entries.RemoveAll(e => e.Value == id); }
        internal void RemoveObjectId(ObjectId id) { entries.RemoveAll(e => e.Value == id); }
        public DbDictionaryEnumerator GetEnumerator()
        {
            return new DbDictionaryEnumerator(entries.Where(e => !e.Value.IsErased).Select(e => new DBDictionaryEntry(e.Key, e.Value)).ToList());
        }
        IEnumerator<DBDictionaryEntry> IEnumerable<DBDictionaryEntry>.GetEnumerator() { return GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        /// <summary>
        /// In this stub the flag is stored only and changes nothing about ownership or the
        /// write-open check, unlike AutoCAD, where it makes the dictionary's entries hard-owned.
        /// </summary>
        public bool TreatElementsAsHard { get; set; }
    }

    public partial class Xrecord : DBObject
    {
        internal ResultBuffer data;
        public ResultBuffer Data
        {
            get { return data == null ? null : new ResultBuffer(data.AsArray()); }
            set { AssertWriteEnabled(); data = value == null ? null : new ResultBuffer(value.AsArray()); }
        }
    }

    public partial class Material : DBObject
    {
        internal string name = "", description = "";
        public string Name { get { return name; } set { AssertWriteEnabled(); name = value; } }
        public string Description { get { return description; } set { AssertWriteEnabled(); description = value; } }
    }

    public partial class Database
    {
        ObjectId materialDictionaryId;
        /// <summary>The named-object dictionary's ACAD_MATERIAL entry, made with the standard materials on first use.</summary>
        public ObjectId MaterialDictionaryId
        {
            get
            {
                if (materialDictionaryId.IsNull)
                {
                    var nod = (DBDictionary)NamedObjectsDictionaryId.Target;
                    var d = new DBDictionary();
                    materialDictionaryId = AddObject(d, NamedObjectsDictionaryId);
                    nod.entries.Add(new KeyValuePair<string, ObjectId>("ACAD_MATERIAL", materialDictionaryId));
                    foreach (var n in new[] { "ByBlock", "ByLayer", "Global" })
                        d.entries.Add(new KeyValuePair<string, ObjectId>(n, AddObject(new Material { name = n }, materialDictionaryId)));
                }
                return materialDictionaryId;
            }
        }
        internal ObjectId MaterialId(string name)
        {
            var d = (DBDictionary)MaterialDictionaryId.Target;
            return d.Contains(name) ? d.GetAt(name) : ObjectId.Null;
        }
    }
}
