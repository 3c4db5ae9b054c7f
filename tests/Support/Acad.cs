// Runs commands through the host stand-in's own dispatcher, as typed at its Command: prompt, and answers
// the modal forms they open with a WinForms timer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcadHost;
using Autodesk.AutoCAD;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Acad
    {
        public static readonly string Bin = Path.GetDirectoryName(typeof(Acad).Assembly.Location);
        public static readonly string Work = Path.Combine(Path.GetTempPath(), "acadtests-" + Guid.NewGuid().ToString("N"));
        /// <summary>What the host printed while it loaded the plug-ins (each Initialize).</summary>
        public static readonly string StartupOutput;
        public static readonly string MenuFile;

        static Acad()
        {
            Directory.CreateDirectory(Work);
            // MENUNAME names the main customization file (without .cuix); the host makes it in the work folder.
            MenuFile = Path.Combine(Work, "acad.cuix");
            StandIn.SetVar("MENUNAME", Path.Combine(Work, "acad"));
            var output = new StringWriter();
            StandIn.Output = output;
            StandIn.Input = new StringReader("");
            Host.Open(null);
            // No person answers the start-up: a message box that a plug-in's Initialize shows is closed.
            var closed = new List<Form>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        output.Write("\n[closed at start-up: " + f.Text + "]");
                        f.Close();
                        closed.Add(f);
                    }
                };
                timer.Start();
                Host.LoadPlugins(Bin);
            }
            closed.ForEach(f => f.Dispose());
            StartupOutput = output.ToString();
        }

        /// <summary>Opens the drawing (null: a new one), types the input lines, answers the forms in turn; returns what was printed.</summary>
        public static string Run(string drawing, string input, params Action<Form>[] answers)
        {
            return Run(drawing, new StringReader(input), answers);
        }

        public static string Run(string drawing, TextReader input, params Action<Form>[] answers)
        {
            var output = new StringWriter();
            StandIn.Output = output;
            StandIn.Input = input;
            StandIn.Pending.Clear();
            Host.Open(drawing);
            Answer(Host.Run, answers);
            return output.ToString();
        }

        /// <summary>
        /// Runs the action while a timer answers the forms it opens, in turn; the forms it leaves open
        /// (modeless) are answered after it returns, within ten seconds. An answer that opens another
        /// modal form clicks through BeginInvoke, since the timer does not tick inside its own handler.
        /// The closed forms it saw are disposed here, while GDI+ still works: Mono finalizing them at exit can fail.
        /// </summary>
        public static void Answer(Action action, params Action<Form>[] answers)
        {
            var queue = new Queue<Action<Form>>(answers);
            var handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var before = new HashSet<Form>(handled);
            var seen = new HashSet<Form>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    seen.UnionWith(Application.OpenForms.Cast<Form>());
                    foreach (Form f in Application.OpenForms)
                        if (f.Visible && !handled.Contains(f) && queue.Count > 0)
                        {
                            handled.Add(f);
                            queue.Dequeue()(f);
                            break;
                        }
                };
                timer.Start();
                action();
                for (var end = DateTime.Now.AddSeconds(10); queue.Count > 0 && DateTime.Now < end; System.Threading.Thread.Sleep(20))
                    Application.DoEvents();
                timer.Stop();
            }
            foreach (var f in seen.Where(f => !before.Contains(f) && !f.Visible && !f.IsDisposed).ToList())
                f.Dispose();
            Assert.True(queue.Count == 0, "a form that was to be answered did not open");
        }

        /// <summary>Input that a person types while the host waits for it: each line when the test types it, the end when it is done.</summary>
        public sealed class Typing : TextReader
        {
            readonly System.Collections.Concurrent.BlockingCollection<string> lines = new System.Collections.Concurrent.BlockingCollection<string>();
            /// <summary>True when the host waited ten seconds for a line that never came.</summary>
            public bool TimedOut { get; private set; }
            public Typing(params string[] input) { Type(input); }
            public void Type(params string[] input) { foreach (var line in input) lines.Add(line); }
            public void Done() { lines.CompleteAdding(); }
            public override string ReadLine()
            {
                string line;
                if (lines.TryTake(out line, 10000)) return line;
                TimedOut = !lines.IsCompleted;
                return null;
            }
        }

        /// <summary>The text of a message box (Mono's message box form keeps it in a private field).</summary>
        public static string MessageText(Form box)
        {
            return box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box) as string;
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            var found = root.Controls.Find(name, true).OfType<T>().FirstOrDefault();
            Assert.True(found != null, "no control " + name + " on " + root.Name);
            return found;
        }

        /// <summary>
        /// Writes a small drawing file (the stand-in's DXF subset): the lines of its ENTITIES section, or its whole
        /// sections when the first line opens one.
        /// </summary>
        public static string Drawing(string name, params string[] lines)
        {
            var path = Path.Combine(Work, name);
            var text = string.Join("\n", lines);
            if (!text.StartsWith("0\nSECTION")) text = "0\nSECTION\n2\nENTITIES\n" + text + "\n0\nENDSEC";
            File.WriteAllText(path, text + "\n0\nEOF\n");
            return path;
        }

        /// <summary>An attribute definition of the tag, with its default value, for a block of the drawing.</summary>
        public static string Def(string tag, string value = "")
        {
            return "0\nATTDEF\n8\n0\n10\n0\n20\n0\n40\n1\n1\n" + value + "\n2\n" + tag + "\n3\n" + tag;
        }

        /// <summary>An insert of block at handle h, point x,0, with the given TAG=value attributes (handles h+1 ...).</summary>
        public static string Insert(int h, string block, int x, params string[] attributes)
        {
            return string.Join("\n", new[] { "0\nINSERT\n5\n" + h.ToString("X") + "\n8\n0\n66\n1\n2\n" + block + "\n10\n" + x + "\n20\n0" }
                .Concat(attributes.Select((a, i) => "0\nATTRIB\n5\n" + (h + 1 + i).ToString("X") + "\n8\n0\n10\n" + x + "\n20\n0\n40\n1\n1\n"
                    + a.Substring(a.IndexOf('=') + 1) + "\n2\n" + a.Substring(0, a.IndexOf('='))))
                .Concat(new[] { "0\nSEQEND\n5\n" + (h + 1 + attributes.Length).ToString("X") + "\n8\n0" }));
        }
    }
}
