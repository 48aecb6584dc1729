/*
 * One row of the recipient list: it shows a friend's name and avatar, and on click hands that
 * friend to the composer on target.
 */
using UnityEngine;

public class FPanelEmailRecieverDr : MonoBehaviour {
    public GameObject FriendProfile;
    public GameObject labelObj;
    private string _label;
    private string _userId;
    private string _username;
    private GameObject _target;
	public string userId{
		get{return _userId;}
		set{_userId=value;}
	}

    public string usename {
        get { return _username; }
        set { _username = value;
            FPBitmap fpBitmap = FriendProfile.GetComponent<FPBitmap>();
            fpBitmap.imageUrl = Configs.HttpServerAvatarUrl + _username; ;
        }
    }
    public string label {
        get { return _label; }
        set {
            _label = value;
            labelObj.GetComponent<UISysFontLabel>().Text = _label;
        }
    }
    public GameObject target {
        get { return _target; }
        set {
           _target = value;
        }
    }

    /// <summary>
    /// label, fromId and userName are pushed to FPWriteEmailDriver, and setting fromId clears any
    /// reply mail. After that the object three parents up is destroyed. Nothing happens without a
    /// target.
    /// </summary>
    public void OnClick() {
        if (_target != null) {
            FPWriteEmailDriver driver = _target.GetComponent<FPWriteEmailDriver>();
            driver.nickName = this.label;
			driver.fromId=_userId;
            driver.userName=_username;
            Destroy(transform.parent.parent.parent.gameObject);
        }
    }
}
