// The shop's tab title (the "GetGems" child of ShopPrefab, from its callers the activities): opens the shop on
// its chips (0) or gems (1) tab, as the lobby's shop buttons do.
using UnityEngine;

public class FP_ShopItemTitle : MonoBehaviour
{
    public void ChipGetGemTite(int index)
    {
        HallShopManger shop = transform.parent.GetComponent<HallShopManger>();
        shop.showPanel(true);
        shop.listener((index == 0 ? shop.buyChipButt : shop.buyStoneButt).gameObject);
    }
}
