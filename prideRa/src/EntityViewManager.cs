/*
 * Shows one AutoCAD entity either live in a WinForms panel or as an off-screen bitmap, both framed
 * in plan view by SetView. An instance binds a graphics device to the panel's window handle and
 * redraws on each Paint until Dispose releases it. Both paths need an active drawing document.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.GraphicsSystem;
using Autodesk.AutoCAD.ApplicationServices;
using System;
using System.Windows.Forms;
using System.Drawing;
using View = Autodesk.AutoCAD.GraphicsSystem.View;
using aGeo = Autodesk.AutoCAD.Geometry;

namespace prideRa
{
    public class EntityViewManager : IDisposable
    {
        private Autodesk.AutoCAD.GraphicsSystem.Device _device;
        private Autodesk.AutoCAD.GraphicsSystem.Model _model;
        private Autodesk.AutoCAD.GraphicsSystem.View _view = new View();
        /// <summary>
        /// Evaluated on every access, so it uses whichever document is active at that moment.
        /// </summary>
        private static Manager GraphicsManager => Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.GraphicsManager;
        private Panel _control;

        public EntityViewManager(Entity ent, Panel control)
        {
            // The device renders into the panel's window and takes its size and background colour.
            _device = GraphicsManager.CreateAutoCADDevice(control.Handle);
            _device.OnSize(control.Size);
            _device.BackgroundColor = control.BackColor;
            _device.Add(_view);

            _model = GraphicsManager.CreateAutoCADModel();
            _view.Add(ent, _model);
            SetView(_view, ent);
            _view.Update();
            _control = control;
            // Stays subscribed until Dispose removes it.
            _control.Paint += control_Paint;
        }

        public static Bitmap GetBitmap(Entity ent, Size size, Color backgroundColor)
        {
            // This bitmap is replaced by the one RenderToImage returns.
            var bitmap = new Bitmap(size.Width, size.Height);

            using (var view = new View())
            {
                using (var device = GraphicsManager.CreateAutoCADOffScreenDevice())
                {
                    using (var model = GraphicsManager.CreateAutoCADModel())
                    {
                        view.Add(ent, model);
                        device.Add(view);
                        // Sizing the device to the requested size sets the rendered image's
                        // dimensions.
                        device.OnSize(size);
                        device.BackgroundColor = backgroundColor;
                        device.DeviceRenderType = RendererType.FullRender;

                        SetView(view, ent);
                        bitmap = view.RenderToImage();

                        // Removes the view from the device before the using blocks dispose model,
                        // device and view.
                        device.EraseAll();
                    }
                }
            }

            return bitmap;
        }

        private static void SetView(View view, Entity ent)
        {

            Extents3d extents = ent.GeometricExtents;

            // Midpoint of the extents, e.g. min (0,0,0) and max (10,4,0) give (5,2,0).
            Point3d entCneter = extents.MinPoint + 0.5 * (extents.MaxPoint - extents.MinPoint);
            // Looking down the Z axis from one unit above, with Y up, gives a plan view.
            Point3d eyePoint = entCneter + aGeo.Vector3d.ZAxis;
            Vector3d upVector = aGeo.Vector3d.YAxis;
            // Adding 1 keeps the field nonzero for an entity that is flat along an axis: a width
            // of 10 gives 11, a width of 0 gives 1.
            double xSize = Math.Abs( extents.MaxPoint.X - extents.MinPoint.X + 1);
            double ySize = Math.Abs(extents.MaxPoint.Y - extents.MinPoint.Y + 1);

            view.SetView(eyePoint, entCneter, upVector, xSize, ySize);
        }

        private void control_Paint(object sender, PaintEventArgs e)
        {
            // Marks the view stale and redraws it each time the panel paints.
            _view.Invalidate();
            _view.Update();
        }

        public void Dispose()
        {
            // Unhooked first so a later Paint cannot touch the view being disposed.
            _control.Paint -= control_Paint;
            _control.Invalidate();
            // Detaches the view from the device before its contents are erased and the three
            // objects disposed.
            _device.Erase(_view);


            _view.EraseAll();

            _model.Dispose();
            _view.Dispose();
            _device.Dispose();
        }
    }
}
