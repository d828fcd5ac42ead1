/*
 * Checks that a GameController built by the scene loader follows scene changes. After one engine
 * step the scene is OceanBegin. A Pause raised through EventManager then becomes the current
 * scene, and OceanBegin becomes the previous one.
 */
using UnityEngine;
using Xunit;

/// <summary>The game's own scripts run through the stand-in engine as a scene joins them.</summary>
public class EngineJoinTests
{
	[Fact]
	public void GameControllerReceivesTheSceneChangeItSubscribedToOnEnable()
	{
		Engine.Reset();
		// The loader builds the scene in code: a GameController with the three objects it
		// references set on it.
		Engine.SceneLoader = name =>
		{
			GameController gc = new GameObject("GameController").AddComponent<GameController>();
			gc._mainCamera = new GameObject("MainCamera");
			gc._battleSystem = new GameObject("BattleSystem");
			gc._fishManager = new GameObject("FishManager");
		};
		Engine.LoadLevelNow("Ocean");
		Engine.Step(0.02f);
		Assert.Equal(GameController.GameScene.OceanBegin, GameController._currentGameScene);

		EventManager.ChangeGameSceneMethod(GameController.GameScene.Pause);

		Assert.Equal(GameController.GameScene.Pause, GameController._currentGameScene);
		Assert.Equal(GameController.GameScene.OceanBegin, GameController._previousGameScene);
		Check.NoErrors();
	}
}
