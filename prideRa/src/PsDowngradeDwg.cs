/*
 * Replaces project-symbol block inserts in the active drawing with plain 2D block references. In
 * debug mode the user picks the symbols; otherwise every symbol insert is taken. All work runs in
 * one transaction. For each symbol, a reference to its 2D block is placed at the same position and
 * rotation in the original's own space and its attributes are filled. The original is then erased.
 * A symbol that fails is left as it was, and its partly built replacement is removed.
 */
using Autodesk.AutoCAD.Runtime;
using System.Xml.Serialization;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;
using ACAD = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.ApplicationServices;

namespace prideRa
{
  class PsDowngradeDwg
  {
    /// <summary>
    /// Read once, when the class is first used, from the registry debug-message setting; it only
    /// decides how symbols are gathered.
    /// </summary>
    public static bool dev = psCommon.registry.pmDebugMessagesValueGet();

    public static void psDowngradeDwgMethod()
    {
      ObjectIdCollection acObjIdColl = dev ? 
                                       psAcCommon.Selection.ssGetPsInsertsOrAll("Select ProjectSymbols to downgrade: ") : //dev = with selection
                                       psAcCommon.Selection.ssGetAllPsInserts();

      // With an empty collection no transaction is started and the drawing is untouched.
      if (acObjIdColl.Count > 0)
      {
        Document acDoc = Application.DocumentManager.MdiActiveDocument;
        Database acCurDb = acDoc.Database;

        using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
        {
          BlockTable acBlkTbl;
          acBlkTbl = (BlockTable)acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForWrite);

          //Open the current space block table record for write
          BlockTableRecord acBlkTblRec;
          acBlkTblRec = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);

          // The 2D layer is set up once before the loop. Each symbol still checks that the layer
          // exists, so if creation failed the new reference keeps its default layer.
          psAcCommon.Layers.createPs2dLayer();
          string newLayerName = psAcCommon.Layers.ps2dLayerName;

          foreach (ObjectId myProjSymbolId in acObjIdColl)
          {
            psAcCommon.psSymbol acPsSymbol = new psAcCommon.psSymbol();
            BlockReference acBlkRef2 = null;

            try
            {
              BlockReference acBlkRef = (BlockReference)acTrans.GetObject(myProjSymbolId, OpenMode.ForRead);
              if (acBlkRef != null && psAcCommon.Methods.isThisAProjectSymbol(acBlkRef.Id)) acPsSymbol = psAcCommon.getPsSymbolMethods.getPsSymbol(acBlkRef.Id, null, false);

              if (acPsSymbol != null && !acBlkRef.ObjectId.IsNull)
              {
                // The block table indexer throws when no block of that name is defined; the catch
                // below then leaves this symbol unchanged.
                BlockTableRecord acBlkTblRec2 = (BlockTableRecord)acTrans.GetObject(acBlkTbl[acPsSymbol.symbol2d], OpenMode.ForRead);
                acBlkRef2 = new BlockReference(acPsSymbol.position, acBlkTblRec2.ObjectId);
                acBlkRef2.Rotation = acPsSymbol.rotation;

                if (layerTools.Methods.existLayer(newLayerName))
                  acBlkRef2.Layer = newLayerName;

                // Append (to the original's space) and register before the attributes are added and filled.
                ((BlockTableRecord)acTrans.GetObject(acBlkRef.OwnerId, OpenMode.ForWrite)).AppendEntity(acBlkRef2);
                acTrans.AddNewlyCreatedDBObject(acBlkRef2, true);
                acBlkRef2.UpgradeOpen();
                // This runs before setAttributeValues, which writes the symbol's data into the new
                // reference's attributes.
                Methods.getDictionaryAttributeInformation(acTrans, acBlkTblRec2, acBlkRef2);
                psAcCommon.Methods.setAttributeValues(acTrans, acBlkRef2, acPsSymbol);

                // The original is erased only after its replacement is fully built, so an
                // exception earlier never loses the symbol.
                acBlkRef.UpgradeOpen();
                acBlkRef.Erase();
              }
            }
            catch
            {
              // A replacement already added for this symbol is removed so the original stays alone.
              if (acBlkRef2 != null && !acBlkRef2.ObjectId.IsNull && !acBlkRef2.IsErased)
              {
                if (!acBlkRef2.IsWriteEnabled) acBlkRef2.UpgradeOpen();
                acBlkRef2.Erase();
              }
            }
          }

          // The catch keeps the loop running, so this single commit keeps every symbol that was
          // converted successfully.
          acTrans.Commit();
        }
      }
    }
  }
}
