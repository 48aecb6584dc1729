/*
 * On click, asks the OnLinePlayerScript on the OnlinePlayerButton object to run OnLineFriendInit.
 * Start stores the OnlineFriendsButton object in a static field, and each instance's Start
 * overwrites it.
 */
using UnityEngine;
using hs.framework.asset;
using hs.framework.asset.data;
using hs.framework.data.parse;

public class OnLineFriendsScript : MonoBehaviour
{

    public static GameObject friendsObject = null;

    private void Start()
    {
            friendsObject = GameObject.Find("OnlineFriendsButton");
    }

    private void Update()
    {

    }

    private void OnClick()
    {
        GameObject.Find("OnlinePlayerButton").GetComponent<OnLinePlayerScript>().OnLineFriendInit();
    }
}
