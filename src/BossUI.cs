/*
 * Plays a boss-stage conversation over the player and enemy portraits, one scene entry at a time.
 * Show resets the position to the first entry, loads both portraits and starts the SceneProcess
 * coroutine. The coroutine skips entries of the wrong phase and keeps showing the current matching
 * entry until PushBubbleBox advances the shared sequenceNumber. Once the list is used up it calls
 * Hide, which stops the coroutine, deactivates the object and records the current stage index in
 * GameManager before saving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossUI : MonoBehaviour
{
	/// <summary>
	/// Index into pSceneData; SceneProcess reads it each frame, and only it or PushBubbleBox moves
	/// it forward.
	/// </summary>
	private int sequenceNumber;

	private List<SceneData> pSceneData = new List<SceneData>();

	// 플레이어 캐릭터 이미지
	public UITexture PlayerImageTexture;
	// 상대방 캐릭터 이미지
	public UITexture EnemyImageTexture;

	/// <summary>
	/// Serializable so each speaker's bubble parts can be set in the Inspector.
	/// </summary>
	[System.Serializable]
	public class BubbleBox
	{
		// 말풍선 박스
		public GameObject BubbleBoxObject;
		// 말풍선 박스 배경
		public UISprite BubbleBoxBG; 
		// 대사 내용
		public UILabel ConversationLabel;
		// 화자의 이름
		public UILabel ChracterNameLabel;

		public void SetName(string name)
		{
			ChracterNameLabel.text = name;
		}

		public void SetConversation(int ConversationStringIndex)
		{
			string sString = StringDictionary.GetString(ConversationStringIndex);
			string sSeparator = "{0}";
			// The nickname goes in at each "{0}" of the line.
			string[] stringList;
			stringList = sString.Split(new string[] { sSeparator }, System.StringSplitOptions.None);
			int ListLenth = stringList.Length;
			string DisplayString = null;
			// For "Hi {0}, go {0}!" the split gives "Hi ", ", go " and "!"; the first piece is
			// kept as-is and the nickname is put before each later piece, giving "Hi Nick, go
			// Nick!".
			int cnt = 1;
			// A line without "{0}" is shown unchanged.
			if (ListLenth > cnt)
			{
				foreach (string item in stringList)
				{
					cnt++;
					if (cnt == 2)
						DisplayString = item;
					else				
						DisplayString += PlayerInfomation.Instance.Nickname + item;
				}
			}
			else
			{
				DisplayString = sString;	
			}


			ConversationLabel.text = DisplayString;
		}
	}


	public BubbleBox PlayerBubbleBox = new BubbleBox();
	public BubbleBox EnemyBubbleBox = new BubbleBox();

	private void Start()
	{

	}

	private void Update()
	{
	
	}
	
	/// <summary>
	/// IsStart picks whether the entries typed "START" or "END" are played.
	/// </summary>
	public void Show(List<SceneData> _pSceneData, bool IsStart)
	{
		gameObject.SetActive(true);
		GameObjectActivity = true;

		sequenceNumber = 0;
		pSceneData = _pSceneData;

		
		//상대방 캐릭터이미지 세팅.
		SetCharacterImage(PlayerInfomation.Instance.EquipPCard , GameManager.Instance.mBossState.BossFighterIndex , GameManager.Instance.mBossState.BossResource);

		StartCoroutine(SceneProcess(IsStart));
	}

	/// <summary>
	/// Falls back to built-in default textures when the player card or the enemy fighter has no
	/// resource.
	/// </summary>
	private void SetCharacterImage(int PlayerCharacterIndex , int EnemyCharacterIndex , string strBossResource)
	{
		string sPlayerResource = null;

		CItemPilotCard mItemPilotCard = null;
	
		#region 보통 상황엔 리소스를 그대로 쓰면 됨.
		if (DataTable.Instance.m_mapItemPilotCardData.ContainsKey(PlayerCharacterIndex))
		{
			mItemPilotCard = DataTable.Instance.m_mapItemPilotCardData[PlayerCharacterIndex];
			sPlayerResource = mItemPilotCard.Cresource;
		}
		else
		{
			sPlayerResource = "ui_npc_player_m_01";
		}

		if((bool)PlayerImageTexture)
		{
			PlayerImageTexture.gameObject.SetActive(true);
			Object mTextureObject = Resources.Load(sPlayerResource);
			PlayerImageTexture.mainTexture = (Texture)mTextureObject;

			// A ReversalType of 1 turns the portrait 180 degrees about the Y axis, which mirrors
			// it horizontally.
			if (mItemPilotCard != null && mItemPilotCard.ReversalType == 1)
			{
				PlayerImageTexture.gameObject.transform.rotation = Quaternion.AngleAxis(180, new Vector3(0,1,0));
			}
			else
			{
				PlayerImageTexture.gameObject.transform.rotation = Quaternion.identity;
			}
		}
		#endregion
		// 보스는 똑같이 리소스를 쓰되 defalt 이미지는 다르게 쓰자.
		string sEnemyResource = null;

		// A boss resource given by the boss state wins over the fighter table lookup.
		if(strBossResource != null)
		{
			sEnemyResource = strBossResource;
		}
		else
		{
			if (DataTable.Instance.m_mapItemFighter.ContainsKey(EnemyCharacterIndex))
			{
				sEnemyResource = DataTable.Instance.m_mapItemFighter[EnemyCharacterIndex].Cresource;
			}
			if (sEnemyResource == null || sEnemyResource == string.Empty)
			{
				sEnemyResource = "ui_npc_boss_01";
			}
		}

		if((bool)EnemyImageTexture)
		{
			EnemyImageTexture.gameObject.SetActive(true);
			Object mTextureObject = Resources.Load(sEnemyResource);

			if((bool)EnemyImageTexture)
			{
				EnemyImageTexture.mainTexture = (Texture)mTextureObject;
			}
		}
	}
	
	/// <summary>
	/// Set true by Show and false by Hide.
	/// </summary>
	public bool GameObjectActivity;
	/// <summary>
	/// Coroutines are stopped first so SceneProcess cannot call Hide again.
	/// </summary>
	public void Hide()
	{
		StopAllCoroutines();

		GameObjectActivity = false;
		gameObject.SetActive(false);

		//사용한 컨셉트 튜토리얼 정보 저장.
		GameManager.Instance.lstConfirmMSConversation.Add(GameManager.Instance.iStageIndex);
		GameManager.Instance.SaveConfirmReferenceInfo();
	}
	
	/// <summary>
	/// Waits one frame per pass, so a matching entry is shown again every frame until PushBubbleBox
	/// moves past it.
	/// </summary>
	IEnumerator SceneProcess(bool IsStart)
	{

		while(sequenceNumber < pSceneData.Count)
		{
			if(IsStart && pSceneData[sequenceNumber].SceneType == "START")
			{
				SetBubbleBoxState(pSceneData[sequenceNumber]);
			}
			else if(!IsStart && pSceneData[sequenceNumber].SceneType == "END")
			{
				SetBubbleBoxState(pSceneData[sequenceNumber]);

			}
			else
			{
				// Entries of the other phase are skipped without waiting for input.
				sequenceNumber++;
			}
			
			yield return null;
		}

		Hide();
	}

	/// <summary>
	/// The speaker's portrait is drawn at full colour and the listener's is drawn at half
	/// brightness.
	/// </summary>
	public void TurnOnPlayerBubbleBox()
	{
		PlayerBubbleBox.BubbleBoxObject.SetActive(true);
		EnemyBubbleBox.BubbleBoxObject.SetActive(false);

		PlayerImageTexture.color = new Color(1f, 1f, 1f, 1f);
		EnemyImageTexture.color = new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	public void TurnOnEnemyBubbleBox()
	{
		PlayerBubbleBox.BubbleBoxObject.SetActive(false);
		EnemyBubbleBox.BubbleBoxObject.SetActive(true);

		EnemyImageTexture.color = new Color(1f, 1f, 1f, 1f);
		PlayerImageTexture.color = new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	/// <summary>
	/// ConversationState values other than Enemy and Player leave the bubbles unchanged.
	/// </summary>
	public void SetBubbleBoxState(SceneData mCurrentSceneData)
	{
		switch(mCurrentSceneData.ConversationState)
		{
		case ConversationState.Enemy:
			//상대방이 말하고 있는 말풍선 선택
			TurnOnEnemyBubbleBox();
			// With Condition "Stage", the name comes from the current stage's pilot, not from the
			// entry's CharacterIndex.
			if("Stage" == mCurrentSceneData.Condition)
			{
				string NameString = StringDictionary.GetString(DataTable.Instance.m_dicMissionStageData[GameManager.Instance.iStageIndex].PilotNameID);
				EnemyBubbleBox.SetName(NameString);
			}
			else
			{
				string NameString = StringDictionary.GetString(DataTable.Instance.m_mapItemFighter[mCurrentSceneData.CharacterIndex].NameID);
				EnemyBubbleBox.SetName(NameString);
			}

			EnemyBubbleBox.SetConversation(mCurrentSceneData.Speech);
			break;
		case ConversationState.Player:
			//플레이어가 말하고 있는 말풍선 선택.
			TurnOnPlayerBubbleBox();
			PlayerBubbleBox.SetName(PlayerInfomation.Instance.Nickname);
			PlayerBubbleBox.SetConversation(mCurrentSceneData.Speech);
			break;
		}
	}
	
	/// <summary>
	/// Logs the entry count and the current entry's Index before advancing, and the coroutine shows
	/// the next entry on its next frame.
	/// </summary>
	public void PushBubbleBox()
	{
		LogManager.ShowLogWarning("sequenceNumber:" + pSceneData.Count + " , " + pSceneData[sequenceNumber].Index);
		++sequenceNumber;
	}
}
