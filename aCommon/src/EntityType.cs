using System;

// AutoCAD usings
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace aCommon
{
    public class EntityType
    {
        /// <summary>
        /// The entityType command: asks for an entity and writes its type to the command line, e.g.
        /// "Entity type: Line (AcDbLine, DXF name LINE)". Esc or Enter ends it quietly.
        /// </summary>
        public static void showEntityTypeMethod()
        {
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            PromptEntityResult per = ed.GetEntity("\nSelect an entity: ");
            if (per.Status != PromptStatus.OK)
                return;

            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                DBObject obj = tr.GetObject(per.ObjectId, OpenMode.ForRead);
                ed.WriteMessage("\nEntity type: {0} ({1}, DXF name {2})\n", obj.GetType().Name, per.ObjectId.ObjectClass.Name, per.ObjectId.ObjectClass.DxfName);
                tr.Commit();
            }
        }
    }
}
