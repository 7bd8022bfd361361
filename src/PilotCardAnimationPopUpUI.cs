using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays what happened to received pilot cards (new card, level up, enchant) on Main3DUI's
/// pilot card stage, one after another. Server replies add to the queue (between LockForCollection
/// and UnLockForCollection, as they may come from another thread); the shown popup plays it.
/// </summary>
public class PilotCardAnimationPopUpUI : MonoBehaviour
{
	// Animation prefabs in Resources by kind of change.
	public string NewCardAnimation = "PilotCardAni_New";
	public string LevelUpAnimation = "PilotCardAni_LevelUp";
	public string EnchantAnimation = "PilotCardAni_Enchant";

	// Seconds one card's animation lasts before the next.
	public float AnimationTime = 3.0f;

	public UILabel InfoLabel;
	public GameObject SkipButton;

	public PilotCard PilotCardScript;

	class AnimationOrder
	{
		public ReceviedPilotCardInfo CardInfo;
		public List<string> AnimationList = new List<string>();
	}

	static readonly object ms_CollectionLock = new object();
	static Queue<AnimationOrder> ms_AnimationOrders = new Queue<AnimationOrder>();

	bool bIsComplete = true;
	bool bIsSkip = false;
	bool bIsBattle = false;
	bool bPlaying = false;
	float fPlayTime = 0;
	AnimationOrder m_CurrOrder = null;

	public bool IsComplete
	{
		get { return bIsComplete; }
	}

	public bool IsSkip
	{
		get { return bIsSkip; }
	}

	public static void LockForCollection()
	{
		System.Threading.Monitor.Enter(ms_CollectionLock);
	}

	public static void UnLockForCollection()
	{
		System.Threading.Monitor.Exit(ms_CollectionLock);
	}

	/// <summary>
	/// True when the received card is a known card and something happened to it: new, levelled
	/// up or enchanted.
	/// </summary>
	public static bool CheckValid(ref ReceviedPilotCardInfo info)
	{
		if (info == null)
		{
			return false;
		}
		int nIndex = info.TargetIndex != 0 ? info.TargetIndex : info.Index;
		if (!DataTable.Instance.m_mapItemPilotCardData.ContainsKey(nIndex))
		{
			return false;
		}
		return info.IsNewPCard == (int)EPilotCardChangeType.NEW
			|| info.LvUpEnd > info.LvUpBegin
			|| info.EnchantLvEnd > info.EnchantLvBegin;
	}

	/// <summary>
	/// Queues the animations of one received card in the order they happened: new card, level up,
	/// enchant. Call between LockForCollection and UnLockForCollection.
	/// </summary>
	public static void CaculateAnimationOrder(ReceviedPilotCardInfo info)
	{
		if (info == null)
		{
			return;
		}
		AnimationOrder order = new AnimationOrder();
		order.CardInfo = info;
		PilotCardAnimationPopUpUI popup = (GameManager.Instance.MainUI != null) ? GameManager.Instance.MainUI.PilotCardAniUI : null;
		if (popup == null && GameManager.Instance.BattleUI != null)
		{
			popup = GameManager.Instance.BattleUI.PilotCardAniUI;
		}
		string strNew = popup != null ? popup.NewCardAnimation : "PilotCardAni_New";
		string strLevelUp = popup != null ? popup.LevelUpAnimation : "PilotCardAni_LevelUp";
		string strEnchant = popup != null ? popup.EnchantAnimation : "PilotCardAni_Enchant";

		if (info.IsNewPCard == (int)EPilotCardChangeType.NEW)
		{
			order.AnimationList.Add(strNew);
		}
		if (info.LvUpEnd > info.LvUpBegin)
		{
			order.AnimationList.Add(strLevelUp);
		}
		if (info.EnchantLvEnd > info.EnchantLvBegin)
		{
			order.AnimationList.Add(strEnchant);
		}
		if (order.AnimationList.Count > 0)
		{
			ms_AnimationOrders.Enqueue(order);
		}
	}

	/// <summary>
	/// Opens the popup for info; bInBattle when shown over the battle result. The queued orders
	/// play from the next Update.
	/// </summary>
	public void Show(ReceviedPilotCardInfo info, bool bInBattle)
	{
		bIsBattle = bInBattle;
		bIsComplete = false;
		bIsSkip = false;
		bPlaying = false;
		m_CurrOrder = null;
		gameObject.SetActive(true);
		if (SkipButton)
		{
			SkipButton.SetActive(true);
		}
	}

	public void Hide()
	{
		StopAnimation();
		bIsComplete = true;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (bIsComplete)
		{
			return;
		}
		if (bPlaying)
		{
			fPlayTime += Time.deltaTime;
			if (fPlayTime >= AnimationTime)
			{
				StopAnimation();
			}
			return;
		}

		AnimationOrder order = null;
		LockForCollection();
		if (ms_AnimationOrders.Count > 0)
		{
			order = ms_AnimationOrders.Dequeue();
		}
		UnLockForCollection();

		if (order != null)
		{
			PlayAnimation(order);
		}
		else if (m_CurrOrder != null)
		{
			// Every queued card has played.
			bIsComplete = true;
		}
	}

	void PlayAnimation(AnimationOrder order)
	{
		m_CurrOrder = order;
		bPlaying = true;
		fPlayTime = 0;

		int nIndex = order.CardInfo.TargetIndex != 0 ? order.CardInfo.TargetIndex : order.CardInfo.Index;
		PilotCardItemInfo cardInfo;
		PilotCard.ConvertForPilotCard(nIndex, out cardInfo);
		if (cardInfo != null && order.CardInfo.LvUpEnd > 0)
		{
			cardInfo.nLevel = order.CardInfo.LvUpEnd;
		}

		if (InfoLabel && cardInfo != null)
		{
			InfoLabel.text = cardInfo.strName;
		}

		if (!bIsBattle && GameManager.Instance.MainUI && GameManager.Instance.MainUI.Main3DUI)
		{
			GameManager.Instance.MainUI.Main3DUI.ShowPilotCardAnimaion(order.AnimationList, cardInfo);
		}
	}

	void StopAnimation()
	{
		bPlaying = false;
		if (!bIsBattle && GameManager.Instance.MainUI && GameManager.Instance.MainUI.Main3DUI)
		{
			GameManager.Instance.MainUI.Main3DUI.HidePilotCardAnimation();
		}
	}

	/// <summary>
	/// Skips what is left: the queue is dropped and the popup completes.
	/// </summary>
	void PushSkipButton()
	{
		bIsSkip = true;
		LockForCollection();
		ms_AnimationOrders.Clear();
		UnLockForCollection();
		StopAnimation();
		bIsComplete = true;
	}

	void PushNextButton()
	{
		if (bPlaying)
		{
			StopAnimation();
		}
	}
}
