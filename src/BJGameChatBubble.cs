using Cyrador.Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A chat line shown over a seat (GamePrefab/ChatBubblePrefab) for the player who said it.</summary>
public class BJGameChatBubble : MonoBehaviour
{
	public Text msgTxt;
	public Player player;
}
