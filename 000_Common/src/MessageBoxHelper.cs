using System.Windows.Forms;

namespace Common {
    public static class MessageBoxHelper {
        /// <summary>The form named by the last call.</summary>
        public static Form Owner { get; private set; }

        /// <summary>
        /// Called just before MessageBox.Show so the box appears over the form. On Windows that
        /// takes a window hook; here the form is only remembered and the box keeps its own place.
        /// </summary>
        public static void PrepToCenterMessageBoxOnForm(Form form) {
            Owner = form;
        }
    }
}
