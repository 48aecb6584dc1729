/*
 * On click, swaps any earlier help copy for a fresh HelpPrefab under pan, placed at z -300 with
 * unit scale.
 */
using UnityEngine;
using UnityEngine.Networking;
using Gif2Textures;
using UnityEngine.UI;
using ArabicSupport;

public class HelpButton : MonoBehaviour
{
	public GameObject pan;
	GameObject help;
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnClick()
	{
		if (help !=null)
		{
			Destroy(help);
		}
		help = Instantiate(Resources.Load("HelpPrefab")) as GameObject;
		help.transform.parent = pan.transform;
		help.transform.localPosition = new Vector3(0, 0, -300);
		help.transform.localScale = new Vector3(1, 1, 1);
		// Removing HelpFrist stops it destroying this copy when the first flag is 1.
		Destroy(help.GetComponent<HelpFrist>());
	}
}
