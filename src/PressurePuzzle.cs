using UnityEngine;

public class PressurePuzzle : MonoBehaviour
{
    public static PressurePuzzle Ins;

    void Awake()
    {
        Ins = this;
    }

    public void ValveCheck(int valve)
    {
    }

    public void SwitchRotate(int key)
    {
    }

    public void LoadValveData(int valve)
    {
    }

    public void LoadData()
    {
    }
}
