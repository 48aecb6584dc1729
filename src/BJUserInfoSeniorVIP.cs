/*
 * Handles clicks on a senior-VIP gift button. Only index values 32 to 37 do anything: if the hall
 * player's seniorVip is above zero, the item is selected and sent through BJGameUserInfoPanel.
 * Otherwise a localized message dialog is shown. The static intance points at the most recently
 * awoken button, and ShowPrefab places a SeniorVipPanel prefab under the scene's Panel.
 */
using UnityEngine;

public class BJUserInfoSeniorVIP : MonoBehaviour {

    private GameObject SeniorVipPanel;//新整个页面的预制


    private GameObject ShopPrefab;
    [HideInInspector]
    public int index = -1;
	static public BJUserInfoSeniorVIP intance = null;
	
	void Awake () {
		intance = this;
	}

	void Start () {
		FPanelHelper.ButtEnlargeAnim(base.gameObject,new Vector3 (0.95f, 0.95f, 0.95f),0.07f);
		UUIEventListener.Get(this.gameObject).onClick += OnClick;
	}
	public  void  OnClick(GameObject obj){
        
        if (index >= 32 && index <= 37)
        {
            if (Cyrador.Game.HallInfo.instance.player.seniorVip > 0)
            {
                BJGameUserInfoPanel.Instance.itemButtonClick(index);
                // Selects the item first, then sends it; sendButtonClick is passed null.
                BJGameUserInfoPanel.Instance.sendButtonClick(null);
            }
            else
            {
                FPAlertDialog.showDialog(this.gameObject, null, FPAlertDialog.AlertStyle.Message, Localization.instance.Get("seniorVipButton"), true);
            }

        }
     
    }
    void ShowPrefab(GameObject obj)
    {
        SeniorVipPanel = Instantiate(Resources.Load("SeniorVipPanel")) as GameObject;
        SeniorVipPanel.transform.parent = GameObject.Find("Panel").transform;
        SeniorVipPanel.transform.localPosition = new Vector3(0, 0, -350);
        SeniorVipPanel.transform.localScale = new Vector3(1, 1, 1);
    }
   
}
