/*
 * Makes picked block references see-through and later puts the drawing back. thruViewMethod first
 * makes sure the psClear material exists and switches the view to the Realistic visual style. For
 * each picked reference it hides the reference and builds or reuses a clone definition named with
 * cloneSuffix. The clone leaves out points, attribute definitions, poly-face meshes and nested
 * "2D" references, and gets psClear on its entities. A reference to the clone is then inserted at
 * the original's placement. thruViewRestoreMethod erases every reference whose name ends with the
 * suffix and unhides all invisible entities, while clone definitions and the material stay for
 * reuse.
 */
#region Usings

using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

#endregion

namespace prideRa
{
    /// <summary>
    /// All members are static; the material name and clone suffix below are shared by the
    /// conversion and the restore, and the restore finds clones only by that suffix.
    /// </summary>
    public class ThruView
    {
        /// <summary>
        /// Key of the transparent material in the drawing's material dictionary; entities already
        /// carrying this material name are not opened for write again.
        /// </summary>
        private static string materialName = "psClear"; //Fixed value
        /// <summary>
        /// Appended to a definition name to name its clone, e.g. "Pump" gives
        /// "Pump-PsWoAttsAndPnts"; the restore erases any reference whose name ends with these 16
        /// characters, ordinary blocks included.
        /// </summary>
        private static string cloneSuffix = "-PsWoAttsAndPnts"; //Fixed value
        /// <summary>
        /// This and materialReflectivity are read only when psClear is first created; once it
        /// exists, creation is skipped, so later changes do not alter the stored material.
        /// </summary>
        public static double materialOpacity = 0.1;
        public static double materialReflectivity = 0.8;


        /// <summary>
        /// Prompts for one entity at a time until the prompt returns anything but OK; each pick is
        /// handled under its own lock and committed transaction, so earlier picks stay done when a
        /// later prompt is cancelled.
        /// </summary>
        public static void thruViewMethod()
        {
            // Runs before the loop so every assignment of psClear below refers to a material
            // already in the dictionary.
            if (!zzExistMaterial(materialName)) createMaterialPsClear(materialOpacity, materialReflectivity);
            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;
            Editor editor = mdiActiveDocument.Editor;
            Database workingDatabase = mdiActiveDocument.Database;

            // Issued once per run, before any pick.
            aCommon.CommandLine.Command(new object[] {"VSCURRENT", "REALISTIC"}); //Sets via Realistic VisualStyle

            bool prochoice = true;
            do
            {
                PromptEntityOptions promptEntityOptions1 = new PromptEntityOptions("\nSelect ProjectSymbol: ");
                PromptEntityResult entity = editor.GetEntity(promptEntityOptions1);
                if (entity.Status == PromptStatus.OK)
                {
                    // The document stays locked for the whole edit of one pick.
                    using (DocumentLock documentLock = mdiActiveDocument.LockDocument())
                    {
                        using (Transaction transaction = mdiActiveDocument.TransactionManager.StartTransaction())
                        {
                            BlockTable blockTable =
                                (BlockTable) transaction.GetObject(workingDatabase.BlockTableId, OpenMode.ForWrite);
                            BlockReference blr =
                                transaction.GetObject(entity.ObjectId, OpenMode.ForWrite) as BlockReference;

                            // Entities that are not block references give null above and are
                            // skipped by this check.
                            if (blr != null)
                            {
                                // The original is hidden, not erased, so thruViewRestoreMethod can
                                // bring it back just by resetting Visible.
                                if (blr.Visible) blr.Visible = false;
                                string objectBlockName = blr.Name + cloneSuffix;

                                // One clone is built per definition name and then reused: a second
                                // reference to the same block skips the copy and only gets another
                                // reference to the existing clone.
                                if (!zzExistBlockClone(blr, cloneSuffix)) zzBlockClone(workingDatabase, blockTable, transaction, blr, objectBlockName);

                                // After zzBlockClone above, the new record is found here because
                                // it was added through this same transaction.
                                if (blockTable.Has(objectBlockName))
                                {
                                    BlockTableRecord blockTableRecord =
                                        (BlockTableRecord) transaction.GetObject(blockTable[objectBlockName],
                                            OpenMode.ForWrite);
                                    // The IDs are a snapshot taken before the loop, because the
                                    // loop appends new references to this definition and erases
                                    // old ones; references appended here are not visited again in
                                    // this pass.
                                    ObjectIdCollection allObjectIdsInBlockDef =
                                        GetAllObjectIdsInBlockDef(blockTableRecord.ObjectId);
                                    foreach (ObjectId idEnt in allObjectIdsInBlockDef)
                                    {
                                        Entity ent = (Entity) transaction.GetObject(idEnt, OpenMode.ForRead);
                                        // Copied nested references still point at the original
                                        // nested definition, so each one is swapped below for a
                                        // reference to a transparent clone of that definition.
                                        if (ent.GetRXClass().DxfName == "INSERT")
                                        {
                                            BlockReference blrsub =
                                                (BlockReference) transaction.GetObject(idEnt, OpenMode.ForWrite);
                                            string objectBlockNameSub = blrsub.Name + cloneSuffix;
                                            string blockNameToBeProcessed;
                                            // On a first run the nested reference names an
                                            // original definition, which gets its own clone; when
                                            // an existing outer clone is processed again on a
                                            // later pick, its nested references already name
                                            // clones and are used as they are, e.g. "Valve" maps
                                            // to "Valve-PsWoAttsAndPnts", which itself stays
                                            // unchanged.
                                            if (!blrsub.Name.EndsWith(cloneSuffix))
                                            {
                                                blockNameToBeProcessed = objectBlockNameSub;

                                                // The nested clone is added through the same block
                                                // table and transaction, so
                                                // blockTable[blockNameToBeProcessed] just below
                                                // finds it.
                                                if (!zzExistBlockClone(blrsub, cloneSuffix)) zzBlockClone(workingDatabase, blockTable, transaction, blrsub, objectBlockNameSub);
                                            }
                                            else
                                            {
                                                blockNameToBeProcessed = blrsub.Name;
                                            }

                                            BlockTableRecord bltr =
                                                (BlockTableRecord) transaction.GetObject(
                                                    blockTable[blockNameToBeProcessed], OpenMode.ForRead);
                                            ObjectIdCollection allObjectIdsInBlockDefsub =
                                                GetAllObjectIdsInBlockDef(bltr.ObjectId);
                                            // Only one level of nesting is rewritten: non-INSERT
                                            // entities of the nested clone get psClear, while
                                            // references nested deeper inside it keep pointing at
                                            // their original definitions.
                                            foreach (ObjectId catched in allObjectIdsInBlockDefsub)
                                            {
                                                Entity ent1 = (Entity) transaction.GetObject(catched, OpenMode.ForRead);
                                                if (ent1.GetRXClass().DxfName != "INSERT")
                                                {
                                                    if (ent1.Material != materialName)
                                                    {
                                                        try
                                                        {
                                                            // The entity was opened for read, so it is upgraded
                                                            // to write before its material changes.
                                                            ent1.UpgradeOpen();
                                                            ent1.Material = materialName;
                                                        }
                                                        finally
                                                        {
                                                        }
                                                    }
                                                }
                                            }

                                            // The nested reference is rebuilt on the clone
                                            // definition at the same position and rotation, and
                                            // the old one is erased, so the outer clone shows only
                                            // transparent copies. Normal and scale are carried over.
                                            BlockReference newBlr = new BlockReference(blrsub.Position,
                                                bltr.ObjectId); //Places the cloned Objects on the actual layer.
                                            blockTableRecord.AppendEntity(newBlr);
                                            transaction.AddNewlyCreatedDBObject(newBlr, true);
                                            newBlr.Normal = blrsub.Normal;
                                            newBlr.ScaleFactors = blrsub.ScaleFactors;
                                            newBlr.Rotation = blrsub.Rotation;
                                            // Erasing the old reference once the new one is in
                                            // place keeps one reference per nested block; when a
                                            // clone is processed again, this replaces a reference
                                            // with an equivalent one.
                                            blrsub.Erase();

                                        }
                                        else
                                        {
                                            // Entities that are not references get psClear
                                            // directly in the outer clone definition.
                                            if (ent.Material != materialName)
                                            {
                                                try
                                                {
                                                    ent.UpgradeOpen();
                                                    ent.Material = materialName;
                                                }
                                                finally
                                                {
                                                }
                                            }
                                        }
                                    }

                                    // Opened again only to get the clone's ID for the new
                                    // top-level reference.
                                    BlockTableRecord blockTableRecord1 =
                                        (BlockTableRecord) transaction.GetObject(blockTable[objectBlockName],
                                            OpenMode.ForRead);
                                    // CurrentSpaceId is used, so the clone lands in whichever
                                    // space is current at the time of the pick.
                                    BlockTableRecord modelSpace =
                                        (BlockTableRecord) transaction.GetObject(workingDatabase.CurrentSpaceId,
                                            OpenMode.ForWrite);
                                    // Because the clone definition keeps the source's origin,
                                    // giving the new reference the original's position, normal,
                                    // rotation and scale overlays it exactly on the hidden
                                    // original; no attributes are added to it.
                                    BlockReference newBlr1 = new BlockReference(blr.Position,
                                        blockTableRecord1.ObjectId); //Places the cloned Objects on the actual layer.
                                    modelSpace.AppendEntity(newBlr1);
                                    transaction.AddNewlyCreatedDBObject(newBlr1, true);
                                    newBlr1.Normal = blr.Normal;
                                    newBlr1.Rotation = blr.Rotation;
                                    newBlr1.ScaleFactors = blr.ScaleFactors;
                                }
                            }

                            // Committed for every OK pick, including entities that were not block
                            // references, for which nothing was changed.
                            transaction.Commit();
                        }
                    }
                }
                else
                {
                    // Any status other than OK ends the loop; no transaction is open at this
                    // point.
                    prochoice = false;
                }
            } while (prochoice);
        }

        /// <summary>
        /// Builds the material in memory and adds it to the material dictionary unless the name is
        /// already taken; mocValue becomes the opacity and rflValue the reflectivity, 0.1 and 0.8
        /// with the class defaults.
        /// </summary>
        public static void createMaterialPsClear(double mocValue, double rflValue)
        {
            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;
            Database database = mdiActiveDocument.Database;
            Mapper mapper = new Mapper(Projection.InheritProjection, Tiling.Tile, Tiling.Tile, AutoTransform.TransformObject, Matrix3d.Identity);

            ImageFileTexture imageFileTexture = new ImageFileTexture();
            MaterialMap materialMap = new MaterialMap();

            // Diffuse, specular and ambient share one near-white override colour at factor 1.0.
            EntityColor color = new EntityColor(250, 250, 250);
            MaterialColor ambientDiffuseColor = new MaterialColor(Method.Override, 1.0, color);
            MaterialDiffuseComponent materialDiffuseComponent = new MaterialDiffuseComponent(ambientDiffuseColor, materialMap);
            MaterialSpecularComponent materialSpecularComponent =
                new MaterialSpecularComponent(ambientDiffuseColor, materialMap, 1.0);
            
            //Set opacity
            MaterialOpacityComponent materialOpacityComponentPSC = createPsClearMaterialMap(mocValue);

            MaterialRefractionComponent materialRefractionComponentPSC = new MaterialRefractionComponent(1.5, materialMap);

            Material material = new Material();
            material.Name = materialName;
            material.Description = "LanleVel PS material";
            material.Diffuse = materialDiffuseComponent;
            material.Specular = materialSpecularComponent;
            material.Refraction = materialRefractionComponentPSC;
            material.Reflectivity = rflValue; //fine tunable, to set depending on the screen environment (to avoid the flaring effect)
            material.Reflection = materialMap;
            material.Opacity = materialOpacityComponentPSC;
            material.Ambient = ambientDiffuseColor;
            material.Bump = materialMap;
            material.SelfIllumination = 0.0;
            material.Translucence = 0.1;

            ObjectId materialObjectId = ObjectId.Null;
            using (Transaction transaction = mdiActiveDocument.TransactionManager.StartTransaction())
            {
                materialObjectId = ObjectId.Null;
                // Checked again inside the transaction; if the name exists, returning disposes the
                // transaction without a commit, so nothing is written and the in-memory Material
                // is never added.
                if (zzExistMaterial(material.Name)) return;
                using (DBDictionary materialDictionary =
                    (DBDictionary) transaction.GetObject(database.MaterialDictionaryId, OpenMode.ForWrite))
                {
                    // SetAt stores the material under its name with the dictionary as owner;
                    // AddNewlyCreatedDBObject then puts it under the transaction until commit.
                    materialObjectId =
                        materialDictionary.SetAt(material.Name, material);
                    transaction.AddNewlyCreatedDBObject(material, true);
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Wraps the opacity value with an empty map, so opacity comes from the single value rather
        /// than from a texture.
        /// </summary>
        public static MaterialOpacityComponent createPsClearMaterialMap(double mocValue)
        {
            MaterialMap materialMap = new MaterialMap();

            MaterialOpacityComponent materialOpacityComponentMap =
                new MaterialOpacityComponent(mocValue, materialMap);

            return materialOpacityComponentMap;
        }

        /// <summary>
        /// Returns true only when the material dictionary has an entry under matname whose ID is
        /// not null; the read uses its own transaction.
        /// </summary>
        public static bool zzExistMaterial(string matname)
        {
            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;
            Database database = mdiActiveDocument.Database;
            bool rslt = false;

            ObjectId materialObjectId = ObjectId.Null;
            using (Transaction transaction = mdiActiveDocument.TransactionManager.StartTransaction())
            {
                using (DBDictionary
                    materialDictionary = (DBDictionary)transaction.GetObject(database.MaterialDictionaryId, OpenMode.ForRead))
                {
                    if (materialDictionary.Contains(matname))
                        materialObjectId = materialDictionary.GetAt(matname);
                    if (materialObjectId != ObjectId.Null)
                        rslt = true;
                }

                transaction.Commit();
            }

            return rslt;
        }

        /// <summary>
        /// Same lookup as zzExistMaterial, but returns the entry's ID, or ObjectId.Null when the
        /// name is absent.
        /// </summary>
        public static ObjectId zzGetMaterialID(string matname)
        {
            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;
            Database database = mdiActiveDocument.Database;

            ObjectId materialObjectId = ObjectId.Null;
            using (Transaction transaction = mdiActiveDocument.TransactionManager.StartTransaction())
            {
                using (DBDictionary
                    materialDictionary = (DBDictionary)transaction.GetObject(database.MaterialDictionaryId, OpenMode.ForRead))
                {
                    if (materialDictionary.Contains(matname))
                        materialObjectId = materialDictionary.GetAt(matname);
                }

                transaction.Commit();
            }

            return materialObjectId;
        }

        /// <summary>
        /// Scans every non-layout record in the block table for one named blr.Name plus the given
        /// suffix; a null blr gives false. The parameter hides the static field of the same name,
        /// so the caller's suffix is the one compared.
        /// </summary>
        public static bool zzExistBlockClone(BlockReference blr, string cloneSuffix)
        {
            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;
            Database workingDatabase = mdiActiveDocument.Database;

            bool cloneExists = false;
            using (Transaction transaction = mdiActiveDocument.TransactionManager.StartTransaction())
            {
                if (blr != null)
                {
                    BlockTable blockTable =
                        (BlockTable)transaction.GetObject(workingDatabase.BlockTableId, OpenMode.ForWrite);

                    foreach (ObjectId btrId in blockTable)
                    {
                        BlockTableRecord blockTableRecord = (BlockTableRecord)transaction.GetObject(btrId, OpenMode.ForRead, false);
                        if (!blockTableRecord.IsLayout)
                            if (blr.Name + cloneSuffix == blockTableRecord.Name) cloneExists = true;
                    }
                }

                transaction.Commit();
            }

            return cloneExists;
        }

        /// <summary>
        /// The clone definition is added with the source definition's base point as its origin,
        /// so the copies line up with the source.
        /// </summary>
        public static void zzBlockClone(Database acCurDb, BlockTable acBlkTbl, Transaction tr, BlockReference blockToBeCloned, string cloneName)
        {
            // The clone is built from the definition the reference points to, so all references to
            // that definition share one clone.
            BlockTableRecord sourceBtr =
            (BlockTableRecord)tr.GetObject(blockToBeCloned.BlockTableRecord, OpenMode.ForRead);

            //Create Clone block starting from the ID block.
            BlockTableRecord exportBtr = new BlockTableRecord();
            exportBtr.Name = cloneName;
            exportBtr.Origin = sourceBtr.Origin;
            // The record is made part of the database and the transaction before any copying, so
            // it can take ownership of the copies at the end.
            acBlkTbl.Add(exportBtr);
            tr.AddNewlyCreatedDBObject(exportBtr, true);

            //Copy entities in the New Block

            ObjectIdCollection ids = new ObjectIdCollection();

            foreach (ObjectId id in sourceBtr)
            {
                Entity ent = (Entity)tr.GetObject(id, OpenMode.ForRead);

                string type = ent.GetRXClass().DxfName;
                // Points and attribute definitions are dropped. Nested references are kept unless
                // their name ends in "2D" in any case or has two characters or fewer, e.g.
                // "Pipe3d" kept, "Valve2d" and "AB" dropped. Poly-face meshes are dropped, and
                // every other entity is kept.
                if (type != "POINT" && type != "ATTDEF")
                {
                    if (type == "INSERT")
                    {
                        BlockReference blr = (BlockReference)tr.GetObject(id, OpenMode.ForWrite);
                        if (blr != null)
                        {
                            string btStr = blr.Name;
                            if (btStr.Length > 2 && string.Compare(btStr.Substring(btStr.Length - 2), "2D", true) != 0)
                                ids.Add(id);
                            //This allo us to avoid cloning of the 2D detailed render which are, instead, "exploded" in the block definition.
                        }
                    }
                    else
                    {
                        PolyFaceMesh pfm = ent as PolyFaceMesh;
                        if (pfm == null)
                            ids.Add(id); //This allows us to avoid cloning of Pfaces other solid entities are cloned.
                    }
                }
            }

            //Clone block entities

            IdMapping iMap = new IdMapping();

            // The copies are first created in the current space, with iMap recording each
            // source-to-copy pair; translation is not deferred, so references among the copies are
            // resolved in this call.
            acCurDb.DeepCloneObjects(ids, acCurDb.CurrentSpaceId, iMap, false);
            ObjectIdCollection objIdCol = new ObjectIdCollection();
            // Only primary pairs are copies of the listed entities; those copies are then moved
            // from the current space into the clone definition, so none is left in the drawing
            // space.
            foreach (IdPair id in iMap)
            {
                if (id.IsPrimary)
                {
                    Entity fwdClonedEntity = (Entity)tr.GetObject(id.Value, OpenMode.ForRead);
                    if (fwdClonedEntity != null) objIdCol.Add(fwdClonedEntity.ObjectId);
                }
            }

            //Attach entities to Block

            exportBtr.AssumeOwnershipOf(objIdCol);
        }

        /// <summary>
        /// Returns the definition's entity IDs as a separate collection read in its own transaction
        /// on the definition's database, so callers can append to or erase from the definition
        /// while iterating it.
        /// </summary>
        public static ObjectIdCollection GetAllObjectIdsInBlockDef(ObjectId idBlockDef)
        {
            ObjectIdCollection aIds = new ObjectIdCollection();
            Database acDb = idBlockDef.Database;
            Transaction tr = acDb.TransactionManager.StartTransaction();
            using (tr)
            {
                BlockTableRecord btrBlockDef =
                    (BlockTableRecord)tr.GetObject(idBlockDef, OpenMode.ForRead, false);

                foreach (ObjectId idEnt in btrBlockDef)
                    aIds.Add(idEnt);
                tr.Commit();
            }

            return aIds;
        }

        /// <summary>
        /// Returns the ID of the "Realistic" entry in the visual style dictionary, or ObjectId.Null
        /// if it is absent; which style is current is not read.
        /// </summary>
        public static ObjectId zzGetCurrentVisualStyleID()
        {
            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;
            Database database = mdiActiveDocument.Database;
            ObjectId vsID = ObjectId.Null;
            using (Transaction transaction = mdiActiveDocument.TransactionManager.StartTransaction())
            {
                using (DBDictionary
                    vSDictionary = (DBDictionary)transaction.GetObject(database.VisualStyleDictionaryId, OpenMode.ForRead))
                {
                    foreach (DBDictionaryEntry vs in vSDictionary)
                    {
                        string kk = vs.Key;
                    }

                    if (vSDictionary.Contains("Realistic")) vsID = vSDictionary.GetAt("Realistic");
                }

                transaction.Commit();
            }

            return vsID;
        }

        /// <summary>
        /// Works on the whole drawing without prompting: erases every clone reference, then shows
        /// every invisible entity. Clone definitions and psClear remain, so a later thruViewMethod
        /// reuses them.
        /// </summary>
        public static void thruViewRestoreMethod()
        {
            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;
            Editor editor = mdiActiveDocument.Editor;
            Database workingDatabase = mdiActiveDocument.Database;

            // Filtering on DXF start code "INSERT" limits the first selection to block references.
            TypedValue[] value = new TypedValue[1];
            value.SetValue(new TypedValue((int)DxfCode.Start, "INSERT"), 0);
            SelectionFilter filter = new SelectionFilter(value);
            PromptSelectionResult selection = editor.SelectAll(filter);

            // When no reference matches, the erase pass is skipped but the unhide pass below still
            // runs.
            if (selection.Status == PromptStatus.OK && (selection.Value.Count > 0))
            {
                Transaction tr = workingDatabase.TransactionManager.StartTransaction();
                using (tr)
                {
                    ObjectId[] ids = selection.Value.GetObjectIds();
                    foreach (ObjectId id in ids)
                    {
                        // The last argument opens entities on locked layers too, so clone
                        // references there are still erased.
                        Entity ent = (Entity) tr.GetObject(id, OpenMode.ForWrite, false, true);
                        BlockReference blr = ent as BlockReference;
                        if (blr != null) //Erase the cloned
                        {
                            // The name must be longer than the suffix and end with it:
                            // "Pump-PsWoAttsAndPnts" has 20 characters, ends with the 16-character
                            // suffix and is erased, while a block named exactly the suffix is
                            // kept.
                            if (blr.Name.ToString().Length > cloneSuffix.Length && blr.Name.Substring(blr.Name.ToString().Length - cloneSuffix.Length) == cloneSuffix)
                            {
                                blr.Erase(true);
                            }
                        }
                    }

                    tr.Commit();
                }
            }

            // The second selection has no filter, so any entity it returns with Visible false is
            // shown again, including ones hidden other than by thruViewMethod.
            selection = editor.SelectAll();
            if (selection.Status == PromptStatus.OK && (selection.Value.Count > 0))
            {
                Transaction tr = workingDatabase.TransactionManager.StartTransaction();
                using (tr)
                {
                    ObjectId[] ids = selection.Value.GetObjectIds();
                    foreach (ObjectId id in ids)
                    {
                        Entity ent = (Entity) tr.GetObject(id, OpenMode.ForWrite, false, true);
                        if (!ent.Visible)
                        {
                            ent.Visible = true;
                        }
                    }

                    tr.Commit();
                }
            }
        }
    }
}
