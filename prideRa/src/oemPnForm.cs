using System;
using System.Windows.Forms;

namespace prideRa
{
    /// <summary>
    /// Asks for a part number of the active enterprise. OK looks it up (Methods.runPartNumber),
    /// which sets insertPn's part number, catalog code and cross-reference values; the form closes
    /// once they are set. The combo box keeps the last 10 part numbers.
    /// </summary>
    public class oemPnForm : Form
    {
        public ComboBox cmboxPartNumber;
        public Button btnOK;
        public Button btnCancel;

        public oemPnForm()
        {
            cmboxPartNumber = new ComboBox { Name = "cmboxPartNumber", Left = 12, Top = 12, Width = 260 };
            btnOK = new Button { Name = "btnOK", Text = "OK", Left = 116, Top = 44, Width = 75 };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 197, Top = 44, Width = 75, DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            Controls.Add(cmboxPartNumber);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(284, 79);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Load += new EventHandler(oemPnForm_Load);
        }

        private void oemPnForm_Load(object sender, EventArgs e)
        {
            Methods.loadPartNumbers(cmboxPartNumber);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Methods.runPartNumber(cmboxPartNumber);

            if (Common.valid.str(insertPn.fPartNum) && Common.valid.str(insertPn.fCatalogCode))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
