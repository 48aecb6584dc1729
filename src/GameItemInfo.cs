/*
 * Item data exposed to Lua, with a price type derived from the stone price.
 */
using SLua;

[CustomLuaClass]
public class GameItemInfo
{
    public int bonuscharms;
    public int bonuschips;
    public int chipPrice;
    public string name;
    public int pid;
    public string purpose;
    public int stonePrice;
    public PRICE_TYPE type;
    
    public enum PRICE_TYPE
    {
        PT_CHIP,
        PT_STONE
    }

    public GameItemInfo()
    {
    }

    /// <summary>
    /// Any nonzero stonePrice, even a negative one, selects PT_STONE. For example, stonePrice 0
    /// with chipPrice 500 gives PT_CHIP.
    /// </summary>
    public void checkType()
    {
        if (this.stonePrice != 0)
        {
            this.type = PRICE_TYPE.PT_STONE;
        }
        else
        {
            this.type = PRICE_TYPE.PT_CHIP;
        }
    }
}
