/*
 * Drives the ending. EntrySequence voices the lead-in and opens the pod. PodEnter locks the
 * player, moves the camera into the pod, plays a long timed script of animations, sounds and
 * captions, records end-of-run flags and loads the Credits scene. Captions go through
 * ClosedCaption, which other scripts reach via ExternalCC. Update keeps the camera pinned to
 * camHelper once endStarted is set and adds a clamped mouse look while endLook is true; both are
 * skipped while the options panel is open.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class EndGameSeq : MonoBehaviour
{
    public static EndGameSeq Ins;
    public Camera mainCam;
    public GameObject camHelper;
    public GameObject monster;
    public GameObject monsterMachine;
    public GameObject podMachine;
    public GameObject pod;
    public GameObject chuteDoors;
    public GameObject endWall;
    /// <summary>
    /// Index 0 carries the entry lines, 1 the pod and puzzle lines, and 2 a separate sound that is
    /// faded and finally stopped. Assigning a new clip and calling Play cuts off whatever that
    /// source was playing.
    /// </summary>
    public AudioSource[] sources;
    public AudioClip[] clips;
    /// <summary>
    /// Read only at the two reminder points in EntrySequence; when it is true, the reminders are
    /// skipped.
    /// </summary>
    public bool podEnter;
    bool endStarted;
    public Image black;
    public Text cc;
    public GameObject puzzleRoom;
    bool endLook;
    public GameObject headBone;
    public AudioSource endMonstersound;

    public float lookSpeed = 2f;
    /// <summary>
    /// Accumulated look offset in degrees before lookSpeed scaling; it is not reset when endLook
    /// turns off.
    /// </summary>
    private Vector2 rotation = Vector2.zero;

    private void Start()
    {
        Ins = this; //Singleton  
        endLook = false;

        if (StaticDataManager.Ins.bigHead == true)
        {
            SetBigHead();
        }
    }

    /// <summary>
    /// Shrinks the whole monster to 0.006 scale while enlarging the head bone 2.85 times and
    /// doubling the pitch of the end monster sound.
    /// </summary>
    public void SetBigHead()
    {
        monster.transform.localScale = new Vector3(0.006f, 0.006f, 0.006f);
        headBone.transform.localScale = new Vector3(2.85f, 2.85f, 2.85f);
        endMonstersound.pitch = 2f;
    }

    /// <summary>
    /// Timeline from start: first line at 0 s and second line at 4 s. At 14 s the pod opens,
    /// endWall moves to layer 8 and canEnd is enabled. Further lines play at 15 s and 17 s, and
    /// reminders play at 27 s and 57 s if podEnter is still false.
    /// </summary>
    IEnumerator EntrySequence()
    {
        monster.GetComponent<Animator>().SetTrigger("Idle2");
        sources[0].clip = clips[3];
        sources[0].Play();
        StartCoroutine(ClosedCaption("Don't worry, he's sedated.", 2f));
        yield return new WaitForSeconds(4f);
        sources[0].clip = clips[0];
        sources[0].Play();
        StartCoroutine(ClosedCaption("Note subject 134 is now tagged “confirmed maze bright” and will be utilized.", 7f));
        yield return new WaitForSeconds(10f);
        sources[2].Play();
        sources[2].DOFade(0.5f, 2f);
        pod.GetComponent<Animator>().Play("Open");
        AudioManager.Ins.PlaySound(2, 8);
        endWall.layer = 8;
        PlayerBehaviorEnd.Ins.canEnd = true;
        yield return new WaitForSeconds(1f);
        sources[0].clip = clips[4];
        sources[0].Play();
        StartCoroutine(ClosedCaption("Congratulations. Please enter the pod.", 4f));
        yield return new WaitForSeconds(2f);
        sources[0].clip = clips[10];
        sources[0].Play();
        yield return new WaitForSeconds(10f);
        if (podEnter == false)
        {
            sources[0].clip = clips[11];
            sources[0].Play();
            StartCoroutine(ClosedCaption("Please step forward.", 4f));
        }
        yield return new WaitForSeconds(30f);
        if (podEnter == false)
        {
            sources[0].clip = clips[2];
            sources[0].Play();
            StartCoroutine(ClosedCaption("CMB-134, move forward please.", 4f));
        }
    }

    /// <summary>
    /// The camera tweens to camHelper over 0.5 s, and only when the rotation tween finishes does
    /// the pod animation start and endStarted turn on, which hands the camera to Update. Summing
    /// the waits, endLook turns on at 49 s, turns off at 103.25 s, and Credits loads at 128.25 s.
    /// </summary>
    IEnumerator PodEnter()
    {
        PlayerBehaviorEnd.Ins.EndLock();
        mainCam.transform.DOMove(camHelper.transform.position, 0.5f);
        mainCam.transform.DORotate(camHelper.transform.rotation.eulerAngles, 0.5f).OnComplete(() =>
        {
            camHelper.GetComponentInParent<Animator>().Play("EnterPod");
            endStarted = true;
        });
        yield return new WaitForSeconds(7f);
        pod.GetComponent<Animator>().Play("Close");
        AudioManager.Ins.PlaySound(2, 9);
        sources[2].DOFade(0.3f, 1f);
        yield return new WaitForSeconds(4f);
        AudioManager.Ins.PlaySound(2, 13);
        yield return new WaitForSeconds(4f);

        sources[1].clip = clips[12];
        sources[1].Play();
        StartCoroutine(ClosedCaption("Bio data recieved.", 3f));
        yield return new WaitForSeconds(4f);
        sources[1].clip = clips[6];
        sources[1].Play();
        StartCoroutine(ClosedCaption("DNA extraction initializing.", 4f));
        yield return new WaitForSeconds(4f);
        AudioManager.Ins.PlaySound(2, 12);
        yield return new WaitForSeconds(5f);
        sources[1].clip = clips[5];
        sources[1].Play();
        StartCoroutine(ClosedCaption("Deconstruction initiated.", 3f));
        yield return new WaitForSeconds(4f);
        podMachine.GetComponent<Animator>().Play("MachineGo");
        AudioManager.Ins.PlaySound(2, 10);
        camHelper.GetComponentInParent<Animator>().SetTrigger("Stab");
        yield return new WaitForSeconds(17f);
        endLook = true;
        sources[1].clip = clips[13];
        sources[1].Play();
        StartCoroutine(ClosedCaption("Fuse sequence initializing.", 4f));
        yield return new WaitForSeconds(2f);
        monster.GetComponent<Animator>().SetTrigger("Struggle");
        AudioManager.Ins.PlaySound(7, 16);
        monsterMachine.GetComponent<Animator>().Play("Run");
        AudioManager.Ins.PlaySound(6, 15);
        yield return new WaitForSeconds(20f);
        AudioManager.Ins.PlaySound(7, 17, 0, true);
        sources[1].clip = clips[14];
        sources[1].Play();
        StartCoroutine(ClosedCaption("Fuse sequence complete.", 3f));
        yield return new WaitForSeconds(6f);
        sources[1].clip = clips[7];
        sources[1].Play();
        StartCoroutine(ClosedCaption("Test Complete.", 2f));
        yield return new WaitForSeconds(2f);
        StartCoroutine(ClosedCaption("Congratulations, testing successful. Thank you.", 3f));
        yield return new WaitForSeconds(5f);
        StartCoroutine(ClosedCaption("Airlock disengaged. Goodbye.", 5f));
        yield return new WaitForSeconds(3f);
        AudioManager.Ins.PlaySound(3, 1);
        yield return new WaitForSeconds(2f);
        monsterMachine.GetComponent<Animator>().Play("RunBack");
        yield return new WaitForSeconds(2f);
        monster.GetComponent<Animator>().SetTrigger("EndIdle");
        yield return new WaitForSeconds(12.25f);
        endLook = false;
        chuteDoors.GetComponent<Animator>().Play("ChuteDoor");
        camHelper.GetComponentInParent<Animator>().Play("PodSuck");
        AudioManager.Ins.PlaySound(5, 14);
        sources[2].volume = 0;
        sources[2].Stop();
        yield return new WaitForSeconds(1f);
        chuteDoors.GetComponent<Animator>().Play("ChuteDoorClose");
        yield return new WaitForSeconds(3f);
        // Computed once from the current frame's deltaTime, not eased over time: at 0.02 s the
        // blend factor is 0.04, giving a speed of 0.488.
        camHelper.GetComponentInParent<Animator>().speed = Mathf.Lerp(0.5f,0.2f,Time.deltaTime*2f);
        yield return new WaitForSeconds(13f);

        // Run statistics become end flags here, before Death and the scene change.
        DataManager.Ins.BeatGame = true;
        if (DataManager.Ins.seen == 0) DataManager.Ins.NoSee = true;
        if (DataManager.Ins.hasSaved == false) DataManager.Ins.CleanRun = true;
        if (DataManager.Ins.recharges == 0) DataManager.Ins.NoCharge = true;
        black.DOFade(1f, 3f);

        yield return new WaitForSeconds(3f);

        AudioManager.Ins.PlaySound(4, 11);
        StartCoroutine(ClosedCaption("Bring in the next subject please.", 3f));
        yield return new WaitForSeconds(5f);

        DataManager.Ins.Death(); 
        SceneManager.LoadScene("Credits");  
    }

    IEnumerator TimedDestroy()
    {
        yield return new WaitForSeconds(2f);
        Destroy(puzzleRoom);
    }

    /// <summary>
    /// The puzzle room is destroyed two seconds after the call.
    /// </summary>
    public void DestroyRoom()
    {
        StartCoroutine("TimedDestroy");
    }

    /// <summary>
    /// Clears the text when its own time runs out, whatever is on screen at that moment, so a newer
    /// caption shown before then is blanked along with it.
    /// </summary>
    IEnumerator ClosedCaption(string content, float time)
    {
        cc.text = content;
        yield return new WaitForSeconds(time);
        cc.text = null;
    }

    /// <summary>
    /// Runs the caption coroutine on this object, so the coroutine belongs to EndGameSeq rather
    /// than to the caller.
    /// </summary>
    public void ExternalCC(string content, float time)
    {
        StartCoroutine(ClosedCaption(content, time));
    }

    /// <summary>
    /// The snap block runs before the look block. The camera is first matched to camHelper, then
    /// its local rotation, now relative to camHelper, is replaced with the look offset. In the
    /// reverse order, the snap would erase the look.
    /// </summary>
    void Update()
    {
        if (endStarted == true && !InGameUiHandler.Ins.optionsPanelToggle)
        {
            mainCam.transform.parent = camHelper.transform;
            mainCam.transform.position = camHelper.transform.position;
            mainCam.transform.rotation = camHelper.transform.rotation;
        }
        if (endLook == true && !InGameUiHandler.Ins.optionsPanelToggle)
        {
            rotation.y += Input.GetAxis("Mouse X");
            // Clamping to ±10 and multiplying by the default lookSpeed of 2 limits the view to
            // ±20° each way.
            rotation.y = Mathf.Clamp(rotation.y, -10, 10);
            rotation.x += -Input.GetAxis("Mouse Y");
            rotation.x = Mathf.Clamp(rotation.x, -10, 10);
            mainCam.transform.localRotation = Quaternion.Euler(rotation.x * lookSpeed, rotation.y * lookSpeed, 0);
        }
        
    }
}
