using System;

namespace aCommon
{
    public static class Comparer
    {
        /// <summary>
        /// Values closer than this count as equal.
        /// </summary>
        const double tolerance = 1e-6;

        /// <summary>
        /// True when the two values differ by no more than 1e-6, so angles worked out along
        /// different routes (a line's Angle, a vector's Angle) still compare equal. Angles π apart
        /// are not equal.
        /// </summary>
        public static bool Equals(double value1, double value2)
        {
            return Math.Abs(value1 - value2) <= tolerance;
        }
    }
}
