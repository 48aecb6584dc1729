/*
 * Downloads an image from a URL and shows it as a centre-cropped square in a new UITexture placed
 * beside this object. Assigning imageUrl cancels any pending request and starts a new one. The
 * success callback crops the image, builds a material, positions the widget from manual or
 * inherited transform values, and fades it in. Materials and textures made there are tracked and
 * destroyed in OnDestroy, which also cancels a pending request. The static cutTexture overloads
 * crop a texture around its centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPBitmap : MonoBehaviour , BGIRequestResult
{
	private Vector3 _MyPostion;
	private Quaternion _MyRotate;
	private Vector3 _MyScale;
	private string _imageUrl;
	
	/// <summary>
	/// When false, replaceImage passes true for the last two request flags; when true, it passes
	/// false for both.
	/// </summary>
	public bool isCach = false;	
	private bool isManualPostion = false;
	private bool isManualRotate = false;
	private bool isManualScale = false;
	/// <summary>
	/// -1 means no request is pending.
	/// </summary>
	private int urlId = -1;
	public bool isReplace = false;
	/// <summary>
	/// Materials and cropped textures created per load, destroyed with this component.
	/// </summary>
	private List<Object> createdAssets = new List<Object> ();

	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag){}
	void BGIRequestResult.requestFail(int requestTag){}
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{
		urlId = -1;

		UITexture mTexture;
		// The widget is added on this object and then reparented to this object's parent, making
		// it a sibling.
		mTexture = NGUITools.AddWidget<UITexture> (gameObject);
		mTexture.transform.parent = transform.parent;
	
		// Copies or creates a material so that setting mainTexture does not change a shared
		// material.
		if (mTexture.material == null) {
			mTexture.material = new Material (Shader.Find ("Unlit/Transparent Colored"));
		} else {
			mTexture.material = new Material (mTexture.material);
		}

		Texture2D twoTex = cutTexture (texure as Texture2D);	
		mTexture.material.mainTexture = twoTex;
		createdAssets.Add (mTexture.material);
		createdAssets.Add (twoTex);
		if (isManualPostion) {
			mTexture.transform.localPosition = _MyPostion + new Vector3 (0, 0, -1);
			// Under InfoPanel, the widget is anchored to the top-right of the friend background
			// sprite with a fixed pixel offset.
			if (transform.parent.name == "InfoPanel") {
				UIAnchor uia =mTexture.gameObject.AddComponent<UIAnchor>();
				uia.side = UIAnchor.Side.TopRight;
				uia.relativeOffsetPixel = new Vector2(-333,-124.5f);
				uia.widgetContainer = transform.parent.GetComponent<FPMyFriendInfoDr>().FP_friend_bg.GetComponent<UISprite>();

			}

		} else {
			mTexture.gameObject.transform.localPosition = this.transform.localPosition + new Vector3 (0, 0, -1);
		}
		if (isManualRotate) {
			mTexture.transform.localRotation = _MyRotate;
		} else {			
			mTexture.transform.localRotation = this.transform.localRotation;
		}
		if (isManualScale) {
			mTexture.transform.localScale = _MyScale;
		} else {	
			mTexture.transform.localScale = this.transform.localScale;
		}
		// Starts invisible, follows this object's active state, and fades to full alpha over one
		// second.
		mTexture.alpha = 0;
        if (this.gameObject != null)
        {
            mTexture.gameObject.SetActive(this.gameObject.active);
        }
		
		TweenAlpha.Begin (mTexture.gameObject, 1F, 1F);

	}
    /// <summary>
    /// Setting MyScale, MyRotate or MyPostion makes loaded widgets use that value instead of this
    /// transform's.
    /// </summary>
    public Vector3 MyScale {
		get {
			return _MyScale;
		}
		set {
			_MyScale = value;
			isManualScale = true;
		}
	}

    public Quaternion MyRotate
    {
        get
        {
            return _MyRotate;
        }
		set {
			_MyRotate = value;
			isManualRotate = true;
		}
	}

    public Vector3 MyPostion
    {
        get
        {
            return _MyPostion;
        }
		set {
			_MyPostion = value;
			isManualPostion = true;
		}
	}

    public string imageUrl
    {
        get
        {
            return _imageUrl;
        }
        set
        {
			_imageUrl = value;
			if (_imageUrl != null) {
				Debug.Log (_imageUrl);
			}
			if (urlId != -1) {
				BGHttpRequest.cancelRequest (urlId);
				urlId = -1;
			}
            replaceImage();
		}
	}

	/// <summary>
	/// Requests with both flags false regardless of isCach, and marks isReplace.
	/// </summary>
	public void reloadImage(){
		this.isReplace = true;
		urlId = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, _imageUrl, 1, 20, false, false);
	}

	public void replaceImage()
	{
		if (isCach) {
			urlId = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, _imageUrl, 1, 20, false, false);
		} else {
			urlId = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, _imageUrl, 1, 20, true, true);
		}
	}



	/// <summary>
	/// Crops a centred square whose side is the smaller dimension; a 300x200 texture yields 200x200
	/// read from x offset 50, y 0.
	/// </summary>
	public static Texture2D cutTexture(Texture2D tex){
		int height = tex.height;
		int width = tex.width;
		int myheight;
		int mywidth;
		if (height <= width) {
			myheight = height;
			mywidth = height;
		} else {
			myheight = width;
			mywidth = width;
		}
		Color[] px = tex.GetPixels ((width - mywidth)/2, (height - myheight)/2, mywidth, myheight, 0);
		Texture2D smalltex = new Texture2D (mywidth, myheight, TextureFormat.ARGB32, false);
		smalltex.SetPixels (0, 0, mywidth, myheight, px);
		smalltex.Apply ();
		return smalltex;
	}

	/// <summary>
	/// Uses the target's local scale x and y as the width and height of the crop.
	/// </summary>
	public static Texture2D cutTexture(Texture2D tex,GameObject targetReplace){
		return cutTexture(tex,targetReplace.transform.localScale.x,targetReplace.transform.localScale.y);
	}

	/// <summary>
	/// Crops to the height/width ratio of the target and keeps as much of the texture as fits.
	/// Source 400x300 with a 100x100 target gives ratio 1, so 400 exceeds 300 and the result is
	/// 300x300 at x offset 50. With a 200x100 target the ratio is 0.5, giving 400x200 at y offset
	/// 50. Unlike the single-argument overload, the source texture is destroyed.
	/// </summary>
	public static Texture2D cutTexture(Texture2D tex,float width,float height){
		int texHeight = tex.height;
		int texWidth = tex.width;
		int myheight = 0;
		int mywidth = 0;
		float height_target = height;
		float width_target = width;
		float target_key = height_target / width_target;
		Debug.Log ("key=" + target_key);
		int key1 = (int)(texWidth * target_key);
		int width_real = 0;
		if (key1 > texHeight) {
			width_real = (int)(texHeight / target_key);
			key1 = texHeight;
		} else {
			width_real = texWidth;
		}
		myheight = key1;
		mywidth = width_real;

		Color[] px = tex.GetPixels ((texWidth - mywidth)/2, (texHeight - myheight)/2, mywidth, myheight, 0);
		Texture2D smalltex = new Texture2D (mywidth, myheight, TextureFormat.ARGB32, false);
		smalltex.SetPixels (0, 0, mywidth, myheight, px);
		smalltex.Apply ();
        Destroy(tex);
        return smalltex;
	}


	/// <summary>
	/// Frees every tracked material and texture, then cancels the pending download if there is one.
	/// </summary>
	void OnDestroy(){
		foreach (Object asset in createdAssets) {
			Destroy (asset);
		}
		createdAssets.Clear ();
		if (urlId != -1) {
			BGHttpRequest.cancelRequest (urlId);
			urlId = -1;
		}
	}
}
