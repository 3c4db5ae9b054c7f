/**************************************************************************************************************************
 *
 *  THRU-VIEW-GLASS (PROJECT SYMBOLS)
 *
 ***************************************************************************************************************************/
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
namespace LanleVel
{
    /// <summary>
    /// Holds the AutoCAD command thruViewGlass and its static helpers. The command and all helpers
    /// except zzBlockClone open their own transactions, which nest inside the command's outer
    /// transaction. zzBlockClone works in the caller's transaction.
    /// </summary>
    public class ProjectSymbols
    {
        /// <summary>
        /// Registers the command thruViewGlass. It hides each picked block reference and, at the
        /// same spot, adds a reference to a copy of its definition. In the copy, points and
        /// attribute definitions are dropped and other entities get the material psClear.
        /// </summary>
        [CommandMethod("thruViewGlass")]
        public static void thruViewGlass()
        {
            // Runs before the selection prompt, so the material is created even if the user then
            // cancels.
            bool fl=zzExistMaterial("psClear");
            if (!fl) createMaterialPsClear();
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            PromptSelectionOptions pso = new PromptSelectionOptions();
            pso.MessageForAdding = "\nSelect ProjectSymbols: ";

            // The single DxfCode.Start filter with "INSERT" limits the selection to block
            // references.
            TypedValue[] filterList = new TypedValue[1];
            filterList[0] = new TypedValue((int)DxfCode.Start, "INSERT");
            SelectionFilter filter = new SelectionFilter(filterList);
            PromptSelectionResult psr = ed.GetSelection(pso, filter);
            // On cancel or an empty pick nothing more happens, though the material may already
            // have been added.
            if (psr.Status != PromptStatus.OK) return;

            // The lock and the transaction span the whole loop, so every helper transaction
            // started below nests inside this one and is kept only if this transaction commits.
            using (DocumentLock docLock = doc.LockDocument())
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in psr.Value.GetObjectIds())
                {
                    BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                    // Opened for write because the reference's visibility may be changed just
                    // below.
                    DBObject obj = tr.GetObject(id, OpenMode.ForWrite);

                    BlockReference blr = obj as BlockReference;
                    if (blr != null)
                    {
                        // The original is hidden, not erased, so it stays in the drawing under its
                        // glass copy.
                        if (blr.Visible == true ) blr.Visible = false;
                        
                        // For example, block "DOOR" gets the copy "DOOR-PsWoAttributesAndPoints".
                        // The same suffix later tells copies apart from their sources.
                        string cloneSuffix = "-PsWoAttributesAndPoints";
                        string cloneName = blr.Name + cloneSuffix;
                        // The lookup is an exact name match. An existing copy is reused as is, so
                        // changes made to the source block after the first run are not carried
                        // into it.
                        fl=zzExistBlockClone(blr,cloneSuffix);
                        if (!fl) zzBlockClone(db,bt,tr,blr,cloneName);
                        BlockTable acBlkTbl = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                        // bt is the same block table object that zzBlockClone added to, so Has
                        // sees a copy created earlier in this transaction.
                        if (bt.Has(cloneName))
                        {

                            BlockTableRecord clonedBlockDef = (BlockTableRecord)tr.GetObject(acBlkTbl[cloneName], OpenMode.ForWrite);
                            ObjectIdCollection ids3 = GetAllObjectIdsInBlockDef(clonedBlockDef.ObjectId);
                            foreach (ObjectId id2 in ids3)
                            {
                                Entity ent2 = (Entity)tr.GetObject(id2, OpenMode.ForWrite);
                                // Only one level of nesting is rewritten. Inside a child copy,
                                // non-INSERT entities get the material, while deeper INSERTs are
                                // left untouched.
                                if (ent2.GetRXClass().DxfName == "INSERT")
                                {
                                    DBObject obj2 = tr.GetObject(ent2.ObjectId, OpenMode.ForWrite);
                                    BlockReference blChild = obj2 as BlockReference;
                                    string cloneNameChild = blChild.Name + cloneSuffix;
                                    string cloneNameChild2;
                                    // When the copy existed from an earlier run, its nested
                                    // references already point to copies whose names end with the
                                    // suffix, so that name is used directly. The reference is
                                    // still swapped for a new identical one.
                                    if (!blChild.Name.EndsWith(cloneSuffix))
                                    {
                                        cloneNameChild2 = cloneNameChild;
                                        fl = zzExistBlockClone(blChild, cloneSuffix);
                                        if (!fl)  zzBlockClone(db, bt, tr, blChild, cloneNameChild);
                                    }
                                    else cloneNameChild2 = blChild.Name;
                                    // The indexer needs the name to exist. It does here, because
                                    // the child copy was either found or just created.
                                    BlockTableRecord clonedBlockDefChild = (BlockTableRecord)tr.GetObject(acBlkTbl[cloneNameChild2], OpenMode.ForRead);
                                    ObjectIdCollection ids2 = GetAllObjectIdsInBlockDef(clonedBlockDefChild.ObjectId);
                                    foreach (ObjectId id3 in ids2)
                                    {
                                        Entity ent3 = (Entity)tr.GetObject(id3, OpenMode.ForWrite);
                                        // Nested INSERTs inside the child copy keep their own
                                        // material.
                                        if (ent3.GetRXClass().DxfName != "INSERT") ent3.Material = "psClear";
                                    }

                                    // The nested reference is replaced by one to its copy at the
                                    // same position, rotation and scale. The original child is then erased from the cloned definition,
                                    // not from the source block.
                                    BlockReference acBlkRefChild=new  BlockReference(blChild.Position, clonedBlockDefChild.ObjectId);
                                    clonedBlockDef.AppendEntity (acBlkRefChild);
                                    tr.AddNewlyCreatedDBObject(acBlkRefChild, true);
                                    acBlkRefChild.Rotation = blChild.Rotation;
                                    acBlkRefChild.ScaleFactors = blChild.ScaleFactors;
                                    // Erasing after the new reference is added keeps the copied
                                    // definition from ever lacking that instance.
                                    blChild.Erase();
                                }
                                else ent2.Material = "psClear";
                            }
                           



                             BlockTableRecord clonedBlockDef0 = (BlockTableRecord)tr.GetObject(acBlkTbl[ cloneName], OpenMode.ForRead);
                             // The new reference goes into the current space, which may differ
                             // from the space that owns the selected original.
                             BlockTableRecord acBlkTblRec =(BlockTableRecord)tr.GetObject(db.CurrentSpaceId,OpenMode.ForWrite);
                             // The new reference copies position, rotation and scale factors; the
                             // layer of the original is not copied.
                             BlockReference acBlkRef = new BlockReference(blr.Position, clonedBlockDef0.ObjectId);
                             acBlkTblRec.AppendEntity(acBlkRef);
                             tr.AddNewlyCreatedDBObject(acBlkRef, true);
                             acBlkRef.Rotation = blr.Rotation;
                             acBlkRef.ScaleFactors = blr.ScaleFactors;

                         }
                    }
                }
                // If an exception escapes before this point, no change made in the loop is kept.
                tr.Commit();
            }
        }
         /// <summary>
         /// Builds the psClear material in memory, then adds it to the drawing's material
         /// dictionary unless the name is already taken.
         /// </summary>
         public static void createMaterialPsClear()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database db = acDoc.Database;
            Autodesk.AutoCAD.GraphicsInterface.Mapper mapper = new Mapper(Projection.InheritProjection, Tiling.Tile, Tiling.Tile, AutoTransform.Object, Autodesk.AutoCAD.Geometry.Matrix3d.Identity);
            Autodesk.AutoCAD.GraphicsInterface.ImageFileTexture imgTexture = new ImageFileTexture();
            Autodesk.AutoCAD.GraphicsInterface.MaterialMap defaultMM = new MaterialMap();
            // A near-white RGB color of 250 on each channel, used for diffuse, specular and
            // ambient.
            Autodesk.AutoCAD.Colors.EntityColor entCl = new Autodesk.AutoCAD.Colors.EntityColor(250, 250, 250);
            // Override with factor 1 makes this color replace the entity's own color fully.
            Autodesk.AutoCAD.GraphicsInterface.MaterialColor color = new MaterialColor(Method.Override, 1, entCl );
            Autodesk.AutoCAD.GraphicsInterface.MaterialDiffuseComponent diffuse = new MaterialDiffuseComponent(color, defaultMM);
            Autodesk.AutoCAD.GraphicsInterface.MaterialSpecularComponent specular = new MaterialSpecularComponent(color, defaultMM, 1);
            // An opacity of 0 on the API's 0 to 1 scale makes the material fully transparent.
            Autodesk.AutoCAD.GraphicsInterface.MaterialOpacityComponent opacity = new MaterialOpacityComponent(0, defaultMM);
            // Refraction index 1.5 with the default map.
            Autodesk.AutoCAD.GraphicsInterface.MaterialRefractionComponent refraction = new MaterialRefractionComponent(1.5, defaultMM);
            Material mat = new Material();
            mat.Name = "psClear";
            mat.Description = "LanleVel PS material";
            mat.Diffuse = diffuse;
            mat.Specular = specular;
            mat.Refraction = refraction;
            mat.Reflectivity = 1;
            mat.Reflection = defaultMM;
            mat.Opacity = opacity;
            mat.Ambient = color;
            mat.Bump = defaultMM;
            mat.SelfIllumination = 0;
            mat.Translucence = 0;
            ObjectId id = ObjectId.Null;
              using (Transaction tr= acDoc.TransactionManager.StartTransaction())
                {
                        id = ObjectId.Null;
                        // Checked again inside the transaction. Returning here leaves the
                        // transaction uncommitted, and the new Material is never added to the
                        // database.
                        bool fl = zzExistMaterial(mat.Name);
                        if (fl) return;
                       
                        using (DBDictionary matDict = (DBDictionary)tr.GetObject(db.MaterialDictionaryId, OpenMode.ForWrite))
                        {
                            // SetAt files the material under its name and returns its id.
                            // AddNewlyCreatedDBObject then hands the object to the transaction.
                            id = matDict.SetAt(mat.Name, mat);
                            tr.AddNewlyCreatedDBObject(mat, true);
                        }
                      tr.Commit();
                }
         }
        /// <summary>
        /// Returns true only when the active drawing's material dictionary holds an entry of that
        /// name with a non-null id.
        /// </summary>
        public static bool zzExistMaterial(string matname)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database db = acDoc.Database;
            bool fl = false;
            ObjectId id = ObjectId.Null;
            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
                {
                    using (DBDictionary matDict = (DBDictionary)tr.GetObject(db.MaterialDictionaryId, OpenMode.ForRead))
                    {
                        // Contains guards GetAt, which would fail for a missing key.
                        if (matDict.Contains(matname)) id = matDict.GetAt(matname);
                        if (id != ObjectId.Null) fl = true;
                    }
                    tr.Commit();
                }
            return fl;

        }
        /// <summary>
        /// Scans every block table record for the name blr.Name + cloneSuffix, using an exact,
        /// case-sensitive string compare. A null blr yields false.
        /// </summary>
        public static bool zzExistBlockClone(BlockReference blr, string cloneSuffix)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            bool fl = false;
            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
            {
                if (blr != null)
                {
                    BlockTable acBlkTbl = (BlockTable)tr.GetObject(acCurDb.BlockTableId, OpenMode.ForWrite);
                    foreach (ObjectId id in acBlkTbl)
                    {
                        BlockTableRecord blkTblRec = (BlockTableRecord)tr.GetObject(id, OpenMode.ForRead, false);
                        // Layout records such as model and paper space are skipped.
                        if (!blkTblRec.IsLayout )
                        {
                         
                            if (blr.Name + cloneSuffix == blkTblRec.Name) fl = true;
                        }
                    }
                }
                tr.Commit();


            }
            return fl;

        }
        /// <summary>
        /// Creates a named definition with the source's base point and moves copies of the source's
        /// entities into it. It works in the caller's transaction and adds to the caller's block
        /// table.
        /// </summary>
        public static void zzBlockClone(Database acCurDb, BlockTable acBlkTbl, Transaction tr, BlockReference blockToBeCloned, string cloneName)
        {

            // The source definition is read through the reference's BlockTableRecord id.
            BlockTableRecord originalBlockDef = (BlockTableRecord)tr.GetObject(blockToBeCloned.BlockTableRecord, OpenMode.ForRead);
            BlockTableRecord clonedBlockDef = new BlockTableRecord();
            clonedBlockDef.Name = cloneName;
            // The copy keeps entity coordinates and the source's base point.
            clonedBlockDef.Origin = originalBlockDef.Origin;
            acBlkTbl.Add(clonedBlockDef);
            tr.AddNewlyCreatedDBObject(clonedBlockDef, true);
            ObjectIdCollection ids = new ObjectIdCollection();
            foreach (ObjectId id in originalBlockDef)
            {
                Entity ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
                string curDxf = ent.GetRXClass().DxfName;
                // Points and attribute definitions are left out, so references to the copy carry
                // no attributes.
                if (!(curDxf == "POINT" || curDxf == "ATTDEF" ))
                {
                    ids.Add(id);
                }
            }
            IdMapping map = new Autodesk.AutoCAD.DatabaseServices.IdMapping();
            // Entities are first deep-cloned into the current space and moved into the new
            // definition afterwards.
            acCurDb.DeepCloneObjects(ids, acCurDb.CurrentSpaceId, map, false);
            ObjectIdCollection persistentClonedIds = new ObjectIdCollection();
            foreach (IdPair p in map)
            {
                // Primary pairs are the clones of the ids passed in, not sub-objects cloned along
                // with them.
                if (p.IsPrimary)
                {
                    Entity ent2 = (Entity)tr.GetObject(p.Value, OpenMode.ForRead);
                    if (ent2 != null)
                    {
                       persistentClonedIds.Add(ent2.ObjectId);
                    }
                }
            }
            // Transfers the clones from the current space into the new definition, so they no
            // longer appear in the drawing.
            clonedBlockDef.AssumeOwnershipOf(persistentClonedIds);
        }
         /// <summary>
         /// Returns a snapshot of the entity ids in a definition. It uses its own transaction on
         /// the id's database and does not reflect later appends or erasures.
         /// </summary>
         public static ObjectIdCollection GetAllObjectIdsInBlockDef(ObjectId idBlockDef)
            {
                 ObjectIdCollection ids=new ObjectIdCollection();
                Database db = idBlockDef.Database;
                Transaction tr = db.TransactionManager.StartTransaction();
                try
                {
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(idBlockDef, OpenMode.ForRead);
                    foreach (ObjectId id in btr) ids.Add(id);
                    tr.Commit();
                }
                finally
                {
                    // Disposing in finally ends the transaction even if the read fails. If Commit
                    // was not reached, disposal aborts it.
                    tr.Dispose();
                }
                return ids;
            }
    }

}
