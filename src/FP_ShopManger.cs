// The shop's product table (from its caller, BankButton): [0] the chip offers, [1] the gem offers of the shop
// list that HallShopManger reads from shop.php into FPanelData.
using System.Collections;

public class FP_ShopManger
{
    public static ArrayList[] Product_Information { get { return new ArrayList[] { FPanelData.shopChipsItems, FPanelData.shopStonesItems }; } }
}
