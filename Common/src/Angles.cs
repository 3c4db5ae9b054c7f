using System;

namespace Common
{
    public static class Angles
    {
        public static readonly double radians090 = Math.PI / 2.0;
        public static readonly double radians180 = Math.PI;
        public static readonly double radians270 = Math.PI * 1.5;

        /// <summary>
        /// toDegrees true: the value is in radians and comes back in degrees;
        /// false: degrees in, radians out.
        /// </summary>
        public static double Degrees_Radians_Conversion(double value, bool toDegrees)
        {
            return toDegrees ? value * 180.0 / Math.PI : value * Math.PI / 180.0;
        }

        /// <summary>Degrees in, radians out.</summary>
        public static double Degrees_Radians_Conversion(double degrees)
        {
            return Degrees_Radians_Conversion(degrees, false);
        }
    }
}
