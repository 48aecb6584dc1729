/*
 * Shows an image fetched from a URL, reusing a sprite that RuntimeAtlas.AtlasManager already holds
 * for the scene and URL, or else downloading the bytes with BestHTTP and adding them to that
 * atlas. Download stores the scene name before setting imageUrl, because the setter's atlas lookup
 * reads sceneName. Each new request and each Clear raises nowSign, and DownloadFinish drops any
 * reply whose sign no longer matches, so a slow older download cannot replace a newer image.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Sprites;
using BestHTTP;
using SLua;

[CustomLuaClass]
public class RuntimeImage : Image
{
    private string _url;

    /// <summary>
    /// Generation counter; each request carries its current value as the tick that comes back to
    /// DownloadFinish.
    /// </summary>
    private int nowSign = 0;
    /// <summary>
    /// Sprite set before Awake runs, kept there and put back by Clear.
    /// </summary>
    private Sprite defaultSprite;

    private string sceneName;
    /// <summary>
    /// This is only ever decremented, so at most one retry is made across all downloads of this
    /// component.
    /// </summary>
    private int maxRetry = 1;

    protected override void Awake()
    {
        base.Awake();
        if (sprite != null)
        {
            defaultSprite = this.sprite;
        }
    }
    public void Download(string url,string sceneName)
    {
        this.sceneName = sceneName;
        this.imageUrl = url;
    }
    public string imageUrl
    {
        get { return _url; }
        private set
        {
            // Setting the same URL again does nothing; any other value first gives the current
            // sprite back to the atlas.
            if (_url != value)
            {
                Clear();
                _url = value;

                if (_url == null)
                {
                    return;
                }

                // A sprite the atlas already holds for this scene and URL is shown without any
                // download.
                var sprite = RuntimeAtlas.AtlasManager.GetByUrl(sceneName, _url);
                if (sprite != null)
                {
                    this.sprite = sprite;
                }
                else
                {
                    StartDownloadImage();
                }
            }
        }
    }

    public void Clear()
    {
        nowSign++;
        _url = null;
        if (sprite != null)
        {
            RuntimeAtlas.AtlasManager.Remove(sprite);
            sprite = defaultSprite;
        }
    }

    void StartDownloadImage()
    {
        nowSign++;
        LoadImageByRuntime(_url, this, DownloadFinish, nowSign, true);
    }

    void DownloadFinish(byte[] data, int sign)
    {
        // Example: a download sent with sign 5 is ignored if imageUrl changed meanwhile, because
        // Clear and the new request have raised nowSign to 7.
        if (nowSign == sign)
        {
            // Null bytes mean the request failed, whatever the reason.
            if (data == null)
            {
                if (maxRetry > 0)
	            {
                    maxRetry--;
                    StartDownloadImage();
	            }
            }
            else
            {
                // The new atlas entry is keyed by scene and URL, so a later GetByUrl for the same
                // pair finds it.
                var targetSprite = RuntimeAtlas.AtlasManager.Add(data, sceneName, _url, false);
                if (targetSprite != null)
                {
                    sprite = targetSprite;
                }
            }
        }
    }
    /// <summary>
    /// Clearing the default first means Clear leaves sprite null instead of restoring it.
    /// </summary>
    protected override void OnDestroy()
    {
        defaultSprite = null;
        Clear();
        base.OnDestroy();
    }
    /// <summary>
    /// 动态加载图片
    /// </summary>
    /// <param name="callback">如果加载失败返回的bytes将为null</param>
    private static HTTPRequest LoadImageByRuntime(string url, RuntimeImage image, Action<byte[], int> callback, int tick,bool useCache)
    {
        Debuger.Log("LoadImage--->" + url);

        var request = new HTTPRequest(new Uri(url), (HTTPRequest req, HTTPResponse resp) =>
        {
            // The request finished without any problem.
            if (req.State == HTTPRequestStates.Finished)
            {
                if (resp.IsSuccess)
                {// Everything went fine!
                    Debuger.Log("LoadImage-->" + req.Uri);
                    // A destroyed Unity object converts to false, so no callback reaches a
                    // destroyed image.
                    if (image && callback != null)
                    {
                        callback(resp.Data, tick);
                    }
                }
                else
                {// The server returned an unsuccessful response
                    if (image && callback != null)
                    {
                        callback(null, tick);
                    }
                }
            }
            else
            {
                switch (req.State)
                {
                    // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                    case HTTPRequestStates.Error:
                        string message = "Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception");
                        Debuger.LogError(message);
                        break;

                    // The request aborted, initiated by the user.
                    case HTTPRequestStates.Aborted:
                        message = "Request Aborted!";
                        Debuger.LogWarning(message);
                        break;

                    // Ceonnecting to the server is timed out.
                    case HTTPRequestStates.ConnectionTimedOut:
                        message = "Connection Timed Out!";
                        Debuger.LogError(message);
                        break;

                    // The request didn't finished in the given time.
                    case HTTPRequestStates.TimedOut:
                        message = "Processing the request Timed Out!";
                        Debuger.LogError(message);
                        break;
                }
                // Every unfinished state, including any the switch does not log, reports null
                // bytes so the retry path still runs.
                if (image && callback != null)
                {
                    callback(null, tick);
                }
            }
        });
        // Passing true for useCache leaves BestHTTP's cache on.
        request.DisableCache = !useCache;//使用缓存
        request.Send();
        return request;
    }
}
