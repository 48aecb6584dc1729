/*
 * Holds a seat index and a self flag for one player's chips and spawns chip icons under
 * parentPanel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

 

public class BJChipController : MonoBehaviour {
	
	/************************property************************/
	public GameObject parentPanel;
	private bool isSelf;
	
	ArrayList chipsList = new ArrayList();
	/// <summary>
	/// This stays -1 until initPos runs, so initPos must come before bet for the seat position
	/// lookups to use a real seat.
	/// </summary>
	int seatPos = -1;
	private long totalGold = -1;
	/************************public func*****************************/
	public void initPos(int inSeatPos, bool inIsSelf)
	{
		seatPos = inSeatPos;
		isSelf = inIsSelf;
	}
	public void bet(string betString)
	{
        GameObject gObj = (GameObject)Instantiate(Resources.Load("BJGameChipIcon", typeof(GameObject)));
        Vector3 startPos = BJGameConfigs.getSeatPos(seatPos);
        Vector3 endPos = BJGameConfigs.getBetPos(seatPos);
        gObj.transform.SetParent(parentPanel.transform);
	}
}
