using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>The Aquarium: the caught aquarium fish swim under research; a tap on one collects its prize.</summary>
		static void Aquarium()
		{
			DataLayer();
			LoadingScreen();

			GameObject fishManager = SceneKit.Obj("FishManager");
			fishManager.Add<FishManager>();
			GameObject controller = SceneKit.Obj("GameController");
			controller.Add<GameController>()._fishManager = fishManager;

			InGameUI();

			GameObject aquarium = SceneKit.Obj("Aquarium");
			FishAquariumManager manager = aquarium.Add<FishAquariumManager>();
			manager._fishContainer = aquarium.Child("FishContainer").transform;
			manager.popUpFasten = aquarium.Child("PopUpFasten");
			manager.popUpText = manager.popUpFasten.Child("Text").Add<UnityEngine.UI.Text>();
			manager.popUpFasten.Child("YesButton").Button(manager, "PopUpYesConfirm");
			manager.popUpFasten.Child("NoButton").Button(manager, "PopUpNoConfirm");
			aquarium.Child("Reward").Add<AquariumReward>();
			aquarium.Child("Rewards").Add<UIRewards>();
			UIAquarium back = aquarium.Add<UIAquarium>();
			aquarium.Child("BackButton").Button(back, "BackToTown");
			// The help pages, shown as the scene opens (nothing keeps a flag for them); a tap on the dialog turns the page.
			AquariumTutorial tutorial = Rect<AquariumTutorial>("AquariumTutorial", aquarium);
			tutorial.dialogBox = Rect<UnityEngine.UI.Text>("DialogText", tutorial.gameObject);
			Press(tutorial.gameObject, "AquariumTutorialDialog", tutorial.OnClick);
		}
	}
}
