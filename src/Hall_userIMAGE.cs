/*
 * Loads player avatars for the ranking rows. refreshList takes a row index, reads that row's
 * username from Hall_TopLottoValue.Toplottolist and requests the image from the avatar server.
 * When a texture arrives, it replaces the child named Profile with a new UITexture that carries
 * the texture at the same position, scale and depth, then fades it in over one second. Text and
 * failure callbacks are ignored.
 */
using UnityEngine;
using System.Collections;
using System;

public class Hall_userIMAGE : MonoBehaviour, BGIRequestResult
{
	public static Hall_userIMAGE intance = null;
	
	private GameObject Load;                      //转圈圈
	
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag){}
	
    void BGIRequestResult.requestFail(int requestTag){}
	
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
	    UIFilledSprite filledSp = transform.FindChild("Profile").GetComponent<UIFilledSprite>();
		
		UITexture widget = NGUITools.AddWidget<UITexture>(this.gameObject);
		
		widget.transform.parent = filledSp.transform.parent;
		
		if (widget.material == null)
	    {
		    widget.material = new Material(Shader.Find("Unlit/Transparent Colored"));
	    }
		else
		{
		    // Copies the existing material, so assigning mainTexture below does not change a
		    // material shared with other widgets.
		    widget.material = new Material(widget.material);
		}
		
	    widget.material.mainTexture = texure;
		
		widget.transform.localScale = filledSp.transform.localScale;
		widget.gameObject.transform.localPosition = filledSp.transform.localPosition;

		widget.alpha = 0f;
        widget.depth = filledSp.depth;

        Destroy(filledSp.gameObject);

        TweenAlpha.Begin(widget.gameObject, 1.0f, 1.0f);
    }
	
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	void Awake()
	{
	   intance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{ 
	    
	}
	
	//刷新item
	public void refreshList(int len)
	{	
		Hashtable hash = Hall_TopLottoValue.Toplottolist[len] as Hashtable;
		
		getIMAGUrl(Convert.ToString(hash["username"]));
	}
	
	//加载image
	public void getIMAGUrl(string username)
	{
		string url = Configs.HttpServerAvatarUrl + username;
		
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, url, 1,20.0f, false, false);
		
		Debug.Log(" userImageUrl="+url);
	}
}
