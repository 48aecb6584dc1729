/*
 * Shows the player's feedback thread and sends new questions to the feedback endpoint. Start
 * requests the list with tag ReqFeedList, and that reply rebuilds the rows after destroying the
 * earlier ones. sendFeedback stores the typed text in msg and posts it with tag ReqCardFrTag; on
 * success an answer row and an ask row for msg are added. Every row is created through
 * genFeedBackItem, which names it from the questionCount counter.
 */
using UnityEngine;
using System.Collections;
using elvevex.mobile.uiframework;
using System;
using Cyrador.Game;

public class FPFeedBackDr : MonoBehaviour,BGIRequestResult {
    const int ReqCardFrTag = 1;
    const int ReqFeedList = 2;
    private string msg = string.Empty;
    public GameObject InputObj;
    public UITable listGrid;
    public GameObject feedBackItem;
    /// <summary>
    /// Counter for row names. Each new row takes the current value and then decrements it, so the
    /// first row is named 1111 and the next 1110.
    /// </summary>
    private int questionCount = 1111;
    private int newAskCount = 1111;
    public BetterList<FPQuestionItemDr> list = new BetterList<FPQuestionItemDr>();

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag) {
        Debug.LogWarning(responeStr);
        if (requestTag == ReqFeedList) {//列表
            if(list.size>0) {
                for (int i = 0; i < list.size; i++) {
                    DestroyImmediate(list[i].gameObject);
                }
                list.Clear();
            }
            ArrayList arrayList = MiniJSON.jsonDecode(responeStr) as ArrayList;
            float totalHeight=0;
			if (arrayList != null) {
				int JLen=arrayList.Count;
                // Entries are read from last to first, and each one adds its answer row before its
                // ask row. An empty or missing answer is replaced by the localized question_answer
                // placeholder.
                for (int i = JLen - 1; i >= 0; i--) {
                    Hashtable item = arrayList[i] as Hashtable;
                    
                    string ask = item["ask"] as string;
                    string answer = item["answer"] as string;
                    if (answer == null || answer==string.Empty) {
                        answer = LangPack.getLang("question_answer", string.Empty);
                        genFeedBackItem(answer, FPQuestionItemDr.FeedType.Ansewer,questionCount--);
                    } else {
                        genFeedBackItem(answer, FPQuestionItemDr.FeedType.Ansewer,questionCount--);
                    }
                    genFeedBackItem(ask, FPQuestionItemDr.FeedType.Ask,questionCount--);
                }
            }
        } else if (requestTag == ReqCardFrTag) {
            // The reply carries state and an optional answer. A missing answer is handled like an
            // empty one and gets the placeholder.
            Hashtable ht = (Hashtable)MiniJSON.jsonDecode(responeStr);
            string state = ht["state"].ToString();
            string answer = ht["answer"] != null ?  ht["answer"].ToString():null;
            // State "1" accepts the question. The ask row takes the text that was sent, then the
            // input is cleared.
            if ( state == "1") {
				
				if(answer!=null&& answer!=string.Empty){
					  genFeedBackItem(answer, FPQuestionItemDr.FeedType.Ansewer,questionCount--);
				}else{
                     answer = LangPack.getLang("question_answer", string.Empty);
                    genFeedBackItem(answer, FPQuestionItemDr.FeedType.Ansewer,questionCount--);
				}
                genFeedBackItem(msg, FPQuestionItemDr.FeedType.Ask,questionCount--);
                InputObj.GetComponent<UIInputSysfont>().text = string.Empty;
                
            }
        }
    }

    void BGIRequestResult.requestFail(int requestTag) {
        if (requestTag == ReqCardFrTag) {
            UnityEngine.Debug.Log("FPMyBankBtDriver get content  fail!");
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag) {
        
    }
    
    void Start () {
        GetList();
	}
    void GetList() {
        string url = Configs.HttpServerUrl + "/mobile/feedback.php?ac=list&sk=" + UserData.sessionKey;
        // Only a copy of the URL with the session key replaced by *** is logged.
        Debug.Log(url.Replace("sk=" + UserData.sessionKey, "sk=***"));
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqFeedList, 20, false, false);
    }
    /// <summary>
    /// Empty input sends nothing. The text is URL-escaped and sent together with bundle id, version
    /// and device type, and msg keeps it so the success reply can show it as the ask row.
    /// </summary>
    void sendFeedback() {
        UIInputSysfont inputSysFont = InputObj.GetComponent<UIInputSysfont>();
        string ask = inputSysFont.text;

        if (ask == string.Empty || ask==null) {
            return;
        }
        msg = ask;
        string url = Configs.HttpServerUrl + "/mobile/feedback.php?ac=ask&ask=" + WWW.EscapeURL(ask) + "&bundleid=" + Configs.bundleid + "&ver=" + Configs.version +"&device="+Configs.devicetype+ "&sk=" + UserData.sessionKey;
        Debug.Log(url.Replace("sk=" + UserData.sessionKey, "sk=***"));
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqCardFrTag, 20, false, false);
    }
    /// <summary>
    /// Creates a row from the feedBackItem prefab under listGrid and removes the row's own UIPanel.
    /// It then sets the type and text, ties dragging to the UIDraggablePanel on the grid's parent,
    /// records the row in list and asks the table to reposition.
    /// </summary>
    void genFeedBackItem(string str, FPQuestionItemDr.FeedType feedType, int name) {
        GameObject entity = NGUITools.AddChild(listGrid.gameObject, feedBackItem);

        DestroyImmediate(entity.GetComponent<UIPanel>());
        FPQuestionItemDr driver = entity.GetComponent<FPQuestionItemDr>();
        driver.feedType = feedType;
        driver.content = str;
        float itemHeight = driver.MaxHeight;
        entity.GetComponent<UIDragPanelContents>().draggablePanel =listGrid.transform.parent.GetComponent<UIDraggablePanel>();
        
        entity.transform.localScale = new Vector3(1, 1, 1);
        entity.transform.localPosition = new Vector3(0, 0, -1);
        entity.name =name+ string.Empty;
        list.Add(driver);
        listGrid.repositionNow = true;

    }

}
