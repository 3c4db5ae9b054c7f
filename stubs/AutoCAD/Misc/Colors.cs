// Stand-in for the AutoCAD colour API (Autodesk.AutoCAD.Colors), written from the plug-ins' calls.
using System;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod : byte { ByLayer = 0xC0, ByBlock = 0xC1, ByColor = 0xC2, ByAci = 0xC3, ByPen = 0xC4, Foreground = 0xC5, LayerOff = 0xC6, LayerFrozen = 0xC7, None = 0xC8 }

    public partial struct EntityColor
    {
        public EntityColor(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }

        /// <summary>RGB (0xRRGGBB) of an AutoCAD colour index, from the standard palette's rules.</summary>
        public static int LookUpRgb(byte colorIndex)
        {
            int[] basic = { 0x000000, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF, 0x414141, 0x808080 };
            if (colorIndex < 10) return basic[colorIndex];
            if (colorIndex >= 250)
            {
                int g = (int)Math.Round(51 + (colorIndex - 250) * 204.0 / 5.0);
                return (g << 16) | (g << 8) | g;
            }
            // 10..249: 24 hues of 10 entries; even entries are full, odd ones pastel; brightness falls in pairs.
            int hue = (colorIndex - 10) / 10, step = (colorIndex - 10) % 10;
            double h = hue * 15.0, v = new[] { 1.0, 1.0, 0.65, 0.65, 0.5, 0.5, 0.3, 0.3, 0.15, 0.15 }[step];
            double s = step % 2 == 0 ? 1.0 : 0.5;
            return HsvToRgb(h, s, v);
        }

        static int HsvToRgb(double h, double s, double v)
        {
            double c = v * s, x = c * (1 - Math.Abs((h / 60.0) % 2 - 1)), m = v - c, r, g, b;
            if (h < 60) { r = c; g = x; b = 0; } else if (h < 120) { r = x; g = c; b = 0; } else if (h < 180) { r = 0; g = c; b = x; }
            else if (h < 240) { r = 0; g = x; b = c; } else if (h < 300) { r = x; g = 0; b = c; } else { r = c; g = 0; b = x; }
            Func<double, int> f = d => (int)Math.Round((d + m) * 255);
            return (f(r) << 16) | (f(g) << 8) | f(b);
        }
    }

    [Serializable]
    public sealed partial class Color : MarshalByRefObject
    {
        Color(ColorMethod method, short index, byte r, byte g, byte b) { ColorMethod = method; ColorIndex = index; Red = r; Green = g; Blue = b; }

        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public bool IsByAci { get { return ColorMethod == ColorMethod.ByAci; } }
        public bool IsByLayer { get { return ColorMethod == ColorMethod.ByLayer; } }
        public bool IsByBlock { get { return ColorMethod == ColorMethod.ByBlock; } }
        public bool IsByColor { get { return ColorMethod == ColorMethod.ByColor; } }
        public System.Drawing.Color ColorValue { get { return System.Drawing.Color.FromArgb(Red, Green, Blue); } }

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            if (colorMethod == ColorMethod.ByLayer) colorIndex = 256;
            else if (colorMethod == ColorMethod.ByBlock) colorIndex = 0;
            if (colorIndex == 256) colorMethod = ColorMethod.ByLayer;
            else if (colorIndex == 0) colorMethod = ColorMethod.ByBlock;
            int rgb = colorIndex > 0 && colorIndex < 256 ? EntityColor.LookUpRgb((byte)colorIndex) : 0xFFFFFF;
            return new Color(colorMethod, colorIndex, (byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb);
        }
        public static Color FromRgb(byte red, byte green, byte blue) { return new Color(ColorMethod.ByColor, -1, red, green, blue); }

        public override bool Equals(object obj)
        {
            var o = obj as Color;
            return o != null && o.ColorMethod == ColorMethod && (IsByColor ? o.Red == Red && o.Green == Green && o.Blue == Blue : o.ColorIndex == ColorIndex);
        }
        public override int GetHashCode() { return ((int)ColorMethod << 24) ^ (IsByColor ? (Red << 16 | Green << 8 | Blue) : ColorIndex); }

        public override string ToString()
        {
            switch (ColorMethod)
            {
                case ColorMethod.ByLayer: return "BYLAYER";
                case ColorMethod.ByBlock: return "BYBLOCK";
                case ColorMethod.ByAci: return ColorIndex.ToString();
                default: return Red + "," + Green + "," + Blue;
            }
        }
    }
}
