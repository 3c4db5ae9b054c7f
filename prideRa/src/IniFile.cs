namespace prideRa
{
    /// <summary>
    /// An INI file read by section and key, as psSetLayers' Import reads dordeLinLayers.ini.
    /// </summary>
    public class IniFile
    {
        private string path;

        public IniFile(string iniPath)
        {
            path = iniPath;
        }

        /// <summary>
        /// The value of key in [section], or defaultValue when the file has none.
        /// </summary>
        public string GetString(string section, string key, string defaultValue)
        {
            string value = Common.Ini.IniReadValue(path, section, key);
            int end = value.IndexOf('\0');
            if (end >= 0) value = value.Substring(0, end);
            return Common.valid.str(value) ? value : defaultValue;
        }
    }
}
