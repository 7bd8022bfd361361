using UnityEngine;

/// <summary>
/// NGUI button message that also carries the aircraft ID it represents.
/// </summary>
public class AircraftButtonMessage : UIButtonMessage
{
	public GameManager GameManager;
	
	public int AircraftID = 1;
	
	//지금 막 클릭(Clik) 하였다. (선택참조 : http://www.tasharen.com/forum/index.php?topic=26.0)
	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
		}
	}
}
