using UnityEngine;

public class Puzzle4Controller : MonoBehaviour
{
    public static Puzzle4Controller Ins;

    void Awake()
    {
        Ins = this;
    }

    public void WheelRotation(int wheel)
    {
    }
}
