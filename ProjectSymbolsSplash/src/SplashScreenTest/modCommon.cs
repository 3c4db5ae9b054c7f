using System.Runtime.InteropServices;
using System.Text;

namespace ProjectSymbolsSplash.SplashScreenTest
{
    public static class modCommon
    {
        #region VB6 to C#.NET Conversions

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileStringA", CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileStringA", CharSet = CharSet.Ansi)]
        private static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

        #endregion VB6 to C#.NET Conversions

        /// <summary>
        /// Returns the key's value, or sDefault when the file, section or key is missing.
        /// </summary>
        public static string Read_INI(string INIFile, string Section, string Key, string sDefault)
        {
            StringBuilder temp = new StringBuilder(256);
            int retLength = GetPrivateProfileString(Section, Key, sDefault, temp, temp.Capacity, INIFile);
            return temp.ToString().Substring(0, retLength);
        }

        /// <summary>
        /// A null Key removes the whole section and a null Value removes the key.
        /// </summary>
        public static void Write_INI(string INIFile, string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, INIFile);
        }
    }
}
