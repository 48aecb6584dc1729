using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using FluorineFx;
using FluorineFx.AMF3;
using hs.framework.data;

/// <summary>The kinds of DataTypeDefine: what a described key holds, on the wire and in its property.</summary>
public static class FIELD_TYPE
{
    public const int FIELD_BYTE = 1;
    public const int FIELD_BOOLEAN = 2;
    public const int FIELD_INT = 3;
    public const int FIELD_ULONG = 5;
    public const int FIELD_STRING = 8;
    public const int FIELD_ARRAY = 9;
    public const int FIELD_CLASS = 10;
    public const int FIELD_ASOBJECT = 13;
}

/// <summary>Takes a described key's value as it is read, in place of storing it.</summary>
public delegate void PreFormatValue(object value);

/// <summary>
/// A keyed object sent as one AMF3 object: only the keys that structDefine describes go on the wire, and
/// each is read back as its described kind (AMF3 numbers come as int or double). Arrays of FIELD_CLASS
/// hold objects of their element class.
/// </summary>
public class NDataObject : DependencyObject
{
    public List<DataTypeDefine> structDefine = new List<DataTypeDefine>();

    public NDataObject(object objectSrc) { }

    /// <summary>The stored value, else def; dynamic, so the typed properties return it without a cast.</summary>
    public new dynamic GET(string key, object def = null)
    {
        return base.GET(key, def);
    }

    public void writeExternal(ByteArray bytes)
    {
        bytes.WriteObject(toObject());
    }

    /// <summary>Reads the body from its start, so the same body can be read twice.</summary>
    public void readExternal(ByteArray bytes)
    {
        bytes.Position = 0;
        readFrom(bytes.ReadObject());
    }

    ASObject toObject()
    {
        ASObject o = new ASObject();
        foreach (DataTypeDefine d in structDefine)
        {
            if (!has(d.key)) continue;
            object v = base.GET(d.key, null);
            if (v is IList && d.type == FIELD_TYPE.FIELD_ARRAY)
            {
                ArrayList list = new ArrayList();
                foreach (object e in (IList)v) list.Add(e is NDataObject ? ((NDataObject)e).toObject() : e);
                v = list;
            }
            o[d.key] = v;
        }
        return o;
    }

    void readFrom(object src)
    {
        ASObject o = src as ASObject;
        if (o == null) return;
        foreach (DataTypeDefine d in structDefine)
        {
            object v;
            if (!o.TryGetValue(d.key, out v)) continue;
            v = convert(d, v);
            if (d.preFunc != null) d.preFunc(v);
            else SET(d.key, v);
        }
    }

    static object convert(DataTypeDefine d, object v)
    {
        if (v == null) return null;
        switch (d.type)
        {
            case FIELD_TYPE.FIELD_BYTE: return Convert.ToByte(v);
            case FIELD_TYPE.FIELD_BOOLEAN: return Convert.ToBoolean(v);
            case FIELD_TYPE.FIELD_INT: return Convert.ToInt32(v);
            case FIELD_TYPE.FIELD_ULONG: return Convert.ToUInt64(v);
            case FIELD_TYPE.FIELD_STRING: return v.ToString();
            case FIELD_TYPE.FIELD_ARRAY:
                ArrayList list = new ArrayList();
                foreach (object e in (IList)v)
                {
                    if (d.stype != FIELD_TYPE.FIELD_CLASS) { list.Add(e); continue; }
                    ConstructorInfo c = d.nArrayElemmentClass.GetConstructors()[0];
                    NDataObject item = (NDataObject)c.Invoke(new object[c.GetParameters().Length]);
                    item.readFrom(e);
                    list.Add(item);
                }
                return list;
        }
        return v;
    }
}
