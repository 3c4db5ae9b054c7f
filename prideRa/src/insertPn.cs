/*
 * Places a part-number symbol block in the active AutoCAD drawing and fills its attributes from a
 * catalog cross-reference lookup. Callers set the static inputs first (fPartNum, fCatalogCode,
 * fOptions, t1 to t5, and the skip, hide and repeat flags), then call one of the insertPnMethod
 * overloads. Those overloads read the placement option and enterprise code, look up crossRefValues
 * once, build a block name and hand off to insertPnGuts. insertPnGuts chooses the 2D, 3D or
 * combined definition, creates or updates it, and drags a reference into place with an insert jig
 * and a rotation jig. It then writes attribute values and loops while repeat is true.
 * SetStoredRotation and GetStoredRotation keep a rotation angle in the object's XData under the
 * PMPS_PN application name.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

using psSymbolMethods = psAcCommon.psSymbolMethods;

using Common;
using psCommon;
using aCommon;


namespace prideRa
{
    public class insertPn
    {

        #region Variable Declarations
        /// <summary>
        /// Read once, when the class is first used, so changing the registry debug setting later
        /// has no effect until the assembly is reloaded.
        /// </summary>
        static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        /// <summary>
        /// Symbols location, also read once at class load and passed on to makePnBlockDef when a
        /// definition has to be built.
        /// </summary>
        public static string psSyladsSymbols = psCommon.Methods.getPsSyladsSymbols();
        /// <summary>
        /// Input set by the caller before insertPnMethod. insertPnGuts later overwrites it with
        /// values[1] from the lookup.
        /// </summary>
        public static string fPartNum = "";
        /// <summary>
        /// Input set by the caller. insertPnGuts overwrites it with values[4] from the lookup.
        /// </summary>
        public static string fCatalogCode = "";
        /// <summary>
        /// Written into any attribute whose tag is in attDefsOptions, and only when it has content.
        /// </summary>
        public static string fOptions = "";
        /// <summary>
        /// When true, the insert jig is skipped and the reference is placed directly at
        /// rotationBasePoint.
        /// </summary>
        public static bool skipInserting = false;
        /// <summary>
        /// When true, the rotation jig is skipped, but the block is still rotated by rotationAngle
        /// minus the stored rotation.
        /// </summary>
        public static bool skipRotating = false;
        /// <summary>
        /// When true, each new reference is made invisible right after it is added.
        /// </summary>
        public static bool hideBlock = false;
        /// <summary>
        /// Keeps insertPnGuts inserting further references of the same block until the insert jig
        /// is cancelled. It starts as true, so a caller that wants a single insert must clear it.
        /// </summary>
        public static bool repeat = true;
        /// <summary>
        /// Id of the most recently inserted reference. Both insertPnMethod overloads reset it to
        /// null first, so any early exit returns ObjectId.Null.
        /// </summary>
        public static ObjectId brPnId = new ObjectId();
        /// <summary>
        /// Cached lookup result. It is only fetched when null or empty, so a caller must clear it
        /// before inserting a different part, or the old row is reused.
        /// </summary>
        public static string[] crossRefValues;
        /// <summary>
        /// t1 to t5 feed the attributes whose tags are in attDefsTag1 to attDefsTag5.
        /// </summary>
        public static string t1;
        public static string t2;
        public static string t3;
        public static string t4;
        public static string t5;
        /// <summary>
        /// Pivot for the final rotation and the placement point when skipInserting is set.
        /// </summary>
        public static Point3d rotationBasePoint;
        /// <summary>
        /// Target angle in radians. The block is turned by this value minus the angle stored in its
        /// XData.
        /// </summary>
        public static double rotationAngle;
        /// <summary>
        /// Refreshed from the registry on every insertPnMethod call, then passed down to
        /// insertPnGuts.
        /// </summary>
        public static string psPlacementOptionsValue;

        //REGAPP data
        const string kRegAppName = "PMPS_PN";
        /// <summary>
        /// DXF group code 1001 marks the registered application name that opens an XData group.
        /// </summary>
        const int kAppCode = 1001;
        /// <summary>
        /// DXF group code 1040 is an XData real number, used here for the stored rotation.
        /// </summary>
        const int kRotCode = 1040;
        #endregion

        #region Method Execution

        //PartNum InsertPq
        public static ObjectId insertPnMethod(ObjectId id, ObjectIdCollection ids, bool updateBlockDefinition)
        {

            // Full entry point: it does the lookup, highlights the reference `id` if it is in
            // `ids`, queues a zoom, and then inserts.
            brPnId = new ObjectId();

            //vvvvvvvvvvvvvvvvvvvv NEW 3D for Production vvvvvvvvvvvvvvvvvvvv
            psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();

            // The system-variable event is hooked only in the workspace or when the placement
            // option is the combined 2D/3D mode.
            if (aCommon.Methods.isWorkSpace() || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) { Methods.addSysVarAppEvent(); }
            //^^^^^^^^^^^^^^^^^^^^ NEW 3D for Production ^^^^^^^^^^^^^^^^^^^^

            string psEnterpriseCode = psCommon.Methods.getPsActiveEnterpriseCode();
            // Debug output only. It prints the symbols location and the enterprise code, or NULL
            // when either is missing.
            if (dev)
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nSyladsSymbols in PSSymbolsPointer.ini:\n\t");
                if (psSyladsSymbols != null) Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(psSyladsSymbols); else Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("NULL");
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\npsEnterpriseCode in PSPLACEA.ini:\n\t");
                if (psEnterpriseCode != null) Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(psEnterpriseCode); else Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("NULL");
            }


            // Nothing happens unless the enterprise code, part number and catalog code all have
            // content. Otherwise brPnId stays null and is returned.
            if (psEnterpriseCode.str() && fPartNum.str() && fCatalogCode.str())
            {
                if (dev)
                {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nfPartNum:\t");
                    if (fPartNum != null) Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(fPartNum); else Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("NULL");
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nfCatalogCode:\t");
                    if (fCatalogCode != null) Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(fCatalogCode); else Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("NULL");
                }

                // The lookup runs only when nothing is cached. A non-empty array left from an
                // earlier call skips it.
                if (crossRefValues == null || crossRefValues.Length == 0)
                {

                    // Picks the lookup wrapper that matches the OS bitness. Both take the same
                    // three keys and return the same string array.
                    if (Windows.Is64BitOperatingSystem)
                    {
                        crossRefValues = psCommon.LookupCrossRefVB64.CrossRef(psEnterpriseCode, fPartNum, fCatalogCode);
                    }
                    else
                    {
                        crossRefValues = psCommon.LookupCrossRefVB32.CrossRef(psEnterpriseCode, fPartNum, fCatalogCode);
                    }



                }


                // A null result means the lookup found nothing, and the method returns the null
                // id.
                if (crossRefValues != null)
                {
                    if (dev)
                    {
                        for (int i = 0; i < crossRefValues.Length; i++)
                            aCommon.Methods.pln(String.Format("\n{0}", crossRefValues[i].ToString()));
                    }


                    // This transaction only highlights the chosen reference. Nothing in the
                    // drawing is changed.
                    Document doc = Core.Application.DocumentManager.MdiActiveDocument;

                    using (Transaction trans = doc.TransactionManager.StartTransaction())
                    {
                        // Walks the collection until it reaches `id`, then highlights that
                        // reference and stops. Ids that are not block references fail the cast and
                        // are skipped by the empty catch.
                        foreach (ObjectId tempId in ids)
                        {
                            try
                            {
                                BlockReference ent = (BlockReference)trans.GetObject(tempId, OpenMode.ForRead);
                                if (ent != null)
                                {
                                    if (tempId == id)
                                    {
                                        ent.UpgradeOpen();
                                        ent.Highlight();
                                        break;
                                    }
                                }
                            }
                            catch
                            { }
                        }

                        // Queued to the command line rather than run at once, so the zoom is not
                        // applied before the insert below.
                        doc.SendStringToExecute("._zoom _all ", true, false, false);
                        trans.Commit();
                    }



                    // Both the 2D name (index 2) and the 3D name (index 3) must be present before
                    // any insert is tried, even for a single-mode placement option.
                    if (!String.IsNullOrEmpty(crossRefValues[2]) && !String.IsNullOrEmpty(crossRefValues[3]))
                    {
                        // The combined block name is built from the enterprise code, the catalog
                        // code (index 4) and the part number (index 1).
                        string blockName = psSymbolMethods.make2d3dBlockName(psEnterpriseCode, crossRefValues[4], crossRefValues[1]);
                        if (!String.IsNullOrEmpty(blockName))
                        {

                            brPnId = insertPnGuts(psPlacementOptionsValue, blockName, psEnterpriseCode, crossRefValues, updateBlockDefinition);

                        }
                    }

                }

            }
            return brPnId;
        }

        //PartNum InsertPq
        public static ObjectId insertPnMethod(bool updateBlockDefinition)
        {
            // Same lookup and insert as the overload above, but with no reference to highlight and
            // no zoom.
            brPnId = new ObjectId();

            //vvvvvvvvvvvvvvvvvvvv NEW 3D for Production vvvvvvvvvvvvvvvvvvvv
            psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();

            if (aCommon.Methods.isWorkSpace() || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) { Methods.addSysVarAppEvent(); }
            //^^^^^^^^^^^^^^^^^^^^ NEW 3D for Production ^^^^^^^^^^^^^^^^^^^^

            string psEnterpriseCode = psCommon.Methods.getPsActiveEnterpriseCode();
            if (dev)
            {
                Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nSyladsSymbols in PSSymbolsPointer.ini:\n\t");
                if (psSyladsSymbols != null) Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(psSyladsSymbols); else Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("NULL");
                Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\npsEnterpriseCode in PSPLACEA.ini:\n\t");
                if (psEnterpriseCode != null) Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(psEnterpriseCode); else Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("NULL");
            }

            // Same guard as the other overload: all three keys need content, or the null id is
            // returned.
            if (psEnterpriseCode.str() && fPartNum.str() && fCatalogCode.str())
            {
                if (dev)
                {
                    Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nfPartNum:\t");
                    if (fPartNum != null) Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(fPartNum); else Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("NULL");
                    Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nfCatalogCode:\t");
                    if (fCatalogCode != null) Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(fCatalogCode); else Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("NULL");
                }

                // Reuses a cached crossRefValues exactly as the other overload does.
                if (crossRefValues == null || crossRefValues.Length == 0)
                {

                    if (Windows.Is64BitOperatingSystem)
                    {
                        crossRefValues = psCommon.LookupCrossRefVB64.CrossRef(psEnterpriseCode, fPartNum, fCatalogCode);
                    }
                    else
                    {
                        crossRefValues = psCommon.LookupCrossRefVB32.CrossRef(psEnterpriseCode, fPartNum, fCatalogCode);
                    }
                }


                if (crossRefValues != null)
                {
                    if (dev)
                    {
                        for (int i = 0; i < crossRefValues.Length; i++)
                            aCommon.Methods.pln(String.Format("\n{0}", crossRefValues[i].ToString()));
                    }

                    // The 2D and 3D name columns must both be present before the block name is
                    // built and the insert is tried.
                    if (!String.IsNullOrEmpty(crossRefValues[2]) && !String.IsNullOrEmpty(crossRefValues[3]))
                    {
                        string blockName = psSymbolMethods.make2d3dBlockName(psEnterpriseCode, crossRefValues[4], crossRefValues[1]);
                        if (!String.IsNullOrEmpty(blockName)) brPnId = insertPnGuts(psPlacementOptionsValue, blockName, psEnterpriseCode, crossRefValues, updateBlockDefinition);
                    }
                }
            }

            return brPnId;
        }

        /// <summary>
        /// Makes sure the drawing's RegApp table has an entry for regAppName, which XData using
        /// that name requires. It uses its own transaction and commits even when the entry already
        /// existed.
        /// </summary>
        private static void AddRegAppTableRecord(string regAppName)
        {
            Document doc =
              Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            Transaction tr = doc.TransactionManager.StartTransaction();
            using (tr)
            {
                RegAppTable rat =
                  (RegAppTable)tr.GetObject(
                    db.RegAppTableId,
                    OpenMode.ForRead,
                    false
                  );
                // Upgrades the table to write only when the name is missing, so repeat calls do
                // not touch the table.
                if (!rat.Has(regAppName))
                {
                    rat.UpgradeOpen();
                    RegAppTableRecord ratr =
                      new RegAppTableRecord();
                    ratr.Name = regAppName;
                    rat.Add(ratr);
                    tr.AddNewlyCreatedDBObject(ratr, true);
                }
                tr.Commit();
            }
        }


        /// <summary>
        /// Adds a 1001/1040 pair (application name, then rotation) to the object's XData. The
        /// caller must have the object open for write. With no XData, the buffer holds just this
        /// pair. Otherwise the pair is appended after the existing entries, so the XData grows with
        /// each call.
        /// </summary>
        public static void SetStoredRotation(DBObject obj, double rotation)
        {
            // The application name has to be registered before it can appear in XData.
            AddRegAppTableRecord(kRegAppName);

            ResultBuffer rb = obj.XData;
            if (rb == null)
            {
                rb =
                  new ResultBuffer(
                    new TypedValue(
                      kAppCode,
                      kRegAppName
                    ),
                    new TypedValue(
                      kRotCode,
                      rotation
                    )
                  );
            }
            else
            {
                rb.Add(
                  new TypedValue(
                    kAppCode,
                    kRegAppName
                  )
                );
                rb.Add(
                  new TypedValue(
                    kRotCode,
                    rotation
                  )
                );
            }
            obj.XData = rb;
            // Only the local buffer is disposed, after it has been assigned back to the object.
            rb.Dispose();
        }

        /// <summary>
        /// Returns the real that directly follows a 1001 entry, or 0.0 when there is no XData or no
        /// such pair. Any 1001 entry counts, not only PMPS_PN, and the last match wins. Example:
        /// [1001 PMPS_PN, 1040 0.5] gives 0.5, while [1001 PMPS_PN, 1000 text] gives 0.0.
        /// </summary>
        public static double GetStoredRotation(DBObject obj)
        {
            double rot = 0.0;

            ResultBuffer rb = obj.XData;
            if (rb != null)
            {
                bool regAppMatch = false;
                foreach (TypedValue tv in rb)
                {
                    // Only the value right after an application-name entry is checked. The flag is
                    // then cleared whatever type that value has.
                    if (regAppMatch)
                    {
                        if (tv.TypeCode == kRotCode)
                            rot = (double)tv.Value;
                        regAppMatch = false;
                    }
                    if (tv.TypeCode == kAppCode)
                        regAppMatch = true;
                }
                rb.Dispose();
            }
            return rot;
        }



        //PartNum InsertPq
        public static ObjectId insertPnGuts(string psPlacementOptionsValue, string blockName, string psEnterpriseCode, string[] values, bool updateBlockDefinition)
        {
            // Core insert loop, working on one cross-reference row (`values`). It needs at least
            // 18 entries, because indices 0 to 17 are read below.
            Document doc = Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database curDb = doc.Database;


            // These overwrite the caller's inputs, so the attribute fill below uses the lookup's
            // part number and catalog code.
            fCatalogCode = values[4];
            fPartNum = values[1];



            BlockTable bt;
            BlockTableRecord btr;
            BlockReference br;


            if (dev)
            {
                for (int i = 0; i < values.Length; i++)
                    aCommon.Methods.pln(String.Format("\n{0}", values[i].ToString()));
            }




            string
                spmBlockName3d,
                lineNum,
                planNote,
                planNotePlus1,
                planNotePlus2,
                planNotePlus3,
                planNotePlus4,
                planNotePlus5,
                Qty,
                Descrip,
                conn1,
                conn2,
                conn3,
                conn4;


            //Get values from array

            string z = values[0];


            // Row layout: 1 is the part number, 2 the 2D block name, 3 the 3D block name, 4 the
            // catalog code, 6 to 11 the plan notes, 12 the quantity, 13 the description and 14 to
            // 17 the connections. Index 0 goes to makePnBlockDef as z.
            spmBlockName3d = values[3];
            lineNum = values[2];
            planNote = values[6];
            planNotePlus1 = values[7];
            planNotePlus2 = values[8];
            planNotePlus3 = values[9];
            planNotePlus4 = values[10];
            planNotePlus5 = values[11];
            Qty = values[12];
            Descrip = values[13];
            conn1 = values[14];
            conn2 = values[15];
            conn3 = values[16];
            conn4 = values[17];

            #region Assigned Attribute Enums into String Arrays
            // Each array lists the tag names that identify one kind of attribute. The fill loop at
            // the end picks the first array that contains a given tag.
            string[] attDefsPartNum = psAcCommon.Methods.attDefsPartNum,
                attDefsEnterpriseCode = psAcCommon.Methods.attDefsEnterpriseCode,
                attDefsCatalogCode = psAcCommon.Methods.attDefsCatalogCode,
                attDefsQty = psAcCommon.Methods.attDefsQty,
                attDefsOptions = psAcCommon.Methods.attDefsOptions,
                attDefsTag1 = psAcCommon.Methods.attDefsTag1,
                attDefsTag2 = psAcCommon.Methods.attDefsTag2,
                attDefsTag3 = psAcCommon.Methods.attDefsTag3,
                attDefsTag4 = psAcCommon.Methods.attDefsTag4,
                attDefsTag5 = psAcCommon.Methods.attDefsTag5,
                attDefsDescrip = psAcCommon.Methods.attDefsDescrip,
                attDefsIText = psAcCommon.Methods.attDefsIText,
                attDefsIText2 = psAcCommon.Methods.attDefsIText2,
                attDefsIText3 = psAcCommon.Methods.attDefsIText3,
                attDefsIText4 = psAcCommon.Methods.attDefsIText4,
                attDefsIText5 = psAcCommon.Methods.attDefsIText5,
                attDefsIText6 = psAcCommon.Methods.attDefsIText6,
                attDefsConn1 = psAcCommon.Methods.attDefsConn1,
                attDefsConn2 = psAcCommon.Methods.attDefsConn2,
                attDefsConn3 = psAcCommon.Methods.attDefsConn3,
                attDefsConn4 = psAcCommon.Methods.attDefsConn4;
            #endregion

            // In the combined mode, a missing name borrows the other one. For example, 2D "A" with
            // an empty 3D name makes both "A".
            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                if (spmBlockName3d == "") spmBlockName3d = lineNum;
                if (lineNum == "") lineNum = spmBlockName3d;
            }


            string spmBlockName3dUnique = null;
            // A 3D name is only used as-is when it already ends with "-3". For example, "VALVE-3"
            // is kept, while "VALVE" is passed to makeUniqueSymbol3d.
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                if (spmBlockName3d.str())
                {
                    if (spmBlockName3d.Substring(spmBlockName3d.Length - 2) != "-3")
                    {
                        spmBlockName3dUnique = psAcCommon.Methods.makeUniqueSymbol3d(spmBlockName3d);
                    }
                    else
                    {
                        spmBlockName3dUnique = spmBlockName3d;
                    }
                }

            }

            // 2D mode inserts the line-number block and drops the 3D name. 3D mode inserts the
            // unique 3D block and drops the line number. The combined mode keeps the name the
            // caller built.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
            {
                blockName = lineNum;
                spmBlockName3d = null;
            }
            else if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue))
            {
                blockName = spmBlockName3dUnique;
                lineNum = null;
            }


            // Because && binds tighter than ||, the 2D layer is thawed in 2D mode, or in combined
            // mode when the view is a plan view. The next line thaws the 3D layer in 3D mode, or
            // in combined mode outside plan view.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && aCommon.Methods.isPlanView()) { psAcCommon.Layers.thawPs2dLayer(); };
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && !aCommon.Methods.isPlanView()) { psAcCommon.Layers.thawPs3dLayer(); };






            // Each pass inserts one reference in its own transaction. The loop ends when repeat is
            // false, or through the early returns for a missing block or a cancelled insert jig.
            do
            {
                using (Transaction trans = doc.TransactionManager.StartTransaction())
                {
                    bt = (BlockTable)trans.GetObject(curDb.BlockTableId, OpenMode.ForRead);
                    // The new reference is appended to the current space (model or paper), so that
                    // record is opened for write.
                    btr = (BlockTableRecord)trans.GetObject(curDb.CurrentSpaceId, OpenMode.ForWrite);

                    // The definition is built when it is missing, or rebuilt when
                    // updateBlockDefinition is set, which means every pass of the loop when that
                    // flag is true.
                    if (!bt.Has(blockName) || updateBlockDefinition)
                    {
                        bt.UpgradeOpen();
                        makePnBlockDef.makePnBlockDefMethod(psPlacementOptionsValue, doc, curDb, trans, bt, z, psEnterpriseCode, psSyladsSymbols, lineNum, spmBlockName3d, spmBlockName3dUnique, blockName, updateBlockDefinition);

                        // If building failed, returning here disposes the transaction without a
                        // commit, so the definition work is discarded.
                        if (!bt.Has(blockName))
                        {
                            doc.Editor.WriteMessage("\nBlock not found.");
                            return ObjectId.Null;
                        }

                    }

                    #region get InsertPq block's Node Coordinate
                    BlockTableRecord btrLocal;
                    Vector3d[] nodeCoordinate = null;
                    // Node vectors guide the insert jig. 2D mode reads them from the line-number
                    // block. The combined mode also reads them from the 2D block when it exists.
                    // Otherwise the only node is the drawing's insertion base.
                    if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                    {
                        btrLocal = (BlockTableRecord)trans.GetObject(bt[lineNum], OpenMode.ForRead);
                        // btrLocal.Database is the current drawing, so this is the drawing's
                        // INSBASE, not a per-block value.
                        Vector3d nodeCoordinate0 = new Vector3d(btrLocal.Database.Insbase.X, btrLocal.Database.Insbase.Y, btrLocal.Database.Insbase.Z);
                        nodeCoordinate = blockTools.Methods.getBlockReferenceNodeVectors(btrLocal, trans, nodeCoordinate0);
                    }
                    else
                    {
                        btrLocal = (BlockTableRecord)trans.GetObject(bt[blockName], OpenMode.ForRead);
                        Vector3d nodeCoordinate0 = new Vector3d(btrLocal.Database.Insbase.X, btrLocal.Database.Insbase.Y, btrLocal.Database.Insbase.Z);

                        if (dev) ed.WriteMessage(String.Format("\n **** Start getting Nodes ****"));

                        if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && blockTools.Methods.existBlock(lineNum))
                        {
                            BlockTableRecord btrLocalLn = (BlockTableRecord)trans.GetObject(bt[lineNum], OpenMode.ForRead);
                            nodeCoordinate = blockTools.Methods.getBlockReferenceNodeVectors(btrLocalLn, trans, nodeCoordinate0);
                        }
                        else
                        {
                            nodeCoordinate = new Vector3d[1];
                            nodeCoordinate[0] = nodeCoordinate0;
                        }


                        if (dev) ed.WriteMessage(String.Format("\n **** End getting Nodes ****"));
                    }
                    #endregion

                    Point3d nodeCoordinatePoint3d = new Point3d();
                    // The reference is created at the origin first so that its extents can be
                    // measured before it is moved.
                    br = new BlockReference(nodeCoordinatePoint3d, btrLocal.ObjectId);

                    Extents3d ext = new Extents3d();
                    // If the extents cannot be computed, they stay default and the size check
                    // below decides whether to move the reference.
                    try
                    {
                        ext = br.GeometricExtents;
                    }
                    catch
                    { }

                    // These are the block's height and width as placed at the origin.
                    double compensatedVertical = Math.Abs(ext.MinPoint.Y - ext.MaxPoint.Y);
                    double compensatedHorizonal = Math.Abs(ext.MinPoint.X - ext.MaxPoint.X);
                    Point3d viewCenter = aCommon.Methods.getCurrentViewMin(ed);

                    // Moves the block to below and left of the view point by its own size. For
                    // example, a view point of (100,50) and a 10 by 4 block give a position of
                    // (90,46), with Z kept.
                    if (Common.valid.dbl(compensatedVertical) && Common.valid.dbl(compensatedHorizonal))
                    {
                        br.Position = new Point3d(viewCenter.X - compensatedHorizonal, viewCenter.Y - compensatedVertical, br.Position.Z);
                    }

                    btr.AppendEntity(br);

                    trans.AddNewlyCreatedDBObject(br, true);





                    brPnId = br.ObjectId;

                    // Hidden references stay in the drawing but are not shown. If the id is not an
                    // Entity, continue skips the rest of this pass, the transaction is disposed
                    // uncommitted, and repeat is checked again.
                    if (hideBlock)
                    {
                        var obj = trans.GetObject(brPnId, OpenMode.ForWrite) as Entity;
                        if (obj == null)
                        {
                            continue;
                        }
                        obj.Visible = false;
                    }






                    Dictionary<ObjectId, AttInfo> attInfo = null;
                    // Attribute positions and alignment, keyed by attribute reference id, are used
                    // both by the insert jig and by the direct placement branch below.
                    if (!br.ObjectId.IsNull)
                        attInfo = Methods.getDictionaryAttributeInformation(trans, btrLocal, br);


                    #region SKIP RUNNING AND INSERT JUST GRAB THE previously stored XDATA to get nodeCoordinate
                    //transform the attributes and node

                    if (!skipInserting)
                    {

                        #region CONTROL THE PROMPTS TO USER? COMMENTING OUT EFFECIVELY DISABLES CONTROL
                        // AUTOSNAP, ORTHOMODE and POLARMODE are adjusted only for the duration of
                        // the insert jig. ORTHOMODE and POLARMODE are also set to 0 directly when
                        // they are on.
                        using (var cache = new SysVarCache())
                        {
                            cache["AUTOSNAP"] = 0;
                            cache["ORTHOMODE"] = 0;
                            cache["POLARMODE"] = 0;
                            object value = Core.Application.GetSystemVariable("AUTOSNAP");
                            if (Convert.ToInt16(value) != 23) cache["AUTOSNAP"] = 23;

                            value = Core.Application.GetSystemVariable("ORTHOMODE");
                            if (Convert.ToInt16(value) != 0) Core.Application.SetSystemVariable("ORTHOMODE", 0);

                            value = Core.Application.GetSystemVariable("POLARMODE");
                            if (Convert.ToInt16(value) != 0) Core.Application.SetSystemVariable("POLARMODE", 0);
                        #endregion

                            if (dev) ed.WriteMessage(String.Format("\n **** Start Insert Jig 2D ****"));
                            BlockJig myjig = new BlockJig(trans, br, attInfo, nodeCoordinate);
                            // Cancelling erases the new reference and commits, so nothing stays in
                            // the drawing, then returns null and ends the repeat loop.
                            if ((myjig.Run() != PromptStatus.OK))
                            {
                                myjig.Cleanup();
                                br.Erase();
                                trans.Commit();
                                return ObjectId.Null;
                            }

                            myjig.Cleanup();
                            if (dev) ed.WriteMessage(String.Format("\n **** End Insert Jig 2D ****"));

                        }
                    }
                    else
                    {
                        // Without the jig, the attributes are moved by hand: each stored position
                        // and alignment point is carried through the block transform.
                        br.Position = rotationBasePoint;
                        if (br.AttributeCollection.Count != 0)
                        {
                            foreach (ObjectId objId in br.AttributeCollection)
                            {
                                AttributeReference attRef =
                                    trans.GetObject(objId, OpenMode.ForRead)
                                    as AttributeReference;

                                if (attRef != null)
                                {
                                    attRef.UpgradeOpen();
                                    AttInfo info = attInfo[attRef.ObjectId];
                                    attRef.Position =
                                     info.Position.TransformBy(br.BlockTransform);

                                    if (info.IsAligned)
                                        attRef.AlignmentPoint =
                                          info.Alignment.TransformBy(br.BlockTransform);

                                    // Multiline attributes need a refresh after their position
                                    // changes.
                                    if (attRef.IsMTextAttribute)
                                        attRef.UpdateMTextAttribute();
                                }
                            }
                        }
                    }
                    #endregion

                    #region manage the existing buildingconntor layers that may be off... turn them on so we can see them because we are now trying to insert 2d blocks
                    // Turns on any 2D or 3D layers that may be off, so the new block is visible.
                    Methods.managePs2dPs3dLayers();
                    #endregion


                    if (br != null && br != null)
                    {
                        #region jig to roate block if there is a rotation value stored in XData
                        if (dev) ed.WriteMessage(String.Format("\n **** Start Rotate Jig 2D ****"));
                        // Rotation happens in every pass. The jig shows the block turning about
                        // rotationBasePoint in the current UCS, starting from the angle stored in
                        // XData.
                        DBObject brObj = trans.GetObject(brPnId, OpenMode.ForRead);
                        Entity brEnt = brObj as Entity;
                        Point3d rotateJig1BasePoint = rotationBasePoint;
                        double rot = GetStoredRotation(brObj);
                        Matrix3d ucsPE = ed.CurrentUserCoordinateSystem;

                        if (brEnt != null)
                        {
                            if (!skipRotating)
                            {
                                RotateJig myjig = new RotateJig(brEnt, rotateJig1BasePoint, rot, ucsPE);
                                PromptResult rotateJig = ed.Drag(myjig);
                                myjig.Cleanup();
                                if (rotateJig.Status == PromptStatus.OK)
                                {
                                    // The entity the jig hands back is disposed once the drag
                                    // succeeds.
                                    myjig.GetEntity().Dispose();
                                }
                                if (dev) ed.WriteMessage(String.Format("\n **** End Rotate Jig 2D ****"));
                            }
                            // Rotates by the difference between the target angle and the stored
                            // angle, about the UCS Z axis. For example, a stored 0 and a target of
                            // π/2 turn the block 90 degrees.
                            Matrix3d mat = Matrix3d.Rotation(rotationAngle - rot, ucsPE.CoordinateSystem3d.Zaxis, rotateJig1BasePoint);
                            brEnt.UpgradeOpen();
                            brEnt.TransformBy(mat);

                            #endregion
                        }
                    }
                    #region Set the Attribute Values in the Symbols

                    // Each attribute takes the value for the first tag group that lists its tag. A
                    // value is written only when it has content, so empty lookup columns leave the
                    // definition's default text.
                    foreach (ObjectId objId in br.AttributeCollection)
                    {
                        AttributeReference aref = trans.GetObject(objId, OpenMode.ForWrite) as AttributeReference;
                        if (aref != null)
                        {
                            //Assigned Attribute Enums into String Arrays
                            if (attDefsPartNum.Contains(aref.Tag))
                            {
                                if (fPartNum.str()) aref.TextString = fPartNum;
                            }
                            else if (attDefsEnterpriseCode.Contains(aref.Tag))
                            {
                                if (psEnterpriseCode.str()) aref.TextString = psEnterpriseCode;
                            }
                            else if (attDefsCatalogCode.Contains(aref.Tag))
                            {
                                if (fCatalogCode.str()) aref.TextString = fCatalogCode;
                            }
                            else if (attDefsQty.Contains(aref.Tag))
                            {
                                if (Qty.str()) aref.TextString = Qty;
                            }
                            else if (attDefsOptions.Contains(aref.Tag))
                            {
                                if (fOptions.str()) aref.TextString = fOptions;
                            }
                            else if (attDefsDescrip.Contains(aref.Tag))
                            {
                                if (Descrip.str()) aref.TextString = Descrip;
                            }
                            else if (attDefsIText.Contains(aref.Tag))
                            {
                                if (planNote.str())
                                {
                                    aref.TextString = planNote;
                                }
                            }
                            else if (attDefsIText2.Contains(aref.Tag))
                            {
                                if (planNotePlus1.str()) aref.TextString = planNotePlus1;
                            }
                            else if (attDefsIText3.Contains(aref.Tag))
                            {
                                if (planNotePlus2.str()) aref.TextString = planNotePlus2;
                            }
                            else if (attDefsIText4.Contains(aref.Tag))
                            {
                                if (planNotePlus3.str()) aref.TextString = planNotePlus3;
                            }
                            else if (attDefsIText5.Contains(aref.Tag))
                            {
                                if (planNotePlus4.str()) aref.TextString = planNotePlus4;
                            }
                            else if (attDefsIText6.Contains(aref.Tag))
                            {
                                if (planNotePlus5.str()) aref.TextString = planNotePlus5;
                            }
                            else if (attDefsConn1.Contains(aref.Tag))
                            {
                                if (conn1.str()) aref.TextString = conn1;
                            }
                            else if (attDefsConn2.Contains(aref.Tag))
                            {
                                if (conn2.str()) aref.TextString = conn2;
                            }
                            else if (attDefsConn3.Contains(aref.Tag))
                            {
                                if (conn3.str()) aref.TextString = conn3;
                            }
                            else if (attDefsConn4.Contains(aref.Tag))
                            {
                                if (conn4.str()) aref.TextString = conn4;
                            }
                            else if (attDefsTag1.Contains(aref.Tag))
                            {
                                if (t1.str()) aref.TextString = t1;
                            }
                            else if (attDefsTag2.Contains(aref.Tag))
                            {
                                if (t2.str()) aref.TextString = t2;
                            }
                            else if (attDefsTag3.Contains(aref.Tag))
                            {
                                if (t3.str()) aref.TextString = t3;
                            }
                            else if (attDefsTag4.Contains(aref.Tag))
                            {
                                if (t4.str()) aref.TextString = t4;
                            }
                            else if (attDefsTag5.Contains(aref.Tag))
                            {
                                if (t5.str()) aref.TextString = t5;
                            }
                        }
                    }
                    #endregion

                    // The commit keeps the reference, its rotation and its attribute text
                    // together.
                    trans.Commit();
                }

                // The layers are managed again after the commit, before the next pass or the
                // return.
                Methods.managePs2dPs3dLayers();
            }
            while (repeat);

            // Returns the reference from the last completed pass.
            return br.Id;
        }

        #endregion




    }


}
