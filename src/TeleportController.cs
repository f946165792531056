using UnityEngine;

public class TeleportController : MonoBehaviour
{
    public Collider[] Triggers;
    public Collider Player;
    public GameObject Monster;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Triggers.Length; i++){
            if (Player.bounds.Intersects(Triggers[i].bounds)){
                
            }
        }
    }
}
