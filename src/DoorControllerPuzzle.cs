/*
 * Drives a six-key sequence panel and the four two-door puzzle rooms behind it, showing progress
 * by recoloring emissive materials. LedPowerOn branches on the name of currentbutton: pressing
 * DoorButton0 to DoorButton5 in order raises ledKey from 0 to 5, and the sixth key sets
 * DataManager's MainDoorPuzzleComplete, calls ObjectHolder.OpenDoors and may release the monster;
 * a key pressed out of order only flashes its LED through the LEDflash coroutine. Once the main
 * puzzle is complete, PuzzleDoorControl opens one puzzle room, guarded by the per-door flags and
 * DoorLock, and records that room in activePuzzle. ProgressLoad, PuzzleDoorLoad and Loadopen
 * rebuild the same visuals from ledKey, MainDoorPuzzleComplete or a room number without the press
 * sounds, while ShutDoor, OpenDoor and FinishOpen animate doors with sound. State is shared
 * through the static Ins and singletons such as DataManager, ObjectHolder and AudioManager.
 */
using System.Collections;
using UnityEngine;



/// <summary>
/// Expects LEDs and numButtons to hold at least six entries and doorActive at least four, because
/// the code indexes them directly up to 5 and 3; a shorter array throws IndexOutOfRangeException
/// once those keys or rooms are reached.
/// </summary>
public class DoorControllerPuzzle : MonoBehaviour
{
    /// <summary>
    /// Static access point set in Awake; nothing checks for an existing instance, so with more than
    /// one component Ins refers to whichever ran Awake last.
    /// </summary>
    public static DoorControllerPuzzle Ins;

    public Transform puzzleRoom1_Door1;
    /// <summary>
    /// Per-door open flags, set in pairs by PuzzleDoorLoad and PuzzleDoorControl and read only by
    /// PuzzleDoorControl; nothing in this class sets them back to false, so a room opened once
    /// can't be opened again through PuzzleDoorControl.
    /// </summary>
    bool PuzzleRoom1Door1 = false;
    public Transform puzzleRoom1_Door2;
    bool PuzzleRoom1Door2 = false;
    public Transform puzzleRoom2_Door1;
    bool PuzzleRoom2Door1 = false;
    public Transform puzzleRoom2_Door2;
    bool PuzzleRoom2Door2 = false;
    public Transform puzzleRoom3_Door1;
    bool PuzzleRoom3Door1 = false;
    public Transform puzzleRoom3_Door2;
    bool PuzzleRoom3Door2 = false;
    public Transform puzzleRoom4_Door1;
    bool PuzzleRoom4Door1 = false;
    public Transform puzzleRoom4_Door2;
    bool PuzzleRoom4Door2 = false;

    /// <summary>
    /// Emissive materials for the six sequence keys, index 0 to 5 in the same order as DoorButton0
    /// to DoorButton5; ChangeColor edits these Material objects directly, so every renderer sharing
    /// one changes with it.
    /// </summary>
    public Material[] LEDs;

    public bool Epressed;
    /// <summary>
    /// Emissive materials for the four room selector buttons, index 0 to 3 for rooms 1 to 4; they
    /// move from ledOff to puzzleOn when the main puzzle is solved, to puzzleChosen when a room is
    /// opened and to puzzleComplete in Loadopen and FinishOpen.
    /// </summary>
    public Material[] doorActive;
    [SerializeField]
    GameObject[] numButtons;
    /// <summary>
    /// Scratch references reused by ChangeColor and ChangeDoorButtonColor; they only hold the last
    /// material written.
    /// </summary>
    Material ledChange;
    Material doorLedChange;

    /// <summary>
    /// Emission colors built from Vector4 through Unity's implicit conversion; Color is not
    /// clamped, so components above 1 make the material glow brighter than plain white. ledOn and
    /// puzzleChosen carry the same values.
    /// </summary>
    Color ledOn = new Vector4(1.9622f, 1.6918f, 0.7312f, 1f);
    Color ledOff = new Vector4(0f, 0f, 00f, 1f);
    Color puzzleOn = new Vector4(3.9533f, 1.3246f, 0.7865f, 1f);
    Color puzzleChosen = new Vector4(1.9622f, 1.6918f, 0.7312f, 1f);
    Color puzzleComplete = new Vector4(1.5216f, 2.9838f, 0.8559f, 1f);

    /// <summary>
    /// Moved to layer 8 once the main puzzle is complete, both by the sixth key in LedPowerOn and
    /// by ProgressLoad on a solved state.
    /// </summary>
    public GameObject[] Dbuttons;

    public AudioSource puzzleActive;

    /// <summary>
    /// Must be assigned before LedPowerOn is called, since that method decides everything from this
    /// transform's name.
    /// </summary>
    public Transform currentbutton;
    /// <summary>
    /// Number of sequence keys lit so far, 0 to 5; the sixth key sets MainDoorPuzzleComplete
    /// instead of raising it to 6, and ProgressLoad reads it to relight the keys.
    /// </summary>
    public int ledKey;
    /// <summary>
    /// Index used only by the reset loop in Start and set back to 0 afterwards.
    /// </summary>
    int arrStep;

    /// <summary>
    /// Set to true whenever a puzzle room is opened and never cleared in this class, so once any
    /// room is open PuzzleDoorControl refuses every other room.
    /// </summary>
    public bool DoorLock = false;

    void Awake()
    {
        Ins = this;
    }

    void Start()
    {
        // Starts the door light and the maze indicator in their red and orange colors;
        // ProgressLoad and the sixth key in LedPowerOn can later switch both to green.
        ObjectHolder.Ins.LightChanges[0].EnableKeyword("_EMISSION");
        ObjectHolder.Ins.LightChanges[0].SetColor("_EmissionColor", new Color(1.6f, 0f, 0f));
        ObjectHolder.Ins.MazeReady.color = new Color(1f, 0.3267f, 0f);

        // Turns every sequence LED off; the materials are shared objects that keep the last
        // emission color written to them, so without this they could start lit.
        for (int i = 0; i < LEDs.Length; i++)
        {
            ChangeColor(arrStep, ledOff);
            arrStep++;
        }
        arrStep = 0;
        // Door buttons revert back to "not chosen yet" color.
        ChangeDoorButtonColor(0, ledOff);
        ChangeDoorButtonColor(1, ledOff);
        ChangeDoorButtonColor(2, ledOff);
        ChangeDoorButtonColor(3, ledOff);
    }

    /// <summary>
    /// Feedback for a key pressed out of order: lights LEDs[buttonNum] for one second, then turns
    /// it off and plays a click. Keys 1 to 5 play BUTTON2 up to BUTTON6, so for keys 1 to 4 this is
    /// the same sound a correct press makes; any other number lights and clears the LED with no key
    /// sound.
    /// </summary>
    IEnumerator LEDflash(int buttonNum)
    {
        ChangeColor(buttonNum, ledOn);

        switch (buttonNum)
        {
            case 1:
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON2, (int)SOURCE_NUM.EVENT_CLIPS, false);
                break;
            case 2:
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON3, (int)SOURCE_NUM.EVENT_CLIPS, false);
                break;
            case 3:
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON4, (int)SOURCE_NUM.EVENT_CLIPS, false);
                break;
            case 4:
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON5, (int)SOURCE_NUM.EVENT_CLIPS, false);
                break;
            case 5:
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON6, (int)SOURCE_NUM.EVENT_CLIPS, false);
                break;
        }
        // WaitForSeconds counts scaled game time, so the LED stays lit longer if Time.timeScale is
        // lowered and the turn-off never comes while it is 0.
        yield return new WaitForSeconds(1f);
        ChangeColor(buttonNum, ledOff);
        AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)EVENT04_SOUND.CLICK, (int)SOURCE_NUM.GENERIC, false);

    }

    // Set up light logic on game load
    public void ProgressLoad()
    {
        // Set lights and collider on previously lit keys off or on
        if (ledKey == 1)
        {
            // Each ledKey value from 1 to 5 lights LEDs 0 to ledKey-1 and disables the matching
            // key colliders so those keys can't be pressed again; for example ledKey 3 lights LEDs
            // 0, 1 and 2. A value of 0 or above 5 turns nothing on here, leaving the off state set
            // in Start.
            ChangeColor(0, ledOn);
            numButtons[0].GetComponent<Collider>().enabled = false;
        }
        if (ledKey == 2)
        {
            ChangeColor(0, ledOn);
            ChangeColor(1, ledOn);
            numButtons[0].GetComponent<Collider>().enabled = false;
            numButtons[1].GetComponent<Collider>().enabled = false;
        }
        if (ledKey == 3)
        {
            ChangeColor(0, ledOn);
            ChangeColor(1, ledOn);
            ChangeColor(2, ledOn);
            numButtons[0].GetComponent<Collider>().enabled = false;
            numButtons[1].GetComponent<Collider>().enabled = false;
            numButtons[2].GetComponent<Collider>().enabled = false;
        }
        if (ledKey == 4)
        {
            ChangeColor(0, ledOn);
            ChangeColor(1, ledOn);
            ChangeColor(2, ledOn);
            ChangeColor(3, ledOn);
            numButtons[0].GetComponent<Collider>().enabled = false;
            numButtons[1].GetComponent<Collider>().enabled = false;
            numButtons[2].GetComponent<Collider>().enabled = false;
            numButtons[3].GetComponent<Collider>().enabled = false;
        }
        if (ledKey == 5)
        {
            ChangeColor(0, ledOn);
            ChangeColor(1, ledOn);
            ChangeColor(2, ledOn);
            ChangeColor(3, ledOn);
            ChangeColor(4, ledOn);
            numButtons[0].GetComponent<Collider>().enabled = false;
            numButtons[1].GetComponent<Collider>().enabled = false;
            numButtons[2].GetComponent<Collider>().enabled = false;
            numButtons[3].GetComponent<Collider>().enabled = false;
            numButtons[4].GetComponent<Collider>().enabled = false;
        }
        // Upon door puzzle completion, everything is on.
        if (DataManager.Ins.MainDoorPuzzleComplete == true)
        {
            // Runs whether or not a ledKey branch above matched, lighting all six keys, including
            // the sixth, which has no ledKey value of its own. Unlike LedPowerOn it sets the lamp
            // and the green lights without checking monsterOut and leaves the monster alone.
            ChangeColor(0, ledOn);
            ChangeColor(1, ledOn);
            ChangeColor(2, ledOn);
            ChangeColor(3, ledOn);
            ChangeColor(4, ledOn);
            ChangeColor(5, ledOn);
            ChangeDoorButtonColor(0, puzzleOn);
            ChangeDoorButtonColor(1, puzzleOn);
            ChangeDoorButtonColor(2, puzzleOn);
            ChangeDoorButtonColor(3, puzzleOn);
            numButtons[0].GetComponent<Collider>().enabled = false;
            numButtons[1].GetComponent<Collider>().enabled = false;
            numButtons[2].GetComponent<Collider>().enabled = false;
            numButtons[3].GetComponent<Collider>().enabled = false;
            numButtons[4].GetComponent<Collider>().enabled = false;
            numButtons[5].GetComponent<Collider>().enabled = false;
            // Doors open
            ObjectHolder.Ins.OpenDoors();
            // Turn on Lamp
            FlashlightPuzzle.Ins.Chamber.Play("Open");
            FlashlightPuzzle.Ins.ChamberLight.enabled = true;
            ObjectHolder.Ins.MazeReady.color = new Color(0.6174f, 0.8018f, 0.3442f);
            // Door LED color change to "complete"
            ObjectHolder.Ins.LightChanges[0].EnableKeyword("_EMISSION");
            ObjectHolder.Ins.LightChanges[0].SetColor("_EmissionColor", new Color(0.656f, 1.3224f, 0.2308f));


            // Same layer change the sixth key makes in LedPowerOn, so a loaded solved state
            // matches one solved in play.
            foreach (GameObject btn in Dbuttons)
            {
                btn.layer = 8;
            }
        }
    }

    // Trigger lights & button response while in Door Room
    public void LedPowerOn()
    {
        // Every key except the one named DoorButtonMaster plays its press animation, whether the
        // press is correct, out of order or ignored.
        if (currentbutton.name != "DoorButtonMaster")
        {
            WorldAnimController.Ins.RunAnimNoParent(currentbutton, 0.2f);
        }
        // Turn on Key 1 light; allow access to Key 2
        if (currentbutton.name == "DoorButton0")
        {
            // Unlike the other keys, DoorButton0 checks neither ledKey nor MainDoorPuzzleComplete,
            // so any press that reaches here sets ledKey to 1; its collider is turned off straight
            // after, which stops further presses through it.
            AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON1, (int)SOURCE_NUM.EVENT_CLIPS, false);
            ChangeColor(0, ledOn);
            currentbutton.GetComponent<Collider>().enabled = false;
            ledKey = 1;
        }
        // Turn on Key 2 light; allow access to Key 3
        if (currentbutton.name == "DoorButton1" && ledKey == 1 && !DataManager.Ins.MainDoorPuzzleComplete)
        {
            // Each later key N advances only when ledKey equals N, so keys must go in order;
            // ledKey below N instead triggers LEDflash further down, and ledKey above N does
            // nothing. Example: with ledKey 1, DoorButton1 lights LED 1 and sets ledKey to 2,
            // while DoorButton3 fails here and flashes LED 3 for a second.
            AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON2, (int)SOURCE_NUM.EVENT_CLIPS, false);
            ChangeColor(1, ledOn);
            currentbutton.GetComponent<Collider>().enabled = false;
            ledKey = 2;
        }
        // Turn on Key 3 light; allow access to Key 4
        if (currentbutton.name == "DoorButton2" && ledKey == 2 && !DataManager.Ins.MainDoorPuzzleComplete)
        {
            AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON3, (int)SOURCE_NUM.EVENT_CLIPS, false);
            ChangeColor(2, ledOn);
            currentbutton.GetComponent<Collider>().enabled = false;
            ledKey = 3;
        }
        // Turn on Key 4 light; allow access to Key 5
        if (currentbutton.name == "DoorButton3" && ledKey == 3 && !DataManager.Ins.MainDoorPuzzleComplete)
        {
            AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON4, (int)SOURCE_NUM.EVENT_CLIPS, false);
            ChangeColor(3, ledOn);
            currentbutton.GetComponent<Collider>().enabled = false;
            ledKey = 4;
        }
        // Turn on Key 5 light; allow access to Key 6 / the Master key
        if (currentbutton.name == "DoorButton4" && ledKey == 4 && !DataManager.Ins.MainDoorPuzzleComplete)
        {
            AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON5, (int)SOURCE_NUM.EVENT_CLIPS, false);
            ChangeColor(4, ledOn);
            currentbutton.GetComponent<Collider>().enabled = false;
            ledKey = 5;
        }
        // Turn on Master Key light
        if (currentbutton.name == "DoorButton5" && ledKey == 5 && !DataManager.Ins.MainDoorPuzzleComplete)
        {
            // Sixth key: sets MainDoorPuzzleComplete instead of raising ledKey, which also makes
            // every later branch in this call false, then lights all four room selectors with
            // puzzleOn and calls ObjectHolder.OpenDoors.
            currentbutton.GetComponent<Collider>().enabled = false;
            ChangeColor(5, ledOn);
            DataManager.Ins.MainDoorPuzzleComplete = true;
            // Turn on buttons indicating Door puzzle is complete
            ChangeDoorButtonColor(0, puzzleOn);
            ChangeDoorButtonColor(1, puzzleOn);
            ChangeDoorButtonColor(2, puzzleOn);
            ChangeDoorButtonColor(3, puzzleOn);
            AudioManager.Ins.PlaySound((int)SOUND_TYPE.EVENT08, (int)EVENT08_SOUND.PUZZLE_SOLVED_COMPLETE, (int)SOURCE_NUM.PUZZLE_ROOMS, false);
            // Doors open
            ObjectHolder.Ins.OpenDoors();

            // The green lights, the lamp and the monster release run only while monsterOut is
            // false, and monsterOut is set to true inside, so this part happens at most once while
            // it stays true.
            if (!DataManager.Ins.monsterOut)
            {
                ObjectHolder.Ins.LightChanges[0].EnableKeyword("_EMISSION");
                ObjectHolder.Ins.LightChanges[0].SetColor("_EmissionColor", new Color(0.656f, 1.3224f, 0.2308f));
                ObjectHolder.Ins.MazeReady.color = new Color(0.6174f, 0.8018f, 0.3442f);
                // Turn on Lamp
                FlashlightPuzzle.Ins.Chamber.Play("Open");
                FlashlightPuzzle.Ins.ChamberLight.enabled = true;
                // Random.Range with int arguments excludes the upper bound, so the monster is
                // placed at monsterSpawns index 0, 1 or 2; monsterSpawns needs at least three
                // entries.
                PlayerBehavior.Ins.monster.transform.position = PlayerBehavior.Ins.monsterSpawns[Random.Range(0, 3)].transform.position;
                DataManager.Ins.monsterOut = true;
                PlayerBehavior.Ins.monster.SetActive(true);
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BGM, (int)BGM_SOUND.MONSTER_ON, (int)SOURCE_NUM.GENERIC, true);
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)EVENT04_SOUND.HIDE_TIP, (int)SOURCE_NUM.GENERIC, false);
                if (!StaticDataManager.Ins.runNotip)
                {
                    // RunTip is started by name on InGameUiHandler, so the coroutine belongs to
                    // that object and a renamed method would only show up as an error at run time.
                    InGameUiHandler.Ins.StartCoroutine("RunTip");
                }
            }
            // Moves every selector button to layer 8, the same change ProgressLoad makes for a
            // solved state.
            foreach (GameObject btn in Dbuttons)
            {
                btn.layer = 8;
            }
        }
        // Out-of-order presses: each key from 1 to 5 flashes when ledKey is below its number and
        // the main puzzle is unsolved. These checks never overlap the advance branches above,
        // which need ledKey to equal the key number and then raise it past that number.
        if (currentbutton.name == "DoorButton1" && ledKey < 1 && DataManager.Ins.MainDoorPuzzleComplete == false)
        {
            StartCoroutine(LEDflash(1));
        }
        if (currentbutton.name == "DoorButton2" && ledKey < 2 && DataManager.Ins.MainDoorPuzzleComplete == false)
        {
            StartCoroutine(LEDflash(2));
        }
        if (currentbutton.name == "DoorButton3" && ledKey < 3 && DataManager.Ins.MainDoorPuzzleComplete == false)
        {
            StartCoroutine(LEDflash(3));
        }
        if (currentbutton.name == "DoorButton4" && ledKey < 4 && DataManager.Ins.MainDoorPuzzleComplete == false)
        {
            StartCoroutine(LEDflash(4));
        }
        if (currentbutton.name == "DoorButton5" && ledKey < 5 && DataManager.Ins.MainDoorPuzzleComplete == false)
        {
            StartCoroutine(LEDflash(5));
        }
    }

    /// <summary>
    /// Writes the emission color of LEDs[matStep]; _EMISSION is enabled first because shaders such
    /// as Unity's Standard shader ignore _EmissionColor while that keyword is off. matStep must be
    /// a valid index into LEDs.
    /// </summary>
    public void ChangeColor(int matStep, Color change)
    {
        ledChange = LEDs[matStep];
        ledChange.EnableKeyword("_EMISSION");
        ledChange.SetColor("_EmissionColor", change);
    }

    /// <summary>
    /// Same as ChangeColor but for the selector materials in doorActive, index 0 to 3 for rooms 1
    /// to 4.
    /// </summary>
    public void ChangeDoorButtonColor(int mat, Color change)
    {
        doorLedChange = doorActive[mat];
        doorLedChange.EnableKeyword("_EMISSION");
        doorLedChange.SetColor("_EmissionColor", change);
    }

    // Activate Puzzle Doors at game load
    public void PuzzleDoorLoad(int key)
    {
        // Restores an opened room for key 1 to 4 with the same door animations, flags, DoorLock
        // and puzzleChosen color that PuzzleDoorControl sets, but with none of its checks, sound,
        // button tween, layer change or activePuzzle update; any other key does nothing.
        switch (key)
        {
            case 1:
                MasterController.Ins.Puzzle1SpinUp.SetActive(true);
                puzzleRoom1_Door1.GetComponent<Animator>().Play("Open");
                puzzleRoom1_Door2.GetComponent<Animator>().Play("Open");
                PuzzleRoom1Door1 = true;
                PuzzleRoom1Door2 = true;
                DoorLock = true;
                // Door selection button color changes to "active".
                ChangeDoorButtonColor(0, puzzleChosen);
                break;

            case 2:
                MasterController.Ins.Puzzle2SpinUp.SetActive(true);
                puzzleRoom2_Door1.GetComponent<Animator>().Play("Open");
                puzzleRoom2_Door2.GetComponent<Animator>().Play("Open");
                PuzzleRoom2Door1 = true;
                PuzzleRoom2Door2 = true;
                DoorLock = true;
                // Door selection button color changes to "active".
                ChangeDoorButtonColor(1, puzzleChosen);
                break;

            case 3:
                MasterController.Ins.Puzzle3SpinUp.SetActive(true);
                puzzleRoom3_Door1.GetComponent<Animator>().Play("Open");
                puzzleRoom3_Door2.GetComponent<Animator>().Play("Open");
                PuzzleRoom3Door1 = true;
                PuzzleRoom3Door2 = true;
                DoorLock = true;
                // Door selection button color changes to "active".
                ChangeDoorButtonColor(2, puzzleChosen);
                break;

            case 4:
                MasterController.Ins.Puzzle4SpinUp.SetActive(true);
                puzzleRoom4_Door1.GetComponent<Animator>().Play("Open");
                puzzleRoom4_Door2.GetComponent<Animator>().Play("Open");
                PuzzleRoom4Door1 = true;
                PuzzleRoom4Door2 = true;
                DoorLock = true;
                // Door selection button color changes to "active".
                ChangeDoorButtonColor(3, puzzleChosen);
                break;

        }
    }
    /// <summary>
    /// Opens a puzzle room from its selector button, where PuzzleDoorN opens room N+1. A branch
    /// needs the main puzzle solved, both of that room's door flags false, DoorLock false and the
    /// room not yet marked complete in DataManager; then it animates the button, opens both doors,
    /// locks out the other rooms and stores the room number in activePuzzle. Example: PuzzleDoor2
    /// opens room 3, colors doorActive[2] and sets activePuzzle to 3.
    /// </summary>
    public void PuzzleDoorControl(Transform PuzzleDoorButton)
    {
        // Room1 Door Puzzle; can't use puzzle room before master door is solved
        if (PuzzleDoorButton.name == "PuzzleDoor0" && DataManager.Ins.MainDoorPuzzleComplete == true && PuzzleRoom1Door1 == false && PuzzleRoom1Door2 == false && DoorLock == false && DataManager.Ins.PuzzleRoom1Complete == false)
        {
            AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.DOORBUTTON_3DSOUND, (int)SOURCE_NUM.GENERIC, false);
            Tweener.Ins.OneWay(PuzzleDoorButton, new Vector3(0f, -0.45f, -0.51f), 0.5f, (int)EasingType.OUT_BOUNCE, true);
            PuzzleDoorButton.gameObject.layer = 0;
            MasterController.Ins.Puzzle1SpinUp.SetActive(true);
            puzzleRoom1_Door1.GetComponent<Animator>().Play("Open");
            puzzleRoom1_Door2.GetComponent<Animator>().Play("Open");
            PuzzleRoom1Door1 = true;
            PuzzleRoom1Door2 = true;
            // Because DoorLock becomes true here, the branches below fail for the rest of this
            // call and for every later call while it stays true, so only one room can be opened.
            DoorLock = true;
            // Door selection button color changes to "active".
            ChangeDoorButtonColor(0, puzzleChosen);
            DataManager.Ins.activePuzzle = 1;
        }
        // Room2 Door Puzzle
        if (PuzzleDoorButton.name == "PuzzleDoor1" && DataManager.Ins.MainDoorPuzzleComplete == true && PuzzleRoom2Door1 == false && PuzzleRoom2Door2 == false && DoorLock == false && DataManager.Ins.PuzzleRoom2Complete == false)
        {
            AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.DOORBUTTON_3DSOUND, (int)SOURCE_NUM.GENERIC, false);
            Tweener.Ins.OneWay(PuzzleDoorButton, new Vector3(0f, -0.45f, -0.51f), 0.5f, (int)EasingType.OUT_BOUNCE, true);
            PuzzleDoorButton.gameObject.layer = 0;
            MasterController.Ins.Puzzle2SpinUp.SetActive(true);
            puzzleRoom2_Door1.GetComponent<Animator>().Play("Open");
            puzzleRoom2_Door2.GetComponent<Animator>().Play("Open");
            PuzzleRoom2Door1 = true;
            PuzzleRoom2Door2 = true;
            DoorLock = true;
            // Door selection button color changes to "active".
            ChangeDoorButtonColor(1, puzzleChosen);
            DataManager.Ins.activePuzzle = 2;
        }
        // Room3 Door Puzzle
        if (PuzzleDoorButton.name == "PuzzleDoor2" && DataManager.Ins.MainDoorPuzzleComplete == true && PuzzleRoom3Door1 == false && PuzzleRoom3Door2 == false && DoorLock == false && DataManager.Ins.PuzzleRoom3Complete == false)
        {
            AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.DOORBUTTON_3DSOUND, (int)SOURCE_NUM.GENERIC, false);
            Tweener.Ins.OneWay(PuzzleDoorButton, new Vector3(0f, -0.45f, -0.51f), 0.5f, (int)EasingType.OUT_BOUNCE, true);
            PuzzleDoorButton.gameObject.layer = 0;
            MasterController.Ins.Puzzle3SpinUp.SetActive(true);
            puzzleRoom3_Door1.GetComponent<Animator>().Play("Open");
            puzzleRoom3_Door2.GetComponent<Animator>().Play("Open");
            PuzzleRoom3Door1 = true;
            PuzzleRoom3Door2 = true;
            DoorLock = true;
            // Door selection button color changes to "active".
            ChangeDoorButtonColor(2, puzzleChosen);
            DataManager.Ins.activePuzzle = 3;
        }
        // Room4 Door Puzzle
        if (PuzzleDoorButton.name == "PuzzleDoor3" && DataManager.Ins.MainDoorPuzzleComplete == true && PuzzleRoom4Door1 == false && PuzzleRoom4Door2 == false && DoorLock == false && DataManager.Ins.PuzzleRoom4Complete == false)
        {
            AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.DOORBUTTON_3DSOUND, (int)SOURCE_NUM.GENERIC, false);
            Tweener.Ins.OneWay(PuzzleDoorButton, new Vector3(0f, -0.45f, -0.51f), 0.5f, (int)EasingType.OUT_BOUNCE, true);
            PuzzleDoorButton.gameObject.layer = 0;
            MasterController.Ins.Puzzle4SpinUp.SetActive(true);
            puzzleRoom4_Door1.GetComponent<Animator>().Play("Open");
            puzzleRoom4_Door2.GetComponent<Animator>().Play("Open");
            PuzzleRoom4Door1 = true;
            PuzzleRoom4Door2 = true;
            DoorLock = true;
            // Door selection button color changes to "active".
            ChangeDoorButtonColor(3, puzzleChosen);
            DataManager.Ins.activePuzzle = 4;
        }
    }
   /// <summary>
   /// Plays the Close animation on both doors of room 1 to 4 with a sound on the PA source; it
   /// leaves the door flags, DoorLock and the selector colors as they are, and any other room
   /// number does nothing.
   /// </summary>
   public void ShutDoor(int room)
   {
        switch (room) {

            case 1:
                puzzleRoom1_Door1.GetComponent<Animator>().Play("Close");
                puzzleRoom1_Door2.GetComponent<Animator>().Play("Close");
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON4, (int)SOURCE_NUM.PA, false);
                break;
            case 2:
                puzzleRoom2_Door1.GetComponent<Animator>().Play("Close");
                puzzleRoom2_Door2.GetComponent<Animator>().Play("Close");
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON4, (int)SOURCE_NUM.PA, false);
                break;
            case 3:
                puzzleRoom3_Door1.GetComponent<Animator>().Play("Close");
                puzzleRoom3_Door2.GetComponent<Animator>().Play("Close");
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON4, (int)SOURCE_NUM.PA, false);
                break;
            case 4:
                puzzleRoom4_Door1.GetComponent<Animator>().Play("Close");
                puzzleRoom4_Door2.GetComponent<Animator>().Play("Close");
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON4, (int)SOURCE_NUM.PA, false);
                break;

        }
   }
    /// <summary>
    /// Counterpart of ShutDoor: plays Open on both doors of room 1 to 4 with the OPENDOOR_E sound,
    /// again without touching the flags, DoorLock or colors.
    /// </summary>
    public void OpenDoor(int room)
    {
        switch (room)
        {
            case 1:
                puzzleRoom1_Door1.GetComponent<Animator>().Play("Open");
                puzzleRoom1_Door2.GetComponent<Animator>().Play("Open");
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.EVENT08, (int)EVENT08_SOUND.OPENDOOR_E, (int)SOURCE_NUM.PA, false);
                break;
            case 2:
                puzzleRoom2_Door1.GetComponent<Animator>().Play("Open");
                puzzleRoom2_Door2.GetComponent<Animator>().Play("Open");
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.EVENT08, (int)EVENT08_SOUND.OPENDOOR_E, (int)SOURCE_NUM.PA, false);
                break;
            case 3:
                puzzleRoom3_Door1.GetComponent<Animator>().Play("Open");
                puzzleRoom3_Door2.GetComponent<Animator>().Play("Open");
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.EVENT08, (int)EVENT08_SOUND.OPENDOOR_E, (int)SOURCE_NUM.PA, false);
                break;
            case 4:
                puzzleRoom4_Door1.GetComponent<Animator>().Play("Open");
                puzzleRoom4_Door2.GetComponent<Animator>().Play("Open");
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.EVENT08, (int)EVENT08_SOUND.OPENDOOR_E, (int)SOURCE_NUM.PA, false);
                break;

        }
    }

    /// <summary>
    /// Opens a single door chosen by number 1 to 8 and sets its room's selector to puzzleComplete,
    /// with no sound: odd numbers open Door1 and even numbers Door2 of room (choice + 1) / 2.
    /// Example: choice 6 opens puzzleRoom3_Door2 and colors doorActive[2]; numbers outside 1 to 8
    /// do nothing.
    /// </summary>
    public void Loadopen(int choice)
    {
        switch (choice)
        {
            case 1:
                puzzleRoom1_Door1.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(0, puzzleComplete);
                break;
                case 2:
                puzzleRoom1_Door2.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(0, puzzleComplete);
                break;
            case 3:
                puzzleRoom2_Door1.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(1, puzzleComplete);
                break;
            case 4:
                puzzleRoom2_Door2.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(1, puzzleComplete);
                break;
            case 5:
                puzzleRoom3_Door1.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(2, puzzleComplete);
                break;
            case 6:
                puzzleRoom3_Door2.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(2, puzzleComplete);
                break;
            case 7:
                puzzleRoom4_Door1.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(3, puzzleComplete);
                break;
            case 8:
                puzzleRoom4_Door2.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(3, puzzleComplete);
                break;
        }
    }

    /// <summary>
    /// Same door mapping and selector color as Loadopen, and also plays the BUTTON3 sound on the PA
    /// source for each door opened.
    /// </summary>
    public void FinishOpen(int choice)
    {

        switch (choice)
        {
            case 1:
                puzzleRoom1_Door1.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(0, puzzleComplete);
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON3, (int)SOURCE_NUM.PA, false);
                break;
                case 2:
                puzzleRoom1_Door2.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(0, puzzleComplete);
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON3, (int)SOURCE_NUM.PA, false);
                break;
            case 3:
                puzzleRoom2_Door1.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(1, puzzleComplete);
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON3, (int)SOURCE_NUM.PA, false);
                break;
            case 4:
                puzzleRoom2_Door2.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(1, puzzleComplete);
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON3, (int)SOURCE_NUM.PA, false);
                break;
            case 5:
                puzzleRoom3_Door1.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(2, puzzleComplete);
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON3, (int)SOURCE_NUM.PA, false);
                break;
            case 6:
                puzzleRoom3_Door2.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(2, puzzleComplete);
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON3, (int)SOURCE_NUM.PA, false);
                break;
            case 7:
                puzzleRoom4_Door1.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(3, puzzleComplete);
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON3, (int)SOURCE_NUM.PA, false);
                break;
            case 8:
                puzzleRoom4_Door2.GetComponent<Animator>().Play("Open");
                ChangeDoorButtonColor(3, puzzleComplete);
                AudioManager.Ins.PlaySound((int)SOUND_TYPE.BUTTON, (int)BUTTON_SOUND.BUTTON3, (int)SOURCE_NUM.PA, false);
                break;
        }
    }
}
