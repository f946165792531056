/*
 * Animates the end-room monitor graphics and fills in the run statistics. Start launches two
 * endless coroutines: one blinks uiParts[0] every half second, and the other steps uiParts[1]
 * through three heights, one per second. TimeUpdate writes the elapsed time and the DataManager
 * counters into text elements 2 to 7 and sets endTimer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EndMonitors : MonoBehaviour
{
    public static EndMonitors Ins;
    public GameObject[] uiParts;
    string hours;
    string minutes;
    float holdMinutes;

    private void Start()
    {
        Ins = this; //Singleton
        StartCoroutine("RedMove");
        StartCoroutine("RedBlink");
    }

    IEnumerator RedBlink()
    {
        while (true)
        {
            uiParts[0].SetActive(true);
            yield return new WaitForSeconds(0.5f);
            uiParts[0].SetActive(false);
            yield return new WaitForSeconds(0.5f);
        } 
    }

    IEnumerator RedMove()
    {
        while (true)
        {
            uiParts[1].transform.localPosition = new Vector3(0f, 0f, 0f);
            yield return new WaitForSeconds(1f);
            uiParts[1].transform.localPosition = new Vector3(0f, 764f, 0f);
            yield return new WaitForSeconds(1f);
            uiParts[1].transform.localPosition = new Vector3(0f, 1541f, 0f);
            yield return new WaitForSeconds(1f);
        }  
    }

    public void TimeUpdate()
    {
        // runTime is divided by 60 and rounded to a whole number. For example, 4560 gives 76,
        // which is 60 or more, so hours is 1 and minutes is 16, shown as 1:16. Below 60, the hour
        // reads 0.
        holdMinutes = Mathf.RoundToInt(DataManager.Ins.runTime / 60);
        print(holdMinutes);
        if(holdMinutes >= 60)
        {
            hours = Mathf.FloorToInt(holdMinutes / 60).ToString();
            print(hours);
            minutes = Mathf.RoundToInt(holdMinutes % 60).ToString();
            print(minutes);
        }
        else
        {
            hours = "0";
            minutes = holdMinutes.ToString();
        }

        uiParts[2].GetComponent<Text>().text = string.Format("{0}:{1}", hours, minutes);
        // Text elements 3 to 7 each show one DataManager counter, converted with ToString.
        uiParts[3].GetComponent<Text>().text = DataManager.Ins.recharges.ToString();
        uiParts[4].GetComponent<Text>().text = DataManager.Ins.bioReads.ToString();
        uiParts[5].GetComponent<Text>().text = DataManager.Ins.seen.ToString();
        uiParts[6].GetComponent<Text>().text = DataManager.Ins.proximity.ToString();
        uiParts[7].GetComponent<Text>().text = DataManager.Ins.placeboButton.ToString();
        DataManager.Ins.endTimer = true;
    }
}
