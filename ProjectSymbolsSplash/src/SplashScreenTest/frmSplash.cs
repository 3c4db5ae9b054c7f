namespace ProjectSymbolsSplash.SplashScreenTest
{
    public partial class frmSplash
    {
        /// <summary>
        /// Startup.Splash places, shows and closes the form itself.
        /// </summary>
        public frmSplash()
        {
            InitializeComponent();
        }
    }
}
