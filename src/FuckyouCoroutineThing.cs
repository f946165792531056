/*
 * Puts one message on a UI Text at start, then swaps in a second after four seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FuckyouCoroutineThing : MonoBehaviour {
    public Text fuckyou;

    private void Start () {
        StartCoroutine ("Fuck");
    }

    private IEnumerator Fuck () {
        fuckyou.text = "fuck this shit";
        yield return new WaitForSeconds (4f);
        fuckyou.text = "naw we good";
    }
}
