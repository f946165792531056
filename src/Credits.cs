/*
 * Erases the save file and then runs the end credits. The developer name fades in and the roll
 * scrolls upward for 50 seconds. The title then fades out and the title scene loads, about 63
 * seconds in all. Escape skips straight to the title.
 */
using System.Collections;
using CI.QuickSave;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Credits : MonoBehaviour
{

    public Transform credits;
    public float scrollTime;
    bool canScroll;
    public Image title;
    public Text devName;

    void Start()
    {
        //First, clear all saved data, you are playing for your first time since beating the game
        QuickSaveRaw.Delete("Elog.sd");

        StartCoroutine("CreditCount");
    }

    IEnumerator CreditCount()
    {
        yield return new WaitForSeconds(1.0f);
        devName.DOFade(1.0f, 2.0f);

        yield return new WaitForSeconds(4.0f);
        canScroll = true;

        yield return new WaitForSeconds(50);
        canScroll = false;

        yield return new WaitForSeconds(4.0f);
        title.DOFade(0.0f, 2.0f);

        yield return new WaitForSeconds(4.0f);
        SceneManager.LoadScene("title");
    }


    void Update()
    {
        if (canScroll)
        {
            // scrollTime acts as a speed in units per second, not as a duration.
            credits.transform.Translate(Vector3.up * Time.deltaTime * scrollTime);
        }

        //In case you are sick of the cutscene
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("title", LoadSceneMode.Single);
        }
    }
}
