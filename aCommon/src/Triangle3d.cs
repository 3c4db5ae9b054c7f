using System;
using Autodesk.AutoCAD.Geometry;

namespace aCommon
{
  /// <summary>
  /// Type 3D triangle built from three points; Triangle2d.Convert3d makes one.
  /// </summary>
  public class Triangle3d
  {
    Point3d[] m_pts = new Point3d[3];

    public Triangle3d(Point3d[] pts)
    {
      // As Triangle2d: the caller's array is kept, not copied, and needs at least three points.
      if (pts.Length < 3)
        throw new ArgumentException("A triangle needs three points.", "pts");
      m_pts = pts;
    }

    public Point3d this[int i]
    {
      get { return m_pts[i]; }
    }

    // Return the points as an array.
    public Point3d[] ToArray()
    {
      return m_pts;
    }
  }
}
