using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    /// <summary>
    /// Finds the other line of a wall through the partner handle kept in the wall line's xdata
    /// and highlights both lines.
    /// </summary>
    public class otherWall
    {
        /// <summary>
        /// Lets the user pick a wall line, then highlights it and its other wall line.
        /// </summary>
        public static void highlightOtherWall()
        {
            ObjectId id = Methods.getWallLine();

            if (!id.IsNull) highlightOtherWall(id);
        }

        /// <summary>
        /// Highlights the wall line given and its other wall line. When the other line cannot be
        /// found the user is asked to pick it (errorOtherWallNotFound).
        /// </summary>
        public static void highlightOtherWall(ObjectId wallLineId)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            ObjectId otherWallLineId = Methods.getOtherWallLineObjectId(wallLineId);

            if (otherWallLineId.IsNull || otherWallLineId.IsErased)
            {
                Methods.errorOtherWallNotFound(wallLineId);
                return;
            }

            using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
            {
                ((Entity)acTrans.GetObject(wallLineId, OpenMode.ForRead)).Highlight();
                ((Entity)acTrans.GetObject(otherWallLineId, OpenMode.ForRead)).Highlight();

                aCommon.Methods.pln(string.Format("Wall lines {0} and {1} are highlighted.", wallLineId.Handle, otherWallLineId.Handle));

                acTrans.Commit();
            }
        }
    }
}
