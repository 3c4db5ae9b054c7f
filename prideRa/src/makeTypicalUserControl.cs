/*
 * Provides a docked AutoCAD panel that lists typical drawings as a folder tree under a shared base
 * folder, shows custom properties read from the selected drawing, and places a chosen drawing as a
 * block in the active document. Mouse handlers record which node was clicked, pick the folder or
 * drawing context menu from the node text, and route clicks, double-clicks and drags into the same
 * insert path. Folder nodes load their children from disk only when expanded, so loadTreeView and
 * the expand and collapse handlers work together to keep the tree matching the file system. The
 * last visited folder, the base folder and the explode-on-insert choice are saved under
 * makeTypical.regFolder and read back when the tree loads. Block placement imports the definition
 * when the block table lacks it, runs a placement jig and then a rotation jig, and repeats until
 * the user cancels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows.Data;
using Common;
using aCommon;
using AcApp = Autodesk.AutoCAD.ApplicationServices;
using Exception  = Autodesk.AutoCAD.Runtime.Exception;

namespace prideRa
{
    public partial class makeTypicalUserControl : UserControl
    {
        #region tree 

        /// <summary>
        /// Node under the cursor at the last left-button press, set by trVwTypicals_MouseDown and
        /// read by the drag handler; it starts as an empty node, so there is always an object to
        /// read before the first click.
        /// </summary>
        TreeNode leftClickedTN = new TreeNode();
        /// <summary>
        /// Node under the cursor at the last right-button press; GetNodeAt returns null on empty
        /// tree space, which is why the context menu handlers check it for null.
        /// </summary>
        TreeNode rightClickedTN = new TreeNode();
        /// <summary>
        /// Static, so every instance of the panel shares it; insertBlock reads it after a
        /// successful rotation to decide whether the placed reference is exploded into its owner
        /// space and the reference itself erased.
        /// </summary>
        public static bool explodeInsert = false;
        /// <summary>
        /// Read once from the registry when the type is first used; when true, the panel prints
        /// debug lines to the command line.
        /// </summary>
        private static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        //-------------------------------------------------------------------------
        public makeTypicalUserControl()
        {
            // Builds the designer controls; the tree and its image list exist only after this
            // call, so Load can fill them.
            InitializeComponent();
        }
        private void makeTypicalUserControl_Load(object sender, EventArgs e)
        {
            // Image order matters: folder nodes are created with image index 0 and drawing nodes
            // with index 1, so the folder icon must be added first and the drawing icon second.
            trVwTypicals.ImageList.Images.Add(prideRa.Properties.Resources.shell32_4);
            trVwTypicals.ImageList.Images.Add(prideRa.Properties.Resources.acad_6);

            // The images must be in the list before the tree is built, since the nodes refer to
            // them by index.
            loadTreeView();

            // The saved value is "1" or "0" as written by the explode menu handler; any other
            // value, including nothing saved, leaves exploding off.
            string rst = Common.Methods.readLast(makeTypical.regFolder, "explode");
            if (rst == "1") explodeInsert = true;
            else explodeInsert = false;
           if (dev) aCommon.Methods.pln(string.Format("\n explodeInsert = {0}", explodeInsert));
            explodeTypicalOnInsertToolStripMenuItem.Checked = explodeInsert;
            // Sizes the data fields once for the starting height; the splitter handler repeats
            // this whenever the user drags the splitter.
            setDataControlHeightsAndLocation();
        }

 


        #region buttons

        /// <summary>
        /// The button is enabled only while a folder node is selected (see selectNodeAction).
        /// </summary>
        private void btnMakeTypical_Click(object sender, EventArgs e)
        {
            makeTypicalButtonMethod();
        }
        /// <summary>
        /// The button is enabled only while a drawing node is selected (see selectNodeAction).
        /// </summary>
        private void btnPlaceTypical_Click(object sender, EventArgs e)
        {
            placeTypicalButtonMethod();
        }
        #endregion     //  buttons

        #region context menu
        /// <summary>
        /// Acts on the node found by the last right-button press rather than on the selection;
        /// MouseDown also makes that node the selection.
        /// </summary>
        private void deleteTypicalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rightClickedTN != null)
            {
                TreeNode tn = rightClickedTN;
                // Saves the containing folder before the file is removed, because saveLast checks
                // that the file exists; the reloaded tree then reopens in that folder.
                saveLast(tn.Tag.ToString());
                FileInfo fi = new FileInfo(tn.Tag.ToString());
                // A missing or read-only file is left alone without any message.
                if (fi.Exists && !fi.IsReadOnly)
                {
                    DialogResult result = System.Windows.Forms.MessageBox.Show(fi.Name, "Do you want to delete this file?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        fi.Delete();
                        // The whole tree is rebuilt so the deleted drawing disappears;
                        // loadTreeView reopens the folder stored above.
                        loadTreeView();
                    }
                }
            }
        }
        private void editTypicalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the selected node, which MouseDown has already set to the right-clicked node;
            // the tag holds the drawing's full path.
            FileInfo fi = new FileInfo(trVwTypicals.SelectedNode.Tag.ToString());
            if (fi.Exists && !fi.IsReadOnly)
                AcApp.DocumentCollectionExtension.Open(AcApp.Application.DocumentManager, fi.FullName, false);
        }
        /// <summary>
        /// Flips the shared explodeInsert flag, saves it as "1" or "0" so the next Load restores
        /// it, and updates the menu check mark.
        /// </summary>
        private void explodeTypicalOnInsertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (explodeInsert) explodeInsert = false;
            else explodeInsert = true;

            Common.Methods.saveLast(makeTypical.regFolder, "explode", (explodeInsert ? "1" : "0"));

            if (explodeInsert) explodeTypicalOnInsertToolStripMenuItem.Checked = true;
            else explodeTypicalOnInsertToolStripMenuItem.Checked = false;
        }
        /// <summary>
        /// The new group form gets the right-clicked folder node so it can build under that folder;
        /// the tree is reloaded whatever the dialog returns.
        /// </summary>
        private void makeGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rightClickedTN != null)
            {
                makeTypicalNewGroup groupForm = new makeTypicalNewGroup(rightClickedTN);
                groupForm.StartPosition = FormStartPosition.CenterParent;
                DialogResult dr = AcApp.Application.ShowModalDialog(this, groupForm, false);
                loadTreeView();
            }
        }
        /// <summary>
        /// Same action as the Make Typical button.
        /// </summary>
        private void makeTypicalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            makeTypicalButtonMethod();
        }
        /// <summary>
        /// For a drawing node the folder that contains it is opened; for a folder node the tag is
        /// the folder itself. Explorer starts only if that folder still exists.
        /// </summary>
        private void openFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string str = null;
            TreeNode tn = trVwTypicals.SelectedNode;
            string strTN = tn.Tag.ToString();
            // Tags are full paths, so the last three characters tell a drawing ("...\Pump.dwg"
            // gives "dwg") from a folder; the check is case-sensitive.
            if (strTN.Substring(strTN.Length - 3) == "dwg")
            {
                FileInfo fi = new FileInfo(strTN);
                if (fi.Exists) str = fi.Directory.ToString();
            }
            else str = strTN;

            if (str != null)
            {
                DirectoryInfo di = new DirectoryInfo(str);
                if (di.Exists)
                    System.Diagnostics.Process.Start("explorer.exe", di.FullName);
            }
        }
        private void placeTypicalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            placeTypicalButtonMethod();
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            loadTreeView();
        }
        private void refreshToolStripMenuItemDwg_Click(object sender, EventArgs e)
        {
            loadTreeView();
        }
        /// <summary>
        /// Opens the folder browser at the current base folder with the New Folder button shown; a
        /// chosen folder becomes the new base.
        /// </summary>
        private void selectNewBaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            createGroupNewBaseFolder(makeTypical.diProjectSymbolsTypicals.FullName.ToString(), true);
        }



        /// <summary>
        /// Each selection stores its folder (or the folder of a selected drawing) as the last
        /// location, so a reload returns there.
        /// </summary>
        private void trVwTypicals_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
                if (e.Node.Tag != null)
                {
                    saveLast(e.Node.Tag.ToString());
                    trVwTypicals.SelectedNode = e.Node;
                }
        }
        /// <summary>
        /// Dropping the loaded children and leaving one placeholder keeps the expand glyph, and
        /// makes the next expand read the folder from disk again, picking up changes made in the
        /// meantime.
        /// </summary>
        private void trVwTypicals_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            e.Node.Nodes.Clear();
            e.Node.Nodes.Add("*DUMMY*");
        }
        /// <summary>
        /// Lazy loading: the placeholder child is discarded and replaced by the real subfolders,
        /// each given its own placeholder so it can expand, followed by the drawing files in this
        /// folder.
        /// </summary>
        private void trVwTypicals_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            e.Node.Nodes.Clear();
            // Every node that can expand is a folder node whose tag is its full path.
            DirectoryInfo di = new DirectoryInfo(e.Node.Tag.ToString());
            if (di.Exists)
            {
                foreach (DirectoryInfo dir in di.GetDirectories())
                {
                    TreeNode treeNodeSubDirectory = new TreeNode(dir.Name, 0, 0);
                    treeNodeSubDirectory.Tag = dir.FullName;
                    treeNodeSubDirectory.Nodes.Add("*DUMMY*");
                    e.Node.Nodes.Add(treeNodeSubDirectory);
                }
                treeNodeAddDwgs(e.Node, di);
            }
        }
        /// <summary>
        /// Drag starts from the node pressed with the left button; only drawing nodes are inserted,
        /// folders do nothing.
        /// </summary>
        private void trVwTypicals_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode tn = leftClickedTN;
            string str = tn.Tag.ToString();
            if (str.Substring(str.Length - 3) == "dwg")
            {
                Document doc = AcApp.Application.DocumentManager.MdiActiveDocument;

                // Puts the cursor inside the drawing window, one twentieth of its width from the
                // left and one third of its height from the top; a window at (100, 50) sized 1600
                // by 900 gives (180, 350). The drawing view then has focus for the jigs that
                // follow.
                System.Windows.Point pDevLoc = new System.Windows.Point((int)doc.Window.DeviceIndependentLocation.X, (int)doc.Window.DeviceIndependentLocation.Y);
                System.Windows.Size pSize = new System.Windows.Size((int)doc.Window.DeviceIndependentSize.Width, (int)doc.Window.DeviceIndependentSize.Height);
                System.Windows.Point pSdiClientSize = new System.Windows.Point(pDevLoc.X + pSize.Width / 20, pDevLoc.Y + pSize.Height / 3);
                System.Drawing.Point p = new System.Drawing.Point((int)pSdiClientSize.X, (int)pSdiClientSize.Y);
                Cursor.Position = p;

                Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();

                FileInfo fi = new FileInfo(str);
                // The block name is the file name without its four-character ".dwg" extension:
                // "Pump.dwg" becomes "Pump".
                if (fi.Exists) insertBlock(fi.Name.Substring(0, fi.Name.Length - 4), fi.FullName);
            }
        }
        /// <summary>
        /// Chooses which context menu the tree will show for the node under the cursor: the drawing
        /// menu when the node text ends in "dwg" (after lowercasing), the folder menu otherwise.
        /// </summary>
        private void trVwTypicals_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                rightClickedTN = trVwTypicals.GetNodeAt(e.X, e.Y);
                if (rightClickedTN != null)
                {
                    string str = rightClickedTN.Text.ToLower();
                    if (str.EndsWith("dwg"))
                    {
                        trVwTypicals.ContextMenuStrip = contextMenuDwg;
                        contextMenuDwg.Show();
                    }
                    else
                        trVwTypicals.ContextMenuStrip = contextMenuFolder;
                }
            }
        }
        /// <summary>
        /// Selects the node under the cursor on both buttons before the click and select events
        /// run, so the menus, the drag and the insert methods all act on the node that was pressed.
        /// </summary>
        private void trVwTypicals_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                rightClickedTN = trVwTypicals.GetNodeAt(e.X, e.Y);
                trVwTypicals.SelectedNode = rightClickedTN;
            }
            else if (e.Button == MouseButtons.Left)
            {
                leftClickedTN = trVwTypicals.GetNodeAt(e.X, e.Y);
                trVwTypicals.SelectedNode = leftClickedTN;
            }
        }
        /// <summary>
        /// Fills the data panel and enables the matching button for every clicked node.
        /// </summary>
        private void trVwTypicals_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            selectNodeAction(e.Node);
        }
        /// <summary>
        /// Double-clicking a drawing node places it. Drawing nodes have their Name set to the file
        /// name, so the length test keeps at least one character after removing ".dwg".
        /// </summary>
        private void trVwTypicals_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode tn = e.Node;
            if (tn != null && valid.str(tn.Name) && tn.Name.Length > 4 && tn.Tag != null)
                insertBlock(tn.Name.Substring(0, tn.Name.Length - 4), tn.Tag.ToString());
        }
        /// <summary>
        /// Redefines the block from the selected drawing by queuing a -insert command of the form
        /// name=path on the command line; the "yes" answers the redefine prompt and "(command)"
        /// cancels the insert prompts that follow, so only the definition is refreshed.
        /// </summary>
        private void updateTypicalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Document doc = AcApp.Application.DocumentManager.MdiActiveDocument;
            TreeNode tn;
            string strTN;
            // The document is locked because the command is sent from the panel rather than from
            // inside a command.
            using (doc.LockDocument())
            {
                tn = trVwTypicals.SelectedNode;
                strTN = tn.Text;
                strTN = strTN.Substring(0, strTN.Length - 4);
                doc.SendStringToExecute(string.Format("-insert \"{0}={1}\"\nyes\n(command)\n", strTN, tn.Tag), true, false, false);
            }
        }
        #endregion      //  context menu

        #region methods
        /// <summary>
        /// Opens the form that creates a new typical, pointing it at the folder where the new
        /// drawing should go, and rebuilds the tree if the form returns OK.
        /// </summary>
        private void makeTypicalButtonMethod()
        {
            makeTypicalForm groupForm = new makeTypicalForm();
            groupForm.StartPosition = FormStartPosition.CenterParent;
            string path = makeTypical.diProjectSymbolsTypicals.FullName;

            // If the stored base path names a .dwg file that exists, the folder holding that file
            // is used instead.
            if (path.Length > 4 && path.Substring(path.Length - 4).ToLower() == ".dwg")
            {
                FileInfo fiPath = new FileInfo(path);
                if (fiPath.Exists) path = fiPath.Directory.FullName;
            }

            // if current typical build typical under this folder else under group folder
            TreeNode tn = trVwTypicals.SelectedNode;
            // With nothing selected or the root selected (matched by its text against the base
            // folder name) the base path is used; otherwise the selected folder node's tag is
            // used.
            if (tn == null || tn.Text == makeTypical.diProjectSymbolsTypicals.Name) 
                groupForm.pathOfTypical = path;
            else groupForm.pathOfTypical = tn.Tag.ToString();

            // Stores the selected location so the rebuilt tree reopens at it.
            if (tn != null && tn.Tag != null) saveLast(tn.Tag.ToString());

            DialogResult dr = AcApp.Application.ShowModalDialog(this, groupForm, false);

            // rebuild the treeview with the new typical included
            if (dr == DialogResult.OK)
            {
                TreeNode selectTN = trVwTypicals.SelectedNode;            
                loadTreeView();
            }
        }        
        /// <summary>
        /// Moves the cursor into the drawing window and gives that window focus before starting the
        /// insert, using the same position rule as the drag handler.
        /// </summary>
        private void placeTypicalButtonMethod()
        {            
            // get the current active document
            Document doc = AcApp.Application.DocumentManager.MdiActiveDocument;
            // get the current location of the document view window
            System.Windows.Point pDevLoc = new System.Windows.Point((int)doc.Window.DeviceIndependentLocation.X, (int)doc.Window.DeviceIndependentLocation.Y);
            // get the current size of the document view window
            System.Windows.Size pSize = new System.Windows.Size((int)doc.Window.DeviceIndependentSize.Width, (int)doc.Window.DeviceIndependentSize.Height);
            // calculate a small area on the upper left of the screen to select
            System.Windows.Point pSdiClientSize = new System.Windows.Point(pDevLoc.X + pSize.Width / 20, pDevLoc.Y + pSize.Height / 3);
            // move the mouse to that area
            System.Drawing.Point p = new System.Drawing.Point((int)pSdiClientSize.X, (int)pSdiClientSize.Y);
            // The point is one twentieth of the window width and one third of its height inside
            // its top-left corner.
            Cursor.Position = p;
            // the cursor is now set in the created document area so it is actually the active window we are using right now
            // and it will remain this window even when the form opens up which will mark the form background dark 
            Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();

            // Only drawing nodes carry a Name that ends in ".dwg"; the last four characters are
            // removed to get the block name.
            TreeNode tn = trVwTypicals.SelectedNode;
            if (valid.str(tn.Name)) insertBlock(tn.Name.Substring(0, tn.Name.Length - 4), tn.Tag.ToString());
        }
        /// <summary>
        /// select a new base folder for the typicals
        /// </summary>
        /// <param name="baseFolder"></param>
        private void createGroupNewBaseFolder(string baseFolder, bool newBaseFolder)
        {
            // The dialog starts at the given folder; a new base is taken only when the caller
            // passes newBaseFolder as true and the user confirms with OK.
            folderBrowserDialog.SelectedPath = baseFolder;
            folderBrowserDialog.ShowNewFolderButton = newBaseFolder;
            DialogResult dr = folderBrowserDialog.ShowDialog(this);
            if (newBaseFolder && dr == DialogResult.OK)
            {

                // A folder that no longer exists is ignored, and the current base stays.
                DirectoryInfo diFolder = new DirectoryInfo(folderBrowserDialog.SelectedPath);
                if (diFolder.Exists)
                {
                    // Changes the shared base folder used by the tree, by the make form and by the
                    // next session, which reads "baseFolder" back.
                    makeTypical.diProjectSymbolsTypicals = diFolder;
                    Common.Methods.saveLast(makeTypical.regFolder, "baseFolder", makeTypical.diProjectSymbolsTypicals.FullName);
                }
            }
                // The tree is rebuilt even on Cancel.
                loadTreeView();
        }
        /// <summary>
        /// Searches the loaded nodes depth-first for a tag equal to the given path, ignoring case.
        /// When nothing matches it returns an empty node with no tag and empty text, never null;
        /// loadTreeView tests the text to detect that.
        /// </summary>
        private TreeNode FindByTag(string searchForString)
        {
            TreeNode foundNode = new TreeNode();
            TreeNodeCollection nodes = trVwTypicals.Nodes;
            foreach (TreeNode tn in nodes)
            {
                if (tn.Tag != null && tn.Tag.ToString().ToUpper() == searchForString.ToUpper())
                    return tn;
                // Only children already loaded by an expand are searched; nodes still holding a
                // placeholder are not read from disk here.
                foundNode = FindRecursiveTag(tn, searchForString);
                if (foundNode.Tag != null && foundNode.Tag.ToString().ToUpper() == searchForString.ToUpper())
                    return foundNode;
            }
            return foundNode;
        }
        /// <summary>
        /// Recursive half of FindByTag: checks each child, then its subtree, and returns the first
        /// match or an empty node.
        /// </summary>
        private TreeNode FindRecursiveTag(TreeNode treeNode, string searchForString)
        {
            TreeNode foundNode = new TreeNode();
            foreach (TreeNode tn in treeNode.Nodes)
            {
                if (tn.Tag != null && tn.Tag.ToString().ToUpper() == searchForString.ToUpper()) return foundNode = tn;
                foundNode = FindRecursiveTag(tn, searchForString);
                if (foundNode.Tag != null && foundNode.Tag.ToString().ToUpper() == searchForString.ToUpper()) return foundNode;
            }
            return foundNode;
        }
        /// <summary>
        /// Keys in the dictionary are stored lowercased, so the lookup key is lowercased too; a
        /// missing key gives "" rather than null.
        /// </summary>
        private string getCustomProperty(Dictionary<string, string> customPropertiesKeysAndValues, string key)
        {
            string rstGetCustomPropery = "";
            if (customPropertiesKeysAndValues.ContainsKey(key.ToLower()))
                customPropertiesKeysAndValues.TryGetValue(key.ToLower(), out rstGetCustomPropery);
            return rstGetCustomPropery;
        }
        /// <summary>
        /// Places the drawing at pathAndFilename as a block named blockName, once per pass of the
        /// loop. The loop keeps placing new references until the user cancels a jig or the block
        /// cannot be loaded.
        /// </summary>
        private void insertBlock(string blockName, string pathAndFilename)
        {
            Document doc = AcApp.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            // Not used further in this method.
            bool isApplicationContext = AcApp.Application.DocumentManager.IsApplicationContext;
            
            if (valid.str(blockName))
            {
                BlockTable bt;
                BlockTableRecord btr;
                ObjectId ID;
                BlockReference newBref;
                bool brExsists = true;
                ObjectId id;

                // Each pass locks the document and runs its own transaction, so each placed copy
                // is committed on its own.
                while (brExsists) 
                {
                    using (doc.LockDocument())
                    {
                        using (Transaction tr = doc.TransactionManager.StartTransaction())
                        {
                            // Opened for write because db.Insert may add a new block definition to
                            // it below.
                            bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);

                            // Add the block
                            if (!bt.Has(blockName))
                            {
                                // The drawing is read into a side database with no document and
                                // imported as a block definition under blockName; if a definition
                                // with that name already exists, the file is not read and the
                                // existing one is used.
                                using (Database nDB = new Database(false, true))
                                {
                                    nDB.ReadDwgFile(pathAndFilename, System.IO.FileShare.Read, true, null);
                                    db.Insert(blockName, nDB, false);
                                }
                                // If the import did not produce the definition, the loop ends; the
                                // transaction is disposed without Commit, so nothing is kept.
                                if (!bt.Has(blockName))
                                {
                                    doc.Editor.WriteMessage("\nBlock not found.");
                                    break;
                                }
                            }

                            // The new reference goes into the current space, model or paper.
                            btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                            BlockTableRecord insBlockTableRecord = (BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForRead);
                            ID = bt[blockName];

                            // draw the new Typical Block with its attributes
                            Vector3d[] blockReferenceOrNodeVectors = null;
                            if (valid.str(blockName))
                            {
                                BlockTableRecord blkTblRcd = (BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForRead);
                                // The definition's origin is passed as a vector to the helper that
                                // collects the reference or node vectors the placement jig uses.
                                Vector3d blockTableRecordOriginVector = new Vector3d(blkTblRcd.Origin.X, blkTblRcd.Origin.Y, blkTblRcd.Origin.Z); ;
                                blockReferenceOrNodeVectors = blockTools.Methods.getBlockReferenceNodeVectors(blkTblRcd, tr, blockTableRecordOriginVector);
                            }

                            // create the new block reference and get its ID
                            newBref = new BlockReference(new Point3d(), insBlockTableRecord.ObjectId);
                            btr.AppendEntity(newBref);
                            tr.AddNewlyCreatedDBObject(newBref, true);
                            id = newBref.ObjectId;

                            Dictionary<ObjectId, AttInfo> keyValuePairs;
                            // Attribute information for the new reference, keyed by object id, is
                            // handed to the placement jig.
                            keyValuePairs = Methods.getDictionaryAttributeInformation(tr, insBlockTableRecord, newBref);

                            // The object snap and drawing mode variables are changed inside this
                            // block so the jig drags freely.
                            using (SysVarCache vars = new SysVarCache())
                            {
                                // Automatic Object Snap OFF
                                vars["AUTOSNAP"] = 0;
                                vars["ORTHOMODE"] = 0;
                                vars["POLARMODE"] = 0;
                                object oVar = AcApp.Application.GetSystemVariable("AUTOSNAP");
                                // Each variable is written only when its current value differs
                                // from the target.
                                if (Convert.ToInt16(oVar) != 23) AcApp.Application.SetSystemVariable("AUTOSNAP", 23);
                                oVar = AcApp.Application.GetSystemVariable("ORTHOMODE");
                                if (Convert.ToInt16(oVar) != 0) AcApp.Application.SetSystemVariable("ORTHOMODE", 0);
                                oVar = AcApp.Application.GetSystemVariable("POLARMODE");
                                if (Convert.ToInt16(oVar) != 0) AcApp.Application.SetSystemVariable("POLARMODE", 0);
                                BlockJig bj = new BlockJig(tr, newBref, keyValuePairs, blockReferenceOrNodeVectors);
                                // Cancelling the placement erases the new reference and commits
                                // that erase, tidies the layers, and ends the loop.
                                if (bj.Run() != PromptStatus.OK)
                                {
                                    bj.Cleanup();
                                    newBref.Erase();
                                    tr.Commit(); // erase the block just added

                                    Methods.managePs2dPs3dLayers();
                                    brExsists = false;
                                    break;
                                }
                                bj.Cleanup();
                            }

                            // The reference is reopened by id so it can be rotated as an entity.
                            if (newBref != null)
                            {
                                var ent = default(Entity);
                                var obj = tr.GetObject(id, OpenMode.ForRead, false, false);
                                ent = obj as Entity;

                                // rotate the block
                                Point3d basePoint = prideRa.insertPn.rotationBasePoint;
                                double rot = 0;

                                if (ent != null)
                                {
                                    Matrix3d ucs = doc.Editor.CurrentUserCoordinateSystem;
                                    // The rotation jig starts at angle 0 and works in the current
                                    // UCS.
                                    RotateJig rj = new RotateJig(ent, basePoint, rot, ucs);
                                    PromptResult pr = doc.Editor.Drag(rj);
                                    if (pr.Status == PromptStatus.OK)
                                    {
                                        double angleRadians = prideRa.insertPn.rotationAngle;
                                        rj.Cleanup();
                                        rj.GetEntity().Dispose();
                                        // transform the TypicalBlock by the appropriate angle
                                        Matrix3d mat = Matrix3d.Rotation(angleRadians - rot, ucs.CoordinateSystem3d.Zaxis, basePoint);
                                        ent.UpgradeOpen();
                                        ent.TransformBy(mat);
                                        // With exploding on, the block's contents are copied into
                                        // the owner space and the reference is erased, leaving
                                        // loose entities; the definition stays in the block table.
                                        if (explodeInsert)
                                        {
                                            newBref.ExplodeToOwnerSpace();
                                            // and finally need to erase the closed typical block
                                            newBref.Erase();
                                        }
                                    }
                                    else
                                        brExsists = false; // if escape was used while dragging the rotate block
                                }

                            }
                            tr.Commit(); // big commit(all the block reference info)
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Rebuilds the tree from the current base folder, selects and expands the root, fills the
        /// data panel for it, then reopens the path to the last saved folder when that folder lies
        /// under the base.
        /// </summary>
        private void loadTreeView()
        {
            trVwTypicals.Nodes.Clear();
            TreeNode rootNode = new TreeNode(makeTypical.diProjectSymbolsTypicals.Name, 0, 0);
            rootNode.Tag = makeTypical.diProjectSymbolsTypicals.FullName;
            // A placeholder child gives the root an expand glyph; expanding fires
            // trVwTypicals_BeforeExpand, which replaces the root's children with the folder
            // contents read from disk.
            rootNode.Nodes.Add("*DUMMY*");
            trVwTypicals.Nodes.Add(rootNode);

            // build a list of folders/groups under the current base project folder
            string[] typicalSubFolderNames = aCommon.Directories.subFolderNames(makeTypical.diProjectSymbolsTypicals);
           if (dev) aCommon.Methods.pln(string.Format("\n typicalSubFolderNames.Length = {0}", typicalSubFolderNames.Length));
            for (int i = 0; i < typicalSubFolderNames.Length; i++)
            {
                DirectoryInfo di = new DirectoryInfo(string.Format("{0}\\{1}", makeTypical.diProjectSymbolsTypicals.FullName, typicalSubFolderNames[i]));
                if (di.Exists)
                {
                    TreeNode tn = new TreeNode(di.Name, 0, 0);
                    tn.Name = di.Name;
                    tn.Tag = di.FullName;
                    tn.Nodes.Add("");
                    rootNode.Nodes.Add(tn);
                }
            }
            // set the first node to the parent folder and expand it
            trVwTypicals.SelectedNode = trVwTypicals.Nodes[0];
            trVwTypicals.SelectedNode.Expand();
            selectNodeAction(trVwTypicals.Nodes[0]);
            // find the last location visited
            string str = Common.Methods.readLast(makeTypical.regFolder, "lastFolder");
            string stgActualPath = makeTypical.diProjectSymbolsTypicals.FullName.ToString();
            // The saved folder is used only when its text contains the base path, so a folder
            // saved under an earlier base is ignored.
            if (valid.str(str) && str.Contains(stgActualPath))
            {
                // Splits the part after the base into names: base "C:\T" with saved "C:\T\A\B"
                // gives "\A\B", split into "", "A", "B"; the empty first entry is skipped.
                string subdir = str.Substring(stgActualPath.Length);
                string[] ft = subdir.Split('\\');
                string stgSearchTag = makeTypical.diProjectSymbolsTypicals.FullName.ToString();
                // navigate and expand to the desired location if it exists
                if (str != null && str.Contains(stgActualPath))
                {
                    // if last location is not the parent then expand the parent
                    if (string.Compare(stgActualPath, str, true) != 0)
                    {
                        rootNode = trVwTypicals.Nodes[0];
                        rootNode.Expand();
                    }
                    // expand the path of the last saved location
                    int i = 0;
                    bool notFound = true;
                    while (notFound)
                    {
                        if (ft.Length <= i) notFound = false;
                        else
                            if (ft[i].Length > 0)
                            {    // tagetNodeSearch
                                stgSearchTag = string.Format("{0}\\{1}", stgSearchTag, ft[i]);
                                rootNode = FindByTag(stgSearchTag);
                                if (!valid.str(rootNode.Text)) notFound = false;
                                else if (string.Compare(rootNode.Tag.ToString(), str, true) == 0)
                                {
                                    notFound = false;
                                    rootNode.Expand();
                                    trVwTypicals.SelectedNode = rootNode;
                                }
                            else if (rootNode.Text == ft[i]) rootNode.Expand();
                            }
                        i++;
                    }
                }
                else trVwTypicals.SelectedNode = trVwTypicals.Nodes[0]; // previous location has been moved or deleted, use the parent profile typical section   
            }
        }
        /// <summary>
        /// Stores the folder for the given path as "lastFolder": for "C:\T\A\Pump.dwg" it stores
        /// "C:\T\A", for a folder it stores the folder. Nothing is stored when the file or folder
        /// does not exist; a value of four characters or fewer is treated as a folder.
        /// </summary>
        private void saveLast(string value)
        {
            string ext = null;
            FileInfo fi = null;
            string str = null;
            DirectoryInfo di = null;
            if (value.Length > 4) ext = value.Substring(value.Length - 4);
            if (valid.str(ext) && string.Compare(ext, ".dwg", true) == 0)
            {
                fi = new FileInfo(value);
                if (fi.Exists) str = fi.DirectoryName;
            }
            else
            {
                di = new DirectoryInfo(value);
                if (di.Exists) str = di.FullName;
            }
            if (valid.str(str)) Common.Methods.saveLast(makeTypical.regFolder, "lastFolder", str);
        }
        /// <summary>
        /// Updates the buttons and data fields for the clicked node: drawing nodes show their
        /// custom properties, folder nodes clear the fields and are saved as the last location.
        /// </summary>
        private void selectNodeAction(TreeNode tn)
        {
            // update the data fields with the extended properties of the dwg
            if (tn.Tag != null)
            {
                string tag = tn.Tag.ToString();
                // The tag's last three characters, lowercased, decide between a drawing and a
                // folder.
                if (tag.Substring(tag.Length - 3).ToLower() == "dwg")
                {
                    btnMakeTypical.Enabled = false;
                    btnPlaceTypical.Enabled = true;
                    FileInfo fiDwg = new FileInfo(tag);
                    if (fiDwg.Exists)
                        try
                        {
                            // The drawing is read into a side database only to get its summary
                            // custom properties; it is not opened in the editor.
                            using (Database db = new Database(false, true))
                            {
                                db.ReadDwgFile(fiDwg.FullName, FileOpenMode.OpenForReadAndReadShare, true, null);
                                if (db != null)
                                {
                                    System.Collections.IDictionaryEnumerator e = db.SummaryInfo.CustomProperties;

                                    // Keys are lowercased here and in getCustomProperty so
                                    // matching ignores case; two properties differing only in case
                                    // make Add throw, which the empty catch below absorbs, leaving
                                    // the fields with their previous values.
                                    Dictionary<string, string> customPropertiesKVP = new Dictionary<string, string>();
                                    while (e.MoveNext()) customPropertiesKVP.Add(e.Key.ToString().ToLower(), e.Value.ToString());

                                    // describe the dwg being selected
                                    if (customPropertiesKVP != null)
                                    {
                                        // The property names to look up come from application
                                        // settings, not from fixed strings.
                                        string sDes = prideRa.Properties.Settings.Default.sDescription;
                                        string sEnt = prideRa.Properties.Settings.Default.sEnterprise;
                                        string sMfg = prideRa.Properties.Settings.Default.sManufacturer;
                                        string sMod = prideRa.Properties.Settings.Default.sCatalogName;
                                        string sPrd = prideRa.Properties.Settings.Default.sProductLine;
                                        string sQuan = prideRa.Properties.Settings.Default.sQuantities;
                                        string rstEnt = getCustomProperty(customPropertiesKVP, sEnt);
                                        string rstMfg = getCustomProperty(customPropertiesKVP, sMfg);
                                        string rstMod = getCustomProperty(customPropertiesKVP, sMod);
                                        string rstPrd = getCustomProperty(customPropertiesKVP, sPrd);
                                        string rstDes = getCustomProperty(customPropertiesKVP, sDes);
                                        string rstQuan = getCustomProperty(customPropertiesKVP, sQuan);
                                        // The enterprise value falls back to the manufacturer
                                        // value, then to empty text.
                                        if (valid.str(rstEnt)) lblEnterpriseValue.Text = rstEnt;
                                        else if (valid.str(rstMfg)) lblEnterpriseValue.Text = rstMfg;
                                        else lblEnterpriseValue.Text = "";
                                        if (valid.str(rstMod) || valid.str(rstPrd))
                                        {
                                            string typicalmodels;
                                            // Catalog names fall back to the product line value.
                                            if (valid.str(rstMod)) typicalmodels = rstMod;
                                            else typicalmodels = rstPrd;
                                            // add carriage return for multi-line
                                            if (typicalmodels.Contains('\n') && !typicalmodels.Contains('\r'))
                                                typicalmodels = typicalmodels.Replace("\n", "\r\n");
                                            // check if four lines are in the mulitline string then scroll else no scbars so the lines are
                                            if (Common.Text.countStringOccurrences(typicalmodels, "\r\n") > 2)
                                                txtbxcatalogNames.ScrollBars = ScrollBars.Vertical;
                                            else txtbxcatalogNames.ScrollBars = ScrollBars.None;
                                            txtbxcatalogNames.Text = typicalmodels;
                                        }
                                        else txtbxcatalogNames.Text = "";
                                        // getCustomProperty returns "" rather than null, so this
                                        // branch always runs and a missing description shows as
                                        // empty text.
                                        if (rstDes != null) lblDescriptionValue.Text = rstDes;
                                        else lblDescriptionValue.Text = "";
                                        if (rstQuan != null)
                                        {
                                            // add carriage return for multi-line
                                            if (rstQuan.Contains('\n') && !rstQuan.Contains('\r'))
                                                rstQuan = rstQuan.Replace("\n", "\r\n");
                                            // check if four lines are in the mulitline string then scroll else no scbars so the lines are
                                            if (Common.Text.countStringOccurrences(rstQuan, "\r\n") > 2)
                                                txtbxQuantities.ScrollBars = ScrollBars.Vertical;
                                            else txtbxQuantities.ScrollBars = ScrollBars.None;

                                            txtbxQuantities.Text = rstQuan;
                                        }
                                        else txtbxQuantities.Text = "";
                                    }
                                    db.Dispose();
                                }
                            }
                        }
                        catch { }
                }
                else
                {
                    btnMakeTypical.Enabled = true;
                    btnPlaceTypical.Enabled = false;
                    // Only folder selections are saved here; drawing selections are saved by the
                    // select and click handlers.
                    if (tn != null && tn.Tag != null) saveLast(tn.Tag.ToString());
                    lblEnterpriseValue.Text = "";
                    txtbxcatalogNames.Text = "";
                    lblDescriptionValue.Text = "";
                    txtbxQuantities.Text = "";
                    pictureBox.Image = null;
                    pictureBox.Hide();
                }
            }
        }
        /// <summary>
        /// Adds one node per .dwg file in the folder, using image index 1 and the file name as
        /// Name, which the insert paths use to derive the block name. A null parent puts the nodes
        /// at the top level of the tree.
        /// </summary>
        private void treeNodeAddDwgs(TreeNode tn, DirectoryInfo diFolder)
        {
            TreeNode treeNodeSubDirectory;
            FileInfo[] allTheDwgFiles = diFolder.GetFiles("*.dwg");
            foreach (var fi in allTheDwgFiles)
            {
                treeNodeSubDirectory = new TreeNode(fi.Name, 1, 1);
                treeNodeSubDirectory.Name = fi.Name;
                treeNodeSubDirectory.Tag = fi.FullName;
                if (tn == null) trVwTypicals.Nodes.Add(treeNodeSubDirectory);
                else tn.Nodes.Add(treeNodeSubDirectory);
            }
        }
        #endregion      //  methods
        #endregion    //tree

        #region datagrid
        /// <summary>
        /// Moving the splitter changes the height of the data group, so the text boxes and picture
        /// are laid out again.
        /// </summary>
        private void splitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            setDataControlHeightsAndLocation();
        }
        #endregion        //datagrid

        /// <summary>
        /// Splits the space below the catalog label between the two text boxes, and shows the
        /// picture only when at least 250 pixels are free. With the designer sizes, 377 minus 52
        /// gives 325, so the picture shows: 325 - 170 = 155, (155 - 36) / 2 = 59, the catalog box
        /// becomes 59 high, the quantities box is placed at 52 + 59 + 4 = 115, and the picture at
        /// 115 + 59 + 4 = 178.
        /// </summary>
        private void setDataControlHeightsAndLocation()
        {
            int groupHeight = grpBxData.Height - lblcatalogNames.Location.Y;
            const int locationYspacing = 4;
            int txtbxHeights;
            int picHeight = pictureBox.Height;
            if (groupHeight < 250)
            {
                pictureBox.Visible = false;
                picHeight = 0;
                // The reserved margin shrinks from 36 to 12 when the picture is hidden, so the
                // text boxes get more of the smaller space.
                txtbxHeights = 12;
            }
            else
            {
                pictureBox.Visible = true;
                picHeight = 170;
                txtbxHeights = 36;
            }

            groupHeight = groupHeight - picHeight;
            // The division is done on integers, so an odd remainder is dropped before the
            // conversion.
            double dHgt = Convert.ToInt16((groupHeight - txtbxHeights) / 2);

            txtbxcatalogNames.Height = (int)Convert.ToInt16(dHgt);
            lblcatalogNames.Location = new System.Drawing.Point(lblcatalogNames.Location.X, txtbxcatalogNames.Location.Y);
            lblQuantities.Location = new System.Drawing.Point(lblQuantities.Location.X, txtbxcatalogNames.Location.Y + txtbxcatalogNames.Height + locationYspacing);
            txtbxQuantities.Location = new System.Drawing.Point(txtbxQuantities.Location.X, txtbxcatalogNames.Location.Y + txtbxcatalogNames.Height + locationYspacing);
            // Both text boxes share the same height; the quantities box and the picture stack
            // below the catalog box with 4 pixels between each.
            txtbxQuantities.Height = txtbxcatalogNames.Height;
            pictureBox.Location = new System.Drawing.Point(pictureBox.Location.X, txtbxQuantities.Location.Y + txtbxQuantities.Height + locationYspacing);
        }
    }
}
