/*
 * Checks persistence. A day end writes SaveData.es3 into the test's data folder. A fresh Start on
 * the same folder restores gems, day, floors, items and films, and the settings new-game command
 * goes back to first-start values. The second class checks that a save taken during play lets
 * customers keep being served after a restart.
 */
using System.IO;
using Xunit;

public class SaveTests : FromStart
{
    [Fact]
    public void DayEndSavesNextStartReloadsNewGameClears()
    {
        BuildFloor2();
        Player.Run("ItemM Getitemgem 5");
        // Five gems go into the item box and three are spent from 10, leaving 7 after the reload.
        Player.Run("PropertyManager Usinggem 3");
        Player.Run("set Timer hour 15");
        Player.Wait(61);
        Assert.True(File.Exists(Path.Combine(data, "SaveData.es3")));
        Assert.Contains("UIManager/Day: 화", Look("UIManager"));

        // Starting again on the same folder loads the save instead of a new game, so the tutorial
        // stays hidden.
        Start();
        Player.Wait(15);
        string screen = Look("UIManager");
        Assert.Contains("UIManager/Jem: 7", screen);
        Assert.Contains("UIManager/Day: 화", screen);
        Assert.False(Player.Find("TutorialM").activeSelf);
        Assert.Equal(2, Part<BuildingInfo>("BuildingManager").currentfloor);
        Assert.Equal(5, Part<ItemFun>("ItemM").itemlist[1].howmany);
        Assert.Equal(100, Part<FloorController>("FloorInfo").totalmovie[100].moviecode);

        Player.Run("SettingPop SetActive true");
        Player.Run("SettingPop ReNewGame");
        Player.Wait(3);
        screen = Look("UIManager");
        Assert.Contains("UIManager/Jem: 10", screen);
        Assert.Contains("UIManager/Day: 월", screen);
    }
}

public class ReturningStartTests : FromStart
{
    [Fact]
    public void ReturningStartAfterCustomersCameServesOn()
    {
        OpenFloor2();
        // A minute of play lets the box office serve someone before the save.
        Player.Wait(60);
        Assert.True(Part<Info>("Boxoffice").totaldone > 0);
        Player.Run("set Timer hour 15");
        // Second 59.8 of hour 15 puts the day end, and its save, within the next second.
        Player.Run("set Timer second 59.8");
        Player.Wait(1);
        var saved = LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(data, "SaveData.es3")));
        Assert.DoesNotContain(saved.Keys, k => k.StartsWith("UIManager") || k.StartsWith("Set/"));

        Start();
        Player.Wait(15);
        var box = Part<Info>("Boxoffice");
        var floors = Part<FloorInfo>("FloorInfo");
        int served = box.totaldone, seated = floors.totalvisit[2];
        log.GetStringBuilder().Clear();
        // Waits up to 120 seconds until both counters pass their restored values.
        for (int s = 0; s < 120 && !(box.totaldone > served && floors.totalvisit[2] > seated); s++) Player.Wait(1);
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.True(box.totaldone > served);
        Assert.True(floors.totalvisit[2] > seated);
    }
}
