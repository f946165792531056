/*
 * Fires the Animator "Step" trigger on a clicked object or on its parent, then keeps the object on
 * layer 0 for waittime seconds before moving it to layer 8. Both Run methods leave the key and
 * wait in fields that AnimActive reads when it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldAnimController : MonoBehaviour
{
    public static WorldAnimController Ins;
    Transform keyObject;
    public float waittime;
    void Start()
    {
        Ins = this;
    }

    IEnumerator AnimActive()
    {
        Transform key = keyObject; // a later RunAnim replaces keyObject before this one's wait ends
        key.gameObject.layer = 0;
        yield return new WaitForSeconds(waittime);
        key.gameObject.layer = 8;
    }

    public void RunAnim(Transform key, float _waittime)
    {
        waittime = _waittime;
        keyObject = key;
        // key must have a parent with an Animator; RunAnimNoParent looks on key itself.
        key.parent.GetComponent<Animator>().SetTrigger("Step");
        StartCoroutine("AnimActive");
    }

    public void RunAnimNoParent(Transform key, float _waittime)
    {
        waittime = _waittime;
        keyObject = key;
        key.GetComponent<Animator>().SetTrigger("Step");
        StartCoroutine("AnimActive");
    }
}
