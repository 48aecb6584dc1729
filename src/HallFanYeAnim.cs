/*
 * Plays a one-shot flip. Setting isStart makes the next Update show bg and rotate the object 180
 * degrees on Y over half a second, then hide bg and snap the rotation back to zero.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;





public class HallFanYeAnim : MonoBehaviour {

    private GameObject target;

    public Image bg;
    public bool isStart;

    void Awake()
    {
        target = this.gameObject;
    }
    // Use this for initialization
    void Start () {

    }

    void Update()
    {
        if (isStart) {
            RunAnim();
        }
    }

    void RunAnim()
    {
        // The flag is cleared first, so each request starts only one tween.
        isStart = false;

        bg.enabled = true;

        target.transform.DOLocalRotate(new Vector3(0, 180, 0), 0.5f, RotateMode.Fast).OnComplete(() =>
        {

            if (target == null){
                return;
            }

            bg.enabled = false;

            target.transform.localRotation = Quaternion.Euler(Vector3.zero);
 
        });
    }


}
