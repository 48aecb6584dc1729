/*
 * Fills a UIGrid with one row per work card in FPanelData.MyWorkCardList whenever its checkbox
 * becomes active. Each row is created from a prefab, and the card is handed to the row's
 * FPMyToolItemDr. Rows from the previous refresh are destroyed first, so the grid always mirrors
 * the current list.
 */
using System.Collections;
using UnityEngine;

public class FPMyToolsRe : MonoBehaviour, BGIRequestResult
{
    private const int ReqCardFrTag = 1;

    public UIGrid FPanelListViewGrid;

    public GameObject FPanelToolsItemPrefab;

    /// <summary>
    /// Rows created by the last refresh, kept so the next refresh can destroy them before adding
    /// new ones.
    /// </summary>
    private readonly ArrayList prefabsList = new ArrayList();

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        Debug.LogWarning(responeStr);
    }

    void BGIRequestResult.requestFail(int requestTag)
    {
        if (requestTag == ReqCardFrTag)
        {
            Debug.Log("FPMyBankBtDriver get content  fail!");
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
    }

    /// <summary>
    /// Rebuilds only when the checkbox on this object is checked, so unchecking leaves the list as
    /// it is.
    /// </summary>
    private void OnActivate()
    {
        if (GetComponent<UICheckbox>().isChecked)
        {
            refreshList();
        }
    }

    public void refreshList()
    {
        Debug.Log("FPanelRefresh.OnActivate");
        foreach (GameObject prefabs in prefabsList)
        {
            Object.Destroy(prefabs);
        }
        prefabsList.Clear();
        // A null card list leaves the grid empty, because the old rows are already gone at this
        // point.
        if (FPanelData.MyWorkCardList == null)
        {
            return;
        }
        int count = FPanelData.MyWorkCardList.Count;
        Debug.Log("len=" + count + " ");
        for (int i = 0; i < count; i++)
        {
            GameObject row = Object.Instantiate(FPanelToolsItemPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            Object.Destroy(row.GetComponent<UIPanel>());
            row.transform.parent = FPanelListViewGrid.transform;
            row.transform.localScale = new Vector3(1f, 1f, 1f);
            row.transform.localPosition = new Vector3(0f, 0f, -1f);
            prefabsList.Add(row);
            FPWorkCardItem item = (FPWorkCardItem)FPanelData.MyWorkCardList[i];
            FPMyToolItemDr toolItem = row.GetComponent<FPMyToolItemDr>();
            // buyType is set before workCardItem because the workCardItem setter picks the icon
            // through buyType.
            toolItem.buyType = FPMyToolItemDr.BuyType.workCard;
            toolItem.workCardItem = item;
        }
        // Every row was placed at the same local position, so the grid is asked to lay them out.
        FPanelListViewGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void OnDestroy()
    {
    }
}
