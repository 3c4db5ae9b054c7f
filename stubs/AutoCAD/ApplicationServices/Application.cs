// Stand-in for the AutoCAD application services (Application, Document, DocumentCollection),
// written from the plug-ins' calls. No window is drawn; alerts and messages go to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);

    public partial class SystemVariableChangedEventArgs : EventArgs
    {
        public SystemVariableChangedEventArgs(string name, bool changed) { Name = name; Changed = changed; }
        public string Name { get; }
        public bool Changed { get; }
    }

    public static partial class Application
    {
        static readonly DocumentCollection documents = new DocumentCollection();
        static Interop.AcadApplication comApplication;
        static Windows.Window mainWindow;

        public static DocumentCollection DocumentManager { get { return documents; } }
        public static Windows.Window MainWindow { get { return mainWindow ?? (mainWindow = new Windows.Window()); } }
        /// <summary>The in-process COM application object (preferences).</summary>
        public static object AcadApplication { get { return comApplication ?? (comApplication = new Interop.AcadApplication()); } }
        public static string Version { get { return "20.1"; } }

        public static object GetSystemVariable(string name) { return StandIn.GetVar(name); }
        public static void SetSystemVariable(string name, object value) { StandIn.SetVar(name, value); }

        public static event SystemVariableChangedEventHandler SystemVariableChanged;
        internal static void OnSystemVariableChanged(string name)
        {
            SystemVariableChanged?.Invoke(null, new SystemVariableChangedEventArgs(name, true));
        }

        public static void ShowAlertDialog(string message) { StandIn.WriteLine(message); }

        public static DialogResult ShowModalDialog(Form formToShow) { return formToShow.ShowDialog(); }
        /// <summary>
        /// The owner and the persistSizeAndPosition flag are ignored in this stub, and so are they
        /// in the overloads below; AutoCAD parents the form to the given owner and, when the flag
        /// is set, restores and saves the form's size and position.
        /// </summary>
        public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow) { return formToShow.ShowDialog(); }
        public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow, bool persistSizeAndPosition) { return formToShow.ShowDialog(); }
        public static DialogResult ShowModalDialog(IntPtr owner, Form formToShow, bool persistSizeAndPosition) { return formToShow.ShowDialog(); }
        public static void ShowModelessDialog(Form formToShow) { ShowModelessDialog(IntPtr.Zero, formToShow, false); }
        public static void ShowModelessDialog(IWin32Window owner, Form formToShow) { ShowModelessDialog(IntPtr.Zero, formToShow, false); }
        /// <summary>Shows the form and lets it paint before the caller goes on, as AutoCAD's own window does at once.</summary>
        public static void ShowModelessDialog(IntPtr owner, Form formToShow, bool persistSizeAndPosition)
        {
            formToShow.Show();
            System.Windows.Forms.Application.DoEvents();
        }
        /// <summary>
        /// Does nothing in this stub, unlike AutoCAD, which redraws the screen.
        /// </summary>
        public static void UpdateScreen() { }
    }

    public partial class DocumentCollection : IEnumerable
    {
        readonly List<Document> docs = new List<Document>();
        int untitled;
        public Document MdiActiveDocument { get; set; }
        /// <summary>
        /// Always false in this stub, unlike AutoCAD, which gives true when the call is made from
        /// the application context rather than a document's.
        /// </summary>
        public bool IsApplicationContext { get { return false; } }
        public int Count { get { return docs.Count; } }
        public IEnumerator GetEnumerator() { return docs.GetEnumerator(); }

        public event EventHandler<DocumentCollectionEventArgs> DocumentActivated;

        internal Document Add(Document doc)
        {
            docs.Add(doc);
            MdiActiveDocument = doc;
            DocumentActivated?.Invoke(this, new DocumentCollectionEventArgs(doc));
            return doc;
        }
        internal string NextUntitled() { return "Drawing" + (++untitled) + ".dwg"; }
        internal void Remove(Document doc)
        {
            docs.Remove(doc);
            if (MdiActiveDocument == doc) MdiActiveDocument = docs.Count > 0 ? docs[docs.Count - 1] : null;
        }
        public DocumentLock LockDocument() { return MdiActiveDocument.LockDocument(); }
    }

    public partial class DocumentCollectionEventArgs : EventArgs
    {
        public DocumentCollectionEventArgs(Document doc) { Document = doc; }
        public Document Document { get; }
    }

    public static partial class DocumentCollectionExtension
    {
        /// <summary>Opens a drawing (the stand-in's DXF subset) as the active document.</summary>
        public static Document Open(this DocumentCollection dc, string fileName, bool forReadOnly)
        {
            // forReadOnly is ignored here and the drawing always opens writable, unlike AutoCAD,
            // which opens it read-only when asked.
            var db = new Database(false, true);
            db.ReadDwgFile(fileName, FileOpenMode.OpenForReadAndAllShare, true, null);
            return dc.Add(new Document(db, Path.GetFullPath(fileName)));
        }
        public static Document Open(this DocumentCollection dc, string fileName) { return Open(dc, fileName, false); }
        /// <summary>A new empty drawing as the active document.</summary>
        public static Document Add(this DocumentCollection dc, string templateFileName)
        {
            // templateFileName is ignored in this stub, so the new drawing is always the default
            // empty database; AutoCAD builds the drawing from the named template.
            var db = new Database(true, false);
            return dc.Add(new Document(db, dc.NextUntitled()));
        }
    }

    public sealed partial class Document : DisposableWrapper
    {
        int locks;
        internal Document(Database db, string name)
        {
            Database = db;
            Name = name;
            Editor = new Editor(this);
            db.Document = this;
        }
        public Database Database { get; }
        public Editor Editor { get; }
        public string Name { get; internal set; }
        public bool IsReadOnly { get { return false; } }
        public Autodesk.AutoCAD.DatabaseServices.TransactionManager TransactionManager { get { return Database.TransactionManager; } }
        public Hashtable UserData { get; } = new Hashtable();
        public Windows.Window Window { get; } = new Windows.Window();
        public GraphicsSystem.Manager GraphicsManager { get; } = new GraphicsSystem.Manager();
        public string CommandInProgress { get; set; } = "";
        public int LockCount { get { return locks; } }

        public DocumentLock LockDocument() { locks++; return new DocumentLock(this); }
        /// <summary>
        /// The mode and command names are ignored in this stub, which takes a plain counted lock;
        /// AutoCAD locks with the requested mode.
        /// </summary>
        public DocumentLock LockDocument(DocumentLockMode mode, string globalCommandName, string localCommandName, bool promptIfFails) { return LockDocument(); }
        internal void Unlock() { locks--; }

        /// <summary>Queues text to run as typed input once the current command has ended.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            // activate, wrapUpInactiveDoc and echoCommand are ignored in this stub; AutoCAD uses
            // them to pick which document runs the text and whether it is echoed.
            StandIn.Queue(command);
        }
    }

    public enum DocumentLockMode { NotLocked = 0, Write = 1, ProtectedAutoWrite = 2, Read = 4, ExclusiveWrite = 8, AutoWrite = 16 }

    public sealed partial class DocumentLock : IDisposable
    {
        Document doc;
        internal DocumentLock(Document doc) { this.doc = doc; }
        public void Dispose() { if (doc != null) { doc.Unlock(); doc = null; } }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    using System.Windows.Forms;
    using Full = Autodesk.AutoCAD.ApplicationServices.Application;

    public static partial class Application
    {
        public static DocumentCollection DocumentManager { get { return Full.DocumentManager; } }
        public static Windows.Window MainWindow { get { return Full.MainWindow; } }
        public static object GetSystemVariable(string name) { return Full.GetSystemVariable(name); }
        public static void SetSystemVariable(string name, object value) { Full.SetSystemVariable(name, value); }
        public static void ShowAlertDialog(string message) { Full.ShowAlertDialog(message); }
        public static event SystemVariableChangedEventHandler SystemVariableChanged
        {
            add { Full.SystemVariableChanged += value; }
            remove { Full.SystemVariableChanged -= value; }
        }
        public static DialogResult ShowModalDialog(Form formToShow) { return Full.ShowModalDialog(formToShow); }
        public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow, bool persist) { return Full.ShowModalDialog(owner, formToShow, persist); }
        public static DialogResult ShowModalDialog(IntPtr owner, Form formToShow, bool persist) { return Full.ShowModalDialog(owner, formToShow, persist); }
        public static void UpdateScreen() { }
    }
}
