// Stand-in for NGUI's UIFont: a font that labels refer to. It keeps the dynamic font, its size,
// style and line spacing; MarkAsDirty asks labels to rebuild, which here draws nothing.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public Font dynamicFont;
	public int dynamicFontSize = 16;
	public FontStyle dynamicFontStyle = FontStyle.Normal;
	public int verticalSpacing = 0;

	public int size
	{
		get { return dynamicFontSize; }
	}

	/// <summary>
	/// Labels using this font would rebuild their geometry; there is none to rebuild.
	/// </summary>
	public void MarkAsDirty()
	{
	}
}
