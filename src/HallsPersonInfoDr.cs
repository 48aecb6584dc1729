/*
 * Opens the personal-info panel when the button is pressed. It picks the prefab by platform and
 * hands this button's infoType to FPStartPerInfo, which checks the matching tab. The PersonBank
 * button first requires the player to be a banker.
 */
using UnityEngine;
using Cyrador.Game;

public class HallsPersonInfoDr : MonoBehaviour
{
	//个人信息按钮的改变状态类型
	public FPStartPerInfo.FPanelInfoType infoType;
	
	public void OnPress (bool press)
	{
		// Acts only on press-down, and the release is ignored.
		if (press)
		{
			if (infoType == FPStartPerInfo.FPanelInfoType.PersonBank)
			{
				if (!checkIsbank())
				{
					return;
				}
			}
			
			GameObject fPrefab = null;
			if(Base.IOS_IPHONE){
				fPrefab = Instantiate(Resources.Load("Profabs/FunctionPanel-IOS/FPanel-PersonInfo/FPanel-PersonInfo")) as GameObject;
				fPrefab.transform.parent = GameObject.Find("Panel").transform;
				// The iPhone panel is placed at FPanelHelper.scrW() on x, where the iPad and PC
				// panels are placed at 0.
				fPrefab.transform.localPosition = new Vector3(FPanelHelper.scrW(),0,-200);
			}else if(Base.IOS_IPAD||Base.PC){
				fPrefab = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-PersonInfo/FPanel-PersonInfo")) as GameObject;
				fPrefab.transform.parent = GameObject.Find("Panel").transform;
				fPrefab.transform.localPosition = new Vector3(0,0,-200);
			}
			// On a platform that is neither iPhone, iPad nor PC, no prefab is made and nothing
			// more happens.
			if(fPrefab != null){
				fPrefab.transform.localScale = new Vector3(1, 1, 1);
				fPrefab.GetComponent<FPStartPerInfo>().infoType = infoType;
			}
		}
	}

	private bool checkIsbank(){
		Debug.Log("HallInfo.instance.player.isbank="+HallInfo.instance.player.isbanker);
		// An isbanker value of 0 blocks opening the bank tab, and any other number allows it.
		if (System.Convert.ToInt32(HallInfo.instance.player.isbanker) == 0)
		{
			return false;
		}
		return true;
	}
}
