/*
 * Room 3 (Wilrem): the core's pieces (coreRotate's children) slide along their local x between the
 * left and right detectors and turn about it, carrying their box round the core; the core turns while
 * _rotateCore is on. When every piece's box centre sits in its taker the room is cleaned up.
 */
using UnityEngine;

using DG.Tweening;

public class Puzzle3Master : MonoBehaviour
{
    public static Puzzle3Master Ins;
    public GameObject space;
    public GameObject[] Takers;
    public GameObject[] rightDetect;
    public GameObject[] leftDetect;

    public float speed = 1f;
    public Transform coreRotate;
    public float coreSpeed = 30f;
    public bool _rotateCore;
    bool solved;

    void Start()
    {
        Ins = this;
    }

    public void RotateCore(bool rotate)
    {
        _rotateCore = rotate;
    }

    void Update()
    {
        if (_rotateCore)
        {
            coreRotate.Rotate(Vector3.right, coreSpeed * Time.deltaTime);
        }
        for (int i = 0; i < Takers.Length; i++)
        {
            if (solved || !Takers[i].GetComponent<Collider>().bounds.Contains(coreRotate.GetChild(i).GetComponent<Collider>().bounds.center))
            {
                return;
            }
        }
        solved = true;
        _rotateCore = false;
        GetComponent<PuzzleRoom3Controller>().Cleanup();
    }

    static bool Touches(Transform piece, GameObject[] detectors)
    {
        foreach (GameObject d in detectors)
        {
            if (d.GetComponent<Collider>().bounds.Intersects(piece.GetComponent<Collider>().bounds))
            {
                return true;
            }
        }
        return false;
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
                if (Touches(Mover, leftDetect)) break;
                Mover.DOLocalMoveX(-2f, speed).SetRelative().SetEase(Ease.InOutQuad);
                break;
            case 2:
                if (Touches(Mover, rightDetect)) break;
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
