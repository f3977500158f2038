/*
 * Drives the display and upkeep of one cinema floor, reading and writing that floor's slots in the
 * shared FloorInfo arrays indexed by myfloor. Start resolves scene objects and fixes the floor
 * number, then starts two coroutines that each tick once per second. Cleaning turns cleanlevel
 * into pooled popcorn and coke piles and lets employees sweep it down. Check1 drives the sold-out
 * sign, the type 6 big screen and the seat rows. Update refreshes labels and playmode visuals
 * every frame and removes this floor when BuildingInfo names it. The Call methods open shared
 * popups after passing this floor through their tempi fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class FloorCheck : MonoBehaviour
{
    private BuildingInfo buildinginfo;
    private BuildingController buildingcontroller;
    private FloorInfo floorinfo;
    private FloorController floorcontroller;
    private ScreenPick screenpick;
    
    public GameObject BuildingManager;
    public GameObject Floorsign;
    public GameObject Waitingsign;

    public GameObject Floor;
    public GameObject Level;
    public GameObject Levelupflag;

    public GameObject Choice;
    public GameObject ScreenChoice;
    public GameObject BroomParent;

    public GameObject MC;
    public GameObject Shutter;

    public GameObject Strongbtnsound;

    public bool newone = false;
    /// <summary>
    /// When true, the next Cleaning tick re-shows brooms in modes 4 and 5, skips the sweep, and
    /// spawns every pile from the current clean level instead of the difference; then it clears
    /// this flag.
    /// </summary>
    public bool reboot = false;
    public System.Collections.IEnumerator coroutine;

    public SpriteRenderer Floorbar;

    public GameObject MusicM;
    MusicM musicm;

    ObjectPooler Pooler;
    Floorleftgraph floorleft;
    MovieChoiceUI mcui;
    Shutter shutter;

    public GameObject IMEXSeat;
    public GameObject Seat1;
    public GameObject Seat2;
    public GameObject Seat3;
    public GameObject Seat4;
    public GameObject Seat5;

    public GameObject Showingstartdark;
    public GameObject Showingstartdark2;

    public GameObject Effect2;
    public GameObject Effect3;
    public GameObject Effect4;
    public GameObject Effect5;
    public GameObject Effect6;

    public GameObject IMEXSeat1;
    public GameObject IMEXSeat2;
    public GameObject IMEXSeat3;
    public GameObject IMEXSeat4;

    public GameObject IMEXSeat0;

    public GameObject SeatMoving;

    public GameObject Parentpop;
    public GameObject Parentcoke;

    public GameObject Levelupwindow;
    public GameObject Settingwindow;

    /// <summary>
    /// Index into every FloorInfo array for this floor; Start replaces a value of 1 with
    /// buildinginfo.currentfloor.
    /// </summary>
    public int myfloor;

    public GameObject WholeTitle;
    public GameObject Title;
    /// <summary>
    /// Working copy of floorinfo.cleanlevel for this floor; Cleaning loads it each tick and writes
    /// it back, and Popcornminus lowers it along with the stored value.
    /// </summary>
    public int newcleanlevel;

    public GameObject Soldoutsign;

    public GameObject Seat;

    public GameObject VIPSeat;
    public GameObject VIPSeat1;
    public GameObject VIPSeat2;
    public GameObject VIPSeat3;


    public GameObject Smallscreen;
    public GameObject Bigscreen;

    public GameObject Genre1;
    public GameObject Genre2;
    public GameObject Genre3;
    public GameObject Genre4;
    public GameObject Genre5;
    public GameObject Genre6;
    public GameObject Genre7;
    public GameObject Genre8;

    public GameObject Genre1max;
    public GameObject Genre2max;
    public GameObject Genre3max;
    public GameObject Genre4max;
    public GameObject Genre5max;
    public GameObject Genre6max;
    public GameObject Genre7max;
    public GameObject Genre8max;

    public TextMeshProUGUI stateGUI;
    private TextMeshProUGUI FloorsignGUI;
    private TextMeshProUGUI WaitingsignGUI;
    private TextMeshProUGUI HeadfloorGUI;
    private TextMeshProUGUI LevelGUI;
    private TextMeshProUGUI TitleGUI;

    private void Start()
    {
        // These objects are found by name and tag at run time. GameObject.Find and
        // FindGameObjectWithTag skip inactive objects, so a missing or inactive target leaves a
        // null that throws on the next line.
        MusicM = GameObject.Find("MusicManager");
        musicm = MusicM.GetComponent<MusicM>();

        BuildingManager = GameObject.FindGameObjectWithTag("BuildingInfo");
        buildinginfo = BuildingManager.GetComponent<BuildingInfo>();
        buildingcontroller = BuildingManager.GetComponent<BuildingController>();

        Floor = GameObject.FindGameObjectWithTag("FloorInfo");
        floorinfo = Floor.GetComponent<FloorInfo>();
        floorcontroller = Floor.GetComponent<FloorController>();

        WaitingsignGUI = Waitingsign.GetComponent<TMPro.TextMeshProUGUI>();
        LevelGUI = Level.GetComponent<TMPro.TextMeshProUGUI>();

        Levelupwindow = GameObject.Find("PopPanel").transform.Find("FloorLevelupPop").gameObject;
        Settingwindow = GameObject.Find("PopPanel").transform.Find("FloorPop").gameObject;

        Choice = GameObject.FindGameObjectWithTag("Choice");
        ScreenChoice = Choice.transform.Find("ScreenChoice").gameObject;

        MC = Choice.transform.Find("MovieChoice").gameObject;
        mcui = MC.GetComponent<MovieChoiceUI>();

        floorleft = GetComponent<Floorleftgraph>();

        Shutter = GameObject.FindGameObjectWithTag("Nextfloor");
        shutter = Shutter.GetComponent<Shutter>();

        // A floor placed with myfloor 1 takes its number from buildinginfo.currentfloor and starts
        // with both flags cleared; any other preset number is kept.
        if (myfloor==1)
        {
            myfloor = buildinginfo.currentfloor;
            newone = false;
            reboot = false;
        }
        FloorsignGUI = Floorsign.GetComponent<TMPro.TextMeshProUGUI>();
        FloorsignGUI.text = myfloor.ToString() + "F";

        // Screen type 6 hides the title block and sets the floor bar's sorting order to 1; Update
        // repeats the sorting order every frame for this type.
        if (floorinfo.screentype[myfloor] == 6)
        {
            WholeTitle.gameObject.SetActive(false);
            Floorbar.sortingOrder = 1;
        }

        Pooler = GetComponent<ObjectPooler>();

        // All genre icons and both screen images start hidden; during playmode 3 Update or Check1
        // switches on the one that matches the running movie's genre.
        Genre1.SetActive(false);
        Genre2.SetActive(false);
        Genre3.SetActive(false);
        Genre4.SetActive(false);
        Genre5.SetActive(false);
        Genre6.SetActive(false);
        Genre7.SetActive(false);
        Genre8.SetActive(false);

        Smallscreen.SetActive(false);
        Bigscreen.SetActive(false);

        StartCoroutine(Check1());

        StartCoroutine(Cleaning(myfloor));
        CheckSeat();
    }

    private void Update()
    {
        // Removal is driven by shared flags. Only the FloorCheck whose myfloor equals destroyfloor
        // acts: it clears its FloorInfo slots, stops the floor, and lowers currentfloor by one.
        if (buildinginfo.destroy)
        {
            if (buildinginfo.destroyfloor == myfloor)
            {
                buildinginfo.currentfloor -= 1;
                floorinfo.opencheck[myfloor] = false;
                floorinfo.playmode[myfloor] = 0;
                floorinfo.employee[myfloor] = 0;
                floorinfo.changemovie[myfloor] = 0;
                floorinfo.beforead[myfloor] = false;
                floorinfo.Stopfloor(myfloor);
                // Destroy takes effect at the end of the frame, so the rest of this block and of
                // Update still run with this object's fields.
                Destroy(this.gameObject);

                floorcontroller.fdataMap.Remove(myfloor);

                buildingcontroller.Setposition();

                // For a screen type 7 floor or floor 31, destroy stays set and destroyfloor moves
                // one floor down, so that floor's FloorCheck removes itself in a later Update. Any
                // other floor ends the removal here and marks a pending movie change in
                // MovieChoiceUI as done.
                if (floorinfo.screentype[myfloor] == 7 || myfloor == 31)
                {
                    buildinginfo.destroyfloor = myfloor - 1;
                }
                else
                {
                    buildinginfo.destroy = false;
                    if (mcui.changemovie == true)
                    {
                        mcui.changemovie = false;
                        mcui.changemoviedone = true;
                    }
                }

                shutter.InfoUpdate();
            }
        }

        // Waiting count is visitors minus those done, e.g. 42 visits and 30 done shows 12.
        WaitingsignGUI.text = (floorinfo.totalvisit[myfloor] - floorinfo.totaldone[myfloor]).ToString() + "명 대기";
        // A type 6 floor refreshes only the waiting count here. Its level, level-up flag and state
        // label are left alone, and its big screen is handled in Check1.
        if (floorinfo.screentype[myfloor] == 6)
        {
            Floorbar.sortingOrder = 1;
        }
        else
        {
            LevelGUI.text = floorinfo.level[myfloor].ToString();

            if (floorinfo.levelupflag[myfloor] == true)
            {
                Levelupflag.SetActive(true);
            }
            else
            {
                Levelupflag.SetActive(false);
            }

            // The state label follows playmode 1 to 5, and any other value shows the error label;
            // the visual changes below repeat every frame while a mode holds.
            if (floorinfo.playmode[myfloor] == 1)
            {
                stateGUI.text = "[준비중]";
                Titlecheck();
                Soldoutsign.gameObject.SetActive(false);
            }
            else if (floorinfo.playmode[myfloor] == 2)
            {
                stateGUI.text = "[입장중]";
                // Hides the first five broom objects when admission starts, so BroomParent needs
                // at least five children.
                for (int i = 0; i < 5; i++)
                {
                    BroomParent.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else if (floorinfo.playmode[myfloor] == 3)    
            {
                stateGUI.text = "[상영중]";
                // Small-screen visuals apply only to types below 6. The genre comes from fdataMap,
                // so this floor needs an entry there during playmode 3 or the indexer throws.
                // Icons are only switched on here; mode 4 switches all of them off.
                if (floorinfo.screentype[myfloor] < 6)
                {
                    Showingstartdark.gameObject.SetActive(true);
                    Smallscreen.SetActive(true);

                    int thisgenre = floorcontroller.fdataMap[myfloor].genre;
                    if (thisgenre == 1)
                    {
                        Genre1.SetActive(true);
                    }
                    else if (thisgenre == 2)
                    {
                        Genre2.SetActive(true);
                    }
                    else if (thisgenre == 3)
                    {
                        Genre3.SetActive(true);
                    }
                    else if (thisgenre == 4)
                    {
                        Genre4.SetActive(true);
                    }
                    else if (thisgenre == 5)
                    {
                        Genre5.SetActive(true);
                    }
                    else if (thisgenre == 6)
                    {
                        Genre6.SetActive(true);
                    }
                    else if (thisgenre == 7)
                    {
                        Genre7.SetActive(true);
                    }
                    else if (thisgenre == 8)
                    {
                        Genre8.SetActive(true);
                    }
                }

                Effect2.gameObject.SetActive(true);
                Effect3.gameObject.SetActive(true);
                Effect4.gameObject.SetActive(true);
                Effect5.gameObject.SetActive(true);
                Effect6.gameObject.SetActive(true);
            }
            else if (floorinfo.playmode[myfloor] == 4)
            {
                stateGUI.text = "[청소중]";
                if (floorinfo.screentype[myfloor] < 6)
                {
                    Showingstartdark.gameObject.SetActive(false);
                    Genre1.SetActive(false);
                    Genre2.SetActive(false);
                    Genre3.SetActive(false);
                    Genre4.SetActive(false);
                    Genre5.SetActive(false);
                    Genre6.SetActive(false);
                    Genre7.SetActive(false);
                    Genre8.SetActive(false);
                    Smallscreen.SetActive(false);
                }

                Effect2.gameObject.SetActive(false);
                Effect3.gameObject.SetActive(true);
                Effect4.gameObject.SetActive(false);
                Effect5.gameObject.SetActive(false);
                Effect6.gameObject.SetActive(false);
            }
            else if (floorinfo.playmode[myfloor] == 5)
            {
                stateGUI.text = "[상영끝]";
            }
            else
            {
                stateGUI.text = "[오류]";
            }
        }
    }

    /// <summary>
    /// Spawns one pooled broom per employee beyond the first; type 6 counts floor i+1's employees,
    /// type 7 spawns none, and one or zero employees spawn nothing. Offsets around x = -2.8 run 0,
    /// +1.2, -1.2, +2.4 and -2.4, and any sixth or later broom goes back to 0. For example, 3
    /// employees give 2 brooms at x = -2.8 and -1.6.
    /// </summary>
    public void Showbroom(int i)
    {
        if (floorinfo.screentype[i] != 7)
        {
            int broomnum = 0;
            if (floorinfo.screentype[i] == 6)
            {
                broomnum = floorinfo.employee[i + 1] - 1;
            }
            else
            {
                broomnum = floorinfo.employee[i] - 1;
            }

            for (int a = 0; a < broomnum; a++)
            {
                float xf = 1.2f;
                float x = 0;

                if (a == 1)
                {
                    x = xf;
                }
                else if (a == 2)
                {
                    x = -xf;
                }
                else if (a == 3)
                {
                    x = xf * 2;
                }
                else if (a == 4)
                {
                    x = xf * -2;
                }

                Pooler.SpawnFromPool("broom", new Vector3(x - 2.8f, -0.4f, 0));
            }
        }
    }


    /// <summary>
    /// Once per second, turns floor i's cleanlevel into visible popcorn and coke piles. preplaymode
    /// holds the previous tick's mode, so brooms and the dirt left by departing viewers are added
    /// only on the tick the mode changes.
    /// </summary>
    public System.Collections.IEnumerator Cleaning(int i)
    {
        int popcornnum = floorinfo.popcorn[i];
        int preplaymode = floorinfo.playmode[i];
        int playmode = floorinfo.playmode[i];
        while (true)
        {
            playmode = floorinfo.playmode[i];
            newcleanlevel = floorinfo.cleanlevel[i];

            if (playmode != preplaymode)
            {
                if (playmode == 4 || playmode == 5)
                {
                    Showbroom(i);
                }

                // Entering playmode 4 adds dirt per viewer: 4 on type 6 and 2 on types below 6, so
                // 15 viewers add 30 on a normal screen. inpeople is zeroed so the same viewers are
                // not counted again.
                if (playmode == 4)
                {
                    if (floorinfo.screentype[myfloor] == 6)
                    {
                        newcleanlevel += floorinfo.inpeople[i] * 4;
                    }
                    else if (floorinfo.screentype[myfloor] < 6)
                    {
                        newcleanlevel += floorinfo.inpeople[i] * 2;
                    }
                    floorinfo.inpeople[i] = 0;
                }
            }

            if (reboot == true)
            {
                if (playmode == 4 || playmode == 5)
                {
                    Showbroom(i);
                }
            }

            // Piles are recomputed only in playmodes 1, 4 and 5 or on a reboot tick; during
            // admission and showing this loop leaves cleanlevel and popcorn alone.
            if (playmode == 1 || playmode == 4 || playmode == 5 || reboot == true)
            {
                if (reboot == false)
                {
                    // Sweeping lowers the clean level each tick by the broom count (employees
                    // minus one, using floor i+1's count on type 6), clamped at 0; e.g. 57 with 3
                    // employees becomes 55.
                    int broomnum = 0;
                    if (floorinfo.screentype[myfloor] == 6)
                    {
                        broomnum = floorinfo.employee[i + 1] - 1;
                    }
                    else
                    {
                        broomnum = floorinfo.employee[i] - 1;
                    }

                    newcleanlevel -= broomnum;
                    if (newcleanlevel < 0)
                    {
                        newcleanlevel = 0;
                    }
                }

                // Playmode 1 resets dirt to zero, so the pile count falls to 0 and every shown
                // pile is hidden below.
                if (playmode == 1)
                {
                    newcleanlevel = 0;
                }

                // Ten clean-level points make one pile, capped at 15; e.g. 57 gives 5 and 230
                // gives 15.
                popcornnum = newcleanlevel / 10;
                if (popcornnum > 15)
                {
                    popcornnum = 15;
                }

                // diff is the number of piles to add or hide relative to the stored count. On a
                // reboot tick the stored count is ignored and every pile is spawned.
                int diff = 0;
                if (reboot == true)
                {
                    diff = popcornnum;
                    reboot = false;
                }
                else
                {
                    diff = popcornnum - floorinfo.popcorn[i];
                }

                if (diff > 0)
                {
                    for (int a = 0; a < diff; a++)
                    {
                        Pooler.SpawnFromPool("popcorn", this.transform.localPosition);
                        Pooler.SpawnFromPool("coke", this.transform.localPosition);
                    }
                }
                else if (diff < 0)
                {
                    // Piles are hidden in ring order from cleancurrentnum, which wraps from 14
                    // back to 0, so Parentpop and Parentcoke each need at least 15 children. Going
                    // from 5 stored piles to 3 hides the child at the cursor and the next one, and
                    // moves the cursor by 2.
                    for (int a = 0; a < -diff; a++)
                    {
                        Parentpop.transform.GetChild(floorinfo.cleancurrentnum[i]).gameObject.SetActive(false);
                        Parentcoke.transform.GetChild(floorinfo.cleancurrentnum[i]).gameObject.SetActive(false);

                        floorinfo.cleancurrentnum[i]++;
                        if (floorinfo.cleancurrentnum[i] == 15)
                        {
                            floorinfo.cleancurrentnum[i] = 0;
                        }
                    }
                }

                if (popcornnum < 0)
                {
                    popcornnum = 0;
                }

                // Writing back keeps the stored pile count equal to the piles shown, which the
                // next tick's diff relies on.
                floorinfo.popcorn[i] = popcornnum;

                if (newcleanlevel < 0)
                {
                    newcleanlevel = 0;
                }

                floorinfo.cleanlevel[i] = newcleanlevel;
            }

            preplaymode = floorinfo.playmode[i];
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Once per second, updates the sold-out sign, the type 6 big screen and the seat rows. After
    /// the wait it advances the progress slider once the floor is past playmode 1.
    /// </summary>
    public System.Collections.IEnumerator Check1()
    {
        while (true)
        {
            // restpeople is the seats left in today's remaining showings, and totalplayingpeople
            // is everyone queued or yet to queue. For example, remainschedule 5, schedule 3 and 20
            // seats give 40, so 45 people in playmode 3 show the sign. When neither test holds,
            // the sign keeps its state.
            int restpeople = (floorinfo.remainschedule[myfloor] - floorinfo.schedule[myfloor])*floorinfo.maxinpeople[myfloor];
            int totalplayingpeople = floorinfo.totalvisit[myfloor] - floorinfo.totaldone[myfloor]+ floorinfo.notyetwaiting[myfloor];

            if(restpeople>totalplayingpeople)
                Soldoutsign.gameObject.SetActive(false);
            else if(totalplayingpeople>0 && floorinfo.playmode[myfloor]>2)
                Soldoutsign.gameObject.SetActive(true);

            // A type 6 floor's big screen and genre icon are switched on in playmode 3 and all
            // switched off in playmode 4; other modes leave them unchanged.
            if (floorinfo.screentype[myfloor]==6 &&  floorinfo.playmode[myfloor] == 3)
            {
                Showingstartdark2.gameObject.SetActive(true);
                Bigscreen.SetActive(true);

                int thisgenre = floorcontroller.fdataMap[myfloor].genre;
                if (thisgenre == 1)
                {
                    Genre1max.SetActive(true);
                }
                else if (thisgenre == 2)
                {
                    Genre2max.SetActive(true);
                }
                else if (thisgenre == 3)
                {
                    Genre3max.SetActive(true);
                }
                else if (thisgenre == 4)
                {
                    Genre4max.SetActive(true);
                }
                else if (thisgenre == 5)
                {
                    Genre5max.SetActive(true);
                }
                else if (thisgenre == 6)
                {
                    Genre6max.SetActive(true);
                }
                else if (thisgenre == 7)
                {
                    Genre7max.SetActive(true);
                }
                else if (thisgenre == 8)
                {
                    Genre8max.SetActive(true);
                }
            }
            else if (floorinfo.screentype[myfloor] == 6 && floorinfo.playmode[myfloor] == 4)
            {
                Showingstartdark2.gameObject.SetActive(false);
                Bigscreen.SetActive(false);
                Genre1max.SetActive(false);
                Genre2max.SetActive(false);
                Genre3max.SetActive(false);
                Genre4max.SetActive(false);
                Genre5max.SetActive(false);
                Genre6max.SetActive(false);
                Genre7max.SetActive(false);
                Genre8max.SetActive(false);
                Bigscreen.SetActive(false);
            }

            CheckSeat();

            yield return new WaitForSeconds(1);
            if (floorinfo.playmode[myfloor] > 1)
            {
                floorleft.Changeslider();
            }
        }
    }

    /// <summary>
    /// Removes one pile. It hides the pile at the ring cursor, then lowers popcorn by 1 and
    /// cleanlevel by 10, matching the ten points per pile used by Cleaning. It then hides as many
    /// further children as piles remain and respawns that many from the pool. For example, with 4
    /// piles it hides 1, then 3 more, spawns 3, and moves the cursor 4 places.
    /// </summary>
    public void Popcornminus()
    {
        Parentpop.transform.GetChild(floorinfo.cleancurrentnum[myfloor]).gameObject.SetActive(false);
        Parentcoke.transform.GetChild(floorinfo.cleancurrentnum[myfloor]).gameObject.SetActive(false);

        floorinfo.cleancurrentnum[myfloor]++;
        if (floorinfo.cleancurrentnum[myfloor] == 15)
        {
            floorinfo.cleancurrentnum[myfloor] = 0;
        }

        floorinfo.popcorn[myfloor]-=1;
        floorinfo.cleanlevel[myfloor] -= 10;
        newcleanlevel -= 10;

        for (int a = 0; a < floorinfo.popcorn[myfloor]; a++)
        {
            Parentpop.transform.GetChild(floorinfo.cleancurrentnum[myfloor]).gameObject.SetActive(false);
            Parentcoke.transform.GetChild(floorinfo.cleancurrentnum[myfloor]).gameObject.SetActive(false);
            
            floorinfo.cleancurrentnum[myfloor]++;
            if (floorinfo.cleancurrentnum[myfloor] == 15)
            {
                floorinfo.cleancurrentnum[myfloor] = 0;
            }
        }

        if (floorinfo.popcorn[myfloor] > 0)
        {
            for (int i = 0; i < floorinfo.popcorn[myfloor]; i++)
            {
                Pooler.SpawnFromPool("popcorn", this.transform.localPosition);
                Pooler.SpawnFromPool("coke", this.transform.localPosition);
            }
        }
    }
    /// <summary>
    /// Shows the running movie's title followed by its power1 value. Update calls this every frame
    /// in playmode 1, so fdataMap must hold this floor then.
    /// </summary>
    public void Titlecheck()
    {
        TitleGUI = Title.GetComponent<TMPro.TextMeshProUGUI>();
        TitleGUI.text = floorcontroller.fdataMap[myfloor].title+" / 인기도 : "+floorcontroller.fdataMap[myfloor].power1;
    }

    /// <summary>
    /// Hands this floor to the level-up window and refreshes it before showing. The tagged heading
    /// is looked up only after SetActive(true); FindGameObjectWithTag skips inactive objects, so a
    /// heading still inactive then would not be found.
    /// </summary>
    public void Callfloorlevelup()
    {
        Levelupfloor levelupfloor = Levelupwindow.GetComponent<Levelupfloor>();
        levelupfloor.tempi = myfloor;
        levelupfloor.BasicUpdate();
        Levelupwindow.SetActive(true);
        HeadfloorGUI = GameObject.FindGameObjectWithTag("headfloor").GetComponent<TMPro.TextMeshProUGUI>();
        HeadfloorGUI.text = myfloor.ToString() + "F";
    }

    public void Callfloorsetting()
    {
        Floorsetting floorsetting = Settingwindow.GetComponent<Floorsetting>();
        // tempi is set before activation, so the window already refers to this floor when it
        // appears.
        floorsetting.tempi = myfloor;
        Settingwindow.SetActive(true);
    }

    /// <summary>
    /// Passes this floor to ScreenPick before opening the screen choice; the click sound plays only
    /// when musicm.effecton is true.
    /// </summary>
    public void CallScreenChoice()
    {
        screenpick = Choice.GetComponent<ScreenPick>();
        screenpick.tempi = myfloor;
        ScreenChoice.SetActive(true);
        Debug.Log(musicm.effecton);
        if (musicm.effecton)
        {
            Strongbtnsound = GameObject.FindGameObjectWithTag("Strongbtnsound");
            Strongbtnsound.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Shows seat rows by screen type and level. Type 3 adds VIP rows above levels 1, 4 and 9, and
    /// an open type 6 floor adds IMEX rows above 1, 3, 6 and 9 using floor myfloor+1's level. Type
    /// 7 hides all seats, and other open floors add rows above 1, 3, 6 and 9, so level 5 shows
    /// Seat2 and Seat3. Rows are only switched on here, never off.
    /// </summary>
    public void CheckSeat()
    {
        if (floorinfo.screentype[myfloor] == 3)
        {
            Seat.gameObject.SetActive(false);
            VIPSeat.gameObject.SetActive(true);
            IMEXSeat.gameObject.SetActive(false);
            if (floorinfo.level[myfloor] > 1)
            {
                VIPSeat1.gameObject.SetActive(true);
            }
            if (floorinfo.level[myfloor] > 4)
            {
                VIPSeat2.gameObject.SetActive(true);
            }
            if (floorinfo.level[myfloor] > 9)
            {
                VIPSeat3.gameObject.SetActive(true);
            }
        }
        else if (floorinfo.screentype[myfloor] == 6 && floorinfo.opencheck[myfloor] == true)
        {
            Seat.gameObject.SetActive(false);
            VIPSeat.gameObject.SetActive(false);
            IMEXSeat.gameObject.SetActive(true);
            IMEXSeat0.gameObject.SetActive(true);
            if (floorinfo.level[myfloor+1] > 1)
            {
                IMEXSeat1.gameObject.SetActive(true);
            }
            if (floorinfo.level[myfloor+1] > 3)
            {
                IMEXSeat2.gameObject.SetActive(true);
            }
            if (floorinfo.level[myfloor+1] > 6)
            {
                IMEXSeat3.gameObject.SetActive(true);
            }
            if (floorinfo.level[myfloor+1] > 9)
            {
                IMEXSeat4.gameObject.SetActive(true);
            }
        }
        else if (floorinfo.screentype[myfloor] == 7)
        {
            Seat.gameObject.SetActive(false);
            VIPSeat.gameObject.SetActive(false);
            IMEXSeat.gameObject.SetActive(false);            
        }
        else
        {
            if (floorinfo.opencheck[myfloor] == true)
            {
                Seat.gameObject.SetActive(true);
                VIPSeat.gameObject.SetActive(false);
                IMEXSeat.gameObject.SetActive(false);
                if (floorinfo.screentype[myfloor] == 5)
                {
                    SeatMoving.SetActive(true);
                }

                if (floorinfo.level[myfloor] > 1)
                {
                    Seat2.gameObject.SetActive(true);
                }
                if (floorinfo.level[myfloor] > 3)
                {
                    Seat3.gameObject.SetActive(true);
                }
                if (floorinfo.level[myfloor] > 6)
                {
                    Seat4.gameObject.SetActive(true);
                }
                if (floorinfo.level[myfloor] > 9)
                {
                    Seat5.gameObject.SetActive(true);
                }
            }
        }
    }
}
