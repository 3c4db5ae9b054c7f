using System;
using System.Windows.Forms;

namespace ProjectSymbolsSplash.SplashScreenTest
{
    public partial class frmNoSyms
    {
        public frmNoSyms()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens frmBrowse to set the symbol paths; once they are saved this form has done its work.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            frmBrowse fBrowse = new frmBrowse();
            if (fBrowse.ShowDialog(this) == DialogResult.OK)
                Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
