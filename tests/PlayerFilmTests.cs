/*
 * Exercises player-made films across two gamers sharing one server data file. A first gamer
 * uploads seven films; deleting the prefs and save files then makes the next start sign up a fresh
 * gamer, who browses, buys and ranks those films. Uploads and sales are checked by reading tables
 * from BackEndServer.json with Table, and WaitFor covers rows that arrive through SDK callbacks.
 * Paid purchases set the static UnityPurchasing.paid and GameServer.receiptsValid flags and reset
 * them in finally, so later tests start unpaid.
 */
using System.IO;
using System.Linq;
using BackEnd;
using LitJson;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Players' films: one gamer uploads, a second gamer on the same server browses and buys.</summary>
public class PlayerFilmTests : FromStart
{
    /// <summary>
    /// Film1 is uploaded before a nickname is set and Film2 to Film7 after it, so the two maker
    /// names can be told apart on the browse pages.
    /// </summary>
    void UploadSevenFilmsThenSwitchGamer()
    {
        StartTheater();
        Player.Run("NetworkM Usermovieplus 1 80 40 1 110 Film1 Anonymous");  // a new player has no nickname
        Player.Run("set NetworkM nickname Director");
        for (int i = 2; i <= 7; i++) Player.Run($"NetworkM Usermovieplus 2 {30 + i} 40 3 120 Film{i} Made-by-a-player");
        Assert.Equal(7, Table("usermovie").Count);
        // The first row, Film1, carries the name stored for a maker with no nickname.
        Assert.Equal("익명의 감독", Table("usermovie")[0]["nickname"]["S"].ToString());

        // BackEndServer.json is left in place, so the uploads survive while the next start signs
        // up a new gamer.
        File.Delete(Path.Combine(data, "PlayerPrefs.json"));            // a second gamer
        File.Delete(Path.Combine(data, "SaveData.es3"));
        StartTheater();
    }

    [Fact]
    public void RecentFilmsPageFiveWithMakersAndDetails()
    {
        UploadSevenFilmsThenSwitchGamer();
        Player.Run("Usermoviepop SetActive true");
        string page = Look("Usermoviepop");
        // Recent lists newest first, five per page: Film7 down to Film3 on page one.
        Assert.Contains("Usermoviepop/Slot1/title1: Film7", page);
        Assert.Contains("Usermoviepop/Slot1/power1: Director", page);
        Assert.Contains("Usermoviepop/Slot5/title5: Film3", page);
        Assert.Contains("Usermoviepop/Slot5/power5: Director", page);
        // Page two holds only the remaining Film2 and Film1, so Slot3 is hidden.
        Player.Run("Usermoviepop Righttouch");
        page = Look("Usermoviepop");
        Assert.Contains("Usermoviepop/Slot2/title2: Film1", page);
        Assert.Contains("Usermoviepop/Slot2/power2: 익명의 감독", page);
        Assert.False(Player.Find("Usermoviepop").transform.Find("Slot3").gameObject.activeSelf);
        // Movietext1 opens the details of the current page's first slot, Film2.
        Player.Run("Usermoviepop Movietext1");
        Assert.Contains("SpinResult/title: Film2", Look("SpinResult"));
    }

    [Fact]
    public void BuyingNeedsAdRemovalThenPopularRanksSales()
    {
        UploadSevenFilmsThenSwitchGamer();
        var info = Part<FloorInfo>("FloorInfo");
        Player.Run("Usermoviepop SetActive true");
        Assert.False(Player.Find("Selfad").activeSelf);
        // Without ad removal, buying shows the self ad and adds nothing, so moviecount stays at
        // the starting film.
        Player.Run("Usermoviepop Choice1");
        Assert.True(Player.Find("Selfad").activeSelf);
        Assert.Equal(1, info.moviecount);

        // Both flags must be true for the ad-removal purchase to be paid and its receipt accepted.
        UnityPurchasing.paid = true;
        GameServer.receiptsValid = true;
        try { Player.Run("Purchaser BuyProductID 03_noad"); }
        finally { UnityPurchasing.paid = false; GameServer.receiptsValid = false; }
        // This time Choice1 buys Film7, giving one sale row.
        Player.Run("Usermoviepop Choice1");
        WaitFor(() => Table("soldmovieindate").Count == 1);
        Player.Run("Usermoviepop Popular");                           // one film sold: one rank
        Assert.Contains("Usermoviepop/Slot1/title1: Film7", Look("Usermoviepop"));
        Assert.False(Player.Find("Usermoviepop").transform.Find("Slot2").gameObject.activeSelf);
        Player.Run("Usermoviepop Recent");
        // Page one's slots 2 to 5 are Film6 to Film3, so this buys Film6 three times, Film5 twice
        // and Film4 and Film3 once: with Film7 that makes 8 sales and moviecount 1 + 8 = 9.
        foreach (int k in new[] { 2, 3, 4, 5, 2, 2, 3 }) Player.Run("Usermoviepop Choice" + k);
        Assert.Equal(9, info.moviecount);
        var films = Part<FloorController>("FloorInfo");
        Assert.Equal("Film7", films.predata[2].title);
        Assert.Equal(1001, films.mymakingfilm[1].moviecode);
        // Film7 lands in predata[2] after the starting film, and knownmovie holds that same
        // object, not a copy.
        Assert.Same(films.predata[2], films.knownmovie[2]);
        // The details view shows the last film bought, Film5 (Choice3).
        Assert.Contains("SpinResult/title: Film5", Look("SpinResult"));
        WaitFor(() => Table("soldmovieindate").Count == 8);
        Assert.Equal(8, Table("soldmovie").Count);

        Player.Run("Usermoviepop Popular");
        string ranks = Look("Usermoviepop");
        Assert.Contains("Usermoviepop/Slot1/title1: Film6", ranks);                  // sold three times
        Assert.Contains("Usermoviepop/Slot2/title2: Film5", ranks);                  // twice
    }

    [Fact]
    public void RecordsArriveInTheirTables()
    {
        StartTheater();
        Player.Run("NetworkM CloudUpdate saved");
        Player.Run("NetworkM BackendAdd 7");
        // Polls until the rows from both calls have been written.
        WaitFor(() => Table("cloud").Count == 1 && Table("item").Count == 1);
        Assert.Equal("saved", Table("cloud")[0]["c"]["S"].ToString());
        Assert.Equal("7", Table("item")[Table("item").Count - 1]["change"]["N"].ToString());
        // The item row's inDate is the id that NetworkM keeps in dataid.
        Assert.Equal(Table("item")[Table("item").Count - 1]["inDate"]["S"].ToString(), Part<NetworkM>("NetworkM").dataid);
    }
}
