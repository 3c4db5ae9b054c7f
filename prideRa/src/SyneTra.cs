/*
 * Packages the active, saved drawing and its related files into one compressed .pws archive, then
 * opens the output folder or starts an email with it. syneTraMethod checks that the drawing is
 * titled, makes sure the archive folder and a staging copy folder both exist, and empties them. It
 * then shows syneTraForm modally. The dialog's results come back through this class's public
 * static fields, which the method reads only after the dialog closes. Everything is then copied
 * into the staging folder, a hidden manifest of source paths is written there, and the staging
 * folder is compressed into the archive folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

using SevenZip;

using aCommon;
using Common;
using psAcCommon;
using psCommon;
using prideRa;

namespace prideRa
{
    public class SyneTra
    {
        /// <summary>
        /// Forms the last part of regFolder, so a company name of X gives the registry-style subkey
        /// path Software\X\syneTra.
        /// </summary>
        public static string softwareName = "syneTra";
        public static string regFolder = string.Concat(@"Software\", psCommon.Methods.companyName, @"\", softwareName);

        /// <summary>
        /// Set by syneTraForm; a null or invalid name after OK means nothing is packaged.
        /// </summary>
        public static string archiveName = null;
        /// <summary>
        /// These lists are cleared before the dialog and read after it, so they must be filled
        /// while the dialog is open. A null or empty list copies nothing for that section and
        /// writes a "No" entry in the manifest instead.
        /// </summary>
        public static FileInfo[] sifFiles    = null;
        public static FileInfo[] cifFiles    = null;
        public static DirectoryInfo[] prjFolders = null;
        public static FileInfo[] sotFiles    = null;
        public static FileInfo[] disFiles    = null;

        /// <summary>
        /// Section headings for the manifest, read once from the settings when the class is first
        /// used.
        /// </summary>
        public static string sDwgFile = Properties.Settings.Default.sDwgFile;
        public static string sSifFiles = Properties.Settings.Default.sSifFiles;
        public static string sCifFiles = Properties.Settings.Default.sCifFiles;
        public static string sPrjFolders = Properties.Settings.Default.sPrjFolders;
        public static string sSotFiles = Properties.Settings.Default.sSotFiles;
        public static string sDisFiles = Properties.Settings.Default.sDisFiles;

        /// <summary>
        /// These are read after the archive is built. openFolder is checked first, so when both are
        /// true only the folder is opened and no email is started.
        /// </summary>
        public static bool openFolder = true;
        public static bool emailZip = false;

        public static void syneTraMethod()
        {
            // if static values are not nulled, some of the old values might get used if the current dwg does not have the specific file
            sifFiles = null;
            cifFiles = null;
            prjFolders = null;
            sotFiles = null;
            disFiles = null;

            // The command runs only when this returns 1. Any other value ends with the
            // unsaved-drawing alert, and nothing on disk is touched.
            if (aCommon.SysVarsGet.getDwgTitled() == 1)
            {
                DirectoryInfo dirInfPsZip = psAcCommon.Methods.makeSyneTraFolder();
                DirectoryInfo dirInfPsZipCopy = psAcCommon.Methods.makePsZipCopyFilesFolder();

                if (dirInfPsZip.Exists && dirInfPsZipCopy.Exists)
                {
                    // Both folders are emptied before the dialog so the archive holds only files
                    // from this run. If either delete fails, the command stops with an alert.
                    if (psAcCommon.Methods.deleteAllInSyneTraFolder() && psAcCommon.Methods.deleteAllInPsZipCopyFilesFolder())
                    {
                        // these values should be reset each time the command is run so that it will not automatically default to true or false
                        // because of a previous check
                        openFolder = true;
                        emailZip = false;

                        // open a form
                        syneTraForm form = new syneTraForm();
                        form.StartPosition = FormStartPosition.CenterParent;
                        Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, form, true);

                        // If the dialog is cancelled, or OK is pressed with an archiveName that
                        // Common.valid.str rejects, the command ends quietly and leaves both
                        // folders empty.
                        if (form.DialogResult == DialogResult.OK && Common.valid.str(archiveName))
                        {
                            string dwgPath = string.Format("{0}{1}", aCommon.SysVarsGet.getDwgPrefix(), aCommon.SysVarsGet.getDwgName());
                            FileInfo dwgInfo = new FileInfo(dwgPath);

                            // When the database reports unsaved changes, it is saved over its own
                            // path first. The copy made below is then the current state rather
                            // than the last saved file.
                            if (aCommon.SysVarsGet.getDbMod() > 0)
                            { Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.SaveAs(dwgInfo.FullName, DwgVersion.Current); }

                            if (dwgInfo.Exists)
                            {
                                // Every copy overwrites a same-named file in the staging folder.
                                // Two sources with the same file name therefore leave one file,
                                // and the one copied later wins.
                                dwgInfo.CopyTo(string.Format("{0}\\{1}", dirInfPsZipCopy.FullName, dwgInfo.Name), true);

                                string sOrignsFilePath = prideRa.Properties.Settings.Default.sOriginsFilePath;
                                string psZipOrgnsPath = string.Format("{0}\\{1}", dirInfPsZipCopy.FullName, sOrignsFilePath);
                                // The manifest sits inside the staging folder so it is packed with
                                // the files. Each section is a heading line followed by
                                // tab-indented lines. For example, two sif files give the
                                // sSifFiles heading followed by two lines, each a tab and that
                                // file's full source path. A null or empty list gives the heading,
                                // then a line of tab, "No " and the heading again.
                                using (StreamWriter streamWriter = new StreamWriter(psZipOrgnsPath))
                                {
                                    string strNo = "\r\n\tNo {0}";

                                    // The drawing section always has exactly one entry, because
                                    // this point is reached only when the drawing file exists.
                                    streamWriter.Write(SyneTra.sDwgFile);
                                    streamWriter.Write(string.Format("\r\n\t{0}", dwgInfo.FullName));

                                    streamWriter.Write(string.Format("\r\n{0}", sSifFiles));
                                    if (SyneTra.sifFiles != null && SyneTra.sifFiles.Count() > 0)
                                    {
                                        for (int i = 0; i < SyneTra.sifFiles.Count(); i++)
                                        {
                                            string sifFileCopyName = string.Format("{0}\\{1}", dirInfPsZipCopy.FullName, sifFiles[i].Name);
                                            SyneTra.sifFiles[i].CopyTo(sifFileCopyName, true);

                                            streamWriter.Write(string.Format("\r\n\t{0}", sifFiles[i].FullName));
                                        }
                                    }
                                    else streamWriter.Write(string.Format(strNo, sSifFiles));

                                    streamWriter.Write(string.Format("\r\n{0}", sCifFiles));
                                    if (SyneTra.cifFiles != null && SyneTra.cifFiles.Count() > 0)
                                    {
                                        for (int i = 0; i < SyneTra.cifFiles.Count(); i++)
                                        {
                                            string cifFileCopyName = string.Format("{0}\\{1}", dirInfPsZipCopy.FullName, cifFiles[i].Name);
                                            SyneTra.cifFiles[i].CopyTo(string.Format("{0}\\{1}", dirInfPsZipCopy.FullName, cifFiles[i].Name), true);

                                            streamWriter.Write(string.Format("\r\n\t{0}", cifFiles[i].FullName));
                                        }
                                    }
                                    else streamWriter.Write(string.Format(strNo, sCifFiles));

                                    streamWriter.Write(string.Format("\r\n{0}", sPrjFolders));
                                    if (SyneTra.prjFolders != null && SyneTra.prjFolders.Count() > 0)
                                    {
                                        for (int i = 0; i < SyneTra.prjFolders.Count(); i++)
                                        {
                                            // Each project folder goes into a staging subfolder of
                                            // the same name, and that subfolder is deleted and
                                            // recreated before the copy. If two project folders
                                            // share a name, only the later one's contents remain.
                                            string prjFolderCopyPath = string.Format("{0}\\{1}", dirInfPsZipCopy.FullName, prjFolders[i].Name);

                                            // Any existing copy of the folder is removed first so
                                            // stale files are not packaged.
                                            if (!Directory.Exists(prjFolderCopyPath)) { Directory.CreateDirectory(prjFolderCopyPath); }
                                            else
                                            {
                                                Directory.Delete(prjFolderCopyPath, true);
                                                if (!Directory.Exists(prjFolderCopyPath)) { Directory.CreateDirectory(prjFolderCopyPath); }
                                            }

                                            Common.Files.copyDirectory(prjFolders[i].FullName, prjFolderCopyPath, true);

                                            streamWriter.Write(string.Format("\r\n\t{0}", prjFolders[i].FullName));
                                        }
                                    }
                                    else streamWriter.Write(string.Format("\r\n\tNo {0}", sPrjFolders));

                                    streamWriter.Write(string.Format("\r\n{0}", sSotFiles));
                                    if (SyneTra.sotFiles != null && SyneTra.sotFiles.Count() > 0)
                                    {
                                        for (int i = 0; i < SyneTra.sotFiles.Count(); i++)
                                        {
                                            string sotFileCopyName = string.Format("{0}\\{1}", dirInfPsZipCopy.FullName, sotFiles[i].Name);
                                            SyneTra.sotFiles[i].CopyTo(string.Format("{0}\\{1}", dirInfPsZipCopy.FullName, sotFiles[i].Name), true);

                                            streamWriter.Write(string.Format("\r\n\t{0}", sotFiles[i].FullName));
                                        }
                                    }
                                    else streamWriter.Write(string.Format(strNo, sSotFiles));

                                    streamWriter.Write(string.Format("\r\n{0}", sDisFiles));
                                    if (SyneTra.disFiles != null && SyneTra.disFiles.Count() > 0)
                                    {
                                        for (int i = 0; i < SyneTra.disFiles.Count(); i++)
                                        {
                                            string disFileCopyName = string.Format("{0}\\{1}", dirInfPsZipCopy.FullName, disFiles[i].Name);
                                            SyneTra.disFiles[i].CopyTo(string.Format("{0}\\{1}", dirInfPsZipCopy.FullName, disFiles[i].Name), true);

                                            streamWriter.Write(string.Format("\r\n\t{0}", disFiles[i].FullName));
                                        }
                                    }
                                    else streamWriter.Write(string.Format(strNo, sDisFiles));
                                }
                                // The manifest is hidden only after the using block has closed the
                                // writer. It is still in the staging folder that is compressed
                                // next.
                                FileInfo psZipOrgnsInfo = new FileInfo(psZipOrgnsPath);
                                if (psZipOrgnsInfo.Exists) { File.SetAttributes(psZipOrgnsPath, FileAttributes.Hidden); }

                                // compress copied file into PsZip directory
                                string psZipFileName = string.Format("{0}\\{1}.pws", dirInfPsZip.FullName, archiveName);

                                // Compresses the whole staging folder into the archive folder as
                                // archiveName plus .pws, so Job1 gives Job1.pws. The staging
                                // copies stay until the next run empties them.
                                SevenZipCompressor szc = new SevenZipCompressor();
                                szc.CompressDirectory(dirInfPsZipCopy.FullName, psZipFileName);

                                // open folder or email?
                                if (openFolder) { Common.Directories.openFolder(dirInfPsZip.FullName); }
                                else if (emailZip)
                                {
                                    // Both branches attach the archive and open a mail popup with
                                    // archiveName as the first argument. The second argument is
                                    // the archive path when prjFolders is not null and an empty
                                    // string otherwise.
                                    if (SyneTra.prjFolders != null)
                                    {
                                        Common.Email eml = new Common.Email();
                                        eml.AddAttachment(psZipFileName);
                                        eml.SendMailPopup(archiveName, psZipFileName);
                                    }
                                    else
                                    {
                                        Common.Email eml = new Common.Email();
                                        eml.AddAttachment(psZipFileName);
                                        eml.SendMailPopup(archiveName, "");
                                    }
                                }
                            }
                            else { aCommon.Methods.alert(string.Format("Error:  This drawing some how does not exist.")); }
                        }
                    }
                    else { aCommon.Methods.alert(string.Format("Error:  Not all files could be deleted and thus the {0} command cannot continue.", Properties.Settings.Default.sPsZip)); }
                }
                else { aCommon.Methods.alert(string.Format("Error:  The directory needed for the {0} command does not exist.", Properties.Settings.Default.sPsZip)); }
            }
            else { aCommon.Methods.alert(string.Format("This drawing is not saved but must be to start the {0} command.", Properties.Settings.Default.sPsZip)); }
        }
    }
}
