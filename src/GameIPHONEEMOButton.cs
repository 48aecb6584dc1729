/*
 * Emoji button that reports its index to the parent's GameEmoManager when released.
 */
using UnityEngine;

public class GameIPHONEEMOButton : MonoBehaviour
{
    public Clicked clicked;
    public int index = -1;

    public GameIPHONEEMOButton()
    {
    }

    private void Start()
    {
        
        // Requires the parent object to carry a GameEmoManager.
        this.clicked = new Clicked(gameObject.transform.parent.gameObject.GetComponent<GameEmoManager>().emoClicked);
    }

    private void OnPress(bool pressed)
    {
        // Fires on release only.
        if (pressed)
        {
            return;
        }
        this.clicked.Invoke(index);
    }

    public delegate void Clicked(int index);
}
