/*
 * Runs a terminal puzzle that opens four doors. Four switch flips counted by StartFlip light the
 * switch icons and start the first rail sliding. Update swings each active rail's x back and
 * forth. FlipLock accepts a click only while the rail is near its end x of -610, then snaps the
 * rail there and starts the next, faster one. Clearing the fourth rail colours the lines, shows
 * the reading as connected, records the solve in DataManager and calls Open to tween all four
 * doors. LoadData rebuilds these states from a saved key, and a coroutine started in Awake blinks
 * the reading object every second.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MazeGatingDoorController : MonoBehaviour
{

    /// <summary>
    /// Singleton handle assigned in Awake; a second instance would overwrite it.
    /// </summary>
    public static MazeGatingDoorController Ins;

    public Transform door1;
    bool door1_Open;
    public Transform door2;
    bool door2_Open;
    public Transform door3;
    bool door3_Open;
    public Transform door4;
    bool door4_Open;
    public GameObject door1FuseButton;
    public Image door1inactive;
    public GameObject door2FuseButton;
    public Image door2inactive;
    public GameObject door3FuseButton;
    public Image door3inactive;
    public GameObject door4FuseButton;
    public Image door4inactive;

    public Image SwitchState1;
    public Image SwitchState2;
    public Image SwitchState3;
    public Image SwitchState4;

    public Image[] lines;
    public Sprite SwitchOn;
    public Sprite DoorActive;

    public Material fuseBoxLED;
    public Color fuseOn;
    public Color fuseOff;


    /// <summary>
    /// Count of switch flips; only values 1 to 4 change anything in StartFlip, and further calls
    /// just keep counting.
    /// </summary>
    public int fuseStep;

    public GameObject[] sliders;

    public GameObject reading;

    /// <summary>
    /// Rest positions the rails snap to once engaged; all share x -610, inside the x window
    /// FlipLock accepts, and only y differs per rail.
    /// </summary>
    Vector3 slide1End = new Vector3(-610, -99.10027f, 0);
    Vector3 slide2End = new Vector3(-610, -129.8f, 0);
    Vector3 slide3End = new Vector3(-610, -160.9f, 0);
    Vector3 slide4End = new Vector3(-610, -191.9f, 0);

    /// <summary>
    /// True while the matching rail oscillates in Update; in the normal sequence each success
    /// clears its own flag and sets the next, so one rail moves at a time.
    /// </summary>
    bool slide1;
    bool slide2;
    bool slide3;
    bool slide4;

    public Text statText;

    void Awake()
    {
        Ins = this;
        // Started by method name, so renaming Blink stops the blinking without a compile error;
        // the loop keeps running even after the reading shows CONNECTED.
        StartCoroutine("Blink");
    }

    public void StartFlip()
    {
        // Each call lights the next switch in order rather than a particular one, so the fourth
        // call, whatever made it, starts the first rail.
        fuseStep += 1;
        if (fuseStep == 1)
        {
            SwitchState1.GetComponent<Image>().sprite = SwitchOn;
        }
        if (fuseStep == 2)
        {
            SwitchState2.GetComponent<Image>().sprite = SwitchOn;
        }
        if (fuseStep == 3)
        {
            SwitchState3.GetComponent<Image>().sprite = SwitchOn;
        }
        if (fuseStep == 4)
        {
            // Layer 8 goes to the button of whichever rail is currently active; FlipLock passes it
            // on to each next button and returns all four to layer 0 once solved.
            door1FuseButton.layer = 8;
            SwitchState4.GetComponent<Image>().sprite = SwitchOn;
            DataManager.Ins.TerminalSwitchesOn = true;
            slide1 = true;
        }
    }

    /// <summary>
    /// Toggles the reading object off and on, one second each, for a two-second cycle.
    /// </summary>
    IEnumerator Blink()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            reading.SetActive(false);
            yield return new WaitForSeconds(1);
            reading.SetActive(true);
        }
    }

    /// <summary>
    /// Replays saved progress: key 1 is all switches flipped with the first rail moving, key 2 is
    /// the solved puzzle with doors opened, and keys 3 to 6 each redo one switch flip on access
    /// objects 0 to 3.
    /// </summary>
    public void LoadData(int key)
    {
        switch (key)
        {
            case 1:
                ObjectHolder.Ins.AccessObjects[0].GetComponent<Animator>().SetTrigger("Step");
                ObjectHolder.Ins.AccessObjects[1].GetComponent<Animator>().SetTrigger("Step");
                ObjectHolder.Ins.AccessObjects[2].GetComponent<Animator>().SetTrigger("Step");
                ObjectHolder.Ins.AccessObjects[3].GetComponent<Animator>().SetTrigger("Step");
                // This case sets the sprites and rail directly instead of going through StartFlip,
                // so fuseStep and the DataManager switch flag are left as they were.
                door1FuseButton.layer = 8;
                SwitchState1.GetComponent<Image>().sprite = SwitchOn;
                SwitchState2.GetComponent<Image>().sprite = SwitchOn;
                SwitchState3.GetComponent<Image>().sprite = SwitchOn;
                SwitchState4.GetComponent<Image>().sprite = SwitchOn;
                slide1 = true;
                break;

            case 2:
                ObjectHolder.Ins.AccessObjects[0].GetComponent<Animator>().SetTrigger("Step");
                ObjectHolder.Ins.AccessObjects[1].GetComponent<Animator>().SetTrigger("Step");
                ObjectHolder.Ins.AccessObjects[2].GetComponent<Animator>().SetTrigger("Step");
                ObjectHolder.Ins.AccessObjects[3].GetComponent<Animator>().SetTrigger("Step");
                // The solved state also turns off the four access colliders and puts every button
                // on layer 0, matching the end of FlipLock case 4.
                ObjectHolder.Ins.AccessObjects[0].GetComponent<Collider>().enabled = false;
                ObjectHolder.Ins.AccessObjects[1].GetComponent<Collider>().enabled = false;
                ObjectHolder.Ins.AccessObjects[2].GetComponent<Collider>().enabled = false;
                ObjectHolder.Ins.AccessObjects[3].GetComponent<Collider>().enabled = false;
                door1FuseButton.layer = 0;
                door2FuseButton.layer = 0;
                door3FuseButton.layer = 0;
                door4FuseButton.layer = 0;
                SwitchState1.GetComponent<Image>().sprite = SwitchOn;
                SwitchState2.GetComponent<Image>().sprite = SwitchOn;
                SwitchState3.GetComponent<Image>().sprite = SwitchOn;
                SwitchState4.GetComponent<Image>().sprite = SwitchOn;
                statText.text = "<Coms connected>";
                sliders[0].transform.localPosition = slide1End;
                sliders[1].transform.localPosition = slide2End;
                sliders[2].transform.localPosition = slide3End;
                sliders[3].transform.localPosition = slide4End;
                // The same colour value is used at the end of FlipLock; keep the two in step so a
                // loaded solve looks like a played one.
                lines[0].color = new Color(0.3292f, 0.4306f, 0.4622f);
                lines[1].color = new Color(0.3292f, 0.4306f, 0.4622f);
                lines[2].color = new Color(0.3292f, 0.4306f, 0.4622f);
                lines[3].color = new Color(0.3292f, 0.4306f, 0.4622f);
                reading.GetComponent<Text>().color = new Color(0.3292f, 0.4306f, 0.4622f);
                reading.GetComponent<Text>().text = "CONNECTED";
                Open();
                break;

            case 3:
                // StartFlip lights the next switch by count, so loading key 5 alone lights
                // SwitchState1, not the third switch.
                StartFlip();
                ObjectHolder.Ins.AccessObjects[0].GetComponent<Animator>().SetTrigger("Step");
                ObjectHolder.Ins.AccessObjects[0].GetComponent<Collider>().enabled = false;
                break;

            case 4:
                StartFlip();
                ObjectHolder.Ins.AccessObjects[1].GetComponent<Animator>().SetTrigger("Step");
                ObjectHolder.Ins.AccessObjects[1].GetComponent<Collider>().enabled = false;
                break;

            case 5:
                StartFlip();
                ObjectHolder.Ins.AccessObjects[2].GetComponent<Animator>().SetTrigger("Step");
                ObjectHolder.Ins.AccessObjects[2].GetComponent<Collider>().enabled = false;
                break;

            case 6:
                StartFlip();
                ObjectHolder.Ins.AccessObjects[3].GetComponent<Animator>().SetTrigger("Step");
                ObjectHolder.Ins.AccessObjects[3].GetComponent<Collider>().enabled = false;
                break;
        }
    }

    /// <summary>
    /// Handles a click on rail 1 to 4. A rail counts as aligned when its x lies strictly between
    /// -647 and -570. With Update's x = 336 sin(kt) - 336, that means sin between about -0.926 and
    /// -0.696. For example, x = -610 gives sin ≈ -0.815 and passes, while the far end of the swing
    /// at x = -672 falls outside.
    /// </summary>
    public void FlipLock(int key)
    {
        switch (key)
        {
            case 1:
                print("click1");
                if (sliders[0].transform.localPosition.x < -570 && sliders[0].transform.localPosition.x > -647)
                {
                    // Clearing slide1 stops Update from moving this rail, so the snapped position
                    // set below stays put.
                    slide1 = false;
                    AudioManager.Ins.PlaySound(10, 21, 7, false);
                    statText.text = "Com rail #1 >>> Engaged";
                    sliders[0].transform.localPosition = slide1End;
                    door2FuseButton.layer = 8;
                    slide2 = true;
                }
                break;

            case 2:
                print("click2");
                if (sliders[1].transform.localPosition.x < -570 && sliders[1].transform.localPosition.x > -647)
                {
                    slide2 = false;
                    AudioManager.Ins.PlaySound(10, 21, 7, false);
                    sliders[1].transform.localPosition = slide2End;
                    door3FuseButton.layer = 8;
                    statText.text = "Com rail #2 >>> Engaged";
                    slide3 = true;
                }
                break;

            case 3:
                print("click3");
                if (sliders[2].transform.localPosition.x < -570 && sliders[2].transform.localPosition.x > -647)
                {
                    slide3 = false;
                    AudioManager.Ins.PlaySound(10, 21, 7, false);
                    sliders[2].transform.localPosition = slide3End;
                    door4FuseButton.layer = 8;
                    statText.text = "Com rail #3 >>> Engaged";
                    slide4 = true;
                }
                break;

            case 4:
                print("click4");
                if (sliders[3].transform.localPosition.x < -570 && sliders[3].transform.localPosition.x > -647)
                {
                    slide4 = false;
                    AudioManager.Ins.PlaySound(10, 22, 7, false);
                    statText.text = "<Coms connected>";
                    sliders[3].transform.localPosition = slide4End;
                    lines[0].color = new Color(0.3292f, 0.4306f, 0.4622f);
                    lines[1].color = new Color(0.3292f, 0.4306f, 0.4622f);
                    lines[2].color = new Color(0.3292f, 0.4306f, 0.4622f);
                    lines[3].color = new Color(0.3292f, 0.4306f, 0.4622f);
                    reading.GetComponent<Text>().color = new Color(0.3292f, 0.4306f, 0.4622f);
                    reading.GetComponent<Text>().text = "CONNECTED";
                    door1FuseButton.layer = 0;
                    door2FuseButton.layer = 0;
                    door3FuseButton.layer = 0;
                    door4FuseButton.layer = 0;
                    DataManager.Ins.TerminalDoorSolve = true;
                    Open();
                }
                break;
        }
    }

    /// <summary>
    /// Swaps every door indicator to the active sprite and slides each door over one second at
    /// constant speed. SetRelative makes each offset add to the door's current local position, so a
    /// second call moves the doors a further step. FlipLock case 4 and LoadData key 2 each call it.
    /// </summary>
    public void Open()
    {
        door1inactive.GetComponent<Image>().sprite = DoorActive;
        door2inactive.GetComponent<Image>().sprite = DoorActive;
        door3inactive.GetComponent<Image>().sprite = DoorActive;
        door4inactive.GetComponent<Image>().sprite = DoorActive;

        door1.transform.DOLocalMove(new Vector3(0, 0, -4), 1).SetEase(Ease.Linear).SetRelative();
        door1_Open = true;

        door2.transform.DOLocalMove(new Vector3(-3.973f, 0, 0), 1).SetEase(Ease.Linear).SetRelative();
        door2_Open = true;

        door3.transform.DOLocalMove(new Vector3(0, 3.079f, 0), 1).SetEase(Ease.Linear).SetRelative();
        door3_Open = true;

        door4.transform.DOLocalMove(new Vector3(0, 3.22f, 0), 1).SetEase(Ease.Linear).SetRelative();
        door4_Open = true;
    }
    /// <summary>
    /// Each active rail follows x = 336 sin(k·t) - 336, sweeping between 0 and -672, with k of 2,
    /// 3, 4 and 5 for rails one to four. The periods are about 3.14, 2.09, 1.57 and 1.26 seconds,
    /// so later rails pass through the accepted window faster. Only x is replaced, keeping each
    /// rail's y.
    /// </summary>
    private void Update()
    {
        if (slide1)
        {
            Vector3 temp = sliders[0].transform.localPosition;
            temp.x = 336 * Mathf.Sin(Time.time * 2f) - 336;
            sliders[0].transform.localPosition = temp;
        }
        if (slide2)
        {
            Vector3 temp = sliders[1].transform.localPosition;
            temp.x = 336 * Mathf.Sin(Time.time * 3f) - 336;
            sliders[1].transform.localPosition = temp;
        }
        if (slide3)
        {
            Vector3 temp = sliders[2].transform.localPosition;
            temp.x = 336 * Mathf.Sin(Time.time * 4f) - 336;
            sliders[2].transform.localPosition = temp;
        }
        if (slide4)
        {
            Vector3 temp = sliders[3].transform.localPosition;
            temp.x = 336 * Mathf.Sin(Time.time * 5f) - 336;
            sliders[3].transform.localPosition = temp;
        }
    }
}
