// Host built-in MFG (stand-in for the symbol library's enterprise manager, the command "_mfg" that
// psAcCommon's catalog reader starts when the catalog asks for an enterprise): lists the installed
// enterprises of PSSymbolsInstalled.ini and makes the chosen one active through the catalog stand-in's
// ChangeActiveMfg (stubs/native/CatalogReaderDll.c), which rewrites PSPlaceA.ini. Enter keeps the active
// one; Esc cancels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD;

namespace AcadHost
{
    public static partial class Host
    {
        static readonly bool addedMfg = AddBuiltIn("MFG", Mfg);

        [DllImport("CatalogReaderDll", EntryPoint = "ChangeActiveMfg")]
        static extern bool ChangeActiveMfg(int index);

        static void Mfg()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LanleVel");
            string installedFolder = IniValue(Path.Combine(folder, "PSSymbolsPointer.ini"), "PSCatalogsInstalledINI", null);
            string installed = installedFolder == null ? null : Path.Combine(installedFolder.Replace('\\', '/'), "PSSymbolsInstalled.ini");
            var names = new List<string>();
            for (int i = 1; installed != null && IniValue(installed, "Installed Manufacturers", i.ToString()) != null; i++)
                names.Add(IniValue(installed, "Installed Manufacturers", i.ToString()));
            if (names.Count == 0) { StandIn.WriteLine("\nNo enterprises are installed."); return; }
            string active = IniValue(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanleVel", "PSPlaceA.ini"), "PSPlace", "ActiveMfgLongName");
            for (int i = 0; i < names.Count; i++) StandIn.Write("\n" + (i + 1) + ". " + names[i]);
            while (true)
            {
                var s = Ask("Enter the number of the enterprise to make active <" + (active ?? "") + ">: ");
                if (s == null || s.Trim().Length == 0) return;
                int n;
                if (int.TryParse(s.Trim(), out n) && n >= 1 && n <= names.Count && ChangeActiveMfg(n))
                {
                    StandIn.WriteLine("\nActive enterprise: " + names[n - 1]);
                    return;
                }
                StandIn.WriteLine("\nRequires an integer between 1 and " + names.Count + ".");
            }
        }

        /// <summary>The value of key in [section] of an INI file (key null: the section's first value), or null.</summary>
        static string IniValue(string path, string section, string key)
        {
            if (!File.Exists(path)) return null;
            bool inSection = false;
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.StartsWith("[")) { inSection = string.Equals(line.Trim('[', ']'), section, StringComparison.OrdinalIgnoreCase); continue; }
                int eq = line.IndexOf('=');
                if (inSection && eq > 0 && (key == null || string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase)))
                    return line.Substring(eq + 1).Trim();
            }
            return null;
        }
    }
}
