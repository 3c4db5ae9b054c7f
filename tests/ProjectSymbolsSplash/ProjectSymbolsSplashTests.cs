/*
 * Tests the ProjectSymbols start-up code from end to end. Each test calls Install to write an
 * installed-version INI, a symbols pointer and a folder that does or does not hold the
 * installed-symbols marker. It then runs Startup.Initialize, the ABOUTPS command or clsVersion
 * directly, while Acad answers the forms that open, and checks the INI text, the registry and the
 * open forms. Field initializers record the Files paths, whether the two data folders exist and
 * the RemindMe value before each test, and Dispose puts all of them back. A VersionServer object,
 * given a date, decides whether an update counts as available.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using ProjectSymbolsSplash;
using ProjectSymbolsSplash.SplashScreenTest;
using Xunit;

namespace Tests.ProjectSymbolsSplash
{
    /// <summary>
    /// The version check reaches the stand-in server (stubs/VersionServer) on 127.0.0.1:80 through the
    /// hosts line that stubs/VersionServer/hosts.sh adds. The INI files are the ones the code computes;
    /// each test puts back what was there before.
    /// </summary>
    public class ProjectSymbolsSplashTests : IDisposable
    {
        /// <summary>
        /// The HKCU subkey that holds RemindMe; it is read when the instance is built, cleared by
        /// Install and restored by Dispose.
        /// </summary>
        const string RegKey = "Software\\LanleVel\\ProjectSymbols";
        /// <summary>
        /// The code builds its paths with backslashes; they are turned into forward slashes so the
        /// File and Directory calls here reach the same files under Mono.
        /// </summary>
        static readonly string ProgData = clsVersion.path_progdata.Replace('\\', '/');
        /// <summary>
        /// The folder of the preferences file, kept so that Dispose can remove it if this test
        /// created it.
        /// </summary>
        static readonly string UserData = Path.GetDirectoryName(Startup.psplacea.Replace('\\', '/'));
        static readonly string SymbolsPointer = ProgData + "/PSSymbolsPointer.ini";
        /// <summary>
        /// Every path whose bytes are saved before a test and restored after it.
        /// </summary>
        static readonly string[] Files =
        {
            Startup.psplacea.Replace('\\', '/'), clsVersion.path_pmver.Replace('\\', '/'), SymbolsPointer, ProgData + "/PSInstalledPointer.ini",
            // frmBrowse also writes to the Windows folder, which Mono gives as "".
            "/PSSymbolsPointer.ini", "/PSInstalledPointer.ini",
        };
        /// <summary>
        /// A null value marks a file that did not exist, so Dispose deletes it instead of writing
        /// it back; xUnit builds a new instance for each test, so each test takes its own snapshot.
        /// </summary>
        readonly Dictionary<string, byte[]> kept = Files.ToDictionary(f => f, f => File.Exists(f) ? File.ReadAllBytes(f) : null);
        /// <summary>
        /// Index 0 is ProgData and index 1 is UserData, matching the two checks in Dispose.
        /// </summary>
        readonly bool[] dirsExisted = { Directory.Exists(ProgData), Directory.Exists(UserData) };
        /// <summary>
        /// Null when the value is absent, which tells Dispose to delete the value instead of
        /// setting it.
        /// </summary>
        readonly object remindMe = Registry.GetValue("HKEY_CURRENT_USER\\" + RegKey, "RemindMe", null);

        /// <summary>
        /// Files are restored before the folders are removed, and a folder is deleted recursively
        /// only if it did not exist before the test.
        /// </summary>
        public void Dispose()
        {
            foreach (var f in kept)
                if (f.Value != null) File.WriteAllBytes(f.Key, f.Value); else if (File.Exists(f.Key)) File.Delete(f.Key);
            if (!dirsExisted[0]) Directory.Delete(ProgData, true);
            if (!dirsExisted[1]) Directory.Delete(UserData, true);
            // CreateSubKey opens the key or creates it, and DeleteValue with false does not throw
            // when the value is already gone.
            using (var k = Registry.CurrentUser.CreateSubKey(RegKey))
                if (remindMe != null) k.SetValue("RemindMe", remindMe); else k.DeleteValue("RemindMe", false);
        }

        /// <summary>The installed date in pmversions.ini, and a pointer to a symbols folder that holds PSSymbolsInstalled.ini or not.</summary>
        static string Install(string date, bool symbols)
        {
            // Both folders must exist before the INI writes below, since WriteAllText does not
            // create directories.
            Directory.CreateDirectory(ProgData);
            Directory.CreateDirectory(UserData);
            // The date is stored in month/day/year form, the same form the tests give
            // VersionServer.
            File.WriteAllText(clsVersion.path_pmver, "[ProjectSymbols for AutoCAD]\r\nDate=" + date + "\r\n");
            // Two fixed folder names under the shared work folder, so the no-symbols folder never
            // picks up a marker that a symbols test wrote.
            var folder = Path.Combine(Acad.Work, symbols ? "symbols" : "nosymbols");
            Directory.CreateDirectory(folder);
            if (symbols) File.WriteAllText(Path.Combine(folder, "PSSymbolsInstalled.ini"), "[Installed]\r\n");
            // The pointer's Path names the folder, so whether PSSymbolsInstalled.ini exists there
            // is what separates the two cases.
            File.WriteAllText(SymbolsPointer, "[PSCatalogsInstalledINI]\r\nPath=" + folder + "\r\n");
            // Removing RemindMe clears any reminder set by an earlier test before the version
            // check runs.
            using (var k = Registry.CurrentUser.CreateSubKey(RegKey)) k.DeleteValue("RemindMe", false);
            // The forms that the start-up or an earlier run left open.
            foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f is frmNoSyms || f is frmUpdate).ToList()) f.Close();
            // Returned so that a test can type the folder into the browse form.
            return folder;
        }

        [Fact]
        public void InitializeWritesTheSettingsAndOpensUpdateAndNoSymbols()
        {
            // No symbols, so both forms are expected: the update form first, then the no-symbols
            // form.
            Install("01/01/2024", false);
            // A preferences file seeded with a value already set, an old connector list of 12 and
            // a RECURSE2 section, so each one's fate can be checked afterwards.
            File.WriteAllText(Startup.psplacea, "[Prefs]\r\nInstallText=0\r\n[2Dto3D Connectors]\r\nNumCon=12\r\n12=OLD\r\n[RECURSE2 - DO NOT ALTER!]\r\nX=1\r\n");
            string update = null;
            // A server date of 06/01/2025 is later than the installed 01/01/2024, so Initialize
            // offers the update.
            using (new VersionServer.Server("06/01/2025"))
                Acad.Answer(() => new Startup().Initialize(),
                    f =>
                    {
                        // The labels are read before OK closes the form.
                        update = f.Name + ": " + Acad.Find<Label>(f, "lblMyVersion").Text + "; " + Acad.Find<Label>(f, "lblWebVersion").Text;
                        Acad.Find<Button>(f, "btnOK").PerformClick();
                    },
                    f => { Assert.Equal("frmNoSyms", f.Name); Acad.Find<Button>(f, "btnOK").PerformClick(); });
            Assert.Equal("frmUpdate: Installed version: 01/01/2024; Available version: 06/01/2025", update);
            var ini = File.ReadAllText(Startup.psplacea);
            // Values already set stay; empty ones get their defaults; the connectors are written anew.
            Assert.Contains("InstallText=0", ini);
            Assert.Contains("OverwriteOpt=1", ini);
            Assert.Contains("SifPath=" + Environment.GetFolderPath(Environment.SpecialFolder.Desktop), ini);
            Assert.Contains("PSInsertionScale=1.0", ini);
            // NumCon 9 replaces the old 12, and the first new entry follows directly after it.
            Assert.Contains("[2Dto3D Connectors]\r\nNumCon=9\r\n1=HBN\r\n", ini);
            Assert.Contains("9=A70", ini);
            Assert.DoesNotContain("12=OLD", ini);
            // The whole RECURSE2 section is dropped from the file.
            Assert.DoesNotContain("RECURSE2", ini);
        }

        [Fact]
        public void AboutPsOpensUpdateWhoseReminderWaitsUntilTomorrow()
        {
            // Symbols are installed, so ABOUTPS is expected to open only the update form.
            Install("01/01/2024", true);
            using (new VersionServer.Server("06/01/2025"))
                Acad.Run(null, "ABOUTPS\n", f => { Assert.Equal("frmUpdate", f.Name); Acad.Find<Button>(f, "btnRemindMe").PerformClick(); });
            var today = DateTime.Now;
            // The stored reminder is today's month, day and year with no leading zeros, built the
            // same way here.
            Assert.Equal(today.Month + "/" + today.Day + "/" + today.Year, Registry.GetValue("HKEY_CURRENT_USER\\" + RegKey, "RemindMe", null));
            // With the stored reminder set to today, GetRemindMe reports false.
            Assert.False(clsVersion.GetRemindMe());
            Assert.Empty(Application.OpenForms.OfType<frmNoSyms>());
        }

        [Fact]
        public void BrowseFromNoSymbolsSavesThePointerFiles()
        {
            var symbols = Install("01/01/2024", true);
            File.WriteAllText(SymbolsPointer, "[PSCatalogsInstalledINI]\r\nPath=" + Acad.Work + "\r\n");
            string mfgDefault = null, message = null;
            Form browse = null;
            // No server runs: no connection counts as up to date, so only the no-symbols form opens.
            // Save with an empty path first: the form stays open to be filled in.
            Acad.Run(null, "ABOUTPS\n",
                f => f.BeginInvoke((Action)(() => Acad.Find<Button>(f, "btnBrowse").PerformClick())),
                f =>
                {
                    // Kept for the message box answer, which fills this form in again.
                    browse = f;
                    mfgDefault = Acad.Find<TextBox>(f, "txtSymMFG").Text;
                    Acad.Find<TextBox>(f, "txtSymCat").Text = "";
                    f.BeginInvoke((Action)(() => Acad.Find<Button>(f, "Button1").PerformClick()));
                },
                box =>
                {
                    // Mono's message box keeps its text in a private field, which MessageText
                    // reads.
                    message = Acad.MessageText(box);
                    box.Close();
                    // The second save is posted, so it runs after the message box has closed.
                    browse.BeginInvoke((Action)(() =>
                    {
                        Acad.Find<TextBox>(browse, "txtSymCat").Text = symbols;
                        Acad.Find<TextBox>(browse, "txtSymMFG").Text = symbols + "/mfg";
                        Acad.Find<Button>(browse, "Button1").PerformClick();
                    }));
                },
                f => f.Close());
            Assert.Equal("Please fill in your paths.", message);
            // The MFG box comes with a default path ending in MfgSupportFiles.
            Assert.EndsWith("\\LanleVel\\Data\\MfgSupportFiles", mfgDefault);
            var ini = File.ReadAllText(SymbolsPointer);
            // The saved pointer holds three sections: catalogs, MFG support files and
            // SyladsSymbols.
            Assert.Contains("[PSCatalogsInstalledINI]\r\nPath=" + symbols + "\r\n", ini);
            Assert.Contains("[MfgSupportFiles]\r\nPath=" + symbols + "/mfg\r\n", ini);
            Assert.Contains("[SyladsSymbols]\r\nPath=", ini);
            // The pointer now names the folder that holds PSSymbolsInstalled.ini, so
            // CheckInstalled succeeds.
            Assert.True(clsVersion.CheckInstalled());
            Assert.Empty(Application.OpenForms.OfType<frmNoSyms>());
        }

        [Fact]
        public void CheckVersionIsUpToDateOnTheSameOrALaterDateAndWithoutTheServer()
        {
            // The installed date equals the server date used below.
            Install("06/01/2025", true);
            // No server is running, and the check still reports up to date.
            Assert.True(clsVersion.CheckVersion());
            using (var server = new VersionServer.Server("06/01/2025"))
            {
                Assert.True(clsVersion.CheckVersion());
                // An earlier server date also counts as up to date.
                server.Date = "05/31/2025";
                Assert.True(clsVersion.CheckVersion());
                // One day later, written without leading zeros, counts as newer, so CheckVersion
                // returns false.
                server.Date = "6/2/2025";
                Assert.False(clsVersion.CheckVersion());
            }
        }
    }
}
