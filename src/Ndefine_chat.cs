/// <summary>
/// Defines chat and room message packets as NDataObject subclasses. Each constructor registers
/// typed, named fields in structDefine, and each property reads through GET with a fallback value
/// or writes through SET under the same key string. NChatOnlineList and NRoomList hold ArrayLists
/// whose elements are declared as NChatInfo and NRoomInfo. NChatInfo declares its other field with
/// f_other as a PreFormatValue, and f_other copies known keys from an ASObject into its own
/// properties.
/// </summary>
public class ChatLogin : NDataObject
{
	public ChatLogin (object objectSrc = null):base(null){
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_INT,"uid"));//用户id
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_STRING,"username"));
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_STRING,"nickname"));
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_STRING,"pkey"));
	}
	/// <summary>
	/// No getters are defined here, so this class only offers write access through its properties.
	/// </summary>
	public string pkey {set{SET("pkey",value);}}
	public int uid { set{SET("uid",value);}}
	public string username {set{SET("username",value);}}
	public string nickname {set{SET("nickname",value);}}
}

[SLua.CustomLuaClass]
public class NChatNotify:NDataObject
{
	public NChatNotify(UnityEngine.Object objectSrc = null):base(null){
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_STRING,"msg"));
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_ASOBJECT,"other"));
		// other starts as an empty ASObject rather than relying on the getter's null fallback.
		other = new FluorineFx.ASObject ();
	}
	public string msg { get{return GET("msg",string.Empty) ; }set{SET("msg",value);}}
	public FluorineFx.ASObject other {
		get{return GET("other",null) ; }
		set{SET("other",value);}

	}
}

public class NChatOnlineList:NDataObject{
	public NChatOnlineList(UnityEngine.Object objectSrc = null):base(null){
		list = new System.Collections.ArrayList();
		// FIELD_CLASS with typeof(NChatInfo) declares the element type of the list array.
		structDefine.Add(new DataTypeDefine(FIELD_TYPE.FIELD_ARRAY,"list",FIELD_TYPE.FIELD_CLASS,typeof(NChatInfo) ) );
	}
	public System.Collections.ArrayList list{
		get{return GET ("list",null);}
		set{SET ("list",value);}
	}
}

public class NRoomInfo : NDataObject
{
	public NRoomInfo (UnityEngine.Object objectSrc=null) : base(null){
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_STRING,"roomid"));
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_INT,"tableid"));
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_INT,"onlinenum"));
	}
	public string roomid {get{return GET("roomid",string.Empty);} set{SET("roomid",value);}}
	public int tableid {get{return GET("tableid",0);} set{SET("tableid",value);}}
	/// <summary>
	/// The fallback is cast to uint so GET gets a default of the property's type.
	/// </summary>
	public uint onlinenum {get{return GET("onlinenum",(uint)0);} set{SET("onlinenum",value);}}
}

public class NRoomList:NDataObject{
	public NRoomList(UnityEngine.Object objectSrc = null):base(null){
		list = new System.Collections.ArrayList();
		// Same array layout as NChatOnlineList, with NRoomInfo as the element class.
		structDefine.Add(new DataTypeDefine(FIELD_TYPE.FIELD_ARRAY,"list",FIELD_TYPE.FIELD_CLASS,typeof(NRoomInfo) ) );
	}
	public System.Collections.ArrayList list{
		get{return GET ("list",null);}
		set{SET ("list",value);}
	}
}


/// <summary>
/// 单个聊天成员消息包格式，用于客户端处理玩家请求进入房间的消息
/// </summary>
public class NChatInfo : NDataObject
{
	/// <summary>
	/// Defaults are written through the setters before the fields are registered; gameid starts at
	/// 10, while its getter falls back to 0.
	/// </summary>
	public NChatInfo():base(null){
		golds = 0;
		online = true;
		roomid = string.Empty;
		roomidx = 0;
		gameid = 10;
		tableid = 0;
		other = new FluorineFx.ASObject();	
		
		// Only six fields are registered; roomidx, gameid, cmd, rid, id, nickname, username and
		// level are stored through SET without a structDefine entry.
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_INT,"uid"));
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_ULONG,"golds"));
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_BOOLEAN,"online"));
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_STRING,"roomid"));
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_INT,"tableid"));
		structDefine.Add( new DataTypeDefine(FIELD_TYPE.FIELD_ASOBJECT,"other",null,  new PreFormatValue(f_other)));
	}
	/// <summary>
	/// Shared by every NChatInfo; each instance read without a uid takes the next number, e.g.
	/// 1000000001, then 1000000002.
	/// </summary>
	static int fakeuid = 1000000000;
	/// <summary>
	/// Tests for a missing uid with a null default, assigns a fake one through the setter, then
	/// reads it with 0 as fallback.
	/// </summary>
	public int uid { get{if(GET("uid",null)==null){
			uid = ++fakeuid;
		}return GET("uid",0) ; }set{SET("uid",value);}}
	public ulong golds { get{return GET("golds",0) ; }set{SET("golds",value);}}
	public bool online { get{return GET("online",true) ; }set{SET("online",value);}}
	public string roomid { get{return GET("roomid",string.Empty) ; }set{SET("roomid",value);}}
	public int tableid { get{return GET("tableid",0) ; }set{SET("tableid",value);}}
	public int roomidx { get{return GET("roomidx",0) ; }set{SET("roomidx",value);}}
	public int gameid { get{return GET("gameid",0) ; }set{SET("gameid",value);}}
	public FluorineFx.ASObject other { get{return GET("other",null) ; }
		set{SET("other",value);}
	}
	public int cmd { get{return GET("cmd",0) ; }set{SET("cmd",value);}}
	public int rid { get{return GET("rid",0) ; }set{SET("rid",value);}}
	public int id { get{return GET("id",0) ; }set{SET("id",value);}}
	public string nickname { get{return GET("nickname",string.Empty) ; }set{SET("nickname",value);}}
	public string username { get{return GET("username",string.Empty) ; }set{SET("username",value);}}
	public int level { get{return GET("level",0) ; }set{SET("level",value);}}
	/// <summary>
	/// A null argument becomes an empty ASObject; each key present is copied into its property, and
	/// absent keys leave current values unchanged.
	/// </summary>
	public void f_other(object o){
		other = (FluorineFx.ASObject)o;
		if (other == null) {
			other = new FluorineFx.ASObject ();		
		} 
		// The (int) and (string) casts need exactly a boxed int or a string; a boxed double, for
		// instance, throws InvalidCastException.
		if (other.ContainsKey ("rid"))
			rid = (int)other ["rid"];	
		if (other.ContainsKey ("uid"))
			uid = (int)other ["uid"];
		if (other.ContainsKey ("id"))
			id = (int)other ["id"];
		if (other.ContainsKey ("roomidx"))
			roomidx = (int)other ["roomidx"];
		if (other.ContainsKey ("gameid"))
			gameid = (int)other ["gameid"];
		if (other.ContainsKey ("nickname"))
			nickname= (string)other ["nickname"];
		if (other.ContainsKey ("username"))
			username= (string)other ["username"];
		if (other.ContainsKey ("level"))
			level= (int)other ["level"];
		if (other.ContainsKey ("roomid"))
			roomid = (string)other["roomid"];
		if (other.ContainsKey ("tableid"))
			tableid = (int)other ["tableid"];	
		if (other.ContainsKey ("golds")) {
			// Going through ToString and ulong.Parse accepts a boxed int 500 or the string "500",
			// both giving 500; a negative value makes Parse throw.
			golds = ulong.Parse (other ["golds"].ToString ());
		} 
	}
}
