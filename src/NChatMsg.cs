/*
 * Holds one chat message. The constructor sets defaults and registers nine named fields, in order,
 * with NDataObject's structDefine. Each property reads or writes its value by name through GET and
 * SET with a fallback. The byte constants are the codes the type field carries.
 */
using UnityEngine;
[SLua.CustomLuaClassAttribute]
public class NChatMsg : NDataObject
{	
	/// <summary>
	/// ChatDataHandler treats TYPE_GM as an announcement and ignores TYPE_RESULT_SYSTEM entirely.
	/// </summary>
	public const byte TYPE_ALL = 2;
	public const byte TYPE_WORLD = 1;
	public const byte TYPE_PRIVATE = 0;
	public const byte TYPE_ROOM = 3;
	public const byte TYPE_RESULT_SYSTEM = 200;
	public const byte TYPE_RESULT_BROADCAST = 201;
	public const byte TYPE_GM = 202;

    public const byte TYPE_GAME_BROADCAST = 203;
    public const byte TYPE_BLOCK = 255;

	/// <summary>
	/// objectSrc is ignored and the base receives null; structDefine holds type, fromid, fromname,
	/// fromnick, toid, toname, tonick, msg and other.
	/// </summary>
	public NChatMsg (UnityEngine.Object objectSrc = null) : base (null)
	{
		this.type = TYPE_WORLD;
		this.toid = 0;
		this.tonick = string.Empty;
		this.toname = string.Empty;
		this.fromid = 0;
		this.fromname = string.Empty;
		this.fromnick = string.Empty;

		structDefine.Add (new DataTypeDefine (FIELD_TYPE.FIELD_BYTE, "type", 0));
		structDefine.Add (new DataTypeDefine (FIELD_TYPE.FIELD_INT, "fromid", 0));
		structDefine.Add (new DataTypeDefine (FIELD_TYPE.FIELD_STRING, "fromname",0));	
		structDefine.Add (new DataTypeDefine (FIELD_TYPE.FIELD_STRING, "fromnick", 0));	
		structDefine.Add (new DataTypeDefine (FIELD_TYPE.FIELD_INT, "toid", 0));
		structDefine.Add (new DataTypeDefine (FIELD_TYPE.FIELD_STRING, "toname",0));						
		structDefine.Add (new DataTypeDefine (FIELD_TYPE.FIELD_STRING, "tonick",0));				
		structDefine.Add (new DataTypeDefine (FIELD_TYPE.FIELD_STRING, "msg", 0));
		structDefine.Add (new DataTypeDefine (FIELD_TYPE.FIELD_ASOBJECT, "other", 0));
	}
	
	public byte type {

		get { 
			
			// Stores TYPE_WORLD when the field is missing, so later reads and writes see a value.
			if (GET ("type") == null) {
				SET ("type", TYPE_WORLD);
			}
			
			return (byte)GET ("type", TYPE_WORLD);
		}
		set {
			
			SET ("type", value);
		}
	}
	public int fromid {
		get {
			return (int)GET ("fromid",0);
		}
		set {
			
			SET ("fromid", value);
		}
	}
	
	public string fromnick {
		get {
			return (string)GET ("fromnick", string.Empty);
		}
		set {
			
			SET ("fromnick", value);
		}
	}
	
	public string fromname {
		get {
			return (string)GET ("fromname", string.Empty);
		}
		set {
			
			SET ("fromname", value);
		}
	}
	
	public string tonick {
		get {
			return (string)GET ("tonick", string.Empty);
		}
		set {
			
			SET ("tonick", value);
		}
	}
	
	public string toname {
		get {
			return (string)GET ("toname", string.Empty);
		}
		set {
			
			SET ("toname", value);
		}
	}
	
	public int toid {
		get {
			return (int)GET ("toid", 0);
		}
		set {
			
			SET ("toid", value);
		}
	}
	
	public string msg {
		get {
			// Defaults to null, unlike the other strings, which default to empty.
			return (string)GET ("msg", null);
		}
		set {
			
			SET ("msg", value);
		}
	}
	
	/// <summary>
	/// Not registered in structDefine; receivers fill it from the pack header.
	/// </summary>
	public int result {
		get {
			return (int)GET ("result", 0);
		}
		set {
			
			SET ("result", value);
		}
	}
	public FluorineFx.ASObject other {
		get {
			// Null until set; the send paths assign a fresh ASObject through SetGameChatType.
			return (FluorineFx.ASObject)GET ("other", null);
		}
		set {
			
			SET ("other", value);
		}
	}
	
	
	
}
