/*
 * CardType lists poker hands in standard rank order from CT_HIGHCARD = 1 to CT_ROYALFLUSH = 10,
 * with 0 invalid; CustomLuaClass exposes these types to Lua scripts through SLua.
 */
using System;
using UnityEngine;
using SLua;
[CustomLuaClass]
public enum CardType
{
    CT_INVALID = 0,
    CT_HIGHCARD,
    CT_ONEPAIR,
    CT_TWOPAIRS,
    CT_THREEOFKIND,
    CT_STRAIGHT,
    CT_FLUSH,
    CT_FULLHOUSE,
    CT_FOUROFAKIND,
    CT_STRAIGHTFLUSH,
    CT_ROYALFLUSH,
}

[CustomLuaClass]
public struct PokerInfo
{
    public int Type;
    public int Num;
    public string Sname;
}

public struct PokerPoint
{
    public int atype;
    public int btype;
}

[CustomLuaClass]
public struct PokersInfo
{
    public CardType Rtype;
    public LuaTable Rcardlist;
}
