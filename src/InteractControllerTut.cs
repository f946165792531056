/*
 * Does the same job as the main interaction controller, for the tutorial: each frame RayCheck aims
 * a 3-unit ray from the screen centre against interactMask and records the hit's tag and
 * transform. A left click or joystick button 0, while canCast is true, goes through mouseClick.
 * "InteractSwitch" objects are routed by name to ActivateSwitch, which mostly calls
 * TutorialPuzzleManager, and other objects go to Activate. Each click starts a half-second
 * InteractHold lockout, and levelJump restores normal play state before handing off to
 * TutorialManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class InteractControllerTut : MonoBehaviour
{
    public static InteractControllerTut Ins;

    //UI Component
    public GameObject crosshair;//UI CROSSHAIR
    public Sprite activeCH;//IVE CROSSHARIR
    public Sprite inactiveCH;//NO CROSHAIR LMAO
    public LayerMask interactMask;//MASK VALUE
    public LayerMask uiMask;//MASK VALUE
    bool interact;//WHETHER OR NOT THE PLAYER INTERACTS
    int objectType;
    public Transform objectTrans;
    string objectTag;
    GameObject door;

    public bool interactLockout;

    /// <summary>
    /// Rises by one per TS_TUT_EGswitch press and triggers InteractRunner(7) when it reaches
    /// exactly 2. Each switch moves to layer 0 after its press, so it cannot be counted twice.
    /// </summary>
    int eCount;//counts the number of e puzzles that hae been passed

    void Awake()
    {
        Ins = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    IEnumerator InteractHold(float holdTime)
    {
        interactLockout = true;
        yield return new WaitForSeconds(holdTime);
        interactLockout = false;
    }

    void RayCheck() // Checks and Activates when an interactable entry is in view and mouse button is clicked.
    {
        var crosshairimage = crosshair.GetComponent<Image>();

        RaycastHit hit;
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        if (Physics.Raycast(ray, out hit, 3f, interactMask))
        {
            crosshairimage.sprite = activeCH;
            interact = true;
            objectTag = hit.collider.tag;
            objectTrans = hit.transform;
        }
        else
        {
            crosshairimage.sprite = inactiveCH;
            interact = false;
        }
    }
    void Activate()
    {

        /////////////PUZZLE INTERACTS  
        if (objectTag == "HealthCheck")
        {
            // Layer 0 takes the terminal out of the ray, and EntryPuzzle is started by name on
            // TutorialManager, not on this object.
            AudioManager.Ins.StopSound(0, 6, 2);
            objectTrans.GetComponent<AudioSource>().Play();
            objectTrans.gameObject.layer = 0;
            TutorialManager.Ins.StartCoroutine("EntryPuzzle");
        }

        if (objectTag == "Animate")
        {
            WorldAnimController.Ins.RunAnim(objectTrans, 2);
        }

        if (objectTrans.name == "TurboButton")
        {
            DataManager.Ins.TurboButton = true;
        }
    }

    void ActivateSwitch(string key)
    {
        switch (key)
        {
            case "PuzzlesOn":
                TutorialPuzzleManager.Ins.PowerOn();
                break;
            case "TS_TUT_ThinSlider":
                TutorialPuzzleManager.Ins.PuzzleMed(objectTrans.gameObject);
                break;
            case "BoxAccessDoor":
                TutorialPuzzleManager.Ins.InteractRunner(2);
                break;
            case "TS_TUT_TunnelAccessDoor":
                TutorialPuzzleManager.Ins.InteractRunner(3);
                break;
            case "HardPuzzleSlider":
                TutorialPuzzleManager.Ins.PuzzleHard(objectTrans.gameObject);
                break;
            case "TS_TUT_DataSwitch":
                // Array.IndexOf returns -1 when the clicked object is not in dataSwitches, and
                // that -1 is passed to DataFlip unchanged.
                int diss = System.Array.IndexOf(TutorialPuzzleManager.Ins.dataSwitches, objectTrans.gameObject);
                TutorialPuzzleManager.Ins.DataFlip(diss);
                objectTrans.gameObject.layer = 0;
                break;
            case "TS_TUT_HallEntryDoor":
                TutorialPuzzleManager.Ins.InteractRunner(4);
                break;
            case "TS_TUT_EGswitch":
                AudioManager.Ins.PlaySound(0, 15);
                objectTrans.GetComponent<Animator>().Play("Play");
                objectTrans.gameObject.layer = 0;
                eCount += 1;
                if (eCount == 2)
                {
                    TutorialPuzzleManager.Ins.InteractRunner(7);
                }
                break;
        }
    }
    void mouseClick() // running nodes on buttons
    {
        if (interact && !interactLockout && objectTag != "InteractSwitch")
        {
            StartCoroutine(InteractHold(0.5f));
            Activate();
        }
        if (interact && !interactLockout && objectTag == "InteractSwitch")
        {
            StartCoroutine(InteractHold(0.5f));
            ActivateSwitch(objectTrans.name);
        }
    }

    /// <summary>
    /// Time scale, audio and the crouch and tutorial flags are all reset before LevelJump is
    /// called, so they are already in place while it runs.
    /// </summary>
    public void levelJump()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        DataManager.Ins.noCrouch = false;
        StaticDataManager.Ins.tutorialComplete = true;
        TutorialManager.Ins.LevelJump();
    }

    // Update is called once per frame
    void Update()
    {
        RayCheck();
        // Same grouping as the main controller: each input is paired with canCast, and RayCheck
        // runs first.
        if (Input.GetMouseButtonDown(0) && InGameUiHandler.Ins.canCast || Input.GetKeyDown(KeyCode.Joystick1Button0) && InGameUiHandler.Ins.canCast)
        {
            mouseClick();
        }
    }
}
