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
}
