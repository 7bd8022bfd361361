/// <summary>
/// Back button ids of whole screens; each is the case of BackButtonManager.Back that closes it.
/// </summary>
public enum SCENE_ID
{
	MAIL = 23,
}
