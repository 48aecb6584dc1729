/*
 * Keeps one persistent Unity component connected to one of the chat servers in
 * RoomData.chatServices and relays its packets. Bytes from the socket callback are appended to a
 * ByteStream, cut into packets by NDataProtocol and queued in msgData under a lock. LateUpdate
 * then ticks the socket and hands at most one queued packet per frame to OnReceive subscribers.
 * When the link drops, the component moves to the next server index and, unless disconnectServer
 * ran or SetAllowConnect(false) was set, schedules connectServer again through FrameDelayCall with
 * a delay of 120. connectServer must run first, because it creates the socket and the buffer that
 * send and receiveData depend on.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using SmartLocalization;

using FluorineFx;
using FluorineFx.Messaging.Api.Service;
using FluorineFx.Collections;
using FluorineFx.Util;
using FluorineFx.Net;
using FluorineFx.Messaging.Api;
using FluorineFx.Messaging.Rtmp;
using FluorineFx.Messaging.Rtmp.Event;
using FluorineFx.Messaging.Rtmp.SO;
using FluorineFx.Messaging.Messages;
using FluorineFx.Configuration;
using FluorineFx.Exceptions;
using FluorineFx.Messaging.Messages.Events;
using FluorineFx.AMF3;

//聊天类
public class ByteSocketHanler:MonoBehaviour,BGISocket
{
    /// <summary>
    /// Holds the GameObject of the first instance; Awake destroys every later copy, so only one
    /// survives scene loads.
    /// </summary>
    public static GameObject onlyone = null;
    private enum HandleStatus {
        IDLE,
        HANDLING
    }
    BGSocketNew bgSocket;
    private readonly ArrayList msgData = new ArrayList();
    private HandleStatus handleStatus = HandleStatus.IDLE;
    private int roomServiceIndex;
    ByteStream buffer;
    NDataProtocol _protocol;
    public event DataReceiver OnReceive;
    public event SocketEventHandler onSocketDisconnect;
    public event SocketEventHandler onSocketConnect;
    public bool isConnected = false;
    /// <summary>
    /// Set by disconnectServer and cleared by connectServer; while it is true, a dropped connection
    /// schedules no reconnect.
    /// </summary>
    private bool disconnectManal = false;
    
    void BGISocket.socketConnected()
    {
        isConnected = true;
        Debuger.Log("Chat Socket Connected!");
     
        if (onSocketConnect != null)
        {
            onSocketConnect();
            Debuger.Log("Chat go login");
        }
    }
    
    void BGISocket.socketConnectFail()
    {
    }
    
    void BGISocket.scoketDiconnected()
    {
        isConnected = false;
        if (onSocketDisconnect != null)
        {
            onSocketDisconnect();
        }
 
        // Wraps the index, e.g. with 3 services and index 2 it becomes 3, which is not below the
        // count, so it resets to 0.
        roomServiceIndex ++;
        if (RoomData.chatServices.Count <= roomServiceIndex)
        {
            roomServiceIndex = 0;
        }
        if(!disconnectManal && allowConnect)
            FrameDelayCall.Add(new FrameDelayCall.DelayCall(connectServer), 120, this);
        Debuger.Log("Chat  Socket Fail Connect");
    }
    
    void BGISocket.receiveData(Byte[] receiveData)
    {
        // New bytes are appended after any unread remainder, so a packet split across several
        // calls is completed before parsing.
        buffer.write(receiveData);
        try{
            int count = 0;
            // Extracts every complete packet now buffered; an exception stops the loop and is only
            // logged, leaving the unread bytes in the buffer.
            while (_protocol.exists(buffer))
            {
                count ++;
                IDataPack pack = _protocol.next(buffer);
                if (pack != null)
                {
                    onReceive(pack as NDataPack);
                }
            }
        }catch(Exception e){
            Debuger.LogWarning("Chat Socket Error" + e);
        }
        // Once everything is consumed, an empty ByteArray replaces the old one so read bytes are
        // freed; while a partial packet remains, the buffer keeps growing.
        if (buffer.available() == 0)
        {
            buffer.clean();
        }
    }
        	
    void Awake () {
        // A disabled component gets no LateUpdate calls, so the socket is not ticked and no queued
        // packet is delivered; the rest of Awake still runs.
        this.GetComponent<ByteSocketHanler> ().enabled = LoginSceneManager.IsTaskSever == false;
        if (onlyone != null)
        {
            GameObject.DestroyImmediate(this.gameObject);
            return;
        }
        onlyone = this.gameObject;
        _protocol = new NDataProtocol();
        DontDestroyOnLoad(this);
    }
        
    /// <summary>
    /// A fresh buffer per connection keeps leftover bytes from the previous link out of the new
    /// link's parsing.
    /// </summary>
    void renewBGSocket() {
        if (bgSocket != null) {
            bgSocket.release();
        }
        bgSocket = null;
        buffer = null;
        buffer = new ByteStream();
        bgSocket = new BGSocketNew(this);
        bgSocket.socketName = "byteSocket";
    }
        
    void OnDestroy () {
        disconnectServer();
    }

    public void testBreak(){
        Debuger.LogError("testBreak---");
        if (bgSocket != null)
        {
            bgSocket.disconnect();
        }
    }
        
    void LateUpdate () {
        if (bgSocket != null) {
            // Only one packet is popped per frame, so a burst of N packets takes N frames to reach
            // OnReceive.
            bgSocket.onUpdate(Time.deltaTime);
        }
        popMsgData();
    }

    private bool allowConnect = true;

    public void connectServer () {
        renewBGSocket();
        disconnectManal = false;
            
        if (RoomData.chatServices.Count == 0) return;
            
        // The modulo keeps the index in range, e.g. with 4 services a random 4 becomes 0. The loop
        // then skips null entries by stepping forward and wrapping, and leaves the index one past
        // the chosen server.
        roomServiceIndex = NumberUtil.randomInt(0, RoomData.chatServices.Count) % RoomData.chatServices.Count;
        RoomServiceInfo roomServiceInfo = null;
        while (roomServiceInfo == null)
        {
            roomServiceInfo = (RoomServiceInfo)RoomData.chatServices[roomServiceIndex];
            roomServiceIndex++;
            roomServiceIndex%=RoomData.chatServices.Count;
        }
        bgSocket.connect(roomServiceInfo.ipAddress, roomServiceInfo.port);
        Debuger.LogError("chat connect to:" + roomServiceInfo.ipAddress + ":" + roomServiceInfo.port);
    }

    public void popMsgData()
    {
        // Shares the lock with onReceive so queue changes can't interleave. With no OnReceive
        // subscriber, packets stay queued rather than being dropped.
        lock (msgData)
        {
            if (this.msgData.Count == 0)
            {
                handleStatus = HandleStatus.IDLE;
                return;
            }
            if(this.msgData.Count == 0)
            {
                handleStatus = HandleStatus.IDLE;
            }
            else
            {
                handleStatus = HandleStatus.HANDLING;
                if(OnReceive!=null)
                {
                    NDataPack pack = msgData[0] as NDataPack;
                    msgData.RemoveAt(0);
                    OnReceive(pack);
                }
				
            }
        }
    }

    /// <summary>
    /// Waits one frame, then connects to a random service through the existing bgSocket without
    /// renewing it, so connectServer or renewBGSocket must already have created it.
    /// </summary>
    public IEnumerator connectToServer () {
        yield return 0;
        RoomServiceInfo roomServiceInfo = (RoomServiceInfo) RoomData.chatServices [NumberUtil.randomInt (0, RoomData.chatServices.Count - 1)];
        bgSocket.connect(roomServiceInfo.ipAddress, roomServiceInfo.port);
        Debuger.Log("chat connect to:" + roomServiceInfo.ipAddress + ":" + roomServiceInfo.port);
    }

    public void disconnectServer () {
        // Set before disconnecting, so a disconnect callback that fires sees it and skips the
        // reconnect.
        disconnectManal = true;
        if (bgSocket != null)
        {
            bgSocket.disconnect();
            bgSocket = null;
        }
    }
        	
    /// <summary>
    /// Sends the uncompressed form. It does nothing when pack or the socket is null, and errors
    /// from generate or sendData are logged, not rethrown.
    /// </summary>
    public void send (NDataPack pack)
    {
        try{
            if (pack != null && bgSocket != null)
            {
                bgSocket.sendData(pack.generate());
            }
        }catch(Exception e){
            Debuger.LogWarning(e.ToString());
        }
    }
        
    private void onReceive (NDataPack pack)
    {
        lock (msgData) msgData.Add(pack);
    }

    /// <summary>
    /// Only blocks the automatic reconnect after a drop; an explicit connectServer still connects.
    /// </summary>
    public void SetAllowConnect(bool _active)
    {
        allowConnect = _active;
    }
}
