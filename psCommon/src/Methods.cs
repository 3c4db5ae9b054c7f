/*
 * Resolves folder and file paths for the program's INI files, reads those files into line arrays
 * during static initialization, and answers lookups against them. Static fields initialize in
 * textual order: folders first, then the pointer INI in ProgramData, whose sections give the
 * install and support folders, then the installed-symbols INI and the PlaceA INI that name the
 * active enterprise. Most getters scan a cached line array for an exact "[Section]" header and
 * take the text after '=' on a later line. A required INI that cannot be found leads to
 * FileDoesNotExistMsg, which ends the process, so a missing file stops the program while this
 * class is first being initialized.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using aCommon;

namespace psCommon
{
    public class Methods
    {
        #region Properties (psCommon)
        /// <summary>
        /// Fixed name that fills the {1} placeholder in getPsProgramFilesCADCATValidate and
        /// prefixes the company name; being const, it is available before any static field
        /// initializer runs.
        /// </summary>
        public const string pmName = "LanleVel";
        /// <summary>
        /// Read from application settings ahead of the other static fields, because it fills the
        /// {2} placeholder, appears in error captions and names the Documents subfolder used by the
        /// paths below.
        /// </summary>
        public static string psName = psCommon.Properties.Settings.Default.sProjectSymbols;
        public const string psSymbolsPointerFilename = "PSSymbolsPointer.ini";
        public const string psSymbolsActiveFilename = "PSSymbolsActive.ini";
        public const string psPlaceAFilename = "PSPlaceA.ini";
        public const string psAttIniFilename = "att.ini";
        public const string psSymbolsInstalledFilename = "PSSymbolsInstalled.ini";

        /// <summary>
        /// Evaluates to pmName followed by ", Inc.".
        /// </summary>
        public static string companyName = getPmCompanyName();

        /// <summary>
        /// The folder fields must stay above the path fields that format them: static initializers
        /// run top to bottom, and a reference field read before its initializer has run is still
        /// null.
        /// </summary>
        public static string roamingFolder = getRoamingFolder();
        public static string programDataFolder = getProgramDataFolder();
        public static string windowsTempFolder = getWindowsTempFolder();
        public static string windowsMyDocumentsFolder = getWindowsMyDocumentsFolder();

        /// <summary>
        /// The pointer INI is read right after its path is built. Every ProgramFiles, support and
        /// catalog getter below scans psSymbolsPointerIni, so those fields must stay after this
        /// one. A missing pointer file ends the process here.
        /// </summary>
        public static string psSymbolsPointerPathFilename = getPsSymbolsPointerPathFilename();
        public static string[] psSymbolsPointerIni = readPSSymbolsPointerIni();

        /// <summary>
        /// The active-symbols INI sits in the roaming folder; readActiveCatalogs and readXrfData
        /// parse the cached copy in psSymbolsActiveIni rather than reading the file again.
        /// </summary>
        public static string psSymbolsActivePathFilename = getPsSymbolsActivePathFilename();
        public static string[] psSymbolsActiveIni = readPSSymbolsActiveIni();

        /// <summary>
        /// Built under the ApplicationData folder through getPsPlaceAPathFilenameNew, not under
        /// ProgramData; getPsActiveEnterpriseName and getPsActiveEnterpriseCode later read this
        /// file through readPsPlaceAIni.
        /// </summary>
        public static string psPlaceAPathFilename = getPsPlaceAPathFilenameNew();

        /// <summary>
        /// Each att.ini path is null when the matching pointer section is absent or has no line
        /// containing '=' after its header.
        /// </summary>
        public static string psAttR17PathFilename = getPsAttR17PathFilename();
        public static string psAttR18PathFilename = getPsAttR18PathFilename();
        public static string psAttR19PathFilename = getPsAttR19PathFilename();
        public static string psAttR19OEMPathFilename = getPsAttR19OEMPathFilename();
        public static string psAttR20PathFilename = getPsAttR20PathFilename();
        public static string psAttR20OEMPathFilename = getPsAttR20OEMPathFilename();

        /// <summary>
        /// Cached folder values from the pointer INI. psCatalogsInstalledINI must be set before
        /// psSymbolsInstalledPathFilename, whose getter reads this field rather than calling the
        /// method.
        /// </summary>
        public static string psProgramFiles2007 = getPsProgramFiles2007();
        public static string psEnterpriseSupportFiles = getPsEnterpriseSupportFiles();
        public static string psCatalogsInstalledINI = getPsCatalogsInstalledINI();
        public static string psSyladsSymbols = getPsSyladsSymbols();
        public static string psProgramFiles2010 = getPsProgramFiles2010();
        public static string psProgramFiles2013 = getPsProgramFiles2013();
        public static string psProgramFilesOEM2013 = getPsProgramFilesOEM2013();

        /// <summary>
        /// Must follow psCatalogsInstalledINI for the reason above; when the resulting file is not
        /// found, the read that follows ends the process through FileDoesNotExistMsg.
        /// </summary>
        public static string psSymbolsInstalledPathFilename = getPsProgramFilesCADCAT();
        public static string[] psSymbolsInstalledIni = readPsSymbolsInstalledIni();

        /// <summary>
        /// Both getters read the PlaceA INI from disk at this point, so a missing PlaceA file also
        /// stops the program during initialization.
        /// </summary>
        public static string psActiveEnterpriseName = getPsActiveEnterpriseName();
        public static string psActiveEnterpriseCode = getPsActiveEnterpriseCode();

        /// <summary>
        /// These settings must be initialized before the Documents paths below that format them.
        /// </summary>
        public static string sTypicals = psCommon.Properties.Settings.Default.sTypicals;
        public static string sZip = psCommon.Properties.Settings.Default.sZip;
        public static string sFilesToCopy = psCommon.Properties.Settings.Default.sFilesToCopy;

        //windowsMyDocumentsFolder = MyDocuments
        public static string psTypicalsPath = getPsTypicalsPath();
        public static string psZipCopyFilesPath = getPsZipCopyFilesPath();
        public static string syneTraPath = getSyneTraPath();

        /// <summary>
        /// Depends on psEnterpriseSupportFiles and psActiveEnterpriseCode, so it must stay after
        /// both. string.Format turns a null argument into an empty string, so a missing code yields
        /// a path ending in just ".xrf".
        /// </summary>
        public static string psActiveEnterpriseXrfPathFilename = getPsActiveEnterpriseXrfPathFilename();

        #endregion Properties (psCommon)

        #region Class Methods

        private static bool dev = registry.pmDebugMessagesValueGet();

        /// <summary>
        /// Returns true only when the path passes Common.valid.str and a file exists there; the
        /// R18, R19 and R19OEM variants below follow the same steps on their own cached paths.
        /// </summary>
        public static bool existPsAttR17()
        {
            string pdAtt = psAttR17PathFilename;
            if (Common.valid.str(pdAtt))
            {
                FileInfo attIniFile = new FileInfo(pdAtt);

                if (attIniFile.Exists)
                {
                    return true;
                }
            }
            return false;
        }
        public static bool existPsAttR18()
        {
            string pdAtt = psAttR18PathFilename;
            if (Common.valid.str(pdAtt))
            {
                FileInfo attIniFile = new FileInfo(pdAtt);

                if (attIniFile.Exists)
                {
                    return true;
                }
            }
            return false;
        }
        public static bool existPsAttR19()
        {
            string pdAtt = psAttR19PathFilename;
            if (Common.valid.str(pdAtt))
            {
                FileInfo attIniFile = new FileInfo(pdAtt);

                if (attIniFile.Exists)
                {
                    return true;
                }
            }
            return false;
        }
        public static bool existPsAttR19OEM()
        {
            string pdAtt = psAttR19OEMPathFilename;
            if (Common.valid.str(pdAtt))
            {
                FileInfo attIniFile = new FileInfo(pdAtt);

                if (attIniFile.Exists)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Requires the roaming folder to exist before the file is probed, so a missing folder
        /// gives false without a file check.
        /// </summary>
        public static bool existPsSymbolsActiveIni()
        {
            DirectoryInfo roamingDI = new DirectoryInfo(roamingFolder);
            if (roamingDI.Exists)
            {
                if (System.IO.File.Exists(psSymbolsActivePathFilename))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same check for any path; only the roaming folder has to exist, the given path need not
        /// lie inside it.
        /// </summary>
        public static bool existPsSymbolsActiveIni(string psSActive)
        {
            DirectoryInfo roamingDI = new DirectoryInfo(roamingFolder);
            if (roamingDI.Exists)
            {
                if (System.IO.File.Exists(psSActive))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the ProgramData folder exists and the pointer file is present.
        /// </summary>
        public static bool existPsSymbolsPointerIni()
        {
            DirectoryInfo programDataDI = new DirectoryInfo(programDataFolder);
            if (programDataDI.Exists)
            {
                if (System.IO.File.Exists(psSymbolsPointerPathFilename))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// readPSSymbolsPointerIni calls this overload with the path it built.
        /// </summary>
        public static bool existPsSymbolsPointerIni(string psSPointer)
        {
            DirectoryInfo programDataDI = new DirectoryInfo(programDataFolder);
            if (programDataDI.Exists)
            {
                if (System.IO.File.Exists(psSPointer))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports whether the file named by psActiveEnterpriseXrfPathFilename exists; that path is
        /// never empty because it always ends in ".xrf".
        /// </summary>
        public static bool existPsActiveEnterpriseXrf()
        {
            FileInfo xrf = new FileInfo(psActiveEnterpriseXrfPathFilename);

            if (xrf.Exists == true)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks the cached psPlaceAPathFilename, gated on the ProgramData folder existing.
        /// </summary>
        public static bool existPsPlaceAIni()
        {
            DirectoryInfo programDataDI = new DirectoryInfo(programDataFolder);
            if (programDataDI.Exists)
            {
                if (System.IO.File.Exists(psPlaceAPathFilename))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// readPsPlaceAIni calls this overload; the file is probed only when the ProgramData folder
        /// exists, whichever folder the given path points into.
        /// </summary>
        public static bool existPsPlaceAIni(string prideRaIni)
        {
            DirectoryInfo programDataDI = new DirectoryInfo(programDataFolder);
            if (programDataDI.Exists)
            {
                if (System.IO.File.Exists(prideRaIni))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same test as the overload below, applied to the cached psSymbolsInstalledPathFilename.
        /// </summary>
        public static bool existPsSymbolsInstalled()
        {
            string pssIni = psSymbolsInstalledPathFilename;
            if (Common.valid.str(pssIni))
            {
                FileInfo sInsFile = new FileInfo(pssIni);

                if (sInsFile.Exists)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Used by readPsSymbolsInstalledIni; a path rejected by Common.valid.str counts as absent,
        /// which leads that reader to end the process.
        /// </summary>
        public static bool existPsSymbolsInstalled(string pssPath)
        {
            if (Common.valid.str(pssPath))
            {
                FileInfo sInsFile = new FileInfo(pssPath);

                if (sInsFile.Exists)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null without reading when doesFileExist is false, so callers pass the result of
        /// an exist method such as existPsAttR19. Otherwise it returns seven entries, one for each
        /// key "1" to "7" in the given section, in key order.
        /// </summary>
        public static string[] getAttIniAttributes(bool doesFileExist, string attIniPathFilename, string category)
        {
            if (doesFileExist == true)
            {
                string[] sArray = new string[0];
                string[] temp;
                //there can only be 7 of these in the Att.ini file.
                for (int i = 1; i <= 7; i++)
                {
                    // Only the text before the first '\0' is kept, so a value padded with null
                    // characters comes back trimmed; every key gets its slot whatever it returns.
                    temp = Common.Ini.IniReadValue(attIniPathFilename, category, i.ToString()).Split('\0');
                    // The array grows by one slot per key through ResizeArray, and the new last
                    // slot receives the value.
                    sArray = (string[])Common.Methods.ResizeArray(sArray, sArray.Length + 1);
                    sArray[sArray.Length - 1] = temp[0];
                }

                return sArray;
            }
            return null;
        }

        /// <summary>
        /// Returns a two-element array that stays {0, 0} unless every check passes: the file
        /// exists, the line after "---CAT---" has five comma fields, the line before "---OPT---"
        /// has five comma fields, and all three numbers read are positive.
        /// </summary>
        public static int[] getDefCatPnLengthAndOverall(string fileNameAndPath)
        {
            int[] sArray = new int[2];
            FileInfo f = new FileInfo(fileNameAndPath);

            if (f.Exists)
            {
                string[] file = Common.Files.readFile(f.FullName);

                // Contains and IndexOf compare whole lines exactly, so a marker with extra spaces
                // is not found; only the first occurrence of each marker is used.
                if (file.Contains("---CAT---"))
                {
                    string line1 = file[Array.IndexOf(file, "---CAT---") + 1];
                    string[] cat = line1.Split(',');
                    if (cat != null && cat.Length == 5)
                    {
                        if (file.Contains("---OPT---"))
                        {
                            // The OPT data is taken from the line before its marker, while the CAT
                            // data comes from the line after its marker.
                            string line2 = file[Array.IndexOf(file, "---OPT---") - 1];
                            string[] opt = line2.Split(',');
                            if (opt != null && opt.Length == 5)
                            {
                                // Convert.ToInt16 throws FormatException for non-numeric text and
                                // OverflowException outside -32768 to 32767, and neither is caught
                                // here. Example: CAT line "a,b,c,d,12" and OPT line "a,b,c,3,4"
                                // give x=12, y=3, z=4 and the result {12, 7}.
                                int x = Convert.ToInt16(cat[4]);
                                int y = Convert.ToInt16(opt[3]);
                                int z = Convert.ToInt16(opt[4]);

                                if (x > 0 && y > 0 && z > 0)
                                {
                                    sArray[0] = x;
                                    sArray[1] = y + z;
                                }
                            }
                        }
                    }
                }
            }
            return sArray;
        } //end mehod

        /// <summary>
        /// Reads the PlaceA file again on each call and returns the value of the first
        /// "ActiveMfgLongName=" line after the "[PSPlace]" header, or null. The length test is
        /// strict, so a line with an empty value is skipped and scanning goes on.
        /// </summary>
        public static string getPsActiveEnterpriseName()
        {
            string[] localPlaceAFilename = readPsPlaceAIni();

            if (localPlaceAFilename != null && localPlaceAFilename.Length > 0)
            {
                string first = null;
                string result = null;
                string subString = "ActiveMfgLongName=";
                foreach (string line in localPlaceAFilename)
                {
                    if (line == "[PSPlace]") first = line;
                    else
                        if (first != null && line.Contains("=") && line.Length > subString.Length)
                        {
                            // The prefix must start the line; the value is cut after the first
                            // '=', so a value that itself contains '=' is kept whole.
                            if (line.Substring(0, subString.Length) == subString)
                            {
                                result = line.Substring(line.IndexOf("=") + 1);
                                return result;
                            }
                        }
                }
            }
            return null;
        } //end method

        /// <summary>
        /// Same scan for the "ActiveMfg=" key, but the length test allows equality, so an empty
        /// value returns "" instead of being skipped. "ActiveMfgLongName=" lines do not match,
        /// because the character after "ActiveMfg" there is 'L', not '='.
        /// </summary>
        public static string getPsActiveEnterpriseCode()
        {
            string[] localPlaceAFilename = readPsPlaceAIni();

            if (localPlaceAFilename != null && localPlaceAFilename.Length > 0)
            {
                string first = null;
                string result = null;
                string subString = "ActiveMfg=";
                foreach (string line in localPlaceAFilename)
                {
                    if (line == "[PSPlace]") first = line;
                    else
                        if (first != null && line.Contains("=") && line.Length >= subString.Length)
                        {
                            if (line.Substring(0, subString.Length) == subString)
                            {
                                result = line.Substring(line.IndexOf("=") + 1);
                                return result;
                            }
                        }
                }
            }
            return null;
        } //end method

        /// <summary>
        /// Joins the cached support folder and the code with no separator, so the result points
        /// inside that folder only if the folder value ends with a path separator.
        /// </summary>
        public static string getPsActiveEnterpriseXrfPathFilename()
        {
            return string.Format("{0}{1}.xrf", psEnterpriseSupportFiles, psActiveEnterpriseCode);
        }
        
        /// <summary>
        /// Calls getPsProgramFiles2007 twice, each a fresh scan of psSymbolsPointerIni; the folder
        /// and the att.ini name are joined with no separator.
        /// </summary>
        public static string getPsAttR17PathFilename()
        {
            if (Common.valid.str(getPsProgramFiles2007()))
                return string.Format("{0}{1}", getPsProgramFiles2007(), psAttIniFilename);

            return null;
        }
        public static string getPsAttR18PathFilename()
        {
            if (Common.valid.str(getPsProgramFiles2010()))
                return string.Format("{0}{1}", getPsProgramFiles2010(), psAttIniFilename);

            return null;
        }
        public static string getPsAttR19PathFilename()
        {
            string ProgramFiles2013 = getPsProgramFiles2013();

            if (Common.valid.str(ProgramFiles2013))
                return string.Format("{0}{1}", ProgramFiles2013, psAttIniFilename);

            return null;
        }
        public static string getPsAttR19OEMPathFilename()
        {
            string ProgramFilesOEM2013 = getPsProgramFilesOEM2013();

            if (Common.valid.str(ProgramFilesOEM2013))
                return string.Format("{0}{1}", ProgramFilesOEM2013, psAttIniFilename);

            return null;
        }
        /// <summary>
        /// The 2015 folders have no cached field of their own and are looked up only through these
        /// R20 getters.
        /// </summary>
        public static string getPsAttR20PathFilename()
        {
            string ProgramFiles2015 = getPsProgramFiles2015();

            if (Common.valid.str(ProgramFiles2015))
                return string.Format("{0}{1}", ProgramFiles2015, psAttIniFilename);

            return null;
        }
        public static string getPsAttR20OEMPathFilename()
        {
            string ProgramFilesOEM2015 = getPsProgramFilesOEM2015();

            if (Common.valid.str(ProgramFilesOEM2015))
                return string.Format("{0}{1}", ProgramFilesOEM2015, psAttIniFilename);

            return null;
        }

        /// <summary>
        /// Finds the "[PSCatalogsInstalledINI]" header and returns the text after '=' on the first
        /// later line containing '='. The key name is not checked, and once the header is seen that
        /// line may lie under a later section. getPsEnterpriseSupportFiles, getPsSyladsSymbols and
        /// the getPsProgramFiles methods repeat this scan with their own headers, each passing the
        /// value through Common.Methods.validateStrEndsWthBackslash.
        /// </summary>
        public static string getPsCatalogsInstalledINI()
        {
            string psPath;

            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string first = null;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[PSCatalogsInstalledINI]") first = line;
                    else
                        if (first != null && line.Contains("="))
                        {
                            psPath = line.Substring(line.IndexOf("=") + 1);
                            return Common.Methods.validateStrEndsWthBackslash(psPath);
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// With shortVersion true the argument is a code and is first turned into the full section
        /// name through getPsEnterpriseName; otherwise it is used as the section name itself. When
        /// no usable name results, an empty array is returned, not null.
        /// </summary>
        public static string[] getEnterpriseCatalogs(string enterpriseCode, bool shortVersion)
        {
            string[] sArray = new string[0];
            string fullName = "";

            if (shortVersion == true)
                fullName = getPsEnterpriseName(enterpriseCode);
            else
                fullName = enterpriseCode;

            if (Common.valid.str(fullName))
            {
                string pssPath = psSymbolsInstalledPathFilename;
                string sNumEntries = Common.Ini.IniReadValue(pssPath, fullName, "NumEntries");

                // The count is used only when the raw value contains '\0'; the text before the
                // first '\0' is taken as the count.
                if (sNumEntries.Contains('\0'))
                {
                    string[] s1 = sNumEntries.Split('\0');
                    string s = s1[0];
                    if (s != null && s.Length > 0)
                    {
                        // Example: NumEntries "3" makes num 4, so keys "1", "2" and "3" are read
                        // in order. Convert.ToInt16 throws on a non-numeric count.
                        int num = Convert.ToInt16(s1[0]);
                        num++;
                        for (int i = 1; i < num; i++)
                        {
                            string[] s2 = Common.Ini.IniReadValue(pssPath, fullName, i.ToString()).Split('\0');
                            sArray = (string[])Common.Methods.ResizeArray(sArray, sArray.Length + 1);
                            sArray[sArray.Length - 1] = s2[0];
                        }
                    }
                }
            }

            return sArray;
        } //end method

        /// <summary>
        /// Scans the enterprise's catalog entries for one whose first three characters equal
        /// catalogCode and returns the text from index 6, or null when none matches. Example: entry
        /// "ABC - Widgets" with code "ABC" gives "Widgets". shortVersion is passed through, so with
        /// true the first argument is a code.
        /// </summary>
        public static string getEnterpriseCatalogName(string enterpriseName, string catalogCode, bool shortVersion)
        {
            string enterpriseCode;

            if (Common.valid.str(enterpriseName))
            {
                string[] enterpriseCatalogs = getEnterpriseCatalogs(enterpriseName, shortVersion);

                if (shortVersion == true)
                    enterpriseCode = enterpriseName;
                else
                    enterpriseCode = getPsEnterpriseCode(enterpriseName);

                foreach (string s in enterpriseCatalogs)
                {
                    if (s.Substring(0, 3) == catalogCode)
                        return s.Substring(6);
                }
                            
            }
            return null;
        } //end method

        /// <summary>
        /// Reads the "Installed Manufacturers" section: NumEntries gives the count, and keys "1" up
        /// to that count give the names, kept in key order. Unlike getEnterpriseCatalogs, the count
        /// need not contain '\0'; the text before any '\0' is used either way.
        /// </summary>
        public static string[] getEnterprisesInstalled()
        {
            string psPath = psSymbolsInstalledPathFilename;
            string[] enterprises = new string[0];

            string sNumEntries = Common.Ini.IniReadValue(psPath, "Installed Manufacturers", "NumEntries");
            string[] s2 = sNumEntries.Split('\0');
            string s = s2[0];
            if (Common.valid.str(s))
            {
                int num = Convert.ToInt16(s);
                num++;
                for (int i = 1; i < num; i++)
                {
                    string[] s1 = Common.Ini.IniReadValue(psPath, "Installed Manufacturers", i.ToString()).Split('\0');
                    enterprises = (string[])Common.Methods.ResizeArray(enterprises, enterprises.Length + 1);
                    enterprises[enterprises.Length - 1] = s1[0];
                }
            }
            return enterprises;
        }
        /// <summary>
        /// Returns the 1-based position of an exact, case-sensitive match, which equals the INI key
        /// number the name was read from, or 0 when the name is not installed.
        /// </summary>
        public static int getInstalledEnterpriseIndex(string enterpriseName)
        {
            string[] allEnterprises = getEnterprisesInstalled();

            if (allEnterprises.Contains(enterpriseName))
                return Array.IndexOf(allEnterprises, enterpriseName) + 1;
            else
                return 0;
        }

        /// <summary>
        /// Builds the PlaceA path under ProgramData; the psPlaceAPathFilename field uses
        /// getPsPlaceAPathFilenameNew instead.
        /// </summary>
        public static string getPsPlaceAPathFilename()
        {
            return string.Format("{0}\\{1}", programDataFolder, psPlaceAFilename);
        }
        /// <summary>
        /// Same file name under the ApplicationData folder, the location the class reads PlaceA
        /// from.
        /// </summary>
        public static string getPsPlaceAPathFilenameNew()
        {
            return string.Format("{0}\\{1}", getApplicationDataFolder(), psPlaceAFilename);
        }

        public static string getPmCompanyName()
        {
            return string.Format("{0}, Inc.", pmName);
        }

        /// <summary>
        /// Maps a full enterprise name to its three-character code by finding a header whose text
        /// from index 4 equals " - NAME]" in upper case. Example: name "Widgets" builds " -
        /// WIDGETS]"; the line "[ABC - WIDGETS]" matches, so "ABC" is returned. The comparison is
        /// case-sensitive, so the header must already be upper case.
        /// </summary>
        public static string getPsEnterpriseCode(string enterpriseName)
        {
            string[] localSymbolsInstalledIni = readPsSymbolsInstalledIni();

            if (localSymbolsInstalledIni != null && localSymbolsInstalledIni.Length > 0)
            {
                string eName = string.Format(" - {0}]", enterpriseName.ToUpper());
                int len = eName.Length;
                foreach (string line in localSymbolsInstalledIni)
                {
                    // Contains guarantees the line is at least as long as eName, so Substring(4)
                    // cannot fail; the equality then fixes the prefix at exactly four characters,
                    // of which characters 1 to 3 are returned.
                    if (line.Contains(eName) && line.Substring(4) == eName)
                        return line.Substring(1, 3);
                }
            }
            return null;
        }

        /// <summary>
        /// Reverse of getPsEnterpriseCode: finds a line equal, ignoring case, to "Mfg=" plus the
        /// code, then walks upward to the nearest "[...]" header and returns its text without
        /// brackets. Example: header "[ABC - WIDGETS]" followed later by "Mfg=abc" gives "ABC -
        /// WIDGETS" for code "ABC", which getEnterpriseCatalogs then uses as a section name.
        /// </summary>
        public static string getPsEnterpriseName(string enterpriseCode)
        {
            string[] localSymbolsInstalledIni = readPsSymbolsInstalledIni();

            if (localSymbolsInstalledIni != null && localSymbolsInstalledIni.Length > 0)
            {
                string catFullName = string.Format("Mfg={0}", enterpriseCode.ToUpper());
                int len = catFullName.Length;

                for (int i = 0; i < localSymbolsInstalledIni.Length; i++)
                {
                    string line = localSymbolsInstalledIni[i];

                    if (Common.valid.str(line) && line.Length == len && string.Compare(line, catFullName, true) == 0)
                        for (int x = i - 1; x >= 0 && x <= i; x--)
                        {
                            string line2 = localSymbolsInstalledIni[x];
                            if (line2.Length > 1 && line2.Substring(0, 1) == "[" && line2.Substring(line2.Length - 1) == "]")
                                return line2.Substring(1, line2.Length - 2);
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// Value of the first '=' line after "[MfgSupportFiles]", the folder that
        /// getPsActiveEnterpriseXrfPathFilename places in front of the enterprise code.
        /// </summary>
        public static string getPsEnterpriseSupportFiles()
        {
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string first = null;
                string result;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[MfgSupportFiles]") first = line;
                    else
                        if (first != null && line.Contains("="))
                        {
                            result = line.Substring(line.IndexOf("=") + 1);
                            return Common.Methods.validateStrEndsWthBackslash(result);
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// Example: code "ABC" gives "ABCSMT" when SMT is true and "ABC" otherwise.
        /// </summary>
        public static string getPsmBaseFilenameNew(string enterpriseCode, bool SMT)
        {
            if (SMT == true)
                return string.Format("{0}SMT", enterpriseCode);
            else
                return string.Format("{0}", enterpriseCode);
        }

        /// <summary>
        /// Prefixes the first character of partNumber, so partNumber must be non-empty. Example:
        /// code "ABC", part "X100" and smt true give "XABCSMT", and the 2D and 3D names below
        /// append "2" and "3" to it.
        /// </summary>
        public static string getPsmPartialFilename(string enterpriseCode, string partNumber, bool smt)
        {
            return string.Format("{0}{1}", partNumber.Substring(0, 1), getPsmBaseFilenameNew(enterpriseCode, smt));
        }
        public static string getPsm2dFilename(string enterpriseCode, string partNumber, bool smt)
        {
            return string.Format("{0}2", getPsmPartialFilename(enterpriseCode, partNumber, smt));
        }
        public static string getPsm3dFilename(string enterpriseCode, string partNumber, bool smt)
        {
            return string.Format("{0}3", getPsmPartialFilename(enterpriseCode, partNumber, smt));
        }

        /// <summary>
        /// Scans for "[ProgramFiles2007]"; called both for the psProgramFiles2007 field and
        /// directly by getPsAttR17PathFilename.
        /// </summary>
        public static string getPsProgramFiles2007()
        {
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string first = null;
                string result;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFiles2007]") first = line;
                    else
                        if (first != null && line.Contains("="))
                        {
                            result = line.Substring(line.IndexOf("=") + 1);
                            return Common.Methods.validateStrEndsWthBackslash(result);
                        }
                }
            }
            return null;
        }
        public static string getPsProgramFiles2010()
        {
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string first = null;
                string result;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFiles2010]") first = line;
                    else
                        if (first != null && line.Contains("="))
                        {
                            result = line.Substring(line.IndexOf("=") + 1);
                            return Common.Methods.validateStrEndsWthBackslash(result);
                        }
                }
            }
            return null;
        }
        public static string getPsProgramFiles2013()
        {
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string first = null;
                string result;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFiles2013]") first = line;
                    else
                        if (first != null && line.Contains("="))
                        {
                            result = line.Substring(line.IndexOf("=") + 1);
                            return Common.Methods.validateStrEndsWthBackslash(result);
                        }
                }
            }
            return null;
        }
        public static string getPsProgramFilesOEM2013()
        {
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string first = null;
                string result;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFilesOEM2013]") first = line;
                    else
                        if (first != null && line.Contains("="))
                        {
                            result = line.Substring(line.IndexOf("=") + 1);
                            return Common.Methods.validateStrEndsWthBackslash(result);
                        }
                }
            }
            return null;
        }

        public static string getPsProgramFiles2015()
        {
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string first = null;
                string result;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFiles2015]") first = line;
                    else
                        if (first != null && line.Contains("="))
                        {
                            result = line.Substring(line.IndexOf("=") + 1);
                            return Common.Methods.validateStrEndsWthBackslash(result);
                        }
                }
            }
            return null;
        }
        public static string getPsProgramFilesOEM2015()
        {
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string first = null;
                string result;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[ProgramFilesOEM2015]") first = line;
                    else
                        if (first != null && line.Contains("="))
                        {
                            result = line.Substring(line.IndexOf("=") + 1);
                            return Common.Methods.validateStrEndsWthBackslash(result);
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// The error branches report through Common.Methods.Message and return null rather than
        /// throwing; the reader that follows then treats the path as missing.
        /// </summary>
        public static string getPsProgramFilesCADCAT()
        {
            if (Common.valid.str(psSymbolsInstalledFilename))
            {
                if (Common.valid.str(psCatalogsInstalledINI))
                    return getPsProgramFilesCADCATValidate(psCatalogsInstalledINI, psSymbolsInstalledFilename);
                else
                {
                    Exception exc = new Exception(string.Format("The {0} folder path for {1} is invalid.", psName, psSymbolsInstalledFilename));
                    Common.Methods.Message(exc);
                }
            }
            else
            {
                Exception exc = new Exception(string.Format("The {0} code file name for psSymbolsInstalled.ini is invalid.", psName));
                Common.Methods.Message(exc);
            }

            return null;
        }
        /// <summary>
        /// Treats the catalogs folder value as a format string: {0} becomes the second argument,
        /// {1} pmName and {2} psName. The expanded folder must pass Common.valid.folder, and the
        /// file named psSymbolsInstalledFilename inside it must pass Common.valid.file, otherwise
        /// null. Braces that are not valid placeholders make string.Format throw FormatException.
        /// </summary>
        public static string getPsProgramFilesCADCATValidate(string folderString, string tempPath)
        {
            string result1 = "{0}\\{1}";
            string result2 = string.Format(folderString, tempPath, pmName, psName);

            if (Common.valid.folder(result2))
            {
                string result3 = string.Format(result1, result2, psSymbolsInstalledFilename);

                if (Common.valid.file(result3))
                    return result3;
            }
            return null;
        }

        public static string getPsSymbolsActivePathFilename()
        {
            return string.Format("{0}\\{1}", roamingFolder, psSymbolsActiveFilename);
        }

        public static string getPsSymbolsPointerPathFilename()
        {
            return string.Format("{0}\\{1}", programDataFolder, psSymbolsPointerFilename);
        }

        public static string getPsSyladsSymbols()
        {
            if (psSymbolsPointerIni != null && psSymbolsPointerIni.Length > 0)
            {
                string first = null;
                string result;
                foreach (string line in psSymbolsPointerIni)
                {
                    if (line == "[SyladsSymbols]") first = line;
                    else
                        if (first != null && line.Contains("="))
                        {
                            result = line.Substring(line.IndexOf("=") + 1);
                            return Common.Methods.validateStrEndsWthBackslash(result);
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds Documents, then psName, then sTypicals from the cached fields, so those settings
        /// must be initialized first.
        /// </summary>
        public static string getPsTypicalsPath()
        {
            return string.Format("{0}\\{1}\\{2}", windowsMyDocumentsFolder, psName, sTypicals);
        }
        public static string getPsZipCopyFilesPath()
        {
            return string.Format("{0}\\{1}\\{2}\\{3}", windowsMyDocumentsFolder, psName, sZip, sFilesToCopy);
        }
        /// <summary>
        /// Parent of the zip copy-files path: both start with Documents, psName and sZip.
        /// </summary>
        public static string getSyneTraPath()
        {
            return string.Format("{0}\\{1}\\{2}", windowsMyDocumentsFolder, psName, sZip);
        }

        #endregion Methods

        #region moved up first to solve method errors in 5.5.0.0

        /// <summary>
        /// Same value as getApplicationDataFolder; both append a fixed subfolder to the per-user
        /// roaming application data folder, while getProgramDataFolder uses the machine-wide common
        /// application data folder.
        /// </summary>
        public static string getRoamingFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\LanleVel";
        }

        public static string getProgramDataFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\LanleVel";
        }

        public static string getApplicationDataFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\LanleVel";
        }

        /// <summary>
        /// Environment.SpecialFolder.Personal resolves to the user's Documents folder.
        /// </summary>
        public static string getWindowsMyDocumentsFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
        public static string getWindowsTempFolder()
        {
            return System.IO.Path.GetTempPath();
        }
        #endregion

        #region Reading Methods

        /// <summary>
        /// Keeps lines whose key is one or two characters long, recognised by '=' at index 1 or 2,
        /// and returns their values in file order. Example: "5=Alpha" gives "Alpha" and "12=Beta"
        /// gives "Beta", while "Name=X" is skipped. Returns null when psSymbolsActiveIni is null or
        /// empty.
        /// </summary>
        public static string[] readActiveCatalogs()
        {
            if (psSymbolsActiveIni != null && psSymbolsActiveIni.Count() > 0)
            {
                string[] dbFile = new string[0];
                foreach (string line in psSymbolsActiveIni)
                {
                    if ((line.Length > 1 && line.Substring(1, 1) == "=") || (line.Length > 2 && line.Substring(2, 1) == "="))
                    {
                        dbFile = (string[])Common.Methods.ResizeArray(dbFile, dbFile.Length + 1);
                             // Index 1 is tested first, so a line such as "5==x" keeps "=x".
                             if (line.Substring(1, 1) == "=") dbFile[dbFile.Length - 1] = line.Substring(2);
                        else if (line.Substring(2, 1) == "=") dbFile[dbFile.Length - 1] = line.Substring(3);
                    }
                }

                return dbFile;
            }
            return null;
        }
        /// <summary>
        /// Reads every line of the roaming active INI. Only a missing file or a caught
        /// FileNotFoundException reaches the end, where FileDoesNotExistMsg ends the process; other
        /// IO exceptions propagate to the caller.
        /// </summary>
        public static string[] readPSSymbolsActiveIni()
        {
            string psPath = psSymbolsActivePathFilename;

            if (existPsSymbolsActiveIni(psPath))
            {
                try
                {
                    System.IO.StreamReader s;
                    s = System.IO.File.OpenText(psPath);

                    int i = 0;
                    string line;
                    string[] fileStr = new string[0];

                    // Each line goes into a new last slot; an empty file returns an empty array,
                    // not null.
                    while (null != (line = s.ReadLine()))
                    {
                        fileStr = (string[])Common.Methods.ResizeArray(fileStr, fileStr.Length + 1);
                        fileStr[i] = line;
                        i++;
                    }
                    s.Close();

                    return fileStr;
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    MessageBox.Show(ex.Message, string.Format("{0} Error", psName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            FileDoesNotExistMsg(psSymbolsActiveFilename, psPath);

            return null;
        }
        /// <summary>
        /// Same reading steps as readPSSymbolsActiveIni, applied to the pointer INI in ProgramData.
        /// </summary>
        public static string[] readPSSymbolsPointerIni()
        {
            string psPath = psSymbolsPointerPathFilename;

            if (existPsSymbolsPointerIni(psPath))
            {
                try
                {
                    System.IO.StreamReader s;
                    s = System.IO.File.OpenText(psPath);

                    int i = 0;
                    string line;
                    string[] fileStr = new string[0];

                    while (null != (line = s.ReadLine()))
                    {
                        fileStr = (string[])Common.Methods.ResizeArray(fileStr, fileStr.Length + 1);
                        fileStr[i] = line;
                        i++;
                    }
                    s.Close();

                    return fileStr;
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    MessageBox.Show(ex.Message, string.Format("{0} Error", psName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            FileDoesNotExistMsg(psSymbolsPointerFilename, psPath);

            return null;
        }

        /// <summary>
        /// For each line with exactly four comma-separated fields, keeps its first two fields, each
        /// followed by a comma; "A,B,C,D" becomes "A,B,". The array starts with one null slot that
        /// the first match fills, so a file with no matches returns a one-element array holding
        /// null. Any exception shows a message and returns what was collected so far.
        /// </summary>
        public static string[] readXRF(string filePath)
        {
            string[] sData = new string[1];

            try
            {
                StreamReader fileInStream = File.OpenText(filePath);

                // The filePath parameter is reused to hold each line and then its shortened text.
                while (null != (filePath = fileInStream.ReadLine()))
                {
                    string[] sTemp = filePath.Split(',');

                    if (sTemp.Count() == 4)
                    {
                        filePath = string.Format("{0},{1},", sTemp[0], sTemp[1]);

                        if (sData[0] == null)
                            sData[0] = filePath;
                        else
                        {
                            sData = (string[])Common.Methods.ResizeArray(sData, sData.Count() + 1);
                            sData[sData.Count() - 1] = filePath;
                        }
                    }
                }

                fileInStream.Close();
                fileInStream.Dispose();
            }
            catch
            {
                MessageBox.Show("The reading of the XDF file failed.", "XRF Creator", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return sData;
        } //end method
        /// <summary>
        /// Filters psSymbolsActiveIni exactly as readActiveCatalogs does and returns the same
        /// values, or null when the cached file is null or empty.
        /// </summary>
        public static string[] readXrfData()
        {
            System.Data.DataTable dt = new System.Data.DataTable("XrfData");

            if (psSymbolsActiveIni != null && psSymbolsActiveIni.Count() > 0)
            {
                string[] dbFile = new string[0];
                foreach (string line in psSymbolsActiveIni)
                {
                    if ((line.Length > 1 && line.Substring(1, 1) == "=") || (line.Length > 2 && line.Substring(2, 1) == "="))
                    {
                        dbFile = (string[])Common.Methods.ResizeArray(dbFile, dbFile.Length + 1);
                        if (line.Substring(1, 1) == "=") dbFile[dbFile.Length - 1] = line.Substring(2);
                        else if (line.Substring(2, 1) == "=") dbFile[dbFile.Length - 1] = line.Substring(3);
                    }
                }

                return dbFile;
            }
            return null;
        }

        /// <summary>
        /// Reads the whole PlaceA file through Common.Files.readFile; when it is missing,
        /// FileDoesNotExistMsg ends the process instead of returning.
        /// </summary>
        public static string[] readPsPlaceAIni()
        {
            string psPath = psPlaceAPathFilename;

            if (existPsPlaceAIni(psPath))
                return Common.Files.readFile(psPath);
            else
                FileDoesNotExistMsg(psPlaceAFilename, psPath);

            return null;
        }
        /// <summary>
        /// Reads the installed-symbols file again on each call; getPsEnterpriseCode and
        /// getPsEnterpriseName call this rather than using the cached psSymbolsInstalledIni.
        /// </summary>
        public static string[] readPsSymbolsInstalledIni()
        {
            string psPath = psSymbolsInstalledPathFilename;

            if (existPsSymbolsInstalled(psPath))
            {
                return Common.Files.readFile(psPath);
            }
            else
                FileDoesNotExistMsg(psSymbolsInstalledFilename, psPath);

            return null;
        }

        #endregion Reading Methods

        #region msgs

        /// <summary>
        /// Shows a modal error naming the file and its location, then calls Environment.Exit(0), so
        /// the process ends with exit code 0 and no code after any call to this method runs.
        /// </summary>
        public static void FileDoesNotExistMsg(string fileName, string fileLocation)
        {
            MessageBox.Show("Cannot find " + fileName + " file at this location: \r\n" + fileLocation + "\r\r\n " + "ProjectSymbols will be terminated. \r\r\n " + "Please call LanleVel for support.", "File does not exists", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Environment.Exit(0);
        }

        #endregion msgs
    } //end class Methods
} //end namespace
