/*
 * Edits pairs of parallel lines that the program treats as the two faces of a wall, so that walls
 * meeting in T, L, X, Y and closed L layouts are cut or joined where they meet. The commands first
 * collect an exact number of wall lines through selectWallLines and sort them with aCommon's
 * parallel and perpendicular tests. They then open the lines in one transaction and move endpoints
 * onto computed intersections. The L corner is the shared building block: the single-argument
 * wallTrimL prompts for a point inside the corner and stores it in the static insidePoint, and the
 * two-argument overload reads that field, so a prompt must run first. The Y and closed L commands
 * run the L trim, then adjust their remaining faces against the outer faces it returns.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using aCommon;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    public class WallTrim
    {
        // For L trim
        private static string pickInsidePointPrompt = "Enter a point on the INSIDE of the perpendicular corner to trim: ";
        /// <summary>
        /// Shared between calls. It is set by the L prompt and read later by the L trim overload
        /// and by the Y and closed L commands. If the prompt is cancelled, the command stops.
        /// </summary>
        public static Point3d insidePoint;
        /// <summary>
        /// Joins two lines at the single point where aCommon.Methods.inters says they meet. On each
        /// line it moves whichever endpoint is nearer that point, so a short line is extended and a
        /// long one is trimmed. An array that does not hold exactly two ids is ignored. It starts
        /// its own transaction, which nests inside the caller's when wallTrimL calls it. That
        /// transaction is committed even when nothing was moved.
        /// </summary>
        private static void filletLines(ObjectId[] ids)
        {
            if (ids.Length == 2)
            {
                ObjectId id0 = ids[0];
                ObjectId id1 = ids[1];

                Document doc = Application.DocumentManager.MdiActiveDocument;
                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    Line l0 = (Line)tr.GetObject(id0, OpenMode.ForRead);
                    Line l1 = (Line)tr.GetObject(id1, OpenMode.ForRead);
                    if (l0 != null && l1 != null)
                    {
                        Point3d[] inters = aCommon.Methods.inters(l0.StartPoint, l0.EndPoint, l1.StartPoint, l1.EndPoint, false);
                        // Only a single returned point is acted on; an empty result leaves both
                        // lines as they were.
                        if (inters.Length == 1)
                        {
                            Point3d pt = inters[0];

                            // Lines are opened for read and upgraded only once an intersection
                            // exists, so a miss writes nothing.
                            l0.UpgradeOpen();
                            l1.UpgradeOpen();

                            // The endpoint nearer pt is replaced, and a tie moves the start. For
                            // example, a line from (0,0) to (10,0) with pt at (12,0) has start
                            // distance 12 and end distance 2, so the end becomes (12,0) and the
                            // line grows by 2.
                            if (l0.StartPoint.DistanceTo(pt) > l0.EndPoint.DistanceTo(pt)) l0.EndPoint = pt;
                            else l0.StartPoint = pt;

                            if (l1.StartPoint.DistanceTo(pt) > l1.EndPoint.DistanceTo(pt)) l1.EndPoint = pt;
                            else l1.StartPoint = pt;
                        }
                    }
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Closed variant: the perpendicular face stays whole and only the two parallel faces are
        /// cut back to it.
        /// </summary>
        public static void wallTrimCloseT()
        {
            wallTrimT(false);
        }

        /// <summary>
        /// Open variant: the perpendicular face is also split so the butting wall opens into it.
        /// </summary>
        public static void wallTrimOpenT()
        {
            wallTrimT(true);
        }



        /// <summary>
        /// Trims a T junction from three selected wall lines: two parallel faces of the butting
        /// wall and one face of the through wall. The face outside the parallel pair is taken as
        /// perpendicular, and its partner face is found through getOtherWallLineHandle. Both
        /// butting faces are cut back to the perpendicular face. With open set, the perpendicular
        /// face is also split between the two crossing points. The partner face is only read, never
        /// changed.
        /// </summary>
        public static void wallTrimT(bool open)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // selectWallLines returns an empty array when the user cancels, which fails the count
            // test and ends the command without a message.
            ObjectId[] ids = selectWallLines(3);
            if (ids.Count() == 3)
            {
                // The first two returned ids are treated as the parallel pair.
                ObjectId[] idsParallel = aCommon.Methods.areParallel(ids[0], ids[1], ids[2]);
                if (idsParallel[0] != ObjectId.Null && idsParallel[1] != ObjectId.Null)
                {
                    ObjectId idPerpendicular = ObjectId.Null;
                    // The perpendicular face is the selected id missing from the pair. Only the
                    // in-order pairs (0,1), (0,2) and (1,2) are matched; any other order leaves
                    // idPerpendicular as ObjectId.Null.
                    if (idsParallel[0] == ids[0] && idsParallel[1] == ids[1])
                        idPerpendicular = ids[2];
                    else if (idsParallel[0] == ids[0] && idsParallel[1] == ids[2])
                        idPerpendicular = ids[1];
                    else if (idsParallel[0] == ids[1] && idsParallel[1] == ids[2])
                        idPerpendicular = ids[0];

                    // One transaction covers reading all four faces and every edit, and it is
                    // committed even when an intersection test fails.
                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        Line lP = (Line)tr.GetObject(idPerpendicular, OpenMode.ForRead);
                        // The through wall's other face comes from a handle that
                        // Methods.getOtherWallLineHandle returns for the perpendicular line,
                        // resolved back to an id in this database.
                        ObjectId otherLineId = aCommon.Methods.objectIDFromHandle(db, Methods.getOtherWallLineHandle(idPerpendicular));
                        Line lP1 = (Line)tr.GetObject(otherLineId, OpenMode.ForRead);
                        Line l0 = (Line)tr.GetObject(idsParallel[0], OpenMode.ForRead);
                        Line l1 = (Line)tr.GetObject(idsParallel[1], OpenMode.ForRead);
                        if (lP != null && l0 != null && l1 != null)
                        {
                            // pt0 and pt1 are where the perpendicular face meets the two butting
                            // faces; pt0_ and pt1_ are the same crossings for the partner face.
                            // All four must exist before anything is edited.
                            Point3d[] pt0s = aCommon.Methods.inters(lP.StartPoint, lP.EndPoint, l0.StartPoint, l0.EndPoint, false);
                            Point3d[] pt1s = aCommon.Methods.inters(lP.StartPoint, lP.EndPoint, l1.StartPoint, l1.EndPoint, false);
                            Point3d[] pt0s_ = aCommon.Methods.inters(lP1.StartPoint, lP1.EndPoint, l0.StartPoint, l0.EndPoint, false);
                            Point3d[] pt1s_ = aCommon.Methods.inters(lP1.StartPoint, lP1.EndPoint, l1.StartPoint, l1.EndPoint, false);
                            if (pt0s.Count() > 0 && pt1s.Count() > 0 && pt0s_.Count() > 0 && pt1s_.Count() > 0)
                            {
                                Point3d pt0 = pt0s[0];
                                Point3d pt1 = pt1s[0];
                                Point3d pt0_ = pt0s_[0];
                                Point3d pt1_ = pt1s_[0];

                                // The current space record is opened for write because the open
                                // branch passes it to setWallLineProperties together with the new
                                // piece.
                                BlockTableRecord ms = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                                if (open)
                                {
                                    Line newLineP = new Line();
                                    lP.UpgradeOpen();
                                    // Splits the perpendicular face around the gap between the
                                    // crossings. For example, take a face from (0,0) to (100,0)
                                    // crossed at pt0 (40,0) and pt1 (60,0). pt0 is nearer the
                                    // start, so the new piece runs from (60,0) to (100,0) and the
                                    // original now ends at (40,0), leaving the 40 to 60 stretch
                                    // open.
                                    if (pt0.DistanceTo(lP.StartPoint) < pt1.DistanceTo(lP.StartPoint))
                                    {
                                        newLineP = new Line(pt1, lP.EndPoint);
                                        lP.EndPoint = pt0s[0];
                                    }
                                    else
                                    {
                                        newLineP = new Line(pt0, lP.EndPoint);
                                        lP.EndPoint = pt1s[0];
                                    }
                                    // setWallLineProperties receives the transaction, the space
                                    // record, the new piece and the original face it was cut from.
                                    Methods.setWallLineProperties(tr, ms, newLineP, lP);
                                }

                                l0.UpgradeOpen();
                                l1.UpgradeOpen();
                                // The plane through the origin with a Z normal gives AngleOnPlane
                                // its reference for directions in the XY plane.
                                Plane pln = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
                                double angleToNode = pt0.GetVectorTo(pt0_).AngleOnPlane(pln);
                                // Either branch trims the same way. Each butting face moves its
                                // end nearer the junction onto pt0 or pt1. For example, l0 from
                                // (40,-30) to (40,-120) with pt0 at (40,0): the start is nearer,
                                // so it moves, leaving (40,0) to (40,-120).
                                if (l0.Angle == l0.StartPoint.GetVectorTo(pt0).AngleOnPlane(pln))
                                {
                                    if (l0.StartPoint.DistanceTo(pt0) < l0.EndPoint.DistanceTo(pt0)) l0.StartPoint = pt0; else l0.EndPoint = pt0;
                                    if (l1.StartPoint.DistanceTo(pt1) < l1.EndPoint.DistanceTo(pt1)) l1.StartPoint = pt1; else l1.EndPoint = pt1;
                                }
                                else
                                {
                                    if (l0.StartPoint.DistanceTo(pt0) < l0.EndPoint.DistanceTo(pt0)) l0.StartPoint = pt0; else l0.EndPoint = pt0;
                                    if (l1.StartPoint.DistanceTo(pt1) < l1.EndPoint.DistanceTo(pt1)) l1.StartPoint = pt1; else l1.EndPoint = pt1;
                                }
                            }
                        }
                        tr.Commit();
                    }

                }
            }
        }

        /// <summary>
        /// Command entry for a plain L corner, which needs four wall lines: two faces for each
        /// wall. The outer-face ids returned by the overload are not used here.
        /// </summary>
        public static void wallTrimL()
        {
            ObjectId[] ids = selectWallLines(4);

            if (ids.Count() == 4)
                wallTrimL(ids);

        }

        /// <summary>
        /// Checks that the four ids form two parallel pairs, asks for a point inside the corner,
        /// stores it in insidePoint and runs the trim. It returns the two outer-face ids, or two
        /// ObjectId.Null entries when the check fails or the prompt status is not OK. A cancelled
        /// prompt leaves insidePoint at its earlier value.
        /// </summary>
        public static ObjectId[] wallTrimL(ObjectId[] ids)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            ObjectId[] idsW = new ObjectId[2];

            if (ids.Count() == 4)
            {
                // The order areParallel returns is passed on unchanged, and the overload reads
                // [0],[1] as one wall and [2],[3] as the other.
                ObjectId[] idsParallel = aCommon.Methods.areParallel(ids[0], ids[1], ids[2], ids[3]);

                if (idsParallel[0] != ObjectId.Null && idsParallel[1] != ObjectId.Null && idsParallel[2] != ObjectId.Null && idsParallel[3] != ObjectId.Null)
                {
                    PromptPointOptions pMaskOptions = new PromptPointOptions(pickInsidePointPrompt);
                    PromptPointResult pres = ed.GetPoint(pMaskOptions);
                    if (pres.Status == PromptStatus.OK)
                    {
                        insidePoint = pres.Value;
                        idsW = wallTrimL(idsParallel, true);
                    }
                }
            }
            return idsW;
        }

        /// <summary>
        /// Performs the L trim around the stored insidePoint, which a prompt must have set first.
        /// For each wall it lays a probe line through insidePoint perpendicular to that wall. The
        /// face the probe meets nearer insidePoint is marked inner and the other outer. filletLines
        /// then joins the two inner faces and the two outer faces. It returns the outer faces,
        /// index 0 from the first wall and 1 from the second.
        /// </summary>
        public static ObjectId[] wallTrimL(ObjectId[] idsParallel, bool insidePointSet)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            ObjectId[] ides = new ObjectId[2];
            ObjectId[] idsW = new ObjectId[2];

            if (idsParallel.Count() == 4)
            {
                if (idsParallel[0] != ObjectId.Null && idsParallel[1] != ObjectId.Null && idsParallel[2] != ObjectId.Null && idsParallel[3] != ObjectId.Null)
                {
                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        Line l0 = (Line)tr.GetObject(idsParallel[0], OpenMode.ForRead);
                        Line l1 = (Line)tr.GetObject(idsParallel[1], OpenMode.ForRead);
                        Line l2 = (Line)tr.GetObject(idsParallel[2], OpenMode.ForRead);
                        Line l3 = (Line)tr.GetObject(idsParallel[3], OpenMode.ForRead);
                        if (l0 != null && l1 != null && l2 != null && l3 != null)
                        {
                            // p0 and p2 end the probe lines: Polar from insidePoint at the wall's
                            // angle plus the converted 90 degrees, with length 1.
                            Point3d p0 = insidePoint.Polar(l0.Angle + Common.Angles.Degrees_Radians_Conversion(90), 1);
                            Point3d p2 = insidePoint.Polar(l2.Angle + Common.Angles.Degrees_Radians_Conversion(90), 1);

                            // The first probe is used against l0 and l1 and the second against l2
                            // and l3, so each pair must be one wall's two faces.
                            Point3d[] pt0s = aCommon.Methods.inters(insidePoint, p0, l0.StartPoint, l0.EndPoint, false);
                            Point3d[] pt1s = aCommon.Methods.inters(insidePoint, p0, l1.StartPoint, l1.EndPoint, false);
                            Point3d[] pt2s = aCommon.Methods.inters(insidePoint, p2, l2.StartPoint, l2.EndPoint, false);
                            Point3d[] pt3s = aCommon.Methods.inters(insidePoint, p2, l3.StartPoint, l3.EndPoint, false);
                            if (pt0s != null && pt0s.Count() > 0 && pt1s != null && pt1s.Count() > 0 && pt2s != null && pt2s.Count() > 0 && pt3s != null && pt3s.Count() > 0)
                            {
                                Point3d pt0 = pt0s[0];
                                Point3d pt1 = pt1s[0];
                                Point3d pt2 = pt2s[0];
                                Point3d pt3 = pt3s[0];

                                l0.UpgradeOpen();
                                l1.UpgradeOpen();
                                l2.UpgradeOpen();
                                l3.UpgradeOpen();

                                // The nearer face is inner. For example, with insidePoint at (0,0)
                                // and horizontal faces at y=10 and y=30, the vertical probe meets
                                // them at (0,10) and (0,30). The distances are 10 and 30, so the
                                // y=10 face is inner and the y=30 face outer. Equal distances make
                                // l1 the inner face.
                                if (insidePoint.DistanceTo(pt0) < insidePoint.DistanceTo(pt1))
                                {
                                    ides[0] = l0.Id;
                                    idsW[0] = l1.Id;
                                }
                                else
                                {
                                    ides[0] = l1.Id;
                                    idsW[0] = l0.Id;
                                }


                                // The same choice is made for the second wall; a tie makes l3
                                // inner.
                                if (insidePoint.DistanceTo(pt2) < insidePoint.DistanceTo(pt3))
                                {
                                    ides[1] = l2.Id;
                                    idsW[1] = l3.Id;
                                }
                                else
                                {
                                    ides[1] = l3.Id;
                                    idsW[1] = l2.Id;
                                }

                                // Inner faces are joined first, then outer faces, each through its
                                // own nested transaction after the lines were upgraded here.
                                filletLines(ides);
                                filletLines(idsW);
                            }
                        }
                        tr.Commit();
                    }
                }
            }
            return idsW;
        }


        /// <summary>
        /// Crosses two walls in an X. The four selected faces must form two parallel pairs. Each
        /// face is intersected with both faces of the other wall. Methods.breakWallLine is then
        /// called with that face and its two crossing points, with object snap off for the
        /// duration.
        /// </summary>
        public static void wallTrimX()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;

            ObjectId[] ids = selectWallLines(4);

            if (ids.Count() == 4)
            {
                ObjectId[] idsParallel = aCommon.Methods.areParallel(ids[0], ids[1], ids[2], ids[3]);

                if (idsParallel[0] != ObjectId.Null && idsParallel[1] != ObjectId.Null && idsParallel[2] != ObjectId.Null && idsParallel[3] != ObjectId.Null)
                {
                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        Line side0l0 = (Line)tr.GetObject(idsParallel[0], OpenMode.ForRead);
                        Line side0l1 = (Line)tr.GetObject(idsParallel[1], OpenMode.ForRead);
                        Line side1l0 = (Line)tr.GetObject(idsParallel[2], OpenMode.ForRead);
                        Line side1l1 = (Line)tr.GetObject(idsParallel[3], OpenMode.ForRead);

                        if (side0l0 != null && side0l1 != null && side1l0 != null && side1l1 != null)
                        {
                            // pt00 to pt11 pair the first wall's faces with the second's. pt12 to
                            // pt15 compute the same crossings with the second wall's face listed
                            // first, and they feed the second wall's breaks.
                            Point3d[] pt00s = aCommon.Methods.inters(side0l0.StartPoint, side0l0.EndPoint, side1l0.StartPoint, side1l0.EndPoint, false);
                            Point3d[] pt01s = aCommon.Methods.inters(side0l0.StartPoint, side0l0.EndPoint, side1l1.StartPoint, side1l1.EndPoint, false);
                            Point3d[] pt10s = aCommon.Methods.inters(side0l1.StartPoint, side0l1.EndPoint, side1l0.StartPoint, side1l0.EndPoint, false);
                            Point3d[] pt11s = aCommon.Methods.inters(side0l1.StartPoint, side0l1.EndPoint, side1l1.StartPoint, side1l1.EndPoint, false);
                            Point3d[] pt12s = aCommon.Methods.inters(side1l0.StartPoint, side1l0.EndPoint, side0l0.StartPoint, side0l0.EndPoint, false);
                            Point3d[] pt13s = aCommon.Methods.inters(side1l0.StartPoint, side1l0.EndPoint, side0l1.StartPoint, side0l1.EndPoint, false);
                            Point3d[] pt14s = aCommon.Methods.inters(side1l1.StartPoint, side1l1.EndPoint, side0l0.StartPoint, side0l0.EndPoint, false);
                            Point3d[] pt15s = aCommon.Methods.inters(side1l1.StartPoint, side1l1.EndPoint, side0l1.StartPoint, side0l1.EndPoint, false);

                            if (pt00s != null && pt00s.Count() > 0 && pt01s != null && pt01s.Count() > 0 && pt10s != null && pt10s.Count() > 0 && pt11s != null && pt11s.Count() > 0 && pt12s != null && pt12s.Count() > 0 && pt13s != null && pt13s.Count() > 0 && pt14s != null && pt14s.Count() > 0 && pt15s != null && pt15s.Count() > 0)
                            {
                                Point3d pt00 = pt00s[0];
                                Point3d pt01 = pt01s[0];
                                Point3d pt10 = pt10s[0];
                                Point3d pt11 = pt11s[0];
                                Point3d pt12 = pt12s[0];
                                Point3d pt13 = pt13s[0];
                                Point3d pt14 = pt14s[0];
                                Point3d pt15 = pt15s[0];

                                side0l0.UpgradeOpen();
                                side0l1.UpgradeOpen();
                                side1l0.UpgradeOpen();
                                side1l1.UpgradeOpen();

                                Database db = doc.Database;
                                BlockTableRecord ms = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                                // OSMODE is saved and set to 0 so running object snaps are off
                                // while the breaks run. It is restored only after all four calls
                                // return, so an exception in between leaves it at 0.
                                int osMode = aCommon.SysVarsGet.getOsMode();
                                aCommon.SysVarsSet.setOsMode(0); // snap off

                                // Each call gets the transaction, the current space record, one
                                // face and the two points where the other wall crosses it.
                                Methods.breakWallLine(tr, ms, side0l0, pt00, pt01);
                                Methods.breakWallLine(tr, ms, side0l1, pt10, pt11);
                                Methods.breakWallLine(tr, ms, side1l0, pt12, pt13);
                                Methods.breakWallLine(tr, ms, side1l1, pt14, pt15);

                                aCommon.SysVarsSet.setOsMode(osMode);
                            }

                        }
                        tr.Commit();
                    }
                }
            }
        }


        /// <summary>
        /// Works on six selected faces forming three parallel pairs. The two pairs that
        /// arePerpendicular accepts become an L corner, trimmed through the single-argument
        /// wallTrimL, which prompts for the inside point. Each of the two outer faces that call
        /// returns is then matched with one face of the third pair, and each matched pair is moved
        /// to meet at its intersection.
        /// </summary>
        public static void wallTrimY()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;

            ObjectId[] ids = selectWallLines(6);

            if (ids.Count() == 6)
            {
                ObjectId[] idsParallel = aCommon.Methods.areParallel(ids[0], ids[1], ids[2], ids[3], ids[4], ids[5]);

                if (idsParallel[0] != ObjectId.Null && idsParallel[1] != ObjectId.Null && idsParallel[2] != ObjectId.Null && idsParallel[3] != ObjectId.Null && idsParallel[4] != ObjectId.Null && idsParallel[5] != ObjectId.Null)
                {
                    ObjectId[] idsPa = new ObjectId[4];
                    ObjectId[] idsPe = new ObjectId[2];

                    // Pairs are tested in the orders (0,1)+(2,3), (0,1)+(4,5) and (2,3)+(4,5). The
                    // first accepted order fills idsPa with the corner walls and idsPe with the
                    // remaining pair. If none is accepted, both arrays keep their ObjectId.Null
                    // entries and the check below ends the command.
                    if (aCommon.Methods.arePerpendicular(idsParallel[0], idsParallel[1], idsParallel[2], idsParallel[3]))
                    {
                        idsPa[0] = idsParallel[0];
                        idsPa[1] = idsParallel[1];
                        idsPa[2] = idsParallel[2];
                        idsPa[3] = idsParallel[3];
                        idsPe[0] = idsParallel[4];
                        idsPe[1] = idsParallel[5];

                    }
                    else if (aCommon.Methods.arePerpendicular(idsParallel[0], idsParallel[1], idsParallel[4], idsParallel[5]))
                    {
                        idsPa[0] = idsParallel[0];
                        idsPa[1] = idsParallel[1];
                        idsPa[2] = idsParallel[4];
                        idsPa[3] = idsParallel[5];
                        idsPe[0] = idsParallel[2];
                        idsPe[1] = idsParallel[3];
                    }
                    else if (aCommon.Methods.arePerpendicular(idsParallel[2], idsParallel[3], idsParallel[4], idsParallel[5]))
                    {
                        idsPa[0] = idsParallel[2];
                        idsPa[1] = idsParallel[3];
                        idsPa[2] = idsParallel[4];
                        idsPa[3] = idsParallel[5];
                        idsPe[0] = idsParallel[0];
                        idsPe[1] = idsParallel[1];
                    }

                    if (idsPa[0] != ObjectId.Null && idsPa[1] != ObjectId.Null && idsPa[2] != ObjectId.Null && idsPa[3] != ObjectId.Null && idsPe[0] != ObjectId.Null && idsPe[1] != ObjectId.Null)
                    {

                        using (Transaction tr = doc.TransactionManager.StartTransaction())
                        {

                            Line side0l0 = (Line)tr.GetObject(idsParallel[0], OpenMode.ForRead);
                            Line side0l1 = (Line)tr.GetObject(idsParallel[1], OpenMode.ForRead);
                            Line side1l0 = (Line)tr.GetObject(idsParallel[2], OpenMode.ForRead);
                            Line side1l1 = (Line)tr.GetObject(idsParallel[3], OpenMode.ForRead);
                            Line cwl0 = (Line)tr.GetObject(idsPe[0], OpenMode.ForRead);
                            Line cwl1 = (Line)tr.GetObject(idsPe[1], OpenMode.ForRead);

                            if (side0l0 != null && side0l1 != null && side1l0 != null && side1l1 != null && cwl0 != null && cwl1 != null)
                            {
                                // Runs the L prompt and trim on the corner walls. idsw holds their
                                // outer faces, which then serve as l0 and l1.
                                ObjectId[] idsw = wallTrimL(idsPa);
                                Line[] arangedLines = new Line[2];
                                Line[] unarangedLines = new Line[2];

                                Line l0 = (Line)tr.GetObject(idsw[0], OpenMode.ForRead);
                                Line l1 = (Line)tr.GetObject(idsw[1], OpenMode.ForRead);

                                if (l0 == null || l1 == null || insidePoint == null)
                                {
                                }
                                else
                                {

                                    Database db = doc.Database;
                                    BlockTableRecord ms = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                                    // pt0 is where a probe through insidePoint, perpendicular to
                                    // the first outer face, meets that face.
                                    Point3d[] pt0s = aCommon.Methods.inters(l0.StartPoint, l0.EndPoint, insidePoint, insidePoint.Polar(l0.Angle + Common.Angles.Degrees_Radians_Conversion(90), 1), false);

                                    if (pt0s.Count() > 0)
                                    {
                                        Point3d pt0 = pt0s[0];
                                        // newCenter is found with Polar from insidePoint, in the
                                        // direction getAngleBetween gives toward pt0, at twice the
                                        // distance to pt0. For example, insidePoint (0,0) and pt0
                                        // (0,30) pass a distance of 60. otherCenter, one unit
                                        // along l0's angle, turns newCenter into a probe line
                                        // parallel to l0.
                                        Point3d newCenter = insidePoint.Polar(aCommon.Methods.getAngleBetween(insidePoint, pt0), insidePoint.DistanceTo(pt0) * 2);
                                        Point3d otherCenter = newCenter.Polar(l0.Angle, 1);

                                        // pt2 and pt3 are where that parallel probe meets the two
                                        // faces of the third wall.
                                        Point3d[] pt2s = aCommon.Methods.inters(newCenter, otherCenter, cwl0.StartPoint, cwl0.EndPoint, false);
                                        Point3d[] pt3s = aCommon.Methods.inters(newCenter, otherCenter, cwl1.StartPoint, cwl1.EndPoint, false);
                                        if (pt2s.Count() > 0 && pt3s.Count() > 0)
                                        {
                                            Point3d pt2 = pt2s[0];
                                            Point3d pt3 = pt3s[0];

                                            arangedLines[0] = l0;
                                            unarangedLines[0] = l1;

                                            // The third-wall face met nearer newCenter is paired
                                            // with l0 in arangedLines, and the other goes with l1
                                            // in unarangedLines. A tie pairs cwl1 with l0.
                                            if (newCenter.DistanceTo(pt2) < newCenter.DistanceTo(pt3))
                                            {
                                                arangedLines[1] = cwl0;
                                                unarangedLines[1] = cwl1;
                                            }
                                            else
                                            {
                                                arangedLines[1] = cwl1;
                                                unarangedLines[1] = cwl0;
                                            }
                                        }

                                    }

                                    // All four slots are filled only when pt0, pt2 and pt3 were
                                    // all found; otherwise nothing more is changed.
                                    if (arangedLines[0] != null && arangedLines[1] != null && unarangedLines[0] != null && unarangedLines[1] != null)
                                    {
                                        Point3d[] ptAs = aCommon.Methods.inters(arangedLines[0].StartPoint, arangedLines[0].EndPoint, arangedLines[1].StartPoint, arangedLines[1].EndPoint, false);

                                        // Each pair is moved onto its intersection through
                                        // Methods.updateLinePoint. When that point already
                                        // coincides with an end of the corner face, as judged by
                                        // arePointsEqual, the pair is left alone.
                                        if (ptAs.Count() > 0 && ptAs.Count() > 0 && !aCommon.Methods.arePointsEqual(ptAs[0], arangedLines[0].StartPoint) && !aCommon.Methods.arePointsEqual(ptAs[0], arangedLines[0].EndPoint))
                                        {
                                            Point3d ptA = ptAs[0];
                                            arangedLines[0].UpgradeOpen();
                                            arangedLines[1].UpgradeOpen();
                                            Methods.updateLinePoint(ptA, arangedLines[0]);
                                            Methods.updateLinePoint(ptA, arangedLines[1]);
                                        }

                                        // The same step runs for l1 and the other third-wall face.
                                        Point3d[] ptBs = aCommon.Methods.inters(unarangedLines[0].StartPoint, unarangedLines[0].EndPoint, unarangedLines[1].StartPoint, unarangedLines[1].EndPoint, false);
                                        if (ptBs.Count() > 0 && !aCommon.Methods.arePointsEqual(ptBs[0], unarangedLines[0].StartPoint) && !aCommon.Methods.arePointsEqual(ptBs[0], unarangedLines[0].EndPoint))
                                        {
                                            Point3d ptB = ptBs[0];
                                            unarangedLines[0].UpgradeOpen();
                                            unarangedLines[1].UpgradeOpen();
                                            Methods.updateLinePoint(ptB, unarangedLines[0]);
                                            Methods.updateLinePoint(ptB, unarangedLines[1]);
                                        }
                                    }
                                }
                            }

                            tr.Commit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works on six faces: one wall whose two faces share a direction, and four faces running
        /// the other way. The two of those four that lie closest to the probe's first crossing join
        /// the first wall in an L trim around the prompted point. The remaining two are then moved
        /// onto the L's outer face.
        /// </summary>
        public static void wallTrimCloseL()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            ObjectId[] ids = selectWallLines(6);

            if (ids.Count() == 6)
            {
                ObjectId[] idsParallel = aCommon.Methods.areParallel(ids[0], ids[1], ids[2], ids[3], ids[4], ids[5], false);

                if (idsParallel[0] != ObjectId.Null && idsParallel[1] != ObjectId.Null && idsParallel[2] != ObjectId.Null && idsParallel[3] != ObjectId.Null && idsParallel[4] != ObjectId.Null && idsParallel[5] != ObjectId.Null)
                {
                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        // The inside point is asked for inside the open transaction. Returning on
                        // a status other than OK disposes the transaction without a commit, which
                        // aborts it before any line is opened.
                        PromptPointOptions pMidPointOptions = new PromptPointOptions(pickInsidePointPrompt);
                        PromptPointResult pres = doc.Editor.GetPoint(pMidPointOptions);
                        if (pres.Status != PromptStatus.OK) return;
                        insidePoint = pres.Value;
                        Line l0 = (Line)tr.GetObject(idsParallel[0], OpenMode.ForRead);
                        Line l1 = (Line)tr.GetObject(idsParallel[1], OpenMode.ForRead);
                        Line l2 = (Line)tr.GetObject(idsParallel[2], OpenMode.ForRead);
                        Line l3 = (Line)tr.GetObject(idsParallel[3], OpenMode.ForRead);
                        Line l4 = (Line)tr.GetObject(idsParallel[4], OpenMode.ForRead);
                        Line l5 = (Line)tr.GetObject(idsParallel[5], OpenMode.ForRead);

                        if (l0 != null && l1 != null && l2 != null && l3 != null && l4 != null && l5 != null)
                        {
                            Line[] lins = { l0, l1, l2, l3, l4, l5 };
                            // getAngles gives the direction list for the six lines. When it does
                            // not hold exactly two values, baseAngles keeps only the values that
                            // occur once, and the split below runs only if that leaves two.
                            double[] angles = aCommon.Methods.getAngles(lins);

                            if (angles.Count() != 2) angles = baseAngles(angles);

                            Line[] side0 = new Line[2];
                            Line[] side1 = new Line[4];

                            if (angles.Count() == 2)
                            {
                                int limi = 0;

                                // limi counts the lines at angles[0]. With exactly two, those form
                                // side0 and the rest form side1; otherwise the lines at angles[1]
                                // form side0. The split writes into two and four slots, so it
                                // relies on the chosen angle matching exactly two of the six
                                // lines.
                                for (int g = 0; g < lins.Count(); g++)
                                {
                                    if (aCommon.Methods.areSameAngle(lins[g].Angle, angles[0])) limi += 1;
                                }

                                if (limi == 2)
                                {
                                    int j = 0;
                                    int k = 0;
                                    for (int i = 0; i < lins.Count(); i++)
                                    {
                                        if (aCommon.Methods.areSameAngle(lins[i].Angle, angles[0]))
                                        {
                                            side0[j] = lins[i];
                                            j += 1;
                                        }
                                        else
                                        {
                                            side1[k] = lins[i];
                                            k += 1;
                                        }
                                    }
                                }
                                else
                                {
                                    int j = 0;
                                    int k = 0;

                                    for (int i = 0; i < lins.Count(); i++)
                                    {
                                        if (aCommon.Methods.areSameAngle(lins[i].Angle, angles[1]))
                                        {
                                            side0[j] = lins[i];
                                            j += 1;
                                        }
                                        else
                                        {
                                            side1[k] = lins[i];
                                            k += 1;
                                        }
                                    }
                                }
                                if (side0[0] != null && side0[1] != null && side1[0] != null && side1[1] != null && side1[2] != null && side1[3] != null)
                                {
                                    // One probe through insidePoint, turned by
                                    // Common.Angles.radians090 from side1[0]'s angle, is laid
                                    // across all four side1 faces.
                                    Point3d p0 = insidePoint.Polar(side1[0].Angle + Common.Angles.radians090, 1);
                                    Point3d[] pt0s = aCommon.Methods.inters(side1[0].StartPoint, side1[0].EndPoint, insidePoint, p0, false);
                                    Point3d[] pt1s = aCommon.Methods.inters(side1[1].StartPoint, side1[1].EndPoint, insidePoint, p0, false);
                                    Point3d[] pt2s = aCommon.Methods.inters(side1[2].StartPoint, side1[2].EndPoint, insidePoint, p0, false);
                                    Point3d[] pt3s = aCommon.Methods.inters(side1[3].StartPoint, side1[3].EndPoint, insidePoint, p0, false);

                                    if (pt0s != null && pt0s.Count() > 0 && pt1s != null && pt1s.Count() > 0 && pt2s != null && pt2s.Count() > 0 && pt3s != null && pt3s.Count() > 0)
                                    {
                                        Point3d pt0 = pt0s[0];
                                        Point3d pt1 = pt1s[0];
                                        Point3d pt2 = pt2s[0];
                                        Point3d pt3 = pt3s[0];

                                        // Each score adds the distances from a face's two
                                        // endpoints to pt0, the crossing on side1[0]. The score
                                        // equals the face length when pt0 lies on the face and
                                        // grows as the face sits farther away, so side1[0] scores
                                        // its own length. For example, against pt0 (0,5), a face
                                        // from (0,0) to (10,0) scores 5 + 11.18 = 16.18, and a
                                        // face from (20... (0,20) to (10,20) scores 15 + 18.03 =
                                        // 33.03.
                                        double pt0DistanceFromOutsideForFirstPoint = side1[0].StartPoint.DistanceTo(pt0) + side1[0].EndPoint.DistanceTo(pt0);
                                        double pt1DistanceFromOutsideForFirsPoint = side1[1].StartPoint.DistanceTo(pt0) + side1[1].EndPoint.DistanceTo(pt0);
                                        double pt2DistanceFromOutsideForFirstPoint = side1[2].StartPoint.DistanceTo(pt0) + side1[2].EndPoint.DistanceTo(pt0);
                                        double pt3DistanceFromOutsideForFirstPoint = side1[3].StartPoint.DistanceTo(pt0) + side1[3].EndPoint.DistanceTo(pt0);

                                        Line[] lins0 = new Line[2];
                                        Line[] linsWs0 = new Line[2];
                                        double[] pts = { pt0DistanceFromOutsideForFirstPoint, pt1DistanceFromOutsideForFirsPoint, pt2DistanceFromOutsideForFirstPoint, pt3DistanceFromOutsideForFirstPoint };
                                        // After sorting, faces whose scores equal the two lowest
                                        // values go to lins0, to be trimmed with side0 as an L.
                                        // The others go to linsWs0. The matching uses exact double
                                        // equality.
                                        Array.Sort(pts);
                                        int x = 0;
                                        int y = 0;
                                        if (pts[0] == pt0DistanceFromOutsideForFirstPoint || pts[1] == pt0DistanceFromOutsideForFirstPoint)
                                        {
                                            lins0[x] = side1[0];
                                            x++;
                                        }
                                        else
                                        {
                                            linsWs0[y] = side1[0];
                                            y++;
                                        }

                                        if (pts[0] == pt1DistanceFromOutsideForFirsPoint || pts[1] == pt1DistanceFromOutsideForFirsPoint)
                                        {
                                            lins0[x] = side1[1];
                                            x++;
                                        }
                                        else
                                        {
                                            linsWs0[y] = side1[1];
                                            y++;
                                        }

                                        if (pts[0] == pt2DistanceFromOutsideForFirstPoint || pts[1] == pt2DistanceFromOutsideForFirstPoint)
                                        {
                                            lins0[x] = side1[2];
                                            x++;
                                        }
                                        else
                                        {
                                            linsWs0[y] = side1[2];
                                            y++;
                                        }

                                        if (pts[0] == pt3DistanceFromOutsideForFirstPoint || pts[1] == pt3DistanceFromOutsideForFirstPoint)
                                        {
                                            lins0[x] = side1[3];
                                            x++;
                                        }
                                        else
                                        {
                                            linsWs0[y] = side1[3];
                                            y++;
                                        }

                                        if (side0.Count() == 2 && lins0.Count() == 2 && side0[0] != null && side0[1] != null && lins0[0] != null && lins0[1] != null)
                                        {
                                            // The four ids pass through areParallel before the L
                                            // trim, whose overload reads [0],[1] and [2],[3] as
                                            // wall pairs. insidePoint from the prompt above is
                                            // reused without asking again.
                                            ObjectId[] idsPa = aCommon.Methods.areParallel(side0[0].ObjectId, side0[1].ObjectId, lins0[0].ObjectId, lins0[1].ObjectId, false);
                                            ObjectId[] ides = wallTrimL(idsPa, true);

                                            // ides holds the L's outer faces. idLX is the one
                                            // belonging to side0, checked at index 0 and then 1,
                                            // and it stays Null if neither matches.
                                            ObjectId idLX = ObjectId.Null;
                                            if (ides[0] == side0[0].ObjectId || ides[0] == side0[1].ObjectId) idLX = ides[0];
                                            else if (ides[1] == side0[0].ObjectId || ides[1] == side0[1].ObjectId) idLX = ides[1];
                                            if (idLX != ObjectId.Null)
                                            {
                                                Line lL0 = (Line)tr.GetObject(idLX, OpenMode.ForRead);
                                                // Both remaining side1 faces are intersected with
                                                // that outer face. Each is moved onto its own
                                                // crossing through updateLinePoint only when both
                                                // crossings exist and none of their coordinates is
                                                // NaN.
                                                Point3d[] aa = aCommon.Methods.inters(lL0.StartPoint, lL0.EndPoint, linsWs0[0].StartPoint, linsWs0[0].EndPoint, false);
                                                Point3d[] b = aCommon.Methods.inters(lL0.StartPoint, lL0.EndPoint, linsWs0[1].StartPoint, linsWs0[1].EndPoint, false);
                                                if (aa.Count() > 0 && b.Count() > 0)
                                                {
                                                    Point3d ccLX = aa[0];
                                                    Point3d ccLx = b[0];

                                                    if (!double.IsNaN(ccLX.X) && !double.IsNaN(ccLX.Y) && !double.IsNaN(ccLX.Z) && !double.IsNaN(ccLx.X) && !double.IsNaN(ccLx.Y) && !double.IsNaN(ccLx.Z))
                                                    {
                                                        linsWs0[0].UpgradeOpen();
                                                        linsWs0[1].UpgradeOpen();
                                                        Methods.updateLinePoint(ccLX, linsWs0[0]);
                                                        Methods.updateLinePoint(ccLx, linsWs0[1]);

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        tr.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Returns, in input order, each angle that no other entry matches under areSameAngle.
        /// Repeated angles are dropped entirely, not kept once. If areSameAngle matches only equal
        /// values, {0, 90, 0, 45} gives {90, 45}. The output grows by one slot per kept angle
        /// through Common.Methods.ResizeArray, and an empty input gives an empty array.
        /// </summary>
        public static double[] baseAngles(double[] angles)
        {
            double[] outAngles = new double[0];
            for (int i = 0; i < angles.Count(); i++)
            {
                bool twiceAngles = false;
                for (int j = 0; j < angles.Count(); j++)
                {
                    // Once a match is found the inner loop keeps running but stops testing.
                    if (j != i && twiceAngles == false)
                        if (aCommon.Methods.areSameAngle(angles[i], angles[j])) twiceAngles = true;
                }
                if (twiceAngles == false)
                {
                    outAngles = (double[])Common.Methods.ResizeArray(outAngles, outAngles.Count() + 1);
                    outAngles[outAngles.Count() - 1] = angles[i];
                }
            }
            return outAngles;
        }

        /// <summary>
        /// Prompts for a selection until it holds exactly the requested number of wall lines. Only
        /// objects that Methods.isWallSegment accepts are counted, and other picked objects are
        /// dropped without notice. For example, asking for 3 and picking 5 objects of which 3 are
        /// wall segments is accepted. A status other than OK ends the loop and returns an empty
        /// array, since the list is reset at the top of each pass.
        /// </summary>
        private static ObjectId[] selectWallLines(int numberOfWallLinesToBeSelected)
        {
            ObjectId[] wallLineIds = new ObjectId[0];

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            // Methods.pointMonitor_WallLine stays attached for the whole prompt loop and is
            // detached before returning. Removing a fresh delegate works because delegates for the
            // same static method compare equal.
            ed.PointMonitor += new PointMonitorEventHandler(Methods.pointMonitor_WallLine);

            ed.TurnForcedPickOn();
            PromptSelectionOptions pso = new PromptSelectionOptions();
            pso.MessageForAdding = Properties.Settings.Default.pWallLines;
            pso.MessageForRemoval = Properties.Settings.Default.pWallLines;
            bool loop = true;
            bool writeNumber = false;
            PromptSelectionResult pselres = null;
            do
            {
                wallLineIds = new ObjectId[0];

                writeNumber = false;
                pselres = ed.GetSelection(pso);
                if (pselres.Status == PromptStatus.OK)
                {
                    ObjectId[] idsind = pselres.Value.GetObjectIds();
                    for (int u = 0; u < idsind.Count(); u++)
                        if (Methods.isWallSegment(idsind[u]))
                        {
                            wallLineIds = (ObjectId[])Common.Methods.ResizeArray(wallLineIds, wallLineIds.Count() + 1);
                            wallLineIds[wallLineIds.Count() - 1] = idsind[u];
                        }

                    // A wrong count sets writeNumber, which prints how many lines were needed and
                    // how many were found, then repeats the prompt.
                    if (wallLineIds.Count() != numberOfWallLinesToBeSelected)
                    {
                        writeNumber = true;
                        loop = true;
                    }
                    else loop = false;

                }
                else loop = false;

                if (writeNumber == true)
                    aCommon.Methods.pln(string.Format("\nThis command needs you to select {0} wall lines and you selected {1}.\nPlease select again.", numberOfWallLinesToBeSelected, wallLineIds.Count()));
            } while (loop == true);

            ed.PointMonitor -= new PointMonitorEventHandler(Methods.pointMonitor_WallLine);

            return wallLineIds;
        }
    }
}
