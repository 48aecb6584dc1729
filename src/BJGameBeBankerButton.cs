/*
 * A button whose status code picks both its label and its request: 0 asks to become banker, 1
 * cancels that, and 2 stands the player up and shows a message. Setting status refreshes the label
 * and the cancel background. A click sends the request for the current code but does not change
 * status itself. Awake publishes the instance in intance.
 */
using UnityEngine;
using Cyrador.Game;
using UnityEngine.UI;

public class BJGameBeBankerButton : MonoBehaviour {

	public enum BANKER_STATUS
	{
		BS_OK,
		BS_CANCEL,
		BS_NOT_BANKE
	}
	int Status;
	public int status{
		get{
			return Status;
		}
		set{
			Status = value;
			// Codes other than 0, 1 and 2 are stored but leave the label and background unchanged.
			if(status == 0)
			{
				title.text=LangPack.getLang("bebanker",string.Empty);
				cancleBg.enabled = false;
			}
			else if(status == 1)
			{
				title.text=LangPack.getLang("cancelbanker",string.Empty);
				cancleBg.enabled = true;
			}
			else if(status == 2)
			{
				title.text=LangPack.getLang("standup",string.Empty);
                cancleBg.enabled = true;
			}
		}
	}
    public Image cancleBg;
	public Text title;
	void OnClick()
	{
        if (status == 0)
        {
            title.enabled = true;
            cancleBg.enabled = false;
            GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().sendBeBanker();

        }
        else if (status == 1)
        {
            GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().sendCancelBeBanker();
        }
        else if (status == 2)
        {
            GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().sendStandUp();
            GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("standupMessage", string.Empty));
        }
	}
	
    public static BJGameBeBankerButton intance = null;
    void Awake() {
        intance = this;
    }
	void Start ()
	{
		// Assigned through the property so the label starts with the become-banker text.
		status = 0;
        FPanelHelper.ButtEnlargeAnim(this.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.07f);
        UUIEventListener.Get(this.gameObject).onClick += delegate(GameObject go) {
            OnClick();
        };
	}
}
