using UnityEngine;

/// <summary>
/// The back button's step 11: closes the game mode list it sits beside.
/// </summary>
public class GameModeMenuUI : MonoBehaviour
{
	public GameModeUI GameModeUI;

	public void Show()
	{
		BackButtonManager.Register(11, this);
	}

	public void Close()
	{
		if (GameModeUI)
		{
			GameModeUI.Hide();
		}
	}
}
