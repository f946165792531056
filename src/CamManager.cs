/*
 * Checks every frame whether the monster is inside the camera's view and reports the result to
 * PlayerBehavior. PreDeath starts a monster attack through MonsterChase. For keys 1 and 2 it also
 * reparents the game camera under CamHelper and sets a flag. FixedUpdate then eases the camera
 * toward CamHelper for each flag that is set.
 */
using UnityEngine;

public class CamManager : MonoBehaviour
{
    public static CamManager Ins;
    public Animator monsterAnims;
    public Transform Player;
    public Transform monster;
    public Camera gameCam;
    bool jumpScare;
    bool killAnim;
    public bool hideKill;

    public Transform CamHelper;

    void Awake () {

        Ins = this;
    }

    public void PreDeath(int key)
    {
        switch (key)
        {
            case 1:
                MonsterChase.Ins.Attack(1);
                killAnim = true;
                gameCam.transform.parent = CamHelper;
                break;

            case 2:
                MonsterChase.Ins.JumpScare(1);
                jumpScare = true;
                gameCam.transform.parent = CamHelper;
                break;

            case 3:
                // Keys 3 and 4 leave the camera alone here; it only moves once hideKill is set.
                MonsterChase.Ins.HideAttack(1);
                break;

            case 4:
                MonsterChase.Ins.HideAttack(2);
                break;
        }
    }

    void Update()
    {
        // Only the view frustum is tested, so the monster counts as seen even when a wall stands
        // between it and the camera.
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(gameCam);

        if (GeometryUtility.TestPlanesAABB(planes, monster.GetComponent<Collider>().bounds))
        {
            PlayerBehavior.Ins.canSeeMonster = true;
        }
        else
        {
            PlayerBehavior.Ins.canSeeMonster = false;
        }
    }

    void FixedUpdate()
    {
        if (killAnim)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step. At 0.02 s the factor is 0.16,
            // so each step closes 16% of the remaining gap and the camera approaches CamHelper
            // without quite reaching it. The hideKill factor of 6 gives a slower 0.12 per step.
            gameCam.transform.position = Vector3.Lerp(gameCam.transform.position, CamHelper.transform.position, Time.deltaTime * 8);
            gameCam.transform.rotation = Quaternion.Lerp(gameCam.transform.rotation, CamHelper.transform.rotation, Time.deltaTime * 8);
        }

        if (jumpScare)
        {
            gameCam.transform.position = Vector3.Lerp(gameCam.transform.position, CamHelper.transform.position, Time.deltaTime * 8);
            gameCam.transform.rotation = Quaternion.Lerp(gameCam.transform.rotation, CamHelper.transform.rotation, Time.deltaTime * 8);
        }

        if (hideKill)
        {
            gameCam.transform.position = Vector3.Lerp(gameCam.transform.position, CamHelper.transform.position, Time.deltaTime * 6);
            gameCam.transform.rotation = Quaternion.Lerp(gameCam.transform.rotation, CamHelper.transform.rotation, Time.deltaTime * 6);
        }
    }
}
