using UnityEngine;

/// <summary>
/// Removes the card-purchase button when the configuration mentions ANDROID.
/// </summary>
public class FPBuyCardBtnCheck : MonoBehaviour
{
		// Use this for initialization
		void Awake ()
		{
				//将不对应平台的东西销毁
				string fPanelOpenConfig = UserData.configs ["MobileCardOpen"] as string;
				//For Android
				if (fPanelOpenConfig.IndexOf ("ANDROID") >= 0) {
						// The MobileCardOpen entry must be a string, or IndexOf has nothing to run
						// on.
						Destroy(this.gameObject);
				}
				
		}

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}
}
