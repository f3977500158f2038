/*
 * Checks the film wheel and the owned-films pages. A spin costs a gem, adds a film of at most the
 * picked star level and shows its details in SpinResult. The paged list locks films not owned and
 * stops after film 100.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FilmTests : FromStart
{
    [Fact]
    public void WheelAddsFilmWithinStarsAndShowsIt()
    {
        StartTheater();
        Player.Run("PickMoviePop SetActive true");
        Player.Run("PickMoviePop Gor 1");
        // One spin costs 1 gem, leaving 9, and sets the pick level to 2. After 3 seconds the new
        // film is the second one owned, at predata[2].
        Assert.Equal(9, Part<Property>("PropertyManager").gem);
        Assert.Equal(2, Part<MovieUnlock>("SpinResult").temppicklevel);
        Player.Wait(3);

        var films = Part<FloorController>("FloorInfo");
        Assert.Equal(2, Part<FloorInfo>("FloorInfo").moviecount);
        Fdata won = films.predata[2];
        Assert.True(won.power1 < 50);                          // at most 2 stars
        Assert.True(Player.Find("SpinResult").activeSelf);
        string shown = Look("SpinResult");
        Assert.Contains("SpinResult/title: " + won.title, shown);
        Assert.Contains("SpinResult/genre: " + films.Checkgenre(won.genre), shown);
        Assert.Contains("SpinResult/time: " + won.time + "분", shown);
        Assert.True(Player.Find("Star" + MovieUnlock.Stars(won.power1)).activeSelf);
    }

    [Fact]
    public void MyFilmsPagesHideEmptySlotsAndShowOwnedDetails()
    {
        StartTheater();
        Player.Run("Mymoviepop SetActive true");
        Assert.Equal("Slot1btn is locked\n", Player.Run("Mymoviepop Movietext1").Replace("\r", ""));   // film 1 is not owned
        // Sixteen taps to the right move from page 1 to page 17.
        for (int p = 1; p < 17; p++) Player.Run("Mymoviepop Righttouch");
        string page = Look("Mymoviepop");
        Assert.Contains("Mymoviepop/Slot4/no4: 100", page);
        Assert.DoesNotContain("no5", page);                    // page 17 ends at film 100
        Player.Run("Mymoviepop Movietext4");
        Assert.Contains("SpinResult/title: " + Part<FloorController>("FloorInfo").totalmovie[100].title, Look("SpinResult"));
    }
}
