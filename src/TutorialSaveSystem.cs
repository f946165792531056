/*
 * Keeps the tutorial-complete flag in pretty-printed JSON at GameSettings.json under
 * Application.persistentDataPath. Start loads it into StaticDataManager and DataManager, and
 * TutorialComplete copies the flag back from StaticDataManager before writing.
 */
using UnityEngine;
using System.IO;

public class TutorialSaveSystem : MonoBehaviour
{
    public SavedSettings savedSettings;
    public static TutorialSaveSystem Ins;

    public void Start()
    {
        Ins = this;
        savedSettings = new SavedSettings();
        LoadSettings();
    }

    public void TutorialComplete()
    {
        savedSettings.tutorialCoplete = StaticDataManager.Ins.tutorialComplete;
        SaveSettings();
    }

    public void SaveSettings()
    {
        string json = JsonUtility.ToJson(savedSettings, true);
        File.WriteAllText(Application.persistentDataPath + "/GameSettings.json", json);
    }

    public void LoadSettings()
    {
        // If the file does not exist, File.ReadAllText throws and neither manager's flag is set.
        savedSettings = JsonUtility.FromJson<SavedSettings>(File.ReadAllText(Application.persistentDataPath + "/GameSettings.json"));
        StaticDataManager.Ins.tutorialComplete = DataManager.Ins._tutorialDone = savedSettings.tutorialCoplete;
    }

}
