/*
 * Builds one reward card for a winning player: up to two of their first-line cards, a prize icon
 * with the amount, and their avatar, nickname and gold text. SetPrizeData fills these only when
 * the player and its cards object both exist, then calls PlayAnim. The card and player groups sit
 * at zero scale after filling. PlayAnim pops them in at 1.5 s and 1.7 s, the second together with
 * a sound.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using Cyrador.Game;
using System;

public class BJCrazyTaskPrizeItem : MonoBehaviour
{
    public Transform panel;
    public Transform pokerParent;
    public Transform playerParent;
    public Text goldValue;
    public Text nickNamevalue;
    public RawImage headimage;
    private GameObject target;
	// Use this for initialization
	void Awake ()
    {
        // Kept so the delayed callbacks in PlayAnim can check whether this item was destroyed
        // before they fire.
        target = this.gameObject;
	}

    void Start() {
    }
    public void SetPrizeData(BJGamePlayer _player, long count,string _pid)
    {
        
        if(_player != null && _player.pokersSetObj != null)
        {
            BJGamePokersSet _pokerset = _player.pokersSetObj.GetComponent<BJGamePokersSet>();
            SetPrziePokers(_pokerset.line1Pokers);
            SetPrizeObj(count, _pid);
            SetPlayerInfo(_player);
            PlayAnim();
        }
    }
    void SetPrziePokers(ArrayList _pokerlist)
    {

        float widthx = 0;
        if (_pokerlist != null)
        {
            for (int i = 0; i < _pokerlist.Count; ++i)
            {
                // Only the first two cards are shown, placed 29 units apart at x 0 and x 29.
                if (i > 1)
                {
                    break;
                }
                    GameObject normalPoker = (GameObject)_pokerlist[i];
                    string pokerName = normalPoker.GetComponent<BJGamePoker>().pokerID;
                    string pokerPath = "pokersPrefab/poker_" + pokerName;
                Debug.LogError("pokerId____" + pokerName);
                    GameObject pokerobj = FPanelHelper.CloneObj(pokerParent, pokerPath);
                    pokerobj.transform.localPosition = new Vector3(widthx, 0, 0);
                    widthx += 29;

            }
            // The group stays hidden at zero scale until PlayAnim pops it in.
            pokerParent.localScale = Vector3.zero;
            pokerParent.localPosition = new Vector3(-98,-85,0);
        }
    }
    void SetPrizeObj(long _count,string _pid)
    {
        GameObject prizePanel = FPanelHelper.CloneObj(panel, "AllPrizeContral");
        prizePanel.transform.SetParent(panel);
        prizePanel.transform.localPosition = new Vector3(-96, -15, 0f);
        prizePanel.transform.localScale = new Vector3(0.8f, 0.8f, 0);
        // Searches the cloned prize set for the child named exactly _pid. Each child visited has
        // its image hidden, and the loop stops at the match after activating it.
        for (int i = 0,Max = prizePanel.transform.childCount; i < Max; ++i)
        {  
            Transform child = prizePanel.transform.GetChild(i);
            child.GetComponent<Image>().enabled = false;
            if (child.name.Equals(_pid))
            {
                child.gameObject.SetActive(true);
                // Prize ids "1" and "2" get the amount formatted by NumberUtil in bold. Other ids
                // keep the prefab's text, which is still moved and resized below.
                if(_pid == "1")
                {
                    child.FindChild("Text").GetComponent<Text>().text = NumberUtil.formatLongNumber(_count.ToString(), 0); 
                    child.FindChild("Text").GetComponent<Text>().fontStyle = FontStyle.Bold;
                }
                else if(_pid == "2")
                {
                    child.FindChild("Text").GetComponent<Text>().text = NumberUtil.formatLongNumber(_count.ToString(), 0);
                    child.FindChild("Text").GetComponent<Text>().fontStyle = FontStyle.Bold;
                }
                child.FindChild("Text").localPosition = new Vector3(130, 0, 0f);
                child.FindChild("Text").GetComponent<Text>().fontSize = 36;
                break;
            }
        }
    }
    void SetPlayerInfo(BJGamePlayer _player)
    {
        // The avatar URL is the server avatar base plus the username. The download callback sets
        // the texture only when the data comes back non-null.
        string photoUrl = Configs.HttpServerAvatarUrl + _player.player.username;
        if (!string.IsNullOrEmpty(photoUrl)) {
            BGHttpRequest.simpleRequest(new HttpRequestCallBack((object data) => {
                if (data == null) {
                    return;
                }
                Texture2D texture = data as Texture2D;
                headimage.texture = texture;
            }), BGHttpRequest.RequestType.IMAGE, photoUrl, false);
        }
       
        // The nickname is URL-unescaped before display, and the gold figure is copied from the
        // text already on the player's head label.
        nickNamevalue.text = WWW.UnEscapeURL(_player.player.nickname);
        goldValue.text=_player.head.goldLabel.text;
        playerParent.localScale = Vector3.zero;
        playerParent.localPosition = new Vector3(51,-85f);
        
    }

    void PlayAnim() {
        FrameDelayCall.AddTime(() => {
            if (target != null) {
                SoundsManager.CrazyMusicSound();
            }
        },1.7f);
        FrameDelayCall.AddTime(() => {
            if (target != null) {
                // The cards pop from 1.2 down to 0.6 over 0.2 s, and the player group later goes
                // from 1.2 to 0.8. Each callback checks target so nothing runs on a destroyed
                // item.
                pokerParent.transform.localScale = new Vector3(1.2f, 1.2f, 1);
                SC_Tween.DOScale(pokerParent.transform, new Vector3(0.6f, 0.6f, 0f),0.2f);
            }
        }, 1.5f);
        FrameDelayCall.AddTime(() => {
            if (target != null) {
                playerParent.transform.localScale = new Vector3(1.2f, 1.2f, 1);
                SC_Tween.DOScale(playerParent.transform, new Vector3(0.8f, 0.8f, 0f),0.2f);
            }
        }, 1.7f);
    }
}
