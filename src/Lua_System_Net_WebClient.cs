/*
 * Exposes System.Net.WebClient to Lua scripts through SLua. Each static function reads its
 * receiver and arguments off the Lua stack, calls the matching WebClient member and pushes a
 * success flag, followed by any result. The blocking methods choose an overload by testing
 * argument types with matchType in a fixed order. The Async methods choose one by argument count
 * alone. Each function's return value tells Lua how many results to take. The reg method must run
 * against a Lua state to build the type table, attach these functions and property accessors, and
 * install the metatable with the constructor.
 */
using System;
using System.Text;

using UnityEngine;
using System.Reflection.Emit;
using System.IO;
using LuaInterface;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Net;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// Holds only static Lua callbacks plus reg and declares no fields. All WebClient state therefore
/// lives in the instance that Lua passes as the first stack value of each call. The helpers it uses
/// (pushValue, checkType, matchType, checkSelf, error) come from the SLua.LuaObject base and are
/// always called fully qualified.
/// </summary>
public class Lua_System_Net_WebClient : SLua.LuaObject
{
    /// <summary>
    /// Empty and parameterless. None of the static functions below create or use an instance of
    /// this binding class.
    /// </summary>
    public Lua_System_Net_WebClient()
    {
    }
    /// <summary>
    /// Lua-facing constructor, handed to createTypeMetatable in reg. It reads nothing from the
    /// stack, so any values a script passes are ignored and a default WebClient is always built. On
    /// success it pushes true and then the new client, and returns 2. The attribute marks the
    /// method as a LuaCSFunction callback that native Lua code calls into.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int constructor(System.IntPtr l)
    {
        // An exception from creating the client is passed to SLua.LuaObject.error, and error's
        // return value becomes the result count.
        try
        {
            System.Net.WebClient o = new System.Net.WebClient();
            // The leading true is the success flag. Every successful path in this class pushes it
            // first, and the no-match paths push false in its place.
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o);
            // Two values were pushed, the flag and the object, so 2 is returned.
            return 2;
        }
        catch (System.Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Binds the blocking WebClient.DownloadData for both address forms. Stack index 1 holds the
    /// client and index 2 the address. matchType is asked about the values from index 2 on, given
    /// the total count from lua_gettop. The Uri test runs before the string test, so a value
    /// accepted as Uri never reaches the string branch. Success pushes true and the downloaded byte
    /// array.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int DownloadData(System.IntPtr l)
    {
        // Everything, including checkSelf and the network call, sits inside the try so that
        // managed exceptions become a Lua error through SLua.LuaObject.error.
        try
        {
            // lua_gettop gives the stack height, and the receiver counts toward it. For example,
            // client:DownloadData(url) in Lua leaves 2 values: the client at index 1 and url at
            // index 2.
            int argc = LuaDLL.lua_gettop(l);
            // Asks whether the value at index 2 fits System.Uri. The string overload below is
            // tried only if this test fails.
            if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri)))
            {
                // checkSelf reads the receiver from index 1. If the object there is not a
                // WebClient, the cast throws and the catch below reports the exception.
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                // DownloadData blocks until the whole response body has been read, so the Lua
                // caller waits on the network on this thread.
                System.Byte[] ret = self.DownloadData(a1);
                SLua.LuaObject.pushValue(l, true);
                // The byte array is pushed as one value after the true flag, giving the two
                // results counted by the return below.
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                // The string overload of checkType reads the address as text. WebClient combines a
                // relative string address with BaseAddress when one is set.
                SLua.LuaObject.checkType(l, 2, out a1);
                System.Byte[] ret = self.DownloadData(a1);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            // Reached when neither type test matched. Instead of raising a Lua error, it pushes
            // false and a message, so Lua receives two ordinary return values.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            // Returns 2 for the flag and message pair.
            return 2;
        }
        catch (Exception e)
        {
            // WebClient failures, such as a WebException for a failed request, are caught here and
            // handed to error rather than crossing into the native Lua code.
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Binds the blocking WebClient.DownloadFile, which saves the response to the local path at
    /// stack index 3. The call has no return value, so success pushes only true and returns 1, not
    /// the two results DownloadData gives. Overloads are told apart by the type at index 2, Uri
    /// first and then string.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int DownloadFile(System.IntPtr l)
    {
        try
        {
            // Same stack layout as DownloadData, plus the file path: client:DownloadFile(url,
            // path) gives a height of 3.
            int argc = LuaDLL.lua_gettop(l);
            // Both expected types are listed, so this single test covers the address at index 2
            // and the file path at index 3.
            if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                // The file path is read from index 3, and DownloadFile writes the downloaded bytes
                // to that path.
                SLua.LuaObject.checkType(l, 3, out a2);
                self.DownloadFile(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                // Only the flag was pushed, hence 1.
                return 1;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                // The string address may be relative. WebClient resolves it against BaseAddress
                // before downloading.
                self.DownloadFile(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            // Argument shapes that match neither test return false plus a message rather than
            // throwing.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            // Errors from the download or from writing the target file are caught here and passed
            // to error.
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Binds WebClient.OpenRead and hands the response Stream to Lua as an object. Nothing in this
    /// function reads from or closes the stream, so whoever holds it on the Lua side decides when
    /// it is closed. The Uri and string forms are tried in that order.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenRead(System.IntPtr l)
    {
        try
        {
            // For client:OpenRead(url) the height is 2, and index 2 carries the address.
            int argc = LuaDLL.lua_gettop(l);
            // The Uri test comes first. A value that passes it never reaches the string branch.
            if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                // OpenRead returns once the response is available, and the body stays unread
                // inside the returned stream.
                System.IO.Stream ret = self.OpenRead(a1);
                SLua.LuaObject.pushValue(l, true);
                // The Stream object is pushed after the true flag, giving two results.
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.IO.Stream ret = self.OpenRead(a1);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            // No matching address type: false and a message are pushed instead of an error.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            // Request failures from OpenRead are reported through error.
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Binds WebClient.OpenWrite, whose returned Stream carries data to be sent to the address.
    /// Four shapes are tried in order: Uri, string, Uri plus method, string plus method. The
    /// single-argument tests come before the two-argument ones. So whether a call carrying a method
    /// string reaches the third or fourth branch depends on whether matchType's one-type test
    /// already accepts it. Keeping this order keeps the current routing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenWrite(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // First of four tests. Reordering the tests could send calls to a different OpenWrite
            // overload.
            if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                // The single-address overload uses WebClient's default upload method, POST.
                System.IO.Stream ret = self.OpenWrite(a1);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.IO.Stream ret = self.OpenWrite(a1);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                // Index 3 holds the HTTP method passed to OpenWrite; for example,
                // client:OpenWrite(uri, "PUT") puts "PUT" here.
                SLua.LuaObject.checkType(l, 3, out a2);
                // The returned stream is pushed to Lua unwritten. The data is sent as the script
                // writes to it and closes it.
                System.IO.Stream ret = self.OpenWrite(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.IO.Stream ret = self.OpenWrite(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            // None of the four shapes matched, so false and a message are returned.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            // Failures opening the upload stream are passed to error.
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Binds the blocking WebClient.UploadData. The body comes from checkArray&lt;byte&gt;, which
    /// reads the Lua value at the body's index as a byte array, and the server's response bytes are
    /// pushed back. The body index depends on the shape: index 3 for (address, data) and index 4
    /// for (address, method, data). The Uri form of each shape is tested before the string form,
    /// and the two-argument shapes before the three-argument ones.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int UploadData(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // byte[] is listed as the second type, so this tests the address at index 2 and the
            // data at index 3.
            if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri), typeof(byte[])))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.Byte[] a2;
                // The body is read with checkArray, the array helper, instead of checkType,
                // because the parameter is a byte array.
                SLua.LuaObject.checkArray<byte>(l, 3, out a2);
                // UploadData blocks until the server answers. Its response body comes back as
                // bytes.
                System.Byte[] ret = self.UploadData(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string), typeof(byte[])))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.Byte[] a2;
                SLua.LuaObject.checkArray<byte>(l, 3, out a2);
                System.Byte[] ret = self.UploadData(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri), typeof(string), typeof(byte[])))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Byte[] a3;
                // The data now comes from index 4, because the method string occupies index 3.
                SLua.LuaObject.checkArray<byte>(l, 4, out a3);
                System.Byte[] ret = self.UploadData(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string), typeof(string), typeof(byte[])))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Byte[] a3;
                SLua.LuaObject.checkArray<byte>(l, 4, out a3);
                System.Byte[] ret = self.UploadData(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            // No shape matched, so false and a message are returned.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            // Network failures during the upload are reported through error.
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Binds WebClient.UploadFile. The last string argument names a local file whose contents are
    /// sent, and the server's response bytes are returned. With a method the layout is address,
    /// method, file path at indexes 2, 3 and 4. Without one, the file path sits at 3. The Uri form
    /// is tested before the string form, and two-argument shapes before three-argument ones.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int UploadFile(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // Two-argument Uri shape: address at 2, file path at 3.
            if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                // UploadFile reads the file and sends it, blocking until the response arrives.
                System.Byte[] ret = self.UploadFile(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Byte[] ret = self.UploadFile(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri), typeof(string), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.String a3;
                // The file path is read last, from index 4, because the method string is at index
                // 3.
                SLua.LuaObject.checkType(l, 4, out a3);
                System.Byte[] ret = self.UploadFile(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string), typeof(string), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.String a3;
                SLua.LuaObject.checkType(l, 4, out a3);
                System.Byte[] ret = self.UploadFile(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            // Unmatched shapes return false and a message instead of raising an error.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            // Errors from reading the local file or from the request are passed to error.
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Binds WebClient.UploadValues, which sends a NameValueCollection as form fields and returns
    /// the response bytes. The collection is read with checkType&lt;NameValueCollection&gt;, from
    /// index 3 when there is no method or index 4 when a method string is at 3. The shapes are
    /// tried in this order: Uri and string, each with and without a method.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int UploadValues(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // The collection type is part of the test, so a second argument of another type falls
            // through to later shapes.
            if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri), typeof(System.Collections.Specialized.NameValueCollection)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.Collections.Specialized.NameValueCollection a2;
                SLua.LuaObject.checkType<System.Collections.Specialized.NameValueCollection>(l, 3, out a2);
                // UploadValues blocks until the server responds and returns the response body as
                // bytes.
                System.Byte[] ret = self.UploadValues(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string), typeof(System.Collections.Specialized.NameValueCollection)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.Collections.Specialized.NameValueCollection a2;
                SLua.LuaObject.checkType<System.Collections.Specialized.NameValueCollection>(l, 3, out a2);
                System.Byte[] ret = self.UploadValues(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri), typeof(string), typeof(System.Collections.Specialized.NameValueCollection)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Collections.Specialized.NameValueCollection a3;
                // The collection is read from index 4 here, one slot later than in the
                // two-argument branches.
                SLua.LuaObject.checkType<System.Collections.Specialized.NameValueCollection>(l, 4, out a3);
                System.Byte[] ret = self.UploadValues(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string), typeof(string), typeof(System.Collections.Specialized.NameValueCollection)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Collections.Specialized.NameValueCollection a3;
                SLua.LuaObject.checkType<System.Collections.Specialized.NameValueCollection>(l, 4, out a3);
                System.Byte[] ret = self.UploadValues(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            // No shape matched, so false and a message are returned.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            // Request errors are passed to error.
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Binds WebClient.DownloadString. The response is decoded to text with the client's Encoding
    /// property, which this class exposes as a settable property, and the text is pushed after the
    /// flag. The Uri and string forms are tried in that order.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int DownloadString(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // The Uri form is checked first, as in the other blocking download bindings.
            if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                // Decoding uses the Encoding property in effect at the time of this call.
                System.String ret = self.DownloadString(a1);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.String ret = self.DownloadString(a1);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            // No matching address type: false and a message.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            // Download or decoding failures are passed to error.
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Binds WebClient.UploadString, whose data and result are both strings. The data is encoded
    /// with the Encoding property before sending, and the response is decoded the same way. The
    /// (string, string) test comes before both three-argument tests. So the order of these checks
    /// decides the overload for three-string calls if matchType accepts a prefix of the arguments.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int UploadString(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // Uri address at 2 and the text to send at 3.
            if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                // Blocks until the server answers, then pushes its decoded response text.
                System.String ret = self.UploadString(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.String ret = self.UploadString(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(System.Uri), typeof(string), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.String a3;
                // The data string now comes from index 4.
                SLua.LuaObject.checkType(l, 4, out a3);
                System.String ret = self.UploadString(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            else if (SLua.LuaObject.matchType(l, argc, 2, typeof(string), typeof(string), typeof(string)))
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.String a1;
                SLua.LuaObject.checkType(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.String a3;
                SLua.LuaObject.checkType(l, 4, out a3);
                System.String ret = self.UploadString(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                SLua.LuaObject.pushValue(l, ret);
                return 2;
            }
            // Unmatched shapes return false and a message.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            // Upload failures are passed to error.
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Binds WebClient.CancelAsync without any argument checks. It reads only the receiver, asks
    /// the client to cancel its pending asynchronous operation and pushes true. Extra Lua arguments
    /// are ignored. The outcome of the cancelled work is reported by WebClient's own completion
    /// events, not through this return.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int CancelAsync(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            // Calling this when no asynchronous operation is running still pushes true.
            self.CancelAsync();
            SLua.LuaObject.pushValue(l, true);
            // Only the flag is pushed, so 1 is returned.
            return 1;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Starts WebClient.DownloadDataAsync and returns at once with only true. Unlike the blocking
    /// bindings, it picks the overload by stack height alone: 2 means (client, address), and 3 adds
    /// a user token. The address is only ever read as a Uri, so no string-address form exists here.
    /// The downloaded bytes arrive later through WebClient's completion event, not in this return.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int DownloadDataAsync(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // Height 2 means the receiver and address only; for example,
            // client:DownloadDataAsync(uri).
            if (argc == 2)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                // No type test guards this branch, so checkType alone decides whether index 2 is
                // accepted as a Uri.
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                // Returns once the request has started. WebClient reports the downloaded data
                // later.
                self.DownloadDataAsync(a1);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 3)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.Object a2;
                // The token is read as plain System.Object. WebClient hands it back as UserState
                // in the completion event arguments, which lets one operation be told from
                // another.
                SLua.LuaObject.checkType<System.Object>(l, 3, out a2);
                self.DownloadDataAsync(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            // Any other height, such as 1 with no address or 4, reaches this fallback.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            // Exceptions raised while starting the operation land here. Later failures are
            // reported by WebClient's events instead.
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Starts WebClient.DownloadFileAsync. Height 3 means client, Uri and file path, and height 4
    /// adds a token at index 5... in the receiver-counted layout, index 4. Only true is pushed. The
    /// file is written by WebClient after this returns, so its existence at return time is not
    /// guaranteed.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int DownloadFileAsync(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // For example, client:DownloadFileAsync(uri, "out.bin") gives a height of 3.
            if (argc == 3)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                // The destination path is read from index 3 in both branches.
                SLua.LuaObject.checkType(l, 3, out a2);
                self.DownloadFileAsync(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 4)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Object a3;
                // The token at index 4 is read as System.Object and returned by WebClient in the
                // completion event arguments.
                SLua.LuaObject.checkType<System.Object>(l, 4, out a3);
                self.DownloadFileAsync(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            // Heights other than 3 or 4 fall through to the false-and-message result.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            // Only errors thrown while starting the download are caught here.
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Starts WebClient.DownloadStringAsync, choosing between (client, Uri) and (client, Uri,
    /// token) purely by stack height. The decoded text is delivered by WebClient's completion
    /// event, not by this function, which pushes only true.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int DownloadStringAsync(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // Height 2: no token is passed.
            if (argc == 2)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                // Decoding happens later, with the Encoding property in effect when WebClient
                // completes the download.
                self.DownloadStringAsync(a1);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 3)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.Object a2;
                // The token is accepted as any object and passed through to DownloadStringAsync.
                SLua.LuaObject.checkType<System.Object>(l, 3, out a2);
                self.DownloadStringAsync(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            // Other heights produce false and a message.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Starts WebClient.OpenReadAsync. The stream it opens reaches scripts only through WebClient's
    /// completion event, since this function pushes only true. The overload is chosen by height: 2
    /// for the address alone, 3 with a token.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenReadAsync(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // Dispatch by count: the address at index 2 is assumed to be a Uri without a prior
            // type test.
            if (argc == 2)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                self.OpenReadAsync(a1);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 3)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.Object a2;
                SLua.LuaObject.checkType<System.Object>(l, 3, out a2);
                // The token variant, with the token read as System.Object from index 3.
                self.OpenReadAsync(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            // Heights other than 2 or 3 give false and a message.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Starts WebClient.OpenWriteAsync and chooses among three counts: 2 for (address), 3 for
    /// (address, method) and 4 for (address, method, token). A height-3 call always treats index 3
    /// as the method string, never as a token. So passing a token requires filling the method slot
    /// first.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int OpenWriteAsync(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // Address only: WebClient uses its default upload method.
            if (argc == 2)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                self.OpenWriteAsync(a1);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 3)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                // Index 3 is read as the method string; for example, client:OpenWriteAsync(uri,
                // "PUT").
                SLua.LuaObject.checkType(l, 3, out a2);
                self.OpenWriteAsync(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 4)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Object a3;
                // With four values, the token sits at index 4, after the method.
                SLua.LuaObject.checkType<System.Object>(l, 4, out a3);
                self.OpenWriteAsync(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            // Heights outside 2 to 4 give false and a message.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Starts WebClient.UploadDataAsync, dispatching by height: 3 is (Uri, data), 4 is (Uri,
    /// method, data) and 5 adds a token. The data index moves from 3 to 4 once a method is
    /// supplied. The server's response arrives through WebClient's completion event, not here.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int UploadDataAsync(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            // For example, client:UploadDataAsync(uri, bytes) gives a height of 3, with the data
            // at index 3.
            if (argc == 3)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.Byte[] a2;
                // The body is read as a byte array with checkArray, as in the blocking UploadData.
                SLua.LuaObject.checkArray<byte>(l, 3, out a2);
                self.UploadDataAsync(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 4)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Byte[] a3;
                // With a method string at index 3, the data moves to index 4.
                SLua.LuaObject.checkArray<byte>(l, 4, out a3);
                self.UploadDataAsync(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 5)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Byte[] a3;
                SLua.LuaObject.checkArray<byte>(l, 4, out a3);
                System.Object a4;
                // Height 5: the token is at index 5, after address, method and data.
                SLua.LuaObject.checkType<System.Object>(l, 5, out a4);
                self.UploadDataAsync(a1, a2, a3, a4);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            // Heights other than 3, 4 or 5 return false and a message.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Starts WebClient.UploadFileAsync. Height 3 is (Uri, file path), 4 is (Uri, method, file
    /// path) and 5 adds a token. The file path is always the last string, so it moves from index 3
    /// to 4 when a method is given.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int UploadFileAsync(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            if (argc == 3)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                // Without a method, index 3 is the file to send.
                SLua.LuaObject.checkType(l, 3, out a2);
                self.UploadFileAsync(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 4)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.String a3;
                // With a method at index 3, the file path comes from index 4.
                SLua.LuaObject.checkType(l, 4, out a3);
                self.UploadFileAsync(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 5)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.String a3;
                SLua.LuaObject.checkType(l, 4, out a3);
                System.Object a4;
                // The token is read from index 5 as System.Object.
                SLua.LuaObject.checkType<System.Object>(l, 5, out a4);
                self.UploadFileAsync(a1, a2, a3, a4);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            // Any other height gives false and a message.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Starts WebClient.UploadStringAsync. Height 3 is (Uri, data), 4 is (Uri, method, data) and 5
    /// adds a token. With height 4, index 3 is always taken as the method and index 4 as the data,
    /// so the two strings must be given in that order.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int UploadStringAsync(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            if (argc == 3)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                // The text to send, encoded later by WebClient with the Encoding property.
                SLua.LuaObject.checkType(l, 3, out a2);
                self.UploadStringAsync(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 4)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.String a3;
                // The data comes from index 4 because index 3 holds the method.
                SLua.LuaObject.checkType(l, 4, out a3);
                self.UploadStringAsync(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 5)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.String a3;
                SLua.LuaObject.checkType(l, 4, out a3);
                System.Object a4;
                // The token at index 5 is passed through as System.Object.
                SLua.LuaObject.checkType<System.Object>(l, 5, out a4);
                self.UploadStringAsync(a1, a2, a3, a4);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            // Unmatched heights return false and a message.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Starts WebClient.UploadValuesAsync. Height 3 is (Uri, collection), 4 is (Uri, method,
    /// collection) and 5 adds a token. The NameValueCollection is read from index 3 or 4, depending
    /// on whether a method string is present.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int UploadValuesAsync(System.IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);
            if (argc == 3)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.Collections.Specialized.NameValueCollection a2;
                // Without a method, the collection is at index 3.
                SLua.LuaObject.checkType<System.Collections.Specialized.NameValueCollection>(l, 3, out a2);
                self.UploadValuesAsync(a1, a2);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 4)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Collections.Specialized.NameValueCollection a3;
                // With a method at index 3, the collection is read from index 4.
                SLua.LuaObject.checkType<System.Collections.Specialized.NameValueCollection>(l, 4, out a3);
                self.UploadValuesAsync(a1, a2, a3);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            else if (argc == 5)
            {
                System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
                System.Uri a1;
                SLua.LuaObject.checkType<System.Uri>(l, 2, out a1);
                System.String a2;
                SLua.LuaObject.checkType(l, 3, out a2);
                System.Collections.Specialized.NameValueCollection a3;
                SLua.LuaObject.checkType<System.Collections.Specialized.NameValueCollection>(l, 4, out a3);
                System.Object a4;
                // The token at index 5 identifies this operation in the completion event
                // arguments.
                SLua.LuaObject.checkType<System.Object>(l, 5, out a4);
                self.UploadValuesAsync(a1, a2, a3, a4);
                SLua.LuaObject.pushValue(l, true);
                return 1;
            }
            // Other heights return false and a message.
            SLua.LuaObject.pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Property getters read only the receiver and push two values, the flag and the current
    /// property value. This one returns BaseAddress, the prefix WebClient combines with relative
    /// string addresses.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_BaseAddress(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.BaseAddress);
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Setters read the new value from index 2 and push only the flag. BaseAddress is read as a
    /// string. WebClient throws ArgumentException for text it cannot parse as a URI, and the catch
    /// passes that exception to error.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_BaseAddress(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            System.String v;
            SLua.LuaObject.checkType(l, 2, out v);
            // Later calls that take a relative string address resolve it against this value.
            self.BaseAddress = v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Returns the RequestCachePolicy object the client uses for its requests.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_CachePolicy(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.CachePolicy);
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Reads a RequestCachePolicy from index 2 and assigns it to the client.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_CachePolicy(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            System.Net.Cache.RequestCachePolicy v;
            SLua.LuaObject.checkType<System.Net.Cache.RequestCachePolicy>(l, 2, out v);
            self.CachePolicy = v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Returns whether the client sends the default credentials of the current process.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_UseDefaultCredentials(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.UseDefaultCredentials);
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Reads a boolean from index 2 with the non-generic checkType overload.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_UseDefaultCredentials(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            System.Boolean v;
            SLua.LuaObject.checkType(l, 2, out v);
            // Setting UseDefaultCredentials changes the Credentials that WebClient uses for later
            // requests.
            self.UseDefaultCredentials = v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Pushes the client's current ICredentials after the flag.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_Credentials(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.Credentials);
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Accepts any ICredentials implementation from index 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_Credentials(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            System.Net.ICredentials v;
            SLua.LuaObject.checkType<System.Net.ICredentials>(l, 2, out v);
            self.Credentials = v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Pushes the client's request header collection.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_Headers(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.Headers);
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Replaces the request header collection with the WebHeaderCollection read from index 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_Headers(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            System.Net.WebHeaderCollection v;
            SLua.LuaObject.checkType<System.Net.WebHeaderCollection>(l, 2, out v);
            self.Headers = v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Pushes the NameValueCollection of query pairs that WebClient appends to request addresses.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_QueryString(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.QueryString);
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Replaces the query-string collection with the one at index 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_QueryString(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            System.Collections.Specialized.NameValueCollection v;
            SLua.LuaObject.checkType<System.Collections.Specialized.NameValueCollection>(l, 2, out v);
            self.QueryString = v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Pushes the headers of the response to the last completed request. No setter exists, and reg
    /// registers a null setter for this property.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_ResponseHeaders(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.ResponseHeaders);
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Pushes the Encoding used by the string-based upload and download methods.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_Encoding(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.Encoding);
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Reads an Encoding from index 2. The new value affects later DownloadString and UploadString
    /// calls and their Async forms.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_Encoding(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            System.Text.Encoding v;
            SLua.LuaObject.checkType<System.Text.Encoding>(l, 2, out v);
            self.Encoding = v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Pushes the IWebProxy the client routes requests through.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_Proxy(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.Proxy);
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Assigns the IWebProxy read from index 2 to the client.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_Proxy(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            System.Net.IWebProxy v;
            SLua.LuaObject.checkType<System.Net.IWebProxy>(l, 2, out v);
            self.Proxy = v;
            SLua.LuaObject.pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Tells scripts whether an operation started through the Async bindings is still running.
    /// WebClient throws NotSupportedException when another operation starts on a busy instance, and
    /// the bindings' catch blocks hand that exception to error.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_IsBusy(System.IntPtr l)
    {
        try
        {
            System.Net.WebClient self = (System.Net.WebClient)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, self.IsBusy);
            return 2;
        }
        catch (Exception e)
        {
            return SLua.LuaObject.error(l, e);
        }
    }
    /// <summary>
    /// Builds the Lua-side type for WebClient. getTypeTable opens the table under the name
    /// "System.Net.WebClient", each addMember call attaches a method or property, and
    /// createTypeMetatable finishes with the constructor and base type. The calls run in this order
    /// so that every member is attached before the metatable is created.
    /// </summary>
    public static void reg(System.IntPtr l)
    {
        SLua.LuaObject.getTypeTable(l, "System.Net.WebClient");
        // Methods are registered by delegate alone, with no name string, unlike the property
        // entries below that give an explicit name.
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(DownloadData));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(DownloadFile));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(OpenRead));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(OpenWrite));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(UploadData));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(UploadFile));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(UploadValues));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(DownloadString));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(UploadString));
        // CancelAsync is registered alongside the blocking and Async methods. All of them act on
        // the receiver passed from Lua.
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(CancelAsync));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(DownloadDataAsync));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(DownloadFileAsync));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(DownloadStringAsync));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(OpenReadAsync));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(OpenWriteAsync));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(UploadDataAsync));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(UploadFileAsync));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(UploadStringAsync));
        SLua.LuaObject.addMember(l, new LuaInterface.LuaCSFunction(UploadValuesAsync));
        // Property entries pair a getter and a setter under the given name, and every entry passes
        // true as the final argument.
        SLua.LuaObject.addMember(l, "BaseAddress", new LuaInterface.LuaCSFunction(get_BaseAddress), new LuaInterface.LuaCSFunction(set_BaseAddress), true);
        SLua.LuaObject.addMember(l, "CachePolicy", new LuaInterface.LuaCSFunction(get_CachePolicy), new LuaInterface.LuaCSFunction(set_CachePolicy), true);
        SLua.LuaObject.addMember(l, "UseDefaultCredentials", new LuaInterface.LuaCSFunction(get_UseDefaultCredentials), new LuaInterface.LuaCSFunction(set_UseDefaultCredentials), true);
        SLua.LuaObject.addMember(l, "Credentials", new LuaInterface.LuaCSFunction(get_Credentials), new LuaInterface.LuaCSFunction(set_Credentials), true);
        SLua.LuaObject.addMember(l, "Headers", new LuaInterface.LuaCSFunction(get_Headers), new LuaInterface.LuaCSFunction(set_Headers), true);
        SLua.LuaObject.addMember(l, "QueryString", new LuaInterface.LuaCSFunction(get_QueryString), new LuaInterface.LuaCSFunction(set_QueryString), true);
        // The null setter leaves ResponseHeaders readable but not assignable from Lua, matching
        // WebClient, where this property only has a getter.
        SLua.LuaObject.addMember(l, "ResponseHeaders", new LuaInterface.LuaCSFunction(get_ResponseHeaders), null, true);
        SLua.LuaObject.addMember(l, "Encoding", new LuaInterface.LuaCSFunction(get_Encoding), new LuaInterface.LuaCSFunction(set_Encoding), true);
        SLua.LuaObject.addMember(l, "Proxy", new LuaInterface.LuaCSFunction(get_Proxy), new LuaInterface.LuaCSFunction(set_Proxy), true);
        // IsBusy is also registered with a null setter, so scripts can only read it.
        SLua.LuaObject.addMember(l, "IsBusy", new LuaInterface.LuaCSFunction(get_IsBusy), null, true);
        // Installs constructor as the way to create clients from Lua. It also names
        // System.ComponentModel.Component, WebClient's .NET base class, as the parent type.
        SLua.LuaObject.createTypeMetatable(l, new LuaInterface.LuaCSFunction(constructor), typeof(System.Net.WebClient), typeof(System.ComponentModel.Component));
    }
}
