using System.Collections;
using System.Collections.Generic;
using hs.framework.utils;

namespace hs.framework.data
{
    /// <summary>
    /// Keyed values behind typed properties: each property reads GET(its key, its default) and writes
    /// SET(its key, value). A SET that changes a value is pushed through the ONE_WAY bindings on it.
    /// </summary>
    public class DependencyObject
    {
        private Hashtable values = new Hashtable();
        internal List<binding.Binding> bindings = new List<binding.Binding>();

        /// <summary>The stored value (null included), or def when the key was never set.</summary>
        public object GET(string key, object def)
        {
            return values.ContainsKey(key) ? values[key] : def;
        }

        public void SET(string key, object value)
        {
            if (values.ContainsKey(key) && Equals(values[key], value)) return;
            values[key] = value;
            foreach (binding.Binding b in bindings.ToArray()) b.push(key, value);
        }

        internal bool has(string key) { return values.ContainsKey(key); }

        /// <summary>
        /// Sets each public property named by a key of a decoded JSON object, converted to the
        /// property's own type (JSON numbers are doubles; the getters unbox exactly).
        /// </summary>
        public void fromObject(object src)
        {
            ObjectUtils.copyValues(src, this, ObjectUtils.getMapList(this));
        }
    }
}
