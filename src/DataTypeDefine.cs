/*
 * Describes one field by its type code, key, subtype, element class for array fields and an
 * optional PreFormatValue hook, all fixed at construction.
 */
using System;

public class DataTypeDefine
{
    public string key;
    public System.Type nArrayElemmentClass;
    public PreFormatValue preFunc;
    public int stype;
    public int type;
    public DataTypeDefine(int _type, string _key, int _stype = 0, Type _nArrayElemmentClass = null, PreFormatValue func = null)
    {
        this.type = _type;
        this.key = _key;
        this.stype = _stype;
        this.nArrayElemmentClass = _nArrayElemmentClass;
        this.preFunc = func;
    }
    /// <summary>
    /// Lets callers pass an element class and hook while stype defaults to 0.
    /// </summary>
    public DataTypeDefine(int _type, string _key, Type _nArrayElemmentClass, PreFormatValue func) : this(_type, _key, 0, _nArrayElemmentClass, func) { }
}
