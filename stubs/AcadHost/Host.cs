// Stand-in for the AutoCAD host program: it opens a drawing, loads the plug-ins in its folder, calls
// each IExtensionApplication.Initialize once, registers commands the way AutoCAD does and runs typed
// commands. The built-in AutoCAD commands that the plug-ins themselves send are run here too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace AcadHost
{
    public static partial class Host
    {
        class Command { public MethodInfo Method; public bool Lisp; }
        static readonly Dictionary<string, Command> commands = new Dictionary<string, Command>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, object> instances = new Dictionary<string, object>();
        static readonly List<string> loadedMenus = new List<string>();
        static bool loaded;

        public static IList<string> LoadedMenus { get { return loadedMenus; } }

        /// <summary>Opens a drawing (or a new empty one) as the active document.</summary>
        public static Document Open(string drawing)
        {
            StandIn.RunCommand = Execute;
            StandIn.RunTransparent = Transparent;
            StandIn.RunBuiltIn = RunBuiltIn;
            var dm = Application.DocumentManager;
            return string.IsNullOrEmpty(drawing) ? dm.Add("acad.dwt") : dm.Open(drawing, false);
        }

        /// <summary>Loads every plug-in assembly of the folder once: Initialize, then command registration.</summary>
        public static void LoadPlugins(string folder)
        {
            if (loaded) return;
            loaded = true;
            // The main customization file that MENUNAME names is loaded when AutoCAD starts. The host has one of
            // its own (in the stand-in's CUIx form), made when missing.
            var menu = Convert.ToString(StandIn.GetVar("MENUNAME"));
            if (menu.Length == 0) StandIn.SetVar("MENUNAME", menu = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AcadHost", "acad"));
            if (!File.Exists(menu + ".cuix"))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(menu));
                File.WriteAllText(menu + ".cuix",
                    "<CustomizationSection><MenuGroup Name=\"ACAD\"><MacroGroup Name=\"ACAD\">" +
                    "<MenuMacro Name=\"Osnap Menu\" Command=\"$P0=SNAP $p0=*\" Tag=\"ID_Osnap\"/></MacroGroup>" +
                    "<ButtonGroup Name=\"Click\"/><ButtonGroup Name=\"Shift+Click\"/>" +
                    "<ButtonGroup Name=\"Ctrl+Click\"><ButtonItem Macro=\"Osnap Menu\"/></ButtonGroup></MenuGroup></CustomizationSection>");
            }
            loadedMenus.Add(Path.GetFileName(menu));
            foreach (var file in Directory.GetFiles(folder, "*.dll").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal))
            {
                Assembly asm;
                try
                {
                    var name = AssemblyName.GetAssemblyName(file);
                    if (name.Name == "AutoCAD") continue;
                    asm = Assembly.Load(name);
                    var refs = asm.GetReferencedAssemblies().Select(r => r.Name).ToList();
                    if (!refs.Contains("AutoCAD") || refs.Any(r => r.StartsWith("xunit"))) continue;
                }
                catch (BadImageFormatException) { continue; }
                Load(asm);
            }
            RunPending();
        }

        static void Load(Assembly asm)
        {
            Type[] exported;
            try { exported = asm.GetExportedTypes(); }
            catch (ReflectionTypeLoadException e) { exported = e.Types.Where(t => t != null && t.IsVisible).ToArray(); }
            // An ExtensionApplication attribute names the start-up class; without it every exported
            // IExtensionApplication starts.
            var ext = asm.GetCustomAttributes<ExtensionApplicationAttribute>().ToList();
            var apps = ext.Count > 0 ? ext.Where(a => a.Type != null).Select(a => a.Type)
                : exported.Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface);
            foreach (var t in apps)
            {
                try { ((IExtensionApplication)Activator.CreateInstance(t)).Initialize(); }
                catch (System.Exception e) { StandIn.WriteLine("\n" + t.FullName + ".Initialize: " + Unwrap(e)); }
            }
            // With CommandClass attributes only those classes hold commands; otherwise every exported type.
            var classes = asm.GetCustomAttributes<CommandClassAttribute>().Select(a => a.Type).ToList();
            foreach (var t in classes.Count > 0 ? classes : exported.ToList())
                foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
                {
                    foreach (var a in m.GetCustomAttributes<CommandMethodAttribute>()) Register(a.GlobalName, m, false);
                    foreach (var a in m.GetCustomAttributes<LispFunctionAttribute>())
                        Register(a.GlobalName.StartsWith("c:", StringComparison.OrdinalIgnoreCase) ? a.GlobalName.Substring(2) : a.GlobalName, m, true);
                }
        }

        static void Register(string name, MethodInfo m, bool lisp)
        {
            if (commands.ContainsKey(name)) { StandIn.WriteLine("\nDuplicate command name ignored: " + name + " (" + m.DeclaringType.FullName + ")"); return; }
            commands[name] = new Command { Method = m, Lisp = lisp };
        }

        static string Unwrap(System.Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace;
        }

        /// <summary>Runs one command by name: a registered plug-in command, or a host built-in.</summary>
        public static void Execute(string name)
        {
            name = name.Trim();
            if (name.Length == 0) return;
            string bare = name.TrimStart('_', '.', '\'');
            Command c;
            if (commands.TryGetValue(bare, out c)) Invoke(bare, c);
            else if (!RunBuiltIn(bare)) StandIn.WriteLine("\nUnknown command \"" + bare.ToUpperInvariant() + "\".  Press F1 for help.");
        }

        /// <summary>Runs a command typed as 'name at a prompt, inside the pending one; returns a LISP function's text result.</summary>
        static string Transparent(string name)
        {
            Command c;
            if (!commands.TryGetValue(name.Trim(), out c)) { Execute(name); return null; }
            var rb = Invoke(name.Trim(), c) as ResultBuffer;
            var values = rb == null ? new TypedValue[0] : rb.AsArray();
            return values.Length == 1 && values[0].TypeCode == (short)LispDataType.Text ? (string)values[0].Value : null;
        }

        static object Invoke(string name, Command c)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            string pending = doc?.CommandInProgress;
            bool session = StandIn.SessionCommand;
            object result = null;
            try
            {
                object target = null;
                if (!c.Method.IsStatic)
                {
                    // AutoCAD makes one instance of a command class for each document.
                    string key = (doc == null ? "" : doc.GetHashCode().ToString()) + "|" + c.Method.DeclaringType.AssemblyQualifiedName;
                    if (!instances.TryGetValue(key, out target)) instances[key] = target = Activator.CreateInstance(c.Method.DeclaringType);
                }
                if (doc != null) doc.CommandInProgress = name.ToUpperInvariant();
                // A command without UsePickSet (or Redraw) starts with the pickfirst selection cleared, as in AutoCAD.
                var flags = c.Method.GetCustomAttributes<CommandMethodAttribute>().Select(a => a.Flags).FirstOrDefault();
                if (doc != null && !c.Lisp && (flags & (CommandFlags.UsePickSet | CommandFlags.Redraw)) == 0) doc.Editor.SetImpliedSelection(new ObjectId[0]);
                var args = c.Method.GetParameters().Length == 1 ? new object[] { new ResultBuffer() } : new object[0];
                StandIn.SessionCommand = (flags & CommandFlags.Session) != 0;
                result = c.Method.Invoke(target, args);
                if (c.Lisp) StandIn.WriteLine("\n" + LispText(result));
            }
            catch (System.Exception e) { StandIn.WriteLine("\n" + Unwrap(e)); }
            finally { if (doc != null) doc.CommandInProgress = pending ?? ""; StandIn.SessionCommand = session; }
            return result;
        }

        static string LispText(object result)
        {
            var rb = result as ResultBuffer;
            if (result == null || (rb != null && rb.AsArray().Length == 0)) return "nil";
            if (rb == null) return Convert.ToString(result, CultureInfo.InvariantCulture);
            var parts = rb.AsArray().Select(v => v.TypeCode == (short)LispDataType.Text ? "\"" + v.Value + "\"" : Convert.ToString(v.Value, CultureInfo.InvariantCulture)).ToArray();
            return parts.Length == 1 ? parts[0] : "(" + string.Join(" ", parts) + ")";
        }

        /// <summary>Runs the text that the code queued (SendStringToExecute) as typed input.</summary>
        public static void RunPending()
        {
            while (StandIn.Pending.Count > 0)
            {
                var s = StandIn.ReadLine();
                if (!string.IsNullOrEmpty(s)) Execute(s);
            }
        }

        /// <summary>The command loop: a command name at each Command: prompt, until end of input.</summary>
        public static void Run()
        {
            while (true)
            {
                RunPending();
                StandIn.Write("\nCommand: ");
                var line = StandIn.ReadTyped();
                if (line == null) break;
                Execute(line);
            }
            StandIn.WriteLine("");
        }

        static string Ask(string prompt) { StandIn.Write("\n" + prompt); return StandIn.ReadLine(); }

        static Dictionary<string, Action> builtIns;
        /// <summary>Adds a built-in command (name as typed, e.g. "-LAYER"); it reads its own arguments with StandIn.ReadLine.</summary>
        static bool AddBuiltIn(string name, Action run)
        {
            (builtIns ?? (builtIns = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase)))[name] = run;
            return true;
        }

        /// <summary>The AutoCAD commands the plug-ins send themselves.</summary>
        static bool RunBuiltIn(string name)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            string upper = name.TrimStart('-', '_', '.').ToUpperInvariant();
            Action run;
            if (builtIns != null && (builtIns.TryGetValue(name.TrimStart('_', '.'), out run) || builtIns.TryGetValue(upper, out run))) { run(); return true; }
            switch (upper)
            {
                case "CUIUNLOAD":
                    {
                        var n = Ask("Enter the name of a customization group to unload: ");
                        if (n == null) return true;
                        int i = loadedMenus.FindIndex(m => string.Equals(m, n, StringComparison.OrdinalIgnoreCase));
                        // Only the name leaves the list in this stub; AutoCAD's CUIUNLOAD also
                        // takes the group's menus and toolbars out of the session.
                        if (i >= 0) { loadedMenus.RemoveAt(i); StandIn.WriteLine("\nCustomization group " + n + " unloaded."); }
                        else StandIn.WriteLine("\nCustomization group " + n + " not found.");
                        return true;
                    }
                case "CUILOAD":
                    {
                        var n = Ask("Enter name of customization file to load: ");
                        if (n == null) return true;
                        var dir = Path.GetDirectoryName(Convert.ToString(StandIn.GetVar("MENUNAME")));
                        var file = Path.IsPathRooted(n) ? n : Path.Combine(dir ?? "", n);
                        if (!file.EndsWith(".cuix", StringComparison.OrdinalIgnoreCase)) file += ".cuix";
                        if (!File.Exists(file)) { StandIn.WriteLine("\nCan't find customization file " + file + "."); return true; }
                        new Autodesk.AutoCAD.Customization.CustomizationSection(file);
                        loadedMenus.Add(Path.GetFileNameWithoutExtension(file));
                        StandIn.WriteLine("\nCustomization file loaded successfully. Customization Group: " + Path.GetFileNameWithoutExtension(file));
                        return true;
                    }
                // Only RIBBONSTATE changes in this stub; nothing is displayed or closed, unlike
                // AutoCAD's RIBBON and RIBBONCLOSE, which show and hide the ribbon.
                case "RIBBON": StandIn.SetVar("RIBBONSTATE", (short)1); return true;
                case "RIBBONCLOSE": StandIn.SetVar("RIBBONSTATE", (short)0); return true;
                // These do nothing in this stub, whereas AutoCAD regenerates or repaints the
                // drawing display.
                case "REGEN": case "REGENALL": case "REDRAW": return true;
                case "SAVEAS":
                    {
                        var n = Ask("Save drawing as <" + doc.Name + ">: ");
                        if (string.IsNullOrEmpty(n)) return true;
                        // AutoCAD's command line asks for the format first; the stand-in takes the path directly.
                        doc.Database.SaveAs(n, DwgVersion.Current);
                        StandIn.WriteLine("\nSaved " + n);
                        return true;
                    }
                // The drawing is always written under its current name here, whereas AutoCAD's
                // QSAVE asks for a file name when the drawing has never been saved.
                case "QSAVE": doc.Database.SaveAs(doc.Name, DwgVersion.Current); return true;
                case "VSCURRENT":
                    {
                        var o = Ask("Enter an option [2dwireframe/Wireframe/Hidden/Realistic/Conceptual/Shaded/shaded with Edges/shades of Gray/SKetchy/X-ray/Other] <" + StandIn.GetVar("VSCURRENT") + ">: ");
                        // The typed text is stored as given, except that a leading 2 becomes
                        // 2dWireframe; AutoCAD instead matches the input against its option
                        // keywords and rejects unknown ones.
                        if (!string.IsNullOrEmpty(o)) StandIn.SetVar("VSCURRENT", o.StartsWith("2") ? "2dWireframe" : o);
                        return true;
                    }
                case "QUIT": case "EXIT": StandIn.Input = TextReader.Null; return true;
            }
            if (StandIn.IsVar(name))
            {
                var cur = StandIn.GetVar(name);
                var v = Ask("Enter new value for " + name.ToUpperInvariant() + " <" + Convert.ToString(cur, CultureInfo.InvariantCulture) + ">: ");
                if (!string.IsNullOrEmpty(v))
                    try { StandIn.SetVar(name, StandIn.CoerceLike(cur, v)); }
                    catch (System.Exception e) { StandIn.WriteLine("\n" + e.Message); }
                return true;
            }
            return false;
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            Host.Open(args.Length > 0 ? args[0] : null);
            Host.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory);
            Host.Run();
            return 0;
        }
    }
}
