using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using hs.framework.data;

namespace hs.framework.utils
{
    /// <summary>Copies decoded JSON objects (Hashtables) into typed objects by property name.</summary>
    public class ObjectUtils
    {
        /// <summary>
        /// Maps the name of each public writable property of the object's type to itself (JSON key →
        /// property). Reads no value, since some getters throw while their key is unset.
        /// </summary>
        public static Hashtable getMapList(object obj)
        {
            Hashtable map = new Hashtable();
            foreach (PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.CanWrite && p.GetIndexParameters().Length == 0) map[p.Name] = p.Name;
            return map;
        }

        /// <summary>
        /// For each key → property of map that the source dictionary holds, sets the property to the
        /// value converted to its type (values that do not convert are skipped). With overwrite false,
        /// keys that a DependencyObject target already holds keep their value.
        /// </summary>
        public static void copyValues(object src, object dst, Hashtable map, bool overwrite = true)
        {
            IDictionary from = src as IDictionary;
            if (from == null || dst == null) return;
            DependencyObject d = dst as DependencyObject;
            foreach (DictionaryEntry e in map)
            {
                if (!from.Contains(e.Key) || (!overwrite && d != null && d.has((string)e.Key))) continue;
                PropertyInfo p = dst.GetType().GetProperty((string)e.Value);
                object v;
                if (p != null && p.CanWrite && convert(from[e.Key], p.PropertyType, out v)) p.SetValue(dst, v, null);
            }
        }

        /// <summary>Replaces, in place, each item of the list by a new instance of type filled from it; returns the list.</summary>
        public static ArrayList replaceArrayItems(ArrayList list, Type type, Hashtable map)
        {
            if (list == null) return null;
            for (int i = 0; i < list.Count; i++)
            {
                object o = Activator.CreateInstance(type);
                copyValues(list[i], o, map);
                list[i] = o;
            }
            return list;
        }

        /// <summary>Converts a JSON value (double, string, bool...) to type t; false when it cannot.</summary>
        internal static bool convert(object v, Type t, out object r)
        {
            r = v;
            if (v == null) return !t.IsValueType;
            if (t.IsInstanceOfType(v)) return true;
            if (!(v is IConvertible)) return false;
            try
            {
                if (t.IsEnum) r = Enum.ToObject(t, Convert.ToInt64(v, CultureInfo.InvariantCulture));
                else if (typeof(IConvertible).IsAssignableFrom(t)) r = Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
                else return false;
                return true;
            }
            catch (FormatException) { return false; }
            catch (InvalidCastException) { return false; }
            catch (OverflowException) { return false; }
        }
    }
}
