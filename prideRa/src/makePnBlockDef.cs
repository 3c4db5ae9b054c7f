using System;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;

namespace prideRa
{
    /// <summary>
    /// The default subentity overrule implementation. The DefaultSubentityOverrule
    /// implementation simply calls the appropriate base class functions of Entity
    /// and SubentityOverrule.
    /// Use this class (or the C++:AcDbSubentityOverrule class) as a starting
    /// point for your own subentity overrules.
    /// </summary>
    public class TestSubentityOverrule : Autodesk.AutoCAD.DatabaseServices.SubentityOverrule
    {
        /// <summary>
        /// Add the specified subentity paths to the set of grip subentities.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="paths">Array of subentity paths.</param>
        public override void AddSubentPaths(Autodesk.AutoCAD.DatabaseServices.Entity entity, Autodesk.AutoCAD.DatabaseServices.FullSubentityPath[] paths)
        {
            // Every override in this class only forwards to the base class, so registering it
            // leaves subentity behavior unchanged.
            base.AddSubentPaths(entity, paths);
        }

        /// <summary>
        /// Virtual copy function for overrules.
        /// </summary>
        /// <param name="source">Source of the copy operation.</param>
        public override void CopyFrom(Autodesk.AutoCAD.Runtime.RXObject source)
        {
            base.CopyFrom(source);
        }

        /// <summary>
        /// Remove the specified subentity paths from the grip list. This function is only called
        /// if you previously added subentity grips with TestSubentityOverrule.AddSubEntPaths().
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="paths">Array of subentity paths.</param>
        public override void DeleteSubentPaths(Autodesk.AutoCAD.DatabaseServices.Entity entity, Autodesk.AutoCAD.DatabaseServices.FullSubentityPath[] paths)
        {
            base.DeleteSubentPaths(entity, paths);
        }

        /// <summary>
        /// Virtual function called from Dispose() to give the non-managed wrappers
        /// a chance to get cleaned up.
        /// </summary>
        protected override void DeleteUnmanagedObject()
        {
            base.DeleteUnmanagedObject();
        }

        /// <summary>
        /// Disposes of a TestSubentityOverrule.
        /// </summary>
        /// <param name="disposing">Indicates whether managed object destructors should be called inside. </param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Get up to Autodesk.AutoCAD.DatabaseServices.GripDataCollection.MaxGrip 3D grip
        /// points of the specified subentity.
        /// </summary>
        /// <param name="entity">The underlying entity determining the subentity type.</param>
        /// <param name="subPath">The requested subentity whose gripping data is requested.</param>
        /// <param name="grips">The collection into which to append grip points.</param>
        /// <param name="curViewUnitSize">View unit size for the active viewport at grip point location.</param>
        /// <param name="gripSize">Size of the grip in pixels.</param>
        /// <param name="curViewDir">Current view direction for the active viewport.</param>
        /// <param name="bitFlags">Bit-coded flags.</param>
        public override void GetGripPointsAtSubentPath(Autodesk.AutoCAD.DatabaseServices.Entity entity, Autodesk.AutoCAD.DatabaseServices.FullSubentityPath subPath, Autodesk.AutoCAD.DatabaseServices.GripDataCollection grips, double curViewUnitSize, int gripSize, Autodesk.AutoCAD.Geometry.Vector3d curViewDir, Autodesk.AutoCAD.DatabaseServices.GetGripPointsFlags bitFlags)
        {
            base.GetGripPointsAtSubentPath(entity, subPath, grips, curViewUnitSize, gripSize, curViewDir, bitFlags);
        }

        /// <summary>
        /// Modify the underlying entity by applying the translation vector to the set of selected subents.
        /// </summary>
        /// <param name="entity">The entity to be moved.</param>
        /// <param name="path">The subentity path(s).</param>
        /// <param name="grips">The actual grip points.</param>
        /// <param name="offset">The translation vector, specified in WCS.</param>
        /// <param name="bitFlags">Bit-coded flags.</param>
        public override void MoveGripPointsAtSubentPaths(Autodesk.AutoCAD.DatabaseServices.Entity entity, Autodesk.AutoCAD.DatabaseServices.FullSubentityPath[] path, Autodesk.AutoCAD.DatabaseServices.GripDataCollection grips, Autodesk.AutoCAD.Geometry.Vector3d offset, Autodesk.AutoCAD.DatabaseServices.MoveGripPointsFlags bitFlags)
        {
            base.MoveGripPointsAtSubentPaths(entity, path, grips, offset, bitFlags);
        }

        /// <summary>
        /// Notifies the entity of a change in a subentity's grip status.
        /// </summary>
        /// <param name="entity">The Entity.</param>
        /// <param name="status">The status of the specified subentity.</param>
        /// <param name="subentity">The FullSubentityPath of the subentity.</param>
        public override void OnSubentGripStatusChanged(Autodesk.AutoCAD.DatabaseServices.Entity entity, Autodesk.AutoCAD.DatabaseServices.GripStatus status, Autodesk.AutoCAD.DatabaseServices.FullSubentityPath subentity)
        {
            base.OnSubentGripStatusChanged(entity, status, subentity);
        }

        /// <summary>
        /// Transform one or more subentities of the given entity by the given transformation matrix.
        /// </summary>
        /// <param name="entity">The entity whose subentities should be transformed.</param>
        /// <param name="paths">An array of the subentities, expressed as full subentity paths.</param>
        /// <param name="xform">The Matrix3d with which to transform the subentities.</param>
        public override void TransformSubentPathsBy(Autodesk.AutoCAD.DatabaseServices.Entity entity, Autodesk.AutoCAD.DatabaseServices.FullSubentityPath[] paths, Autodesk.AutoCAD.Geometry.Matrix3d xform)
        {
            base.TransformSubentPathsBy(entity, paths, xform);
        }
        /// <summary>
        /// Constructs a new TestSubentityOverrule object.
        /// </summary>
        public TestSubentityOverrule()
        {
        }

        /// The overrule instance
        public static TestSubentityOverrule theOverrule = new TestSubentityOverrule();

        /// Overruling state
        public static bool overruling = false;
    }




    public class makePnBlockDef
    {
        /// <summary>
        /// Read once when the type is first used, so a registry change takes effect only after a
        /// restart.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();

        public static void makePnBlockDefMethod(string psPlacementOptionsValue, Autodesk.AutoCAD.ApplicationServices.Document acActiveDoc, Autodesk.AutoCAD.DatabaseServices.Database acCurDb, Autodesk.AutoCAD.DatabaseServices.Transaction acTrans, Autodesk.AutoCAD.DatabaseServices.BlockTable acBlkTbl, string psActiveEnterpriseCode, string psCatalog, string psSyladsSymbols, string symbol2d, string symbol3d, string uniqueSpSymbol3D, string blockName, bool updateBlockDefinition)
        {
   
            if (dev) { aCommon.Methods.pln("\nstart of creating 2d and 3d layers\n\t"); aCommon.Timer.startTimer(); }
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                psAcCommon.Layers.createPs2dLayer();
            }

            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                psAcCommon.Layers.createPs3dLayer();
            }
            if (dev) aCommon.Timer.stopTimer();


            if (dev) { aCommon.Methods.pln("\nstart of creating 2d and 3d layer name variables\n\t"); aCommon.Timer.startTimer(); }
            // Stays null when the placement option does not use that layer. existLayer then
            // decides whether the reference gets the layer.
            string ps2dLayerName = null;
            string ps3dLayerName = null;
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                ps2dLayerName = psAcCommon.Layers.ps2dLayerName;
            }

            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                ps3dLayerName = psAcCommon.Layers.ps3dLayerName;
            }
            if (dev) aCommon.Timer.stopTimer();





            if (dev) { aCommon.Methods.pln("\nstart of failing if not everything is right\n\t"); aCommon.Timer.startTimer(); }
            // Only 2D-only mode stops early on an invalid 2D symbol name. In 2D3D mode an invalid
            // name goes on to the import and block-table checks.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) && !(Common.valid.str(symbol2d))) return;
            if (dev) aCommon.Timer.stopTimer();


            ObjectIdCollection attributeIds = new ObjectIdCollection();
            ObjectIdCollection entityIds = new ObjectIdCollection();
            // The && binds tighter than ||, so this reads as (a needed symbol is missing AND both
            // enterprise code and catalog are valid) OR updateBlockDefinition. With
            // updateBlockDefinition true the import always runs, even when every symbol is already
            // in the block table and even without a valid enterprise code or catalog.
            if (((psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) && !(acBlkTbl.Has(symbol2d))) || (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) && !(acBlkTbl.Has(symbol3d))) || (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && (!(acBlkTbl.Has(symbol2d)) || !(acBlkTbl.Has(symbol3d)) || !(acBlkTbl.Has(uniqueSpSymbol3D)))))
                && (Common.valid.str(psActiveEnterpriseCode) && Common.valid.str(psCatalog)) || updateBlockDefinition)
            {
                if (dev) { aCommon.Methods.pln("\nstart of getting DXF files\n\t"); aCommon.Timer.startTimer(); }
                // Chooses between the 64-bit and 32-bit DXF importers; both take the same
                // arguments.
                if (Common.Windows.Is64BitOperatingSystem)
                {
                    psAcCommon.dxfFiles64.getDxfFiles(psPlacementOptionsValue, acCurDb, psActiveEnterpriseCode, psCatalog, psSyladsSymbols, symbol2d, symbol3d, uniqueSpSymbol3D, updateBlockDefinition);
                }
                else
                {
                    psAcCommon.dxfFiles.getDxfFiles(psPlacementOptionsValue, acCurDb, psActiveEnterpriseCode, psCatalog, psSyladsSymbols, symbol2d, symbol3d, uniqueSpSymbol3D, updateBlockDefinition);
                }
                if (dev) aCommon.Timer.stopTimer();

                if (dev) { aCommon.Methods.pln("\nstart of printing error message due to DXF files not being imported\n\t"); aCommon.Timer.startTimer(); }
                // Re-checks the block table after the import. For 2D only the 2D symbol must now
                // exist. For 3D and 2D3D only uniqueSpSymbol3D is required; symbol3d itself is not
                // checked here.
                if ((psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) && !(acBlkTbl.Has(symbol2d))) || ((psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) && !(acBlkTbl.Has(uniqueSpSymbol3D))))
                {
                    // Only one message is written: a missing 2D symbol is reported first, and the
                    // 3D name is reported only when the 2D symbol is present.
                    if (!(acBlkTbl.Has(symbol2d))) Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage($"\n2D Block not found: {symbol2d}");
                    else if (!(acBlkTbl.Has(uniqueSpSymbol3D))) Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage($"\n3D Block not found: {uniqueSpSymbol3D}");
                    // Leaves before anything is appended to the drawing, so a failed import adds
                    // no references.
                    return;
                }
                if (dev) aCommon.Timer.stopTimer();

            }





            // The current space, model or paper, opened for write so references can be appended to
            // it.
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blkTblRecord = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blkRecord_src_2d = null;
            Autodesk.AutoCAD.DatabaseServices.BlockReference myBkRef_2d = null;

            if (dev) { aCommon.Methods.pln("\nstart of creating 2d BlockReference in the drawing\n\t"); aCommon.Timer.startTimer(); }
            if ((psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) && (acBlkTbl.Has(symbol2d)))
            {
                // Only read; the definition is used as the reference's source and as the place
                // attribute definitions are read from.
                blkRecord_src_2d = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject(acBlkTbl[symbol2d], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                // It is a BlockReference object.
                myBkRef_2d = new Autodesk.AutoCAD.DatabaseServices.BlockReference(new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0), blkRecord_src_2d.ObjectId);
                if (layerTools.Methods.existLayer(ps2dLayerName)) myBkRef_2d.Layer = ps2dLayerName;

                // In 2D-only mode the reference goes straight into the current space. In 2D3D mode
                // it stays unowned here and is appended to the new block further down. An entity
                // can have only one owner, so each reference is appended in exactly one place.
                if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                {
                    blkTblRecord.AppendEntity(myBkRef_2d);
                    acTrans.AddNewlyCreatedDBObject(myBkRef_2d, true);
                }


                // Iterate the definition of referece block for getting its attributes.
                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in blkRecord_src_2d)
                {
                    // Open the sub-entity.
                    Autodesk.AutoCAD.DatabaseServices.Entity ent = (Autodesk.AutoCAD.DatabaseServices.Entity)acTrans.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                    string sEntType = ent.GetRXClass().DxfName;
                    // Attribute definitions are picked out by DXF class name. The as-cast below
                    // still guards against an entity of another type.
                    if (sEntType == "ATTDEF")
                    {
                        // Take only "attribute definitons"
                        Autodesk.AutoCAD.DatabaseServices.AttributeDefinition attDef = ent as Autodesk.AutoCAD.DatabaseServices.AttributeDefinition;
                        if (attDef != null)
                        {
                            // Store this.
                            attributeIds.Add(id);
                        }
                    }
                }
            }

            if (dev) aCommon.Timer.stopTimer();

            if (dev) { aCommon.Methods.pln("\nstart of creating 3d BlockReference in the drawing\n\t"); aCommon.Timer.startTimer(); }
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blkRecord_src_3d = null;
            Autodesk.AutoCAD.DatabaseServices.BlockReference myBkRef_3d = null;
            if ((psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) && (acBlkTbl.Has(uniqueSpSymbol3D)))
            {
                blkRecord_src_3d = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)acTrans.GetObject(acBlkTbl[uniqueSpSymbol3D], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                // It is a BlockReference object.

                // Use the id of the non-erased block table record rather than the table indexer.
                Autodesk.AutoCAD.DatabaseServices.ObjectId uniqueSpSymbol3DObjectId = getNonErasedTableRecordId(acBlkTbl.Id, uniqueSpSymbol3D);
                // Built from the id of a non-erased record with that name, not from the indexer on
                // the line above. The indexer can return an erased record, and a reference to it
                // would point at a deleted definition.
                myBkRef_3d = new Autodesk.AutoCAD.DatabaseServices.BlockReference(new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0), uniqueSpSymbol3DObjectId);
                if (layerTools.Methods.existLayer(ps3dLayerName)) myBkRef_3d.Layer = ps3dLayerName;

                // Same split as for the 2D reference: only 3D-only mode places it in the current
                // space.
                if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue))
                {
                    blkTblRecord.AppendEntity(myBkRef_3d);
                    acTrans.AddNewlyCreatedDBObject(myBkRef_3d, true);
                }



                Autodesk.AutoCAD.DatabaseServices.IdMapping idMap = new Autodesk.AutoCAD.DatabaseServices.IdMapping();
                // Clones the 2D attribute definitions into the current space. attributeIds is
                // filled only when a 2D symbol was read, so in 3D-only mode nothing is cloned.
                // Passing false for deferTranslation makes references inside the clones translate
                // at once.
                acCurDb.DeepCloneObjects(attributeIds, acCurDb.CurrentSpaceId, idMap, false);
                foreach (Autodesk.AutoCAD.DatabaseServices.IdPair pair in idMap)
                {
                    // Only primary pairs are clones of the ids passed in. Secondary pairs are
                    // objects pulled in as dependents and are not collected.
                    if (pair.IsPrimary)
                    {
                        Autodesk.AutoCAD.DatabaseServices.Entity entity = (Autodesk.AutoCAD.DatabaseServices.Entity)acTrans.GetObject(pair.Value, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                        // Only ids of cloned entities are kept; these are the objects handed to
                        // the new block for ownership.
                        if (entity != null) entityIds.Add(entity.ObjectId);
                    }
                }

            }

            if (dev) aCommon.Timer.stopTimer();

            if (dev) { aCommon.Methods.pln("\nstart of creating 2d3d BlockReference in the drawing\n\t"); aCommon.Timer.startTimer(); }
            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blockDef = new Autodesk.AutoCAD.DatabaseServices.BlockTableRecord();
                blockDef.Name = blockName;
                blockDef.Origin = new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0);
                // blockName must not already be in the block table; adding a duplicate name to a
                // symbol table throws.
                acBlkTbl.Add(blockDef);
                // The record has to be added to the table and the transaction before entities are
                // appended to it.
                acTrans.AddNewlyCreatedDBObject(blockDef, true);

                if (myBkRef_2d != null)
                {
                    blockDef.AppendEntity(myBkRef_2d);
                    acTrans.AddNewlyCreatedDBObject(myBkRef_2d, true);
                }


                if (myBkRef_3d != null)
                {
                    blockDef.AppendEntity(myBkRef_3d);
                    // Moves the cloned attribute definitions out of the current space into the new
                    // block, so the block carries the 2D attributes next to the 3D reference. The
                    // clones already belong to the database, so unlike the reference they need no
                    // AddNewlyCreatedDBObject.
                    blockDef.AssumeOwnershipOf(entityIds);
                    acTrans.AddNewlyCreatedDBObject(myBkRef_3d, true);
                }
            }
            if (dev) aCommon.Timer.stopTimer();

            if (dev) { aCommon.Methods.pln("\nstart of creating block icon\n\t"); aCommon.Timer.startTimer(); }
            // Runs only after the named block is in the table, because the icon is made from that
            // definition.
            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) aCommon.Methods.runBlockIconCommand(blockName);
            if (dev) aCommon.Timer.stopTimer();



            // Confirmation is written only in debug mode and only when the named block now exists;
            // in 2D-only or 3D-only mode no block with this name is made here.
            if (dev && (acBlkTbl.Has(blockName))) Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nBlock built.");
        }
        /// <summary>
        /// Returns the id of the record called Name in the symbol table TableId. If Name is absent,
        /// the result is ObjectId.Null. If the indexer gives an erased id, the table is scanned for
        /// a live record with that name. If none is found, the erased id is returned.
        /// </summary>
        public static Autodesk.AutoCAD.DatabaseServices.ObjectId getNonErasedTableRecordId(Autodesk.AutoCAD.DatabaseServices.ObjectId TableId, string Name)
        {
            Autodesk.AutoCAD.DatabaseServices.ObjectId ret = Autodesk.AutoCAD.DatabaseServices.ObjectId.Null;

            // A separate transaction that is only read from. It is disposed without a commit, so
            // nothing in it is kept.
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = TableId.Database.TransactionManager.StartTransaction())
            {
                Autodesk.AutoCAD.DatabaseServices.SymbolTable st =
                    (Autodesk.AutoCAD.DatabaseServices.SymbolTable)tr.GetObject(TableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                // Start by checking for equality
                if (st.Has(Name))
                {
                    ret = st[Name];
                    if (ret.IsErased)
                    {
                        // Enumerating the table yields erased records too, so each id is tested
                        // before it is opened.
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in st)
                        {
                            if (!id.IsErased)
                            {
                                Autodesk.AutoCAD.DatabaseServices.SymbolTableRecord tr2 =
                                    (Autodesk.AutoCAD.DatabaseServices.SymbolTableRecord)tr.GetObject(
                                        id,
                                        Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead
                                    );
                                // Symbol table names compare without regard to case, so "Pump" and
                                // "PUMP" are the same record.
                                if (string.Compare(tr2.Name, Name, true) == 0)
                                    return id;
                            }
                        }
                    }
                }
            }
            return ret;
        }

    }

}
