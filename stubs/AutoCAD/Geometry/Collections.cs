// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Point2dCollection, Point3dCollection and DoubleCollection: growable lists of points and of numbers
// (e.g. polyline bulges), one list class (StandInCollection) serving all three. Contains, IndexOf and
// Remove match points with == (the global EqualPoint tolerance) and numbers exactly, and Remove takes
// the first match.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    /// <summary>The list behind Point2dCollection, Point3dCollection and DoubleCollection.</summary>
    public abstract partial class StandInCollection<T> : IList, IEnumerable<T>
    {
        readonly List<T> items = new List<T>();

        internal StandInCollection() { }

        internal StandInCollection(T[] values) { items.AddRange(values); }

        /// <summary>Whether the item matches the value Contains, IndexOf or Remove looks for.</summary>
        internal abstract bool Matches(T item, T value);

        /// <summary>The item for a value given to the IList members.</summary>
        internal virtual T FromObject(object value) => (T)value;

        public int Count => items.Count;

        public T this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        /// <summary>Returns the new item's index.</summary>
        public int Add(T value)
        {
            items.Add(value);
            return items.Count - 1;
        }

        public void Insert(int index, T value) => items.Insert(index, value);

        public int IndexOf(T value)
        {
            for (int i = 0; i < items.Count; i++)
                if (Matches(items[i], value)) return i;
            return -1;
        }

        public bool Contains(T value) => IndexOf(value) >= 0;

        public void Remove(T value)
        {
            int i = IndexOf(value);
            if (i >= 0) items.RemoveAt(i);
        }

        public void RemoveAt(int index) => items.RemoveAt(index);
        public void Clear() => items.Clear();
        public void CopyTo(T[] array, int index) => items.CopyTo(array, index);

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        object IList.this[int index] { get => items[index]; set => items[index] = FromObject(value); }
        int IList.Add(object value) => Add(FromObject(value));
        bool IList.Contains(object value) => value is T p && Contains(p);
        int IList.IndexOf(object value) => value is T p ? IndexOf(p) : -1;
        void IList.Insert(int index, object value) => Insert(index, FromObject(value));
        void IList.Remove(object value) { if (value is T p) Remove(p); }
        bool IList.IsFixedSize => false;
        bool IList.IsReadOnly => false;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => ((ICollection)items).SyncRoot;
    }

    public partial class Point2dCollection : StandInCollection<Point2d>
    {
        public Point2dCollection() { }

        public Point2dCollection(Point2d[] values) : base(values) { }

        internal override bool Matches(Point2d item, Point2d value) => item == value;
    }

    public partial class Point3dCollection : StandInCollection<Point3d>
    {
        public Point3dCollection() { }

        public Point3dCollection(Point3d[] values) : base(values) { }

        internal override bool Matches(Point3d item, Point3d value) => item == value;
    }

    public partial class DoubleCollection : StandInCollection<double>
    {
        public DoubleCollection() { }

        public DoubleCollection(double[] values) : base(values) { }

        internal override bool Matches(double item, double value) => item == value;

        internal override double FromObject(object value) => Convert.ToDouble(value);
    }
}
