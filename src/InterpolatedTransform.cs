/*
 * Records the pose of its transform after each physics step, as InterpolatedTransformUpdater
 * calls LateFixedUpdate, keeping the poses of the last two steps. The transform itself is never
 * written, so nothing that moves the object is undone.
 */
using UnityEngine;

public class InterpolatedTransform : MonoBehaviour
{
    Vector3 previousPosition, latestPosition;
    Quaternion previousRotation, latestRotation;

    void Awake()
    {
        previousPosition = latestPosition = transform.position;
        previousRotation = latestRotation = transform.rotation;
    }

    public void LateFixedUpdate()
    {
        previousPosition = latestPosition;
        previousRotation = latestRotation;
        latestPosition = transform.position;
        latestRotation = transform.rotation;
    }
}
