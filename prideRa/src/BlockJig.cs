/*
 * Drags a block reference to its insertion point while keeping its attributes placed by their
 * stored block-space positions. Space or Tab steps through a set of offset vectors, so the cursor
 * can grab the block at different points. The constructor moves the block and the vectors into the
 * current UCS, installs a Windows message filter and records itself as the static current jig,
 * which the filter calls back on each key. Run starts the drag, Sampler turns cursor points into
 * positions and Update applies them.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Internal;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    class BlockJig : EntityJig
    {
        /// <summary>
        /// Only gates the debug message Update writes when an attribute has no stored entry.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
    public Point3d newJigPosition;
        /// <summary>
        /// Static because the nested filter holds no reference to a jig, so keys always go to the
        /// most recently constructed jig.
        /// </summary>
        private static BlockJig currentJig;
        private int nodeVertexIndex;
        private Vector3d[] nodeVectors;
        private JigMessageFilter messageFilter;

        private Dictionary<ObjectId, AttInfo> dictAttInfo;
        Transaction acTrans;

        public BlockJig(Transaction _acTrans, BlockReference br, Dictionary<ObjectId, AttInfo> _dictAttInfo, Vector3d[] _nodeVectors) : base(br)
		{
            dictAttInfo = _dictAttInfo;
            acTrans = _acTrans;
            nodeVectors = _nodeVectors;

            newJigPosition = Point3d.Origin;

            Matrix3d ucsMatrix = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem;
            // The UCS matrix is combined with a displacement by its own origin, and both the block
            // and the node vectors are then transformed by this combined matrix.
            ucsMatrix = ucsMatrix.PostMultiplyBy(Matrix3d.Displacement(ucsMatrix.Translation));
            Entity.TransformBy(ucsMatrix);

            nodeVertexIndex = 0;
            if (nodeVectors != null && nodeVectors.Length > 0)
            {
                for (int i = 0; i < nodeVectors.Length; i++)
                {
                    // Vector3d.TransformBy ignores the translation part, so only the UCS rotation
                    // and scale reach the vectors.
                    nodeVectors[i] = nodeVectors[i].TransformBy(ucsMatrix);
                }
            }
            messageFilter = new JigMessageFilter();
            // The filter stays installed until Cleanup removes it.
            System.Windows.Forms.Application.AddMessageFilter(messageFilter);
            currentJig = this;
        }

        public new BlockReference Entity => base.Entity as BlockReference;

        protected override bool Update()
        {
            BlockReference br = Entity;
            Entity.Position = newJigPosition;

            if (br.AttributeCollection.Count > 0)
            {
                foreach (ObjectId id in br.AttributeCollection)
                {
                    // Each attribute is opened for read and upgraded only when it has an entry to
                    // apply.
                    AttributeReference blkAtt = (AttributeReference)acTrans.GetObject(id, OpenMode.ForRead);
                    if (blkAtt != null)
                    {
                        if (dictAttInfo.ContainsKey(blkAtt.ObjectId))
                        {
                            blkAtt.UpgradeOpen();
                            var attInfo = dictAttInfo[blkAtt.ObjectId];
                            // Stored positions are in block space, so BlockTransform carries them
                            // to the new placement; e.g. a stored (1,0,0) on an unrotated,
                            // unscaled block at (10,5,0) lands at (11,5,0).
                            blkAtt.Position = attInfo.Position.TransformBy(br.BlockTransform);
                            if (attInfo.IsAligned) blkAtt.AlignmentPoint = attInfo.Alignment.TransformBy(br.BlockTransform);
                            if (blkAtt.IsMTextAttribute)
                            {
                                // MText attributes need this call to refresh their text after
                                // being moved.
                                blkAtt.UpdateMTextAttribute();
                            }
                        }
                        else if (dev) aCommon.Methods.pln($"Attribute Key Not Found: {blkAtt.ObjectId.ToString()}");
                    }
                }
            }
            return true;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            var opts = new JigPromptPointOptions("\nInsertion point");
            // NullResponseAccepted lets Enter end the prompt without a point.
            opts.UserInputControls = UserInputControls.GovernedByOrthoMode | UserInputControls.NoZeroResponseAccepted | UserInputControls.Accept3dCoordinates | UserInputControls.NullResponseAccepted;
            var per = prompts.AcquirePoint(opts);
            if (per.Status == PromptStatus.Cancel)
            {
                Cleanup();
                return SamplerStatus.Cancel;
            }

            // If there is more than one vertex on the vertex list, 
            // loop through them as the user hits the tab and space keys      
            if (nodeVectors != null && nodeVectors.Length > 0)
            {
                // The current node vector shifts the cursor point; e.g. cursor (5,5,0) with vector
                // (-2,0,0) puts the block at (3,5,0).
                Point3d offsetpt = per.Value.Add(nodeVectors[nodeVertexIndex]);
                // Returning NoChange when the position is unchanged skips a redundant Update and
                // redraw.
                if (newJigPosition == offsetpt) return SamplerStatus.NoChange;

                newJigPosition = offsetpt;
            }
            else
            {
                if (newJigPosition == per.Value) return SamplerStatus.NoChange;

                newJigPosition = per.Value;
            }
            // The raw cursor point, without the node offset, is stored here.
            insertPn.rotationBasePoint = per.Value;
            return SamplerStatus.OK;
        }

        public PromptStatus Run()
        {
            var res = AcApp.DocumentManager.MdiActiveDocument.Editor.Drag(this);

            return res.Status;
        }

        public void MoveOffsetIndex()
        {
            if (nodeVectors != null && nodeVectors.Length > 0)
                nodeVertexIndex = ++nodeVertexIndex % nodeVectors.Count();
        }

        public void Cleanup()
        {
            // Within this class it is called only when the point prompt is cancelled.
            System.Windows.Forms.Application.RemoveMessageFilter(messageFilter);
            AcApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n");
            Utils.PostCommandPrompt();
        }

        class JigMessageFilter : IMessageFilter
        {
            private int WM_KEYDOWN = 0x0100; // Keyboard keydown

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_KEYDOWN)
                {
                    if ((int)m.WParam == (int)Keys.Space || (int)m.WParam == (int)Keys.Tab)
                    {
                        currentJig.MoveOffsetIndex();
                        // Writes the cursor position back to its own current value.
                        Cursor.Position = Cursor.Position;
                        // Returning true removes the keystroke from dispatch, so AutoCAD does not
                        // also act on Space or Tab.
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
