/*
 * Inserts a door or window opening into a wall drawn as two paired lines in the active AutoCAD
 * drawing. OpeningMethod shows a modal form, then reads sizes and flags from the public static
 * fields below. It finds the wall line the user picked and its paired line, checks their lengths,
 * Z values and overlap, and inserts the matching block. The user places the block with a jig; the
 * block is then exploded, and each wall line is cut at the jambs, with a new line covering the
 * remainder. The static fields keep their values between calls, so one call's values carry into
 * the next.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using acAp = Autodesk.AutoCAD.ApplicationServices.Application;


using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
#endregion

namespace prideRa
{
    /// <summary>
    /// Holds the opening settings as public static state and the single entry point that draws an
    /// opening from them.
    /// </summary>
    class OpeningDraw
    {

        #region Static Variables

        //Variables from settings
        public static bool drawDoor = true;
        /// <summary>
        /// Recomputed on each pass from the other fields rather than read as a setting. A door uses
        /// doorWidth, doubled for double doors, plus two jamb widths when jambs are drawn; a window
        /// uses windowWidth.
        /// </summary>
        public static double openingWidth = 0;

        /// <summary>
        /// Door size in drawing units. OpeningMethod draws a door only when both doorWidth and
        /// doorHeight are greater than zero.
        /// </summary>
        public static double doorWidth = 0;
        public static double doorHeight = 0;
        public static string doorOpenAngle = "090";

        /// <summary>
        /// When true, the door's share of openingWidth is twice doorWidth, and DoorClass receives
        /// the flag.
        /// </summary>
        public static bool drawDoubleDoors = true;

        /// <summary>
        /// Preset door sizes kept as arrays; OpeningMethod reads only the chosen doorHeight and
        /// doorWidth, not these lists.
        /// </summary>
        public static double[] defaultDoorHeigths = { 80, 82, 84, 86, 88, 90 };
		public static double[] defaultDoorWidths = { 36, 48, 46, 44, 42, 40, 38, 34, 32, 30, 28, 26, 24, 22 };

		/// <summary>
		/// Window size in drawing units. A window is drawn only when header, width and height are
		/// all greater than zero.
		/// </summary>
		public static double windowHeader = 0;
        public static double windowWidth = 0;
        public static double windowHeight = 0;
        /// <summary>
        /// When true, windowPanes is forced to 1 before the window is built, whatever count was
        /// set.
        /// </summary>
        public static bool windowOnePane = true;
        /// <summary>
        /// Passed to WindowClass through Convert.ToByte, so a value below 0 or above 255 throws
        /// OverflowException there.
        /// </summary>
        public static int windowPanes = 0;

        /// <summary>
        /// Preset window headers, heights, widths and pane counts; OpeningMethod does not read them
        /// directly.
        /// </summary>
        public static double[] defaultWindowHeaders = { 80, 82, 84, 86, 88, 90, 92 };
		public static double[] defaultWindowHeigths = { 68, 66, 64, 62, 60, 58, 56, 54, 52, 50, 48, 46, 44, 42, 40, 38, 36, 34, 32, 30, 28, 26, 24, 22 };
		public static double[] defaultWindowWidths = { 36, 144, 132, 120, 108, 96, 84, 72, 60, 48, 24 };
		public static int[] defaultWindowPanes = { 2, 3, 4, 5, 6 };

		/// <summary>
		/// drawJambs adds two jamb widths to a door's openingWidth and is passed to both DoorClass
		/// and WindowClass.
		/// </summary>
		public static bool drawJambs = true;
        public static double jambWidth = 0;
        /// <summary>
        /// A value of int.MaxValue marks the depth as following the wall. OpeningMethod then
        /// overwrites this static field with the measured wall width, and the new value stays for
        /// later calls.
        /// </summary>
        public static double jambDepth = 0;

        /// <summary>
        /// Resolved on each call from the named layer functions. Each falls back to the current
        /// layer (CLAYER) when its lookup returns null.
        /// </summary>
        public static LayerTableRecord doorLayer = null;
        public static LayerTableRecord doorJambsLayer = null;
        public static LayerTableRecord windowLayer = null;
        public static LayerTableRecord windowJambsLayer = null;
        public static LayerTableRecord windowGlasssLayer = null;
        public static LayerTableRecord windowSillsLayer = null;

        /// <summary>
        /// The door or window built by the last call. Its getBlockName2d picks the block definition
        /// to insert.
        /// </summary>
        public static DoorClass newDoor;
        public static WindowClass newWindow;


		#endregion





		#region Opening Method

        /// <summary>
        /// openingType is lower-cased before each comparison, so "Door" and "DOOR" both select the
        /// door path, and a null value throws at the first ToLower. A value that is neither "door"
        /// nor "window" shows no dialog and is sized by the window check.
        /// </summary>
        public static void OpeningMethod(string openingType)
        {

            #region Separate AutoCAD Program Acad.Document Objects

            // Everything below works on the active drawing: its database for the block table and
            // current space, and its transaction manager for the edit.
            Autodesk.AutoCAD.ApplicationServices.Document doc = acAp.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;

            #endregion

            // This flag stays true while the command runs. It is set back to false before each
            // return below and at the end of the method.
            aCommon.DistanceInput.bDistanceInputForm = true;

            // ShowModalDialog blocks until the form closes. The final false means the form's size
            // and position are not remembered between showings.
            if (openingType.ToLower() == "door")
            {

                DoorForm doorForm = new DoorForm();
                doorForm.StartPosition = FormStartPosition.CenterParent;
                acAp.ShowModalDialog(acAp.MainWindow.Handle, doorForm, false);

            }
            else if (openingType.ToLower() == "window")
            {

                WindowForm windowForm = new WindowForm();
                windowForm.StartPosition = FormStartPosition.CenterParent;
                acAp.ShowModalDialog(acAp.MainWindow.Handle, windowForm, false);

            }

            // Reads the sizes the dialog leaves behind. If any required size is zero or less, for
            // example a door with doorHeight 0, nothing is selected or drawn and only the flag is
            // reset.
            if (openingType.ToLower() == "door" ? (doorWidth > 0 && doorHeight > 0) : (windowHeader > 0 && windowWidth > 0 && windowHeight > 0))
            {

                #region Grab layers

                // Layers are resolved only for the chosen opening type. Each missing named layer
                // becomes the current layer, so the later constructors always receive a layer
                // record whenever getLayer returns one.
                if (openingType.ToLower() == "door")
                {

                    doorLayer = layers.doorLayer();
                    if (doorLayer == null) doorLayer = layerTools.Methods.getLayer(aCommon.SysVarsGet.getCLayer());
                    doorJambsLayer = layers.doorJambsLayer();
                    if (doorJambsLayer == null) doorJambsLayer = layerTools.Methods.getLayer(aCommon.SysVarsGet.getCLayer());

                }
                else if (openingType.ToLower() == "window")
                {

                    windowLayer = layers.windowLayer();
                    if (windowLayer == null) windowLayer = layerTools.Methods.getLayer(aCommon.SysVarsGet.getCLayer());
                    windowJambsLayer = layers.windowJambsLayer();
                    if (windowJambsLayer == null) windowJambsLayer = layerTools.Methods.getLayer(aCommon.SysVarsGet.getCLayer());
                    windowGlasssLayer = layers.windowGlassLayer();
                    if (windowGlasssLayer == null) windowGlasssLayer = layerTools.Methods.getLayer(aCommon.SysVarsGet.getCLayer());
                    windowSillsLayer = layers.windowSillLayer();
                    if (windowSillsLayer == null) windowSillsLayer = layerTools.Methods.getLayer(aCommon.SysVarsGet.getCLayer());

                }

                // The wall layer goes to DoorClass or WindowClass together with the opening's own
                // layers.
                LayerTableRecord wall = layers.wallLayer();
                if (wall == null) wall = layerTools.Methods.getLayer(aCommon.SysVarsGet.getCLayer());

                #endregion

                #region Global variables

                // onWall is set first from a perpendicular intersection and later replaced by the
                // block position the jig returns.
                Point3d onWall = Point3d.Origin;
                Point3d insPt = Point3d.Origin;
                Point3d ptOutside = Point3d.Origin;

                #endregion

                Methods.setAngles();

                // A null selection set means no wall line was picked, and the method ends without
                // opening a transaction.
                SelectionSet ssWallLine = Methods.ssGetWallLine();

                if (ssWallLine != null)
                {

                    // Only the first selected object is used, even if the user picked several.
                    ObjectId idObjWallLine = ssWallLine.GetObjectIds()[0];

                    // The loop repeats only when errorOtherWallNotFound returns true for
                    // non-parallel or zero-width walls. Every other path, including a missing
                    // paired line, leaves backInFunc false and ends the loop.
                    bool backInFunc = false;
                    do
                    {

                        Autodesk.AutoCAD.DatabaseServices.Line ent1 = new Autodesk.AutoCAD.DatabaseServices.Line(),
                            ent2 = new Autodesk.AutoCAD.DatabaseServices.Line();
                        // The paired wall line is found through a handle read from the picked
                        // line. If that handle does not resolve, the ObjectId is null, nothing is
                        // drawn and the loop ends.
                        ObjectId otherWallId = aCommon.Methods.objectIDFromHandle(db, Methods.getOtherWallLineHandle(idObjWallLine));

                        if (!otherWallId.IsNull)
                        {

                            // Returns inside this block leave without Commit, so the transaction
                            // is disposed and aborted. Nothing drawn in it is kept on those paths.
                            using (Transaction trans = doc.TransactionManager.StartTransaction())
                            {

                                // Both objects are cast to Line, so picking any other entity type
                                // throws InvalidCastException here.
                                ent1 = (Autodesk.AutoCAD.DatabaseServices.Line)trans.GetObject(idObjWallLine, OpenMode.ForRead);
                                ent2 = (Autodesk.AutoCAD.DatabaseServices.Line)trans.GetObject(otherWallId, OpenMode.ForRead);


                                if (openingType.ToLower() == "door")
                                {

                                    // Example: doorWidth 36 with double doors and jambWidth 1
                                    // gives 36 * 2 + 1 * 2 = 74; without jambs it is 72.
                                    if (drawJambs)
                                        openingWidth = (drawDoubleDoors ? (doorWidth * 2) : doorWidth) + jambWidth * 2;
                                    else
                                        openingWidth = (drawDoubleDoors ? (doorWidth * 2) : doorWidth);

                                }
                                else if (openingType.ToLower() == "window")
                                    openingWidth = windowWidth;


                                // Same size condition as the outer check, tested again after
                                // openingWidth has been computed inside the transaction.
                                if (openingType.ToLower() == "door" ? (doorWidth > 0 && doorHeight > 0) : (windowHeader > 0 && windowWidth > 0 && windowHeight > 0))
                                {

                                    // Both lines must be longer than the opening and lie flat at
                                    // one shared Z. For an openingWidth of 74, each line must
                                    // measure more than 74.
                                    if ((ent1.Length > 0 && ent2.Length > 0) && ((ent1.Length > openingWidth && ent2.Length > openingWidth) && (ent1.StartPoint.Z == ent2.StartPoint.Z && ent1.EndPoint.Z == ent2.EndPoint.Z && ent1.StartPoint.Z == ent1.EndPoint.Z)))
                                    {

                                        // The two lines must overlap along their length by at
                                        // least openingWidth. When they do not, the user may
                                        // highlight the pair or match them, and the command then
                                        // ends either way.
                                        if (!Methods.areLinesWithinEachOthersEndpoints(trans, ent1, ent2, openingWidth))
                                        {

                                            // msg2 capitalises only the first letter, so "door"
                                            // becomes "Door Opening Size Issue". Button "1"
                                            // highlights the pair and button "2" runs
                                            // matchWallLines on the other line.
                                            string msg1 = $"The wall line selected and its associated other wall line do not overlap\nenough to insert the {openingType} selected.",
                                                msg2 = $"{openingType.Substring(0, 1).ToUpper()}{openingType.Substring(1).ToLower()} Opening Size Issue",
                                                msgInput = aCommon.customMessageBox.customMessageBoxMethod(msg1, msg2, "Highlight Wall Lines", "Match Other Wall");

                                            if (msgInput == "1")
                                                otherWall.highlightOtherWall(idObjWallLine);
                                            else if (msgInput == "2")
                                                Methods.matchWallLines(otherWallId, true);

                                            aCommon.DistanceInput.bDistanceInputForm = false;
                                            return;

                                        }

                                        // cloneVectors are the four corners of the opening
                                        // rectangle relative to the insertion point, handed to the
                                        // jig. Example: openingWidth 74 and wallWidth 6 give
                                        // (0,0), (-74,0), (-74,-6) and (0,-6).
                                        double wallWidth = Methods.getWallWidth(ent1, ent2);
                                        double rotation = Methods.getAngleBetweenWallLines(ent1, ent2);
                                        double rotationInDegrees = Common.Angles.Degrees_Radians_Conversion(rotation, true);
                                        Vector3d[] cloneVectors = new Vector3d[4];
                                        cloneVectors[0] = new Vector3d(0, 0, 0);
                                        cloneVectors[1] = new Vector3d(-openingWidth, 0, 0);
                                        cloneVectors[2] = new Vector3d(-openingWidth, -wallWidth, 0);
                                        cloneVectors[3] = new Vector3d(0, -wallWidth, 0);
                                        double ent1Angle = Common.Angles.Degrees_Radians_Conversion(ent1.Angle, true);
                                        double ent2Angle = Common.Angles.Degrees_Radians_Conversion(ent2.Angle, true);

                                        // The walls must have a positive width and angles that
                                        // aCommon.Comparer treats as equal. Otherwise the else
                                        // branch decides whether to retry.
                                        if (wallWidth > 0 && (aCommon.Comparer.Equals(ent1.Angle, ent2.Angle)))
                                        {

                                            // Builds a segment through the origin at right angles
                                            // to ent2, three wall widths out on each side (18 for
                                            // a 6-unit wall). Its intersection with ent1 gives a
                                            // starting onWall; when inters returns nothing, onWall
                                            // is the origin.
                                            double distance = wallWidth * 3;

                                            double perpAngle1 = ent2.Angle + Common.Angles.Degrees_Radians_Conversion(90);
                                            double perpAngle1InDegrees = Common.Angles.Degrees_Radians_Conversion(perpAngle1, true);
                                            if (perpAngle1InDegrees > 360) perpAngle1InDegrees = perpAngle1InDegrees - 360;
                                            double perpAngle2 = ent2.Angle + Common.Angles.Degrees_Radians_Conversion(270);
                                            double perpAngle2InDegrees = Common.Angles.Degrees_Radians_Conversion(perpAngle2, true);
                                            if (perpAngle2InDegrees > 360) perpAngle2InDegrees = perpAngle2InDegrees - 360;

                                            Point3d perpPoint1 = aCommon.GeomExt.Polar(Point3d.Origin, perpAngle1, distance);
                                            Point3d perpPoint2 = aCommon.GeomExt.Polar(Point3d.Origin, perpAngle2, distance);
                                            Point3d[] perpPtArray = aCommon.Methods.inters(ent1.StartPoint, ent1.EndPoint, perpPoint1, perpPoint2, false);

                                            if (perpPtArray != null && perpPtArray.Length > 0)
                                                onWall = perpPtArray[0];
                                            else
                                                onWall = Point3d.Origin;

                                            // Records the last entity in the drawing before
                                            // anything is added. The scan after exploding starts
                                            // from this id to find the new pieces.
                                            ObjectId idLast = Autodesk.AutoCAD.Internal.Utils.EntLast();

                                            BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);

                                            // A one-pane window overrides any pane count set
                                            // earlier.
                                            if (openingType.ToLower() == "window" && windowOnePane)
                                                windowPanes = 1; 

                                            // This value is passed to the door or window
                                            // constructor and later stored on the new wall
                                            // segments.
                                            double jambNthickness = Methods.resolveWallHeightDifferences(idObjWallLine, otherWallId);

                                            if (jambDepth == int.MaxValue)
                                                jambDepth = wallWidth;

                                            if (openingType.ToLower() == "door")
                                            {
                                                // The block definition named by getBlockName2d must
                                                // already exist in the block table. If it does not,
                                                // a message is written and the method returns with
                                                // the transaction aborted.
                                                newDoor = new DoorClass(jambNthickness, wallWidth, drawDoor, doorHeight, doorWidth, drawDoubleDoors, drawJambs, jambWidth, jambDepth, doorLayer, doorJambsLayer, wall);
                                                if (!bt.Has(newDoor.getBlockName2d()))
                                                {
                                                    doc.Editor.WriteMessage("\nBlock not found.");
                                                    aCommon.DistanceInput.bDistanceInputForm = false;
                                                    return;
                                                }
                                            }
                                            else if (openingType.ToLower() == "window")
                                            {

                                                newWindow = new WindowClass(jambNthickness, wallWidth, windowHeader, windowHeight, openingWidth, System.Convert.ToByte(windowPanes), drawJambs, jambWidth, jambDepth, windowLayer, windowJambsLayer, windowGlasssLayer, windowSillsLayer, wall);
                                                if (!bt.Has(newWindow.getBlockName2d()))
                                                {
                                                    doc.Editor.WriteMessage("\nBlock not found.");
                                                    aCommon.DistanceInput.bDistanceInputForm = false;
                                                    return;
                                                }

                                            }

                                            // The reference goes into the current space, which the
                                            // later scan walks entity by entity.
                                            BlockTableRecord btr = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);


                                            BlockReference br;

                                            // The reference starts at the origin and is moved by
                                            // the jig; only the block definition differs between
                                            // door and window.
                                            if (openingType.ToLower() == "door")
                                                br = new BlockReference(new Point3d(), ((BlockTableRecord)trans.GetObject(bt[newDoor.getBlockName2d()], OpenMode.ForRead)).ObjectId);
                                            else
                                                br = new BlockReference(new Point3d(), ((BlockTableRecord)trans.GetObject(bt[newWindow.getBlockName2d()], OpenMode.ForRead)).ObjectId);

                                            // The block starts aligned with the picked wall line.
                                            // The jig may still change its position and rotation.
                                            br.Rotation = ent1.Angle;
                                            btr.AppendEntity(br);
                                            trans.AddNewlyCreatedDBObject(br, true);

                                            // ORTHOMODE is saved before the jig and restored after
                                            // it on every result, so any change the jig makes is
                                            // not left behind.
                                            int ORTHOMODE = aCommon.SysVarsGet.getOrthoMode();

                                            OpeningJig jig = new OpeningJig(doc, br, openingWidth, wallWidth, rotation, ent1, ent2, cloneVectors, (openingType.ToLower() == "door"));
                                            PromptStatus res;

                                            // A keyword result runs the jig again, so the user can
                                            // use its options without leaving placement.
                                            do
                                            {
                                                res = jig.Run();
                                            } while (res == PromptStatus.Keyword);

                                            // Any result other than Normal removes the placed
                                            // reference before cleanup.
                                            if (res != PromptStatus.Normal)
                                                br.Erase(true);

                                            jig.Cleanup();

                                            aCommon.SysVarsSet.setOrthoMode(ORTHOMODE);

                                            // Skipped on Cancel. Otherwise the block's final
                                            // position and rotation define the opening's four
                                            // corners.
                                            if (res != PromptStatus.Cancel)
                                            {

                                                onWall = br.Position;
                                                double brRotation = br.Rotation;

                                                // Corners are found by polar offsets from the
                                                // insertion point. Example: onWall (0,0), rotation 0
                                                // and openingWidth 74 give endPointOnWall (74,0);
                                                // the other two corners are wallWidth across the
                                                // wall from these.
                                                Point3d endPointOnWall = aCommon.GeomExt.Polar(onWall, brRotation, openingWidth);
                                                Point3d endPointOnWallAlt = aCommon.GeomExt.Polar(endPointOnWall, brRotation + Methods.rad090, wallWidth);
                                                Point3d endPointOutside = aCommon.GeomExt.Polar(onWall, brRotation + Methods.rad090, wallWidth);

                                                // Two corners must lie within one wall line and the
                                                // other two within the other line. Either line may
                                                // be the near side, so a block flipped across the
                                                // wall is still accepted.
                                                if ((aCommon.GeomExt.isBetween(onWall, ent1.StartPoint, ent1.EndPoint) && aCommon.GeomExt.isBetween(endPointOnWall, ent1.StartPoint, ent1.EndPoint) && aCommon.GeomExt.isBetween(endPointOnWallAlt, ent2.StartPoint, ent2.EndPoint) && aCommon.GeomExt.isBetween(endPointOutside, ent2.StartPoint, ent2.EndPoint)) ||
                                                    (aCommon.GeomExt.isBetween(onWall, ent2.StartPoint, ent2.EndPoint) && aCommon.GeomExt.isBetween(endPointOnWall, ent2.StartPoint, ent2.EndPoint) && aCommon.GeomExt.isBetween(endPointOnWallAlt, ent1.StartPoint, ent1.EndPoint) && aCommon.GeomExt.isBetween(endPointOutside, ent1.StartPoint, ent1.EndPoint)))
                                                {

                                                    // Exploding copies the block's pieces into the
                                                    // current space as separate entities; the reference
                                                    // itself is then erased.
                                                    br.ExplodeToOwnerSpace();
                                                    br.Erase(true);

                                                    bool beginIterate = false;
                                                    Line rec1 = null, rec2 = null;
                                                    int recCount = 0;

                                                    // Entities from idLast onward are taken as the
                                                    // exploded pieces, with idLast itself included in
                                                    // the scan. The first jamb line found becomes rec1;
                                                    // any later jamb overwrites rec2.
                                                    foreach (ObjectId id in btr)
                                                    {

                                                        if (!beginIterate && id == idLast)
                                                            beginIterate = true;

                                                        if (beginIterate)
                                                        {

                                                            string DxfName = id.ObjectClass.DxfName;

                                                            if ((openingType.ToLower() == "door" && Methods.isWallOpeningJamb(id)) || (openingType.ToLower() == "window" && Methods.isWallWindowJamb(id)))
                                                            {

                                                                if (rec1 == null)
                                                                    rec1 = (Autodesk.AutoCAD.DatabaseServices.Line)trans.GetObject(id, OpenMode.ForRead);
                                                                else
                                                                    rec2 = (Autodesk.AutoCAD.DatabaseServices.Line)trans.GetObject(id, OpenMode.ForRead);

                                                            }
                                                            else if (Methods.isDoorLL(id) || Methods.isDoorLR(id) || Methods.isDoorUL(id) || Methods.isDoorUR(id))
                                                            {

                                                                // Door corner polylines that are not visible are
                                                                // erased, so only the visible ones remain after
                                                                // exploding.
                                                                Polyline2d plexp = (Polyline2d)trans.GetObject(id, OpenMode.ForWrite);

                                                                if (!plexp.Visible)
                                                                    plexp.Erase();
                                                            }

                                                        }

                                                        recCount++;

                                                    }//end foreach entity in current space


                                                    // The wall lines are split only when two jamb lines
                                                    // were found; otherwise the exploded pieces stay
                                                    // over an uncut wall.
                                                    if (rec1 != null && rec2 != null)
                                                    {

                                                        #region create intersections and join with existing lines

                                                        // Points are projected onto the XY plane, so the
                                                        // direction and distance tests below ignore Z.
                                                        Autodesk.AutoCAD.Geometry.Plane plane = new Autodesk.AutoCAD.Geometry.Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
                                                        Point2d ent1Pt1d = ent1.StartPoint.Convert2d(plane);
                                                        Point2d ent2Pt1d = ent2.StartPoint.Convert2d(plane);
                                                        Point2d rec1Pt1d = rec1.StartPoint.Convert2d(plane);
                                                        Point2d rec1Pt2d = rec1.EndPoint.Convert2d(plane);
                                                        Point2d rec2Pt1d = rec2.StartPoint.Convert2d(plane);
                                                        Point2d rec2Pt2d = rec2.EndPoint.Convert2d(plane);

                                                        Autodesk.AutoCAD.DatabaseServices.Line join1 = null;

                                                        // If rec1's start lies ahead along ent1, the nearer
                                                        // jamb start becomes ent1's new end and join1 runs
                                                        // from the farther jamb start to ent1's old end.
                                                        // Example: ent1 (0,0)-(200,0) with jamb starts at
                                                        // (50,0) and (124,0) leaves (0,0)-(50,0) plus join1
                                                        // (124,0)-(200,0).
                                                        ent1.UpgradeOpen();
                                                        if (aCommon.Comparer.Equals(ent1Pt1d.GetVectorTo(rec1Pt1d).Angle, ent1.Angle))
                                                        {

                                                            if (ent1Pt1d.GetDistanceTo(rec1Pt1d) < ent1Pt1d.GetDistanceTo(rec2Pt1d))
                                                            {

                                                                join1 = new Autodesk.AutoCAD.DatabaseServices.Line(rec2.StartPoint, ent1.EndPoint);
                                                                ent1.EndPoint = rec1.StartPoint;

                                                            }
                                                            else if (ent1Pt1d.GetDistanceTo(rec2Pt1d) < ent1Pt1d.GetDistanceTo(rec1Pt1d))
                                                            {

                                                                join1 = new Autodesk.AutoCAD.DatabaseServices.Line(rec1.StartPoint, ent1.EndPoint);
                                                                ent1.EndPoint = rec2.StartPoint;

                                                            }

                                                        }
                                                        else if (aCommon.Comparer.Equals(ent1Pt1d.GetVectorTo(rec1Pt2d).Angle, ent1.Angle))
                                                        {

                                                            if (ent1Pt1d.GetDistanceTo(rec1Pt2d) < ent1Pt1d.GetDistanceTo(rec2Pt2d))
                                                            {

                                                                join1 = new Autodesk.AutoCAD.DatabaseServices.Line(rec2.EndPoint, ent1.EndPoint);
                                                                ent1.EndPoint = rec1.EndPoint;

                                                            }
                                                            else if (ent1Pt1d.GetDistanceTo(rec2Pt2d) < ent1Pt1d.GetDistanceTo(rec1Pt2d))
                                                            {

                                                                join1 = new Autodesk.AutoCAD.DatabaseServices.Line(rec1.EndPoint, ent1.EndPoint);
                                                                ent1.EndPoint = rec2.EndPoint;

                                                            }

                                                        }
                                                        
                                                        if (join1 != null)
                                                        {

                                                            // The remainder segment copies the layer of the wall
                                                            // line it was cut from.
                                                            join1.Layer = ent1.Layer;

                                                            btr.AppendEntity(join1);
                                                            trans.AddNewlyCreatedDBObject(join1, true);

                                                        }

                                                        Autodesk.AutoCAD.DatabaseServices.Line join3 = null;

                                                        // Mirrors the ent1 split on the other wall line, but
                                                        // the direction test uses rec2's point instead of
                                                        // rec1's. join3 becomes the part of ent2 beyond the
                                                        // opening.
                                                        ent2.UpgradeOpen();
                                                        if (aCommon.Comparer.Equals(ent2Pt1d.GetVectorTo(rec2Pt1d).Angle, ent2.Angle))
                                                        {

                                                            if (ent2Pt1d.GetDistanceTo(rec1Pt1d) < ent2Pt1d.GetDistanceTo(rec2Pt1d))
                                                            {

                                                                join3 = new Autodesk.AutoCAD.DatabaseServices.Line(rec2.StartPoint, ent2.EndPoint);
                                                                ent2.EndPoint = rec1.StartPoint;

                                                            }
                                                            else if (ent2Pt1d.GetDistanceTo(rec2Pt1d) < ent2Pt1d.GetDistanceTo(rec1Pt1d))
                                                            {

                                                                join3 = new Autodesk.AutoCAD.DatabaseServices.Line(rec1.StartPoint, ent2.EndPoint);
                                                                ent2.EndPoint = rec2.StartPoint;

                                                            }

                                                        }
                                                        else if (aCommon.Comparer.Equals(ent2Pt1d.GetVectorTo(rec2Pt2d).Angle, ent2.Angle))
                                                        {

                                                            if (ent2Pt1d.GetDistanceTo(rec1Pt2d) < ent2Pt1d.GetDistanceTo(rec2Pt2d))
                                                            {

                                                                join3 = new Autodesk.AutoCAD.DatabaseServices.Line(rec2.EndPoint, ent2.EndPoint);
                                                                ent2.EndPoint = rec1.EndPoint;

                                                            }
                                                            else if (ent2Pt1d.GetDistanceTo(rec2Pt2d) < ent2Pt1d.GetDistanceTo(rec1Pt2d))
                                                            {

                                                                join3 = new Autodesk.AutoCAD.DatabaseServices.Line(rec1.EndPoint, ent2.EndPoint);
                                                                ent2.EndPoint = rec2.EndPoint;

                                                            }

                                                        }
                                                        
                                                        if (join3 != null)
                                                        {

                                                            join3.Layer = ent2.Layer;

                                                            btr.AppendEntity(join3);
                                                            trans.AddNewlyCreatedDBObject(join3, true);

                                                        }
                                                        #endregion

                                                        // The two remainder segments are cross-linked
                                                        // through wall XData, each call pairing one
                                                        // segment's handle with the other's ObjectId and
                                                        // jambNthickness. This happens only when both
                                                        // segments were created.
                                                        if (join1 != null && join3 != null)
                                                        {

                                                            Wall.applyWallXData(Wall.xDataWallSeg, join1.Handle.ToString(), jambNthickness, join3.ObjectId);
                                                            Wall.applyWallXData(Wall.xDataWallSeg, join3.Handle.ToString(), jambNthickness, join1.ObjectId);
                                                        }

                                                    }//end if both jambs found

                                                }
                                                else
                                                {

                                                    // When the placed corners fall outside the two wall
                                                    // lines, the reference is removed and a message
                                                    // explains why.
                                                    br.Erase(true);
                                                    aCommon.Methods.pln($"\nThe {openingType.ToLower()} cannot be inserted outside of the wall.");

                                                }

                                            }//end if res is not cancel

                                            // Placement has finished, whether accepted or
                                            // rejected, so the selection loop does not repeat.
                                            backInFunc = false;

                                        }//end if walls are parallel
                                        else
                                            backInFunc = Methods.errorOtherWallNotFound(idObjWallLine);

                                    }//end if wall lines are valid
                                    else if (ent1.Length < openingWidth || ent2.Length < openingWidth)
                                        aCommon.Methods.alert($"The wall line selected or its associated other wall line is not long enough to fit the {openingType.ToLower()} size selected.");
                                    else if (ent1.StartPoint.Z != ent2.StartPoint.Z || ent1.EndPoint.Z != ent2.EndPoint.Z || ent1.StartPoint.Z != ent1.EndPoint.Z)
                                        aCommon.Methods.alert("The wall line selected and its associated other wall line do not have the same Z value.");

                                }//if the sizes aren't zero

                                // Reached after a successful placement and also after the length
                                // or Z alerts, in which case nothing has changed. It keeps the
                                // trimmed wall lines, new segments and exploded pieces.
                                trans.Commit();

                            }//end transaction

                        }//end if other wall line found

                    } while (backInFunc == true);

                }

            }//end if the double is not 0
            
            // Clears the flag set at the start; this also runs when no size was set or no wall was
            // picked.
            aCommon.DistanceInput.bDistanceInputForm = false;

        }//end OpeningMethod()

        #endregion

    }
}
