/*
 * Wraps SevenZipSharp to unpack archives: a whole archive into a fresh temp folder, or named DXF
 * entries from a symbol archive into an existing export folder. Every extraction first calls
 * get7zDll and hands its path to SevenZipCompressor.SetLibraryPath before any extractor is made.
 * When the registry debug flag held in dev is set, the single and multi DXF methods print their
 * arguments and numbered step markers through aCommon, stopping and restarting aCommon.Timer
 * between steps. Failed checks end in a null or empty result rather than an exception, but errors
 * raised by the archive library itself are not caught.
 */
using System.IO;
using System.Reflection;
using SevenZip;


namespace psCommon
{
    public class sevenZip
    {
        /// <summary>
        /// Read once, when the class is first used, so a change to the registry value only takes
        /// effect in a new process.
        /// </summary>
        private static bool dev = registry.pmDebugMessagesValueGet();

        /// <summary>
        /// Looks beside this library's own assembly, not the host executable, and picks 7z64 in a
        /// 64-bit process, otherwise 7z. The FileInfo is returned even when the file is absent, so
        /// callers must test Exists.
        /// </summary>
        public static FileInfo get7zDll()
        {
            // The location of the assembly holding this class, which may differ from the host
            // executable's folder.
            string exeFile = Assembly.GetAssembly(typeof(sevenZip)).Location;
            string exeDirectory = Path.GetDirectoryName(exeFile);
            string x7zDllFileName = null;

            // The native library's bitness must match the process, hence the choice on
            // Is64BitProcess.
            if (System.Environment.Is64BitProcess)
                x7zDllFileName = "7z64";
            else
                x7zDllFileName = "7z";

            // Built with a backslash, e.g. folder "C:\app" in a 64-bit process gives
            // "C:\app\7z64.dll".
            string fullFilename = string.Format(@"{0}\{1}.dll", exeDirectory, x7zDllFileName);
            FileInfo fi = new FileInfo(fullFilename);

            // The user is told here by message box, so callers only test Exists and fall through
            // quietly.
            if (!fi.Exists)
                errorMessages.pmAlert(string.Format("{0} could not be found and is required to continue.", x7zDllFileName));

            return fi;
        }

        /// <summary>
        /// Unpacks the whole archive into a new randomly named folder under the user temp path and
        /// returns it; nothing here deletes that folder afterwards.
        /// </summary>
        public static DirectoryInfo extractZipFileToTempFolder(FileInfo zipFileFI)
        {
            FileInfo fi = get7zDll();

            if (fi.Exists)
            {
                // The library path has to be set before a SevenZipExtractor is constructed.
                SevenZipCompressor.SetLibraryPath(fi.FullName);

                string tempFolder = Path.GetTempPath();

                // The temp folder must pass Common.Directories.CheckDirectoryAccess, or the method
                // returns null without creating anything.
                if (Common.Directories.CheckDirectoryAccess(tempFolder)) // check directory access
                {
                    // GetRandomFileName returns a random name without creating a file, so each
                    // call gets its own subfolder.
                    string folderName = Path.GetRandomFileName();
                    // GetTempPath already ends in a separator, so this path holds a doubled
                    // backslash, which Windows path parsing accepts.
                    string targetDirec = string.Format(@"{0}\{1}", tempFolder, folderName);

                    DirectoryInfo di = Directory.CreateDirectory(targetDirec);

                    if (di.Exists)
                    {
                        // ExtractArchive writes every entry of the archive below the new folder.
                        using (SevenZipExtractor zip = new SevenZipExtractor(zipFileFI.FullName))
                            zip.ExtractArchive(di.FullName);

                        return di;
                    }
                }
            }

            // Null means the library is missing, the temp folder failed the access check, or the
            // created directory could not be confirmed.
            return null;
        }

        /// <summary>
        /// Writes one named entry of a symbol archive into exportPath as a file of the same name
        /// and returns it, or null if any check fails. The library must exist, psmFile must pass
        /// Common.valid.str and exist, and exportPath must pass the access check and already exist;
        /// each failure skips straight to the null return.
        /// </summary>
        public static FileInfo extractDxfFromPsmToFolder(string psmFile, string dxfFileName, string exportPath)
        {
            // When dev is set, markers 01 to 18 are printed with the elapsed time of each step, so
            // a log shows where time was spent.
            if (dev)
            {
                aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 01");
                aCommon.Methods.pln(string.Format("\n\tpsmFile: {0}", psmFile));
                aCommon.Methods.pln(string.Format("\n\tdxfFileName: {0}", dxfFileName));
                aCommon.Methods.pln(string.Format("\n\texportPath: {0}", exportPath));

                aCommon.Timer.startTimer();
            }

            FileInfo fi = get7zDll();

            if (dev)
            {
                aCommon.Timer.stopTimer();
                aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 02\n\t");
                aCommon.Timer.startTimer();
            }

            if (fi.Exists)
            {
                if (dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 03\n\t");
                    aCommon.Timer.startTimer();
                }

                SevenZipCompressor.SetLibraryPath(fi.FullName);

                if (dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 04\n\t");
                    aCommon.Timer.startTimer();
                }

                // A psmFile rejected by Common.valid.str, such as one with no usable path, skips
                // to the final null return.
                if (Common.valid.str(psmFile))
                {
                    if (dev)
                    {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 05\n\t");
                        aCommon.Timer.startTimer();
                    }

                    FileInfo psmFI = new FileInfo(psmFile);

                    if (dev)
                    {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 06\n\t");
                        aCommon.Timer.startTimer();
                    }

                    if (psmFI.Exists)
                    {
                        if (dev)
                        {
                            aCommon.Timer.stopTimer();
                            aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 07\n\t");
                            aCommon.Timer.startTimer();
                        }

                        // The export folder is only checked, never created, so a missing folder
                        // gives null.
                        if (Common.Directories.CheckDirectoryAccess(exportPath))
                        {
                            if (dev)
                            {
                                aCommon.Timer.stopTimer();
                                aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 08\n\t");
                                aCommon.Timer.startTimer();
                            }

                            DirectoryInfo exportDI = new DirectoryInfo(exportPath);

                            if (dev)
                            {
                                aCommon.Timer.stopTimer();
                                aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 09\n\t");
                                aCommon.Timer.startTimer();
                            }

                            if (exportDI.Exists)
                            {
                                if (dev)
                                {
                                    aCommon.Timer.stopTimer();
                                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 10\n\t");
                                    aCommon.Timer.startTimer();
                                }

                                // The name is joined with a separator where needed, so exportPath
                                // may end with a backslash or not: "C:\out" and "a.dxf" give
                                // "C:\out\a.dxf".
                                string finalName = Path.Combine(exportPath, dxfFileName);

                                if (dev)
                                {
                                    aCommon.Timer.stopTimer();
                                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 11\n\t");
                                    aCommon.Timer.startTimer();
                                }

                                // FileMode.Create makes a new file or empties an existing one of
                                // the same name before anything is read from the archive.
                                using (FileStream ostream = new FileStream(finalName, FileMode.Create))
                                {
                                    if (dev)
                                    {
                                        aCommon.Timer.stopTimer();
                                        aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 12\n\t");
                                        aCommon.Timer.startTimer();
                                    }

                                    // The extractor is disposed before the output stream, and both
                                    // are closed before the file is checked below.
                                    using (SevenZipExtractor zip = new SevenZipExtractor(psmFI.FullName))
                                    {
                                        if (dev)
                                        {
                                            aCommon.Timer.stopTimer();
                                            aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 13\n\t");
                                            aCommon.Timer.startTimer();
                                        }

                                        // dxfFileName must match the entry name stored in the
                                        // archive; the entry's bytes are written into ostream.
                                        zip.ExtractFile(dxfFileName, ostream);

                                        if (dev)
                                        {
                                            aCommon.Timer.stopTimer();
                                            aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 14\n\t");
                                            aCommon.Timer.startTimer();
                                        }
                                    }

                                    if (dev)
                                    {
                                        aCommon.Timer.stopTimer();
                                        aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 15\n\t");
                                        aCommon.Timer.startTimer();
                                    }
                                }

                                if (dev)
                                {
                                    aCommon.Timer.stopTimer();
                                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 16\n\t");
                                    aCommon.Timer.startTimer();
                                }

                                // A fresh FileInfo is taken after the stream is closed so Exists
                                // reflects the written file.
                                FileInfo dxfFI = new FileInfo(finalName);
                                
                                if (dev)
                                {
                                    aCommon.Timer.stopTimer();
                                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 17\n\t");
                                    aCommon.Timer.startTimer();
                                }

                                if (dxfFI.Exists)
                                    return dxfFI;
                                else
                                    return null;
                            }
                        }
                    }
                }
            }

            // Reached only when one of the checks above fails.
            if (dev)
            {
                aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 18\n\t");
                aCommon.Timer.startTimer();
            }

            return null;
        }

        /// <summary>
        /// Writes several named entries of a symbol archive into exportPath in one extractor pass.
        /// It applies the same checks as the single-file method: library present, psmFile valid and
        /// present, exportPath accessible and existing. Nothing is returned, so callers learn the
        /// outcome only by looking for the files on disk.
        /// </summary>
        public static void extractDxfsFromPsmToFolder(string psmFile, string[] dxfFileNames, string exportPath)
        {
            if (dev)
            {
                aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 01");
                aCommon.Methods.pln(string.Format("\n\tpsmFile: {0}", psmFile));
                // Each requested entry name is printed on its own line before the timing starts.
                for (int i = 0; i < dxfFileNames.Length; i++)
                    aCommon.Methods.pln(string.Format("\n\tdxfFileName: {0}", dxfFileNames[i]));
                aCommon.Methods.pln(string.Format("\n\texportPath: {0}", exportPath));


                aCommon.Timer.startTimer();
            }

            FileInfo fi = get7zDll();

            if (dev)
            {
                aCommon.Timer.stopTimer();
                aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 02\n\t");
                aCommon.Timer.startTimer();
            }

            if (fi.Exists)
            {
                if (dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 03\n\t");
                    aCommon.Timer.startTimer();
                }

                // Set on every call, before the extractor below is built.
                SevenZipCompressor.SetLibraryPath(fi.FullName);

                if (dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 04\n\t");
                    aCommon.Timer.startTimer();
                }

                // A psmFile rejected by Common.valid.str skips all extraction and reaches the end
                // with no files written.
                if (Common.valid.str(psmFile))
                {
                    if (dev)
                    {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 05\n\t");
                        aCommon.Timer.startTimer();
                    }

                    FileInfo psmFI = new FileInfo(psmFile);

                    if (dev)
                    {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 06\n\t");
                        aCommon.Timer.startTimer();
                    }

                    if (psmFI.Exists)
                    {
                        if (dev)
                        {
                            aCommon.Timer.stopTimer();
                            aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 07\n\t");
                            aCommon.Timer.startTimer();
                        }

                        // exportPath must pass the access check and exist already; it is not
                        // created here.
                        if (Common.Directories.CheckDirectoryAccess(exportPath))
                        {
                            if (dev)
                            {
                                aCommon.Timer.stopTimer();
                                aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 08\n\t");
                                aCommon.Timer.startTimer();
                            }

                            DirectoryInfo exportDI = new DirectoryInfo(exportPath);

                            if (dev)
                            {
                                aCommon.Timer.stopTimer();
                                aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 09\n\t");
                                aCommon.Timer.startTimer();
                            }

                            if (exportDI.Exists)
                            {
                                if (dev)
                                {
                                    aCommon.Timer.stopTimer();
                                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 10\n\t");
                                    aCommon.Timer.startTimer();
                                }

                                if (dev)
                                {
                                    aCommon.Timer.stopTimer();
                                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 11\n\t");
                                    aCommon.Timer.startTimer();
                                }

                                if (dev)
                                {
                                    aCommon.Timer.stopTimer();
                                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 12\n\t");
                                    aCommon.Timer.startTimer();
                                }
                                
                                // One extractor opens the archive once for all the names, unlike
                                // calling the single-file method for each.
                                using (SevenZipExtractor zip = new SevenZipExtractor(psmFI.FullName))
                                {
                                    if (dev)
                                    {
                                        aCommon.Timer.stopTimer();
                                        aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 13\n\t");
                                        aCommon.Timer.startTimer();
                                    }

                                    // ExtractFiles writes each listed entry into the export folder
                                    // in a single pass over the archive.
                                    zip.ExtractFiles(exportDI.FullName, dxfFileNames);

                                    if (dev)
                                    {
                                        aCommon.Timer.stopTimer();
                                        aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 14\n\t");
                                        aCommon.Timer.startTimer();
                                    }
                                }

                                if (dev)
                                {
                                    aCommon.Timer.stopTimer();
                                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 15\n\t");
                                    aCommon.Timer.startTimer();
                                }

                                if (dev)
                                {
                                    aCommon.Timer.stopTimer();
                                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 16\n\t");
                                    aCommon.Timer.startTimer();
                                }

                                if (dev)
                                {
                                    aCommon.Timer.stopTimer();
                                    aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 17\n\t");
                                    aCommon.Timer.startTimer();
                                }
                            }
                        }
                    }
                }
            }

            // Reached whether or not extraction ran, so a failed check and a finished extraction
            // look alike to the caller.
            if (dev)
            {
                aCommon.Methods.pln("\nstart of dxf file extracation from psm file - 18\n\t");
                aCommon.Timer.startTimer();
            }
        }
    }
}
