/*
 * Holds shared game state as statics: the current game type, whose enum values are fixed codes,
 * and which interface screen is active.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class GameTypeScript : MonoBehaviour {

	public enum GameType{none=0,blackjack=10,baccarat = 9,Roulett=21};
	//游戏类型
	public static GameType _gameType = GameType.none;

	public enum InterfaceState {first,second};
	public static InterfaceState _InterState=InterfaceState.first;

}
