using UnityEngine;

/// <summary>
/// Holds the game's settings and the local player's state, and is the game's link to its
/// server: what the server must know is sent through GameServer. It lives across level loads.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager instance;

	public static float musicVolume = 1f;
	public static float soundVolume = 1f;
	public static int cachedGameQuality = 0;
	/// <summary>
	/// Beyond this distance other players are not drawn.
	/// </summary>
	public static float playerSeeDistance = 300f;
	public static bool isEditorServer = false;
	public static bool isLoggedInAsGuest = false;
	public static bool allowEffectShadows = false;
	public static bool allowEffectAdvancedTextures = true;
	public static bool allowHealthIndicator = true;
	public static bool allowedToSpawn = true;
	/// <summary>
	/// Milliseconds; the respawn delay grows with it.
	/// </summary>
	public static float yourPing = 0f;
	public static float spawnFrequency = 2f;
	public static float lastSpawnTime = 0f;
	public static int myTeamID = 1;
	public static GameModeTypes currentGameMode = GameModeTypes.SurvivalMMO;

	public IAPTargetTypes currentIAPTarget;
	[System.NonSerialized]
	public bool isPurchasing = false;

	/// <summary>
	/// Hit points an NPC's strike or the zone takes from the local player.
	/// </summary>
	public int npcDamage = 10;

	public enum PlayerStateTypes {
		Idle,
		Walking,
		Running
	}

	public enum GameModeTypes {
		SurvivalMMO,
		COOPSurvivalMMO,
		TDM,
		CTP,
		FFA
	}

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnLevelWasLoaded(int level) {
		if (AssetBundleSceneLoader.thisInstance != null) {
			AssetBundleSceneLoader.thisInstance.LoadSceneFinished();
		}
	}

	public void ApplyDamageFromNPC() {
		GlobalPlayerHealth.instance.SendMessage("PlayerDamage", npcDamage);
	}

	/// <summary>
	/// Runs once the mode's packages are in place: the local player spawns.
	/// </summary>
	public void SceneSetup() {
		GlobalPlayerHealth.instance.SpawnPlayer();
	}

	void SetVehicleType(VehicleManager.VehicleTypes passedVehicleType) {
		VehicleManager.currentVehicleType = passedVehicleType;
	}

	void PlayerHasRespawned() {
		SetVehicleType(VehicleManager.VehicleTypes.Soldier);
		GameServer.Send("PlayerHasRespawned");
	}

	void SetDeadControls() {
		GameServer.Send("SetDeadControls");
	}

	void IWasKilledByZombie(string passedKillerID) {
		GameServer.Send("IWasKilledByZombie", passedKillerID);
	}

	void ForceDisconnect() {
		GameServer.Disconnect();
	}

	public void SendCapturePointState(int passedCapturePointID, bool passedIsInRange) {
		GameServer.Send("CapturePointState", passedCapturePointID, passedIsInRange);
	}

	public void BuyPremiumCurrency(long passedCurrencyTypeID, int passedAmount, string passedItemID, string passedReceipt, string passedSignature) {
		GameServer.Send("BuyPremiumCurrency", passedCurrencyTypeID, passedAmount, passedItemID, passedReceipt, passedSignature);
	}

	public void RewardReceiptVerify(long passedTime) {
		GameServer.Send("RewardReceiptVerify", passedTime);
	}

	public static void ApplyDamageToMob(string passedMobID) {
		GameServer.Send("ApplyDamageToMob", passedMobID);
	}

	public static void KilledMob(string passedMobID) {
		GameServer.Send("KilledMob", passedMobID);
	}
}
