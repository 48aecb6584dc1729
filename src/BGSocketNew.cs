/*
 * Wraps one TCP client socket for an owner that implements BGISocket. connect resolves the host,
 * starts an asynchronous connect and blocks the caller until the callback signals or the timeout
 * passes. On success it hands the socket to a Transporter, which feeds received bytes to the
 * owner's receiveData and calls disconnect as its close handler. Connection outcomes are stored in
 * state, and onUpdate later turns them into owner callbacks before resetting state to idle. Sends
 * go through the transporter, so they need a successful connect first.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public class BGSocketNew
{
    // Information about this new socket.
    private Socket socket;
    // The owner and entity which receives data.
    public BGISocket bgISocket;
    public string socketName = string.Empty;
    private byte[] receiveBuffer = new byte[1024];
    public BGSocketState state;

    /// <summary>
    /// Reset before each connect and set by the connect callback on success or failure, so the
    /// waiting caller wakes as soon as the attempt ends.
    /// </summary>
    ManualResetEvent timeoutEvent = new ManualResetEvent(false);
    /// <summary>
    /// If this many milliseconds pass first, connect returns without changing state, and the
    /// callback may still set state later.
    /// </summary>
    private int timeoutMSec = 8000;

    private Transporter transporter = null;

    /// <summary>
    /// Shared by all instances and incremented in each constructor, so the first instance gets id 1
    /// and the second gets id 2.
    /// </summary>
    private static int socketid = 0;

    public int id;

    private int zerotimes;

    public BGSocketNew(BGISocket inBGISocket)
    {
        socketid++;
        bgISocket = inBGISocket;
        id = socketid;
    }

    public void release()
    {
        socket = null;
        bgISocket = null;
    }

    /// <summary>
    /// Set once a connection succeeds and cleared by disconnect, so the close work there runs once
    /// per connection.
    /// </summary>
    bool connected = false;
    public bool Connected
    {
        get
        {
            if (socket == null)
            {
                MonoBehaviour.print("Socket NULL????################?");
                return false;
            }
            return socket.Connected;
        }
    }

    public void connect(string host, int port)
    {
        IPAddress IPaddress = null;
        try
        {
            IPAddress[] addresses = Dns.GetHostEntry(host).AddressList;
            IPaddress = addresses[0];
        }
        catch (Exception)
        {
            IPaddress = IPAddress.Parse(host);
        }

        if (IPaddress == null)
        {
            throw new Exception("can not parse host : " + host);
        }
        socket = new Socket(IPaddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
        socket.NoDelay = true;
        zerotimes = 0;
        timeoutEvent.Reset();
        try
        {
            Debuger.Log("-----start connect server-----" + host + ":" + port);
            socket.BeginConnect(IPaddress, port, new AsyncCallback((result) =>
            {
                try
                {
                    // Throws SocketException when the connection is refused, which marks state
                    // disconnected.
                    socket.EndConnect(result);

                    connected = true;
                    state = BGSocketState.connected;

                    // The transporter gets the owner's receive handler and this object's
                    // disconnect as its close handler.
                    transporter = new Transporter(socket, bgISocket.receiveData, disconnect);
                    transporter.start();
                }
                catch (SocketException ex)
                {
                    Debug.LogException(ex);
                    state = BGSocketState.disconnected;
                }
                finally
                {
                    timeoutEvent.Set();
                }
            }), socket);

            // True only if the callback ran within timeoutMSec.
            if (timeoutEvent.WaitOne(timeoutMSec, false))
            {
                Debuger.LogError("----------连接服务器返回---------:");
                if (socket.Connected)
                {
                    Debuger.LogError("_____Socket链接成功_______:");
                    state = BGSocketState.connected;
                }
                else
                {
                    state = BGSocketState.disconnected;
                    Debuger.LogError("_____Socket链接失败_______:");
                }
            }
        }
        catch (Exception e)
        {
            Debuger.LogError("-----connected fail-----");
            state = BGSocketState.disconnected;
            Debuger.LogError(e.Message);
        }
    }

    /// <summary>
    /// Each non-idle state is handled once. For example, after the callback sets connected, the
    /// next call invokes socketConnected and resets state to idle, so later calls do nothing until
    /// state changes again.
    /// </summary>
    public void onUpdate(float delta)
    {
        if (state != BGSocketState.idle)
        {
            switch (state)
            {
                case BGSocketState.connected:
                    connected = true;
                    bgISocket.socketConnected();
                    break;
                case BGSocketState.disconnected:
                    Debuger.Log("#@@$$BGSocketState.disconnected");
                    bgISocket.scoketDiconnected();
                    break;
                case BGSocketState.received:
                    break;

            }
            state = BGSocketState.idle;
            // If the flag still says connected but the socket is gone or reports not connected,
            // the owner is told about the disconnect here.
            if (connected && connected != Connected)
            {
                Debuger.LogWarning("Where socket disconned not send by function???");
                if (bgISocket != null) { bgISocket.scoketDiconnected(); }
            }
        }
    }

    public void sendData2(byte[] buffer)
    {
        transporter.send(buffer);
    }

    /// <summary>
    /// Needs a successful connect, because transporter exists only from the connect callback until
    /// Closed.
    /// </summary>
    public void sendData(byte[] data)
    {
        transporter.send(data);
    }

    void sendCallback(IAsyncResult asyncSend)
    {
    }

    int sendfail = 0;

    /// <summary>
    /// One failed send is enough to call disconnect, and a successful send clears the count.
    /// </summary>
    void sendArg_Completed(object sender, SocketAsyncEventArgs e)
    {
        Debuger.Log(string.Format("send::{2}::sucess:{0},len:{1}", e.SocketError == SocketError.Success, e.ToString(), id));

        if (e.SocketError != SocketError.Success)
        {
            Debuger.LogWarning(e.ToString());
            sendfail++;
            if (sendfail >= 1)
            {
                Debuger.Log("SendFail Disconnect");
                disconnect();
            }
        }
        else
        {
            sendfail = 0;
        }
    }

    /// <summary>
    /// Setting state lets the next onUpdate notify the owner, and the connected check makes repeat
    /// calls do nothing.
    /// </summary>
    public void disconnect()
    {
        Debuger.Log("please disconnect!!!!!!!!!!!!!!!!!!!!!!!!!!@@@@@@");
        if (connected)
        {
            connected = false;
            state = BGSocketState.disconnected;
            try
            {
                Closed();
            }
            catch (Exception e)
            {
                Debuger.Log("Close error:::" + e);
            }
        }
    }

    /// <summary>
    /// Closes the transporter before the socket and then clears both, so Connected returns false
    /// until a new connect.
    /// </summary>
    public void Closed()
    {
        if (transporter != null)
            transporter.close();
        if (null != socket && socket.Connected)
        {
            socket.Close();
        }
        socket = null;
        transporter = null;
    }

    public void sendString(string strData)
    {
        try
        {
            // Errors from encoding or sending are printed, not rethrown.
            byte[] data = Encoding.UTF8.GetBytes(strData);
            sendData(data);
        }
        catch (Exception e)
        {
            MonoBehaviour.print(e.ToString());
        }
    }

}
