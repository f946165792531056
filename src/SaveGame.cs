/*
 * Saves the player's pose, stats and achievement flags into one AES-encrypted QuickSave root named
 * "Elog", and adds the main level's monster, puzzle, door, key and valve state when the current
 * scene is 3. Loading happens in two steps. LoadScene reads only the saved scene number and opens
 * the matching loader scene. LoadData then copies the saved values into DataManager and the other
 * singletons' Ins fields, and calls each component's load method so the world matches the restored
 * flags. Every method sets the same security mode and password on the shared settings object
 * before it opens the root, and all of them depend on Start having created that object first.
 */
using UnityEngine;
using CI.QuickSave;

using UnityEngine.SceneManagement;

public class SaveGame : MonoBehaviour
{
    /// <summary>
    /// Assigned in each instance's Start, so the instance that started last is the one other
    /// scripts reach through this field.
    /// </summary>
    public static SaveGame Ins;
    
    /// <summary>
    /// SaveData reads the position and rotation from these transforms, and LoadData writes them
    /// back, but only when the scene is 3.
    /// </summary>
    public GameObject player;
    public GameObject monster;
    
    //keys
    public QuickSaveSettings settings;
    
    void Start()
    {
        // Set in Start rather than Awake, so scripts whose Awake runs before this Start still see
        // the previous value or null.
        Ins = this;
        
        //settings
        settings = new QuickSaveSettings();
    }
    
    
    /// <summary>
    /// Takes whatever values DataManager and the named singletons hold at the moment of the call,
    /// in two commits to the same root. The first commit holds the universal fields and runs on
    /// every call. The second holds the main-level fields and runs only when scene is 3. A state
    /// that a component has not yet pushed into these fields is not saved.
    /// </summary>
    public void SaveData()
    {
        // Must match the settings used in LoadData and LoadScene, otherwise the readers cannot
        // decrypt the root this writes.
        settings.SecurityMode = SecurityMode.Aes;
        settings.Password = "SAVE_PASSWORD_PLACEHOLDER";
        
        // Each key string must match its Read key exactly, since the reader finds values by name.
        // The player's pose is written on every scene but read back only on scene 3. "DM-scene" is
        // the value LoadScene uses to choose the loader scene. curVol and limitFPS are also
        // written here, but LoadData restores them only in its scene 3 branch.
        QuickSaveWriter.Create("Elog", settings)
            .Write("PPos", player.transform.position)
            .Write("PRot", player.transform.rotation)
            .Write("_hasFlashLight", DataManager.Ins._hasFlashLight)
            .Write("_lightOn", DataManager.Ins._lightOn)
            .Write("curVol", DataManager.Ins.curVol)
            .Write("limitFPS", DataManager.Ins.limitFPS)
            .Write("playerCrouch", DataManager.Ins.playerCrouch)
            .Write("DM-scene", DataManager.Ins.scene)
            
            .Write("_EEdev", DataManager.Ins._EEdev)
            .Write("runTime", DataManager.Ins.runTime)
            .Write("_die", DataManager.Ins._die)
            .Write("_beatGame", DataManager.Ins._beatGame)
            .Write("_cardCollect", DataManager.Ins._cardCollect)
            .Write("_hideDie", DataManager.Ins._hideDie)
            .Write("_shurin", DataManager.Ins._shurin)
            .Write("_amada", DataManager.Ins._amada)
            .Write("_wilrem", DataManager.Ins._wilrem)
            .Write("_ark", DataManager.Ins._ark)
            .Write("_stayDown", DataManager.Ins._stayDown)
            .Write("_noCharge", DataManager.Ins._noCharge)
            .Write("_cleanRun", DataManager.Ins._cleanRun)
            .Write("_pButtons", DataManager.Ins._pButtons)
            .Write("_noSee", DataManager.Ins._noSee) 
            .Write("_cheat", DataManager.Ins._cheat)
            
            .Write("placeboButton", DataManager.Ins.placeboButton)
            .Write("proximity", DataManager.Ins.proximity)
            .Write("bioReads", DataManager.Ins.bioReads)
            .Write("seen", DataManager.Ins.seen)
            .Write("recharges", DataManager.Ins.recharges)
            
            .Write("_turboButton", DataManager.Ins._turboButton)
            .Write("_tutorialDone", DataManager.Ins._tutorialDone)
            .Write("_hide", DataManager.Ins._hide)            
            .Write("flashlightOn", DataManager.Ins.flashlightOn)
            
            .Commit();
        
        // Scene 3 is the only value for which the monster pose and the puzzle, terminal, key,
        // valve and final-door keys are written.
        if(DataManager.Ins.scene == 3)
        {
            // PbuttonsManager, HideSystemController, DoorControllerPuzzle, PlayerBehavior and
            // KeyCardManager are reached through their Ins fields without a null check, so each
            // must have an instance in this scene. The pressed and puzzleComp arrays are written
            // whole, under a single key each.
            QuickSaveWriter.Create("Elog", settings)
            .Write("MPos", monster.transform.position)
            .Write("MRot", monster.transform.rotation)
            
            .Write("PBpressed", PbuttonsManager.Ins.pressed)
            .Write("prevDoor", HideSystemController.Ins.prevDoorName)
            .Write("MainDoorPuzzleComplete", DataManager.Ins.MainDoorPuzzleComplete)
            .Write("PuzzleRoom1Complete", DataManager.Ins.PuzzleRoom1Complete)
            .Write("p1doorChoice", DataManager.Ins.p1doorChoice)
            .Write("PuzzleRoom2Complete", DataManager.Ins.PuzzleRoom2Complete)
            .Write("p2doorChoice", DataManager.Ins.p2doorChoice)
            .Write("PuzzleRoom3Complete", DataManager.Ins.PuzzleRoom3Complete)
            .Write("p3doorChoice", DataManager.Ins.p3doorChoice) 
            .Write("PuzzleRoom4Complete", DataManager.Ins.PuzzleRoom4Complete)  
            .Write("p4doorChoice", DataManager.Ins.p4doorChoice) 
            .Write("nodeSet", DataManager.Ins.nodeSet)
            .Write("TerminalDoorSolve", DataManager.Ins.TerminalDoorSolve)
            .Write("TerminalSwitchesOn", DataManager.Ins.TerminalSwitchesOn)
            .Write("TermSwitch1", DataManager.Ins.TermSwitch1)
            .Write("TermSwitch2", DataManager.Ins.TermSwitch2)
            .Write("TermSwitch3", DataManager.Ins.TermSwitch3)
            .Write("TermSwitch4", DataManager.Ins.TermSwitch4)
            .Write("puzzle1choice", DataManager.Ins.puzzle1choice)
            .Write("puzzle2choice", DataManager.Ins.puzzle2choice)
            .Write("puzzle3choice", DataManager.Ins.puzzle3choice)
            .Write("puzzle4choice", DataManager.Ins.puzzle4choice) 
            .Write("p1doornum", DataManager.Ins.p1doornum)
            .Write("p2doornum", DataManager.Ins.p2doornum) 
            .Write("p3doornum", DataManager.Ins.p3doornum) 
            .Write("p4doornum", DataManager.Ins.p4doornum)
            .Write("activePuzzle", DataManager.Ins.activePuzzle)
            .Write("allComplete", DataManager.Ins.allComplete)
            .Write("isHiding", DataManager.Ins.isHiding)
            .Write("noCrouch", DataManager.Ins.noCrouch)
            .Write("flashlightPower", DataManager.Ins.flashlightPower)
            .Write("keyBase", DataManager.Ins.keyBase)
            .Write("keyPartAmada", DataManager.Ins.keyPartAmada)           
            .Write("keyPartShurin", DataManager.Ins.keyPartShurin)
            .Write("keyPartWilrem", DataManager.Ins.keyPartWilrem)
            .Write("keyPartArk", DataManager.Ins.keyPartArk)
            .Write("keyPartCount", DataManager.Ins.keyPartCount)
            .Write("keyPartEnd", DataManager.Ins.keyPartEnd) 
            .Write("monsterOut", DataManager.Ins.monsterOut)
            .Write("valve1Turn", DataManager.Ins.valve1Turn)
            .Write("valve2Turn", DataManager.Ins.valve2Turn)
            .Write("valve3Turn", DataManager.Ins.valve3Turn)
            .Write("valve4Turn", DataManager.Ins.valve4Turn)
            .Write("pressureSolved", DataManager.Ins.pressureSolved)
            .Write("endPuzzleSolved", DataManager.Ins.endPuzzleSolved)
            .Write("cardDoorOpen", DataManager.Ins.cardDoorOpen)
            .Write("testDoorOpen", DataManager.Ins.testDoorOpen)
            .Write("pDoorOpen", DataManager.Ins.pDoorOpen)
            .Write("ledkey", DoorControllerPuzzle.Ins.ledKey)
            .Write("timerValue", PlayerBehavior.Ins.timerValue)
            .Write("puzzleComp", DataManager.Ins.puzzleComp)
            .Write("cardDestroyed", KeyCardManager.Ins.cardDestroyed)
            .Commit();
        }
    }
    
    
    /// <summary>
    /// Does nothing when no "Elog" root exists. Otherwise it marks hasSaved, restores the universal
    /// flags and counters, and then branches on scene. Scene 4 hands over to PlayerBehaviorEnd.
    /// Scene 3 restores the player and monster poses and replays every finished puzzle, door and
    /// switch through the component that owns it, ending with PlayerBehavior.loadData after all
    /// fields are set. Most steps read a flag and call the component right away, so each flag must
    /// be assigned before its call.
    /// </summary>
    public void LoadData()
    {
        settings.SecurityMode = SecurityMode.Aes;
        settings.Password = "SAVE_PASSWORD_PLACEHOLDER";
        
        // hasSaved is only ever set to true here; when the root is absent it keeps its current
        // value.
        if(QuickSaveRoot.Exists("Elog"))
        {
            DataManager.Ins.hasSaved = true;
            // Opens the root with the AES settings set just above; the keys read below are the
            // ones SaveData wrote.
            var reader = QuickSaveReader.Create("Elog", settings);
            //load universal variables
            
            DataManager.Ins._hasFlashLight = reader.Read<bool>("_hasFlashLight");
            DataManager.Ins._lightOn = reader.Read<bool>("_lightOn");
            DataManager.Ins._turboButton = reader.Read<bool>("_turboButton");
            DataManager.Ins._tutorialDone = reader.Read<bool>("_tutorialDone");
            DataManager.Ins._hide = reader.Read<bool>("_hide");
            
            DataManager.Ins.flashlightOn = reader.Read<bool>("flashlightOn");
            DataManager.Ins.playerCrouch = reader.Read<bool>("playerCrouch");
            // runTime is stored as a float, while the achievement flags below are bools.
            DataManager.Ins.runTime = reader.Read<float>("runTime");
            
            DataManager.Ins._die = reader.Read<bool>("_die");
            DataManager.Ins._beatGame = reader.Read<bool>("_beatGame");
            DataManager.Ins._cardCollect = reader.Read<bool>("_cardCollect");
            DataManager.Ins._hideDie = reader.Read<bool>("_hideDie");
            DataManager.Ins._shurin = reader.Read<bool>("_shurin");
            DataManager.Ins._amada = reader.Read<bool>("_amada");
            DataManager.Ins._wilrem = reader.Read<bool>("_wilrem");
            DataManager.Ins._ark = reader.Read<bool>("_ark");
            DataManager.Ins._stayDown = reader.Read<bool>("_stayDown");
            DataManager.Ins._noCharge = reader.Read<bool>("_noCharge");
            DataManager.Ins._cleanRun = reader.Read<bool>("_cleanRun");
            DataManager.Ins._pButtons = reader.Read<bool>("_pButtons");
            DataManager.Ins._noSee = reader.Read<bool>("_noSee"); 
            DataManager.Ins._cheat = reader.Read<bool>("_cheat");
            
            // These counters are restored as ints, matching the types SaveData wrote.
            DataManager.Ins.placeboButton = reader.Read<int>("placeboButton");
            DataManager.Ins.proximity = reader.Read<int>("proximity");
            DataManager.Ins.bioReads = reader.Read<int>("bioReads");
            DataManager.Ins.seen = reader.Read<int>("seen");
            DataManager.Ins.recharges = reader.Read<int>("recharges");
            
            
            // scene is not read from the file in this method. It holds whatever LoadScene or
            // gameplay last stored, so after LoadScene opened "LoadEnd" it is 4.
            if(DataManager.Ins.scene == 4)
            {
                //class PlayerBehaviorEnd.cs
                PlayerBehaviorEnd.Ins.loadData();
            }
            
            
            // The keys read in this block exist only if SaveData last ran while scene was 3.
            if(DataManager.Ins.scene == 3)
            {
                //load main scene variables
                
                //positions player-and-monster
                player.transform.position = reader.Read<Vector3>("PPos");
                player.transform.rotation = reader.Read<Quaternion>("PRot");
                // The monster pose comes from keys that SaveData writes only on scene 3.
                monster.transform.position = reader.Read<Vector3>("MPos");
                monster.transform.rotation = reader.Read<Quaternion>("MRot");

                //class HideSystemController.cs
                HideSystemController.Ins.prevDoorName = reader.Read<string>("prevDoor");
                // prevDoorName is assigned first so the controller's LoadData acts on the saved
                // door.
                HideSystemController.Ins.LoadData();

                //class DoorControllerPuzzle.cs
                DataManager.Ins.MainDoorPuzzleComplete = reader.Read<bool>("MainDoorPuzzleComplete");
                DoorControllerPuzzle.Ins.ledKey = reader.Read<int>("ledkey");
                // Runs after MainDoorPuzzleComplete and ledKey are restored, so the door progress
                // reflects both.
                DoorControllerPuzzle.Ins.ProgressLoad();
 
                //keyparts
                DataManager.Ins.keyBase = reader.Read<bool>("keyBase");
                // The key parts are restored into DataManager only; no component is called for
                // them here.
                DataManager.Ins.keyPartAmada = reader.Read<bool>("keyPartAmada");
                DataManager.Ins.keyPartShurin = reader.Read<bool>("keyPartShurin");
                DataManager.Ins.keyPartWilrem = reader.Read<bool>("keyPartWilrem");
                DataManager.Ins.keyPartArk = reader.Read<bool>("keyPartArk");
                DataManager.Ins.keyPartCount = reader.Read<bool>("keyPartCount");
                DataManager.Ins.keyPartEnd = reader.Read<bool>("keyPartEnd");


                //class KeyCardManager.cs
                KeyCardManager.Ins.cardDestroyed = reader.Read<bool>("cardDestroyed");
                // LoadData runs when the card still exists and DoneLoad runs when it was
                // destroyed. The second check reads the field again after LoadData has run.
                if(!KeyCardManager.Ins.cardDestroyed)
                {
                    KeyCardManager.Ins.LoadData();
                }
                if(KeyCardManager.Ins.cardDestroyed)
                {
                    KeyCardManager.Ins.DoneLoad();
                }


                //class EasterEggManager.cs
                DataManager.Ins._EEdev = reader.Read<bool>("_EEdev");
                // _EEdev is written on every save but read back only inside this scene 3 branch.
                if(DataManager.Ins._EEdev)
                {
                    EasterEggManager.Ins.DataLoad();
                }

                //class PuzzleRoomController.cs-----------
                //puzzle 1
                DataManager.Ins.PuzzleRoom1Complete = reader.Read<bool>("PuzzleRoom1Complete");
                // doorChoice is read whether or not the room is finished, while p1doornum is read
                // only inside the finished branch.
                DataManager.Ins.p1doorChoice = reader.Read<bool>("p1doorChoice");
                // Replays a finished room 1. AccessObjects[5] tweens by the open offset and moves
                // to layer 0, [9] is activated, and [12] is destroyed. Unity defers Destroy to the
                // end of the frame.
                if(DataManager.Ins.PuzzleRoom1Complete)
                {
                        Tweener.Ins.OneWay(ObjectHolder.Ins.AccessObjects[5].transform,
                        new Vector3(0f, -0.45f, -0.51f), 0.5f, 1 , true);

                        //layer
                        ObjectHolder.Ins.AccessObjects[5].layer = 0;
                        
                        //door
                        ObjectHolder.Ins.AccessObjects[9].SetActive(true);
                        
                        //object
                        Destroy(ObjectHolder.Ins.AccessObjects[12]);
                        
                        DataManager.Ins.p1doornum = reader.Read<int>("p1doornum");
                        // Room n with door number d opens door 2n - 2 + d, so room 1 gives 1 or 2.
                        // If doornum is any other value or doorChoice is false, no door opens.
                        if(DataManager.Ins.p1doorChoice && DataManager.Ins.p1doornum == 1)
                        {
                            //event
                            DoorControllerPuzzle.Ins.Loadopen(1);
                        }
                        else if(DataManager.Ins.p1doorChoice && DataManager.Ins.p1doornum == 2)
                        {
                            //event
                            DoorControllerPuzzle.Ins.Loadopen(2);
                        }
                }
                //puzzle 2
                DataManager.Ins.PuzzleRoom2Complete = reader.Read<bool>("PuzzleRoom2Complete");
                DataManager.Ins.p2doorChoice = reader.Read<bool>("p2doorChoice");
                // Room 2 repeats the room 1 replay using AccessObjects[6] and destroying [13].
                if(DataManager.Ins.PuzzleRoom2Complete)
                {
                        Tweener.Ins.OneWay(ObjectHolder.Ins.AccessObjects[6].transform,
                        new Vector3(0f, -0.45f, -0.51f), 0.5f, 1 , true);

                        //layer
                        ObjectHolder.Ins.AccessObjects[6].layer = 0;
                        
                        //object
                        Destroy(ObjectHolder.Ins.AccessObjects[13]);
                        
                        DataManager.Ins.p2doornum = reader.Read<int>("p2doornum");
                        // In room 2, door number 1 maps to Loadopen(3) and door number 2 maps to
                        // Loadopen(4).
                        if(DataManager.Ins.p2doorChoice && DataManager.Ins.p2doornum == 1)
                        {
                            //event
                            DoorControllerPuzzle.Ins.Loadopen(3);
                        }
                        else if(DataManager.Ins.p2doorChoice && DataManager.Ins.p2doornum == 2)
                        {
                            //event
                            DoorControllerPuzzle.Ins.Loadopen(4);
                        }
                }
                //puzzle 3
                DataManager.Ins.PuzzleRoom3Complete = reader.Read<bool>("PuzzleRoom3Complete");
                DataManager.Ins.p3doorChoice = reader.Read<bool>("p3doorChoice");
                // Room 3 uses AccessObjects[7], activates [10] and destroys [14].
                if(DataManager.Ins.PuzzleRoom3Complete)
                {
                        Tweener.Ins.OneWay(ObjectHolder.Ins.AccessObjects[7].transform,
                        new Vector3(0f, -0.45f, -0.51f), 0.5f, 1 , true);

                        //layer
                        ObjectHolder.Ins.AccessObjects[7].layer = 0;
                        
                        //door
                        ObjectHolder.Ins.AccessObjects[10].SetActive(true);
                        
                        //object
                        Destroy(ObjectHolder.Ins.AccessObjects[14]);
                        
                        DataManager.Ins.p3doornum = reader.Read<int>("p3doornum");
                        // Worked example: room 3 with doornum 2 gives 2·3 - 2 + 2 = 6, so
                        // Loadopen(6) runs.
                        if(DataManager.Ins.p3doorChoice && DataManager.Ins.p3doornum == 1)
                        {
                            //event
                            DoorControllerPuzzle.Ins.Loadopen(5);
                        }
                        else if(DataManager.Ins.p3doorChoice && DataManager.Ins.p3doornum == 2)
                        {
                            //event
                            DoorControllerPuzzle.Ins.Loadopen(6);
                        }
                }
                //puzzle 4
                DataManager.Ins.PuzzleRoom4Complete = reader.Read<bool>("PuzzleRoom4Complete");
                DataManager.Ins.p4doorChoice = reader.Read<bool>("p4doorChoice");
                // Room 4 uses AccessObjects[8], activates [11] and destroys [15].
                if(DataManager.Ins.PuzzleRoom4Complete)
                {
                        Tweener.Ins.OneWay(ObjectHolder.Ins.AccessObjects[8].transform,
                        new Vector3(0f, -0.45f, -0.51f), 0.5f, 1 , true);

                        //layer
                        ObjectHolder.Ins.AccessObjects[8].layer = 0;
                        
                        //door
                        ObjectHolder.Ins.AccessObjects[11].SetActive(true);
                        
                        //object
                        Destroy(ObjectHolder.Ins.AccessObjects[15]);
                        
                        DataManager.Ins.p4doornum = reader.Read<int>("p4doornum");
                        // Room 4 maps door number 1 to Loadopen(7) and door number 2 to
                        // Loadopen(8).
                        if(DataManager.Ins.p4doorChoice && DataManager.Ins.p4doornum == 1)
                        {
                            //event
                            DoorControllerPuzzle.Ins.Loadopen(7);
                        }
                        else if(DataManager.Ins.p4doorChoice && DataManager.Ins.p4doornum == 2)
                        {
                            //event
                            DoorControllerPuzzle.Ins.Loadopen(8);
                        }
                }
                DataManager.Ins.allComplete = reader.Read<bool>("allComplete");
                // DoorCheck runs only after all four rooms have been replayed above.
                if(DataManager.Ins.allComplete)
                {
                    MasterController.Ins.DoorCheck();
                }
                
                //puzzle active load
                DataManager.Ins.activePuzzle = reader.Read<int>("activePuzzle");
                // Reopens the entrance of the room that was active at save time, but only if that
                // room is unfinished; finished rooms were already opened above. An activePuzzle of
                // 0, or anything above 4, matches no branch.
                if(DataManager.Ins.activePuzzle == 1 && !DataManager.Ins.PuzzleRoom1Complete)
                {
                    //open door
                    Tweener.Ins.OneWay(ObjectHolder.Ins.AccessObjects[5].transform,
                    new Vector3(0f, -0.45f, -0.51f), 0.5f, 1 , true);
                        //layer
                        ObjectHolder.Ins.AccessObjects[5].layer = 0;
                    
                    DoorControllerPuzzle.Ins.PuzzleDoorLoad(1);
                }
                else if(DataManager.Ins.activePuzzle == 2 && !DataManager.Ins.PuzzleRoom2Complete)
                {
                    //open door
                    Tweener.Ins.OneWay(ObjectHolder.Ins.AccessObjects[6].transform,
                    new Vector3(0f, -0.45f, -0.51f), 0.5f, 1 , true);
                        //layer
                        ObjectHolder.Ins.AccessObjects[6].layer = 0;
                    
                    DoorControllerPuzzle.Ins.PuzzleDoorLoad(2);
                }
                else if(DataManager.Ins.activePuzzle == 3 && !DataManager.Ins.PuzzleRoom3Complete)
                {
                    //open door
                    Tweener.Ins.OneWay(ObjectHolder.Ins.AccessObjects[7].transform,
                    new Vector3(0f, -0.45f, -0.51f), 0.5f, 1 , true);
                        //layer
                        ObjectHolder.Ins.AccessObjects[7].layer = 0;
                    
                    DoorControllerPuzzle.Ins.PuzzleDoorLoad(3);
                }
                else if(DataManager.Ins.activePuzzle == 4 && !DataManager.Ins.PuzzleRoom4Complete)
                {
                    //open door
                    Tweener.Ins.OneWay(ObjectHolder.Ins.AccessObjects[8].transform,
                    new Vector3(0f, -0.45f, -0.51f), 0.5f, 1 , true);
                        //layer
                        ObjectHolder.Ins.AccessObjects[8].layer = 0;
                    
                    DoorControllerPuzzle.Ins.PuzzleDoorLoad(4);
                }
                // puzzleComp is restored as a string array and no component is called for it.
                DataManager.Ins.puzzleComp = reader.Read<string[]>("puzzleComp");

                //class MazeGatingDoorController -------
                DataManager.Ins.nodeSet = reader.Read<int>("nodeSet");
                // TerminalSwitchesOn and TerminalDoorSolve must be read before the four switch
                // checks below, because each check is skipped when either of them is true.
                DataManager.Ins.TerminalSwitchesOn = reader.Read<bool>("TerminalSwitchesOn");
                DataManager.Ins.TerminalDoorSolve = reader.Read<bool>("TerminalDoorSolve");
                
                //node light 1
                DataManager.Ins.TermSwitch1 = reader.Read<bool>("TermSwitch1");
                // Lit switch n calls LoadData(n + 2), so switch 2 gives LoadData(4). This runs
                // only while the terminal is neither switched on nor solved.
                if(DataManager.Ins.TermSwitch1 && !DataManager.Ins.TerminalSwitchesOn && !DataManager.Ins.TerminalDoorSolve)
                {
                    MazeGatingDoorController.Ins.LoadData(3);
                }
                
                //node light 2
                DataManager.Ins.TermSwitch2 = reader.Read<bool>("TermSwitch2");
                if(DataManager.Ins.TermSwitch2 && !DataManager.Ins.TerminalSwitchesOn && !DataManager.Ins.TerminalDoorSolve)
                {
                    MazeGatingDoorController.Ins.LoadData(4);
                }
                
                //node light 3
                DataManager.Ins.TermSwitch3 = reader.Read<bool>("TermSwitch3");
                if(DataManager.Ins.TermSwitch3 && !DataManager.Ins.TerminalSwitchesOn && !DataManager.Ins.TerminalDoorSolve)
                {
                    MazeGatingDoorController.Ins.LoadData(5);
                }
                
                //node light 4
                DataManager.Ins.TermSwitch4 = reader.Read<bool>("TermSwitch4");
                if(DataManager.Ins.TermSwitch4 && !DataManager.Ins.TerminalSwitchesOn && !DataManager.Ins.TerminalDoorSolve)
                {
                    MazeGatingDoorController.Ins.LoadData(6);
                }
                

                //switches on
                if(DataManager.Ins.TerminalSwitchesOn && !DataManager.Ins.TerminalDoorSolve)
                {
                    // When the switches are on and the terminal is unsolved, state 1 loads; when
                    // it is solved, only state 2 loads. At most one of these two calls runs.
                    MazeGatingDoorController.Ins.LoadData(1);
                }
                //out
                if(DataManager.Ins.TerminalDoorSolve)
                {
                    MazeGatingDoorController.Ins.LoadData(2);
                }

                //class FlashlightPuzzle.cs
                if(DataManager.Ins._hasFlashLight)
                {
                    // _hasFlashLight was restored at the top of this method, before the scene
                    // checks.
                    FlashlightPuzzle.Ins.LoadData();
                }
                
                //class PbuttonsManager.cs
                PbuttonsManager.Ins.pressed = reader.Read<bool[]>("PBpressed");
                // The pressed array must be assigned before DataLoad, which runs with the restored
                // array.
                PbuttonsManager.Ins.DataLoad();

                //class PlayerBehavior
                DataManager.Ins.isHiding = reader.Read<bool>("isHiding");
                DataManager.Ins.noCrouch = reader.Read<bool>("noCrouch");
                // curVol and limitFPS are written on every save but restored only on scene 3.
                DataManager.Ins.curVol = reader.Read<float>("curVol");
                DataManager.Ins.limitFPS = reader.Read<bool>("limitFPS");
                DataManager.Ins.flashlightPower = reader.Read<float>("flashlightPower");

                DataManager.Ins.monsterOut = reader.Read<bool>("monsterOut");
                // The monster is activated through PlayerBehavior's own monster reference, not
                // through this class's monster field.
                if(DataManager.Ins.monsterOut)
                {
                    //monster
                    PlayerBehavior.Ins.monster.SetActive(true);
                }
                //timer value
                PlayerBehavior.Ins.timerValue = reader.Read<float>("timerValue");

                //class PressurePuzzle.cs
                DataManager.Ins.valve1Turn = reader.Read<bool>("valve1Turn");
                // Each turned valve n calls LoadValveData(n). For example, valves 1 and 3 give
                // calls 1 and 3 only.
                if(DataManager.Ins.valve1Turn)
                {
                    PressurePuzzle.Ins.LoadValveData(1);
                }
                DataManager.Ins.valve2Turn = reader.Read<bool>("valve2Turn");
                if(DataManager.Ins.valve2Turn)
                {
                    PressurePuzzle.Ins.LoadValveData(2);
                }
                DataManager.Ins.valve3Turn = reader.Read<bool>("valve3Turn");
                if(DataManager.Ins.valve3Turn)
                {
                    PressurePuzzle.Ins.LoadValveData(3);
                }
                DataManager.Ins.valve4Turn = reader.Read<bool>("valve4Turn");
                if(DataManager.Ins.valve4Turn)
                {
                    PressurePuzzle.Ins.LoadValveData(4);
                }
                
                //solve
                if(DataManager.Ins.valve1Turn 
                    && DataManager.Ins.valve2Turn 
                    && DataManager.Ins.valve3Turn 
                    && DataManager.Ins.valve4Turn)
                {
                    // State 5 runs in addition to the four single-valve calls, and only when all
                    // four valve flags are true.
                    PressurePuzzle.Ins.LoadValveData(5);
                }
                
                DataManager.Ins.pressureSolved = reader.Read<bool>("pressureSolved");
                if(DataManager.Ins.pressureSolved) 
                {
                    // pressureSolved is a separate saved flag, so this runs whenever it is true,
                    // whatever the valve flags hold.
                    PressurePuzzle.Ins.LoadData();
                }         


                //class FinalDoors.cs
                DataManager.Ins.cardDoorOpen = reader.Read<bool>("cardDoorOpen");
                if(DataManager.Ins.cardDoorOpen) 
                { 
                    // Each final door is checked independently: card door is state 1, test door is
                    // 2 and the p door is 3.
                    FinalDoors.Ins.LoadData(1);
                }
                DataManager.Ins.testDoorOpen = reader.Read<bool>("testDoorOpen");
                if(DataManager.Ins.testDoorOpen)
                {
                    FinalDoors.Ins.LoadData(2);
                }
                DataManager.Ins.pDoorOpen = reader.Read<bool>("pDoorOpen");
                if(DataManager.Ins.pDoorOpen)
                {
                    FinalDoors.Ins.LoadData(3);
                }

                //class PlayerBehavior
                PlayerBehavior.Ins.loadData();
                
               
            }//main scene
            
            
        }//quicksave exist
        
    }
    
    
    /// <summary>
    /// Reads only "DM-scene" and stores it in DataManager.scene, which LoadData later uses to
    /// choose its branch. A value of 3 opens "LoadMain" and 4 opens "LoadEnd". Any other value
    /// loads nothing, though scene is still updated. When no root exists, scene is left unchanged.
    /// </summary>
    public void LoadScene()
    {
        settings.SecurityMode = SecurityMode.Aes;
        settings.Password = "SAVE_PASSWORD_PLACEHOLDER";
        
        if(QuickSaveRoot.Exists("Elog"))
        {
            var reader = QuickSaveReader.Create("Elog", settings);
            
            DataManager.Ins.scene = reader.Read<int>("DM-scene");
            if(DataManager.Ins.scene == 3)
            {
                //go to main
                SceneManager.LoadScene("LoadMain");
            }
            else if(DataManager.Ins.scene == 4)
            {
                //go to end
                SceneManager.LoadScene("LoadEnd");
            }
            
        }//quicksave exist
    }
    
}//class
