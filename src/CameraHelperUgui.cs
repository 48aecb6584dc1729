/*
 * Adjusts the object this sits on to fit the screen's width-to-height ratio, once, when Start
 * runs. The serialized _currentType picks one of four adjustments: moving a camera along z,
 * scaling the object uniformly, copying the parent's sizeDelta, or shifting y and z along a line
 * fitted between two reference positions. Each ratio-based mode compares Screen.width /
 * Screen.height with the reference ratio 1.775.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * 自适应的脚本
 * 注：这个脚本会自动调整摄像机位置
 */
[SLua.CustomLuaClass]
public class CameraHelperUgui : MonoBehaviour
{
    /// <summary>
    /// Unity saves the chosen value as its integer, so these explicit numbers keep saved settings
    /// pointing at the same mode.
    /// </summary>
    public enum AdaptationType
    {
        Panel=0,
        Camera=1,
        PanelRect = 2,
        gameCamera=3,
    }
    public AdaptationType _currentType = AdaptationType.gameCamera;

	// Use this for initialization
	void Start () {
        // Runs only once, so a later resolution change is not picked up.
        if (_currentType == AdaptationType.Camera)
        {
            ResetCameraPosition();
        }
        else if (_currentType==AdaptationType.Panel)
        {
            ResetPanelScale();
        }
        else if (_currentType == AdaptationType.PanelRect)
        {
            ResetPanelRect();
        }
        else if (_currentType== AdaptationType.gameCamera)
        {
            ResetGameCamera();
        }
	}

    //horizontal or vertical adapt
    void ResetCameraPosition()
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        Vector3 pos = transform.localPosition;
        float screenScale = (float)screenWidth / (float)screenHeight;
        float defaultScreenScale = 1.775f;
        float defaultScreenScale2 = 4.0f / 3.0f;
        // A narrower screen pushes z further out: at 4:3, z is multiplied by 1.775 / 1.333, about
        // 1.33.
        pos.z = pos.z * defaultScreenScale / screenScale;
        transform.localPosition = pos;
    }

    void ResetPanelScale()
    {
        float defaultScreenScale = 1.775f;
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        float screenScale = (float)screenWidth / (float)screenHeight;
        // For example, 1920x1080 gives 1.778 / 1.775, about 1.002, and 1024x768 gives about 0.751.
        float sca = screenScale / defaultScreenScale  ;
        transform.localScale = new Vector3(sca,sca,sca);
    }

    void ResetPanelRect()
    {
        RectTransform recttrans = transform .GetComponent <RectTransform >();
        // Needs a parent with a RectTransform, otherwise reading sizeDelta throws.
        RectTransform parentRecttrans = transform.parent.GetComponent<RectTransform>();
        recttrans.sizeDelta = parentRecttrans.sizeDelta;
    }

    void ResetGameCamera()
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        Vector3 pos = transform.localPosition;
        float screenScale = (float)screenWidth / (float)screenHeight;
        float defaultScreenScale = 1.775f;
        float defaultScreenScale2 = 4.0f / 3.0f;
        Vector3 pos1 = new Vector3(40.0f, 946.0f, -1374.0f);
        Vector3 pos2 = new Vector3(40.0f, 1160.0f, -1841.0f);
        // These are slopes per unit of ratio: a = -214 / 0.4417, about -484.5, and b = 467 /
        // 0.4417, about 1057.4. At 4:3, y rises by 214 and z drops by 467, which moves an object
        // sitting at pos1 onto pos2, while x stays unchanged.
        float a =(pos1.y-pos2.y)/(defaultScreenScale-defaultScreenScale2);
        float b = (pos1.z - pos2.z) / (defaultScreenScale - defaultScreenScale2);
        pos.y -= a * (defaultScreenScale - screenScale);
        pos.z -= b * (defaultScreenScale - screenScale);

        transform.localPosition = pos;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
