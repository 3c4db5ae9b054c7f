/*
 * Loads four folder paths from INI pointer files into the dialog, lets the user change them, and
 * writes them back. On load, each pointer file is read from the ProgramData LanleVel folder if it
 * exists there, otherwise from the Windows folder, and a ProgramData default is used for any
 * missing entry. The browse buttons and Set Default only change the text boxes. Save checks the
 * boxes and then writes all four paths to both the Windows and ProgramData copies of the pointer
 * files.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ProjectSymbolsSplash
{
    public partial class frmBrowse
    {
        /// <summary>
        /// Both paths are set in the constructor before InitializeComponent, and the load, default
        /// and save code build every file path from them.
        /// </summary>
        public string path_windir;
        public string path_progdata;

        /// <summary>
        /// Returns the number of characters copied into lpReturnedString, not counting the
        /// terminating null; ReadINI relies on this count to trim the buffer.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, StringBuilder lpReturnedString, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        /// <summary>
        /// SavePaths ignores the result, so a failed write is not reported.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool WritePrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpAppName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

        public frmBrowse()
        {
            // The Load handler runs when the form is first shown, after InitializeComponent has
            // created the text boxes it fills.
            Load += frmBrowse_Load;
            path_windir = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            path_progdata = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            InitializeComponent();
        }

        private void Button9_Click(object sender, EventArgs e)
        {
            // Both catalog boxes get the same default folder; only the MfgSupportFiles and Symbols
            // boxes point elsewhere.
            txtCat.Text = $"{path_progdata}\\LanleVel\\Data\\Catalogs";
            txtSymCat.Text = $"{path_progdata}\\LanleVel\\Data\\Catalogs";
            txtSymMFG.Text = $"{path_progdata}\\LanleVel\\Data\\MfgSupportFiles";
            txtSymbols.Text = $"{path_progdata}\\LanleVel\\Data\\Symbols";
        }

        private void Button3_Click_1(object sender, EventArgs e)
        {
            // Each browse handler creates its own dialog rather than using FolderBrowserDialog1;
            // on Cancel the text box keeps its old value.
            var fBrowse = new FolderBrowserDialog();
            if (fBrowse.ShowDialog() == DialogResult.OK)
                txtCat.Text = fBrowse.SelectedPath;
        }

        private void Button4_Click_1(object sender, EventArgs e)
        {
            var fBrowse = new FolderBrowserDialog();
            if (fBrowse.ShowDialog() == DialogResult.OK)
                txtSymbols.Text = fBrowse.SelectedPath;
        }

        private void btnBrowseSymCat_Click(object sender, EventArgs e)
        {
            var fBrowse = new FolderBrowserDialog();
            if (fBrowse.ShowDialog() == DialogResult.OK)
                txtSymCat.Text = fBrowse.SelectedPath;
        }

        private void btnBrowseSymMFG_Click(object sender, EventArgs e)
        {
            var fBrowse = new FolderBrowserDialog();
            if (fBrowse.ShowDialog() == DialogResult.OK)
                txtSymMFG.Text = fBrowse.SelectedPath;
        }

        /// <summary>
        /// Writes eight entries in total: four to pointer files in the Windows folder, then the
        /// same four to the copies under ProgramData\LanleVel.
        /// </summary>
        public void SavePaths()
        {
            try
            {
                var sSection = "PSCatalogsInstalledINI";
                var sKeyName = "Path";
                string sValue = this.txtCat.Text;
                var sFile = $@"{this.path_windir}\PSInstalledPointer.ini";
                frmBrowse.WritePrivateProfileString(ref sSection, ref sKeyName, ref sValue, ref sFile);
                // sValue was passed by reference, so it is copied back into the box after the
                // call.
                this.txtCat.Text = sValue;
                // From here the two variables swap roles: sFile holds the section name and
                // sSection holds the file path. They are passed in that order, so the section
                // still comes first in the call.
                sFile = "PSCatalogsInstalledINI";
                sKeyName = "Path";
                sValue = this.txtSymCat.Text;
                sSection = $@"{this.path_windir}\PSSymbolsPointer.ini";
                frmBrowse.WritePrivateProfileString(ref sFile, ref sKeyName, ref sValue, ref sSection);
                this.txtSymCat.Text = sValue;
                sFile = "MfgSupportFiles";
                sKeyName = "Path";
                sValue = this.txtSymMFG.Text;
                sSection = $@"{this.path_windir}\PSSymbolsPointer.ini";
                frmBrowse.WritePrivateProfileString(ref sFile, ref sKeyName, ref sValue, ref sSection);
                this.txtSymMFG.Text = sValue;
                sFile = "SyladsSymbols";
                sKeyName = "Path";
                sValue = this.txtSymbols.Text;
                sSection = $@"{this.path_windir}\PSSymbolsPointer.ini";
                frmBrowse.WritePrivateProfileString(ref sFile, ref sKeyName, ref sValue, ref sSection);
                this.txtSymbols.Text = sValue;
                sSection = "PSCatalogsInstalledINI";
                sKeyName = "Path";
                sValue = this.txtCat.Text;
                // These are the ProgramData copies, which frmBrowse_Load reads first when they
                // exist.
                sFile = $"{this.path_progdata}\\LanleVel\\PSInstalledPointer.ini";
                frmBrowse.WritePrivateProfileString(ref sSection, ref sKeyName, ref sValue, ref sFile);
                this.txtCat.Text = sValue;
                sSection = "PSCatalogsInstalledINI";
                sKeyName = "Path";
                sValue = this.txtSymCat.Text;
                sFile = $"{this.path_progdata}\\LanleVel\\PSSymbolsPointer.ini";
                frmBrowse.WritePrivateProfileString(ref sSection, ref sKeyName, ref sValue, ref sFile);
                this.txtSymCat.Text = sValue;
                sSection = "MfgSupportFiles";
                sKeyName = "Path";
                sValue = this.txtSymMFG.Text;
                sFile = $"{this.path_progdata}\\LanleVel\\PSSymbolsPointer.ini";
                frmBrowse.WritePrivateProfileString(ref sSection, ref sKeyName, ref sValue, ref sFile);
                this.txtSymMFG.Text = sValue;
                sSection = "SyladsSymbols";
                sKeyName = "Path";
                sValue = this.txtSymbols.Text;
                sFile = $"{this.path_progdata}\\LanleVel\\PSSymbolsPointer.ini";
                frmBrowse.WritePrivateProfileString(ref sSection, ref sKeyName, ref sValue, ref sFile);
                this.txtSymbols.Text = sValue;
            }
            catch (Exception exception)
            {
                // The full exception text is shown, and any writes after the failing one are
                // skipped.
                Interaction.MsgBox(exception.ToString());
            }
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            // The single | evaluates all four comparisons. An exact match to "" is treated as
            // empty, so a box holding only spaces passes this check.
            if(Operators.CompareString(txtCat.Text, "", false) == 0 | Operators.CompareString(txtSymCat.Text, "", false) == 0 | Operators.CompareString(txtSymMFG.Text, "", false) == 0 | Operators.CompareString(txtSymbols.Text, "", false) == 0)
            {
                Interaction.MsgBox("Please fill in your paths.", MsgBoxStyle.OkOnly, null);
            }
            else if (System.IO.File.Exists(txtSymCat.Text + @"\PSSymbolsInstalled.ini"))
            {
                // The paths are saved only when PSSymbolsInstalled.ini exists in the Symbols
                // Catalogs folder. For example, with C:\X in that box, C:\X\PSSymbolsInstalled.ini
                // must exist.
                SavePaths();
                Interaction.MsgBox("Please restart AutoCAD for changes to take effect.", MsgBoxStyle.Information, "ProjectSymbols for AutoCAD");
                // Only a save closes the dialog; otherwise it stays open until the paths are fixed.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // Nothing is saved and DialogResult is not set, so the dialog stays open.
                Interaction.MsgBox("PSSymbolsInstalled.ini not found", MsgBoxStyle.Exclamation, "ProjectSymbols for AutoCAD");
            }
        }

        private void frmBrowse_Load(object sender, EventArgs e)
        {
            string sCatalogs;
            string sCatalogsInstalled;
            string sMfgSupportFiles;
            string sSymbols;
            var path_PSInstalled = path_progdata + "\\LanleVel\\PSInstalledPointer.ini";
            var path_PSSymbols = path_progdata + "\\LanleVel\\PSSymbolsPointer.ini";

            // Each of the two files falls back to the Windows folder on its own, so one file can
            // come from ProgramData while the other comes from Windows.
            if (!System.IO.File.Exists(path_PSInstalled))
                path_PSInstalled = path_windir + "\\PSInstalledPointer.ini";

            if (!System.IO.File.Exists(path_PSSymbols))
                path_PSSymbols = path_windir + "\\PSSymbolsPointer.ini";

            // Here the key is "PATH" and SavePaths writes "Path". The profile APIs match keys
            // without regard to case, so both refer to the same entry. If the key or the whole
            // file is missing, the API returns the default given here.
            sCatalogs = ReadINI(path_PSInstalled, "PSCatalogsInstalledINI", "PATH", $@"{this.path_progdata}\LanleVel\Data\Catalogs");
            sCatalogsInstalled = ReadINI(path_PSSymbols, "PSCatalogsInstalledINI", "PATH", $@"{this.path_progdata}\LanleVel\Data\Catalogs");
            sMfgSupportFiles = ReadINI(path_PSSymbols, "MfgSupportFiles", "PATH", $@"{this.path_progdata}\LanleVel\Data\MfgSupportFiles");
            sSymbols = ReadINI(path_PSSymbols, "SyladsSymbols", "PATH", $@"{this.path_progdata}\LanleVel\Data\Symbols");

            this.txtCat.Text = sCatalogs;
            this.txtSymCat.Text = sCatalogsInstalled;
            this.txtSymMFG.Text = sMfgSupportFiles;
            this.txtSymbols.Text = sSymbols;
        }

        /// <summary>
        /// Allocates a 256-character buffer, reads the entry into it and keeps only the num
        /// characters the API reports. A longer value is cut to what the buffer holds. An empty
        /// value with an empty default gives num = 0 and returns string.Empty.
        /// </summary>
        private string ReadINI(string INIFile, string Section, string Key, string sDefault)
        {
            try
            {
                var builder = new StringBuilder(0x100);
                int num = GetPrivateProfileString(ref Section, ref Key, ref sDefault, builder, builder.Capacity, ref INIFile);
                return ((num <= 0) ? string.Empty : builder.ToString().Substring(0, num));
            }
            catch (Exception exception)
            {
                // This records the exception in the VB error state and then clears it at once, so
                // the caller only sees an empty string.
                ProjectData.SetProjectError(exception);
                ProjectData.ClearProjectError();
                return string.Empty;
            }
        }
    }
}
