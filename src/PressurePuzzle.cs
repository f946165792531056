/*
 * The pressure valves: each of the four handle boxes turns its valve once; with all four turned
 * the pressure is up and the gauge light shows it. Each of the three switches turns a step of
 * 360 / switchSteps degrees; with the pressure up, the door opens once each switch stands one step
 * from its start (a switch turned past it goes round again).
 * LoadValveData and LoadData put the scene in a saved state without sounds or new flags.
 */
using DG.Tweening;
using UnityEngine;

public class PressurePuzzle : MonoBehaviour
{
    public static PressurePuzzle Ins;
    public GameObject[] valves;
    public GameObject[] switches;
    public Light pressureLight;
    public Color pressureUpColor = Color.green;
    public GameObject door;
    public int switchSteps = 4;
    public int[] solution = { 1, 1, 1 };
    public float turnTime = 0.5f;
    int[] switchPos = new int[3];
    bool pressureUp;

    void Awake()
    {
        Ins = this;
    }

    bool Turned(int valve)
    {
        switch (valve)
        {
            case 1: return DataManager.Ins.valve1Turn;
            case 2: return DataManager.Ins.valve2Turn;
            case 3: return DataManager.Ins.valve3Turn;
            default: return DataManager.Ins.valve4Turn;
        }
    }

    public void ValveCheck(int valve)
    {
        if (Turned(valve))
        {
            return;
        }
        switch (valve)
        {
            case 1: DataManager.Ins.valve1Turn = true; break;
            case 2: DataManager.Ins.valve2Turn = true; break;
            case 3: DataManager.Ins.valve3Turn = true; break;
            case 4: DataManager.Ins.valve4Turn = true; break;
        }
        valves[valve - 1].transform.DOLocalRotate(new Vector3(0f, 0f, 180f), 1f, RotateMode.LocalAxisAdd).SetRelative();
        if (Turned(1) && Turned(2) && Turned(3) && Turned(4))
        {
            LoadValveData(5);
        }
    }

    public void SwitchRotate(int key)
    {
        if (DataManager.Ins.pressureSolved)
        {
            return;
        }
        switches[key - 1].transform.DOLocalRotate(new Vector3(0f, 0f, 360f / switchSteps), turnTime, RotateMode.LocalAxisAdd).SetRelative();
        switchPos[key - 1] = (switchPos[key - 1] + 1) % switchSteps;
        if (pressureUp && switchPos[0] == solution[0] && switchPos[1] == solution[1] && switchPos[2] == solution[2])
        {
            DataManager.Ins.pressureSolved = true;
            door.GetComponent<Animator>().Play("Open");
            AudioManager.Ins.PlaySound(10, 16, 7);
        }
    }

    public void LoadValveData(int valve)
    {
        if (valve == 5)
        {
            pressureUp = true;
            pressureLight.color = pressureUpColor;
        }
        else
        {
            valves[valve - 1].transform.Rotate(new Vector3(0f, 0f, 180f));
        }
    }

    public void LoadData()
    {
        door.GetComponent<Animator>().Play("Open");
    }
}
