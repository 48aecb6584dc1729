// Stand-in for the Prime31-style MiniJSON plug-in: JSON text <-> Hashtable/ArrayList/double/string/bool/null.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class MiniJSON
{
    /// <summary>Objects become Hashtables, arrays ArrayLists, every number a double; null when the text is no JSON.</summary>
    public static object jsonDecode(string json)
    {
        if (string.IsNullOrEmpty(json)) return null;
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }))
                return Read(doc.RootElement);
        }
        catch (JsonException) { return null; }
    }

    static object Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable h = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Read(p.Value);
                return h;
            case JsonValueKind.Array:
                ArrayList a = new ArrayList();
                foreach (JsonElement x in e.EnumerateArray()) a.Add(Read(x));
                return a;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }

    /// <summary>Dictionaries become objects, other collections arrays; unknown types are written as their ToString().</summary>
    public static string jsonEncode(object json)
    {
        StringBuilder sb = new StringBuilder();
        Write(sb, json);
        return sb.ToString();
    }

    static void Write(StringBuilder sb, object v)
    {
        if (v == null) sb.Append("null");
        else if (v is string || v is char || v is Enum) Quote(sb, v.ToString());
        else if (v is bool) sb.Append((bool)v ? "true" : "false");
        else if (v is double || v is float) sb.Append(Convert.ToDouble(v).ToString("R", CultureInfo.InvariantCulture));
        else if (v is IConvertible && v.GetType().IsPrimitive || v is decimal) sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
        else if (v is IDictionary)
        {
            sb.Append('{');
            bool first = true;
            foreach (DictionaryEntry d in (IDictionary)v)
            {
                if (!first) sb.Append(',');
                first = false;
                Quote(sb, d.Key.ToString());
                sb.Append(':');
                Write(sb, d.Value);
            }
            sb.Append('}');
        }
        else if (v is IEnumerable)
        {
            sb.Append('[');
            bool first = true;
            foreach (object x in (IEnumerable)v)
            {
                if (!first) sb.Append(',');
                first = false;
                Write(sb, x);
            }
            sb.Append(']');
        }
        else Quote(sb, v.ToString());
    }

    static void Quote(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                case '\b': sb.Append("\\b"); break;
                case '\f': sb.Append("\\f"); break;
                default:
                    if (c < ' ' || c > '~') sb.Append("\\u").Append(((int)c).ToString("x4"));
                    else sb.Append(c);
                    break;
            }
        }
        sb.Append('"');
    }
}

public static class MiniJsonExtensions
{
    public static string toJson(this Hashtable obj) { return MiniJSON.jsonEncode(obj); }
    public static object jsonDecode(this string json) { return MiniJSON.jsonDecode(json); }
    public static Hashtable hashtableFromJson(this string json) { return MiniJSON.jsonDecode(json) as Hashtable; }
}
