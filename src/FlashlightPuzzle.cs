/*
 * Runs a keypad puzzle. Start picks four random digits, and CodeStart loops a TV cycle that shows
 * each digit as a texture with matching sound and light colour until solved. Four buttons each
 * cycle one displayed digit through ButtonPress; when all four equal the keys, the door opens.
 * LoadData restores the solved state from a save. LEDchange sets the card-door LED from
 * DataManager key flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FlashlightPuzzle : MonoBehaviour {
    public static FlashlightPuzzle Ins;
    public Light tvPoint,
        tvSpot;
    /// <summary>
    /// Texture 0 shows during the long pause, 1-9 are the digits, and 10 is the blank between
    /// digits, so at least eleven textures are needed.
    /// </summary>
    public Texture[] screenTex;
    public Material Screen;
    private int key1,
        key2,
        key3,
        key4,
        screenKey1,
        screenKey2,
        screenKey3,
        screenKey4;
    public Animator Chamber;
    public Light ChamberLight;
    public Material LED;
    public GameObject button1,
        button2,
        button3,
        button4,
        door,
        cardDoor,
        monster,
        videoPlayer,
        receivingPlayer,
        flashLightObject;
    public Text screenText1,
        screenText2,
        screenText3,
        screenText4;
    /// <summary>
    /// Ends the TV loop at its next check and blocks further button input.
    /// </summary>
    private bool solved;
    private Color red = new Color (2.144f, 0.6399f, 0.4549f);
    private Color green = new Color (0.38f, 2.21f, 0.645f);
    private void Awake () {
        Ins = this;
    }
    private void Start () {
        // Started by name so LoadData can stop it by the same string. It runs up to its first
        // 14.367-second wait before the keys below are set, but it uses no key before that wait.
        StartCoroutine ("CodeStart");
        // The integer Random.Range excludes its upper bound, so each key is 1-9, the same range
        // the buttons reach.
        key1 = Random.Range (1, 10);
        key2 = Random.Range (1, 10);
        key3 = Random.Range (1, 10);
        key4 = Random.Range (1, 10);
        print ("code: " + key1 + key2 + key3 + key4);
        // Displayed digits start at 1; the screen texts are not set here.
        screenKey1 = 1;
        screenKey2 = 1;
        screenKey3 = 1;
        screenKey4 = 1;
        tvPoint.color = new Color (0.6f, 0.8f, 1);
        tvSpot.color = new Color (0.6f, 0.8f, 1);
        LED.EnableKeyword ("_EMISSION");
        LED.SetColor ("_EmissionColor", red);
    }

    private IEnumerator CodeStart () {
        // solved is only tested once per full cycle of about 18.4 seconds, so the current cycle
        // finishes before the end visuals below.
        while (!solved) {
            AudioManager.Ins.PlaySound (5, 0, 4);
            Screen.SetTexture ("_EmissionMap", screenTex[0]);
            tvPoint.color = new Color (0.6f, 0.8f, 1);
            tvSpot.color = new Color (0.6f, 0.8f, 1);
            yield return new WaitForSeconds (14.367f);
            tvPoint.color = new Color (1, 0.99f, 0.94f);
            tvSpot.color = new Color (1, 0.99f, 0.94f);
            // Each key serves as both sound index and texture index, e.g. key 7 plays sound 7 and
            // shows screenTex[7].
            AudioManager.Ins.PlaySound (5, key1, 4);
            Screen.SetTexture ("_EmissionMap", screenTex[key1]);
            yield return new WaitForSeconds (0.9f);
            Screen.SetTexture ("_EmissionMap", screenTex[10]);
            yield return new WaitForSeconds (0.1f);
            tvPoint.color = new Color (0.85f, 0.85f, 0.85f);
            tvSpot.color = new Color (0.85f, 0.85f, 0.85f);
            AudioManager.Ins.PlaySound (5, key2, 4);
            Screen.SetTexture ("_EmissionMap", screenTex[key2]);
            yield return new WaitForSeconds (0.9f);
            Screen.SetTexture ("_EmissionMap", screenTex[10]);
            yield return new WaitForSeconds (0.1f);
            tvPoint.color = new Color (1, 0.99f, 0.94f);
            tvSpot.color = new Color (1, 0.99f, 0.94f);
            AudioManager.Ins.PlaySound (5, key3, 4);
            Screen.SetTexture ("_EmissionMap", screenTex[key3]);
            yield return new WaitForSeconds (0.9f);
            Screen.SetTexture ("_EmissionMap", screenTex[10]);
            yield return new WaitForSeconds (0.1f);
            AudioManager.Ins.PlaySound (5, key4, 4);
            tvPoint.color = new Color (0.85f, 0.85f, 0.85f);
            tvSpot.color = new Color (0.85f, 0.85f, 0.85f);
            Screen.SetTexture ("_EmissionMap", screenTex[key4]);
            yield return new WaitForSeconds (1f);
        }
        videoPlayer.SetActive (true);
        receivingPlayer.SetActive (false);
        Screen.SetTexture ("_EmissionMap", screenTex[10]);
        tvPoint.color = new Color (0.85f, 0.85f, 0.85f);
        tvSpot.color = new Color (0.85f, 0.85f, 0.85f);
        LEDchange ();
    }

    public void LoadData () {
        // Once the loop is stopped by name, its tail never runs, so the same end visuals are
        // applied here directly.
        StopCoroutine ("CodeStart");
        Destroy (flashLightObject);
        solved = true;
        button1.layer = 0;
        button2.layer = 0;
        button3.layer = 0;
        button4.layer = 0;
        SolvedMusic ();
        videoPlayer.SetActive (true);
        receivingPlayer.SetActive (false);
        Screen.SetTexture ("_EmissionMap", screenTex[10]);
        tvPoint.color = new Color (0.85f, 0.85f, 0.85f);
        tvSpot.color = new Color (0.85f, 0.85f, 0.85f);
        LEDchange ();
        door.GetComponent<Animator> ().Play ("Open");
    }
    public void SolvedMusic () {
        AudioManager.Ins.PlaySound (5, 0, 6, true);
        AudioManager.Ins.PlayPA (0, true);
    }

    /// <summary>
    /// Acts only when keyBase is set. keyPartCount is a bool, so the else-if is simply its true
    /// case, which blacks out the emission. When it is false, the card door goes to layer 8 and the
    /// LED turns green.
    /// </summary>
    public void LEDchange () {
        if (DataManager.Ins.keyBase) {
            if (!DataManager.Ins.keyPartCount) {
                cardDoor.layer = 8;
                LED.EnableKeyword ("_EMISSION");
                LED.SetColor ("_EmissionColor", green);
            } else if (DataManager.Ins.keyPartCount) {
                LED.EnableKeyword ("_EMISSION");
                LED.SetColor ("_EmissionColor", new Color (0, 0, 0));
            }
        }
    }

    public void ButtonPress (string name) {
        if (!solved) {
            switch (name) {
                case "FLbutton1":
                    AudioManager.Ins.PlaySound (0, 7);
                    // Wraps 9 back to 1, so each digit cycles 1-9 and never shows 0.
                    if (screenKey1 < 9) {
                        screenKey1 += 1;
                        screenText1.text = screenKey1.ToString ();
                    } else if (screenKey1 == 9) {
                        screenKey1 = 1;
                        screenText1.text = screenKey1.ToString ();
                    }
                    break;
                case "FLbutton2":
                    AudioManager.Ins.PlaySound (0, 7);
                    if (screenKey2 < 9) {
                        screenKey2 += 1;
                        screenText2.text = screenKey2.ToString ();
                    } else if (screenKey2 == 9) {
                        screenKey2 = 1;
                        screenText2.text = screenKey2.ToString ();
                    }
                    break;
                case "FLbutton3":
                    AudioManager.Ins.PlaySound (0, 7);
                    if (screenKey3 < 9) {
                        screenKey3 += 1;
                        screenText3.text = screenKey3.ToString ();
                    } else if (screenKey3 == 9) {
                        screenKey3 = 1;
                        screenText3.text = screenKey3.ToString ();
                    }
                    break;
                case "FLbutton4":
                    AudioManager.Ins.PlaySound (0, 7);
                    if (screenKey4 < 9) {
                        screenKey4 += 1;
                        screenText4.text = screenKey4.ToString ();
                    } else if (screenKey4 == 9) {
                        screenKey4 = 1;
                        screenText4.text = screenKey4.ToString ();
                    }
                    break;
            }
        }
        // Runs after every call; the !solved test keeps the door from opening twice. The TV and
        // LED end state comes later from the loop's tail.
        if (screenKey1 == key1 && screenKey2 == key2 && screenKey3 == key3 && screenKey4 == key4 && !solved) {
            solved = true;
            door.GetComponent<Animator> ().Play ("Open");
            AudioManager.Ins.PlaySound (4, 16);
            button1.layer = 0;
            button2.layer = 0;
            button3.layer = 0;
            button4.layer = 0;
        }
    }

}
