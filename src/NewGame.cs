/*
 * Starts a new game from the menu. NewGameCheck is the entry point: if a save named "Elog" exists,
 * it shows a warning panel and focuses its confirm button. Otherwise it deletes the save file and
 * loads the tutorial or the main loader scene, depending on StaticDataManager's tutorial flag.
 * NewWarnGame runs that same delete-and-load step once the warning is confirmed, and CancelPanel
 * closes the warning.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;
using DG.Tweening;
using CI.QuickSave;

public class NewGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
             
    }

    [SerializeField] private GameObject panel;
    public Button newWarning;
    public Button NewGameButton; 

    public void NewWarnGame()
    {
        if (!StaticDataManager.Ins.tutorialComplete)
        {
            QuickSaveRaw.Delete("Elog.sd");
            SceneManager.LoadScene("LoadTut");
        }
        else 
        {
            QuickSaveRaw.Delete("Elog.sd");
            SceneManager.LoadScene("LoadMain");
        }
    }
    
    public void CancelPanel()
    {
        panel.SetActive(false);
        // Focus goes back to the new-game button so keyboard or controller navigation can continue
        // after the panel closes.
        NewGameButton.Select();
    }

    public void NewGameCheck()
    {
        //New Game Action and Check for Saves
        if (QuickSaveRoot.Exists("Elog"))
        {
            // The scene is not changed here; the panel's buttons decide between NewWarnGame and
            // CancelPanel.
            panel.SetActive(true);
            newWarning.Select();
        }
        else
        {
            if (!StaticDataManager.Ins.tutorialComplete)
            {
                QuickSaveRaw.Delete("Elog.sd");
                SceneManager.LoadScene("LoadTut");
            }
            else
            {
                QuickSaveRaw.Delete("Elog.sd");
                SceneManager.LoadScene("LoadMain");
            }
        }  
    }
}
