// Stand-in for the AutoCAD user-interface classes (Autodesk.AutoCAD.Windows, GraphicsSystem), written
// from the plug-ins' calls. The dialogs are small WinForms forms a person or a test can answer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Autodesk.AutoCAD.Windows
{
    public partial class Window : DisposableWrapper, IWin32Window
    {
        /// <summary>
        /// Always IntPtr.Zero in this stub, unlike AutoCAD, where the main window gives its real
        /// window handle.
        /// </summary>
        public IntPtr Handle { get { return IntPtr.Zero; } }
        public Point DeviceIndependentLocation { get; set; } = new Point(0, 0);
        public Size DeviceIndependentSize { get; set; } = new Size(1280, 720);
        public bool Visible { get; set; } = true;
        public string Text { get; set; } = "AutoCAD";
    }

    /// <summary>A one-field dialog: the OK button takes what the text box holds.</summary>
    public partial class InputDialogForm : Form
    {
        public readonly TextBox Value = new TextBox { Name = "Value", Dock = DockStyle.Top };
        public readonly Button Ok = new Button { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        public readonly Button Cancel = new Button { Name = "Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
        public InputDialogForm(string title, string value)
        {
            Text = title; Value.Text = value; Height = 130;
            Controls.Add(Value); Controls.Add(Ok); Controls.Add(Cancel);
            AcceptButton = Ok; CancelButton = Cancel;
        }
    }

    public partial class ColorDialog
    {
        public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
        public bool IncludeByBlockByLayer { get; set; } = true;
        /// <summary>Asks for an AutoCAD colour index, or "r,g,b".</summary>
        public DialogResult ShowDialog()
        {
            // Typed text stands in for AutoCAD's colour picker: text that does not parse throws
            // FormatException, and BYLAYER or BYBLOCK is taken even when IncludeByBlockByLayer is
            // false, which AutoCAD's dialog would not offer.
            using (var f = new InputDialogForm("Select Color", Color.ToString()))
            {
                var r = f.ShowDialog();
                if (r != DialogResult.OK) return r;
                string v = f.Value.Text.Trim();
                if (v.Contains(","))
                {
                    var p = v.Split(',');
                    Color = Colors.Color.FromRgb(byte.Parse(p[0]), byte.Parse(p[1]), byte.Parse(p[2]));
                }
                else if (v.ToUpperInvariant() == "BYLAYER") Color = Colors.Color.FromColorIndex(Colors.ColorMethod.ByLayer, 256);
                else if (v.ToUpperInvariant() == "BYBLOCK") Color = Colors.Color.FromColorIndex(Colors.ColorMethod.ByBlock, 0);
                else Color = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, short.Parse(v));
                return r;
            }
        }
    }

    public partial class LinetypeDialog
    {
        public ObjectId Linetype { get; set; }
        public bool IncludeByBlockByLayer { get; set; } = true;
        /// <summary>Asks for a linetype name of the active drawing.</summary>
        public DialogResult ShowDialog()
        {
            var db = Acap.DocumentManager.MdiActiveDocument.Database;
            using (var f = new InputDialogForm("Select Linetype", "Continuous"))
            {
                var r = f.ShowDialog();
                if (r != DialogResult.OK) return r;
                using (var t = db.TransactionManager.StartOpenCloseTransaction())
                {
                    var lt = (LinetypeTable)t.GetObject(db.LinetypeTableId, OpenMode.ForRead);
                    if (!lt.Has(f.Value.Text.Trim())) return DialogResult.Cancel;
                    Linetype = lt[f.Value.Text.Trim()];
                }
                return r;
            }
        }
    }

    public partial class OpenFileDialog
    {
        [Flags]
        public enum OpenFileDialogFlags { None = 0, DefaultIsFolder = 1, ForceDefaultFolder = 2, DoNotTransferRemoteFiles = 4, NoUrls = 8, SearchPath = 16, AllowFoldersOnly = 32, AllowAnyExtension = 64, AllowMultiple = 128, NoShellExtensions = 256 }
        readonly string title, defaultName;
        public OpenFileDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialogFlags flags)
        {
            // extension, dialogName and flags are ignored here; AutoCAD's dialog uses them for the
            // file filter and for options such as AllowMultiple.
            this.title = title; this.defaultName = defaultName;
        }
        public string Filename { get; private set; }
        /// <summary>Asks for a path.</summary>
        public DialogResult ShowDialog()
        {
            using (var f = new InputDialogForm(title, defaultName))
            {
                var r = f.ShowDialog();
                if (r == DialogResult.OK) Filename = f.Value.Text.Trim();
                return r;
            }
        }
    }

    /// <summary>A palette set: a tool window holding the added controls as tabs.</summary>
    public partial class PaletteSet : Form
    {
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        public PaletteSet(string name, Guid toolId) { Name = name; Text = name; Controls.Add(tabs); }
        public PaletteSet(string name) : this(name, Guid.Empty) { }
        public new string Name { get { return base.Name; } set { base.Name = value; Text = value; } }
        /// <summary>
        /// Returns nothing in this stub, unlike AutoCAD, where Add returns the new Palette.
        /// </summary>
        public void Add(string name, Control control)
        {
            var page = new TabPage(name);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            tabs.TabPages.Add(page);
        }
        public int Count { get { return tabs.TabPages.Count; } }
    }
}

namespace Autodesk.AutoCAD.GraphicsSystem
{
    public enum RendererType { Default = 0, Software = 1, Hardware = 2, FullRender = 3, SelectionRender = 4 }
    public partial class Manager { }
    public partial class View : Runtime.DisposableWrapper { }
    public partial class Device : Runtime.DisposableWrapper { }
    public partial class Model : Runtime.DisposableWrapper { }
}
