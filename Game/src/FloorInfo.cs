/*
 * Keeps the state of up to 32 floors in parallel arrays indexed by floor number, and runs each
 * open floor's day with two coroutines. Awake sets the fixed show and cleaning durations and
 * allocates the arrays only when firsttime is set. Start finds the shared components. For floors 2
 * to 31 with a playmode above zero, it settles any half-finished sale and starts Playtime and
 * Takingtime. Playtime moves playmode through its states once per second, driven by
 * timer.daysecond. Takingtime finishes one ticket sale at a time while the floor is operating.
 * Floorset and Stopfloor reset or halt a single floor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloorInfo : MonoBehaviour
{

    public GameObject Buildinginfo;
    public GameObject Timer;
    public GameObject Property;
    public GameObject Purchaser;

    /// <summary>
    /// Found by tag in Start; its currentfloor is the highest floor whose Playtime loop keeps
    /// running.
    /// </summary>
    BuildingInfo buildinginfo;

    public int moviecount;
    public int onlyplusmoviecount;
    public int makingmoviecount;

    public int daytime;//상영시간
    /// <summary>
    /// Integer halves of this value time both the operating and cleaning phases: with 40, each
    /// phase lasts 20 seconds.
    /// </summary>
    public int cleantime;//청소시간
    public int[] screentype;//영화포스터
    public int[] qline;//대기시간
    public int[] level;//층레벨
    public int[] playmode;//0:준비,1:대기,2:운영,3:상영,4:청소,5:끝
    public int[] notyetwaiting;
    public int[] inpeople;
    public int[] maxinpeople;

    public int[] schedule;
    public int[] remainschedule;
    public int[] ppp;

    public int[] changepppcheck;

    public float[] speed;
    public float[] floorstartspace;
    public float[] satisfaction;//만족도
    public float[] starttime;

    public int[] employee;//직원수
    public int[] cleanlevel;//청소레벨
    public int[] popcorn;//팝콘누적수
    public int[] cleancurrentnum;

    public double[] price;//가격배율

    public int[] totalvisit;//방문수
    public int[] totaldone;//소화수
    public int[] totalgohome;//쫒겨난수
    public int[] changemovie;

    public bool[] waitdr;//문열림
    public bool[] salingcheck;
    public bool[] want;//달라요
    public bool[] done;//줬어요
    public bool[] levelupflag;
    public bool[] opencheck;
    public bool[] beforead;

    public float distance;//간격
    public float waitingpointx;
    public float inmoviespot;

    /// <summary>
    /// When true at Awake, every array is allocated fresh and the flag is cleared; when false,
    /// Awake keeps the arrays already assigned.
    /// </summary>
    public bool firsttime;

    Timer timer;
    FloorController floorcontroller;

    Property property;
    Purchaser purchaser;

    public IEnumerator coroutine;
    /// <summary>
    /// Holds only the most recently started instance; floorplaytime keeps one per floor.
    /// </summary>
    public IEnumerator playmodetime;
    public IEnumerator taketime;
    // Each floor's running Playtime, which Stopfloor stops.
    public IEnumerator[] floorplaytime = new IEnumerator[32];

    void Awake()
    {
        daytime = 880;
        cleantime = 40;

        distance = 0.5f;

        // Every array gets 32 slots, so floor indexes must stay within 0 to 31.
        if (firsttime)
        {
            inpeople = new int[32];
            maxinpeople = new int[32];
            remainschedule = new int[32];
            schedule = new int[32];

            screentype = new int[32];
            notyetwaiting = new int[32];
            playmode = new int[32];
            qline = new int[32];
            level = new int[32];
            employee = new int[32];
            totalvisit = new int[32];
            totaldone = new int[32];
            totalgohome = new int[32];

            speed = new float[32];
            satisfaction = new float[32];
            floorstartspace = new float[32];
            starttime = new float[32];

            price = new double[32];

            waitdr = new bool[32];
            salingcheck = new bool[32];
            want = new bool[32];
            done = new bool[32];
            levelupflag = new bool[32];
            opencheck = new bool[32];
            beforead = new bool[32];

            changemovie = new int[32];
            changepppcheck = new int[32];
            cleanlevel = new int[32];
            popcorn = new int[32];
            ppp = new int[32];

            firsttime = false;
        }

        // Unlike the other arrays, this one is replaced on every Awake, so its counts always start
        // at zero.
        cleancurrentnum = new int[32];
    }

    void Start()
    {
        Buildinginfo = GameObject.FindGameObjectWithTag("BuildingInfo");
        buildinginfo = Buildinginfo.GetComponent<BuildingInfo>();
        timer = Timer.GetComponent<Timer>();
        floorcontroller = gameObject.GetComponent<FloorController>();
        property = Property.GetComponent<Property>();
        purchaser = Purchaser.GetComponent<Purchaser>();

        // Starts at 2, so floors 0 and 1 never get coroutines here.
        for (int i = 2; i < 32; i++)
        {
            // A sale that was in progress when the state was stored is counted as completed rather
            // than restarted.
            if (salingcheck[i] == true)
            {
                salingcheck[i] = false;
                done[i] = true;
            }

            if (playmode[i] > 0)
            {
                // Storing this exact enumerator is what lets Stopfloor stop it, because
                // StopCoroutine needs the same instance that was started.
                playmodetime = Playtime(i);
                floorplaytime[i] = playmodetime;
                StartCoroutine(playmodetime);

                taketime = Takingtime(i);
                StartCoroutine(taketime);
            }
        }
    }
    public void Stopfloor(int i)
    {
        // A floor that never opened has none.
        if (floorplaytime[i] != null)
        {
            StopCoroutine(floorplaytime[i]);
        }
    }

    /// <summary>
    /// Restores one floor to opening defaults: queue 20, speed 1, one employee, price 0.5, level 1
    /// and satisfaction 0.5. It leaves ppp, changepppcheck, beforead and cleancurrentnum as they
    /// are, and it neither starts nor stops any coroutine.
    /// </summary>
    public void Floorset(int i)
    {
        playmode[i] = 0;
        schedule[i] = 0;
        remainschedule[i] = 0;
        starttime[i] = 0;
        speed[i] = 1;
        qline[i] = 20;
        employee[i] = 1;
        price[i] = 0.5;
        level[i] = 1;
        satisfaction[i] = 0.5f;
        inpeople[i] = 0;
        maxinpeople[i] = 0;
        remainschedule[i] = 0;
        schedule[i] = 0;
        screentype[i] = 0;
        notyetwaiting[i] = 0;
        playmode[i] = 0;
        totalvisit[i] = 0;
        totaldone[i] = 0;
        totalgohome[i] = 0;
        waitdr[i] = false;
        salingcheck[i] = false;
        want[i] = false;
        done[i] = false;
        levelupflag[i] = false;
        opencheck[i] = false;
        cleanlevel[i] = 0;
        popcorn[i] = 0;
        changemovie[i] = 0;

    }
    
    
    /// <summary>
    /// Ticks once per second for as long as floor i is at or below currentfloor; the loop ends with
    /// yield break once the building is lower than i.
    /// </summary>
    public IEnumerator Playtime(int i)
    {
        while (true)
        {
            if (i <= buildinginfo.currentfloor)
            {
                // Runs the normal cycle while the shows started so far do not exceed
                // remainschedule and the day is below second 950.
                if (schedule[i] < remainschedule[i] + 1 && timer.daysecond < 950)
                {

                    // In the first 60 seconds of a day, a floor that is ready or finished goes to
                    // waiting.
                    if ((playmode[i] == 0 && timer.daysecond < 60) || (playmode[i] == 5 && timer.daysecond < 60) )
                    {
                        playmode[i] = 1;
                    }
                    else if ((playmode[i] == 0 && timer.daysecond > 60) || (playmode[i] == 1 && timer.daysecond > 60) || (playmode[i] == 4 && timer.daysecond - starttime[i] > (cleantime / 2)))
                    {
                        // Each start of a show increments schedule. Example with remainschedule 3:
                        // the first three increments lead to operating, and the fourth makes
                        // schedule 4, which is greater than 3, so the floor ends for the day.
                        schedule[i]++;
                        if (schedule[i] > remainschedule[i])
                        {
                            playmode[i] = 5;
                            starttime[i] = timer.daysecond;
                        }
                        else
                        {
                            playmode[i] = 2;
                            starttime[i] = timer.daysecond;
                            // The ad bonus is paid when each show starts: floor 4 earns 4 × 5 = 20
                            // coins, the same figure Floorsetting shows as adprofit.
                            if (beforead[i] || purchaser.noad)
                            {
                                property.Pluscoin(i * 5);
                                property.dadcoin += (i * 5);
                            }
                        }
                    }
                    else if (playmode[i] == 2 && timer.daysecond - starttime[i] > (cleantime / 2))
                    {
                        // Operating lasts more than cleantime/2 seconds, then the show begins.
                        playmode[i] = 3;
                        starttime[i] = timer.daysecond;
                    }
                    else if (playmode[i] == 3 && timer.daysecond - starttime[i] > floorcontroller.fdataMap[i].time)
                    {
                        // The show runs for the movie's time value, counted in timer seconds.
                        playmode[i] = 4;
                        starttime[i] = timer.daysecond;
                    }
                    else if (timer.daysecond > 930)
                    {
                        // Because starttime is reset on every such tick after second 930, a floor
                        // that is cleaning then stays in cleaning until the outer check fails at
                        // 950.
                        playmode[i] = 4;
                        starttime[i] = timer.daysecond;
                    }

                    
                    yield return new WaitForSeconds(1);
                    
                }
                else
                {
                    if (i <= buildinginfo.currentfloor)
                    {
                        // A floor still showing passes through cleaning for one second before it
                        // closes.
                        if (playmode[i] == 3)
                        {
                            playmode[i] = 4;
                            yield return new WaitForSeconds(1);
                        }

                        // Visitors not yet served, plus those not yet in the queue, are counted as
                        // done. For example, visit 30, done 25 and notyetwaiting 2 give a = 7, so
                        // done becomes 32.
                        int a = totalvisit[i] - totaldone[i] + notyetwaiting[i];
                        if (a > 0)
                        {
                            totaldone[i] = totaldone[i] + a;
                        }
                        playmode[i] = 5;


                        yield return new WaitForSeconds(1);

                        // A timer below 10 means a new day has begun, so the closed floor returns
                        // to waiting.
                        if (timer.daysecond < 10)
                        {
                            playmode[i] = 1;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                    
                }

            }
            else
            {
                yield break;
            }
        }

    }

    /// <summary>
    /// Handles one sale at a time: it waits speed divided by employees in seconds, then raises
    /// done.
    /// </summary>
    public IEnumerator Takingtime(int i)
    {
        while (true)
        {
            // When no visitor is left who is neither served nor sent home, the done signal is
            // cleared.
            if (totalvisit[i] - totaldone[i] - totalgohome[i] == 0)
            {
                done[i] = false;
            }

            // Sales happen only while operating and only after want has requested one; salingcheck
            // stops a second sale from overlapping.
            if (playmode[i] == 2 && want[i])
            {
                if (!salingcheck[i])
                {
                    salingcheck[i] = true;

                    // A type-6 floor uses the next floor's speed and staff. For example, speed 1
                    // with 2 employees gives a 0.5 second sale.
                    if (screentype[i] == 6)
                    {
                        yield return new WaitForSeconds(speed[i + 1] / employee[i + 1]);
                    }
                    else
                    {
                        yield return new WaitForSeconds(speed[i] / employee[i]);
                    }

                    
                        
                        // Clearing salingcheck after done lets the next want start a new sale.
                        done[i] = true;
                        salingcheck[i] = false;

                        StopCoroutine(Takingtime(i));
                    

                }
                else
                {
                    yield return new WaitForSeconds(0.1f);

                }
            }
            else
            {
                // Polls every 0.1 seconds while there is nothing to sell.
                yield return new WaitForSeconds(0.1f);
                

            }


        }
    }
}
