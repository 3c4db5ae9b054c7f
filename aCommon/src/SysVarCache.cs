/*
 * Remembers the original values of system variables it changes, so they can be written back later
 * or on disposal. Set, reached through the indexer or SetAll, records a variable's prior value
 * only the first time it actually changes it. Save records current values without changing them. A
 * SystemVariableChanged handler drops the record of any variable changed elsewhere, so Restore
 * won't overwrite that newer value. The changing flag and temporary unsubscribing keep the class's
 * own writes from triggering the handler.
 */
using System;
using System.Collections.Generic;

using Autodesk.AutoCAD.ApplicationServices.Core;

namespace aCommon
{
    public sealed class SysVarCache : IEnumerable<KeyValuePair<string, object>>, IDisposable
    {
        /// <summary>
        /// Keys ignore case, so "osmode" and "OSMODE" share one saved original.
        /// </summary>
        private Dictionary<string, object> items = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// True only while Set or Restore(name) is writing a variable, so the handler ignores the
        /// event that write raises.
        /// </summary>
        private bool changing = false;
        private bool disposed = false;

        public SysVarCache()
        {
            Application.SystemVariableChanged += OnSystemVariableChanged;
        }

        /// <summary>
        /// When a tracked variable is changed by someone else, its saved original is discarded so
        /// that restoring won't undo that change.
        /// </summary>
        private void OnSystemVariableChanged(object sender, Autodesk.AutoCAD.ApplicationServices.SystemVariableChangedEventArgs e)
        {
            if (!changing && e.Changed)
                if (items.ContainsKey(e.Name))
                    items.Remove(e.Name);
        }

        public void Restore()
        {
            Restore(true);
        }

        public void Restore(bool clear)
        {
            // Detaching the handler keeps it from removing entries while the foreach enumerates
            // items, which the dictionary does not allow.
            Application.SystemVariableChanged -= OnSystemVariableChanged;
            try
            {
                foreach (KeyValuePair<string, object> kvp in items)
                {
                    object curval = Application.GetSystemVariable(kvp.Key);
                    if (!object.Equals(curval, kvp.Value))
                        Application.SetSystemVariable(kvp.Key, kvp.Value);
                }
            }
            finally
            {
                Application.SystemVariableChanged += OnSystemVariableChanged;
            }
            // With clear false, the originals stay recorded, so a later Restore can write them
            // back again.
            if (clear)
                items.Clear();
        }

        public bool Restore(string name)
        {
            object val = null;
            // A stored null is never written back, but its entry is still removed below.
            if (items.TryGetValue(name, out val) && val != null)
            {
                object curval = Application.GetSystemVariable(name);
                if (!object.Equals(curval, val))
                {
                    changing = true;
                    try
                    {
                        Application.SetSystemVariable(name, val);
                    }
                    finally
                    {
                        changing = false;
                    }
                }
            }
            // True if the name had a saved entry, whether or not a write was needed.
            return items.Remove(name);
        }

        public void Clear()
        {
            items.Clear();
        }

        #region Collection
        public int Count
        {
            get { return items.Count; }
        }
        #endregion
        #region Set

        /// <summary>
        /// Example: OSMODE is 35; setting it to 0 records 35, and a second Set to 4 keeps 35, so
        /// Restore writes back 35. Setting a variable to its current value records nothing.
        /// </summary>
        private void Set(string name, object newval)
        {
            if (newval == null)
                throw new ArgumentNullException("newval");
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            object curval = Application.GetSystemVariable(name);
            if (!object.Equals(curval, newval))
            {
                changing = true;
                try
                {
                    Application.SetSystemVariable(name, newval);
                    // Recorded only after the write succeeds; if SetSystemVariable throws, no
                    // entry is added.
                    if (!items.ContainsKey(name))
                        items.Add(name, curval);
                }
                finally
                {
                    changing = false;
                }
            }
        }

        public void SetAll(object value, params string[] names)
        {
            if (names == null)
                throw new ArgumentNullException("names");
            // If Set throws partway, the names already processed stay changed and recorded, and
            // the finally block still reattaches the handler.
            Application.SystemVariableChanged -= OnSystemVariableChanged;
            try
            {
                foreach (string name in names)
                {
                    Set(name, value);
                }
            }
            finally
            {
                Application.SystemVariableChanged += OnSystemVariableChanged;
            }
        }

        /// <summary>
        /// Adds only names not yet tracked, so an earlier original is never replaced; a null array
        /// does nothing.
        /// </summary>
        public void Save(params string[] names)
        {
            if (names != null)
                foreach (string name in names)
                {
                    if (!items.ContainsKey(name))
                        items.Add(name, Application.GetSystemVariable(name));
                }
        }

        public object this[string name]
        {
            get
            {
                // A tracked name returns its saved original, not the live value.
                if (items.ContainsKey(name))
                    return items[name];
                return Application.GetSystemVariable(name);
            }
            set { Set(name, value); }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                Restore();
                // Restore reattaches the handler in its finally block, so it has to be detached
                // again here, afterwards.
                Autodesk.AutoCAD.ApplicationServices.Core.Application.SystemVariableChanged -= OnSystemVariableChanged;
                GC.SuppressFinalize(this);
            }
            disposed = true;
        }

        ~SysVarCache()
        {
            if (!disposed)
            {
                // From the finalizer only the flag is set; no variables are restored.
                Dispose(false);
            }
        }

        #endregion
        #region IEnumerable<KeyValuePair<string,object>>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return items.GetEnumerator();
        }
        #endregion
        #region IDictionary<string,object>

        public bool Contains(string key)
        {
            return items.ContainsKey(key);
        }

        public ICollection<string> Keys
        {
            get { return items.Keys; }
        }

        public bool Remove(string key)
        {
            return items.Remove(key);
        }

        public ICollection<object> Values
        {
            get { return items.Values; }
        }

        #endregion
        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion
    }
}
