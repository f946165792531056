using UnityEngine;

public class PlayerBehavior : MonoBehaviour
{
    public static PlayerBehavior Ins;
    public float timerValue;
    public GameObject monster;
    public GameObject[] monsterSpawns;
    public GameObject flashLight;
    public bool canTurnOnFlashlight;
    public bool willDie;
    public bool canSeeMonster;
    public bool inPuzzleRoom;
    public float dist;

    void Awake()
    {
        Ins = this;
    }

    public void loadData()
    {
    }

    public void ResetCounter()
    {
    }

    public void monsterDeath()
    {
    }

    public void HideDeath(int key)
    {
    }
}
