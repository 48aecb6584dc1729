/*
 * Turns the shared FPanelData.MyCardFriends list into one item per friend under a UIGrid. The
 * static setCardFriendsList decodes the "gamefriends" config into FPCardFrInfo records and adds
 * them to several FPanelData lists. OnActivate builds the items only once, and only while the
 * attached checkbox is checked. refreshNative drops a single record together with its item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FPCardFriendRefresh : MonoBehaviour, BGIRequestResult
{

    /// <summary>
    /// Both request callbacks ignore any other tag.
    /// </summary>
    private const int ReqCardFrTag = 1;

    public GameObject FPanelFriendPrefab;
    public UIGrid FPanelListViewGrid;
    public GameObject FriendInfo;

    /// <summary>
    /// Holds one entry per item on screen; OnActivate treats a non-empty list as already built.
    /// </summary>
    private readonly ArrayList prefabsList = new ArrayList();

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        Debug.LogWarning(responeStr);
        if (requestTag == ReqCardFrTag)
        {

        }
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

    void OnActivate()
    {
        if (prefabsList.Count > 0)
        {
            return;
        }

        if (GetComponent<UICheckbox>().isChecked == false)
        {
            return;
        }

        refreshList();
    }

    public void refreshList()
    {

        Debug.Log("FPanelRefresh.OnActivate");
        // Old items are destroyed first so that rebuilding does not stack duplicates in the grid.
        foreach (GameObject obj in prefabsList)
        {
            Destroy(obj);
        }
        prefabsList.Clear();
        // getFriendList touches the data only while MyCardFriends is null; if it is still null
        // afterwards, the list stays empty.
        getFriendList();
        if (FPanelData.MyCardFriends == null)
        {
            return;
        }
        int dataLength = FPanelData.MyCardFriends.Count;
        for (int i = 0; i < dataLength; i++)
        {
            GameObject fpvalue = (GameObject)GameObject.Instantiate(FPanelFriendPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            prefabsList.Add(fpvalue);
            FPCardFrInfo value = (FPCardFrInfo)FPanelData.MyCardFriends[i];
			FPanelFriendItemValue fpval = fpvalue.GetComponent<FPanelFriendItemValue>();
			if (fpval != null)
			{
				fpval.FriendInfo = FriendInfo;
				fpval.friendType = FPanelFriendItemValue.FriendType.CardFriend;
				fpval.cardFriends = value;
			}else{
				Debug.Log("FPvalue is null ");
			}

            UICheckbox _checkbox = fpvalue.GetComponent<UICheckbox>();
			Destroy(fpvalue.GetComponent<UIPanel>());
            //修改父节点
            _checkbox.radioButtonRoot = FPanelListViewGrid.transform;
            _checkbox.transform.parent = FPanelListViewGrid.transform;
            _checkbox.transform.localScale = new Vector3(1, 1, 1);
            _checkbox.transform.localPosition = new Vector3(0, 0, -1);
            FPanelListViewGrid.GetComponent<UIGrid>().repositionNow = true;
        }
    }


    public void refreshNative(FPCardFrInfo delOne)
    {
        if(prefabsList == null)
        {
            return;
        }
        // The record leaves the shared data first; then the item whose cardFriends equals it is
        // destroyed.
        FPanelData.MyCardFriends.Remove(delOne);
        foreach (GameObject obj in prefabsList)
        {
            var fpval = obj.GetComponent<FPanelFriendItemValue>();
            if (delOne.Equals(fpval.cardFriends))
            {
                // Changing an ArrayList inside foreach makes the next step throw, so the loop
                // breaks right after the removal.
                prefabsList.Remove(obj);
                DestroyImmediate(obj);
                break;
            }
        }
        FPanelListViewGrid.repositionNow = true;
        FPanelListViewGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
    }


    private void getFriendList()
    {
        if (FPanelData.MyCardFriends == null)
        {
            analyseJson();
        }
    }


    private void analyseJson()
    {
    }

    /// <summary>
    /// MyCardFriends is replaced, but MySortedFriends (created only when null), myFriendIds and
    /// myFriendNames are appended to, so a second call adds every friend to those three lists
    /// again.
    /// </summary>
    public static void setCardFriendsList()
    {
        FPanelData.MyCardFriends = new ArrayList();
        ArrayList list = (ArrayList)MiniJSON.jsonDecode(UserData.configs["gamefriends"].ToString());
		int length = list.Count;
		if (FPanelData.MySortedFriends == null)
			FPanelData.MySortedFriends = new ArrayList();
        for (int i = 0; i < length; i++) {
            FPCardFrInfo _friend = new FPCardFrInfo ();
            _friend.fromObject (list [i]);
            FPanelData.MyCardFriends.Add (_friend);
			FPanelData.MySortedFriends.Add(_friend);
			// A uid that is not an integer throws here and stops the loop partway through.
			FPanelData.myFriendIds.Add(int.Parse(_friend.uid));
			FPanelData.myFriendNames.Add(_friend.username);
        }
    }

}
