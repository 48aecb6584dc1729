/*
 * Opens the emoji panel and has its manager show the buy button.
 */
using UnityEngine;

public class GameIPHONEEMOShowButton : MonoBehaviour
{
    public GameObject EMOPanel;

    public GameIPHONEEMOShowButton()
    {
    }

    private void OnClick()
    {
        this.EMOPanel.SetActive(true);
        this.EMOPanel.GetComponent<GameEmoManager>().showBuyButton();
    }
}
