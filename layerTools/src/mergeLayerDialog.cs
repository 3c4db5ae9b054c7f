using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using acData = Autodesk.AutoCAD.DatabaseServices;

namespace layerTools
{
    /// <summary>
    /// Opened by listEntitiesOnLayerForm's Merge button: the drafter picks the layer that takes the
    /// entities of the layers selected there. OK changes those entities (in every block, model and
    /// paper space) to that layer and purges the emptied layers.
    /// </summary>
    public class mergeLayerDialog : Form
    {
        ListBox lstBxLayers = new ListBox { Name = "lstBxLayers", Dock = DockStyle.Fill };
        Button btnOK = new Button { Name = "btnOK", Text = "Merge into selected layer and purge", Dock = DockStyle.Bottom };
        Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
        string[] layersToMerge;

        /// <param name="size">size of the calling dialog</param>
        /// <param name="location">location of the calling dialog</param>
        /// <param name="entityCount">list the layers with their entity and block counts</param>
        /// <param name="layersSelected">the layers to merge, as a "a,b," list</param>
        /// <param name="xrefLayers">include xref layers in the list</param>
        public mergeLayerDialog(Size size, Point location, bool entityCount, string layersSelected, bool xrefLayers)
        {
            Size = size;
            Location = location;
            Text = "Merge Layers";
            layersToMerge = Methods.commaStrToArray(layersSelected).Where(l => l != null).ToArray();

            //every other layer can take the entities
            string[] targets = Methods.allLayerNames(true, null)
                .Where(l => !layersToMerge.Contains(l) && (xrefLayers || !l.Contains("|"))).ToArray();
            lstBxLayers.Items.AddRange(entityCount ? Methods.namesPlusCounts(targets, xrefLayers) : targets);

            btnOK.Click += btnOK_Click;
            Controls.Add(lstBxLayers);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstBxLayers.SelectedItem == null) return;

            string layerToMergeTo = (string)lstBxLayers.SelectedItem;
            if (layerToMergeTo.Contains("(")) layerToMergeTo = layerToMergeTo.Substring(0, layerToMergeTo.IndexOf("(") - 2);

            foreach (string layer in layersToMerge) Methods.changeBlocksEntityLayerTo(layer, layerToMergeTo);

            //purge the merged layers that are no longer used
            acData.Database db = acApp.DocumentManager.MdiActiveDocument.Database;
            using (acData.Transaction tr = db.TransactionManager.StartTransaction())
            {
                acData.LayerTable lt = (acData.LayerTable)tr.GetObject(db.LayerTableId, acData.OpenMode.ForRead);
                acData.ObjectIdCollection ids = new acData.ObjectIdCollection();
                foreach (string layer in layersToMerge)
                    if (lt.Has(layer)) ids.Add(lt[layer]);
                db.Purge(ids);
                foreach (acData.ObjectId id in ids) tr.GetObject(id, acData.OpenMode.ForWrite).Erase();
                tr.Commit();
            }

            DialogResult = DialogResult.OK;
        }
    }
}
