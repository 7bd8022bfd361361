// The sign-in's and the tutorials' views: a new player's nickname (InputNicknameUI), terms of
// service (TermsOfService) and choice of pilot (ChoicePilot), the intro (introAnim) and the
// tutorial's overlays (TutorialManager), its scripted first battle (TutorialUI) and its in-game
// frames (InGameTutorialSceneFrame); the popup's OK that confirms the nickname, and the stage
// screen's intro button.
using UnityEngine;

public static partial class Views
{
	// The steps that TutorialManager shows an overlay for, as category, first and last sequence
	// (step number: the category's digits, then the sequence's).
	static readonly int[][] TutorialSteps =
	{
		new[] { 101, 1, 2 }, new[] { 103, 1, 1 }, new[] { 119, 1, 1 }, new[] { 120, 1, 16 }, new[] { 121, 1, 1 },
		new[] { 122, 1, 6 }, new[] { 200, 1, 11 }, new[] { 201, 1, 16 }, new[] { 116, 1, 3 }, new[] { 125, 1, 2 },
		new[] { 105, 1, 1 }, new[] { 106, 1, 9 }, new[] { 112, 1, 1 }, new[] { 113, 1, 8 },
	};

	// The intro's cuts, one a tap.
	const int IntroCuts = 3;

	static partial void RegisterSignIn()
	{
		Prefab("InputNicknameUI", typeof(InputNicknameUI), script => Buttons(script, "PushOkButton"));
		Prefab("TermsOfService", typeof(TermsOfService), script => Buttons(script, "PushAgreeButton"));
		Prefab("ChoicePilot", typeof(ChoicePilot), script => Buttons(script, "ChoiceMalePilot", "ChoiceFeMalePilot", "ChoicePilotConfirm"));
		Prefab("introAnim", typeof(introAnim), script =>
		{
			introAnim intro = (introAnim)script;
			for (int i = 0; i < IntroCuts; i++)
			{
				introAnim.IntroItem cut = new introAnim.IntroItem();
				cut.IntroObject = Child(intro, "Cut" + i);
				cut.IntroObject.SetActive(false);
				intro.CutImageList.Add(cut);
			}
			Buttons(intro, "PushContents");
		});
		Prefab("TutorialManager", typeof(TutorialManager), script =>
		{
			TutorialManager manager = (TutorialManager)script;
			foreach (int[] steps in TutorialSteps)
			{
				for (int sequence = steps[1]; sequence <= steps[2]; sequence++)
				{
					TutorialManager.TutorialObject step = new TutorialManager.TutorialObject();
					step.tutorialindex = int.Parse(steps[0].ToString() + sequence);
					// The overlay: its text, and a tap on it goes on to the next step.
					step.TutorialTexture = Child(manager, "Tutorial" + step.tutorialindex);
					Child(step.TutorialTexture.transform, "Desc").AddComponent<UILabel>();
					Tap(step.TutorialTexture, manager.gameObject, "DoAction");
					step.TutorialTexture.SetActive(false);
					manager.TutorialTextureList.Add(step);
				}
			}
		});
		Prefab("TutorialUI", typeof(TutorialUI));
		Prefab("InGameTutorialSceneFrame", typeof(InGameTutorialSceneFrame));
	}

	static partial void SceneSignIn(SceneBuilder scene)
	{
		// The stage screen's button that plays the intro.
		Buttons(scene.Get(typeof(MissionStageUI)), "PlayIntoAni");
	}
}
