/*
 * Checks starting data and first upgrade costs right after StartTheater: the film list, the box
 * office level-up and the next-floor panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TheaterTests : FromStart
{
    [Fact]
    public void FilmListLoadsWithFilm100InStock()
    {
        StartTheater();
        var films = Part<FloorController>("FloorInfo");
        // All film codes 1 to 100 load, whatever the dictionary's order.
        Assert.Equal(Enumerable.Range(1, 100), films.totalmovie.Keys.OrderBy(k => k));
        Assert.Equal(1, Part<FloorInfo>("FloorInfo").moviecount);
        // The stock holds one film, film 100, in predata[1], under the list's title.
        Assert.Equal(100, films.predata[1].moviecode);
        Assert.Equal(films.totalmovie[100].title, films.predata[1].title);
    }

    [Fact]
    public void BoxOfficeLevelUpPaysFromLevelListOrRefuses()
    {
        StartTheater();
        var box = Part<Info>("Boxoffice");
        // Stats are read before the upgrade so the changes can be checked as deltas.
        float speed = box.speed, satisfaction = box.satisfaction;
        int qline = box.qline;
        Player.Run("Boxobject SetActive true");
        Player.Run("Boxobject Upgradebtn");
        Assert.Equal(2, box.level);
        Assert.Equal(80.0, Part<Property>("PropertyManager").coin);  // levellist row 1: box1 20
        Assert.Equal(speed - 0.05f, box.speed, 3);                   // box2 -0.05: faster service
        Assert.Equal(qline + 2, box.qline);
        Assert.Equal(satisfaction + 0.01f, box.satisfaction, 3);

        // 10 coins cannot pay for the next row, so level and coins stay the same and Coinalert
        // shows.
        Player.Run("set PropertyManager coin 10");
        Assert.False(Player.Find("Coinalert").activeSelf);
        Player.Run("Boxobject Upgradebtn");                         // row 2 costs 30
        Assert.Equal(2, box.level);
        Assert.Equal(10.0, Part<Property>("PropertyManager").coin);
        Assert.True(Player.Find("Coinalert").activeSelf);
    }

    [Fact]
    public void NextFloorPanelShowsItsRow()
    {
        StartTheater();
        string panel = Look("Shutter");
        // These are the 30 seconds and 50 coins that BuildFloor2 relies on.
        Assert.Contains("Shutter/Time1: 00 : 30", panel);
        Assert.Contains("Shutter/Price: 50만", panel);
        Assert.Contains("Shutter/Energy: 1", panel);
    }
}
