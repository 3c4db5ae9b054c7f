using System;
using Autodesk.AutoCAD.Geometry;

namespace aCommon
{
  /// <summary>
  /// Type 2D triangle built from three points.
  /// </summary>
  public class Triangle2d
  {
    Point2d m_p0, m_p1, m_p2;
    /// <summary>
    /// m_pts and m_p0..m_p2 hold the same vertices, and every constructor and Set assigns both. The
    /// default constructor leaves three origin points.
    /// </summary>
    Point2d[] m_pts = new Point2d[3];

    // Default constructor.
    public Triangle2d() { }

    /// <summary>
    /// Constructors interface.
    /// </summary>
    public Triangle2d(Point2d[] pts)
    {
      // The caller's array is kept, not copied, and needs at least three points.
      m_p0 = pts[0];
      m_p1 = pts[1];
      m_p2 = pts[2];
      m_pts = pts;
    }

    public Triangle2d(Point2d a, Point2d b, Point2d c)
    {
      m_p0 = a;
      m_p1 = b;
      m_p2 = c;
      m_pts = new Point2d[] { m_p0, m_p1, m_p2 };
    }

    public Triangle2d(Point2d org, Vector2d v1, Vector2d v2)
    {
      m_p0 = org;
      m_p1 = org + v1;
      m_p2 = org + v2;
      m_pts = new Point2d[] { m_p0, m_p1, m_p2 };
    }

    /// <summary>
    /// Getter/setter.
    /// </summary>
    
    public Point2d this[int i]
    {
      get { return m_pts[i]; }
      set 
      {
        // Update coordinates after changing the value.
        m_pts[i] = value;
        // Re-reads m_p0..m_p2 from the array so the corner fields match the new vertex.
        Set(m_pts);
      }
    }

    /// <summary>
    /// Read-only properties.
    /// </summary>
    /// 
    
    public double AlgebricArea
    {
      get
      {
        // Half the 2D cross product of p0->p1 and p0->p2, positive when counterclockwise. Example:
        // for (0,0),(1,0),(0,1), (1*1 - 0*0)/2 = 0.5.
        return ((m_p1.X - m_p0.X) * (m_p2.Y - m_p0.Y) - (m_p2.X - m_p0.X) * (m_p1.Y - m_p0.Y)) / 2.0F;
      }
    }

    public Point2d Centroid
    {
      get
      {
        // Point2d has no point+point operator, so two of the points are added as vectors. Example:
        // (0,0),(3,0),(0,3) gives (1,1).
        return (m_p0 + m_p1.GetAsVector() + m_p2.GetAsVector()) / 3.0F;
      }
    }

    public bool IsClockwise
    {
      // A degenerate triangle with zero area counts as not clockwise.
      get { return AlgebricArea < 0.0; }
    }

    // Convert the triangle into a 3D triangle.
    public Triangle3d Convert3d(Plane plane)
    {
      return new Triangle3d(Array.ConvertAll<Point2d, Point3d>(m_pts,
        delegate(Point2d x) { return x.Convert3d(plane); }));
    }

    // Convert the triangle into a 3D triangle.
    public Triangle3d Convert3d(Vector3d normal, double elevation)
    {
      return new Triangle3d(Array.ConvertAll<Point2d, Point3d>(m_pts,
          delegate(Point2d x) { return x.Convert3d(normal, elevation); }));
    }

    /// <summary>
    /// Other public methods.
    /// </summary>
    public double GetAngleAt(int index)
    {
      double angle;
      Point2d pt = this[index]; // Use the indexer is possible
      
      // Compute first the triangle direction
      Vector2d v1 = pt.GetVectorTo(this[(index + 1) % 3]);
      // The angle between the edges towards the other two vertices; index must be 0..2.
      angle = v1.GetAngleTo(this[index].GetVectorTo(this[(index + 2) % 3]));

      if (angle > 2 * Math.PI)
        return 2 * Math.PI - angle;

      return angle;
    }

    public Triangle2d Inverse()
    {
      // Swapping two vertices flips the sign of AlgebricArea.
      return new Triangle2d(m_p0, m_p2, m_p1);
    }

    public bool IsInside(Point2d pt)
    {
      Triangle2d T1 = new Triangle2d(pt, m_p0, m_p1);
      Triangle2d T2 = new Triangle2d(pt, m_p1, m_p2);
      Triangle2d T3 = new Triangle2d(pt, m_p2, m_p0);

      // Inside when the point forms triangles of the same turn direction with all three edges.
      return (T1.IsClockwise && T2.IsClockwise && T3.IsClockwise) ||
          (!T1.IsClockwise && !T2.IsClockwise && !T3.IsClockwise);
    }

    // Set the triangle from points.
    public void Set(Point2d[] pts)
    {
      m_p0 = pts[0];
      m_p1 = pts[1];
      m_p2 = pts[2];
      m_pts = pts;
    }

    public void Set(Point2d a, Point2d b, Point2d c)
    {
      m_p0 = a;
      m_p1 = b;
      m_p2 = c;
      m_pts = new Point2d[3] { a, b, c };
    }

    public void Set(Point2d org, Vector2d v1, Vector2d v2)
    {
      m_p0 = org;
      m_p1 = org + v1;
      m_p2 = org + v2;
      m_pts = new Point2d[] { m_p0, m_p1, m_p2 };
    }

    // Return the points as an array.
    public Point2d[] ToArray()
    {
      // Returns the internal array, not a copy; writing into it does not update the corner fields.
      return m_pts;
    }

    // Transform the triangle according to the given matrix.
    public Triangle2d TransformBy(Matrix2d mat)
    {
      return new Triangle2d(Array.ConvertAll<Point2d, Point2d>(m_pts, delegate(Point2d p) 
      { return p.TransformBy(mat); }));
    }
  }
}
