/*
 * Runs a prize-wheel panel. Start lays out the lights and prize items, starts the light blink loop
 * and loads the spin history. A spin click resets the panel, uses up a free spin or 5 stones,
 * starts the wheel tween and, for returning players, requests the result. The result sets
 * GiftIndex, endAngle and isrequstAngle. The running tween polls isrequstAngle and switches to a
 * slowdown that ends exactly at endAngle. When the wheel stops, the code pays out currGold or
 * currStone, highlights the won item, plays the reward animations and reloads the history.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TurnTable : MonoBehaviour, BGIRequestResult
{
    /// <summary>
    /// Request tags are passed to BGHttpRequest and come back in requestSuccessed. Value 1 belongs
    /// to the spin-result request sent by RequestUrl. Value 2 belongs to the first-login request
    /// sent by CallbackRequestUrl, and its response is ignored.
    /// </summary>
    private const int TuanTableTag = 1;
    private const int TurnTableTag = 1;
    private const int TurnTableTag1 = 2;
    //speed
    private float beginningSpeed = 0.2f;
    //time
    private float rotationTime = 6.5f;

    /// <summary>
    /// Id returned by the last newRequest call. The 10-second wait in StartRoulette uses it to
    /// cancel the request when no result arrives.
    /// </summary>
    public int headid = 0;
	/// <summary>
	/// Target disc angle in radians, taken from giftsRandomRad[GiftIndex]; -1 means no result is
	/// known yet.
	/// </summary>
	public float endAngle = -1;

	/// <summary>
	/// Radians added to the disc angle per tween update at the start of a spin. StartRoulette lerps
	/// this down to 0 over rotationTime.
	/// </summary>
	public float startSpeed = 0.2f;

	/// <summary>
	/// Set to true once a result (from the server or the first-login data) has supplied endAngle.
	/// StartRoulette polls it and clears it when the wheel stops.
	/// </summary>
	private bool isrequstAngle = false;
	public Transform animParent;
	private float _startAngle;
	//记录结果显示文本
	public Text tipTxt;
	//面板界面
	public GameObject panel;
	public GameObject tipInfo;

	//奖物
	public Transform itemParent;
	
	//灯底
	public Transform Turntable_Biglights;
	public Transform Turntable_smaillight;
	
	//圆盘
	public GameObject Turntable_bottom1;
	
	//转盘次数标签
	public Text GemNumLabel;
	public Text FreeNumLabel;
	
	//点击大灯border区域关闭
	public UUIEventListener boxBg;
	//点击回调库存
	public UUIEventListener spinButt;
	//点击弹出左边玩家转盘记录界面
	public UUIEventListener moreSpinButt;
	//回退主界面
	public UUIEventListener backButt;

	
	/// <summary>
	/// Holds only the big lights, whose alpha TweenDuration fades together.
	/// </summary>
	private List<UnityEngine.GameObject> lightObjs = new List<UnityEngine.GameObject>();
	/// <summary>
	/// Prize item transforms in product order; GiftIndex indexes this list.
	/// </summary>
	private List<Transform> itemlist = new List<Transform>();
	/// <summary>
	/// Stop angle in radians for each slot index 0 to 7, filled by GiftRad.
	/// </summary>
	private List<float> giftsRandomRad = new List<float>();
	private List<float> giftsDeg = new List<float>();
	/// <summary>
	/// Reward animations spawned by deleyAnim; delAnimParent destroys them and empties the list.
	/// </summary>
	private List<TurnTableAnim> animObjlist = new List<TurnTableAnim>();
	
	/// <summary>
	/// Update counts frames over this window. Example: 72 frames in 1.2 s gives currFrameRate 60.
	/// </summary>
	private float _fpsUpdateInterval = 1.2F;
    public float currFrameRate;
    private float _delta;
    private int _frames;
	
	/// <summary>
	/// Index of the won slot, or -1 when no result is known.
	/// </summary>
	public int GiftIndex = -1;
	/// <summary>
	/// Reward amounts from the current result. AddChipsAndGems adds them to the player, and
	/// resetData sets them back to 0.
	/// </summary>
	private long currGold;
	private int currStone;
	/// <summary>
	/// Flag from the spin response. noticeSpin announces the win only when it is 1, then clears it
	/// so each result is announced at most once.
	/// </summary>
	private int laba;
	private Image selectImage;
	GameObject[] drop_Chips = new GameObject[1];
	UILabel startLabel = null;
	UILabel stopLabel = null;
	
	public Text goldsValue;
	public Text stoneValue;
	
	//转盘状态
	private State state;
	
	public GameObject noImagetip;
	
	enum State
	{
		StartTurnTable,
		StopTurnTable
	}
	
	public Transform recordParent;
	
	int flag = 0;
	
    /// <summary>
    /// Set in Awake. Delayed callbacks compare it with null because Unity's overloaded equality
    /// makes a destroyed component equal null, so they stop once Close has destroyed the panel.
    /// </summary>
    public static TurnTable intance = null;
    /// <summary>
    /// Tag 1 carries the spin result; tag 2 is accepted and ignored.
    /// </summary>
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        if (requestTag == TuanTableTag)
        {
            AnalysisTurnTableUrl(responeStr);
        }
		else if (requestTag == TurnTableTag1)
		{
		}
    }
    void BGIRequestResult.requestSuccessedTexture(Texture texture, int requestTag)
    {
    }
    void BGIRequestResult.requestFail(int requestTag) { }
    /// <summary>
    /// Write-only properties that serve as binding targets for the player's golds and stones.
    /// </summary>
    public long setGolds { set { goldsValue.text = NumberUtil.formatAddDou(value.ToString()); } }
    public long setStones { set { stoneValue.text = NumberUtil.formatAddDou(value.ToString()); } }
	
    private void Awake() 
	{
        intance = this;
		// Binds the player's golds and stones one-way to setGolds and setStones, so these labels
		// are written from the player data.
		hs.framework.data.binding.Binding.bind(
		Cyrador.Game.HallInfo.instance.player,
		 this,
		DataUtil.Hash("golds", "setGolds", "stones", "setStones"),
		 hs.framework.data.binding.BindingMode.ONE_WAY);
	}
	
	private void Update()
    {
		_delta += Time.deltaTime;
		_frames++;
        if (_delta >= _fpsUpdateInterval)
        {
           currFrameRate = _frames / _fpsUpdateInterval;  
           _frames = 0;
           // Subtracting the window, instead of zeroing it, carries the leftover time into the
           // next measurement.
           _delta -= _fpsUpdateInterval;
		}
	}
    private void Start()
    {
        tipTxt.text = Localization.instance.Get("turntabel_tips"); 
		tipTxt.GetComponent<TextWidth>().refashGridHight();//刷新文字排版

		//界面按钮回调
		boxBg.onClick += Close;//大灯动画背景关闭

		spinButt.onClick += spinClick;
		moreSpinButt.onClick += MoreSpinClick;
		backButt.onClick += backClick;

		//随机一个半径，代表奖物初始位置
		_startAngle = UnityEngine.Random.Range(0f, 2 * Mathf.PI);
		Turntable_bottom1.transform.localRotation = QuatFromAngleAxis(_startAngle,new Vector3(0,0,1));
		
		// Must run before TweenDuration, which fades the lightObjs filled here.
		CopyLights();//放置奖物，灯物块
		
		//大灯动画
		TweenDuration(0.6f);
		
		//初始化圆的半径
		GiftRad();

		if(UserData.new_user_login==1 &&UserData.TableP_login_HT!=null)
		{
			AnalyTableP_LoginData(UserData.TableP_login_HT);
		}

		//是否显示付费按钮或是显示免费按钮
		ShowGemsOrFreeObj();
	
		GemNumLabel.text = Convert.ToString(Cyrador.Game.HallInfo.instance.player.turn_stones) + "/次";

		state = State.StartTurnTable;

		//开始执行记录获取
		startSpinRecordUrl();
	}
		
	//用户点击关闭界面
	void Close(GameObject obj)
	{
		SoundsManager.Tap();			
		ExternalInterface.sendPush("sendPush");
		// Destroys the panel at once. Pending delayed calls return early through their intance
		// checks.
		DestroyImmediate(gameObject);
	}
	//点击立即转动转盘
	void spinClick(GameObject obj)
	{
		SoundsManager.Tap();
		OnClick();
	}
	
	//点击弹出箭头更多，弹出显示玩家记录界面
	void MoreSpinClick(GameObject obj)
	{
		SoundsManager.Tap();
		tipInfo.SetActive(true);
		SoundsManager.LEVEL_UP();
		// Slides the panel left by 250 over 0.2 s. The button stays disabled until backClick has
		// slid the panel back.
		SC_Tween.DOLocalMoveX(panel.transform,-250,0.2f);
		moreSpinButt.enabled = false;
	}
	
	//点击收回弹出玩家记录界面，还原回主界面
	void backClick(GameObject obj)
	{
		SoundsManager.Tap();
		SoundsManager.LEVEL_UP();
		SC_Tween.DOLocalMoveX(panel.transform,0,0.2f).OnComplete(()=> {
 			moreSpinButt.enabled = true;
 			tipInfo.SetActive(false);
		});
	}
	
	void ShowGemsOrFreeObj()
	{
		FreeNumLabel.text = Convert.ToString(Cyrador.Game.HallInfo.instance.player.turn_plate);
	}
	
	// 放置奖物，灯物块
	void CopyLights() {

		// The 8 big lights sit 45° apart and the 24 small lights 15° apart, both on radius 210.
		// Prize items sit on radius 120, 45° apart, so 8 products fill the circle.
		int smaillight_count = 24;
		int biglights_count = 8;
		float light_container_angle = 0f;
		float small_light_angle = 0f;
		float giftsRaduis = 210;
		float giftsContainerRaduis = 120;
		float deg = 0.0f;

		// 外面圆圈的灯
		for (int i = 0; i < biglights_count; i++)
		{
			GameObject bg = FPanelHelper.CloneObj(Turntable_Biglights, "turnTable_biglightPrefab");
			bg.transform.localPosition = new Vector3(lightsPos(giftsRaduis, light_container_angle).x, lightsPos(giftsRaduis, light_container_angle).y, 0);
			lightObjs.Add(bg);
			light_container_angle +=  45f;
		}

		// 光圈的外圈灯
		for (int i = 0; i < smaillight_count; i++)
		{
            GameObject light = FPanelHelper.CloneObj(Turntable_smaillight, "turnTable_smailLightPrefab");
			light.transform.localPosition = lightsPos(giftsRaduis, small_light_angle);
			small_light_angle += 15f;
		}
            // 放置奖物 
		    ArrayList productArr = Cyrador.Game.HallInfo.instance.player.product;
		    int itemIndex = 0;

			string prefix = "TurnTableItemPrefabs/turnTable_ItemPrefab_";

            foreach (object obj in productArr)
            {
                // Product i uses the prefab whose name ends in i.
                GameObject item = FPanelHelper.CloneObj(itemParent, prefix + itemIndex);
				item.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = Convert.ToString(obj);
				// This red is the resting text colour; resetData restores it on the previously won
				// item.
				item.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color = new Color(162/255f, 1f/255f, 19f/255f);
				
				item.transform.localPosition = new Vector3(lightsPos(giftsContainerRaduis, deg).x, lightsPos(giftsContainerRaduis, deg).y,0);
				// Rotating by -deg matches the clockwise placement from lightsPos, so each item
				// points outward from the centre.
				item.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-deg));
				itemlist.Add(item.transform);
				deg += 45f;
				itemIndex++;
            }
		
	}
	
	UITweener tweens;
	// 闪烁奖物选中区域
	void FlashSelectRegion(float times) {
		
		if(GiftIndex >=0&&itemlist.Count>0)
		{
			// Shows the highlight on the won item and turns its text white. The alpha then follows
			// sin(factor·π), rising from 0 to 1 and back each cycle; with times 0.2, factor 0.5
			// gives alpha 1 at 0.1 s.
			selectImage = itemlist[GiftIndex].FindChild("selectImage").GetComponent<UnityEngine.UI.Image>();
			UnityEngine.UI.Text itemText = itemlist[GiftIndex].FindChild("Text").GetComponent<UnityEngine.UI.Text>();
			itemText.color = Color.white;
			selectImage.gameObject.SetActive(true);
			float Alpha = 1f;
			// Two seconds later, StopAnimation disables the pulse and leaves the highlight fully
			// opaque.
			Invoke("StopAnimation",2);
			tweens = TweenFunc.Begin(selectImage.gameObject, times, (factor, isFinished) =>
			{
				float end_rad = factor * Mathf.PI;
				Alpha = Mathf.Sin(end_rad);		
				
				selectImage.color = new Color(1f,1f,1f,Alpha);


				if (isFinished)
				{

					// Restarts the pulse at the end of each cycle, so the highlight keeps pulsing
					// until the tween is disabled.
					FlashSelectRegion(times);
				}
			});
		}
		
	}
	
	/// <summary>
	/// Ends the pulse but keeps the highlight visible at full alpha.
	/// </summary>
	private void StopAnimation()
	{
		if(tweens!=null)
		{
			tweens.enabled = false;		
		}
		flag = 0;
		if(selectImage != null)//开发版会出现没有关闭特效图片
		{
			selectImage.color = new Color(1f,1f,1f,1f);
		}
	}
	/// <summary>
	/// Ends the pulse, hides the highlight and forgets it; resetData calls this before the next
	/// spin.
	/// </summary>
	private void closeFrashSelectImage()
	{
		if(tweens!=null)
		{
			tweens.enabled = false;
		}
		flag = 0;
		Debug.Log("flag3="+flag);
		if(selectImage != null)//开发版会出现没有关闭特效图片
		{
			selectImage.gameObject.SetActive(false);
			selectImage = null;
		}
	}
	// 本来光圈动画
	void TweenDuration(float times) {

		float Alpha = 1f;
		TweenFunc.Begin(Turntable_Biglights.gameObject, times, (factor, isFinished) =>
		{
			// end_rad spans 0 to 3π/2 over one cycle. For the first third, alpha rises as sin. For
			// the middle third it holds at 1. For the last third it falls as |cos|; for example,
			// factor 0.8 gives |cos(1.2π)| ≈ 0.81.
			float end_rad = factor * Mathf.PI*3/2f;
			if(end_rad>Mathf.PI/2&&end_rad<=Mathf.PI)
			{
				end_rad = Mathf.PI/2;
				Alpha = Mathf.Sin(end_rad);
			}
			else if(end_rad>Mathf.PI&&end_rad<=1.5f*Mathf.PI)
			{
				Alpha = Mathf.Abs(Mathf.Cos(end_rad));
			}
			else
			{
				Alpha = Mathf.Sin(end_rad);
			}
			for(int i=0;i<lightObjs.Count;i++)
			{
                lightObjs[i].GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, Alpha);
			}

			if (isFinished)
			{
				// At the end of each cycle the light ring steps 15° clockwise, then the cycle
				// restarts. The spin uses a 0.1 s cycle and the idle panel uses 0.6 s.
				Turntable_Biglights.transform.Rotate(0, 0, -15);

				TweenDuration(times);
			}
		});
	}
	
	// 获取灯物块当前绕指针坐标  灯物块 在指针旋转的半径圆上
	Vector3 lightsPos(float R,float deg)
	{
		float rad = deg * Mathf.Deg2Rad;
		return new Vector3(R * Mathf.Sin(rad), R * Mathf.Cos(rad), 0);
	}


	// 获取每处位置的弧度，弧度=2π·(度数/360度)
	void GiftRad()
	{
		// Slot k gets 2π·(357.39 − 45k)/360 radians. Example: k = 0 gives ≈ 6.238 and k = 2 gives
		// ≈ 4.667. The angles fall as k rises because the disc is turned by the negated angle.
		for(int k=0;k<8;k++)
		{
			float rad = 2 * Mathf.PI * (357.39f - k * 45f) / 360;
			giftsRandomRad.Add(rad);
			giftsDeg.Add(k * 45f);
		}
	}

    /// <summary>
    /// Spins the disc with one linear tween. Each update adds speed to angle, and speed falls
    /// linearly from startSpeed to 0. When the estimated remaining travel drops below one turn, the
    /// tween hands over to a fixed-step slowdown that ends at endAngle, or to a wait loop if no
    /// result has arrived yet.
    /// </summary>
    private void StartRoulette()
    {
		SoundsManager.PlayTurnPlanteSound();

        Vector3 axis = new Vector3(0, 0, 1);
        float angle = 0;
		float speed = startSpeed;

		rotationTime = 6.5f;
        // 旋转的圆盘
        UITweener tween = null;
        UITweener _tween = null;
        tween = TweenFunc.Begin(Turntable_bottom1.gameObject, rotationTime, (factor, isFinished) =>
        {
            speed = Mathf.Lerp(startSpeed, 0, factor);

            Turntable_bottom1.transform.localRotation = QuatFromAngleAxis(-angle, axis);
            float fixedFPS = 1 / Time.fixedDeltaTime;

			float leftRad = 0f;
			// Remaining travel if the slowdown keeps going: speed times the remaining fixed-rate
			// steps, halved for a linear slope. With startSpeed 0.2 and 50 fixed steps per second,
			// this equals 32.5·(1−factor)², which falls below 2π after factor ≈ 0.56.
			leftRad = speed * (0 + (1 - factor) * rotationTime * fixedFPS ) / 2;
			if (leftRad < 2 * Mathf.PI)//指针最后一下动力
			{

				if (isrequstAngle)
				{

					// Adding one turn keeps the target ahead of the current angle, so the disc
					// never turns backwards.
					if (endAngle < angle)
					{
						endAngle = endAngle + 2 * Mathf.PI;
					}
					tween.enabled = false;
					// A linear slowdown from speed to 0 over N steps covers speed·N/2, so N =
					// 2·gap/speed. Example: a 3 rad gap at speed 0.088 gives about 68 steps, or
					// 1.36 s at 50 steps per second.
					float time = Mathf.Abs(endAngle - angle) * 2 / speed / fixedFPS;
					FixedTweenFunc.BeginFixedAnim(Turntable_bottom1.gameObject, time, (f, finished) =>
					{
						Turntable_bottom1.transform.localRotation = QuatFromAngleAxis(-angle, axis);
						angle = (angle + Mathf.Lerp(speed, 0, f)) % (2 * Mathf.PI);
						if (finished)
						{
							isrequstAngle = false;
							TweenDuration(0.6f);
							SoundsManager.Stop();

							AddChipsAndGems();
							PointerButton(true);
							FlashSelectRegion(0.2f);
							CopyTurnAnim();

							// First-login players tell the server their prize was shown once the
							// wheel stops.
							if(UserData.new_user_login==1)
							{
								CallbackRequestUrl();
							}
						}
					});


				}
				else
				{
					tween.enabled = false;
					Debug.LogError("_______:isrequstAngle--" + isrequstAngle + "/GiftIndex-" + GiftIndex + "/endAngle==" + endAngle);
					// Keeps spinning at constant speed for up to 10 seconds while the result
					// request is still pending.
					_tween = TweenFunc.Begin(Turntable_bottom1.gameObject, 10, (factor1, isFinished1) =>
					{
						Turntable_bottom1.transform.localRotation = QuatFromAngleAxis(-angle, axis);
						angle = (angle + speed) % (2 * Mathf.PI);
						
						// leftRad was already below one turn when this branch began, so this
						// fires on the first frame after the response sets isrequstAngle.
						if (isrequstAngle && leftRad < 2 * Mathf.PI)
						{
							
							if (endAngle < angle)
							{
								endAngle = endAngle + 2 * Mathf.PI;
							}
							_tween.enabled = false;
							float time = Mathf.Abs(endAngle - angle) * 2 / speed / fixedFPS;
							FixedTweenFunc.BeginFixedAnim(Turntable_bottom1.gameObject, time, (f, finished) =>
							{
								Turntable_bottom1.transform.localRotation = QuatFromAngleAxis(-angle, axis);
								angle = (angle + Mathf.Lerp(speed, 0, f)) % (2 * Mathf.PI);
								if (finished)
								{
									isrequstAngle = false;
									TweenDuration(0.6f);
									SoundsManager.Stop();

									AddChipsAndGems();
									PointerButton(true);
									FlashSelectRegion(0.2f);
									CopyTurnAnim();

									if (UserData.new_user_login == 1)
									{
										CallbackRequestUrl();
									}
								}
							});
						}
						
						// If 10 seconds pass without a result, the code shows an alert, cancels
						// the request and re-enables the spin button.
						if (isFinished1 &&(!isrequstAngle))
						{
							string NetworkAnomaly1 = Localization.instance.Get("NetworkAnomaly1");
							FPAlertDialog.showDialog(gameObject, null, FPAlertDialog.AlertStyle.Warnning, NetworkAnomaly1, true);
							BGHttpRequest.cancelRequest(headid);
							PointerButton(true);
						}
					});
						
				}

			}
			if (isFinished)
			{
									
			}
			// Taking the angle modulo 2π keeps it within [0, 2π), the range the endAngle
			// comparisons assume.
			angle = (angle + speed) % (2 * Mathf.PI);
        });
		// A linear curve keeps factor proportional to elapsed time, which the leftRad estimate
		// relies on.
		tween.method = UITweener.Method.Linear;	
    }
	
    // 旋转四元数
    public static Quaternion QuatFromAngleAxis(float angle, Vector3 axis)
    {
        // Builds an axis-angle quaternion: the axis scaled by sin(a/2), with w = cos(a/2).
        // Example: angle π/2 about z gives (0, 0, 0.7071, 0.7071).
        Quaternion quat = new Quaternion();
        float directionX = 0;
        float directionY = 0;
        float directionZ = 0;
        CalDirectionVector(axis, out directionX, out directionY, out directionZ);

        float sin_a = Mathf.Sin(angle / 2);

        quat.Set(directionX * sin_a, directionY * sin_a, directionZ * sin_a, Mathf.Cos(angle / 2));

        return quat;
    }
    public static void CalDirectionVector(Vector3 vec, out float directionX, out float directionY, out float directionZ)
    {
        // Returns the normalized vector's dot products with Vector3.left, Vector3.right and
        // Vector3.forward. For (0, 0, 1) this gives 0, 0, 1.
        Vector3 direction = vec.normalized;
        directionX = Vector3.Dot(direction, Vector3.left);
        directionY = Vector3.Dot(direction, Vector3.right);
        directionZ = Vector3.Dot(direction, Vector3.forward);
    }
	
	//点击指针开始转动执行的方法
	void OnClick()
	{
		// The reset runs before the free-spin check, so even a click that ends in the gem dialog
		// clears the previous result.
		resetData();
		if(Cyrador.Game.HallInfo.instance.player.turn_plate >0)
		{
			//连续转动，因为需要判定转动状态，所以需要手动关闭一下
            if (state == State.StartTurnTable)
			{
				state = State.StopTurnTable;
			}
			
			//老玩家转动转盘
			if(UserData.new_user_login ==0)
			{
				// Returning players start the spin first and request the result afterwards. The
				// response arrives while the wheel is already turning.
				Start_TurnTable();
				RequestUrl();//老玩家的话，还需要后台记录一下玩家此次转动

			}
			else if(UserData.new_user_login ==1)//第一次登陆的玩家的转动
			{
				// First-login players spin with the result that resetData just loaded, so no
				// request is sent here. Values of new_user_login other than 0 or 1 start no spin.
				Cyrador.Game.HallInfo.instance.player.turn_plate = 0;
				Start_TurnTable();
			}
		}
		else
		{		
			// Confirming this dialog calls ConsumerGemsToTurnPlate.
			FPAlertDialog.showDialog(base.gameObject,ConsumerGemsToTurnPlate,FPAlertDialog.AlertStyle.Message,
			                         LangPack.getLang("TurnTableConsumerGems", string.Empty), false);
		}
	}

	//每次转动之前先重置一下UI以及GiftIndex状态
	void resetData()
	{
		// Slides the history panel back if it is open.
		backClick(null);
		
		//前后数据初始化，为了第二次转动；
		state = State.StartTurnTable;
		if(GiftIndex>=0)
		{
			UnityEngine.UI.Text itemText = itemlist[GiftIndex].FindChild("Text").GetComponent<UnityEngine.UI.Text>();
			itemText.color = new Color(162/255f, 1f/255f, 19f/255f);
		}
		GiftIndex = -1;
		
		endAngle = -1;
		currGold = 0;
		currStone=0;
		
      	//每次转动结束之后重新赋值值
      	if(UserData.new_user_login == 1 && UserData.TableP_login_HT!=null)
      	{
      		AnalyTableP_LoginData(UserData.TableP_login_HT);
      	}

		ShowGemsOrFreeObj();
		closeFrashSelectImage();
		
		// Restores the mask and removes leftover reward animations from an earlier spin.
		animParent.parent.GetComponent<Mask>().enabled = true;
		delAnimParent();
	}

	//开始转动转盘
	void Start_TurnTable()
	{
		flag = 0;
		// Keeps the spin button disabled until the wheel stops.
		PointerButton(false);
		Debug.Log("flag4="+flag);
		Debug.Log("endAngle="+Mathf.Rad2Deg*endAngle);
		StartRoulette();
		TweenDuration(0.1f);
        
        ShowGemsOrFreeObj();
	}
	
    float RadToDeg(float rad)
    {
        // Example: π gives 180.
        return rad * 180 / Mathf.PI;
    }

    void RequestUrl()
    {
        string url = Configs.HttpServerUrl + "/main/ajax.php?r=turnPlate&sk=" + UserData.sessionKey;
        // Uses tag 1, so the response reaches AnalysisTurnTableUrl.
        headid = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, TuanTableTag,20,false,false);
        Debuger.LogError("TurnTableURl=" + Configs.HttpServerUrl + "/main/ajax.php?r=turnPlate");
    }
	
	void CallbackRequestUrl()//玩家第一次登陆使用的回调数据
	{
		// The URL is built before new_user_login is cleared, so it still carries 1. Clearing it
		// afterwards sends later spins down the returning-player path.
		string url = Configs.HttpServerUrl + "/main/ajax.php?r=turnPlate&new_user_login="+UserData.new_user_login+"&sk=" + UserData.sessionKey;
		headid = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, TurnTableTag1,20,false,false);
		UserData.new_user_login = 0;
		UserData.TableP_login_HT = null;
		Debug.LogError("CallbackRequestUrl="+Configs.HttpServerUrl + "/main/ajax.php?r=turnPlate");
	}
	
	//转盘付费宝石
	void ConsumerGemsToTurnPlate(GameObject obj)
	{
		// A paid spin costs 5 stones. They are deducted locally after the spin and request start,
		// and a broadcast refreshes the player info. resetData has already run in OnClick before
		// the dialog appeared.
		if(Cyrador.Game.HallInfo.instance.player.stones >=5)
		{
			  //连续转动，因为需要判定转动状态，所以需要手动关闭一下
            if (state == State.StartTurnTable)
			{
				state = State.StopTurnTable;
			}
			
			Start_TurnTable();
			RequestUrl();
			Cyrador.Game.HallInfo.instance.player.stones -= 5;
			API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);
		}
		else
		{
			// Confirming this dialog calls MoveShop.
			FPAlertDialog.showDialog(gameObject, MoveShop, FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("pay_fail", string.Empty), false);
		}
	}
	
	//前往商城
	public void MoveShop(GameObject obj)
	{
		// Closes the panel after the shop-panel broadcast.
		API.Broadcast("ComEvent::SHOW_SHOPPANEL", (object)(2));
		Close(boxBg.gameObject);
	}
	void AnalysisTurnTableUrl(string responeStr)
	{
		// An undecodable response is ignored, and the wheel stays in the 10-second wait.
		Hashtable retDic = MiniJSON.jsonDecode(responeStr) as Hashtable;
		if (retDic == null)
		{
			return;
		}
		//剩余免费转盘次数和剩余钻石数量
		int state = Convert.ToInt32(retDic["state"]);
		if (state == 1)
		{
			int num = Convert.ToInt32(retDic["num"]);//转盘的位数
			
			// Maps the server's slot number to an item index; see numToGiftIndex.
			GiftIndex = numToGiftIndex(num);
			currGold = Convert.ToInt64(retDic["golds"]);
			currStone = Convert.ToInt32(retDic["stones"]);
			laba = Convert.ToInt32(retDic["laba"]);
			int _turn_plate = Convert.ToInt32(retDic["turn_plate"]);
			Cyrador.Game.HallInfo.instance.player.turn_plate = _turn_plate;
			FreeNumLabel.text = _turn_plate+""; 
			// Once set, this flag lets the running tween begin the slowdown to endAngle on its
			// next update.
			isrequstAngle = true;
			endAngle = giftsRandomRad[GiftIndex];
		}
		else if (state == 0)//user_id错误，数据解析失败
		{
		}

	}
	
	//首次登陆解析数据
	void AnalyTableP_LoginData(Hashtable data)
	{
		if(data == null)
		{
			return;
		}
		int num = Convert.ToInt32(data["num"]);//转盘的位数
		GiftIndex = numToGiftIndex(num);
		endAngle = giftsRandomRad[GiftIndex];
		
		currGold = Convert.ToInt64(data["golds"]);
		currStone = Convert.ToInt32(data["stones"]);
		// Setting one free spin lets OnClick's turn_plate check pass for the stored result.
		Cyrador.Game.HallInfo.instance.player.turn_plate = 1;
		isrequstAngle = true;
		Debug.LogError("AnalyFristLoginData:"+data.toJson());
	}

	//添加钻石和筹码数
	void AddChipsAndGems()
	{
		// Adds the rewards to the player and broadcasts a refresh. Only one floating number is
		// shown, and gold takes precedence over stones.
		Cyrador.Game.HallInfo.instance.player.golds += currGold;
		Cyrador.Game.HallInfo.instance.player.stones += currStone;
		//发送更新数据
		API.Broadcast("ComEvent::RESET_PLAYERINFO", string.Empty);
		if(currGold >0)
		{
			noticeSpin(currGold.ToString(),1);
		}
		else if(currStone >0)
		{
			noticeSpin(currStone.ToString(),2);
		}

        //连续转动后，其他玩家不能正常记录
		//开始执行记录获取
		startSpinRecordUrl();
		// Waits 20 frames before floating the gain next to its label.
		FrameDelayCall.Add(delegate {
			
			if (TurnTable.intance == null)
			{
				return;
			}
			if(currGold >0)
			{
				TextAnimation(currGold.ToString());
			}
			else if(currStone >0)
			{
				TextAnimation(currStone.ToString());
			}
			
		},20);

	}

	//转动起动画
	void TextAnimation(string changNum)
	{
		if(TurnTable.intance == null)//界面立即关闭后，防止取不到GameObject空指针
		{
			return;
		}
		GameObject textObj = null;
		if(currGold >0)
		{
			// The floating text sits at x 175 next to the gold label, or x 166 next to the stone
			// label.
			textObj = FPanelHelper.CloneObj(goldsValue.transform.parent, "TextAnim");
			textObj.transform.localPosition = new Vector3(175, 0, 0);
		}
		else if(currStone >0)
		{
			textObj = FPanelHelper.CloneObj(stoneValue.transform.parent,"TextAnim");
			textObj.transform.localPosition = new Vector3(166, 0, 0);
		}
		
		if (textObj.GetComponent<Text>())
		{
			textObj.GetComponent<Text>().text = "+ " + NumberUtil.formatAddDou(changNum);
			textObj.GetComponent<Text>().color = new Color(248/255f,251/255f,18/255f,0);
		}
		// Fades in over 0.3 s while rising to y 40. After 60 frames it rises to y 80, fades out
		// and is destroyed.
		UGUI_TweenFunc.Begin(textObj,0.3f,(factor,isFinished) =>{
			if(textObj == null)
			{
				return;
			}
			textObj.GetComponent<Text>().color = new Color(248/255f,251/255f,18/255f,factor);
			
		});
		SC_Tween.DOLocalMoveY(textObj.transform,40,0.3f).OnComplete(()=>{

			FrameDelayCall.Add(delegate {
				if(textObj == null)
				{
					return;
				}
				SC_Tween.DOLocalMoveY(textObj.transform,80, 0.3f).OnComplete(()=>{
					if(textObj == null)
					{
						return;
					}
					Destroy(textObj);
					textObj = null;
				});

				UGUI_TweenFunc.Begin(textObj,0.3f,(factor,isFinished) =>{
					if(textObj == null)
					{
						return;
					}
					textObj.GetComponent<Text>().color = new Color(248/255f,251/255f,18/255f,1-factor);
				});
			},60);
		});

	}
	
	/// <summary>
	/// Maps the server number to a slot index and also stores it in GiftIndex. Example: num 1 gives
	/// 3 and num 4 gives 5; numbers outside 0 to 7 give -1.
	/// </summary>
	int numToGiftIndex(int num)
	{
        if (num == 0)
        {
            GiftIndex = 0;
            return GiftIndex;
        }
        if (num == 1)
        {
            GiftIndex = 3;
            return GiftIndex;
        }
        if (num == 2)
        {
            GiftIndex = 6;
            return GiftIndex;
        }
        if (num == 3)
        {
            GiftIndex = 1;
            return GiftIndex;
        }
        if (num == 4)
        {
            GiftIndex = 5;
            return GiftIndex;
        }
        if (num == 5)
        {
            GiftIndex = 4;
            return GiftIndex;
        }
        if (num == 6)
        {
            GiftIndex = 2;
            return GiftIndex;
        }
        if (num == 7)
        {
            GiftIndex = 7;
            return GiftIndex;
        }
		return -1;
	}
	
	//暂时冻结指针按钮
	void PointerButton(bool isOpen)
	{
		// Toggles both the Button and the listener. A disabled button is drawn at half alpha.
		spinButt.GetComponent<Button>().enabled = isOpen;
		spinButt.GetComponent<UUIEventListener>().enabled = isOpen;
		if(isOpen)
		{
			spinButt.GetComponent<Image>().color = new Color(1,1,1,1);
		}
		else
		{
			spinButt.GetComponent<Image>().color = new Color(1,1,1,0.5f);
		}

	}
	
	//赢得筹码或者钻石时调用此方法
	void CopyTurnAnim()
	{
		// When something was won, 10 reward pieces spawn, and 1.2 s later the last three fly to
		// the balance labels.
		if(currGold >0 || currStone >0)
		{
			SoundsManager.PlayChipsDropSound();
			StartCoroutine(deleyAnim());
			FrameDelayCall.AddTime(delegate {
				
				if(TurnTable.intance == null)
				{
					return;
				}
				StartCoroutine(SecondelayAnim());
				
			},1.2f);
		}
	}

	//设置动画的预制体路径为筹码或者钻石
	IEnumerator deleyAnim()
	{
		// Spawns 10 chip or stone clones 0.1 s apart, starting at scale zero. Any pieces left from
		// an earlier spin are removed first.
		var path = string.Empty;
		int len =0;
		if(currGold >0)
		{
			path = "TurnTableItemPrefabs/ChipAnimation";
			len = 10;
		}
		else if(currStone >0)
		{
			path = "TurnTableItemPrefabs/stoneAnimation";
			len = 10;
		}
		delAnimParent();
		for(int i=0;i<len;i++)
		{
			GameObject anim = FPanelHelper.CloneObj(animParent, path);
			anim.transform.localScale = Vector3.zero;
			animObjlist.Add(anim.GetComponent<TurnTableAnim>());
			if(currGold >0)
			{
				anim.GetComponent<TurnTableAnim>().Chip_Anim();
			}
			else if(currStone >0)
			{
				anim.GetComponent<TurnTableAnim>().Stone_Anim();
			}

			yield return new WaitForSeconds(0.1f);
		}
	}
	//设置筹码或者钻石的二次动画路径
	IEnumerator SecondelayAnim()
	{	
		// Targets are fixed points expressed relative to animParent.parent. Example: with the
		// parent at (10, -40), the chip target becomes (-72, -220).
		float chip_x = - 62 - animParent.parent.localPosition.x;
		float stone_x = 129 - animParent.parent.localPosition.x;
		float chip_y = - 260 - animParent.parent.localPosition.y;
		float stone_y = - 260 - animParent.parent.localPosition.y;
		Vector3 currEndPos = Vector3.zero;
		
		if(currGold > 0)
		{
			currEndPos = new Vector3(chip_x, chip_y, 0);
		}
		else if(currStone >0)
		{
			currEndPos = new Vector3(stone_x, stone_y, 0);
		}
		// The mask is disabled so the pieces can leave the masked area while flying.
		animParent.parent.GetComponent<Mask>().enabled = false;
		int len = animObjlist.Count;
		if(len>=3)
		{
			// Only the last three pieces fly; with 10 pieces these are indices 9, 8 and 7, and
			// with fewer than 3 none fly. The Count check matters because resetData can empty the
			// list during a wait.
			for (int i = len-1; i >= len - 3; i--) 
			{
    			if(animObjlist.Count>i)
				{
					animObjlist[i].GetComponent<TurnTableAnim>().stoneAnim(currEndPos);
				}
				yield return new WaitForSeconds(0.1f);
			}
		}

		// Half a second after the last piece leaves, all pieces are removed and the mask is
		// restored.
		FrameDelayCall.AddTime(delegate {
			
			delAnimParent();
			animParent.parent.GetComponent<Mask>().enabled = true;
			
		},0.5f);

	}
	
	void delAnimParent()
	{
		foreach(TurnTableAnim stoneObj in animObjlist)
		{
			Destroy(stoneObj.gameObject);
		}
		animObjlist.Clear();
	}

	//开始执行获取玩家记录
	void startSpinRecordUrl()
	{
        string url = Configs.HttpServerUrl + "/main/ajax.php?ac=turnplateLog&sessionKey=" + UserData.sessionKey;
        Debug.LogError("SpinRecordUrl--" + Configs.HttpServerUrl + "/main/ajax.php?ac=turnplateLog");
		BGHttpRequest.simpleRequest(delegate(object data) {
			if (data == null)
			{
				return;
			}
			string responeStr = data.ToString();
			Hashtable DataHt = (Hashtable)MiniJSON.jsonDecode(responeStr);
			if(DataHt == null)
			{
				return;
			}
			// The history comes from the response's data.my_log array. Old rows are removed first,
			// and the empty-state image appears only when the array is empty.
			Hashtable datas = (Hashtable)DataHt["data"];
			ArrayList recordArr = (ArrayList)datas["my_log"];
			float textY = 40.0f;
			deleRecordItem(recordParent);
            if(noImagetip !=null)
			{
				if(recordArr.Count>0)
				{
					noImagetip.SetActive(false);
				}
				else
				{
					noImagetip.SetActive(true);
				}
			}
			// Shows at most the first five entries, indices 0 to 4, each 20 units below the
			// previous one starting at y 40. Null entries are skipped but still use up an index.
			for (int i = 0; i < recordArr.Count; i++)
			{
				Hashtable entry = (Hashtable)recordArr[i];
				if (entry == null)
					continue;
				if(i > 4)
				{
					break;
				}
					string nickName = UnityEngine.WWW.UnEscapeURL(Convert.ToString(entry["nickname"]));
					// Names longer than 7 characters are cut to 6; for example, an 8-character
					// name keeps its first 6.
					if(nickName.Length > 7)
					{
						nickName = nickName.Substring(0, 6);
					}
					string value = NumberUtil.formatLongNumber(Convert.ToString(entry["changes"]));
					int changeType = Convert.ToInt32(entry["type"]);
					string createTime = FPDateUtils.getMyDate("MM-dd HH:mm", Convert.ToString(entry["created"]));
					string recordText = string.Empty;
					// Type 1 is labelled as chips and type 2 as gems. Any other type adds a row
					// with empty text.
					if(changeType == 1)
					{
						recordText = nickName +" "+Localization.instance.Get("email_receive")+" "+ value +" "+Localization.instance.Get("chip")+"  "+ createTime;
					}
					else if(changeType == 2)
					{
						recordText = nickName+" "+Localization.instance.Get("email_receive")+" "+ value +" "+Localization.instance.Get("gem")+"  "+ createTime;
					}

					GameObject recordObj = FPanelHelper.CloneObj(recordParent, "playerPrizeText");
					recordObj.transform.SetParent(recordParent);
					recordObj.transform.localPosition = new Vector3(-40, textY, 0);
					recordObj.GetComponent<Text>().text = recordText;
					recordObj.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;

					textY -= 20f;
				
			}

		},BGHttpRequest.RequestType.TEXT, url, false, false);
	}
	
	//转动的时候通知全体大厅玩家，具体话费什么，Js接收广播，然后广播js发送消息解析之后播放
	void noticeSpin(string _value,int _type)
	{
		Debuger.LogError("__________________laba:"+laba);
		if(laba == 1)
		{
			// The message is the nickname, then *, the amount, /, and the type (1 for gold, 2 for
			// stones), e.g. name*500/1.
			string str = Cyrador.Game.HallInfo.instance.player.nickname + "*" +_value+"/" +_type ;
			UnityEngine.GameObject.Find("Socket").GetComponent<ChatDataHandler>().DiamondCard_SEND_MESSAGE(str,NChatMsg.TYPE_GM);
			laba=0;
		}
	}
	
	//删除之前添加的Record内容记录
 	void deleRecordItem(Transform _trans)
	{
		if(_trans == null)
		{
			return;
		}
		var _num = _trans.childCount;
		
		// Walks backwards because DestroyImmediate removes each child at once and shifts the later
		// indices.
		for (int i=_num-1; i>=0; i--)
		{
			DestroyImmediate(_trans.GetChild(i).gameObject);
		}
	}
}
