/*
 * Static helpers over an AutoCAD drawing database that list block definitions and layouts, find
 * block references in layouts, read their attribute tags and values, and count entities. They also
 * collect point nodes from block definitions, bring block definitions in from DWG files, insert
 * attributed references, rename definitions and rewrite paths held in TYPE attributes. Most
 * methods that take a Database fall back to the active document's when given null, and each opens
 * its own transaction, often nested inside a caller's so that opened objects stay readable until
 * the outer one commits. Result arrays grow one slot per match through Common.Methods.ResizeArray.
 * Several lookups return null or ObjectId.Null rather than an empty result, so callers must check.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace blockTools
{
    using Ent = Common.Ent;
    using Str = Common.Str;
    using valid = Common.valid;

    /// <summary>
    /// Stateless container: every member is static and works only through the database and
    /// transaction it is given or opens.
    /// </summary>
    public class Methods
    {
        #region EXTRAER BLOQUES INSERTADOS EN UN DIBUJO

        /// <summary>
        /// Extrae todos los bloques insertados en el dibujo actual
        /// Puede elegir
        /// si se ordenan o no,
        /// si se incluyen o no los MSL
        /// si se busca en todas las BlockTableRecord o solo en el ModelSpace, PaperLayout1, PaperLayout1
        /// </summary>
        /// <param name="sorted"></param>
        /// <returns></returns>
        public static string[] allBlocks(bool sorted)
        {
            string[] names;
            // The outer transaction keeps the records returned by allBlockTableRecords open while
            // their Name is read below; reading Name after it ends would touch objects whose
            // transaction has finished.
            using (Transaction t = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                // Uses the active document's database, and no record is filtered out, so layout
                // records appear in the result alongside ordinary block definitions.
                BlockTableRecord[] all = allBlockTableRecords();
                names = new string[all.Length];
                for (int i = 0; i < all.Length; i++) names[i] = all[i].Name;
                t.Commit();
            }
            // Sorting runs after the commit because it only touches the copied name strings, not
            // database objects.
            if (sorted) Array.Sort(names);
            return names;
        }

        /// <summary>
        /// Extrae todos los bloques insertados en el dibujo actual
        /// Puede elegir
        /// si se ordenan o no,
        /// si se incluyen o no los MSL
        /// si se busca en todas las BlockTableRecord o solo en el ModelSpace, PaperLayout1, PaperLayout1
        /// </summary>
        /// <param name="sorted"></param>
        /// <param name="removeMSL"></param>
        /// <returns></returns>
        public static string[] allBlocks(bool sorted, bool removeMSL)
        {
            // Null selects the active document's database in the three-argument overload.
            return allBlocks(sorted, removeMSL, null);
        }

        /// <summary>
        /// Extrae todos los bloques insertados en el dibujo actual
        /// Puede elegir
        /// si se ordenan o no,
        /// si se incluyen o no los MSL
        /// si se busca en todas las BlockTableRecord o solo en el ModelSpace, PaperLayout1, PaperLayout1
        /// </summary>
        /// <param name="sorted"></param>
        /// <param name="removeMSL"></param>
        /// <returns></returns>
        public static string[] allBlocks(bool sorted, bool removeMSL, Autodesk.AutoCAD.DatabaseServices.Database db)
        {
            // A null db means the active document's database; every later step works on the
            // resolved db.
            if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;
            string[] ret = new string[0];
            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord[] all = allBlockTableRecords(db);
                for (int i = 0; i < all.Length; i++)
                {
                    // Records flagged IsLayout, which own the model and paper space contents, are
                    // skipped, as is any record named exactly "*ModelSpace*". The test is
                    // case-sensitive, so only names that are neither layouts nor that exact string
                    // end up in ret.
                    if (!all[i].IsLayout && all[i].Name != "*ModelSpace*")
                    {
                        // ResizeArray is used to get an array one slot longer; the new last slot
                        // is filled on the next line, so the result never holds an unfilled entry.
                        ret = (string[])Common.Methods.ResizeArray(ret, ret.Length + 1);
                        ret[ret.Length - 1] = all[i].Name;
                    }
                }
                t.Commit();
            }
            if (sorted) Array.Sort(ret);

            // When no record passes the filter the result is an empty array, never null.
            return ret;
        }

        /// <summary>
        /// Extrae todas los objetos BlockTableRecord insertados en el dibujo actual
        /// </summary>
        /// <returns></returns>
        public static BlockTableRecord[] allBlockTableRecords()
        {
            // Null selects the active document's database.
            return allBlockTableRecords(null);
        }

        /// <summary>
        /// Extrae todas los objetos BlockTableRecord insertados en el dibujo actual
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static BlockTableRecord[] allBlockTableRecords(Database db)
        {
            if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;

            // Starts empty, so the method returns an empty array rather than null when the table
            // has no records.
            BlockTableRecord[] arr = new BlockTableRecord[0];

            // The records stay open only while the caller's own transaction does: this one, started
            // inside it, hands them on to it when it commits. Callers read properties such as Name
            // and IsLayout within that transaction.
            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                // The block table itself is opened read-only; only its records are collected.
                BlockTable blkTbl = t.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                // n always equals arr.Length, so each new record lands in the slot just added.
                int n = 0;
                foreach (ObjectId objId in blkTbl)
                {
                    BlockTableRecord btRcd = (BlockTableRecord)t.GetObject(objId, OpenMode.ForRead);
                    arr = (BlockTableRecord[])Common.Methods.ResizeArray(arr, n + 1);
                    arr[arr.Length - 1] = btRcd;
                    n++;
                }
                t.Commit();
            }
            return arr;
        }

        #endregion EXTRAER BLOQUES INSERTADOS EN UN DIBUJO

        #region FUNCIONES RELACIONADAS CON BLOQUES

        /// <summary>
        /// Comprueba si un bloque existe
        /// </summary>
        /// <param name="blockName"></param>
        /// <returns></returns>
        public static bool existBlock(string blockName)
        {
            // Uses the active document's database; any failure in the lookup, such as an unknown
            // name, yields ObjectId.Null and so false.
            return getBlockTableRecordId(blockName, null) != ObjectId.Null;
        }

        /// <summary>
        /// Obtiene el ObjectId del bloque solicitado
        /// </summary>
        /// <param name="blockName"></param>
        /// <returns></returns>
        public static ObjectId getBlockTableRecordId(string blockName, Autodesk.AutoCAD.DatabaseServices.Database db)
        {
            if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;

            // A default ObjectId equals ObjectId.Null, which is what callers get when the lookup
            // fails.
            ObjectId ret = new ObjectId();

            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockTable blkTbl = t.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    // The BlockTable indexer throws when the name is not in the table, so a
                    // missing block goes to the catch rather than reaching the null check.
                    BlockTableRecord btr = t.GetObject(blkTbl[blockName], OpenMode.ForRead) as BlockTableRecord;
                    if (btr != null) ret = btr.ObjectId;

                    t.Commit();
                }
                catch
                {
                    // Nothing was opened for write, so aborting only ends the transaction; ret
                    // keeps its Null value.
                    t.Abort();
                }
            }
            return ret;
        }

        #endregion FUNCIONES RELACIONADAS CON BLOQUES

        #region Crear y modificar BlockReferences

        /// <summary>
        /// Obtiene los Ids de todas las BlockReference del Database proporcionado
        /// </summary>
        /// <param name="db"></param>
        /// <param name="onlyMS"></param>
        /// <param name="blockName"></param>
        /// <returns></returns>
        public static ObjectIdCollection getAllBlockReferences(Autodesk.AutoCAD.DatabaseServices.Database db, bool onlyMS, bool onlyWithAttributes, string blockName)
        {
            // A null db means the active document's database.
            if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;

            ObjectIdCollection ids = new ObjectIdCollection();

            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                // References are found by walking the layout dictionary and each layout's own
                // block table record. Only entities placed directly in model or paper space are
                // visited; references nested inside other block definitions are not.
                DBDictionary layoutsDict = (DBDictionary)t.GetObject(db.LayoutDictionaryId, OpenMode.ForRead);
                foreach (DBDictionaryEntry lo in layoutsDict)
                {
                    Layout lay = (Layout)t.GetObject(lo.Value, OpenMode.ForRead);
                    BlockTableRecord btr = (BlockTableRecord)t.GetObject(lay.BlockTableRecordId, OpenMode.ForRead, false);
                    // With onlyMS the layout record must be named "*Model_Space", compared
                    // ignoring case; every paper space layout is then skipped.
                    if (onlyMS && string.Compare(btr.Name, "*Model_Space", true) != 0) continue;

                    foreach (ObjectId id in btr)
                    {
                        // Entities that are not block references give null here and are passed
                        // over.
                        BlockReference br = t.GetObject(id, OpenMode.ForRead) as BlockReference;

                        // Tenemos que respetar el tambien las BlockReference que tengan o no tengan atributos              
                        if (br != null && ((onlyWithAttributes &&
                                    br.AttributeCollection.Count > 0 &&
                                    blockName == null) ||
                                    (onlyWithAttributes &&
                                    br.AttributeCollection.Count > 0 &&
                                    blockName == br.Name) ||
                                    (!onlyWithAttributes && (blockName == br.Name || blockName == null)))) ids.Add(br.ObjectId);
                    }
                }
                t.Commit();
            }

            // An empty match set returns null, not an empty collection, so callers test for null
            // before iterating.
            if (ids.Count > 0) return ids;
            return null;
        }

        /// <summary>
        /// Obtiene los nombres de todas las BlockReferences del database proporcionado.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="onlyMS"></param>
        /// <param name="onlyWithAttributes"></param>
        /// <param name="blockName"></param>
        /// <returns></returns>
        public static string[] getAllBlockReferenceNames(Autodesk.AutoCAD.DatabaseServices.Database db, bool onlyMS, bool onlyWithAttributes, string blockName)
        {
            // The same resolved db is passed to the lookup and used to reopen the ids, so both
            // steps read the same drawing.
            if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;

            // The lookup runs and commits its own transaction before this method opens a second
            // one to read names.
            ObjectIdCollection ids = getAllBlockReferences(db, onlyMS, onlyWithAttributes, blockName);

            string[] ret = new string[0];
            if (ids != null)
            {
                using (Transaction t = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in ids)
                    {
                        BlockReference br = (BlockReference)t.GetObject(id, OpenMode.ForRead);
                        // Names are kept once each in first-seen order; Contains is a linear scan
                        // of the names gathered so far.
                        if (br != null && !ret.Contains(br.Name))
                        {
                            ret = (string[])Common.Methods.ResizeArray(ret, ret.Length + 1);
                            ret[ret.Length - 1] = br.Name;
                        }
                    }
                    t.Commit();
                }
            }
            // Returns an empty array when nothing matched, unlike getAllBlockReferences, which
            // returns null.
            return ret;
        }

        /// <summary>
        /// Obtiene todos los atributos de una determinada BlockReference
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        public static string[,] getAllAttributeTagsAndValues(BlockReference br, Autodesk.AutoCAD.DatabaseServices.Database db)
        {
            // br must already be open in a transaction the caller holds, since its
            // AttributeCollection is read before the attributes are opened here.
            if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;

            if (br != null)
            {
                using (Transaction t = db.TransactionManager.StartTransaction())
                {
                    int n = br.AttributeCollection.Count;
                    // One row per attribute: column 0 holds the tag and column 1 the text value.
                    string[,] ret = new string[n, 2];
                    foreach (ObjectId id in br.AttributeCollection)
                    {
                        AttributeReference txt = (AttributeReference)t.GetObject(id, OpenMode.ForRead);
                        // n is decremented before it is used as the row index, so rows fill from
                        // the end. With three attributes, the first read goes to row 2 and the
                        // last to row 0, which reverses the collection order.
                        n--;
                        if (txt != null)
                        {
                            ret[n, 0] = txt.Tag;
                            ret[n, 1] = txt.TextString;
                        }
                    }
                    t.Commit();

                    return ret;
                }
            }
            // A null reference gives null rather than an empty array.
            return null;
        }

        /// <summary>
        /// Obtiene todos los atributos de una determinada BlockReference
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string[,] getAllAttributeTagsAndValues(ObjectId id, Autodesk.AutoCAD.DatabaseServices.Database db)
        {
            // A null db means the active document's database, which must be the one that owns id.
            if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;

            if (id != ObjectId.Null)
            {
                using (Transaction t = db.TransactionManager.StartTransaction())
                {
                    // The cast is direct, so an id that does not refer to a block reference throws
                    // InvalidCastException rather than returning null.
                    BlockReference br = (BlockReference)t.GetObject(id, OpenMode.ForRead);
                    if (br != null)
                    {
                        // Same layout and reverse filling order as the BlockReference overload:
                        // the first attribute lands in the last row.
                        int n = br.AttributeCollection.Count;
                        string[,] ret = new string[n, 2];
                        foreach (ObjectId id2 in br.AttributeCollection)
                        {
                            AttributeReference txt = (AttributeReference)t.GetObject(id2, OpenMode.ForRead);
                            n--;
                            if (txt != null)
                            {
                                ret[n, 0] = txt.Tag;
                                ret[n, 1] = txt.TextString;
                            }
                        }
                        t.Commit();
                        return ret;
                    }
                    t.Commit();
                }
            }
            // ObjectId.Null as input gives null without opening anything.
            return null;
        }

        #endregion Crear y modificar BlockReferences

        /// <summary>
        /// Obtiene el numero de entidades de un bloque dado
        /// </summary>
        /// <param name="blockName"></param>
        /// <returns></returns>
        public static int getBlockEntityCount(string blockName)
        {
            // Stays 0 when no ordinary block definition has that name.
            int ret = 0;

            Autodesk.AutoCAD.DatabaseServices.Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                // The outer transaction keeps the records returned by allBlockTableRecords
                // readable while their contents are counted.
                BlockTableRecord[] arr = allBlockTableRecords(db);
                for (int i = 0; i < arr.Length; i++)
                {
                    // Layout records are excluded and the name must match case-sensitively. Every
                    // entity id in the definition counts, attribute definitions included.
                    if (!arr[i].IsLayout && arr[i].Name == blockName)
                        foreach (ObjectId id in arr[i]) ret++;
                }
                t.Commit();
            }

            return ret;
        }

        /// <summary>
        /// Obtiene el numero de entidades del ModelSpace
        /// </summary>
        /// <returns></returns>
        public static int getBlockEntityCountModelSpace()
        {
            int ret = 0;

            // Always counts the active document's model space.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                DBDictionary layoutsDict = (DBDictionary)t.GetObject(db.LayoutDictionaryId, OpenMode.ForRead);
                foreach (DBDictionaryEntry lo in layoutsDict)
                {
                    Layout lay = (Layout)t.GetObject(lo.Value, OpenMode.ForRead);
                    BlockTableRecord btr = (BlockTableRecord)t.GetObject(lay.BlockTableRecordId, OpenMode.ForRead, false);
                    // Only the layout whose record is named exactly "*Model_Space",
                    // case-sensitive, is counted.
                    if (btr.Name != "*Model_Space") continue;

                    // Every entity id in model space adds one, whatever its type.
                    foreach (ObjectId id in btr) ret++;
                }
                t.Commit();
            }
            return ret;
        }

        /// <summary>
        /// Extrae en un array todos los puntos de inserción de los nodos de los bloques
        /// </summary>
        /// <param name="btr"></param>
        /// <param name="firstPoint"></param>
        /// <returns></returns>
        public static Point3d[] getBlockReferenceNodePoints(BlockTableRecord btr, Transaction acTrans, Point3d firstPoint)
        {
            // The result always starts with firstPoint at index 0, so it is never empty.
            Point3d[] arr = new Point3d[0];
            arr = (Point3d[])Common.Methods.ResizeArray(arr, arr.Length + 1);
            arr[0] = firstPoint;
            // btr must be open in acTrans, and every entity is opened through that caller-owned
            // transaction; nothing is committed here.
            foreach (ObjectId btrId in btr)
            {
                Entity ent = (Entity)acTrans.GetObject(btrId, OpenMode.ForRead);
                string dxf = ent.GetRXClass().DxfName;
                // Only entities whose DXF class name is "POINT", the DBPoint nodes, contribute.
                if (dxf == "POINT")
                {
                    DBPoint pt = ent as DBPoint;
                    if (pt != null && pt != null)
                    {
                        // Positions already present, firstPoint included, are not added again.
                        // Example: firstPoint (0,0,0) with nodes at (0,0,0) and (5,0,0) gives
                        // [(0,0,0), (5,0,0)]. Positions are in the definition's own coordinates;
                        // no block transform is applied.
                        if (!arr.Contains(pt.Position))
                        {
                            arr = (Point3d[])Common.Methods.ResizeArray(arr, arr.Length + 1);
                            arr[arr.Count() - 1] = pt.Position;
                        }
                    }
                }
            }
            return arr;
        }

        /// <summary>
        /// Extrae en un array todos los puntos de inserción de los nodos de los bloques
        /// </summary>
        /// <param name="btr"></param>
        /// <param name="firstVector"></param>
        /// <returns></returns>
        public static Vector3d[] getBlockReferenceNodeVectors(BlockTableRecord btr, Transaction acTrans, Vector3d firstVector)
        {
            // firstVector is stored as given at index 0; only the node-derived entries are
            // negated.
            Vector3d[] arr = new Vector3d[0];
            arr = (Vector3d[])Common.Methods.ResizeArray(arr, arr.Length + 1);
            arr[0] = firstVector;
            foreach (ObjectId btrId in btr)
            {
                Entity ent = (Entity)acTrans.GetObject(btrId, OpenMode.ForRead);
                string dxf = ent.GetRXClass().DxfName;
                if (dxf == "POINT")
                {
                    DBPoint pt = ent as DBPoint;
                    if (pt != null && pt != null)
                    {
                        // Negating the node position gives the vector from the node back to the
                        // definition origin. Example: a node at (2,3,0) yields (-2,-3,0).
                        Vector3d v = new Vector3d(-pt.Position.X, -pt.Position.Y, -pt.Position.Z);
                        // Duplicate vectors, firstVector included, are skipped, so two nodes at
                        // the same position give one entry.
                        if (!arr.Contains(v))
                        {
                            arr = (Vector3d[])Common.Methods.ResizeArray(arr, arr.Length + 1);
                            arr[arr.Count() - 1] = v;
                        }
                    }
                }
            }
            return arr;
        }

        /// <summary>
        /// Obtiene el ObjectId del Layout solicitado
        /// </summary>
        /// <param name="layoutBTRName"></param>
        /// <returns></returns>
        public static ObjectId getLayout(Autodesk.AutoCAD.DatabaseServices.Database db, string layoutBTRName)
        {
            if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;

            // Stays ObjectId.Null when no layout's record has the requested name.
            ObjectId ret = new ObjectId();

            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                DBDictionary layoutsDict = (DBDictionary)t.GetObject(db.LayoutDictionaryId, OpenMode.ForRead);
                foreach (DBDictionaryEntry lo in layoutsDict)
                {
                    Layout lay = (Layout)t.GetObject(lo.Value, OpenMode.ForRead);
                    if (lay != null)
                    {
                        BlockTableRecord btr = (BlockTableRecord)t.GetObject(lay.BlockTableRecordId, OpenMode.ForRead);
                        // The match is on the layout's block table record name, for example
                        // "*Model_Space", not on the layout's display name, and is case-sensitive.
                        if (btr != null && layoutBTRName == btr.Name)
                        {
                            // The Layout object's id is returned, not its block table record's;
                            // the first match ends the search.
                            ret = lay.Id;
                            break;
                        }
                    }
                }
                t.Commit();
            }

            return ret;
        }

        /// <summary>
        /// Obtiene los nombres de los layouts del Database proporcionado.
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static string[] getLayoutNames(Autodesk.AutoCAD.DatabaseServices.Database db)
        {
            if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;

            string[] ret = new string[0];
            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                DBDictionary layoutsDict = (DBDictionary)t.GetObject(db.LayoutDictionaryId, OpenMode.ForRead);
                foreach (DBDictionaryEntry lo in layoutsDict)
                {
                    // Names come out in layout dictionary order.
                    Layout lay = (Layout)t.GetObject(lo.Value, OpenMode.ForRead);
                    if (lay != null)
                    {
                        ret = (string[])Common.Methods.ResizeArray(ret, ret.Length + 1);
                        ret[ret.Length - 1] = lay.LayoutName;
                    }
                }
                t.Commit();
            }

            // No layouts gives null rather than an empty array.
            if (ret.Length > 0) return ret;
            return null;
        }

        /// <summary>
        /// Devuelve el objectId de un bloque no borrado, en caso de que el  bloque no exista tambien borrado el bloque.
        /// </summary>
        /// <param name="TableId"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static ObjectId getNonErasedTableRecordId(ObjectId TableId, string Name)
        {
            ObjectId ret = ObjectId.Null;
            // The transaction belongs to the table's own database, so the method works on any open
            // database without a db argument.
            using (Transaction t = TableId.Database.TransactionManager.StartTransaction())
            {
                SymbolTable tbl = (SymbolTable)t.GetObject(TableId, OpenMode.ForRead);
                // A name absent from the table leaves ret as ObjectId.Null.
                if (tbl.Has(Name))
                {
                    ret = tbl[Name];
                    // Returning here leaves the using block without a commit; only reads were
                    // made, so disposing simply ends the transaction.
                    if (!ret.IsErased) return ret;
                    else
                    {
                        // When the indexer gives an erased record, the table is scanned for a live
                        // record with the same name, compared ignoring case, and the first one
                        // found is returned. If none is live, ret keeps the id the indexer gave.
                        foreach (ObjectId id in tbl)
                        {
                            if (!id.IsErased)
                            {
                                SymbolTableRecord rcd = (SymbolTableRecord)t.GetObject(id, OpenMode.ForRead, false);
                                if (string.Compare(rcd.Name, Name, true) == 0) return id;
                            }
                        }
                    }
                }
                t.Commit();
            }
            return ret;
        }

        /// <summary>
        /// Obtiene todas las PATHS usadas en atributos TYPE
        /// </summary>
        /// <returns></returns>
        public static string[] getTypeAttributePaths()
        {
            string[] ret = new string[0];

            // Gathers model-space references of every name, attributed or not; attributes are
            // tested below.
            ObjectIdCollection ids = getAllBlockReferences(null, true, false, null);
            Autodesk.AutoCAD.DatabaseServices.Database db = Application.DocumentManager.MdiActiveDocument.Database;

            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                if (ids != null)
                {
                    foreach (ObjectId id in ids)
                    {
                        BlockReference br = (BlockReference)t.GetObject(id, OpenMode.ForRead);
                        if (br != null && br.AttributeCollection.Count > 0)
                            foreach (ObjectId attId in br.AttributeCollection)
                            {
                                AttributeReference att = t.GetObject(attId, OpenMode.ForRead, false) as AttributeReference;
                                // Only attributes whose tag is exactly "TYPE", case-sensitive,
                                // contribute their text.
                                if (att != null && att.Tag.ToString() == "TYPE")
                                {
                                    string path = att.TextString.ToString();
                                    // Each distinct text value is kept once, in first-seen order;
                                    // an empty array means no TYPE attributes were found.
                                    if (!ret.Contains(path))
                                    {
                                        ret = (string[])Common.Methods.ResizeArray(ret, ret.Length + 1);
                                        ret[ret.Length - 1] = path;
                                    }
                                }
                            }
                    }
                }

                t.Commit();
            }

            return ret;
        }

        /// <summary>
        /// Introduce un bloque en un database a partir de un FilePath dado
        /// </summary>
        /// <param name="db"></param>
        /// <param name="filePath"></param>
        /// <param name="blockName"></param>
        /// <returns></returns>
        public static ObjectId insertBlockTable(Autodesk.AutoCAD.DatabaseServices.Database db, string filePath, string blockName)
        {
            // A null db means the active document's database, which receives the block definition.
            if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;

            ObjectId returnId = ObjectId.Null;

            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                BlockTable block = t.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                // An existing live definition is returned at once, and no file is read.
                returnId = Methods.getNonErasedTableRecordId(block.Id, blockName);
                if (returnId == ObjectId.Null)
                {
                    // Primero, intenta buscar el block name como un archivo
                    FileInfo file = new FileInfo(filePath + blockName + ".dwg");
                    if (file.Exists)
                    {
                        // The block table is opened for write before Insert adds a new record to
                        // it.
                        block.UpgradeOpen();
                        // A database with no default drawing and no document, used only to read
                        // the source file.
                        using (Autodesk.AutoCAD.DatabaseServices.Database blockDb = new Autodesk.AutoCAD.DatabaseServices.Database(false, true))
                        {
                            blockDb.ReadDwgFile(file.FullName, FileOpenMode.OpenForReadAndAllShare, false, null);
                            try
                            {
                                // Insert turns the whole source drawing into a block definition
                                // named blockName in db.
                                db.Insert(blockName, blockDb, false);
                            }
                            catch (System.Exception ex)
                            {
                                // On failure the message and any inner message are shown in an
                                // alert and ObjectId.Null is returned; leaving the using blocks
                                // without a commit aborts the outer transaction.
                                Application.ShowAlertDialog(ex.Message + System.Environment.NewLine + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
                                return ObjectId.Null;
                            }
                            blockDb.Dispose();
                        }
                        // The definition is looked up again so that returnId reflects what Insert
                        // actually created.
                        returnId = Methods.getNonErasedTableRecordId(block.Id, blockName);
                    }
                    // Second interpretation, reached when the first gave nothing: filePath names a
                    // drawing that contains a block definition called blockName.
                    if (returnId == ObjectId.Null)
                    {
                        file = new FileInfo(filePath);
                        if (file.Exists)
                        {
                            using (Autodesk.AutoCAD.DatabaseServices.Database blockDb = new Autodesk.AutoCAD.DatabaseServices.Database(false, true))
                            {
                                blockDb.ReadDwgFile(filePath, FileOpenMode.OpenForReadAndAllShare, true, "");
                                using (Transaction trans = blockDb.TransactionManager.StartTransaction())
                                {
                                    // ObjectId.GetObject uses blockDb's top transaction, which is
                                    // trans.
                                    BlockTable blockTable = (BlockTable)blockDb.BlockTableId.GetObject(OpenMode.ForRead);
                                    // A source drawing without that block gives ObjectId.Null, as
                                    // when neither file exists.
                                    if (!blockTable.Has(blockName)) return ObjectId.Null;
                                    BlockTableRecord tableRecord = (BlockTableRecord)trans.GetObject(blockTable[blockName], OpenMode.ForRead);
                                    IdMapping mapping = new IdMapping();
                                    ObjectIdCollection ids = new ObjectIdCollection();
                                    ids.Add(tableRecord.ObjectId);
                                    // Copies the definition into db's block table;
                                    // DuplicateRecordCloning.Replace overwrites a same-named
                                    // record already in db.
                                    db.WblockCloneObjects(ids, block.ObjectId, mapping, DuplicateRecordCloning.Replace, false);

                                    // The mapping pairs each source id with its copy's id in db.
                                    IdPair pair = mapping[tableRecord.ObjectId];

                                    BlockTableRecord btr = (BlockTableRecord)pair.Value.GetObject(OpenMode.ForRead);

                                    trans.Commit();
                                }
                                blockDb.Dispose();
                            }
                        }
                        // Both interpretations end with this lookup, so a file that is missing or
                        // yields no block leaves returnId as ObjectId.Null.
                        returnId = Methods.getNonErasedTableRecordId(block.Id, blockName);
                    }
                }
                // The commit makes the Insert or clone into db permanent.
                t.Commit();
            }
            return returnId;
        }

        /// <summary>
        /// Introduce un bloque con atributos en un database a partir de un nombre de bloques y un archivo DWG
        /// </summary>
        /// <param name="db"></param>
        /// <param name="layoutName"></param>
        /// <param name="blockName"></param>
        /// <param name="insPt"></param>
        /// <param name="rot"></param>
        /// <returns></returns>
        public static ObjectId insertBlock(Autodesk.AutoCAD.DatabaseServices.Database db, string layoutName, string blockName, Point3d insPt, double rot)
        {
            // A null db means the active document's database.
            if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;

            ObjectId returnId = ObjectId.Null;

            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                BlockTable blockTable = t.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                DBDictionary layouts = t.GetObject(db.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;
                // Layouts are matched by dictionary key, the layout name such as "Model", ignoring
                // case.
                foreach (DBDictionaryEntry de in layouts)
                {
                    if (string.Compare(de.Key, layoutName, true).Equals(0))
                    {
                        Layout lyt = (Layout)t.GetObject(de.Value, OpenMode.ForWrite);
                        BlockTableRecord tmpData = (BlockTableRecord)t.GetObject(lyt.BlockTableRecordId, OpenMode.ForRead);
                        // The definition must already exist in db; no file is read here, so a
                        // missing definition leaves returnId as ObjectId.Null.
                        ObjectId tableRecordId = Methods.getNonErasedTableRecordId(blockTable.Id, blockName);
                        if (tableRecordId != ObjectId.Null)
                        {
                            tmpData.UpgradeOpen();
                            // insPt is taken in the layout's space coordinates, and rot is
                            // assigned to Rotation, which AutoCAD reads in radians.
                            BlockReference blockRef = new BlockReference(insPt, tableRecordId);
                            blockRef.Rotation = rot;
                            ObjectId id = tmpData.AppendEntity(blockRef);
                            // The new reference is registered with the transaction right after it
                            // is appended, so it is committed or aborted with the transaction.
                            t.AddNewlyCreatedDBObject(blockRef, true);

                            BlockTableRecord blkTmpData = t.GetObject(tableRecordId, OpenMode.ForWrite) as BlockTableRecord;
                            Autodesk.AutoCAD.DatabaseServices.ObjectContextManager ocm = db.ObjectContextManager;
                            Autodesk.AutoCAD.DatabaseServices.ObjectContextCollection occ = ocm.GetContextCollection("ACDB_ANNOTATIONSCALES");
                            // The current annotation scale is added as a context to the reference
                            // only when the definition's Annotative state is False.
                            if (blkTmpData.Annotative == Autodesk.AutoCAD.DatabaseServices.AnnotativeStates.False)
                            {
                                Autodesk.AutoCAD.DatabaseServices.DBObject obj = t.GetObject(id, OpenMode.ForRead);
                                if (obj != null)
                                {
                                    Autodesk.AutoCAD.Internal.ObjectContexts.AddContext(obj, occ.CurrentContext);
                                }

                            }

                            // Each attribute definition in the block gets a matching
                            // AttributeReference. It is placed through the reference's
                            // BlockTransform and appended only after the reference is in the
                            // database.
                            if (blkTmpData.HasAttributeDefinitions)
                            {
                                foreach (ObjectId id2 in blkTmpData)
                                {
                                    Autodesk.AutoCAD.DatabaseServices.AttributeDefinition attDef = t.GetObject(id2, OpenMode.ForRead) as AttributeDefinition;
                                    if (attDef != null)
                                    {
                                        AttributeReference attRef = new AttributeReference();
                                        attRef.SetAttributeFromBlock(attDef, blockRef.BlockTransform);
                                        ObjectId id3 = blockRef.AttributeCollection.AppendAttribute(attRef);
                                        t.AddNewlyCreatedDBObject(attRef, true);
                                        // Attribute references follow the same rule: the current
                                        // annotation scale context is added only when the
                                        // definition's Annotative state is False.
                                        if (blkTmpData.Annotative == Autodesk.AutoCAD.DatabaseServices.AnnotativeStates.False)
                                        {
                                            Autodesk.AutoCAD.DatabaseServices.DBObject txt = t.GetObject(id3, OpenMode.ForRead);
                                            if (txt != null) Autodesk.AutoCAD.Internal.ObjectContexts.AddContext(txt, occ.CurrentContext);
                                        }
                                    }
                                }
                            }
                            // If no layout key matched, nothing is inserted and ObjectId.Null is
                            // returned.
                            returnId = blockRef.ObjectId;
                        }
                    }
                }
                t.Commit();
            }
            return returnId;
        }

        /// <summary>
        /// Renombra un bloque dentro de un database
        /// </summary>
        /// <param name="blockName"></param>
        /// <param name="newBlockName"></param>
        /// <param name="db"></param>
        public static void renameBlockTableRecord(string blockName, string newBlockName, Autodesk.AutoCAD.DatabaseServices.Database db)
        {
            // The checks run on the db passed, or on the active document's when it is null.
            if (getBlockTableRecordId(blockName, db) != ObjectId.Null)
            {
                string sufix = null;
                // valid.str decides whether newBlockName is usable as given; if it is, that name
                // is used without checking for a clash.
                if (valid.str(newBlockName)) sufix = newBlockName;
                else
                {
                    // With no new name given, the first free name of the form name-ToBeDeleted0,
                    // name-ToBeDeleted1 and so on is chosen.
                    int found = 0;
                    do
                    {
                        // Example: for "Door", "Door-ToBeDeleted0" is tried first; if it exists,
                        // "Door-ToBeDeleted1" comes next, and so on.
                        sufix = blockName + "-ToBeDeleted" + found.ToString();
                        found++;
                    }
                    while (getBlockTableRecordId(sufix, db) != ObjectId.Null);
                }

                // Resolved only here, after the lookups above, which do their own null handling.
                if (db == null) db = Application.DocumentManager.MdiActiveDocument.Database;
                using (Transaction t = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        BlockTable blkTbl = t.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                        // Any exception, from the indexer or from the Name setter, for example
                        // when the new name is already taken, goes to the catch, and the rename is
                        // dropped without notice.
                        BlockTableRecord btr = t.GetObject(blkTbl[blockName], OpenMode.ForWrite) as BlockTableRecord;
                        if (btr != null) btr.Name = sufix;

                        t.Commit();
                    }
                    catch
                    {
                        t.Abort();
                    }
                }
            }

        }

        /// <summary>
        /// Sustituye el PATH antiguo por el nuevo PATH dado propiedad de cualquier atributo TYPE
        /// </summary>
        /// <param name="oldNewPaths"></param>
        public static void setTypeAttributePaths(string[,] oldNewPaths)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            // Only model-space references of the active document are visited.
            ObjectIdCollection ids = getAllBlockReferences(db, true, false, null);

            // GetUpperBound(0) + 1 is the row count. Column 0 of each row holds a full old
            // attribute value and column 1 the folder that replaces its directory part.
            string[] oldPaths = new string[oldNewPaths.GetUpperBound(0) + 1];
            string[] newPaths = new string[oldNewPaths.GetUpperBound(0) + 1];
            for (int i = 0; i <= oldNewPaths.GetUpperBound(0); i++)
            {
                oldPaths[i] = oldNewPaths[i, 0];
                newPaths[i] = oldNewPaths[i, 1];
            }

            using (Transaction t = db.TransactionManager.StartTransaction())
            {
                // Without any references, nothing is opened and the commit changes nothing.
                if (ids != null && ids.Count > 0 && ids[0].Database != null)
                {
                    foreach (ObjectId id in ids)
                    {
                        BlockReference br = t.GetObject(id, OpenMode.ForRead) as BlockReference;
                        if (br != null)
                        {
                            if (br.AttributeCollection.Count > 0)
                            {
                                foreach (ObjectId attId in br.AttributeCollection)
                                {
                                    AttributeReference att = t.GetObject(attId, OpenMode.ForRead, false) as AttributeReference;
                                    if (att != null && att.Tag == "TYPE")
                                    {
                                        // A value is rewritten only when it is non-empty, appears
                                        // exactly in oldPaths, and ends in ".TYP" ignoring case.
                                        if (att.TextString.Length > 0 && oldPaths.Contains(att.TextString) && att.TextString.Substring(att.TextString.Length - 4).ToUpper() == ".TYP")
                                        {
                                            // The attribute is upgraded to write before its text
                                            // is replaced.
                                            att.UpgradeOpen();
                                            // With duplicate old paths, the first matching row
                                            // supplies the new folder.
                                            int indx = Array.IndexOf(oldPaths, att.TextString.ToString());
                                            string newPath = newPaths[indx];
                                            string oldPath = att.TextString.ToString();
                                            // Everything before the last backslash is swapped for
                                            // the new folder while the file name is kept. Example:
                                            // old "lib\\a\\x.typ" with new "lib\\b" gives
                                            // "lib\\b\\x.typ", so the new folder is given without
                                            // a trailing separator.
                                            int lastIndx = oldPath.LastIndexOf("\\");
                                            string sufix = oldPath.Substring(0, lastIndx);
                                            string newType = oldPath.Replace(sufix, newPath);
                                            att.TextString = newType;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The commit makes every rewritten TYPE value permanent together.
                t.Commit();
            }
        }
    }
}
