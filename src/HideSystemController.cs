/*
 * Controls hiding-spot doors. HideDoorOpen opens the clicked door, records it, and triggers a
 * pre-death camera sequence if the monster is out and checking while the player hides. DoorTimer
 * closes the door after 2.5 seconds and frees it 2 seconds later; coStart blocks new openings
 * until then. The animator and the sound both come from the clicked transform's grandparent.
 * OpenForAttack reopens the last door at double speed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HideSystemController : MonoBehaviour {
    public static HideSystemController Ins;
    public bool open,
        closed;
    private Transform door;
    public Transform PrevDoor;
    public string prevDoorName;
    private bool coStart;
    private bool hideDie;
    public GameObject[] Doors;
    private void Start () {
        closed = true;
        Ins = this;
    }

    private IEnumerator DoorTimer () {
        // The door sits on layer 0 while moving and returns to 8 at the end; coStart is cleared
        // last, so a new opening waits the full 4.5 seconds.
        door.gameObject.layer = 0;
        yield return new WaitForSeconds (2.5f);
        door.parent.parent.GetComponent<Animator> ().Play ("Closing");
        switch (door.parent.parent.name) {
            case ("TS_HideDoor1"):
                AudioManager.Ins.PlaySound (0, 4);
                break;
            case ("TS_AccessHideDoor1"):
                AudioManager.Ins.PlaySound (10, 12, 7);
                break;
            case ("TS_MZ3_HideDoor1"):
                AudioManager.Ins.PlaySound (10, 2, 7);
                break;
            case ("TS_MZ2_HideDoor1"):
                AudioManager.Ins.PlaySound (10, 0, 7);
                break;
        }
        closed = true;
        open = false;
        yield return new WaitForSeconds (2f);
        door.gameObject.layer = 8;
        coStart = false;
    }

    /// <summary>
    /// If no door matches the saved name, PrevDoor keeps its value; with duplicate names the last
    /// match wins.
    /// </summary>
    public void LoadData () {
        foreach (GameObject child in Doors) {
            if (prevDoorName == child.name) {
                PrevDoor = child.transform;
            }
        }
    }

    public void HideDoorOpen (Transform key) {
        if (!coStart) {
            if (!InteractController.Ins.monsterCanSee) {
                door = key;
                door.parent.parent.GetComponent<Animator> ().Play ("Open");
                // Storing the name as well lets LoadData find the transform again after a load.
                PrevDoor = key;
                prevDoorName = key.name;
                if (DataManager.Ins.monsterOut && MonsterChase.Ins.canHideCheck && DataManager.Ins.isHiding) {
                    // Crouching picks sequence 3, otherwise 4; hideDie lets only one fire. It is
                    // never reset here, so later exposures while hiding do nothing.
                    if (DataManager.Ins.playerCrouch && !hideDie) {
                        CamManager.Ins.PreDeath (3);
                        hideDie = true;
                    }
                    if (!hideDie) {
                        CamManager.Ins.PreDeath (4);
                        hideDie = true;
                    }
                }
                switch (key.parent.parent.name) {
                    case ("TS_HideDoor1"):
                        AudioManager.Ins.PlaySound (10, 3);
                        break;
                    case ("TS_AccessHideDoor1"):
                        AudioManager.Ins.PlaySound (10, 11, 7);
                        break;
                    case ("TS_MZ3_HideDoor1"):
                        AudioManager.Ins.PlaySound (10, 1, 7);
                        break;
                    case ("TS_MZ2_HideDoor1"):
                        AudioManager.Ins.PlaySound (10, 0, 7);
                        break;
                }
                open = true;
                closed = false;
                StartCoroutine ("DoorTimer");
                coStart = true;
            }
        }
    }
    public void OpenForAttack () {
        PrevDoor.parent.parent.GetComponent<Animator> ().speed = 2;
        PrevDoor.parent.parent.GetComponent<Animator> ().Play ("Open");
    }
}
