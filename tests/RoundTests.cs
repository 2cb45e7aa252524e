/*
 * Covers the match-round systems: music that remembers its song, asset-bundle map loading, the
 * battle-royale zone and its damage, boundaries, capture points and their labels, per-mode scene
 * packages and the level-load listener. Loader builds a game with audio and a LoadProbe, which
 * records each loaded level index and counts MapReady messages; this is how map loading is
 * observed. Zone builds a game with a player at a chosen spot and three circles, then resets hit
 * points and vehicle type so each zone test starts from 100 hit points as a soldier.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : EngineTest
{
	[Fact]
	public void Music_RemembersASongWhileOff_ResumesWhenOn_StopsWhenOff()
	{
		GameManager.musicVolume = 0.6f;
		// A manager left on an object that is destroyed at once, from an earlier level, must not
		// be the one PlaySong uses.
		GameObject unloaded = Obj("MusicOfTheLevelBefore");
		unloaded.AddComponent<AudioSource>();
		unloaded.AddComponent<GameSoundManager>();
		Object.Destroy(unloaded);
		GameObject music = Obj("Music");
		music.AddComponent<AudioManager>();
		AudioSource source = music.AddComponent<AudioSource>();
		GameSoundManager manager = music.AddComponent<GameSoundManager>();
		// While music is off the song is only remembered; enabling music plays it at the 0.6 music
		// volume.
		GameSoundManager.PlaySong("LoadingMap");
		Assert.Empty(source.played);

		AudioManager.musicEnabled = true;
		Assert.Equal("LoadingMap", manager.lastPlayedSong);
		AudioClip first = GameSoundManager.GetClip("LoadingMap");
		Assert.Equal("LoadingMap", first.name);
		Assert.Equal((first, 0.6f), source.played.Single());
		Assert.True(source.isPlaying);
		// Asking for the same song again loads a new clip object.
		GameSoundManager.PlaySong("LoadingMap");
		Assert.NotSame(first, GameSoundManager.GetClip("LoadingMap"));

		AudioManager.musicEnabled = false;
		Assert.False(source.isPlaying);
	}

	class LoadProbe : MonoBehaviour
	{
		public List<int> levelsLoaded = new List<int>();
		public int mapReady;

		void OnLevelWasLoaded(int level) { levelsLoaded.Add(level); }
		void MapReady() { mapReady++; }
	}

	static AssetBundleSceneLoader Loader(out LoadProbe probe)
	{
		// Level names go into the host's list so that loads resolve to indices.
		EngineHost.levels.AddRange(new[] { "MainAssets", "MainAssets_Deferred", "Map" });
		GameObject game = Game();
		game.AddComponent<AudioManager>();
		game.AddComponent<AudioSource>();
		game.AddComponent<GameSoundManager>();
		probe = game.AddComponent<LoadProbe>();
		AssetBundleSceneLoader loader = game.AddComponent<AssetBundleSceneLoader>();
		Run(0.02f);
		return loader;
	}

	[Fact]
	public void MapLoad_LoadsMainAssetsOnce_ThenTheMap_ThenSendsTheCachedMethod()
	{
		QualityManager.es3DesktopEnabled = true;
		AssetBundleSceneLoader loader = Loader(out LoadProbe probe);
		// The first load shows the main-assets message, then the map message after 0.2 s. It loads
		// two levels, sends MapReady once and hides the progress display.
		loader.LoadScene("Map", "MapReady");
		Assert.Equal("LOADING MAIN ASSETS", GameManagerMenu.thisInstance.processingMessage);
		Run(0.2f);
		Assert.Equal("LOADING MAP", GameManagerMenu.thisInstance.processingMessage);
		Run(0.3f);
		Assert.Equal(new[] { 1, 2 }, probe.levelsLoaded);
		Assert.Equal(1, probe.mapReady);
		Assert.False(GameManagerMenu.thisInstance.showProcessingMessageProgress);

		// A second load of the map records only the map's index, so main assets are loaded just
		// once.
		loader.LoadScene("Map", "MapReady");
		Run(0.3f);
		Assert.Equal(new[] { 1, 2, 2 }, probe.levelsLoaded);
		Assert.Equal(2, probe.mapReady);
	}

	[Fact]
	public void MapLoad_ThatThrows_DisconnectsFromTheServer_AndSendsNothing()
	{
		QualityManager.es3DesktopEnabled = false;
		AssetBundleSceneLoader loader = Loader(out LoadProbe probe);
		// An unknown map records only index 0, disconnects from the server and never sends
		// MapReady. ES3 is off here, unlike in the success test.
		loader.LoadScene("NoSuchMap", "MapReady");
		Run(0.5f);
		Assert.Equal(new[] { 0 }, probe.levelsLoaded);
		Assert.False(GameServer.isConnected);
		Assert.Equal(0, probe.mapReady);
	}

	static BattleRoyaleManager Zone(Vector3 playerAt)
	{
		BattleRoyaleManager zone = null;
		EngineHost.BuildScene(() =>
		{
			Game();
			Player(playerAt);
			zone = Obj("Zone").AddComponent<BattleRoyaleManager>();
			zone.outerCircle = Circle("OuterCircle");
			zone.stationaryOuterCircle = Circle("StationaryOuterCircle");
			zone.innerCircle = Circle("InnerCircle");
		});
		// Set after the build so that values from the scene setup don't carry in.
		GlobalPlayerHealth.hitPoints = 100f;
		VehicleManager.currentVehicleType = VehicleManager.VehicleTypes.Soldier;
		Run(0.02f);
		return zone;
	}

	static CircleController Circle(string name)
	{
		GameObject circle = Obj(name);
		// Every circle starts with scale 400 in x and y.
		circle.transform.localScale = new Vector3(400f, 400f, 1f);
		CircleController controller = circle.AddComponent<CircleController>();
		controller.gameObjectCache = circle;
		controller.transformCache = circle.transform;
		return controller;
	}

	[Fact]
	public void Zone_ShowsTheNextCircleAtOnce_ShrinksOverTheTime_AndResets()
	{
		BattleRoyaleManager zone = Zone(Vector3.zero);
		// The inner circle jumps at once to the next size and centre: scale 100 and x 50, with y 0
		// even though the centre's y is 7.
		zone.UpdateAllCircles(100f, new Vector3(50f, 7f, 50f), 10f);
		Transform inner = zone.innerCircle.transformCache;
		Assert.Equal((100f, 50f, 0f), (inner.localScale.x, inner.position.x, inner.position.y));

		// The outer circle shrinks from 400 to 100 over the 10 s passed above. It is about
		// halfway, at 250, after 5 s, and fully at 100 and x 50 after 10.1 s, while the stationary
		// circle stays at 400. Reset returns it to scale 400 at x 0.
		zone.ShrinkSafeAreaCircle();
		Transform outer = zone.outerCircle.transformCache;
		Run(5f);
		Assert.InRange(outer.localScale.x, 245f, 255f);
		Run(5.1f);
		Assert.Equal((100f, 50f), (outer.localScale.x, outer.position.x));
		Assert.Equal(400f, zone.stationaryOuterCircle.transformCache.localScale.x);

		zone.ResetAllCircles();
		Assert.Equal((400f, 0f), (outer.localScale.x, outer.position.x));
	}

	[Fact]
	public void ZoneDamage_EveryThreeSeconds_OutsideEitherCircle_NotForTheEditorCamera()
	{
		// The player stands at x 150. With the outer circle scaled to 200 it is outside and loses
		// 10 after one three-second tick. With only the stationary circle at 200 it loses another
		// 10. As the editor camera it takes nothing.
		BattleRoyaleManager zone = Zone(new Vector3(150f, 0f, 0f));
		Assert.Equal(100f, GlobalPlayerHealth.hitPoints);
		zone.outerCircle.SetScaleInstantly(200f);
		Run(3.1f);
		Assert.Equal(90f, GlobalPlayerHealth.hitPoints);
		zone.outerCircle.SetScaleInstantly(400f);
		zone.stationaryOuterCircle.SetScaleInstantly(200f);
		Run(3.1f);
		Assert.Equal(80f, GlobalPlayerHealth.hitPoints);
		VehicleManager.currentVehicleType = VehicleManager.VehicleTypes.EditorCamera;
		Run(3.1f);
		Assert.Equal(80f, GlobalPlayerHealth.hitPoints);
	}

	[Fact]
	public void Boundaries_OnlyTheMatchingSetIsActive()
	{
		BoundaryManager.currentBoundaryType = BoundaryManager.BoundaryTypes.Soldier;
		GameObject soldier = Obj("SoldierBoundaries"), helicopter = Obj("HelicopterBoundaries");
		GameObject wall = Obj("Wall", parent: soldier);
		BoundaryManager boundaries = Obj("Boundaries").AddComponent<BoundaryManager>();
		boundaries.soldierBoundaries = soldier;
		boundaries.helicopterBoundaries = helicopter;
		// Only the helicopter set stays active: the soldier set and its child wall end inactive,
		// and None leaves both sets off.
		boundaries.SetBoundaryType(BoundaryManager.BoundaryTypes.Helicopter);
		Assert.Equal((false, false, true), (soldier.activeSelf, wall.activeSelf, helicopter.activeSelf));
		boundaries.SetBoundaryType(BoundaryManager.BoundaryTypes.None);
		Assert.Equal((false, false), (soldier.activeSelf, helicopter.activeSelf));
	}

	static CapturePoint Point(string name, out TextMesh nameTag, out TextMesh percentTag)
	{
		CapturePoint point = null;
		TextMesh letter = null, percent = null;
		EngineHost.BuildScene(() =>
		{
			GameObject pointObject = Obj(name);
			letter = Obj("NameTag", parent: pointObject).AddComponent<TextMesh>();
			letter.gameObject.AddComponent<Renderer>();
			percent = Obj("PercentTag", parent: pointObject).AddComponent<TextMesh>();
			percent.gameObject.AddComponent<Renderer>();
			point = pointObject.AddComponent<CapturePoint>();
			point.nameTag = letter.gameObject;
			point.percentTag = percent.gameObject;
		});
		nameTag = letter;
		percentTag = percent;
		return point;
	}

	[Fact]
	public void CapturePoints_GetLettersAndIDs_AndShowPercentAndColour()
	{
		// The number after the name's prefix becomes the name and the ID, shown as the letter B
		// for ID 1; a name without a number gets 99.
		CapturePoint point = Point("CapturePointID1", out TextMesh nameTag, out TextMesh percentTag);
		CapturePoint other = Point("Flag", out _, out _);
		Assert.Equal(("1", 1, "B"), (point.name, point.capturePointID, nameTag.text));
		Assert.Equal(("99", 99), (other.name, other.capturePointID));

		// 40 shows as 40%, while 100 clears the label.
		point.SendMessage("UpdateCPPercent", 40);
		Assert.Equal("40%", percentTag.text);
		point.SendMessage("UpdateCPPercent", 100);
		Assert.Equal(string.Empty, percentTag.text);
		Color red = new Color(1f, 0f, 0f);
		point.SendMessage("UpdateTextColor", red);
		Assert.Equal(red, nameTag.GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void CapturePoint_TellsTheServerOnlyWhenThePlayerCrossesThirtyUnits()
	{
		Game();
		GameObject player = Obj("Player", new Vector3(0f, 0f, 40f), "Player");
		Point("CapturePointID0", out _, out _);
		// At 40 units nothing is sent. Inside 30 units (29), one True message goes out and is not
		// repeated over 2.2 s; back out at 31, one False message follows.
		Run(1.1f);
		Assert.Empty(GameServer.received);
		player.transform.position = new Vector3(0f, 0f, 29f);
		Run(2.2f);
		Assert.Equal(new[] { "CapturePointState 0 True" }, GameServer.received);
		player.transform.position = new Vector3(0f, 0f, 31f);
		Run(1.1f);
		Assert.Equal(new[] { "CapturePointState 0 True", "CapturePointState 0 False" }, GameServer.received);
	}

	[Fact]
	public void CapturePointLabel_TurnsAwayFromThePlayer_MoreOftenAtHigherQuality()
	{
		// Quality 3 sets the faster turn rate, so 0.3 s is enough to face away from the player's
		// new side.
		GameManager.cachedGameQuality = 3;
		GameObject player = Obj("Player", new Vector3(0f, 0f, -10f), "Player");
		CapturePointLabel label = Obj("Label").AddComponent<CapturePointLabel>();
		Run(0.02f);
		// With the player at z -10 the label's forward points +z, directly away from it.
		Assert.Equal(1f, label.transform.forward.z, 3);
		player.transform.position = new Vector3(-10f, 0f, 0f);
		Run(0.3f);
		Assert.Equal(1f, label.transform.forward.x, 3);
	}

	[Fact]
	public void Packages_OtherModesAreDestroyed_ThisModesEnabled_ThenThePlayerSpawns()
	{
		GameManager.currentGameMode = GameManager.GameModeTypes.TDM;
		Game();
		Player(Vector3.zero);
		GameObject mmo = Obj("MMOPackage"), tdm = Obj("TDMPackage"), br = Obj("BRPackage");
		tdm.SetActive(false);
		ScenePackageManager packages = Obj("Packages").AddComponent<ScenePackageManager>();
		packages.referenceMMOPackage = mmo;
		packages.referenceTDMPackage = tdm;
		packages.referenceBRPackage = br;
		Run(0.02f);
		// In TDM mode the MMO and BR packages are destroyed and the inactive TDM package is
		// activated. The player then spawns with 100 hit points, and a respawn message is sent.
		packages.PackageInitializer();
		Assert.True(mmo == null && br == null);
		Assert.True(tdm.activeSelf);
		Assert.Equal(100f, GlobalPlayerHealth.hitPoints);
		Assert.Contains("PlayerHasRespawned", GameServer.received);
	}

	[Fact]
	public void LevelLoadListener_RunsItsActionWhenALevelHasLoaded_AndSurvivesTheLoad()
	{
		EngineHost.levels.Add("Map");
		Uniject.Impl.UnityLevelLoadListener listener = Obj("Listener").AddComponent<Uniject.Impl.UnityLevelLoadListener>();
		int loads = 0;
		((Uniject.ILevelLoadListener)listener).registerListener(() => loads++);
		Run(0.02f);
		Application.LoadLevelAsync("Map");
		Run(0.04f);
		Assert.Equal(1, loads);
		Assert.True(listener != null);
	}
}
