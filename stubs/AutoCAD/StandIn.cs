// Stand-in only: the link between the AutoCAD API stand-in and the host stand-in (stubs/AcadHost).
// It holds the typed input, the output, the system variable table and the host's built-in commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Path = System.IO.Path;

namespace Autodesk.AutoCAD
{
    public static partial class StandIn
    {
        public static TextReader Input = Console.In;
        public static TextWriter Output = Console.Out;
        /// <summary>Input queued by the program itself (SendStringToExecute, Editor.Command), read before typed input.</summary>
        public static readonly LinkedList<string> Pending = new LinkedList<string>();
        /// <summary>Set by the host: runs one built-in command whose name is given, reading its arguments with ReadLine.</summary>
        public static Func<string, bool> RunBuiltIn;
        /// <summary>Set by the host: runs any command by name (built-in or registered).</summary>
        public static Action<string> RunCommand;

        public static void Write(string text) { Output.Write(text); Output.Flush(); }
        public static void WriteLine(string text) { Output.WriteLine(text); Output.Flush(); }

        /// <summary>Queues text as typed input: each space or line end is an Enter.</summary>
        public static void Queue(string text)
        {
            var tokens = new List<string>();
            var cur = new System.Text.StringBuilder();
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == '"') { quoted = !quoted; continue; }
                if (!quoted && (c == ' ' || c == '\n' || c == '\r')) { tokens.Add(cur.ToString()); cur.Clear(); }
                else cur.Append(c);
            }
            if (cur.Length > 0) tokens.Add(cur.ToString());
            foreach (var t in tokens) Pending.AddLast(t);
        }

        /// <summary>Set by the host: runs a command typed as 'name at a prompt inside the pending one; returns a LISP function's text result, or null.</summary>
        public static Func<string, string> RunTransparent;

        /// <summary>Next input line, or null for Esc (end of input or *cancel*). A typed 'name runs that command transparently; its text answers the prompt.</summary>
        public static string ReadLine()
        {
            string line;
            if (Pending.Count > 0) { line = Pending.First.Value; Pending.RemoveFirst(); }
            else
                while (true)
                {
                    line = ReadTyped();
                    if (line == null) return null;
                    if (!line.StartsWith("'") || RunTransparent == null) break;
                    var answer = RunTransparent(line.Substring(1));
                    if (answer != null) { line = answer; break; }
                    Write("\nResuming " + Application.DocumentManager.MdiActiveDocument?.CommandInProgress + " command: ");
                }
            if (line.Trim().Equals("*cancel*", StringComparison.OrdinalIgnoreCase)) return null;
            return line;
        }

        static Task<string> reading;
        static TextReader readingFrom;
        /// <summary>
        /// The next typed line, or null at the end of input. While it is awaited the windows go on with their
        /// events, as AutoCAD's do at a prompt. A line ">x,y" moves the cursor to that point: PointMonitor is
        /// raised there and the tool tip that its handlers add is printed.
        /// </summary>
        public static string ReadTyped()
        {
            while (true)
            {
                if (reading == null || readingFrom != Input) { var from = readingFrom = Input; reading = Task.Run(() => from.ReadLine()); }
                var read = reading;
                if (!read.Wait(10)) { System.Windows.Forms.Application.DoEvents(); continue; }
                reading = null;
                var line = read.Result?.TrimEnd('\r');
                Point3d p;
                if (line == null || !line.StartsWith(">") || !EditorInput.Editor.TryPoint(line.Substring(1), out p)) return line;
                var tip = Application.DocumentManager.MdiActiveDocument?.Editor.MonitorPoint(p);
                if (!string.IsNullOrEmpty(tip)) WriteLine("\n" + tip);
            }
        }

        // ---- system variables ----
        static readonly Dictionary<string, object> vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            {"ACADVER", "20.1s (LMS Tech)"}, {"ACADPREFIX", ""}, {"ATTDIA", (short)0}, {"ATTMODE", (short)1}, {"ATTREQ", (short)1},
            {"AUNITS", (short)0}, {"AUPREC", (short)0}, {"AUTOSNAP", (short)63}, {"BLIPMODE", (short)0}, {"CECOLOR", "BYLAYER"},
            {"CMDECHO", (short)1}, {"CTAB", "Model"}, {"CVPORT", (short)2}, {"DBMOD", (short)0}, {"DIMSCALE", 1.0},
            {"DWGTITLED", (short)0}, {"EXPERT", (short)0}, {"FILEDIA", (short)1}, {"HIGHLIGHT", (short)1}, {"INSUNITS", (short)1},
            {"LOCALE", "ENU"}, {"LUNITS", (short)2}, {"LUPREC", (short)4}, {"MENUNAME", ""}, {"MIRRTEXT", (short)0},
            {"ORTHOMODE", (short)0}, {"OSMODE", (short)4133}, {"PICKADD", (short)1}, {"PICKBOX", (short)3}, {"PICKFIRST", (short)1},
            {"PROGRAM", "acad"}, {"PRODUCT", "AutoCAD"}, {"RIBBONSTATE", (short)1}, {"SCREENSIZE", new Point2d(1280, 720)},
            {"SNAPANG", 0.0}, {"TEXTSIZE", 0.2}, {"TILEMODE", (short)1}, {"UCSFOLLOW", (short)0}, {"UNDOCTL", (short)5},
            {"VIEWCTR", new Point3d(8, 4.5, 0)}, {"VIEWDIR", new Point3d(0, 0, 1)}, {"VIEWMODE", (short)0}, {"VIEWSIZE", 9.0},
            {"VIEWTWIST", 0.0}, {"VSCURRENT", "2dWireframe"}, {"WORLDUCS", (short)1}, {"WSCURRENT", "Drafting & Annotation"},
            {"ERRNO", (short)0}, {"LASTPOINT", new Point3d(0, 0, 0)}, {"CANNOSCALE", "1:1"}, {"SELECTIONPREVIEW", (short)3},
            {"ROLLOVERTIPS", (short)1}, {"QPMODE", (short)-1}, {"PEDITACCEPT", (short)0}, {"DELOBJ", (short)3}, {"OSNAPCOORD", (short)2},
            {"DYNMODE", (short)3}, {"SDI", (short)0}, {"NOMUTT", (short)0}, {"LWDISPLAY", (short)0}, {"PDMODE", (short)0}, {"POLARMODE", (short)0},
        };

        public static bool IsVar(string name) { return vars.ContainsKey(name) || Derived(name, out _); }

        static bool Derived(string name, out object value)
        {
            value = null;
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc?.Database;
            switch (name.ToUpperInvariant())
            {
                case "CLAYER":
                    if (db == null) return false;
                    using (var t = db.TransactionManager.StartOpenCloseTransaction())
                        value = ((DatabaseServices.SymbolTableRecord)t.GetObject(db.Clayer, DatabaseServices.OpenMode.ForRead)).Name;
                    return true;
                case "DWGTITLED": value = (short)(doc != null && Path.IsPathRooted(doc.Name) && File.Exists(doc.Name) ? 1 : 0); return true;
                case "DWGNAME": value = doc == null ? "Drawing1.dwg" : Path.GetFileName(doc.Name); return true;
                case "DWGPREFIX":
                    value = doc == null ? "" : Path.GetDirectoryName(Path.GetFullPath(doc.Name)) + Path.DirectorySeparatorChar; return true;
                case "SAVENAME": value = db == null ? "" : db.Filename ?? ""; return true;
                case "VSMIN": case "VSMAX":
                    {
                        // The stand-in's virtual screen is the current view itself.
                        var c = (Point3d)vars["VIEWCTR"]; double h = Convert.ToDouble(vars["VIEWSIZE"]);
                        var s = (Point2d)vars["SCREENSIZE"]; double w = h * s.X / s.Y;
                        value = name.ToUpperInvariant() == "VSMIN" ? new Point3d(c.X - w / 2, c.Y - h / 2, 0) : new Point3d(c.X + w / 2, c.Y + h / 2, 0);
                        return true;
                    }
            }
            return false;
        }

        public static object GetVar(string name)
        {
            object v;
            if (Derived(name, out v)) return v;
            if (vars.TryGetValue(name, out v)) return v;
            throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput, "eInvalidInput: no system variable " + name);
        }

        public static void SetVar(string name, object value)
        {
            if (name.Equals("CLAYER", StringComparison.OrdinalIgnoreCase))
            {
                var db = Application.DocumentManager.MdiActiveDocument.Database;
                using (var t = db.TransactionManager.StartOpenCloseTransaction())
                {
                    var lt = (DatabaseServices.LayerTable)t.GetObject(db.LayerTableId, DatabaseServices.OpenMode.ForRead);
                    if (!lt.Has(value.ToString())) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
                    db.Clayer = lt[value.ToString()];
                }
            }
            else
            {
                object old;
                if (!vars.TryGetValue(name, out old)) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput, "eInvalidInput: no system variable " + name);
                vars[name] = CoerceLike(old, value);
            }
            Application.OnSystemVariableChanged(name);
        }

        /// <summary>Converts a value (often a typed string) to the type the variable already holds.</summary>
        public static object CoerceLike(object old, object value)
        {
            if (old == null || value == null || old.GetType() == value.GetType()) return value;
            var inv = CultureInfo.InvariantCulture;
            if (old is short) return Convert.ToInt16(value, inv);
            if (old is int) return Convert.ToInt32(value, inv);
            if (old is double) return Convert.ToDouble(value, inv);
            if (old is string) return Convert.ToString(value, inv);
            if (old is Point3d && value is string s3) { var p = ParseDoubles(s3); return new Point3d(p[0], p[1], p.Length > 2 ? p[2] : 0); }
            if (old is Point2d && value is string s2) { var p = ParseDoubles(s2); return new Point2d(p[0], p[1]); }
            return value;
        }

        public static double[] ParseDoubles(string text)
        {
            var parts = text.Split(',');
            var r = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++) r[i] = double.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
            return r;
        }
    }
}
