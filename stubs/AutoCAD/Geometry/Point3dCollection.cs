// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Point3dCollection: a growable list of points. Contains, IndexOf and Remove match with ==
// (the global EqualPoint tolerance) and Remove takes the first match.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    public partial class Point3dCollection : IList, IEnumerable<Point3d>
    {
        readonly List<Point3d> items = new List<Point3d>();

        public Point3dCollection() { }

        public Point3dCollection(Point3d[] values) { items.AddRange(values); }

        public int Count => items.Count;

        public Point3d this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        /// <summary>Returns the new item's index.</summary>
        public int Add(Point3d value)
        {
            items.Add(value);
            return items.Count - 1;
        }

        public void Insert(int index, Point3d value) => items.Insert(index, value);

        public int IndexOf(Point3d value)
        {
            for (int i = 0; i < items.Count; i++)
                if (items[i] == value) return i;
            return -1;
        }

        public bool Contains(Point3d value) => IndexOf(value) >= 0;

        public void Remove(Point3d value)
        {
            int i = IndexOf(value);
            if (i >= 0) items.RemoveAt(i);
        }

        public void RemoveAt(int index) => items.RemoveAt(index);
        public void Clear() => items.Clear();
        public void CopyTo(Point3d[] array, int index) => items.CopyTo(array, index);

        public IEnumerator<Point3d> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        object IList.this[int index] { get => items[index]; set => items[index] = (Point3d)value; }
        int IList.Add(object value) => Add((Point3d)value);
        bool IList.Contains(object value) => value is Point3d p && Contains(p);
        int IList.IndexOf(object value) => value is Point3d p ? IndexOf(p) : -1;
        void IList.Insert(int index, object value) => Insert(index, (Point3d)value);
        void IList.Remove(object value) { if (value is Point3d p) Remove(p); }
        bool IList.IsFixedSize => false;
        bool IList.IsReadOnly => false;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => ((ICollection)items).SyncRoot;
    }
}
