using UnityEngine;

/// <summary>
/// League notice popup (season end): the player's league, rank and rating.
/// </summary>
public class LeaguePopupUI : MonoBehaviour
{
	public UILabel LeagueNameLabel;
	public UILabel RankLabel;
	public UILabel RatingLabel;

	public bool GameObjectActivity = false;

	public void Show()
	{
		GameObjectActivity = true;
		gameObject.SetActive(true);
		if (LeagueNameLabel)
		{
			LeagueNameLabel.text = PlayerInfomation.Instance.RegularLeagueName;
		}
		if (RankLabel)
		{
			RankLabel.text = string.Format("{0:n0}", PlayerInfomation.Instance.RegularLeagueMyRank);
		}
		if (RatingLabel)
		{
			RatingLabel.text = string.Format("{0:n0}", PlayerInfomation.Instance.RegularLeagueMyRating);
		}
		BackButtonManager.Register(15, this);
	}

	/// <summary>
	/// The back button's step 15.
	/// </summary>
	public void Close()
	{
		GameObjectActivity = false;
		gameObject.SetActive(false);
	}

	void PushOkButton()
	{
		BackButtonManager.OnHideId(15);
		Close();
	}
}
