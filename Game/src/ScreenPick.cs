/*
 * Prices and gates six screening modes for a chosen floor, then passes the choice to the
 * movie-picking menu and finally starts playback on that floor. OpenPicking stores the target
 * floor in tempi. Calagain, which SCupdate calls from its OnEnable, shows or hides the lock
 * overlays by theater level and turns tempi into six prices. Each ButtonN checks the level, the
 * coins and, for mode 6, the floor, and NextMenu then hands the mode number and price to
 * MovieChoiceUI. Changemovie copies a preset movie record to the floor and starts its play
 * coroutines; Calagain and the buttons use references cached in Start, so Start must have run
 * first.
 */
using UnityEngine;
using TMPro;
using System;



public class ScreenPick : MonoBehaviour
{
        public TextMeshProUGUI price1;
        public TextMeshProUGUI price2;
        public TextMeshProUGUI price3;
        public TextMeshProUGUI price4;
        public TextMeshProUGUI price5;
        public TextMeshProUGUI price6;
        public GameObject FloorInfo;
        public GameObject ScreenChoice;
        public GameObject MovieChoice;
        public GameObject Timer;
        public GameObject IMEXAlert;
        public GameObject BuildingManager;
        public GameObject LevelM;
        public GameObject Strongbtnsound;
        public GameObject Coinalert;
        public GameObject Lock2;
        public GameObject Lock3;
        public GameObject Lock4;
        public GameObject Lock5;
        public GameObject Lock6;
        public GameObject Property;
        public GameObject Level2;
        public GameObject Level3;
        public GameObject Level4;
        private Property property;
        private Timer timer;
        private FloorInfo floorinfo;
        private FloorController floorcontroller;
        private MovieChoiceUI mcui;
        private LevelM levelm;
        private Alert imexalert;
        private Alert level2;
        private Alert level3;
        private Alert level4;
        private Alert coinalert;
        private BuildingInfo buildinginfo;
        /// <summary>
        /// Target floor set by OpenPicking; it indexes the floorinfo arrays in the buttons and also
        /// scales every price in Calagain.
        /// </summary>
        public int tempi;
        /// <summary>
        /// Prices for modes 1 to 6, filled only by Calagain; the buttons check and pass on these
        /// values, so Calagain has to run again after tempi changes for them to match the floor.
        /// </summary>
        private int p1;
        private int p2;
        private int p3;
        private int p4;
        private int p5;
        private int p6;

        void Start()
        {
            //getcomponent들 정리
            buildinginfo = BuildingManager.GetComponent<BuildingInfo>();
            // The FloorInfo object carries both the FloorInfo and FloorController components, so
            // both come from the same GameObject.
            floorinfo = FloorInfo.GetComponent<FloorInfo>();
            floorcontroller = FloorInfo.GetComponent<FloorController>();
            timer = Timer.GetComponent<Timer>();
            levelm = LevelM.GetComponent<LevelM>();
            imexalert = IMEXAlert.GetComponent<Alert>();
            coinalert = Coinalert.GetComponent<Alert>();
            mcui = MovieChoice.GetComponent<MovieChoiceUI>();
            property = Property.GetComponent<Property>();
            level2 = Level2.GetComponent<Alert>();
            level3 = Level3.GetComponent<Alert>();
            level4 = Level4.GetComponent<Alert>();
        }

        /// <summary>
        /// Rebuilds the lock overlays and price labels from scratch on each call, so it can be
        /// repeated freely whenever the panel is shown.
        /// </summary>
        public void Calagain()
        {
            //영사모드별 효과, 필요금액 최신화
            Lock2.SetActive(true);
            Lock3.SetActive(true);
            Lock4.SetActive(true);
            Lock5.SetActive(true);
            Lock6.SetActive(true);
            // Every lock is switched on first and then cleared by level: level 2 unlocks modes 2
            // and 4, level 3 unlocks modes 3 and 5, and level 4 unlocks mode 6. These match the
            // level checks in Button2 to Button6.
            if (levelm.theatherlevel >= 2)
            {
                Lock2.SetActive(false);
                Lock4.SetActive(false);
            }
            if (levelm.theatherlevel >= 3)
            {
                Lock3.SetActive(false);
                Lock5.SetActive(false);
            }
            if (levelm.theatherlevel >= 4)
            {
                Lock6.SetActive(false);
            }
            // Prices grow linearly with tempi minus one, so floor 1 costs 0 in every mode; tempi
            // 11, for example, gives p1 50, p3 800 and p6 1000.
            p1 = (tempi - 1) * 5;
            p2 = (tempi - 1) * 10;
            p3 = (tempi - 1) * 80;
            p4 = (tempi - 1) * 20;
            p5 = (tempi - 1) * 50;
            p6 = (tempi - 1) * 100;
            // Amounts are in units of 10,000 (만). From 10000 up they are shown in units of
            // 100,000,000 (억) with two decimals, so p6 12000 shows 1.20억. The 0,0 format gives at
            // least two digits, so 5 shows as 05 and 1234 as 1,234.
            if (p1 < 10000)
            {
            price1.text = string.Format("{0:0,0}", p1) + "만";
            }
            else
            {
            price1.text = string.Format("{0:F2}", (p1 * 0.0001)) + "억";
            }
            if (p2 < 10000)
            {
            price2.text = string.Format("{0:0,0}", p2) + "만";
            }
            else
            {
            price2.text = string.Format("{0:F2}", (p2 * 0.0001)) + "억";
            }
            if (p3 < 10000)
            {
            price3.text = string.Format("{0:0,0}", p3) + "만";
            }
            else
            {
            price3.text = string.Format("{0:F2}", (p3 * 0.0001)) + "억";
            }
            if (p4 < 10000)
            {
            price4.text = string.Format("{0:0,0}", p4) + "만";
            }
            else
            {
            price4.text = string.Format("{0:F2}", (p4 * 0.0001)) + "억";
            }
            if (p5 < 10000)
            {
            price5.text = string.Format("{0:0,0}", p5) + "만";
            }
            else
            {
            price5.text = string.Format("{0:F2}", (p5 * 0.0001)) + "억";
            }
            if (p6 < 10000)
            {
            price6.text = string.Format("{0:0,0}", p6) + "만";
            }
            else
            {
            price6.text = string.Format("{0:F2}", (p6 * 0.0001)) + "억";
            }

        }

        /// <summary>
        /// Only records the floor and recomputes nothing; the prices stay as they were until the
        /// next Calagain.
        /// </summary>
        public void OpenPicking(int i)
        {
            //목표층 설정
            tempi = i;
        }

        /// <summary>
        /// iplussortnum indexes floorcontroller.predata. Screen type 7 spans two floors, so the
        /// floor below (floor - 1) also gets the movie, with its own schedule count and coroutines.
        /// </summary>
        public void Changemovie(int iplussortnum, int floor)
        {
            //결정된 영화정보 상영층에 부여
            Plusmovie(iplussortnum, floor);
            // 복층은 2개층에 부여
            if (floorinfo.screentype[floor] == 7)
            {
                Plusmovie(iplussortnum, floor - 1);
            }
        }
        /// <summary>
        /// Mode 1 has no level gate. Every accepted mode sets the floor's maxinpeople to 20 before
        /// moving on to the movie choice.
        /// </summary>
        public void Button1()
        {
            if (CheckCoin(p1))
            {
                floorinfo.maxinpeople[tempi] = 20;
                NextMenu(1, p1);
            }

        }

        /// <summary>
        /// Modes 2 and 4 share the level-2 gate and its alert, while modes 3 and 5 share the
        /// level-3 ones.
        /// </summary>
        public void Button2()
        {
            if (levelm.theatherlevel >= 2)
            {
                if (CheckCoin(p2))
                {
                    floorinfo.maxinpeople[tempi] = 20;
                    NextMenu(2, p2);
                }
            }
            else
            {
                Level2.SetActive(true);
                level2.FadeIn();
            }
        }

        public void Button3()
        {
            if (levelm.theatherlevel >= 3)
            {
                if (CheckCoin(p3))
                {
                    floorinfo.maxinpeople[tempi] = 20;
                    NextMenu(3, p3);
                }
            }
            else
            {
                Level3.SetActive(true);
                level3.FadeIn();
            }
        }


        public void Button4()
        {
            if (levelm.theatherlevel >= 2)
            {
                if (CheckCoin(p4))
                {
                    floorinfo.maxinpeople[tempi] = 20;
                    NextMenu(4, p4);
                }
            }
            else
            {
                Level2.SetActive(true);
                level2.FadeIn();
            }
        }
        public void Button5()
        {
            if (levelm.theatherlevel >= 3)
            {
                if (CheckCoin(p5))
                {
                    floorinfo.maxinpeople[tempi] = 20;
                    NextMenu(5, p5);
                }
            }
            else
            {
                Level3.SetActive(true);
                level3.FadeIn();
            }
        }
        public void Button6()
        {
            if (levelm.theatherlevel >= 4)
            {
                // Mode 6 also requires the target floor to be buildinginfo.currentfloor; any other
                // floor shows IMEXAlert instead, before coins are checked.
                if (tempi == buildinginfo.currentfloor)
                {
                    if (CheckCoin(p6))
                    {
                        floorinfo.maxinpeople[tempi] = 20;
                        NextMenu(6, p6);
                    }
                }
                else
                {
                    IMEXAlert.SetActive(true);
                    imexalert.FadeIn();
                }
            }
            else
            {
                Level4.SetActive(true);
                level4.FadeIn();
            }
        }

        /// <summary>
        /// Only compares coins with the amount and deducts nothing. On a shortfall it also fades in
        /// the coin alert before returning false.
        /// </summary>
        public bool CheckCoin(int needcoin)
        {
            if (property.coin >= needcoin)
            {
                return true;
            }
            else
            {
                Coinalert.SetActive(true);
                coinalert.FadeIn();
                return false;
            }
        }


        /// <summary>
        /// Swaps the screen-mode panel for the movie panel and leaves the mode number and its price
        /// in MovieChoiceUI's temp fields for that menu to use.
        /// </summary>
        private void NextMenu(int stinfo, int tmcoin)
        {
            Strongbtnsound.GetComponent<AudioSource>().Play();
            ScreenChoice.gameObject.SetActive(false);
            MovieChoice.gameObject.SetActive(true);
            mcui.tempscreennum = stinfo;
            mcui.tempcoin = tmcoin;
        }





        public void Plusmovie(int precode, int makingfloor)
        {
            // Assigns the predata entry itself into the floor's slot in fdataMap.
            floorcontroller.fdataMap[makingfloor] = floorcontroller.predata[precode];


            Strongbtnsound.GetComponent<AudioSource>().Play();

            // Before 60 seconds into the day, the movie's full schedule count applies. Later, the
            // showings left are (daytime - daysecond + 60) / (movie time + cleantime), with
            // integer division: daytime 600, daysecond 200, time 90 and cleantime 10 give 460 /
            // 100 = 4.
            if (timer.daysecond < 60f)//상영시작원칙
            {
                floorinfo.remainschedule[makingfloor] = floorcontroller.fdataMap[makingfloor].schedule;
            }
            else
            {
                floorinfo.remainschedule[makingfloor] = System.Convert.ToInt32(floorinfo.daytime - timer.daysecond + 60f)
                    / System.Convert.ToInt32(floorcontroller.fdataMap[makingfloor].time + floorinfo.cleantime);
            }

            // A handle to the play coroutine is kept in floorplaytime for this floor. That
            // coroutine runs on floorinfo, while the take-time coroutine below is hosted by this
            // component.
            floorinfo.playmodetime = floorinfo.Playtime(makingfloor);
            floorinfo.floorplaytime[makingfloor] = floorinfo.playmodetime;
            floorinfo.StartCoroutine(floorinfo.playmodetime);
            floorinfo.taketime = floorinfo.Takingtime(makingfloor);
            StartCoroutine(floorinfo.taketime);

        }

   


 

}
