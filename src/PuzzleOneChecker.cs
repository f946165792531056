/*
 * Reports this board space to PuzzleOneManager as the CanBeMovedTo target whenever nothing
 * overlaps it.
 */
using UnityEngine;

public class PuzzleOneChecker : MonoBehaviour
{
    public bool canBeMovedTo = true;
    void Start()
    {
        // The 0.2 s delay lets an overlap at startup set canBeMovedTo to false before the first
        // report.
        Invoke("MyStatus", 0.2f);
    }

    private void OnTriggerEnter(Collider collision)
    {
        canBeMovedTo = false;
    }

    private void OnTriggerExit(Collider other)
    {
        canBeMovedTo = true;
        MyStatus();
    }

    public void MyStatus()
    {
        if (canBeMovedTo)
        {
            PuzzleOneManager.Ins.CanBeMovedTo = transform;
        }
    }
}
