/*
 * Drags a block reference and its attributes to a point picked by the user, redrawing them at each
 * sample. Sampler records the cursor point. WorldDraw then moves the block, places every attribute
 * at the block position minus the offset stored for it in the dictionary, and draws the block. The
 * block and its attributes are opened through the transaction passed in, which has to stay open
 * for the whole drag.
 */
using System.Collections.Generic;

using Autodesk.AutoCAD.Runtime;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace prideRa
{
    internal class BlockMoveJig : DrawJig
    {
        private Transaction acTrans;
        private BlockReference blkRef;
        private Dictionary<ObjectId, AttInfo> dictAttInfo;
        private Point3d currentPosition;
        private Vector2d currentVector;

        public BlockMoveJig(Transaction _acTrans, BlockReference _blkRef, Point3d _basePoint, Dictionary<ObjectId, AttInfo> _dictAttInfo)
        {
            acTrans      = _acTrans;
            blkRef       = _blkRef;
            dictAttInfo  = _dictAttInfo;
            currentPosition = _basePoint;
            currentVector = new Vector2d(0.0, 0.0);
        }

        /// <summary>
        /// Returns Cancel on any non-OK prompt result. Returns NoChange when the point is within
        /// 0.1 of the last one, so small cursor jitter causes no redraw. Otherwise it stores the
        /// move and returns OK.
        /// </summary>
        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptPointOptions jigPmptPtOpts = new JigPromptPointOptions("Select new point: ");
            jigPmptPtOpts.UserInputControls = UserInputControls.Accept3dCoordinates;

            PromptPointResult pmptPtRes = prompts.AcquirePoint(jigPmptPtOpts);

            if (pmptPtRes.Status != PromptStatus.OK)
            { return SamplerStatus.Cancel; }
            else if (pmptPtRes.Value.IsEqualTo(currentPosition, new Tolerance(0.1, 0.1)))
            { return SamplerStatus.NoChange; }

            // currentVector keeps only the X and Y of the step from the previous point, so a move
            // from (0,0,0) to (3,4,2) stores (3,4).
            Vector3d temp = currentPosition.GetVectorTo(pmptPtRes.Value);
            currentVector = new Vector2d(temp.X, temp.Y);
            currentPosition = pmptPtRes.Value;
            return SamplerStatus.OK;
        }

        protected override bool WorldDraw(WorldDraw draw)
        {
            try
            {
                // set block reference position
                blkRef.Position = currentPosition;

                // set locations for all attributes
                if (blkRef.AttributeCollection.Count > 0)
                {
                    foreach (ObjectId attObjId in blkRef.AttributeCollection)
                    {
                        AttributeReference attRef = (AttributeReference)acTrans.GetObject(attObjId, OpenMode.ForRead);

                        if (attRef != null)
                        {
                            if (!attRef.IsWriteEnabled)
                                attRef.UpgradeOpen();

                            // Each attribute needs an entry keyed by its ObjectId; a missing key
                            // throws, and the catch turns that into a false return. The offset is
                            // subtracted, so a block at (10,5,0) with an ecsPt of (2,1,0) puts the
                            // attribute at (8,4,0).
                            AttInfo attInfo = dictAttInfo[attRef.ObjectId];
                            attRef.Position = blkRef.Position.Subtract(new Vector3d(attInfo.ecsPt.X, attInfo.ecsPt.Y, attInfo.ecsPt.Z));

                            // Aligned attributes also get their alignment point moved to the same
                            // spot. AdjustAlignment then recomputes their geometry against the
                            // database.
                            if (attInfo.IsAligned)
                            {
                                attRef.AlignmentPoint = blkRef.Position.Subtract(new Vector3d(attInfo.ecsPt.X, attInfo.ecsPt.Y, attInfo.ecsPt.Z));
                                attRef.AdjustAlignment(attRef.Database);
                            }
                        }
                    }
                }

                // draw block reference
                draw.Geometry.Draw(blkRef);
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }
    }
}
