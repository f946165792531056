/*
 * Finishes the fourth puzzle room when Clean is called. It disables interaction with the button
 * and wheels, unlocks the puzzle door, stops Puzzle4Controller and saves completion and "Ark" in
 * DataManager. It then plays a sound and reruns the door check.
 */
using UnityEngine;

public class Puzzle4RoomMaster : MonoBehaviour
{
    public static Puzzle4RoomMaster Ins;
    public GameObject Ebutton;
    public GameObject RoomTrigger;
    public GameObject Wheel1;
    public GameObject Wheel2;
    public GameObject Wheel3;
    public GameObject Wheel4;
    public GameObject Wheel5;

    void Start()
    {
        Ins = this;
    }

    public void Clean()
    {
        // Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts no longer hit these
        // objects.
        Ebutton.layer = 2;
        Wheel1.layer = 2;
        Wheel2.layer = 2;
        Wheel3.layer = 2;
        Wheel4.layer = 2;
        Wheel5.layer = 2;

        DoorControllerPuzzle.Ins.DoorLock = false;

        GetComponent<Puzzle4Controller>().enabled = false;

        DataManager.Ins.PuzzleRoom4Complete = true;

        AudioManager.Ins.PlaySound(10, 8, 1, false);

        DataManager.Ins.AssignComp("Ark");
        DataManager.Ins.Ark = true;
        MasterController.Ins.DoorCheck();

        Destroy(RoomTrigger);
        PlayerBehavior.Ins.inPuzzleRoom = false;
    }
}
