/// <summary>
/// Shield mark over the battle screen while a missile shield holds; it fades out by itself, as the
/// injury flash does.
/// </summary>
public class ShieldEffect : InjuryEffect
{
}
