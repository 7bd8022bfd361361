/*
 * Fills a player record panel from PlayerInfomation and GameManager and lets the player edit a
 * victory message. Show sets every label each time the panel opens and closes the edit popup.
 * OnEditVictoryMessage sends the edited text to the server, stores the returned version in
 * GameManager, saves settings and refreshes the shortened display label.
 */
using UnityEngine;

public class MyRecordWindow : MonoBehaviour {

	public UISprite LevelMark;
	public UILabel TopContinousVictoryLabel;
	public UILabel CurrentRankLabel;
	public UILabel CurrentContinousVictoryLabel;
	public UILabel LoseCountLabel;
	public UILabel WinCountLabel;
	public UILabel PlayTime;
	public UILabel CurrentLevelLabel;
	public UIInput		VictoryMessageEditBox;
	public GameObject	EditVictoryMessagePopup;
	public UILabel		DisplayVictoryMessageLabel;

	public bool Activity;

	// Use this for initialization
	void Start () {	    
	}
	
	// Update is called once per frame
	void Update () {	    
	}

	public void Show()
	{
		gameObject.SetActive(true);
		Activity = true;

		int myLevel = PlayerInfomation.Instance.Level;
		CurrentLevelLabel.text = GameManager.Instance.GetDenominationString(myLevel);
			
		// The best streak shown is the larger of the current streak and the stored top streak, so
		// a current run of 7 over a stored 5 shows 7.
		int topConsecutiveVictory = PlayerInfomation.Instance.PVP_ConsecutiveVictory > PlayerInfomation.Instance.PVP_TopConsecutiveVictory ?
											PlayerInfomation.Instance.PVP_ConsecutiveVictory : PlayerInfomation.Instance.PVP_TopConsecutiveVictory;
		TopContinousVictoryLabel.text = topConsecutiveVictory.ToString();
		CurrentContinousVictoryLabel.text = PlayerInfomation.Instance.PVP_ConsecutiveVictory.ToString();
		LoseCountLabel.text = PlayerInfomation.Instance.TotalDefeatCount.ToString();
		WinCountLabel.text = PlayerInfomation.Instance.TotalVictoryCount.ToString();
		
		CurrentRankLabel.text = GameManager.Instance.TempPlayerInfomation.Rank.ToString();
		DisplayVictoryMessageLabel.text = GameManager.Instance.VictoryMessage;
		
		GameManager.Instance.SetLevelMarkSprite( LevelMark, PlayerInfomation.Instance.Level );

		PlayTime.text = GetPlayTime();
		
		
		HideEditVictoryMessagePopup();
	}

	/// <summary>
	/// Splits TotalPlayTime, counted in seconds, into hours, minutes and seconds: 3725 gives 1, 2
	/// and 5. Each part is followed by its unit suffix. Hours and minutes are left out when zero
	/// but seconds always appear, so 59 yields only the seconds part.
	/// </summary>
	public string GetPlayTime()
	{
		string time;
		
		int totalTime = PlayerInfomation.Instance.TotalPlayTime;
		int hour = (totalTime / 3600);
		int minute = (totalTime - (3600 * hour)) / 60;
		int second = totalTime - (3600 * hour) - (60 * minute);
		
		time = string.Empty;

		if ( hour > 0 ) {
			time = time + hour.ToString() + "시간 ";
		}
		
		if ( minute > 0 ) {
			time = time + minute.ToString() + "분 ";
		}

		time = time + second.ToString() + "초";
		
		return time;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Prefills the box with the stored message; does nothing when no popup is assigned.
	/// </summary>
	public void ShowEditVictoryMessagePopup(){
		if( EditVictoryMessagePopup ){
			VictoryMessageEditBox.text = GameManager.Instance.VictoryMessage;
			EditVictoryMessagePopup.SetActive(true);
		}
	}
	
	public void HideEditVictoryMessagePopup()
	{
		if( EditVictoryMessagePopup ) {
			EditVictoryMessagePopup.SetActive(false);
		}
	}
	
	public void OnEditVictoryMessage(){
		LogManager.ShowLog("OnEditVictoryMessage()");
		if( VictoryMessageEditBox ){
			if (GameManager.Instance.EnableGameMessage) {
				GameManager.Instance.GameMessage += "OnEditVictoryMessage( ";
                GameManager.Instance.GameMessage += VictoryMessageEditBox.text;
				GameManager.Instance.GameMessage += " )\n";
			}

			string str = VictoryMessageEditBox.text;
			// RegisterVictoryMessage takes the text by ref and may change it, so the box is
			// refreshed with the returned value before it is stored and saved.
			ServerManager.Instance.RegisterVictoryMessage(ref str);
			VictoryMessageEditBox.text = str;

			GameManager.Instance.VictoryMessage = VictoryMessageEditBox.text;

			GameManager.Instance.SaveSettings();
		}
		
		if( DisplayVictoryMessageLabel ){
			// Messages over 18 characters are cut to their first 17 and given an ellipsis, so a
			// 25-character message shows as 20 characters; messages of 18 or fewer are shown
			// whole.
			if ( GameManager.Instance.VictoryMessage.Length > 18 ) {

				string tempStr = GameManager.Instance.VictoryMessage.Remove( 17 );
				tempStr += "...";
				DisplayVictoryMessageLabel.text = tempStr;
			} else {
				DisplayVictoryMessageLabel.text = GameManager.Instance.VictoryMessage;
			}
		}

	}
}
