// Stand-in for NGUI's UIInput: an editable text field. It keeps the text and shows it on its
// label when it has one. Text typed on the device's keyboard comes as OnInput (`send NAME OnInput
// TEXT`): as a phone's keyboard hands it over, it is the field's whole text.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = (value != null) ? value : "";
			if (label != null)
				label.text = mText;
		}
	}

	void OnInput(string input)
	{
		text = input;
	}
}
