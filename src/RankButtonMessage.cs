/*
 * Button message holding a rank index and stage; its OnClick body is empty.
 */
using UnityEngine;

public class RankButtonMessage : UIButtonMessage
{
	public int RankIndex = 1;
	public AircraftDisplayStage AircraftDisplayStage;

	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
		}
	}
}
