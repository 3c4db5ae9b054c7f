/*
 * Replaces chosen project-symbol block references in the active drawing with new placements that
 * carry over the old part number, catalog code, options, position, rotation and five tags. It
 * first checks that the drawing has any project-symbol inserts, then asks the user to pick the
 * ones to upgrade. Each pick's symbol data is copied into insertPn's static fields before
 * insertPnMethod is called, and the old reference is erased only when that call leaves a non-null
 * brPnId. All erasures share one transaction, committed after the loop.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using psAcCommon;
using psCommon;

namespace prideRa
{
    internal class PsUpgradeDwg
    {
        /// <summary>
        /// Read from the registry once, when the class is first used, so a later change to the
        /// setting has no effect until the class is loaded again.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        public static void psUpgradeDwgMethod()
        {
            ObjectIdCollection ssAll;
            //select all ps inserts
            if (dev)
            {
                ssAll = psAcCommon.Selection.ssGetPsInsertsOrAll("Select ProjectSymbols to upgrade: ");
            }
            else
            {
                ssAll = psAcCommon.Selection.ssGetAllPsInserts();
            }
            // ssAll only decides whether the upgrade prompt appears at all; the references
            // actually processed come from the second selection.
            if (ssAll != null && ssAll.Count > 0)
            {
                ObjectIdCollection ssOld = psAcCommon.Selection.ssGetPsInserts("Select ProjectSymbols to upgrade: ");
                if (ssOld.Count > 0)
                {
                    Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                    // Erasures go through this single transaction and become permanent only at the
                    // Commit after the loop.
                    using (Transaction t =  doc.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId idOld in ssOld)
                        {
                            // oPs starts as a default instance rather than null, so when br is not
                            // a project symbol, the valid.str check on part number and catalog
                            // code is what decides whether anything is placed.
                            psSymbol oPs = new psSymbol();
                            // Any exception for one reference is swallowed, so the loop moves on
                            // to the next selection.
                            try
                            {
                                BlockReference br = (BlockReference)t.GetObject(idOld, OpenMode.ForRead);
                                if (br != null)
                                    if (psAcCommon.Methods.isThisAProjectSymbol(br.Id))
                                        oPs = getPsSymbolMethods.getPsSymbol(br.Id, null, false);
                                if (oPs != null)
                                    if (!br.ObjectId.IsNull)
                                    {

                                        //place symbols
                                        insertPn.crossRefValues = null;
                                        insertPn.fPartNum = oPs.partNumber;
                                        insertPn.fCatalogCode = oPs.catalogCode;
                                        insertPn.fOptions = oPs.options;
                                        insertPn.rotationBasePoint = oPs.position;
                                        insertPn.rotationAngle = oPs.rotation;
                                        insertPn.t1 = oPs.tag1;
                                        insertPn.t2 = oPs.tag2;
                                        insertPn.t3 = oPs.tag3;
                                        insertPn.t4 = oPs.tag4;
                                        insertPn.t5 = oPs.tag5;
                                        if (Common.valid.str(insertPn.fPartNum) && 
                                            Common.valid.str(insertPn.fCatalogCode))
                                        {
                                            insertPn.repeat = false;
                                            insertPn.skipInserting = true;
                                            insertPn.skipRotating = true;
                                            insertPn.insertPnMethod(idOld, ssOld, false);
                                            insertPn.t1 = insertPn.t2 = insertPn.t3 = insertPn.t4 = insertPn.t5 = null; // not carried into later placements
                                            // A null brPnId means no new reference was produced,
                                            // and the original is then left untouched.
                                            if (!insertPn.brPnId.IsNull)
                                            {
                                                // br was opened ForRead, and Erase needs write
                                                // access.
                                                br.UpgradeOpen();
                                                br.Erase();
                                            }
                                        }
                                    }
                            }
                            catch { }
                        }
                        t.Commit();
                    }
                }
            }
        }
    }
}
