/*
 * Runs when AutoCAD loads the extension: a centered, borderless splash form shows for three
 * seconds, then default settings are seeded into an ini file under the roaming application data
 * folder, then clsVersion checks decide whether frmUpdate or frmNoSyms opens. The ABOUTPS command
 * reruns this whole sequence. Every settings read and write goes through modCommon against the
 * psplacea path.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Windows;
using System.Threading;
using System.Resources;
using System.Xml.XPath;
namespace ProjectSymbolsSplash.SplashScreenTest
{
    public class Startup : IExtensionApplication
    {
        /// <summary>
        /// Resolves to the roaming application data folder plus LanleVel\psplacea.ini, and is used
        /// as the file argument for every ini call in this class.
        /// </summary>
        public static string psplacea = string.Format("{0}\\LanleVel\\psplacea.ini", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
        public void Initialize()
        {
            Startup.Splash();
        }
        public void Terminate()
        {
        }
        public static void Splash()
        {
            // Overview: Splash up splash form
               
            Rectangle TBounds;
            {
                var withBlock = new frmSplash();
                TBounds  = Screen.FromControl(withBlock).WorkingArea;
                // Centering example: working area Top 0 and Height 1040 with a 300-pixel form
                // gives 0 + round(520 - 150) = 370, then + 20 = 390, so the form sits 20 pixels
                // below true center.
                withBlock.Top = Convert.ToInt32(TBounds.Top + Math.Round(TBounds.Height / 2.0 - withBlock.Height / 2.0)) + 20;
                withBlock.Left = Convert.ToInt32(TBounds.Left + Math.Round(TBounds.Width / 2.0 - withBlock.Width / 2.0));
                withBlock.FormBorderStyle = FormBorderStyle.None;
                withBlock.TopMost = true;
                withBlock.ShowInTaskbar = false;
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(
                Autodesk.AutoCAD.ApplicationServices.Core.Application.
                                MainWindow.Handle, withBlock, false);
                // Forces the form to paint now, because the following Sleep blocks this thread and
                // no messages are pumped while it waits.
                withBlock.Update();

                // Blocks the calling thread, and AutoCAD with it, for three seconds before the
                // form closes.
                System.Threading.Thread.Sleep(3000);
                withBlock.Close();
              
            }

            // Initiate the settings to the ini file
            Startup.InitializeSettings();

            // Check versions and installed
            bool chkResult = clsVersion.CheckVersion();

            // The update form is reached only when CheckVersion fails, GetRemindMe returns true
            // and webversion is not empty.
            if (!chkResult)
            {
                bool chkDlg = clsVersion.GetRemindMe();
                if (chkDlg)
                {
                    frmUpdate chkUpdate = new frmUpdate();
                    // A binary comparison that is nonzero here means webversion holds some text.
                    if (Operators.CompareString(clsVersion.webversion, "", false) != 0)
                        chkUpdate.Show();
                }
            }

            // Runs regardless of the version check outcome.
            if (!clsVersion.CheckInstalled())
            {
                frmNoSyms chkSyms = new frmNoSyms();
                chkSyms.Show();
            }
        }
        // New Command that Re-adds device splash
        [CommandMethod("ABOUTPS")]
        public static void AboutPS()
        {
            // Repeats the full startup sequence, so the ini defaults and version checks run again,
            // not only the splash.
            Startup.Splash();
        }
        public static void InitializeSettings()
        {
            // Overview: Set up all ini settings.
            
            Startup.Check_INI("Sifout", "SifPath", Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

            // Flags are stored as the strings "1" or "0".
            Startup.Check_INI("Prefs", "InstallText", "1");
            Startup.Check_INI("Prefs", "OverwriteOpt", "1");
            Startup.Check_INI("Prefs", "RememberPos", "1");
            Startup.Check_INI("Prefs", "RememberTags", "1");
            Startup.Check_INI("Prefs", "RememberWildCards", "1");
            Startup.Check_INI("Prefs", "PromptFunctionalOpt", "1");
            Startup.Check_INI("Prefs", "ConvertWithoutMatching2D", "0");
            Startup.Check_INI("Prefs", "ConvertAll", "0");

            // These defaults are empty, so whenever the key reads back empty an empty string is
            // written again.
            Startup.Check_INI("PSPlace", "ActiveMfgLongName", "");
            Startup.Check_INI("PSPlace", "ActiveMfg", "");
            Startup.Check_INI("PSPlace", "ActiveMfgType", "");
            Startup.Check_INI("PSPlace", "PSInsertionScale", "1.0");

            // Set connectors to blanks
            modCommon.Write_INI(psplacea, "2Dto3D Connectors", null, null);

            // Add new attributes and write number of cons and values
            string[] NewAtts = new string[] { "HBN", "P", "U", "HC", "I", "TLE", "A47", "A26", "A70" };
            // Numbering starts at 1, so the nine attributes go to keys 1 through 9 and NumCon is
            // written as 9.
            int ConCount = 1;
            modCommon.Write_INI(psplacea, "2Dto3D Connectors", "NumCon", Conversions.ToString(NewAtts.Count()));
            foreach (string attVal in NewAtts)
            {
                modCommon.Write_INI(psplacea, "2Dto3D Connectors", Conversions.ToString(ConCount), attVal);
                ConCount += 1;
            }

            modCommon.Write_INI(psplacea, "RECURSE2 - DO NOT ALTER!", null, null);
            modCommon.Write_INI(psplacea, "SC RECURSE - DO NOT ALTER!", null, null);
        }
        /// <summary>
        /// A key is only written when it reads back as an empty string, so values already set by
        /// the user survive, while a key set to empty is reset to the default.
        /// </summary>
        public static void Check_INI(string section, string key, string value)
        {
            // Overview: Check the INI value and write the default when it is empty

            if (Operators.CompareString(modCommon.Read_INI(psplacea, section, key, ""), "", false) == 0)
                modCommon.Write_INI(psplacea, section, key, value);
        }
    }
}
