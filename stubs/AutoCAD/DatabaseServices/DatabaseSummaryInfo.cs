// Stand-in for the AutoCAD API, written from the plug-ins' calls: the drawing properties
// (DWGPROPS) with their custom properties, and the database's insertion base point (INSBASE).
// The DXF reader and writer (Dxf.cs) read and write both.
using System.Collections;
using System.Collections.Specialized;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class DatabaseSummaryInfo
    {
        internal OrderedDictionary custom = new OrderedDictionary();
        public string Title { get; internal set; } = "";
        public string Subject { get; internal set; } = "";
        public string Author { get; internal set; } = "";
        public string Comments { get; internal set; } = "";
        /// <summary>The custom properties, name to value.</summary>
        public IDictionaryEnumerator CustomProperties { get { return custom.GetEnumerator(); } }
    }

    public partial class DatabaseSummaryInfoBuilder
    {
        readonly OrderedDictionary custom = new OrderedDictionary();
        public DatabaseSummaryInfoBuilder() { }
        public DatabaseSummaryInfoBuilder(DatabaseSummaryInfo info)
        {
            Title = info.Title; Subject = info.Subject; Author = info.Author; Comments = info.Comments;
            foreach (DictionaryEntry e in info.custom) custom[e.Key] = e.Value;
        }
        public string Title { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Author { get; set; } = "";
        public string Comments { get; set; } = "";
        public IDictionary CustomProperties { get { return custom; } }
        public DatabaseSummaryInfo ToDatabaseSummaryInfo()
        {
            var info = new DatabaseSummaryInfo { Title = Title, Subject = Subject, Author = Author, Comments = Comments };
            foreach (DictionaryEntry e in custom) info.custom[e.Key] = e.Value;
            return info;
        }
    }

    public partial class Database
    {
        DatabaseSummaryInfo summaryInfo = new DatabaseSummaryInfo();
        public DatabaseSummaryInfo SummaryInfo { get { return summaryInfo; } set { summaryInfo = value ?? new DatabaseSummaryInfo(); } }
        public Point3d Insbase { get; set; } = new Point3d(0, 0, 0);
    }
}
