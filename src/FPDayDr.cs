/*
 * Drives one day cell of the daily sign-in panel: setting dayType decides whether the received
 * stamp shows and whether the cell is highlighted, and the again state also plays the stamp's
 * drop-in animation. Awake makes the stamp image and Award visible, and after that the dayType
 * setter is what changes the cell's look, so the serialized references must be wired before it is
 * assigned.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Cyrador.Game;

public class FPDayDr : MonoBehaviour {
    public GameObject Award;
	public GameObject showPrizeInfo;
    public Image selectIamge;
    public Text goldtext;

    public GameObject light;
    public Image received;
    public Text daytxt;
    public Text stoneValue;
    private int _dayNum;
	
    public int dayNum { set { _dayNum = value; } }
    private DayType _dayType = DayType.none;

    /// <summary>
    /// had and again show the received stamp, now and none hide it, and only now enables the
    /// selection image.
    /// </summary>
    public DayType dayType {
        get { return _dayType; }
        set {
            _dayType = value;
            switch (_dayType) {
                case DayType.had://已领取
                    changeState(false);
                    selectIamge.enabled = false;
				break;
                case DayType.now:
                selectIamge.enabled = true;
                 changeState(true);
                    break;
                 case DayType.none:
                    changeState(true);
                    selectIamge.enabled = false;
                    break;
                 case DayType.again:
                    selectIamge.enabled = false;
                    changeState(false);
                playReceiveAnim(true);
                break;
                 default:

                break;
                    
            }
        }
    }
    private void Awake() {
        received.enabled = true;
        Award.SetActive(true);
    }

    /// <summary>
    /// show true hides the received stamp and false shows it; the gold text, light and prize info
    /// are enabled in both cases.
    /// </summary>
    private void changeState(bool show) {
        received.gameObject.SetActive(!show);
        goldtext.enabled = true;
        light.SetActive(true);
		showPrizeInfo.SetActive(true);
       
    }

    /// <summary>
    /// The stamp starts hidden at half scale, 150 units below its place. It rises back and grows to
    /// 1.2 over 0.2 s, then through a delayed call shrinks to 1 in 0.05 s and becomes visible
    /// again.
    /// </summary>
    private void playReceiveAnim(bool isshow) {
        if (isshow) {
            received.GetComponent<Image>().enabled = false;
            received.transform.localScale = new Vector3(0.5f, 0.5f, 0f);
            Vector3 pos = received.transform.localPosition;
            received.transform.localPosition = pos + new Vector3(0, -150, 0);
            SC_Tween.DOLocalMoveY(received.transform, pos.y, 0.2f,false);
            SC_Tween.DOScale(received.transform, new Vector2(1.2f, 1.2f), 0.2f).OnComplete(() => {
                FrameDelayCall.Add(new FrameDelayCall.DelayCall(() => {
                    SC_Tween.DOScale(received.transform, new Vector2(1f, 1f), 0.05f).OnComplete(() => {
                        received.GetComponent<Image>().enabled = true;
                    });
                }), 10);
            });
        }
    }

    public enum DayType {
        had = 0,
        now = 1,
        none = 2,
        again = 3,
    }
}
