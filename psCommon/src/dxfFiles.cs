/*
 * Reports whether the 2D and 3D symbol archives for an enterprise each hold a DXF entry named
 * after their symbol. It finds the 7z library through sevenZip.get7zDll and points SevenZipSharp
 * at it. Each archive path is Methods.psSyladsSymbols joined with a name from
 * Methods.getPsm2dFilename or getPsm3dFilename plus ".psm". Entries are only listed, never
 * extracted.
 */
using System;
using System.IO;
using SevenZip;

namespace psCommon
{
    public class dxfFiles
    {


        public static bool[] getDxfFiles(
            string enterpriseCode, string catalogCode, string symbol2d, 
            string symbol3d)
        {
            // Index 0 holds the 2D result and index 1 the 3D result; each stays false when the
            // library, its archive or the entry is missing.
            bool[] retBool = new bool[2];

            FileInfo fi = sevenZip.get7zDll();

            if (fi.Exists)
            {
                SevenZipCompressor.SetLibraryPath(fi.FullName);

                string extractFolder = Path.GetTempPath();

                FileInfo psm2dFI = new FileInfo(
                    string.Format(@"{0}{1}.psm", Methods.psSyladsSymbols,
                    Methods.getPsm2dFilename(enterpriseCode, symbol2d, true)));

                string psm2dDxfFilename = string.Format("{0}.dxf", symbol2d);

                FileInfo psm3dFI = new FileInfo(
                    string.Format(@"{0}{1}.psm", Methods.psSyladsSymbols,
                    Methods.getPsm3dFilename(enterpriseCode, symbol3d, true)));

                string psm3dDxfFilename = string.Format("{0}.dxf", symbol3d);

                if (psm2dFI.Exists)
                {
                    using (SevenZipExtractor zip = new SevenZipExtractor(psm2dFI.FullName))
                    {
                        System.Collections.ObjectModel.ReadOnlyCollection<string> filesInZip =
                            zip.ArchiveFileNames;

                        // IndexOf is an exact, case-sensitive match on the entry names, so for
                        // symbol "A1" only an entry "A1.dxf" counts, not "a1.DXF" or "sub\A1.dxf".
                        if (filesInZip.IndexOf(psm2dDxfFilename) >= 0)
                            retBool[0] = true;
                    }
                }
                
                if (psm3dFI.Exists)
                {
                    using (SevenZipExtractor zip = new SevenZipExtractor(psm3dFI.FullName))
                    {
                        System.Collections.ObjectModel.ReadOnlyCollection<string> filesInZip =
                            zip.ArchiveFileNames;

                        if (filesInZip.IndexOf(psm3dDxfFilename) >= 0)
                            retBool[1] = true;
                    }
                }
            }

            return retBool;
        }
    }
}
