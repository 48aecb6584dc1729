/*
 * Controls one table in the hall's cover-flow view. The alpha setter fades every sprite and hides
 * the whole table near zero. The isCenter setter shows the head slots and enter button for the
 * centred table and fills up to five heads. Heads come from online users whose id matches the room
 * id and are reshuffled on a repeating delayed call while the table stays centred. Awake must
 * resolve the enter button background, and Start must find the head slots, before the setters run.
 */
using UnityEngine;
using Game.Util;
using System;
using LitJson;
using hs.framework.data.binding;
//桌子控制发射器 管理 桌子的移动 与动画
using Cyrador.Game;
using System.Collections.Generic;

public class TableShowController : MonoBehaviour
{
    public GameObject fullTable;
    public GameObject emptyTable;
    public GameObject reflect;
    public GameObject Headers;
    public int tableindex;

    private readonly GameObject[] headImage = new GameObject[5];
    public GameObject enterButton;
    private List<NChatInfo> inroomUsers = new List<NChatInfo>();
    private GameObject LockImage;
    private GameObject enterButtonBack;
    private RoomInfo currentroom = new RoomInfo();
    private GameObject enterLabel;

    /// <summary>
    /// 设置桌子的曾
    /// </summary>
    public int depth
    {
        // Table sprites use the given depth, while the button background and every head sprite use
        // depth + 1, so they draw on top.
        set
        {
            fullTable.GetComponent<UISprite>().depth = value;
            emptyTable.GetComponent<UISprite>().depth = value;
            reflect.GetComponent<UISprite>().depth = value;
            enterButtonBack.GetComponent<UISprite>().depth = value + 1;
            UISprite[] heads = Headers.GetComponentsInChildren<UISprite>();
            for(int i = 0; i < heads.Length; i++)
                heads[i].depth = value + 1;

        }
    }

    float _alpha;
    bool _iscenter;
    /// <summary>
    /// 设置 控件的 a
    /// </summary>
    public float alpha
    {
        get
        {
            return _alpha;
        }
        set
        {
            _alpha = value;
            fullTable.GetComponent<UISprite>().alpha = value;
            emptyTable.GetComponent<UISprite>().alpha = value;
            reflect.GetComponent<UISprite>().alpha = value;
            enterButtonBack.GetComponent<UISprite>().alpha = value;
            // At 0.01 or below everything, including the heads and enter button, is switched off.
            // Rising again re-enables the reflection and reapplies the stored centre state.
            if (value <= 0.01F)
            {

                reflect.active = false;
                fullTable.active = false;
                emptyTable.active = false;
                reflect.active = false;
                enterButtonBack.active = false;
                enterButton.active = false;
                Headers.SetActive(false);

            }
            else if (!reflect.active)
            {
                reflect.active = true;
                isCenter = _iscenter;
            }
        }
    }

    public bool isCenter
    {
        // Both table sprites are always enabled; only the heads and enter button follow value. The
        // state is saved for later alpha changes.
        set
        {
            fullTable.SetActive(true);
            Headers.SetActive(value);
            enterButton.active = value;
            enterButtonBack.active = value;
            emptyTable.active = true;
            _iscenter = value;
            setDeskHead(value);
        }
    }
    void Start()
    {
        enterButton.GetComponent<UIButtonHelper>().clickListener += onEnterClick;
        LockImage = BGTools.FindChild(Headers, "TableLock");
        headImage[0] = BGTools.FindChild(Headers, "TopleftSmallHead");
        headImage[1] = BGTools.FindChild(Headers, "ToprightSmallHead");
        headImage[2] = BGTools.FindChild(Headers, "LeftSmallHead");
        headImage[3] = BGTools.FindChild(Headers, "RightSmallHead");
        headImage[4] = BGTools.FindChild(Headers, "DownSmallHead");
    }

    public void setDeskHead(bool value)
    {
        Headers.SetActive(value);

        // The list is rebuilt on every call; a false value just hides the heads and stops.
        inroomUsers.Clear();
        if (!value) return;
        
        currentroom = HallInfo.instance.roomlist[tableindex];

                foreach (KeyValuePair<int, NChatInfo> data in HallInfo.instance.onlineListSort)
                {
                    // A user counts for this table when their id, as text, equals the room id.
                    if (data.Value.id.ToString().Equals(currentroom.id))
                    {
                        inroomUsers.Add(data.Value);
                    }
                }

        // Past five users, each of c passes moves a random entry to the end, so the five slots
        // show a varying subset. Seven users, for example, means seven moves.
        if (inroomUsers.Count > 5)
        {
            for (int i = 0, c = inroomUsers.Count; i < c; i++)
            {
                int r = NumberUtil.randomInt(0, c - 1);
                NChatInfo rm = inroomUsers[r];
                inroomUsers.RemoveAt(r);
                inroomUsers.Add(rm);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            if (i < inroomUsers.Count)
            {
                headImage[i].SetActive(true);
                replaceImage(headImage[i], inroomUsers[i].username);
            }
            else
            {
                // Unused slots are hidden and any avatar object loaded into them is destroyed.
                headImage[i].SetActive(false);
                if (headImage[i].GetComponent<BitmapUtils>().ut != null)
                {
                    Destroy(headImage[i].GetComponent<BitmapUtils>().ut.gameObject);
                }
            }
        }

        if (TabelInfoScript.canEnter(tableindex))
        {
            LockImage.GetComponent<UISprite>().spriteName = "hallScene_tableLock_icon";
        }
        else
        {
            LockImage.GetComponent<UISprite>().spriteName = "hallScene_TableLock";
        }
        // Schedules a refresh with delay 1800. Each refresh reschedules itself while the table
        // stays centred.
        FrameDelayCall.Add(delayChangeItemHead, 1800, this);
    }

    void delayChangeItemHead()
    {
        if (_iscenter)
            setDeskHead(_iscenter);
    }

    void replaceImage(GameObject obj, string name)
    {
        BitmapUtils replace = obj.GetComponent<BitmapUtils>();
        replace.isReplace = true;
        // Avatars are drawn at 36 by 36 and fetched from the avatar server using the username.
        replace.MyScale = new Vector3(36, 36, 1);
        replace.imageUrl = Configs.HttpServerAvatarUrl + name;
        replace.username = name;
    }

    void OnTableClick()
    {
        OnClick();
    }

    void onEnterClick()
    {
        TableInfoItem.activeItem(tableindex);

    }

    // Update is called once per frame
    void Update()
    {
    }

    void Awake()
    {
        // Runs before Start, so the depth and alpha setters can reach the button background early.
        enterButtonBack = enterButton.GetComponent<UIButtonColor>().tweenTarget;
    }

    public void OnClick()
    {
        Debug.Log("UpClick" + tableindex);
        // Asks the newcoverflow under the grandparent to move to this table's index.
        transform.parent.parent.gameObject.GetComponentInChildren<newcoverflow>().moveSlider(tableindex);
    }

    float objFadeAlpha;
    float objtime;

    public void FadeTo(float _alpha, float time)
    {
        objFadeAlpha = _alpha;
        objtime = Time.time + time;
        // Jumps part way first, with time as the lerp fraction. Fading from 1 to 0 with time 0.3
        // sets alpha to 0.7 before the tween starts.
        alpha = Mathf.Lerp(alpha, objFadeAlpha, time);

        TweenAlpha fade = TweenAlpha.Begin(this.gameObject, time, objFadeAlpha, alpha);
        // Copying the tween's final value back through the setter applies the hide-at-0.01 rule
        // when the fade ends.
        fade.onFinished = delegate (UITweener tween) {
            alpha = (tween as TweenAlpha).alpha;
        };
    }
}
