using UnityEngine;

/// <summary>
/// A panel that slides in (show) and out (hide): its children are shown or hidden. At the table it holds the play
/// buttons (hit, stand, double, split), which setButtons shows as the server allows them and which send the play.
/// </summary>
public class BJGameOptionsController : MonoBehaviour
{
	public GameObject hitButt, standButt, doubleButt, splitButt;
	public bool isShow;

	void Start()
	{
		listen(hitButt, () => BJGameSelfManager.instance.hit());
		listen(standButt, () => BJGameSelfManager.instance.stand());
		listen(doubleButt, () => BJGameSelfManager.instance.doubleBet());
		listen(splitButt, () => BJGameSelfManager.instance.split());
	}

	void listen(GameObject butt, System.Action play)
	{
		if (butt != null) UUIEventListener.Get(butt).onClick += go => { hide(); play(); };
	}

	public void show() { setShown(true); }
	public void hide() { setShown(false); }

	void setShown(bool shown)
	{
		isShow = shown;
		foreach (Transform child in transform) child.gameObject.SetActive(shown);
	}

	public void setButtons(bool hit, bool stand, bool dbl, bool split)
	{
		show();
		hitButt.SetActive(hit); standButt.SetActive(stand); doubleButt.SetActive(dbl); splitButt.SetActive(split);
	}
}
