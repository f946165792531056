/*
 * Room 1 (Shurin): eight sliding blocks on a 3 by 3 grid of holders numbered 0 1 2 / 3 8 4 / 5 6 7.
 * Start places Block1 ... Block8 by sliding them from the solved arrangement (block k+1 on holder k,
 * holder 8 free) shuffleMoves times, so the puzzle can always be solved. A clicked block moves into
 * the free space when its PuzzleOneBlockInfo says it may. Once every block sits on its holder the
 * room finishes as the other rooms do; a room a load restored as complete does not finish again.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PuzzleOneManager : MonoBehaviour
{
    public static PuzzleOneManager Ins;
    public List<GameObject> BlockIns = new List<GameObject>();
    public GameObject[] BlockHolder;
    public GameObject[] Blocks;
    public Transform CanBeMovedTo;
    public bool Holder0, Holder1, Holder2, Holder3, Holder4, Holder5, Holder6, Holder7;
    public GameObject roomTrigger;
    public GameObject Ebutton;
    public int shuffleMoves = 30;
    public float moveTime = 0.4f;
    bool solved;

    // grid cell (row * 3 + column) of each holder
    readonly int[] cell = { 0, 1, 2, 3, 5, 6, 7, 8, 4 };

    void Awake()
    {
        Ins = this;
    }

    void Start()
    {
        int[] blockOn = { 0, 1, 2, 3, 4, 5, 6, 7, -1 };
        int free = 8;
        int last = -1;
        for (int i = 0; i < shuffleMoves || free == 8 && Solved(blockOn); i++)
        {
            List<int> next = new List<int>();
            for (int h = 0; h < 9; h++)
            {
                int dr = cell[h] / 3 - cell[free] / 3, dc = cell[h] % 3 - cell[free] % 3;
                if (Mathf.Abs(dr) + Mathf.Abs(dc) == 1 && h != last)
                {
                    next.Add(h);
                }
            }
            int from = next[Random.Range(0, next.Count)];
            blockOn[free] = blockOn[from];
            blockOn[from] = -1;
            last = free;
            free = from;
        }
        for (int h = 0; h < 9; h++)
        {
            if (blockOn[h] >= 0)
            {
                Instantiate(Blocks[blockOn[h]], BlockHolder[h].transform.position, BlockHolder[h].transform.rotation, transform);
            }
        }
    }

    bool Solved(int[] blockOn)
    {
        for (int h = 0; h < 8; h++)
        {
            if (blockOn[h] != h)
            {
                return false;
            }
        }
        return true;
    }

    public void Interact(Transform block)
    {
        if (!solved && block.GetComponent<PuzzleOneBlockInfo>().canImove)
        {
            block.DOMove(CanBeMovedTo.position, moveTime);
            AudioManager.Ins.PlaySound(4, 1);
        }
    }

    void Update()
    {
        if (!solved && !DataManager.Ins.PuzzleRoom1Complete && Holder0 && Holder1 && Holder2 && Holder3 && Holder4 && Holder5 && Holder6 && Holder7)
        {
            solved = true;
            foreach (GameObject block in BlockIns)
            {
                block.layer = 2;
            }
            Ebutton.layer = 2;
            DoorControllerPuzzle.Ins.DoorLock = false;
            DataManager.Ins.PuzzleRoom1Complete = true;
            AudioManager.Ins.PlaySound(10, 8, 1, false);
            DataManager.Ins.AssignComp("Shurin");
            DataManager.Ins.Shurin = true;
            MasterController.Ins.DoorCheck();
            Destroy(roomTrigger);
            PlayerBehavior.Ins.inPuzzleRoom = false;
            enabled = false;
        }
    }
}
