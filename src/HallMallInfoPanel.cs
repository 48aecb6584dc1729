/*
 * Shows a detail popup for one mall prop row. SetCurrInfo copies the purpose text, prop image and
 * buy button state from a HallProplistInfo row. The panel's button forwards to the row's
 * buyProplistener and then closes the panel, and clicking boximage closes it too.
 */
using UnityEngine;
using UnityEngine.UI;
using Cyrador;

public class HallMallInfoPanel : MonoBehaviour
{
    public Text stone;
    public Text myPropTxt;
    public GameObject butt;
    public Text puspose;
    public Transform PropUI;
    public GameObject boximage;
    /// <summary>
    /// Set in Awake so that after the panel is destroyed, Unity's null comparison makes SetCurrInfo
    /// return early.
    /// </summary>
    private GameObject target;
    void Awake()
    {
        target = gameObject;
    }

    void Start()
    {
        UUIEventListener.Get(boximage).onClick += closeClick;
    }

    private void closeClick(GameObject obj)
    {
        DestroyImmediate(target);
    }

    public void SetCurrInfo(HallProplistInfo _listInfo)
    {
        if (target == null)
            return;
        if (_listInfo != null)
        {
            puspose.text = _listInfo.fpPropInfo.Purpose;
            currentPropUI(_listInfo.fpPropInfo.Pid);
            Text _luckyTxt = _listInfo.buybutt.transform.FindChild("Text").GetComponent<Text>();
            butt.SetActive(_listInfo.buybutt.activeSelf);
            // Passes this panel's button to the row's handler, not the row's own button, then
            // destroys the popup.
            UUIEventListener.Get(butt).onClick += delegate(GameObject go) { _listInfo.buyProplistener(butt); DestroyImmediate(gameObject); };
            if (_listInfo.buybutt.activeSelf)
            {
                // For owned props the button becomes a receive or activate button. Usestate "0"
                // leaves it white and clickable; any other value greys it out and disables its
                // listener. Pid "31" shows the activation label instead.
                if (_listInfo._propType == HallProplistInfo.propType.MyProp)
                {
                    butt.transform.FindChild("stoneImage").gameObject.SetActive(false);
                    myPropTxt.text = _luckyTxt.text;
                    butt.GetComponent<Image>().color = _listInfo.fpPropInfo.Usestate == "0" ? Color.white : Color.grey;
                    butt.GetComponent<UUIEventListener>().enabled = _listInfo.fpPropInfo.Usestate == "0";
                    myPropTxt.color = _listInfo.fpPropInfo.Usestate == "0" ? Color.white : Color.grey;
                    if (_listInfo.fpPropInfo.Pid == "31")
                        myPropTxt.text = Localization.instance.Get("activation");
                    else
                        myPropTxt.text = (_listInfo.fpPropInfo.Usestate == "0") ? Localization.instance.Get("diamond_receive_btn") : Localization.instance.Get("diamond_receive_success_button_name");
                }
                else
                    stone.text = _listInfo.stone.text;
            }
            else
                butt.SetActive(false);
        }
    }

    /// <summary>
    /// The image prefab path is built from pid; for example, "12" loads
    /// "PropUIPrefab/propImage_12", which is then sized to its sprite.
    /// </summary>
    private GameObject currentPropUI(string pid)
    {
        string _imagestr = "PropUIPrefab/propImage_" + pid;
        GameObject _image = CloneObj(PropUI, _imagestr);
        _image.GetComponent<Image>().SetNativeSize();
        return _image;
    }

    private GameObject CloneObj(Transform parent, string name)
    {
        GameObject _item = Instantiate(Resources.Load(name)) as GameObject;
        _item.transform.SetParent(parent);
        _item.transform.localScale = Vector3.one;
        _item.transform.localPosition = Vector3.zero;
        return _item;

    }
}
