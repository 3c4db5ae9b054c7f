// Stand-in only: the drawing files of the AutoCAD API stand-in, written from the plug-ins' calls
// (ReadDwgFile, DxfIn, SaveAs, Wblock, Insert, WblockCloneObjects, DeepCloneObjects). The stand-in's
// "DWG" files are ASCII DXF text, a subset: HEADER ($ACADVER, $HANDSEED, $CLAYER, ...), TABLES
// (LTYPE, LAYER, STYLE, APPID, BLOCK_RECORD), BLOCKS, ENTITIES (LINE, CIRCLE, ARC, LWPOLYLINE, TEXT,
// MTEXT, POINT, INSERT, ATTDEF, ATTRIB, HATCH with polyline loops) and OBJECTS (DICTIONARY, XRECORD,
// MATERIAL), with XData and extension dictionaries. Handles (group 5) are kept, so a drawing read
// back lists the same handles.
// One reader (pairs of code/value lines) and one writer; anything else in a file is skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Path = System.IO.Path;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum DuplicateRecordCloning { NotApplicable = 0, Ignore = 1, Replace = 2, XrefMangleName = 3, MangleName = 4, MustBeUnique = 5 }

    public partial struct IdPair
    {
        public IdPair(ObjectId key, ObjectId value, bool isCloned, bool isPrimary, bool isOwnerXlated)
        { Key = key; Value = value; IsCloned = isCloned; IsPrimary = isPrimary; IsOwnerXlated = isOwnerXlated; }
        public IdPair(ObjectId key, ObjectId value, bool isCloned, bool isPrimary) : this(key, value, isCloned, isPrimary, true) { }
        public ObjectId Key { get; }
        public ObjectId Value { get; }
        public bool IsCloned { get; }
        public bool IsPrimary { get; }
        public bool IsOwnerXlated { get; }
    }

    /// <summary>Source id to copy id, in the order the objects were copied.</summary>
    public partial class IdMapping : DisposableWrapper, IEnumerable<IdPair>
    {
        readonly List<IdPair> pairs = new List<IdPair>();
        readonly Dictionary<ObjectId, int> index = new Dictionary<ObjectId, int>();
        public IdMapping() { }
        public Database OriginalDatabase { get; internal set; }
        public Database DestinationDatabase { get; internal set; }
        public IdPair this[ObjectId key]
        {
            get
            {
                int i;
                if (!index.TryGetValue(key, out i)) throw new Runtime.Exception(ErrorStatus.KeyNotFound, "eKeyNotFound");
                return pairs[i];
            }
        }
        public void Add(IdPair value)
        {
            int i;
            if (index.TryGetValue(value.Key, out i)) pairs[i] = value;
            else { index[value.Key] = pairs.Count; pairs.Add(value); }
        }
        internal bool TryGet(ObjectId key, out ObjectId value)
        {
            int i;
            if (index.TryGetValue(key, out i)) { value = pairs[i].Value; return true; }
            value = ObjectId.Null;
            return false;
        }
        public IEnumerator<IdPair> GetEnumerator() { return pairs.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class Database
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // ---------------- files ----------------

        public void ReadDwgFile(string fileName, FileOpenMode mode, bool allowCPConversion, string password) { DxfReadFile(fileName, null); }
        /// <summary>
        /// In both overloads the mode or sharing, allowCPConversion and password are ignored, and
        /// the whole file is read and closed at once. AutoCAD keeps the drawing file open under the
        /// given sharing until its input is closed.
        /// </summary>
        public void ReadDwgFile(string fileName, FileShare fileSharing, bool allowCPConversion, string password) { DxfReadFile(fileName, null); }
        public void DxfIn(string fileName, string logFilename) { DxfReadFile(fileName, logFilename); }
        public void SaveAs(string fileName, DwgVersion version)
        {
            DxfWriteFile(fileName, version, -1);
            Filename = Path.GetFullPath(fileName);
        }

        /// <summary>
        /// The file's contents are added to what the database already holds: records of the same
        /// name are reused and present entities stay. After AutoCAD's ReadDwgFile, the database
        /// holds the file's drawing.
        /// </summary>
        void DxfReadFile(string fileName, string logFilename)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) throw new Runtime.Exception(ErrorStatus.FileNotFound, "eFileNotFound");
            var reader = new DxfReader(this);
            using (var r = new StreamReader(fileName, new UTF8Encoding(false), true)) reader.Read(r);
            Filename = Path.GetFullPath(fileName);
            if (!string.IsNullOrEmpty(logFilename))
                try { File.WriteAllText(logFilename, "DXF IN " + fileName + Environment.NewLine + string.Join(Environment.NewLine, reader.Skipped.Select(s => "skipped " + s))); }
                catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        void DxfWriteFile(string fileName, DwgVersion version, int precision)
        {
            var sw = new StringWriter(Inv);
            new DxfWriter(this, sw, version, precision).Write();
            File.WriteAllText(fileName, sw.ToString(), new UTF8Encoding(false));
        }

        // Insbase and SummaryInfo belong to the database's other files; they are reached by name so
        // that this file builds whether or not they are there yet.
        Point3d DxfInsBase
        {
            get { var p = typeof(Database).GetProperty("Insbase"); return p == null ? new Point3d(0, 0, 0) : (Point3d)p.GetValue(this); }
            set { var p = typeof(Database).GetProperty("Insbase"); if (p != null && p.CanWrite) p.SetValue(this, value); }
        }
        List<KeyValuePair<string, string>> DxfCustomProperties()
        {
            var r = new List<KeyValuePair<string, string>>();
            var info = typeof(Database).GetProperty("SummaryInfo")?.GetValue(this);
            var cp = info?.GetType().GetProperty("CustomProperties")?.GetValue(info);
            var e = cp as IDictionaryEnumerator ?? (cp as IDictionary)?.GetEnumerator();
            if (e == null) return r;
            try { e.Reset(); } catch (NotSupportedException) { } catch (InvalidOperationException) { }
            while (e.MoveNext()) r.Add(new KeyValuePair<string, string>(Convert.ToString(e.Key, Inv), Convert.ToString(e.Value, Inv)));
            try { e.Reset(); } catch (NotSupportedException) { } catch (InvalidOperationException) { }
            return r;
        }
        void DxfSetCustomProperties(List<KeyValuePair<string, string>> props)
        {
            var p = typeof(Database).GetProperty("SummaryInfo");
            var bt = typeof(Database).Assembly.GetType("Autodesk.AutoCAD.DatabaseServices.DatabaseSummaryInfoBuilder");
            if (props.Count == 0 || p == null || !p.CanWrite || bt == null) return;
            var ctor = bt.GetConstructor(new[] { p.PropertyType });
            var b = ctor != null ? ctor.Invoke(new[] { p.GetValue(this) }) : Activator.CreateInstance(bt);
            var d = bt.GetProperty("CustomProperties")?.GetValue(b) as IDictionary;
            if (d == null) return;
            foreach (var kv in props) d[kv.Key] = kv.Value;
            var info = bt.GetMethod("ToDatabaseSummaryInfo", Type.EmptyTypes)?.Invoke(b, null);
            if (info != null) p.SetValue(this, info);
        }

        void DxfRehandle(DBObject o, long h)
        {
            if (h <= 0 || o.handle == h || objects.ContainsKey(h)) return;
            objects.Remove(o.handle);
            o.handle = h;
            objects[h] = o;
            if (h >= nextHandle) nextHandle = h + 1;
        }

        // ---------------- copies ----------------

        /// <summary>A copy of the whole drawing, handles and all.</summary>
        public Database Wblock()
        {
            var sw = new StringWriter(Inv);
            new DxfWriter(this, sw, DwgVersion.Current, -1).Write();
            var copy = new Database(false, true);
            new DxfReader(copy).Read(new StringReader(sw.ToString()));
            return copy;
        }

        /// <summary>A new drawing whose model space holds the block definition's entities.</summary>
        public Database Wblock(ObjectId blockId)
        {
            var btr = blockId.Target as BlockTableRecord;
            if (btr == null) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eNotThatKindOfClass");
            var copy = new Database(true, true);
            var s = new CloneSession(this, copy, new IdMapping(), DuplicateRecordCloning.Replace);
            var ms = (BlockTableRecord)copy.RecordId(copy.BlockTableId, BlockTableRecord.ModelSpace).Target;
            foreach (var id in btr.entities.ToList()) if (!id.IsErased && id.Target is Entity e) s.CloneEntity(e, ms, true);
            copy.DxfInsBase = btr.origin;
            return copy;
        }

        /// <summary>The source's model space becomes the block definition blockName here (redefined when it exists).</summary>
        public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase)
        {
            // preserveSourceDatabase is not read: the source is only read from, whatever its
            // value. AutoCAD may leave the source altered when it is false.
            if (dataBase == null) throw new Runtime.Exception(ErrorStatus.NullObjectId, "eNullObjectPointer");
            var s = new CloneSession(dataBase, this, new IdMapping(), DuplicateRecordCloning.Ignore);
            var bt = (BlockTable)BlockTableId.Target;
            var target = bt.Find(blockName, false).Target as BlockTableRecord;
            if (target != null) s.ClearEntities(target);
            else
            {
                target = new BlockTableRecord { name = blockName };
                s.Touch(bt);
                AddRecord(BlockTableId, target);
                s.Added(target);
            }
            target.origin = dataBase.DxfInsBase;
            var ms = (BlockTableRecord)dataBase.RecordId(dataBase.BlockTableId, BlockTableRecord.ModelSpace).Target;
            foreach (var id in ms.entities.ToList()) if (!id.IsErased && id.Target is Entity e) s.CloneEntity(e, target, true);
            return target.ObjectId;
        }

        /// <summary>Copies the objects (entities, symbol table records, dictionary entries) of their
        /// database into the owner id, with the records they use; mapping gets every pair.</summary>
        public void WblockCloneObjects(ObjectIdCollection identifiers, ObjectId id, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation)
        {
            // deferTranslation is ignored and references are translated at once, whereas AutoCAD,
            // given true, leaves translation for a later call.
            if (id.IsNull) throw new Runtime.Exception(ErrorStatus.NullObjectId, "eNullObjectId");
            var first = identifiers.FirstOrDefault(i => i.IsValid);
            if (first.IsNull) return;
            new CloneSession(first.Database, id.Database, mapping ?? new IdMapping(), cloning).CloneInto(identifiers, id);
        }

        /// <summary>Copies the objects within this database into the owner id; references stay as they are.</summary>
        public void DeepCloneObjects(ObjectIdCollection objectIds, ObjectId owner, IdMapping idMap, bool deferXlation)
        {
            // deferXlation is ignored in the same way; the copies are complete when this returns.
            if (owner.IsNull) throw new Runtime.Exception(ErrorStatus.NullObjectId, "eNullObjectId");
            new CloneSession(this, this, idMap ?? new IdMapping(), DuplicateRecordCloning.Ignore).CloneInto(objectIds, owner);
        }

        sealed class CloneSession
        {
            readonly Database src, dst;
            readonly IdMapping map;
            readonly DuplicateRecordCloning drc;
            readonly Transaction tr;

            public CloneSession(Database src, Database dst, IdMapping map, DuplicateRecordCloning drc)
            {
                this.src = src; this.dst = dst; this.map = map; this.drc = drc;
                tr = dst.TransactionManager.TopTransaction;
                map.OriginalDatabase = src; map.DestinationDatabase = dst;
            }

            // Changes go through the destination's transaction, so that its Abort undoes them.
            public void Touch(DBObject o) { if (tr != null) tr.OpenForWrite(o); }
            public void Added(DBObject o) { if (tr != null) tr.AddNewlyCreatedDBObject(o, true); }
            void Pair(DBObject from, DBObject to, bool cloned, bool primary) { map.Add(new IdPair(from.ObjectId, to.ObjectId, cloned, primary, true)); }

            public void CloneInto(IEnumerable<ObjectId> ids, ObjectId ownerId)
            {
                var owner = ownerId.Target;
                foreach (var id in ids.ToList())
                {
                    if (id.IsNull || id.IsErased) continue;
                    var o = id.Target;
                    if (owner is BlockTableRecord btr && o is Entity e) CloneEntity(e, btr, true);
                    else if (owner is SymbolTable && o is SymbolTableRecord r) CloneRecord(r, true);
                    else if (owner is DBDictionary d)
                    {
                        var key = (o.ownerId.Target as DBDictionary)?.entries.Where(kv => kv.Value == id).Select(kv => kv.Key).FirstOrDefault();
                        if (key == null) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidOwnerObject");
                        int at = d.entries.FindIndex(kv => string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase) && !kv.Value.IsErased);
                        if (at >= 0 && drc != DuplicateRecordCloning.Replace) { Pair(o, d.entries[at].Value.Target, false, true); continue; }
                        Touch(d);
                        var c = CloneObject(o, d.ObjectId, true);
                        var entry = new KeyValuePair<string, ObjectId>(key, c);
                        if (at >= 0) d.entries[at] = entry; else d.entries.Add(entry);
                    }
                    else throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidOwnerObject");
                }
            }

            /// <summary>The destination's counterpart of a referenced object: a copy already made, the
            /// same-named record (copied over when missing), the same-named material, or nothing.</summary>
            ObjectId Ref(ObjectId id)
            {
                if (id.IsNull) return id;
                ObjectId to;
                if (map.TryGet(id, out to)) return to;
                if (src == dst || id.Database != src) return id;
                if (id.Target is SymbolTableRecord r) return CloneRecord(r, false);
                if (id.Target is Material m) return dst.MaterialId(m.name);
                return ObjectId.Null;
            }

            /// <summary>Points every ObjectId field of a fresh copy (below DBObject's own) at the destination.</summary>
            void Remap(DBObject c)
            {
                for (var t = c.GetType(); t != null && t != typeof(DBObject); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.FieldType == typeof(ObjectId)) f.SetValue(c, Ref((ObjectId)f.GetValue(c)));
            }

            SymbolTable DestTable(SymbolTableRecord r)
            {
                var type = r.ownerId.Target?.GetType();
                foreach (var id in new[] { dst.BlockTableId, dst.LayerTableId, dst.LinetypeTableId, dst.TextStyleTableId, dst.RegAppTableId })
                    if (id.Target.GetType() == type) return (SymbolTable)id.Target;
                var t = dst.AllObjects.OfType<SymbolTable>().FirstOrDefault(x => x.GetType() == type);
                if (t == null) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidOwnerObject");
                return t;
            }

            public void ClearEntities(BlockTableRecord btr)
            {
                Touch(btr);
                foreach (var id in btr.entities) if (!id.IsErased) { Touch(id.Target); id.Target.erased = true; }
                btr.entities = new List<ObjectId>();
            }

            public ObjectId CloneRecord(SymbolTableRecord r, bool primary)
            {
                ObjectId done;
                if (map.TryGet(r.ObjectId, out done)) return done;
                if (src == dst) { Pair(r, r, false, primary); return r.ObjectId; }
                var table = DestTable(r);
                var existing = table.Find(r.name, false).Target as SymbolTableRecord;
                var srcBlock = r as BlockTableRecord;
                // Every value other than Replace keeps the existing record, so MangleName,
                // XrefMangleName and MustBeUnique all act like Ignore here. AutoCAD gives the
                // incoming record a mangled name under the first two.
                if (existing != null && (drc != DuplicateRecordCloning.Replace || (srcBlock != null && srcBlock.IsLayout)))
                {
                    Pair(r, existing, false, primary);
                    return existing.ObjectId;
                }
                var copy = (SymbolTableRecord)r.Clone();
                SymbolTableRecord target;
                if (existing != null)
                {
                    // Replace: the existing record takes the source's state and keeps its identity.
                    var oldBlock = existing as BlockTableRecord;
                    if (oldBlock != null) ClearEntities(oldBlock); else Touch(existing);
                    var layout = oldBlock?.LayoutId ?? ObjectId.Null;
                    var keep = new { existing.db, existing.handle, existing.ownerId, existing.extDict, existing.writeOpen };
                    existing.RestoreFrom(copy);
                    existing.db = keep.db; existing.handle = keep.handle; existing.ownerId = keep.ownerId;
                    existing.extDict = keep.extDict; existing.writeOpen = keep.writeOpen; existing.erased = false;
                    Remap(existing);
                    if (oldBlock != null) oldBlock.LayoutId = layout;
                    target = existing;
                }
                else
                {
                    Touch(table);
                    dst.AddObject(copy, table.ObjectId);
                    table.records.Add(copy.ObjectId);
                    Added(copy);
                    Remap(copy);
                    target = copy;
                }
                Pair(r, target, true, primary);
                if (target is BlockTableRecord b)
                {
                    b.entities = new List<ObjectId>();
                    foreach (var id in srcBlock.entities.ToList()) if (!id.IsErased && id.Target is Entity e) CloneEntity(e, b, false);
                }
                Finish(r, target);
                return target.ObjectId;
            }

            public ObjectId CloneEntity(Entity e, BlockTableRecord owner, bool primary)
            {
                var c = (Entity)e.Clone();
                Touch(owner);
                dst.AddObject(c, owner.ObjectId);
                owner.entities.Add(c.ObjectId);
                Added(c);
                Pair(e, c, true, primary);
                FixEntity(c);
                if (e is BlockReference br)
                {
                    var cb = (BlockReference)c;
                    cb.attributes = new List<ObjectId>();
                    foreach (var a in br.attributes.ToList())
                    {
                        if (a.IsErased) continue;
                        var ca = (Entity)a.Target.Clone();
                        dst.AddObject(ca, cb.ObjectId);
                        cb.attributes.Add(ca.ObjectId);
                        Added(ca);
                        Pair(a.Target, ca, true, false);
                        FixEntity(ca);
                        Finish(a.Target, ca);
                    }
                }
                Finish(e, c);
                return c.ObjectId;
            }

            void FixEntity(Entity c)
            {
                c.layerName = null; c.linetypeName = null;
                Remap(c);
                if (c.layerId.IsNull) c.layerId = dst.LayerZero;
                if (c.linetypeId.IsNull) c.linetypeId = dst.ByLayerLinetype;
            }

            /// <summary>Copies a dictionary (with its entries), an Xrecord or another object into owner.</summary>
            public ObjectId CloneObject(DBObject o, ObjectId owner, bool primary)
            {
                var c = (DBObject)o.Clone();
                var cd = c as DBDictionary;
                if (cd != null) cd.entries = new List<KeyValuePair<string, ObjectId>>();
                dst.AddObject(c, owner);
                Added(c);
                Pair(o, c, true, primary);
                Remap(c);
                if (o is DBDictionary d)
                    foreach (var kv in d.entries.ToList())
                        if (!kv.Value.IsErased) cd.entries.Add(new KeyValuePair<string, ObjectId>(kv.Key, CloneObject(kv.Value.Target, c.ObjectId, false)));
                if (c is Xrecord x && x.data != null)
                    x.data = new ResultBuffer(x.data.AsArray().Select(v => v.Value is ObjectId id ? new TypedValue(v.TypeCode, Ref(id)) : v).ToArray());
                Finish(o, c);
                return c.ObjectId;
            }

            /// <summary>The copy's extension dictionary, and the registered applications its XData names.</summary>
            void Finish(DBObject from, DBObject to)
            {
                if (from.extDict.IsValid && !from.extDict.IsErased && (src != dst || to != from))
                    to.extDict = CloneObject(from.extDict.Target, to.ObjectId, false);
                if (src == dst || to.xdata == null) return;
                var apps = (SymbolTable)dst.RegAppTableId.Target;
                foreach (var v in to.xdata.AsArray())
                {
                    if (v.TypeCode != (short)DxfCode.ExtendedDataRegAppName || apps.Has((string)v.Value)) continue;
                    var s = src.RecordId(src.RegAppTableId, (string)v.Value);
                    if (s.IsValid) { CloneRecord((SymbolTableRecord)s.Target, false); continue; }
                    Touch(apps);
                    var r = new RegAppTableRecord { name = (string)v.Value };
                    dst.AddRecord(dst.RegAppTableId, r);
                    Added(r);
                }
            }
        }

        // ---------------- DXF text ----------------

        static string DxfEscape(string s)
        {
            if (s == null) return "";
            if (!s.Any(c => c < ' ' || c == '^')) return s;
            var b = new StringBuilder();
            foreach (var c in s)
                if (c == '^') b.Append("^ ");
                else if (c < ' ') b.Append('^').Append((char)(c + 64));
                else b.Append(c);
            return b.ToString();
        }
        static string DxfText(string s)
        {
            if (s.IndexOf('^') < 0) return s;
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '^' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    if (n == ' ') b.Append('^');
                    else if (n >= '@' && n <= '_') b.Append((char)(n - 64));
                    else b.Append('^').Append(n);
                }
                else b.Append(s[i]);
            }
            return b.ToString();
        }
        static double DxfNum(string s)
        {
            double d;
            if (!double.TryParse(s.Trim(), NumberStyles.Float, Inv, out d)) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidDxfNumber: " + s);
            return d;
        }
        static long DxfHandle(string s)
        {
            long h;
            return s != null && long.TryParse(s.Trim(), NumberStyles.HexNumber, Inv, out h) ? h : 0;
        }
        static bool DxfIsPoint(int c) { return (c >= 10 && c <= 18) || (c >= 110 && c <= 112) || c == 210 || (c >= 1010 && c <= 1013); }

        /// <summary>The typed values of groups [from, to): XData or Xrecord data.</summary>
        static List<TypedValue> DxfValues(List<KeyValuePair<int, string>> g, int from, int to, Func<long, ObjectId> resolve)
        {
            var list = new List<TypedValue>();
            for (int i = from; i < to; i++)
            {
                int c = g[i].Key; string s = g[i].Value;
                if (DxfIsPoint(c))
                {
                    double x = DxfNum(s), y = 0, z = 0;
                    if (i + 1 < to && g[i + 1].Key == c + 10)
                    {
                        y = DxfNum(g[++i].Value);
                        if (i + 1 < to && g[i + 1].Key == c + 20) z = DxfNum(g[++i].Value);
                    }
                    list.Add(new TypedValue(c, new Point3d(x, y, z)));
                    continue;
                }
                object v;
                if ((c >= 10 && c < 60) || (c >= 140 && c < 150) || (c >= 460 && c < 470) || (c >= 1010 && c < 1060)) v = DxfNum(s);
                else if ((c >= 60 && c < 80) || (c >= 170 && c < 180) || (c >= 270 && c < 290) || (c >= 370 && c < 390) || (c >= 400 && c < 410) || c == 1070)
                    v = (short)DxfNum(s);
                else if ((c >= 90 && c < 100) || (c >= 420 && c < 430) || (c >= 440 && c < 460) || c == 1071) v = (int)DxfNum(s);
                else if (c >= 160 && c < 170) v = long.Parse(s.Trim(), Inv);
                else if (c >= 290 && c < 300) v = DxfNum(s) != 0;
                else if ((c >= 310 && c < 320) || c == 1004)
                {
                    var hex = s.Trim(); var bytes = new byte[hex.Length / 2];
                    for (int k = 0; k < bytes.Length; k++) bytes[k] = byte.Parse(hex.Substring(2 * k, 2), NumberStyles.HexNumber, Inv);
                    v = bytes;
                }
                else if ((c >= 320 && c < 370) || (c >= 390 && c < 400) || c == 480 || c == 481) v = resolve(DxfHandle(s));
                else v = DxfText(s);
                list.Add(new TypedValue(c, v));
            }
            return list;
        }

        /// <summary>One record of a DXF file: the groups from a 0 group to the next.</summary>
        sealed class DxfRec
        {
            public string Type;
            public long XDict;
            public readonly List<KeyValuePair<int, string>> G = new List<KeyValuePair<int, string>>();
            int xstart = -1;
            /// <summary>Where the XData begins (the first 1001 group).</summary>
            public int XStart { get { if (xstart < 0) { xstart = G.FindIndex(p => p.Key == 1001); if (xstart < 0) xstart = G.Count; } return xstart; } }
            public string Raw(int code) { for (int i = 0; i < XStart; i++) if (G[i].Key == code) return G[i].Value; return null; }
            public bool Has(int code) { return Raw(code) != null; }
            public string S(int code, string def) { var v = Raw(code); return v == null ? def : DxfText(v); }
            public string Name(int code) { var v = Raw(code); return v == null ? null : DxfText(v.Trim()); }
            public double D(int code, double def) { var v = Raw(code); return v == null ? def : DxfNum(v); }
            public int I(int code, int def) { var v = Raw(code); return v == null ? def : (int)Math.Round(DxfNum(v)); }
            public Point3d P(int code, Point3d def) { return Has(code) ? new Point3d(D(code, 0), D(code + 10, 0), D(code + 20, 0)) : def; }
            public double Rad(int code, double def) { return Has(code) ? D(code, 0) * Math.PI / 180 : def; }
            public long Handle { get { return DxfHandle(Raw(5)); } }
        }

        // ---------------- reader ----------------

        sealed class DxfReader
        {
            readonly Database db;
            readonly Dictionary<string, List<DxfRec>> sections = new Dictionary<string, List<DxfRec>>();
            readonly List<KeyValuePair<string, DxfRec>> header = new List<KeyValuePair<string, DxfRec>>();
            readonly List<KeyValuePair<DBObject, long>> xdicts = new List<KeyValuePair<DBObject, long>>();
            readonly List<KeyValuePair<Entity, long>> materials = new List<KeyValuePair<Entity, long>>();
            public readonly List<string> Skipped = new List<string>();
            BlockReference lastInsert;
            Polyline2d lastPolyline;

            public DxfReader(Database db) { this.db = db; }

            List<DxfRec> Sec(string name) { List<DxfRec> l; return sections.TryGetValue(name, out l) ? l : new List<DxfRec>(); }
            DBObject Obj(long h) { DBObject o; return h > 0 && db.objects.TryGetValue(h, out o) ? o : null; }

            void Parse(TextReader r)
            {
                string section = "ENTITIES", group = null;
                bool nameNext = false, data = false;
                DxfRec cur = null;
                for (int line = 1; ; line += 2)
                {
                    var c = r.ReadLine();
                    if (c == null) break;
                    if (c.Trim().Length == 0) { line--; continue; }
                    var v = r.ReadLine();
                    if (v == null) break;
                    int code;
                    if (!int.TryParse(c.Trim(), NumberStyles.Integer, Inv, out code))
                        throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidDxfCode: line " + line + ": " + c);
                    if (code == 0)
                    {
                        var t = v.Trim().ToUpperInvariant();
                        group = null; data = false;
                        if (t == "EOF") break;
                        if (t == "SECTION") { cur = null; nameNext = true; continue; }
                        if (t == "ENDSEC") { cur = null; section = "ENTITIES"; continue; }
                        cur = new DxfRec { Type = t };
                        if (!sections.ContainsKey(section)) sections[section] = new List<DxfRec>();
                        sections[section].Add(cur);
                        continue;
                    }
                    if (nameNext && code == 2) { section = v.Trim().ToUpperInvariant(); nameNext = false; cur = null; continue; }
                    if (section == "HEADER")
                    {
                        if (code == 9) { cur = new DxfRec { Type = v.Trim().ToUpperInvariant() }; header.Add(new KeyValuePair<string, DxfRec>(cur.Type, cur)); }
                        else cur?.G.Add(new KeyValuePair<int, string>(code, v));
                        continue;
                    }
                    if (cur == null) continue;
                    // 102 groups hold an object's extension dictionary (kept) and reactors (dropped);
                    // after an Xrecord's 100 marker every group is data.
                    if (!data && code == 102)
                    {
                        group = v.Trim().StartsWith("{") ? v.Trim() : null;
                        continue;
                    }
                    if (group != null)
                    {
                        if (code == 360 && group.Equals("{ACAD_XDICTIONARY", StringComparison.OrdinalIgnoreCase)) cur.XDict = DxfHandle(v);
                        continue;
                    }
                    if (code == 100 && cur.Type == "XRECORD") data = true;
                    cur.G.Add(new KeyValuePair<int, string>(code, v));
                }
            }

            public void Read(TextReader r)
            {
                Parse(r);
                // The file's handles are kept: objects already here that hold one of them move aside.
                var all = new[] { "TABLES", "BLOCKS", "ENTITIES", "OBJECTS" }.SelectMany(Sec).ToList();
                var hs = new HashSet<long>(all.Select(x => x.Handle).Where(h => h > 0));
                long seed = header.Where(kv => kv.Key == "$HANDSEED").Select(kv => DxfHandle(kv.Value.Raw(5))).FirstOrDefault();
                db.nextHandle = Math.Max(db.nextHandle, Math.Max(seed, hs.Count == 0 ? 0 : hs.Max() + 1));
                foreach (var o in db.objects.Values.Where(o => hs.Contains(o.handle)).ToList()) db.DxfRehandle(o, db.nextHandle++);

                foreach (var rec in Sec("TABLES")) TableRec(rec);
                BlockTableRecord block = null;
                foreach (var rec in Sec("BLOCKS"))
                {
                    if (rec.Type == "BLOCK")
                    {
                        var name = rec.Name(2) ?? rec.Name(3) ?? "";
                        block = (BlockTableRecord)Record(db.BlockTableId, name, rec.Handle, false);
                        block.origin = rec.P(10, block.origin);
                        block.pathName = rec.S(1, block.pathName);
                        block.comments = rec.S(4, block.comments);
                        Finish(block, rec);
                    }
                    else if (rec.Type == "ENDBLK") block = null;
                    else EntityRec(rec, block);
                }
                var paper = (BlockTableRecord)Record(db.BlockTableId, BlockTableRecord.PaperSpace, 0, false);
                foreach (var rec in Sec("ENTITIES"))
                    EntityRec(rec, Obj(DxfHandle(rec.Raw(330))) as BlockTableRecord ?? (rec.I(67, 0) == 1 ? paper : null));
                Objects(Sec("OBJECTS"));
                foreach (var kv in materials)
                    if (Obj(kv.Value) is Material m) kv.Key.materialId = m.ObjectId;
                foreach (var kv in xdicts)
                    if (Obj(kv.Value) is DBDictionary d) { kv.Key.extDict = d.ObjectId; d.ownerId = kv.Key.ObjectId; }
                Header();
                db.nextHandle = Math.Max(seed, db.objects.Keys.Max() + 1);
            }

            ObjectId TableId(string type)
            {
                switch (type)
                {
                    case "LTYPE": return db.LinetypeTableId;
                    case "LAYER": return db.LayerTableId;
                    case "STYLE": return db.TextStyleTableId;
                    case "APPID": return db.RegAppTableId;
                    case "BLOCK_RECORD": return db.BlockTableId;
                    default: return ObjectId.Null;
                }
            }

            /// <summary>The record of that name, made when missing; it takes the file's handle h.</summary>
            SymbolTableRecord Record(ObjectId tableId, string name, long h, bool rehandle)
            {
                var t = (SymbolTable)tableId.Target;
                var id = t.Find(name, false);
                if (id.IsValid)
                {
                    if (rehandle) db.DxfRehandle(id.Target, h);
                    return (SymbolTableRecord)id.Target;
                }
                SymbolTableRecord r;
                if (tableId == db.BlockTableId) r = new BlockTableRecord();
                else if (tableId == db.LayerTableId) r = new LayerTableRecord();
                else if (tableId == db.LinetypeTableId) r = new LinetypeTableRecord();
                else if (tableId == db.TextStyleTableId) r = new TextStyleTableRecord();
                else r = new RegAppTableRecord();
                r.name = name;
                db.AddObject(r, tableId, h);
                t.records.Add(r.ObjectId);
                return r;
            }
            ObjectId Named(ObjectId tableId, string name) { return Record(tableId, name, 0, false).ObjectId; }

            void TableRec(DxfRec rec)
            {
                if (rec.Type == "TABLE")
                {
                    var tid = TableId(rec.Name(2) ?? "");
                    if (tid.IsValid) db.DxfRehandle(tid.Target, rec.Handle);
                    return;
                }
                var tableId = TableId(rec.Type);
                var name = rec.Name(2);
                if (tableId.IsNull || string.IsNullOrEmpty(name)) return;
                var r = Record(tableId, name, rec.Handle, true);
                switch (r)
                {
                    case LayerTableRecord l:
                        int flags = rec.I(70, 0), ci = rec.I(62, 7);
                        l.frozen = (flags & 1) != 0; l.locked = (flags & 4) != 0; l.off = ci < 0;
                        l.color = rec.Has(420) ? DxfRgb(rec.I(420, 0)) : Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, (short)Math.Abs(ci));
                        var lt = rec.Name(6);
                        if (lt != null) l.linetypeId = Named(db.LinetypeTableId, lt);
                        l.plottable = rec.I(290, 1) != 0;
                        if (rec.Has(370)) l.lineWeight = (LineWeight)rec.I(370, -3);
                        break;
                    case LinetypeTableRecord t:
                        t.description = rec.S(3, ""); t.patternLength = rec.D(40, 0); t.NumDashes = rec.I(73, 0);
                        break;
                    case TextStyleTableRecord s:
                        s.IsShapeFile = (rec.I(70, 0) & 1) != 0; s.textSize = rec.D(40, 0); s.xScale = rec.D(41, 1);
                        s.obliquing = rec.Rad(50, 0); s.fileName = rec.S(3, ""); s.BigFontFileName = rec.S(4, "");
                        break;
                    case BlockTableRecord b:
                        b.Explodable = rec.I(280, 1) != 0;
                        break;
                }
                Finish(r, rec);
            }

            static Colors.Color DxfRgb(int rgb) { return Colors.Color.FromRgb((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb); }

            /// <summary>XData and the extension dictionary's handle, for any object.</summary>
            void Finish(DBObject o, DxfRec rec)
            {
                if (rec.XDict > 0) xdicts.Add(new KeyValuePair<DBObject, long>(o, rec.XDict));
                if (rec.XStart >= rec.G.Count) return;
                var values = DxfValues(rec.G, rec.XStart, rec.G.Count, h => Obj(h)?.ObjectId ?? ObjectId.Null);
                // A layer's description is the XData of AcAecLayerStandard, as AutoCAD keeps it.
                if (o is LayerTableRecord l)
                {
                    int at = values.FindIndex(v => v.TypeCode == 1001 && "AcAecLayerStandard".Equals(v.Value));
                    if (at >= 0)
                    {
                        int end = values.FindIndex(at + 1, v => v.TypeCode == 1001); if (end < 0) end = values.Count;
                        var strings = values.Skip(at + 1).Take(end - at - 1).Where(v => v.TypeCode == 1000).ToList();
                        if (strings.Count > 1) l.description = (string)strings[1].Value;
                        values.RemoveRange(at, end - at);
                    }
                }
                foreach (var v in values) if (v.TypeCode == 1001) Named(db.RegAppTableId, (string)v.Value);
                if (values.Count > 0) o.xdata = new ResultBuffer(values.ToArray());
            }

            void EntityRec(DxfRec rec, BlockTableRecord owner)
            {
                if (rec.Type == "SEQEND") { lastInsert = null; lastPolyline = null; return; }
                if (rec.Type == "VERTEX")
                {
                    var v = rec.P(10, new Point3d(0, 0, 0));
                    lastPolyline?.points.Add(new Point2d(v.X, v.Y));
                    lastPolyline?.bulges.Add(rec.D(42, 0));
                    return;
                }
                if (rec.Type == "ATTRIB")
                {
                    if (lastInsert == null) return;
                    var a = new AttributeReference();
                    Text(a, rec, 74);
                    a.tag = rec.Name(2) ?? ""; int f = rec.I(70, 0); a.invisible = (f & 1) != 0; a.constant = (f & 2) != 0;
                    Common(a, rec);
                    db.AddObject(a, lastInsert.ObjectId, rec.Handle);
                    lastInsert.attributes.Add(a.ObjectId);
                    Finish(a, rec);
                    return;
                }
                lastInsert = null;
                var e = Make(rec);
                if (e == null) { Skipped.Add(rec.Type); return; }
                Common(e, rec);
                owner = owner ?? (BlockTableRecord)db.CurrentSpaceId.Target;
                db.AddObject(e, owner.ObjectId, rec.Handle);
                owner.entities.Add(e.ObjectId);
                Finish(e, rec);
                if (e is BlockReference br && rec.I(66, 0) == 1) lastInsert = br;
                lastPolyline = e as Polyline2d;
            }

            void Common(Entity e, DxfRec rec)
            {
                e.layerId = Named(db.LayerTableId, rec.Name(8) ?? "0");
                var lt = rec.Name(6);
                e.linetypeId = lt == null ? db.ByLayerLinetype : Named(db.LinetypeTableId, lt);
                if (rec.Has(420)) e.color = DxfRgb(rec.I(420, 0));
                else if (rec.Has(62)) e.color = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, (short)rec.I(62, 256));
                if (rec.Has(370)) e.lineWeight = (LineWeight)rec.I(370, -1);
                e.linetypeScale = rec.D(48, 1);
                e.visible = rec.I(60, 0) == 0;
                // The material (OBJECTS, read last) is looked up once everything is read.
                if (rec.Has(347)) materials.Add(new KeyValuePair<Entity, long>(e, DxfHandle(rec.Raw(347))));
            }

            /// <summary>The point whose X group is at i (Y and Z follow it); i moves to its Z.</summary>
            static Point3d Triple(DxfRec rec, ref int i)
            {
                i += 2;
                return new Point3d(DxfNum(rec.G[i - 2].Value), DxfNum(rec.G[i - 1].Value), DxfNum(rec.G[i].Value));
            }

            Vector3d NormalOf(DxfRec rec) { var n = rec.P(210, new Point3d(0, 0, 1)); return new Vector3d(n.X, n.Y, n.Z); }

            void Text(DBText t, DxfRec rec, int vcode)
            {
                t.position = rec.P(10, t.position); t.height = rec.D(40, t.height); t.textString = rec.S(1, "");
                t.rotation = rec.Rad(50, 0); t.widthFactor = rec.D(41, 1); t.oblique = rec.Rad(51, 0);
                var st = rec.Name(7);
                if (st != null) t.textStyleId = Named(db.TextStyleTableId, st);
                t.hMode = (TextHorizontalMode)rec.I(72, 0); t.vMode = (TextVerticalMode)rec.I(vcode, 0);
                t.alignmentPoint = rec.P(11, t.alignmentPoint);
                t.Normal = NormalOf(rec);
            }

            Entity Make(DxfRec rec)
            {
                var o = new Point3d(0, 0, 0);
                switch (rec.Type)
                {
                    case "LINE": return new Line(rec.P(10, o), rec.P(11, o));
                    case "POINT": return new DBPoint(rec.P(10, o));
                    case "CIRCLE": return new Circle { center = rec.P(10, o), radius = rec.D(40, 0), Normal = NormalOf(rec) };
                    case "ARC":
                        return new Arc { center = rec.P(10, o), radius = rec.D(40, 0), startAngle = rec.Rad(50, 0), endAngle = rec.Rad(51, 0), Normal = NormalOf(rec) };
                    case "LWPOLYLINE":
                        {
                            var pl = new Polyline { closed = (rec.I(70, 0) & 1) != 0, constantWidth = rec.D(43, 0), elevation = rec.D(38, 0), Normal = NormalOf(rec) };
                            var v = new Polyline.Vertex(); bool have = false;
                            for (int i = 0; i < rec.XStart; i++)
                            {
                                var g = rec.G[i];
                                if (g.Key == 10) { if (have) pl.vertices.Add(v); v = new Polyline.Vertex { Pt = new Point2d(DxfNum(g.Value), 0) }; have = true; }
                                else if (!have) continue;
                                else if (g.Key == 20) v.Pt = new Point2d(v.Pt.X, DxfNum(g.Value));
                                else if (g.Key == 40) v.StartWidth = DxfNum(g.Value);
                                else if (g.Key == 41) v.EndWidth = DxfNum(g.Value);
                                else if (g.Key == 42) v.Bulge = DxfNum(g.Value);
                            }
                            if (have) pl.vertices.Add(v);
                            return pl;
                        }
                    case "HATCH":
                        {
                            var h = new Hatch
                            {
                                patternName = rec.S(2, ""), associative = rec.I(71, 0) != 0, elevation = rec.D(30, 0),
                                patternType = (HatchPatternType)rec.I(76, 1), Normal = NormalOf(rec)
                            };
                            Hatch.Loop l = null; var pts = new List<Point2d>(); var bs = new List<double>();
                            Action close = () => { if (l != null) { l.Points = pts.ToArray(); l.Bulges = bs.ToArray(); h.loops.Add(l); } };
                            for (int i = 0; i < rec.XStart && rec.G[i].Key != 75; i++)
                            {
                                var g = rec.G[i];
                                if (g.Key == 92) { close(); l = new Hatch.Loop { Type = (HatchLoopTypes)(int)DxfNum(g.Value) }; pts.Clear(); bs.Clear(); }
                                else if (l == null) continue;
                                else if (g.Key == 10) { pts.Add(new Point2d(DxfNum(g.Value), 0)); bs.Add(0); }
                                else if (g.Key == 20 && pts.Count > 0) pts[pts.Count - 1] = new Point2d(pts[pts.Count - 1].X, DxfNum(g.Value));
                                else if (g.Key == 42 && bs.Count > 0) bs[bs.Count - 1] = DxfNum(g.Value);
                            }
                            close();
                            return h;
                        }
                    case "TEXT": { var t = new DBText(); Text(t, rec, 73); return t; }
                    case "ATTDEF":
                        {
                            var a = new AttributeDefinition();
                            Text(a, rec, 74);
                            a.tag = rec.Name(2) ?? ""; a.prompt = rec.S(3, "");
                            int f = rec.I(70, 0);
                            a.invisible = (f & 1) != 0; a.constant = (f & 2) != 0; a.verifiable = (f & 4) != 0; a.preset = (f & 8) != 0;
                            return a;
                        }
                    case "MTEXT":
                        {
                            var m = new MText { location = rec.P(10, o), width = rec.D(41, 0), attachment = (AttachmentPoint)rec.I(71, 1), Normal = NormalOf(rec) };
                            m.textHeight = rec.D(40, m.textHeight);
                            m.contents = string.Concat(rec.G.Take(rec.XStart).Where(g => g.Key == 3).Select(g => DxfText(g.Value))) + rec.S(1, "");
                            var st = rec.Name(7);
                            if (st != null) m.textStyleId = Named(db.TextStyleTableId, st);
                            m.rotation = rec.Has(11) ? Math.Atan2(rec.D(21, 0), rec.D(11, 1)) : rec.D(50, 0);
                            return m;
                        }
                    case "INSERT":
                        {
                            var name = rec.Name(2) ?? "";
                            var br = new BlockReference(rec.P(10, o), Named(db.BlockTableId, name))
                            {
                                scale = new Scale3d(rec.D(41, 1), rec.D(42, 1), rec.D(43, 1)), rotation = rec.Rad(50, 0), blockName = name, Normal = NormalOf(rec)
                            };
                            return br;
                        }
                    case "POLYLINE":
                        // Its vertices are the VERTEX records that follow (EntityRec).
                        return new Polyline2d { closed = (rec.I(70, 0) & 1) != 0, elevation = rec.D(30, 0), startWidth = rec.D(40, 0), endWidth = rec.D(41, 0), Normal = NormalOf(rec) };
                    case "3DSOLID":
                        {
                            var so = new Solid3d();
                            for (int i = 0; i < rec.XStart; i++)
                                if (rec.G[i].Key == 90) so.prisms.Add(new Solid3d.Prism());
                                else if (rec.G[i].Key == 10) so.prisms[so.prisms.Count - 1].Outline.Add(Triple(rec, ref i));
                                else if (rec.G[i].Key == 11) so.prisms[so.prisms.Count - 1].Extrusion = Triple(rec, ref i).GetAsVector();
                            return so;
                        }
                    case "MESH":
                        {
                            var me = new SubDMesh { smoothLevel = rec.I(91, 0) };
                            for (int i = 0; i < rec.XStart; i++)
                                if (rec.G[i].Key == 10) me.vertices.Add(Triple(rec, ref i));
                                else if (rec.G[i].Key == 90) me.faces.Add((int)DxfNum(rec.G[i].Value));
                            return me;
                        }
                    case "VIEWPORT":
                        {
                            var d = rec.P(16, new Point3d(0, 0, 1));
                            return new Viewport
                            {
                                centerPoint = rec.P(10, o), width = rec.D(40, 1), height = rec.D(41, 1), viewCenter = new Point2d(rec.D(12, 0), rec.D(22, 0)),
                                viewDirection = new Vector3d(d.X, d.Y, d.Z), viewTarget = rec.P(17, o), viewHeight = rec.D(45, 1), twistAngle = rec.Rad(51, 0)
                            };
                        }
                    default: return null;
                }
            }

            void Objects(List<DxfRec> recs)
            {
                var made = new List<KeyValuePair<DxfRec, DBObject>>();
                DBObject root = null;
                foreach (var rec in recs)
                {
                    DBObject o;
                    switch (rec.Type)
                    {
                        case "DICTIONARY":
                            if (root == null)
                            {
                                // The first dictionary is the named-object dictionary.
                                root = o = db.NamedObjectsDictionaryId.Target;
                                db.DxfRehandle(o, rec.Handle);
                            }
                            else o = new DBDictionary();
                            ((DBDictionary)o).TreatElementsAsHard = rec.I(280, 0) == 1;
                            break;
                        case "XRECORD": o = new Xrecord(); break;
                        case "MATERIAL": o = new Material { name = rec.S(1, ""), description = rec.S(2, "") }; break;
                        default: Skipped.Add(rec.Type); continue;
                    }
                    if (o != root) db.AddObject(o, ObjectId.Null, rec.Handle);
                    made.Add(new KeyValuePair<DxfRec, DBObject>(rec, o));
                }
                foreach (var kv in made)
                {
                    var rec = kv.Key; var o = kv.Value;
                    var owner = o == root ? null : Obj(DxfHandle(rec.Raw(330)));
                    if (owner != null)
                    {
                        o.ownerId = owner.ObjectId;
                        if (!(owner is DBDictionary) && o is DBDictionary) owner.extDict = o.ObjectId;
                    }
                    if (o is DBDictionary d)
                    {
                        string key = null;
                        for (int i = 0; i < rec.XStart; i++)
                        {
                            var g = rec.G[i];
                            if (g.Key == 3) key = DxfText(g.Value);
                            else if ((g.Key == 350 || g.Key == 360) && key != null)
                            {
                                var child = Obj(DxfHandle(g.Value));
                                if (child != null)
                                {
                                    int at = d.entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase));
                                    var entry = new KeyValuePair<string, ObjectId>(key, child.ObjectId);
                                    if (at >= 0) d.entries[at] = entry; else d.entries.Add(entry);
                                    if (child.ownerId.IsNull) child.ownerId = d.ObjectId;
                                }
                                key = null;
                            }
                        }
                    }
                    if (o is Xrecord x)
                    {
                        // Data follows the header groups (handle, owner, the 100 marker and its 280 flag).
                        int i = 0;
                        while (i < rec.XStart && (rec.G[i].Key == 5 || rec.G[i].Key == 330)) i++;
                        if (i < rec.XStart && rec.G[i].Key == 100) { i++; if (i < rec.XStart && rec.G[i].Key == 280) i++; }
                        var values = DxfValues(rec.G, i, rec.XStart, h => Obj(h)?.ObjectId ?? ObjectId.Null);
                        x.data = values.Count == 0 ? null : new ResultBuffer(values.ToArray());
                    }
                    Finish(o, rec);
                }
                var nod = (DBDictionary)db.NamedObjectsDictionaryId.Target;
                int m = nod.entries.FindIndex(e => e.Key.Equals("ACAD_MATERIAL", StringComparison.OrdinalIgnoreCase));
                if (m >= 0 && nod.entries[m].Value.Target is DBDictionary) db.materialDictionaryId = nod.entries[m].Value;
            }

            void Header()
            {
                var props = new List<KeyValuePair<string, string>>();
                string tag = null;
                foreach (var kv in header)
                {
                    var v = kv.Value;
                    switch (kv.Key)
                    {
                        case "$CLAYER": if (v.Name(8) != null) db.Clayer = Named(db.LayerTableId, v.Name(8)); break;
                        case "$CELTYPE": if (v.Name(6) != null) db.Celtype = Named(db.LinetypeTableId, v.Name(6)); break;
                        case "$TEXTSTYLE": if (v.Name(7) != null) db.Textstyle = Named(db.TextStyleTableId, v.Name(7)); break;
                        case "$LTSCALE": db.Ltscale = v.D(40, db.Ltscale); break;
                        case "$TEXTSIZE": db.Textsize = v.D(40, db.Textsize); break;
                        case "$INSUNITS": db.Insunits = v.I(70, db.Insunits); break;
                        case "$TILEMODE": db.TileMode = v.I(70, 1) != 0; break;
                        case "$INSBASE": if (v.Has(10)) db.DxfInsBase = v.P(10, new Point3d(0, 0, 0)); break;
                        case "$CUSTOMPROPERTYTAG": tag = v.S(1, ""); break;
                        case "$CUSTOMPROPERTY": if (tag != null) props.Add(new KeyValuePair<string, string>(tag, v.S(1, ""))); tag = null; break;
                    }
                }
                db.DxfSetCustomProperties(props);
            }
        }

        // ---------------- writer ----------------

        sealed class DxfWriter
        {
            readonly Database db;
            readonly TextWriter w;
            readonly DwgVersion version;
            readonly int precision;
            readonly List<DBObject> xdicts = new List<DBObject>();

            public DxfWriter(Database db, TextWriter w, DwgVersion version, int precision) { this.db = db; this.w = w; this.version = version; this.precision = precision; }

            void G(int code, string v) { w.WriteLine(code.ToString(Inv).PadLeft(3)); w.WriteLine(v); }
            void T(int code, string s) { G(code, DxfEscape(s)); }
            void I(int code, long v) { G(code, v.ToString(Inv)); }
            void D(int code, double v) { G(code, (precision >= 0 ? Math.Round(v, Math.Min(precision, 15)) : v).ToString("R", Inv)); }
            void P(int code, Point3d p) { D(code, p.X); D(code + 10, p.Y); D(code + 20, p.Z); }
            void Deg(int code, double rad) { D(code, rad * 180 / Math.PI); }
            void H(int code, DBObject o) { G(code, o == null || o.db != db ? "0" : o.handle.ToString("X")); }
            void Normal(Vector3d n) { if (!n.IsEqualTo(Vector3d.ZAxis)) { D(210, n.X); D(220, n.Y); D(230, n.Z); } }

            /// <summary>One typed value: points as three groups, binary as hex, object ids as handles.</summary>
            void V(int code, object v)
            {
                switch (v)
                {
                    case null: G(code, ""); break;
                    case string s: T(code, s); break;
                    case Point3d p: P(code, p); break;
                    case Point2d p2: D(code, p2.X); D(code + 10, p2.Y); break;
                    case Vector3d n: D(code, n.X); D(code + 10, n.Y); D(code + 20, n.Z); break;
                    case double d: D(code, d); break;
                    case float f: D(code, f); break;
                    case bool b: I(code, b ? 1 : 0); break;
                    case byte[] bytes: G(code, string.Concat(bytes.Select(x => x.ToString("X2")))); break;
                    case ObjectId id: G(code, id.IsNull ? "0" : id.Handle.Value.ToString("X")); break;
                    case Handle h: G(code, h.Value.ToString("X")); break;
                    case Enum e: I(code, Convert.ToInt64(e, Inv)); break;
                    default: T(code, Convert.ToString(v, Inv)); break;
                }
            }

            static bool Live(ObjectId id) { return id.IsValid && !id.IsErased; }

            void XDictRef(DBObject o)
            {
                if (!Live(o.extDict) || o.extDict.Database != db) return;
                G(102, "{ACAD_XDICTIONARY"); H(360, o.extDict.Target); G(102, "}");
                xdicts.Add(o.extDict.Target);
            }

            void XData(DBObject o)
            {
                if (o.xdata != null) foreach (var v in o.xdata.AsArray()) V(v.TypeCode, v.Value);
                if (o is LayerTableRecord l && !string.IsNullOrEmpty(l.description) && o.GetXDataForApplication("AcAecLayerStandard") == null)
                { G(1001, "AcAecLayerStandard"); G(1000, ""); T(1000, l.description); }
            }

            public void Write()
            {
                G(0, "SECTION"); G(2, "HEADER");
                G(9, "$ACADVER"); G(1, version == DwgVersion.AC1015 ? "AC1015" : version == DwgVersion.AC1021 ? "AC1021" : version == DwgVersion.AC1027 ? "AC1027" : version == DwgVersion.AC1032 ? "AC1032" : "AC1024");
                G(9, "$HANDSEED"); G(5, db.nextHandle.ToString("X"));
                G(9, "$CLAYER"); T(8, (db.Clayer.Target as SymbolTableRecord)?.name ?? "0");
                G(9, "$CELTYPE"); T(6, (db.Celtype.Target as SymbolTableRecord)?.name ?? "ByLayer");
                G(9, "$TEXTSTYLE"); T(7, (db.Textstyle.Target as SymbolTableRecord)?.name ?? "Standard");
                G(9, "$INSBASE"); P(10, db.DxfInsBase);
                G(9, "$LTSCALE"); D(40, db.Ltscale);
                G(9, "$TEXTSIZE"); D(40, db.Textsize);
                G(9, "$INSUNITS"); I(70, db.Insunits);
                G(9, "$TILEMODE"); I(70, db.TileMode ? 1 : 0);
                foreach (var kv in db.DxfCustomProperties()) { G(9, "$CUSTOMPROPERTYTAG"); T(1, kv.Key); G(9, "$CUSTOMPROPERTY"); T(1, kv.Value); }
                G(0, "ENDSEC");

                G(0, "SECTION"); G(2, "TABLES");
                Table("LTYPE", db.LinetypeTableId, r =>
                {
                    var t = (LinetypeTableRecord)r;
                    T(3, t.description); I(72, 65); I(73, t.NumDashes); D(40, t.patternLength);
                });
                Table("LAYER", db.LayerTableId, r =>
                {
                    var l = (LayerTableRecord)r;
                    I(70, (l.frozen ? 1 : 0) | (l.locked ? 4 : 0));
                    int ci = l.color != null && l.color.IsByAci ? l.color.ColorIndex : 7;
                    I(62, l.off ? -ci : ci);
                    if (l.color != null && l.color.IsByColor) I(420, (l.color.Red << 16) | (l.color.Green << 8) | l.color.Blue);
                    T(6, (l.LinetypeObjectId.Target as SymbolTableRecord)?.name ?? "Continuous");
                    if (!l.plottable) I(290, 0);
                    I(370, (int)l.lineWeight);
                });
                Table("STYLE", db.TextStyleTableId, r =>
                {
                    var s = (TextStyleTableRecord)r;
                    I(70, s.IsShapeFile ? 1 : 0); D(40, s.textSize); D(41, s.xScale); Deg(50, s.obliquing); I(71, 0);
                    D(42, s.textSize == 0 ? 0.2 : s.textSize); T(3, s.fileName); T(4, s.BigFontFileName ?? "");
                });
                Table("APPID", db.RegAppTableId, r => I(70, 0));
                Table("BLOCK_RECORD", db.BlockTableId, r => { if (!((BlockTableRecord)r).Explodable) I(280, 0); });
                G(0, "ENDSEC");

                var blocks = ((BlockTable)db.BlockTableId.Target).records.Where(Live).Select(i => (BlockTableRecord)i.Target).ToList();
                G(0, "SECTION"); G(2, "BLOCKS");
                foreach (var b in blocks)
                {
                    G(0, "BLOCK"); H(330, b); T(8, "0"); T(2, b.name);
                    I(70, (b.IsAnonymous ? 1 : 0) | (b.IsFromExternalReference ? 4 : 0));
                    P(10, b.origin); T(3, b.name); T(1, b.pathName);
                    if (!string.IsNullOrEmpty(b.comments)) T(4, b.comments);
                    if (!b.IsLayout) foreach (var id in b.entities.Where(Live)) WriteEntity((Entity)id.Target, false);
                    G(0, "ENDBLK"); H(330, b); T(8, "0");
                }
                G(0, "ENDSEC");

                G(0, "SECTION"); G(2, "ENTITIES");
                foreach (var b in blocks.Where(x => x.IsLayout))
                {
                    bool paper = !b.name.Equals(BlockTableRecord.ModelSpace, StringComparison.OrdinalIgnoreCase);
                    foreach (var id in b.entities.Where(Live)) WriteEntity((Entity)id.Target, paper);
                }
                G(0, "ENDSEC");

                G(0, "SECTION"); G(2, "OBJECTS");
                Obj(db.NamedObjectsDictionaryId.Target, true);
                for (int i = 0; i < xdicts.Count; i++) Obj(xdicts[i], true);
                G(0, "ENDSEC");
                G(0, "EOF");
            }

            void Table(string type, ObjectId tableId, Action<SymbolTableRecord> body)
            {
                var t = (SymbolTable)tableId.Target;
                var records = t.records.Where(Live).Select(i => (SymbolTableRecord)i.Target).Where(r => !string.IsNullOrEmpty(r.name)).ToList();
                G(0, "TABLE"); G(2, type); H(5, t); H(330, null); I(70, records.Count);
                foreach (var r in records)
                {
                    G(0, type); H(5, r); XDictRef(r); H(330, t); T(2, r.name);
                    body(r);
                    XData(r);
                }
                G(0, "ENDTAB");
            }

            static string TypeOf(Entity e)
            {
                switch (e)
                {
                    case AttributeDefinition _: return "ATTDEF";
                    case AttributeReference _: return "ATTRIB";
                    case DBText _: return "TEXT";
                    case MText _: return "MTEXT";
                    case Line _: return "LINE";
                    case Arc _: return "ARC";
                    case Circle _: return "CIRCLE";
                    case Polyline _: return "LWPOLYLINE";
                    case Polyline2d _: return "POLYLINE";
                    case Solid3d _: return "3DSOLID";
                    case SubDMesh _: return "MESH";
                    case DBPoint _: return "POINT";
                    case BlockReference _: return "INSERT";
                    case Viewport _: return "VIEWPORT";
                    case Hatch _: return "HATCH";
                    default: return null;
                }
            }

            void WriteEntity(Entity e, bool paper)
            {
                var type = TypeOf(e);
                if (type == null) return;
                G(0, type); H(5, e); XDictRef(e); H(330, e.ownerId.Target);
                if (paper) I(67, 1);
                T(8, e.Layer);
                if (!e.Linetype.Equals("ByLayer", StringComparison.OrdinalIgnoreCase)) T(6, e.Linetype);
                var c = e.color;
                if (c != null && !c.IsByLayer)
                {
                    if (c.IsByBlock) I(62, 0);
                    else if (c.IsByColor) I(420, (c.Red << 16) | (c.Green << 8) | c.Blue);
                    else if (c.ColorIndex > 0 && c.ColorIndex < 256) I(62, c.ColorIndex);
                }
                if (e.lineWeight != LineWeight.ByLayer) I(370, (int)e.lineWeight);
                if (e.linetypeScale != 1) D(48, e.linetypeScale);
                if (!e.visible) I(60, 1);
                if (e.materialId.IsValid) H(347, e.materialId.Target);
                switch (e)
                {
                    case DBText t:
                        P(10, t.position); D(40, t.height); T(1, t.textString);
                        if (t.rotation != 0) Deg(50, t.rotation);
                        if (t.widthFactor != 1) D(41, t.widthFactor);
                        if (t.oblique != 0) Deg(51, t.oblique);
                        T(7, t.TextStyleName);
                        if (t.hMode != 0) I(72, (int)t.hMode);
                        if (t.alignmentPoint != new Point3d(0, 0, 0)) P(11, t.alignmentPoint);
                        Normal(t.Normal);
                        if (t is AttributeDefinition ad)
                        {
                            T(3, ad.prompt); T(2, ad.tag);
                            I(70, (ad.invisible ? 1 : 0) | (ad.constant ? 2 : 0) | (ad.verifiable ? 4 : 0) | (ad.preset ? 8 : 0));
                            if (t.vMode != 0) I(74, (int)t.vMode);
                        }
                        else if (t is AttributeReference ar)
                        {
                            T(2, ar.tag); I(70, (ar.invisible ? 1 : 0) | (ar.constant ? 2 : 0));
                            if (t.vMode != 0) I(74, (int)t.vMode);
                        }
                        else if (t.vMode != 0) I(73, (int)t.vMode);
                        break;
                    case MText m:
                        P(10, m.location); D(40, m.textHeight); D(41, m.width); I(71, (int)m.attachment);
                        T(1, m.contents); T(7, (m.TextStyleId.Target as SymbolTableRecord)?.name ?? "Standard");
                        if (m.rotation != 0) { D(11, Math.Cos(m.rotation)); D(21, Math.Sin(m.rotation)); D(31, 0); }
                        Normal(m.Normal);
                        break;
                    case Line l: P(10, l.start); P(11, l.end); break;
                    case Arc a: P(10, a.center); D(40, a.radius); Deg(50, a.startAngle); Deg(51, a.endAngle); Normal(a.Normal); break;
                    case Circle ci: P(10, ci.center); D(40, ci.radius); Normal(ci.Normal); break;
                    case Polyline pl:
                        I(90, pl.vertices.Count); I(70, pl.closed ? 1 : 0);
                        if (pl.constantWidth != 0) D(43, pl.constantWidth);
                        if (pl.elevation != 0) D(38, pl.elevation);
                        foreach (var v in pl.vertices)
                        {
                            D(10, v.Pt.X); D(20, v.Pt.Y);
                            if (v.StartWidth != 0 || v.EndWidth != 0) { D(40, v.StartWidth); D(41, v.EndWidth); }
                            if (v.Bulge != 0) D(42, v.Bulge);
                        }
                        Normal(pl.Normal);
                        break;
                    case DBPoint pt: P(10, pt.position); break;
                    case Polyline2d p2:
                        I(66, 1); P(10, new Point3d(0, 0, p2.elevation)); I(70, p2.closed ? 1 : 0);
                        if (p2.startWidth != 0 || p2.endWidth != 0) { D(40, p2.startWidth); D(41, p2.endWidth); }
                        Normal(p2.Normal);
                        break;
                    case Solid3d so:
                        // The stand-in's own plain form: each prism's point count, outline and extrusion.
                        foreach (var pr in so.prisms) { I(90, pr.Outline.Count); foreach (var q in pr.Outline) P(10, q); V(11, pr.Extrusion); }
                        break;
                    case SubDMesh me:
                        I(71, 2); I(72, 0); I(91, me.smoothLevel); I(92, me.vertices.Count); foreach (var q in me.vertices) P(10, q);
                        I(93, me.faces.Count); foreach (var f in me.faces) I(90, f);
                        I(94, 0); I(95, 0);
                        break;
                    case Viewport vp:
                        P(10, vp.centerPoint); D(40, vp.width); D(41, vp.height); D(12, vp.viewCenter.X); D(22, vp.viewCenter.Y);
                        V(16, vp.viewDirection); P(17, vp.viewTarget); D(45, vp.viewHeight); if (vp.twistAngle != 0) Deg(51, vp.twistAngle);
                        break;
                    case Hatch h:
                        P(10, new Point3d(0, 0, h.elevation)); Normal(h.Normal); T(2, h.patternName);
                        I(70, h.IsSolidFill ? 1 : 0); I(71, h.associative ? 1 : 0); I(91, h.loops.Count);
                        foreach (var l in h.loops)
                        {
                            bool bulges = l.Bulges.Any(b => b != 0);
                            I(92, (int)l.Type | (int)HatchLoopTypes.Polyline); I(72, bulges ? 1 : 0); I(73, 1); I(93, l.Points.Length);
                            for (int k = 0; k < l.Points.Length; k++) { D(10, l.Points[k].X); D(20, l.Points[k].Y); if (bulges) D(42, l.Bulges[k]); }
                            I(97, 0);
                        }
                        I(75, 0); I(76, (int)h.patternType);
                        break;
                    case BlockReference br:
                        if (br.attributes.Any(Live)) I(66, 1);
                        T(2, br.Name); P(10, br.position);
                        if (br.scale.X != 1) D(41, br.scale.X);
                        if (br.scale.Y != 1) D(42, br.scale.Y);
                        if (br.scale.Z != 1) D(43, br.scale.Z);
                        if (br.rotation != 0) Deg(50, br.rotation);
                        Normal(br.Normal);
                        break;
                }
                XData(e);
                if (e is BlockReference r && r.attributes.Any(Live))
                {
                    foreach (var id in r.attributes.Where(Live)) WriteEntity((Entity)id.Target, paper);
                    G(0, "SEQEND"); H(330, r); T(8, e.Layer);
                }
                if (e is Polyline2d pv)
                {
                    for (int k = 0; k < pv.points.Count; k++)
                    {
                        G(0, "VERTEX"); T(8, e.Layer); P(10, new Point3d(pv.points[k].X, pv.points[k].Y, pv.elevation));
                        if (pv.bulges[k] != 0) D(42, pv.bulges[k]);
                    }
                    G(0, "SEQEND"); H(330, pv); T(8, e.Layer);
                }
            }

            static bool Writable(DBObject o)
            {
                if (o is Xrecord || o is Material) return true;
                var d = o as DBDictionary;
                if (d == null) return false;
                var live = d.entries.Where(e => Live(e.Value)).ToList();
                return live.Count == 0 || live.Any(e => Writable(e.Value.Target));
            }

            void Obj(DBObject o, bool always)
            {
                if (!always && !Writable(o)) return;
                switch (o)
                {
                    case DBDictionary d:
                        {
                            var kids = d.entries.Where(e => Live(e.Value) && e.Value.Database == db && Writable(e.Value.Target)).ToList();
                            G(0, "DICTIONARY"); H(5, d); XDictRef(d); H(330, d.ownerId.Target);
                            if (d.TreatElementsAsHard) I(280, 1);
                            foreach (var kv in kids) { T(3, kv.Key); H(350, kv.Value.Target); }
                            XData(d);
                            foreach (var kv in kids) Obj(kv.Value.Target, false);
                            break;
                        }
                    case Xrecord x:
                        G(0, "XRECORD"); H(5, x); XDictRef(x); H(330, x.ownerId.Target); G(100, "AcDbXrecord"); I(280, 1);
                        if (x.data != null) foreach (var v in x.data.AsArray()) V(v.TypeCode, v.Value);
                        XData(x);
                        break;
                    case Material m:
                        G(0, "MATERIAL"); H(5, m); XDictRef(m); H(330, m.ownerId.Target); T(1, m.name); T(2, m.description);
                        XData(m);
                        break;
                }
            }
        }
    }
}
