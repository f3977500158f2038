/*
 * Runs an in-game clock from frame time and performs the daily rollover. Update adds real seconds:
 * every 15 seconds a quarter-hour passes and the date display refreshes, about every 60 seconds an
 * hour passes, and after 16 hours a day ends, which rolls over into weeks, months and years.
 * Dayplus does the end-of-day work of saving, swapping in queued movies and resetting screening
 * counts. Check5 polls every 3 seconds and ends the day early once every floor is finished or
 * idle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Timer : MonoBehaviour
{
    public float daysecond;
    public float checksecond;
    public float second;
    public float hourcheck;
    public int day;
    public int daycheck;
    public int week;
    public int weekcheck;
    public int month;
    public int monthcheck;
    public int year;
    public int hour;
    private FloorController floorcontroller;
    private FloorInfo floorinfo;
    private BuildingInfo buildinginfo;
    public GameObject UIManager;
    public GameObject FloorInfo;
    public GameObject BuildingInfo;
    public GameObject Property;
    public GameObject DailyresultPOP;
    public GameObject ScreenPick;
    public GameObject NetworkM;
    public GameObject AdM;
    public GameObject Purchaser;

    private UIController uicontroller;
    private Property property;
    private ScreenPick screenpick;
    private NetworkM networkm;
    private ADmanager adm;

    private Purchaser purchaser;

    public bool stop;


    void Start()
    {
        uicontroller = UIManager.GetComponent<UIController>();
        floorcontroller = FloorInfo.GetComponent<FloorController>();
        floorinfo = FloorInfo.GetComponent<FloorInfo>();
        buildinginfo = BuildingInfo.GetComponent<BuildingInfo>();
        property = Property.GetComponent<Property>();
        networkm = NetworkM.GetComponent<NetworkM>();
        adm = AdM.GetComponent<ADmanager>();
        purchaser = Purchaser.GetComponent<Purchaser>();
        screenpick = ScreenPick.GetComponent<ScreenPick>();
        StartCoroutine(Check5());
    }

    void Update()
    {

        daysecond += Time.deltaTime;
        checksecond += Time.deltaTime;
        second += Time.deltaTime;




        // Each 15-second tick adds 0.25 to hourcheck. The network check runs only when some
        // connection is reachable.
        if (checksecond > 15f)
        {
                checksecond = 0f;
                hourcheck += 0.25f;
                uicontroller.Datechange();
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                networkm.Quittimecheck();
            }
        }

        // This also clears checksecond so the quarter-hour ticks restart in step with each new
        // hour.
        if (second > 59.9f)
        {
            checksecond = 0f;
            second = 0f;
            hourcheck = 0f;
            hour += 1;
        }

        // Since hour is an int compared with 15, the day ends when hour reaches 16, so a day lasts
        // 16 in-game hours.
        if (hour > 15f)
        {
            day += 1;
            daycheck += 1;
            daysecond = 0f;
            hour = 0;
            Dayplus();
            uicontroller.Datechange();
        }
        // The equality tests still fire when Check5 adds a day, because the cascade runs again on
        // the next frame.
        if (daycheck == 7)
        {
            week += 1; weekcheck += 1; daycheck = 0;
            uicontroller.Datechange();
        }
        if (weekcheck == 4)
        {
            month += 1; monthcheck += 1; week = 0; weekcheck = 0;
            uicontroller.Datechange();
        }
        if (monthcheck == 12)
        {
            year += 1; month = 0; monthcheck = 0;
            uicontroller.Datechange();
        }


    }

    void Dayplus()
    {
        ES3AutoSaveMgr.Instance.Save();
        // Only floors 2 through currentfloor inclusive are processed, and floors 0 and 1 are
        // skipped.
        for (int A = 2; A < buildinginfo.currentfloor + 1; A++)
        {
            // A queued movie replaces the current one only if a change is pending and ppp matches
            // changepppcheck.
            if (floorinfo.changemovie[A] > 0 && floorinfo.ppp[A] == floorinfo.changepppcheck[A])
            {
                floorcontroller.fdataMap[A] = floorcontroller.tomorrowmovie[A];
                floorinfo.remainschedule[A] = floorcontroller.fdataMap[A].schedule;

                floorinfo.changemovie[A] = 0;
            }
        }
        for (int A = 2; A < buildinginfo.currentfloor + 1; A++)
        {
            if (floorinfo.opencheck[A] == true)
            {
                floorinfo.schedule[A] = 0;
                // The number of showings is the day length divided by one movie plus cleaning. For
                // example, daytime 960, time 100 and cleantime 20 give 8.
                floorinfo.remainschedule[A] = floorinfo.daytime / (floorcontroller.fdataMap[A].time + floorinfo.cleantime);
            }
        }

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            networkm.BackendAdd();
        }
    }

    public IEnumerator Check5()
    {
        
            while (true)
            {
                int finishedfloors = 0;
                int idlefloors = 0;

                for (int A = 2; A < buildinginfo.currentfloor + 1; A++)
                {                
                    if (floorinfo.playmode[A] == 5)
                    {
                        finishedfloors += 1;
                    }
                    if (floorinfo.playmode[A] == 0)
                    {
                        idlefloors += 1;
                    }                 
                }
                // The loop covers currentfloor minus 1 floors, so adding 1 means every floor is
                // finished or idle. For example, with currentfloor 4, 1 finished and 2 idle give
                // 4.
                if (finishedfloors + idlefloors + 1 == buildinginfo.currentfloor && finishedfloors > 0)
                {
                    DailyresultPOP.GetComponent<Dailyresult>().payday = true;
                    DailyresultPOP.SetActive(true);
                    // This repeats the natural day rollover directly and clears the day's earnings
                    // counters before Dayplus runs.
                    checksecond = 0f; second = 0f; hourcheck = 0f; day += 1; daycheck += 1; daysecond = 0f; hour = 0;
                    property.dticketcoin = 0; property.dpopcorncoin = 0; property.dtipcoin = 0; property.drefundcoin = 0; property.dailycustomer = 0; property.dadcoin = 0;
                    Dayplus();
                }
                yield return new WaitForSeconds(3);
            }  
        }
    }   
