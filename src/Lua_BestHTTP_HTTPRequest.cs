/*
 * Exposes one HTTP request class to Lua scripts through a set of static callbacks that Lua calls
 * with a raw state pointer. Each callback reads its arguments from the Lua stack, with the request
 * object in slot 1 for instance members. It then calls the matching member of the wrapped request
 * and pushes a true flag followed by any result. The return value tells Lua how many values were
 * pushed. Exceptions are caught in every callback and passed to error. The reg method binds all
 * the callbacks and the constructor to a single Lua type name, so none of them can be reached from
 * Lua until reg has run on that state.
 */
using System;
using LuaInterface;
using SLua;

/// <summary>
/// Holds only static callbacks and no instance state. The unqualified helpers such as checkSelf,
/// checkType, pushValue, pushEnum and error are not defined here, so they come from the LuaObject
/// base class. Each callback carries MonoPInvokeCallback so that it can be handed to native Lua
/// code as a LuaCSFunction.
/// </summary>
public class Lua_BestHTTP_HTTPRequest : LuaObject
{
    /// <summary>
    /// Empty, because every member of the wrapper is static. Nothing in the shown code creates an
    /// instance of it.
    /// </summary>
    public Lua_BestHTTP_HTTPRequest()
    {
    }

    /// <summary>
    /// Builds a request from Lua by choosing one of eight constructor overloads. The choice depends
    /// on how many values are on the stack and on their types. Slot 1 is not a constructor
    /// argument, so real arguments start at index 2 and argc is always one more than the number of
    /// values the script passed. On success it returns two results: true and the new request.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l)
    {
        try
        {
            // Counts every value on the stack, including slot 1. For example, a call with only a
            // Uri gives argc 2, and a call with a Uri, a method, two booleans and a handler gives
            // argc 6.
            int argc = LuaDLL.lua_gettop(l);
            BestHTTP.HTTPRequest o;

            // Chosen by count alone, because only one overload takes a single argument. If the
            // value is not a Uri, checkType throws. The catch block then turns that exception into
            // a Lua error instead of trying another branch.
            if (argc == 2)
            {
                System.Uri a1;
                checkType<System.Uri>(l, 2, out a1);
                o = new BestHTTP.HTTPRequest(a1);
                // The true flag always comes first and the object second. Lua callers that read
                // results in order therefore get the success marker before the request, and return
                // 2 matches the two pushes.
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            else if (matchType(l, argc, 2, typeof(System.Uri), typeof(BestHTTP.OnRequestFinishedDelegate)))
            {
                System.Uri a1;
                checkType<System.Uri>(l, 2, out a1);
                BestHTTP.OnRequestFinishedDelegate a2;
                LuaDelegation.checkDelegate(l, 3, out a2);
                o = new BestHTTP.HTTPRequest(a1, a2);
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            else if (matchType(l, argc, 2, typeof(System.Uri), typeof(bool), typeof(BestHTTP.OnRequestFinishedDelegate)))
            {
                System.Uri a1;
                checkType<System.Uri>(l, 2, out a1);
                System.Boolean a2;
                checkType(l, 3, out a2);
                BestHTTP.OnRequestFinishedDelegate a3;
                LuaDelegation.checkDelegate(l, 4, out a3);
                o = new BestHTTP.HTTPRequest(a1, a2, a3);
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            else if (matchType(l, argc, 2, typeof(System.Uri), typeof(bool), typeof(bool), typeof(BestHTTP.OnRequestFinishedDelegate)))
            {
                System.Uri a1;
                checkType<System.Uri>(l, 2, out a1);
                System.Boolean a2;
                checkType(l, 3, out a2);
                System.Boolean a3;
                checkType(l, 4, out a3);
                BestHTTP.OnRequestFinishedDelegate a4;
                LuaDelegation.checkDelegate(l, 5, out a4);
                o = new BestHTTP.HTTPRequest(a1, a2, a3, a4);
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            else if (matchType(l, argc, 2, typeof(System.Uri), typeof(BestHTTP.HTTPMethods)))
            {
                System.Uri a1;
                checkType<System.Uri>(l, 2, out a1);
                BestHTTP.HTTPMethods a2;
                checkEnum<BestHTTP.HTTPMethods>(l, 3, out a2);
                o = new BestHTTP.HTTPRequest(a1, a2);
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            else if (matchType(l, argc, 2, typeof(System.Uri), typeof(BestHTTP.HTTPMethods), typeof(BestHTTP.OnRequestFinishedDelegate)))
            {
                System.Uri a1;
                checkType<System.Uri>(l, 2, out a1);
                BestHTTP.HTTPMethods a2;
                checkEnum<BestHTTP.HTTPMethods>(l, 3, out a2);
                BestHTTP.OnRequestFinishedDelegate a3;
                LuaDelegation.checkDelegate(l, 4, out a3);
                o = new BestHTTP.HTTPRequest(a1, a2, a3);
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            else if (matchType(l, argc, 2, typeof(System.Uri), typeof(BestHTTP.HTTPMethods), typeof(bool), typeof(BestHTTP.OnRequestFinishedDelegate)))
            {
                System.Uri a1;
                checkType<System.Uri>(l, 2, out a1);
                BestHTTP.HTTPMethods a2;
                checkEnum<BestHTTP.HTTPMethods>(l, 3, out a2);
                System.Boolean a3;
                checkType(l, 4, out a3);
                BestHTTP.OnRequestFinishedDelegate a4;
                LuaDelegation.checkDelegate(l, 5, out a4);
                o = new BestHTTP.HTTPRequest(a1, a2, a3, a4);
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            else if (argc == 6)
            {
                System.Uri a1;
                checkType<System.Uri>(l, 2, out a1);
                BestHTTP.HTTPMethods a2;
                checkEnum<BestHTTP.HTTPMethods>(l, 3, out a2);
                System.Boolean a3;
                checkType(l, 4, out a3);
                System.Boolean a4;
                checkType(l, 5, out a4);
                BestHTTP.OnRequestFinishedDelegate a5;
                LuaDelegation.checkDelegate(l, 6, out a5);
                o = new BestHTTP.HTTPRequest(a1, a2, a3, a4, a5);
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            // Reached when no branch fits. That happens when the script passes no arguments (argc
            // 1), passes more than five, or passes two to four values whose types match none of
            // the listed patterns.
            return error(l, "New object failed.");
        }
        catch (Exception e)
        {
            // Catches failures from argument conversion and from the request constructors
            // themselves. The exception goes to error, and error's return value becomes this
            // callback's result count.
            return error(l, e);
        }
    }

    /// <summary>
    /// Adds a form field with either two string arguments or two strings plus a text encoding. The
    /// overload is chosen purely by argc: 3 means self, name and value, and 4 adds the Encoding at
    /// index 4.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddField(IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);

            if (argc == 3)
            {
                // checkSelf returns the object in slot 1, and the cast to the request type throws
                // if a script invokes the method on some other object. That exception is caught
                // below.
                BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
                System.String a1;
                checkType(l, 2, out a1);
                System.String a2;
                checkType(l, 3, out a2);
                self.AddField(a1, a2);
                pushValue(l, true);
                return 1;
            }
            else if (argc == 4)
            {
                BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
                System.String a1;
                checkType(l, 2, out a1);
                System.String a2;
                checkType(l, 3, out a2);
                System.Text.Encoding a3;
                checkType<System.Text.Encoding>(l, 4, out a3);
                self.AddField(a1, a2, a3);
                pushValue(l, true);
                return 1;
            }
            // A wrong argument count is not raised as an error here. The callback pushes false and
            // a message string as two normal results, so the Lua caller has to test the first
            // result to notice the failure.
            pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Adds binary data with one of three overloads, chosen by argc alone. 3 passes a name and a
    /// byte array, 4 adds one string, and 5 adds a second string, all read from consecutive slots
    /// starting at index 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddBinaryData(IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);

            if (argc == 3)
            {
                BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
                System.String a1;
                checkType(l, 2, out a1);
                System.Byte[] a2;
                // checkArray converts the Lua value at index 3 into a byte array before the
                // request sees it. A value that cannot be converted throws, and the catch block
                // reports it.
                checkArray(l, 3, out a2);
                self.AddBinaryData(a1, a2);
                pushValue(l, true);
                return 1;
            }
            else if (argc == 4)
            {
                BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
                System.String a1;
                checkType(l, 2, out a1);
                System.Byte[] a2;
                checkArray(l, 3, out a2);
                System.String a3;
                checkType(l, 4, out a3);
                self.AddBinaryData(a1, a2, a3);
                pushValue(l, true);
                return 1;
            }
            else if (argc == 5)
            {
                BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
                System.String a1;
                checkType(l, 2, out a1);
                System.Byte[] a2;
                checkArray(l, 3, out a2);
                System.String a3;
                checkType(l, 4, out a3);
                System.String a4;
                checkType(l, 5, out a4);
                self.AddBinaryData(a1, a2, a3, a4);
                pushValue(l, true);
                return 1;
            }
            // As in AddField, an unsupported count such as a bare call with only self gives the
            // two results false and a message, and nothing is thrown.
            pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Has a single overload, so it does no argc check. It reads a WWWForm from index 2 and hands
    /// it to the request's SetFields.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetFields(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            UnityEngine.WWWForm a1;
            checkType<UnityEngine.WWWForm>(l, 2, out a1);
            self.SetFields(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Passes a form object taken from index 2 to SetForm. Type conversion happens in checkType,
    /// and a mismatch becomes a reported exception.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetForm(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            BestHTTP.Forms.HTTPFormBase a1;
            checkType<BestHTTP.Forms.HTTPFormBase>(l, 2, out a1);
            self.SetForm(a1);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Takes no arguments besides self and returns only the true flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ClearForm(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            self.ClearForm();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Reads a header name from index 2 and a value from index 3, then calls AddHeader. Any string
    /// pair is passed through unchanged, with no checks in this wrapper.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int AddHeader(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.String a1;
            checkType(l, 2, out a1);
            System.String a2;
            checkType(l, 3, out a2);
            self.AddHeader(a1, a2);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Same argument layout as AddHeader but calls SetHeader. How the two calls differ in their
    /// effect on existing values is up to the request class.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetHeader(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.String a1;
            checkType(l, 2, out a1);
            System.String a2;
            checkType(l, 3, out a2);
            self.SetHeader(a1, a2);
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Returns two results: true, then whatever RemoveHeader returns for the given name. That lets
    /// the script see the outcome of the removal as well as success.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RemoveHeader(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.String a1;
            checkType(l, 2, out a1);
            var ret = self.RemoveHeader(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the request's answer for the named header as the second result, after the success
    /// flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int HasHeader(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.String a1;
            checkType(l, 2, out a1);
            var ret = self.HasHeader(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the first value stored for the named header. The second result is whatever
    /// GetFirstHeaderValue returns, converted by pushValue.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetFirstHeaderValue(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.String a1;
            checkType(l, 2, out a1);
            var ret = self.GetFirstHeaderValue(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the request's collection of values for the name as the second result. pushValue
    /// decides how that collection is represented in Lua.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetHeaderValues(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.String a1;
            checkType(l, 2, out a1);
            var ret = self.GetHeaderValues(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Clears all headers through the request and returns only the true flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RemoveHeaders(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            self.RemoveHeaders();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Sets a range header from one or two integers. argc 2 passes a single value from index 2, and
    /// argc 3 passes two values from indices 2 and 3. Any other count gives false plus a message.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetRangeHeader(IntPtr l)
    {
        try
        {
            int argc = LuaDLL.lua_gettop(l);

            if (argc == 2)
            {
                BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
                System.Int32 a1;
                checkType(l, 2, out a1);
                self.SetRangeHeader(a1);
                pushValue(l, true);
                return 1;
            }
            else if (argc == 3)
            {
                BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
                System.Int32 a1;
                checkType(l, 2, out a1);
                System.Int32 a2;
                checkType(l, 3, out a2);
                self.SetRangeHeader(a1, a2);
                pushValue(l, true);
                return 1;
            }
            pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Returns true and the value DumpHeaders produces, so a script can inspect the headers without
    /// calling separate accessors.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int DumpHeaders(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            var ret = self.DumpHeaders();
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Starts the request through Send and returns true plus Send's return value as the second
    /// result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Send(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            var ret = self.Send();
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Calls Abort on the request in slot 1 and returns only the success flag. The effect on a
    /// request in flight depends on the request class.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Abort(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            self.Abort();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Calls the request's Clear and returns the single true flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Clear(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            self.Clear();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Forwards to the request's MoveNext and pushes the result after the flag. Together with Reset
    /// and get_Current, this exposes the request's stepping members to Lua.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int MoveNext(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            var ret = self.MoveNext();
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Calls Reset on the request and returns only the flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Reset(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            self.Reset();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Calls Dispose on the request. The Lua-side object remains reachable afterwards, and later
    /// calls still go through checkSelf to the same request.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Dispose(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            self.Dispose();
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Reads a static value, so there is no checkSelf call and no request object is needed. reg
    /// registers it with the instance flag set to false.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_UploadChunkSize(IntPtr l)
    {
        try
        {
            pushValue(l, true);
            pushValue(l, BestHTTP.HTTPRequest.UploadChunkSize);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Writes the static chunk size for every request at once. It reads the new value from index 2,
    /// the same slot the instance setters use.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_UploadChunkSize(IntPtr l)
    {
        try
        {
            System.Int32 v;
            checkType(l, 2, out v);
            BestHTTP.HTTPRequest.UploadChunkSize = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Updates the upload progress handler. LuaDelegation.checkDelegate converts the Lua value and
    /// returns an operation code that picks replace, add or remove.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_OnUploadProgress(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            BestHTTP.OnUploadProgressDelegate v;
            int op = LuaDelegation.checkDelegate(l, 2, out v);
            // Code 0 replaces the handler, 1 appends with +=, and 2 removes with -=. Any other
            // code leaves the handler unchanged, but the callback still returns true.
            if (op == 0) self.OnUploadProgress = v;
            else if (op == 1) self.OnUploadProgress += v;
            else if (op == 2) self.OnUploadProgress -= v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Same three-way assign, add or remove logic as set_OnUploadProgress, applied to the download
    /// progress handler. reg gives it no getter, so Lua can write this member but not read it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_OnProgress(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            BestHTTP.OnDownloadProgressDelegate v;
            int op = LuaDelegation.checkDelegate(l, 2, out v);
            if (op == 0) self.OnProgress = v;
            else if (op == 1) self.OnProgress += v;
            else if (op == 2) self.OnProgress -= v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Applies the operation code from checkDelegate to the OnUpgraded handler. Like the other
    /// handler members, it is registered with a null getter.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_OnUpgraded(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            BestHTTP.OnRequestFinishedDelegate v;
            int op = LuaDelegation.checkDelegate(l, 2, out v);
            if (op == 0) self.OnUpgraded = v;
            else if (op == 1) self.OnUpgraded += v;
            else if (op == 2) self.OnUpgraded -= v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the request's Uri. reg registers it with a null setter, so Lua scripts can read it
    /// but not assign it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Uri(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Uri);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Enum values cross to Lua as integers. The cast to int before pushEnum means the script sees
    /// the numeric value of the method.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MethodType(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushEnum(l, (int)self.MethodType);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// checkEnum turns the Lua value at index 2 back into the method enum before assignment.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MethodType(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            BestHTTP.HTTPMethods v;
            checkEnum<BestHTTP.HTTPMethods>(l, 2, out v);
            self.MethodType = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the request's raw body bytes through pushValue as the second result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_RawData(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.RawData);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Converts a Lua value to a byte array with checkArray, the same helper AddBinaryData uses,
    /// and then assigns it as RawData.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_RawData(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Byte[] v;
            checkArray(l, 2, out v);
            self.RawData = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the current upload stream object, which may be whatever was last assigned through
    /// set_UploadStream.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_UploadStream(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.UploadStream);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Requires a System.IO.Stream at index 2. checkType converts or rejects the value before the
    /// assignment.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_UploadStream(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.IO.Stream v;
            checkType<System.IO.Stream>(l, 2, out v);
            self.UploadStream = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Reads the boolean that controls disposal of the upload stream and pushes it after the flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_DisposeUploadStream(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.DisposeUploadStream);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Reads a boolean from index 2 and assigns it unchanged. The boolean getters and setters below
    /// all follow this same pattern.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_DisposeUploadStream(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Boolean v;
            checkType(l, 2, out v);
            self.DisposeUploadStream = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the UseUploadStreamLength flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_UseUploadStreamLength(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.UseUploadStreamLength);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_UseUploadStreamLength(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Boolean v;
            checkType(l, 2, out v);
            self.UseUploadStreamLength = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the keep-alive flag as the second result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_IsKeepAlive(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.IsKeepAlive);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_IsKeepAlive(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Boolean v;
            checkType(l, 2, out v);
            self.IsKeepAlive = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the DisableCache flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_DisableCache(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.DisableCache);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_DisableCache(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Boolean v;
            checkType(l, 2, out v);
            self.DisableCache = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the UseStreaming flag. Its setter pairs with StreamFragmentSize below.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_UseStreaming(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.UseStreaming);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_UseStreaming(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Boolean v;
            checkType(l, 2, out v);
            self.UseStreaming = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the integer fragment size used with streaming.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_StreamFragmentSize(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.StreamFragmentSize);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Accepts any Int32 from index 2. No range check is made here, so validation, if any, belongs
    /// to the request's property.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_StreamFragmentSize(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.StreamFragmentSize = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Uses the same operation codes as the progress handlers: 0 replaces the finished callback, 1
    /// adds to it and 2 removes from it. Because reg gives no getter, the current callback cannot
    /// be read back from Lua.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Callback(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            BestHTTP.OnRequestFinishedDelegate v;
            int op = LuaDelegation.checkDelegate(l, 2, out v);
            if (op == 0) self.Callback = v;
            else if (op == 1) self.Callback += v;
            else if (op == 2) self.Callback -= v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the DisableRetry flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_DisableRetry(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.DisableRetry);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_DisableRetry(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Boolean v;
            checkType(l, 2, out v);
            self.DisableRetry = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Read-only from Lua, since reg passes a null setter. It reports whether the request has been
    /// redirected.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_IsRedirected(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.IsRedirected);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Read-only. Pushes the redirect target Uri as the request reports it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_RedirectUri(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.RedirectUri);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Read-only. Pushes CurrentUri, which is a separate property from both Uri and RedirectUri.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_CurrentUri(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.CurrentUri);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Read-only. Pushes the request's Response object, which a script reads after the request has
    /// run.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Response(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Response);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Read-only. Pushes the response held in ProxyResponse.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_ProxyResponse(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.ProxyResponse);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Read-only. Pushes the exception stored on the request, which is separate from any exception
    /// this wrapper catches.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Exception(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Exception);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the object stored in Tag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Tag(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Tag);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Because the target type is System.Object, checkType accepts a wide range of Lua values. The
    /// request then keeps the value unchanged for scripts to read back through get_Tag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Tag(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Object v;
            checkType<System.Object>(l, 2, out v);
            self.Tag = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the request's credentials object.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Credentials(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Credentials);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Requires a Credentials instance at index 2 before assigning it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Credentials(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            BestHTTP.Authentication.Credentials v;
            checkType<BestHTTP.Authentication.Credentials>(l, 2, out v);
            self.Credentials = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Read-only. Pushes HasProxy, a separate property from Proxy, with no setter registered.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_HasProxy(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.HasProxy);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Proxy(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Proxy);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Assigns a proxy object converted from index 2 with checkType.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Proxy(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            BestHTTP.HTTPProxy v;
            checkType<BestHTTP.HTTPProxy>(l, 2, out v);
            self.Proxy = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the redirect limit as an integer.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MaxRedirects(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.MaxRedirects);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Assigns the integer from index 2 directly. Negative or zero values are passed through
    /// unchecked by this wrapper.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MaxRedirects(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.MaxRedirects = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the UseAlternateSSL flag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_UseAlternateSSL(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.UseAlternateSSL);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_UseAlternateSSL(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Boolean v;
            checkType(l, 2, out v);
            self.UseAlternateSSL = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the cookie-enable flag as the second result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_IsCookiesEnabled(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.IsCookiesEnabled);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_IsCookiesEnabled(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Boolean v;
            checkType(l, 2, out v);
            self.IsCookiesEnabled = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the request's cookie list object through pushValue.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Cookies(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Cookies);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Expects a generic List of Cookie objects at index 2. checkType does the conversion, so a
    /// plain Lua table works only if that helper can convert it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Cookies(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Collections.Generic.List<BestHTTP.Cookies.Cookie> v;
            checkType<System.Collections.Generic.List<BestHTTP.Cookies.Cookie>>(l, 2, out v);
            self.Cookies = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the form usage enum as its integer value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_FormUsage(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushEnum(l, (int)self.FormUsage);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Converts index 2 to the form usage enum with checkEnum before assignment.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_FormUsage(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            BestHTTP.Forms.HTTPFormUsage v;
            checkEnum<BestHTTP.Forms.HTTPFormUsage>(l, 2, out v);
            self.FormUsage = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Read-only. Pushes the request state enum as an integer, so scripts compare against numeric
    /// values.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_State(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushEnum(l, (int)self.State);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Read-only. Pushes the integer redirect count.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_RedirectCount(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.RedirectCount);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the connection timeout TimeSpan as the second result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_ConnectTimeout(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.ConnectTimeout);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// TimeSpan is a struct, so this setter uses checkValueType instead of checkType to read it
    /// from index 2.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_ConnectTimeout(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.TimeSpan v;
            checkValueType<System.TimeSpan>(l, 2, out v);
            self.ConnectTimeout = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the overall Timeout TimeSpan.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Timeout(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Timeout);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Reads a TimeSpan with checkValueType, the same way set_ConnectTimeout does, and assigns it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Timeout(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.TimeSpan v;
            checkValueType<System.TimeSpan>(l, 2, out v);
            self.Timeout = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the EnableTimoutForStreaming flag. The member name is used exactly as the request
    /// class spells it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_EnableTimoutForStreaming(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.EnableTimoutForStreaming);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_EnableTimoutForStreaming(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Boolean v;
            checkType(l, 2, out v);
            self.EnableTimoutForStreaming = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the integer priority.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Priority(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Priority);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Assigns the priority from index 2 without any range check in this wrapper.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Priority(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            System.Int32 v;
            checkType(l, 2, out v);
            self.Priority = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the custom certificate verifier object, if one is set.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_CustomCertificateVerifyer(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.CustomCertificateVerifyer);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Requires an ICertificateVerifyer from the BouncyCastle TLS namespace at index 2 and assigns
    /// it to the request.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_CustomCertificateVerifyer(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            Org.BouncyCastle.Crypto.Tls.ICertificateVerifyer v;
            checkType<Org.BouncyCastle.Crypto.Tls.ICertificateVerifyer>(l, 2, out v);
            self.CustomCertificateVerifyer = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Pushes the protocol handler enum as an integer via pushEnum.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_ProtocolHandler(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushEnum(l, (int)self.ProtocolHandler);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Converts index 2 into a SupportedProtocols value with checkEnum.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_ProtocolHandler(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            BestHTTP.SupportedProtocols v;
            checkEnum<BestHTTP.SupportedProtocols>(l, 2, out v);
            self.ProtocolHandler = v;
            pushValue(l, true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Read-only. Pushes the request's Current value after the flag, completing the MoveNext and
    /// Reset group.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Current(IntPtr l)
    {
        try
        {
            BestHTTP.HTTPRequest self = (BestHTTP.HTTPRequest)checkSelf(l);
            pushValue(l, true);
            pushValue(l, self.Current);
            return 2;
        }
        catch (Exception e)
        {
            return error(l, e);
        }
    }

    /// <summary>
    /// Publishes every callback above to a Lua state under one type name. It must run on a state
    /// before any script can create or use a request there.
    /// </summary>
    public static void reg(IntPtr l)
    {
        // Opens the type table for the given name. All the addMember calls below register into it,
        // and createTypeMetatable runs last.
        getTypeTable(l,"BestHTTP.HTTPRequest");
		// Methods are registered by delegate alone. Lua sees each one under the name of the
		// callback, which matches the request member it forwards to.
		addMember(l,AddField);
		addMember(l,AddBinaryData);
		addMember(l,SetFields);
		addMember(l,SetForm);
		addMember(l,ClearForm);
		addMember(l,AddHeader);
		addMember(l,SetHeader);
		addMember(l,RemoveHeader);
		addMember(l,HasHeader);
		addMember(l,GetFirstHeaderValue);
		addMember(l,GetHeaderValues);
		addMember(l,RemoveHeaders);
		addMember(l,SetRangeHeader);
		addMember(l,DumpHeaders);
		addMember(l,Send);
		addMember(l,Abort);
		addMember(l,Clear);
		addMember(l,MoveNext);
		addMember(l,Reset);
		addMember(l,Dispose);
		// Property registrations take a name, a getter, a setter and an instance flag.
		// UploadChunkSize is the only one with the flag false, which matches its getter and setter
		// not calling checkSelf.
		addMember(l,"UploadChunkSize",get_UploadChunkSize,set_UploadChunkSize,false);
		// Passing a null getter makes the handler members write-only from Lua, because scripts can
		// assign, add or remove handlers but cannot read them back.
		addMember(l,"OnUploadProgress",null,set_OnUploadProgress,true);
		addMember(l,"OnProgress",null,set_OnProgress,true);
		addMember(l,"OnUpgraded",null,set_OnUpgraded,true);
		// A null setter makes Uri read-only. The same pattern applies to IsRedirected,
		// RedirectUri, CurrentUri, Response, ProxyResponse, Exception, HasProxy, State,
		// RedirectCount and Current below.
		addMember(l,"Uri",get_Uri,null,true);
		addMember(l,"MethodType",get_MethodType,set_MethodType,true);
		addMember(l,"RawData",get_RawData,set_RawData,true);
		addMember(l,"UploadStream",get_UploadStream,set_UploadStream,true);
		addMember(l,"DisposeUploadStream",get_DisposeUploadStream,set_DisposeUploadStream,true);
		addMember(l,"UseUploadStreamLength",get_UseUploadStreamLength,set_UseUploadStreamLength,true);
		addMember(l,"IsKeepAlive",get_IsKeepAlive,set_IsKeepAlive,true);
		addMember(l,"DisableCache",get_DisableCache,set_DisableCache,true);
		addMember(l,"UseStreaming",get_UseStreaming,set_UseStreaming,true);
		addMember(l,"StreamFragmentSize",get_StreamFragmentSize,set_StreamFragmentSize,true);
		addMember(l,"Callback",null,set_Callback,true);
		addMember(l,"DisableRetry",get_DisableRetry,set_DisableRetry,true);
		addMember(l,"IsRedirected",get_IsRedirected,null,true);
		addMember(l,"RedirectUri",get_RedirectUri,null,true);
		addMember(l,"CurrentUri",get_CurrentUri,null,true);
		addMember(l,"Response",get_Response,null,true);
		addMember(l,"ProxyResponse",get_ProxyResponse,null,true);
		addMember(l,"Exception",get_Exception,null,true);
		addMember(l,"Tag",get_Tag,set_Tag,true);
		addMember(l,"Credentials",get_Credentials,set_Credentials,true);
		addMember(l,"HasProxy",get_HasProxy,null,true);
		addMember(l,"Proxy",get_Proxy,set_Proxy,true);
		addMember(l,"MaxRedirects",get_MaxRedirects,set_MaxRedirects,true);
		addMember(l,"UseAlternateSSL",get_UseAlternateSSL,set_UseAlternateSSL,true);
		addMember(l,"IsCookiesEnabled",get_IsCookiesEnabled,set_IsCookiesEnabled,true);
		addMember(l,"Cookies",get_Cookies,set_Cookies,true);
		addMember(l,"FormUsage",get_FormUsage,set_FormUsage,true);
		addMember(l,"State",get_State,null,true);
		addMember(l,"RedirectCount",get_RedirectCount,null,true);
		addMember(l,"ConnectTimeout",get_ConnectTimeout,set_ConnectTimeout,true);
		addMember(l,"Timeout",get_Timeout,set_Timeout,true);
		addMember(l,"EnableTimoutForStreaming",get_EnableTimoutForStreaming,set_EnableTimoutForStreaming,true);
		addMember(l,"Priority",get_Priority,set_Priority,true);
		addMember(l,"CustomCertificateVerifyer",get_CustomCertificateVerifyer,set_CustomCertificateVerifyer,true);
		addMember(l,"ProtocolHandler",get_ProtocolHandler,set_ProtocolHandler,true);
		addMember(l,"Current",get_Current,null,true);
		// The constructor is not added as a member. It is handed to createTypeMetatable together
		// with the wrapped .NET type, which completes registration after every member has been
		// added.
		createTypeMetatable(l,constructor, typeof(BestHTTP.HTTPRequest));
    }
}
