/*
 * Runs a scripted tutorial scene as a chain of timed coroutines. Start parks the camera on a fixed
 * mount, locks the first-person controller, and runs the intro cutscene alongside a subtitle
 * track; Update lets Space or joystick button 4 replace both with a shortened path. Later stages
 * are started from outside through the public methods, and each one switches doors, blocker
 * colliders, camera parenting and controller flags before handing control back. All captions share
 * the cc text, and the saved camera and player rotations pass from the pod-entry stage to the
 * collar stage. The final stage records completion and loads another scene.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Static instance assigned in Start rather than Awake, so it stays null until this object's
    /// Start has run.
    /// </summary>
    public static TutorialManager Ins;

    public Camera mainCam;
    public GameObject UI;
    public GameObject Player;
    public Transform CamMount1;
    public Transform CamMount2;
    public GameObject wipe;
    public Text cc;

    /// <summary>
    /// Rotation the camera is turned back to when a cutscene returns control. It is first taken in
    /// Start, then replaced in PodEnter once that method's 1-second local-rotation tween finishes.
    /// </summary>
    Quaternion oldCamRot;
    Quaternion oldPlayerRot;
    Vector3 oldPlayerPos;

    public Light airLock;

    public GameObject podTrigger;

    public Transform entryDoor;

    /// <summary>
    /// Read only by Crouch, after its 10-second wait. If something has set it true by then, the
    /// crouch hint is not shown.
    /// </summary>
    public bool crouchTrigger;

    public GameObject shot1;
    public GameObject shot2;
    public GameObject podDoor1;
    public GameObject podDoor2;
    public GameObject allBound;
    public GameObject CamHelper;
    public GameObject CamSequencer;
    public GameObject PodSequence;
    public Transform PodSeqHolder;

    public Texture scanComplete;
    public Material scanMat;
    public Texture scanReady;
    public Texture waiting;

    public GameObject endHolder;

    public Image movement;
    public Image crouch;
    public Image interact;
    public Image skip;

    public GameObject ship;
    public GameObject shipFly;
    public Transform shipFlylChild;

    public GameObject podEntryBlocker;
    public GameObject podExitBlocker;

    public GameObject elevatorBlocker;
    public GameObject healthChecker;

    /// <summary>
    /// noSkip closes the skip window. It is set either when the intro reaches its airlock stage or
    /// when a skip happens, so a skip can run at most once. activated makes TermOn act only on its
    /// first call.
    /// </summary>
    bool noSkip, activated;
    // Start is called before the first frame update

    void Start()
    {
        // Crouching stays blocked until the pod door opens at the end of the intro or skip path;
        // PodEnter blocks it again.
        DataManager.Ins.noCrouch = true;
        scanMat.SetTexture("_EmissionMap", waiting);
        Ins = this;

        // TutorialStart later tweens the camera back to the rotation saved here before giving the
        // player control.
        oldCamRot = mainCam.transform.rotation;
        mainCam.transform.parent = CamMount1.transform;
        mainCam.transform.position = CamMount1.transform.position;
        mainCam.transform.rotation = CamMount1.transform.rotation;

        // The HUD and every controller permission stay off during the intro; TutorialStart or
        // TutorialSkip turns them back on.
        UI.SetActive(false);
        Player.GetComponent<FirstPersonController>().CanRotate = false;
        Player.GetComponent<FirstPersonController>().CanMove = false;
        Player.GetComponent<FirstPersonController>().enabled = false;
        // Both coroutines are started by name because Update stops them with
        // StopCoroutine(string), which only stops coroutines started that way.
        StartCoroutine("TutorialStart");
        StartCoroutine("IntroCC");
    }

    /// <summary>
    /// Intro timeline, measured from Start. The skip prompt fades in at 2 s and out at 8 s. The
    /// camera jumps to CamMount2 at 22 s and to CamHelper at 31 s, and the skip window closes at 67
    /// s. The camera turns back and the HUD returns at 82 s, the pod door opens at 113.1 s, and
    /// movement is enabled at 113.6 s.
    /// </summary>
    IEnumerator TutorialStart()
    {
        shipFly.GetComponent<Animator>().Play("IntroFly");
        yield return new WaitForSeconds(2f);
        skip.DOColor(new Color(1, 1, 1, 1), 1);
        AudioManager.Ins.PlaySound(1, 0);
        AudioManager.Ins.ChangeReverbZone(3);
        yield return new WaitForSeconds(6);
        skip.DOColor(new Color(1, 1, 1, 0), 1).OnComplete(() =>
        {
            Destroy(skip);
        });
        yield return new WaitForSeconds(14f);
        mainCam.transform.parent = CamMount2.transform;
        mainCam.transform.position = CamMount2.transform.position;
        mainCam.transform.rotation = CamMount2.transform.rotation;
        // The 9-second tween of CamMount2 matches the 9-second wait below, so the mount's drift
        // ends just as the camera moves on to CamHelper.
        Tweener.Ins.OneWay(CamMount2.transform, new Vector3(0.205466f, -0.1f, 0), 9f, 0, true);
        Destroy(shot1);
        yield return new WaitForSeconds(9f);
        mainCam.transform.position = CamHelper.transform.position;
        mainCam.transform.rotation = CamHelper.transform.rotation;
        mainCam.transform.parent = CamHelper.transform;
        Destroy(shot2);
        yield return new WaitForSeconds(2);
        mainCam.GetComponent<Camera>().farClipPlane = 60;
        CamSequencer.GetComponent<Animator>().Play("IntroSit");
        yield return new WaitForSeconds(34);
        // Closing the skip window here means a skip can only happen before the wipe, airlock fade
        // and take-off below begin.
        noSkip = true;
        AudioManager.Ins.ChangeReverbZone(2);
        CamSequencer.GetComponent<Animator>().Play("IDLE");
        // When this 1.1-second relative move ends, the wipe object is destroyed through
        // BagDestroy; TutorialSkip calls BagDestroy directly instead.
        wipe.transform.DOLocalMove(new Vector3(0, 4, 0), 1.1f).SetRelative().OnComplete(BagDestroy);
        AudioManager.Ins.PlaySound(1, 1);
        CamSequencer.GetComponent<Animator>().Play("Enter");
        airLock.DOIntensity(0, 1.1f).OnComplete(() =>
        {
            Destroy(airLock);
        });
        
        yield return new WaitForSeconds(3f);
        AudioManager.Ins.PlaySound(0, 4);
        yield return new WaitForSeconds(7f);
        ship.GetComponent<Animator>().Play("TakeOff");
        yield return new WaitForSeconds(5f);
        // The controller is re-enabled and the camera re-parented to the player only when this
        // 2-second rotation finishes, so the player cannot look around while the camera is still
        // turning.
        mainCam.transform.DORotateQuaternion(oldCamRot, 2).SetEase(Ease.Linear).OnComplete(() =>
        {
            Player.GetComponent<FirstPersonController>().enabled = true; Player.GetComponent<FirstPersonController>().CanRotate = true;
            mainCam.transform.parent = Player.transform;
        });
        // MouseLook is initialised from the player and camera transforms as they stand now, while
        // the rotation tween above is still running.
        Player.GetComponent<FirstPersonController>().m_MouseLook.Init(Player.transform, mainCam.transform);
        AudioManager.Ins.PlaySound(2, 0, 2);

        UI.SetActive(true);
        StartCoroutine(TutorialCC("Start log... Subject has arrived.",3));
        // Pausing is allowed from this point on; every assignment to canNotBePaused in this class
        // sets it to false.
        DataManager.Ins.canNotBePaused = false;

        yield return new WaitForSeconds(4f);
        Destroy(ship);
        AudioManager.Ins.PlaySound(7, 8, 3);
        allBound.GetComponent<Animator>().Play("Move");
        yield return new WaitForSeconds(5.10f);
        AudioManager.Ins.PlaySound(6, 0, 3);
        StartCoroutine(TutorialCC("Welcome to the Kohate testing facilities. You are now the property of BioMass Laboratories subject MB-134 of bulk purchase order 2.099",15));
        yield return new WaitForSeconds(17);
        AudioManager.Ins.PlaySound(2, 1, 2);
        StartCoroutine(TutorialCC("Alright subject… 134 please step into the bio-link system in front of you.",4));
        yield return new WaitForSeconds(5f);
        AudioManager.Ins.PlaySound(8, 5);
        podDoor1.GetComponent<Animator>().Play("Open");
        CamSequencer.GetComponent<Animator>().Play("IDLE");
        DataManager.Ins.noCrouch = false;
        yield return new WaitForSeconds(.5f);
        movement.DOColor(new Color(1, 1, 1, 1), 0.5f);
        // Disabling this collider opens the way into the pod; AllBoundCollar enables it again when
        // it tells the player to exit.
        podEntryBlocker.GetComponent<Collider>().enabled = false;
        Player.GetComponent<FirstPersonController>().CanMove = true;
        AudioManager.Ins.PlaySound(2, 2,2);
        yield return new WaitForSeconds(2);
        movement.DOColor(new Color(1, 1, 1, 0), 0.5f).OnComplete(() => { Destroy(movement); });
    }

    /// <summary>
    /// Shortened path taken when Update detects a skip. It clears any caption IntroCC left on
    /// screen, stops the sound started at TutorialStart's 2-second mark, and destroys the cutscene
    /// objects TutorialStart would have removed. It then snaps the camera to CamHelper and parents
    /// it to the player, with no rotation tween. From the 1-second mark it repeats the end of
    /// TutorialStart from the bio-link line onward, so both paths leave the pod door, entry
    /// blocker, noCrouch and CanMove in the same state.
    /// </summary>
    IEnumerator TutorialSkip()
    {
        cc.text = null;
        CamSequencer.GetComponent<Animator>().Play("IDLE");
        DataManager.Ins.canNotBePaused = false;
        AudioManager.Ins.StopSound(1,0);
        Destroy(ship);
        Destroy(skip);
        Destroy(shot1);
        Destroy(shot2);
        Destroy(airLock);
        BagDestroy();
        mainCam.transform.position = CamHelper.transform.position;
        mainCam.transform.rotation = CamHelper.transform.rotation;
        mainCam.transform.parent = Player.transform;
        UI.SetActive(true);
        Player.GetComponent<FirstPersonController>().enabled = true; 
        Player.GetComponent<FirstPersonController>().CanRotate = true;
        Player.GetComponent<FirstPersonController>().m_MouseLook.Init(Player.transform, mainCam.transform);
        AudioManager.Ins.ChangeReverbZone(2);
        yield return new WaitForSeconds(1f);
        AudioManager.Ins.PlaySound(2, 1, 2);
        StartCoroutine(TutorialCC("Alright subject… 134 please step into the bio-link system in front of you.", 4));
        yield return new WaitForSeconds(5f);
        AudioManager.Ins.PlaySound(8, 5);
        podDoor1.GetComponent<Animator>().Play("Open");
        CamSequencer.GetComponent<Animator>().Play("IDLE");
        DataManager.Ins.noCrouch = false;
        yield return new WaitForSeconds(.5f);
        movement.DOColor(new Color(1, 1, 1, 1), 0.5f);
        podEntryBlocker.GetComponent<Collider>().enabled = false;
        Player.GetComponent<FirstPersonController>().CanMove = true;
        AudioManager.Ins.PlaySound(2, 2, 2);
        yield return new WaitForSeconds(2);
        movement.DOColor(new Color(1, 1, 1, 0), 0.5f).OnComplete(() => { Destroy(movement); });
    }

    /// <summary>
    /// Collar stage started by PodEnter, with captions about every 6 s. At 38.5 s it re-enables the
    /// entry blocker, disables the exit blocker, and tweens the camera and player back to the
    /// rotations PodEnter saved. podDoor2 opens at 41 s, and movement and rotation return at 43 s.
    /// </summary>
    IEnumerator AllBoundCollar()
    {
        AudioManager.Ins.PlaySound(8, 6);
        yield return new WaitForSeconds(2f);
        AudioManager.Ins.PlaySound(8, 8);
        PodSequence.GetComponent<Animator>().Play("Play");
        CamSequencer.GetComponent<Animator>().Play("CollarSeq");
        podDoor1.GetComponent<Animator>().Play("Close");
        yield return new WaitForSeconds(1);
        AudioManager.Ins.PlaySound(1, 1, 3);
        StartCoroutine(TutorialCC("Please remain still while your bio-Link compliance collar is applied.", 4));
        yield return new WaitForSeconds(6f);
        AudioManager.Ins.PlaySound(1, 2, 3);
        StartCoroutine(TutorialCC("Downloading biological history.", 3));
        yield return new WaitForSeconds(6);
        AudioManager.Ins.PlaySound(1, 7, 3);
        StartCoroutine(TutorialCC("Installing Euthanization module.", 3));
        yield return new WaitForSeconds(6f);
        AudioManager.Ins.PlaySound(1, 3, 3 );
        StartCoroutine(TutorialCC("Calibration.", 2));
        yield return new WaitForSeconds(6);
        AudioManager.Ins.PlaySound(1,5, 3);
        StartCoroutine(TutorialCC("All systems nominal.", 3));
        yield return new WaitForSeconds(6f);
        AudioManager.Ins.PlaySound(1,4, 3);
        StartCoroutine(TutorialCC("Collar diagnostic complete.", 3));
        yield return new WaitForSeconds(5.50f);
        AudioManager.Ins.PlaySound(1,6, 3);
        StartCoroutine(TutorialCC("Thank you. You are free to exit.", 4));
        podEntryBlocker.GetComponent<Collider>().enabled = true;
        podExitBlocker.GetComponent<Collider>().enabled = false;
        mainCam.transform.DORotate(oldCamRot.eulerAngles, 1.5f).SetEase(Ease.Linear);
        // The camera is re-parented to the player only once this 1.5-second turn ends, so the two
        // rotations run independently until then.
        Player.transform.DORotate(oldPlayerRot.eulerAngles, 1.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            mainCam.transform.parent = Player.transform;

        });
        Player.GetComponent<FirstPersonController>().m_MouseLook.Init(Player.transform, mainCam.transform);
        yield return new WaitForSeconds(2.5f);
        AudioManager.Ins.PlaySound(8, 5);
        podDoor2.GetComponent<Animator>().Play("Open");
        yield return new WaitForSeconds(2);
        CamSequencer.GetComponent<Animator>().Play("IDLE");
        Player.GetComponent<FirstPersonController>().m_MouseLook.Init(Player.transform, mainCam.transform);
        Player.GetComponent<FirstPersonController>().CanRotate = true;
        Player.GetComponent<FirstPersonController>().CanMove = true;
        Player.GetComponent<FirstPersonController>().m_MouseLook.Init(Player.transform,mainCam.transform);
        DataManager.Ins.noCrouch = false;
        DataManager.Ins.canNotBePaused = false;
    }

    /// <summary>
    /// Closes podDoor2 behind the player and re-enables the exit blocker, then plays the collar
    /// explanation. At about 25.1 s it switches the scanner material to the ready texture and
    /// changes healthChecker's tag and layer. The interact prompt fades out 4 s after that.
    /// </summary>
    IEnumerator CollarReset()
    {
        AudioManager.Ins.PlaySound(8, 6);
        podDoor2.GetComponent<Animator>().Play("Close");
        AudioManager.Ins.PlaySound(1,3, 2);
        podExitBlocker.GetComponent<Collider>().enabled = true;
        StartCoroutine(TutorialCC("Compliance collar is… successfully applied.", 3));
        yield return new WaitForSeconds(4f);
        AudioManager.Ins.PlaySound(1,4, 2);
        StartCoroutine(TutorialCC("MB-134. You have been fitted with a bio-link collar and will need to visit an uplink terminal periodically for data collection or you will be removed from testing by automatic injection.", 13));
        yield return new WaitForSeconds(13f);
        AudioManager.Ins.PlaySound(1,5, 2);
        StartCoroutine(TutorialCC("If your time limit becomes low. You will hear this sound.", 3));
        yield return new WaitForSeconds(3.6f);
        AudioManager.Ins.PlaySound(0,6, 2,true);
        yield return new WaitForSeconds(2f);
        AudioManager.Ins.PlaySound(1,7, 2);
        StartCoroutine(TutorialCC("Please use the uplink terminal in front of you.", 2.5f));
        yield return new WaitForSeconds(2.5f);
        interact.DOColor(new Color(1, 1, 1, 1), 0.5f);
        AudioManager.Ins.PlaySound(1, 17, 2);
        scanMat.SetTexture("_EmissionMap", scanReady);
        healthChecker.tag = "HealthCheck";
        healthChecker.layer = 8;
        yield return new WaitForSeconds(4);
        interact.DOColor(new Color(1, 1, 1, 0), 0.5f).OnComplete(() => { Destroy(interact); });

    }

    /// <summary>
    /// Shows the complete texture on the scanner at once, then opens entryDoor 7 s later by
    /// offsetting it 2.5 units upward over 1.4 s.
    /// </summary>
    IEnumerator EntryPuzzle()
    {
        scanMat.SetTexture("_EmissionMap", scanComplete);
        yield return new WaitForSeconds(1f);
        AudioManager.Ins.PlaySound(1, 8, 2);
        StartCoroutine(TutorialCC("Excellent.", 2));
        yield return new WaitForSeconds(3f);
        AudioManager.Ins.PlaySound(1, 9, 2);
        StartCoroutine(TutorialCC("Now we need you to perform a simple test before we can move you into the complex.", 2));
        yield return new WaitForSeconds(3f);
        AudioManager.Ins.PlaySound(0, 10);
        Tweener.Ins.OneWay(entryDoor, new Vector3(0, 2.5f, 0), 1.4f, 0, true);
    }

    /// <summary>
    /// Waits 10 s, then shows the crouch caption and icon only if crouchTrigger is still false. The
    /// icon is destroyed once it has faded back out.
    /// </summary>
    IEnumerator Crouch()
    {
        yield return new WaitForSeconds(10f);
        if (!crouchTrigger)
        {
            AudioManager.Ins.PlaySound(1, 11, 2);
            StartCoroutine(TutorialCC("[SIGH] .... Crouching might be helpful.", 2));
            yield return new WaitForSeconds(1f);
            crouch.DOColor(new Color(1, 1, 1, 1), 0.5f);
            yield return new WaitForSeconds(4);
            crouch.DOColor(new Color(1, 1, 1, 0), 0.5f).OnComplete(() => { Destroy(crouch); });
        }
    }

    public void PuzzleRoom()
    {
        AudioManager.Ins.PlaySound(0, 12);
        // Moves entryDoor by the opposite offset to the one EntryPuzzle uses, over the same 1.4 s.
        Tweener.Ins.OneWay(entryDoor, new Vector3(0, -2.5f, 0), 1.4f, 0, true);
        AudioManager.Ins.PlaySound(1, 12, 2);
        StartCoroutine(TutorialCC("Please proceed to the elevator panel.", 2));
    }

    /// <summary>
    /// Guarded by activated, so the switch instructions and their two sounds play on the first call
    /// only.
    /// </summary>
    public void TermOn()
    {
        if (!activated)
        {
            AudioManager.Ins.PlaySound(1, 10, 2);
            AudioManager.Ins.PlaySound(0, 16, 2);
            StartCoroutine(TutorialCC("Please find the three data switches to activate the elevator panel.", 2));
            activated = true;
        }
    }
    
    /// <summary>
    /// Final stage. It blocks the elevator and records completion in StaticDataManager at once and
    /// in DataManager at 7 s. It saves through TutorialSaveSystem at 9 s, fades the camera at 18 s,
    /// and loads the next scene through LevelJump at 21 s.
    /// </summary>
    IEnumerator EnterGame()
    {
        elevatorBlocker.GetComponent<Collider>().enabled = true;
        mainCam.transform.parent = CamHelper.transform;
        StaticDataManager.Ins.tutorialComplete = true;
        yield return new WaitForSeconds(2);
        AudioManager.Ins.PlaySound(0,7);
        TutorialPuzzleManager.Ins.InteractRunner(6);
        yield return new WaitForSeconds(5);
        AudioManager.Ins.PlaySound(1, 14, 2);
        StartCoroutine(TutorialCC("Onboarding Complete.", 2));
        DataManager.Ins.TutorialDone = true;
        yield return new WaitForSeconds(2f);
        TutorialSaveSystem.Ins.TutorialComplete();
        AudioManager.Ins.PlaySound(0,15, 2);
        CamSequencer.GetComponent<Animator>().Play("EndRide");
        yield return new WaitForSeconds(9);
        InGameUiHandler.Ins.CamFade(true);
        yield return new WaitForSeconds(3f);
        LevelJump();
    }

    /// <summary>
    /// Subtitle track run alongside TutorialStart; each line is set, held, then cleared before the
    /// gap to the next. The last line clears about 68.7 s after Start, so this track outlasts the
    /// 67-second skip window. On a skip, Update stops it by name and TutorialSkip blanks whatever
    /// line was showing.
    /// </summary>
    IEnumerator IntroCC()
    {
        yield return new WaitForSeconds(6f);
        cc.text = "This is cargo transport Ahdah on approach...";
        yield return new WaitForSeconds(3f);
        cc.text = null;
        yield return new WaitForSeconds(1);
        cc.text = "Transport Ahdah this is Kohate complex receiving.";
        yield return new WaitForSeconds(3f);
        cc.text = null;
        yield return new WaitForSeconds(1);
        cc.text = "We’re seeking a temporary docking pass for the Kohate complex. We have the next subject for facility Bravo.";
        yield return new WaitForSeconds(5);
        cc.text = null;
        yield return new WaitForSeconds(1);
        cc.text = "Copy.";
        yield return new WaitForSeconds(1);
        cc.text = null;
        yield return new WaitForSeconds(4);
        cc.text = "Temporary docking pass approved. Uploading access codes.";
        yield return new WaitForSeconds(3.5f);
        cc.text = null;
        yield return new WaitForSeconds(0.2f);
        cc.text = "You are clear for docking procedure.";
        yield return new WaitForSeconds(1.5f);
        cc.text = null;
        yield return new WaitForSeconds(0.5f);
        cc.text = "Copy that.";
        yield return new WaitForSeconds(1);
        cc.text = null;
        yield return new WaitForSeconds(8.5f);
        cc.text = "We're docked.";
        yield return new WaitForSeconds(1.5f);
        cc.text = null;
        yield return new WaitForSeconds(0.5f);
        cc.text = "We're docked?";
        yield return new WaitForSeconds(1.5f);
        cc.text = null;
        yield return new WaitForSeconds(2.5f);
        cc.text = "This is officer 198 finalizing release orders to BioMass Labs.";
        yield return new WaitForSeconds(4f);
        AudioManager.Ins.PlaySound(0,3);
        cc.text = null;
        yield return new WaitForSeconds(1);
        cc.text = "Shipment 2099";
        yield return new WaitForSeconds(1.5f);
        cc.text = null;
        yield return new WaitForSeconds(2);
        cc.text = "Copy. Releasing the prisoner now.";
        yield return new WaitForSeconds(3);
        cc.text = null;
        yield return new WaitForSeconds(3);
        cc.text = "Alright trash. Get up.";
        yield return new WaitForSeconds(2);
        cc.text = null;
        yield return new WaitForSeconds(2);
        cc.text = "You aren’t our problem anymore.";
        yield return new WaitForSeconds(2);
        cc.text = null;
    }
    /// <summary>
    /// Shows one caption for time seconds, then blanks cc. Calls are not coordinated, so when an
    /// earlier call's timer ends it clears whatever is showing. Within each sequence here, the next
    /// caption starts no sooner than the previous caption's duration.
    /// </summary>
    IEnumerator TutorialCC(string content, float time)
    {
        cc.text = content;
        yield return new WaitForSeconds(time);
        cc.text = null;
    }

    /// <summary>
    /// Reopens the elevator 4 s after HallEnter starts this, by disabling the blocker collider that
    /// EnterGame enables.
    /// </summary>
    IEnumerator ElevatorDespawn()
    {
        yield return new WaitForSeconds(4f);
        elevatorBlocker.GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// Freezes movement and look and tweens the camera's local position and rotation to zero over 1
    /// s. It also turns the player to 180° yaw and moves them to PodSeqHolder. Each final rotation
    /// is saved in its tween's OnComplete, 37.5 s before AllBoundCollar turns back to it.
    /// </summary>
    public void PodEnter()
    {
        DataManager.Ins.noCrouch = true;
        Player.GetComponent<FirstPersonController>().CanMove = false;
        Player.GetComponent<FirstPersonController>().CanRotate = false;
        mainCam.transform.DOLocalRotate(new Vector3(0, 0, 0), 1).OnComplete(() => { oldCamRot = mainCam.transform.rotation; ; });
        mainCam.transform.DOLocalMove(new Vector3(0, 0, 0), 1);
        Player.transform.DORotate(new Vector3(0, 180, 0), 1).OnComplete(()=> { oldPlayerRot = Player.transform.rotation; });
        Tweener.Ins.OneWay(Player.transform,PodSeqHolder.position, 1f, 0, false);
        // If DataManager reports the player as crouched, PlayerBehaviorTut is asked to end the
        // crouch before the collar sequence starts.
        if (DataManager.Ins.playerCrouch)
        {
            PlayerBehaviorTut.Ins.Crouching(false);
        }
        mainCam.transform.parent = CamHelper.transform;
        Destroy(podTrigger);
        StartCoroutine("AllBoundCollar");
    }
    
    /// <summary>
    /// Also used as the OnComplete callback of the wipe tween in TutorialStart, so it can run from
    /// either path.
    /// </summary>
    void BagDestroy()
    {
        Destroy(wipe);
    }

    /// <summary>
    /// Public coroutine, so callers must run it through StartCoroutine; its caption follows 2 s
    /// after it starts.
    /// </summary>
    public IEnumerator ElevatorInteract()
    {
        yield return new WaitForSeconds(2f);
        AudioManager.Ins.PlaySound(1,13, 2);
        StartCoroutine(TutorialCC("Please enter the elevator to begin testing.", 3));
    }

    public void HallEnter()
    {
        StartCoroutine("ElevatorDespawn");
    }

    /// <summary>
    /// Sets the completion flag itself as well, so calling this directly, rather than through
    /// EnterGame, still marks the tutorial complete before the scene is replaced.
    /// </summary>
    public void LevelJump()
    {
        StaticDataManager.Ins.tutorialComplete = true;
        SceneManager.LoadScene("LoadMain",LoadSceneMode.Single);
    }

    private void Update()
    {
        // Either key triggers a skip, but only while noSkip is false. Setting noSkip straight away
        // means the skip coroutine starts once.
        if ((!noSkip && Input.GetKeyDown(KeyCode.Space)) || (!noSkip && Input.GetKeyDown(KeyCode.Joystick1Button4)))
        {
            noSkip = true;
            StopCoroutine("TutorialStart");
            StopCoroutine("IntroCC");
            StartCoroutine("TutorialSkip");
        }
    }
}
