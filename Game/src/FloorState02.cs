/*
 * Every half second, updates a slider with the progress of the current phase for one floor. While
 * waiting, it shows the fraction of the first 60 seconds of the day. While showing, it divides the
 * time since starttime by the movie length. While operating or cleaning, it divides that time by
 * half the cleaning time. When the day is over it resets to 0. Type-6 floors keep the slider
 * hidden and never update it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FloorState02 : MonoBehaviour
{
    public GameObject Progress;
    public GameObject FloorCheck;
    public GameObject FloorInfo;
    public GameObject Timer;

    FloorCheck floorcheck;
    FloorInfo floorinfo;
    FloorController floorcontroller;
    Timer timer;

    Slider progress;

    float mytime;
    float mycleantime;

    bool firsttime;
    void Start()
    {
        FloorInfo = GameObject.FindGameObjectWithTag("FloorInfo");
        floorinfo = FloorInfo.GetComponent<FloorInfo>();
        floorcontroller = FloorInfo.GetComponent<FloorController>();
        floorcheck = FloorCheck.GetComponent<FloorCheck>();

        Timer = GameObject.FindGameObjectWithTag("Timer");
        timer = Timer.GetComponent<Timer>();

        mytime = floorcontroller.fdataMap[floorcheck.myfloor].time;
        // Integer division: a cleantime of 40 gives 20. Example: while operating with starttime
        // 100 and daysecond 110, the value is 10 / 20 = 0.5.
        mycleantime = floorinfo.cleantime / 2;

        if (floorinfo.screentype[floorcheck.myfloor] != 6)
        {
            Progress.gameObject.SetActive(true);
        }

        firsttime = true;
        progress = Progress.GetComponent<Slider>();
        StartCoroutine(Check1());
    }



    IEnumerator Check1()
    {
        while (true)
        {
            if (floorinfo.screentype[floorcheck.myfloor] != 6)
            {
                if (floorinfo.playmode[floorcheck.myfloor] == 1)
                {
                    // Both divisors are read again once per waiting phase, so a new fdataMap entry
                    // for the floor takes effect on the next day; the end-of-day state sets the
                    // flag again.
                    if (firsttime)
                    {
                        mytime = floorcontroller.fdataMap[floorcheck.myfloor].time;
                        mycleantime = floorinfo.cleantime / 2;
                        firsttime = false;
                    }

                    // Example: daysecond 30 gives 30 / 60 = 0.5.
                    progress.value = timer.daysecond / 60.0f;
                }
                else if (floorinfo.playmode[floorcheck.myfloor] == 3)
                {
                    progress.value = (timer.daysecond - floorinfo.starttime[floorcheck.myfloor]) / mytime;
                }
                else if (floorinfo.playmode[floorcheck.myfloor] == 2 || floorinfo.playmode[floorcheck.myfloor] == 4)
                {
                    progress.value = (timer.daysecond - floorinfo.starttime[floorcheck.myfloor]) / mycleantime;
                }
                else if (floorinfo.playmode[floorcheck.myfloor] == 5)
                {
                    progress.value = 0;

                    firsttime = true;
                }
            }

            yield return new WaitForSeconds(0.5f);
        }

    }


}
