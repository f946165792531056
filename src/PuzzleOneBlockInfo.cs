/*
 * Tracks which holder a sliding puzzle block sits in and publishes it to PuzzleOneManager. On
 * Start each block adds itself to the manager's BlockIns list and begins polling CanIMove. Trigger
 * contacts set holderKey to the index of the touched BlockHolder. CanIMove compares holderKey with
 * the empty space the manager holds in CanBeMovedTo, which PuzzleOneChecker instances report.
 * SolvedKey runs every frame and sets the manager's HolderN flag to whether this block sits in its
 * target holder.
 */
using UnityEngine;

public class PuzzleOneBlockInfo : MonoBehaviour
{
    /// <summary>
    /// Every block assigns itself here in Start, so Ins refers to whichever block ran Start last.
    /// </summary>
    public static PuzzleOneBlockInfo Ins;
    /// <summary>
    /// Stays 0 until the first trigger contact, so a block counts as being in holder 0 before it
    /// touches any holder.
    /// </summary>
    public int holderKey;
    public bool canImove = false;


    void Start()
    {
        PuzzleOneManager.Ins.BlockIns.Add(gameObject);
        Ins = this;
        // After 0.2 s, CanIMove runs every 0.02 s, so canImove can trail the current empty space
        // by up to one interval.
        InvokeRepeating("CanIMove", 0.2f, 0.02f);
    }

    void OnTriggerEnter(Collider collision)
    {
        // Each check is separate rather than else-if, so if several holders shared a name the last
        // matching index would win.
        if (collision.gameObject.name == PuzzleOneManager.Ins.BlockHolder[0].name)
        {
            holderKey = 0;
        }
        if (collision.gameObject.name == PuzzleOneManager.Ins.BlockHolder[1].name)
        {
            holderKey = 1;
        }
        if (collision.gameObject.name == PuzzleOneManager.Ins.BlockHolder[2].name)
        {
            holderKey = 2;
        }
        if (collision.gameObject.name == PuzzleOneManager.Ins.BlockHolder[3].name)
        {
            holderKey = 3;
        }
        if (collision.gameObject.name == PuzzleOneManager.Ins.BlockHolder[4].name)
        {
            holderKey = 4;
        }
        if (collision.gameObject.name == PuzzleOneManager.Ins.BlockHolder[5].name)
        {
            holderKey = 5;
        }
        if (collision.gameObject.name == PuzzleOneManager.Ins.BlockHolder[6].name)
        {
            holderKey = 6;
        }
        if (collision.gameObject.name == PuzzleOneManager.Ins.BlockHolder[7].name)
        {
            holderKey = 7;
        }
        if (collision.gameObject.name == PuzzleOneManager.Ins.BlockHolder[8].name)
        {
            holderKey = 8;
        }
    }

    public void CanIMove()
    {
        // If this transform's name matches none of Space0 to Space8, every branch is skipped and
        // canImove keeps its previous value.
        Transform temp = PuzzleOneManager.Ins.CanBeMovedTo;
        // Each branch lists the holder indices from which a block may move into that empty space.
        // For example, with Space2 empty a block in holder 4 gets true and a block in holder 0
        // gets false.
        if (temp.name == "Space0")
        {
            if(holderKey == 1 || holderKey == 3)
            {
                canImove = true;
            } else
            {
                canImove = false;
            }
        }
        if(temp.name == "Space1")
        {
            if (holderKey == 0 || holderKey == 2 || holderKey == 8)
            {
                canImove = true;
            } else
            {
                canImove = false;
            }
        }
        if (temp.name == "Space2")
        {
            if (holderKey == 1 || holderKey == 4)
            {
                canImove = true;
            } else
            {
                canImove = false;
            }
        }
        if (temp.name == "Space3")
        {
            if (holderKey == 0 || holderKey == 8 || holderKey == 5)
            {
                canImove = true;
            } else
            {
                canImove = false;
            }
        }
        if (temp.name == "Space4")
        {
            if (holderKey == 8 || holderKey == 2 || holderKey == 7)
            {
                canImove = true;
            } else
            {
                canImove = false;
            }
        }
        if (temp.name == "Space5")
        {
            if (holderKey == 3 || holderKey == 6)
            {
                canImove = true;
            } else
            {
                canImove = false;
            }
        }
        if (temp.name == "Space6")
        {
            if (holderKey == 5 || holderKey == 7 || holderKey == 8)
            {
                canImove= true;
            } else
            {
                canImove= false;
            }
        }
        if (temp.name == "Space7")
        {
            if (holderKey == 6 || holderKey == 4)
            {
                canImove = true;
            } else
            {
                canImove = false;
            }
        }
        if (temp.name == "Space8")
        {
            // Space8 is the only space reachable from four holders.
            if (holderKey == 6 || holderKey == 3 || holderKey == 4 || holderKey == 1)
            {
                canImove = true;
            } else
            {
                canImove = false;
            }
        }
    }

    public void SolvedKey()
    {
        // The clone name picks the flag. Block1(Clone) drives Holder0, up to Block8(Clone) driving
        // Holder7. Holder 8 has no flag, and any other name changes nothing.
        if (holderKey == 0 && gameObject.name == "Block1(Clone)")
        {
            PuzzleOneManager.Ins.Holder0 = true;
        } else if (holderKey != 0 && gameObject.name == "Block1(Clone)")
        {
            PuzzleOneManager.Ins.Holder0 = false;
        }
        if (holderKey == 1 && gameObject.name == "Block2(Clone)")
        {
            PuzzleOneManager.Ins.Holder1 = true;
        }
        else if (holderKey != 1 && gameObject.name == "Block2(Clone)")
        {
            PuzzleOneManager.Ins.Holder1 = false;
        }
        if (holderKey == 2 && gameObject.name == "Block3(Clone)")
        {
            PuzzleOneManager.Ins.Holder2 = true;
        }
        else if (holderKey != 2 && gameObject.name == "Block3(Clone)")
        {
            PuzzleOneManager.Ins.Holder2 = false;
        }
        if (holderKey == 3 && gameObject.name == "Block4(Clone)")
        {
            PuzzleOneManager.Ins.Holder3 = true;
        }
        else if (holderKey != 3 && gameObject.name == "Block4(Clone)")
        {
            PuzzleOneManager.Ins.Holder3 = false;
        }
        if (holderKey == 4 && gameObject.name == "Block5(Clone)")
        {
            PuzzleOneManager.Ins.Holder4 = true;
        }
        else if (holderKey != 4 && gameObject.name == "Block5(Clone)")
        {
            PuzzleOneManager.Ins.Holder4 = false;
        }
        if (holderKey == 5 && gameObject.name == "Block6(Clone)")
        {
            PuzzleOneManager.Ins.Holder5 = true;
        }
        else if (holderKey != 5 && gameObject.name == "Block6(Clone)")
        {
            PuzzleOneManager.Ins.Holder5 = false;
        }
        if (holderKey == 6 && gameObject.name == "Block7(Clone)")
        {
            PuzzleOneManager.Ins.Holder6 = true;
        }
        else if (holderKey != 6 && gameObject.name == "Block7(Clone)")
        {
            PuzzleOneManager.Ins.Holder6 = false;
        }
        if (holderKey == 7 && gameObject.name == "Block8(Clone)")
        {
            PuzzleOneManager.Ins.Holder7 = true;
        }
        else if (holderKey != 7 && gameObject.name == "Block8(Clone)")
        {
            PuzzleOneManager.Ins.Holder7 = false;
        }
    }

    void Update()
    {
        // Running every frame means each flag turns back to false as soon as its block leaves the
        // target holder.
        SolvedKey();
    }
}
