using System.Collections.Generic;
using UnityEngine;

public class PuzzleOneManager : MonoBehaviour
{
    public static PuzzleOneManager Ins;
    public List<GameObject> BlockIns = new List<GameObject>();
    public GameObject[] BlockHolder;
    public Transform CanBeMovedTo;
    public bool Holder0, Holder1, Holder2, Holder3, Holder4, Holder5, Holder6, Holder7;

    void Awake()
    {
        Ins = this;
    }

    public void Interact(Transform block)
    {
    }
}
