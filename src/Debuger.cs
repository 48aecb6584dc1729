/*
 * Static logging helpers over Unity's console. The lowercase log overloads always print, and the
 * byte array overload writes the array's length followed by each byte in hex. Log, LogError and
 * LogWarning write only while isOpenDebug is true.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;


/// <summary>
/// Debug Tool
/// </summary>
public static class Debuger
{
    public static bool isOpenDebug = false;

    static BGScreenMsgBoard tmpMsgBoard = null;

    public static void log(string data)
    {

        MonoBehaviour.print(data);
    }
    public static void log(byte[] data)
    {
        string str = string.Empty;
        
        Debug.Log(data.ToString());

        for (int i = 0; i < data.Length; i++)
        {
            // Base 16 has no padding, so byte 10 becomes "a" and 255 becomes "ff", each followed
            // by a space.
            str += Convert.ToString(data[i],16) +" ";
        }

        // The length is joined with no separator, so the bytes {1, 10, 255} print as "31 a ff ".
        Debug.Log(data.Length+str);
    }

    public static void Log(object data)
    {



        if(isOpenDebug)

            Debug.Log(data);
    }

    public static void LogError(object data)
    {

 
        if(isOpenDebug)
            
            Debug.LogError(data);
    }
    public static void LogWarning(object data)
    {
        
        
        
        if(isOpenDebug)
            
            Debug.LogWarning(data);
    }

}
