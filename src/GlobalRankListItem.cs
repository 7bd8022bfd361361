/*
 * Shows one row of the global ranking (nickname, level mark, rank, score, top-10 emblem). Under a
 * UIDraggablePanel, it also turns its own widgets on and off depending on whether the row lies
 * near the panel's clip area. Start caches the row's bounds relative to the panel and disables all
 * child widgets. Update then calls CheckBounds every frame, which enables them again once the row
 * is within one row height of the visible region.
 */
using UnityEngine;
using System.Collections;

public class GlobalRankListItem : MonoBehaviour {

	// 캐릭터 레벨 등급
	public UISprite LevelSprite;
	// 등급 마크
	public UISprite EmblemSprite;
	// 캐릭터 레벨
	public UILabel LevelLabel;
	// 캐릭터 닉네임
	public UILabel UserNickNameLabel;
	// 캐릭터 랭킹
	public UILabel RankLabel;
	// 캐릭터 점수
	public UILabel ScoreLabel;

	//--------------------------------------
	public string UserId;
	public string UserNickName;
	public int Level = 0;
	public int Score = 0;
	public int Rank = 0;

	//--------------------------------------
	// 마크 레벨
	public UILabel EmblemLabel;

	//Menu List Scrolling에 사용하는 변수 == START == 
	private UIPanel DragPannel;
	/// <summary>
	/// Row bounds in the panel's space, measured once in Start; later moves of the row relative to
	/// the panel are not picked up.
	/// </summary>
	private Bounds DesiredBounds;
	/// <summary>
	/// Lets CheckBounds walk the widget list only when visibility flips, not every frame.
	/// </summary>
	private bool IsRendering = false;
	//Menu List Scrolling에 사용하는 변수 == END ==

	//-------------------------------------
	// 선택 액자
	public UISprite BackgroundOnSprite;

	//============================
	IEnumerator Start () {
		//Menu List Scrolling ========
		UIDraggablePanel DragablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		// Without a draggable parent, DragPannel stays null, the widgets stay enabled and
		// CheckBounds does nothing.
		if(DragablePanel != null) {
			DragPannel = DragablePanel.panel;
			DesiredBounds = NGUIMath.CalculateRelativeWidgetBounds(DragPannel.transform, transform);
			
			// Everything starts hidden; because IsRendering starts false, the first CheckBounds
			// call enables the widgets if the row is in range.
			UIWidget[] WidgetArray = gameObject.GetComponentsInChildren<UIWidget>();
			foreach(UIWidget widget in WidgetArray) {
				widget.enabled = false;
			}
		}
		//===========================
		yield return null;
	}

	//============================
	void Update () {
		CheckBounds();
	}

	//============================
	public void CheckBounds() {
		if(DragPannel != null) {
			// The offset is how far the bounds would have to move to fit inside the panel's clip
			// area. Allowing up to one row height keeps rows just past the edge drawn: for a row
			// 80 high, an offset of 50 keeps it drawn and 200 hides it.
			Vector3 ConstriantOffset = DragPannel.CalculateConstrainOffset(DesiredBounds.min, DesiredBounds.max);
			if(Mathf.Abs(ConstriantOffset.y) <= DesiredBounds.size.y) {
				if(!IsRendering) {
					//Start Rendering
					UIWidget[] WidgetArray = gameObject.GetComponentsInChildren<UIWidget>();
					foreach(UIWidget widget in WidgetArray) {
						widget.enabled = true;
					}
					IsRendering = true;
				}
			}
			else {
				if(IsRendering) {
					//Stop Rendering
					UIWidget[] WidgetArray = gameObject.GetComponentsInChildren<UIWidget>();
					foreach(UIWidget widget in WidgetArray) {
						widget.enabled = false;
					}
					IsRendering = false;
				}
			}
		}
	}

	//============================
	public void SetRankListItem(string UserId , string _UserNickname, int _Rank, int _Level, int _Score, bool bOn = false) {
		// 캐릭터 레벨 등급
		if (LevelSprite)
		{
			GameManager.Instance.SetLevelMarkSprite(LevelSprite, _Level);
		}

		// 캐릭터 레벨
		if (LevelLabel)
		{
			this.Level = _Level;
			LevelLabel.text = GameManager.Instance.GetDenominationString(this.Level);
		}

		// 캐릭터 닉네임
		if (UserNickNameLabel)
		{
			this.UserNickName = (_UserNickname == string.Empty || _UserNickname == null) ? "UnKnown" : _UserNickname;
			UserNickNameLabel.text = this.UserNickName;
		}

		// 캐릭터 순위
		if (RankLabel)
		{
			this.Rank = _Rank;

			// Zero or negative means unranked and shows a dash, and very large ranks get a fixed
			// capped string. Otherwise n0 adds group separators, so 1234567 becomes 1,234,567 in a
			// comma-grouping culture.
			if (this.Rank <= 0)
			{
				RankLabel.text = "-";
			}
			else if (this.Rank > 9999999)
			{
				RankLabel.text = "9999,999";
			}
			else
			{
				RankLabel.text = string.Format("{0:n0}", this.Rank);
			}
		}

		// 캐릭터 순위 스프라이트
		if (EmblemSprite)
		{
			//캐릭터 순위 10위 이내의 Sprite (해당 유저의 순위가 10이내일때만 적용)
			if (this.Rank > 0 && this.Rank <= 10)
			{
				EmblemSprite.gameObject.SetActive(true);
				if (EmblemLabel)
				{
					EmblemLabel.gameObject.SetActive(true);
				}

				//Set Sprite
				string SpriteName = string.Empty;
				// Ranks 1 to 3 get their own icon and hide the number label, while ranks 4 to 10
				// share one icon and show the number. This reads this.Rank, which only changes
				// when RankLabel is assigned.
				switch (this.Rank)
				{
				case 1:
					SpriteName = "GlobalRank_list_icon_1";
					if (EmblemLabel)
					{
						EmblemLabel.gameObject.SetActive(false);
					}
					break;
				case 2:
					SpriteName = "GlobalRank_list_icon_2";
					if (EmblemLabel)
					{
						EmblemLabel.gameObject.SetActive(false);
					}
					break;
				case 3:
					SpriteName = "GlobalRank_list_icon_3";
					if (EmblemLabel)
					{
						EmblemLabel.gameObject.SetActive(false);
					}
					break;
				default:
					SpriteName = "GlobalRank_list_icon_4";
					break;
				}
				EmblemSprite.spriteName = SpriteName;

				//Set Label
				if (EmblemLabel)
				{
					this.EmblemLabel.text = this.Rank.ToString();
				}
			}
			else
			{
				//10위 밖일 때
				if (EmblemLabel)
				{
					EmblemLabel.gameObject.SetActive(false);
				}
				EmblemSprite.gameObject.SetActive(false);
			}
		}
		
		if (ScoreLabel)
		{
			this.Score = _Score;
			ScoreLabel.text = string.Format("{0:n0}", this.Score);
		}
        
		// Only switches the highlight on; false leaves BackgroundOnSprite as it was.
		if (bOn)
		{
			BackgroundOnSprite.gameObject.SetActive(true);
		}
	}

}
