/*
 * Drives the final-area doors. A code wheel opens the purge door once all eleven wheel values
 * match DataManager's endSeq. Four recorded puzzle-door names open the testing door when they
 * equal puzzleComp in order. A keycard opens the card door. Ins is set in Start, so callers before
 * then find no instance. LoadData reopens doors from saved state without sounds or data flags.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalDoors : MonoBehaviour {
    public static FinalDoors Ins;

    [Header ("Doors")]
    public GameObject cardDoor;
    public GameObject card,
        testingDoor,
        purgeDoor,
        elevatorDoor;
    private int curVal,
        wheelCount;
    [Header ("Code Wheel")]
    public GameObject[] pwheel;
    /// <summary>
    /// One digit 0-9 per wheel, in the same order as pwheel; WheelCheck reads indexes 0-10, so this
    /// array and endSeq need at least eleven entries.
    /// </summary>
    public int[] wheelVal = new int[11];
    /// <summary>
    /// Slots count as free only while they hold the exact string "empty", so any other inspector
    /// value leaves that slot permanently filled.
    /// </summary>
    public string[] puzzleDoor = new string[4];

    private void Start () {
        Ins = this;
    }

    public void TurnWheel (Transform target) {
        AudioManager.Ins.PlaySound (4, 21);
        // Each click adds 36 degrees about local Z, a tenth of a turn, in step with the ten digits
        // the value cycles through.
        target.DOLocalRotate (new Vector3 (0, 0, 36), 0.4f, RotateMode.LocalAxisAdd).SetRelative ();
        foreach (var child in pwheel) {
            // Wheels are matched by name, so wheels sharing a name all advance; IndexOf gives the
            // first slot holding that object.
            if (child.name == target.name) {
                if (wheelVal[System.Array.IndexOf (pwheel, child)] < 9) {
                    wheelVal[System.Array.IndexOf (pwheel, child)] += 1;
                } else {
                    // Wraps 9 back to 0, e.g. 8 -> 9 -> 0.
                    wheelVal[System.Array.IndexOf (pwheel, child)] = 0;
                }
            }
        }
        WheelCheck ();
    }

    private void WheelCheck () {
        // The open test sits inside the loop, so it fires on the eleventh match at n = 10. After a
        // full match the count is never reset, so pDoorOpen keeps the door from opening a second
        // time.
        for (int n = 0; n < 11; n++) {
            if (wheelVal[n] == DataManager.Ins.endSeq[n]) {
                wheelCount += 1;
            }
            if (wheelCount == 11 && !DataManager.Ins.pDoorOpen) {
                DataManager.Ins.pDoorOpen = true;
                purgeDoor.GetComponent<Animator> ().Play ("Open");
                AudioManager.Ins.PlaySound (10, 14, 7);
            }
        }
        if (wheelCount < 11) {
            wheelCount = 0;
        }
    }

    public void LoadData (int key) {
        switch (key) {
            case 1:
                card.SetActive (true);
                cardDoor.GetComponent<Animator> ().Play ("Open");
                break;
            case 2:
                testingDoor.GetComponent<Animator> ().Play ("Open");
                break;
            case 3:
                purgeDoor.GetComponent<Animator> ().Play ("Open");
                break;
        }
    }
    public void OpenCardDoor () {
        AudioManager.Ins.PlaySound (4, 21);
        DataManager.Ins.cardDoorOpen = true;
        KeyCardManager.Ins.RemoveCard ();
        card.SetActive (true);
        cardDoor.GetComponent<Animator> ().Play ("Open");
        AudioManager.Ins.PlaySound (10, 15, 7);
    }

    public void PuzzleDoor (string name) {
        // Fills the first free slot; names after the fourth are ignored until a check clears the
        // slots.
        if (puzzleDoor[0] == "empty") {
            puzzleDoor[0] = name;
        } else if (puzzleDoor[1] == "empty") {
            puzzleDoor[1] = name;
        } else if (puzzleDoor[2] == "empty") {
            puzzleDoor[2] = name;
        } else if (puzzleDoor[3] == "empty") {
            puzzleDoor[3] = name;
        }
        if (puzzleDoor[0] != "empty" && puzzleDoor[1] != "empty" && puzzleDoor[2] != "empty" && puzzleDoor[3] != "empty") {
            PuzzleDoorCheck ();
        }
    }

    private void PuzzleDoorCheck () {
        if (puzzleDoor[0] == DataManager.Ins.puzzleComp[0] &&
            puzzleDoor[1] == DataManager.Ins.puzzleComp[1] &&
            puzzleDoor[2] == DataManager.Ins.puzzleComp[2] &&
            puzzleDoor[3] == DataManager.Ins.puzzleComp[3]) {
            testingDoor.GetComponent<Animator> ().Play ("Open");
            AudioManager.Ins.PlaySound (10, 13, 7);
            DataManager.Ins.testDoorOpen = true;
        } else {
            // A wrong order resets all four slots so the sequence starts over.
            for (int i = 0; i < puzzleDoor.Length; i++) {
                puzzleDoor[i] = "empty";
            }
            AudioManager.Ins.PlaySound (3, 0);
        }
    }

    public void OpenElevator () {
        elevatorDoor.GetComponent<Animator> ().Play ("Open");
        AudioManager.Ins.PlaySound (10, 24);
    }

    public void EndGameJump () {
        DataManager.Ins.scene = 4;
        SceneManager.LoadScene ("LoadEnd");
    }
}
