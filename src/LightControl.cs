/*
 * An empty behaviour: Start and Update do nothing.
 */
using UnityEngine;

public class LightControl : MonoBehaviour
{
    void Start()
    {

    }

	void Update ()
    {
    }
}
