/*
 * Runs construction of the next building floor. InfoUpdate reads time, price and energy from the
 * nextfloor CSV row indexed by currentfloor and fills the panel. Buildingfloor pays the price and
 * starts Building, which adds 1 to buildingInfo.gotime each second until it reaches the row's
 * time, then calls MakeShutter to add the floor prefab and raise this shutter. Progress lives in
 * BuildingInfo (buildingcheck, gotime, servertimestamp), so Awake can resume a build by adding the
 * server seconds passed since it started. Usingenergy spends energy to jump to the last second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;
using BackEnd;

public class Shutter : MonoBehaviour
{
    public GameObject NetworkM;
    public GameObject Prefab;
    public GameObject Floor;
    public GameObject Buildinginfo;
    public GameObject PropertyManager;
    public GameObject Parent;
    public GameObject Mode1;
    public GameObject Mode2;
    public GameObject Time1;
    public GameObject Time2;
    public GameObject Price;
    public GameObject Container;
    public GameObject Energy;
    public GameObject Indicator;
    public GameObject Buildingtext;
    public GameObject Dotsquare;
    public GameObject Opensound;
    public GameObject Buildsound;

    private FloorInfo floorinfo;
    private BuildingInfo buildingInfo;
    private BuildingController buildingcontroller;
    private Property property;
    public Button button;
    private NetworkM networkm;
    private TextMeshProUGUI Time1GUI;
    private TextMeshProUGUI Time2GUI;
    private TextMeshProUGUI PriceGUI;
    private TextMeshProUGUI EnergyGUI;
    private TextMeshProUGUI IndicatorGUI;
    private TextMeshProUGUI BuildingtextGUI;

    private int time;
    private int remaintime;
    private int min;
    private int sec;
    /// <summary>
    /// A single iterator, created once in Awake, so Building can stop the same text coroutine that
    /// Awake or Buildingfloor started; starting it again resumes that same iterator.
    /// </summary>
    private IEnumerator textchange;

    void Awake()
    {
        networkm = NetworkM.GetComponent<NetworkM>();
        Floor = GameObject.FindGameObjectWithTag("FloorInfo");
        floorinfo = Floor.GetComponent<FloorInfo>();
        Buildinginfo = GameObject.FindGameObjectWithTag("BuildingInfo");
        buildingInfo = Buildinginfo.GetComponent<BuildingInfo>();
        buildingcontroller = Buildinginfo.GetComponent<BuildingController>();
        property = PropertyManager.GetComponent<Property>();
        textchange = TextChange();
        // Runs before the resume below so that time holds the current row's build time for the
        // elapsed-time check.
        InfoUpdate();
        if(buildingInfo.buildingcheck)
        {
            Mode1.SetActive(false);
            Mode2.SetActive(true);
            StartCoroutine("Building");
            StartCoroutine(textchange);

            // Server time minus the Unix epoch (converted to local time) gives whole seconds
            // comparable with servertimestamp, which Buildingfloor sets the same way.
            System.TimeSpan differenceInTime = (System.DateTime.Parse(BackEnd.Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString())
    - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime()); //현재시간 Unix time (UTC)로 받기

            int utctime = (int)differenceInTime.TotalSeconds;


            int pasttime = utctime - buildingInfo.servertimestamp; //현재시간 - 건축 시작시 시간

            // Elapsed time is capped so gotime stops at time - 1, leaving the final tick to
            // Building: with time 300, gotime 100 and 250 s passed, 250 > 200, so gotime becomes
            // 299.
            if(pasttime > time - buildingInfo.gotime)
            {
                buildingInfo.gotime = time - 1;
            }
            else
            {
                buildingInfo.gotime += pasttime;
            }

        }

    }

    /// <summary>
    /// Increments both floor counters and places the new floor prefab under Parent at y = -0.47 +
    /// floorspace × (currentfloor + 1). It registers the floor through Floorset, then NextFloor
    /// lifts this shutter one slot higher.
    /// </summary>
    public void MakeShutter()
    {
        buildingInfo.currentfloor += 1;
        buildingInfo.notyetfloor += 1;
        buildingcontroller.nextshuttery = -0.47f + buildingcontroller.floorspace * (buildingInfo.currentfloor + 1);

        GameObject floor = Instantiate(Prefab, new Vector3(0, 0, 0), Quaternion.identity);

        floor.transform.parent = Parent.transform;

        
        floor.transform.localPosition = new Vector3(buildingcontroller.nextshutterx, buildingcontroller.nextshuttery,0);

        floorinfo.Floorset(buildingInfo.currentfloor);
        NextFloor();

        button.interactable = true;
        InfoUpdate();
    }

    public void NextFloor()
    {

        Buildinginfo = GameObject.FindGameObjectWithTag("BuildingInfo");
        buildingInfo = Buildinginfo.GetComponent<BuildingInfo>();
        buildingcontroller = Buildinginfo.GetComponent<BuildingController>();
        // Sits one slot above the newest floor and 0.01 lower than that formula; with floorspace 1
        // and currentfloor 5, the floor is at 5.53 and the shutter at 6.52.
        buildingcontroller.nextshuttery = -0.48f + buildingcontroller.floorspace * (buildingInfo.currentfloor + 2);
        transform.localPosition = new Vector3(buildingcontroller.nextshutterx, buildingcontroller.nextshuttery, 0);
    }

    public void InfoUpdate()
    {
        // At 30 floors or more, both panels and the dot square are hidden. Below that, the panels
        // are reset only when no build is running, so a running build keeps Mode2 showing.
        if(buildingInfo.currentfloor >= 30)
        {
            Mode1.SetActive(false);
            Mode2.SetActive(false);
            Dotsquare.SetActive(false);
        }
        else if (buildingInfo.buildingcheck == false)
        {
           
            Mode1.SetActive(true);
            Mode2.SetActive(false);
            Dotsquare.SetActive(true);
        }

        // With <= 30 the row for floor 30 is still read, so the CSV needs a row at each index up
        // to 30.
        if(buildingInfo.currentfloor<=30)
        {
            List<Dictionary<string, object>> buildingdata = CSVReader.Read("nextfloor");
            time = Convert.ToInt32(buildingdata[buildingInfo.currentfloor]["time"]);
            min = time / 60;
            sec = time % 60;
            Time1GUI = Time1.GetComponent<TextMeshProUGUI>();
            Time2GUI = Time2.GetComponent<TextMeshProUGUI>();
            PriceGUI = Price.GetComponent<TextMeshProUGUI>();
            EnergyGUI = Energy.GetComponent<TextMeshProUGUI>();
            IndicatorGUI = Indicator.GetComponent<TextMeshProUGUI>();

            Time1GUI.text = string.Format("{0:00}", min)+ " : "+ string.Format("{0:00}", sec);


            int cost = Convert.ToInt32(buildingdata[buildingInfo.currentfloor]["price"]);
            // Cost is in 만 units; 25000, for example, shows 2.50억.
            if(cost < 10000)
            {
                PriceGUI.text = cost + "만";
            }
            else
            {
                PriceGUI.text = string.Format("{0:F2}", cost * 0.0001) + "억";
            }

            EnergyGUI.text = buildingdata[buildingInfo.currentfloor]["energy"].ToString();

            // Skipped when time is 0 so it is never divided by. With gotime 150 of 300, this shows
            // 50%, a half-full bar and 02 : 30 remaining.
            if(time !=0)
            {
                IndicatorGUI.text = Convert.ToInt32((Convert.ToSingle(buildingInfo.gotime) / Convert.ToSingle(time)) * 100).ToString() + "%";
                Container.GetComponent<HorizontalProgressBar>().Value = Convert.ToSingle(buildingInfo.gotime) / Convert.ToSingle(time);
                Time2GUI.text = string.Format("{0:00}", ((time - buildingInfo.gotime) / 60)) + " : " + string.Format("{0:00}", ((time - buildingInfo.gotime) % 60));
            }
           

        }
    }
    /// <summary>
    /// Progress and time are reset before payment is checked, so a refused payment still leaves
    /// gotime at 0 and the bar empty. The coroutines and the server timestamp start only after
    /// Usingcoin succeeds.
    /// </summary>
    public void Buildingfloor()
    {
        List<Dictionary<string, object>> buildingdata = CSVReader.Read("nextfloor");
        buildingInfo.gotime = 0;
        Container.GetComponent<HorizontalProgressBar>().Value = 0;
        time = Convert.ToInt32(buildingdata[buildingInfo.currentfloor]["time"]);
        min = time / 60;
        sec = time % 60;
        int cost = Convert.ToInt32(buildingdata[buildingInfo.currentfloor]["price"]);

        if (property.Usingcoin(cost))
        {
            Opensound.GetComponent<AudioSource>().Play();
            Mode1.SetActive(false);
            Mode2.SetActive(true);
            StartCoroutine("Building");
            StartCoroutine(textchange);
            System.TimeSpan differenceInTime = (System.DateTime.Parse(BackEnd.Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString())
        - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime()); //현재시간 Unix time (UTC)로 받기

            buildingInfo.servertimestamp = (int)differenceInTime.TotalSeconds;
        }
    }

    /// <summary>
    /// Relies on time from the last InfoUpdate or Buildingfloor. Setting gotime to time - 1 lets
    /// Building finish on its next tick, and MakeShutter re-enables the button.
    /// </summary>
    public void Usingenergy()
    {
        List<Dictionary<string, object>> buildingdata = CSVReader.Read("nextfloor");
        int energy = Convert.ToInt32(buildingdata[buildingInfo.currentfloor]["energy"]);

        if (property.Usingenergy(energy))
        {
            
            Opensound.GetComponent<AudioSource>().Play();
            button.interactable = false;
            buildingInfo.gotime = time-1;
        }
    }



    /// <summary>
    /// buildingcheck stays true for the whole build, so InfoUpdate and Awake treat the build as
    /// running. The timestamp and progress are cleared before MakeShutter so the next floor starts
    /// from zero.
    /// </summary>
    IEnumerator Building()
    {
        buildingInfo.buildingcheck = true;

        while (buildingInfo.gotime < time)
        {
            yield return new WaitForSeconds(1f);
            buildingInfo.gotime += 1;
            InfoUpdate();
        }
        yield return new WaitForSeconds(1f);
        buildingInfo.servertimestamp = 0;
        buildingInfo.gotime = 0;
        Container.GetComponent<HorizontalProgressBar>().Value = 0;
        yield return new WaitForSeconds(0.3f);
        StopCoroutine(textchange);
        Buildsound.GetComponent<AudioSource>().Play();
        MakeShutter();
        Mode1.SetActive(true);
        Mode2.SetActive(false);
        buildingInfo.buildingcheck = false;

        InfoUpdate();
    }

    IEnumerator TextChange()
    {

        BuildingtextGUI = Buildingtext.GetComponent<TextMeshProUGUI>();
        List<Dictionary<string, object>> waitingtext = CSVReader.Read("buildingtext");
        while (true)
        {
            // Random.Range with int bounds excludes the maximum, so rows 2 to 34 are used and the
            // CSV needs at least 35 rows.
            int randomwaiting = UnityEngine.Random.Range(2, 35);
            BuildingtextGUI.text = waitingtext[randomwaiting]["sentence"].ToString();
            yield return new WaitForSeconds(5f);
        }


    }
}
