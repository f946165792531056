using UnityEngine;

public class Puzzle3Master : MonoBehaviour
{
    public static Puzzle3Master Ins;
    public bool _rotateCore;

    void Awake()
    {
        Ins = this;
    }

    public void RotateCore(bool rotate)
    {
    }

    // The piece moves themselves live in PuzzlePartsDriver.
    public void MovePiece(Transform Mover, int Key)
    {
        PuzzlePartsDriver.Ins.MovePiece(Mover, Key);
    }
}
