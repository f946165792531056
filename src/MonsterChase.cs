/*
 * Moves a NavMeshAgent monster between patrol, chase and hide-search behaviour. Each Update feeds
 * the agent the current goal and speed. PlayerCheck then decides from a NavMesh raycast and a
 * height difference whether the player is in sight, and MoveSpeedSet switches animation, sound and
 * speed once per state change. Chase counts down a ten-second timer that sight keeps refilling,
 * and hiding sends the monster back to its last patrol node. Patrol goals come from PickNode using
 * the node set stored in DataManager, and trigger contacts with nodes advance the patrol or record
 * a nearby hiding spot. The public kill, attack and scare methods stop the monster and hand the
 * death sequence to other managers.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.FirstPerson;
using DG.Tweening;

public class MonsterChase : MonoBehaviour {

    public static MonsterChase Ins;

    public Transform player;
    public Transform[] points;
    public Transform[] miniNodeQ1;
    public Transform[] miniNodeQ2;
    public Transform[] miniNodeQ3;
    public Transform[] miniNodeQ4;
    public Transform goal;
    public bool isOnMiniNav;

    public int index;
    /// <summary>
    /// Last index PickNode accepted; it is shared by all node sets, so after a set change the new
    /// set also avoids that number once.
    /// </summary>
    public int oldIndex;
    public bool onNode;
    public bool PlayerSight;

    public float speed;

    public bool chaseOn;
    bool playerDeath;
    public bool deathDist;

    /// <summary>
    /// Seconds left in a chase; PlayerCheck refills it to 10 on every frame of sight, and Chase
    /// ends the chase once it runs out.
    /// </summary>
    public float chaseTime = 10;

    /// <summary>
    /// Last patrol node chosen; the monster returns here when the player hides or a hide check
    /// resets.
    /// </summary>
    public Transform oldNode;

    bool isWalking;
    public bool hideProximity;

    public GameObject headBone;

    public AudioSource[] monsterSound;

    public GameObject monsterAnim;

    public int nodeset;
    NavMeshHit navHit;
    bool cantsee;
    public bool looking;
    bool hideDeath;
    public bool canHideCheck;
    bool playExternalSound;
    Transform hideMove;
    bool hideAch;
    private void Awake()
    {
        Ins = this;
    }

    /// <summary>
    /// Needs DataManager.Ins to be ready by Start, since the stored node set decides which node
    /// array the patrol uses; the monster begins walking at speed 3.5.
    /// </summary>
    void Start ()
    {
        nodeset = DataManager.Ins.nodeSet;
        speed = 3.5f;
        PickNode(nodeset);
        isWalking = true;
        monsterAnim.GetComponent<Animator>().SetTrigger("Walk");
        if(StaticDataManager.Ins.bigHead == true)
        {
            SetBigHead();
        }
    }

    /// <summary>
    /// While the player hides, sends the monster back to its patrol node, except when it is next to
    /// a hide node, where the current goal is kept; sight is cleared either way.
    /// </summary>
    public void PlayerHiding()
    {
        if(goal != oldNode)
        {
            if (hideProximity == false)
            {
                goal = oldNode;
            }
        }
        PlayerSight = false;
        InteractController.Ins.monsterCanSee = false;
    }

    public void SetBigHead()
    {
        transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        headBone.transform.localScale = new Vector3(2.85f, 2.85f, 2.85f);
        monsterSound[0].pitch = 2f;
        monsterSound[1].pitch = 2f;
        monsterSound[2].pitch = 2f;
    }

    /// <summary>
    /// Runs each frame while chaseOn is set.
    /// </summary>
    public void Chase()
    {
        // playExternalSound latches so the chase cry and running loop start once per chase, and
        // only if the player can see the monster; it clears when the chase times out.
        if(playExternalSound == false)
        {
            if(PlayerBehavior.Ins.canSeeMonster == true)
            {
                if(playerDeath == false)
                {
                    AudioManager.Ins.PlaySound(6, Random.Range(5, 8), 5, false);
                    soundPlay("Running");
                    playExternalSound = true;
                }
            }
        }



        // Once the timer passes zero, the small negative remainder rounds to 0. For example, 0.01
        // s left minus a 0.016 s frame gives -0.006, which ends the chase, restores 10 seconds and
        // picks a fresh patrol node.
        if (chaseTime > 0)
        {
            chaseTime -= Time.deltaTime;
        }
        else if(Mathf.Round(chaseTime) == 0)
        {
            chaseOn = false;
            chaseTime = 10;
            PickNode(nodeset);
            playExternalSound = false;
        }
    }
	
    /// <summary>
    /// Chooses a random node from the array for the given set: 0 is the main points, 1 to 4 the
    /// quadrant sets. Random.Range excludes its upper bound, so every slot is reachable. An index
    /// equal to the previous one triggers another recursive pick until a different one comes up,
    /// and any other set value leaves goal unchanged.
    /// </summary>
    public void PickNode(int set)
    {
        switch (set)
        {
            case 0:
                index = Random.Range(0, points.Length);
                if (index != oldIndex)
                {
                    goal = points[index];
                    oldNode = points[index];
                    oldIndex = index;
                    onNode = true;
                }
                else
                {
                    PickNode(nodeset);
                }
                break;
            case 1:
                index = Random.Range(0, miniNodeQ1.Length);
                if (index != oldIndex)
                {
                    goal = miniNodeQ1[index];
                    oldNode = miniNodeQ1[index];
                    oldIndex = index;
                    onNode = true;
                }
                else
                {
                    PickNode(nodeset);
                }
                break;
            case 2:
                index = Random.Range(0, miniNodeQ2.Length);
                if (index != oldIndex)
                {
                    goal = miniNodeQ2[index];
                    oldNode = miniNodeQ2[index];
                    oldIndex = index;
                    onNode = true;
                }
                else
                {
                    PickNode(nodeset);
                }
                break;
            case 3:
                index = Random.Range(0, miniNodeQ3.Length);
                if (index != oldIndex)
                {
                    goal = miniNodeQ3[index];
                    oldNode = miniNodeQ3[index];
                    oldIndex = index;
                    onNode = true;
                }
                else
                {
                    PickNode(nodeset);
                }
                break;
            case 4:
                index = Random.Range(0, miniNodeQ4.Length);
                if (index != oldIndex)
                {
                    goal = miniNodeQ4[index];
                    oldNode = miniNodeQ4[index];
                    oldIndex = index;
                    onNode = true;
                }
                else
                {
                    PickNode(nodeset);
                }
                break;
        }
    }

    /// <summary>
    /// NavMesh.Raycast returns true when the navmesh blocks the straight path to the player, so
    /// cantsee false means a clear line across all areas (mask -1). The player must also be within
    /// 1.5 units of height, so a player far above or below does not count as seen.
    /// </summary>
    void PlayerCheck()
    {
        cantsee = NavMesh.Raycast(transform.position, player.position, out navHit, -1);
        Debug.DrawLine(transform.position, player.position, cantsee ? Color.red : Color.green);
        if (cantsee == false && DataManager.Ins.isHiding == false)
        {
            if (Mathf.Abs(transform.position.y - player.position.y) < 1.5f)
            {
                // On the first frame of sight both blocks run: this one starts the chase and
                // counts the sighting once in DataManager.seen, and the next refills the timer.
                if (chaseOn == false)
                {
                    PlayerSight = true;
                    InteractController.Ins.monsterCanSee = true;
                    chaseOn = true;
                    DataManager.Ins.seen += 1;
                }
                if(chaseOn == true)
                {
                    // chaseTime + (10 - chaseTime) is simply 10; for example 3.2 + 6.8 = 10.
                    chaseTime = chaseTime + (10 - chaseTime);
                    PlayerSight = true;
                }
            }
        }
        // A blocked view or hiding clears sight every frame but leaves chaseOn alone, so the chase
        // continues until its timer expires.
        if(cantsee == true || DataManager.Ins.isHiding == true)
        {
            PlayerSight = false;
            InteractController.Ins.monsterCanSee = false;
        }
    }

    /// <summary>
    /// Makes KillCheck take effect at most once.
    /// </summary>
    bool kCheck;

    /// <summary>
    /// Kills only when the player is in sight and not hiding. It freezes the agent, then picks
    /// PreDeath(1) if the player can see the monster, otherwise PreDeath(2).
    /// </summary>
    public void KillCheck()
    {
        print("made to kill check");
        if (PlayerSight == true && DataManager.Ins.isHiding == false && playerDeath == false && kCheck == false)
        {
            print("Kill check met");
            playerDeath = true;
            PlayerBehavior.Ins.monsterDeath();
            speed = 0f;
            gameObject.GetComponent<NavMeshAgent>().velocity = Vector3.zero;
            gameObject.GetComponent<NavMeshAgent>().isStopped = true;
            if (PlayerBehavior.Ins.canSeeMonster == true)
            {
                CamManager.Ins.PreDeath(1);
            }
            else if (PlayerBehavior.Ins.canSeeMonster == false)
            {
                CamManager.Ins.PreDeath(2);
            }
            kCheck = true;
        }
    }

    /// <summary>
    /// Two hide-kill variants. After opening the hiding spot, each waits, locks player movement and
    /// rotation, sets the HideKill animation, and 0.2 s later parents the game camera to CamHelper
    /// before starting the death screen. Variant 1 waits 0.5 s and plays clip 10 twice; variant 2
    /// waits 0.6 s and plays clip 11 once. They pass different first values to Death.
    /// </summary>
    IEnumerator HideAttackTimer(int key)
    {
        HideSystemController.Ins.OpenForAttack();
        switch (key)
        {

            case 1:
                AudioManager.Ins.PlaySound(8, 10, 5, false);
                yield return new WaitForSeconds(0.5f);
                player.gameObject.GetComponent<FirstPersonController>().CanMove = false;
                player.gameObject.GetComponent<FirstPersonController>().CanRotate = false;
                monsterAnim.GetComponent<Animator>().SetInteger("HideKill", 1);
                PlayerBehavior.Ins.HideDeath(1);
                AudioManager.Ins.PlaySound(8, 10, 5, false);
                yield return new WaitForSeconds(0.2f);
                CamManager.Ins.gameCam.transform.parent = CamManager.Ins.CamHelper;
                CamManager.Ins.hideKill = true;
                DataManager.Ins.HideDie = true;
                PlayerBehavior.Ins.HideDeath(2);
                InGameUiHandler.Ins.Death(5f, 4f);
                break;

            case 2:
                yield return new WaitForSeconds(0.6f);
                player.gameObject.GetComponent<FirstPersonController>().CanMove = false;
                player.gameObject.GetComponent<FirstPersonController>().CanRotate = false;
                monsterAnim.GetComponent<Animator>().SetInteger("HideKill", 2);
                PlayerBehavior.Ins.HideDeath(1);
                AudioManager.Ins.PlaySound(8, 11, 5, false);
                yield return new WaitForSeconds(0.2f);
                CamManager.Ins.gameCam.transform.parent = CamManager.Ins.CamHelper;
                CamManager.Ins.hideKill = true;
                DataManager.Ins.HideDie = true;
                PlayerBehavior.Ins.HideDeath(2);
                InGameUiHandler.Ins.Death(4f, 4f);
                break;
        }
    }

    /// <summary>
    /// Runs on a coroutine so the waits inside HideAttackTimer do not hold up the caller.
    /// </summary>
    public void HideAttack(int key)
    {
        StartCoroutine(HideAttackTimer(key));
    }

    /// <summary>
    /// Only anim 1 is handled; other values do nothing.
    /// </summary>
    public void Attack(int anim)
    {
        switch (anim)
        {
            case 1:
                monsterAnim.GetComponent<Animator>().SetInteger("Attack", 1);
                AudioManager.Ins.PlaySound(8, 8, 5, false);
                InGameUiHandler.Ins.Death(3, 4f);
                break;
        }
    }

    public void JumpScare(int anim)
    {
        switch (anim)
        {
            case 1:
                monsterAnim.GetComponent<Animator>().SetInteger("Jump", 1);
                AudioManager.Ins.PlaySound(8, 9, 5, false);
                InGameUiHandler.Ins.Death(2.5f, 4f);
                break;
        }
    }

    /// <summary>
    /// Loops the chosen monster clip on channel 8; unknown keys play nothing.
    /// </summary>
    void soundPlay(string key)
    {
        switch (key)
        {
            case "Walking":
                AudioManager.Ins.PlaySound(8, 2, 5, true);
                break;
            case "Running":
                AudioManager.Ins.PlaySound(8, 1, 5, true);
                break;
            case "Idle":
                AudioManager.Ins.PlaySound(8, 0, 5, true);
                break;
        }
    }

    /// <summary>
    /// Latches for MoveSpeedSet, so each state's triggers and sound start once on entry rather than
    /// every frame.
    /// </summary>
    bool running;
    bool walking;
    bool idling;
    bool chaseTriggered;

    /// <summary>
    /// Picks one of three states. Running applies in the puzzle room or during a chase. Walking
    /// applies when none of puzzle room, sight, chase or hide check hold. Looking applies when the
    /// player hides with canHideCheck set outside the puzzle room. Mathf.Lerp with t of 1 returns
    /// the target exactly, so speed becomes 9 or 3.5 at once.
    /// </summary>
    void MoveSpeedSet()
    {
        if (PlayerBehavior.Ins.inPuzzleRoom == true || chaseOn == true)
        {
            if (running == false)
            {
                isWalking = false;
                speed = Mathf.Lerp(speed, 9, 1f);
                soundPlay("Running");
                monsterAnim.GetComponent<Animator>().SetTrigger("Run");
                monsterAnim.GetComponent<Animator>().ResetTrigger("Walk");
                monsterAnim.GetComponent<Animator>().ResetTrigger("Idle");
                running = true;
                walking = false;
                looking = false;
            }
        }
        if (PlayerBehavior.Ins.inPuzzleRoom == false && PlayerSight == false && chaseOn == false && canHideCheck == false)
        {
            if(walking == false)
            {
                isWalking = true;
                speed = Mathf.Lerp(speed, 3.5f, 1f);
                soundPlay("Walking");
                monsterAnim.GetComponent<Animator>().SetTrigger("Walk");
                monsterAnim.GetComponent<Animator>().ResetTrigger("Idle");
                monsterAnim.GetComponent<Animator>().ResetTrigger("Run");
                walking = true;
                running = false;
                looking = false;
            }      
        }
        if (PlayerBehavior.Ins.inPuzzleRoom == false && DataManager.Ins.isHiding == true && canHideCheck == true)
        {
            // Looking stops the agent, then turns and slides the monster onto hideMove over one
            // second. hideMove is set in OnTriggerEnter, so this state relies on a hide node
            // having been entered first.
            if (looking == false)
            {
                AudioManager.Ins.PlaySound(6, Random.Range(3, 5), 5, false);
                isWalking = false;
                speed = 0;
                gameObject.GetComponent<NavMeshAgent>().velocity = Vector3.zero;
                gameObject.GetComponent<NavMeshAgent>().isStopped = true;
                soundPlay("Idle");
                monsterAnim.GetComponent<Animator>().SetTrigger("Idle");
                monsterAnim.GetComponent<Animator>().ResetTrigger("Walk");
                monsterAnim.GetComponent<Animator>().ResetTrigger("Run");
                transform.DORotate(new Vector3(0, hideMove.transform.eulerAngles.y, 0), 1, RotateMode.Fast);
                transform.DOMove(new Vector3(hideMove.transform.position.x, transform.position.y, hideMove.transform.position.z), 1);
                looking = true;
            }
        }
    }

    /// <summary>
    /// Returns from a hide check to patrol. It aims at oldNode, restarts the agent with a small
    /// forward velocity, and sets the walking latch directly so MoveSpeedSet does not replay the
    /// walk start.
    /// </summary>
    public void HideCheckReset()
    {
        goal = oldNode;
        gameObject.GetComponent<NavMeshAgent>().velocity = Vector3.forward;
        gameObject.GetComponent<NavMeshAgent>().isStopped = false;
        isWalking = true;
        speed = Mathf.Lerp(speed, 3.5f, 1f);
        soundPlay("Walking");
        monsterAnim.GetComponent<Animator>().SetTrigger("Walk");
        monsterAnim.GetComponent<Animator>().ResetTrigger("Idle");
        monsterAnim.GetComponent<Animator>().ResetTrigger("Run");
        walking = true;
        running = false;
        looking = false;
    }

    /// <summary>
    /// Reaching the current goal node advances the patrol, but not while the player is in sight,
    /// when goal is the player. Both hide node names are handled the same way and only count when
    /// the player is within 8 units.
    /// </summary>
    void OnTriggerEnter(Collider collide)
    {
        if(PlayerSight == false)
        {
            if (collide.transform == goal)
            {
                PickNode(nodeset);
            }
        }
        if(collide.gameObject.name == "HideAnimNode" && collide.gameObject.tag == "monsterOnly")
        {
            if(PlayerBehavior.Ins.dist <= 8)
            {
                hideProximity = true;
                hideMove = collide.transform;
            }
   
        }
        if (collide.gameObject.name == "HideAnimNode1" && collide.gameObject.tag == "monsterOnly")
        {
            if (PlayerBehavior.Ins.dist <= 8)
            {
                hideProximity = true;
                hideMove = collide.transform;
            }
        }
    }

    /// <summary>
    /// Leaving a hide node forgets it. If the player is hiding within 8 units at that moment,
    /// DataManager.HideSpot is set, once only, guarded by hideAch.
    /// </summary>
    void OnTriggerExit(Collider collide)
    {
        if (collide.gameObject.name == "HideAnimNode" && collide.gameObject.tag == "monsterOnly")
        {
            hideProximity = false;
            hideMove = null;
            if (hideAch == false)
            {
                if (DataManager.Ins.isHiding == true)
                {
                    if (PlayerBehavior.Ins.dist <= 8)
                    {
                        hideAch = true;
                        DataManager.Ins.HideSpot = true;
                    }
                }
            }
        }
        if (collide.gameObject.name == "HideAnimNode1" && collide.gameObject.tag == "monsterOnly")
        {
            hideProximity = false;
            hideMove = null;
            if (hideAch == false)
            {
                if (DataManager.Ins.isHiding == true)
                {
                    if (PlayerBehavior.Ins.dist <= 8)
                    {
                        hideAch = true;
                        DataManager.Ins.HideSpot = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The destination is taken from goal before the checks below, so a goal change made later in
    /// this frame reaches the agent next frame. goal must be non-null, which PickNode in Start
    /// provides for node sets 0 to 4.
    /// </summary>
    private void Update()
    {
        NavMeshAgent nav = GetComponent<NavMeshAgent>();
        nav.destination = goal.position;
        nav.speed = speed;
        PlayerCheck();
        MoveSpeedSet();

        if (chaseOn == true)
        {
            Chase();
        }
        // While the player is in sight the goal is the player. A walking monster switches to the
        // run animation once, and later frames just hold speed at 9.
        if (PlayerSight == true)
        {
            goal = player;
            if(playerDeath == false)
            {
                if (isWalking == true)
                {
                    speed = Mathf.Lerp(speed, 9, 1f);
                    monsterAnim.GetComponent<Animator>().SetTrigger("Run");
                    monsterAnim.GetComponent<Animator>().ResetTrigger("Walk");
                    monsterAnim.GetComponent<Animator>().ResetTrigger("Idle");
                    isWalking = false;
                }
                else
                {
                    speed = 9f;
                }
            }
            onNode = false;
        }
        if (DataManager.Ins.isHiding == true)
        {
            PlayerHiding();
        }
    }
}
