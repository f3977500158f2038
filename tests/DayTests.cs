/*
 * Runs the theater through its game clock and the events tied to it: days, weeks and months
 * rolling over, the day-end reset and record, offline earnings after a restart with a shifted
 * server clock, coupons, setting links, the world map and login retry. Tests jump the clock with
 * set commands, then wait in game seconds and read component fields or the text Look shows.
 * GameServer.clockOffset is static and shared, so each test that changes it puts it back to zero
 * in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BackEnd;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DayTests : FromStart
{
    [Fact]
    public void ClockRollsQuartersHoursDaysWeeksMonths()
    {
        StartTheater();
        var timer = Part<Timer>("Timer");
        // A quarter hour passes every 15 seconds, so 15.2 s gives hourcheck 0.25. Another 45 s
        // completes the hour, rolling hour to 1 and hourcheck back to 0.
        Player.Wait(15.2f);
        Assert.Equal(0.25f, timer.hourcheck);
        Player.Wait(45f);
        Assert.Equal(1, timer.hour);
        Assert.Equal(0f, timer.hourcheck);

        // Setting hour to 15 and waiting a minute crosses the day end, which moves day to 1 and
        // the shown weekday one step forward.
        Player.Run("set Timer hour 15");
        Player.Wait(60);
        Assert.Equal(1, timer.day);
        Assert.Contains("UIManager/Day: 화", Look("UIManager"));

        // daycheck 6 makes this the last day of the week, so the day end rolls week to 1, the
        // label reads 2 and the weekday starts over.
        Player.Run("set Timer daycheck 6");
        Player.Run("set Timer hour 15");
        Player.Wait(60);
        Assert.Equal(1, timer.week);
        Assert.Contains("UIManager/Week: 2", Look("UIManager"));
        Assert.Contains("UIManager/Day: 월", Look("UIManager"));

        // With weekcheck 3 as well, the same day end also rolls the month, and the week label goes
        // back to 1.
        Player.Run("set Timer weekcheck 3");
        Player.Run("set Timer daycheck 6");
        Player.Run("set Timer hour 15");
        Player.Wait(60);
        Assert.Equal(1, timer.month);
        Assert.Contains("UIManager/Month: 2", Look("UIManager"));
        Assert.Contains("UIManager/Week: 1", Look("UIManager"));
    }

    [Fact]
    public void DayEndResetsSchedulesAndRecordsTheDay()
    {
        BuildFloor2();
        PickScreen(2);
        Player.Run("MovieChoice Choice1");
        var info = Part<FloorInfo>("FloorInfo");
        Player.Run("set Timer hour 15");
        Player.Wait(61);
        // The day end zeroes the floor's shows and refills remainschedule with as many shows as
        // fit in a day: daytime divided by the film's length plus cleaning time.
        Assert.Equal(0, info.schedule[2]);
        int time = Part<FloorController>("FloorInfo").fdataMap[2].time;
        Assert.Equal(info.daytime / (time + info.cleantime), info.remainschedule[2]);

        // Daily records are the item rows without a change field. Exactly one must appear, for day
        // 1 on floor 2.
        List<LitJson.JsonData> Daily() => Table("item").Cast<LitJson.JsonData>().Where(r => !((System.Collections.IDictionary)r).Contains("change")).ToList();
        WaitFor(() => Daily().Count > 0);                              // the record goes by callback
        var daily = Daily();
        Assert.Single(daily);
        Assert.Equal("1", daily[0]["day"]["N"].ToString());
        Assert.Equal("2", daily[0]["floor"]["N"].ToString());
    }

    [Fact]
    public void OfflineEarningsAfterTenMinutesOnly()
    {
        StartTheater();
        Player.Wait(16);
        Player.Run("set Timer hour 15");
        Player.Wait(61);                                   // the day end saves the quit stamp
        try
        {
            // Five minutes away is under the ten-minute threshold, so no idle popup shows after
            // the restart.
            GameServer.clockOffset = TimeSpan.FromMinutes(5);
            Start();
            Player.Wait(15);
            Assert.False(Player.Find("Idlepop").activeSelf);

            // 20.5 minutes is shown as 20 and pays two 10-minute blocks. Collecting adds the pay
            // as item code 9, under the newest key in itemlist.
            GameServer.clockOffset = TimeSpan.FromMinutes(20.5);
            Start();
            Player.Wait(15);
            string shown = Look("Idlepop");
            Assert.Contains("Idlepop/co1: 4만원", shown);              // rank 1: 2 per 10 minutes
            Assert.Contains("Idlepop/co2: 00시간 20분", shown);
            Player.Run("Idlepop Getcoin");
            var items = Part<ItemFun>("ItemM").itemlist;
            Assert.Equal("9", items[items.Keys.Max()].codenum);
            Assert.Equal(4, items[items.Keys.Max()].howmany);
        }
        finally { GameServer.clockOffset = TimeSpan.Zero; }
    }

    [Fact]
    public void CouponsGrantByUuidOrAlert()
    {
        StartTheater();
        // The file is written after the start, so the coupon list is read when the coupon is used,
        // not at startup.
        File.WriteAllText(Path.Combine(data, "Coupons.csv"), "WELCOME,124\n");
        Player.Run("Couponpop SetActive true");
        Player.Run("set Couponpop coupontext WELCOME");
        Assert.False(Player.Find("ItemAlert").activeSelf);
        Player.Run("Couponpop Usingcoupon");
        var items = Part<ItemFun>("ItemM").itemlist;
        // uuid 124 grants 50000 of item code 9 and raises ItemAlert.
        Assert.Equal(50000, items.Values.Single(i => i.codenum == "9").howmany);
        Assert.True(Player.Find("ItemAlert").activeSelf);

        Assert.False(Player.Find("CouponAlert").activeSelf);
        Player.Run("Couponpop Usingcoupon");                             // used already
        Assert.True(Player.Find("CouponAlert").activeSelf);
        Player.Run("CouponAlert SetActive false");
        // An unknown code shows no alert and adds nothing, so itemlist still holds only the one
        // grant.
        Player.Run("set Couponpop coupontext W");
        Player.Run("Couponpop Usingcoupon");
        Assert.False(Player.Find("CouponAlert").activeSelf);
        Assert.Single(items);
    }

    [Fact]
    public void SettingsLinksAndRestore()
    {
        StartTheater();
        Player.Run("SettingPop SetActive true");
        Player.Run("SettingPop Youtube");
        Player.Run("SettingPop Restorebtn");
        // On this platform both actions only log: the link as an OpenURL line and the restore as a
        // failure naming Android.
        Assert.Contains("OpenURL http://www.youtube.com/examplechannel", log.ToString());
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", log.ToString());
    }

    [Fact]
    public void WorldMapLoadsMapAndTheater()
    {
        StartTheater();
        Player.Run("WorldMapM SetActive true");
        Player.Run("WorldMapM Seoul");
        Player.Wait(2);
        // Seoul loads build index 2 and hides the loading screen within two seconds. Mainland
        // returns to index 1 with the theater UI.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Player.Find("LoadingScreen").activeSelf);
        Player.Run("WorldMapM Mainland");
        Player.Wait(2);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("UIManager/Coin", Look());
    }

    [Fact]
    public void LoginRetryButtonsAfterFailedLogin()
    {
        Directory.CreateDirectory(data);
        // A saved ID the server does not know makes the automatic login fail. The retry buttons
        // and Notstable are still hidden at 3 seconds and shown by 10.
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"ID\":\"GONE\",\"password\":\"x\"}");
        Start();
        Player.Wait(3);
        Assert.False(Player.Find("loginbtn").activeSelf || Player.Find("signbtn").activeSelf || Player.Find("Notstable").activeSelf);
        Player.Wait(7);
        Assert.True(Player.Find("loginbtn").activeSelf);
        Assert.True(Player.Find("signbtn").activeSelf);
        Assert.True(Player.Find("Notstable").activeSelf);
        Assert.DoesNotContain("UIManager/Coin", Look());
        // Autosignup makes a new account, and logging in then reaches the theater under an ID
        // other than the stale one.
        Player.Run("LoginManager Autosignup");
        Player.Run("LoginManager ACustomLogin");
        Player.Wait(2);
        Assert.Contains("UIManager/Coin", Look());
        Assert.NotEqual("GONE", PlayerPrefs.GetString("ID"));
    }
}
