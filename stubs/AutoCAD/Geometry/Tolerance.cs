// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Tolerance: how close two points (EqualPoint) or two directions (EqualVector) must be to count as equal.
namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Tolerance
    {
        public Tolerance(double equalVector, double equalPoint)
        {
            EqualVector = equalVector;
            EqualPoint = equalPoint;
        }

        public double EqualVector { get; }
        public double EqualPoint { get; }

        /// <summary>The tolerance the comparisons use when none is passed; 1e-10 for both.</summary>
        public static Tolerance Global { get; set; } = new Tolerance(1e-10, 1e-10);

        public override string ToString() => "(" + EqualVector + "," + EqualPoint + ")";
    }
}
