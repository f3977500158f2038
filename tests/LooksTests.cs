using UnityEngine;
using Xunit;

public class LooksTests : FromStart
{
    [Fact]
    public void LooksRunByThemselves()
    {
        StartTheater();
        Quaternion whirl = Player.Find("Whirl").transform.rotation, heart = Player.Find("HeartMoving").transform.rotation;
        Assert.True(Player.Find("Sky1").activeSelf, "Sky1");                 // morning sky at hour 0
        Assert.False(Player.Find("Sky2").activeSelf, "Sky2");
        Assert.Equal(new Vector3(1, 1, 0), Player.Find("CanvasSizeCheck").transform.localScale);
        Player.Wait(1.5f);
        Assert.False(Player.Find("Close1").activeSelf, "Close1");
        Assert.False(Player.Find("Upup").activeSelf, "Upup");
        Assert.True(Player.Find("Close3").activeSelf, "Close3");
        Player.Wait(4);
        Assert.False(Player.Find("Close3").activeSelf, "Close3");
        Assert.NotEqual(whirl.eulerAngles, Player.Find("Whirl").transform.rotation.eulerAngles);
        Assert.NotEqual(heart.eulerAngles, Player.Find("HeartMoving").transform.rotation.eulerAngles);

        Player.Run("ScreenChoice SetActive true");                   // SCupdate refreshes the prices
        Assert.Contains("Choice/price1", Look("Choice"));
        Player.Run("set Timer hour 7");
        for (int t = 0; t < 90 && !Player.Find("Sky2").activeSelf; t++) Player.Wait(1);
        Assert.Equal(8, Part<Timer>("Timer").hour);                  // 8 o'clock: the morning sky fades out
        Player.Wait(6);
        Assert.True(Player.Find("Sky2").activeSelf, "Sky2");
        Assert.False(Player.Find("Sky1").activeSelf, "Sky1");
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
