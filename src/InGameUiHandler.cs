/*
 * Runs the in-game pause and options overlay, a full-screen fade, timed tip popups and the death
 * sequence. Escape or joystick button 7 calls LoadOptionsPanel, which toggles the pause panel: it
 * freezes time, pauses audio and videos, frees the cursor and toggles the first-person controller
 * through CamLock; a second call reverses all of this. InGameOptions and InGameOptionsClose swap
 * between the pause panel and the settings panel, and the inGameOptionsOpen flag keeps the game
 * paused while settings are shown. A transparent 1x1 texture is drawn over the screen each GUI
 * pass, and Fader changes its alpha while also fading the listener volume.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityStandardAssets.Characters.FirstPerson;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class InGameUiHandler : MonoBehaviour {
    // ReSharper disable once InconsistentNaming
    public static InGameUiHandler Ins;
    /// <summary>
    /// The pause panel; inGameOptionSettings is the separate settings panel opened from it.
    /// </summary>
    public GameObject optionsPanel;
    public GameObject playerDeath;
   
    /// <summary>
    /// True while the pause panel is shown. Flipped only by LoadOptionsPanel.
    /// </summary>
    public bool optionsPanelToggle;
    private bool _instantiateDeathCanvase;
    private bool isFocused;
    
    /// <summary>
    /// The system cursor position captured on unpause. Update moves the cursor back to it every
    /// frame while neither panel is open.
    /// </summary>
    private Vector2 _cursorForcePos;

    // fade stuff-------
    private Texture2D blk;
    private float fadeAlph;
    //end fade thing--------

    public GameObject Player;
    public bool canCast;

    
    private bool _isDying;

  
    public Image Run;
    public Image FlashLight;

    public VideoPlayer[] videos;

    public GameObject inGameOptionSettings;
    private bool inGameOptionsOpen;

    public GameObject saveLoad;
    public GameObject saved;
    public Button saveButton;
    public Button menuButton;
    public Button opButton;
    public Button resumeGame;
    
    // Use this for initialization
    void Awake () {
        // Single static instance used by InGameOptionsManager and other classes; the last object
        // to run Awake wins.
        Ins = this;
        canCast = true;
        blk = new Texture2D(1, 1);
        // Starts fully transparent, so the full-screen overlay is invisible until Fader raises its
        // alpha.
        blk.SetPixel(0, 0, new Color(0, 0, 0, 0));
        blk.Apply();

        // Applies the shared mouse values to the player controller as soon as the scene loads.
        applyMouseSettings();

    }

  
  
  

    /// <summary>
    /// Shows the death screen after wait1 seconds, plays a sound, waits wait2 more seconds, then
    /// sets the death flag and goes to the title scene. _isDying blocks the auto-pause on focus
    /// loss.
    /// </summary>
    IEnumerator DeathCo(float wait1, float wait2)
    {
        _isDying = true;
        yield return new WaitForSeconds(wait1);
        playerDeath.SetActive(true);
        AudioManager.Ins.PlaySound(10, 20, 0, false);
        yield return new WaitForSeconds(wait2);
        DataManager.Ins.Die = true;
        ToMainMenu();
    }

	/// <summary>
	/// true fades to black at 1 alpha per second, about 1 second, then lowers the volume to 0 over
	/// 1 second. false fades from black at 0.2 per second, so about 5 seconds from full black, then
	/// raises the volume from 0 to DataManager.curVol over 1 second.
	/// </summary>
	IEnumerator Fader(bool fadetype)
    {
        float elapsedTime = 0f;
        float currentVolume = AudioListener.volume;
        if (fadetype)
        {
            while (fadeAlph < 1f)
            {
                fadeAlph += (Time.deltaTime);
                if (fadeAlph > 1)
                {
                    fadeAlph = 1;
                }
                blk.SetPixel(0, 0, new Color(0f, 0f, 0f, fadeAlph));
                blk.Apply();
                yield return null;
            }
            while (elapsedTime < 1f)
            {
                elapsedTime += Time.deltaTime;
                // Lerps from the volume captured when the coroutine started, so a later change to
                // the listener volume does not affect the curve.
                AudioListener.volume = Mathf.Lerp(currentVolume, 0.0f, elapsedTime / 1f);
                yield return null;
            }
        }

        if (!fadetype)
        {
            while (fadeAlph > 0f)
            {
                fadeAlph -= (Time.deltaTime * .2f);
                if (fadeAlph < 0f)
                {
                    fadeAlph = 0;
                }
                blk.SetPixel(0, 0, new Color(0f, 0f, 0f, fadeAlph));   
                blk.Apply();
                yield return null;
            }

            while (elapsedTime < 1f)
            {
                elapsedTime += Time.deltaTime;
                AudioListener.volume = Mathf.Lerp(0.0f, DataManager.Ins.curVol, elapsedTime / 1f);
                yield return null;
            }
            

        }
    }

    public void SaveTextStarter()
    {
        saved.SetActive(true);
    }

    /// <summary>
    /// A negative sensitivity inverts that axis: with mSense 2 and xval true, XSensitivity becomes
    /// -2 while YSensitivity stays 2 if yval is false.
    /// </summary>
    public void applyMouseSettings()
    {
        if (StaticDataManager.Ins.xval)
        {
            Player.GetComponent<FirstPersonController>().m_MouseLook.XSensitivity = -StaticDataManager.Ins.mSense;
        }
        if (StaticDataManager.Ins.yval)
        {
            Player.GetComponent<FirstPersonController>().m_MouseLook.YSensitivity = -StaticDataManager.Ins.mSense;
        }
        if (!StaticDataManager.Ins.xval)
        {
            Player.GetComponent<FirstPersonController>().m_MouseLook.XSensitivity = StaticDataManager.Ins.mSense;
        }
        if (!StaticDataManager.Ins.yval)
        {
            Player.GetComponent<FirstPersonController>().m_MouseLook.YSensitivity = StaticDataManager.Ins.mSense;

        }
    }

    void OnGUI()
    {
        // Draws the fade texture stretched over the whole screen on every GUI event.
        GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),blk);
    }

    


    public void CamFade(bool fadeType)
    {
        StartCoroutine(Fader(fadeType));
    }

    
    void ForceGlobalMousePosition()
    {
        // Centres the system cursor using the desktop resolution, not the window size.
        CursorControl.SetGlobalCursorPos(new Vector2(Screen.currentResolution.width/2,Screen.currentResolution.height/2));
    }

    public void InGameOptions()
    {
        // In scenes above index 2, hides the saved message before the settings panel opens.
        if (DataManager.Ins.scene > 2)
        {
            if (saved.activeSelf)
            {
                saved.SetActive(false);
            }
        }
        optionsPanel.SetActive(false);
        inGameOptionSettings.SetActive(true);
        inGameOptionsOpen = true;
        // Selecting a button gives gamepad navigation a starting point in the newly shown panel.
        opButton.Select();
    }

    public void InGameOptionsClose()
    {   
        optionsPanel.SetActive(true);
        inGameOptionSettings.SetActive(false);
        inGameOptionsOpen = false;
        resumeGame.Select();
    }

    public void LoadOptionsPanel()
    {
        
        // Each call flips the pause state. When the settings panel is open the game stays paused
        // even though the pause panel is hidden.
        optionsPanelToggle = !optionsPanelToggle;
        optionsPanel.SetActive(optionsPanelToggle);
        if (optionsPanelToggle || inGameOptionsOpen)
        {
            Time.timeScale = 0;
            AudioListener.pause = true;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            foreach (var video in videos)
            {
                video.Pause();
            }
        }

        if (!optionsPanelToggle && !inGameOptionsOpen)
        {
            // Remembers where the cursor is so Update can hold it there during play.
            _cursorForcePos = CursorControl.GetGlobalCursorPos();
            Time.timeScale = 1;
            if (DataManager.Ins.scene > 2)
            {
                if (saved.activeSelf)
                {
                    saved.SetActive(false);
                }
            }
        }
        if(!optionsPanelToggle && !inGameOptionsOpen)
        {
            AudioListener.pause = false;
            foreach (var video in videos)
            {
                video.Play();
            }
        }
        // canCast and the controller's enabled state in CamLock are flipped, not set, so they stay
        // correct only if open and close calls alternate.
        canCast = !canCast;
        if (!optionsPanelToggle && !inGameOptionsOpen)
        {
            // Toggles visibility rather than hiding the cursor, so it depends on the cursor having
            // been made visible when pausing.
            Cursor.visible = !Cursor.visible;
        }
        if (!optionsPanelToggle && !inGameOptionsOpen)
        {
            Cursor.lockState = CursorLockMode.Locked;
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
        }
        CamLock();
        

    }
    public void ToMainMenu()
    {
        // Toggles the controller and restores normal time before loading the title scene, because
        // timeScale carries over between scenes.
        CamLock();
        Time.timeScale = 1;
        DataManager.Ins.Death();
        SceneManager.LoadScene("title");
        
    }

    public void Death(float wait1, float wait2)
    {
        StartCoroutine(DeathCo(wait1, wait2));
    }

    void OnApplicationFocus(bool focus)
    {     
        // Losing window focus during normal play opens the pause panel. This is skipped when a
        // panel is already open or the death sequence is running.
        if(!focus && !optionsPanelToggle && !_isDying && !inGameOptionsOpen)
        {
           LoadOptionsPanel();
        }

        if(focus && _isDying)
        {
            Time.timeScale = 1;
        }

    }
    

    public void CamLock()
    {
        // Skipped while DataManager reports the player dying, leaving the controller as it is.
        if (!DataManager.Ins.dying)
        {
            Player.GetComponent<FirstPersonController>().enabled =
                !Player.GetComponent<FirstPersonController>().enabled;
        }
    }

    IEnumerator FLtip()
    {
        StaticDataManager.Ins.lightNotip = true;
        FlashLight.DOColor(new Color(1f, 1f, 1f, 1f), 1f);
        yield return new WaitForSeconds(4f);
        // Fades the tip image out over 1 second, then destroys the Image component.
        FlashLight.DOColor(new Color(1f, 1f, 1f, 0f), 1f).OnComplete(() =>
        {
            Destroy(FlashLight);
        });
    }

    IEnumerator RunTip()
    {
        // Waits 10 seconds, shows the run tip for 4 seconds and fades it out. After 1.2 more
        // seconds it triggers the puzzle's solved music.
        yield return new WaitForSeconds(10f);
        StaticDataManager.Ins.runNotip = true;
        Run.DOColor(new Color(1f, 1f, 1f, 1f), 1f);
        yield return new WaitForSeconds(4f);
        Run.DOColor(new Color(1f, 1f, 1f, 0f), 1f).OnComplete(() => { Destroy(Run); });
        yield return new WaitForSeconds(1.2f);
        FlashlightPuzzle.Ins.SolvedMusic();
    }

    // Update is called once per frame
    void Update()
    {
        // Opens the pause panel only from play. Closing it goes through the panel's own buttons,
        // since both panel flags must be false here.
        if (Input.GetKeyDown(KeyCode.Escape) && Application.isFocused && !optionsPanelToggle && !inGameOptionsOpen
            || Input.GetKeyDown(KeyCode.JoystickButton7) && Application.isFocused && !optionsPanelToggle && !inGameOptionsOpen)
        {
            LoadOptionsPanel();
            resumeGame.Select();

            // Once DataManager reports the monster out, saving and returning to the menu are
            // blocked during a chase or while the player is dying. Otherwise the save button is
            // enabled only in scenes above index 2.
            if (DataManager.Ins.monsterOut)

            {
                
                if (MonsterChase.Ins.chaseOn || PlayerBehavior.Ins.willDie || DataManager.Ins.dying )
                {
                    saveButton.interactable = false;
                    menuButton.interactable = false;
                }
                else
                {
                    saveButton.interactable = true;
                    menuButton.interactable = true;
                }
                

            }
            else
            {
                if (DataManager.Ins.scene>2)
                {
                    saveButton.interactable = true;
                }
                menuButton.interactable = true;

            }


        }

    

        if (!optionsPanelToggle && !inGameOptionsOpen)
        {
            CursorControl.SetGlobalCursorPos(_cursorForcePos);
        }

    }
}
