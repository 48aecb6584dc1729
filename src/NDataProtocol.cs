using FluorineFx.AMF3;

/// <summary>
/// Frames of the chat socket, little-endian: u16 type, u16 result (bit 0x0800: the body is zlib-compressed),
/// u32 body length, then the body.
/// </summary>
public class NDataProtocol
{
    const uint HEAD = 8;

    static ByteArray head(ByteStream stream, bool move)
    {
        ByteArray h = stream.read(HEAD, move);
        h.endian = Endian.LITTLE_ENDIAN;
        return h;
    }

    /// <summary>Whether the stream holds a whole frame (it only peeks).</summary>
    public bool exists(ByteStream stream)
    {
        if (stream.available() < HEAD) return false;
        ByteArray h = head(stream, false);
        h.Position = 4;
        return stream.available() >= HEAD + h.ReadUnsignedInt();
    }

    /// <summary>Takes the next whole frame off the stream; its body inflated, the compression bit cleared.</summary>
    public IDataPack next(ByteStream stream)
    {
        if (!exists(stream)) return null;
        ByteArray h = head(stream, true);
        ushort type = h.ReadUnsignedShort(), result = h.ReadUnsignedShort();
        ByteArray body = stream.read(h.ReadUnsignedInt());
        if ((result & 0x800) != 0) body.Uncompress();
        NDataPack pack = new NDataPack();
        pack.parse(type, (ushort)(result & ~0x800), body);
        return pack;
    }
}
