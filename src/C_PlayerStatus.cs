/// <summary>
/// Player states told to the P2P server (NetworkManager.NotifyChangeStatus takes an int).
/// </summary>
public static class C_PlayerStatus
{
	// In the lobby screens, as after a battle (GameManager.EndBattleScene sends 1).
	public const int Menu = 1;
}
