/*
 * Exposes ExternalInterface to Lua through SLua. Each wrapper takes the Lua state pointer, reads
 * its arguments off the Lua stack, calls the matching ExternalInterface member, then pushes true
 * followed by any results, and returns how many values it pushed. An exception thrown while
 * reading arguments or inside the called member is caught and passed to error, whose return value
 * becomes the result count. reg ties the wrappers together: it opens the type table named
 * ExternalInterface, adds every method wrapper and property accessor, and then builds the
 * metatable with MonoBehaviour as the base type.
 */
using System;
using LuaInterface;
using SLua;
using UnityEngine;

/// <summary>
/// Keeps no fields of its own. The stack helpers used throughout (checkSelf, checkType, pushValue,
/// error, addMember, matchType) come from the LuaObject base.
/// </summary>
public class Lua_ExternalInterface : LuaObject
{
		/// <summary>
		/// The attribute marks the method as a native callback matching LuaCSFunction, which
		/// ahead-of-time compiled platforms need before native Lua can call a managed static
		/// method.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int androidCallBack(IntPtr l)
		{
				try {
						// This is an instance wrapper, so index 1 holds the ExternalInterface
						// object and the string argument is read from index 2. The _s wrappers
						// below have no self, so their arguments start at index 1.
						ExternalInterface self = (ExternalInterface)checkSelf(l);
						string ret;
						checkType(l, 2, out ret);
						self.androidCallBack(ret);
						// Only the success flag goes back to Lua; nothing from the call itself is
						// pushed, so the result count is 1.
						pushValue(l, true);
						return 1;

				} catch (Exception e) {
						// Every wrapper ends in this same catch: the exception is handed to error,
						// and its return value is what the Lua side receives as the result count.
						return error(l, e);
				}
		}
	
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int PayNotificationCallBack(IntPtr l)
		{
				try {
						// This has the same layout as androidCallBack: self at index 1 and the
						// JSON text at index 2, so Lua must call it on an instance.
						ExternalInterface self = (ExternalInterface)checkSelf(l);
						string jsonString;
						checkType(l, 2, out jsonString);
						self.PayNotificationCallBack(jsonString);
						pushValue(l, true);
						return 1;

				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int iosCallBack_s(IntPtr l)
		{
				try {
						int a1;
						// Argument order matters: the int is read from index 1 and the string from
						// index 2, matching the order of iosCallBack's parameters.
						checkType(l, 1, out a1);
						string a2;
						checkType(l, 2, out a2);
						ExternalInterface.iosCallBack(a1, a2);
						pushValue(l, true);
						return 1;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int getIMEI_s(IntPtr l)
		{
				try {
						// Two values are returned, the flag and the string, hence return 2; a Lua
						// caller receives true followed by the value.
						string ret = ExternalInterface.getIMEI();
						pushValue(l, true);
						pushValue(l, ret);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int CopyToClipboard_s(IntPtr l)
		{
				try {
						string inStr;
						// The single string at index 1 is passed through unchanged, and only the
						// flag is pushed back.
						checkType(l, 1, out inStr);
						ExternalInterface.CopyToClipboard(inStr);
						pushValue(l, true);
						return 1;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int SetJPushAliasAndTags_s(IntPtr l)
		{
				try {
						string a1;
						// The four strings are read by position, 1 to 4, and passed on in that
						// same order, so swapping arguments in Lua swaps them in the call.
						checkType(l, 1, out a1);
						string a2;
						checkType(l, 2, out a2);
						string a3;
						checkType(l, 3, out a3);
						string a4;
						checkType(l, 4, out a4);
						ExternalInterface.SetJPushAliasAndTags(a1, a2, a3, a4);
						pushValue(l, true);
						return 1;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int callExtern_s(IntPtr l)
		{
				try {
						// argc is the number of values on the stack. It feeds both matchType calls
						// and the three-argument fallback test.
						int argc = LuaDLL.lua_gettop(l);
						// Overloads are tried in order: (int, string) first, then (int, callback),
						// then any three arguments. For example, callExtern(7, "x") takes this
						// branch, callExtern(7, f) with a Lua function takes the next, and
						// callExtern(7, f, "x") takes the third.
						if (matchType(l, argc, 1, typeof(int), typeof(string))) {
								int a1;
								checkType(l, 1, out a1);
								string a2;
								checkType(l, 2, out a2);
								ExternalInterface.callExtern(a1, a2);
								pushValue(l, true);
								return 1;
						} else if (matchType(l, argc, 1, typeof(int), typeof(ExternalInterfaceCallback))) {
								int a1;
								checkType(l, 1, out a1);
								ExternalInterfaceCallback a2;
								// checkDelegate turns the Lua value at index 2 into an
								// ExternalInterfaceCallback delegate, which is then handed to the
								// second callExtern overload.
								LuaDelegation.checkDelegate(l, 2, out a2);

								ExternalInterface.callExtern(a1, a2);
								pushValue(l, true);
								return 1;
						} else if (argc == 3) {
								int a1;
								checkType(l, 1, out a1);
								ExternalInterfaceCallback a2;
								LuaDelegation.checkDelegate(l, 2, out a2);
								string a3;
								checkType(l, 3, out a3);

								ExternalInterface.callExtern(a1, a2, a3);
								pushValue(l, true);
								return 1;
						}
						// No branch matched, for instance a call with a single argument. In that
						// case false and a message are pushed as two values instead of going
						// through error.
						pushValue(l, false);
						LuaDLL.lua_pushstring(l, "No matched override function to call");
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int checkAgent_s(IntPtr l)
		{
				try {
						// checkAgent takes no arguments, and nothing is read from the stack, so
						// any values Lua passes are ignored.
						ExternalInterface.checkAgent();
						pushValue(l, true);
						return 1;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int encryptSHA_s(IntPtr l)
		{
				try {
						string a1;
						checkType(l, 1, out a1);
						// The hashed result from encryptSHA is pushed after the flag, so Lua
						// receives true and then the string.
						string ret = ExternalInterface.encryptSHA(a1);
						pushValue(l, true);
						pushValue(l, ret);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int sendPush_s(IntPtr l)
		{
				try {
						string jsonString;
						checkType(l, 1, out jsonString);
						// The JSON text is read from index 1 and forwarded unchanged; only the
						// success flag is returned.
						ExternalInterface.sendPush(jsonString);
						pushValue(l, true);
						return 1;
				} catch (Exception e) {
						return error(l, e);
				}
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int FinishPush_s(IntPtr l)
		{
				try {
						string jsonString;
						checkType(l, 1, out jsonString);
						// This has the same shape as sendPush: one string from index 1, with only
						// the flag returned.
						ExternalInterface.FinishPush(jsonString);
						pushValue(l, true);
						return 1;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMD_UNITY_AND_IOS_FACEBOOK_LOGIN(IntPtr l)
		{
				try {
						// This is a property getter for a fixed value. It pushes true and a string
						// literal written here rather than reading anything from
						// ExternalInterface, so Lua reads exactly this text.
						pushValue(l, true);
						pushValue(l, "facebooklogin");
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}
	
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMD_UNITY_AND_IOS_FACEBOOK_INVITE_ALL(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, "inviteall");
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMD_UNITY_AND_IOS_FACEBOOK_INVITE(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, "invite");
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMD_UNITY_AND_IOS_FACEBOOK_SEND_FEED(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, "publish_feed");
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_AF_REGISTRATION(IntPtr l)
		{
				try {
						pushValue(l, true);
						// The AF_ getters push strings, while the CMD_UNITY_AF_ getters further
						// down push integers; they are separate members with separate values.
						pushValue(l, "registration");
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_AF_PURCHASE(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, "purchase");
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_AF_GAME_ROUNDS(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, "rounds");
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS(IntPtr l)
		{
				try {
						pushValue(l, true);
						// The integer id getters follow the same pattern as the string ones. These
						// values run 0 to 9 and then 10 to 18 with gaps after that, and no two
						// getters in this class push the same number.
						pushValue(l, 0);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_FACEBOOK_LOGIN(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 1);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_FACEBOOK_INVITE_ALL(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 2);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_FACEBOOK_INVITE(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 3);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_FACEBOOK_SEND_FEED(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 4);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_UPLOAD_PICTURE(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 5);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_GET_IAP_LIST(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 6);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_PAY_ITEM(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 7);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_PAY_ITEM_CHECK(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 8);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_STAT(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 9);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_ALIPAY(IntPtr l)
		{
				try {
						pushValue(l, true);
						// This value does not follow its neighbours: it pushes 150 while the
						// getters around it push 9 and 10.
						pushValue(l, 150);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_QQ_LOGIN(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 10);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_QQ_INVITE(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 11);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_QQ_QZONE_SHARE(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 12);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_QQ_WEIBO_SHARE(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 13);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_GET_CURRENT_LOCAL_COUNTRY(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 14);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_SV_HUD_SHOW(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 15);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_SV_HUD_DISMISS(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 16);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_APPURL_CHECK(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 17);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_RUN_APP(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 18);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_RATE_APP(IntPtr l)
		{
				try {
						pushValue(l, true);
						// From here the ids skip values: 30, then 37, 40, 45 and 46.
						pushValue(l, 30);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_CALL_ADDTHIS(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 37);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_PUSH_TAG(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 40);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_FACEBOOK_LOGOUT(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 45);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_UNITY_AND_IOS_QQ_LOGOUT(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 46);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMD_UNITY_AF_REGISTRATION(IntPtr l)
		{
				try {
						pushValue(l, true);
						// These three push 47, 48 and 49, continuing after the logout ids at 45
						// and 46.
						pushValue(l, 47);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMD_UNITY_AF_PURCHASE(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 48);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMD_UNITY_AF_GAME_ROUNDS(IntPtr l)
		{
				try {
						pushValue(l, true);
						pushValue(l, 49);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CMDID_SHOW_APP_PAGE(IntPtr l)
		{
				try {
						pushValue(l, true);
						// This pushes 200, the largest id registered here.
						pushValue(l, 200);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_isInited(IntPtr l)
		{
				try {
						pushValue(l, true);
						// The static field is read on every access, so Lua sees the current value,
						// including changes made from C#.
						pushValue(l, ExternalInterface.isInited);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}
	
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int set_isInited(IntPtr l)
		{
				try {
						bool v;
						// The new value is read from index 2, assigned directly to the static
						// field, and only the flag is pushed back.
						checkType(l, 2, out v);
						ExternalInterface.isInited = v;
						pushValue(l, true);
						return 1;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int get_CyradorUDID(IntPtr l)
		{
				try {
						pushValue(l, true);
						// The value is read on each access. No setter is registered for it in reg,
						// so it is read-only from Lua.
						pushValue(l, ExternalInterface.CyradorUDID);
						return 2;
				} catch (Exception e) {
						return error(l, e);
				}
		}

		public static void reg(IntPtr l)
		{
				// getTypeTable must come first: each addMember call adds to the table it opens,
				// and createTypeMetatable at the end completes it, so any new member has to be
				// added between the two.
				getTypeTable(l, "ExternalInterface");
				// These are plain function members. androidCallBack and PayNotificationCallBack
				// read self through checkSelf, while the _s wrappers do not, so only the first two
				// need an instance.
				addMember(l, androidCallBack);
				addMember(l, PayNotificationCallBack);
				addMember(l, iosCallBack_s);
				addMember(l, getIMEI_s);
				addMember(l, CopyToClipboard_s);
				addMember(l, SetJPushAliasAndTags_s);
				addMember(l, callExtern_s);
				addMember(l, checkAgent_s);
				addMember(l, encryptSHA_s);
				addMember(l, sendPush_s);
				addMember(l, FinishPush_s);
				// Named properties are registered with a getter, a setter (null leaves the
				// property with no setter), and a final false flag, which every property in this
				// class shares.
				addMember(l, "CMD_UNITY_AND_IOS_FACEBOOK_LOGIN", get_CMD_UNITY_AND_IOS_FACEBOOK_LOGIN, null, false);
				addMember(l, "CMD_UNITY_AND_IOS_FACEBOOK_INVITE_ALL", get_CMD_UNITY_AND_IOS_FACEBOOK_INVITE_ALL, null, false);
				addMember(l, "CMD_UNITY_AND_IOS_FACEBOOK_INVITE", get_CMD_UNITY_AND_IOS_FACEBOOK_INVITE, null, false);
				addMember(l, "CMD_UNITY_AND_IOS_FACEBOOK_SEND_FEED", get_CMD_UNITY_AND_IOS_FACEBOOK_SEND_FEED, null, false);
				addMember(l, "AF_REGISTRATION", get_AF_REGISTRATION, null, false);
				addMember(l, "AF_PURCHASE", get_AF_PURCHASE, null, false);
				addMember(l, "AF_GAME_ROUNDS", get_AF_GAME_ROUNDS, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS", get_CMDID_UNITY_AND_IOS, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_FACEBOOK_LOGIN", get_CMDID_UNITY_AND_IOS_FACEBOOK_LOGIN, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_FACEBOOK_INVITE_ALL", get_CMDID_UNITY_AND_IOS_FACEBOOK_INVITE_ALL, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_FACEBOOK_INVITE", get_CMDID_UNITY_AND_IOS_FACEBOOK_INVITE, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_FACEBOOK_SEND_FEED", get_CMDID_UNITY_AND_IOS_FACEBOOK_SEND_FEED, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_UPLOAD_PICTURE", get_CMDID_UNITY_AND_IOS_UPLOAD_PICTURE, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_GET_IAP_LIST", get_CMDID_UNITY_AND_IOS_GET_IAP_LIST, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_PAY_ITEM", get_CMDID_UNITY_AND_IOS_PAY_ITEM, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_PAY_ITEM_CHECK", get_CMDID_UNITY_AND_IOS_PAY_ITEM_CHECK, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_STAT", get_CMDID_UNITY_AND_IOS_STAT, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_ALIPAY", get_CMDID_UNITY_AND_IOS_ALIPAY, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_QQ_LOGIN", get_CMDID_UNITY_AND_IOS_QQ_LOGIN, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_QQ_INVITE", get_CMDID_UNITY_AND_IOS_QQ_INVITE, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_QQ_QZONE_SHARE", get_CMDID_UNITY_AND_IOS_QQ_QZONE_SHARE, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_QQ_WEIBO_SHARE", get_CMDID_UNITY_AND_IOS_QQ_WEIBO_SHARE, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_GET_CURRENT_LOCAL_COUNTRY", get_CMDID_UNITY_AND_IOS_GET_CURRENT_LOCAL_COUNTRY, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_SV_HUD_SHOW", get_CMDID_UNITY_AND_IOS_SV_HUD_SHOW, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_SV_HUD_DISMISS", get_CMDID_UNITY_AND_IOS_SV_HUD_DISMISS, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_APPURL_CHECK", get_CMDID_UNITY_AND_IOS_APPURL_CHECK, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_RUN_APP", get_CMDID_UNITY_AND_IOS_RUN_APP, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_RATE_APP", get_CMDID_UNITY_AND_IOS_RATE_APP, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_CALL_ADDTHIS", get_CMDID_UNITY_AND_IOS_CALL_ADDTHIS, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_PUSH_TAG", get_CMDID_UNITY_AND_IOS_PUSH_TAG, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_FACEBOOK_LOGOUT", get_CMDID_UNITY_AND_IOS_FACEBOOK_LOGOUT, null, false);
				addMember(l, "CMDID_UNITY_AND_IOS_QQ_LOGOUT", get_CMDID_UNITY_AND_IOS_QQ_LOGOUT, null, false);
				addMember(l, "CMD_UNITY_AF_REGISTRATION", get_CMD_UNITY_AF_REGISTRATION, null, false);
				addMember(l, "CMD_UNITY_AF_PURCHASE", get_CMD_UNITY_AF_PURCHASE, null, false);
				addMember(l, "CMD_UNITY_AF_GAME_ROUNDS", get_CMD_UNITY_AF_GAME_ROUNDS, null, false);
				addMember(l, "CMDID_SHOW_APP_PAGE", get_CMDID_SHOW_APP_PAGE, null, false);
				// isInited is the only property registered with a setter, so it is the only one
				// Lua can assign.
				addMember(l, "isInited", get_isInited, set_isInited, false);
				addMember(l, "CyradorUDID", get_CyradorUDID, null, false);
				// typeof(MonoBehaviour) is passed as the base type of ExternalInterface for this
				// binding. This call closes the registration begun by getTypeTable, so it must
				// stay last.
				createTypeMetatable(l, null, typeof(ExternalInterface), typeof(MonoBehaviour));
		}
}
