/*
 * Keeps the on-screen HUD in step with the game's Property, Timer and level Info components.
 * Update rewrites coin, gem, energy and the AM/PM label every frame. The Check coroutine, started
 * once Start has cached every component, runs about once a second. Each pass refreshes the level
 * and date labels and turns level-up buttons and floor flags on or off by comparing coins with
 * cost rows from the "levellist" CSV. The two alert methods activate their popup and fade it in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using LitJson;
using System;

public class UIController : MonoBehaviour
{
    public GameObject Propertycon;
    public GameObject Propertybox;
    public GameObject Propertyfloor;
    public GameObject Buildingmanager;
    Info propertycon;
    Info propertybox;
    FloorInfo floorinfo;
    BuildingInfo buildinginfo;

    public GameObject PropertyManager;
    public GameObject Coin;
    public GameObject Jem;
    public GameObject Energy;
    Property property;

    public GameObject Timemanager;
    public GameObject Month;
    public GameObject Week;
    public GameObject Day;
    public GameObject Timetext;
    Timer timer;
    TextMeshProUGUI CoinGUI, JemGUI, EnergyGUI, MonthGUI, WeekGUI, DayGUI;
    TextMeshProUGUI BoxGUI, ConGUI, TimetextGUI;
    string weekwriting;
    public GameObject Conlevel;
    public GameObject Boxlevel;

    public GameObject Conlevelup;
    public GameObject Boxlevelup;

    public GameObject Worldalert, Waitingalert;
    Alert worldalert, waitingalert;
    public TextMeshProUGUI Waitingalertfloor;

    // Start is called before the first frame update
    void Start()
    {
        property = PropertyManager.GetComponent<Property>();
        propertybox = Propertybox.GetComponent<Info>();
        propertycon = Propertycon.GetComponent<Info>();
        CoinGUI = Coin.GetComponent<TextMeshProUGUI>();
        JemGUI = Jem.GetComponent<TextMeshProUGUI>();
        EnergyGUI = Energy.GetComponent<TextMeshProUGUI>();
        ConGUI = Conlevel.GetComponent<TextMeshProUGUI>();
        BoxGUI = Boxlevel.GetComponent<TextMeshProUGUI>();
        timer = Timemanager.GetComponent<Timer>();
        MonthGUI = Month.GetComponent<TextMeshProUGUI>();
        WeekGUI = Week.GetComponent<TextMeshProUGUI>();
        DayGUI = Day.GetComponent<TextMeshProUGUI>();
        TimetextGUI = Timetext.GetComponent<TextMeshProUGUI>();
        buildinginfo = Buildingmanager.GetComponent<BuildingInfo>();
        floorinfo = Propertyfloor.GetComponent<FloorInfo>();
        StartCoroutine("Check");
    }

    // Update is called once per frame
    void Update()
    {
        // Coins are shown in 만 units. Below 10000 they get one decimal, for example 2500 gives
        // "2500.0만". From 10000 up they are scaled to 억 with two decimals, for example 12345 ×
        // 0.0001 gives "1.23억".
        if(property.coin < 10000)
        {
            CoinGUI.text = String.Format("{0:F1}", property.coin) + "만";
        }
        else
        {
            CoinGUI.text = String.Format("{0:F2}", property.coin * 0.0001) + "억";
        }
        
        JemGUI.text = property.gem.ToString();
        EnergyGUI.text = property.energy.ToString();
        // The label uses hour + 8. For example, hour 3 gives 11 and shows 오전, while hour 4 gives
        // 12 and shows 오후. Every sum of 12 or more, including 24 and above, shows 오후.
        if((timer.hour + 8) < 12)
        {
            TimetextGUI.text = "오 전";
        }
        else
        {
            TimetextGUI.text = "오 후";
        }
    }

    public void Boxchange()
    {
        BoxGUI.text = propertybox.level.ToString();
    }

    public void Conchange()
    {
        ConGUI.text = propertycon.level.ToString();
    }

    /// <summary>
    /// Month and week are stored 0-based and shown 1-based. daycheck 0–6 maps to 월 through 일. Any
    /// other value leaves weekwriting as it was, which is null before the first match.
    /// </summary>
    public void Datechange()
    {
        MonthGUI.text = (timer.month + 1).ToString();
        WeekGUI.text = (timer.week + 1).ToString();
        if(timer.daycheck == 0)
        {
            weekwriting = "월";
        }
        else if(timer.daycheck == 1)
        {
            weekwriting = "화";
        }
        else if(timer.daycheck == 2)
        {
            weekwriting = "수";
        }
        else if(timer.daycheck == 3)
        {
            weekwriting = "목";
        }
        else if(timer.daycheck == 4)
        {
            weekwriting = "금";
        }
        else if(timer.daycheck == 5)
        {
            weekwriting = "토";
        }
        else if(timer.daycheck == 6)
        {
            weekwriting = "일";
        }
        DayGUI.text = weekwriting;
    }

    /// <summary>
    /// The CSV is read once when the coroutine starts. Each row is looked up by the current level,
    /// and the columns box1, con1 and floor1 hold the costs.
    /// </summary>
    IEnumerator Check()
    {
        List<Dictionary<string, object>> leveldata = CSVReader.Read("levellist");
        while (true)
        {
            Boxchange();
            Conchange();
            Datechange();
            
            // The button shows only when coins strictly exceed the cost and the level is below
            // 100. The row lookup runs before the cap test, so the table needs a row at whatever
            // level is current.
            if (property.coin > Convert.ToInt32(leveldata[propertybox.level]["box1"]) && propertybox.level < 100)
            {
                Boxlevelup.gameObject.SetActive(true);
            }
            else
            {
                Boxlevelup.gameObject.SetActive(false);
            }
            if(property.coin > Convert.ToInt32(leveldata[propertycon.level]["con1"]) && propertycon.level < 100)
            {
                Conlevelup.gameObject.SetActive(true);
            }
            else
            {
                Conlevelup.gameObject.SetActive(false);
            }

            // Only floors 2 up to currentfloor are checked, and floorinfo arrays are indexed by
            // floor number. The cost grows with the floor: floor 3 at level L needs coins above
            // floor1[L] × 2. Floor levels are capped below 10.
            if(buildinginfo.currentfloor > 1)
            {
                for (int i = 2; i < buildinginfo.currentfloor + 1; i++)
                {
                    if (property.coin > Convert.ToInt32(leveldata[floorinfo.level[i]]["floor1"]) * (i - 1) && floorinfo.level[i] < 10)
                    {
                        floorinfo.levelupflag[i] = true;
                    }
                    else
                    {
                        floorinfo.levelupflag[i] = false;
                    }
                }
            }

            // WaitForSeconds uses scaled time, so while Time.timeScale is 0 this loop pauses too.
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// The Alert component is fetched after the object is activated, then faded in.
    /// </summary>
    public void WorldalertTouch()
    {
        Worldalert.SetActive(true);
        worldalert = Worldalert.GetComponent<Alert>();
        worldalert.FadeIn();
    }

    public void Waitingalertshow(int floor)
    {
        Waitingalert.SetActive(true);
        waitingalert = Waitingalert.GetComponent<Alert>();
        waitingalert.FadeIn();
        // Shows the floor number followed by 층.
        Waitingalertfloor.text = floor.ToString() + "층";
    }

}
