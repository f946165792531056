using UnityEngine;

public class PlayerBehaviorTut : MonoBehaviour
{
    public static PlayerBehaviorTut Ins;

    void Awake()
    {
        Ins = this;
    }

    public void Crouching(bool crouch)
    {
    }
}
