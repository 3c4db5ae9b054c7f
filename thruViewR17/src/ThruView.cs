/*
 * Adds two AutoCAD commands that make picked block references look see-through and then undo that.
 * The thruView command first makes sure a translucent material exists, then loops on entity picks.
 * For each picked block reference it hides the original and copies its definition under a suffixed
 * name, leaving out points, attribute definitions and polyface meshes. It gives the copy's
 * entities the material, swaps one level of nested inserts for references to suffixed copies, and
 * inserts the copy at the original's placement. thruView-Restore erases references to suffixed
 * definitions and sets Visible on every entity it selects. The helpers open short transactions of
 * their own on the active document, so the existence checks must run before anything is created
 * under the same name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.GraphicsInterface;

[assembly: CommandClass(typeof(thruViewR17.ThruView))]
[assembly: ExtensionApplication(null)]

namespace thruViewR17
{
	public class ThruView
	{
		/// <summary>
		/// Name under which the material is stored in the material dictionary and assigned to every
		/// processed entity.
		/// </summary>
		public static string materialName = "psClear";
		/// <summary>
		/// Appended to a definition name to name its copy; Restore finds copies only by this
		/// ending, so copies made under a different value are not removed.
		/// </summary>
		public static string cloneSuffix = "-PsWoAttsAndPnts";
		/// <summary>
		/// Read only when the material is first created; changing these does not update a material
		/// already in the drawing.
		/// </summary>
		public static double materialOpacity = 0.1;
		public static double materialReflectivity = 0.8;

       #region Do ads commands

        [DllImport("acad.exe", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern int ads_queueexpr(string strExpr);

        /// <summary>
        /// The entry point is given as a C++ decorated export name rather than a plain symbol name.
        /// </summary>
        [DllImport("acad.exe", EntryPoint = "?acedPostCommand@@YAHPB_W@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern int acedPostCommand(string strExpr);
        #endregion

		#region Command ThruView
		// Adds a Material in the Materials Dictionary
		[CommandMethod("thruView")]
		public static void thruViewGl()
		{
			// check for material in dictionary whe needed
			if (!zzExistMaterial(materialName)) {
				// Runs only when the material is absent, so each drawing gets one material under
				// this name.
				createMaterialPsClear(materialOpacity, materialReflectivity);
			}
			
			// get doc and database
			Autodesk.AutoCAD.ApplicationServices.Document acDoc = Application.DocumentManager.MdiActiveDocument;
			Editor acEd = acDoc.Editor;
			Database acCurDb = acDoc.Database;

            // Passes VSCURRENT with the REALISTIC option so material opacity shows in the
            // viewport.
            CaddZone.ApplicationServices.CommandLine.Command("VSCURRENT","REALISTIC");

			// do the stuff - while we have a selected projectSymbol
			bool doThis = false;
			// Any result other than OK, such as Esc or an empty pick, sets doThis and ends the
			// loop.
			while (!doThis)
			{
				// selection stuff
				PromptEntityOptions acEntOpt = new PromptEntityOptions("\nSelect ProjectSymbol: ");
	
				PromptEntityResult acEntRes = acEd.GetEntity(acEntOpt);
 
				if (acEntRes.Status == PromptStatus.OK) {
					// Lock the current document
					using (DocumentLock acLckDocCur = acDoc.LockDocument())
					{
					using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
					{
						BlockTable acBlkTbl;
						// Opened for write because zzBlockClone may add a new record to this
						// table.
						acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForWrite) as BlockTable;
						// location and block name will do
						DBObject dbEnt = acTrans.GetObject(acEntRes.ObjectId, OpenMode.ForWrite);
						BlockReference blr = dbEnt as BlockReference;
						// A pick that is not a block reference changes nothing, but the
						// transaction is still committed.
						if (blr != null) {
						 
						 	// Hiding the original leaves only the see-through copy showing;
						 	// Restore makes it visible again.
						 	if ( blr.Visible ) {
						 		blr.Visible = false;
						 	}

							string suffix = cloneSuffix;
							BlockTableRecord btrNew = acTrans.GetObject(blr.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
							
							string cloneName = btrNew.Name + suffix;
							// The copy is made only once per definition name, so picking another
							// reference to the same block reuses it and runs the material and
							// nesting pass on it again.
							if (!zzExistBlockClone(blr, suffix)) {
							    zzBlockClone( acCurDb,  acBlkTbl,  acTrans,  blr,  cloneName );								
							}							
							
							BlockTable acBlkTblR;
							acBlkTblR = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;
							
							// Guards the steps below in case no record with the clone name exists.
							if (acBlkTbl.Has(cloneName))   {
								BlockTableRecord btrCurrent = (BlockTableRecord)acTrans.GetObject(acBlkTblR[cloneName], OpenMode.ForWrite);
								

								// Ids are collected first, so erasing nested references inside the
								// loop does not disturb the enumeration.
								ObjectIdCollection blockIds = GetAllObjectIdsInBlockDef(btrCurrent.ObjectId);
								foreach (ObjectId entId in blockIds)
								{
									// collect all entities to move to model space
									Entity acEnt = acTrans.GetObject(entId, OpenMode.ForRead) as Entity;
									// INSERT is the DXF name of a block reference, which marks a
									// nested block.
									if (acEnt.GetRXClass().DxfName == "INSERT") {
										DBObject acDbBlr = acTrans.GetObject(acEnt.ObjectId, OpenMode.ForWrite);
										BlockReference subBlr = acDbBlr as BlockReference;
										BlockTableRecord subBtrNew = acTrans.GetObject(subBlr.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
										string subCloneNameBase = subBtrNew.Name + suffix;
										string subCloneName;
										
										// prevent matrix-psClear-psClear-psClear....							
										if ( !subBtrNew.Name.EndsWith(suffix) ) {
											subCloneName = subCloneNameBase;
											if (!zzExistBlockClone(subBlr, suffix)) {
											    zzBlockClone( acCurDb,  acBlkTbl,  acTrans,  subBlr,  subCloneNameBase );								
											}
										} else {
											subCloneName = subBtrNew.Name;
										}
										// we cloned from sub and replace with clone
										BlockTableRecord acSubBlkTblR = acTrans.GetObject(acBlkTblR[subCloneName], OpenMode.ForRead) as BlockTableRecord;
							
										ObjectIdCollection subBlockIds = GetAllObjectIdsInBlockDef(acSubBlkTblR.ObjectId);
										// Only the nested copy's own non-insert entities get the
										// material; inserts deeper than one level are left as they
										// are.
										foreach (ObjectId subEntId in subBlockIds) {
											// collect all entities to move to model space
											Entity subAcEnt = acTrans.GetObject(subEntId, OpenMode.ForRead) as Entity;
											if (subAcEnt.GetRXClass().DxfName != "INSERT") {  // no insert
												if (subAcEnt.Material != materialName) {
												    subAcEnt.UpgradeOpen();
													subAcEnt.Material = materialName;
												}
											}
										}
										// The nested insert is replaced by a reference to its
										// clone. Position, normal, scale and rotation are carried
										// over from the old reference.
										BlockReference blrSubNew = new BlockReference(subBlr.Position, acSubBlkTblR.ObjectId);
										// The replacement goes into the copy of the outer
										// definition, not into the current space.
										btrCurrent.AppendEntity(blrSubNew);
										acTrans.AddNewlyCreatedDBObject(blrSubNew, true);
										blrSubNew.Normal = subBlr.Normal;
										blrSubNew.ScaleFactors = subBlr.ScaleFactors;
										blrSubNew.Rotation = subBlr.Rotation;
										
										//kill erase
										subBlr.Erase();
									}else {
										if (acEnt.Material != materialName) {
											acEd.WriteMessage("\nshould have change material"); 
											acEnt.UpgradeOpen();
											acEnt.Material = materialName;
										}
									}
								}
								// add to entityspace as a block
								BlockTableRecord acBlkTblRrg = acTrans.GetObject(acBlkTblR[cloneName], OpenMode.ForRead) as BlockTableRecord;
								// move to model space
								BlockTableRecord btr = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId,OpenMode.ForWrite);
								// The see-through copy goes into the current space at the
								// original's position, normal, scale and rotation.
								BlockReference blrNew = new BlockReference(blr.Position, acBlkTblRrg.ObjectId);
								btr.AppendEntity(blrNew);
								acTrans.AddNewlyCreatedDBObject(blrNew, true);
								blrNew.Normal = blr.Normal;
								blrNew.ScaleFactors = blr.ScaleFactors;
								blrNew.Rotation = blr.Rotation;

							}
							
							// commit changes
							acTrans.Commit();
						
						} 
					}
					}
					
				}else {
					doThis = true;
				}
	
			}
		}
        #endregion

		#region create material psClear
		/// <summary>
		/// Builds the material in memory, then adds it to the material dictionary unless one with
		/// the same name already exists.
		/// </summary>
		public static void createMaterialPsClear(double mocValue, double rflValue) {
   
   			Autodesk.AutoCAD.ApplicationServices.Document acDoc = Application.DocumentManager.MdiActiveDocument;
			Database acCurDb = acDoc.Database;
			
			// Identity transform with tiling and inherited projection; the mapper is built but not
			// attached to any component below.
			Mapper defTransMap = new Mapper(
				Projection.InheritProjection,
				Tiling.Tile,
				AutoTransform.Object,
				Autodesk.AutoCAD.Geometry.Matrix3d.Identity);
							
			ImageFileTexture defFileTexture = new ImageFileTexture();
			
			MaterialMap defMateriaMap = new MaterialMap();
			
			EntityColor matColor = new EntityColor(250,250,250);
			
			// Override with factor 1 applies the near-white colour fully to the diffuse, specular
			// and ambient channels.
			MaterialColor matMaterialColor = new MaterialColor(
				Method.Override,
				1,
				matColor);
				
			MaterialDiffuseComponent matDiuffuseComponent = new MaterialDiffuseComponent(
				matMaterialColor,
				defMateriaMap);
                
			MaterialSpecularComponent matSpecularComponent = new MaterialSpecularComponent(
				matMaterialColor,
				defMateriaMap,
				1);
				
			// Opacity comes from mocValue; with the default 0.1 the surfaces are mostly
			// transparent.
			MaterialOpacityComponent matOpacityComponent = createPsClearMaterialMap(mocValue);
				
			MaterialRefractionComponent matRefractionComponent = new MaterialRefractionComponent(1.5, defMateriaMap);
			
			Autodesk.AutoCAD.DatabaseServices.Material matPsClear = new Autodesk.AutoCAD.DatabaseServices.Material();

			matPsClear.Name = materialName;
            matPsClear.Description = "LanleVel PS material";           
            
            matPsClear.Diffuse = matDiuffuseComponent;
			
            matPsClear.Specular = matSpecularComponent;
            matPsClear.Refraction = matRefractionComponent;
            matPsClear.Reflectivity = rflValue;
            matPsClear.Reflection = defMateriaMap;
            matPsClear.Opacity = matOpacityComponent;
			matPsClear.Ambient = matMaterialColor;
			matPsClear.Bump = defMateriaMap;
			matPsClear.SelfIllumination = 0;
			matPsClear.Translucence = 0.100;
			
			ObjectId matOID = ObjectId.Null;

			using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
			{               
                ObjectId materialId = ObjectId.Null;
				// Returning here disposes the transaction without a commit, and the Material built
				// above is never added to the database.
				if (zzExistMaterial(matPsClear.Name)) {
					return; // get out - do nothing
				}
			
				using (DBDictionary matDict = (DBDictionary)acTrans.GetObject(
                    acCurDb.MaterialDictionaryId,
                    OpenMode.ForWrite))
				{
					// SetAt stores the material under its name; AddNewlyCreatedDBObject then puts
					// it under this transaction so the commit saves it.
					matDict.SetAt(matPsClear.Name, matPsClear);
					acTrans.AddNewlyCreatedDBObject(matPsClear,true);
				}

				acTrans.Commit();
			}			
		} 

		public static MaterialOpacityComponent createPsClearMaterialMap(double mocValue) {
			MaterialMap defMaterialMap = new MaterialMap();
			MaterialOpacityComponent MatOpacityComponent = new MaterialOpacityComponent(mocValue, defMaterialMap);
			return MatOpacityComponent;
		}
		#endregion
		
        /// <summary>
        /// Returns true only when the dictionary holds the name and the stored id is not Null.
        /// </summary>
        public static bool zzExistMaterial(string matname)
        {
            Autodesk.AutoCAD.ApplicationServices.Document acDoc = Application.DocumentManager.MdiActiveDocument;
			Database acCurDb = acDoc.Database;
			
			bool boolMatFound = false;

			ObjectId matOID = ObjectId.Null;

			using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
			{
				using (DBDictionary matDict = (DBDictionary)acTrans.GetObject(
                    acCurDb.MaterialDictionaryId,
                    OpenMode.ForRead))
				{

					if (matDict.Contains(matname)) {
						// get ObjectId
						matOID = matDict.GetAt(matname);
					}
					
					// check if the returned Id is not Null => material found
					if ( matOID != ObjectId.Null) {
						boolMatFound = true;
					}
				}
				acTrans.Commit();
			}		
			return boolMatFound;
		}
		
		/// <summary>
		/// Same lookup as zzExistMaterial, but returns the id, or ObjectId.Null when the name is
		/// absent.
		/// </summary>
		public static ObjectId zzGetMaterialID(string matname)
        {
			Autodesk.AutoCAD.ApplicationServices.Document acDoc = Application.DocumentManager.MdiActiveDocument;
			Database acCurDb = acDoc.Database;
			
			ObjectId matOID = ObjectId.Null;

			using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
			{
				using (DBDictionary matDict = (DBDictionary)acTrans.GetObject(
                    acCurDb.MaterialDictionaryId,
                    OpenMode.ForRead))
				{

					if (matDict.Contains(matname)) {
						// get ObjectId
						matOID = matDict.GetAt(matname);
					}
	
				}
				acTrans.Commit();
			}		
			return matOID;
		}
		
		
		
		/// <summary>
		/// Reports whether a non-layout record is named as the reference's definition plus the
		/// suffix, e.g. "door" + suffix matching "door-PsWoAttsAndPnts".
		/// </summary>
		public static bool zzExistBlockClone(BlockReference blr, string cloneSuffix) {
            Autodesk.AutoCAD.ApplicationServices.Document acDoc = Application.DocumentManager.MdiActiveDocument;
			Database acCurDb = acDoc.Database;
			bool blockIsThere = false;
			using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
			{
				BlockTableRecord btrNew = acTrans.GetObject(blr.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
				if (blr != null) {
					BlockTable acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;
					// Scans every record instead of looking the name up, which lets layout records
					// be left out.
					foreach (ObjectId btrId in acBlkTbl)
					{
						BlockTableRecord btr = (BlockTableRecord)acTrans.GetObject(btrId, OpenMode.ForRead, false);
						if (!btr.IsLayout) {
							if (btrNew.Name + cloneSuffix == btr.Name) {
								blockIsThere = true;
							}			
						}
					}
				}
				acTrans.Commit();
			}
			return blockIsThere;
		}	
		
		/// <summary>
		/// Runs inside the caller's transaction and does not commit; acBlkTbl must already be open
		/// for write.
		/// </summary>
		public static void zzBlockClone(Database acCurDb, BlockTable acBlkTbl, Transaction tr, BlockReference blockToBeCloned, string cloneName) {
			BlockTableRecord btr = tr.GetObject(blockToBeCloned.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;

			BlockTableRecord newBtr = new BlockTableRecord();
			newBtr.Name = cloneName;
			// The origin is the source definition's, and the cloned entities keep their definition
			// coordinates, so the copy lines up when it is inserted at the original's position.
			newBtr.Origin = btr.Origin;
			// Adding to the table before cloning gives the new record an id so it can take
			// ownership of the clones.
			acBlkTbl.Add(newBtr);

			tr.AddNewlyCreatedDBObject(newBtr, true);

			ObjectIdCollection objsToClone = new ObjectIdCollection();
			foreach (ObjectId entId in btr) {
				// only entities
				Entity ent = tr.GetObject(entId, OpenMode.ForRead) as Entity;
				string entDxf = ent.GetRXClass().DxfName;
				// Points, attribute definitions and polyface meshes are left out of the copy, as
				// the suffix text reflects.
				if (entDxf != "POINT" && entDxf != "ATTDEF" ) {
					if (!(ent is PolyFaceMesh)) {
						objsToClone.Add(entId);
					}
				}
			}

  			IdMapping mapping = new IdMapping();
			// The entities are first cloned into the current space and then moved into the new
			// record below.
			acCurDb.DeepCloneObjects(objsToClone, acCurDb.CurrentSpaceId, mapping, false);
			ObjectIdCollection newIds = new ObjectIdCollection();
			foreach (IdPair pair in mapping) {
				// Primary pairs are the objects named in objsToClone; secondary pairs are things
				// cloned along with them and need no move of their own.
				if (pair.IsPrimary) {
					Entity entNew = tr.GetObject(pair.Value, OpenMode.ForRead) as Entity;
					if (entNew != null) {
						newIds.Add(entNew.ObjectId);
					}
				}
			}
			// Moves the cloned entities from the current space into the new definition, keeping
			// their coordinates.
			newBtr.AssumeOwnershipOf(newIds);
		}
		//
		// Returns all entities in a block definition/block table record.
		//
		

		

        public static ObjectIdCollection GetAllObjectIdsInBlockDef(ObjectId idBlockDef)
        {
            // Opens its own transaction on the block's database and returns only ids, which stay
            // valid after that transaction ends.
            ObjectIdCollection blockIds = new ObjectIdCollection();
            Database currentDB = idBlockDef.Database;
            Transaction blockTransaction = currentDB.TransactionManager.StartTransaction();
            try
            {
                BlockTableRecord blockDef = (BlockTableRecord)blockTransaction.GetObject(idBlockDef, OpenMode.ForRead);
                foreach (ObjectId id in blockDef)
                {
                    blockIds.Add(id);
                    
                }
                blockTransaction.Commit();
            }
            finally
            {
                blockTransaction.Dispose();
            }
            return blockIds;
        }
        
        /// <summary>
        /// Returns the positions of the mesh's vertex sub-entities in the order the mesh enumerates
        /// them, skipping any other sub-entity.
        /// </summary>
        public static Point3dCollection zzGetPolyFaceMeshVertexes(PolyFaceMesh pmesh)
        {
			Point3dCollection p3dcol = new Point3dCollection();
			
			using ( Transaction tr = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction() )
			{
				foreach (ObjectId objid in pmesh)
				{
					Entity ent = tr.GetObject(objid, OpenMode.ForRead) as Entity;
				    if (ent is PolyFaceMeshVertex)
				    {
				        p3dcol.Add((ent as PolyFaceMeshVertex).Position);
				    }				
				}
			}		
			return p3dcol;
		}
		
		/// <summary>
		/// Despite the name, this returns the id of the dictionary entry keyed "Realistic", or
		/// ObjectId.Null when there is none.
		/// </summary>
		public static ObjectId zzGetCurrentVisualStyleID() {
           
			// c:\program files\autodesk\autocad 2013\VW\defaults.vwx
			Autodesk.AutoCAD.ApplicationServices.Document acDoc = Application.DocumentManager.MdiActiveDocument;
			Database acCurDb = acDoc.Database;
			
			ObjectId matOID = ObjectId.Null;

			using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
			{
				using (DBDictionary vSDict = (DBDictionary)acTrans.GetObject(
                    acCurDb.VisualStyleDictionaryId,
                    OpenMode.ForRead))
				{
					foreach (DBDictionaryEntry v in vSDict) {
						string key = v.Key;
					}
					if (vSDict.Contains("Realistic")) {
						// get ObjectId
						matOID = vSDict.GetAt("Realistic");
					}
	
				}
				acTrans.Commit();
			}		
			return matOID;
		}
		#region restore
		/// <summary>
		/// Undoes thruView in two passes: erase references to copies, then show hidden entities.
		/// </summary>
		[CommandMethod("thruView-Restore")]
		public static void thruViewRestore()
		{
			Autodesk.AutoCAD.ApplicationServices.Document acDoc = Application.DocumentManager.MdiActiveDocument;
			Editor acEd = acDoc.Editor;
			Database acCurDb = acDoc.Database;
			//
			// remove cloned blocks
			//

			TypedValue[] acTypeVal = new TypedValue[1];
			// Group code 0 with "INSERT" restricts SelectAll to block references.
			acTypeVal.SetValue(new TypedValue((int)Autodesk.AutoCAD.DatabaseServices.DxfCode.Start, "INSERT"), 0);
			SelectionFilter acSlctFltr = new SelectionFilter(acTypeVal);
			PromptSelectionResult acSSPrompt = acEd.SelectAll(acSlctFltr);
			if (acSSPrompt.Status == PromptStatus.OK && acSSPrompt.Value.Count > 0) {			
				using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
				{
					ObjectId[] blkIds = acSSPrompt.Value.GetObjectIds();
					foreach (ObjectId blkId in blkIds) {
						// Objects are opened for write even if erased and on locked layers, so the
						// erase and visibility changes go through.
						Entity ent = acTrans.GetObject(blkId, OpenMode.ForWrite, false, true) as Entity;
						BlockReference bRef = ent as BlockReference;
						BlockTableRecord btrrg = acTrans.GetObject(bRef.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
						// Matches names longer than the 16-character suffix that end with it;
						// "door-PsWoAttsAndPnts" matches, while the bare suffix does not.
						if (bRef != null && btrrg.Name.ToString().Length > cloneSuffix.Length // prevent s-s-s
						    && btrrg.Name.Substring(btrrg.Name.ToString().Length - cloneSuffix.Length) == cloneSuffix ) {

							// Only the references are erased; the copied definitions stay in the
							// block table and are reused by a later thruView.
							bRef.Erase(true);
						}
					}
					acTrans.Commit();
				}
			}
			// A second, unfiltered selection picks up entities of every type for the visibility
			// pass.
			acSSPrompt = acEd.SelectAll();
			if (acSSPrompt.Status == PromptStatus.OK && acSSPrompt.Value.Count > 0) {
				using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
				{
					ObjectId[] blkIds = acSSPrompt.Value.GetObjectIds();
					foreach (ObjectId blkId in blkIds) {
						Entity ent = acTrans.GetObject(blkId, OpenMode.ForWrite, false, true) as Entity;
						// Sets Visible on each entity SelectAll returns, not only on the originals
						// that thruView hid.
						if (!ent.Visible) {
							ent.Visible = true;
						}
					}
					acTrans.Commit();
				}
			}

		}
		#endregion
	}
}
