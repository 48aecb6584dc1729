/*
 * Runs the loading screen between hall and game. Awake keeps this component active only for
 * blackjack; other game types hand over to LoadingData and disable it, so Update never runs for
 * them. For blackjack, Start flips sceneName between Hall and Game and starts an async load with
 * activation held back. Update reads async.progress once per second to fill the bar; at 90% it
 * allows activation and schedules this object's destruction 0.2 seconds later. The cancel button
 * returns to the hall.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadLevelAsyncScene : MonoBehaviour {

	/// <summary>
	/// Static, so the value survives scene loads and drives the Hall/Game toggle below. The game
	/// starts in the hall, so the first trip goes to the game.
	/// </summary>
	public static string sceneName = "Hall";
	
	public GameObject[] roomtypeObj;
	private AsyncOperation async = null; //异步模式的实例指针
	private GameObject target;
	
	private float progress;
	/// <summary>
	/// The interval is 1/fps, so progress is read once per second.
	/// </summary>
	private float fps = 1f;
	private float time;
	
	public Image progressIamge;
	public Text progressTxtValue;
	public LoadingData _loadData;
	
	public GameObject cancleButt;
	
	void Awake () 
	{
		target = this.gameObject;
		
		//当加载Baccarat游戏时显示的loading页面 独立出来了
		if(GameTypeScript._gameType == GameTypeScript.GameType.blackjack)
		{
			_loadData.enabled = false;
			cancleButt.SetActive(true);
		}else
		{
			_loadData.enabled = true;
			this.enabled = false;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		UUIEventListener.Get(cancleButt).onClick += click;
		
		FPanelHelper.ButtEnlargeAnim(cancleButt.gameObject, new Vector3(0.95f, 0.95f, 0.95f), 0.07f);
		
		//判断加载的场景是什么游戏
		if(GameTypeScript._gameType == GameTypeScript.GameType.baccarat)
		{
			roomtypeObj[0].SetActive(true);
			roomtypeObj[1].SetActive(false);
			roomtypeObj[2].SetActive(false);
		}
		else if(GameTypeScript._gameType == GameTypeScript.GameType.blackjack)
		{
			roomtypeObj[1].SetActive(true);
			roomtypeObj[2].SetActive(false);
			roomtypeObj[0].SetActive(false);
			// Each blackjack load goes the other way from the last one: from Hall to Game, then
			// back.
			if(sceneName.Equals("Hall"))
			{
				sceneName = "Game";
			}else
			{
				sceneName ="Hall";
			}
			StartCoroutine(loadScene());
		}
		else if(GameTypeScript._gameType == GameTypeScript.GameType.Roulett)
		{
			roomtypeObj[2].SetActive(true);
			roomtypeObj[1].SetActive(false);
			roomtypeObj[0].SetActive(false);
		}
		
	}


	/// <summary>
	/// 主要加载游戏里面的场景
	/// </summary>
	/// <returns>The scene.</returns>
	IEnumerator loadScene()
	{
		if(string.IsNullOrEmpty(sceneName))
		{
			Global.goToHall();
		}
		else
		{
			async = Application.LoadLevelAsync(sceneName);
			// With activation held back, Unity stops the reported progress at 0.9 until it is
			// allowed, which is why the check below uses 90.
			async.allowSceneActivation = false; //是否允许立即切换到当前场景
		}
		yield return (async);
	}
	

	
	// Update is called once per frame
	void Update () 
	{
		time += Time.deltaTime;
		if (time >= 1 / fps)
		{
			time = 0;
			// The time counter resets on every read, so the bar moves in one-second steps.
			progress = async.progress;
			SetProgressValue(progress);
		}
	}
	
	private void SetProgressValue(float _progress)
	{
		// Example: a progress of 0.9 gives "90%" and lets the scene activate.
		float progressTemp = _progress * 100;
		progressIamge.fillAmount = _progress;
		progressTxtValue.text = (int)progressTemp + "%";
		if(progressTemp >= 90)
		{
			async.allowSceneActivation = true;
			FrameDelayCall.AddTime(new FrameDelayCall.DelayCall(()=>
         	{
				// target is checked first because it may already have been destroyed by the time
				// the delayed call runs.
				if(target != null)
				{
					Destroy(target);
				}
         	}), 0.2f);
		}
	}

	void click(GameObject obj)
	{
		Global.goToHall();
	}
}
