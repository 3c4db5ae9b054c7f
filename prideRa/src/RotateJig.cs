/*
 * Drags a clone of an entity around a fixed point in AutoCAD, rotating it about the Z axis of the
 * given UCS as the user picks an angle. While the jig exists, a message filter on the WinForms
 * loop turns Tab into an orthogonal-mode toggle and records Enter as a request to skip the drag.
 * Callers construct the jig, call DoIt, read GetEntity and GetRotation, and must call Cleanup to
 * remove the filter.
 */
using System;

//Basic

//Security Permission
using System.Security.Permissions;

//AutoCAD Namespaces
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;

using System.Windows.Forms;

namespace prideRa
{
    public class RotateJig : EntityJig
    {
        /// <summary>
        /// Read from the registry once; when true, each sampled angle is echoed to the command
        /// line.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        /// <summary>
        /// Static, so the Tab toggle state is shared by every jig and persists from one jig to the
        /// next.
        /// </summary>
        public static int caseSwitch = 1;
        /// <summary>
        /// Set by the filter when Enter is pressed. It is static, and nothing in this class clears
        /// it, so it stays set for later jigs.
        /// </summary>
        public static bool defaultZeroAngle = false;

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        private class JigMessageFilter : IMessageFilter
        {
            /// <summary>
            /// 256 is the Win32 WM_KEYDOWN message; WParam carries the virtual-key code, 9 for Tab
            /// and 13 for Enter.
            /// </summary>
            int WM_KEYDOWN = 256;
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_KEYDOWN)
                {
                    // Tab
                    if (m.WParam == (IntPtr)9)
                    {
                        Object oObject = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("ORTHOMODE");
                        // The toggle follows caseSwitch, not the current ORTHOMODE: from 1 it
                        // turns ortho on and moves to 2, and from 2 it turns ortho off and returns
                        // to 1. If ortho was already on, the first Tab leaves it on and the second
                        // turns it off.
                        switch (caseSwitch)
                        {
                            case 1:
                                if (Convert.ToInt16(oObject) != 1)
                                    Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("ORTHOMODE", 1);
                                caseSwitch++;
                                break;
                            case 2:
                                if (Convert.ToInt16(oObject) != 0)
                                    Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("ORTHOMODE", 0);
                                caseSwitch = 1;
                                break;
                            default: break;
                        }
                        // The cursor is written back to its current position, and returning true
                        // consumes Tab so AutoCAD never receives it.
                        Cursor.Position = Cursor.Position;
                        return true;
                    }
                    else if (m.WParam == (IntPtr)13)
                    {
                        // Enter is only recorded, not consumed, so AutoCAD still receives it.
                        defaultZeroAngle = true;
                    }
                }
                return false;
            }
        }

        // message filter to pick up on the tab key
        private JigMessageFilter mMsgFilter;

        // stores base angle
        private double m_baseAngle;
        // stores change in angle
        private double m_deltaAngle;

        // stores original rotation point
        private Point3d m_rotationPoint;

        // stores UCS
        private Matrix3d m_ucs;

        /// <summary>
        /// The jig works on a clone, so the entity passed in is not changed. The filter registered
        /// here stays active on the application message loop until Cleanup removes it.
        /// </summary>
        public RotateJig(Entity ent, Point3d rotationPoint, double baseAngle, Matrix3d ucs) : base(ent.Clone() as Entity)
        {
            m_rotationPoint = rotationPoint;
            m_baseAngle = baseAngle;
            m_ucs = ucs;

            // retregister message filter
            mMsgFilter = new JigMessageFilter();
            System.Windows.Forms.Application.AddMessageFilter(mMsgFilter);
        }

        /// <summary>
        /// Asks for an angle measured from the rotation point, and accepts Enter with no input.
        /// insertPn.rotationAngle receives every accepted angle, including one equal to the angle
        /// already applied.
        /// </summary>
        protected override SamplerStatus Sampler(JigPrompts jp)
        {
            JigPromptAngleOptions jppo = new JigPromptAngleOptions("\nAngle of rotation: ");
            jppo.DefaultValue = 0.0;
            jppo.BasePoint = m_rotationPoint;
            jppo.UseBasePoint = true;
            jppo.UserInputControls = UserInputControls.NullResponseAccepted;

            PromptDoubleResult rotRes = jp.AcquireAngle(jppo);
            if (rotRes.Status == PromptStatus.OK)
            {
                if (dev) Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + rotRes.Value);
                insertPn.rotationAngle = rotRes.Value;
                // An angle equal to the one already applied returns NoChange, so Update is not
                // called for it.
                if (m_baseAngle == rotRes.Value)
                {
                    // no rotation
                    return SamplerStatus.NoChange;
                }
                else
                {
                    // change in rotation
                    m_deltaAngle = rotRes.Value;
                    insertPn.rotationAngle = rotRes.Value;
                    return SamplerStatus.OK;
                }
            }
            else
            {
                // error acquiring angle
                return SamplerStatus.Cancel;
            }
        }

        /// <summary>
        /// Rotates by the difference between the newest angle and the angle already applied, then
        /// records the newest angle. For example, starting at 0, samples of 0.5 then 0.8 rotate by
        /// 0.5 and then 0.3 radians, leaving 0.8 applied.
        /// </summary>
        protected override bool Update()
        {
            // apply change in rotation to block
            Matrix3d transformMatrix = Matrix3d.Rotation(
              m_deltaAngle - m_baseAngle,
              m_ucs.CoordinateSystem3d.Zaxis,
              m_rotationPoint);
            Entity.TransformBy(transformMatrix);
            m_baseAngle = m_deltaAngle;
            return true;
        }

        // Calls the drag method that starts the jig
        internal PromptStatus DoIt()
        {
            // Once Enter has been recorded, no drag is run. OK is returned with the entity
            // unrotated, and GetRotation still returns the starting angle.
            if (defaultZeroAngle) return PromptStatus.OK;
            else
            {
                PromptResult pr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.Drag(this);
                return pr.Status;
            }
        }

        public void Cleanup()
        {
            // Must be called once after DoIt; without it, the filter keeps handling Tab and Enter
            // after the jig is done.
            System.Windows.Forms.Application.RemoveMessageFilter(mMsgFilter);
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n");
        }

        public Entity GetEntity()
        {
            return Entity;
        }

        public double GetRotation()
        {
            // The last applied angle, measured in the same terms as the baseAngle passed in.
            return m_baseAngle;
        }
    }
}
