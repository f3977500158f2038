using System.IO;
using Xunit;

public class SaveTests : FromStart
{
    [Fact]
    public void DayEndSavesNextStartReloadsNewGameClears()
    {
        StartTheater();
        Player.Run("PropertyManager Usinggem 3");
        Player.Run("set Timer hour 15");
        Player.Wait(61);
        Assert.True(File.Exists(Path.Combine(data, "SaveData.es3")));
        Assert.Contains("UIManager/Day: 화", Look("UIManager"));

        Start();
        Player.Wait(15);
        string screen = Look("UIManager");
        Assert.Contains("UIManager/Jem: 7", screen);
        Assert.Contains("UIManager/Day: 화", screen);
        Assert.False(Player.Find("TutorialM").activeSelf);

        Player.Run("SettingPop SetActive true");
        Player.Run("SettingPop ReNewGame");
        Player.Wait(3);
        screen = Look("UIManager");
        Assert.Contains("UIManager/Jem: 10", screen);
        Assert.Contains("UIManager/Day: 월", screen);
    }
}
