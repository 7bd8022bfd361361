using System;
using UnityEngine;

/// <summary>
/// One line of the friends' weekly ranking.
/// </summary>
public class RankUserInfo
{
	public int Rank;
	public int BestScore;
	public int Level;
	public string UserUniqueID = string.Empty;
	public string UserNickName = string.Empty;
	public Texture UserProfileImageTexture;
	public int FighterIndex;
	public int SkinIndex;
	public int TurretIndex;
	public int GiftSwitch = 1;
	public bool IsMine;
	// When the next fuel gift to this user may go.
	public DateTime SentDt = DateTime.MinValue;
}
