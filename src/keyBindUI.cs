/*
 * Rebinds controls from the options menu. A button first calls SendText with its label and then
 * StartAssign with a binding name. AssignKey shows "..." and waits through WaitForKey until OnGUI
 * captures a key event. It then writes the key to the KeyBinding singleton, to the label and to
 * PlayerPrefs, under the key that KeyBinding reads at startup. Start fills the labels from the
 * current bindings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class keyBindUI : MonoBehaviour
{
    [SerializeField]
    private Text[] buttonText;
    [SerializeField]
    private Text[] joyText;

    private Text curButtonText;

    

    private Event keyEvent;
    private KeyCode newKey;

    private bool waitingForKey;

    void Start ()
    {
        // Needs KeyBinding.KB to exist already; the label order is forward, back, left, right,
        // run, crouch, flashlight.
        buttonText[0].text = KeyBinding.KB.Fwrd.ToString();
        buttonText[1].text = KeyBinding.KB.Back.ToString();
        buttonText[2].text = KeyBinding.KB.Left.ToString();
        buttonText[3].text = KeyBinding.KB.Right.ToString();
        buttonText[4].text = KeyBinding.KB.Run.ToString();
        buttonText[5].text = KeyBinding.KB.Crouch.ToString();
        buttonText[6].text = KeyBinding.KB.Flashlight.ToString();

        // JoyRun is the only joystick binding with a label.
        joyText[0].text = KeyBinding.KB.JoyRun.ToString();
    }
    
	void OnGUI ()
    {

        if (waitingForKey)
        {
            keyEvent = Event.current;

            // While shift is held, the physical key is read through Input to tell left shift from
            // right shift, so any key pressed while shift is down binds shift.
            if (keyEvent.shift)
            {
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    newKey = KeyCode.LeftShift;
                    waitingForKey = false;
                }
                else if (Input.GetKey(KeyCode.RightShift))
                {
                    newKey = KeyCode.RightShift;
                    waitingForKey = false;

                }
            }
            else if (keyEvent.isKey && !keyEvent.shift)
            {
                newKey = keyEvent.keyCode;
                waitingForKey = false;
            }
        }

	}

    public void StartAssign(string keyName)
    {
        // A request made during an assignment is ignored, so only one coroutine waits at a time.
        if (!waitingForKey)
                StartCoroutine(AssignKey(keyName));
    }

    /// <summary>
    /// Must run before StartAssign, because AssignKey writes to this label.
    /// </summary>
    public void SendText(Text text)
    {
        curButtonText = text;
    }

    public IEnumerator AssignKey(string keyName)
    {
        waitingForKey = true;

        //Set the current Button text to a string "...", for when you are waiting to press a key
        curButtonText.text = "...";

        yield return WaitForKey();

        print(newKey);

        // keyName must match a case exactly, for example "flashlightKey" rather than "flashlight";
        // an unmatched name stores nothing and leaves the label at "...".
        switch (keyName)
        {
            case "forward":
                KeyBinding.KB.Fwrd = newKey;
                curButtonText.text = KeyBinding.KB.Fwrd.ToString();
                // Setting the PlayerPrefs key that KeyBinding.Awake parses keeps the binding
                // across runs; PlayerPrefs writes to disk on quit or on PlayerPrefs.Save.
                PlayerPrefs.SetString("fwrdKey", KeyBinding.KB.Fwrd.ToString());
                break;
            case "back":
                KeyBinding.KB.Back = newKey;
                curButtonText.text = KeyBinding.KB.Back.ToString();
                PlayerPrefs.SetString("backKey", KeyBinding.KB.Back.ToString());
                break;
            case "left":
                KeyBinding.KB.Left = newKey;
                curButtonText.text = KeyBinding.KB.Left.ToString();
                PlayerPrefs.SetString("leftKey", KeyBinding.KB.Left.ToString());
                break;
            case "right":
                KeyBinding.KB.Right = newKey;
                curButtonText.text = KeyBinding.KB.Right.ToString();
                PlayerPrefs.SetString("rightKey", KeyBinding.KB.Right.ToString());
                break;
            case "run":
                KeyBinding.KB.Run = newKey;
                curButtonText.text = KeyBinding.KB.Run.ToString();
                PlayerPrefs.SetString("runKey", KeyBinding.KB.Run.ToString());
                break;
            case "crouch":
                KeyBinding.KB.Crouch = newKey;
                curButtonText.text = KeyBinding.KB.Crouch.ToString();
                PlayerPrefs.SetString("crouchKey", KeyBinding.KB.Crouch.ToString());
                break;
            case "flashlightKey":
                KeyBinding.KB.Flashlight = newKey;
                curButtonText.text = KeyBinding.KB.Flashlight.ToString();
                PlayerPrefs.SetString("flashlightKey", KeyBinding.KB.Flashlight.ToString());
                break;
            case "joyRun":
                KeyBinding.KB.JoyRun = newKey;
                curButtonText.text = KeyBinding.KB.JoyRun.ToString();
                PlayerPrefs.SetString("joyRunKey", KeyBinding.KB.JoyRun.ToString());
                break;
        }

        yield return null;

    }

    private IEnumerator WaitForKey()
    {
        // OnGUI stores the key after coroutines have run in that frame, then clears waitingForKey.
        while (waitingForKey)

            yield return null;
    }
}
