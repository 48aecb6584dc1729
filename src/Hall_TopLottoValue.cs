/*
 * Fetches today's lotto ranking from the HTTP server when the component wakes, and shows a loading
 * prefab while it waits. The response handler clears and replaces the static Toplottolist and
 * todaysum, then asks the list view instance, if there is one, to rebuild its rows. The loader is
 * removed on success, on failure, or by a 20-second timer.
 */
using UnityEngine;
using System.Collections;
using System;

//乐透榜
public class Hall_TopLottoValue : MonoBehaviour, BGIRequestResult
{
    private GameObject Load;
	
	public static ArrayList Toplottolist = new ArrayList();
	
	public static String todaysum = String.Empty;

	private const int ReqLottoInfoTag = 1;
 
	public static Hall_TopLottoValue intance = null;
	
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
	{
		switch (requestTag)
		{
		  case ReqLottoInfoTag:
			  analyzeTopLottoList(responeStr);
			  break;
		}
    }
	
    void BGIRequestResult.requestFail(int requestTag)
	{   
		DeleteLoad();
	}
	
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{
     
    }
	
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
	
	void Awake()
	{
	   
	   intance = this;
	   //加载数据
	   getListData();
	}
	
	//加载乐透榜数据
	public void getListData()
	{
		string url = string.Empty ;
		
		url = Configs.HttpServerUrl + "/main/caijing.php?cmd=today";
		
	    BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqLottoInfoTag,20.0f, false, false);
		
		Load = (GameObject)Instantiate(Resources.Load("Load(login)"));
		
		// This uses the same 20 seconds as the request timeout, so the loader is removed even if
		// no callback arrives.
		Invoke("DeleteLoad", 20);
		
		Debug.Log("TopLottoListUrl="+url);
	}
	
	//解析乐透榜数据
	public void analyzeTopLottoList(string str)
	{
		Debug.Log(str);
		
		DeleteLoad();
		
		if (Toplottolist != null)
		{
			Toplottolist.Clear();
		}
		
		Hashtable json = MiniJSON.jsonDecode(str) as Hashtable;
		
		// Undecodable text leaves the list cleared.
		if (json == null)
		{
		    return;
		}	
		
		//今日榜单
		Toplottolist = json["todaylist"] as ArrayList;
		
		string totalSum = Convert.ToString(json["todaysum"]);
		
		if (totalSum != null)
		{
		   todaysum = totalSum;
		}
		// If the view does not exist yet, its own Start builds the rows from the stored data.
		if (Hall_ToplottoItemRefesh.intance != null)
		{
		    Hall_ToplottoItemRefesh.intance.refreshList();
		}
	}

	public void DeleteLoad()
	{
		if (Load != null)
		{
		    DestroyImmediate(Load);
		}
	}
}
