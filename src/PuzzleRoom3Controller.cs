/*
 * Finishes the third puzzle room in Cleanup. It disables interaction with the core and button,
 * unlocks the door, removes the room trigger, stops Puzzle3Master, saves completion and "Wilrem",
 * then rechecks doors.
 */
using UnityEngine;

public class PuzzleRoom3Controller : MonoBehaviour
{
    public GameObject p3Trigger;
    public Transform coreRotate;
    public GameObject Ebutton;

    void Start()
    {

    }

    public void Cleanup()
    {
        // Iterating a Transform visits only its direct children, so deeper descendants keep their
        // layers.
        foreach(Transform t in coreRotate)
        {
            t.gameObject.layer = 2;
        }
        Ebutton.layer = 2;

        DoorControllerPuzzle.Ins.DoorLock = false;
        Destroy(p3Trigger);
        PlayerBehavior.Ins.inPuzzleRoom = false;

        GetComponent<Puzzle3Master>().enabled = false;

        DataManager.Ins.PuzzleRoom3Complete = true;
        DataManager.Ins.Wilrem = true;
        DataManager.Ins.AssignComp("Wilrem");

        AudioManager.Ins.PlaySound(10, 8, 1, false);

        MasterController.Ins.DoorCheck();
    }

}
