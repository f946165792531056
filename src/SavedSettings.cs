/*
 * The settings record that OptionsManager, InGameOptionsManager and TutorialSaveSystem write to
 * and read from GameSettings.json with JsonUtility. Field names are spelled as the callers spell
 * them (tutorialCoplete included), since they are also the JSON keys.
 */
[System.Serializable]
public class SavedSettings
{
    public bool hasRun;
    public bool fullScreen;
    public int resolutionIndex;
    public bool vSync;
    public bool antialiasing;
    public int qualitySettings;
    public int shaderSettings;
    public float gammaSetting;
    public bool bloom;
    public bool reflection;
    public float volumeSetting;
    public float mSens;
    public bool xval;
    public bool yval;
    public bool tutorialCoplete;
}
