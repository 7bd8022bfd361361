using UnityEngine;

/// <summary>
/// Nickname entry of a new player. OK asks to confirm ("TryNicknameSetting" popup), then
/// TryToSetNickname sends it; the screen stays until the server accepts a name, and
/// GameObjectActivity tells the login flow when it is done.
/// </summary>
public class InputNicknameUI : MonoBehaviour
{
	public UIInput NicknameInput;
	public UILabel InfoLabel;

	public int MinLength = 2;
	public int MaxLength = 12;

	public bool GameObjectActivity = false;

	public void Show()
	{
		GameObjectActivity = true;
		gameObject.SetActive(true);
		if (NicknameInput)
		{
			NicknameInput.text = string.Empty;
		}
		if (InfoLabel)
		{
			InfoLabel.text = StringDictionary.GetString("닉네임을입력하세요");
		}
	}

	public void Hide()
	{
		GameObjectActivity = false;
		gameObject.SetActive(false);
	}

	string GetNickname()
	{
		return (NicknameInput != null && NicknameInput.text != null) ? NicknameInput.text.Trim() : string.Empty;
	}

	void PushOkButton()
	{
		string strNickname = GetNickname();
		if (strNickname.Length < MinLength || strNickname.Length > MaxLength)
		{
			SetInfo(string.Format(StringDictionary.GetString("닉네임은{0}자에서{1}자까지입니다"), MinLength, MaxLength));
			return;
		}
		GameManager.Instance.MainUI.StartSmallopupUI("TryNicknameSetting", string.Format(StringDictionary.GetString("{0}으로하시겠습니까"), strNickname), true);
	}

	/// <summary>
	/// Sends the name; on success the screen closes, else it says why.
	/// </summary>
	public void TryToSetNickname()
	{
		string strResult = ServerManager.Instance.SetPlayerNickName(GetNickname());
		switch (strResult)
		{
		case "ERROR":
			SetInfo(StringDictionary.GetString("닉네임설정에실패했습니다"));
			break;
		case "SPCHAR":
			SetInfo(StringDictionary.GetString("특수문자는사용할수없습니다"));
			break;
		case "SLANG":
			SetInfo(StringDictionary.GetString("사용할수없는닉네임입니다"));
			break;
		case "DUPLICATE":
			SetInfo(StringDictionary.GetString("이미사용중인닉네임입니다"));
			break;
		default:
			PlayerInfomation.Instance.Nickname = strResult;
			Hide();
			break;
		}
	}

	void SetInfo(string strInfo)
	{
		if (InfoLabel)
		{
			InfoLabel.text = strInfo;
		}
	}
}
