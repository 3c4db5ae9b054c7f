namespace prideRa
{
    using prideRa.Properties;
    using System;
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.ApplicationServices.Core;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.EditorInput;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.AutoCAD.Runtime;
    using Autodesk.AutoCAD.Windows;
    using aCommon;
    using Common;
    using blockTools;
    using layerTools;
    using dictionaryTools;
    using psCommon;
    using scaleTools;
    using selectionSetTools;
    using System.Windows.Forms;

    /// <summary>
    /// The Wall class holds all the properties and methods required to create walls in AutoCAD.
    /// </summary>
    public class Wall
    {
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        #region "Fields"
        /// <value>Used to standardize the storage of the previous entry settings for forms.</value>
        public static string regFolder = string.Format(@"Software\{0}\{1}", psCommon.Methods.companyName, Commands.psDrawWallsSoftwareName);
        /// <value>Stores the value the user enters or accepts for the width parameter.</value>
        public static double wallWidth = 0.0;
        public static double wallHeight = 96.0;
        public static int wallJustification = 0;
        public static int wallEndCap = 0;
        public static bool wallIntersections = true;
        public static int wallPickSize = 0;
        public static string[] prevWallWidthValuesAsStrings;
        public static string[] prevWallHeightValuesAsStrings;
        public static double[] defaultWallWidths = { 4.5, 6.5, 8.25, 4.75, 6.75, 9.5, 3.625, 5.625, 7.625 };
        public static double[] halfInchDrywall = { 4.5, 6.5, 8.25 };
        public static double[] fiveEighthDrywall = { 4.75, 6.75, 9.5 };
        public static double[] fourInchBlock = { 3.625 };
        public static double[] sixInchBlock = { 5.625 };
        public static double[] eightInchBlock = { 7.625 };
        public static string halfInchDrywallLabel = " (1/2 Drywall)";
        public static string fiveEighthDrywallLabel = " (5/8 Drywall)";
        public static string fourInchBlockLabel = " (4\" Block)";
        public static string sixInchBlockLabel = " (6\" Block)";
        public static string eightInchBlockLabel = " (8\" Block)";
        public static string xDataWallSeg = "wallSegment";
        public static string xDataWallOpeningJamb = "wallOpeningJamb";
        public static string xDataWallWindowJamb = "wallWindowJamb";
        public static string xDataEndCap = "endCap";
        public static double[] defaultWallHeights = { 96.0, 102.0, 108.0, 114.0, 120.0, 126.0, 132.0 };
        #endregion
        #region "Global Variables"
        /// <value>The set of objects encountered when the user hovered over the start point on the cursor point.</value>
        public static SelectionSet startPointSelectionSetCursor;
        /// <value>The set of objects encountered when the user hovered over the start point on the left wall line.</value>
        public static SelectionSet startPointSelectionSetLeft;
        /// <value>The set of objects encountered when the user hovered over the start point on the right wall line.</value>
        public static SelectionSet startPointSelectionSetRight;
        /// <value>The set of objects encountered when the user hovered over the end point on the cursor point.</value>
        public static SelectionSet endPointSelectionSetCursor;
        /// <value>The set of objects encountered when the user hovered over the end point on the left wall line.</value>
        public static SelectionSet endPointSelectionSetLeft;
        /// <value>The set of objects encountered when the user hovered over the end point on the right wall line.</value>
        public static SelectionSet endPointSelectionSetRight;

        /// <value>The object ids of any wall lines encountered when the user hovered over the start point on the cursor point.</value>
        public static ObjectId[] idsStartCursor;
        /// <value>The object ids of any wall lines encountered when the user hovered over the start point on the left wall line.</value>
        public static ObjectId[] idsStartLeft;
        /// <value>The object ids of any wall lines encountered when the user hovered over the start point on the right wall line.</value>
        public static ObjectId[] idsStartRight;
        /// <value>The object ids of any wall lines encountered when the user hovered over the end point on the cursor point.</value>
        public static ObjectId[] idsEndCursor;
        /// <value>The object ids of any wall lines encountered when the user hovered over the end point on the left wall line.</value>
        public static ObjectId[] idsEndLeft;
        /// <value>The object ids of any wall lines encountered when the user hovered over the end point on the right wall line.</value>
        public static ObjectId[] idsEndRight;

        public static Point3d[] intersStartLeft;
        public static Point3d[] intersStartRight;
        public static Point3d[] intersEndLeft;
        public static Point3d[] intersEndRight;
        public static Point3d rightEndPoint;
        public static double alignWallLineAngle;
        public static bool bCorners;
        public static bool bRightEnd;
        public static double endWallLineAngle;

        /// <value>The array of left lines the user has drawn.</value>
        static Line[] leftLines = new Line[0];
        /// <value>The array of right lines the user has drawn.</value>
        static Line[] rightLines = new Line[0];
        /// <value>The array of cursor points drawn for each left and right line entity.</value>
        static Point3dCollection cursorPoints = new Point3dCollection();
        /// <value>The wall layer in which to create wall lines.</value>
        static LayerTableRecord wallLayer = null;

        /// <value>This value is used for debugging the color of specific entities only</value>
        static int colorIndx = 0;
        static string sSettings = Properties.Settings.Default.sSettings;
        static string sJustifcation = Properties.Settings.Default.sJustification;
        #endregion


        public static void WallMethod()
        {
            #region "Variable Definitions"
            Document acActiveDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor acCurEd = acActiveDoc.Editor;
            Database acCurDb = acActiveDoc.Database;

            DistanceInput.bDistanceInputForm = true;

            leftLines = new Line[0];
            rightLines = new Line[0];
            cursorPoints = new Point3dCollection();
            wallLayer = null;
            colorIndx = 0;
            rightEndPoint = new Point3d();
            alignWallLineAngle = 0;
            bRightEnd = false;
            endWallLineAngle = 0;
            bCorners = false;

            startPointSelectionSetCursor = null;
            startPointSelectionSetLeft = null;
            startPointSelectionSetRight = null;
            endPointSelectionSetCursor = null;
            endPointSelectionSetLeft = null;
            endPointSelectionSetRight = null;

            BlockTableRecord acBlkTblRec;

            idsStartLeft = null;
            idsStartRight = null;
            idsEndLeft = null;
            idsEndRight = null;

            // These locals hide the static fields of the same names; the start and end break code
            // later assigns the static fields, not these locals.
            Point3d[] intersStartLeft = null;
            Point3d[] intersStartRight = null;

            Point3d[] intersEndLeft = null;
            Point3d[] intersEndRight = null;

            bool bFinished = false;
            bool bSettings = false;
            bool bUndo = false;
            bool bCancelled = false;
            #endregion
            if (dev) acCurEd.WriteMessage("\n **** Start getting previous wall width values ****");
            // get the previous settings used for the wall width
            prevWallWidthValuesAsStrings = Common.Methods.readLast05(regFolder, "cmbbxWidth");
            // An empty history falls back to a single default entry so that index 0 always exists
            // for the conversion below.
            if (prevWallWidthValuesAsStrings.Length == 0)
                prevWallWidthValuesAsStrings = new string[] { defaultWallWidthValue().ToString() };
            wallWidth = Convert.ToDouble(prevWallWidthValuesAsStrings[0]);
            if (dev) acCurEd.WriteMessage("\n **** Done getting previous wall width values ****");

            if (dev) acCurEd.WriteMessage("\n **** Start getting previous wall height values ****");
            // get the previous settings used for the wall height
            prevWallHeightValuesAsStrings = Common.Methods.readLast05(regFolder, "cmbbxHeight");
            // Same fallback for height; without it the conversion of index 0 would fail on an
            // empty array.
            if (prevWallHeightValuesAsStrings.Length == 0)
                prevWallHeightValuesAsStrings = new string[] { defaultWallHeightValue().ToString() };
            wallHeight = Convert.ToDouble(prevWallHeightValuesAsStrings[0]);
            if (dev) acCurEd.WriteMessage("\n **** Done getting previous wall height values ****");

            string sReturn;
            if (dev) acCurEd.WriteMessage("\n **** Start getting previous Justify value ****");
            // get the previous justification value
            sReturn = Common.Methods.readLast(regFolder, "rdBtnJustify");
            if (sReturn != null)
            {
                wallJustification = Convert.ToInt16(sReturn);
                if (!isValidWallJustificationValue())
                    wallJustification = defaultWallJustificationValue();
            }
            else
                wallJustification = defaultWallJustificationValue();
            if (dev) acCurEd.WriteMessage("\n **** End getting previous Justify value ****");

            if (dev) acCurEd.WriteMessage("\n **** Start getting previous EndCap value ****");
            // get the previous endcap value
            sReturn = Common.Methods.readLast(regFolder, "rdBtnEndCaps");
            if (sReturn != null)
            {
                wallEndCap = Convert.ToInt16(sReturn);
                if (!isValidWallEndCapValue())
                    wallEndCap = defaultWallEndCapValue();
            }
            else
                wallEndCap = defaultWallEndCapValue();
            if (dev) acCurEd.WriteMessage("\n **** End getting previous EndCap value ****");

            if (dev) acCurEd.WriteMessage("\n **** Start getting previous Wall Intersection Break value ****");
            // get the previous Wall Intersection Break value
            sReturn = Common.Methods.readLast(regFolder, "chkbxBreak");
            if (sReturn != null)
            {
                // The stored flag is "1" for true; any other non-null string is taken as false.
                if (sReturn == "1")
                    wallIntersections = true;
                else
                    wallIntersections = false;
                // An out-of-range justification resets the intersection flag to its default here.
                if (!isValidWallJustificationValue())
                    wallIntersections = defaultWallIntersectionValue();
            }
            else
                wallIntersections = defaultWallIntersectionValue();
            if (dev) acCurEd.WriteMessage("\n **** End getting previous Wall Intersection Break value ****");

            if (dev) acCurEd.WriteMessage("\n **** Start getting previous Wall Pick Size value ****");
            // get the previous Wall PickSize
            sReturn = Common.Methods.readLast(regFolder, "trkBrPickSize");
            if (sReturn != null)
            {
                wallPickSize = Convert.ToInt16(sReturn);
                // Checked with the end cap validator: the pick size falls back to the end cap
                // default of 2 only when the end cap value is outside 0..4.
                if (!isValidWallEndCapValue())
                    wallPickSize = defaultWallEndCapValue();
            }
            else
                wallPickSize = defaultWallEndCapValue();
            if (dev) acCurEd.WriteMessage("\n **** End getting previous Wall Pick Size value ****");

            if (dev) acCurEd.WriteMessage("\n **** Start getting previous Wall Layer value ****");
            // get the previous Wall Layer value
            wallLayer = layers.wallLayer();
            // With no wall layer found, the current layer is used, so wallLayer is non-null for
            // the Layer assignments on every line drawn later.
            if (wallLayer == null)
                wallLayer = layerTools.Methods.getLayer(SysVarsGet.getCLayer());
            if (dev) acCurEd.WriteMessage("\n **** End getting previous Wall Layer value ****");

            PromptResult prResult = null;
            colorIndx = 1;
            SelectionSet ss = null;

            DialogResult dResultSettings = showForm();
            // Any result other than OK from the opening form ends the command before a point is
            // asked for.
            if (dResultSettings != DialogResult.OK) { DistanceInput.bDistanceInputForm = false; return; }
            PromptPointOptions cursorPointOptions = new PromptPointOptions("Enter wall start point: ");
            cursorPointOptions.Keywords.Add(settingsString());
            cursorPointOptions.Keywords.Add(justificationString());
            cursorPointOptions.Keywords.Add("Corners");
            cursorPointOptions.Keywords.Add("From");
            cursorPointOptions.AllowNone = false;
            cursorPointOptions.AllowArbitraryInput = false;
            cursorPointOptions.AppendKeywordsToMessage = true;

            if (dev) acCurEd.WriteMessage("\n **** Start Do/While Loop ****");

            // bFinished set to true keeps the loop going; each branch sets it false to stop
            // drawing.
            bFinished = true;
            do
            {
                #region "Do/While Loop"
                if (bUndo) { bUndo = false; }
                #region "Select Start Cursor Point"
                // Only the first point comes from this prompt; later points come from the jig.
                if (cursorPoints.Count == 0)
                {
                    #region "Start Cursor Point Selection"
                    PromptPointResult cursorPointResult = acCurEd.GetPoint(cursorPointOptions);
                    if (cursorPointResult.Status == PromptStatus.OK)
                    {
                        cursorPoints.Add(cursorPointResult.Value);
                        bFinished = true;
                    }
                    else if (cursorPointResult.Status == PromptStatus.Cancel || cursorPointResult.Status == PromptStatus.Error)
                    {
                        bFinished = false;
                        bCancelled = true;
                    }
                    else if (cursorPointResult.Status == PromptStatus.Keyword
                    && cursorPointResult.StringResult == "Corners") 
                    {
                        bCorners = true;
                    }
                    else if (cursorPointResult.Status == PromptStatus.Keyword
                    && cursorPointResult.StringResult.StartsWith(sSettings, StringComparison.Ordinal))
                    {
                        bSettings = true;
                    }
                    else if (cursorPointResult.StringResult.Equals(justificationString()))
                    {
                        incrementJustification();
                    }
                    else if (cursorPointResult.Status == PromptStatus.Keyword
                    && cursorPointResult.StringResult == "From") 
                    {
                        Point3d fromPt = Methods.fromPoint();
                        // The origin is treated as "no point returned", so a From point that is
                        // truly at the origin is ignored.
                        if (fromPt != Point3d.Origin) {
                            cursorPoints.Add(fromPt);
                        }
                        bFinished = true;
                    }
                    #endregion
                }
                #endregion
                #region "Select All Subsequent Points"
                if (!bCancelled)
                {
                    // The settings form is shown again here without checking its result; the loop
                    // then continues with whatever values the form left behind.
                    if ((prevWallWidthValuesAsStrings == null &&
                    prevWallHeightValuesAsStrings == null) ||
                    bSettings == true)
                    {
                        #region "Get User Settings"
                        showForm();
                        bSettings = false;
                        #endregion
                    }
                    else
                    {
                        WallJig wallJig = new WallJig();
                        wallJig.bCorners = bCorners;
                        // The jig is told how many points exist so it can decide what to preview
                        // and which keywords to offer.
                        wallJig.cPoints = cursorPoints.Count;
                        wallJig.bSettings = false;
                        wallJig.bRightEnd = bRightEnd;
                        prResult = null;
                        // The jig drags from the last picked point; with no points it keeps its
                        // own default base point.
                        if (cursorPoints.Count > 0) { wallJig.basePoint = cursorPoints[cursorPoints.Count - 1]; }
                        prResult = acCurEd.Drag(wallJig);

                        #region "User Cancelled, Didn't Select End, or Right End Selected"
                        if (prResult.Status == PromptStatus.OK || prResult.Status == PromptStatus.Keyword)
                        {
                            // Undo removes the last point and erases the last left and right
                            // lines, keeping the point list and both line arrays in step.
                            if (prResult.Status == PromptStatus.Keyword
                            && prResult.StringResult == "Undo"
                            && cursorPoints.Count > 0
                            && !bRightEnd)
                            {
                                bUndo = wallJig.bUndo;
                                bFinished = true;
                                //remove the last point from the list
                                cursorPoints.Remove(cursorPoints[cursorPoints.Count - 1]);
                                // Lines are erased only while a point remains, so undoing back to
                                // zero points leaves the first segment's lines in the drawing.
                                if (cursorPoints.Count > 0)
                                {
                                    using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                                    {
                                        acBlkTblRec = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);
                                        if (leftLines.Length > 0 && rightLines.Length > 0)
                                        {
                                            Line lRemove =
                                            (Line)acTrans.GetObject(leftLines[leftLines.Length - 1].ObjectId,
                                                OpenMode.ForWrite);
                                            Line rRemove =
                                            (Line)acTrans.GetObject(rightLines[rightLines.Length - 1].ObjectId,
                                                OpenMode.ForWrite);
                                            lRemove.Erase();
                                            rRemove.Erase();
                                            // The slot is cleared before the shrink so the erased
                                            // Line is no longer held by the array.
                                            leftLines[leftLines.Length - 1] = null;
                                            rightLines[rightLines.Length - 1] = null;
                                            leftLines = (Line[])Common.Methods.ResizeArray(leftLines, leftLines.Length - 1);
                                            rightLines = (Line[])Common.Methods.ResizeArray(rightLines, rightLines.Length - 1);
                                        }
                                        acTrans.Commit();
                                    }
                                }
                            }
                            else if (prResult.Status == PromptStatus.Keyword
                            && prResult.StringResult == "Undo"
                            && cursorPoints.Count > 0
                            && bRightEnd)
                            {
                                bRightEnd = false;
                                rightEndPoint = Point3d.Origin;
                            }
                            else if (prResult.Status == PromptStatus.Keyword
                            && prResult.StringResult == sSettings)
                            {
                                bSettings = wallJig.bSettings;
                            }
                            else if (prResult.Status == PromptStatus.Keyword
                            && prResult.StringResult == "End")
                            {
                                bFinished = false;
                            }
                            else if (prResult.Status == PromptStatus.Keyword
                            && prResult.StringResult == "COrners")
                            {
                                bCorners = true;
                                bFinished = true;
                            }
                            else if (prResult.Status == PromptStatus.Keyword
                            && prResult.StringResult == justificationString())
                            {
                                bFinished = true;
                            }
                            else if (prResult.Status == PromptStatus.Keyword
                            && prResult.StringResult == "RightEnd")
                            {
                                // The right end point is where the finished wall must stop; the
                                // wall line found there gives the angle the last segment is made
                                // perpendicular to.
                                bRightEnd = true;
                                PromptPointOptions rightEndPointOption = 
                                    new PromptPointOptions("Enter wall end point to align with: ");
                                rightEndPointOption.Keywords.Add("From");
                                rightEndPointOption.Keywords.Add("Undo");
                                PromptPointResult rightEndPointPromptResult = 
                                    acCurEd.GetPoint(rightEndPointOption);
                                if (rightEndPointPromptResult.Status == PromptStatus.OK)
                                    rightEndPoint = rightEndPointPromptResult.Value;
                                else if(rightEndPointPromptResult.Status == PromptStatus.Keyword
                                    && rightEndPointPromptResult.StringResult == "From")
                                {
                                    Point3d fromPt = Methods.fromPoint();
                                    if (fromPt != Point3d.Origin)
                                        rightEndPoint = fromPt;
                                }
                                else if(rightEndPointPromptResult.Status == PromptStatus.Keyword
                                    && rightEndPointPromptResult.StringResult == "Undo")
                                {
                                    bRightEnd = false;
                                }
                                if (bRightEnd)
                                {
                                    //first try getting the ss at a point
                                    ss = Methods.ssGetWallSegmentLineAtPoint(rightEndPoint, 9);
                                    ObjectId wallLineId = ObjectId.Null;
                                    bool bWallLineNeedsSelection = false;
                                    if (ss != null && ss.Count > 0)
                                    {
                                        // the selection set has to have a wall line other a wall or more than one wall at the point
                                        if ((ss.Count > 1) || (ss.Count > 0 && Methods.isWallSegment(ss.GetObjectIds()[0]) == false))
                                            bWallLineNeedsSelection = true;
                                        else
                                            wallLineId = ss.GetObjectIds()[0];
                                    }
                                    if (bWallLineNeedsSelection == true)
                                    {
                                        // get the start wall line ObjectId
                                        PromptEntityResult wallLinePrompt = 
                                            Methods.getWallLine("Select line end wall is to be perpendicular to: ");
                                        if (wallLinePrompt.Status == PromptStatus.OK)
                                            wallLineId = wallLinePrompt.ObjectId;
                                    }
                                    if (wallLineId != ObjectId.Null)
                                    {
                                        using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                                        {
                                            Line wl = 
                                            (Line)acTrans.GetObject(wallLineId, 
                                                OpenMode.ForRead);
                                            // Kept as a static so later jig passes can align the
                                            // closing segment to this angle.
                                            endWallLineAngle = wl.Angle;
                                            acTrans.Commit();
                                        }
                                    }
                                }
                                bFinished = true;
                            }
                            else if(bRightEnd 
                                && wallJig.intersectionPoint != null
                                && wallJig.linePoints != null
                                && wallJig.linePoints.Count == 8)
                            {
                                cursorPoints.Add(wallJig.intersectionPoint[0]);
                                createAndAddWalls(acActiveDoc, acCurDb);
                                cursorPoints.Add(rightEndPoint);
                                createAndAddWalls(acActiveDoc, acCurDb);
                                bFinished = false;
                            }
                            else if(bCorners
                                && wallJig.linePoints != null
                                && wallJig.linePoints.Count == 16)
                            {
                                createBoxWalls(acActiveDoc, acCurDb, wallJig);
                                bFinished = false;
                            }
                            else
                            {
                                #region "Try Creating Walls"
                                if (wallJig.bClose == true)
                                {
                                    // Closing repeats the first point as the last; the finishing
                                    // code detects a closed wall by these two points being equal.
                                    cursorPoints.Add(cursorPoints[0]);
                                    ss = null;
                                    bFinished = false;
                                }
                                else
                                {
                                    #region "Add Another Cursor Point"
                                    cursorPoints.Add(wallJig.cursorPoint);
                                    #endregion
                                }
                                #region "Create Walls"
                                createAndAddWalls(acActiveDoc, acCurDb);
                                #endregion
                                #endregion
                            }
                        }
                        else
                        {
                            bFinished = false;
                        }
                        // The jig is cleaned up on every pass, whatever the outcome, before the
                        // next prompt.
                        wallJig.Cleanup();
                        wallJig = null;
                        #endregion
                    }
                }
                #endregion
                #endregion
            } while (bFinished == true);

            #region "Finish"
            // Finishing is skipped after undo, cancel or corners mode, because those leave no open
            // wall ends to cap or break.
            if (bUndo == false)
            {
                if (bCancelled == false && bCorners == false)
                {
                    #region "Adjust Start/End Cap Walls"
                    // An open wall has different first and last points; a closed one is handled by
                    // the join at the end of this method.
                    if (leftLines.Length > 0 && rightLines.Length > 0
                        && cursorPoints[0] != cursorPoints[cursorPoints.Count - 1])
                    {
                        #region "Fix Start of Wall"
                        Line endCapLine = null;
                        Line endCapLine2 = null;
                        Line lStart = leftLines[0];
                        Line rStart = rightLines[0];
                        Point3d startPt = cursorPoints[0];
                        Point3d startLeft = lStart.StartPoint;
                        Point3d startRight = rStart.StartPoint;
                        // Breaking happens only if the start lands on an existing wall and
                        // breaking is enabled; otherwise an end cap may be drawn instead.
                        if (isStartedOnWall(startPt, lStart, rStart) && wallIntersections == true)
                        {
                            #region "Break Start of Wall Lines"
                            //FIRST:
                            //find the selected wall lines that need to be broken
                            for (int i = 0; i < idsStartCursor.Length; i++)
                            {
                                Line wall;
                                using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                                {
                                    wall = acTrans.GetObject(idsStartCursor[i], OpenMode.ForRead) as Line;
                                    acTrans.Commit();
                                }
                                // Only lines are broken; anything else lying on the point is
                                // passed over.
                                if (wall == null) continue;
                                //get the left and right line intersections
                                intersStartLeft = aCommon.Methods.inters(wall.StartPoint, wall.EndPoint,
                                lStart.StartPoint, lStart.EndPoint, false);
                                intersStartRight = aCommon.Methods.inters(wall.StartPoint, wall.EndPoint,
                                rStart.StartPoint, rStart.EndPoint, false);
                                if (wall != null && intersStartLeft.Length > 0 && intersStartRight.Length > 0)
                                {
                                    breakLine(wall, intersStartLeft[0], intersStartRight[0], wallLayer);
                                    //adjusting the left and right lines
                                    using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                                    {
                                        Line leftWall = (Line)acTrans.GetObject(lStart.ObjectId, OpenMode.ForWrite);
                                        // The new lines are trimmed back to the old wall's face so
                                        // the wall and the new lines meet without overlap.
                                        leftWall.StartPoint = intersStartLeft[0];
                                        Line rightWall = (Line)acTrans.GetObject(rStart.ObjectId, OpenMode.ForWrite);
                                        rightWall.StartPoint = intersStartRight[0];
                                        acTrans.Commit();
                                    }
                                }
                            }
                            #endregion
                        }
                        else if (wallEndCap == 1 || wallEndCap == 3 || wallEndCap == 4)
                        {
                            endCapLine = new Line(startLeft, startRight);
                        }

                        Line lEnd = leftLines[leftLines.Length - 1];
                        // The right line is indexed by leftLines.Length; this relies on leftLines
                        // and rightLines always growing and shrinking together.
                        Line rEnd = rightLines[leftLines.Length - 1];
                        Point3d endPt = cursorPoints[cursorPoints.Count - 1];
                        Point3d endLeft = lEnd.EndPoint;
                        Point3d endRight = rEnd.EndPoint;
                        // The end uses only the first hit under the point, the one isEndedOnWall
                        // found to be a wall, unlike the start, which loops over every hit.
                        if (isEndedOnWall(endPt, lEnd, rEnd) && wallIntersections == true)
                        {
                            #region "Break End of Wall Lines"
                            //SECOND:
                            //find the selected wall lines that need to be broken
                            Line wall;
                            using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                            {
                                wall =
                                (Line)acTrans.GetObject(idsEndCursor[0], OpenMode.ForRead);
                                acTrans.Commit();
                            }
                            //get the left and right line intersections
                            intersEndLeft = aCommon.Methods.inters(wall.StartPoint, wall.EndPoint,
                            lEnd.StartPoint, lEnd.EndPoint, false);
                            intersEndRight = aCommon.Methods.inters(wall.StartPoint, wall.EndPoint,
                            rEnd.StartPoint, rEnd.EndPoint, false);
                            // inters gives an empty array, never null, when the lines do not cross.
                            if (wall != null && intersEndLeft.Length > 0 && intersEndRight.Length > 0)
                            {
                                breakLine(wall, intersEndLeft[0], intersEndRight[0], wallLayer);
                                //adjusting the left and right lines
                                using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                                {
                                    Line leftWall =
                                    (Line)acTrans.GetObject(lEnd.ObjectId, OpenMode.ForWrite);
                                    leftWall.EndPoint = intersEndLeft[0];
                                    Line rightWall =
                                    (Line)acTrans.GetObject(rEnd.ObjectId, OpenMode.ForWrite);
                                    rightWall.EndPoint = intersEndRight[0];
                                    acTrans.Commit();
                                }
                            }
                            #endregion
                        }
                        else if (wallEndCap == 2 || wallEndCap == 3 || wallEndCap == 4)
                        {
                            endCapLine2 = new Line(endLeft, endRight);
                        }

                        // End caps are only created and tagged after any breaking, so a capped end
                        // never overlaps a broken wall.
                        if (endCapLine != null || endCapLine2 != null)
                        {
                            //add the end caps
                            if(endCapLine != null)
                                endCapLine.Layer = wallLayer.Name;
                            if(endCapLine2 != null)
                                endCapLine2.Layer = wallLayer.Name;
                            using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                            {
                                acBlkTblRec =
                                (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);
                                if (endCapLine != null)
                                {
                                    acBlkTblRec.AppendEntity(endCapLine);
                                    acTrans.AddNewlyCreatedDBObject(endCapLine, true);
                                    // An end cap's xdata stores its own handle only as a
                                    // placeholder; the handle field is written only for segments
                                    // and jambs.
                                    applyWallXData(xDataEndCap, endCapLine.Handle.ToString(), wallHeight, endCapLine.ObjectId);
                                }
                                if (endCapLine2 != null)
                                {
                                    acBlkTblRec.AppendEntity(endCapLine2);
                                    acTrans.AddNewlyCreatedDBObject(endCapLine2, true);
                                    applyWallXData(xDataEndCap, endCapLine2.Handle.ToString(), wallHeight, endCapLine2.ObjectId);
                                }
                                acTrans.Commit();
                            }
                        }
                        #endregion
                    }
                    else if (cursorPoints.Count > 1 && cursorPoints[0] == cursorPoints[cursorPoints.Count - 1])
                    {
                        #region "Close Loop Event"
                        Line lStart = leftLines[0];
                        Line rStart = rightLines[0];
                        Line lEnd = leftLines[leftLines.Length - 1];
                        Line rEnd = rightLines[rightLines.Length - 1];
                        Point3d[] intersLeft = aCommon.Methods.inters(lStart.StartPoint, lStart.EndPoint,
                        lEnd.StartPoint, lEnd.EndPoint, false);
                        Point3d[] intersRight = aCommon.Methods.inters(rStart.StartPoint, rStart.EndPoint,
                        rEnd.StartPoint, rEnd.EndPoint, false);

                        // Closing extends the first and last lines on each side to where they
                        // meet, giving a mitred corner.
                        if (intersLeft.Length > 0 && intersRight.Length > 0)
                        {
                            using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                            {
                                //extend lines to that intersection
                                Line startLeft =
                                (Line)acTrans.GetObject(lStart.ObjectId, OpenMode.ForWrite);
                                startLeft.StartPoint = intersLeft[0];
                                Line endLeft =
                                (Line)acTrans.GetObject(lEnd.ObjectId, OpenMode.ForWrite);
                                endLeft.EndPoint = intersLeft[0];
                                Line startRight =
                                (Line)acTrans.GetObject(rStart.ObjectId, OpenMode.ForWrite);
                                startRight.StartPoint = intersRight[0];
                                Line endRight =
                                (Line)acTrans.GetObject(rEnd.ObjectId, OpenMode.ForWrite);
                                endRight.EndPoint = intersRight[0];
                                acTrans.Commit();
                            }
                        }
                        #endregion
                    }
                    #endregion
                }
            }

            // Cleared on every path that reaches the end; the early return after the form skips
            // this and leaves it set.
            DistanceInput.bDistanceInputForm = false;
            #endregion
        }

        /// <summary>
        /// Half the wall width is the offset used to determine the left and right line of the wall
        /// </summary>
        /// <returns>The value of the offset</returns>
        public static double halfWallWidth() { return wallWidth / 2.0; }

        /// <summary>
        /// Applies xdata information to the given wall that is to be the reverse of the given wall line.
        /// </summary>
        /// <param name="xDataTitle">The title to use for the wall segment</param>
        /// <param name="otherWallLineHandle">The handle of the reverse wall line</param>
        /// <param name="wallHeight">The height of the wall</param>
        /// <param name="objectIdToAddXdataTo">The object to give the xdata</param>
        public static void applyWallXData
            (string xDataTitle, string otherWallLineHandle, double wallHeight, ObjectId objectIdToAddXdataTo)
        {
            // Nothing is written unless every input is valid and the target id is set.
            if (valid.str(xDataTitle)
            && valid.str(otherWallLineHandle)
            && valid.dbl(wallHeight)
            && !objectIdToAddXdataTo.IsNull)
            {
                ResultBuffer wallhb = new ResultBuffer();
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDrawWallsSoftwareName));
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));
                // Only wall segments and jambs store the partner line's handle; other titles omit
                // it, which changes how many values follow.
                if (xDataTitle == xDataWallSeg
                || xDataTitle == xDataWallOpeningJamb
                || xDataTitle == xDataWallWindowJamb)
                    wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, otherWallLineHandle));
                // Field order is app name, title, optional handle, height; readers depend on this
                // order.
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, wallHeight));
                dictionaryTools.Methods.AddXData(objectIdToAddXdataTo, wallhb);
            }
        }

        /// <summary>
        /// Applies xdata information to the given wall that is to be the reverse of the given wall line.
        /// </summary>
        /// <param name="xDataTitle">The title to use for the wall segment</param>
        /// <param name="otherWallLineHandle">The handle of the reverse wall line</param>
        /// <param name="wallHeight">The height of the wall</param>
        /// <param name="doorHeight">The height up to the bottom of a door above the FFE in inches</param>
        /// <param name="objectIdToAddXdataTo">The object to give the xdata</param>
        public static void applyWallXData
            (string xDataTitle, string otherWallLineHandle, double wallHeight, double doorHeight, ObjectId objectIdToAddXdataTo)
        {
            if (valid.str(xDataTitle)
            && valid.str(otherWallLineHandle)
            && valid.dbl(wallHeight)
            && valid.dbl(doorHeight)
            && !objectIdToAddXdataTo.IsNull)
            {
                ResultBuffer wallhb = new ResultBuffer();
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDrawWallsSoftwareName));
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));
                if (xDataTitle == xDataWallSeg
                || xDataTitle == xDataWallOpeningJamb
                || xDataTitle == xDataWallWindowJamb)
                    wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, otherWallLineHandle));
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, wallHeight));
                // The door height is written after the wall height.
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, doorHeight));
                dictionaryTools.Methods.AddXData(objectIdToAddXdataTo, wallhb);
            }
        }

        /// <summary>
        /// Applies xdata information to the given wall that is to be the reverse of the given wall line.
        /// </summary>
        /// <param name="xDataTitle">The title to use for the wall segment</param>
        /// <param name="otherWallLineHandle">The handle of the reverse wall line</param>
        /// <param name="wallHeight">The height of the wall</param>
        /// <param name="windowHeadHeight">The height of the top of the window above the wall height</param>
        /// <param name="windowSillHeight">The height of the bottom of the window above the wall height</param>
        /// <param name="objectIdToAddXdataTo">The object to give the xdata</param>
        public static void applyWallXData
            (string xDataTitle, string otherWallLineHandle, double wallHeight, double windowHeadHeight, double windowSillHeight, ObjectId objectIdToAddXdataTo)
        {
            if (valid.str(xDataTitle)
            && valid.str(otherWallLineHandle)
            && valid.dbl(wallHeight)
            && valid.dbl(windowHeadHeight)
            && valid.dbl(windowSillHeight)
            && !objectIdToAddXdataTo.IsNull)
            {
                ResultBuffer wallhb = new ResultBuffer();
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDrawWallsSoftwareName));
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));
                if (xDataTitle == xDataWallSeg
                    || xDataTitle == xDataWallOpeningJamb
                    || xDataTitle == xDataWallWindowJamb)
                    wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, otherWallLineHandle));
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, wallHeight));
                // The window head height comes before the sill height.
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, windowHeadHeight));
                wallhb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, windowSillHeight));
                dictionaryTools.Methods.AddXData(objectIdToAddXdataTo, wallhb);
            }
        }

        /// <summary>
        /// Creates the left and right wall lines for two consecutive cursor Points created by the user
        /// and appends them together to form a wall segment when they are joined to the last two wall lines drawn
        /// for the wall.
        /// </summary>
        /// <param name="acActiveDoc">The active AutoCAD document</param>
        /// <param name="acCurDb">The current AutoCAD database</param>
        public static void createAndAddWalls(Document acActiveDoc, Database acCurDb)
        {
            BlockTableRecord acBlkTblRec;
            Line oldLeftLine = null;
            Line oldRightLine = null;

            WallClass w;

            // The first segment has no previous lines to join to, so it needs at least two points
            // to build from.
            if (leftLines.Length == 0 && rightLines.Length == 0 && cursorPoints.Count >= 2)
            {
                w = new WallClass(
                    cursorPoints[cursorPoints.Count - 2],
                    cursorPoints[cursorPoints.Count - 1],
                    wallWidth
                    );
            }
            else if (leftLines.Length > 0 && rightLines.Length > 0)
            {
                oldLeftLine = leftLines[leftLines.Length - 1];
                oldRightLine = rightLines[rightLines.Length - 1];
                w = new WallClass(
                    cursorPoints[cursorPoints.Count - 2],
                    cursorPoints[cursorPoints.Count - 1],
                    wallWidth,
                    oldLeftLine,
                    oldRightLine
                    );
            }
            else
            { w = null; }
            // Segments where either side has zero length are dropped without being added.
            if (w != null && w.leftLength > 0 && w.rightLength > 0)
            {
                Line newLeftLine = w.leftLine;
                Line newRightLine = w.rightLine;
                newLeftLine.Layer = wallLayer.Name;
                newRightLine.Layer = wallLayer.Name;

                // Both arrays grow by one together so the left and right indices keep matching.
                leftLines = (Line[])Common.Methods.ResizeArray(leftLines, leftLines.Length + 1);
                leftLines[leftLines.Length - 1] = newLeftLine;
                rightLines = (Line[])Common.Methods.ResizeArray(rightLines, rightLines.Length + 1);
                rightLines[rightLines.Length - 1] = newRightLine;

                // In debug mode each new line gets its own colour index so the segments can be
                // told apart on screen.
                if (dev)
                {
                    newLeftLine.ColorIndex = colorIndx;
                    colorIndx = colorIndx + 1;
                    newRightLine.ColorIndex = colorIndx;
                    colorIndx = colorIndx + 1;
                }

                if (newLeftLine != null && newRightLine != null)
                {
                    using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                    {
                        acBlkTblRec =
                        (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);
                        acBlkTblRec.AppendEntity(newLeftLine);
                        acTrans.AddNewlyCreatedDBObject(newLeftLine, true);
                        acBlkTblRec.AppendEntity(newRightLine);
                        acTrans.AddNewlyCreatedDBObject(newRightLine, true);

                        #region "Apply XData"
                        // Each line stores the handle of its partner so either side of the wall
                        // can find the other.
                        applyWallXData(xDataWallSeg, newRightLine.Handle.ToString(), wallHeight, newLeftLine.ObjectId);
                        applyWallXData(xDataWallSeg, newLeftLine.Handle.ToString(), wallHeight, newRightLine.ObjectId);
                        #endregion

                        #region "Extend Lines"
                        if (oldLeftLine != null && oldRightLine != null)
                        {
                            Line temp = null, temp2 = null;
                            // A third-back pair is passed only when at least three points and
                            // lines exist; otherwise those two values stay null.
                            if (leftLines.Length - 3 >= 0 && rightLines.Length - 3 >= 0 && cursorPoints.Count - 3 >= 0)
                            {
                                temp = leftLines[leftLines.Length - 2];
                                temp2 = rightLines[rightLines.Length - 2];
                            }
                            WallClass wPrev = new WallClass(
                                cursorPoints[cursorPoints.Count - 3],
                                cursorPoints[cursorPoints.Count - 2],
                                wallWidth,
                                newLeftLine,
                                newRightLine,
                                temp,
                                temp2
                                );
                            Line prevLeft = wPrev.leftLine;
                            Line prevRight = wPrev.rightLine;

                            if (prevLeft != null && prevRight != null)
                            {
                                oldLeftLine = (Line)acTrans.GetObject(oldLeftLine.ObjectId, OpenMode.ForWrite);
                                oldRightLine = (Line)acTrans.GetObject(oldRightLine.ObjectId, OpenMode.ForWrite);
                                // The previous lines are trimmed to start where the new lines
                                // start, so consecutive segments meet at the corner.
                                oldLeftLine.EndPoint = newLeftLine.StartPoint;
                                oldRightLine.EndPoint = newRightLine.StartPoint;
                            }
                        }
                        #endregion
                        acTrans.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Creates the left and right wall lines from the rectangle the user drew.  Adds them to an exisiting
        /// wall when the first wall line reverses the last reverse wall line drawn.
        /// </summary>
        /// <param name="acActiveDoc">The current AutoCAD document</param>
        /// <param name="acCurDb">The current AutoCAD database</param>
        /// <param name="wallJig">The wall jig that created the rectngle</param>
        public static void createBoxWalls(Document acActiveDoc, Database acCurDb, WallJig wallJig)
        {
            using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
            {
                // The 16 jig points are taken in pairs as four wall pairs; lines 2k and 2k+1 are
                // partners.
                Line line0 = new Line
                        (
                            wallJig.linePoints[0],
                            wallJig.linePoints[1]
                        );
                Line line1 = new Line
                        (
                            wallJig.linePoints[2],
                            wallJig.linePoints[3]
                        );
                line0.Layer = wallLayer.Name;
                line1.Layer = wallLayer.Name;
                Line line2 = new Line
                        (
                            wallJig.linePoints[4],
                            wallJig.linePoints[5]
                        );
                Line line3 = new Line
                        (
                            wallJig.linePoints[6],
                            wallJig.linePoints[7]
                        );
                line2.Layer = wallLayer.Name;
                line3.Layer = wallLayer.Name;
                Line line4 = new Line
                        (
                            wallJig.linePoints[8],
                            wallJig.linePoints[9]
                        );
                Line line5 = new Line
                        (
                            wallJig.linePoints[10],
                            wallJig.linePoints[11]
                        );
                line4.Layer = wallLayer.Name;
                line5.Layer = wallLayer.Name;
                Line line6 = new Line
                        (
                            wallJig.linePoints[12],
                            wallJig.linePoints[13]
                        );
                Line line7 = new Line
                        (
                            wallJig.linePoints[14],
                            wallJig.linePoints[15]
                        );
                line6.Layer = wallLayer.Name;
                line7.Layer = wallLayer.Name;

                BlockTableRecord acBlkTblRec
                    = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);
                acBlkTblRec.AppendEntity(line0);
                acTrans.AddNewlyCreatedDBObject(line0, true);
                acBlkTblRec.AppendEntity(line1);
                acTrans.AddNewlyCreatedDBObject(line1, true);

                applyWallXData(xDataWallSeg, line1.Handle.ToString(), wallHeight, line0.ObjectId);
                applyWallXData(xDataWallSeg, line0.Handle.ToString(), wallHeight, line1.ObjectId);

                acBlkTblRec.AppendEntity(line2);
                acTrans.AddNewlyCreatedDBObject(line2, true);
                acBlkTblRec.AppendEntity(line3);
                acTrans.AddNewlyCreatedDBObject(line3, true);

                applyWallXData(xDataWallSeg, line3.Handle.ToString(), wallHeight, line2.ObjectId);
                applyWallXData(xDataWallSeg, line2.Handle.ToString(), wallHeight, line3.ObjectId);

                acBlkTblRec.AppendEntity(line4);
                acTrans.AddNewlyCreatedDBObject(line4, true);
                acBlkTblRec.AppendEntity(line5);
                acTrans.AddNewlyCreatedDBObject(line5, true);

                applyWallXData(xDataWallSeg, line5.Handle.ToString(), wallHeight, line4.ObjectId);
                applyWallXData(xDataWallSeg, line4.Handle.ToString(), wallHeight, line5.ObjectId);

                acBlkTblRec.AppendEntity(line6);
                acTrans.AddNewlyCreatedDBObject(line6, true);
                acBlkTblRec.AppendEntity(line7);
                acTrans.AddNewlyCreatedDBObject(line7, true);

                applyWallXData(xDataWallSeg, line7.Handle.ToString(), wallHeight, line6.ObjectId);
                applyWallXData(xDataWallSeg, line6.Handle.ToString(), wallHeight, line7.ObjectId);

                acTrans.Commit();
            }
        }

        /// <summary>
        /// Increments wallJustification by one, storing it in registry, moving it from right to center to left.
        /// </summary>
        public static void incrementJustification()
        {
            // Cycles 0 to 1 to 2 to 0; any other value, such as the default 4, also goes back to
            // 0. The new value is saved right away.
            if (wallJustification == 0) wallJustification = 1;
            else if (wallJustification == 1) wallJustification = 2;
            else wallJustification = 0;
            Common.Methods.saveLast(regFolder, "rdBtnJustify", wallJustification.ToString());
        }

        /// <summary>
        /// Determines if the first cursor Point of a wall drawn overlays or is attached to an existing wall segment.
        /// </summary>
        /// <param name="startCursorPoint">The first cursor Point of the wall currently drawn</param>
        /// <param name="startLineLeft">The first left line of the wall currently drawn</param>
        /// <param name="startLineRight">The first right line of the wall currently drawn</param>
        /// <returns>True if it overlays or attaches to an existing wall segment</returns>
        static bool isStartedOnWall(Point3d startCursorPoint, Line startLineLeft, Line startLineRight)
        {
            bool isOnWall = false;
            // Only hits other than the new wall's own first lines count; the first remaining hit
            // must be a wall.
            startPointSelectionSetCursor = selectionSetTools.Methods.ssGetAtPoint(startCursorPoint);
            if (startPointSelectionSetCursor != null)
            {
                idsStartCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(startPointSelectionSetCursor, startLineLeft.ObjectId);
                if (idsStartCursor.Length > 0)
                {
                    idsStartCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(idsStartCursor, startLineRight.ObjectId);
                    // idsStartCursor is kept as a static because the start break code in
                    // WallMethod uses it.
                    if (idsStartCursor != null)
                    {
                        if (idsStartCursor.Length > 0)
                        {
                            if (Methods.isWall(idsStartCursor[0]))
                            {
                                isOnWall = true;
                            }
                        }
                    }
                }
            }
            return isOnWall;
        }

        /// <summary>
        /// Determines if the last cursor Point of a wall drawn overlays or is attached to an existing wall segment.
        /// </summary>
        /// <param name="endCursorPoint">The last cursor Point of the wall currently drawn</param>
        /// <param name="endLineLeft">The last left line of the wall currently drawn</param>
        /// <param name="endLineRight">The last right line of the wall currently drawn</param>
        /// <returns>True if it overlays or attaches to an existing wall segment</returns>
        static bool isEndedOnWall(Point3d endCursorPoint, Line endLineLeft, Line endLineRight)
        {
            bool isOnWall = false;
            endPointSelectionSetCursor = selectionSetTools.Methods.ssGetAtPoint(endCursorPoint);
            if (endPointSelectionSetCursor != null)
            {
                idsEndCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(endPointSelectionSetCursor, endLineLeft.ObjectId);
                // The ids are kept in idsEndCursor for the end break code; the first entry, the
                // one checked here, is the one broken.
                idsEndCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(idsEndCursor, endLineRight.ObjectId);
                if (idsEndCursor != null && idsEndCursor.Length > 0)
                {
                    if (Methods.isWall(idsEndCursor[0]))
                    {
                        isOnWall = true;
                    }
                }
            }
            return isOnWall;
        }
        /// <summary>
        /// Breaks the passed in line into two segments separated by the two points passed in.
        /// </summary>
        /// <param name="onWall">Wall to break.</param>
        /// <param name="intersLeft">Left intersection of wall.</param>
        /// <param name="intersRight">Right intersection of wall.</param>
        /// <param name="wallLayer">The layer to place the new wall line on.</param>
        static void breakLine
            (Line onWall, Point3d intersLeft, Point3d intersRight, LayerTableRecord wallLayer)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction acTrans = doc.TransactionManager.StartTransaction())
            {
                Line w = (Line)acTrans.GetObject(onWall.ObjectId, OpenMode.ForWrite);
                if (w != null)
                {
                    //determine order of left and right intersections
                    Point3d startPt = w.StartPoint;
                    Point2d start = startPt.Convert2d();
                    Point3d endPt = w.EndPoint;
                    Point2d end = endPt.Convert2d();

                    Point2d il = intersLeft.Convert2d();
                    Point2d ir = intersRight.Convert2d();
                    // The intersection nearer the start keeps the original line; the gap between
                    // the two points becomes the opening.
                    if (start.GetDistanceTo(il) < start.GetDistanceTo(ir)) //left first
                    {
                        w.EndPoint = intersLeft;
                        Line newLine = new Line(intersRight, endPt);
                        if (newLine != null)
                        {
                            newLine.Layer = wallLayer.Name;
                            BlockTableRecord curSpace =
                                (BlockTableRecord)acTrans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                            curSpace.AppendEntity(newLine);
                            acTrans.AddNewlyCreatedDBObject(newLine, true);
                            // The new piece carries the same partner handle as the original line,
                            // so both pieces point to the same other side.
                            applyWallXData(xDataWallSeg, Methods.getOtherWallLineHandle(w.ObjectId), Methods.getWallHeight(w.ObjectId), newLine.ObjectId);
                        }
                    }
                    else
                    {
                        w.EndPoint = intersRight;
                        Line newLine = new Line(intersLeft, endPt);
                        if (newLine != null)
                        {
                            newLine.Layer = wallLayer.Name;
                            BlockTableRecord curSpace =
                                (BlockTableRecord)acTrans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                            curSpace.AppendEntity(newLine);
                            acTrans.AddNewlyCreatedDBObject(newLine, true);
                            applyWallXData(xDataWallSeg, Methods.getOtherWallLineHandle(w.ObjectId), Methods.getWallHeight(w.ObjectId), newLine.ObjectId);
                        }
                    }
                }
                acTrans.Commit();
            }
        }
        /// <summary>
        /// Value returned when the registry entry "{regFolder)"wallEndCap" doesn't exist.
        /// </summary>
        public static int defaultWallEndCapValue() { return 2; }
        /// <summary>
        /// Value returned when the registry entry "{regFolder)"wallHeight" doesn't exist.
        /// </summary>
        public static double defaultWallHeightValue() { return 132.0; }
        /// <summary>
        /// Value returned when the registry entry "{regFolder)"wallWidth does not exist.
        /// </summary>
        public static double defaultWallWidthValue() { return 9.5 - 1.875; }
        /// <summary>
        /// Value returned when the registry entry "{regFolder)"wallIntersections" does not exist.
        /// </summary>
        public static bool defaultWallIntersectionValue() { return true; }
        /// <summary>
        /// Value returned when the registry entry "{regFolder)"wallJustification" does not exist.
        /// </summary>
        public static int defaultWallJustificationValue() { return 4; }
        /// <summary>
        /// Returns true if the integer value is 0, 1 or 2
        /// </summary>
        public static bool isValidPickSizeValue()
        {
            // Reads wallJustification, not wallPickSize.
            if (wallJustification < 0 || wallJustification > 2)
                return false;
            return true;
        }
        /// <summary>
        /// Used to determine if the registry entry "{regFolder)"wallEndCap" is acceptable.
        /// </summary>
        public static bool isValidWallEndCapValue()
        {
            // Accepts 0 through 4, the range the end cap branches in WallMethod test (1 and 3/4
            // cap the start, 2 and 3/4 cap the end).
            if (wallEndCap < 0 || wallEndCap > 4)
                return false;
            return true;
        }
        /// <summary>
        /// Used to determine if the registry entry "{regFolder}wallJustification" is acceptable.
        /// </summary>
        public static bool isValidWallJustificationValue()
        {
            // Accepts only 0, 1 or 2.
            if (wallJustification < 0 || wallJustification > 2)
                return false;
            return true;
        }
        /// <summary>
        /// Converts the wall justification value from a number to a string.
        /// </summary>
        public static string justificationIntegerToString()
        {
            switch (wallJustification)
            {
                case 0: return "Right";
                case 1: return "Center";
                default: return "Left";
            }
        }
        /// <summary>
        /// Returns the justification string for use in command line functions as a key that can be entered.
        /// </summary>
        public static string justificationString() { return $"Toggle{sJustifcation}(TabKey)"; }
        /// <summary>
        /// Returns the settings string for use in command line functions as a key that can be entered.
        /// </summary>
        public static string settingsString() { return $"{sSettings}:W={aCommon.Methods.ToDistance(wallWidth)}H={aCommon.Methods.ToDistance(wallHeight)}J={justificationIntegerToString()}"; }

        static DialogResult showForm()
        {
            WallForm frmPalette = new WallForm();
            frmPalette.StartPosition = FormStartPosition.CenterParent;
            // Shown modally over the main window; the caller decides what to do with the result.
            return Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, frmPalette, true);
        }
    }
}
