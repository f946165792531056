/*
 * Fades the camera in on start. On a new game it waits three seconds, then tweens the tutorial
 * door open and plays a sound. When a save exists, it moves the door at once instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Starter : MonoBehaviour
{
    public GameObject TutDoor;
    
    // Start is called before the first frame update
    void Start()
    {
        //if save exists
        if(CI.QuickSave.QuickSaveRoot.Exists("Elog"))
        {
            LoadStart();
        }
        //new game
        else
        {
            StartCoroutine("PlayerEntry");
        }
    }
    
    
    IEnumerator PlayerEntry() //start tutorial and tutorial scene
    {
        InGameUiHandler.Ins.CamFade(false);
        yield return new WaitForSeconds(3f);
        
        //door
         Tweener.Ins.OneWay(TutDoor.transform,
         new Vector3(0f, 2.5f, 0f), 2f, 0 , true);
        
        //sound
        AudioManager.Ins.PlaySound(10, 9, 0, false);    
    }
    
    void LoadStart()
    {
        InGameUiHandler.Ins.CamFade(false);
        // Raises the door by 2.5, where the new game's tween leaves it.
        TutDoor.transform.Translate(new Vector3(0f, 2.5f, 0f));
    }
}
