using UnityEngine;

/// <summary>
/// Terms of service of a player who has not read them, shown at login (GameManager); the login
/// goes on once this object is inactive. Agreeing tells the server (Confirm_Tos).
/// </summary>
public class TermsOfService : MonoBehaviour
{
	void PushAgreeButton()
	{
		ServerManager.Instance.Confirm_Tos();
		PlayerInfomation.Instance.TosRead = 1;
		gameObject.SetActive(false);
	}
}
