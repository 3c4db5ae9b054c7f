/*
 * Runs an AutoCAD DrawJig that previews walls while the user picks points, and computes the wall
 * face lines for that preview. Sampler prompts for one point, offers keywords according to how
 * many points exist and which mode is active, and records each keyword choice in a public flag or
 * applies it to the static Wall justification. WorldDraw then draws one of three previews from
 * basePoint and cursorPoint: a rectangle of walls (corners mode), an L from the base to
 * Wall.rightEndPoint, or a single straight wall with its length. The three getPoints overloads
 * turn centreline or face points into the face line endpoints for each preview. The constructor
 * registers a Tab-key message filter that stays active until Cleanup removes it.
 */
using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.Runtime;
using Db = Autodesk.AutoCAD.DatabaseServices;
using Ed = Autodesk.AutoCAD.EditorInput;
using Geo = Autodesk.AutoCAD.Geometry;
using Gi = Autodesk.AutoCAD.GraphicsInterface;

using aCommon;
using Common;

using prideRa.Properties;
using System.Security.Permissions;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.DatabaseServices;

namespace prideRa
{
    /// <summary>
    /// This class is getting user input from draw a new wall
    /// </summary>
    public class WallJig : Ed.DrawJig
    {
        // Plane and keywords
        static Geo.Plane planeXY = new Geo.Plane(new Geo.Point3d(0, 0, 0), Geo.Vector3d.ZAxis);
        /// <summary>
        /// Read once when the class is first used; serves as both the global and local name of the
        /// settings keyword, so the Sampler comparison must match it exactly.
        /// </summary>
        static string sSettings = Settings.Default.sSettings;
        static string sJustifcation = Settings.Default.sJustification;

        // Static instance of Jig
        private static WallJig currentJig;

        /// <summary>
        /// Class is computing a new set of points based on mouse location
        /// </summary>
        public Geo.Point3d cursorPoint;
        /// <summary>
        /// Start of the rubber band and of every preview. Nothing in this class changes basePoint
        /// or cPoints; they are only read here.
        /// </summary>
        public Geo.Point3d basePoint = Geo.Point3d.Origin;
        /// <summary>
        /// Number of points already placed; it controls which keywords appear (Undo/COrners from 1,
        /// End/RightEnd from 2, CLose from 3) and whether the straight preview draws at all.
        /// </summary>
        public int cPoints = 0;
        private bool update;
        /// <summary>
        /// Each flag is set to true by Sampler when its keyword is chosen and is never reset inside
        /// this class.
        /// </summary>
        public bool bClose = false;
        public bool bCorners = false;
        public bool bEnd = false;
        public bool bSettings = false;
        public bool bUndo = false;
        public bool bRightEnd = false;
        /// <summary>
        /// Rebuilt on every WorldDraw: the inner and outer bottom faces in corners mode, the two
        /// faces of the first leg in the L preview, and the two faces of the straight preview.
        /// </summary>
        public Db.Line lineLeft;
        public Db.Line lineRight;
        /// <summary>
        /// Corner of the L preview, filled only when a right end point exists.
        /// </summary>
        public Geo.Point3d[] intersectionPoint;
        /// <summary>
        /// Last point list from the corners or L preview; the straight preview does not update it.
        /// </summary>
        public Geo.Point3dCollection linePoints;

        // Windows Message Filter
        private JigMessageFilter messageFilter;

        /// <summary>
        /// Jig constructor
        /// </summary>
        public WallJig()
        {
            currentJig = this;

            // Create a keyboard filter to control Tab/Shift-Tab key presses
            messageFilter = new JigMessageFilter();
            // The filter sees every message on the application's WinForms thread, so Tab keeps
            // changing the justification until Cleanup removes the filter.
            System.Windows.Forms.Application.AddMessageFilter(messageFilter);
        }

        /// <summary>
        /// Implements the Sampler member of the DrawJig
        /// </summary>
        protected override Ed.SamplerStatus Sampler(Ed.JigPrompts prompts)
        {
            /// <remarks>
            /// The jig is prompting user to select the first point of the wall
            /// </remarks>

            Ed.JigPromptPointOptions promptOption = new Ed.JigPromptPointOptions("\nEnter wall point: ");

            // Enter is accepted, Ortho and the dynamic UCS constrain the point, and a zero-length
            // response is refused.
            promptOption.UserInputControls = Ed.UserInputControls.GovernedByOrthoMode | Ed.UserInputControls.NullResponseAccepted | Ed.UserInputControls.Accept3dCoordinates | Ed.UserInputControls.NoZeroResponseAccepted | Ed.UserInputControls.GovernedByUCSDetect;

            promptOption.AppendKeywordsToMessage = true;
            // Arguments are global name, local name and display text; StringResult returns the
            // global name.
            promptOption.Keywords.Add(sSettings, sSettings, Wall.settingsString());

            // Undo, corners and the rubber band only make sense once a previous point exists to
            // measure from.
            if (cPoints > 0)
            {
                promptOption.Keywords.Add("Undo");
                promptOption.Keywords.Add("COrners");

                // Makes it rubber band using the last point
                promptOption.BasePoint = basePoint;
                promptOption.UseBasePoint = true;
                // In corners mode WorldDraw draws its own rectangle, so the rubber band line is
                // left off.
                if (!bCorners)
                    promptOption.Cursor = Autodesk.AutoCAD.EditorInput.CursorType.RubberBand;
            }

            // The display text depends on the current justification, so the keyword itself shows
            // the active mode and is matched again below against the same call.
            promptOption.Keywords.Add(Wall.justificationString());

            // Add ability for points that aren't on the screen yet
            if (!bRightEnd)
                promptOption.Keywords.Add("From");

            // Only show these options if you've start a wall
            if (cPoints > 1 && !bRightEnd)
            {
                // The capital letters mark the typed shortcut, so "CO" and "CL" tell COrners and
                // CLose apart.
                promptOption.Keywords.Add("End");
                promptOption.Keywords.Add("RightEnd");
            }

            if (cPoints > 2 && !bRightEnd)
                promptOption.Keywords.Add("CLose");

            // Blocks until the mouse moves or input is given; the returned status picks the branch
            // below.
            Autodesk.AutoCAD.EditorInput.PromptPointResult pResult = prompts.AcquirePoint(promptOption);

            // Catch user input or cancel event
            if (pResult.Status == Ed.PromptStatus.Cancel)
                return Ed.SamplerStatus.Cancel;

            // Check for user inputs
            if (pResult.Status == Ed.PromptStatus.Keyword)
            {
                // Keywords only set state here; returning OK afterwards makes WorldDraw redraw
                // with the new justification or mode.
                if (pResult.StringResult.Equals("COrners"))
                    bCorners = true;

                else if (pResult.StringResult.Equals("CLose"))
                    bClose = true;

                else if (pResult.StringResult.Equals("End"))
                    bEnd = true;

                // Set the justification
                else if (pResult.StringResult.Equals(Wall.justificationString()))
                    Wall.incrementJustification();

                // Use precision
                else if (pResult.StringResult.Equals("From"))
                {
                    // A returned origin is taken to mean that no point was given: the cursor is
                    // reset and NoChange skips the redraw.
                    Geo.Point3d wallPoint = Methods.fromPoint();

                    if (wallPoint != Geo.Point3d.Origin)
                        cursorPoint = wallPoint;

                    else
                    {
                        cursorPoint = Geo.Point3d.Origin;
                        return Autodesk.AutoCAD.EditorInput.SamplerStatus.NoChange;
                    }
                }

                else if (pResult.StringResult.Equals("RightEnd"))
                    bRightEnd = true;

                else if (pResult.StringResult.Equals(sSettings))
                    bSettings = true;

                else if (pResult.StringResult.Equals("Undo"))
                    bUndo = true;
            }

            else
            {
                // Check if update was requested
                if (update)
                {
                    Wall.incrementJustification();
                    update = false;
                    return Autodesk.AutoCAD.EditorInput.SamplerStatus.NoChange;
                }

                // Returning NoChange when the point has not moved avoids a redraw on every idle
                // sample.
                if (pResult.Value.IsEqualTo(cursorPoint))
                    return Ed.SamplerStatus.NoChange;

                else
                {
                    cursorPoint = pResult.Value;
                }
            }

            // OK asks the jig to call WorldDraw with the updated state.
            return Autodesk.AutoCAD.EditorInput.SamplerStatus.OK;
        }

        /// <summary>
        /// Implements the WorldDraw member of the DrawJig
        /// </summary>
        protected override bool WorldDraw(Gi.WorldDraw draw)
        {
            // Perpendicular
            if (bCorners)
            {
                // Corners mode: the four corners are ordered counterclockwise from the lower left
                // (01 lower-left, 02 lower-right, 03 upper-right, 04 upper-left) whatever
                // direction the cursor lies in.
                Geo.Point3d point01 = new Geo.Point3d();
                Geo.Point3d point02 = new Geo.Point3d();
                Geo.Point3d point03 = new Geo.Point3d();
                Geo.Point3d point04 = new Geo.Point3d();

                Geo.Plane plane = new Geo.Plane(new Geo.Point3d(0, 0, 0), Geo.Vector3d.ZAxis);
                // AngleOnPlane gives the base-to-cursor direction in [0, 2π), and the quadrant
                // decides which of the two picked points becomes which corner.
                double cursorAngle = this.basePoint.GetVectorTo(this.cursorPoint).AngleOnPlane(plane);

                // Cursor up and to the right: base (2,3), cursor (12,8) gives 01 (2,3), 02 (12,3),
                // 03 (12,8), 04 (2,8).
                if (cursorAngle >= 0 && cursorAngle < Angles.radians090)
                {
                    point01 = this.basePoint;
                    point03 = this.cursorPoint;
                    point02 = new Geo.Point3d(point03.X, point01.Y, point01.Z);
                    point04 = new Geo.Point3d(point01.X, point03.Y, point01.Z);
                }

                // 90 to 180
                else if (cursorAngle >= Angles.radians090 && cursorAngle < Angles.radians180)
                {
                    // Cursor up and to the left: the cursor is the upper-left corner and the base
                    // is the lower-right.
                    point04 = this.cursorPoint;
                    point02 = this.basePoint;
                    point01 = new Geo.Point3d(point04.X, point02.Y, point02.Z);
                    point03 = new Geo.Point3d(point02.X, point04.Y, point02.Z);
                }

                // 180 to 270
                else if (cursorAngle >= Angles.radians180 && cursorAngle < Angles.radians270)
                {
                    // Cursor down and to the left: the same as the first case with the roles of
                    // cursor and base swapped.
                    point01 = this.cursorPoint;
                    point03 = this.basePoint;
                    point02 = new Geo.Point3d(point03.X, point01.Y, point01.Z);
                    point04 = new Geo.Point3d(point01.X, point03.Y, point01.Z);
                }

                // 270 to 360
                else
                {
                    // Cursor down and to the right: the base is the upper-left corner and the
                    // cursor is the lower-right.
                    point04 = this.basePoint;
                    point02 = this.cursorPoint;
                    point01 = new Geo.Point3d(point04.X, point02.Y, point02.Z);
                    point03 = new Geo.Point3d(point02.X, point04.Y, point02.Z);
                }

                // Each branch assigns all four corners, so drawing is skipped only when a corner
                // lands exactly on the world origin.
                if (point01 != new Geo.Point3d() && point02 != new Geo.Point3d() && point03 != new Geo.Point3d() && point04 != new Geo.Point3d())
                {
                    // All the points
                    this.linePoints = getPoints(Wall.wallJustification, point01, point02, point03, point04, Wall.halfWallWidth());

                    // The 16 points pair up into 8 lines: inner and outer faces of the bottom
                    // (lineLeft, lineRight), right (M, U), top (K, C) and left (E, A) walls.
                    if (this.linePoints != null && this.linePoints.Count == 16)
                    {
                        // Draw it
                        this.lineLeft = new Db.Line((Geo.Point3d) this.linePoints[0], (Geo.Point3d) this.linePoints[1]);
                        this.lineRight = new Db.Line((Geo.Point3d) this.linePoints[2], (Geo.Point3d)this.linePoints[3]);
                        Db.Line lineM = new Db.Line((Geo.Point3d)this.linePoints[4], (Geo.Point3d)this.linePoints[5]);
                        Db.Line lineU = new Db.Line((Geo.Point3d)this.linePoints[6], (Geo.Point3d)this.linePoints[7]);
                        Db.Line lineK = new Db.Line((Geo.Point3d)this.linePoints[8], (Geo.Point3d)this.linePoints[9]);
                        Db.Line lineC = new Db.Line((Geo.Point3d)this.linePoints[10], (Geo.Point3d)this.linePoints[11]);
                        Db.Line lineE = new Db.Line((Geo.Point3d)this.linePoints[12], (Geo.Point3d)this.linePoints[13]);
                        Db.Line lineA = new Db.Line((Geo.Point3d)this.linePoints[14], (Geo.Point3d)this.linePoints[15]);
                        draw.Geometry.Draw(lineLeft);
                        draw.Geometry.Draw(lineRight);
                        draw.Geometry.Draw(lineM);
                        draw.Geometry.Draw(lineU);
                        draw.Geometry.Draw(lineK);
                        draw.Geometry.Draw(lineC);
                        draw.Geometry.Draw(lineE);
                        draw.Geometry.Draw(lineA);

                        // Dimension text in the middle of the rectangle
                        Db.MText dimText = new Db.MText();
                        // SetDatabaseDefaults comes first so the height, style and attachment set
                        // after it are kept.
                        dimText.SetDatabaseDefaults();
                        dimText.TextHeight = aCommon.Methods.screenAspectRatio10();
                        dimText.TextStyleId = textTools.Methods.getTextStyleId("Standard");
                        dimText.Attachment = Db.AttachmentPoint.MiddleCenter;

                        // The size shown follows the justification: the outer faces' lengths for
                        // 0, the picked corner distances for 1, and the inner faces' lengths for
                        // any other value.
                        switch (Wall.wallJustification)
                        {
                            case 0:
                                // lineRight is the outer bottom face and lineU the outer right
                                // face, so the text gives the overall width and depth.
                                dimText.Contents = string.Format("{0} x {1}\nOutside to Outside", aCommon.Methods.ToDistance(lineRight.Length), aCommon.Methods.ToDistance(lineU.Length));
                                break;

                            case 1:
                                // With centre justification the picked corners lie on the
                                // centrelines, so the corner distances are the centre-to-centre
                                // sizes.
                                double width = point01.DistanceTo(point02);
                                double depth = point02.DistanceTo(point03);
                                dimText.Contents = string.Format("{0} x {1}\nCenter to Center", aCommon.Methods.ToDistance(width), aCommon.Methods.ToDistance(depth));
                                break;

                            default:
                                // lineLeft and lineM are the inner bottom and inner right faces,
                                // giving the clear inside size.
                                dimText.Contents = string.Format("{0} x {1}\nInside to Inside", aCommon.Methods.ToDistance(lineLeft.Length), aCommon.Methods.ToDistance(lineM.Length));
                                break;
                        }

                        // Diagonal midpoint, so the text sits at the rectangle centre for any
                        // cursor quadrant.
                        dimText.Location = aCommon.GeomExt.midPoint(point01, point03);
                        draw.Geometry.Draw(dimText);
                    }
                }
            }

            // Place it along the wall baseline
            else
            {
                // L preview: a right end point other than the origin means a wall end to join, and
                // the cursor only chooses on which side of it the corner falls.
                Geo.Point3d wallPoint = Wall.rightEndPoint;
                if (Wall.rightEndPoint != Geo.Point3d.Origin)
                {
                    // Directions from the right end to the cursor and to the base, both in [0, 2π)
                    // on the XY plane.
                    double angleA = (this.cursorPoint.Convert2d(planeXY) - Wall.rightEndPoint.Convert2d(planeXY)).Angle;
                    double angleB = (this.basePoint.Convert2d(planeXY) - Wall.rightEndPoint.Convert2d(planeXY)).Angle;
                    double angleAdegrees = Common.Angles.Degrees_Radians_Conversion(angleA, true);
                    double angleBdegrees = Common.Angles.Degrees_Radians_Conversion(angleB, true);

                    // The branch below is taken when the cursor is counterclockwise from the base
                    // by less than half a turn around the right end; the second test handles
                    // wrap-around, e.g. angleB 350° and angleA 10°.
                    Geo.Point3d endPoint01;
                    Geo.Point3d endPoint02;

                    // Between 180 and 360
                    if ((angleA > angleB && angleA < angleB + Angles.radians180) || angleA < angleB - Angles.radians180)
                    {
                        // Each Polar point is one unit away and only fixes a line's direction: a
                        // line through the right end perpendicular to endWallLineAngle, and a line
                        // through the base along it.
                        endPoint01 = aCommon.GeomExt.Polar(wallPoint, Wall.endWallLineAngle + Angles.radians090, 1.0);
                        endPoint02 = aCommon.GeomExt.Polar(this.basePoint, Wall.endWallLineAngle + Angles.radians180, 1.0);
                        // The corner is where these two direction lines cross, so it can lie
                        // beyond the one-unit points.
                        this.intersectionPoint = aCommon.Methods.inters(wallPoint, endPoint01, this.basePoint, endPoint02, false);
                    }

                    // Between 0 and 180
                    else
                    {
                        // The other side swaps the roles: the right end runs along
                        // endWallLineAngle and the base runs perpendicular to it.
                        endPoint01 = aCommon.GeomExt.Polar(wallPoint, Wall.endWallLineAngle, 1.0);
                        endPoint02 = aCommon.GeomExt.Polar(this.basePoint, Wall.endWallLineAngle + Angles.radians090, 1.0);
                        this.intersectionPoint = aCommon.Methods.inters(wallPoint, endPoint01, this.basePoint, endPoint02, false);
                    }

                    // Only execute if we have the second intersection point
                    if (this.intersectionPoint != null && this.intersectionPoint.Length > 0)
                    {
                        // All the points
                        this.linePoints = getPoints(Wall.wallJustification, this.basePoint, this.intersectionPoint[0], wallPoint, Wall.halfWallWidth());

                        // Eight points give the two faces of the base-to-corner leg (lineLeft,
                        // lineRight) and of the corner-to-end leg (lineM, lineU).
                        if (this.linePoints != null && this.linePoints.Count == 8)
                        {
                            // Draw it
                            this.lineLeft = new Db.Line((Geo.Point3d)this.linePoints[0], (Geo.Point3d)this.linePoints[1]);
                            this.lineRight = new Db.Line((Geo.Point3d)this.linePoints[2], (Geo.Point3d)this.linePoints[3]);
                            Db.Line lineM = new Db.Line((Geo.Point3d)this.linePoints[4], (Geo.Point3d)this.linePoints[5]);
                            Db.Line lineU = new Db.Line((Geo.Point3d)this.linePoints[6], (Geo.Point3d)this.linePoints[7]);
                            draw.Geometry.Draw(lineLeft);
                            draw.Geometry.Draw(lineRight);
                            draw.Geometry.Draw(lineM);
                            draw.Geometry.Draw(lineU);
                        }
                    }
                }

                else
                {
                    // Since we don't have an endpoint, we don't know the angle. It won't be tangential and
                    // can't be corner to corner, so we'll give it a face to face.
                    if (this.cPoints > 0)
                    {
                        // Direction from the cursor back to the base; getPoints offsets at +90°
                        // and +270° of it, so the two faces fall on either side of the picked
                        // line.
                        double cursorAngle = (this.basePoint.Convert2d(planeXY) - this.cursorPoint.Convert2d(planeXY)).Angle;

                        // Pass to the getPoints function
                        Geo.Point3dCollection points = getPoints(Wall.wallJustification, this.basePoint, this.cursorPoint, cursorAngle, Wall.halfWallWidth());

                        // Should return back 4 points
                        if (points != null && points.Count > 0 && points.Count == 4)
                        {
                            // Draw it
                            this.lineLeft = new Db.Line((Geo.Point3d)points[0], (Geo.Point3d)points[1]);
                            // Both faces share the picked segment's length, so lineLeft's length
                            // stands for the wall length.
                            this.lineRight = new Db.Line((Geo.Point3d)points[2], (Geo.Point3d)points[3]);
                            DBText text = new Db.DBText();
                            text.Height = aCommon.Methods.screenAspectRatio10();
                            text.SetDatabaseDefaults();
                            text.Justify = AttachmentPoint.MiddleCenter;
                            // Adding a half turn makes the text follow the base-to-cursor
                            // direction.
                            text.Rotation = cursorAngle + Common.Angles.Degrees_Radians_Conversion(180, false);
                            text.TextString = aCommon.Methods.ToDistance(lineLeft.Length);

                            // points[0] and points[3] are opposite corners of the wall band, so
                            // their midpoint is the wall's centre.
                            Geo.Point3d textPosition = aCommon.GeomExt.midPoint((Geo.Point3d)points[0], (Geo.Point3d)points[3]);
                            text.Position = textPosition;

                            draw.Geometry.Draw(lineLeft);
                            draw.Geometry.Draw(lineRight);
                            draw.Geometry.Draw(text);
                        }
                    }
                }
            }

            // True tells AutoCAD the drawing is complete and no viewport-dependent drawing is
            // needed.
            return true;
        }

        // Cleanup
        public void Cleanup()
        {
            // Remove the Windows message filter
            Application.RemoveMessageFilter(messageFilter);
        }

        /// <summary>
        /// Straight wall: first shifts the picked line to the wall centreline according to
        /// justification, then returns its two faces as [0],[1] and [2],[3]. Example: base (0,0),
        /// cursor (10,0), angle 180°, half width 2, justification 0: the centreline moves to y=2,
        /// and the faces run along y=4 and y=0, so the picked line is one face.
        /// </summary>
        public static Geo.Point3dCollection getPoints(int justification, Geo.Point3d pointOne, Geo.Point3d pointTwo, double angle, double halfWallWidth)
        {
            Geo.Point3d newPoint01;
            Geo.Point3d newPoint02;

            // default is written before case 0 but is still only reached for values other than 0
            // and 1.
            switch (justification)
            {
                // Center Justification
                case 1:
                    newPoint01 = pointOne;
                    newPoint02 = pointTwo;
                    break;

                // Inside to inside
                default:
                    // Any justification other than 0 or 1 offsets the centreline to the +90° side
                    // of the angle, opposite to case 0.
                    newPoint01 = aCommon.GeomExt.Polar(pointOne, angle + Common.Angles.Degrees_Radians_Conversion(90, false), halfWallWidth);
                    newPoint02 = aCommon.GeomExt.Polar(pointTwo, angle + Common.Angles.Degrees_Radians_Conversion(90, false), halfWallWidth);
                    break;

                // Outside to outside
                case 0:
                    // Justification 0 offsets the centreline to the +270° side.
                    newPoint01 = aCommon.GeomExt.Polar(pointOne, angle + Common.Angles.Degrees_Radians_Conversion(270, false), halfWallWidth);
                    newPoint02 = aCommon.GeomExt.Polar(pointTwo, angle + Common.Angles.Degrees_Radians_Conversion(270, false), halfWallWidth);
                    break;
            }

            // The faces sit half a width on each side of the centreline, giving a wall one full
            // width thick.
            Geo.Point3dCollection centerPoints = new Geo.Point3dCollection();
            centerPoints.Add(aCommon.GeomExt.Polar(newPoint01, angle + Common.Angles.Degrees_Radians_Conversion(90, false), halfWallWidth));
            centerPoints.Add(aCommon.GeomExt.Polar(newPoint02, angle + Common.Angles.Degrees_Radians_Conversion(90, false), halfWallWidth));
            centerPoints.Add(aCommon.GeomExt.Polar(newPoint01, angle + Common.Angles.Degrees_Radians_Conversion(270, false), halfWallWidth));
            centerPoints.Add(aCommon.GeomExt.Polar(newPoint02, angle + Common.Angles.Degrees_Radians_Conversion(270, false), halfWallWidth));

            return centerPoints;
        }

        // .NET Lines polar
        public static Geo.Point3dCollection getPoints(int justification, Geo.Point3d basePoint, Geo.Point3d intersectionPoint, Geo.Point3d endPoint, double halfWallWidth)
        {
            // L-shaped wall: angles are measured from the corner toward the base (first leg) and
            // toward the end point (second leg). Example, centre justification, half width 1, base
            // (0,10), corner (0,0), end (10,0): the returned points are
            // (-1,10),(-1,0),(1,10),(1,0),(0,1),(10,1),(0,-1),(10,-1).
            Geo.Plane plane = new Geo.Plane(new Geo.Point3d(0, 0, 0), Geo.Vector3d.ZAxis);
            double angleOne = (basePoint.Convert2d(plane) - intersectionPoint.Convert2d(plane)).Angle;
            double angleTwo = angleOne + Common.Angles.Degrees_Radians_Conversion(90, false);
            double angleThr = angleOne + Common.Angles.Degrees_Radians_Conversion(180, false);
            double angleFou = angleOne + Common.Angles.Degrees_Radians_Conversion(270, false);

            // Angles of the end segment
            double endAngleOne = (endPoint.Convert2d(plane) - intersectionPoint.Convert2d(plane)).Angle;
            // The +90° and +270° directions of the second leg are its two perpendicular sides,
            // used for offsets and faces.
            double endAngleTwo = endAngleOne + Common.Angles.Degrees_Radians_Conversion(90, false);
            double endAngleThr = endAngleOne + Common.Angles.Degrees_Radians_Conversion(180, false);
            double endAngleFou = endAngleOne + Common.Angles.Degrees_Radians_Conversion(270, false);

            Geo.Point3d newPointA;
            Geo.Point3d newPointB;
            Geo.Point3d newPointC;
            Geo.Point3d newPointD;

            // The switch places the centreline points A–B of the first leg and C–D of the second
            // leg; default again covers every value other than 0 and 1.
            switch (justification)
            {
                // Center to center
                case 1:
                    // With centre justification both legs share the corner point, so C is B.
                    newPointA = basePoint;
                    newPointB = intersectionPoint;
                    newPointC = newPointB;
                    newPointD = endPoint;

                    break;

                // Inside to inside
                default:
                    // Each leg's centreline is moved half a width to the side set by that leg's
                    // own direction.
                    newPointA = aCommon.GeomExt.Polar(basePoint, angleTwo, halfWallWidth);
                    newPointB = aCommon.GeomExt.Polar(intersectionPoint, angleTwo, halfWallWidth);
                    newPointC = aCommon.GeomExt.Polar(intersectionPoint, endAngleFou, halfWallWidth);
                    newPointD = aCommon.GeomExt.Polar(endPoint, endAngleFou, halfWallWidth);
                    break;

                // Outside to outside
                case 0:
                    // The first leg shifts to its +270° side; C and D are then moved along the
                    // first leg's direction, which is perpendicular to the second leg only when
                    // the L is square.
                    newPointA = aCommon.GeomExt.Polar(basePoint, angleFou, halfWallWidth);
                    newPointB = aCommon.GeomExt.Polar(intersectionPoint, angleFou, halfWallWidth);
                    newPointC = aCommon.GeomExt.Polar(newPointB, angleOne, halfWallWidth);
                    newPointD = aCommon.GeomExt.Polar(endPoint, angleOne, halfWallWidth);
                    break;
            }

            // Ok, should have the location of the old points (without pgWidth). Now compute for the new wall.
            Geo.Point3dCollection centerPoints = new Geo.Point3dCollection();
            // Returns the first leg's faces as [0]–[1] and [2]–[3], then the second leg's faces as
            // [4]–[5] and [6]–[7]; the face lines stop at the offset corner points without being
            // trimmed to each other.
            centerPoints.Add(aCommon.GeomExt.Polar(newPointA, angleTwo, halfWallWidth));
            centerPoints.Add(aCommon.GeomExt.Polar(newPointB, angleTwo, halfWallWidth));
            centerPoints.Add(aCommon.GeomExt.Polar(newPointA, angleFou, halfWallWidth));
            centerPoints.Add(aCommon.GeomExt.Polar(newPointB, angleFou, halfWallWidth));
            centerPoints.Add(aCommon.GeomExt.Polar(newPointC, endAngleTwo, halfWallWidth));
            centerPoints.Add(aCommon.GeomExt.Polar(newPointD, endAngleTwo, halfWallWidth));
            centerPoints.Add(aCommon.GeomExt.Polar(newPointC, endAngleFou, halfWallWidth));
            centerPoints.Add(aCommon.GeomExt.Polar(newPointD, endAngleFou, halfWallWidth));

            return centerPoints;
        }

        /// <summary>
        /// Rectangle of walls from four corners ordered lower-left, lower-right, upper-right,
        /// upper-left, with sides parallel to the X and Y axes. Returns 16 points, two per face
        /// line, for the inner and outer faces of the bottom, right, top and left walls.
        /// </summary>
        public static Geo.Point3dCollection getPoints(int justification, Geo.Point3d intersectionPoint01, Geo.Point3d intersectionPoint02, 
            Geo.Point3d intersectionPoint03, Geo.Point3d intersectionPoint04, double halfWallWidth)
        {
            Geo.Plane plane = new Geo.Plane(new Geo.Point3d(0, 0, 0), Geo.Vector3d.ZAxis);

            Geo.Point3d newPointA = new Geo.Point3d();
            Geo.Point3d newPointB = new Geo.Point3d();
            Geo.Point3d newPointC = new Geo.Point3d();
            Geo.Point3d newPointD = new Geo.Point3d();

            // The corners are first moved to the centreline corners: inward by half a width in X
            // and Y for justification 0, unchanged for 1, outward for any other value.
            switch (justification)
            {
                // Center to center
                case 1:
                    newPointA = intersectionPoint01;
                    newPointB = intersectionPoint02;
                    newPointC = intersectionPoint03;
                    newPointD = intersectionPoint04;
                    break;

                // Outside to outside
                case 0:
                    // For 0 each corner moves toward the rectangle's inside, e.g. lower-left (2,3)
                    // with half width 1 becomes (3,4).
                    newPointA = aCommon.GeomExt.Polar(intersectionPoint01, Angles.radians090, halfWallWidth);
                    newPointA = aCommon.GeomExt.Polar(newPointA, 0.0, halfWallWidth);
                    newPointB = aCommon.GeomExt.Polar(intersectionPoint02, Angles.radians090, halfWallWidth);
                    newPointB = aCommon.GeomExt.Polar(newPointB, Angles.radians180, halfWallWidth);
                    newPointC = aCommon.GeomExt.Polar(intersectionPoint03, Angles.radians270, halfWallWidth);
                    newPointC = aCommon.GeomExt.Polar(newPointC, Angles.radians180, halfWallWidth);
                    newPointD = aCommon.GeomExt.Polar(intersectionPoint04, Angles.radians270, halfWallWidth);
                    newPointD = aCommon.GeomExt.Polar(newPointD, 0.0, halfWallWidth);
                    break;

                // Inside to inside
                default:
                    // For any other justification each corner moves outward by the same amounts,
                    // so the picked rectangle becomes the inside face.
                    newPointA = aCommon.GeomExt.Polar(intersectionPoint01, Angles.radians270, halfWallWidth);
                    newPointA = aCommon.GeomExt.Polar(newPointA, Angles.radians180, halfWallWidth);
                    newPointB = aCommon.GeomExt.Polar(intersectionPoint02, Angles.radians270, halfWallWidth);
                    newPointB = aCommon.GeomExt.Polar(newPointB, 0.0, halfWallWidth);
                    newPointC = aCommon.GeomExt.Polar(intersectionPoint03, Angles.radians090, halfWallWidth);
                    newPointC = aCommon.GeomExt.Polar(newPointC, 0.0, halfWallWidth);
                    newPointD = aCommon.GeomExt.Polar(intersectionPoint04, Angles.radians090, halfWallWidth);
                    newPointD = aCommon.GeomExt.Polar(newPointD, Angles.radians180, halfWallWidth);
                    break;
            }

            // One more time
            Geo.Point3d tempPoint = new Geo.Point3d();

            // Ok, should have the location of the old points (without pgWidth). Now compute for the new wall.
            Geo.Point3dCollection centerPoints = new Geo.Point3dCollection();

            // Point One
            tempPoint = aCommon.GeomExt.Polar(newPointA, Angles.radians090, halfWallWidth);
            // Each centreline corner yields an inner corner (moved inward) and an outer corner
            // (moved outward). Example with 0, corners (2,3),(22,3),(22,13),(2,13), half width 1:
            // outer bottom (2,3)-(22,3), inner bottom (4,5)-(20,5).
            tempPoint = aCommon.GeomExt.Polar(tempPoint, 0.0, halfWallWidth);
            centerPoints.Add(tempPoint);

            // Point Two
            tempPoint = aCommon.GeomExt.Polar(newPointB, Angles.radians090, halfWallWidth);
            tempPoint = aCommon.GeomExt.Polar(tempPoint, Angles.radians180, halfWallWidth);
            centerPoints.Add(tempPoint);

            // Point Three
            tempPoint = aCommon.GeomExt.Polar(newPointA, Angles.radians270, halfWallWidth);
            tempPoint = aCommon.GeomExt.Polar(tempPoint, Angles.radians180, halfWallWidth);
            centerPoints.Add(tempPoint);

            // Point Four
            tempPoint = aCommon.GeomExt.Polar(newPointB, Angles.radians270, halfWallWidth);
            tempPoint = aCommon.GeomExt.Polar(tempPoint, 0.0, halfWallWidth);
            centerPoints.Add(tempPoint);

            // Two points per line segment
            centerPoints.Add(centerPoints[1]);

            // Point Five
            tempPoint = aCommon.GeomExt.Polar(newPointC, Angles.radians270, halfWallWidth);
            tempPoint = aCommon.GeomExt.Polar(tempPoint, Angles.radians180, halfWallWidth);
            centerPoints.Add(tempPoint);

            // Two points per line segment
            centerPoints.Add(centerPoints[3]);

            // Point Six
            tempPoint = aCommon.GeomExt.Polar(newPointC, Angles.radians090, halfWallWidth);
            tempPoint = aCommon.GeomExt.Polar(tempPoint, 0.0, halfWallWidth);
            centerPoints.Add(tempPoint);

            // Two points per line segment
            centerPoints.Add(centerPoints[5]);

            // Point Seven
            tempPoint = aCommon.GeomExt.Polar(newPointD, Angles.radians270, halfWallWidth);
            tempPoint = aCommon.GeomExt.Polar(tempPoint, 0.0, halfWallWidth);
            centerPoints.Add(tempPoint);

            // Two points per line segment
            centerPoints.Add(centerPoints[7]);

            // Point Eight
            tempPoint = aCommon.GeomExt.Polar(newPointD, Angles.radians090, halfWallWidth);
            tempPoint = aCommon.GeomExt.Polar(tempPoint, Angles.radians180, halfWallWidth);
            centerPoints.Add(tempPoint);

            // Two points per line segment
            centerPoints.Add(centerPoints[9]);
            // Reusing earlier entries makes each face line share its end corners with its
            // neighbours; the order closes the loop so that the last two pairs are the left wall's
            // inner and outer faces.
            centerPoints.Add(centerPoints[0]);
            centerPoints.Add(centerPoints[11]);
            centerPoints.Add(centerPoints[2]);

            // Always 16 points, which WorldDraw checks before drawing.
            return centerPoints;
        }

        /// <summary>
        /// Message filter to intercept some key strokes
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        private class JigMessageFilter : IMessageFilter
        {
            /// <summary>
            /// Windows message id for a key press and the virtual key code for Tab.
            /// </summary>
            private int WM_KEYDOWN = 0x100;
            private int VK_TAB = 0x9;

            /// <summary>
            /// Runs before the message reaches any window; returning true drops the message.
            /// </summary>
            public bool PreFilterMessage(ref Message m)
            {
                // This method receives WM_KEYDOWN messages for all
                // component of the application. Ignore all non-relevant messages
                if (m.Msg == WM_KEYDOWN)
                {
                    // TAB key pressed ?
                    if (m.WParam == (IntPtr)VK_TAB)
                    {
                        // If yes, change the wall justification
                        Wall.incrementJustification();

                        // This update must force a call to Sampler...
                        // Here, there can be a little trick: move the cursor by 1 pixel
                        // to "artificially" force Sampler to be called.

                        System.Drawing.Point ptCursor = System.Windows.Forms.Cursor.Position;
                        // Moving the cursor produces a new sample, so Sampler runs and WorldDraw
                        // shows the new justification; each Tab leaves the cursor one pixel lower.
                        System.Windows.Forms.Cursor.Position = new System.Drawing.Point(ptCursor.X, ptCursor.Y + 1);

                        // We can notify that we processed the TAB key...
                        return true;
                    }
                }

                // Let the application deal with all other keys
                return false;
            }
        }
    }
}
