// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// DoubleCollection: a growable list of numbers (e.g. polyline bulges). Contains, IndexOf and Remove
// match exactly and Remove takes the first match.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    public partial class DoubleCollection : IList, IEnumerable<double>
    {
        readonly List<double> items = new List<double>();

        public DoubleCollection() { }

        public DoubleCollection(double[] values) { items.AddRange(values); }

        public int Count => items.Count;

        public double this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        /// <summary>Returns the new item's index.</summary>
        public int Add(double value)
        {
            items.Add(value);
            return items.Count - 1;
        }

        public void Insert(int index, double value) => items.Insert(index, value);

        public int IndexOf(double value)
        {
            for (int i = 0; i < items.Count; i++)
                if (items[i] == value) return i;
            return -1;
        }

        public bool Contains(double value) => IndexOf(value) >= 0;

        public void Remove(double value)
        {
            int i = IndexOf(value);
            if (i >= 0) items.RemoveAt(i);
        }

        public void RemoveAt(int index) => items.RemoveAt(index);
        public void Clear() => items.Clear();
        public void CopyTo(double[] array, int index) => items.CopyTo(array, index);

        public IEnumerator<double> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        object IList.this[int index] { get => items[index]; set => items[index] = Convert.ToDouble(value); }
        int IList.Add(object value) => Add(Convert.ToDouble(value));
        bool IList.Contains(object value) => value is double p && Contains(p);
        int IList.IndexOf(object value) => value is double p ? IndexOf(p) : -1;
        void IList.Insert(int index, object value) => Insert(index, Convert.ToDouble(value));
        void IList.Remove(object value) { if (value is double p) Remove(p); }
        bool IList.IsFixedSize => false;
        bool IList.IsReadOnly => false;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => ((ICollection)items).SyncRoot;
    }
}
