/*
 * Drives floor 2 through player commands to check opening a screen: its coin cost, the film choice
 * panel, a film change that waits for the day's end, and a screen that spans floors 2 and 3. Each
 * test begins with BuildFloor2, which leaves 50 coins and a built floor 2. It then picks a screen
 * type with PickScreen and a film with a MovieChoice button. State is read back from components on
 * named objects.
 */
using UnityEngine;
using Xunit;

public class FloorTests : FromStart
{
    [Fact]
    public void OpenFloorWithStartingFilmRunsItsCycle()
    {
        BuildFloor2();
        PickScreen(2);
        Assert.True(Player.Find("MovieChoice").activeSelf);
        Assert.Contains("MovieChoice/Slot1/title1", Look("MovieChoice"));
        // Choice1 takes the first listed film, which the asserts below show is film 100.
        Player.Run("MovieChoice Choice1");

        // FloorInfo and FloorController are two components on the same FloorInfo object.
        var info = Part<FloorInfo>("FloorInfo");
        var films = Part<FloorController>("FloorInfo");
        Assert.Equal(45.0, Part<Property>("PropertyManager").coin);   // type 1 on floor 2 costs 5
        Assert.True(info.opencheck[2]);
        Assert.Equal(1, info.screentype[2]);
        Assert.Equal(100, films.fdataMap[2].moviecode);
        // moviecount falls from 1 to 0 once the only stocked film is placed on the floor.
        Assert.Equal(0, info.moviecount);
        Assert.False(Player.Find("MovieChoice").activeSelf);

        var seen = new System.Collections.Generic.HashSet<int>();
        // Samples playmode once per simulated second for up to 400 seconds, stopping early once
        // four distinct values have been seen.
        for (int s = 0; s < 400 && seen.Count < 4; s++) { Player.Wait(1); seen.Add(info.playmode[2]); }
        // Superset only requires modes 2, 3 and 4 to appear, so any other value seen, such as a
        // starting mode, does not fail the test.
        Assert.Superset(new System.Collections.Generic.HashSet<int> { 2, 3, 4 }, seen);
    }

    [Fact]
    public void TooFewCoinsOpensNothing()
    {
        BuildFloor2();
        // With zero coins the type 1 price cannot be paid, so PickScreen ends on the coin alert
        // instead of the film list.
        Player.Run("set PropertyManager coin 0");
        Assert.False(Player.Find("Coinalert").activeSelf);
        PickScreen(2);
        Assert.True(Player.Find("Coinalert").activeSelf);
        Assert.False(Part<FloorInfo>("FloorInfo").opencheck[2]);
        Assert.False(Player.Find("MovieChoice").activeSelf);
    }

    [Fact]
    public void FilmChangeTakesEffectAtNextDayEnd()
    {
        BuildFloor2();
        // PreMovieSet 5 1 stocks film 5 beside film 100, so the list has two entries and Choice2
        // is film 5.
        Player.Run("FloorInfo PreMovieSet 5 1");
        PickScreen(2);
        Player.Run("MovieChoice Choice2");                     // film 5 opens floor 2; film 100 stays in stock
        var films = Part<FloorController>("FloorInfo");
        Assert.Equal(5, films.fdataMap[2].moviecode);

        Player.Run("FloorPop SetActive true");
        Player.Run("set FloorPop tempi 2");
        // Reopens floor 2's panel (tempi 2) and its screen choice on a floor that is already
        // running, now choosing film 100.
        Player.Run("FloorPop CallScreenChoice");
        Player.Run("MovieChoice Choice1");
        Assert.Equal(5, films.fdataMap[2].moviecode);
        Assert.Equal(100, films.tomorrowmovie[2].moviecode);

        Player.Run("set Timer hour 15");
        // Starting from hour 15, the day ends within these 61 seconds, and tomorrowmovie then
        // replaces the running film.
        Player.Wait(61);
        Assert.Equal(100, films.fdataMap[2].moviecode);
    }

    [Fact]
    public void TwoFloorScreenSeatsAndChangesFilmOnBothHalves()
    {
        BuildFloor2();
        Player.Run("FloorInfo PreMovieSet 5 1");
        Player.Run("set LevelM theatherlevel 4");
        Player.Run("set PropertyManager coin 1000");
        Player.Run("Choice OpenPicking 2");
        Player.Run("Choice Calagain");
        // Button6 at rank 4 with 1000 coins picks the screen type that, by the asserts, covers
        // floors 2 and 3.
        Player.Run("Choice Button6");
        Player.Run("MovieChoice Choice2");                     // film 5 on floors 2 and 3
        var info = Part<FloorInfo>("FloorInfo");
        Assert.Equal(info.maxinpeople[2], info.maxinpeople[3]);
        // Waits up to 200 seconds for anyone to be seated on either half; the test does not fix
        // which half counts the visitors.
        for (int s = 0; s < 200 && info.inpeople[2] + info.inpeople[3] == 0; s++) Player.Wait(1);
        Assert.True(info.inpeople[2] + info.inpeople[3] > 0);

        Player.Run("set FloorPop tempi 3");                    // the settings icon is on the upper half
        Player.Run("FloorPop SetActive true");
        Player.Run("FloorPop CallScreenChoice");
        Player.Run("MovieChoice Choice1");
        Player.Run("set Timer hour 15");
        Player.Wait(61);
        var films = Part<FloorController>("FloorInfo");
        Assert.Equal(100, films.fdataMap[2].moviecode);
        Assert.Equal(100, films.fdataMap[3].moviecode);
        // After the change, both halves also hold the same remaining schedule.
        Assert.Equal(info.remainschedule[2], info.remainschedule[3]);
    }
}
