/*
 * Empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class FPanelsss : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
