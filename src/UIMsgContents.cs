/// <summary>
/// Keys of the language pack's UI texts.
/// </summary>
public static class UIMsgContents
{
	// The HP gauge's text, with {0} the percent left.
	public const string HP_MAIN_UI = "HP_MAIN_UI";
}
