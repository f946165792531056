/*
 * Holds scene objects in a static instance. Element 4 of AccessObjects is hidden at start, and
 * OpenDoors shows it and hides every flashDoors object.
 */
using UnityEngine;

public class ObjectHolder : MonoBehaviour
{
    public static ObjectHolder Ins;
    public GameObject[] AccessObjects;
    public GameObject[] flashDoors;
    public Material[] LightChanges;    
    public Light MazeReady;
    
    // Start is called before the first frame update
    void Start()
    {
        // Ins is only set in Start, so scripts that read it earlier get null.
        Ins = this;

        AccessObjects[4].SetActive(false);
    }

    public void OpenDoors()
    {
        AccessObjects[4].SetActive(true);

        //Flash Doors
        foreach (GameObject flash in flashDoors)
        {
            flash.SetActive(false);
        }
    }
}
