/*
 * Each frame, Update casts a ray from the centre of the main camera's view, reaching up to 3 units
 * against interactMask, and RayCheck swaps the crosshair sprite to show whether anything is hit.
 * On a hit it records the collider's tag in objectTag and the hit transform in objectTrans. A left
 * click or joystick button 0, while InGameUiHandler.Ins.canCast is true, reaches mouseClick.
 * mouseClick sends objects tagged "InteractSwitch" to ActivateSwitch, keyed by object name, and
 * every other hit to Activate, which compares tag and name against a long run of independent
 * checks and calls the matching puzzle, door, audio and data singletons. Each accepted click
 * starts InteractHold, which blocks further clicks for half a second, and Awake publishes the
 * instance through the static Ins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class InteractController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if several instances exist, the one whose Awake ran last is the one
    /// stored here.
    /// </summary>
    public static InteractController Ins;

    //UI Component
    public GameObject crosshair;//UI CROSSHAIR
    public Sprite activeCH;//IVE CROSSHARIR
    public Sprite inactiveCH;//NO CROSHAIR LMAO
    /// <summary>
    /// Code in this class turns interaction off by moving an object to layer 0 and on by moving it
    /// to layer 8. That only has an effect if this mask includes layer 8 and excludes layer 0.
    /// </summary>
    public LayerMask interactMask;//MASK VALUE
    public LayerMask uiMask;//MASK VALUE
    /// <summary>
    /// True only while the current frame's ray hits something; mouseClick refuses to act when it is
    /// false.
    /// </summary>
    bool interact;//WHETHER OR NOT THE PLAYER INTERACTS
    int objectType;
    /// <summary>
    /// Not cleared when the ray misses. It is still current whenever a click is handled, because
    /// Update runs RayCheck before checking input.
    /// </summary>
    public Transform objectTrans;
    /// <summary>
    /// Set when TimerReset starts and nulled when its two-second wait ends.
    /// </summary>
    public Transform oldobjectTrans;
    string objectTag;
    GameObject door;

    /// <summary>
    /// Public, so other scripts can read or set it; InteractHold raises it for the length of the
    /// hold.
    /// </summary>
    public bool interactLockout;
    /// <summary>
    /// Chooses which door the "Ebutton" branch opens or shuts; only values 1 to 4 do anything
    /// there.
    /// </summary>
    public int roomNumber;
    /// <summary>
    /// A Material asset reference, so changing its emission map changes every renderer that shares
    /// it. It switches between waitForScan and scanComplete.
    /// </summary>
    public Material scanMat;
    public Texture scanComplete;
    public Texture waitForScan;
    /// <summary>
    /// While true, clicks on hiding spots are ignored.
    /// </summary>
    public bool monsterCanSee;
    bool gateSwitch1 = false;
    bool gateSwitch2 = false;
    bool gateSwitch3 = false;
    bool gateSwitch4 = false;

    bool resetTimer;

    public string intObjName;

    /// <summary>
    /// Shown by TimerReset for two seconds after a scan is saved.
    /// </summary>
    public GameObject savedText;


    void Awake()
    {
        Ins = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The cursor is locked and hidden; aiming comes from the viewport centre, not from the
        // mouse position.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false; 
        // Every scan terminal starts showing the waiting texture.
        scanMat.SetTexture("_EmissionMap", waitForScan);
    } 

    /// <summary>
    /// StartCoroutine runs this body up to the first yield at once, so the lockout is already set
    /// when StartCoroutine returns. WaitForSeconds uses scaled time, so with Time.timeScale at 0
    /// the lockout lasts until time resumes.
    /// </summary>
    IEnumerator InteractHold(float holdTime)
    {
        interactLockout = true;
        yield return new WaitForSeconds(holdTime);
        interactLockout = false;
    }
    /// <summary>
    /// Started by the HealthCheck branch of Activate after the save. For two seconds it shows
    /// savedText and keeps the scanned terminal out of the ray, then puts back the waiting texture
    /// and layer 8.
    /// </summary>
    private IEnumerator TimerReset()
    {
        oldobjectTrans = objectTrans;
        Transform station = objectTrans; // two terminals can wait at once: each restores its own
         // Layer 0 removes the terminal from the ray, so it cannot be scanned again during the
         // wait.
         objectTrans.gameObject.layer = 0;
        savedText.SetActive(true);
        // Scaled time, so a pause with timeScale 0 stretches this wait as well.
        yield return new WaitForSeconds(2);
        scanMat.SetTexture("_EmissionMap", waitForScan);
        station.gameObject.layer = 8;
        oldobjectTrans = null;
        savedText.SetActive(false);
    }

    void RayCheck() // Checks and Activates when an interactable entry is in view and mouse button is clicked.
    {
        var crosshairimage = crosshair.GetComponent<Image>();

        RaycastHit hit;
        // The viewport point (0.5, 0.5) is the centre of the screen. Camera.main finds the camera
        // tagged MainCamera.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        // 3f is the longest reach, in world units, at which an object counts as interactable.
        if (Physics.Raycast(ray, out hit, 3f, interactMask))
        {
            crosshairimage.sprite = activeCH;
            interact = true;
            // The tag comes from the collider, but hit.transform is the attached Rigidbody's
            // transform when there is one. With a collider on a Rigidbody's child object,
            // objectTag and objectTrans can therefore belong to different objects.
            objectTag = hit.collider.tag;
            objectTrans = hit.transform;
        }
        else
        {
            crosshairimage.sprite = inactiveCH;
            interact = false;
        }
    }

    /// <summary>
    /// The checks are separate ifs rather than an else-if chain, so one click runs every branch
    /// whose tag or name matches. An object tagged "Animate" and named "EndCardBox" would run both
    /// of those branches.
    /// </summary>
    public void Activate()
    {
        /////////////PUZZLE INTERACTS       
        if (objectTag == "DoorButton")
        {
            DoorControllerPuzzle.Ins.PuzzleDoorControl(objectTrans);
        }

        // The bioReads increment comes before SaveData, so the saved count already includes this
        // scan. TimerReset is started last and puts the texture back two seconds later.
        if (objectTag == "HealthCheck")
        {
            PlayerBehavior.Ins.ResetCounter();
            objectTrans.GetComponent<AudioSource>().Play();
            scanMat.SetTexture("_EmissionMap", scanComplete);
            DataManager.Ins.bioReads += 1;
            SaveGame.Ins.SaveData();
            // Started by name as a string, so renaming TimerReset breaks this call without any
            // compile error.
            StartCoroutine("TimerReset");
        }

        //HIDING SYSTEM
        if (objectTag == "hidingSpot" && !monsterCanSee)
        {
            HideSystemController.Ins.HideDoorOpen(objectTrans);
        }
        if (objectTag == "Puzzle1Block")
        {
            PuzzleOneManager.Ins.Interact(objectTrans);
        }
        // currentbutton is assigned before LedPowerOn is called, so it is already set during that
        // call.
        if (objectTag == "DoorPuzzleLEDbutton")
        {
            AudioManager.Ins.PlaySound(4, 1);
            DoorControllerPuzzle.Ins.currentbutton = objectTrans;
            DoorControllerPuzzle.Ins.LedPowerOn();
        }
        // Power is set to 600, not added to, so a recharge always restores the same amount.
        // Without the flashlight, only the refusal sound plays and nothing changes.
        if (objectTrans.name == "LightRecharge" && DataManager.Ins._hasFlashLight)
        {
            AudioManager.Ins.PlaySound(4, 15);
            DataManager.Ins.flashlightPower = 600;
            PlayerBehavior.Ins.flashLight.GetComponent<Light>().color = new Color(0.7058f, 0.9269f, 1);
            PlayerBehavior.Ins.canTurnOnFlashlight = true;
            DataManager.Ins.recharges += 1;
        }
        else if (objectTrans.name == "LightRecharge" && !DataManager.Ins._hasFlashLight)
        {
            AudioManager.Ins.PlaySound(4, 14);
        }
        if (objectTrans.name == "CardHolder")
        {
            // The card door opens only when the base and all six parts are held. If any one is
            // missing, the refusal sound plays.
            if (DataManager.Ins.keyBase && DataManager.Ins.keyPartAmada && DataManager.Ins.keyPartShurin && DataManager.Ins.keyPartWilrem && DataManager.Ins.keyPartArk && DataManager.Ins.keyPartCount && DataManager.Ins.keyPartEnd)
            {
                FinalDoors.Ins.OpenCardDoor();
            }
            else
            {
                AudioManager.Ins.PlaySound(4, 14);
            }
        }
        if (objectTrans.name == "HandleBox1")
        {
            AudioManager.Ins.PlaySound(0, 5, 7);
            PressurePuzzle.Ins.ValveCheck(1);
        }
        if (objectTrans.name == "HandleBox2")
        {
            PressurePuzzle.Ins.ValveCheck(2);
            AudioManager.Ins.PlaySound(0, 5, 7);
        }
        if (objectTrans.name == "HandleBox3")
        {
            PressurePuzzle.Ins.ValveCheck(3);
            AudioManager.Ins.PlaySound(0, 5, 7);
        }
        if (objectTrans.name == "HandleBox4")
        {
            PressurePuzzle.Ins.ValveCheck(4);
            AudioManager.Ins.PlaySound(0, 5, 7);
        }
        if (objectTrans.name == "SwitchLeft")
        {
            PressurePuzzle.Ins.SwitchRotate(1);
        }
        if (objectTrans.name == "SwitchMid")
        {
            PressurePuzzle.Ins.SwitchRotate(2);
        }
        if (objectTrans.name == "SwitchRight")
        {
            PressurePuzzle.Ins.SwitchRotate(3);
        }
        if (objectTag == "DPbutton")
        {
                DpurgePuzzle.Ins.Purge(objectTrans);
        }
        if (objectTag == "DPwheel")
        {
            FinalDoors.Ins.TurnWheel(objectTrans);
        }
        if (objectTag == "EndButton")
        {
            EndGamePuzzle.Ins.MoveWheel(objectTrans);
        }
        
        // Epressed is one shared toggle, not one per room: it opens the current room's door when
        // false and shuts it when true. Each room's pair is if/else-if, so setting Epressed to
        // true in the open branch does not fall through to the shut branch on the same click. With
        // roomNumber 2, Epressed false and canLeave false, nothing happens at all.
        if (objectTag == "Ebutton")
        {
            if (roomNumber == 1 && !DoorControllerPuzzle.Ins.Epressed)
            {
                AudioManager.Ins.PlaySound(4, 10, 3);
                AudioManager.Ins.PlaySound(0, 2);
                DoorControllerPuzzle.Ins.OpenDoor(1);
                DoorControllerPuzzle.Ins.Epressed = true;

            }
            else if (roomNumber == 1 && DoorControllerPuzzle.Ins.Epressed)
            {

                AudioManager.Ins.PlaySound(4, 11, 3);
                AudioManager.Ins.PlaySound(0, 2);
                DoorControllerPuzzle.Ins.ShutDoor(1);
                DoorControllerPuzzle.Ins.Epressed = false;
            }

            if (roomNumber == 2 && !DoorControllerPuzzle.Ins.Epressed && PuzzleRoom2.Ins.canLeave)
            {
                AudioManager.Ins.PlaySound(4, 10, 3);
                AudioManager.Ins.PlaySound(0, 2);

                DoorControllerPuzzle.Ins.OpenDoor(2);
                DoorControllerPuzzle.Ins.Epressed = true;

            }
            else if (roomNumber == 2 && DoorControllerPuzzle.Ins.Epressed)
            {
                AudioManager.Ins.PlaySound(4, 11, 3);
                AudioManager.Ins.PlaySound(0, 2);
                DoorControllerPuzzle.Ins.ShutDoor(2);
                DoorControllerPuzzle.Ins.Epressed = false;
            }

            if (roomNumber == 3 && !DoorControllerPuzzle.Ins.Epressed)
            {
                AudioManager.Ins.PlaySound(4, 10, 3);
                AudioManager.Ins.PlaySound(0, 2);
                DoorControllerPuzzle.Ins.OpenDoor(3);
                DoorControllerPuzzle.Ins.Epressed = true;

            }
            else if (roomNumber == 3 && DoorControllerPuzzle.Ins.Epressed)
            {
                AudioManager.Ins.PlaySound(4, 11, 3);
                AudioManager.Ins.PlaySound(0, 2);
                DoorControllerPuzzle.Ins.ShutDoor(3);
                DoorControllerPuzzle.Ins.Epressed = false;
            }

            if (roomNumber == 4 && !DoorControllerPuzzle.Ins.Epressed)
            {
                AudioManager.Ins.PlaySound(4, 10, 3);
                AudioManager.Ins.PlaySound(0, 2);
                DoorControllerPuzzle.Ins.OpenDoor(4);
                DoorControllerPuzzle.Ins.Epressed = true;
            }
            else if (roomNumber == 4 && DoorControllerPuzzle.Ins.Epressed)
            {
                AudioManager.Ins.PlaySound(4, 11, 3);
                AudioManager.Ins.PlaySound(0, 2);
                DoorControllerPuzzle.Ins.ShutDoor(4);
                DoorControllerPuzzle.Ins.Epressed = false;
            }
        }

        // Each finished room offers two buttons, and the first press sets the room's choice flag,
        // so the other button stops working. The FinishOpen index is (room − 1) × 2 + button:
        // P3DoorButton2 gives (3 − 1) × 2 + 2 = 6, and p3doornum becomes 2.
        if (objectTrans.name == "P1DoorButton1" && !DataManager.Ins.p1doorChoice && DataManager.Ins.PuzzleRoom1Complete == true)
        {
            DataManager.Ins.p1doorChoice = true;
            DoorControllerPuzzle.Ins.FinishOpen(1);
            DataManager.Ins.p1doornum = 1;
        }
        if (objectTrans.name == "P1DoorButton2" && !DataManager.Ins.p1doorChoice && DataManager.Ins.PuzzleRoom1Complete == true)
        {
            DataManager.Ins.p1doorChoice = true;
            DoorControllerPuzzle.Ins.FinishOpen(2);
            DataManager.Ins.p1doornum = 2;

        }
        if (objectTrans.name == "P2DoorButton1" && !DataManager.Ins.p2doorChoice && DataManager.Ins.PuzzleRoom2Complete == true)
        {
            DataManager.Ins.p2doorChoice = true;
            DoorControllerPuzzle.Ins.FinishOpen(3);
            DataManager.Ins.p2doornum = 1;
        }
        if (objectTrans.name == "P2DoorButton2" && !DataManager.Ins.p2doorChoice&& DataManager.Ins.PuzzleRoom2Complete == true)
        {
            DataManager.Ins.p2doorChoice = true;
            DoorControllerPuzzle.Ins.FinishOpen(4);
            DataManager.Ins.p2doornum = 2;
        }
        if (objectTrans.name == "P3DoorButton1" && !DataManager.Ins.p3doorChoice && DataManager.Ins.PuzzleRoom3Complete == true)
        {
            DataManager.Ins.p3doorChoice = true;
            DoorControllerPuzzle.Ins.FinishOpen(5);
            DataManager.Ins.p3doornum = 1;
        }
        if (objectTrans.name == "P3DoorButton2" && !DataManager.Ins.p3doorChoice && DataManager.Ins.PuzzleRoom3Complete == true)
        {
            DataManager.Ins.p3doorChoice = true;
            DoorControllerPuzzle.Ins.FinishOpen(6);
            DataManager.Ins.p3doornum = 2;
        }
        if (objectTrans.name == "P4DoorButton1" && !DataManager.Ins.p4doorChoice && DataManager.Ins.PuzzleRoom4Complete == true)
        {
            DataManager.Ins.p4doorChoice = true;
            DoorControllerPuzzle.Ins.FinishOpen(7);
            DataManager.Ins.p4doornum = 1;
        }
        if (objectTrans.name == "P4DoorButton2" && !DataManager.Ins.p4doorChoice && DataManager.Ins.PuzzleRoom4Complete == true)
        {
            DataManager.Ins.p4doorChoice = true;
            DoorControllerPuzzle.Ins.FinishOpen(8);
            DataManager.Ins.p4doornum = 2;
        }
            if (objectTag == "Animate")
            {
                AudioManager.Ins.PlaySound(4, 21);
                WorldAnimController.Ins.RunAnim(objectTrans, 2);
                // With the collider disabled the ray can no longer hit this object, so the
                // animation plays only once.
                objectTrans.gameObject.GetComponent<Collider>().enabled = false;
            }

        if (objectTrans.name == "PU_KeyCard_Frame")
        {
            DataManager.Ins.keyBase = true;
            KeyCardManager.Ins.AddPart(1);
            AudioManager.Ins.PlaySound(4, 11);
            // Unity's Destroy is deferred until after the current frame's Update, so the later
            // checks in this method can still read objectTrans.name.
            Destroy(objectTrans.gameObject);
            if (DataManager.Ins._hasFlashLight) 
            {
                FlashlightPuzzle.Ins.LEDchange();
            }
        }


        // && binds tighter than ||, so each term reads "keyBase and this name". The whole test
        // means keyBase is held and the name is one of the six parts. Without keyBase a part can't
        // be picked up and no sound plays. Names are compared case-sensitively, and the Wilrem
        // name is spelled "PU_KeyCard_" while the others use "PU_keyCard_".
        if ((DataManager.Ins.keyBase && objectTrans.name == "PU_keyCard_Amada" || (DataManager.Ins.keyBase && objectTrans.name == "PU_keyCard_Shurin") || 
            (DataManager.Ins.keyBase && objectTrans.name == "PU_keyCard_Count") ||(DataManager.Ins.keyBase && objectTrans.name == "PU_keyCard_End") || 
            DataManager.Ins.keyBase && objectTrans.name == "PU_keyCard_Ark" || (DataManager.Ins.keyBase && objectTrans.name == "PU_KeyCard_Wilrem")))
        {
            // Part indices passed to AddPart: Amada 2, Shurin 3, Wilrem 4, Ark 5, Count 6, End 7.
            // The frame above uses 1.
            switch (objectTrans.name)
            {

                case "PU_keyCard_Amada":
                    DataManager.Ins.keyPartAmada = true;
                    KeyCardManager.Ins.AddPart(2);
                    AudioManager.Ins.PlaySound(4, 10);
                    Destroy(objectTrans.gameObject);
                    break;
                case "PU_keyCard_Shurin":
                    DataManager.Ins.keyPartShurin = true;
                    KeyCardManager.Ins.AddPart(3);
                    AudioManager.Ins.PlaySound(4, 10);
                    Destroy(objectTrans.gameObject);
                    break;
                case "PU_keyCard_Count":
                    DataManager.Ins.keyPartCount = true;
                    KeyCardManager.Ins.AddPart(6);
                    AudioManager.Ins.PlaySound(4, 10);
                    Destroy(objectTrans.gameObject);
                    break;
                case "PU_keyCard_End":
                    DataManager.Ins.keyPartEnd = true;
                    KeyCardManager.Ins.AddPart(7);
                    AudioManager.Ins.PlaySound(4, 10);
                    Destroy(objectTrans.gameObject);
                    break;
                case "PU_keyCard_Ark":
                    DataManager.Ins.keyPartArk = true;
                    KeyCardManager.Ins.AddPart(5);
                    AudioManager.Ins.PlaySound(4, 10);
                    Destroy(objectTrans.gameObject);
                    break;
                case "PU_KeyCard_Wilrem":
                    DataManager.Ins.keyPartWilrem = true;
                    KeyCardManager.Ins.AddPart(4);
                    AudioManager.Ins.PlaySound(4, 10);
                    Destroy(objectTrans.gameObject);
                    break;

            }
            
        
        }

        // This check and the next one on "TRbutton" cover opposite cases: with all four rooms
        // complete a button opens its named door, and otherwise the refusal sound plays.
        if (objectTag == "TRbutton" && DataManager.Ins.PuzzleRoom1Complete == true && DataManager.Ins.PuzzleRoom2Complete == true && DataManager.Ins.PuzzleRoom3Complete == true && DataManager.Ins.PuzzleRoom4Complete == true)
        {
            AudioManager.Ins.PlaySound(4, 1);
            if (objectTrans.name == "Amada")
            {

                FinalDoors.Ins.PuzzleDoor("Amada");
            }
            if (objectTrans.name == "Shurin")
            {
                FinalDoors.Ins.PuzzleDoor("Shurin");
            }
            if (objectTrans.name == "Wilrem")
            {
                FinalDoors.Ins.PuzzleDoor("Wilrem");
            }
            if (objectTrans.name == "Ark")
            {
                FinalDoors.Ins.PuzzleDoor("Ark");
            }
        }
        if (objectTag == "TRbutton")
        {
            if (DataManager.Ins.PuzzleRoom1Complete == false || DataManager.Ins.PuzzleRoom2Complete == false || DataManager.Ins.PuzzleRoom3Complete == false || DataManager.Ins.PuzzleRoom4Complete == false)
            {
                AudioManager.Ins.PlaySound(4, 14);
            }
        }
        if (objectTrans.name == "EndCardBox")
        {
            AudioManager.Ins.PlaySound(4, 21);
            // Rotates the box by 141 degrees on Z, relative to where it is, over one second.
            Tweener.Ins.RotationRel(objectTrans, new Vector3(0, 0, 141f), 1f,true);
            objectTrans.gameObject.GetComponent<Collider>().enabled = false;
            // Moving element 3 of inGameParts to layer 8 lets the ray reach it once the box has
            // opened.
            KeyCardManager.Ins.inGameParts[3].layer = 8;
        }
        if (objectTrans.name == "FLpartDoor" && DataManager.Ins.keyBase)
        {
            AudioManager.Ins.PlaySound(4, 21);
            objectTrans.gameObject.GetComponent<Animator>().Play("Open");
            objectTrans.gameObject.GetComponent<Collider>().enabled = false;
            if (!DataManager.Ins.keyPartCount)
            {
                // Element 2 of inGameParts becomes reachable only while the Count part has not
                // been collected yet.
                KeyCardManager.Ins.inGameParts[2].layer = 8;
            }
        }
        ////////EASTER EGG ROOM/////////
        if (objectTrans.tag == "EEwheel")
        {
            EasterEggManager.Ins.TurnWheel(objectTrans);
        }
        ///////////////////////////////
        ////////PRESSURE BUTTONS///////
        /////////////////////////////
        if (objectTrans.tag == "Pbutton")
        {
            PbuttonsManager.Ins.ButtonCount(objectTrans);
        }

    }

    /// <summary>
    /// Reached only for objects tagged "InteractSwitch", keyed by object name; a name not listed
    /// here does nothing.
    /// </summary>
    public void ActivateSwitch(string key)
    {
        switch (key)
        {
            case "ButtonLeft":
                // Turning is refused once room 2 is complete, while canRotate is false, or while
                // mustReset is set. "ButtonLeft" passes 2 and "ButtonRight" passes 1.
                if (!DataManager.Ins.PuzzleRoom2Complete && PuzzleRoom2.Ins.canRotate && !PuzzleRoom2.Ins.mustReset)
                {
                    AudioManager.Ins.PlaySound(0, 23);
                    PuzzleRoom2.Ins.TurnDial(2);
                }
                else
                {
                    AudioManager.Ins.PlaySound(0, 0);
                }
                break;
            case "ButtonRight":
                if (!DataManager.Ins.PuzzleRoom2Complete && PuzzleRoom2.Ins.canRotate && !PuzzleRoom2.Ins.mustReset)
                {
                    AudioManager.Ins.PlaySound(0, 23);
                    PuzzleRoom2.Ins.TurnDial(1);
                }
                else
                {
                    AudioManager.Ins.PlaySound(0, 0);
                }
                break;
            case "Reset":
                // Unlike the dial buttons, Reset does not check mustReset, so it still works when
                // the dials are blocked by that flag.
                if (!DataManager.Ins.PuzzleRoom2Complete && PuzzleRoom2.Ins.canRotate)
                {
                    AudioManager.Ins.PlaySound(0, 23);
                    PuzzleRoom2.Ins.ResetMaze();
                }
                else
                {
                    AudioManager.Ins.PlaySound(0, 0);
                }
                break;
            case "RotateWhole":
                if (!DataManager.Ins.PuzzleRoom3Complete)
                {
                    // The Animator is looked up from this object upward through its parents. Each
                    // press turns core rotation on when it is off and off when it is on.
                    objectTrans.GetComponentInParent<Animator>().Play("Push");
                    AudioManager.Ins.PlaySound(0, 23);
                    if (!Puzzle3Master.Ins._rotateCore)
                    {
                        Puzzle3Master.Ins.RotateCore(true);
                    }
                    else if (Puzzle3Master.Ins._rotateCore)
                    {
                        Puzzle3Master.Ins.RotateCore(false);
                    }
                }
                else
                {
                    AudioManager.Ins.PlaySound(0, 0);
                }
                break;
            case "MoverButtonL":
                if (!DataManager.Ins.PuzzleRoom3Complete)
                {
                    // The piece moved is the button's parent. Directions are L 1, R 2, Up 3, Down
                    // 4, and once room 3 is complete nothing happens, not even a sound.
                    Puzzle3Master.Ins.MovePiece(objectTrans.parent, 1);
                }
                break;
            case "MoverButtonR":
                if (!DataManager.Ins.PuzzleRoom3Complete)
                {
                    Puzzle3Master.Ins.MovePiece(objectTrans.parent, 2);
                }
                break;
            case "MoverButtonUp":
                if (!DataManager.Ins.PuzzleRoom3Complete)
                {
                    Puzzle3Master.Ins.MovePiece(objectTrans.parent, 3);
                }
                break;
            case "MoverButtonDown":
                if (!DataManager.Ins.PuzzleRoom3Complete)
                {
                    Puzzle3Master.Ins.MovePiece(objectTrans.parent, 4);
                }
                break;
            case "Wheel1":
                Puzzle4Controller.Ins.WheelRotation(1);
                AudioManager.Ins.PlaySound(0, 6, 7);
                break;
            case "Wheel2":
                Puzzle4Controller.Ins.WheelRotation(2);
                AudioManager.Ins.PlaySound(0, 6, 7);
                break;
            case "Wheel3":
                Puzzle4Controller.Ins.WheelRotation(3);
                AudioManager.Ins.PlaySound(0, 6, 7);
                break;
            case "Wheel4":
                Puzzle4Controller.Ins.WheelRotation(4);
                AudioManager.Ins.PlaySound(0, 6, 7);
                break;
            case "Wheel5":
                Puzzle4Controller.Ins.WheelRotation(5);
                AudioManager.Ins.PlaySound(0, 6, 7);
                break;
            case "Gate1":
                AudioManager.Ins.PlaySound(0, 2);
                // The switch writes its flag both here and to DataManager, then disables its
                // collider so it can be used only once.
                gateSwitch1 = true;
                DataManager.Ins.TermSwitch1 = true;
                objectTrans.GetComponent<Animator>().SetTrigger("Step");
                MazeGatingDoorController.Ins.StartFlip();
                objectTrans.GetComponent<Collider>().enabled = false;
                break;
            case "Gate2":
                AudioManager.Ins.PlaySound(0, 2);
                gateSwitch2 = true;
                DataManager.Ins.TermSwitch2 = true;
                objectTrans.GetComponent<Animator>().SetTrigger("Step");
                MazeGatingDoorController.Ins.StartFlip();
                objectTrans.GetComponent<Collider>().enabled = false;
                break;
            case "Gate3":
                AudioManager.Ins.PlaySound(0, 2);
                gateSwitch3 = true;
                DataManager.Ins.TermSwitch3 = true;
                objectTrans.GetComponent<Animator>().SetTrigger("Step");
                MazeGatingDoorController.Ins.StartFlip();
                objectTrans.GetComponent<Collider>().enabled = false;
                break;
            case "Gate4":
                AudioManager.Ins.PlaySound(0, 2);
                gateSwitch4 = true;
                objectTrans.GetComponent<Animator>().SetTrigger("Step");
                MazeGatingDoorController.Ins.StartFlip();
                DataManager.Ins.TermSwitch4 = true;
                objectTrans.GetComponent<Collider>().enabled = false;
                break;
            case "FlashLight":
                // Picking up the flashlight fills it to the same 600 that LightRecharge sets. The
                // tip coroutine is started by name on InGameUiHandler unless lightNotip is set.
                DataManager.Ins.HasFlashLight = true;
                Destroy(objectTrans.gameObject);
                AudioManager.Ins.PlaySound(3,6);
                DataManager.Ins.flashlightPower = 600;
                PlayerBehavior.Ins.canTurnOnFlashlight = true;
                if (!StaticDataManager.Ins.lightNotip)
                {
                    InGameUiHandler.Ins.StartCoroutine("FLtip");
                }
                break;
            case "TS_Props_TerminalButton_01":
                AudioManager.Ins.PlaySound(0, 7);
                // Terminal buttons 1 to 4 each flip the lock with the same number.
                MazeGatingDoorController.Ins.FlipLock(1);
                WorldAnimController.Ins.RunAnimNoParent(objectTrans, 0.1f);
                break;
            case "TS_Props_TerminalButton_02":
                AudioManager.Ins.PlaySound(0, 7);
                MazeGatingDoorController.Ins.FlipLock(2);
                WorldAnimController.Ins.RunAnimNoParent(objectTrans, 0.1f);
                break;
            case "TS_Props_TerminalButton_03":
                AudioManager.Ins.PlaySound(0, 7);
                MazeGatingDoorController.Ins.FlipLock(3);
                WorldAnimController.Ins.RunAnimNoParent(objectTrans, 0.1f);
                break;
            case "TS_Props_TerminalButton_04":
                AudioManager.Ins.PlaySound(0, 7);
                MazeGatingDoorController.Ins.FlipLock(4);
                WorldAnimController.Ins.RunAnimNoParent(objectTrans, 0.1f);
                break;
            case "FLbutton1":
                objectTrans.GetComponent<Animator>().Play("Press");
                // The button's own name is passed on, so FlashlightPuzzle tells the four buttons
                // apart by name.
                FlashlightPuzzle.Ins.ButtonPress(objectTrans.name);
                break;
            case "FLbutton2":
                objectTrans.GetComponent<Animator>().Play("Press");
                FlashlightPuzzle.Ins.ButtonPress(objectTrans.name); break;
            case "FLbutton3":
                objectTrans.GetComponent<Animator>().Play("Press");
                FlashlightPuzzle.Ins.ButtonPress(objectTrans.name); break;
            case "FLbutton4":
                objectTrans.GetComponent<Animator>().Play("Press");
                FlashlightPuzzle.Ins.ButtonPress(objectTrans.name); break;
        }
    }
    /// <summary>
    /// The two checks are exclusive on the "InteractSwitch" tag. InteractHold is started before
    /// dispatch, so the lockout is already set while the handler runs.
    /// </summary>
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

    // Update is called once per frame
    void Update()
    {
        RayCheck();
        // && binds tighter than ||, so the test reads (mouse down and canCast) or (joystick button
        // 0 and canCast). RayCheck runs first, so the click acts on this frame's hit.
        if (Input.GetMouseButtonDown(0) && InGameUiHandler.Ins.canCast || Input.GetKeyDown(KeyCode.Joystick1Button0) && InGameUiHandler.Ins.canCast)
        {
            mouseClick();
        }
    }
}
