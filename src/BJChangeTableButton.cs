/*
 * When clicked, closes the menu panel and sends a change-table request through the handler on the
 * "Socket" object, then clears the local betting state.
 */
using UnityEngine;
public class BJChangeTableButton : MonoBehaviour
{
    void Start()
    {
        UUIEventListener.Get(gameObject).onClick += (GameObject go) =>
        {
            OnClick();
        };
        FPanelHelper.ButtEnlargeAnim(gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.07f);
    }
    void OnClick()
    {
        BJGameMenuContral.intance.MovePanel(null);
        GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().sendChangeTable();
        // The request has already gone out, so the state reset is simply skipped when no self
        // manager exists.
        if (BJGameSelfManager.instance != null)
        {
            BJGameSelfManager.instance.record = 0;
            BJGameSelfManager.instance.selfBetTotal = 0;
            BJGameSelfManager.instance.Self_WaitBet = false;
            BJPlayerManager.instance.playerLeave = false;
            BJGameSelfManager.instance.leveling.SetActive(false);
        }
    }
}
