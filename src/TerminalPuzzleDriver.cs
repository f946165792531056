using UnityEngine;
using UnityEngine.UI;

public class TerminalPuzzleDriver : MonoBehaviour
{
    public UnityEngine.UI.Text[] turners;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
