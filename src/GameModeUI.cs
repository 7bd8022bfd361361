/*
 * Declares GameModeDelegate, a base class whose empty virtual callbacks receive a
 * GameModeListItem, so subclasses override only the events they need. It also declares
 * GameModeHelpPopupUI, a popup that fills in a title and help text and registers itself with
 * BackButtonManager on Show.
 */
using UnityEngine;




public class GameModeDelegate : MonoBehaviour
{
	public virtual void OnRegister(GameModeListItem item){}
	public virtual void OnUnregister(GameModeListItem item){}
	public virtual void OnReset( GameModeListItem item ){}
	public virtual void OnPushHelpButton( GameModeListItem item  ){}
	public virtual void OnNoticeJoinRegion	( GameModeListItem item  ){}
	public virtual void OnPushBattleButton( GameModeListItem item ){}
	public virtual void OnPushRankingButton( GameModeListItem item ){}
	public virtual void OnPushConsecutiveVictoriesRevivedButton(GameModeListItem item ){}
};

public class GameModeHelpPopupUI : MonoBehaviour 
{
	public bool GameObjectActivity;
	public UILabel GameModeTitleLabel;
	public UILabel HelpMentLabel;
	
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void Show(string title, string ment)
	{
		GameObjectActivity = true;
		gameObject.SetActive(GameObjectActivity);
		
		if( null != GameModeTitleLabel )
			GameModeTitleLabel.text = title;
		
		if( null != HelpMentLabel )
			HelpMentLabel.text = ment;
		
		BackButtonManager.Register(QueueType.HelpPopupUI,this);
	}
	
	/// <summary>
	/// Close only deactivates the popup; Hide and PushCancelButton also call
	/// BackButtonManager.OnHide, which Close skips.
	/// </summary>
	public void Close()
	{
		GameObjectActivity = false;
		gameObject.SetActive(GameObjectActivity);
	}
	
	public void Hide()
	{
		BackButtonManager.OnHide();
		GameObjectActivity = false;
		gameObject.SetActive(GameObjectActivity );
	}	
	
	public void PushCancelButton() 
	{
		Hide();
	}
	
}
