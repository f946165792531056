/*
 * Tracks a set of press-once buttons. ButtonCount matches the pressed transform against buttons,
 * slides that button, disables its collider and marks it in pressed. It also counts the press in
 * DataManager and sets PButtons once the count equals the number of buttons. DataLoad disables the
 * colliders of buttons already marked pressed.
 */
using Rewired;
using UnityEngine;
using DG.Tweening;

public class PbuttonsManager : MonoBehaviour
{
    public static PbuttonsManager Ins;
    public GameObject[] buttons;
    public bool[] pressed;

    // Start is called before the first frame update
    void Start()
    {
        Ins = this;
    }

    public void ButtonCount(Transform key)
    {
        AudioManager.Ins.PlaySound(0, 10, 7, false);
        
        foreach (GameObject but in buttons)
        {
            if (key == but.transform)
            {
                DataManager.Ins.placeboButton++;
                
                // Moves 2.75 units along local x relative to the current position, over half a
                // second.
                but.transform.DOLocalMove(new Vector3(2.75f, 0, 0), 0.5f).SetRelative(true).SetEase(Ease.OutBounce);
                
                but.GetComponent<Collider>().enabled = false;

                // pressed must be at least as long as buttons, with matching indexes.
                pressed[System.Array.IndexOf(buttons, but)] = true;

                // With four buttons, the fourth press brings placeboButton to 4 and sets PButtons.
                if (DataManager.Ins.placeboButton == buttons.Length)
                {
                    DataManager.Ins.PButtons = true;
                }
            }
        }
    }

    public void DataLoad()
    {
        for (int i = 0; i < pressed.Length; i++)
        {
            if (pressed[i] == true)
            {
                buttons[i].GetComponent<Collider>().enabled = false;                
            }
        }
    }
}
