/*
 * Fills a UIGrid with one buy-item row for each entry in FPanelData.WorkAndPreItems when this
 * object's tab checkbox is activated. OnActivate returns unless the UICheckbox is checked, then
 * calls refreshList. refreshList clones the prefab, parents it to the grid at local z -1, and
 * gives each row's FPBuyItemDr the workCard buy type and its FPWorkCardItem. The request callbacks
 * only log.
 */
using UnityEngine;
using System.Collections;

/**
 【获取内容数据】 
 刷新商城
 */

public class FPBuyWorkCardRe : MonoBehaviour, BGIRequestResult
{
	private const int ReqCardFrTag = 1;

	//这是每个选项的按钮条
	public GameObject FPanelBuyItemPrefab;
	public UIGrid FPanelListViewGrid;
	private readonly ArrayList prefabsList = new ArrayList ();
	
	#region BGIRequestResult	
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
	{
		Debug.LogWarning(responeStr);
		if(requestTag == ReqCardFrTag){
		}
	}
	void BGIRequestResult.requestFail(int requestTag)
	{
		if(requestTag == ReqCardFrTag){
			Debug.Log("FPMyBankBtDriver get content  fail!");
		}
	}
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{
	}
	#endregion

    /**
     * 更新界面
     */
    void OnActivate()
		{		
			if(!GetComponent<UICheckbox>().isChecked){
				return;
			}
			refreshList ();
		}

		// 处理
		public void refreshList ()
		{
				Debug.Log ("FPanelRefresh.OnActivate");
				
				// Rows are built at most once; any existing row makes this return.
				if (prefabsList.Count > 0) {
						return;
				}
				//先移除所有页面
				foreach (GameObject item in prefabsList) {
						Destroy (item);
				}
				prefabsList.Clear ();

				// A null list leaves the grid empty, and because prefabsList stays empty, the next
				// activation tries again.
				if(FPanelData.WorkAndPreItems == null){
					return;
				}
				int count = FPanelData.WorkAndPreItems.Count;
				
				for (int i = 0; i < count; i++) {
					GameObject go = Instantiate (FPanelBuyItemPrefab as GameObject,new Vector3(0,0,0),Quaternion.identity) as GameObject;
					Destroy(go.GetComponent<UIPanel>());
					go.transform.parent = FPanelListViewGrid.transform;
					go.transform.localScale = new Vector3(1,1,1);
					go.transform.localPosition = new Vector3(0,0,-1);
					prefabsList.Add (go);
					
					// Each entry must be an FPWorkCardItem, or the cast throws.
					FPWorkCardItem itemW = (FPWorkCardItem)FPanelData.WorkAndPreItems [i];
					//取得按钮条Driver，设置其初始参数
					FPBuyItemDr prefabDr = go.GetComponent<FPBuyItemDr> ();
                    prefabDr.buyType = FPBuyItemDr.BuyType.workCard;
                    prefabDr.workCardItem = itemW;
						
				}
				// Lays out the newly added rows.
				FPanelListViewGrid.GetComponent<UIGrid> ().repositionNow = true;
		}
		
		void OnDestroy () {
			
		}
}
