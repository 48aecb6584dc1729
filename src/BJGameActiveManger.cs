using UnityEngine;

/// <summary>The activities panel opened at the table (turn-plate time, special rooms); closeClick puts it away.</summary>
public class BJGameActiveManger : MonoBehaviour
{
	public static BJGameActiveManger instance;

	void Awake() { instance = this; }

	public void closeClick(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
