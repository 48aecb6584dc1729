/*
 * Builds the free-chips panel. Start sizes it, fetches the bonus list from the server with the
 * session key, and wires the close button and backdrop to destroy the panel. Each bonus key found
 * in the reply becomes one cloned row that is handed its sub-table. Rows reach the panel through
 * the static intance to rebuild the list after a bankrupt claim.
 */
using UnityEngine;
using System.Collections;
using Cyrador.Game;
using Cyrador.Simulation.Game;
using UnityEngine.UI;

public class HallFreeChipManger : MonoBehaviour {
	/// <summary>
	/// Set in Awake; rows use it to request a rebuild.
	/// </summary>
	public static HallFreeChipManger intance = null;
	public Transform grid;
	public GameObject boxImage;
	public GameObject closeButt;
	private GameObject load;
	int handlerid;

	void Awake ()
	{
		intance = this;
	}

	void Start ()
	{
		FPanelHelper.SetScreenSize (this.gameObject);
		requireUrl();
		UUIEventListener.Get (closeButt).onClick += listener;
		UUIEventListener.Get (boxImage).onClick += listener;
	}

	/// <summary>
	/// Close handler for both closeButt and boxImage; it clears loading work before destroying the
	/// panel.
	/// </summary>
	public void listener(GameObject obj){
		deletLoading ();
		Destroy (this.gameObject);
    }
    
	/// <summary>
	/// Destroys every current row, walking the children from last to first, then fetches the list
	/// again. Destroy takes effect at the end of the frame, so the old rows still exist while the
	/// request is sent.
	/// </summary>
	public void refashListObj () {
		int childCount = grid.childCount;
		for (int i=childCount - 1; i>=0; i--) {
			Destroy(grid.GetChild(i).gameObject);
		}
		requireUrl ();
    }

	//请求几个免费的图标
	void requireUrl () {
		string hassurl = Configs.HttpServerUrl + "/main/bonus_golds.php?sk=" + UserData.sessionKey;
		// Rows are created in a fixed order (daily, time, bankrupt, like, vip) and only for keys
		// present in the reply. A key whose value is not a table still gets a row, which is handed
		// null.
		handlerid = BGHttpRequest.simpleRequest (new HttpRequestCallBack ((data) => {
			deletLoading();
			if (data == null) return;
			string json = data.ToString ();
			Hashtable hashauthresult = MiniJSON.jsonDecode (json) as Hashtable;
			if (hashauthresult == null) {
				return;
			}
			///创建对应的数据
			if (hashauthresult.ContainsKey ("daily_bonus")) {
				GameObject chipInfo = FPanelHelper.CloneObj (grid, "freeChipPrefab");
				Hashtable daily_bonus = hashauthresult ["daily_bonus"] as Hashtable;
				chipInfo.GetComponent<HallFreeChipInfo> ().SetFreeInfo (daily_bonus, HallFreeChipInfo.FreeType.daily_bonus);
			}
			if (hashauthresult.ContainsKey ("time_bonus")) {
				GameObject chipInfo = FPanelHelper.CloneObj (grid, "freeChipPrefab");
				Hashtable threehour = hashauthresult ["time_bonus"] as Hashtable;
				chipInfo.GetComponent<HallFreeChipInfo> ().SetFreeInfo (threehour, HallFreeChipInfo.FreeType.time_bonus);
			}
			if (hashauthresult.ContainsKey ("bankrupt")) {
				GameObject chipInfo = FPanelHelper.CloneObj (grid, "freeChipPrefab");
				Hashtable bankrupt = hashauthresult ["bankrupt"] as Hashtable;
				chipInfo.GetComponent<HallFreeChipInfo> ().SetFreeInfo (bankrupt, HallFreeChipInfo.FreeType.bankrupt);
			}
			if (hashauthresult.ContainsKey ("like_count")) {
				GameObject chipInfo = FPanelHelper.CloneObj (grid, "freeChipPrefab");
				Hashtable like_count = hashauthresult ["like_count"] as Hashtable;
				chipInfo.GetComponent<HallFreeChipInfo> ().SetFreeInfo (like_count, HallFreeChipInfo.FreeType.like_count);
			}
			if (hashauthresult.ContainsKey ("vip_bonus")) {
				GameObject chipInfo = FPanelHelper.CloneObj (grid, "freeChipPrefab");
				Hashtable vip_bonus = hashauthresult ["vip_bonus"] as Hashtable;
				chipInfo.GetComponent<HallFreeChipInfo> ().SetFreeInfo (vip_bonus, HallFreeChipInfo.FreeType.vip_bonus);
			}
		}), BGHttpRequest.RequestType.TEXT, hassurl, false, false);
		string dialogtxt = Localization.instance.Get ("NetworkAnomaly1");
		load = FPAlertDialog.showloading (transform, Vector3.zero);
    }

	/// <summary>
	/// Same cleanup as the rows: destroys the overlay and cancels a pending request.
	/// </summary>
	public void deletLoading () {
		if (load != null) {
			DestroyImmediate (load);
			load = null;
		}
		if (handlerid > 0) {
			BGHttpRequest.cancelRequest (handlerid);
			handlerid = 0;
		}
	}
}
