/*
 * Wraps DOTween so other scripts can start position and rotation tweens through the static Ins set
 * in Start. Position methods tween a transform's world or local position toward dest over time
 * seconds, either as an absolute target or as an offset. Rotation methods look toward a point,
 * copy another transform's rotation or turn by local angles. easeKey 0 picks Linear and 1
 * OutBounce; any other key keeps the ease the previous call stored in the shared easeType field.
 */
using UnityEngine;
using DG.Tweening;
public class Tweener : MonoBehaviour
{
    public static Tweener Ins;
    Transform targetObject;
    float targetTime;
    Ease easeType;
    bool startLerp, lerpFinished;
    float lrpStart, lrpGoal, lrpTime;
    public float lrpOutput;


    void Start()
    {
        Ins = this;
    }

    public void OneWay(Transform incObj, Vector3 dest,float time, int easeKey, bool relative )
    {
        switch (easeKey)
        {
            case 0:
                easeType = Ease.Linear;
                break;
            case 1: 
                easeType = Ease.OutBounce;
                break;
        }
        // With relative true, dest is an offset added to the current world position; otherwise it
        // is the absolute end position.
        DOTween.To(() => incObj.transform.position, x => incObj.transform.position = x, dest, time).SetEase(easeType).SetRelative(relative);
    }
    public void OneWayLocal(Transform incObj, Vector3 dest,float time, int easeKey, bool relative )
    {
        switch (easeKey)
        {
            case 0:
                easeType = Ease.Linear;
                break;
            case 1: 
                easeType = Ease.OutBounce;
                break;
        }
        DOTween.To(() => incObj.transform.localPosition, x => incObj.transform.localPosition = x, dest, time).SetEase(easeType).SetRelative(relative);
    }

    public void RotationOneWay(Transform incObj, Transform dest, float time)
    {
        // AxisConstraint.Y limits the turn to the Y axis, so the object only yaws toward dest.
        incObj.DOLookAt(dest.position, time, AxisConstraint.Y);
    }

    public void RotationMatch(Transform incObj, Transform dest, float time)
    {
        // Copies dest's world rotation, not its local one.
        incObj.DORotate(dest.eulerAngles, time);
    }
    
    public void RotationRel(Transform incObj, Vector3 dest, float time, bool relative, int easeKey = 0)
    {
        switch (easeKey)
        {
            case 0:
                easeType = Ease.Linear;
                break;
            case 1: 
                easeType = Ease.OutBounce;
                break;
        }
        incObj.DOLocalRotate(dest, time).SetEase(easeType).SetRelative(relative);
    }
    
    

    public void OneWayXZ(Transform incObj, Vector3 dest,float time, int easeKey, bool relative )
    {
        switch (easeKey)
        {
            case 0:
                easeType = Ease.Linear;
                break;
            case 1: 
                easeType = Ease.OutBounce;
                break;
        }
        // Only x and z change: relative uses a zero y offset, and absolute keeps the current y.
        // Example: from (1,5,1) with dest (3,9,4), absolute ends at (3,5,4) and relative at
        // (4,5,5).
        DOTween.To(() => incObj.transform.position, x => incObj.transform.position = x, new Vector3(dest.x, relative ? 0f : incObj.transform.position.y, dest.z), time).SetEase(easeType).SetRelative(relative);
    }
}
