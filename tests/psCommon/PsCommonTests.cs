/*
 * Checks the psCommon library calls directly against prepared settings files, registry values and
 * symbol packages, with the host already open. Each fact reads values through the Methods,
 * registry, cross-reference lookup and sevenZip entry points and compares them with fixed expected
 * data. Two facts change shared static state for a while: the installed-symbols file path and the
 * PRODUCT variable. Each puts the old value back in a finally block, so later facts see the
 * original.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD;
using Microsoft.Win32;
using psCommon;
using Xunit;

namespace Tests.PsCommon
{
    // psCommon has no commands: these run the library calls the symbol jobs rest on, on the data that
    // data/setup.sh put in place.
    public class PsCommonTests
    {
        /// <summary>
        /// A static constructor runs once, before the first fact of this class creates an instance,
        /// so every fact below starts after Acad.Bin has been read.
        /// </summary>
        static PsCommonTests()
        {
            Assert.NotNull(Acad.Bin); // the host is open, so the AutoCAD version and products can be read
        }

        [Fact]
        public void SettingsFilesAreReadAndAttIniIsFoundForTheReportedVersion()
        {
            Assert.Equal(20, global::aCommon.Methods.acadVersion());
            // The expected array has seven slots, and only the first two are filled for the
            // PartNum entry of the R20 file.
            Assert.Equal(new[] { "PARTNUM", "PN", "", "", "", "", "" },
                Methods.getAttIniAttributes(true, Methods.psAttR20PathFilename, "PartNum"));
            Assert.Equal("Acme Office", Methods.getPsActiveEnterpriseName());
            Assert.Equal("ACM", Methods.getPsActiveEnterpriseCode());
            Assert.Equal(new[] { "Acme Office", "Beta Labs" }, Methods.getEnterprisesInstalled());
            // The code is given in lower case and must still match. The resulting name is the
            // second of the two installed enterprises, so an index of 2 means counting starts at
            // 1.
            Assert.Equal(2, Methods.getInstalledEnterpriseIndex(Methods.getPsEnterpriseName("blb")));
            Assert.Equal("Chairs", Methods.getEnterpriseCatalogName("Acme Office", "A02", false));
            // A catalog code that is listed only under the other enterprise yields null rather
            // than an empty string.
            Assert.Null(Methods.getEnterpriseCatalogName("Acme Office", "B01", false));

            // An empty line between a section's header and its Mfg line.
            var installed = Methods.psSymbolsInstalledPathFilename;
            // The path is static state that other facts read, so the original is kept in installed
            // and restored in finally.
            Methods.psSymbolsInstalledPathFilename = Path.Combine(Acad.Work, "InstalledWithABlankLine.ini");
            // The blank line between the section header and its Mfg line must not stop the lookup
            // from finding the section that holds the code.
            File.WriteAllText(Methods.psSymbolsInstalledPathFilename, "[Beta Labs]\r\n\r\nMfg=BLB\r\n");
            try { Assert.Equal("Beta Labs", Methods.getPsEnterpriseName("blb")); }
            finally { Methods.psSymbolsInstalledPathFilename = installed; }
        }

        [Fact]
        public void DebugMessagesAndPlacementOptionAreKeptInTheRegistry()
        {
            // Turning the flag on and then off checks both writes and that the getter reads each
            // one back.
            registry.pmDebugMessagesValueSetOn();
            Assert.True(registry.pmDebugMessagesValueGet());
            registry.pmDebugMessagesValueSetOff();
            Assert.False(registry.pmDebugMessagesValueGet());
            // After the off write, the raw value under pmShowErrorMessages is the string "0".
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\LanleVel, Inc."))
                Assert.Equal("0", key.GetValue("pmShowErrorMessages"));

            // Full AutoCAD always places 2D and 3D; the Workspace edition follows the setting.
            registry.psPlacementOptionSet("3d");
            Assert.Equal("2D3D", registry.psPlacementOptionGet());
            // PRODUCT is switched so that the stored setting decides, and it is set back to
            // AutoCAD in finally for the other facts.
            StandIn.SetVar("PRODUCT", "ProjectWorkspace");
            try
            {
                // The "3d" stored above is now honoured, and a null argument is accepted.
                Assert.True(registry.isPsPlacementOption3D(null));
                registry.psPlacementOptionSet("2D");
                Assert.Equal("2D", registry.psPlacementOptionGet());
            }
            finally { StandIn.SetVar("PRODUCT", "AutoCAD"); }
        }

        [Fact]
        public void CrossReferenceGivesSymbolsCatalogAndDescription()
        {
            // The first five slots hold the enterprise, the part, the 2D symbol, the 3D symbol and
            // the catalog. Slot 12 holds "1" and slot 13 holds the description.
            string[] chair = LookupCrossRefVB64.CrossRef("ACM", "CHR-18", "");
            Assert.Equal(new[] { "ACM", "CHR-18", "CHR18", "CHR18_3D", "A02" }, chair.Take(5));
            Assert.Equal("1", chair[12]);
            Assert.Equal("Task chair", chair[13]);
            // The variant without the options dialog, given the part's own catalog B01, returns
            // the 3D symbol in slot 3.
            Assert.Equal("BEN60_3D", LookupCrossRefNoOptDlgVB64.CrossRef("BLB", "BEN-60", "B01")[3]);
            // Another catalog or enterprise than the part's finds nothing.
            Assert.Equal("", LookupCrossRefVB64.CrossRef("ACM", "CHR-18", "A01")[2]);
            // LookupCrossRefVB32, asked under BLB for a part listed under ACM, also returns an
            // empty symbol slot.
            Assert.Equal("", LookupCrossRefVB32.CrossRef("BLB", "CHR-18", "")[2]);
        }

        [Fact]
        public void SymbolDxfIsReadOutOfItsPackage()
        {
            // The package path is the symbols folder plus the part's 3D file name, with ".psm"
            // appended.
            string psm = Methods.getPsSyladsSymbols() + Methods.getPsm3dFilename("ACM", "DSK2430_3D", false) + ".psm";
            string folder = Directory.CreateDirectory(Path.Combine(Acad.Work, "psm")).FullName;
            // The listed DXF entries are extracted into the work folder. The extracted text must
            // equal the loose DXF kept beside the packages.
            sevenZip.extractDxfsFromPsmToFolder(psm, new[] { "DSK2430_3D.dxf" }, folder);
            Assert.Equal(File.ReadAllText(Methods.getPsSyladsSymbols() + "ACM/DSK2430_3D.dxf"),
                File.ReadAllText(Path.Combine(folder, "DSK2430_3D.dxf")));
            // The single-file variant returns null when the package does not exist. It takes the
            // folder with a trailing backslash.
            Assert.Null(sevenZip.extractDxfFromPsmToFolder(psm + ".missing", "DSK2430_3D.dxf", folder + "\\"));
        }
    }
}
