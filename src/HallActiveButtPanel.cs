/*
 * Shows one activity button. Assigning activeButtInfo sets its label, lights the type marker that
 * matches buttType and downloads its picture into headImage. ActiveButtInfo holds the fields that
 * HallActiveManger reads from the server's activity list.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Map = System.Collections.Hashtable;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HallActiveButtPanel : MonoBehaviour {

    public Image hotImage;
    public RuntimeImage headImage;
    public GameObject selectItem;
    public Text buttName;
    public Transform activeType;
    private ActiveButtInfo _activeButtInfo;
    
    public Button buttClick;
    public ActiveButtInfo activeButtInfo
    {
        get
        {
            return _activeButtInfo;
        }
        set
        {
            _activeButtInfo = value;
            // A null value is stored, but the previous text and image stay on screen.
            if (_activeButtInfo == null)
            {
                return;
            }
            buttName.text = WWW.UnEscapeURL(value.buttName);

            activeType.gameObject.SetActive(value.buttType > 0);
            int count = activeType.childCount;
            // buttType counts the marker children from 1, so type 2 lights child index 1. A type
            // above the child count shows the container with no marker lit, and markers lit
            // earlier are not switched off.
            if (value.buttType > 0 && value.buttType <= count)
            {
                activeType.GetChild(value.buttType - 1).gameObject.SetActive(true);
            }

            if (!string.IsNullOrEmpty(value.imageUrl))
            {
                RequirePhotoUrl(value.imageUrl);
            }


        }
    }
	// Use this for initialization
	void Start () {
	
	}

    void RequirePhotoUrl(string url)
    {

        headImage.Download(url, "Hall");
    }
    void photoCallBack(object data)
    {
        // A null result counts as a failed download and is retried after a FrameDelayCall delay of
        // 200, using the URL of the info current at that moment.
        if (data == null)
        {
            FrameDelayCall.Add(() =>
            {
                if (_activeButtInfo != null)
                {
                    RequirePhotoUrl(_activeButtInfo.imageUrl);
                }
            }, 200);
            return;
        }

        if (headImage == null)
        {
            return;
        }
        Texture2D texture = data as Texture2D;

    }


    public class ActiveButtInfo {
        public int buttType = 0;
        public string buttName = string.Empty;
        /// <summary>
        /// -1 marks an id not yet read from the server.
        /// </summary>
        public int id = -1;
        public string info = string.Empty;
        public string receiveName = string.Empty;
        
        public string currTime = string.Empty;
        public string imageUrl = string.Empty;
    }
}
