/*
 * A row in the friend list. setfriendInfo binds an NChatInfo's nickname and level once to the two
 * write-only properties. LateUpdate, on every fifth frame, turns the row's collider off while the
 * row is outside a band around the scrolling panel's clip center, so hidden rows can't be clicked.
 * A click opens the friend's user info panel.
 */
using UnityEngine;
using hs.framework.asset.data;
using hs.framework.data.parse;
using hs.framework.data.dataformat;
using hs.framework.data.binding;
using System.Collections;
using System;

public class FriendInfoitem : MonoBehaviour
{

    public UIPanel friendSelectPlane;
    private NChatInfo friendinfo;
    public UILabel level;
    public UILabel name;

    public string setfriendName
    {
        set
        {
            name.text = value;
        }
    }

    public int setfriendLevel
    {
        set
        {
            // Example: level 12 shows "Lv.12".
            level.text = "Lv." + value.ToString();
        }
    }

    private void Awake()
    {

    }

    private void Start()
    {
        // The row's grandparent must carry the UIPanel whose clipRange is tested in LateUpdate.
        friendSelectPlane = this.transform.parent.parent.GetComponent<UIPanel>();
    }

    private void LateUpdate()
    {
        if (Time.frameCount % 5 != 0)
        {
            return;
        }

        try
        {
            // With clipRange.y at 0, a row at y 200 (200 - 160 > 0) or at y -160 (below -150) is
            // disabled, and a row at y 0 is enabled.
            if (this.gameObject.transform.localPosition.y-friendSelectPlane.clipRange.y - 160.0 > 0 || this.gameObject.transform.localPosition.y - friendSelectPlane.clipRange.y < -150)
            {
                this.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                this.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }
        catch (Exception ex)
        {

        }

    }

    public void setfriendInfo(NChatInfo chatInfo)
    {
        // Rebinding the same instance is skipped; a different instance is rebound in ONE_TIME
        // mode, so later changes to its fields are not shown.
        if (friendinfo != null && chatInfo == friendinfo)
        {
            return;
        }
        friendinfo = chatInfo;
        Binding.bind(friendinfo, this,
            new Hashtable()
            {
                {"nickname","setfriendName"},
                {"level","setfriendLevel"}
            }, BindingMode.ONE_TIME);
    }

    private void OnClick()
    {
        if (friendinfo != null)
        {
            UserInfoPanel.newUserInfo(friendinfo.username, 0);
        }
    }

}
