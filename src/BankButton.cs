/*
 * Opens the player's bank from the hall when the player is a banker. It also buys a bank chip
 * package through a native payment call. Awake copies the banker flag into FPStart.haveClick.
 * OpenBank first shows a confirmation to guests whose platform is listed in the MobileGuestNotice
 * config, then runs GuestBuyConfirm. GuestBuyConfirm sends product data to the native side, and
 * onPayFinish reloads user data on status 0.
 */
using UnityEngine;
using System.Collections;
using Cyrador.Game;

public class BankButton : MonoBehaviour {
    public GameObject myBank;
    private bool hasBanker;
    private FPPayItem buyChip4Bank;
    void Awake() {
        // HallInfo must already hold the player when this object awakes.
        hasBanker = (Cyrador.Game.HallInfo.instance.player.isbanker == 1 ? true : false);
        gameObject.GetComponent<FPStart>().haveClick = hasBanker;
    }
    /// <summary>
    /// True when MobileGuestNotice contains this platform's token: IPAD for iPad and PC, IPHONE for
    /// iPhone, ANDROID for everything else.
    /// </summary>
    static public bool CheckConfirm() {
        string GuestText = UserData.configs["MobileGuestNotice"].ToString();
        bool isGuest = false;
        if (Base.IOS_IPAD || Base.PC) {
            isGuest = GuestText.IndexOf("IPAD") >= 0;
        } else if (Base.IOS_IPHONE) {
            isGuest = GuestText.IndexOf("IPHONE") >= 0;
        } else {
            isGuest = GuestText.IndexOf("ANDROID") >= 0;
        }

        return isGuest;
    }
    void OnClick() {
        if (Global.isInHall()) {
            if (hasBanker) {
                myBank.SetActive(true);
                myBank.GetComponent<PositionTween>().SetPositon();
            } else {

            }

        } else if (Global.isInGame()) {
        }
    }
    void OpenBank() {

        if (UserData.loginType == UserData.LoginType.GUEST && CheckConfirm()) {
            // The dialog passes GuestBuyConfirm as its callback, so purchase only proceeds once
            // the guest confirms.
            FPAlertDialog.showDialog(gameObject, GuestBuyConfirm,
                 FPAlertDialog.AlertStyle.Message, LangPack.getLang("noticetitle", "") + "\n" + LangPack.getLang("paylocalwarn", ""), false);
            return;
        }
        GuestBuyConfirm(null);
    }
    void MoveToShop() {
        var shop = GameObject.Find("Panel").transform.FindChild("ShopPrefab").gameObject;

        if (Global.isInGame() && FPBaseInfoDriver.Instance != null) {
            FPBaseInfoDriver.Instance.GetComponent<PositionTween>().ReturnPosition();

            GameObject.Find("Panel").transform.FindChild("GamePanel").transform.localPosition = new Vector3(0, -64, 0);
        }
        shop.SetActive(true);
        shop.GetComponent<PositionTween>().SetPositon();

    }
    void GuestBuyConfirm(GameObject obj) {
        string url = Configs.HttpServerUrl + "/mobile/validateaction.php?";
        // The package is fixed at entry 3 of product group 0.
        buyChip4Bank = (FPPayItem)FP_ShopManger.Product_Information[0][3];
        string productID = buyChip4Bank.productId;
        Debug.Log("buyChip4Bank=" + buyChip4Bank.ToString());
        // Both the URL and the product id are replaced here, so the payandroid URL and the paykey
        // are what get sent.
        url = Configs.HttpServerUrl + "/mobile/payandroid.php?";
        productID = buyChip4Bank.paykey;
        if (buyChip4Bank != null)
            ExternalInterface.callExtern(7, onPayFinish, MiniJSON.jsonEncode(DataUtil.Hash(
                                "ProductName", buyChip4Bank.name,
                                "Price", buyChip4Bank.money,
                                "ProductID", productID,
                                "uid", HallInfo.instance.player.uid,
                                "url", url)));
    }
    public void onPayFinish(string data) {
        Hashtable ht = MiniJSON.jsonDecode(data) as Hashtable;
        // Only status "0" counts as success and triggers a reload of user info.
        if (ht.ContainsKey("status") && ht["status"].ToString() == "0" && buyChip4Bank != null) {
            Global.reloadUserInfo();
        }
    }

}
