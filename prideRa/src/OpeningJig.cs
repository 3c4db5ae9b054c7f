/*
 * Places an opening block along a wall during an interactive drag. The constructor stores the wall
 * geometry, brings the block and the corner vectors into the current UCS, and installs a message
 * filter and a point monitor. Each sample from Sampler shifts the cursor point by the chosen
 * corner offset, and Update then snaps it onto the selected or the other wall line. Tab or the
 * Corner keyword moves the corner index, and Space or the Swing keyword cycles doorCounter, after
 * which Update shows the matching swing polyline. Cleanup must be called once the drag has ended.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System.Windows.Forms;
using System.Linq;
using aCommon;

namespace prideRa {
    class OpeningJig : EntityJig {

        /// <summary>
        /// The cursor point after the corner offset from Sampler. Update projects it onto a wall
        /// line. It starts at the origin.
        /// </summary>
        public Point3d newJigPosition;

        /// <summary>
        /// The most recently constructed jig. The nested message filter and Update reach the
        /// instance through this field, so only one jig should be active at a time.
        /// </summary>
        private static OpeningJig currentJig;
        /// <summary>
        /// The leading newline puts the prompt on a fresh command-line row.
        /// </summary>
        private String insertionPointKeyword = "\nInsertion point";
        // Keyword names take only letters; the prompt shows the key hints.
        private String swingKeyword = "Swing";
        private String cornerKeyword = "Corner";

        /// <summary>
        /// The document whose transaction manager shows or hides the swing polylines.
        /// </summary>
        private Document acActiveDoc;
        private Editor acActiveDocEd;

        /// <summary>
        /// Angles are in radians and are compared against the constants in Methods. wallWidth is
        /// used as the offset across the wall, and openingWidth as the offset along the block's
        /// rotation.
        /// </summary>
        private double openingWidth, wallWidth, angleBtwWalls;
        private Line selectedWallLine, otherWallLine;

        /// <summary>
        /// These vectors are transformed in place by the constructor, so the caller's array is
        /// rotated into the UCS as well.
        /// </summary>
        private Vector3d[] cornerVectors;
        /// <summary>
        /// This field is static so that JigMessageFilter can read it without an instance.
        /// </summary>
        private static Boolean allowSwingChange;

        /// <summary>
        /// Only values 0 to 3 are tested. The constructor starts it at 0 or 2, and MoveOffsetIndex
        /// adds 2 to it, so with four vectors it switches between 0 and 2.
        /// </summary>
        private int cornerVectorsIndex;
        /// <summary>
        /// Selects which swing is visible: 0 shows LL, 1 shows LR, 2 shows UR and 3 shows UL.
        /// </summary>
        private int doorCounter;
        /// <summary>
        /// Set by a swing request and cleared by Update once the visibility is refreshed. While it
        /// is set, Sampler leaves newJigPosition unchanged.
        /// </summary>
        private Boolean updateDoorSwing;
        private JigMessageFilter messageFilter;


        public OpeningJig(Document _acActiveDoc, BlockReference br, double _openingWidth, double _wallWidth, double _angleBtwWalls
            , Line _selectedWallLine, Line _otherWallLine, Vector3d[] _cornerVectors, Boolean _allowSwingChange) : base(br) {
            acActiveDoc = _acActiveDoc;
            openingWidth = _openingWidth;
            wallWidth = _wallWidth;
            angleBtwWalls = _angleBtwWalls;
            selectedWallLine = _selectedWallLine;
            otherWallLine = _otherWallLine;
            cornerVectors = _cornerVectors;
            allowSwingChange = _allowSwingChange;

            acActiveDocEd = acActiveDoc.Editor;
            newJigPosition = Point3d.Origin;

            //For Simulating the movement of the block based on the atual UCS
            var TargetToWCS = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem;
            // The combined matrix first shifts by the UCS origin and then applies the UCS matrix.
            // The corner vectors use it too, but a vector ignores translation, so they only take
            // the rotation.
            TargetToWCS = TargetToWCS.PostMultiplyBy(Matrix3d.Displacement(TargetToWCS.Translation));
            br.TransformBy(TargetToWCS);

            //Determine Location of cornerVectorsIndex(0 and 1 are left side, 2 and 3 are right side) and transform cornerVectors to work with UCS
            if (angleBtwWalls > Methods.rad180) cornerVectorsIndex = 2;
            else cornerVectorsIndex = 0;
            for (int i = 0; i < cornerVectors.Length; i++)
                cornerVectors[i] = cornerVectors[i].TransformBy(TargetToWCS);

            // The filter catches Tab and Space before AutoCAD sees them, so the keys work without
            // typing a keyword.
            messageFilter = new JigMessageFilter();
            System.Windows.Forms.Application.AddMessageFilter(messageFilter);

            currentJig = this;
            doorCounter = 0;
            // Runs the swing refresh at once, so only the LL swing (counter 0) is visible when the
            // drag starts.
            if (allowSwingChange)
                doorEntityHideUnhide();

            aCommon.SysVarsSet.setOrthoModeOff();
            acActiveDocEd.PointMonitor += new PointMonitorEventHandler(ed_PointMonitor);
            acActiveDocEd.TurnForcedPickOn();
        }
        public BlockReference Entity { get { return base.Entity as BlockReference; } }

        protected override bool Update() {
            Point3d updatedJigPoint;
            // The branches pick which wall line the block snaps to and whether it is moved by
            // wallWidth. Each lookup extends the line, so points beyond the line's ends still
            // project onto it. The choice depends on whether the selected wall points into the
            // right half-plane, on whether the corner is convex, and on the side of the index.
            if (selectedWallLine.Angle < Methods.rad090 || selectedWallLine.Angle >= Methods.rad270) {
                if (angleBtwWalls < Methods.rad180) {
                    if (cornerVectorsIndex == 0 || cornerVectorsIndex == 1)
                        Entity.Position = selectedWallLine.GetClosestPointTo(newJigPosition, true);
                    else {
                        updatedJigPoint = otherWallLine.GetClosestPointTo(newJigPosition, true);
                        updatedJigPoint = updatedJigPoint.Polar(angleBtwWalls + Methods.rad180, wallWidth);
                        Entity.Position = updatedJigPoint;
                    }
                } else {//angleBtwWalls > 180 degrees
                    if (cornerVectorsIndex == 0 || cornerVectorsIndex == 1) {
                        updatedJigPoint = selectedWallLine.GetClosestPointTo(newJigPosition, true);
                        updatedJigPoint = updatedJigPoint.Polar(angleBtwWalls, wallWidth);
                        Entity.Position = updatedJigPoint;
                    } else
                        Entity.Position = otherWallLine.GetClosestPointTo(newJigPosition, true);

                }

            } else {//selectedWallLine.Angle >= 90 and < 270 degrees
                if (angleBtwWalls < Methods.rad180) {
                    if (cornerVectorsIndex == 0 || cornerVectorsIndex == 1) {
                        updatedJigPoint = selectedWallLine.GetClosestPointTo(newJigPosition, true);
                        updatedJigPoint = updatedJigPoint.Polar(angleBtwWalls, wallWidth);
                        Entity.Position = updatedJigPoint;
                    } else
                        Entity.Position = otherWallLine.GetClosestPointTo(newJigPosition, true);

                } else {//angleBtwWalls > 180 degrees
                    if (cornerVectorsIndex == 0 || cornerVectorsIndex == 1)
                        Entity.Position = selectedWallLine.GetClosestPointTo(newJigPosition, true);
                    else {
                        updatedJigPoint = otherWallLine.GetClosestPointTo(newJigPosition, true);
                        updatedJigPoint = updatedJigPoint.Polar(angleBtwWalls + Methods.rad180, wallWidth);
                        Entity.Position = updatedJigPoint;
                    }
                }
            }
            // The swing is refreshed here rather than in Sampler, so the change is drawn with the
            // current block.
            if (allowSwingChange && updateDoorSwing) {
                currentJig.doorEntityHideUnhide();
                updateDoorSwing = false;
            }
            return true;
        }
        
        protected override SamplerStatus Sampler(JigPrompts prompts) {
            JigPromptPointOptions ppo = new JigPromptPointOptions(insertionPointKeyword);
            // With NoZeroResponseAccepted, a zero-length drag is refused.
            ppo.UserInputControls = UserInputControls.GovernedByOrthoMode | UserInputControls.NullResponseAccepted |
                                    UserInputControls.NoZeroResponseAccepted | UserInputControls.Accept3dCoordinates |
                                    UserInputControls.GovernedByUCSDetect;
            ppo.AppendKeywordsToMessage = true;
            if (allowSwingChange)
                ppo.Keywords.Add(swingKeyword, swingKeyword, "Swing (Spacebar)");
            ppo.Keywords.Add(cornerKeyword, cornerKeyword, "Change corner (Tab key)");

            PromptPointResult ppr = prompts.AcquirePoint(ppo);

            if (ppr.Status == PromptStatus.Cancel) {
                return SamplerStatus.Cancel;
            }

            // A keyword triggers the same actions as the Space and Tab keys.
            if (ppr.Status == PromptStatus.Keyword) {
                if (ppr.StringResult.Equals(swingKeyword))
                    iterateDoorSwing();
                else if (ppr.StringResult.Equals(cornerKeyword))
                    currentJig.MoveOffsetIndex();
            }

            // If a swing change is pending, the position is kept and OK is returned, so Update
            // runs and redraws the swing without moving the block.
            if (!updateDoorSwing) {
                Point3d offsetPoint = new Point3d();
                // The offset starts at the origin. Index 0 keeps it at zero. Index 1 moves it
                // openingWidth back along the rotation. Index 3 moves it wallWidth across the
                // wall. Index 2 applies both moves, which sets the cursor to the opposite corner
                // of the opening.
                if (cornerVectorsIndex == 1 || cornerVectorsIndex == 2)
                    offsetPoint = offsetPoint.Polar(Entity.Rotation, -openingWidth);

                if (cornerVectorsIndex == 2 || cornerVectorsIndex == 3)
                    offsetPoint = offsetPoint.Polar(Entity.Rotation + Methods.rad090, wallWidth);

                Vector3d cornerOffset = offsetPoint.GetAsVector();
                offsetPoint = ppr.Value.Add(cornerOffset);

                // Returning NoChange when the point is the same avoids a redraw.
                if (newJigPosition == offsetPoint)
                    return SamplerStatus.NoChange;

                newJigPosition = offsetPoint;
            }
            return SamplerStatus.OK;
        }
        static void ed_PointMonitor(object sender, PointMonitorEventArgs e) {
            FullSubentityPath[] fsp = e.Context.GetPickedEntities();
            ObjectSnapMasks osm = e.Context.ObjectSnapMask;

            if (osm > 0 && osm != ObjectSnapMasks.End) {

            }
        }
        public PromptStatus Run() {
            PromptResult result = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.Drag(this);
            return result.Status;
        }
        public void MoveOffsetIndex() {
            // For example, with four vectors: 0 gives 2, and 2 gives 4 % 4 = 0.
            cornerVectorsIndex = (cornerVectorsIndex + 2) % cornerVectors.Count();
        }

        public void iterateDoorCounter() {
            // The counter cycles 0, 1, 2, 3 and then back to 0, so the visible swing goes LL, LR,
            // UR, UL.
            doorCounter = (doorCounter += 1) % 4;
        }

        public void iterateDoorSwing() {
            iterateDoorCounter();
            updateDoorSwing = true;
        }

        private class JigMessageFilter : IMessageFilter {
            private int WM_KEYDOWN = 0x100;
            private int VK_TAB = 0x09;
            private int VK_SPACE = 32;

            public bool PreFilterMessage(ref Message m) {
                // Returning true swallows the key, so Tab and Space never reach the command line
                // while the filter is installed. Space is swallowed even when swing change is off.
                if (m.Msg == WM_KEYDOWN) {
                    if (m.WParam == (IntPtr)VK_TAB) {
                        OpeningJig.currentJig.MoveOffsetIndex();
                        // Setting the cursor to its own position makes the drag see movement, so
                        // it samples again and shows the change without a mouse move.
                        Cursor.Position = Cursor.Position;
                        return true;
                    } else if (m.WParam == (IntPtr)VK_SPACE) {
                        if (OpeningJig.allowSwingChange) {
                            OpeningJig.currentJig.iterateDoorSwing();
                            Cursor.Position = Cursor.Position;
                        }
                        return true;
                    } else return false;
                } else return false;
            }
        }

        public void Cleanup() {
            // This must run after Run ends. Otherwise the filter stays registered and keeps
            // swallowing Tab and Space through the static currentJig.
            System.Windows.Forms.Application.RemoveMessageFilter(messageFilter);
        }

        /// <summary>
        /// This edits the block definition, not only this reference, so every reference to the same
        /// block shares the visibility change. Entities without a swing string are left alone. The
        /// commit keeps the changes.
        /// </summary>
        private void doorEntityHideUnhide() {
            using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction()) {
                BlockReference br = this.Entity;
                BlockTableRecord btr = (BlockTableRecord)acTrans.GetObject(br.BlockTableRecord, OpenMode.ForRead);

                foreach (ObjectId id in btr) {
                    string swing = getDoorSwing(id);
                    if (swing != null) {
                        if (swing == DoorClass.xDataDoorUL) {
                            if (currentJig.doorCounter == 3)
                                setDoorSwingVisibility(acTrans, id, true);
                            else setDoorSwingVisibility(acTrans, id, false);
                        } else if (swing == DoorClass.xDataDoorUR) {
                            if (currentJig.doorCounter == 2)
                                setDoorSwingVisibility(acTrans, id, true);
                            else setDoorSwingVisibility(acTrans, id, false);
                        } else if (swing == DoorClass.xDataDoorLL) {
                            if (currentJig.doorCounter == 0)
                                setDoorSwingVisibility(acTrans, id, true);
                            else setDoorSwingVisibility(acTrans, id, false);
                        } else if (swing == DoorClass.xDataDoorLR) {
                            if (currentJig.doorCounter == 1)
                                setDoorSwingVisibility(acTrans, id, true);
                            else setDoorSwingVisibility(acTrans, id, false);
                        }
                    }
                }
                acTrans.Commit();
            }
        }

        public static string getDoorSwing(ObjectId id) {
            // Returns the first ASCII string in the entity's XData under the program's application
            // name. It returns null when there is no XData or no string.
            ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDrawDoorsSoftwareName);
            if (rb != null) {
                foreach (TypedValue tv in rb) {
                    if (tv.TypeCode == (int)DxfCode.ExtendedDataAsciiString)
                        return tv.Value.ToString();
                }
            }
            return null;
        }

        public static void setDoorSwingVisibility(Transaction acTrans, ObjectId id, Boolean visible) {
            // Any entity tagged with a swing must be a Polyline2d, or this cast throws. The object
            // is opened for write only when its visibility actually changes.
            Polyline2d doorSwing = (Polyline2d)acTrans.GetObject(id, OpenMode.ForRead);
            if (doorSwing.Visible != visible) {
                doorSwing.UpgradeOpen();
                doorSwing.Highlight();
                doorSwing.Visible = visible;
            }
        }
    }
}
