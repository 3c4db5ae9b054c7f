// Stand-in for the AutoCAD API, written from the plug-ins' calls: graphics devices, models and
// views (state only: nothing is drawn; an image rendered is a blank bitmap of the device's size
// in its background colour).
using System;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.GraphicsSystem
{
    public partial class Manager
    {
        /// <summary>
        /// The window handle is ignored, so the device is tied to no window, unlike AutoCAD, whose
        /// device draws into the window it is given.
        /// </summary>
        public Device CreateAutoCADDevice(IntPtr windowHandle) { return new Device(); }
        public Device CreateAutoCADOffScreenDevice() { return new Device(); }
        public Model CreateAutoCADModel() { return new Model(); }
    }

    public partial class Device
    {
        internal readonly List<View> views = new List<View>();
        internal Size size = new Size(1, 1);
        public Color BackgroundColor { get; set; } = Color.Black;
        public RendererType DeviceRenderType { get; set; }
        public void OnSize(Size size) { this.size = size; }
        public bool Add(View view) { views.Add(view); view.device = this; return true; }
        public bool Erase(View view) { view.device = null; return views.Remove(view); }
        public void EraseAll() { foreach (var v in views) v.device = null; views.Clear(); }
    }

    public partial class View
    {
        internal Device device;
        internal readonly List<object> drawables = new List<object>();
        public View() { }
        public Point3d Position { get; private set; }
        public Point3d Target { get; private set; }
        public Vector3d UpVector { get; private set; } = Vector3d.YAxis;
        public double FieldWidth { get; private set; }
        public double FieldHeight { get; private set; }
        public bool Add(Drawable drawable, Model model) { drawables.Add(drawable); return true; }
        public bool Add(DatabaseServices.Entity entity, Model model) { drawables.Add(entity); return true; }
        public void EraseAll() { drawables.Clear(); }
        public void SetView(Point3d position, Point3d target, Vector3d upVector, double fieldWidth, double fieldHeight)
        {
            Position = position; Target = target; UpVector = upVector; FieldWidth = fieldWidth; FieldHeight = fieldHeight;
        }
        public void Invalidate() { }
        public void Update() { }
        public Bitmap RenderToImage()
        {
            var s = device == null ? new Size(1, 1) : device.size;
            var b = new Bitmap(Math.Max(1, s.Width), Math.Max(1, s.Height));
            using (var g = Graphics.FromImage(b)) g.Clear(device == null ? Color.Black : device.BackgroundColor);
            return b;
        }
    }
}
