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
        keyObject.gameObject.layer = 0;
        yield return new WaitForSeconds(waittime);
        keyObject.gameObject.layer = 8;
    }

    public void RunAnim(Transform key, float _waittime)
    {
        waittime = _waittime;
        keyObject = key;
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
