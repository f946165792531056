/*
 * Runs the tutorial's puzzle room, reached by other scripts through the static Ins. PowerOn
 * switches screens and panels to their powered look, zeroes the slider states and puts the first
 * two data switches and every slider on layer 8. PuzzleMed and PuzzleHard take the clicked slider,
 * toggle its 0/1 state in medPiece or hardPiece, tween it and update the LEDs or pair screens. A
 * fixed pattern across all six medium pieces opens accessDoor1 and gives the third data switch
 * layer 8, while four correct hard pairs raise tunnelDoor. DataFlip latches three switch flags
 * and, once all are set, puts the elevator hall door on layer 8 so that InteractRunner key 4 can
 * open it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class TutorialPuzzleManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start; until that Start has run, the static field is still null for any caller.
    /// </summary>
    public static TutorialPuzzleManager Ins;
    public GameObject accessDoor1, accessDoor2, accessDoor3;
    /// <summary>
    /// Indices 0 and 1 get layer 8 in PowerOn, while index 2 gets it only in SmallOpen, after the
    /// medium puzzle is solved; DataFlip's key uses the same indices.
    /// </summary>
    public GameObject[] dataSwitches;
    public GameObject elevatorOn;
    /// <summary>
    /// One screen per hard-puzzle pair: index n shows the state of sliders 2n and 2n+1.
    /// </summary>
    public Material[] puzzleScreenMats;
    public Material elevatorTermScreen;
    /// <summary>
    /// puzzleScreenTextures: [0] is set in Start, [3] after PowerOn, [2] for a pair in its solved
    /// state and [1] for one that is not. elevatorTermTextures: [1] after PowerOn, [2] once all
    /// three data switches are flipped.
    /// </summary>
    public Texture[] puzzleScreenTextures, elevatorTermTextures;
    public GameObject circleDoor, ElevatorDoor, ElevatorHallDoor;
    public GameObject[] puzzleMed, puzzleHard, puzzleE;
    public GameObject tunnelDoor;
    public bool p2Done, boxDone;
    bool switch1, switch2, switch3;
    public Material[] LED;
    public GameObject[] eeSwitch;
    /// <summary>
    /// Index of the last clicked slider in puzzleMed or puzzleHard; hSliderValue is how PuzzleHard
    /// tells the HardPart methods which slider moved.
    /// </summary>
    private int sliderValue, hSliderValue;
    /// <summary>
    /// Whether hard pair 1 to 4 was solved as of the last click in that pair; HardCheck needs all
    /// four.
    /// </summary>
    bool mon1, mon2, mon3, mon4;
    public bool puzzleActive;
    /// <summary>
    /// Vector4 converts implicitly to Color; channels above 1 make the LED emission brighter than a
    /// plain full colour.
    /// </summary>
    Color red = new Vector4(1.1486f, 0.423f, 0.2763f, 1.0000f);
    Color green = new Vector4(0.5814033f, 1.018657f, 0.6331332f, 1);
    /// <summary>
    /// One 0/1 state per slider, in the same order as puzzleMed and puzzleHard; PowerOn zeroes both
    /// arrays.
    /// </summary>
    int[] medPiece = new int[6];
    int[] hardPiece = new int[8];
    public Material ElevPanel;

    void Start()
    {
        Ins = this;
        // Puts every pair screen and the elevator terminal on texture [0], the LEDs on black
        // emission and the elevator panel on white, the look before PowerOn.
        for (int i = 0; i < puzzleScreenMats.Length; i++)
        {
                puzzleScreenMats[i].SetTexture("_EmissionMap",puzzleScreenTextures[0]);
        }
        elevatorTermScreen.SetTexture("_EmissionMap", puzzleScreenTextures[0]);
        foreach(Material m in LED)
        {
            m.SetColor("_EmissionColor", new Color(0, 0, 0, 0));
        }
        ElevPanel.SetColor("_EmissionColor", new Color(1,1,1));
    }

    /// <summary>
    /// Moves the object to layer 0 for waitTime seconds, then to layer 8, the layer PowerOn gives
    /// the switches and sliders. Callers pass 1.2 s or 1.5 s, longer than the 1 s slide, so a
    /// slider stays off layer 8 for its whole move.
    /// </summary>
    IEnumerator InteractPause(float waitTime, GameObject otherObject)
    {
        otherObject.layer = 0;
        yield return new WaitForSeconds(waitTime);
        otherObject.layer = 8;
    }
    public void PuzzleHard(GameObject slider)
    {
        // IndexOf gives -1 for an object not in puzzleHard, which matches no branch, so nothing
        // happens. Each pair of adjacent indices shares one HardPart method and one monitor.
        hSliderValue = System.Array.IndexOf(puzzleHard, slider);
        if (hSliderValue == 0 || hSliderValue == 1)
        {
            HardPartOne();
        } 

        if (hSliderValue == 2 || hSliderValue == 3)
        {
            HardPartTwo();
        }

        if (hSliderValue == 4 || hSliderValue == 5)
        {
            HardPartThree();
        }

        if (hSliderValue == 6 || hSliderValue == 7)
        {
            HardPartFour();
        }
    }

    /// <summary>
    /// The four HardPart methods follow one scheme: toggle the clicked slider's 0/1 state, pause
    /// it, play a sound and slide it for 1 s by a fixed offset whose sign depends on the new state,
    /// then recompute this pair's monitor and call HardCheck. A slider index from another pair
    /// matches neither branch, so only the monitor refresh runs.
    /// </summary>
    public void HardPartOne()
    {
        if (hSliderValue == 0)
        {
            if (hardPiece[0] == 0)
            {
                hardPiece[0] = 1;
                StartCoroutine(InteractPause(1.2f, puzzleHard[0]));
                AudioManager.Ins.PlaySound(0, 14);
                puzzleHard[0].transform.DOMove(new Vector3(0f, 1.6f, 0f), 1f).SetRelative();
            } else if (hardPiece[0] == 1)
            {
                hardPiece[0] = 0;
                StartCoroutine(InteractPause(1.2f, puzzleHard[0]));
                AudioManager.Ins.PlaySound(0, 13);
                puzzleHard[0].transform.DOMove(new Vector3(0f, -1.6f, 0f), 1f).SetRelative();
            }  
        } else if(hSliderValue == 1)
        {
            if (hardPiece[1] == 0)
            {
                hardPiece[1] = 1;
                StartCoroutine(InteractPause(1.2f, puzzleHard[1]));
                AudioManager.Ins.PlaySound(0, 14);
                puzzleHard[1].transform.DOMove(new Vector3(0f, 1.6f, 0f), 1f).SetRelative();
            } else if (hardPiece[1] == 1)
            {
                hardPiece[1] = 0;
                StartCoroutine(InteractPause(1.2f, puzzleHard[1]));
                AudioManager.Ins.PlaySound(0, 13);
                puzzleHard[1].transform.DOMove(new Vector3(0f, -1.6f, 0f), 1f).SetRelative();
            }  
        }

        // Pair 1 is solved with both sliders at 1; from PowerOn's all-zero start that takes one
        // click on each.
        if (hardPiece[0] == 1 && hardPiece[1] == 1)
        {
            puzzleScreenMats[0].SetTexture("_EmissionMap", puzzleScreenTextures[2]);
            mon1 = true;
        } else
        {
            puzzleScreenMats[0].SetTexture("_EmissionMap", puzzleScreenTextures[1]);
            mon1 = false;
        }
        HardCheck();
    }

    public void HardPartTwo()
    {
        if (hSliderValue == 2)
        {
            if (hardPiece[2] == 0)
            {
                hardPiece[2] = 1;
                StartCoroutine(InteractPause(1.2f, puzzleHard[2]));
                AudioManager.Ins.PlaySound(0, 14);
                // Slider 2 moves toward -x when set to 1, while slider 3 moves toward +x;
                // directions differ per slider, so correctness comes from the 0/1 state, not the
                // position.
                puzzleHard[2].transform.DOMove(new Vector3(-0.829f, 0, 0), 1f).SetRelative();
            } else if (hardPiece[2] == 1)
            {
                hardPiece[2] = 0;
                StartCoroutine(InteractPause(1.2f, puzzleHard[2]));
                AudioManager.Ins.PlaySound(0, 13);
                puzzleHard[2].transform.DOMove(new Vector3(0.829f, 0, 0), 1f).SetRelative();
            }  
        } else if(hSliderValue == 3)
        {
            if (hardPiece[3] == 0)
            {
                hardPiece[3] = 1;
                StartCoroutine(InteractPause(1.2f, puzzleHard[3]));
                AudioManager.Ins.PlaySound(0, 13);
                puzzleHard[3].transform.DOMove(new Vector3(0.829f, 0, 0), 1f).SetRelative();
            } else if (hardPiece[3] == 1)
            {
                hardPiece[3] = 0;
                StartCoroutine(InteractPause(1.2f, puzzleHard[3]));
                AudioManager.Ins.PlaySound(0, 14);
                puzzleHard[3].transform.DOMove(new Vector3(-0.829f, 0, 0), 1f).SetRelative();
            }  
        }

        // Pair 2 is solved with both sliders at 0, which already holds after PowerOn, yet mon2
        // turns true only when a click in this pair runs this check, e.g. slider 2 clicked twice.
        if (hardPiece[2] == 0 && hardPiece[3] == 0)
        {
            puzzleScreenMats[1].SetTexture("_EmissionMap", puzzleScreenTextures[2]);
            mon2 = true;
        } else
        {
            puzzleScreenMats[1].SetTexture("_EmissionMap", puzzleScreenTextures[1]);
            mon2 = false;
        }
        HardCheck();
    }

    public void HardPartThree()
    {
        if (hSliderValue == 4)
        {
            if (hardPiece[4] == 0)
            {
                hardPiece[4] = 1;
                StartCoroutine(InteractPause(1.2f, puzzleHard[4]));
                AudioManager.Ins.PlaySound(0, 14);
                puzzleHard[4].transform.DOMove(new Vector3(0f, -1.6f, 0f), 1f).SetRelative();
            } else if (hardPiece[4] == 1)
            {
                hardPiece[4] = 0;
                StartCoroutine(InteractPause(1.2f, puzzleHard[4]));
                AudioManager.Ins.PlaySound(0, 13);
                puzzleHard[4].transform.DOMove(new Vector3(0f, 1.6f, 0f), 1f).SetRelative();
            }  
        } else if(hSliderValue == 5)
        {
            if (hardPiece[5] == 0)
            {
                hardPiece[5] = 1;
                StartCoroutine(InteractPause(1.2f, puzzleHard[5]));
                AudioManager.Ins.PlaySound(0, 14);
                puzzleHard[5].transform.DOMove(new Vector3(0f, 1.6f, 0f), 1f).SetRelative();
            } else if (hardPiece[5] == 1)
            {
                hardPiece[5] = 0;
                StartCoroutine(InteractPause(1.2f, puzzleHard[5]));
                AudioManager.Ins.PlaySound(0, 13);
                puzzleHard[5].transform.DOMove(new Vector3(0f, -1.6f, 0f), 1f).SetRelative();
            }  
        }

        // Pair 3 needs slider 4 at 0 and slider 5 at 1.
        if (hardPiece[4] == 0 && hardPiece[5] == 1)
        {
            puzzleScreenMats[2].SetTexture("_EmissionMap", puzzleScreenTextures[2]);
            mon3 = true;
        } else
        {
            puzzleScreenMats[2].SetTexture("_EmissionMap", puzzleScreenTextures[1]);
            mon3 = false;
        }
        HardCheck();
    }

    public void HardPartFour()
    {
        if (hSliderValue == 6)
        {
            if (hardPiece[6] == 0)
            {
                hardPiece[6] = 1;
                StartCoroutine(InteractPause(1.2f, puzzleHard[6]));
                AudioManager.Ins.PlaySound(0, 13);
                puzzleHard[6].transform.DOMove(new Vector3(0f, 0.3f, 0), 1f).SetRelative();
            } else if (hardPiece[6] == 1)
            {
                hardPiece[6] = 0;
                StartCoroutine(InteractPause(1.2f, puzzleHard[6]));
                AudioManager.Ins.PlaySound(0, 14);
                puzzleHard[6].transform.DOMove(new Vector3(0f, -0.3f, 0), 1f).SetRelative();
            }  
        } else if(hSliderValue == 7)
        {
            if (hardPiece[7] == 0)
            {
                hardPiece[7] = 1;
                StartCoroutine(InteractPause(1.2f, puzzleHard[7]));
                AudioManager.Ins.PlaySound(0, 14);
                puzzleHard[7].transform.DOMove(new Vector3(0f, 0.3f, 0), 1f).SetRelative();
                hardPiece[7] = 1;
            } else if (hardPiece[7] == 1)
            {
                hardPiece[7] = 0;
                StartCoroutine(InteractPause(1.2f, puzzleHard[7]));
                AudioManager.Ins.PlaySound(0, 13);
                puzzleHard[7].transform.DOMove(new Vector3(0f, -0.3f, 0), 1f).SetRelative();
                hardPiece[7] = 0;
            }  
        }

        // Pair 4 needs slider 6 at 1 and slider 7 at 0. A full solve from zero: click sliders 0,
        // 1, 5 and 6 once each and slider 2 twice.
        if (hardPiece[6] == 1 && hardPiece[7] == 0)
        {
            puzzleScreenMats[3].SetTexture("_EmissionMap", puzzleScreenTextures[2]);
            mon4 = true;
        } else
        {
            puzzleScreenMats[3].SetTexture("_EmissionMap", puzzleScreenTextures[1]);
            mon4 = false;
        }
        HardCheck();
    }

    void HardCheck()
    {
        // Called after every hard-slider click, so the solution fires on the click that makes the
        // fourth monitor correct.
        if (mon1 && mon2 && mon3 && mon4)
        {
            AudioManager.Ins.PlaySound(0, 19);
            tunnelDoor.transform.DOMove(new Vector3(0f, 1.26658f, 0f), 4f).SetRelative();
            // Started by name on TutorialManager's instance, so the coroutine runs on that
            // component, not this one.
            TutorialManager.Ins.StartCoroutine("Crouch");
            // A pending InteractPause may still return the last-clicked slider to layer 8 after
            // this, but its collider stays disabled.
            foreach (GameObject g in puzzleHard)
            {
                g.layer = 0;
                g.GetComponent<Collider>().enabled = false;
            }
        }
    }

    public void PuzzleMed(GameObject slider)
    {

        // The slider must be in puzzleMed; otherwise IndexOf gives -1 and medPiece[-1] throws.
        sliderValue = System.Array.IndexOf(puzzleMed, slider);
        StartCoroutine(InteractPause(1.5f, slider));
        // Going to 1 slides the piece down 1.49; going back to 0 slides it up again.
        if (medPiece[sliderValue] == 0)
        {
            AudioManager.Ins.PlaySound(0, 13);
            puzzleMed[sliderValue].transform.DOMove(new Vector3(0f, -1.49f, 0), 1f).SetRelative();
            medPiece[sliderValue] = 1;
        }
        else if (medPiece[sliderValue] == 1)
        {
            AudioManager.Ins.PlaySound(0, 14);
            puzzleMed[sliderValue].transform.DOMove(new Vector3(0f, 1.49f, 0), 1f).SetRelative();
            medPiece[sliderValue] = 0;
        }

        // Each LED turns green when its piece matches the target pattern 0,0,1,1,0,1 that medCheck
        // tests, and red otherwise; only the clicked slider's LED changes. Example: slider 2
        // clicked from 0 becomes 1, so LED[2] turns green.
        if (sliderValue == 0 && medPiece[0] == 1)
        {
            LED[0].SetColor("_EmissionColor", red);
            medCheck(false);
        } else if (sliderValue == 0 && medPiece[0] == 0)
        {
            LED[0].SetColor("_EmissionColor", green);
            medCheck(true);
        }

        if (sliderValue == 1 && medPiece[1] == 1)
        {
            LED[1].SetColor("_EmissionColor", red);
            medCheck(false);
        } else if (sliderValue == 1 && medPiece[1] == 0)
        {
            LED[1].SetColor("_EmissionColor", green);
            medCheck(true);
        }

        if (sliderValue == 2 && medPiece[2] == 0)
        {
            LED[2].SetColor("_EmissionColor", red);
            medCheck(false);
        } else if (sliderValue == 2 && medPiece[2] == 1)
        {
            LED[2].SetColor("_EmissionColor", green);
            medCheck(true);
        }

        if (sliderValue == 3 && medPiece[3] == 0)
        {
            LED[3].SetColor("_EmissionColor", red);
            medCheck(false);
        } else if (sliderValue == 3 && medPiece[3] == 1)
        {
            LED[3].SetColor("_EmissionColor", green);
            medCheck(true);
        }

        if (sliderValue == 4 && medPiece[4] == 1)
        {
            LED[4].SetColor("_EmissionColor", red);
            medCheck(false);
        } else if (sliderValue == 4 && medPiece[4] == 0)
        {
            LED[4].SetColor("_EmissionColor", green);
            medCheck(true);
        }

        if (sliderValue == 5 && medPiece[5] == 0)
        {
            LED[5].SetColor("_EmissionColor", red);
            medCheck(false);
        } else if (sliderValue == 5 && medPiece[5] == 1)
        {
            LED[5].SetColor("_EmissionColor", green);
            medCheck(true);
        }
    }

    void medCheck(bool correct)
    {
        // The whole pattern is tested on every click, so the puzzle solves on whichever click
        // completes it; the bool argument plays no part.
        if (medPiece[0] == 0 && medPiece[1] == 0 && medPiece[2] == 1 && medPiece[3] == 1 && medPiece[4] == 0 && medPiece[5] == 1)
        {
            foreach(Material m in LED)
            {
                m.SetColor("_EmissionColor", green);
            }
            AudioManager.Ins.PlaySound(0, 19);
            // Started by name, so SmallOpen has to stay a coroutine on this component under that
            // name.
            StartCoroutine("SmallOpen");
            foreach (GameObject g in puzzleMed)
            {
                g.GetComponent<Collider>().enabled = false;
            }
        }
    }

    IEnumerator SmallOpen()
    {
        // Waits 1.1 s, a little over the 1 s slide of the final piece, before opening the door.
        yield return new WaitForSeconds(1.1f);
        dataSwitches[2].layer = 8;
        AudioManager.Ins.PlaySound(0, 11);
        accessDoor1.GetComponent<Animator>().Play("Play");
        accessDoor1.GetComponent<Collider>().enabled = false;
    }

    public void InteractRunner(int key)
    {
        // Keys 2 to 7 each trigger one door action; any other key does nothing.
        switch (key)
        {
            case 2:
                AudioManager.Ins.PlaySound(0, 9);
                accessDoor2.GetComponent<Animator>().Play("Play");
                // PowerOn enables this child collider again.
                accessDoor2.GetComponentInChildren<Collider>().enabled = false;
                break;
            case 3:
                AudioManager.Ins.PlaySound(0, 10);
                accessDoor3.transform.DOMove(new Vector3(0, -0.65f, 0), 1.3f).SetRelative();
                break;
            case 4:
                AudioManager.Ins.PlaySound(0, 17);
                ElevatorHallDoor.transform.DOMove(new Vector3(0, 2.36f, 0), 2.586f).SetRelative();
                // DataFlip puts this door on layer 8 once all switches are flipped; opening it
                // moves it back to layer 0.
                ElevatorHallDoor.layer = 0;
                break;
            case 5:
                AudioManager.Ins.PlaySound(10, 18);
                // Keys 5 and 6 play the Open and Close states of the same Animator.
                ElevatorDoor.GetComponent<Animator>().Play("Open");
                break;
            case 6:
                AudioManager.Ins.PlaySound(10, 18);
                ElevatorDoor.GetComponent<Animator>().Play("Close");
                break;
            case 7:
                AudioManager.Ins.PlaySound(0, 19);
                // Relative, so every call turns the door a further 90 degrees about Y.
                circleDoor.transform.DORotate(new Vector3(0f,90f,0f),1f).SetRelative();
                break;
        }
    }

    public void DataFlip(int key)
    {
        switch (key)
        {
            case 0:
                AudioManager.Ins.PlaySound(1, 15);
                dataSwitches[0].GetComponent<Animator>().Play("Play");
                switch1 = true;
                break;
            case 1:
                AudioManager.Ins.PlaySound(1, 15);
                dataSwitches[1].GetComponent<Animator>().Play("Play");
                switch2 = true;
                break;
            case 2:
                AudioManager.Ins.PlaySound(1, 15);
                dataSwitches[2].GetComponent<Animator>().Play("Play");
                switch3 = true;
                break;
        }
        // The switch flags are only ever set to true, so once all three are set, every later
        // DataFlip call repeats this block and starts ElevatorInteract again.
        if (switch1 && switch2 && switch3)
        {
            AudioManager.Ins.PlaySound(0, 16);
            TutorialManager.Ins.StartCoroutine("ElevatorInteract");
            elevatorTermScreen.SetTexture("_EmissionMap", elevatorTermTextures[2]);
            ElevatorHallDoor.layer = 8;
        }
    }

    public void PowerOn()
    {
        // Starts the puzzle phase; TermOn is called on TutorialManager's instance before the
        // screens switch to their powered textures.
        puzzleActive = true;
        elevatorOn.GetComponent<Collider>().enabled = false;
        ElevPanel.SetColor("_EmissionColor", new Color(0,0,0));
        TutorialManager.Ins.TermOn();
        for (int i = 0; i < puzzleScreenMats.Length; i++)
        {
                puzzleScreenMats[i].SetTexture("_EmissionMap",puzzleScreenTextures[3]);
        }
        elevatorTermScreen.SetTexture("_EmissionMap", elevatorTermTextures[1]);
        // Only the state arrays are zeroed: slider positions and mon1 to mon4 are left as they
        // are, so the arrays match the sliders only when those sit at their starting places.
        for (int i = 0; i < medPiece.Length; i++)
        {
            medPiece[i] = 0;
        }
        for (int i2 = 0; i2 < hardPiece.Length; i2++)
        {
            hardPiece[i2] = 0;
        }
        dataSwitches[0].layer = 8;
        dataSwitches[1].layer = 8;
        foreach (GameObject g in puzzleMed)
        {
            g.layer = 8;
        }
        foreach (GameObject g in puzzleHard)
        {
            g.layer = 8;
        }
        accessDoor2.GetComponentInChildren<Collider>().enabled = true;
    }

}
