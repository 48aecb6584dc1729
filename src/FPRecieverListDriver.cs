/*
 * Fills this UIGrid with one recipient row per friend, MyFriends first and then MyCardFriends, and
 * each row reports its selection to target.
 */
using UnityEngine;

public class FPRecieverListDriver : MonoBehaviour {
    private UIGrid grid;
     public GameObject target;
    public void Start() {
        init();
    }

    /// <summary>
    /// Nothing is built when MyFriends is null. With 3 friends and 2 card friends, len is 5 and row
    /// 3 reads MyCardFriends[0]. Rows are placed at y = i × -41 before the grid is asked to
    /// reposition.
    /// </summary>
    public void init() {
        grid = GetComponent<UIGrid>();
        if (FPanelData.MyFriends == null){
			return;
		}
		int myFriendLen=FPanelData.MyFriends.Count;
        int len = FPanelData.MyFriends.Count + FPanelData.MyCardFriends.Count;
		Debug.Log("FPRecieverListDriver len="+len);
        for (int i = 0; i < len; i++) {
            GameObject entity = Instantiate(Resources.Load("FP_EmailRecieverPrefab")) as GameObject;
            Destroy(entity.GetComponent<UIPanel>());
            FPanelEmailRecieverDr driver = entity.GetComponent<FPanelEmailRecieverDr>();
			FPCardFrInfo myfrInfo=null;
			if(i<myFriendLen){
				 myfrInfo=(FPCardFrInfo )FPanelData.MyFriends[i];
                driver.label = myfrInfo.name;
                driver.usename = myfrInfo.username;
			}else{
				myfrInfo=(FPCardFrInfo)FPanelData.MyCardFriends[i - myFriendLen];
				driver.label = myfrInfo.name;
                driver.usename = myfrInfo.username;
			}		
			driver.userId=myfrInfo.uid;
            driver.target = target;

            entity.transform.parent = transform;
            entity.transform.localScale = new Vector3(1, 1, 1);
            entity.transform.localPosition = new Vector3(0, i * -41, -100);

        }
        grid.repositionNow = true;
    }
}
