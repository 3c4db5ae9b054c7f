/*
 * Lets the user pick one project symbol and then places copies of it, one per pass, until an
 * insert returns no block. Each pass reads the source block, copies its part number, catalog code,
 * options, position and rotation into the insertPn settings, and calls insertPnMethod. It then
 * copies the source's attribute values onto the new block. Those insertPn settings must be filled
 * before each call.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;

using Common;
using psAcCommon;

namespace prideRa
{
    public class PsCopyRotate
    {
        public static void PsCopyRotateMethod()
        {
            SelectionSet acSSet = Selection.ssGetSinglePsInsert("Select ProjectSymbol to copy and rotate: ");
            if (acSSet == null) return;

            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            bool repeat = true;
            do
            {
                // Each pass gets its own transaction, so the new block's attributes are committed
                // before the next insert starts.
                using (Transaction myT = acDoc.TransactionManager.StartTransaction())
                {
                    psSymbol sourceSymbol = new psSymbol();
                    // The selection holds one insert, so index 0 is the source, reread on every
                    // pass.
                    var bRef = (BlockReference)myT.GetObject(acSSet.GetObjectIds()[0], OpenMode.ForRead);
                    if (bRef != null && psAcCommon.Methods.isThisAProjectSymbol(bRef.Id)) sourceSymbol = getPsSymbolMethods.getPsSymbol(bRef.Id, null, false);
                    if (sourceSymbol != null && !bRef.ObjectId.IsNull)
                    { // transfer symbol data
                      // PN data
                        insertPn.fPartNum = sourceSymbol.partNumber;
                        insertPn.fCatalogCode = sourceSymbol.catalogCode;
                        insertPn.fOptions = sourceSymbol.options;
                        // Rotation
                        insertPn.rotationBasePoint = sourceSymbol.position;
                        insertPn.rotationAngle = sourceSymbol.rotation;

                        if (valid.str(insertPn.fPartNum) && valid.str(insertPn.fCatalogCode))
                        {
                            // These flags are reset on every pass so values left in insertPn from
                            // an earlier use do not change this insert.
                            insertPn.repeat = false;
                            insertPn.skipInserting = false;
                            insertPn.skipRotating = false;
                            insertPn.hideBlock = false;
                            insertPn.crossRefValues = null;
                            ObjectId newProjectSymbol = insertPn.insertPnMethod(false);
                            // A null id from the insert ends the loop.
                            if (newProjectSymbol.IsNull) repeat = false;
                            else 
                            {
                                var newBref = (BlockReference)myT.GetObject(newProjectSymbol, OpenMode.ForRead);
                                if (newBref != null) psAcCommon.Methods.setAttributeValues(myT, newBref, sourceSymbol);
                            }
                        }
                        else repeat = false;
                    }
                    else repeat = false;
                    // Commit runs even when the loop is ending.
                    myT.Commit();
                }
            } while (repeat);
        }
    }
}
