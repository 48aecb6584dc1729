/*
 * Wraps an AMF3 ByteArray as a growing receive buffer with its own read position. write always
 * appends at the end and restores that position, while read consumes from it, so chunks can be
 * added while earlier data is still being read.
 */
using FluorineFx.Messaging.Messages;
using FluorineFx.AMF3;
using FluorineFx;
using KXSGCodec;

public class ByteStream 
{
    protected FluorineFx.AMF3.ByteArray bytes;
    public ByteStream (ByteArray baseBytes = null) 
    {
        if (baseBytes != null)
        {
            bytes = baseBytes;
        }
        else
        {
            bytes = new ByteArray();
        }
			init();
    }

    protected void init()
    {

    }

    /// <summary>
    /// Clamps the request to what remains, e.g. asking for 16 with 10 available returns 10 bytes;
    /// move=false restores the position so the same bytes can be read again.
    /// </summary>
    public ByteArray read (uint count, bool move = true)
    {
        uint pos = bytes.Position;
        ByteArray _outStream = new ByteArray();
        if (bytes.BytesAvailable < count)
        {
            count = bytes.BytesAvailable;
        }
        if (count <= 0)
        {
            return _outStream;
        }
        bytes.ReadBytes(_outStream, 0, count);
        if (!move) {
            bytes.Position = pos; 
        }
        return _outStream;
    }
	
    public ByteArray readOver (bool move = true)
    {
        return read(bytes.Length - bytes.Position, move);
    }
	
    public void write (byte[] byteArray, int offset = 0, int count = int.MaxValue)
    {
        // With the default count of int.MaxValue, this takes the rest of the array from offset.
        if (count > (byteArray.Length-offset))
        {
            count = (byteArray.Length-offset);
        }
        uint pos = bytes.Position;
        bytes.Position = bytes.Length;
        bytes.WriteBytes(byteArray, offset, count);
        bytes.Position = pos;
    }
	
    public void clean () 
    {
        bytes = new ByteArray();
        init();
    }
	
    public uint length()
    {
        return bytes.Length;
    }
	
    public uint available()
    {
        return bytes.BytesAvailable;
    }
}
