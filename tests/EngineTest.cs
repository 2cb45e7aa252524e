using UnityEngine;
using Xunit;

// The game keeps much static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and the game's statics at their defaults.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineHost.Reset();
		GameManager.cachedGameQuality = 0;
		GameManager.isEditorServer = false;
		GameManager.isLoggedInAsGuest = false;
		GameManager.allowHealthIndicator = true;
		GameManager.allowEffectAdvancedTextures = true;
		GameManager.soundVolume = 1f;
		GameManager.musicVolume = 1f;
		GameManager.yourPing = 0f;
		GameManager.myTeamID = 1;
		GameManager.currentGameMode = GameManager.GameModeTypes.SurvivalMMO;
		VehicleManager.currentFPSPlayer = null;
		VehicleManager.currentVehicleType = VehicleManager.VehicleTypes.None;
		AudioManager.musicEnabled = false;
	}

	protected static GameObject Obj(string name, Vector3 position = default, string tag = "Untagged", GameObject parent = null)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.position = position;
		return g;
	}

	protected static TextMesh Label(string name) => Obj(name).AddComponent<TextMesh>();

	/// <summary>The running game's object: GameManager with the vehicle manager, menus and HUD.</summary>
	protected static GameObject Game()
	{
		GameObject game = Obj("GameManager");
		game.AddComponent<GameManager>();
		game.AddComponent<VehicleManager>();
		game.AddComponent<GameManagerMenu>();
		game.AddComponent<HUDManager>().healthLabel = Label("HealthText");
		game.AddComponent<PlayManager>().deployLabel = Label("DeployText");
		game.AddComponent<MenuManager>().popUpLabel = Label("PopUpText");
		game.AddComponent<CustomizeManager>();
		return game;
	}

	/// <summary>The "Player"-tagged local player with its health and overlay; needs Game() first.</summary>
	protected static GlobalPlayerHealth Player(Vector3 position)
	{
		GameObject player = Obj("Player", position, "Player");
		player.AddComponent<AudioSource>();
		GlobalPlayerHealth health = player.AddComponent<GlobalPlayerHealth>();
		health.guiHealthOnCamera = Obj("GUIHealthOnCamera");
		health.guiHealthOnCamera.AddComponent<GUITexture>();
		return health;
	}

	protected static void Run(float seconds) => EngineHost.Run(seconds);
}
