using UnityEngine;

using DG.Tweening;

public class PuzzlePartsDriver : MonoBehaviour
{
    public static PuzzlePartsDriver Ins;
    public GameObject space;
    public GameObject[] Takers;
    public GameObject[] rightDetect;
    public GameObject[] leftDetect;

    public float speed = 1f;

    void Start()
    {
        Ins = this;
    }

    public void Drivers(int choice)
    {
        switch (choice)
        {
            case 1:
                break;
        }
    }

    public void MovePiece(Transform Mover, int Key)
    {
        switch (Key)
        {
            case 1:
                Mover.DOLocalMoveX(-2f, speed).SetRelative().SetEase(Ease.InOutQuad);
                break;
            case 2:
                Mover.DOLocalMoveX(2f, speed).SetRelative().SetEase(Ease.InOutQuad);
                break;
            case 3:
                Mover.DOLocalRotate(new Vector3(60f, 0f, 0f), speed).SetRelative().SetEase(Ease.InOutQuad);
                break;
            case 4:
                Mover.DOLocalRotate(new Vector3(-60f, 0f, 0f), speed).SetRelative().SetEase(Ease.InOutQuad);
                break;
        }

    }

}
