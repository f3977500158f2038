using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program on a fresh data folder, as a new device would.</summary>
public abstract class FromStart
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "theater-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter log = new StringWriter();

    protected void Start(bool offline = false)
    {
        Console.SetOut(log);
        Player.Start(data, offline);
    }

    protected static string Look(string obj = null) => Player.Run(obj == null ? "look" : "look " + obj);

    /// <summary>Starts, lets the login load the theater, and walks the tutorial to where time runs again.</summary>
    protected void StartTheater()
    {
        Start();
        Player.Wait(15);
        Player.Run("TutorialM Sc01");
        for (int i = 0; i < 7; i++) Player.Run("click");
    }

    protected static T Part<T>(string obj) => Player.Find(obj).GetComponent<T>();

    /// <summary>Coins less the day's recorded takings: it moves only when coins change unrecorded (wages, purchases).</summary>
    protected static double Kept(Property property) =>
        property.coin - property.dticketcoin - property.dpopcorncoin - property.dtipcoin - property.dadcoin + property.drefundcoin;

    /// <summary>Runs the game until what the SDK's callbacks (on other threads) bring has arrived.</summary>
    protected static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++) { System.Threading.Thread.Sleep(100); Player.Wait(0.1f); }
        Assert.True(done());
    }

    /// <summary>A table of the server stand-in's file, which the server swaps in whole.</summary>
    protected LitJson.JsonData Table(string name)
    {
        var db = LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(data, "BackEndServer.json")));
        return ((System.Collections.IDictionary)db["tables"]).Contains(name) ? db["tables"][name] : new LitJson.JsonData();
    }

    /// <summary>Builds floor 2 with coins (nextfloor row 1: 50 coins, 30 s).</summary>
    protected void BuildFloor2()
    {
        StartTheater();
        Player.Run("Shutter Buildingfloor");
        Assert.Equal(50.0, Part<Property>("PropertyManager").coin);
        Player.Wait(33);
        Assert.Equal(2, Part<BuildingInfo>("BuildingManager").currentfloor);
    }

    protected void OpenFloor2()
    {
        BuildFloor2();
        PickScreen(2);
        Player.Run("MovieChoice Choice1");
    }

    protected static void PickScreen(int floor)
    {
        Player.Run("Choice OpenPicking " + floor);
        Player.Run("Choice Calagain");
        Player.Run("Choice Button1");
    }
}

public class StartTests : FromStart
{
    [Fact]
    public void FirstStartSignsUpLogsInAndLoadsTheater()
    {
        StartTheater();
        Assert.Contains("가입", log.ToString());
        Assert.NotEqual("", PlayerPrefs.GetString("ID"));
        string screen = Look("UIManager");
        Assert.Contains("UIManager/Coin: 100.0만", screen);
        Assert.Contains("UIManager/Jem: 10", screen);
        Assert.Contains("UIManager/Day: 월", screen);
        Assert.Contains("UIManager/Timetext: 오 전", screen);

        Player.Wait(250);
        Assert.Contains("UIManager/Timetext: 오 후", Look("UIManager"));
        Player.Run("PropertyManager Usinggem 1");
        Assert.Contains("UIManager/Jem: 9", Look("UIManager"));
    }

    [Fact]
    public void ReturningPlayerLogsInWithStoredId()
    {
        Start();
        Player.Wait(15);
        string id = PlayerPrefs.GetString("ID");
        log.GetStringBuilder().Clear();

        Start();
        Player.Wait(15);
        Assert.DoesNotContain("가입", log.ToString());
        Assert.Contains("로그인", log.ToString());
        Assert.Equal(id, PlayerPrefs.GetString("ID"));
        Assert.Contains("UIManager/Coin", Look());
    }

    [Fact]
    public void OfflineStartShowsNoticeThenLoadsTheater()
    {
        Start(offline: true);
        Player.Wait(3);
        Assert.True(Player.Find("Notstable").activeSelf);
        Assert.DoesNotContain("UIManager/Coin", Look());
        Player.Wait(4);
        Assert.Contains("UIManager/Coin", Look());
        Assert.Equal("", PlayerPrefs.GetString("ID"));
    }
}
