/*
 * Provides two AutoCAD commands that let the user see through chosen block references and then
 * undo it. thruView makes sure a see-through material exists and switches to a realistic visual
 * style. For each block reference the user picks, it hides the reference and builds, once per
 * block, a copy of its definition without attribute definitions, points or polyface meshes. It
 * gives the copy's entities the material and inserts the copy at the same place. Nested references
 * inside the copy are swapped for references to their own stripped copies, one level deep.
 * thruView-Restore erases every reference whose block name ends with the clone suffix and makes
 * hidden entities visible again.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;

using System.Runtime.InteropServices;




using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Colors;



using Autodesk.AutoCAD.DatabaseServices.Filters;


using System.Runtime.InteropServices;
using Autodesk.AutoCAD.PlottingServices;


using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;





namespace thruView {
    public  class ThruView {
        /// <summary>
        /// Bound directly to exports of acad.exe with the cdecl convention; acedPostCommand is
        /// bound through its explicit entry-point name.
        /// </summary>
        [DllImport("acad.exe", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)] static extern int ads_queueexpr(string strExpr);
        [DllImport("acad.exe",CharSet = CharSet.Auto,CallingConvention = CallingConvention.Cdecl,EntryPoint = "?acedPostCommand@@YAHPB_W@Z")] static extern int acedPostCommand(string strExpr);
        /// <summary>
        /// Name of the material given to the clones' entities and the key in the drawing's material
        /// dictionary, so an existing material with this name is reused whatever its properties
        /// are.
        /// </summary>
        public static string materialName = "psClear";
        /// <summary>
        /// Suffix added to a block name to name its stripped copy; thruView-Restore recognises
        /// clones by this ending, while thruView uses an equal literal of its own, so the two must
        /// stay the same.
        /// </summary>
        public static string cloneSuffix = "-PsWoAttributesAndPoints";
          /// <summary>
          /// Passed as the opacity percentage of the material, where 1.0 is opaque, so 0.1 leaves
          /// surfaces mostly see-through.
          /// </summary>
          public static  double materialOpacity = 0.1;
          /// <summary>
          /// Used only when the material is first created; changing it has no effect on a drawing
          /// that already holds the material.
          /// </summary>
          public static  double materialReflectivity =  0.8;

        /// <summary>
        /// Loops on entity prompts until the prompt returns anything but OK, such as on Escape or
        /// an empty Enter; each pick gets its own lock and transaction, so earlier picks stay
        /// committed.
        /// </summary>
        [CommandMethod("thruView")]
        public static void thruViewGl() {
			// Created before any pick so that the material name assigned to clone entities below
			// resolves to a material in the drawing.
			Boolean ZZCreateMaterial = zzExistMaterial (materialName);
			if (!ZZCreateMaterial)
				createMaterialPsClear( materialOpacity,materialReflectivity);
			
		    Document doc = Application.DocumentManager.MdiActiveDocument;
		    Editor ed  = doc.Editor;
		    Database db = doc.Database;

			CaddZone.ApplicationServices.CommandLine.Command("VSCURRENT","REALISTIC");
			//setto la realistic view
			
			Boolean endSelect = false;
	            while ( ! endSelect) {
					PromptEntityOptions  peoProject= new PromptEntityOptions("\nSelect ProjectSymbol: ");
											PromptEntityResult  perProject= ed.GetEntity(peoProject);
	                if (perProject.Status == PromptStatus.OK) 
	                    {
	                        using (DocumentLock dlProject = doc.LockDocument()) 
	                        {
	                            using (Transaction trProject = doc.TransactionManager.StartTransaction()) 
	                            {
	                                BlockTable btMain = (BlockTable)trProject.GetObject(db.BlockTableId, OpenMode.ForWrite);
                                    DBObject objBorder = trProject.GetObject(perProject.ObjectId, OpenMode.ForWrite);

									// Picks that are not block references skip all changes.
									BlockReference brBorder =objBorder as BlockReference;
									if (brBorder!=null)
									{
                                    	// The picked reference is only hidden, never erased, so
                                    	// thruView-Restore can bring it back by making it visible.
                                    	if (brBorder.Visible==true)
                                    	    brBorder.Visible = false;
												
									//CREO, se non esiste gia', il clone block X il gruppo di entita' selezionato senza attributi
									string attrib_key= "-PsWoAttributesAndPoints" ;
								
									// Example: a reference to block DOOR gives the clone name
									// DOOR-PsWoAttributesAndPoints.
									string ClonedBlockName = brBorder.Name+attrib_key;
									
									 // The clone definition is built only once per drawing; later
									 // picks of any reference to the same block reuse it.
									 if (zzExistBlockClone(brBorder, attrib_key)==false)
									   zzBlockClone(db,btMain,trProject,brBorder,ClonedBlockName);

									// Opened again for read to look up the clone record by name
									// after it may just have been added through btMain.
									BlockTable btMAIN2 = (BlockTable)trProject.GetObject(db.BlockTableId, OpenMode.ForRead);
										//aggiorno la tabella symbol per il nuovo block creato
									if (btMain.Has(ClonedBlockName))
									{
										//lo dovrei aver appena creato
										BlockTableRecord btBlockClone = (BlockTableRecord)
												trProject.GetObject(btMAIN2[ClonedBlockName], OpenMode.ForWrite);
											//cerco se il block ha dei blocks annidati da trattare a parte
						
										//controllo se ci sono block dentro il block corrente
										
											ObjectIdCollection ids = GetAllObjectIdsInBlockDef(btBlockClone.ObjectId);
											// The id collection is taken before the loop, so the
											// replacement references appended inside it are not
											// visited again.
											foreach (ObjectId id in ids)
											{
												Entity ent = (Entity)trProject.GetObject(id, OpenMode.ForWrite);
												// INSERT is the DXF name of a block reference; every
												// other entity takes the material in the else
												// branch.
												if (ent.GetRXClass().DxfName=="INSERT")
												{
														DBObject objOsnap2 = trProject.GetObject(ent.ObjectId, OpenMode.ForWrite);
														BlockReference brOsnap2 =objOsnap2 as BlockReference;
														string hasAttributesNewName =brOsnap2.Name+attrib_key;
														string hasAttributesECP;
											         
											            // A nested reference that already points at a
											            // suffixed definition, as when an existing clone is
											            // processed again, reuses that definition as it is
											            // instead of cloning it.
											            if (brOsnap2.Name.EndsWith(attrib_key)==false) 
											            {
											                hasAttributesECP =hasAttributesNewName;
											                //if .. vuol dire che non e' stato ancora clonato
											                if  (zzExistBlockClone(brOsnap2,attrib_key)==false)
											                    zzBlockClone(db,btMain,trProject,brOsnap2,hasAttributesNewName);
											            }
											            else
											                hasAttributesECP =brOsnap2.Name ;
											            // Only the first level of nesting is handled:
											            // entities of the nested definition that are
											            // themselves references keep their material and are
											            // left unchanged.
											            BlockTableRecord btblRc2 = (BlockTableRecord)
											                trProject.GetObject(btMAIN2[hasAttributesECP], OpenMode.ForRead);
											            ObjectIdCollection ids5 = GetAllObjectIdsInBlockDef(btblRc2.ObjectId);
											            foreach (ObjectId id5 in ids5)
											            {
											                Entity ent5 = (Entity)trProject.GetObject(id5, OpenMode.ForWrite);
											                if (ent5.GetRXClass().DxfName!="INSERT")
											                {
											                   // The material is set on the shared nested clone
											                   // definition, so every reference to it shows the
											                   // material.
											                   if (ent5.Material!=materialName)
											                        ent5.Material=materialName;
											                }
											            }
											            // The new nested reference takes position,
											            // rotation, scale and normal of the replaced
											            // reference.
											            BlockReference newBrBlockClone2 =new BlockReference(brOsnap2.Position, btblRc2.ObjectId);
											            // The replacement is appended to the clone
											            // definition itself, the same owner as the reference
											            // it replaces.
											            btBlockClone.AppendEntity(newBrBlockClone2);
											            trProject.AddNewlyCreatedDBObject(newBrBlockClone2, true);
											            newBrBlockClone2.Normal=brOsnap2.Normal;
											            newBrBlockClone2.Rotation=brOsnap2.Rotation;
											            newBrBlockClone2.ScaleFactors=brOsnap2.ScaleFactors;
											
											            // Erasing the nested reference leaves only the
											            // stripped replacement inside the clone; the nested
											            // source definition is untouched.
											            brOsnap2.Erase();
											        }
											        else
											            {
											            if(ent.Material!=materialName)
											                ent.Material=materialName;
											            }
							              
											   }

											//aggiungo il clone del block creato nel currentSpace
												BlockTableRecord tmpClonedBlockRecord = (BlockTableRecord)
													trProject.GetObject(btMAIN2[ClonedBlockName], OpenMode.ForRead);
											 // Current space, so the clone goes into whichever of
											 // model or paper space is active.
											 BlockTableRecord acBlkTblRec = (BlockTableRecord)
											         trProject.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
											
											BlockReference newBrBlockClone =
											    new BlockReference(brBorder.Position, tmpClonedBlockRecord.ObjectId);
											acBlkTblRec.AppendEntity(newBrBlockClone);
											trProject.AddNewlyCreatedDBObject(newBrBlockClone, true);
											// Normal, rotation and scale are set after the reference
											// is added; the layer of the original is not copied.
											newBrBlockClone.Normal=brBorder.Normal;
											newBrBlockClone.Rotation=brBorder.Rotation;
											newBrBlockClone.ScaleFactors=brBorder.ScaleFactors;
									}
									// Commit sits inside the block-reference check, so a pick that
									// is not a block reference saves nothing.
									trProject.Commit();

									}
			                    }
				            }
		            }
	                else
	                    endSelect = true;
	            }
    }
	
	//h. Define your own user wrapped function to create a new material with the desired properties and add it to the material dictionary.

	 public static void createMaterialPsClear( double mocValue, double rflValue ) {
	  // Builds the material in memory first, then adds it under its name in a single transaction.
	  Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
	    
		Mapper mapper = new Mapper(Projection.InheritProjection, Tiling.Tile, Tiling.Tile,
		AutoTransform.TransformObject,Matrix3d.Identity);
		ImageFileTexture extImage = new ImageFileTexture();
		MaterialMap defaultMap = new MaterialMap();
		
		// Near-white color applied with Method.Override, so the material color replaces the
		// entities' own color in the diffuse, specular and ambient parts.
		EntityColor col2 = new EntityColor(250,250,250);
		MaterialColor ACMaterialColor = new MaterialColor(Method.Override, 1.0, col2);
		MaterialDiffuseComponent ACDiffMaterial = new MaterialDiffuseComponent(ACMaterialColor, defaultMap);
		// The last argument is the gloss factor, here at its full value of 1.0.
		MaterialSpecularComponent ACSpecMaterial = new MaterialSpecularComponent(ACMaterialColor, defaultMap, 1.0);
		MaterialOpacityComponent ACOpaMaterial = createPsClearMaterialMap(mocValue);
		// Refraction index 1.5 with the empty default map.
		MaterialRefractionComponent ACRefrMaterial = new MaterialRefractionComponent(1.5, defaultMap);

	   Autodesk.AutoCAD.DatabaseServices.Material matTest = new Autodesk.AutoCAD.DatabaseServices.Material();
	   matTest.Name = materialName;
	   matTest.Description = "LanleVel PS material";
	   matTest.Diffuse = ACDiffMaterial;
	   matTest.Specular = ACSpecMaterial;
	   matTest.Refraction = ACRefrMaterial;
	   matTest.Reflectivity = rflValue;
	   matTest.Reflection = defaultMap;
	   matTest.Opacity = ACOpaMaterial;
	   matTest.Ambient = ACMaterialColor;
	   matTest.Bump = defaultMap;
	   matTest.SelfIllumination = 0;
	   matTest.Translucence = 0.1;
      ObjectId id = ObjectId.Null;

      // Start our transaction
      using (Transaction tr = doc.TransactionManager.StartTransaction()) {
        id = ObjectId.Null;
		// Checked again inside the transaction, so a call with the material already present
		// returns without adding a duplicate key; the transaction is then disposed without commit.
		bool ZZCreateMaterial = zzExistMaterial (matTest.Name);
        if (ZZCreateMaterial) return ;
          // Open the material dictionary for write
          using (DBDictionary mtlDict =
            (DBDictionary)tr.GetObject(db.MaterialDictionaryId, OpenMode.ForWrite))
          {
          // Add our new material to the dictionary, using its name as the key
          id = mtlDict.SetAt(matTest.Name, matTest);
          // The new material must be registered with the transaction to be kept on commit.
          tr.AddNewlyCreatedDBObject(matTest, true);
          }

        // Write the changes to the database
        tr.Commit();
      }
	  
    }
	
	// b. Your own user wrapped function to create the opacity component of your material
	public static MaterialOpacityComponent createPsClearMaterialMap(double mocValue)
	{
	        MaterialMap ACDefault = new MaterialMap(); 
		    // Pairs the value with an empty map, so opacity is one uniform value rather than
		    // driven by a texture.
		    MaterialOpacityComponent ACOpaMaterial=new MaterialOpacityComponent(mocValue, ACDefault);
			return ACOpaMaterial;
	}
	/// <summary>
	/// True only when the name is a key in the material dictionary and its entry maps to a non-null
	/// id.
	/// </summary>
	public static Boolean zzExistMaterial(string matname)
	{
		
		Document doc = Application.DocumentManager.MdiActiveDocument;
		Database db = doc.Database;

		Boolean exisMaterial = false;
	    // Start our transaction
		ObjectId id = ObjectId.Null;
		using (Transaction tr = doc.TransactionManager.StartTransaction())
		    {
		     using (DBDictionary mtlDict =
		       (DBDictionary)tr.GetObject(db.MaterialDictionaryId, OpenMode.ForRead))
		     {
		     if (mtlDict.Contains(matname))
		       id = mtlDict.GetAt(matname);
				
		     if (id!=ObjectId.Null)
		        exisMaterial = true;
		     }
		     tr.Commit();
		    }
		return exisMaterial;
	}
	
	/// <summary>
	/// Same lookup as zzExistMaterial but returns the id itself, or ObjectId.Null when the name is
	/// absent.
	/// </summary>
	public static ObjectId zzGetMaterialID(string matname)
	{
		
		Document doc = Application.DocumentManager.MdiActiveDocument;
		Database db = doc.Database;

		ObjectId id = ObjectId.Null;
	    // Start our transaction
		using (Transaction tr = doc.TransactionManager.StartTransaction())
		    {
		     using (DBDictionary mtlDict =
		       (DBDictionary)tr.GetObject(db.MaterialDictionaryId, OpenMode.ForRead))
		     {
		     if (mtlDict.Contains(matname))
		       id = mtlDict.GetAt(matname);
		     }
				
		     tr.Commit();
		    }
		return id;
	}
	/// <summary>
	/// Scans every non-layout block definition for a name equal to blr.Name plus the suffix and
	/// returns false for a null reference without scanning; for blr named DOOR and the default
	/// suffix it looks for DOOR-PsWoAttributesAndPoints.
	/// </summary>
	public static Boolean zzExistBlockClone(BlockReference blr, string cloneSuffix)
	{
		Document doc = Application.DocumentManager.MdiActiveDocument;
		Database db = doc.Database;

	    Boolean blNameExist = false;
		
		using (Transaction tr = doc.TransactionManager.StartTransaction())
		{
			if (blr!=null)
			{
				BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
				foreach (ObjectId id in bt)
				{
					BlockTableRecord btr = (BlockTableRecord)tr.GetObject(id, OpenMode.ForRead, false);
					if ((!btr.IsLayout) && ((blr.Name+cloneSuffix)== btr.Name))
						blNameExist = true;
				} 
		    }
			tr.Commit();
		}   
		return blNameExist;
		}

	/// <summary>
	/// Creates an empty definition named cloneName in acBlkTbl and fills it with copies of the
	/// source definition's entities, except points, attribute definitions and polyface meshes; must
	/// run inside tr, which the caller commits.
	/// </summary>
	public static void zzBlockClone(Database acCurDb, BlockTable acBlkTbl,
		Transaction tr,BlockReference blockToBeCloned,
		string cloneName)
		{
	          
	        BlockTableRecord btRec = (BlockTableRecord)
	            tr.GetObject(blockToBeCloned.BlockTableRecord, OpenMode.ForRead);
	
	        // Create our new block table record...
	        BlockTableRecord btRecNew = new BlockTableRecord();
	        btRecNew.Name = cloneName;
	
			// The origin is taken from the source definition; the copies keep their coordinates
			// from the source definition, so the copy lines up with the source when inserted at
			// the same position.
			btRecNew.Origin=btRec.Origin;
			  acBlkTbl.Add(btRecNew);
	          
			tr.AddNewlyCreatedDBObject(btRecNew, true);

			ObjectIdCollection blkIds = new ObjectIdCollection();
	               
	         foreach (ObjectId id in btRec)
	          {                
	                
					Entity ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
	                String result = ent.GetRXClass().DxfName;
					// POINT and ATTDEF are skipped by DXF name, polyface meshes by type.
					if ( (result!="POINT") && (result!="ATTDEF"))
					{
							PolyFaceMesh item = ent as PolyFaceMesh;
							if (item == null)
					         blkIds.Add(id);
					}
	
	           }
	
			IdMapping iMap = new IdMapping();
			// Copies are first owned by the current space and are moved into the new definition
			// below.
			acCurDb.DeepCloneObjects(blkIds, acCurDb.CurrentSpaceId, iMap, false);
	
		    ObjectIdCollection blkFilteredIds = new ObjectIdCollection();
	           
	           foreach (IdPair pair in iMap)
	            {
				 	// Only primary pairs are moved: sub-objects cloned along with their owner,
				 	// such as vertices, move with it.
				 	if (pair.IsPrimary)
					{
				   		Entity ent = (Entity)tr.GetObject(pair.Value, OpenMode.ForRead);
						if (ent!=null) // E' un oggeto che vale il primo dover fare DeepClone, quindi lo aggiungo
							blkFilteredIds.Add(ent.ObjectId);
					}
	            }
			// Transfers the primary clones from the current space to the new definition, so they
			// do not remain in the drawing's space.
			btRecNew.AssumeOwnershipOf(blkFilteredIds);
	
		}
		

	// Get all ObjectIds in the current BlockDef (e.g. model space, or a block)
	public static ObjectIdCollection GetAllObjectIdsInBlockDef(ObjectId idBlockDef)
	{
	    // Ids are gathered in a nested transaction and returned, so the caller opens them again in
	    // its own transaction.
	    ObjectIdCollection ocollReturn = new ObjectIdCollection();
	
	    Database db = idBlockDef.Database;       
	    using (Transaction tr = db.TransactionManager.StartTransaction())
	    {
	        BlockTableRecord btrBlockDef = (BlockTableRecord)tr.GetObject(idBlockDef, OpenMode.ForRead);
	        foreach (ObjectId id in btrBlockDef)
	        {
	            ocollReturn.Add(id);
	        }
	        tr.Commit();
	   }
	   return ocollReturn;
	}
	
	
	//Returns the collection of vertex points of a PolyFaceMesh object
	public static Point3dCollection zzGetPolyFaceMeshVertexes(PolyFaceMesh pmesh)
	{
		// Walks the mesh's sub-entities; only vertex records give points, and face records are
		// skipped.
		Point3dCollection punti = new Point3dCollection();
		Transaction myTrans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction();
		
		using (myTrans)
		{
			foreach (ObjectId vID in pmesh)
			{
				Entity ent = myTrans.GetObject(vID, OpenMode.ForRead) as Entity;
				if (ent is PolyFaceMeshVertex)
					punti.Add((ent as PolyFaceMeshVertex).Position);
			}
		}
		return punti;
	}

	//Returns the ObjectID of the visual style "Realistic" in the current drawing
	public static ObjectId  zzGetCurrentVisualStyleID()
	{
	  Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;

	ObjectId id = ObjectId.Null;
	// Start our transaction
	using (Transaction tr = doc.TransactionManager.StartTransaction())
	{
	   using (DBDictionary vsDictionary = (DBDictionary)tr.GetObject(db.VisualStyleDictionaryId, OpenMode.ForRead))
	   {
	      // Read the name of all visual styles
	      foreach (DBDictionaryEntry myVisStyle in vsDictionary)
	      {
	      string myVisStyleName = myVisStyle.Key;
	      }

	      // Returns ObjectId.Null when the drawing has no entry keyed Realistic.
	      if (vsDictionary.Contains("Realistic"))
		  id=vsDictionary.GetAt("Realistic");
	   }

	tr.Commit();
	}

	return id;
	}
	
	//Erases the cloned block references and makes all entities visible again
	[CommandMethod("thruView-Restore")]
	public static void thruViewRestore() {
		
		Document _Doc = Application.DocumentManager.MdiActiveDocument;
		Editor _Editor = _Doc.Editor;
		Database _Db = _Doc.Database;
			
		//fb_Delete clones
		TypedValue[] filter0 = new TypedValue[1];
		            // DXF start code INSERT limits the first selection to block references.
		            filter0[0] = new TypedValue((int)DxfCode.Start, "INSERT");
		            SelectionFilter Sfilter0 = new SelectionFilter(filter0);
		            PromptSelectionResult PSResult0 = _Editor.SelectAll(Sfilter0);
				if ((PSResult0.Status == PromptStatus.OK) && (PSResult0.Value.Count>0))
				{
					using (Transaction trRestore = _Db.TransactionManager.StartTransaction()) 
		            {
		                ObjectId[] ids = PSResult0.Value.GetObjectIds();
						for (int i=0; i< ids.Length; i++)
		                {
		                   ObjectId _id = ids[i];
		                   // The last argument opens entities even on locked layers, so clones
		                   // there are erased too.
		                   Entity ent = (Entity)trRestore.GetObject(_id, OpenMode.ForWrite, false, true);
							
							BlockReference br = ent as BlockReference;
							// Example with the default suffix: DOOR-PsWoAttributesAndPoints ends
							// with it and is erased; a name equal to the suffix alone is not,
							// since it must be strictly longer.
							if((br!=null) && 
								(br.Name.ToString().Length> cloneSuffix.Length) &&
								(br.Name.Substring(br.Name.ToString().Length-cloneSuffix.Length)== cloneSuffix)
							   
							  )		
							
							{
								// Only references are erased; clone definitions stay in the block
								// table, so a later thruView reuses them.
								br.Erase(true);
							
							}
		                   } 
		                   trRestore.Commit();
		                } 
				}
		            
				// Second, unfiltered selection: any selected entity that is hidden is made
				// visible, whatever hid it.
				PSResult0 = _Editor.SelectAll();
				if ((PSResult0.Status == PromptStatus.OK)&& (PSResult0.Value.Count>0))
				{
					using (Transaction trRestore = _Db.TransactionManager.StartTransaction()) 
			        {
			            ObjectId[] ids = PSResult0.Value.GetObjectIds();
						for (int i=0; i< ids.Length; i++)
			                {
			                   ObjectId _id = ids[i];
			                   Entity ent = (Entity)trRestore.GetObject(_id, OpenMode.ForWrite, false, true);
								if (ent.Visible== false)
			                   		ent.Visible = true;
			                   }                    
			                trRestore.Commit();
			       } 
				}		
		 }

	}
}
