/*
 * Asks the user for 3D solids and turns each selected solid into a SubDMesh built from its facet
 * data. Each mesh is added to the current space on the solid's layer, and the solid is then
 * erased. All the changes happen in one transaction. The number of solids converted is printed at
 * the end. A cancelled or empty selection changes nothing.
 */
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    /// <summary>
    /// Turns the selected 3D solids (such as the walls ps2dTo3d builds) into meshes on the same
    /// layer and erases the solids.
    /// </summary>
    public class PsSolidToMesh
    {
        public static void psSolidToMeshMethod()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = acDoc.Editor;

            // The DXF start-code filter limits the selection to 3DSOLID entities, which is what
            // makes the Solid3d cast below hold.
            TypedValue[] filter = { new TypedValue((int)DxfCode.Start, "3DSOLID") };
            PromptSelectionResult psr = selectionSetTools.Methods.ssGetWithFilter(filter, "Select solids to convert to meshes: ");
            if (psr == null || psr.Status != PromptStatus.OK) return;

            int count = 0;
            using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
            {
                BlockTableRecord acSpace = (BlockTableRecord)acTrans.GetObject(acDoc.Database.CurrentSpaceId, OpenMode.ForWrite);
                // One faceter with default settings is shared by every solid in the loop.
                MeshFaceterData faceter = new MeshFaceterData();

                // Distinct drops repeated ids, so no solid is converted twice or erased twice.
                foreach (ObjectId id in psr.Value.GetObjectIds().Distinct())
                {
                    Solid3d solid = (Solid3d)acTrans.GetObject(id, OpenMode.ForWrite);
                    MeshDataCollection meshData = SubDMesh.GetObjectMesh(solid, faceter);

                    SubDMesh mesh = new SubDMesh();
                    mesh.SetDatabaseDefaults();
                    // The last argument is the subdivision level; 0 keeps the mesh at exactly the
                    // facets produced.
                    mesh.SetSubDMesh(meshData.VertexArray, meshData.FaceArray, 0);
                    mesh.Layer = solid.Layer;
                    acSpace.AppendEntity(mesh);
                    acTrans.AddNewlyCreatedDBObject(mesh, true);

                    // The solid is erased only after its mesh is in the space. If an exception
                    // ends the using block before Commit, neither change is kept.
                    solid.Erase();
                    count++;
                }

                acTrans.Commit();
            }

            aCommon.Methods.pln(string.Format("{0} solid(s) converted to meshes.", count));
        }
    }
}
