using System;

namespace ProjectSymbolsSplash.SplashScreenTest
{
    public partial class frmUpdate
    {
        public frmUpdate()
        {
            Load += frmUpdate_Load;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dates that clsVersion.CheckVersion read: the installed one and the published one.
        /// </summary>
        private void frmUpdate_Load(object sender, EventArgs e)
        {
            lblMyVersion.Text = "Installed version: " + clsVersion.myversion;
            lblWebVersion.Text = "Available version: " + clsVersion.webversion;
        }

        private void btnRemindMe_Click(object sender, EventArgs e)
        {
            // Stores today's date, so GetRemindMe keeps the form closed until tomorrow.
            clsVersion.RemindMe();
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
