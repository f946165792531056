using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerBehaviorEnd : MonoBehaviour
{
    public static PlayerBehaviorEnd Ins;
    public bool canEnd;

    void Awake()
    {
        Ins = this;
    }

    public void EndLock()
    {
        GetComponent<FirstPersonController>().CanMove = false;
        GetComponent<FirstPersonController>().CanRotate = false;
    }

    public void loadData()
    {
        //SaveGame already restored the run stats, all the end reads; the end starts at its elevator
    }

    //The end's trigger volumes are named after what they start, and each starts it once
    void OnTriggerEnter(Collider other)
    {
        switch (other.name)
        {
            case "EntrySequence":
                EndGameSeq.Ins.StartCoroutine("EntrySequence");
                break;
            case "PodEnter":
                if (!canEnd)
                {
                    return;
                }
                EndGameSeq.Ins.podEnter = true;
                EndGameSeq.Ins.StartCoroutine("PodEnter");
                break;
            case "CloseDoor":
                EndGamePuzzle.Ins.CloseDoor();
                break;
            case "DestroyRoom":
                EndGameSeq.Ins.DestroyRoom();
                break;
            case "TimeUpdate":
                EndMonitors.Ins.TimeUpdate();
                break;
            default:
                return;
        }
        other.enabled = false;
    }
}
