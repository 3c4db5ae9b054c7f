using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace prideRa {
    /// <summary>
    /// Simple container to keep hold of
    /// position and aligned information
    /// </summary>

    public class AttInfo {
        Point3d _pos; // insert position
        Point3d _aln; // alignment position
        bool _aligned; // true if aligned

        /// <summary>
        /// The constructor never sets this field, so it stays at the Point3d default of (0,0,0)
        /// until assigned.
        /// </summary>
        public Point3d ecsPt;

        public AttInfo(Point3d pos, Point3d aln, bool aligned) {
            _pos = pos;
            _aln = aln;
            _aligned = aligned;
        }

        // Properties
        /// <summary>
        /// Position of attribute container
        /// </summary>

        public Point3d Position {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// Alignment of attribute container
        /// </summary>
        public Point3d Alignment {
            get { return _aln; }
            set { _aln = value; }
        }
        /// <summary>
        /// Is the attribute aligned?
        /// </summary>
        public bool IsAligned {
            get { return _aligned; }
            set { _aligned = value; }
        }
    }
}
