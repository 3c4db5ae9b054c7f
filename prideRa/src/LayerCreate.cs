/*
 * A small dialog that takes a layer name, color and linetype and, on OK, creates that layer or
 * updates it if one with the name already exists. The name box shows a gray prompt until clicked,
 * and Apply stays disabled while the prompt is shown. The clr and ltr fields hold the current
 * choices; the color and linetype buttons update them and Apply reads them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using aCommon;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using layerTools;
using Autodesk.AutoCAD.Geometry;

namespace prideRa
{
    public partial class LayerCreate : System.Windows.Forms.Form
    {
        /// <summary>
        /// Defaults start at color index 1 and the Continuous linetype, and the Load handler shows
        /// these same values on the buttons.
        /// </summary>
        public Autodesk.AutoCAD.Colors.Color clr = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 1);
        public Autodesk.AutoCAD.DatabaseServices.LinetypeTableRecord ltr = Linetypes.getLinetype("Continuous");
        public LayerCreate()
        {
            InitializeComponent();
        }

        private void LayerCreate_Load(object sender, EventArgs e)
        {

            setTextBoxBlank();

            aCommon.aFormControls.setButtonColorText(btnColor, Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 1));
            aCommon.aFormControls.setButtonLinetypeText(btnLinetype, Linetypes.getLinetype("Continuous"));

        } // end LayerCreate_Load

        private void txtBxLayerName_Click(object sender, EventArgs e)
        {
            // Every click clears the box, so the prompt text is never submitted as a name.
            txtBxLayerName.Text = "";
            txtBxLayerName.ForeColor = Control.DefaultForeColor;
        }

        /// <summary>
        /// This handler enables Apply for a valid name and disables it otherwise; setTextBoxBlank
        /// also turns Apply off.
        /// </summary>
        private void txtBxLayerName_TextChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = Common.valid.str(txtBxLayerName.Text);
        }

        private void txtBxLayerName_Leave(object sender, EventArgs e)
        {
            // Only an exactly empty box restores the prompt, so whitespace-only text is left as
            // typed.
            if (txtBxLayerName.Text == "") setTextBoxBlank();
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            clr = aFormControls.colorButton(btnColor, clr);
        }

        private void btnLinetype_Click(object sender, EventArgs e)
        {
            ltr = aFormControls.linetypeButton(btnLinetype, ltr);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnApply_Click(object sender, System.EventArgs e)
        {
            string layerName = txtBxLayerName.Text;
            // This local ltr is the layer record found by name and shadows the linetype field,
            // which is why the create and modify calls pass this.ltr.
            Autodesk.AutoCAD.DatabaseServices.LayerTableRecord ltr = layerTools.Methods.getLayer(layerName);
            if (ltr == null)
            {
                layerTools.Methods.createLayer(layerName, clr, this.ltr, "");
            }
            else
            {
                layerTools.Methods.modifyLayer(layerName, clr, this.ltr, "");
            }
            // Setting DialogResult to OK closes the form when it is shown as a modal dialog.
            DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// Set the layer name text box to its blank prompt state
        /// </summary>
        private void setTextBoxBlank()
        {
            txtBxLayerName.Text = "Enter new layer name";
            txtBxLayerName.ForeColor = System.Drawing.Color.DimGray;
            // Must follow the text assignment: setting the prompt raises TextChanged, which may
            // enable Apply, and this line turns it back off.
            btnApply.Enabled = false;

        } // end setTextBoxBlank

    }
}
