/*
 * Runs a six-wheel combination lock. TurnWheel advances a wheel's value by one, wrapping 9 to 0,
 * and WheelCheck compares all six values with code. When every wheel matches, it opens the door
 * and sets DataManager.Ins.EEdev. DataLoad puts the door and wheels into that opened state without
 * the check.
 */
using DG.Tweening;
using UnityEngine;

public class EasterEggManager : MonoBehaviour
{
    public static EasterEggManager Ins;
    public GameObject[] pwheel;
    public GameObject door;
    int wheelCount;

    int[] wheelVal = new int [6];
    /// <summary>
    /// Public, so a value set in the Unity inspector replaces this default.
    /// </summary>
    public int[] code = new int[] {1, 1, 9, 2, 3, 2};

    void Start()
    {
        Ins = this;
    }
    
    public void DataLoad()
    {
        door.transform.DOLocalMove(new Vector3(0,250,0), 0.1f).SetRelative(true);
        foreach (GameObject w in pwheel)
        {
            w.layer = 0;
        }
    }

    /// <summary>
    /// Each turn rotates the wheel 36 degrees on y over 0.4 seconds. Every pwheel entry whose name
    /// equals the target's gets its value advanced.
    /// </summary>
    public void TurnWheel(Transform target){
        AudioManager.Ins.PlaySound(SoundIndex.musicbox, 21, 0);
        target.DOLocalRotate(new Vector3 (0,36,0),.4f, RotateMode.LocalAxisAdd).SetRelative(true);
        foreach (GameObject w in pwheel)
        {
            if(w.name == target.name){
                if(wheelVal[System.Array.IndexOf(pwheel, w)] < 9){
                wheelVal[System.Array.IndexOf(pwheel, w)] += 1;
                }
                else{
                    wheelVal[System.Array.IndexOf(pwheel, w)] = 0;
                }
                
            }
        }

        WheelCheck();

    }

    void WheelCheck(){

        for (int i = 0; i < 6; i++)
        {
            if(wheelVal[i] == code[i]){
                wheelCount++;
                
            }

            // The count can reach 6 only on the last pass, after all six positions matched.
            // Otherwise it is reset below, so the next check starts from zero.
            if (wheelCount == 6)
            {
                door.transform.DOLocalMove(new Vector3(0,250,0), 3f).SetRelative(true);	
                DataManager.Ins.EEdev = true;
                AudioManager.Ins.PlaySound(SoundIndex.musicbox, 17, 7);
                foreach (GameObject w in pwheel)
                {
                    w.layer = 0;
                }
            }
        }

            if(wheelCount < 6)
            wheelCount = 0;
    }
}
