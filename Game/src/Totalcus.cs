/*
 * Runs every theater customer as a per-frame state machine. Each customer's data sits in parallel
 * arrays indexed by customer number (1 to 5000), and waitingplace holds that customer's stage:
 * entering, queueing and buying at the box office, maybe visiting the concession, walking to a
 * floor's queue, watching, and leaving. Update moves each on-screen customer with Movement and
 * Movementupdown. It reads and writes counters on the box office, concession and floor components
 * to work out queue slots and hand-offs. Pickingmovie, Elsemovie and Whobuyticket pick a film by
 * weighted chance and charge for the ticket. Newcustomer fills a slot and marks it on screen, and
 * only on-screen slots are processed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TMPro;

public class Totalcus : MonoBehaviour
{
    public GameObject Buildinginfo;
    public GameObject Boxoffice;
    public GameObject Concession;
    public GameObject Floor;
    public GameObject Property;
    public GameObject Timer;
    public GameObject UIController;
    public GameObject LevelM;
    public GameObject HeartM;

    public GameObject Moneysound;

    /// <summary>
    /// These 24 animators are gathered into GuestList in Awake, in the order c01 to c24.
    /// </summary>
    public Animator c01;
    public Animator c02;
    public Animator c03;
    public Animator c04;
    public Animator c05;
    public Animator c06;
    public Animator c07;
    public Animator c08;
    public Animator c09;
    public Animator c10;
    public Animator c11;
    public Animator c12;
    public Animator c13;
    public Animator c14;
    public Animator c15;
    public Animator c16;
    public Animator c17;
    public Animator c18;
    public Animator c19;
    public Animator c20;
    public Animator c21;
    public Animator c22;
    public Animator c23;
    public Animator c24;

    BuildingInfo buildinginfo;
    FloorController floorcontroller;
    Info boxinfo;
    Info coninfo;
    FloorInfo floorinfo;
    Property property;
    Timer timer;
    UIController ui;
    BuildingController buildingcontroller;

    /// <summary>
    /// Holds the 24 animators in order, so its indices run 0 to 23, the same range Newcustomer
    /// rolls for characternum.
    /// </summary>
    public List<Animator> GuestList;

    ObjectPooler2 op2;


    /// <summary>
    /// Per-customer parallel arrays, all indexed by customer number; Update reads indices 1 to 5000
    /// and never index 0.
    /// </summary>
    public bool[] waiting;
    public bool[] ticket;
    public int[] waitingnum;
    /// <summary>
    /// Stage code driving Update: -1 leave, 0 to 4 box office, 5 back up, 6 to 11 concession, 12
    /// walk to floors, 13 to 17 floor queue and screening, 19 exit after the movie, 18 cancelled,
    /// -2 no ticket for a closed floor.
    /// </summary>
    public int[] waitingplace;
    public int[] emotion;
    public int[] headingfloor;
    public int[] myboxvisitnum;
    /// <summary>
    /// Each holds the customer's ticket number in a queue; subtracting the queue's served (and
    /// given-up) counts gives its slot, where 1 is the front.
    /// </summary>
    public int[] myconvisitnum;
    /// <summary>
    /// Holds floorinfo.ppp for the chosen floor at the moment of purchase; state 12 compares it
    /// with the current value and sends the customer away if it changed.
    /// </summary>
    public int[] myfloorvisitnum;
    public int[] mygenre;
    public int[] myscreentype;
    public int[] sortingnum;
    public int[] food;

    /// <summary>
    /// Set by Movement and Movementupdown; false once the customer is within 0.05 of its target on
    /// that axis.
    /// </summary>
    public bool[] moving;
    public bool[] movingupdown;
    public bool[] onscreen;
    /// <summary>
    /// mm marks a pending speech bubble and mmnum its line; Update consumes the flag.
    /// </summary>
    public bool[] mm;
    public bool[] speaker;

    public int[] characternum;
    public int[] floorppp;
    /// <summary>
    /// For non-speaker customers Update only shows the bubble when mmnum is above 100, so lines
    /// such as 486, 1818 and 10000 appear for everyone while lines like 3 or 8 appear only for
    /// speakers.
    /// </summary>
    public int[] mmnum;

    public float[] headingx;
    public float[] headingy;
    public float[] nowx;
    public float[] nowy;

    /// <summary>
    /// Sign of x gives facing: positive when walking right, negative when walking left.
    /// </summary>
    public Vector2[] cusscale;

    public int customerno;
    /// <summary>
    /// Decremented by CusQuit each time a customer leaves the screen.
    /// </summary>
    public int totalnowcustomer;
    public float startpointy;
    public float walkingspeed;

    /// <summary>
    /// When true, Awake allocates fresh 5001-length per-customer arrays and clears the flag;
    /// otherwise the arrays keep whatever values the fields already hold.
    /// </summary>
    public bool newgame;

    /// <summary>
    /// Rows read from the "cusvoice" CSV resource in Awake.
    /// </summary>
    public List<Dictionary<string, object>> cusvoice;

    public GameObject Set;
    Consetting conset;
    Boxsetting boxset;
    LevelM levelm;
    HeartM heartm;

    /// <summary>
    /// Builds GuestList and reads the voice table, then gets the pooler and the settings, level and
    /// heart components. Start later fills in the building, queue, floor, property, timer and UI
    /// references, and Update relies on all of them.
    /// </summary>
    void Awake()
    {
        GuestList = new List<Animator>();
        GuestList.Add(c01);
        GuestList.Add(c02);
        GuestList.Add(c03);
        GuestList.Add(c04);
        GuestList.Add(c05);
        GuestList.Add(c06);
        GuestList.Add(c07);
        GuestList.Add(c08);
        GuestList.Add(c09);
        GuestList.Add(c10);
        GuestList.Add(c11);
        GuestList.Add(c12);
        GuestList.Add(c13);
        GuestList.Add(c14);
        GuestList.Add(c15);
        GuestList.Add(c16);
        GuestList.Add(c17);
        GuestList.Add(c18);
        GuestList.Add(c19);
        GuestList.Add(c20);
        GuestList.Add(c21);
        GuestList.Add(c22);
        GuestList.Add(c23);
        GuestList.Add(c24);

        op2 = GetComponent<ObjectPooler2>();

        cusvoice = CSVReader.Read("cusvoice");
        // Speech arrays are always reallocated, unlike the arrays guarded by newgame below.
        mm = new bool[10001];
        mmnum = new int[10001];

        conset = Set.GetComponent<Consetting>();
        boxset = Set.GetComponent<Boxsetting>();
        levelm = LevelM.GetComponent<LevelM>();
        heartm = HeartM.GetComponent<HeartM>();

        if (newgame)
        {
            waiting = new bool[5001];
            ticket = new bool[5001];
            food = new int[5001];
            moving = new bool[5001];
            movingupdown = new bool[5001];
            onscreen = new bool[5001];
            speaker = new bool[5001];
            waitingnum = new int[5001];
            waitingplace = new int[5001];
            emotion = new int[5001];
            headingfloor = new int[5001];
            myboxvisitnum = new int[5001];
            myconvisitnum = new int[5001];
            myfloorvisitnum = new int[5001];
            mygenre = new int[5001];
            characternum = new int[5001];
            myscreentype = new int[5001];
            sortingnum = new int[5001];
            floorppp = new int[5001];
            headingx = new float[5001];
            headingy = new float[5001];
            nowx = new float[5001];
            nowy = new float[5001];
            cusscale = new Vector2[5001];

            newgame = false;
        }
    }

    void Start()
    {
        buildinginfo = Buildinginfo.GetComponent<BuildingInfo>();
        buildingcontroller = Buildinginfo.GetComponent<BuildingController>();
        boxinfo = Boxoffice.GetComponent<Info>();
        coninfo = Concession.GetComponent<Info>();
        floorinfo = Floor.GetComponent<FloorInfo>();
        floorcontroller = Floor.GetComponent<FloorController>();
        property = Property.GetComponent<Property>();
        timer = Timer.GetComponent<Timer>();
        ui = UIController.GetComponent<UIController>();
    }

    /// <summary>
    /// Prepares slot i for a new customer and marks it on screen so Update starts processing it at
    /// state 0.
    /// </summary>
    public void Newcustomer(int i)
    {
        // Range(1,10) yields 1 to 9, so values 1 to 7 (7 in 9) give a genre from 1 to 3, and 8 or
        // 9 give a genre from 4 to 8.
        if (UnityEngine.Random.Range(1,10) < 8)
        { mygenre[i] = UnityEngine.Random.Range(1, 4); }
        else
        { mygenre[i] = UnityEngine.Random.Range(4, 9); }
        characternum[i] = UnityEngine.Random.Range(0, 24);

        // Spawn point; state 0 then walks the customer right toward the box office waiting point.
        nowx[i] = -0.7f;
        nowy[i] = 3.4f;

        sortingnum[i] = 8;
        onscreen[i] = true;
        waitingplace[i] = 0;

        ticket[i] = false;
        food[i] = 0;

        mm[i] = false;

        // Every fifth index (5, 10, 15, ...) is flagged as a speaker, which lets any speech line
        // show as a bubble.
        if (i%5 == 0)
        {speaker[i] = true;}
    }

    
    
    /// <summary>
    /// Advances every on-screen customer one step per frame; each branch moves toward a target and
    /// switches waitingplace once the move finishes or a shared flag flips.
    /// </summary>
    void Update()
    {
        for (int z = 1; z < 5001; z++)
        {
            if (onscreen[z])
            {
                // A speaker shows any pending line; the next check lets non-speakers show only
                // lines numbered above 100.
                if (mm[z] && speaker[z])
                {
                    op2.SpawnFromPool("voice", new Vector2(nowx[z], nowy[z]+1.5f), z);
                    mm[z] = false;
                }

                if (mm[z] && mmnum[z] > 100)
                {
                    op2.SpawnFromPool("voice", new Vector2(nowx[z], nowy[z] + 1.5f), z);
                    mm[z] = false;
                }

                // A separate if, not part of the chain below, so a customer set to -1 by Gohome
                // walks back to x -0.8 and quits once stopped.
                if (waitingplace[z] == -1) //cus go out
                {
                    headingx[z] = -0.8f;
                    Movement(walkingspeed, z);

                    if (!moving[z])
                    {
                        CusQuit(z);
                    }
                }

                if (waitingplace[z] == 0) //cus cant into boxoffice
                {
                    headingx[z] = boxinfo.waitingpointx;
                    Movement(walkingspeed, z);

                    if (!moving[z])
                    {
                        if (boxinfo.totalvisit - boxinfo.totaldone - boxinfo.totalgohome == boxinfo.qline) //not enough q line
                        {
                            mm[z] = true;
                            mmnum[z] = 3;
                            Gohome(z);
                        }
                        else if (boxset.boxskill[4] && buildinginfo.currentfloor - buildinginfo.notyetfloor != 1)
                        {
                            Pickingmovie(z,2);
                            boxinfo.autoin++;
                            floorppp[z] = floorinfo.ppp[headingfloor[z]];
                            waitingplace[z] = 5;
                        }
                        else
                        { 
                            // Joins the queue: the customer's number is the new totalvisit, so its
                            // slot is its position behind those still waiting.
                            waitingplace[z] = 1;
                            boxinfo.totalvisit++;
                            myboxvisitnum[z] = boxinfo.totalvisit;
                        }
                    }
                }

                else if (waitingplace[z] == 1) //cus going to boxoffice
                {
                    // Slot position: with waitingpointx 2, distance 0.5, myboxvisitnum 7,
                    // totaldone 4 and totalgohome 1, the slot is 2 and the target x is 3.
                    headingx[z] = boxinfo.waitingpointx + (myboxvisitnum[z] - boxinfo.totaldone - boxinfo.totalgohome) * boxinfo.distance;
                    Movement(walkingspeed, z);

                    if (!moving[z])
                    { waitingplace[z] = 2; }
                }

                else if (waitingplace[z] == 2) //cus breacking stairs
                {
                    headingy[z] = boxinfo.waitingpointy;
                    Movementupdown(z);
                    sortingnum[z] = 6;

                    if (!movingupdown[z])
                    {
                        waitingplace[z] = 3;
                    }
                }

                
                else if (waitingplace[z] == 3) //cus waitting boxoffice
                {
                    // Recomputed every frame so the customer shuffles forward as others are served
                    // or give up.
                    headingx[z] = boxinfo.waitingpointx + (myboxvisitnum[z] - boxinfo.totaldone - boxinfo.totalgohome) * boxinfo.distance;
                    Movement(walkingspeed, z);

                    // Under this building condition the customer gives up: totalgohome grows to
                    // free its slot, and state 5 sends it home because it holds no ticket.
                    if (buildinginfo.currentfloor - buildinginfo.notyetfloor == 1)
                    {
                        boxinfo.totalgohome++;
                        waitingplace[z] = 5;
                    }

                    else if (myboxvisitnum[z] - boxinfo.totaldone - boxinfo.totalgohome == 1 && !moving[z])
                    {
                        waitingplace[z] = 4;
                        boxinfo.want = true;
                    }
                }

                else if (waitingplace[z] == 4) //worker serve cus at boxoffice
                {
                    // boxinfo.done is raised outside this method; mode 1 makes the purchase
                    // advance totaldone or, on failure, totalgohome, so the queue moves up by one
                    // either way.
                    if (boxinfo.done)
                    {
                        Pickingmovie(z,1);
                        boxinfo.want = false;
                        boxinfo.done = false;
                        floorppp[z] = floorinfo.ppp[headingfloor[z]];
                        if (!floorinfo.opencheck[headingfloor[z]])
                        {
                            mm[z] = true;
                            mmnum[z] = 8;
                            waitingplace[z] = -2;
                        }
                    }
                }

                else if (waitingplace[z] == -2) //cus cant get.
                {
                    // Climbs back to the street level, then leaves by state -1.
                    headingy[z] = startpointy;
                    Movementupdown(z);

                    if(!movingupdown[z])
                    {
                        Gohome(z);
                    }
                }

                else if (waitingplace[z] == 5) //go up and next step A
                {
                    headingy[z] = startpointy;
                    Movementupdown(z);
                    sortingnum[z] = 8;

                    if (!movingupdown[z])
                    {
                        if (ticket[z])
                        {
                            float eva = UnityEngine.Random.Range(0f, 1f);
                            // Tip chance is half the box office satisfaction: satisfaction 0.8
                            // gives a 40% chance. The tip equals price times priceoption percent,
                            // e.g. price 10 at 120% gives 12.
                            if (boxinfo.satisfaction * 0.5 > eva)
                            {
                                mm[z] = true;
                                mmnum[z] = 486;
                                heartm.hpoint += 1;
                                property.dtipcoin = property.dtipcoin + boxinfo.price * (boxinfo.priceoption * 0.01);
                                property.Pluscoin(boxinfo.price * (boxinfo.priceoption * 0.01));
                                Moneysound.GetComponent<AudioSource>().Play();
                            }

                            if (100 + levelm.theatherlevel * 20 - boxinfo.priceoption < 0)
                            {
                                mm[z] = true;
                                mmnum[z] = 2;
                            }

                            int a = UnityEngine.Random.Range(0, 100);
                            // Concession appeal: with level 1 and a concession price option of
                            // 110, pp is 10, so a is a roll of 0 to 99 plus 20, and above 50 means
                            // visiting (69 of 100 rolls).
                            float pp = 100 + levelm.theatherlevel * 20 - coninfo.priceoption;


                            if (pp < 0)
                            {
                                a = 0;
                                food[z] = 10;
                            }
                            else
                            { a = a + Convert.ToInt32(pp) * 2; }

                            // Concession skill 1 guarantees the visit, but only while pp is not
                            // negative, as the next test still requires.
                            if (conset.conskill[1])
                            {a = 100;}

                            if (a > 50 && pp >= 0)
                            {waitingplace[z] = 6;}
                            else
                            {                            
                                // Skipping the concession sends the customer straight to the floor
                                // walk at x 12.
                                sortingnum[z] = 9;
                                waitingplace[z] = 12;
                                headingx[z] = 12;

                            }
                        }
                        else
                        {
                            mm[z] = true;
                            mmnum[z] = 9;
                            Gohome(z); 
                        }
                    }
                }

                else if (waitingplace[z] == 6) //next step B
                {
                    // Targets one slot behind the current end of the concession queue, i.e. its
                    // current length plus one.
                    headingx[z] = coninfo.waitingpointx + (coninfo.totalvisit - coninfo.totaldone+1)  * coninfo.distance;
                    Movement(walkingspeed, z);

                    // With concession skill 4 the customer is served while walking past x 9,
                    // without joining the queue or touching its counters, and goes straight to
                    // state 12.
                    if (nowx[z] > 9 && conset.conskill[4])
                    {
                        // Range(1,4) gives food 1 to 3; skill 3 is checked last, so it wins over
                        // skill 1.
                        food[z] = UnityEngine.Random.Range(1, 4);
                        if (conset.conskill[1])
                        { food[z] = 4; }
                        if (conset.conskill[3])
                        { food[z] = 3; }

                        // Snack price is priceoption percent scaled by food type: 0.5, 0.2, 1 or
                        // 0.8 for foods 1 to 4, e.g. priceoption 150 with food 2 gives 0.3.
                        double snackprice = coninfo.priceoption * 0.01;
                        if (food[z] == 1)
                        { snackprice = snackprice * 0.5; }
                        else if (food[z] == 2)
                        { snackprice = snackprice * 0.2; }
                        else if (food[z] == 3)
                        { snackprice = snackprice * 1; }
                        else if (food[z] == 4)
                        { snackprice = snackprice * 0.8; }

                        property.Pluscoin(snackprice);
                        property.dpopcorncoin += snackprice;
                        Moneysound.GetComponent<AudioSource>().Play();

                        mm[z] = true;
                        mmnum[z] = 10000;
                        waitingplace[z] = 12;
                        headingx[z] = 12;

                    }

                    if (!moving[z])
                    {
                        // A full concession queue (length equal to qline) sends the customer on
                        // toward the floors without buying.
                        if (coninfo.totalvisit - coninfo.totaldone == coninfo.qline)
                        {
                            waitingplace[z] = 12;
                        }
                        else
                        {
                            waitingplace[z] = 7;
                            coninfo.totalvisit++;
                            myconvisitnum[z] = coninfo.totalvisit;
                        }
                    }
                }

                else if (waitingplace[z] == 7) // breaking stair
                {
                    headingy[z] = coninfo.waitingpointy;
                    Movementupdown(z);
                    sortingnum[z] = 7;

                    if (!movingupdown[z])
                    { waitingplace[z] = 8; }
                }

                else if (waitingplace[z] == 8) // breaking stair
                {
                    headingy[z] = coninfo.waitingpointy;
                    Movementupdown(z);
                    sortingnum[z] = 7;

                    if (!movingupdown[z])
                    { waitingplace[z] = 9; }
                }

                else if (waitingplace[z] == 9) // waitting at concesstion
                {
                    headingx[z] = coninfo.waitingpointx + (myconvisitnum[z] - coninfo.totaldone) * coninfo.distance;
                    Movement(walkingspeed, z);
                    // Like the box office, only the front customer (slot 1) who has stopped raises
                    // coninfo.want.
                    if (myconvisitnum[z] - coninfo.totaldone == 1 && !moving[z])
                    {
                        sortingnum[z] = 6;
                        waitingplace[z] = 10;
                        coninfo.want = true;
                    }
                }

                else if (waitingplace[z] == 10) // cus served
                {
                    // coninfo.done is raised outside this method; serving raises totaldone so
                    // everyone behind moves up one slot.
                    if (coninfo.done)
                    {
                        food[z] = UnityEngine.Random.Range(1, 4);

                        if (conset.conskill[1])
                        { food[z] = 4; }
                        if (conset.conskill[3])
                        { food[z] = 3; }

                        coninfo.totaldone++;
                        coninfo.want = false;
                        coninfo.done = false;
                        double snackprice = coninfo.priceoption * 0.01;
                        if (food[z] == 1)
                        { snackprice = snackprice * 0.5; }
                        else if (food[z] == 2)
                        { snackprice = snackprice * 0.2; }
                        else if (food[z] == 3)
                        { snackprice = snackprice * 1; }
                        else if (food[z] == 4)
                        { snackprice = snackprice * 0.8; }

                        property.Pluscoin(snackprice);
                        property.dpopcorncoin += snackprice;
                        Moneysound.GetComponent<AudioSource>().Play();

                        mm[z] = true;
                        mmnum[z] = 10000;

                        levelm.mylevelpoint++;

                        waitingplace[z] = 11;
                    }
                }

                else if (waitingplace[z] == 11) //go to upper C
                {
                    headingy[z] = startpointy;
                    Movementupdown(z);

                    if (!movingupdown[z])
                    {
                        float eva = UnityEngine.Random.Range(0f, 1f);
                        // Tip chance uses concession satisfaction times 0.5, while the amount is
                        // the box office ticket price times its price option.
                        if (coninfo.satisfaction * 0.5 > eva)
                        {
                            mm[z] = true;
                            mmnum[z] = 486;
                            heartm.hpoint += 1;
                            property.dtipcoin = property.dtipcoin + boxinfo.price * (boxinfo.priceoption * 0.01);
                            property.Pluscoin(boxinfo.price * (boxinfo.priceoption * 0.01));
                            Moneysound.GetComponent<AudioSource>().Play();
                        }

                        waitingplace[z] = 12;
                        mm[z] = true;
                        mmnum[z] = 18; 
                        sortingnum[z] = 8;
                        headingx[z] = 12;
                    }
                }

                else if (waitingplace[z] == 12) //go near to floor queue
                {
                    Movement(walkingspeed, z);

                    if (nowx[z] > 8 && headingx[z] < 13)
                    {
                        headingx[z] = 15;

                        if (food[z] == 10)
                        {
                            mm[z] = true;
                            mmnum[z] = 12;
                        }
                    }
                        

                    if (!moving[z] && nowx[z] > 14.5)
                    {
                        // The customer continues only if the floor still has the ppp value
                        // recorded at purchase and is open; otherwise it leaves.
                        if (floorppp[z] == floorinfo.ppp[headingfloor[z]] && floorinfo.opencheck[headingfloor[z]])
                        {waitingplace[z] = 13;}
                        else
                        {
                            CusQuit(z);
                        }
                    } 
                }

                else if (waitingplace[z] == 13) //go to floor y position
                {
                    if (headingfloor[z] > buildinginfo.currentfloor)
                    {
                        CusQuit(z);
                    }
                    // Snaps to the floor's height: floor 3 with floorspace 2.5 gives y 1.08 + 7.5
                    // = 8.58.
                    nowy[z] = 1.08f + headingfloor[z] * buildingcontroller.floorspace;
                    floorinfo.totalvisit[headingfloor[z]]++;
                    myfloorvisitnum[z] = floorinfo.totalvisit[headingfloor[z]];
                    // Whobuyticket counted the customer in notyetwaiting while it was on its way;
                    // it moves from that count into the floor queue here.
                    floorinfo.notyetwaiting[headingfloor[z]]--;

                    waitingplace[z] = 14;
                }

                else if (waitingplace[z] == 14) //cus waiting ar waiting spot
                {
                    if (headingfloor[z] > buildinginfo.currentfloor)
                    {
                        CusQuit(z);
                    }
                    headingx[z] = floorinfo.waitingpointx + (myfloorvisitnum[z] - floorinfo.totaldone[headingfloor[z]]) * floorinfo.distance;
                    myscreentype[z] = floorinfo.screentype[headingfloor[z]];
                    Movement(walkingspeed, z);

                    int j, k;
                    // Screen type 6 pairs with the floor above and type 7 with the floor below,
                    // e.g. type 6 on floor 2 gives capacity j = 2 * maxinpeople[3] and occupancy k
                    // = inpeople[2] + inpeople[3].
                    if (myscreentype[z] == 6)
                    {
                        j = 2 * floorinfo.maxinpeople[headingfloor[z] + 1];
                        k = floorinfo.inpeople[headingfloor[z]] + floorinfo.inpeople[headingfloor[z] + 1];
                    }

                    else if (myscreentype[z] == 7)
                    {
                        j = floorinfo.maxinpeople[headingfloor[z]] * 2;
                        k = floorinfo.inpeople[headingfloor[z]] + floorinfo.inpeople[headingfloor[z] - 1];
                    }
                    else
                    {
                        j = floorinfo.maxinpeople[headingfloor[z]];
                        k = floorinfo.inpeople[headingfloor[z]];
                    }
                        

                    // Requests entry only when at the front, stopped, with free seats (k < j) and
                    // the floor in play mode 2.
                    if (myfloorvisitnum[z] - floorinfo.totaldone[headingfloor[z]] == 1 && !moving[z] && k < j && floorinfo.playmode[headingfloor[z]] == 2)
                    {
                        waitingplace[z] = 15;
                        floorinfo.want[headingfloor[z]] = true;
                    }

                    // In play mode 3 with schedule equal to remainschedule, the waiting customer
                    // is cancelled: removed from the floor queue count and an alert is shown.
                    if(floorinfo.playmode[headingfloor[z]] == 3 && floorinfo.schedule[headingfloor[z]] == floorinfo.remainschedule[headingfloor[z]] )
                    {
                        waitingplace[z] = 18;
                        floorinfo.totalvisit[headingfloor[z]]--;
                        ui.Waitingalertshow(headingfloor[z]);
                    }

                    
                }

                else if (waitingplace[z] == 15) //Gofloor
                {
                    if (headingfloor[z] > buildinginfo.currentfloor)
                    {
                        CusQuit(z);
                    }
                    // floorinfo.done is raised outside this method; entering adds a seat and
                    // advances the floor queue.
                    if (floorinfo.done[headingfloor[z]])
                    {
                        floorinfo.inpeople[headingfloor[z]]++;
                        floorinfo.totaldone[headingfloor[z]]++;
                        floorinfo.want[headingfloor[z]] = false;
                        floorinfo.done[headingfloor[z]] = false;
                        sortingnum[z] = 12;
                        waitingplace[z] = 16;
                        headingx[z] = floorinfo.inmoviespot;

                        if (speaker[z])
                        {
                            int voiceline = UnityEngine.Random.Range(19, 22);
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                if (floorinfo.screentype[headingfloor[z]] == 2)
                                {voiceline = UnityEngine.Random.Range(22, 24);}
                                else if (floorinfo.screentype[headingfloor[z]] == 3)
                                { voiceline = UnityEngine.Random.Range(24, 26); }
                                else if (floorinfo.screentype[headingfloor[z]] == 4)
                                { voiceline = UnityEngine.Random.Range(26, 28); }
                                else if (floorinfo.screentype[headingfloor[z]] == 5)
                                { voiceline = UnityEngine.Random.Range(28, 30); }
                                else if (floorinfo.screentype[headingfloor[z]] == 6 || floorinfo.screentype[headingfloor[z]] == 7)
                                { voiceline = UnityEngine.Random.Range(30, 34); }
                            }
                            mm[z] = true;
                            mmnum[z] = voiceline;
                        }

                        if (floorinfo.screentype[headingfloor[z]] == 6 || floorinfo.screentype[headingfloor[z]] == 7)
                        {
                            headingx[z] = floorinfo.inmoviespot+1.5f;
                        }

                        int max = floorinfo.popcorn[headingfloor[z]];
                        if (max > 10) { max = 10; }
                        if(max>2)
                        {
                            mm[z] = true;
                            mmnum[z] = 46;
                            heartm.hpoint -= 1;
                        }
                    }
                }

                else if (waitingplace[z] == 16) //cus into floor C
                {
                    if (headingfloor[z] > buildinginfo.currentfloor)
                    {
                        CusQuit(z);
                    }
                    

                    Movement(walkingspeed, z);

                    if (!moving[z])
                    {
                        sortingnum[z] = 0;
                        // Spreads seated customers left of the entry spot: a roll of 1.2 moves 3
                        // units on normal screens and 4.2 on types above 5.
                        float randompos = UnityEngine.Random.Range(0.5f, 2f);
                        if (floorinfo.screentype[headingfloor[z]] >5)
                        {nowx[z] = nowx[z] - randompos * 3.5f;}
                        else
                        { nowx[z] = nowx[z] - randompos * 2.5f; }

                        waitingplace[z] = 17;
                    }
                }

                else if (waitingplace[z] == 17) //spent time
                {
                    if (headingfloor[z] > buildinginfo.currentfloor)
                    {
                        CusQuit(z);
                    }

                    // Fires once the floor reaches play mode 4; headingx is then set to 4, so the
                    // headingx test fails on any later frame.
                    if (floorinfo.playmode[headingfloor[z]] == 4 && headingx[z] > 1.6f)
                    {
                        levelm.mylevelpoint++;
                        float eva = UnityEngine.Random.Range(0f, 1f);
                        if (floorinfo.satisfaction[headingfloor[z]] > eva)
                        {
                            mm[z] = true;
                            mmnum[z] = 486;
                            heartm.hpoint++;
                            // Tip multiplier from the film's power1: below 40 gives 1, 40 to 49
                            // gives 2, 50 to 69 gives 3, 70 to 89 gives 4, 90 and up gives 5.
                            int tiprate = floorcontroller.fdataMap[headingfloor[z]].power1;
                            if (tiprate < 40)
                            {
                                tiprate = 1;
                            }
                            else if (tiprate < 50)
                            {
                                tiprate = 2;
                            }
                            else if (tiprate < 70)
                            {
                                tiprate = 3;
                            }
                            else if (tiprate < 90)
                            {
                                tiprate = 4;
                            }
                            else { tiprate = 5; }


                            property.dtipcoin = property.dtipcoin + boxinfo.price * (boxinfo.priceoption * 0.01) * tiprate;
                            // Unlike other payments, this one adds straight to property.coin
                            // rather than through Pluscoin.
                            property.coin += boxinfo.price * (boxinfo.priceoption * 0.01) * tiprate;
                            Moneysound.GetComponent<AudioSource>().Play();
                        }
                        // CusQuit clears onscreen, so this customer is no longer processed even
                        // though the state below is still set.
                        if (myscreentype[z] == 7)
                        {
                            CusQuit(z);
                        }
                        headingx[z] = 4f;
                        sortingnum[z] = 11;
                        waitingplace[z] = 19;
                    }
                }

                else if (waitingplace[z] == 19) //cus end C
                {
                    Movement(walkingspeed, z);

                    if (!moving[z])
                    {
                        CusQuit(z);
                    }      
                }
                else if (waitingplace[z] == 18) //wait cancel C
                {
                    // Refund happens on the first frame in this state, while headingx still holds
                    // the queue position; NotintoScreen then sets it to 15, so later frames skip
                    // the refund.
                    if (headingx[z] < 15)
                    {
                        int screentype = floorinfo.screentype[headingfloor[z]];
                        double a = boxinfo.price * (boxinfo.priceoption * 0.01);
                        // Same screen multipliers as the ticket price: 1.2, 3, 1.5, 2, or 2.5 for
                        // types 2 to 5 and above 5.
                        if (screentype != 1)
                        {
                            if (screentype == 2)
                            {a = a * 1.2f;}
                            else if (screentype == 3)
                            { a = a * 3; }
                            else if (screentype == 4)
                            { a = a * 1.5; }
                            else if (screentype == 5)
                            { a = a * 2; }
                            else if (screentype > 5)
                            { a = a * 2.5; }
                        }
                        mm[z] = true;
                        mmnum[z] = 1818;
                        property.drefundcoin += a;
                        property.coin -= a;
                        Moneysound.GetComponent<AudioSource>().Play();
                    }

                    NotintoScreen(z);

                    if (!moving[z])
                    {
                        CusQuit(z);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Steps nowx toward headingx at speed times deltaTime and sets moving; within 0.05 it stops
    /// and clears moving. Speed 2 at 60 frames per second moves about 0.033 per frame.
    /// </summary>
    void Movement(float walkingspeed, int cusnum)
    {
        if (Mathf.Abs(nowx[cusnum] - headingx[cusnum]) > 0.05)
        {
            moving[cusnum] = true;
            if (nowx[cusnum] - headingx[cusnum] < 0)
            {
                // The Vector3 converts implicitly to the Vector2 field, keeping x and y; a
                // negative x mirrors the sprite when walking left.
                cusscale[cusnum] = new Vector3(0.6f, 0.6f, 0.6f);
                nowx[cusnum] = nowx[cusnum] + Time.deltaTime * walkingspeed;
            }
            else if (nowx[cusnum] - headingx[cusnum] > 0)
            {
                cusscale[cusnum] = new Vector3(-0.6f, 0.6f, 0.6f);
                nowx[cusnum] = nowx[cusnum] - Time.deltaTime * walkingspeed;
            }
        }
        else { moving[cusnum] = false; }
        ;
    }

    /// <summary>
    /// Vertical counterpart of Movement, always using the walkingspeed field and leaving facing
    /// unchanged.
    /// </summary>
    void Movementupdown(int cusnum)
    {
        if (Mathf.Abs(nowy[cusnum] - headingy[cusnum]) > 0.05)
        {
            movingupdown[cusnum] = true;
            if (nowy[cusnum] - headingy[cusnum] < 0)
            {
                nowy[cusnum] = nowy[cusnum] + Time.deltaTime * walkingspeed;
            }
            else if (nowy[cusnum] - headingy[cusnum] > 0)
            {
                nowy[cusnum] = nowy[cusnum] - Time.deltaTime * walkingspeed;
            }
        }
        else { movingupdown[cusnum] = false; }
    }

    /// <summary>
    /// Failure path of a purchase: in mode 1 the customer counts in totalgohome so its box office
    /// slot frees. State 5 then sends it home, since ticket stays false.
    /// </summary>
    void Beforegohome(int cusnum, int mode)
    {
        if(mode == 1)
        { boxinfo.totalgohome++; }

        waitingplace[cusnum] = 5;
    }

    void Gohome(int cusnum)
    {
        waitingplace[cusnum] = -1;
    }

    /// <summary>
    /// Picks a film of the customer's genre by weighted chance: score = power1 *
    /// (power2/100)^(week-1), e.g. power1 80, power2 90, week 3 gives 64.8, converted to 65. A roll
    /// in [0, totalscore) is walked through the running sums.
    /// </summary>
    void Pickingmovie(int cusnum, int mode)
    {
        List<int> films = new List<int>();
        List<int> scores = new List<int>();
        int totalscore = 0;

        foreach (KeyValuePair<int, Fdata> kvp in floorcontroller.fdataMap)
        {
            if (mygenre[cusnum] == kvp.Value.genre)
            {
                films.Add(kvp.Key);
                int score = Convert.ToInt32(kvp.Value.power1 * Mathf.Pow(kvp.Value.power2 * 0.01f, timer.week - 1));
                scores.Add(score);
                totalscore = totalscore + score;
            }
        }

        if (films.Count > 0)//Can buy
        {
            int ran = UnityEngine.Random.Range(0, totalscore);
            int sumscore = 0;
            int win = 0;
            for (int i = 0; i < films.Count; i++)
            {
                sumscore = sumscore + scores[i];
                // If no running sum exceeds the roll, for example when every score is 0, win stays
                // 0.
                if (ran < sumscore)
                {
                    win = films[i];
                    break;
                }
            }

            // Seats left are remaining showings times capacity: (5 - 3) * 20 = 40. Demand is
            // queued plus en-route customers: 30 - 10 + 5 = 25, so a ticket is sold.
            int total = (floorinfo.remainschedule[win] - floorinfo.schedule[win]) * floorinfo.maxinpeople[win];
            int totalwant = floorinfo.totalvisit[win] - floorinfo.totaldone[win] + floorinfo.notyetwaiting[win];

            if (total > totalwant)
            {
                Whobuyticket(win, cusnum, mode);
            }

            else //Beyond can sell.
            {
                if (floorcontroller.fdataMap[win].schedule - floorinfo.schedule[win] == 0)
                {
                    Elsemovie(cusnum, mode);
                }
                else
                {
                    Elsemovie(cusnum, mode);
                }
            }
        }

        else //Not match genre
        {
            Elsemovie(cusnum, mode);
        }
    }

    void Elsemovie(int cusnum, int mode)
    {
        List<int> films = new List<int>();
        List<int> scores = new List<int>();
        int totalscore = 0;

        foreach (KeyValuePair<int, Fdata> kvp in floorcontroller.fdataMap)
        {
            films.Add(kvp.Key);
            int score = Convert.ToInt32(kvp.Value.power1 * Mathf.Pow(kvp.Value.power2 * 0.01f, timer.week - 1));
            scores.Add(score);
            totalscore = totalscore + score;
        }

        int ran = UnityEngine.Random.Range(0, totalscore);
        int sumscore = 0;
        int win = 0;

        for (int i = 0; i < films.Count; i++)
        {
            sumscore = sumscore + scores[i];
            if (ran < sumscore)
            {
                win = films[i];
                break;
            }
        }

        //Check Empty

        int total = (floorinfo.remainschedule[win] - floorinfo.schedule[win]) * floorinfo.maxinpeople[win];
        int totalwant = floorinfo.totalvisit[win] - floorinfo.totaldone[win] + floorinfo.notyetwaiting[win];
         

        if (total > totalwant)
        {
            Whobuyticket(win, cusnum, mode);

            mm[cusnum] = true;
            mmnum[cusnum] = 6;
        }

        else //C give out
        {
            mm[cusnum] = true;
            mmnum[cusnum] = 7;
            Beforegohome(cusnum, mode);
        }
    }

    /// <summary>
    /// Sells a ticket for floor floori unless its play mode is 5 or higher, which falls back to
    /// Beforegohome. A sale sets the target floor, counts the customer as en route, moves it to
    /// state 5 and, in mode 1, advances the box office queue.
    /// </summary>
    void Whobuyticket(int floori, int cusnum, int mode)
    {
        if (floorinfo.playmode[floori] < 5)
        {
            floorinfo.notyetwaiting[floori]++;
            headingfloor[cusnum] = floori;
            ticket[cusnum] = true;
            levelm.mylevelpoint++;
            waitingplace[cusnum] = 5;

            if (mode == 1)
            {
                //do by hand
                boxinfo.totaldone++;
            }

            // Ticket price: price times priceoption percent, times the screen multiplier, doubled
            // by box skill 2; price 10 at 100% on screen type 3 with the skill gives 60.
            double a = boxinfo.price * (boxinfo.priceoption * 0.01);
            if (floorinfo.screentype[floori] != 1)
            {
                if (floorinfo.screentype[floori] == 2)
                { a = a * 1.2f; }
                else if (floorinfo.screentype[floori] == 3)
                { a = a * 3; }
                else if (floorinfo.screentype[floori] == 4)
                { a = a * 1.5; }
                else if (floorinfo.screentype[floori] == 5)
                { a = a * 2; }
                else if (floorinfo.screentype[floori] > 5)
                { a = a * 2.5; }
            }

            if (boxset.boxskill[2])
            { a = a * 2; }

            property.Pluscoin(a);
            property.dticketcoin += a;
            Moneysound.GetComponent<AudioSource>().Play();

            mm[cusnum] = true;
            mmnum[cusnum] = 10000;
        }
        else
        {
            Beforegohome(cusnum, mode);
        }
    }

    /// <summary>
    /// Walks toward x 15 at a speed rolled from 0.5 to 2 on every call, so the pace varies each
    /// frame.
    /// </summary>
    public void NotintoScreen(int cusnum)
    {
        float random = UnityEngine.Random.Range(0.5f, 2f);
        headingx[cusnum] = 15f;
        Movement(random, cusnum);
    }


    /// <summary>
    /// Takes the customer off screen so Update stops processing its slot, and lowers the live
    /// count.
    /// </summary>
    public void CusQuit(int cusnum)
    {
        onscreen[cusnum] = false;
        totalnowcustomer--;
    }


}
