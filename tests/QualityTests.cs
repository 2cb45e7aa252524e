/*
 * Checks the static quality and audio options: each selected-ID setter wraps past either end,
 * applies its engine setting and raises its change event. The scene controllers for clouds, fog,
 * lens flare, lights, ambient colour, terrain and camera scale follow those options. Most tests
 * set a static option before the scene is built and change it again while components are live,
 * which checks both the starting state and the response to a change. Event handlers are attached
 * only after a first value is set, so they see just the change under test, and they are detached
 * before the asserts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class QualityTests : EngineTest
{
	[Fact]
	public void QualityManager_WakesWithScreenPresets_AndAppliesAWrappedOption()
	{
		// Cleared first so the assert shows that waking sets it; the device test below shows that
		// an ES 2.0 version string keeps it off.
		QualityManager.es3DesktopEnabled = false;
		Obj("Quality").AddComponent<QualityManager>();
		Assert.Equal(new[] { "480 x 270", "960 x 540", "1440 x 810", "1920 x 1080 (Max)" }, QualityManager.resolutionQuality);
		Assert.True(QualityManager.es3DesktopEnabled);

		int raised = -1;
		QualityManager.EventHandlerInt handler = id => raised = id;
		QualityManager.shaderQualitySelectedID = 1;
		QualityManager.UpdateShaderQualityEvent += handler;
		// Setting one past the last index wraps to 0, so the event carries 0 and the shader
		// maximum LOD becomes 150.
		QualityManager.shaderQualitySelectedID = QualityManager.shaderQuality.Length;
		QualityManager.UpdateShaderQualityEvent -= handler;
		Assert.Equal(0, raised);
		Assert.Equal(150, Shader.globalMaximumLOD);
	}

	[Fact]
	public void OptionSetters_WrapAtBothEnds_ApplyTheirSetting_AndResolutionRaisesItsEvent()
	{
		Obj("Quality").AddComponent<QualityManager>();
		// 0 then -1 wraps to the last anti-alias option, which sets 4 samples.
		QualityManager.antiAliasQualitySelectedID = 0;
		QualityManager.antiAliasQualitySelectedID = -1;
		Assert.Equal(4, QualitySettings.antiAliasing);
		// Frame-rate option 4 gives 20 fps and a fixed step of 1/20 = 0.05 s.
		QualityManager.frameRateSelectedID = 3;
		QualityManager.frameRateSelectedID = 4;
		Assert.Equal(20, Application.targetFrameRate);
		Assert.Equal(0.05f, Time.fixedDeltaTime);
		// Texture option 0 maps to a master texture limit of 3.
		QualityManager.textureQualitySelectedID = 3;
		QualityManager.textureQualitySelectedID = 0;
		Assert.Equal(3, QualitySettings.masterTextureLimit);

		List<int> raised = new List<int>();
		QualityManager.EventHandlerInt handler = raised.Add;
		// 3 then 4 wraps to 0 and raises 0 once. Setting 0 again raises nothing, which leaves a
		// single event, and the screen takes the 480 x 270 preset.
		QualityManager.resolutionSelectedID = 3;
		QualityManager.UpdateResolutionEvent += handler;
		QualityManager.resolutionSelectedID = 4;
		QualityManager.resolutionSelectedID = 0;
		QualityManager.UpdateResolutionEvent -= handler;
		Assert.Equal(new[] { 0 }, raised);
		Assert.Equal((480, 270), (Screen.width, Screen.height));
	}

	[Fact]
	public void DeviceExceptions_ES2IsNotES3_AndImaginationKeepsTexturesAndShadows()
	{
		QualityManager.es3DesktopEnabled = false;
		// An ES 2.0 version string keeps ES3 desktop support off on wake.
		SystemInfo.graphicsDeviceVersion = "OpenGL ES 2.0 build 1";
		Obj("Quality").AddComponent<QualityManager>();
		Assert.False(QualityManager.es3DesktopEnabled);

		// With the vendor string set, texture option 0 keeps a master limit of 0, and a request
		// for shadow option 3 leaves the selection at 1.
		QualityManager.shadowQualitySelectedID = 2;
		QualityManager.shadowQualitySelectedID = 1;
		SystemInfo.graphicsDeviceVendor = "Imagination Technologies";
		QualityManager.textureQualitySelectedID = 3;
		QualityManager.textureQualitySelectedID = 0;
		Assert.Equal(0, QualityManager.textureQualitySelectedID);
		Assert.Equal(0, QualitySettings.masterTextureLimit);
		QualityManager.shadowQualitySelectedID = 3;
		Assert.Equal(1, QualityManager.shadowQualitySelectedID);
	}

	[Fact]
	public void ToggleMusic_ReadsTheToggleThatChanged_AndAudioOptionsWrap()
	{
		// The handler reads the toggle that raised onChange, so setting its value enables music
		// and raises the event with true.
		AudioManager audio = Obj("Audio").AddComponent<AudioManager>();
		UIToggle toggle = Obj("MusicToggle").AddComponent<UIToggle>();
		toggle.onChange.Add(audio.ToggleMusic);
		bool raised = false;
		AudioManager.EventHandlerBool handler = on => raised = on;
		AudioManager.UpdateMusicEnabledEvent += handler;
		toggle.value = true;
		AudioManager.UpdateMusicEnabledEvent -= handler;
		Assert.True(AudioManager.musicEnabled);
		Assert.True(raised);

		// The audio manager's own anti-alias option wraps 1 then -1 to its last entry, which sets
		// 8 samples.
		AudioManager.antiAliasQualitySelectedID = 1;
		AudioManager.antiAliasQualitySelectedID = -1;
		Assert.Equal(8, QualitySettings.antiAliasing);
	}

	[Fact]
	public void Clouds_FollowCloudsQuality()
	{
		// The skybox assigned before waking is the one restored later.
		Material sky = new Material();
		RenderSettings.skybox = sky;
		QualityManager.cloudsQualitySelectedID = 2;
		Camera camera = null;
		GameObject clouds = null;
		EngineHost.BuildScene(() =>
		{
			Obj("Quality").AddComponent<QualityManager>();
			Obj("Vehicles").AddComponent<VehicleManager>();
			camera = Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
			clouds = Obj("Clouds");
			Obj("CloudsController").AddComponent<CloudsController>().cloudsObject = clouds;
		});
		Run(0.02f);
		Assert.True(clouds.activeSelf);

		// Option 0 hides the clouds, clears the camera to a solid colour, removes the skybox and
		// switches ambient to trilight. Option 1 brings back the skybox and skybox ambient but
		// keeps the cloud object hidden.
		QualityManager.cloudsQualitySelectedID = 0;
		Assert.False(clouds.activeSelf);
		Assert.Equal(CameraClearFlags.SolidColor, camera.clearFlags);
		Assert.Null(RenderSettings.skybox);
		Assert.Equal(AmbientMode.Trilight, RenderSettings.ambientMode);

		QualityManager.cloudsQualitySelectedID = 1;
		Assert.False(clouds.activeSelf);
		Assert.Equal(CameraClearFlags.Skybox, camera.clearFlags);
		Assert.Same(sky, RenderSettings.skybox);
		Assert.Equal(AmbientMode.Skybox, RenderSettings.ambientMode);
	}

	[Fact]
	public void Fog_StartsFromFogQuality_NotLensFlare_AndFollowsItsEvent()
	{
		// Lens flare is set to 0 to show that the fog controller starts from the fog option, not
		// from lens flare.
		QualityManager.fogQualitySelectedID = 1;
		QualityManager.lensFlareQualitySelectedID = 0;
		EngineHost.BuildScene(() =>
		{
			Obj("Quality").AddComponent<QualityManager>();
			Obj("Fog").AddComponent<FogQualityController>();
		});
		Run(0.02f);
		Assert.True(RenderSettings.fog);
		QualityManager.fogQualitySelectedID = 0;
		Assert.False(RenderSettings.fog);
	}

	[Fact]
	public void LensFlare_IsOffOnlyAtQualityZero()
	{
		QualityManager.lensFlareQualitySelectedID = 0;
		LensFlare flare = null;
		EngineHost.BuildScene(() =>
		{
			Obj("Quality").AddComponent<QualityManager>();
			flare = Obj("Flare").AddComponent<LensFlare>();
			flare.gameObject.AddComponent<LensFlareController>().lensFlare = flare;
		});
		Run(0.02f);
		Assert.False(flare.enabled);
		// A value above 0 turns the flare back on.
		QualityManager.lensFlareQualitySelectedID = 1;
		Assert.True(flare.enabled);
	}

	[Fact]
	public void Light_FollowsShadowQuality_AndTheLayerMaskChoice()
	{
		QualityManager.shadowQualitySelectedID = 0;
		Light light = null;
		EngineHost.BuildScene(() =>
		{
			QualityManager quality = Obj("Quality").AddComponent<QualityManager>();
			// -1 is all layers and 256 is the players-only mask; the SetLightLayerMask component
			// choosing not-all is why 256 is applied.
			quality.lightLayerMaskAll = -1;
			quality.lightLayerMaskPlayersOnly = 256;
			light = Obj("Sun").AddComponent<Light>();
			light.gameObject.AddComponent<LightController>();
			Obj("Mask").AddComponent<SetLightLayerMask>().lightLayerMaskAll = false;
		});
		Run(0.02f);
		Assert.False(light.enabled);
		Assert.Equal(256, light.cullingMask);

		// Option 4 enables hard shadows with 4 stable-fit cascades out to 80 units; option 0 turns
		// off both the light and its shadows.
		QualityManager.shadowQualitySelectedID = 4;
		Assert.True(light.enabled);
		Assert.Equal(LightShadows.Hard, light.shadows);
		Assert.Equal((4, ShadowProjection.StableFit, 80f), (QualitySettings.shadowCascades, QualitySettings.shadowProjection, QualitySettings.shadowDistance));
		QualityManager.shadowQualitySelectedID = 0;
		Assert.Equal((false, LightShadows.None), (light.enabled, light.shadows));

		// Flipping the static show-all choice reapplies the all-layers mask to the live light.
		QualityManager.lightLayerMaskShowAll = true;
		Assert.Equal(-1, light.cullingMask);
	}

	[Fact]
	public void AmbientLight_IsTheAdvancedColourAboveLightingQualityZero()
	{
		// Lighting option 2 selects the advanced colour and option 0 the vertex-lit colour.
		QualityManager.lightingQualitySelectedID = 2;
		AmbLightQualityController ambient = Obj("Ambient").AddComponent<AmbLightQualityController>();
		ambient.ambColorAdvanced = new Color(0.5f, 0.4f, 0.3f);
		Run(0.02f);
		Assert.Equal(ambient.ambColorAdvanced, RenderSettings.ambientLight);
		QualityManager.lightingQualitySelectedID = 0;
		Assert.Equal(ambient.ambColorVertexLit, RenderSettings.ambientLight);
	}

	[Fact]
	public void LightQuality_FollowsAdvancedTextures_CheckedOnceASecond()
	{
		GameManager.allowEffectAdvancedTextures = false;
		Light light = Obj("Lamp").AddComponent<Light>();
		light.gameObject.AddComponent<LightQualityController>();
		Run(0.02f);
		Assert.False(light.enabled);
		// The change is picked up by a once-a-second check: not after 0.5 s, but yes after 1.1 s
		// in total.
		GameManager.allowEffectAdvancedTextures = true;
		Run(0.5f);
		Assert.False(light.enabled);
		Run(0.6f);
		Assert.True(light.enabled);
	}

	[Fact]
	public void Terrain_TakesDetailAndTreeSettings_TreeLightOnlyAboveZero()
	{
		// ID 5 for both gives density 2, detail and billboard distances of 100, a tree distance of
		// 1250, 25 full-LOD trees and a basemap distance of 1536, and it turns the tree light on.
		// Tree ID 0 turns the light off and sets the tree distance to 250.
		TerrainQualityController.treeDistanceSelectedID = 5;
		TerrainQualityController.detailObjectDistanceSelectedID = 5;
		Terrain terrain = null;
		Light treeLight = null;
		TerrainQualityController controller = null;
		EngineHost.BuildScene(() =>
		{
			terrain = Obj("Terrain").AddComponent<Terrain>();
			treeLight = Obj("TreeLight").AddComponent<Light>();
			treeLight.enabled = false;
			controller = Obj("TerrainQuality").AddComponent<TerrainQualityController>();
			controller.treeLight = treeLight;
		});
		// These hold without a run, so the controller applies its settings while the scene is
		// built.
		Assert.Equal(2f, terrain.detailObjectDensity, 3);
		Assert.Equal((100f, 100f, 1250f, 25, 1536f), (terrain.detailObjectDistance, terrain.treeBillboardDistance, terrain.treeDistance, terrain.treeMaximumFullLODCount, terrain.basemapDistance));
		Assert.True(treeLight.enabled);

		TerrainQualityController.treeDistanceSelectedID = 0;
		controller.UpdateTerrain();
		Assert.False(treeLight.enabled);
		Assert.Equal(250f, terrain.treeDistance);
	}

	[Fact]
	public void CameraScale_RendersIntoAFractionOfTheScreen()
	{
		Camera camera = Obj("Camera").AddComponent<Camera>();
		CameraScaleController scaler = Obj("Scaler").AddComponent<CameraScaleController>();
		scaler.thisCamera = camera;
		// Option 2 is 1440 x 810, three quarters of 1920 x 1080, with a 16-bit depth buffer, no
		// mip maps and bilinear filtering.
		scaler.UpdateCameraResolution(2);
		RenderTexture texture = camera.targetTexture;
		Assert.Equal((1440, 810, 16), (texture.width, texture.height, texture.depth));
		Assert.Equal((false, FilterMode.Bilinear, 0), (texture.useMipMap, texture.filterMode, texture.anisoLevel));
		// Index 9 still yields a 1920-wide texture. The previous texture is destroyed, which
		// Unity's bool conversion reports as false.
		scaler.UpdateCameraResolution(9);
		Assert.Equal(1920, camera.targetTexture.width);
		Assert.False(texture);
	}
}
