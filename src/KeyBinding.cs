/*
 * Keeps one shared set of control key bindings, reachable through the static KB field. Awake keeps
 * the first instance alive across scene loads and destroys later copies. It then reads each
 * binding from PlayerPrefs as a KeyCode name, using a default key when none is stored. The
 * key-binding menu writes to the same properties and the same PlayerPrefs keys.
 */
using UnityEngine;

public class KeyBinding : MonoBehaviour
{

  
    private void Awake()
    {
        
        // The first instance becomes KB, and a copy that arrives with a later scene load is
        // destroyed, so every reader shares one object.
        if (KB == null)
        {
            DontDestroyOnLoad(gameObject);
            KB = this;
        }
        else if (KB != this)
        {
            Destroy(gameObject);
        }
       // Each stored string must be a KeyCode name, because Enum.Parse throws on any other text.
       Run = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("runKey", KeyCode.LeftShift.ToString()));
       Crouch = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("crouchKey", KeyCode.LeftControl.ToString()));
       Flashlight = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("flashlightKey", KeyCode.F.ToString()));
       Pause = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("pauseKey", KeyCode.Escape.ToString()));
        Right = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("rightKey", KeyCode.D.ToString()));
        Left = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("leftKey", KeyCode.A.ToString()));
        Back = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("backKey", KeyCode.S.ToString()));
        Fwrd = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("fwrdKey", KeyCode.W.ToString()));
        JoyRun = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("joyRunKey", KeyCode.Joystick1Button5.ToString()));
        

    }

    public static KeyBinding KB;
    /// <summary>
    /// Of the Joy and Use properties, only JoyRun is loaded in Awake; the others hold KeyCode.None
    /// until they are assigned.
    /// </summary>
    public KeyCode JoyRun { get; set; }
    public KeyCode JoyCrouch { get; set; }
    public KeyCode JoyUse { get; set; }
    public KeyCode JoyFlashlight { get; set; }
    public KeyCode JoyPause { get; set; }
    
    public KeyCode Run { get; set; }
    public KeyCode Crouch { get; set; }
    public KeyCode Use { get; set; }
    public KeyCode Flashlight { get; set; }

    public KeyCode Pause { get; set; }
    public KeyCode Right { get; set; }
    public KeyCode Left { get; set; }
    public KeyCode Back { get; set; }
    public KeyCode Fwrd { get; set; }

    void OnGUI()
    {
    }
}
