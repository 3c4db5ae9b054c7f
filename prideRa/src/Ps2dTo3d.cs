/*
 * Builds 3D wall solids from pairs of 2D wall lines in model space and unites them into one solid.
 * Each wall line is visited once. A segment or jamb line is paired with its other wall line, and a
 * pair with equal heights becomes one or two extruded solids, depending on whether it is a plain
 * segment, a door opening jamb or a window jamb. Both lines of a pair are recorded so the partner
 * is not processed again. drawPoly builds the outline of a pair at a given elevation and
 * extrudePoly turns it into a Solid3d, all inside one transaction that is committed after the
 * union.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using psAcCommon;
using System;
using System.Linq;

namespace prideRa
{
    public class Ps2dTo3d
    {
        public static void ps2dTo3dMethod()
        {
            // Paired with psCursorInfoOn at the end of the method.
            psCursorPartInfo.psCursorInfoOff();

            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            ObjectIdCollection walls2d = Methods.ssGetAllWallLine();
            // Lines already handled, checked with a linear Contains and grown two slots at a time
            // as each pair is finished.
            ObjectId[] doneLines = { };
            // Ids of each solid created, in creation order; the first becomes the target of the
            // union below.
            ObjectId[] solidsToConvertToHoles = { };

            using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
            {
                BlockTable acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                if (acBlkTbl == null) return;
                // Opened for write because new solids, and in debug mode their outlines, are
                // appended to model space.
                BlockTableRecord acBlkTblRec = acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                if (acBlkTblRec == null) return;

                ObjectId walLineId = ObjectId.Null;
                ObjectId otherWallLineId = ObjectId.Null;
                double width = 0;
                double height = 0;
                double otherWallLineHeight = 0;
                Point3d ptCenterWall = new Point3d();
                double maxLength = 0;
                double thisLength = 0;

                foreach (ObjectId thisId in walls2d)
                {
                    // Skips a line already consumed as the partner of an earlier line.
                    if (!doneLines.Contains(thisId))
                    {
                        if (Methods.isWallSegment(thisId) || Methods.isWallOpeningJamb(thisId) || Methods.isWallWindowJamb(thisId))
                        {
                            otherWallLineId = Methods.getOtherWallLineObjectId(thisId);
                            // A line with no partner, or whose partner is already done, produces
                            // nothing and is not marked done.
                            if (otherWallLineId != ObjectId.Null && !doneLines.Contains(otherWallLineId))
                            {
                                height = Methods.getWallHeight(thisId);
                                otherWallLineHeight = Methods.getWallHeight(otherWallLineId);
                                width = 0;
                                maxLength = 0;
                                thisLength = 0;
                                ptCenterWall = new Point3d();
                                // Heights are compared exactly. A pair whose heights differ gets
                                // no solid.
                                if (height == otherWallLineHeight)
                                {
                                    #region calc solid geometry
                                    double createSolidHeight = height;
                                    Line acLine = (Line)acTrans.GetObject(thisId, OpenMode.ForRead);
                                    Line acOtherLine = (Line)acTrans.GetObject(otherWallLineId, OpenMode.ForRead);
                                    if (acLine != null && acOtherLine != null)
                                    {
                                        width = Methods.getWallWidth(acDoc, thisId, otherWallLineId);
                                        //wallCenterPoint
                                        if (acLine.StartPoint.DistanceTo(acLine.EndPoint) > acOtherLine.StartPoint.DistanceTo(acOtherLine.EndPoint)) thisLength = acLine.StartPoint.DistanceTo(acLine.EndPoint);
                                        else thisLength = acOtherLine.StartPoint.DistanceTo(acOtherLine.EndPoint);
                                        if (acLine.Length > acOtherLine.Length)
                                        {
                                            ptCenterWall = aCommon.GeomExt.Polar(acLine.StartPoint, acLine.Angle, thisLength / 2);
                                            ptCenterWall = aCommon.GeomExt.Polar(ptCenterWall, aCommon.Methods.angleBetweenLines(acLine.Id, acOtherLine.Id), width / 2);
                                        }
                                        else
                                        {
                                            ptCenterWall = aCommon.GeomExt.Polar(acOtherLine.StartPoint, acOtherLine.Angle, thisLength / 2);
                                            ptCenterWall = aCommon.GeomExt.Polar(ptCenterWall, aCommon.Methods.angleBetweenLines(acLine.Id, acOtherLine.Id) - Common.Angles.radians180, width / 2);
                                        }
                                        ptCenterWall = new Point3d(ptCenterWall.X, ptCenterWall.Y, createSolidHeight / 2);
                                    }

                                    // The defaults describe a plain wall segment: one solid from 0
                                    // up to the wall height.
                                    double newWallBottomElevation = 0;
                                    double newWallTopElevation = height;
                                    ObjectId solidId = ObjectId.Null;
                                    // Door opening jamb: the solid runs from the door height up to
                                    // the wall height, leaving the opening below it.
                                    if (Methods.isWallOpeningJamb(thisId))
                                    {
                                        newWallBottomElevation = Methods.getDoorHeightFromWallOpeningLine(thisId);
                                        createSolidHeight = newWallTopElevation - newWallBottomElevation;
                                    }
                                    else if (Methods.isWallWindowJamb(thisId))
                                    {
                                        // Window jamb: two solids, one from 0 to the sill and one
                                        // from the head to the wall height. Example: a wall height
                                        // of 2700, sill 900 and head 2100 gives a lower solid of
                                        // height 900 and an upper one of 600 starting at 2100.
                                        newWallTopElevation = Methods.getWindowSillHeightFromWallOpeningLine(thisId);
                                        createSolidHeight = newWallTopElevation - newWallBottomElevation;
                                        solidId = drawPoly(acTrans, acBlkTblRec,
                                                    acLine.StartPoint, acLine.EndPoint,
                                                    acOtherLine.EndPoint, acOtherLine.StartPoint,
                                                    newWallBottomElevation, newWallTopElevation, createSolidHeight);
                                        solidsToConvertToHoles = Common.Methods.ResizeArray(solidsToConvertToHoles, solidsToConvertToHoles.Length + 1);
                                        solidsToConvertToHoles[solidsToConvertToHoles.Length - 1] = solidId;

                                        // The values are reset so that the shared drawPoly call
                                        // after this block builds the upper piece.
                                        newWallBottomElevation = Methods.getWindowHeadHeightFromWallOpeningLine(thisId);
                                        newWallTopElevation = height;
                                        createSolidHeight = newWallTopElevation - newWallBottomElevation;
                                    }
                                    // The points go start and end of this line, then end and start
                                    // of the other. The four corners therefore run around the
                                    // outline when both lines point the same way.
                                    solidId = drawPoly(acTrans, acBlkTblRec,
                                                    acLine.StartPoint, acLine.EndPoint,
                                                    acOtherLine.EndPoint, acOtherLine.StartPoint,
                                                    newWallBottomElevation, newWallTopElevation, createSolidHeight);
                                    solidsToConvertToHoles = Common.Methods.ResizeArray(solidsToConvertToHoles, solidsToConvertToHoles.Length + 1);
                                    solidsToConvertToHoles[solidsToConvertToHoles.Length - 1] = solidId;
                                    #endregion calc solid geometry
                                }
                                // Marked even when the heights differ, so a mismatched pair is
                                // never retried.
                                doneLines = Common.Methods.ResizeArray(doneLines, doneLines.Length + 2);
                                doneLines[doneLines.Length - 2] = thisId;
                                doneLines[doneLines.Length - 1] = otherWallLineId;

                            }
                        }
                    }
                }
                
                // Unites every other solid into the first one; each solid left empty by the union
                // is erased.
                if (solidsToConvertToHoles.Count() > 0)
                {
                    // Each later solid is merged into this first one in creation order. With a
                    // single solid the loop does not run and that solid is kept as is.
                    Solid3d solid1 = (Solid3d)acTrans.GetObject(solidsToConvertToHoles[0], OpenMode.ForWrite);
                    for (int j = 1; j < solidsToConvertToHoles.Length; j++)
                    {
                        Solid3d solid2 = (Solid3d)acTrans.GetObject(solidsToConvertToHoles[j], OpenMode.ForWrite);
                        solid1.BooleanOperation(BooleanOperationType.BoolUnite, solid2);
                        solid2.Erase();
                    }

                }

                // Nothing is written to the drawing unless this commit is reached.
                acTrans.Commit();
            }
            psCursorPartInfo.psCursorInfoOn();
        }

        /// <summary>
        /// Builds a closed four-sided outline through A, B, C and D at bottomElevation and extrudes
        /// it by height. The solid therefore spans bottomElevation up to bottomElevation plus
        /// height; callers pass the top minus the bottom as height.
        /// </summary>
        public static ObjectId drawPoly(Transaction acTrans, BlockTableRecord btr, Point3d A, Point3d B, Point3d C, Point3d D, double bottomElevation, double topElevation, double height)
        {
            ObjectId id = ObjectId.Null;
            // Above 0, the outline is a 3D polyline whose vertices carry the bottom elevation in
            // Z. Otherwise a 2D polyline is used, which lies at elevation 0 by default.
            if (bottomElevation > 0)
            {
                Point3dCollection ptsInTripoly = new Point3dCollection();
                ptsInTripoly.Add(new Point3d(A.X, A.Y, bottomElevation));
                ptsInTripoly.Add(new Point3d(B.X, B.Y, bottomElevation));
                ptsInTripoly.Add(new Point3d(C.X, C.Y, bottomElevation));
                ptsInTripoly.Add(new Point3d(D.X, D.Y, bottomElevation));
                Polyline3d pline3d = new Polyline3d(Poly3dType.SimplePoly, ptsInTripoly, true);
                pline3d.Closed = true;
                // When Commands.dev is true, the outline is also added to model space so it stays
                // visible next to the solid; otherwise it exists only in memory.
                if (Commands.dev)
                {
                    btr.AppendEntity(pline3d);
                    acTrans.AddNewlyCreatedDBObject(pline3d, true);
                }
                id = Ps2dTo3d.extrudePoly(acTrans, btr, pline3d, null, height);
                pline3d.Dispose();
            }
            else
            {
                // The XY plane through the origin, so Convert2d drops each point's Z.
                Plane aplane = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
                Polyline pline2d = new Polyline(4);
                // Each vertex is inserted at index 0, so the stored order ends up D, C, B, A; the
                // closed loop covers the same quadrilateral in the reverse direction.
                pline2d.AddVertexAt(0, A.Convert2d(aplane), 0, 0, 0);
                pline2d.AddVertexAt(0, B.Convert2d(aplane), 0, 0, 0);
                pline2d.AddVertexAt(0, C.Convert2d(aplane), 0, 0, 0);
                pline2d.AddVertexAt(0, D.Convert2d(aplane), 0, 0, 0);
                pline2d.Closed = true;
                if (Commands.dev)
                {
                    btr.AppendEntity(pline2d);
                    acTrans.AddNewlyCreatedDBObject(pline2d, true);
                }
                id = Ps2dTo3d.extrudePoly(acTrans, btr, null, pline2d, height);
                pline2d.Dispose();
            }
            return id;
        }
        /// <summary>
        /// Exactly one of pline3d and pline2d is expected, and pline3d wins when both are given.
        /// The curve is turned into a region, and the first region returned is extruded along its
        /// normal by height with no taper. The new solid is added to model space and the
        /// transaction, which gives it the ObjectId that is returned.
        /// </summary>
        public static ObjectId extrudePoly(Transaction acTrans, BlockTableRecord btr, Polyline3d pline3d, Polyline pline2d, double height)
        {
            DBObjectCollection dbObjColl1 = new DBObjectCollection();
            DBObjectCollection dbObjColl2 = new DBObjectCollection();
            Region region1 = new Region();
            if (pline3d != null) dbObjColl2.Add(pline3d);
            else if (pline2d != null) dbObjColl2.Add(pline2d);
            dbObjColl1 = Region.CreateFromCurves(dbObjColl2);
            region1 = (Region)dbObjColl1[0];
            Solid3d solid = new Solid3d();
            solid.Extrude(region1, height, 0);
            btr.AppendEntity(solid);
            acTrans.AddNewlyCreatedDBObject(solid, true);

            return solid.ObjectId;
        }
    }

}
