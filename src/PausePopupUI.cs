/*
 * Pause menu that is shown and hidden by toggling its game object. Every button first hides the
 * menu and unpauses the game. Retry and home then run the same steps: GameOver, end the battle
 * scene and open the lobby UI.
 */
using UnityEngine;

public class PausePopupUI : MonoBehaviour
{
	public UIButton ContinueButton = null;
	public UIButton RetryButton = null;
	public UIButton GoHomeButton = null;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
	
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void OnClickCoutinueButton()
	{
		Hide();
		GameManager.Instance.Unpause();
	}

	/// <summary>
	/// Identical to OnClickGoHomeButton; both end in the lobby rather than restarting the battle.
	/// </summary>
	public void OnClickRetryButton()
	{
		Hide();
		GameManager.Instance.Unpause();
		GameManager.Instance.GameOver(false, false, true);
		GameManager.Instance.EndBattleScene();
		GameManager.Instance.MainUI.StartLobbyUI();
	}

	public void OnClickGoHomeButton()
	{
		Hide();
		GameManager.Instance.Unpause();
		GameManager.Instance.GameOver(false, false, true);
		GameManager.Instance.EndBattleScene();
		GameManager.Instance.MainUI.StartLobbyUI();
	}
}
