/*
 * On start, calls LoadData on the SaveGame component of saveLoad.
 */
using UnityEngine;

public class LoadData : MonoBehaviour
{
    public GameObject saveLoad;

    void Start()
    {
        saveLoad.GetComponent<SaveGame>().LoadData();
    }
}
