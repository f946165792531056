// The logo, the title and its menus, the loaders, the managers.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Skips the logo with Escape and gives the title a tenth of a second to open, the starting
    /// point for most tests here.
    /// </summary>
    void Title() { Do("press Escape", "wait 0.1"); }

    /// <summary>A save whose scene is given, then a new start at the title.</summary>
    void MakeSave(int scene)
    {
        // Writes a real save through the title's SaveGame component after setting
        // DataManager.Ins.scene, then restarts the host so a new title reads the file as a later
        // launch would; this is how the tests set the Load button's state and the loader that Load
        // opens.
        SaveGame save = Get<SaveGame>("SaveLoad");
        save.player = Obj("Ship");
        DataManager.Ins.scene = scene;
        save.SaveData();
        Host.Start();
        Title();
    }

    [Fact]
    public void LogoOpensTheTitleAfterNineSecondsOrAtOnceOnEscape()
    {
        // The logo switches at about nine seconds: 8.5 s is not enough, and 0.6 s more (9.1 s in
        // all) is.
        Assert.DoesNotContain("[scene] title", Do("wait 8.5"));
        Assert.Contains("[scene] title", Do("wait 0.6"));
        Host.Start();
        // After a restart, Escape one second in opens the title without waiting out the logo
        // timer.
        Assert.Contains("[scene] title", Do("wait 1", "press Escape"));
    }

    [Fact]
    public void TitleShowsTheBuildLiftsTheBlockerRunsTheShipAndEnablesLoadOnlyWithASave()
    {
        Title();
        // The Blocker's Image component is removed, not just hidden, after about two seconds, so
        // the test checks for the component itself.
        Assert.NotNull(Obj("Blocker").GetComponent<Image>());
        string shown = Do("wait 2.1");
        Assert.Equal("Build 1.0", Get<Text>("Version").text);
        Assert.Null(Obj("Blocker").GetComponent<Image>());
        // The ship's outbound animation starts within the first 2.1 s, and the return one shows up
        // within the following 40 s.
        Assert.Contains("[anim] Ship: shipAnimTo", shown);
        Assert.Contains("[anim] Ship: shipAnimFrom", Do("wait 40"));
        Assert.NotEqual(Quaternion.identity, Obj("BackgroundShip").transform.rotation);
        // A fresh data folder has no save, so Load starts disabled; MakeSave(4) enables it after
        // its restart.
        Assert.False(Get<Button>("Load").interactable);
        MakeSave(4);
        Assert.True(Get<Button>("Load").interactable);
    }

    [Fact]
    public void NewGameStartsTheTutorialOrWarnsOfASave()
    {
        Title();
        // With no save and fresh settings, where the tutorial is not done, New Game goes straight
        // to the tutorial loader.
        Assert.Contains("[scene] LoadTut", Do("button NewGame"));
        Host.Start();
        Title();
        MakeSave(4);
        // With a save present, New Game opens the warning and loads nothing; Cancel closes the
        // warning and leaves the save file in place.
        Assert.DoesNotContain("[scene]", Do("button NewGame"));
        Assert.True(Obj("WarningPanel").activeSelf);
        Do("button Cancel");
        Assert.False(Obj("WarningPanel").activeSelf);
        Assert.True(File.Exists(SaveFile));
        // Marking the tutorial done before the restart makes Confirm lead to the main level loader
        // instead of the tutorial one, and confirming deletes the save.
        File.WriteAllText(Path.Combine(DataPath, "GameSettings.json"), "{\"tutorialCoplete\":true}");
        Host.Start();
        Title();
        Assert.Contains("[scene] LoadMain", Do("button NewGame", "button Confirm"));
        Assert.False(File.Exists(SaveFile));
    }

    [Fact]
    public void LoadOpensTheLoaderOfTheSavedScene()
    {
        Title();
        MakeSave(4);
        // A save with scene 4 opens the end loader; a save with scene 2 still enables Load but
        // opens no loader.
        Assert.Contains("[scene] LoadEnd", Do("button Load"));
        Host.Start();
        Title();
        MakeSave(2);
        Assert.True(Get<Button>("Load").interactable);
        Assert.DoesNotContain("[scene]", Do("button Load"));
        // a save of the end erased while the title is open: Load finds no root and does nothing
        MakeSave(4);
        File.Delete(SaveFile);
        Assert.DoesNotContain("[scene]", Do("button Load"));
    }

    [Fact]
    public void OptionsWriteDefaultsThenApplySavesAndCancelReloads()
    {
        // the first run finds the screen's resolution without switching through the others
        Assert.DoesNotContain("[screen] 1600x900", Do("press Escape", "wait 0.1"));
        string settings = Path.Combine(DataPath, "GameSettings.json");
        SavedSettings saved = JsonUtility.FromJson<SavedSettings>(File.ReadAllText(settings));
        Assert.True(saved.hasRun && saved.bloom && saved.vSync && !saved.tutorialCoplete);
        Assert.Equal(3, saved.qualitySettings);
        Assert.Equal(2f, saved.mSens);

        // Apply writes volume, bloom and quality to the file at once and returns to the main
        // canvas; the bloom check covers both the file and the live post-processing profile.
        Do("button Options", "slide Volume 0.4", "toggle Bloom", "choose Quality 1", "button Apply");
        Assert.True(Obj("MainCanvas").activeSelf);
        saved = JsonUtility.FromJson<SavedSettings>(File.ReadAllText(settings));
        Assert.Equal(0.4f, saved.volumeSetting);
        Assert.False(saved.bloom || Scenes.ProfileGame.bloom.enabled);
        Assert.Equal(1, QualitySettings.GetQualityLevel());

        // Cancel drops the unapplied volume of 0.9 and restores the saved 0.4; Gamma goes back to
        // 0 both on cancel and on ResetGamma.
        Do("button Options", "slide Volume 0.9", "slide Gamma 0.5", "button CancelOptions");
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0f, Get<Slider>("Gamma").value);
        Do("button Options", "slide Gamma 0.5", "button ResetGamma");
        Assert.Equal(0f, Get<Slider>("Gamma").value);

        // The replacement matches the spacing after the colon that the game writes; if the text
        // does not match, nothing changes and the next assertion fails.
        File.WriteAllText(settings, File.ReadAllText(settings).Replace("\"tutorialCoplete\": false", "\"tutorialCoplete\": true"));
        Host.Start();
        Title();
        Assert.True(StaticDataManager.Ins.tutorialComplete);
        // ResetTutorial clears the flag both in memory and in the settings file.
        Do("button Options", "button ResetTutorial");
        Assert.False(StaticDataManager.Ins.tutorialComplete);
        Assert.False(JsonUtility.FromJson<SavedSettings>(File.ReadAllText(settings)).tutorialCoplete);
    }

    [Fact]
    public void RebindingWaitsForTheNextKeyAndKeepsIt()
    {
        Title();
        // Pressing C before any Bind button is clicked leaves Crouch at LeftControl, so keys are
        // taken only while a binding is waiting.
        Do("button Options", "press C");
        Assert.Equal(KeyCode.LeftControl, KeyBinding.KB.Crouch);
        // Split(": ")[^1] keeps the text after the last ": " of the output, the key label, which
        // reads "..." while the binding waits.
        Assert.Equal("...", Do("button Bind-crouch").Split(": ")[^1]);
        Assert.Contains("[text] Key-crouch: C", Do("press C", "wait 0.1"));
        Assert.Equal(KeyCode.C, KeyBinding.KB.Crouch);
        Do("button Bind-flashlightKey", "press LeftShift", "wait 0.1");
        Assert.Equal(KeyCode.LeftShift, KeyBinding.KB.Flashlight);
        // After a restart the rebound C is kept, and keys never rebound keep their defaults, such
        // as W for forward.
        Host.Start();
        Assert.Equal(KeyCode.C, KeyBinding.KB.Crouch);
        Assert.Equal(KeyCode.W, KeyBinding.KB.Fwrd);
    }

    [Fact]
    public void TheCheatCodeTurnsBigHeadOnShowsItsPostAndLatchesTheAchievement()
    {
        Title();
        // A partial code followed by a wrong last character leaves bigHead off; only the full
        // code, typed afresh, sets it together with the cheat flag.
        Do("type 87bh2", "type 8");
        Assert.False(StaticDataManager.Ins.bigHead);
        string shown = Do("type 87bh29", "wait 0.5");
        Assert.True(StaticDataManager.Ins.bigHead && DataManager.Ins._cheat);
        Assert.Contains("[text] CodePost: Little Guy!", shown);
        Assert.Contains("Achievement unlocked: TS_CHEAT", shown);
        // 2.6 s later the post is cleared; the ?? "" lets either null or empty text pass.
        Do("wait 2.6");
        Assert.Equal("", Get<Text>("CodePost").text ?? "");
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Title();
        // Host.Execute returns false for the Quit button, and the quit request is recorded on
        // Engine.
        Assert.False(Host.Execute("button Quit"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheLoaderShowsATipTurnsTheSpinnerAndLoadsTheSceneAfterASecond()
    {
        Title();
        Do("button NewGame");
        // New Game from a fresh title sets scene 2 before the loader runs, and the loader's tip is
        // one of five fixed messages.
        Assert.Equal(2, DataManager.Ins.scene);
        Assert.Contains(Get<Text>("LoadMessage").text, new[] { "You will lose your saved progress if you start a new game.",
            "Listen for your proximity alarm.", "Be mindful and please recycle your prisoner.",
            "If it sees you, you won't be able to use a hiding spot.", "Remember to save!" });
        // The loader holds for about a second: nothing loads by 0.9 s, the spinner has turned by
        // then, and the tutorial appears by 1.1 s.
        Assert.DoesNotContain("[scene]", Do("wait 0.9"));
        Assert.NotEqual(Quaternion.identity, Obj("Spinner").transform.rotation);
        Assert.Contains("[scene] tutorial", Do("wait 0.2"));
    }

    [Fact]
    public void TheManagersAreMadeAtStartKeptAcrossScenesAndTheTargetIs60Fps()
    {
        // A tenth of a second lets the start-up managers come into being before they are checked.
        Do("wait 0.1");
        DataManager first = DataManager.Ins;
        Assert.True(SteamManager.Initialized && first != null && SteamHandler.Ins != null);
        Assert.Equal(60, Application.targetFrameRate);
        // New Game gives a new DataManager instance, and that instance survives the scene change
        // once the loader finishes within 1.2 s.
        Do("press Escape", "wait 0.1", "button NewGame");
        DataManager run = DataManager.Ins;
        Assert.NotSame(first, run);
        Do("wait 1.2");
        Assert.Same(run, DataManager.Ins);
        Assert.True(run != null && StaticDataManager.Ins != null && KeyBinding.KB != null);
    }
}
