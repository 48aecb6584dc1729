/*
 * Prints a fixed debug message to the console whenever this object receives a click message.
 */
using UnityEngine;

public class GameChatTextLineName : MonoBehaviour {

	private void OnClick()
	{
		print("selecteeee");
	}
}
