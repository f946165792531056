/*
 * Runs the final two-row dial puzzle. MoveWheel takes the transform of a pressed button, tweens
 * the matching pair of wheel parts and restarts a 1.3-second timer, and SolveCheck runs when that
 * timer expires. SolveCheck tests that the collider bounds of every slot piece overlap the answer
 * marker for that slot, and only when all 24 overlap does OpenEndDoor run. OpenEndDoor raises the
 * end door, plays narration through EndGameSeq and records the solve in DataManager. Start also
 * opens the elevator door after a three-second delay, and the static Ins gives other scripts
 * access to CloseDoor and MoveWheel.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class EndGamePuzzle : MonoBehaviour
{
    /// <summary>
    /// Holds the last instance to run Start, so it is null until then.
    /// </summary>
    public static EndGamePuzzle Ins;
    /// <summary>
    /// Indexed in pairs by button group: ButtonsA3 uses 0 and 1, A2 uses 2 and 3, A1 uses 4 and 5,
    /// B1 uses 6 and 7, B2 uses 8 and 9, and B3 uses 10 and 11, so at least 12 entries are needed.
    /// </summary>
    public GameObject[] wheelParts;
    public GameObject endDoor;
    public GameObject elevatorDoor;
    /// <summary>
    /// Answer markers for the B row; index n is the target for BSlot(n+1)Answers, so four entries
    /// are read and each needs a Collider.
    /// </summary>
    public Transform[] BAnswers;
    /// <summary>
    /// Three pieces per slot (indices 0 to 2), and all three must overlap BAnswers[0] for the slot
    /// to count.
    /// </summary>
    public Transform[] BSlot1Answers;
    public Transform[] BSlot2Answers;
    public Transform[] BSlot3Answers;
    public Transform[] BSlot4Answers;
    /// <summary>
    /// Answer markers for the A row, matched to ASlot1Answers through ASlot4Answers by index in the
    /// same way as the B row.
    /// </summary>
    public Transform[] AAnswers;
    public Transform[] ASlot1Answers;
    public Transform[] ASlot2Answers;
    public Transform[] ASlot3Answers;
    public Transform[] ASlot4Answers;
    /// <summary>
    /// Every entry is moved to layer 0, Unity's Default layer, once the puzzle is solved.
    /// </summary>
    public GameObject[] buttons;

    private void Start()
    {
        Ins = this;
        // Started by name; the elevator door opens three seconds after this object's Start.
        StartCoroutine("DoorStart");
    }

    IEnumerator DoorStart()
    {
        yield return new WaitForSeconds(3f);
        elevatorDoor.GetComponent<Animator>().Play("Open");
        AudioManager.Ins.PlaySound(0, 6);
    }

    /// <summary>
    /// Debounced check: MoveWheel stops and restarts this coroutine on every press, so SolveCheck
    /// runs only 1.3 s after the last press. That delay is longer than the 0.7 s and 1 s rotation
    /// tweens, so the bounds are read after the parts have settled, unless another press has come
    /// in meanwhile.
    /// </summary>
    IEnumerator CheckAnswer()
    {
        yield return new WaitForSeconds(1.3f);
        SolveCheck();
    }

    /// <summary>
    /// Plays the success line on EndGameSeq's second source, shows a two-second caption through
    /// ExternalCC and slides the end door up 281.5 local units over 3 s.
    /// </summary>
    void OpenEndDoor()
    {
        AudioManager.Ins.PlaySound(0, 5);
        EndGameSeq.Ins.sources[1].clip = EndGameSeq.Ins.clips[9];
        EndGameSeq.Ins.sources[1].Play();
        EndGameSeq.Ins.ExternalCC("Testing successful.", 2f);
        // SetRelative turns the vector into an offset from the door's current position rather than
        // a target position.
        endDoor.transform.DOLocalMove(new Vector3(0f, 281.5f, 0f), 3f).SetRelative(true);
        DataManager.Ins.endPuzzleSolved = true;
    }

    /// <summary>
    /// Reverse of the OpenEndDoor move: the same 281.5-unit relative offset, downward, over 1 s.
    /// One completed open followed by one completed close puts the door back where it started.
    /// </summary>
    public void CloseDoor()
    {
        endDoor.transform.DOLocalMove(new Vector3(0f, -281.5f, 0f), 1f).SetRelative(true);
    }

    /// <summary>
    /// Dispatches on the pressed transform's own name (Center, Right or Left) and on its parent's
    /// name (ButtonsA1 to A3, ButtonsB1 to B3). A Center, Right or Left press under any other
    /// parent still plays its sound but moves nothing. Every call, whatever the names, restarts the
    /// answer check.
    /// </summary>
    public void MoveWheel(Transform target)
    {
        //Red Up Down Code
        if (target.name == "Center")
        {
            // Center turns both parts of the group's pair half a turn about local Y, so two
            // presses bring them back to their starting orientation.
            AudioManager.Ins.PlaySound(0, 3);
            if (target.parent.name == "ButtonsA3")
            {
                wheelParts[0].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
                wheelParts[1].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
            }
            if (target.parent.name == "ButtonsA2")
            {
                wheelParts[2].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
                wheelParts[3].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
            }
            if (target.parent.name == "ButtonsA1")
            {
                wheelParts[4].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
                wheelParts[5].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
            }
            if (target.parent.name == "ButtonsB1")
            {
                wheelParts[6].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
                wheelParts[7].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
            }
            if (target.parent.name == "ButtonsB2")
            {
                wheelParts[8].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
                wheelParts[9].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
            }
            if (target.parent.name == "ButtonsB3")
            {
                wheelParts[10].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
                wheelParts[11].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), .7f).SetRelative(true);
            }
        }

        //Red Contr. Code
        if (target.name == "Right")
        {
            // Right turns only the second, odd-indexed part of the pair a quarter turn about its
            // own X axis. LocalAxisAdd adds the rotation around the local axis, so four presses
            // make a full turn.
            AudioManager.Ins.PlaySound(0, 4);
            if (target.parent.name == "ButtonsA1")
            {
                wheelParts[5].transform.DOLocalRotate(new Vector3(90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
            if (target.parent.name == "ButtonsA2")
            {
                wheelParts[3].transform.DOLocalRotate(new Vector3(90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
            if (target.parent.name == "ButtonsA3")
            {
                wheelParts[1].transform.DOLocalRotate(new Vector3(90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
            if (target.parent.name == "ButtonsB1")
            {
                wheelParts[7].transform.DOLocalRotate(new Vector3(90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
            if (target.parent.name == "ButtonsB2")
            {
                wheelParts[9].transform.DOLocalRotate(new Vector3(90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
            if (target.parent.name == "ButtonsB3")
            {
                wheelParts[11].transform.DOLocalRotate(new Vector3(90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
        }
        // Mirror of Right: the same odd-indexed parts turn -90°, so one Left undoes one Right.
        if (target.name == "Left")
        {
            AudioManager.Ins.PlaySound(0, 4);
            if (target.parent.name == "ButtonsA1")
            {
                wheelParts[5].transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
            if (target.parent.name == "ButtonsA2")
            {
                wheelParts[3].transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
            if (target.parent.name == "ButtonsA3")
            {
                wheelParts[1].transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
            if (target.parent.name == "ButtonsB1")
            {
                wheelParts[7].transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
            if (target.parent.name == "ButtonsB2")
            {
                wheelParts[9].transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
            if (target.parent.name == "ButtonsB3")
            {
                wheelParts[11].transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), 1f, RotateMode.LocalAxisAdd).SetRelative(true);
            }
        }

        // StopCoroutine with a string only stops coroutines that were started with a string, which
        // is why CheckAnswer is started by name here.
        StopCoroutine("CheckAnswer");
        StartCoroutine("CheckAnswer");
    }

    /// <summary>
    /// Every test compares world-space axis-aligned bounds, so a piece counts as in place once its
    /// box touches or overlaps the marker, not only at an exact angle. The twelve A checks and
    /// twelve B checks must pass in turn, and the first miss ends the method with no effect. Each
    /// referenced Transform needs a Collider, or GetComponent returns null and reading bounds
    /// throws.
    /// </summary>
    void SolveCheck()
    {
        if (ASlot1Answers[0].GetComponent<Collider>().bounds.Intersects(AAnswers[0].GetComponent<Collider>().bounds))
        {
            if (ASlot1Answers[1].GetComponent<Collider>().bounds.Intersects(AAnswers[0].GetComponent<Collider>().bounds))
            {
                if (ASlot1Answers[2].GetComponent<Collider>().bounds.Intersects(AAnswers[0].GetComponent<Collider>().bounds))
                {
                    if (ASlot2Answers[0].GetComponent<Collider>().bounds.Intersects(AAnswers[1].GetComponent<Collider>().bounds))
                    {
                        if (ASlot2Answers[1].GetComponent<Collider>().bounds.Intersects(AAnswers[1].GetComponent<Collider>().bounds))
                        {
                            if (ASlot2Answers[2].GetComponent<Collider>().bounds.Intersects(AAnswers[1].GetComponent<Collider>().bounds))
                            {
                                if (ASlot3Answers[0].GetComponent<Collider>().bounds.Intersects(AAnswers[2].GetComponent<Collider>().bounds))
                                {
                                    if (ASlot3Answers[1].GetComponent<Collider>().bounds.Intersects(AAnswers[2].GetComponent<Collider>().bounds))
                                    {
                                        if (ASlot3Answers[2].GetComponent<Collider>().bounds.Intersects(AAnswers[2].GetComponent<Collider>().bounds))
                                        {
                                            if (ASlot4Answers[0].GetComponent<Collider>().bounds.Intersects(AAnswers[3].GetComponent<Collider>().bounds))
                                            {
                                                if (ASlot4Answers[1].GetComponent<Collider>().bounds.Intersects(AAnswers[3].GetComponent<Collider>().bounds))
                                                {
                                                    if (ASlot4Answers[2].GetComponent<Collider>().bounds.Intersects(AAnswers[3].GetComponent<Collider>().bounds))
                                                    {
                                                        // The B row is tested only after all twelve A pieces
                                                        // match.
                                                        if (BSlot1Answers[0].GetComponent<Collider>().bounds.Intersects(BAnswers[0].GetComponent<Collider>().bounds))
                                                        {
                                                            if (BSlot1Answers[1].GetComponent<Collider>().bounds.Intersects(BAnswers[0].GetComponent<Collider>().bounds))
                                                            {
                                                                if (BSlot1Answers[2].GetComponent<Collider>().bounds.Intersects(BAnswers[0].GetComponent<Collider>().bounds))
                                                                {
                                                                    if (BSlot2Answers[0].GetComponent<Collider>().bounds.Intersects(BAnswers[1].GetComponent<Collider>().bounds))
                                                                    {
                                                                        if (BSlot2Answers[1].GetComponent<Collider>().bounds.Intersects(BAnswers[1].GetComponent<Collider>().bounds))
                                                                        {
                                                                            if (BSlot2Answers[2].GetComponent<Collider>().bounds.Intersects(BAnswers[1].GetComponent<Collider>().bounds))
                                                                            {
                                                                                if (BSlot3Answers[0].GetComponent<Collider>().bounds.Intersects(BAnswers[2].GetComponent<Collider>().bounds))
                                                                                {
                                                                                    if (BSlot3Answers[1].GetComponent<Collider>().bounds.Intersects(BAnswers[2].GetComponent<Collider>().bounds))
                                                                                    {
                                                                                        if (BSlot3Answers[2].GetComponent<Collider>().bounds.Intersects(BAnswers[2].GetComponent<Collider>().bounds))
                                                                                        {
                                                                                            if (BSlot4Answers[0].GetComponent<Collider>().bounds.Intersects(BAnswers[3].GetComponent<Collider>().bounds))
                                                                                            {
                                                                                                if (BSlot4Answers[1].GetComponent<Collider>().bounds.Intersects(BAnswers[3].GetComponent<Collider>().bounds))
                                                                                                {
                                                                                                    if (BSlot4Answers[2].GetComponent<Collider>().bounds.Intersects(BAnswers[3].GetComponent<Collider>().bounds))
                                                                                                    {
                                                                                                        //SOLVED!
                                                                                                        OpenEndDoor();
                                                                                                        // The buttons move to layer 0 after the door has
                                                                                                        // started opening.
                                                                                                        foreach (GameObject pl in buttons)
                                                                                                        {
                                                                                                            pl.layer = 0;
                                                                                                        }
                                                                                                    }

                                                                                                }
                                                                                            }


                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
