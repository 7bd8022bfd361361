/*
 * Shows one mission-stage entry: either a normal stage with its play count, entry cost, reward and
 * lock state, or a hidden stage with a countdown until it opens. Each setup method fills its own
 * layout and records the stage index and type. For a hidden stage, Update counts the wait down in
 * seconds and, at zero, marks the stage open and notifies MissionStageUI, while a coroutine
 * redraws the remaining time every frame. Entering a stage or opening the hidden-stage popup is
 * handed to MissionStageUI with this item or its index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MissionStageListItem : MonoBehaviour
{
	[Serializable]
	public class StageListItem
	{
		public	GameObject		StageObject;
		
		public	UILabel			StageTitle;
		public	UILabel			PlayCount;
		public	GameObject		EnterBtn;
		public	GameObject		Lock;
		public	UISprite		RewardIcon;
		public	UILabel			RewardCount;
		public	UILabel			EntryOil;		// 출격비용
		public	UISlider		PlayCountSlider;

		
	}
	
	[Serializable]
	public class HiddenStageListItem
	{
		public	GameObject		StageObject;
		
		public	UISprite		BackgroundDisable;
		public	UILabel			StageTitle;
		public	UILabel			WaitingTime;
		public	UISprite		OpenMark;
		public	UISprite		CloseMark;
		
		public	UISprite		RewardIcon;
		public	UILabel			RewardCount;

	}
	
	public	StageListItem			m_kStageListItem = new StageListItem();
	public	HiddenStageListItem 	m_kHiddenStageListItem = new HiddenStageListItem();
	
	GameObject	m_StageObject;
	/// <summary>
	/// While false, neither the countdown in Update nor the timer display runs.
	/// </summary>
	bool		m_bGameObjectActivity;
	bool		m_bChangeState;
	/// <summary>
	/// Remaining wait in seconds, reduced by Time.deltaTime each frame.
	/// </summary>
	float		m_fEntryWaitingTime;
	int			m_iIndex;
	int			m_iStageType;
	bool		m_bOpenStage;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		/////////////////////////////////
		// Hidden stage의 대기시간 갱신
		if(m_bGameObjectActivity)
		{
			// ChangeState forces one tick even when no time is left, which opens the stage at
			// once: with 0 left, the tick goes negative, is clamped to 0 and OpenHiddenStage runs.
			if(m_bChangeState || 0 < m_fEntryWaitingTime)
			{
				m_fEntryWaitingTime -= Time.deltaTime;
				if(0 >= m_fEntryWaitingTime)
				{
					m_fEntryWaitingTime = 0;
					OpenHiddenStage();
				}
				m_bChangeState = false;
			}
		}
	}


	IEnumerator 	DisplaylHiddenStageWaitingTime()
	{
		// Ends as soon as m_bGameObjectActivity turns false.
		while(m_bGameObjectActivity)
		{	
			if(m_kHiddenStageListItem.WaitingTime)
			{
				m_kHiddenStageListItem.WaitingTime.text = StringDictionary.GetString("대기시간") + GetWaitingTime();
			}
			yield return null;
		}
	}
	public	bool		GameObjectActivity
	{
		get { return m_bGameObjectActivity; }
		set { m_bGameObjectActivity = value; }
	}
	public	bool		ChangeState
	{
		get { return m_bChangeState; }
		set { m_bChangeState = value; }
	}
	public	float		EntryWaitingTime
	{
		get { return m_fEntryWaitingTime; }
		set { m_fEntryWaitingTime = value; }
	}
	
	public	int			StageIndex
	{
		get { return m_iIndex; }
		set { m_iIndex = value; }
	}
	public	int			StageType
	{
		get { return m_iStageType; }
		set { m_iStageType = value; }
	}
	public	bool		OpenStage
	{
		get { return m_bOpenStage; }
		set { m_bOpenStage = value; }
	}
	public	void		SetStageListItem(MissionStageData kData, int iPlayCount, bool bUnlock)
	{
		// 텍스트 설정
		string strStageName = StringDictionary.GetString(kData.strStageNameID);		// 스테이지 이름
		m_kStageListItem.StageTitle.text = strStageName;

		// With 3 plays and a limit of 5, the label reads "3/5" and the slider is set to 0.6.
		m_kStageListItem.PlayCount.text = iPlayCount.ToString() + "/" + kData.iCntLimit.ToString();
		// 진행률 슬라이더 값 수정
		m_kStageListItem.PlayCountSlider.sliderValue = (float)iPlayCount / kData.iCntLimit;
		LogManager.ShowLog("m_kStageListItem.PlayCountSlider.sliderValue = " + (float)iPlayCount / kData.iCntLimit);

		m_kStageListItem.EntryOil.text = "- " + kData.iEntryOil.ToString();

		// 보상세팅
		string strReward = null;
		int iRewardValue = 0;
		// Any play count above 0 selects the repeat reward instead of the first-clear one.
		GetRewardInfo(kData, iPlayCount, ref strReward, ref iRewardValue); 
		
		m_kStageListItem.RewardIcon.spriteName = GetItemSpriteName(strReward);
		m_kStageListItem.RewardCount.text = iRewardValue.ToString();
		
		m_kStageListItem.EnterBtn.gameObject.SetActive(bUnlock);
		m_kStageListItem.Lock.gameObject.SetActive(!bUnlock);
		
		// 스프라이트 활성화
		m_bGameObjectActivity = true;
		m_kStageListItem.StageObject.gameObject.SetActive(m_bGameObjectActivity);
		
		
		// Stage Index
		m_iIndex = kData.iIndex;
		m_iStageType = kData.iStageType;
		m_StageObject = (GameObject)m_kStageListItem.StageObject;
	}
	
	
	
	
	
	
	
	
	public	void		SetHiddenStageListItem(MissionStageData kData, ulong ulWaitingTime)
	{
		// 텍스트 설정
		string strStageName = StringDictionary.GetString(kData.strStageNameID);		// 스테이지 이름
		m_kHiddenStageListItem.StageTitle.text = strStageName;
		
		// 보상세팅
		string strReward = null;
		int iRewardValue = 0;
		
		//iPlayCount = 0 => 특정 보상세팅!
		GetRewardInfo(kData, 0, ref strReward, ref iRewardValue); 
		
		m_kHiddenStageListItem.RewardIcon.spriteName = GetItemSpriteName(strReward);
		m_kHiddenStageListItem.RewardCount.text = iRewardValue.ToString();

		m_fEntryWaitingTime = ulWaitingTime;
		// A wait of 0 opens the stage at once and hides the close mark.
		m_bOpenStage = (0 < m_fEntryWaitingTime) ? false : true;
		m_kHiddenStageListItem.CloseMark.gameObject.SetActive(!m_bOpenStage);
		// 스프라이트 활성화
		m_bGameObjectActivity = (ulWaitingTime == 999999) ? false : true;

		m_kHiddenStageListItem.StageObject.gameObject.SetActive(true);
		// A wait of exactly 999999 leaves the item inactive: no countdown and no timer display,
		// and the disabled background is shown.
		m_kHiddenStageListItem.BackgroundDisable.gameObject.SetActive(!m_bGameObjectActivity);

		if(m_bGameObjectActivity)
		{
			StartCoroutine(DisplaylHiddenStageWaitingTime());
		}

		// Stage Index
		m_iIndex = kData.iIndex;
		m_iStageType = kData.iStageType;
		m_StageObject = (GameObject)m_kHiddenStageListItem.StageObject;
	}
	public	void		OpenHiddenStage()
	{
		m_bOpenStage = true;
		m_kHiddenStageListItem.CloseMark.gameObject.SetActive(!m_bOpenStage);
		GameManager.Instance.MainUI.MissionStageUI.OpenHiddenStage(m_bOpenStage);
	}
	void	ShowHiddenStagePopup()
	{
		GameManager.Instance.MainUI.MissionStageUI.ShowHiddenStagePopup(m_iIndex);
	}
	void		EntryStage()
	{
		GameManager.Instance.MainUI.MissionStageUI.EntryStage(this);
	}
	
	/// <summary>
	/// Only the first entry of each reward array is used: a play count of 0 picks strFReward and
	/// iFRValue, and any other count picks strRReward and iRRValue.
	/// </summary>
	private void GetRewardInfo(MissionStageData kData, int iPlayCount, ref string strReward, ref int iRewardValue)
	{
		//첫플레이
		if(0 == iPlayCount)
		{
			strReward = kData.strFReward[0];
			iRewardValue = kData.iFRValue[0];
		}
		else
		{
			strReward = kData.strRReward[0];
			iRewardValue = kData.iRRValue[0];
		}
	}
	string		GetItemSpriteName(string strReward)
	{
		/////////////////////////////////
		// 돈, 졸업장, 경험치, 점수는 sprite가 하드코딩
		//1 : 기체
		//2 : 기체 스킨
		//3 : 아이템
		//4 : 기타(졸업장, 골드, 경험치, 점수)
		switch(strReward)
		{
		case "Gold":	return "shop_item_money";
		case "Medal":	return "shop_item_medal";
		case "G":		return "shop_item_money";
		case "M":		return "shop_item_medal";
		case "X":		return "shop_item_xp";
		case "S":		return "shop_item_score";
		default:
			int Index = 0;
			if(false == int.TryParse(strReward, out Index))
			{
				GameManager.Instance.DisplayLog(" Item Index Parsing Error");
				return null;
			}
			if(DataTable.Instance.m_mapItemBase.ContainsKey(Index))
			{
				if(DataTable.Instance.m_mapItemBase[Index].Sresource != null)
				{
					return DataTable.Instance.m_mapItemBase[Index].Sresource;
				}
				else
				{
					return "shop_button_equip_empty";
				}
			}
			//If failed to find Item, Load "Empty" Button :  Temporary Code beacause data dose not exist
			return "shop_button_equip_empty";
		}
	}
	
	
	public	string		GetWaitingTime()
	{
		if(0 >= m_fEntryWaitingTime)
		{
			return "00 : 00 : 00";
		}
		
		// The fraction is dropped, so 3725.8 becomes 3725, which is 1 h, 2 m and 5 s and prints as
		// "01 : 02 : 05"; 100 hours or more print three hour digits.
		ulong ulWaitingTime = (ulong)m_fEntryWaitingTime;
		
		ulong ulTempTime = ulWaitingTime/3600;		// 시간 분리
		ulong ulTempMinutes = (ulWaitingTime - (3600*ulTempTime))/60;		// 분 분리
		ulong ulTempSeconds = ulWaitingTime - (3600*ulTempTime) - (60*ulTempMinutes);		// 초 분리
		// format으로 변환
		string strTempTime = (ulTempTime < 10) ? "0" : "";
		strTempTime += ulTempTime.ToString();
		
		strTempTime += (ulTempMinutes < 10) ? " : 0" : " : ";
		strTempTime += ulTempMinutes.ToString();
		
		strTempTime += (ulTempSeconds < 10) ? " : 0" : " : ";
		strTempTime += ulTempSeconds.ToString();
		
		return strTempTime;
	}
}
