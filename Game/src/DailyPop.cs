/*
 * Drives a daily reward board of eight buttons. On start it reads server time and either counts
 * whole days since the saved networkm.mytimestamp or stores the current time as that stamp. It
 * then unlocks buttons 2 to 7 only when enough days have passed and their ItemFun claim flag is
 * still false, while buttons 1 and 8 depend only on their flags. Each Day handler grants its
 * reward, sets its flag, locks its button and fades in the alert. A coroutine that runs once per
 * second handles button 8's cooldown, which Day8 starts by stamping every10mstamp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BackEnd;
using System;
using LitJson;

public class DailyPop : MonoBehaviour
{
    public GameObject NetworkM;
    public GameObject Dalert;
    public GameObject ItemFun;
    NetworkM networkm;
    public Button b1;
    public Button b2;
    public Button b3;
    public Button b4;
    public Button b5;
    public Button b6;
    public Button b7;
    public Button b8;
    Alert dailyalert;
    ItemFun itemfun;
    public TextMeshProUGUI co1;
    public TextMeshProUGUI co2;
    public TextMeshProUGUI co3;
    public TextMeshProUGUI co4;
    public TextMeshProUGUI co5;
    public TextMeshProUGUI co6;
    public TextMeshProUGUI co7;
    public TextMeshProUGUI co8;

    private void Start()
    {
        networkm = NetworkM.GetComponent<NetworkM>();
        dailyalert = Dalert.GetComponent<Alert>();
        itemfun = ItemFun.GetComponent<ItemFun>();

        int remaindays = 0;

        if(networkm.mytimestamp != 0)
        {
            // Seconds since the epoch are found by subtracting the epoch converted to local time
            // from the server's parsed utcTime; every time read below uses the same expression.
            TimeSpan timeSpan = DateTime.Parse(Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString()) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

            // Adding 50400 before the integer division moves where a day count rolls over. For
            // example, 36000 s since the stamp gives (36000+50400)/86400 = 1 day.
            remaindays = ((int)timeSpan.TotalSeconds - networkm.mytimestamp + 50400) / 86400;

            networkm.firstcheck = false;
        }
        else
        {
            TimeSpan timeSpan = DateTime.Parse(Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString()) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

            // On a first visit, now becomes the stamp and remaindays stays 0, so buttons 2 to 7
            // stay locked.
            networkm.mytimestamp = (int)timeSpan.TotalSeconds;
        }

        

        // Every button starts locked, and the checks below unlock only those allowed.
        b1.interactable = false;
        b2.interactable = false;
        b3.interactable = false;
        b4.interactable = false;
        b5.interactable = false;
        b6.interactable = false;
        b7.interactable = false;
        b8.interactable = false;

        if (!itemfun.i1)
        {
            b1.interactable = true;
        }
        else
        {
            co1.text = "완료";
        }
        // Button n (2 to 7) needs remaindays of at least n-1, so after 3 days buttons 2 to 4 can
        // open. Claimed buttons get the completed label; unclaimed locked ones keep their current
        // text.
        if (remaindays > 0 && !itemfun.i2)
        {
            b2.interactable = true;
        }
        else if (itemfun.i2)
        {
            co2.text = "완료";
        }
        if (remaindays > 1 && !itemfun.i3)
        {
            b3.interactable = true;
        }
        else if (itemfun.i3)
        {
            co3.text = "완료";
        }
        if (remaindays > 2 && !itemfun.i4)
        {
            b4.interactable = true;
        }
        else if (itemfun.i4)
        {
            co4.text = "완료";
        }
        if (remaindays > 3 && !itemfun.i5)
        {
            b5.interactable = true;
        }
        else if (itemfun.i5)
        {
            co5.text = "완료";
        }
        if (remaindays > 4 && !itemfun.i6)
        {
            b6.interactable = true;
        }
        else if (itemfun.i6)
        {
            co6.text = "완료";
        }
        if (remaindays > 5 && !itemfun.i7)
        {
            b7.interactable = true;
        }
        else if (itemfun.i7)
        {
            co7.text = "완료";
        }
        // Button 8 ignores the day count, and only its flag, which the countdown clears, decides
        // whether it is open.
        if (!itemfun.i8)
        {
            b8.interactable = true;
        }
        else
        {
            b8.interactable = false;
        }

        StartCoroutine(Every10check());
    }

    private void OnEnable()
    {
        // Re-running Start on enable re-reads server time, rebuilds the button states and starts
        // another Every10check coroutine.
        Start();
    }

    IEnumerator Every10check()
    {

        while (true)
        {
            // The countdown runs only once button 8 has been claimed and a stamp exists; otherwise
            // each tick overwrites every10mstamp with the current time.
            if (networkm.every10mstamp != 0 && itemfun.i8)
            {
                TimeSpan timeSpan = DateTime.Parse(Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString()) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
                int nowstamp = (int)timeSpan.TotalSeconds;
                // Remaining time is 300 s minus the elapsed seconds; 75 s elapsed leaves 225,
                // shown as 03:45.
                float remainseconds = 300 - (nowstamp - networkm.every10mstamp);
                double remainminute = Math.Truncate(remainseconds / 60);
                double remainsecond = Math.Truncate(remainseconds % 60);

                if(remainsecond == 60)
                {
                    remainsecond = 0;
                }

                co8.text = string.Format("{0:00}", remainminute) + ":" + string.Format("{0:00}", remainsecond);

                // With under one second left, button 8 reopens, its flag and stamp are cleared,
                // and the label switches to the claim text.
                if (remainseconds < 1)
                {
                    itemfun.i8 = false;
                    b8.interactable = true;
                    networkm.every10mstamp = 0;
                    co8.text = "받기";
                }
            }
            else
            {
                TimeSpan timeSpan = DateTime.Parse(Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString()) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

                networkm.every10mstamp = (int)timeSpan.TotalSeconds;
            }

            yield return new WaitForSeconds(1f);
        }
    }


    /// <summary>
    /// Rewards are: day 1, 10 gems; day 2, 5 energy; day 3, 20 gems; day 4, 10 energy; day 5, 20
    /// gems and 10000 coins; day 6, 20 gems and 10 energy; day 7, 30 gems and 10000 coins.
    /// </summary>
    public void Day1()
    {
        itemfun.Getitemgem(10);
        itemfun.i1 = true;
        b1.interactable = false;
        Dalert.SetActive(true);
        dailyalert.FadeIn();
        co1.text = "완료";
    }
    public void Day2()
    {
        itemfun.Getitemenergy(5);
        itemfun.i2 = true;
        b2.interactable = false;
        Dalert.SetActive(true);
        dailyalert.FadeIn();
        co2.text = "완료";
    }
    public void Day3()
    {
        itemfun.Getitemgem(20);
        itemfun.i3 = true;
        b3.interactable = false;
        Dalert.SetActive(true);
        dailyalert.FadeIn();
        co3.text = "완료";
    }
    public void Day4()
    {
        itemfun.Getitemenergy(10);
        itemfun.i4 = true;
        b4.interactable = false;
        Dalert.SetActive(true);
        dailyalert.FadeIn();
        co4.text = "완료";
    }
    public void Day5()
    {
        itemfun.Getitemgem(20);
        itemfun.Getitemcoin(10000);
        itemfun.i5 = true;
        b5.interactable = false;
        Dalert.SetActive(true);
        dailyalert.FadeIn();
        co5.text = "완료";
    }
    public void Day6()
    {
        itemfun.Getitemgem(20);
        itemfun.Getitemenergy(10);
        itemfun.i6 = true;
        b6.interactable = false;
        Dalert.SetActive(true);
        dailyalert.FadeIn();
        co6.text = "완료";
    }
    public void Day7()
    {
        itemfun.Getitemgem(30);
        itemfun.Getitemcoin(10000);
        itemfun.i7 = true;
        b7.interactable = false;
        Dalert.SetActive(true);
        dailyalert.FadeIn();
        co7.text = "완료";
    }
    public void Day8()
    {
        itemfun.Getitemgem(2);
        itemfun.i8 = true;
        b8.interactable = false;
        Dalert.SetActive(true);
        dailyalert.FadeIn();

        TimeSpan timeSpan = DateTime.Parse(Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString()) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();

        // Stamping the claim time starts the 300-second countdown that Every10check shows on co8.
        networkm.every10mstamp = (int)timeSpan.TotalSeconds;
    }
}
