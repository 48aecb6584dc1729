using UnityEngine;

/// <summary>The table's menu (change table, settings...): MovePanel opens it or puts it away.</summary>
public class BJGameMenuContral : MonoBehaviour
{
	public static BJGameMenuContral intance;
	public GameObject panel;

	void Awake() { intance = this; }

	public void MovePanel(GameObject go)
	{
		panel.SetActive(!panel.activeSelf);
	}
}
