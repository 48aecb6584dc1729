/*
 * Plays a frame-by-frame sprite animation on an NGUI UISprite and pushes its parent with a
 * Rigidbody force. Begin counts the atlas sprites whose names start with a prefix, picks a random
 * step and applies the force. It also schedules the parent's destruction after 4 seconds. Each
 * frame, Update adds 1 to totaltime. When totaltime reaches currettime + steptime, it shows the
 * sprite named prefix plus the frame number. In once mode it stops after the last frame, and in
 * loop mode it starts over.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour {
    public UISprite goldAnimSprite;
    public string mSpriteName = string.Empty;
    public enum animStyle{
        none,
        once,
        loop
    }
    /// <summary>
    /// Measured in Update calls, since totaltime grows by 1 per frame rather than by elapsed time.
    /// </summary>
    public float steptime = 0;
    public float totaltime = 0;
    public float currettime = 0;
    /// <summary>
    /// Incremented before use, so the first frame shown is prefix1. For example, with steptime 3
    /// and TspriteNum 4, frames 3, 6, 9 and 12 show prefix1 to prefix4 and then reset.
    /// </summary>
    int spriteNum = 0;
    /// <summary>
    /// Begin adds to the current value without setting it to zero first.
    /// </summary>
    public int TspriteNum = 0;
    public animStyle mAnimStyle = animStyle.none;
    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if (mAnimStyle != animStyle.none)
        {
            totaltime++;
        }
        if (mAnimStyle == animStyle.once)
        {
            if (totaltime >= steptime + currettime)
            {
                currettime += steptime;
                spriteNum++;
                goldAnimSprite.spriteName = mSpriteName + spriteNum;
                goldAnimSprite.MakePixelPerfect();
                if (spriteNum >= TspriteNum)
                {
                    totaltime = 0;
                    spriteNum = 0;
                    currettime = 0;
                    mAnimStyle = animStyle.none;
                }
            }
        }
        else if (mAnimStyle == animStyle.loop)
        {
            if (totaltime >= steptime + currettime)
            {
                currettime += steptime;
                spriteNum++;
                goldAnimSprite.spriteName = mSpriteName + spriteNum;
                goldAnimSprite.MakePixelPerfect();
                if (spriteNum >= TspriteNum)
                {
                    totaltime = 0;
                    spriteNum = 0;
                    currettime = 0;
                }
            }
        }
    }
    /// <param name="_mAnimStyle">动画样式</param>
    /// <param name="_steptime">帧数</param>
    /// <param name="_spriteName">精灵名字</param>
    /// <param name="mUIAtlas">图集</param>
    public void Begin(animStyle _mAnimStyle, float _steptime, string _spriteName, UIAtlas mUIAtlas, float posX, float posY)
    {
        if (goldAnimSprite == null)
        {
            return;
        }
        this.mSpriteName = _spriteName;
        goldAnimSprite.atlas = mUIAtlas;
        for (int i = 0; i < mUIAtlas.spriteList.Count; i++)
        {
            UIAtlas.Sprite s = mUIAtlas.spriteList[i];
            // This is a prefix match, so for a prefix "gold" any sprite whose name starts with
            // "gold" is counted.
            if (s.name.StartsWith(_spriteName))
            {
                TspriteNum++;
            }
        }
        mAnimStyle = _mAnimStyle;
        // Integer Random.Range excludes its upper bound, so steptime is 2, 3 or 4 frames.
        steptime = Random.Range(2, 5);
        FlyGoldAnim(posX, posY);
    }
    private void FlyGoldAnim(float posX, float posY)
    {
        // The parent object must carry a Rigidbody, which receives the (posX, posY, 0) force once.
        Rigidbody rgb = this.transform.parent.GetComponent<Rigidbody>();
        rgb.AddForce(new Vector3(posX, posY, 0));
        // Destroy with a delay removes the parent and this sprite 4 seconds later, whatever the
        // animation mode.
        GameObject.Destroy(this.transform.parent.gameObject, 4.0f);
    }
}
