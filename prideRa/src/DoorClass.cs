/*
 * Builds a 2D door-opening block definition in the active AutoCAD drawing. Every DoorClass
 * constructor calls setDefaults to reset the static settings, overwrites some of them from its
 * arguments, and then calls makeDoor. makeDoor names a new block from the software name and a
 * formatted date-time, then fills it in makeDoor2d. makeDoor2d opens one transaction and adds leaf
 * polylines chosen by OpeningDraw.doorOpenAngle, optional jambs and two wall lines across the
 * opening. It tags each entity with xdata and commits. All settings live in static fields, so each
 * construction overwrites the values seen by earlier instances and by getBlockName2d.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using aCommon;

using Cad = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace prideRa
{
    public class DoorClass
    {
        // Fields

        // private accessors
        private static Point3dCollection _cornerPoints;
        /// <summary>
        /// Base point for all geometry. setDefaults resets it to the origin on every construction,
        /// so a value set through the public setter beforehand is replaced, and the door is drawn
        /// around the block's own base point.
        /// </summary>
        private static Point3d _startPoint;
        private static double _wallHeight;
        private static bool _drawDoor;
        private static double _doorHeight;
        /// <summary>
        /// Width of one leaf and radius of its swing arc; doorOpening() doubles it when double
        /// doors are drawn.
        /// </summary>
        private static double _doorSize;
        /// <summary>
        /// Thickness of a leaf, used for the short sides of each leaf outline in
        /// makeDoorPolyline2d; no constructor argument sets it, so it stays at its default.
        /// </summary>
        private static double _doorWidth;
        private static bool _drawDoubleDoors;
        private static bool _jambsOnOff;
        /// <summary>
        /// jambWidth is measured along the wall (the x direction) and jambDepth across it (y), as
        /// the offsets in makeDoor2d and jambY() use them.
        /// </summary>
        private static double _jambWidth;
        private static double _jambDepth;
        private static LayerTableRecord _doorLayer;
        private static LayerTableRecord _doorJambLayer;
        private static LayerTableRecord _wallLayer;
        /// <summary>
        /// Name of the most recently created block; makeDoor sets it before makeDoor2d reads it.
        /// </summary>
        private static string _blockName2d;
        private static double _wallWidth;
        private static InsideWallJustification _wallJustification;

        // public accessors
        public static Point3dCollection cornerPoints
        {
            get { return _cornerPoints; }
            set { _cornerPoints = value; }
        }
        public static Point3d startPoint
        {
            get { return _startPoint; }
            set { _startPoint = value; }
        }
        private static double wallHeight
        {
            get { return _wallHeight; }
            set { _wallHeight = value; }
        }
        private static bool drawDoor
        {
            get { return _drawDoor; }
            set { _drawDoor = value; }
        }
        private static double doorHeight
        {
            get { return _doorHeight; }
            set { _doorHeight = value; }
        }
        private static double doorSize
        {
            get { return _doorSize; }
            set { _doorSize = value; }
        }
        private static double doorWidth
        {
            get { return _doorWidth; }
            set { _doorWidth = value; }
        }
        private static bool drawDoubleDoors
        {
            get { return _drawDoubleDoors; }
            set { _drawDoubleDoors = value; }
        }
        private static bool jambsOnOff
        {
            get { return _jambsOnOff; }
            set { _jambsOnOff = value; }
        }
        private static double jambWidth
        {
            get { return _jambWidth; }
            set { _jambWidth = value; }
        }
        private static double jambDepth
        {
            get { return _jambDepth; }
            set { _jambDepth = value; }
        }
        private static LayerTableRecord doorLayer
        {
            get { return _doorLayer; }
            set { _doorLayer = value; }
        }
        private static LayerTableRecord doorJambLayer
        {
            get { return _doorJambLayer; }
            set { _doorJambLayer = value; }
        }
        private static LayerTableRecord wallLayer
        {
            get { return _wallLayer; }
            set { _wallLayer = value; }
        }
        public static string blockName2d
        {
            get { return _blockName2d; }
            set { _blockName2d = value; }
        }
        private static double wallWidth
        {
            get { return _wallWidth; }
            set { _wallWidth = value; }
        }
        public static InsideWallJustification wallJustification
        {
            get { return _wallJustification; }
            set { _wallJustification = value; }
        }

        // Methods

        // setDefaults
        private void setDefaults()
        {
            // Resets the shared settings before a constructor applies its own. wallHeight and the
            // three layer fields are not touched here, so a constructor that doesn't pass them
            // keeps whatever the previous construction stored.
            startPoint = Point3d.Origin;
            wallWidth = 12.0;
            drawDoor = true;
            doorHeight = 48.0;
            doorSize = 60.0;
            doorWidth = 2.0;
            drawDoubleDoors = true;
            jambsOnOff = true;
            jambWidth = 4.0;
            jambDepth = 6.0;
            wallJustification = InsideWallJustification.Center;
            wallWidth = 12.0;
            // Called here so it runs before makeDoor2d reads the Methods.radNNN angles.
            Methods.setAngles();
        }

        // constructor
        public DoorClass(double _wallHeight, double _wallWidth, bool _drawDoor, double _doorHeight, double _doorSize, bool _drawDoubleDoors, bool _jambsOnOff, double _jambWidth, double _jambDepth, 
            LayerTableRecord _doorLayer, LayerTableRecord _doorJambLayer, LayerTableRecord _wallLayer)
        {
            // Defaults first, then the arguments override them, and only then makeDoor, because
            // makeDoor2d reads the static fields while drawing.
            setDefaults();
            wallHeight = _wallHeight;
            wallWidth = _wallWidth;
            drawDoor = _drawDoor;
            doorHeight = _doorHeight;
            doorSize = _doorSize;
            drawDoubleDoors = _drawDoubleDoors;
            jambsOnOff = _jambsOnOff;
            jambWidth = _jambWidth;
            jambDepth = _jambDepth;
            doorLayer = _doorLayer;
            doorJambLayer = _doorJambLayer;
            wallLayer = _wallLayer;
            makeDoor();
        }

        // constructor
        public DoorClass(double _wallHeight, bool _drawDoor, double _doorHeight, double _doorSize)
        {
            setDefaults();
            wallHeight = _wallHeight;
            drawDoor = _drawDoor;
            doorHeight = _doorHeight;
            doorSize = _doorSize;
            // This form always draws a single leaf with no jambs and zero jamb size, so
            // makeDoorPolyline2d shifts the leaves half a wall width, and line02 starts doorSize
            // from startPoint.
            drawDoubleDoors = false;
            jambsOnOff = false;
            jambWidth = 0.0;
            jambDepth = 0.0;
            makeDoor();
        }

        // constructor
        public DoorClass()
        {
            // Uses only the defaults: a 12-unit wall and 60-unit double doors with 4 by 6 jambs.
            // wallHeight keeps its previous static value, which is 0 before any other
            // construction.
            setDefaults();
            makeDoor();
        }

        // makeDoor
        private void makeDoor()
        {
            // The block name is only as distinct as the formatted date-time string it ends with.
            blockName2d = String.Format("{0}.{1}", Commands.psDrawDoorsSoftwareName, Common.Methods.dateTimeFormatted());
            makeDoor2d();
        }

        // getter
        public string getBlockName2d()
        {
            // Reads the shared static, so it reports the block from the latest construction of any
            // DoorClass.
            return blockName2d;
        }

        // makeDoor2d
        private static void makeDoor2d()
        {
            // All objects below belong to this one transaction, and none of them are kept unless
            // Commit is reached before disposal.
            Document doc = Cad.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                BlockTable acBlkTbl;
                // Opened for write because a new record is added to it.
                acBlkTbl = acTrans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;

                BlockTableRecord acBlkTblRec = new BlockTableRecord();
                // An origin at 0,0,0 matches startPoint's default, so startPoint becomes the
                // block's base point.
                acBlkTblRec.Name = blockName2d;
                acBlkTblRec.Origin = new Point3d(0, 0, 0);

                acBlkTbl.Add(acBlkTblRec);
                // Registering the record here makes it database-resident, so the entities appended
                // later get ObjectIds and handles.
                acTrans.AddNewlyCreatedDBObject(acBlkTblRec, true);

                Polyline2d pl2d0, pl2d1, pl2d2, pl2d3;
                Point3d acPt3d;
                JambClass jamb;

                if (drawDoor)
                {
                    // Reset so that an unrecognized doorOpenAngle leaves all four null. No leaves
                    // are drawn then, though jambs and wall lines still are.
                    pl2d0 = null;
                    pl2d1 = null;
                    pl2d2 = null;
                    pl2d3 = null;

                    // Polys 0 and 1 hinge on the jamb face at jambY() + jambDepth, and polys 2 and
                    // 3 on the face at jambY(). Polys 1 and 3 hinge on the far side, at jambWidth
                    // + doorOpening() along x. Each point passed is the open leaf's free tip. The
                    // bulge is tan(swing/4) for this branch's swing: 0.916331 for 170, 0.414214
                    // for 90 and 0.198912 for 45. A negative bulge arcs clockwise.
                    if (OpeningDraw.doorOpenAngle == "170")
                    {
                        /// POLY 0, JAMB 1
                        pl2d0 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad090,
                            startPoint.Polar(Methods.rad090, (wallWidth - jambDepth) / 2.0 + jambDepth).Polar(0.0, jambWidth).Polar(Methods.rad170, doorSize),
                            Methods.rad350, Methods.rad080, Methods.rad170, 0.0, Methods.rad010, Methods.rad100, Methods.rad190, Methods.rad280,
                            -0.916331);

                        /// POLY 1, JAMB 1
                        pl2d1 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad090,
                            startPoint.Polar(Methods.rad090, (wallWidth - jambDepth) / 2.0 + jambDepth).Polar(0.0, jambWidth + doorOpening()).Polar(Methods.rad010, doorSize),
                            Methods.rad190, Methods.rad100, Methods.rad010, Methods.rad180, Methods.rad170, Methods.rad080, Methods.rad350, Methods.rad260,
                            0.916331);

                        /// POLY 2, JAMB 2
                        pl2d2 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad270,
                            startPoint.Polar(Methods.rad090, (wallWidth - jambDepth) / 2.0).Polar(0.0, jambWidth).Polar(Methods.rad190, doorSize),
                            Methods.rad010, Methods.rad280, Methods.rad190, 0.0, Methods.rad350, Methods.rad260, Methods.rad170, Methods.rad080,
                            0.916331);

                        /// POLY 3, JAMB 2
                        pl2d3 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad270,
                            startPoint.Polar(Methods.rad090, (wallWidth - jambDepth) / 2.0).Polar(0.0, jambWidth + doorOpening()).Polar(Methods.rad350, doorSize),
                            Methods.rad170, Methods.rad260, Methods.rad350, Methods.rad180, Methods.rad190, Methods.rad280, Methods.rad010, Methods.rad100,
                            -0.916331);
                    }
                    else if (OpeningDraw.doorOpenAngle == "090")
                    {
                        /// POLY 0, JAMB 1
                        pl2d0 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad090,
                            startPoint.Polar(0.0, jambWidth).Polar(Methods.rad090, doorSize + (wallWidth - jambDepth) / 2.0 + jambDepth),
                            Methods.rad270, 0.0, Methods.rad090, 0.0, Methods.rad090, Methods.rad180, Methods.rad270, 0.0, -0.414214);

                        /// POLY 1, JAMB 1
                        pl2d1 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad090,
                            startPoint.Polar(0.0, jambWidth + doorOpening()).Polar(Methods.rad090, doorSize + (wallWidth - jambDepth) / 2.0 + jambDepth),
                            Methods.rad270, Methods.rad180, Methods.rad090, Methods.rad180, Methods.rad090, 0.0, Methods.rad270, Methods.rad180,
                            0.414214);

                        /// POLY 2, JAMB 2
                        pl2d2 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad270,
                            startPoint.Polar(0.0, jambWidth).Polar(Methods.rad090, (wallWidth - jambDepth) / 2.0 - doorSize),
                            Methods.rad090, 0.0, Methods.rad270, 0.0, Methods.rad270, Methods.rad180, Methods.rad090, 0.0,
                            0.414214);

                        /// POLY 3, JAMB 2
                        pl2d3 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad270,
                            startPoint.Polar(0.0, jambWidth + doorOpening()).Polar(Methods.rad090, (wallWidth - jambDepth) / 2.0 - doorSize),
                            Methods.rad090, Methods.rad180, Methods.rad270, Methods.rad180, Methods.rad270, 0.0, Methods.rad090, Methods.rad180,
                            -0.414214);
                    }
                    else if (OpeningDraw.doorOpenAngle == "045")
                    {
                        /// POLY 0, JAMB 1
                        pl2d0 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad090,
                            startPoint.Polar(Methods.rad090, (wallWidth - jambDepth) / 2.0 + jambDepth).Polar(0.0, jambWidth).Polar(Methods.rad045, doorSize),
                            Methods.rad225, Methods.rad315, Methods.rad045, 0.0, Methods.rad135, Methods.rad225, Methods.rad315, Methods.rad045,
                            -0.198912);

                        /// POLY 1, JAMB 1
                        pl2d1 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad090,
                            startPoint.Polar(Methods.rad090, (wallWidth - jambDepth) / 2.0 + jambDepth).Polar(0.0, jambWidth + doorOpening()).Polar(Methods.rad135, doorSize),
                            Methods.rad315, Methods.rad225, Methods.rad135, Methods.rad180, Methods.rad045, Methods.rad315, Methods.rad225,
                            Methods.rad135, 0.198912);

                        /// POLY 2, JAMB 2
                        pl2d2 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad270,
                            startPoint.Polar(Methods.rad090, (wallWidth - jambDepth) / 2.0).Polar(0.0, jambWidth).Polar(Methods.rad315, doorSize),
                            Methods.rad135, Methods.rad045, Methods.rad315, 0.0, Methods.rad225, Methods.rad135, Methods.rad045, Methods.rad315,
                            0.198912);

                        /// POLY 3, JAMB 2
                        pl2d3 = makeDoorPolyline2d(drawDoubleDoors, jambsOnOff, wallWidth, Methods.rad270,
                            startPoint.Polar(Methods.rad090, (wallWidth - jambDepth) / 2.0).Polar(0.0, jambWidth + doorOpening()).Polar(Methods.rad225, doorSize),
                            Methods.rad045, Methods.rad135, Methods.rad225, Methods.rad180, Methods.rad315, Methods.rad045, Methods.rad135,
                            Methods.rad225, -0.198912);
                    }

                    // The door layer is applied only when one was passed. Each leaf is appended
                    // before its xdata call because its ObjectId is null until it is in the
                    // database.
                    if (pl2d0 != null)
                    {
                        if (doorLayer != null) pl2d0.Layer = doorLayer.Name;
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, pl2d0);
                        applyDoorXData(DoorClass.xDataDoorUL, pl2d0.ObjectId);
                    }

                    if (pl2d1 != null)
                    {
                        if (doorLayer != null) pl2d1.Layer = doorLayer.Name;
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, pl2d1);
                        applyDoorXData(DoorClass.xDataDoorUR, pl2d1.ObjectId);
                    }

                    if (pl2d2 != null)
                    {
                        if (doorLayer != null) pl2d2.Layer = doorLayer.Name;
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, pl2d2);
                        applyDoorXData(DoorClass.xDataDoorLL, pl2d2.ObjectId);
                    }

                    if (pl2d3 != null)
                    {
                        if (doorLayer != null) pl2d3.Layer = doorLayer.Name;
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, pl2d3);
                        applyDoorXData(DoorClass.xDataDoorLR, pl2d3.ObjectId);
                    }

                    /// ADD JAMBS
                    if (jambsOnOff == true)
                    {
                        // With defaults and startPoint at the origin, the jambs start at (0,3) and
                        // (124,3).
                        acPt3d = jambOneStartPoint();
                        jamb = new JambClass(acPt3d, jambWidth, jambDepth, doorJambLayer);
                        // A null jamb2d is skipped without error.
                        if (jamb.jamb2d != null)
                        {
                            addEntityToBlockDefinition(acTrans, acBlkTblRec, jamb.jamb2d);
                            applyDoorXData(DoorClass.xDataDoorJamb, jamb.jamb2d.ObjectId);
                        }

                        acPt3d = jambTwoStartPoint();
                        jamb = new JambClass(acPt3d, jambWidth, jambDepth, doorJambLayer);
                        if (jamb.jamb2d != null)
                        {
                            addEntityToBlockDefinition(acTrans, acBlkTblRec, jamb.jamb2d);
                            applyDoorXData(DoorClass.xDataDoorJamb, jamb.jamb2d.ObjectId);
                        }
                    }
                }

                // Wall lines run across the wall at each end of the opening and are drawn whether
                // or not doors are.
                Line line01 = new Line(openingLine01StartPoint(), openingLine01EndPoint());
                Line line02 = new Line(openingLine02StartPoint(), openingLine02EndPoint());

                if (line01 != null && line02 != null)
                {
                    if (wallLayer != null) line01.Layer = wallLayer.Name;
                    if (wallLayer != null) line02.Layer = wallLayer.Name;
                    // Both lines are appended before either xdata call, since each call stores the
                    // other line's handle, which exists only once that line is in the database.
                    addEntityToBlockDefinition(acTrans, acBlkTblRec, line01);
                    addEntityToBlockDefinition(acTrans, acBlkTblRec, line02);

                    // Cross-links the opening's two ends: line01 stores line02's handle and line02
                    // stores line01's, each with wallHeight and doorHeight.
                    Wall.applyWallXData(Wall.xDataWallOpeningJamb, line02.Handle.ToString(), wallHeight, doorHeight, line01.ObjectId);
                    Wall.applyWallXData(Wall.xDataWallOpeningJamb, line01.Handle.ToString(), wallHeight, doorHeight, line02.ObjectId);
                }

                // Commits the block record and every entity added to it in this transaction.
                acTrans.Commit();
            }
        }

        // addEntityToBlockDefinition
        private static void addEntityToBlockDefinition(Transaction acTrans, BlockTableRecord btr, Entity ent)
        {
            // Appends to the block definition rather than to model space. AddNewlyCreatedDBObject
            // hands the new entity to the transaction.
            btr.AppendEntity(ent);
            acTrans.AddNewlyCreatedDBObject(ent, true);
        }

        // jambOneStartPoint
        private static Point3d jambOneStartPoint()
        {
            // Places jamb 1 jambY() above startPoint, centring it across the wall; wallWidth 12
            // and jambDepth 6 give y = 3. With zero wall width or jamb depth the drawing origin is
            // returned instead.
            return (wallWidth > 0.0 && jambDepth > 0.0 ? startPoint.Polar(Methods.rad090, jambY()) : Point3d.Origin);
        }

        // jambTwoStartPoint
        private static Point3d jambTwoStartPoint()
        {
            // The offset skips the opening plus jamb 1's width: double 60-unit doors give 120 + 4
            // = 124.
            double offset = doorOpening() + jambWidth;

            // This test also requires jambWidth > 0. When any test fails, the result is
            // (offset,0,0) on the x-axis, not relative to startPoint.
            return (wallWidth > 0.0 && jambWidth > 0.0 && jambDepth > 0.0 ? jambOneStartPoint().Polar(0.0, offset) : new Point3d(offset, 0.0, 0.0));
        }

        // doorOpening
        private static double doorOpening()
        {
            // Defaults: 60 * 2 = 120 for double doors, 60 for a single leaf.
            return (drawDoubleDoors == true ? doorSize * 2.0 : doorSize);
        }

        // openingLine01StartPoint
        private static Point3d openingLine01StartPoint()
        {
            return startPoint;
        }

        // openingLine01EndPoint
        private static Point3d openingLine01EndPoint()
        {
            return startPoint.Polar(Methods.rad090, wallWidth);
        }

        // openingLine02StartPoint
        private static Point3d openingLine02StartPoint()
        {
            // With doors the far end also clears both jamb widths: 120 + 2 * 4 = 128 with
            // defaults. Without doors it is just doorOpening(), 120.
            return (drawDoor ? startPoint.Polar(0.0, doorOpening() + (2.0 * jambWidth)) : startPoint.Polar(0.0, doorOpening()));
        }

        // openingLine02EndPoint
        private static Point3d openingLine02EndPoint()
        {
            return openingLine02StartPoint().Polar(Methods.rad090, wallWidth);
        }

        // jambXRight
        private static double jambXRight()
        {
            return (doorSize - jambWidth);
        }

        // jambY
        private static double jambY()
        {
            // The gap on each side that centres a jamb of jambDepth in the wall: (12 - 6) / 2 = 3.
            return ((wallWidth - jambDepth) / 2.0);
        }

        // makeDoorPolyline2d
        private static Polyline2d makeDoorPolyline2d(bool drawDoubleDoors, bool drawJambs, double wallWidth, double wallAngle, Point3d startPoint, double angleA, double angleB, double angleC, double angleD, double angleE, double angleF, double angleG, double angleH, double bulge)
        {
            // Here drawDoubleDoors, wallWidth and startPoint are the parameters, which hide the
            // static fields, while doorSize and doorWidth come from the statics. Traced for the
            // 090 pl2d0 call with defaults: the start is (4,69), col[1] is the hinge (4,9), col[2]
            // is (6,9), col[3] is (6,69), col[4] is (4,69) and col[5] is (64,9).
            Point3dCollection col = new Point3dCollection();

            if (!drawJambs)
            {
                // Without jambs the leaf is moved half a wall width along wallAngle.
                startPoint = startPoint.Polar(wallAngle, wallWidth / 2.0);
            }

            col.Add(startPoint); // col[0]
            col.Add(col[0].Polar(angleA, doorSize));
            col.Add(col[1].Polar(angleB, doorWidth));
            col.Add(col[2].Polar(angleC, doorSize));
            // Repeating col[0] closes the leaf outline, so the next segment, col[4] to col[5], can
            // carry the swing arc to the leaf's closed tip.
            col.Add(col[0]);
            col.Add(col[1].Polar(angleD, doorSize));

            if (drawDoubleDoors)
            {
                // pt is the second leaf's hinge, two leaf widths from col[1], and col[6] to
                // col[10] draw that leaf, ending back at its tip. For 090 with defaults, pt is
                // (124,9), col[6] (124,69), col[7] (122,69), col[8] (122,9), col[9] (124,9) and
                // col[10] (124,69).
                Point3d pt = col[1].Polar(angleD, doorSize * 2.0);
                col.Add(pt.Polar(angleE, doorSize));
                col.Add(col[6].Polar(angleF, doorWidth));
                col.Add(col[7].Polar(angleG, doorSize));
                col.Add(col[8].Polar(angleH, doorWidth));
                col.Add(col[9].Polar(angleE, doorSize));
            }

            DoubleCollection bulges = new DoubleCollection();

            // draws door open arc segment
            for (int i = 0; i < col.Count; i++)
            {
                // There is one bulge per vertex, and each applies to the segment leaving that
                // vertex. A single leaf has 6 vertices with bulges on 4 and 5, so the arc runs
                // from col[4] to col[5]. Double doors have 11 vertices, and 11 / 2 = 5 in integer
                // division, so bulges on 4 and 5 arc col[4] to col[5] and col[5] to col[6], one
                // arc per leaf.
                if (drawDoubleDoors == false)
                {
                    if (i < (col.Count - 2))
                        bulges.Add(0.0);
                    else
                        bulges.Add(bulge);
                }
                else
                {
                    if ((i == ((col.Count / 2) - 1)) || (i == (col.Count / 2)))
                        bulges.Add(bulge);
                    else
                        bulges.Add(0.0);
                }
            }

            // An open SimplePoly at elevation 0 with zero widths; the vertex and bulge collections
            // have equal counts.
            Polyline2d pl2d = new Polyline2d(Poly2dType.SimplePoly, col, 0.0, false, 0.0, 0.0, bulges);

            return pl2d;
        }

        // applyDoorXData
        private static void applyDoorXData(string xDataTitle, ObjectId id)
        {
            // The xdata group opens with the software name as its registered application, followed
            // by the tag string.
            ResultBuffer rb = new ResultBuffer();
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDrawDoorsSoftwareName));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));

            dictionaryTools.Methods.AddXData(id, rb);
        }

        /// <summary>
        /// Tags written by applyDoorXData: pl2d0 to pl2d3 get DoorUL, DoorUR, DoorLL and DoorLR in
        /// that order, and both jambs share DoorJamb.
        /// </summary>
        public static string xDataDoorUL = "DoorUL";
        public static string xDataDoorUR = "DoorUR";
        public static string xDataDoorLL = "DoorLL";
        public static string xDataDoorLR = "DoorLR";
        public static string xDataDoorJamb = "DoorJamb";

        public enum InsideWallJustification{Inset, Center, Offset};
    }
}
