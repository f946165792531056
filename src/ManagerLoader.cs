/*
 * Instantiates the steam and data manager prefabs when the references are assets rather than scene
 * objects, since an asset's scene is not valid.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ManagerLoader : MonoBehaviour
{
    [SerializeField]
    public GameObject steamManager;
    public GameObject dataManager;
    


    void Start()
    {
        if (!steamManager.scene.IsValid())
        {
            Instantiate(steamManager);
        }

        if (!dataManager.scene.IsValid())
        {
            Instantiate(dataManager);
        }
        else
            {
            // Reached only for a scene object, and it only prints.
            if (dataManager.scene.IsValid())
            {
                print("I'm here");
            }
        }
        
    }

    void Update()
    {
        
    }
}
