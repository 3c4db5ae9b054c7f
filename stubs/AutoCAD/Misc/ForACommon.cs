// Stand-in for the AutoCAD .NET API: the members that aCommon calls, written from its
// calls. ResultBuffer's pointer round trip (UnmanagedObject, Create) for acedCmd, and
// Database.LoadLineTypeFile for Linetypes.getLinetype(name, true).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class ResultBuffer
    {
        /// <summary>The pointer the code hands to native calls such as acedCmd. The stand-in's
        /// buffer lives in managed memory, so the pointer is a GCHandle to this buffer, made on
        /// first use and freed on Dispose; Create turns it back into a buffer.</summary>
        public new IntPtr UnmanagedObject
        {
            get
            {
                if (base.UnmanagedObject == IntPtr.Zero && !IsDisposed)
                    base.UnmanagedObject = GCHandle.ToIntPtr(GCHandle.Alloc(this));
                return base.UnmanagedObject;
            }
        }

        protected override void DeleteUnmanagedObject()
        {
            if (base.UnmanagedObject != IntPtr.Zero)
            {
                GCHandle.FromIntPtr(base.UnmanagedObject).Free();
                base.UnmanagedObject = IntPtr.Zero;
            }
        }

        /// <summary>A buffer for a pointer that UnmanagedObject handed out; null for IntPtr.Zero.
        /// It holds a copy of the values, so there is nothing for autoDelete to free.</summary>
        public static ResultBuffer Create(IntPtr unmanagedPointer, bool autoDelete)
        {
            if (unmanagedPointer == IntPtr.Zero) return null;
            var source = GCHandle.FromIntPtr(unmanagedPointer).Target as ResultBuffer;
            if (source == null) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput: not a result buffer");
            return new ResultBuffer(source.AsArray());
        }
    }

    public partial class Database
    {
        /// <summary>Loads linetype definitions from a .lin file: ltName is one name or a wildcard
        /// ("*" for all). The file is looked for as given, in the current folder, next to the
        /// drawing, on the support paths, then in the program folder. Linetypes the drawing already
        /// has are left as they are. Throws eFileNotFound for a missing file and eUndefinedLineType
        /// (KeyNotFound) when the file defines no such linetype.</summary>
        public void LoadLineTypeFile(string ltName, string filename)
        {
            string path = FindLinetypeFile(filename);
            if (path == null) throw new Runtime.Exception(ErrorStatus.FileNotFound, "eFileNotFound: " + filename);
            var wanted = new Regex("^" + Regex.Escape(ltName ?? "").Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
            var table = (LinetypeTable)LinetypeTableId.Target;
            bool found = false;
            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                // "*NAME,description" then the pattern line "A,dash,-gap,..." (lengths; [..] adds text
                // or a shape, and is not a dash).
                string line = lines[i].Trim();
                if (!line.StartsWith("*")) continue;
                int comma = line.IndexOf(',');
                string name = (comma < 0 ? line.Substring(1) : line.Substring(1, comma - 1)).Trim();
                if (name.Length == 0 || !wanted.IsMatch(name)) continue;
                found = true;
                if (table.Has(name)) continue;
                double length = 0; int dashes = 0;
                string pattern = i + 1 < lines.Length ? Regex.Replace(lines[i + 1].Trim(), @"\[[^\]]*\]", "") : "";
                if (pattern.StartsWith("A", StringComparison.OrdinalIgnoreCase))
                    foreach (string part in pattern.Split(',').Skip(1))
                    {
                        double d;
                        if (double.TryParse(part.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) { length += Math.Abs(d); dashes++; }
                    }
                AddRecord(LinetypeTableId, new LinetypeTableRecord { name = name, description = comma < 0 ? "" : line.Substring(comma + 1).Trim(), patternLength = length, NumDashes = dashes });
            }
            if (!found) throw new Runtime.Exception(ErrorStatus.KeyNotFound, "eUndefinedLineType: " + ltName);
        }

        string FindLinetypeFile(string filename)
        {
            if (string.IsNullOrEmpty(filename)) return null;
            if (Path.IsPathRooted(filename)) return File.Exists(filename) ? filename : null;
            var folders = new System.Collections.Generic.List<string> { Environment.CurrentDirectory };
            if (!string.IsNullOrEmpty(Filename)) folders.Add(Path.GetDirectoryName(Path.GetFullPath(Filename)));
            var app = ApplicationServices.Application.AcadApplication as Interop.AcadApplication;
            if (app != null) folders.AddRange((app.Preferences.Files.SupportPath ?? "").Split(';'));
            folders.Add(AppDomain.CurrentDomain.BaseDirectory);
            foreach (string folder in folders)
            {
                if (string.IsNullOrWhiteSpace(folder)) continue;
                string candidate = Path.Combine(folder.Trim(), filename);
                if (File.Exists(candidate)) return candidate;
            }
            return null;
        }
    }
}
