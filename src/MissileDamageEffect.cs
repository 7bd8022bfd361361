/// <summary>
/// Flash over the battle screen when a missile hits the player; it fades out by itself, as the
/// injury flash does.
/// </summary>
public class MissileDamageEffect : InjuryEffect
{
}
