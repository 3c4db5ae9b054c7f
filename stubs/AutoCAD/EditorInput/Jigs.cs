// Stand-in for the AutoCAD jigs and point monitor (Autodesk.AutoCAD.EditorInput), written from the
// plug-ins' calls. Editor.Drag takes the next input line as the sampled input, calls Sampler and then
// Update (or WorldDraw), and returns what the sample gave.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum SamplerStatus { OK = 0, NoChange = 1, Cancel = 2 }
    public enum CursorType { NotSpecified = -1, Crosshair = 0, RectangularCursor = 1, RubberBand = 2, NoRubberBand = 3, TargetBox = 4, EntitySelect = 5 }

    [Flags]
    public enum UserInputControls
    {
        GovernedByUCSDetect = 1, Accept3dCoordinates = 2, NullResponseAccepted = 8, NoNegativeResponseAccepted = 16, NoZeroResponseAccepted = 32,
        NoDwgLimitsChecking = 4, AcceptOtherInputString = 128, GovernedByOrthoMode = 256, NoZDirectionOrtho = 512, AcceptMouseUpAsPoint = 1024,
        AnyBlankTerminatesInput = 2048, InitialBlankTerminatesInput = 4096, UseBasePointElevation = 8192, DoNotEchoCancelForCtrlC = 16384
    }

    public abstract partial class Jig
    {
        protected internal abstract SamplerStatus Sampler(JigPrompts prompts);
        internal SamplerStatus Sample(JigPrompts prompts) { return Sampler(prompts); }
        internal abstract void Apply();
    }

    public abstract partial class EntityJig : Jig
    {
        protected EntityJig(Entity entity) { Entity = entity; }
        public Entity Entity { get; }
        protected Entity GetEntity() { return Entity; }
        protected abstract bool Update();
        internal override void Apply() { Update(); }
    }

    public abstract partial class DrawJig : Jig
    {
        protected abstract bool WorldDraw(WorldDraw draw);
        internal override void Apply() { WorldDraw(new WorldDraw()); }
    }

    public partial class JigPromptOptions
    {
        public JigPromptOptions() { }
        public JigPromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AppendKeywordsToMessage { get; set; } = true;
        public UserInputControls UserInputControls { get; set; }
        public CursorType Cursor { get; set; }
        public void SetMessageAndKeywords(string messageAndKeywords, string globalKeywords)
        {
            int b = messageAndKeywords.IndexOf('[');
            // The bracketed keyword list is dropped and each global keyword becomes its own local
            // and display name. AutoCAD takes the local names from that bracketed list.
            Message = b >= 0 ? messageAndKeywords.Substring(0, b).TrimEnd() : messageAndKeywords;
            Keywords.Clear();
            foreach (var k in globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Keywords.Add(k);
        }
        internal string FullMessage() { return AppendKeywordsToMessage && Keywords.Count > 0 ? Message + " " + Keywords.GetDisplayString(true) : Message; }
        internal bool Accepts(UserInputControls c) { return (UserInputControls & c) == c; }
    }
    public partial class JigPromptGeometryOptions : JigPromptOptions
    {
        public JigPromptGeometryOptions() { }
        public JigPromptGeometryOptions(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }
    public partial class JigPromptPointOptions : JigPromptGeometryOptions
    {
        public JigPromptPointOptions() { }
        public JigPromptPointOptions(string message) : base(message) { }
        public JigPromptPointOptions(string messageAndKeywords, string globalKeywords) { SetMessageAndKeywords(messageAndKeywords, globalKeywords); }
    }
    public partial class JigPromptAngleOptions : JigPromptGeometryOptions
    {
        public JigPromptAngleOptions() { }
        public JigPromptAngleOptions(string message) : base(message) { }
        public double DefaultValue { get; set; }
    }

    public partial class JigPrompts
    {
        internal PromptResult Last;
        string Read(JigPromptOptions o) { StandIn.Write("\n" + o.FullMessage() + " "); return StandIn.ReadLine(); }

        public PromptPointResult AcquirePoint(JigPromptPointOptions o)
        {
            var s = Read(o);
            PromptPointResult r;
            Point3d p;
            if (s == null) r = new PromptPointResult(PromptStatus.Cancel, "", new Point3d(0, 0, 0));
            else if (s.Trim().Length == 0) r = new PromptPointResult(PromptStatus.None, "", new Point3d(0, 0, 0));
            else if (Editor.TryPoint(s, out p)) { StandIn.SetVar("LASTPOINT", p); r = new PromptPointResult(PromptStatus.OK, "", p); }
            else
            {
                var k = o.Keywords.Match(s);
                r = k != null ? new PromptPointResult(PromptStatus.Keyword, k.GlobalName, new Point3d(0, 0, 0))
                    : o.Accepts(UserInputControls.AcceptOtherInputString) ? new PromptPointResult(PromptStatus.Other, s, new Point3d(0, 0, 0))
                    : new PromptPointResult(PromptStatus.Error, s, new Point3d(0, 0, 0));
            }
            Last = r;
            return r;
        }
        public PromptPointResult AcquirePoint(string message) { return AcquirePoint(new JigPromptPointOptions(message)); }

        public PromptDoubleResult AcquireAngle(JigPromptAngleOptions o)
        {
            var s = Read(o);
            PromptDoubleResult r;
            double d; Point3d p;
            // A typed number is always read as degrees counterclockwise from the X axis and turned
            // into radians. AutoCAD reads it in the current angle units and angle base.
            if (s == null) r = new PromptDoubleResult(PromptStatus.Cancel, "", 0);
            else if (s.Trim().Length == 0) r = new PromptDoubleResult(PromptStatus.None, "", o.DefaultValue);
            else if (double.TryParse(s.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
                r = new PromptDoubleResult(PromptStatus.OK, "", d * Math.PI / 180.0);
            else if (Editor.TryPoint(s, out p))
                r = new PromptDoubleResult(PromptStatus.OK, "", Math.Atan2(p.Y - o.BasePoint.Y, p.X - o.BasePoint.X));
            else
            {
                var k = o.Keywords.Match(s);
                r = k != null ? new PromptDoubleResult(PromptStatus.Keyword, k.GlobalName, 0) : new PromptDoubleResult(PromptStatus.Error, s, 0);
            }
            Last = r;
            return r;
        }
    }

    [Flags]
    public enum ObjectSnapMasks { End = 1, Middle = 2, Center = 4, Node = 8, Quadrant = 16, Intersection = 32, Insertion = 64, Perpendicular = 128, Tangent = 256, Near = 512, Quick = 1024, Apparent = 2048, Extension = 4096, Parallel = 8192 }

    public partial class InputPointContext
    {
        readonly ObjectId[] picked;
        internal InputPointContext(Point3d point, IEnumerable<ObjectId> picked)
        {
            // ComputedPoint is always the raw point here. In AutoCAD it carries object snap, ortho
            // and similar adjustments.
            RawPoint = ComputedPoint = point;
            this.picked = picked.ToArray();
        }
        public Point3d RawPoint { get; }
        public Point3d ComputedPoint { get; }
        public ObjectSnapMasks ObjectSnapMask { get; internal set; }
        public ViewportDraw DrawContext { get; } = new ViewportDraw();
        public FullSubentityPath[] GetPickedEntities()
        {
            return picked.Select(id => new FullSubentityPath(new[] { id }, new SubentityId(SubentityType.Null, IntPtr.Zero))).ToArray();
        }
    }

    public partial class PointMonitorEventArgs : EventArgs
    {
        readonly List<string> tips = new List<string>();
        internal PointMonitorEventArgs(InputPointContext context) { Context = context; }
        public InputPointContext Context { get; }
        public void AppendToolTipText(string value) { tips.Add(value); }
        internal string ToolTipText { get { return string.Join("", tips); } }
    }
}
