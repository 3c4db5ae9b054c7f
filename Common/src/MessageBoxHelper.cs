using System.Windows.Forms;

namespace Common
{
    public static class MessageBoxHelper
    {
        /// <summary>
        /// Called just before MessageBox.Show so the box appears over the form. On Windows that
        /// takes a window hook; here it does nothing and the box keeps its own place.
        /// </summary>
        public static void PrepToCenterMessageBoxOnForm(Form form)
        {
        }
    }
}
