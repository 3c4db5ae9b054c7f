// Stand-in for the AutoCAD drawing database and its symbol tables, written from the plug-ins' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum FileOpenMode { OpenForReadAndReadShare = 1, OpenForReadAndWriteNoShare = 2, OpenForReadAndAllShare = 3, OpenTryForReadShare = 4 }
    public enum DwgVersion { Current = 29, MC0To0 = 29, AC1015 = 23, AC1021 = 27, AC1024 = 29, AC1027 = 31, AC1032 = 33, Newest = 33 }
    public enum DistanceUnitFormat { Current = 0, Scientific = 1, Decimal = 2, Engineering = 3, Architectural = 4, Fractional = 5 }

    public partial class Database : DisposableWrapper
    {
        readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        long nextHandle = 1;
        internal object Document;

        public Database() : this(true, false) { }
        /// <summary>
        /// Both arguments are ignored here: the default tables and records are always made.
        /// AutoCAD, given buildDefaultDrawing false, gives an empty database meant to be filled by
        /// ReadDwgFile.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            BlockTableId = AddObject(new BlockTable(), ObjectId.Null);
            LayerTableId = AddObject(new LayerTable(), ObjectId.Null);
            LinetypeTableId = AddObject(new LinetypeTable(), ObjectId.Null);
            TextStyleTableId = AddObject(new TextStyleTable(), ObjectId.Null);
            RegAppTableId = AddObject(new RegAppTable(), ObjectId.Null);
            NamedObjectsDictionaryId = AddObject(new DBDictionary(), ObjectId.Null);
            // A fresh database always holds the objects every drawing has: layer 0, the standard
            // linetypes, text style Standard, model and paper space.
            Celtype = AddRecord(LinetypeTableId, new LinetypeTableRecord { name = "ByLayer" });
            AddRecord(LinetypeTableId, new LinetypeTableRecord { name = "ByBlock" });
            var continuous = AddRecord(LinetypeTableId, new LinetypeTableRecord { name = "Continuous", description = "Solid line" });
            Clayer = AddRecord(LayerTableId, new LayerTableRecord { name = "0", linetypeId = continuous });
            Textstyle = AddRecord(TextStyleTableId, new TextStyleTableRecord { name = "Standard", fileName = "txt" });
            AddRecord(RegAppTableId, new RegAppTableRecord { name = "ACAD" });
            var ms = new BlockTableRecord { name = BlockTableRecord.ModelSpace };
            CurrentSpaceId = AddRecord(BlockTableId, ms);
            AddRecord(BlockTableId, new BlockTableRecord { name = BlockTableRecord.PaperSpace });
        }

        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public ObjectId LinetypeTableId { get; }
        public ObjectId TextStyleTableId { get; }
        public ObjectId RegAppTableId { get; }
        public ObjectId NamedObjectsDictionaryId { get; }
        public ObjectId Clayer { get; set; }
        public ObjectId Celtype { get; set; }
        public ObjectId Textstyle { get; set; }
        public ObjectId CurrentSpaceId { get; internal set; }
        public string Filename { get; internal set; } = "";
        public bool TileMode { get; set; } = true;
        /// <summary>
        /// Both extents are worked out from the model space entities on every read, and are the
        /// origin when no entity has extents. AutoCAD returns its stored EXTMIN and EXTMAX header
        /// values instead.
        /// </summary>
        public Point3d Extmin { get { return Extents().MinPoint; } }
        public Point3d Extmax { get { return Extents().MaxPoint; } }
        public double Ltscale { get; set; } = 1.0;
        public double Textsize { get; set; } = 0.2;
        public int Insunits { get; set; } = 1;

        public ObjectId ByLayerLinetype { get { return RecordId(LinetypeTableId, "ByLayer"); } }
        public ObjectId ContinuousLinetype { get { return RecordId(LinetypeTableId, "Continuous"); } }
        public ObjectId LayerZero { get { return RecordId(LayerTableId, "0"); } }

        /// <summary>The id of the object with this handle; Null when there is none.</summary>
        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int identifier)
        {
            DBObject o;
            if (objects.TryGetValue(objHandle.Value, out o)) return o.ObjectId;
            // This stub throws for an unknown handle when createIfNotFound is true, whereas
            // AutoCAD makes a new id for that handle.
            if (createIfNotFound) throw new Runtime.Exception(ErrorStatus.NotApplicable);
            return ObjectId.Null;
        }

        // ---- stand-in internals ----
        internal ObjectId AddObject(DBObject o, ObjectId owner)
        {
            o.db = this;
            o.handle = nextHandle++;
            o.ownerId = owner;
            objects[o.handle] = o;
            return o.ObjectId;
        }
        /// <summary>Puts an object read from a file back under its own handle.</summary>
        internal ObjectId AddObject(DBObject o, ObjectId owner, long withHandle)
        {
            if (withHandle <= 0 || objects.ContainsKey(withHandle)) return AddObject(o, owner);
            o.db = this; o.handle = withHandle; o.ownerId = owner;
            objects[withHandle] = o;
            nextHandle = Math.Max(nextHandle, withHandle + 1);
            return o.ObjectId;
        }
        internal void RemoveObject(DBObject o)
        {
            if (o.db != this) return;
            objects.Remove(o.handle);
            if (o.ownerId.Target is BlockTableRecord btr) btr.entities.Remove(o.ObjectId);
            else if (o.ownerId.Target is SymbolTable st) st.records.Remove(o.ObjectId);
            else if (o.ownerId.Target is DBDictionary dd) dd.RemoveObjectId(o.ObjectId);
            o.db = null;
        }
        internal ObjectId AddRecord(ObjectId tableId, SymbolTableRecord r)
        {
            var t = (SymbolTable)tableId.Target;
            var id = AddObject(r, tableId);
            t.records.Add(id);
            return id;
        }
        internal ObjectId RecordId(ObjectId tableId, string name)
        {
            var t = (SymbolTable)tableId.Target;
            return t.Find(name, false);
        }
        internal IEnumerable<DBObject> AllObjects { get { return objects.Values; } }
        internal void Modified() { }
        internal void OnObjectErased(DBObject o, bool erasing) { ObjectErased?.Invoke(this, new ObjectErasedEventArgs(o, erasing)); }
        public event ObjectErasedEventHandler ObjectErased;

        internal Extents3d Extents()
        {
            var ms = (BlockTableRecord)RecordId(BlockTableId, BlockTableRecord.ModelSpace).Target;
            Extents3d? ext = null;
            foreach (var id in ms.entities)
            {
                var e = id.Target as Entity;
                if (e == null || e.erased) continue;
                try
                {
                    var g = e.GeometricExtents;
                    if (ext == null) ext = g; else { var x = ext.Value; x.AddExtents(g); ext = x; }
                }
                catch (Runtime.Exception) { }
            }
            return ext ?? new Extents3d(new Point3d(0, 0, 0), new Point3d(0, 0, 0));
        }
    }

    public delegate void ObjectErasedEventHandler(object sender, ObjectErasedEventArgs e);
    public partial class ObjectErasedEventArgs : EventArgs
    {
        public ObjectErasedEventArgs(DBObject o, bool erased) { DBObject = o; Erased = erased; }
        public DBObject DBObject { get; }
        public bool Erased { get; }
    }

    public static partial class HostApplicationServices
    {
        public static Database WorkingDatabase
        {
            get { return working ?? ApplicationServices.Application.DocumentManager.MdiActiveDocument?.Database; }
            set { working = value; }
        }
        static Database working;
    }

    // ---------------- symbol tables ----------------

    public abstract partial class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        internal List<ObjectId> records = new List<ObjectId>();

        internal ObjectId Find(string name, bool includingErased)
        {
            foreach (var id in records)
                if ((includingErased || !id.Target.erased) && string.Equals(((SymbolTableRecord)id.Target).name, name, StringComparison.OrdinalIgnoreCase))
                    return id;
            return ObjectId.Null;
        }
        public bool Has(string key) { return Find(key, false).IsValid; }
        public bool Has(ObjectId id) { return records.Contains(id) && !id.IsErased; }
        public ObjectId this[string key]
        {
            get
            {
                var id = Find(key, false);
                if (id.IsNull) throw new Runtime.Exception(ErrorStatus.KeyNotFound, "eKeyNotFound");
                return id;
            }
        }
        public ObjectId Add(SymbolTableRecord value)
        {
            AssertWriteEnabled();
            if (string.IsNullOrEmpty(value.name)) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
            if (Has(value.name)) throw new Runtime.Exception(ErrorStatus.DuplicateRecordName, "eDuplicateRecordName");
            var id = db.AddObject(value, ObjectId);
            // The new record stays open for write, as AutoCAD leaves it, until its transaction ends.
            value.writeOpen = true;
            records.Add(id);
            return id;
        }
        /// <summary>
        /// Returns the table itself, so enumerating it still skips erased records. In AutoCAD,
        /// IncludingErased also lists them.
        /// </summary>
        public SymbolTable IncludingErased { get { return this; } }
        public IEnumerator<ObjectId> GetEnumerator() { return records.Where(i => !i.Target.erased).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public abstract partial class SymbolTableRecord : DBObject
    {
        internal string name = "";
        public string Name
        {
            get { return name; }
            set
            {
                AssertWriteEnabled();
                if (ownerId.Target is SymbolTable t && t.Find(value, false) is ObjectId o && o.IsValid && o != ObjectId)
                    throw new Runtime.Exception(ErrorStatus.DuplicateRecordName, "eDuplicateRecordName");
                name = value;
            }
        }
    }

    public partial class BlockTable : SymbolTable { }
    public partial class LayerTable : SymbolTable { }
    public partial class LinetypeTable : SymbolTable { }
    public partial class TextStyleTable : SymbolTable { }
    public partial class RegAppTable : SymbolTable { }
    public partial class RegAppTableRecord : SymbolTableRecord { }

    public partial class LinetypeTableRecord : SymbolTableRecord
    {
        internal string description = "";
        internal double patternLength;
        public string Comments { get { return description; } set { AssertWriteEnabled(); description = value; } }
        public int NumDashes { get; set; }
    }

    public partial class TextStyleTableRecord : SymbolTableRecord
    {
        internal string fileName = "";
        internal double textSize, xScale = 1.0, obliquing;
        public string FileName { get { return fileName; } set { AssertWriteEnabled(); fileName = value; } }
        /// <summary>
        /// This setter, like those of Font and IsShapeFile, skips AssertWriteEnabled, so it also
        /// works on a record opened for read. AutoCAD throws eNotOpenForWrite there.
        /// </summary>
        public string BigFontFileName { get; set; } = "";
        public double TextSize { get { return textSize; } set { AssertWriteEnabled(); textSize = value; } }
        public GraphicsInterface.FontDescriptor Font { get; set; }
        public bool IsShapeFile { get; set; }
    }

    public partial class LayerTableRecord : SymbolTableRecord
    {
        internal Colors.Color color = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
        internal bool off, frozen, locked, plottable = true;
        internal ObjectId linetypeId;
        internal LineWeight lineWeight = LineWeight.ByLineWeightDefault;
        internal string description = "";
        public Colors.Color Color { get { return color; } set { AssertWriteEnabled(); color = value; } }
        public bool IsOff { get { return off; } set { AssertWriteEnabled(); off = value; } }
        public bool IsFrozen
        {
            get { return frozen; }
            set
            {
                AssertWriteEnabled();
                if (value && db != null && db.Clayer == ObjectId) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidLayer");
                frozen = value;
            }
        }
        public bool IsLocked { get { return locked; } set { AssertWriteEnabled(); locked = value; } }
        public bool IsPlottable { get { return plottable; } set { AssertWriteEnabled(); plottable = value; } }
        public ObjectId LinetypeObjectId { get { return linetypeId.IsValid ? linetypeId : (db?.ContinuousLinetype ?? ObjectId.Null); } set { AssertWriteEnabled(); linetypeId = value; } }
        public LineWeight LineWeight { get { return lineWeight; } set { AssertWriteEnabled(); lineWeight = value; } }
        public string Description { get { return description; } set { AssertWriteEnabled(); description = value; } }
        /// <summary>
        /// Transparency and MaterialId skip AssertWriteEnabled, unlike the other setters here.
        /// AutoCAD throws eNotOpenForWrite for a record opened for read.
        /// </summary>
        public Transparency Transparency { get; set; }
        public ObjectId MaterialId { get; set; }
    }

    public partial struct Transparency
    {
        public Transparency(byte alpha) { Alpha = alpha; }
        public byte Alpha { get; }
    }

    public enum LineWeight
    {
        ByLayer = -1, ByBlock = -2, ByLineWeightDefault = -3, LineWeight000 = 0, LineWeight005 = 5, LineWeight009 = 9, LineWeight013 = 13,
        LineWeight015 = 15, LineWeight018 = 18, LineWeight020 = 20, LineWeight025 = 25, LineWeight030 = 30, LineWeight035 = 35,
        LineWeight040 = 40, LineWeight050 = 50, LineWeight053 = 53, LineWeight060 = 60, LineWeight070 = 70, LineWeight080 = 80,
        LineWeight090 = 90, LineWeight100 = 100, LineWeight106 = 106, LineWeight120 = 120, LineWeight140 = 140, LineWeight158 = 158,
        LineWeight200 = 200, LineWeight211 = 211
    }

    public partial class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";
        internal List<ObjectId> entities = new List<ObjectId>();
        internal Point3d origin;
        internal string comments = "", pathName = "";

        public Point3d Origin { get { return origin; } set { AssertWriteEnabled(); origin = value; } }
        public string Comments { get { return comments; } set { AssertWriteEnabled(); comments = value; } }
        public bool IsLayout { get { return name.StartsWith("*Model_Space", StringComparison.OrdinalIgnoreCase) || name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase); } }
        public bool IsAnonymous { get { return name.StartsWith("*") && !IsLayout; } }
        public bool IsFromExternalReference { get { return !string.IsNullOrEmpty(pathName); } }
        /// <summary>
        /// Always false in this stub; AutoCAD reports true for a dynamic block definition.
        /// </summary>
        public bool IsDynamicBlock { get { return false; } }
        public bool Explodable { get; set; } = true;
        public bool HasAttributeDefinitions { get { return entities.Any(i => !i.Target.erased && i.Target is AttributeDefinition); } }
        public ObjectId LayoutId { get; set; }

        public ObjectId AppendEntity(Entity entity)
        {
            AssertWriteEnabled();
            if (entity.db != null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "eAlreadyInDb");
            var id = db.AddObject(entity, ObjectId);
            entity.OnAppended();
            entities.Add(id);
            return id;
        }
        /// <summary>
        /// Both flags are ignored, so only references made directly to this block are found.
        /// AutoCAD, given directOnly false, also returns indirect references.
        /// </summary>
        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity)
        {
            var r = new ObjectIdCollection();
            if (db != null)
                foreach (var br in db.AllObjects.OfType<BlockReference>())
                    if (!br.erased && br.blockTableRecord == ObjectId && !(br is MInsertBlock && false)) r.Add(br.ObjectId);
            return r;
        }
        public BlockTableRecordEnumerator GetEnumerator() { return new BlockTableRecordEnumerator(entities.Where(i => !i.Target.erased).ToList()); }
        IEnumerator<ObjectId> IEnumerable<ObjectId>.GetEnumerator() { return GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        /// <summary>
        /// Returns the record itself, so enumeration still skips erased entities. In AutoCAD,
        /// IncludingErased lists them too.
        /// </summary>
        public BlockTableRecord IncludingErased { get { return this; } }
    }

    public partial class MInsertBlock : BlockReference { public MInsertBlock() : base(new Point3d(0, 0, 0), ObjectId.Null) { } }

    public sealed partial class BlockTableRecordEnumerator : IEnumerator<ObjectId>
    {
        readonly List<ObjectId> ids; int i = -1;
        internal BlockTableRecordEnumerator(List<ObjectId> ids) { this.ids = ids; }
        public ObjectId Current { get { return ids[i]; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return ++i < ids.Count; }
        public void Reset() { i = -1; }
        public void Dispose() { }
    }
}
