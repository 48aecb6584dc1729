// The table heads' avatar loader (from TableShowController; a near copy of FPBitmap): setting imageUrl downloads the
// picture into a UITexture beside this object (ut), scaled by MyScale once set; with isReplace a new picture replaces
// the one shown, else each download adds a texture. username: whose picture it is.
using UnityEngine;

public class BitmapUtils : MonoBehaviour, BGIRequestResult
{
	public bool isReplace = false;
	public string username;
	public UITexture ut;
	private string _imageUrl;
	private Vector3 _MyScale;
	private bool isManualScale = false;
	private int urlId = -1;

	public Vector3 MyScale {
		get { return _MyScale; }
		set { _MyScale = value; isManualScale = true; }
	}

	public string imageUrl {
		get { return _imageUrl; }
		set {
			_imageUrl = value;
			if (urlId != -1) BGHttpRequest.cancelRequest (urlId);
			urlId = BGHttpRequest.newRequest (this, BGHttpRequest.RequestType.IMAGE, _imageUrl, 1, 20, false, false);
		}
	}

	void BGIRequestResult.requestSuccessed (string responeStr, int requestTag) { }
	void BGIRequestResult.requestFail (int requestTag) { urlId = -1; }
	void BGIRequestResult.requestSuccessedTexture (Texture texure, int requestTag)
	{
		urlId = -1;
		if (ut == null || !isReplace) {
			ut = NGUITools.AddWidget<UITexture> (gameObject);
			ut.transform.parent = transform.parent;
			ut.transform.localPosition = transform.localPosition + new Vector3 (0, 0, -1);
			ut.transform.localRotation = transform.localRotation;
		}
		ut.transform.localScale = isManualScale ? _MyScale : transform.localScale;
		ut.mainTexture = texure;
		ut.gameObject.SetActive (gameObject.activeSelf);
	}

	void OnDestroy ()
	{
		if (urlId != -1) BGHttpRequest.cancelRequest (urlId);
	}
}
