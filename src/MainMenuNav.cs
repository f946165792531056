/*
 * Drives the title menu. Start sets up the cursor, the version label and the load button, and
 * starts two coroutines: one removes a screen blocker after a second, the other loops the ship
 * animations. The button handlers switch between the main and options canvases. Update watches
 * typed text for a cheat code that sets flags in StaticDataManager and DataManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CI.QuickSave;

public class MainMenuNav : MonoBehaviour
{
    public GameObject mainCanvas, optionsCanvas;
    public string buildVersion;
    public AudioSource gamma;
    public Text version;
    
    public GameObject ship;
    public Image blocker;
    public Button load;

    public AudioSource code;
    public Text[] codePost;
    private string codeEntry;
    public Button NewGame, Options;
    private string bigHeadKey = "87bh29";


    public void Start()
    {
        //Setting the cursor and its control
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        version.text = "Build " + buildVersion;
        AudioListener.pause = false;
        StartCoroutine("RunShip");
        StartCoroutine("BlockScreen");

        // Load is offered only when a QuickSave root named "Elog" exists.
        if (QuickSaveRoot.Exists("Elog"))
        {
            load.interactable = true;
        }
        else
        {
            load.interactable = false;
        }

        NewGame.Select();
    }

    IEnumerator BlockScreen()
    {
        yield return new WaitForSeconds(1);
        // Destroys the Image component, not its GameObject.
        Destroy(blocker);
    }

    IEnumerator RunShip()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            ship.GetComponent<Animator>().Play("shipAnimTo");
            // Integer ranges exclude the maximum, so the ship stays for 25 to 39 seconds, then is
            // away for 85 to 154 seconds plus the 2-second lead.
            yield return new WaitForSeconds(Random.Range(25, 40));
            ship.GetComponent<Animator>().Play("shipAnimFrom");
            yield return new WaitForSeconds(Random.Range(85,155));
        }
    }

    public void OptionsSwitch()
    {
        mainCanvas.SetActive(false);
        optionsCanvas.SetActive(true);
        Options.Select();
        gamma.Play();
    }

    public void MainSwitch()
    {
        optionsCanvas.SetActive(false);
        mainCanvas.SetActive(true);
        NewGame.Select();
        gamma.Pause();
    }


    public void QuitGame()
    {
        Application.Quit();
    }


    IEnumerator CodePost(string key)
    {
        // Both labels show the message for three seconds and are then cleared.
        codePost[0].text = key;
        codePost[1].text = key;
        yield return new WaitForSeconds(3);
        codePost[0].text = null;
        codePost[1].text = null;

    }


    void Update()
    {
        if (!StaticDataManager.Ins.bigHead)
        {
            // Typed characters build up in codeEntry, so the code matches wherever it ends; once
            // bigHead is set, later frames skip this check.
            foreach (char c in Input.inputString)
            {
                codeEntry += c;
                if (codeEntry.EndsWith(bigHeadKey))
                {
                    StaticDataManager.Ins.bigHead = true;
                    code.Play();
                    StartCoroutine(CodePost("Little Guy!"));
                    DataManager.Ins.Cheat = true;
                }
            }
        }
        
    }
}
