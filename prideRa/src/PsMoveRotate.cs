using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using psAcCommon;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    /// <summary>
    /// Moves a ProjectSymbol (BlockMoveJig, the attributes following it) and then turns it about
    /// its new insertion point (RotateJig). Esc at the move leaves the symbol where it was; Esc at
    /// the rotation keeps the move.
    /// </summary>
    public class PsMoveRotate
    {
        public static void PsMoveRotateMethod()
        {
            SelectionSet acSSet = Selection.ssGetSinglePsInsert("Select ProjectSymbol to move and rotate: ");
            if (acSSet == null) return;

            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = acDoc.Editor;

            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
            {
                BlockReference insRef = (BlockReference)tr.GetObject(acSSet.GetObjectIds()[0], OpenMode.ForWrite);
                Point3d originalPosition = insRef.Position;

                // Each attribute's offset from the insertion point, so the jig keeps it in place
                // relative to the symbol (as optionView's Move does).
                Dictionary<ObjectId, AttInfo> attObjIdsAndPoints = new Dictionary<ObjectId, AttInfo>();
                foreach (ObjectId attObjId in insRef.AttributeCollection)
                {
                    AttributeReference attRef = (AttributeReference)tr.GetObject(attObjId, OpenMode.ForRead);
                    Point3d wcsAttPt = attRef.Justify != AttachmentPoint.BaseLeft ? attRef.AlignmentPoint : attRef.Position;
                    AttInfo attInfo = new AttInfo(attRef.Position, wcsAttPt, attRef.Justify != AttachmentPoint.BaseLeft);
                    attInfo.ecsPt = insRef.Position.Subtract(new Vector3d(wcsAttPt.X, wcsAttPt.Y, wcsAttPt.Z));
                    attObjIdsAndPoints.Add(attRef.ObjectId, attInfo);
                }

                PromptResult prMove = ed.Drag(new BlockMoveJig(tr, insRef, insRef.Position, attObjIdsAndPoints));
                if (prMove.Status != PromptStatus.OK)
                {
                    tr.Abort();
                    return;
                }

                Matrix3d ucs = ed.CurrentUserCoordinateSystem;
                RotateJig rotateJig = new RotateJig(insRef, insRef.Position, insRef.Rotation, ucs);
                PromptResult prRotate = ed.Drag(rotateJig);
                rotateJig.Cleanup();
                rotateJig.GetEntity().Dispose();
                if (prRotate.Status == PromptStatus.OK)
                    insRef.TransformBy(Matrix3d.Rotation(insertPn.rotationAngle - insRef.Rotation, ucs.CoordinateSystem3d.Zaxis, insRef.Position));

                tr.Commit();
            }
        }
    }
}
