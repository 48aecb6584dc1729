/*
 * When clicked, places the same total as the last bet again, but only if a previous total exists
 * and current chips cover it; otherwise it shows a localized message instead.
 */
using UnityEngine;
/// <summary>
/// 重复投注（上一把的金额）
/// </summary>
public class BJBetAgainButton : MonoBehaviour
{
    void  Start()
    {
        FPanelHelper.ButtEnlargeAnim(gameObject, new Vector3(0.93f, 0.93f, 0.93f), 0.07f);
        UUIEventListener.Get(gameObject).onClick += (GameObject go) =>
        {
            OnClick();
        };
    }
    void OnClick()
	{
        if (BJGameSelfManager.lastBetTotal != 0)
        {
            // A stored total larger than the chips is refused, so last bet 500 with 300 chips
            // shows the shortage message.
            if (BJGameSelfManager.lastBetTotal > BJPlayerManager.selfPlayer.chip)
            {
                GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("moneyless", string.Empty));
                return;
            }
            BJGameSelfManager.instance.betButtonClicked(BJGameSelfManager.lastBetTotal);
        }
        else
        {
            GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("dontBetLast", string.Empty));
        }
	}
}
