/*
 * Dialog that asks whether a layer keeps the standard linetype or the drawing's linetype, with the
 * answer passed back through public static flags. The constructor stores the layer name and both
 * linetype records in static fields. It builds the controls only when both records exist and their
 * names differ. On load, the title and buttons show the names and the labels and check box are
 * re-centred. Each button sets its own flag and closes the dialog.
 */
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace prideRa
{
    public partial class chooseLayerLinetype : Form
    {
        static string layerName;
        static LinetypeTableRecord standardLayerLinetype;
        static LinetypeTableRecord drawingLayerLinetype;
        public static bool applyStandardLinetype = false;
        public static bool applyDrawingLinetype = false;
        public static bool applyLinetypeResolutionToAll = false;

        public chooseLayerLinetype(string _layerName, LinetypeTableRecord _standardLayerLinetype, LinetypeTableRecord _drawingLayerLinetype)
        {
            layerName = _layerName;
            standardLayerLinetype = _standardLayerLinetype;
            drawingLayerLinetype = _drawingLayerLinetype;

            // Only the two choice flags are cleared for each new dialog.
            // applyLinetypeResolutionToAll keeps its last value across instances until the check
            // box changes it.
            applyStandardLinetype = false;
            applyDrawingLinetype = false;

            if(standardLayerLinetype != null && drawingLayerLinetype != null && standardLayerLinetype.Name != drawingLayerLinetype.Name)
            // if layer doesn't exist or linetypes match, no more processing needs to be done; skip method
            { InitializeComponent(); }
        }

        private void chooseLayerLinetype_Load(object sender, System.EventArgs e)
        {
            Text = string.Format("Choose Layer {0} Linetype", layerName.ToUpper());
            btnStandard.Text = string.Format("Linetype: {0}", standardLayerLinetype.Name);
            btnDrawing .Text = string.Format("Linetype: {0}", drawingLayerLinetype .Name);

            // Centres each label over its button using integer halves. With btnStandard at X 12
            // and width 137 and a label 93 wide, this gives 12 + 68 - 46 = 34.
            lblStandardLayer.Location = new System.Drawing.Point(btnStandard.Location.X + btnStandard.Width / 2 - lblStandardLayer.Width / 2, lblStandardLayer.Location.Y);
            lblDrawingLayer .Location = new System.Drawing.Point(btnDrawing .Location.X + btnDrawing .Width / 2 - lblDrawingLayer .Width / 2, lblDrawingLayer .Location.Y);
            chkBxApplyToAll .Location = new System.Drawing.Point(Width / 2 - chkBxApplyToAll.Width / 2, chkBxApplyToAll.Location.Y);
        }

        private void btnStandard_Click(object sender, System.EventArgs e)
        {
            applyStandardLinetype = true;
            // Setting DialogResult to OK closes the modal dialog with the standard choice
            // recorded.
            DialogResult = DialogResult.OK;
        }

        private void chkBxApplyToAll_CheckedChanged(object sender, System.EventArgs e)
        {
            applyLinetypeResolutionToAll = chkBxApplyToAll.Checked;
        }

        /// <summary>
        /// This is the handler the check box's event is wired to. It copies the box state into the
        /// shared static flag.
        /// </summary>
        private void chkBxApplyToAll_CheckedChanged_1(object sender, System.EventArgs e)
        {
            applyLinetypeResolutionToAll = chkBxApplyToAll.Checked;
        }

        private void btnDrawing_Click(object sender, System.EventArgs e)
        {
            // btnDrawing is also the form's CancelButton, so Escape triggers this click and picks
            // the drawing linetype (the caller keeps it on any result but OK).
            applyDrawingLinetype = true;
            DialogResult = DialogResult.Cancel;
        }
    }
}
