// Stand-in for the AutoCAD .NET runtime API (Autodesk.AutoCAD.Runtime), written from the plug-ins' calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public partial class CommandClassAttribute : Attribute
    {
        public CommandClassAttribute(Type type) { Type = type; }
        public Type Type { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public partial class ExtensionApplicationAttribute : Attribute
    {
        public ExtensionApplicationAttribute(Type type) { Type = type; }
        public Type Type { get; }
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0, Transparent = 1, UsePickSet = 2, Redraw = 4, NoPaperSpace = 8, NoTileMode = 16,
        NoInternalLock = 32, DocReadLock = 64, DocExclusiveLock = 128, Session = 256, Interruptible = 512,
        NoHistory = 1024, NoUndoMarker = 2048, NoBlockEditor = 4096, NoActionRecording = 8192,
        ActionMacro = 16384, NoInferConstraint = 32768
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public partial class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public CommandMethodAttribute(string globalName, CommandFlags flags) { GlobalName = globalName; Flags = flags; }
        public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags) { GroupName = groupName; GlobalName = globalName; Flags = flags; }
        public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags) { GroupName = groupName; GlobalName = globalName; LocalizedNameId = localizedNameId; Flags = flags; }
        public string GroupName { get; }
        public string GlobalName { get; }
        public string LocalizedNameId { get; }
        public CommandFlags Flags { get; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public partial class LispFunctionAttribute : Attribute
    {
        public LispFunctionAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    public enum LispDataType
    {
        None = 5000, Double = 5001, Point2d = 5002, Int16 = 5003, Angle = 5004, Text = 5005, ObjectId = 5006,
        SelectionSet = 5007, Orientation = 5008, Point3d = 5009, Int32 = 5010, Void = 5014, ListBegin = 5016,
        ListEnd = 5017, DottedPair = 5018, Nil = 5019, T_atom = 5021
    }

    public enum ErrorStatus
    {
        OK = 0, NotApplicable = 3, InvalidInput = 4, KeyNotFound = 52, DuplicateKey = 53, WasErased = 59,
        NotOpenForWrite = 77, InvalidIndex = 30, NullObjectId = 41, WrongDatabase = 20, FileNotFound = 83,
        DuplicateRecordName = 72, UserBreak = 173, NotInDatabase = 73, WasOpenForRead = 78, InvalidKey = 55, InvalidExtents = 134, InvalidLayer = 90
    }

    public partial class Exception : System.Exception
    {
        public Exception() : base("eNotApplicable") { ErrorStatus = ErrorStatus.NotApplicable; }
        public Exception(ErrorStatus status) : base("e" + status) { ErrorStatus = status; }
        public Exception(ErrorStatus status, string message) : base(message) { ErrorStatus = status; }
        public ErrorStatus ErrorStatus { get; }
    }

    public abstract partial class DisposableWrapper : MarshalByRefObject, IDisposable
    {
        public IntPtr UnmanagedObject { get; protected set; } = IntPtr.Zero;
        public bool IsDisposed { get; private set; }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { if (!IsDisposed) { IsDisposed = true; DeleteUnmanagedObject(); } }
        protected virtual void DeleteUnmanagedObject() { }
    }

    public partial class RXObject : DisposableWrapper
    {
        public static RXClass GetClass(Type type) { return RXClass.GetClass(type); }
    }

    public partial class RXClass : RXObject
    {
        static readonly Dictionary<Type, RXClass> classes = new Dictionary<Type, RXClass>();
        RXClass(Type type) { Type = type; }
        public Type Type { get; }
        /// <summary>
        /// Gives "AcDb" plus the managed type's name. A type whose native class is named otherwise
        /// gets another name here: AutoCAD gives DBText as AcDbText and Polyline2d as
        /// AcDb2dPolyline.
        /// </summary>
        public string Name { get { return "AcDb" + Type.Name; } }
        /// <summary>The DXF entity name, e.g. LINE, INSERT, LWPOLYLINE.</summary>
        public string DxfName { get { return Autodesk.AutoCAD.DatabaseServices.DxfNames.Of(Type); } }
        public static RXClass GetClass(Type type)
        {
            lock (classes)
            {
                RXClass c;
                if (!classes.TryGetValue(type, out c)) classes[type] = c = new RXClass(type);
                return c;
            }
        }
    }

    public partial class Overrule : RXObject
    {
        static readonly List<KeyValuePair<RXClass, Overrule>> registered = new List<KeyValuePair<RXClass, Overrule>>();
        public static bool Overruling { get; set; }
        public static void AddOverrule(RXClass targetClass, Overrule overrule, bool addAtHead)
        {
            var pair = new KeyValuePair<RXClass, Overrule>(targetClass, overrule);
            if (addAtHead) registered.Insert(0, pair); else registered.Add(pair);
        }
        public static void RemoveOverrule(RXClass targetClass, Overrule overrule)
        {
            registered.RemoveAll(p => p.Key == targetClass && p.Value == overrule);
        }
        /// <summary>Stand-in only: the overrules registered for an object of this type, while overruling is on.</summary>
        public static IEnumerable<T> For<T>(Type objectType) where T : Overrule
        {
            if (!Overruling) yield break;
            foreach (var p in registered.ToArray())
                if (p.Key.Type.IsAssignableFrom(objectType) && p.Value is T t) yield return t;
        }
    }

    public partial class ProgressMeter : DisposableWrapper
    {
        int limit, pos;
        /// <summary>
        /// Start only prints the display string, SetLimit and MeterProgress only keep counts, and
        /// Stop does nothing. AutoCAD instead shows and removes a meter in the status bar.
        /// </summary>
        public void Start(string displayString) { pos = 0; StandIn.WriteLine(displayString); }
        public void SetLimit(int max) { limit = max; }
        public void MeterProgress() { pos++; }
        public void Stop() { }
    }

    public static partial class Converter
    {
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;
        public static string DistanceToString(double value) { return DistanceToString(value, Autodesk.AutoCAD.DatabaseServices.DistanceUnitFormat.Current, -1); }
        /// <summary>A distance as the command line shows it: LUNITS 1 scientific, 2 decimal, 3 engineering, 4 architectural, 5 fractional; LUPREC places.</summary>
        public static string DistanceToString(double value, Autodesk.AutoCAD.DatabaseServices.DistanceUnitFormat format, int precision)
        {
            int units = format == Autodesk.AutoCAD.DatabaseServices.DistanceUnitFormat.Current ? Convert.ToInt32(StandIn.GetVar("LUNITS")) : (int)format;
            if (precision < 0) precision = Convert.ToInt32(StandIn.GetVar("LUPREC"));
            string sign = value < 0 ? "-" : "";
            double a = Math.Abs(value);
            switch (units)
            {
                case 1: return value.ToString("0." + new string('0', precision) + "E+00", inv);
                case 3:
                    {
                        int feet = (int)Math.Floor(a / 12); double inches = Math.Round(a - feet * 12, precision);
                        if (inches >= 12) { feet++; inches -= 12; }
                        return sign + (feet > 0 ? feet + "'-" : "") + inches.ToString("F" + precision, inv) + "\"";
                    }
                case 4: case 5:
                    {
                        int den = 1 << precision;
                        long total = (long)Math.Round(a * den);
                        long whole = total / den, num = total % den; long d = den;
                        while (num > 0 && num % 2 == 0) { num /= 2; d /= 2; }
                        string frac = num == 0 ? "" : num + "/" + d;
                        if (units == 5) return sign + (whole > 0 || num == 0 ? whole.ToString(inv) : "") + (num > 0 ? (whole > 0 ? " " : "") + frac : "");
                        long feet = whole / 12, inch = whole % 12;
                        string inchText = num > 0 ? (inch > 0 ? inch + " " : "") + frac : inch.ToString(inv);
                        return sign + (feet > 0 ? feet + "'-" : "") + inchText + "\"";
                    }
                default: return value.ToString("F" + precision, inv);
            }
        }
        /// <summary>
        /// Always gives decimal degrees with AUPREC places and ignores AUNITS, whereas AutoCAD's
        /// converter formats in the current angular units.
        /// </summary>
        public static string AngleToString(double value)
        {
            int prec = Convert.ToInt32(StandIn.GetVar("AUPREC"));
            return (value * 180.0 / Math.PI).ToString("F" + prec, inv);
        }
        /// <summary>
        /// Reads decimal degrees in the invariant culture whatever AUNITS holds, unlike AutoCAD,
        /// which parses in the current angular units.
        /// </summary>
        public static double StringToAngle(string value) { return double.Parse(value, inv) * Math.PI / 180.0; }
    }
}
