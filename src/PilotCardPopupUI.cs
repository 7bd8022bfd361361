using UnityEngine;

/// <summary>
/// Detail popup of a pilot card: the card, its name and level.
/// </summary>
public class PilotCardPopupUI : MonoBehaviour
{
	public PilotCard PilotCardScript;
	public UILabel NameLabel;
	public UILabel LevelLabel;

	public bool GameObjectActivity = false;

	public void Show(int nPilotCardIndex)
	{
		PilotCardItemInfo info;
		if (!PilotCard.ConvertForPilotCard(nPilotCardIndex, out info))
		{
			return;
		}
		GameObjectActivity = true;
		gameObject.SetActive(true);
		if (PilotCardScript)
		{
			PilotCardScript.Show(ECardDisplayType.ECDP_PILOTUI, info);
		}
		if (NameLabel)
		{
			NameLabel.text = info.strName;
		}
		if (LevelLabel)
		{
			LevelLabel.text = info.nLevel.ToString();
		}
		BackButtonManager.Register(1, this);
	}

	/// <summary>
	/// The back button's step 1.
	/// </summary>
	public void Close()
	{
		GameObjectActivity = false;
		gameObject.SetActive(false);
	}

	void PushCloseButton()
	{
		BackButtonManager.OnHideId(1);
		Close();
	}
}
