/*
 * Category tab button that highlights itself and reports its index through clicked, which must be
 * assigned from outside.
 */
using UnityEngine;

public class GameIPHONEEMOTypeButton : MonoBehaviour
{
    public Clicked clicked;
    public int index = -1;

    public GameObject selectSprite;

    public GameIPHONEEMOTypeButton()
    {
    }

    private void Start()
    {
    }

    private void OnClick()
    {
        this.selectSprite.SetActive(true);
        this.clicked.Invoke(this.index);
    }

    public void hideSelectSprte()
    {
        this.selectSprite.SetActive(false);
    }

    public void showSelectSprite()
    {
        this.selectSprite.SetActive(true);
    }

    public delegate void Clicked(int index);
}
