// Stand-in for the AutoCAD prompt options and results (Autodesk.AutoCAD.EditorInput), written from the
// plug-ins' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { Error = -5001, Cancel = -5002, Keyword = -5005, None = 5000, Modeless = 5027, Other = 5028, OK = 5100, Normal = 5100 }

    public partial class Keyword
    {
        public Keyword(string globalName, string localName, string displayName) { GlobalName = globalName; LocalName = localName; DisplayName = displayName; }
        public string GlobalName { get; }
        public string LocalName { get; }
        public string DisplayName { get; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
    }

    public partial class KeywordCollection : IEnumerable<Keyword>
    {
        readonly List<Keyword> items = new List<Keyword>();
        public string Default { get; set; }
        public int Count { get { return items.Count; } }
        public Keyword this[int i] { get { return items[i]; } }
        public void Add(string globalName) { Add(globalName, globalName, globalName); }
        public void Add(string globalName, string localName) { Add(globalName, localName, localName); }
        public void Add(string globalName, string localName, string displayName) { items.Add(new Keyword(globalName, localName, displayName)); }
        public void Add(string globalName, string localName, string displayName, bool visible, bool enabled) { items.Add(new Keyword(globalName, localName, displayName) { Visible = visible, Enabled = enabled }); }
        public void Clear() { items.Clear(); }
        public string GetDisplayString(bool showNoDefault)
        {
            // The showNoDefault argument is ignored, and the Default keyword gets no mark in the
            // string, unlike AutoCAD.
            return items.Count == 0 ? "" : "[" + string.Join("/", items.Where(k => k.Visible).Select(k => k.DisplayName)) + "]";
        }
        public IEnumerator<Keyword> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>The keyword a typed line names: the whole name, or its capital letters, case-insensitively.</summary>
        internal Keyword Match(string input)
        {
            input = input.Trim();
            if (input.Length == 0) return null;
            foreach (var k in items) if (k.Enabled && (string.Equals(k.LocalName, input, StringComparison.OrdinalIgnoreCase) || string.Equals(k.GlobalName, input, StringComparison.OrdinalIgnoreCase))) return k;
            foreach (var k in items)
            {
                var caps = new string(k.LocalName.Where(char.IsUpper).ToArray());
                if (k.Enabled && caps.Length > 0 && string.Equals(caps, input, StringComparison.OrdinalIgnoreCase)) return k;
            }
            // Any leading part of the local name is accepted here, even one shorter than its
            // capital letters. AutoCAD needs at least the capitalized abbreviation.
            foreach (var k in items) if (k.Enabled && k.LocalName.StartsWith(input, StringComparison.OrdinalIgnoreCase)) return k;
            return null;
        }
    }

    public abstract partial class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AppendKeywordsToMessage { get; set; } = true;
        public bool IsReadOnly { get { return false; } }
        public void SetMessageAndKeywords(string messageAndKeywords, string globalKeywords)
        {
            int b = messageAndKeywords.IndexOf('[');
            Message = b >= 0 ? messageAndKeywords.Substring(0, b).TrimEnd() : messageAndKeywords;
            Keywords.Clear();
            foreach (var k in globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Keywords.Add(k);
        }
        internal string FullMessage()
        {
            return AppendKeywordsToMessage && Keywords.Count > 0 ? Message + " " + Keywords.GetDisplayString(true) : Message;
        }
    }

    public partial class PromptEditorOptions : PromptOptions { protected PromptEditorOptions(string message) : base(message) { } }

    public partial class PromptStringOptions : PromptEditorOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public bool AllowSpaces { get; set; }
        public string DefaultValue { get; set; } = "";
        public bool UseDefaultValue { get; set; }
    }

    public partial class PromptKeywordOptions : PromptEditorOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }
        public PromptKeywordOptions(string messageAndKeywords, string globalKeywords) : base("") { SetMessageAndKeywords(messageAndKeywords, globalKeywords); }
        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
    }

    public partial class PromptNumericalOptions : PromptEditorOptions
    {
        protected PromptNumericalOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
        public bool AllowZero { get; set; } = true;
        public bool AllowNegative { get; set; } = true;
        public bool AllowArbitraryInput { get; set; }
        public bool UseDefaultValue { get; set; }
    }

    public partial class PromptDoubleOptions : PromptNumericalOptions
    {
        public PromptDoubleOptions(string message) : base(message) { }
        double def;
        public double DefaultValue { get { return def; } set { def = value; UseDefaultValue = true; } }
    }

    public partial class PromptIntegerOptions : PromptNumericalOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
        int def;
        public int DefaultValue { get { return def; } set { def = value; UseDefaultValue = true; } }
        public int LowerLimit { get; set; } = int.MinValue;
        public int UpperLimit { get; set; } = int.MaxValue;
    }

    public partial class PromptDistanceOptions : PromptNumericalOptions
    {
        public PromptDistanceOptions(string message) : base(message) { }
        double def;
        public double DefaultValue { get { return def; } set { def = value; UseDefaultValue = true; } }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public bool UseDashedLine { get; set; }
    }

    public partial class PromptAngleOptions : PromptEditorOptions
    {
        public PromptAngleOptions(string message) : base(message) { }
        double def;
        public double DefaultValue { get { return def; } set { def = value; UseDefaultValue = true; } }
        public bool UseDefaultValue { get; set; }
        public bool AllowNone { get; set; }
        public bool AllowZero { get; set; } = true;
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public bool UseDashedLine { get; set; }
    }

    public partial class PromptCornerOptions : PromptEditorOptions
    {
        public PromptCornerOptions(string message, Point3d basePoint) : base(message) { BasePoint = basePoint; }
        protected PromptCornerOptions(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public bool UseDashedLine { get; set; }
        public bool AllowNone { get; set; }
        public bool AllowArbitraryInput { get; set; }
    }

    public partial class PromptPointOptions : PromptCornerOptions
    {
        public PromptPointOptions(string message) : base(message) { }
        public PromptPointOptions(string messageAndKeywords, string globalKeywords) : base("") { SetMessageAndKeywords(messageAndKeywords, globalKeywords); }
    }

    public partial class PromptEntityOptions : PromptEditorOptions
    {
        internal readonly List<KeyValuePair<Type, bool>> allowed = new List<KeyValuePair<Type, bool>>();
        internal string rejectMessage = "";
        public PromptEntityOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
        public bool AllowObjectOnLockedLayer { get; set; }
        public void SetRejectMessage(string message) { rejectMessage = message; }
        /// <summary>
        /// Nothing checks that SetRejectMessage was called first. AutoCAD throws if the reject
        /// message is not set before a class is added.
        /// </summary>
        public void AddAllowedClass(Type type, bool exactMatch) { allowed.Add(new KeyValuePair<Type, bool>(type, exactMatch)); }
        internal bool Allows(Type t) { return allowed.Count == 0 || allowed.Any(p => p.Value ? p.Key == t : p.Key.IsAssignableFrom(t)); }
    }

    public partial class PromptNestedEntityOptions : PromptEditorOptions
    {
        public PromptNestedEntityOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
        public Point3d NonInteractivePickPoint { get; set; }
        public bool UseNonInteractivePickPoint { get; set; }
    }

    public partial class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; } = "Select objects";
        public string MessageForRemoval { get; set; } = "Remove objects";
        public bool AllowDuplicates { get; set; }
        public bool SingleOnly { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public event SelectionTextInputEventHandler KeywordInput;
        internal bool RaiseKeyword(string k)
        {
            if (KeywordInput == null) return false;
            KeywordInput(this, new SelectionTextInputEventArgs(k));
            return true;
        }
    }

    public delegate void SelectionTextInputEventHandler(object sender, SelectionTextInputEventArgs e);
    public partial class SelectionTextInputEventArgs : EventArgs
    {
        public SelectionTextInputEventArgs(string input) { Input = input; }
        public string Input { get; }
    }

    public partial class PromptResult
    {
        internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
        public override string ToString() { return "(" + Status + "," + StringResult + ")"; }
    }
    public partial class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus s, string text, Point3d value) : base(s, text) { Value = value; }
        public Point3d Value { get; }
    }
    public partial class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus s, string text, double value) : base(s, text) { Value = value; }
        public double Value { get; }
    }
    public partial class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus s, string text, int value) : base(s, text) { Value = value; }
        public int Value { get; }
    }
    public partial class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus s, string text, ObjectId id, Point3d pick) : base(s, text) { ObjectId = id; PickedPoint = pick; }
        public ObjectId ObjectId { get; }
        public Point3d PickedPoint { get; }
    }
    public partial class PromptNestedEntityResult : PromptEntityResult
    {
        readonly Matrix3d transform;
        internal PromptNestedEntityResult(PromptStatus s, string text, ObjectId id, Point3d pick, ObjectId[] containers, Matrix3d transform) : base(s, text, id, pick)
        { this.transform = transform; }
        public Matrix3d Transform { get { return transform; } }
    }
    public partial class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus s, SelectionSet value) { Status = s; Value = value; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public enum SelectionMethod { NonGraphical = 0, PickPoint = 1, Window = 2, Crossing = 3, Fence = 4, Unavailable = 5, SubEntity = 6 }

    public partial class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; }
        /// <summary>
        /// This is always NonGraphical here, whereas AutoCAD reports how each object was selected.
        /// </summary>
        public SelectionMethod SelectionMethod { get { return SelectionMethod.NonGraphical; } }
    }

    public partial class SelectionSet : MarshalByRefObject, ICollection, IEnumerable<SelectedObject>
    {
        readonly List<ObjectId> ids;
        internal SelectionSet(IEnumerable<ObjectId> ids) { this.ids = ids.ToList(); }
        public int Count { get { return ids.Count; } }
        public SelectedObject this[int index] { get { return new SelectedObject(ids[index]); } }
        public ObjectId[] GetObjectIds() { return ids.ToArray(); }
        public IEnumerator<SelectedObject> GetEnumerator() { return ids.Select(i => new SelectedObject(i)).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public void CopyTo(Array array, int index) { ids.Select(i => new SelectedObject(i)).ToArray().CopyTo(array, index); }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
    }

    public partial class SelectionFilter
    {
        public SelectionFilter(TypedValue[] value) { Values = value ?? new TypedValue[0]; }
        internal TypedValue[] Values { get; }
    }
}
