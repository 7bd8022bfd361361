using UnityEngine;

/// <summary>
/// After a lost streak: offers to revive the consecutive victories (with gold or medals) for a
/// limited time.
/// </summary>
public class RebirthPopup : MonoBehaviour
{
	public UILabel DescLabel;
	public UILabel TimeLabel;
	public float LimitTime = 10.0f;

	public bool GameObjectActivity = false;

	float RemainTime = 0f;

	void Update()
	{
		if (!GameObjectActivity)
		{
			return;
		}
		RemainTime -= Time.deltaTime;
		if (TimeLabel)
		{
			TimeLabel.text = Mathf.Max(0, (int)Mathf.Ceil(RemainTime)).ToString();
		}
		if (RemainTime <= 0f)
		{
			BackButtonManager.OnHideId(20);
			Close();
		}
	}

	public void Show()
	{
		GameObjectActivity = true;
		gameObject.SetActive(true);
		BackButtonManager.Register(20, this);
	}

	/// <summary>
	/// Restarts the time limit and shows the streak that can come back.
	/// </summary>
	public void Reset()
	{
		RemainTime = LimitTime;
		if (DescLabel)
		{
			DescLabel.text = string.Format(StringDictionary.GetString("연승부활"), PlayerInfomation.Instance.PVP_LastConsecutiveVictory);
		}
	}

	/// <summary>
	/// The back button's step 20.
	/// </summary>
	public void Close()
	{
		GameObjectActivity = false;
		gameObject.SetActive(false);
	}

	void PushGoldButton()
	{
		BackButtonManager.OnHideId(20);
		Close();
		ServerManager.Instance.RebirthVictoryCount(true);
	}

	void PushMedalButton()
	{
		BackButtonManager.OnHideId(20);
		Close();
		ServerManager.Instance.RebirthVictoryCount(false);
	}

	void PushCancelButton()
	{
		BackButtonManager.OnHideId(20);
		Close();
	}
}
