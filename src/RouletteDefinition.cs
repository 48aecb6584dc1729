/*
 * Lua-visible roulette enums: the cell a wheel lands on, the wheel layout variant and the spin
 * speed.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public enum CellType
{
    Unknown = 0,
    /// <summary>
    /// Values are offset by one from the pocket they name because Unknown takes 0: Number0 is 1,
    /// Number36 is 37, and Number00 follows at 38.
    /// </summary>
    Number0,
    Number1,
    Number2,
    Number3,
    Number4,
    Number5,
    Number6,
    Number7,
    Number8,
    Number9,
    Number10,
    Number11,
    Number12,
    Number13,
    Number14,
    Number15,
    Number16,
    Number17,
    Number18,
    Number19,
    Number20,
    Number21,
    Number22,
    Number23,
    Number24,
    Number25,
    Number26,
    Number27,
    Number28,
    Number29,
    Number30,
    Number31,
    Number32,
    Number33,
    Number34,
    Number35,
    Number36,
    Number00,
}

[CustomLuaClass]
public enum RouletteType
{
    French = 0,
    American,
    European,
}

[CustomLuaClass]
public enum WheelSpeed
{
    FAST = 0,
    SLOW,
}
