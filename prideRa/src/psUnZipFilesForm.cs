/*
 * Shows where each item of an unzip package will be written and lets the user move groups of items
 * to other folders before accepting. The constructor stores the zip file and a FilePathOrigins
 * object. On Load, the destinations held in that object appear in one list box per category, and a
 * category's panel is enabled only when it has entries. Each "Change Destination Folder" button
 * opens one folder dialog, rewrites the matching destination paths in fpo directly, then rebuilds
 * that list box from them. Apply closes with DialogResult.OK; Cancel just closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using psCommon;

namespace prideRa
{
    public partial class psUnZipFilesForm : Form
    {
        /// <summary>
        /// The zip being unpacked; only its full name is displayed, and Load fills nothing if it is
        /// null or does not exist.
        /// </summary>
        public FileInfo zipFile;
        /// <summary>
        /// Holds the destination of each item by category; the buttons edit it in place rather than
        /// a copy kept by the form.
        /// </summary>
        public FilePathOrigins fpo;

        /// <summary>
        /// InitializeComponent must run first because the Load handler fills the controls it
        /// creates.
        /// </summary>
        public psUnZipFilesForm(FileInfo _zipFile, FilePathOrigins _fpo)
        {
            InitializeComponent();
            this.zipFile = _zipFile;
            this.fpo = _fpo;
        }

        private void syneTraForm_Load(object sender, EventArgs e)
        {
            // When any check fails, all lists stay empty and the five category panels stay
            // disabled as set in the designer.
            if (zipFile != null && zipFile.Exists && fpo != null && fpo.bIsValid)
            {
                lblZipFileName.Text = zipFile.FullName;
                // The drawing list box has SelectionMode None, so it only displays this single
                // path.
                lstBxDwgFiles.Items.Add(fpo.dwgFile.fileDestination.FullName);
                // A category with a null or empty list keeps its panel disabled, so its button
                // cannot be pressed.
                if (fpo.sifFiles != null && fpo.sifFiles.Count > 0)
                {
                    for (int ii = 0; ii < fpo.sifFiles.Count; ii++)
                        lstBxSifFiles.Items.Add(fpo.sifFiles[ii].fileDestination.FullName);
                    pnlSif.Enabled = true;
                }
                if (fpo.cifFiles != null && fpo.cifFiles.Count > 0)
                {
                    for (int ii = 0; ii < fpo.cifFiles.Count; ii++)
                        lstBxCifFiles.Items.Add(fpo.cifFiles[ii].fileDestination.FullName);
                    pnlCif.Enabled = true;
                }
                if (fpo.prjFolders != null && fpo.prjFolders.Count > 0)
                {
                    for (int ii = 0; ii < fpo.prjFolders.Count; ii++)
                        lstBxPrjFolders.Items.Add(fpo.prjFolders[ii].directoryDestination.FullName);
                    pnlPrj.Enabled = true;
                }
                if (fpo.sotFiles != null && fpo.sotFiles.Count > 0)
                {
                    for (int ii = 0; ii < fpo.sotFiles.Count; ii++)
                        lstBxSotFiles.Items.Add(fpo.sotFiles[ii].fileDestination.FullName);
                    pnlSot.Enabled = true;
                }
                if (fpo.disFiles != null && fpo.disFiles.Count > 0)
                {
                    for (int ii = 0; ii < fpo.disFiles.Count; ii++)
                        lstBxDisFiles.Items.Add(fpo.disFiles[ii].fileDestination.FullName);
                    pnlDis.Enabled = true;
                }
            }
        }

        private void btnDwgDestinationFolder_Click(object sender, EventArgs e)
        {
            // The dialog is preset to the current folder only if that folder exists; otherwise it
            // keeps its previous SelectedPath.
            DirectoryInfo dir = fpo.dwgFile.fileDestination.Directory;
            if (dir.Exists) fldrBrwsrDlg.SelectedPath = dir.FullName;
            DialogResult dgResult = fldrBrwsrDlg.ShowDialog(this);
            if (dgResult == DialogResult.OK)
            {
                // Only the folder changes and the file name is kept, e.g. C:\Out with a.dwg gives
                // C:\Out\a.dwg; Cancel leaves the destination as it was.
                fpo.dwgFile.fileDestination = new FileInfo(string.Format("{0}\\{1}", fldrBrwsrDlg.SelectedPath, fpo.dwgFile.fileDestination.Name));
                lstBxDwgFiles.Items.Clear();
                lstBxDwgFiles.Items.Add(fpo.dwgFile.fileDestination.FullName);
            }
        }

        private void btnSifDestinationFolder_Click(object sender, EventArgs e)
        {
            fpo.sifFiles = lstbxOperations(lstBxSifFiles, fpo.sifFiles);
        }

        private void btnCifDestinationFolder_Click(object sender, EventArgs e)
        {
            fpo.cifFiles = lstbxOperations(lstBxCifFiles, fpo.cifFiles);
        }

        /// <summary>
        /// Same walk as lstbxOperations but for folders: the dialog starts at the folder itself
        /// rather than its parent, and the chosen folder becomes the parent of one with the same
        /// name, e.g. D:\Work with Job1 gives D:\Work\Job1.
        /// </summary>
        private void btnPrjDestinationFolder_Click(object sender, EventArgs e)
        {
            List<string> selectedItems = new List<string>();
            if (lstBxPrjFolders.SelectedItems.Count > 0)
            {
                ListBox.SelectedObjectCollection items = lstBxPrjFolders.SelectedItems;
                foreach (var item in items)
                    selectedItems.Add(item.ToString());
            }
            else
                for (int ii = 0; ii < lstBxPrjFolders.Items.Count; ii++)
                    selectedItems.Add(lstBxPrjFolders.Items[ii].ToString());
            int jj = 0;
            bool bOK = false;
            DialogResult dgResult = DialogResult.Cancel;
            for (int ii = 0; ii < lstBxPrjFolders.Items.Count; ii++)
            {
                if (string.Compare(lstBxPrjFolders.Items[ii].ToString(), selectedItems[jj], true) == 0)
                {
                    if (!bOK)
                    {
                        DirectoryInfo dir = fpo.prjFolders[ii].directoryDestination;
                        if (dir.Exists) fldrBrwsrDlg.SelectedPath = dir.FullName;
                        dgResult = fldrBrwsrDlg.ShowDialog(this);
                    }
                    if (dgResult == DialogResult.OK)
                    {
                        bOK = true;
                        fpo.prjFolders[ii].directoryDestination = new DirectoryInfo(string.Format("{0}\\{1}", fldrBrwsrDlg.SelectedPath, fpo.prjFolders[ii].directoryDestination.Name));
                        jj++;
                    }
                    if (jj == selectedItems.Count)
                    {
                        lstBxPrjFolders.Items.Clear();
                        for (int jj2 = 0; jj2 < fpo.prjFolders.Count; jj2++)
                            lstBxPrjFolders.Items.Add(fpo.prjFolders[jj2].directoryDestination.FullName);
                        break;
                    }
                }
            }
        }

        private void btnSotDestinationFolder_Click(object sender, EventArgs e)
        {
            fpo.sotFiles = lstbxOperations(lstBxSotFiles, fpo.sotFiles);
        }

        private void btnDisDestinationFolder_Click(object sender, EventArgs e)
        {
            fpo.disFiles = lstbxOperations(lstBxDisFiles, fpo.disFiles);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also carries DialogResult.Cancel and is the form's CancelButton, so Esc
            // ends the form the same way.
            this.Close();
        }

        private void grphbtnApply_Click(object sender, EventArgs e)
        {
            // Apply only sets the result; destination changes were already written into fpo when
            // each folder was picked.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Moves the selected rows, or every row when none is selected, into one folder chosen
        /// once. Selected items come in display order and are matched with a case-insensitive
        /// compare; row ii is taken to be entry ii of filesLists. Example: rows A, B, C with A and
        /// C selected: A matches and the dialog opens; on OK A moves and jj becomes 1. B does not
        /// match C. C matches, reuses the same path, jj reaches 2, and the box is rebuilt.
        /// </summary>
        private List<FileOriginDestination> lstbxOperations(ListBox lstbx, List<FileOriginDestination> filesLists)
        {
            List<string> selectedItems = new List<string>();
            if (lstbx.SelectedItems.Count > 0)
            {
                ListBox.SelectedObjectCollection items = lstbx.SelectedItems;
                foreach (var item in items)
                    selectedItems.Add(item.ToString());
            }
            else
                for (int ii = 0; ii < lstbx.Items.Count; ii++)
                    selectedItems.Add(lstbx.Items[ii].ToString());
            // jj indexes the next selected text to find; bOK records that the dialog was accepted,
            // so it opens at most once per click.
            int jj = 0;
            bool bOK = false;
            DialogResult dgResult = DialogResult.Cancel;
            for (int ii = 0; ii < lstbx.Items.Count; ii++)
            {
                // An empty box never enters this loop, so selectedItems[jj] is not read when there
                // is nothing to match.
                if (string.Compare(lstbx.Items[ii].ToString(), selectedItems[jj], true) == 0)
                {
                    if (!bOK)
                    {
                        DirectoryInfo dir = filesLists[ii].fileDestination.Directory;
                        if (dir.Exists) fldrBrwsrDlg.SelectedPath = dir.FullName;
                        dgResult = fldrBrwsrDlg.ShowDialog(this);
                    }
                    // If the first dialog is cancelled, jj stays 0, and later rows are compared
                    // against the same text, so normally nothing else changes.
                    if (dgResult == DialogResult.OK)
                    {
                        bOK = true;
                        filesLists[ii].fileDestination = new FileInfo(string.Format("{0}\\{1}", fldrBrwsrDlg.SelectedPath, filesLists[ii].fileDestination.Name));
                        jj++;
                    }
                    // Rebuilding from filesLists shows the new paths and clears the selection;
                    // break ends the walk.
                    if (jj == selectedItems.Count)
                    {
                        lstbx.Items.Clear();
                        for (int jj2 = 0; jj2 < filesLists.Count; jj2++)
                            lstbx.Items.Add(filesLists[jj2].fileDestination.FullName);
                        break;
                    }
                }
            }
            // The same list is returned after in-place changes, so the callers' assignments keep
            // the same reference.
            return filesLists;
        }
    }
}
