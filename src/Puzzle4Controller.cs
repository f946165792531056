/*
 * Room 4 (Ark): five wheels, each turned one step of 360 / steps degrees about its local z by
 * WheelRotation. The wheels start at startSteps; when every wheel stands at its step in solution
 * the room master cleans the room up, and later turns do nothing (nor any once a load restored the
 * room as complete).
 */
using DG.Tweening;
using UnityEngine;

public class Puzzle4Controller : MonoBehaviour
{
    public static Puzzle4Controller Ins;
    public int steps = 6;
    public int[] startSteps = { 2, 4, 1, 5, 3 };
    public int[] solution = { 0, 0, 0, 0, 0 };
    public float turnTime = 0.3f;
    int[] position = new int[5];
    bool solved;

    void Awake()
    {
        Ins = this;
    }

    void Start()
    {
        for (int n = 0; n < 5; n++)
        {
            position[n] = startSteps[n];
            Wheel(n + 1).transform.Rotate(new Vector3(0f, 0f, 360f / steps * startSteps[n]));
        }
    }

    GameObject Wheel(int wheel)
    {
        Puzzle4RoomMaster master = GetComponent<Puzzle4RoomMaster>();
        GameObject[] wheels = { master.Wheel1, master.Wheel2, master.Wheel3, master.Wheel4, master.Wheel5 };
        return wheels[wheel - 1];
    }

    public void WheelRotation(int wheel)
    {
        if (solved || DataManager.Ins.PuzzleRoom4Complete)
        {
            return;
        }
        Wheel(wheel).transform.DOLocalRotate(new Vector3(0f, 0f, 360f / steps), turnTime, RotateMode.LocalAxisAdd).SetRelative();
        position[wheel - 1] = (position[wheel - 1] + 1) % steps;
        for (int n = 0; n < 5; n++)
        {
            if (position[n] != solution[n])
            {
                return;
            }
        }
        solved = true;
        GetComponent<Puzzle4RoomMaster>().Clean();
    }
}
