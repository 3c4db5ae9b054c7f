/*
 * A small dialog creates a new subfolder under the directory path held in a tree node's Tag. The
 * text box starts with a gray placeholder read from settings. Clicking or entering the box clears
 * the placeholder, and an empty box on entry gets it back. Each text change re-checks whether
 * Apply is enabled, which requires valid.str to accept the text and the text not to equal the
 * placeholder.
 */
using System;
using System.Windows.Forms;
using Common;
using System.IO;
using System.Drawing;


namespace prideRa {
    public partial class makeTypicalNewGroup : Form {
        /// <summary>
        /// This placeholder is also the one name that is refused as a folder name.
        /// </summary>
        string sNewGroup = Properties.Settings.Default.sNewGroup;

        TreeNode tn = null;

        public makeTypicalNewGroup(TreeNode _tn) {
            tn = _tn;

            InitializeComponent();
            // This check runs after InitializeComponent, so the designer's initial placeholder
            // text leaves the button disabled.
            updateApplyButton();
        }

        private void btnApply_Click(object sender, EventArgs e) {
            // tn.Tag holds the parent directory path. If the folder already exists, no error is
            // raised. A name the folder cannot take is reported and the form stays open.
            if (txtBxNewGroupName.Text != sNewGroup && tn != null) {
                try {
                    DirectoryInfo dirInfo = new DirectoryInfo(tn.Tag.ToString());
                    dirInfo.CreateSubdirectory(txtBxNewGroupName.Text);
                } catch (Exception ex) {
                    MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                    MessageBox.Show(String.Format("The folder could not be created: {0}", ex.Message));
                    return;
                }
                this.Close();
            } else if (txtBxNewGroupName.Text == sNewGroup) {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                MessageBox.Show(String.Format("Folder cannot be: {0}",sNewGroup));
            } else {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                MessageBox.Show("There is an error with the folder selected.");
                this.Close();
            }
        }



        private void txtBxNewGroupName_Click(object sender, EventArgs e) {
            if (txtBxNewGroupName.Text == sNewGroup) {
                txtBxNewGroupName.Text = "";
                txtBxNewGroupName.ForeColor = Color.Black;
            }
            else if (txtBxNewGroupName.Text == "" && !txtBxNewGroupName.Focused) {
                txtBxNewGroupName.Text = sNewGroup;
                txtBxNewGroupName.ForeColor = Color.Gray;
            }
        }

        private void txtBxNewGroupName_Enter(object sender, EventArgs e) {
            if (txtBxNewGroupName.Text == sNewGroup) {
                txtBxNewGroupName.Text = "";
                txtBxNewGroupName.ForeColor = Color.Black;
            } else if (txtBxNewGroupName.Text == "") {
                txtBxNewGroupName.Text = sNewGroup;
                txtBxNewGroupName.ForeColor = Color.Gray;
            }
        }

        private void txtBxNewGroupName_TextChanged(object sender, EventArgs e) {
            updateApplyButton();
        }

        private Boolean shouldApplyBeEnabled() {
            // An empty string can still reach this check. It is rejected here only if valid.str
            // rejects it.
            if (valid.str(txtBxNewGroupName.Text) && txtBxNewGroupName.Text != sNewGroup) return true;
            else return false;
        }

        private void updateApplyButton() {
            btnApply.Enabled = shouldApplyBeEnabled();
        }

    }
}
