/*
 * Setting emailRecItemTarget stores the object and also hands it to the FPRecieverListDriver on
 * EmailRecItem as its target.
 */
using UnityEngine;

public class EmailRecItemDriver : MonoBehaviour {
	public GameObject EmailRecItem;
	public GameObject _emailRecItemTarget;
	public GameObject emailRecItemTarget {
		get {
			return _emailRecItemTarget;
		}
		set{
			this._emailRecItemTarget = value;
			EmailRecItem.GetComponent<FPRecieverListDriver>().target = _emailRecItemTarget;
		}
	}
}
