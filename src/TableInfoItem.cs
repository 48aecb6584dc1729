/*
 * Represents one room row. setRoomInfo binds a RoomInfo's fields one-way to the setter properties,
 * which fill the labels, entry range, banker limit, online slider and state text. Each instance
 * adds itself to the static items list in Awake and removes itself on destroy. activeItem uses
 * that list to highlight the selected row, and a second click on an enterable selected row selects
 * the room and enters the game. Update disables the collider of rows that lie outside the visible
 * band.
 */
using System;
using System.Collections;
using hs.framework.data.binding;
using UnityEngine;
using System.Collections.Generic;
using Cyrador.Game;

public class TableInfoItem : MonoBehaviour
{
	private RoomInfo _info;
	public int index;
	public static int currentIndex =-1 ;
	public static List<TableInfoItem> items = new List<TableInfoItem>();
	public UILabel focusedLabel;
	public UIPanel roomSelectPanel;
	/// <summary>
	/// Each setter below is a binding target named in setRoomInfo. Several ignore the incoming
	/// value and read _info instead.
	/// </summary>
	public string setName{
		set{
			name.Text = value;
		}
	}
	public UILabel name;
	public GameObject bg;
	/// <summary>
	/// The label is formatted from _info as "min~max", for example "100~2000". setBaseChip writes
	/// the same label, so whichever binding fires last shows.
	/// </summary>
	public int  minBringChip{
		set{
			enterCondition.Text = _info.minBringChip+"~"+_info.maxBringChip;
		}
	}
	public UISprite ilock;
	public UILabel enterCondition;
	public int setRoomId
	{
		set	
		{
			id.Text = _info.id;
		}	
	}
	public UILabel id;
	public int setRoombetleast{
		set{
			betleast.Text = value.ToString();
		}
	}
	
	public UILabel betleast;
	public string setBaseChip{
		set{
			enterCondition.Text = value;
		}
	}
	public int setminbosscoin {
		set{
			bankerLimit.Text = NumberUtil.formatLongNumber(value.ToString(),4);
		}
	}
	public UILabel bankerLimit;
	public int setOnlinenum {
		set{
			
			setState();
			// Fill fraction is onlineNum / onlineMaxNum, so 30 of 60 fills half the slider.
			onlineSlider.sliderValue =(float)_info.onlineNum /(float)_info.onlineMaxNum;
		}
	}
	public UILabel onlineNum;
	
	public int setOnlineMaxnum {
		set{
			roomMax.Text = value.ToString();
		}
	}
	public UILabel roomMax;
	public UILabel state;
	public UISlider onlineSlider;
	void Awake(){
		roomSelectPanel=GameObject.Find("RoomSelectPanel").GetComponent<UIPanel>();
		ilock.depth = 3;
		ilock.gameObject.active = false;
		bg.GetComponent<UISprite>().alpha = 0;
items.Add(this);
	}
	
	void Start(){
		// The slider snaps to 50 steps.
		onlineSlider.numberOfSteps = 50;
	}
	
	void Destory(){
		items.Remove(this);
	}
	
	void OnDestroy(){
		Destory();
	}
	
	void Update(){
		if (Base.IOS_IPHONE) {
			try {
				// On iPhone the collider stays enabled only while the row's y plus its
				// grandparent's y lies between -200 and 40. Exceptions, such as a missing parent,
				// are swallowed.
				if ((this.gameObject.transform.localPosition.y
					+ this.gameObject.transform.parent.parent.localPosition.y - 40) > 0
					|| (this.gameObject.transform.localPosition.y
					    + this.gameObject.transform.parent.parent.localPosition.y) < -200) {
					this.gameObject.GetComponent<BoxCollider>().enabled = false;
					return;
				} else {
					this.gameObject.GetComponent<BoxCollider>().enabled = true;
				}
			} catch (Exception e) {
				
			}
		} else if (Base.IOS_IPAD||Base.PC) {
			try {
				// On iPad and PC the parent's y is used, and the enabled band runs from -60 minus
				// the clip height up to -50.
				if ((this.gameObject.transform.localPosition.y 
					+ this.gameObject.transform.parent.localPosition.y + 50) > 0
					|| (this.gameObject.transform.localPosition.y 
					    + this.gameObject.transform.parent.localPosition.y) < -60 - roomSelectPanel.clipRange.w) {
					this.gameObject.GetComponent<BoxCollider>().enabled = false;
					return;
				} else {
					this.gameObject.GetComponent<BoxCollider>().enabled = true;
				}
			} catch (Exception e) {
				
			}
		}
	}
	
	public static void activeItem(int m_Index){
		// A second click on the selected row enters the room if it can be afforded. Otherwise the
		// selection moves, rows are highlighted, and on iPad or PC the cover flow follows.
		// currentIndex starts at -1, so the first click always selects.
		if(currentIndex == m_Index && TabelInfoScript.canEnter(currentIndex)){
			RoomData.selectRoom(currentIndex);
			GameObject.Find("Socket").GetComponent<BlackJackSocketHandler>().autoSendPkey();
			Global.goToGame();
		}else{
				currentIndex = m_Index;
				foreach(TableInfoItem item in items){
					item.setSelectActive(m_Index == item.index);
				}
			if(Base.IOS_IPHONE){
				
			}else if(Base.IOS_IPAD||Base.PC){
				GameObject.Find("CoverFlow").GetComponent<newcoverflow>().moveSlider(currentIndex);
			
			}
		}
			
	}
	
	public void setSelectActive(bool act){
		if(act){
		bg.GetComponent<UISprite>().alpha = 1;
		}
		else{
		bg.GetComponent<UISprite>().alpha = 0;
		}
	}
	
	
	public void setRoomInfo(RoomInfo roominfo){
		// The previous RoomInfo is unbound first, so its later changes no longer reach this row
		// after rebinding.
		if(_info!=null){
			Binding.unbind(_info,this);
		}
		_info = roominfo;
		Binding.bind(_info ,this, new Hashtable{
			{"rid","setRoomId"},
			{"tableName","setName"},
			{"betLeast","setRoombetleast"},
			{"baseChip","setBaseChip"},
			{"minbosscoin","setminbosscoin"},
			{"onlineNum","setOnlinenum"},
			{"minBringChip","minBringChip"}
			},BindingMode.ONE_WAY);
		
	}
	void OnClick(){
		activeItem(index);
	}
	
	public void setState(){
		
		float onLine = _info.onlineNum;
		float onLineMax =_info.onlineMaxNum;
		// A zero maximum leaves the state text unchanged. Above 0.95 the room is full and below
		// 0.5 it is idle: 59/60 reads full, 48/60 busy and 20/60 idle.
		if(onLineMax == 0) return;
		if(onLine/onLineMax > 0.95){
			state.Text = LangPack.getLang("full","");
		}else if(onLine / onLineMax <0.5){
			state.Text = LangPack.getLang("idle","");
		}
		else state.Text = LangPack.getLang("busy","");
	}
}
