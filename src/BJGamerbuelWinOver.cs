/*
 * Shows a match-win panel that offers continuing to the next match or quitting. Start hooks both
 * buttons through UUIEventListener. ClonePrizeObj stores the level, sets the button labels and
 * clones a prize panel, revealing only the prize entry for the given type. A confirm click at
 * level 15 or higher quits the game. Below that, it runs _winclick, asks the "Socket" handler for
 * a match and destroys this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BJGamerbuelWinOver : MonoBehaviour
{
	public delegate void winClick (GameObject obj);
	public winClick _winclick;
	public GameObject closeButt;
	public GameObject sureButt;
	
	public Text msgTxt;
	int currLevel;
	void Awake()
	{
		
		
	}
	
	
	// Use this for initialization
	void Start ()
	{
		UUIEventListener.Get (sureButt).onClick += Sureclick; 
		UUIEventListener.Get (closeButt).onClick += CloseClick; 
	}

	public void CloseClick(GameObject obj){
		if(BJGameSceneManager.intance != null){
			BJGameSceneManager.intance.QuitGame();
		}
	}
	
	void Sureclick (GameObject obj)
	{


		// currLevel is set only in ClonePrizeObj, so that call must happen before the button is
		// clicked.
		if(currLevel >= 15){
			if(BJGameSceneManager.intance != null){
				BJGameSceneManager.intance.QuitGame();
			}
		}else{
			if(_winclick != null){
				_winclick(obj);
			}
			if(GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>() != null){
				BlackJackSocketHandler socketHandler = GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>();
				socketHandler.SendMatch();
				
				DestroyImmediate(this.gameObject);
			}
		}
	}
	public void setTxt(string _msg){
		msgTxt.text = _msg;
	}
	//克隆
	public void ClonePrizeObj(int _type,string _value,int _currlevel){
		currLevel = _currlevel;

		sureButt.transform.FindChild("Text").GetComponent<Text>().text  = Localization.instance.Get("match_go");
		// At level 15 or higher there is no next match, so only a centred "sure" button is left.
		if(_currlevel >= 15){
			closeButt.SetActive(false);
			sureButt.transform.localPosition = new Vector3(0,-247,0);
			sureButt.transform.FindChild("Text").GetComponent<Text>().text  = Localization.instance.Get("sure");
		}
		GameObject _prizePanl = FPanelHelper.CloneObj (this.transform,"AllPrizeContral");
		_prizePanl.transform.localPosition = new Vector3 (0,-110,0);
		
		int childCount = _prizePanl.transform.childCount;
		for(int i=0;i<childCount;i++){
			// Each child's name must be an integer string, or Convert.ToInt32 throws. For example,
			// _type 2 reveals the child named "2".
			int prizeType = System.Convert.ToInt32(_prizePanl.transform.GetChild(i).name);
			if(prizeType == _type){
				_prizePanl.transform.GetChild(i).gameObject.SetActive(true);
				_prizePanl.transform.GetChild(i).FindChild("Text").GetComponent<Text>().text = NumberUtil.formatAddDou(_value);
				_prizePanl.transform.GetChild(i).FindChild("Text").GetComponent<Text>().fontSize = 26;
				break;
			}
		}
		
	}
}
