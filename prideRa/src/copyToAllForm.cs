/*
 * Shows a dialog that lists every row of LayersSetArchForm.allUCs by its label. Copy To All writes
 * the chosen row's layer name into every other row, and its colour and linetype when they are set,
 * then closes with OK. Items are added in allUCs order, so the selected index is also the row's
 * index in allUCs. That alignment is what lets the click handler find the source row.
 */
using System;
using System.Windows.Forms;

namespace prideRa
{
    /// <summary>
    /// Copies one row of the architectural layer set form (its layer name, colour and linetype)
    /// to every other row.
    /// </summary>
    public class copyToAllForm : Form
    {
        public ComboBox cmbBxFrom;
        public Button btnApply;
        public Button btnCancel;

        public copyToAllForm()
        {
            cmbBxFrom = new ComboBox { Name = "cmbBxFrom", Left = 12, Top = 12, Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
            btnApply = new Button { Name = "btnApply", Text = "Copy To All", Left = 116, Top = 44, Width = 75 };
            // Cancel closes the form through its DialogResult alone, with no handler.
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 197, Top = 44, Width = 75, DialogResult = DialogResult.Cancel };
            btnApply.Click += new EventHandler(btnApply_Click);
            Controls.Add(cmbBxFrom);
            Controls.Add(btnApply);
            Controls.Add(btnCancel);
            // Enter runs Copy To All and Esc runs Cancel.
            AcceptButton = btnApply;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(284, 79);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "Copy To All";

            // The items are filled once, when the form is built, so rows added to allUCs
            // afterwards are not listed.
            foreach (layerUC uc in LayersSetArchForm.allUCs) cmbBxFrom.Items.Add(uc.lblContent.Text);
            // The first row is preselected. With no rows the index stays -1, and the click handler
            // then returns without doing anything.
            if (cmbBxFrom.Items.Count > 0) cmbBxFrom.SelectedIndex = 0;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            if (cmbBxFrom.SelectedIndex < 0) return;

            layerUC from = LayersSetArchForm.allUCs[cmbBxFrom.SelectedIndex];
            foreach (layerUC uc in LayersSetArchForm.allUCs)
            {
                // The source row is skipped so that it is not rewritten from itself.
                if (uc == from) continue;
                // Selecting the layer name shows that layer's own colour and linetype; the row's
                // colour and linetype are then set to the copied row's.
                uc.cmbBxLayerName.Text = from.cmbBxLayerName.Text;
                // When the source row has no colour, the target keeps the colour its layer name
                // selection gave it; a missing linetype is handled the same way.
                if (from.clr != null)
                {
                    uc.clr = from.clr;
                    // The colour's method, index and R, G and B values are passed to setColor as
                    // strings.
                    LayersSetArchForm.setColor(uc, from.clr.ColorMethod.ToString(), from.clr.ColorIndex.ToString(),
                        from.clr.ColorValue.R.ToString(), from.clr.ColorValue.G.ToString(), from.clr.ColorValue.B.ToString());
                }
                if (from.ltr != null)
                {
                    uc.ltr = from.ltr;
                    LayersSetArchForm.setLinetype(uc, from.ltr.Name);
                }
            }

            // OK is set only after every row has been updated.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
