/*
 * Plays a short diamond reward effect and then removes itself. Start scales the icon from 0 to 1
 * over 0.3 seconds with DOTween, then shows the background and spins it for 2 seconds through
 * UGUI_TweenFunc. At the end of the spin it destroys the object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Diamond_DropPrefab : MonoBehaviour {
    public Image bg;
    public Image iconbg;
    public Text stoneTxt;
    GameObject target;
    void Awake() {
        target = gameObject;
    }
    // Use this for initialization
    void Start() {
        PlayDiamond_DropAnimation();
    }

    public void PlayDiamond_DropAnimation() {

        bg.enabled = false;
        iconbg.transform.localScale = Vector3.zero;
        // target is nulled once the object is destroyed, so every callback checks it before
        // touching anything.
        if (target == null) return;
        iconbg.transform.DOScale(Vector3.one, 0.3f).OnComplete(() => {
            if (target == null) return;
            bg.enabled = true;

            UGUI_TweenFunc.Begin(bg.gameObject, 2f, (factor, isFinished) => {
                if (target == null) return;
                // The angle follows the tween factor, e.g. factor 0.5 gives -125 degrees around z.
                bg.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -250 * factor));
                if (isFinished) {
                    if (target == null) return;
                    Destroy(target);
                    target = null;
                }
            });
        });
    }
}
