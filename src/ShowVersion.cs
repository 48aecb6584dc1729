using UnityEngine;

public class ShowVersion : MonoBehaviour 
{
	// Use this for initialization
    void Awake()
    {
        // Set in Awake, before any Start runs; this object needs a UILabel.
        gameObject.GetComponent<UILabel>().Text = "BlackJack Revelotion "+Configs.version;
    }
}
