// Stand-in for the AutoCAD database core (Autodesk.AutoCAD.DatabaseServices): an in-memory drawing
// database with handles, object ids, transactions whose Abort undoes their changes, and XData.
// Written from the plug-ins' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }

    public partial struct Handle : IComparable<Handle>
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public int CompareTo(Handle other) { return Value.CompareTo(other.Value); }
        public override string ToString() { return Value.ToString("X"); }
        public static bool operator ==(Handle a, Handle b) { return a.Value == b.Value; }
        public static bool operator !=(Handle a, Handle b) { return a.Value != b.Value; }
        public override bool Equals(object obj) { return obj is Handle h && h.Value == Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }

    public partial struct ObjectId : IComparable<ObjectId>
    {
        internal readonly DBObject Target;
        internal ObjectId(DBObject target) { Target = target; }
        public static ObjectId Null { get { return new ObjectId(); } }
        public bool IsNull { get { return Target == null; } }
        public bool IsValid { get { return Target != null; } }
        public bool IsErased { get { return Target != null && Target.IsErased; } }
        public bool IsEffectivelyErased { get { return Target != null && (Target.IsErased || (Target.OwnerId.IsValid && Target.OwnerId.IsEffectivelyErased)); } }
        public Handle Handle { get { return Target == null ? new Handle(0) : Target.Handle; } }
        public Database Database { get { return Target?.Database; } }
        /// <summary>
        /// This stub always returns the same database as Database. In AutoCAD, an object brought in
        /// from an external reference can report a different original database.
        /// </summary>
        public Database OriginalDatabase { get { return Target?.Database; } }
        public RXClass ObjectClass { get { return Target == null ? null : RXClass.GetClass(Target.GetType()); } }

        public DBObject GetObject(OpenMode mode) { return GetObject(mode, false, false); }
        public DBObject GetObject(OpenMode mode, bool openErased) { return GetObject(mode, openErased, false); }
        public DBObject GetObject(OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            var tr = Target?.Database?.TransactionManager.TopTransaction;
            if (tr == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "eNoActiveTransactions");
            return tr.GetObject(this, mode, openErased, forceOpenOnLockedLayer);
        }
        /// <summary>
        /// This stub's Open gives back the object as it is and ignores the mode, so nothing is made
        /// write-enabled and nothing needs closing. AutoCAD opens the object in that mode and
        /// expects it to be closed or disposed.
        /// </summary>
        [Obsolete("Use Transaction.GetObject")]
        public DBObject Open(OpenMode mode) { return Target; }

        public int CompareTo(ObjectId other) { return Handle.CompareTo(other.Handle); }
        public static bool operator ==(ObjectId a, ObjectId b) { return ReferenceEquals(a.Target, b.Target); }
        public static bool operator !=(ObjectId a, ObjectId b) { return !ReferenceEquals(a.Target, b.Target); }
        public override bool Equals(object obj) { return obj is ObjectId o && o == this; }
        public override int GetHashCode() { return Target == null ? 0 : Target.GetHashCode(); }
        public override string ToString() { return "(" + Handle.Value + ")"; }
    }

    public partial class ObjectIdCollection : DisposableWrapper, IList, IEnumerable<ObjectId>
    {
        readonly List<ObjectId> ids = new List<ObjectId>();
        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] values) { ids.AddRange(values); }
        public ObjectId this[int index] { get { return ids[index]; } set { ids[index] = value; } }
        object IList.this[int index] { get { return ids[index]; } set { ids[index] = (ObjectId)value; } }
        public int Count { get { return ids.Count; } }
        public int Add(ObjectId value) { ids.Add(value); return ids.Count - 1; }
        int IList.Add(object value) { return Add((ObjectId)value); }
        public void Clear() { ids.Clear(); }
        public bool Contains(ObjectId value) { return ids.Contains(value); }
        bool IList.Contains(object value) { return value is ObjectId o && ids.Contains(o); }
        public int IndexOf(ObjectId value) { return ids.IndexOf(value); }
        int IList.IndexOf(object value) { return value is ObjectId o ? ids.IndexOf(o) : -1; }
        public void Insert(int index, ObjectId value) { ids.Insert(index, value); }
        void IList.Insert(int index, object value) { ids.Insert(index, (ObjectId)value); }
        public void Remove(ObjectId value) { ids.Remove(value); }
        void IList.Remove(object value) { if (value is ObjectId o) ids.Remove(o); }
        public void RemoveAt(int index) { ids.RemoveAt(index); }
        public void CopyTo(ObjectId[] array, int index) { ids.CopyTo(array, index); }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)ids).CopyTo(array, index); }
        public bool IsFixedSize { get { return false; } }
        public bool IsReadOnly { get { return false; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public IEnumerator<ObjectId> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return ids.GetEnumerator(); }
    }

    public partial class DBObjectCollection : DisposableWrapper, IList, IEnumerable<DBObject>
    {
        readonly List<DBObject> items = new List<DBObject>();
        public DBObject this[int index] { get { return items[index]; } set { items[index] = value; } }
        object IList.this[int index] { get { return items[index]; } set { items[index] = (DBObject)value; } }
        public int Count { get { return items.Count; } }
        public int Add(DBObject value) { items.Add(value); return items.Count - 1; }
        int IList.Add(object value) { return Add((DBObject)value); }
        public void Clear() { items.Clear(); }
        public bool Contains(DBObject value) { return items.Contains(value); }
        bool IList.Contains(object value) { return items.Contains(value as DBObject); }
        public int IndexOf(DBObject value) { return items.IndexOf(value); }
        int IList.IndexOf(object value) { return items.IndexOf(value as DBObject); }
        public void Insert(int index, DBObject value) { items.Insert(index, value); }
        void IList.Insert(int index, object value) { items.Insert(index, (DBObject)value); }
        public void Remove(DBObject value) { items.Remove(value); }
        void IList.Remove(object value) { items.Remove(value as DBObject); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public bool IsFixedSize { get { return false; } }
        public bool IsReadOnly { get { return false; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public IEnumerator<DBObject> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>Base of every database object.</summary>
    public abstract partial class DBObject : RXObject
    {
        internal Database db;
        internal long handle;
        internal ObjectId ownerId;
        internal bool erased;
        internal bool writeOpen;
        internal ResultBuffer xdata;
        internal ObjectId extDict;

        public ObjectId ObjectId { get { return db == null ? ObjectId.Null : new ObjectId(this); } }
        public Handle Handle { get { return new Handle(handle); } }
        public Database Database { get { return db; } }
        public ObjectId OwnerId { get { return ownerId; } }
        public bool IsErased { get { return erased; } }
        public bool IsWriteEnabled { get { return db == null || writeOpen; } }
        public ObjectId ExtensionDictionary { get { return extDict; } }

        /// <summary>Refuses a change to an object opened for read, as AutoCAD does.</summary>
        public void AssertWriteEnabled()
        {
            if (!IsWriteEnabled) throw new Runtime.Exception(ErrorStatus.NotOpenForWrite, "eNotOpenForWrite");
        }

        public void UpgradeOpen()
        {
            if (writeOpen) return;
            var tr = db?.TransactionManager.TopTransaction;
            if (tr != null) tr.OpenForWrite(this); else writeOpen = true;
        }
        public void Erase() { Erase(true); }
        public virtual void Erase(bool erasing)
        {
            AssertWriteEnabled();
            erased = erasing;
            if (this is Entity && db != null) db.OnObjectErased(this, erasing);
        }

        public ResultBuffer XData
        {
            get { return xdata == null ? null : new ResultBuffer(xdata.AsArray()); }
            set
            {
                // This stub accepts any application name in a group. AutoCAD throws
                // eRegAppIdNotFound when the name is not registered in the drawing's RegAppTable.
                AssertWriteEnabled();
                // XData is kept per registered application: a new buffer replaces the groups of the
                // applications it names and leaves the others.
                var incoming = value == null ? new TypedValue[0] : value.AsArray();
                var byApp = SplitXData(xdata == null ? new TypedValue[0] : xdata.AsArray());
                foreach (var kv in SplitXData(incoming)) byApp[kv.Key] = kv.Value;
                var all = byApp.Where(kv => kv.Value.Count > 1).SelectMany(kv => kv.Value).ToArray();
                xdata = all.Length == 0 ? null : new ResultBuffer(all);
            }
        }
        static Dictionary<string, List<TypedValue>> SplitXData(TypedValue[] values)
        {
            var d = new Dictionary<string, List<TypedValue>>(StringComparer.OrdinalIgnoreCase);
            List<TypedValue> cur = null;
            foreach (var v in values)
            {
                if (v.TypeCode == (short)DxfCode.ExtendedDataRegAppName) d[(string)v.Value] = cur = new List<TypedValue> { v };
                else if (cur != null) cur.Add(v);
            }
            return d;
        }
        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            if (xdata == null) return null;
            List<TypedValue> l;
            return SplitXData(xdata.AsArray()).TryGetValue(applicationName, out l) ? new ResultBuffer(l.ToArray()) : null;
        }

        public void CreateExtensionDictionary()
        {
            if (extDict.IsValid) return;
            AssertWriteEnabled();
            var d = new DBDictionary();
            db.AddObject(d, ObjectId);
            db.TransactionManager.TopTransaction?.AddNewlyCreatedDBObject(d, true);
            extDict = d.ObjectId;
        }

        public virtual object Clone()
        {
            var c = (DBObject)MemberwiseClone();
            c.db = null; c.handle = 0; c.ownerId = ObjectId.Null; c.erased = false; c.writeOpen = false; c.extDict = ObjectId.Null;
            c.DeepCopyFields();
            return c;
        }

        /// <summary>Copies the list and dictionary fields of a fresh MemberwiseClone so that the copy owns them.</summary>
        internal void DeepCopyFields()
        {
            for (var t = GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(this);
                    if (v is ICloneableState cs) f.SetValue(this, cs.CloneState());
                    else if (v != null && v.GetType().IsGenericType && (v is IList || v is IDictionary))
                        f.SetValue(this, Activator.CreateInstance(v.GetType(), v));
                }
        }

        /// <summary>A copy of the object's whole state, for a transaction to put back on Abort.</summary>
        internal DBObject Snapshot()
        {
            var c = (DBObject)MemberwiseClone();
            c.DeepCopyFields();
            return c;
        }
        internal void RestoreFrom(DBObject snap)
        {
            for (var t = GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    f.SetValue(this, f.GetValue(snap));
        }

        public event EventHandler Modified;
        internal void RaiseModified() { Modified?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Stand-in only: a field value that must be copied when its object is copied.</summary>
    internal interface ICloneableState { object CloneState(); }

    public partial class TransactionManager : RXObject
    {
        readonly Database db;
        internal readonly List<Transaction> stack = new List<Transaction>();
        internal TransactionManager(Database db) { this.db = db; }
        public Transaction TopTransaction { get { return stack.Count == 0 ? null : stack[stack.Count - 1]; } }
        public int NumberOfActiveTransactions { get { return stack.Count; } }
        public Transaction StartTransaction() { var t = new Transaction(db, this); stack.Add(t); return t; }
        public OpenCloseTransaction StartOpenCloseTransaction() { return new OpenCloseTransaction(db); }
        public DBObject GetObject(ObjectId id, OpenMode mode) { return GetObject(id, mode, false, false); }
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) { return GetObject(id, mode, openErased, false); }
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            var t = TopTransaction;
            if (t == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "eNoActiveTransactions");
            return t.GetObject(id, mode, openErased, forceOpenOnLockedLayer);
        }
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { TopTransaction?.AddNewlyCreatedDBObject(obj, add); }
        internal void Ended(Transaction t) { stack.Remove(t); }
    }

    public partial class Transaction : RXObject
    {
        protected readonly Database db;
        readonly TransactionManager manager;
        readonly Dictionary<DBObject, DBObject> snapshots = new Dictionary<DBObject, DBObject>();
        readonly List<DBObject> created = new List<DBObject>();
        bool ended, aborted;

        internal Transaction(Database db, TransactionManager manager) { this.db = db; this.manager = manager; }
        public TransactionManager TransactionManager { get { return manager; } }

        public DBObject GetObject(ObjectId id, OpenMode mode) { return GetObject(id, mode, false, false); }
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) { return GetObject(id, mode, openErased, false); }
        public virtual DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            if (id.IsNull) throw new Runtime.Exception(ErrorStatus.NullObjectId, "eNullObjectId");
            var o = id.Target;
            if (o.erased && !openErased) throw new Runtime.Exception(ErrorStatus.WasErased, "eWasErased");
            if (mode == OpenMode.ForWrite)
            {
                if (!forceOpenOnLockedLayer && o is Entity e && e.OnLockedLayer())
                    throw new Runtime.Exception(ErrorStatus.NotApplicable, "eOnLockedLayer");
                OpenForWrite(o);
            }
            return o;
        }

        internal void OpenForWrite(DBObject o)
        {
            StandIn.AssertLocked(db);
            if (!snapshots.ContainsKey(o) && !created.Contains(o))
            {
                // An enclosing transaction that already holds a snapshot keeps the older state.
                snapshots[o] = o.Snapshot();
            }
            o.writeOpen = true;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add && !created.Contains(obj)) { created.Add(obj); obj.writeOpen = true; }
        }

        public virtual void Commit()
        {
            // As in AutoCAD, an aborted transaction cannot be committed afterwards.
            if (aborted) throw new Runtime.Exception(ErrorStatus.NotApplicable, "eNoActiveTransactions");
            if (ended) return;
            ended = true;
            var outer = manager.stack.Count > 1 ? manager.stack[manager.stack.Count - 2] : null;
            if (outer != null)
            {
                // A nested commit hands its undo state to the enclosing transaction.
                foreach (var kv in snapshots) if (!outer.snapshots.ContainsKey(kv.Key) && !outer.created.Contains(kv.Key)) outer.snapshots[kv.Key] = kv.Value;
                outer.created.AddRange(created);
            }
            else
            {
                foreach (var o in snapshots.Keys.Concat(created)) { o.writeOpen = false; o.RaiseModified(); }
                db.Modified();
                StandIn.Committed(db, snapshots, created);
            }
            manager.Ended(this);
        }

        public virtual void Abort()
        {
            if (ended) return;
            ended = aborted = true;
            foreach (var kv in snapshots) { kv.Key.RestoreFrom(kv.Value); kv.Key.writeOpen = false; }
            foreach (var o in created) db.RemoveObject(o);
            manager.Ended(this);
        }

        protected override void DeleteUnmanagedObject() { Abort(); }
    }

    /// <summary>A transaction outside the transaction stack; it behaves the same for the stand-in.</summary>
    public partial class OpenCloseTransaction : Transaction
    {
        internal OpenCloseTransaction(Database db) : base(db, new TransactionManager(db)) { TransactionManager.stack.Add(this); }
    }

    public enum DxfCode : short
    {
        Invalid = -9999, XDictionary = -6, PReactors = -5, Operator = -4, XDataStart = -3, FirstEntityId = -2, HeaderId = -1, End = -1,
        Start = 0, XRefPath = 1, Text = 1, AttributeTag = 2, ShapeName = 2, BlockName = 2, SymbolTableName = 2, MlineStyleName = 2,
        SymbolTableRecordName = 2, AttributePrompt = 3, DimStyleName = 3, LinetypeProse = 3, TextFontFile = 3, Description = 3,
        DimPostString = 3, TextBigFontFile = 4, DimensionAlternativePrefixSuffix = 4, CLShapeName = 4, SymbolTableRecordComments = 4,
        Handle = 5, DimensionBlock = 5, LinetypeName = 6, DimBlk1 = 6, DimBlk2 = 7, TextStyleName = 7, LayerName = 8, CLShapeText = 9,
        XCoordinate = 10, YCoordinate = 20, ZCoordinate = 30, Elevation = 38, Thickness = 39, Real = 40, TxtSize = 40, ViewportHeight = 40,
        TxtStyleXScale = 41, ViewWidth = 41, ViewportAspect = 41, TxtStylePSize = 42, ViewLensLength = 42, ViewFrontClip = 43,
        ViewBackClip = 44, ShapeXOffset = 44, ShapeYOffset = 45, ViewHeight = 45, ShapeScale = 46, PixelScale = 47, LinetypeScale = 48,
        DashLength = 49, MlineOffset = 49, LinetypeElement = 49, Angle = 50, ViewportSnapAngle = 50, ViewportTwist = 51, Visibility = 60,
        LayerLinetype = 61, Color = 62, HasSubentities = 66, AttributesFollow = 66, ViewportVisibility = 67, ViewportActive = 68, ViewportNumber = 69,
        Int16 = 70, ViewMode = 71, CircleSides = 72, ViewportZoom = 73, ViewportIcon = 74, ViewportSnap = 75, ViewportGrid = 76,
        ViewportSnapStyle = 77, ViewportSnapPair = 78, RegAppFlags = 71, TxtStyleFlags = 71, LinetypeAlign = 72, LinetypePdc = 73,
        Int32 = 90, Subclass = 100, EmbeddedObjectStart = 101, ControlString = 102, DimVarHandle = 105, UcsOrg = 110, UcsOrientationX = 111,
        UcsOrientationY = 112, XReal = 140, ViewBrightness = 141, ViewContrast = 142, Int64 = 160, XInt16 = 170, NormalX = 210,
        NormalY = 220, NormalZ = 230, XXInt16 = 270, Int8 = 280, RenderMode = 281, Bool = 290, XTextString = 300, BinaryChunk = 310,
        ArbitraryHandle = 320, SoftPointerId = 330, HardPointerId = 340, SoftOwnershipId = 350, HardOwnershipId = 360,
        LineWeight = 370, PlotStyleNameType = 380, PlotStyleNameId = 390, ExtendedInt16 = 400, LayoutName = 410, ColorRgb = 420,
        ColorName = 430, Alpha = 440, GradientObjType = 450, GradientPatType = 451, GradientTintType = 452, GradientColCount = 453,
        GradientAngle = 460, GradientShift = 461, GradientTintVal = 462, GradientColVal = 463, GradientName = 470, Comment = 999,
        ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001, ExtendedDataControlString = 1002, ExtendedDataLayerName = 1003,
        ExtendedDataBinaryChunk = 1004, ExtendedDataHandle = 1005, ExtendedDataXCoordinate = 1010, ExtendedDataWorldXCoordinate = 1011,
        ExtendedDataXCoord = 1010, ExtendedDataWorldXCoord = 1011,
        ExtendedDataWorldXDisp = 1012, ExtendedDataWorldXDir = 1013, ExtendedDataYCoordinate = 1020, ExtendedDataWorldYCoordinate = 1021,
        ExtendedDataWorldYDisp = 1022, ExtendedDataWorldYDir = 1023, ExtendedDataZCoordinate = 1030, ExtendedDataWorldZCoordinate = 1031,
        ExtendedDataWorldZDisp = 1032, ExtendedDataWorldZDir = 1033, ExtendedDataReal = 1040, ExtendedDataDist = 1041,
        ExtendedDataScale = 1042, ExtendedDataInteger16 = 1070, ExtendedDataInteger32 = 1071
    }

    public partial struct TypedValue
    {
        public TypedValue(int typeCode) { TypeCode = (short)typeCode; Value = null; }
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
        public override string ToString() { return "(" + TypeCode + "," + Convert.ToString(Value, CultureInfo.InvariantCulture) + ")"; }
        public override bool Equals(object obj) { return obj is TypedValue t && t.TypeCode == TypeCode && Equals(t.Value, Value); }
        public override int GetHashCode() { return TypeCode ^ (Value == null ? 0 : Value.GetHashCode()); }
        public static bool operator ==(TypedValue a, TypedValue b) { return a.Equals(b); }
        public static bool operator !=(TypedValue a, TypedValue b) { return !a.Equals(b); }
    }

    public partial class ResultBuffer : DisposableWrapper, IEnumerable, ICloneableState
    {
        readonly List<TypedValue> values = new List<TypedValue>();
        public ResultBuffer() { }
        public ResultBuffer(params TypedValue[] values) { this.values.AddRange(values); }
        public void Add(TypedValue value) { values.Add(value); }
        public void Add(object value) { values.Add((TypedValue)value); }
        public TypedValue[] AsArray() { return values.ToArray(); }
        public IEnumerator GetEnumerator() { return values.GetEnumerator(); }
        object ICloneableState.CloneState() { return new ResultBuffer(values.ToArray()); }
        public override string ToString() { return "(" + string.Join("", values.Select(v => v.ToString())) + ")"; }
    }
}
