/*
 * Checks whether a symbol catalog is installed, compares a locally recorded release date with one
 * fetched over HTTP, and keeps a once-a-day reminder flag in the current user's registry. INI
 * values are read through the Win32 GetPrivateProfileString import, and the INI paths hang off the
 * shared application data folder. CheckVersion first calls CheckInternet, then getphp, splits the
 * comma-separated reply and leaves both dates in the static myversion and webversion fields.
 * RemindMe writes today's date, and GetRemindMe compares that value with today, clearing it when
 * the two differ.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

namespace ProjectSymbolsSplash
{
    public class clsVersion
    {
        #region VB6 to C#.NET Conversions

        /// <summary>
        /// The ANSI entry point with VBByRefStr marshalling passes each string by reference,
        /// VB6-style, so the native call can read the .NET strings directly.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)]ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpKeyName,
                                                            [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpDefault, System.Text.StringBuilder lpReturnedString, int nSize,
                                                            [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpFileName);

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Auto, SetLastError = true)]

        private static extern bool WritePrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpAppName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName,
                                                            [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString, [MarshalAs(UnmanagedType.VBByRefStr)]ref string lpFileName);

        #endregion VB6 to C#.NET Conversions

#region Fields

        /// <summary>
        /// Shared folder under CommonApplicationData, from which path_pmver and the pointer INI in
        /// CheckInstalled are built.
        /// </summary>
        public static string path_progdata = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\LanleVel";
        public static string path_pmver = path_progdata  + @"\pmversions.ini";
        /// <summary>
        /// Both version fields stay empty until CheckVersion gets far enough to read the local and
        /// web dates.
        /// </summary>
        public static string myversion = "";
        public static string webversion = "";

#endregion Fields

#region Public Methods


        /// <summary>
        /// The native call copies at most 255 characters into the 256-slot builder and returns the
        /// count copied; Substring cuts the result to that count. A missing key yields sDefault,
        /// and a zero count yields an empty string.
        /// </summary>
        public static string ReadINI(string INIFile, string Section, string Key, string sDefault)
        {
            int retLength = 0;
            System.Text.StringBuilder temp = new System.Text.StringBuilder(256);

            retLength = GetPrivateProfileString(ref Section, ref Key, ref sDefault, temp, temp.Capacity, ref INIFile);

            if (retLength > 0)
                return temp.ToString().Substring(0, retLength);
            else
                return string.Empty;
        }

        /// <summary>
        /// Any successful TCP connect counts as online, and any exception, such as a DNS failure or
        /// a refused connection, yields false; no timeout is set here, so the call waits as long as
        /// the socket does.
        /// </summary>
        public static bool CheckInternet(string url, int port)
        {
            try
            {
                TcpClient tp = new TcpClient();
                tp.Connect(url, port);
                tp.Close();
                return true;
            }

            catch (Exception ex)
            {
                return false;
            }

        }


        /// <summary>
        /// Returns true only when the pointer INI exists and the installed INI named by its Path
        /// key also exists. For example, Path "C:\Data\" is trimmed to "C:\Data" and becomes
        /// "C:\Data\PSSymbolsInstalled.ini". A missing pointer file shows a message box, and any
        /// exception returns false.
        /// </summary>
        public static bool CheckInstalled()
        {
            try
            {
                string path_pointer = path_progdata + @"\PSSymbolsPointer.ini";
                string INIPath = "";

                if (File.Exists(path_pointer) == true)
                {
                    INIPath = ReadINI(path_pointer, "PSCatalogsInstalledINI", "Path", "").TrimEnd('\\') + @"\PSSymbolsInstalled.ini";

                    if (File.Exists(INIPath) == false)
                    {
                        return false;
                    }
                }
                else
                {
                    Interaction.MsgBox(path_pointer + " is missing.", MsgBoxStyle.OkOnly);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Returns true when offline, when the local date equals or is later than the web date, or
        /// when date parsing fails, since the inner catch falls through to the final return true.
        /// It returns false when the local date is older, or when fetching or splitting throws, for
        /// example a reply with fewer than three fields.
        /// </summary>
        public static bool CheckVersion()
        {
            try
            {

                string[] weblines;
            string d1;
            string d2;
            DateTime d1Date;
            DateTime d2Date;


                if (CheckInternet("www.symbols-vendor.example", Conversions.ToInteger("80")) == true)

                {

                    string line;

                    line = getphp("http://symbols-vendor.example/scripts/PMSoftwareDate.php?code=250");
                   


                    // The date is taken from the third comma-separated field, index 2.
                    weblines = line.Split(',');

                    d1 = ReadINI(path_pmver, "ProjectSymbols for AutoCAD", "Date", "");

                    myversion = d1;
                    webversion = weblines[2];

                    try
                    {
                        // Conversions.ToDate parses using the current culture, so the result for
                        // ambiguous forms depends on the machine's settings.
                        d1Date = Conversions.ToDate(d1);
                        d2Date = Conversions.ToDate(weblines[2]);


                        // Formatting to MM/dd/yyyy and parsing back drops the time of day, so
                        // "3/5/2021 14:00" and "3/5/2021" both become 03/05/2021, compare equal
                        // and return true.
                        d1 = d1Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                        d2 = d2Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);



                        if (DateTime.Compare(DateTime.ParseExact(d1, "MM/dd/yyyy", CultureInfo.InvariantCulture), DateTime.ParseExact(d2, "MM/dd/yyyy", CultureInfo.InvariantCulture)) == 0)
                        {
                            return true;
                        }

                        if (DateTime.Compare(DateTime.ParseExact(d1, "MM/dd/yyyy", CultureInfo.InvariantCulture), DateTime.ParseExact(d2, "MM/dd/yyyy", CultureInfo.InvariantCulture)) > 0)
                        {
                            return true;
                        }


                        return false;
                    
                    }
                    catch (Exception ex)
                    {

                    }
                    

                }
                else
                {

                    return true;
                }
                return true;
            }


            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Makes a synchronous request with default credentials; DoEvents pumps pending UI messages
        /// before the blocking GetResponse. Exceptions reach the caller, which is CheckVersion's
        /// outer catch when called from there.
        /// </summary>
        public static string getphp(string url)
        {
            WebRequest req = WebRequest.Create(url);
            Application.DoEvents();
            req.Credentials = CredentialCache.DefaultCredentials;
            WebResponse resp = req.GetResponse();
            Stream st = resp.GetResponseStream();
            StreamReader sr = new StreamReader(st);
            string page = sr.ReadToEnd();

            return page;
        }

        /// <summary>
        /// True means the reminder should show: the stored date is absent or differs from today,
        /// and a stale value is deleted. False means it matches today, or that an error occurred
        /// after the message box was shown.
        /// </summary>
        public static bool GetRemindMe()
        {
            try
            {
                DateTime currentDate = DateTime.Now;
            string dateString;
            string remindString;

                // The date is built without zero-padding, so 5 March 2021 gives "3/5/2021", and it
                // must match the format RemindMe writes for the comparison to succeed.
                dateString = Conversions.ToString(currentDate.Month) + "/" + Conversions.ToString(currentDate.Day) + "/" + Conversions.ToString(currentDate.Year);

                // Creating the key first makes sure the later OpenSubKey calls find it.
                Registry.CurrentUser.CreateSubKey("Software\\LanleVel\\ProjectSymbols");

                remindString = Conversions.ToString(Registry.GetValue("HKEY_CURRENT_USER\\Software\\LanleVel\\ProjectSymbols", "RemindMe", ""));
          

                if (Operators.CompareString(dateString, remindString, false) != 0)
                {
                    object RemindMeExists = Registry.CurrentUser.OpenSubKey("Software\\LanleVel\\ProjectSymbols", true).GetValue("RemindMe");
                    if ((RemindMeExists == null))
                    {
                    }
                    else {
                        Registry.CurrentUser.OpenSubKey("Software\\LanleVel\\ProjectSymbols", true).DeleteValue("RemindMe");
                    }

                    return true;
                    
                }
                else
                {
                    return false;
                    
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly);
                return false;
            }

        }

        /// <summary>
        /// Stores today's date under RemindMe, which makes GetRemindMe return false until the date
        /// changes.
        /// </summary>
        public static bool RemindMe()
        {
            try
            {

                DateTime currentDate = DateTime.Now;
            string dateString;

            dateString = Conversions.ToString(currentDate.Month) + "/" + Conversions.ToString(currentDate.Day) + "/" + Conversions.ToString(currentDate.Year);

            Registry.CurrentUser.CreateSubKey("Software\\LanleVel\\ProjectSymbols");

            Registry.SetValue("HKEY_CURRENT_USER\\Software\\LanleVel\\ProjectSymbols", "RemindMe", dateString, RegistryValueKind.String);

            

             
                return true;
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly);
                return false;
            }

        }

#endregion Public Methods

    }
}
