/*
 * Holds a player's profile as properties backed by DependencyObject's keyed GET and SET, where
 * each key is the property's own name. Each getter passes GET its key and a default, then casts
 * the result to the property type. The defaults are "0" for counters such as rounds, wins, vip,
 * level and stones, 0 for the int fields, 0L for golds, and an empty string for the other strings.
 */
using UnityEngine;

using hs.framework.data;
using hs.framework.utils;

using Cyrador.Game;


/// <summary>
/// Numeric statistics such as rounds, wins, level and stones are typed as strings here, so they
/// must be parsed before any arithmetic.
/// </summary>
public class FPPlayerInfo : DependencyObject
{
		
		// 用户的UID
		public string uid {
			get {return (string)GET("uid", string.Empty);}set {SET("uid", value);}
		}
		
		public string gameid {
			get {return (string)GET("gameid", string.Empty);}set {SET("gameid", value);}
		}
		
		public string rounds {
			get {return (string)GET("rounds", "0");}set {SET("rounds", value);}
		}
		
		public string wins {
			get {return (string)GET("wins", "0");}set {SET("wins", value);}
		}
		
		public string upbosses{
			get {return (string)GET("upbosses", string.Empty);}set {SET("upbosses", value);}
		}
		
		public string maxbossings{
			get {return (string)GET("maxbossings", string.Empty);}set {SET("maxbossings", value);}
		}
		
		public string bosses{
			get {return (string)GET("bosses", string.Empty);}set {SET("bosses", value);}
		}
		
		public string roundmaxpop {
			get {return (string)GET("roundmaxpop", string.Empty);}set {SET("roundmaxpop", value);}
		}				
		
		public string roundwingolds {
			get {return (string)GET("roundwingolds", string.Empty);}set {SET("roundwingolds", value);}
		}
		
		public string roundwinscores {
			get {return (string)GET("roundwinscores", string.Empty);}set {SET("roundwinscores", value);}
		}
		
		public string betdouble {
			get {return (string)GET("betdouble", string.Empty);}set {SET("betdouble", value);}
		}
		
		public string betdoublewin {
			get {return (string)GET("betdoublewin", string.Empty);}set {SET("betdoublewin", value);}
		}
		
		public string bosswinall {
			get {return (string)GET("bosswinall", string.Empty);}set {SET("bosswinall", value);}
		}
		
		public string loginrooms {
			get {return (string)GET("loginrooms", string.Empty);}set {SET("loginrooms", value);}
		}
		
		public string maxgolds {
			get {return (string)GET("maxgolds", string.Empty);}set {SET("maxgolds", value);}
		}
		
		public string roomsinfo {
			get {return (string)GET("roomsinfo", string.Empty);}set {SET("roomsinfo", value);}
		}
		
		public string gamefriends {
			get {return (string)GET("gamefriends", string.Empty);}set {SET("gamefriends", value);}
		}
		
		public string fbonus {
			get {return (string)GET("fbonus", string.Empty);}set {SET("fbonus", value);}
		}
		
		public string nickname
		{
			get {return (string)GET("nickname", string.Empty);}set {SET("nickname", value);}
		}
		
		/// <summary>
		/// The cast unboxes, so whatever is stored under "saler" has to be a boxed int; this
		/// setter's int parameter keeps that true for values written through it.
		/// </summary>
		public int saler
		{
			get {return (int)GET("saler", 0);}set {SET("saler", value);}
		}
		
		public long golds
		{
			// Writing the default as 0L keeps it a boxed long; a boxed int default would fail the
			// unboxing cast to long.
			get {return (long)GET("golds", 0L);} 
			set
			{
				SET("golds", value);
			}
			
		}
		
		public string username
		{
			get { return (string)GET("username", string.Empty); }
			set { SET("username", value); }
		}
		
		public string sex
		{
			get { return (string)GET("sex", string.Empty); }
			set { SET("sex", value); }
		}
		
		/// <summary>
		/// maxHuFans, hasTitles and currentTitle pass int defaults that match their int casts.
		/// </summary>
		public int maxHuFans
		{
			get {return (int)GET("maxHuFans",0);}
			set {SET("maxHuFans", value);}
		}
		
		public int hasTitles {
			get {return (int)GET("hasTitles",0);}
			set {SET("hasTitles", value);}
		}
		
		public int currentTitle {
			get {return (int)GET("currentTitle",0);}
			set {SET("currentTitle", value);}
		}
		
		public string vip
		{
			get {return (string)GET("vip", "0");}set {SET("vip", value);}
		}
		
		public string seniorVip
		{
			get {return (string)GET("seniorVip", "0");}set {SET("seniorVip", value);}
		}
		
		public string exps{
			get { return(string)GET("exps", string.Empty); }
			set { SET("exps", value); }
		}
		
		public string level
		{
			get {return (string)GET("level", "0");}
			set 
			{ 
				SET("level", value); 
			}
		}
		
		public string stones
		{
			get { return (string)GET("stones", "0"); }
			set { SET("stones", value); }
		}
		
		public string sign
		{
			get { return (string)GET("sign", string.Empty); }
			set { SET("sign", value); }
		}
		
		// 最多抽奖的次数
		public string maxLottery
		{
			get {return (string)GET("maxLottery", "0");}set {SET("maxLottery", value);}
		}
		
		public string vipbonus
		{
			get {return (string)GET("vipbonus", "0");}set {SET("vipbonus", value);}
		}
	
		/// <summary>
		/// A plain field that sits outside the keyed GET/SET store.
		/// </summary>
		public Texture texture;
}
