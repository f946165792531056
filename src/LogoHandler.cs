/*
 * Shows the logo scene for nine seconds and then loads the title scene. Holding Escape or joystick
 * button 7 loads it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoHandler : MonoBehaviour
{
    bool skip;
	void Start ()
    {
        skip = false;
        // Started by name so that StopCoroutine can cancel it by the same name.
        StartCoroutine("ContinueToTitle");
    }

    IEnumerator ContinueToTitle()
    {
        yield return new WaitForSeconds(9);
        SceneManager.LoadScene("title", LoadSceneMode.Single);
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape) && !skip || Input.GetKey(KeyCode.Joystick1Button7) && !skip) 
        {
            skip = true;
            GetComponent<AudioSource>().Stop();
            StopCoroutine("ContinueToTitle");
            SceneManager.LoadScene("title", LoadSceneMode.Single);
        }
    }
}
