/*
 * Sometimes plays an ambient effect when this object enters an "FXJump" trigger. Only the
 * thin-vent prop with a roll above 70 plays its child particles and sound. Any roll then locks all
 * triggers for a random 300-899 seconds through TriggerWait.
 */
using System.Collections;
using UnityEngine;

public class FXTriggers : MonoBehaviour {
    private bool canFire,
        hasRolled;
    private int willFire;
    private void Start () {
        canFire = true;
        hasRolled = false;
    }
    private IEnumerator TriggerWait () {
        yield return new WaitForSeconds (Random.Range (300, 900));
        hasRolled = false;
        canFire = true;
    }

    private void OnTriggerEnter (Collider other) {
        if (canFire && other.tag == "FXJump") {
            canFire = false;
            if (!hasRolled) {
                willFire = Random.Range (0, 100);
                hasRolled = true;
                // Rolls of 71-99 pass, 29 of the 100 possible values.
                if (other.name == "Prop_ThinVentJump" && willFire > 70) {
                    other.GetComponentInChildren<ParticleSystem> ().Play ();
                    other.GetComponentInChildren<AudioSource> ().Play ();
                    print ("moving to coroutine");
                    StartCoroutine ("TriggerWait");
                } else {
                    StartCoroutine ("TriggerWait");
                }
            }
        }
    }
}
