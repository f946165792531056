/*
 * Lets an animation event switch the camera helper's collider back on.
 */
using UnityEngine;

public class MonsterAnimEventListen : MonoBehaviour
{
    public Transform camHelper;

    public void ActivateCamCol()
    {
        camHelper.GetComponent<Collider>().enabled = true;
        print("col turn on");
    }
}
