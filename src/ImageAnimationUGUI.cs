using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Frame animation: shows its sprites on the object's Image in turn, one every m_sep seconds, looping; with
/// totalTime above 0 it stops after that many seconds.
/// </summary>
public class ImageAnimationUGUI : MonoBehaviour
{
	public Sprite[] sprites;
	public float m_sep = 0.05f;
	public float totalTime;
	float frameTime, playTime;
	int index;

	void Update()
	{
		if (sprites == null || sprites.Length == 0) return;
		playTime += Time.deltaTime;
		if (totalTime > 0f && playTime >= totalTime) { enabled = false; return; }
		frameTime += Time.deltaTime;
		if (frameTime < m_sep) return;
		frameTime -= m_sep;
		index = (index + 1) % sprites.Length;
		GetComponent<Image>().sprite = sprites[index];
	}
}
