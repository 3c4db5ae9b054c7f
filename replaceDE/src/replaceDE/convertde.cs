using System;
using System.Collections;
using System.Text;
using Microsoft.VisualBasic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using OpenMode = Autodesk.AutoCAD.DatabaseServices.OpenMode;
// This line is not mandatory, but improves loading performances
[assembly: CommandClass(typeof(replaceDE.replaceDE.ConvertDE))]
namespace replaceDE.replaceDE
{
	// This class is instantiated by AutoCAD for each document when
	// a command is called by the user the first time in the context
	// of a given document. In other words, non static data in this class
	// is implicitly per-document!
	public class ConvertDE
	{
		Point3d insertionpoint;
		string typename;
		string insertblockname;
		string blockwidth;
		string blockHH;
		double blockrot;
		Scale3d blockscale;
		int issues;
		int insertcount;
		bool wasinsertgood;
		ArrayList SIFfile;
		string typenamefound;
		public ConvertDE()
		{
			// Per-document state: insertcount is reset by each convertde run, while issues and
			// SIFfile carry over between runs.
			issues = 0;
			insertcount = 0;
			SIFfile = new ArrayList();
		}
		[CommandMethod("convertde")]
		public void convertde()
		{
			insertcount = 0;
			MsgBoxResult runornot = Interaction.MsgBox("Would you like to convert Design Express Panel Types to LanleVel?", MsgBoxStyle.YesNo, null);
			if (runornot == MsgBoxResult.No)
			{
				return;
			}
			AddLayer();
			findblocks();
			Interaction.MsgBox("Convertion Complete. " + insertcount + " panel types where converted. All Design Express Panel types where place on a frozen layer named 'Converted from Design Express'.", MsgBoxStyle.Information, null);
		}
		public void findblocks()
		{
			ArrayList BlockNameList = this.GetTopLevelBlocks();
			Database db = Application.DocumentManager.MdiActiveDocument.Database;
			Transaction tr = db.TransactionManager.StartTransaction();
			foreach (string BlockName in BlockNameList)
			{
				ObjectIdCollection ObjIDSCol;
				ObjectId CurrentItem = default(ObjectId);
				ObjIDSCol = this.PopulateOIDCs(BlockName);
				try
				{
					foreach (ObjectId CurrentItem_loopVariable in ObjIDSCol)
					{
						CurrentItem = CurrentItem_loopVariable;
						BlockReference BR = (BlockReference) CurrentItem.GetObject(OpenMode.ForWrite);
						// Originals already moved to the frozen layer are skipped, so running the
						// command again does not insert a second copy over them.
						if (! String.Equals(BR.Layer, "Converted from Design Express"))
						{
							blockwidth = null;
							Microsoft.VisualBasic.Collection CAtts = this.GetBlockAtts(CurrentItem);
							foreach (ArrayList Att in CAtts)
							{
								if (object.Equals(Att[0], "M1"))
								{
									// M1 is read as two characters of height on the left and two
									// of width on the right; for M1 "4830" the width is "30" and
									// the height "48".
									blockwidth = Microsoft.VisualBasic.Strings.Right(Convert.ToString(Att[1]), 2);
									blockHH = Microsoft.VisualBasic.Strings.Left(Convert.ToString(Att[1]), 2);
								}
								if (object.Equals(Att[0], "PANELTYPE"))
								{
									// Stops reading this block's attributes at PANELTYPE, so any
									// TYPE attribute after it is never converted; blocks that
									// already carry PANELTYPE are treated as new-style.
									break;
								}
								if (object.Equals(Att[0], "TYPE"))
								{
									typename = Convert.ToString(Att[1]);
									// The new block name is the last two characters of M1 followed
									// by TYPE, so M1 must come before TYPE in the attribute order;
									// without it blockwidth is null and the error is counted below.
									insertblockname = blockwidth.ToString() + typename.ToString();
									insertionpoint = BR.Position;
									blockrot = BR.Rotation;
									blockscale = BR.ScaleFactors;
									// Reset before each insert because InsertBlock only ever sets
									// this flag to true and never back to false.
									wasinsertgood = false;
									this.InsertBlock(insertionpoint, insertblockname, blockscale);
									// The original is moved only when InsertBlock found the named
									// block and inserted it; if no block of that name exists the
									// original stays on its layer and is not counted.
									if (wasinsertgood)
									{
										try
										{
											BR.Layer = "Converted from Design Express";
										}
										catch (Autodesk.AutoCAD.Runtime.Exception ex)
										{
											Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly, null);
										}
									}
								}
							}
						}
					}
				}
				catch (System.Exception)
				{
					// An error anywhere in one block name's references (a runtime error, or M1
					// missing before TYPE) abandons the rest of that name's references and moves on
					// to the next name, and the transaction is still committed; the count is never
					// shown.
					issues = issues + 1;
				}
			}
			tr.Commit();
			db.TransactionManager.Dispose();
		}
		public object findblockintable(object BlockName)
		{
			Document doc = Application.DocumentManager.MdiActiveDocument;
			bool blockexists = false;
			Transaction trans = doc.TransactionManager.StartTransaction();
			//Get the block table
			BlockTable BTable = (BlockTable) (doc.Database.BlockTableId.GetObject(OpenMode.ForRead));
			//Get the block table record
			BlockTableRecord BlockTableRec = (BlockTableRecord) BTable[BlockTableRecord.ModelSpace].GetObject(OpenMode.ForRead);
			// Check for the BlockTableRecord
			if (BTable.Has(Convert.ToString(BlockName)))
			{
				trans.Commit();
				trans.Dispose();
				doc.TransactionManager.Dispose();
				return blockexists;
			}
			trans.Dispose();
			doc.TransactionManager.Dispose();
			return !blockexists;
		}
		public object InsertBlock(Point3d InsPt, string BlockName, Scale3d Scale)
		{
			Document doc = Application.DocumentManager.MdiActiveDocument;
			Transaction trans = doc.TransactionManager.StartTransaction();

			//Get the block table
			BlockTable BTable = (BlockTable) doc.Database.BlockTableId.GetObject(OpenMode.ForRead);

			//Get the block table record
			BlockTableRecord BlockTableRec = (BlockTableRecord) BTable[BlockTableRecord.ModelSpace].GetObject(OpenMode.ForWrite);

			try
			{
				// Check for the BlockTableRecord. Found, Insert it
				if (BTable.Has(BlockName))
				{
					BlockTableRecord inBT = (BlockTableRecord) BTable[BlockName].GetObject(OpenMode.ForRead);
					BlockReference BR = new BlockReference(InsPt, BTable[BlockName]);
					BR.ScaleFactors = Scale;
					// Rotation comes from the field set by findblocks, not from a parameter, so
					// findblocks must set blockrot before calling this.
					BR.Rotation = blockrot;
					//attach block
					BlockTableRec.AppendEntity(BR);

					trans.AddNewlyCreatedDBObject(BR, true);

					//add attributes to the block
					AttributeCollection AttCol = BR.AttributeCollection;
					foreach (ObjectId objectID in inBT)
					{
						Autodesk.AutoCAD.DatabaseServices.Entity entity = (Autodesk.AutoCAD.DatabaseServices.Entity) objectID.GetObject(OpenMode.ForWrite);
						if (entity is AttributeDefinition)
						{
							AttributeDefinition AttDef = (AttributeDefinition)entity;
							AttributeReference AttRef = new AttributeReference();

							//look into the attribute and replicate it into the attribute ref
							AttRef.SetAttributeFromBlock(AttDef, BR.BlockTransform);
							AttCol.AppendAttribute(AttRef);
							trans.AddNewlyCreatedDBObject(AttRef, true);
						}
					}

					trans.Commit();
					trans.Dispose();
					doc.TransactionManager.Dispose();
					// Counted only after the commit, so the total shown by convertde covers
					// successful inserts alone.
					insertcount = insertcount + 1;
					wasinsertgood = true;
					return BR.ObjectId;
				}
			}
			catch (Autodesk.AutoCAD.Runtime.Exception ex)
			{
				Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly, null);
			}
			trans.Dispose();
			doc.TransactionManager.Dispose();
			return null;
		}
		public ArrayList GetTopLevelBlocks()
		{
			Database db = Application.DocumentManager.MdiActiveDocument.Database;
			Transaction trans = db.TransactionManager.StartTransaction();

			ArrayList returnblocks = new ArrayList();

			BlockTable BT = (BlockTable) db.BlockTableId.GetObject(OpenMode.ForRead);
			foreach (ObjectId objectID in BT)
			{
				BlockTableRecord currBtr = (BlockTableRecord) objectID.GetObject(OpenMode.ForRead);
				// Layouts and anonymous records are left out here; references to anonymous
				// dynamic-block copies are collected under their parent name by PopulateOIDCs.
				if (! currBtr.IsLayout)
				{
					if (! currBtr.IsAnonymous)
					{
						returnblocks.Add(currBtr.Name);
					}
				}
			}

			trans.Dispose();
			db.TransactionManager.Dispose();
			return returnblocks;

		}
		public ObjectIdCollection PopulateOIDCs(string BlockName)
		{
			Database db = Application.DocumentManager.MdiActiveDocument.Database;
			Transaction trans = db.TransactionManager.StartTransaction();

			Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection returnoids = new Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection();
			BlockTable BT = (BlockTable) db.BlockTableId.GetObject(OpenMode.ForRead);
			BlockTableRecord currBtr = (BlockTableRecord) BT[BlockName].GetObject(OpenMode.ForRead);

			// Direct references only; nested references are excluded by the second argument.
			Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection CurrentOIDS = currBtr.GetBlockReferenceIds(true, false);
			for (long numoids = 1; numoids <= CurrentOIDS.Count; numoids++)
			{
				returnoids.Add(CurrentOIDS[checked((int)(numoids - 1))]);
			}

			// this 'double' looks in the instances of the 'anonymous' blocks to find
			// the block name that the user is looking for if they are using
			// dynamic blocks or annotative blocks.

			foreach (ObjectId objectID in BT)
			{
				currBtr = (BlockTableRecord) objectID.GetObject(OpenMode.ForRead);
				if (! currBtr.IsLayout)
				{
					if (currBtr.IsAnonymous)
					{
						CurrentOIDS = currBtr.GetBlockReferenceIds(true, false);
						if (CurrentOIDS.Count > 0)
						{
							BlockReference BR;
							BlockTableRecord BTR;
							BR = (BlockReference) CurrentOIDS[0].GetObject(OpenMode.ForRead);
							BTR = (BlockTableRecord) BR.DynamicBlockTableRecord.GetObject(OpenMode.ForRead);
							if (BTR.Name.CompareTo(BlockName) == 0)
							{
								for (long numoids = 1; numoids <= CurrentOIDS.Count; numoids++)
								{
									returnoids.Add(CurrentOIDS[checked((int)(numoids - 1))]);
								}
							}
						}
					}
				}
			}

			trans.Dispose();
			db.TransactionManager.Dispose();
			return returnoids;

		}
		public Microsoft.VisualBasic.Collection GetBlockAtts(ObjectId BlockID)
		{
			Microsoft.VisualBasic.Collection AttCol = new Microsoft.VisualBasic.Collection();
			Database db = Application.DocumentManager.MdiActiveDocument.Database;
			Transaction trans = db.TransactionManager.StartTransaction();

			BlockReference BRec = (BlockReference) BlockID.GetObject(OpenMode.ForRead);
			AttributeCollection ACol = BRec.AttributeCollection;
			for (long i = 1; i <= ACol.Count; i++)
			{
				ArrayList TempAtts = new ArrayList();
				AttributeReference Att = (AttributeReference) ACol[checked((int)(i - 1))].GetObject(OpenMode.ForRead);
				TempAtts.Add(Att.Tag);
				TempAtts.Add(Att.TextString);
				TempAtts.Add(Att.Handle.ToString());
				AttCol.Add(TempAtts);
			}

			trans.Dispose();
			db.TransactionManager.Dispose();
			return AttCol;
		}
		public Microsoft.VisualBasic.Collection GetBlockProps(ObjectId BlockID)
		{
			Microsoft.VisualBasic.Collection DynPropCol = new Microsoft.VisualBasic.Collection();
			Database db = Application.DocumentManager.MdiActiveDocument.Database;
			Transaction trans = db.TransactionManager.StartTransaction();

			BlockReference BRec = (BlockReference) BlockID.GetObject(OpenMode.ForRead);
			DynamicBlockReferencePropertyCollection DynPropColl = BRec.DynamicBlockReferencePropertyCollection;
			for (long i = 1; i <= DynPropColl.Count; i++)
			{
				DynamicBlockReferenceProperty DynProp = DynPropColl[checked((int)(i - 1))];
				ArrayList TempProps = new ArrayList();
				TempProps.Add(DynProp.PropertyName);
				TempProps.Add(DynProp.Value.ToString());
				TempProps.Add(DynProp.UnitsType.ToString());
				DynPropCol.Add(TempProps);
			}

			trans.Dispose();
			db.TransactionManager.Dispose();
			return DynPropCol;
		}
		public void AddLayer()
		{
			Document doc = Application.DocumentManager.MdiActiveDocument;
			Database db = doc.Database;
			Transaction trans = doc.TransactionManager.StartTransaction();
			LayerTableRecord LRec = new LayerTableRecord();
			try
			{
				LayerTable LTable = (LayerTable) db.LayerTableId.GetObject(OpenMode.ForWrite);

				//create a layer
				LRec.Name = "Converted from Design Express";
				// When the layer already exists nothing is committed, so its current frozen state
				// and colour are left as the user set them.
				if (LTable.Has("Converted from Design Express"))
				{
					//Don't add it
				}
				else
				{
					//Set the color to Red
					LRec.Color = Color.FromRgb(255, 0, 0);
					LRec.LineWeight = LineWeight.LineWeight050;

					//Make the layer On, Frozen and Unlocked
					LRec.IsOff = false;
					// Frozen so the originals moved here stay hidden while remaining in the
					// drawing.
					LRec.IsFrozen = true;
					LRec.IsLocked = false;

					//Make sure the layer is not plottable
					LRec.IsPlottable = false;

					//This layer will become available only persistently in the file.
					//The Add operation puts it into the Layer Table and adds it to
					//the database.  The AddNewly operation puts it on the Transaction,
					//so that it's recorded as having just been added.
					LTable.Add(LRec);
					LRec.Description = "Converted from Design Express";
					// The new record has to be registered with the transaction after it is added
					// to the table, or it is not kept when the transaction commits.
					trans.AddNewlyCreatedDBObject(LRec, true);
					trans.Commit();
				}
			}
			catch (Autodesk.AutoCAD.Runtime.Exception ex)
			{
				Interaction.MsgBox(ex.Message, MsgBoxStyle.OkOnly, null);
			}
			trans.Dispose();
			db.TransactionManager.Dispose();
		}

		[CommandMethod("listtypes")]
		public void SelectBlock()
		{
			Editor oEditor = Application.DocumentManager.MdiActiveDocument.Editor;
			PromptSelectionResult ThePromptSelectionResult;
			PromptSelectionOptions ThePromptSelectionOptions;
			// The filter limits the selection to block references, so the cast to BlockReference
			// below holds for every selected id.
			TypedValue[] FilterList = new TypedValue[1] {
			new TypedValue((int) DxfCode.Start, "insert")
		};
			SelectionFilter ss1Filter = new SelectionFilter(FilterList);
			ThePromptSelectionOptions = new PromptSelectionOptions();
			ThePromptSelectionOptions.MessageForAdding = "Select Blocks:";
			// Duplicates are harmless here because the type list keeps each name only once.
			ThePromptSelectionOptions.AllowDuplicates = true;
			ThePromptSelectionResult = oEditor.GetSelection(ThePromptSelectionOptions, ss1Filter);
			if (ThePromptSelectionResult.Status != PromptStatus.OK)
			{
				return;
			}
			SelectionSet SS = ThePromptSelectionResult.Value;
			ObjectId[] ObjIds = SS.GetObjectIds();
			Database db2 = Application.DocumentManager.MdiActiveDocument.Database;
			Transaction trans = db2.TransactionManager.StartTransaction();
			try
			{
				foreach (ObjectId objID in ObjIds)
				{
					BlockReference BR = (BlockReference) trans.GetObject(objID, OpenMode.ForRead);
					AttributeCollection ACol = BR.AttributeCollection;
					typenamefound = null;
					foreach (ObjectId CurrentItem in ACol)
					{
						AttributeReference Att = (AttributeReference) trans.GetObject(CurrentItem, OpenMode.ForRead);
						switch (Att.Tag)
						{
							case "TYPE":
								typenamefound = Att.TextString;
								break;
						}
					}
					// A selected block without a TYPE attribute adds nothing.
					if (typenamefound != null && !SIFfile.Contains(typenamefound))
					{
						SIFfile.Add(typenamefound);
					}
				}
			}
			finally
			{
				trans.Dispose();
			}

			// Types accumulate in SIFfile across runs in the same document, so the list also shows
			// types found by earlier listtypes calls.
			SIFfile.Sort();
			var sb = new System.Text.StringBuilder();
			sb.Append("Panel Types Found\n");
			for (int j = 0; j < SIFfile.Count; j++)
				sb.Append(Convert.ToString(SIFfile[j]) + "\n");
			
			String finalresults = sb.ToString();
			
			Interaction.MsgBox(finalresults, MsgBoxStyle.Information, "Panel Types Found");

		}
	}
}
