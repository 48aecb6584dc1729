/*
 * Keeps the shared game-session state as named properties on a DependencyObject, reachable through
 * the static instance() accessor. Each property reads with GET, passing its key and a fallback
 * value, casts the result, and writes with SET under the same key. Construction stores the new
 * object as the shared instance and then seeds the list-valued keys through their setters in init.
 * Scalars cover readiness flags, seat count, bet limits and totals; ArrayLists hold per-area and
 * per-player bets, chips and results.
 */
using UnityEngine;
using System.Collections;

namespace Cyrador.Game
{
	public class GameInfo : hs.framework.data.DependencyObject
	{

		/// <summary>
		/// Holds the most recently constructed GameInfo; the constructor overwrites it
		/// unconditionally, so any direct new GameInfo() replaces the object that instance()
		/// returns.
		/// </summary>
		private static GameInfo _instance = null;

		public GameInfo ()
		{
			_instance = this;
			// init runs inside the constructor, so even an object made with new starts with its
			// seeded lists rather than null ones.
			init ();
		}

		public bool gameServerReady {
			get { return (bool)GET("gameServerReady",false); }
			set { SET("gameServerReady",value); }
		}
		public bool gameStart {
			get { return (bool)GET("gameStart",false); }
			set { SET("gameStart",value); }
		}
		public int seatNum {
			// Each getter unboxes with a direct cast, so the stored value must be exactly that
			// type: a long stored under seatNum would make this getter throw InvalidCastException.
			get{ return (int)GET("seatNum",14);}
			set{ SET("seatNum",value);}
		}
		public long userWinChip {
			// The fallback is cast to long because unboxing a boxed int as long throws; if GET
			// hands back the fallback, a plain 0 here would make the getter fail while the key is
			// unset.
			get { return (long)GET("userWinChip",(long)0); }
			set { SET("userWinChip",value); }
		}
		/// <summary>
		/// Elements seeded by init are boxed int zeros, so code reading those entries must unbox
		/// them as int.
		/// </summary>
		public ArrayList userWinChipArr {
			get { return (ArrayList)GET("userWinChipArr",null); }
			set { SET("userWinChipArr",value); }
		}
		public ArrayList roomUsernameList {
			get{return (ArrayList)GET("roomUsernameList",null);}
			set{SET("roomUsernameList",value);}
		}
		public string PKEY
		{
			get	{ return (string)GET ("PKEY", string.Empty); }
			set	{ SET ("PKEY", value); }
		}
		public ArrayList chipAmountArr {
			get{ return (ArrayList)GET("chipAmountArr",null); }
			set{ SET("chipAmountArr",value); }
		}
		public ArrayList chipIndexArr {
			get { return (ArrayList)GET("chipIndexArr",null); }
			set { SET("chipIndexArr",value); }
		}
        public ArrayList roomChipArr
        {
            get { return (ArrayList)GET("roomChipArr", null); }
            set { SET("roomChipArr", value); }
        }
		public ArrayList allChipAmountArr {
			get { return (ArrayList)GET("allChipAmountArr",null); }
			set { SET("allChipAmountArr",value); }
		}

		public int totalBet {
			get{ return (int)GET("totalBet",0);}
			set{ SET("totalBet",value);}
		}
		public ArrayList selfBetAmountArr {
			get{ return (ArrayList)GET("selfBetAmountArr",null);}
			set{ SET("selfBetAmountArr",value);}
		}
		public ArrayList realSelfBetAmountArr {
			get{ return (ArrayList)GET( "realSelfBetAmountArr", null);}
			set{ SET("realSelfBetAmountArr",value);}
		}
		public ArrayList selfBetAmountPreArr {
			get{ return (ArrayList)GET("selfBetAmountPreArr",null);}
			set{ SET("selfBetAmountPreArr",value);}
		}

		public bool startDragChip {
			get{ return (bool)GET("startDragChip",false);}
			set{ SET("startDragChip",value);}
		}
		public int chipIndex{
			get{ return (int)GET("chipIndex",-1);}
			set{ SET("chipIndex",value);}
		}
		public int minBetDouble{
			get{ return (int)GET("minBetDouble",1);}
			set{ SET("minBetDouble",value);}
		}
		public int maxBetDouble {
			get{ return (int)GET("maxBetDouble",5);}
			set{ SET("maxBetDouble",value);}
		}
		public int bankerCondition{
			get{ return (int)GET("bankerCondition",10000);}
			set{ SET("bankerCondition",value);}
		}

		//result
		public long allPlayerTotalBet {
			get{ return (long)GET("allPlayerTotalBet",(long)0);}
			set{ SET("allPlayerTotalBet",value);}
		}
		public ArrayList allPlayerBetArr {
			get{ return (ArrayList)GET("allPlayerBetArr",null);}
			set{ SET("allPlayerBetArr",value);}
		}
		public ArrayList playerResult {
			get{ return (ArrayList)GET("playerResult",null);}
			set{ SET("playerResult",value);}
		}
		public bool firstBanker {
			get{ return (bool)GET("firstBanker",false);}
			set{ SET("firstBanker",value);}
		}
		public ArrayList selfResult {
			get{ return (ArrayList)GET("selfResult",null);}
			set{ SET("selfResult",value);}
		}
		public ArrayList betinfo {
			get{ return (ArrayList)GET("betinfo",null);}
			set{ SET("betinfo",value);}
		}
		public int ndeltexp {
			get{ return (int)GET("ndeltexp",0);}
			set{ SET("ndeltexp",value);}
		}

		public bool BACCARAT_RESULT {
			get{ return (bool)GET("BACCARAT_RESULT",false); }
			set{ SET("BACCARAT_RESULT",value); }
		}

		public int gameDeskBg{
			get{return (int)GET("gameDeskBg",1);}
			set{SET("gameDeskBg",value);}
		}


		/// <summary>
		/// Creates the instance on first call only; later calls return the stored object, including
		/// one set by a direct constructor call.
		/// </summary>
		public static GameInfo instance()
		{
			if (_instance == null) {
				_instance = new GameInfo ();
			}
			return _instance;
		}

		/// <summary>
		/// allPlayerBetArr, selfBetAmountArr, realSelfBetAmountArr and userWinChipArr start with
		/// four zero slots and chipIndexArr with five, so index reads within those counts work
		/// before data arrives; lists not seeded here, such as roomChipArr or selfResult, read as
		/// the null fallback until set.
		/// </summary>
		protected void init ()
		{
			allPlayerBetArr = new ArrayList () { 0, 0, 0, 0 };
			selfBetAmountArr = new ArrayList () { 0, 0, 0, 0 };
			realSelfBetAmountArr = new ArrayList () { 0, 0, 0, 0 };
			allChipAmountArr = new ArrayList ();
			chipIndexArr = new ArrayList () { 0, 0, 0, 0, 0 };
			chipAmountArr = new ArrayList ();
			playerResult = new ArrayList ();
			roomUsernameList = new ArrayList ();
			userWinChipArr = new ArrayList () { 0, 0, 0, 0 };
		}
	}
}
