/*
 * Builds a social share post for a game event and hands it to native code as JSON. seedFeed picks
 * a random localized action line and a caption, using separate keys on iPad, then fills the title,
 * text and image path from the event's own language keys. For a Facebook login it sends the full
 * field set, including the player's uid and nickname, through ExternalInterface.callExtern. For a
 * QQ login it sends a smaller set that points at the screenshot file. Both sends use feedFinish as
 * the callback, and feedFinish only logs the reply.
 */
using UnityEngine;
using System.Collections;
using GardeVio.Social;

namespace GardeVio.Social{
public class FeedRequest {
	
	public FeedRequest () {}
	public static void sendRequest(string type, Hashtable obj = null){}
	
	/**
		分享內容
	*/
	public static void seedFeed(FeedNO feedno, string[] toidsArr=null, string fnickname = ""){
		string name = string.Empty;
		string description = string.Empty;
		string action; 
		string caption ;
		if(Base.IOS_IPAD){
			// The key is built from the random number, for example feed_action2_ipad, so a
			// matching language entry must exist for every value randomInt can return.
			action = LangPack.getLang("feed_action" + NumberUtil.randomInt(0, 3) + "_ipad",string.Empty);
			caption = LangPack.getLang("feed_caption_ipad",string.Empty);
		}else{
			action = LangPack.getLang("feed_action" + NumberUtil.randomInt(0, 3),string.Empty);
			caption = LangPack.getLang("feed_caption",string.Empty);
		}		
				
		// feedid holds the enum member's name, such as "FEED_BANKER", not its numeric value.
		string feedid = feedno.ToString();
		string picture = string.Empty;
		
		string[] toids = toidsArr;
		bool couldpop = false;
		string refer = null;
		
		// The player's nickname and uid are read from the hall singleton, so it must already hold
		// a player before any feed is sent.
		string nickname = Cyrador.Game.HallInfo.instance.player.nickname;
		int uid = Cyrador.Game.HallInfo.instance.player.uid;
		switch(feedno) {
		/// ### 本軟件的分享內容
		case FeedNO.FEED_FIRST_LOGIN:
			name = nickname + LangPack.getLang("FEED_FIRST_LOGIN_title",string.Empty);
			description= LangPack.getLang("FEED_FIRST_LOGIN_content",string.Empty);
			// The image path uses the enum's numeric value, so a member worth 5 gives
			// "feed/5.1.png". The Facebook payload later prefixes this with the CDN server and
			// "/images/".
			picture = "feed/" + (int)feedno+".1" + ".png";
			break;
		case FeedNO.FEED_BANKER:
			name = LangPack.getLang("FEED_BANKER_title",string.Empty);
			description= LangPack.getLang("FEED_BANKER_content",string.Empty);
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		case FeedNO.FEED_BANKER_TWENTY:
			name = LangPack.getLang("FEED_BANKER_TWENTY_title",string.Empty);
			description= LangPack.getLang("FEED_BANKER_TWENTY_content",string.Empty);
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		case FeedNO.FEED_WIN_FIRST:
			name = LangPack.getLang("FEED_WIN_FIRST_title",string.Empty);
			description= LangPack.getLang("FEED_WIN_FIRST_content",string.Empty);
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		case FeedNO.FEED_WIN_LEOPARD:
			name = LangPack.getLang("FEED_WIN_LEOPARD_title",string.Empty);
			description= LangPack.getLang("FEED_WIN_LEOPARD_content",string.Empty);
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		// Only the picture is set here, so name and description stay empty strings.
		case FeedNO.FEED_DAY_LOGIN:
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		// All of these pair wins share the FEED_WIN_22 title and text, but each keeps its own
		// picture because the path uses the member's own number.
		case FeedNO.FEED_WIN_AA:
		case FeedNO.FEED_WIN_KK:
		case FeedNO.FEED_WIN_QQ:
		case FeedNO.FEED_WIN_JJ:
		case FeedNO.FEED_WIN_1010:
		case FeedNO.FEED_WIN_99:
		case FeedNO.FEED_WIN_88:
		case FeedNO.FEED_WIN_77:
		case FeedNO.FEED_WIN_66:
		case FeedNO.FEED_WIN_55:
		case FeedNO.FEED_WIN_44:
		case FeedNO.FEED_WIN_33:
		case FeedNO.FEED_WIN_22:
			name = LangPack.getLang("FEED_WIN_22_title",string.Empty);
			description= LangPack.getLang("FEED_WIN_22_content",string.Empty);
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		case FeedNO.FEED_WIN_9:
			name = LangPack.getLang("FEED_WIN_9_title",string.Empty);
			description= LangPack.getLang("FEED_WIN_9_content",string.Empty);
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		case FeedNO.FEED_WIN_8:
			name = LangPack.getLang("FEED_WIN_8_title",string.Empty);
			description= LangPack.getLang("FEED_WIN_8_content",string.Empty);
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		case FeedNO.FEED_WIN_7:
			name = LangPack.getLang("FEED_WIN_7_title",string.Empty);
			description= LangPack.getLang("FEED_WIN_7_content",string.Empty);
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		case FeedNO.FEED_DAY_SIGN:
			name = nickname + LangPack.getLang("FEED_DAY_SIGN_title",string.Empty);
			description= LangPack.getLang("FEED_DAY_SIGN_content",string.Empty);
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		case FeedNO.FEED_SEND_CHIP:
			// The title starts with the fnickname argument instead of the player's own nickname,
			// and the random action line is replaced by the content text.
			name = fnickname + LangPack.getLang("FEED_SEND_CHIP_title",string.Empty);
			description= LangPack.getLang("FEED_SEND_CHIP_content",string.Empty);
			action = LangPack.getLang("FEED_SEND_CHIP_content",string.Empty);
			toids = toidsArr;
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		case FeedNO.FEED_IS_FAN:
			name = nickname + LangPack.getLang("FEED_IS_FAN_title",string.Empty);
			description= LangPack.getLang("FEED_IS_FAN_content",string.Empty);
			picture = "feed/" + (int)feedno + ".1" + ".png";
			break;
		}
			
		if(UserData.loginType== UserData.LoginType.FACEBOOK) {
				// The message line picks another random variant, from the feed_premessage keys.
				Hashtable data = new Hashtable(){
					{"name", name},
					{"description", description},
					{"action", action},
					{"toids", toids},
					{"caption", caption},
					{"feedid", feedid},
					{"message", LangPack.getLang("feed_premessage" + NumberUtil.randomInt(0, 5), string.Empty)},
					{"picture", Configs.CdnServer + "/images/" + picture},
					{"couldpop", couldpop},
					{"refer", refer},
					{"uid",uid},
					{"nickname",nickname},
				};
				ExternalInterface.callExtern(4, new ExternalInterfaceCallback(feedFinish), MiniJSON.jsonEncode(data));
		}else{
			// Instead of a CDN picture, this payload carries the local screenshot path from
			// FPanelTakeScreenShot.
			Hashtable data = new Hashtable(){
					{"description", description},
					{"caption", caption},
					{"localUrl",FPanelTakeScreenShot.PngPath},
					{"dowloadUrl",caption},
				};
				if(UserData.loginType== UserData.LoginType.QQ) {
					ExternalInterface.callExtern(11, new ExternalInterfaceCallback(feedFinish), MiniJSON.jsonEncode(data));
				}
			
		}
	}
	public static void feedFinish(string data){
		Debuger.log(data);
	}
}
}
