/*
 * Fills a UIGrid with one buy-item row for each entry in FPanelData.PayItems when this object's
 * tab checkbox is activated. OnActivate only proceeds when the UICheckbox is checked, then calls
 * refreshList. refreshList clones the prefab under the grid and gives each row's FPBuyItemDr the
 * chip buy type and its pay item. The BGIRequestResult callbacks here only log.
 */
using UnityEngine;
using System.Collections;

/**
 【获取内容数据】 
 刷新商城
 */

public class FPBuyGodsRefresh : MonoBehaviour, BGIRequestResult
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
				
				// Once rows exist, the list is never rebuilt, so later activations keep the first
				// set of rows.
				if (prefabsList.Count > 0) {
						return;
				}
				//先移除所有页面
				foreach (GameObject item in prefabsList) {
						Destroy (item);
				}
				prefabsList.Clear ();

				int count = FPanelData.PayItems.Count;
				Debug.Log ("len=" + count + " ");
				
				for (int i = 0; i < count; i++) {
					GameObject go = Instantiate (FPanelBuyItemPrefab as GameObject,new Vector3(0,0,0),Quaternion.identity) as GameObject;
					// Strips the clone's own UIPanel so the row has no separate panel under the
					// grid.
					Destroy(go.GetComponent<UIPanel>());
					go.transform.parent = FPanelListViewGrid.transform;
					go.transform.localScale = new Vector3(1,1,1);
					go.transform.localPosition = new Vector3(0,0,-1);
					prefabsList.Add (go);
					
					//取得按钮条Driver，设置其初始参数
					FPBuyItemDr prefabDr = go.GetComponent<FPBuyItemDr> ();
                    prefabDr.buyType = FPBuyItemDr.BuyType.chip;
                    // Each entry must be an FPPayItem, or the cast throws.
                    prefabDr.fpPayItem = (FPPayItem)FPanelData.PayItems[i];
				}
				// Makes the grid lay out the newly added children.
				FPanelListViewGrid.GetComponent<UIGrid> ().repositionNow = true;
		}
		
		void OnDestroy () {
		
		}
}
