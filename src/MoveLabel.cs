/*
 * Moves this label at Start so it fits either Chinese or other-language text, based on the Labels
 * value it carries.
 */
using UnityEngine;

public class MoveLabel : MonoBehaviour
{
    public enum Labels
    {
        label1,
        label2,
        none,
    }

    public Labels label;

    // Use this for initialization
    void Start()
    {
        moveLabel();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Chinese means zh_CN or zh_TW in LangPack.defaultLang; label1 goes to (20, 0), or (36, -6)
    /// otherwise, and label2 to (20, -25), or (20, -28) otherwise, with z -1 in each case.
    /// </summary>
    public void moveLabel()
    {
        // The none value matches no case, so the label keeps the position set in the scene.
        switch (label)
        {
            case Labels.label1:
                if (LangPack.defaultLang == "zh_CN" || LangPack.defaultLang == "zh_TW")
                {
                    this.gameObject.transform.localPosition = new Vector3(20, 00, -1);
                }
                else
                {
                    this.gameObject.transform.localPosition = new Vector3(36, -6, -1);
                }
                break;
            case Labels.label2:
                if (LangPack.defaultLang == "zh_CN" || LangPack.defaultLang == "zh_TW")
                {
                    this.gameObject.transform.localPosition = new Vector3(20, -25, -1);
                }
                else
                {
                    this.gameObject.transform.localPosition = new Vector3(20, -28, -1);
                }
                break;
        }
    }
}
