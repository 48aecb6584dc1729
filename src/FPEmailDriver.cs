/*
 * Holds content-item and list-view object references; its Start, Update and OnClick callbacks do
 * nothing.
 */
using UnityEngine;

public class FPEmailDriver : MonoBehaviour
{
    public GameObject FPanelContentItem;
    public GameObject FPanelListView;

    void Start()
    {

    }

    void Update()
    {
        
    }

    void OnClick()
    {
       
    }
}
