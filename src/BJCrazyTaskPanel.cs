/*
 * Drives a countdown badge that hides itself once the close time passes, plus a reward burst that
 * flies the badge to a player and rains 30 coin, stone or item icons. SetOpenTime shows or hides
 * the panel and starts the countdown. The countdown ticks once a second through InvokeRepeating
 * and compares the close time with HallInfo.instance.systime. MoveToPlayerAnim switches the badge
 * to its star look, tweens it to the target and then spawns icons under parent; each spawn first
 * clears parent, and a timer clears it again 1.6 s later. The tip button opens a hint image for
 * three seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Cyrador.Game;

public class BJCrazyTaskPanel : MonoBehaviour {
    private int totaltime;
    private int lasttime;
    private int open_time;
    private int nextTime;
    public Text crazyTaskTime;
    public GameObject starImage;
    public GameObject panel;
    public GameObject masklight;
    public Transform parent;
    /// <summary>
    /// Seconds left at or below which the timer text turns red.
    /// </summary>
    private int Min_time = 10;      //提示时间
    /// <summary>
    /// Seven start x offsets for falling icons; PlayGoldsAnim picks index Random.Range(0, 7), which
    /// gives 0 to 6.
    /// </summary>
    private float[] Pos_x = new float[7] { -41, -28, -13, 38, 27, 15, 0 };
    public bool isplayCrazyPrizeAnim;
    public GameObject tipButt;
    public GameObject tipimage;
    public static BJCrazyTaskPanel intance = null;
    void Awake() {
        intance = this;
    }
    // Use this for initialization
    void Start() {
        UUIEventListener.Get(tipButt).onClick += tipButtClick;
        FPanelHelper.ButtEnlargeAnim(tipButt, new Vector3(0.9f, 0.9f, 0.9f), 0.07f);
        panel.SetActive(false);
        
    }

    void tipButtClick(GameObject obj) {
        float scaly = tipimage.transform.localScale.y;
        // Only a fully collapsed hint reacts, so clicks while it is opening or showing are
        // ignored. It opens over 0.5 s, stays 3 s and closes over 0.3 s, and the scale is snapped
        // to exact values after each tween.
        if (scaly <= 0) {
            SC_Tween.DOScaleY(tipimage.transform, 1.0f, 0.5f).OnComplete(() => {
                tipimage.transform.localScale = Vector3.one;
                FrameDelayCall.AddTime(() => {
                    SC_Tween.DOScaleY(tipimage.transform, 0f, 0.3f).OnComplete(() => {
                        tipimage.transform.localScale = new Vector3(1f, 0f, 1f);
                    });
                }, 3f);
            });
        }

    }
  
  
    void Test() {
        panel.SetActive(true);
        HallInfo.instance.systime = 1436863200;
        open_time = 1436863300;
        startValue();
    }

    public void SetOpenTime(int _open,int _opentime,int _closetime) {
        if (_open == 1) {
            panel.SetActive(true);
            // The countdown targets _closetime; an _open value other than 0 or 1 leaves the panel
            // as it is.
            open_time = _closetime;
            startValue();
        }
        else if (_open == 0) {
            panel.SetActive(false);
        }
    }

    void startValue() {
        // Any running countdown is stopped first, so repeated calls do not stack several repeating
        // timers.
        this.CancelInvoke();
            if (open_time > HallInfo.instance.systime) {
                deleGoldObj();
                // Puts the badge back at its home position, since MoveToPlayerAnim may have moved
                // it to a player.
                transform.localPosition = new Vector3(-160, 220, 0);
                masklight.SetActive(true);
                starImage.SetActive(false);
                crazyTaskTime.gameObject.SetActive(true);
                totaltime = open_time;
                crazyTaskTime.text = "00:00:00";
                // The first tick comes with no delay, then one every second.
                this.InvokeRepeating("countdown", 0, 1);
            } else {
                panel.SetActive(false);
            }
    }
    /// <summary>
    /// 移动光效到玩家  type 1:金币，2.金刚石
    /// </summary>
    /// <param name="type"></param>
    void MoveToPlayerAnim(int type, Vector3 endPos,string _pid) {
        masklight.SetActive(false);
        panel.SetActive(true);
        crazyTaskTime.gameObject.SetActive(false);
        starImage.SetActive(true);
        SC_Tween.DOLocalMove(transform, endPos, 0.5f).OnComplete(() => {
            panel.SetActive(true);
            // Type 1 spawns coins, 2 spawns stones, and 3 spawns the item named by _pid, skipped
            // when _pid is empty; any other type only moves the badge.
            if (type == 1) {
                cloneGolds();
            } else if (type == 2) {
                cloneStone();
            } else if (type == 3 && !string.IsNullOrEmpty(_pid)) {
                cloneProp(_pid);
            }
        });
    }
    
    void countdown() {
        // Remaining seconds: a close time of 1000 and a systime of 880 give 120. At zero or below,
        // the panel hides and the timer stops.
        lasttime = totaltime - HallInfo.instance.systime;
        if (lasttime <= 0) {
            panel.SetActive(false);
            this.CancelInvoke();
        }
        else {
            if (lasttime <= Min_time) {
                crazyTaskTime.color = new Color(1, 48f/255f, 48f/255f, 1);
            }
            updateTimeShow();
        }
    }
    /// <summary>
    /// 生成金币
    /// </summary>
    void cloneGolds() {
        deleGoldObj();
        float duation = 0.01f;
        // Thirty icons start 0.05 s apart: the first at 0.01 s and the last at 0.01 + 29 × 0.05 =
        // 1.46 s.
        for (int i = 0; i < 30; i++) {
            GameObject obj = FPanelHelper.CloneObj(parent, "GameGoldsAnimImage");
            obj.transform.localScale = new Vector3(0.3f, 0.3f, 1);
            PlayGoldsAnim(obj, duation);
            duation += 0.05f;
        }
        // Clears the icons and hides the panel 1.6 s after spawning, while the later icons are
        // still falling; PlayGoldsAnim's null checks end their tween chains.
        FrameDelayCall.AddTime(() => {
            deleGoldObj();
            panel.SetActive(false);
        }, 1.6f);
    }

    /// <summary>
    /// Same as cloneGolds but with the stone prefab at scale 0.4.
    /// </summary>
    void cloneStone() {
        deleGoldObj();
        float duation = 0.01f;
        for (int i = 0; i < 30; i++) {
            GameObject obj = FPanelHelper.CloneObj(parent, "stoneImagePrefab");
            obj.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            PlayGoldsAnim(obj, duation);
            duation += 0.05f;
        }
        FrameDelayCall.AddTime(() => {
            deleGoldObj();
            panel.SetActive(false);
        }, 1.6f);
    }
    /// <summary>
    /// 生成道具
    /// </summary>
    void cloneProp(string _pid)
    {
        deleGoldObj();
        float duation = 0.01f;
        for (int i = 0; i < 30; i++) 
        {
            GameObject obj = currentPropUI(_pid, parent);
            obj.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            PlayGoldsAnim(obj, duation);
            duation += 0.05f;
        }
        FrameDelayCall.AddTime(() => {
            deleGoldObj();
            panel.SetActive(false);
        }, 1.6f);
    }

    /// <summary>
    /// Drops the icon from y 60 to -60 in 0.5 s, then bounces it to -40 and -50 with two 10-unit
    /// steps right. It ends at -60 about 1.05 s after its start delay. Rotation is a random integer
    /// angle from -50 to 59 degrees.
    /// </summary>
    void PlayGoldsAnim(GameObject _obj,float _duation) {
        int ranum = Random.Range(0, 7);
        float posx = Pos_x[ranum];
        _obj.transform.localPosition = new Vector3(posx, 60, 0);
        float zRota = Random.Range(-50, 60);
        _obj.transform.localRotation = Quaternion.Euler(0, 0, zRota);
        FrameDelayCall.AddTime(()=> {
            // Destroyed Unity objects compare equal to null, so this stops the chain for icons
            // that deleGoldObj already removed.
            if (_obj == null) {
                return;
            }
            SC_Tween.DOLocalMoveY(_obj.transform,-60,0.5f).OnComplete(()=> {
                if (_obj == null) {
                    return;
                }
                float posx2 = _obj.transform.localPosition.x;
                SC_Tween.DOLocalMoveX(_obj.transform, posx2 + 10, 0.3f);
                SC_Tween.DOLocalMoveY(_obj.transform, -40, 0.3f).OnComplete(() => {
                    if (_obj == null) {
                        return;
                    }
                    SC_Tween.DOLocalMoveY(_obj.transform, -60, 0.1f).OnComplete(() => {
                        if (_obj == null) {
                            return;
                        }
                        float posx3 = _obj.transform.localPosition.x;
                        SC_Tween.DOLocalMoveX(_obj.transform, posx3 + 10, 0.1f);
                        SC_Tween.DOLocalMoveY(_obj.transform, -50, 0.05f).OnComplete(() => {
                            if (_obj == null) {
                                return;
                            }
                            SC_Tween.DOLocalMoveY(_obj.transform, -60, 0.1f);
                        });
                    });
                });
            });
        },_duation);
    }

    void deleGoldObj() {
        int childCount = parent.childCount;
        // Walks the children backwards because DestroyImmediate detaches each child at once, which
        // would shift the indices of a forward loop.
        for (int i = childCount - 1; i >= 0; i--) {
            GameObject obj = parent.GetChild(i).gameObject;
            Object.DestroyImmediate(obj);
            obj = null;
        }
    }

    void updateTimeShow() {
        if (lasttime == 0) {
            return;
        }
        // Above one hour the hours are not padded, so 3725 s shows "1:02:05". Otherwise all three
        // fields have two digits, so 125 s shows "00:02:05".
        if (lasttime > 60 * 60) {
            // hh:mm:ss
            crazyTaskTime.text = "" + (lasttime / (60 * 60)) + ":" + ((lasttime / 60) % 60).ToString("00") + ":" + (lasttime % 60).ToString("00");
        }
        else {
            //        hh:mm:ss
            crazyTaskTime.text = "" + ((lasttime / (60 * 60)).ToString("00") + ":" + (lasttime / 60).ToString("00") + ":" + (lasttime % 60).ToString("00"));
        }
    }

    private GameObject currentPropUI(string pid,Transform parent)
    {
        // The prefab path is built from pid, so pid must name an existing propImage_ resource
        // under PropUIPrefab.
        string path = "PropUIPrefab/propImage_" + pid;
        GameObject image = FPanelHelper.CloneObj(parent, path);
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 90);
        // Sets the icon to 90×90 and hides its "Text" child so only the picture falls.
        image.transform.FindChild("Text").gameObject.SetActive(false);
        return image;
    }
}
