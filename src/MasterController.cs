/*
 * Holds puzzle state for the scene. Start lights the puzzle door LED red. DoorCheck turns it green
 * and moves the final card to layer 8 once DataManager reports all four puzzle rooms complete.
 * ActionTime runs a named method later, such as ControlRelease.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;


public class MasterController : MonoBehaviour
{
    public static MasterController Ins;

    public Transform Player;

    public GameObject Puzzle1SpinUp;
    public GameObject Puzzle2SpinUp;
    public GameObject Puzzle3SpinUp;
    public GameObject Puzzle4SpinUp;

    public Material doorPuzzlelockLED;

    public GameObject finalCard;

    /// <summary>
    /// Components above 1 give an HDR emission colour that is brighter than plain red or green.
    /// </summary>
    Color red = new Color(2.4335f, 0.0509f, 0.0000f);
    Color green = new Color(0.0000f, 2.4335f, 0.2064f);

    void Start ()
    {       
        doorPuzzlelockLED.EnableKeyword("_EMISSION");
        doorPuzzlelockLED.SetColor("_EmissionColor", red);
    }

    void Awake()
    {
        Ins = this;

    }

    public void ActionTime(string InvokeKey, float tSec)
    {
        // Invoke finds the method by name, so InvokeKey must match a method on this class, for
        // example "ControlRelease".
        Invoke(InvokeKey, tSec);
    }

    public void DoorCheck()
    {
        if (DataManager.Ins.PuzzleRoom1Complete && DataManager.Ins.PuzzleRoom2Complete && DataManager.Ins.PuzzleRoom3Complete && DataManager.Ins.PuzzleRoom4Complete)
        {
            doorPuzzlelockLED.EnableKeyword("_EMISSION");
            doorPuzzlelockLED.SetColor("_EmissionColor", green);
            finalCard.layer = 8;
            DataManager.Ins.allComplete = true;
        }
    }

    void ControlRelease()
    {
        Player.GetComponent<FirstPersonController>().enabled = true;
    }

}
