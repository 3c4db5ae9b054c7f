// Stand-in for the AutoCAD COM application object (Autodesk.AutoCAD.Interop): only the preferences
// the plug-ins read. The values are plain state that a caller can set and read back.
namespace Autodesk.AutoCAD.Interop
{
    public partial class AcadApplication
    {
        public AcadPreferences Preferences { get; } = new AcadPreferences();
    }

    public partial class AcadPreferences
    {
        public AcadPreferencesDisplay Display { get; } = new AcadPreferencesDisplayClass();
        public AcadPreferencesFiles Files { get; } = new AcadPreferencesFiles();
    }

    public interface AcadPreferencesDisplay
    {
        uint GraphicsWinModelBackgrndColor { get; set; }
        uint GraphicsWinLayoutBackgrndColor { get; set; }
    }

    public partial class AcadPreferencesDisplayClass : AcadPreferencesDisplay
    {
        // AutoCAD's defaults: a dark model space and a white layout.
        public uint GraphicsWinModelBackgrndColor { get; set; } = 0x212830;
        public uint GraphicsWinLayoutBackgrndColor { get; set; } = 0xFFFFFF;
    }

    public partial class AcadPreferencesFiles
    {
        public string SupportPath { get; set; } = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Autodesk", "Support")
            + ";" + System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Support");
    }
}
