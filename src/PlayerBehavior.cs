/*
 * The main level's player. The bio-link timer runs down and must be reset at an uplink terminal
 * (ResetCounter); below warningTime the low-time sound loops, and at zero the player dies. The
 * flashlight switches with its key while there is power, and drains while on. The crouch key sets
 * playerCrouch. Trigger volumes: a puzzle room's trigger (roomTriggers, rooms 1 to 4) sets
 * inPuzzleRoom and the E button's room, a hiding spot sets isHiding, the monster's reach runs its
 * kill check, and the elevator call and ride open the elevator and jump to the end. While the
 * player hides near a hide node the monster stops to check the spot for hideCheckTime.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerBehavior : MonoBehaviour
{
    public static PlayerBehavior Ins;

    //bio-link timer
    public float timerLength = 600;
    public float warningTime = 60;
    public float timerValue;
    public bool willDie;
    bool warning;

    //monster
    public GameObject monster;
    public GameObject[] monsterSpawns;
    public bool canSeeMonster;
    public float dist;
    public float alarmDistance = 10;
    public AudioSource proximityAlarm;
    public float hideCheckTime = 5;
    bool alarmOn;
    bool hideChecked;

    //flashlight
    public GameObject flashLight;
    public bool canTurnOnFlashlight;
    public float drainRate = 1;

    //triggers
    public GameObject[] roomTriggers;
    public bool inPuzzleRoom;

    void Awake()
    {
        Ins = this;
        timerValue = timerLength;
    }

    void Update()
    {
        if (!willDie && !DataManager.Ins.dying)
        {
            timerValue -= Time.deltaTime;
            if (timerValue <= warningTime && !warning)
            {
                warning = true;
                AudioManager.Ins.PlaySound(0, 6, 2, true);
            }
            if (timerValue <= 0)
            {
                timerValue = 0;
                willDie = true;
                AudioManager.Ins.StopSound(0, 6, 2);
                monsterDeath();
                InGameUiHandler.Ins.Death(1f, 4f);
            }
        }

        Light light = flashLight.GetComponent<Light>();
        if (Input.GetKeyDown(KeyBinding.KB.Flashlight) && DataManager.Ins._hasFlashLight && canTurnOnFlashlight)
        {
            light.enabled = !light.enabled;
            if (light.enabled)
            {
                DataManager.Ins.FlashLightOn = true;
            }
        }
        if (light.enabled)
        {
            DataManager.Ins.flashlightPower -= Time.deltaTime * drainRate;
            if (DataManager.Ins.flashlightPower <= 0)
            {
                DataManager.Ins.flashlightPower = 0;
                light.enabled = false;
                canTurnOnFlashlight = false;
            }
        }
        DataManager.Ins.flashlightOn = light.enabled;

        if (Input.GetKeyDown(KeyBinding.KB.Crouch) && !DataManager.Ins.noCrouch)
        {
            DataManager.Ins.playerCrouch = !DataManager.Ins.playerCrouch;
        }

        if (monster.activeInHierarchy)
        {
            dist = Vector3.Distance(transform.position, monster.transform.position);
            if (dist <= alarmDistance && !alarmOn)
            {
                alarmOn = true;
                proximityAlarm.Play();
                DataManager.Ins.proximity += 1;
            }
            else if (dist > alarmDistance && alarmOn)
            {
                alarmOn = false;
                proximityAlarm.Stop();
            }

            if (!MonsterChase.Ins.hideProximity)
            {
                hideChecked = false;
            }
            else if (DataManager.Ins.isHiding && !hideChecked)
            {
                hideChecked = true;
                StartCoroutine(HideCheck());
            }
        }
    }

    IEnumerator HideCheck()
    {
        MonsterChase.Ins.canHideCheck = true;
        yield return new WaitForSeconds(hideCheckTime);
        if (!DataManager.Ins.dying)
        {
            MonsterChase.Ins.canHideCheck = false;
            MonsterChase.Ins.HideCheckReset();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        int room = System.Array.IndexOf(roomTriggers, other.gameObject);
        if (room >= 0)
        {
            inPuzzleRoom = true;
            InteractController.Ins.roomNumber = room + 1;
        }
        if (other.CompareTag("HideZone"))
        {
            DataManager.Ins.isHiding = true;
        }
        if (other.name == "MonsterReach")
        {
            MonsterChase.Ins.KillCheck();
        }
        if (other.name == "ElevatorCall")
        {
            other.enabled = false;
            FinalDoors.Ins.OpenElevator();
        }
        if (other.name == "ElevatorRide")
        {
            other.enabled = false;
            FinalDoors.Ins.EndGameJump();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (System.Array.IndexOf(roomTriggers, other.gameObject) >= 0)
        {
            inPuzzleRoom = false;
        }
        if (other.CompareTag("HideZone"))
        {
            DataManager.Ins.isHiding = false;
        }
    }

    public void loadData()
    {
        flashLight.GetComponent<Light>().enabled = DataManager.Ins.flashlightOn && DataManager.Ins._hasFlashLight;
        canTurnOnFlashlight = DataManager.Ins.flashlightPower > 0;
        if (timerValue <= warningTime && !warning)
        {
            warning = true;
            AudioManager.Ins.PlaySound(0, 6, 2, true);
        }
    }

    public void ResetCounter()
    {
        timerValue = timerLength;
        if (warning)
        {
            warning = false;
            AudioManager.Ins.StopSound(0, 6, 2);
        }
    }

    public void monsterDeath()
    {
        GetComponent<FirstPersonController>().CanMove = false;
        GetComponent<FirstPersonController>().CanRotate = false;
        DataManager.Ins.dying = true;
    }

    public void HideDeath(int key)
    {
        GetComponent<FirstPersonController>().CanMove = false;
        GetComponent<FirstPersonController>().CanRotate = false;
        if (key == 2)
        {
            DataManager.Ins.dying = true;
        }
    }
}
