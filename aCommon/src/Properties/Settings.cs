namespace aCommon.Properties
{
    /// <summary>
    /// aCommon's settings. A plain class: the values are fixed, so no settings file is needed.
    /// </summary>
    public sealed class Settings
    {
        private static readonly Settings defaultInstance = new Settings();

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The Distance Input dialog's title, its mouse-button macro name, and (without spaces) the
        /// registry key of its saved values.
        /// </summary>
        public string sDistanceInputName
        {
            get { return "Distance Input"; }
        }
    }
}
