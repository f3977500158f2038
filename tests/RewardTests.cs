/*
 * Covers daily and progress rewards: the day-end result with wages, stamp rewards counted from the
 * first claim, the tutorial's time freezes, the heart meter, and rank and level rules. Tests read
 * state through Part and screens through Look. GameServer.clockOffset is static, so it is shifted
 * to simulate later days and reset in finally.
 */
using System;
using System.Linq;
using BackEnd;
using UnityEngine;
using Xunit;

public class RewardTests : FromStart
{
    [Fact]
    public void EarlyDayEndShowsDailyResultAndPaysWages()
    {
        BuildFloor2();
        PickScreen(2);
        Player.Run("MovieChoice Choice1");
        var info = Part<FloorInfo>("FloorInfo");
        var queue = Part<Totalcus>("CusManager");
        info.maxinpeople[2] = 1;                                       // one seat: the rest queue
        // Waits until playmode is 3 while waitingplace contains 14, so people are waiting when the
        // last show starts.
        for (int s = 0; s < 300 && !(info.playmode[2] == 3 && queue.waitingplace.Contains(14)); s++) Player.Wait(1);
        info.remainschedule[2] = info.schedule[2];                     // this is the day's last show
        var property = Part<Property>("PropertyManager");
        // Waits up to 600 seconds for playmode 5, the state this test treats as the early day end.
        for (int s = 0; s < 600 && info.playmode[2] != 5; s++) Player.Wait(1);
        Assert.Equal(5, info.playmode[2]);
        // The totals are read before the result shows, because showing it pays wages and resets
        // dticketcoin to 0.
        double before = property.coin, ticket = property.dticketcoin, refund = property.drefundcoin;
        Assert.True(refund > 0);                                       // the queue left when the last show began
        // Wages are 3 per employee across box office, concession and floor 2: for example, 3 staff
        // show a payment of 9.0.
        int staff = Part<Info>("Boxoffice").employee + Part<Info>("Concession").employee + info.employee[2];
        Player.Wait(3.5f);

        Assert.True(Player.Find("DailyresultPOP").activeSelf);
        string shown = Look("DailyresultPOP");
        Assert.Contains("DailyresultPOP/payment: - " + string.Format("{0:F1}", staff * 3) + "만", shown);
        Assert.Contains("DailyresultPOP/dticketcoin: " + string.Format("{0:F1}", ticket) + "만", shown);
        Assert.Contains("DailyresultPOP/drefundcoin: - " + string.Format("{0:F1}", refund) + "만", shown);
        // Only wages come off coins when the result shows.
        Assert.Equal(before - staff * 3, property.coin, 3);
        Assert.Equal(0, property.dticketcoin);
        Assert.Equal(1, Part<Timer>("Timer").day);

        // Kept leaves out recorded takings, so only an unrecorded change, such as a second wage
        // payment, would move it.
        double kept = Kept(property);
        Player.Run("DailyresultPOP SetActive false");                  // shown again: the day's wages are not paid twice
        Player.Run("DailyresultPOP SetActive true");
        Assert.Equal(kept, Kept(property), 3);
    }

    [Fact]
    public void DailyRewardsByDaysSinceFirstStamp()
    {
        StartTheater();
        Player.Run("DailyPop SetActive true");
        Assert.True(Part<DailyPop>("DailyPop").b1.interactable);
        // On a first open only the day-1 button is usable.
        Assert.False(Part<DailyPop>("DailyPop").b2.interactable);
        Player.Run("DailyPop Day1");
        Assert.Contains("DailyPop/co1: 완료", Look("DailyPop"));
        var items = Part<ItemFun>("ItemM");
        int count = items.itemlistnum;
        // Player.Run returns the command's reply; the locked button answers instead of paying
        // again.
        Assert.Equal("b1 is locked\n", Player.Run("DailyPop Day1").Replace("\r", ""));   // paid once
        Player.Run("DailyPop Day3");                                   // day 3 is not reached
        Assert.Equal(count, items.itemlistnum);
        // Day3 added no item, so the newest item is still the day-1 reward holding 10.
        Assert.Equal(10, items.itemlist.Values.Last().howmany);
        Player.Run("DailyPop SetActive false");
        try
        {
            // Two days after the first stamp, days 2 and 3 unlock, while day 1 (already claimed)
            // and day 4 stay locked.
            GameServer.clockOffset = TimeSpan.FromDays(2);
            Player.Run("DailyPop SetActive true");
            var pop = Part<DailyPop>("DailyPop");
            Assert.False(pop.b1.interactable);
            Assert.True(pop.b2.interactable && pop.b3.interactable);
            Assert.False(pop.b4.interactable);
        }
        finally { GameServer.clockOffset = TimeSpan.Zero; }
    }

    [Fact]
    public void TutorialFreezesTimeUntilItsScenesAreWalked()
    {
        // Uses Start rather than StartTheater so the tutorial is walked here.
        Start();
        Player.Wait(15);
        var tutorial = Part<Tutorial>("TutorialM");
        Assert.Equal(0f, Time.timeScale);
        Player.Run("TutorialM Sc01");
        // Seven clicks go from scene 1 to scene 8, where time runs again.
        for (int i = 0; i < 7; i++) Player.Run("click");
        Assert.Equal(8, tutorial.scnum);
        Assert.Equal(1f, Time.timeScale);
        // Scene 9 freezes time again until three clicks reach scene 12.
        Player.Run("TutorialM Sc09");
        Assert.Equal(0f, Time.timeScale);
        for (int i = 0; i < 3; i++) Player.Run("click");
        Assert.Equal(12, tutorial.scnum);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HeartMeterGivesItemAndChangesForGems()
    {
        StartTheater();
        var hearts = Part<HeartM>("HeartM");
        Assert.False(Player.Find("Heart1").activeSelf);
        Player.Run("set HeartM hpoint 30");                          // rank 1 fills at 30
        Player.Wait(1.5f);
        Assert.True(Player.Find("Heart1").activeSelf);
        // Pushing a full meter gives an item with code "1" and empties hpoint.
        Player.Run("HeartM Pushheart");
        var item = Part<ItemFun>("ItemM").itemlist.Values.Last();
        Assert.Equal("1", item.codenum);
        Assert.Equal(0, hearts.hpoint);
        Assert.False(Player.Find("ChangeHeart").activeSelf);
        Player.Run("HeartM Pushheart");                               // empty: the change panel
        Assert.True(Player.Find("ChangeHeart").activeSelf);
        // Changing 3 hearts takes 2 gems from the starting 10 and sets myheart to 3.
        Player.Run("HeartM HeartChangeBtn 3");
        Assert.Equal(8, Part<Property>("PropertyManager").gem);
        Assert.Equal(3, hearts.myheart);
    }

    [Fact]
    public void RankRisesWithSatisfactionAndFloorsLevelWithPoints()
    {
        StartTheater();
        var levels = Part<LevelM>("LevelM");
        Player.Run("set Boxoffice satisfaction 0.6");
        Player.Run("set Concession satisfaction 0.6");
        Player.Wait(1.5f);
        // Satisfaction of 0.6 at both counters alone leaves rank 1.
        Assert.Equal(1, levels.theatherlevel);                       // needs four floors too
        Player.Run("set BuildingManager currentfloor 4");
        Player.Wait(1.5f);
        Assert.Equal(2, levels.theatherlevel);
        // 100 level points reach level 2, and the newest item then holds 5.
        Player.Run("set LevelM mylevelpoint 100");
        Player.Wait(1.5f);
        Assert.Equal(2, levels.mylevel);
        Assert.Contains("LevelM/mylevelGUI: 2", Look("LevelM"));
        Assert.Equal(5, Part<ItemFun>("ItemM").itemlist.Values.Last().howmany);
    }
}
