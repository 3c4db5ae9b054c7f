/*
 * Turns the lines of an origins listing into pairs of paths: for each listed path, the copy
 * extracted into a temporary folder and the location named in the listing. Lines without a leading
 * tab are section headers, matched against six header strings from the settings. Lines with a
 * leading tab are paths, filed under the section whose header was seen last, provided the headers
 * came in the order drawing, sif, cif, prj, sot, dis. FilePathOrigins does the parsing in its
 * constructor. FileOriginDestination and DirectoryOriginDestination each hold one file or folder
 * pair, with an existence check made once when the pair is built.
 */
using System.Collections.Generic;
using System.IO;
using Common;
using prideRa.Properties;

namespace prideRa
{
    public class FilePathOrigins
    {
        /// <summary>
        /// The header strings are read from the settings once into static fields. A header line
        /// must equal one of them in full, ignoring case, so leading or trailing spaces prevent a
        /// match.
        /// </summary>
        public static string sDwgFile = Settings.Default.sDwgFile;
        public static string sSifFiles = Settings.Default.sSifFiles;
        public static string sCifFiles = Settings.Default.sCifFiles;
        public static string sPrjFolders = Settings.Default.sPrjFolders;
        public static string sSotFiles = Settings.Default.sSotFiles;
        public static string sDisFiles = Settings.Default.sDisFiles;

        private FileOriginDestination _dwgFile;
        private List<FileOriginDestination> _sifFiles;
        private List<FileOriginDestination> _cifFiles;
        private List<DirectoryOriginDestination> _prjFolders;
        private List<FileOriginDestination> _sotFiles;
        private List<FileOriginDestination> _disFiles;

        /// <summary>
        /// Each list property is null rather than empty when the listing named no entry for it, so
        /// callers test for null before iterating.
        /// </summary>
        public FileOriginDestination dwgFile { get { return _dwgFile; } set { _dwgFile = value; } }
        public List<FileOriginDestination> sifFiles { get { return _sifFiles; } set { _sifFiles = value; } }
        public List<FileOriginDestination> cifFiles { get { return _cifFiles; } set { _cifFiles = value; } }
        public List<DirectoryOriginDestination> prjFolders { get { return _prjFolders; } set { _prjFolders = value; } }
        public List<FileOriginDestination> sotFiles { get { return _sotFiles; } set { _sotFiles = value; } }
        public List<FileOriginDestination> disFiles { get { return _disFiles; } set { _disFiles = value; } }

        /// <summary>
        /// Set to true only when all six headers were found; any section may still have no paths
        /// under it.
        /// </summary>
        public bool bIsValid = false;

        /// <summary>
        /// tempDI is the folder the archive was extracted into and linesRead is the listing. When
        /// linesRead is null or empty, every property stays null and bIsValid stays false.
        /// </summary>
        public FilePathOrigins(DirectoryInfo tempDI, string[] linesRead)
        {
            //Get File Origins
            if (linesRead != null && linesRead.Length > 0)
            {
                // There is one flag per header, and the loop only ever sets them, so the set of
                // true flags records how far through the header sequence the parse has got.
                bool bDwgFile = false;
                bool bSifFiles = false;
                bool bCifFiles = false;
                bool bPrjFolders = false;
                bool bSotFiles = false;
                bool bDisFiles = false;
                // Placeholder drawing pair, replaced when a path line arrives in the drawing
                // section; each later drawing path replaces the previous one, so only the last is
                // kept.
                FileOriginDestination fodDwgFile = new FileOriginDestination("", "");
                List<FileOriginDestination> sifFiles = new List<FileOriginDestination>();
                List<FileOriginDestination> cifFiles = new List<FileOriginDestination>();
                List<DirectoryOriginDestination> prjFolders = new List<DirectoryOriginDestination>();
                List<FileOriginDestination> sotFiles = new List<FileOriginDestination>();
                List<FileOriginDestination> disFiles = new List<FileOriginDestination>();

                for (int i = 0; i < linesRead.Length; i++)
                {
                    string sLine = linesRead[i];
                    string sTab = null;
                    //Check if tab is used
                    if (sLine.Length >= 1) sTab = sLine.Substring(0, 1);
                    if (valid.str(sTab))
                    {
                        // A leading tab marks a path line, and everything after that single tab is
                        // taken as the path. Any other line is compared whole against the six
                        // header strings, ignoring case; a match sets that header's flag, and an
                        // unmatched line is ignored.
                        if (string.Compare(sTab, "\t", true) == 0)
                        {
                            //Check for valid and single tabs or no tabs for Paths
                            string sPath = sLine.Substring(1);
                            string sNoTab = null;
                            // The two characters after the tab are checked for "No" in any case,
                            // so a line such as "\tNone", or any path starting with those two
                            // letters, is skipped in every section.
                            if (sLine.Length >= 3) sNoTab = sLine.Substring(1, 2);
                            bool bInvalid = false;
                            if (valid.str(sNoTab)) bInvalid = string.Compare(sNoTab, "No", true) == 0; //If no is used then an invalid object
                            // Each branch requires an exact pattern of flags: the headers up to
                            // its own are set and all later ones are unset. With headers in the
                            // order drawing, sif, cif, prj, sot, dis, this files a path under the
                            // last header read. A path read before the drawing header matches no
                            // branch and is dropped. Headers in another order send paths to a
                            // section other than the last header, or to none.
                            if (!bInvalid && (bDwgFile != false && bSifFiles != true && bCifFiles != true && bPrjFolders != true && bSotFiles != true && bDisFiles != true))
                            {
                                FileInfo dwgOriginFI = new FileInfo(sPath);
                                // The temporary copy is located by file name alone, directly
                                // inside tempDI. For example, "\tC:\Jobs\A\plan.dwg" pairs with
                                // "<temp>\plan.dwg", so two listed files with the same name map to
                                // the same temporary file.
                                FileInfo dwgDestinationFI = new FileInfo(string.Format("{0}\\{1}", tempDI.FullName, dwgOriginFI.Name));
                                // The temporary file is passed as fileOrigin and the listed path
                                // as fileDestination, so a later copy runs from the extracted file
                                // back to the listed location.
                                fodDwgFile = new FileOriginDestination(dwgDestinationFI, dwgOriginFI); 
                            }
                            else if (!bInvalid && (bDwgFile != false && bSifFiles != false && bCifFiles != true && bPrjFolders != true && bSotFiles != true && bDisFiles != true))
                            {
                                //Populate Sif File Origin Destination
                                FileInfo dwgOriginFI = new FileInfo(sPath);
                                FileInfo dwgDestinationFI = new FileInfo(string.Format("{0}\\{1}", tempDI.FullName, dwgOriginFI.Name));
                                sifFiles.Add(new FileOriginDestination(dwgDestinationFI, dwgOriginFI));
                            }
                            else if (!bInvalid && (bDwgFile != false && bSifFiles != false && bCifFiles != false && bPrjFolders != true && bSotFiles != true && bDisFiles != true))
                            {
                                //Populate Cif File Origin Destination
                                FileInfo dwgOriginFI = new FileInfo(sPath);
                                FileInfo dwgDestinationFI = new FileInfo(string.Format("{0}\\{1}", tempDI.FullName, dwgOriginFI.Name));
                                cifFiles.Add(new FileOriginDestination(dwgDestinationFI, dwgOriginFI));
                            }
                            else if (!bInvalid && (bDwgFile != false && bSifFiles != false && bCifFiles != false && bPrjFolders != false && bSotFiles != true && bDisFiles != true))
                            {
                                //Populate Prj Folder Origin Destination
                                DirectoryInfo prjOriginDI = new DirectoryInfo(sPath);
                                // Folders pair the same way, by folder name directly inside
                                // tempDI.
                                DirectoryInfo prjDestinationDI = new DirectoryInfo(string.Format("{0}\\{1}", tempDI.FullName, prjOriginDI.Name));
                                prjFolders.Add(new DirectoryOriginDestination(prjDestinationDI, prjOriginDI));
                            }
                            else if (!bInvalid && (bDwgFile != false && bSifFiles != false && bCifFiles != false && bPrjFolders != false && bSotFiles != false && bDisFiles != true))
                            {
                                //Populate Sot File Origin Destination
                                FileInfo dwgOriginFI = new FileInfo(sPath);
                                FileInfo dwgDestinationFI = new FileInfo(string.Format("{0}\\{1}", tempDI.FullName, dwgOriginFI.Name));
                                sotFiles.Add(new FileOriginDestination(dwgDestinationFI, dwgOriginFI));
                            }
                            else if (!bInvalid && (bDwgFile != false && bSifFiles != false && bCifFiles != false && bPrjFolders != false && bSotFiles != false && bDisFiles != false))
                            {
                                //Populate Dis File Origin Destination
                                FileInfo dwgOriginFI = new FileInfo(sPath);
                                FileInfo dwgDestinationFI = new FileInfo(string.Format("{0}\\{1}", tempDI.FullName, dwgOriginFI.Name));
                                disFiles.Add(new FileOriginDestination(dwgDestinationFI, dwgOriginFI));
                            }
                        }
                        else if (string.Compare(sLine, sDwgFile, true) == 0) { bDwgFile = true; }
                        else if (string.Compare(sLine, sSifFiles, true) == 0) { bSifFiles = true; }
                        else if (string.Compare(sLine, sCifFiles, true) == 0) { bCifFiles = true; }
                        else if (string.Compare(sLine, sPrjFolders, true) == 0) { bPrjFolders = true; }
                        else if (string.Compare(sLine, sSotFiles, true) == 0) { bSotFiles = true; }
                        else if (string.Compare(sLine, sDisFiles, true) == 0) { bDisFiles = true; }
                    }
                }

                //Update
                if (fodDwgFile.fileOrigin != null && fodDwgFile.fileOrigin.Exists) dwgFile = fodDwgFile;
                else dwgFile = null;

                // The drawing pair above is kept only when its extracted file exists in tempDI.
                // The lists here are kept whenever they hold at least one entry, with no existence
                // check, and an empty list becomes null.
                if (sifFiles.Count > 0) this.sifFiles = sifFiles;
                else this.sifFiles = null;

                if (cifFiles.Count > 0) this.cifFiles = cifFiles;
                else this.cifFiles = null;

                if (prjFolders.Count > 0) this.prjFolders = prjFolders;
                else this.prjFolders = null;

                if (sotFiles.Count > 0) this.sotFiles = sotFiles;
                else this.sotFiles = null;

                if (disFiles.Count > 0) this.disFiles = disFiles;
                else this.disFiles = null;

                //Determine if valid
                if (bDwgFile && bSifFiles && bCifFiles && bPrjFolders && bSotFiles && bDisFiles) bIsValid = true;
            }
        }
    }

    /// <summary>
    /// Pairs a source file with a target file. valid is worked out once, in the constructor, and is
    /// not refreshed if either file is later created or deleted.
    /// </summary>
    public class FileOriginDestination
    {
        public FileInfo fileOrigin = null;
        public FileInfo fileDestination = null;
        public bool valid = false;

        /// <summary>
        /// A path that Common.valid.str rejects leaves the matching FileInfo null, which makes
        /// valid false.
        /// </summary>
        public FileOriginDestination(string originPath, string destinationPath)
        {
            if (Common.valid.str(originPath)) fileOrigin = new FileInfo(originPath);
            if (Common.valid.str(destinationPath)) fileDestination = new FileInfo(destinationPath);
            valid = isValid();
        }

        public FileOriginDestination(FileInfo _fileOrigin, FileInfo _fileDestination)
        {
            fileOrigin = _fileOrigin;
            fileDestination = _fileDestination;
            valid = isValid();
        }

        private bool isValid()
        {
            bool bValid = false;
            // Both files must exist at construction time. For pairs built by FilePathOrigins, this
            // means the listed location must already hold a file as well.
            if (fileOrigin != null && fileOrigin.Exists && fileDestination != null && fileDestination.Exists) bValid = true;
            return bValid;
        }
    }

    /// <summary>
    /// The folder counterpart of FileOriginDestination, with the same one-time existence check on
    /// both folders.
    /// </summary>
    public class DirectoryOriginDestination
    {
        public DirectoryInfo directoryOrigin = null;
        public DirectoryInfo directoryDestination = null;
        public bool valid = false;
        public DirectoryOriginDestination(string originPath, string destinationPath)
        {
            if (Common.valid.str(originPath)) directoryOrigin = new DirectoryInfo(originPath);
            if (Common.valid.str(destinationPath)) directoryDestination = new DirectoryInfo(destinationPath);
            valid = isValid();
        }
        
        public DirectoryOriginDestination(DirectoryInfo _directoryOrigin, DirectoryInfo _directoryDestination)
        {
            directoryOrigin = _directoryOrigin;
            directoryDestination = _directoryDestination;
            valid = isValid();
        }

        private bool isValid()
        {
            bool bValid = false;
            if (directoryOrigin != null && directoryOrigin.Exists && directoryDestination != null && directoryDestination.Exists) bValid = true;
            return bValid;
        }
    }
}
