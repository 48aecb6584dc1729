/*
 * Rebuilds the visible lotto ranking from Hall_TopLottoValue's static data, both on Start and
 * whenever the data loader calls refreshList. Each rebuild destroys the rows it made before and
 * shows the day's total. Then, for each entry, it writes the nickname, count, stripe background
 * and rank badge into the referenced widgets before instantiating a row prefab under the grid.
 * Each row also starts an avatar request through Hall_userIMAGE with the same index.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Hall_ToplottoItemRefesh : MonoBehaviour
{
	public UISysFontLabel nickname;			//昵称

	public UILabel changes;					//赠送次数

	public UILabel Sumcahnges;				//赠送总次数

	public UILabel RankNum;             //排名

	public  UISprite Top_lottoSprite; 	//排名靠前的

	public UnityEngine.GameObject ToplottoGrid;

	public GameObject Bg;
	
	/// <summary>
	/// This is static, so rows made by any instance are destroyed on the next rebuild.
	/// </summary>
	public static List<GameObject> TopLottoItem = new List < GameObject > ();
	
	public static Hall_ToplottoItemRefesh intance = null;
	
	// Use this for initialization
	void Start ()
	{
	  //刷新item
	  refreshList();  
	}
	
	void Awake()
	{
	   intance = this;
	}
	
	//刷新实例
	public void refreshList()
	{
		if (TopLottoItem.Count > 0)
		{
		    for (int i = 0; i < TopLottoItem.Count; i ++)
			{
			    DestroyImmediate(TopLottoItem[i]);
			}
			
			TopLottoItem.Clear();
		}
		
		//刷新总数
		showLottoytotal();
		
		int len = Hall_TopLottoValue.Toplottolist.Count;
		
		for (int i = 0; i < len; i++)
		{
		    Hashtable hash = Hall_TopLottoValue.Toplottolist[i] as Hashtable;
			
			nickname.Text = Convert.ToString(hash["nickname"]);									
			
			changes.Text = Localization.instance.Get("receive") + " [FCCD4B]"+ Convert.ToString(hash["changes"]) + "[-]";
			
			// Even rows show the background, which gives alternating stripes: rows 0, 2 and 4 are
			// shaded.
			if (i % 2 == 0)
			{
			    Bg.SetActive(true);
			}
			else
			{
			    Bg.SetActive(false);
			}
			
			Rank(i);
			
			GameObject temItem = (GameObject)Instantiate(Resources.Load("Hall_TopLotttoItem"),new Vector3(0, 0, 0), Quaternion.identity);

			DestroyImmediate(temItem.GetComponent<UIPanel>());
			
			temItem.transform.parent = ToplottoGrid.transform;
			
			temItem.transform.localScale = new Vector3(1, 1, 1);

			// Rows stack downward 80 units apart, so index 3 sits at y = -240.
			temItem.transform.localPosition = new Vector3(0, -80*i, -1);

			TopLottoItem.Add(temItem);
			
			Hall_userIMAGE.intance.refreshList(i);
		}
	}
	
	private void showLottoytotal()
	{
		Sumcahnges.Text = Hall_TopLottoValue.todaysum;
	}
	
    //如果名次小于三，显示奖杯
	public void Rank(int rank)
	{ 
		// Indices 0 to 2 get a trophy sprite, for example rank 0 uses Hall_TopLotto_1. Later
		// indices show the 1-based number, so index 5 displays 6.
		switch(rank)
		{
		    case 0: 
                Top_lottoSprite.enabled = true;
			
			    Top_lottoSprite.spriteName = "Hall_TopLotto_" +(rank +1);
			
				RankNum.enabled = false;
			
			    break;
			    
			case 1: 
                Top_lottoSprite.enabled = true;
			
			    Top_lottoSprite.spriteName = "Hall_TopLotto_" +(rank +1);
			
				RankNum.enabled = false;
			
			    break;
			    
			case 2: 
                Top_lottoSprite.enabled = true;
			
			    Top_lottoSprite.spriteName = "Hall_TopLotto_" +(rank +1);
			
				RankNum.enabled = false;
				
			    break;
			    
			default:
			
			    RankNum.enabled = true;
				
				Top_lottoSprite.enabled = false;
				
				RankNum.Text = ""+(rank +1);
				
			    break;
		}
	}
}
