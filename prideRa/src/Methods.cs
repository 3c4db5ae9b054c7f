using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Common;
using psCommon;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    public class Methods
    {
        /// <summary>
        /// This display label is also stored as a sentinel in the combo history and compared as
        /// exact text.
        /// </summary>
        public static string wallWidth = "Wall Width";
        private static String sLnSlctd = Properties.Settings.Default.sLineSelected;
        private static String sY = Properties.Settings.Default.sYes;
        private static String sN = Properties.Settings.Default.sNo;
        private static String sNot = Properties.Settings.Default.sNot;

        /// <summary>
        /// Read once when the class loads, so a change to the debug setting takes effect only when
        /// the add-in is reloaded.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();

        private static double _rad045;
        private static double _rad135;
        private static double _rad225;
        private static double _rad315;
        private static double _rad090;
        private static double _rad180;
        private static double _rad270;
        private static double _rad010;
        private static double _rad080;
        private static double _rad100;
        private static double _rad170;
        private static double _rad190;
        private static double _rad260;
        private static double _rad280;
        private static double _rad350;

        public static double rad045
        {
            get { return _rad045; }
            set { _rad045 = value; }
        }

        public static double rad135
        {
            get { return _rad135; }
            set { _rad135 = value; }
        }

        public static double rad225
        {
            get { return _rad225; }
            set { _rad225 = value; }
        }

        public static double rad315
        {
            get { return _rad315; }
            set { _rad315 = value; }
        }

        public static double rad090
        {
            get { return _rad090; }
            set { _rad090 = value; }
        }

        public static double rad180
        {
            get { return _rad180; }
            set { _rad180 = value; }
        }

        public static double rad270
        {
            get { return _rad270; }
            set { _rad270 = value; }
        }

        public static double rad010
        {
            get { return _rad010; }
            set { _rad010 = value; }
        }

        public static double rad080
        {
            get { return _rad080; }
            set { _rad080 = value; }
        }

        public static double rad100
        {
            get { return _rad100; }
            set { _rad100 = value; }
        }

        public static double rad170
        {
            get { return _rad170; }
            set { _rad170 = value; }
        }

        public static double rad190
        {
            get { return _rad190; }
            set { _rad190 = value; }
        }

        public static double rad260
        {
            get { return _rad260; }
            set { _rad260 = value; }
        }

        public static double rad280
        {
            get { return _rad280; }
            set { _rad280 = value; }
        }

        public static double rad350
        {
            get { return _rad350; }
            set { _rad350 = value; }
        }

        /// <summary>
        /// Add the system variable changed event, once: a handler already attached is taken off
        /// first.
        /// </summary>
        public static void addSysVarAppEvent()
        {
            Application.SystemVariableChanged -= appSysVarChanged;
            Application.SystemVariableChanged += appSysVarChanged;
        }

        /// <summary>
        /// Called when a system variable is changed.  When the view direction changes the
        /// 2d/3d layers are managed and the plan view is set to 2d wireframe.
        /// </summary>
        /// <param name="senderObj"></param>
        /// <param name="sysVarChEvtArgs"></param>
        public static void appSysVarChanged(object senderObj,
                                       SystemVariableChangedEventArgs sysVarChEvtArgs)
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

            // DBMOD changes are ignored. A VIEWDIR change is handled only in the workspace or when
            // the 2D/3D placement option is set.
            if (sysVarChEvtArgs.Name == "DBMOD")
            {
            }
            else if (sysVarChEvtArgs.Name == "VIEWDIR" && (aCommon.Methods.isWorkSpace() || registry.isPsPlacementOption2D3D(null)))
            {
                // Layers are switched only when the view mode is 0.
                if (aCommon.SysVarsGet.getViewMode() == 0) managePs2dPs3dLayers();
                
                if (aCommon.Methods.isPlanView() && aCommon.VisualStyles.getVisualStyle() != "2dWireframe")
                {
                    aCommon.VisualStyles.setVisualStyleTo2dWireframe();
                    // The trailing space acts as Enter for the PLAN World prompt. The command runs
                    // after this handler returns.
                    acDoc.SendStringToExecute("PLAN W ", false, false, false);
                }
            }
        }

        public static void areLinesWithinEachOthersEndpointsMethod()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            SelectionSet acSSet = ssGetWallLine();

            if (acSSet != null)
            {
                // Only the first selected object is used as the wall line.
                ObjectId acSSObjId = acSSet.GetObjectIds()[0];
                ObjectId acSSOtherObjId = default(ObjectId);
                Line acSSLine = new Line();
                Line acSSOLine = new Line();

                acSSOtherObjId = aCommon.Methods.objectIDFromHandle(acCurDb, getOtherWallLineHandle(acSSObjId));
                if (!acSSOtherObjId.IsNull)
                {
                    // Start a transaction
                    using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
                    {
                        acSSLine = (Line)acTrans.GetObject(acSSObjId, OpenMode.ForRead);
                        acSSOLine = (Line)acTrans.GetObject(acSSOtherObjId, OpenMode.ForRead);

                        // 36 is the opening width in drawing units used for this test.
                        if (areLinesWithinEachOthersEndpoints(acTrans, acSSLine, acSSOLine, 36)) aCommon.Methods.pln("True");
                        else aCommon.Methods.pln("False");

                        acTrans.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether two wall lines overlap along their length. It is true when both
        /// endpoints of line02 fall on line01, or both endpoints of line01 fall on line02. If each
        /// line has only one endpoint falling on the other, it is true only when the overlap
        /// measured along the wall is at least openingWidth. Endpoints count as falling on the
        /// line.
        /// </summary>
        public static bool areLinesWithinEachOthersEndpoints(Transaction acTrans, Line line01, Line line02, double openingWidth)
        {
            Point3d line01StartPoint = line01.StartPoint;
            Point3d line01EndPoint = line01.EndPoint;
            Point3d line02StartPoint = line02.StartPoint;
            Point3d line02EndPoint = line02.EndPoint;

            bool linSW01 = false;
            bool linEW01 = false;

            bool linSW02 = false;
            bool linEW02 = false;

            Point3d[] linPointsSW01 = aCommon.Methods.inters(line01, line02StartPoint);

            if (linPointsSW01 != null && linPointsSW01.Length > 0)
            {
                if (aCommon.GeomExt.isBetween(linPointsSW01[0], line01StartPoint, line01EndPoint) || linPointsSW01[0] == line01StartPoint || linPointsSW01[0] == line01EndPoint)
                {
                    linSW01 = true;
                }
            }

            Point3d[] linPointsEW01 = aCommon.Methods.inters(line01, line02EndPoint);

            if (linPointsEW01 != null && linPointsEW01.Length > 0)
            {

                if (aCommon.GeomExt.isBetween(linPointsEW01[0], line01StartPoint, line01EndPoint) || linPointsEW01[0] == line01StartPoint || linPointsEW01[0] == line01EndPoint)
                {
                    linEW01 = true;
                }
            }

            // Every endpoint of line02 lies within line01, so line02 is fully covered and no
            // length check is needed.
            if (linSW01 && linEW01) return true;

            Point3d[] linPointsSW02 = aCommon.Methods.inters(line02, line01StartPoint);

            if (linPointsSW02 != null && linPointsSW02.Length > 0)
            {
                if (aCommon.GeomExt.isBetween(linPointsSW02[0], line02StartPoint, line02EndPoint) || linPointsSW02[0] == line02StartPoint || linPointsSW02[0] == line02EndPoint)
                {
                    linSW02 = true;
                }
            }

            Point3d[] linPointsEW02 = aCommon.Methods.inters(line02, line01EndPoint);

            if (linPointsEW02 != null && linPointsEW02.Length > 0)
            {
                if (aCommon.GeomExt.isBetween(linPointsEW02[0], line02StartPoint, line02EndPoint) || linPointsEW02[0] == line02StartPoint || linPointsEW02[0] == line02EndPoint)
                {
                    linEW02 = true;
                }
            }

            if (linSW02 && linEW02) return true;

            // Partial overlap: at least one endpoint of each line falls on the other line. d is
            // the distance between the two matching projected points, and it runs diagonally
            // across the wall.
            if ((linSW01 || linEW01) && (linSW02 || linEW02))
            {
                double d = 0;
                if (linSW01 && linSW02)
                {
                    d = linPointsSW01[0].DistanceTo(linPointsSW02[0]);
                } else if (linSW01 && linEW02)
                {
                    d = linPointsSW01[0].DistanceTo(linPointsEW02[0]);
                } else if (linEW01 && linSW02)
                {
                    d = linPointsEW01[0].DistanceTo(linPointsSW02[0]);
                } else if (linEW01 && linEW02) {
                    d = linPointsEW01[0].DistanceTo(linPointsEW02[0]);
                }

                // d of zero means the projected points coincide, so there is no overlap length to
                // measure and the result stays false.
                if (d > 0)
                {
                    double ww = getWallWidth(line01, line02);
                    double aSqd = Math.Pow(d, 2);
                    double bSqd = Math.Pow(ww, 2);
                    // c is the run along the wall between the two projected points, taken from the
                    // diagonal d and the wall width ww. For d = 10 and ww = 6, c = sqrt(100 - 36)
                    // = 8. If d is less than ww, cSqd is negative, Math.Sqrt gives NaN and the
                    // comparison below is false.
                    double cSqd = aSqd - bSqd;
                    double c = Math.Sqrt(cSqd);

                    if (c >= openingWidth) return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Splits a wall line into two pieces and leaves a gap between the two intersection points.
        /// The original line keeps its start, and a new line runs from the far side of the gap to
        /// the old end.
        /// </summary>
        public static void breakWallLine(Transaction acTrans, BlockTableRecord acSpace, Line line, Point3d intersectionPoint0, Point3d intersectionPoint1)
        {
            Line newLine = new Line();
            Point3d midPoint = aCommon.GeomExt.midPoint(intersectionPoint0, intersectionPoint1);

            // The midpoint of the gap lies between the start and intersectionPoint0 only when
            // intersectionPoint0 is the farther of the two points from the start. In that case the
            // kept part ends at intersectionPoint1 and the new part starts at intersectionPoint0.
            if (aCommon.GeomExt.isBetween(midPoint, line.StartPoint, intersectionPoint0))
            {
                // The new line is built before line.EndPoint is moved, so it takes the old end.
                // Swapping these two steps would give the new line the shortened end.
                newLine = new Line(intersectionPoint0, line.EndPoint);
                line.EndPoint = intersectionPoint1;
            }
            else
            {
                newLine = new Line(intersectionPoint1, line.EndPoint);
                line.EndPoint = intersectionPoint0;
            }

            // The new piece takes the original line's layer, partner handle and height, so it
            // pairs with the same other wall line.
            setWallLineProperties(acTrans, acSpace, newLine, line);
        }

        /// <summary>
        /// Looks through a SelectionSet and checks to see if there are any Door objects.
        /// </summary>
        /// <param name="ss">SelectionSet to search through.</param>
        /// <returns>First Door object found.  If no doors, ObjectID.Null</returns>
        public static ObjectId checkForDoorInSS(SelectionSet ss)
        {
            // Only the first selected object is tested.
            if (ss != null && ss.GetObjectIds().Length > 0 && isDoor(ss.GetObjectIds()[0])) return ss.GetObjectIds()[0];

            return ObjectId.Null;
        }

        /// <summary>
        /// Looks through a SelectionSet and checks to see if there are any WallLine objects.
        /// </summary>
        /// <param name="ss">SelectionSet to search through.</param>
        /// <returns>First WallLine object found.  If no WallLine's, ObjectID.Null</returns>
        public static ObjectId checkForWallLineInSS(SelectionSet ss)
        {
            if (ss != null && ss.GetObjectIds().Length > 0 && isWall(ss.GetObjectIds()[0])) return ss.GetObjectIds()[0];

            return ObjectId.Null;
        }

        /// <summary>
        /// Looks through a SelectionSet and checks to see if there are any Window objects.
        /// </summary>
        /// <param name="ss">SelectionSet to search through.</param>
        /// <returns>First Window object found.  If no Window, ObjectID.Null</returns>
        public static ObjectId checkForWindowLineInSS(SelectionSet ss)
        {
            if (ss != null && ss.GetObjectIds().Length > 0 && isWindow(ss.GetObjectIds()[0])) return ss.GetObjectIds()[0];

            return ObjectId.Null;
        }
              
        public static void clearRegistryPsSetLayers()
        {
            string baseKey = LayersSetArchForm.regFolder;

            for (int i = 0; i < LayersSetArchForm.regSubKeys.Count(); i++)
            {
                string s = LayersSetArchForm.regSubKeys[i];

                Common.Methods.deleteRegistryKey(baseKey, s + "LinesLayerName");
                Common.Methods.deleteRegistryKey(baseKey, s + "LinesColorMethod");
                Common.Methods.deleteRegistryKey(baseKey, s + "LinesColorIndex");
                Common.Methods.deleteRegistryKey(baseKey, s + "LinesLayerColorR");
                Common.Methods.deleteRegistryKey(baseKey, s + "LinesLayerColorG");
                Common.Methods.deleteRegistryKey(baseKey, s + "LinesLayerColorB");
                Common.Methods.deleteRegistryKey(baseKey, s + "LinesLinetypeName");
            }
        }

        /// <summary>
        /// Returns true only if the user chooses OK and the second line is then paired.
        /// </summary>
        public static bool errorOtherWallNotFound(ObjectId selectedWallId)
        {
            bool wallLinesMatched = false;
            DialogResult result = DialogResult.None;

            try
            {
                result = MessageBox.Show(
                    "The other wall line for the wall line selected could not" 
                        + "\n" 
                        + "automatically be found." 
                        + "\n\n" 
                        + "Please select the other wall line.",
                    "Error", 
                    MessageBoxButtons.OKCancel, 
                    MessageBoxIcon.Warning
                );
            }
            catch
            {
            }

            if (result == DialogResult.OK) wallLinesMatched = matchWallLines(selectedWallId, true);

            return wallLinesMatched;
        }

        public static Point3d fromPoint()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acEd = acDoc.Editor;

            PromptPointOptions acPtPointOptions = new PromptPointOptions("Enter from point: ");
            PromptPointResult acPtPointResult;
            acPtPointResult = acEd.GetPoint(acPtPointOptions);

            if (acPtPointResult.Status == PromptStatus.OK)
            {
                //The user decides the angle
                PromptAngleOptions acPtAngleOptions = new PromptAngleOptions("Enter angle from point: ");
                acPtAngleOptions.UseBasePoint = true;
                acPtAngleOptions.BasePoint = acPtPointResult.Value;
                acPtAngleOptions.UseDashedLine = true;
                acPtAngleOptions.AllowZero = true;

                PromptDoubleResult acPtAngleResult;
                acPtAngleResult = acEd.GetAngle(acPtAngleOptions);

                if (acPtAngleResult.Status == PromptStatus.OK)
                {
                    // Object snap is turned off only while the distance is picked, then restored
                    // right away, whatever the result.
                    int osMode = aCommon.SysVarsGet.getOsMode();
                    aCommon.SysVarsSet.setOsMode(0);

                    //The user decide the other point
                    PromptDistanceOptions acPtDistOptions = new PromptDistanceOptions("Enter distance from point: ");
                    acPtDistOptions.UseBasePoint = true;
                    acPtDistOptions.BasePoint = acPtPointResult.Value;
                    acPtDistOptions.UseDashedLine = true;
                    acPtDistOptions.AllowZero = true;

                    PromptDoubleResult acPtDistResult;
                    acPtDistResult = acEd.GetDistance(acPtDistOptions);

                    aCommon.SysVarsSet.setOsMode(osMode);

                    if (acPtDistResult.Status == PromptStatus.OK)
                    {
                        return aCommon.GeomExt.Polar(acPtPointResult.Value, acPtAngleResult.Value, acPtDistResult.Value);
                    }
                }

                // The origin is returned when any prompt is cancelled, so callers cannot tell a
                // cancel from a real pick at the origin.
                return Point3d.Origin;
            }
            else
            {
                return Point3d.Origin;
            }
        }

        /// <summary>
        /// Finds the direction from line01's start across the wall toward line02. A perpendicular
        /// through line01's start, reaching 3 wall widths to each side, is intersected with line02
        /// extended by 3 wall widths at both ends. The angle from line01's start to that
        /// intersection is returned. If there is no intersection, line01's own angle is returned.
        /// </summary>
        public static double getAngleBetweenWallLines(Line line01, Line line02)
        {
            // The factor of 3 makes the perpendicular long enough to reach line02, and makes the
            // extended line02 long enough to reach the perpendicular, even when line02's start
            // lies past line01's start. If the lines are not parallel the width is 0, every
            // constructed point collapses and the fallback angle is used.
            double wallWidth = getWallWidth(line01, line02) * 3;
            double priA = line01.Angle + Common.Angles.Degrees_Radians_Conversion(90.0);
            double priB = line01.Angle + Common.Angles.Degrees_Radians_Conversion(270.0);

            Point3d priPnt01 = aCommon.GeomExt.Polar(line01.StartPoint, priA, wallWidth);
            Point3d priPnt02 = aCommon.GeomExt.Polar(line01.StartPoint, priB, wallWidth);

            Point3d othPnt01 = aCommon.GeomExt.Polar(line02.StartPoint, line02.Angle + Common.Angles.Degrees_Radians_Conversion(180.0), wallWidth);
            Point3d othPnt02 = aCommon.GeomExt.Polar(line02.EndPoint, line02.Angle, wallWidth);

            double angle = line01.Angle;
            Point3d[] intPnts = aCommon.Methods.inters(othPnt01, othPnt02, priPnt01, priPnt02);

            if (intPnts != null && intPnts.Length > 0)
            {
                Point3d intPnt = intPnts[0];

                Plane plane = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
                Point2d intPnt2d = intPnt.Convert2d(plane);
                angle = (intPnt2d - line01.StartPoint.Convert2d(plane)).Angle;
                // A direction a rounding short of a full turn is the direction 0.
                if (2 * Math.PI - angle <= Tolerance.Global.EqualVector) angle = 0;
            }

            return angle;
        }

        /// <summary>
        /// Retrieves wall attribute information.
        /// </summary>
        /// <param name="acTrans">Current open transaction.</param>
        /// <param name="btr">Currently open BlockTableRecord.</param>
        /// <param name="br">BlockReference belonging to BlockTableRecord.</param>
        /// <returns></returns>
        public static Dictionary<ObjectId, AttInfo> getDictionaryAttributeInformation(Transaction acTrans, BlockTableRecord btr, BlockReference br)
        {
            // Adds a new attribute reference to br for each non-constant definition and records
            // each one's definition position. br must be open for write and already in the
            // database. It returns null when the block has no attribute definitions.
            if (btr.HasAttributeDefinitions)
            {
                Dictionary<ObjectId, AttInfo> attInfo = new Dictionary<ObjectId, AttInfo>();
                
                    
                foreach (ObjectId id in btr)
                {
                    DBObject obj = acTrans.GetObject(id, OpenMode.ForRead);
                    AttributeDefinition ad = obj as AttributeDefinition;
                    
                    if (ad != null && !ad.Constant)
                    {
                        AttributeReference ar = new AttributeReference();

                        ar.SetAttributeFromBlock(ad, br.BlockTransform);
                        ar.Position = ad.Position.TransformBy(br.BlockTransform);

                        // The alignment point matters only for non-left justification. For
                        // BaseLeft, the position alone places the text.
                        if (ad.Justify != AttachmentPoint.BaseLeft)
                        {
                            ar.AlignmentPoint = ad.AlignmentPoint.TransformBy(br.BlockTransform);
                        }

                        if (ar.IsMTextAttribute)
                        {
                            ar.UpdateMTextAttribute();
                        }

                        ObjectId arId = br.AttributeCollection.AppendAttribute(ar);
                        acTrans.AddNewlyCreatedDBObject(ar, true);

                        if (dev)
                        {
                            aCommon.Methods.pln("\nList item: " + attInfo.Count.ToString());
                            aCommon.Methods.pln("\n\tarId: " + arId + ": ");
                            aCommon.Methods.pln("\n\tad.Position: " + ad.Position.ToString() + ": ");
                            aCommon.Methods.pln("\n\tad.AlignmentPoint: " + ad.AlignmentPoint.ToString() + ": ");
                            aCommon.Methods.pln("\n\tad.Justify != AttachmentPoint.BaseLeft: " + (ad.Justify != AttachmentPoint.BaseLeft).ToString() + ": ");
                        }

                        //We need to store more than just the state of the attribute, but
                        //also what it's "position" is, when we hit dimension attributes
                        //we need to look at alignmentpositions in addition to position.
                        attInfo.Add(
                            arId, 
                            new AttInfo
                            (   ad.Position, 
                                ad.AlignmentPoint, 
                                (ad.Justify != AttachmentPoint.BaseLeft)
                            )
                        );
                    }
                }

                return attInfo;
            }

            return null;
        }

        /// <summary>
        /// Retrieves wall attribute information and doen't create new attributes merely updates existing ones.
        /// </summary>
        /// <param name="acTrans">Current open transaction.</param>
        /// <param name="btr">Currently open BlockTableRecord.</param>
        /// <param name="br">BlockReference belonging to BlockTableRecord.</param>
        /// <returns></returns>
        public static Dictionary<ObjectId, AttInfo> getDictionaryAttributeInformationNonNew(Transaction acTrans, BlockTableRecord btr, BlockReference br)
        {
            // Updates the attribute references already on br instead of adding new ones.
            // Definitions are matched to references by tag, ignoring case. Each reference is used
            // only once, so duplicate tags pair up in order. Definitions with no match are
            // skipped.
            if (btr.HasAttributeDefinitions)
            {
                Dictionary<ObjectId, AttInfo> attInfo = new Dictionary<ObjectId, AttInfo>();
                List<ObjectId> attRefObjIds = new List<ObjectId>();

                foreach (ObjectId id in btr)
                {
                    DBObject obj = acTrans.GetObject(id, OpenMode.ForRead);
                    AttributeDefinition ad = obj as AttributeDefinition;

                    if (ad != null && !ad.Constant)
                    {
                        if (dev) aCommon.Methods.pln("\nad.Tag: " + ad.Tag.ToString());

                        AttributeReference ar = null;

                        foreach (ObjectId a in br.AttributeCollection)
                        {
                            AttributeReference aR = (AttributeReference)acTrans.GetObject(a, OpenMode.ForRead);

                            if (dev) aCommon.Methods.pln("\naR.Tag: " + aR.Tag.ToString());

                            // attRefObjIds stops a reference that already matched from being taken
                            // again by a later definition with the same tag.
                            if (aR != null && String.Compare(aR.Tag, ad.Tag, true) == 0 && !attRefObjIds.Contains(aR.ObjectId))
                            {
                                ar = aR;
                                attRefObjIds.Add(aR.ObjectId);

                                break;
                            }
                        }

                        if (ar != null)
                        {
                            ar.UpgradeOpen();
                            ar.SetAttributeFromBlock(ad, br.BlockTransform);
                            ar.Position = ad.Position.TransformBy(br.BlockTransform);

                            if (ad.Justify != AttachmentPoint.BaseLeft)
                            {
                                ar.AlignmentPoint = ad.AlignmentPoint.TransformBy(br.BlockTransform);
                            }

                            if (ar.IsMTextAttribute)
                            {
                                ar.UpdateMTextAttribute();
                            }

                            if (dev)
                            {
                                aCommon.Methods.pln("\nList item: " + attInfo.Count.ToString());
                                aCommon.Methods.pln("\n\tar.ObjectId: " + ar.ObjectId + ": ");
                                aCommon.Methods.pln("\n\tad.Position: " + ad.Position.ToString() + ": ");
                                aCommon.Methods.pln("\n\tad.AlignmentPoint: " + ad.AlignmentPoint.ToString() + ": ");
                                aCommon.Methods.pln("\n\tad.Justify != AttachmentPoint.BaseLeft: " + (ad.Justify != AttachmentPoint.BaseLeft).ToString() + ": ");
                            }

                            //We need to store more than just the state of the attribute, but
                            //also what it's "position" is, when we hit dimension attributes
                            //we need to look at alignmentpositions in addition to position.
                            attInfo.Add(
                                ar.ObjectId,
                                new AttInfo
                                (ad.Position,
                                    ad.AlignmentPoint,
                                    (ad.Justify != AttachmentPoint.BaseLeft)
                                )
                            );
                        }
                    }
                }

                return attInfo;
            }

            return null;
        }

        /// <summary>
        /// Lets the user select a Door polyline object (LWPolyline jamb or Polyline2d swing).
        /// </summary>
        /// <returns>First Door polyline object found.  If no doors, ObjectID.Null</returns>
        public static ObjectId getDoorLine()
        {
            return checkForDoorInSS(ssGetDoorPLine());
        }

        /// <summary>
        /// Lets the user select a Door Line object.
        /// </summary>
        /// <param name="prompt">String to prompt the user with.</param>
        /// <returns>First Door Line object found.  If no doors, ObjectID.Null</returns>
        public static ObjectId getDoorLine(String prompt)
        {
            return checkForDoorInSS(ssGetDoorLine(prompt));
        }

        /// <summary>
        /// The partner wall line is stored as the first handle entry in the xdata registered under
        /// the walls application name. Returns null when the object has no such xdata, and a null
        /// handle gives no ObjectId downstream.
        /// </summary>
        public static String getOtherWallLineHandle(ObjectId id)
        {
            ResultBuffer rb;
            rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWallsSoftwareName);

            if (rb != null)
            {
                foreach (TypedValue tyVal in rb)
                {
                    if (tyVal.TypeCode == Convert.ToInt16(DxfCode.ExtendedDataHandle))
                    {
                        return tyVal.Value.ToString();
                    }
                }
            }

            return null;
        }

        public static ObjectId getOtherWallLineObjectId(ObjectId id)
        {
            Database acCurDb = Application.DocumentManager.MdiActiveDocument.Database;

            return aCommon.Methods.objectIDFromHandle(acCurDb, getOtherWallLineHandle(id));
        }

        /// <summary>
        /// Gets the Wall Height from the wall line selected.
        /// </summary>
        public static void getWallHeight()
        {
            ObjectId id = getWallLine();

            if (!id.IsNull)
            {
                double h = getWallHeight(id);

                if (h > 0)
                    aCommon.Methods.pln("\t" + Converter.DistanceToString(h));
                else
                    aCommon.Methods.pln("Wall height not found.");
            }
        }

        /// <summary>
        /// The wall height is the first real value in the walls xdata. -1 marks a missing height,
        /// so callers test for a value above 0.
        /// </summary>
        public static double getWallHeight(ObjectId id)
        {
            ResultBuffer rb;
            rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWallsSoftwareName);

            if (rb != null)
            {
                foreach (TypedValue tyVal in rb)
                {
                    if (tyVal.TypeCode == Convert.ToInt16(DxfCode.ExtendedDataReal))
                    {
                        return Convert.ToDouble(tyVal.Value);
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Opening lines store their heights as real values in order. The door height is the second
        /// one. It returns -1 when there is no xdata or when the second value is not positive.
        /// </summary>
        public static double getDoorHeightFromWallOpeningLine(ObjectId id)
        {
            ResultBuffer rb;
            double[] ht = { 0, 0 };

            rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWallsSoftwareName);

            if (rb != null)
            {
                int i = 0;

                foreach (TypedValue tyVal in rb)
                {
                    if (tyVal.TypeCode == Convert.ToInt16(DxfCode.ExtendedDataReal))
                    {
                        ht[i] = Convert.ToDouble(tyVal.Value);
                        i++;
                    }
                }

                if (ht != null && ht[1] > 0) return ht[1];
            }

            return -1;
        }

        public static double getWindowHeadHeightFromWallOpeningLine(ObjectId id)
        {
            ResultBuffer rb;
            double[] ht = { 0, 0, 0 };

            rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWallsSoftwareName);

            if (rb != null)
            {
                int i = 0;

                foreach (TypedValue tyVal in rb)
                {
                    if (tyVal.TypeCode == Convert.ToInt16(DxfCode.ExtendedDataReal))
                    {
                        ht[i] = Convert.ToDouble(tyVal.Value);
                        i++;
                    }
                }

                if (ht != null && ht[1] > 0) return ht[1];
            }

            return -1;
        }

        /// <summary>
        /// The sill height is the third real value, but it is returned only when the second value,
        /// the head height, is positive. Otherwise it returns -1.
        /// </summary>
        public static double getWindowSillHeightFromWallOpeningLine(ObjectId id)
        {
            ResultBuffer rb;
            double[] ht = { 0, 0, 0 };

            rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWallsSoftwareName);

            if (rb != null)
            {
                int i = 0;

                foreach (TypedValue tyVal in rb)
                {
                    if (tyVal.TypeCode == Convert.ToInt16(DxfCode.ExtendedDataReal))
                    {
                        ht[i] = Convert.ToDouble(tyVal.Value);
                        i++;
                    }
                }

                if (ht != null && ht[1] > 0) return ht[2];
            }

            return -1;
        }

        public static double[] getWallHeights()
        {
            ObjectIdCollection ids = getWallLines();

            if (ids != null && ids.Count > 0)
            {
                double[] ht = { };

                for (int i=0; i<ids.Count; i++)
                {
                    double h = getWallHeight(ids[i]);

                    // Collects each distinct positive height. Lines without a height are skipped.
                    if (h > 0 && ht.Contains(h) == false)
                    {
                        ht = (double[])Common.Methods.ResizeArray(ht, ht.Length + 1);
                        ht[ht.Length - 1] = h;
                    }
                }

                return ht;
            }

            return null;
        }

        /// <summary>
        /// Lets the user select a wall line.
        /// </summary>
        /// <returns>ObjectId of the wall line selected.  If none, ObjectID.Null</returns>
        public static ObjectId getWallLine()
        {
            PromptEntityResult peWallLine;

            peWallLine = getWallLine(Properties.Settings.Default.pWallLine);

            if (peWallLine.Status == PromptStatus.OK) return peWallLine.ObjectId;
            else return ObjectId.Null;
        }

        /// <summary>
        /// Let the user select a single object while wall lines are highlighted.
        /// </summary>
        /// <param name="prompt">String to prompt the user to select a wall line.</param>
        /// <returns>PromptEntityResult of the selection.</returns>
        public static PromptEntityResult getWallLine(String prompt)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            // The hover highlight is attached only for this prompt and removed after it, so other
            // prompts are not affected.
            ed.PointMonitor += new PointMonitorEventHandler(pointMonitor_WallLine);
            ed.TurnForcedPickOn();

            PromptEntityOptions peo = new PromptEntityOptions(prompt);
            PromptEntityResult per = ed.GetEntity(peo);

            ed.PointMonitor -= new PointMonitorEventHandler(pointMonitor_WallLine);

            return per;
        }

        public static PromptEntityResult getWallLinePER()
        {
            return getWallLine(Properties.Settings.Default.pWallLine);
        }

        /// <summary>
        /// Gets all the wall lines in the drawing.
        /// </summary>
        /// <returns>ObjectIdCollection of WallLine's found.  If no Lines NULL</returns>
        public static ObjectIdCollection getWallLines()
        {
            // Returns null when the drawing has no lines at all. It returns an empty collection
            // when there are lines but none of them is a wall line.
            ObjectIdCollection idsSs = selectionSetTools.Methods.selectAllWithFilter("LINE");
            if (idsSs != null && idsSs.Count > 0)
            {
                ObjectIdCollection ids = new ObjectIdCollection();

                for (int i = 0; i < idsSs.Count; i++)
                {
                    if (isWall(idsSs[i])) ids.Add(idsSs[i]);
                }

                return ids;
            }

            return null;
        }

        public static PromptSelectionResult getWallLinesPsrMax(int maxWallLines)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            ed.PointMonitor += new PointMonitorEventHandler(pointMonitor_WallLine);
            ed.TurnForcedPickOn();

            PromptSelectionOptions pso = new PromptSelectionOptions();
            pso.MessageForAdding = Properties.Settings.Default.pWallLines;
            pso.MessageForRemoval = Properties.Settings.Default.pWallLines;
            bool valid = true;
            PromptSelectionResult psr = null;

            // Prompts again until exactly maxWallLines objects are selected.
            do
            {
                psr = ed.GetSelection(pso);

                if (psr.Status != PromptStatus.OK)
                {
                    valid = false;
                }
                else if (psr.Value.Count != maxWallLines)
                {
                    valid = true;
                    aCommon.Methods.pln("\nThis command needs you to select " + maxWallLines + " wall lines and you selected " + psr.Value.Count + ".\nPlease select again.");
                }
                else
                {
                    valid = false;
                }
            }
            while (valid);

            ed.PointMonitor -= new PointMonitorEventHandler(pointMonitor_WallLine);

            return psr;
        }

        /// <summary>
        /// Prompts again until the user cancels or picks a wall line. A cancel returns the
        /// cancelled result.
        /// </summary>
        public static PromptSelectionResult getWallLinePSR()
        {
            PromptSelectionResult psr = null;
            bool valid = true;

            do
            {
                psr = selectionSetTools.Methods.ssGetSingleLinePSR(Properties.Settings.Default.pWallLine);

                if (psr.Status == PromptStatus.Cancel)
                {
                    valid = false;
                }
                else if (psr.Status != PromptStatus.OK)
                {
                    valid = true;
                }
                else if (psr.Status == PromptStatus.OK && psr.Value.GetObjectIds().Length > 0 && isWall(psr.Value.GetObjectIds()[0]))
                {
                    valid = false;
                }
            } while (valid);

            return psr;
        }

        /// <summary>
        /// The width is the distance from line01's start to the point where a perpendicular through
        /// that start meets line02. The perpendicular is 1 unit long, so the intersection is worked
        /// out on extended lines. The result is 0 when the lines are not parallel or no
        /// intersection is found.
        /// </summary>
        public static double getWallWidth(Line line01, Line line02)
        {
            double width = 0;

            if (aCommon.Methods.isParallel(line01.Id, line02.Id))
            {
                Point3d[] intPoints = aCommon.Methods.inters(line02.StartPoint, line02.EndPoint, line01.StartPoint, aCommon.GeomExt.Polar(line01.StartPoint, line01.Angle + Common.Angles.Degrees_Radians_Conversion(90), 1));
                if (intPoints != null && intPoints.Length > 0) width = line01.StartPoint.DistanceTo(intPoints[0]);
            }

            return width;
        }

        public static double getWallWidth(Document acActiveDoc, ObjectId line01Id, ObjectId line02Id)
        {
            double width = 0;

            using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
            {
                Line onLine01 = (Line)acTrans.GetObject(line01Id, OpenMode.ForRead);
                Line onLine02 = (Line)acTrans.GetObject(line02Id, OpenMode.ForRead);

                if (onLine01 != null && onLine02 != null) width = getWallWidth(onLine01, onLine02);

                acTrans.Commit();
            }

            return width;
        }

        public static void getWallWidth()
        {
            ObjectId id = getWallLine();
            if (id.IsNull) return;
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            ObjectId id2 = aCommon.Methods.objectIDFromHandle(acCurDb, getOtherWallLineHandle(id));

            // The document is locked so lines can be read from outside a command context; the
            // lock is released when the block ends, also when a line cannot be opened.
            using (DocumentLock acLckDoc = Application.DocumentManager.MdiActiveDocument.LockDocument())
            using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
            {
                Line onLine01 = (Line)acTrans.GetObject(id, OpenMode.ForRead);
                Line onLine02 = (Line)acTrans.GetObject(id2, OpenMode.ForRead);

                if (onLine01 != null && onLine02 != null)
                {
                    double wW = getWallWidth(onLine01, onLine02);

                    if (wW > 0) Application.ShowAlertDialog("Wall width: " + aCommon.Methods.ToDistance(wW)); 
                }

                acTrans.Commit();
            }
        }

        /// <summary>
        /// Lets the user select a Window Line object.
        /// </summary>
        /// <returns>First Window Linear object found.  If no Window, ObjectID.Null</returns>
        public static ObjectId getWindowLine()
        {
            return checkForWindowLineInSS(ssGetWindowLine());
        }

        /// <summary>
        /// Lets the user select a Window LWPolyline object.
        /// </summary>
        /// <returns>First Window object found.  If no Window, ObjectID.Null</returns>
        public static ObjectId getWindowPLine()
        {
            return checkForWindowLineInSS(ssGetWindowPLine());
        }

        /// <summary>
        /// Checks to see if selecting line is a door.
        /// </summary>
        public static void isDoor()
        {
            bool b = isDoor(getDoorLine());
            // The message is built from resource strings, and sNot is added only for a negative
            // answer.
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a Door.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a door.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Door.</param>
        /// <returns>True, the ObjectId is a Door.</returns>
        public static bool isDoor(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawDoorsSoftwareName);
                if (rb != null) return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a door LL.
        /// </summary>
        public static void isDoorLL()
        {
            bool b = isDoorLL(getDoorLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a LowerLeft Door.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a door LL.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Door LL.</param>
        /// <returns>True, the ObjectId is a Door LL.</returns>
        public static bool isDoorLL(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawDoorsSoftwareName);
                // Index 0 of an xdata buffer is the application name entry, so the door subtype
                // code sits at index 1. The same layout is read by every subtype test below.
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == DoorClass.xDataDoorLL)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a door LR.
        /// </summary>
        public static void isDoorLR()
        {
            bool b = isDoorLR(getDoorLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a LowerRight Door.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a door LR.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Door LR.</param>
        /// <returns>True, the ObjectId is a Door LR.</returns>
        public static bool isDoorLR(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawDoorsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == DoorClass.xDataDoorLR) 
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a door UL.
        /// </summary>
        public static void isDoorUL()
        {
            bool b = isDoorUL(getDoorLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " an UpperLeft Door.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a door UL.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Door UL.</param>
        /// <returns>True, the ObjectId is a Door UL.</returns>
        public static bool isDoorUL(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawDoorsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == DoorClass.xDataDoorUL)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a door UR.
        /// </summary>
        public static void isDoorUR()
        {
            bool b = isDoorUR(getDoorLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " an UpperRight Door.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a door UR.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Door UR.</param>
        /// <returns>True, the ObjectId is a Door UR.</returns>
        public static bool isDoorUR(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawDoorsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == DoorClass.xDataDoorUR)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Returns 0 when the text cannot be parsed as a distance, so 0 also means invalid.
        /// </summary>
        public static double isValidDouble(String z)
        {
            try
            {
                return aCommon.Methods.DistanceStringTo(z);
            }
            catch
            {
                return 0;
            }
        }

        public static int isValidInteger(String z)
        {
            try
            {
                // Values outside the 16-bit range, or non-numeric text, give 0.
                return Convert.ToInt16(z);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Checks to see if selecting line is a wall.
        /// </summary>
        public static void isWall()
        {
            bool b = isWall(getWallLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a Wall line.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a wall.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Wall.</param>
        /// <returns>True, the ObjectId is a Wall Line.</returns>
        public static bool isWall(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWallsSoftwareName);
                if (rb != null)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a wall end cap. 
        /// </summary>
        public static void isWallEndCap()
        {
            bool b = isWallEndCap(getWallLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a Wall End Cap.");
        }


        /// <summary>
        /// Checks to see if the passed ObjectId is a wall end cap.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Wall End Cap.</param>
        /// <returns>True, the ObjectId is a Wall End Cap line.</returns>
        public static bool isWallEndCap(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWallsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == Wall.xDataEndCap)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a wall opening jamb.
        /// </summary>
        public static void isWallOpeningJamb()
        {
            bool b = isWallOpeningJamb(getWallLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a Wall Opening Jamb.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a wall opening jamb line.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Wall Opening Jamb</param>
        /// <returns>True, the ObjectId is a Wall Opening Jamb line.</returns>
        public static bool isWallOpeningJamb(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWallsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == Wall.xDataWallOpeningJamb)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a wall segment.
        /// </summary>
        public static void isWallSegment()
        {
            bool b = isWallSegment(getWallLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a Wall Segment.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a wall segment line.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Wall Segment</param>
        /// <returns>True, the ObjectId is a Wall Segment line.</returns>
        public static bool isWallSegment(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWallsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == Wall.xDataWallSeg)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a wall Window jamb.
        /// </summary>
        public static void isWallWindowJamb()
        {
            bool b = isWallWindowJamb(getWallLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a Wall Window Jamb.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a wall Window jamb line.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a wall Window jamb.</param>
        /// <returns>True, the ObjectId is a wall Window jamb line.</returns>
        public static bool isWallWindowJamb(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWallsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == Wall.xDataWallWindowJamb)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a Window.
        /// </summary>
        public static void isWindow()
        {
            bool b = isWindow(getWindowLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a part of a Window.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a Window.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Window.</param>
        /// <returns>True, the ObjectId is a Window.</returns>
        public static bool isWindow(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWindowsSoftwareName);
                if (rb != null) return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a Window Glass.
        /// </summary>
        public static void isWindowGlass()
        {
            bool b = isWindowGlass(getWindowLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a Window Glass.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a Window Glass.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Window.</param>
        /// <returns>True, the ObjectId is a Window Glass.</returns>
        public static bool isWindowGlass(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = isWindowLineRB(id);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == WindowClass.xDataWindowGlass)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a Window Jamb.
        /// </summary>
        public static void isWindowJamb()
        {
            bool b = isWindowJamb(getWindowPLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a Window Jamb.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a Window Jamb.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Window.</param>
        /// <returns>True, the ObjectId is a Window Jamb.</returns>
        public static bool isWindowJamb(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = isWindowLineRB(id);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == WindowClass.xDataWindowJamb)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Checks to see if selecting line is a Window Line.
        /// </summary>
        public static void isWindowLine()
        {
            bool b = isWindowLine(getWindowLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a Window Line.");
        }

        /// <summary>
        /// Checks to see if the passed ObjectId is a Window Line.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Window.</param>
        /// <returns>True, the ObjectId is a Window Line.</returns>
        public static bool isWindowLine(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = isWindowLineRB(id);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == WindowClass.xDataWindowLine)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the windows xdata, or null. The window subtype tests read index 1 of it.
        /// </summary>
        public static ResultBuffer isWindowLineRB(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawWindowsSoftwareName);
                if (rb != null) return rb;
            }

            return null;
        }

        /// <summary>
        /// Checks to see if selecting line is a Window Sill.
        /// </summary>
        public static void isWindowSill()
        {
            bool b = isWindowSill(getWindowLine());
            Application.ShowAlertDialog(((b) ? sY : sN) + "," + sLnSlctd + ((b) ? "" : sNot) + " a Window Sill.");
        }


        /// <summary>
        /// Checks to see if the passed ObjectId is a Window Sill.
        /// </summary>
        /// <param name="id">ObjectId to check XRecord and see if it's a Window.</param>
        /// <returns>True, the ObjectId is a Window Sill.</returns>
        public static bool isWindowSill(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = isWindowLineRB(id);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == WindowClass.xDataWindowSill)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// ss must not be null. Returns true as soon as any object is a wall line.
        /// </summary>
        public static bool isWallInSelectionSet(SelectionSet ss)
        {
            foreach (ObjectId id in ss.GetObjectIds())
            {
                if (isWall(id)) return true;
            }

            return false;
        }

        /// <summary>
        /// Lists the wall heights for the drawing.
        /// </summary>
        public static void listWallHeights()
        {
            double[] heights = getWallHeights();

            if (heights != null && heights.Length > 0)
            {
                aCommon.Methods.pln("\nWall heights set in this drawing:");
                for (int i=0; i<heights.Length; i++) aCommon.Methods.pln("\n\t" + Converter.DistanceToString(heights[i]));
            }
        }

        /// <summary>
        /// Adds the last five values from registry to the combo box supplied as well as
        /// the default values supplied.
        /// </summary>
        /// <param name="regFolder">Registry folder to inspect for this combobox.</param>
        /// <param name="cntrl">UI combobox to load data into.</param>
        /// <param name="defaultValues">double array of default values.</param>
        public static void loadLastFive(String regFolder, ComboBox cntrl, double[] defaultValues)
        {
            String[] items = Common.Methods.readLast05(regFolder, cntrl.Name);
            double[] vals = { };
            double[] valsOut = { };

            //Check items read from the registry for valid numbers and
            //put them to "vals" double array.
            if (items.Length > 0)
            {
                vals = new double[items.Length];  //setup array to be the number of items found
                for (int i = 0; i < items.Length; i++) vals[i] = Convert.ToDouble(items[i]);

                for (int i = 0; i < vals.Length; i++)
                {
                    valsOut = (double[])Common.Methods.ResizeArray(valsOut, valsOut.Length + 1);
                    valsOut[valsOut.Length - 1] = vals[i];
                }
            }

            //Seed UI with the default values.
            for (int i = 0; i < defaultValues.Length; i++)
            {
                if (!valsOut.Contains(defaultValues[i]))
                {
                    valsOut = (double[])Common.Methods.ResizeArray(valsOut, valsOut.Length + 1);
                    valsOut[valsOut.Length - 1] = defaultValues[i];
                }
            }

            //Add items to combo box control passed into this method.
            String[] strOut = new String[valsOut.Length];
            for (int i = 0; i < valsOut.Length; i++) strOut[i] = aCommon.Methods.ToDistance(valsOut[i]);
            
            cntrl.Items.AddRange(strOut);
            cntrl.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds the last five values from registry to the combo box supplied as well as
        /// the default values supplied.
        /// </summary>
        /// <param name="regFolder">Registry folder to inspect for this combobox.</param>
        /// <param name="cntrl">UI combobox to load data into.</param>
        /// <param name="defaultValues">double array of default values.</param>
        public static void loadLastFiveWithWallWidth(String regFolder, ComboBox cntrl, double[] defaultValues)
        {
            // Like loadLastFive, but the "Wall Width" label is kept as an entry. Stored label
            // entries and non-positive values are left out of the numeric list.
            String[] items = Common.Methods.readLast05(regFolder, cntrl.Name);
            double[] cDvals = { };
            double[] vals = { };

            //Check items read from the registry for valid numbers and
            //put them to "vals" double array.
            if (items.Length > 0)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i] != wallWidth)
                    {
                        double z = Convert.ToDouble(items[i]);
                        
                        if (z > 0)
                        {
                            cDvals = (double[])Common.Methods.ResizeArray(cDvals, cDvals.Length + 1);
                            cDvals[cDvals.Length - 1] =  z;
                        }
                    }
                }

                for (int i = 0; i < cDvals.Length; i++)
                {
                    if (cDvals[i] != 0) //Wall width comes in as 0
                    {
                        vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                        vals[i] = cDvals[i];
                    }
                }
            }

            //Seed UI with the default values.
            for (int i = 0; i < defaultValues.Length; i++)
            {
                if (!vals.Contains(defaultValues[i]))
                {
                    vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                    vals[vals.Length - 1] = defaultValues[i];
                }
            }

            //Add items to combo box control passed into this method.
            String[] strOut = new String[vals.Length];
            for (int i = 0; i < vals.Length; i++)
            {
                // Int32.MaxValue is the value saveLastFiveWithWallWidth stores for the "Wall
                // Width" choice, so it is shown as the label again.
                if (vals[i] != Int32.MaxValue) strOut[i] = aCommon.Methods.ToDistance(vals[i]);
                else strOut[i] = wallWidth;
            }
            // The label is always offered, even when no stored entry carries it.
            if (!strOut.Contains(wallWidth))
            {
                strOut = (String[])Common.Methods.ResizeArray(strOut, strOut.Length + 1);
                strOut[strOut.Length - 1] = wallWidth;
            }

            cntrl.Items.AddRange(strOut);
            cntrl.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds the last five values from registry to the combo box supplied as well as
        /// the default values supplied.
        /// </summary>
        /// <param name="regFolder">Registry folder to inspect for this combobox.</param>
        /// <param name="cntrl">UI combobox to load data into.</param>
        /// <param name="defaultValues">int array of default values.</param>
        public static void loadLastFive(String regFolder, ComboBox cntrl, int[] defaultValues)
        {
            // Integer form of loadLastFive. Stored items must fit in a 16-bit integer, or
            // Convert.ToInt16 throws.
            String[] items = Common.Methods.readLast05(regFolder, cntrl.Name);
            int[] vals = { };
            int[] valsOut = { };

            //Check items read from the registry for valid numbers and
            //put them to "vals" int array.
            if (items.Length > 0)
            {
                vals = new int[items.Length];  //setup array to be the number of items found
                for (int i = 0; i < items.Length; i++) vals[i] = Convert.ToInt16(items[i]);

                for (int i = 0; i < vals.Length; i++)
                {
                    valsOut = (int[])Common.Methods.ResizeArray(valsOut, valsOut.Length + 1);
                    valsOut[valsOut.Length - 1] = vals[i];
                }
            }

            //Seed UI with the default values.
            for (int i = 0; i < defaultValues.Length; i++)
            {
                if (!valsOut.Contains(defaultValues[i]))
                {
                    valsOut = (int[])Common.Methods.ResizeArray(valsOut, valsOut.Length + 1);
                    valsOut[valsOut.Length - 1] = defaultValues[i];
                }
            }

            //Add items to combo box control passed into this method.
            String[] strOut = new String[valsOut.Length];
            for (int i = 0; i < valsOut.Length; i++) strOut[i] = valsOut[i].ToString();

            cntrl.Items.AddRange(strOut);
            cntrl.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the last 10 part numbers. The combo box keeps its existing items when the registry
        /// holds none.
        /// </summary>
        public static void loadPartNumbers(ComboBox cmboxPartNumber)
        {
            String[] partNumberStrings;

            partNumberStrings = Common.Methods.readLast10(OemPn.regFolder, "cmboxPartNumber");
            if (partNumberStrings.Length > 0)
            {
                cmboxPartNumber.Items.Clear();
                cmboxPartNumber.Items.AddRange(partNumberStrings);
            }

            //Setup the UI to be able to be at the same state as it was on last use when loaded again.
            if (cmboxPartNumber.Items.Count > 0) cmboxPartNumber.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds the height list in this order: positive heights already used in the drawing, then
        /// registry heights that are also defaults, then the remaining defaults. Duplicates are
        /// skipped at each step.
        /// </summary>
        public static void loadWallHeights(String regFolder, ComboBox cmbbxHeight, double[] passedWallHeights)
        {
            double[] vals = { };

            if (passedWallHeights !=null && passedWallHeights.Count() > 0)
            {
                for (int i = 0; i < passedWallHeights.Length; i++)
                {
                    if (passedWallHeights[i] > 0)
                    {
                        vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                        vals[vals.Length - 1] = passedWallHeights[i];
                    }
                }
            }

            double[] registryVals = { };
 
            String[] registryItems = Common.Methods.readLast05(regFolder, "cmbbxHeight");
            if (registryItems.Length > 0)
            {
                registryVals = new double[registryItems.Length];
                for (int i = 0; i < registryItems.Length; i++) registryVals[i] = Convert.ToDouble(registryItems[i]);
            }

            if (registryVals.Length > 0)
            {
                for (int i=0; i<registryVals.Length; i++)
                {
                    // A registry height is added only if it is one of the defaults, so a height
                    // typed in earlier does not come back unless the drawing uses it.
                    if (Wall.defaultWallHeights.Contains(registryVals[i]) && !vals.Contains(registryVals[i]))
                    {
                        vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                        vals[vals.Length - 1] = registryVals[i];
                    }
                }
            }

            for (int i = 0; i < Wall.defaultWallHeights.Length; i++)
            {
                if (!vals.Contains(Wall.defaultWallHeights[i]))
                {
                    vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                    vals[vals.Length - 1] = Wall.defaultWallHeights[i];
                }
            }

            //Add items to combo box control passed into this method.
            String[] strOut = new String[vals.Length];
            for (int i = 0; i < vals.Length; i++) strOut[i] = aCommon.Methods.ToDistance(vals[i]);
            
            cmbbxHeight.Items.AddRange(strOut);

            // The first height passed in (the wall's own) is selected; without one, 132 when it is
            // in the list, otherwise the first entry.
            if (vals.Contains(132) && (passedWallHeights == null || !passedWallHeights.Any(h => h > 0)))
                cmbbxHeight.SelectedIndex = Array.IndexOf(vals, 132.0);
            else
                cmbbxHeight.SelectedIndex = 0;
        }

        /// <summary>
        /// Manage the layers during changes that happen with the view.
        /// </summary>
        public static void managePs2dPs3dLayers()
        {
            String ps2dLayerName = psAcCommon.Layers.ps2dLayerName;
            String ps3dLayerName = psAcCommon.Layers.ps3dLayerName;
            bool existsPs2dLayer = layerTools.Methods.existLayer(ps2dLayerName);
            bool existsPs3dLayer = layerTools.Methods.existLayer(ps3dLayerName);

            // In plan view the 2D layer is thawed and the 3D layer frozen; the other way round in
            // other views. Each layer is changed only if it exists.
            if (aCommon.Methods.isPlanView())
            {
                if (existsPs2dLayer) psAcCommon.Layers.thawPs2dLayer();
                if (existsPs3dLayer) psAcCommon.Layers.freezePs3dLayer();

                aCommon.SysVarsSet.setAttModeNormal();
            }
            else
            {
                if (existsPs2dLayer) psAcCommon.Layers.freezePs2dLayer();
                if (existsPs3dLayer) psAcCommon.Layers.thawPs3dLayer();

                aCommon.SysVarsSet.setAttModeOff();
            }
        }

        /// <summary>
        /// Returns false unless exactly one line is selected.
        /// </summary>
        public static bool matchWallLines()
        {
            SelectionSet ss = selectionSetTools.Methods.ssGetSingleLine("Select a line: ");
            
            if (ss != null && ss.Count == 1)
            {
                ObjectId id = ss.GetObjectIds()[0];

                return matchWallLines(id, true);
            }

            return false;
        }

        /// <summary>
        /// Pairs a selected line with a second line the user picks. Each line records the other's
        /// handle together with a shared wall height. It returns true only after both lines are
        /// written and the transaction is committed. Any other path leaves the drawing unchanged.
        /// </summary>
        public static bool matchWallLines(ObjectId selectedWallId, bool worryAboutHeight)
        {
            using (Transaction acTrans = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                Line wl01 = (Line)acTrans.GetObject(selectedWallId, OpenMode.ForRead);

                if (wl01 != null)
                {
                    wl01.Highlight();

                    SelectionSet ss = selectionSetTools.Methods.ssGetSingleLine("Select the other line: ");

                    if (ss != null && ss.Count == 1)
                    {
                        ObjectId otherWallId = ss.GetObjectIds()[0];

                        // Picking the same line twice is ignored, so a line can never be paired
                        // with itself.
                        if (otherWallId != wl01.ObjectId)
                        {
                            Line wl02 = (Line)acTrans.GetObject(otherWallId, OpenMode.ForRead);

                            // Equal heights, including two missing heights (-1 each), come back
                            // without a prompt. Different heights open a dialog, and cancelling
                            // that dialog gives 0.
                            double wH = resolveWallHeightDifferences(selectedWallId, otherWallId);
                            double wW = getWallWidth(wl01, wl02);
                            double angleBetweenLines = getAngleBetweenWallLines(wl01, wl02);
                            double angle = Common.Angles.Degrees_Radians_Conversion(angleBetweenLines, true);

                            // When height does not matter, a missing height falls back to 96.0
                            // drawing units. Otherwise the user is asked for one through
                            // WallHeight.
                            if (!worryAboutHeight && wH < 0) wH = 96.0;
                            else if (wH < 0) wH = WallHeight.WallHeightMethod(selectedWallId, otherWallId);

                            if (wl01 != null && wl02 != null && wH > 0)
                            {
                                // Each line gets the other line's handle, so either line leads to
                                // its partner through getOtherWallLineHandle.
                                WallHeight.applyWallHeight(wl02, wl01, wH);
                                WallHeight.applyWallHeight(wl01, wl02, wH);
                                wl01.Unhighlight();
                                
                                acTrans.Commit();

                                return true;
                            }
                            else if (wl01 != null && wl02 != null && wH < 0)
                            {
                                aCommon.Methods.pln("The lines were unsuccessful made into wall lines because neither line has a wall height.  A future version of this command will allow you to select a wall height.  It is suggested you redraw the wall with the psDrawWall command.");
                            }
                            else if (wl01 != null || wl02 != null)
                            {
                                aCommon.Methods.pln("The lines were unsuccessful made into wall lines.  It is suggested you redraw the wall with the psDrawWall command.");
                            }
                        }
                    }

                    wl01.Unhighlight();
                }

                acTrans.Dispose();
            }

            return false;
        }

        public static void obj_SubObjectModified(Object sender, ObjectEventArgs e)
        {
        }

        /// <summary>
        /// While the cursor is over a wall segment, both lines of the wall pair are drawn as wide
        /// transient polylines so the user can see which wall the pick would take. Nothing is added
        /// to the database.
        /// </summary>
        public static void pointMonitor_WallLine(object sender, PointMonitorEventArgs e)
        {
            FullSubentityPath[] paths = e.Context.GetPickedEntities();

            if (paths.Length > 0)
            {
                FullSubentityPath path = paths[0];

                using (Transaction acTrans = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
                {
                    Entity acEnt = (Entity)acTrans.GetObject(path.GetObjectIds()[0], OpenMode.ForRead);
                    
                    if (isWallSegment(path.GetObjectIds()[0]))
                    {
                        Plane plane = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
                        Point2d act2dPoint = e.Context.DrawContext.Viewport.GetNumPixelsInUnitSquare(e.Context.RawPoint);
                        // 4 divided by the pixels per drawing unit gives a width of about 4 pixels
                        // at any zoom. At 2 pixels per unit the polyline is 2 units wide, and at 8
                        // pixels per unit it is 0.5 units wide.
                        double half03 = 4 / act2dPoint.X;
                        double half02 = half03 / 40;

                        Line wl01 = (Line)acTrans.GetObject(acEnt.ObjectId, OpenMode.ForRead);
                        // If the segment has no stored partner, only the hover test runs and
                        // nothing is drawn.
                        ObjectId wl02ObjId = aCommon.Methods.objectIDFromHandle(Application.DocumentManager.MdiActiveDocument.Database, getOtherWallLineHandle(wl01.ObjectId));

                        if (!wl02ObjId.IsNull)
                        {
                            Line wl02 = (Line)acTrans.GetObject(wl02ObjId, OpenMode.ForRead);

                            if (wl01 != null && wl02 != null)
                            {
                                using (Polyline poly = new Polyline(2))
                                {
                                    poly.AddVertexAt(0, wl01.StartPoint.Convert2d(plane), 0, half03, half03);
                                    poly.AddVertexAt(1, wl01.EndPoint.Convert2d(plane), 0, half03, half03);

                                    poly.Highlight();
                                    e.Context.DrawContext.Geometry.Draw(poly);
                                }

                                using (Polyline poly = new Polyline(2))
                                {
                                    poly.AddVertexAt(0, wl02.StartPoint.Convert2d(plane), 0, half03, half03);
                                    poly.AddVertexAt(1, wl02.EndPoint.Convert2d(plane), 0, half03, half03);

                                    poly.Highlight();
                                    e.Context.DrawContext.Geometry.Draw(poly);
                                }
                            }
                        }
                    }

                    acTrans.Commit();
                }
            }
        }

        public static void removeSysVarAppEvent()
        {
            Application.SystemVariableChanged -= appSysVarChanged;
        }

        /// <summary>
        /// Returns the height shared by the two wall lines. Only positive heights are offered in
        /// the dialog, so a line with no height (-1) adds no choice. A result of 0 means the user
        /// cancelled or gave no positive height. A result of -1 means neither line has a height.
        /// </summary>
        public static double resolveWallHeightDifferences(ObjectId selectedWallId, ObjectId otherWallId)
        {
            double wH = 0;

            double whSw = getWallHeight(selectedWallId);
            double whOw = getWallHeight(otherWallId);
            
            if (whSw != whOw)
            {
                double[] vals = { };

                if (whSw > 0)
                {
                    vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                    vals[vals.Length - 1] = whSw;
                }

                if (whOw > 0)
                {
                    vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                    vals[vals.Length - 1] = whOw;
                }

                WallHeightForm whForm = new WallHeightForm(vals);
                Application.ShowAlertDialog("The wall height of the two wall lines selected to match." + "\n\t" +
                    "First selected wall height: " + whSw + "\n\t" +
                    "Second selected wall height: " + whOw + "\n" +
                    "Please select a wall height on the following dialog.");

                whForm.StartPosition = FormStartPosition.CenterParent;
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Application.MainWindow.Handle, whForm, false);

                if (whForm.DialogResult == DialogResult.OK)
                {
                    if (whForm.wallHeight > 0) wH = whForm.wallHeight;
                }
            }
            else
            {
                wH = whSw;
            }

            return wH;
        }

        /// <summary>
        /// Looks up the part number typed in the combo box in the active enterprise's catalogs,
        /// then saves the part number history. It returns the cross-reference values. An empty
        /// array means nothing was entered, and null means the lookup failed.
        /// </summary>
        public static String[] runPartNumber(ComboBox cmboxPartNumber)
        {
            String[] crossRefValues = { };

            Document active = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor activeEditor = active.Editor;

            //Make sure we have a selected part number from the combo box.
            if (Common.valid.str(cmboxPartNumber.Text))
            {
                string activeEnterpriseCode = psCommon.Methods.getPsActiveEnterpriseCode();
                string selectedPartNumber = cmboxPartNumber.Text;

                if (dev)
                {
                    activeEditor.WriteMessage("\nActiveEnterpriseCode string variable (from psCommon.Methods.getPsActiveEnterpriseCode()) value:" + "\n\t");
                    if (activeEnterpriseCode != null) activeEditor.WriteMessage(activeEnterpriseCode); else activeEditor.WriteMessage("NULL");

                    activeEditor.WriteMessage("\npartNumber string variable (from form) value:" + "\n\t");
                    if (selectedPartNumber != null) activeEditor.WriteMessage(selectedPartNumber); else activeEditor.WriteMessage("NULL");
                }

                bool runningOs64Bit = Common.Windows.Is64BitOperatingSystem;

                // The cross-reference lookup is built separately for 32-bit and 64-bit systems, so
                // the call must match the system.
                if (runningOs64Bit)
                {
                    crossRefValues = psCommon.LookupCrossRefVB64.CrossRef(activeEnterpriseCode, selectedPartNumber, "");
                } 
                else
                {
                    crossRefValues = psCommon.LookupCrossRefVB32.CrossRef(activeEnterpriseCode, selectedPartNumber, "");
                }
                

                if (dev)
                {
                    if (activeEnterpriseCode != null)
                    {
                        activeEditor.WriteMessage("\nTotal number of strings in \"crossRefValues\" string array variable:" + "\n\t" + crossRefValues.Length.ToString());
                        activeEditor.WriteMessage("\nIndividual string value in \"crossRefValues\" string array variable (from psCommon.LookupCrossRef.CrossRef()) value:");
                        for (int i = 0; i < crossRefValues.Length; i++) activeEditor.WriteMessage("\n\t" + i.ToString() + ":\t" + crossRefValues[i]);
                    }
                    else
                    {
                        activeEditor.WriteMessage("NULL");
                    }

                    activeEditor.WriteMessage("\npartNumber string variable (from form) value:" + "\n\t");
                    if (selectedPartNumber != null) activeEditor.WriteMessage(selectedPartNumber); else activeEditor.WriteMessage("NULL");
                }

                // A "*" left in the resolved part number means the lookup did not resolve to a
                // single part, so it is reported as an error and null is returned.
                if (crossRefValues != null && !crossRefValues[1].Contains("*"))
                {
                    //Make sure the active enterprise part number exists in the active enterpise.
                    if (Common.valid.str(crossRefValues[0]) && Common.valid.str(crossRefValues[1]) && Common.valid.str(crossRefValues[4]))
                    {
                        if (dev) activeEditor.WriteMessage("\n\nThe string arrry variable \"crossRefValues\" has been validated.");

                        insertPn.crossRefValues = crossRefValues;
                        insertPn.fPartNum = crossRefValues[1];
                        insertPn.fCatalogCode = crossRefValues[4];

                        if (dev) activeEditor.WriteMessage("\n\nThe fPartNum and fCatalogCode string variables have been set in prideRa.inserPn.");

                        //Logic for which part numbers to save, any entered * will come first followed by the actual part number.
                        if (dev) activeEditor.WriteMessage("\n\n\t***\tStarted collecting part numbers entered.\t***");

                        if (dev) activeEditor.WriteMessage("\n\n\t\t**\tStart collecting the wildcard part number entered, if necessary.\t**");
                        int j = 0;
                        String[] osPnList = new String[10];
                        osPnList[0] = crossRefValues[1]; // Always put the inserted part number in the list first.

                        if (cmboxPartNumber.Text.Contains("*") && Common.valid.str(crossRefValues[1]))
                        {
                            osPnList[1] = cmboxPartNumber.Text; //Put the entered part number next, if it contained a "*", in the list second if not skip it.
                            j = 2;
                        } else
                        {
                            j = 1;
                        }
                        if (dev) activeEditor.WriteMessage("\n\n\t\t**\tEnd collecting the wildcard part number entered, if necessary.\t**");

                        if (dev) activeEditor.WriteMessage("\n\n\t\t**\tStart collecting all other part number entered.\t**");
                        // The history holds the existing items, plus one slot for the typed text
                        // when it differs from the resolved part number. It grows only while there
                        // are fewer than 10 items, and the resolved number is saved separately as
                        // the newest entry.
                        int listCount = cmboxPartNumber.Items.Count;
                        if (listCount < 10 && cmboxPartNumber.Text != insertPn.fPartNum) listCount += 1;
                        String[] osPn = new String[listCount];
                        j = 0;

                        // The typed text goes first when it differs from the resolved number, for
                        // example a wildcard entry.
                        if (insertPn.fPartNum != cmboxPartNumber.Text)
                        {
                            osPn[j] = cmboxPartNumber.Text;
                            j++;
                        }

                        foreach (String item in cmboxPartNumber.Items)
                        {
                            if (!osPn.Contains(item))
                            {
                                osPn[j] = item;
                                j++;
                            }

                            // Stops at 10 entries so the saved history never holds more than the
                            // last 10 part numbers.
                            if (j == 10) //only want the last 10 unique valid part numbers.
                            {
                                break;
                            }
                        }
                        if (dev) activeEditor.WriteMessage("\n\n\t\t**\tEnded collecting all other part number entered.\t**");

                        if (dev) activeEditor.WriteMessage("\n\n\t***\tEnded collecting part numbers entered.\t***");

                        //Save status of part number dropdown to the registry prior to ending the command execution.
                        if (dev) activeEditor.WriteMessage("\n\n\t***\tStarted saving part numbers entered.\t***");
                        Common.Methods.saveLast10(OemPn.regFolder, "cmboxPartNumber", insertPn.fPartNum, osPn);
                        if (dev) activeEditor.WriteMessage("\n\n\t***\tEnded saving part numbers entered.\t***");
                    }
                    else
                    {
                        MessageBox.Show("Part Number " + selectedPartNumber + " was not found in " + psCommon.Methods.getPsActiveEnterpriseName() + " (" + activeEnterpriseCode + ") Enterprise Catalogs.", "prideRa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                }
                else
                {
                    MessageBox.Show("There was an issue with the call to CrossRef with the Enterprise Code of " + activeEnterpriseCode + " the part number " + selectedPartNumber + " and no catalog code", "prideRa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }

            return crossRefValues;
        }

        /// <summary>
        /// The state saved comes from the checkbox, not from valueToSave. It is stored as the
        /// string "1" or "0" and returned.
        /// </summary>
        public static bool saveDrawJambs(CheckBox chkbxDrawJambs, bool valueToSave, String regFolder)
        {
            if (chkbxDrawJambs.Checked) valueToSave = true;
            else valueToSave = false;

            Microsoft.Win32.RegistryKey psRegKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (psRegKey == null) psRegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regFolder);

            if (psRegKey != null)
            {
                Common.Methods.deleteRegistrySubKeys(psRegKey, chkbxDrawJambs.Name);

                if (valueToSave)
                    psRegKey.SetValue(chkbxDrawJambs.Name, 1.ToString());
                else
                    psRegKey.SetValue(chkbxDrawJambs.Name, 0.ToString());
            }

            return valueToSave;
        }

        /// <summary>
        /// Saves the entered value first, followed by combo items that are neither defaults nor
        /// duplicates. Defaults are left out because the load methods add them back every time. The
        /// first saved value becomes the most recent entry. It returns the entered distance, or 0
        /// when the text is not a positive distance.
        /// </summary>
        public static double saveLastFive(ComboBox cntrl, double[] defaultValues, String regFolder)
        {
            double d = 0;
            String z=null;
            double[] vals = { };

            z = cntrl.Text;

            try { d = aCommon.Methods.DistanceStringTo(z); }
            catch { }

            double dReturn = 0;

            if (d > 0.0)
            {
                dReturn = d;
                vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                vals[vals.Length - 1] = d;
            }

            for (int i = 0; i < cntrl.Items.Count; i++)
            {
                z = cntrl.Items[i].ToString();
                d = aCommon.Methods.DistanceStringTo(z);

                if (!defaultValues.Contains(d) && !vals.Contains(d))
                {
                    vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                    vals[vals.Length - 1] = d;
                }
            }

            String[] r = new String[vals.Length];
            for (int i = 0; i < vals.Length; i++) r[i] = vals[i].ToString();

            if (r != null && r.Count() > 0) Common.Methods.saveLast05(regFolder, cntrl.Name, r[0], r);

            return dReturn;
        }

        /// <summary>
        /// Same as saveLastFive, but the "Wall Width" label is kept as Int32.MaxValue.
        /// loadLastFiveWithWallWidth turns that value back into the label, so the choice survives a
        /// save and reload.
        /// </summary>
        public static double saveLastFiveWithWallWidth(ComboBox cntrl, double[] defaultValues, String regFolder)
        {
            double d = 0;
            String z = null;
            double[] vals = { };

            z = cntrl.Text;

            if (z != wallWidth)
            {
                try { d = aCommon.Methods.DistanceStringTo(z); }
                catch { }
            }
            else
            {
                d = Int32.MaxValue;
            }

            double dReturn = 0;

            if (d > 0.0)
            {
                dReturn = d;
                vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                vals[vals.Length - 1] = d;
            }

            for (int i = 0; i < cntrl.Items.Count; i++)
            {
                z = cntrl.Items[i].ToString();

                if (z != wallWidth)
                {
                    d = aCommon.Methods.DistanceStringTo(z);

                    if (!defaultValues.Contains(d) && !vals.Contains(d))
                    {
                        vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                        vals[vals.Length - 1] = d;
                    }
                }
                else
                {
                    d = Int32.MaxValue;
                }
            }

            String[] r = new String[vals.Length];
            for (int i = 0; i < vals.Length; i++) r[i] = vals[i].ToString();

            if (r != null && r.Count() > 0) Common.Methods.saveLast05(regFolder, cntrl.Name, r[0], r);

            return dReturn;
        }

        /// <summary>
        /// Integer form of saveLastFive. Item text must parse as a 16-bit integer. The typed value
        /// is checked through isValidInteger, which gives 0 instead of throwing.
        /// </summary>
        public static int saveLastFive(ComboBox cntrl, int[] defaultValues, String regFolder)
        {
            int d = 0;
            String z = null;
            int[] vals = { };

            z = cntrl.Text;
            d = isValidInteger(z);
            
            int dReturn = 0;

            if (d > 0.0)
            {
                dReturn = d;
                vals = (int[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                vals[vals.Length - 1] = d;
            }

            for (int i = 0; i < cntrl.Items.Count; i++)
            {
                z = cntrl.Items[i].ToString();
                d = Convert.ToInt16(z);

                if (!defaultValues.Contains(d))
                {
                    vals = (int[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                    vals[vals.Length - 1] = d;
                }
            }

            String[] r = new String[vals.Length];
            for (int i = 0; i < vals.Length; i++) r[i] = vals[i].ToString();

            if (r != null && r.Count() > 0) Common.Methods.saveLast05(regFolder, cntrl.Name, r[0], r);

            return dReturn;
        }

        /// <summary>
        /// Saves the chosen height and every positive height in the list as the height history. A
        /// positive entry also becomes the current Wall.wallHeight. It returns the parsed entry, or
        /// 0 if it cannot be parsed.
        /// </summary>
        public static double saveWallHeights(string regFolder, ComboBox cmbbxHeight)
        {
            double d = 0;
            double dReturn = 0;
            String z = null;
            double[] vals = { };

            z = cmbbxHeight.Text;

            try
            {
                d = aCommon.Methods.DistanceStringTo(z);
                dReturn = d;
            }
            catch { }

            if (d > 0.0)
            {
                Wall.wallHeight = d;

                vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                vals[vals.Length - 1] = d;
            }

            for (int i = 0; i < cmbbxHeight.Items.Count; i++)
            {
                z = cmbbxHeight.Items[i].ToString();

                try
                {
                    d = aCommon.Methods.DistanceStringTo(z);
                }
                catch { }

                if (d > 0.0)
                {
                    vals = (double[])Common.Methods.ResizeArray(vals, vals.Length + 1);
                    vals[vals.Length - 1] = d;
                }
            }

            String[] r = new String[vals.Length];
            for (int i = 0; i < vals.Length; i++) r[i] = vals[i].ToString();

            if (r != null && r.Count() > 0) Common.Methods.saveLast05(Wall.regFolder, "cmbbxHeight", r[0], r);

            return dReturn;
        }

        /// <summary>
        /// Must run before any rad property is read, or each one stays 0.
        /// </summary>
        public static void setAngles()
        {
            rad045 = Common.Angles.Degrees_Radians_Conversion(45.0);
            rad135 = Common.Angles.Degrees_Radians_Conversion(135.0);
            rad225 = Common.Angles.Degrees_Radians_Conversion(225.0);
            rad315 = Common.Angles.Degrees_Radians_Conversion(315.0);
            rad090 = Common.Angles.Degrees_Radians_Conversion(90.0);
            rad180 = Common.Angles.Degrees_Radians_Conversion(180.0);
            rad270 = Common.Angles.Degrees_Radians_Conversion(270.0);
            rad010 = Common.Angles.Degrees_Radians_Conversion(10.0);
            rad080 = Common.Angles.Degrees_Radians_Conversion(80.0);
            rad100 = Common.Angles.Degrees_Radians_Conversion(100.0);
            rad170 = Common.Angles.Degrees_Radians_Conversion(170.0);
            rad190 = Common.Angles.Degrees_Radians_Conversion(190.0);
            rad260 = Common.Angles.Degrees_Radians_Conversion(260.0);
            rad280 = Common.Angles.Degrees_Radians_Conversion(280.0);
            rad350 = Common.Angles.Degrees_Radians_Conversion(350.0);
        }

        /// <summary>
        /// Only an explicit stored 0 unchecks the box and disables the jamb size boxes. A missing
        /// key, a missing value or an unreadable value leaves jambs turned on.
        /// </summary>
        public static void setDrawJambs(string regFolder, CheckBox chkbxDrawJambs, ComboBox cmbbxJambWidth, ComboBox cmbbxJambDepth)
        {
            Microsoft.Win32.RegistryKey psRegKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regFolder);

            if (psRegKey != null)
            {
                try
                {
                    int i = Convert.ToInt16(psRegKey.GetValue(chkbxDrawJambs.Name));

                    if (i == 0)
                    {
                        chkbxDrawJambs.Checked = false;
                        cmbbxJambWidth.Enabled = false;
                        cmbbxJambDepth.Enabled = false;

                        return;
                    }
                }
                catch
                {
                }
            }

            chkbxDrawJambs.Checked = true;
            cmbbxJambWidth.Enabled = true;
            cmbbxJambDepth.Enabled = true;
        }

        public static void setWallLineProperties(Transaction acTrans, BlockTableRecord acSpace, Line wallLine, Line otherWallLine)
        {
            if (acTrans != null && acSpace != null && wallLine != null && otherWallLine != null)
            {
                wallLine.Layer = otherWallLine.Layer;
                acSpace.AppendEntity(wallLine);
                acTrans.AddNewlyCreatedDBObject(wallLine, true);
                // Copies the partner handle stored on otherWallLine, not otherWallLine's own
                // handle. A piece split off a wall line therefore points at the same partner as
                // the line it came from.
                Wall.applyWallXData(Wall.xDataWallSeg, getOtherWallLineHandle(otherWallLine.ObjectId), getWallHeight(otherWallLine.ObjectId), wallLine.ObjectId);
            }
        }

        /// <summary>
        /// Looks through the Drawing and gets all wall segments.
        /// </summary>
        /// <returns>ObjectIdCollection of all the Wall Segments found.</returns>
        public static ObjectIdCollection ssGetAllWallLine()
        {
            // Collects wall segments together with opening jambs and window jambs. The collection
            // is empty when no such line is found.
            ObjectIdCollection ids = new ObjectIdCollection();
            Document acActiveDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = acActiveDoc.Editor;
            Database acDB = acActiveDoc.Database;

            TypedValue[] acTypValAr = new TypedValue[1];
            acTypValAr.SetValue(new TypedValue((int)DxfCode.Start, "LINE"), 0);
            SelectionFilter acSelFt = new SelectionFilter(acTypValAr);

            PromptSelectionResult psr = ed.SelectAll(acSelFt);

            if (psr.Status == PromptStatus.OK)
            {
                if (psr.Value.Count > 0)
                {
                    foreach (ObjectId lineId in psr.Value.GetObjectIds())
                    {
                        using (Transaction acTrans = acDB.TransactionManager.StartTransaction())
                        {
                            DBObject acEnt = acTrans.GetObject(lineId, OpenMode.ForRead);

                            if (acEnt is Line)
                            {
                                if (isWallSegment(acEnt.ObjectId) || isWallOpeningJamb(acEnt.ObjectId) || isWallWindowJamb(acEnt.ObjectId))
                                {
                                    ids.Add(acEnt.ObjectId);
                                }
                            }
                        }
                    }
                }
            }

            return ids;
        }

        /// <summary>
        /// Let the user select a single Line object.  Validate that the object is a wall.
        /// </summary>
        /// <returns>SelectionSet of the user selection.</returns>
        public static SelectionSet ssGetWallLine()
        {
            return ssGetWallLine(Properties.Settings.Default.pWallLine);
        }

        /// <summary>
        /// Let the user select a single Line object.  Validate that the object is a wall.
        /// </summary>
        /// <param name="prompt">String to prompt the user with.</param>
        /// <returns>SelectionSet of the user selection.</returns>
        public static SelectionSet ssGetWallLine(String prompt)
        {
            // Prompts again while the picked line is not a wall line. A null or empty selection
            // ends the loop and is returned as it is.
            SelectionSet ss;
            bool valid;

            do
            {
                ss = selectionSetTools.Methods.ssGetSingleLine(prompt);

                valid = (ss != null && ss.GetObjectIds().Length > 0 && !isWall(ss.GetObjectIds()[0]));
            } while (valid);

            return ss;
        }

        /// <summary>
        /// Let the user select a single Line object.  Validate that the object is a wall.
        /// </summary>
        /// <returns>SelectionSet of the user selection.</returns>
        public static SelectionSet ssGetWallLines()
        {
            return ssGetWallLine("Select wall lines: ");
        }

        /// <summary>
        /// Let the user select lines which is validated against being a wall.
        /// </summary>
        /// <param name="prompt">String to prompt the user with.</param>
        /// <param name="max">Number of objects to select.  Make sure you command validates count of objects selected.</param>
        /// <returns>ObjectIdCollection of objects selected that were validated against being a wall.</returns>
        public static ObjectIdCollection ssGetWallLines(String prompt, int max)
        {
            Document acActiveDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = acActiveDoc.Editor;

            ed.PointMonitor += new PointMonitorEventHandler(pointMonitor_WallLine);

            ObjectIdCollection ids = new ObjectIdCollection();
            TypedValue[] acTypValAr = new TypedValue[1];
            acTypValAr.SetValue(new TypedValue((int)DxfCode.Start, "LINE"), 0);
            bool valid = false;

            do
            {
                PromptSelectionResult psr = selectionSetTools.Methods.ssGetWithFilter(acTypValAr, prompt);
                ids = new ObjectIdCollection();
                valid = false;

                if (psr.Status == PromptStatus.OK)
                {
                    SelectionSet ss = psr.Value;

                    for (int i = 0; i < ss.Count; i++)
                    {
                        ObjectId acSSObjId = ss.GetObjectIds()[i];

                        // With max above 0, only the count of wall lines decides whether to prompt
                        // again. With max of 0 or less, any non-wall object forces a new prompt.
                        if (!isWall(acSSObjId)) valid = true;
                        else ids.Add(acSSObjId);
                    }

                    if (max > 0)
                    {
                        if (ids.Count == max)
                        {
                            valid = false;
                        }
                        else
                        {
                            valid = true;
                            aCommon.Methods.pln("\nThis command needs you to select " + max + " wall lines and you selected " + ids.Count + ".\nPlease select again.");
                        }
                    }
                }
                else
                {
                    // A cancelled or failed selection ends the loop and returns an empty
                    // collection.
                    valid = false;
                }
            }
            while (valid);

            ed.PointMonitor -= new PointMonitorEventHandler(pointMonitor_WallLine);

            return ids;
        }

        public static SelectionSet ssGetWallSegmentLineAtPoint(Point3d pnt, int pickSize)
        {
            SelectionSet ss = selectionSetTools.Methods.ssGetAtPoint(pnt, pickSize);

            // Only the first object at the point is tested; it returns null if that object is not
            // a wall segment.
            if (ss != null && ss.GetObjectIds().Length > 0 && isWallSegment(ss.GetObjectIds()[0])) return ss;

            return null;
        }

        /// <summary>
        /// Let the user select a single Line object.  Validate that the object is a Window.
        /// </summary>
        /// <returns>SelectionSet of the user selection.</returns>
        public static SelectionSet ssGetWindowLine()
        {
            return ssGetWindowLine("Select window line: ");
        }

        /// <summary>
        /// Let the user select a single Line object.  Validate that the object is a Window.
        /// </summary>
        /// <param name="prompt">String to prompt the user with.</param>
        /// <returns>SelectionSet of the user selection.</returns>
        public static SelectionSet ssGetWindowLine(String prompt)
        {
            SelectionSet ss;
            bool valid;

            do
            {
                ss = selectionSetTools.Methods.ssGetSingleLine(prompt);

                valid = (ss != null && ss.GetObjectIds().Length > 0 && !isWindow(ss.GetObjectIds()[0]));
            } while (valid);

            return ss;
        }

        /// <summary>
        /// Let the user select a single LwPolyLine object.  Validate that the object is a Window.
        /// </summary>
        /// <returns>SelectionSet of the user selection.</returns>
        public static SelectionSet ssGetWindowPLine()
        {
            return ssGetWindowPLine("Select window line: ");
        }

        /// <summary>
        /// Let the user select a single LwPolyLine object.  Validate that the object is a Window.
        /// </summary>
        /// <param name="prompt">String to prompt the user with.</param>
        /// <returns>SelectionSet of the user selection.</returns>
        public static SelectionSet ssGetWindowPLine(String prompt)
        {
            SelectionSet ss;
            bool valid;

            do
            {
                ss = selectionSetTools.Methods.ssGetSingleLwPolyline(prompt);

                valid = (ss != null && ss.GetObjectIds().Length > 0 && !isWindow(ss.GetObjectIds()[0]));
            } while (valid);

            return ss;
        }

        /// <summary>
        /// Let the user select a single Line object.  Validate that the object is a Door.
        /// </summary>
        /// <returns>SelectionSet of the user selection.</returns>
        public static SelectionSet ssGetDoorLine()
        {
            return ssGetDoorLine("Select door: ");
        }

        /// <summary>
        /// Let the user select a single Line object.  Validate that the object is a Door.
        /// </summary>
        /// <param name="prompt">String to prompt the user with.</param>
        /// <returns>SelectionSet of the user selection.</returns>
        public static SelectionSet ssGetDoorLine(String prompt)
        {
            SelectionSet ss;
            bool valid;

            do
            {
                ss = selectionSetTools.Methods.ssGetSingleLine(prompt);

                valid = (ss != null && ss.GetObjectIds().Length > 0 && !isDoor(ss.GetObjectIds()[0]));
            } while (valid);

            return ss;
        }

        /// <summary>
        /// Let the user select a single LwPolyLine object.  Validate that the object is a Door.
        /// </summary>
        /// <returns>SelectionSet of the user selection.</returns>
        public static SelectionSet ssGetDoorPLine()
        {
            return ssGetDoorPLine("Select door: ");
        }

        /// <summary>
        /// Let the user select a single LwPolyLine or Polyline2d object.  Validate that the object is a Door.
        /// </summary>
        /// <param name="prompt">String to prompt the user with.</param>
        /// <returns>SelectionSet of the user selection.</returns>
        public static SelectionSet ssGetDoorPLine(String prompt)
        {
            SelectionSet ss;
            bool valid;

            do
            {
                ss = selectionSetTools.Methods.ssGetSingleWithFilter(new[] { new TypedValue((int)DxfCode.Start, "LWPOLYLINE,POLYLINE") }, prompt);

                valid = (ss != null && ss.GetObjectIds().Length > 0 && !isDoor(ss.GetObjectIds()[0]));
            } while (valid);

            return ss;
        }

        /// <summary>
        /// Moves whichever end is nearer to the point. On a tie, the end point moves.
        /// </summary>
        public static void updateLinePoint(Point3d point, Line line)
        {
            if (point.DistanceTo(line.StartPoint) < point.DistanceTo(line.EndPoint)) 
                line.StartPoint = point; 
            else 
                line.EndPoint = point;
        }

        /// <summary>
        /// Moves the end of the line that lies on the same side of pointToMeasureFrom as newPoint.
        /// When newPoint is outside the line, the nearer end is moved instead.
        /// </summary>
        public static void updateLinePoint(Point3d pointToMeasureFrom, Line line, Point3d newPoint)
        {
            if (aCommon.GeomExt.isBetween(newPoint, line.StartPoint, line.EndPoint)) {
                Autodesk.AutoCAD.Geometry.Plane plane = new Autodesk.AutoCAD.Geometry.Plane(new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0), Autodesk.AutoCAD.Geometry.Vector3d.ZAxis);

                // The two angles are compared for exact equality, so newPoint must lie in exactly
                // the same direction as the start.
                if (pointToMeasureFrom.GetVectorTo(newPoint).AngleOnPlane(plane) == pointToMeasureFrom.GetVectorTo(line.StartPoint).AngleOnPlane(plane))
                    line.StartPoint = newPoint;
                else
                    line.EndPoint = newPoint;
            }
            else if (newPoint.DistanceTo(line.StartPoint) < newPoint.DistanceTo(line.EndPoint))
            {
                line.StartPoint = newPoint;
            }
            else
            {
                line.EndPoint = newPoint;
            }
        }

        /// <summary>
        /// The "Wall Width" label is always valid. Any other text, once its wall width suffix is
        /// removed and it is trimmed, must parse to a distance above 0. Otherwise the user is
        /// alerted and false is returned.
        /// </summary>
        public static bool validateValue(String v, String errorMessage)
        {
            if (v != wallWidth)
            {
                v = WallForm.removeWallWidthSuffix(v);
                v = v.Trim();

                if (v.Length > 0)
                {
                    double z = 0;

                    try
                    {
                        z = aCommon.Methods.DistanceStringTo(v);
                    }
                    catch
                    {
                    }

                    if (z > 0) return true;
                }
            }
            else
            {
                return true;
            }

            Application.ShowAlertDialog("The " + errorMessage + " is not a valid value.");

            return false;
        }

        /// <summary>
        /// The angle display precision (AUPREC).
        /// </summary>
        public static int getAUPrec()
        {
            return Convert.ToInt32(Application.GetSystemVariable("AUPREC"));
        }

        /// <summary>
        /// The angles of a full turn in whole degrees, 0 first, at 90 degree steps.
        /// </summary>
        public static int[] getAnglesAt90IncrementsInts() { return getAnglesAtIncrementsInts(90); }
        public static int[] getAnglesAt45IncrementsInts() { return getAnglesAtIncrementsInts(45); }
        public static int[] getAnglesAt30IncrementsInts() { return getAnglesAtIncrementsInts(30); }
        public static int[] getAnglesAt15IncrementsInts() { return getAnglesAtIncrementsInts(15); }

        private static int[] getAnglesAtIncrementsInts(int increment)
        {
            int[] angles = new int[360 / increment];
            for (int i = 0; i < angles.Length; i++) angles[i] = i * increment;
            return angles;
        }

        /// <summary>
        /// Runs the command with the object given as its pickfirst selection. Error when the
        /// command could not be run.
        /// </summary>
        public static PromptStatus RunCmd(Editor ed, string command, ObjectId id)
        {
            try
            {
                ed.SetImpliedSelection(new ObjectId[] { id });
                ed.Command(command);
                return PromptStatus.OK;
            }
            catch (System.Exception)
            {
                return PromptStatus.Error;
            }
        }
    }
}
