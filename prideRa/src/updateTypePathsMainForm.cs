using System;
using System.Windows.Forms;

namespace prideRa
{
    /// <summary>
    /// Lists the paths held in TYPE attributes. A double-click (or Change) asks for a new folder
    /// for the selected path (updateTypePathsIndividualForm); Apply fills oldNewPaths with each
    /// changed path and its new folder and sets UpdateTypePaths.cont.
    /// </summary>
    public class updateTypePathsMainForm : Form
    {
        public ListView lstVwPaths;
        public Button btnChange;
        public Button btnApply;
        public Button btnCancel;
        private string[,] oldNewPaths;

        public updateTypePathsMainForm(string[] paths, string[,] oldNewPaths)
        {
            this.oldNewPaths = oldNewPaths;

            lstVwPaths = new ListView { Name = "lstVwPaths", Left = 12, Top = 12, Width = 560, Height = 200, View = View.Details, FullRowSelect = true, MultiSelect = false };
            lstVwPaths.Columns.Add("Existing Path", 280);
            lstVwPaths.Columns.Add("New Path", 276);
            btnChange = new Button { Name = "btnChange", Text = "Change", Left = 12, Top = 220, Width = 75 };
            btnApply = new Button { Name = "btnApply", Text = "Apply", Left = 416, Top = 220, Width = 75 };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 497, Top = 220, Width = 75, DialogResult = DialogResult.Cancel };
            btnChange.Click += new EventHandler(btnChange_Click);
            lstVwPaths.DoubleClick += new EventHandler(btnChange_Click);
            btnApply.Click += new EventHandler(btnApply_Click);
            Controls.Add(lstVwPaths);
            Controls.Add(btnChange);
            Controls.Add(btnApply);
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(584, 255);
            Text = UpdateTypePaths.title;

            UpdateTypePaths.cont = false;
            for (int i = 0; i < paths.Length; i++)
            {
                if (paths[i] == null) continue;
                ListViewItem item = new ListViewItem(paths[i]);
                item.SubItems.Add("");
                lstVwPaths.Items.Add(item);
            }
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            if (lstVwPaths.SelectedItems.Count == 0) return;

            ListViewItem item = lstVwPaths.SelectedItems[0];
            updateTypePathsIndividualForm.cont = true;
            updateTypePathsIndividualForm.newPath = null;
            using (updateTypePathsIndividualForm form = new updateTypePathsIndividualForm(item.Text, item.SubItems[1].Text))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                // The form closes with Hide; a hidden modal form ends its dialog (Mono needs it said).
                form.VisibleChanged += delegate { if (!form.Visible) form.DialogResult = DialogResult.OK; };
                form.ShowDialog(this);
            }
            if (updateTypePathsIndividualForm.newPath != null) item.SubItems[1].Text = updateTypePathsIndividualForm.newPath;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lstVwPaths.Items.Count && i < oldNewPaths.GetLength(0); i++)
            {
                // A row is filled only when it was given a new path, so unchanged paths match no
                // TYPE value.
                string newPath = lstVwPaths.Items[i].SubItems[1].Text;
                if (!Common.valid.str(newPath)) continue;
                oldNewPaths[i, 0] = lstVwPaths.Items[i].Text;
                oldNewPaths[i, 1] = newPath;
            }
            UpdateTypePaths.cont = true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
