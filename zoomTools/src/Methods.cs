using System;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsSystem;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;


namespace zoomTools
{
    public class Methods
    {
        public static void ZoomToObject(ObjectId idToSelect, Document DocumentToZoom, double scaleFactor)
        {
            using (Transaction tr = idToSelect
                .Database
                .TransactionManager
                .StartTransaction())
            {
                // Get the object to select from its id
                Entity entityToSelect = (Entity)idToSelect
                    .GetObject(OpenMode.ForRead);

                // Get the current viewport number
                short currentViewPortNumber = Convert
                    .ToInt16(Autodesk.AutoCAD.ApplicationServices.Core.Application
                    .GetSystemVariable("CVPORT"));

                using (Manager gsManager = DocumentToZoom.GraphicsManager)
                {
                    // Fit the viewport's view to the object, then zoom by the scale factor
                    using (View view = gsManager.GetGsView(currentViewPortNumber, true))
                    {
                        Extents3d ext = entityToSelect.GeometricExtents;
                        view.ZoomExtents(ext.MinPoint, ext.MaxPoint);
                        view.Zoom(scaleFactor);
                        gsManager.SetViewportFromView(currentViewPortNumber, view, true, true, false);
                    }
                }
                // Need to commit the transaction
                // otherwise it will be aborted
                tr.Commit();
            }
        }

        /// <summary>
        /// Fits the view stored in a viewport table record to the database extents, keeping the
        /// record's width-to-height ratio.
        /// </summary>
        public static void SetViewportToExtents(Database db, ViewportTableRecord viewportTableRec)
        {
            // Recomputes Extmin and Extmax first so the fit does not use stale extents.
            db.UpdateExt(true);
            // A zero Height would make the aspect infinite or undefined.
            double aspect = viewportTableRec.Width / viewportTableRec.Height;
            // Builds the view-to-world transform from direction, target and twist, then inverts it
            // so the world extents land in view coordinates.
            Matrix3d matrix = Matrix3d.PlaneToWorld(viewportTableRec.ViewDirection);
            matrix = Matrix3d.Displacement(viewportTableRec.Target - Point3d.Origin) * matrix;
            matrix = Matrix3d.Rotation(-viewportTableRec.ViewTwist, viewportTableRec.ViewDirection, viewportTableRec.Target) * matrix;
            matrix = matrix.Inverse();
            Extents3d extents = new Extents3d(db.Extmin, db.Extmax);
            extents.TransformBy(matrix);
            // Width and height are measured in the view plane, so a twisted or tilted view gets
            // its own on-screen size.
            double width = extents.MaxPoint.X - extents.MinPoint.X;
            double height = extents.MaxPoint.Y - extents.MinPoint.Y;
            Point2d center = new Point2d((extents.MaxPoint.X + extents.MinPoint.X) * 0.5, (extents.MaxPoint.Y + extents.MinPoint.Y) * 0.5);
            // Grows the height only when the drawing is wider than the view's shape. For example,
            // with aspect 2 and extents 100 by 30, the height becomes 50 and the width 100.
            if (width > height * aspect)
                height = width / aspect;
            viewportTableRec.Height = height;
            // The width is derived from the height so the record's aspect stays unchanged.
            viewportTableRec.Width = height * aspect;
            viewportTableRec.CenterPoint = center;
        }
        // for when in "model space"
        // zooms the active tiled viewport to the drawing extents
        public static void ModelZoomExtents()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Writes the on-screen tiled viewports into the table so the record read next is
                // current.
                ed.UpdateTiledViewportsInDatabase();
                ViewportTableRecord vptr = tr.GetObject(ed.ActiveViewportId, OpenMode.ForWrite) as ViewportTableRecord;
                if (vptr == null)
                    return;
                SetViewportToExtents(db, vptr);
                // Pushes the edited record back to the screen before commit; without this the
                // display would not change.
                ed.UpdateTiledViewportsFromDatabase();
                tr.Commit();
            }
        }
        
        // unlike the model one above, this has you select a viewport
        // and then zooms it to the extents
        [CommandMethod("PaperZoomExtents")]
        public static void PaperZoomExtents()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptEntityOptions selEntity = new PromptEntityOptions("\nSelect a viewport: ");
            selEntity.SetRejectMessage("\nMust be a viewport...");
            selEntity.AddAllowedClass(typeof(Viewport), true);
            PromptEntityResult result = ed.GetEntity(selEntity);

            // Cancel or any failed pick leaves the drawing untouched.
            if ((result.Status) != PromptStatus.OK)
                return;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Viewport vp = tr.GetObject(result.ObjectId, OpenMode.ForWrite) as Viewport;
                // Update db.extents for the current space - modelspace or paperspace
                // * If this is not done the initial Viewport will not 'zoom extents'
                db.UpdateExt(true);

                // Calculate the ratio between the height and width in the current viewport
                double aspect = vp.Width / vp.Height;

                // Get the current view matrix and derive an inverted matrix
                Matrix3d matrix = Matrix3d.PlaneToWorld(vp.ViewDirection);
                // Same view-space transform as SetViewportToExtents, but built from the Viewport
                // entity's own view properties.
                matrix = Matrix3d.Displacement(vp.ViewTarget - Point3d.Origin) * matrix;
                matrix = Matrix3d.Rotation(-vp.TwistAngle, vp.ViewDirection, vp.ViewTarget) * matrix;
                matrix = matrix.Inverse();

                // Set the extents of the current space
                Extents3d extents = new Extents3d(db.Extmin, db.Extmax);

                // Create an extents that fits the current view
                extents.TransformBy(matrix);

                // Calculate the new width and height of the current view
                double width = extents.MaxPoint.X - extents.MinPoint.X;
                // Only the view height is set below; the viewport keeps its paper size, so the
                // visible width follows from its aspect.
                double height = extents.MaxPoint.Y - extents.MinPoint.Y;
                Point2d center = new Point2d((extents.MaxPoint.X + extents.MinPoint.X) * 0.5, (extents.MaxPoint.Y + extents.MinPoint.Y) * 0.5);

                // Check to see if the new width fits in current window, and if not, then adjust to fit view
                if (width > (height * aspect))
                    height = width / aspect;

                // Adjust the viewport's view
                vp.ViewHeight = height;
                vp.ViewCenter = center;

                // Finally, commit the changes and dispose of the transaction
                tr.Commit();
            }
        } // close method

    } // end class
} // end namespace
