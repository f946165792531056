// What the save and the achievements rest on: SaveGame through the QuickSave stand-in, and the
// DataManager latches through SteamHandler to the Steam stand-in.
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : Play
{
    SaveGame TitleSave()
    {
        Do("press Escape", "wait 0.1");
        SaveGame save = Get<SaveGame>("SaveLoad");
        save.player = Obj("Ship");
        return save;
    }

    [Fact]
    public void SaveDataThenLoadDataGivesBackTheUniversalValues()
    {
        SaveGame save = TitleSave();
        DataManager dm = DataManager.Ins;
        dm.scene = 2;
        dm._cheat = dm.flashlightOn = true;
        dm.runTime = 12.5f;
        dm.bioReads = 3;
        save.SaveData();
        Assert.True(File.Exists(SaveFile));
        Assert.DoesNotContain("runTime", File.ReadAllText(SaveFile));

        dm._cheat = dm.flashlightOn = false;
        dm.runTime = 0;
        dm.bioReads = 0;
        save.LoadData();
        Assert.True(dm.hasSaved && dm._cheat && dm.flashlightOn);
        Assert.Equal(12.5f, dm.runTime);
        Assert.Equal(3, dm.bioReads);
    }

    [Fact]
    public void LoadSceneOpensTheSavedScenesLoaderAndWithoutARootNothingChanges()
    {
        SaveGame save = TitleSave();
        DataManager.Ins.scene = 4;
        save.SaveData();
        DataManager.Ins.scene = 0;
        save.LoadScene();
        Assert.Equal(4, DataManager.Ins.scene);
        Assert.Contains("[scene] LoadEnd", Do("wait 0.05"));

        File.Delete(SaveFile);
        DataManager.Ins.runTime = 7f;
        DataManager.Ins.hasSaved = false;
        save.LoadData();
        save.LoadScene();
        Assert.False(DataManager.Ins.hasSaved);
        Assert.Equal(7f, DataManager.Ins.runTime);
        Assert.DoesNotContain("[scene]", Do("wait 0.05"));
    }

    [Fact]
    public void AnAchievementLatchUnlocksItsSteamAchievementOnce()
    {
        TitleSave();
        DataManager.Ins.HideSpot = true;
        DataManager.Ins.HideSpot = false;
        DataManager.Ins.Die = true;
        string shown = Do("wait 0.5");
        DataManager.Ins.HideSpot = true;
        shown += Do("wait 0.5");
        Assert.Single(shown.Split('\n'), l => l == "Achievement unlocked: TS_HIDE");
        Assert.Single(shown.Split('\n'), l => l == "Achievement unlocked: TS_DIE");
        Assert.True(Steamworks.SteamUserStats.GetAchievement("TS_HIDE", out bool hide) && hide);
        Assert.True(Steamworks.SteamUserStats.GetAchievement("TS_CHEAT", out bool cheat) && !cheat);
    }
}
