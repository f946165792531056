/*
 * Sets a 60 fps target and keeps this object across scene loads; Update restores that target while
 * limitFPS is set.
 */
using UnityEngine;

public class FPSlimiter : MonoBehaviour {

    private int target = 60;

    private void Awake () {
        Application.targetFrameRate = target;
        DontDestroyOnLoad (this);
    }

    private void Update () {
        if (DataManager.Ins.limitFPS && Application.targetFrameRate != target) {
            Application.targetFrameRate = target;
        }
    }
}
