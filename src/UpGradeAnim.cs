/*
 * A level-up popup. PlayAnim shows the level and gold and pops upImage from scale 0 to (1, 1.3, 1)
 * over 0.3, then back to 1 over 0.2. After that it spawns 20 coin prefabs that each fly to a
 * random point and then fall. Meanwhile Update creates starInitCount twinkling stars near upImage
 * whenever the interval timer fills. Clicking the popup destroys it, and pending callbacks check
 * target to stop.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class UpGradeAnim : MonoBehaviour {
    public Transform parent; 
    public Image jumpingStar;
    public Image upImage;
    public Text levelValue;
    public Text goldvalue;
    /// <summary>
    /// Each Shine clones jumpingStar and fades and scales it in over SHINE_LAST. It then fades it
    /// out and scales it down, and the end of the fade-out destroys the clone.
    /// </summary>
    class Star
    {
        const float SHINE_LAST = 0.5f;
        UpGradeAnim parent;
        public Star(UpGradeAnim parent)
        {
            this.parent = parent;
        }

        public void Shine()
        {
            var star = parent.upImage;
            var pos = star.transform.localPosition;
            float starH = star.transform.localScale.y;
            // The distance comes mostly from the constants. A localScale.y of 1 gives center 0.4
            // and radius 0.42, so dist falls between -159.6 and 250.42. A negative dist places the
            // star on the opposite side of the angle.
            float center = starH / 2f * 0.8f;
            float radius = center * 1.05f;
            float angle = UnityEngine.Random.Range(0, Mathf.PI * 2);
            float dist = UnityEngine.Random.Range(center - 160, radius + 250);
            float x = dist * Mathf.Sin(angle);
            float y = dist * Mathf.Cos(angle);
            // The template's alpha is set to 0 before cloning so each clone starts invisible. This
            // also leaves the template itself transparent.
            parent.jumpingStar.color = new Color(1, 1, 1, 0);
            var starGO = Instantiate(parent.jumpingStar.gameObject) as GameObject;
            starGO.transform.SetParent(parent.transform);
            starGO.transform.localPosition = new Vector3(pos.x + x, pos.y + y+160, 0);
            starGO.transform.localScale = new Vector3(0, 0, 0);
            starGO.SetActive(true);
            var alphaTween = UGUI_TweenAlpha.Begin(starGO, SHINE_LAST, 1);
            alphaTween.method = UGUI_UITweener.Method.EaseInOut;
            alphaTween.onFinished = delegate (UGUI_UITweener tw)
            {
                starGO.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
                // Only this second alpha tween destroys the star. The second scale tween just
                // shrinks it while the fade runs.
                alphaTween = UGUI_TweenAlpha.Begin(tw.gameObject, SHINE_LAST, 0);
                alphaTween.method = UGUI_UITweener.Method.EaseInOut;
                alphaTween.onFinished = delegate(UGUI_UITweener uit) {
                    Destroy(uit.gameObject);
                };
            };

            var scaleTween = UGUI_TweenScale.Begin(starGO, SHINE_LAST, parent.jumpingStar.transform.localScale);
            scaleTween.method = UGUI_UITweener.Method.EaseInOut;
            scaleTween.onFinished = delegate(UGUI_UITweener tw) {
                starGO.transform.localScale = parent.jumpingStar.transform.localScale;
                scaleTween = UGUI_TweenScale.Begin(starGO, SHINE_LAST * 0.9f, Vector3.zero);
                scaleTween.method = UGUI_UITweener.Method.EaseInOut;
            };
        }
    }
    private GameObject target;

    /// <summary>
    /// Starts at 1, above the default interval of 0.3, so the first Update already creates stars.
    /// </summary>
    private float _lastShine = 1;
    public float STAR_CREATE_INTERVAL = 0.3f;
    public int starInitCount = 2;
    
    void Awake(){
		target = this.gameObject;
    }

	// Use this for initialization
	void Start () {
        UUIEventListener.Get(target).onClick += Close;
    }
	void Close(GameObject obj)
	{
		Debug.LogError ("name---------" + target.name);
		GameObject.Destroy (target);
	}
    void Update()
    {
        // The frame that fires resets the timer without adding that frame's deltaTime, so each
        // period runs slightly longer than STAR_CREATE_INTERVAL.
        if (_lastShine >= STAR_CREATE_INTERVAL)
        {
            _lastShine = 0;
            for (int i = 0; i < starInitCount; i++)
            {
                GenStar();
            }
        }
        else
        {
            _lastShine += Time.deltaTime;
        }
    }
    void GenStar()
    {
        new Star(this).Shine();
    }
    public void PlayAnim(long gold, int level)
    {

		SoundsManager.RewardUpgradeSound ();

        levelValue.text = Convert.ToString(level);
        goldvalue.text = Convert.ToString(gold);
        // upImage starts at zero scale so the tween below grows it from nothing.
        upImage.transform.localScale = Vector3.zero;
        //变大
        upImage.transform.DOScale(new Vector3(1, 1.3f, 1), 0.3f).OnComplete(delegate ()
        {
            // After Close destroys the object, Unity's overloaded null check on target is true, so
            // the rest of the sequence stops.
            if (target == null)
            {
                return;
            }
            //变小
            int duation = 0;
            upImage.transform.DOScale(Vector3.one, 0.2f).OnComplete(delegate ()
           {
               // The delay index duation goes up by one per coin, from 0 to 19, so the coins start
               // staggered.
               for (int i = 0; i < 20; i++)
               {
                   float x = UnityEngine.Random.Range(-500, 500);
                   float y = UnityEngine.Random.Range(150, 350);
                   // Loaded from Resources each time, so the "GamePrefab/levelUpGoldAnim" prefab
                   // must exist and have an ImageAnimationUGUI component.
                   GameObject coin = Instantiate(Resources.Load("GamePrefab/levelUpGoldAnim")) as GameObject;
                   coin.GetComponent<ImageAnimationUGUI>().m_sep = UnityEngine.Random.Range(0.02f, 0.06f);
                   // Coins go under the parent field that was set in the Inspector, not under this
                   // object's own transform parent.
                   coin.transform.parent = parent;
                   coin.transform.localScale = Vector3.zero;
                   coin.transform.localPosition = Vector3.zero;
                   goldAnim(coin, new Vector3(x, y, 0), duation);
                   duation++;
               }
           });
        });
    }
    void goldAnim(GameObject obj, Vector3 endPos, int duation)
    {
        FrameDelayCall.Add(delegate ()
        {
            // 变大
            obj.transform.localScale = Vector3.one;
            //移动到目标位置
            obj.transform.DOLocalMove(endPos, 0.1f).OnComplete(delegate ()
           {
               float speed = 50;
               float y = 0;
               var pos = obj.transform.localPosition;
               // Each callback adds 50 times factor to y, so the drop keeps growing. The coin is
               // destroyed when the tween finishes or as soon as the popup is gone.
               UGUI_TweenFunc.Begin(obj, 3, delegate (float factor, bool isFinished)
               {
                   if (target == null)
                   {
                       GameObject.Destroy(obj);
                       return;
                   }
                   //缓动方式 从快到满
                   y += speed * factor;
                   // The two-argument Vector3 sets z to 0, and x stays where the fly-out ended.
                   obj.transform.localPosition = new Vector3(pos.x, pos.y - y);
                   if (isFinished && obj != null)
                   {
                       Destroy(obj);
                   }
               });
           });
        }, duation);
    }
}
