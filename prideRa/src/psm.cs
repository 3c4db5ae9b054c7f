using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    /// <summary>
    /// Extracts one DXF symbol from a .psm symbol package into the temp folder.
    /// </summary>
    public class psm
    {
        public static void psmDxfMethod()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            PromptStringOptions pso = new PromptStringOptions("\nEnter .psm package file: ");
            pso.AllowSpaces = true;
            PromptResult prPsm = ed.GetString(pso);
            if (prPsm.Status != PromptStatus.OK || !Common.valid.str(prPsm.StringResult)) return;

            // A package named without a folder is looked for in the symbols folder.
            string psmFile = prPsm.StringResult.Trim('"');
            if (!Path.IsPathRooted(psmFile)) psmFile = Path.Combine(psCommon.Methods.psSyladsSymbols ?? "", psmFile);
            if (!psmFile.ToLower().EndsWith(".psm")) psmFile += ".psm";

            PromptResult prDxf = ed.GetString("\nEnter DXF file name in the package: ");
            if (prDxf.Status != PromptStatus.OK || !Common.valid.str(prDxf.StringResult)) return;
            string dxfFileName = prDxf.StringResult;
            if (!dxfFileName.ToLower().EndsWith(".dxf")) dxfFileName += ".dxf";

            // The 7-Zip library throws ArgumentOutOfRangeException for a name the package does not hold.
            FileInfo dxf = null;
            try { dxf = psCommon.sevenZip.extractDxfFromPsmToFolder(psmFile, dxfFileName, Path.GetTempPath()); }
            catch (System.ArgumentOutOfRangeException) { }

            if (dxf != null && dxf.Exists) aCommon.Methods.pln(string.Format("Extracted: {0}", dxf.FullName));
            else aCommon.Methods.pln(string.Format("{0} could not be extracted from {1}.", dxfFileName, psmFile));
        }
    }
}
