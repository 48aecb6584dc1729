/*
 * Dialog button handlers: one removes the dialog and opens the shop under "Panel", and the other
 * restores the hall's active dialog and animates this one closed.
 */
using UnityEngine;

public class Thanksgiving : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}

    public void MoveShop()
    {
        // Destruction is only scheduled for 0.1 seconds later, so the shop setup below still runs.
        Destroy(gameObject,0.1f);
        // The child lookup through the transform also finds an inactive ShopPrefab, which is why
        // it can be activated afterwards.
        GameObject shop = GameObject.Find("Panel").transform.FindChild("ShopPrefab").gameObject;
        shop.SetActive(true);
        shop.GetComponent<PositionTween>().SetPositon();
        shop.transform.FindChild("GetGems").GetComponent<FP_ShopItemTitle>().ChipGetGemTite(0);
    }

    public void Close()
    {
        HallSceneManager.intance.OpenOtherDialog(HallSceneManager.HallDialog.active);
        TweenFunc.CloseDaskAnimation(gameObject, 0.3f, 0.2f);
    }
}
