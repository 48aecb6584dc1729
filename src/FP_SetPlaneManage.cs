/*
 * Swaps a panel to its feedback view by hiding the content and background objects; Start and
 * Update do nothing.
 */
using UnityEngine;

public class FP_SetPlaneManage : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void SetFeedBack()
	{
		this.contentpanel.SetActive(false);
		this.contentbg.SetActive(false);
		this.feedback.SetActive(true);
	}

	public GameObject contentbg;

	public GameObject contentpanel;

	public GameObject feedback;
}
