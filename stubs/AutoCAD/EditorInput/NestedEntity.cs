// Stand-in for the AutoCAD API, written from the plug-ins' calls: GetNestedEntity at a non-interactive
// pick point goes down through block references to the innermost entity under the point, as AutoCAD does.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public sealed partial class Editor
    {
        /// <summary>The innermost entity under the point, starting at a picked top-level entity;
        /// the containers run from the innermost block reference out.</summary>
        PromptNestedEntityResult NestedAt(ObjectId hit, Point3d point)
        {
            double tol = Math.Max(1e-6, Convert.ToDouble(StandIn.GetVar("VIEWSIZE")) / 720.0 * Convert.ToDouble(StandIn.GetVar("PICKBOX")));
            var containers = new List<ObjectId>();
            var transform = Matrix3d.Identity;
            double scale = 1;
            var id = hit;
            while (id.Target is BlockReference br)
            {
                var m = transform * br.BlockTransform;
                var local = point.TransformBy(m.Inverse());
                double s = scale * Math.Max(1e-12, Math.Abs(br.ScaleFactors.X));
                ObjectId inner = ObjectId.Null;
                foreach (var e in br.DefinitionEntities())
                    if (Hit(e, local, tol / s)) { inner = e.ObjectId; break; }
                if (inner.IsNull) break;
                containers.Insert(0, id);
                transform = m; scale = s;
                id = inner;
            }
            return new PromptNestedEntityResult(PromptStatus.OK, "", id, point, containers.ToArray(), transform);
        }

        static bool Hit(Entity e, Point3d p, double tol)
        {
            if (e is Curve c) { try { return c.GetClosestPointTo(p, false).DistanceTo(p) <= tol; } catch (Runtime.Exception) { return false; } }
            try { var x = e.GeometricExtents; return p.X >= x.MinPoint.X - tol && p.X <= x.MaxPoint.X + tol && p.Y >= x.MinPoint.Y - tol && p.Y <= x.MaxPoint.Y + tol; }
            catch (Runtime.Exception) { return false; }
        }
    }
}
