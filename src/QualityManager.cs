/*
 * Holds the game's graphics options as static label tables paired with static selected-index
 * properties, so menus can show a label and set an index without a QualityManager reference. Most
 * index setters wrap out-of-range input to the other end and skip work when the index is
 * unchanged. They then either write a Unity setting directly (anti-aliasing, shader LOD, texture
 * limit, frame rate, resolution) or only raise a static event for other components to act on.
 * Awake registers the scene's instance, rebuilds the resolution tables from the current screen
 * size and sets the ES3/desktop flag.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class QualityManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the lightLayerMaskShowAll setter reads its two masks, so it depends on this
    /// being set first.
    /// </summary>
    public static QualityManager instance;
    public LayerMask lightLayerMaskAll;
    public LayerMask lightLayerMaskPlayersOnly;

    void Awake()
    {
        // Each Awake overwrites this static reference, so the most recently awakened
        // QualityManager is the one used.
        instance = this;
        // Replaces the 1280x720 placeholders with quarter steps of the current screen size; for a
        // 1920x1080 screen the widths become 480, 960, 1440 and 1920 and the heights 270, 540, 810
        // and 1080, with the int cast truncating any fraction.
        resolutionWidthValues[0] = (int)(Screen.width * 0.25f);
        resolutionWidthValues[1] = (int)(Screen.width * 0.5f);
        resolutionWidthValues[2] = (int)(Screen.width * 0.75f);
        resolutionWidthValues[3] = Screen.width;

        resolutionHeightValues[0] = (int)(Screen.height * 0.25f);
        resolutionHeightValues[1] = (int)(Screen.height * 0.5f);
        resolutionHeightValues[2] = (int)(Screen.height * 0.75f);
        resolutionHeightValues[3] = Screen.height;

        // Rebuilds the menu labels to match, e.g. "480 x 270"; the last label is built from Screen
        // directly and gets a " (Max)" suffix.
        resolutionQuality[0] = resolutionWidthValues[0].ToString() + " x " + resolutionHeightValues[0].ToString();
        resolutionQuality[1] = resolutionWidthValues[1].ToString() + " x " + resolutionHeightValues[1].ToString();
        resolutionQuality[2] = resolutionWidthValues[2].ToString() + " x " + resolutionHeightValues[2].ToString();
        resolutionQuality[3] = Screen.width.ToString() + " x " + Screen.height.ToString() + " (Max)";

        // Any device whose version string does not start with "OpenGL ES 2.0" turns the flag on
        // through its setter, which also fires the event; Awake never sets it back to false.
        if (!SystemInfo.graphicsDeviceVersion.StartsWith("OpenGL ES 2.0"))
        {
            es3DesktopEnabled = true;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Callback shapes for the static events below: bool for on/off options, int for a selected
    /// index.
    /// </summary>
    public delegate void EventHandlerBool(bool e);
    public delegate void EventHandlerInt(int e);

    /// <summary>
    /// Static events outlive any one QualityManager; a handler stays attached until it is removed
    /// with -=.
    /// </summary>
    public static event EventHandlerBool UpdateES3DesktopEnabledEvent;

    private static bool _es3DesktopEnabled = false;
    /// <summary>
    /// Unlike the index setters, this one fires its event on every assignment, even when the value
    /// is unchanged.
    /// </summary>
    public static bool es3DesktopEnabled
    {
        get
        {
            return _es3DesktopEnabled;
        }
        set
        {
            _es3DesktopEnabled = value;
            // Invoking an event with no subscribers would throw on the null delegate, hence this
            // check before every raise in this class.
            if (UpdateES3DesktopEnabledEvent != null)
            {
                UpdateES3DesktopEnabledEvent(value);
            }
        }
    }
    /// <summary>
    /// Display labels; the index into this array is what lightingQualitySelectedID stores.
    /// </summary>
    public static string[] lightingQuality = new string[6]
    {
        "VERY LOW",
        "LOW",
        "MEDIUM",
        "HIGH",
        "VERY HIGH",
        "ULTRA"
    };
    private static int _lightingQualitySelectedID = 0;
    public static event EventHandlerInt UpdateLightQualityEvent;
    /// <summary>
    /// No range or change check here: any int is stored and passed straight to
    /// UpdateLightQualityEvent handlers.
    /// </summary>
    public static int lightingQualitySelectedID
    {
        get
        {
            return _lightingQualitySelectedID;
        }
        set
        {
            _lightingQualitySelectedID = value;
            if (UpdateLightQualityEvent != null)
            {
                UpdateLightQualityEvent(value);
            }
        }
    }


    public static string[] cameraDrawDistance = new string[6]
    {
        "VERY LOW",
        "LOW",
        "MEDIUM",
        "HIGH",
        "VERY HIGH",
        "ULTRA"
    };
    private static int _cameraDrawDistanceSelectedID = 0;
    public static event EventHandlerInt UpdateCameraDrawDistanceEvent;
    /// <summary>
    /// Same pattern as lightingQualitySelectedID: any value is stored and broadcast, repeats
    /// included.
    /// </summary>
    public static int cameraDrawDistanceSelectedID
    {
        get
        {
            return _cameraDrawDistanceSelectedID;
        }
        set
        {
            _cameraDrawDistanceSelectedID = value;
            if (UpdateCameraDrawDistanceEvent != null)
            {
                UpdateCameraDrawDistanceEvent(value);
            }
        }
    }

    public static event EventHandlerBool UpdateBuildingVisibilityEvent;
    private static bool _allowBuildingVisibility = false;
    /// <summary>
    /// StaticBatcher.BatchObjects sets this to false after combining; each assignment reaches
    /// UpdateBuildingVisibilityEvent handlers.
    /// </summary>
    public static bool allowBuildingVisibility
    {
        get
        {
            return _allowBuildingVisibility;
        }
        set
        {
            _allowBuildingVisibility = value;
            if (UpdateBuildingVisibilityEvent != null)
            {
                UpdateBuildingVisibilityEvent(value);
            }
        }
    }

    /// <summary>
    /// Lines up with antiAliasQualityValues by index: OFF maps to 0 samples and 4x MSAA to 4.
    /// </summary>
    public static string[] antiAliasQuality = new string[2]
    {
        "OFF",
        "4x MSAA"
    };
    public static int[] antiAliasQualityValues = new int[2]
    {
        0,
        4
    };
    private static int _antiAliasQualitySelectedID = 0;
    public static int antiAliasQualitySelectedID
    {
        get
        {
            return _antiAliasQualitySelectedID;
        }
        set
        {
            // Out-of-range input wraps to the far end, so a menu can step past either end and
            // cycle: any negative value becomes the last index (1 here) and any value above the
            // last becomes 0, not just a one-step overshoot.
            if (value < 0)
            {
                value = antiAliasQuality.Length - 1;
            }
            else if (value > antiAliasQuality.Length - 1)
            {
                value = 0;
            }

            // Only a changed index touches QualitySettings; this option raises no event.
            if (_antiAliasQualitySelectedID != value)
            {
                _antiAliasQualitySelectedID = value;
                QualitySettings.antiAliasing = antiAliasQualityValues[value];
            }
        }
    }

    public static string[] shaderQuality = new string[4]
    {
        "VeryLow",
        "Low",
        "Medium",
        "High"
    };

    /// <summary>
    /// The entries evaluate to 150, 200, 250 and 300, each used as the Shader.globalMaximumLOD
    /// ceiling, so a higher choice lets subshaders with larger LOD values run.
    /// </summary>
    public static int[] shaderQualityValues = new int[4]
    {
        50+100,//description vs different lod levels and meanings https://docs.unity3d.com/Manual/SL-ShaderLOD.html
        100+100,
        150+100,
        200+100
    };
    /// <summary>
    /// Starts at 3, the highest entry, 300.
    /// </summary>
    private static int _shaderQualitySelectedID = 3;
    public static event EventHandlerInt UpdateShaderQualityEvent;
    public static int shaderQualitySelectedID
    {
        get
        {
            return _shaderQualitySelectedID;
        }
        set
        {
            if (value < 0)
            {
                value = shaderQuality.Length - 1;
            }
            else if (value > shaderQuality.Length - 1)
            {
                value = 0;
            }
            // Also re-applies when the index is unchanged but Shader.globalMaximumLOD no longer
            // matches the table, e.g. assigning 3 while the global LOD still holds some other
            // value.
            if (_shaderQualitySelectedID != value || Shader.globalMaximumLOD != shaderQualityValues[value])
            {
                _shaderQualitySelectedID = value;
                Shader.globalMaximumLOD = shaderQualityValues[value];
                if (UpdateShaderQualityEvent != null)
                {
                    UpdateShaderQualityEvent(value);
                }
            }
        }
    }

    public static string[] textureQuality = new string[4]
    {
        "VeryLow",
        "Low",
        "Medium",
        "High"
    };

    /// <summary>
    /// QualitySettings.masterTextureLimit levels: 0 keeps full-size textures and each step halves
    /// them, so VeryLow at 3 uses one eighth of the width and height.
    /// </summary>
    public static int[] textureQualityValues = new int[4]
    {
        3,
        2,
        1,
        0
    };
    /// <summary>
    /// Starts at 4, outside 0..3, so the first in-range assignment always counts as a change.
    /// </summary>
    private static int _textureQualitySelectedID = 4;
    public static int textureQualitySelectedID
    {
        get
        {
            return _textureQualitySelectedID;
        }
        set
        {
            if (value < 0)
            {
                value = textureQuality.Length - 1;
            }
            else if (value > textureQuality.Length - 1)
            {
                value = 0;
            }
            if (_textureQualitySelectedID != value)
            {
                _textureQualitySelectedID = value;
                // On devices whose graphicsDeviceVendor is "Imagination Technologies" the index is
                // stored but the texture limit is left alone; elsewhere it is written only when it
                // differs.
                if (SystemInfo.graphicsDeviceVendor != "Imagination Technologies" && QualitySettings.masterTextureLimit != textureQualityValues[value])
                {
                    QualitySettings.masterTextureLimit = textureQualityValues[value];
                }
            }
        }
    }

    //You can add more framerates, you can add
    //  20, 30, 60, or -1 for unlimited / 200 FPS as your maximum option
    public static string[] frameRate = new string[4]
    {
        "20 FPS",
        "30 FPS",
        "60 FPS",
        "UNLIMITED"
    };
    /// <summary>
    /// Paired with frameRate by index and written to Application.targetFrameRate; -1 leaves the
    /// rate to the platform default.
    /// </summary>
    public static int[] frameRateValues = new int[4]
    {
        20,
        30,
        60,
        -1//target fps option: https://docs.unity3d.com/ScriptReference/Application-targetFrameRate.html
    };

    /// <summary>
    /// Physics step per frame-rate choice: 20 FPS gets 0.05 s (20 steps per second), 30 FPS about
    /// 0.0333 s, while 60 FPS and unlimited both use 0.02 s (50 steps per second).
    /// </summary>
    public static float[] fixedDeltaTimeValues = new float[4]
    {
        1f/20f,
        0.033333f,
        1f/50f,
        1f/50f

    };
    /// <summary>
    /// Starts at 3, so assigning 3 before any other value leaves Application.targetFrameRate and
    /// Time.fixedDeltaTime untouched.
    /// </summary>
    private static int _frameRateSelectedID = 3;
    public static int frameRateSelectedID
    {
        get
        {
            return _frameRateSelectedID;
        }
        set
        {
            if (value < 0)
            {
                value = frameRate.Length - 1;
            }
            else if (value > frameRate.Length - 1)
            {
                value = 0;
            }
            if (_frameRateSelectedID != value)
            {
                _frameRateSelectedID = value;
                // Render target and physics step are both taken from the same index.
                Application.targetFrameRate = frameRateValues[value];
                Time.fixedDeltaTime = fixedDeltaTimeValues[value];
            }
        }
    }

    /// <summary>
    /// Placeholder labels; Awake replaces all four with pixel sizes.
    /// </summary>
    public static string[] resolutionQuality = new string[4]{
        "25%",
        "50%",
        "75%",
        "100%"
    };
    public static int[] resolutionWidthValues = new int[4]{
        1280,
        1280,
        1280,
        1280
    };
    public static int[] resolutionHeightValues = new int[4]{
        720,
        720,
        720,
        720
    };
    /// <summary>
    /// Starts at 3, the full screen size, so selecting 3 first does not call SetResolution.
    /// </summary>
    private static int _resolutionSelectedID = 3;
    public static event EventHandlerInt UpdateResolutionEvent;
    public static int resolutionSelectedID
    {
        get
        {
            return _resolutionSelectedID;
        }
        set
        {
            // Bounds come from the width table, which has the same length as the height and label
            // tables.
            if (value < 0)
            {
                value = resolutionWidthValues.Length - 1;
            }
            else if (value > resolutionWidthValues.Length - 1)
            {
                value = 0;
            }
            if (_resolutionSelectedID != value)
            {
                _resolutionSelectedID = value;
                // Always requests fullscreen; the second call also passes a refresh rate read from
                // the current frame-rate choice.
                Screen.SetResolution(resolutionWidthValues[value], resolutionHeightValues[value], true);
                Screen.SetResolution(resolutionWidthValues[value], resolutionHeightValues[value], true, frameRateValues[frameRateSelectedID]);
                if (UpdateResolutionEvent != null)
                {
                    UpdateResolutionEvent(value);
                }
            }
        }
    }

    /// <summary>
    /// Bloom and every option after it down to shadows only store the index and raise an event; any
    /// visual change is up to the handlers.
    /// </summary>
    public static string[] bloomQuality = new string[3]
    {
        "OFF",
        "LOW",
        "HIGH"
    };
    private static int _bloomQualitySelectedID = 0;
    public static event EventHandlerInt UpdateBloomQualityEvent;
    public static int bloomQualitySelectedID
    {
        get
        {
            return _bloomQualitySelectedID;
        }
        set
        {
            // With three labels, -1 becomes 2 and 3 becomes 0.
            if (value < 0)
            {
                value = bloomQuality.Length - 1;
            }
            else if (value > bloomQuality.Length - 1)
            {
                value = 0;
            }
            if (_bloomQualitySelectedID != value)
            {
                _bloomQualitySelectedID = value;
                if (UpdateBloomQualityEvent != null)
                {
                    UpdateBloomQualityEvent(value);
                }
            }
        }
    }

    public static string[] ssaoQuality = new string[4]
        {
        "OFF",
        "LOW",
        "MEDIUM",
        "HIGH"
    };
    /// <summary>
    /// SSAO starts OFF (index 0).
    /// </summary>
    private static int _ssaoQualitySelectedID = 0;
    public static event EventHandlerInt UpdateSSAOQualityEvent;
    public static int ssaoQualitySelectedID
    {
        get
        {
            return _ssaoQualitySelectedID;
        }
        set
        {
            if (value < 0)
            {
                value = ssaoQuality.Length - 1;
            }
            else if (value > ssaoQuality.Length - 1)
            {
                value = 0;
            }
            if (_ssaoQualitySelectedID != value)
            {
                _ssaoQualitySelectedID = value;
                if (UpdateSSAOQualityEvent != null)
                {
                    UpdateSSAOQualityEvent(value);
                }
            }
        }
    }

    public static string[] sunShaftsQuality = new string[4]
        {
        "OFF",
        "LOW",
        "MEDIUM",
        "HIGH"
        };
    private static int _sunShaftsQualitySelectedID = 0;
    public static event EventHandlerInt UpdateSunShaftsQualityEvent;
    public static int sunShaftsQualitySelectedID
    {
        get
        {
            return _sunShaftsQualitySelectedID;
        }
        set
        {
            if (value < 0)
            {
                value = sunShaftsQuality.Length - 1;
            }
            else if (value > sunShaftsQuality.Length - 1)
            {
                value = 0;
            }
            if (_sunShaftsQualitySelectedID != value)
            {
                _sunShaftsQualitySelectedID = value;
                if (UpdateSunShaftsQualityEvent != null)
                {
                    UpdateSunShaftsQualityEvent(value);
                }
            }
        }
    }

    public static string[] fogQuality = new string[2]
        {
        "OFF",
        "ON"
        };
    private static int _fogQualitySelectedID = 0;
    public static event EventHandlerInt UpdateFogQualityEvent;
    public static int fogQualitySelectedID
    {
        get
        {
            return _fogQualitySelectedID;
        }
        set
        {
            // With two labels, any negative value selects ON and any value above 1 selects OFF.
            if (value < 0)
            {
                value = fogQuality.Length - 1;
            }
            else if (value > fogQuality.Length - 1)
            {
                value = 0;
            }
            if (_fogQualitySelectedID != value)
            {
                _fogQualitySelectedID = value;
                if (UpdateFogQualityEvent != null)
                {
                    UpdateFogQualityEvent(value);
                }
            }
        }
    }

    public static string[] lensFlareQuality = new string[2]
        {
        "OFF",
        "ON"
        };
    /// <summary>
    /// Lens flares start ON (index 1).
    /// </summary>
    private static int _lensFlareQualitySelectedID = 1;
    public static event EventHandlerInt UpdateLensFlareQualityEvent;
    public static int lensFlareQualitySelectedID
    {
        get
        {
            return _lensFlareQualitySelectedID;
        }
        set
        {
            if (value < 0)
            {
                value = lensFlareQuality.Length - 1;
            }
            else if (value > lensFlareQuality.Length - 1)
            {
                value = 0;
            }
            if (_lensFlareQualitySelectedID != value)
            {
                _lensFlareQualitySelectedID = value;
                if (UpdateLensFlareQualityEvent != null)
                {
                    UpdateLensFlareQualityEvent(value);
                }
            }
        }
    }

    public static string[] toneMappingQuality = new string[3]
        {
        "OFF",
        "LOW",
        "HIGH"
        };
    private static int _toneMappingQualitySelectedID = 0;
    public static event EventHandlerInt UpdateToneMappingQualityEvent;
    public static int toneMappingQualitySelectedID
    {
        get
        {
            return _toneMappingQualitySelectedID;
        }
        set
        {
            if (value < 0)
            {
                value = toneMappingQuality.Length - 1;
            }
            else if (value > toneMappingQuality.Length - 1)
            {
                value = 0;
            }
            if (_toneMappingQualitySelectedID != value)
            {
                _toneMappingQualitySelectedID = value;
                if (UpdateToneMappingQualityEvent != null)
                {
                    UpdateToneMappingQualityEvent(value);
                }
            }
        }
    }

    public static string[] cloudsQuality = new string[3]
        {
        "OFF",
        "LOW",
        "HIGH"
        };
    /// <summary>
    /// Clouds start at HIGH (index 2).
    /// </summary>
    private static int _cloudsQualitySelectedID = 2;
    public static event EventHandlerInt UpdateCloudsQualityEvent;
    public static int cloudsQualitySelectedID
    {
        get
        {
            return _cloudsQualitySelectedID;
        }
        set
        {
            if (value < 0)
            {
                value = cloudsQuality.Length - 1;
            }
            else if (value > cloudsQuality.Length - 1)
            {
                value = 0;
            }
            if (_cloudsQualitySelectedID != value)
            {
                _cloudsQualitySelectedID = value;
                if (UpdateCloudsQualityEvent != null)
                {
                    UpdateCloudsQualityEvent(value);
                }
            }
        }
    }

    /// <summary>
    /// Five levels; the array size comes from the initializer.
    /// </summary>
    public static string[] shadowQuality = new string[]
    {
        "OFF",
        "LOW",
        "MEDIUM",
        "HIGH",
        "ULTRA"
    };
    private static int _shadowQualitySelectedID = 0;
    public static event EventHandlerInt UpdateShadowQualityEvent;
    public static int shadowQualitySelectedID
    {
        get
        {
            return _shadowQualitySelectedID;
        }
        set
        {
            if (value < 0)
            {
                value = shadowQuality.Length - 1;
            }
            else if (value > shadowQuality.Length - 1)
            {
                value = 0;
            }
            // Devices reporting the vendor "Imagination Technologies" never store a new shadow
            // index or raise the event, so the value stays at 0 there.
            if (SystemInfo.graphicsDeviceVendor != "Imagination Technologies" && _shadowQualitySelectedID != value)
            {
                _shadowQualitySelectedID = value;
                if (UpdateShadowQualityEvent != null)
                {
                    UpdateShadowQualityEvent(value);
                }
            }
        }
    }




    private static bool _lightLayerMaskShowAll = true;
    public static event EventHandlerBool UpdateLightLayerMaskEvent;
    /// <summary>
    /// Nothing happens unless the value changes; subscribers receive only the bool, not a mask.
    /// </summary>
    public static bool lightLayerMaskShowAll
    {
        get
        {
            return _lightLayerMaskShowAll;
        }
        set
        {
            if (_lightLayerMaskShowAll != value)
            {
                _lightLayerMaskShowAll = value;

                LayerMask passedLayerMask;
                // Reads masks through instance, so changing this before any QualityManager.Awake
                // has run throws a NullReferenceException; SetLightLayerMask checks instance
                // first.
                if (value)
                {
                    passedLayerMask = instance.lightLayerMaskAll;
                }
                else
                {
                    passedLayerMask = instance.lightLayerMaskPlayersOnly;
                }
                if (UpdateLightLayerMaskEvent != null)
                {
                    UpdateLightLayerMaskEvent(value);
                }
            }
        }
    }
}
