/*
 * Keeps the whole run's state in one object that survives scene loads and is reached as
 * DataManager.Ins. That state covers puzzle progress and door choices, terminal switches,
 * collectables, world flags, player settings and run statistics. The achievement properties are
 * one-way latches: the first assignment sets the matching underscore field and reports an id to
 * SteamHandler, and later assignments do nothing. Update adds to runTime until endTimer is set,
 * and AssignComp records finished puzzles into the first free slot of puzzleComp.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{

    public static DataManager Ins;


    //Room Puzzles
    public bool MainDoorPuzzleComplete;

    public bool PuzzleRoom1Complete;
    public bool p1doorChoice;

    public bool PuzzleRoom2Complete;
    public bool p2doorChoice;

    public bool PuzzleRoom3Complete;
    public bool p3doorChoice;

    public bool PuzzleRoom4Complete;
    public bool p4doorChoice;

    public int p1doornum;
    public int p2doornum;
    public int p3doornum;
    public int p4doornum;



    //Terminal Puzzle
    public int activePuzzle;

    public bool allComplete;

    /// <summary>
    /// A slot counts as free only when it holds the exact string "empty". AssignComp writes into
    /// slots 0 to 3, so the array needs at least four entries prepared that way.
    /// </summary>
    public string[] puzzleComp;

    public int nodeSet;

    public bool TerminalSwitchesOn;
    public bool TerminalDoorSolve;

    public bool TermSwitch1;
    public bool TermSwitch2;
    public bool TermSwitch3;
    public bool TermSwitch4;

    //This is for steam achievements
    //Achievements
    public bool _hasFlashLight;
    public bool _turboButton;
    public bool _tutorialDone;
    public bool _hide;
    public bool _lightOn;
    public bool _EEdev;
    public bool _die;
    public bool _beatGame;
    public bool _cardCollect;
    public bool _hideDie;
    public bool _shurin;
    public bool _amada;
    public bool _wilrem;
    public bool _ark;
    public bool _stayDown;
    public bool _noCharge;
    public bool _cleanRun;
    public bool _pButtons;
    public bool _noSee;
    public bool _cheat;
    public bool canNotBePaused;

    /// <summary>
    /// The assigned value is ignored: any assignment, even false, sets _hasFlashLight to true and
    /// reports achievement 1 the first time, and does nothing after that. Because the underscore
    /// fields are public, writing one directly skips the report, and a field that is already true
    /// keeps its property from ever reporting.
    /// </summary>
    public bool HasFlashLight
    {
        get { return _hasFlashLight; }
        set
        {
            if (!_hasFlashLight)
            {
                _hasFlashLight = true;
                SteamHandler.Ins.ChangeAchievementState(1);
            }
        }
    }

    public bool TurboButton
    {
        get { return _turboButton; }
        set
        {
            if (!_turboButton)
            {
                _turboButton = true;
                SteamHandler.Ins.ChangeAchievementState(2);
            }
        }
    }

    public bool TutorialDone
    {
        get { return _tutorialDone; }
        set
        {
            if (!_tutorialDone)
            {
                _tutorialDone = true;
                SteamHandler.Ins.ChangeAchievementState(5);
            }
        }
    }

    /// <summary>
    /// Latches _lightOn, which is separate from the flashlightOn field further down; it only
    /// records that the light was switched on at least once.
    /// </summary>
    public bool FlashLightOn
    {
        get { return _lightOn; }
        set
        {
            if (!_lightOn)
            {
                _lightOn = true;
                SteamHandler.Ins.ChangeAchievementState(4);
            }
        }
    }

    /// <summary>
    /// Achievement ids do not follow declaration order: HideSpot reports 3, while FlashLightOn
    /// reports 4 and TutorialDone reports 5.
    /// </summary>
    public bool HideSpot
    {
        get { return _hide; }
        set
        {
            if (!_hide)
            {
                _hide = true;
                SteamHandler.Ins.ChangeAchievementState(3);
            }

        }
    }

    /// <summary>
    /// EEdev reports id 20, the highest; ids 6 to 19 follow in order from Die through Cheat.
    /// </summary>
    public bool EEdev
    {
        get { return _EEdev; }
        set
        {
            if (!_EEdev)
            {
                _EEdev = true;

                SteamHandler.Ins.ChangeAchievementState(20);
            }
        }
    }

    public bool Die
    {
        get { return _die; }
        set
        {
            if (!_die)
            {
                _die = true;

                SteamHandler.Ins.ChangeAchievementState(6);
            }
        }
    }

    public bool BeatGame
    {
        get { return _beatGame; }
        set
        {
            if (!_beatGame)
            {
                _beatGame = true;

                SteamHandler.Ins.ChangeAchievementState(7);
            }
        }
    }

    public bool CardCollect
    {
        get { return _cardCollect; }
        set
        {
            if (!_cardCollect)
            {
                _cardCollect = true;

                SteamHandler.Ins.ChangeAchievementState(8);
            }
        }
    }

    public bool HideDie
    {
        get { return _hideDie; }
        set
        {
            if (!_hideDie)
            {
                _hideDie = true;

                SteamHandler.Ins.ChangeAchievementState(9);
            }
        }
    }

    public bool Shurin
    {
        get { return _shurin; }
        set
        {
            if (!_shurin)
            {
                _shurin = true;

                SteamHandler.Ins.ChangeAchievementState(10);
            }
        }
    }

    public bool Amada
    {
        get { return _amada; }
        set
        {
            if (!_amada)
            {
                _amada = true;

                SteamHandler.Ins.ChangeAchievementState(11);
            }
        }
    }

    public bool Wilrem
    {
        get { return _wilrem; }
        set
        {
            if (!_wilrem)
            {
                _wilrem = true;

                SteamHandler.Ins.ChangeAchievementState(12);
            }
        }
    }

    public bool Ark
    {
        get { return _ark; }
        set
        {
            if (!_ark)
            {
                _ark = true;

                SteamHandler.Ins.ChangeAchievementState(13);
            }
        }
    }

    public bool StayDown
    {
        get { return _stayDown; }
        set
        {
            if (!_stayDown)
            {
                _stayDown = true;

                SteamHandler.Ins.ChangeAchievementState(14);
            }
        }
    }

    public bool NoCharge
    {
        get { return _noCharge; }
        set
        {
            if (!_noCharge)
            {
                _noCharge = true;

                SteamHandler.Ins.ChangeAchievementState(15);
            }
        }
    }

    public bool CleanRun
    {
        get { return _cleanRun; }
        set
        {
            if (!_cleanRun)
            {
                _cleanRun = true;

                SteamHandler.Ins.ChangeAchievementState(16);
            }
        }
    }

    public bool PButtons
    {
        get { return _pButtons; }
        set
        {
            if (!_pButtons)
            {
                _pButtons = true;

                SteamHandler.Ins.ChangeAchievementState(17);
            }
        }
    }

    public bool NoSee
    {
        get { return _noSee; }
        set
        {
            if (!_noSee)
            {
                _noSee = true;

                SteamHandler.Ins.ChangeAchievementState(18);
            }
        }
    }

    public bool Cheat
    {
        get { return _cheat; }
        set
        {
            if (!_cheat)
            {
                _cheat = true;

                SteamHandler.Ins.ChangeAchievementState(19);
            }
        }
    }








    //Player Behaviors
    public int puzzle1choice;
    public int puzzle2choice;
    public int puzzle3choice;
    public int puzzle4choice;
    public bool playerCrouch;
    public bool isHiding;
    public bool noCrouch;
    public float curVol;
    public bool limitFPS;

    //Player Object
    public float flashlightPower;
    public bool flashlightOn;

    //Special Collectables
    public bool keyBase;
    public bool keyPartAmada;
    public bool keyPartShurin;
    public bool keyPartWilrem;
    public bool keyPartArk;
    public bool keyPartCount;
    public bool keyPartEnd;

    //Flags
    public bool monsterOut;
    public bool valve1Turn;
    public bool valve2Turn;
    public bool valve3Turn;
    public bool valve4Turn;
    public bool pressureSolved;
    public bool endPuzzleSolved;
    public bool cardDoorOpen;
    public bool testDoorOpen;
    public bool pDoorOpen;

    //options
    public int scene;

    //stats
    public float runTime;
    public int recharges;
    public int bioReads;

    public int seen;

    public int proximity;

    public int placeboButton;

    public bool hasSaved;

    public bool dying;

    public bool endTimer;

    //End thing
    public int[] endSeq = new int[11];

    /// <summary>
    /// Each Awake overwrites Ins, and DontDestroyOnLoad keeps this object and its state alive
    /// across SceneManager.LoadScene calls.
    /// </summary>
    void Awake()
    {
        Ins = this;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// GetComponentInParent checks this GameObject's own components first, so it returns this
    /// object's Transform and the manager destroys itself, discarding all state held here.
    /// </summary>
    public void Death()
    {
        GameObject toDestroy = GetComponentInParent<Transform>().gameObject;
        Destroy(toDestroy);

    }

    /// <summary>
    /// Fills the first slot still equal to "empty"; with all four slots taken the name is dropped,
    /// and the same name can be stored twice. For example, with slots ["A", "empty", "empty",
    /// "empty"], AssignComp("B") writes slot 1.
    /// </summary>
    public void AssignComp(string name)
    {
        if (puzzleComp[0] == "empty")
        {
            puzzleComp[0] = name;
        }
        else if (puzzleComp[1] == "empty")
        {
            puzzleComp[1] = name;
        }
        else if (puzzleComp[2] == "empty")
        {
            puzzleComp[2] = name;
        }
        else if (puzzleComp[3] == "empty")
        {
            puzzleComp[3] = name;
        }
    }

    void Update()
    {
        if (!endTimer)
        {
            // Uses the scaled frame time, so runTime does not advance while Time.timeScale is 0
            // and stops for good once endTimer is true; at 60 fps it gains about 0.0167 per frame.
            runTime += Time.deltaTime;
        }
    }
}
