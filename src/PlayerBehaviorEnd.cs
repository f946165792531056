using UnityEngine;

public class PlayerBehaviorEnd : MonoBehaviour
{
    public static PlayerBehaviorEnd Ins;
    public bool canEnd;

    void Awake()
    {
        Ins = this;
    }

    public void EndLock()
    {
    }

    public void loadData()
    {
    }
}
