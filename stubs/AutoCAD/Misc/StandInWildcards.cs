// Stand-in only: lets the host's built-in commands match names with AutoCAD wildcards, the same rules
// the selection filters use.
namespace Autodesk.AutoCAD
{
    public static partial class StandIn
    {
        /// <summary>AutoCAD wildcard match (comma-separated patterns, *, ?, #, @, ~, [..]), ignoring case.</summary>
        public static bool WcMatch(string value, string pattern) { return EditorInput.Filters.WcMatch(value, pattern); }
    }
}
