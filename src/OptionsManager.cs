/*
 * Runs the options menu. On each enable it fills the resolution dropdown from Screen.resolutions
 * and hooks every control to a handler. It then either loads GameSettings.json or, on first
 * launch, applies defaults and saves them. Each handler applies its change at once (screen,
 * quality, post-processing profiles, audio, look input) and mirrors it into savedSettings, which
 * reaches disk only through SaveSettings. Apply saves and returns to the main menu. Cancel reloads
 * the file; setting a UI control's value raises its change event when the value differs, so the
 * reload re-applies the stored values through the same handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;
using Rewired;
using System.IO;
using DG.Tweening;

public class OptionsManager : MonoBehaviour
{
    /// <summary>
    /// Mirror of the menu state that is serialized to JSON; OnEnable replaces it with a fresh
    /// instance, and LoadSettings with the deserialized one.
    /// </summary>
    public SavedSettings savedSettings;
    
    public Button resetGamma;
    public Toggle screenSpaceReflectionToggle;
    public Toggle bloomToggle;
    public Toggle fullScreenToggle;
    public Toggle vSyncToggle;   
    public Toggle invertY;
    public Toggle invertX;
    public Slider lookSensitivity;
    public Dropdown resolutionDropdown;
    public Toggle aaToggle;
    public Dropdown qualitySettings;
    public Dropdown shaderQuality;
    
    public Button cancel;
    public Button applyButton;
    
    public Slider gammaSlider;
    public Slider soundVolumeSlider;

    public Button tutorial;
    private bool tutorialComplete;

    /// <summary>
    /// The dropdown index is used directly as an index into this array, so both are rebuilt
    /// together in OnEnable.
    /// </summary>
    public Resolution[] resolutions;
    
    /// <summary>
    /// Used only on first launch, to find the dropdown entry that matches the desktop resolution.
    /// </summary>
    Resolution currentRes;
        
    /// <summary>
    /// Bloom, reflection, antialiasing and gamma changes are written to profileGame so they carry
    /// into play; profileMenu only receives gamma.
    /// </summary>
    public PostProcessingProfile profileMenu;
    public PostProcessingProfile profileGame; //In game profile

    public Camera mainCam;
    public Camera renderCam;    

    /// <summary>
    /// True on first launch; otherwise copied from the saved hasRun flag.
    /// </summary>
    public bool returnPlayer;

    void OnEnable()
    {
        savedSettings = new SavedSettings();
        
        resolutions = Screen.resolutions;

        // Cleared first so that re-enabling the menu does not append duplicate entries.
        resolutionDropdown.options.Clear();
        foreach (Resolution resolution in resolutions)
        {
            resolutionDropdown.options.Add(new Dropdown.OptionData(resolution.ToString()));
        }
        
        // Listeners are added before settings are loaded or defaulted, so the assignments below
        // run these handlers whenever a value actually changes.
        invertY.onValueChanged.AddListener(delegate{onYchange();});
        invertX.onValueChanged.AddListener(delegate{onXchange();});
        lookSensitivity.onValueChanged.AddListener(delegate{onSensChange();});

        fullScreenToggle.onValueChanged.AddListener(delegate { OnFullscreenToggle(); });
        resolutionDropdown.onValueChanged.AddListener(delegate { OnResolutionChange(); });
        vSyncToggle.onValueChanged.AddListener(delegate { OnVsyncToggle(); });
        aaToggle.onValueChanged.AddListener(delegate { OnAntialiasingToggle(); });
        applyButton.onClick.AddListener(delegate { OnApplyButtonClick(); });
        gammaSlider.onValueChanged.AddListener(delegate { OnGammeSlide(); });
        soundVolumeSlider.onValueChanged.AddListener(delegate { OnVolumeSlide(); });
        resetGamma.onClick.AddListener(delegate { OnGammaReset(); });
        screenSpaceReflectionToggle.onValueChanged.AddListener(delegate { OnScreenSpaceRefToggle(); });
        bloomToggle.onValueChanged.AddListener(delegate { OnBloomToggle(); });
        cancel.onClick.AddListener(delegate { OnCancel(); });
        qualitySettings.onValueChanged.AddListener(delegate { OnQualityChange(); });
        shaderQuality.onValueChanged.AddListener(delegate { OnShaderChange(); });
        // Resets the tutorial flag in memory and in the file at once, without Apply; SaveSettings
        // writes the whole savedSettings, so changes already made in the menu are saved with it.
        tutorial.onClick.AddListener(delegate { savedSettings.tutorialCoplete = StaticDataManager.Ins.tutorialComplete = false; SaveSettings();});
        
        if(File.Exists(Application.persistentDataPath + "/GameSettings.json")) //if already a json saved file
        {
            LoadSettings();
        }
        else
        {
            // First launch: each chained statement assigns right to left, so the literal reaches
            // the live setting, the control and savedSettings in one step.
            returnPlayer = savedSettings.hasRun = true; //Indicates that game has been opened once
            
            //set All Settings to start up preferences Json
            savedSettings.fullScreen = fullScreenToggle.isOn = true;
            Screen.fullScreen = true;
            
            savedSettings.bloom = bloomToggle.isOn = true;
            profileGame.bloom.enabled = true;
            
            savedSettings.reflection = screenSpaceReflectionToggle.isOn = true;
            
            savedSettings.qualitySettings = qualitySettings.value = 3;
            
            savedSettings.volumeSetting = AudioListener.volume = DataManager.Ins.curVol = soundVolumeSlider.value = 1;
            
            QualitySettings.vSyncCount = 1;
            savedSettings.vSync = vSyncToggle.isOn = true;

            Graphics.activeTier = UnityEngine.Rendering.GraphicsTier.Tier3;
            savedSettings.shaderSettings = shaderQuality.value = 2;
            //Gamma Settings
            savedSettings.gammaSetting = gammaSlider.value = 0;
            savedSettings.mSens = StaticDataManager.Ins.mSense = lookSensitivity.value = 2;
            savedSettings.xval = StaticDataManager.Ins.xval = invertX.isOn = false;
            savedSettings.yval = StaticDataManager.Ins.yval = invertY.isOn = false;

            currentRes = Screen.currentResolution;
            
            // If several modes share the desktop width and height (for example at different
            // refresh rates), the loop keeps the last matching index; if none match,
            // resolutionIndex keeps its default.
            for (int i = 0; i < resolutions.Length; i++)
            {
                if (resolutions[i].width == currentRes.width && resolutions[i].height == currentRes.height)
                {
                    savedSettings.resolutionIndex = resolutionDropdown.value = i;
                }
            }
            
            savedSettings.antialiasing = aaToggle.isOn = true;
            
            savedSettings.tutorialCoplete = StaticDataManager.Ins.tutorialComplete = false;
            
            // Writing the defaults makes the next enable take the LoadSettings branch.
            SaveSettings();
        }               
    }

    // OnEnable adds the listeners again, so they go when the menu is disabled.
    void OnDisable()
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
        tutorial.onClick.RemoveAllListeners();
    }

    public void onXchange()
    {
        savedSettings.xval = StaticDataManager.Ins.xval = invertX.isOn;
    }
    
    public void SetController()
    {
    }
    
    public void onYchange()
    {
        savedSettings.yval = StaticDataManager.Ins.yval = invertY.isOn;
    }

    public void onSensChange()
    {
        savedSettings.mSens = StaticDataManager.Ins.mSense = lookSensitivity.value;
    }
    
    public void OnFullscreenToggle() //Action for toggle to play when changed
    {
        // The chain sets Screen.fullScreen before storing the flag.
        savedSettings.fullScreen = Screen.fullScreen = fullScreenToggle.isOn;

        Screen.fullScreen = fullScreenToggle.isOn;
      
        //Exclusive Check
        //if is currently toggled on (checked)
        if (!fullScreenToggle.isOn)
        {
            Screen.fullScreenMode = FullScreenMode.Windowed;    
        }
        if (fullScreenToggle.isOn)
        {
            Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
        }
    }

    public void OnQualityChange()
    {
        int qualityIndex = savedSettings.qualitySettings = qualitySettings.value;
        // Unity quality levels carry their own vSync setting, so the toggle's choice is reapplied
        // right after the level changes.
        QualitySettings.SetQualityLevel(qualityIndex);
        
        OnVsyncToggle();
    }
    
    public void OnShaderChange()
    {
        int shaderIndex = savedSettings.shaderSettings = shaderQuality.value;
        // Indexes 0, 1 and 2 map to graphics tiers 1, 2 and 3; any other index leaves the tier
        // unchanged.
        if (shaderIndex == 0) //Off
        {
            Graphics.activeTier = UnityEngine.Rendering.GraphicsTier.Tier1;
        }
        
        if (shaderIndex == 1) //Mid
        {
            Graphics.activeTier = UnityEngine.Rendering.GraphicsTier.Tier2;
        }
        
        if (shaderIndex == 2) //High
        {
            Graphics.activeTier = UnityEngine.Rendering.GraphicsTier.Tier3;
        }
    }

    public void OnResolutionChange()
    {
        // The current fullscreen state is kept; the dropdown value must be a valid index into
        // resolutions.
        Screen.SetResolution(resolutions[resolutionDropdown.value].width, resolutions[resolutionDropdown.value].height, Screen.fullScreen);
        savedSettings.resolutionIndex = resolutionDropdown.value;
    }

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

    public void OnAntialiasingToggle()
    {

        // Both cameras' active profiles and the in-game profile receive the change, but only one
        // value is stored.
        renderCam.GetComponent<PostProcessingBehaviour>().profile.antialiasing.enabled = aaToggle.isOn;
        mainCam.GetComponent<PostProcessingBehaviour>().profile.antialiasing.enabled = aaToggle.isOn; 
        profileGame.antialiasing.enabled = savedSettings.antialiasing = aaToggle.isOn;
    }

    public void OnApplyButtonClick()
    {
        SaveSettings();
        // Expects a MainMenuNav component on the same object.
        transform.GetComponent<MainMenuNav>().MainSwitch();
    }

    public void OnCancel()
    {
        // Reverts both the controls and, through their listeners, the live settings to the saved
        // file, which always exists after OnEnable because the first-launch branch saves it.
        LoadSettings();
        transform.GetComponent<MainMenuNav>().MainSwitch();
    }

    public void OnGammeSlide()
    {
        //Cam
        ColorGradingModel.Settings maininCam = mainCam.GetComponent<PostProcessingBehaviour>().profile.colorGrading.settings;
        maininCam.colorWheels.linear.gamma.a = gammaSlider.value;
        mainCam.GetComponent<PostProcessingBehaviour>().profile.colorGrading.settings = maininCam;

        ColorGradingModel.Settings renderinCam = renderCam.GetComponent<PostProcessingBehaviour>().profile.colorGrading.settings;
        renderinCam.colorWheels.linear.gamma.a = gammaSlider.value;
        renderCam.GetComponent<PostProcessingBehaviour>().profile.colorGrading.settings = renderinCam;
       
        //PP
        ColorGradingModel.Settings color = profileMenu.colorGrading.settings;
        color.colorWheels.linear.gamma.a = savedSettings.gammaSetting = gammaSlider.value;
        profileMenu.colorGrading.settings = color;
        
        // The game profile receives the menu profile's whole colour-grading value, so all its
        // colour-grading fields become the menu's, not just gamma.
        profileGame.colorGrading.settings = color;
    }

    public void OnBloomToggle()
    {
        renderCam.GetComponent<PostProcessingBehaviour>().profile.bloom.enabled = bloomToggle.isOn;
        mainCam.GetComponent<PostProcessingBehaviour>().profile.bloom.enabled = bloomToggle.isOn; 
        profileGame.bloom.enabled = savedSettings.bloom = bloomToggle.isOn;
    }

    public void OnScreenSpaceRefToggle()
    {
        renderCam.GetComponent<PostProcessingBehaviour>().profile.screenSpaceReflection.enabled = screenSpaceReflectionToggle.isOn;
        mainCam.GetComponent<PostProcessingBehaviour>().profile.screenSpaceReflection.enabled = screenSpaceReflectionToggle.isOn; 
        profileGame.screenSpaceReflection.enabled = savedSettings.reflection = screenSpaceReflectionToggle.isOn;
    }

    public void OnGammaReset()
    {
        // Setting the slider raises its change event when the value differs, so OnGammeSlide
        // re-applies a gamma of 0 to the cameras and both profiles.
        savedSettings.gammaSetting = gammaSlider.value = 0;
    }

    public void OnVolumeSlide()
    {                
        AudioListener.volume = savedSettings.volumeSetting = soundVolumeSlider.value;
        // The slider value reaches both the global audio listener and DataManager's current
        // volume.
        DataManager.Ins.curVol = savedSettings.volumeSetting = soundVolumeSlider.value;
    }

    public void SaveSettings() //refreshes each savedSettings
    {
        // Pretty-printed; File.WriteAllText replaces any earlier file.
        string jsonData = JsonUtility.ToJson(savedSettings, true);
        File.WriteAllText(Application.persistentDataPath + "/GameSettings.json", jsonData);
    }

    public void LoadSettings()
    {
        // Replaces savedSettings with a new object; a missing or unreadable file throws here
        // before any control is touched.
        savedSettings = JsonUtility.FromJson<SavedSettings>(File.ReadAllText(Application.persistentDataPath + "/GameSettings.json"));

        aaToggle.isOn = savedSettings.antialiasing;
        vSyncToggle.isOn = savedSettings.vSync;
        // The resolution index is set before fullscreen, so a resulting OnResolutionChange uses
        // the fullscreen state from before this load.
        resolutionDropdown.value = savedSettings.resolutionIndex;
        fullScreenToggle.isOn = Screen.fullScreen = savedSettings.fullScreen;
        gammaSlider.value = savedSettings.gammaSetting;
        screenSpaceReflectionToggle.isOn = savedSettings.reflection;
        bloomToggle.isOn = savedSettings.bloom;
        soundVolumeSlider.value = savedSettings.volumeSetting;
        returnPlayer = savedSettings.hasRun;
        qualitySettings.value = savedSettings.qualitySettings;
        AudioListener.volume = savedSettings.volumeSetting;
        DataManager.Ins.curVol = savedSettings.volumeSetting;
        shaderQuality.value = savedSettings.shaderSettings;
        // The tutorial flag is copied to both data managers.
        StaticDataManager.Ins.tutorialComplete = DataManager.Ins._tutorialDone = savedSettings.tutorialCoplete;
        invertX.isOn = StaticDataManager.Ins.xval = savedSettings.xval;
        invertY.isOn = StaticDataManager.Ins.yval = savedSettings.yval;
        lookSensitivity.value = StaticDataManager.Ins.mSense = savedSettings.mSens;
        // Updates the dropdown caption to the selected entry, because the options were rebuilt in
        // OnEnable.
        resolutionDropdown.RefreshShownValue();
    }
}
