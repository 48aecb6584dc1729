/*
 * Exposes one UILabel field, palceslabel, for a ranking entry.
 */
using UnityEngine;
public class HallBastTopName : MonoBehaviour {
    public UILabel palceslabel;
}
