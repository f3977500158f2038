/*
 * Checks the animations and timed displays that run without input after startup, and that the
 * genre shows draw from their whole animation lists. The first test compares rotations and active
 * flags before and after waits. The second puts genre 3 and genre 6 films on floors 2 and 3. It
 * then scans the Genre03 and Genre06 components of every active object once per second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LooksTests : FromStart
{
    [Fact]
    public void LooksRunByThemselves()
    {
        StartTheater();
        // Rotations are captured before waiting so that the later NotEqual checks prove both
        // objects turned.
        Quaternion whirl = Player.Find("Whirl").transform.rotation, heart = Player.Find("HeartMoving").transform.rotation;
        Assert.True(Player.Find("Sky1").activeSelf, "Sky1");                 // morning sky at hour 0
        Assert.False(Player.Find("Sky2").activeSelf, "Sky2");
        Assert.Equal(new Vector3(1, 1, 0), Player.Find("CanvasSizeCheck").transform.localScale);
        Player.Wait(1.5f);
        Assert.False(Player.Find("Close1").activeSelf, "Close1");
        Assert.False(Player.Find("Upup").activeSelf, "Upup");
        // Close3 is still showing at 1.5 seconds and must be gone by 5.5 seconds.
        Assert.True(Player.Find("Close3").activeSelf, "Close3");
        Player.Wait(4);
        Assert.False(Player.Find("Close3").activeSelf, "Close3");
        Assert.NotEqual(whirl.eulerAngles, Player.Find("Whirl").transform.rotation.eulerAngles);
        Assert.NotEqual(heart.eulerAngles, Player.Find("HeartMoving").transform.rotation.eulerAngles);

        Player.Run("ScreenChoice SetActive true");                   // SCupdate refreshes the prices
        Assert.Contains("Choice/price1", Look("Choice"));
        Player.Run("set Timer hour 7");
        // Advances at most 90 seconds from hour 7, stopping as soon as Sky2 turns on.
        for (int t = 0; t < 90 && !Player.Find("Sky2").activeSelf; t++) Player.Wait(1);
        Assert.Equal(8, Part<Timer>("Timer").hour);                  // 8 o'clock: the morning sky fades out
        // Six more seconds let the fade finish, so Sky2 is on and Sky1 is off.
        Player.Wait(6);
        Assert.True(Player.Find("Sky2").activeSelf, "Sky2");
        Assert.False(Player.Find("Sky1").activeSelf, "Sky1");
        // log holds all console output, because Start redirects it there, so any logged exception
        // fails the test.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void GenreShowsDrawFromTheirWholeLists()
    {
        BuildFloor2();
        Player.Run("set PropertyManager coin 1000");
        Player.Run("Shutter Buildingfloor");
        Player.Wait(66);                                               // nextfloor row 2: 60 s
        // The second build raises currentfloor from 2 to 3.
        Assert.Equal(3, Part<BuildingInfo>("BuildingManager").currentfloor);
        Player.Run("FloorInfo PreMovieSet 2 1");                       // genre 3
        Player.Run("FloorInfo PreMovieSet 5 1");                       // genre 6
        PickScreen(2);
        Player.Run("MovieChoice Choice2");
        PickScreen(3);
        Player.Run("MovieChoice Choice2");                             // film 2 left the list: film 5 is second now
        bool late3 = false, late6 = false;                             // a look past the first five, or past the first twelve
        // Runs up to 900 seconds and stops once both flags are set.
        for (int s = 0; s < 900 && !(late3 && late6); s++)
        {
            Player.Wait(1);
            foreach (GameObject g in Engine.LiveObjects().Where(o => o.activeInHierarchy))
            {
                foreach (Genre03 show in g.GetComponents<Genre03>())
                    late3 |= new[] { show.main01, show.main02, show.main03, show.main04 }
                        .Any(m => show.mainlist.FindIndex(a => a.runtimeAnimatorController == m.runtimeAnimatorController) >= 5);
                foreach (Genre06 show in g.GetComponents<Genre06>())
                    late6 |= show.mainlist.FindIndex(a => a.runtimeAnimatorController == show.main01.runtimeAnimatorController) >= 12;
            }
        }
        Assert.True(late3, "Genre03");
        Assert.True(late6, "Genre06");
    }
}
