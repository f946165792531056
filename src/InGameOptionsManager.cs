/*
 * Runs an in-game settings panel. Each UI control applies its change at once to the engine, the
 * post-processing profiles or the shared DataManager and StaticDataManager singletons, and records
 * it in a SavedSettings object. OnEnable fills the resolution list and wires the listeners. It
 * then either loads GameSettings.json from the persistent data path or writes default values and
 * saves them. Apply writes the SavedSettings to disk and closes the panel through InGameUiHandler.
 * Cancel reloads the file, which pushes the stored values back into the controls and, through the
 * still-attached listeners, back into the engine.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Rendering;
using System.IO;



public class InGameOptionsManager : MonoBehaviour
{
    /// <summary>
    /// Holds every value that is written to and read from the JSON file. LoadSettings replaces this
    /// instance, so other code should not keep a reference to an older copy.
    /// </summary>
    public SavedSettings savedSettings;
    public Button resetGamma;

    public Toggle screenSpaceReflectionToggle;
    public Toggle bloomToggle;
    public Toggle fullScreenToggle;
    public Toggle vSyncToggle;
    public Dropdown resolutionDropdown;
    public Toggle aaToggle;
    public Dropdown qualitySettings;
    public Dropdown shaderQuality;
    public Button cancel;

    public Button applyButton;
    public Slider gammaSlider;
    public Slider soundVolumeSlider;
    /// <summary>
    /// Filled from Screen.resolutions on each enable. The dropdown index is used directly as an
    /// index into this array, so the two must stay in step.
    /// </summary>
    public Resolution[] resolutions;
    private Resolution currentRes;
    public PostProcessingProfile profileMenu;
    public PostProcessingProfile profileGame;
    public Camera mainCam;
    /// <summary>
    /// Set only from the hasRun flag, either by the first-run defaults or by the loaded file.
    /// </summary>
    public bool returnPlayer=false;

    public Toggle invertY;
    public Toggle invertX;
    public Slider lookSensitivity;

    // Use this for initialization

    private void OnEnable()
    {
        // A fresh object each enable; LoadSettings below may replace it with the deserialized one.
        savedSettings = new SavedSettings();
        resolutions = Screen.resolutions;

        // Rebuilds the options so that dropdown index i names resolutions[i].
        resolutionDropdown.options.Clear();
        foreach (Resolution resolution in resolutions)
        {
            resolutionDropdown.options.Add(new Dropdown.OptionData(resolution.ToString()));
        }
        // The listeners are attached before the settings are loaded, so assigning control values
        // during loading also runs the matching handlers and applies the values. Assigning a value
        // equal to the current one does not fire onValueChanged.
        invertY.onValueChanged.AddListener(a => {
            onYchange(); });
        invertX.onValueChanged.AddListener(a => {
            onXchange(); });
        lookSensitivity.onValueChanged.AddListener(a => {
            onSensChange(); });

        fullScreenToggle.onValueChanged.AddListener(a => {
            OnFullscreenToggle();
        });
        resolutionDropdown.onValueChanged.AddListener(a => {
            OnResolutionChange();
        });
        vSyncToggle.onValueChanged.AddListener(a => {
            OnVsyncToggle();
        });
        aaToggle.onValueChanged.AddListener(a => {
            OnAntialiasingToggle();
        });
        applyButton.onClick.AddListener(() => {
            OnApplyButtonClick();
        });
        gammaSlider.onValueChanged.AddListener(a => {
            OnGammeSlide();
        });
        soundVolumeSlider.onValueChanged.AddListener(a => {
            OnVolumeSlide();
        });
        resetGamma.onClick.AddListener(() => {
            OnGammaReset();
        });
        screenSpaceReflectionToggle.onValueChanged.AddListener(a => {
            OnScreenSpaceRefToggle();
        });
        bloomToggle.onValueChanged.AddListener(a => {
            OnBloomToggle();
        });
        cancel.onClick.AddListener(() => {
            OnCancel();
        });
        qualitySettings.onValueChanged.AddListener(a => {
            OnQualityChange();
        });
        shaderQuality.onValueChanged.AddListener(a => {
            OnShaderChange();
        });
        // With no settings file, this is treated as the first run: defaults are applied to the
        // engine, the controls and SavedSettings together, and then written to disk.
        if (File.Exists(Application.persistentDataPath + "/GameSettings.json"))
        {
            LoadSettings();
        }
        else
        {
            // Chained assignments set every target to the same literal, for example hasRun and
            // returnPlayer both become true.
            returnPlayer = savedSettings.hasRun = true;
            fullScreenToggle.isOn = savedSettings.fullScreen=true;
            Screen.fullScreen = true;
            bloomToggle.isOn = profileGame.bloom.enabled = savedSettings.bloom = true;
            screenSpaceReflectionToggle.isOn = savedSettings.reflection = true;
            // Quality index 3 and shader index 2 are dropdown positions. Shader index 2 maps to
            // GraphicsTier.Tier3 in OnShaderChange, which matches the tier set just above it.
            qualitySettings.value = savedSettings.qualitySettings = 3;
            // Volume 1 is full volume. It is kept in both AudioListener.volume and
            // DataManager.curVol, because the fade-in in InGameUiHandler lerps back up to curVol.
            soundVolumeSlider.value = DataManager.Ins.curVol = AudioListener.volume = savedSettings.volumeSetting = 1f;
            QualitySettings.vSyncCount = 1;
            vSyncToggle.isOn = savedSettings.vSync = true;
            Graphics.activeTier = GraphicsTier.Tier3;
            shaderQuality.value = savedSettings.shaderSettings = 2;
            lookSensitivity.value = StaticDataManager.Ins.mSense = savedSettings.mSens = 2f;
            invertX.isOn = StaticDataManager.Ins.xval = savedSettings.xval = false;
            invertY.isOn = StaticDataManager.Ins.yval = savedSettings.yval = false; 
            // Picks the list entry with the same width and height as the desktop resolution. When
            // several entries match, for example the same size at two refresh rates, the loop
            // keeps the last one. If none match, resolutionIndex keeps its default value.
            Resolution currentResolution = Screen.currentResolution;
            for (int i = 0; i < resolutions.Length; i++)
            {
                if(resolutions[i].width == currentResolution.width && resolutions[i].height == currentResolution.height)
                {
                    resolutionDropdown.value = savedSettings.resolutionIndex = i;   
                }
            }
            
            aaToggle.isOn = savedSettings.antialiasing = true;
            StaticDataManager.Ins.tutorialComplete = savedSettings.tutorialCoplete = false;
            // Persists the defaults at once, so the next enable takes the LoadSettings path.
            SaveSettings();
        }
    }
    // OnEnable adds the listeners again, so they go when the panel is disabled.
    private void OnDisable()
    {
        invertY.onValueChanged.RemoveAllListeners();
        invertX.onValueChanged.RemoveAllListeners();
        lookSensitivity.onValueChanged.RemoveAllListeners();
        fullScreenToggle.onValueChanged.RemoveAllListeners();
        resolutionDropdown.onValueChanged.RemoveAllListeners();
        vSyncToggle.onValueChanged.RemoveAllListeners();
        aaToggle.onValueChanged.RemoveAllListeners();
        applyButton.onClick.RemoveAllListeners();
        gammaSlider.onValueChanged.RemoveAllListeners();
        soundVolumeSlider.onValueChanged.RemoveAllListeners();
        resetGamma.onClick.RemoveAllListeners();
        screenSpaceReflectionToggle.onValueChanged.RemoveAllListeners();
        bloomToggle.onValueChanged.RemoveAllListeners();
        cancel.onClick.RemoveAllListeners();
        qualitySettings.onValueChanged.RemoveAllListeners();
        shaderQuality.onValueChanged.RemoveAllListeners();
    }
    public void onXchange()
    {
        // Each mouse handler updates the shared value and the saved copy, then reapplies all three
        // mouse settings to the player controller together.
        StaticDataManager.Ins.xval = savedSettings.xval = invertX.isOn;
        InGameUiHandler.Ins.applyMouseSettings();
    }
    public void onYchange()
    {
        StaticDataManager.Ins.yval = savedSettings.yval = invertY.isOn;
        InGameUiHandler.Ins.applyMouseSettings();
    }
    public void onSensChange()
    {
        StaticDataManager.Ins.mSense = savedSettings.mSens = lookSensitivity.value;
        InGameUiHandler.Ins.applyMouseSettings();
    }
    public void OnFullscreenToggle()
    {
        // Records the toggle state and switches between windowed and exclusive fullscreen. The
        // mode assignment below decides which kind of fullscreen is used.
        savedSettings.fullScreen = Screen.fullScreen = fullScreenToggle.isOn;
        Screen.fullScreen = fullScreenToggle.isOn;

        if(!fullScreenToggle.isOn)
        {
            Screen.fullScreenMode = FullScreenMode.Windowed;
        }
        if(fullScreenToggle.isOn)
        {
            Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
        }
    }

    /// <summary>
    /// The dropdown index is passed straight to QualitySettings.SetQualityLevel.
    /// </summary>
    public void OnQualityChange()
    {
        int qualityIndex = savedSettings.qualitySettings = qualitySettings.value;
        QualitySettings.SetQualityLevel(qualityIndex);
        // A quality level carries its own vSyncCount, so switching levels can override the
        // player's choice. Reapplying the toggle afterwards restores it.
        OnVsyncToggle();
    }
    /// <summary>
    /// Maps dropdown index 0, 1 or 2 to graphics tier 1, 2 or 3. Any other index changes the stored
    /// value but leaves the tier as it was.
    /// </summary>
    public void OnShaderChange()
    {
        int shaderIndex = savedSettings.shaderSettings = shaderQuality.value;
        if (shaderIndex == 0)
        {
            Graphics.activeTier = GraphicsTier.Tier1;
        }
        if (shaderIndex == 1)
        {
            Graphics.activeTier = GraphicsTier.Tier2;
        }
        if (shaderIndex == 2)
        {
            Graphics.activeTier = GraphicsTier.Tier3;
        }
    }

    /// <summary>
    /// Keeps the current fullscreen state while changing size. The index is stored so LoadSettings
    /// can restore the dropdown.
    /// </summary>
    public void OnResolutionChange()
    {
        Screen.SetResolution(resolutions[resolutionDropdown.value].width, resolutions[resolutionDropdown.value].height, Screen.fullScreen);
        savedSettings.resolutionIndex = resolutionDropdown.value;
    }
    /// <summary>
    /// vSyncCount 1 waits for every vertical blank; 0 turns vSync off.
    /// </summary>
    public void OnVsyncToggle()
    {
        if (vSyncToggle.isOn)
        {
            QualitySettings.vSyncCount = 1;
            savedSettings.vSync = true;
        }

        else if (!vSyncToggle.isOn)
        {
            QualitySettings.vSyncCount = 0;
            savedSettings.vSync = false;

        }
    }

    /// <summary>
    /// Writes the value both to the profile the camera is using now and to the game profile, so the
    /// setting also applies where profileGame is used.
    /// </summary>
    public void OnAntialiasingToggle()
    {
        mainCam.GetComponent<PostProcessingBehaviour>().profile.antialiasing.enabled = aaToggle.isOn;
        profileGame.antialiasing.enabled = savedSettings.antialiasing = aaToggle.isOn;
    }

    /// <summary>
    /// Copies the shared tutorial flag into SavedSettings. It reaches disk only on the next
    /// SaveSettings call.
    /// </summary>
    public void TutorialComplete()
    {
        savedSettings.tutorialCoplete = StaticDataManager.Ins.tutorialComplete;
    }

    public void OnApplyButtonClick()
    {
        SaveSettings();
        InGameUiHandler.Ins.InGameOptionsClose();
    }

    public void OnCancel()
    {
        // Discards unsaved edits: reading the file resets SavedSettings and the controls, and the
        // listeners reapply the old values before the panel closes.
        LoadSettings();
        InGameUiHandler.Ins.InGameOptionsClose();

    }
    public void OnGammeSlide()
    {
        // The colour grading settings are a struct: it is copied, the gamma wheel's alpha channel
        // is changed, and the copy is assigned back, because editing the copied value alone
        // changes nothing.
        var colorGradingSettings = mainCam.GetComponent<PostProcessingBehaviour>().profile.colorGrading.settings;
        colorGradingSettings.colorWheels.linear.gamma.a = gammaSlider.value;
        mainCam.GetComponent<PostProcessingBehaviour>().profile.colorGrading.settings = colorGradingSettings;

        // Applies the same gamma to the menu profile and records it.
        var menuColorGradingSettings = profileMenu.colorGrading.settings;
        menuColorGradingSettings.colorWheels.linear.gamma.a = savedSettings.gammaSetting = gammaSlider.value;
        profileMenu.colorGrading.settings = menuColorGradingSettings;

        // The game profile receives the menu profile's whole colour grading settings, not only the
        // gamma value.
        profileGame.colorGrading.settings = menuColorGradingSettings;
    }

    public void OnBloomToggle()
    {
        mainCam.GetComponent<PostProcessingBehaviour>().profile.bloom.enabled = bloomToggle.isOn;
        profileGame.bloom.enabled = savedSettings.bloom = bloomToggle.isOn;
    }
    public void OnScreenSpaceRefToggle()
    {
        mainCam.GetComponent<PostProcessingBehaviour>().profile.screenSpaceReflection.enabled = screenSpaceReflectionToggle.isOn;
        profileGame.screenSpaceReflection.enabled = savedSettings.reflection = screenSpaceReflectionToggle.isOn;
    }

    public void OnGammaReset()
    {
        // Setting the slider to 0 fires OnGammeSlide, which applies the neutral gamma to the
        // profiles.
        savedSettings.gammaSetting = gammaSlider.value = 0f;
    }

    /// <summary>
    /// Updates the live listener volume and curVol, which the audio fade-in in InGameUiHandler uses
    /// as its target.
    /// </summary>
    public void OnVolumeSlide()
    {
        AudioListener.volume = savedSettings.volumeSetting = soundVolumeSlider.value;
        DataManager.Ins.curVol = savedSettings.volumeSetting=soundVolumeSlider.value;
    }
    public void SaveSettings()
    {
        // The second argument makes the JSON indented. The same path is read by LoadSettings and
        // checked in OnEnable.
        string jsonData = JsonUtility.ToJson(savedSettings,true);
        File.WriteAllText(Application.persistentDataPath + "/GameSettings.json", jsonData);
    }
    public void LoadSettings()
    {
        // Needs the file to exist; OnEnable checks this first, while Cancel assumes the file was
        // already written.
        savedSettings = JsonUtility.FromJson<SavedSettings>(File.ReadAllText(Application.persistentDataPath + "/GameSettings.json"));
        // Each control assignment that changes a value fires its listener, which applies the
        // setting to the engine and writes it back into the new SavedSettings.
        aaToggle.isOn = savedSettings.antialiasing;
        vSyncToggle.isOn = savedSettings.vSync;
        resolutionDropdown.value = savedSettings.resolutionIndex;
        fullScreenToggle.isOn = Screen.fullScreen = savedSettings.fullScreen;
        gammaSlider.value = savedSettings.gammaSetting;
        screenSpaceReflectionToggle.isOn = savedSettings.reflection;
        bloomToggle.isOn = savedSettings.bloom;
        soundVolumeSlider.value = savedSettings.volumeSetting;
        returnPlayer = savedSettings.hasRun;
        qualitySettings.value = savedSettings.qualitySettings;
        // Volume, tutorial state and mouse values are also set directly, so they are applied even
        // when a control already showed the stored value and its listener did not fire.
        AudioListener.volume = savedSettings.volumeSetting;
        DataManager.Ins.curVol = savedSettings.volumeSetting;
        shaderQuality.value = savedSettings.shaderSettings;
        StaticDataManager.Ins.tutorialComplete =  DataManager.Ins._tutorialDone = savedSettings.tutorialCoplete;
        invertX.isOn = StaticDataManager.Ins.xval = savedSettings.xval;
        invertY.isOn = StaticDataManager.Ins.yval = savedSettings.yval;
        lookSensitivity.value = StaticDataManager.Ins.mSense = savedSettings.mSens;

        InGameUiHandler.Ins.applyMouseSettings();
        // Updates the dropdown caption, which can otherwise still show the previous entry after
        // its value is set from code.
        resolutionDropdown.RefreshShownValue();

    }
}
