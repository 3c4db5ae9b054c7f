/*
 * Pulls a 2D and a 3D symbol DXF out of psm archives and loads each into acCurDb as a block
 * definition. psCommon supplies the archive names for the placement option, with a fallback name
 * built from the catalog when the first archive is not on disk. The native PSClient7z export
 * unpacks the named DXF into the TEMP folder, using a 7z.dll found by psCommon.sevenZip. Each DXF
 * is read into a separate Database, inserted under symbol2d or uniqueSpSymbol3D, and followed by a
 * ._BLOCKICON command for that block. When Commands.dev is set, every step is timed and echoed.
 */
using System;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using aCommon;
using Common;
using blockTools;
using psCommon;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using System.Runtime.InteropServices;


namespace psAcCommon
{
    public class dxfFiles64
    {
        /// <summary>
        /// The native export takes the archive path, the entry name to extract, the full path of
        /// 7z.dll and the output folder. Strings use the default DllImport marshaling, and its int
        /// result is ignored by getDxfFiles.
        /// </summary>
        [DllImport("psClient7z64.dll", EntryPoint = "PSClient7zDotNET")]
        private static extern int PSClient7z(string FullPathArchive, string dxf2dFileName, string sevenZipDllFullPath, string ExportPath);

        /// <summary>
        /// Extracts the 2D and 3D symbol DXF files from their psm archives into the TEMP folder and
        /// inserts them as block definitions into the given database.
        /// </summary>
        public static void getDxfFiles(string psPlacementOptionsValue, Autodesk.AutoCAD.DatabaseServices.Database acCurDb, string psActiveEnterpriseCode, string psCatalog, string psSyladsSymbols, string symbol2d, string symbol3d, string uniqueSpSymbol3D, bool updateBlockDefinition)
        {
            #region Get TEMP folder path

            // Commands.dev only switches on timing and progress output here; the work done is the
            // same either way.
            if (Commands.dev)
            {
                aCommon.Methods.pln("\nstart of getting temp folder path\n\t"); aCommon.Timer.startTimer();
            }
                
            // Path.GetTempPath ends with a directory separator, which is why every TEMP file path
            // below is built by plain concatenation.
            string dxfPath = Path.GetTempPath();

            if (Commands.dev)
                aCommon.Timer.stopTimer();


            // The editor is used only for dev output, but it is fetched on every call, so a
            // document must be active.
            Editor ed = Core.Application.DocumentManager.MdiActiveDocument.Editor;

            #endregion


            #region Get PSM2dFileName and PSM3DFileName

            if (Commands.dev)
            {
                aCommon.Methods.pln("\nstart of getting 2d and 3d psm filename\n\t"); aCommon.Timer.startTimer();
            }

            string psm2dFilename = null;
            string psm3dFilename = null;

            // Archive names are looked up only with an enterprise code: the 2D name for the 2D or
            // 2D3D option, and the 3D name for the 3D or 2D3D option.
            if (valid.str(psActiveEnterpriseCode))
            {
                if ((psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) && valid.str(symbol2d))
                    psm2dFilename = psCommon.Methods.getPsm2dFilename(psCatalog, symbol2d, false);

                if ((psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) && valid.str(symbol3d))
                    psm3dFilename = psCommon.Methods.getPsm3dFilename(psCatalog, symbol3d, false);
            }

            if (Commands.dev)
            {
                aCommon.Timer.stopTimer();
                ed.WriteMessage("\npsm2dFilename:\t");
                if (psm2dFilename != null) ed.WriteMessage(psm2dFilename);
                else ed.WriteMessage("NULL");
                ed.WriteMessage("\npsm3dFilename:\t");
                if (psm3dFilename != null) ed.WriteMessage(psm3dFilename);
                else ed.WriteMessage("NULL");
            }

            #endregion

            #region create psm file paths

            if (Commands.dev)
            {
                aCommon.Methods.pln("\nstart of creating psm folder/file path\n\t"); aCommon.Timer.startTimer();
            }

            string psm2dPathFile = null;
            string dxf2dFile = null;
            string psm3dPathFile = null;
            string dxf3dFile = null;
            string symbolCatalog;



            if (valid.str(psSyladsSymbols))
            {



                if (valid.str(psm2dFilename))
                    psm2dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm2dFilename);

                // File.Exists returns false for a null path, so this fallback also runs when no
                // name was chosen above. That happens with no enterprise code or with a placement
                // option that excluded 2D, and a valid symbol2d still gets an archive path.
                if (valid.str(symbol2d) && !File.Exists(psm2dPathFile))
                {
                    // The fallback catalog is the first and third characters of psCatalog, so ABCD
                    // becomes AC. psCatalog must therefore have at least three characters, or
                    // Substring throws.
                    symbolCatalog = string.Format(@"{0}{1}", psCatalog.Substring(0, 1), psCatalog.Substring(2, 1));
                    psm2dFilename = psCommon.Methods.getPsm2dFilename(symbolCatalog, symbol2d, true);
                    psm2dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm2dFilename);
                }

                // The DXF entry inside the archive is named after the symbol itself, not after the
                // psm file.
                if (valid.str(symbol2d)) dxf2dFile = string.Format(@"{0}.dxf", symbol2d);

                if (valid.str(psm3dFilename))
                    psm3dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm3dFilename);

                if (valid.str(symbol3d) && !File.Exists(psm3dPathFile))
                {
                    symbolCatalog = string.Format(@"{0}{1}", psCatalog.Substring(0, 1), psCatalog.Substring(2, 1));
                    psm3dFilename = psCommon.Methods.getPsm3dFilename(symbolCatalog, symbol3d, true);
                    psm3dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm3dFilename);
                }

                if (valid.str(symbol3d)) dxf3dFile = string.Format(@"{0}.dxf", symbol3d);
            }
            if (Commands.dev)
            {
                aCommon.Timer.stopTimer();
                ed.WriteMessage("\npsm2dPathFile:\t");
                if (psm2dPathFile != null) ed.WriteMessage(psm2dPathFile);
                else ed.WriteMessage("NULL");
                ed.WriteMessage("\ndxf2dFile:\t");
                if (dxf2dFile != null) ed.WriteMessage(dxf2dFile);
                else ed.WriteMessage("NULL");
                ed.WriteMessage("\npsm3dPathFile:\t");
                if (psm3dPathFile != null) ed.WriteMessage(psm3dPathFile);
                else ed.WriteMessage("NULL");
                ed.WriteMessage("\ndxf3dFile:\t");
                if (dxf3dFile != null) ed.WriteMessage(dxf3dFile);
                else ed.WriteMessage("NULL");
            }
            #endregion

            #region Check for 7z.dll

            if (Commands.dev)
            {
                aCommon.Methods.pln("\nstart of setting 7Zip path\n\t"); aCommon.Timer.startTimer();
            }

            // If 7z.dll is missing, dxfTempDll stays null and no extraction happens. A DXF already
            // present in TEMP can still be imported below.
            FileInfo dll = psCommon.sevenZip.get7zDll();
            string dxfTempDll;

            if (dll.Exists)
                dxfTempDll = dll.FullName;
            else
                dxfTempDll = null;

            if (Commands.dev)
                aCommon.Timer.stopTimer();

            #endregion

           #region EXTRACT BACKGROUND DXF FILE

            if (Commands.dev)
            {
                aCommon.Methods.pln("\nstart of 2d dxf file extraction from psm file\n\t"); aCommon.Timer.startTimer();
            }

            // With no dxf2dFile, this is just the TEMP folder path. A FileInfo for a folder
            // reports Exists as false, so neither extraction nor import happens for 2D.
            string dxf2dFileName = string.Format("{0}{1}", dxfPath, dxf2dFile);
            FileInfo dxf2dPathFile = new FileInfo(dxf2dFileName);

            // A DXF already in TEMP is reused unless updateBlockDefinition forces a fresh
            // extraction.
            if ((!dxf2dPathFile.Exists || updateBlockDefinition) && valid.str(psm2dPathFile) && valid.str(dxf2dFile) && valid.str(dxfTempDll) && valid.str(dxfPath))
            {
                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of 2d dxf file extraction from psm file - if statement entered\n\t"); aCommon.Timer.startTimer();
                }

                // The native call's result is not checked. Success is judged only by whether the
                // DXF now exists in TEMP.
                PSClient7z(psm2dPathFile, dxf2dFile, dxfTempDll, dxfPath);

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of 2d dxf file extraction from psm file - ExtractFiles extraction complete\n\t"); aCommon.Timer.startTimer();
                }

                // FileInfo caches its state on the first Exists read, so a new instance is needed
                // to see the file just written.
                dxf2dPathFile = new FileInfo(dxf2dFileName);
            }

            if (Commands.dev)
            {
                aCommon.Methods.pln("\nend of 2d dxf file extracation from psm file\n\t");
                aCommon.Timer.stopTimer();
            }

            #endregion

            if (Commands.dev)
            {
                aCommon.Methods.pln("\nstart of 2d dxf import\n\t");
                aCommon.Timer.startTimer();
            }
            if (dxf2dPathFile != null && dxf2dPathFile.Exists)
            {

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - if statement entered\n\t"); aCommon.Timer.startTimer();
                }

                Database dxf2dDb = null;

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - Database established\n\t"); aCommon.Timer.startTimer();
                }

                // DxfIn needs an empty database, so no default drawing is built. The database is
                // also not tied to any open document.
                dxf2dDb = new Database(false, true);

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - new Database defined\n\t"); aCommon.Timer.startTimer();
                }

                // DxfIn writes its log to log.txt in TEMP, which each import here overwrites.
                dxf2dDb.DxfIn(dxf2dPathFile.FullName, string.Format("{0}{1}", dxfPath, "log.txt"));

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - DxfIn run\n\t"); aCommon.Timer.startTimer();
                }

                // The third argument of Database.Insert is preserveSourceDatabase; here it
                // receives updateBlockDefinition.
                acCurDb.Insert(symbol2d, dxf2dDb, updateBlockDefinition);

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - inserted into current database\n\t"); aCommon.Timer.startTimer();
                }

                dxf2dDb.Dispose();

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - database disposed\n\t"); aCommon.Timer.startTimer();
                }

                // The leading period runs the built-in command even if it has been redefined, and
                // the underscore uses the English command name. The result buffer is freed when
                // the using block ends, after acedCmd returns.
                using (var rb = new ResultBuffer())
                {
                    rb.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                    rb.Add(new TypedValue((int)LispDataType.Text, symbol2d));
                    aCommon.Methods.acedCmd(rb.UnmanagedObject);
                }

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n2d dxf file import - block icon created\n\t"); aCommon.Timer.startTimer();
                }
            }

            if (Commands.dev)
            {
                aCommon.Methods.pln("\nend of 2d dxf import\n\t");
                aCommon.Timer.stopTimer();
            }

            // The cached Exists value from the checks above decides this. File.Delete does not
            // throw for a missing file, so a stale true value does no harm.
            if (dxf2dPathFile.Exists) File.Delete(dxf2dFileName);

            #region EXTRACT FACILITY DXF FILE

            if (Commands.dev)
            {
                aCommon.Methods.pln("\nstart of 3d dxf file extraction from psm file\n\t"); aCommon.Timer.startTimer();
            }

            string dxf3dFileName = string.Format("{0}{1}", dxfPath, dxf3dFile);
            FileInfo dxf3dPathFile = new FileInfo(dxf3dFileName);


            // The same rules as for 2D apply: extract when the file is absent or an update is
            // requested, and only when the archive path, entry name, 7z.dll and TEMP path are all
            // present.
            if ((!dxf3dPathFile.Exists || updateBlockDefinition) && valid.str(psm3dPathFile) && valid.str(dxf3dFile) && valid.str(dxfTempDll) && valid.str(dxfPath))
            {
                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of 3d dxf file extraction from psm file - ExtractFile if statement entered\n\t"); aCommon.Timer.startTimer();
                }

                PSClient7z(psm3dPathFile, dxf3dFile, dxfTempDll, dxfPath);

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\nstart of 3d dxf file extraction from psm file - ExtractFiles extraction complete\n\t"); aCommon.Timer.startTimer();
                }

                dxf3dPathFile = new FileInfo(dxf3dFileName);
            }

            if (Commands.dev)
            {
                aCommon.Methods.pln("\nend of 3d dxf file extraction from psm file\n\t");
                aCommon.Timer.stopTimer();

                aCommon.Methods.pln("\nstart of 3d dxf import\n\t");
                aCommon.Timer.startTimer();
            }

            if (dxf3dPathFile != null && dxf3dPathFile.Exists)
            {

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - if statement entered\n\t"); aCommon.Timer.startTimer();
                }

                Database dxf3dDb = null;

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - Database established\n\t"); aCommon.Timer.startTimer();
                }

                // The 3D DXF is renamed to uniqueSpSymbol3D.dxf, so its block is named
                // uniqueSpSymbol3D rather than symbol3d.
                string uniqueDxf3dPathFile = string.Format("{0}{1}.dxf", dxfPath, uniqueSpSymbol3D);

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - string uniqueDxf3dPathFile defined\n\t"); aCommon.Timer.startTimer();
                }

                FileInfo uniqueDxf3dPathFileInfo = new FileInfo(uniqueDxf3dPathFile);

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - FileInfo uniqueDxf3dPathFile defined\n\t"); aCommon.Timer.startTimer();
                }
                
                // File.Move throws when the target already exists, so any earlier copy under the
                // unique name is removed first. The renamed copy stays in TEMP until the next call
                // with the same name.
                if (uniqueDxf3dPathFileInfo.Exists) File.Delete(uniqueDxf3dPathFile);

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile deleted, if needed\n\t"); aCommon.Timer.startTimer();
                }

                File.Move(dxf3dPathFile.FullName, uniqueDxf3dPathFile);

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile moved\n\t"); aCommon.Timer.startTimer();
                }

                // A new FileInfo confirms the move, because the earlier instance cached the state
                // from before the move.
                uniqueDxf3dPathFileInfo = new FileInfo(uniqueDxf3dPathFile);

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile redefined for confirmation\n\t"); aCommon.Timer.startTimer();
                }

                if (uniqueDxf3dPathFileInfo.Exists)
                {

                    if (Commands.dev)
                    {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile exists\n\t"); aCommon.Timer.startTimer();
                    }

                    dxf3dDb = new Database(false, true);

                    if (Commands.dev)
                    {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile redefined for confirmation\n\t"); aCommon.Timer.startTimer();
                    }

                    dxf3dDb.DxfIn(uniqueDxf3dPathFileInfo.FullName, string.Format("{0}{1}", dxfPath, "log.txt"));

                    if (Commands.dev)
                    {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\n3d dxf file import - DxfIn run\n\t"); aCommon.Timer.startTimer();
                    }

                    // As with the 2D block, updateBlockDefinition is passed as the
                    // preserveSourceDatabase argument of Insert.
                    acCurDb.Insert(uniqueSpSymbol3D, dxf3dDb, updateBlockDefinition);

                    if (Commands.dev)
                    {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\n3d dxf file import - inserted into current database\n\t"); aCommon.Timer.startTimer();
                    }

                    dxf3dDb.Dispose();

                    if (Commands.dev)
                    {
                        aCommon.Timer.stopTimer();
                        aCommon.Methods.pln("\n3d dxf file import - database disposed\n\t"); aCommon.Timer.startTimer();
                    }
                }

                // This call sits outside the check on the renamed file, so the icon command is
                // sent whenever the extracted 3D DXF was found, even if the renamed copy was not.
                using (var rb = new ResultBuffer())
                {
                    rb.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                    rb.Add(new TypedValue((int)LispDataType.Text, uniqueSpSymbol3D));
                    aCommon.Methods.acedCmd(rb.UnmanagedObject);
                }

                if (Commands.dev)
                {
                    aCommon.Timer.stopTimer();
                    aCommon.Methods.pln("\n3d dxf file import - block icon created\n\t"); aCommon.Timer.startTimer();
                }
            }

            #endregion
            // The file at dxf3dFileName was moved away above, but dxf3dPathFile still holds its
            // earlier Exists value. File.Delete on the now missing path does nothing.
            if (dxf3dPathFile.Exists) File.Delete(dxf3dFileName);


           //Failure messaging...if either is null, then something broke.
            if (dxf2dPathFile == null) aCommon.Methods.pln(string.Format("Failed to find the 2D DXF file:  {0} in {1}.psm", symbol2d, psm2dFilename));
            else if (dxf3dPathFile == null) aCommon.Methods.pln(string.Format("Failed to find the 3D DXF file:  {0} in {1}.psm", symbol3d, psm3dFilename));

            // Forces a full collection and waits for pending finalizers to run before control
            // returns to the caller.
            GC.Collect();
            GC.WaitForPendingFinalizers();
           
        }
       
    }
}
