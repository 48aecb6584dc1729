/*
 * Destroys this object's grandparent as soon as a press begins.
 */
using UnityEngine;
public class FPCHNameClose : MonoBehaviour
{
    void OnPress(bool press)
    {
        if (press)
        {
            DestroyImmediate(transform.parent.parent.gameObject);
        }
        
    }


}
