/*
 * Destroys its object at start when PlayerPrefs first is 1; a missing key reads as 0 and keeps it.
 */
using UnityEngine;
using UnityEngine.Networking;
using Gif2Textures;
using UnityEngine.UI;
using ArabicSupport;

public class HelpFrist : MonoBehaviour
{
	void Start()
	{
		int f = PlayerPrefs.GetInt("first");
		if(f == 1)
		{
			Destroy(gameObject);
		}
	}

	void Awake()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}
