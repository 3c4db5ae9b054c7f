/*
 * Restores the contents of a .PWS archive to the locations recorded inside it. The user picks an
 * archive, which is extracted with SevenZipExtractor into a new temporary folder, and the origins
 * listing named in the settings is parsed into a FilePathOrigins. The process stops silently if
 * the listing is absent from the archive or the folder root does not hold exactly one .dwg. A
 * modal form shown inside AutoCAD receives the parsed pairs and may return changed ones. Only on
 * OK are files and folders copied, each replacing whatever is already at its target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Common;
using prideRa.Properties;
using SevenZip;
using System.Collections.ObjectModel;
using Autodesk.AutoCAD.ApplicationServices;

namespace prideRa
{
    public class PsUnZipFiles
    {
        public static void psUnZipFilesMethod()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "PWS Files (*.PWS)|*.PWS";
            // The dialog result is not read; a cancelled dialog leaves FileNames empty, which the
            // next test catches.
            ofd.ShowDialog();
            if (ofd.FileNames.Count() > 0)
            {
                FileInfo fiOpenFile = new FileInfo(ofd.FileName);
                if (fiOpenFile.Exists)
                {
                    //Create Temporary Folder
                    DirectoryInfo diTemp = Windows.MakeTemporaryFolder();
                    if (diTemp.Exists)
                    {
                        // The whole archive is extracted before the origins listing is looked for.
                        SevenZipExtractor unzipFiles = new SevenZipExtractor(ofd.FileName);
                        unzipFiles.ExtractArchive(diTemp.FullName); 
                        ReadOnlyCollection<string> roArchiveFileNames = unzipFiles.ArchiveFileNames;
                        string sOriginsFilePath = Settings.Default.sOriginsFilePath;
                        // Contains compares exact strings, so the setting must match the entry
                        // name as stored in the archive, including case and any folder part.
                        if (roArchiveFileNames.Contains(sOriginsFilePath))
                        {
                            //Check for any .dwg
                            FileInfo[] dwgFIAry = diTemp.GetFiles("*.dwg");
                            if (dwgFIAry.Length == 1)
                            {
                                FileInfo dwgFI = dwgFIAry[0];
                                if (dwgFI.Exists)
                                {
                                    //Read Origins Text File
                                    FileInfo fileOriginsFI = new FileInfo(string.Format("{0}\\{1}", diTemp.FullName, sOriginsFilePath));
                                    string[] linesRead = Windows.ReadFile(fileOriginsFI.FullName);
                                    if (linesRead != null)
                                    {
                                        FilePathOrigins fpo = new FilePathOrigins(diTemp, linesRead);

                                        psUnZipFilesForm psunzipform = new psUnZipFilesForm(fiOpenFile, fpo);
                                        psunzipform.StartPosition = FormStartPosition.CenterParent;
                                        // The form is shown modally over the AutoCAD main window,
                                        // so the command waits here until it closes.
                                        Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, psunzipform, true);//general use version
                                        // Any result other than OK leaves every target untouched.
                                        // On OK the form's fpo replaces the local one, and targets
                                        // are written in this order: sif, cif, project folders,
                                        // sot, dis, and finally the drawing.
                                        if (psunzipform.DialogResult == DialogResult.OK)
                                        {
                                            
                                            //Update fpo
                                            fpo = psunzipform.fpo;

                                            //Copy Files
                                            if (fpo.sifFiles != null) copyFiles(fpo.sifFiles);

                                            if (fpo.cifFiles != null) copyFiles(fpo.cifFiles);

                                            //Copy Folders
                                            if (fpo.prjFolders != null)
                                            {
                                                // An existing target folder is deleted with all its
                                                // contents before the copy, so files present only in
                                                // the target are lost.
                                                for (int i = 0; i < fpo.prjFolders.Count; i++)
                                                {
                                                    //Delete Destination if Exists
                                                    if (fpo.prjFolders[i].directoryDestination.Exists)
                                                        fpo.prjFolders[i].directoryDestination.Delete(true);

                                                    //Refresh just in case
                                                    fpo.prjFolders[i].directoryDestination = new DirectoryInfo(fpo.prjFolders[i].directoryDestination.FullName);
                                                    // A fresh DirectoryInfo is checked, because the
                                                    // earlier object may still report the folder as
                                                    // existing after Delete; the copy runs only once the
                                                    // target is gone.
                                                    if (!fpo.prjFolders[i].directoryDestination.Exists)
                                                        Files.copyDirectory(fpo.prjFolders[i].directoryOrigin.FullName, fpo.prjFolders[i].directoryDestination.FullName, true);
                                                }
                                            }

                                            //Copy Files
                                            if (fpo.sotFiles != null) copyFiles(fpo.sotFiles);

                                            //Copy Files
                                            if (fpo.disFiles != null) copyFiles(fpo.disFiles);

                                            //Copy DWG File
                                            if (fpo.dwgFile != null)
                                            {
                                                //Delete Destination if Exists
                                                if (fpo.dwgFile.fileDestination.Exists)
                                                    fpo.dwgFile.fileDestination.Delete();

                                                //Refresh just in case
                                                FileInfo fileDestinationFI = new FileInfo(fpo.dwgFile.fileDestination.FullName);
                                                // As in copyFiles, the parent folder is created
                                                // first, then the extracted drawing is copied to the
                                                // listed path.
                                                if (!fileDestinationFI.Exists)
                                                { fileDestinationFI.Directory.Create(); fpo.dwgFile.fileOrigin.CopyTo(fpo.dwgFile.fileDestination.FullName); }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each pair's target with its source: deletes any existing target, re-reads
        /// existence through a new FileInfo, creates the parent folder, then copies. CopyTo is
        /// called without overwrite, so the delete must come first. Every entry needs both
        /// fileOrigin and fileDestination set.
        /// </summary>
        public static void copyFiles(List<FileOriginDestination> filesList)
        {
            for (int i = 0; i < filesList.Count; i++)
            {
                //Delete Destination if Exists
                if (filesList[i].fileDestination.Exists)
                    filesList[i].fileDestination.Delete();

                //Refresh just in case
                FileInfo fileDestinationFI = new FileInfo(filesList[i].fileDestination.FullName);
                if (!fileDestinationFI.Exists)
                { fileDestinationFI.Directory.Create(); filesList[i].fileOrigin.CopyTo(filesList[i].fileDestination.FullName); }
            }
        }
    }
}
