/*
 * Downloads an image from a URL and shows it on this object's UITexture, takes over a placeholder
 * object's position, rotation and scale, then destroys the placeholder; OnDestroy frees the
 * material and texture it created.
 */
using UnityEngine;


[RequireComponent(typeof(UITexture))]
public class FPDownLoadPic : MonoBehaviour {

	private Material mMat;

	private Texture2D mTex;

	public GameObject uiFilledSpriteObj;

	public void downLoadStart(string url)
	{
		StartCoroutine(downLoad(url));
	}

	System.Collections.IEnumerator downLoad(string url)
	{
        Debug.LogWarning(url);
		WWW www = new WWW(url);
		yield return www;
		// Any download error leaves mTex null, so nothing changes and the placeholder stays.
		mTex = www.error == null ? www.texture : null;

		if(mTex != null)
		{

			UITexture uiTex = GetComponent<UITexture>();
			
			if(uiTex.material == null)
			{
				mMat = new Material(Shader.Find("Unlit/Transparent Colored"));
			}
			else
			{
				// Copies the material so setting mainTexture does not alter the shared original.
				mMat = new Material(uiTex.material);			
			}

			uiTex.material = mMat;
			
			mMat.mainTexture = mTex;
			
			uiTex.transform.localPosition = uiFilledSpriteObj.transform.localPosition;
	
			uiTex.transform.localRotation = uiFilledSpriteObj.transform.localRotation;
			
			uiTex.transform.localScale = uiFilledSpriteObj.transform.localScale;
			
			Destroy(uiFilledSpriteObj);
		}

        www.Dispose();

	}

	void OnDestroy()
	{
		if(mMat != null)
		{
			GameObject.Destroy(mMat);
		}
		
		if(mTex != null)
		{
			GameObject.Destroy(mTex);
		}
	}
	
}
