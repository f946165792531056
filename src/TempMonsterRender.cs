/*
 * Toggles the monster's material between normal and overDraw on each ChangeMat call, reached
 * through the static Ins; the first call applies overDraw because on starts false.
 */
using UnityEngine;

public class TempMonsterRender : MonoBehaviour
{
    public static TempMonsterRender Ins;
    public GameObject monster;
    public Material normal, overDraw;
    private bool on = false;
    // Start is called before the first frame update
    private void Start()
    {
        Ins = this;    
    }

    public void ChangeMat(){
        on = !on;
        if (!on){
            monster.GetComponent<Renderer>().material = normal;
        }
        else if (on){
            monster.GetComponent<Renderer>().material = overDraw;
        }
    }
}
