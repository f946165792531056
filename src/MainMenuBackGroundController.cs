/*
 * Spins the ship about its x axis at speed degrees per second.
 */
using UnityEngine;

public class MainMenuBackGroundController : MonoBehaviour {

    public GameObject ship;
    public int speed = 10;

    void Update()
    {
        ship.transform.Rotate(Vector3.right, speed * Time.deltaTime);
    }
}
