/*
 * Builds AutoCAD block definitions from symbol DXF files stored inside psm archives. The caller
 * passes the placement option, enterprise code, catalog and symbol names, and the method works out
 * the 2D and 3D archive names and their paths under the symbols folder. It extracts each DXF into
 * the system temp folder through the native PSClient7z export. Then it reads the DXF into a
 * separate database, inserts that database into acCurDb as a named block and runs BLOCKICON on the
 * block. The 2D block is named symbol2d, while the 3D DXF is first renamed to uniqueSpSymbol3D.dxf
 * and becomes a block of that name. Temporary DXF files are deleted as the method goes.
 */
using System;
using System.Linq;
using aCommon;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Windows.Forms;

namespace psAcCommon {
    public class dxfFiles {
        #region dllImports
        #region psClient7z_dll

        /// <summary>
        /// Native entry point that takes the archive path, the name of the file to pull out, the
        /// 7-Zip DLL path and an export folder. Its int result is never read here.
        /// </summary>
        [DllImport(@"psClient7z.dll",
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Winapi,
            EntryPoint = "PSClient7zDotNET")]
        private static extern int PSClient7z(string FullPathArchive, string dxf2dFileName, string sevenZipDllFullPath, string ExportPath);

        #endregion
        #endregion
        /// <summary>
        /// Every stage below follows the same pattern: check the inputs it needs and quietly skip
        /// the stage when any of them is missing. Nothing is thrown for absent symbols, so a caller
        /// cannot tell from this method alone whether any block was created.
        /// </summary>
        public static void getDxfFiles(string psPlacementOptionsValue, Database acCurDb, string psActiveEnterpriseCode, string psCatalog, string psSyladsSymbols, string symbol2d, string symbol3d, string uniqueSpSymbol3D, bool updateBlockDefinition) {
            #region tempDirectory
            // When Commands.dev is set, each stage is wrapped in startTimer and stopTimer calls
            // with a trace message, so timings are printed stage by stage. These calls have no
            // effect on the result.
            if (Commands.dev) { aCommon.Methods.pln("\nstart of getting temp folder path\n\t"); aCommon.Timer.startTimer(); }
            // Path.GetTempPath returns a path that ends with a directory separator, which is why
            // later paths are built by plain concatenation with no separator added.
            string tempFolderPath = System.IO.Path.GetTempPath();
            if (Commands.dev) aCommon.Timer.stopTimer();
            #endregion
            #region psmFilenames
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            if (Commands.dev) { aCommon.Methods.pln("\nstart of getting 2d and 3d psm filename\n\t"); aCommon.Timer.startTimer(); }

            string psm2dFilename = null;
            string psm3dFilename = null;

            // Archive names are only looked up when an enterprise code is set. A 2D name is needed
            // when the placement option is 2D or 2D/3D and a 2D symbol is given, and the 3D case
            // works the same way. The false flag marks this as the first lookup.
            if (Common.valid.str(psActiveEnterpriseCode)) {
                // psm2dFilename
                if ((psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) ||
                    psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) &&
                    Common.valid.str(symbol2d))
                    psm2dFilename = psCommon.Methods.getPsm2dFilename(psCatalog, symbol2d, false);
                // psm3dFilename
                if ((psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) ||
                    psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) &&
                    Common.valid.str(symbol3d))
                    psm3dFilename = psCommon.Methods.getPsm3dFilename(psCatalog, symbol3d, false);
            }

            if (Commands.dev) {
                aCommon.Timer.stopTimer();
                ed.WriteMessage("\npsm2dFilename:\t");
                if (psm2dFilename != null)
                    ed.WriteMessage(psm2dFilename);
                else
                    ed.WriteMessage("NULL");
                ed.WriteMessage("\npsm3dFilename:\t");
                if (psm3dFilename != null)
                    ed.WriteMessage(psm3dFilename);
                else
                    ed.WriteMessage("NULL");
            }
            #endregion
            #region psmPathFilenames
            if (Commands.dev) { aCommon.Methods.pln("\nstart of creating psm folder/file path\n\t"); aCommon.Timer.startTimer(); }

            // path/filename to psm archive
            string psm2dPathFile = null;
            string dxf2dFile = null;
            string psm3dPathFile = null;
            string dxf3dFile = null;

            string tempCatalog;
            // Paths are only built when the symbols folder is set, and the folder string is joined
            // straight to the name with no separator. For example, folder "S\" and name "AB" give
            // "S\AB.psm", so the folder value must end with a separator.
            if (Common.valid.str(psSyladsSymbols)) {

                // psm2dFilename
                if (Common.valid.str(psm2dFilename)) psm2dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm2dFilename);
                // This branch also runs when psm2dPathFile is null, because File.Exists returns
                // false for null, but only when a 2D symbol was asked for.
                if (Common.valid.str(symbol2d) && !System.IO.File.Exists(psm2dPathFile)) {
                    // The fallback catalog is made from the first and third characters of
                    // psCatalog, so "ABCD" becomes "AC". psCatalog must therefore have at least
                    // three characters here, or Substring throws. The name is then looked up again
                    // with the true flag.
                    tempCatalog = string.Format("{0}{1}", psCatalog.Substring(0, 1), psCatalog.Substring(2, 1));
                    psm2dFilename = psCommon.Methods.getPsm2dFilename(tempCatalog, symbol2d, true);
                    psm2dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm2dFilename);
                }
                // dxf2dFile
                if (Common.valid.str(symbol2d)) dxf2dFile = string.Format("{0}.dxf", symbol2d);

                // psm3dFilename
                if (Common.valid.str(psm3dFilename)) psm3dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm3dFilename);
                // Same fallback as for 2D: it runs for a missing archive and for a null path
                // alike when a 3D symbol was asked for, and calls getPsm3dFilename with the true flag.
                if (Common.valid.str(symbol3d) && !System.IO.File.Exists(psm3dPathFile)) {
                    tempCatalog = string.Format("{0}{1}", psCatalog.Substring(0, 1), psCatalog.Substring(2, 1));
                    psm3dFilename = psCommon.Methods.getPsm3dFilename(tempCatalog, symbol3d, true);
                    psm3dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm3dFilename);
                }
                // dxf3dFile
                if (Common.valid.str(symbol3d)) dxf3dFile = string.Format("{0}.dxf", symbol3d);
            }
            if (Commands.dev) {
                aCommon.Timer.stopTimer();
                ed.WriteMessage("\npsm2dPathFile:\t");
                if (psm2dPathFile != null)
                    ed.WriteMessage(psm2dPathFile);
                else
                    ed.WriteMessage("NULL");
                ed.WriteMessage("\ndxf2dFile:\t");
                if (dxf2dFile != null)
                    ed.WriteMessage(dxf2dFile);
                else
                    ed.WriteMessage("NULL");

                ed.WriteMessage("\npsm3dPathFile:\t");
                if (psm3dPathFile != null)
                    ed.WriteMessage(psm3dPathFile);
                else
                    ed.WriteMessage("NULL");
                ed.WriteMessage("\ndxf3dFile:\t");
                if (dxf3dFile != null)
                    ed.WriteMessage(dxf3dFile);
                else
                    ed.WriteMessage("NULL");
            }
            #endregion
            #region setSevenZipPath
            if (Commands.dev) { aCommon.Methods.pln("\nstart of setting 7Zip path\n\t"); aCommon.Timer.startTimer(); }
            // When the 7-Zip DLL cannot be found, sevenZipDllPath stays null, and both extraction
            // steps are then skipped by their validity checks.
            System.IO.FileInfo sevenZipDll = psCommon.sevenZip.get7zDll();
            string sevenZipDllPath = null;
            if (sevenZipDll.Exists) sevenZipDllPath = sevenZipDll.FullName;
            else sevenZipDllPath = null;
            if (Commands.dev) aCommon.Timer.stopTimer();
            #endregion
            #region extractDxfPsm.2d
            // If dxf2dFile is null, the path below is just the temp folder itself. FileInfo.Exists
            // is false for a directory, so nothing is extracted or imported for 2D.
            if (Commands.dev) { aCommon.Methods.pln("\nstart of 2d dxf file extracation from psm file\n\t"); aCommon.Timer.startTimer(); }
            // Templink\dxf file name
            string uniqueDxf2dTempLinkDxfPathFile = string.Format(@"{0}{1}", tempFolderPath, dxf2dFile);
            // see if this file already exists

            System.IO.FileInfo uniqueDxf2dTempLinkDxfFile = new System.IO.FileInfo(uniqueDxf2dTempLinkDxfPathFile);
            // Extraction is skipped when the DXF is already in the temp folder and
            // updateBlockDefinition is false; in that case the existing file is imported as it is.
            // Otherwise the archive path, DXF name, 7-Zip DLL path and temp folder must all be
            // valid.
            if ((!uniqueDxf2dTempLinkDxfFile.Exists || updateBlockDefinition) &&
                Common.valid.str(psm2dPathFile) && Common.valid.str(dxf2dFile) && Common.valid.str(sevenZipDllPath) && Common.valid.str(tempFolderPath)) {
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of 2d dxf file extracation from psm file - if statement entered\n\t");
                    aCommon.Timer.startTimer();
                }
                // Success is judged only by whether the DXF exists in the temp folder afterwards,
                // not by the return value of PSClient7z.
                PSClient7z(psm2dPathFile, dxf2dFile, sevenZipDllPath, tempFolderPath);
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of 2d dxf file extracation from psm file - ExtractFiles extraction complete\n\t");
                    aCommon.Timer.startTimer();
                }
                // A new FileInfo is made because the old one may already hold a cached Exists
                // result from before the extraction.
                uniqueDxf2dTempLinkDxfFile = new System.IO.FileInfo(uniqueDxf2dTempLinkDxfPathFile);
            }
            if (Commands.dev) { aCommon.Methods.pln("\nend of 2d dxf file extracation from psm file\n\t"); aCommon.Timer.stopTimer(); }
            #endregion
            #region importDxf.2d
            if (Commands.dev) { aCommon.Methods.pln("\nstart of 2d dxf import\n\t"); aCommon.Timer.startTimer(); }
            if (uniqueDxf2dTempLinkDxfFile != null && uniqueDxf2dTempLinkDxfFile.Exists) {
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - if statement entered\n\t");
                    aCommon.Timer.startTimer();
                }

                Database AccDxf2dConvert = null;
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - Database established\n\t");
                    aCommon.Timer.startTimer();
                }
                // The side database is created with no default drawing and no document, so DxfIn
                // fills an empty database.
                AccDxf2dConvert = new Database(false, true);
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - new Database defined\n\t");
                    aCommon.Timer.startTimer();
                }
                // DxfIn writes its log to log.txt in the temp folder, and each import overwrites
                // the same log path.
                AccDxf2dConvert.DxfIn(uniqueDxf2dTempLinkDxfFile.FullName, string.Format(@"{0}{1}", tempFolderPath, @"log.txt"));
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - DxfIn run\n\t");
                    aCommon.Timer.startTimer();
                }
                // The whole DXF database becomes one block named symbol2d in the current drawing,
                // with updateBlockDefinition passed as Insert's third argument.
                acCurDb.Insert(symbol2d, AccDxf2dConvert, updateBlockDefinition);
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - inserted into current database\n\t");
                    aCommon.Timer.startTimer();
                }
                // The side database is disposed straight after Insert, since only the current
                // drawing is used from here on.
                AccDxf2dConvert.Dispose();
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - database disposed\n\t");
                    aCommon.Timer.startTimer();
                }
                using (ResultBuffer rb = new ResultBuffer()) {
                    // The command name and the block name are packed into a result buffer and run
                    // through acedCmd, so AutoCAD's BLOCKICON command builds the preview image for
                    // the new block.
                    rb.Add(new TypedValue(5005, "._BLOCKICON"));
                    rb.Add(new TypedValue(5005, symbol2d));
                    aCommon.Methods.acedCmd(rb.UnmanagedObject);
                }
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - block icon created\n\t");
                    aCommon.Timer.startTimer();
                }
            }
            // The extracted 2D DXF is deleted after the import, so a later call extracts it again
            // unless a file with that name reappears.
            if (Commands.dev) { aCommon.Methods.pln("\nend of 2d dxf import\n\t"); aCommon.Timer.stopTimer(); }
            // deleting the uniqueDxf2dTempLinkDxfFile, if it exists
            if (uniqueDxf2dTempLinkDxfFile.Exists) System.IO.File.Delete(uniqueDxf2dTempLinkDxfPathFile);
            #endregion
            #region extractDxfPsm.3d
            if (Commands.dev) { aCommon.Methods.pln("\nstart of 3d dxf file extracation from psm file\n\t"); aCommon.Timer.startTimer(); }
            // Templink\dxf file name
            string uniqueDxf3dTempLinkDxfPathFile = string.Format(@"{0}{1}", tempFolderPath, dxf3dFile);
            System.IO.FileInfo uniqueDxf3dTempLinkDxfFile = new System.IO.FileInfo(uniqueDxf3dTempLinkDxfPathFile);
            // Same extraction rule as for 2D: an existing temp DXF is reused unless
            // updateBlockDefinition is set, and a null dxf3dFile leaves only the folder path,
            // which never exists as a file.
            if ((!uniqueDxf3dTempLinkDxfFile.Exists || updateBlockDefinition) &&
                Common.valid.str(psm3dPathFile) && Common.valid.str(dxf3dFile) && Common.valid.str(sevenZipDllPath) && Common.valid.str(tempFolderPath)) {
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of 3d dxf file extracation from psm file - ExtractFile if statement entered\n\t");
                    aCommon.Timer.startTimer();
                }

                PSClient7z(psm3dPathFile, dxf3dFile, sevenZipDllPath, tempFolderPath);
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of 3d dxf file extracation from psm file - ExtractFiles extraction complete\n\t");
                    aCommon.Timer.startTimer();
                }
                uniqueDxf3dTempLinkDxfFile = new System.IO.FileInfo(uniqueDxf3dTempLinkDxfPathFile);
            }
            if (Commands.dev) { aCommon.Methods.pln("\nend of 3d dxf file extracation from psm file\n\t"); aCommon.Timer.stopTimer(); }
            #endregion
            #region importDxf.3d
            if (Commands.dev) { aCommon.Methods.pln("\nstart of 3d dxf import\n\t"); aCommon.Timer.startTimer(); }
            if (uniqueDxf3dTempLinkDxfFile != null && uniqueDxf3dTempLinkDxfFile.Exists) {
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - if statement entered\n\t");
                    aCommon.Timer.startTimer();
                }

                Database AccDxf3dConvert = null;
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - Database established\n\t");
                    aCommon.Timer.startTimer();
                }
                // The 3D DXF is renamed to the uniqueSpSymbol3D name before import, so the 3D
                // block gets that name rather than symbol3d.
                string uniqueDxf3dPathFile = string.Format(@"{0}{1}.dxf", tempFolderPath, uniqueSpSymbol3D);
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - string uniqueDxf3dPathFile defined\n\t");
                    aCommon.Timer.startTimer();
                }
                System.IO.FileInfo uniqueDxf3dFile = new System.IO.FileInfo(uniqueDxf3dPathFile);
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - FileInfo uniqueDxf3dPathFile defined\n\t");
                    aCommon.Timer.startTimer();
                }
                // An older file under the unique name is deleted first, because File.Move throws
                // when the target file already exists.
                if (uniqueDxf3dFile.Exists) System.IO.File.Delete(uniqueDxf3dPathFile);
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile deleted, if needed\n\t");
                    aCommon.Timer.startTimer();
                }
                // After the move, the extracted file is no longer at its temp path. The delete at
                // the end of this section then finds nothing, and File.Delete does not throw for a
                // missing file.
                System.IO.File.Move(uniqueDxf3dTempLinkDxfFile.FullName, uniqueDxf3dPathFile);
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile moved\n\t");
                    aCommon.Timer.startTimer();
                }
                uniqueDxf3dFile = new System.IO.FileInfo(uniqueDxf3dPathFile);
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile redefined for confirmation\n\t");
                    aCommon.Timer.startTimer();
                }
                // The import only happens when the renamed file is confirmed to be present.
                if (uniqueDxf3dFile.Exists) {
                    if (Commands.dev) {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile exists\n\t");
                        aCommon.Timer.startTimer();
                    }
                    AccDxf3dConvert = new Database(false, true);
                    if (Commands.dev) {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile redefined for confirmation\n\t");
                        aCommon.Timer.startTimer();
                    }
                    AccDxf3dConvert.DxfIn(uniqueDxf3dFile.FullName, string.Format(@"{0}{1}", tempFolderPath, @"log.txt"));
                    if (Commands.dev) {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\n3d dxf file import - DxfIn run\n\t");
                        aCommon.Timer.startTimer();
                    }
                    acCurDb.Insert(uniqueSpSymbol3D, AccDxf3dConvert, updateBlockDefinition);
                    if (Commands.dev) {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\n3d dxf file import - inserted into current database\n\t");
                        aCommon.Timer.startTimer();
                    }
                    AccDxf3dConvert.Dispose();
                    if (Commands.dev) {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\n3d dxf file import - database disposed\n\t");
                        aCommon.Timer.startTimer();
                    }
                }

                // BLOCKICON runs for the uniqueSpSymbol3D block even when the renamed file was not
                // found and no import took place.
                using (ResultBuffer rb = new ResultBuffer()) {
                    rb.Add(new TypedValue(5005, "._BLOCKICON"));
                    rb.Add(new TypedValue(5005, uniqueSpSymbol3D));
                    aCommon.Methods.acedCmd(rb.UnmanagedObject);
                }
                if (Commands.dev) {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - block icon created\n\t");
                    aCommon.Timer.startTimer();
                }
            }
            // deleting the uniqueDxf3dTempLinkDxfFile, if it exists
            if (uniqueDxf3dTempLinkDxfFile.Exists) System.IO.File.Delete(uniqueDxf3dTempLinkDxfPathFile);

            if (uniqueDxf2dTempLinkDxfFile == null)
                aCommon.Methods.pln(string.Format("Failed to find the 2D DXF file:  {0} in {1}.psm", symbol2d, psm2dFilename));
            else if (uniqueDxf3dTempLinkDxfFile == null)
                aCommon.Methods.pln(string.Format("Failed to find the 3D DXF file:  {0} in {1}.psm", symbol3d, psm3dFilename));

            // Forces a full collection and waits for pending finalizers, so objects released
            // during the imports are finalized before the method returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            #endregion
        }
    }
}
