/*
 * Holds mouse sensitivity, axis flags and tooltip choices on one instance that Awake publishes and
 * keeps across scene loads.
 */
using UnityEngine;

public class StaticDataManager : MonoBehaviour
{

    public static StaticDataManager Ins;


    //settings
    public float mSense;
    public bool xval;
    public bool yval;
    
    public bool tutorialComplete;
    //tooltips
    public bool lightNotip;
    public bool runNotip;

    public bool bigHead;


    private void Awake()
    {
        Ins = this;

        DontDestroyOnLoad(this);
    }
}
