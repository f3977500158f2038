/*
 * Plays floor jobs in a running theater and checks the state and alerts they leave. It covers
 * building a floor with energy or coins, and screen types that cost coins and need a rank or the
 * top floor. It also covers a two-floor screen that shares one film record and is torn down as a
 * pair, and customers who watch a show and drop litter that staff and taps clear. The ad bonus
 * paid per show is checked too. Most tests start from helpers that build or open floor 2, then
 * step time with Player.Wait.
 */
using System;
using System.Linq;
using BackEnd;
using UnityEngine;
using Xunit;

/// <summary>Floors, screen types, screenings, customers, litter and floor settings.</summary>
public class FloorJobTests : FromStart
{
    [Fact]
    public void EnergyFinishesBuildTooFewCoinsAlerts()
    {
        StartTheater();
        Player.Run("Shutter Buildingfloor");
        Player.Run("Shutter Usingenergy");                             // nextfloor row 1: 1 energy
        Assert.Equal(9, Part<Property>("PropertyManager").energy);
        Player.Wait(3);
        // After 3 seconds floor 2 stands, and Shutter shows the price of the next floor.
        Assert.Equal(2, Part<BuildingInfo>("BuildingManager").currentfloor);
        Assert.Contains("Shutter/Price: 200만", Look("Shutter"));       // row 2
        // The next build only raises Coinalert and leaves the coins untouched.
        Assert.False(Player.Find("Coinalert").activeSelf);
        Player.Run("Shutter Buildingfloor");                           // 50 coins left
        Assert.True(Player.Find("Coinalert").activeSelf);
        Assert.Equal(50.0, Part<Property>("PropertyManager").coin);

        Player.Run("set PropertyManager coin 1000");                   // 60 s to build; the day ends and saves meanwhile
        Player.Run("Shutter Buildingfloor");
        Player.Run("set Timer hour 15");
        // Hour 15 at second 59.8 puts the day end inside the one-second wait, so the save happens
        // while the build is still running.
        Player.Run("set Timer second 59.8");
        Player.Wait(1);
        try
        {
            GameServer.clockOffset = TimeSpan.FromHours(1);            // back an hour later: the build is done
            Start();
            Player.Wait(15);
        }
        finally { GameServer.clockOffset = TimeSpan.Zero; }
        // This is checked after the offset is reset: the restart must have completed the build
        // from the saved time, giving floor 3.
        Assert.Equal(3, Part<BuildingInfo>("BuildingManager").currentfloor);
    }

    [Fact]
    public void ScreenTypesPricesLevelsAndTwoFloorScreen()
    {
        BuildFloor2();
        Player.Run("Choice OpenPicking 2");
        Player.Run("ScreenChoice SetActive true");                     // SCupdate runs Calagain
        string prices = Look("Choice");
        Assert.Contains("Choice/price1: 05만", prices);
        Assert.Contains("Choice/price6: 100만", prices);
        // Level2 shows only after screen type 2 is chosen, which rank 1 allows. Type 6 then needs
        // theatherlevel 4, the top floor and 100 coins.
        Assert.False(Player.Find("Level2").activeSelf);
        Player.Run("Choice Button2");
        Assert.True(Player.Find("Level2").activeSelf);                 // rank 1
        Player.Run("set LevelM theatherlevel 4");
        Player.Run("set BuildingManager currentfloor 3");
        Assert.False(Player.Find("IMEXAlert").activeSelf);
        Player.Run("Choice Button6");
        Assert.True(Player.Find("IMEXAlert").activeSelf);              // not the top floor
        Player.Run("set BuildingManager currentfloor 2");
        Assert.False(Player.Find("Coinalert").activeSelf);
        Player.Run("Choice Button6");
        Assert.True(Player.Find("Coinalert").activeSelf);              // 100 coins, 50 in hand
        Player.Run("set PropertyManager coin 1000");
        Player.Run("Choice Button6");
        Player.Run("MovieChoice Choice1");
        var info = Part<FloorInfo>("FloorInfo");
        // Type 6 fills floor 2 and adds floor 3 as type 7, so currentfloor becomes 3. Both floors
        // point at the same film data, and 100 of the 1000 coins are spent.
        Assert.Equal(3, Part<BuildingInfo>("BuildingManager").currentfloor);
        Assert.Equal(6, info.screentype[2]);
        Assert.Equal(7, info.screentype[3]);
        var films = Part<FloorController>("FloorInfo");
        Assert.Same(films.fdataMap[2], films.fdataMap[3]);
        Assert.Equal(900.0, Part<Property>("PropertyManager").coin);

        Player.Run("set FloorPop tempi 2");
        Player.Run("FloorPop SetActive true");
        Assert.False(Player.Find("Alert").activeSelf);
        Player.Run("FloorPop Destroyfloor");                           // floor 2 is not the top
        Assert.True(Player.Find("Alert").activeSelf);
        Player.Run("set FloorPop tempi 3");
        Player.Run("FloorPop Destroyfloor");
        Player.Wait(1);
        Assert.Equal(1, Part<BuildingInfo>("BuildingManager").currentfloor);   // both halves go
    }

    [Fact]
    public void CustomersPayWatchLitterAndBrooms()
    {
        OpenFloor2();
        var info = Part<FloorInfo>("FloorInfo");
        var property = Part<Property>("PropertyManager");
        info.employee[2] = 3;                                          // two of them sweep
        string states = "";
        bool genreShown = false, voiced = false, fellBack = false;
        // The sign for the film's genre is a child of the floor named Genre plus the genre number.
        Transform genre = Player.Find("Floor(Clone)").transform.Find("Genre" + Part<FloorController>("FloorInfo").fdataMap[2].genre);
        // Each pass waits one second. The loop stops once playmode reaches 4 or after 200 passes,
        // collecting the shown text and the flags on the way.
        for (int s = 0; s < 200 && info.playmode[2] != 4; s++)
        {
            Player.Wait(1);
            states += Look("Floor(Clone)");
            // The sign must show during playmode 3 with exactly one MonoBehaviour, and it must be
            // hidden again afterwards.
            genreShown |= info.playmode[2] == 3 && genre.gameObject.activeSelf && genre.GetComponents<MonoBehaviour>().Length == 1;
            voiced |= Engine.LiveObjects().Any(g => g.activeInHierarchy && g.GetComponents<Myvoice>().Any());
            fellBack |= Engine.LiveObjects().Any(g => g.activeInHierarchy && g.GetComponents<Myvoice>().Any(v => v.myvoice == 6 || v.myvoice == 7));
        }
        Assert.True(genreShown, "genre show");
        Assert.False(genre.gameObject.activeSelf);
        Assert.Contains("[입장중]", states);
        Assert.Contains("[상영중]", states);
        Assert.True(info.totalvisit[2] > 0);
        Assert.True(property.dticketcoin > 0 && property.dpopcorncoin > 0);
        Assert.True(property.dailycustomer > 0);
        Assert.True(Part<HeartM>("HeartM").hpoint > 0);
        Assert.True(voiced, "voices");
        Assert.True(fellBack, "a guest whose genre is not on says so");

        info.cleanlevel[2] = 35;                                       // as after a full house
        Player.Wait(1.5f);
        // With cleanlevel at 35 and employee at 3, two brooms are active after 1.5 seconds.
        Assert.Equal(2, Player.Find("Broom").GetComponentsInChildren<Broommoving>().Count(b => b.gameObject.activeInHierarchy));
        Assert.Equal(3, info.popcorn[2]);                              // 35 points less 2 a second swept
        Player.Run("popcorn(Clone) Minus");                            // a tap clears one
        Assert.Equal(2, info.popcorn[2]);
        info.employee[2] = 1;
        info.cleanlevel[2] = 150;                                      // the most litter: 15 pairs
        Player.Wait(1);
        Player.Run("popcorn(Clone) Minus");                            // walks all 15 slots
        Assert.Equal(14, info.popcorn[2]);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void FloorSettingsShowFilmAndAdBonusPaysEachShow()
    {
        OpenFloor2();
        Player.Run("set FloorPop tempi 2");
        Player.Run("FloorPop SetActive true");
        var film = Part<FloorController>("FloorInfo").fdataMap[2];
        Assert.Contains(film.title, Look("FloorPop"));
        // The star shown in FloorPop follows MovieUnlock.Stars of the film's power1.
        Assert.True(Player.Find("FloorPop").transform.Find("Star" + MovieUnlock.Stars(film.power1)).gameObject.activeSelf);
        Player.Run("FloorPop Usinggemadplus");
        var property = Part<Property>("PropertyManager");
        // Waits up to 120 seconds for the first show's bonus to arrive.
        for (int s = 0; s < 120 && property.dadcoin == 0; s++) Player.Wait(1);
        Assert.Equal(10, property.dadcoin);                            // floor 2: 2 * 5 a show
    }
}
