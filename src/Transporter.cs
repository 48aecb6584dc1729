using System;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Moves the bytes of a connected socket for BGSocketNew: a reader thread hands each chunk it receives to
/// receive and calls fail once when the peer closes or the socket fails; send writes a whole buffer.
/// After close nothing more is handed on (close may be called from inside fail).
/// </summary>
public class Transporter
{
    readonly Socket socket;
    readonly Action<byte[]> receive;
    readonly Action fail;
    volatile bool closed;

    public Transporter(Socket socket, Action<byte[]> receive, Action fail)
    {
        this.socket = socket;
        this.receive = receive;
        this.fail = fail;
    }

    public void start()
    {
        new Thread(read) { IsBackground = true, Name = "Transporter" }.Start();
    }

    void read()
    {
        byte[] buf = new byte[8192];
        try
        {
            int n;
            while (!closed && (n = socket.Receive(buf)) > 0)
            {
                byte[] chunk = new byte[n];
                Array.Copy(buf, chunk, n);
                if (!closed) receive(chunk);
            }
        }
        catch (Exception) { }
        if (!closed)
        {
            closed = true;
            fail();
        }
    }

    public void send(byte[] data)
    {
        lock (socket) socket.Send(data);
    }

    public void close()
    {
        closed = true;
        try { socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
    }
}
