using UnityEngine;

public class SetBotton : MonoBehaviour
{
    /// <summary>
    /// Static, so every SetBotton instance shares this one flag.
    /// </summary>
    public static bool IsShow;
	// Use this for initialization
	void Start () 
    {
    }

    // Update is called once per frame
    void Update () 
    {
	    
	}

    private void ShowSet()
    {
        IsShow = true;
    }

    public void HideSet()
    {
        IsShow = false;
    }
}
