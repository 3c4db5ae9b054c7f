// Stand-in for the AutoCAD API, written from the plug-ins' calls: a block's preview icon, which the
// BLOCKICON command makes (the host's built-in) and the code reads back.
using System.Drawing;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class BlockTableRecord
    {
        internal Bitmap previewIcon;
        public bool HasPreviewIcon { get { return previewIcon != null; } }
        public Bitmap PreviewIcon { get { return previewIcon; } set { AssertWriteEnabled(); previewIcon = value; } }
    }
}
