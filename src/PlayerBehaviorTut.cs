/*
 * Handles the tutorial player's crouch toggle and trigger volumes. The crouch key calls Crouching,
 * which flips DataManager's playerCrouch, squashes the body and tells TutorialManager. Named
 * triggers start their TutorialManager or TutorialPuzzleManager step, then are destroyed so each
 * fires once.
 */
using UnityEngine;

public class PlayerBehaviorTut : MonoBehaviour
{
    public static PlayerBehaviorTut Ins;

    void Awake()
    {
        Ins = this;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyBinding.KB.Crouch) && !DataManager.Ins.noCrouch)
        {
            Crouching(!DataManager.Ins.playerCrouch);
        }
    }

    public void Crouching(bool crouch)
    {
        DataManager.Ins.playerCrouch = crouch;
        // A y scale of 0.5 halves the height of the player and everything under its transform.
        transform.localScale = new Vector3(1, crouch ? 0.5f : 1, 1);
        if (crouch)
        {
            TutorialManager.Ins.crouchTrigger = true;
        }
    }

    //the tutorial's trigger volumes, each run once
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == TutorialManager.Ins.podTrigger)
        {
            TutorialManager.Ins.PodEnter();
            // The pod trigger is matched by reference and returns before Destroy, so it stays in
            // the scene.
            return;
        }
        switch (other.name)
        {
            case "PodExitTrigger":
                TutorialManager.Ins.StartCoroutine("CollarReset");
                break;
            case "PuzzleRoomTrigger":
                TutorialManager.Ins.PuzzleRoom();
                break;
            case "HallTrigger":
                TutorialManager.Ins.HallEnter();
                break;
            case "ElevatorDoorTrigger":
                TutorialPuzzleManager.Ins.InteractRunner(5);
                break;
            case "ElevatorTrigger":
                TutorialManager.Ins.StartCoroutine("EnterGame");
                break;
            // Unnamed colliders return here and are left intact.
            default:
                return;
        }
        Destroy(other.gameObject);
    }
}
