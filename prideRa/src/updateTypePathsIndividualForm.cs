/*
 * Form that shows an existing path and lets the user type or browse for a new folder, passing the
 * answer back through static fields. The OK button is enabled only while the new path names an
 * existing directory. That check runs on construction and after each browse.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using prideRa;

namespace prideRa
{
    public partial class updateTypePathsIndividualForm : Form
    {
        public static bool cont = true;
        public static string newPath;

        /// <summary>
        /// The newPath parameter shadows the static field, so the constructor only fills the text
        /// box. The static newPath is changed only by the OK and Cancel handlers.
        /// </summary>
        public updateTypePathsIndividualForm(string existingPath, string newPath)
        {
            InitializeComponent();

            txtBxExistingPath.Text = existingPath;
            txtBxNewPath.Text = newPath;

            if (areValuesValid())   { acceptEnable(); }
            else                    { acceptDisable(); }
        }

        private void btnNewPathBrowse_Click(object sender, System.EventArgs e)
        {
            // Starts the folder browser at the typed path when that directory exists.
            if (Common.valid.str(txtBxNewPath.Text) && Directory.Exists(txtBxNewPath.Text))
            { fldrBrwsrNewPath.SelectedPath = txtBxNewPath.Text; }

            DialogResult res = fldrBrwsrNewPath.ShowDialog(this);

            if (res == DialogResult.OK)
            {
                string selPath = fldrBrwsrNewPath.SelectedPath;
                if (Common.valid.str(selPath))
                { txtBxNewPath.Text = selPath; }
            }

            if (areValuesValid())   { acceptEnable(); }
            else                    { acceptDisable(); }
        }

        /// <summary>
        /// Cancel and OK both clear cont and hide the form instead of closing it. They differ only
        /// in newPath: null on Cancel and the typed text on OK.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            newPath = null;
            cont = false;
            Hide();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            newPath = txtBxNewPath.Text;
            cont = false;
            Hide();
        }

        private void acceptDisable()
        {
            btnOK.Enabled = false;
            // Takes the browse button's colour so a disabled OK loses its green.
            btnOK.BackColor = btnNewPathBrowse.BackColor;
        }

        private void acceptEnable()
        {
            btnOK.Enabled = true;
            btnOK.BackColor = Color.DarkSeaGreen;
        }

        /// <summary>
        /// True when Common.valid.str accepts the text and it names an existing directory. It is
        /// not re-run as the text is typed.
        /// </summary>
        private bool areValuesValid()
        {
            bool isValid = false;

            if (Common.valid.str(txtBxNewPath.Text) && Directory.Exists(txtBxNewPath.Text)) { isValid = true; }

            return isValid;
        }
    }
}
