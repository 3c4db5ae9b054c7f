// Stand-in for the AutoCAD .NET API: members that blockTools (002) calls, written from its calls.
// Annotation scales: each database has the context collection ACDB_ANNOTATIONSCALES whose current
// context is the scale CANNOSCALE names; ObjectContexts.AddContext records a context on an object.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum AnnotativeStates { False = 0, True = 1, NotApplicable = 2 }

    public abstract partial class DBObject
    {
        internal AnnotativeStates annotative;
        internal List<ObjectContext> contexts = new List<ObjectContext>();
        public AnnotativeStates Annotative { get { return annotative; } set { AssertWriteEnabled(); annotative = value; } }
    }

    public abstract partial class ObjectContext : RXObject
    {
        public string Name { get; internal set; }
    }

    public partial class AnnotationScale : ObjectContext { }

    public partial class ObjectContextCollection : RXObject
    {
        internal ObjectContextCollection(string name) { Name = name; }
        public string Name { get; }
        public ObjectContext CurrentContext
        {
            get { return new AnnotationScale { Name = Convert.ToString(StandIn.GetVar("CANNOSCALE")) }; }
        }
    }

    public partial class ObjectContextManager : RXObject
    {
        /// <summary>The named collection; null for a name the database does not have.</summary>
        public ObjectContextCollection GetContextCollection(string collectionName)
        {
            return collectionName == "ACDB_ANNOTATIONSCALES" ? new ObjectContextCollection(collectionName) : null;
        }
    }

    public partial class Database
    {
        public ObjectContextManager ObjectContextManager { get { return new ObjectContextManager(); } }
    }

    public partial class Layout
    {
        /// <summary>The layout's tab name: its key in the layout dictionary.</summary>
        public string LayoutName { get { return ((DBDictionary)ownerId.Target).NameAt(ObjectId); } }
    }

    public partial class AttributeReference
    {
        /// <summary>Refits a multiline attribute's text after a move; the stand-in's attributes are single-line.</summary>
        public void UpdateMTextAttribute() { AssertWriteEnabled(); }
    }
}

namespace Autodesk.AutoCAD.Internal
{
    public static partial class ObjectContexts
    {
        public static void AddContext(DatabaseServices.DBObject obj, DatabaseServices.ObjectContext context)
        {
            if (context == null) throw new Runtime.Exception(Runtime.ErrorStatus.NullObjectId, "eNullObjectPointer");
            obj.AssertWriteEnabled();
            if (!obj.contexts.Exists(c => c.Name == context.Name)) obj.contexts.Add(context);
        }
    }
}
