/*
 * Places a part-number symbol chosen by name and can explode it afterwards. The user types a
 * symbol name, and the command continues only if the drawing holds both that block and its "-3"
 * companion. Attribute values read from the named block's definition are passed, with two slots
 * overwritten, to insertPn.insertPnGuts along with static flags set on insertPn. When exploding is
 * chosen, the returned reference is exploded into its owner space and then erased.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;

using Acad = Autodesk.AutoCAD.ApplicationServices.Application;
using DBError = Autodesk.AutoCAD.Runtime.Exception;

namespace prideRa
{
    public class Ppn
    {
        public static void ppnMethod()
        {
            // Resets shared static fields on insertPn so values left by an earlier run are not
            // carried into this one.
            insertPn.fPartNum = null;
            insertPn.fCatalogCode = null;
            PromptStringOptions pso = new PromptStringOptions("Enter Symbol name: ");
            // With spaces disallowed, pressing space ends the input, so the name is always a
            // single token.
            pso.AllowSpaces = false;
            PromptResult pr = Acad.DocumentManager.MdiActiveDocument.Editor.GetString(pso);
            if (pr.Status == PromptStatus.OK)
            {
                string name = pr.StringResult;
                // For example, the name "V12" gives the companion block name "V12-3".
                string pnBlockName = string.Format("{0}-3", name);
                string[] ppnAtts = new string[] { };
                // If either block is missing, the command ends without any message.
                if (blockTools.Methods.existBlock(name) && blockTools.Methods.existBlock(pnBlockName))
                {
                    Document doc = Acad.DocumentManager.MdiActiveDocument;
                    ObjectId btrId = blockTools.Methods.getBlockTableRecordId(name, doc.Database);
                    if (btrId != ObjectId.Null)
                    {
                        using (Transaction tr = doc.TransactionManager.StartTransaction())
                        {
                            BlockTableRecord btr = (BlockTableRecord)tr.GetObject(btrId, OpenMode.ForRead);
                            if (btr != null)
                                ppnAtts = psAcCommon.Methods.getAllPsAttributeValues(tr, btr);

                            tr.Commit();
                        }
                        bool explodeIt = false;
                        PromptKeywordOptions pko = new PromptKeywordOptions("Explode [Y/N]: ");
                        pko.Keywords.Add("Yes");
                        pko.Keywords.Add("No");
                        pko.AllowNone = true;
                        PromptResult pkr = Acad.DocumentManager.MdiActiveDocument.Editor.GetKeywords(pko);
                        // Pressing Enter returns None and counts as Yes, so exploding is the
                        // default. Esc gives Cancel with no keyword, so it counts as No.
                        if (pkr.Status == PromptStatus.None || pkr.StringResult == "Yes")
                            explodeIt = true;
                        else
                            explodeIt = false;

                        if (ppnAtts.Count() > 0)
                        {
                            // Slots 2 and 3 are replaced with the symbol name and its "-3"
                            // companion before the values are handed over.
                            ppnAtts[2] = name;
                            ppnAtts[3] = pnBlockName;
                            // An exploded placement is placed once, so its reference comes back to be exploded.
                            insertPn.repeat = !explodeIt;
                            insertPn.skipInserting = false;
                            insertPn.skipRotating = false;
                            // The block passed in is the name prefixed with "pb_", for example
                            // "pb_V12".
                            ObjectId blkRefId = insertPn.insertPnGuts("2D3D", string.Format("pb_{0}",name),null, ppnAtts, false);

                            if (explodeIt)
                            {
                                using (Transaction tr = doc.TransactionManager.StartTransaction())
                                {
                                    // Any error while exploding is swallowed, and the transaction
                                    // is still committed.
                                    try
                                    {
                                        BlockReference blkRef = (BlockReference)tr.GetObject(blkRefId, OpenMode.ForRead);
                                        if (blkRef != null)
                                        {
                                            // The exploded pieces are added to the reference's
                                            // owning space. The reference is then reopened for
                                            // write and erased, so only the pieces remain.
                                            blkRef.ExplodeToOwnerSpace();
                                            blkRef.UpgradeOpen();
                                            blkRef.Erase();
                                        }
                                    }
                                    catch { }
                                    tr.Commit();
                                }
                            }
                        }
                    }
                }
            }
        }    }
}
