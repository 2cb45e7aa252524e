/*
 * Tests world and scene helpers: grid blocks and item lookups by name, distance-based hiding of
 * name tags and meshes, theme and UI colours, resource and prefab loading, pooled bullets and
 * bodies, static batching, the main-menu toggle and waypoint patrols. Most tests set up plain
 * objects, add the component, run briefly and check active flags, renderers, transforms or picked
 * values. Paint and Draws support the colour test by giving each palette field a distinct red
 * channel and collecting what the random picks return.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : EngineTest
{
	[Fact]
	public void GridBlock_ActivatesOnlyTheNamedItem_FindsItemsByName_AndToggleCollidersHidesAll()
	{
		GameObject[] items = { Obj("Concrete"), Obj("Wood"), Obj("Wood") };
		GridBlock block = null;
		EngineHost.BuildScene(() => { block = Obj("Block").AddComponent<GridBlock>(); block.items = items; });
		// Of the two Wood items only the first is activated and returned by name. An unknown name
		// gives null, and ToggleColliders deactivates every item.
		block.SetGridBlockTypeByString("Wood");
		Assert.Equal(new[] { false, true, false }, items.Select(i => i.activeSelf));
		Assert.Same(items[1], block.GetItemByName("Wood"));
		Assert.Null(block.GetItemByName("Glass"));
		block.SendMessage("ToggleColliders");
		Assert.DoesNotContain(items, i => i.activeSelf);
	}

	[Fact]
	public void ItemManager_GetsTheFirstItemOfAName_NullWhenUnknown()
	{
		GameObject[] items = { Obj("Crate"), Obj("Crate") };
		EngineHost.BuildScene(() => Obj("Items").AddComponent<ItemManager>().items = items);
		// Lookup returns the first of duplicate names and null for an unknown name.
		Assert.Same(items[0], ItemManager.GetItem("Crate"));
		Assert.Null(ItemManager.GetItem("Barrel"));
	}

	[Fact]
	public void NameTagAndMesh_ShowOnlyWithinTheirDistance_TheMeshFartherAtHigherQuality()
	{
		// At quality 2, a name tag 8 units away and a house 160 away both show. After the player
		// steps back 10 units, making them 18 and 170 away, both are hidden within 1.1 s.
		GameManager.cachedGameQuality = 2;
		GameObject player = Obj("Player", Vector3.zero, "Player");
		GameObject nameTag = Obj("NameTag", new Vector3(0f, 0f, 8f));
		Renderer tagRenderer = nameTag.AddComponent<Renderer>();
		nameTag.AddComponent<ItemNameTag>();
		GameObject house = Obj("House", new Vector3(0f, 0f, 160f));
		Renderer houseRenderer = house.AddComponent<Renderer>();
		house.AddComponent<HideMeshByDistance>();
		Run(0.02f);
		Assert.True(tagRenderer.enabled && houseRenderer.enabled);
		// The tag faces away from the player, so its forward is +z.
		Assert.Equal(1f, nameTag.transform.forward.z, 3);
		player.transform.position = new Vector3(0f, 0f, -10f);
		Run(1.1f);
		Assert.False(tagRenderer.enabled || houseRenderer.enabled);
	}

	[Fact]
	public void Colours_ThemeByTypeAndRandomHouseColours_UIColoursFromTheirManager()
	{
		ThemeColorManager theme = null, found = null;
		EngineHost.BuildScene(() => { theme = Obj("Theme").AddComponent<ThemeColorManager>(); found = ThemeColorManager.instance; });
		Assert.Same(theme, found);
		theme.concrete = new Color(0.5f, 0.5f, 0.5f);
		theme.brickGreen = new Color(0.1f, 0.6f, 0.1f);
		Assert.Equal((theme.concrete, theme.brickGreen), (theme.GetColorByType(ThemeColorTypes.Concrete), theme.GetColorByGenerics(ThemeColorGenerics.BrickGreen)));

		// Walls use eight colours, while roofs and carpets share the same nine grays.
		Color[] walls = Paint(theme, "lightRed", "lightGreen", "lightBlue", "lightTan", "lightBrown", "lightGray", "semiYellow", "mediumBlue");
		Color[] grays = Paint(theme, "grayAqua", "grayPink", "grayGreen", "grayBlue", "grayTan", "grayBrown", "grayYellow", "grayRed", "grayDarkBlue");
		Assert.Equal(walls, Draws(theme, ThemeTypes.HouseWallColorTypes));
		Assert.Equal(grays, Draws(theme, ThemeTypes.HouseRoofColorTypes));
		Assert.Equal(grays, Draws(theme, ThemeTypes.HouseCarpetColorTypes));

		// Before any UI colour manager exists, the lookup returns white.
		Assert.Equal(Color.white, UIColorManager.GetUIColor(UIColors.LightGreen));
		UIColorManager ui = Obj("UIColors").AddComponent<UIColorManager>();
		ui.lightGreen = new Color(0.2f, 0.9f, 0.2f);
		Assert.Equal(ui.lightGreen, UIColorManager.GetUIColor(UIColors.LightGreen));
	}

	/// <summary>
	/// Gives field i the colour with red 0.1 × (i + 1), so every colour is distinct and sorting by
	/// red keeps the field order; for example, the third field gets red 0.3.
	/// </summary>
	static Color[] Paint(ThemeColorManager theme, params string[] fields)
	{
		Color[] colours = fields.Select((f, i) => new Color(0.1f * (i + 1), 0f, 0f)).ToArray();
		for (int i = 0; i < fields.Length; i++)
		{
			typeof(ThemeColorManager).GetField(fields[i]).SetValue(theme, colours[i]);
		}
		return colours;
	}

	/// <summary>
	/// 300 random picks make it very unlikely that a palette entry is missed. The distinct values,
	/// sorted by red, can then be compared directly with Paint's array.
	/// </summary>
	static Color[] Draws(ThemeColorManager theme, ThemeTypes type) =>
		Enumerable.Range(0, 300).Select(_ => theme.GetRandomColorByThemeType(type)).Distinct().OrderBy(c => c.r).ToArray();

	[Fact]
	public void LoadResource_InstantiatesTheResourceAndReturnsIt()
	{
		Obj("Loader").AddComponent<LoadResource>();
		Run(0.02f);
		// Load returns an instantiated copy named with (Clone), not the resource object itself.
		AudioClip clip = LoadResource.Load<AudioClip>("Sounds/LoadingMap");
		Assert.Equal("LoadingMap(Clone)", clip.name);
		Assert.NotSame(Resources.Load("Sounds/LoadingMap"), clip);
	}

	[Fact]
	public void VoiceChatPrefab_IsInstantiatedOnce_AsAChild()
	{
		LoadVoiceChatPrefab voice = Obj("Voice").AddComponent<LoadVoiceChatPrefab>();
		voice.prefabToLoad = Obj("VoicePrefab");
		// A second call doesn't add another child, and without a prefab nothing is loaded.
		voice.LoadVoicePrefab();
		voice.LoadVoicePrefab();
		Assert.Equal(1, voice.transform.childCount);
		Assert.Equal("VoicePrefab(Clone)", voice.transform.GetChild(0).name);

		LoadVoiceChatPrefab empty = Obj("NoVoice").AddComponent<LoadVoiceChatPrefab>();
		empty.LoadVoicePrefab();
		Assert.Null(empty.loadedPrefab);
	}

	[Fact]
	public void TemporaryPackage_WithoutAGameShowsItsCameraInEditorMode_InARunningGameIsGone()
	{
		GameObject camera = Obj("TemporaryCamera");
		camera.SetActive(false);
		// With no game running, the temporary camera is shown and the editor-server flag is set;
		// once a game exists, the package object is destroyed.
		EngineHost.BuildScene(() => Obj("Package").AddComponent<CheckTemporaryPackage2>().temporaryCamera = camera);
		Assert.True(camera.activeSelf && GameManager.isEditorServer);

		GameManager.isEditorServer = false;
		Game();
		GameObject package = Obj("Package2");
		package.AddComponent<CheckTemporaryPackage2>();
		Assert.True(package == null);
	}

	[Fact]
	public void SelectedObjectIcon_ShowsOnlyOnAnEditorServer_TakesText_AndFacesTheCamera()
	{
		Obj("Main Camera", new Vector3(0f, 0f, -10f), "MainCamera").AddComponent<Camera>();
		GameObject iconObject = Obj("Icon");
		Renderer renderer = iconObject.AddComponent<Renderer>();
		iconObject.AddComponent<TextMesh>();
		SelectedObjectIcons icon = iconObject.AddComponent<SelectedObjectIcons>();
		Run(0.02f);
		// The icon is coloured bright blue and turned to face away from the camera at z -10.
		// Showing it has no effect unless this is an editor server.
		Assert.Equal(ColorsCustom.blueBright, renderer.material.color);
		Assert.Equal(1f, iconObject.transform.forward.z, 3);
		icon.SetVisibility(true);
		Assert.False(renderer.enabled);
		GameManager.isEditorServer = true;
		icon.SetVisibility(true);
		icon.SetText("Crate");
		Assert.Equal((true, "Crate"), (renderer.enabled, iconObject.GetComponent<TextMesh>().text));
	}

	[Fact]
	public void PooledBulletAndBody_GoBackToThePoolAfterTheirLifetime_AndReArmWhenReused()
	{
		GameObject bullet = Obj("Bullet");
		bullet.AddComponent<SimpleBullet>();
		GameObject body = Obj("DeadBody");
		body.AddComponent<SimpleDeadBody>();
		// The bullet travels about 100 units in 0.5 s and is back in the pool by 1.1 s.
		// Reactivating it re-arms it, and 9 s later both it and the dead body are inactive.
		Run(0.5f);
		Assert.InRange(bullet.transform.position.z, 99f, 101f);
		Run(0.6f);
		Assert.False(bullet.activeSelf);
		bullet.SetActive(true);
		Run(0.5f);
		Assert.True(bullet.activeSelf && body.activeSelf);
		Run(9f);
		Assert.False(bullet.activeSelf || body.activeSelf);
	}

	[Fact]
	public void SingletonSky_LaterCopiesDeactivate()
	{
		GameObject first = Obj("Sky");
		first.AddComponent<SingletonSkyPrefab>();
		GameObject second = Obj("Sky(Clone)");
		second.AddComponent<SingletonSkyPrefab>();
		// The second sky object deactivates on waking, so the first stays the only active one.
		Run(0.02f);
		Assert.Equal((true, false), (first.activeSelf, second.activeSelf));
	}

	[Fact]
	public void StaticBatcher_CombinesBuildingsAndTerrainDepthFirst_ThenHidesBuildings()
	{
		GameObject house = Obj("House", tag: "Building"), roof = Obj("Roof", parent: house), chimney = Obj("Chimney", parent: roof);
		GameObject door = Obj("Door", parent: house), ground = Obj("Ground", tag: "Terrain");
		QualityManager.allowBuildingVisibility = true;
		// Starts as true, so a false after the run proves the event fired with false.
		bool raised = true;
		QualityManager.EventHandlerBool handler = visible => raised = visible;
		QualityManager.UpdateBuildingVisibilityEvent += handler;
		StaticBatcher batcher = Obj("Batcher").AddComponent<StaticBatcher>();
		Run(0.02f);
		QualityManager.UpdateBuildingVisibilityEvent -= handler;
		// Each building is combined with its children depth first, before the terrain, under the
		// batcher's object as root.
		Assert.Equal(new[] { house, roof, chimney, door, ground }, StaticBatchingUtility.combined);
		Assert.Same(batcher.gameObject, StaticBatchingUtility.combinedRoot);
		Assert.False(raised);
	}

	[Fact]
	public void MainMenuToggle_TurnsOnTheToggleOfTheMenusScreen()
	{
		Game();
		UpdateMainMenuToggle menu = Obj("MainMenu").AddComponent<UpdateMainMenuToggle>();
		menu.socialUIToggle = Obj("Social").AddComponent<UIToggle>();
		menu.customizeUIToggle = Obj("Customize").AddComponent<UIToggle>();
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.SocialMenu;
		// The social-menu screen turns the social toggle on and the customize toggle off.
		menu.UpdateToggle();
		Assert.Equal((true, false), (menu.socialUIToggle.value, menu.customizeUIToggle.value));
	}

	static Waypoint Marker(string name, Vector3 position)
	{
		GameObject marker = Obj(name, position);
		marker.AddComponent<Renderer>();
		Obj("Arrow", parent: marker).AddComponent<Renderer>();
		return marker.AddComponent<Waypoint>();
	}

	[Fact]
	public void Waypoints_TheFirstSendsTheAgent_ItsTargetsTriggerSendsItOn_MarkersHidden()
	{
		GameObject walker = Obj("Walker");
		NavMeshAgent agent = walker.AddComponent<NavMeshAgent>();
		Waypoint first = Marker("Waypoint1", new Vector3(0f, 0f, 10f)), second = Marker("Waypoint2", new Vector3(10f, 0f, 10f));
		first.target = second.target = walker.transform;
		first.firstWaypoint = true;
		first.nextWaypoint = second.transform;
		second.nextWaypoint = first.transform;
		// The first waypoint sends the agent to its own position and hides its marker and arrow. A
		// trigger from any other collider is ignored, while the target's own collider sends the
		// agent on to the next waypoint.
		Run(0.02f);
		Assert.Equal(new Vector3(0f, 0f, 10f), agent.destination);
		Assert.False(first.GetComponent<Renderer>().enabled || first.transform.GetChild(0).GetComponent<Renderer>().enabled);
		first.SendMessage("OnTriggerEnter", Obj("Stranger").AddComponent<Collider>());
		Assert.Equal(new Vector3(0f, 0f, 10f), agent.destination);
		first.SendMessage("OnTriggerEnter", walker.AddComponent<Collider>());
		Assert.Equal(new Vector3(10f, 0f, 10f), agent.destination);
	}
}
