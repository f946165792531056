/*
 * Shows a loading screen. Awake records the target scene index in DataManager, starts the load
 * coroutine and shows one of five tips. Update spins an image until the scene finishes loading.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour
{
    [SerializeField]
    private int scene;
    [SerializeField]
    private Image Spin;
    [SerializeField]
    private Text loadMess;

    private int messageChoice;

    void Awake()
    {

        StartCoroutine(LoadNewScene());
        DataManager.Ins.scene = scene;

        // Integer Random.Range excludes its maximum, so the choice is 1 to 5 and the default case
        // is never reached.
        messageChoice = Random.Range(1, 6);
        switch (messageChoice)
        {
            case 1:
                loadMess.text = "You will lose your saved progress if you start a new game.";
                break;
            case 2:
                loadMess.text = "Listen for your proximity alarm.";
                break;
            case 3:
                loadMess.text = "Be mindful and please recycle your prisoner.";
                break;
            case 4:
                loadMess.text = "If it sees you, you won't be able to use a hiding spot.";
                break;
            case 5:
                loadMess.text = "Remember to save!";
                break;
            default:
                break;
        }
    }

    void Update ()
    {
        // Turns 60 degrees per second about the negative z axis, independent of frame rate.
        Spin.transform.Rotate(new Vector3(0,0,-1) * Time.deltaTime * 60);
	}

    IEnumerator LoadNewScene()
    {
        // The one-second pause keeps this screen visible before LoadSceneAsync starts.
        yield return new WaitForSeconds(1);

        AsyncOperation async = SceneManager.LoadSceneAsync(scene);
        while (!async.isDone)
        {
            yield return null;
        }
    }
}
