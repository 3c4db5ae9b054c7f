/*
 * Builds the dialog in code. It has an archive name box filled with the drawing's name, and five
 * lists, each with an Add button, for SIF, CIF, SOT and DIS files and PRJ folders. Two option
 * buttons choose between opening the folder and e-mailing. The lists start empty, and their Add
 * buttons open a file or folder browser in the drawing's folder. OK writes the name, the lists and
 * the options to SyneTra's static fields, with an empty list written as null, then closes with OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace prideRa
{
    /// <summary>
    /// Chooses what syneTra packages with the drawing: the archive name, the SIF, CIF, SOT and DIS
    /// files, the PRJ folders, and whether the output folder is opened or the package e-mailed.
    /// OK hands the choices to SyneTra's static fields.
    /// </summary>
    public class syneTraForm : Form
    {
        public TextBox txtBxArchiveName;
        public ListBox lstBxSifFiles, lstBxCifFiles, lstBxPrjFolders, lstBxSotFiles, lstBxDisFiles;
        public RadioButton rdBtnOpenFolder, rdBtnEmailZip;
        public Button btnOK, btnCancel;

        public syneTraForm()
        {
            Text = Properties.Settings.Default.sPsZip;
            ClientSize = new System.Drawing.Size(480, 470);
            Controls.Add(new Label { Text = "Archive name", Left = 12, Top = 15, Width = 100 });
            txtBxArchiveName = new TextBox { Name = "txtBxArchiveName", Left = 116, Top = 12, Width = 352 };
            // GetFileNameWithoutExtension drops the folder and the extension, so a drawing named
            // plan.dwg gives plan.
            txtBxArchiveName.Text = Path.GetFileNameWithoutExtension(aCommon.SysVarsGet.getDwgName());
            Controls.Add(txtBxArchiveName);

            // top is the y position of the next row. fileList lays out one row there and moves top
            // down by 64.
            int top = 44;
            lstBxSifFiles = fileList("lstBxSifFiles", SyneTra.sSifFiles, "*.sif", ref top);
            lstBxCifFiles = fileList("lstBxCifFiles", SyneTra.sCifFiles, "*.cif", ref top);
            // A null pattern makes this list collect folders instead of files.
            lstBxPrjFolders = fileList("lstBxPrjFolders", SyneTra.sPrjFolders, null, ref top);
            lstBxSotFiles = fileList("lstBxSotFiles", SyneTra.sSotFiles, "*.sot", ref top);
            lstBxDisFiles = fileList("lstBxDisFiles", SyneTra.sDisFiles, "*.dis", ref top);

            // Both options start from SyneTra's current values. As siblings on this form, checking
            // one clears the other when the user clicks.
            rdBtnOpenFolder = new RadioButton { Name = "rdBtnOpenFolder", Text = "Open folder", Left = 12, Top = top, Width = 120, Checked = SyneTra.openFolder };
            rdBtnEmailZip = new RadioButton { Name = "rdBtnEmailZip", Text = "E-mail", Left = 140, Top = top, Width = 120, Checked = SyneTra.emailZip };
            btnOK = new Button { Name = "btnOK", Text = "OK", Left = 312, Top = top, Width = 75 };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 393, Top = top, Width = 75, DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            Controls.Add(rdBtnOpenFolder);
            Controls.Add(rdBtnEmailZip);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// A labelled list with an Add button: files matching the pattern, or folders when the
        /// pattern is null.
        /// </summary>
        private ListBox fileList(string name, string heading, string pattern, ref int top)
        {
            // The label is 3 pixels lower than the list so its text lines up with the list's first
            // item.
            Controls.Add(new Label { Text = heading, Left = 12, Top = top + 3, Width = 100 });
            ListBox lst = new ListBox { Name = name, Left = 116, Top = top, Width = 271, Height = 56 };
            // The button's name is derived from the list's name: lstBxSifFiles gives
            // btnAddSifFiles.
            Button btn = new Button { Name = name.Replace("lstBx", "btnAdd"), Text = "Add...", Left = 393, Top = top, Width = 75 };
            // The anonymous handler captures pattern, heading and lst, so each Add button fills
            // only its own list.
            btn.Click += delegate
            {
                // The drawing's folder is read at each click, so the browser opens in the folder
                // current at that moment.
                string dwgFolder = aCommon.SysVarsGet.getDwgPrefix();
                if (pattern == null)
                {
                    // The chosen folder is added only on OK. Nothing stops the same folder from
                    // being added twice.
                    using (FolderBrowserDialog fbd = new FolderBrowserDialog { SelectedPath = dwgFolder })
                        if (fbd.ShowDialog(this) == DialogResult.OK) lst.Items.Add(fbd.SelectedPath);
                }
                else
                {
                    // The filter pairs the heading with the pattern. For example, a heading of SIF
                    // files and *.sif give "SIF files (*.sif)|*.sif". Several files can be chosen
                    // at once.
                    using (OpenFileDialog ofd = new OpenFileDialog { InitialDirectory = dwgFolder, Filter = string.Format("{0} ({1})|{1}", heading, pattern), Multiselect = true })
                        if (ofd.ShowDialog(this) == DialogResult.OK) lst.Items.AddRange(ofd.FileNames);
                }
            };
            Controls.Add(lst);
            Controls.Add(btn);
            // Each row takes 64 pixels: a 56-pixel list plus an 8-pixel gap.
            top += 64;
            return lst;
        }

        private static FileInfo[] files(ListBox lst)
        {
            // An empty list gives null, not an empty array. Each item becomes a FileInfo of its
            // text, and FileInfo does not require the file to exist.
            return lst.Items.Count == 0 ? null : lst.Items.Cast<object>().Select(o => new FileInfo(o.ToString())).ToArray();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The trimmed name is stored even if it is empty.
            SyneTra.archiveName = txtBxArchiveName.Text.Trim();
            SyneTra.sifFiles = files(lstBxSifFiles);
            SyneTra.cifFiles = files(lstBxCifFiles);
            // Folders are turned into DirectoryInfo objects here, with the same rule as files that
            // an empty list gives null.
            SyneTra.prjFolders = lstBxPrjFolders.Items.Count == 0 ? null : lstBxPrjFolders.Items.Cast<object>().Select(o => new DirectoryInfo(o.ToString())).ToArray();
            SyneTra.sotFiles = files(lstBxSotFiles);
            SyneTra.disFiles = files(lstBxDisFiles);
            // Each flag is stored as its button's checked state. Both flags are false if neither
            // button was checked.
            SyneTra.openFolder = rdBtnOpenFolder.Checked;
            SyneTra.emailZip = rdBtnEmailZip.Checked;
            // Setting DialogResult before Close makes ShowDialog return OK to the caller.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
