/*
 * On Start, logs the name of every descendant under rouleTrans, depth-first. TestSIzeDelta logs a
 * RectTransform's sizeDelta beside its rect size, and RouletClick plays a tap sound and calls
 * OpenRouletGame through the Lua starter on the GameManager object.
 */
using UnityEngine;

public class testUGUI : MonoBehaviour
{

    public Transform _tran;


    public Transform rouleTrans;
    // Use this for initialization



    void Start()
    {
        TestModeChild();

    }



    public void TestSIzeDelta()
    {
        RectTransform rt = _tran.GetComponent<RectTransform>();
        Vector2 vt2 = rt.sizeDelta;

        Debug.LogError("___Vt2:" + vt2);

        // sizeDelta equals rect.size only when the anchors coincide; with spread anchors it is the
        // difference from the anchor box, so the two logs differ.
        Vector2 rectVt2 = rt.rect.size;
        Debug.LogError("____RectVt2:" + rectVt2);
    }

    public void TestModeChild()
    {

        DebugModeChildName(rouleTrans);
    }

    // 遍历打印子节点名称  
    private void DebugModeChildName(Transform trans)
    {

        if (trans != null)
        {
            // Each child is logged before its own children, giving a pre-order listing; a null
            // root logs nothing.
            for (int i = 0; i < trans.childCount; i++)
            {
                Transform item = trans.GetChild(i);
                Debug.LogError(item.name);
                if (item.childCount > 0)
                {
                    // 递归遍历  
                    DebugModeChildName(item);
                }
            }
        }
    }


    public void RouletClick(GameObject obj)
    {

        SoundsManager.Tap();
        // Looked up by name on every click; if the object or its SC_LuaGameStarter is missing,
        // only the tap sound plays.
        GameObject gameMgrObj = GameObject.Find("GameManager");
        if (gameMgrObj != null)
        {
            SC_LuaGameStarter luaStater = gameMgrObj.GetComponent<SC_LuaGameStarter>();
            if (luaStater != null)
            {

                luaStater.CallMethod("OpenRouletGame");
                Debug.LogError("进了轮盘的房间");
            }
        }

    }



    // Update is called once per frame
    void Update()
    {
    }
}
