/*
 * Shows the bet button in an active or tinted inactive state and forwards clicks to
 * BJGameBetController only while active. Setting isActived reapplies the look: for "en_US" it
 * tints en_betbutt, otherwise it shows zh_betbutt, and in both cases it toggles the butt listener.
 * ok_betbutt stays hidden in every branch.
 */
using UnityEngine;
using UnityEngine.UI;

public class BJGameBetButton : MonoBehaviour {

	public Image ok_betbutt;
	public Image zh_betbutt;
	public Image en_betbutt;
    public UUIEventListener butt;

	private bool IsActived;
	public bool isActived{
		get{
			return IsActived;}
		set{
			IsActived=value;
			enablePress(IsActived);
		}
	}
	void enablePress(bool isEnable)
	{
		if(isEnable)
		{
			if(Localization.instance.currentLanguage=="en_US")
			{
				en_betbutt.color=new Color(1,1,1);
				butt.enabled = true;
				ok_betbutt.enabled = false;
				zh_betbutt.enabled = false;
			}
			else
			{
				zh_betbutt.enabled = true;
				zh_betbutt.color=new Color(1,1,1);
				butt.enabled = true;
				ok_betbutt.enabled = false;

			}
			
		}
		else
		{
			if(Localization.instance.currentLanguage=="en_US")
			{
				
				// The inactive state is tinted (0, 1, 1) instead of white.
				en_betbutt.color=new Color(0,1,1);
				butt.enabled = false;
				ok_betbutt.enabled = false;
				zh_betbutt.enabled = false;
			}
			else
			{
				zh_betbutt.enabled = true;
				zh_betbutt.color=new Color(0,1,1);
				butt.enabled = false;
				ok_betbutt.enabled = false;
				
			}
		}
	}
	// Use this for initialization
	void Start () {
		if(Localization.instance.currentLanguage=="en_US")
		{
			ok_betbutt.enabled = false;
			zh_betbutt.enabled = false;
		}
		else
		{
			zh_betbutt.enabled = true;
			ok_betbutt.enabled = false;
		}

		// The button starts inactive through the property, and the click handler rechecks
		// isActived, so a click is forwarded only while active.
		isActived = false;
        butt.onClick += delegate(GameObject go) {
            if (isActived) {
                BJGameBetController.intance.clickedBetButton();
            }
        };
    }
}
