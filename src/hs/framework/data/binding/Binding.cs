using System.Collections;
using System.Reflection;
using hs.framework.utils;

namespace hs.framework.data.binding
{
    public enum BindingMode { ONE_WAY, ONE_TIME }

    /// <summary>
    /// Copies keys of a source object into setter properties of a target (map: source key → target
    /// property name), converted to the setter's type: once when bound, and for ONE_WAY again on
    /// each change of the key in a DependencyObject source, until unbind or the target is destroyed.
    /// </summary>
    public class Binding
    {
        private DependencyObject source;
        private object target;
        private Hashtable map;

        public static void bind(object source, object target, Hashtable map, BindingMode mode = BindingMode.ONE_WAY, params object[] args)
        {
            Binding b = new Binding { source = source as DependencyObject, target = target, map = map };
            foreach (DictionaryEntry e in map) b.push((string)e.Key, current(source, (string)e.Key));
            if (mode == BindingMode.ONE_WAY && b.source != null) b.source.bindings.Add(b);
        }

        public static void unbind(object source, object target)
        {
            DependencyObject d = source as DependencyObject;
            if (d != null) d.bindings.RemoveAll(b => b.target == target);
        }

        /// <summary>The source's property of that name if it has one, else its stored value.</summary>
        static object current(object source, string key)
        {
            PropertyInfo p = source.GetType().GetProperty(key);
            if (p != null && p.CanRead) return p.GetValue(source, null);
            DependencyObject d = source as DependencyObject;
            return d == null ? null : d.GET(key, null);
        }

        internal void push(string key, object value)
        {
            // A destroyed Unity object equals null: drop its bindings instead of writing into it.
            if (target.Equals(null)) { if (source != null) source.bindings.Remove(this); return; }
            string name = map[key] as string;
            PropertyInfo p = name == null ? null : target.GetType().GetProperty(name);
            object v;
            if (p != null && p.CanWrite && ObjectUtils.convert(value, p.PropertyType, out v)) p.SetValue(target, v, null);
        }
    }
}
