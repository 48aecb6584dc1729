/*
 * Implements a popup shown after a loss; setTxt fills in its message and chooses whether the
 * player may continue, and _isContinue stays false until setTxt is called. In continue mode, the
 * confirm button first calls the optional _loseclick callback and then asks the
 * BlackJackSocketHandler on the "Socket" object for a new match. In the other mode, the confirm
 * button quits through BJGameSceneManager, and the close button quits in both modes. Each of these
 * paths destroys the popup immediately afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class BJGamerbuelloseOver : MonoBehaviour {

    public delegate void loseClick(GameObject obj);
    public loseClick _loseclick;

	public GameObject sureButt; //确定按钮
    public GameObject closeButt; //退出按钮
    public Text msgTxt;

    bool _isContinue = false;
    GameObject target = null;
    private void Awake()
    {
        // Caches this popup's own GameObject so the click handlers can destroy it.
        target = this.gameObject;
    }
	
	void Start () {
        UUIEventListener.Get(sureButt).onClick += click;
        UUIEventListener.Get(closeButt).onClick += closeClick;
    }
    //退出按钮退出游戏需要保持连接
    void closeClick(GameObject obj)
    {
     
        if (BJGameSceneManager.intance != null)
        {
            BJGameSceneManager.intance.QuitGame();
        }

        if (target != null)
        {
            DestroyImmediate(target);
        }
    }

    void click(GameObject obj)
    {
        if (_isContinue)
        {
            // In continue mode nothing happens unless the Socket object carries the handler, and
            // the popup then stays open.
            if (GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>() != null)
            {
                if (_loseclick != null)
                {
                    _loseclick(obj);
                }
                BlackJackSocketHandler socketHandler = GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>();
                socketHandler.SendMatch();

                if (target != null)
                {
                    DestroyImmediate(target);
                }
            }
        }
        else {
            if (BJGameSceneManager.intance != null)
            {
                BJGameSceneManager.intance.QuitGame();
            }

            if (target != null)
            {
                DestroyImmediate(target);
            }
        }

    }

    /// <summary>
    /// 设置文字
    /// </summary>
    /// <param name="_msg"></param>
    /// <param name="_continue"></param>
    public void setTxt(string _msg,bool _continue=false)
    {
        msgTxt.text = _msg;
        _isContinue = _continue;
        // Continue mode places both buttons side by side at plus and minus 150. Otherwise the
        // close button is hidden and the confirm button sits near the centre.
        if (_continue)
        {
            sureButt.transform.localPosition = new Vector3(150f, -127f, 0f);
            closeButt.transform.localPosition = new Vector3(-150f, -127f, 0f);
        }
        else {
            closeButt.SetActive(false);
            sureButt.transform.localPosition = new Vector3(-15f, -127f, 0f);
        }
    }
    void OnDestroy() {
        target = null;
    }
}
