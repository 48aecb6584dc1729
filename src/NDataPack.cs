/*
 * Represents one message as a type, a result and an AMF3-encoded body. The constructor serializes
 * an NDataObject into the body, parse replaces the fields from a received message, and generate
 * builds the wire bytes.
 */
using System;
using UnityEngine;
using TinyJSON;

using KXSGCodec;
public class NDataPack : IDataPack
{
    private FluorineFx.AMF3.ByteArray _body;
    public string _infostr;
    private short _result;
    private short _type;
    public NDataPack(short msgType = 0, short msgResult = 0, NDataObject msgBody = null)
    {
        this._type = msgType;
        this._result = msgResult;
        this._body = new FluorineFx.AMF3.ByteArray();
        this._body.ObjectEncoding = FluorineFx.ObjectEncoding.AMF3;
        if (msgBody != null)
        {
            msgBody.writeExternal(this._body);
        }
    }

    public string infostr()
    {
        return this._infostr;
    }

    public void parse(params object[] _args)
    {
    }

    /// <summary>
    /// The ushort values are cast to short, so values above 32767 turn negative, e.g. 65535 becomes
    /// -1.
    /// </summary>
    public void parse(ushort msgType = 0, ushort msgResult = 0, FluorineFx.AMF3.ByteArray msgBody = null)
    {
        this._type = (short) msgType;
        this._result = (short) msgResult;
        this._body = msgBody;
    }

    /// <summary>
    /// Writes in little-endian order a 2-byte type, a 2-byte result, a 4-byte body length, then the
    /// body; e.g. a 5-byte body gives 13 bytes in all.
    /// </summary>
    public byte[] generate(bool _compress = false)
    {
        FluorineFx.AMF3.ByteArray _out = new FluorineFx.AMF3.ByteArray();
        _out.endian = FluorineFx.AMF3.Endian.LITTLE_ENDIAN;
        _out.WriteShort(this._type);
        if (_compress)
        {
            // Marks compression by setting bit 2048 in the result, and compresses the body in
            // place before its length is written, so the length is the compressed size.
            _out.WriteShort((short) (this._result|2048));
            this._body.Compress();
            _out.WriteUnsignedInt(this._body.Length);
        }
        else
        {
            _out.WriteShort(this._result);
            _out.WriteUnsignedInt(this._body.Length);
        }
        _out.WriteBytes(this._body.ToArray(), 0, (int) this._body.Length);
        _out.Position = 0;
        return _out.ToArray();
    }

    public string tostring()
    {
        // Prints the type as hexadecimal, e.g. 258 appears as 0x102.
        return "[DataPack type = 0x" + System.Convert.ToString(this.type(), 0x10) + " , body = " + this._body.Length.ToString() + " bytes:" + this._body;
    }

    public short type()
    {
        return this._type;
    }

    public short result()
    {
        return this._result;
    }

    public FluorineFx.AMF3.ByteArray body()
    {
        return this._body;
    }
}
