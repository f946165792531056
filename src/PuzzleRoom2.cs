/*
 * Runs a dial-combination puzzle: each round draws a random three-step sequence of turns (1
 * clockwise, 2 counter-clockwise), TurnDial records one turn per step, and LineCheck compares it
 * with the target. A full correct sequence calls RotatePart, which turns the current ring 180
 * degrees, advances progress and draws a new sequence. Any mismatch after three steps calls Wrong
 * instead, which twists the ring by a random angle and sets mustReset so ResetMaze can undo it.
 * canRotate and canLeave are cleared while a tween runs and set again in its completion callback.
 * After five solved rounds EndCheck lights the line material and CleanUp unlocks the room.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class PuzzleRoom2 : MonoBehaviour {

    /// <summary>
    /// Set in Start, so other scripts reach the most recently started instance.
    /// </summary>
    public static PuzzleRoom2 Ins;

    [SerializeField] private GameObject[] rings;
    [SerializeField] private GameObject dial;
    [SerializeField] private GameObject[] sideWheels;
    [SerializeField] private Material line;
    [SerializeField] private AudioSource[] wheels;
    [SerializeField] private AudioClip[] wheelSounds;

    public GameObject Reset;
    public GameObject ButtonLeft;
    public GameObject ButtonRight;
    public GameObject Ebutton;
    public GameObject roomTrigger;

    /// <summary>
    /// Indexes rings and counts solved rounds; EndCheck finishes the puzzle when it reaches 5.
    /// </summary>
    public int progress;
    /// <summary>
    /// Target turn per step, each 1 or 2.
    /// </summary>
    public int[] comboKey = new int[3];
    /// <summary>
    /// Player's turns per step; 0 means the step has not been entered yet.
    /// </summary>
    public int[] curAnswer = new int[3];
    /// <summary>
    /// Next index into both arrays, from 0 to 3; at 3 LineCheck judges the whole sequence.
    /// </summary>
    public int step;
    public bool canRotate;
    public bool mustReset;
    public Color yellow;
    public Color off;


    bool rotated;
    /// <summary>
    /// Angle Wrong turned the ring by, kept so ResetMaze can turn it back.
    /// </summary>
    float rewind;
    public bool canLeave;

    void Start() {
        Ins = this;
        canRotate = true;
        progress = 0;
        step = 0;
        canLeave = true;
        // The keyword must be enabled for the emission colour to show; it starts at off and
        // EndCheck switches it to yellow.
        line.EnableKeyword("_EMISSION");
        line.SetColor("_EmissionColor", off);
        puzzleChoice();
    }

    /// <summary>
    /// After one second spins both side wheels a full turn: backward with clip 0 for a matching
    /// step (key 1), forward with clip 1 for a mismatch (key 2).
    /// </summary>
    IEnumerator SpinSides(int key) {
        yield return new WaitForSeconds(1f);
        if (key == 1) {
            sideWheels[1].transform.DOLocalRotate(Vector3.left * 360f, 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.OutCubic);
            sideWheels[0].transform.DOLocalRotate(Vector3.left * 360f, 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.OutCubic);

            wheels[0].clip = wheelSounds[0];
            wheels[1].clip = wheelSounds[0];

            wheels[0].Play();
            wheels[1].Play();
        }
        if (key == 2) {
            sideWheels[1].transform.DOLocalRotate(Vector3.right * 360f, 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.OutCubic);
            sideWheels[0].transform.DOLocalRotate(Vector3.right * 360f, 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.OutCubic);

            wheels[0].clip = wheelSounds[1];
            wheels[1].clip = wheelSounds[1];

            wheels[0].Play();
            wheels[1].Play();
        }
    }

    void puzzleChoice() {
        // The integer Range excludes its upper bound, so each entry is 1 or 2, matching TurnDial
        // keys; e.g. {2,1,1} asks for counter-clockwise, clockwise, clockwise.
        comboKey[0] = Random.Range(1, 3);
        comboKey[1] = Random.Range(1, 3);
        comboKey[2] = Random.Range(1, 3);
    }

    public void RotatePart() {
        canLeave = false;
        canRotate = false;
        AudioManager.Ins.PlaySound(11, 9, 7, false);
        AudioManager.Ins.PlaySound(1, 9, 1, false);
        // progress only increases in the callback, so the ring index changes after the turn ends
        // and EndCheck then sees the new count.
        rings[progress].transform.DOLocalRotate(Vector3.left * 180f, 2f, RotateMode.LocalAxisAdd)
            .SetRelative(true).OnComplete(() => {
                canLeave = true;
                AudioManager.Ins.StopSound(1, 9, 1);
                AudioManager.Ins.PlaySound(11, 9, 7, false);
                progress++;
                step = 0;
                puzzleChoice();
                canRotate = true;
                EndCheck();
                sideWheels[0].transform.DOLocalRotate(Vector3.right * 360f, 0.5f, RotateMode.LocalAxisAdd);
            });
        // Answers are cleared at once, while step is only reset when the tween completes.
        curAnswer[0] = 0;
        curAnswer[1] = 0;
        curAnswer[2] = 0;
    }


    public void Wrong() {
        canLeave = false;
        // Whole-number angle from 50 to 169 degrees, stored for ResetMaze.
        rewind = Random.Range(50, 170);
        canRotate = false;
        mustReset = true;
        AudioManager.Ins.PlaySound(11, 9, 7, false);
        AudioManager.Ins.PlaySound(1, 9, 1, false);
        // progress is left unchanged, so the same ring must be solved again after a reset.
        rings[progress].transform.DOLocalRotate(Vector3.left * rewind, 2f, RotateMode.LocalAxisAdd)
            .SetRelative(true).OnComplete(() => {
                canLeave = true;
                AudioManager.Ins.StopSound(1, 9, 1);
                AudioManager.Ins.PlaySound(11, 9, 7, false);
                step = 0;
                canRotate = true;
            });
        curAnswer[0] = 0;
        curAnswer[1] = 0;
        curAnswer[2] = 0;
    }

    public void ResetMaze() {
        canLeave = false;
        wheels[0].clip = wheelSounds[2];
        wheels[1].clip = wheelSounds[2];

        wheels[0].Play();
        wheels[1].Play();

        sideWheels[1].transform.DOLocalRotate(Vector3.right * 360f, 3, RotateMode.LocalAxisAdd).SetEase(Ease.OutCubic);
        sideWheels[0].transform.DOLocalRotate(Vector3.right * 360f, 3, RotateMode.LocalAxisAdd).SetEase(Ease.OutCubic).OnComplete(() => {
            canLeave = true;
            wheels[0].Stop();
            wheels[1].Stop();
            AudioManager.Ins.PlaySound(11, 5, 7, false);
        });
        canRotate = false;
        // Only after Wrong is the ring turned back: Wrong rotated it by -rewind on x, and +rewind
        // undoes it; input stays closed until this 3-second tween ends.
        if (mustReset == true) {
            rings[progress].transform.DOLocalRotate(new Vector3(rewind, 0, 0), 3f, RotateMode.LocalAxisAdd)
                .OnComplete(() => {
                    canLeave = true;
                    canRotate = true;
                    mustReset = false;
                });
            step = 0;
            curAnswer[0] = 0;
            curAnswer[1] = 0;
            curAnswer[2] = 0;

        } else {
            // No pending rewind, so input reopens immediately.
            step = 0;
            curAnswer[0] = 0;
            curAnswer[1] = 0;
            curAnswer[2] = 0;
            canRotate = true;
            mustReset = false;
        }
    }

    /// <summary>
    /// The turn is stored at curAnswer[step] right away, but judging waits for the 2-second dial
    /// spin to end. Any key other than 1 or 2 only clears the flags. step stays below 3 here
    /// because LineCheck hands step 3 to RotatePart or Wrong, whose callbacks set it back to 0.
    /// </summary>
    public void TurnDial(int key) {
        canLeave = false;
        canRotate = false;
        #region Clockwise
        if (key == 1) {
            AudioManager.Ins.PlaySound(11, 16, 7, false);
            curAnswer[step] = 1;
            dial.transform.DOLocalRotate(Vector3.right * 360f, 2f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear)
                .OnComplete(() => {
                    canLeave = true;
                    canRotate = true;
                    LineCheck();
                });
        }
        #endregion

        #region Counter-Clockwise
        if (key == 2) {
            AudioManager.Ins.PlaySound(11, 16, 7, false);
            curAnswer[step] = 2;
            dial.transform.DOLocalRotate(Vector3.left * 360f, 2f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear)
                .OnComplete(() => {
                    canLeave = true;
                    canRotate = true;
                    LineCheck();
                });
        }
        #endregion
    }

    void EndCheck() {
        if (progress == 5) {
            AudioManager.Ins.PlaySound(10, 8, 1, false);
            print("complete");
            canRotate = false;
            line.EnableKeyword("_EMISSION");
            line.SetColor("_EmissionColor", yellow);
            canLeave = true;
            CleanUp();
        }
    }

    public void LineCheck() {
        // Both branches advance step and play the same clip; only the side-wheel direction tells a
        // match from a miss.
        if (comboKey[step] == curAnswer[step]) {
            print("yes click");
            step++;
            StartCoroutine(SpinSides(1));
            AudioManager.Ins.audioSources[1].clip = AudioManager.Ins.puzzleRooms[1];
            AudioManager.Ins.audioSources[1].Play();
        } else if (comboKey[step] != curAnswer[step]) {
            print("no click");
            step++;
            StartCoroutine(SpinSides(2));
            AudioManager.Ins.audioSources[1].clip = AudioManager.Ins.puzzleRooms[1];
            AudioManager.Ins.audioSources[1].Play();
        }
        // E.g. comboKey {1,2,1} with turns 1,2,1 reaches step 3 with all matching and calls
        // RotatePart; turns 1,2,2 mismatch at index 2 and call Wrong.
        if ((step == 3) && (curAnswer[0] == comboKey[0]) && (curAnswer[1] == comboKey[1]) && (curAnswer[2] == comboKey[2]) && progress < 5) {
            RotatePart();
        } else if (((step == 3) && curAnswer[0] != comboKey[0]) || ((step == 3) && curAnswer[1] != comboKey[1]) || ((step == 3) && curAnswer[2] != comboKey[2])) {
            Wrong();
        }
    }
    void CleanUp() {
        // Moves the four controls to layer 0, Unity's Default layer.
        Reset.layer = 0;
        ButtonLeft.layer = 0;
        ButtonRight.layer = 0;
        Ebutton.layer = 0;
        // Records completion in DataManager before MasterController.DoorCheck runs, then unlocks
        // the door and removes the room trigger.
        DataManager.Ins.PuzzleRoom2Complete = true;
        DataManager.Ins.AssignComp("Amada");
        DataManager.Ins.Amada = true;
        MasterController.Ins.DoorCheck();
        DoorControllerPuzzle.Ins.DoorLock = false;
        Destroy(roomTrigger);
        PlayerBehavior.Ins.inPuzzleRoom = false;
        Destroy(MasterController.Ins.Puzzle2SpinUp);
    }
}
