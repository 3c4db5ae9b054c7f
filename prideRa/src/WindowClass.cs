/*
 * Builds a 2D plan block of a window in the active AutoCAD drawing. Constructors load the window
 * settings into static fields, defaults first and then the arguments, and call makeWindow.
 * makeWindow names a new block and has makeWindow2d draw jambs, frame lines, glass panes, sills
 * and wall-end lines into it inside one transaction. Each piece gets XData naming its role, and
 * the two wall-end lines also get wall XData that links each one to the other's handle. Because
 * every setting is static, the latest construction decides what makeWindow2d draws and what
 * getBlockName2d returns.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace prideRa
{
    /// <summary>
    /// All state is static and shared by every instance. Creating an instance only runs a
    /// constructor, which sets the fields and builds one block definition before returning.
    /// </summary>
    public class WindowClass
    {
        public static Entity[] entities2D;
        static Point3dCollection _cornerPoints;
        public static Point3dCollection cornerPoints { get { return _cornerPoints; } set { _cornerPoints = value; } }

        /// <summary>
        /// Lower-left corner of the opening in block coordinates. Sill and wall lines are measured
        /// from it along X, and across the wall thickness along Methods.rad090. Every constructor
        /// resets it to Point3d.Origin through setDefaults.
        /// </summary>
        static Point3d _startPoint;
        public static Point3d startPoint { get { return _startPoint; } set { _startPoint = value; } }

        static double _wallHeight;
        static double wallHeight { get { return _wallHeight; } set { _wallHeight = value; } }
        
        static double _headerHeight;
        static double headerHeight { get { return _headerHeight; } set { _headerHeight = value; } }
        /// <summary>
        /// Never passed in: it is headerHeight minus windowHeight, recomputed after both have been
        /// set.
        /// </summary>
        static double _sillHeight;
        static double sillHeight { get { return _sillHeight; } set { _sillHeight = value; } }
        static double _windowHeight;
        static double windowHeight { get { return _windowHeight; } set { _windowHeight = value; } }
        static double _openingWidth;
        static double openingWidth { get { return _openingWidth; } set { _openingWidth = value; } }
        /// <summary>
        /// Both 0 and 1 draw a single glass line. Two or more split the opening with middle jambs,
        /// but only when jambs are on.
        /// </summary>
        static int _panes;
        static int panes { get { return _panes; } set { _panes = value; } }
        static bool _jambsOnOff;
        static bool jambsOnOff { get { return _jambsOnOff; } set { _jambsOnOff = value; } }
        static double _jambWidth;
        static double jambWidth { get { return _jambWidth; } set { _jambWidth = value; } }
        static double _jambDepth;
        static double jambDepth { get { return _jambDepth; } set { _jambDepth = value; } }

        /// <summary>
        /// Layers for each part. When a layer is null, the entity's Layer is left unset.
        /// </summary>
        static LayerTableRecord _windowLayer;
        static LayerTableRecord windowLayer { get { return _windowLayer; } set { _windowLayer = value; } }
        static LayerTableRecord _windowJambLayer;
        static LayerTableRecord windowJambLayer { get { return _windowJambLayer; } set { _windowJambLayer = value; } }
        static LayerTableRecord _windowGlassLayer;
        static LayerTableRecord windowGlassLayer { get { return _windowGlassLayer; } set { _windowGlassLayer = value; } }
        static LayerTableRecord _windowSillLayer;
        static LayerTableRecord windowSillLayer { get { return _windowSillLayer; } set { _windowSillLayer = value; } }
        static LayerTableRecord _wallLayer;
        static LayerTableRecord wallLayer { get { return _wallLayer; } set { _wallLayer = value; } }

        static string _blockName2d;
        public static string blockName2d { get { return _blockName2d; } set { _blockName2d = value; } }

        /// <summary>
        /// Wall thickness, measured from startPoint along Methods.rad090. Only the constructor that
        /// takes _wallWidth sets it; the others keep the 12.0 default.
        /// </summary>
        static double _wallWidth;
        static double wallWidth { get { return _wallWidth; } set { _wallWidth = value; } }

        public enum InsideWallJustification
        {
            Inset, 
            Center, 
            Offset
        }
        static InsideWallJustification _wallJustification;
        public static InsideWallJustification wallJustification { get { return _wallJustification; } set { _wallJustification = value; } }

        /// <summary>
        /// Resets the shared settings before a constructor overrides some of them. Layers and
        /// blockName2d are not touched here, so a constructor that takes no layers keeps whatever
        /// an earlier construction stored, or null at first. Methods.setAngles runs here, ahead of
        /// makeWindow, whose drawing uses Methods.rad090 and Methods.rad270.
        /// </summary>
        private void setDefaults()
        {
            startPoint = Point3d.Origin;
            wallHeight = 96.0;
            headerHeight = 96.0;
            windowHeight = 48.0;
            // With these defaults this is 96 - 48 = 48.
            sillHeight = headerHeight - windowHeight;
            openingWidth = 60.0;
            panes = 3;
            jambsOnOff = true;
            jambWidth = 4.0;
            jambDepth = 6.0;
            wallJustification = InsideWallJustification.Center;
            wallWidth = 12.0;
            Methods.setAngles();
        }

        /// <summary>
        /// Full form without a wall width, so wallWidth stays at the 12.0 default. The block is
        /// built before the constructor returns.
        /// </summary>
        public WindowClass(double _wallHeight, double _headerHeight, double _windowHeight, double _openingWidth, int _panes, bool _jambsOnOff, double _jambWidth, double _jambDepth, LayerTableRecord _windowLayer, LayerTableRecord _windowJambLayer, LayerTableRecord _windowGlassLayer, LayerTableRecord _windowSillLayer, LayerTableRecord _wallLayer)
        {
            setDefaults();
            wallHeight = _wallHeight;
            headerHeight = _headerHeight;
            windowHeight = _windowHeight;
            openingWidth = _openingWidth;
            // Recomputed because headerHeight and windowHeight have just replaced the values
            // setDefaults used.
            sillHeight = headerHeight - windowHeight;
            panes = _panes;
            jambsOnOff = _jambsOnOff;
            jambWidth = _jambWidth;
            jambDepth = _jambDepth;
            windowLayer = _windowLayer;
            windowJambLayer = _windowJambLayer;
            windowGlassLayer = _windowGlassLayer;
            windowSillLayer = _windowSillLayer;
            wallLayer = _wallLayer;
            makeWindow();
        }

        public WindowClass(double _wallHeight, double _wallWidth, double _headerHeight, double _windowHeight, double _openingWidth, int _panes, bool _jambsOnOff, double _jambWidth, double _jambDepth, LayerTableRecord _windowLayer, LayerTableRecord _windowJambLayer, LayerTableRecord _windowGlassLayer, LayerTableRecord _windowSillLayer, LayerTableRecord _wallLayer)
        {
            setDefaults();
            wallHeight = _wallHeight;
            wallWidth = _wallWidth;
            headerHeight = _headerHeight;
            windowHeight = _windowHeight;
            openingWidth = _openingWidth;
            sillHeight = headerHeight - windowHeight;
            panes = _panes;
            jambsOnOff = _jambsOnOff;
            jambWidth = _jambWidth;
            jambDepth = _jambDepth;
            windowLayer = _windowLayer;
            windowJambLayer = _windowJambLayer;
            windowGlassLayer = _windowGlassLayer;
            windowSillLayer = _windowSillLayer;
            wallLayer = _wallLayer;
            makeWindow();
        }

        /// <summary>
        /// Short form: jambs are off, so makeWindow2d takes the no-jamb branch and draws one glass
        /// line. No layers are assigned here.
        /// </summary>
        public WindowClass(double _wallHeight, double _headerHeight, double _windowHeight, double _openingWidth)
        {
            setDefaults();
            wallHeight = _wallHeight;
            headerHeight = _headerHeight;
            windowHeight = _windowHeight;
            openingWidth = _openingWidth;
            sillHeight = headerHeight - windowHeight;
            panes = 1;
            jambsOnOff = false;
            jambWidth = 0.0;
            jambDepth = 0.0;
            makeWindow();
        }

        /// <summary>
        /// Default window: a 60-wide opening with 3 panes and 4 by 6 jambs in a 12-wide, 96-high
        /// wall.
        /// </summary>
        public WindowClass()
        {
            setDefaults();
            makeWindow();
        }

        /// <summary>
        /// The block name joins the software name and the current formatted time. BlockTable.Add
        /// does not accept a name already in the table, so each build depends on the formatted time
        /// differing from earlier builds.
        /// </summary>
        public void makeWindow()
        {
            blockName2d = Commands.psDrawWindowsSoftwareName + "." + Common.Methods.dateTimeFormatted();
            makeWindow2d();
        }

        /// <summary>
        /// Returns the shared static name. That is the block from the most recent build by any
        /// instance, not necessarily this one.
        /// </summary>
        public string getBlockName2d()
        {
            return blockName2d;
        }

        /// <summary>
        /// Role tags stored as the string in each window entity's XData, after the software's
        /// application name.
        /// </summary>
        public static string xDataWindowLine = "WindowLine";
        public static string xDataWindowJamb = "WindowJamb";
        public static string xDataWindowGlass = "WindowGlass";
        public static string xDataWindowSill = "WindowSill";

        /// <summary>
        /// Reads only the static settings. Everything happens in one transaction: if an exception
        /// escapes before Commit, disposing the transaction aborts it, and neither the block record
        /// nor any entity stays in the drawing.
        /// </summary>
        public static void makeWindow2d()
        {
            Database acCurDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // blocktable instance & blocktable record instance
                BlockTable acBlkTbl = (BlockTable)acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForWrite);
                BlockTableRecord acBlkTblRec = new BlockTableRecord();

                //block name
                acBlkTblRec.Name = blockName2d;

                //block base point
                acBlkTblRec.Origin = new Point3d(0.0, 0.0, 0.0);

                //add blocktable record to the table
                acBlkTbl.Add(acBlkTblRec);
                // The record is added to the table and the transaction first. Entities appended
                // later then land in a database-resident record and receive ObjectIds for the
                // XData calls.
                acTrans.AddNewlyCreatedDBObject(acBlkTblRec, true);
                
                // Draw jambs
                if (jambsOnOff)
                {
                    // With defaults the left jamb starts jambY() = (12 - 6) / 2 = 3 from
                    // startPoint along Methods.rad090.
                    Point3d jambOneStart = jambOneStartPoint();
                    JambClass jambleft2d = new JambClass(jambOneStart, jambWidth, jambDepth, windowJambLayer);
                    if (jambleft2d.jamb2d != null)
                    {
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, jambleft2d.jamb2d);
                        applyWindowXData(xDataWindowJamb, jambleft2d.jamb2d.ObjectId);
                    }
                    // The right jamb starts openingWidth - jambWidth further along X: 60 - 4 = 56
                    // with defaults, so both end jambs fit within the 60-wide opening.
                    Point3d jambTwoStart = jambTwoStartPoint();
                    JambClass jambright2d = new JambClass(jambTwoStart, jambWidth, jambDepth, windowJambLayer);
                    if (jambright2d.jamb2d != null)
                    {
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, jambright2d.jamb2d);
                        applyWindowXData(xDataWindowJamb, jambright2d.jamb2d.ObjectId);
                    }

                    // The frame lines join facing corner points of the two end jambs, as exposed
                    // by JambClass.
                    Line lineBot2d = new Line(jambleft2d.rightBotPoint, jambright2d.leftBotPoint);
                    if (lineBot2d != null)
                    {
                        if (windowLayer != null) lineBot2d.Layer = windowLayer.Name;
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, lineBot2d);
                        applyWindowXData(xDataWindowLine, lineBot2d.ObjectId);
                    }
                    Line lineTop2d = new Line(jambleft2d.rightTopPoint, jambright2d.leftTopPoint);
                    if (lineTop2d != null)
                    {
                        if (windowLayer != null) lineTop2d.Layer = windowLayer.Name;
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, lineTop2d);
                        applyWindowXData(xDataWindowLine, lineTop2d.ObjectId);
                    }
                    // Zero panes is treated like one, so getPaneLength is never reached with panes
                    // of 0 from here.
                    if (panes == 0 || panes == 1)
                    {
                        Line glass2d = new Line(jambleft2d.rightMidPoint, jambright2d.leftMidPoint);
                        if (glass2d != null)
                        {
                            if (windowGlassLayer != null) glass2d.Layer = windowGlassLayer.Name;
                            addEntityToBlockDefinition(acTrans, acBlkTblRec, glass2d);
                            applyWindowXData(xDataWindowGlass, glass2d.ObjectId);
                        }
                    }
                    else
                    {
                        // With defaults: (60 - 4 * (3 + 1)) / 3 = 44 / 3, about 14.67 per pane.
                        double paneLength = getPaneLength(openingWidth, jambWidth, panes);
                        Point3d paneStart = jambleft2d.rightMidPoint;
                        Point3d paneEnd = aCommon.GeomExt.Polar(paneStart, 0.0, paneLength);
                        // Each pass draws one pane line, then a middle jamb unless this is the
                        // last pane, then shifts both pane points by one jamb width plus one pane
                        // length. With defaults the second and third panes start 18.67 and 37.33
                        // after the first.
                        for (int i = 0; i < panes; i++)
                        {
                            Line paneLine = new Line(paneStart, paneEnd);
                            if (paneLine != null)
                            {
                                if (windowGlassLayer != null) paneLine.Layer = windowGlassLayer.Name;
                                addEntityToBlockDefinition(acTrans, acBlkTblRec, paneLine);
                                applyWindowXData(xDataWindowGlass, paneLine.ObjectId);
                            }
                            if (((i+1)) < panes)
                            {
                                // The middle jamb's start point is half a jamb depth from the pane
                                // end in the Methods.rad270 direction. It starts where the pane
                                // ends, filling the jambWidth gap before the next pane begins.
                                Point3d jambMidpoint = aCommon.GeomExt.Polar(paneEnd, Methods.rad270, jambDepth / 2);
                                JambClass middleJamb2d = new JambClass(jambMidpoint, jambWidth, jambDepth, windowJambLayer);
                                if (middleJamb2d.jamb2d != null)
                                {
                                    addEntityToBlockDefinition(acTrans, acBlkTblRec, middleJamb2d.jamb2d);
                                    applyWindowXData(xDataWindowJamb, middleJamb2d.jamb2d.ObjectId);
                                }
                            }
                            paneStart = aCommon.GeomExt.Polar(paneStart, 0.0, jambWidth + paneLength);
                            paneEnd = aCommon.GeomExt.Polar(paneEnd, 0.0, jambWidth + paneLength);
                        }

                    }

                }
                else // no jamb
                {
                    // Without jambs, one glass line runs at half the wall width from startPoint (6
                    // with the default 12 wall) across the full openingWidth. The panes setting is
                    // ignored in this branch.
                    Point3d centerStart = aCommon.GeomExt.Polar(startPoint, Methods.rad090, wallWidth / 2);
                    Line glass2d = new Line(centerStart, aCommon.GeomExt.Polar(centerStart, 0, openingWidth));
                    if (glass2d != null)
                    {
                        if (windowGlassLayer != null) glass2d.Layer = windowGlassLayer.Name;
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, glass2d);
                        applyWindowXData(xDataWindowGlass, glass2d.ObjectId);
                    }

                }
                // Sills are drawn on both wall faces when there are no jambs or when the jambs are
                // shallower than the wall. Jambs as deep as the wall or deeper leave no sill
                // lines.
                if (!jambsOnOff || jambDepth < wallWidth)
                {
                    // sill01 lies on the startPoint face and sill02 on the face wallWidth away
                    // along Methods.rad090. Both span openingWidth.
                    Line sill01 = new Line(sill01StartPoint(), sill01EndPoint());
                    if (sill01 != null)
                    {
                        if (windowSillLayer != null) sill01.Layer = windowSillLayer.Name;
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, sill01);
                        applyWindowXData(xDataWindowSill, sill01.ObjectId);
                    }
                    Line sill02 = new Line(sill02StartPoint(), sill02EndPoint());
                    if (sill02 != null)
                    {
                        if (windowSillLayer != null) sill02.Layer = windowSillLayer.Name;
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, sill02);
                        applyWindowXData(xDataWindowSill, sill02.ObjectId);
                    }
                }
                // The wall-end lines close the opening across the wall thickness at each side.
                // They are drawn in every case, with or without jambs.
                Line wallLeft2d = new Line(sill01StartPoint(), sill02StartPoint());
                Line wallRight2d = new Line(sill01EndPoint(), sill02EndPoint());
                if (wallLeft2d != null && wallRight2d != null)
                {
                    if (wallLayer != null) wallLeft2d.Layer = wallLayer.Name;
                    if (wallLayer != null) wallRight2d.Layer = wallLayer.Name;
                    // Both lines are appended before any wall XData is written. Each line's XData
                    // stores the other line's handle, which exists only once that line is in the
                    // database.
                    addEntityToBlockDefinition(acTrans, acBlkTblRec, wallLeft2d);
                    addEntityToBlockDefinition(acTrans, acBlkTblRec, wallRight2d);

                    // Cross-links the pair: the left line records the right line's handle and the
                    // right records the left's, each with the wall, header and sill heights.
                    Wall.applyWallXData(Wall.xDataWallWindowJamb, wallRight2d.Handle.ToString(), wallHeight, headerHeight, sillHeight, wallLeft2d.ObjectId);
                    Wall.applyWallXData(Wall.xDataWallWindowJamb, wallLeft2d.Handle.ToString(), wallHeight, headerHeight, sillHeight, wallRight2d.ObjectId);

                }
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Appends the entity to the block definition and registers it with the transaction, whose
        /// commit makes it permanent. From here on the entity's ObjectId, which applyWindowXData
        /// needs, is valid.
        /// </summary>
        private static void addEntityToBlockDefinition(Transaction acTrans, BlockTableRecord btr, Entity ent)
        {
            btr.AppendEntity(ent);
            acTrans.AddNewlyCreatedDBObject(ent, true);

        }

        /// <summary>
        /// Falls back to the origin, not startPoint, when the wall width or jamb depth is zero or
        /// negative.
        /// </summary>
        private static Point3d jambOneStartPoint()
        {
            if (wallWidth > 0 && jambDepth > 0) // inside wall
            {
                return aCommon.GeomExt.Polar(startPoint, Methods.rad090, jambY());
            }
            else
                return Point3d.Origin;

        }

        /// <summary>
        /// Builds on jambOneStartPoint, so it carries the same startPoint offset. The fallback is
        /// an absolute point on the X axis at openingWidth - jambWidth.
        /// </summary>
        private static Point3d jambTwoStartPoint()
        {
            if (wallWidth > 0 && jambWidth > 0 && jambDepth > 0) // inside wall
            {
                return aCommon.GeomExt.Polar(jambOneStartPoint(), 0.0, openingWidth - jambWidth);
            }
            else
                return new Point3d(openingWidth - jambWidth, 0.0, 0.0);

        }

        
        private static Point3d sill01StartPoint()
        {
            return startPoint;
           
        }
        private static Point3d sill01EndPoint()
        {
            return aCommon.GeomExt.Polar(startPoint, 0, openingWidth);
        }
        /// <summary>
        /// Offsetting by the whole wallWidth puts the second sill on the far wall face, 12 from
        /// startPoint with the default wall.
        /// </summary>
        private static Point3d sill02StartPoint()
        {
            return aCommon.GeomExt.Polar(startPoint, Methods.rad090, wallWidth);
        }
        private static Point3d sill02EndPoint()
        {
            return aCommon.GeomExt.Polar(sill02StartPoint(), 0, openingWidth);
        }



        private static double jambXRight()
        {
            return openingWidth - jambWidth;
        }
        /// <summary>
        /// Gap between a wall face and a jamb centred in the wall. It is negative when the jamb is
        /// deeper than the wall.
        /// </summary>
        private static double jambY()
        {
            return (wallWidth - jambDepth) / 2;
        }

        /// <summary>
        /// Builds a two-item XData buffer: the application name first, as XData groups require,
        /// then the role tag. The id must belong to an entity already added to the database.
        /// </summary>
        private static void applyWindowXData(string xDataTitle, ObjectId id)
        {
            ResultBuffer rb = new ResultBuffer();
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDrawWindowsSoftwareName));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));
            dictionaryTools.Methods.AddXData(id, rb);

        }

        /// <summary>
        /// Shares the opening between panes + 1 jambs and the panes themselves: openingWidth minus
        /// all jamb widths, divided by the pane count. For example, 60, 4 and 2 give (60 - 12) / 2
        /// = 24. The result is zero or negative once the jamb widths use up the opening.
        /// </summary>
        public static double getPaneLength(double openingWidth, double jambWidth, int panes)
        {
            double paneLength = (openingWidth - (jambWidth * (panes + 1))) / panes;
            return paneLength;
        }


    }
}
