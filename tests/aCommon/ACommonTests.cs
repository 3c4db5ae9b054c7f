/*
 * Checks the aCommon plug-in through the host. It covers what its Initialize printed and wrote to
 * the menu file, the DistanceInput dialog with its registry memory, reports of application
 * settings and two helpers called directly. Commands run through Acad.Run, and each test that
 * changes an application preference restores the old value in finally.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcadHost;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.Interop;
using Microsoft.Win32;
using Xunit;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests.aCommon
{
    public class ACommonTests
    {
        /// <summary>
        /// The registry folder under HKCU where DistanceInput keeps its saved values.
        /// </summary>
        const string RegFolder = "Software\\aCommon\\DistanceInput";

        static string Saved(string name)
        {
            // Returns null both when the key is missing and when the value is missing, which is
            // what the clear test checks for.
            using (var k = Registry.CurrentUser.OpenSubKey(RegFolder)) return k?.GetValue(name) as string;
        }

        [Fact]
        public void StartupListsCommandsAndPutsDistanceInputOnTheMouseButton()
        {
            // The command list is printed one name per line, each after a tab.
            Assert.Contains("\n\tdistanceInputClearRegistry", Acad.StartupOutput);
            // Startup output must not contain the word DUPLICATE.
            Assert.DoesNotContain("DUPLICATE", Acad.StartupOutput);
            var menu = new CustomizationSection(Acad.MenuFile);
            // The third mouse button's first item carries the Distance Input macro.
            Assert.Equal("Distance Input", menu.MenuGroup.MouseButtons[2].ButtonItems[0].MenuMacroReference.macro.Name);
            // The leading apostrophe makes the macro call the command transparently.
            Assert.Equal("'distanceInput", menu.MenuGroup.MouseButtons[2].ButtonItems[0].MenuMacroReference.macro.Command);
            // cuiunload/cuiload/ribbon queued by Initialize ran in the host, and FILEDIA is back to 1.
            Assert.Contains("Customization group acad unloaded", Acad.StartupOutput);
            Assert.Contains("Customization Group: acad", Acad.StartupOutput);
            Assert.Contains("acad", Host.LoadedMenus);
            // GetVar returns a boxed short, so the expected value is cast to short; a boxed int 1
            // would not be equal.
            Assert.Equal((short)1, StandIn.GetVar("FILEDIA"));
        }

        [Fact]
        public void DistanceInputReturnsTheValueAndOffersItNextTime()
        {
            // Clears saved values first, so the second dialog offers only what this test entered.
            Acad.Run(null, "distanceInputClearRegistry\n");
            string offered = null;
            // Two DistanceInput runs: the first answer enters 12.5, and the second looks at what
            // is offered and then cancels.
            var output = Acad.Run(null, "DistanceInput\nDistanceInput\n",
                f => { Acad.Find<ComboBox>(f, "cmbDistance").Text = "12.5"; Acad.Find<Button>(f, "btnOK").PerformClick(); },
                f =>
                {
                    var box = Acad.Find<ComboBox>(f, "cmbDistance");
                    // The combo's items are the remembered values, joined with semicolons for
                    // comparison.
                    offered = string.Join(";", box.Items.Cast<string>());
                    box.Text = "";
                    Acad.Find<Button>(f, "btnOK").PerformClick();
                    // An empty entry keeps the dialog open; Cancel then returns nil.
                    Assert.True(f.Visible);
                    Assert.NotEqual("", Acad.Find<Label>(f, "lblMessage").Text);
                    Acad.Find<Button>(f, "btnCancel").PerformClick();
                });
            // The first run returns the quoted string "12.5", and the cancelled run returns nil.
            Assert.Contains("\"12.5\"", output);
            Assert.Contains("nil", output);
            Assert.Equal("12.5", offered);
            // The saved registry value after one entry is just that entry.
            Assert.Equal("12.5", Saved("savedDistanceValues"));
        }

        [Fact]
        public void DistanceInputClearRegistryRemovesTheSavedValues()
        {
            // saveLast seeds both stored lists directly, so only the clearing command is under
            // test.
            Common.Methods.saveLast(RegFolder, "savedDistanceValues", "3;4");
            Common.Methods.saveLast(RegFolder, "savedAngleValues", "45");
            Acad.Run(null, "distanceInputClearRegistry\n");
            Assert.Null(Saved("savedDistanceValues"));
            Assert.Null(Saved("savedAngleValues"));
        }

        [Fact]
        public void EntityTypePrintsThePickedEntitysType()
        {
            // A line with handle 1F0 and a circle with handle 1F1, in DXF group-code form.
            var dwg = Acad.Drawing("entitytype.dxf", "0\nLINE\n5\n1F0\n8\n0\n10\n1\n20\n1\n11\n5\n21\n5", "0\nCIRCLE\n5\n1F1\n8\n0\n10\n0\n20\n0\n40\n2");
            // The handle typed at the pick prompt selects the circle.
            var output = Acad.Run(dwg, "entityType\n1F1\n");
            Assert.Contains("Entity type: Circle", output);
        }

        [Theory]
        [InlineData("getBackgroundColorModelSpace", "Model Space Background Color: 2172976")]
        [InlineData("getBackgroundColorLayoutSpace", "Layout Background Color: 16777215")]
        [InlineData("getBackgroundColorPaperSpace", "Layout (Paper Space) Background Color: 16777215")]
        [InlineData("isBackgroundColorModelSpaceBlack", "Is Model Space Background Color Black? No")]
        [InlineData("isBackgroundColorModelSpaceWhite", "Is Model Space Background Color White? No")]
        [InlineData("getCurrentViewMax", "upper-right corner:\n\t16.0000, 9.0000, 0.0000 (X, Y, Z)")]
        [InlineData("getCurrentViewMin", "lower-left corner:\n\t0.0000, 0.0000, 0.0000 (X, Y, Z)")]
        [InlineData("getVsMax", "upper-right corner:\n\t16.0000, 9.0000, 0.0000 (X, Y, Z)")]
        [InlineData("getVsMin", "lower-left corner:\n\t0.0000, 0.0000, 0.0000 (X, Y, Z)")]
        public void ReportCommandsPrintTheApplicationsSettings(string command, string expected)
        {
            // Each expected text appears in the command's output; the view values describe a 16 by
            // 9 view from the origin.
            Assert.Contains(expected, Acad.Run(null, command + "\n"));
        }

        [Fact]
        public void BackgroundColourTestSaysYesOnAnExactBlack()
        {
            // Preferences are reached through the COM-style application object, which exposes the
            // display settings.
            var display = ((AcadApplication)Acap.AcadApplication).Preferences.Display;
            var old = display.GraphicsWinModelBackgrndColor;
            // Zero is an exact black; it is set only for this test and restored in finally.
            display.GraphicsWinModelBackgrndColor = 0;
            try { Assert.Contains("Black? Yes", Acad.Run(null, "isBackgroundColorModelSpaceBlack\n")); }
            finally { display.GraphicsWinModelBackgrndColor = old; }
        }

        [Fact]
        public void GetSupportPathsListsEachPath()
        {
            var files = ((AcadApplication)Acap.AcadApplication).Preferences.Files;
            var old = files.SupportPath;
            // Two semicolon-separated paths, each expected on its own line after a tab.
            files.SupportPath = "/a/support;/b/fonts";
            try { Assert.Contains("Support Paths:\n\t/a/support\n\t/b/fonts", Acad.Run(null, "getSupportPaths\n")); }
            finally { files.SupportPath = old; }
        }

        [Fact]
        public void AcommShowsItsMessage()
        {
            string text = null;
            Acad.Run(null, "aComm\n", f =>
            {
                // Both the control texts and the message box's private text are collected, so the
                // message is found wherever the form keeps it.
                text = string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text)) + "|" + Acad.MessageText(f);
                f.Close();
            });
            Assert.Contains("hello acommon", text);
        }

        [Fact]
        public void CreateColorKeepsAZeroRgbComponent()
        {
            // A zero component must come back as 0 and not be dropped or replaced.
            var c = global::aCommon.Colors.createColor("ByColor", "", "0", "128", "255");
            Assert.Equal(new byte[] { 0, 128, 255 }, new[] { c.Red, c.Green, c.Blue });
        }
    }
}
